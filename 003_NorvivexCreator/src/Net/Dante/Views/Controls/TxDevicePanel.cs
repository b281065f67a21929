/*
 * Groups all transmit channels of one device under a header bar. The header holds an expand arrow,
 * the device name, a multicast-edit label and a flow button, and one TxChannelPanel row per
 * channel is stacked 16 pixels apart below it. Two toggles drive the layout: Collapsed hides the
 * channel rows and shrinks the panel to the header, while HasOpenFlowTab swaps the flow button
 * between edit and close icons and darkens the header. Collapsing also forces the flow tab closed,
 * so an open flow tab only happens while the panel is expanded. UpdatePanels pushes fresh device
 * data into each row.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Net.Dante.Views.Controls
{
    internal class TxDevicePanel : Panel
    {
    #region Class Member Variables
        // This is initialized in the constructor and not changed later
        public Panel DeviceNamePanel { get; set; }

        /// <summary>
        /// Holds one row per transmit channel; row i is drawn at y = 16 * (i + 1), below the
        /// header.
        /// </summary>
        public TxChannelPanel[] ChannelPanels { get; set; }
        /// <summary>
        /// Read from NumberOfTxChannels at construction. The Collapsed setter uses it for the
        /// expanded height, so changing it changes the height restored on expand.
        /// </summary>
        public int NumChannels { get; set; }
        public PictureBox Arrow { get; set; }
        public PictureBox FlowButton { get; set; }

        public Label DeviceName { get; set; }
        public Label MulticastLabel { get; set; }
        public ExpansionCard Device { get; set; }
    #endregion
    #region Constructors

        public TxDevicePanel(ExpansionCard device, int deviceIndex)
        {
            Name = "txDevicePanel" + deviceIndex;
            Device = device;

            // Initialize device panel
            NumChannels = device.DanteInfo.NumberOfTxChannels;
            // Header plus one row per channel: 8 channels give 16 * 9 = 144 pixels.
            Size = new Size(375, RowHeight * (NumChannels + 1));
            BringToFront();

            // Initialize system.windows.forms.Panel that contains device name
            DeviceNamePanel = new Panel {
                Size = new Size(400, RowHeight),
                Name = "txDeviceNamePanel" + deviceIndex,
                BackColor = deviceColor,                
                Location = new Point(0, 0),
                BorderStyle = BorderStyle.FixedSingle
            };
            Controls.Add(DeviceNamePanel);

            // Initialize device name text label
            DeviceName = new Label {
                Location = new Point(24, 0),
                Size = new Size(180, RowHeight),
                Text = device.ToString(),
                ForeColor = Color.White,
                Name = "txDeviceNameLabel" + deviceIndex,
                AutoEllipsis = true
            };

            DeviceNamePanel.Controls.Add(DeviceName);

            // Initialize the arrow to the left of the device name panel as a PictureBox
            Arrow = new PictureBox {
                Size = new Size(ArrowSize, ArrowSize),
                Tag = device.DanteInfo.DeviceName,
                Location = new Point(8, 2),
                Name = "expandDeviceButton" + deviceIndex
            };
            Arrow.BringToFront();
            DeviceNamePanel.Controls.Add(Arrow);
            // The up arrow marks the expanded state the panel starts in.
            SetUpArrowImage();

            MulticastLabel = new Label {
                Location = new Point(250, 0),
                Size = new Size(120, RowHeight),
                Text = MulticastLabelText,
                ForeColor = Color.White,
                Name = "multicastLabel" + deviceIndex            
            };
            DeviceNamePanel.Controls.Add(MulticastLabel);

            // Initialize the edit button to the right of the device name panel as a PictureBox
            FlowButton = new PictureBox();
            DeviceNamePanel.Controls.Add(FlowButton);
            FlowButton.Image = ImageHelper.LoadImage(EditFlowIconPath);
            FlowButton.Image.Tag = EditFlowIconPath.Replace(@".\Images\Forms\Dante\", string.Empty);
            FlowButton.Name = "flowButton" + deviceIndex;
            FlowButton.Size = new Size(FlowSize, FlowSize);
            FlowButton.Location = new Point(354, 1);
            // The arrow and the flow button carry the bare device name in Tag, while channel rows
            // and their children carry "DeviceName.index".
            FlowButton.Tag = device.DanteInfo.DeviceName;
            FlowButton.BringToFront();

            // Add values to ChannelPanels
            ChannelPanels = new TxChannelPanel[NumChannels];
            for (int i = 0; i < NumChannels; i++)
            {
                // Process the label formatting - Alternating colors for labels, starting with a pastel cream color for 1
                Color bgColor = (i % 2 == 1) ? Color.White : Color.FromArgb(185, 220, 200);

                ChannelPanels[i] = new TxChannelPanel(Device, i) {
                    Tag = i.ToString(),
                    Size = new Size(400, RowHeight),
                    BackColor = bgColor,
                    Location = new Point(0, RowHeight * (i+1)),
                };
                // Replaces the index-only Tag from the initializer with "DeviceName.i", matching
                // the tag format the row's child controls use.
                ChannelPanels[i].Tag = device.DanteInfo.DeviceName + "." + i;
                Controls.Add(ChannelPanels[i]);
            }
            // _collapsed already defaults to false, so the setter returns at once. The starting
            // layout comes from the expanded size and up arrow set above.
            Collapsed = false;
        }
    #endregion
    #region Class Methods

        public bool Collapsed
        {
            get
            {
                return _collapsed;
            }
            set
            {
                // Setting the current value returns early, so the arrow image and size are
                // reloaded only on a real change.
                if (value == _collapsed)
                    return;

                _collapsed = value;

                if (this.ChannelPanels != null)
                {
                    foreach (TxChannelPanel panel in this.ChannelPanels)
                    {
                        panel.Visible = !_collapsed;
                        panel.Enabled = !_collapsed;
                        // The label and button visibility follow the collapsed state. They are set
                        // inside the loop, once per channel row.
                        this.MulticastLabel.Visible = !_collapsed;
                        this.FlowButton.Visible = !_collapsed;
                    }
                }

                if (_collapsed)
                {
                    Size = new Size(375, RowHeight);
                    SetDownArrowImage();
                    // Closing the flow tab here switches the button back to the edit icon and the
                    // header back to the lighter grey.
                    HasOpenFlowTab = false;
                }
                else
                {
                    Size = new Size(375, RowHeight * (NumChannels + 1));
                    SetUpArrowImage();
                }
            }
        }

        public bool HasOpenFlowTab
        {
            get
            {
                return _flowTab;
            }
            set
            {
                if (value == _flowTab)
                    return;

                _flowTab = value;

                if (value)
                {
                    // Image.FromStream needs its stream for the image's whole lifetime. Copying
                    // the image into a new Bitmap lets the file stream close and the temporary
                    // image be disposed.
                    using (FileStream fs = new FileStream(CloseFlowIconPath, FileMode.Open, FileAccess.Read))
                    {
                        System.Drawing.Image image = System.Drawing.Image.FromStream(fs);
                        FlowButton.Image = new Bitmap(image);
                        FlowButton.Image.Tag = CloseFlowIconPath.Replace(@".\Images\Forms\Dante\", string.Empty);
                        image.Dispose();
                    }
                } else{
                    using (FileStream fs = new FileStream(EditFlowIconPath, FileMode.Open, FileAccess.Read))
                    {
                        System.Drawing.Image image = System.Drawing.Image.FromStream(fs);
                        FlowButton.Image = new Bitmap(image);
                        FlowButton.Image.Tag = EditFlowIconPath.Replace(@".\Images\Forms\Dante\", string.Empty);
                        image.Dispose();
                    }
                }

                // Set background color for System.Windows.Forms.Panel
                DeviceNamePanel.BackColor = (value) ? Color.FromArgb(75,75,75) : Color.FromArgb(125,125,125);
            }
        }

        /// <summary>
        /// Returns the new state, so true means the panel is now collapsed.
        /// </summary>
        public bool ToggleCollapsed() { Collapsed = !Collapsed; return Collapsed; }

        public bool ToggleFlowExpansion() { HasOpenFlowTab = !HasOpenFlowTab; return HasOpenFlowTab; }

        // Public interface
        public void UpdatePanels()
        {
            if (ChannelPanels == null)
                return;

            // Each row refreshes its signal, then its label, then its flow info. UpdateLabel
            // leaves a label alone while it is being edited.
            foreach (TxChannelPanel panel in ChannelPanels)
            {
                panel.UpdateSignal();
                panel.UpdateLabel();
                panel.UpdateFlowInfo();
                panel.Refresh();
            }
        }
    #endregion
    #region Helper Methods

        private void SetDownArrowImage()
        {
            Arrow.Image = ImageHelper.LoadImage(DownArrowPath);
            Arrow.Image.Tag = DownArrowPath.Replace(@".\Images\Forms\Dante\", string.Empty);
        }

        private void SetUpArrowImage()
        {
            Arrow.Image = ImageHelper.LoadImage(UpArrowPath);
            Arrow.Image.Tag = UpArrowPath.Replace(@".\Images\Forms\Dante\", string.Empty);
        }
    #endregion
    #region Class Member Variables
        // Constants      
        private const string UpArrowPath = @".\Images\Forms\Dante\panel_arrow_up.png";
        private const string DownArrowPath = @".\Images\Forms\Dante\panel_arrow_down.png";
        private const string EditFlowIconPath = @".\Images\Forms\Dante\flow_edit_icon.png";
        private const string CloseFlowIconPath = @".\Images\Forms\Dante\flow_close_icon.png";
        private const int RowHeight = 16;
        private const int ArrowSize = 9;
        private const int FlowSize = 12;
        private const string MulticastLabelText = "edit multicast flows";

        private bool _collapsed;
        private bool _flowTab;

        private readonly Color deviceColor = Color.FromArgb(125, 125, 125);
    #endregion
    }
}
