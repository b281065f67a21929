/*
 * User control for a channel entry with an index, a stereo flag and a label that defaults to "In",
 * all registered as dependency properties so markup can set or bind them. After the markup is
 * loaded, each of its three label text boxes is made to select all of its text when it is entered
 * by keyboard or by a first click, so the whole label can be retyped at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
	public partial class DirectMicsInChannel : UserControl
	{
		public static readonly DependencyProperty IndexProperty =
			DependencyProperty.Register(nameof(Index), typeof(int), typeof(DirectMicsInChannel), new PropertyMetadata(0));

		public int Index {
			get => (int)GetValue(IndexProperty);
			set => SetValue(IndexProperty, value);
		}


		public static readonly DependencyProperty StereoProperty =
			DependencyProperty.Register(nameof(Stereo), typeof(bool), typeof(DirectMicsInChannel), new PropertyMetadata(false));

		public bool Stereo {
			get => (bool)GetValue(StereoProperty);
			set => SetValue(StereoProperty, value);
		}

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register(nameof(Label), typeof(string), typeof(DirectMicsInChannel), new PropertyMetadata("In"));

		public string Label {
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		public DirectMicsInChannel() {
			// Must run first, because the named text boxes are only assigned by it.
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
				// If the box already has focus, let the click through so it places the caret
				// normally.
				if (targetTextBox.IsFocused) return;
				e.Handled = true;
				targetTextBox.Focus();
			};
		}
	}
}
