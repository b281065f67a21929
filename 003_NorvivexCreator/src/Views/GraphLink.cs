using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// A wire of the drawing from an output port (FromPort) to an input port (ToPort), with its
    /// colour and its three texts (at the start, the middle and the end). Its netlist entry
    /// joins the two blocks: ":fromID(Bn),toID(Am);" with the 1-based port numbers.
    /// </summary>
    public class GraphLink : GoLabeledLink
    {
        private Color wireColor = Color.Black;
        private Color labelColor = Color.Black;
        private Color labelBgColor = Color.Transparent;
        private GoText startLabel;
        private GoText endLabel;
        private NetworkNode parentESP;

        public GraphLink()
        {
            Style = GoStrokeStyle.RoundedLineWithJumpOvers;
            Pen = new Pen(wireColor);
        }

        /// <summary>A wire joined to a port takes the project's colour for its kind (View > Wire Colors).</summary>
        public override IGoPort FromPort
        {
            get { return base.FromPort; }
            set { base.FromPort = value; TakeProjectWireColor(); }
        }

        public override IGoPort ToPort
        {
            get { return base.ToPort; }
            set { base.ToPort = value; TakeProjectWireColor(); }
        }

        private void TakeProjectWireColor()
        {
            IDEForm form = IDEForm.Instance;
            switch (WireType)
            {
                case WireInfoType.Audio: WireColor = form.AudioWireColor; break;
                case WireInfoType.Network: WireColor = form.NetworkWireColor; break;
                case WireInfoType.Logic: WireColor = form.LogicWireColor; break;
            }
        }

        public NodePort FromNodePort
        {
            get { return FromPort as NodePort; }
            set { FromPort = value; }
        }

        public NodePort ToNodePort
        {
            get { return ToPort as NodePort; }
            set { ToPort = value; }
        }

        public AbstractNode FromAbstractNode
        {
            get { return FromNodePort != null ? FromNodePort.ParentNode : null; }
        }

        public AbstractNode ToAbstractNode
        {
            get { return ToNodePort != null ? ToNodePort.ParentNode : null; }
        }

        public IGoPort Origin
        {
            get { return FromPort; }
        }

        public IGoPort Destination
        {
            get { return ToPort; }
        }

        public AbstractNode OriginNode
        {
            get { return FromAbstractNode; }
        }

        public AbstractNode DestinationNode
        {
            get { return ToAbstractNode; }
        }

        /// <summary>The device whose drawing holds the wire: the one that its drawing set, else that of its blocks.</summary>
        public NetworkNode ParentESP
        {
            get
            {
                if (parentESP != null)
                    return parentESP;
                AbstractNode node = FromAbstractNode ?? ToAbstractNode;
                return node != null ? node.OwnerDSP ?? node as NetworkNode : null;
            }
            set { parentESP = value; }
        }

        /// <summary>Audio, network or logic, from the kind of the ports.</summary>
        public WireInfoType WireType
        {
            get
            {
                NodePort port = FromNodePort ?? ToNodePort;
                if (port == null)
                    return WireInfoType.UNKNOWN;
                if (port.IsLogicPort)
                    return WireInfoType.Logic;
                if (port.PortKind == PortKind.NETWORK || port.PortKind == PortKind.DIGITAL_NETWORK)
                    return WireInfoType.Network;
                return WireInfoType.Audio;
            }
        }

        public Color WireColor
        {
            get { return wireColor; }
            set
            {
                wireColor = value;
                Pen = new Pen(value, Pen != null ? Pen.Width : 1f);
            }
        }

        public string LabelStart
        {
            get { return LabelText(startLabel); }
            set { SetEndLabel(ref startLabel, value); }
        }

        public string LabelMiddle
        {
            get { return LabelText(MidLabel); }
            set { MidLabel = MakeLabel(value); }
        }

        public string LabelEnd
        {
            get { return LabelText(endLabel); }
            set { SetEndLabel(ref endLabel, value); }
        }

        private void SetEndLabel(ref GoText label, string text)
        {
            if (label != null)
                Remove(label);
            label = MakeLabel(text);
            if (label != null)
                Add(label);
            LayoutChildren(null);
        }

        /// <summary>The start and end texts sit at the two ends of the line.</summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            base.LayoutChildren(childchanged);
            GoLink line = RealLink;
            if (line == null || line.PointsCount < 2)
                return;
            if (startLabel != null)
                startLabel.SetSpotLocation(BottomLeft, line.GetPoint(0));
            if (endLabel != null)
                endLabel.SetSpotLocation(BottomRight, line.GetPoint(line.PointsCount - 1));
        }

        public Color LabelColor
        {
            get { return labelColor; }
            set
            {
                labelColor = value;
                RefreshLabelProperty();
            }
        }

        public Color LabelBgColor
        {
            get { return labelBgColor; }
            set
            {
                labelBgColor = value;
                RefreshLabelProperty();
            }
        }

        private static string LabelText(GoObject label)
        {
            GoText text = label as GoText;
            return text != null ? text.Text : string.Empty;
        }

        private GoText MakeLabel(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            GoText label = new GoText();
            label.Text = text;
            label.Selectable = false;
            label.TextColor = labelColor;
            label.BackgroundColor = labelBgColor;
            return label;
        }

        /// <summary>Gives the three texts the link's text colours.</summary>
        public void RefreshLabelProperty()
        {
            foreach (GoText label in new GoObject[] { startLabel, MidLabel, endLabel }.OfType<GoText>())
            {
                label.TextColor = labelColor;
                label.BackgroundColor = labelBgColor;
            }
        }

        /// <summary>Shows or hides the wire with its texts (for example when its blocks are hidden).</summary>
        public void UpdateLinkVisibleState(bool visible)
        {
            Visible = visible;
            Printable = visible;
        }

        /// <summary>Whether the wire is selected in the view that shows it.</summary>
        public bool IsSelectedGraphLink
        {
            get
            {
                GoView view = View;
                return view != null && view.Selection.Contains(this);
            }
        }

        public void SetConnection(NodePort fromPort, NodePort toPort)
        {
            FromPort = fromPort;
            ToPort = toPort;
        }

        /// <summary>Joins the output port to the input port (the older name of SetConnection).</summary>
        public virtual void createConnection(NodePort outputPort, NodePort inputPort)
        {
            SetConnection(outputPort, inputPort);
        }

        /// <summary>
        /// Writes the wire into the older project format (a link element with its layout, the
        /// drawing's flags as "esp", and a from and a to element naming the block by its
        /// reference id, the port index and its side), or reads it back: the ports are bound when
        /// the serializer has resolved their blocks.
        /// </summary>
        public void Serialize(CreatorSerializer serializer)
        {
            XmlTextWriter writer = serializer.Writer as XmlTextWriter;
            if (writer != null)
            {
                writer.WriteStartElement("link");
                serializer.SerializeObject(this);
                writer.WriteAttributeString("esp", XmlConvert.ToString(Document != null ? Document.UserFlags : 0));
                WritePortRef(serializer, writer, "from", FromNodePort);
                WritePortRef(serializer, writer, "to", ToNodePort);
                writer.WriteEndElement();
                return;
            }
            XmlTextReader reader = serializer.Reader as XmlTextReader;
            if (reader == null)
                return;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "from" || reader.Name == "to"))
                {
                    OBJREF objref = serializer.ReadRef();
                    objref["direction"] = reader.Name;
                    objref["index"] = reader.GetAttribute("index");
                    objref["position"] = reader.GetAttribute("position");
                    objref.Solver += BindPort;
                    serializer.ReadRef(objref);
                }
                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "link")
                {
                    return;
                }
            }
        }

        private static void WritePortRef(CreatorSerializer serializer, XmlTextWriter writer, string name, NodePort port)
        {
            if (port == null || port.ParentNode == null)
                return;
            writer.WriteStartElement(name);
            writer.WriteAttributeString("refid", serializer[port.ParentNode].ToString());
            writer.WriteAttributeString("index", XmlConvert.ToString(port.Index));
            writer.WriteAttributeString("position", ToPosition(port.PortAlign).ToString());
            writer.WriteEndElement();
        }

        private static PortPosition ToPosition(PortAlign align)
        {
            switch (align)
            {
                case PortAlign.LEFT: return PortPosition.Left;
                case PortAlign.RIGHT: return PortPosition.Right;
                case PortAlign.TOP: return PortPosition.Top;
                default: return PortPosition.Bottom;
            }
        }

        /// <summary>Binds the end of the wire to the port of the resolved block.</summary>
        private void BindPort(OBJREF refpoint, object val)
        {
            AbstractNode node = val as AbstractNode;
            if (node == null)
                return;
            int index = refpoint["index"] != null ? int.Parse((string)refpoint["index"]) : 0;
            PortPosition position = refpoint["position"] != null
                ? (PortPosition)TypeDescriptor.GetConverter(typeof(PortPosition)).ConvertFromString((string)refpoint["position"])
                : PortPosition.Bottom;
            NodePort port;
            switch (position)
            {
                case PortPosition.Left: port = node.GetLeftPort(index); break;
                case PortPosition.Right: port = node.GetRightPort(index); break;
                case PortPosition.Top: port = node.GetTopPort(index); break;
                default: port = node.GetBottomPort(index); break;
            }
            if ((string)refpoint["direction"] == "from")
                FromPort = port;
            else
                ToPort = port;
        }

        /// <summary>Draws the route again between the ports.</summary>
        public void UpdateRoute()
        {
            RealLink.UpdateRoute();
        }

        /// <summary>A new wire with the settings (style, route, colours, texts) but not the ports of this one.</summary>
        public GraphLink CreateShallowCopy()
        {
            GraphLink copy = new GraphLink();
            copy.Style = Style;
            copy.Orthogonal = Orthogonal;
            copy.wireColor = wireColor;
            copy.Pen = new Pen(wireColor, Pen != null ? Pen.Width : 1f);
            copy.labelColor = labelColor;
            copy.labelBgColor = labelBgColor;
            copy.LabelStart = LabelStart;
            copy.LabelMiddle = LabelMiddle;
            copy.LabelEnd = LabelEnd;
            copy.Visible = Visible;
            copy.Printable = Printable;
            return copy;
        }

        /// <summary>":fromID(Bn),toID(Am);" or empty when an end is missing.</summary>
        public string SerializeNetList()
        {
            NodePort from = FromNodePort;
            NodePort to = ToNodePort;
            if (from == null || to == null || from.ParentNode == null || to.ParentNode == null)
                return string.Empty;
            return ":" + NetListEnd(from, "B") + "," + NetListEnd(to, "A") + ";";
        }

        private static string NetListEnd(NodePort port, string side)
        {
            AbstractNode node = port.IONode ?? port.ParentNode;
            int number = (port.IONode != null ? port.IONode.PinIndex : port.Index) + 1;
            return node.GetNodeNetListID() + "(" + side + number + ")";
        }
    }
}
