/*
 * Input-channel user control exposing an index, a stereo flag, a label defaulting to "In" and an
 * AllowStereo flag defaulting to true, all as dependency properties. After the markup is loaded,
 * its three label text boxes get the same select-all behaviour. GotFocus selects the whole text. A
 * mouse press on a box that is not focused is swallowed and turned into a focus call, so that
 * selection is kept.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR {
	public partial class InChannel : UserControl {
		public static readonly DependencyProperty IndexProperty =
			DependencyProperty.Register(nameof(Index), typeof(int), typeof(InChannel), new PropertyMetadata(0));

		public int Index {
			get => (int)GetValue(IndexProperty);
			set => SetValue(IndexProperty, value);
		}

		public static readonly DependencyProperty StereoProperty =
			DependencyProperty.Register(nameof(Stereo), typeof(bool), typeof(InChannel), new PropertyMetadata(false));

		public bool Stereo {
			get => (bool)GetValue(StereoProperty);
			set => SetValue(StereoProperty, value);
		}

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register(nameof(Label), typeof(string), typeof(InChannel), new PropertyMetadata("In"));

		public string Label {
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		public static readonly DependencyProperty AllowStereoProperty =
			DependencyProperty.Register(nameof(AllowStereo), typeof(bool), typeof(InChannel), new PropertyMetadata(true));

		public bool AllowStereo {
			get => (bool)GetValue(AllowStereoProperty);
			set => SetValue(AllowStereoProperty, value);
		}

		public InChannel() {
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
				// A second click inside a box that already has focus goes through, so the user can
				// still place the caret or drag a selection.
				if (targetTextBox.IsFocused) return;
				e.Handled = true;
				targetTextBox.Focus();
			};
		}
	}
}
