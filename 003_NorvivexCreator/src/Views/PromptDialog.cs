/*
 * Shows a small modal dialog with a question label and a single text box. The static Prompt call
 * passes the current value in as the default text, and on OK writes the edited text back through
 * the ref parameter and returns true; Cancel or closing leaves it unchanged and returns false.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Views
{
  public class PromptDialog : System.Windows.Forms.Form
  {
    private Label txtQuestion;
    private TextBox txtResponse;
    private Button btnOk;
    private Button btnCancel;

    public string Response
    {
      get { return txtResponse.Text; }
      set { txtResponse.Text = value; }
    }

    /// <summary>
    /// The protected constructor builds the layout and applies the application icon; the public
    /// constructor chains to it.
    /// </summary>
    protected PromptDialog()
    {
      InitializeComponent();
      this.Icon = Global.GetAppIcon();
    }

    public PromptDialog(string title, string question, string defaultValue = "") 
      : this()
    {
      this.Text = title;
      txtQuestion.Text = question;
      txtResponse.Text = defaultValue;

      txtResponse.Focus();
    }

    public static bool Prompt(string title, string question, ref string value)
    {
      var dialog = new PromptDialog(title, question, value);
      // The OK and Cancel buttons carry their DialogResult values and are also the Accept and
      // Cancel buttons, so Enter and Escape close the dialog with OK or Cancel.
      if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
      {
        value = dialog.Response;
        return true;
      }

      return false;
    }

    #region Boilerplate (InitializeComponent from Designer view) ///////////////
    private void InitializeComponent()
    {
      this.txtQuestion = new System.Windows.Forms.Label();
      this.txtResponse = new System.Windows.Forms.TextBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // txtQuestion
      // 
      this.txtQuestion.AutoEllipsis = true;
      this.txtQuestion.AutoSize = true;
      this.txtQuestion.Location = new System.Drawing.Point(12, 9);
      this.txtQuestion.Margin = new System.Windows.Forms.Padding(3);
      this.txtQuestion.MaximumSize = new System.Drawing.Size(260, 42);
      this.txtQuestion.Name = "txtQuestion";
      this.txtQuestion.Size = new System.Drawing.Size(0, 13);
      this.txtQuestion.TabIndex = 0;
      // 
      // txtResponse
      // 
      this.txtResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtResponse.Location = new System.Drawing.Point(12, 57);
      this.txtResponse.Name = "txtResponse";
      this.txtResponse.Size = new System.Drawing.Size(260, 20);
      this.txtResponse.TabIndex = 1;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(116, 83);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "&OK";
      this.btnOk.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(197, 83);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "&Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // PromptDialog
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.AutoSize = true;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(284, 115);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.txtResponse);
      this.Controls.Add(this.txtQuestion);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(300, 100);
      this.Name = "PromptDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Scan results";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
