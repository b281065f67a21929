/*
 * Backs the SmartBass window. It holds the speaker and amplifier lists, the impedance and input
 * type strings, and the current selection of each. Each Current* setter first notifies its binding
 * and then passes a non-null new choice to the node through its *Changed event. The Refresh
 * methods rebuild the impedance and input type lists from what the amplifier reports. When the
 * current choice is no longer offered, they select the first entry, and that raises the matching
 * event. The online state, read once in the constructor, decides which of the speaker menu and the
 * calibrate button is enabled.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    /// <summary>
    /// The view model of a SmartBass module's window: the speaker and the amplifier that drives
    /// it, the amplifier's output impedance and input type (from the lists the amplifier
    /// allows), its notes, and the calibration state. A choice made in the window is handed to
    /// the node through the *Changed events.
    /// </summary>
    public class SmartBassViewModel : SpViewModel
    {
        /// <summary>The output impedances that an amplifier supports.</summary>
        [Flags]
        public enum Impedance
        {
            /// <summary>
            /// Values are single bits so they combine: LOW_Z | HIGH_Z_70V is 3 and offers two
            /// entries.
            /// </summary>
            NONE = 0,
            LOW_Z = 1,
            HIGH_Z_70V = 2,
            HIGH_Z_100V = 4,
            /// <summary>
            /// Aliases with the same values as the names above, so either name tests the same bit.
            /// </summary>
            LoZ = LOW_Z,
            HiZ70V = HIGH_Z_70V,
            HiZ100V = HIGH_Z_100V,
        }

        private Speaker currentSpeaker;
        private Amplifier currentAmplifier;
        private string currentImpedance;
        private string currentInputType;
        private string amplifierNotes = string.Empty;
        private bool enableSpeakersMenu;
        private bool enableCalibrateButton;

        public event EventHandler<SpeakerChangedEventArgs> SpeakerChanged;
        public event EventHandler<AmplifierChangedEventArgs> AmplifierChanged;
        public event EventHandler<ImpedanceChangedEventArgs> ImpedanceChanged;
        public event EventHandler<InputTypeChangedEventArgs> InputTypeChanged;

        public SmartBassViewModel(SmartBass node) : base(node)
        {
            SpeakerList = new ObservableCollection<Speaker>();
            AmplifierList = new ObservableCollection<Amplifier>();
            ImpedanceList = new ObservableCollection<string>();
            InputTypeList = new ObservableCollection<string>();
            // Online enables calibration and disables the speaker menu, and offline does the
            // reverse; later changes of the online state reach the window only if these properties
            // are set again.
            EnableCalibrateButton = IDEForm.Instance.IsOnline;
            EnableSpeakersMenu = !IDEForm.Instance.IsOnline;
        }

        public new SmartBass Node
        {
            get { return base.Node as SmartBass; }
        }

        /// <summary>
        /// Replacing a whole list raises no property change; adding to or removing from a list
        /// notifies through the collection itself.
        /// </summary>
        public ObservableCollection<Speaker> SpeakerList { get; set; }
        public ObservableCollection<Amplifier> AmplifierList { get; set; }
        public ObservableCollection<string> ImpedanceList { get; private set; }
        public ObservableCollection<string> InputTypeList { get; private set; }

        /// <summary>Set when calibration was turned off; the next speaker change clears it.</summary>
        public bool CalibrationChanged { get; set; }

        public bool EnableSpeakersMenu
        {
            get { return enableSpeakersMenu; }
            set { enableSpeakersMenu = value; NotifyPropertyChanged("EnableSpeakersMenu"); }
        }

        public bool EnableCalibrateButton
        {
            get { return enableCalibrateButton; }
            set { enableCalibrateButton = value; NotifyPropertyChanged("EnableCalibrateButton"); }
        }

        public Speaker CurrentSpeaker
        {
            get { return currentSpeaker; }
            set
            {
                // Setting the same speaker again returns here and raises no second SpeakerChanged.
                if (currentSpeaker == value)
                    return;
                currentSpeaker = value;
                NotifyPropertyChanged("CurrentSpeaker");
                // Null clears the selection and updates the binding but tells the node nothing;
                // CalibrationChanged is cleared only when a handler is attached.
                if (value != null && SpeakerChanged != null)
                {
                    CalibrationChanged = false;
                    SpeakerChanged(this, new SpeakerChangedEventArgs(value.Name));
                }
            }
        }

        public Amplifier CurrentAmplifier
        {
            get { return currentAmplifier; }
            set
            {
                if (currentAmplifier == value)
                    return;
                currentAmplifier = value;
                NotifyPropertyChanged("CurrentAmplifier");
                // As with speakers, only a non-null amplifier reaches the node.
                if (value != null)
                    AmplifierChanged?.Invoke(this, new AmplifierChangedEventArgs(value.Name));
            }
        }

        public string CurrentImpedance
        {
            get { return currentImpedance; }
            set
            {
                if (currentImpedance == value)
                    return;
                currentImpedance = value;
                NotifyPropertyChanged("CurrentImpedance");
                // RefreshImpedanceList can also reach this line, so a list rebuilt without the
                // current value still sends ImpedanceChanged.
                if (value != null)
                    ImpedanceChanged?.Invoke(this, new ImpedanceChangedEventArgs(value));
            }
        }

        public string CurrentInputType
        {
            get { return currentInputType; }
            set
            {
                if (currentInputType == value)
                    return;
                currentInputType = value;
                NotifyPropertyChanged("CurrentInputType");
                if (value != null)
                    InputTypeChanged?.Invoke(this, new InputTypeChangedEventArgs(value));
            }
        }

        public string AmplifierNotes
        {
            get { return amplifierNotes; }
            // Null is stored as empty, so the getter never returns null.
            set { amplifierNotes = value ?? string.Empty; NotifyPropertyChanged("AmplifierNotes"); }
        }

        /// <summary>Selects the speaker of that name; an unknown name leaves the selection.</summary>
        public void SetCurrentSpeaker(string name)
        {
            // Matches by Name; if two entries share a name, the first one is chosen.
            Speaker speaker = SpeakerList.FirstOrDefault(item => item.Name == name);
            if (speaker != null)
                CurrentSpeaker = speaker;
        }

        /// <summary>Selects the amplifier of that name; an unknown name leaves the selection.</summary>
        public void SetCurrentAmplifier(string name)
        {
            Amplifier amplifier = AmplifierList.FirstOrDefault(item => item.Name == name);
            if (amplifier != null)
                CurrentAmplifier = amplifier;
        }

        /// <summary>Offers the impedances the amplifier supports; the first becomes current.</summary>
        public void RefreshImpedanceList(Impedance impedance)
        {
            ImpedanceList.Clear();
            // Entries come in the fixed order Low Z, 70V, 100V. For example, flags 6 (HIGH_Z_70V |
            // HIGH_Z_100V) give "High Z (70V)" and "High Z (100V)", and a current "Low Z" is then
            // replaced by "High Z (70V)".
            if ((impedance & Impedance.LOW_Z) != 0) ImpedanceList.Add("Low Z");
            if ((impedance & Impedance.HIGH_Z_70V) != 0) ImpedanceList.Add("High Z (70V)");
            if ((impedance & Impedance.HIGH_Z_100V) != 0) ImpedanceList.Add("High Z (100V)");
            NotifyPropertyChanged("ImpedanceList");
            // With NONE the list ends up empty and the previous current impedance stays, even
            // though it is no longer offered.
            if (ImpedanceList.Count > 0 && !ImpedanceList.Contains(CurrentImpedance))
                CurrentImpedance = ImpedanceList[0];
        }

        /// <summary>Offers analog input, and digital when the amplifier has it.</summary>
        public void RefreshInputTypeList(bool hasDigital)
        {
            InputTypeList.Clear();
            InputTypeList.Add("Analog");
            if (hasDigital)
                InputTypeList.Add("Digital");
            NotifyPropertyChanged("InputTypeList");
            // "Analog" is always present, so index 0 exists. A current "Digital" without digital
            // support, or a null current value, falls back to "Analog" and raises
            // InputTypeChanged.
            if (!InputTypeList.Contains(CurrentInputType))
                CurrentInputType = InputTypeList[0];
        }
    }
}
