/*
 * Backs the DynamicEQ configuration dialog, which lists the owner DSP's free outputs so the user
 * can tick one to connect. OK is always allowed, and the selection check is forwarded to an inner
 * OutputsViewModel.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Endpoints.Views;
using System.Collections.ObjectModel;


namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    public class DynamicEQWizardViewModel : SpViewModelTypeWrapper
    {
        public string OutputsToolTip
        {
            get
            {
                return string.Format(OutputsViewModel.OutputsToolTip, "DynamicEQ");
            }
        }

        public string WindowTitle
        {
            get
            {
                return "DynamicEQ Configuration";
            }
        }

        public ObservableCollection<OutputItem> OutputCollection { get; private set; }

        private OutputsViewModel OutputsViewModel { get; set; }

        public DynamicEQWizardViewModel(ESP ownerDsp, NodeInfo wrappedType) : base (wrappedType)
        {
            OutputsViewModel = new OutputsViewModel(ownerDsp);
            // OutputCollection holds the instance built here, but IsAnOutputSelected reads the
            // inner model's current collection. The two agree only as long as that collection is
            // not rebuilt again.
            OutputsViewModel.InitializeOutputCollection();
            OutputCollection = OutputsViewModel.OutputCollection;
            NotifyPropertyChanged("OutputCollection");
        }
        public bool IsOkEnabled => true;

        public bool IsAnOutputSelected
        {
            get { return OutputsViewModel.IsAnOutputSelected; }
        }
    }
}
