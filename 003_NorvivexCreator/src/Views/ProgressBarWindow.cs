namespace Norvivex.Creator.Views
{
	using System.Threading;
	using System.Windows.Forms;

	/// <summary>
	/// A modal progress indicator for long running work (opening a project, going online,
	/// uploads). Shown on its own thread it leaves the caller free to work and report progress;
	/// it closes only while CanClose is set.
	/// </summary>
	public class ProgressBarWindow : Form
	{
		#region constructor
		public ProgressBarWindow()
		{
			InitializeComponent();

			this.Icon = Norvivex.Creator.General.Global.GetAppIcon();

			// The worker thread updates the window; the setters marshal to the window's thread.
			Form.CheckForIllegalCrossThreadCalls = false;
		}
		#endregion

		#region public methods
		/// <summary>
		/// With isThread true, the dialog runs its own modal loop on a new background thread, so
		/// this call returns at once; otherwise it blocks until the window closes.
		/// </summary>
		public void ShowDialog(IWin32Window owner, bool isThread)
		{
			if (isThread)
			{
				this.Owner = owner as Form;
				this.thread = new Thread(new ThreadStart(this.ShowDialogThread));
				this.thread.Name = "Progress Bar Thread";
				this.thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
				this.thread.IsBackground = true;
				this.thread.Start();
			}
			else
			{
				base.ShowDialog(owner);
			}
		}

		private void ShowDialogThread()
		{
			base.ShowDialog();
		}

		/// <summary>
		/// Sets the bar's value (0..100); values out of the range show as its end.
		/// </summary>
		public void SetValue(int val)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				Invoke(new SetValueDelegate(SetValue), new object[] { val });
				return;
			}

			if (val > this.progressBar.Maximum)
				this.progressBar.Value = this.progressBar.Maximum;
			else if (val < this.progressBar.Minimum)
				this.progressBar.Value = this.progressBar.Minimum;
			else
				this.progressBar.Value = val;

			this.Refresh();
		}

		public void SetTitle(string text)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				Invoke(new SetTextDelegate(SetTitle), new object[] { text });
				return;
			}

			this.Text = text;
			this.Refresh();
		}

		public void SetLabel(string text)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				Invoke(new SetTextDelegate(SetLabel), new object[] { text });
				return;
			}

			this.label.Text = text;
			this.Refresh();
		}

		/// <summary>Widens the window (for long titles); the bar and the label follow.</summary>
		public void SetWidth(int width)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				Invoke(new SetValueDelegate(SetWidth), new object[] { width });
				return;
			}

			int grow = width - this.Width;
			this.Width = width;
			this.progressBar.Width += grow;
			this.label.Width += grow;
		}

		/// <summary>Shrinks the window to its title bar, out of the way of the windows it works on.</summary>
		public void ReductionWindow()
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				Invoke(new CloseDelegate(ReductionWindow));
				return;
			}

			this.WindowState = FormWindowState.Minimized;
		}

		public void DoClose()
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				Invoke(new CloseDelegate(DoClose));
				return;
			}

			this.Close();
			// A closed modal dialog is only hidden, so it is disposed here.
			this.Dispose();
		}

		/// <summary>
		/// Enables or disables the main window and the windows it owns while long work runs
		/// (the progress windows themselves stay enabled).
		/// </summary>
		public static void UpdateActiveStatusAllForms(Form mainForm, bool active)
		{
			if (mainForm == null || mainForm.IsDisposed)
				return;
			if (mainForm.InvokeRequired)
			{
				mainForm.Invoke(new UpdateStatusDelegate(UpdateActiveStatusAllForms), new object[] { mainForm, active });
				return;
			}

			foreach (Form form in mainForm.OwnedForms)
			{
				if (!(form is ProgressBarWindow))
					form.Enabled = active;
			}
			mainForm.Enabled = active;
		}

		/// <summary>
		/// While CanClose is false, every close request is refused and the window stays open.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (!this.CanClose)
				e.Cancel = true;
			else
				base.OnClosing(e);
		}

		/// <summary>Whether the window may close.</summary>
		public bool CanClose
		{
			get { return this.canClose; }
			set { this.canClose = value; }
		}
		#endregion

		#region Clean Up
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 30);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(272, 26);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 1;
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(16, 4);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(272, 24);
			this.label.TabIndex = 0;
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProgressBarWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(306, 70);
			this.ControlBox = false;
			this.Controls.Add(this.label);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressBarWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		#region Private data
		private Thread thread;
		private delegate void SetValueDelegate(int val);
		private delegate void SetTextDelegate(string text);
		private delegate void CloseDelegate();
		private delegate void UpdateStatusDelegate(Form mainForm, bool active);
		private bool canClose = true;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label label;
		#endregion
	}
}
