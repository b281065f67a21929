/*
 * Builds the offline view of what one ESP transmits over Dante and which other Dante-equipped ESPs
 * receive it. The constructor first fills one DanteFlowInfo row per expected channel from the
 * node's DAR transmit nodes. It then collects every other ESP with a Dante card and records, for
 * each, a per-channel array of the labels of its receive nodes fed by this ESP. Finally
 * transferColumnData copies those arrays into the rows as columns. It indexes subscriptionInfoList
 * by column, which works because one array is added per espFlowList entry, in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using System.Linq;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.Dante.Viewmodels
{
    public class DanteInfoOfflineTxViewmodel : General.ViewModels.BaseViewModel
    {
        /// <summary>
        /// Status given to every row before the transmit nodes are read; rows no transmit node maps
        /// keep it.
        /// </summary>
        private const string UnusedChannelLabel = "Unused";
        private const string UnmappedChannelLabel = "";

        public DanteInfoOfflineTxViewmodel(ESP receiver)
        {
            dspNode = receiver;
            UpdateTxLabels();

            List<ESP> espNodes = IDEForm.Instance.GetAbstractNodes<ESP>();

            espFlowList = new List<ESP>();
            foreach (ESP node in espNodes)
            {
                // The node itself is excluded; each remaining node becomes one column of the
                // table.
                if(node != dspNode && node.HasDanteDigitalCard())
                {
                    espFlowList.Add(node);
                }
            }

            subscriptionInfoList = new List<DanteSubscriptionInfo[]>();

            foreach (ESP node in espFlowList)
            {
                UpdateRxLabels(node);
            }

            transferColumnData();
        }

        public string ReceiverName { get { return dspNode.LabelString; } }

        public int NumRxColumns()
        {
            if (espFlowList != null)
            {
                return espFlowList.Count();
            }
            return 0;
        }

        private void UpdateTxLabels()
        {
            SubscriptionInfo = new DanteFlowInfo[dspNode.ExpectedDanteChannels];
            //Populate all default values
            for (int i = 0; i < dspNode.ExpectedDanteChannels; i++)
            {
                // Channel numbers are shown 1-based; the label starts as a single space.
                SubscriptionInfo[i] = new DanteFlowInfo(UnusedChannelLabel, (i + 1), " ");
            }

            //Pull Dante transmit info from my node.
            List<DanteTx> txNodes = dspNode.GetAbstractNodes<DanteTx>();
            string cardTypePrefix = "label";
            string status = "Routed";
            string subString = string.Empty;
            int txNum;
            string channelLabel;
            int txChannel;
            foreach (DanteTx tx in txNodes)
            {
                // Only DAR transmit nodes contribute; their label, after SplitFromDAR plus ": ",
                // prefixes each channel label.
                if (!DanteRouteManager.Instance.IsDarTx(tx))
                {
                    continue;
                }
                string name = DanteRouteManager.Instance.SplitFromDAR(tx.LabelString) + ": ";

                for (int i = 0; i < tx.StreamCount; i++)
                {
                    txNum = i + 1;
                    subString = cardTypePrefix + txNum;
                    // Per-stream properties are numbered from 1, so stream 0 reads label1 and
                    // cardPin1.
                    channelLabel = tx.GetProperty(subString).GetValue().ToString();
                    //Find the transmit channel number from the tx node
                    CreatorProperty prop = tx.GetProperty("cardPin" + txNum);
                    if (prop == null)
                    {
                        continue;
                    }
                    // cardPin holds the zero-based card channel and is used directly as the row
                    // index, so it must lie below ExpectedDanteChannels. Example: cardPin1 = 3
                    // fills row 3, shown as channel 4.
                    txChannel = int.Parse(prop.GetValue().ToString());

                    //This populates the transmit channel name
                    SubscriptionInfo[txChannel] = new DanteFlowInfo(status, (txChannel + 1), name + channelLabel);

                    System.Drawing.Color c = tx.DialogDisplayColor;
                    // Converts the GDI color to a WPF color for the cell, keeping the alpha
                    // channel.
                    System.Windows.Media.Color wpfColor = System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
                    SubscriptionInfo[txChannel].CellColor = wpfColor;
                }
            }
        }

        /// <summary>
        /// Builds one column for esp. It is an array indexed by this node's transmit channel,
        /// holding the label of the receive channel that listens to it, or a space where no receive
        /// channel does.
        /// </summary>
        private void UpdateRxLabels(ESP esp)
        {
            DanteSubscriptionInfo[] subscriptions = new DanteSubscriptionInfo[dspNode.ExpectedDanteChannels];
            //Populate all default values
            for (int i = 0; i < dspNode.ExpectedDanteChannels; i++)
            {
                subscriptions[i] = new DanteSubscriptionInfo("", (i + 1), " ");
            }

            List<DanteRx> rxNodes = esp.GetAbstractNodes<DanteRx>();
            string cardTypePrefix = "label";
            string subString = string.Empty;
            int rxNum;
            string labelName;
            string subscriptionString;
            int txChannel;
            int rxChannel;
            foreach (DanteRx rx in rxNodes)
            {
                if (!DanteRouteManager.Instance.IsDarRx(rx))
                {
                    continue;
                }

                string txID = rx.GetPeerNodeId();
                DanteTx tx = DanteRouteManager.Instance.GetTxFromNodeId(txID);
                // Keeps only receive nodes whose peer transmit node belongs to the ESP this view
                // describes.
                if (tx == null || tx.OwnerDSP != dspNode)
                {
                    continue;
                }
                string deviceName = rx.OwnerDSP.LabelString; //ex. rxOmni1

                for (int i = 0; i < rx.StreamCount; i++)
                {
                    rxNum = i + 1;
                    subString = cardTypePrefix + rxNum;

                    //Find the transmit channel number from the tx node
                    CreatorProperty prop = tx.GetProperty("cardPin" + rxNum);
                    if (prop == null)
                    {
                        continue;
                    }
                    txChannel = int.Parse(prop.GetValue().ToString());

                    //Pull channel name
                    subscriptionString = tx.GetProperty(subString).GetValue().ToString();

                    prop = rx.GetProperty("cardPin" + rxNum);
                    if (prop == null)
                    {
                        continue;
                    }
                    rxChannel = int.Parse(prop.GetValue().ToString());
                    labelName = rx.GetProperty(subString).GetValue().ToString();


                    // Example: device rxOmni1, rx cardPin 4 and label Mic give "rxOmni1 [5]: Mic".
                    labelName = deviceName + " [" + (rxChannel + 1) + "]: " + labelName;

                    // Indexed by transmit channel, so the label lands in the row of the channel it
                    // listens to; a later rx on the same channel overwrites an earlier one.
                    subscriptions[txChannel] = new DanteSubscriptionInfo(subscriptionString, (rxNum), labelName);
                }
            }

            subscriptionInfoList.Add(subscriptions);
        }

        /// <summary>
        /// Pivots the per-ESP arrays into the rows: row i, column j receives
        /// subscriptionInfoList[j][i].ChannelLabel.
        /// </summary>
        private void transferColumnData()
        {
            int colNum = NumRxColumns();
            for (int i = 0; i < dspNode.ExpectedDanteChannels; i++)
            {
                // Sizes the row's flow array to the column count; this has to precede the
                // SetFlowString calls, which would otherwise ignore or throw.
                SubscriptionInfo[i].NumDsps = colNum;
                for (int j = 0; j < colNum; j++)
                {
                    string label = subscriptionInfoList[j][i].ChannelLabel;
                    SubscriptionInfo[i].SetFlowString(j, label);
                }
            }
        }
        public DanteFlowInfo[] SubscriptionInfo { get; private set; }
        public List<ESP> espFlowList { get; private set; }
        public ESP dspNode { get; private set; }
        public List<DanteSubscriptionInfo[]> subscriptionInfoList { get; private set; }
    }
}
