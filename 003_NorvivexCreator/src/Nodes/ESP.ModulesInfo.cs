/*
 * Reads an ESP unit's audio I/O description and applies per-slot netlist entries to the I/O nodes
 * on its expansion cards. GetAudioIOInfo derives a firmware flag, fetches the audio info, and
 * fetches digital card info the first time Dante is reported. OnInitializeESPModulesInfoResolver
 * computes an analog slot count and a variable-analog flag from the first expansion card.
 * SetESPModulesInfo receives those two values with each entry. It sends PSL entries to a PSL
 * parser and slot entries to per-pin port deserialization, and it looks up every other entry by
 * node ID.
 */
using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.ExpansionCards;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Globalization;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Graph;
using System.Linq;
using System.Windows.Input;
using DeviceTypes = Norvivex.Creator.Net.Define.DeviceTypes;

namespace Norvivex.Creator.Nodes
{
    public partial class ESP : NetworkNode, ISoIPIOCommunication
    {
        #region GetAudioIOInfo

        /// <summary>
        /// The flag passed to ReceiveESPAudioIOInfo is true only for devices that are neither
        /// Redline nor Inferno and whose firmware string parses to a number above 4.17. If parsing
        /// fails, the flag stays false and the fetch still proceeds.
        /// </summary>
        public override ESPAudioIOInfo GetAudioIOInfo(string firmwareVersion)
        {
            bool hasCobraNetDugan = false;

            // Redline and Inferno skip the version check, so firmwareVersion is never read for
            // them and the flag stays false.
            if (!IsRedline() && !IsInferno())
            {
                try
                {
                    // Replace strips every "v", not just a leading one. For example, "v4.18"
                    // becomes "4.18".
                    if (firmwareVersion.Contains("v"))
                    {
                        firmwareVersion = firmwareVersion.Replace("v", "");
                    }
                    // InvariantCulture makes "." the decimal separator on any machine locale. The
                    // comparison is numeric: "4.18" gives true, "4.17" gives false, and "4.2"
                    // reads as 4.20 and gives true. A string with two dots, such as "4.17.1",
                    // throws and lands in the catch.
                    hasCobraNetDugan = Double.Parse(firmwareVersion, CultureInfo.InvariantCulture) > 4.17;
                }
                catch (Exception e)
                {
                    // A null or unparseable version string is logged and swallowed here, so the
                    // caller still gets audio info, fetched with the flag false.
                    ApplicationLog.Error(e);
                }
            }
            ESPAudioIOInfo audioInfo = ReceiveESPAudioIOInfo(hasCobraNetDugan);

            // Digital card info is requested only while DigitalCardInfo is still null and the
            // audio info reports Dante, so later calls reuse the first result.
            if ((DigitalCardInfo == null) && ExpansionCardFactory.Instance.AudioInfoHasDante(audioInfo))
            {
                DigitalCardInfo = ReceiveDigitalCardInfo();
            }
            return audioInfo;
        }
        #endregion


        /// <summary>
        /// Both outputs start at zero and false. They change only when the first expansion card
        /// exists and its type is variable analog.
        /// </summary>
        public override void OnInitializeESPModulesInfoResolver(ESPModulesInfo info, out int analogSlots, out bool usesVariableAnalog)
        {
            analogSlots = 0;
            usesVariableAnalog = false;

            // Only card index 0 is examined. A null manager, a null card list or a null first
            // entry leaves the defaults in place.
            if ((expansionCardManager != null) && (expansionCardManager.expansionCards != null) && (expansionCardManager.expansionCards [0] != null))
            {
                usesVariableAnalog = ExpansionCardFactory.Instance.IsVariableAnalog (expansionCardManager.expansionCards [0].card_type);
            }

            // Only Redline (4 slots) and Inferno (5 slots) get a nonzero count. On any other
            // device, a variable-analog first card still yields 0 slots, so the check slotIndex <
            // analogSlots in SetESPModulesInfo is never true for it.
            if (usesVariableAnalog)
            {
                if (IsRedline ())
                {
                    analogSlots = 4;
                }
                else if (IsInferno ())
                {
                    analogSlots = 5;
                }
            }
        }

