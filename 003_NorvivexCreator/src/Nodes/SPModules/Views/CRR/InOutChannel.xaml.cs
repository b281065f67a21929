using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
	public partial class InOutChannel : UserControl
	{
		public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(InOutChannel), new PropertyMetadata(0));
		public static readonly DependencyProperty StereoProperty = DependencyProperty.Register("Stereo", typeof(bool), typeof(InOutChannel), new PropertyMetadata(false));
		/// <summary>
		/// A control with no Label set shows "Input".
		/// </summary>
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(InOutChannel), new PropertyMetadata("Input"));
		/// <summary>
		/// PanelStereo binds IsEnabled to this, so setting it false greys out the stereo checkbox
		/// while Stereo keeps its value.
		/// </summary>
		public static readonly DependencyProperty AllowStereoProperty = DependencyProperty.Register("AllowStereo", typeof(bool), typeof(InOutChannel), new PropertyMetadata(true));

		public InOutChannel()
		{
			InitializeComponent();
			// Each of the six label boxes gets the same select-all-on-focus behaviour; a label box
			// added to the XAML needs its own call here.
			SetGotFocusOfTextBox(LabelIn);
			SetGotFocusOfTextBox(LabelInL);
			SetGotFocusOfTextBox(LabelInR);
			SetGotFocusOfTextBox(LabelOut);
			SetGotFocusOfTextBox(LabelOutL);
			SetGotFocusOfTextBox(LabelOutR);
		}

		public int Index
		{
			get { return (int)GetValue(IndexProperty); }
			set { SetValue(IndexProperty, value); }
		}

		public bool Stereo
		{
			get { return (bool)GetValue(StereoProperty); }
			set { SetValue(StereoProperty, value); }
		}

		public string Label
		{
			get { return (string)GetValue(LabelProperty); }
			set { SetValue(LabelProperty, value); }
		}

		public bool AllowStereo
		{
			get { return (bool)GetValue(AllowStereoProperty); }
			set { SetValue(AllowStereoProperty, value); }
		}

		/// <summary>
		/// Set Event handler to let whole text is selected when the TextBox gets focus
		/// </summary>
		/// <param name="targetTextBox">Target TetBox</param>
		private void SetGotFocusOfTextBox(TextBox targetTextBox)
		{
			// GotForcus event: Select whole text for Label TextBox
			targetTextBox.GotFocus += delegate (object sender, RoutedEventArgs e) //If target TextBox gets focus, whole Text is selected.
			{
				targetTextBox.SelectAll();
			};

			// PreviewMouseDown Event for Label TextBox
			targetTextBox.PreviewMouseDown += delegate (object sender, MouseButtonEventArgs e) //If clicking unfocused target TextBoxes, It focuses.
			{
				// Once the box has focus, clicks pass through so the user can position the caret
				// or drag-select inside text that is already selected.
				if (targetTextBox.IsFocused)
					return;

				// Marking the mouse-down handled keeps the TextBox from placing the caret at the
				// click point, which would clear the selection made by SelectAll in the GotFocus
				// handler.
				e.Handled = true;
				targetTextBox.Focus();
			};
		}
	}
}
