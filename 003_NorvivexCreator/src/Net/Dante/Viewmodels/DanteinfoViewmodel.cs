/*
 * Online dialog model for subscribing a receiving Dante device to an endpoint's transmit channels.
 * Rows come from the receiver's SubscriptionName and RxLabels arrays. Preselection favours rows
 * already subscribed to the endpoint, otherwise the first unassigned ones, up to the receiver's rx
 * channel count. The SetSubscriptions command sends, through the controller's model, a bulk
 * connect for newly selected rows and a bulk disconnect for subscribed rows that were deselected.
 * It then queries the receiver's routing.
 */
using Norvivex.Creator.General.Commands;
using Norvivex.Creator.Properties;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.Net.Dante.Viewmodels
{
    public class DanteInfoViewmodel : General.ViewModels.BaseViewModel
    {
        readonly DanteDevice receiverDevice;
        readonly DanteDevice endpointDevice;

        IList selectedSubscriptions = new List<DanteSubscriptionInfo>();
        public DanteInfoViewmodel(DanteDevice rxInfo, DanteDevice epInfo)
        {
            receiverDevice = rxInfo;
            endpointDevice = epInfo;
            // Rows must exist before SetAssignedChannels runs, since it iterates SubscriptionInfo
            // and marks subscribed rows.
            UpdateSubLabels();
            SetSubscriptions = new RelayCommand(SubscribeEndpointToReceiver);
            SetAssignedChannels();
        }

        public string EndpointName {
            get{
                return endpointDevice.DeviceName;
            }
        }

        public string EndpointType
        {
            get
            {
                return endpointDevice.GetCarrierCardString();
            }
        }

        public string ReceiverName {
            get{
                return receiverDevice.DeviceName;
            }
        }

        public string ReceiverType
        {
            get
            {
                return receiverDevice.GetCarrierCardString();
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

        public List<DanteSubscriptionInfo> GetChannelsToUnsubscribe()
        {
            // Rows marked subscribed at load that are no longer selected; Contains compares the
            // row objects themselves, as DanteSubscriptionInfo does not override Equals.
            return SubscriptionInfo.Where(subInfo => subInfo.SubscribedToEndpoint)
                .Where(subInfo => !SelectedSubscriptions.Contains(subInfo))
                .ToList();
        }

        public void SetAssignedChannels()
        {
            List<DanteSubscriptionInfo> retVal = new List<DanteSubscriptionInfo>();

            foreach (DanteSubscriptionInfo subInfo in SubscriptionInfo)
            {
                
                string subString = subInfo.SubscriptionString;
                // Subscription names have the form "txChannel@device"; the part after '@' must
                // equal the endpoint name exactly, without trimming.
                if (subString.Contains("@"))
                {
                    string[] splitString = subString.Split('@');
                    if (splitString.Length == 2 && splitString[1].Equals(EndpointName))
                    {
                        retVal.Add(subInfo);
                        subInfo.SubscribedToEndpoint = true;
                    }
                }
            }
            
            if (retVal.Count == 0)
            {
                int count = 0;
                foreach (DanteSubscriptionInfo subInfo in SubscriptionInfo)
                {
                    // "Unassigned" is the text UpdateSubLabels writes for empty subscription
                    // names.
                    if (subInfo.SubscriptionString.Equals("Unassigned"))
                    {
                        retVal.Add(subInfo);
                        count ++;
                    }
                    if (count >= NumberOfRxChannels)
                    {
                        break;
                    }
                }
            } 
            SelectedSubscriptions =  retVal;
        }

        public int NumberOfRxChannels
        {
            get
            {
                // Caps how many unassigned rows SetAssignedChannels preselects.
                return (receiverDevice != null) ? receiverDevice.NumberOfRxChannels : 0;
            }
        }

        public void SubscribeEndpointToReceiver(object o)
        {
            if(selectedSubscriptions == null)
            {
                return;
            }
            List<int> indexesToSubscribe = new List<int>();
            List<int> currentSubscriptions = new List<int>();
            foreach (object item in SelectedSubscriptions)
            {
                DanteSubscriptionInfo dsub = item as DanteSubscriptionInfo;
                if (dsub != null)
                {
                    // New rows are queued for connecting; already-subscribed rows only record
                    // which endpoint transmit channel they use, so it is not handed out again.
                    if (!dsub.SubscribedToEndpoint)
                    {
                        indexesToSubscribe.Add(dsub.ChannelIndex);
                    }
                    if (dsub.SubscribedToEndpoint)
                    {
                        string subString = dsub.SubscriptionString;
                        if (subString.Contains<char>('@'))
                        {
                            string txName = subString.Split('@')[0];
                            int txIndex = endpointDevice.GetIndexFromTxChannelName(txName);
                            currentSubscriptions.Add(txIndex);
                        }
                    }
                }
            }
            // New receiver channels go in ascending order. Each is paired with the lowest endpoint
            // channel from 1 not yet used, giving "rx,tx" pairs joined by ';'. Example: new rows 3
            // and 1 with endpoint channel 1 in use give "1,2;3,3".
            indexesToSubscribe.Sort();
            string connectString = string.Empty;

            for (int i = 0; i < indexesToSubscribe.Count; i ++)
            {
                int channel = 1;
                while (currentSubscriptions.Contains(channel) ) { channel ++; }
                currentSubscriptions.Add(channel);
                connectString += indexesToSubscribe[i] + "," + channel;
                
                if (i < indexesToSubscribe.Count - 1)
                {
                    connectString += ";";
                }
            }

            // Called even when no row is new, in which case the string is empty.
            DanteNetworkController.Instance.Model.ConnectTalkerToListenerBulk(endpointDevice.MacAddress, receiverDevice.MacAddress, connectString);

            List<DanteSubscriptionInfo> unsubscribeChannel = GetChannelsToUnsubscribe();
            string disconnectString = string.Empty;

            for (int i = 0; i < unsubscribeChannel.Count; i ++)
            {
                // Lists 1-based receiver channel indexes joined by ';', e.g. "2;4".
                disconnectString += unsubscribeChannel[i].ChannelIndex;

                if (i < unsubscribeChannel.Count - 1)
                {
                    disconnectString += ";";
                }
            }

            DanteNetworkController.Instance.Model.DisconnectListenerBulk(receiverDevice.MacAddress, disconnectString);

            // Requested after both the connect and the disconnect calls have been issued.
            DanteNetworkController.Instance.Model.QueryRxRouting(receiverDevice.DeviceName);
        }

        private void UpdateSubLabels()
        {
            // One row per subscription name; RxLabels is read at the same indexes, so it needs at
            // least as many entries.
            SubscriptionInfo = new DanteSubscriptionInfo[receiverDevice.SubscriptionName.Length];
            //Populate all default values
            for (int i = 0; i < receiverDevice.SubscriptionName.Length; i++)
            {
                string subString = receiverDevice.SubscriptionName[i];
                if (string.IsNullOrEmpty(subString))
                {
                    subString = "Unassigned";
                }
                string labelString = receiverDevice.RxLabels[i];

                SubscriptionInfo[i] =  new DanteSubscriptionInfo(subString, (i + 1), labelString);
            }
        }
    }
}
