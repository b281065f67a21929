/*
 * Exposes a Dante microphone node to its window: its type number and label, plus access to its
 * help page. Each relabel of the node raises a binding notification for DeviceLabelString and the
 * DeviceLabelStringChanged event.
 */
using System;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// The view model of a Dante microphone window.
    /// </summary>
    public class DanteMicViewModel : BaseViewModel, IWindowedViewModel
    {
        public DanteMicViewModel(DanteMic node)
        {
            Node = node;
            node.LabelValueChanged += (sender, args) =>
            {
                NotifyPropertyChanged(nameof(DeviceLabelString));
                DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public DanteMic Node { get; private set; }

        /// <summary>
        /// The microphone model (the node's type number).
        /// </summary>
        public int TypeNumber { get { return Node.TypeNumber; } }

        public string DeviceLabelString { get { return Node.LabelString; } }

        public event EventHandler DeviceLabelStringChanged;

        public void ShowHelp()
        {
            // A null, empty or whitespace help page name shows nothing.
            if (!string.IsNullOrWhiteSpace(Node.HelpPage))
            {
                HelpFileManager.ShowHelp(IDEForm.Instance, Node.HelpPage);
            }
        }
    }
}
