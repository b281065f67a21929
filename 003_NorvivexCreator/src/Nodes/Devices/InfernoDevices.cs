using System.Collections.Generic;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;

namespace Norvivex.Creator.Nodes.Devices
{
    public class Ex440c : InfernoEsp
    {
        NetworkNode.IOCardType SlotCard(int index)
        {
            return (NetworkNode.IOCardType)this[PROP_IOSLOT + index];
        }

        /// <summary>
        /// Maps larger cards to their smaller equivalents for this model. Types with no mapping are
        /// returned unchanged, so running it again makes no further change.
        /// </summary>
        static NetworkNode.IOCardType TrySwapBackwardCompatibleCard(NetworkNode.IOCardType cardType)
        {
            switch (cardType)
            {
                case IOCardType.AEC12:
                    return IOCardType.AEC8;
                case IOCardType.DANTE64_64:
                    return IOCardType.DANTE16_16;
                case IOCardType.IN8_ADAT:
                    return IOCardType.IN4_ADAT;
                case IOCardType.OUT8_ADAT:
                    return IOCardType.OUT4_ADAT;
                case IOCardType.VOIP:
                    return IOCardType.VOIP1Channel;
                default:
                    return cardType;
            }
        }

        #region Slot Helper Overloads
        protected override bool AudioSlotMatches(int slotIndex, NetworkNode.IOCardType currentVal, NetworkNode.IOCardType newVal)
        {
            // Slot indexes here are 1-based, matching the PROP_IOSLOT + index keys.
            switch (slotIndex)
            {
                case 6:
                    // Special Case: The ESP allows you to switch between using a portion of the ADAT data for I/O
                    return (currentVal == IOCardType.OUT4_ADAT)
                        && ((newVal == IOCardType.OUT4) || (newVal == IOCardType.OUT8_ADAT));
                case 8:
                    // Special Case: The ESP can change between 8- and 12-channel upgrade card
                    return (EnumHelper.HasAttr<IsAECAttribute>(currentVal) && EnumHelper.HasAttr<IsAECAttribute>(newVal));
            }

            return base.AudioSlotMatches(slotIndex, currentVal, newVal);
        }

        protected override void DoSlotBackwardCompatibility()
        {
            // There are some XML files out there that have audio card slot values that will not be looked up
            // in our internal dictionaries (because we now internally distinguish slot types by more strictly-defined values).
            // Here we will attempt to swap out any cards that are known to be 4 channels and (ESP-440C specific)
            // are too large for their slots with 4 channel equivalents

            for (var cardIndex = 0; cardIndex < IO_SLOT_COUNT; cardIndex++)
            {
                // Slot keys are 1-based, so loop index 0 maps to PROP_IOSLOT + 1.
                this[PROP_IOSLOT + (cardIndex + 1)] = TrySwapBackwardCompatibleCard(SlotCard(cardIndex + 1));
            }
        }

        protected override int GetGPINodeTypeNumber()
        {
            return 3;
        }

        protected override int GetGPONodeTypeNumber()
        {
            return -1; // 440C has no GPOs
        }
        #endregion

        #region Constructor
        protected override TargetType GetMyTargetType()
        {
            return TargetType.IN440C;
        }

        protected override bool ValidateInputsOutputs(ESPAudioIOInfo info)
        {
            // ANALOG4_4 is a backend-only C-series type that means OUT4 and IN4_STD as-appropriate for the device
            return (IOCardType.OUT4 == SlotCard(1) && IOCardType.IN4_STD == SlotCard(3)) | (IOCardType.ANALOG4_4 == SlotCard(1));
        }

        #endregion

        public override int AecChannelCount
        {
            get { return 8; }
        }

        public override IOCardType DefaultADATCardTypeIn
        {
            get { return IOCardType.IN4_ADAT; }
        }

        public override IOCardType DefaultAmpLinkCardType
        {
            get { return IOCardType.OUT4_ADAT; }
        }

        public override IOCardType DefaultEspLinkCardType
        {
            get { return IOCardType.OUT4_ADAT; }
        }

        protected override void translateAnalogCardTypes(List<IOCardType> cardTypeList)
        {
            // Only positions 0 and 2 are rewritten. Position 1 keeps its value, matching the OUT4
            // slot 1 and IN4_STD slot 3 layout checked above.
            if (cardTypeList[0] == IOCardType.ANALOG4_4)
            {
                cardTypeList[0] = IOCardType.OUT4;
                cardTypeList[2] = IOCardType.IN4_STD;
            }
        }

        #region Netlist Generation
        public override int DigitalOffset()
        {
            return 16;
        }

        public override string AdjustCardNameForNetlist(string cardName)
        {
            // The netlist uses the generic ADAT_OUT name for the 4-channel ADAT output.
            if (cardName == "ADAT_OUT4")
            {
                cardName = "ADAT_OUT";
            }

            return cardName;
        }

        public override int AdjustOutputPinCountForNetlist(IOCardType cardType, int outputPinCount)
        {
            // ADAT text transmitted to 440C is a 4-channel string, but on the 440C it behaves like an 8 channel
            // There is no "hidden" space in the ADAT string, so we dump all available data, and expose all channels
            if (cardType == NetworkNode.IOCardType.OUT4_ADAT && outputPinCount == 4)
            {
                // Widens only the 4-pin case to 8. For example OUT4_ADAT with 4 pins gives 8; any
                // other pin count passes through unchanged.
                outputPinCount = 8;
            }

            return outputPinCount;
        }
        #endregion


        #region Capabilities
        public override bool HasUSB
        {
            get { return true; }
        }
        #endregion
    }

    public class Ex12AEC : InfernoEsp
    {
        protected override TargetType GetMyTargetType()
        {
            return TargetType.IN12AE;
        }

        public override int DigitalOffset()
        {
            return 16;
        }

        /// <summary>
        /// Current version explicitly does not support AVEndpoints which control advanced DSP
        /// </summary>
        public override bool SupportsAVEndpoints
        {
            get { return false; }
        }

        public override bool IsEx12AEC
        {
            get { return true; }
        }

        #region Capabilities override
        public override bool HasPSTN
        {
            get { return false; }
        }

        public override bool HasVOIP
        {
            get { return false; }
        }

        public override bool HasAnalogIO
        {
            get { return false; }
        }

        public override bool HasUSB
        {
            get { return false; }
        }

        public override bool HasAmpLink
        {
            get { return false; }
        }
        #endregion
    }

    public class Ex1280 : InfernoEsp
    {
        protected override TargetType GetMyTargetType()
        {
            return TargetType.IN1280;
        }

        public override bool HasAec()
        {
            return false;
        }

        public override bool SupportsConferencing
        {
            get { return false; }
        }

        public override bool SupportsAVEndpoints
        {
            get { return false; }
        }

        public override bool SupportsConferenceRoomRouter
        {
            get { return false; }
        }

        public override int AecChannelCount
        {
            get { return 0; }
        }

        #region Capabilities

        public override bool HasPSTN
        {
            get { return false; }
        }

        public override bool HasVOIP
        {
            get { return false; }
        }
        #endregion
    }

    public class DuploCustomFieldInfo
    {
        public DuploCustomFieldInfo(string faderPropertyName, string faderLabel, string buttonPropertyName, string buttonLabel)
        {
            FaderPropertyName = faderPropertyName;
            FaderLabel = faderLabel;
            ButtonPropertyName = buttonPropertyName;
            ButtonLabel = buttonLabel;
        }

        public string FaderPropertyName { get; private set; }
        public string FaderLabel { get; private set; }
        public string ButtonPropertyName { get; private set; }
        public string ButtonLabel { get; private set; }
    }
}
