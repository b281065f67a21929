/*
 * Holds the state, timers and text command strings for an MSA12X array node in the graph. The
 * constructor creates eleven beam configurations, wires three timers, subscribes to IDE-wide
 * events and sets the initial temperature units. When the two-second connection timer fires, the
 * node queries the module count and versions, starts status and audio polling, and starts a
 * background UDP listener for active-input notifications. Removing the node stops those timers and
 * threads. Before a close, an IDE event prompts the user to store an active configuration that has
 * changed but not been stored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Net.UDP;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace Norvivex.Creator.Nodes
{
    public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
    {
        private readonly string PresetPropPrefix = "presetConfig";

        /// <summary>
        /// String.Format template: {0} is the module count in the pushed configuration and {1} is
        /// the array's own count. The embedded \n characters break the message-box text into three
        /// lines.
        /// </summary>
        private readonly string ModuleMismatchString = "The module count ({0}) in the pushed beam configuration does\n" +
                                                       "not match the associated MSA12X array's module count ({1}).\n" +
                                                       "The received beam configuration will be ignored.";

        /// <summary>
        /// Same two placeholders as the pushed-configuration message, worded for a configuration
        /// that was received rather than pushed.
        /// </summary>
        private readonly string ModuleMismatchPasteString =
            "The module count ({0}) in the received beam configuration does\n" +
            "not match the associated MSA12X array's module count ({1}).\n" +
            "The received beam configuration will be ignored.";
        /// <summary>
        /// HasUnstoredChanges checks this flag, so no unstored-changes prompt can appear while it
        /// is still false.
        /// </summary>
        private bool havePresetsBeenSynchronized = false;
        /// <summary>
        /// Configured in the constructor as a two-second one-shot timer whose handler is
        /// OnConnectionActiveDelayTimerElapsed.
        /// </summary>
        private System.Timers.Timer ConnectionActiveDelayTimer = new System.Timers.Timer();
        /// <summary>
        /// A new event is created on each call to WaitForContinueExecutionEvent, and this field
        /// keeps the most recent one.
        /// </summary>
        private AutoResetEvent continueExecutionEvent;
        /// <summary>
        /// Puts a WaitForContinue marker with empty text and 0 on the message queue, then blocks
        /// for at most 3000 ms. The WaitAny result is discarded, so the caller carries on after the
        /// timeout whether or not the event was signalled.
        /// </summary>
        private void WaitForContinueExecutionEvent()
        {
            messageQueue.Enqueue(Tuple.Create("", MessageType.WaitForContinue, 0));
            this.continueExecutionEvent = new AutoResetEvent(false);
            WaitHandle.WaitAny(new WaitHandle[] { this.continueExecutionEvent }, 3000);
        }

        /// <summary>
        /// Handler for IDEForm.CheckForUnsavedChanges. A null sender or a sender that is not a BMW
        /// means a global check, so every BMW node answers. A BMW sender targets only itself, so
        /// the other BMW nodes stay silent.
        /// </summary>
        public void OnCheckForUnsavedChanges(object sender, EventArgs args)
        {
            bool isThisTheOne = false;

            if (sender == null || !(sender is BMW))
            {
                isThisTheOne = true;
            }
            else if (sender == this)
            {
                isThisTheOne = true;
            }
            
            // Prompts only when there are unstored changes, the user has not already chosen No,
            // and a view model is attached.
            if (isThisTheOne && HasUnstoredChanges && !IgnoreUnstoredChanges && vm != null)
            {
                // The node's label is compared with each window's Subtitle to find the BmwWindow
                // that belongs to this node. An empty label skips the prompt.
                if (TryGetProperty("label", out var prop))
                {
                    string subtitle = prop.Value.ToString();

                    if (!string.IsNullOrEmpty(subtitle))
                    {
                        // ToList takes a snapshot, so a window opening or closing during the loop
                        // does not change the collection being iterated.
                        foreach (BmwWindow w in System.Windows.Application.Current.Windows.OfType<BmwWindow>().ToList())
                        {
                            // A window whose view model reports a module mismatch is skipped,
                            // because its received configuration is being ignored and is not
                            // offered for storage.
                            if ((w.Subtitle == subtitle) && (!vm.ModuleMismatch))
                            {
                                //forced by user close
                                switch (
                                    MessageBox.Show(
                                        $"The active MSA12X beam configuration for {subtitle} has been changed but not stored. Store changes?",
                                        "MSA12X Unstored Changes Check", MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Question))
                                {
                                    // Yes stores the configuration through the view model with a
                                    // null argument.
                                    case DialogResult.Yes:
                                        vm.StorePreset(null);
                                        // When the node is being deleted, this waits up to 3
                                        // seconds for the message queue to reach the marker, so
                                        // queued store messages get a chance to go out before
                                        // teardown stops the message thread.
                                        if (IsThisNodeGettingDeleted)
                                        {
                                            WaitForContinueExecutionEvent();
                                        }

                                        break;
                                    case DialogResult.No:
                                        // No sets a flag that makes every later check on this node
                                        // skip the prompt.
                                        IgnoreUnstoredChanges = true;
                                        break;
                                    default:
                                        // Cancel, or closing the dialog, throws out of the event
                                        // handler so the code that raised the check can abort the
                                        // close.
                                        throw new OperationCanceledException("MSA12X close cancellation");
                                }

                                break; //once we matched up close, no need to search loop further
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Acts only when the removed node is this one: it stops the audio-level, status-poll and
        /// preset-delay timers, the message thread and the active-input receiver. Null args, or
        /// args for another node, do nothing.
        /// </summary>
        private void BMW_NodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (args != null)
            {
                if (args.Node == this)
                {
                    AudioLevelTimer.Stop();
                    StatusPollTimer.Enabled = false;
                    StatusPollTimer.Stop();
                    stopMessageThread();
                    sendPresetDelayTimer.Stop();
                    StopRecieveActiveInputSource();
                }
            }
        }

        /// <summary>
        /// Calls the removal handler with null args, and that handler acts only on non-null args
        /// whose Node is this instance.
        /// </summary>
        ~BMW()
        {
            BMW_NodeRemoved(this, null);
        }

        /// <summary>
        /// Adds no cleanup of its own and defers entirely to the base class.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Always reports MSA12X, and the empty protected setter discards any assigned value.
        /// </summary>
        public override DeviceTypes DeviceType
        {
            get
            {
                return DeviceTypes.MSA12X;
            }
            protected set
            {
            }
        }


        /// <summary>
        /// True only when all four hold: the active configuration has a Beam1 algorithm, the
        /// network connection is active, presets have been synchronized, and ActivePreset is below
        /// 1, the lowest preset index.
        /// </summary>
        public override bool HasUnstoredChanges
        {
            get
            {
                bool hasUnstoredChanges = false;

                if (!string.IsNullOrEmpty(ActiveConfiguration.Beam1Algorithm) &&
                    IsNetworkConnectionActive && 
                    havePresetsBeenSynchronized && 
                    ActivePreset < 1)
                {
                    hasUnstoredChanges = true;
                }
                return hasUnstoredChanges;
            }
        }

        /// <summary>
        /// Set to true by the No answer in OnCheckForUnsavedChanges, after which that method no
        /// longer prompts for this node.
        /// </summary>
        public bool IgnoreUnstoredChanges { get; set; } = false;

        /// <summary>
        /// Builds a list of 1-based channel and subscription pairs, "channel,subscription", joined
        /// by ';', and skips channels labelled "unused". For example, labels A, unused, B with
        /// subscriptions 5, 6, 7 give "1,5;3,7": channel 2 is skipped, and no ';' follows index 2
        /// because it is the last subscription index.
        /// </summary>
        public override string GetTxSubscribeList(DeviceEndpoint endpoint)
        {
            int[] subscriptions = endpoint.StoredRxSubsList;
            // Produces the card's channel count and port labels for this TypeNumber.
            DanteEnums.CarrierCardHelper.GetPortLabels(TypeNumber, PortAlign.RIGHT, out var carrierCardChannelCount, out string[] carrierCardLabels); //Dante cards will be shown on right need an addition in csd to right align the labels in one place.  Only works for Dante cards currently
            string txList = string.Empty;
            // Caps the loop at the smaller of the card's channel count and the number of stored
            // subscriptions, so neither array is indexed past its end.
            int channelCount = carrierCardChannelCount <= subscriptions.Count() ? carrierCardChannelCount : subscriptions.Count();
            for (int i = 0; i < channelCount; i++)
            {
                if (!(carrierCardLabels[i]).Equals("unused"))
                {
                    txList += String.Format("{0},{1}", i + 1, subscriptions[i]);
                    if (i < (subscriptions.Length - 1))
                    {
                        txList += ";";
                    }
                }
            }
            return txList;
        }

        /// <summary>
        /// Display choices for the UI. The gain, backup and EQ lists use the same text as the
        /// ZeroDbString, ForceString and related constants further down.
        /// </summary>
        public List<string> InputSelectOptions = new List<string>
        {
            "Dante",
            "Analog"
        };

        public List<string> InputGainOptions = new List<string>
        {
            "0 dB",
            "+14 dB",
            "+24 dB"
        };

        public List<string> BackupStrategyOptions = new List<string>
        {
            "Force",
            "Signal Presence"
        };

        public List<string> SpeakerEqOptions = new List<string>
        {
            "Voice",
            "Music"
        };

        /// <summary>
        /// Defaults to Fahrenheit until the constructor copies the IDE's current setting.
        /// </summary>
        private char selectedTemperatureUnits = 'F';

        /// <summary>
        /// Any unit other than 'C' is treated as Fahrenheit.
        /// </summary>
        private void OnTemperatureUnitsChanged(char units)
        {
            SelectedTemperatureUnits = units == 'C' ? 'C' : 'F';
        }

        public char SelectedTemperatureUnits
        {
            get => selectedTemperatureUnits;
            // The equality check turns a repeat of the current unit into a no-op. The view model
            // and the IDE are therefore told only when the unit actually changes.
            set
            {
                if (selectedTemperatureUnits != value)
                {
                    selectedTemperatureUnits = value;
                    vm?.NotifyPropertyChanged(nameof(BmwViewModel.SelectedTemperatureUnitsIndex));
                    vm?.NotifyPropertyChanged(nameof(BmwViewModel.Temperatures));
                    IDEForm.Instance.ProcessTemperatureUnitsChange(selectedTemperatureUnits);
                }
            }
        }

        /// <summary>
        /// The node's IP address is always its Dante address.
        /// </summary>
        public override string IPAddress
        {
            get => DanteIpAddress;
        }

        public override string DanteIpAddress
        {
            get => base.DanteIpAddress;
            set
            {
                // Stores the value in the base class first, then tells an attached view model so
                // the bound field refreshes.
                base.DanteIpAddress = value;
                vm?.NotifyPropertyChanged(nameof(BmwViewModel.DanteIpAddress));
            }
        }

        /// <summary>
        /// Shows "DHCP" only when a Dante card is found for this node, it has DanteInfo and its
        /// primary interface uses DHCP. Every other case, including no card at all, shows "Static".
        /// </summary>
        public override NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            ExpansionCard card = DanteNetworkManager.Instance.GetDeviceFromNode(this);
            string dhcpDisplay = "Static";
            if (card != null && card.DanteInfo != null && card.DanteInfo.PrimaryUsesDHCP)
            {
                dhcpDisplay = "DHCP";
            }

            return new NetworkDevice.DhcpDisplayConfiguration(dhcpDisplay, IPAddress);
        }

        /// <summary>
        /// Notifies the view model only on a real change, so repeated assignments of the same state
        /// raise no events.
        /// </summary>
        public bool IsNetworkConnectionActive
        {
            get => isNetworkConnectionActive;
            set
            {
                if (isNetworkConnectionActive != value)
                {
                    isNetworkConnectionActive = value;
                    if (this.vm != null)
                    {
                        this.vm.ModelPropertyChanged(nameof(this.IsNetworkConnectionActive));
                    }
                }
            }
        }

        /// <summary>
        /// Same change-only notification pattern as IsNetworkConnectionActive.
        /// </summary>
        public bool WasNetworkConnectionActive
        {
            get => wasNetworkConnectionActive;
            set
            {
                if (wasNetworkConnectionActive != value)
                {
                    wasNetworkConnectionActive = value;
                    if (this.vm != null)
                    {
                        this.vm.ModelPropertyChanged(nameof(this.WasNetworkConnectionActive));
                    }
                }
            }
        }

        private bool isNetworkConnectionActive;
        private bool wasNetworkConnectionActive;
        private bool isNetworkConfigTabRequested;
        private const string PropIdentify = "identify";

        /// <summary>
        /// Read-once flag: after it is set, the first get returns true and clears it, and later
        /// gets return false until it is set again.
        /// </summary>
        public override bool IsNetworkConfigTabRequested
        {
            get
            {
                if (isNetworkConfigTabRequested)
                {
                    isNetworkConfigTabRequested = false;
                    return true;
                }
                return false;
            }
            set => isNetworkConfigTabRequested = value;
        }

        /// <summary>
        /// Copying is refused while a preset conflict exists. Otherwise the base class decides.
        /// </summary>
        public override bool AllowCopyParameter
        {
            //cannot copy if our internal entity models have dubious numbers
            get => HasPresetConflict ? false : base.AllowCopyParameter;
            set => base.AllowCopyParameter = value;
        }
        /// <summary>
        /// Runs on a timer thread two seconds after the delay timer starts, so the thread culture
        /// is set up first. Nothing happens while a firmware update is active.
        /// </summary>
        public void OnConnectionActiveDelayTimerElapsed(Object source, ElapsedEventArgs e)
        {
            SetupThreadCulture();

            if (!IsFirmwareUpdateActive)
            {
                GetModuleCount();
                GetFirmwareVersion();
                GetBootVersion();

                messageQueue.Enqueue(Tuple.Create("", MessageType.VersionInfoUpdated, 0));
                // Polls every 5 seconds from this point, which replaces the 12-second interval set
                // in the constructor.
                StatusPollTimer.Interval = 5000;
                StatusPollTimer.Start();
                // NOTE: Start AudioLevelTimer AFTER module count is updated.
                AudioLevelTimer.Start();

                // Asks for the current active input, then registers "local IP:port" with the
                // device through SASIP2 so it can send input changes to this node asynchronously.
                if (IsNetworkConnectionActive)
                {
                    Send_GetActiveInput();

                    NetworkInterface nic = Scanner.Instance.GetProjectNic();
                    if (nic != null)
                    {
                        string localIp = Scanner.GetNicIpAddress(nic).ToString();
                        // A fresh free port is chosen on every connection, and the listener below
                        // must bind to this same port.
                        ActiveInputRequestPort = GetFreePort();
                        string asyncIpAddress = localIp + ":" + ActiveInputRequestPort.ToString();

                        Send_SetAsyncIpAddress2(asyncIpAddress);
                    }

                    // An existing listener bound to a different port than the one just registered
                    // is stopped, so a new one can be created for the new port.
                    if (ActiveInputThread != null && ActiveInputUDPClient != null && ActiveInputUDPClient.LocalPort != ActiveInputRequestPort)
                    {
                        StopRecieveActiveInputSource();
                    }

                    if (ActiveInputThread == null)
                    {
                        // Runs as a background thread so it does not keep the process alive. It
                        // copies the current culture so parsing matches the calling thread.
                        ActiveInputThread = new Thread(new ThreadStart(StartRecieveActiveInputSource))
                        {
                            Name = "ActiveInputThread",
                            CurrentCulture = Thread.CurrentThread.CurrentCulture,
                            IsBackground = true
                        };
                    }

                    ActiveInputThread.Start();
                }
            }
        }

        /// <summary>
        /// One-shot handler that runs one second after sendPresetDelayTimer starts. It sets the
        /// thread culture and then synchronizes presets.
        /// </summary>
        private void OnSendPresetDelayTimerElapsed(object sender, ElapsedEventArgs e)
        {
            SetupThreadCulture();
            SyncPresets();
        }

        /// <summary>
        /// Eleven entries built in the constructor: index 0 (ActiveConfigurationIndex) is the
        /// active configuration, and indices 1 to 10 are the stored presets.
        /// </summary>
        public List<BmwConfiguration> BmwConfigurations;

        private bool presetsDirty = true;
        private bool promptUserForPresetOverwrite = true;
        /// <summary>
        /// One conflict slot per preset, which matches PresetCount of 10.
        /// </summary>
        private BmwConfiguration.PresetConflict[] presetConflicts = new BmwConfiguration.PresetConflict[10];

        bool disablePresetLoad = false;
        bool forcePresetRetrieval = false;
        bool isSendingPresets = false;
        int presetMsgQueueTotal = 0;
        double presetSendProgress = 0;
        bool promptingUserForOverride = false;
        bool gatheringPresetsData = false;

        #region Status

        private double signalLevel = -99;
        private string firmwareVersion1 = "0.0";
        private string firmwareVersion2 = "0.0";
        private string firmwareVersion3 = "0.0";
        private string dspVersion1 = "0.0.0.0";
        private string dspVersion2 = "0.0.0.0";
        private string dspVersion3 = "0.0.0.0";
        private string bootVersion1 = "-";
        private string bootVersion2 = "-";
        private string bootVersion3 = "-";
        private double audioLevel = -100;

        private DriverCheckModes driverCheckMode;
        private DriverCheckEntity driverCheckEntityType;
        private int driverCheckEntityInstance;

        /// <summary>
        /// Valid preset numbers run from 1 to 10 inclusive, which matches PresetCount.
        /// </summary>
        private const byte MinimumPresetIndex = 1;
        private const byte MaximumPresetIndex = 10;

        #endregion // Status



        #region Audio Level Timer

        /// <summary>
        /// Null until a view model is attached, so every use in this class is guarded with ?. or a
        /// null check.
        /// </summary>
        BmwViewModel vm;
        bool isLimitingActive = false;
        bool isClippingActive = false;

        System.Timers.Timer AudioLevelTimer = new System.Timers.Timer();
        System.Timers.Timer StatusPollTimer = new System.Timers.Timer();

        /// <summary>
        /// Audio-level polling periods in milliseconds: 200 for normal polling and 1000 for slow
        /// polling.
        /// </summary>
        const int AudioLevelTimerIntervalNormal = 200;
        const int AudioLevelTimerIntervalSlow = 1000;
        const int OffValue = 0;
        const int OnValue = 1;
        /// <summary>
        /// Equals the 12000 ms that the constructor sets directly.
        /// OnConnectionActiveDelayTimerElapsed later replaces it with 5000.
        /// </summary>
        const int StatusPollTimerInterval = 12000;
        #endregion // Audio Level Timer

        #region Module Count

        /// <summary>
        /// Worker thread that drains messageQueue and is stopped through stopMessageThread when the
        /// node is removed.
        /// </summary>
        private System.Threading.Thread messageThread;
        bool inMessageBatch = false;
        bool isMessageFlushModeActive = false;
        int maxArrayCount;
        int lastReceivedPreset = 0;
        int lastLoadedPreset = 0;
        /// <summary>
        /// Each request/reply pair below uses three events: data received, request failed and empty
        /// reply. The preset number, text and error message of the reply are stored alongside them.
        /// </summary>
        AutoResetEvent receivedDescriptionStringEvent;
        AutoResetEvent getDescriptionStringFailedEvent;
        AutoResetEvent descriptionStringEmptyEvent;
        int receivedGetDescriptionPreset = 0;
        string receivedDescriptionString;
        string receivedGetDescriptionErrorMessage;
        const char BeamSeparator = '|';
        const char BeamValueSeparator = ':';
        const string CommentsSeparator = @"<!//>";//created this to replace  '^' since it is mistaken for hex and causes xml parsing errors
        AutoResetEvent receivedDataStringEvent;
        AutoResetEvent getDataStringFailedEvent;
        AutoResetEvent dataStringEmptyEvent;
        int receivedGetDataPreset = 0;
        string receivedGetDataString;
        string receivedGetDataErrorMessage;
        /// <summary>
        /// Shared lock object for this instance.
        /// </summary>
        private readonly object SyncLock = new object();

        bool disableSendStandby = false;

        /// <summary>
        /// Code values for audio-level states: 18 means clipping, 19 means limiting and 1 means
        /// signal present.
        /// </summary>
        const ushort AUDIO_LEVEL_CLIPPING = 18;
        const ushort AUDIO_LEVEL_LIMITING = 19;
        const ushort AUDIO_LEVEL_SIGNAL_PRESENT = 1;
        /// <summary>
        /// Multiplier from seconds to microseconds, 1 s = 1,000,000 µs.
        /// </summary>
        const double SECS_TO_USECS = 1000000;

        /// <summary>
        /// Each item holds command text, a message type and an integer. Control markers such as
        /// WaitForContinue and VersionInfoUpdated carry empty text and 0.
        /// </summary>
        ConcurrentQueue<Tuple<string, MessageType, int>> messageQueue = new ConcurrentQueue<Tuple<string, MessageType, int>>();
        AutoResetEvent queueNotEmptyEvent = new AutoResetEvent(false);
        AutoResetEvent stopThreadEvent = new AutoResetEvent(false);
        AutoResetEvent audioStatusPollEvent = new AutoResetEvent(false);
        bool keepSendingMessages = true;
        string batchMessage = "";

        /// <summary>
        /// Static fields, so their values are shared by every BMW instance in the process.
        /// </summary>
        private static bool settingsRead = false;
        private static double[] driverZPos;

        #endregion // Module Count

        public BMW()
        {
            BmwConfigurations = new List<BmwConfiguration>();
            // The loop runs from 0 through 10 inclusive, which creates eleven configurations: the
            // active one plus ten presets.
            for (int arrayPresetIndex = 0; arrayPresetIndex <= 10; arrayPresetIndex++)
            {
                BmwConfigurations.Add(new BmwConfiguration(arrayPresetIndex, this));
            }

            // Watches the active configuration so edits to it reach this node.
            this.ActiveConfiguration.PropertyChanged += new PropertyChangedEventHandler(ActiveConfiguration_PropertyChanged);

            // Repeats every 12 seconds once started. It is started in
            // OnConnectionActiveDelayTimerElapsed with a 5-second interval.
            StatusPollTimer.Interval = 12000;
            StatusPollTimer.AutoReset = true;
            StatusPollTimer.Elapsed += new ElapsedEventHandler(OnStatusPollTimerElapsed);

            // One-shot timer, so the connection set-up runs once for each start of this timer.
            ConnectionActiveDelayTimer.Interval = 2000;//2 seconds
            ConnectionActiveDelayTimer.AutoReset = false;
            ConnectionActiveDelayTimer.Elapsed += new ElapsedEventHandler(OnConnectionActiveDelayTimerElapsed);
            
            // One-shot timer, so each start leads to a single SyncPresets call one second later.
            sendPresetDelayTimer.Interval = 1000;//1 second
            sendPresetDelayTimer.AutoReset = false;
            sendPresetDelayTimer.Elapsed += new ElapsedEventHandler(OnSendPresetDelayTimerElapsed);

            NodeRemoved += new GraphDocEventHandler(BMW_NodeRemoved);

            InitializeAudioLevelTimer();

            // Subscribes to the IDE singleton. From then on the IDE's events keep a reference to
            // this node and call back into it.
            IDEForm.Instance.CheckForUnsavedChanges += OnCheckForUnsavedChanges;
            // Writes the field directly instead of the property, so no view-model or IDE
            // notification is sent during construction.
            selectedTemperatureUnits = IDEForm.Instance.SelectedTemperatureUnits;
            IDEForm.Instance.TemperatureUnitsChanged += OnTemperatureUnitsChanged;
            IgnoreUnstoredChanges = false;
        }

        private Norvivex.Creator.Net.UDP.UdpCommunicator udpComm = new UdpCommunicator();

        #region Network Commands

        /// <summary>
        /// Index of the active configuration in BmwConfigurations. The stored presets use indices 1
        /// to 10.
        /// </summary>
        public const int ActiveConfigurationIndex = 0;

        public const string BasicSteerSpread = "Basic Steer/Spread";
        public const string FlatFloorOptimized = "Flat Floor Optimized";
        public const string RakedFloorOptimized = "Raked Floor Optimized";
        public const string SymmetricGainDelay = "Symmetric Gain+Delay";
        public const string AsymmetricDelay = "Asymmetric Delay";
        public const string AsymmetricSpiral = "Asymmetric Spiral";

        public const byte PresetCount = 10;

        /// <summary>
        /// Numeric input-gain values paired with the display strings below: "0.0" with "0 dB",
        /// "14.0" with "+14 dB" and "24.0" with "+24 dB".
        /// </summary>
        public const string InputGainZerodBString = "0.0";
        public const string InputGainPlus14dBString = "14.0";
        public const string InputGainPlus24dBString = "24.0";

        public const string ZeroDbString = "0 dB";
        public const string Plus14DbString = "+14 dB";
        public const string Plus24DbString = "+24 dB";
        public const string ForceString = "Force";
        public const string SignalPresenceString = "Signal Presence";
        public const string NotLoadedString = "Not loaded";

        /// <summary>
        /// 3 DSPs times 4 beam channels gives 12 channels per module, which equals
        /// ChannelsPerModule in the UI region.
        /// </summary>
        public const int PerModuleDspCount = 3;
        public const int PerModuleBeamChannelCount = 4;

        #region Temperature

        /// <summary>
        /// Shown as "-" until a temperature has been reported.
        /// </summary>
        string temperature1 = "-";
        string temperature2 = "-";
        string temperature3 = "-";

        List<int> modulesWithTemperatureWarnings = new List<int>();
        List<int> modulesWithTemperatureErrors = new List<int>();
        List<int> channelsWithDriverErrors = new List<int>();
        #endregion // Temperature

        #region Input Gain

        /// <summary>
        /// Every device command string ends in a carriage return, which terminates the command.
        /// </summary>
        public const string GetStandbyStatusCommand = "GETSBST\r";
        #endregion // Input Gain

        #region Main Delay
        /// <summary>
        /// SA sets and GA gets the same quoted attribute, and the set form adds the value after
        /// '='. The three placeholders are filled with String.Format.
        /// </summary>
        public const int MaxMainDelay = 550;
        const string SetMainDelay = "SA\"B{0}Delay\">{1}>1={2}\r";
        const string GetMainDelay = "GA\"B{0}Delay\">{1}>1\r";
        #endregion // Main Delay

        #region Channel Delay
        public const float MaxChannelDelay = 1100.0F;
        /// <summary>
        /// The value is formatted with one decimal place, so 12.34 becomes "12.3" and 1100 becomes
        /// "1100.0". Reads of this attribute use the PA form with a third placeholder in place of
        /// the fixed 1.
        /// </summary>
        const string SetChannelDelay = "SA\"B{0}CHDelay\">{1}>1={2:###0.0}\r";
        const string GetChannelDelay = "PA\"B{0}CHDelay\">{1}>{2}\r";
        #endregion // Channel Delay

        #region Operation Mode

        /// <summary>
        /// Backup strategy commands: FORCE selects Force mode, and SP 1 selects Signal Presence
        /// mode, whose input order SPRI sets to Dante first, then Analog.
        /// </summary>
        const string SetForceMode = "SBKSTG FORCE\r";

        const string SetSignalPresenceMode = "SBKSTG SP 1\r";

        const string GetBackupStrategyMode = "GBKSTG\r";

        const string SetSignalPresencePriority = "SPRI DANTE ANALOG\r";

        const string GetSignalPresencePriority = "GPRI\r";

        const string GetActiveInput = "GINPUT\r";

        #endregion // Operation Mode

        #region Main Gain

        /// <summary>
        /// Main gain range is -60 to +12.
        /// </summary>
        public const float MinMainGain = -60.0F;
        public const float MaxMainGain = 12.0F;
        const string SetMainGain = "SA\"B{0}Gain\">{1}>1={2}\r";
        const string GetMainGain = "GA\"B{0}Gain\">{1}>1\r";

        #endregion // Main Gain

        #region Channel Gain

        /// <summary>
        /// Channel gain range is -16 to 15.999, so the top value stays just under 16.
        /// </summary>
        public const float MinChannelGain = -16.0F;
        public const float MaxChannelGain = 15.999F;

        const string SetChannelGain = "SA\"B{0}CHGain\">{1}>1={2}\r";
        const string GetChannelGain = "PA\"B{0}CHGain\">{1}>{2}\r";

        #endregion // Channel Gain

        #region Channel Mute

        const string SetChannelMute = "SA\"MUTECH\">{0}>1={1}\r";

        #endregion // Channel Mute

        #region Beam Mute

        const string SetBeam2Mute = "SA\"B2MUTE\">{0}>1={1}\r";

        #endregion // Beam Mute

        #region Power

        /// <summary>
        /// SDP sets and GDP reads the preset used at power-on. GCP reads the current preset.
        /// </summary>
        const string SetPowerOnPreset = "SDP {0}\r";
        const string GetPowerOnPreset = "GDP\r";
        const string GetCurrentPreset = "GCP\r";

        #endregion

        #region Notification


        const string SetStandbyTime = "STANDBY {0}\r";

        const string SinewaveCommand = "SINEWAVE {0}\r";

        const string LimiterCommand = "LIMITER {0} {1}\r";

        const string TemperatureCommand = "TEMPERATURE {0} {1}\r";

        const string DriverFaultsCommand = "DRIVERFAULTS {0}\r";
        #endregion

        #region Settings


        /// <summary>
        /// SDESC and SDATA take three arguments and their GDESC and GDATA reads take two. The
        /// replies arrive through the description and data event sets declared above.
        /// </summary>
        const string SetDescriptionStringCommand = "SDESC {0} {1} {2}\r";

        const string GetDescriptionStringCommand = "GDESC {0} {1}\r";

        const string SetDataStringCommand = "SDATA {0} {1} {2}\r";

        /// <summary>
        /// Three-character keys for the settings stored in a preset's data string. Beam-specific
        /// keys begin with '1' or '2' for the beam they belong to.
        /// </summary>
        const string DS_ModuleNumber = @"MDN";
        const string DS_ModuleCount = @"MDC";
        const string DS_StoredDateTime = @"SDT";
        const string DS_InputSelection = @"ISL";
        const string DS_DanteInputGain = @"DIG";
        const string DS_AnalogInputGain = @"AIG";
        const string DS_SpeakerEQ = @"SEQ";
        const string DS_ArrayControls = @"ACT";
        const string DS_ArrayPitch = @"APT";
        const string DS_BackupStrategy = @"BUS";
        const string DS_InputSelectionSPPriorty1 = @"1IS";
        const string DS_InputSelectionSPPriorty2 = @"2IS";
        const string DS_Beam1MainGain = @"1MG";
        const string DS_Beam1MainDelay = @"1MD";
        const string DS_Beam1ArrayEqBypass = @"1AB";
        const string DS_Beam1ArrayEqFrequency = @"1AF";
        const string DS_Beam1ArrayEqGain = @"1AG";
        const string DS_Beam1ArrayEqQ = @"1AQ";
        const string DS_Beam1Algorithm = @"1AL";
        const string DS_Beam1SteerAngle = @"1ST";
        const string DS_Beam1SpreadAngle = @"1SP";
        const string DS_Beam1GainShade = @"1GS";
        const string DS_Beam1TopThrowDistance = @"1TD";
        const string DS_Beam1TopThrowPitch = @"1TP";
        const string DS_Beam1BottomThrowDistance = @"1BT";
        const string DS_Beam1BottomThrowPitch = @"1BP";
        const string DS_Beam2MainGain = @"2MG";
        const string DS_Beam2MainDelay = @"2MD";
        const string DS_Beam2ArrayEqBypass = @"2AB";
        const string DS_Beam2ArrayEqFrequency = @"2AF";
        const string DS_Beam2ArrayEqGain = @"2AG";
        const string DS_Beam2ArrayEqQ = @"2AQ";
        const string DS_Beam2Algorithm = @"2AL";
        const string DS_Beam2SteerAngle = @"2ST";
        const string DS_Beam2SpreadAngle = @"2SP";
        const string DS_Beam2GainShade = @"2GS";
        const string DS_Beam2TopThrowDistance = @"2TD";
        const string DS_Beam2TopThrowPitch = @"2TP";
        const string DS_Beam2BottomThrowDistance = @"2BT";
        const string DS_Beam2BottomThrowPitch = @"2BP";

        const string GetDataStringCommand = "GDATA {0} {1}\r";

        #endregion // Settings

        #region Input Selection

        const string QueryInputModeCommand = "QINMODE\r";
        #endregion // Input Selection

        #region Standby Timer

        const string GetStandbyTimeCommand = "GETSBTIME\r";

        #endregion // Standby Timer

        #region Array Selection

        /// <summary>
        /// Array EQ attributes carry an extra placeholder compared with the gain and delay
        /// attributes: set uses four and get uses three.
        /// </summary>
        const string SetArrayEq = "SA\"ARRAYB{0}EQ\">{1}>{2}={3}\r";
        const string GetArrayEq = "GA\"ARRAYB{0}EQ\">{1}>{2}\r";

        #endregion // Array Selection

        #region Misc

        const string IdentifyCommand = "ID {0} {1}\r";

        const string FindUnitCommand = "FU {0}\r";

        const byte AllGains = 0;
        const string InputGainCommand = "IG {0} {1}\r";

        #endregion // Misc

        #region Preset Handling

        /// <summary>
        /// LOAD takes one argument, and SAVE takes two.
        /// </summary>
        const string LoadPresetCommand = "LOAD {0}\r";

        const string SavePresetCommand = "SAVE {0} {1}\r";

        #endregion

        #endregion // Network Commands

        private bool ignorePresetPropChange = false;

        #region Input Selection

        const string SetAudioInputCommand = "INPUT 1 {0}\r";

        /// <summary>
        /// Speaker EQ uses an attribute with a single fixed index, so set needs only the value.
        /// </summary>
        const string SetSpeakerEQCommand = "SA\"SPEQMODE\">1={0}\r";

        const string GetSpeakerEQCommand = "GA\"SPEQMODE\">1\r";

        #endregion // Input Selection

        const string GetVersionCommand = "VERSION {0}\r";

        const string QueryCommand = "QUERY {0}\r";

        #region Audio Level
        const string AudioLevelCommand = "AUDIOLEVEL\r";
        #endregion // Audio Level

        #region Mute

        const string MasterMuteCommand = "MASTERMUTE {0}\r";

        /// <summary>
        /// Counter for master-mute requests, starting at 0.
        /// </summary>
        int masterMuteRefCount = 0;

        #endregion // Mute

        /// <summary>
        /// DEFAULTS with an argument resets one target, while DEFAULTS ALL resets everything.
        /// </summary>
        const string ResetPresetCommand = "DEFAULTS {0}\r";

        const string ResetToDefaultsCommand = "DEFAULTS ALL\r";

        /// <summary>
        /// Two forms of the async address command. The connection handler sends SASIP2 with
        /// "IP:port".
        /// </summary>
        const string SetAsyncIpAddressCommand = "SASIP {0}\r";
        const string SetAsyncIpAddress2Command = "SASIP2 {0}\r";

        const string GetBootVersionCommand = "BVERSION {0}\r";

        const string CheckArrayPresenceCommand = "ARRAY\r";

        #region Module Presence

        ModuleStatus module1Status;
        ModuleStatus module2Status;
        ModuleStatus module3Status;

        const string RecoverCmd = "RECOVER {0} {1}\r";

        const string GetStatusCommand = "STATUS {0} {1}\r";
        #endregion // Module Presence

        bool lostSlaveModule = false;
        bool lostAmpBoard1 = false;
        bool lostAmpBoard2 = false;
        bool lostAmpBoard3 = false;

        /// <summary>
        /// Null until the first NACK or timeout is seen. The constants below give a 60000 ms (one
        /// minute) window for each.
        /// </summary>
        DateTime? timeOfLastNack = null;
        DateTime? timeOfLastTimeout = null;
        const int NACK_CLEAR_TIME = 60000;
        const int MSG_TIMEOUT_CLEAR_TIME = 60000;

        /// <summary>
        /// Listener for asynchronous active-input messages: a thread, its UDP client and the port
        /// registered with the device through SASIP2.
        /// </summary>
        System.Threading.Thread ActiveInputThread;
        Norvivex.Creator.Net.UDP.CreatorUdpClient ActiveInputUDPClient;
        int ActiveInputRequestPort;

        private System.Timers.Timer sendPresetDelayTimer = new System.Timers.Timer();

        CreatorUdpClient firmwareUpdateUDPClient;
        AutoResetEvent firmwareUpdateCleanupSuccessEvent;
        AutoResetEvent firmwareUpdateCleanupFailureEvent;
        /// <summary>
        /// Timer and counter for firmware clean-up progress. The outcome is signalled through the
        /// success and failure events above.
        /// </summary>
        System.Timers.Timer firmwareCleanupProgressTimer = new System.Timers.Timer();
        int firmwareCleanupProgressValue = 0;
        bool haveModuleCountAndVersionBeenUpdated = false;

        TftpFirmwareUpdater firmwareUpdater;

        IProgress _progress = null;

        /// <summary>
        /// Saved enabled states of the main, advanced and test windows, kept during a firmware
        /// update.
        /// </summary>
        bool firmwareUpdateSavedMainWindowEnable = false;
        bool firmwareUpdateSavedAdvancedWindowEnable = false;
        bool firmwareUpdateSavedTestWindowEnable = false;

        private bool suppressFirmwareUpdateDialogs = false;

        private bool isFirmwareUpdateActive = false;
        private string firmwareUpdateFileImageName = null;
        bool FirmwareUpdate_wasEndpointControlEnabled;
        int FirmwareUpdate_startingModuleCount;

        /// <summary>
        /// 10 × 60 × 1000 = 600000 ms, which is ten minutes.
        /// </summary>
        int resultWaitTimeOut = 10 * 60 * 1000; //10 mins
        /// <summary>
        /// Reply wait times in milliseconds: 500, 10000, 25000 and 40000.
        /// </summary>
        int NormalReplyDelay = 500;
        int LongReplyDelay = 10000;
        int ExtraLongReplyDelay = 25000;
        int ReallyExtraLongReplyDelay = 40000;
        FirmwareUpdateFailureCode firmwareUpdateFailureCode;
        AutoResetEvent firmwareUpdateFailureEvent;
        AutoResetEvent firmwareUpdateSuccessEvent;

        #region BMW Config XLS

        public const double SampleRateUs = 0.048;
        string readBmwConfigurationTerminationMessage;
        BackgroundWorker readBmwConfigurationXmlWorker;
        ProgressBarWindow readBmwConfigurationprogressWindow;

        #endregion // BMW Config XLS

        /// <summary>
        /// 2^24 − 1 = 16777215, the largest unsigned 24-bit value.
        /// </summary>
        private readonly double Max24BitInt = Math.Pow(2, 24) - 1;

        #region UI
        /// <summary>
        /// Pixel offsets for text drawn on the node, plus 12 channels per module.
        /// </summary>
        const int TextLeftMargin = 5;
        const int TextTopMargin = 32;
        const int TextOffset = 20;
        const int ChannelsPerModule = 12;

        #endregion
    }
}
