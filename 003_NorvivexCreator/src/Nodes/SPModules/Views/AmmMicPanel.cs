/*
 * Builds one input channel's column in a fixed 56 × 440 panel: an editable name box, an input
 * level meter with a dB scale, a gain meter with its own scale, a priority dropdown, bypass and
 * mute buttons, a gain text box and a mute-group dropdown. The controls are exposed through
 * properties so other code can fill and wire them. MicIndex must be set to give each control its
 * indexed Name and Tag. Setting Level moves the input meter and turns the name box to the accent
 * colour while the level is above −65. Setting IsHighestGain highlights the whole panel, and
 * choosing a priority recolours the dropdown.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views
{
    using Norvivex.Creator.General;

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using global::style.net.lib;

    public sealed class AmmMicPanel : Panel
    {
        #region Fields

        /// <summary>
        /// An arbitrarily low value that corresponds to a level meter bottomed-out, no input detected.
        /// </summary>
        private const int IndicatorThreshold = -65;

        /// <summary>
        /// Caption above the gain meter, shown as "AutoGain". In debug mode the Gain setter
        /// replaces it with the numeric gain. The constructor also declares a local with the same
        /// name for the separate "Gain:" caption.
        /// </summary>
        private readonly Label gainMeterLabel;

        /// <summary>
        /// Caption above the input meter, shown as "Input". In debug mode the Level setter replaces
        /// it with the numeric level.
        /// </summary>
        private readonly Label levelMeterLabel;

        private bool isHighestGain;

        /// <summary>
        /// Starts at 0.0, but the name box stays white until Level or IsHighestGain is first set,
        /// because only those setters recolour it.
        /// </summary>
        private double level;

        private double gain;

        private int micIndex;

        #endregion Fields

        #region Constructors and Destructors

        public AmmMicPanel()
        {
            BackColor = AMMForm.BaseBgColor;
            BorderStyle = BorderStyle.FixedSingle;
            // Size is set first because every later Location and Size below is computed from
            // Width. For example, (56 − 12) / 2 = 22 centres a 12 px meter.
            Size = new Size(56, 440);

            // The editable channel name. Its background is the only indicator that input is
            // present.
            this.MicLabel = new TextBox
                                {
                                    BackColor = this.labelColorOff,
                                    Location = new Point((Width - 52) / 2, 4),
                                    MaxLength = 20,
                                    Size = new Size(52, 20),
                                    TabIndex = 154,
                                    TextAlign = HorizontalAlignment.Center
                                };

            this.levelMeterLabel = new Label
                                       {
                                           AutoSize = true,
                                           Location = new Point((Width - 32) / 2, 28),
                                           Size = new Size(33, 14),
                                           TabIndex = 142,
                                           Text = "Input",
                                           TextAlign = ContentAlignment.BottomCenter
                                       };

            // The −60..0 range matches the scale labels drawn from 0 down to −60, and the meter
            // starts at its minimum.
            this.InputLevelMeter = new CustomLevelMeter
                                       {
                                           Level = -60,
                                           LevelMaximum = 0,
                                           LevelMinimum = -60,
                                           Location = new Point((Width - 12) / 2, 48),
                                           Size = new Size(12, 80),
                                           TabIndex = 139,
                                           ColoredBar = true,
                                           BorderThickness = 1
                                       };

            var divider1 = new Label
                               {
                                   Location = new Point(4, 134),
                                   Size = new Size(Width - 8, 2),
                                   Text = string.Empty,
                                   BackColor = Color.Transparent,
                                   BorderStyle = BorderStyle.Fixed3D,
                                   AutoSize = false
                               };

            this.gainMeterLabel = new Label
                                      {
                                          AutoSize = true,
                                          Location = new Point((Width - 52) / 2, 136),
                                          Size = new Size(52, 14),
                                          TabIndex = 140,
                                          Text = "AutoGain",
                                          TextAlign = ContentAlignment.BottomCenter
                                      };

            // The range −15..0 matches the 0 to −15 scale drawn beside this meter.
            this.GainMeter = new CustomLevelMeter
                                 {
                                     Level = -42,
                                     LevelMaximum = 0,
                                     LevelMinimum = -15,
                                     Location = new Point((Width - 12) / 2, 156),
                                     Size = new Size(12, 80),
                                     TabIndex = 137,
                                     ColoredBar = false,
                                     BorderThickness = 1,
                                     BorderColor = Color.Black,
                                     BorderStyle = BorderStyle.None
                                 };

            // Gain scale: six labels reading 0, −3, −6, −9, −12 and −15, 15 px apart from y = 152
            // to 227. They sit in the 20 px left margin beside the gain meter, which spans y = 156
            // to 236.
            for (var i = 0; i < 6; i++)
            {
                var indicatorLabel = new Label
                                         {
                                             Size = new Size(20, 12),
                                             Text = (i * -3).ToString(),
                                             Location = new Point(0, 152 + (i * 15)),
                                             TextAlign = ContentAlignment.TopRight,
                                             BackColor = Color.Transparent,
                                             Font = new Font("Arial", 6)
                                         };
                this.Controls.Add(indicatorLabel);
            }

            // Input scale: six labels reading 0, −12, −24, −36, −48 and −60, 15 px apart from y =
            // 46 to 121, beside the input meter at y = 48 to 128.
            for (var i = 0; i < 6; i++)
            {
                var indicatorLabel = new Label
                                         {
                                             Size = new Size(20, 12),
                                             Text = (i * -12).ToString(),
                                             Location = new Point(0, 46 + (i * 15)),
                                             TextAlign = ContentAlignment.TopRight,
                                             BackColor = Color.Transparent,
                                             Font = new Font("Arial", 6)
                                         };
                this.Controls.Add(indicatorLabel);
            }

            var priorityDropDownLabel = new Label
                                            {
                                                Location = new Point(0, 234),
                                                Size = new Size(Width, 22),
                                                Text = "Priority:",
                                                TextAlign = ContentAlignment.BottomCenter,
                                                BackColor = Color.Transparent
                                            };

            // DropDownList restricts the choice to listed items. No items are added here, so the
            // change handler returns early until some are.
            this.PriorityDropDown = new ComboBox
                                        {
                                            Location = new Point((Width - 50) / 2, 258),
                                            Size = new Size(50, 22),
                                            TabIndex = 143,
                                            Text = "Priority",
                                            FlatStyle = FlatStyle.Flat,
                                            DropDownStyle = ComboBoxStyle.DropDownList
                                        };

            this.BypassButton = new Button
                                    {
                                        Location = new Point(((Width - 52) / 2) - 1, 284),
                                        Size = new Size(52, 22),
                                        TabIndex = 75,
                                        Text = "Bypass",
                                        UseVisualStyleBackColor = true
                                    };

            var divider2 = new Label
                               {
                                   Location = new Point(4, 310),
                                   Size = new Size(Width - 8, 2),
                                   Text = string.Empty,
                                   BackColor = Color.Transparent,
                                   BorderStyle = BorderStyle.Fixed3D,
                                   AutoSize = false
                               };

            this.MuteButton = new Button
                                  {
                                      Location = new Point(((Width - 52) / 2) - 1, 358),
                                      Size = new Size(52, 22),
                                      TabIndex = 75,
                                      Text = "Mute",
                                      UseVisualStyleBackColor = true
                                  };

            var muteGroupIDLabel = new Label
                                       {
                                           Location = new Point((Width - 43) / 2, 381),
                                           Size = new Size(43, 28),
                                           TextAlign = ContentAlignment.MiddleCenter,
                                           TabIndex = 140,
                                           Text = "Mute Group:"
                                       };

            // A fixed 8.25 pt Arial font, with GDI charset 0, for the narrow 52 px box.
            this.MuteGroupDropDown = new ComboBox
                                         {
                                             Location = new Point(((Width - 52) / 2) - 1, 413),
                                             Size = new Size(52, 22),
                                             TabIndex = 158,
                                             Text = "Control",
                                             FlatStyle = FlatStyle.Flat,
                                             Font = new Font(
                                                 "Arial",
                                                 8.25F,
                                                 FontStyle.Regular,
                                                 GraphicsUnit.Point,
                                                 ((byte)(0))),
                                             DropDownStyle = ComboBoxStyle.DropDownList
                                         };

            // This local is the "Gain:" caption above the gain text box. It hides the
            // gainMeterLabel field inside the constructor, where the field is reached only through
            // this.
            var gainMeterLabel = new Label
                                     {
                                         AutoSize = true,
                                         Location = new Point((Width - 32) / 2, 316),
                                         Size = new Size(32, 14),
                                         TextAlign = ContentAlignment.BottomCenter,
                                         TabIndex = 140,
                                         Text = "Gain:"
                                     };

            // Despite its name this is a plain TextBox. Right alignment keeps numbers flush to the
            // right edge.
            this.GainUpDown = new TextBox
                                  {
                                      Location = new Point((Width - 52) / 2, 334),
                                      Size = new Size(52, 20),
                                      TabIndex = 49,
                                      TextAlign = HorizontalAlignment.Right
                                  };

            // This subscription is removed in Dispose when disposing is true.
            this.PriorityDropDown.SelectedValueChanged += this.PriorityDropDown_SelectedValueChanged;

            // In WinForms, controls added earlier sit above those added later. BringToFront then
            // lifts the gain meter and both dividers over any overlapping sibling, such as the
            // Priority caption, whose band from y = 234 to 256 overlaps the meter's bottom at 236.
            this.Controls.Add(this.BypassButton);
            this.Controls.Add(this.MuteButton);
            this.Controls.Add(this.MuteGroupDropDown);
            this.Controls.Add(priorityDropDownLabel);
            this.Controls.Add(this.PriorityDropDown);
            this.Controls.Add(this.InputLevelMeter);
            this.Controls.Add(this.levelMeterLabel);
            this.Controls.Add(this.GainMeter);
            this.Controls.Add(this.gainMeterLabel);
            this.Controls.Add(this.GainUpDown);
            this.Controls.Add(muteGroupIDLabel);
            this.Controls.Add(gainMeterLabel);
            this.Controls.Add(this.MicLabel);
            this.Controls.Add(divider1);
            this.Controls.Add(divider2);
            this.GainMeter.BringToFront();
            divider1.BringToFront();
            divider2.BringToFront();
        }

        #endregion Constructors and Destructors

        #region Public Properties

        public double Gain
        {
            get
            {
                return this.gain;
            }

            set
            {
                // Stores the value and moves the gain meter. In debug mode the caption shows
                // "##.00", so −3.456 appears as "-3.46" and 0.5 as ".50".
                this.gain = value;
                this.GainMeter.Level = value;
                if (AppMain.DebugMode)
                {
                    this.gainMeterLabel.Text = value.ToString("##.00");
                }
            }
        }

        public CustomLevelMeter GainMeter { get; private set; }

        public TextBox GainUpDown { get; private set; }

        public CustomLevelMeter InputLevelMeter { get; private set; }

        /// <summary>
        /// Highlights the panel with the accent colour and re-evaluates the name box colour from
        /// the current Level.
        /// </summary>
        public bool IsHighestGain
        {
            get
            {
                return this.isHighestGain;
            }

            set
            {
                this.isHighestGain = value;
                this.BackColor = this.isHighestGain ? AMMForm.AccentColor1 : AMMForm.BaseBgColor;
                this.UpdateMicLabelColor();
            }
        }

        public double Level
        {
            get
            {
                return this.level;
            }

            set
            {
                // Stores the value and moves the input meter, and in debug mode shows the value in
                // the caption. It then recolours the name box: −70 leaves it white, −40 turns it
                // to the accent colour.
                this.level = value;
                this.InputLevelMeter.Level = this.level;
                if (AppMain.DebugMode)
                {
                    this.levelMeterLabel.Text = value.ToString("##.00");
                }

                this.UpdateMicLabelColor();
            }
        }

        public int MicIndex
        {
            get
            {
                return this.micIndex;
            }

            set
            {
                // Gives every control a Name and, for most, a Tag that end in the index. For
                // example, 17 yields "muteButton17" with Tag "inputMute17". Most Names and Tags
                // use different prefixes, so a lookup must use the matching one. The two captions
                // get Names only.
                this.micIndex = value;

                this.Name = "inputPanel" + this.micIndex;
                this.MicLabel.Name = "inputLabelText" + this.micIndex;
                this.MicLabel.Tag = "inputLabel" + this.micIndex;
                this.MuteButton.Name = "muteButton" + this.micIndex;
                this.MuteButton.Tag = "inputMute" + this.micIndex;
                this.MuteGroupDropDown.Name = "MuteGroupDropDown" + this.micIndex;
                this.MuteGroupDropDown.Tag = "muteGroup" + this.micIndex;
                this.BypassButton.Name = "bypassButton" + this.micIndex;
                this.BypassButton.Tag = "inputBypass" + this.micIndex;
                this.PriorityDropDown.Name = "priorityDropDown" + this.micIndex;
                this.PriorityDropDown.Tag = "inputPriority" + this.micIndex;
                this.GainMeter.Name = "gainMeter" + this.micIndex;
                this.GainMeter.Tag = "gainMeter" + this.micIndex;
                this.InputLevelMeter.Name = "inputMeter" + this.micIndex;
                this.InputLevelMeter.Tag = "inputMeter" + this.micIndex;
                this.GainUpDown.Name = "inputLevel" + this.micIndex;
                this.GainUpDown.Tag = "inputLevel" + this.micIndex;
                this.levelMeterLabel.Name = "inputMeterLabel" + this.MicIndex;
                this.gainMeterLabel.Name = "gainMeterLabel" + this.MicIndex;
            }
        }

        /// <summary>
        /// Unlike the other controls this one has a public setter. Replacing it changes only the
        /// reference used by this class, not the TextBox already added to Controls.
        /// </summary>
        public TextBox MicLabel { get; set; }

        public Button MuteButton { get; private set; }

        public ComboBox MuteGroupDropDown { get; private set; }

        public Button BypassButton { get; private set; }

        public ComboBox PriorityDropDown { get; private set; }

        /// <summary>
        ///     Handle the priority dropdown value changed event
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void PriorityDropDown_SelectedValueChanged(object sender, EventArgs e)
        {
            // Returns without recolouring when the list is empty or nothing is selected.
            if ((this.PriorityDropDown.Items.Count == 0) || this.PriorityDropDown.SelectedItem == null)
            {
                return;
            }

            var selectedVal = this.PriorityDropDown.SelectedItem.ToString();

            // Compares the selected item's text: "5" gives white, and any other choice gives the
            // accent colour.
            this.PriorityDropDown.BackColor = selectedVal.Equals("5") ? this.labelColorOff : AMMForm.AccentColor2;
        }

        private void UpdateMicLabelColor()
        {
            // The test is strict, so a level of exactly −65 still counts as no input and leaves
            // the box white.
            this.MicLabel.BackColor = (this.Level > IndicatorThreshold) ? AMMForm.AccentColor2 : this.labelColorOff;
        }

        protected override void Dispose(bool disposing)
        {
            // The event handler is detached only on explicit disposal (disposing = true), not on
            // the finalizer path.
            base.Dispose(disposing);
            if (disposing)
            {
                this.PriorityDropDown.SelectedValueChanged -= this.PriorityDropDown_SelectedValueChanged;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the name box and priority colours
        /// can use this value during construction.
        /// </summary>
        private readonly Color labelColorOff = Color.White;

        #endregion Public Properties
    }
}
