using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// What the Dante network reports about one device: identity and interface (ConMon), its
    /// transmit and receive channels with their subscriptions and flows, and which of these
    /// reports have been asked for (Requested) and have arrived (Populated). The controller fills
    /// it from the helper's messages; the project card that stands for the device holds it as
    /// DanteInfo.
    /// </summary>
    public class DanteDevice
    {
        /// <summary>
        /// The switch configurations a card can be given; the index is the number sent.
        /// </summary>
        private static readonly string[] SwitchModes = { "Switched", "Redundant" };

        public enum DanteClockStatus
        {
            Master = 0,
            Slave = 1,
            Disabled = 2,
        }

        private int _switchMode;

        public DanteDevice(DanteNetworkController networkController, string deviceName)
        {
            NetworkController = networkController;
            DeviceName = deviceName;
            TxLabels = new string[0];
            TxCanonicalNames = new string[0];
            RxLabels = new string[0];
            SubscriptionName = new string[0];
            RxFlowInfo = new string[0];
            TransmitFlows = new DanteFlow[0];
            ClockStatusPrimary = DanteClockStatus.Disabled;
        }

        public DanteNetworkController NetworkController { get; private set; }

        public string DeviceName { get; set; }

        #region Identity and interface

        public string MacAddress { get; set; }
        public string MacAddress2 { get; set; }
        public string PrimaryIPAddress { get; set; }
        public string PrimarySubnetmask { get; set; }
        public string PrimaryGateway { get; set; }
        public bool PrimaryUsesDHCP { get; set; }

        public DanteEnums.CarrierCard DeviceProductType { get; set; }
        public string DeviceProductVersion { get; set; }
        public string ModuleModel { get; set; }
        public string ModuleFirmwareVersion { get; set; }
        public string ModuleSoftwareVersion { get; set; }

        /// <summary>
        /// The product name as the device reports it; shown for devices of other makers.
        /// </summary>
        public string ProductTypeStringNonNorvivex { get; set; }

        public DanteClockStatus ClockStatusPrimary { get; set; }
        public bool IsPreferredClockMaster { get; set; }

        /// <summary>
        /// True when a project node stands for this device.
        /// </summary>
        public bool DeviceInProject { get; set; }

        /// <summary>
        /// The carrier card's tag (e.g. "DNC-E"), or the reported product name when the type is
        /// unknown.
        /// </summary>
        public string GetCarrierCardString()
        {
            if (DeviceProductType == DanteEnums.CarrierCard.Unknown)
            {
                return ProductTypeStringNonNorvivex ?? string.Empty;
            }
            var field = typeof(DanteEnums.CarrierCard).GetField(DeviceProductType.ToString());
            var tag = field == null ? null : field.GetCustomAttributes<SerializationTagAttribute>(false).FirstOrDefault();
            return tag != null ? tag.Tag : DeviceProductType.ToString();
        }

        #endregion

        #region Switch configuration

        /// <summary>
        /// Setting it asks the device for that switch configuration.
        /// </summary>
        public int SwitchMode
        {
            get { return _switchMode; }
            set
            {
                _switchMode = value;
                DanteListenerThread.RequestSetSwitchConfig(DeviceName + DanteListenerThread.UnitSeparator + value);
            }
        }

        public int GetSwitchModeIndex(string mode)
        {
            int index = Array.FindIndex(SwitchModes, x => string.Equals(x, mode, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? 0 : index;
        }

        public string GetCurrentSwitchModeString()
        {
            return (_switchMode >= 0 && _switchMode < SwitchModes.Length) ? SwitchModes[_switchMode] : string.Empty;
        }

        #endregion

        #region Channels

        public string[] TxLabels { get; set; }
        public string[] TxCanonicalNames { get; set; }
        public string[] RxLabels { get; set; }

        /// <summary>
        /// For each receive channel, its subscription as "channel@device", or "".
        /// </summary>
        public string[] SubscriptionName { get; set; }

        /// <summary>
        /// For each receive channel, the kind of flow it arrives in ("none", "unicast",
        /// "multicast").
        /// </summary>
        public string[] RxFlowInfo { get; set; }

        public DanteFlow[] TransmitFlows { get; set; }

        public int MaxFlows { get; set; }

        public int NumberOfTxChannels { get { return TxCanonicalNames.Length; } }
        public int NumberOfRxChannels { get { return RxLabels.Length; } }

        public bool IsReceiver { get { return NumberOfRxChannels > 0; } }

        /// <summary>
        /// The label of transmit channel index (from 0), or null past the end.
        /// </summary>
        public string GetTxLabelAt(int index)
        {
            if (index < 0) return null;
            if (index < TxLabels.Length && !string.IsNullOrEmpty(TxLabels[index])) return TxLabels[index];
            return index < TxCanonicalNames.Length ? TxCanonicalNames[index] : null;
        }

        /// <summary>
        /// The channel number (from 1) whose label or canonical name is the given name; -1 while
        /// no channel carries it (the name has not arrived yet).
        /// </summary>
        public int GetIndexFromTxChannelName(string name)
        {
            int index = Array.IndexOf(TxLabels, name);
            if (index < 0) index = Array.IndexOf(TxCanonicalNames, name);
            return index < 0 ? -1 : index + 1;
        }

        #endregion

        #region Metering

        public bool MeterCapable { get; set; }
        public byte[] TxMeteringData { get; set; }
        public byte[] RxMeteringData { get; set; }

        #endregion

        #region Data requested/populated

        public bool DataConMonRequested { get; set; }
        public bool DataConMonPopulated { get; set; }
        public bool DataRxRequested { get; set; }
        public bool DataRxPopulated { get; set; }
        public bool DataTxRequested { get; set; }
        public bool DataTxPopulated { get; set; }

        /// <summary>
        /// True once the receive channels and their subscriptions are known.
        /// </summary>
        public bool IsReady { get { return DataRxPopulated && SubscriptionName.Length == RxLabels.Length; } }

        #endregion
    }
}
