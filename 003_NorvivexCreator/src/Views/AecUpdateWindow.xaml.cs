/*
 * Shows the update window with the app icon near the IDE form's lower-right corner, bound to a
 * view model disposed on close.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Views;

/// <summary>
/// Interaction logic for AecUpdateWindow.xaml
/// </summary>
public partial class AecUpdateWindow
{
	private AecUpdateWindowViewModel _viewModel;

	public AecUpdateWindow()
	{
		InitializeComponent();
		Icon = Imaging.CreateBitmapSourceFromHIcon(
			Global.GetAppIcon().Handle, default, BitmapSizeOptions.FromEmptyOptions());
		// Offsets of 12 and 32 keep the window inside the IDE form's right and bottom edges.
		Left = IDEForm.Instance.Right - Width - 12;
		Top  = IDEForm.Instance.Bottom - Height - 32;
		_viewModel = new AecUpdateWindowViewModel();
		DataContext = _viewModel;
	}

	protected override void OnClosed(EventArgs e)
	{
		_viewModel.Dispose();
		base.OnClosed(e);
	}
}
