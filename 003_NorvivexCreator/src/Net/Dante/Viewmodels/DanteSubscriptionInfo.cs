/*
 * One receive channel row for the subscription dialogs, holding status text, a 1-based channel
 * index and a label, plus a flag marking rows already subscribed to the shown endpoint; ToString
 * returns the status text.
 */
namespace Norvivex.Creator.Net.Dante.Viewmodels
{
    public class DanteSubscriptionInfo
    {

        public DanteSubscriptionInfo(string sub, int index, string label)
        {
            SubscriptionString = sub;
            ChannelIndex = index;
            ChannelLabel = label;
        }

        public string SubscriptionString { get; set; }
        public int ChannelIndex { get; set; }
        public string ChannelLabel { get; set; }
        public bool SubscribedToEndpoint { get; set; }
        public bool IsSubscribed { get; set; }

        public override string ToString()
        {
            return SubscriptionString;
        }
    }
}
