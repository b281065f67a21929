/*
 * Adapts a BMW node for its windows. Most properties read the node on demand. Callers feed node
 * changes in through ModelPropertyChanged or NotifyPropertyChanged(CreatorPropertyEventArgs),
 * which map each node property name to the derived view properties built from it. Window actions
 * only raise events and leave the dialogs to the window, which then calls StorePreset(int, string,
 * string) to change the node; ClearPreset changes it directly. The driver check tree is rebuilt
 * from the node's module count at construction and whenever ModuleCount changes. Debug lines are
 * added on the UI thread and trimmed to a fixed length.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// The view model of a beam-steering array's windows (main, advanced, test): the node's
    /// state as the windows show it (presets, status colours, debug message list), and the
    /// requests that the windows answer with dialogs (store or clear a preset, open the test or
    /// advanced window, beam control).
    /// </summary>
    public class BmwViewModel : BaseViewModel, IWindowedViewModel
    {
        /// <summary>
        /// Colours behind the status, meter and standby brushes; every brush getter below builds a
        /// new SolidColorBrush from one of these on each read.
        /// </summary>
        public static readonly Color RedStatus = Colors.Red;
        public static readonly Color YellowStatus = Colors.Gold;
        public static readonly Color GreenStatus = Colors.LimeGreen;
        public static readonly Color GrayAudio = Colors.Gray;
        public static readonly Color GreenAudio = Colors.LimeGreen;
        public static readonly Color GreenSignal = Colors.Lime;
        public static readonly Color NoSignal = Colors.DarkGray;

        /// <summary>
        /// Number of lines the debug message list keeps.
        /// </summary>
        private const int MaxDisplayMessages = 500;

        /// <summary>
        /// Enabled state of the three windows; all start enabled, and each setter raises its
        /// notification even when the value does not change.
        /// </summary>
        private bool _isBmwMainWindowEnabled = true;
        private bool _isBmwAdvancedWindowEnabled = true;
        private bool _isBmwTestWindowEnabled = true;

        /// <summary>
        /// DriverCheckItems must exist before BuildDriverCheckItems runs, because that method
        /// clears and refills it. Received and sent debug lines start shown, and the other filters
        /// start off.
        /// </summary>
        public BmwViewModel(BMW node)
        {
            Node = node;
            DisplayMessages = new ObservableCollection<string>();
            DriverCheckItems = new ObservableCollection<CheckableItem>();
            ShowReceivedMessages = true;
            ShowSentMessages = true;
            node.LabelValueChanged += OnLabelValueChanged;
            BuildDriverCheckItems();
        }

        public BMW Node { get; private set; }

        #region Window

        public string DeviceLabelString { get { return Node.LabelString; } }

        public event EventHandler DeviceLabelStringChanged;

        /// <summary>
        /// A null, empty or whitespace help page name opens nothing.
        /// </summary>
        public void ShowHelp()
        {
            if (!string.IsNullOrWhiteSpace(Node.HelpPage))
            {
                HelpFileManager.ShowHelp(IDEForm.Instance, Node.HelpPage);
            }
        }

        /// <summary>
        /// Raises both a binding notification and the plain DeviceLabelStringChanged event, so
        /// bound controls and direct subscribers both follow a relabel.
        /// </summary>
        private void OnLabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            NotifyPropertyChanged(nameof(DeviceLabelString));
            DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsBmwMainWindowEnabled
        {
            get { return _isBmwMainWindowEnabled; }
            set { _isBmwMainWindowEnabled = value; NotifyPropertyChanged(nameof(IsBmwMainWindowEnabled)); }
        }

        public bool IsBmwAdvancedWindowEnabled
        {
            get { return _isBmwAdvancedWindowEnabled; }
            set { _isBmwAdvancedWindowEnabled = value; NotifyPropertyChanged(nameof(IsBmwAdvancedWindowEnabled)); }
        }

        public bool IsBmwTestWindowEnabled
        {
            get { return _isBmwTestWindowEnabled; }
            set { _isBmwTestWindowEnabled = value; NotifyPropertyChanged(nameof(IsBmwTestWindowEnabled)); }
        }

        public style.net.lib.ArrayEQPlotter Plotter { get; set; }
        public style.net.lib.ArrayEQPlotter PlotterSub { get; set; }

        public event EventHandler TestWindowOpenSelected;
        public event EventHandler AdvancedViewOpenSelected;
        public event EventHandler StorePresetValuesRequested;
        public event EventHandler ClearPresetRequested;
        public event EventHandler SetBeamControlRequested;
        public event EventHandler EndpointCtrlChanged;

        /// <summary>
        /// These request methods only raise events; with no subscriber attached, nothing happens.
        /// </summary>
        public void OpenTestWindow()
        {
            TestWindowOpenSelected?.Invoke(this, EventArgs.Empty);
        }

        public void OpenAdvancedView()
        {
            AdvancedViewOpenSelected?.Invoke(this, EventArgs.Empty);
        }

        public void RequestBeamControl()
        {
            SetBeamControlRequested?.Invoke(this, EventArgs.Empty);
        }

        public void RequestClearPreset()
        {
            ClearPresetRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The advanced window closed: the compensation EQ view goes back to its setting.
        /// </summary>
        public void OnAdvancedWindowClosed()
        {
            // ResetShowBeamCompensationEQ holds the value to return to. ShowBeamCompensationEQ has
            // a plain setter that raises no notification, so the notification is raised here by
            // hand.
            ShowBeamCompensationEQ = ResetShowBeamCompensationEQ;
            NotifyPropertyChanged(nameof(ShowBeamCompensationEQ));
        }

        public bool ShowBeamCompensationEQ { get; set; }
        public bool ResetShowBeamCompensationEQ { get; set; }

        /// <summary>
        /// True while the designer may command endpoints.
        /// </summary>
        public bool EndpointControl { get { return IDEForm.Instance.GetIsEndpointControl(); } }

        #endregion

        #region Model changes

        /// <summary>
        /// A node property changed: the windows bound to it are told.
        /// </summary>
        public void ModelPropertyChanged(string propertyName)
        {
            // Every name is first forwarded as itself, so bindings to a view-model property of the
            // same name update. The switch then adds the derived properties; for example,
            // "Temperature2" notifies Temperature2 and then Temperatures. Names the switch does
            // not list get only the first notification.
            NotifyPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "BmwConfigurations":
                case "ActiveConfiguration":
                case "ActivePreset":
                    NotifyPropertyChanged(nameof(PresetComboBoxItems));
                    NotifyPropertyChanged(nameof(PresetComboBoxLabels));
                    NotifyPropertyChanged(nameof(Comments));
                    break;
                // The tree holds one child per module, so a new count rebuilds it; ModuleMismatch
                // is re-notified only on this case.
                case "ModuleCount":
                    BuildDriverCheckItems();
                    NotifyPropertyChanged(nameof(ModuleMismatch));
                    break;
                case "Temperature1":
                case "Temperature2":
                case "Temperature3":
                    NotifyPropertyChanged(nameof(Temperatures));
                    break;
                // Each of these feeds ArrayStatus, whose getter reads every input again.
                case "Module1Status":
                case "Module2Status":
                case "Module3Status":
                case "LostAmpBoard":
                case "LostSlaveModule":
                case "IsTemperatureErrorActive":
                case "IsTemperatureWarningActive":
                case "AreDriverErrorsActive":
                    NotifyPropertyChanged(nameof(ArrayStatus));
                    break;
                // Both meter brushes are recomputed together on any level, clip or limit change.
                case "AudioLevel":
                case "SignalLevel":
                case "IsClippingActive":
                case "IsLimitingActive":
                    NotifyPropertyChanged(nameof(Audio1Brush));
                    NotifyPropertyChanged(nameof(Audio7Brush));
                    break;
                case "Standby":
                    NotifyPropertyChanged(nameof(StandbyColor2));
                    break;
                // EndpointControl is read from IDEForm on every access and not stored, so this
                // case only tells bindings and EndpointCtrlChanged subscribers to read it again.
                case "EndpointControl":
                    NotifyPropertyChanged(nameof(EndpointControl));
                    EndpointCtrlChanged?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }

        public void NotifyPropertyChanged(CreatorPropertyEventArgs args)
        {
            // A null argument, or one with no property, is ignored; otherwise the property name is
            // routed as in ModelPropertyChanged.
            if (args != null && args.Property != null)
            {
                ModelPropertyChanged(args.Property.Name);
            }
        }

        #endregion

        #region Presets

        /// <summary>
        /// Presets 1 to 10; an empty slot is listed by its number and disabled.
        /// </summary>
        public IList<CheckableItem> PresetComboBoxItems
        {
            get
            {
                // Builds a new list on every read, one item per preset 1 to 10, and indexes
                // BmwConfigurations directly by preset number, so index 0 is never listed. A slot
                // with an empty or null name, say preset 4, gives "4: <empty>", disabled, with Tag
                // 4; a named slot gives "4: Name", enabled.
                return Enumerable.Range(1, 10).Select(i =>
                {
                    var config = Node.BmwConfigurations[i];
                    bool empty = string.IsNullOrEmpty(config.Name);
                    return new CheckableItem(i + ": " + (empty ? "<empty>" : config.Name)) { IsEnabled = !empty, Tag = i };
                }).ToList();
            }
        }

        public IEnumerable<string> PresetComboBoxLabels
        {
            // The raw names of presets 1 to 10 in order; unused slots give null or empty strings.
            get { return Enumerable.Range(1, 10).Select(i => Node.BmwConfigurations[i].Name).ToList(); }
        }

        /// <summary>
        /// Set when a preset was recalled from outside the window (device or another designer).
        /// </summary>
        public bool PresetChangedFromExternal { get; set; }

        public string Comments
        {
            // Reads and writes the active configuration rather than a stored slot, so an edit here
            // is what the next StorePreset saves.
            get { return Node.ActiveConfiguration.Comments; }
            set
            {
                Node.ActiveConfiguration.Comments = value;
                NotifyPropertyChanged(nameof(Comments));
            }
        }

        public bool IsPresetEmpty(int presetIndex)
        {
            // Index 0, any index at or past the count, and any slot without a name all count as
            // empty. With 11 configurations, only presets 1 to 10 can be non-empty.
            return presetIndex < 1 || presetIndex >= Node.BmwConfigurations.Count || string.IsNullOrEmpty(Node.BmwConfigurations[presetIndex].Name);
        }

        /// <summary>
        /// Asks the window for the preset to store the active configuration in.
        /// </summary>
        public void StorePreset(object parameter)
        {
            // The parameter is ignored. The window answers the event by asking for a slot and
            // label, then calls the overload below.
            StorePresetValuesRequested?.Invoke(this, EventArgs.Empty);
        }

        public void StorePreset(int presetIndex, string label, string comments)
        {
            // An index below 1, or at or past the count, is dropped without any change.
            if (presetIndex < 1 || presetIndex >= Node.BmwConfigurations.Count)
            {
                return;
            }
            // Name, comments and time stamp go onto the active configuration before SavePreset, so
            // the saved copy carries them; a null label or null comments are stored as empty
            // strings.
            Node.ActiveConfiguration.Name = label ?? string.Empty;
            Node.ActiveConfiguration.Comments = comments ?? string.Empty;
            Node.ActiveConfiguration.StoredDateTime = DateTime.Now;
            Node.SavePreset(presetIndex);
            // The stored slot becomes the active one. The BmwConfigurations case then refreshes
            // both lists and Comments.
            Node.ActivePreset = presetIndex;
            ModelPropertyChanged("BmwConfigurations");
        }

        /// <summary>
        /// Clears the active preset.
        /// </summary>
        public void ClearPreset()
        {
            // An ActivePreset below 1 means no preset is active, so there is nothing to clear.
            int presetIndex = Node.ActivePreset;
            if (presetIndex < 1)
            {
                return;
            }
            Node.ClearPreset(presetIndex);
            // Refreshes the preset lists so the cleared slot shows as empty and disabled.
            ClearPresetInComboBox(presetIndex);
        }

        public void ClearPresetInComboBox(int presetIndex)
        {
            NotifyPropertyChanged(nameof(PresetComboBoxItems));
            NotifyPropertyChanged(nameof(PresetComboBoxLabels));
        }

        /// <summary>
        /// True when the module count of the active configuration differs from the array's.
        /// </summary>
        public bool ModuleMismatch
        {
            get { return Node.ActiveConfiguration.ModuleCount != Node.ModuleCount; }
        }

        /// <summary>
        /// A second beam is offered for arrays of more than one module.
        /// </summary>
        public bool IsAvailableDualBeam
        {
            get { return Node.ModuleCount > 1; }
        }

        /// <summary>
        /// Refreshes the input priority labels after the backup strategy or input changed.
        /// </summary>
        public void UpdatePriortyLabelActive()
        {
            // These names are literal strings, so renaming the bound properties means changing
            // them here as well.
            NotifyPropertyChanged("InputSelectionSPPriorty1");
            NotifyPropertyChanged("InputSelectionSPPriorty2");
            NotifyPropertyChanged("ActiveInputSelection");
        }

        /// <summary>
        /// Formats one beam as six indented lines joined by CR LF, with no trailing line break.
        /// Numbers are concatenated with their default culture formatting; for example, steer 10
        /// with gain shading on gives "    Steer angle: 10" and "    Gain shading: On".
        /// </summary>
        private static string AlgorithmBlock(string algorithm, double steer, double spread, bool gainShade,
            double topDistance, double topPitch, double bottomDistance, double bottomPitch)
        {
            var block = new StringBuilder();
            block.Append("    Algorithm: " + algorithm + "\r\n");
            block.Append("    Steer angle: " + steer + "\r\n");
            block.Append("    Spread angle: " + spread + "\r\n");
            block.Append("    Gain shading: " + (gainShade ? "On" : "Off") + "\r\n");
            block.Append("    Top throw: " + topDistance + " at " + topPitch + "\r\n");
            block.Append("    Bottom throw: " + bottomDistance + " at " + bottomPitch);
            return block.ToString();
        }

        /// <summary>
        /// The steering values of a beam as text lines (separated by CR LF).
        /// </summary>
        public static string GetBeam1AlgorithmBlock(BmwConfiguration config)
        {
            return AlgorithmBlock(config.Beam1Algorithm, config.Beam1SteerAngle, config.Beam1SpreadAngle, config.Beam1GainShade,
                config.Beam1TopThrowDistance, config.Beam1TopThrowPitch, config.Beam1BottomThrowDistance, config.Beam1BottomThrowPitch);
        }

        /// <summary>
        /// Same layout as beam 1, built from the Beam2 values.
        /// </summary>
        public static string GetBeam2AlgorithmBlock(BmwConfiguration config)
        {
            return AlgorithmBlock(config.Beam2Algorithm, config.Beam2SteerAngle, config.Beam2SpreadAngle, config.Beam2GainShade,
                config.Beam2TopThrowDistance, config.Beam2TopThrowPitch, config.Beam2BottomThrowDistance, config.Beam2BottomThrowPitch);
        }

        #endregion

        #region Status

        /// <summary>
        /// The driver check tree: the array, and under it one entry per module.
        /// </summary>
        public ObservableCollection<CheckableItem> DriverCheckItems { get; private set; }

        private void BuildDriverCheckItems()
        {
            // Builds a single root "Array" with children "Module 1" to "Module n", each Tag
            // holding its number; a count of 0 or less gives a root with no children.
            var array = new CheckableItem("Array");
            for (int module = 1; module <= Node.ModuleCount; module++)
            {
                array.Children.Add(new CheckableItem("Module " + module) { Tag = module });
            }
            // Clears and refills the same collection instance so bound trees keep working; check
            // states of the old items are not carried over.
            DriverCheckItems.Clear();
            DriverCheckItems.Add(array);
        }

        /// <summary>
        /// Red on a fault or lost module, yellow on a warning, green otherwise.
        /// </summary>
        public Brush ArrayStatus
        {
            get
            {
                // Only the first ModuleCount statuses count, clamped to 1 to 3: a count of 0 still
                // checks module 1, and a count of 5 checks three. Red is tested before yellow, so
                // a fault, a lost board or module, or a temperature error wins over any warning.
                var statuses = new[] { Node.Module1Status, Node.Module2Status, Node.Module3Status }.Take(Math.Max(1, Math.Min(3, Node.ModuleCount)));
                if (Node.LostAmpBoard || Node.LostSlaveModule || Node.IsTemperatureErrorActive || statuses.Any(x => x == BMW.ModuleStatus.Fault))
                {
                    return new SolidColorBrush(RedStatus);
                }
                if (Node.IsTemperatureWarningActive || statuses.Any(x => x == BMW.ModuleStatus.Warning))
                {
                    return new SolidColorBrush(YellowStatus);
                }
                return new SolidColorBrush(GreenStatus);
            }
        }

        /// <summary>
        /// The lowest segment of the level meter: green with a signal, grey without.
        /// </summary>
        public Brush Audio1Brush
        {
            // Green needs both a network connection and a signal above -60; a level of exactly -60
            // stays grey.
            get { return new SolidColorBrush(Node.IsNetworkConnectionActive && Node.SignalLevel > -60 ? GreenAudio : GrayAudio); }
        }

        /// <summary>
        /// The top segment: red while the array clips or limits.
        /// </summary>
        public Brush Audio7Brush
        {
            get { return new SolidColorBrush(Node.IsClippingActive || Node.IsLimitingActive ? RedStatus : GrayAudio); }
        }

        public Brush StandbyColor2
        {
            // Yellow in standby, dark grey otherwise.
            get { return new SolidColorBrush(Node.Standby ? YellowStatus : NoSignal); }
        }

        /// <summary>
        /// 0 for Fahrenheit, 1 for Celsius.
        /// </summary>
        public int SelectedTemperatureUnitsIndex
        {
            // Any unit other than 'C' reads as index 0, and writing any index other than 1 stores
            // 'F'.
            get { return Node.SelectedTemperatureUnits == 'C' ? 1 : 0; }
            set { Node.SelectedTemperatureUnits = value == 1 ? 'C' : 'F'; }
        }

        public string Temperatures
        {
            get
            {
                // Joins up to three temperatures with " / ", using the same 1-to-3 clamp as
                // ArrayStatus; two modules give "t1 / t2".
                return string.Join(" / ", new[] { Node.Temperature1, Node.Temperature2, Node.Temperature3 }
                    .Take(Math.Max(1, Math.Min(3, Node.ModuleCount))));
            }
        }

        public string DanteIpAddress { get { return Node.DanteIpAddress; } }

        #endregion

        #region Debug messages

        public ObservableCollection<string> DisplayMessages { get; private set; }

        public bool ShowReceivedMessages { get; set; }
        public bool ShowSentMessages { get; set; }
        /// <summary>
        /// These filters start off, because the constructor sets only the received and sent
        /// filters.
        /// </summary>
        public bool ShowAudioLevelMessages { get; set; }
        public bool ShowNonMessageDebug { get; set; }
        public bool ShowTimeStamps { get; set; }

        /// <summary>
        /// Adds a line to the debug list (the node filters what it hands over); the oldest lines
        /// go past the limit.
        /// </summary>
        public void AddDisplayMessage(string message)
        {
            // Null lines are dropped.
            if (message == null)
            {
                return;
            }
            // A call from another thread is posted to the dispatcher and runs again there, because
            // a bound ObservableCollection has to change on its UI thread. BeginInvoke returns at
            // once, so the line appears later. Without a running application there is no
            // dispatcher, and the line is added directly.
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action<string>(AddDisplayMessage), message);
                return;
            }
            DisplayMessages.Add(message);
            // Removes from the front until 500 lines remain, so the oldest lines go first.
            while (DisplayMessages.Count > MaxDisplayMessages)
            {
                DisplayMessages.RemoveAt(0);
            }
        }

        #endregion
    }
}
