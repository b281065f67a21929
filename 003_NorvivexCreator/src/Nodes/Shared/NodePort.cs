using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Northwoods.Go;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// A pin of a block on one of its four sides. Audio ports link an output (right) to an input
    /// (left); logic ports carry control; network ports join devices. A port of a device stands
    /// for one of its I/O nodes (IONode).
    /// </summary>
    public class NodePort : GoPort
    {
        /// <summary>Colour of the labels of logic ports.</summary>
        public static readonly Color LogicLabelColor = Color.DarkOrange;

        private bool indicatorActive;
        private bool mute;
        private bool selectedInput;

        /// <summary>A link arrived at the port (the port is its ToPort).</summary>
        public event NodePortEventHandler SourceLinkAdded;
        public event NodePortEventHandler SourceLinkRemoved;
        /// <summary>A link to or from the port was connected.</summary>
        public event NodePortEventHandler OnLinkConnected;
        /// <summary>A link to or from the port was removed.</summary>
        public event NodePortEventHandler OnLinkRemoved;

        public NodePort()
            : this(PortAlign.UNKNOWN, PortKind.UNKNOWN)
        {
        }

        public NodePort(PortAlign portAlign, PortKind portKind)
        {
            PortAlign = portAlign;
            PortKind = portKind;
            Size = new SizeF(AbstractNode.PIN_SIZE, AbstractNode.PIN_SIZE);
            Brush = Brushes.Black;
            Pen = null;
            Style = GoPortStyle.Rectangle;
            // Audio flows from right ports to left ports; top and bottom ports go both ways.
            IsValidFrom = portAlign != PortAlign.LEFT;
            IsValidTo = portAlign != PortAlign.RIGHT;
            Label = new NodePortLabel();
        }

        public PortAlign PortAlign { get; set; }
        public PortKind PortKind { get; set; }
        /// <summary>Position of the port on its side, from 0.</summary>
        public int Index { get; set; }
        /// <summary>The I/O node that the port of a device stands for, or null.</summary>
        public IONode IONode { get; set; }
        public NodePortLabel Label { get; set; }

        /// <summary>Whether the port takes one link only (a new link replaces the old one).</summary>
        public bool IsValidSingleLink { get; set; }

        /// <summary>Whether labels must not propagate over the links of this port.</summary>
        public bool IsProhibitPropagation { get; set; }

        /// <summary>The tooltip of the port: that of its label.</summary>
        public string TooltipText
        {
            get { return Label != null ? Label.tooltipText : string.Empty; }
            set
            {
                if (Label != null)
                    Label.tooltipText = value ?? string.Empty;
            }
        }

        /// <summary>Whether the channel of the port is muted (drawn with a red frame).</summary>
        public bool Mute
        {
            get { return mute; }
            set
            {
                mute = value;
                UpdatePortShape();
            }
        }

        /// <summary>Whether this input is the one that its selector block has selected.</summary>
        public bool SelectedInput
        {
            get { return selectedInput; }
            set
            {
                selectedInput = value;
                UpdatePortShape();
            }
        }

        /// <summary>Draws the port for its state (mute, selection, no label propagation).</summary>
        public void UpdatePortShape()
        {
            Pen = mute ? new Pen(Color.Red, 2f) : IsProhibitPropagation ? new Pen(Color.Gray, 1f) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot } : null;
            if (!indicatorActive)
                Brush = selectedInput ? Brushes.Blue : Brushes.Black;
        }

        public override string GetToolTip(GoView view)
        {
            string tooltip = TooltipText;
            return string.IsNullOrEmpty(tooltip) ? (Label != null ? Label.Text : null) : tooltip;
        }

        public bool IsLogicPort
        {
            get { return PortKind == PortKind.LogicIn || PortKind == PortKind.LogicOut; }
        }

        /// <summary>The block that the port belongs to.</summary>
        public new AbstractNode ParentNode
        {
            get { return Parent as AbstractNode ?? base.ParentNode as AbstractNode; }
        }

        public AbstractNode GetParentNode()
        {
            return ParentNode;
        }

        public static AbstractNode GetParentNode(IGoPort port)
        {
            NodePort nodePort = port as NodePort;
            return nodePort != null ? nodePort.ParentNode : null;
        }

        private bool linked;

        /// <summary>Whether the port has links or is shown as linked (a stream's output follows its input); shown by the marking colour.</summary>
        public bool Linked
        {
            get { return linked || LinksCount > 0; }
            set
            {
                linked = value;
                IndicatorActive = value;
            }
        }

        /// <summary>Marks the port (for example a live signal); the port is drawn in the marking colour.</summary>
        public bool IndicatorActive
        {
            get { return indicatorActive; }
            set
            {
                if (indicatorActive == value)
                    return;
                indicatorActive = value;
                Brush = value ? Brushes.LimeGreen : Brushes.Black;
            }
        }

        /// <summary>Removes every link of the port from its document.</summary>
        public void ClearLinks()
        {
            foreach (IGoLink link in Links.ToArray())
            {
                GoObject obj = link.GoObject;
                if (obj != null)
                    obj.Remove();
                RemoveLink(link);
            }
        }

        /// <summary>Asks the port's block before a new link is drawn to or from the port; it may cancel.</summary>
        public event NodePortEventHandler BeforeAddLink;

        /// <summary>A link is valid when both ports allow it, the wire rule (TempLink.CheckForValidLink) takes it and neither block cancels it.</summary>
        public override bool IsValidLink(IGoPort toPort)
        {
            if (!base.IsValidLink(toPort) || !AllowsNewLink())
                return false;
            NodePort to = toPort as NodePort;
            return to == null || TempLink.CheckForValidLink(this, to) && to.AllowsNewLink();
        }

        private bool AllowsNewLink()
        {
            NodePortEventArgs args = new NodePortEventArgs(this);
            BeforeAddLink?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>A port that takes one link only drops its other links when it gets a new one.</summary>
        private void DropOtherLinks(IGoLink link)
        {
            if (!IsValidSingleLink)
                return;
            foreach (IGoLink old in Links.ToArray())
            {
                if (old != link && old.GoObject != null)
                    old.GoObject.Remove();
            }
        }

        // The linking tool's temporary link (a plain GoLink) is no wire of the design: it drops no
        // other link and the blocks do not hear of it.
        public override void AddDestinationLink(IGoLink link)
        {
            base.AddDestinationLink(link);
            if (!(link is GraphLink))
            {
                return;
            }
            DropOtherLinks(link);
            OnLinkConnected?.Invoke(this, new NodePortEventArgs(this, link as GraphLink));
        }

        public override void AddSourceLink(IGoLink link)
        {
            base.AddSourceLink(link);
            if (!(link is GraphLink))
            {
                return;
            }
            DropOtherLinks(link);
            NodePortEventArgs args = new NodePortEventArgs(this, link as GraphLink);
            SourceLinkAdded?.Invoke(this, args);
            OnLinkConnected?.Invoke(this, args);
        }

        public override void RemoveLink(IGoLink link)
        {
            bool wasSource = SourceLinks.Contains(link);
            bool wasLinked = wasSource || DestinationLinks.Contains(link);
            base.RemoveLink(link);
            if (!(link is GraphLink))
            {
                return;
            }
            NodePortEventArgs args = new NodePortEventArgs(this, link as GraphLink);
            if (wasSource)
                SourceLinkRemoved?.Invoke(this, args);
            if (wasLinked)
                OnLinkRemoved?.Invoke(this, args);
        }

        /// <summary>Numbers the ports in their order, from start; gives the index after the last one.</summary>
        public static int ReindexPorts(IEnumerable<NodePort> ports, int start = 0, bool renameLabels = false)
        {
            int index = start;
            foreach (NodePort port in ports)
            {
                port.Index = index++;
                if (renameLabels && port.Label != null)
                    port.Label.Text = index.ToString();
            }
            return index;
        }

        public static int ReindexPorts(NodePortCollection ports, int start = 0, bool renameLabels = false)
        {
            return ReindexPorts(ports.Cast<NodePort>(), start, renameLabels);
        }

        public override string ToString()
        {
            return PortAlign + " " + Index + (Label != null ? " " + Label.Text : string.Empty);
        }
    }
}
