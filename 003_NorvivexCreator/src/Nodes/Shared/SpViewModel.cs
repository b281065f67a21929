using System;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// The view model of a module's window: it holds the module, shows the label of the device
    /// that the module runs on (OwnerDSP) and opens the module's help page.
    /// </summary>
    public class SpViewModel : BaseViewModel, IWindowedViewModel
    {
        private NetworkNode device;

        public SpViewModel(AbstractNode node)
        {
            Node = node;
            device = node != null ? node.OwnerDSP : null;
            if (device != null)
                device.LabelValueChanged += OnDeviceLabelValueChanged;
        }

        /// <summary>The module that the window edits.</summary>
        public AbstractNode Node { get; private set; }

        public string DeviceLabelString
        {
            get { return device != null ? device.LabelString : string.Empty; }
        }

        public event EventHandler DeviceLabelStringChanged;

        public void ShowHelp()
        {
            string helpPage = Node != null ? Node.HelpPage : null;
            if (string.IsNullOrWhiteSpace(helpPage))
                return;
            HelpFileManager.ShowHelp(General.IDEForm.Instance, helpPage);
        }

        private void OnDeviceLabelValueChanged(object sender, Properties.CreatorPropertyEventArgs args)
        {
            NotifyPropertyChanged("DeviceLabelString");
            DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
