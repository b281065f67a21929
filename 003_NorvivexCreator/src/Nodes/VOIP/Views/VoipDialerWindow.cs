using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.VOIP.ViewModels;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes.VOIP.Views
{
    /// <summary>
    /// The dialer of a VoIP receive channel: the number to call, the call actions that the
    /// channel's caller sends to the processor (call, answer, end, transfer to the number), the
    /// call's processing status, and the button that opens the processor's web page (enabled by
    /// the block when the processor has an address).
    /// </summary>
    public class VoipDialerWindow : StandardSPModuleNodeWindow
    {
        public VoipDialerWindow(VoipDialerViewModel viewModel)
            : base(viewModel)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            StackPanel panel = new StackPanel { Margin = new Thickness(8), MinWidth = 260 };
            panel.Children.Add(new TextBlock { Text = "Number" });
            NumberBox = new TextBox();
            panel.Children.Add(NumberBox);

            StackPanel actions = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
            AddAction(actions, "Call", caller => caller.MakeVoipCall(NumberBox.Text));
            AddAction(actions, "Answer", caller => caller.AnswerVoipCall());
            AddAction(actions, "End", caller => caller.EndVoipCall());
            AddAction(actions, "Transfer", caller => caller.TransferVoipCall(NumberBox.Text));
            panel.Children.Add(actions);

            TextBlock status = new TextBlock { Margin = new Thickness(0, 8, 0, 0) };
            status.SetBinding(TextBlock.TextProperty, new Binding("ProcessingStatus") { Mode = BindingMode.OneWay });
            panel.Children.Add(status);

            WebGUIButton = new Button { Content = "Web page", Margin = new Thickness(0, 8, 0, 0) };
            WebGUIButton.Click += (sender, args) => OpenWebPage();
            panel.Children.Add(WebGUIButton);
            Content = panel;
        }

        private VoipDialerViewModel DialerViewModel
        {
            get { return DataContext as VoipDialerViewModel; }
        }

        /// <summary>The number to dial (or to transfer the call to).</summary>
        public TextBox NumberBox { get; private set; }

        /// <summary>Opens the processor's web page; enabled only when the processor has an address.</summary>
        public Button WebGUIButton { get; private set; }

        private void AddAction(Panel panel, string text, Func<VoipCaller, string> action)
        {
            Button button = new Button { Content = text, MinWidth = 60, Margin = new Thickness(0, 0, 4, 0) };
            button.Click += (sender, args) =>
            {
                VoipDialerViewModel vm = DialerViewModel;
                if (vm != null && vm.Caller != null)
                    ApplicationLog.Debug("VoIP dialer", action(vm.Caller));
            };
            panel.Children.Add(button);
        }

        private void OpenWebPage()
        {
            VoipDialerViewModel vm = DialerViewModel;
            if (vm != null && vm.Caller != null && vm.Caller.OwnerDsp != null && !string.IsNullOrEmpty(vm.Caller.OwnerDsp.IPAddress))
                Process.Start("http://" + vm.Caller.OwnerDsp.IPAddress);
        }
    }
}
