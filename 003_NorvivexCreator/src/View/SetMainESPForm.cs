/*
 * Provides a dialog for choosing the one main ESP in the project. It lists ESP devices, optionally
 * only those already flagged main, in a checkbox list view. On load it pre-checks the current main
 * ESP, picking the lowest IP address when there is none or more than one. The item-check handler
 * makes the checkboxes act like radio buttons. On closing, the checked ESP becomes main and the
 * other listed ESPs are cleared; views are redrawn and data is pushed only when some flag actually
 * changed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net.TCP;

namespace Norvivex.Creator.View
{
	public class SetMainESPForm : BasePositionCenter
	{
		/// <summary>
		/// ALL lists every ESP; MAIN lists only ESPs already flagged main.
		/// </summary>
		public enum ESP_TYPE
		{
			ALL ,
			MAIN
		}
		enum SORT_TYPE
		{
			CHECK,
			ESP_NAME,
			IPADDRESS
		}

		private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader column1;
        private System.Windows.Forms.ColumnHeader column2;
        private System.Windows.Forms.ColumnHeader column3;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set while this form changes check states itself, so listView1_ItemCheck ignores those
		/// changes instead of running its one-checked-item logic on them.
		/// </summary>
		private bool internalCheckEvent = false;
		/// <summary>
		/// Holds the filter for a single ShowDialog call; the ShowDialog overload puts it back to
		/// ALL afterwards.
		/// </summary>
		private ESP_TYPE showEspType = ESP_TYPE.ALL;
		public SetMainESPForm()
		{
			InitializeComponent();
			this.KeyPreview = true;
			this.KeyUp +=new System.Windows.Forms.KeyEventHandler(SetMainESPForm_KeyUp);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            this.listView1 = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.column3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2,
            this.column3});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(258, 247);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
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
            // SetMainESPForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(258, 247);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetMainESPForm";
            this.ShowInTaskbar = false;
            this.Text = "Set MainESP";
            this.Closing += new CancelEventHandler(this.SetMainESPForm_Closing);
            this.Load += new System.EventHandler(this.SetMainESPForm_Load);
            this.ResumeLayout(false);
        }
		#endregion
        /// <summary>
        /// Rebuilds the list from the project's ESP devices and checks one item, storing each ESP
        /// in the item's Tag. The last column takes the remaining width; with a 258 pixel list and
        /// columns of 22 and 128, it gets 258 - 22 - 128 - 5 = 103.
        /// </summary>
        private void InitForm()
        {
            this.listView1.Items.Clear();
            this.column3.Width = this.listView1.Width - this.column1.Width - this.column2.Width - 5;
            ArrayList arrListMainESP = new ArrayList();
			AbstractNode[] obj = IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
            foreach(AbstractNode anode in obj)
            {
                ESP inNode = (ESP)anode;
				if(this.showEspType==ESP_TYPE.MAIN && inNode.IsMainESP == false)
					continue;
                string[] listViewItem = new string[]{
													"" ,
                                                    inNode.Label.Text,
                                                    inNode.IPAddress};
				System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(listViewItem);
                this.listView1.Items.Add(lvi);
                lvi.Tag = inNode;
                // Remembers items already flagged main, so the choice below can prefer them.
                if (inNode.IsMainESP == true)
                    arrListMainESP.Add(lvi);
            }
            System.Windows.Forms.ListViewItem lower = null;
            // With no main ESP, the lowest IP among all listed items is pre-checked; with several,
            // the lowest among those flagged main; with one, that one.
            if (arrListMainESP.Count == 0)
            {
                if (this.listView1.Items.Count > 0)
                {
                    lower = this.listView1.Items[0];
                    foreach (System.Windows.Forms.ListViewItem itm in this.listView1.Items)
                    {
                        ESP p = (ESP)lower.Tag;
                        ESP l = (ESP)itm.Tag;
                        if (this.IPAddressCompareTo(p.IPAddress, l.IPAddress) > 0)
                            lower = itm;
                    }
                }
            }
            else if(arrListMainESP.Count>1)
            {
                lower = (System.Windows.Forms.ListViewItem)arrListMainESP[0];
                foreach (System.Windows.Forms.ListViewItem itm in arrListMainESP)
                {
                    ESP p = (ESP)lower.Tag;
                    ESP l = (ESP)itm.Tag;
                    if (this.IPAddressCompareTo(p.IPAddress, l.IPAddress) > 0)
                        lower = itm;
                }
            }
            else if (arrListMainESP.Count == 1)
            {
                lower = (System.Windows.Forms.ListViewItem)arrListMainESP[0];
            }
            try
            {
                // The flag stays raised while the item is checked, so the ItemCheck handler
                // ignores this change; finally lowers it even if setting Checked throws.
                this.internalCheckEvent = true;
                if (lower != null)
                    lower.Checked = true; ;
			}
			finally
            {
                this.internalCheckEvent = false;
			}
		}
		/// <summary>
		/// Sets the list filter only for this call, then puts it back to ALL, so a later plain
		/// ShowDialog lists every ESP.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner, ESP_TYPE showEspType)
        {
			this.showEspType = showEspType;
			DialogResult r = this.ShowDialog(owner);
			this.showEspType = ESP_TYPE.ALL;
			return r;
		}
		private void SetMainESPForm_Load(object sender, System.EventArgs e)
		{
			this.InitForm();
		}

		/// <summary>
		/// Makes the checkboxes behave like radio buttons. Checking an item unchecks every other
		/// item; unchecking the only checked item is reverted, so once one item is checked, exactly
		/// one stays checked.
		/// </summary>
		private void listView1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if(internalCheckEvent==true)
				return;
			if(e.NewValue == System.Windows.Forms.CheckState.Checked)
			{
				try
                {
					// Raised before the loop so that the Checked changes made here do not re-enter
					// this logic.
					internalCheckEvent = true;
					foreach(System.Windows.Forms.ListViewItem itm in listView1.Items)
					{
						if(itm == null)
							continue;
						if(itm.Index != e.Index)
							itm.Checked = false;
						else
							itm.Checked =true;
					}
				}
				finally
                {
					internalCheckEvent = false;
				}
			}
			else
	        { 
		        // Reverts the uncheck by overwriting NewValue rather than by setting Checked
		        // again.
		        if(listView1.CheckedItems.Count == 1 && listView1.CheckedItems[0].Index == e.Index)
			        e.NewValue = System.Windows.Forms.CheckState.Checked;
	        }
		}
		private int IPAddressCompareTo(string addr1,string addr2)
		{
			if(addr1 == null || addr2 == null)
				return 0;
			if(addr1 == addr2)
				return 0;
			byte[] b1 = System.Net.IPAddress.Parse(addr1).GetAddressBytes();
			byte[] b2 = System.Net.IPAddress.Parse(addr2).GetAddressBytes();
			uint addr_1 = 0;
			for(int i=0;i<b1.Length;i++)
				addr_1 += (uint)b1[i] << ((b1.Length-1-i)*8);
			uint addr_2 = 0;
			for(int i=0;i<b2.Length;i++)
				addr_2 += (uint)b2[i] << ((b2.Length-1-i)*8);

			if(addr_1>addr_2)
				return 1;
			return -1;
		}

		/// <summary>
		/// Applies the choice as the dialog closes, including a close by Escape. Closing with an
		/// empty list changes nothing; a count of checked items other than one shows an error and
		/// cancels the close.
		/// </summary>
		private void SetMainESPForm_Closing(object sender, CancelEventArgs e)
		{
			if(this.listView1.Items.Count<1)
				return;
			if(this.listView1.CheckedItems.Count!=1)
            {
				IDEForm.App.ShowErrorData(-1,"Set MainESP Failure","Failed to Set MainESP.","MainESP which can be set is only one.");
				e.Cancel = true;
				return;
			}	
			AbstractNode[] node = AbstractNode.GetProjectNodes();
			// Keeps each ESP's main flag from before the change, keyed by node, so the loop below
			// can tell whether anything actually changed.
			Hashtable changes = new Hashtable();
			foreach(AbstractNode anode in node)
            {
				if (anode is ESP)
                {
					changes.Add(anode,((ESP)anode).IsMainESP);
				}
			}
			ESP esp = (ESP)this.listView1.CheckedItems[0].Tag;
			esp.IsMainESP = true;
			// Only listed ESPs are cleared; under the MAIN filter, ESPs that are not listed keep
			// their flag.
			foreach(ListViewItem itm in this.listView1.Items)
			{
				ESP essp = (ESP)itm.Tag;
				if(esp != essp)
					essp.IsMainESP = false;
			}
			// With fewer than two ESPs in the project, views are not redrawn and no data is
			// pushed.
			if(changes.Count<2)
				return;
			int count = 0;
			foreach(ESP ss in changes.Keys)
            {
				if(ss.IsMainESP != (bool)changes[ss])
					count++;
			}
			// Redraws every ESP and pushes the current data only when at least one main flag
			// differs from the saved value.
			if(count>0)
            {
				foreach(AbstractNode anode in node)
                {
					if(anode == null)
						continue;
					if(anode is ESP)
						anode.InvalidateViews();
				}
				AppMain.GetMainForm().PushNowData();
			}
		}



		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Maps the clicked column to a sort key; column indexes other than 0, 1 and 2 are
			// ignored.
			switch(e.Column)
			{
				case 0 :
					SortListItems(SORT_TYPE.CHECK);
					return;
				case 1 :
					SortListItems(SORT_TYPE.ESP_NAME);
					return;
				case 2:
					SortListItems(SORT_TYPE.IPADDRESS);
					return;
			}		
		}
		private void SortListItems(SORT_TYPE sortType)
		{
		}

		private void SetMainESPForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Close raises the Closing event, so pressing Escape also runs the validation and
			// applies the checked choice.
			if(e.KeyCode == System.Windows.Forms.Keys.Escape)
				this.Close();
		}
	}
}
