/*
 * Builds the editing window for an AutoMicMix node: one column per input channel (up to eight),
 * one output column, and level LEDs drawn straight onto those columns. The constructor lays out
 * the designer controls and runs the per-control hook, which files controls into name-keyed
 * containers and attaches handlers. It then trims columns and width to the node's type, creates
 * hidden vertical TrackBars beside the gain text boxes, and loads each detect-mode combo. A combo
 * change writes the node and re-lays out that column, and node property changes come back through
 * OnPropertyChanged to update combos, radio buttons and push-to-talk buttons. The allowChangeProp
 * and fromRadioClick flags keep those two directions from feeding each other.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Summary description for AutoMicMixForm.
    /// </summary>
    public class AutoMicMixForm : AbstractForm
    {
        #region Enum

        public enum TargetLED
        {
            INPUT_ACTIVE,
            INPUT_LEVEL,
            OUTPUT_LEVEL
        }

        #endregion

        #region Constants

        /// <summary>
        /// Layout heights for a channel column and for the whole form, without and with the
        /// push-to-talk row. Each pair differs by 38 px (320 - 282 and 382 - 344), the same shift
        /// OnDetectModeChanged applies to the controls below that row.
        /// </summary>
        public static readonly int NORMAL_GRP_HEIGHT = 282;
        public static readonly int NORMAL_HEIGHT = 344;
        public static readonly int PUSHTOTALK_GRP_HEIGHT = 320;
        public static readonly int PUSHTOTALK_HEIGHT = 382;

        #endregion

        #region Private Variable

        private GroupBox grpInput1;
        private TextBox txtInputGain1;
        private Label lblInputGain1;
        private Label lblDB1;
        private Label lblDetectMode1;
        private ComboBox cboDetectMode1;
        private GroupBox grpInput2;
        private ComboBox cboDetectMode2;
        private TextBox txtInputGain2;
        private Label lblDetectMode2;
        private Label lblDB2;
        private Label lblInputGain2;
        private GroupBox grpInput3;
        private ComboBox cboDetectMode3;
        private TextBox txtInputGain3;
        private Label lblDetectMode3;
        private Label lblDB3;
        private Label lblInputGain3;
        private GroupBox grpInput4;
        private ComboBox cboDetectMode4;
        private TextBox txtInputGain4;
        private Label lblDetectMode4;
        private Label lblDB4;
        private Label lblInputGain4;
        private GroupBox grpInput5;
        private ComboBox cboDetectMode5;
        private TextBox txtInputGain5;
        private Label lblDetectMode5;
        private Label lblDB5;
        private Label lblInputGain5;
        private GroupBox grpInput6;
        private ComboBox cboDetectMode6;
        private TextBox txtInputGain6;
        private Label lblDetectMode6;
        private Label lblDB6;
        private Label lblInputGain6;
        private GroupBox grpInput7;
        private ComboBox cboDetectMode7;
        private TextBox txtInputGain7;
        private Label lblDetectMode7;
        private Label lblDB7;
        private Label lblInputGain7;
        private GroupBox grpInput8;
        private ComboBox cboDetectMode8;
        private TextBox txtInputGain8;
        private Label lblDetectMode8;
        private Label lblDB8;
        private Label lblInputGain8;
        private GroupBox grpOutput;
        private TextBox txtOutputGain;
        private Label lblDBOut;
        private Label lblOutputGain;
        private Label lblLevelOut;
        private CheckBox chkNOM;
        private Button btnPushToTalk1;
        private Label lblPushToTalk1;
        private Button btnPushToTalk2;
        private Label lblPushToTalk2;
        private Button btnPushToTalk3;
        private Label lblPushToTalk3;
        private Button btnPushToTalk4;
        private Label lblPushToTalk4;
        private Button btnPushToTalk5;
        private Label lblPushToTalk5;
        private Button btnPushToTalk6;
        private Label lblPushToTalk6;
        private Button btnPushToTalk7;
        private Label lblPushToTalk7;
        private Button btnPushToTalk8;
        private Label lblPushToTalk8;
        private CheckBox chkPriority1;
        private CheckBox chkPriority2;
        private CheckBox chkPriority3;
        private CheckBox chkPriority4;
        private CheckBox chkPriority5;
        private CheckBox chkPriority6;
        private CheckBox chkPriority7;
        private CheckBox chkPriority8;
        private Button btnMute1;
        private Button btnProps1;
        private Button btnMute2;
        private Button btnProps2;
        private Button btnMute3;
        private Button btnProps3;
        private Button btnMute4;
        private Button btnProps4;
        private Button btnMute5;
        private Button btnProps5;
        private Button btnMute6;
        private Button btnProps6;
        private Button btnMute7;
        private Button btnProps7;
        private Button btnMute8;
        private Button btnProps8;
        private Button btnMuteOut;
        private Panel line1_1;
        private Panel line2_2;
        private Label lblNOM;
        private Panel line2_1;
        private Panel line1_2;
        private Panel line2_3;
        private Panel line1_3;
        private Panel line2_4;
        private Panel line1_4;
        private Panel line2_5;
        private Panel line1_5;
        private Panel line2_6;
        private Panel line1_6;
        private Panel line2_7;
        private Panel line1_7;
        private Panel line2_8;
        private Panel line1_8;
        private Panel lineOut2;
        private Panel lineOut1;
        private NumericUpDown numericNOM;
        private Label lblLevel1;
        private Label lblLevel2;
        private Label lblLebel8;
        private Label lblLebel7;
        private Label lblLebel6;
        private Label lblLebel5;
        private Label lblLebel4;
        private Label lblLebel3;
        private Panel pnlActive8;
        private Panel pnlActive7;
        private Panel pnlActive6;
        private Panel pnlActive5;
        private Panel pnlActive4;
        private Panel pnlActive3;
        private Panel pnlActive2;
        private Panel pnlActive1;
        private Label lblActive1;
        private Label lblActive8;
        private Label lblActive7;
        private Label lblActive6;
        private Label lblActive5;
        private Label lblActive4;
        private Label lblActive3;
        private Label lblActive2;
        private Label label1;

        /// <summary>
        /// Each container below holds one family of controls, added under the control's Name, so
        /// OnDetectModeChanged can fetch, for example, "lblDB" + "3". btnContainer holds both the
        /// mute and the props buttons.
        /// </summary>
        private Container rdoContainer = new Container();
        private Container btnContainer = new Container();
        private Container inputGrpContainer = new Container();
        private Container inputPnlContainer = new Container();
        private Container pushToTalkLblContainer = new Container();
        private Container pushToTalkBtnContainer = new Container();
        private Container line2Container = new Container();
        private Container gainLblContainer = new Container();
        private Container gainTxtBoxContainer = new Container();
        private Container gainDbContainer = new Container();
        private Container muteBtnContainer = new Container();
        private Container line3Container = new Container();
        private Container propBtnContainer = new Container();
        /// <summary>
        /// Channel tags ("1".."8", from the props buttons) whose property window is open.
        /// OnPropsClick checks it so a channel gets at most one window.
        /// </summary>
        private System.Collections.ArrayList _showingPropFormList;
        /// <summary>
        /// Maps a channel tag to its open AutoMicMixPropForm. It is filled alongside
        /// _showingPropFormList and emptied with it in RemoveChannelFormShowingList.
        /// </summary>
        private System.Collections.Hashtable _propFormInstanceMap;
        /// <summary>
        /// Screen position of the last left-button press or drag over a gain text box.
        /// </summary>
        private Point _screenMousePoint = Point.Empty;
        /// <summary>
        /// Property name (the TrackBar's Tag) mapped to the TrackBar created for it in
        /// InitTrackBars. Both mouse handlers look bars up here by the text box's Tag.
        /// </summary>
        private Hashtable _trackBarMap = new Hashtable();
        /// <summary>
        /// The TrackBar currently shown by a right-click, or null. VisibleCurrentTrackBar(false)
        /// hides it and clears this.
        /// </summary>
        private TrackBar _currentTrackBar = null;
        /// <summary>
        /// Set to false while OnPropertyChanged pushes node values into the radio buttons.
        /// OnControlValueChanged then skips writing those Checked changes back to the node as a new
        /// selection.
        /// </summary>
        private bool allowChangeProp = true;
        /// <summary>
        /// True only while OnControlValueChanged is writing a priority value. OnPropertyChanged
        /// then only clears the affected radio instead of resyncing all of them.
        /// </summary>
        private bool fromRadioClick = false;

        #endregion

        #region Constructor

        public AutoMicMixForm(AutoMicMix ownerNode)
            : base(ownerNode)
        {
            // Designer layout has to come first, because InitTypeControls reads the grpInput
            // fields and their sizes.
            InitializeComponent();

            InitializeGUIComponents();
            // InitTypeControls sets each combo's SelectedIndex, which raises SelectedIndexChanged.
            // With OnDetectModeChanged attached by the per-control hook, that runs the column
            // relayout, which needs the containers filled beforehand.
            InitTypeControls();

            // Removing the handler before adding it keeps a second run from subscribing twice.
            // Although it is named OnControlMouseUp, it is hooked to MouseDown, so clicking the
            // header or body hides any open TrackBar.
            panelHeader.MouseDown -= new MouseEventHandler(OnControlMouseUp);
            panelHeader.MouseDown += new MouseEventHandler(OnControlMouseUp);

            panelBody.MouseDown -= new MouseEventHandler(OnControlMouseUp);
            panelBody.MouseDown += new MouseEventHandler(OnControlMouseUp);

            // Capacity 8 matches the largest number of input channels.
            _showingPropFormList = new ArrayList(8);
            _propFormInstanceMap = new Hashtable(8);

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Per-control hook: sorts each control into a container by name prefix and attaches the
        /// handlers this form needs. It is also called directly for each new TrackBar in
        /// InitTrackBars.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            base.InitializeGUIComponents(control);
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(GetType());

            // TrackBar is not initialized here because its width, height and location have to be specified.
            //	Let it be initailized in other method.
            if (control is TrackBar)
            {
                // TrackBars stay hidden until a right-click on their text box shows them in
                // OnTextBoxMouseUp.
                control.Visible = false;
            }

            else if (control is Button)
            {
                if (control.Name.StartsWith("btnPushToTalk"))
                {
                    // Stored under its Name so OnDetectModeChanged can show or hide it for the
                    // matching channel index.
                    pushToTalkBtnContainer.Add(control, control.Name);
                }
                else if (control.Name.StartsWith("btnMute"))
                {
                    btnContainer.Add(control, control.Name);
                }
                else if (control.Name.StartsWith("btnProps"))
                {
                    btnContainer.Add(control, control.Name);
                }
            }

            else if (control is Label)
            {
                // It's for drag the whole formTopLevel on Label
                // There are two purpose: the first one is for easy drag u can drag from on Label
                // the second one is for TrackBar drag, if the user drag from on TrackBar , the TrackBar
                // Maybe will disappear, so I catch this event and make it invisible else user drag will be failed.
                control.MouseDown -= new MouseEventHandler(OnControlMouseUp);
                // Labels share the header and body MouseDown handler, so clicking any label also
                // hides an open TrackBar.
                control.MouseDown += new MouseEventHandler(OnControlMouseUp);

                if (control.Name.StartsWith("lblPushToTalk"))
                {
                    pushToTalkLblContainer.Add(control, control.Name);
                }
                else if (control.Name.StartsWith("lblInputGain"))
                {
                    gainLblContainer.Add(control, control.Name);
                }
                else if (control.Name.StartsWith("lblDB"))
                {
                    gainDbContainer.Add(control, control.Name);
                }
            }
            else if (control is GroupBox)
            {
                if (control.Name.StartsWith("grpInput"))
                {
                    inputGrpContainer.Add(control, control.Name);
                }
            }
            else if (control is ComboBox)
            {
                ComboBox combo = control as ComboBox;
                combo.SelectedIndexChanged -= new EventHandler(OnDetectModeChanged);
                // Every combo here is treated as a detect-mode selector; OnDetectModeChanged reads
                // the property name from its Tag.
                combo.SelectedIndexChanged += new EventHandler(OnDetectModeChanged);
            }
            else if (control is TextBox)
            {
                // An empty ContextMenu replaces the text box's default edit menu, leaving the
                // right button to OnTextBoxMouseUp, which shows the TrackBar.
                control.ContextMenu = new ContextMenu();

                control.MouseDown -= new MouseEventHandler(OnTextBoxMouseDown);
                control.MouseDown += new MouseEventHandler(OnTextBoxMouseDown);

                control.MouseUp -= new MouseEventHandler(OnTextBoxMouseUp);
                control.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);

                control.MouseMove -= new MouseEventHandler(OnTextBoxMouseMove);
                control.MouseMove += new MouseEventHandler(OnTextBoxMouseMove);

                if (control.Name.StartsWith("txtInputGain"))
                {
                    // Only input gain boxes go in this container; the output gain box still gets
                    // the mouse handlers above.
                    gainTxtBoxContainer.Add(control, control.Name);
                }
            }
            else if (control is RadioButton)
            {
                // Added without a name, so radio buttons are only enumerated (in OnPropertyChanged
                // and OnControlValueChanged), never looked up.
                rdoContainer.Add(control);
                RadioButton rb = control as RadioButton;
                rb.CheckedChanged -= new EventHandler(OnControlValueChanged);
                rb.CheckedChanged += new EventHandler(OnControlValueChanged);
            }
            else if (control is Panel)
            {
                // Line panels are filed by the "line2"/"line3" prefix; OnDetectModeChanged looks
                // up "line2_" + index to move the lower divider.
                if (control.Name.StartsWith("line2"))
                {
                    line2Container.Add(control, control.Name);
                }
                else if (control.Name.StartsWith("line3"))
                {
                    line3Container.Add(control, control.Name);
                }
                else if (control.Name.StartsWith("pnlActive"))
                {
                    // These panels hold the Active LEDs; OnPaint enumerates them and takes the
                    // channel number from the name suffix.
                    inputPnlContainer.Add(control, control.Name);
                }
            }
        }

        /// <summary>
        /// Adjust Form&Module type diff Controls
        /// Currently I did not find the method to rebuild component's layout at run time
        /// So to set the Entire Form's width 
        /// and Entire Panel's width for the different qty mic
        /// </summary>
        private void InitTypeControls()
        {
            // Shapes the form per module type: columns beyond the type's input count are hidden,
            // the output column moves into the first hidden slot, and the form narrows. The other
            // values of TypeNumber leave the full eight-column layout and create no TrackBars.
            switch (Node.TypeNumber)
            {
                case (int)AutoMicMix.TypeCategory.IIX8:
                    grpInput5.Visible = false;
                    grpInput6.Visible = false;
                    grpInput7.Visible = false;
                    grpInput8.Visible = false;

                    grpOutput.Left = grpInput5.Left;

                    // Removes four column widths, less 8. With the designer width of 96: (96 + 4)
                    // * 4 - 8 = 392 px.
                    this.Width -= (grpInput4.Width + 4) * 4 - 8;

                    // One TrackBar per input, named by the level property plus its index, then a
                    // single bar for the output level property.
                    InitTrackBars(Node.InputCount, AutoMicMix.PROP_INPUT_LEVEL, true);
                    InitTrackBars(1, AutoMicMix.PROP_OUTPUT_LEVEL);

                    // The NOM limit can't go above the number of columns shown here: 4, 6 or 8.
                    numericNOM.Maximum = 4;
                    break;

                case (int)AutoMicMix.TypeCategory.IIX16:
                    grpInput7.Visible = false;
                    grpInput8.Visible = false;

                    grpOutput.Left = grpInput7.Left;

                    // Removes two column widths: (96 + 4) * 2 = 200 px.
                    this.Width -= (grpInput4.Width + 4) * 2;

                    InitTrackBars(Node.InputCount, AutoMicMix.PROP_INPUT_LEVEL, true);
                    InitTrackBars(1, AutoMicMix.PROP_OUTPUT_LEVEL);

                    numericNOM.Maximum = 6;
                    break;

                case (int)AutoMicMix.TypeCategory.IIX32:
                    InitTrackBars(Node.InputCount, AutoMicMix.PROP_INPUT_LEVEL, true);
                    InitTrackBars(1, AutoMicMix.PROP_OUTPUT_LEVEL);

                    numericNOM.Maximum = 8;
                    break;
            }

            // The designer gives these labels a width of 32767; here they are sized to the body
            // panel's width.
            labelText.Size = new Size(panelBody.Width, 16);
            labelTitle.Size = new Size(panelBody.Width, 18);

            // The item index is stored as the node value and cast to AutoMicMix.DetectMode
            // elsewhere, so this order must follow that enum's values.
            ArrayList comboBoxSource = new ArrayList();
            comboBoxSource.Add("Threshold");
            comboBoxSource.Add("LastOn");
            comboBoxSource.Add("PushToTalk");
            comboBoxSource.Add("Bypass");

            //Pre-set values to combobox
            for (int itmIdx = 1; itmIdx <= Node.InputCount; itmIdx++)
            {
                string prop = AutoMicMix.PROP_DETECT_MODE + itmIdx;
                ComboBox combo = FindTargetComboBox(prop);
                // Clearing first keeps a second run from doubling the items.
                combo.Items.Clear();
                combo.Items.AddRange(comboBoxSource.ToArray());
                // Setting SelectedIndex raises OnDetectModeChanged, which writes the same value
                // back to the node and lays out this column for its mode.
                combo.SelectedIndex = (int)Node[prop];
            }
        }

        /// <summary>
        /// UpdateColors
        /// </summary>
        public override void UpdateLevelMeter()
        {
            // Redraws all three LED kinds (input active, input level, output level) from the
            // node's current colors.
            UpdateColors(AutoMicMix.ChangeColor.IN_ACT);
            UpdateColors(AutoMicMix.ChangeColor.IN_LV);
            UpdateColors(AutoMicMix.ChangeColor.OUT_LV);
        }

        /// <summary>
        /// UpdateColors
        /// </summary>
        /// <param name="changeColor"></param>
        public void UpdateColors(AutoMicMix.ChangeColor changeColor)
        {
            // Without level data from the device, nothing is drawn and LevelColor is left as it
            // is.
            if (Node.ModuleLevelInfo == null || Node.ModuleLevelInfo.LevelValues == null)
            {
                return;
            }

            if (changeColor == AutoMicMix.ChangeColor.IN_ACT)
            {
                DrawLED(pnlActive1);
                DrawLED(pnlActive2);
                DrawLED(pnlActive3);
                DrawLED(pnlActive4);

                // Inputs 5-6 are drawn only when more than four exist, and 7-8 only when more than
                // six, matching the columns InitTypeControls leaves visible.
                if (Node.InputCount > 4)
                {
                    DrawLED(pnlActive5);
                    DrawLED(pnlActive6);
                    if (Node.InputCount > 6)
                    {
                        DrawLED(pnlActive7);
                        DrawLED(pnlActive8);
                    }
                }

            }
            else if (changeColor == AutoMicMix.ChangeColor.IN_LV)
            {
                DrawLED(grpInput1);
                DrawLED(grpInput2);
                DrawLED(grpInput3);
                DrawLED(grpInput4);
                if (Node.InputCount > 4)
                {
                    DrawLED(grpInput5);
                    DrawLED(grpInput6);
                    if (Node.InputCount > 6)
                    {
                        DrawLED(grpInput7);
                        DrawLED(grpInput8);
                    }
                }
            }
            else if (changeColor == AutoMicMix.ChangeColor.OUT_LV)
            {
                DrawLED(grpOutput);
            }

            // Once the chosen LEDs are drawn, the node's LevelColor is reset to White.
            Node.LevelColor = Color.White;
        }

        /// <summary>
        /// LED for level and active class
        /// "IN"    ->   GROUPBOX LED for IN LV
        /// "ACT"  ->   PANEL  LED for IN ACTIVE
        /// "Out"  ->   GROUPBOX LED for OUT LV
        /// </summary>
        /// <param name="panel"></param>

        private void DrawLED(Panel panel)
        {
            // The channel number comes from the panel's name: "pnlActive3" gives 3, which reads
            // InputActiveColors[2].
            int itmIdx = int.Parse(panel.Name.Replace("pnlActive", ""));
            Color[] colors = Node.InputActiveColors;

            using (Graphics g = panel.CreateGraphics())
            {
                // The LED is a white ring (pen 8 wide, 7x7 at 18,8) with the state color drawn
                // over it (pen 6 wide, 5x5 at 19,9). It is painted through CreateGraphics, so it
                // lasts only until the next repaint, and OnPaint draws it again.
                PointF outTopPnt = new PointF(18, 8);
                Pen outPen = new Pen(Brushes.White, 8);
                SizeF outSize = new SizeF(7, 7);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
                outPen = new Pen(colors[itmIdx - 1], 6);
                outSize = new SizeF(5, 5);
                outTopPnt = new PointF(outTopPnt.X + 1, outTopPnt.Y + 1);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
            }
        }

        private void DrawLED(GroupBox grpBox)
        {
            // Gray is used when the name matches neither prefix.
            Color colors = Color.Gray;
            if (grpBox.Name.StartsWith("grpIn"))
            {
                // For example, "grpInput5" gives 5, which reads InputLevelColors[4].
                int itmIdx = int.Parse(grpBox.Name.Replace("grpInput", ""));
                Color[] tmpColors = Node.InputLevelColors;
                colors = tmpColors[itmIdx - 1];
            }
            else if (grpBox.Name.StartsWith("grpOut"))
            {
                colors = Node.OutputLevelColor;
            }
            using (Graphics g = grpBox.CreateGraphics())
            {
                // Same two-ellipse LED as the panel version, but at y = 26 so it sits below the
                // group box caption.
                PointF outTopPnt = new PointF(18, 26);
                Pen outPen = new Pen(Brushes.White, 8);
                SizeF outSize = new SizeF(7, 7);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
                outPen = new Pen(colors, 6);
                outSize = new SizeF(5, 5);
                outTopPnt = new PointF(outTopPnt.X + 1, outTopPnt.Y + 1);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
            }
        }

        /// <summary>
        /// LED for Level show
        /// for 1st time load
        /// 1.grpLedIn  -> in          lv
        /// 2.pnlLedIn   -> in   mic hold
        /// 3.grpLedOut -> out         lv
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="color"></param>
        private void DrawLED(Panel panel, Color color)
        {
            // Variant that takes the color from the caller. OnPaint uses it so one pass can draw
            // every panel from its index.
            using (Graphics g = panel.CreateGraphics())
            {
                // Larger ellipse is for outline
                PointF outTopPnt = new PointF(18, 8);
                Pen outPen = new Pen(Brushes.White, 8);
                SizeF outSize = new SizeF(7, 7);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
                outPen = new Pen(color, 6);
                outSize = new SizeF(5, 5);
                outTopPnt = new PointF(outTopPnt.X + 1, outTopPnt.Y + 1);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
            }

        }

        /// <summary>
        /// Group box counterpart of the variant above, also used by OnPaint, with the LED at y =
        /// 26.
        /// </summary>
        private void DrawLED(GroupBox grpBox, Color color)
        {
            using (Graphics g = grpBox.CreateGraphics())
            {
                // Larger ellipse is for outline
                PointF outTopPnt = new PointF(18, 26);
                Pen outPen = new Pen(Brushes.White, 8);
                SizeF outSize = new SizeF(7, 7);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
                outPen = new Pen(color, 6);
                outSize = new SizeF(5, 5);
                outTopPnt = new PointF(outTopPnt.X + 1, outTopPnt.Y + 1);
                g.DrawEllipse(outPen, new RectangleF(outTopPnt, outSize));
            }
        }

        /// <summary>
        /// The LEDs are drawn outside the controls' own painting, so each form repaint draws them
        /// again after the base paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int itmIdx;
            foreach (Panel pnl in inputPnlContainer.Components)
            {
                itmIdx = int.Parse(pnl.Name.Replace("pnlActive", ""));
                // Panels above InputCount are skipped, so hidden columns never index past the
                // node's color arrays.
                if (itmIdx <= Node.InputCount)
                {
                    DrawLED(pnl, Node.InputActiveColors[itmIdx - 1]);
                }
            }

            foreach (GroupBox grp in inputGrpContainer.Components)
            {
                itmIdx = int.Parse(grp.Name.Replace("grpInput", ""));
                if (itmIdx <= Node.InputCount)
                {
                    DrawLED(grp, Node.InputLevelColors[itmIdx - 1]);
                }
            }

            DrawLED(grpOutput, Node.OutputLevelColor);

        }

        /// <summary>
        /// The background is never erased, which cuts flicker while the LEDs are redrawn often.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do nothing, no matter how many time UI repaint let the flash go to ...
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Registers this module's NodeID, parsed as an int, for level monitoring while the
            // window is open; OnClosed unregisters it.
            if (Node.NetworkNode != null)
            {
                Node.NetworkNode.AddLevelMonitorModule(int.Parse(Node.NodeID));
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (Node.NetworkNode != null)
            {
                Node.NetworkNode.RemoveLevelMonitorModule(int.Parse(Node.NodeID));
            }
            // Forgets the open property windows. The list and map are set to null after this, so
            // they must not be used once the form has closed.
            _showingPropFormList.Clear();
            _propFormInstanceMap.Clear();
            _showingPropFormList = null;
            _propFormInstanceMap = null;
        }

        /// <summary>
        /// Check if it's TrackBar and set the visible of TrackBar.
        /// </summary>
        /// <param name="visible">true/false</param>

        private void VisibleCurrentTrackBar(bool visible)
        {
            // Showing needs _currentTrackBar set first. Hiding also clears it, so a later hide
            // does nothing.
            if (_currentTrackBar != null)
            {
                _currentTrackBar.Visible = visible;
            }
            if (!visible)
            {
                _currentTrackBar = null;
            }
        }

        private void OnControlMouseUp(object sender, MouseEventArgs args)
        {

            VisibleCurrentTrackBar(false);
        }

        private void OnTrackBarLostFocus(object sender, EventArgs args)
        {
            VisibleCurrentTrackBar(false);
        }

        private void OnTextBoxMouseDown(object sender, MouseEventArgs args)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox == null)
            {
                return;
            }

            // The text box's Tag is the property name, the same key InitTrackBars used for
            // _trackBarMap.
            string str = txtBox.Tag.ToString();

            if (str.StartsWith(AutoMicMix.PROP_INPUT_LEVEL))
            {
                // The Hashtable indexer returns null for a missing key, so a box with no TrackBar
                // ends here.
                TrackBar bar = _trackBarMap[str] as TrackBar;
                if (bar == null)
                {
                    return;
                }

                // The bar is moved back, set, hidden and then brought to the front, so a later
                // right-click shows it on top with the value already in place.
                bar.SendToBack();

                CreatorProperty prop = Node.GetProperty(str);
                if (prop == null)
                {
                    return;
                }

                // Get TrackBar's value according to the text in Text box.
                double defaultValue = -60.5;
                if (!txtBox.Text.Equals("-∞"))
                {
                    defaultValue = double.Parse(prop.Converter.ConvertTo(txtBox.Text, typeof(double)).ToString());
                }
                bar.Value = (int)(defaultValue * CreatorObjectForm.TRACKBAR_VALUE_SCALE);
                bar.Visible = false;
                bar.BringToFront();
            }

            // A left-button press records the pointer's screen position and repaints the box.
            // OnTextBoxMouseMove does the same while dragging.
            if (args.Button == MouseButtons.Left)
            {
                _screenMousePoint = txtBox.PointToScreen(new Point(args.X, args.Y));
                txtBox.Refresh();
            }
        }

        private void OnTextBoxMouseUp(object sender, MouseEventArgs args)
        {
            // A mouse-up closes any open TrackBar first, so at most one is visible.
            if (_currentTrackBar != null)
            {
                VisibleCurrentTrackBar(false);
            }

            // A right-click opens the TrackBar for this box, so right-clicking the same box again
            // closes and reopens it.
            if (args.Button == MouseButtons.Right)
            {
                string str = ((Control)sender).Tag as string;
                TrackBar bar = _trackBarMap[str] as TrackBar;
                if (bar != null)
                {
                    _currentTrackBar = bar;
                    VisibleCurrentTrackBar(true);
                }
            }
        }

        private void OnTextBoxMouseMove(object sender, MouseEventArgs args)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox == null)
            {
                return;
            }

            if (args.Button == MouseButtons.Left)
            {
                _screenMousePoint = txtBox.PointToScreen(new Point(args.X, args.Y));
                txtBox.Refresh();
            }
        }

        private void InitTrackBars(int count, string propertyName)
        {
            InitTrackBars(count, propertyName, false);
        }

        /// <summary>
        /// For increment true, count bars are made with names propertyName + 1 .. propertyName +
        /// count. For false, the plain name is used, so only count 1 makes sense.
        /// </summary>
        private void InitTrackBars(int count, string propertyName, bool increment)
        {
            for (int i = 1; i <= count; i++)
            {
                string str = increment ? propertyName + i : propertyName;

                TrackBar bar = CreateTrackBar(i, str);
                // Bars are added to the form itself, not to a column, which is why CreateTrackBar
                // works out form coordinates.
                Controls.Add(bar);
                bar.BringToFront();
                // Runs the per-control hook, whose TrackBar branch keeps the new bar hidden.
                InitializeGUIComponents(bar);
                string tag = bar.Tag as string;
                CreatorProperty prop = OwnerObject.GetProperty(tag);
                // Step sizes are set only when the property has Max, Min and Step limits.
                if(prop.LimitProperty != null && prop.LimitProperty.Max != null && prop.LimitProperty.Min != null && prop.LimitProperty.Step != null)
                {
                    double maxValue = (double.Parse(prop.LimitProperty.Max.ToString())) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    double minValue = (double.Parse(prop.LimitProperty.Min.ToString())) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    double stepValue = (double.Parse(prop.LimitProperty.Step.ToString())) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    bar.SmallChange = (int)stepValue;
                    bar.LargeChange = (bar.SmallChange * 5);
                    // For example, with limits -60 and 10 and a scale of 1, (60 + 10) / 10 gives a
                    // tick every 7 units. The sum is cast to int before the division, so the
                    // division is integer division.
                    bar.TickFrequency = (int)(Math.Abs(maxValue) + Math.Abs(minValue)) / 10;
                }
                // Keyed by property name so the text box handlers can find the bar from the box's
                // Tag.
                _trackBarMap[bar.Tag.ToString()] = bar;
            }
        }

        /// <summary>
        /// Creates a hidden vertical bar tied to a property and, if a text box for that property
        /// exists, places it to the right of the box and writes the property's current value into
        /// the box.
        /// </summary>
        private TrackBar CreateTrackBar(int index, string propName)
        {
            TrackBar bar = new TrackBar();
            bar.Tag = propName;
            bar.BackColor = Color.Lavender;
            bar.Orientation = System.Windows.Forms.Orientation.Vertical;
            bar.AutoSize = false;
            bar.Visible = false;
            TextBox txtBox = FindTargetTextBox(propName);
            if (txtBox != null)
            {
                bar.Width = txtBox.Width;
                bar.Height = 86;
                // Form x is the column's left plus the box's left and width, so the bar starts at
                // the box's right edge.
                bar.Left = txtBox.Parent.Left + txtBox.Left + txtBox.Width;
                // The bar's bottom lines up with the box's bottom. With header 44, column top 8,
                // box top 259 and box height 20, the result is 44 + 8 + 259 - (86 - 20) = 245.
                bar.Top = panelHeader.Height + txtBox.Parent.Top + txtBox.Top - (bar.Height - txtBox.Height);
                CreatorProperty prop = OwnerNode.GetProperty(propName);
                string txt = prop.Converter.ConvertToString(prop.GetValue());
                txtBox.Text = txt;
            }
            // Losing focus hides the open bar, the same as clicking elsewhere.
            bar.LostFocus -= new EventHandler(OnTrackBarLostFocus);
            bar.LostFocus += new EventHandler(OnTrackBarLostFocus);

            return bar;
        }

        /// <summary>
        /// Returns the first TextBox among FindControls(propName), or null. The three helpers below
        /// work the same way for ComboBox, Button and RadioButton.
        /// </summary>
        private TextBox FindTargetTextBox(string propName)
        {
            foreach (Control control in FindControls(propName))
            {
                if (control is TextBox)
                {
                    return control as TextBox;
                }
            }
            return null;
        }

        private ComboBox FindTargetComboBox(string propName)
        {
            foreach (Control control in FindControls(propName))
            {
                if (control is ComboBox)
                {
                    return control as ComboBox;
                }
            }
            return null;
        }

        private Button FindTargetButton(string propName)
        {
            foreach (Control button in FindControls(propName))
            {
                if (button is Button)
                {
                    return button as Button;
                }
            }
            return null;
        }

        private RadioButton FindTargetRadioButton(string propName)
        {
            foreach (Control control in FindControls(propName))
            {
                if (control is RadioButton)
                {
                    return control as RadioButton;
                }
            }
            return null;
        }

        /// <summary>
        /// Each family of per-channel property names (a prefix followed only by digits) gets
        /// special handling. All other names go straight to the base handler.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
            {
                return;
            }

            if (System.Text.RegularExpressions.Regex.IsMatch(args.Property.Name, "^" + AutoMicMix.PROP_DETECT_MODE + "[0-9]+$"))
            {
                base.OnPropertyChanged(sender, args);

                ComboBox combo = FindTargetComboBox(args.Property.Name);
                if (combo != null)
                {
                    // Setting SelectedIndex raises OnDetectModeChanged, so a detect-mode change
                    // from outside also re-lays out the column.
                    combo.SelectedIndex = (int)Node[args.Property.Name];
                }
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(args.Property.Name, "^" + AutoMicMix.PROP_PRIORITY + "[0-9]+$"))
            {
                base.OnPropertyChanged(sender, args);
                // When this handler is already syncing radios (allowChangeProp false), it does
                // nothing, so Checked changes made here don't start a second sync.
                if (allowChangeProp)
                {
                    RadioButton priorityRdo = FindTargetRadioButton(args.Property.Name);
                    if (priorityRdo == null)
                    {
                        return;
                    }
                    allowChangeProp = false;
                    // When the change comes from OnControlValueChanged's own write, only the radio
                    // whose property went false is unchecked. For any other source, every radio is
                    // reset from the node's values.
                    if (fromRadioClick)
                    {
                        CreatorProperty prop = Node.GetProperty(args.Property.Name);
                        bool isPriority = bool.Parse(prop.Converter.ConvertToString(prop.GetValue()));
                        if (!isPriority)
                        {
                            priorityRdo.Checked = false;
                        }
                    }
                    else
                    {
                        foreach (RadioButton rdo in rdoContainer.Components)
                        {
                            CreatorProperty prop = Node.GetProperty(rdo.Tag.ToString());
                            if (prop != null)
                            {
                                rdo.Checked = bool.Parse(prop.Converter.ConvertToString(prop.GetValue()));
                            }
                        }
                    }
                    // Syncing is finished, so radio clicks may write to the node again.
                    allowChangeProp = true;
                }
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(args.Property.Name, "^" + AutoMicMix.PROP_PUSH_TO_TALK + "[0-9]+$"))
            {
                // When detection mode changes, visible of PushToTalk Button has to be changed, too.
                foreach (Control button in FindControls(args.Property.Name))
                {
                    Button btn = button as Button;
                    if (btn != null)
                    {
                        // The channel number is the property name without its prefix, for example
                        // "3", and it is used to read that channel's detect mode.
                        string tag = args.Property.Name.Replace(AutoMicMix.PROP_PUSH_TO_TALK, "");
                        CreatorProperty detectProp = OwnerObject.GetProperty(AutoMicMix.PROP_DETECT_MODE + tag);
                        btn.Visible = ((AutoMicMix.DetectMode)detectProp.GetValue() == AutoMicMix.DetectMode.PUSH_TO_TALK);
                        bool pushtotalkproc = bool.Parse(args.Property.Converter.ConvertToString(args.Property.GetValue()));
                        // ImageIndex 1 is used while push-to-talk is on, 0 while it is off.
                        btn.ImageIndex = pushtotalkproc ? 1 : 0;
                    }
                }
            }

            else
            {
                base.OnPropertyChanged(sender, args);
            }
        }

        /// <summary>
        /// Routes control changes: combos are ignored, radios keep priority exclusive, and
        /// everything else goes to the base handler.
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            // If the sender is ComboBox, the changed event is already raised by OnDetectModeChanged
            if (sender as ComboBox != null)
            {
                return;
            }

            RadioButton rdo = sender as RadioButton;
            if (rdo != null)
            {
                string prop = rdo.Tag.ToString();
                if (allowChangeProp)
                {
                    foreach (RadioButton rb in rdoContainer.Components)
                    {
                        fromRadioClick = true;
                        // The clicked radio's property is set to true and every other radio's to
                        // false, so one priority stays selected. fromRadioClick is true for each
                        // write, so OnPropertyChanged only unchecks.
                        Node[rb.Tag.ToString()] = rb.Tag.ToString().Equals(prop) ? true : false;
                        fromRadioClick = false;
                    }
                }
                else
                {
                    // During a sync, the Checked change is not taken as a click; the property is
                    // set again to its own current node value.
                    CreatorProperty tmpProp = Node.GetProperty(prop);
                    bool isTure = bool.Parse(tmpProp.Converter.ConvertToString(tmpProp.GetValue()));

                    tmpProp.SetValue(isTure);
                    return;
                }
            }
            else
            {
                base.OnControlValueChanged(sender, args);
            }
        }

        /// <summary>
        /// Writes the new mode to the node and then lays out that channel's column: the
        /// push-to-talk row is shown only in PUSH_TO_TALK mode, and the controls below it shift up
        /// when the row is hidden.
        /// </summary>
        private void OnDetectModeChanged(object sender, EventArgs args)
        {
            ComboBox combo = sender as ComboBox;
            if (combo == null)
            {
                return;
            }

            // Assign the value on property;
            Node[combo.Tag.ToString()] = combo.SelectedIndex;
            // The channel number is the combo's Tag without the detect-mode prefix; it builds
            // every control name looked up below.
            string itmNum = combo.Tag.ToString().Replace(AutoMicMix.PROP_DETECT_MODE, "");
            AutoMicMix.DetectMode combobtnmode = (AutoMicMix.DetectMode)Node[combo.Tag.ToString()];

            // Enable/Disable the PushToTalk Button.
            Button pushTOTalkBtn = FindTargetButton(AutoMicMix.PROP_PUSH_TO_TALK + itmNum);
            if (pushTOTalkBtn != null)
            {
                // The push-to-talk button is enabled only while this channel is in PUSH_TO_TALK
                // mode.
                pushTOTalkBtn.Enabled = combobtnmode.Equals(AutoMicMix.DetectMode.PUSH_TO_TALK);
                bool ptt = (bool)Node[AutoMicMix.PROP_PUSH_TO_TALK + itmNum];
            }

            // Counting the qty of item in PUSH_TO_TALK mode.
            int pttModeCount = 0;
            // Counts the channels in push-to-talk mode across all inputs. If any channel is in
            // that mode, the whole form keeps the taller height.
            for (int i = 1; i <= Node.InputCount; i++)
            {
                AutoMicMix.DetectMode pttMode = (AutoMicMix.DetectMode)Node[AutoMicMix.PROP_DETECT_MODE + i];
                if (pttMode.Equals(AutoMicMix.DetectMode.PUSH_TO_TALK))
                {
                    pttModeCount++;
                }
            }

            // Adjust the screen change
            bool pushtotalk = (combobtnmode.Equals(AutoMicMix.DetectMode.PUSH_TO_TALK));
            GroupBox grpchacc = inputGrpContainer.Components["grpInput" + itmNum] as GroupBox;
            if (grpchacc == null) return;

            // The column is hidden while its children move and shown again afterwards.
            grpchacc.Visible = false;
            // change the height of the GroupBox:grpInputX and the Panel:line1_X & line2_X
            grpchacc.Height = (pushtotalk ? PUSHTOTALK_GRP_HEIGHT : NORMAL_GRP_HEIGHT);

            Label lblpushtotalk = pushToTalkLblContainer.Components["lblPushToTalk" + itmNum] as Label;
            if (lblpushtotalk != null)
                lblpushtotalk.Visible = pushtotalk;
            Button btnpushtotalk = pushToTalkBtnContainer.Components["btnPushToTalk" + itmNum] as Button;
            if (btnpushtotalk != null)
                btnpushtotalk.Visible = pushtotalk;

            Button btnprops = btnContainer.Components["btnProps" + itmNum] as Button;
            if (btnprops != null)
                btnprops.Top = pushtotalk ? 198 : (198 - 37);
            Panel line2 = line2Container.Components["line2_" + itmNum] as Panel;
            if (line2 != null)
                line2.Top = pushtotalk ? 229 : (229 - 38);
            Label lblInputGain = gainLblContainer.Components["lblInputGain" + itmNum] as Label;
            if (lblInputGain != null)
                lblInputGain.Top = pushtotalk ? 236 : (236 - 38);
            TextBox txtInputGain = gainTxtBoxContainer.Components["txtInputGain" + itmNum] as TextBox;
            if (txtInputGain != null)
                txtInputGain.Top = pushtotalk ? 259 : (259 - 38);
            Label lblDB = gainDbContainer.Components["lblDB" + itmNum] as Label;
            if (lblDB != null)
                lblDB.Top = pushtotalk ? 263 : (263 - 38);
            Button btnMute = btnContainer.Components["btnMute" + itmNum] as Button;
            if (btnMute != null)
                btnMute.Top = pushtotalk ? 289 : (289 - 38);

            // Form height is 382 if at least one channel uses push-to-talk, otherwise 344.
            this.Height = pttModeCount > 0 ? PUSHTOTALK_HEIGHT : NORMAL_HEIGHT;

            grpchacc.Visible = true;

            // An explicit repaint happens only when zero or one channel is in push-to-talk mode.
            if (pttModeCount <= 1) this.Refresh();
        }

        private void OnPropsClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            // Opens a property window for the channel only if one is not already open. The
            // button's Tag ("1".."8") names the channel.
            if (!_showingPropFormList.Contains(btn.Tag.ToString()))
            {
                AutoMicMixPropForm propForm = new AutoMicMixPropForm(Node, btn.Tag.ToString());
                _showingPropFormList.Add(btn.Tag.ToString());
                _propFormInstanceMap.Add(btn.Tag, propForm);
                // Setting Owner keeps the property window tied to this form.
                propForm.Owner = this;
                propForm.Show();
                propForm.BringToFront();
            }
        }

        /// <summary>
        /// Drops a channel from both the list and the map so its props button can open a new
        /// window. The string key matches the Tag used when the window was added.
        /// </summary>
        public void RemoveChannelFormShowingList(string channel)
        {
            _showingPropFormList.Remove(channel);
            _propFormInstanceMap.Remove(channel);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Exposes the channel-to-property-window map filled by OnPropsClick.
        /// </summary>
        public Hashtable PropFormInstanceMap
        {
            get { return _propFormInstanceMap; }
        }

        public AutoMicMix Node
        {
            get
            {
                // OwnerNode is cast with as, so this is null when the owner is not an AutoMicMix.
                return OwnerNode as AutoMicMix;
            }
        }

        #endregion

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoMicMixForm));
            this.grpInput1 = new System.Windows.Forms.GroupBox();
            this.lblLevel1 = new System.Windows.Forms.Label();
            this.line2_1 = new System.Windows.Forms.Panel();
            this.line1_1 = new System.Windows.Forms.Panel();
            this.chkPriority1 = new System.Windows.Forms.CheckBox();
            this.pnlActive1 = new System.Windows.Forms.Panel();
            this.lblActive1 = new System.Windows.Forms.Label();
            this.btnMute1 = new System.Windows.Forms.Button();
            this.cboDetectMode1 = new System.Windows.Forms.ComboBox();
            this.txtInputGain1 = new System.Windows.Forms.TextBox();
            this.lblDetectMode1 = new System.Windows.Forms.Label();
            this.lblDB1 = new System.Windows.Forms.Label();
            this.lblInputGain1 = new System.Windows.Forms.Label();
            this.btnProps1 = new System.Windows.Forms.Button();
            this.btnPushToTalk1 = new System.Windows.Forms.Button();
            this.lblPushToTalk1 = new System.Windows.Forms.Label();
            this.grpInput2 = new System.Windows.Forms.GroupBox();
            this.lblLevel2 = new System.Windows.Forms.Label();
            this.line2_2 = new System.Windows.Forms.Panel();
            this.line1_2 = new System.Windows.Forms.Panel();
            this.chkPriority2 = new System.Windows.Forms.CheckBox();
            this.pnlActive2 = new System.Windows.Forms.Panel();
            this.lblActive2 = new System.Windows.Forms.Label();
            this.btnMute2 = new System.Windows.Forms.Button();
            this.cboDetectMode2 = new System.Windows.Forms.ComboBox();
            this.txtInputGain2 = new System.Windows.Forms.TextBox();
            this.lblDetectMode2 = new System.Windows.Forms.Label();
            this.lblDB2 = new System.Windows.Forms.Label();
            this.lblInputGain2 = new System.Windows.Forms.Label();
            this.btnProps2 = new System.Windows.Forms.Button();
            this.btnPushToTalk2 = new System.Windows.Forms.Button();
            this.lblPushToTalk2 = new System.Windows.Forms.Label();
            this.grpInput3 = new System.Windows.Forms.GroupBox();
            this.lblLebel3 = new System.Windows.Forms.Label();
            this.line2_3 = new System.Windows.Forms.Panel();
            this.line1_3 = new System.Windows.Forms.Panel();
            this.chkPriority3 = new System.Windows.Forms.CheckBox();
            this.pnlActive3 = new System.Windows.Forms.Panel();
            this.lblActive3 = new System.Windows.Forms.Label();
            this.btnMute3 = new System.Windows.Forms.Button();
            this.cboDetectMode3 = new System.Windows.Forms.ComboBox();
            this.txtInputGain3 = new System.Windows.Forms.TextBox();
            this.lblDetectMode3 = new System.Windows.Forms.Label();
            this.lblDB3 = new System.Windows.Forms.Label();
            this.lblInputGain3 = new System.Windows.Forms.Label();
            this.btnProps3 = new System.Windows.Forms.Button();
            this.btnPushToTalk3 = new System.Windows.Forms.Button();
            this.lblPushToTalk3 = new System.Windows.Forms.Label();
            this.grpInput4 = new System.Windows.Forms.GroupBox();
            this.lblLebel4 = new System.Windows.Forms.Label();
            this.line2_4 = new System.Windows.Forms.Panel();
            this.line1_4 = new System.Windows.Forms.Panel();
            this.pnlActive4 = new System.Windows.Forms.Panel();
            this.lblActive4 = new System.Windows.Forms.Label();
            this.chkPriority4 = new System.Windows.Forms.CheckBox();
            this.btnMute4 = new System.Windows.Forms.Button();
            this.cboDetectMode4 = new System.Windows.Forms.ComboBox();
            this.txtInputGain4 = new System.Windows.Forms.TextBox();
            this.lblDetectMode4 = new System.Windows.Forms.Label();
            this.lblDB4 = new System.Windows.Forms.Label();
            this.lblInputGain4 = new System.Windows.Forms.Label();
            this.btnProps4 = new System.Windows.Forms.Button();
            this.btnPushToTalk4 = new System.Windows.Forms.Button();
            this.lblPushToTalk4 = new System.Windows.Forms.Label();
            this.grpInput5 = new System.Windows.Forms.GroupBox();
            this.lblLebel5 = new System.Windows.Forms.Label();
            this.line2_5 = new System.Windows.Forms.Panel();
            this.pnlActive5 = new System.Windows.Forms.Panel();
            this.lblActive5 = new System.Windows.Forms.Label();
            this.line1_5 = new System.Windows.Forms.Panel();
            this.chkPriority5 = new System.Windows.Forms.CheckBox();
            this.btnMute5 = new System.Windows.Forms.Button();
            this.cboDetectMode5 = new System.Windows.Forms.ComboBox();
            this.txtInputGain5 = new System.Windows.Forms.TextBox();
            this.lblDetectMode5 = new System.Windows.Forms.Label();
            this.lblDB5 = new System.Windows.Forms.Label();
            this.lblInputGain5 = new System.Windows.Forms.Label();
            this.btnProps5 = new System.Windows.Forms.Button();
            this.btnPushToTalk5 = new System.Windows.Forms.Button();
            this.lblPushToTalk5 = new System.Windows.Forms.Label();
            this.grpInput6 = new System.Windows.Forms.GroupBox();
            this.lblLebel6 = new System.Windows.Forms.Label();
            this.line2_6 = new System.Windows.Forms.Panel();
            this.pnlActive6 = new System.Windows.Forms.Panel();
            this.lblActive6 = new System.Windows.Forms.Label();
            this.line1_6 = new System.Windows.Forms.Panel();
            this.chkPriority6 = new System.Windows.Forms.CheckBox();
            this.btnMute6 = new System.Windows.Forms.Button();
            this.cboDetectMode6 = new System.Windows.Forms.ComboBox();
            this.txtInputGain6 = new System.Windows.Forms.TextBox();
            this.lblDetectMode6 = new System.Windows.Forms.Label();
            this.lblDB6 = new System.Windows.Forms.Label();
            this.lblInputGain6 = new System.Windows.Forms.Label();
            this.btnProps6 = new System.Windows.Forms.Button();
            this.btnPushToTalk6 = new System.Windows.Forms.Button();
            this.lblPushToTalk6 = new System.Windows.Forms.Label();
            this.grpInput7 = new System.Windows.Forms.GroupBox();
            this.lblLebel7 = new System.Windows.Forms.Label();
            this.pnlActive7 = new System.Windows.Forms.Panel();
            this.lblActive7 = new System.Windows.Forms.Label();
            this.line2_7 = new System.Windows.Forms.Panel();
            this.line1_7 = new System.Windows.Forms.Panel();
            this.chkPriority7 = new System.Windows.Forms.CheckBox();
            this.btnMute7 = new System.Windows.Forms.Button();
            this.cboDetectMode7 = new System.Windows.Forms.ComboBox();
            this.txtInputGain7 = new System.Windows.Forms.TextBox();
            this.lblDetectMode7 = new System.Windows.Forms.Label();
            this.lblDB7 = new System.Windows.Forms.Label();
            this.lblInputGain7 = new System.Windows.Forms.Label();
            this.btnProps7 = new System.Windows.Forms.Button();
            this.btnPushToTalk7 = new System.Windows.Forms.Button();
            this.lblPushToTalk7 = new System.Windows.Forms.Label();
            this.grpInput8 = new System.Windows.Forms.GroupBox();
            this.pnlActive8 = new System.Windows.Forms.Panel();
            this.lblActive8 = new System.Windows.Forms.Label();
            this.lblLebel8 = new System.Windows.Forms.Label();
            this.line2_8 = new System.Windows.Forms.Panel();
            this.line1_8 = new System.Windows.Forms.Panel();
            this.chkPriority8 = new System.Windows.Forms.CheckBox();
            this.btnMute8 = new System.Windows.Forms.Button();
            this.cboDetectMode8 = new System.Windows.Forms.ComboBox();
            this.txtInputGain8 = new System.Windows.Forms.TextBox();
            this.lblDetectMode8 = new System.Windows.Forms.Label();
            this.lblDB8 = new System.Windows.Forms.Label();
            this.lblInputGain8 = new System.Windows.Forms.Label();
            this.btnProps8 = new System.Windows.Forms.Button();
            this.btnPushToTalk8 = new System.Windows.Forms.Button();
            this.lblPushToTalk8 = new System.Windows.Forms.Label();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericNOM = new System.Windows.Forms.NumericUpDown();
            this.lblNOM = new System.Windows.Forms.Label();
            this.lineOut2 = new System.Windows.Forms.Panel();
            this.lineOut1 = new System.Windows.Forms.Panel();
            this.btnMuteOut = new System.Windows.Forms.Button();
            this.chkNOM = new System.Windows.Forms.CheckBox();
            this.txtOutputGain = new System.Windows.Forms.TextBox();
            this.lblDBOut = new System.Windows.Forms.Label();
            this.lblOutputGain = new System.Windows.Forms.Label();
            this.lblLevelOut = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.grpInput1.SuspendLayout();
            this.pnlActive1.SuspendLayout();
            this.grpInput2.SuspendLayout();
            this.pnlActive2.SuspendLayout();
            this.grpInput3.SuspendLayout();
            this.pnlActive3.SuspendLayout();
            this.grpInput4.SuspendLayout();
            this.pnlActive4.SuspendLayout();
            this.grpInput5.SuspendLayout();
            this.pnlActive5.SuspendLayout();
            this.grpInput6.SuspendLayout();
            this.pnlActive6.SuspendLayout();
            this.grpInput7.SuspendLayout();
            this.pnlActive7.SuspendLayout();
            this.grpInput8.SuspendLayout();
            this.pnlActive8.SuspendLayout();
            this.grpOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericNOM)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(904, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.grpOutput);
            this.panelBody.Controls.Add(this.grpInput8);
            this.panelBody.Controls.Add(this.grpInput7);
            this.panelBody.Controls.Add(this.grpInput6);
            this.panelBody.Controls.Add(this.grpInput5);
            this.panelBody.Controls.Add(this.grpInput4);
            this.panelBody.Controls.Add(this.grpInput3);
            this.panelBody.Controls.Add(this.grpInput2);
            this.panelBody.Controls.Add(this.grpInput1);
            this.panelBody.Size = new System.Drawing.Size(904, 338);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(32767, 8);
            this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(32767, 8);
            this.buttonClose2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(32767, 8);
            this.buttonClose1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(32767, 8);
            this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(32767, 8);
            this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(32767, 8);
            this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(32767, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(32767, 18);
            // 
            // grpInput1
            // 
            this.grpInput1.Controls.Add(this.lblLevel1);
            this.grpInput1.Controls.Add(this.line2_1);
            this.grpInput1.Controls.Add(this.line1_1);
            this.grpInput1.Controls.Add(this.chkPriority1);
            this.grpInput1.Controls.Add(this.pnlActive1);
            this.grpInput1.Controls.Add(this.btnMute1);
            this.grpInput1.Controls.Add(this.cboDetectMode1);
            this.grpInput1.Controls.Add(this.txtInputGain1);
            this.grpInput1.Controls.Add(this.lblDetectMode1);
            this.grpInput1.Controls.Add(this.lblDB1);
            this.grpInput1.Controls.Add(this.lblInputGain1);
            this.grpInput1.Controls.Add(this.btnProps1);
            this.grpInput1.Controls.Add(this.btnPushToTalk1);
            this.grpInput1.Controls.Add(this.lblPushToTalk1);
            this.grpInput1.Location = new System.Drawing.Point(16, 8);
            this.grpInput1.Name = "grpInput1";
            this.grpInput1.Size = new System.Drawing.Size(96, 320);
            this.grpInput1.TabIndex = 0;
            this.grpInput1.TabStop = false;
            this.grpInput1.Text = "Input1";
            // 
            // lblLevel1
            // 
            this.lblLevel1.Location = new System.Drawing.Point(33, 21);
            this.lblLevel1.Name = "lblLevel1";
            this.lblLevel1.Size = new System.Drawing.Size(54, 18);
            this.lblLevel1.TabIndex = 150;
            this.lblLevel1.Tag = "";
            this.lblLevel1.Text = "In Level";
            this.lblLevel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_1
            // 
            this.line2_1.BackColor = System.Drawing.Color.Black;
            this.line2_1.Location = new System.Drawing.Point(8, 229);
            this.line2_1.Name = "line2_1";
            this.line2_1.Size = new System.Drawing.Size(80, 1);
            this.line2_1.TabIndex = 148;
            // 
            // line1_1
            // 
            this.line1_1.BackColor = System.Drawing.Color.Black;
            this.line1_1.Location = new System.Drawing.Point(8, 72);
            this.line1_1.Name = "line1_1";
            this.line1_1.Size = new System.Drawing.Size(80, 1);
            this.line1_1.TabIndex = 147;
            // 
            // chkPriority1
            // 
            this.chkPriority1.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority1.ForeColor = System.Drawing.Color.Black;
            this.chkPriority1.Location = new System.Drawing.Point(20, 98);
            this.chkPriority1.Name = "chkPriority1";
            this.chkPriority1.Size = new System.Drawing.Size(60, 24);
            this.chkPriority1.TabIndex = 1;
            this.chkPriority1.Tag = "priority1";
            this.chkPriority1.Text = "Priority";
            this.chkPriority1.UseVisualStyleBackColor = false;
            // 
            // pnlActive1
            // 
            this.pnlActive1.Controls.Add(this.lblActive1);
            this.pnlActive1.Location = new System.Drawing.Point(0, 41);
            this.pnlActive1.Name = "pnlActive1";
            this.pnlActive1.Size = new System.Drawing.Size(96, 24);
            this.pnlActive1.TabIndex = 157;
            // 
            // lblActive1
            // 
            this.lblActive1.Location = new System.Drawing.Point(33, 4);
            this.lblActive1.Name = "lblActive1";
            this.lblActive1.Size = new System.Drawing.Size(54, 18);
            this.lblActive1.TabIndex = 142;
            this.lblActive1.Tag = "";
            this.lblActive1.Text = "Active";
            this.lblActive1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMute1
            // 
            this.btnMute1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute1.BackgroundImage")));
            this.btnMute1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute1.ForeColor = System.Drawing.Color.White;
            this.btnMute1.Location = new System.Drawing.Point(12, 289);
            this.btnMute1.Name = "btnMute1";
            this.btnMute1.Size = new System.Drawing.Size(73, 20);
            this.btnMute1.TabIndex = 5;
            this.btnMute1.Tag = "inputMute1";
            // 
            // cboDetectMode1
            // 
            this.cboDetectMode1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode1.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode1.Name = "cboDetectMode1";
            this.cboDetectMode1.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode1.TabIndex = 2;
            this.cboDetectMode1.Tag = "detectMode1";
            // 
            // txtInputGain1
            // 
            this.txtInputGain1.BackColor = System.Drawing.Color.White;
            this.txtInputGain1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain1.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain1.Name = "txtInputGain1";
            this.txtInputGain1.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain1.TabIndex = 4;
            this.txtInputGain1.Tag = "inputLevel1";
            this.txtInputGain1.Text = "0.0";
            this.txtInputGain1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode1
            // 
            this.lblDetectMode1.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode1.Name = "lblDetectMode1";
            this.lblDetectMode1.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode1.TabIndex = 142;
            this.lblDetectMode1.Tag = "";
            this.lblDetectMode1.Text = "Detection";
            this.lblDetectMode1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB1
            // 
            this.lblDB1.Location = new System.Drawing.Point(48, 263);
            this.lblDB1.Name = "lblDB1";
            this.lblDB1.Size = new System.Drawing.Size(24, 18);
            this.lblDB1.TabIndex = 141;
            this.lblDB1.Tag = "";
            this.lblDB1.Text = "dB";
            this.lblDB1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain1
            // 
            this.lblInputGain1.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain1.Name = "lblInputGain1";
            this.lblInputGain1.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain1.TabIndex = 140;
            this.lblInputGain1.Tag = "";
            this.lblInputGain1.Text = "Gain";
            this.lblInputGain1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps1
            // 
            this.btnProps1.BackColor = System.Drawing.Color.Transparent;
            this.btnProps1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps1.BackgroundImage")));
            this.btnProps1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps1.ForeColor = System.Drawing.Color.White;
            this.btnProps1.Location = new System.Drawing.Point(12, 198);
            this.btnProps1.Name = "btnProps1";
            this.btnProps1.Size = new System.Drawing.Size(73, 20);
            this.btnProps1.TabIndex = 6;
            this.btnProps1.Tag = "1";
            this.btnProps1.UseVisualStyleBackColor = false;
            this.btnProps1.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk1
            // 
            this.btnPushToTalk1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk1.BackgroundImage")));
            this.btnPushToTalk1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk1.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk1.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk1.Name = "btnPushToTalk1";
            this.btnPushToTalk1.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk1.TabIndex = 3;
            this.btnPushToTalk1.Tag = "pushToTalk1";
            // 
            // lblPushToTalk1
            // 
            this.lblPushToTalk1.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk1.Name = "lblPushToTalk1";
            this.lblPushToTalk1.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk1.TabIndex = 145;
            this.lblPushToTalk1.Tag = "";
            this.lblPushToTalk1.Text = "Push to talk";
            this.lblPushToTalk1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput2
            // 
            this.grpInput2.Controls.Add(this.lblLevel2);
            this.grpInput2.Controls.Add(this.line2_2);
            this.grpInput2.Controls.Add(this.line1_2);
            this.grpInput2.Controls.Add(this.chkPriority2);
            this.grpInput2.Controls.Add(this.pnlActive2);
            this.grpInput2.Controls.Add(this.btnMute2);
            this.grpInput2.Controls.Add(this.cboDetectMode2);
            this.grpInput2.Controls.Add(this.txtInputGain2);
            this.grpInput2.Controls.Add(this.lblDetectMode2);
            this.grpInput2.Controls.Add(this.lblDB2);
            this.grpInput2.Controls.Add(this.lblInputGain2);
            this.grpInput2.Controls.Add(this.btnProps2);
            this.grpInput2.Controls.Add(this.btnPushToTalk2);
            this.grpInput2.Controls.Add(this.lblPushToTalk2);
            this.grpInput2.Location = new System.Drawing.Point(112, 8);
            this.grpInput2.Name = "grpInput2";
            this.grpInput2.Size = new System.Drawing.Size(96, 320);
            this.grpInput2.TabIndex = 145;
            this.grpInput2.TabStop = false;
            this.grpInput2.Text = "Input2";
            // 
            // lblLevel2
            // 
            this.lblLevel2.Location = new System.Drawing.Point(33, 21);
            this.lblLevel2.Name = "lblLevel2";
            this.lblLevel2.Size = new System.Drawing.Size(54, 18);
            this.lblLevel2.TabIndex = 153;
            this.lblLevel2.Tag = "";
            this.lblLevel2.Text = "In Level";
            this.lblLevel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_2
            // 
            this.line2_2.BackColor = System.Drawing.Color.Black;
            this.line2_2.Location = new System.Drawing.Point(8, 229);
            this.line2_2.Name = "line2_2";
            this.line2_2.Size = new System.Drawing.Size(80, 1);
            this.line2_2.TabIndex = 150;
            // 
            // line1_2
            // 
            this.line1_2.BackColor = System.Drawing.Color.Black;
            this.line1_2.Location = new System.Drawing.Point(8, 72);
            this.line1_2.Name = "line1_2";
            this.line1_2.Size = new System.Drawing.Size(80, 1);
            this.line1_2.TabIndex = 152;
            // 
            // chkPriority2
            // 
            this.chkPriority2.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority2.ForeColor = System.Drawing.Color.Black;
            this.chkPriority2.Location = new System.Drawing.Point(20, 98);
            this.chkPriority2.Name = "chkPriority2";
            this.chkPriority2.Size = new System.Drawing.Size(60, 24);
            this.chkPriority2.TabIndex = 7;
            this.chkPriority2.Tag = "priority2";
            this.chkPriority2.Text = "Priority";
            this.chkPriority2.UseVisualStyleBackColor = false;
            // 
            // pnlActive2
            // 
            this.pnlActive2.Controls.Add(this.lblActive2);
            this.pnlActive2.Location = new System.Drawing.Point(0, 41);
            this.pnlActive2.Name = "pnlActive2";
            this.pnlActive2.Size = new System.Drawing.Size(96, 24);
            this.pnlActive2.TabIndex = 158;
            // 
            // lblActive2
            // 
            this.lblActive2.Location = new System.Drawing.Point(33, 4);
            this.lblActive2.Name = "lblActive2";
            this.lblActive2.Size = new System.Drawing.Size(54, 18);
            this.lblActive2.TabIndex = 140;
            this.lblActive2.Tag = "";
            this.lblActive2.Text = "Active";
            this.lblActive2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMute2
            // 
            this.btnMute2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute2.BackgroundImage")));
            this.btnMute2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute2.ForeColor = System.Drawing.Color.White;
            this.btnMute2.Location = new System.Drawing.Point(12, 289);
            this.btnMute2.Name = "btnMute2";
            this.btnMute2.Size = new System.Drawing.Size(73, 20);
            this.btnMute2.TabIndex = 11;
            this.btnMute2.Tag = "inputMute2";
            // 
            // cboDetectMode2
            // 
            this.cboDetectMode2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode2.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode2.Name = "cboDetectMode2";
            this.cboDetectMode2.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode2.TabIndex = 8;
            this.cboDetectMode2.Tag = "detectMode2";
            // 
            // txtInputGain2
            // 
            this.txtInputGain2.BackColor = System.Drawing.Color.White;
            this.txtInputGain2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain2.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain2.Name = "txtInputGain2";
            this.txtInputGain2.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain2.TabIndex = 10;
            this.txtInputGain2.Tag = "inputLevel2";
            this.txtInputGain2.Text = "0.0";
            this.txtInputGain2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode2
            // 
            this.lblDetectMode2.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode2.Name = "lblDetectMode2";
            this.lblDetectMode2.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode2.TabIndex = 142;
            this.lblDetectMode2.Tag = "";
            this.lblDetectMode2.Text = "Detection";
            this.lblDetectMode2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB2
            // 
            this.lblDB2.Location = new System.Drawing.Point(48, 264);
            this.lblDB2.Name = "lblDB2";
            this.lblDB2.Size = new System.Drawing.Size(24, 18);
            this.lblDB2.TabIndex = 141;
            this.lblDB2.Tag = "";
            this.lblDB2.Text = "dB";
            this.lblDB2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain2
            // 
            this.lblInputGain2.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain2.Name = "lblInputGain2";
            this.lblInputGain2.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain2.TabIndex = 140;
            this.lblInputGain2.Tag = "";
            this.lblInputGain2.Text = "Gain";
            this.lblInputGain2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps2
            // 
            this.btnProps2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps2.BackgroundImage")));
            this.btnProps2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps2.ForeColor = System.Drawing.Color.White;
            this.btnProps2.Location = new System.Drawing.Point(12, 198);
            this.btnProps2.Name = "btnProps2";
            this.btnProps2.Size = new System.Drawing.Size(73, 20);
            this.btnProps2.TabIndex = 12;
            this.btnProps2.Tag = "2";
            this.btnProps2.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk2
            // 
            this.btnPushToTalk2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk2.BackgroundImage")));
            this.btnPushToTalk2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk2.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk2.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk2.Name = "btnPushToTalk2";
            this.btnPushToTalk2.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk2.TabIndex = 9;
            this.btnPushToTalk2.Tag = "pushToTalk2";
            // 
            // lblPushToTalk2
            // 
            this.lblPushToTalk2.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk2.Name = "lblPushToTalk2";
            this.lblPushToTalk2.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk2.TabIndex = 147;
            this.lblPushToTalk2.Tag = "";
            this.lblPushToTalk2.Text = "Push to talk";
            this.lblPushToTalk2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput3
            // 
            this.grpInput3.Controls.Add(this.lblLebel3);
            this.grpInput3.Controls.Add(this.line2_3);
            this.grpInput3.Controls.Add(this.line1_3);
            this.grpInput3.Controls.Add(this.chkPriority3);
            this.grpInput3.Controls.Add(this.pnlActive3);
            this.grpInput3.Controls.Add(this.btnMute3);
            this.grpInput3.Controls.Add(this.cboDetectMode3);
            this.grpInput3.Controls.Add(this.txtInputGain3);
            this.grpInput3.Controls.Add(this.lblDetectMode3);
            this.grpInput3.Controls.Add(this.lblDB3);
            this.grpInput3.Controls.Add(this.lblInputGain3);
            this.grpInput3.Controls.Add(this.btnProps3);
            this.grpInput3.Controls.Add(this.btnPushToTalk3);
            this.grpInput3.Controls.Add(this.lblPushToTalk3);
            this.grpInput3.Location = new System.Drawing.Point(208, 8);
            this.grpInput3.Name = "grpInput3";
            this.grpInput3.Size = new System.Drawing.Size(96, 320);
            this.grpInput3.TabIndex = 146;
            this.grpInput3.TabStop = false;
            this.grpInput3.Text = "Input3";
            // 
            // lblLebel3
            // 
            this.lblLebel3.Location = new System.Drawing.Point(33, 21);
            this.lblLebel3.Name = "lblLebel3";
            this.lblLebel3.Size = new System.Drawing.Size(54, 18);
            this.lblLebel3.TabIndex = 156;
            this.lblLebel3.Tag = "";
            this.lblLebel3.Text = "In Level";
            this.lblLebel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_3
            // 
            this.line2_3.BackColor = System.Drawing.Color.Black;
            this.line2_3.Location = new System.Drawing.Point(8, 229);
            this.line2_3.Name = "line2_3";
            this.line2_3.Size = new System.Drawing.Size(80, 1);
            this.line2_3.TabIndex = 154;
            // 
            // line1_3
            // 
            this.line1_3.BackColor = System.Drawing.Color.Black;
            this.line1_3.Location = new System.Drawing.Point(8, 72);
            this.line1_3.Name = "line1_3";
            this.line1_3.Size = new System.Drawing.Size(80, 1);
            this.line1_3.TabIndex = 153;
            // 
            // chkPriority3
            // 
            this.chkPriority3.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority3.ForeColor = System.Drawing.Color.Black;
            this.chkPriority3.Location = new System.Drawing.Point(20, 98);
            this.chkPriority3.Name = "chkPriority3";
            this.chkPriority3.Size = new System.Drawing.Size(60, 24);
            this.chkPriority3.TabIndex = 13;
            this.chkPriority3.Tag = "priority3";
            this.chkPriority3.Text = "Priority";
            this.chkPriority3.UseVisualStyleBackColor = false;
            // 
            // pnlActive3
            // 
            this.pnlActive3.Controls.Add(this.lblActive3);
            this.pnlActive3.Location = new System.Drawing.Point(0, 41);
            this.pnlActive3.Name = "pnlActive3";
            this.pnlActive3.Size = new System.Drawing.Size(96, 24);
            this.pnlActive3.TabIndex = 159;
            // 
            // lblActive3
            // 
            this.lblActive3.Location = new System.Drawing.Point(33, 4);
            this.lblActive3.Name = "lblActive3";
            this.lblActive3.Size = new System.Drawing.Size(54, 18);
            this.lblActive3.TabIndex = 140;
            this.lblActive3.Tag = "";
            this.lblActive3.Text = "Active";
            this.lblActive3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMute3
            // 
            this.btnMute3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute3.BackgroundImage")));
            this.btnMute3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute3.ForeColor = System.Drawing.Color.White;
            this.btnMute3.Location = new System.Drawing.Point(12, 289);
            this.btnMute3.Name = "btnMute3";
            this.btnMute3.Size = new System.Drawing.Size(73, 20);
            this.btnMute3.TabIndex = 17;
            this.btnMute3.Tag = "inputMute3";
            // 
            // cboDetectMode3
            // 
            this.cboDetectMode3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode3.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode3.Name = "cboDetectMode3";
            this.cboDetectMode3.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode3.TabIndex = 14;
            this.cboDetectMode3.Tag = "detectMode3";
            // 
            // txtInputGain3
            // 
            this.txtInputGain3.BackColor = System.Drawing.Color.White;
            this.txtInputGain3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain3.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain3.Name = "txtInputGain3";
            this.txtInputGain3.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain3.TabIndex = 16;
            this.txtInputGain3.Tag = "inputLevel3";
            this.txtInputGain3.Text = "0.0";
            this.txtInputGain3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode3
            // 
            this.lblDetectMode3.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode3.Name = "lblDetectMode3";
            this.lblDetectMode3.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode3.TabIndex = 142;
            this.lblDetectMode3.Tag = "";
            this.lblDetectMode3.Text = "Detection";
            this.lblDetectMode3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB3
            // 
            this.lblDB3.Location = new System.Drawing.Point(48, 263);
            this.lblDB3.Name = "lblDB3";
            this.lblDB3.Size = new System.Drawing.Size(24, 18);
            this.lblDB3.TabIndex = 141;
            this.lblDB3.Tag = "";
            this.lblDB3.Text = "dB";
            this.lblDB3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain3
            // 
            this.lblInputGain3.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain3.Name = "lblInputGain3";
            this.lblInputGain3.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain3.TabIndex = 140;
            this.lblInputGain3.Tag = "";
            this.lblInputGain3.Text = "Gain";
            this.lblInputGain3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps3
            // 
            this.btnProps3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps3.BackgroundImage")));
            this.btnProps3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps3.ForeColor = System.Drawing.Color.White;
            this.btnProps3.Location = new System.Drawing.Point(12, 198);
            this.btnProps3.Name = "btnProps3";
            this.btnProps3.Size = new System.Drawing.Size(73, 20);
            this.btnProps3.TabIndex = 18;
            this.btnProps3.Tag = "3";
            this.btnProps3.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk3
            // 
            this.btnPushToTalk3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk3.BackgroundImage")));
            this.btnPushToTalk3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk3.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk3.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk3.Name = "btnPushToTalk3";
            this.btnPushToTalk3.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk3.TabIndex = 15;
            this.btnPushToTalk3.Tag = "pushToTalk3";
            // 
            // lblPushToTalk3
            // 
            this.lblPushToTalk3.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk3.Name = "lblPushToTalk3";
            this.lblPushToTalk3.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk3.TabIndex = 149;
            this.lblPushToTalk3.Tag = "";
            this.lblPushToTalk3.Text = "Push to talk";
            this.lblPushToTalk3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput4
            // 
            this.grpInput4.Controls.Add(this.lblLebel4);
            this.grpInput4.Controls.Add(this.line2_4);
            this.grpInput4.Controls.Add(this.line1_4);
            this.grpInput4.Controls.Add(this.pnlActive4);
            this.grpInput4.Controls.Add(this.chkPriority4);
            this.grpInput4.Controls.Add(this.btnMute4);
            this.grpInput4.Controls.Add(this.cboDetectMode4);
            this.grpInput4.Controls.Add(this.txtInputGain4);
            this.grpInput4.Controls.Add(this.lblDetectMode4);
            this.grpInput4.Controls.Add(this.lblDB4);
            this.grpInput4.Controls.Add(this.lblInputGain4);
            this.grpInput4.Controls.Add(this.btnProps4);
            this.grpInput4.Controls.Add(this.btnPushToTalk4);
            this.grpInput4.Controls.Add(this.lblPushToTalk4);
            this.grpInput4.Location = new System.Drawing.Point(304, 8);
            this.grpInput4.Name = "grpInput4";
            this.grpInput4.Size = new System.Drawing.Size(96, 320);
            this.grpInput4.TabIndex = 147;
            this.grpInput4.TabStop = false;
            this.grpInput4.Text = "Input4";
            // 
            // lblLebel4
            // 
            this.lblLebel4.Location = new System.Drawing.Point(33, 21);
            this.lblLebel4.Name = "lblLebel4";
            this.lblLebel4.Size = new System.Drawing.Size(54, 18);
            this.lblLebel4.TabIndex = 156;
            this.lblLebel4.Tag = "";
            this.lblLebel4.Text = "In Level";
            this.lblLebel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_4
            // 
            this.line2_4.BackColor = System.Drawing.Color.Black;
            this.line2_4.Location = new System.Drawing.Point(8, 229);
            this.line2_4.Name = "line2_4";
            this.line2_4.Size = new System.Drawing.Size(80, 1);
            this.line2_4.TabIndex = 154;
            // 
            // line1_4
            // 
            this.line1_4.BackColor = System.Drawing.Color.Black;
            this.line1_4.Location = new System.Drawing.Point(8, 72);
            this.line1_4.Name = "line1_4";
            this.line1_4.Size = new System.Drawing.Size(80, 1);
            this.line1_4.TabIndex = 153;
            // 
            // pnlActive4
            // 
            this.pnlActive4.Controls.Add(this.lblActive4);
            this.pnlActive4.Location = new System.Drawing.Point(0, 41);
            this.pnlActive4.Name = "pnlActive4";
            this.pnlActive4.Size = new System.Drawing.Size(96, 24);
            this.pnlActive4.TabIndex = 160;
            // 
            // lblActive4
            // 
            this.lblActive4.Location = new System.Drawing.Point(33, 4);
            this.lblActive4.Name = "lblActive4";
            this.lblActive4.Size = new System.Drawing.Size(54, 18);
            this.lblActive4.TabIndex = 140;
            this.lblActive4.Tag = "";
            this.lblActive4.Text = "Active";
            this.lblActive4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkPriority4
            // 
            this.chkPriority4.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority4.ForeColor = System.Drawing.Color.Black;
            this.chkPriority4.Location = new System.Drawing.Point(20, 98);
            this.chkPriority4.Name = "chkPriority4";
            this.chkPriority4.Size = new System.Drawing.Size(60, 24);
            this.chkPriority4.TabIndex = 19;
            this.chkPriority4.Tag = "priority4";
            this.chkPriority4.Text = "Priority";
            this.chkPriority4.UseVisualStyleBackColor = false;
            // 
            // btnMute4
            // 
            this.btnMute4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute4.BackgroundImage")));
            this.btnMute4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute4.ForeColor = System.Drawing.Color.White;
            this.btnMute4.Location = new System.Drawing.Point(12, 289);
            this.btnMute4.Name = "btnMute4";
            this.btnMute4.Size = new System.Drawing.Size(73, 20);
            this.btnMute4.TabIndex = 23;
            this.btnMute4.Tag = "inputMute4";
            // 
            // cboDetectMode4
            // 
            this.cboDetectMode4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode4.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode4.Name = "cboDetectMode4";
            this.cboDetectMode4.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode4.TabIndex = 20;
            this.cboDetectMode4.Tag = "detectMode4";
            // 
            // txtInputGain4
            // 
            this.txtInputGain4.BackColor = System.Drawing.Color.White;
            this.txtInputGain4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain4.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain4.Name = "txtInputGain4";
            this.txtInputGain4.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain4.TabIndex = 22;
            this.txtInputGain4.Tag = "inputLevel4";
            this.txtInputGain4.Text = "0.0";
            this.txtInputGain4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode4
            // 
            this.lblDetectMode4.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode4.Name = "lblDetectMode4";
            this.lblDetectMode4.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode4.TabIndex = 142;
            this.lblDetectMode4.Tag = "";
            this.lblDetectMode4.Text = "Detection";
            this.lblDetectMode4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB4
            // 
            this.lblDB4.Location = new System.Drawing.Point(48, 263);
            this.lblDB4.Name = "lblDB4";
            this.lblDB4.Size = new System.Drawing.Size(24, 18);
            this.lblDB4.TabIndex = 141;
            this.lblDB4.Tag = "";
            this.lblDB4.Text = "dB";
            this.lblDB4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain4
            // 
            this.lblInputGain4.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain4.Name = "lblInputGain4";
            this.lblInputGain4.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain4.TabIndex = 140;
            this.lblInputGain4.Tag = "";
            this.lblInputGain4.Text = "Gain";
            this.lblInputGain4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps4
            // 
            this.btnProps4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps4.BackgroundImage")));
            this.btnProps4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps4.ForeColor = System.Drawing.Color.White;
            this.btnProps4.Location = new System.Drawing.Point(12, 198);
            this.btnProps4.Name = "btnProps4";
            this.btnProps4.Size = new System.Drawing.Size(73, 20);
            this.btnProps4.TabIndex = 24;
            this.btnProps4.Tag = "4";
            this.btnProps4.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk4
            // 
            this.btnPushToTalk4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk4.BackgroundImage")));
            this.btnPushToTalk4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk4.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk4.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk4.Name = "btnPushToTalk4";
            this.btnPushToTalk4.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk4.TabIndex = 21;
            this.btnPushToTalk4.Tag = "pushToTalk4";
            // 
            // lblPushToTalk4
            // 
            this.lblPushToTalk4.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk4.Name = "lblPushToTalk4";
            this.lblPushToTalk4.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk4.TabIndex = 151;
            this.lblPushToTalk4.Tag = "";
            this.lblPushToTalk4.Text = "Push to talk";
            this.lblPushToTalk4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput5
            // 
            this.grpInput5.Controls.Add(this.lblLebel5);
            this.grpInput5.Controls.Add(this.line2_5);
            this.grpInput5.Controls.Add(this.pnlActive5);
            this.grpInput5.Controls.Add(this.line1_5);
            this.grpInput5.Controls.Add(this.chkPriority5);
            this.grpInput5.Controls.Add(this.btnMute5);
            this.grpInput5.Controls.Add(this.cboDetectMode5);
            this.grpInput5.Controls.Add(this.txtInputGain5);
            this.grpInput5.Controls.Add(this.lblDetectMode5);
            this.grpInput5.Controls.Add(this.lblDB5);
            this.grpInput5.Controls.Add(this.lblInputGain5);
            this.grpInput5.Controls.Add(this.btnProps5);
            this.grpInput5.Controls.Add(this.btnPushToTalk5);
            this.grpInput5.Controls.Add(this.lblPushToTalk5);
            this.grpInput5.Location = new System.Drawing.Point(400, 8);
            this.grpInput5.Name = "grpInput5";
            this.grpInput5.Size = new System.Drawing.Size(96, 320);
            this.grpInput5.TabIndex = 148;
            this.grpInput5.TabStop = false;
            this.grpInput5.Text = "Input5";
            // 
            // lblLebel5
            // 
            this.lblLebel5.Location = new System.Drawing.Point(33, 21);
            this.lblLebel5.Name = "lblLebel5";
            this.lblLebel5.Size = new System.Drawing.Size(54, 18);
            this.lblLebel5.TabIndex = 156;
            this.lblLebel5.Tag = "";
            this.lblLebel5.Text = "In Level";
            this.lblLebel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_5
            // 
            this.line2_5.BackColor = System.Drawing.Color.Black;
            this.line2_5.Location = new System.Drawing.Point(8, 229);
            this.line2_5.Name = "line2_5";
            this.line2_5.Size = new System.Drawing.Size(80, 1);
            this.line2_5.TabIndex = 154;
            // 
            // pnlActive5
            // 
            this.pnlActive5.Controls.Add(this.lblActive5);
            this.pnlActive5.Location = new System.Drawing.Point(0, 41);
            this.pnlActive5.Name = "pnlActive5";
            this.pnlActive5.Size = new System.Drawing.Size(96, 24);
            this.pnlActive5.TabIndex = 161;
            // 
            // lblActive5
            // 
            this.lblActive5.Location = new System.Drawing.Point(33, 4);
            this.lblActive5.Name = "lblActive5";
            this.lblActive5.Size = new System.Drawing.Size(54, 18);
            this.lblActive5.TabIndex = 140;
            this.lblActive5.Tag = "";
            this.lblActive5.Text = "Active";
            this.lblActive5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line1_5
            // 
            this.line1_5.BackColor = System.Drawing.Color.Black;
            this.line1_5.Location = new System.Drawing.Point(8, 72);
            this.line1_5.Name = "line1_5";
            this.line1_5.Size = new System.Drawing.Size(80, 1);
            this.line1_5.TabIndex = 153;
            // 
            // chkPriority5
            // 
            this.chkPriority5.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority5.ForeColor = System.Drawing.Color.Black;
            this.chkPriority5.Location = new System.Drawing.Point(20, 98);
            this.chkPriority5.Name = "chkPriority5";
            this.chkPriority5.Size = new System.Drawing.Size(60, 24);
            this.chkPriority5.TabIndex = 25;
            this.chkPriority5.Tag = "priority5";
            this.chkPriority5.Text = "Priority";
            this.chkPriority5.UseVisualStyleBackColor = false;
            // 
            // btnMute5
            // 
            this.btnMute5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute5.BackgroundImage")));
            this.btnMute5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute5.ForeColor = System.Drawing.Color.White;
            this.btnMute5.Location = new System.Drawing.Point(12, 289);
            this.btnMute5.Name = "btnMute5";
            this.btnMute5.Size = new System.Drawing.Size(73, 20);
            this.btnMute5.TabIndex = 29;
            this.btnMute5.Tag = "inputMute5";
            // 
            // cboDetectMode5
            // 
            this.cboDetectMode5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode5.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode5.Name = "cboDetectMode5";
            this.cboDetectMode5.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode5.TabIndex = 26;
            this.cboDetectMode5.Tag = "detectMode5";
            // 
            // txtInputGain5
            // 
            this.txtInputGain5.BackColor = System.Drawing.Color.White;
            this.txtInputGain5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain5.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain5.Name = "txtInputGain5";
            this.txtInputGain5.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain5.TabIndex = 28;
            this.txtInputGain5.Tag = "inputLevel5";
            this.txtInputGain5.Text = "0.0";
            this.txtInputGain5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode5
            // 
            this.lblDetectMode5.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode5.Name = "lblDetectMode5";
            this.lblDetectMode5.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode5.TabIndex = 142;
            this.lblDetectMode5.Tag = "";
            this.lblDetectMode5.Text = "Detection";
            this.lblDetectMode5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB5
            // 
            this.lblDB5.Location = new System.Drawing.Point(48, 263);
            this.lblDB5.Name = "lblDB5";
            this.lblDB5.Size = new System.Drawing.Size(24, 18);
            this.lblDB5.TabIndex = 141;
            this.lblDB5.Tag = "";
            this.lblDB5.Text = "dB";
            this.lblDB5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain5
            // 
            this.lblInputGain5.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain5.Name = "lblInputGain5";
            this.lblInputGain5.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain5.TabIndex = 140;
            this.lblInputGain5.Tag = "";
            this.lblInputGain5.Text = "Gain";
            this.lblInputGain5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps5
            // 
            this.btnProps5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps5.BackgroundImage")));
            this.btnProps5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps5.ForeColor = System.Drawing.Color.White;
            this.btnProps5.Location = new System.Drawing.Point(12, 198);
            this.btnProps5.Name = "btnProps5";
            this.btnProps5.Size = new System.Drawing.Size(73, 20);
            this.btnProps5.TabIndex = 30;
            this.btnProps5.Tag = "5";
            this.btnProps5.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk5
            // 
            this.btnPushToTalk5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk5.BackgroundImage")));
            this.btnPushToTalk5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk5.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk5.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk5.Name = "btnPushToTalk5";
            this.btnPushToTalk5.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk5.TabIndex = 27;
            this.btnPushToTalk5.Tag = "pushToTalk5";
            // 
            // lblPushToTalk5
            // 
            this.lblPushToTalk5.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk5.Name = "lblPushToTalk5";
            this.lblPushToTalk5.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk5.TabIndex = 151;
            this.lblPushToTalk5.Tag = "";
            this.lblPushToTalk5.Text = "Push to talk";
            this.lblPushToTalk5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput6
            // 
            this.grpInput6.Controls.Add(this.lblLebel6);
            this.grpInput6.Controls.Add(this.line2_6);
            this.grpInput6.Controls.Add(this.pnlActive6);
            this.grpInput6.Controls.Add(this.line1_6);
            this.grpInput6.Controls.Add(this.chkPriority6);
            this.grpInput6.Controls.Add(this.btnMute6);
            this.grpInput6.Controls.Add(this.cboDetectMode6);
            this.grpInput6.Controls.Add(this.txtInputGain6);
            this.grpInput6.Controls.Add(this.lblDetectMode6);
            this.grpInput6.Controls.Add(this.lblDB6);
            this.grpInput6.Controls.Add(this.lblInputGain6);
            this.grpInput6.Controls.Add(this.btnProps6);
            this.grpInput6.Controls.Add(this.btnPushToTalk6);
            this.grpInput6.Controls.Add(this.lblPushToTalk6);
            this.grpInput6.Location = new System.Drawing.Point(496, 8);
            this.grpInput6.Name = "grpInput6";
            this.grpInput6.Size = new System.Drawing.Size(96, 320);
            this.grpInput6.TabIndex = 149;
            this.grpInput6.TabStop = false;
            this.grpInput6.Text = "Input6";
            // 
            // lblLebel6
            // 
            this.lblLebel6.Location = new System.Drawing.Point(33, 21);
            this.lblLebel6.Name = "lblLebel6";
            this.lblLebel6.Size = new System.Drawing.Size(54, 18);
            this.lblLebel6.TabIndex = 156;
            this.lblLebel6.Tag = "";
            this.lblLebel6.Text = "In Level";
            this.lblLebel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_6
            // 
            this.line2_6.BackColor = System.Drawing.Color.Black;
            this.line2_6.Location = new System.Drawing.Point(8, 229);
            this.line2_6.Name = "line2_6";
            this.line2_6.Size = new System.Drawing.Size(80, 1);
            this.line2_6.TabIndex = 154;
            // 
            // pnlActive6
            // 
            this.pnlActive6.Controls.Add(this.lblActive6);
            this.pnlActive6.Location = new System.Drawing.Point(0, 41);
            this.pnlActive6.Name = "pnlActive6";
            this.pnlActive6.Size = new System.Drawing.Size(96, 24);
            this.pnlActive6.TabIndex = 162;
            // 
            // lblActive6
            // 
            this.lblActive6.Location = new System.Drawing.Point(33, 4);
            this.lblActive6.Name = "lblActive6";
            this.lblActive6.Size = new System.Drawing.Size(54, 18);
            this.lblActive6.TabIndex = 140;
            this.lblActive6.Tag = "";
            this.lblActive6.Text = "Active";
            this.lblActive6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line1_6
            // 
            this.line1_6.BackColor = System.Drawing.Color.Black;
            this.line1_6.Location = new System.Drawing.Point(8, 72);
            this.line1_6.Name = "line1_6";
            this.line1_6.Size = new System.Drawing.Size(80, 1);
            this.line1_6.TabIndex = 153;
            // 
            // chkPriority6
            // 
            this.chkPriority6.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority6.ForeColor = System.Drawing.Color.Black;
            this.chkPriority6.Location = new System.Drawing.Point(20, 98);
            this.chkPriority6.Name = "chkPriority6";
            this.chkPriority6.Size = new System.Drawing.Size(60, 24);
            this.chkPriority6.TabIndex = 31;
            this.chkPriority6.Tag = "priority6";
            this.chkPriority6.Text = "Priority";
            this.chkPriority6.UseVisualStyleBackColor = false;
            // 
            // btnMute6
            // 
            this.btnMute6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute6.BackgroundImage")));
            this.btnMute6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute6.ForeColor = System.Drawing.Color.White;
            this.btnMute6.Location = new System.Drawing.Point(12, 289);
            this.btnMute6.Name = "btnMute6";
            this.btnMute6.Size = new System.Drawing.Size(73, 20);
            this.btnMute6.TabIndex = 35;
            this.btnMute6.Tag = "inputMute6";
            // 
            // cboDetectMode6
            // 
            this.cboDetectMode6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode6.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode6.Name = "cboDetectMode6";
            this.cboDetectMode6.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode6.TabIndex = 32;
            this.cboDetectMode6.Tag = "detectMode6";
            // 
            // txtInputGain6
            // 
            this.txtInputGain6.BackColor = System.Drawing.Color.White;
            this.txtInputGain6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain6.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain6.Name = "txtInputGain6";
            this.txtInputGain6.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain6.TabIndex = 34;
            this.txtInputGain6.Tag = "inputLevel6";
            this.txtInputGain6.Text = "0.0";
            this.txtInputGain6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode6
            // 
            this.lblDetectMode6.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode6.Name = "lblDetectMode6";
            this.lblDetectMode6.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode6.TabIndex = 142;
            this.lblDetectMode6.Tag = "";
            this.lblDetectMode6.Text = "Detection";
            this.lblDetectMode6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB6
            // 
            this.lblDB6.Location = new System.Drawing.Point(48, 263);
            this.lblDB6.Name = "lblDB6";
            this.lblDB6.Size = new System.Drawing.Size(24, 18);
            this.lblDB6.TabIndex = 141;
            this.lblDB6.Tag = "";
            this.lblDB6.Text = "dB";
            this.lblDB6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain6
            // 
            this.lblInputGain6.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain6.Name = "lblInputGain6";
            this.lblInputGain6.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain6.TabIndex = 140;
            this.lblInputGain6.Tag = "";
            this.lblInputGain6.Text = "Gain";
            this.lblInputGain6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps6
            // 
            this.btnProps6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps6.BackgroundImage")));
            this.btnProps6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps6.ForeColor = System.Drawing.Color.White;
            this.btnProps6.Location = new System.Drawing.Point(12, 198);
            this.btnProps6.Name = "btnProps6";
            this.btnProps6.Size = new System.Drawing.Size(73, 20);
            this.btnProps6.TabIndex = 36;
            this.btnProps6.Tag = "6";
            this.btnProps6.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk6
            // 
            this.btnPushToTalk6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk6.BackgroundImage")));
            this.btnPushToTalk6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk6.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk6.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk6.Name = "btnPushToTalk6";
            this.btnPushToTalk6.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk6.TabIndex = 33;
            this.btnPushToTalk6.Tag = "pushToTalk6";
            // 
            // lblPushToTalk6
            // 
            this.lblPushToTalk6.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk6.Name = "lblPushToTalk6";
            this.lblPushToTalk6.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk6.TabIndex = 151;
            this.lblPushToTalk6.Tag = "";
            this.lblPushToTalk6.Text = "Push to talk";
            this.lblPushToTalk6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput7
            // 
            this.grpInput7.Controls.Add(this.lblLebel7);
            this.grpInput7.Controls.Add(this.pnlActive7);
            this.grpInput7.Controls.Add(this.line2_7);
            this.grpInput7.Controls.Add(this.line1_7);
            this.grpInput7.Controls.Add(this.chkPriority7);
            this.grpInput7.Controls.Add(this.btnMute7);
            this.grpInput7.Controls.Add(this.cboDetectMode7);
            this.grpInput7.Controls.Add(this.txtInputGain7);
            this.grpInput7.Controls.Add(this.lblDetectMode7);
            this.grpInput7.Controls.Add(this.lblDB7);
            this.grpInput7.Controls.Add(this.lblInputGain7);
            this.grpInput7.Controls.Add(this.btnProps7);
            this.grpInput7.Controls.Add(this.btnPushToTalk7);
            this.grpInput7.Controls.Add(this.lblPushToTalk7);
            this.grpInput7.Location = new System.Drawing.Point(592, 8);
            this.grpInput7.Name = "grpInput7";
            this.grpInput7.Size = new System.Drawing.Size(96, 320);
            this.grpInput7.TabIndex = 150;
            this.grpInput7.TabStop = false;
            this.grpInput7.Text = "Input7";
            // 
            // lblLebel7
            // 
            this.lblLebel7.Location = new System.Drawing.Point(33, 21);
            this.lblLebel7.Name = "lblLebel7";
            this.lblLebel7.Size = new System.Drawing.Size(54, 18);
            this.lblLebel7.TabIndex = 156;
            this.lblLebel7.Tag = "";
            this.lblLebel7.Text = "In Level";
            this.lblLebel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlActive7
            // 
            this.pnlActive7.Controls.Add(this.lblActive7);
            this.pnlActive7.Location = new System.Drawing.Point(0, 41);
            this.pnlActive7.Name = "pnlActive7";
            this.pnlActive7.Size = new System.Drawing.Size(96, 24);
            this.pnlActive7.TabIndex = 163;
            // 
            // lblActive7
            // 
            this.lblActive7.Location = new System.Drawing.Point(33, 4);
            this.lblActive7.Name = "lblActive7";
            this.lblActive7.Size = new System.Drawing.Size(54, 18);
            this.lblActive7.TabIndex = 140;
            this.lblActive7.Tag = "";
            this.lblActive7.Text = "Active";
            this.lblActive7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_7
            // 
            this.line2_7.BackColor = System.Drawing.Color.Black;
            this.line2_7.Location = new System.Drawing.Point(8, 229);
            this.line2_7.Name = "line2_7";
            this.line2_7.Size = new System.Drawing.Size(80, 1);
            this.line2_7.TabIndex = 154;
            // 
            // line1_7
            // 
            this.line1_7.BackColor = System.Drawing.Color.Black;
            this.line1_7.Location = new System.Drawing.Point(8, 72);
            this.line1_7.Name = "line1_7";
            this.line1_7.Size = new System.Drawing.Size(80, 1);
            this.line1_7.TabIndex = 153;
            // 
            // chkPriority7
            // 
            this.chkPriority7.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority7.ForeColor = System.Drawing.Color.Black;
            this.chkPriority7.Location = new System.Drawing.Point(20, 98);
            this.chkPriority7.Name = "chkPriority7";
            this.chkPriority7.Size = new System.Drawing.Size(60, 24);
            this.chkPriority7.TabIndex = 37;
            this.chkPriority7.Tag = "priority7";
            this.chkPriority7.Text = "Priority";
            this.chkPriority7.UseVisualStyleBackColor = false;
            // 
            // btnMute7
            // 
            this.btnMute7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute7.BackgroundImage")));
            this.btnMute7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute7.ForeColor = System.Drawing.Color.White;
            this.btnMute7.Location = new System.Drawing.Point(12, 289);
            this.btnMute7.Name = "btnMute7";
            this.btnMute7.Size = new System.Drawing.Size(73, 20);
            this.btnMute7.TabIndex = 41;
            this.btnMute7.Tag = "inputMute7";
            // 
            // cboDetectMode7
            // 
            this.cboDetectMode7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode7.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode7.Name = "cboDetectMode7";
            this.cboDetectMode7.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode7.TabIndex = 38;
            this.cboDetectMode7.Tag = "detectMode7";
            // 
            // txtInputGain7
            // 
            this.txtInputGain7.BackColor = System.Drawing.Color.White;
            this.txtInputGain7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain7.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain7.Name = "txtInputGain7";
            this.txtInputGain7.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain7.TabIndex = 40;
            this.txtInputGain7.Tag = "inputLevel7";
            this.txtInputGain7.Text = "0.0";
            this.txtInputGain7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode7
            // 
            this.lblDetectMode7.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode7.Name = "lblDetectMode7";
            this.lblDetectMode7.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode7.TabIndex = 142;
            this.lblDetectMode7.Tag = "";
            this.lblDetectMode7.Text = "Detection";
            this.lblDetectMode7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB7
            // 
            this.lblDB7.Location = new System.Drawing.Point(48, 263);
            this.lblDB7.Name = "lblDB7";
            this.lblDB7.Size = new System.Drawing.Size(24, 18);
            this.lblDB7.TabIndex = 141;
            this.lblDB7.Tag = "";
            this.lblDB7.Text = "dB";
            this.lblDB7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain7
            // 
            this.lblInputGain7.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain7.Name = "lblInputGain7";
            this.lblInputGain7.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain7.TabIndex = 140;
            this.lblInputGain7.Tag = "";
            this.lblInputGain7.Text = "Gain";
            this.lblInputGain7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps7
            // 
            this.btnProps7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps7.BackgroundImage")));
            this.btnProps7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps7.ForeColor = System.Drawing.Color.White;
            this.btnProps7.Location = new System.Drawing.Point(12, 198);
            this.btnProps7.Name = "btnProps7";
            this.btnProps7.Size = new System.Drawing.Size(73, 20);
            this.btnProps7.TabIndex = 42;
            this.btnProps7.Tag = "7";
            this.btnProps7.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk7
            // 
            this.btnPushToTalk7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk7.BackgroundImage")));
            this.btnPushToTalk7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk7.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk7.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk7.Name = "btnPushToTalk7";
            this.btnPushToTalk7.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk7.TabIndex = 39;
            this.btnPushToTalk7.Tag = "pushToTalk7";
            // 
            // lblPushToTalk7
            // 
            this.lblPushToTalk7.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk7.Name = "lblPushToTalk7";
            this.lblPushToTalk7.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk7.TabIndex = 151;
            this.lblPushToTalk7.Tag = "";
            this.lblPushToTalk7.Text = "Push to talk";
            this.lblPushToTalk7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpInput8
            // 
            this.grpInput8.Controls.Add(this.pnlActive8);
            this.grpInput8.Controls.Add(this.lblLebel8);
            this.grpInput8.Controls.Add(this.line2_8);
            this.grpInput8.Controls.Add(this.line1_8);
            this.grpInput8.Controls.Add(this.chkPriority8);
            this.grpInput8.Controls.Add(this.btnMute8);
            this.grpInput8.Controls.Add(this.cboDetectMode8);
            this.grpInput8.Controls.Add(this.txtInputGain8);
            this.grpInput8.Controls.Add(this.lblDetectMode8);
            this.grpInput8.Controls.Add(this.lblDB8);
            this.grpInput8.Controls.Add(this.lblInputGain8);
            this.grpInput8.Controls.Add(this.btnProps8);
            this.grpInput8.Controls.Add(this.btnPushToTalk8);
            this.grpInput8.Controls.Add(this.lblPushToTalk8);
            this.grpInput8.Location = new System.Drawing.Point(688, 8);
            this.grpInput8.Name = "grpInput8";
            this.grpInput8.Size = new System.Drawing.Size(96, 320);
            this.grpInput8.TabIndex = 151;
            this.grpInput8.TabStop = false;
            this.grpInput8.Text = "Input8";
            // 
            // pnlActive8
            // 
            this.pnlActive8.Controls.Add(this.lblActive8);
            this.pnlActive8.Location = new System.Drawing.Point(0, 41);
            this.pnlActive8.Name = "pnlActive8";
            this.pnlActive8.Size = new System.Drawing.Size(96, 24);
            this.pnlActive8.TabIndex = 164;
            // 
            // lblActive8
            // 
            this.lblActive8.Location = new System.Drawing.Point(33, 4);
            this.lblActive8.Name = "lblActive8";
            this.lblActive8.Size = new System.Drawing.Size(54, 18);
            this.lblActive8.TabIndex = 140;
            this.lblActive8.Tag = "";
            this.lblActive8.Text = "Active";
            this.lblActive8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLebel8
            // 
            this.lblLebel8.Location = new System.Drawing.Point(33, 21);
            this.lblLebel8.Name = "lblLebel8";
            this.lblLebel8.Size = new System.Drawing.Size(54, 18);
            this.lblLebel8.TabIndex = 156;
            this.lblLebel8.Tag = "";
            this.lblLebel8.Text = "In Level";
            this.lblLebel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line2_8
            // 
            this.line2_8.BackColor = System.Drawing.Color.Black;
            this.line2_8.Location = new System.Drawing.Point(8, 229);
            this.line2_8.Name = "line2_8";
            this.line2_8.Size = new System.Drawing.Size(80, 1);
            this.line2_8.TabIndex = 154;
            // 
            // line1_8
            // 
            this.line1_8.BackColor = System.Drawing.Color.Black;
            this.line1_8.Location = new System.Drawing.Point(8, 72);
            this.line1_8.Name = "line1_8";
            this.line1_8.Size = new System.Drawing.Size(80, 1);
            this.line1_8.TabIndex = 153;
            // 
            // chkPriority8
            // 
            this.chkPriority8.BackColor = System.Drawing.Color.Transparent;
            this.chkPriority8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPriority8.ForeColor = System.Drawing.Color.Black;
            this.chkPriority8.Location = new System.Drawing.Point(20, 98);
            this.chkPriority8.Name = "chkPriority8";
            this.chkPriority8.Size = new System.Drawing.Size(60, 24);
            this.chkPriority8.TabIndex = 43;
            this.chkPriority8.Tag = "priority8";
            this.chkPriority8.Text = "Priority";
            this.chkPriority8.UseVisualStyleBackColor = false;
            // 
            // btnMute8
            // 
            this.btnMute8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute8.BackgroundImage")));
            this.btnMute8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute8.ForeColor = System.Drawing.Color.White;
            this.btnMute8.Location = new System.Drawing.Point(12, 289);
            this.btnMute8.Name = "btnMute8";
            this.btnMute8.Size = new System.Drawing.Size(73, 20);
            this.btnMute8.TabIndex = 47;
            this.btnMute8.Tag = "inputMute8";
            // 
            // cboDetectMode8
            // 
            this.cboDetectMode8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDetectMode8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDetectMode8.Location = new System.Drawing.Point(8, 126);
            this.cboDetectMode8.Name = "cboDetectMode8";
            this.cboDetectMode8.Size = new System.Drawing.Size(80, 22);
            this.cboDetectMode8.TabIndex = 44;
            this.cboDetectMode8.Tag = "detectMode8";
            // 
            // txtInputGain8
            // 
            this.txtInputGain8.BackColor = System.Drawing.Color.White;
            this.txtInputGain8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInputGain8.Location = new System.Drawing.Point(16, 259);
            this.txtInputGain8.Name = "txtInputGain8";
            this.txtInputGain8.Size = new System.Drawing.Size(35, 20);
            this.txtInputGain8.TabIndex = 46;
            this.txtInputGain8.Tag = "inputLevel8";
            this.txtInputGain8.Text = "0.0";
            this.txtInputGain8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDetectMode8
            // 
            this.lblDetectMode8.Location = new System.Drawing.Point(10, 80);
            this.lblDetectMode8.Name = "lblDetectMode8";
            this.lblDetectMode8.Size = new System.Drawing.Size(72, 18);
            this.lblDetectMode8.TabIndex = 142;
            this.lblDetectMode8.Tag = "";
            this.lblDetectMode8.Text = "Detection";
            this.lblDetectMode8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDB8
            // 
            this.lblDB8.Location = new System.Drawing.Point(48, 263);
            this.lblDB8.Name = "lblDB8";
            this.lblDB8.Size = new System.Drawing.Size(24, 18);
            this.lblDB8.TabIndex = 141;
            this.lblDB8.Tag = "";
            this.lblDB8.Text = "dB";
            this.lblDB8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputGain8
            // 
            this.lblInputGain8.Location = new System.Drawing.Point(12, 236);
            this.lblInputGain8.Name = "lblInputGain8";
            this.lblInputGain8.Size = new System.Drawing.Size(72, 18);
            this.lblInputGain8.TabIndex = 140;
            this.lblInputGain8.Tag = "";
            this.lblInputGain8.Text = "Gain";
            this.lblInputGain8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProps8
            // 
            this.btnProps8.BackColor = System.Drawing.Color.Transparent;
            this.btnProps8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProps8.BackgroundImage")));
            this.btnProps8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProps8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProps8.ForeColor = System.Drawing.Color.White;
            this.btnProps8.Location = new System.Drawing.Point(12, 198);
            this.btnProps8.Name = "btnProps8";
            this.btnProps8.Size = new System.Drawing.Size(72, 19);
            this.btnProps8.TabIndex = 48;
            this.btnProps8.Tag = "8";
            this.btnProps8.UseVisualStyleBackColor = false;
            this.btnProps8.Click += new System.EventHandler(this.OnPropsClick);
            // 
            // btnPushToTalk8
            // 
            this.btnPushToTalk8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPushToTalk8.BackgroundImage")));
            this.btnPushToTalk8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushToTalk8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushToTalk8.ForeColor = System.Drawing.Color.White;
            this.btnPushToTalk8.Location = new System.Drawing.Point(12, 168);
            this.btnPushToTalk8.Name = "btnPushToTalk8";
            this.btnPushToTalk8.Size = new System.Drawing.Size(73, 20);
            this.btnPushToTalk8.TabIndex = 45;
            this.btnPushToTalk8.Tag = "pushToTalk8";
            // 
            // lblPushToTalk8
            // 
            this.lblPushToTalk8.Location = new System.Drawing.Point(11, 152);
            this.lblPushToTalk8.Name = "lblPushToTalk8";
            this.lblPushToTalk8.Size = new System.Drawing.Size(72, 18);
            this.lblPushToTalk8.TabIndex = 151;
            this.lblPushToTalk8.Tag = "";
            this.lblPushToTalk8.Text = "Push to talk";
            this.lblPushToTalk8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpOutput
            // 
            this.grpOutput.Controls.Add(this.label1);
            this.grpOutput.Controls.Add(this.numericNOM);
            this.grpOutput.Controls.Add(this.lblNOM);
            this.grpOutput.Controls.Add(this.lineOut2);
            this.grpOutput.Controls.Add(this.lineOut1);
            this.grpOutput.Controls.Add(this.btnMuteOut);
            this.grpOutput.Controls.Add(this.chkNOM);
            this.grpOutput.Controls.Add(this.txtOutputGain);
            this.grpOutput.Controls.Add(this.lblDBOut);
            this.grpOutput.Controls.Add(this.lblOutputGain);
            this.grpOutput.Controls.Add(this.lblLevelOut);
            this.grpOutput.Location = new System.Drawing.Point(792, 8);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(96, 282);
            this.grpOutput.TabIndex = 152;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 18);
            this.label1.TabIndex = 160;
            this.label1.Tag = "";
            this.label1.Text = "Limit";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericNOM
            // 
            this.numericNOM.Location = new System.Drawing.Point(45, 125);
            this.numericNOM.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericNOM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericNOM.Name = "numericNOM";
            this.numericNOM.Size = new System.Drawing.Size(36, 20);
            this.numericNOM.TabIndex = 158;
            this.numericNOM.Tag = "outputNOM";
            this.numericNOM.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblNOM
            // 
            this.lblNOM.Location = new System.Drawing.Point(12, 80);
            this.lblNOM.Name = "lblNOM";
            this.lblNOM.Size = new System.Drawing.Size(72, 18);
            this.lblNOM.TabIndex = 157;
            this.lblNOM.Tag = "";
            this.lblNOM.Text = "NOM";
            this.lblNOM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lineOut2
            // 
            this.lineOut2.BackColor = System.Drawing.Color.Black;
            this.lineOut2.Location = new System.Drawing.Point(8, 191);
            this.lineOut2.Name = "lineOut2";
            this.lineOut2.Size = new System.Drawing.Size(80, 1);
            this.lineOut2.TabIndex = 156;
            // 
            // lineOut1
            // 
            this.lineOut1.BackColor = System.Drawing.Color.Black;
            this.lineOut1.Location = new System.Drawing.Point(8, 72);
            this.lineOut1.Name = "lineOut1";
            this.lineOut1.Size = new System.Drawing.Size(80, 1);
            this.lineOut1.TabIndex = 155;
            // 
            // btnMuteOut
            // 
            this.btnMuteOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMuteOut.BackgroundImage")));
            this.btnMuteOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMuteOut.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMuteOut.ForeColor = System.Drawing.Color.White;
            this.btnMuteOut.Location = new System.Drawing.Point(12, 251);
            this.btnMuteOut.Name = "btnMuteOut";
            this.btnMuteOut.Size = new System.Drawing.Size(73, 20);
            this.btnMuteOut.TabIndex = 50;
            this.btnMuteOut.Tag = "outputMute";
            // 
            // chkNOM
            // 
            this.chkNOM.BackColor = System.Drawing.Color.Transparent;
            this.chkNOM.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkNOM.ForeColor = System.Drawing.Color.Black;
            this.chkNOM.Location = new System.Drawing.Point(11, 98);
            this.chkNOM.Name = "chkNOM";
            this.chkNOM.Size = new System.Drawing.Size(82, 24);
            this.chkNOM.TabIndex = 51;
            this.chkNOM.Tag = "outputNOMActive";
            this.chkNOM.Text = "Attenuation";
            this.chkNOM.UseVisualStyleBackColor = false;
            // 
            // txtOutputGain
            // 
            this.txtOutputGain.BackColor = System.Drawing.Color.White;
            this.txtOutputGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutputGain.Location = new System.Drawing.Point(16, 221);
            this.txtOutputGain.Name = "txtOutputGain";
            this.txtOutputGain.Size = new System.Drawing.Size(35, 20);
            this.txtOutputGain.TabIndex = 49;
            this.txtOutputGain.Tag = "outputLevel";
            this.txtOutputGain.Text = "0.0";
            this.txtOutputGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDBOut
            // 
            this.lblDBOut.Location = new System.Drawing.Point(48, 225);
            this.lblDBOut.Name = "lblDBOut";
            this.lblDBOut.Size = new System.Drawing.Size(24, 18);
            this.lblDBOut.TabIndex = 141;
            this.lblDBOut.Tag = "";
            this.lblDBOut.Text = "dB";
            this.lblDBOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOutputGain
            // 
            this.lblOutputGain.Location = new System.Drawing.Point(8, 198);
            this.lblOutputGain.Name = "lblOutputGain";
            this.lblOutputGain.Size = new System.Drawing.Size(80, 18);
            this.lblOutputGain.TabIndex = 140;
            this.lblOutputGain.Tag = "";
            this.lblOutputGain.Text = "Gain";
            this.lblOutputGain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLevelOut
            // 
            this.lblLevelOut.Location = new System.Drawing.Point(33, 21);
            this.lblLevelOut.Name = "lblLevelOut";
            this.lblLevelOut.Size = new System.Drawing.Size(54, 18);
            this.lblLevelOut.TabIndex = 139;
            this.lblLevelOut.Tag = "";
            this.lblLevelOut.Text = "Out Level";
            this.lblLevelOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AutoMicMixForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(904, 382);
            this.Name = "AutoMicMixForm";
            this.Text = "AutoMicMixForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.grpInput1.ResumeLayout(false);
            this.grpInput1.PerformLayout();
            this.pnlActive1.ResumeLayout(false);
            this.grpInput2.ResumeLayout(false);
            this.grpInput2.PerformLayout();
            this.pnlActive2.ResumeLayout(false);
            this.grpInput3.ResumeLayout(false);
            this.grpInput3.PerformLayout();
            this.pnlActive3.ResumeLayout(false);
            this.grpInput4.ResumeLayout(false);
            this.grpInput4.PerformLayout();
            this.pnlActive4.ResumeLayout(false);
            this.grpInput5.ResumeLayout(false);
            this.grpInput5.PerformLayout();
            this.pnlActive5.ResumeLayout(false);
            this.grpInput6.ResumeLayout(false);
            this.grpInput6.PerformLayout();
            this.pnlActive6.ResumeLayout(false);
            this.grpInput7.ResumeLayout(false);
            this.grpInput7.PerformLayout();
            this.pnlActive7.ResumeLayout(false);
            this.grpInput8.ResumeLayout(false);
            this.grpInput8.PerformLayout();
            this.pnlActive8.ResumeLayout(false);
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericNOM)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
