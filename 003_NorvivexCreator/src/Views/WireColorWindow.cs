/*
 * Builds a WPF window in code with one row per wire kind, each reading and writing one colour of
 * the WireColorViewModel through a getter and setter pair. The view model holds System.Drawing
 * colours, which are turned into WPF colours only for the swatches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Norvivex.Creator.General.ViewModels;

using DrawingColor = System.Drawing.Color;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The colours of the audio, network and logic wires: each row shows its colour, and its
	/// button opens the colour picker; a chosen colour goes to the main window at once.
	/// </summary>
	public class WireColorWindow : Window
	{
		private readonly WireColorViewModel _viewModel;

		public WireColorWindow(WireColorViewModel viewModel)
		{
			_viewModel = viewModel;
			DataContext = viewModel;
			Title = "Wire Colors";
			SizeToContent = SizeToContent.WidthAndHeight;
			ResizeMode = ResizeMode.NoResize;

			StackPanel rows = new StackPanel { Margin = new Thickness(10) };
			rows.Children.Add(CreateRow("Audio wires", () => _viewModel.AudioWireColor, c => _viewModel.AudioWireColor = c));
			rows.Children.Add(CreateRow("Network wires", () => _viewModel.NetworkWireColor, c => _viewModel.NetworkWireColor = c));
			rows.Children.Add(CreateRow("Logic wires", () => _viewModel.LogicWireColor, c => _viewModel.LogicWireColor = c));

			// IsCancel lets Escape close the window as well.
			Button close = new Button { Content = "Close", Width = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right, IsCancel = true };
			close.Click += (sender, args) => Close();
			rows.Children.Add(close);
			Content = rows;
		}

		private static UIElement CreateRow(string text, Func<DrawingColor> get, Action<DrawingColor> set)
		{
			StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
			row.Children.Add(new TextBlock { Text = text, Width = 110, VerticalAlignment = VerticalAlignment.Center });
			// Each row keeps its own brush, and the click handler changes its Color after a pick,
			// so the swatch updates without rebuilding the row.
			SolidColorBrush brush = new SolidColorBrush(ToMediaColor(get()));
			row.Children.Add(new System.Windows.Shapes.Rectangle { Width = 40, Height = 20, Stroke = Brushes.Black, Fill = brush, Margin = new Thickness(4, 0, 4, 0) });
			Button change = new Button { Content = "Change...", Width = 75 };
			change.Click += (sender, args) =>
			{
				// A WinForms ColorDialog opened from WPF and started on the current colour; Cancel
				// leaves both the colour and the swatch unchanged.
				using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog { Color = get() })
				{
					if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
						return;
					set(dialog.Color);
					brush.Color = ToMediaColor(dialog.Color);
				}
			};
			row.Children.Add(change);
			return row;
		}

		private static Color ToMediaColor(DrawingColor color)
		{
			// All four channels are copied, so alpha carries over to the swatch.
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}
	}
}
