/*
 * Program-input channel user control holding an index, a stereo flag, a label defaulting to "In",
 * and AllowStereo and UseEnable flags that both default to true, registered as dependency
 * properties for the markup to bind. After the markup loads, its three label text boxes select all
 * of their text when entered. GotFocus selects all text. PreviewMouseDown on a box that is not
 * focused cancels the click and focuses the box instead.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
	public partial class ProgramInChannel : UserControl
	{
		/// <summary>
		/// Each property's default comes from its PropertyMetadata: a control placed in markup
		/// without setting them reads Index 0 and Stereo false.
		/// </summary>
		public static readonly DependencyProperty IndexProperty =
			DependencyProperty.Register(nameof(Index), typeof(int), typeof(ProgramInChannel), new PropertyMetadata(0));

		public int Index {
			get => (int)GetValue(IndexProperty);
			set => SetValue(IndexProperty, value);
		}


		public static readonly DependencyProperty StereoProperty =
			DependencyProperty.Register(nameof(Stereo), typeof(bool), typeof(ProgramInChannel), new PropertyMetadata(false));

		public bool Stereo {
			get => (bool)GetValue(StereoProperty);
			set => SetValue(StereoProperty, value);
		}

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register(nameof(Label), typeof(string), typeof(ProgramInChannel), new PropertyMetadata("In"));

		public string Label {
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		public static readonly DependencyProperty AllowStereoProperty =
			DependencyProperty.Register(nameof(AllowStereo), typeof(bool), typeof(ProgramInChannel), new PropertyMetadata(true));

		public bool AllowStereo {
			get => (bool)GetValue(AllowStereoProperty);
			set => SetValue(AllowStereoProperty, value);
		}

		public static readonly DependencyProperty UseEnableProperty =
			DependencyProperty.Register(nameof(UseEnable), typeof(bool), typeof(ProgramInChannel), new PropertyMetadata(true));

		public bool UseEnable {
			get => (bool)GetValue(UseEnableProperty);
			set => SetValue(UseEnableProperty, value);
		}

		public ProgramInChannel() {
			// Creates LabelIn, LabelInL and LabelInR, so it has to run before they are wired.
			InitializeComponent();
			SetGotFocusOfTextBox(LabelIn);
			SetGotFocusOfTextBox(LabelInL);
			SetGotFocusOfTextBox(LabelInR);
		}

		private void SetGotFocusOfTextBox(TextBox targetTextBox) {
			//target 텍스트박스에 포커싱 시 텍스트 전체 선택
			targetTextBox.GotFocus += (sender, e) => { targetTextBox.SelectAll(); };
			//target 텍스트에 첫클릭 시 포커싱 후 텍스트 전체 선택
			targetTextBox.PreviewMouseDown += (sender, e) => {
				if (targetTextBox.IsFocused) return;
				e.Handled = true;
				targetTextBox.Focus();
			};
		}
	}
}
