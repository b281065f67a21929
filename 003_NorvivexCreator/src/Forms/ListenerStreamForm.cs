/*
 * Shows one row per channel of a listener stream (name label, level text box, mute button and
 * status light) plus an optional group with the bundle number and a bit-depth label. The
 * constructor first works out which half of the node this form covers from its pin index. It then
 * walks the controls to relabel, retag and wire them, gathers the mute buttons and lights into
 * arrays, and builds one hidden vertical track bar per level box. Property changes on the node
 * come in through OnPropertyChanged and recolour mute buttons or relabel the bit depth. Edits
 * leave through OnControlValueChanged, except the bit depth, which only toggles the eighth row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Controls;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Forms
{
    public partial class ListenerStreamForm : AbstractForm
    {
        /// <summary>
        /// 1 when the node's pin index is 0, 2 when it equals StreamCount, otherwise left at 0; it
        /// sets the "RxN-" label prefix, and the value 2 shifts control tags up by 8.
        /// </summary>
        private int _rxIndex = 0;
        /// <summary>
        /// Set only by a right-button release on a level box, and cleared whenever the bar is
        /// hidden.
        /// </summary>
        private TrackBar _currentTrackBar; // one of the track bars is shown at a time
        /// <summary>
        /// Maps a property tag string to the TrackBar built for it; filled by InitTrackBars and
        /// read by the text box mouse handlers, so a later bar with the same tag replaces the
        /// earlier entry.
        /// </summary>
        private Hashtable _trackBarMap = new Hashtable();

        /// <summary>
        /// First and last channel numbers spanned by this pin, computed once in the constructor
        /// from _rxIndex and numChannels.
        /// </summary>
        private int startIndex;
        private int endIndex;
        /// <summary>
        /// Starts as the node's StreamCount and is later capped at 8 by TotalChannelsUpdated, since
        /// the form has only eight rows.
        /// </summary>
        private int numChannels;
        /// <summary>
        /// Both arrays are indexed by channel number minus one and hold the btnMuteN and LED_N
        /// controls for the rows in use.
        /// </summary>
        private Control[] muteButton;
        private Control[] statusIndicator;
        private bool isDante;

        /// <summary>
        /// The order of steps matters: _rxIndex must be known before the GUI pass retags controls,
        /// and InitTypeControls must fill statusIndicator before UpdateRxStatusIndicator indexes
        /// into it.
        /// </summary>
        public ListenerStreamForm(ListenerStream ownerNode) : base(ownerNode)
        {
            isDante = ownerNode is DanteRx;
            startIndex = 0;
            endIndex = 0;
            numChannels = ownerNode.StreamCount;
            InitializeComponent();

            // Any other pin index leaves _rxIndex at 0, which gives labels such as "Rx0-3" and no
            // tag shift.
            if (Node.PinIndex == 0)
            {
                _rxIndex = 1;
            }
            else if (Node.PinIndex == ownerNode.StreamCount)
            {
                _rxIndex = 2;
            }
            // For example, with 8 streams and pin index 8, _rxIndex is 2, so startIndex is 9 and
            // endIndex is 16; with pin index 0 they are 1 and 8.
            startIndex = (_rxIndex - 1) * numChannels + 1;
            endIndex = _rxIndex * numChannels;

            InitializeGUIComponents();
            InitTypeControls();
            UpdateRxStatusIndicator();

            // Passing true gives each bar its own tag, the level prefix followed by 1 to
            // numChannels, so each bar pairs with one level box.
            InitTrackBars(numChannels, DigitalStream.PROP_LEVEL, true);

            // A press on the header or body hides any open track bar. Removing the handler before
            // adding it keeps a single subscription if this code runs again.
            this.panelHeader.MouseDown -= new MouseEventHandler(OnControlMouseUp);
            this.panelHeader.MouseDown += new MouseEventHandler(OnControlMouseUp);

            this.panelBody.MouseDown -= new MouseEventHandler(OnControlMouseUp);
            this.panelBody.MouseDown += new MouseEventHandler(OnControlMouseUp);

            // 76 pixels is roughly the 75-pixel height of the hidden group box, so the form closes
            // up the gap it leaves.
            if (!ownerNode.IncludeCardPropertiesOnForm)
            {
                groupBox1.Visible = false;
                this.Size = new Size(Size.Width, Size.Height - 76);
            }

        }

        /// <summary>
        /// Called for each control as the form is set up, and directly for each new track bar. The
        /// rxLabel check is a separate if, so those labels also reach the later Label branch.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            base.InitializeGUIComponents(control);

            if (control is Label && control.Name.StartsWith("lblRx"))
            {
                Label label = control as Label;
                if(label.Text.Length > 0)
                {
                	// Dante labels keep only their last character ("Rx1-3" becomes "3"); other
                	// labels are rebuilt with this pin's prefix ("Rx1-3" becomes "Rx2-3" when
                	// _rxIndex is 2).
                	if(isDante)
                		label.Text = label.Text.Substring(label.Text.Length - 1, 1);
                    else
                        label.Text = "Rx" + _rxIndex + "-" + label.Text.Substring(label.Text.Length - 1, 1);
                }
            }

            if (control is TextBox)
            {
                TextBox textbox = control as TextBox;
                if (_rxIndex == 2 && textbox.Name.StartsWith(DigitalStream.PROP_LEVEL))
                {
                    // Only the tag's last character is parsed, so the tag must end in a single
                    // digit or Int32.Parse throws; a tag ending in 3 becomes the prefix plus 11.
                    int suffix = Int32.Parse(textbox.Tag.ToString().Substring(textbox.Tag.ToString().Length - 1, 1));
                    textbox.Tag = DigitalStream.PROP_LEVEL + (suffix + 8).ToString();
                }

                // An empty menu takes the place of the standard edit menu, so a right click is
                // left free for OnTextBoxMouseUp to open the track bar.
                control.ContextMenu = new ContextMenu();
                control.MouseDown -= new MouseEventHandler(OnTextBoxMouseDown);
                control.MouseDown += new MouseEventHandler(OnTextBoxMouseDown);

                control.MouseUp -= new MouseEventHandler(OnTextBoxMouseUp);
                control.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);

                control.MouseMove -= new MouseEventHandler(OnTextBoxMouseMove);
                control.MouseMove += new MouseEventHandler(OnTextBoxMouseMove);
            }
            else if (control is TrackBar)
            {
                // Track bars start hidden and appear only through a right-button release on their
                // level box.
                control.Visible = false;

                TrackBar trackBar = control as TrackBar;

                if (_rxIndex == 2 && trackBar.Name.StartsWith(DigitalStream.PROP_LEVEL))
                {
                    int suffix = Int32.Parse(trackBar.Tag.ToString().Substring(trackBar.Tag.ToString().Length - 1, 1));
                    trackBar.Tag = DigitalStream.PROP_LEVEL + (suffix + 8).ToString();
                }
            }
            else if (control is Button)
            {
                Button btnMute = control as Button;
                if (_rxIndex == 2 && btnMute.Name.StartsWith(DigitalStream.PROP_MUTE))
                {
                    int suffix = Int32.Parse(btnMute.Tag.ToString().Substring(btnMute.Tag.ToString().Length - 1, 1));
                    btnMute.Tag = DigitalStream.PROP_MUTE + (suffix + 8).ToString();
                }
                // Applies the stored mute colour and enables the button unless the property is
                // read-only.
                this.SyncFromNodeProperty(control);
            }
            else if (control is NumericUpDown)
            {
                NumericUpDown numeric = control as NumericUpDown;
                numeric.ValueChanged -= new EventHandler(this.OnControlValueChanged);
                numeric.ValueChanged += new EventHandler(this.OnControlValueChanged);
            }
            else if (control is Label)
            {
                // lblBitDepth's TextChanged feeds OnControlValueChanged, so each relabel re-runs
                // the eighth-row check. Labels with no tag return at once there and in
                // SyncFromNodeProperty.
                Label label = control as Label;
                label.TextChanged -= new EventHandler(this.OnControlValueChanged);
                label.TextChanged += new EventHandler(this.OnControlValueChanged);

                SyncFromNodeProperty(control);
            }
        }

        /// <summary>
        /// The stream's channel count changed: the rows past it (the form has eight) are hidden,
        /// the rows up to it shown with their mute state.
        /// </summary>
        public void TotalChannelsUpdated(int streamCount)
        {
            // Rebuilds both arrays at the new size and then walks all eight rows, so rows past the
            // count are hidden rather than left with stale state.
            numChannels = Math.Min(streamCount, 8);
            muteButton = new Button[numChannels];
            statusIndicator = new Control[numChannels];
            for (int i = 1; i <= 8; i++)
            {
                bool used = i <= numChannels;
                foreach (string name in new[] { "btnMute", "LED_", "lblRx", "txtLevel" })
                {
                    Control[] found = this.Controls.Find(name + i, true);
                    // Dante forms keep their lights hidden, so LED_ controls are never made
                    // visible here.
                    if (found.Length > 0 && !(isDante && name == "LED_"))
                        found[0].Visible = used;
                }
                if (used)
                {
                    muteButton[i - 1] = this.Controls.Find("btnMute" + i, true)[0];
                    statusIndicator[i - 1] = this.Controls.Find("LED_" + i, true)[0];
                    CreatorProperty channelMuteProp;
                    // TryGetProperty is used so a channel without a muteN property is simply left
                    // uncoloured.
                    if (OwnerNode.TryGetProperty("mute" + i, out channelMuteProp))
                        UpdateMuteButton(i, (bool)channelMuteProp.GetValue());
                }
            }
        }

        protected void InitTypeControls()
        {
            // Each channel from 1 to numChannels must have btnMuteN and LED_N controls; Find
            // searches nested panels, and an empty result makes [0] throw.
            muteButton = new Button[numChannels];
            statusIndicator = new Control[numChannels];

            for (int i = 1; i <= numChannels; i++)
            {
                string buttonName = "btnMute" + i;
                muteButton[i - 1] = (Button)this.Controls.Find(buttonName, true)[0];

                buttonName = "LED_" + i;
                statusIndicator[i - 1] = this.Controls.Find(buttonName, true)[0];
            }


            for (int i = 1; i <= numChannels; i++)
            {
                string propertyName = "mute" + i;
                // Each muteN property must exist and hold a bool, or the cast throws.
                CreatorProperty channelMuteProp = OwnerNode.GetProperty(propertyName);
                bool channelMuteValue = (bool)channelMuteProp.GetValue();
                UpdateMuteButton(i, channelMuteValue);
            }

            // Dante forms have no status column: the form narrows by 50, and each row's label,
            // level box and mute button shift 20 pixels left (text box 69 to 49, button 132 to
            // 112).
            if (isDante)
            {
                int difference = -20;
                this.Size = new Size(this.Size.Width - 50, this.Size.Height);
                labelDb.Location = new Point(labelDb.Location.X + difference, labelDb.Location.Y);

                label3.Visible = false;

                for (int i = 1; i <= numChannels; i++)
                {
                    statusIndicator[i - 1].Visible = false;

                    string controlName = "lblRx" + i;
                    Label rxLabel = (Label)this.Controls.Find(controlName, true)[0];
                    rxLabel.Width = rxLabel.Width + difference;

                    controlName = "txtLevel" + i;
                    TextBox txtLevel = (TextBox)this.Controls.Find(controlName, true)[0];
                    txtLevel.Location = new Point(txtLevel.Location.X + difference, txtLevel.Location.Y);

                    muteButton[i - 1].Location = new Point(muteButton[i - 1].Location.X + difference, muteButton[i - 1].Location.Y);
                }

            }
        }

        /// <summary>
        /// Copies a node property into a control whose Tag names that property; it returns quietly
        /// when there is no control, no tag, no property or an empty value.
        /// </summary>
        private void SyncFromNodeProperty(Control control)
        {
            if (control == null)
            {
                return;
            }

            string propName = control.Tag as string;
            if (propName == null || propName.Length == 0)
            {
                return;
            }

            var cprop = OwnerNode.GetProperty(propName);
            if (cprop == null)
            {
                return;
            }

            if (cprop.GetValue().ToString().Length == 0)
            {
                return;
            }

            if (control is Label)
            {
                // Labels are only refreshed while the IDE is online; ChangeOnLineState and
                // OnPropertyChanged call back in for lblBitDepth once it is.
                if (IDEForm.Instance.IsOnline == false)
                {
                    return;
                }

                Label label = control as Label;
                if (control.Name.Equals("lblBitDepth"))
                {
                    string bitDepth = cprop.GetValue().ToString();
                    // A value that matches none of the three bit-depth names leaves the label text
                    // unchanged.
                    if (bitDepth.Equals(DigitalStream.BitDepth.Bit16.ToString()))
                    {
                        label.Text = "16bit";
                    }
                    else if (bitDepth.Equals(DigitalStream.BitDepth.Bit20.ToString()))
                    {
                        label.Text = "20bit";
                    }
                    else if (bitDepth.Equals(DigitalStream.BitDepth.Bit24.ToString()))
                    {
                        label.Text = "24bit";
                    }
                }
                else
                {
                    label.Text = cprop.GetValue().ToString();
                }

                label.Refresh();
            }
            else if (control is Button)
            {
                if (control.Tag.ToString().Contains(DigitalStream.PROP_MUTE))
                {
                    // Stripping "mute" leaves the channel number, for example "mute11" gives 11 on
                    // the second pin.
                    string suffix = control.Tag.ToString();
                    suffix = suffix.Replace("mute", "");

                    bool muteValue = (bool)cprop.GetValue();
                    UpdateMuteButton(Int32.Parse(suffix), muteValue);
                }
            }

            // Labels are never disabled; other controls follow the property's ReadOnly flag.
            if (!(control is Label))
            {
                control.Enabled = !cprop.ReadOnly;
            }
        }

        /// <summary>
        /// Hiding also forgets the bar, so showing one again needs _currentTrackBar set first.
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

        private void OnTrackBarLostFocus(object sender, System.EventArgs args)
        {
            VisibleCurrentTrackBar(false);
        }

        /// <summary>
        /// Returns early, skipping the left-button step, when the tag has no mapped bar or the
        /// property is missing.
        /// </summary>
        private void OnTextBoxMouseDown(object sender, MouseEventArgs args)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            string propName = textBox.Tag.ToString();
            if (propName.StartsWith(DigitalStream.PROP_LEVEL))
            {
                TrackBar trackBar = _trackBarMap[propName] as TrackBar;
                if (trackBar == null)
                {
                    return;
                }

                trackBar.SendToBack();

                CreatorProperty cprop = this.Node.GetProperty(propName);
                if (cprop == null)
                {
                    return;
                }

                // A box reading "-∞" is given the fixed value -60.5. Other text goes through the
                // property's converter, is scaled by TRACKBAR_VALUE_SCALE and truncated toward
                // zero.
                double value = -60.5;
                if (!textBox.Text.Equals("-∞"))
                {
                    value = double.Parse(cprop.Converter.ConvertTo(textBox.Text, typeof(double)).ToString());
                }
                trackBar.Value = (int)(value * CreatorObjectForm.TRACKBAR_VALUE_SCALE);

                // The bar is left hidden and on top, so a later right-button release only needs to
                // make it visible.
                trackBar.Visible = false;
                trackBar.BringToFront();
            }

            if (args.Button == MouseButtons.Left)
            {
                _screenMousePoint = textBox.PointToScreen(new Point(args.X, args.Y));

                textBox.Refresh();
            }
        }

        private void OnTextBoxMouseUp(object sender, MouseEventArgs args)
        {
            if (_currentTrackBar != null)
            {
                VisibleCurrentTrackBar(false);
            }

            // Any release first closes the open bar; only a right-button release then opens the
            // bar mapped to this box's tag.
            if (args.Button == MouseButtons.Right)
            {
                string propName = (sender as Control).Tag.ToString();
                TrackBar trackBar = _trackBarMap[propName] as TrackBar;
                if (trackBar != null)
                {
                    _currentTrackBar = trackBar;
                    VisibleCurrentTrackBar(true);
                }
            }
        }

        private void OnTextBoxMouseMove(object sender, MouseEventArgs args)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            if (args.Button == MouseButtons.Left)
            {
                _screenMousePoint = textBox.PointToScreen(new Point(args.X, args.Y));
                textBox.Refresh();
            }
        }

        private void InitTrackBars(int count, string propertyName)
        {
            InitTrackBars(count, propertyName, false);
        }

        /// <summary>
        /// With increment false, every bar gets the same tag, and each one replaces the previous
        /// entry in _trackBarMap.
        /// </summary>
        private void InitTrackBars(int count, string propertyName, bool increment)
        {
            for (int i = 1; i <= count; i++)
            {
                string propName = increment ? (propertyName + i) : propertyName;
                TrackBar trackBar = CreateTrackBar(i, propName);

                this.Controls.Add(trackBar);
                trackBar.BringToFront();

                InitializeGUIComponents(trackBar);

                string tag = trackBar.Tag as string;
                // The property named by each tag must exist, or the LimitProperty access throws.
                CreatorProperty cprop = OwnerObject.GetProperty(tag);
                if (cprop.LimitProperty != null && cprop.LimitProperty.Max != null && cprop.LimitProperty.Min != null && cprop.LimitProperty.Step != null)
                {
                    double maxValue = double.Parse(cprop.LimitProperty.Max.ToString()) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    double minValue = double.Parse(cprop.LimitProperty.Min.ToString()) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    double stepValue = double.Parse(cprop.LimitProperty.Step.ToString()) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;

                    trackBar.SmallChange = (int)stepValue;
                    trackBar.LargeChange = trackBar.SmallChange * 5;
                    // The int cast applies to the sum before the division by 10; for example,
                    // scaled limits of 100 and -600.9 give 700 / 10 = 70.
                    trackBar.TickFrequency = (int)(Math.Abs(maxValue) + Math.Abs(minValue)) / 10;
                }

                _trackBarMap[trackBar.Tag.ToString()] = trackBar;
            }
        }

        /// <summary>
        /// Sizes the bar to its level box and puts it just right of the box. It also writes the
        /// property's current converted value into the box, replacing the designer's "0.0".
        /// </summary>
        private TrackBar CreateTrackBar(int index, string propName)
        {
            TrackBar trackBar = new TrackBar();
            trackBar.Tag = propName;
            trackBar.BackColor = System.Drawing.Color.Lavender;
            trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            trackBar.AutoSize = false;
            trackBar.Visible = false;

            TextBox textBox = FindTargetTextBox(propName);

            if (textBox != null)
            {
                trackBar.Width = textBox.Width;
                trackBar.Height = 86;
                trackBar.Left = textBox.Parent.Left + textBox.Left + textBox.Width;
                // With a 44-pixel header and a 20-pixel box, the terms reduce to
                // textBox.Parent.Top + textBox.Top, so the bar starts level with the box's top and
                // hangs 86 pixels down.
                trackBar.Top = panelHeader.Height + textBox.Parent.Top + textBox.Top - (trackBar.Height - textBox.Height) + textBox.Height + 2;

                CreatorProperty cprop = OwnerNode.GetProperty(propName);
                string strValue = cprop.Converter.ConvertToString(cprop.GetValue());

                textBox.Text = strValue;
            }
            trackBar.LostFocus -= new EventHandler(OnTrackBarLostFocus);
            trackBar.LostFocus += new EventHandler(OnTrackBarLostFocus);

            return trackBar;
        }

        /// <summary>
        /// Returns the first TextBox among the controls matched for the name, or null when none
        /// matches.
        /// </summary>
        private TextBox FindTargetTextBox(string propName)
        {
            foreach (Control control in this.FindControls(propName))
            {
                if (control is TextBox)
                {
                    return control as TextBox;
                }
            }

            return null;
        }

        /// <summary>
        /// Only the form's top-level controls are searched, which is where InitTrackBars adds the
        /// bars.
        /// </summary>
        private TrackBar FindTargetTrackBar(string propName)
        {
            foreach (Control control in this.Controls)
            {
                if (control is TrackBar && propName.Equals(control.Tag.ToString()))
                {
                    return control as TrackBar;
                }
            }

            return null;
        }

        /// <summary>
        /// Every branch forwards to the base first; the bit-depth and mute branches then update
        /// this form's own controls.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
            {
                return;
            }
            string propName = args.Property.Name;
            if (args.Property.Name.Equals(DigitalStream.PROP_BIT_DEPTH))
            {
                base.OnPropertyChanged(sender, args);
                if (IDEForm.Instance.IsOnline)
                {
                    SyncFromNodeProperty(lblBitDepth);
                }
            }
            else if (args.Property.Name.Contains(DigitalStream.PROP_MUTE))
            {
                base.OnPropertyChanged(sender, args);

                // The property name must be "mute" followed only by digits, for example "mute3"
                // gives channel 3, or Int32.Parse throws.
                propName = propName.Replace("mute", "");
                bool channelMuteValue = (bool)args.NewValue;
                UpdateMuteButton(Int32.Parse(propName), channelMuteValue);
            }
            else
            {
                base.OnPropertyChanged(sender, args);
            }

        }

        /// <summary>
        /// controller events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            Control control = sender as Control;
            if (control == null)
            {
                return;
            }

            string tag = control.Tag as string;
            if (tag == null)
            {
                return;
            }

            // The bit-depth tag belongs to lblBitDepth, so this branch runs from that label's
            // TextChanged and does not pass the change on to the base.
            if (tag.Equals(DigitalStream.PROP_BIT_DEPTH))
            {
                /* special case
                 * to manage if it is in 8channel, -eo, and it selected 24bit.
                 * some channels isn't working in 8channel - eo, 24bit condition.
                 **/
                DigitalStream.Latency latency = (DigitalStream.Latency)(Node[Global.PROP_COBRANET_LATENCY]);
                // The last channel row is disabled and its light hidden only when latency is
                // Lowest and the label already reads "24bit"; any other combination re-enables
                // them. The check reads the label text, so it depends on SyncFromNodeProperty
                // having written "24bit" first.
                bool A = latency == DigitalStream.Latency.Lowest && lblBitDepth.Text.Equals("24bit");

                txtLevel8.Enabled = !A;
                btnMute8.Enabled = !A;
                LED_8.Visible = !A;
            }
            else
            {
                base.OnControlValueChanged(sender, args);
            }
        }

        /// <summary>
        /// Dante forms keep their lights hidden and skip colouring. StatusColors must hold at least
        /// numChannels entries.
        /// </summary>
        private void UpdateRxStatusIndicator()
        {
            if (isDante)
                return;

            Color[] colors = Node.StatusColors;

            for (int i = 0; i < numChannels; i++)
            {
                statusIndicator[i].BackColor = colors[i];
            }
        }

        public void RefreshIndicatorPanel(int panelNo)
        {
            if (isDante)
                return;

            // panelNo is 1-based; panel 3 updates statusIndicator[2] from StatusColors[2].
            int index = panelNo - 1;
            statusIndicator[index].BackColor = Node.StatusColors[index];

        }

        private void UpdateMuteButton(int channelIndex, bool muteValue)
        {
            // Channel numbers below 1 or above the node's StreamCount are ignored.
            if (channelIndex < 1 || channelIndex > (OwnerNode as DigitalStream).StreamCount)
            {
                return;
            }

            // Unmuted buttons show light grey with black text; muted ones show crimson with white
            // text.
            Color backColor = offColor;
            Color foreColor = Color.Black;
            if (muteValue)
            {
                backColor = muteOnColor;
                foreColor = Color.White;
            }
            int index = channelIndex - 1;
            if (muteButton != null && muteButton[index] != null)
            {
                muteButton[index].BackColor = backColor;
                muteButton[index].ForeColor = foreColor;
            }
        }

        /// <summary>
        /// Going offline changes nothing, and the label keeps its last text; going online re-reads
        /// the bit depth that SyncFromNodeProperty skipped while offline.
        /// </summary>
        public void ChangeOnLineState(bool online)
        {
            if (online)
            {
                SyncFromNodeProperty(lblBitDepth);
            }
        }

        /// <summary>
        /// Null when the owner node is not a ListenerStream.
        /// </summary>
        public ListenerStream Node => OwnerNode as ListenerStream;
    }
}
