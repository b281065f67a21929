/*
 * Code-behind for the dialer window. Keypad buttons append their Tag to the number box and send
 * that key at once as a single digit. Backspace and clear edit the box, and flash sends "!". After
 * each change to the box from code, the text binding is pushed to its source explicitly, so the
 * view model gets the value without waiting for the binding's own trigger.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.PSTN.ViewModels;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

using System.Windows.Data;
using Telephony;

namespace Norvivex.Creator.Nodes.PSTN.Views
{
    /// <summary>
    /// Interaction logic for PstnDialerWindow.xaml
    /// </summary>
    public partial class PstnDialerWindow : StandardSPModuleNodeWindow
    {
        /// <summary>
        /// Yields null if the view model is another type. The handlers use it without a check.
        /// </summary>
        private PstnDialerViewModel VM
        {
            get { return ViewModel as PstnDialerViewModel; }
        }

        public PstnDialerWindow(PstnDialerViewModel vm)
            : base(vm)
        {
            InitializeComponent();
        }

        private void PhoneDialer_ButtonClicked(object sender, System.EventArgs e)
        {
            Button button = sender as Button;
            if (null != button)
            {
                // Convert.ToString returns an empty string for a null Tag, so such a button
                // appends nothing.
                string dialKey = Convert.ToString(button.Tag);
                this.PhoneNumberTextBox.Text = PhoneNumberTextBox.Text + dialKey;
                var be = PhoneNumberTextBox.GetBindingExpression(TextBox.TextProperty);
                if (be != null) { be.UpdateSource(); }
                VM.DialKey = dialKey;
                VM.SingleDigitDial();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // Removes the last character, so "123" becomes "12". An empty box is left as is.
            string str = PhoneNumberTextBox.Text;
            int len = str.Length;
            if (len > 0)
            {
                str = str.Substring(0, len - 1);
                PhoneNumberTextBox.Text = str;
                var be = PhoneNumberTextBox.GetBindingExpression(TextBox.TextProperty);
                if (be != null) { be.UpdateSource(); }
            }
            
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // Sets PhoneNumTo and the output directly on the view model rather than through the
            // binding.
            PhoneNumberTextBox.Text = String.Empty;
            VM.PhoneNumTo = String.Empty;
            VM.ProcessingOutput = String.Empty;
            
        }

        private void FlashButton_Click_1(object sender, RoutedEventArgs e)
        {
            if(sender is Button)
            {
                // Flash goes through the same single-digit path as keypad presses.
                string str = "!";
                VM.DialKey = str;
                VM.SingleDigitDial();
            }
        }

        private void Txt_OnTargetUpdated(object sender, DataTransferEventArgs e)
        {
            
        }
    }
}
