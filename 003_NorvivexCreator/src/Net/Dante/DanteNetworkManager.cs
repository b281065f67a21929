using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// Ties the project's endpoint nodes (SmartNode) to the Dante cards found on the network and
    /// sends the routing that the project stores between a DSP and its endpoints. A card is found
    /// in the controller's model by its MAC address; a DSP's card is the one the DSP owns.
    /// </summary>
    public class DanteNetworkManager
    {
        private static readonly DanteNetworkManager _instance = new DanteNetworkManager();

        private readonly Dictionary<SmartNode, ExpansionCard> _associations = new Dictionary<SmartNode, ExpansionCard>();

        public static DanteNetworkManager Instance { get { return _instance; } }

        private static NetworkModel Model
        {
            get { return DanteNetworkController.IsInstanceNull ? null : DanteNetworkController.Instance.Model; }
        }

        private static IEnumerable<ExpansionCard> NetworkCards
        {
            get
            {
                var model = Model;
                return model == null ? Enumerable.Empty<ExpansionCard>() : model.GetNetworkDeviceList().Where(x => x.DanteInfo != null);
            }
        }

        public List<SmartNode> AllSmartNodes
        {
            get { return IDEForm.Instance.GetAbstractNodes<SmartNode>(); }
        }

        #region Associations

        public bool IsAssociated(SmartNode node)
        {
            return node != null && _associations.ContainsKey(node);
        }

        /// <summary>
        /// The card of an endpoint node (its association) or of a DSP (the card it owns).
        /// </summary>
        public ExpansionCard GetDeviceFromNode(AbstractNode node)
        {
            if (node == null)
            {
                return null;
            }
            var smartNode = node as SmartNode;
            ExpansionCard card;
            if (smartNode != null && _associations.TryGetValue(smartNode, out card))
            {
                return card;
            }
            return NetworkCards.FirstOrDefault(x => x.OwnerDsp == node);
        }

        public void CreateAssociation(SmartNode node, ExpansionCard card)
        {
            if (node == null || card == null)
            {
                return;
            }
            foreach (var old in _associations.Where(x => x.Value == card).Select(x => x.Key).ToList())
            {
                _associations.Remove(old);
            }
            _associations[node] = card;
            card.DanteInfo.DeviceInProject = true;
            node.Associate(card.DanteInfo.PrimaryIPAddress);

            var endpoint = GetDeviceEndpointFromSmartNode(node);
            if (endpoint != null)
            {
                SubscribeDeviceToEndpoint(endpoint);
                SubscribeEndpointToDevice(endpoint);
            }
        }

        /// <summary>
        /// Breaks the association after the user agrees.
        /// </summary>
        public void RemoveAssociationWithCancellationCheck(SmartNode node)
        {
            ExpansionCard card;
            if (node == null || !_associations.TryGetValue(node, out card))
            {
                return;
            }
            if (MessageBox.Show("Break the association of \"" + node.LabelString + "\" with Dante device \"" + card.DanteInfo.DeviceName + "\"?",
                    "Dante", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            _associations.Remove(node);
            card.DanteInfo.DeviceInProject = false;
            node.Disassociate();
        }

        /// <summary>
        /// A card left the network: its associations go.
        /// </summary>
        public void DanteNodeRemoved(ExpansionCard card)
        {
            foreach (var node in _associations.Where(x => x.Value == card).Select(x => x.Key).ToList())
            {
                _associations.Remove(node);
            }
        }

        public List<SmartNode> GetUnassociatedSmartNodes(List<SmartNode> nodes)
        {
            return nodes.Where(x => !IsAssociated(x)).ToList();
        }

        /// <summary>
        /// The cards on the network of the given endpoint type number that no node is tied to.
        /// </summary>
        public ExpansionCard[] GetUnassociatedDanteDevices(int typeNumber)
        {
            return NetworkCards
                .Where(x => !_associations.ContainsValue(x) && TypeNumberAttribute.Get(x.DanteInfo.DeviceProductType, -1) == typeNumber)
                .ToArray();
        }

        /// <summary>
        /// The endpoint cards on the network that no node is tied to.
        /// </summary>
        public IEnumerable<ExpansionCard> GetUsableSmartNodeCards()
        {
            return NetworkCards.Where(x => x.isNorvivexEndpoint && !_associations.ContainsValue(x) && x.DanteInfo.PrimaryIPAddress != null).ToList();
        }

        public DeviceEndpoint GetDeviceEndpointFromSmartNode(SmartNode node)
        {
            return node == null ? null : IDEForm.Instance.GetAbstractNodes<DeviceEndpoint>().FirstOrDefault(x => x.SmartNodeEquivalent == node);
        }

        public SmartNode GetMatchingSmartNode(DeviceEndpoint endpoint)
        {
            return endpoint == null ? null : endpoint.SmartNodeEquivalent;
        }

        /// <summary>
        /// The DSP whose design holds the endpoint's device node.
        /// </summary>
        public NetworkNode GetParentDspOfSmartnode(SmartNode node)
        {
            var endpoint = GetDeviceEndpointFromSmartNode(node);
            return endpoint == null ? null : endpoint.OwnerDSP;
        }

        public bool EndpointIsAssociatedWithInferno(SmartNode node)
        {
            var dsp = GetParentDspOfSmartnode(node);
            return dsp != null && dsp.IsInferno();
        }

        /// <summary>
        /// Renames the node's Dante device to the node's label.
        /// </summary>
        public void SubmitNameChange(SmartNode node)
        {
            var card = GetDeviceFromNode(node);
            if (card == null || card.DanteInfo.DeviceName == node.LabelString)
            {
                return;
            }
            DanteListenerThread.RequestRenameDevice(card.DanteInfo.DeviceName + DanteListenerThread.UnitSeparator + node.LabelString);
        }

        #endregion

        #region Routing

        /// <summary>
        /// True when the node's card is known and its receive channels have arrived.
        /// </summary>
        public bool ReadyToSubscribe(NetworkNode node)
        {
            var card = GetDeviceFromNode(node);
            return card != null && card.DanteInfo != null && card.DanteInfo.IsReady;
        }

        /// <summary>
        /// "listener,talker;" for each listener channel (from 1) with a talker channel above 0.
        /// </summary>
        public static string BuildSubscribeList(int[] subscriptions)
        {
            var list = new System.Text.StringBuilder();
            for (int i = 0; i < subscriptions.Length; i++)
            {
                if (subscriptions[i] > 0)
                {
                    list.Append(i + 1).Append(',').Append(subscriptions[i]).Append(';');
                }
            }
            return list.ToString();
        }

        /// <summary>
        /// The DSP's card listens to the endpoint as the endpoint's stored transmit routing says.
        /// </summary>
        public void SubscribeDeviceToEndpoint(DeviceEndpoint endpoint)
        {
            var model = Model;
            var smartNode = GetMatchingSmartNode(endpoint);
            var endpointCard = GetDeviceFromNode(smartNode);
            var dspCard = GetDeviceFromNode(endpoint.OwnerDSP);
            if (model == null || endpointCard == null || dspCard == null)
            {
                return;
            }
            string list = BuildSubscribeList(endpoint.StoredTxSubsList);
            if (list.Length > 0)
            {
                model.ConnectTalkerToListenerBulk(endpointCard.DanteInfo.MacAddress, dspCard.DanteInfo.MacAddress, list);
            }
        }

        /// <summary>
        /// The endpoint's card listens to the DSP as the node's transmit list says.
        /// </summary>
        public void SubscribeEndpointToDevice(DeviceEndpoint endpoint)
        {
            var model = Model;
            var smartNode = GetMatchingSmartNode(endpoint);
            var endpointCard = GetDeviceFromNode(smartNode);
            var dspCard = GetDeviceFromNode(endpoint.OwnerDSP);
            if (model == null || smartNode == null || endpointCard == null || dspCard == null)
            {
                return;
            }
            string list = smartNode.GetTxSubscribeList(endpoint);
            if (!string.IsNullOrEmpty(list))
            {
                model.ConnectTalkerToListenerBulk(dspCard.DanteInfo.MacAddress, endpointCard.DanteInfo.MacAddress, list);
            }
        }

        /// <summary>
        /// Rebuilds the Dante category of the node list: one entry per endpoint on the network
        /// that the project does not hold yet, as the node class and type number its carrier card
        /// is bound to, so it can be dragged into the design. The category opens for the Dante I/O
        /// view (isDanteIO) or when asked to (expand).
        /// </summary>
        public void UpdateSpToolkitWithDante(bool expand, bool isDanteIO)
        {
            if (DanteNetworkController.IsInstanceNull)
            {
                return;
            }

            var category = new TreeNodeInfo { Text = "Dante Devices", StartsExpanded = expand || isDanteIO };
            foreach (DanteDevice device in DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values.OrderBy(x => x.DeviceName))
            {
                string nodeClassName;
                if (!EndpointBindingAttribute.Get(device.DeviceProductType, out nodeClassName))
                {
                    continue;
                }
                category.AddChildInfo(new TreeNodeInfo
                {
                    Text = device.DeviceName,
                    NodeClassName = nodeClassName,
                    TypeNumber = TypeNumberAttribute.Get(device.DeviceProductType, 0),
                    Param = device.DeviceName,
                });
            }

            IDEForm.Instance.NodeListPanel.UpdateInfSpListTreeView(category,
                category.StartsExpanded ? NodeListPanel.TreeExpand.Expand : NodeListPanel.TreeExpand.Collapse);
        }

        /// <summary>
        /// After the project changed: forget the associations and ask the network anew. The
        /// devices already known report their interface again, so they are paired with the
        /// project's nodes (and endpoints associated) anew.
        /// </summary>
        public void RefillDanteQueue()
        {
            _associations.Clear();
            if (DanteNetworkController.IsInstanceNull || !DanteNetworkController.Instance.IsConnected)
            {
                return;
            }
            foreach (var card in NetworkCards)
            {
                card.DanteInfo.DataConMonRequested = false;
            }
            DanteNetworkController.Instance.Discover(true);
            if (Model != null)
            {
                Model.RequestMissingData();
            }
        }

        #endregion
    }
}
