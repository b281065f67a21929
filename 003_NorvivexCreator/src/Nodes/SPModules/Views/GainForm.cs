/*
 * Shows a settings window for a Gain node, with a vertical level slider and text box, a mute
 * button and a logic-output invert button, each tied to a node property through the string in its
 * Tag. The constructor builds the controls and colours the mute and invert buttons from current
 * property values. It then subscribes to remote add/remove events on three digital properties, so
 * the invert button's enabled state follows them. Control edits and property changes both pass the
 * property name to UpdatePropertyControl, which recolours the matching button. Dispose removes the
 * same subscriptions before the base disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Panel = System.Windows.Forms.Panel;
using TrackBar = Norvivex.Creator.Util.IncrementalTrackBar;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public class GainForm : AbstractForm
    {
        /// <summary>
        /// IsMuteColored compares BackColor against this exact value, alpha included, so any change
        /// here also changes what that check recognises.
        /// </summary>
        private static readonly System.Drawing.Color ColorMuteActive = System.Drawing.Color.FromArgb(200, System.Drawing.Color.Red);
        private static readonly System.Drawing.Color ColorButtonDefault = System.Drawing.Color.Transparent;
        private Button btnMute;
        private Label labelDb;
        private Label labelMin;
        private Label labelMax;
        private Label labelZero;
        private TextBox textBoxLevel;
        private TrackBar trackBarLevel;
        private Button buttonInvert;
        private Label invertLabel;
        private Panel logicPanel;

        public GainForm(Gain ownerNode)
            : base(ownerNode, true)
        {
            // Controls must exist before the Update calls below, because those calls set colours
            // on btnMute and buttonInvert.
            InitializeComponent();
            InitializeGUIComponents();

            UpdateMuteButton();
            UpdateInvertButton();

            // The names evaluate to "digital1", "digitalON1" and "digitalOFF1". Dispose
            // unsubscribes from the same three names, so both lists must change together. A
            // subscription is skipped when the node lacks that property.
            var ONProp = Node.GetProperty("digital" + 1);
            if (ONProp != null)
            {
                ONProp.RemotePropertyAdded   += OnOffRemotePropertyChanged;
                ONProp.RemotePropertyRemoved += OnOffRemotePropertyChanged;
                ONProp.RemotePanelObjectAdded   += OnOffRemotePanelObjectChanged;
                ONProp.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
            }
            var propONOn = Node.GetProperty("digitalON" + 1);
            if (propONOn != null)
            {
                propONOn.RemotePropertyAdded += OnOffRemotePropertyChanged;
                propONOn.RemotePropertyRemoved += OnOffRemotePropertyChanged;
                propONOn.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
                propONOn.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
            }

            var propONOff = Node.GetProperty("digitalOFF" + 1);
            if (propONOff != null)
            {
                propONOff.RemotePropertyAdded += OnOffRemotePropertyChanged;
                propONOff.RemotePropertyRemoved += OnOffRemotePropertyChanged;
                propONOff.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
                propONOff.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
            }

            // Sets the invert button's initial enabled state; after this, the remote events keep
            // it current.
            UpdateInputModeControls();

            Group.InitializeTrackBars(this.panelBody);

            // Without logic support the invert row is hidden and the form is set to height 344,
            // dropping the room that panel used below the mute button.
            if (!Node.OwnerSupportsLogic)
            {
                logicPanel.Visible = false;
                Height = 344;
            }
        }

        private void OnOffRemotePropertyChanged(object sender, RemotePropertyEventArgs args)
        {
            UpdateInputModeControls();
        }

        private void OnOffRemotePanelObjectChanged(object sender, RemotePanelObjectEventArgs args)
        {
            UpdateInputModeControls();
        }

        /// <summary>
        /// Also public, so it can be called from outside when the online state changes.
        /// </summary>
        public void UpdateInputModeControls()
        {
            var digital = Node.GetProperty("digital" + 1).HasRemote();
            var on = Node.GetProperty("digitalON" + 1).HasRemote();
            var off = Node.GetProperty("digitalOFF" + 1).HasRemote();

            // Enable the invert button if there's a remote attached to any of these properties while offline
            buttonInvert.Enabled = digital | on | off && !IDEForm.Instance.IsOnline;
        }

        /// <summary>
        /// Yields null when the owner node is not a Gain.
        /// </summary>
        public Gain Node => OwnerNode as Gain;

        /// <summary>
        /// Set mute button background color according to Mute property.
        /// </summary>
        private void UpdateMuteButton()
        {
            // If the node has no "mute" property, the button keeps its current colours.
            if (Node.TryGetProperty("mute", out var propMute))
            {
                var isMute = (bool)propMute.GetValue();
                UpdateMuteButtonUI(btnMute, isMute);
            }
        }

        public static bool IsMuteColored(Button x)
        {
            // A null button yields false rather than throwing.
            return x != null && x.BackColor == ColorMuteActive;
        }

        /// <summary>
        /// Set mute button background color according to the muted state.
        /// </summary>
        public static void UpdateMuteButtonUI(Button btnMute, bool muted)
        {
            // Muted shows white text on translucent red; unmuted shows black text on a transparent
            // background.
            if (muted)
            {
                btnMute.BackColor = ColorMuteActive;
                btnMute.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                btnMute.BackColor = ColorButtonDefault;
                btnMute.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void UpdateInvertButton()
        {
            if (Node.TryGetProperty("triggerThresholdBoolean1", out var propTriggerThreshold))
            {
                // A true value means not inverted. So false paints the button with
                // LogicModuleNode.InvertColor, and true restores the default look.
                var noinvert = (bool)propTriggerThreshold.GetValue();
                if (!noinvert)
                {
                    buttonInvert.BackColor = LogicModuleNode.InvertColor;
                    buttonInvert.ForeColor = System.Drawing.Color.White;
                }
                else
                {
                    buttonInvert.BackColor = ColorButtonDefault;
                    buttonInvert.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            // Controls with no Tag are ignored entirely, including the base handler. The Tag holds
            // the bound property name: "mute", "level" or "triggerThresholdBoolean1".
            if (sender is Control control && control.Tag != null)
            {
                base.OnControlValueChanged(sender, args);

                // Runs after the base handler. For "level", UpdatePropertyControl matches nothing
                // and no colours change.
                UpdatePropertyControl(control.Tag as string);
            }
        }

        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            // A null sender returns before the base handler runs.
            if (sender == null)
            {
                return;
            }

            base.OnPropertyChanged(sender, args);

            UpdatePropertyControl(args.Property.Name);
        }

        /// <summary>
        /// Update button states for the changed property.
        /// </summary>
        private void UpdatePropertyControl(string propName)
        {
            // "mute" must match exactly. Any name starting with "triggerThresholdBoolean"
            // refreshes the invert button, though only the property ending in 1 is read.
            if (propName.Equals("mute"))
            {
                UpdateMuteButton();
            }
            else if (propName.StartsWith("triggerThresholdBoolean"))
            {
                UpdateInvertButton();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Must match the names subscribed in the constructor, or handlers stay attached to
                // the node's properties after the form is gone.
                foreach (var name in new[] { "digital" + 1, "digitalON" + 1, "digitalOFF" + 1 })
                {
                    var prop = Node.GetProperty(name);
                    if (prop != null)
                    {
                        prop.RemotePropertyAdded -= OnOffRemotePropertyChanged;
                        prop.RemotePropertyRemoved -= OnOffRemotePropertyChanged;
                        prop.RemotePanelObjectAdded -= OnOffRemotePanelObjectChanged;
                        prop.RemotePanelObjectRemoved -= OnOffRemotePanelObjectChanged;
                    }
                }

                // Runs after the unsubscribing and before base.Dispose, only on the disposing
                // path.
                if (Components != null)
                {
                    Components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnMute = new Button();
            trackBarLevel = new Norvivex.Creator.Util.IncrementalTrackBar();
            textBoxLevel = new TextBox();
            labelZero = new Label();
            labelMax = new Label();
            labelMin = new Label();
            labelDb = new Label();
            buttonInvert = new Button();
            invertLabel = new Label();
            logicPanel = new Panel();
            panelHeader.SuspendLayout();
            panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)trackBarLevel).BeginInit();
            logicPanel.SuspendLayout();
            SuspendLayout();
            // 
            // panelBody
            // 
            panelBody.Controls.Add(logicPanel);
            panelBody.Controls.Add(labelDb);
            panelBody.Controls.Add(labelMin);
            panelBody.Controls.Add(labelMax);
            panelBody.Controls.Add(labelZero);
            panelBody.Controls.Add(textBoxLevel);
            panelBody.Controls.Add(trackBarLevel);
            panelBody.Controls.Add(btnMute);
            // 
            // btnMute
            // 
            btnMute.Location = new System.Drawing.Point(31, 267);
            btnMute.Name = "btnMute";
            btnMute.Size = new System.Drawing.Size(80, 22);
            btnMute.TabIndex = 1;
            btnMute.Tag = "mute";
            btnMute.Text = "MUTE";
            btnMute.UseVisualStyleBackColor = true;
            // 
            // trackBarLevel
            // 
            trackBarLevel.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            trackBarLevel.Location = new System.Drawing.Point(34, 40);
            trackBarLevel.Maximum = 1200;
            trackBarLevel.Minimum = -6050;
            trackBarLevel.Name = "trackBarLevel";
            trackBarLevel.Orientation = Orientation.Vertical;
            trackBarLevel.Size = new System.Drawing.Size(45, 220);
            trackBarLevel.SmallChange = 50;
            trackBarLevel.TabIndex = 2;
            trackBarLevel.Tag = "level";
            trackBarLevel.TickFrequency = 600;
            // 
            // textBoxLevel
            // 
            textBoxLevel.Location = new System.Drawing.Point(34, 14);
            textBoxLevel.Name = "textBoxLevel";
            textBoxLevel.Size = new System.Drawing.Size(44, 20);
            textBoxLevel.TabIndex = 3;
            textBoxLevel.Tag = "level";
            textBoxLevel.Text = "0.0";
            textBoxLevel.TextAlign = HorizontalAlignment.Right;
            // 
            // labelZero
            // 
            labelZero.AutoSize = true;
            labelZero.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            labelZero.Location = new System.Drawing.Point(84, 72);
            labelZero.Name = "labelZero";
            labelZero.Size = new System.Drawing.Size(13, 14);
            labelZero.TabIndex = 5;
            labelZero.Text = "0";
            labelZero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMax
            // 
            labelMax.AutoSize = true;
            labelMax.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            labelMax.Location = new System.Drawing.Point(84, 40);
            labelMax.Name = "labelMax";
            labelMax.Size = new System.Drawing.Size(25, 14);
            labelMax.TabIndex = 7;
            labelMax.Text = "+12";
            labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMin
            // 
            labelMin.AutoSize = true;
            labelMin.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            labelMin.Location = new System.Drawing.Point(84, 232);
            labelMin.Name = "labelMin";
            labelMin.Size = new System.Drawing.Size(19, 14);
            labelMin.TabIndex = 6;
            labelMin.Text = "-∞";
            labelMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDb
            // 
            labelDb.AutoSize = true;
            labelDb.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            labelDb.Location = new System.Drawing.Point(86, 14);
            labelDb.Name = "labelDb";
            labelDb.Size = new System.Drawing.Size(20, 14);
            labelDb.TabIndex = 4;
            labelDb.Text = "dB";
            labelDb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonInvert
            // 
            buttonInvert.Location = new System.Drawing.Point(108, 2);
            buttonInvert.Name = "buttonInvert";
            buttonInvert.Size = new System.Drawing.Size(22, 22);
            buttonInvert.TabIndex = 211;
            buttonInvert.Tag = "triggerThresholdBoolean1";
            buttonInvert.UseVisualStyleBackColor = true;
            // 
            // invertLabel
            // 
            invertLabel.AutoSize = true;
            invertLabel.Location = new System.Drawing.Point(5, 6);
            invertLabel.Name = "invertLabel";
            invertLabel.Size = new System.Drawing.Size(98, 14);
            invertLabel.TabIndex = 212;
            invertLabel.Text = "Invert Logic Output";
            // 
            // logicPanel
            // 
            logicPanel.Controls.Add(invertLabel);
            logicPanel.Controls.Add(buttonInvert);
            logicPanel.Location = new System.Drawing.Point(2, 296);
            logicPanel.Name = "logicPanel";
            logicPanel.Size = new System.Drawing.Size(141, 32);
            logicPanel.TabIndex = 213;
            // 
            // GainForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(140, 379);
            Name = "GainForm";
            Text = "GainForm";
            panelHeader.ResumeLayout(false);
            panelBody.ResumeLayout(false);
            panelBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)trackBarLevel).EndInit();
            logicPanel.ResumeLayout(false);
            logicPanel.PerformLayout();
            ResumeLayout(false);

        }
        #endregion
    }
}
