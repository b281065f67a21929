/*
 * Code-behind for the PstnRx settings window. It fills the country code list with every
 * PstnCountryCode value and commits a text box edit when Enter is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.PSTN.ViewModels;
using System;
using System.Linq;

namespace Norvivex.Creator.Nodes.PSTN.Views
{
    /// <summary>
    /// Interaction logic for PstnRxWindow.xaml
    /// </summary>
    public partial class PstnRxWindow : StandardSPModuleNodeWindow
    {
        public PstnRxWindow(PstnRxViewModel vm)
            : base(vm)
        {
            InitializeComponent();
            ComboBoxCountryCode.ItemsSource = Enum.GetValues(typeof(PstnCountryCode)).Cast<PstnCountryCode>();
            
        }

        private void LevelTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Enter pushes the typed text to the bound source at once instead of waiting for the
            // binding's trigger. Other keys do nothing here.
            if (e.Key == Key.Enter)
            {
                TextBox ctl = (TextBox) sender;
                var be = BindingOperations.GetBindingExpression(ctl, TextBox.TextProperty);
                if (be != null) { be.UpdateSource(); }
            }
        }
    }
}
