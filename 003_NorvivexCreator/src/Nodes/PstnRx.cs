/*
 * Models a PSTN receive node whose state (call status, caller ID, ring, DTMF and voice levels,
 * ring count, country code and hook mode) lives in named properties that are read and written
 * through TryGetProperty. DeserializeNetList turns net-list text into those properties and
 * SerializeNetList turns them back into text, while single-property updates are addressed as SLOT
 * paths. Property changes pass through OnPropertyValueChanged into ValidateStatusInfo, which
 * drives the dialer view model whenever one exists. Country-code changes are saved to user
 * settings and rebroadcast to the owning device and the background color manager. The node window
 * and the dialer window are each built on demand and owned by the IDE main form, and the dialer
 * reference is cleared when that window closes.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.PSTN;
using Norvivex.Creator.Nodes.PSTN.ViewModels;
using Norvivex.Creator.Nodes.PSTN.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using IDE.Menus;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms.Integration;


namespace Norvivex.Creator.Nodes
{
    public class PstnRx : Input
    {
        /// <summary>
        /// Created on first use by UpdateColorManager and reused afterwards, so repeated broadcasts
        /// toggle one manager instead of creating new ones.
        /// </summary>
        private BackgroundColorChangeManager _colorManager;

        /// <summary>
        /// These names are the keys used to look up properties in the node's collection, so
        /// serialization and deserialization both depend on them.
        /// </summary>
        public const string PropLevel = "level";
        public const string PropMute = "mute";
        public const string PropCallStatus = "callStatus";
        public const string PropCallerId = "callerId";
        public const string PropRingLevel = "ringLevel";
        public const string PropDtmfLevel = "dtmfLevel";
        public const string PropVoiceLevel = "voiceLevel";
        public const string PropCountryCode = "countryCode";
        public const string PropRingsCount = "ringsCount";
        public const string PropManualHook = "manualHook";
        public const string PropAddressBook = "addressBook";
        public const string PropOutLabel = "outName";
        /// <summary>
        /// Dialer view model. GetView replaces it each time a dialer is built, and
        /// ValidateStatusInfo runs only while it is non-null.
        /// </summary>
        public PstnDialerViewModel PstnViewModelCaller;

        /// <summary>
        /// Kept private: it takes the eighth output slot of the net list, and DeserializeNetList
        /// steps over that slot.
        /// </summary>
        private const string PropCallTrigger = "callTrigger";

        /// <summary>
        /// True for the node's own adjusted index and the index just below it, so PinIndex 2
        /// matches both 7 and 6.
        /// </summary>
        public bool MatchesAdjustedIndex(int pinIndex)
        {
            return pinIndex == AdjustedPinIndex || pinIndex == AdjustedPinIndex - 1;
        }

        /// <summary>
        /// Spaces pins three apart: PinIndex 0 gives 1 and PinIndex 2 gives 7. PstnTx uses PinIndex
        /// * 3 + 2, which takes the last position of each group.
        /// </summary>
        public int AdjustedPinIndex => PinIndex * 3 + 1;

        public PstnRx()
        {
            SupportsTreeForm = true;
            SupportsLogicHiding = true;
            // Output labels are read from properties whose names start with outName.
            RightPropNamePrefix = PropOutLabel;
        }

        /// <summary>
        /// Holds the new value of every property change that ValidateStatusInfo sees, and is
        /// created on the first such change.
        /// </summary>
        public List<string> StatusHistory { get; set; }

        /// <summary>
        /// Returns the call status as text, or an empty string when the node has no such property.
        /// A null value also gives an empty string through Convert.ToString.
        /// </summary>
        public string GetCallStatusProp()
        {
            string status = string.Empty;
            if (TryGetProperty(PropCallStatus, out var callStatusProp))
                status = Convert.ToString(callStatusProp.Value);
            return status;
        }

        /// <summary>
        /// Follows the same pattern for caller ID: the result is empty when the property is
        /// missing.
        /// </summary>
        public string GetCallerIdProp()
        {
            string callerId = string.Empty;
            if (TryGetProperty(PropCallerId, out var callerIdProp))
                callerId = Convert.ToString(callerIdProp.Value);
            return callerId;
        }

        public string CallStatus
        {
            get => GetCallStatusProp();
            // A write is silently ignored when the property does not exist.
            set
            {
                if (TryGetProperty(PropCallStatus, out var callStatusProp))
                    callStatusProp.SetValue(value);
            }
        }

        /// <summary>
        /// Ring count is stored in PropRingsCount. It reads as 0 when that property is missing, and
        /// writes are ignored in that case.
        /// </summary>
        public int NumRings
        {
            get
            {
                var numRings = 0;
                if (TryGetProperty(PropRingsCount, out var numRingsProp))
                    numRings = Convert.ToInt32(numRingsProp.Value);
                return numRings;
            }
            set
            {
                if (TryGetProperty(PropRingsCount, out var numRingsProp)) numRingsProp.SetValue(value);
            }
        }

        public PstnDialerWindow PstnDialer { get; private set; }

        public PstnRxViewModel NodeViewModel
        {
            get => nodeViewModel as PstnRxViewModel;
            set => nodeViewModel = value;
        }

        /// <summary>
        /// Returns the node window if it is already open. Otherwise it builds the view model and
        /// window and hooks nodeGui_Closed to the Closed event.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null) return NodeGui;

            NodeViewModel = new PstnRxViewModel(this);

            PstnRxWindow node = new PstnRxWindow(NodeViewModel);
            node.Closed += nodeGui_Closed;

            // Setting the Win32 owner keeps the WPF window above the IDE main form and makes it
            // minimize together with that form.
            WindowInteropHelper helper = new WindowInteropHelper(node);
            helper.Owner = IDEForm.Instance.Handle;

            // Needed so keyboard input reaches a modeless WPF window that is shown from a Windows
            // Forms host.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(node);

            return node;
        }

        /// <summary>
        /// The broadcast runs first: it closes a visible dialer and pushes the current active state
        /// to the device and background color before the node window opens. After the base opens
        /// the window, that window is registered with the device's expansion card manager.
        /// </summary>
        public override void Open()
        {
            BroadcastPSTNActiveChange();
            base.Open();
            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }

        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // Without a view, no menu is built and null is returned.
            if (View == null) return null;

            System.Windows.Forms.ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);

            // A "-" caption produces a separator, which sets the dialer entry apart from the base
            // menu items.
            MenuItemEx blankItem = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
            MenuItemEx startServerItem = new MenuItemEx("Open PSTN Dialer", OnOpenPstnDialer, System.Windows.Forms.Shortcut.None);

            contextMenu.MenuItems.Add(blankItem);
            contextMenu.MenuItems.Add(startServerItem);

            return contextMenu;
        }

        private void OnOpenPstnDialer(object sender, EventArgs e)
        {
            OpenPstnDialer();
        }

        /// <summary>
        /// Reuses an open dialer or builds one with GetView. Before showing it, this pushes the
        /// node's current call status and caller ID into the view model and calls ClearDoppel on
        /// the window.
        /// </summary>
        public void OpenPstnDialer()
        {
            PstnDialer ??= GetView();
            if (PstnDialer != null)
            {
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(PstnDialer);
                GetLastCallStatus();
                PstnDialer.ClearDoppel();
                PstnDialer.Show();
            }
        }

        /// <summary>
        /// Builds a new view model, with a PstnCaller bound to the owning device and this node, and
        /// then a new dialer window. It overwrites both PstnViewModelCaller and PstnDialer, so
        /// going through OpenPstnDialer is what allows an open dialer to be reused.
        /// </summary>
        public PstnDialerWindow GetView()
        {
            PstnViewModelCaller = new PstnDialerViewModel(this)
            {   
                Caller = new PstnCaller(OwnerDSP as InfernoEsp, this)
            };
            PstnDialer = new PstnDialerWindow(PstnViewModelCaller) 
            {   
                Title = "PSTN Dialer"
            };

            PstnDialer.Closed += pstnDialer_Closed;
            WindowInteropHelper helper = new WindowInteropHelper(PstnDialer);
            helper.Owner = IDEForm.Instance.Handle;
            return PstnDialer;
        }

        private void pstnDialer_Closed(object sender, EventArgs e)
        {
            // Clearing the reference makes the next OpenPstnDialer build a fresh window.
            // PstnViewModelCaller stays assigned, so ValidateStatusInfo keeps feeding it after the
            // window closes.
            PstnDialer = null;
        }

        /// <summary>
        /// Writes the nine output values with PropCallTrigger eighth and PropManualHook ninth, then
        /// "}:{", then level and mute. This is the order that DeserializeNetList reads, and only
        /// call status and caller ID are quoted.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            return "" +
                   //output
                   Utility.AddQuotes(SerializePropertyValueToNetList(FindProperty(properties, PropCallStatus))) + "," +
                   Utility.AddQuotes(SerializePropertyValueToNetList(FindProperty(properties, PropCallerId))) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropRingLevel)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropDtmfLevel)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropVoiceLevel)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropRingsCount)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropCountryCode)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropCallTrigger)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropManualHook)) +
                   "}" +
                   //input
                   ":{" + SerializePropertyValueToNetList(FindProperty(properties, PropLevel)) + "," +
                   SerializePropertyValueToNetList(FindProperty(properties, PropMute));
        }

        /// <summary>
        /// Hides the base default. The text is nine output values followed by two input values, and
        /// its seventh value sits in the country-code position.
        /// </summary>
        new public static string DefaultNetList()
        {
            return "{\"\",\"\",0.0,0.0,0.0,0,181,F,F}:{0.0,F}";
        }

        /// <summary>
        /// Wraps text in double quotes, so abc becomes "abc". Null text gives just the two quotes.
        /// </summary>
        public string AddQuotes(string s)
        {
            string quote = "\"";
            return  string.Format("{0}{1}{2}", quote, s, quote);
        }

        /// <summary>
        /// Splits the text at ':' into an output group and an input group, then strips the braces
        /// from each. Input values fill level and mute, and output values fill properties in
        /// serialization order.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            string[] netLists = propValuesNetList.Split(':');

            // Need to trim any leading characters before the '{' we need.
            // There may be more than one value, if the last value was out of sync.
            // Doesn't even need to be our property.  Could be another, so just remove
            // any extra data.
            for (int i = 0; i < netLists.Length; i++)
            {
                // Example: in "ab{1,2}" the '{' is at index 2, so the prefix is removed to give
                // "{1,2}", which becomes "1,2" once the braces are stripped.
                int delimiterIndex = netLists[i].IndexOf("{");
                if (delimiterIndex > 0)
                    netLists[i] = netLists[i].Remove(0, delimiterIndex);

                netLists[i] = netLists[i].Replace("{", string.Empty); // we need to get rid of the inner {} if they exist
                netLists[i] = netLists[i].Replace("}", string.Empty);
            }

            // When there is only one group, no property is set.
            if (netLists.Length >= 2)
            {
                var outValues = netLists[0].Split(',');
                // Example: the input text "{0.0,F}" becomes "0.0,F", which splits into level "0.0"
                // and mute "F".
                var inValues = netLists[1].Split(',');

                if (inValues.Length >= 2)
                {
                    if (TryGetProperty(PropLevel, out var level))
                        level.SetValue(DeserializePropertyValueFromNetList(level, inValues[0]));
                    if (TryGetProperty(PropMute, out var mute))
                        mute.SetValue(DeserializePropertyValueFromNetList(mute, inValues[1]));
                }

                // Six values are checked here, but reading every property uses up to nine; the
                // values past the sixth are read only when present.
                if (outValues.Length >= 6)
                {
                    // index marks the position in outValues. Call status always reads slot 0, and
                    // each later property that exists first advances index by one.
                    var index = 0;
                    if (TryGetProperty(PropCallStatus, out var callerStatus))
                        callerStatus.SetValue(DeserializePropertyValueFromNetList(callerStatus, outValues[index]));
                    if (TryGetProperty(PropCallerId, out var callerId))
                    {
                        index++;
                        callerId.SetValue(DeserializePropertyValueFromNetList(callerId, outValues[index]));
                    }
                    if (TryGetProperty(PropRingLevel, out var ringLevel))
                    {
                        index++;
                        ringLevel.SetValue(DeserializePropertyValueFromNetList(ringLevel, outValues[index]));
                    }
                    if (TryGetProperty(PropDtmfLevel, out var dtmfLevel))
                    {
                        index++;
                        dtmfLevel.SetValue(DeserializePropertyValueFromNetList(dtmfLevel, outValues[index]));
                    }
                    if (TryGetProperty(PropVoiceLevel, out var voiceLevel))
                    {
                        index++;
                        voiceLevel.SetValue(DeserializePropertyValueFromNetList(voiceLevel, outValues[index]));
                    }
                    if (TryGetProperty(PropRingsCount, out var ringsCount))
                    {
                        index++;
                        ringsCount.SetValue(DeserializePropertyValueFromNetList(ringsCount, outValues[index]));
                    }
                    // Reads from here on are bounds-checked, so a shorter output group leaves
                    // country code and hook mode unchanged.
                    if (TryGetProperty(PropCountryCode, out var countryCode))
                    {
                        index++;
                        if (index < outValues.Length)
                            countryCode.SetValue(DeserializePropertyValueFromNetList(countryCode, outValues[index]));
                    }
                    if (TryGetProperty(PropManualHook, out var manualHook))
                    {
                        index += 2; // Increment by 2 to skip PropCallTrigger and just use the next value. PropCallTrigger is hidden so it will not be updated or pulled from NetList.
                        if (index < outValues.Length)
                            manualHook.SetValue(DeserializePropertyValueFromNetList(manualHook, outValues[index]));
                    }
                }
            }
        }

        /// <summary>
        /// This is the address prefix for single-property updates: SlotIndex 0 gives "SLOT1".
        /// </summary>
        public override string SerializeNetList()
        {
            return "SLOT" + (SlotIndex + 1);
        }

        /// <summary>
        /// Returns an empty string when the property is null or has no first index. Otherwise it
        /// appends each non-null index after '&gt;' and the value after '='. With SlotIndex 1, two
        /// indices and a value, the result is SLOT2&gt;first&gt;second=value; with no value it is
        /// just the path.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";

            if (property.NetListIndex1 == null)
                return "";

            var netListString = SerializeNetList();

            if (property.NetListIndex1 != null)
                netListString += ">" + property.NetListIndex1;
            if (property.NetListIndex2 != null)
                netListString += ">" + property.NetListIndex2;
            if (property.NetListIndex3 != null)
                netListString += ">" + property.NetListIndex3;

            if (val != null)
                netListString += "=" + SerializePropertyValueToNetList(property, val);

            return netListString;
        }

        protected override NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            var newProperty = base.MakeProperty(info);

            // New country-code properties start from the saved user setting, so nodes created
            // later pick up the last code that was chosen.
            if (newProperty.Name == PropCountryCode)
            {
                newProperty.Value = Norvivex.Creator.Properties.Settings.Default.PstnCountryCode;
            }
            
            return newProperty;
        }

        private static bool IsPSTNActive(int countryCode)
        {
            // Always active now. We need to keep the node regardless of country code, but gray it out when country code is not supported.
            return true;
        }

        /// <summary>
        /// Closes a visible dialer and tells the owning device whether PSTN is enabled; that step
        /// is skipped when the device is not an InfernoEsp. Finally it refreshes the background
        /// color.
        /// </summary>
        public void BroadcastPSTNActiveChange()
        {
            if (PstnDialer != null && PstnDialer.Visibility == System.Windows.Visibility.Visible)
            {
                PstnDialer.Close();
            }

            // StX2-3270: if country code is not supported by the NIC, mute the DSP's ESP.
            var device = OwnerDSP as InfernoEsp;
            device?.EnablePSTN(PSTNActive);
            
            // StX2-3272: make Creator change the SRT background color for currently instantiated PSTN pairs.
            UpdateColorManager();
        }

        private void UpdateColorManager()
        {
            _colorManager ??= new(this, Color.DarkOliveGreen);
            // Toggle receives the current active flag, and the manager is built once with
            // DarkOliveGreen.
            _colorManager.Toggle(PSTNActive);
        }
        
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The base handling runs before any PSTN-specific work.
            base.OnPropertyValueChanged(sender, args);

            //handle StatusHistory
            if (PstnViewModelCaller != null)
            {
                // Runs only while a dialer view model exists, because ValidateStatusInfo calls
                // into it without checking.
                ValidateStatusInfo(args);
            }

            //handle Country code
            if (args.Property.Name == PropCountryCode)
            {
                // The value is unboxed as int, the same way PSTNActive reads it.
                var value = (int)args.Property.Value;
                
                //this is a work around to solve the issue with all rxs and txs having the same country code.
                Norvivex.Creator.Properties.Settings.Default.PstnCountryCode = value;
                // Saving keeps the code beyond this session so that MakeProperty can seed it into
                // new nodes.
                Norvivex.Creator.Properties.Settings.Default.Save();
                BroadcastPSTNActiveChange();
            }
        }

        /// <summary>
        /// Hides the base member. It is true when no country-code property exists; otherwise
        /// IsPSTNActive decides, and that method returns true for any code.
        /// </summary>
        public new bool PSTNActive
        {
            get
            {
                var countryCodeProp = GetProperty(PropCountryCode);
                return countryCodeProp == null || IsPSTNActive((int)countryCodeProp.Value);
            }
        }

        /// <summary>
        /// Sets one white meter color and creates the background color manager as soon as the sub
        /// node is initialized.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            MeterLevelColors = new Color[1];
            MeterLevelColors[0] = Color.White;
            
            UpdateColorManager();
        }

        /// <summary>
        /// Level is drawn gray while inactive and in the base color otherwise.
        /// </summary>
        public override Color LevelColor
        {
            get
            {
                if (!PSTNActive)
                    return Color.DarkGray;
                return base.LevelColor;
            }
        }

        /// <summary>
        /// Records every change in StatusHistory and forwards caller-ID changes. A call status
        /// starting with "IN CALL" is rewritten to "ACTIVE" and starts the call timer. "HANGUP"
        /// stops the timer only when the previous status was ACTIVE or IN CALL, then calls
        /// ClearAfterHangup. Every change finally reaches the view model's NotifyPropertyChanged.
        /// </summary>
        public void ValidateStatusInfo(CreatorPropertyEventArgs args)
        {
            if (StatusHistory == null)
            {
                StatusHistory = new List<string>();
            }

            var newValue = args.NewValue.ToString();
            StatusHistory.Add(newValue);
            var oldValue = args.OldValue.ToString();

            //Handling CallerId property
            if (args.Property.Name.Equals(PropCallerId))
            {
                PstnViewModelCaller.ReportCallerId(args);
            }

            //Handling CallStatus property
            if (args.Property.Name.Equals(PropCallStatus))
            {
                if (newValue.StartsWith("IN CALL"))
                {
                    args.Property.SetValue("ACTIVE");
                    PstnViewModelCaller.StartTimer();
                }
                else if (newValue.StartsWith("HANGUP"))
                {
                    if (oldValue.StartsWith("ACTIVE") || oldValue.StartsWith("IN CALL")) 
                    {
                        PstnViewModelCaller.StopTimer();
                    }

                    PstnViewModelCaller.ClearAfterHangup(4);
                }

                // Reads CallStatus fresh from the property, so after the IN CALL rewrite the view
                // model receives the value the property now holds.
                PstnViewModelCaller.UpdateProcessingStatus(CallStatus);
            }

            PstnViewModelCaller.NotifyPropertyChanged(args);
        }

        /// <summary>
        /// Brings a reopened dialer up to date with the status the node holds. Caller ID is
        /// reported only for statuses that start with ACTIVE or equal INCOMING.
        /// </summary>
        public void GetLastCallStatus()
        {
            if (PstnViewModelCaller != null)
            {
                var currentCallStatus = GetCallStatusProp();
                PstnViewModelCaller.UpdateProcessingStatus(currentCallStatus);
                var callerId = GetCallerIdProp();

                if (currentCallStatus.StartsWith("ACTIVE") || currentCallStatus == "INCOMING")
                {
                    PstnViewModelCaller.ReportCallerId(callerId);
                }
            }
        }

        public override string CreateTitleText()
        {
            return "PSTN In";
        }

        public override void CloseAllForms()
        {
            // The dialer is closed before the base closes its own forms.
            if (PstnDialer != null)
            {
                PstnDialer.Close();
            }
            base.CloseAllForms();
        }
    }
}
