using System.Windows;
using System.Windows.Controls;
using Norvivex.Creator.Nodes.Endpoints.Views;

namespace Norvivex.Creator.Nodes.VOIP.Views
{
    /// <summary>
    /// The dialer of a VoIP receive channel: the number to call and the button that opens the
    /// device's web page (enabled by the block when the device has an address). Its data context
    /// is the block's dialer view model.
    /// </summary>
    public class VoipDialerWindow : StandardNodeWindow
    {
        public VoipDialerWindow(object viewModel)
        {
            DataContext = viewModel;
            SizeToContent = SizeToContent.WidthAndHeight;
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = "Number" });
            NumberBox = new TextBox { MinWidth = 200 };
            panel.Children.Add(NumberBox);
            WebGUIButton = new Button { Content = "Web page", Margin = new Thickness(0, 8, 0, 0) };
            panel.Children.Add(WebGUIButton);
            Content = panel;
        }

        /// <summary>The number to dial.</summary>
        public TextBox NumberBox { get; private set; }

        /// <summary>Opens the device's web page; enabled only when the device has an address.</summary>
        public Button WebGUIButton { get; private set; }
    }
}
