/*
 * Output-channel user control exposing an index, a stereo flag, a label defaulting to "Out", and
 * AllowStereo and UseEnable flags, both defaulting to true, all as dependency properties for the
 * markup to bind. The constructor loads the markup and then wires its three label text boxes.
 * Focusing one selects all of its text. The first click into a box that is not focused also
 * selects all of its text instead of placing the caret.
 */
using System.Windows;
using System.Windows.Controls;


namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
	public partial class FrontAndOverheadOutChannel : UserControl
	{
		public static readonly DependencyProperty IndexProperty =
			DependencyProperty.Register(nameof(Index), typeof(int), typeof(FrontAndOverheadOutChannel), new PropertyMetadata(0));

		public int Index {
			get => (int)GetValue(IndexProperty);
			set => SetValue(IndexProperty, value);
		}


		public static readonly DependencyProperty StereoProperty =
			DependencyProperty.Register(nameof(Stereo), typeof(bool), typeof(FrontAndOverheadOutChannel), new PropertyMetadata(false));

		public bool Stereo {
			get => (bool)GetValue(StereoProperty);
			set => SetValue(StereoProperty, value);
		}

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register(nameof(Label), typeof(string), typeof(FrontAndOverheadOutChannel), new PropertyMetadata("Out"));

		public string Label {
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		public static readonly DependencyProperty AllowStereoProperty =
			DependencyProperty.Register(nameof(AllowStereo), typeof(bool), typeof(FrontAndOverheadOutChannel), new PropertyMetadata(true));

		public bool AllowStereo {
			get => (bool)GetValue(AllowStereoProperty);
			set => SetValue(AllowStereoProperty, value);
		}

		public static readonly DependencyProperty UseEnableProperty =
			DependencyProperty.Register(nameof(UseEnable), typeof(bool), typeof(FrontAndOverheadOutChannel), new PropertyMetadata(true));

		public bool UseEnable {
			get => (bool)GetValue(UseEnableProperty);
			set => SetValue(UseEnableProperty, value);
		}

		public FrontAndOverheadOutChannel() {
			// Has to come before the wiring below, since LabelOut, LabelOutL and LabelOutR are
			// only set by it.
			InitializeComponent();
			SetGotFocusOfTextBox(LabelOut);
			SetGotFocusOfTextBox(LabelOutL);
			SetGotFocusOfTextBox(LabelOutR);
		}

		private void SetGotFocusOfTextBox(TextBox targetTextBox) {
			//target 텍스트박스에 포커싱 시 텍스트 전체 선택
			targetTextBox.GotFocus += (sender, e) => { targetTextBox.SelectAll(); };
			//target 텍스트에 첫클릭 시 포커싱 후 텍스트 전체 선택
			targetTextBox.PreviewMouseDown += (sender, e) => {
				if (targetTextBox.IsFocused) return;
				// Marking the tunnelling event handled keeps the text box from taking the click
				// and moving the caret, which would undo the SelectAll done on focus.
				e.Handled = true;
				targetTextBox.Focus();
			};
		}
	}
}
