/*
 * Models a VoIP receive channel node. It holds the channel's account, call and level properties,
 * gives them netlist indices derived from the pin index, and converts them to and from the netlist
 * text format. Property changes pass through OnPropertyValueChanged, which appends account-status
 * changes to a static log shared by every instance and forwards call events to the dialer view
 * model once it exists. The dialer and account-status windows are built lazily and owned by the
 * IDE form, and their fields are nulled on close so the next request rebuilds them.
 * SerializeNetListTriggerActionLink writes trigger, action and link-table entries for digital
 * properties, in one pass or two depending on the link type.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.VOIP;
using Norvivex.Creator.Nodes.VOIP.ViewModels;
using Norvivex.Creator.Nodes.VOIP.Views;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using IDE.Menus;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Xml.Linq;
using System.Xml.XPath;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Input node whose right-side properties use the outName prefix. Each pin index maps to a
    /// group of three netlist indices, of which this node uses the upper two (see PinIndex).
    /// </summary>
    public class VoipRx : Input
    {
        #region constants

        /// <summary>
        /// Property keys used with TryGetProperty and FindProperty. Level and mute form the
        /// per-channel output block. The other keys form the status block, always written in the
        /// order account, call, caller ID, ring, DTMF, voice, call trigger, ring count.
        /// </summary>
        public const string PropLevel = "level";
        public const string PropMute = "mute";
        public const string PropAccountStatus = "accountStatus";
        public const string PropCallStatus = "callStatus";
        public const string PropCallerId = "callerId";
        public const string PropRingLevel = "ringLevel";
        public const string PropDtmfLevel = "dtmfLevel";
        public const string PropVoiceLevel = "voiceLevel";
        public const string PropRingCount = "ringsCount";
        public const string PropOutLabel = "outName";
        /// <summary>
        /// Private, unlike the other keys. It still receives the general netlist index and is
        /// written into both status serializers.
        /// </summary>
        private const string PropCallTrigger = "callTrigger";
        /// <summary>
        /// Caps acctStatusList. Once 1000 entries are stored, UpdateAcctStatusList adds nothing
        /// more and keeps the existing entries.
        /// </summary>
        private const int MaxStatusListLength = 1000;

        /// <summary>
        /// Static, so one log is shared by every VoipRx on every DSP. Each entry holds the DSP
        /// label, the node label and the timestamped status text. GetAllAcctStatus filters on both
        /// labels. The list is created lazily, so it can be null until the first status is logged.
        /// </summary>
        private static List<Tuple<string, string, string>> acctStatusList;

        #endregion

        #region instances

        /// <summary>
        /// Set by GetAccountStatusWindow and reset to null by pcWinStatus_Closed, so
        /// ShowAccountStatus reuses an open window and rebuilds a closed one.
        /// </summary>
        private VoipAcctStatusWindow voipAcctStatusWindow;
        /// <summary>
        /// Set by GetView and reset to null by pcWin_Closed, so OpenVoipDialer reuses an open
        /// dialer and rebuilds a closed one.
        /// </summary>
        private VoipDialerWindow voipDialer;
        /// <summary>
        /// Kept so that Close can close the syslog dialog together with the node.
        /// </summary>
        private VoIPSyslogServerDialog voipSyslogDialog;
        /// <summary>
        /// Created by GetView and null until the dialer is first opened. While it is null,
        /// OnPropertyValueChanged forwards nothing and GetLastCallStatus does nothing.
        /// GetAllAcctStatus, GetLastAcctStatus and GetAccountStatusWindow use it without a null
        /// check, so they expect GetView to have run.
        /// </summary>
        public VoipDialerViewModel VoipViewModelCaller;
        /// <summary>
        /// Captured from the owning DSP in GetView and read by LaunchVoIPWebGUI, so it stays empty
        /// until a dialer has been built.
        /// </summary>
        private string espIPAddress = "";
        #endregion

        #region Constructor

        /// <summary>
        /// Enables tree-form display and logic hiding, and names right-side properties with the
        /// outName prefix.
        /// </summary>
        public VoipRx()
        {
            SupportsTreeForm = true;
            SupportsLogicHiding = true;
            RightPropNamePrefix = PropOutLabel;
        }

        #endregion

        #region properties

        /// <summary>
        /// Pin p owns netlist indices 3p+1 and 3p+2: the eight status properties get 3p+1, and
        /// level and mute get 3p+2. For example, setting pin 2 writes "7" to the status properties
        /// and "8" to level and mute.
        /// </summary>
        public override int PinIndex
        {
            get
            {
                return base.PinIndex;
            }
            set
            {
                // The base value is stored first, because the index arguments below read PinIndex
                // back through the getter.
                base.PinIndex = value;
                UpdateGeneralPropertyNetlistIndices((PinIndex * 3) + 1);
                UpdateMuteLevelPropertyNetlistIndices((PinIndex * 3) + 2);
            }
        }

        /// <summary>
        /// The same 3p+2 index that the setter gives to level and mute; for pin 0 it is 2.
        /// </summary>
        public int AdjustedPinIndex
        {
            get
            {
                return (PinIndex * 3) + 2;
            }
        }

        /// <summary>
        /// Reads false when the node has no mute property; otherwise the stored value goes through
        /// Convert.ToBoolean. Setting is silently ignored when the property is missing.
        /// </summary>
        public bool Mute
        {
            get
            {
                CreatorProperty prop;
                return this.TryGetProperty(PropMute, out prop) == true ? Convert.ToBoolean(prop.Value) : false;
            }
            set
            {
                CreatorProperty prop;
                if (this.TryGetProperty(PropMute, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Get the NodeViewModel instance.
        /// </summary>
        public VoipRxViewModel NodeViewModel
        {
            get
            {
                // Yields null when the stored base view model is not a VoipRxViewModel.
                return this.nodeViewModel as VoipRxViewModel;
            }
            set
            {
                nodeViewModel = value;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// True for either index this pin uses: 3p+2 (level and mute) or 3p+1 (status). For pin 1
        /// that is 5 or 4. The third index of the group, 3p, is never matched.
        /// </summary>
        public bool MatchesAdjustedIndex(int pinIndex)
        {
            return pinIndex == AdjustedPinIndex || pinIndex == AdjustedPinIndex - 1;
        }
        /// <summary>
        /// Writes the same index text to all eight status properties and skips any that the node
        /// lacks. Only the PinIndex setter calls it.
        /// </summary>
        private void UpdateGeneralPropertyNetlistIndices(int newIndex)
        {
            CreatorProperty prop;
            if (TryGetProperty(PropAccountStatus, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropCallStatus, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropCallerId, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropRingLevel, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropDtmfLevel, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropVoiceLevel, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropCallTrigger, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropRingCount, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }
        }

        /// <summary>
        /// Level and mute share the output-block index, so both are stamped with the same value.
        /// </summary>
        private void UpdateMuteLevelPropertyNetlistIndices(int newIndex)
        {
            CreatorProperty prop;
            if (TryGetProperty(PropLevel, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }

            if (TryGetProperty(PropMute, out prop))
            {
                prop.NetListIndex1 = newIndex.ToString();
            }
        }

        /// <summary>
        /// These three getters return a property value as text, or an empty string when the
        /// property is absent. GetLastAcctStatus treats the empty string as "nothing to log".
        /// </summary>
        public string GetCallStatusProp()
        {
            CreatorProperty prop;
            if (TryGetProperty(PropCallStatus, out prop))
            {
                return Convert.ToString(prop.Value);
            }
            return "";
        }

        public string GetCallerIdProp()
        {
            CreatorProperty prop;
            if (TryGetProperty(PropCallerId, out prop))
            {
                return Convert.ToString(prop.Value);
            }
            return "";
        }

        public string GetAcctStatusProp()
        {
            CreatorProperty prop;
            if (TryGetProperty(PropAccountStatus, out prop))
            {
                return Convert.ToString(prop.Value);
            }
            return "";
        }

        /// <summary>
        /// Returns false without any effect when propName is unknown. Otherwise it passes the raw
        /// string to the property's SetValue and reports true.
        /// </summary>
        public bool SetPropertyValue(string propName, string value)
        {
            CreatorProperty prop;
            if (TryGetProperty(propName, out prop))
            {
                prop.SetValue(value);
                return true;
            }
            return false;
        }

        #region overriden methods

        /// <summary>
        /// Creates the context menu for right-click sensitivity on
        /// nodes.
        /// </summary>
        /// <param name="fromGraphView">Flag reflecting from which viewing area the
        /// menu was invoked.</param>
        /// <returns></returns>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // Without a view there is no menu, and callers receive null.
            if (View == null)
            {
                return null;
            }

            // The separator and the dialer entry are appended after the base menu's items.
            ContextMenu menu = base.CreateContextMenu(fromGraphView);
            MenuItemEx sep = new MenuItemEx("-");
            MenuItemEx openVoipDialer = new MenuItemEx("Open VoIP Dialer", OnOpenVoipDialer);

            menu.MenuItems.Add(sep);
            menu.MenuItems.Add(openVoipDialer);
            return menu;
        }

        void OnOpenVoipDialer(object sender, EventArgs e)
        {
            OpenVoipDialer();
        }

        /// <summary>
        /// Reuses the open dialer or builds one through GetView. It then refreshes caller ID and
        /// call status before showing. EnableModelessKeyboardInterop lets this WPF window take
        /// keyboard input while shown modelessly from the WinForms IDE.
        /// </summary>
        public void OpenVoipDialer()
        {
            if (voipDialer == null)
            {
                voipDialer = GetView();
            }

            if (voipDialer != null)
            {
                ElementHost.EnableModelessKeyboardInterop(voipDialer);
                // On first open this works because GetView has just set VoipViewModelCaller.
                GetLastCallStatus();
                voipDialer.ClearDoppel();
                voipDialer.Show();
            }
        }

        /// <summary>
        /// Each call builds a new view model, caller and window, replaces VoipViewModelCaller, and
        /// stores the window in voipDialer itself. The caller gets the 1-based channel PinIndex+1,
        /// so pin 0 becomes channel 1. Setting the WPF window's owner to the IDE form handle keeps
        /// it above the IDE.
        /// </summary>
        public VoipDialerWindow GetView()
        {
            VoipViewModelCaller = new VoipDialerViewModel(this);
            int index = PinIndex + 1;
            VoipViewModelCaller.Caller = new VoipCaller(OwnerDSP as InfernoEsp, this, index);
            voipDialer = new VoipDialerWindow(VoipViewModelCaller)
            {
                Title = "VoIP Dialer"
            };
            
            VoipViewModelCaller.Index = index;
            // Closing the dialer nulls voipDialer, so the next OpenVoipDialer builds a fresh one.
            voipDialer.Closed += new EventHandler(pcWin_Closed);
            WindowInteropHelper helper = new WindowInteropHelper(voipDialer);
            helper.Owner = IDEForm.Instance.Handle;
            espIPAddress = VoipViewModelCaller.Caller.OwnerDsp.IPAddress;
            // If the DSP is offline, the shared log is emptied for every node, because the list is
            // static.
            ClearAcctStatusList(VoipViewModelCaller.Caller.OwnerDsp);
            if (string.IsNullOrEmpty(espIPAddress) || string.Compare(espIPAddress, "0.0.0.0") == 0)
            {
                // The web GUI button is enabled only for an address that is non-empty and not
                // 0.0.0.0.
                voipDialer.WebGUIButton.IsEnabled = false;
            }
            else
            {
                voipDialer.WebGUIButton.IsEnabled = true;
            }
            return voipDialer;
        }

        /// <summary>
        /// Acts only when the given DSP reports it is not connected and the log exists. It clears
        /// the whole shared list, not just this node's entries.
        /// </summary>
        public void ClearAcctStatusList(InfernoEsp OwnerDSP)
        {
            if (OwnerDSP.IsConnected == false && acctStatusList != null)
            {
                acctStatusList.Clear();
            }

        }

        /// <summary>
        /// Uses VoipViewModelCaller as the DataContext, so the dialer's view model must already
        /// exist. The window is owned by the IDE form, and its Closed handler nulls the field.
        /// </summary>
        public VoipAcctStatusWindow GetAccountStatusWindow()
        {
            voipAcctStatusWindow = new VoipAcctStatusWindow();
            voipAcctStatusWindow.DataContext = VoipViewModelCaller;
            voipAcctStatusWindow.Closed += new EventHandler(pcWinStatus_Closed);
            WindowInteropHelper helper = new WindowInteropHelper(voipAcctStatusWindow);
            helper.Owner = IDEForm.Instance.Handle;
            return voipAcctStatusWindow;
        }

        /// <summary>
        /// Builds the window on first use. It then reloads the status text through
        /// GetLastAcctStatus before showing, so reopening reflects the current log.
        /// </summary>
        public void ShowAccountStatus()
        {
            if (voipAcctStatusWindow == null)
            {
                voipAcctStatusWindow = GetAccountStatusWindow();
            }

            if (voipAcctStatusWindow != null)
            {
                ElementHost.EnableModelessKeyboardInterop(voipAcctStatusWindow);
                GetLastAcctStatus();
                voipAcctStatusWindow.ClearDoppel();
                voipAcctStatusWindow.Show();
            }
        }

        /// <summary>
        /// The dialog comes from GetInstance. Application.OpenForms is looked up by the dialog's
        /// Name: an unlisted dialog is shown, and a listed one is only focused.
        /// </summary>
        public void ShowVoIPSyslog()
        {
            voipSyslogDialog = VoIPSyslogServerDialog.GetInstance();
            if (Application.OpenForms[voipSyslogDialog.Name] == null)
            {
                voipSyslogDialog.Show();
            }
            else
            {
                voipSyslogDialog.Focus();
            }
        }

        public bool LaunchVoIPWebGUI()
        {
            if (!string.IsNullOrEmpty(espIPAddress))
            {
                System.Diagnostics.Process.Start("http://" + espIPAddress);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dropping the reference makes OpenVoipDialer build a new window next time.
        /// </summary>
        void pcWin_Closed(object sender, EventArgs e)
        {
            voipDialer = null;
        }

        /// <summary>
        /// Dropping the reference makes ShowAccountStatus build a new window next time.
        /// </summary>
        void pcWinStatus_Closed(object sender, EventArgs e)
        {
            voipAcctStatusWindow = null;
        }

        /// <summary>
        /// Update the node's port shape.
        /// </summary>
        public override void UpdatePortShape()
        {
            // Redraws right-hand port 0 as muted or unmuted from the current Mute value, then lets
            // the network node refresh its own port shape.
            ChangePortMute(PortAlign.RIGHT, 0, Mute);
            if (NetworkNode != null)
            {
                NetworkNode.UpdatePortShape();
            }
        }

        /// <summary>
        /// Create the window instance (only called when the first tile instance
        /// is opened).
        /// </summary>
        /// <returns></returns>
        protected override NodeWindow CreateNodeWindow()
        {
            // An existing window is returned as is, so a second open does not create another
            // window.
            if (NodeGui != null)
            {
                return NodeGui;
            }

            // A new view model is made for each new window and stored in the base field through
            // the NodeViewModel setter.
            this.NodeViewModel = new VoipRxViewModel(this);
            VoipRxWindow nodeGui = new VoipRxWindow(NodeViewModel)
            {
                Title = this.TitleString
            };

            nodeGui.Closed += new EventHandler(nodeGui_Closed);
            WindowInteropHelper helper = new WindowInteropHelper(nodeGui);
            helper.Owner = IDEForm.Instance.Handle;

            ElementHost.EnableModelessKeyboardInterop(nodeGui);

            return nodeGui;
        }

        public override void Open()
        {
            // Registration happens after base.Open, using whatever NodeGui the base open left in
            // place.
            base.Open();
            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        public override void Close()
        {
            // After the base close, the shared log is emptied if the DSP is offline, and each
            // auxiliary window still referenced is closed. The dialer and status windows' Closed
            // handlers then null their fields.
            base.Close();
            if (VoipViewModelCaller != null)
            {
                ClearAcctStatusList(VoipViewModelCaller.Caller.OwnerDsp);
            }

            if (voipDialer != null)
            {
                voipDialer.Close();
            }

            if (voipAcctStatusWindow != null)
            {
                voipAcctStatusWindow.Close();
            }

            if (voipSyslogDialog != null)
            {
                voipSyslogDialog.Close();
            }
        }

        /// <summary>
        /// Stamps the status with DateTime.Now in the "u" pattern (yyyy-MM-dd HH:mm:ssZ) followed
        /// by a space and the status text. The list is created on first use. Entries beyond
        /// MaxStatusListLength are discarded.
        /// </summary>
        private static void UpdateAcctStatusList(string ownerEspLabel, string ownerNodeLabel, string valueString)
        {
            DateTime currentTime = DateTime.Now;
            string val = string.Format("{0:u}", currentTime) + " " + valueString;
            if (acctStatusList == null)
            {
                acctStatusList = new List<Tuple<string, string, string>>();
            }

            if (acctStatusList.Count < MaxStatusListLength)
            {
                Tuple<string, string, string> tuple = Tuple.Create(ownerEspLabel, ownerNodeLabel, val);
                acctStatusList.Add(tuple);
            }
        }

        /// <summary>
        /// When a property's value is changed, updates the node GUI and sends the 
        /// property value changed message and.
        /// </summary>
        /// <param name="sender">Node that initiated the value change.</param>
        /// <param name="args">Property change arguments.</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            // The sender is treated as a NodeProperty, and the DSP is taken from that property's
            // owner node.
            NetworkNode networkNodeDsp = ((NodeProperty)sender).OwnerNode.OwnerDSP;
            // Account-status changes are logged only while that DSP is connected. The entry is
            // keyed by the DSP label and the label of the property's owning object. This runs
            // before ValidateStatusInfo, so the rebuilt status text already includes the new
            // entry.
            if (networkNodeDsp != null && networkNodeDsp.IsConnected && args.Property.Name.Equals(PropAccountStatus))
            {
                UpdateAcctStatusList(networkNodeDsp.LabelString, args.Property.OwnerObject.LabelString, args.NewValue.ToString());
            }

            //As Timer and call status function were triggered multiple times on onchang of value, to rectify that we are validating property valuenow
            if (VoipViewModelCaller != null)
            {
                ValidateStatusInfo(args);
            }

            // After any change, every property whose name begins with the trigger-condition prefix
            // is written back to EqualTo.
            if (args.Property.Name.StartsWith(PropTriggerCondition))
            {
                args.Property.Value = TriggerCondition.EqualTo; // We have to stick with the original value
            }
        }

        /// <summary>
        /// Initialize the node's sub-nodes (will always be called last during
        /// node initialization).
        /// </summary>
        protected override void InitializeSubNode()
        {
            // Base initialisation runs first. Then a one-element meter colour array is set to
            // white.
            base.InitializeSubNode();
            MeterLevelColors = new Color[1];
            MeterLevelColors[0] = Color.White;
        }
        #endregion
        /// <summary>
        /// Validates the status information like CallerId,Account status, timer, call status.
        /// </summary>
        /// <param name="args"></param>
        public void ValidateStatusInfo(CreatorPropertyEventArgs args)
        {
            // Both values are read with ToString, so this expects non-null new and old values in
            // the event args.
            string newvalue = args.NewValue.ToString();
            string oldvalue = args.OldValue.ToString();
            // These prefix checks run for any property, not only call status. A value starting
            // with ACTIVE starts the timer, and a change from an ACTIVE value to a HANGUP value
            // stops it.
            if (newvalue.StartsWith("ACTIVE"))
            {
                VoipViewModelCaller.StartTimer();
            }

            if (newvalue.StartsWith("HANGUP") && oldvalue.StartsWith("ACTIVE"))
            {
                VoipViewModelCaller.StopTimer();
            }

            // Routing by name: caller ID goes to ReportCallerId, call status to
            // UpdateProcessingStatus, and account status rebuilds the text from the shared log.
            if (args.Property.Name.Equals(PropCallerId))
            {
                VoipViewModelCaller.ReportCallerId(args);
            }

            if (args.Property.Name.Equals(PropCallStatus))
            {
                VoipViewModelCaller.UpdateProcessingStatus(newvalue);
            }

            if (args.Property.Name.Equals(PropAccountStatus))
            {
                VoipViewModelCaller.AcctStatus = GetAllAcctStatus();
            }

            // Every change is forwarded to the view model, whatever its property name.
            VoipViewModelCaller.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Copies the current property values into the dialer's view model: caller ID through
        /// UpdateCallStatus and call status through UpdateProcessingStatus. Before GetView has run
        /// it does nothing.
        /// </summary>
        public void GetLastCallStatus()
        {
            if (VoipViewModelCaller != null)
            {
                string callStatus = GetCallStatusProp();
                string callerId = GetCallerIdProp();
                VoipViewModelCaller.UpdateCallStatus(callerId);
                VoipViewModelCaller.UpdateProcessingStatus(callStatus);
            }
        }

        /// <summary>
        /// Concatenates the entries whose DSP label and node label both match the dialer's, each
        /// followed by a newline. Two matching entries "A" and "B" give "A\nB\n". Returns an empty
        /// string when the log is null or nothing matches.
        /// </summary>
        public string GetAllAcctStatus()
        {
            string acctStatus = "";
            if (acctStatusList != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Tuple<string, string, string> x in acctStatusList)
                {
                    if (x.Item1.Equals(VoipViewModelCaller.Caller.OwnerDsp.LabelString) && x.Item2.Equals(VoipViewModelCaller.LabelString))
                    {
                        sb.Append(x.Item3);
                        sb.Append("\n");
                    }
                }

                if (sb.Length > 0)
                {
                    acctStatus = sb.ToString();
                }
            }
            return acctStatus;
        }

        public void GetLastAcctStatus()
        {
            // While connected, if the log is null or lacks an entry for this DSP label or for this
            // node label, the current account-status value is logged once so the window has
            // something to show. An empty value is not logged.
            if (VoipViewModelCaller.Caller.OwnerDsp.IsConnected)
            {
                if (acctStatusList == null || (acctStatusList != null && (!acctStatusList.Exists(x => x.Item1.Equals(VoipViewModelCaller.Caller.OwnerDsp.LabelString)) || !acctStatusList.Exists(x => x.Item2.Equals(VoipViewModelCaller.LabelString)))))
                {
                    string acctStatus = GetAcctStatusProp();
                    if (!string.IsNullOrEmpty(acctStatus))
                    {
                        string ownerEspLabel = VoipViewModelCaller.Caller.OwnerDsp.LabelString;
                        string ownerNodeLabel = VoipViewModelCaller.LabelString;
                        UpdateAcctStatusList(ownerEspLabel, ownerNodeLabel, acctStatus);
                    }
                }
            }
            // The displayed text is rebuilt from the log whether or not the DSP is connected.
            VoipViewModelCaller.AcctStatus = GetAllAcctStatus();
        }

        /// <summary>
        /// The title is fixed, whatever the node's label.
        /// </summary>
        public override string CreateTitleText()
        {
            return "VoIP In";
        }

        /// <summary>
        /// The node's own netlist name is its 1-based slot, so SlotIndex 0 gives SLOT1.
        /// </summary>
        public override string SerializeNetList()
        {
            return "SLOT" + (SlotIndex + 1);
        }

        /// <summary>
        /// Output block for one channel, written as {level,mute}.
        /// </summary>
        static string SerializeNetlistForVoipChannelIn(VoipRx voip1)
        {
            var properties = voip1.Properties;
            return "{" + 
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropLevel)) + "," +
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropMute)) +
                "}";
        }

        /// <summary>
        /// Eight placeholder fields, matching the eight status fields that
        /// SerializeNetlistForVoipModule writes for a present channel.
        /// </summary>
        const string DefaultInputNetList = "{\"\",\"\",\"\",0.0,0.0,0.0,F,0}";
        /// <summary>
        /// Status block: the three text fields are wrapped by Utility.AddQuotes, and the five
        /// others are written as serialized.
        /// </summary>
        static string SerializeNetlistForVoipModule(VoipRx voip1)
        {
            var properties = voip1.Properties;
            return "{" +
                Utility.AddQuotes(voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropAccountStatus))) + "," +
                Utility.AddQuotes(voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropCallStatus))) + "," +
                Utility.AddQuotes(voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropCallerId))) + "," +
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropRingLevel)) + "," +
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropDtmfLevel)) + "," +
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropVoiceLevel)) + "," +
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropCallTrigger)) + "," +
                voip1.SerializePropertyValueToNetList(VoipRx.FindProperty(properties, PropRingCount)) +
                "}";
        }

        /// <summary>
        /// Two placeholder fields matching {level,mute}, used for an absent channel.
        /// </summary>
        const string DefaultOutputNetList = "{0.0,F}";

        /// <summary>
        /// The channels are materialised once because they are enumerated twice. All status blocks
        /// come first, then all output blocks, all joined by colons. Null channels take the
        /// defaults, so block positions stay aligned. For channels [A, null] the result is
        /// statusA:{"",…,0}:{levelA,muteA}:{0.0,F}.
        /// </summary>
        public static string SerializeNetlistForVoip(IEnumerable<VoipRx> channels)
        {
            VoipRx[] arr = channels.ToArray();
            string prefix = string.Join(":", arr.Select(x => x == null ? DefaultInputNetList : SerializeNetlistForVoipModule(x)));
            string suffix = string.Join(":", arr.Select(x => x == null ? DefaultOutputNetList : SerializeNetlistForVoipChannelIn(x)));
            return string.Join(":", prefix, suffix);
        }

        /// <summary>
        /// Single-channel form: the quoted and plain status fields, then "}:{", then level and
        /// mute. DeserializeNetList removes all braces and splits on the colon and commas, so the
        /// parts are read back by position.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string netlist = Utility.AddQuotes(SerializePropertyValueToNetList(FindProperty(properties, PropAccountStatus))) + ",";
            netlist += Utility.AddQuotes(SerializePropertyValueToNetList(FindProperty(properties, PropCallStatus))) + ",";
            netlist += Utility.AddQuotes(SerializePropertyValueToNetList(FindProperty(properties, PropCallerId))) + ",";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropRingLevel)) + ",";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropDtmfLevel)) + ",";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropVoiceLevel)) + ",";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropCallTrigger)) + ",";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropRingCount));
            netlist += "}";

            netlist += ":{";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropLevel)) + ",";
            netlist += SerializePropertyValueToNetList(FindProperty(properties, PropMute));
            // The string just built is parsed straight back. DeserializeNetList writes it into
            // this node's own properties through TryGetProperty, not into the collection that was
            // passed in.
            DeserializeNetList(properties, netlist);

            return netlist;
        }

        /// <summary>
        /// Null input is ignored. Text before the first brace is dropped, every brace is removed,
        /// and the rest is split on colons. Part 0 is the status block and part 1 the level/mute
        /// block. With fewer than two parts, nothing is changed.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            int index = 0;
            int pos = propValuesNetList.IndexOf("{");
            // Tested with pos > 0, so text that already starts with a brace, or has none at all,
            // is kept whole.
            if (pos > 0)
            {
                propValuesNetList = propValuesNetList.Remove(0, pos);
            }

            // Remove leading open brace
            propValuesNetList = propValuesNetList.Replace("{", string.Empty);

            // Remove trailing close brace
            propValuesNetList = propValuesNetList.Replace("}", string.Empty);
            string[] propValueStringsGd = propValuesNetList.Split(':');
            if (propValueStringsGd.Length > 1)
            {
                var localSideValues = propValueStringsGd[0].Split(',');
                var remoteSideValues = propValueStringsGd[1].Split(',');
                CreatorProperty prop;
                // Level and mute are set only when the output part has at least two
                // comma-separated fields.
                if (remoteSideValues.Length >= 2)
                {
                    if (TryGetProperty(PropLevel, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, remoteSideValues[0]));
                    }

                    if (TryGetProperty(PropMute, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, remoteSideValues[1]));
                    }
                }
                
                // The status block is read positionally; the call trigger value has no setter
                // here, so its position is skipped before ring count is read. A block
                // shorter than 4 fields leaves all status properties unchanged.
                if (localSideValues.Length >= 4)
                {
                    if (TryGetProperty(PropAccountStatus, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }

                    if (TryGetProperty(PropCallStatus, out prop))
                    {
                        // The index advances only inside each found property's branch, so
                        // positions assume all eight properties exist: account 0, call 1, caller
                        // ID 2, ring 3, DTMF 4, voice 5, trigger 6, ring count 7.
                        index++;
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }

                    if (TryGetProperty(PropCallerId, out prop))
                    {
                        index++;
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }

                    if (TryGetProperty(PropRingLevel, out prop))
                    {
                        index++;
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }

                    if (TryGetProperty(PropDtmfLevel, out prop))
                    {
                        index++;
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }

                    if (TryGetProperty(PropVoiceLevel, out prop))
                    {
                        index++;
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }

                    if (TryGetProperty(PropCallTrigger, out prop))
                    {
                        index++;
                    }

                    if (TryGetProperty(PropRingCount, out prop))
                    {
                        index++;
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, localSideValues[index]));
                    }
                }
            }
        }

        /// <summary>
        /// Static counters read and written through the four trigger overrides, so every VoipRx
        /// shares one sequence. ResetTriggerIndices restores them to 0 and 1.
        /// </summary>
        private static int triggerNumber;
        private static int triggerCount = 1;

        protected override int GetCurrentTriggerNumber()
        {
            return triggerNumber;
        }

        protected override int GetCurrentTriggerCount()
        {
            return triggerCount;
        }
        protected override void UpdateTriggerCount(int count)
        {
            triggerCount = count;
        }

        protected override void UpdateTriggerNumber(int number)
        {
            triggerNumber = number;
        }

        public static void ResetTriggerIndices()
        {
            triggerNumber = 0;
            triggerCount = 1;
        }

        /// <summary>
        /// Handles properties named digitalONn, digitalOFFn and digitaln; any other name returns
        /// without output. Each pass builds one trigger and sends the trigger, its actions and a
        /// link table through the three delegates. Discrete links on digitaln get a second pass for
        /// the opposite state. The ref counters shadow the static fields here: triggerCount rises
        /// after each trigger text and triggerNumber before each block name.
        /// </summary>
        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber, CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT, RoutableLogicNode.AddStringItemDelegate action, RoutableLogicNode.AddStringItemDelegate linktable, RoutableLogicNode.AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
        {
            // The link type is found once, on the first digitaln pass, and reused on the second
            // pass.
            LinkType linkType = LinkType.UNKNOWN;
            bool oppositeCondition = false;

            // At most two passes, the first with oppositeCondition false and the second with it
            // true; the exit test ends the loop.
            while (true)
            {

                string triggerVal = string.Empty;
                string actionVal = string.Empty;
                string srcObjScope;
                bool hasTrigger = false;

                // Check if digital is the property
                if (System.Text.RegularExpressions.Regex.IsMatch(property.Name, "^digitalON[0-9]+$") || System.Text.RegularExpressions.Regex.IsMatch(property.Name, "^digitalOFF[0-9]+$"))
                {
                    int triggerIndex;
                    bool toggleThreshold;

                    // Figure out if threshold is for ON state or OFF state
                    if (System.Text.RegularExpressions.Regex.IsMatch(property.Name, "^digitalON[0-9]+$"))
                    {
                        // The numeric suffix is the trigger index. ON uses the normal threshold
                        // and OFF the toggled one, so digitalOFF3 gives index 3 with
                        // toggleThreshold true.
                        triggerIndex = int.Parse(property.Name.Replace(PropDigitalOn, string.Empty));
                        toggleThreshold = false;
                    }
                    else
                    {
                        triggerIndex = int.Parse(property.Name.Replace(PropDigitalOff, string.Empty));
                        toggleThreshold = true;
                    }

                    string triggerStateValue = string.Empty;
                    // Get the trigger property
                    CreatorProperty triggerProperty = GetTriggerProperty(triggerIndex);
                    // The trigger state text is the netlist indices joined by '>', then '=' and
                    // the threshold. For example, index values 4 and 2 give "4>2=" followed by the
                    // threshold.
                    if (triggerProperty != null)
                    {
                        // Get the netlist index value
                        triggerStateValue = triggerProperty.NetListIndex1;
                        if (triggerProperty.NetListIndex2 != null)
                        {
                            triggerStateValue += ">" + triggerProperty.NetListIndex2;
                        }

                        if (triggerProperty.NetListIndex3 != null)
                        {
                            triggerStateValue += ">" + triggerProperty.NetListIndex3;
                        }

                        // Get trigger threshold value
                        triggerStateValue += "=" + GetTriggerThresholdForNetlist(triggerIndex, toggleThreshold);

                        // See if we have to increment
                        Type characteristicsPropertyType = GetTriggerPropertyType(triggerIndex);
                        // Only double-typed trigger properties get an action value, written as the
                        // increment in braces, such as {0.5}.
                        if ((characteristicsPropertyType != null) && (characteristicsPropertyType == typeof(double)))
                        {
                            // Get increment amount
                            double incrementAmount = GetTriggerIncrement(triggerIndex);

                            // Serialize the trigger
                            actionVal = "{" + incrementAmount + "}";
                        }
                    }

                    // Serialize trigger value
                    triggerVal = MakeTriggerParam(noMT, GetNetListID(), triggerStateValue, triggerCount, GetTriggerConditionForNetlist(triggerIndex, toggleThreshold));
                    triggerCount++;
                }
                // Check if Digital is the property
                else if (System.Text.RegularExpressions.Regex.IsMatch(property.Name, "^digital[0-9]+$"))
                {
                    // Remote properties are tried before remote panel objects when looking up the
                    // link type.
                    if (linkType == LinkType.UNKNOWN)
                    {
                        // Get link type
                        RemoteProperty[] remoteProps = property.GetRemoteProperties();
                        if (remoteProps.Length > 0)
                        {
                            linkType = remoteProps[0].LinkType;
                        }
                    }

                    if (linkType == LinkType.UNKNOWN)
                    {
                        // Get link type
                        RemotePanelObject[] remoteProps = property.GetRemotePanelObjects();
                        if (remoteProps.Length > 0)
                        {
                            linkType = remoteProps[0].LinkType;
                        }
                    }

                    // Link is unset, move on from here
                    if (linkType == LinkType.UNKNOWN)
                    {
                        return;
                    }

                    // A toggle link is discrete, so the loop comes back, but its second pass ends
                    // here without output. A toggle therefore gets a single trigger.
                    if (oppositeCondition && (linkType == LinkType.DISCRETE_TOGGLE))
                    {
                        return;
                    }

                    int triggerIndex = int.Parse(property.Name.Replace(PropDigital, string.Empty));
                    // The second pass toggles the threshold, which produces the trigger for the
                    // opposite state.
                    bool toggleThreshold = oppositeCondition;
                    string triggerStateValue = string.Empty;
                    // Get the trigger property
                    CreatorProperty triggerProperty = GetTriggerProperty(triggerIndex);
                    if (triggerProperty != null)
                    {
                        // Get the netlist index value
                        triggerStateValue = triggerProperty.NetListIndex1;
                        if (triggerProperty.NetListIndex2 != null)
                        {
                            triggerStateValue += ">" + triggerProperty.NetListIndex2;
                        }

                        if (triggerProperty.NetListIndex3 != null)
                        {
                            triggerStateValue += ">" + triggerProperty.NetListIndex3;
                        }

                        // Get trigger threshold value
                        triggerStateValue += "=" + GetTriggerThresholdForNetlist(triggerIndex, toggleThreshold);

                        // See if we have to increment
                        Type characteristicsPropertyType = GetTriggerPropertyType(triggerIndex);
                        if ((characteristicsPropertyType != null) && (characteristicsPropertyType == typeof(double)))
                        {
                            // Get increment amount
                            double incrementAmount = GetTriggerIncrement(triggerIndex);

                            // Serialize the trigger
                            actionVal = "{" + incrementAmount + "}";
                        }
                    }

                    // Serialize trigger value
                    triggerVal = MakeTriggerParam(noMT, GetNetListID(), triggerStateValue, triggerCount, GetTriggerConditionForNetlist(triggerIndex, toggleThreshold));
                    triggerCount++;
                }
                else
                {
                    return;
                }

                // Scope is "O" when this node sits on the DSP being serialized and either some
                // source node belongs to another DSP, or, unless noMT, any source is a parameter
                // set. Otherwise it is "F".
                srcObjScope = ((Equals(OwnerDSP, ownerDsp) && (srcOwnerObjects.OfType<AbstractNode>().Any(block => !Equals(block.OwnerDSP, OwnerDSP)) || (!noMT && srcOwnerObjects.OfType<Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet>().Any())))) ? "O" : "F";
                hasTrigger = false;
                triggerNumber++;
                // Block name is the netlist ID, an underscore, the link number padded to four
                // digits and the trigger number padded to two. Link 12 with trigger number 3 gives
                // ID_001203.
                string srcBlockName = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
                string trgVal = MakeMTTriggerVal(noMT, srcObjScope, triggerVal, actionVal);
                // Serialize action netlist
                string actionNm = srcBlockName;
                string linkArray = string.Empty;
                int linkIndex = 0;
                // The trigger line is written just before the first action, so a pass without
                // actions writes no trigger unless noMT forces one below.
                foreach (ICreatorObject obj in srcOwnerObjects)
                {
                    if (obj is AbstractNode)
                    {
                        RemoteProperty[] remoteProperties = property.GetRemoteProperties(obj);
                        if (remoteProperties.Length > 0)
                        {
                            foreach (RemoteProperty remoteProp in remoteProperties)
                            {
                                // A remote property is considered when its source node is on the
                                // DSP being serialized, or when this node is.
                                if (Equals(remoteProp.SrcProperty.OwnerNode.OwnerDSP, ownerDsp) || Equals(OwnerDSP, ownerDsp))
                                {
                                    // Add trigger statement before the 1st action statement
                                    if (!hasTrigger)
                                    {
                                        trigger(srcBlockName, trgVal);
                                        hasTrigger = true;
                                    }

                                    if (Equals(remoteProp.SrcProperty.OwnerNode.OwnerDSP, ownerDsp) || remoteProp.SrcProperty.OwnerNode is Duplo)
                                    {
                                        // Serialize the action
                                        string actionString = string.Empty;
                                        // Discrete HI writes the current condition, LO its inverse
                                        // and TOGGLE the literal T. Snapshot links on level append
                                        // (A). Everything else writes the remote property's value.
                                        if (remoteProp.LinkType == LinkType.DISCRETE_HI && remoteProp.PropertyType == typeof(bool))
                                        {
                                            actionString += remoteProp.SrcProperty.OwnerNode.SerializeNetList(remoteProp, oppositeCondition);
                                        }
                                        else if (remoteProp.LinkType == LinkType.DISCRETE_LO && remoteProp.PropertyType == typeof(bool))
                                        {
                                            actionString += remoteProp.SrcProperty.OwnerNode.SerializeNetList(remoteProp, !oppositeCondition);
                                        }
                                        else if (remoteProp.LinkType == LinkType.DISCRETE_TOGGLE && remoteProp.PropertyType == typeof(bool))
                                        {
                                            actionString += remoteProp.SrcProperty.OwnerNode.SerializeNetList(remoteProp, "T");
                                        }
                                        else if (Global.IsSnapshot(remoteProp.LinkType) && remoteProp.Name == PropLevel)
                                        {
                                            actionString += remoteProp.SrcProperty.OwnerNode.SerializeNetList(remoteProp, remoteProp.GetValue()) + "(A)";
                                        }
                                        else
                                        {
                                            if (remoteProp.SrcProperty.OwnerNode is Serialout && (Regex.IsMatch(remoteProp.SrcProperty.Name, "^output[0-9]+$") || Regex.IsMatch(remoteProp.SrcProperty.Name, "^outputOff[0-9]+$")))
                                            {
                                                // For some reason outputOn only wants the value and not the property name like other properties
                                                actionString += remoteProp.SrcProperty.OwnerNode.SerializePropertyValueToNetList(remoteProp, remoteProp.GetValue());
                                            }
                                            else
                                            {
                                                actionString += remoteProp.SrcProperty.OwnerNode.SerializeNetList(remoteProp, remoteProp.GetValue());
                                            }
                                        }

                                        if (actionString.Length > 0)
                                        {
                                            linkIndex++;
                                            string linkTblEntry = srcBlockName + "_" + linkIndex;
                                            // Nodes other than Duplo and Technic have the action
                                            // wrapped as ParamNodeName{action}; those two use it
                                            // bare. Each action is registered as block_n, with n
                                            // counting from 1 within the pass, and recorded for
                                            // the link table.
                                            string actionDef = Equals(remoteProp.SrcProperty.OwnerNode as Duplo, null) && Equals(remoteProp.SrcProperty.OwnerNode as Technic, null) ? (remoteProp.SrcProperty.OwnerNode.GetNetListParamNodeName() + "{" + actionString + "}") : actionString;
                                            action(linkTblEntry, actionDef);
                                            if (linkArray.Length > 0)
                                            {
                                                linkArray += ",";
                                            }
                                            linkArray += linkTblEntry;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (obj is PanelObject)
                    {
                        RemotePanelObject[] remoteProperties = property.GetRemotePanelObjects(obj as PanelObject);
                        if (remoteProperties.Length > 0)
                        {
                            foreach (RemotePanelObject remotePropertyP in remoteProperties)
                            {
                                // Without a parameter set, parameter sets and groups missing from
                                // the target DSP's lists are skipped.
                                if (parameterSet == null && ((remotePropertyP.SrcPanelObject is ParameterSet && !ownerDsp.PSetList.Contains(remotePropertyP.SrcPanelObject)) || (remotePropertyP.SrcPanelObject is Group && !ownerDsp.GroupList.Contains(remotePropertyP.SrcPanelObject))))
                                {
                                    continue;
                                }

                                // Serialize action
                                string actionString = string.Empty;
                                if (remotePropertyP.SrcPanelObject is Group)
                                {
                                    Group grp = remotePropertyP.SrcPanelObject as Group;
                                    // Discrete group links act on the group's mute. Fader or
                                    // both-type groups act on level, and digitalUpDown properties
                                    // add a signed step: step 1.5 gives =1.5(D) on the first pass
                                    // and =-1.5(D) on the second.
                                    if (Global.IsDiscrete(remotePropertyP.LinkType))
                                    {
                                        actionString += "GROUP{";

                                        if (remotePropertyP.LinkType == LinkType.DISCRETE_HI)
                                        {
                                            actionString += grp.SerializeNetList(grp.GetProperty(PropMute), oppositeCondition);
                                        }
                                        else if (remotePropertyP.LinkType == LinkType.DISCRETE_LO)
                                        {
                                            actionString += grp.SerializeNetList(grp.GetProperty(PropMute), !oppositeCondition);
                                        }
                                        else if (remotePropertyP.LinkType == LinkType.DISCRETE_TOGGLE)
                                        {
                                            actionString += grp.SerializeNetList(grp.GetProperty(PropMute), "T");
                                        }

                                        actionString += "}";
                                    }
                                    else if (grp.GroupingType == Group.GroupType.Both || grp.GroupingType == Group.GroupType.Fader)
                                    {
                                        actionString += "GROUP{";
                                        actionString += grp.SerializeNetList(grp.GetProperty(PropLevel), null);

                                        if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
                                        {
                                            if (!oppositeCondition)
                                            {
                                                actionString += "=" + ((double)property.LimitProperty.Step).ToString("0.0");
                                            }
                                            else
                                            {
                                                actionString += "=" + ((double)property.LimitProperty.Step * -1).ToString("0.0");
                                            }
                                            actionString += "(D)";
                                        }

                                        actionString += "}";
                                    }
                                }
                                else
                                {
                                    // Other panel objects write their own action text.
                                    actionString += remotePropertyP.SerializeNetList();
                                }

                                if (actionString.Length > 0)
                                {
                                    // Add trigger statement before the 1st action statement
                                    if (!hasTrigger)
                                    {
                                        trigger(srcBlockName, trgVal);
                                        hasTrigger = true;
                                    }

                                    linkIndex++;
                                    string linkTblEntry = srcBlockName + "_" + linkIndex;
                                    action(linkTblEntry, actionString);

                                    if (linkArray.Length > 0)
                                    {
                                        linkArray += ",";
                                    }
                                    linkArray += linkTblEntry;
                                }
                            }
                        }
                    }
                }

                // In noMT mode the trigger is written even when no action followed it.
                if (noMT && !hasTrigger)
                {
                    trigger(srcBlockName, trgVal);
                }

                // The link table maps the block name to {block_1,block_2,…}, listing every action
                // written in this pass.
                if (linkArray.Length > 0)
                {
                    linkArray = "{" + linkArray + "}";
                    linktable(actionNm, linkArray);
                }

                // Non-discrete links stop after one pass. Discrete links run once more with
                // oppositeCondition true, and that second pass always stops here.
                if (!Global.IsDiscrete(linkType) || oppositeCondition)
                {
                    break;
                }

                oppositeCondition = true;
            }
        }
        #endregion
    }
}