        /// <summary>
        /// Expects analogSlots and usesVariableAnalog as produced by
        /// OnInitializeESPModulesInfoResolver. The entry's NodeName picks one of three paths: PSL
        /// data, a slot entry, or a node looked up by ID.
        /// </summary>
        public override void SetESPModulesInfo(NetInfoIterator info, int analogSlots, bool usesVariableAnalog)
        {
            // PSL entries are handed on with their key and raw value, and nothing else in this
            // method runs for them.
            if (ESPModulesInfoResolver.IsPslInfo (info.NodeName))
            {
                ParseEspModulesInfoPSLs (info.Key, info.Value, null);
            }
            else if (info.NodeName.StartsWith (SlotKey))
            {
                // Label holds comma-separated names for the modules or channels. Value holds
                // colon-separated fields: field 0 describes the card, and fields 1 to n each
                // describe one pin.
                string[] moduleNames = info.Label.Split (',');
                string[] portsInfo = info.Value.Split (':');
                // The card type is read from the header field and depends on the device type.
                NetworkNode.IOCardType cardType = ExpansionCardFactory.DeserializeIOCardTypeForModule (DeviceType, portsInfo [0]);
                // The suffix becomes a zero-based index. For example, SlotKey + "3" gives
                // slotIndex 2. int.Parse throws if the suffix is not an integer.
                int slotIndex = int.Parse (info.NodeName.Replace (SlotKey, "")) - 1;
                PortAlign align = ExpansionCardFactory.GetPortAlign (cardType);
                string stringType = cardType.ToString ();

                // The variable-analog path handles only the first analogSlots slots. Later slots
                // fall through to the digital and network handling in the else branch.
                if (usesVariableAnalog && (slotIndex < analogSlots))
                {
                    // Handle Variable analog card information
                    for (int pinIndex = 0; pinIndex < (portsInfo.Length - 1); pinIndex++)
                    {
                        int ioIndex = -1;
                        // Pins are looked up 1-based. The out ioIndex is the channel number used
                        // below as the suffix on property names; a missing node or a negative
                        // index skips the pin.
                        IONode foundIONode = expansionCardManager.GetIONodeByPinIndex (slotIndex, pinIndex + 1, out ioIndex);

                        if ((foundIONode != null) && (ioIndex >= 0))
                        {
                            string indexName = ioIndex.ToString ();

                            CreatorPropertyCollection properties = new CreatorPropertyCollection ();
                            // Only the gain, level, mute, status, polarity and phantom-power
                            // properties whose names end with this channel's index are collected.
                            // They are passed to DeserializeNetList in the node's own property
                            // order, so only those properties receive the pin's values.
                            foreach (CreatorProperty prop in foundIONode.Properties)
                            {
                                if (prop.Name.EndsWith ("gain" + indexName))
                                {
                                    properties.Add (prop);
                                }
                                else if (prop.Name.EndsWith ("level" + indexName))
                                {
                                    properties.Add (prop);
                                }
                                else if (prop.Name.EndsWith ("mute" + indexName))
                                {
                                    properties.Add (prop);
                                }
                                else if (prop.Name.EndsWith (ListenerStream.PROP_STATUS + indexName))
                                {
                                    properties.Add (prop);
                                }
                                else if (prop.Name.EndsWith (TalkerStream.PROP_POLARITY + indexName))
                                {
                                    properties.Add (prop);
                                }
                                else if (prop.Name.EndsWith ("phantomPwr" + indexName))
                                {
                                    properties.Add (prop);
                                }
                            }

                            // Pin data sits at pinIndex + 1 because field 0 is the card header.
                            // One brace is stripped from each end if present.
                            string serializedString = portsInfo [pinIndex + 1];
                            if (serializedString.StartsWith ("{"))
                            {
                                serializedString = serializedString.Remove (0, 1);
                            }
                            if (serializedString.EndsWith ("}"))
                            {
                                serializedString = serializedString.Remove (serializedString.Length - 1, 1);
                            }

                            // For InputStream nodes, only comma fields 1 to 4 are kept. For
                            // example, "a,b,c,d,e,f" becomes "b,c,d,e". The string therefore needs
                            // at least five fields.
                            if (foundIONode is InputStream)
                            {
                                string[] pairs = serializedString.Split (',');
                                serializedString = pairs [1] + "," + pairs [2] + "," + pairs [3] + "," + pairs [4];
                            }

                            foundIONode.DeserializeNetList (properties, serializedString);

                            // Parse node name if has it
                            string labels = moduleNames [pinIndex];

                            string name = labels;
                            // One surrounding double quote is stripped from each end.
                            if (name.StartsWith ("\""))
                            {
                                name = name.Remove (0, 1);
                            }
                            if (name.EndsWith ("\""))
                            {
                                name = name.Remove (name.Length - 1, 1);
                            }

                            // The label property is per channel ("label" plus the index). If the
                            // node has no such property, the name is dropped.
                            var labelProp = foundIONode.GetProperty ("label" + indexName);

                            if (labelProp != null)
                            {
                                labelProp.SetValue (name);
                            }
                        }
                    }
                }
                else
                {

                    // digitalOffset splits the pins of DigitalStream nodes. Offsets below it
                    // receive level, mute, status and polarity; offsets at or above it receive
                    // bundle and bit depth. For example, COBRANET8_8 gives 17, so offsets 0 to 16
                    // take the first set.
                    int digitalOffset = 0;
                    // Stays empty unless the card is CobraNet or Dante. It supplies the card-wide
                    // properties applied on the first pin.
                    string cobraNetSerializedString = "";

                    // Handle Digital Card and AnyIO networks
                    switch (cardType)
                    {
                        case IOCardType.DANTE_MODULE:
                            // The Dante offset depends on the device: 33 for ESP412, 65 for ESP124
                            // and ESP88F, and 129 for any other device.
                            if (deviceType == DeviceTypes.ESP412)
                            {
                                digitalOffset = 33;
                            }
                            else if (deviceType == DeviceTypes.ESP124)
                            {
                                digitalOffset = 65;
                            }
                            else if (deviceType == DeviceTypes.ESP88F)
                            {
                                digitalOffset = 65;
                            }
                            else
                            {
                                digitalOffset = 129;
                            }
                            break;

                        case IOCardType.COBRANET16_16:
                            digitalOffset = 33;
                            break;
                        case IOCardType.COBRANET16_8:
                        case IOCardType.COBRANET8_16:
                            digitalOffset = 25;
                            break;

                        case IOCardType.COBRANET8_8:
                        case IOCardType.COBRANET16_0:
                        case IOCardType.COBRANET0_16:
                            digitalOffset = 17;
                            break;

                        case IOCardType.COBRANET8_0:
                        case IOCardType.COBRANET0_8:
                        case IOCardType.OUT8_ADAT:
                        case IOCardType.OUT4_ADAT:
                            digitalOffset = 9;
                            break;

                        // These types, and any type not listed, keep offset 0. Because no
                        // offsetIndex is below 0, their DigitalStream pins all take bundle and
                        // bit-depth properties.
                        case IOCardType.IN8_ADAT:
                            break;

                        case IOCardType.PMESPLINK:
                            break;
                        case IOCardType.PMCOBRANET:
                            break;
                        case IOCardType.CNC_MODULE:
                            break;
                    }
                    // Assign CobraNet Stuffs
                    if (cardType.ToString().StartsWith("COBRANET") || cardType.ToString().StartsWith("DANTE"))
                    {
                        int firstIndex = portsInfo[0].IndexOf("{");
                        int lastIndex = portsInfo[0].LastIndexOf("}");
                        if (firstIndex == -1 || firstIndex >= lastIndex)
                        {
                            return;
                        }
                        string[] obrnet = portsInfo[0].Substring(firstIndex + 1, lastIndex - firstIndex - 1).Split(',');
                        cobraNetSerializedString = obrnet[3] + "," +
                                                   obrnet[4] + "," +
                                                   obrnet[5] + "," +
                                                   obrnet[6] + "," +
                                                   obrnet[7] + "," +
                                                   obrnet[8];
                    }

                    // Pins start at 1 because field 0 is the header, and offsetIndex is the
                    // zero-based channel. Branches that call a whole-card helper break out so the
                    // helper runs once.
                    for (int pinIndex = 1; pinIndex < portsInfo.Length; pinIndex++)
                    {
                        int offsetIndex = pinIndex - 1;
                        int offsetLabelIndex = pinIndex - 1;
                        NodePort port = null;

                        // Cards whose names contain both IN4 and OUT4 split across two slots.
                        // Offsets 0 to 3 map to this slot; the rest map to the next slot on the
                        // RIGHT side at offset minus 4. For example, offset 5 goes to slot + 1,
                        // port 1.
                        if ((stringType.IndexOf("IN4") > -1) && (stringType.IndexOf("OUT4") > -1))
                        {
                            if (offsetIndex < 4)
                            {
                                port = FindIOPort (align, slotIndex, offsetIndex);
                            }
                            else
                            {
                                port = FindIOPort (PortAlign.RIGHT, slotIndex + 1, offsetIndex - 4);
                            }
                        }
                        else if (ExpansionCardFactory.Instance.IsVariableAmpLink(cardType, this))
                        {
                            DeserializeVariableAmplinkNetlist(slotIndex, portsInfo);
                            break;
                        }
                        else if(PortHelper.IsAmplinkADATCardOut(cardType))
                        {
                            DeserializeNonVariableAmplinkNetlist(slotIndex,portsInfo);
                            break;
                        }
                        else if ((stringType.IndexOf ("IN") > -1) || (stringType.IndexOf ("OUT") > -1))
                        {
                            port = FindIOPort (align, slotIndex, offsetIndex);
                        }
                        else if (cardType == NetworkNode.IOCardType.SURROUND)
                        {
                            port = FindIOPort (align, slotIndex, offsetIndex);
                        }
                        else if (ExpansionCardFactory.Instance.IsVariableDante(cardType))
                        {
                            DeserializeVariableDanteNetlist(slotIndex, portsInfo);
                            break;
                        }
                        else if (cardType == NetworkNode.IOCardType.DANTE_MODULE)
                        {

                            // For Dante on ESP412, offsets 0 to 31 use the card's own alignment
                            // and 32 and above use RIGHT. On each side, offsets under 8 use port 0
                            // and the rest use port 8. For example, offset 40 goes to RIGHT and
                            // then 40 - 32 = 8, which is port 8.
                            if(deviceType == DeviceTypes.ESP412)
                            {
                                if (offsetIndex < 32)
                                {
                                    port = FindIOPort(align, slotIndex, offsetIndex < 8 ? 0 : 8);
                                }
                                else
                                {
                                    port = FindIOPort(PortAlign.RIGHT, slotIndex, (offsetIndex - 32) < 8 ? 0 : 8);
                                }
                            }
                            else if(deviceType == DeviceTypes.ESP124 || deviceType == DeviceTypes.ESP88F)
                            {
                                DeserializeVariableAmplinkNetlist(slotIndex, portsInfo);
                                break;
                            }
                           else if(PortHelper.IsAmplinkADATCardOut(cardType))
                            {
                                DeserializeNonVariableAmplinkNetlist(slotIndex,portsInfo);
                                break;
                            }
                            else if ((stringType.IndexOf("IN") > -1) || (stringType.IndexOf("OUT") > -1))
                            {
                                port = FindIOPort(align, slotIndex, offsetIndex);
                            }
                            else if (cardType == NetworkNode.IOCardType.SURROUND)
                            {
                                port = FindIOPort(align, slotIndex, offsetIndex);
                            }
                            else if (ExpansionCardFactory.Instance.IsVariableDante(cardType))
                            {
                                DeserializeVariableDanteNetlist(slotIndex, portsInfo);
                                break;
                            }
                            else if(cardType == NetworkNode.IOCardType.DANTE_MODULE)
                            {
                                // Here cardType is DANTE_MODULE, so this split applies to other
                                // devices unless an earlier inner test matched. Offsets below
                                // INFERNO_DIGITAL_OFFSET map one-to-one on the card's side; higher
                                // offsets map to RIGHT, minus that offset.
                                if (offsetIndex < (INFERNO_DIGITAL_OFFSET))
                                {
                                    port = FindIOPort (align, slotIndex, offsetIndex);
                                }
                                else
                                {
                                    port = FindIOPort (PortAlign.RIGHT, slotIndex, offsetIndex - (INFERNO_DIGITAL_OFFSET));
                                }
                            }
                            else if (offsetIndex < 128)
                            {
                                port = FindIOPort(align, slotIndex, offsetIndex < 8 ? 0 : 8);
                            }
                            else
                            {
                                port = FindIOPort(PortAlign.RIGHT, slotIndex, (offsetIndex - 128) < 8 ? 0 : 8);
                            }
                        }
                        else if (cardType.ToString().StartsWith("COBRANET16"))
                        {
                            // For 16-channel CobraNet, the first 16 offsets use the card's
                            // alignment and the rest use RIGHT, each grouped onto port 0 or port
                            // 8. For example, offset 20 goes to RIGHT, 20 - 16 = 4, which is port
                            // 0.
                            if (offsetIndex < 16)
                            {
                                port = FindIOPort(align, slotIndex, offsetIndex < 8 ? 0 : 8);
                            }
                            else
                            {
                                port = FindIOPort(PortAlign.RIGHT, slotIndex, (offsetIndex - 16) < 8 ? 0 : 8);
                            }
                        }
                        else if (cardType.ToString().StartsWith("COBRANET8"))
                        {
                            // For 8-channel CobraNet, the first 8 offsets all land on port 0 of
                            // the card's side. Later offsets go to RIGHT at port 0 or 8.
                            if (offsetIndex < 8)
                            {
                                port = FindIOPort(align, slotIndex, 0);
                            }
                            else
                            {
                                port = FindIOPort(PortAlign.RIGHT, slotIndex, (offsetIndex - 8) < 8 ? 0 : 8);
                            }
                        }
                        else if (cardType.ToString().StartsWith("COBRANET0") || PortHelper.IsAmplinkADATCardOut(cardType))
                        {
                            // Cards whose names start with COBRANET0, and amplink ADAT output
                            // cards, map only to the RIGHT side, grouped by eights.
                            port = FindIOPort(PortAlign.RIGHT, slotIndex, offsetIndex < 8 ? 0 : 8);
                        }
                        else if (cardType == NetworkNode.IOCardType.USB)
                        {
                            // USB, VoIP and PSTN cards are each deserialized in one pass by their
                            // helper; only the USB helper also receives info.Key.
                            DeserializeUsbNetlist(slotIndex, portsInfo, info.Key);
                            break;
                        }
                        else if (cardType == NetworkNode.IOCardType.VOIP || cardType == NetworkNode.IOCardType.VOIP1Channel)
                        {
                            DeserializeVoipNetlist(slotIndex, portsInfo);
                            break;
                        }
                        else if (cardType == NetworkNode.IOCardType.PSTN)
                        {
                            DeserializePstnNetlist(slotIndex, portsInfo);
                            break;
                        }

                        // When no port was found for a pin, the pin is skipped without error.
                        if (port != null)
                        {
                            if (port.IONode is DigitalStream)
                            {
                                // The card-wide CobraNet properties are applied once, on the first
                                // pin, and only when the node opts in through
                                // IncludeCardCommonsInNetList. They come from
                                // cobraNetSerializedString built from the header.
                                if (pinIndex == 1 && (port.IONode as DigitalStream).IncludeCardCommonsInNetList)
                                {
                                    CreatorPropertyCollection properties = new CreatorPropertyCollection ();
                                    foreach (CreatorProperty prop in port.IONode.Properties)
                                    {
                                        if (prop.Name.EndsWith("cobraNetName"))
                                        {
                                            properties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith("cobraNetIpAddress"))
                                        {
                                            properties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith("cobraNetMacAddress"))
                                        {
                                            properties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith("cobraNetSysDescription"))
                                        {
                                            properties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith("cobraNetLatency"))
                                        {
                                            properties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith("cobraNetMasterSwitch"))
                                        {
                                            properties.Add(prop);
                                        }
                                    }
                                    port.IONode.DeserializeNetList(properties, cobraNetSerializedString);
                                }
                                // index is the channel within a group of eight, from 1 to 8. For
                                // example, offset 0 gives 1 and offset 9 gives 2. It is matched as
                                // the suffix of property names.
                                int index = offsetIndex % 8 + 1;
                                CreatorPropertyCollection newProperties = new CreatorPropertyCollection ();

                                foreach (CreatorProperty prop in port.IONode.Properties)
                                {
                                    // Pins below digitalOffset carry audio-channel values; pins at
                                    // or above it carry bundle and bit-depth settings.
                                    if (offsetIndex < digitalOffset)
                                    {
                                        if (prop.Name.EndsWith("level"+index))
                                        {
                                            newProperties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith("mute"+index))
                                        {
                                            newProperties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith(ListenerStream.PROP_STATUS+index))
                                        {
                                            newProperties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith(TalkerStream.PROP_POLARITY+index))
                                        {
                                            newProperties.Add(prop);
                                        }
                                    }
                                    else
                                    {
                                        if (prop.Name.EndsWith(DigitalStream.PROP_BUNDLE+index))
                                        {
                                            newProperties.Add(prop);
                                        }
                                        else if (prop.Name.EndsWith(DigitalStream.PROP_BIT_DEPTH+index))
                                        {
                                            newProperties.Add(prop);
                                        }
                                    }
                                }

                                // Same brace stripping as above, applied to this pin's own field.
                                string serializedString = portsInfo [pinIndex];
                                if (serializedString.StartsWith ("{"))
                                {
                                    serializedString = serializedString.Remove (0, 1);
                                }
                                if (serializedString.EndsWith ("}"))
                                {
                                    serializedString = serializedString.Remove (serializedString.Length - 1, 1);
                                }

                                port.IONode.DeserializeNetList (newProperties, serializedString);

                                // Labels are not set on Dante receive or transmit nodes, on input
                                // or output streams, or on an ESPLinkTx when TypeNumber is 1.
                                bool doNameSetting =
                                    !(port.IONode is DanteRx) &&
                                    !(port.IONode is DanteTx) &&
                                    !(port.IONode is InputStream) &&
                                    !(port.IONode is OutputStream) &&
                                    !(port.IONode is ESPLinkTx && this.TypeNumber == 1);
                                // A label is set only on the first channel of each group of eight,
                                // from the name at offset / 8. For example, offset 16 gives index
                                // 1 and name 2. The length check skips groups that have no name.
                                if (index == 1 &&
                                    doNameSetting && moduleNames.Length > offsetLabelIndex / 8)
                                {


                                    string name = moduleNames [offsetLabelIndex / 8];
                                    if (name.StartsWith ("\""))
                                    {
                                        name = name.Remove (0, 1);
                                    }
                                    if (name.EndsWith ("\""))
                                    {
                                        name = name.Remove (name.Length - 1, 1);
                                    }

                                    port.IONode.LabelString = name;
                                }
                            }
                            else
                            {
                                // Non-digital ports deserialize against all of the node's
                                // properties and take one name per pin, indexed by
                                // offsetLabelIndex.
                                string serializedString = portsInfo [pinIndex];
                                if (serializedString.StartsWith ("{"))
                                {
                                    serializedString = serializedString.Remove (0, 1);
                                }
                                if (serializedString.EndsWith ("}"))
                                {
                                    serializedString = serializedString.Remove (serializedString.Length - 1, 1);
                                }

                                port.IONode.DeserializeNetList (port.IONode.Properties, serializedString);

                                // Set node name
                                string labels = moduleNames [offsetLabelIndex];

                                string name = labels;
                                if (name.StartsWith ("\""))
                                {
                                    name = name.Remove (0, 1);
                                }
                                if (name.EndsWith ("\""))
                                {
                                    name = name.Remove (name.Length - 1, 1);
                                }

                                port.IONode.LabelString = name;

                            }
                        }
                    }

                    // For AEC12 cards, the entire Value, header included, is deserialized into the
                    // first EchoCancellation node returned by GetAbstractNodes.
                    if (cardType == NetworkNode.IOCardType.AEC12)
                    {
                        IList<EchoCancellation> echoCancelations = GetAbstractNodes<EchoCancellation> (-1);
                        EchoCancellation aec = echoCancelations[0];

                        if (aec != null)
                        {
                            string aecSerializedString = info.Value;
                            aec.DeserializeNetList (aec.Properties, aecSerializedString);
                        }
                    }

                }
            }
            else
            {
                // Entries that are neither PSL nor slot entries are resolved by node ID through
                // the IDE-wide lookup. An unknown ID is ignored.
                AbstractNode node = IDEForm.Instance.FindNodeFromID (info.NodeID);

                if (node != null)
                {

                    string serializedString = info.Value;
                    node.DeserializeNetList (node.Properties, serializedString);
                }
            }
        }

    }
}
