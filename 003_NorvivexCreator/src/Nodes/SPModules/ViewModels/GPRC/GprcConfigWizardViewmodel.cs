using System.ComponentModel;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC
{
    /// <summary>
    /// What the room combiner wizard asks: the RC group the combiners join, the number of rooms,
    /// of inputs and of background music sources per room, and whether the blocks are built.
    /// </summary>
    public class GprcConfigWizardViewmodel : INotifyPropertyChanged
    {
        private string rcGroupNumber = string.Empty;
        private int roomCount = 2;
        private int inputCount = 1;
        private int bgmCount;
        private bool continueToBuild;

        public event PropertyChangedEventHandler PropertyChanged;

        public GprcConfigWizardViewmodel()
        {
        }

        public GprcConfigWizardViewmodel(Norvivex.Creator.Nodes.GPRC node)
        {
            Node = node;
        }

        /// <summary>The combiner that opened the wizard, or null for a new one.</summary>
        public Norvivex.Creator.Nodes.GPRC Node { get; set; }

        /// <summary>The RC group's number as entered.</summary>
        public string RcGroupNumber { get { return rcGroupNumber; } set { rcGroupNumber = value ?? string.Empty; OnPropertyChanged("RcGroupNumber"); } }

        public int RoomCount { get { return roomCount; } set { roomCount = value; OnPropertyChanged("RoomCount"); } }

        public int InputCount { get { return inputCount; } set { inputCount = value; OnPropertyChanged("InputCount"); } }

        public int BgmCount { get { return bgmCount; } set { bgmCount = value; OnPropertyChanged("BgmCount"); } }

        /// <summary>Whether the user chose to build the blocks.</summary>
        public bool ContinueToBuild { get { return continueToBuild; } set { continueToBuild = value; OnPropertyChanged("ContinueToBuild"); } }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
