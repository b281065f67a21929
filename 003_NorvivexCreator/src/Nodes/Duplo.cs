using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The CC64 wall controller: four banks of four controls (a level fader with its mute button
    /// and a selector each), a selector of its own and a custom page. A control is wired to
    /// module properties or panel objects through its control property; the labels of the
    /// selector positions are kept in DuploLabels and stored in the label properties as
    /// comma separated lists.
    /// Bank properties are named "Bank" + bank + name + control, for example "Bank2level3".
    /// </summary>
    [CanAddToProject]
    public class Duplo : VersionedNetworkDevice, ScanInfoController.IIsnOnNetwork
    {
        #region Constants

        public static readonly string PROP_ID = "duploID";
        public static readonly string PROP_LOCK = "lock";
        public static readonly string PROP_LEVEL = "level";
        public static readonly string PROP_MUTE = "mute";
        public static readonly string PROP_SELECTOR = "selector";
        public static readonly string PROP_LABELS = "labels";
        public static readonly string PROP_CONTROL = "control";
        public static readonly string PROP_SELECTOR_CONTROL = "selectorControl";
        public static readonly string PROP_CUSTOM = "custom";
        public static readonly string PROP_USESCALEDLEVEL = "useScaledLevel";
        public static readonly string PROP_USEOFF = "useOff";
        /// <summary>Tag prefix of the dialog's selector label boxes ("selectorLabel" + bank_control_source or + position).</summary>
        public static readonly string PROP_SELECTOR_LABEL = "selectorLabel";
        /// <summary>Tag prefix of the dialog's level label boxes ("levelLabel" + bank_control).</summary>
        public static readonly string PROP_LEVEL_LABEL = "levelLabel";

        /// <summary>Banks of the controller.</summary>
        public const int BANK_COUNT = 4;
        /// <summary>Controls in each bank.</summary>
        public const int CONTROL_COUNT = 4;
        /// <summary>Most objects (selector positions) that one control can be assigned.</summary>
        public const int CONTROL_MAX_ASSIGN = 32;

        /// <summary>Indexes of the controller's pages.</summary>
        public const int INDEX_BANK1 = 0;
        public const int INDEX_BANK2 = 1;
        public const int INDEX_BANK3 = 2;
        public const int INDEX_BANK4 = 3;
        public const int INDEX_SELECTOR = 4;
        public const int INDEX_CUSTOM = 5;

        /// <summary>The controls' names in the older bank model, and the names of their fader limits in the same order.</summary>
        public static readonly ArrayList PROP_CONTROL_NAMES = new ArrayList { "Control 1", "Control 2", "Control 3", "Control 4" };
        public static readonly ArrayList PROP_FADER_MAX_NAMES = new ArrayList { "Fader 1 Max", "Fader 2 Max", "Fader 3 Max", "Fader 4 Max" };
        public static readonly ArrayList PROP_FADER_MIN_NAMES = new ArrayList { "Fader 1 Min", "Fader 2 Min", "Fader 3 Min", "Fader 4 Min" };
        public static readonly ArrayList PROP_FADER_STEP_NAMES = new ArrayList { "Fader 1 Step", "Fader 2 Step", "Fader 3 Step", "Fader 4 Step" };

        /// <summary>The level that the device reads as off.</summary>
        public const double LEVEL_OFF = -60.5;

        #endregion

        #region Fields

        private DeviceCommunicator _communicator;
        private bool updatingLabels;
        public bool DUTResultSet;
        public bool DUTResult;
        public string DeviceUnderTest = "";
        protected ArrayList memberPanelObjs;
        protected ArrayList memberControlObjs;

        #endregion

        public Duplo()
        {
            DuploLabels = new DuploLabels(BANK_COUNT, CONTROL_COUNT, CONTROL_MAX_ASSIGN);
            IsOnNetwork = false;
            AllowAddToParameterSet = false;
            AllowAddToGroup = false;
            AllowAddToTimer = false;
            AllowSetProperties = true;
        }

        #region Names of the bank properties

        /// <summary>"Bank" + bank + name + control, for example CreateBankPropName("level", 2, 3) is "Bank2level3".</summary>
        public static string CreateBankPropName(string name, int bankIndex, int controlIndex)
        {
            return "Bank" + bankIndex + name + controlIndex;
        }

        /// <summary>Whether propName is a bank property of the kind name ("Bank" digits name digits).</summary>
        public static bool IsMachBankControlPropName(string propName, string name)
        {
            return propName != null && Regex.IsMatch(propName, "^Bank[0-9]+" + Regex.Escape(name) + "[0-9]+$");
        }

        /// <summary>The bank number of a bank property name of the kind name; -1 for another name.</summary>
        public static int ParseBankIndex(string propName, string name)
        {
            Match match = MatchBankPropName(propName, name);
            return match.Success ? int.Parse(match.Groups[1].Value) : -1;
        }

        /// <summary>The control number of a bank property name of the kind name; -1 for another name.</summary>
        public static int ParseControlIndex(string propName, string name)
        {
            Match match = MatchBankPropName(propName, name);
            return match.Success ? int.Parse(match.Groups[2].Value) : -1;
        }

        private static Match MatchBankPropName(string propName, string name)
        {
            return Regex.Match(propName ?? string.Empty, "^Bank([0-9]+)" + Regex.Escape(name) + "([0-9]+)$");
        }

        #endregion

        #region Properties

        public override Net.Define.DeviceTypes DeviceType
        {
            get { return Net.Define.DeviceTypes.DUPLO; }
            protected set { }
        }

        /// <summary>The selector labels of every bank control and of the controller's own selector.</summary>
        public DuploLabels DuploLabels { get; private set; }

        public string DuploID
        {
            get
            {
                object id = this[PROP_ID];
                return id != null ? id.ToString() : AddressIndex.ToString();
            }
        }

        public bool IsOnNetwork { get; set; }

        public override DeviceCommunicator Communicator
        {
            get { return _communicator; }
            set { _communicator = value; }
        }

        public int GetBankCount()
        {
            return BANK_COUNT;
        }

        public bool IsLocked()
        {
            object value = this[PROP_LOCK];
            return value is bool && (bool)value;
        }

        public CreatorProperty GetBankLevelProperty(int bankIndex, int controlIndex)
        {
            return GetProperty(CreateBankPropName(PROP_LEVEL, bankIndex, controlIndex));
        }

        public DuploControlProperty GetBankControlProperty(int bankIndex, int controlIndex)
        {
            return GetProperty(CreateBankPropName(PROP_CONTROL, bankIndex, controlIndex)) as DuploControlProperty;
        }

        public NodeProperty GetSelectorControlProperty()
        {
            return GetProperty(PROP_SELECTOR_CONTROL) as NodeProperty;
        }

        /// <summary>A fader limit of the older bank model (PROP_FADER_MAX_NAMES).</summary>
        public double GetFaderMaxValue(string bankName, string faderName)
        {
            return ToDouble(this[bankName, faderName], 0.0);
        }

        public double GetFaderMinValue(string bankName, string faderName)
        {
            return ToDouble(this[bankName, faderName], LEVEL_OFF);
        }

        public double GetFaderStepValue(string bankName, string faderName)
        {
            return ToDouble(this[bankName, faderName], 1.0);
        }

        private static double ToDouble(object value, double defaultValue)
        {
            return value != null ? Convert.ToDouble(value) : defaultValue;
        }

        /// <summary>
        /// Whether a bank level property may go below its minimum to off: the control's useOff
        /// property says so.
        /// </summary>
        public bool UseOff(CreatorProperty levelProperty)
        {
            if (levelProperty == null || !IsMachBankControlPropName(levelProperty.Name, PROP_LEVEL))
                return false;
            int bank = ParseBankIndex(levelProperty.Name, PROP_LEVEL);
            int control = ParseControlIndex(levelProperty.Name, PROP_LEVEL);
            object value = this[CreateBankPropName(PROP_USEOFF, bank, control)];
            return value is bool && (bool)value;
        }

        #endregion

        #region Labels

        public string GetSelectorLabel(int index)
        {
            return DuploLabels.GetSelectorLabel(index);
        }

        public void SetSelectorLabel(int index, string label)
        {
            DuploLabels.SetSelectorLabel(index, label);
            StoreLabels(PROP_LABELS, DuploLabels.GetSelectorLabels());
        }

        public string GetBankSelectorLabel(int bankIndex, int controlIndex, int index)
        {
            return DuploLabels.GetBankLabel(bankIndex, controlIndex, index);
        }

        public void SetBankSelectorLabel(int bankIndex, int controlIndex, int index, string label)
        {
            DuploLabels.SetBankLabel(bankIndex, controlIndex, index, label);
            StoreLabels(CreateBankPropName(PROP_LABELS, bankIndex, controlIndex), DuploLabels.GetBankLabels(bankIndex, controlIndex));
        }

        /// <summary>Writes labels to their label property as the stored list ("," inside a label as "$comma$").</summary>
        private void StoreLabels(string propName, string[] labels)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop == null)
                return;
            string[] escaped = new string[labels.Length];
            for (int i = 0; i < labels.Length; i++)
                escaped[i] = (labels[i] ?? string.Empty).Replace(",", "$comma$");
            updatingLabels = true;
            try
            {
                prop.SetValue(string.Join(",", escaped));
            }
            finally
            {
                updatingLabels = false;
            }
        }

        /// <summary>Reads a label property's list (as loaded from a project) into DuploLabels.</summary>
        private void LoadLabels(CreatorProperty prop)
        {
            string value = prop.GetValue() as string;
            if (value == null)
                return;
            string[] labels = value.Split(',');
            for (int i = 0; i < labels.Length && i < CONTROL_MAX_ASSIGN; i++)
            {
                string label = labels[i].Replace("$comma$", ",");
                if (prop.Name == PROP_LABELS)
                    DuploLabels.SetSelectorLabel(i + 1, label);
                else if (IsMachBankControlPropName(prop.Name, PROP_LABELS))
                    DuploLabels.SetBankLabel(ParseBankIndex(prop.Name, PROP_LABELS), ParseControlIndex(prop.Name, PROP_LABELS), i + 1, label);
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            CreatorProperty prop = args != null ? args.Property : null;
            if (!updatingLabels && prop != null && (prop.Name == PROP_LABELS || IsMachBankControlPropName(prop.Name, PROP_LABELS)))
                LoadLabels(prop);
            base.OnPropertyValueChanged(sender, args);
        }

        #endregion

        #region Loading

        /// <summary>
        /// Projects store no minimum for the bank levels: each level's lower limit is set to the
        /// off level, so a stored off value stays valid.
        /// </summary>
        public void PatchLevelLimitMins()
        {
            for (int bank = 1; bank <= BANK_COUNT; bank++)
            {
                for (int control = 1; control <= CONTROL_COUNT; control++)
                {
                    CreatorProperty level = GetBankLevelProperty(bank, control);
                    if (level == null || level.LimitProperty == null)
                        continue;
                    if (Convert.ToDouble(level.LimitProperty.Min) > LEVEL_OFF && UseOff(level))
                        level.LimitProperty.SetMinValue(LEVEL_OFF);
                }
            }
        }

        #endregion

        /// <summary>A bank control's property is linked to the module properties and panel objects that the control sets.</summary>
        protected override NodeProperty MakeProperty(Config.CreatorPropertyInfo info)
        {
            if (info != null && IsMachBankControlPropName(info.Name, PROP_CONTROL))
            {
                return new DuploControlProperty(new Attribute[] { new System.ComponentModel.ReadOnlyAttribute(info.ReadOnly), new System.ComponentModel.BrowsableAttribute(info.Browsable) }, this, info);
            }
            return base.MakeProperty(info);
        }

        #region Status and forms

        public override void UpdateBottomStatus()
        {
            if (BottomStatus != null)
                BottomStatus.Text = "ID: " + AddressIndex;
        }

        public override void SetProperties()
        {
            using (DuploPropertyDialog dialog = new DuploPropertyDialog(this))
            {
                dialog.ShowDialog(IDEForm.Instance);
            }
        }

        public void OnPropertyDialog(object sender, EventArgs e)
        {
            SetProperties();
        }

        private DuploPropertyDialog openDialog;

        /// <summary>
        /// The panel has no form of its own: Open shows its property dialog beside the main window,
        /// as a block's form is shown (Properties... shows it as a dialog).
        /// </summary>
        public override void Open()
        {
            if (!CanSetProperties())
            {
                return;
            }
            if (openDialog == null || openDialog.IsDisposed)
            {
                openDialog = new DuploPropertyDialog(this);
                openDialog.Show(IDEForm.Instance);
            }
            openDialog.Activate();
        }

        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            System.Windows.Forms.ContextMenu menu = base.CreateContextMenu(fromGraphView);
            menu.MenuItems.Add("-");
            AddMenuItem(menu, "Properties...", OnPropertyDialog, CanSetProperties());
            return menu;
        }

        #endregion

        #region Communication

        public override DeviceCommunicator CreateCommunicator()
        {
            return new TcpCommunicator(this);
        }

        public override bool Connect()
        {
            if (_communicator != null && _communicator.IsConnected)
                return true;
            _communicator = NetFactory.Instance.CreateCommunicator(this);
            return _communicator.Connect();
        }

        public override void ConnectIndirect()
        {
            if (_communicator != null && _communicator.IsConnected)
                return;
            _communicator = NetFactory.Instance.CreateCommunicator(this);
            _communicator.ConnectIndirect();
        }

        public override void Disconnect()
        {
            if (_communicator != null && _communicator.IsConnected)
                _communicator.Disconnect();
            _communicator = null;
        }

        public override bool IsConnected
        {
            get { return _communicator != null && _communicator.IsConnected; }
            set { }
        }

        /// <summary>Sends a delimited message and reads the reply; true when nothing failed.</summary>
        public bool SendMessageResponse(string data, bool useLeft, bool useRight, out string response)
        {
            response = string.Empty;
            try
            {
                if (!IsConnected)
                    ConnectIndirect();
                TcpCommunicator tcp = _communicator as TcpCommunicator;
                if (tcp != null)
                    response = tcp.SendDelimitedMessage(data, useLeft, useRight, true);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        public bool SendMessageNoResponse(string data, bool useLeft, bool useRight)
        {
            try
            {
                if (!IsConnected)
                    ConnectIndirect();
                TcpCommunicator tcp = _communicator as TcpCommunicator;
                if (tcp != null)
                    tcp.SendDelimitedMessage(data, useLeft, useRight, false);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        /// <summary>Sends the lock state of the panel (the project's value when none is given).</summary>
        public void sendLockPUI(bool lockFlag)
        {
            SendMessageNoResponse("LOCKPUI{DUPLO,," + DuploID + "," + (lockFlag ? 1 : 0) + "};", false, false);
        }

        public void sendLockPUI()
        {
            sendLockPUI(IsLocked());
        }

        protected override TargetType GetMyTargetType()
        {
            return TargetType.DUPLO;
        }

        protected override int Reboot_WaitAfterConnect()
        {
            return 2000;
        }

        protected override int Reboot_WaitAfterReboot()
        {
            return 2000;
        }

        /// <summary>Sends a request to the panel through its communicator; the reply, or empty.</summary>
        private string SendRequest(string parameters, bool needsResponse, Command cmd)
        {
            cmd.Parameters = parameters;
            cmd.NeedsResponse = needsResponse;
            ActionMessage message = new ActionMessage(new Address(TargetType.CREATOR, 0), new Address(GetMyTargetType(), AddressIndex), cmd);
            return _communicator.SendIndirectMessage(message) ?? string.Empty;
        }

        /// <summary>
        /// Sends the new address: "N" + MAC (without dashes) + the address as hex bytes; the
        /// panel answers SUCCESSFUL.
        /// </summary>
        protected override bool SendIPAddressCore(bool advancedMode, string newIPAddress, string newMacAddress)
        {
            if (!IsConnected)
                return false;
            SendRequest("AC", true, Command.SendIPAddressReq);
            string parsMsg = "N" + (newMacAddress ?? string.Empty).Replace("-", "");
            foreach (string part in newIPAddress.Split('.'))
                parsMsg += string.Format("{0:X2}", int.Parse(part));
            return SendRequest(parsMsg, true, Command.SendIPAddressReq).Contains("SUCCESSFUL");
        }

        public override void SendRebootMsg(int rebootDelay = -1)
        {
            if (!IsConnected)
                return;
            SendRequest("B00000000", false, Command.SendRebootReq);
            System.Threading.Thread.Sleep(rebootDelay >= 0 ? rebootDelay * 1000 : 2000);
        }

        /// <summary>
        /// Asks the panel for its mask and gateway; the reply is "MASK=a.b.c.d;GATEWAY=e.f.g.h".
        /// True when a part was taken.
        /// </summary>
        public override bool ReceiveGatewayInfo()
        {
            if (!IsConnected)
                return false;
            SendRequest("AC", true, Command.GatewayInfoReq);
            string response = SendRequest("NMG", true, Command.GatewayInfoReq);
            bool ret = false;
            foreach (string part in response.Split(';'))
            {
                if (part.StartsWith("MASK=") && Utility.IsValidIpAddressFormat(part.Substring(5)))
                {
                    GatewayMask = GatewayManager.Instance.GetMaskFromAddress(part.Substring(5));
                    ret = true;
                }
                else if (part.StartsWith("GATEWAY=") && Utility.IsValidIpAddressFormat(part.Substring(8)))
                {
                    Gateway = part.Substring(8);
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>A panel that the scan did not match: a duplicated address stays unresolved unless the panel is known.</summary>
        public override bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment)
        {
            if (fromBetaconScan)
                return true;
            IDEForm.Instance.UpdateProgressBar(increment, increment * 2, "Scan CC64 device", fromGoOnline);
            bool isNew = scanInfo.IsNew(this);
            if (scanInfo.IsDuplicatedAddress(IPAddress))
                return !isNew;
            return true;
        }

        /// <summary>
        /// Sends a changed address to the panel; it takes it after a reboot, at once or (silent
        /// mode) with the other devices. True when the address was sent.
        /// </summary>
        public override bool UploadNetworkInfo(UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort)
        {
            bool addrHasChanged = !parms.newDeviceIp.Equals(IPAddress);
            if (!addrHasChanged || abort)
                return false;
            if (!IsConnected)
                ConnectIndirect();
            if (!SendIPAddressCore(false, parms.newDeviceIp, MacAddress))
                return false;
            if (parms.silentRebootMode)
                devicesToReboot.Add(this);
            else
                SendRebootMsg();
            return true;
        }

        #endregion

        #region Programming of the DSPs (device under test)

        public void InitDUT()
        {
            DeviceUnderTest = "";
            DUTResultSet = false;
            DUTResult = false;
            memberPanelObjs = new ArrayList();
            memberControlObjs = new ArrayList();
        }

        public void SetDUTResult(bool result)
        {
            if (DUTResultSet)
                ApplicationLog.Debug("Overwriting DUT result for CC64: " + LabelString);
            DUTResultSet = true;
            DUTResult = result;
        }

        /// <summary>The objects that the controls, the selector and the custom page are wired to.</summary>
        private IEnumerable<ICreatorObject> GetControlledObjects()
        {
            List<string> names = new List<string> { PROP_SELECTOR_CONTROL, PROP_CUSTOM };
            for (int bank = 1; bank <= BANK_COUNT; bank++)
                for (int control = 1; control <= CONTROL_COUNT; control++)
                    names.Add(CreateBankPropName(PROP_CONTROL, bank, control));
            foreach (string name in names)
            {
                CreatorProperty prop = GetProperty(name);
                if (prop == null)
                    continue;
                foreach (ICreatorObject obj in prop.GetRemoteOwnerObjects())
                    yield return obj;
            }
        }

        /// <summary>Whether a control of the panel reaches the DSP (a module on it, or a set or group that does).</summary>
        public bool ProgrammingIncludesDSP(NetworkNode dsp)
        {
            if (dsp.NodeID == DeviceUnderTest)
                return DUTResultSet && DUTResult;
            DeviceUnderTest = dsp.NodeID;
            foreach (ICreatorObject obj in GetControlledObjects())
            {
                if ((obj is ParameterSet && (obj as ParameterSet).ProgrammingIncludesDSP(dsp))
                    || (obj is Group && (obj as Group).ProgrammingIncludesDSP(dsp))
                    || (obj is AbstractNode && (obj as AbstractNode).OwnerDSP == dsp))
                {
                    SetDUTResult(true);
                    return true;
                }
            }
            SetDUTResult(false);
            return false;
        }

        /// <summary>
        /// Writes why the DSP must carry this panel's programming; true when it must. A revisit
        /// during the same walk returns the stored result.
        /// </summary>
        public bool SerializeProgrammingForOwnerDSP(NetworkNode dsp, string prefix, out string resultStr)
        {
            resultStr = string.Empty;
            if (dsp.NodeID == DeviceUnderTest)
            {
                resultStr = prefix + "Revisit CC64 " + LabelString + (DUTResultSet ? " with value " + DUTResult : " but no value set yet");
                return DUTResultSet && DUTResult;
            }
            DeviceUnderTest = dsp.NodeID;
            if (memberPanelObjs == null)
                InitDUT();
            bool result = false;
            StringWriter writer = new StringWriter(new StringBuilder());
            foreach (ICreatorObject obj in GetControlledObjects())
            {
                string str = string.Empty;
                bool included = false;
                if (obj is PanelObject)
                {
                    PanelObject pobj = obj as PanelObject;
                    if (!memberPanelObjs.Contains(pobj))
                        memberPanelObjs.Add(pobj);
                    if (pobj is ParameterSet)
                        included = (pobj as ParameterSet).SerializeProgrammingForOwnerDSP(dsp, "  " + prefix, out str);
                    else if (pobj is Group)
                        included = (pobj as Group).SerializeProgrammingForOwnerDSP(dsp, "  " + prefix, out str);
                }
                else if (obj is AbstractNode)
                {
                    AbstractNode node = obj as AbstractNode;
                    if (!memberControlObjs.Contains(node))
                        memberControlObjs.Add(node);
                    included = node.OwnerDSP == dsp;
                    if (included)
                        str = prefix + " Module " + node.LabelString + " on the DSP";
                }
                if (included)
                    result = true;
                if (str.Length > 0)
                    writer.WriteLine(str);
            }
            SetDUTResult(result);
            if (result)
                OverrideDutValue();
            resultStr = writer.ToString();
            return result;
        }

        /// <summary>
        /// Marks the panel and what it controls as needed by the device under test; returns the
        /// lines that tell which objects were overridden.
        /// </summary>
        public string OverrideDutValue()
        {
            string result = string.Empty;
            if (DUTResult)
                return result;
            SetDUTResult(true);
            if (memberPanelObjs != null)
            {
                foreach (PanelObject pobj in memberPanelObjs)
                {
                    if (!pobj.DUTResult)
                    {
                        result += "## CC64 [" + IPAddress + "] Overriding " + pobj.GetType().Name + " [" + pobj.Index + "]\r\n";
                        pobj.OverrideDutValue();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The trigger/action link tables of the panel's selector for a DSP's netlist: segments,
        /// parameters and links, each line "id=value;". linkNumber 2001.. is a parameter set's
        /// snapshot (its assignments are used then).
        /// </summary>
        public string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP, int linkNumber)
        {
            StringBuilder seglist = new StringBuilder();
            StringBuilder paramlist = new StringBuilder();
            StringBuilder linklist = new StringBuilder();
            NodeProperty selector = GetSelectorControlProperty();
            if (selector != null)
            {
                ParameterSet snapshot = null;
                if (linkNumber > 2000 && linkNumber < 3000)
                    snapshot = IDEForm.Instance.ProjectParamSets[linkNumber - 2001];
                ArrayList objects = snapshot != null
                    ? new ArrayList(snapshot.GetSnapshotSrcRemoteOwnerObjects(selector))
                    : new ArrayList(selector.GetRemoteOwnerObjects());
                int seq = 0;
                foreach (ICreatorObject obj in objects)
                {
                    ParameterSet pset = obj as ParameterSet;
                    if (pset == null || !ownerDSP.PSetList.Contains(pset))
                        continue;
                    RemotePanelObject[] remotes = snapshot != null
                        ? snapshot.GetSnapshotRemotePanelObjects(pset, selector)
                        : selector.GetRemotePanelObjects(pset);
                    if (remotes.Length == 0)
                        continue;
                    ++seq;
                    string linkid = DuploID + "_" + linkNumber.ToString("0000") + seq.ToString("00");
                    seglist.Append(linkid + "=" + GetNetListNodeName() + "{" + DuploID + ",S,0,0,S," + seq + "};" + Environment.NewLine);
                    string target = linkid + "_1";
                    paramlist.Append(target + "=" + remotes[0].SerializeNetList() + ";" + Environment.NewLine);
                    linklist.Append(linkid + "={" + target + "};" + Environment.NewLine);
                }
            }
            return new string[] { seglist.ToString(), paramlist.ToString(), linklist.ToString() };
        }

        #endregion
    }

    /// <summary>
    /// The labels of a CC64's selector positions: for each bank control (bank and control from
    /// 1) and for the panel's own selector, positions 1..count. Unset labels are empty.
    /// </summary>
    public class DuploLabels
    {
        private readonly string[,][] bankLabels;
        private readonly string[] selectorLabels;
        private readonly int count;

        public DuploLabels(int bankCount, int controlCount, int count)
        {
            this.count = count;
            bankLabels = new string[bankCount, controlCount][];
            for (int b = 0; b < bankCount; b++)
                for (int c = 0; c < controlCount; c++)
                    bankLabels[b, c] = NewLabels();
            selectorLabels = NewLabels();
        }

        private string[] NewLabels()
        {
            string[] labels = new string[count];
            for (int i = 0; i < count; i++)
                labels[i] = string.Empty;
            return labels;
        }

        private string[] BankLabels(int bank, int control)
        {
            if (bank < 1 || control < 1 || bank > bankLabels.GetLength(0) || control > bankLabels.GetLength(1))
                return null;
            return bankLabels[bank - 1, control - 1];
        }

        public string GetBankLabel(int bank, int control, int index)
        {
            string[] labels = BankLabels(bank, control);
            return labels != null && index >= 1 && index <= count ? labels[index - 1] : string.Empty;
        }

        public void SetBankLabel(int bank, int control, int index, string label)
        {
            string[] labels = BankLabels(bank, control);
            if (labels != null && index >= 1 && index <= count)
                labels[index - 1] = label ?? string.Empty;
        }

        public string[] GetBankLabels(int bank, int control)
        {
            string[] labels = BankLabels(bank, control);
            return labels != null ? (string[])labels.Clone() : NewLabels();
        }

        public string GetSelectorLabel(int index)
        {
            return index >= 1 && index <= count ? selectorLabels[index - 1] : string.Empty;
        }

        public void SetSelectorLabel(int index, string label)
        {
            if (index >= 1 && index <= count)
                selectorLabels[index - 1] = label ?? string.Empty;
        }

        public string[] GetSelectorLabels()
        {
            return (string[])selectorLabels.Clone();
        }
    }
}
