/*
 * Shows a small progress dialog while a background thread runs the target ESP's DownloadThread
 * method. That thread starts on Load, and the public methods let it update the label and bar and
 * close the form. The form refuses to close while the ESP reports a device connection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using IDE;

namespace Norvivex.Creator.View
{
	// Norvivex.Creator.View.OnlineDownLoadForm
	public class OnlineDownLoadForm : System.Windows.Forms.Form

    {
		Norvivex.Creator.Nodes.ESP TargetESP = null;

        private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components; // Required designer variable.

		public OnlineDownLoadForm()
		{
			InitializeComponent();
			this.TopMost = true;
		}
		/// <summary>
		/// Load starts TargetESP.DownloadThread, so the form needs this constructor; the
		/// parameterless one leaves TargetESP null.
		/// </summary>
		public OnlineDownLoadForm(Norvivex.Creator.Nodes.ESP esp)
		{
			InitializeComponent();
			this.TargetESP = esp;
		}

		protected override void Dispose( bool disposing )
		{
            if ( disposing ) {
                if (components != null)  {
                    components.Dispose();
                }	
            }
			base.Dispose( disposing );
		}

		private System.Threading.Thread DownloadThread = null;

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OnlineDownLoadForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(16, 43);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(272, 26);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 26);
            this.label1.TabIndex = 1;
            // 
            // OnlineDownLoadForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(306, 83);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnlineDownLoadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Online Upload";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnlineDownLoadForm_Closing);
            this.Load += new System.EventHandler(this.OnlineDownLoadForm_Load);
            this.ResumeLayout(false);

		}
		public void OnProgressBarDisp(int progData, bool progEnd, string str)
		{
            // Value must stay within the bar's Minimum–Maximum range (0–100 by default) or the
            // setter throws; progEnd and str are not read.
            progressBar1.Value = progData;
            this.Refresh();
		}

		public void OnMessageDisp(string str)
		{
			label1.Text = str;
			this.Refresh();
		}
		public void OnFormClose()
		{
			this.Close();
		}
		private void OnlineDownLoadForm_Load(object sender, System.EventArgs e)
		{
			if ( this.DownloadThread == null ) {
				this.DownloadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.TargetESP.DownloadThread));
				this.DownloadThread.Name = "DownloadThread";
				DownloadThread.Start();
			}
		}

		private void OnlineDownLoadForm_Closing(object sender, CancelEventArgs e)
		{
			if ( this.TargetESP.IsConnectedToDevice ) {
				e.Cancel = true;
			}
		}
		delegate void CallFormClose();

		/// <summary>
		/// Invoke runs OnFormClose on the form's UI thread and blocks the caller until it returns,
		/// so a worker thread can close the form.
		/// </summary>
		public void formClose()
		{
			CallFormClose method = new CallFormClose(this.OnFormClose);
			this.Invoke(method);
		}
	}
}
