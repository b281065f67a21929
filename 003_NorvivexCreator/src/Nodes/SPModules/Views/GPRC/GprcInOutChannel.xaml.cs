/*
 * A user control for a channel with both an input and an output label, exposing Index and Label as
 * dependency properties; each of its two label text boxes gets the same behaviour of selecting all
 * its text on focus and taking focus on the first click.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views.GPRC {
	/// <summary>
	/// GprcInOutChannel.xaml の相互作用ロジック
	/// </summary>
	public partial class GprcInOutChannel : System.Windows.Controls.UserControl {
		public GprcInOutChannel() {
			this.InitializeComponent();
			// The handlers are attached to each text box separately, so each box keeps its own
			// focus and selection.
			this.SetGotFocusOfTextBox(this.LabelIn);
			this.SetGotFocusOfTextBox(this.LabelOut);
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
				if (targetTextBox.IsFocused) {
					return;
				}
				e.Handled = true;
				targetTextBox.Focus();
			};
		}

		public static readonly System.Windows.DependencyProperty IndexProperty = System.Windows.DependencyProperty.Register(
					"Index", typeof(int), typeof(GprcInOutChannel), new System.Windows.PropertyMetadata(0));
		/// <summary>
		/// Label defaults to "Input" here, unlike the "In" default of the single-input channel
		/// control.
		/// </summary>
		public static readonly System.Windows.DependencyProperty LabelProperty = System.Windows.DependencyProperty.Register(
					"Label", typeof(string), typeof(GprcInOutChannel), new System.Windows.PropertyMetadata("Input"));
	}
}
