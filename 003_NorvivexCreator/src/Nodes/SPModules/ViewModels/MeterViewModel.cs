using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    /// <summary>The view model of a meter module's window: the levels and the trigger inputs.</summary>
    public class MeterViewModel : SpViewModel
    {
        public MeterViewModel(Meter node) : base(node)
        {
        }

        public new Meter Node
        {
            get { return base.Node as Meter; }
        }

        /// <summary>Shows the mode controls of trigger input index (from 1) as the node now has them.</summary>
        public void UpdateInputModeControls(int index)
        {
            NotifyPropertyChanged(string.Empty);
        }
    }
}
