/*
 * One row of the offline transmit table: a transmit channel's status, 1-based index, label and
 * cell color, plus one flow string per receiving-device column. NumDsps must be set before any
 * flow string is read or written, because its setter allocates the array. FlowString1 to
 * FlowString12 are fixed bindable columns, and each throws when its column lies beyond NumDsps.
 */
using Norvivex.Creator.Nodes;
using System.Windows.Media;

namespace Norvivex.Creator.Net.Dante.Viewmodels
{
    public class DanteFlowInfo
    {

        public DanteFlowInfo(string sub, int index, string label)
        {
            SubscriptionString = sub;
            ChannelIndex = index;
            ChannelLabel = label;
        }

		public string SubscriptionString { get; set; }

        public string FlowString1 { get { return flowString[0]; } }
        public string FlowString2 { get { return flowString[1]; } }
        public string FlowString3 { get { return flowString[2]; } }
        public string FlowString4 { get { return flowString[3]; } }
        public string FlowString5 { get { return flowString[4]; } }
        public string FlowString6 { get { return flowString[5]; } }
        public string FlowString7 { get { return flowString[6]; } }
        public string FlowString8 { get { return flowString[7]; } }
        public string FlowString9 { get { return flowString[8]; } }
        public string FlowString10 { get { return flowString[9]; } }
        public string FlowString11 { get { return flowString[10]; } }
        public string FlowString12 { get { return flowString[11]; } }

        public Color CellColor { get; set; }
        public int ChannelIndex { get; set; }
        public string ChannelLabel { get; set; }
        public bool SubscribedToEndpoint { get; set; }

		public bool IsSubscribed { get; set; }
        int numDsps;

        public int NumDsps
        {
            get
            {
                return numDsps;
            }
            set
            {
                numDsps = value;
                // Allocates a new array, so setting NumDsps again discards every flow string
                // already set.
                flowString = new string[numDsps];
            }
        }

        public override string ToString()
        {
			return SubscriptionString;
		}

        /// <summary>
        /// No bounds check here: an index outside the array throws.
        /// </summary>
        public string FlowString(int i)
        {
            return flowString[i];
        }
        public void SetFlowString(int i, string label)
        {
            // Indexes at or past the array length are ignored; negative indexes still throw on the
            // assignment below.
            if (flowString.Length <= i)
            {
                return;
            }
            flowString[i] = label;
        }

        string[] flowString ;

    }
}
