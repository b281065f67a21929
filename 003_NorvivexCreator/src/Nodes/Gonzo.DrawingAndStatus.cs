/*
 * Part of the Gonzo network node that handles how the node looks on the canvas and what state it
 * reports. It labels and colours the input ports for the installed analog and digital cards, and
 * draws a legend of four colour circles inside the body. It tracks standby and auto-standby, and
 * repaints the title bar and bottom status line from those flags and the connection state. For a
 * node with a Dante card it resolves the current Dante domain. It also runs an asynchronous ping
 * whose result feeds IsPingValid and, while offline, the DDM connection status.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using LegoLib;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using static Norvivex.Creator.Nodes.NetworkNode;
using static Norvivex.Creator.Net.Dante.DanteNetworkController;
using static Norvivex.Creator.Nodes.Shared.NodePort;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {       
        /// <summary>
        /// Builds the hover text. A full Dante domain line is shown only when the line is cut off
        /// in the status box. Otherwise the text falls back to the IP address for networked nodes,
        /// or to the device ID from the "address" property.
        /// </summary>
        public override string GetToolTip(GoView view)
        {
            if (DanteDomainStatus != null && DanteDomainStatus.Visible)
            {
                // The domain status box holds more than one line, and only its second line (index
                // 1) can be too long to show.
                string[] arrRow = DanteDomainStatus.Text.Split('\n');
                if (arrRow.Length > 1)
                {
                    // The cursor's screen position is turned into view-client coordinates and then
                    // into document coordinates, so it can be compared with the status box bounds.
                    System.Drawing.PointF ptw = view.PointToClient(new Point(System.Windows.Forms.Cursor.Position.X,
                                                                              System.Windows.Forms.Cursor.Position.Y));
                    PointF pt = view.ConvertViewToDoc(ptw);
                    // Only a hover over the bottom 16 document units of the status box counts,
                    // which is the area of its second line.
                    if (pt.Y <= DanteDomainStatus.Bottom && pt.Y >= DanteDomainStatus.Bottom - 16)
                    {
                        // The full line is returned only when its measured width, less 8, is wider
                        // than the node body. For example, a 160-wide line on a 150-wide body
                        // gives 152 > 150, so the tooltip shows it.
                        if ((int)view.CreateGraphics().MeasureString(arrRow[1], DanteDomainStatus.Font).Width - 8 > Body.Width)
                        {
                            string tooltip = arrRow[1].Trim();
                            return $"{tooltip}";
                        }
                    }
                }
            }
            if (IsNetworked)
            {
                return $"IP Address: {IPAddress}";
            }

            // The cast needs the "address" property to hold a boxed int.
            int deviceID = (int)GetProperty("address").GetValue();

            return $"Device ID: {deviceID}";
        }

        /// <summary>
        /// This method can be used to update the port's text.
        /// </summary>
        public void UpdatePortGraphic(Input inputBlock)
        {
            // Without a digital card there is nothing to relabel, so the ports keep their current
            // text.
            if ((DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue() == DigitalCardType.None)
            {
                return;
            }

            // inputIndex is 1-based. Values at or below zero, or above IO_SLOT_COUNT, are skipped.
            var inputIndex = getInputChainIndex(inputBlock);
            if (inputIndex <= 0 || inputIndex > IO_SLOT_COUNT)
            {
                // Note: this is called for each input when the node is created
                // The first is misleading, the second is for GonzoSummitD, for which the
                // LeftPorts are disjoint, i.e. not in index order (e.g. 1-4, not 1 - 16)
                return;
            }

            // The 1-based input is turned into a 0-based port position. On models with more than
            // four inputs it is then split into a card slot and a position within that slot. For
            // example, input 6 gives cardSlotIndex 5, kardOffset 2 and slotIndex 1.
            var cardSlotIndex = inputIndex - 1;
            var portIndex = cardSlotIndex;
            var kardOffset = 0;

            if (inputIndex > 4) // correct for multiple card slots on SummitD
            {
                kardOffset = 2; // onto second slot
            }

            var slotIndex = cardSlotIndex;
            if (inputIndex > 4)
            {
                slotIndex -= 4; // treat it as if the same card slot (18 - 4)
            }

            // Analog labels are dimmed when the input is routed from its digital source, and
            // digital labels are dimmed when it is not, so the active source always shows in
            // black.
            bool isDigital = (InputSourceType)inputBlock[PROP_INPUT_SOURCE] == InputSourceType.Digital;

            // The mute state is read from the Input behind the left port at the same 0-based
            // position, so LeftPorts must have at least inputIndex entries.
            ChangePortMute(PortAlign.LEFT, cardSlotIndex, ((Input)LeftPorts[cardSlotIndex].IONode).Mute);

            // The first pass labels the port on the analog card. The next step adds NumChannels
            // and moves to the same position on the card at CardSlotIndex(). For example, with
            // NumChannels 4 and input 2, i is 1 and then 5.
            for (int i = cardSlotIndex; i < NumChannels * 2; i += NumChannels)
            {
                if (i != cardSlotIndex)
                {
                    // From the second pass on, the port is looked up in the digital card's slot at
                    // the plain 0-based position.
                    kardOffset = CardSlotIndex() - 1;
                    slotIndex = cardSlotIndex;
                }

                var port = FindIOPort(PortAlign.LEFT, kardOffset, slotIndex);
                if (port == null || port.IONode == null)
                {
                    // A missing port stops the whole update. SetDigitalPortText and
                    // SetDigitalPortTextColor then do not run for this call.
                    return;
                }

                var text = "";
                bool isDimmed;
                if (port.IONode.IoCardType == IOCardType.IN4OUT4)
                {
                    isDimmed = isDigital;
                    text = " Analog ";
                }
                else
                {
                    isDimmed = !isDigital;
                    text = " Digital ";
                }

                if (IsSummitD || IsPowerShareX)
                {
                    // SummitD and PowerShareX labels use the number, for example " Analog 6". The
                    // other models use a letter, and inputs 9 to 16 reuse A to H.
                    port.Label.Text = text + inputIndex;
                }
                else
                {
                    switch (inputIndex)
                    {
                        case 1:
                        case 9:
                            port.Label.Text = text + "A";
                            break;
                        case 2:
                        case 10:
                            port.Label.Text = text + "B";
                            break;
                        case 3:
                        case 11:
                            port.Label.Text = text + "C";
                            break;
                        case 4:
                        case 12:
                            port.Label.Text = text + "D";
                            break;
                        case 5:
                        case 13:
                            port.Label.Text = text + "E";
                            break;
                        case 6:
                        case 14:
                            port.Label.Text = text + "F";
                            break;
                        case 7:
                        case 15:
                            port.Label.Text = text + "G";
                            break;
                        case 8:
                        case 16:
                            port.Label.Text = text + "H";
                            break;
                    }
                }

                // The port whose position equals IO_SLOT_COUNT carries the card name instead of
                // the per-input label. Ports for CobraNet and PM_Dante_Module cards are hidden.
                if (i == IO_SLOT_COUNT)
                {
                    // In this case we have to update the text for Dante, CobraNet or AES3
                    DigitalCardType digitalCardType = (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();
                    string cardName = "";
                    switch (digitalCardType)
                    {
                        case DigitalCardType.CobraNet:
                            cardName = "";
                            port.Visible = false;                            
                            break;
                        case DigitalCardType.PM_Dante_Module:
                            cardName = "";  // Dante
                            port.Visible = false;                            
                            break;
                        case DigitalCardType.PM_AES3:
                            cardName = " AES 1-2 ";
                            break;
                        case DigitalCardType.ESPLink:
                            cardName = " ESPLink ";
                            break;
                        case DigitalCardType.PM_AmpLink:
                            cardName = " AmpLink ";
                            break;
                    }

                    port.Label.Text = cardName;
                }
                else if (i > IO_SLOT_COUNT)
                {
                    port.Label.Text = "";
                }

                if (isDimmed)
                {
                    port.Label.TextColor = Color.DimGray;
                }
                else
                {
                    port.Label.TextColor = Color.Black;
                }
            }

            // After the per-input labels are set, the digital card's own port labels and colours
            // are reset from the card type and the routing of every input.
            SetDigitalPortText();
            SetDigitalPortTextColor();
        }

        /// <summary>
        /// Colours the digital card's labels by whether any input uses it. An AES3 card is coloured
        /// per channel pair. Any other card is coloured as a whole through its slot-0 port, and
        /// CobraNet and Dante module cards also colour their right port. The port at slot 0 has to
        /// exist.
        /// </summary>
        private void SetDigitalPortTextColor()
        {
            int cardSlotIndex = CardSlotIndex() - 1;
            int slotIndex = 0;

            NodePort label = FindIOPort(PortAlign.LEFT, cardSlotIndex, slotIndex);
            bool IsCardRouted;

            if (label.IONode.IoCardType == IOCardType.AES3)
            {
                // An AES3 card has one label port per pair of channels. For example, NumChannels 8
                // gives four pair ports at slots 0 to 3.
                int AesCount = NumChannels / 2;
                for (int pair = 0; pair < AesCount; pair++)
                {
                    label = FindIOPort(PortAlign.LEFT, cardSlotIndex, pair);
                    // Pairs are passed 1-based because AnyPairedDigitalInputsAreRouted works out
                    // its channel indices from a 1-based pair number.
                    if (AnyPairedDigitalInputsAreRouted(pair + 1))
                    {
                        label.Label.TextColor = Color.Black;
                    }
                    else
                    {
                        label.Label.TextColor = Color.DimGray;
                    }
                }

                // Returning here keeps the whole-card colouring below from overwriting the
                // per-pair colours on slot 0.
                return;
            }
            else
            {
                IsCardRouted = AnyDigitalInputsAreRouted();
            }

            if (IsCardRouted)
            {
                label.Label.TextColor = Color.Black;
            }
            else
            {
                label.Label.TextColor = Color.DimGray;
            }

            // These two card types also have a port on the right side at the same slot, which
            // follows the same routed or unrouted colour.
            if (label.IONode.IoCardType == IOCardType.PMCOBRANET ||
                    label.IONode.IoCardType == IOCardType.DANTE_MODULE)
            {
                NodePort label2 = FindIOPort(PortAlign.RIGHT, cardSlotIndex, slotIndex);
                if (IsCardRouted)
                {
                    label2.Label.TextColor = Color.Black;
                }
                else
                {
                    label2.Label.TextColor = Color.DimGray;
                }
            }
        }

        /// <summary>
        /// Writes the fixed card label into the digital card's slot. AES3 gets one label per
        /// channel pair: two for four channels, four for more. Every other type gets its name on
        /// slot 0, and for CobraNet and PM_Dante_Module that label is blanked and the port hidden.
        /// </summary>
        private void SetDigitalPortText()
        {
            // In this case we have to update the text for Dante, CobraNet or AES3
            DigitalCardType digitalCardType = (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();
            int cardSlotIndex = CardSlotIndex() - 1;
            int slotIndex = 0;
            NodePort port = null;
            string cardName = "";
            switch (digitalCardType)
            {
                case DigitalCardType.None:
                case DigitalCardType.CobraNet:
                    cardName = "";
                    break;
                case DigitalCardType.PM_Dante_Module:
                    cardName = "";  // Dante
                    break;
                case DigitalCardType.PM_AES3:
                    port = FindIOPort(PortAlign.LEFT, cardSlotIndex, 0);
                    if (port != null)
                    {
                        port.Label.Text = " AES 1-2 ";
                    }

                    port = FindIOPort(PortAlign.LEFT, cardSlotIndex, 1);
                    if (port != null)
                    {
                        port.Label.Text = " AES 3-4 ";
                    }

                    if (NumChannels > 4)
                    {
                        port = FindIOPort(PortAlign.LEFT, cardSlotIndex, 2);
                        if (port != null)
                        {
                            port.Label.Text = " AES 5-6 ";
                        }

                        port = FindIOPort(PortAlign.LEFT, cardSlotIndex, 3);
                        if (port != null)
                        {
                            port.Label.Text = " AES 7-8 ";
                        }
                    }

                    // AES3 has already labelled its pair ports, so the single-label step below is
                    // skipped.
                    return;
                case DigitalCardType.ESPLink:
                    cardName = " ESPLink ";
                    break;
                case DigitalCardType.PM_AmpLink:
                    cardName = " AmpLink ";
                    break;
            }

            port = FindIOPort(PortAlign.LEFT, cardSlotIndex, slotIndex);
            if (port != null)
            {
                port.Label.Text = cardName;
                if (digitalCardType == DigitalCardType.CobraNet || digitalCardType == DigitalCardType.PM_Dante_Module)
                {
                    port.Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns true when a digital card is fitted and at least one of the first NumChannels
        /// inputs takes its source from it. Returns false when the input array is missing or
        /// shorter than NumChannels.
        /// </summary>
        private bool AnyDigitalInputsAreRouted()
        {
            if ((DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue() == DigitalCardType.None)
            {
                return false;
            }

            if (gonzoInput == null)
            {
                return false;
            }

            if (gonzoInput.Length < NumChannels)
            {
                return false;
            }

            for (int i = 0; i < NumChannels; i++)
            {
                if ((InputSourceType)gonzoInput[i][PROP_INPUT_SOURCE] == InputSourceType.Digital)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes a 1-based pair number and checks the two inputs of that pair. Pair 1 checks inputs
        /// 0 and 1, and pair 2 checks inputs 2 and 3. The guards match AnyDigitalInputsAreRouted.
        /// </summary>
        private bool AnyPairedDigitalInputsAreRouted(int pairIndex)
        {
            if ((DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue() == DigitalCardType.None)
            {
                return false;
            }

            if (gonzoInput == null)
            {
                return false;
            }

            if (gonzoInput.Length < NumChannels)
            {
                return false;
            }

            // pairStart is the second, 0-based input of the pair, and the loop also covers the
            // input just before it. For example, pairIndex 3 gives pairStart 5 and checks inputs 4
            // and 5.
            int pairStart = pairIndex * 2 - 1;
            for (int i = pairStart - 1; i <= pairStart; i++)
            {
                if ((InputSourceType)gonzoInput[i][PROP_INPUT_SOURCE] == InputSourceType.Digital)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the output config of each of the IO_SLOT_COUNT channels into the form and hides
        /// channels whose output is Dependent. The form takes 1-based channel numbers.
        /// </summary>
        private void InitializeNonTaggedFields(GonzoForm form)
        {
            for (int channel = 0; channel < IO_SLOT_COUNT; channel++)
            {
                OutputConfigType config = _outputConfigList[channel];
                form.SetConfig(config, channel + 1);
                form.SetChannelVisibility(!gonzoOutput[channel].Dependent, channel + 1);
            }
        }

        /// <summary>
        /// Same channel setup for the short form. Both form types expose the same SetConfig and
        /// SetChannelVisibility calls.
        /// </summary>
        private void InitializeNonTaggedFields(GonzoShortForm form)
        {
            for (int channel = 0; channel < IO_SLOT_COUNT; channel++)
            {
                OutputConfigType config = _outputConfigList[channel];
                form.SetConfig(config, channel + 1);
                form.SetChannelVisibility(!gonzoOutput[channel].Dependent, channel + 1);
            }
        }

        public override void SetProperties()
        {
            // The dialog is modal. It is disposed only after ShowDialog returns.
            GonzoPropertyDialog dialog = new GonzoPropertyDialog(this);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        /// <summary>
        /// Returns -1 while no "gonzoID" value is stored. The setter writes only when the value
        /// changes.
        /// </summary>
        public int GonzoID
        {
            get
            {
                if (this["gonzoID"] != null)
                {
                    return (int)this["gonzoID"];
                }
                return -1;
            }
            set
            {
                if (GonzoID != value)
                {
                    this["gonzoID"] = value;
                }
            }
        }

        public NodePort ESPPort
        {
            get
            {
                // The first bottom port is used as the ESP port, so BottomPorts must not be empty.
                return this.BottomPorts[0];
            }
        }

        protected override System.Drawing.PointF GetBaseLocationOutput()
        {
            if (this.IsSummitD)
            {
                return SUMMITD_BASE_LOCATION_OUTPUT;
            }
            else if (this.IsPowerShareX)
            {
                // PowerShareX places its outputs differently in FIR mode, so the IDE's global mode
                // is read on every layout.
                return General.IDEForm.Instance.IsFIRMode ? PSX_BASE_LOCATION_OUTPUT_FIR : PSX_BASE_LOCATION_OUTPUT;
            }
            else
            {
                return BASE_LOCATION_OUTPUT;
            }
        }

        protected override float GetBaseHeightIonode()
        {
            return BASE_HEIGHT_IONODE;
        }

        /// <summary>
        /// Adds room under the base height for the four legend circles that Paint draws. That is 10
        /// of spacing plus 4 × 20, so the base height plus 90.
        /// </summary>
        protected override float CalculateBodyHeight()
        {
            float BASE_HEIGHT = base.CalculateBodyHeight();
            float spaceBetweenCircles = 10;
            float diameterBetweenCircles = 20;
            int numberInputPortsOfGonzo = Convert.ToInt32(4);
            return BASE_HEIGHT + spaceBetweenCircles + (diameterBetweenCircles * numberInputPortsOfGonzo);
        }

        public override void PostDeleteUndoAction()
        {
        }

        public override void Paint(System.Drawing.Graphics g, GoView view)
        {
            // The base node is painted first, so the legend below is drawn on top of it.
            base.Paint(g, view);

            // for describing what the colors mean            
            Pen pen = new Pen(Color.White, 8);
            System.Drawing.SizeF ellipseSize = new System.Drawing.SizeF(7, 7);
            
            float left = Body.Left;
            // The legend starts 76 above the body bottom. With a 20 step, the four circle tops sit
            // at 76, 56, 36 and 16 above the bottom, inside the 90 added by CalculateBodyHeight.
            float top = Body.Bottom - 76;


            float x = left + 30;
            float spaceBetweenCircles = 20;
            PointF point = new System.Drawing.PointF(x, top);
            PointF point1 = new System.Drawing.PointF(x, top + spaceBetweenCircles);
            PointF point2 = new System.Drawing.PointF(x, top + (2 * spaceBetweenCircles));
            PointF point3 = new System.Drawing.PointF(x, top + (3 * spaceBetweenCircles));
            
            // These 4 circles are what have the colors
            g.DrawEllipse(pen, new RectangleF(point, ellipseSize));
            g.DrawEllipse(pen, new RectangleF(point1, ellipseSize));
            g.DrawEllipse(pen, new RectangleF(point2, ellipseSize));
            g.DrawEllipse(pen, new RectangleF(point3, ellipseSize));

            // Each status colour is drawn as a 5×5 ellipse with a 6-wide pen, shifted one unit
            // inward. It sits inside the white 7×7 ring, and the white ring forms its border.
            ellipseSize = new System.Drawing.SizeF(ellipseSize.Width - 2, ellipseSize.Height - 2);

            // in case someone resizes the gonzo
            pen = new Pen(this.FaultColor, 6);
            point = new PointF(point.X + 1, point.Y + 1);
            g.DrawEllipse(pen, new RectangleF(point, ellipseSize));

            pen = new Pen(this.ClipColor, 6);
            point1 = new PointF(point1.X + 1, point1.Y + 1);
            g.DrawEllipse(pen, new RectangleF(point1, ellipseSize));

            pen = new Pen(this.LimitColor, 6);
            point2 = new PointF(point2.X + 1, point2.Y + 1);
            g.DrawEllipse(pen, new RectangleF(point2, ellipseSize));            

            pen = new Pen(this.SignalColor, 6);
            point3 = new PointF(point3.X + 1, point3.Y + 1);
            g.DrawEllipse(pen, new RectangleF(point3, ellipseSize));                       

            // The associated labels for each circle
            Font font = new System.Drawing.Font("Ariel", 10);
            Brush brush = new SolidBrush(Color.DarkBlue);

            // Each label starts at left + 50 and sits 5 above its circle's top, so the text lines
            // up with the circle next to it.
            point = new PointF(left + 50, point.Y - 5);  // Arbitrary for spacing
            g.DrawString("Fault", font, brush, point);
            
            point = new PointF(left + 50, point1.Y - 5); // Arbitrary for spacing
            g.DrawString("Clip", font, brush, point);
            
            point = new PointF(left + 50, point2.Y - 5); // Arbitrary for spacing
            g.DrawString("Limit", font, brush, point);
            
            point = new PointF(left + 50, point3.Y - 5); // Arbitrary for spacing
            g.DrawString("Signal", font, brush, point);

        }

        /// <summary>
        /// Unlike the other status colours, FaultColor is returned as stored even when
        /// disconnected, and its setter repaints the views. The other setters only store the value.
        /// </summary>
        public Color FaultColor
        {
            get
            {
                return this._faultColor;
            }
            set
            {
                if (this._faultColor == value)
                {
                    return;
                }
                this._faultColor = value;
                InvalidateViews();
            }
        }

        /// <summary>
        /// This isnt' a color that's displayed, it's derived from another circle
        /// </summary>
        public Color PowerColor
        {
            get
            {
                // The colour comes only from the connection state. It does not depend on any
                // stored colour.
                if (IsConnected)
                {
                    return PowerOnColor;
                }
                else
                {
                    return PowerOffColor;
                }
            }
        }
        /// <summary>
        /// While disconnected the legend shows dark gray, whatever colour was last set.
        /// </summary>
        public Color ClipColor
        {
            get
            {
                if (IsConnected)
                {
                    return this._clipColor;
                }
                else
                {
                    return Color.DarkGray;
                }
            }
            set
            {
                if (this._clipColor == value)
                {
                    return;
                }
                this._clipColor = value;
            }
        }
        public Color LimitColor
        {
            get
            {
                if (IsConnected)
                {
                    return _limitColor;
                }
                else
                {
                    return Color.DarkGray;
                }
            }
            set
            {
                if (this._limitColor == value)
                {
                    return;
                }
                this._limitColor = value;
            }
        }
        public Color StandbyColor
        {
            get
            {
                if (IsConnected)
                {
                    return this._standbyColor;
                }
                else
                {
                    return Color.DarkGray;
                }
            }
            set
            {
                if (this._standbyColor == value)
                {
                    return;
                }
                this._standbyColor = value;
            }
        }

        public Color SignalColor
        {
            get
            {
                if (IsConnected)
                {
                    return this._signalColor;
                }
                else
                {
                    return Color.DarkGray;
                }
            }
            set
            {
                if (this._signalColor == value)
                {
                    return;
                }
                this._signalColor = value;
            }
        }

        /// <summary>
        /// Probably can't substitute this with ConnectionState or StandbyIntended even.
        /// </summary>
        public bool IsInStandby
        {
            get
            {
                // The cast needs PROP_STANDBY_STATE to hold a boxed bool.
                return (bool)this[PROP_STANDBY_STATE];
            }
            set
            {
                if ((bool)this[PROP_STANDBY_STATE] == value)
                {
                    return;
                }

                // The reported state is also copied into the standby intent, so an open dialog
                // shows the device's real state after the button on the device is pressed.
                this[PROP_STANDBY_STATE] = value;

                // Update dialog ON/Standby active buttons
                // because of physical button presses on device
                this[PROP_STANDBY_INTENT] = value;
                if (this.NodeForm != null && !this.NodeForm.IsDisposed)
                {
                    if (this.NodeForm is GonzoForm)
                    {
                        ((GonzoForm)(this.NodeForm)).SetDeviceIndicators();
                    }
                    else if (NodeForm is GonzoShortForm)
                    {
                        ((GonzoShortForm)(this.NodeForm)).SetDeviceIndicators();
                    }
                }               

                // The view refresh needs the GonzoView of the first output. If there is no output
                // or view, the back colour, status line and title are left as they are.
                GonzoView view = (this.gonzoOutput.FirstOrDefault()?.View as GonzoView);

                if (view == null)
                {
                    return;
                }

                view.UpdateBackColor();
                this.UpdateBottomStatus();
                this.UpdateTitleColor();
            }
        }
        
        public bool IsInAutoStandby
        {
            get
            {
                return isInAutoStandby;
            }
            set
            {
                if (isInAutoStandby == value)
                {
                    return;
                }

                // If not PSX, then it can't be in standby.
                if (!IsPowerShareX && value)
                {
                    return;
                }

                isInAutoStandby = value;
                // Indexes gonzoOutput directly, so at least one output must exist before this
                // setter runs with a new value.
                GonzoView view = (this.gonzoOutput[0].View as GonzoView);

                if (view == null)
                {
                    return;
                }

                view.UpdateBackColor();
                this.UpdateBottomStatus();
                this.UpdateTitleColor();
            }
        }
        
        /// <summary>
        /// When online and connected, the title colour follows a fixed order: standby intent
        /// (yellow), then auto-standby (pink), then the model colour. When online but not connected
        /// it is light gray. When offline only the model colour is used.
        /// </summary>
        public override void UpdateTitleColor()
        {
            if (General.IDEForm.Instance.IsOnline)
            {
                if (IsConnected)
                {
                    if (StandbyIntended)
                    {
                        // yellow
                        SetTitleBackgroundColor(Color.Yellow);
                    }
                    else if (IsInAutoStandby)
                    {
                        // pink
                        SetTitleBackgroundColor(Color.LightPink);
                    }
                    else if (IsSummitD)
                    {
                        // software blue
                        SetTitleBackgroundColor(Color.FromArgb(255, 0, 204, 255));
                    }
                    else if (IsPowerShareX)
                    {
                        SetTitleBackgroundColor(Color.FromArgb(255, 239, 148, 91));
                    }
                    else
                    {
                        // In an ideal world the title color would be orange, but the blue is an old
                        // "connected" color and cannot be changed, as it is the default in the XML.
                        // Use a custom color that is just different enough to be perceived different
                        SetTitleBackgroundColor(Color.FromArgb(255, 200, 100, 200)); // programmed Y or N
                    }
                }
                else
                {
                    SetTitleBackgroundColor(Color.LightGray);
                }
            }
            else
            {
                if (IsSummitD)
                {
                    SetTitleBackgroundColor(Color.FromArgb(255, 0, 204, 255));
                }
                else if (IsPowerShareX)
                {
                    SetTitleBackgroundColor(Color.FromArgb(255, 239, 148, 91));
                }
                else
                {
                    SetTitleBackgroundColor(Color.FromArgb(255, 200, 100, 200)); // default Y or N
                }
            }
        }

        /// <summary>
        /// Rebuilds the status line under the node, for example "Online: 3", "In-Standby: 3" or
        /// "Offline: 3". The number is VisibleID for networked nodes and AddressIndex otherwise. A
        /// networked CobraNet card adds a second line and raises the box from 20 to 32. The Dante
        /// domain box is hidden first and shown again only through SetDanteDomainStatus.
        /// </summary>
        public override void UpdateBottomStatus()
        {
            if (BottomStatus != null)
            {
                // Dirty-flag updating is held off while the labels change and released at the end,
                // so the status refresh is not taken for an edit.
                General.IDEForm.Instance.PreventDirtyFlagUpdating = true;

                Color textColor = Color.Gray;
                string statusText = "Offline";
                DanteDomainStatus.Visible = false;

                if (General.IDEForm.Instance.IsOnline && IsConnected)
                {
                    if (this.StandbyIntended || IsInAutoStandby)
                    {
                        statusText = "In-Standby";
                        textColor = Color.Red;
                    }
                    else
                    {
                        statusText = "Online";
                        textColor = Color.Blue;
                    }
                }

                if (IsNetworked)
                {
                    statusText += ": " + VisibleID;
                }
                else
                {
                    statusText += ": " + AddressIndex;
                }

                if (HasNetworkCard() && HasCobranetCard())
                {
                    statusText += "\nCobraNet";
                    BottomStatus.Multiline = true;
                    BottomStatus.Height = 32;
                }
                else
                {
                    BottomStatus.Multiline = false;
                    BottomStatus.Height = 20;
                }

                BottomStatus.Text = statusText;
                BottomStatus.TextColor = textColor;

                if (HasNetworkCard() && HasDanteCard())
                {
                    SetDanteDomainStatus();
                }

                // The box bounds and bottom ports are laid out again, because the status height
                // may have changed between 20 and 32.
                UpdateBoxObjectsBounds();
                UpdateBottomPorts();

                General.IDEForm.Instance.PreventDirtyFlagUpdating = false;
            }
        }
        
        public void ToggleStandby()
        {
            // Only the intent is flipped here. PROP_STANDBY_STATE changes only through the
            // IsInStandby setter.
            bool state = (bool)GetProperty(PROP_STANDBY_INTENT).GetValue();
            this[PROP_STANDBY_INTENT] = !state;      
        }
        
        public bool StandbyIntended
        {
            get { return (bool)this[PROP_STANDBY_INTENT]; }
            set { this[PROP_STANDBY_INTENT] = value; }
        }
        
        /// <summary>
        /// Sets the DDM connection status and the current domain for this node's Dante card. Each
        /// domain UUID from the controller is wrapped in braces and made upper case, so "ab12"
        /// becomes "{AB12}". It is taken when its device list names this card. The domain name
        /// comes from the selection map when one is stored. The loop does not stop at the first
        /// match, so the last matching UUID wins.
        /// </summary>
        public void SetCurrentDdmDomainToPSX()
        {
            // While online the DDM status follows the live connection. While offline it follows
            // the last ping result.
            DdmConnectionStatus = IDEForm.Instance.IsOnline
                                        ? IsConnected // Online uses ConnectionStatus
                                        : IsPingValid; // Offline uses PingStatus
            var danteCard = GetDanteCard();
            if (danteCard == default(Creator.ExpansionCards.ExpansionCard) ||
                danteCard.DanteInfo == null)
            {
                ApplicationLog.Debug("PSX:SetCurrentDdmDomainToPSX", "return danteCard null");
                return;
            }

            foreach (KeyValuePair<string, List<string>> keyPair in DanteNetworkController.Instance.UuidToDeviceNameDic)
            {
                StringBuilder sbUUID = new StringBuilder();
                sbUUID.Append("{");
                sbUUID.Append(keyPair.Key.ToUpper());
                sbUUID.Append("}");

                string uuid = sbUUID.ToString();

                if (keyPair.Value.Contains(danteCard.DanteInfo.DeviceName))
                {
                    if (!CurrentDanteDomainUuid.Equals(uuid))
                    {
                        CurrentDanteDomainUuid = uuid;
                    }

                    if (DanteNetworkController.Instance.DanteDomainSelectionDic.ContainsKey(uuid))
                    {
                        SingleDomainInfo singleDomainInfo = DanteNetworkController.Instance.DanteDomainSelectionDic[uuid];
                        if (singleDomainInfo != null && !CurrentDanteDomainName.Equals(singleDomainInfo.DomainName))
                        {
                            CurrentDanteDomainName = singleDomainInfo.DomainName;
                        }
                    }
                }
            }

            // The digital card info is rebuilt after the domain lookup, and the cached Dante IP
            // and name are refreshed only when a result comes back.
            DigitalCardInfo digitalCardInfo = DigitalCardInfo.SetDigitalCardInfo(this);
            if (digitalCardInfo != null)
            {
                DigitalCardInfo = digitalCardInfo;
                CurrentDanteIp = digitalCardInfo.IpAddress;
                CurrentDanteName = digitalCardInfo.Name;
            }
        }
        
        /// <summary>
        /// The device status panel row is refreshed only when the ping result actually changes.
        /// </summary>
        public bool IsPingValid
        {
            get => isPingValid;
            set
            {
                // Update node dialog
                if (isPingValid != value)
                {
                    isPingValid = value;
                    General.IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
                }
                else
                {
                    isPingValid = value;
                }
            }
        }

        /// <summary>
        /// Pings the given address. If that address is not a valid IP, it falls back to the digital
        /// card's IP, and if neither is valid nothing happens. One Ping object is created on first
        /// use and its completion handler is attached once, so repeat calls reuse it.
        /// </summary>
        public void PingIPAsync(string defaultPingAddress)
        {
            var ipAddress = defaultPingAddress;
            if (!Utility.IsValidIpAddressFormat(ipAddress))
            {
                ipAddress = DigitalCardInfo?.IpAddress;
                if (!Utility.IsValidIpAddressFormat(ipAddress))
                {
                    // Didn't have a valid IP either
                    return;
                }
            }

            if (ping == null)
            {
                ping = new Ping();
                ping.PingCompleted += new PingCompletedEventHandler(Ping_PingCompleted);
            }

            ApplicationLog.Debug("PSX:Ping", "Start Ito4 Ping -> " + this.LabelString + " " + ipAddress);
            try
            {
                // SendAsync uses a 5000 ms timeout. It throws InvalidOperationException while an
                // earlier ping on the same object is still running, so a call that overlaps is
                // dropped.
                ping.SendAsync(ipAddress, 5000, null);
            }
            catch (System.InvalidOperationException)
            {

            }
        }

        /// <summary>
        /// Pings the node's own IPAddress, with the same fallback to the digital card's IP.
        /// </summary>
        public void PingIPAsync()
        {
            PingIPAsync(IPAddress);
        }

        /// <summary>
        /// Runs when a ping finishes. If it failed with an error, IsPingValid keeps its previous
        /// value. Otherwise it becomes true only for IPStatus.Success, which also covers timeouts
        /// as false.
        /// </summary>
        private void Ping_PingCompleted(object sender, PingCompletedEventArgs e)
        { 
            if (e.Error != null)
            { 
                ApplicationLog.Debug("PSX:Ping", "Ping Error " + e.Error.Message);
                return;
            }

            IsPingValid = e.Reply.Status == IPStatus.Success;
            ApplicationLog.Debug("PSX:Ping", "End Ito4 Ping -> " + this.LabelString + " " + this.IsPingValid.ToString());
        }
    }
}
