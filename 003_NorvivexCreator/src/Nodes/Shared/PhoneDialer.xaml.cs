using System;
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// A telephone keypad (1-9, *, 0, #). A key press raises ButtonClicked with the pressed
    /// button as sender; the button's Tag holds the key.
    /// </summary>
    public partial class PhoneDialer : UserControl
    {
        public event EventHandler ButtonClicked;

        public PhoneDialer()
        {
            InitializeComponent();
        }

        private void KeyButton_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonClicked != null)
                ButtonClicked(sender, EventArgs.Empty);
        }
    }
}
