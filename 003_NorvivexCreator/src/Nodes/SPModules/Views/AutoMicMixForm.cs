/*
 * Provides the editing window for an auto mic mix node, with up to eight input columns and one
 * output column whose controls are bound to node properties through their Tag strings. After the
 * designer layout is built, the per-control override sorts controls by type and name prefix into
 * keyed Container collections and wires their handlers. InitTypeControls then hides the unused
 * columns for the node's type, builds a hidden vertical trackbar for each gain box and fills the
 * detect-mode combos. OnDetectModeChanged uses those collections to move one column's controls
 * when it enters or leaves PushToTalk. The DrawLED overloads paint level colours both on paint and
 * on UpdateLevelMeter, and the allowChangeProp and fromRadioClick flags keep the priority radio
 * handlers and property-change handlers from re-entering each other.
 */
#region Library References

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;

#endregion

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public sealed class AutoMicMixForm : AbstractForm
    {
        #region Variable Declaration

        /// <summary>
        /// Re-entrancy guard for priority syncing. While it is false, OnPropertyChanged skips its
        /// priority work and OnControlValueChanged writes a priority property's own current value
        /// back instead of rewriting every priority.
        /// </summary>
        private bool allowChangeProp = true;

        /// <summary>
        /// The push-to-talk heights are 38 pixels taller than the normal ones (320 vs 282, 382 vs
        /// 344), which matches the roughly 38-pixel downward shift OnDetectModeChanged applies to
        /// the controls below the push-to-talk button.
        /// </summary>
        public const int NormalGrpHeight = 282;
        public const int NormalHeight = 344;
        public const int PushtotalkGrpHeight = 320;
        public const int PushtotalkHeight = 382;

        /// <summary>
        /// Each Container indexes controls by their Name so OnDetectModeChanged can fetch a
        /// column's control with Components["prefix" + index]; mute and props buttons share this
        /// one because their names differ.
        /// </summary>
        private Container btnContainer = new Container();
        private Container gainDbContainer = new Container();
        private Container gainLblContainer = new Container();
        private Container gainTxtBoxContainer = new Container();
        private Container inputGrpContainer = new Container();
        private Container inputPnlContainer = new Container();
        private Container line2Container = new Container();
        private Container line3Container = new Container();
        private Container pushToTalkBtnContainer = new Container();
        private Container pushToTalkLblContainer = new Container();
        /// <summary>
        /// Radio buttons are added without a name, so this collection is only enumerated and never
        /// looked up by key.
        /// </summary>
        private Container rdoContainer = new Container();

        // -------------------------------------------------------------------

        public AutoMicMix Node
        {
            // Null when the owner node is not an AutoMicMix; nearly every member below
            // dereferences it without a check.
            get { return OwnerNode as AutoMicMix; }
        }

        /// <summary>
        /// Channel tags ("1".."8") whose property form is open; it is set to null in OnClosed, so
        /// the methods that use it must not run after close.
        /// </summary>
        private ArrayList _showingPropFormList = null;
        /// <summary>
        /// Maps a property name such as "inputLevel3" or "outputLevel" to its trackbar; the gain
        /// text boxes find their trackbar through this map by their own Tag.
        /// </summary>
        private Hashtable _trackBarMap = new Hashtable();

        /// <summary>
        /// True only for the duration of each priority write made in OnControlValueChanged, so
        /// OnPropertyChanged can tell that this form caused the change.
        /// </summary>
        private bool fromRadioClick = false;
        /// <summary>
        /// The trackbar currently popped up by a right-click; it is null when none is shown.
        /// </summary>
        private TrackBar _currentTrackBar = null;

        /// <summary>
        /// Channel tag to open AutoMicMixPropForm; it is kept in step with _showingPropFormList by
        /// OnPropsClick and RemoveChannelFormShowingList.
        /// </summary>
        public Hashtable PropFormInstanceMap { get; private set; }

        #endregion

        #region Constructor/Destructor

        public AutoMicMixForm(AutoMicMix ownerNode)
            : base(ownerNode, true)
        {
            // The designer controls must exist before the next two calls, which look controls up
            // by name and tag.
            InitializeComponent();
            InitializeGUIComponents();
            InitTypeControls();

            // Pressing the mouse on the header or body hides any popped-up trackbar; the handler
            // is wired to MouseDown despite its name.
            panelHeader.MouseDown -= OnControlMouseUp; // write like this to only call once when it's already hooked up.
            panelHeader.MouseDown += OnControlMouseUp;
            panelBody.MouseDown -= OnControlMouseUp; // write like this to only call once when it's already hooked up.
            panelBody.MouseDown += OnControlMouseUp;

            // The capacity of 8 matches the largest input count the layout supports.
            _showingPropFormList = new ArrayList(8);
            PropFormInstanceMap = new Hashtable(8);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Runs the base setup first, then files the control into at most one name-keyed
        /// collection; every typed branch returns, so a control is never handled twice.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            base.InitializeGUIComponents(control);

            if (control is TrackBar)
            {
                // Trackbars start hidden; only a right-click release on a gain box shows one.
                control.Visible = false;
                return;
            }

            if (control is Button)
            {
                if (control.Name.StartsWith("btnPushToTalk"))
                {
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

                return;
            }

            if (control is Label)
            {
                // A click on any label also hides a popped-up trackbar.
                control.MouseDown -= OnControlMouseUp; // write like this to only call once when it's already hooked up.
                control.MouseDown += OnControlMouseUp;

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

                return;
            }

            if (control is GroupBox)
            {
                if (control.Name.StartsWith("grpInput"))
                {
                    inputGrpContainer.Add(control, control.Name);
                }

                return;
            }

            if (control is ComboBox)
            {
                (control as ComboBox).SelectedIndexChanged -= OnDetectModeChanged; // write like this to only call once when it's already hooked up.
                (control as ComboBox).SelectedIndexChanged += OnDetectModeChanged;

                return;
            }

            if (control is TextBox)
            {
                // Replacing the default edit menu leaves the right button free for
                // OnTextBoxMouseUp, which pops up the gain trackbar.
                control.ContextMenu = new ContextMenu(); // to remove text cut / paste etc...

                control.MouseDown -= OnTextBoxMouseDown; // write like this to only call once when it's already hooked up.
                control.MouseDown += OnTextBoxMouseDown;
                control.MouseUp -= OnTextBoxMouseUp; // write like this to only call once when it's already hooked up.
                control.MouseUp += OnTextBoxMouseUp;
                control.MouseMove -= OnTextBoxMouseMove; // write like this to only call once when it's already hooked up.
                control.MouseMove += OnTextBoxMouseMove;

                // Only input gain boxes are filed for relayout; the output gain box still receives
                // the mouse handlers above.
                if (control.Name.StartsWith("txtInputGain"))
                {
                    gainTxtBoxContainer.Add(control, control.Name);
                }

                return;
            }

            if (control is RadioButton)
            {
                // The radio's Tag names its priority property, and the handlers below rely on
                // that.
                rdoContainer.Add(control);

                (control as RadioButton).CheckedChanged -= OnControlValueChanged; // write like this to only call once when it's already hooked up.
                (control as RadioButton).CheckedChanged += OnControlValueChanged;

                return;
            }

            if (control is Panel)
            {
                // Only line2_N panels move with push-to-talk; line1_N panels match no prefix and
                // are left alone.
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
                    inputPnlContainer.Add(control, control.Name);
                }
            }
        }

        private void InitTypeControls()
        {
            // The type number picks the visible width. Type 0 hides inputs 5–8, moves the output
            // group into input 5's slot and shrinks the form by (96+4)*4-8 = 392 pixels. Type 1
            // hides 7–8 and shrinks by (96+4)*2 = 200. Type 2 keeps all eight. Any other value
            // matches no case, so no trackbars are created and the NOM maximum stays at the
            // designer's 8.
            var typeNumber = Node.TypeNumber;
            switch (typeNumber)
            {
                case 0:
                    grpInput5.Visible = false;
                    grpInput6.Visible = false;
                    grpInput7.Visible = false;
                    grpInput8.Visible = false;
                    grpOutput.Left = grpInput5.Left;
                    this.Width = this.Width - ((grpInput4.Width + 4) * 4 - 8);
                    // The trackbar count comes from Node.InputCount and not from the case, so it
                    // creates inputLevel1..inputLevelN for whatever count the node reports.
                    InitTrackBars(Node.InputCount, "inputLevel", true);
                    InitTrackBars(1, "outputLevel"); // only one for Out, do not need increment.
                    // The NOM limit follows the number of visible inputs: 4, 6 or 8.
                    numericNOM.Maximum = 4;
                    break;

                case 1:
                    grpInput7.Visible = false;
                    grpInput8.Visible = false;
                    grpOutput.Left = grpInput7.Left;
                    this.Width = this.Width - ((grpInput4.Width + 4) * 2);
                    InitTrackBars(Node.InputCount, "inputLevel", true);
                    InitTrackBars(1, "outputLevel"); // only one for Out, do not need increment.
                    numericNOM.Maximum = 6;
                    break;
                case 2:
                    InitTrackBars(Node.InputCount, "inputLevel", true);
                    InitTrackBars(1, "outputLevel"); // only one for Out, do not need increment.
                    numericNOM.Maximum = 8;
                    break;
            }

            labelText.Size = new Size(panelBody.Width, 16);
            labelTitle.Size = new Size(panelBody.Width, 18);

            //Combobox collection initialization
            ArrayList items = new ArrayList();
            // A list position is the stored value: OnDetectModeChanged writes SelectedIndex
            // straight into detectModeN and casts it back to AutoMicMix.DetectMode, so this order
            // must match that enum's numeric values.
            items.Add("Threshold");
            items.Add("LastOn");
            items.Add("PushToTalk");
            items.Add("Bypass");

            for (int index = 1; index <= Node.InputCount; ++index)
            {
                string propName = "detectMode" + index;
                // The result is used without a null check, so each detectMode1..detectModeN
                // property needs a combo that carries it as its Tag.
                ComboBox combo = FindTargetComboBox(propName);
                combo.Items.Clear();
                combo.Items.AddRange(items.ToArray());
                // After Clear the index is -1, so this assignment always changes it. If
                // OnDetectModeChanged is already subscribed, it runs now, writes the same value
                // back and lays the column out for its mode.
                combo.SelectedIndex = (int)Node[propName];
            }
        }

        public override void UpdateLevelMeter()
        {
            // Redraws the active dots, then the input level dots, then the output dot.
            UpdateColors(AutoMicMix.ChangeColor.IN_ACT);
            UpdateColors(AutoMicMix.ChangeColor.IN_LV);
            UpdateColors(AutoMicMix.ChangeColor.OUT_LV);
        }

        /// <summary>
        /// Draws one group of LED dots from the node's current colours, covering inputs 1–4, 1–6 or
        /// 1–8 depending on InputCount. Nothing is drawn until level data exists on the node.
        /// </summary>
        public void UpdateColors(AutoMicMix.ChangeColor changeColor)
        {
            // This is because of level monitor data flow, we only can get data when the property was set.
            if (Node.ModuleLevelInfo == null || Node.ModuleLevelInfo.LevelValues == null)
            {
                return;
            }
            if (changeColor == AutoMicMix.ChangeColor.IN_ACT)
            {
                // Input Active
                DrawLED(pnlActive1);
                DrawLED(pnlActive2);
                DrawLED(pnlActive3);
                DrawLED(pnlActive4);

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
                // Input Level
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
                // Output Level
                DrawLED(grpOutput);
            }
            // Reached after any draw that was not cut off by the missing-data return.
            Node.LevelColor = Color.White;
        }

        /// <summary>
        /// Takes the input index from the panel name: "pnlActive3" gives 3, which selects
        /// InputActiveColors[2]. An 8-pixel white pen on a 7×7 ellipse at (18,8) and a 6-pixel
        /// coloured pen on a 5×5 ellipse one pixel inside leave a filled coloured dot with a white
        /// rim.
        /// </summary>
        private void DrawLED(Panel panel)
        {
            int index = int.Parse(panel.Name.Replace("pnlActive", ""));
            Color[] colors = Node.InputActiveColors;
            using (var g = panel.CreateGraphics())
            {
                PointF location = new PointF(18, 8);
                Pen whitePen = new Pen(Brushes.White, 8);
                SizeF size = new SizeF(7, 7);
                g.DrawEllipse(whitePen, new RectangleF(location, size));

                Pen levelPen = new Pen(colors[index - 1], 6);
                size = new SizeF(5, 5);
                location = new PointF(location.X + 1, location.Y + 1);
                g.DrawEllipse(levelPen, new RectangleF(location, size));
            }
        }

        /// <summary>
        /// "grpInput5" gives InputLevelColors[4] and "grpOutput" gives OutputLevelColor; any other
        /// name draws gray. The dot is at y=26 so it sits beside the level label at y=21, which is
        /// 18 pixels high.
        /// </summary>
        private void DrawLED(GroupBox grpBox)
        {
            Color colorG = Color.Gray;

            if (grpBox.Name.StartsWith("grpIn"))
            {
                int index = int.Parse(grpBox.Name.Replace("grpInput", ""));
                colorG = Node.InputLevelColors[index - 1];
            }
            else if (grpBox.Name.StartsWith("grpOut"))
            {
                colorG = Node.OutputLevelColor;
            }

            using (var g = grpBox.CreateGraphics())
            {
                PointF location = new PointF(18, 26);
                Pen whitePen = new Pen(Brushes.White, 8);
                SizeF size = new SizeF(7, 7);
                g.DrawEllipse(whitePen, new RectangleF(location, size));

                Pen levelPen = new Pen(colorG, 6);
                size = new SizeF(5, 5);
                location = new PointF(location.X + 1, location.Y + 1);
                g.DrawEllipse(levelPen, new RectangleF(location, size));
            }
        }

        /// <summary>
        /// Same geometry as the instance overload, but the colour is passed in; OnPaint uses this
        /// form.
        /// </summary>
        private static void DrawLED(Panel panel, Color color)
        {
            using (var g = panel.CreateGraphics())
            {
                PointF location = new PointF(18, 8);
                Pen whitePen = new Pen(Brushes.White, 8);
                SizeF size = new SizeF(7, 7);
                g.DrawEllipse(whitePen, new RectangleF(location, size));

                Pen levelPen = new Pen(color, 6);
                size = new SizeF(5, 5);
                location = new PointF(location.X + 1, location.Y + 1);
                g.DrawEllipse(levelPen, new RectangleF(location, size));
            }
        }

        /// <summary>
        /// Group-box counterpart of the static overload above, with the dot at y=26.
        /// </summary>
        private static void DrawLED(GroupBox grpBox, Color color)
        {
            using (var g = grpBox.CreateGraphics())
            {
                PointF location = new PointF(18, 26);
                Pen whitePen = new Pen(Brushes.White, 8);
                SizeF size = new SizeF(7, 7);
                g.DrawEllipse(whitePen, new RectangleF(location, size));

                Pen levelPen = new Pen(color, 6);
                size = new SizeF(5, 5);
                location = new PointF(location.X + 1, location.Y + 1);
                g.DrawEllipse(levelPen, new RectangleF(location, size));
            }
        }

        /// <summary>
        /// Drawing done through CreateGraphics is erased when a control repaints, so every dot is
        /// redrawn here. Columns whose number exceeds InputCount are skipped because they are
        /// hidden and have no colour entry.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            foreach (Panel pnl in inputPnlContainer.Components)
            {
                // Every panel in this collection has a numeric suffix after "pnlActive"; int.Parse
                // throws for any other name.
                int index = int.Parse(pnl.Name.Replace("pnlActive", ""));
                if (index > Node.InputCount)
                {
                    continue;
                }
                DrawLED(pnl, Node.InputActiveColors[index - 1]);
            }

            foreach (GroupBox grp in inputGrpContainer.Components)
            {
                int index = int.Parse(grp.Name.Replace("grpInput", ""));
                if (index > Node.InputCount)
                {
                    continue;
                }
                DrawLED(grp, Node.InputLevelColors[index - 1]);
            }

            DrawLED(grpOutput, Node.OutputLevelColor);

        }

        /// <summary>
        /// Nothing calls the base here, so the form's background is never erased by this method.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Node.NetworkNode != null)
            {
                // NodeID must parse as an integer. This registration is paired with the removal in
                // OnClosed.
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

            // The lists are cleared and dropped after close, so OnPropsClick and
            // RemoveChannelFormShowingList must not be called on a closed form.
            _showingPropFormList.Clear();
            PropFormInstanceMap.Clear();
            _showingPropFormList = null;
            PropFormInstanceMap = null;
        }

        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
            {
                return;
            }

            // detectModeN: after the base handling, the combo is set to the new value. That fires
            // OnDetectModeChanged, which writes the same value again and relays out the column.
            if (Regex.IsMatch(args.Property.Name, "^detectMode[0-9]+$"))
            {
                base.OnPropertyChanged(sender, args);
                var combo = FindTargetComboBox(args.Property.Name);
                if (combo != null)
                {
                    combo.SelectedIndex = (int)Node[args.Property.Name];
                }
            }

            else if (Regex.IsMatch(args.Property.Name, "^priority[0-9]+$"))
            {
                base.OnPropertyChanged(sender, args);

                // When the change came from OnControlValueChanged's loop, the only action is to
                // uncheck the matching radio if its new value converts to false. Otherwise every
                // radio is re-read from its property. allowChangeProp stays false meanwhile, so
                // the CheckedChanged events raised by these assignments don't rewrite all
                // priorities.
                if (allowChangeProp)
                {
                    var rdoButton = FindTargetRadioButton(args.Property.Name);
                    if (rdoButton == null)
                    {
                        return;
                    }
                    allowChangeProp = false;
                    if (fromRadioClick)
                    {
                        var property = Node.GetProperty(args.Property.Name);
                        // With no converter the value counts as false and the radio is unchecked;
                        // otherwise the converter's string must parse as "True" or "False".
                        if (!(property.Converter == null ? false : bool.Parse(property.Converter.ConvertToString(property.GetValue()))))
                        {
                            rdoButton.Checked = false;
                        }
                    }
                    else
                    {
                        foreach (RadioButton rdo in rdoContainer.Components)
                        {
                            var property = Node.GetProperty(rdo.Tag.ToString());
                            if (property != null && property.Converter != null)
                            {
                                rdo.Checked = bool.Parse(property.Converter.ConvertToString(property.GetValue()));
                            }
                        }
                    }
                    allowChangeProp = true;
                }
            }

            else if (Regex.IsMatch(args.Property.Name, "^pushToTalk[0-9]+$"))
            {
                // pushToTalkN skips the base handling. For "pushToTalk3" it reads detectMode3,
                // shows the button only in PUSH_TO_TALK mode, and sets image 1 when the property
                // is on and image 0 when it is off.
                foreach (Control c in FindControls(args.Property.Name))
                {
                    var btn = c as Button;
                    if (btn != null)
                    {
                        var index = args.Property.Name.Replace("pushToTalk", "");
                        var modeProp = OwnerObject.GetProperty("detectMode" + index);
                        btn.Visible = (AutoMicMix.DetectMode)modeProp.GetValue() == AutoMicMix.DetectMode.PUSH_TO_TALK;

                        bool actived = (args.Property.Converter != null && bool.Parse(args.Property.Converter.ConvertToString(args.Property.GetValue())));
                        btn.ImageIndex = actived ? 1 : 0;
                    }
                }
            }

            else
            {
                base.OnPropertyChanged(sender, args);
            }
        }

        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            // Combo changes are handled only by OnDetectModeChanged, so they stop here.
            if (sender is ComboBox)
            {
                return;
            }

            var radioButton = sender as RadioButton;
            if (radioButton != null)
            {
                string radioGroup = radioButton.Tag.ToString();

                // Sets the property named by the sender's Tag to true and every other radio's
                // priority to false, making priority exclusive. fromRadioClick is raised around
                // each single write so OnPropertyChanged can recognise it.
                if (allowChangeProp)
                {
                    foreach (RadioButton rdo in rdoContainer.Components)
                    {
                        fromRadioClick = true;
                        Node[rdo.Tag.ToString()] = radioGroup.Equals(rdo.Tag.ToString());
                        fromRadioClick = false;
                    }
                }
                else
                {
                    // Re-entrant path: writes the property's current value back as a bool, which
                    // is false when there is no converter.
                    var property = Node.GetProperty(radioGroup);
                    var value = property.Converter != null && bool.Parse(property.Converter.ConvertToString(property.GetValue()));
                    property.SetValue(value);
                }

                return;
            }

            base.OnControlValueChanged(sender, args);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Stores the combo's index in its detectModeN property, then lays out that column.
        /// Switching input 3 to PushToTalk sets the group height to 320 and moves props to 198,
        /// line2_3 to 229, gain label to 236, gain box to 259, dB to 263 and mute to 289; the
        /// designer positions already equal these values. Switching back gives 282, 161, 191, 198,
        /// 221, 225 and 251.
        /// </summary>
        private void OnDetectModeChanged(object sender, EventArgs args)
        {
            var combo = sender as ComboBox;
            if (combo == null)
            {
                return;
            }

            Node[combo.Tag.ToString()] = combo.SelectedIndex;

            var index = combo.Tag.ToString().Replace("detectMode", "");
            var mode = (AutoMicMix.DetectMode)Node[combo.Tag.ToString()];
            var btnPushToTalk = FindTargetButton("pushToTalk" + index);
            if (btnPushToTalk != null)
            {
                // This button is found by its Tag, pushToTalkN; the Visible change below finds it
                // again by its Name through the container.
                btnPushToTalk.Enabled = mode.Equals(AutoMicMix.DetectMode.PUSH_TO_TALK);
            }

            // Check push to talk mode count.
            int ptoCount = 0;
            // The property was written just above, so this count already includes the combo that
            // changed.
            for (int i = 1; i <= Node.InputCount; i++)
            {
                var p = (AutoMicMix.DetectMode)Node["detectMode" + i];
                if (p.Equals(AutoMicMix.DetectMode.PUSH_TO_TALK))
                {
                    ptoCount++;
                }
            }

            bool isPTO = mode.Equals(AutoMicMix.DetectMode.PUSH_TO_TALK);
            // change visible and set location.
            GroupBox grp = inputGrpContainer.Components["grpInput" + index] as GroupBox;
            if (grp == null)
            {
                return;
            }

            // The group is hidden while its children move and shown again at the end.
            grp.Visible = false;
            grp.Height = isPTO ? PushtotalkGrpHeight : NormalGrpHeight;

            var lblPTO = pushToTalkLblContainer.Components["lblPushToTalk" + index] as Label;
            if (lblPTO != null)
            {
                lblPTO.Visible = isPTO;
            }

            var btnPTO = pushToTalkBtnContainer.Components["btnPushToTalk" + index] as Button;
            if (btnPTO != null)
            {
                btnPTO.Visible = isPTO;
            }

            var btnProp = btnContainer.Components["btnProps" + index] as Button;
            if (btnProp != null)
            {
                btnProp.Top = isPTO ? 198 : 161;
            }

            var pnlLine = line2Container.Components["line2_" + index] as Panel;
            if (pnlLine != null)
            {
                pnlLine.Top = isPTO ? 229 : 191;
            }

            var lblGain = gainLblContainer.Components["lblInputGain" + index] as Label;
            if (lblGain != null)
            {
                lblGain.Top = isPTO ? 236 : 198;
            }

            var txtBoxGain = gainTxtBoxContainer.Components["txtInputGain" + index] as TextBox;
            if (txtBoxGain != null)
            {
                txtBoxGain.Top = isPTO ? 259 : 221;
            }

            var lblDB = gainDbContainer.Components["lblDB" + index] as Label;
            if (lblDB != null)
            {
                lblDB.Top = isPTO ? 263 : 225;
            }

            var btnMute = btnContainer.Components["btnMute" + index] as Button;
            if (btnMute != null)
            {
                btnMute.Top = isPTO ? 289 : 251;
            }

            // The form stays at the taller height while any input is in PushToTalk; it drops to
            // 344 only when none is.
            this.Height = ptoCount > 0 ? PushtotalkHeight : NormalHeight;

            grp.Visible = true;

            // Refresh repaints the whole form, including the LED dots, and only happens when at
            // most one input is in PushToTalk.
            if (ptoCount <= 1)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// The button Tag is the bare channel number. The first click for a channel opens its
        /// property form and records it; later clicks for that channel do nothing until
        /// RemoveChannelFormShowingList removes that tag. Setting Owner keeps the property form
        /// above this form and ties its closing and minimising to it.
        /// </summary>
        private void OnPropsClick(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            if (!_showingPropFormList.Contains(btn.Tag.ToString())) // We only can show one prop form.
            {
                AutoMicMixPropForm propForm = new AutoMicMixPropForm(Node, btn.Tag.ToString());
                _showingPropFormList.Add(btn.Tag.ToString());
                PropFormInstanceMap.Add(btn.Tag, propForm);
                propForm.Owner = this;
                propForm.Show();
                propForm.BringToFront();
            }
        }

        /// <summary>
        /// Removing a channel that is not present leaves both collections unchanged.
        /// </summary>
        public void RemoveChannelFormShowingList(string channel)
        {
            _showingPropFormList.Remove(channel);
            PropFormInstanceMap.Remove(channel);
        }

        /// <summary>
        /// Hiding also forgets the trackbar, so showing one again requires _currentTrackBar to be
        /// assigned first, as OnTextBoxMouseUp does.
        /// </summary>
        private void VisibleCurrentTrackBar(bool visible)
        {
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

        /// <summary>
        /// Once the popped-up trackbar loses focus it is hidden.
        /// </summary>
        private void OnTrackBarLostFocus(object sender, EventArgs args)
        {
            VisibleCurrentTrackBar(false);
        }

        /// <summary>
        /// For input gain boxes, this moves the trackbar to the typed value in hundredths: "3.5"
        /// becomes 350, while "-∞" or text the converter rejects becomes -60.5, which is -6050. The
        /// output box (Tag outputLevel) skips this step.
        /// </summary>
        private void OnTextBoxMouseDown(object sender, MouseEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            var property = textBox.Tag.ToString();
            if (property.StartsWith("inputLevel"))
            {
                var trackBar = _trackBarMap[property] as TrackBar;
                if (trackBar == null)
                {
                    return;
                }

                // Keeps the trackbar under the box while its value changes, then raises it again
                // while it is still hidden.
                trackBar.SendToBack(); // ensure that in design scene the trackBar is on below the textbox.

                var prop = Node.GetProperty(property);
                if (prop == null)
                {
                    return;
                }

                double value = -60.5; // -∞
                if (!textBox.Text.Equals("-∞") && prop.Converter != null)
                {
                    var v = prop.Converter.ConvertTo(textBox.Text, typeof(double));
                    if (v != null)
                    {
                        value = double.Parse(v.ToString());
                    }
                }
                trackBar.Value = (int)(value * 100);
                trackBar.Visible = false;
                trackBar.BringToFront();
            }

            if (args.Button.Equals(MouseButtons.Left))
            {
                Point delta = textBox.PointToScreen(new Point(args.X, args.Y));
                textBox.Refresh();
                return;
            }

        }

        private void OnTextBoxMouseUp(object sender, MouseEventArgs args)
        {
            // Any release hides the current trackbar first. A right-button release then pops up
            // the trackbar mapped to the box's Tag, for output as well as input.
            if (_currentTrackBar != null)
            {
                VisibleCurrentTrackBar(false);
            }

            if (args.Button.Equals(MouseButtons.Right))
            {
                var tag = (sender as Control).Tag.ToString();
                var trackBar = _trackBarMap[tag] as TrackBar;
                if (trackBar != null)
                {
                    _currentTrackBar = trackBar;
                    VisibleCurrentTrackBar(true);
                    return;
                }
                
            }
        }

        /// <summary>
        /// While the left button is held, each move repaints the text box.
        /// </summary>
        private static void OnTextBoxMouseMove(object sender, MouseEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            if (args.Button.Equals(MouseButtons.Left))
            {
                Point delta = textBox.PointToScreen(new Point(args.X, args.Y));
                textBox.Refresh();
                return;
            }
        }

        #endregion

        /// <summary>
        /// The names are built from the prefix: with count 4, "inputLevel" and increment, they are
        /// inputLevel1..inputLevel4; without increment the name is the bare prefix. Trackbars are
        /// added to the form itself, which is why CreateTrackBar converts the position from the
        /// group offsets.
        /// </summary>
        private void InitTrackBars(int count, string propertyName, bool increment = false)
        {
            for (int i = 1; i <= count; i++)
            {
                string name = increment ? propertyName + i : propertyName;
                TrackBar trackBar = CreateTrackBar(name);
                this.Controls.Add(trackBar);
                trackBar.BringToFront();
                // Calls the override directly, which leaves the new trackbar hidden.
                InitializeGUIComponents(trackBar);

                var p = trackBar.Tag as string;
                // The property must exist; a null result is dereferenced on the next line.
                var prop = OwnerObject.GetProperty(p);
                if (prop.LimitProperty != null
                    && prop.LimitProperty.Max != null
                    && prop.LimitProperty.Min != null
                    && prop.LimitProperty.Step != null
                    )
                {
                    // Limits are scaled by 100 to match the hundredths used in OnTextBoxMouseDown.
                    // Max 10, Min -60 and Step 0.5 would give SmallChange 50, LargeChange 250 and
                    // TickFrequency (1000+6000)/10 = 700. The limits are applied only when all
                    // three are present.
                    double max = double.Parse(prop.LimitProperty.Max.ToString()) * 100;
                    double min = double.Parse(prop.LimitProperty.Min.ToString()) * 100;
                    double step = double.Parse(prop.LimitProperty.Step.ToString()) * 100;

                    trackBar.SmallChange = (int)step;
                    trackBar.LargeChange = trackBar.SmallChange * 5;
                    trackBar.TickFrequency = (int)(Math.Abs(max) + Math.Abs(min)) / 10;
                }

                // Keyed by Tag so the mouse handlers can reach the trackbar from the text box that
                // carries the same Tag.
                _trackBarMap[trackBar.Tag.ToString()] = trackBar;
            }
        }

        /// <summary>
        /// Places an 86-pixel-high vertical trackbar just right of the gain box, with its bottom
        /// level with the box's bottom. For input 1: Left = 16+16+35 = 67 and Top = header + 8 +
        /// 259 - (86-20) = header + 201. It also loads the box text from the property's converter.
        /// Without a matching box the trackbar keeps its default size and position.
        /// </summary>
        private TrackBar CreateTrackBar(string propName)
        {
            var trackbar = new TrackBar();
            trackbar.Tag = propName;

            trackbar.BackColor = Color.Lavender;

            trackbar.Orientation = Orientation.Vertical;
            trackbar.AutoSize = false;
            trackbar.Visible = false;

            var txtBox = FindTargetTextBox(propName);
            if (txtBox != null)
            {
                trackbar.Width = txtBox.Width;
                trackbar.Height = 86;
                trackbar.Left = txtBox.Parent.Left + txtBox.Left + txtBox.Width;
                trackbar.Top = panelHeader.Height + txtBox.Parent.Top + txtBox.Top - (trackbar.Height - txtBox.Height);

                var prop = OwnerNode.GetProperty(propName);
                if (prop.Converter != null)
                {
                    var value = prop.Converter.ConvertToString(prop.GetValue());
                    txtBox.Text = value;
                }
            }

            trackbar.LostFocus -= OnTrackBarLostFocus;
            trackbar.LostFocus += OnTrackBarLostFocus;

            return trackbar;
        }

        /// <summary>
        /// Each finder returns the first control of its type among FindControls' results for the
        /// property name, or null when there is none.
        /// </summary>
        private TextBox FindTargetTextBox(string propName)
        {
            return this.FindControls(propName).OfType<TextBox>().FirstOrDefault();
        }

        private ComboBox FindTargetComboBox(string propName)
        {
            return this.FindControls(propName).OfType<ComboBox>().FirstOrDefault();
        }

        private Button FindTargetButton(string propName)
        {
            return this.FindControls(propName).OfType<Button>().FirstOrDefault();
        }

        private RadioButton FindTargetRadioButton(string propName)
        {
            return this.FindControls(propName).OfType<RadioButton>().FirstOrDefault();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (Components != null))
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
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

        /// <summary>
        /// Group, panel and line names end in the column number, which DrawLED, OnPaint and
        /// OnDetectModeChanged parse or rebuild; renaming one breaks those lookups.
        /// </summary>
        private System.Windows.Forms.GroupBox grpInput1;
        /// <summary>
        /// Gain boxes carry Tags inputLevelN, which are the keys used for their trackbars in
        /// _trackBarMap.
        /// </summary>
        private System.Windows.Forms.TextBox txtInputGain1;
        private System.Windows.Forms.Label lblInputGain1;
        private System.Windows.Forms.Label lblDB1;
        private System.Windows.Forms.Label lblDetectMode1;
        private System.Windows.Forms.ComboBox cboDetectMode1;
        private System.Windows.Forms.GroupBox grpInput2;
        private System.Windows.Forms.ComboBox cboDetectMode2;
        private System.Windows.Forms.TextBox txtInputGain2;
        private System.Windows.Forms.Label lblDetectMode2;
        private System.Windows.Forms.Label lblDB2;
        private System.Windows.Forms.Label lblInputGain2;
        private System.Windows.Forms.GroupBox grpInput3;
        private System.Windows.Forms.ComboBox cboDetectMode3;
        private System.Windows.Forms.TextBox txtInputGain3;
        private System.Windows.Forms.Label lblDetectMode3;
        private System.Windows.Forms.Label lblDB3;
        private System.Windows.Forms.Label lblInputGain3;
        private System.Windows.Forms.GroupBox grpInput4;
        private System.Windows.Forms.ComboBox cboDetectMode4;
        private System.Windows.Forms.TextBox txtInputGain4;
        private System.Windows.Forms.Label lblDetectMode4;
        private System.Windows.Forms.Label lblDB4;
        private System.Windows.Forms.Label lblInputGain4;
        private System.Windows.Forms.GroupBox grpInput5;
        private System.Windows.Forms.ComboBox cboDetectMode5;
        private System.Windows.Forms.TextBox txtInputGain5;
        private System.Windows.Forms.Label lblDetectMode5;
        private System.Windows.Forms.Label lblDB5;
        private System.Windows.Forms.Label lblInputGain5;
        private System.Windows.Forms.GroupBox grpInput6;
        private System.Windows.Forms.ComboBox cboDetectMode6;
        private System.Windows.Forms.TextBox txtInputGain6;
        private System.Windows.Forms.Label lblDetectMode6;
        private System.Windows.Forms.Label lblDB6;
        private System.Windows.Forms.Label lblInputGain6;
        private System.Windows.Forms.GroupBox grpInput7;
        private System.Windows.Forms.ComboBox cboDetectMode7;
        private System.Windows.Forms.TextBox txtInputGain7;
        private System.Windows.Forms.Label lblDetectMode7;
        private System.Windows.Forms.Label lblDB7;
        private System.Windows.Forms.Label lblInputGain7;
        private System.Windows.Forms.GroupBox grpInput8;
        private System.Windows.Forms.ComboBox cboDetectMode8;
        private System.Windows.Forms.TextBox txtInputGain8;
        private System.Windows.Forms.Label lblDetectMode8;
        private System.Windows.Forms.Label lblDB8;
        private System.Windows.Forms.Label lblInputGain8;
        /// <summary>
        /// InitTypeControls moves this group into the slot of the first hidden input group when the
        /// type has fewer than eight inputs.
        /// </summary>
        private System.Windows.Forms.GroupBox grpOutput;
        private System.Windows.Forms.TextBox txtOutputGain;
        private System.Windows.Forms.Label lblDBOut;
        private System.Windows.Forms.Label lblOutputGain;
        private System.Windows.Forms.Label lblLevelOut;
        private System.Windows.Forms.CheckBox chkNOM;
        /// <summary>
        /// Push-to-talk buttons are reached both by Name through pushToTalkBtnContainer and by
        /// their Tag pushToTalkN through FindTargetButton.
        /// </summary>
        private System.Windows.Forms.Button btnPushToTalk1;
        private System.Windows.Forms.Label lblPushToTalk1;
        private System.Windows.Forms.Button btnPushToTalk2;
        private System.Windows.Forms.Label lblPushToTalk2;
        private System.Windows.Forms.Button btnPushToTalk3;
        private System.Windows.Forms.Label lblPushToTalk3;
        private System.Windows.Forms.Button btnPushToTalk4;
        private System.Windows.Forms.Label lblPushToTalk4;
        private System.Windows.Forms.Button btnPushToTalk5;
        private System.Windows.Forms.Label lblPushToTalk5;
        private System.Windows.Forms.Button btnPushToTalk6;
        private System.Windows.Forms.Label lblPushToTalk6;
        private System.Windows.Forms.Button btnPushToTalk7;
        private System.Windows.Forms.Label lblPushToTalk7;
        private System.Windows.Forms.Button btnPushToTalk8;
        private System.Windows.Forms.Label lblPushToTalk8;
        /// <summary>
        /// The priority boxes carry Tags priorityN. As CheckBoxes they match none of the type tests
        /// in InitializeGUIComponents and get only the base setup.
        /// </summary>
        private System.Windows.Forms.CheckBox chkPriority1;
        private System.Windows.Forms.CheckBox chkPriority2;
        private System.Windows.Forms.CheckBox chkPriority3;
        private System.Windows.Forms.CheckBox chkPriority4;
        private System.Windows.Forms.CheckBox chkPriority5;
        private System.Windows.Forms.CheckBox chkPriority6;
        private System.Windows.Forms.CheckBox chkPriority7;
        private System.Windows.Forms.CheckBox chkPriority8;
        /// <summary>
        /// Props buttons carry the bare channel number as their Tag, which keys the property-form
        /// bookkeeping.
        /// </summary>
        private System.Windows.Forms.Button btnMute1;
        private System.Windows.Forms.Button btnProps1;
        private System.Windows.Forms.Button btnMute2;
        private System.Windows.Forms.Button btnProps2;
        private System.Windows.Forms.Button btnMute3;
        private System.Windows.Forms.Button btnProps3;
        private System.Windows.Forms.Button btnMute4;
        private System.Windows.Forms.Button btnProps4;
        private System.Windows.Forms.Button btnMute5;
        private System.Windows.Forms.Button btnProps5;
        private System.Windows.Forms.Button btnMute6;
        private System.Windows.Forms.Button btnProps6;
        private System.Windows.Forms.Button btnMute7;
        private System.Windows.Forms.Button btnProps7;
        private System.Windows.Forms.Button btnMute8;
        private System.Windows.Forms.Button btnProps8;
        private System.Windows.Forms.Button btnMuteOut;
        private System.Windows.Forms.Panel line1_1;
        private System.Windows.Forms.Panel line2_2;
        private System.Windows.Forms.Label lblNOM;
        private System.Windows.Forms.Panel line2_1;
        private System.Windows.Forms.Panel line1_2;
        private System.Windows.Forms.Panel line2_3;
        private System.Windows.Forms.Panel line1_3;
        private System.Windows.Forms.Panel line2_4;
        private System.Windows.Forms.Panel line1_4;
        private System.Windows.Forms.Panel line2_5;
        private System.Windows.Forms.Panel line1_5;
        private System.Windows.Forms.Panel line2_6;
        private System.Windows.Forms.Panel line1_6;
        private System.Windows.Forms.Panel line2_7;
        private System.Windows.Forms.Panel line1_7;
        private System.Windows.Forms.Panel line2_8;
        private System.Windows.Forms.Panel line1_8;
        private System.Windows.Forms.Panel lineOut2;
        private System.Windows.Forms.Panel lineOut1;
        /// <summary>
        /// The designer range is 1 to 8; InitTypeControls lowers the maximum to 4 or 6 for the
        /// smaller types.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericNOM;
        private System.Windows.Forms.Label lblLevel1;
        private System.Windows.Forms.Label lblLevel2;
        private System.Windows.Forms.Label lblLebel8;
        private System.Windows.Forms.Label lblLebel7;
        private System.Windows.Forms.Label lblLebel6;
        private System.Windows.Forms.Label lblLebel5;
        private System.Windows.Forms.Label lblLebel4;
        private System.Windows.Forms.Label lblLebel3;
        private System.Windows.Forms.Panel pnlActive8;
        private System.Windows.Forms.Panel pnlActive7;
        private System.Windows.Forms.Panel pnlActive6;
        private System.Windows.Forms.Panel pnlActive5;
        private System.Windows.Forms.Panel pnlActive4;
        private System.Windows.Forms.Panel pnlActive3;
        private System.Windows.Forms.Panel pnlActive2;
        private System.Windows.Forms.Panel pnlActive1;
        private System.Windows.Forms.Label lblActive1;
        private System.Windows.Forms.Label lblActive8;
        private System.Windows.Forms.Label lblActive7;
        private System.Windows.Forms.Label lblActive6;
        private System.Windows.Forms.Label lblActive5;
        private System.Windows.Forms.Label lblActive4;
        private System.Windows.Forms.Label lblActive3;
        private System.Windows.Forms.Label lblActive2;
        private System.Windows.Forms.Label label1;
        #endregion
    }
}
