/*
 * Builds a device node's input and output ports and its netlist text, and sends network settings
 * to the device. UpdateIOPorts reads each IO slot property and finds or creates one port and IO
 * node per card pin. It then labels and hides ports, removes ports left over from smaller cards,
 * and stacks the IO node bodies vertically. SerializeNetListForIOSlots and the SerializeNetList
 * overloads turn those IO nodes and the node's properties into netlist strings. The model flags
 * IsSummitD and IsPowerShareX, derived from _product and _ipMode, steer labels, compatibility
 * checks, minimum versions and the upload path. UploadNetworkInfo sends network type, IP, mask and
 * gateway through IDEForm.Instance, while the IsPowerShareX path sends them in one call and then
 * raises a timed network-change flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;

using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.Editor;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {
        /// <summary>
        /// Key of the standby property; SerializePropertyValueToNetList turns its value into an
        /// empty string instead of passing it to the base serializer.
        /// </summary>
        public const string PROP_STANDBY_STATE = "standbyState";
        /// <summary>
        /// Prefix of the per-slot input source properties; UpdateIOPorts appends a number from 1 to
        /// IO_SLOT_COUNT, so the second slot reads "inputSource2".
        /// </summary>
        public const string PROP_INPUT_SOURCE = "inputSource";
        /// <summary>
        /// Key of the alarms property; its netlist value comes from the base serializer, the same
        /// as the default case.
        /// </summary>
        public const string PROP_ALARMS_ENABLED = "alarmsEnabled";

        #region Constants
        /// <summary>
        /// Pause in milliseconds after each failed connection attempt in SendNetworkType.
        /// </summary>
        private const int Timeout = 1000;
        #endregion

        #region Public Properties
        /// <summary>
        /// True only when the product is PSD and _ipMode equals 0x05; if either differs, the node
        /// takes the default model branches throughout this class.
        /// </summary>
        public override bool IsSummitD { get { return _product == ProductTypes.PSD && _ipMode == 0x05; } }
        /// <summary>
        /// True only when the product is PSX and _ipMode equals 0x05; this flag sends uploads,
        /// compatibility checks and version limits down their own branches.
        /// </summary>
        public override bool IsPowerShareX { get { return _product == ProductTypes.PSX && _ipMode == 0x05; } }
        #endregion

        #region Public Methods

        //***********************************************************************
        // NETLIST GENERATION methods
        //***********************************************************************
        protected override void UpdateIOPorts(NodePortCollection targetPorts, PortInfo portInfo)
        {
            // Rebuilds one side of the node's ports, inputs when aligned left and outputs
            // otherwise, to match the cards in the IO slots. Existing ports are found by side,
            // slot and pin and reused, so their IO nodes survive. Missing ports are created with a
            // new IO node, and surplus pins are removed. Labels, visibility and heights are then
            // recomputed, and the IO node bodies are laid out from the top down.
            bool alignedLeft = (portInfo.Align == PortAlign.LEFT);
            // Gathers port counts per slot card for this side; the position of each entry in
            // PortCountInfoList is later passed to FindIOPort as the slot index i.
            IoSlotsPortInfo ioSlotsPortInfo = new IoSlotsPortInfo();
            for (int i = 0, slots = IO_SLOT_COUNT; i < slots; ++i)
            {
                // Slot properties are numbered from 1, so loop index 0 reads PROP_IOSLOT + 1.
                string ioSlotPropName = PROP_IOSLOT + (i + 1);
                IOCardType cardType = (IOCardType)this[ioSlotPropName];
                ioSlotsPortInfo.AddPortCountInfo(cardType, portInfo.Align);
            }

            //Initial values
            PointF baseLocation = GetBaseLocationOutput();
            // Vertical step between stacked IO node bodies, used by every placement in the layout
            // loop.
            float baseHeightNode = GetBaseHeightIonode();
           
            // Collects every port kept or created in this pass; targetPorts is cleared later and
            // refilled from this list.
            NodePortCollection newPorts = new NodePortCollection(portInfo.Align);
            // Counts labelled ports while a digital card is fitted; the count picks which input
            // source property each label reads.
            int digitalCardCount = 0;
            for (int i = 0; i < ioSlotsPortInfo.PortCountInfoList.Length; ++i)
            {
                PortCountInfo portCountInfo = ioSlotsPortInfo.PortCountInfoList[i];

                PortAlign align = portInfo.Align;

                for (int k = 0; k < portCountInfo.PortCount; ++k)
                {
                    // Looks up a port already sitting at this side, slot and pin so that its IO
                    // node and bindings carry over across rebuilds.
                    NodePort port = FindIOPort(align, i, k);
                    if (port == null)
                    {
                        // A new port always gets its own IO node built by CreateIONode for the
                        // current card type.
                        port = CreatePort(portInfo);
                        port.IONode = CreateIONode(portInfo, portCountInfo.Type);

                        // Network and digital link cards get hidden IO nodes. On the input side
                        // they are named with a zero-based pin, so the first pin reads "Digital In
                        // 0". On the output side, only PMCOBRANET and DANTE_MODULE also hide the
                        // port itself and clear the name.
                        if (portCountInfo.Type == IOCardType.PMCOBRANET
                            || portCountInfo.Type == IOCardType.DANTE_MODULE
                            || portCountInfo.Type == IOCardType.AES3
                            || portCountInfo.Type == IOCardType.PMAMPLINK
                            || portCountInfo.Type == IOCardType.PMESPLINK)
                        {
                            if (portInfo.Align == PortAlign.LEFT)
                            {
                                port.IONode.LabelString = "Digital In " + k;
                            }
                            else
                            {
                                if ((portCountInfo.Type == IOCardType.PMCOBRANET)
                                    || (portCountInfo.Type == IOCardType.DANTE_MODULE))
                                {
                                    port.IONode.LabelString = "";
                                    port.Visible = false;
                                }
                            }
                            port.IONode.Visible = false;
                        }
                    }
                    else
                    {
                        // For a reused port, the first argument to UpdatePortBindings tells
                        // whether the card still fits. For these three link types this means an
                        // exact type match; for any other type it means the new type name does not
                        // begin with DANTE.
                        if (port.IONode.IoCardType == IOCardType.PMESPLINK
                            || port.IONode.IoCardType == IOCardType.PMAMPLINK
                            || port.IONode.IoCardType == IOCardType.AES3)
                        {
                            UpdatePortBindings((portCountInfo.Type == port.IONode.IoCardType), targetPorts, port, portInfo, portCountInfo);
                        }
                        else
                        {
                            UpdatePortBindings((!portCountInfo.Type.ToString().StartsWith("DANTE")), targetPorts, port, portInfo, portCountInfo);
                        }
                    }

                    if (port != null)
                    {
                        if (port.IONode != null)
                        {
                            // Each pass restamps the IO node with its current card, slot and pin.
                            // Location is set to the origin, and PointF(0,0) counts as IsEmpty,
                            // which the layout loop checks.
                            port.IONode.IoCardType = portCountInfo.Type;
                            port.IONode.SlotIndex = i;
                            port.IONode.PinIndex = k;
                            port.IONode.Location = new PointF(0, 0);
                        }

                        if (port.Label != null)
                        {
                            var ChannelIndex = CardChannelIndex();

                            // The label prefix and the grey-out flag keep these defaults when
                            // DigitalCard is None.
                            string sDigital = " ";
                            bool shouldBeDigital = false;
                            {
                                // for port body LeftTexts
                                if (DigitalCard != DigitalCardType.None)
                                {
                                    // Each labelled port raises the counter, which then wraps into
                                    // 1..IO_SLOT_COUNT; with a count of 4, the fifth port reads
                                    // input source 1 again.
                                    var value = ++digitalCardCount;
                                    while (value > IO_SLOT_COUNT)
                                    {
                                        value -= IO_SLOT_COUNT;
                                    }
                                    var ioSlotPropName = PROP_INPUT_SOURCE + value;
                                    // Only the IN4OUT4 branch below uses whether this slot's input
                                    // source is set to Digital.
                                    bool isDigitalSource = ((InputSourceType)GetProperty(ioSlotPropName).GetValue() == InputSourceType.Digital);

                                    // IN4OUT4 ports are labelled Analog and are greyed out when
                                    // their input source is Digital.
                                    if (port.IONode.IoCardType == IOCardType.IN4OUT4)
                                    {
                                        shouldBeDigital = isDigitalSource;
                                        sDigital = " Analog ";
                                    }
                                    else
                                    {
                                        // shouldBeDigital is still false at this point, so other
                                        // card types become greyed unless IsPowerShareX.
                                        shouldBeDigital = !shouldBeDigital && !IsPowerShareX;
                                        sDigital = " Digital ";
                                    }
                                }
                            }

                            // port label
                            int DigitCardQty = ((i / 2) * 4);
                            // Pin numbers run on across slot pairs. Slots 0 and 1 add nothing and
                            // slots 2 and 3 add 4, so pin k=1 in slot 2 becomes 1+1+4 = 6.
                            int PinNumber = k + 1 + DigitCardQty;

                            int DefSlotIndex = k + 1;
                            while (DefSlotIndex > IO_SLOT_COUNT)
                            {
                                DefSlotIndex -= IO_SLOT_COUNT;
                            }

                            // Input labels depend on the model. Output labels only show the pin
                            // number.
                            if (portInfo.Align == PortAlign.LEFT)
                            {
                                string labelText = "";

                                // These two models show the prefix followed by a number.
                                // IsPowerShareX also folds pins above 4 down by 4, so pin 6 reads
                                // as 2.
                                if (IsSummitD || IsPowerShareX)
                                {
                                    if (PinNumber > 4 && IsPowerShareX)
                                    {
                                        PinNumber -= 4;
                                    }
                                    labelText = sDigital + " " + PinNumber;
                                    SetSuitableLabelBounds(port, labelText);
                                    port.Label.Text = labelText;
                                }

                                else
                                {
                                    // Other models show one letter per pin, and pins 9 upward
                                    // reuse the letters, so pin 10 gives the prefix plus B. Any
                                    // PinNumber without a case here leaves the label text as it
                                    // was.
                                    switch (PinNumber)
                                    {
                                        case 1:
                                        case 9:
                                            labelText = sDigital + "A";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 2:
                                        case 10:
                                            labelText = sDigital + "B";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 3:
                                        case 11:
                                            labelText = sDigital + "C";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 4:
                                        case 12:
                                            labelText = sDigital + "D";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 5:
                                        case 13:
                                            labelText = sDigital + "E";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 6:
                                            labelText = sDigital + "F";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 7:
                                        case 15:
                                            labelText = sDigital + "G";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                        case 8:
                                        case 16:
                                            labelText = sDigital + "H";
                                            SetSuitableLabelBounds(port, labelText);
                                            port.Label.Text = labelText;
                                            break;
                                    }
                                }

                                // Ports flagged by shouldBeDigital are drawn in grey and all
                                // others in black.
                                port.Label.TextColor = shouldBeDigital ? Color.DimGray : Color.Black;
                            }
                            else          // is OUT
                            {
                                // Output labels show only the running pin number, padded with a
                                // space on each side.
                                port.Label.Text = " " + PinNumber + " ";
                            }
                        }

                        // Link and network card ports are shown or hidden by channel count, then
                        // relabelled according to the digital card property.
                        if (port.IONode.IoCardType == IOCardType.PMESPLINK
                            || port.IONode.IoCardType == IOCardType.PMAMPLINK
                            || port.IONode.IoCardType == IOCardType.AES3
                            || port.IONode.IoCardType == IOCardType.DANTE_MODULE
                            || port.IONode.IoCardType == IOCardType.PMCOBRANET)
                        {
                            // qty from CardChannelIndex acts as the channel limit: ports whose pin
                            // number is above it are hidden, apart from the extra AES3 pins.
                            int qty = CardChannelIndex();
                            int DigitalCardQty = ((i / 2) * 4);
                            int nPinNumber = k + 1 + DigitalCardQty;

                            int PinQty = qty;

                            // AES3 keeps extra pins visible past qty: three when NumChannels is
                            // above 4, otherwise one.
                            if (port.IONode.IoCardType == IOCardType.AES3)
                            {
                                if (NumChannels > 4)
                                {
                                    PinQty += 3;
                                }
                                else
                                {
                                    PinQty += 1;
                                }
                            }
                            
                            // Hidden ports get zero height, so they leave no gap in the node body.
                            port.Visible = (nPinNumber <= PinQty);
                            port.Height = port.Visible ? 12 : 0;

                            // Pins from qty up to PinQty get the digital card label. For example,
                            // if qty is 8 and NumChannels is above 4, PinQty is 11 and pins 8 to
                            // 11 land here.
                            if ((nPinNumber >= qty)
                                && (nPinNumber <= PinQty))
                            {
                                // Reads the same property that GetDigitalCardType returns.
                                DigitalCardType val = (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();

                                switch (val)
                                {
                                    case DigitalCardType.CobraNet:
                                        port.Label.Text = "";
                                        port.Visible = false;
                                        break;
                                    case DigitalCardType.PM_Dante_Module:
                                        port.Label.Text = "";
                                        port.Visible = false;
                                        port.IONode.AllowAddToGroup = false;
                                        port.IONode.AllowAddToParameterSet = false;
                                        break;
                                    case DigitalCardType.PM_AES3:
                                        {
                                            // Maps the pin's offset from PinQty to an AES pair.
                                            // With more than 4 channels the base is 4, so pins
                                            // PinQty-3 to PinQty give cases 1 to 4 ("AES 1-2" to
                                            // "AES 7-8"). With exactly 4 channels the base is 2,
                                            // so the two pins give cases 1 and 2.
                                            int AESPinNumber = 4;
                                            if (NumChannels == 4)
                                            {
                                                AESPinNumber = 2;
                                            }
                                            switch ((nPinNumber - PinQty) + AESPinNumber)
                                            {
                                                case 1:
                                                    port.Label.Text = " AES 1-2 ";
                                                    break;
                                                case 2:
                                                    port.Label.Text = " AES 3-4 ";
                                                    break;
                                                case 3:
                                                    port.Label.Text = " AES 5-6 ";
                                                    break;
                                                case 4:
                                                    port.Label.Text = " AES 7-8 ";
                                                    break;
                                            }
                                            // AES3 pair ports cannot be added to groups or
                                            // parameter sets.
                                            port.IONode.AllowAddToGroup = false;
                                            port.IONode.AllowAddToParameterSet = false;
                                        }
                                        break;
                                    case DigitalCardType.PM_AmpLink:
                                        port.Label.Text = "AmpLink";
                                        break;
                                    default:
                                        port.Label.Text = "ESPLink";
                                        break;
                                }

                                // These labels are black only when AnyDigitalInputsAreRouted
                                // returns true, and grey otherwise.
                                bool enabled = AnyDigitalInputsAreRouted();
                                port.Label.TextColor = enabled ? Color.Black : Color.DimGray;
                            }
                            else if (nPinNumber > qty)
                            {
                                // Only pins past PinQty reach this branch; they were already
                                // hidden above, and here they also lose their text.
                                port.Label.Text = String.Empty;
                            }
                        }
                        else
                        {
                            // Analog card ports are always visible at the standard 12 height,
                            // which undoes any earlier hiding.
                            port.Visible = true;
                            port.Height = 12;
                        }

                        newPorts.Add(port);
                    }
                }

                NodePort stalePort;
                // Any port still found at a higher pin number in this slot belongs to an earlier,
                // larger card and is removed. The loop stops at the first pin with no port.
                for (int k = portCountInfo.PortCount; FindIOPort(align, i, k, out stalePort); ++k)
                {
                    RemovePort(targetPorts, stalePort);
                }
            }

            // Calls RemovePort for every port left in targetPorts, iterating over a reversed copy
            // so the collection can change during the loop; the ports in newPorts are added back
            // afterwards.
            foreach (NodePort port in targetPorts.AsEnumerable().Reverse().ToArray())
            {
                RemovePort(targetPorts, port);
            }

            // Inputs start at the shared NetworkNode.BaseLocationGonzoInput, and outputs start at
            // GetBaseLocationOutput.
            float baseLeft = alignedLeft ? NetworkNode.BaseLocationGonzoInput.X : baseLocation.X;
            float baseTop = alignedLeft ? NetworkNode.BaseLocationGonzoInput.Y : baseLocation.Y;

            // Starts one step above the top, so the first stored node's expected Y equals baseTop.
            float lastNodeBottom = baseTop - GetBaseHeightIonode();


            // Maps each IO node to its Y position; the map is sorted afterwards to add extra
            // spacing.
            Dictionary<IONode, float> ios = new Dictionary<IONode, float>(newPorts.Count);

            // Counts the bodies placed in this pass, so each new body goes one step below the one
            // before.
            uint visibleIOCardCount = 0;
            int danteCount = 0;
            // Renumbers the ports in list order before each IO node copies its port's index.
            NodePort.ReindexPorts(newPorts);
            foreach (NodePort np in newPorts)
            {
                // The port and its label become children of this node.
                Add(np);
                if (np.Label != null)
                {
                    Add(np.Label);
                }

                if (np.IONode != null)
                {
                    IONode io = np.IONode;
                    // The block takes its port's row, which the project file keeps as its portIndex.
                    io.PortIndex = np.Index;
         
                    // Check for empty location just one time...
                    if (io.Location.IsEmpty)
                    {
                        IOCardType cardType = io.IoCardType;
                        // IO nodes whose card type name starts with DANTE are placed only while
                        // danteCount equals 1.
                        if (!cardType.ToString().StartsWith("DANTE") || danteCount == 1)
                        {
                            // Stacks the body below those already placed: the third placed node
                            // sits at baseTop + 2 × baseHeightNode.
                            io.BodyLocation = new PointF(baseLeft, baseTop + (baseHeightNode * visibleIOCardCount++));

                            // Hidden IO nodes are moved 20 units right and 20 units down from
                            // their row.
                            if (np.IONode.Visible == false)
                            {
                                np.IONode.Left += 20;
                                np.IONode.Top += 20;
                            }

                            ios.Add(io, io.Location.Y);

                            // Label text is built, and the node is added to GraphDoc, only when a
                            // composite view with a diagram document exists.
                            if (CompositeView != null && CompositeView.GraphDoc != null)
                            {
                                if (io.Label != null)
                                {
                                    io.CreateLabelText();
                                    // An old-version PS-X design still gets label text, but its
                                    // IO node is not added to the diagram document.
                                    if (!IsOldVersionPsx)
                                    {
                                        CompositeView.GraphDoc.Add(io, false);
                                    }
                                }
                            }

                            // Remembers this Y so the next stored position can be checked against
                            // it.
                            lastNodeBottom = io.Location.Y;
                        }
                    }
                    else
                    {
                        // If a bodyLocation already exists, it's likely this is a deserializtion
                        // process. This seems more robust than using the nodeID.
                        // I.E. NodeID's might be arbitrary in the future. 
                        float expectedY = lastNodeBottom + baseHeightNode;
                        // A stored position is kept if it sits exactly one step below the previous
                        // node. Otherwise it is snapped to the row for its position in newPorts,
                        // so index 3 goes to baseTop + 3 × baseHeightNode.
                        if (expectedY != io.Location.Y)
                        {
                            io.BodyLocation = new PointF(baseLeft, baseTop + (baseHeightNode * newPorts.IndexOf(np)));
                        }
                        lastNodeBottom = io.Location.Y;
                        ios.Add(io, io.Location.Y);
                    }
                }

            }
            // targetPorts now holds exactly this pass's ports, in the renumbered order.
            foreach (NodePort np in newPorts)
            {
                targetPorts.Add(np);
            }

            // Conform up the node positions between all input nodes.
            List<KeyValuePair<IONode, float>> myList = new List<KeyValuePair<IONode, float>>(ios);
            // Nodes are sorted by NodeHeightComparer. Each DigitalStream met adds 110 units to the
            // offset applied to every later node, except a node at exactly baseTop, which never
            // moves.
            myList.Sort(new NodeHeightComparer());
            float heightOffset = 0;
            foreach (KeyValuePair<IONode, float> me in myList)
            {
                IONode io = me.Key;
                float bottom = me.Value;
                io.BodyLocation = new PointF(baseLeft, bottom == baseTop ? baseTop : bottom + heightOffset);

                if((io as DigitalStream)!= null)
                {
                    heightOffset += 110;
                }
            }

            // Refreshes the node's outline after the port set has changed.
            UpdatePortShape();
        }

        /// <summary>
        /// Writes one "key=value;" entry per fitted card and puts StringWriter.NewLine between
        /// entries. The key is SlotKey plus the slot number, then the quoted labels of the IO nodes
        /// in that slot and the next, each ordered by pin, then the slot number padded to four
        /// digits. The value is the card's module string, the slot in braces, and one ":{...}"
        /// block per IO node. Any exception is logged and yields an empty string.
        /// </summary>
        protected override string SerializeNetListForIOSlots()
        {
            StringWriter sw = null;
            try
            {
                sw = new StringWriter(new StringBuilder());
                // Visits slots from 1 up to one less than CardSlotIndex(), and never past slot 4.
                int iCardSlot = CardSlotIndex();
                for (int i = 1; i < iCardSlot; i++)
                {
                    if (i > 4)
                    {
                        break;
                    }

                    // Slots whose property reads NOCARD produce no entry.
                    IOCardType cardType = (IOCardType)this[PROP_IOSLOT + i];
                    if (cardType != IOCardType.NOCARD)
                    {
                        // GetIONodes takes a zero-based slot index, so i-1 is slot i itself and i
                        // is the next slot, whose nodes are appended after it.
                        List<IONode> ioNodes = new List<IONode>(GetIONodes(i - 1));
                        ioNodes.Sort(Comparators.IONodePinIndex);
                        List<IONode> nextSlotNodes = new List<IONode>(GetIONodes(i));
                        nextSlotNodes.Sort(Comparators.IONodePinIndex);
                        ioNodes.AddRange(nextSlotNodes);
                        StringBuilder keyBuilder = new StringBuilder();
                        keyBuilder.Append(SlotKey + i);
                        keyBuilder.Append("{");
                        for (int j = 0; j < ioNodes.Count; j++)
                        {
                            string text = ioNodes[j].LabelString;
                            // Line breaks are removed and double quotes escaped so that a label
                            // cannot break the quoted, comma-separated list inside the braces.
                            text = text.Replace("\r\n", "");
                            text = StringUtil.EscapeDoubleQuote(text, escape: true);
                            if (j > 0)
                            {
                                keyBuilder.Append(",");
                            }
                            keyBuilder.Append("\"" + text + "\"");
                        }
                        keyBuilder.Append("}");
                        // The slot number is padded to four digits, so slot 3 gives "(0003)".
                        keyBuilder.Append("(" + i.ToString("0000") + ")");
                        StringBuilder valueBuilder = new StringBuilder();
                        valueBuilder.Append(ExpansionCardFactory.SerializeIOCardTypeForModule(cardType));

                        // For IsPowerShareX, slot 3 also carries the merged node count; six IO
                        // nodes give "{3,6}".
                        if (IsPowerShareX && i == 3)
                        {
                            valueBuilder.Append("{" + i + "," + ioNodes.Count + "}");
                        }
                        else
                        {
                            valueBuilder.Append("{" + i + "}");
                        }

                        foreach (IONode item in ioNodes)
                        {
                            valueBuilder.Append(":{" + item.SerializeNetList(item.Properties) + "}");
                        }
                        // A separator is written only after the first entry, so the text never
                        // starts with a newline.
                        if (sw.GetStringBuilder().Length > 0)
                        {
                            sw.Write(sw.NewLine);
                        }
                        sw.Write(keyBuilder + "=" + valueBuilder + ";");
                        // After a card is written, the index skips one more slot, because the next
                        // slot's nodes are already merged into this entry; writing slot 1 moves on
                        // to slot 3.
                        i++;
                    }
                }

                return sw.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                // The writer is closed on every path, including the error return.
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Serializes one property for this node. It returns empty for a null property or one with
        /// neither netlist index set.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return "";
            }
            if (property.NetListIndex1 == null && property.NetListIndex2 == null)
            {
                return "";
            }

            string netList = SerializeNetList();
            // For these two models, a non-null val gives the node netlist +
            // {"label"}(NodeID)=STANDBY:{value}, and a null val returns the plain node netlist.
            if (IsSummitD || IsPowerShareX)
            {
                string str = netList + "{\"" + LabelString + "\"}(" + NodeID + ")";
                if (val != null)
                {
                    str += "=STANDBY:{" + SerializePropertyValueToNetList(property, val) + "}";
                    netList = str;
                }
            }
            else if (val != null)
            {
                // Other models append the value in a nested form, ={STANDBY{value}}, and only when
                // val is not null.
                netList += "={STANDBY{" + SerializePropertyValueToNetList(property, val) + "}}";
            }

            return netList;
        }

        /// <summary>
        /// Returns empty for a null property. Every property except PROP_STANDBY_STATE goes to the
        /// base serializer.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            string result = "";
            if (property == null)
            {
                return result;
            }

            switch (property.Name)
            {
                // The standby value is always empty, so the STANDBY braces written by
                // SerializeNetList stay empty for this property.
                case PROP_STANDBY_STATE:
                    break;
                case PROP_ALARMS_ENABLED:
                    result = base.SerializePropertyValueToNetList(property, val);
                    break;
                default:
                    result = base.SerializePropertyValueToNetList(property, val);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Creates an IO node from the project's version-1 node info, picking the Input or Output
        /// type by port side. The node cannot be deleted and none of its ports can be selected.
        /// Returns null when CreateInstance does not return an IONode.
        /// </summary>
        protected override IONode CreateIONode(PortInfo portInfo, IOCardType cardType)
        {
            NodeInfo nodeInfo;
            int version = 1;
            if (portInfo.Align == PortAlign.LEFT)
            {
                // Node types are looked up by full type name through IDEForm.Instance, so the
                // project configuration must be loaded before ports are built.
                nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Input", version);
            }
            else
            {
                nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Output", version);
            }

            IONode io = CreateInstance(nodeInfo, this) as IONode;

            if (io != null)
            {
                io.Deletable = false;
                foreach (NodePort node in io.GetRightPorts())
                {
                    node.Selectable = false;
                }
                foreach (NodePort node in io.GetLeftPorts())
                {
                    node.Selectable = false;
                }
                return io;
            }

            return null;
        }

        /// <summary>
        /// A null result means no error. IsPowerShareX and IsSummitD always return null, and so
        /// does any device whose EQ preset version is at least EQCompatible.
        /// </summary>
        public override string GetExtraESPCompatibilityInfoErrorMessage(ESPCompatibilityInfo info)
        {
            // EQ preset version is not used for PS-D, PS-X
            if (IsPowerShareX)
            {
                // Both model branches log the same text before returning null.
                ApplicationLog.Debug("Gonzo:GetExtraESPCompatibilityInfoErrorMessage()", "In PS-D, EQ Preset Version is not used.");
                return null;
            }

            if (IsSummitD)
            {
                ApplicationLog.Debug("Gonzo:GetExtraESPCompatibilityInfoErrorMessage()", "In PS-D, EQ Preset Version is not used.");
                return null;
            }

            // Only the default model reaches the EQ version check.
            ApplicationInfo appInfo = IDEForm.Instance.ProjectConfiguration.ApplicationInfo;
            if (info.EqPresetVersion >= appInfo.EQCompatible)
            {
                return null;
            }

            // Builds a four-line message naming the node, its IP and the device's version. The
            // required version is printed with three decimals, so 1.5 appears as 1.500.
            string msg = TitleString + " \"" + LabelString + "\"" + " (" + IPAddress + ") " + info.EqPresetVersion + " <--- Incompatible EQ File Version." + Environment.NewLine;
            msg += "Communication with PM Series cannot be established because its EQ File is not up to date." + Environment.NewLine;
            msg += "Please upgrade the EQ File to version " + appInfo.EQCompatible.ToString("0.000") + " or newer." + Environment.NewLine;
            msg += "You can check the EQ File version currently in use by selecting [System - Hardware Manager] from the menu.";

            return msg;
        }

        /// <summary>
        /// IsPowerShareX nodes are checked on firmware only, and info is not used for them. Other
        /// models must pass the base check first; after that IsSummitD passes, and the rest need
        /// EqPresetVersion at least EQCompatible.
        /// </summary>
        public override bool IsMatchedCompatibilityInfo(ESPCompatibilityInfo info)
        {
            if (IsPowerShareX)
            {
                // minimum compatibility check for device firmware version
                if (FirmVersion.ToLower().Equals("unknown"))
                {
                    // A firmware string of "unknown", in any letter case, is accepted without
                    // comparing versions.
                    return true;
                }

                Version minVersion = IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Ito4Compatible;
                // The v is stripped, so "v1.2.3" parses as 1.2.3. new Version throws if what
                // remains is not a dotted number.
                Version curVersion = new Version(FirmVersion.Replace("v", ""));

                if(IDEForm.Instance.DiscoveredPsxDevices!=null && IDEForm.Instance.DiscoveredPsxDevices.Length > 0)
                {
                    // A discovered device whose MAC matches this node's MAC, rewritten from dashes
                    // to lowercase colon form, supplies the version and also overwrites
                    // FirmVersion with a v prefix.
                    ScanResult ret = IDEForm.Instance.DiscoveredPsxDevices.FirstOrDefault(x => x.MacAddress.Equals(MacAddress.Replace("-",":").ToLower()));
                    if (ret != null)
                    {
                        curVersion = new Version(ret.BuildVersion);
                        FirmVersion = "v" + ret.BuildVersion;
                    }

                }

                // Passes when the firmware version is equal to or newer than Ito4Compatible.
                return curVersion.CompareTo(minVersion) >= 0;
            }
            if (!base.IsMatchedCompatibilityInfo(info))
            {
                return false;
            }
            
            ApplicationInfo appInfo = IDEForm.Instance.ProjectConfiguration.ApplicationInfo;

            // IsSummitD passes once the base check passes, whatever its EQ preset version.
            return IsSummitD || info.EqPresetVersion >= appInfo.EQCompatible;
        }

        /// <summary>
        /// Minimum device version as a double, taken per model from the application info.
        /// </summary>
        public override double MinRequiredESPVersion
        {
            get
            {
                ApplicationInfo myInfo = IDEForm.Instance.ProjectConfiguration.ApplicationInfo;
                if (IsSummitD)
                {
                    return myInfo.PowerShareCompatible;
                }
                else if (IsPowerShareX)
                {
                    Version minVersion = myInfo.Ito4Compatible;
                    string vers = string.Format("{0}.{1}{2}{3}", minVersion.Major, minVersion.Minor, minVersion.Build, minVersion.Revision);
                    if (double.TryParse(vers, out double retVal))
                    {
                        return retVal;
                    }
                    else
                    {
                        return 0;
                    }
                    
                }
                else
                {
                    // Models that are neither IsSummitD nor IsPowerShareX use GonzoCompatible.
                    return myInfo.GonzoCompatible;
                }
            }
        }

        /// <summary>
        /// Returns a fixed device-type string chosen by the model flags.
        /// </summary>
        public override string GetDanteFwDeviceType()
        {
            if (IsSummitD)
            {
                return "PowerShare";
            }
            else if (IsPowerShareX)
            {
                return "PowerShareX";
            }
            else
            {
                return "PowerMatch";
            }
        }
        /// <summary>
        /// Returns true for every model.
        /// </summary>
        protected override bool DoRebootAfterSend()
        {
            return true;
        }

        /// <summary>
        /// Compares the card type the device reports with this node's slot property. Null info
        /// gives false.
        /// </summary>
        public override bool IsMatchAudioInfo(ESPAudioIOInfo info)
        {
            if (info == null)
            {
                return false;
            }

            int cardSlot = CardSlotIndex();
            // CardSlotIndex() is one-based, so 1 is subtracted to index into the reported
            // IOCardTypes array.
            IOCardType cardType = info.IOCardTypes[cardSlot - 1];
            IOCardType inGonzo = (IOCardType)GetProperty(PROP_IOSLOT + cardSlot).GetValue();

            return cardType == inGonzo;
        }

        /// <summary>
        /// Reads the digital card property; the value is cast to DigitalCardType.
        /// </summary>
        public DigitalCardType GetDigitalCardType()
        {
            return (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();
        }

        /// <summary>
        /// IsPowerShareX is routed to UploadNetworkInfoForPSX. Otherwise a network type change is
        /// sent first, and the gateway block below sends mask, gateway and IP. Returns whether
        /// anything was sent or queued for reboot.
        /// </summary>
        public override bool UploadNetworkInfo(VersionedNetworkDevice.UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort)
        {
            if (IsPowerShareX)
            {
                return UploadNetworkInfoForPSX(parms, devicesToReboot, ref abort);
            }

            bool uploaded = false;

            // Any difference from the node's current IPAddress counts as a change.
            bool ipAddressChanged = !parms.newDeviceIp.Equals(IPAddress);
            bool gatewayInfoChanged = ipAddressChanged || parms.maskModified || parms.gatewayModified;
            // True only when moving from DHCP to fixed IP; it forces the mask and gateway to be
            // sent even if neither was edited.
            bool newDHCP = NetworkType == NetworkTypeType.DHCP && parms.newNetworkType == NetworkTypeType.Fixed_IP;


            // The single-change and batch branches run the same steps.
            if (!parms.batchProcessing)
            {
                // This will be the usual scenario, as the user selects individual items from the drop downs
                if (NetworkType != parms.newNetworkType)
                {
                    NetworkType = parms.newNetworkType;

                    if (parms.newNetworkType == NetworkTypeType.DHCP)
                    {
                        // Switching to DHCP sets IpInLimbo before anything is sent.
                        IpInLimbo = true;
                    }

                    if (gatewayInfoChanged)
                    {
                        // Bypass reboot in the case we need to update IP info
                        IDEForm.Instance.SendNetworkType(this, false);
                    }
                    else
                    {
                        IDEForm.Instance.SendNetworkType(this, false);

                        // When IP, mask and gateway are unchanged, the IP is resent here. In
                        // silent mode it is sent without reboot and the node is queued in
                        // devicesToReboot for the caller; otherwise SendIPAddress is called.
                        if (parms.silentRebootMode)
                        {
                            IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
                            devicesToReboot.Add(this);
                        }
                        else
                        {
                            IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);
                        }
                        uploaded = true;
                    }
                }
            }
            else
            {
                // This happens when you open the dialog and pick DHCP or whatever, then push Go.
                if (NetworkType != parms.newNetworkType)
                {
                    NetworkType = parms.newNetworkType;

                    if (parms.newNetworkType == NetworkTypeType.DHCP)
                    {
                        IpInLimbo = true;
                    }

                    if (gatewayInfoChanged)
                    {
                        // Bypass reboot in the case we need to update IP info
                        IDEForm.Instance.SendNetworkType(this, false);
                    }
                    else
                    {
                        IDEForm.Instance.SendNetworkType(this, false);

                        if (parms.silentRebootMode)
                        {
                            IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
                            devicesToReboot.Add(this);
                        }
                        else
                        {
                            IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);
                        }
                        uploaded = true;
                    }
                }
            }


            // only send ip address and gateway if they have changed to avoid unnecessary device reboot
            if (gatewayInfoChanged)
            {
                bool uploadedGatewayAddress = false;
                bool uploadGatewayMask = false;

                double minVersion = 0;
                bool isItoFw = false;
                // IsSummitD and IsPowerShareX count as able to take mask and gateway writes. Other
                // models need firmware 2.01 or newer, so 2.00 goes to the warning callback.
                if (IsSummitD || IsPowerShareX)
                {
                    isItoFw = true;
                }
                else
                {
                    double ver = Utility.GetFwVersionFromString(FirmVersion);
                    minVersion = 2.01;
                    isItoFw = (ver >= minVersion);
                }

                if ((parms.maskModified ||
                     parms.gatewayModified) || newDHCP)
                {
                    if (isItoFw)
                    {
                        // connect to the device over UDP
                        ConnectIndirect();

                        // Mask and gateway are sent between ConnectIndirect and Disconnect; each
                        // result decides whether the IP send below runs.
                        if (parms.maskModified || newDHCP)
                        {
                            uploadGatewayMask = SendGatewayMask(parms.projectMaskAddress);
                        }
                        if (parms.gatewayModified || newDHCP)
                        {
                            uploadedGatewayAddress = SendGatewayAddress(parms.projectGateway);
                        }

                        // done, drop connection
                        Disconnect();
                    }
                    else
                    {
                        // The callback gets "v2.01", the device's firmware and abort by reference;
                        // setting abort skips the IP send below.
                        string dev_fw_version = "v" + minVersion;
                        parms.warnAlertCallback(ipAddressChanged, dev_fw_version, FirmVersion, ref abort);
                    }
                }

                // The IP is sent when either upload succeeded or the IP changed, unless abort was
                // set.
                if (!abort && (uploadGatewayMask || uploadedGatewayAddress || ipAddressChanged))
                {
                    if (parms.silentRebootMode)
                    {
                        IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
                        devicesToReboot.Add(this);
                    }
                    else
                    {
                        IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);
                    }
                    uploaded = true;
                }
            }

            return uploaded;
        }

        /// <summary>
        /// Sends type, IP, mask and gateway in one call whenever any of them, or the network type,
        /// changed.
        /// </summary>
        public bool UploadNetworkInfoForPSX(VersionedNetworkDevice.UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort)
        {
            bool uploaded = false;

            bool modified = !parms.newDeviceIp.Equals(IPAddress) || parms.maskModified || parms.gatewayModified;
            // Here any change of network type counts, not only DHCP to fixed IP.
            bool newDHCP = !(NetworkType == parms.newNetworkType);

            if (modified || newDHCP)
            {
                if (parms.newNetworkType == NetworkTypeType.DHCP)
                {
                    IpInLimbo = true;
                }

                // Silent mode is passed through; SendNetworkParameters below throws on failure in
                // silent mode and shows a message box otherwise.
                IDEForm.Instance.SendNetworkParameters(this, parms.newNetworkType, parms.newDeviceIp, parms.projectMaskAddress, parms.projectGateway, parms.silentRebootMode);
                uploaded = true;
            }

            return uploaded;
        }

        /// <summary>
        /// Makes up to three connection attempts and sends through the base once connected. Each
        /// failed attempt, including the last, waits Timeout (1000 ms). If all three fail, nothing
        /// is sent and no error is raised.
        /// </summary>
        public override void SendNetworkType(bool reboot)
        {
            for (int i = 3; i > 0; --i)
            {
                Connect();
                if (IsConnected)
                {
                    base.SendNetworkType(reboot);
                    break;
                }

                Thread.Sleep(Timeout);
            }
        }

        /// <summary>
        /// Sends the parameters once. In non-silent mode the result is shown in a message box, and
        /// success starts the change monitor; in silent mode a failure is thrown as an exception.
        /// </summary>
        public void SendNetworkParameters(NetworkTypeType newNetworkType, string newIPAddress, string gatewayMask, string gatewayAddress, bool sirentMode)
        {
            bool ok = SendNetworkParametersCore(newNetworkType, newIPAddress, gatewayMask, gatewayAddress);
            if (!sirentMode)
            {
                if (ok)
                {
                    string text = "Successful!\n\nChanges will take effect in 10 seconds.";
                    MessageBox.Show(IDEForm.Instance, text, "Hardware Manager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // The monitor runs in the background without being awaited, so the dialog
                    // returns at once.
                    _ = Task.Run(() => MonitorUpdateProcessAsync());
                }
                else if(!ok)
                {
                    // The failure message is only shown in non-silent mode.
                    string text = "Failed \n\n Failed to upload network info to Ito4 devices. ";
                    MessageBox.Show(IDEForm.Instance, text, "Hardware Manager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return;
            }

            // In silent mode, success returns quietly and failure throws.
            if (!ok)
            {
                throw new Exception("Failed to send Network Parameters");
            }
        }

        /// <summary>
        /// Marks the network as changing for 13 seconds, longer than the 10 seconds given in the
        /// success message, then marks it as changed.
        /// </summary>
        private async Task MonitorUpdateProcessAsync()
        {
            const int DelayMilliseconds = 13000;

            // Other code can read this flag to see that a change is in progress.
            IDEForm.Instance.IsPsxNetworkChanging = true;

            // After the delay, IsPsxNetworkChanging is cleared and IsPsxNetworkChanged is set.
            await Task.Delay(DelayMilliseconds);

            IDEForm.Instance.IsPsxNetworkChanging = false;

            IDEForm.Instance.IsPsxNetworkChanged = true;
        }
        #endregion
    }

}
