/*
 * Shows the transmit channels assigned to one flow of an expansion card as a stack of labels, each
 * with a delete icon, or a read-only drop prompt when the flow has no channels. The flow is looked
 * up again on every access from the device's transmit flow list using the one-based FlowId.
 * ChannelLabels and DeleteChannelButtons are parallel lists: an entry in one belongs with the
 * entry at the same position in the other, and both carry the one-based channel number as their
 * Tag. AddNewChannel and RemoveChannel change those lists and then call UpdateBox, which resets
 * drop permission, prompt visibility, positions and size, including the parent's size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System;
using System.IO;

using Norvivex.Creator.ExpansionCards;

namespace Norvivex.Creator.Net.Dante.Views.Controls
{
    internal sealed class FlowChannelBox : Panel
    {
        /// <summary>
        /// Supplies both the flow (through Flow) and the transmit channel label text.
        /// </summary>
        private readonly ExpansionCard device;
        public const string DefaultMessage = "To add channels to this flow, drag and drop transmit channels into this box. max of ";
        /// <summary>
        /// Shared width for the prompt, every label, the delete icon offset and the parent panel.
        /// </summary>
        private const int BoxWidth = 212;
        private const string DeleteChannelIconPath = ".\\Images\\Forms\\Dante\\channel_delete_icon.png";
        private const int IconSize = 12;
        private const int LabelHeight = 16;
        private const int MessageBoxHeight = 46;

        public FlowChannelBox(ExpansionCard device, int flowId)
        {
            this.device = device;
            this.FlowId = flowId;
            this.BackColor = Color.White;
            
            // Flow reads device and FlowId, so both must be assigned before this line.
            DanteFlow flow = this.Flow;
            Name = "flowChannelBox" + flowId;

            // Sized to the slot count because a flow cannot hold more channels than it has slots.
            ChannelLabels = new List<Label>(flow.NumberOfSlots);
            DeleteChannelButtons = new List<PictureBox>(flow.NumberOfSlots);
            // With a flow of 8 slots the prompt ends "max of 8"; key presses are swallowed so the
            // text stays fixed.
            DragMessageBox = new TextBox
            {
                Multiline = true,
                AllowDrop = true,
                Text = DefaultMessage + flow.NumberOfSlots,
                Size = new Size(BoxWidth, 100),
                BackColor = Color.White,
                BorderStyle = BorderStyle.FixedSingle,
                Name = "flowMessageBox" + flowId
            };

            DragMessageBox.KeyPress += dragMessageBox_KeyPress;
            Controls.Add(DragMessageBox);

            // Fill the channel panel if the flow is not empty
            if (!flow.FlowIsEmpty())
            {
                for (int i = 0; i < flow.NumberOfSlots; i++)
                {
                    var channel = flow.ChannelAtIndex(i);
                    // Slots holding a value below 1 are treated as empty and produce no row.
                    if (channel >= 1)
                    {
                        // Note: Channel indexed at 1
                        AddNewChannel(channel);
                    }
                }
            }

            UpdateBox();
            AllowDrop = !flow.FlowIsFull();
            UpdateSize();
        }

        public List<Label> ChannelLabels { get; private set; }
        public List<PictureBox> DeleteChannelButtons;
        public DanteFlow Flow
        {
            // FlowId 1 maps to element 0; an id of 0 or above the flow count throws here.
            get { return this.device.DanteInfo.TransmitFlows[this.FlowId - 1]; }
        }
        public int FlowId { get; private set; }
        public TextBox DragMessageBox;

        /// <summary>
        /// Adds channel label and delet button associated with it
        /// </summary>
        /// <param name="channelIndex">Must not be zero based! Range: 1 to max channels.</param>
        public void AddNewChannel(int channelIndex)
        {
            // Zero or negative numbers are ignored, matching the one-based rule.
            if (channelIndex < 1) return;

            var label = new Label
            {
                Text = this.device.DanteInfo.GetTxLabelAt(channelIndex-1),
                Location = new Point(0, LabelHeight * ChannelLabels.Count),
                TextAlign = ContentAlignment.BottomLeft,
                Size = new Size(BoxWidth, LabelHeight),
                Tag = channelIndex,
                Name = "channelLabel" + this.FlowId + "-" + (Flow.SlotWithChannel(channelIndex) + 1)
            };
            Controls.Add(label);
            ChannelLabels.Add(label);

            var btn = new PictureBox
            {
                Size = new Size(IconSize, IconSize),
                Location = new Point((BoxWidth-18), 2 + (LabelHeight * (ChannelLabels.Count - 1))),
                Tag = channelIndex,
                Name = "deleteChannelButton" + this.FlowId + "-" + (Flow.SlotWithChannel(channelIndex) + 1)
            };
            btn.MouseEnter += deleteChannelButton_MouseEnter;
            btn.MouseLeave += deleteChannelButton_MouseLeave;

            // The relative path is resolved against the current working directory. The image is
            // copied into a new Bitmap so that the stream and the decoded image can be released
            // without leaving the button's image tied to a closed stream.
            using (var rawImage = new FileStream(DeleteChannelIconPath, FileMode.Open, FileAccess.Read))
            {
                var image = Image.FromStream(rawImage);
                btn.Image = new Bitmap(image);
                image.Dispose();
            }
            Controls.Add(btn);
            DeleteChannelButtons.Add(btn);
            // The label spans the full 212 pixel width, so the icon has to be raised above it to
            // stay visible.
            btn.BringToFront();

            UpdateBox();
        }

        /// <summary>
        /// Removes channel label and delete button associated with it.
        /// </summary>
        /// <param name="channelIndex">Range: 1 - max channels</param>
        public void RemoveChannel(int channelIndex)
        {
            // Stays -1 when no row carries this channel number, in which case nothing changes.
            int itemIndex = -1;
            if (channelIndex < 1) return;

            for (int i = 0; i < ChannelLabels.Count; i++)
            {
                // Only the first row whose Tag matches is removed.
                if (int.Parse(ChannelLabels[i].Tag.ToString()) == channelIndex)
                {
                    itemIndex = i;
                    break;
                }
            }
            if (itemIndex != -1)
            {
                var label = ChannelLabels[itemIndex];
                // Taking the button at the same index relies on both lists being kept in step.
                var btn = DeleteChannelButtons[itemIndex];

                btn.MouseEnter -= deleteChannelButton_MouseEnter;
                btn.MouseLeave -= deleteChannelButton_MouseLeave;
                Controls.Remove(label);
                Controls.Remove(btn);

                ChannelLabels.Remove(label);
                DeleteChannelButtons.Remove(btn);

                // UpdateBox restacks the remaining rows so that the removed row leaves no gap.
                UpdateBox();
            }
        }

        /// <summary>
        /// Row positions follow list order alone, so any add or remove is followed by a call to
        /// this.
        /// </summary>
        public void ReorganizeLabels()
        {
            // Resort all the labels after another is removed
            for (int i = 0; i < ChannelLabels.Count; i++)
            {
                ChannelLabels[i].Location = new Point(0, LabelHeight * i);
                DeleteChannelButtons[i].Location = new Point((BoxWidth - 18), 2 + (LabelHeight * i));
            }
        }

        /// <summary>
        /// Positions are reset before the size is taken, so the panel is sized to match the final
        /// layout.
        /// </summary>
        public void UpdateBox()
        {
            AllowDrop = !this.Flow.FlowIsFull();
            DragMessageBox.Visible = this.Flow.FlowIsEmpty();
            ReorganizeLabels();
            UpdateSize();
        }

        public void UpdateSize()
        {
            // An empty flow gets the prompt height of 46; otherwise the height is 16 per row, so
            // three rows give 48.
            Size = (this.Flow.FlowIsEmpty()) ? new Size(BoxWidth, MessageBoxHeight) : new Size(BoxWidth, (ChannelLabels.Count * 16));
            var panel = Parent;
            if (panel != null)
            {
                // The parent is kept 26 pixels taller than this box, so 48 becomes 74.
                panel.Size = new Size(BoxWidth, this.Size.Height + 26); //26 is just the middle of the label
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Each handler attached in the constructor and in AddNewChannel is detached before
            // base disposal.
            DragMessageBox.KeyPress -= dragMessageBox_KeyPress;
            foreach (PictureBox btn in DeleteChannelButtons)
            {
                btn.MouseEnter -= deleteChannelButton_MouseEnter;
                btn.MouseLeave -= deleteChannelButton_MouseLeave;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Highlights the channel label to notice that it will be deleted.
        /// </summary>
        /// <param name="sender">delete channel button that mouse hovered.</param>
        /// <param name="e"></param>
        private void deleteChannelButton_MouseEnter(object sender, EventArgs e)
        {
            // The label is found by its matching Tag rather than by list position.
            if (ChannelLabels == null) return;

            var btn = sender as Control;
            if (btn != null)
            {
                var channelIndex = int.Parse(btn.Tag.ToString());
                var label = ChannelLabels.FirstOrDefault(channelLabel => int.Parse(channelLabel.Tag.ToString()) == channelIndex);
                if (label != null)
                {
                    label.BackColor = Color.FromArgb(185, 220, 200);
                    label.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Restores the channel label colors
        /// </summary>
        /// <param name="sender">delete channel button that mouse leaved.</param>
        /// <param name="e"></param>
        private void deleteChannelButton_MouseLeave(object sender, EventArgs e)
        {
            if (ChannelLabels == null) return;

            var btn = sender as Control;
            if (btn != null)
            {
                var channelIndex = int.Parse(btn.Tag.ToString());
                var label = ChannelLabels.FirstOrDefault(channelLabel => int.Parse(channelLabel.Tag.ToString()) == channelIndex);
                if (label != null)
                {
                    // Resets the colours set on mouse enter, going back to the white used for the
                    // box.
                    label.BackColor = Color.White;
                    label.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Ignore all key presses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dragMessageBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the event handled stops typed characters from reaching the prompt text.
            e.Handled = true;
        }
    }
}
