using System.Windows;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.USB.Views;

namespace Norvivex.Creator.Nodes.USB.ViewModels
{
    /// <summary>
    /// Window of a USB receive block: the mute of each channel. It sits beside its view model
    /// because the block's code imports only this namespace.
    /// </summary>
    public class UsbRxWindow : StandardSPModuleNodeWindow
    {
        public UsbRxWindow(UsbRxViewModel viewModel) : base(viewModel)
        {
            Title = "USB Input";
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = UsbChannelPanel.Create(viewModel.Channels);
        }
    }
}
