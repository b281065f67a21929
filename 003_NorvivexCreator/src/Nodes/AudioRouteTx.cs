using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The sending end of an audio route: its outputs (right ports) carry the audio wired to
    /// the inputs of its peer AudioRouteRx. The Tx stores the NodeID of its Rx in the property
    /// peerNodeID, by which the AudioRouteManager pairs them again when a design is read.
    /// </summary>
    public class AudioRouteTx : SPModuleNode
    {
        public const string PROP_PEER_NODE_ID = "peerNodeID";

        private int channelCount = 1;

        public AudioRouteTx() : base() { }

        public AudioRouteRx PeerRx { get; private set; }

        public void SetPeerRx(AudioRouteRx rx)
        {
            PeerRx = rx;
            CreatorProperty prop = GetProperty(PROP_PEER_NODE_ID);
            if (rx != null && prop != null && prop.GetValueString() != rx.NodeID)
                prop.SetValue(rx.NodeID);
        }

        public int GetChannelCount()
        {
            return channelCount;
        }

        public void SetChannelCount(int value)
        {
            SetChannelCount(value, "Ch ");
        }

        /// <summary>Makes the block carry value channels; new outputs are labelled prefix + number.</summary>
        public void SetChannelCount(int value, string defaultLabelPrefix)
        {
            channelCount = AudioRoutePorts.SetCount(this, RightPorts, NodeInfo != null ? NodeInfo.RightPortInfo : null, value, defaultLabelPrefix);
            UpdateBoxObjectsBounds();
        }

        public void UpdatePortLabelText(int index, string text)
        {
            AudioRoutePorts.SetLabelText(this, RightPorts, index, text);
        }

        /// <summary>A mono route shows its block label on its one port.</summary>
        public void TransferBlockLabelToPortLabel()
        {
            if (channelCount == 1 && RightPorts.Count > 0)
                AudioRoutePorts.SetLabelText(this, RightPorts, 0, LabelString);
        }
    }
}
