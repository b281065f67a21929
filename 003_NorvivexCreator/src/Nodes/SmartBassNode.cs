/*
 * Holds the settings of a bass-processing node as named properties and keeps them consistent as
 * the user picks a speaker, an amplifier, an impedance and an input type. The speaker and
 * amplifier catalogs are read from the project configuration when the node is built. Choices come
 * from InitializeSubNode or from the node window's view-model events. The handlers clear the
 * calibration-done flag when the value differs, then call SetSpeaker, SetAmplifier, SetImpedance
 * or SetInputType. Those write gains, limiter thresholds, timings and up to four biquad sections,
 * and refresh the view model. impedanceGainMap is rebuilt from the current amplifier and read by
 * the impedance and final-gain code, so the amplifier must be set before the impedance; the
 * properties also convert to and from a brace-delimited netlist string.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Newtonsoft.Json;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Graph node whose properties mirror one bass block; it also limits which nodes its ports may
    /// link to.
    /// </summary>
    public class SmartBass : SPModuleNode, IRestrictsPortLinks
    {
        public const string PROP_BYPASS = "bypass";
        public const string PROP_CALIBRATION_NOISE_GAIN = "calibrationNoiseGain";
        public const string PROP_CALIBRATION_ENABLE = "calibrationEnable";
        public const string PROP_ENGINEERING_GAIN = "engineeringGain";
        public const string PROP_CALIBRATION_GAIN = "calibrationGain";
        public const string PROP_THRESHOLD = "threshold";
        public const string PROP_CALIBRATION_DONE = "calibrationDone";
        /// <summary>
        /// These are base names only: each band's coefficient property appends the band number, so
        /// band 1 uses "b01", "b11", "b21", "a11", "a21" and band 3 uses "b03" through "a23".
        /// </summary>
        public const string PROP_B0 = "b0";
        public const string PROP_B1 = "b1";
        public const string PROP_B2 = "b2";
        public const string PROP_A1 = "a1";
        public const string PROP_A2 = "a2";
        /// <summary>
        /// Caps how many second-order sections SetSpeaker copies and fixes the netlist layout at
        /// one main group, this many EQ groups and one limiter group, so six groups when the value
        /// is 4.
        /// </summary>
        public const int EQ_BANDS = 4;
        public const string PROP_PEAK_THRESHOLD = "peakThreshold";
        public const string PROP_RMS_THRESHOLD = "rmsThreshold";
        public const string PROP_RMS_ATTACK = "rmsAttack";
        public const string PROP_RMS_RELEASE = "rmsRelease";
        public const string PROP_PEAK_ATTACK = "peakAttack";
        public const string PROP_PEAK_RELEASE = "peakRelease";
        public const string PROP_AMPLIFIER_FINAL_GAIN = "amplifierFinalGain";
        public const string PROP_SPEAKER_NAME = "speakerName";
        public const string PROP_AMPLIFIER_NAME = "amplifierName";
        public const string PROP_AMPLIFIER_IMPEDANCE = "amplifierImpedance";
        /// <summary>
        /// The property key is "digitalOutput", but its value is the input-type label, either
        /// ANALOG or DIGITAL.
        /// </summary>
        public const string PROP_INPUT_TYPE = "digitalOutput";

        /// <summary>
        /// Impedance labels are used as keys of impedanceGainMap, compared in SetSpeaker and
        /// SetImpedance, and stored as the amplifierImpedance property value.
        /// </summary>
        public const string LOW_Z = "Low Z";
        public const string HIGH_Z70 = "High Z (70V)";
        public const string HIGH_Z100 = "High Z (100V)";
        public const string ANALOG = "Analog";
        public const string DIGITAL = "Digital";

        /// <summary>
        /// Used as the prefix for both the left and right channel label properties.
        /// </summary>
        public const string PROP_CHANNEL_LABEL_PREFIX = "label";

        /// <summary>
        /// Casts the base view-model field, so it is null until CreateNodeWindow builds a
        /// SmartBassViewModel; every refresh method checks for null and skips its work before the
        /// window exists.
        /// </summary>
        public SmartBassViewModel NodeViewModel
        {
            get
            {
                return nodeViewModel as SmartBassViewModel;
            }
            set
            {
                nodeViewModel = value;
            }
        }

        /// <summary>
        /// Links in the input direction are always accepted; otherwise the target port's parent
        /// node must be a Meter, Output or TalkerStream, and any other target is refused.
        /// </summary>
        bool IRestrictsPortLinks.AllowsConnection(IGoPort fromPort, IRestrictsPortLinks obj, IGoPort toPort, PortCommunicationDirection direction)
        {
            GoObject toNode = NodePort.GetParentNode(toPort);
            return direction == PortCommunicationDirection.Input || toNode is Meter || toNode is Output || toNode is TalkerStream;
        }

        /// <summary>
        /// Writes the value only when the named property exists and the value is not null, so a
        /// missing entry leaves the current value unchanged.
        /// </summary>
        private void InitializeNoNullProp(string propName, object value)
        {
            CreatorProperty prop = FindProperty(Properties, propName);
            if (prop != null && value != null)
            {
                prop.SetValue(value);
            }
        }

        /// <summary>
        /// Field order of the first netlist group; SerializeNetList and DeserializeNetList both
        /// walk this array, so its order decides which position maps to which property in a stored
        /// netlist.
        /// </summary>
        public readonly string[] SB_PROP_NAMES =
        {
            PROP_BYPASS, PROP_CALIBRATION_NOISE_GAIN, PROP_CALIBRATION_ENABLE, PROP_ENGINEERING_GAIN,
            PROP_CALIBRATION_GAIN, PROP_THRESHOLD, PROP_CALIBRATION_DONE
        };

        /// <summary>
        /// Per-band coefficient order inside each EQ group of the netlist, shared by serializing
        /// and parsing.
        /// </summary>
        public readonly string[] EQ_PROP_NAMES =
        {
            PROP_B0, PROP_B1, PROP_B2, PROP_A1, PROP_A2
        };

        /// <summary>
        /// Order of the seven values in the last netlist group; DeserializeNetList rejects that
        /// group unless it has exactly this many values.
        /// </summary>
        public readonly string[] LIMITER_PROP_NAMES =
        {
            PROP_PEAK_THRESHOLD, PROP_RMS_THRESHOLD,
            PROP_RMS_ATTACK, PROP_RMS_RELEASE,
            PROP_PEAK_ATTACK, PROP_PEAK_RELEASE,
            PROP_AMPLIFIER_FINAL_GAIN
        };

        /// <summary>
        /// Keyed by the speaker description from the project configuration, which is also the value
        /// stored in the speakerName property.
        /// </summary>
        public Dictionary<string, SupportedSpeaker> SupportedSpeakers = new Dictionary<string, SupportedSpeaker>();
        /// <summary>
        /// Keyed by amplifier Name; SetAmplifier and the view-model refresh methods index it with
        /// the stored amplifierName value.
        /// </summary>
        private Dictionary<string, AmplifierInfo> supportedAmplifiers = new Dictionary<string, AmplifierInfo>();

        /// <summary>
        /// Maps each impedance label the current amplifier offers to that amplifier's analog gain.
        /// It is empty until UpdateImpedances runs, and its keys are what the window lists and what
        /// InitializeSubNode accepts.
        /// </summary>
        private readonly Dictionary<string, double> impedanceGainMap = new Dictionary<string, double>();

        /// <summary>
        /// Both catalogs are read through IDEForm.Instance, so the IDE form and its project
        /// configuration must exist before a node is constructed.
        /// </summary>
        public SmartBass() : base()
        {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            SupportedSpeakers = GetSmartBassSpeakers();
            supportedAmplifiers = GetSmartBassAmplifiers();
        }

        protected override void CreatePropertyList()
        {
            base.CreatePropertyList();
        }

        /// <summary>
        /// Restores speaker, amplifier and impedance in that order. The impedance check needs
        /// impedanceGainMap, which only SetAmplifier fills through UpdateImpedances. When a stored
        /// name is still valid, SetSpeaker finds it equal to the property and writes nothing, so
        /// saved limiter and EQ values survive loading.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            string speakerName = this[PROP_SPEAKER_NAME].ToString();
            if (SupportedSpeakers.ContainsKey(speakerName))
            {
                SetSpeaker(speakerName);
            }
            else
            {
                // An unknown stored speaker is replaced by the first key of a freshly read
                // catalog; because the property then differs, SetSpeaker loads that speaker's full
                // defaults.
                SetSpeaker(GetSmartBassSpeakers().Keys.FirstOrDefault());
            }


            string amplifierName = this[PROP_AMPLIFIER_NAME].ToString();
            if (supportedAmplifiers.ContainsKey(amplifierName))
            {
                SetAmplifier(amplifierName);
            }
            else
            {
                // Falling back to the first amplifier also rebuilds impedanceGainMap for it, which
                // the impedance check below depends on.
                SetAmplifier(GetSmartBassAmplifiers().Keys.FirstOrDefault());
            }

            string impedenceName = this[PROP_AMPLIFIER_IMPEDANCE].ToString();
            if (impedanceGainMap.ContainsKey(impedenceName))
            {
                SetImpedance(impedenceName);
            }
            else
            {
                // When the stored impedance is not offered by the amplifier, input type is reset
                // to Analog before the first offered impedance is applied. The final gain is then
                // computed without any digital offset.
                SetInputType(ANALOG);
                SetImpedance(impedanceGainMap.Keys.FirstOrDefault());
            }
        }

        /// <summary>
        /// Left-pads every run of digits to five characters so that plain string ordering follows
        /// numeric order; for example "Sub 8" becomes "Sub 00008" and "Sub 12" becomes "Sub 00012",
        /// so 8 sorts before 12. Runs already five or more digits long stay as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(5, '0'));
        }

        /// <summary>
        /// Returns the existing window if there is one. Otherwise it builds the view model first,
        /// because the Update methods do nothing while NodeViewModel is null. It then fills the
        /// lists, selects the stored values and creates a modeless WPF window owned by the IDE
        /// form.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null)
            {
                return NodeGui;
            }
            
            NodeViewModel = new SmartBassViewModel(this);
            UpdateNodelViewModelAmplifierNotes();
            UpdateNodeViewModelImpendances();
            UpdateNodeViewModelInputTypes();
            NodeViewModel.SpeakerChanged += OnSpeakerChanged;
            NodeViewModel.AmplifierChanged += OnAmplifierChanged;
            NodeViewModel.ImpedanceChanged += OnImpedanceChanged;
            NodeViewModel.InputTypeChanged += OnInputTypeChanged;

            int i = 0;
            foreach (var speaker in SupportedSpeakers.Keys)
            {
                // Ids are handed out in catalog order before the list is sorted, so after sorting
                // an item's id is not its display position.
                NodeViewModel.SpeakerList.Add(new Speaker(i++, speaker));
            }

            // The list is replaced by a new collection sorted by PadNumbers of the speaker name,
            // so numbered models appear in numeric order.
            NodeViewModel.SpeakerList = new System.Collections.ObjectModel.ObservableCollection<Speaker>(
                NodeViewModel.SpeakerList.OrderBy<Speaker, String>(item => PadNumbers(item.Name)));

            i = 0;
            foreach (var amplifier in supportedAmplifiers.Keys)
            {
                NodeViewModel.AmplifierList.Add(new Amplifier(i++, amplifier));
            }

            // current speaker
            var value = FindProperty(Properties, PROP_SPEAKER_NAME).Value.ToString();
            // The handler is detached while the stored speaker is selected, so any SpeakerChanged
            // raised by that selection does not reach OnSpeakerChanged.
            NodeViewModel.SpeakerChanged -= OnSpeakerChanged;
            NodeViewModel.SetCurrentSpeaker(value);
            NodeViewModel.SpeakerChanged += OnSpeakerChanged;

            //current Impedance and InputType
            var impedance = FindProperty(Properties, PROP_AMPLIFIER_IMPEDANCE).Value.ToString();
            var inputType = FindProperty(Properties, PROP_INPUT_TYPE).Value.ToString();
            // current amp
            var amp = FindProperty(Properties, PROP_AMPLIFIER_NAME).Value.ToString();
            NodeViewModel.SetCurrentAmplifier(amp);
            // Empty stored impedance or input type is not pushed into the view model, which keeps
            // whatever current value the view model already holds.
            if (!impedance.Equals(string.Empty))
            {
                NodeViewModel.CurrentImpedance = impedance;
            }
            if (!inputType.Equals(string.Empty))
            {
                NodeViewModel.CurrentInputType = inputType;
            }

            var window = new SmartBassNodeWindow(NodeViewModel);
            // Closing the window is routed to nodeGui_Closed on the node.
            window.Closed += nodeGui_Closed;
            // Setting the IDE form's handle as owner ties the WPF window to the Windows Forms main
            // window. EnableModelessKeyboardInterop lets keyboard input reach a modeless WPF
            // window opened from Windows Forms.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
            windowInteropHelper.Owner = IDEForm.Instance.Handle;
            ElementHost.EnableModelessKeyboardInterop(window);
            return window;
        }

        /// <summary>
        /// Builds a new dictionary on every call from the current project configuration;
        /// ToDictionary throws if two speakers share a description.
        /// </summary>
        public static Dictionary<string, SupportedSpeaker> GetSmartBassSpeakers()
        {
            return IDEForm.Instance.ProjectConfiguration.SpeakersInfo
                .GetSmartBassSpeakerInfo().ToDictionary(x => x.Description, x => new SupportedSpeaker(x.smartBassInfo, x.limiterInfo, x.excursionIIRInfo ));
        }

        /// <summary>
        /// Same pattern for amplifiers, keyed by Name; duplicate names make ToDictionary throw.
        /// </summary>
        public static Dictionary<string, AmplifierInfo> GetSmartBassAmplifiers()
        {
            return IDEForm.Instance.ProjectConfiguration.AmplifiersInfo
                .AmplifierList.ToDictionary(x => x.Name, x => x);
        }

        /// <summary>
        /// Groups the three per-speaker data sets that SetSpeaker copies into properties: bass
        /// calibration values, limiter values and the excursion IIR sections.
        /// </summary>
        public class SupportedSpeaker
        {
            public SupportedSpeaker(SmartBassInfo bassInfo, LimiterInfo limiterInfo, ExcursionIIRInfo iirInfo)
            {
                BassInfo = bassInfo;
                IirInfo = iirInfo;
                LimiterInfo = limiterInfo;
            }
            public SmartBassInfo BassInfo { get; private set; }
            public ExcursionIIRInfo IirInfo { get; private set; }
            public LimiterInfo LimiterInfo { get; private set; }
        }

        /// <summary>
        /// Does nothing for a name not in SupportedSpeakers or equal to the current speakerName, so
        /// reselecting the same speaker keeps edited values. Otherwise it copies the speaker's
        /// calibration gain, threshold, limiter timings and EQ sections, and marks calibration as
        /// not done.
        /// </summary>
        public void SetSpeaker(string value)
        {
            if (SupportedSpeakers.ContainsKey(value))
            {
                CreatorProperty prop = FindProperty(Properties, PROP_SPEAKER_NAME);
                if (prop.GetValueString() != value)
                {
                    prop.SetValue(value);
                    var speaker = SupportedSpeakers[value];
                    prop = FindProperty(Properties, PROP_CALIBRATION_GAIN);
                    prop.SetValue(speaker.BassInfo.CalibrationDefaultGain);
                    prop = FindProperty(Properties, PROP_THRESHOLD);
                    prop.SetValue(speaker.BassInfo.Threshold);

                    // Set Limiter.
                    string currentImpedance = this[PROP_AMPLIFIER_IMPEDANCE].ToString();
                    // High-Z impedances carry fixed thresholds set by SetImpedance, so a speaker
                    // change keeps them; for example with "High Z (70V)" selected, rms stays 70
                    // and peak stays 100.
                    if (currentImpedance != HIGH_Z70 && currentImpedance != HIGH_Z100)
                    {
                        prop = FindProperty(Properties, PROP_PEAK_THRESHOLD);
                        prop.SetValue(speaker.LimiterInfo.PeakThreshold);
                        prop = FindProperty(Properties, PROP_RMS_THRESHOLD);
                        prop.SetValue(speaker.LimiterInfo.RMSThreshold);
                    }
                    prop = FindProperty(Properties, PROP_RMS_ATTACK);
                    prop.SetValue(speaker.LimiterInfo.RMSAttack);
                    prop = FindProperty(Properties, PROP_RMS_RELEASE);
                    prop.SetValue(speaker.LimiterInfo.RMSRelease);
                    prop = FindProperty(Properties, PROP_PEAK_ATTACK);
                    prop.SetValue(speaker.LimiterInfo.PeakAttack);
                    prop = FindProperty(Properties, PROP_PEAK_RELEASE);
                    prop.SetValue(speaker.LimiterInfo.PeakRelease);

                    // Set IIR values.
                    int index = 1;
                    foreach (var info in speaker.IirInfo.SecondOrderSections)
                    {
                        if (index > EQ_BANDS)
                        {
                            break;
                        }
                        prop = FindProperty(Properties, PROP_B0 + index);
                        prop.SetValue(info.B0, true, true, true, false);
                        prop = FindProperty(Properties, PROP_B1 + index);
                        prop.SetValue(info.B1, true, true, true, false);
                        prop = FindProperty(Properties, PROP_B2 + index);
                        prop.SetValue(info.B2, true, true, true, false);
                        prop = FindProperty(Properties, PROP_A1 + index);
                        prop.SetValue(info.A1, true, true, true, false);
                        prop = FindProperty(Properties, PROP_A2 + index);
                        prop.SetValue(info.A2, true, true, true, false);
                        ++index;
                    }

                    // Any change of speaker invalidates a previous calibration, which makes Paint
                    // show the warning icon again.
                    SetCalibrationDone(false);
                }
            }
        }

        /// <summary>
        /// Clears calibration when the requested name differs from the stored one, then applies it.
        /// SetSpeaker also clears it on a real change, so both paths end uncalibrated.
        /// </summary>
        protected void OnSpeakerChanged(object sender, SpeakerChangedEventArgs args)
        {
            if (args.SpeakerName != this[PROP_SPEAKER_NAME].ToString())
            {
                SetCalibrationDone(false);
            }
            SetSpeaker(args.SpeakerName);
        }

        /// <summary>
        /// For a known amplifier it stores the name and makes sure the stored impedance is one this
        /// amplifier offers. It then rebuilds impedanceGainMap and reapplies the impedance, so the
        /// final gain and thresholds follow the new amplifier's gains. Last, it refreshes the
        /// input-type choices and notes.
        /// </summary>
        public void SetAmplifier(string value)
        {
            if (supportedAmplifiers.ContainsKey(value))
            {
                var prop = FindProperty(Properties, PROP_AMPLIFIER_NAME);
                prop.SetValue(value);

                var supportedImpedances = GetSupportedImpedances(value);
                var impedanceProp = FindProperty(Properties, PROP_AMPLIFIER_IMPEDANCE);
                var currentImpedance = impedanceProp.Value.ToString();
                // Only a non-empty impedance is checked; for example, "High Z (100V)" with an
                // amplifier offering only Low Z and 70V is replaced by "Low Z", the first entry of
                // the list.
                if (!string.IsNullOrEmpty(currentImpedance) && !supportedImpedances.Contains(currentImpedance))
                {
                    impedanceProp.SetValue(supportedImpedances[0]);
                }
                UpdateImpedances(value);
                // An empty impedance is left empty, and SetImpedance is not called for it.
                if (!string.IsNullOrEmpty(impedanceProp.Value.ToString()))
                {
                    SetImpedance(impedanceProp.Value.ToString());
                }
                UpdateAmplifierInputType(value);
                UpdateNodelViewModelAmplifierNotes();
            }
        }
        /// <summary>
        /// Shows the amplifier's DigitalNotes when the input type is DIGITAL and its AnalogNotes
        /// for any other value. It does nothing before the window exists or when the stored
        /// amplifier name is not a string.
        /// </summary>
        private void UpdateNodelViewModelAmplifierNotes()
        {
            if (this.Properties[PROP_AMPLIFIER_NAME].Value is string amplifier)
            {
                if (NodeViewModel != null)
                {
                    var digitalOutputProp = FindProperty(Properties, PROP_INPUT_TYPE);
                    if (digitalOutputProp != null)
                    {
                        if (digitalOutputProp.Value.ToString().Equals(DIGITAL))
                        {
                            NodeViewModel.AmplifierNotes = supportedAmplifiers[amplifier].DigitalNotes;
                        }
                        else
                        {
                            NodeViewModel.AmplifierNotes = supportedAmplifiers[amplifier].AnalogNotes;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnSpeakerChanged: calibration is cleared only when the name differs,
        /// then SetAmplifier runs either way.
        /// </summary>
        protected void OnAmplifierChanged(object sender, AmplifierChangedEventArgs args)
        {
            if (args.AmplifierName != this[PROP_AMPLIFIER_NAME].ToString())
            {
                SetCalibrationDone(false);
            }
            SetAmplifier(args.AmplifierName);
        }
        /// <summary>
        /// TryGetValue leaves the out value at 0 when the label is missing, so an impedance the
        /// amplifier does not offer yields a gain of 0.
        /// </summary>
        private double GetImpedanceGain(string value)
        {
            double gain = 0;
            impedanceGainMap.TryGetValue(value, out gain);
            return gain;
        }

        /// <summary>
        /// Stores the impedance and recomputes the final gain for the current input type, then sets
        /// the limiter thresholds. The two high-Z labels use fixed pairs, and any other value uses
        /// the current speaker's limiter values. That default path needs speakerName to be a key of
        /// SupportedSpeakers.
        /// </summary>
        public void SetImpedance(string value)
        {
            SetPropertyValue(PROP_AMPLIFIER_IMPEDANCE, value);

            // The as-cast yields null for a non-string value, which is not DIGITAL, so the gain is
            // computed without the digital offset.
            SetPropAmplifierFinalGain(GetPropertyValue(PROP_INPUT_TYPE) as string);

            double peakThreshold;
            double rmsThreshold;
            switch (value)
            {
                case HIGH_Z70:
                    rmsThreshold = 70;
                    peakThreshold = 100;
                    break;
                case HIGH_Z100:
                    rmsThreshold = 100;
                    peakThreshold = 141;
                    break;
                default:
                    string speaker = this[PROP_SPEAKER_NAME].ToString();
                    SupportedSpeaker speakerInfo = SupportedSpeakers[speaker];
                    rmsThreshold = speakerInfo.LimiterInfo.RMSThreshold;
                    peakThreshold = speakerInfo.LimiterInfo.PeakThreshold;
                    break;
            }
            FindProperty(Properties, PROP_RMS_THRESHOLD).SetValue(rmsThreshold);
            FindProperty(Properties, PROP_PEAK_THRESHOLD).SetValue(peakThreshold);
        }

        /// <summary>
        /// Clears calibration when the impedance really changes, then applies it, which also
        /// updates the final gain and thresholds.
        /// </summary>
        protected void OnImpedanceChanged(object sender, ImpedanceChangedEventArgs args)
        {
            if (args.ImpedanceName != this[PROP_AMPLIFIER_IMPEDANCE].ToString())
            {
                SetCalibrationDone(false);
            }
            SetImpedance(args.ImpedanceName);
        }
        /// <summary>
        /// Same pattern for the input type, whose change affects the final gain and the amplifier
        /// notes.
        /// </summary>
        protected void OnInputTypeChanged(object sender, InputTypeChangedEventArgs args)
        {
            if (args.InputTypeName != this[PROP_INPUT_TYPE].ToString())
            {
                SetCalibrationDone(false);
            }
            SetInputType(args.InputTypeName);
        }

        /// <summary>
        /// Final gain is the impedance gain from impedanceGainMap (0 if the impedance is missing),
        /// plus the amplifier's DigitalOffset when the type is DIGITAL and an offset exists. For
        /// example, a gain of 12 with an offset of -3 gives 9 for Digital and 12 for Analog.
        /// </summary>
        private void SetPropAmplifierFinalGain(string type)
        {
            
            var impedanceProp = FindProperty(Properties, PROP_AMPLIFIER_IMPEDANCE);
            if(impedanceProp == null)
            {
                return;
            }
            var impedance = impedanceProp.GetValue().ToString();
            var impedanceGain = GetImpedanceGain(impedance);
            if (type == DIGITAL)
            {
                var ampName = FindProperty(Properties, PROP_AMPLIFIER_NAME).GetValue().ToString();
                var amp = supportedAmplifiers[ampName];
                impedanceGain += amp.DigitalOffset.HasValue ? amp.DigitalOffset.Value : 0;
            }
            FindProperty(Properties, PROP_AMPLIFIER_FINAL_GAIN).SetValue(impedanceGain);

        }
        /// <summary>
        /// Changes only the input type, the final gain and the notes; limiter thresholds are not
        /// touched.
        /// </summary>
        public void SetInputType(string type)
        {
            var prop = FindProperty(Properties, PROP_INPUT_TYPE);
            prop.SetValue(type);

            SetPropAmplifierFinalGain(type);

            UpdateNodelViewModelAmplifierNotes();
        }

        /// <summary>
        /// Lists the impedances an amplifier offers, in the order Low Z, 70V, 100V, one for each
        /// analog gain that has a value. An unknown name is logged and yields an empty list.
        /// </summary>
        protected List<string> GetSupportedImpedances(string amplifierName)
        {
            var impedances = new List<string>();
            AmplifierInfo amplifier = null;
            try
            {
                amplifier = supportedAmplifiers[amplifierName];
            }
            catch (Exception)
            {
                ApplicationLog.Debug("Invalid amplifier selected: {0}", amplifierName);
            }

            if (amplifier != null)
            {
                if (amplifier.AnalogGainLoZ.HasValue)
                {
                    impedances.Add(LOW_Z);
                }
                if (amplifier.AnalogGain70V.HasValue)
                {
                    impedances.Add(HIGH_Z70);
                }
                if (amplifier.AnalogGain100V.HasValue)
                {
                    impedances.Add(HIGH_Z100);
                }
            }
            return impedances;
        }

        /// <summary>
        /// Rebuilds impedanceGainMap from the amplifier's analog gains and pushes the result to the
        /// view model. For an unknown name it only logs, and the previous map stays in place.
        /// </summary>
        protected void UpdateImpedances(string amplifierName)
        {
            AmplifierInfo amplifier = null;
            try
            {
                amplifier = supportedAmplifiers[amplifierName];
            }
            catch (Exception)
            {
                ApplicationLog.Debug("Invalid amplifier selected: {0}", amplifierName);
            }

            if (amplifier != null)
            {
                impedanceGainMap.Clear();

                if (amplifier.AnalogGainLoZ.HasValue)
                {
                    impedanceGainMap[LOW_Z] = amplifier.AnalogGainLoZ.Value;
                }
                if (amplifier.AnalogGain70V.HasValue)
                {
                    impedanceGainMap[HIGH_Z70] = amplifier.AnalogGain70V.Value;
                }
                if (amplifier.AnalogGain100V.HasValue)
                {
                    impedanceGainMap[HIGH_Z100] = amplifier.AnalogGain100V.Value;
                }
                UpdateNodeViewModelImpendances();
            }
        }

        /// <summary>
        /// The refresh reads the amplifier from the amplifierName property and runs only once the
        /// window exists.
        /// </summary>
        protected void UpdateAmplifierInputType(string amplifierName)
        {
            if (NodeViewModel != null)
            {
                UpdateNodeViewModelInputTypes();
            }
        }
        /// <summary>
        /// Packs the offered impedances into flags for the view model; for example, a map holding
        /// Low Z and 70V becomes LoZ | HiZ70V.
        /// </summary>
        protected void UpdateNodeViewModelImpendances()
        {
            if (NodeViewModel == null)
            {
                return;
            }
            SmartBassViewModel.Impedance impedance = SmartBassViewModel.Impedance.NONE;
            impedance |= this.impedanceGainMap.ContainsKey(LOW_Z) ? SmartBassViewModel.Impedance.LoZ : SmartBassViewModel.Impedance.NONE;
            impedance |= this.impedanceGainMap.ContainsKey(HIGH_Z70) ? SmartBassViewModel.Impedance.HiZ70V : SmartBassViewModel.Impedance.NONE;
            impedance |= this.impedanceGainMap.ContainsKey(HIGH_Z100) ? SmartBassViewModel.Impedance.HiZ100V : SmartBassViewModel.Impedance.NONE;


            NodeViewModel.RefreshImpedanceList(impedance);
        }

        protected void UpdateNodeViewModelInputTypes()
        {
            if (this.Properties[PROP_AMPLIFIER_NAME].Value is string amplifier)
            {
                if (NodeViewModel != null)
                {
                    // Digital input is offered exactly when the stored amplifier has a
                    // DigitalOffset.
                    NodeViewModel.RefreshInputTypeList(supportedAmplifiers[amplifier].DigitalOffset.HasValue);
                }
            }
        }

        /// <summary>
        /// After base handling, two properties get extra treatment: calibrationEnable set to false,
        /// and any change to calibrationDone.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // Turning calibration off marks the view model as changed once the window has
            // been created.
            if (args.Property.Name.Equals(PROP_CALIBRATION_ENABLE) && !(bool)args.Property.Value)
            {
                if (NodeViewModel != null)
                {
                    NodeViewModel.CalibrationChanged = true;
                }
            }
            else if (args.Property.Name.Equals(PROP_CALIBRATION_DONE))
            {
                // A change of calibrationDone repaints the node so Paint can show or hide the
                // warning icon.
                this.InvalidateViews();
            }
        }

        /// <summary>
        /// While online, calibration can be started but the speaker menu is disabled; offline it is
        /// the reverse. This applies only once the view model exists.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            if (NodeViewModel != null)
            {
                NodeViewModel.EnableCalibrateButton = online;
                NodeViewModel.EnableSpeakersMenu = !online;
            }
        }

        /// <summary>
        /// Skips silently if the property is missing; otherwise it writes the flag and repaints so
        /// the warning icon follows it.
        /// </summary>
        public void SetCalibrationDone(bool value)
        {
            CreatorProperty prop = GetProperty(PROP_CALIBRATION_DONE);
            if (prop != null)
            {
                prop.SetValue(value);
                this.InvalidateViews();
            }
        }

        public override bool IsCalibrationDone
        {
            get { return (bool)this[PROP_CALIBRATION_DONE]; }
        }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            // The warning icon stays on the node until calibrationDone is true.
            if (!(bool)this[PROP_CALIBRATION_DONE])
            {
                DrawWarningIcon(g);
            }
        }

        /// <summary>
        /// Name token that starts this node's section of the netlist and is the text before the
        /// first brace.
        /// </summary>
        public override String GetNetListNodeName()
        {
            return "SMARTBASS";
        }

        /// <summary>
        /// Reads from the given collection rather than the node's own. The result has the form
        /// key=SMARTBASS{7 main values}:{b0,b1,b2,a1,a2 of band 1}:…:{b0…a2 of band 4}:{7 limiter
        /// values}, six brace groups joined by colons.
        /// </summary>
        public override String SerializeNetList(CreatorPropertyCollection properties)
        {
            String key = GetNetListKey();
            String propStr = GetNetListNodeName();
            propStr += "{";

            foreach (string propName in SB_PROP_NAMES)
            {
                propStr += SerializePropertyValueToNetList(FindProperty(properties, propName)) + ",";
            }
            // Removing from the last comma drops the trailing separator left by the loop; the same
            // is done for each group below.
            propStr = propStr.Remove(propStr.LastIndexOf(","));
            propStr += "}";

            for (int idx = 1; idx <= EQ_BANDS; ++idx)
            {
                propStr += ":{";

                foreach (string propName in EQ_PROP_NAMES)
                {
                    propStr += SerializePropertyValueToNetList(FindProperty(properties, propName + idx)) + ",";
                }
                propStr = propStr.Remove(propStr.LastIndexOf(","));
                propStr += "}";
            }

            // For limiter:

            propStr += ":{";

            foreach (string propName in LIMITER_PROP_NAMES)
            {
                propStr += SerializePropertyValueToNetList(FindProperty(properties, propName)) + ",";
            }
            propStr = propStr.Remove(propStr.LastIndexOf(","));
            propStr += "}";

            return key + "=" + propStr;
        }

        /// <summary>
        /// Typed access to the bypass property; the getter unboxes the stored value as bool.
        /// </summary>
        public bool Bypass
        {
            get { return (bool)this[PROP_BYPASS]; }
            set { this[PROP_BYPASS] = value; }
        }

        /// <summary>
        /// Expects the colon-joined form written by SerializeNetList. Values are applied group by
        /// group, so a failure partway through leaves the earlier groups already applied.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, String propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }
            string[] subPropsStr = propValuesNetList.Split(':');

            // Any count other than six groups when EQ_BANDS is 4 is logged and nothing is applied.
            if (subPropsStr.Length != EQ_BANDS + 2)
            {
                ApplicationLog.Debug(string.Format("SmartBass invalid netlist: {0}", propValuesNetList));
                return;
            }

            bool failed = false;
            for (int i = 0; i < EQ_BANDS + 2; ++i)
            {
                int indexLeftBracket = subPropsStr[i].IndexOf("{");
                if (indexLeftBracket == -1)
                {
                    failed = true;
                    break;
                }
                // The pre-increment moves past the brace, so Remove also drops "{" and any text
                // before it, such as the node name in the first group; for example "SMARTBASS{1,0"
                // becomes "1,0".
                String subPropValues = subPropsStr[i].Remove(0, ++indexLeftBracket);
                int indexRightBracket = subPropValues.IndexOf("}");
                if ((indexRightBracket == -1) || (indexRightBracket <= indexLeftBracket))
                {
                    failed = true;
                    break;
                }
                // Cuts the text at the closing brace, leaving only the comma-separated values of
                // this group.
                subPropValues = subPropValues.Remove(indexRightBracket);
                string[] values = subPropValues.Split(',');

                int index = 0;
                CreatorProperty prop = null;
                // Group 0 maps to SB_PROP_NAMES, groups 1 to EQ_BANDS map to the band-suffixed
                // coefficients, and the last group maps to the limiter.
                if (i == 0)
                {
                    // A value count that does not match the name list stops parsing and logs once
                    // at the end.
                    if (values.Length != SB_PROP_NAMES.Length)
                    {
                        failed = true;
                        break;
                    }
                    foreach (string propName in SB_PROP_NAMES)
                    {
                        prop = FindProperty(properties, propName);
                        if (null == prop)
                        {
                            ApplicationLog.Debug("SmartBass - Invalid netlist, could not find property: {0}", propName);
                            // A property missing from the collection returns at once after
                            // logging, without reaching the final failure log.
                            return;
                        }
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, values[index]));
                        ++index;
                    }
                }
                else if (i <= EQ_BANDS)
                {
                    if (values.Length != EQ_PROP_NAMES.Length)
                    {
                        failed = true;
                        break;
                    }
                    foreach (string propName in EQ_PROP_NAMES)
                    {
                        // The group index doubles as the band suffix, so group 2 fills "b02"
                        // through "a22".
                        prop = FindProperty(properties, propName + i);
                        if (null == prop)
                        {
                            ApplicationLog.Debug("SmartBass - Invalid netlist, could not find property: {0}", propName + i);
                            return;
                        }
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, values[index]));
                        ++index;
                    }
                }
                else
                {
                    if (values.Length != LIMITER_PROP_NAMES.Length)
                    {
                        failed = true;
                        break;
                    }
                    foreach (string propName in LIMITER_PROP_NAMES)
                    {
                        prop = FindProperty(properties, propName);
                        if (null == prop)
                        {
                            ApplicationLog.Debug("SmartBass - Invalid netlist, could not find property: {0}", propName);
                            return;
                        }
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, values[index]));
                        ++index;
                    }
                }
            }

            if (failed)
            {
                ApplicationLog.Debug("SmartBass invalid netlist: {0}", propValuesNetList);
            }
        }

        /// <summary>
        /// In debug mode, returns null when the node has no view. Otherwise it appends a separator
        /// and a test item that shows this node's netlist; outside debug mode the base menu is
        /// returned unchanged.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (AppMain.DebugMode)
            {
                if (null == this.View)
                {
                    return null;
                }
                ContextMenu ctxMenu = base.CreateContextMenu(fromGraphView);
                IDE.Menus.MenuItemEx addItem = new IDE.Menus.MenuItemEx("-", null, Shortcut.None);
                IDE.Menus.MenuItemEx debugItem = new IDE.Menus.MenuItemEx(
                    "For Test: ShowNetList", new EventHandler(OnShowNetList), Shortcut.None);
                ctxMenu.MenuItems.Add(addItem);
                ctxMenu.MenuItems.Add(debugItem);

                return ctxMenu;
            }
            return base.CreateContextMenu(fromGraphView);
        }

        /// <summary>
        /// Serializes the node's own Properties and shows the result in a debug window whose title
        /// gets the node label appended.
        /// </summary>
        protected void OnShowNetList(object sender, EventArgs asrs)
        {
            var window = new DebugWindow();
            window.Text += " [\"" + this.LabelString + "\"]";
            window.DebugString = this.SerializeNetList(this.Properties);
            window.Show();
        }
    }
    #region Event Args
    /// <summary>
    /// Carries the speaker name selected in the window to OnSpeakerChanged, which compares it with
    /// the stored speakerName.
    /// </summary>
    public class SpeakerChangedEventArgs : EventArgs
    {
        public SpeakerChangedEventArgs(string name)
        {
            SpeakerName = name;
        }

        public string SpeakerName { get; set; }
    }
    /// <summary>
    /// Carries the selected amplifier name to OnAmplifierChanged.
    /// </summary>
    public class AmplifierChangedEventArgs : EventArgs
    {
        public AmplifierChangedEventArgs(string name)
        {
            AmplifierName = name;
        }

        public string AmplifierName { get; set; }
    }
    /// <summary>
    /// Carries the selected impedance label, one of the impedance constants, to OnImpedanceChanged.
    /// </summary>
    public class ImpedanceChangedEventArgs : EventArgs
    {
        public ImpedanceChangedEventArgs(string name)
        {
            ImpedanceName = name;
        }
        public string ImpedanceName { get; set; }
    }
    /// <summary>
    /// Carries the selected input-type label, ANALOG or DIGITAL, to OnInputTypeChanged.
    /// </summary>
    public class InputTypeChangedEventArgs : EventArgs
    {
        public InputTypeChangedEventArgs(string name)
        {
            InputTypeName = name;
        }
        public string InputTypeName { get; set; }
    }
    #endregion
}
