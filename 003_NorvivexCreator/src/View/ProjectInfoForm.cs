/*
 * Builds the project information dialog in code and keeps it in step with
 * IDEForm.Instance.ProjectInformation. The constructor stacks label and box rows downward through
 * the _nextTop cursor, then sizes the form to fit below the last row. The fields are filled from
 * the shared information each time the form becomes visible. OK compares every box with its stored
 * value through Take, writes all of them back, and sets the IDE's DirtyFlag only when at least one
 * differs. Cancel closes through its DialogResult without touching the information.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.General;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Shows and edits the project information that the project file keeps
	/// (IDEForm.ProjectInformation): the sales lead, the engineer, the customer and six comment
	/// lines. OK copies the fields back and marks the project changed when any differs.
	/// </summary>
	public class ProjectInfoForm : Form
	{
		private const int LabelWidth = 110;
		private const int BoxWidth = 300;

		private readonly TextBox _businessManager = new TextBox();
		private readonly TextBox _email1 = new TextBox();
		private readonly TextBox _telephone1 = new TextBox();
		private readonly TextBox _engineer = new TextBox();
		private readonly TextBox _email2 = new TextBox();
		private readonly TextBox _telephone2 = new TextBox();
		private readonly TextBox _customer = new TextBox();
		private readonly TextBox _email3 = new TextBox();
		private readonly TextBox _address = new TextBox();
		private readonly TextBox _telephone3 = new TextBox();
		private readonly TextBox _fax = new TextBox();
		private readonly TextBox _cellPhone = new TextBox();
		private readonly TextBox[] _comments = new TextBox[6];

		/// <summary>
		/// Top of the next row. AddRow moves it down 26 per row, and the constructor adds 10
		/// between groups: 18 rows and 3 gaps take it from 10 to 508.
		/// </summary>
		private int _nextTop = 10;

		public ProjectInfoForm()
		{
			Text = "Project Information";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;

			AddRow("Sales manager:", _businessManager);
			AddRow("E-mail:", _email1);
			AddRow("Telephone:", _telephone1);
			_nextTop += 10;
			AddRow("Engineer:", _engineer);
			AddRow("E-mail:", _email2);
			AddRow("Telephone:", _telephone2);
			_nextTop += 10;
			AddRow("Customer:", _customer);
			AddRow("E-mail:", _email3);
			AddRow("Address:", _address);
			AddRow("Telephone:", _telephone3);
			AddRow("Fax:", _fax);
			AddRow("Cell phone:", _cellPhone);
			_nextTop += 10;
			for (int i = 0; i < _comments.Length; i++)
			{
				_comments[i] = new TextBox();
				AddRow("Comment " + (i + 1) + ":", _comments[i]);
			}

			Button okButton = new Button();
			okButton.Text = "OK";
			// Both buttons sit 10 below the last row. OK's left edge is 110+300-150 = 260 and
			// Cancel's is 345, so Cancel's right edge of 420 stays 10 inside the 430-wide client
			// area set below.
			okButton.SetBounds(LabelWidth + BoxWidth - 150, _nextTop + 10, 75, 25);
			// OK has no DialogResult of its own. OnOk sets it after copying the fields, so Enter
			// (through AcceptButton) and a click both save.
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(LabelWidth + BoxWidth - 65, _nextTop + 10, 75, 25);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
			// Height is the button top plus 35: with 508 rows this gives 553.
			ClientSize = new Size(LabelWidth + BoxWidth + 20, _nextTop + 45);
		}

		/// <summary>
		/// The fields are filled each time the form is shown, so a form kept for reuse shows the
		/// project's current information.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				// Called before the base handler, so any edits dropped by an earlier Cancel are
				// replaced with the stored values whenever the form is shown again.
				Fill(IDEForm.Instance.ProjectInformation);
			}
			base.OnVisibleChanged(e);
		}

		private void AddRow(string caption, TextBox box)
		{
			Label label = new Label();
			label.Text = caption;
			// The label is offset 3 down to line its text up with the box. It is 10 narrower than
			// LabelWidth, leaving a gap before the box at x = 110.
			label.SetBounds(10, _nextTop + 3, LabelWidth - 10, 20);
			box.SetBounds(LabelWidth, _nextTop, BoxWidth, 20);
			Controls.Add(label);
			Controls.Add(box);
			_nextTop += 26;
		}

		private void Fill(ProjectInformation info)
		{
			_businessManager.Text = info.BusinessManager;
			_email1.Text = info.Email1;
			_telephone1.Text = info.Telephone1;
			_engineer.Text = info.Engineer;
			_email2.Text = info.Email2;
			_telephone2.Text = info.Telephone2;
			_customer.Text = info.Customer;
			_email3.Text = info.Email3;
			_address.Text = info.Address;
			_telephone3.Text = info.Telephone3;
			_fax.Text = info.Fax;
			_cellPhone.Text = info.CellPhone;
			_comments[0].Text = info.Comment1;
			_comments[1].Text = info.Comment2;
			_comments[2].Text = info.Comment3;
			_comments[3].Text = info.Comment4;
			_comments[4].Text = info.Comment5;
			_comments[5].Text = info.Comment6;
		}

		private void OnOk(object sender, EventArgs e)
		{
			ProjectInformation info = IDEForm.Instance.ProjectInformation;
			// Take only ever sets this flag and never clears it, so one differing field is enough
			// to mark the project changed.
			bool changed = false;
			info.BusinessManager = Take(info.BusinessManager, _businessManager, ref changed);
			info.Email1 = Take(info.Email1, _email1, ref changed);
			info.Telephone1 = Take(info.Telephone1, _telephone1, ref changed);
			info.Engineer = Take(info.Engineer, _engineer, ref changed);
			info.Email2 = Take(info.Email2, _email2, ref changed);
			info.Telephone2 = Take(info.Telephone2, _telephone2, ref changed);
			info.Customer = Take(info.Customer, _customer, ref changed);
			info.Email3 = Take(info.Email3, _email3, ref changed);
			info.Address = Take(info.Address, _address, ref changed);
			info.Telephone3 = Take(info.Telephone3, _telephone3, ref changed);
			info.Fax = Take(info.Fax, _fax, ref changed);
			info.CellPhone = Take(info.CellPhone, _cellPhone, ref changed);
			info.Comment1 = Take(info.Comment1, _comments[0], ref changed);
			info.Comment2 = Take(info.Comment2, _comments[1], ref changed);
			info.Comment3 = Take(info.Comment3, _comments[2], ref changed);
			info.Comment4 = Take(info.Comment4, _comments[3], ref changed);
			info.Comment5 = Take(info.Comment5, _comments[4], ref changed);
			info.Comment6 = Take(info.Comment6, _comments[5], ref changed);
			if (changed)
			{
				IDEForm.Instance.DirtyFlag = true;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Returns the box text whether or not it differs. Every field is therefore written back,
		/// and the result only decides the changed flag.
		/// </summary>
		private static string Take(string oldValue, TextBox box, ref bool changed)
		{
			if (box.Text != oldValue)
			{
				changed = true;
			}
			return box.Text;
		}
	}
}
