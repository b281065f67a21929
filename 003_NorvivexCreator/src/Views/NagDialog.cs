/*
 * Shows a fixed warning as a top-most, screen-centred dialog whose only button closes it with
 * DialogResult.OK. The constructor builds the full message text after InitializeComponent has
 * placed the placeholder label. It then enlarges the label so the longer text fits.
 */
#region Using Directives

using Norvivex.Creator.General;
using System.Windows.Forms;

#endregion Using Directives

namespace Norvivex.Creator.Views
{
    public class NagDialog : Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label message;
        private const bool AddConfidentialityClause = true;

        private void InitializeComponent()
        {
            this.message = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // message
            // 
            this.message.Location = new System.Drawing.Point(15, 15);
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(350, 101);
            this.message.TabIndex = 0;
            this.message.Text = "add message here";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(290, 144);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // NagDialog
            // 
            this.ClientSize = new System.Drawing.Size(380, 179);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NagDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ControlSpace Designer Prerelease Warning";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private const int Delta = 50;

        public NagDialog()
        {
            InitializeComponent();
            this.Icon = Global.GetAppIcon();
            this.StartPosition = FormStartPosition.CenterScreen;
            string textMsg = "You are using a development release of ControlSpace Designer software. ";
            textMsg += "This software should be used for evaluation purposes only, not for actual installations.\n\n";

            textMsg += "The contents of this release are Norvivex Highly Confidential  \n";
            textMsg += "and should not be shared with people outside Norvivex Professional.\n";
            textMsg += "Please discard after use.\n\n";
            // The label grows by Delta, from 101 to 151 pixels high, to make room for the
            // paragraphs added around this step.
            this.message.Size = new System.Drawing.Size(this.message.Size.Width, this.message.Size.Height + Delta);

            textMsg += "To download the current release version of ControlSpace Designer software go to:";
            textMsg += "\n\nhttp:\\\\audiovendor.example.";
            this.message.Text = textMsg; 
        }
    }
}
