using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The receiving end of an audio route: the audio wired to its inputs (left ports) comes out
    /// of every paired AudioRouteTx (its peers) elsewhere on the DSP's drawing, without a wire
    /// across the drawing. The AudioRouteManager of the DSP pairs the blocks and keeps their
    /// port labels; this block keeps its channel count, its ports and their labels.
    /// </summary>
    public class AudioRouteRx : SPModuleNode
    {
        private readonly List<AudioRouteTx> peerTxes = new List<AudioRouteTx>();
        private int channelCount = 1;

        public AudioRouteRx() : base() { }

        /// <summary>Whether a Tx was ever paired with this block (a route read from a file may have lost its Tx).</summary>
        public bool HasBeenPaired { get; private set; }

        #region Peers

        public AudioRouteTx[] GetPeerTxes()
        {
            return peerTxes.ToArray();
        }

        public void AddTx(AudioRouteTx tx)
        {
            if (tx == null)
                return;
            if (!peerTxes.Contains(tx))
                peerTxes.Add(tx);
            HasBeenPaired = true;
        }

        public void RemovePeerTx(AudioRouteTx tx)
        {
            peerTxes.Remove(tx);
        }

        public int GetNumPeers()
        {
            return peerTxes.Count;
        }

        public bool HasPeerTxes()
        {
            return peerTxes.Count > 0;
        }

        #endregion

        #region Channels

        public int GetChannelCount()
        {
            return channelCount;
        }

        public void SetChannelCount(int value)
        {
            SetChannelCount(value, "Ch ");
        }

        /// <summary>
        /// Makes the block carry value channels: inputs are added or removed and new ones are
        /// labelled prefix + number ("Ch 3").
        /// </summary>
        public void SetChannelCount(int value, string defaultLabelPrefix)
        {
            channelCount = AudioRoutePorts.SetCount(this, LeftPorts, NodeInfo != null ? NodeInfo.LeftPortInfo : null, value, defaultLabelPrefix);
            UpdateBoxObjectsBounds();
        }

        public void BumpChannelCount(int value)
        {
            BumpChannelCount(value, "Ch ");
        }

        public void BumpChannelCount(int value, string defaultLabelPrefix)
        {
            SetChannelCount(value, defaultLabelPrefix);
            foreach (AudioRouteTx tx in peerTxes)
                tx.SetChannelCount(value, defaultLabelPrefix);
        }

        public void ReduceChannelCount(int value)
        {
            ReduceChannelCount(value, "Ch ");
        }

        public void ReduceChannelCount(int value, string defaultLabelPrefix)
        {
            SetChannelCount(value, defaultLabelPrefix);
            foreach (AudioRouteTx tx in peerTxes)
                tx.SetChannelCount(value, defaultLabelPrefix);
        }

        public bool PortIsLinked(int index)
        {
            NodePort port = index >= 0 && index < LeftPorts.Count ? LeftPorts[index] : null;
            return port != null && port.Linked;
        }

        /// <summary>Whether the route carries a GPRC background music input (its labels start with "BGM").</summary>
        public bool ContainsBgmPort()
        {
            return GetLeftPorts().Any(port => port.Label != null && port.Label.Text != null && port.Label.Text.StartsWith(GPRC.LBL_BGM_INPUT));
        }

        #endregion

        #region Labels

        public void UpdatePortLabelText(int index, string text)
        {
            AudioRoutePorts.SetLabelText(this, LeftPorts, index, text);
            foreach (AudioRouteTx tx in peerTxes)
                tx.UpdatePortLabelText(index, text);
        }

        public void SetPortLabelTextColor(int index, Color color)
        {
            if (index >= 0 && index < LeftPorts.Count && LeftPorts[index].Label != null)
                LeftPorts[index].Label.TextColor = color;
        }

        /// <summary>A mono route shows its block label on its one port.</summary>
        public void TransferBlockLabelToPortLabel()
        {
            if (channelCount == 1 && LeftPorts.Count > 0)
                AudioRoutePorts.SetLabelText(this, LeftPorts, 0, LabelString);
        }

        #endregion

        public void Dump()
        {
            Console.WriteLine("AudioRouteRx [" + NodeID + "] \"" + LabelString + "\" channels " + channelCount + ", peers " + peerTxes.Count);
            foreach (AudioRouteTx tx in peerTxes)
                Console.WriteLine("    AudioRouteTx [" + tx.NodeID + "] \"" + tx.LabelString + "\" channels " + tx.GetChannelCount());
        }
    }

    /// <summary>The port work that both ends of an audio route share.</summary>
    internal static class AudioRoutePorts
    {
        /// <summary>
        /// Adds ports (from info) or removes the last ones until there are count ports (at least
        /// one); returns the count. New ports are labelled prefix + number.
        /// </summary>
        public static int SetCount(AbstractNode node, NodePortCollection ports, PortInfo info, int count, string prefix)
        {
            count = Math.Max(1, count);
            if (info != null)
                info.Count = count;
            while (ports.Count > count)
            {
                NodePort port = ports[ports.Count - 1];
                if (port.Label != null)
                    node.Remove(port.Label);
                port.ClearLinks();
                node.Remove(port);
                ports.RemoveAt(ports.Count - 1);
            }
            while (info != null && ports.Count < count)
            {
                int index = ports.Count;
                NodePort port = node.CreatePort(info, index);
                if (port == null)
                    break;
                ports.Add(port);
                node.Add(port);
                if (port.Label == null)
                    port.Label = new NodePortLabel { Visible = true };
                port.Label.Text = (prefix ?? string.Empty) + (index + 1);
                node.Add(port.Label);
            }
            return count;
        }

        public static void SetLabelText(AbstractNode node, NodePortCollection ports, int index, string text)
        {
            if (index < 0 || index >= ports.Count)
                return;
            NodePort port = ports[index];
            if (port.Label == null)
            {
                port.Label = new NodePortLabel { Visible = true };
                node.Add(port.Label);
            }
            port.Label.Text = text ?? string.Empty;
        }
    }
}
