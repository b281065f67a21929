/*
 * A scan fills this object family by family through its Add and Remove calls. The unmatched lists
 * can be loaded in bulk through their setters, and AddMatched for Gonzos, Duplos and Franks takes
 * the device out of its unmatched list as it joins the matched one. Each device-list getter
 * returns a fresh array, so callers can loop over it while the scan keeps changing the lists.
 * GetMatched and GetNew merge the lists kept here with the device sets; Technics are in neither.
 * The duplicated-address report joins the address list with the labels of the new devices at each
 * address.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Result of one network scan: the project and network devices sorted into Matched (in the
    /// project and found), New (found only on the network) and Unmatched (in the project, not
    /// found), the addresses answered by more than one unit, and the device information that did
    /// not fit the project. The device families with a DeviceSet live in Devices; Gonzo, Duplo,
    /// Frank, Technic and EX-UC keep their own lists here.
    /// </summary>
    public class ScanInfo
    {
        /// <summary>
        /// Gonzo, Duplo and Frank use DeviceList, whose Set, Values and ValuesCount members the
        /// properties below build on; the other families use plain Lists.
        /// </summary>
        private readonly DeviceList<Gonzo> _matchedGonzos = new DeviceList<Gonzo>();
        private readonly DeviceList<Gonzo> _newGonzos = new DeviceList<Gonzo>();
        /// <summary>
        /// Unmatched Gonzos are kept in two lists, 8x8 and 4x4; only the 4x4 one has an Add method,
        /// so the 8x8 one is filled only through its setter.
        /// </summary>
        private readonly DeviceList<Gonzo> _unmatchedGonzos8x8 = new DeviceList<Gonzo>();
        private readonly DeviceList<Gonzo> _unmatchedGonzos4x4 = new DeviceList<Gonzo>();
        private readonly DeviceList<Duplo> _matchedDuplos = new DeviceList<Duplo>();
        private readonly DeviceList<Duplo> _newDuplos = new DeviceList<Duplo>();
        private readonly DeviceList<Duplo> _unmatchedDuplos = new DeviceList<Duplo>();
        /// <summary>
        /// Kept apart from the other three Duplo lists: adding a Duplo here removes it from none of
        /// them, so a Duplo can be both matched and out of date.
        /// </summary>
        private readonly DeviceList<Duplo> _outOfDateDuplos = new DeviceList<Duplo>();
        private readonly DeviceList<Frank> _matchedFranks = new DeviceList<Frank>();
        private readonly DeviceList<Frank> _newFranks = new DeviceList<Frank>();
        private readonly DeviceList<Frank> _unmatchedFranks = new DeviceList<Frank>();
        private readonly List<Technic> _matchedTechnics = new List<Technic>();
        private readonly List<Technic> _newTechnics = new List<Technic>();
        /// <summary>
        /// Not readonly because the setter replaces the whole list.
        /// </summary>
        private List<Technic> _unmatchedTechnics = new List<Technic>();
        private readonly List<AVTransceiver> _newExUcs = new List<AVTransceiver>();
        private readonly List<GraphLink> _newGraphLinks = new List<GraphLink>();
        /// <summary>
        /// Strings are compared by exact, case-sensitive text, so each exact address text appears
        /// once.
        /// </summary>
        private readonly List<string> _duplicatedAddresses = new List<string>();
        private readonly List<ESPCompatibilityInfo> _unmatchedCompatibilityInfo = new List<ESPCompatibilityInfo>();
        private readonly List<ESPAudioIOInfo> _outOfDateAudioIOInfo = new List<ESPAudioIOInfo>();
        private readonly List<ESPAudioIOInfo> _unmatchedAudioIOInfo = new List<ESPAudioIOInfo>();

        public ScanInfo()
        {
            // The three sets are registered once here; ESPs and the matched and new merges rely on
            // them being present.
            Devices = new DeviceSetManager();
            Devices.RegisterDeviceType(new DeviceSetESP(ScanInfoController.DspNextLocation.X, ScanInfoController.DspNextLocation.Y));
            // The CCxD and EX-UHD receiver sets start from the same endpoint location, passed as
            // its X and Y values.
            Devices.RegisterDeviceType(new DeviceSetCcxd(ScanInfoController.EndpointNextLocation.X, ScanInfoController.EndpointNextLocation.Y));
            Devices.RegisterDeviceType(new DeviceSetExUhdRx(ScanInfoController.EndpointNextLocation.X, ScanInfoController.EndpointNextLocation.Y));
        }

        /// <summary>
        /// The device sets (ESP, CCxD, EX-UHD receivers).
        /// </summary>
        public DeviceSetManager Devices { get; private set; }

        /// <summary>
        /// Set by scans that keep devices which are not in the project.
        /// </summary>
        public bool KeepOutOfProjectDevices { get; set; }

        public bool HasNewDevices
        {
            // New Technics do not count here; ESPs and the other set members are counted through
            // Devices.
            get { return _newGonzos.ValuesCount > 0 || _newDuplos.ValuesCount > 0 || _newFranks.ValuesCount > 0 || _newExUcs.Count > 0 || Devices.HasNewDevices(); }
        }

        #region ESP (held by the ESP device set)

        /// <summary>
        /// Looked up from the manager on each access instead of being held in a field.
        /// </summary>
        private DeviceSet<ESP> ESPs { get { return Devices.Get<ESP>(); } }

        public ESP[] MatchedESPList { get { return ESPs.Matched.Values.ToArray(); } }
        public ESP[] NewESPList { get { return ESPs.New.Values.ToArray(); } }

        public bool IsNewESP(NetworkNode esp)
        {
            // Builds the array of new ESPs on every call, so each check costs a copy of that list.
            return NewESPList.Contains(esp);
        }

        public void RemoveNewESP(ESP esp)
        {
            ESPs.New.Remove(esp);
        }

        #endregion

        #region Gonzo

        /// <summary>
        /// Each getter copies, so a later Add or Remove does not change an array already handed
        /// out.
        /// </summary>
        public Gonzo[] MatchedGonzoList { get { return _matchedGonzos.Values.ToArray(); } }
        public Gonzo[] NewGonzoList { get { return _newGonzos.Values.ToArray(); } }
        public Gonzo[] UnmatchedGonzo8x8List
        {
            get { return _unmatchedGonzos8x8.Values.ToArray(); }
            // Replaces the whole list in one step; AddMatchedGonzo and the Remove methods then
            // whittle it down.
            set { _unmatchedGonzos8x8.Set(value); }
        }
        public Gonzo[] UnmatchedGonzo4x4List
        {
            get { return _unmatchedGonzos4x4.Values.ToArray(); }
            set { _unmatchedGonzos4x4.Set(value); }
        }

        public int MatchedGonzoListCount()
        {
            // Counts without copying, unlike MatchedGonzoList.Length.
            return _matchedGonzos.ValuesCount;
        }

        public void AddMatchedGonzo(Gonzo gonzo)
        {
            // A matched device is no longer unmatched.
            _unmatchedGonzos8x8.Remove(gonzo);
            _unmatchedGonzos4x4.Remove(gonzo);
            _matchedGonzos.Add(gonzo);
        }

        public void AddNewGonzo(Gonzo gonzo)
        {
            _newGonzos.Add(gonzo);
        }

        public void AddUnmatchedGonzo4x4(Gonzo gonzo)
        {
            _unmatchedGonzos4x4.Add(gonzo);
        }

        public void RemoveUnmatchedGonzo8x8(Gonzo gonzo)
        {
            _unmatchedGonzos8x8.Remove(gonzo);
        }

        public void RemoveUnmatchedGonzo4x4(Gonzo gonzo)
        {
            _unmatchedGonzos4x4.Remove(gonzo);
        }

        public bool IsNewGonzo(Gonzo gonzo)
        {
            return _newGonzos.Contains(gonzo);
        }

        #endregion

        #region Duplo

        public Duplo[] MatchedDuploList { get { return _matchedDuplos.Values.ToArray(); } }
        public Duplo[] NewDuploList { get { return _newDuplos.Values.ToArray(); } }
        public Duplo[] UnmatchedDuploList
        {
            get { return _unmatchedDuplos.Values.ToArray(); }
            set { _unmatchedDuplos.Set(value); }
        }
        public Duplo[] OutOfDateDuploList { get { return _outOfDateDuplos.Values.ToArray(); } }

        public void AddMatchedDuplo(Duplo duplo)
        {
            // Same order as for Gonzos: taken out of unmatched before it joins matched.
            _unmatchedDuplos.Remove(duplo);
            _matchedDuplos.Add(duplo);
        }

        public void AddNewDuplo(Duplo duplo)
        {
            _newDuplos.Add(duplo);
        }

        public void RemoveUnmatchedDuplo(Duplo duplo)
        {
            _unmatchedDuplos.Remove(duplo);
        }

        public void RemoveNewDuplo(Duplo duplo)
        {
            _newDuplos.Remove(duplo);
        }

        public void AddOutOfDateDuploFW(Duplo duplo)
        {
            _outOfDateDuplos.Add(duplo);
        }

        #endregion

        #region Frank

        public Frank[] MatchedFrankList { get { return _matchedFranks.Values.ToArray(); } }
        public Frank[] NewFrankList { get { return _newFranks.Values.ToArray(); } }
        public Frank[] UnmatchedFrankList
        {
            get { return _unmatchedFranks.Values.ToArray(); }
            set { _unmatchedFranks.Set(value); }
        }

        public void AddMatchedFrank(Frank frank)
        {
            _unmatchedFranks.Remove(frank);
            _matchedFranks.Add(frank);
        }

        public void AddNewFrank(Frank frank)
        {
            _newFranks.Add(frank);
        }

        public void RemoveNewFrank(Frank frank)
        {
            _newFranks.Remove(frank);
        }

        #endregion

        #region Technic

        public Technic[] MatchedTechincList { get { return _matchedTechnics.ToArray(); } }
        public Technic[] NewTechnicList { get { return _newTechnics.ToArray(); } }
        public Technic[] UnmatchedTechinicList
        {
            get { return _unmatchedTechnics.ToArray(); }
            // The array is copied into a new List, and null gives an empty list instead of a null
            // field.
            set { _unmatchedTechnics = value == null ? new List<Technic>() : value.ToList(); }
        }

        public void AddMatchedTechnic(Technic technic)
        {
            // Null is ignored and a Technic already present is not added twice; the same holds for
            // new Technics and EX-UCs.
            if (technic != null && !_matchedTechnics.Contains(technic)) _matchedTechnics.Add(technic);
        }

        public void AddNewTechnic(Technic technic)
        {
            if (technic != null && !_newTechnics.Contains(technic)) _newTechnics.Add(technic);
        }

        public void RemoveUnmatchedTechnic(Technic technic)
        {
            _unmatchedTechnics.Remove(technic);
        }

        #endregion

        #region EX-UC

        public AVTransceiver[] NewExUcList { get { return _newExUcs.ToArray(); } }

        public void AddNewExUc(AVTransceiver exuc)
        {
            if (exuc != null && !_newExUcs.Contains(exuc)) _newExUcs.Add(exuc);
        }

        #endregion

        #region Links and device information

        public GraphLink[] NewGraphLinkList { get { return _newGraphLinks.ToArray(); } }

        public void AddNewGraphLink(GraphLink link)
        {
            // Appends without a null or duplicate check, as do the three device-information Add
            // methods below.
            _newGraphLinks.Add(link);
        }

        public ESPCompatibilityInfo[] UnmatchedCompatibilityInfoList { get { return _unmatchedCompatibilityInfo.ToArray(); } }
        public ESPAudioIOInfo[] OutOfDateAudioIOInfoList { get { return _outOfDateAudioIOInfo.ToArray(); } }
        public ESPAudioIOInfo[] UnmatchedAudioIOInfoList { get { return _unmatchedAudioIOInfo.ToArray(); } }

        public void AddUnmatchedCompatibilityInfo(ESPCompatibilityInfo info)
        {
            _unmatchedCompatibilityInfo.Add(info);
        }

        public void AddOutOfDateAudioIOInfo(ESPAudioIOInfo info)
        {
            _outOfDateAudioIOInfo.Add(info);
        }

        public void AddUnmatchedAudioIOInfo(ESPAudioIOInfo info)
        {
            _unmatchedAudioIOInfo.Add(info);
        }

        #endregion

        #region Device sets

        public bool AddNetworkDevice(VersionedNetworkDevice device, bool fromGoOnline, bool notNew)
        {
            // The device set manager decides where the device goes and what the result means.
            return Devices.AddNetworkDevice(device, fromGoOnline, notNew);
        }

        /// <summary>
        /// Every matched device: Gonzos, Duplos, Franks and the matched devices of each device set.
        /// </summary>
        public IEnumerable<VersionedNetworkDevice> GetMatched()
        {
            // Cast needs every Gonzo to be a VersionedNetworkDevice; ToList fixes the result at
            // call time, so later list changes do not show in it.
            return MatchedGonzoList.Cast<VersionedNetworkDevice>()
                .Concat(MatchedDuploList)
                .Concat(MatchedFrankList)
                .Concat(Devices.GetMatched<VersionedNetworkDevice>())
                .ToList();
        }

        /// <summary>
        /// Every new device: Gonzos, Duplos, Franks, EX-UCs and the new devices of each device set.
        /// </summary>
        public IEnumerable<VersionedNetworkDevice> GetNew()
        {
            // As in GetMatched the result is fixed by ToList; EX-UCs go through OfType, so one
            // that is not a VersionedNetworkDevice is left out instead of failing a cast.
            return NewGonzoList.Cast<VersionedNetworkDevice>()
                .Concat(NewDuploList)
                .Concat(NewFrankList)
                .Concat(_newExUcs.OfType<VersionedNetworkDevice>())
                .Concat(Devices.GetNew<VersionedNetworkDevice>())
                .ToList();
        }

        public bool IsNew(VersionedNetworkDevice device)
        {
            // Rebuilds the whole merged list of new devices on each call.
            return GetNew().Contains(device);
        }

        /// <summary>
        /// Takes the device out of whichever matched list holds it.
        /// </summary>
        public void RemoveMatched(VersionedNetworkDevice device)
        {
            // Chosen by runtime type, first match wins; a Technic, an EX-UC or any other type is
            // left where it is.
            if (device is Gonzo gonzo) _matchedGonzos.Remove(gonzo);
            else if (device is Duplo duplo) _matchedDuplos.Remove(duplo);
            else if (device is Frank frank) _matchedFranks.Remove(frank);
            else if (device is ESP esp) ESPs.RemoveMatched(esp);
            else if (device is Ccxd ccxd) Devices.RemoveMatched(ccxd);
            else if (device is AVDecoder decoder) Devices.RemoveMatched(decoder);
        }

        #endregion

        #region Duplicated addresses

        /// <summary>
        /// The live list, not a copy: a caller that changes it changes this scan's report.
        /// </summary>
        public List<string> DuplicatedAddressList { get { return _duplicatedAddresses; } }

        public void AddDuplicatedAddress(string address)
        {
            // Repeats are skipped, so the report has one line per address.
            if (!_duplicatedAddresses.Contains(address)) _duplicatedAddresses.Add(address);
        }

        public bool IsDuplicatedAddress(string address)
        {
            return _duplicatedAddresses.Contains(address);
        }

        public bool HasAddressDuplicatedError()
        {
            return _duplicatedAddresses.Count > 0;
        }

        /// <summary>
        /// One line per duplicated address, naming the new devices found there; espCount receives
        /// the number of new ESPs at a duplicated address.
        /// </summary>
        public List<string> GetAddressDuplicatedErrorList(ref int espCount)
        {
            var list = new List<string>();
            var newDevices = GetNew().ToList();
            // espCount is overwritten, not added to; it counts new ESPs whose address is
            // duplicated, while matched devices at such addresses are neither counted nor named.
            espCount = newDevices.OfType<ESP>().Count(x => IsDuplicatedAddress(x.IPAddress));
            foreach (string address in _duplicatedAddresses)
            {
                // One duplicated address with new devices labelled A and B gives a line ending
                // "(A, B)."; with no new device there the line ends after "device.".
                var names = newDevices.Where(x => x.IPAddress == address).Select(x => x.LabelString).ToArray();
                list.Add(names.Length == 0
                    ? "IP address " + address + " is used by more than one device."
                    : "IP address " + address + " is used by more than one device (" + string.Join(", ", names) + ").");
            }
            // Lines follow the order in which the addresses were first added.
            return list;
        }

        #endregion
    }
}
