/*
 * Backs the SmartBass configuration dialog, where the user picks a speaker, an amplifier, an
 * impedance and an input type, chooses whether to add a Speaker PEQ, and may tick a free output.
 * The speaker and amplifier lists come from SmartBass's tables. Choosing an amplifier rebuilds the
 * impedance list from the analog gains that amplifier defines and rebuilds the input types from
 * whether it has a digital offset. It then picks the first of each and shows the matching
 * amplifier notes. The constructor must create both lists before amplifiers are loaded, because
 * selecting the first amplifier fills them. OK is allowed once speaker, amplifier and impedance
 * are set.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Endpoints.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    public class SmartBassWizardViewModel : SpViewModelTypeWrapper
    {
        #region Members
        /// <summary>
        /// Both dictionaries are keyed by name. The list entries are built from these keys, and
        /// name lookups into supportedAmplifiers rely on that.
        /// </summary>
        private Dictionary<string, SmartBass.SupportedSpeaker> supportedSpeakers = new Dictionary<string, SmartBass.SupportedSpeaker>();
        private Dictionary<string, AmplifierInfo> supportedAmplifiers = new Dictionary<string, AmplifierInfo>();
        /// <summary>
        /// Holds the gain of each impedance the current amplifier supports, keyed by the same
        /// labels shown in ImpedanceList. UpdateImpedances rebuilds it.
        /// </summary>
        private readonly Dictionary<string, double> impedanceGainMap = new Dictionary<string, double>();

        // For handling speakers
        private const string addPeqToolTip = "Norvivex recommends placing a Speaker PEQ module directly before the SmartBass block.\nIf this is checked, a Speaker PEQ module with a preloaded Loudspeaker EQ will be\ncreated and connected to the SmartBass input.";
        /// <summary>
        /// Starts checked, so a Speaker PEQ is created by default unless the user unticks it.
        /// </summary>
        private bool isAddPeqChecked = true;
        private Speaker _currentSpeaker;

        // For handling amplifier
        private Amplifier _currentAmplifier;

        // For handling impedance
        private string _currentImpedance;

        // For handling input type
        private string _currentInputType;

        // For receiving amplifier notes
        private string _amplifierNotes;
        #endregion

        #region Properties
        public string AddPeqToolTip => addPeqToolTip;

        public string OutputsToolTip
        {
            get
            {
                return string.Format(OutputsViewModel.OutputsToolTip, "SmartBass");
            }
        }

        public string WindowTitle
        {
            get
            {
                return "SmartBass Configuration";
            }
        }

        /// <summary>
        /// These name properties return an empty string instead of null when nothing is selected.
        /// </summary>
        public string SpeakerName
        {
            get
            {
                if (CurrentSpeaker == null)
                {
                    return "";
                }

                return CurrentSpeaker.Name;
            }
        }

        public string AmplifierName
        {
            get
            {
                if (CurrentAmplifier == null)
                {
                    return "";
                }

                return CurrentAmplifier.Name;
            }
        }

        public string Impedance
        {
            get
            {
                if (CurrentImpedance == null)
                {
                    return "";
                }

                return CurrentImpedance;
            }
        }

        public string InputType
        {
            get
            {
                if (CurrentInputType == null)
                {
                    return "";
                }

                return CurrentInputType;
            }
        }
        #endregion

        #region Speaker
        public ObservableCollection<Speaker> SpeakerList { get; set; }

        // Read-write instance property
        public Speaker CurrentSpeaker
        {
            get { return _currentSpeaker; }
            set
            {
                // Changes also notify IsOkEnabled, because the speaker is one of the values that
                // gate the OK button.
                if (_currentSpeaker != value)
                {
                    _currentSpeaker = value;
                    NotifyPropertyChanged("CurrentSpeaker");
                    NotifyPropertyChanged("IsOkEnabled");
                }
            }
        }
        #endregion

        #region Amplifier
        public ObservableCollection<Amplifier> AmplifierList { get; set; }

        // Read-write instance property
        public Amplifier CurrentAmplifier
        {
            get { return _currentAmplifier; }
            set
            {
                if (_currentAmplifier != value)
                {
                    _currentAmplifier = value;
                    NotifyPropertyChanged("CurrentAmplifier");
                    // Impedances and input types are refreshed first, so CurrentInputType already
                    // names the new amplifier's first type when the notes are picked.
                    UpdateImpedances(AmplifierName);
                    UpdateInputTypes(AmplifierName);
                    // The notes are also chosen here because the CurrentInputType setter does
                    // nothing when the type stays "Analog" across amplifiers. Without this, the
                    // previous amplifier's notes would remain.
                    if (CurrentInputType == "Analog")
                    {
                        // The lookup needs AmplifierName to be a key of supportedAmplifiers, which
                        // holds for entries built by InitializeAmplifiers.
                        AmplifierNotes = supportedAmplifiers[AmplifierName].AnalogNotes;
                    }
                    else {
                        AmplifierNotes = supportedAmplifiers[AmplifierName].DigitalNotes;
                    }
                    NotifyPropertyChanged("AmplifierNotes");

                    NotifyPropertyChanged("IsOkEnabled");
                }
            }
        }
        #endregion

        #region Impedance
        public ObservableCollection<string> ImpedanceList { get; set; }
        #endregion

        #region Input Type
        public ObservableCollection<string> InputTypeList { get; set; }
        #endregion

        // Read-write instance property
        public string CurrentImpedance
        {
            get { return _currentImpedance; }
            set
            {
                if (_currentImpedance != value)
                {
                    _currentImpedance = value;
                    NotifyPropertyChanged("CurrentImpedance");
                    NotifyPropertyChanged("IsOkEnabled");
                }
            }
        }

        // Read-write instance property
        public string CurrentInputType
        {
            get { return _currentInputType; }
            set
            {
                // Any value other than "Analog", including null, selects the digital notes. Both
                // branches read the current amplifier's entry, so an amplifier must be chosen
                // first.
                if (_currentInputType != value)
                {
                    _currentInputType = value;
                    if (_currentInputType == "Analog")
                    {
                        AmplifierNotes = supportedAmplifiers[AmplifierName].AnalogNotes;
                    }
                    else
                    {
                        AmplifierNotes = supportedAmplifiers[AmplifierName].DigitalNotes;
                    }
                    NotifyPropertyChanged("CurrentInputType");
                    NotifyPropertyChanged("AmplifierNotes");
                }
            }
        }

        /// <summary>
        /// Returns the gain stored for an impedance label. It returns 0 for null or for a label the
        /// current amplifier does not offer, for example "High Z (100V)" on an amplifier with no
        /// 100V gain.
        /// </summary>
        private double GetImpedanceGain(string value)
        {
            double gain;
            if (value == null || !impedanceGainMap.TryGetValue(value, out gain))
                return 0;

            return gain;
        }

        #region Amplifier Notes

        public string AmplifierNotes
        {
            get
            {
                return _amplifierNotes;
            }
            set
            {
                _amplifierNotes = value;
                NotifyPropertyChanged("AmplifierNotes");
            }
        }
        #endregion

        #region Outputs
        public ObservableCollection<OutputItem> OutputCollection { get; private set; }

        private OutputsViewModel OutputsViewModel { get; set; }
        #endregion

        public bool IsAddPeqChecked
        {
            get
            {
                return isAddPeqChecked;
            }
            set
            {
                if (isAddPeqChecked != value)
                {
                    isAddPeqChecked = value;
                    NotifyPropertyChanged("IsAddPeqChecked");
                }
            }
        }

        #region Private Members
        private ESP OwnerDsp { get; set; }
        #endregion


        public SmartBassWizardViewModel(ESP ownerDsp, NodeInfo wrappedType) : base (wrappedType)
        {
            OwnerDsp = ownerDsp;
            // Both lists must exist before InitializeAmplifiers runs, since selecting the first
            // amplifier clears and fills them through RefreshImpedanceList and
            // RefreshInputTypeList.
            ImpedanceList = new ObservableCollection<string>();
            InputTypeList = new ObservableCollection<string>();
            InitializeSpeakers();
            InitializeAmplifiers();
            OutputsViewModel = new OutputsViewModel(ownerDsp);
            // The collection is taken after this call, so the dialog binds to the same instance
            // that IsAnOutputSelected and AvailableOutputCount walk.
            OutputsViewModel.InitializeOutputCollection();
            OutputCollection = OutputsViewModel.OutputCollection;
            NotifyPropertyChanged("OutputCollection");
        }

        private void InitializeSpeakers()
        {
            SpeakerList = new ObservableCollection<Speaker>();
            supportedSpeakers = SmartBass.GetSmartBassSpeakers();
            int index = 0;
            // Each speaker's index follows the dictionary's key order, not its sorted position.
            foreach (string name in supportedSpeakers.Keys)
                SpeakerList.Add(new Speaker(index++, name));
            // Sorting uses SmartBass.PadNumbers on each name, and the first speaker after sorting
            // becomes the default.
            SpeakerList = new ObservableCollection<Speaker>(SpeakerList.OrderBy(item => SmartBass.PadNumbers(item.Name)));
            if (SpeakerList.Count > 0)
                CurrentSpeaker = SpeakerList[0];
        }

        private void InitializeAmplifiers()
        {
            AmplifierList = new ObservableCollection<Amplifier>();
            supportedAmplifiers = SmartBass.GetSmartBassAmplifiers();
            int index = 0;
            foreach (string name in supportedAmplifiers.Keys)
                AmplifierList.Add(new Amplifier(index++, name));
            // Amplifiers keep dictionary key order. The first one is selected, which triggers the
            // impedance and input type refresh through the CurrentAmplifier setter.
            if (AmplifierList.Count > 0)
            {
                CurrentAmplifier = AmplifierList[0];
            }
        }

        protected void UpdateImpedances(string amplifierName)
        {
            AmplifierInfo amp = null;
            // An unknown name is logged, and the impedance map and list are left as they were.
            try
            {
                amp = supportedAmplifiers[amplifierName];
            }
            catch(System.Exception)
            {
                ApplicationLog.Debug("Invalid amplifier selected: {0}", amplifierName);
            }

            if (amp != null)
            {
                // Only impedances with a defined analog gain enter the map, and the flags are
                // derived from its keys. For example, an amplifier with low-Z and 70V gains but
                // none for 100V yields LOW_Z | HIGH_Z_70V, listing "Low Z" then "High Z (70V)".
                impedanceGainMap.Clear();
                if (amp.AnalogGainLoZ.HasValue)
                    impedanceGainMap["Low Z"] = amp.AnalogGainLoZ.Value;
                if (amp.AnalogGain70V.HasValue)
                    impedanceGainMap["High Z (70V)"] = amp.AnalogGain70V.Value;
                if (amp.AnalogGain100V.HasValue)
                    impedanceGainMap["High Z (100V)"] = amp.AnalogGain100V.Value;

                SmartBassViewModel.Impedance imp = (impedanceGainMap.ContainsKey("Low Z") ? SmartBassViewModel.Impedance.LOW_Z : 0) |
                    (impedanceGainMap.ContainsKey("High Z (70V)") ? SmartBassViewModel.Impedance.HIGH_Z_70V : 0) |
                    (impedanceGainMap.ContainsKey("High Z (100V)") ? SmartBassViewModel.Impedance.HIGH_Z_100V : 0);

                RefreshImpedanceList(imp);
            }
        }

        protected void UpdateInputTypes(string amplifierName)
        {
            AmplifierInfo amp = null;
            try
            {
                amp = supportedAmplifiers[amplifierName];
            }
            catch (System.Exception)
            {
                ApplicationLog.Debug("Invalid amplifier selected: {0}", amplifierName);
            }

            if (amp != null)
            {
                // Digital input is offered only when the amplifier defines a digital offset.
                RefreshInputTypeList(amp.DigitalOffset.HasValue);
            }
        }

        #region Methods
        /// <summary>
        /// Items are added in a fixed order: low Z, then 70V, then 100V. The first becomes
        /// CurrentImpedance. If no flag is set, the list is emptied but CurrentImpedance keeps its
        /// previous value.
        /// </summary>
        public void RefreshImpedanceList(SmartBassViewModel.Impedance imp)
        {
            ImpedanceList.Clear();
            if ((imp & SmartBassViewModel.Impedance.LOW_Z) != 0) ImpedanceList.Add("Low Z");
            if ((imp & SmartBassViewModel.Impedance.HIGH_Z_70V) != 0) ImpedanceList.Add("High Z (70V)");
            if ((imp & SmartBassViewModel.Impedance.HIGH_Z_100V) != 0) ImpedanceList.Add("High Z (100V)");
            NotifyPropertyChanged("ImpedanceList");

            if (ImpedanceList.Count > 0)
                CurrentImpedance = ImpedanceList[0];
        }

        /// <summary>
        /// "Analog" is always present and first, so every refresh resets CurrentInputType to
        /// "Analog".
        /// </summary>
        public void RefreshInputTypeList(bool hasDigital)
        {
            InputTypeList.Clear();
            InputTypeList.Add("Analog");
            if (hasDigital) InputTypeList.Add("Digital");
            NotifyPropertyChanged("OutputTypeList");

            if (InputTypeList.Count > 0)
                CurrentInputType = InputTypeList[0];
        }
        #endregion
        /// <summary>
        /// Only speaker, amplifier and impedance gate OK; input type and output selection do not.
        /// </summary>
        public bool IsOkEnabled
        {
            get 
            {
                return (CurrentSpeaker != null && CurrentAmplifier != null && CurrentImpedance != null);
            }
        }

        public bool IsAnOutputSelected
        {
            get { return OutputsViewModel.IsAnOutputSelected; }
        }

        /// <summary>
        /// Forwarded from the inner model: the number of free ports the user could tick.
        /// </summary>
        public int AvailableOutputCount
        {
            get { return OutputsViewModel.AvailableOutputCount; }
        }
    }
}
