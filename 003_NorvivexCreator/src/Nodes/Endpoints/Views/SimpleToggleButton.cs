/*
 * Button that flips its IsChecked flag on each left mouse button release.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    public class SimpleToggleButton : Button
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(Boolean), typeof(SimpleToggleButton));

        public bool IsChecked { get { return (bool)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Right or middle button releases leave IsChecked unchanged, and the flip happens
            // before the base handling runs.
            if (MouseButton.Left == e.ChangedButton)
                IsChecked = !IsChecked;
            base.OnMouseUp(e);
        }
    }
}
