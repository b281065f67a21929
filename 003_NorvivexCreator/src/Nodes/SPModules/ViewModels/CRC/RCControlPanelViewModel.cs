using System.Windows.Controls;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.CRC
{
    /// <summary>
    /// The view model of the room combine window of a group of room routers: the canvas that
    /// the rooms are drawn on, and the window's title from the node's label.
    /// </summary>
    public class RCControlPanelViewModel : SpViewModel
    {
        private string labelString = string.Empty;

        public RCControlPanelViewModel(Norvivex.Creator.Nodes.CRR node) : base(node)
        {
            UpdateLabelString();
        }

        public new Norvivex.Creator.Nodes.CRR Node
        {
            get { return base.Node as Norvivex.Creator.Nodes.CRR; }
        }

        /// <summary>The canvas of the rooms and their walls.</summary>
        public Canvas CombineCanvas { get; set; }

        public string LabelString
        {
            get { return labelString; }
        }

        /// <summary>Takes the node's label again.</summary>
        public void UpdateLabelString()
        {
            labelString = Node != null ? Node.LabelString : string.Empty;
            NotifyPropertyChanged("LabelString");
        }
    }
}
