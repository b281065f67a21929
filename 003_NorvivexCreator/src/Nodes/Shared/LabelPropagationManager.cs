using System;
using System.Collections.Generic;
using System.Linq;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// Carries a changed port label of a block inside a processor (ESP) along the block's links,
    /// in the direction that the Tools menu's label propagation sets: to the first block downstream
    /// or upstream, or on through every block whose input and output of a channel share one label
    /// property (a pass-through channel), to all blocks downstream, upstream or both.
    ///
    /// A port's label is its block's label property (LeftPropNamePrefix or RightPropNamePrefix plus
    /// the channel number). The manager keeps the default label of each port, the label that the
    /// port had when the manager first saw it. A linked port takes a propagated label only while it
    /// shows its default label or the label that the changed port had before, so a label that the
    /// user set on a port (while propagation was off too) stays. Ports marked
    /// IsProhibitPropagation neither pass nor take a label.
    /// </summary>
    public class LabelPropagationManager
    {
        /// <summary>The label property names of one port's channel on its block.</summary>
        public class PortPropertyInfo
        {
            public PortPropertyInfo(NodePort port, string peerLeftPropertyName, string peerRightPropertyName, string defaultLabel)
            {
                Port = port;
                PeerLeftPropertyName = peerLeftPropertyName;
                PeerRightPropertyName = peerRightPropertyName;
                DefaultLabel = defaultLabel;
            }

            public NodePort Port { get; private set; }

            /// <summary>The property holding the label of the channel's input (left) port.</summary>
            public string PeerLeftPropertyName { get; private set; }

            /// <summary>The property holding the label of the channel's output (right) port.</summary>
            public string PeerRightPropertyName { get; private set; }

            /// <summary>The label the port showed when the manager first saw it.</summary>
            public string DefaultLabel { get; internal set; }
        }

        private readonly ESP owner;
        private readonly Dictionary<NodePort, PortPropertyInfo> leftPortMap = new Dictionary<NodePort, PortPropertyInfo>();
        private readonly Dictionary<NodePort, PortPropertyInfo> rightPortMap = new Dictionary<NodePort, PortPropertyInfo>();

        public LabelPropagationManager(ESP owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// True while labels are being set by a propagation (or by an undo of a label edit), so
        /// that the label changes this causes do not start another propagation.
        /// </summary>
        public bool IsPropagating { get; set; }

        #region Default label map

        /// <summary>
        /// Takes in the ports that the block has now (a new port's current label is its default)
        /// and forgets the ports that it no longer has (and ports taken off every block).
        /// </summary>
        public void UpdateDefaultLabelMap(AbstractNode node)
        {
            if (node == null)
            {
                return;
            }

            UpdateSide(node, leftPortMap, node.GetLeftPorts(), PortAlign.LEFT);
            UpdateSide(node, rightPortMap, node.GetRightPorts(), PortAlign.RIGHT);
        }

        /// <summary>Makes sure that the map knows the port (and the other ports of its block).</summary>
        public void UpdateDefaultLabelMap(NodePort port)
        {
            if (port == null)
            {
                return;
            }

            UpdateDefaultLabelMap(port.ParentNode);
        }

        private void UpdateSide(AbstractNode node, Dictionary<NodePort, PortPropertyInfo> map, NodePort[] ports, PortAlign align)
        {
            foreach (var gone in map.Keys.Where(p => p.ParentNode == null || (p.ParentNode == node && !ports.Contains(p))).ToList())
            {
                map.Remove(gone);
            }

            foreach (var port in ports)
            {
                string leftName, rightName;
                GetChannelPropertyNames(node, port, out leftName, out rightName);
                string ownName = align == PortAlign.LEFT ? leftName : rightName;
                if (ownName == null || node.GetProperty(ownName) == null)
                {
                    map.Remove(port);
                    continue;
                }

                PortPropertyInfo info;
                string defaultLabel = map.TryGetValue(port, out info) ? info.DefaultLabel : GetPortLabel(node, port);
                map[port] = new PortPropertyInfo(port, leftName, rightName, defaultLabel);
            }
        }

        public PortPropertyInfo GetLeftPortPropertyInfo(NodePort port)
        {
            return GetPortPropertyInfo(leftPortMap, port);
        }

        public PortPropertyInfo GetRightPortPropertyInfo(NodePort port)
        {
            return GetPortPropertyInfo(rightPortMap, port);
        }

        private PortPropertyInfo GetPortPropertyInfo(Dictionary<NodePort, PortPropertyInfo> map, NodePort port)
        {
            if (port == null)
            {
                return null;
            }

            PortPropertyInfo info;
            if (!map.TryGetValue(port, out info))
            {
                UpdateDefaultLabelMap(port.ParentNode);
                map.TryGetValue(port, out info);
            }
            return info;
        }

        /// <summary>
        /// The value written for the block's labelNameList property: the default labels of its
        /// left ports, then of its right ports, separated by '|'. A block whose ports the manager
        /// does not know keeps the property's own value.
        /// </summary>
        public string SerializeDefaultLabel(CreatorProperty property)
        {
            var node = property == null ? null : property.OwnerObject as AbstractNode;
            if (node == null)
            {
                return property == null ? string.Empty : property.GetValueString();
            }

            UpdateDefaultLabelMap(node);
            var labels = node.GetLeftPorts().Where(leftPortMap.ContainsKey).Select(p => leftPortMap[p].DefaultLabel)
                .Concat(node.GetRightPorts().Where(rightPortMap.ContainsKey).Select(p => rightPortMap[p].DefaultLabel))
                .ToList();
            if (labels.Count == 0)
            {
                return property.GetValueString();
            }
            return string.Join("|", labels);
        }

        #endregion

        #region Propagation

        /// <summary>
        /// A property of a block changed. When it is a port label and label propagation is on, the
        /// new label goes to the linked ports in the chosen direction.
        /// </summary>
        public void DoLabelPropagation(CreatorProperty property, object oldValue)
        {
            if (IsPropagating || property == null)
            {
                return;
            }

            var node = property.OwnerObject as AbstractNode;
            if (node == null)
            {
                return;
            }

            bool seen = leftPortMap.Keys.Concat(rightPortMap.Keys).Any(p => p.ParentNode == node);
            UpdateDefaultLabelMap(node);
            var ports = GetPortsOfProperty(node, property.Name);
            if (ports.Count == 0)
            {
                return;
            }

            // A block first seen now showed the old label until this change.
            if (!seen)
            {
                foreach (var port in ports)
                {
                    PortPropertyInfo info;
                    if (leftPortMap.TryGetValue(port, out info) || rightPortMap.TryGetValue(port, out info))
                    {
                        info.DefaultLabel = Convert.ToString(oldValue);
                    }
                }
            }

            bool downstream, upstream, all;
            if (!GetDirection(out downstream, out upstream, out all))
            {
                return;
            }

            string newLabel = property.GetValueString();
            string oldLabel = Convert.ToString(oldValue);
            if (newLabel == oldLabel)
            {
                return;
            }

            Propagate(ports, newLabel, oldLabel, downstream, upstream, all);
        }

        /// <summary>
        /// Label propagation was switched on to all downstream or all upstream signals: every label
        /// that a port of the blocks shows in place of its default goes on along the links.
        /// </summary>
        public void DoMassPropagation(List<AbstractNode> nodes)
        {
            if (nodes == null || IsPropagating)
            {
                return;
            }

            bool downstream, upstream, all;
            if (!GetDirection(out downstream, out upstream, out all))
            {
                return;
            }

            foreach (var node in nodes)
            {
                UpdateDefaultLabelMap(node);
            }

            foreach (var node in nodes)
            {
                var sourcePorts = downstream ? node.GetRightPorts() : node.GetLeftPorts();
                var map = downstream ? rightPortMap : leftPortMap;
                foreach (var port in sourcePorts)
                {
                    PortPropertyInfo info;
                    if (!map.TryGetValue(port, out info))
                    {
                        continue;
                    }

                    string label = GetPortLabel(node, port);
                    if (label == info.DefaultLabel)
                    {
                        continue;
                    }

                    Propagate(new List<NodePort> { port }, label, info.DefaultLabel, downstream, upstream, all);
                }
            }
        }

        private void Propagate(List<NodePort> ports, string newLabel, string oldLabel, bool downstream, bool upstream, bool all)
        {
            var visited = new HashSet<NodePort>(ports);
            IsPropagating = true;
            try
            {
                foreach (var port in ports.Where(p => !p.IsProhibitPropagation))
                {
                    if (downstream && port.PortAlign == PortAlign.RIGHT)
                    {
                        PropagateFrom(port, PortAlign.LEFT, newLabel, oldLabel, all, visited);
                    }
                    if (upstream && port.PortAlign == PortAlign.LEFT)
                    {
                        PropagateFrom(port, PortAlign.RIGHT, newLabel, oldLabel, all, visited);
                    }
                }
            }
            finally
            {
                IsPropagating = false;
            }
        }

        /// <summary>
        /// Gives the label to the ports linked to the port (on their targetAlign side) and, when
        /// all is set, goes on from the ports on the far side of those blocks that show the same
        /// label property.
        /// </summary>
        private void PropagateFrom(NodePort port, PortAlign targetAlign, string newLabel, string oldLabel, bool all, HashSet<NodePort> visited)
        {
            foreach (IGoLink link in port.Links)
            {
                var target = (link.FromPort == port ? link.ToPort : link.FromPort) as NodePort;
                if (target == null || target.PortAlign != targetAlign || target.IsProhibitPropagation || !visited.Add(target))
                {
                    continue;
                }

                var node = target.ParentNode;
                if (node == null)
                {
                    continue;
                }

                UpdateDefaultLabelMap(node);
                var map = targetAlign == PortAlign.LEFT ? leftPortMap : rightPortMap;
                PortPropertyInfo info;
                if (!map.TryGetValue(target, out info))
                {
                    continue;
                }

                string propertyName = targetAlign == PortAlign.LEFT ? info.PeerLeftPropertyName : info.PeerRightPropertyName;
                var property = node.GetProperty(propertyName);
                if (property == null || property.ReadOnly)
                {
                    continue;
                }

                string current = property.GetValueString();
                if (current != oldLabel && current != info.DefaultLabel)
                {
                    continue;
                }

                if (current != newLabel)
                {
                    property.SetValue(newLabel);
                }

                if (!all)
                {
                    continue;
                }

                var farAlign = targetAlign == PortAlign.LEFT ? PortAlign.RIGHT : PortAlign.LEFT;
                foreach (var next in GetPortsOfProperty(node, propertyName).Where(p => p.PortAlign == farAlign && !p.IsProhibitPropagation))
                {
                    if (visited.Add(next))
                    {
                        PropagateFrom(next, targetAlign, newLabel, oldLabel, all, visited);
                    }
                }
            }
        }

        /// <summary>The direction that the Tools menu sets; false when propagation is off.</summary>
        private static bool GetDirection(out bool downstream, out bool upstream, out bool all)
        {
            downstream = upstream = all = false;
            var ide = IDEForm.Instance;
            if (ide == null)
            {
                return false;
            }

            var state = ide.GetCurrentLabelPropagationState();
            if (state == null || !state.PropagationEnable)
            {
                return false;
            }

            switch (state.Direction)
            {
                case IDEForm.CommandType.TOOLS_ALL_DOWNSTREAM_SIGNALS:
                    downstream = all = true;
                    break;
                case IDEForm.CommandType.TOOLS_ALL_UPSTREAM_SIGNALS:
                    upstream = all = true;
                    break;
                case IDEForm.CommandType.TOOLS_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS:
                    downstream = upstream = all = true;
                    break;
                case IDEForm.CommandType.TOOLS_FIRST_DOWNSTREAM_SIGNALS:
                    downstream = true;
                    break;
                case IDEForm.CommandType.TOOLS_FIRST_UPSTREAM_SIGNALS:
                    upstream = true;
                    break;
                default:
                    return false;
            }
            return true;
        }

        #endregion

        #region Port label properties

        /// <summary>The ports of the block (both sides) whose label is the named property.</summary>
        private List<NodePort> GetPortsOfProperty(AbstractNode node, string propertyName)
        {
            var ports = new List<NodePort>();
            foreach (var port in node.GetLeftPorts())
            {
                PortPropertyInfo info;
                if (leftPortMap.TryGetValue(port, out info) && info.PeerLeftPropertyName == propertyName)
                {
                    ports.Add(port);
                }
            }
            foreach (var port in node.GetRightPorts())
            {
                PortPropertyInfo info;
                if (rightPortMap.TryGetValue(port, out info) && info.PeerRightPropertyName == propertyName)
                {
                    ports.Add(port);
                }
            }
            return ports;
        }

        /// <summary>
        /// The label property names of the port's channel: the left port of channel n is labelled
        /// by LeftPropNamePrefix + n, the right port by RightPropNamePrefix + n. The channel inputs
        /// of the mixers with reserved left ports (AMM, AMMGated) start after those ports, as the
        /// blocks lay out their labels.
        /// </summary>
        private static void GetChannelPropertyNames(AbstractNode node, NodePort port, out string leftName, out string rightName)
        {
            leftName = rightName = null;
            int channel = port.Index + 1 - (port.PortAlign == PortAlign.LEFT ? ReservedLeftPorts(node) : 0);
            if (channel < 1)
            {
                return;
            }

            string leftPrefix = node.GetLeftPropNamePrefix();
            string rightPrefix = node.GetRightPropNamePrefix();
            if (!string.IsNullOrEmpty(leftPrefix))
            {
                leftName = leftPrefix + channel;
            }
            if (!string.IsNullOrEmpty(rightPrefix))
            {
                rightName = rightPrefix + channel;
            }
        }

        private static int ReservedLeftPorts(AbstractNode node)
        {
            if (node is AMMGated)
            {
                return AMMGated.ReservedLeftPorts;
            }
            if (node is AMM)
            {
                return AMM.ReservedLeftPorts;
            }
            return 0;
        }

        private static string GetPortLabel(AbstractNode node, NodePort port)
        {
            string leftName, rightName;
            GetChannelPropertyNames(node, port, out leftName, out rightName);
            string name = port.PortAlign == PortAlign.LEFT ? leftName : rightName;
            var property = name == null ? null : node.GetProperty(name);
            if (property != null)
            {
                return property.GetValueString();
            }
            return port.Label != null ? port.Label.Text : string.Empty;
        }

        #endregion
    }
}
