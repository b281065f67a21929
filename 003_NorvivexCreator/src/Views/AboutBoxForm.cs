/*
 * An about dialog that shows a picture resource, a credits line and a version line, which is
 * filled on Load from the project version. Any key release closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Norvivex.Creator.Views {
	/// <summary>
	/// Summary description for AboutBoxForm.
	/// </summary>
	public class AboutBoxForm : Creator.Forms.BasePositionCenter
	{
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutBoxForm()
		{
			InitializeComponent();
			// Lets the form receive KeyUp before its child controls, so a key closes the dialog
			// wherever focus is.
			this.KeyPreview = true;

			KeyUp += new KeyEventHandler(OnAboutBoxFormKeyUp);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutBoxForm));
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox2
			// 
			// The splash picture is a resource of the form; without its resource file the box shows no picture.
			try
			{
				this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
			}
			catch (System.Resources.MissingManifestResourceException)
			{
				this.pictureBox2.BackgroundImage = null;
			}
			this.pictureBox2.Location = new System.Drawing.Point(0, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(376, 264);
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 266);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(352, 32);
			this.label2.TabIndex = 3;
			this.label2.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 300);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Portions developed by Sample Works, Inc.";
			// 
			// AboutBoxForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(370, 318);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pictureBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = Norvivex.Creator.General.Global.GetAppIcon();
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBoxForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "About ControlSpace Designer";
			this.Load += new System.EventHandler(this.AboutBoxForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Any key at all closes the dialog; the key is not checked.
		/// </summary>
		private void OnAboutBoxFormKeyUp(object sender, KeyEventArgs e) {

			this.Close();
		}

		
		#endregion

		#region AboutBoxForm event handler implementations

		private void AboutBoxForm_Load(object sender, System.EventArgs e)
		{
			// Read on Load rather than in the constructor, so the text shows the project version
			// current when the dialog opens. "\n" splits label2 into two lines.
			string version = Creator.General.AppProject.Instance.ProjectVersion.ToString();

			this.label2.Text = "Norvivex ControlSpace Designer Software version " + version + "\nCopyright© Norvivex Corporation 2005";
		}
		#endregion
	}
}
