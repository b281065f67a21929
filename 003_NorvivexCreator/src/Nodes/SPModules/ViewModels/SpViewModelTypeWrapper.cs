/*
 * Common base for the module wizard view models. It wraps the NodeInfo of the module type being
 * configured and supplies the IWindowedViewModel members, with a DeviceLabelString that is always
 * empty and help shown from the type's help page.
 */
using System;
using Norvivex.Creator.Config;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    public class SpViewModelTypeWrapper : BaseViewModel, IWindowedViewModel
    {
        private void RaiseDeviceLabelStringChanged()
        {
            if (DeviceLabelStringChanged != null)
            {
                DeviceLabelStringChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public string DeviceLabelString
        {
            get { return string.Empty; }
        }

        public event EventHandler DeviceLabelStringChanged;
        public NodeInfo NodeInfo { get; private set; }

        public void ShowHelp()
        {
            string helpPage = NodeInfo.HelpPage;
            // When the type has no help page set, ShowHelp does nothing.
            if (string.IsNullOrWhiteSpace(helpPage))
                return;

            HelpFileManager.ShowHelp(General.IDEForm.Instance, helpPage);
        }

        public SpViewModelTypeWrapper(NodeInfo nodeInfo)
        {
            NodeInfo = nodeInfo;
        }

    }
}
