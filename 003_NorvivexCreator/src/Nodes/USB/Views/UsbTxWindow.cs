using System.Windows;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.USB.ViewModels;

namespace Norvivex.Creator.Nodes.USB.Views
{
    /// <summary>
    /// Window of a USB transmit block: the mute and level of each channel.
    /// </summary>
    public class UsbTxWindow : StandardSPModuleNodeWindow
    {
        public UsbTxWindow(UsbTxViewModel viewModel) : base(viewModel)
        {
            Title = "USB Output";
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = UsbChannelPanel.Create(viewModel.Channels);
        }
    }
}
