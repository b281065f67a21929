/*
 * Dialog that lists every ESP device in the project, one checkbox per row. On Load, InitForm fills
 * the rows from the project panel and shows each ESP's stored download flag. Each row's Tag holds
 * its ESP. OK writes every row's check state back to the ESP and closes with OK, or with Cancel
 * when no row is checked. Escape and the Cancel button close with Cancel. Clicking a column header
 * passes the matching sort type to SortListItems.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Presets;
using Norvivex.Creator.Forms;
using Norvivex.Creator.View;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Summary for DownloadESPForm.
	/// </summary>
	public class DownloadESPForm : BasePositionCenter
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader column1;
		private System.Windows.Forms.ColumnHeader column2;
		private System.Windows.Forms.ColumnHeader column3;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.ComponentModel.Container components = null;
		
		public DownloadESPForm() 
		{
			InitializeComponent();
            this.Text = "Select ESP to download";
            this.KeyPreview = true;
            this.KeyUp += new KeyEventHandler(DownloadESPForm_KeyUp);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.listView1 = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.column3 = new System.Windows.Forms.ColumnHeader();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2,
            this.column3});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(296, 160);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // column1
            // 
            this.column1.Text = "";
            this.column1.Width = 22;
            // 
            // column2
            // 
            this.column2.Text = "Name";
            this.column2.Width = 128;
            // 
            // column3
            // 
            this.column3.Text = "IP Address";
            this.column3.Width = 99;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(32, 184);
            this.button_OK.Name = "button_OK";
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(184, 184);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Cancel";
            // 
            // DownloadESPForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(296, 222);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadESPForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Select Download ESP";
            this.Load += new System.EventHandler(this.DownloadESPForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void InitForm() {
			this.listView1.Items.Clear();
			// Column three takes the remaining width less 5. With the designer sizes, 296 - 22 -
			// 128 - 5 = 141, which replaces the designer's 99.
			this.column3.Width = this.listView1.Width - this.column1.Width - this.column2.Width - 5;
			ArrayList data = new ArrayList();
			AbstractNode[] esps = General.IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
			foreach(ESP esp in esps) {
				// The first cell is empty because that column only holds the checkbox.
				string[] buf = new string[]{"", esp.Label.Text, esp.IPAddress};
				ListViewItem lvi = new ListViewItem(buf);
				this.listView1.Items.Add(lvi);
				lvi.Tag = esp;
				lvi.Checked = esp.DownLoadCheckFlag;
				data.Add(lvi);
			}
		}
		
		private void DownloadESPForm_Load(object sender, System.EventArgs e) {
			this.InitForm();
		}
		
		private int IPAddressCompareTo(string addr1, string addr2) {
			if(addr1 == null || addr2 == null) return 0;
			if(addr1 == addr2) return 0;
			byte[] octets1 = System.Net.IPAddress.Parse(addr1).GetAddressBytes();
			byte[] octets2 = System.Net.IPAddress.Parse(addr2).GetAddressBytes();
			uint address1 = 0, address2 = 0, i;
			for(i = 0; i < octets1.Length; i++) {
				address1 += (uint)octets1[i] << (octets1.Length - 1 - (int)i) * 8;
			}
			for(i = 0; i < octets2.Length; i++) {
				address2 += (uint)octets2[i] << (octets2.Length - 1 - (int)i) * 8;
			}
			return (address1 > address2) ? 1 : -1;
		}

		private enum SORT_TYPE {
			CHECK, ESP_NAME, IPADDRESS,
		}

		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Header index 0, 1 or 2 selects the sort type; any other index is ignored.
			switch(e.Column) {
				case 0:
					//CHECK
					this.SortListItems(SORT_TYPE.CHECK);
					break;
				case 1:
					//ESP NAME
					this.SortListItems(SORT_TYPE.ESP_NAME);
					break;
				case 2:
					//IPADDRESS
					this.SortListItems(SORT_TYPE.IPADDRESS);
					break;
			}
		}
		
		private void SortListItems(SORT_TYPE sortType) {

		}
		
		private void DownloadESPForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			// KeyPreview is set in the constructor, so Escape reaches the form even while the list
			// has focus.
			if(e.KeyCode == Keys.Escape) {
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}
		
		private void button_OK_Click(object sender, System.EventArgs e) {
			bool checkFlag = false;
			// With an empty list, OK does nothing and the dialog stays open.
			if(this.listView1.Items.Count < 1) return;
			this.DialogResult = DialogResult.OK;
			// Every ESP's flag is written before the result is chosen. Pressing OK with nothing
			// checked therefore still clears all the flags, then reports Cancel.
			foreach(ListViewItem lvi in this.listView1.Items) {
				if(lvi.Checked == true) checkFlag = true;
				ESP esp = (ESP)lvi.Tag;
				esp.DownLoadCheckFlag = lvi.Checked;
			}
			if(checkFlag == false) {
				this.DialogResult = DialogResult.Cancel;
			}
			this.Close();
		}
	}
}
