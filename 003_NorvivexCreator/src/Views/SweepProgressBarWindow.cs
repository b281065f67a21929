/*
 * Modal progress window for sweeps, with a label, a bar and a cancel button. It can run on its own
 * background thread so the caller keeps working and updates it through the setters. SetValue,
 * SetTitle, SetLabel and DoClose marshal to the window's thread with Invoke. CanClose decides
 * whether OnClosing lets the window close and whether DoClose disposes it. Pressing cancel tells
 * an owning LoadMonitorForm to stop the sweep, then closes the window.
 */
namespace Norvivex.Creator.Views
{
	using Norvivex.Creator.Nodes.Devices.Views;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using System.Windows;
	using System.Windows.Forms;

    /// <summary>
    /// Provides a modal progress indicator with a cancel button for moderate to long running sweep operations.
    /// </summary>
    public class SweepProgressBarWindow : Form
    {
        #region constructor/destructor
        public SweepProgressBarWindow()
        {
            InitializeComponent();

			this.Icon = Norvivex.Creator.General.Global.GetAppIcon();

			// Turn-off cross-threading exceptions. 
			Form.CheckForIllegalCrossThreadCalls = false;
        }
        #endregion

        #region public methods
		/// <summary>
		/// With isThread false, the owner argument is not used and the call blocks until the dialog
		/// closes.
		/// </summary>
		public void ShowDialog(Form owner, bool isThread)
		{
			if (isThread)
			{
				this.Owner = owner;
				// The thread is a background thread, so it does not keep the process alive; the
				// culture is copied so text formats match the caller's.
				this.thread = new Thread(new ThreadStart(this.ShowDialogThread));
				this.thread.Name = "Sweep Progress Bar Thread";
				this.thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
				this.thread.IsBackground = true;
				this.thread.Start();
			}
			else
			{
				base.ShowDialog();
			}
		}

		private void ShowDialogThread()
		{
			base.ShowDialog();
		}

        /// <summary>
        /// Sets the Progress bar's current value and updates the display.
        /// </summary>
        /// <param name="val">new value</param>
        public void SetValue(int val)
        {
            // Calls from another thread re-enter this method on the window's thread through Invoke
            // and return there.
            if (this.InvokeRequired)
            {
                Invoke(new SetValueDelegate(SetValue), new object[] { val });
                return;
            }

            // Clamps instead of throwing: with Maximum 100, a value of 150 shows as 100, and one
            // below Minimum shows as Minimum.
            if (val > this.progressBar.Maximum)
            {
                this.progressBar.Value = this.progressBar.Maximum;
            }
            else if (val < this.progressBar.Minimum)
            {
                this.progressBar.Value = this.progressBar.Minimum;
            }
            else
            {
                this.progressBar.Value = val;
            }

            this.Refresh();
        }

        public void SetTitle(string text)
        {
            if (this.InvokeRequired)
            {
                Invoke(new SetTitleDelegate(SetTitle), new object[] { text });
                return;
            }

            this.Text = text;
            this.Refresh();
        }

        public void SetLabel(string text)
        {
            if (this.InvokeRequired)
            {
                Invoke(new SetLabelDelegate(SetLabel), new object[] { text });
                return;
            }

            this.label.Text = text;
            this.Refresh();
        }

        /// <summary>
        /// Unlike the other setters, this writes the button without Invoke.
        /// </summary>
        public void SetCancelButtonText(string text)
        {
            this.cancelSweepButton.Text = text;
            this.Refresh();
        }

        public void DoClose()
        {
            if (this.InvokeRequired)
            {
                Invoke(new CloseDelegate(DoClose));
                return;
            }

            // When CanClose is false, OnClosing cancels this Close and the window is kept, not
            // disposed.
            this.Close();
			if (this.CanClose)
			{
				this.Dispose();
			}
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!this.CanClose)
            {
                e.Cancel = true;
            }
            else
            {
                base.OnClosing(e);
            }
        }

        /// <summary>
        /// Sets whether the windows is allow to close or not.
        /// </summary>
        public bool CanClose
        {
            get 
			{
				return this.canClose;
			}

			set 
			{
				this.canClose = value;
			}
        }
        #endregion

        #region event handlers
        /// <summary>
        /// LoadMonitorForm is asked to cancel only when it owns the window; any other owner just
        /// sees the window close.
        /// </summary>
        private void cancelSweep_Click(object sender, System.EventArgs e)
        {
            LoadMonitorForm owner = this.Owner as LoadMonitorForm;
            if (owner != null)
            {
                owner.DoSweepCancelAction();
            }

            this.DoClose();
        }
        #endregion
		#region public methods
		public void DisableCancelButton()
		{
			this.cancelSweepButton.Enabled = false;
			this.Refresh();
		}
		#endregion
		#region Clean Up
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.cancelSweepButton = new System.Windows.Forms.Button();
			this.label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 28);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(272, 26);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 2;
			// 
			// cancelSweepButton
			// 
			this.cancelSweepButton.Location = new System.Drawing.Point(180, 60);
			this.cancelSweepButton.Name = "cancelSweepButton";
			this.cancelSweepButton.Size = new System.Drawing.Size(108, 23);
			this.cancelSweepButton.TabIndex = 3;
			this.cancelSweepButton.Text = "Cancel Sweep";
			this.cancelSweepButton.UseVisualStyleBackColor = true;
			this.cancelSweepButton.Click += new System.EventHandler(this.cancelSweep_Click);
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(20, 2);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(268, 26);
			this.label.TabIndex = 4;
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SweepProgressBarWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(306, 95);
			this.Controls.Add(this.label);
			this.Controls.Add(this.cancelSweepButton);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SweepProgressBarWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

        #region Private data methods
        private Thread thread;
        private delegate void SetValueDelegate(int val);
        private delegate void SetTitleDelegate(string text);
        private delegate void SetLabelDelegate(string text);
        private delegate void CloseDelegate();
        /// <summary>
        /// Starts true, so the window can be closed until a caller sets CanClose to false.
        /// </summary>
        private bool canClose = true;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button cancelSweepButton;
		private System.Windows.Forms.Label label;
		#endregion
	}
}
