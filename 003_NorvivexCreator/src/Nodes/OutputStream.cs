/*
 * Defines an analog output stream node fixed to the ANALOG12_8 card type, whose netlist entries
 * address a card slot and IO by stream number. The constructor sizes the stream from that card
 * type's right-side pin count and keeps card properties and commons out of both the netlist and
 * the form. SerializeNetList takes the stream number from a trailing number in level, mute or
 * polarity property names, maps it to a port and then to a slot and IO pair.
 * SerializeNetListHeader prefixes the dimensions of the first analog slot on the owning DSP, and
 * opening the node form is handed to the owner when it is an ESP.
 */
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Norvivex.Creator.Config;
using Norvivex.Creator.Controls;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Shared;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Nodes
{
    public class OutputStream : TalkerStream
    {
        /// <summary>
        /// Call this constructor from CloneTo. This constructor sets the following to match the usual case:
        ///     usesDbu = true
        /// </summary>
        public OutputStream()
        {
            usesDbu = true;

            //our only way to count the streams is to count the right ports
            streamCount = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.RIGHT, IOCardType.ANALOG12_8);
            IncludeCardPropertiesInNetList = false;
            IncludeCardPropertiesOnForm = false;
            IncludeCardCommonsInNetList = false;
            IncludeCardCommonsOnForm = false;
            // Left-side property names are prefixed with the channel label property name.
            LeftPropNamePrefix = DigitalStream.PROP_CHANNEL_LABEL;
        }

        public override IOCardType GetCardType()
        {
            return IOCardType.ANALOG12_8;
        }

        protected override void CreateMatchingProperties(int oldChannelCount, int newChannelCount)
        {
            // Delegates to the three-argument overload with the names listed by
            // GetGenericPropertyNames.
            this.CreateMatchingProperties(oldChannelCount, newChannelCount, this.GetGenericPropertyNames());
        }

        public override string[] GetGenericPropertyNames()
        {
            return new string[] { "nodeID", DigitalStream.PROP_LEVEL, DigitalStream.PROP_MUTE, TalkerStream.PROP_POLARITY, PropTriggerLabel, "cardPin" };
        }

        protected override AbstractForm CreateNodeForm()
        {
            (OwnerDSP as ESP)?.ShowCompositeOutputForm(this);
            // Always returns null; any form is shown by the owning ESP instead.
            return null;
        }

        public override string SerializeNetList(CreatorProperty property, object val)
        {
            // Properties with neither netlist index serialize to an empty string.
            if (property == null ||
                (property.NetListIndex1 == null && property.NetListIndex2 == null))
            {
                return string.Empty;
            }

            int streamNumber = 0;
            // A name such as level3 gives stream number 3; names that match none of the three
            // patterns leave it at 0.
            if (Regex.IsMatch(property.Name, "^" + PROP_LEVEL + "[0-9]*$"))
            {
                streamNumber += int.Parse(property.Name.Replace(PROP_LEVEL, string.Empty));
            }
            else if (Regex.IsMatch(property.Name, "^" + PROP_MUTE + "[0-9]*$"))
            {
                streamNumber += int.Parse(property.Name.Replace(PROP_MUTE, string.Empty));
            }
            else if (Regex.IsMatch(property.Name, "^" + PROP_POLARITY + "[0-9]*$"))
            {
                streamNumber += int.Parse(property.Name.Replace(PROP_POLARITY, string.Empty));
            }

            // The one-based stream number is passed zero-based to the pin lookup, and the result
            // is shifted back to one-based.
            int portIndex = GetPinFromPortIndex(streamNumber - 1) + 1;

            // Ports are grouped four to a card pin. For example, port 6 gives pin (6-1)/4 = 1 and
            // ioIndex 6-4 = 2, while port 4 gives pin 0 and ioIndex 4, so ioIndex runs 1..4.
            int pin = (portIndex - 1) / 4;
            int ioIndex = portIndex - (pin * 4);

            string serialized = string.Empty;
            int slotOffset = 0;
            bool serializeProperty = true;
            // Card type sets where slot numbering starts. The 12_4 and 4_12 cards start one slot
            // later. The 8_8 card jumps one more slot for pins past the first, so pin 1 gives
            // SLOT4. Other types get no SLOT prefix.
            switch (IoCardType)
            {
                case IOCardType.ANALOG12_4:
                    slotOffset = 1;
                    break;
                case IOCardType.ANALOG4_12:
                    slotOffset = 1;
                    break;
                case IOCardType.ANALOG8_8:
                    slotOffset = pin > 0 ? 2 : 1;
                    break;
                case IOCardType.ANALOG12_8:
                    break; //do nothing since starting offset of 0 will start with slot 1
                case IOCardType.ANALOG4_4:
                    break; //do nothing since starting offset of 0 will start with slot 1
                default:
                    serializeProperty = false;
                    break;
            }
            if (serializeProperty)
            {
                // Written as SLOT<n>><io>><index2>; for example, slot offset 1, pin 0, ioIndex 2
                // gives "SLOT2>2>" followed by NetListIndex2.
                serialized = "SLOT" + ((slotOffset + pin + 1) + ">" + ioIndex + ">" + property.NetListIndex2);
            }
            // The value is appended even when the SLOT prefix was skipped.
            if (val != null)
            {
                serialized += "=" + SerializePropertyValueToNetList(property, val);
            }

            return serialized;
        }

        public override string SerializeNetListHeader(CreatorPropertyCollection properties)
        {
            string header = string.Empty;

            // Dimensions come from the first slot whose type begins with ANALOG, so ANALOG12_8
            // gives "12,8" and the header starts "12,8,". With no analog slot the header starts
            // with just the comma.
            for (int i = 0, ct = OwnerDSP.IO_SLOT_COUNT; i < ct; i++)
            {
                string key = "slot" + (i + 1);
                string typeString = OwnerDSP[key].ToString();
                if (typeString.StartsWith("ANALOG"))
                {
                    typeString = typeString.Replace("ANALOG", string.Empty);
                    header = typeString.Replace("_", ",");
                    break;
                }
            }

            header += ",";

            header += SerializeNetListHeaderProperties(properties);

            return header;
        }

        public override string CreateTitleText()
        {
            return "Analog Out";
        }
    }
}
