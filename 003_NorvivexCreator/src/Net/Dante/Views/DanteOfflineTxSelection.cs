using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Norvivex.Creator.Net.Dante.Viewmodels;

namespace Norvivex.Creator.Net.Dante.Views
{
    /// <summary>
    /// The Dante transmit channels of a processor (offline, from the design) and, in one column
    /// per processor that receives from it, what each channel is routed to there.
    /// </summary>
    public class DanteOfflineTxSelection : Window
    {
        /// <summary>
        /// Columns of flow strings a row carries (DanteFlowInfo.FlowString1 to 12).
        /// </summary>
        private const int MaxRxColumns = 12;

        private readonly DataGrid _grid;

        public DanteOfflineTxSelection(DanteInfoOfflineTxViewmodel viewModel)
        {
            DataContext = viewModel;
            Title = "Dante Transmit Routing - " + viewModel.ReceiverName;
            Width = 640;
            Height = 480;

            _grid = new DataGrid
            {
                AutoGenerateColumns = false,
                IsReadOnly = true,
                CanUserAddRows = false,
                ItemsSource = viewModel.SubscriptionInfo,
            };

            var rowStyle = new Style(typeof(DataGridRow));
            rowStyle.Setters.Add(new Setter(BackgroundProperty, new Binding("CellColor") { Converter = new ColorToBrushConverter() }));
            _grid.RowStyle = rowStyle;

            _grid.Columns.Add(new DataGridTextColumn { Header = "Channel", Binding = new Binding("ChannelIndex") });
            _grid.Columns.Add(new DataGridTextColumn { Header = "Transmit", Binding = new Binding("ChannelLabel") });
            _grid.Columns.Add(new DataGridTextColumn { Header = "State", Binding = new Binding("SubscriptionString") });

            int columns = System.Math.Min(MaxRxColumns, viewModel.NumRxColumns());
            for (int i = 0; i < columns; i++)
            {
                _grid.Columns.Add(new DataGridTextColumn
                {
                    Header = viewModel.espFlowList[i].LabelString,
                    Binding = new Binding("FlowString" + (i + 1)),
                });
            }

            Content = _grid;
        }

        /// <summary>
        /// Size of the table; the manager keeps it in step with the window size.
        /// </summary>
        public double GridWidth
        {
            get { return double.IsNaN(_grid.Width) ? _grid.ActualWidth : _grid.Width; }
            set { _grid.Width = System.Math.Max(0, value); }
        }

        public double GridHeight
        {
            get { return double.IsNaN(_grid.Height) ? _grid.ActualHeight : _grid.Height; }
            set { _grid.Height = System.Math.Max(0, value); }
        }

        private class ColorToBrushConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value is Color ? new SolidColorBrush((Color)value) : Binding.DoNothing;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }
}
