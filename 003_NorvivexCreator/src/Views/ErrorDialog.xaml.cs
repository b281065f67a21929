/*
 * A WPF error window shows a title, a description, a question and up to three buttons, all bound
 * from an ErrorDialogViewModel. A button click sets the matching Was…ButtonClicked flag on that
 * view model, writes the dialog text and the button label to ApplicationLog, and closes the
 * window. On first activation the window centers itself over General.IDEForm.Instance, and once it
 * has loaded its size is locked. Callers keep the view model and read its flags after the window
 * closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Norvivex.Creator.General.ViewModels;


namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Interaction logic for ErrorDialog.xaml
	/// </summary>
	public partial class ErrorDialog : Window
	{
		/// <summary>
		/// Kept so the click handlers can set the result flags and read the texts for the log.
		/// </summary>
		private ErrorDialogViewModel _viewModel;
		/// <summary>
		/// Activated fires every time the window regains focus, so without this flag Center would
		/// run again and snap the dialog back after the user dragged it.
		/// </summary>
		private bool hasBeenActivated;

		//------------------------------------------------------------------------------
		public ErrorDialog( ErrorDialogViewModel vm )
		{
			InitializeComponent();

			_viewModel = vm;
			this.DataContext = vm;

			// Manual placement stops WPF from choosing a position, which leaves Left and Top to
			// Center.
			WindowStartupLocation = WindowStartupLocation.Manual;
		}

		//------------------------------------------------------------------------------
		private void window_Activated( object sender, EventArgs e )
		{
			if ( !hasBeenActivated )
			{
				hasBeenActivated = true;
				// Runs only on the first activation.
				Center();
			}
		}

		//------------------------------------------------------------------------------
		private void window_Loaded( object sender, EventArgs e )
		{
			// Setting minimum and maximum to the Width and Height the window has on load keeps it
			// at that size, so the user cannot resize it.
			this.MaxWidth = this.Width;
			this.MinWidth = this.Width;
			this.MaxHeight = this.Height;
			this.MinHeight = this.Height;
		}

		//------------------------------------------------------------------------------
		public void Center()
		{
			int parentLeft, parentWidth, parentTop, parentHeight;

			// Figure out where to put the dlalog
			parentLeft = General.IDEForm.Instance.Left;
			// The parent bounds are read as ints, and Left, Width and Top are all read from the
			// same instance.
			parentWidth = General.IDEForm.Instance.Width;
			parentTop = General.IDEForm.Instance.Top;
			parentHeight = General.IDEForm.Instance.Height;

			// this.Width is a double, so the division is not integer division. Example: parent
			// Left 100 and Width 1000 with dialog Width 400 gives 100 + 600 / 2 = 400. A dialog
			// wider than its parent gets a negative offset and sticks out on both sides.
			Left = parentLeft + ( parentWidth - this.Width ) / 2;
			Top = parentTop + ( parentHeight - this.Height ) / 2;
		}

		//------------------------------------------------------------------------------
		private void AddMessageLogEntry( string buttonText )
		{
			// Log what the dialog says as a marker in the log file
			ApplicationLog.Debug( $"========== Error Dialog : {_viewModel.TitleText} ==================" );
			// Each call writes a framed block of five lines, so one dialog shows up as one group
			// in the log.
			ApplicationLog.Debug( "Description: " + _viewModel.DescriptionText );
			ApplicationLog.Debug( "Question: " + _viewModel.QuestionText );
			// The label is quoted so that an empty label still shows up as ''.
			ApplicationLog.Debug( $"User response: '{buttonText}'." );
			ApplicationLog.Debug( $"============================================================" );
		}

		//------------------------------------------------------------------------------
		private void leftButton_Click( object sender, RoutedEventArgs e )
		{
			// The flag is set before Close, so it holds when code waiting on the closed window
			// reads it. Each handler sets only its own flag. If the window closes without one of
			// these clicks, none of the flags is set here.
			_viewModel.WasLeftButtonClicked = true;
			AddMessageLogEntry( _viewModel.LeftButtonText );
			Close();
		}

		//------------------------------------------------------------------------------
		private void middleButton_Click( object sender, RoutedEventArgs e )
		{
			_viewModel.WasMiddleButtonClicked = true;
			AddMessageLogEntry( _viewModel.MiddleButtonText );
			Close();
		}

		//------------------------------------------------------------------------------
		private void rightButton_Click( object sender, RoutedEventArgs e )
		{
			_viewModel.WasRightButtonClicked = true;
			AddMessageLogEntry( _viewModel.RightButtonText );
			Close();
		}

		//------------------------------------------------------------------------------
		private void Window_MouseDown( object sender, MouseButtonEventArgs e )
		{
			// DragMove needs the left button to be down, so it is only called after this check.
			if ( e.LeftButton == MouseButtonState.Pressed )
			{
				DragMove();
			}
		}
	}


	//------------------------------------------------------------------------------
	/// <summary>
	/// View model for the error dialog.
	/// </summary>
	public class ErrorDialogViewModel : BaseViewModel
	{
		#region Fields
		/// <summary>
		/// Middle text defaults to empty, so that button starts collapsed, while the right button
		/// starts visible as "Cancel". The three tool tip fields start as null.
		/// </summary>
		private string _imageSource = "";
		private string _titleText = "";
		private string _descriptionText = "";
		private string _questionText = "";
		private string _leftButtonText = "OK";
		private string _rightButtonText = "Cancel";
		private string _leftButtonToolTip;
		private string _rightButtonToolTip;
		private string _middleButtonText = "";
		private string _middleButtonToolTip;
		#endregion

		//------------------------------------------------------------------------------
		public bool WasLeftButtonClicked { get; set; }

		//------------------------------------------------------------------------------
		public bool WasMiddleButtonClicked { get; set; }

		//------------------------------------------------------------------------------
		public bool WasRightButtonClicked { get; set; }

		//------------------------------------------------------------------------------
		public string ImageSource
		{
			get { return _imageSource; }
			set
			{
				// PropertyChanged is raised only when the value really changes. Every setter in
				// this class follows the same pattern.
				if ( _imageSource != value )
				{
					_imageSource = value;
					NotifyPropertyChanged( nameof( ImageSource ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string TitleText
		{
			get { return _titleText; }
			set
			{
				if ( _titleText != value )
				{
					_titleText = value;
					NotifyPropertyChanged( nameof( TitleText ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string DescriptionText
		{
			get { return _descriptionText; }
			set
			{
				if ( _descriptionText != value )
				{
					_descriptionText = value;
					NotifyPropertyChanged( nameof( DescriptionText ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string QuestionText
		{
			get { return _questionText; }
			set
			{
				if ( _questionText != value )
				{
					_questionText = value;
					NotifyPropertyChanged( nameof( QuestionText ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string LeftButtonText
		{
			get { return _leftButtonText; }
			set
			{
				if ( _leftButtonText != value )
				{
					_leftButtonText = value;
					NotifyPropertyChanged( nameof( LeftButtonText ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string LeftButtonToolTip
		{
			get { return _leftButtonToolTip; }
			set
			{
				if ( _leftButtonToolTip != value )
				{
					_leftButtonToolTip = value;
					NotifyPropertyChanged( nameof( LeftButtonToolTip ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string RightButtonToolTip
		{
			get { return _rightButtonToolTip; }
			set
			{
				if ( _rightButtonToolTip != value )
				{
					_rightButtonToolTip = value;
					NotifyPropertyChanged( nameof( RightButtonToolTip ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string RightButtonText
		{
			get { return _rightButtonText; }
			set
			{
				if ( _rightButtonText != value )
				{
					_rightButtonText = value;
					NotifyPropertyChanged( nameof( RightButtonText ) );
					// RightButtonVisibility is computed from this text, so bindings on it must be
					// told of the change as well, or the button would keep its old visibility.
					NotifyPropertyChanged( nameof( RightButtonVisibility ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string RightButtonVisibility
		{
			get
			{
				// The result is a string that matches a WPF Visibility name. Null or empty text
				// gives "Collapsed", so setting RightButtonText to "" hides the right button.
				if ( !string.IsNullOrEmpty( RightButtonText ) )
				{
					return "Visible";
				}
				else
				{
					return "Collapsed";
				}
			}
		}

		//------------------------------------------------------------------------------
		public string MiddleButtonToolTip
		{
			get { return _middleButtonToolTip; }
			set
			{
				if ( _middleButtonToolTip != value )
				{
					_middleButtonToolTip = value;
					NotifyPropertyChanged( nameof( MiddleButtonToolTip ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string MiddleButtonText
		{
			get { return _middleButtonText; }
			set
			{
				if ( _middleButtonText != value )
				{
					_middleButtonText = value;
					NotifyPropertyChanged( nameof( MiddleButtonText ) );
					// Raised for the same reason as for the right button: MiddleButtonVisibility
					// is computed from this text.
					NotifyPropertyChanged( nameof( MiddleButtonVisibility ) );
				}
			}
		}

		//------------------------------------------------------------------------------
		public string MiddleButtonVisibility
		{
			get
			{
				// With the default empty text this returns "Collapsed", so the middle button stays
				// hidden until a caller gives it a label.
				if ( !string.IsNullOrEmpty( MiddleButtonText ) )
				{
					return "Visible";
				}
				else
				{
					return "Collapsed";
				}
			}
		}
	}
}
