using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    /// <summary>
    /// The view model of an echo canceller's window: its properties and meters (through
    /// SpViewModel), told of each property change of the block.
    /// </summary>
    public class AecViewModel : SpViewModel
    {
        public AecViewModel(EchoCancellation node) : base(node)
        {
        }

        /// <summary>A property of the block changed: the bindings to it read it again.</summary>
        public void NotifyPropertyChanged(CreatorPropertyEventArgs args)
        {
            if (args != null && args.Property != null)
            {
                NotifyPropertyChanged(args.Property.Name);
            }
        }
    }
}
