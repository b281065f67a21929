/*
 * Offline dialog model for subscribing a device endpoint to a receiving ESP's Dante channels. The
 * constructor builds one DanteSubscriptionInfo per expected channel from the ESP's
 * UsedDanteChannels. It then preselects the channels already subscribed to this endpoint or, when
 * there are none, the first free ones, up to the endpoint's channel count. The SetSubscriptions
 * command writes the selected channel numbers to the endpoint's StoredTxSubscriptions.
 */
using Norvivex.Creator.General.Commands;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.Net.Dante.Viewmodels
{
    public class DanteInfoOfflineViewmodel : General.ViewModels.BaseViewModel
    {
        readonly ESP dspNode;
        readonly DeviceEndpoint endpointNode;

        /// <summary>
        /// Status text for free channels; SetAssignedChannels matches this exact text when choosing
        /// default selections.
        /// </summary>
        private const string UnusedChannelLabel = "Available";

        IList selectedSubscriptions = new List<DanteSubscriptionInfo>();
        public DanteInfoOfflineViewmodel(ESP receiver, DeviceEndpoint ep)
        {
            dspNode = receiver;
            endpointNode = ep;
            // UpdateSubLabels must run first, because SetAssignedChannels iterates the
            // SubscriptionInfo array it creates.
            UpdateSubLabels();
            SetAssignedChannels();
            SetSubscriptions = new RelayCommand(SubscribeEndpointToReceiver);
        }

        public int RxChannelCount
        {
            get
            {
                return dspNode.ExpectedDanteChannels;
            }
        }public int EpChannelCount
        {
            get
            {
                return endpointNode.ChannelCount;
            }
        }

        public string EndpointName
        {
            get
            {
                return endpointNode.LabelString;
            }
        }

        public string EndpointType
        {
            get
            {
                return endpointNode.TitleString;
            }
        }

        public string ReceiverName
        {
            get
            {
                return dspNode.LabelString;
            }
        }

        public string ReceiverType
        {
            get
            {
                return dspNode.TitleString;
            }
        }

		public IList SelectedSubscriptions
        {
            get
            {
                return selectedSubscriptions;
            }
            set
            {
                selectedSubscriptions = value;
                NotifyPropertyChanged("SelectedSubscriptions");
            }
        }

        public RelayCommand SetSubscriptions { get; set; }

        public DanteSubscriptionInfo[] SubscriptionInfo { get; private set; }

        public void SetAssignedChannels()
        {
            List<DanteSubscriptionInfo> retVal = new List<DanteSubscriptionInfo>();

            foreach (DanteSubscriptionInfo subInfo in SubscriptionInfo)
            {

                string subString = subInfo.SubscriptionString;
                // Subscribed rows read "Subscribed to Ch N @ device"; the text after '@' is
                // trimmed of the space before it is compared to the endpoint's label.
                if (subString.Contains("@"))
                {
                    string[] splitString = subString.Split('@');
                    if (splitString.Length == 2 && splitString[1].Trim().Equals(EndpointName))
                    {
                        retVal.Add(subInfo);
                        subInfo.SubscribedToEndpoint = true;
                    }
                }
            }

            // With no existing subscription, free channels are picked in order. Example:
            // EpChannelCount 2 and free channels 1, 3 and 4 select channels 1 and 3.
            if (retVal.Count == 0)
            {
                int count = 0;
                foreach (DanteSubscriptionInfo subInfo in SubscriptionInfo)
                {
                    if (subInfo.SubscriptionString.Equals(UnusedChannelLabel))
                    {
                        retVal.Add(subInfo);
                        count++;
                    }
                    if (count >= EpChannelCount)
                    {
                        break;
                    }
                }
            }

            SelectedSubscriptions = retVal;
        }

        public void SubscribeEndpointToReceiver(object o)
        {
            if (selectedSubscriptions == null)
            {
                return;
            }

            // Example: selected channels 2 and 5 give "2,5,". The order follows
            // SelectedSubscriptions, and an empty selection gives an empty string.
            string allSubString = selectedSubscriptions.OfType<DanteSubscriptionInfo>()
                .Select<DanteSubscriptionInfo, int>(subInfo => subInfo.ChannelIndex)
                .ToList<int>().Aggregate<int, string>(string.Empty, (string current, int t) => current + t.ToString() + ",");

            endpointNode.StoredTxSubscriptions = allSubString;
        }

        private void UpdateSubLabels()
        {
            SubscriptionInfo = new DanteSubscriptionInfo[dspNode.ExpectedDanteChannels];
            //Populate all default values
            for (int i = 0; i < SubscriptionInfo.Length; i++)
            {
                // With no UsedDanteChannels every slot is filled as an unused channel.
                if (dspNode.UsedDanteChannels != null)
                {
                    // Read by channel position, so UsedDanteChannels needs at least
                    // ExpectedDanteChannels entries.
                    ESP.DanteSubInfo subInfo = (dspNode.UsedDanteChannels[i]);
                    bool subscribed = subInfo.ChannelUsed;
                    // TransmitIndex is zero-based: index 0 on a device labelled Tx1 reads
                    // "Subscribed to Ch 1 @ Tx1".
                    string subName = subscribed ? "Subscribed to Ch " + (subInfo.TransmitIndex + 1) + " @ " + subInfo.TxDevice.LabelString : UnusedChannelLabel;
                    string labelString = "Channel " + (i + 1);

                    SubscriptionInfo[i] = new DanteSubscriptionInfo(subName, (i + 1), labelString);
                }
                else
                {
                    SubscriptionInfo[i] = new DanteSubscriptionInfo(UnusedChannelLabel, (i + 1), "Channel " + (i + 1));
                }
            }
        }
    }
}
