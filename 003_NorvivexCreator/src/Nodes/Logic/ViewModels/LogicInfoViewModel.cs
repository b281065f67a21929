using System.ComponentModel;

namespace Norvivex.Creator.Nodes.Logic.ViewModels
{
    /// <summary>
    /// The numbers that the logic count prompt asks for: the inputs (actions) and outputs
    /// (triggers) of a logic block. The action count never goes below MinActionCount.
    /// </summary>
    public class LogicInfoViewModel : INotifyPropertyChanged
    {
        private int actionCount = 1;
        private int triggerCount = 1;
        private int minActionCount = 1;

        public event PropertyChangedEventHandler PropertyChanged;

        public int MinActionCount
        {
            get { return minActionCount; }
            set
            {
                minActionCount = value;
                OnPropertyChanged("MinActionCount");
                if (actionCount < minActionCount)
                    ActionCount = minActionCount;
            }
        }

        public int ActionCount
        {
            get { return actionCount; }
            set
            {
                actionCount = value < minActionCount ? minActionCount : value;
                OnPropertyChanged("ActionCount");
            }
        }

        public int TriggerCount
        {
            get { return triggerCount; }
            set
            {
                triggerCount = value < 1 ? 1 : value;
                OnPropertyChanged("TriggerCount");
            }
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
