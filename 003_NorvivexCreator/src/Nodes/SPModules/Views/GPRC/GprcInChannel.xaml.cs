/*
 * A user control for one input channel that exposes Index and Label as dependency properties and
 * makes its label text box select all its text when it gets focus or is first clicked.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views.GPRC {
	/// <summary>
	/// GprcInChannel.xaml の相互作用ロジック
	/// </summary>
	public partial class GprcInChannel : System.Windows.Controls.UserControl {
		public GprcInChannel() {
			this.InitializeComponent();
			this.SetGotFocusOfTextBox(this.LabelIn);
		}

		public int Index {
			get => (int)this.GetValue(IndexProperty);
			set => this.SetValue(IndexProperty, value);
		}
		public string Label {
			get => (string)this.GetValue(LabelProperty);
			set => this.SetValue(LabelProperty, value);
		}

		/// <summary>
		/// TextBoxの文字列取得時任全選択を設定する
		/// </summary>
		/// <param name="targetTextBox"></param>
		private void SetGotFocusOfTextBox(System.Windows.Controls.TextBox targetTextBox) {
			// 文字列取得時に全選択状態にする
			targetTextBox.GotFocus += (sender, e) => {
				targetTextBox.SelectAll();
			};
			// テキストボックスをクリックしたときフォーカスする
			targetTextBox.PreviewMouseDown += (sender, e) => {
				// Once the box has focus, clicks pass through unchanged so the user can place the
				// caret normally.
				if (targetTextBox.IsFocused) {
					return;
				}
				// Marking the click handled stops the text box's own mouse handling, which would
				// place the caret and undo the select-all that the focus call below triggers
				// through GotFocus.
				e.Handled = true;
				targetTextBox.Focus();
			};
		}

		public static readonly System.Windows.DependencyProperty IndexProperty = System.Windows.DependencyProperty.Register(
					"Index", typeof(int), typeof(GprcInChannel), new System.Windows.PropertyMetadata(0));
		public static readonly System.Windows.DependencyProperty LabelProperty = System.Windows.DependencyProperty.Register(
					"Label", typeof(string), typeof(GprcInChannel), new System.Windows.PropertyMetadata("In"));
	}
}
