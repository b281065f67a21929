/*
 * Exposes a PstnRx node to its settings window. It provides a command that opens the dialer
 * through the node, meter levels and an edit flag read from the node, and the ring-count choices
 * for auto answer. The constructor subscribes to the node's property changes so that a countryCode
 * change re-notifies EditEnabled, and then fills the ring choices.
 */
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Norvivex.Creator.General.ViewModels;

namespace Norvivex.Creator.Nodes.PSTN.ViewModels
{
    public class PstnRxViewModel : SpViewModel
    {
        /// <summary>
        /// Replaced as a whole by PopulateAutoAnswerCombobox through the RingCountOptions setter.
        /// </summary>
        private ObservableCollection<string> ocRings = new ObservableCollection<string>();

        ICommand openDialerCommand;
        private bool canOpenDialer = true;

        /// <summary>
        /// Only a change to countryCode refreshes EditEnabled; other property names are ignored
        /// here.
        /// </summary>
        private void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if ("countryCode" == args.Property.Name)
            {
                NotifyPropertyChanged("EditEnabled");
            }
        }

        public ICommand OpenDialerCommand
        {
            get
            {
                if (openDialerCommand == null)
                    openDialerCommand = new CommandHandler(() => this.OpenDialer(), this.canOpenDialer);
                return openDialerCommand;
            }
        }

        private void OpenDialer()
        {
           if(Node != null)
           {
               MyNode.OpenPstnDialer();
            }
        } 

        /// <summary>
        /// The as cast yields null when Node is not a PstnRx. MeterLevel and EditEnabled
        /// dereference it without a check.
        /// </summary>
        private PstnRx MyNode
        {
            get { return Node as PstnRx; }
        }

        public ObservableCollection<string> RingCountOptions
        {
            get { return this.ocRings; }
            set
            {
                this.ocRings = value;
                this.NotifyPropertyChanged("RingCountOptions");
            }
        }

        #region Designer Workspace Metering
        /// <summary>
        /// Meter ViewModel property to reference MyNode.
        /// The PdProcessor values are not cross-thread safe, so *ONLY* use this property for taking snapshots of levels; do not save!
        /// </summary>
        public double[] MeterLevel
        {
            get { return MyNode.MeterLevel; }
        }
        #endregion

        public bool EditEnabled
        {
            get { return MyNode.PSTNActive; }
        }


        public PstnRxViewModel(PstnRx node)
            : base(node)
        {

            Node.PropertyValueChanged += OnPropertyChanged;
            this.PopulateAutoAnswerCombobox();
        }

        private void PopulateAutoAnswerCombobox()
        {
            // The choices are "Off" followed by "1" to "8", nine entries in all. The setter
            // notifies before the loop, and the ObservableCollection reports each later Add
            // itself.
            this.RingCountOptions = new ObservableCollection<string>() { "Off" };
            for (int i = 1; i <= 8; i++)
            {
                RingCountOptions.Add(i.ToString() );
            }
        }
    }
}
