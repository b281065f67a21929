/*
 * Holds editable copies of a wire's three labels for binding. The setters change only the copies
 * and raise PropertyChanged, and nothing reaches the wire until OkCommand runs Apply, which writes
 * all three back and then raises DoClose. The colours are not copied but read from the wire on
 * each get and converted to WPF colours.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

using MediaColor = System.Windows.Media.Color;
using DrawingColor = System.Drawing.Color;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The link properties window's copy of a wire's labels (start, middle, end) and colours;
	/// OK writes the labels to the wire and closes the window.
	/// </summary>
	public class LinkPropertiesViewModel : INotifyPropertyChanged
	{
		private readonly GraphLink _link;
		private string _startText;
		private string _middleText;
		private string _endText;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>The window is to close.</summary>
		public event EventHandler DoClose;

		public LinkPropertiesViewModel(GraphLink link)
		{
			_link = link;
			_startText = link.LabelStart;
			_middleText = link.LabelMiddle;
			_endText = link.LabelEnd;
			// Built once here; each execution calls Apply with the copies as they stand at that
			// moment.
			OkCommand = new ActionCommand(Apply);
		}

		public string StartText
		{
			get { return _startText; }
			set { _startText = value; OnPropertyChanged("StartText"); }
		}

		public string MiddleText
		{
			get { return _middleText; }
			set { _middleText = value; OnPropertyChanged("MiddleText"); }
		}

		public string EndText
		{
			get { return _endText; }
			set { _endText = value; OnPropertyChanged("EndText"); }
		}

		public MediaColor WireColor
		{
			get { return ToMediaColor(_link.WireColor); }
		}

		public MediaColor TextColor
		{
			get { return ToMediaColor(_link.LabelColor); }
		}

		public MediaColor BackgroundColor
		{
			get { return ToMediaColor(_link.LabelBgColor); }
		}

		public ICommand OkCommand { get; private set; }

		private void Apply()
		{
			_link.LabelStart = StartText;
			_link.LabelMiddle = MiddleText;
			_link.LabelEnd = EndText;
			// With no DoClose subscriber the labels are still written, but nothing closes the
			// window.
			if (DoClose != null)
				DoClose(this, EventArgs.Empty);
		}

		private static MediaColor ToMediaColor(DrawingColor color)
		{
			// Copies channel by channel, alpha included, so a drawing colour of A=128, R=255, G=0,
			// B=0 stays a half-transparent red.
			return MediaColor.FromArgb(color.A, color.R, color.G, color.B);
		}

		private void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		private class ActionCommand : ICommand
		{
			private readonly Action _action;

			public ActionCommand(Action action)
			{
				_action = action;
			}

			/// <summary>
			/// CanExecute always returns true, so the event never needs raising and handlers are
			/// dropped.
			/// </summary>
			public event EventHandler CanExecuteChanged
			{
				add { }
				remove { }
			}

			public bool CanExecute(object parameter)
			{
				return true;
			}

			public void Execute(object parameter)
			{
				_action();
			}
		}
	}
}
