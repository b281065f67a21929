/*
 * Models an analog input stream whose channels map onto four-pin slots of the owning DSP's IO
 * cards. The netlist header takes its channel counts from the first slot whose type starts with
 * "ANALOG". Property serialization turns a numbered property name into a pin, then into a "SLOT
 * n>channel>index" address chosen by the IO card type, and adds "=value" when a value is given.
 * Whole-node serialization writes level, mute and status for each pin, and the node form is opened
 * only through an ESP owner.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using Norvivex.Creator.General;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Views;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Nodes
{
    public class InputStream : ListenerStream
    {
        #region Public Constructors

        /// <summary>
        /// The pin count comes from the left-side pins of an ANALOG12_8 card, and card properties
        /// and commons are left off both the netlist and the form.
        /// </summary>
        public InputStream()
        {
            streamCount = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.LEFT, IOCardType.ANALOG12_8);
            IncludeCardPropertiesInNetList = false;
            IncludeCardPropertiesOnForm = false;
            IncludeCardCommonsInNetList = false;
            IncludeCardCommonsOnForm = false;
            RightPropNamePrefix = DigitalStream.PROP_CHANNEL_LABEL;
        }

        #endregion

        #region Public Methods

        protected override void CreateMatchingProperties(int oldChannelCount, int newChannelCount)
        {
            CreateMatchingProperties(oldChannelCount, newChannelCount, GetGenericPropertyNames());
        }

        /// <summary>
        /// CreateMatchingProperties uses these names when it adds properties for new channels.
        /// </summary>
        public override string[] GetGenericPropertyNames()
        {
            string[] names = { "nodeID", "gain", "level", "mute", "phantomPwr", PropTriggerLabel, "cardPin" };
            return names;
        }

        /// <summary>
        /// Always returns null. When the owner is an ESP, the ESP shows its composite input form
        /// instead.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            // W-8774, if ESP, always invoke through ESP to provide displayResult to user 
            ESP esp = OwnerDSP as ESP;
            if (esp != null)
            {
                esp.ShowCompositeInputForm(this);
            }

            return null;
        }

        #endregion
        #region NetList Serialization

        #region Public Methods

        /// <summary>
        /// Example: slot type "ANALOG12_8" becomes "12,8", then a comma and the header properties
        /// follow. With no analog slot, the header starts with the comma.
        /// </summary>
        public override string SerializeNetListHeader(CreatorPropertyCollection properties)
        {
            string netListHeader = "";
            int slotCount = OwnerDSP.IO_SLOT_COUNT;
            for(int i = 0; i < slotCount; ++i)
            {
                string inputSlotType = OwnerDSP["slot" + (i+1)].ToString();
                
                if (inputSlotType.StartsWith("ANALOG"))
                {
                    inputSlotType = inputSlotType.Replace("ANALOG", "");
                    netListHeader = inputSlotType.Replace("_", ",");
                    break;
                }
            }

            netListHeader += ",";
            netListHeader += SerializeNetListHeaderProperties(properties);
            return netListHeader;
        }

        public override string SerializeNetList(CreatorProperty property, Object val)
        {
            if (property == null)
            {
                return "";
            }

            // A property with neither netlist index has no address, so nothing is written.
            if(property.NetListIndex1 == null && property.NetListIndex2 == null) {
                return "";
            }

            // deserialize index (pin result):
            int index = 0;
            // The channel number is taken from the name suffix: "level5" gives 5.
            if (Regex.IsMatch(property.Name, @"^" + DigitalStream.PROP_LEVEL + "[0-9]*$"))
            {
                index = index + int.Parse(property.Name.Replace(DigitalStream.PROP_LEVEL, ""));
            }
            else if (Regex.IsMatch(property.Name, @"^" + DigitalStream.PROP_MUTE + "[0-9]*$"))
            {
                index = index + int.Parse(property.Name.Replace(DigitalStream.PROP_MUTE, ""));
            }
            else if (Regex.IsMatch(property.Name, @"^" + "phantomPwr" + "[0-9]*$"))
            {
                index = index + int.Parse(property.Name.Replace("phantomPwr", ""));
            }
            else if (Regex.IsMatch(property.Name, @"^" + "gain" + "[0-9]*$"))
            {
                index = index + int.Parse(property.Name.Replace("gain", ""));
            }

            // GetPinFromPortIndex takes a 0-based index, so the value is shifted down and back up
            // to keep the pin 1-based.
            index = GetPinFromPortIndex(index-1)+1;
            
            // Each slot holds four channels. For pin 6, lowerIndex = 5/4 = 1 and channelIndex = 6
            // − 4 = 2.
            int lowerIndex = (index - 1) / 4;
            int channelIndex = index - lowerIndex * 4;

            string nodeIndex = "";
            int plusOne = 0;

            // W-2056: now have to figure out where the default ListenerStream lives 

            switch (IoCardType)
            {
                // Fixed offset of 2: pin 6 gives "SLOT4>2>" followed by NetListIndex2.
                case IOCardType.ANALOG12_8:
                    plusOne = 2;
                    nodeIndex = "SLOT" + (plusOne + lowerIndex + 1) + ">" + channelIndex + ">" + property.NetListIndex2;
                    break;
                case IOCardType.ANALOG12_4:
                    // The offset of 1 applies only from the second group of four: pin 3 gives
                    // SLOT1 and pin 6 gives SLOT3.
                    if (lowerIndex > 0) plusOne = 1;
                    nodeIndex = "SLOT" + (plusOne + lowerIndex + 1) + ">" + channelIndex + ">" + property.NetListIndex2;
                    break;
                case IOCardType.ANALOG16_0:
                    nodeIndex = "SLOT" + (lowerIndex + 1) + ">" + channelIndex + ">" + property.NetListIndex2;
                    break;

                case IOCardType.ANALOG4_12:
                    nodeIndex = "SLOT" + (lowerIndex + 1) + ">" + channelIndex + ">" + property.NetListIndex2;
                    break;
                case IOCardType.ANALOG8_8:
                    // Slots advance by two per group of four: pin 6 gives SLOT3.
                    nodeIndex = "SLOT" + ((lowerIndex * 2) + 1) + ">" + channelIndex + ">" + property.NetListIndex2;
                    break;
                case IOCardType.ANALOG4_4:
                    plusOne = 2;
                    nodeIndex = "SLOT" + (plusOne + lowerIndex + 1) + ">" + channelIndex + ">" + property.NetListIndex2;
                    break;

                // Other card types leave the address empty, so a given value produces only
                // "=value".
                default:
                    break;
            }

            if (val != null)
            {
                // Redline gain values use Input's own serializer, and all other values use the
                // generic property serializer.
                if (val is Input.RedlineGainType)
                {
                    nodeIndex += "=" + Input.SerializeRedlineGainTypeToNetListString((Input.RedlineGainType)val);
                }
                else
                {
                    nodeIndex += "=" + SerializePropertyValueToNetList(property, val);
                }
            }

            return nodeIndex;

        }

        /// <summary>
        /// Output per pin is ":{" followed by level, mute and status, each with a trailing comma;
        /// two pins give ":{a,b,c,:{d,e,f,".
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // serialize patch panel as action block
            int pinCount = RightPorts.Count;
            // W-3384
            string actions = "";
            // The pin count is RightPorts.Count, so every right port adds one group.
            for (int i = 1; i <= pinCount; i++) //increments pin number rather than ports in stereo/surround
            {
                actions += (":{");
                // gain
                actions = actions + (SerializePropertyValueToNetList(FindProperty(properties, DigitalStream.PROP_LEVEL + i)) + ",");
                // mute   
                actions = actions + (SerializePropertyValueToNetList(FindProperty(properties, DigitalStream.PROP_MUTE + i)) + ",");
                // status
                actions = actions + (SerializePropertyValueToNetList(FindProperty(properties, PROP_STATUS + i)) + ",");
            }
            return actions;
        }

        //Code related to Redline Gain Switchable on ListenerInput
        protected override bool usePinIndexInSerialize()
        {
            return true;
        }

        public override string CreateTitleText()
        {
            return "Analog In 1";
        }

        /// <summary>
        /// Writes left-port labels, right-port labels and then the trigger-label values to the
        /// console. When there are no right ports it returns early, so the label values are printed
        /// only when right ports exist.
        /// </summary>
        public void DumpPortLabels()
        {
            NodePort[] leftPorts = GetLeftPorts();
            if (leftPorts != null && leftPorts.Length > 0)
            {
                Console.WriteLine("Left Ports for " + this.LabelString);
                foreach (var port in leftPorts)
                {
                    Console.WriteLine(port.Label.Text);
                }

            }

            NodePort[] rightPorts = GetRightPorts();
            if (rightPorts == null || rightPorts.Length == 0)
            {
                return;
            }

            Console.WriteLine("Right Ports for " + this.LabelString);
            foreach (var port in rightPorts)
            {
                Console.WriteLine(port.Label.Text);
            }

            Console.WriteLine("Label Properties for " + this.LabelString);

            // The label property names are 1-based, from PropTriggerLabel + "1" to
            // PropTriggerLabel + StreamCount; a missing property prints an empty value.
            for (int i = 0; i < StreamCount; i++)
            {
                string streamName = PropTriggerLabel + (i + 1);
                CreatorProperty streamIt = GetProperty(streamName);
                string streamVal = string.Empty;
                if (streamIt != null)
                {
                    streamVal = streamIt.GetValue().ToString();
                }

                Console.WriteLine("\t" + streamName + ": " + streamVal);
            }

        }

        #endregion
        #endregion
    }
}
