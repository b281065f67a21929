/*
 * A modal WPF dialog that edits the LogicInfoViewModel held in DataContext. The constructor sets
 * the application icon and the title, then hides the trigger or action panel according to the
 * PromptType it is given. The Accept and Cancel handlers close the dialog by setting DialogResult.
 * Two handlers on IntegerUpDown controls push the bound value to the view model when Return is
 * released or focus leaves.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.ViewModels;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// Interaction logic for LogicInfoPrompt.xaml
    /// </summary>
    public partial class LogicInfoPrompt : Window, IComponentConnector
    {
        /// <summary>
        /// Both keeps both panels visible, InputOnly collapses TriggerPanel and OutputOnly
        /// collapses ActionPanel.
        /// </summary>
        public enum PromptType
        {
            Both,
            InputOnly,
            OutputOnly
        }

        public LogicInfoViewModel ViewModel
        {
            // A null DataContext yields null. Any other type throws InvalidCastException.
            get { return (LogicInfoViewModel)DataContext; }
            set { DataContext = value; }
        }

        public LogicInfoPrompt(string title, PromptType supported = PromptType.Both)
        {
            var icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                    Global.GetAppIcon().Handle,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            Icon = icon;

            InitializeComponent();
            Title = title;
            if (supported == PromptType.InputOnly)
            {
                TriggerPanel.Visibility = Visibility.Collapsed;
            }
            else if (supported == PromptType.OutputOnly)
            {
                ActionPanel.Visibility = Visibility.Collapsed;
            }

            // Initial focus goes to the panel left visible: TriggerBox for OutputOnly, ActionBox
            // for Both and InputOnly.
            FocusManager.SetFocusedElement(this, supported == PromptType.OutputOnly ? TriggerBox : ActionBox);
        }

        private void AcceptButton_OnClick(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, setting DialogResult closes it and
            // ShowDialog returns this value.
            DialogResult = true;
        }
        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return commits here. Other keys leave the binding to its normal update timing.
            if (e.Key == Key.Return)
            {
                var upDown = sender as Xceed.Wpf.Toolkit.IntegerUpDown;
                if (upDown == null)
                {
                    return;
                }

                var bindingExpression = BindingOperations.GetBindingExpression(upDown, TextBox.TextProperty);
                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }
            }
        }

        private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var upDown = sender as Xceed.Wpf.Toolkit.IntegerUpDown;
            if (upDown == null)
            {
                return;
            }

            // This pushes the Value binding rather than the text one, so leaving the control
            // commits the numeric value without Return.
            var bindingExpression = BindingOperations.GetBindingExpression(upDown, Xceed.Wpf.Toolkit.IntegerUpDown.ValueProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }
    }
}
