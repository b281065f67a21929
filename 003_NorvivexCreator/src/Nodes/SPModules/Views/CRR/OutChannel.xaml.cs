/*
 * Output-channel user control with an index, a stereo flag, a label defaulting to "Out" and an
 * AllowStereo flag defaulting to true, all dependency properties so markup and bindings can drive
 * them. Its constructor loads the markup and then hooks LabelOut, LabelOutL and LabelOutR.
 * Entering any of them by keyboard or by first click selects its whole text.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
	public partial class OutChannel : UserControl
	{
		public static readonly DependencyProperty IndexProperty =
			DependencyProperty.Register(nameof(Index), typeof(int), typeof(OutChannel), new PropertyMetadata(0));

		public int Index {
			get => (int)GetValue(IndexProperty);
			set => SetValue(IndexProperty, value);
		}

		public static readonly DependencyProperty StereoProperty =
			DependencyProperty.Register(nameof(Stereo), typeof(bool), typeof(OutChannel), new PropertyMetadata(false));

		public bool Stereo {
			get => (bool)GetValue(StereoProperty);
			set => SetValue(StereoProperty, value);
		}

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register(nameof(Label), typeof(string), typeof(OutChannel), new PropertyMetadata("Out"));

		public string Label {
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		public static readonly DependencyProperty AllowStereoProperty =
			DependencyProperty.Register(nameof(AllowStereo), typeof(bool), typeof(OutChannel), new PropertyMetadata(true));

		public bool AllowStereo {
			get => (bool)GetValue(AllowStereoProperty);
			set => SetValue(AllowStereoProperty, value);
		}

		public OutChannel() {
			InitializeComponent();
			SetGotFocusOfTextBox(LabelOut);
			SetGotFocusOfTextBox(LabelOutL);
			SetGotFocusOfTextBox(LabelOutR);
		}

		/// <summary>
		/// Example: clicking a box that is not focused and holds "Out" selects all three
		/// characters, so typing replaces them; a second click then places the caret.
		/// </summary>
		private void SetGotFocusOfTextBox(TextBox targetTextBox) {
			//target 텍스트박스에 포커싱 시 텍스트 전체 선택
			targetTextBox.GotFocus += (sender, e) => { targetTextBox.SelectAll(); };
			//target 텍스트에 첫클릭 시 포커싱 후 텍스트 전체 선택
			targetTextBox.PreviewMouseDown += (sender, e) => {
				if (targetTextBox.IsFocused) return;
				e.Handled = true;
				// Raises GotFocus, whose handler above does the selecting.
				targetTextBox.Focus();
			};
		}
	}
}
