using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Ports and drawing of a block: the title above the body, the label below it, the ports on
    /// the body's edges (one pitch apart, plus the extra spacing the user gave a port).
    /// </summary>
    public partial class AbstractNode
    {
        /// <summary>Size of a port square.</summary>
        public const int PIN_SIZE = 7;
        /// <summary>Distance between two ports on a side.</summary>
        public const float PORT_PITCH = 16f;
        private const float DefaultBodyWidth = 64f;

        private readonly NodePortCollection leftPorts = new NodePortCollection();
        private readonly NodePortCollection rightPorts = new NodePortCollection();
        private readonly NodePortCollection topPorts = new NodePortCollection();
        private readonly NodePortCollection bottomPorts = new NodePortCollection();
        private readonly Dictionary<PortAlign, int[]> portSpacing = new Dictionary<PortAlign, int[]>();

        #region Parts

        public Body Body { get; protected set; }
        public NodeText Title { get; protected set; }
        public NodeText Label { get; protected set; }
        public NodeText TopStatus { get; protected set; }
        public NodeText BottomStatus { get; protected set; }

        /// <summary>
        /// A device's Dante line under its status line ("Dante" and the domain name), made with the
        /// status line and hidden until the device shows it.
        /// </summary>
        protected NodeText DanteDomainStatus { get; private set; }

        public NodePortCollection LeftPorts
        {
            get { return leftPorts; }
        }

        public NodePortCollection RightPorts
        {
            get { return rightPorts; }
        }

        public NodePortCollection TopPorts
        {
            get { return topPorts; }
        }

        public NodePortCollection BottomPorts
        {
            get { return bottomPorts; }
        }

        /// <summary>Prefix of the properties that hold the labels of the left (input) ports.</summary>
        public string LeftPropNamePrefix { get; protected set; }
        /// <summary>The left ports before the first labelled one (the label properties number from the port after them).</summary>
        protected int LeftPropNamePortOffset { get; set; }
        /// <summary>Prefix of the properties that hold the labels of the right (output) ports.</summary>
        public string RightPropNamePrefix { get; protected set; }

        public string GetLeftPropNamePrefix()
        {
            return LeftPropNamePrefix;
        }

        public string GetRightPropNamePrefix()
        {
            return RightPropNamePrefix;
        }

        public virtual int InputCount
        {
            get { return leftPorts.Count; }
        }

        public virtual int OutputCount
        {
            get { return rightPorts.Count; }
        }

        /// <summary>The number of left ports and of right ports ({left, right}).</summary>
        public int[] PortCount
        {
            get { return new[] { leftPorts.Count, rightPorts.Count }; }
        }

        public NodePort[] Ports
        {
            get { return leftPorts.ToArray().Concat(rightPorts.ToArray()).Concat(topPorts.ToArray()).Concat(bottomPorts.ToArray()).ToArray(); }
        }

        public NodePort[] GetLeftPorts()
        {
            return leftPorts.ToArray();
        }

        public NodePort[] GetRightPorts()
        {
            return rightPorts.ToArray();
        }

        public NodePort[] GetTopPorts()
        {
            return topPorts.ToArray();
        }

        public NodePort[] GetBottomPorts()
        {
            return bottomPorts.ToArray();
        }

        /// <summary>The left port at the index, or null.</summary>
        public NodePort GetLeftPort(int index)
        {
            return leftPorts[index];
        }

        public NodePort GetRightPort(int index)
        {
            return rightPorts[index];
        }

        public NodePort TopPort
        {
            get { return topPorts[0]; }
        }

        public NodePort BottomPort
        {
            get { return bottomPorts[0]; }
        }

        public NodePortCollection GetPorts(PortAlign align)
        {
            switch (align)
            {
                case PortAlign.LEFT: return leftPorts;
                case PortAlign.RIGHT: return rightPorts;
                case PortAlign.TOP: return topPorts;
                case PortAlign.BOTTOM: return bottomPorts;
            }
            return new NodePortCollection();
        }

        public int SearchIndexInLeftPort(GoPort port)
        {
            return IndexOfPort(leftPorts, port);
        }

        public int SearchIndexInRightPort(GoPort port)
        {
            return IndexOfPort(rightPorts, port);
        }

        private static int IndexOfPort(NodePortCollection ports, GoPort port)
        {
            for (int i = 0; i < ports.Count; i++)
            {
                if (ports[i] == port)
                    return i;
            }
            return -1;
        }

        #endregion

        #region Building

        /// <summary>Makes the body, title, label, status lines and ports that the definition describes.</summary>
        protected virtual void InitializeGraphics()
        {
            Body = new Body();
            BodyInfo bodyInfo = NodeInfo.BodyInfo;
            SizeF bodySize = bodyInfo != null && bodyInfo.Size.Width > 0 ? bodyInfo.Size : new SizeF(DefaultBodyWidth, PORT_PITCH * 2);
            Body.Size = bodySize;
            if (bodyInfo != null && bodyInfo.BackColor != Color.Empty)
                Body.Brush = new SolidBrush(bodyInfo.BackColor);
            if (NodeInfo.FrameInfo != null && NodeInfo.FrameInfo.NormalColor != Color.Empty)
                Body.Pen = new Pen(NodeInfo.FrameInfo.NormalColor);
            Add(Body);

            Title = MakeText(NodeInfo.TitleInfo, TitleString);
            Label = MakeText(NodeInfo.LabelInfo, LabelString);
            TopStatus = NodeInfo.TopStatusInfo != null ? MakeText(NodeInfo.TopStatusInfo, NodeInfo.TopStatusInfo.Text) : null;
            BottomStatus = NodeInfo.BottomStatusInfo != null ? MakeText(NodeInfo.BottomStatusInfo, NodeInfo.BottomStatusInfo.Text) : null;
            if (BottomStatus != null)
            {
                DanteDomainStatus = MakeText(NodeInfo.BottomStatusInfo, string.Empty);
                DanteDomainStatus.Visible = false;
            }

            CreatePorts(NodeInfo.LeftPortInfo, leftPorts);
            CreatePorts(NodeInfo.RightPortInfo, rightPorts);
            CreatePorts(NodeInfo.TopPortInfo, topPorts);
            CreatePorts(NodeInfo.BottomPortInfo, bottomPorts);
            InitializePortLabelsFromProperties();

            Body.Height = CalculateBodyHeight();
        }

        private NodeText MakeText(TextBoxInfo info, string text)
        {
            NodeText nodeText = new NodeText(info != null && info.FontSize > 0 ? info.FontSize : 8f);
            nodeText.Text = text ?? string.Empty;
            if (info != null)
            {
                if (info.TextColor != Color.Empty)
                    nodeText.TextColor = info.TextColor;
                if (info.BackColor != Color.Empty)
                    nodeText.BackgroundColor = info.BackColor;
                nodeText.Visible = info.Visible;
            }
            Add(nodeText);
            return nodeText;
        }

        private void CreatePorts(PortInfo info, NodePortCollection ports)
        {
            if (info == null)
                return;
            for (int i = 0; i < info.Count; i++)
            {
                NodePort port = CreatePort(info, i);
                if (port == null)
                    continue;
                AddPort(port, ports);
            }
        }

        /// <summary>Adds the port to the node and to the side's list, and follows its links.</summary>
        protected void AddPort(NodePort port, NodePortCollection ports)
        {
            Add(port);
            if (port.Label != null)
                Add(port.Label);
            ports.Add(port);
            port.OnLinkConnected += OnPortLinkConnected;
            port.OnLinkRemoved += OnPortLinkRemoved;
        }

        /// <summary>Makes the port at index of a side; its label is the definition's label for that index.</summary>
        public virtual NodePort CreatePort(PortInfo info, int index)
        {
            NodePort port = new NodePort(info.Align, info.Kind);
            port.Index = index;
            if (info.LabelList != null && index < info.LabelList.Length)
                port.Label.Text = info.LabelList[index];
            if (info.LabelInfo != null)
            {
                if (info.LabelInfo.FontSize > 0)
                    port.Label.FontSize = info.LabelInfo.FontSize;
                if (info.LabelInfo.TextColor != Color.Empty)
                    port.Label.TextColor = info.LabelInfo.TextColor;
                port.Label.Visible = info.LabelInfo.Visible;
            }
            if (port.IsLogicPort)
                port.Label.TextColor = NodePort.LogicLabelColor;
            return port;
        }

        /// <summary>Takes the port labels from the label properties (LeftPropNamePrefix + number).</summary>
        protected virtual void InitializePortLabelsFromProperties()
        {
            SetPortLabelsFromProperties(leftPorts, LeftPropNamePrefix, LeftPropNamePortOffset);
            SetPortLabelsFromProperties(rightPorts, RightPropNamePrefix, 0);
        }

        private void SetPortLabelsFromProperties(NodePortCollection ports, string prefix, int offset)
        {
            if (string.IsNullOrEmpty(prefix))
                return;
            for (int i = offset; i < ports.Count; i++)
            {
                CreatorProperty prop = GetProperty(prefix + (i - offset + 1));
                if (prop != null && ports[i].Label != null)
                    ports[i].Label.Text = prop.GetValueString();
            }
        }

        /// <summary>A label property changed: its port shows the new text.</summary>
        protected virtual void UpdatePortLabelFromPropertyChange(CreatorProperty property)
        {
            if (property == null)
                return;
            UpdatePortLabel(leftPorts, LeftPropNamePrefix, LeftPropNamePortOffset, property);
            UpdatePortLabel(rightPorts, RightPropNamePrefix, 0, property);
        }

        private static void UpdatePortLabel(NodePortCollection ports, string prefix, int offset, CreatorProperty property)
        {
            if (string.IsNullOrEmpty(prefix) || !property.Name.StartsWith(prefix))
                return;
            int number;
            if (!int.TryParse(property.Name.Substring(prefix.Length), out number))
                return;
            NodePort port = ports[number - 1 + offset];
            if (port != null && port.Label != null)
                port.Label.Text = property.GetValueString();
        }

        protected virtual void UpdateLeftPorts()
        {
            SetPortLabelsFromProperties(leftPorts, LeftPropNamePrefix, LeftPropNamePortOffset);
        }

        protected virtual void UpdateRightPorts()
        {
            SetPortLabelsFromProperties(rightPorts, RightPropNamePrefix, 0);
        }

        public void RemoveTopPort(NodePort port)
        {
            RemovePort(port, topPorts);
        }

        public void RemoveBottomPort(NodePort port)
        {
            RemovePort(port, bottomPorts);
        }

        /// <summary>Takes the port with its label and links off the node and its side's list.</summary>
        protected void RemovePort(NodePort port, NodePortCollection ports)
        {
            if (port == null || !ports.Contains(port))
                return;
            port.ClearLinks();
            port.OnLinkConnected -= OnPortLinkConnected;
            port.OnLinkRemoved -= OnPortLinkRemoved;
            ports.Remove(port);
            if (port.Label != null)
                Remove(port.Label);
            Remove(port);
            NodePort.ReindexPorts(ports);
            LayoutChildren(null);
        }

        /// <summary>Numbers the ports of each side again from 0, in their order.</summary>
        public void ReindexAllPorts()
        {
            NodePort.ReindexPorts(leftPorts);
            NodePort.ReindexPorts(rightPorts);
            NodePort.ReindexPorts(topPorts);
            NodePort.ReindexPorts(bottomPorts);
        }

        /// <summary>Shows or hides the port with its label and its links.</summary>
        protected void ShowHidePort(NodePort port, bool visible)
        {
            if (port == null)
                return;
            port.Visible = visible;
            if (port.Label != null)
                port.Label.Visible = visible;
            foreach (IGoLink link in port.Links)
            {
                if (link.GoObject != null)
                    link.GoObject.Visible = visible;
            }
        }

        /// <summary>Redraws the ports after a property change (mute, polarity, labels).</summary>
        public virtual void UpdatePortShape()
        {
            InitializePortLabelsFromProperties();
            LayoutChildren(null);
            InvalidateViews();
        }

        public void ChangePortMute(PortAlign align, int index, bool mute)
        {
            NodePort port = GetPorts(align)[index];
            if (port != null)
                port.Pen = mute ? new Pen(Color.Red, 2f) : null;
        }

        public void ChangePortPolarity(PortAlign align, int index, bool inverted)
        {
            NodePort port = GetPorts(align)[index];
            if (port == null)
                return;
            port.Brush = inverted ? Brushes.Blue : Brushes.Black;
            if (inverted)
                invertedPorts.Add(port);
            else
                invertedPorts.Remove(port);
        }

        public void ChangePortLinked(PortAlign align, int index, bool linked)
        {
            NodePort port = GetPorts(align)[index];
            if (port != null)
                port.IndicatorActive = linked;
        }

        /// <summary>The label that an audio route linked to the port carries on.</summary>
        public virtual string GetPortLabelForLinkedAudioRoute(NodePort port)
        {
            return port != null && port.Label != null ? port.Label.Text : string.Empty;
        }

        /// <summary>Fits the port's label to its text next to the port.</summary>
        public void SetSuitableLabelBounds(NodePort port, string labelText)
        {
            if (port == null || port.Label == null)
                return;
            port.Label.Text = labelText ?? string.Empty;
            PlacePortLabel(port);
        }

        private void OnPortLinkConnected(object sender, NodePortEventArgs args)
        {
            if (!LockedNodeLinkEvent)
                Port_OnLinkConnected(sender, args);
        }

        private void OnPortLinkRemoved(object sender, NodePortEventArgs args)
        {
            if (!LockedNodeLinkEvent)
                Port_OnLinkRemoved(sender, args);
        }

        /// <summary>A link was drawn to one of the node's ports.</summary>
        protected virtual void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
        }

        /// <summary>A link of one of the node's ports was removed.</summary>
        protected virtual void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
        }

        #endregion

        #region Layout

        /// <summary>Height of the body: enough for the ports of the longer side and their spacing.</summary>
        protected virtual float CalculateBodyHeight()
        {
            float minHeight = NodeInfo != null && NodeInfo.BodyInfo != null && NodeInfo.BodyInfo.Size.Height > 0 ? NodeInfo.BodyInfo.Size.Height : PORT_PITCH;
            int slots = Math.Max(SlotCount(leftPorts, PortAlign.LEFT), SlotCount(rightPorts, PortAlign.RIGHT));
            return Math.Max(minHeight, slots * PORT_PITCH);
        }

        private int SlotCount(NodePortCollection ports, PortAlign align)
        {
            int[] spacing = GetPortSpacingArray(align);
            return ports.Count + (spacing != null ? spacing.Take(ports.Count).Sum() : 0);
        }

        /// <summary>The area of the body along which the ports sit.</summary>
        protected RectangleF GetPortBaseBounds()
        {
            return Body != null ? Body.Bounds : Bounds;
        }

        public PointF BodyLocation
        {
            get { return Body != null ? Body.Position : Position; }
            set
            {
                PointF current = BodyLocation;
                Position = new PointF(Position.X + value.X - current.X, Position.Y + value.Y - current.Y);
            }
        }

        public override void LayoutChildren(GoObject childchanged)
        {
            if (Body == null || Initializing)
                return;
            UpdateBoxObjectsBounds();
            UpdatePortObjectsBounds();
        }

        /// <summary>Places the title above the body, the label below it and the status lines beside them.</summary>
        protected virtual void UpdateBoxObjectsBounds()
        {
            RectangleF body = Body.Bounds;
            float top = body.Top;
            if (TopStatus != null && TopStatus.Visible)
            {
                TopStatus.SetSpotLocation(MiddleBottom, new PointF(body.X + body.Width / 2, top));
                top = TopStatus.Top;
            }
            if (Title != null)
                Title.SetSpotLocation(MiddleBottom, new PointF(body.X + body.Width / 2, top));
            float bottom = body.Bottom;
            if (Label != null)
            {
                Label.SetSpotLocation(MiddleTop, new PointF(body.X + body.Width / 2, bottom));
                bottom = Label.Bottom;
            }
            if (BottomStatus != null)
                BottomStatus.SetSpotLocation(MiddleTop, new PointF(body.X + body.Width / 2, bottom));
            if (DanteDomainStatus != null)
                DanteDomainStatus.SetSpotLocation(MiddleTop, new PointF(body.X + body.Width / 2, BottomStatus.Bottom));
        }

        /// <summary>Places the ports on the body's edges, one pitch apart plus their spacing.</summary>
        protected virtual void UpdatePortObjectsBounds()
        {
            if (skipUpdatePortObjectBounds || ignoreUpdatingPortObjectsBounds)
                return;
            RectangleF body = GetPortBaseBounds();
            PlaceVertical(leftPorts, PortAlign.LEFT, body.Left - PIN_SIZE, body.Top);
            PlaceVertical(rightPorts, PortAlign.RIGHT, body.Right, body.Top);
            PlaceHorizontal(topPorts, PortAlign.TOP, body.Left, body.Top - PIN_SIZE, body.Width);
            PlaceHorizontal(bottomPorts, PortAlign.BOTTOM, body.Left, body.Bottom, body.Width);
        }

        private void PlaceVertical(NodePortCollection ports, PortAlign align, float x, float top)
        {
            int[] spacing = GetPortSpacingArray(align);
            int slot = 0;
            for (int i = 0; i < ports.Count; i++)
            {
                if (spacing != null && i < spacing.Length)
                    slot += spacing[i];
                NodePort port = ports[i];
                port.Position = new PointF(x, top + (slot + i) * PORT_PITCH + (PORT_PITCH - PIN_SIZE) / 2);
                PlacePortLabel(port);
            }
        }

        private void PlaceHorizontal(NodePortCollection ports, PortAlign align, float left, float y, float width)
        {
            if (ports.Count == 0)
                return;
            float step = width / (ports.Count + 1);
            for (int i = 0; i < ports.Count; i++)
            {
                NodePort port = ports[i];
                port.Position = new PointF(left + step * (i + 1) - PIN_SIZE / 2f, y);
                PlacePortLabel(port);
            }
        }

        private static void PlacePortLabel(NodePort port)
        {
            if (port.Label == null)
                return;
            switch (port.PortAlign)
            {
                case PortAlign.LEFT:
                    port.Label.SetSpotLocation(MiddleLeft, new PointF(port.Right + 2, port.Center.Y));
                    break;
                case PortAlign.RIGHT:
                    port.Label.SetSpotLocation(MiddleRight, new PointF(port.Left - 2, port.Center.Y));
                    break;
                case PortAlign.TOP:
                    port.Label.SetSpotLocation(MiddleTop, new PointF(port.Center.X, port.Bottom + 1));
                    break;
                case PortAlign.BOTTOM:
                    port.Label.SetSpotLocation(MiddleBottom, new PointF(port.Center.X, port.Top - 1));
                    break;
            }
        }

        /// <summary>A selected block shows its frame in the definition's selected colour.</summary>
        public override void OnGotSelection(GoSelection sel)
        {
            base.OnGotSelection(sel);
            SetFrameColor(NodeInfo != null && NodeInfo.FrameInfo != null ? NodeInfo.FrameInfo.SelectedColor : Color.Blue);
        }

        public override void OnLostSelection(GoSelection sel)
        {
            base.OnLostSelection(sel);
            SetFrameColor(NodeInfo != null && NodeInfo.FrameInfo != null ? NodeInfo.FrameInfo.NormalColor : Color.Black);
        }

        private void SetFrameColor(Color color)
        {
            if (Body != null && color != Color.Empty)
            {
                // The selection's frame is no change of the drawing: undo does not record it.
                bool skips = Document != null && Document.SkipsUndoManager;
                if (Document != null)
                {
                    Document.SkipsUndoManager = true;
                }
                Body.Pen = new Pen(color);
                if (Document != null)
                {
                    Document.SkipsUndoManager = skips;
                }
            }
        }

        /// <summary>Draws the warning sign at the top right corner of the body (for example a missing calibration).</summary>
        protected void DrawWarningIcon(Graphics g)
        {
            RectangleF body = GetPortBaseBounds();
            int size = (int)Math.Min(16f, body.Height);
            g.DrawIcon(SystemIcons.Warning, new Rectangle((int)(body.Right - size), (int)body.Top, size, size));
        }

        /// <summary>Whether the bodies of the two nodes overlap on the drawing.</summary>
        public bool BodiesIntersect(AbstractNode other)
        {
            return other != null && GetPortBaseBounds().IntersectsWith(other.GetPortBaseBounds());
        }

        /// <summary>The drawing view that shows the block (the view of its document), or null.</summary>
        public new GraphView View
        {
            get { return base.View as GraphView ?? (Document as GraphDoc)?.GraphView; }
        }

        /// <summary>Redraws the node in every view that shows it.</summary>
        public void InvalidateViews()
        {
            GoDocument document = Document;
            if (document != null)
                document.UpdateViews();
        }

        public void SetTitleBackgroundColor(Color color)
        {
            if (Title != null)
                Title.BackgroundColor = color;
        }

        public void SetTitleTextColor(Color color)
        {
            if (Title != null)
                Title.TextColor = color;
        }

        protected void UpdateTitleText()
        {
            if (Title != null)
                Title.Text = TitleString ?? string.Empty;
        }

        protected void UpdateLabelText()
        {
            if (Label != null)
                Label.Text = LabelString ?? string.Empty;
        }

        #endregion

        #region Port spacing

        /// <summary>The extra spacing (in port pitches) before each port of a side, or null.</summary>
        public int[] GetPortSpacingArray(PortAlign align)
        {
            int[] spacing;
            return portSpacing.TryGetValue(align, out spacing) ? spacing : null;
        }

        /// <summary>
        /// Changes the spacing before a port by delta pitches; a spacing never goes below 0. With
        /// allowPinch a negative delta may take the gap back from the port's neighbour.
        /// </summary>
        public virtual bool ModifyPortSpacing(PortAlign portAlign, int portIndex, int delta, bool allowPinch)
        {
            NodePortCollection ports = GetPorts(portAlign);
            if (portIndex < 0 || portIndex >= ports.Count || delta == 0)
                return false;
            int[] spacing = GetPortSpacingArray(portAlign) ?? new int[ports.Count];
            if (spacing.Length < ports.Count)
                Array.Resize(ref spacing, ports.Count);
            int newValue = spacing[portIndex] + delta;
            if (newValue < 0)
            {
                if (!allowPinch || portIndex + 1 >= ports.Count || spacing[portIndex + 1] < -newValue)
                    return false;
                spacing[portIndex + 1] += newValue;
                newValue = 0;
            }
            spacing[portIndex] = newValue;
            portSpacing[portAlign] = spacing;
            UpdateAfterSpacingTransaction();
            return true;
        }

        /// <summary>Reads one side's spacing as the project file writes it ("0,1,0").</summary>
        public void DeserializePortSpacingArray(PortAlign align, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                portSpacing.Remove(align);
                return;
            }
            portSpacing[align] = text.Split(',').Select(x => int.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>Writes the PortSpacing element of the node when a side has spacing.</summary>
        public void SerializePortSpacing(XmlWriter writer)
        {
            if (portSpacing.Count == 0 || portSpacing.Values.All(a => a.All(v => v == 0)))
                return;
            writer.WriteStartElement("PortSpacing");
            WriteSpacing(writer, PortAlign.LEFT, "leftPortSpacingArray");
            WriteSpacing(writer, PortAlign.RIGHT, "rightPortSpacingArray");
            WriteSpacing(writer, PortAlign.TOP, "topPortSpacingArray");
            WriteSpacing(writer, PortAlign.BOTTOM, "bottomPortSpacingArray");
            writer.WriteEndElement();
        }

        private void WriteSpacing(XmlWriter writer, PortAlign align, string name)
        {
            int[] spacing = GetPortSpacingArray(align);
            if (spacing != null && spacing.Any(v => v != 0))
                writer.WriteAttributeString(name, string.Join(",", spacing.Select(v => v.ToString(CultureInfo.InvariantCulture))));
        }

        /// <summary>After the spacing changed: new body height and port places.</summary>
        public void UpdateAfterSpacingTransaction()
        {
            if (Body == null)
                return;
            Body.Height = CalculateBodyHeight();
            LayoutChildren(null);
            InvalidateViews();
        }

        /// <summary>The port gap items of the block's menu in the property panel.</summary>
        public void CreatePortSpacingMenuOptions(System.Windows.Forms.ContextMenu contextMenu)
        {
            contextMenu.MenuItems.Add("-");
            contextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("Add Port Gap", OnMenuSetPortGap));
            contextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("Clear Port Gaps", OnMenuClearPortGap));
        }

        /// <summary>Whether the device of the node lets the user space its ports.</summary>
        public bool OwnerDspAllowsPortSpacingOptions
        {
            get { return leftPorts.Count + rightPorts.Count > 1; }
        }

        #endregion
    }
}
