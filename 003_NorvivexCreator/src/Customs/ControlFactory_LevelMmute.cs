/*
 * Builds a one-page wizard for choosing which palette control to make for a node, then creates and
 * sets up that control. Load checks the node's type and fills the wizard with either a Level/Mute
 * selection page or a single explanatory label. CreateControl later reads the checked boxes on
 * that same page to choose a NumericUpDown, a CheckBox or a GroupBox holding both.
 * OnControlInitialize reads the page again to fill in the created Windows control. Load must
 * therefore run before the other two, and each named control takes the next number from the shared
 * CustomProperties counter.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Norvivex.Creator.Nodes;

#endregion

namespace Norvivex.Creator.Customs
{
    public class ControlFactory_LevelMmute : ControlFactoryBase, ICustomControlInitializer
    {
        /// <summary>
        /// The Level and Mute strings are both the checkbox captions on the selection page and the
        /// values CreateControl and OnControlInitialize compare captions against, so changing one
        /// changes the matching everywhere.
        /// </summary>
        private const string _level = "Level";
        private const string _mute  = "Mute";
        private const string _limit = "Limit";
        private const string _upper = "Upper";
        private const string _lower = "Lower";

        #region member variables

        /// <summary>
        /// Keeps the node passed to Load when it is a Gain, Input, Output or SGenerator; other node
        /// types leave it as it was.
        /// </summary>
        private object _interface = null;
        private string _SelectObjectName = null;
        /// <summary>
        /// Outcome of scanning the checked boxes: nothing checked, Level only, Mute only, or both
        /// (_GROUP).
        /// </summary>
        private enum CONTROL_ID { _NONE = 0, _LEVEL = 1, _MUTE = 2, _GROUP = 3 };

        #endregion

        #region properties

        private string ObjectName
        {
            get{ return _SelectObjectName; }
            set{ _SelectObjectName = value; }
        }

        #endregion

        #region constuructor & destructor

        public ControlFactory_LevelMmute()
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// A null obj reaches the else branch and fails on GetType.
        /// </summary>
        public override void Load(Object obj)
        {
            int isChk = 0;

            // isChk becomes 1 only for these four node types; any other type gets a page whose
            // single label names that type.
            if( obj is Gain || obj is Input || obj is Output || obj is SGenerator )
            {
                _interface = obj;
                isChk = 1;
                ObjectName = _limit;
            }

            // New containers are made on each call, so pages from an earlier Load are dropped.
            _pageinfos = new PageInfos();
            Wizard = new WizardDlg();

            if( isChk > 0 )
            {
                #region Create Select Panel

                PageInfo pageinfo = new PageInfo();
                pageinfo.Title = "Control Select Dialog";

                // Description
                Rectangle rect = Wizard.FirstCtrlRect;
                Control ctrl = null;
                // The description label sits at FirstCtrlRect; each following row moves down by
                // two control heights.
                ctrl = CreateControl
                    (
                    typeof(System.Windows.Forms.Label),
                    rect,
                    "使用するコントロールを選択してください。"
                    );
                pageinfo.PANEL.Controls.Add(ctrl);

                // "Level"
                rect.Y += (rect.Height * 2);
                // Both checkboxes start checked, so accepting the defaults yields the grouped
                // control.
                ctrl = CreateControl
                    (
                    typeof(System.Windows.Forms.CheckBox),
                    rect,
                    _level
                    );
                ((CheckBox)ctrl).Checked = true;
                pageinfo.PANEL.Controls.Add(ctrl);

                // The limit rows are split: the label takes a half-width slot indented by 10, and
                // the number box takes the next half. With a start Y of 16 and a height of 20, the
                // rows land at 56 (Level), 96 (Upper), 136 (Lower) and 176 (Mute).
                rect.Y += (rect.Height * 2);
                Rectangle numrect = new Rectangle(rect.Location, rect.Size);
                numrect.X += 10;
                numrect.Width = numrect.Width / 2;

                Rectangle lblrect = new Rectangle(numrect.Location, numrect.Size);
                ctrl = CreateControl
                (
                    typeof(System.Windows.Forms.Label),
                    lblrect,
                    "Upper Limit"
                );
                pageinfo.PANEL.Controls.Add(ctrl);

                // Moves right by the half width so the number box follows its label on the same
                // row.
                numrect.X += numrect.Width;
                ctrl = CreateControl
                (
                    typeof(System.Windows.Forms.NumericUpDown),
                    numrect,
                    "Upper Limit"
                );
                pageinfo.PANEL.Controls.Add(ctrl);

                // rect, lblrect and numrect each move by twice the height, so the Lower row stays
                // aligned under the Upper row.
                rect.Y += (rect.Height * 2);
                lblrect.Y += (rect.Height * 2);
                ctrl = CreateControl
                (
                    typeof(System.Windows.Forms.Label),
                    lblrect,
                    "Lower Limit"
                );
                pageinfo.PANEL.Controls.Add(ctrl);

                numrect.Y += (rect.Height * 2);
                ctrl = CreateControl
                (
                    typeof(System.Windows.Forms.NumericUpDown),
                    numrect,
                    "Lower Limit"
                );
                pageinfo.PANEL.Controls.Add(ctrl);

                // "Mute"
                rect.Y += (rect.Height * 2);
                ctrl = CreateControl
                    (
                    typeof(System.Windows.Forms.CheckBox),
                    rect,
                    _mute
                    );
                ((CheckBox)ctrl).Checked = true;
                pageinfo.PANEL.Controls.Add(ctrl);
                
                // Add pageinfo
                _pageinfos.Add(pageinfo);
                #endregion
            }
            else
            {
                #region Create No Control Panel

                PageInfo pageinfo = new PageInfo();
                pageinfo.Title = "Control Select Dialog";

                // Description
                Rectangle rect = Wizard.FirstCtrlRect;
                Control ctrl = null;
                ctrl = CreateControl
                    (
                    typeof(System.Windows.Forms.Label),
                    rect,
                    obj.GetType().Name + "にはIParameterSetsPropインターフェースが実装されていません。"
                    );
                pageinfo.PANEL.Controls.Add(ctrl);
                
                // Add pageinfo
                _pageinfos.Add(pageinfo);
                #endregion
            }

            // The wizard's Load handler calls ChangePage, which reads these pages, so they must be
            // set before the dialog is shown.
            Wizard.PAGE_INFOS = _pageinfos;
        }

        /// <summary>
        /// Scans the first page's controls in order, so the Level box is always met before the Mute
        /// box, and only checkboxes count. Returns null when nothing is checked, and also after an
        /// unsupported node, whose page has no checkboxes at all.
        /// </summary>
        public override Northwoods.Go.GoObject CreateControl()
        {
            Northwoods.Go.GoControl gcontrol = null;

            #region Decide Control to appear on Palette

            PageInfo pageinfo = _pageinfos[0];
            CheckBox chkbox = null;
            CONTROL_ID ctrlid = CONTROL_ID._NONE;

            for (int i = 0; i < pageinfo.PANEL.Controls.Count; i++)
            {
                chkbox = pageinfo.PANEL.Controls[i] as CheckBox;
                if (chkbox != null)
                {
                    if (chkbox.Checked == true)
                    {
                        if (chkbox.Text == _level)
                        {
                            // A second checked box turns the result into _GROUP: with both
                            // checked, Level gives _LEVEL and then Mute gives _GROUP.
                            if (ctrlid == CONTROL_ID._NONE)
                            {
                                ctrlid = CONTROL_ID._LEVEL;
                            }
                            else
                            {
                                ctrlid = CONTROL_ID._GROUP;
                            }

                            gcontrol = new CustomControl
                                (
                                    typeof(System.Windows.Forms.NumericUpDown),
                                    typeof(System.Windows.Forms.GroupBox),
                                    this
                                );
                        }
                        else if (chkbox.Text == _mute)
                        {
                            if (ctrlid == CONTROL_ID._NONE)
                            {
                                ctrlid = CONTROL_ID._MUTE;
                            }
                            else
                            {
                                ctrlid = CONTROL_ID._GROUP;
                            }
                        }
                    }
                }
            }

            // The final value decides the palette control: NumericUpDown for Level, CheckBox for
            // Mute, and a GroupBox with no inner type for both.
            if (ctrlid == CONTROL_ID._LEVEL)
            {
                gcontrol = new CustomControl
                (
                    typeof(System.Windows.Forms.NumericUpDown),
                    this
                );
            }
            else if (ctrlid == CONTROL_ID._MUTE)
            {
                gcontrol = new CustomControl
                (
                    typeof(System.Windows.Forms.CheckBox),
                    this
                );
            }
            else if (ctrlid == CONTROL_ID._GROUP)
            {
                gcontrol = new CustomControl
                (
                    null,
                    typeof(System.Windows.Forms.GroupBox),
                    this
                );
            }
            #endregion

            // return Control
            return gcontrol;
        }

        /// <summary>
        /// Sets up the Windows control in e.Control. sender is expected to be a GoControl whose
        /// ControlType picks one of three blocks, and any other type is left as is. Reads
        /// _pageinfos[0], so Load must have run first.
        /// </summary>
        public void OnControlInitialize(object sender, ControlEventArgs e)
        {
            PageInfo pageinfo = _pageinfos[0];
            Northwoods.Go.GoControl gcontrol = sender as Northwoods.Go.GoControl;

            #region Initialize Control

            #region CheckBox Control

            // The Mute control is a flat toggle button that starts unchecked, whatever the wizard
            // checkbox's state was.
            if (gcontrol.ControlType == typeof(System.Windows.Forms.CheckBox))
            {
                System.Windows.Forms.CheckBox checkbox = e.Control as CheckBox;
                checkbox.Appearance = Appearance.Button;
                checkbox.FlatStyle = FlatStyle.Flat;
                checkbox.Checked = false;
                checkbox.Text = _mute;

                CustomProperties properties = CustomProperties.GetInstance();
                // The name comes from the singleton's running counter: a counter of 3 gives "Ctrl
                // 3" and leaves the counter at 4. CustomProperties and CustomPropertyDescriptor
                // test the "Ctrl" prefix to route property changes to the active control itself.
                checkbox.Name = "Ctrl " + properties.CtrlCount;
                properties.CtrlCount++;
            }
            #endregion

            #region NumericUpDown Control

            if (gcontrol.ControlType == typeof(System.Windows.Forms.NumericUpDown))
            {
                System.Windows.Forms.NumericUpDown numericupdown = e.Control as NumericUpDown;
                numericupdown.Text = _level;

                CustomProperties properties = CustomProperties.GetInstance();
                numericupdown.Name = "Ctrl " + properties.CtrlCount;
                properties.CtrlCount++;
            }
            #endregion

            #region GroupBox Control

            // Stacks one child per checked box inside the group, in page order, each a full row of
            // the original height, indented by 10 and 20 narrower than the group.
            if (gcontrol.ControlType == typeof(System.Windows.Forms.GroupBox))
            {
                CustomControl custcontrol = gcontrol as CustomControl;

                if (custcontrol != null)
                {
                    // The original size is captured before the loop grows custcontrol.Height, so
                    // every row uses the same height.
                    int cc_origin_width = (int)custcontrol.Width;
                    int cc_origin_height = (int)custcontrol.Height;

                    System.Windows.Forms.GroupBox groupbox = e.Control as System.Windows.Forms.GroupBox;
                    int start = 0;
                    int i = 1;
                    int idx = 0;
                    for ( ; start < pageinfo.PANEL.Controls.Count; start++)
                    {
                        CheckBox chkbox = pageinfo.PANEL.Controls[start] as CheckBox;
                        if (chkbox != null)
                        {
                            if (chkbox.Checked == true)
                            {
                                if (chkbox.Text == _level)
                                {
                                    #region Create NumericUpDown Control

                                    NumericUpDown numericupdown = new NumericUpDown();

                                    numericupdown.Width = cc_origin_width - 20;
                                    numericupdown.Height = cc_origin_height;
                                    numericupdown.Left += 10;
                                    // idx counts only checked boxes, so rows sit at 1, 2, … times
                                    // the original height and the first row stays free; with a
                                    // height of 20, Level goes to Top 20 and Mute to Top 40.
                                    numericupdown.Top = cc_origin_height * (idx + 1);
                                    numericupdown.Text = _level;
                                    numericupdown.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

                                    groupbox.Controls.Add(numericupdown);
                                    #endregion
                                }
                                else if (chkbox.Text == _mute)
                                {
                                    #region Create CheckBox Control

                                    CheckBox checkbox = new CheckBox();

                                    checkbox.Appearance = Appearance.Button;
                                    checkbox.FlatStyle = FlatStyle.Flat;
                                    checkbox.Checked = false;
                                    checkbox.Width = cc_origin_width - 20;
                                    checkbox.Height = cc_origin_height;
                                    checkbox.Left += 10;
                                    checkbox.Top = cc_origin_height * (idx + 1);
                                    checkbox.Text = _mute;

                                    checkbox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

                                    groupbox.Controls.Add(checkbox);
                                    #endregion
                                }

                                // The group grows one row per child; with a height of 20 and both
                                // boxes checked it reaches 60 here and then 80 after the final row
                                // below.
                                custcontrol.Height = custcontrol.Height + cc_origin_height;

                                idx++;
                            }

                            i++;
                        }
                    }

                    CustomProperties properties = CustomProperties.GetInstance();
                    // Only the group takes a "Ctrl N" name; its children get no name here.
                    groupbox.Name = "Ctrl " + properties.CtrlCount;
                    properties.CtrlCount++;

                    // The extra row leaves space below the last child.
                    custcontrol.Height = custcontrol.Height + cc_origin_height;
                }
            }
            #endregion

            #endregion
        }

        #endregion
    }
}
