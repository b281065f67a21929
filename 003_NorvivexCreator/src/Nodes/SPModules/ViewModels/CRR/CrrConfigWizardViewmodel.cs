using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.CRR
{
    /// <summary>
    /// What the conference room router wizard asks: the numbers of mics, speaker zones, far-end
    /// and aux channels (within their ranges), which far-end and aux channels are stereo, the
    /// program and front inputs, and where the echo canceller takes its reference.
    /// </summary>
    public class CrrConfigWizardViewmodel : INotifyPropertyChanged
    {
        private int micCount = 1;
        private int spkrCount = 1;
        private int farEndCount;
        private int auxCount;
        private bool programEnable;
        private bool frontEnable;
        private bool aecRef = true;
        private bool aecRefSpkrZone;

        public event PropertyChangedEventHandler PropertyChanged;

        public CrrConfigWizardViewmodel()
        {
            FarEndStereo = new bool[MaxFarCount];
            AuxStereo = new bool[MaxAuxCount];
            OverheadChannel = new List<UIElement>();
        }

        public int MinMicCount { get { return 1; } }
        public int MaxMicCount { get { return 16; } }
        public int MinSpkrCount { get { return 1; } }
        public int MaxSpkrCount { get { return 16; } }
        public int MinFarCount { get { return 0; } }
        public int MaxFarCount { get { return 4; } }
        public int MinAuxCount { get { return 0; } }
        public int MaxAuxCount { get { return 4; } }

        public int MicCount { get { return micCount; } set { micCount = value; OnPropertyChanged("MicCount"); } }
        public int SpkrCount { get { return spkrCount; } set { spkrCount = value; OnPropertyChanged("SpkrCount"); } }
        public int FarEndCount { get { return farEndCount; } set { farEndCount = value; OnPropertyChanged("FarEndCount"); } }
        public int AuxCount { get { return auxCount; } set { auxCount = value; OnPropertyChanged("AuxCount"); } }

        /// <summary>Per far-end channel (from 0): whether it is stereo.</summary>
        public bool[] FarEndStereo { get; private set; }

        /// <summary>Per aux channel (from 0): whether it is stereo.</summary>
        public bool[] AuxStereo { get; private set; }

        public bool ProgramEnable { get { return programEnable; } set { programEnable = value; OnPropertyChanged("ProgramEnable"); } }
        public bool ProgramStereo { get; set; }
        public bool FrontEnable { get { return frontEnable; } set { frontEnable = value; OnPropertyChanged("FrontEnable"); } }
        public bool FrontStereo { get; set; }

        /// <summary>The echo canceller's reference is the far-end mix (AecRef) or the speaker zone (AecRefSpkrZone).</summary>
        public bool AecRef { get { return aecRef; } set { aecRef = value; OnPropertyChanged("AecRef"); } }
        public bool AecRefSpkrZone { get { return aecRefSpkrZone; } set { aecRefSpkrZone = value; OnPropertyChanged("AecRefSpkrZone"); } }

        /// <summary>The speaker zone panels that the wizard made.</summary>
        public List<UIElement> OverheadChannel { get; private set; }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
