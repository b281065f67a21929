/*
 * Builds a WPF window that shows a module's view model as a scrolling grid, with a name and a text
 * box for each browsable property. BuildRows makes the rows and wires each box in both directions.
 * A property change queues ShowValue on the box's dispatcher. Enter or losing focus calls
 * SetValue, which converts the text, writes the value only if it differs, then shows the stored
 * value again. GPRCControlPanel reuses BuildRows for several view models.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The plain window of a module: a row per shown property of the module of its view model
    /// (name and value). A value typed and confirmed (Enter or leaving the box) is set on the
    /// property through its converter; a property change shows in the box.
    /// </summary>
    public class NodePropertyWindow : StandardSPModuleNodeWindow
    {
        public NodePropertyWindow(SpViewModel vm)
            : base(vm)
        {
            // A null view model or node gives an empty title instead of throwing.
            Title = vm != null && vm.Node != null ? vm.Node.TitleString : string.Empty;
            SizeToContent = SizeToContent.WidthAndHeight;
            // The window grows with its rows up to 640 units tall, and past that the scroll viewer
            // scrolls.
            MaxHeight = 640;
            Content = new ScrollViewer { Content = BuildRows(vm), VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        /// <summary>The view model of the window.</summary>
        public SpViewModel NodeViewModel
        {
            // This is null when the data context is not an SpViewModel.
            get { return DataContext as SpViewModel; }
        }

        protected static Grid BuildRows(SpViewModel vm)
        {
            Grid grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(160) });
            // With no view model the grid has its two columns but no rows.
            if (vm == null)
                return grid;
            foreach (NodePropertyValue value in vm.PropertyDictionary.Values)
            {
                if (value.Property == null || !value.Property.IsBrowsable)
                    continue;
                // The row index is the count before adding, so the third shown property gets row 2
                // and hidden ones leave no gaps.
                int row = grid.RowDefinitions.Count;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                TextBlock name = new TextBlock { Text = value.Property.DisplayName ?? value.Property.Name, Margin = new Thickness(0, 2, 8, 2) };
                Grid.SetRow(name, row);
                grid.Children.Add(name);
                TextBox box = new TextBox { Tag = value, IsReadOnly = value.Property.IsReadOnly, Margin = new Thickness(0, 2, 0, 2) };
                ShowValue(box);
                // The update is queued on the box's dispatcher, so a change raised off the UI
                // thread never touches the box directly.
                value.PropertyChanged += (sender, args) => box.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => ShowValue(box)));
                box.LostFocus += (sender, args) => SetValue(box);
                box.KeyDown += (sender, args) => { if (args.Key == Key.Enter) SetValue(box); };
                Grid.SetRow(box, row);
                Grid.SetColumn(box, 1);
                grid.Children.Add(box);
            }
            return grid;
        }

        private static void ShowValue(TextBox box)
        {
            CreatorProperty prop = ((NodePropertyValue)box.Tag).Property;
            box.Text = prop.Converter != null ? prop.Converter.ConvertToString(prop.GetValue()) : Convert.ToString(prop.GetValue());
        }

        private static void SetValue(TextBox box)
        {
            CreatorProperty prop = ((NodePropertyValue)box.Tag).Property;
            if (prop.IsReadOnly)
                return;
            try
            {
                object value = prop.Converter != null ? prop.Converter.ConvertFromString(box.Text) : box.Text;
                // A value equal to the current one is not written again.
                if (!Equals(prop.GetValue(), value))
                    prop.SetValue(value);
            }
            catch (Exception)
            {
                // Text that is not a value of the property leaves it unchanged.
            }
            // The box is refreshed even after a failed conversion, so rejected text is replaced by
            // the property's current value.
            ShowValue(box);
        }
    }
}
