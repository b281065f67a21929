/*
 * Shows sixteen small gain meters side by side, each with a channel number under it, and a rotated
 * caption on a coloured strip at the left edge. Setting Group renumbers the labels and meter names
 * for channels 1–16 or 17–32 and changes the caption. Clicks on any meter, number label or caption
 * raise this panel's own Click event, so a parent can treat the whole strip as one clickable item.
 * Selected and UpdateSelected switch the background between the highlight colour and the base
 * colour.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views
{
    using Norvivex.Creator.Net.Dante.Views.Controls;

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using global::style.net.lib;

    public sealed class AmmMeterPanel : Panel
    {
        private readonly VerticalLabel channelLabel;

        private int group;

        private bool selected;

        public AmmMeterPanel()
        {
            BorderStyle = BorderStyle.FixedSingle;

            // Each meter sits at x = 34 + 27·i (i·54 is always even, so the division is exact).
            // For example, i = 3 gives 115. The label's −7 offset centres its 22 px width on the
            // meter's 8 px width, because x − 7 + 11 = x + 4.
            for (var i = 0; i < 16; i++)
            {
                // The −15..0 range and the starting Level of −15 leave every meter at the bottom
                // until UpdateGainMeter is called.
                gainMeters[i] = new CustomLevelMeter
                                    {
                                        Name = "microMeter" + (i + 1), 
                                        ColoredBar = false, 
                                        LevelMinimum = -15, 
                                        LevelMaximum = 0, 
                                        Level = -15, 
                                        Height = 32, 
                                        Width = 8, 
                                        Location = new Point(34 + ((i * 54) / 2), 4), 
                                        BorderThickness = 1
                                    };

                micLabels[i] = new Label
                                   {
                                       TextAlign = ContentAlignment.MiddleCenter, 
                                       Height = 20, 
                                       Width = 22, 
                                       Text = (i + 1).ToString(), 
                                       Location = new Point(34 + ((i * 54) / 2) - 7, 34), 
                                       Font = new Font("Arial", 7)
                                   };

                // Clicks on child controls do not reach the panel's Click on their own, so each
                // child forwards its click through OnClickBubbleUp.
                micLabels[i].Click += this.OnClickBubbleUp;
                gainMeters[i].Click += this.OnClickBubbleUp;
                this.Controls.Add(this.gainMeters[i]);
                this.Controls.Add(this.micLabels[i]);
            }

            // The strip starts at (−1, −1) so that its own border overlaps the panel's border at
            // the top-left corner.
            var colorBar = new Panel
                               {
                                   Location = new Point(-1, -1), 
                                   Size = new Size(22, 52), 
                                   BackColor = AMMForm.AccentColor2, 
                                   BorderStyle = BorderStyle.FixedSingle
                               };

            // The negative location and oversized box leave room for the rotated text to land
            // inside the 22 × 52 strip.
            this.channelLabel = new VerticalLabel
                                    {
                                        VerticalText = "1 - 16", 
                                        RotationAngle = 270, 
                                        Location = new Point(-44, -10), 
                                        Size = new Size(96, 100)
                                    };

            this.channelLabel.Click += this.OnClickBubbleUp;

            colorBar.Controls.Add(this.channelLabel);

            this.Controls.Add(colorBar);
        }

        public int Group
        {
            get
            {
                return this.group;
            }

            set
            {
                this.group = value;

                // Only groups 1 and 2 have caption text; any other value leaves the caption empty
                // but still renumbers the channels.
                string groupText = string.Empty;

                switch (this.group)
                {
                    case 1:
                        groupText = "1 - 16";
                        break;
                    case 2:
                        groupText = "17 - 32";
                        break;
                }

                for (int i = 0; i < 16; i++)
                {
                    // The number is offset by 16 per group. For example, Group = 2 and i = 0 gives
                    // 1 + 0 + 16 = 17, and Group = 3 would run 33–48.
                    var channelNum = i + 1 + ((this.Group - 1) * 16);
                    this.gainMeters[i].Name = "microMeter" + channelNum;
                    this.micLabels[i].Text = channelNum.ToString();
                }

                this.channelLabel.VerticalText = groupText;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
                this.BackColor = this.selected ? AMMForm.AccentColor1 : AMMForm.BaseBgColor;
            }
        }

        public void UpdateGainMeter(int index, double micGain)
        {
            this.gainMeters[index].Level = micGain;
        }

        public void UpdateSelected(int selectedGroup)
        {
            // Every strip can be given the same selected group number, and only the strip whose
            // Group matches it becomes selected.
            this.Selected = selectedGroup == this.Group;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Detaches the click forwarders that the constructor attached, for all sixteen meters
            // and labels and for the caption.
            for (int i = 0; i < 16; i++)
            {
                this.gainMeters[i].Click -= this.OnClickBubbleUp;
                this.micLabels[i].Click -= this.OnClickBubbleUp;
            }

            this.channelLabel.Click -= this.OnClickBubbleUp;
        }

        private void OnClickBubbleUp(object sender, EventArgs e)
        {
            // Raises this panel's Click with the child's EventArgs, so subscribers see the panel
            // as sender rather than the child control.
            this.OnClick(e);
        }

        public int NumChannelsActual
        {
            set
            {
                // Hides the meters and labels at indexes from value up to 15. For example, value =
                // 12 hides positions 12–15 (channels 13–16 in group 1). Lower positions keep their
                // current visibility.
                for (int i = value; i < gainMeters.Length; i++)
                {
                    this.gainMeters[i].Visible = false;
                    this.micLabels[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so both arrays already exist when
        /// the constructor fills them.
        /// </summary>
        private readonly CustomLevelMeter[] gainMeters = new CustomLevelMeter[16];

        private readonly Label[] micLabels = new Label[16];
    }
}
