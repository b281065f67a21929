/*
 * Builds a vertical stack with one horizontal row per channel view model. The row's DataContext is
 * that channel, so each binding in the row resolves against it. The mute box and the optional
 * level box both bind two-way, so edits reach the node through the view model's setters.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Norvivex.Creator.Nodes.USB.ViewModels;

namespace Norvivex.Creator.Nodes.USB.Views
{
    /// <summary>
    /// The rows of a USB block window: per channel its name, a mute box and, where the block has
    /// one, a level box.
    /// </summary>
    internal static class UsbChannelPanel
    {
        public static UIElement Create(IEnumerable<UsbChannelViewModel> channels)
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            foreach (var channel in channels)
            {
                var row = new StackPanel { Orientation = Orientation.Horizontal, DataContext = channel, Margin = new Thickness(2) };
                row.Children.Add(new TextBlock { Text = channel.Name, Width = 80, VerticalAlignment = VerticalAlignment.Center });

                var mute = new CheckBox { Content = "Mute", Margin = new Thickness(4, 0, 4, 0), VerticalAlignment = VerticalAlignment.Center };
                // Ticking the box calls the Mute setter, which writes the channel's "muteN"
                // property.
                mute.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(UsbChannelViewModel.Mute)) { Mode = BindingMode.TwoWay });
                row.Children.Add(mute);

                // HasLevel is read once, while the rows are built, so a level property added later
                // gets no box.
                if (channel.HasLevel)
                {
                    var level = new TextBox { Width = 60 };
                    // "0.0" shows a level of -6 as "-6.0"; TextBox.Text updates its source when
                    // the box loses focus by default.
                    level.SetBinding(TextBox.TextProperty, new Binding(nameof(UsbChannelViewModel.Level)) { Mode = BindingMode.TwoWay, StringFormat = "0.0" });
                    row.Children.Add(level);
                    row.Children.Add(new TextBlock { Text = " dB", VerticalAlignment = VerticalAlignment.Center });
                }
                panel.Children.Add(row);
            }
            return panel;
        }
    }
}
