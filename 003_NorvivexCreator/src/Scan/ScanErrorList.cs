/*
 * Shows the result of a network scan: a tree of the devices found and, below it, a text box of
 * numbered error messages. UpdateError rebuilds the tree from a list of ScanResult objects under a
 * lock. SetErrorType fills the text box by using each error number as an index into the message
 * table. When the text box gets focus, the focus is passed on.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Scan
{
	public class ScanErrorList : BasePositionCenter 
	{
		#region errorMessageToDisplay

		/// <summary>
		/// Each value is the index of its message in ScanErrorStringTBL, so the enum and the table
		/// must keep the same order. NO_ERROR maps to the empty first entry.
		/// </summary>
		public enum ScanErrorType
		{
			NO_ERROR = 0,
			NO_ESP = 1,
			NOT_ESP_ID = 2,
			NOT_ESP_NUM = 3,
			NOT_DUPLO_ID = 4,
			NOT_DUPLO_NUM = 5,
			NOT_TECHNIC_ID = 6,
			NOT_TECHNIC_NUM = 7,
			NOT_AUDIO_CARD_TYPE = 8,
			NOT_GPIO_CARD_TYPE = 9,
		};

		/// <summary>
		/// Every message ends with a newline, so entries appended one after another fall on
		/// separate lines.
		/// </summary>
		private string[] ScanErrorStringTBL = 
											  {
												  "",                                                             
												  "There is no ESP-88 in this network." + Environment.NewLine,
												  "IP address of ESP-88 in the network is different from settings in the software." + Environment.NewLine,
												  "Numbers of ESP-88 in the network is different from settings in the software." + Environment.NewLine,
												  "IP address of CC-64 in the network is different from settings in the software." + Environment.NewLine,
												  "Numbers of CC-64 in the network is different from settings in the software." + Environment.NewLine,
												  "ID of CC-16 in the network is different from settings in the software." + Environment.NewLine,
												  "Numbers of CC-16 in the network is different from settings in the software." + Environment.NewLine,
												  "Configuration of Audio Card in the ESP-88 is different from settings in the software." + Environment.NewLine,
												  "Configuration of GPIO card in the ESP-88 is different from settings in the software." + Environment.NewLine
											  };	
		#endregion
		
		private Hashtable scanResults = new Hashtable();
		/// <summary>
		/// Serializes tree rebuilds; only UpdateError takes this lock.
		/// </summary>
		private object lockObject = new object();
		private TextBox ErrTextBox;
		private System.Windows.Forms.TreeView treeView1;
		private System.ComponentModel.Container components = null;

		public ScanErrorList()
		{
			InitializeComponent();

			Text = "Scan results";
			InitializeTreeView();
		}

		/// <summary>
		/// Replaces the text with one numbered entry per error, e.g. the list [1, 3] gives "[Error
		/// 1]There is no ESP-88…" followed by "[Error 2]Numbers of ESP-88…". Items must be boxed
		/// ints from 0 to 9, or the cast or the table lookup fails.
		/// </summary>
		public void SetErrorType(ArrayList scanErrorNoArray)
		{
			this.ErrTextBox.Text = "";

			for(int i = 0 ; i < scanErrorNoArray.Count ; i++)
			{
				int errNo = (int)scanErrorNoArray[i];
				this.ErrTextBox.Text += "[Error " + (i+1) + "]" + ScanErrorStringTBL[errNo];
			}
		}

		/// <summary>
		/// Disposes the designer component container, then the form itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScanErrorList));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.ErrTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.ImageIndex = -1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = -1;
			this.treeView1.Size = new System.Drawing.Size(440, 352);
			this.treeView1.TabIndex = 0;
			// 
			// ErrTextBox
			// 
			this.ErrTextBox.AutoSize = false;
			this.ErrTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ErrTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ErrTextBox.HideSelection = false;
			this.ErrTextBox.Location = new System.Drawing.Point(0, 352);
			this.ErrTextBox.Multiline = true;
			this.ErrTextBox.Name = "ErrTextBox";
			this.ErrTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.ErrTextBox.Size = new System.Drawing.Size(440, 157);
			this.ErrTextBox.TabIndex = 2;
			this.ErrTextBox.TabStop = false;
			this.ErrTextBox.Text = "";
			this.ErrTextBox.Enter += new System.EventHandler(this.ErrTextBox_TextChanged);
			// 
			// ScanErrorList
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 509);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.ErrTextBox);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScanErrorList";
			this.Text = "Scan Error List";
			this.ResumeLayout(false);

		}
		#endregion

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{

		}

		public void InitializeTreeView()
		{	
		}

		/// <summary>
		/// Clears the tree, then adds one top node per ESP, ESP2 or DUPLO result; results of any
		/// other device type add nothing. An ESP node is labelled ESP(1) with image 1, or ESP(4)
		/// with image 2 for ESP2. Its children are "IP Address" with the address, "Card" with audio
		/// slots 1–8 followed by GP slots 1–2, and "CC-16" with the technic flags.
		/// </summary>
		public void UpdateError(ArrayList scanResultArray)
		{					
			lock(this.lockObject)
			{
				//clear existing data
				treeView1.Nodes.Clear();

				TreeNode novel;

				foreach (ScanResult result in scanResultArray)
				{
					switch (result.DeviceType)
					{
						case Norvivex.Creator.Net.TargetType.ESP:
						case Norvivex.Creator.Net.TargetType.ESP2:
							if (result.DeviceType == Norvivex.Creator.Net.TargetType.ESP2)
								novel = new TreeNode("ESP(4)", 2, 2);
							else
								novel = new TreeNode("ESP(1)", 1, 1);
							
							treeView1.Nodes.Add(novel);
							// The new node's position is looked up so the children below can be
							// added by index.
							int nESPIndex = treeView1.Nodes.IndexOf(novel);

							novel = new TreeNode("IP Address");
							treeView1.Nodes[nESPIndex].Nodes.Add(novel);
							int nIPIndex = treeView1.Nodes[nESPIndex].Nodes.IndexOf(novel);
							novel = new TreeNode(result.IPAddress.ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

						
							novel = new TreeNode("Card");
							treeView1.Nodes[nESPIndex].Nodes.Add(novel);
							// nIPIndex is reused to hold the position of the "Card" node.
							nIPIndex = treeView1.Nodes[nESPIndex].Nodes.IndexOf(novel);
						

							novel = new TreeNode(result.hardEsp.m_Slot[1].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[2].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[3].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[4].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[5].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[6].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[7].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_Slot[8].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_GpSlot[1].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							novel = new TreeNode(result.hardEsp.m_GpSlot[2].ToString());
							treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);

							// The HardEsp constructor always allocates m_Technic, so it is null
							// here only if it was set to null later; the entry then ends after the
							// cards.
							if(result.hardEsp.m_Technic == null)
								break;

							novel = new TreeNode("CC-16");
							treeView1.Nodes[nESPIndex].Nodes.Add(novel);

							nIPIndex = treeView1.Nodes[nESPIndex].Nodes.IndexOf(novel);

							int i;
							// Shows flags 1 to 15, labelled ID1 to ID15; index 0 and indices 16–32
							// are not shown.
							for(i = 2; i < 17; i++)   //for ID 2~16
							{
								string strTec = "ID"+ (i - 1) + "=" + result.hardEsp.m_Technic[i - 1].ToString();
								novel = new TreeNode(strTec);
								treeView1.Nodes[nESPIndex].Nodes[nIPIndex].Nodes.Add(novel);
							}
							
							break;
						case Norvivex.Creator.Net.TargetType.DUPLO:

							
							// A CC-64 device gets image 0 and only its IP address as a child.
							novel = new TreeNode("CC-64", 0, 0);
							treeView1.Nodes.Add(novel);
							int nDUPIndex = treeView1.Nodes.IndexOf(novel);

							novel = new TreeNode("IP Address");
							treeView1.Nodes[nDUPIndex].Nodes.Add(novel);
							int nIPDupIndex = treeView1.Nodes[nDUPIndex].Nodes.IndexOf(novel);
						
							novel = new TreeNode(result.IPAddress.ToString());
							treeView1.Nodes[nDUPIndex].Nodes[nIPDupIndex].Nodes.Add(novel);
						
							break;
					}
				}
			}
		} 

		/// <summary>
		/// Wired to the Enter event. With forward set to false, it moves focus to the previous tab
		/// stop without wrapping.
		/// </summary>
		private void ErrTextBox_TextChanged(object sender, EventArgs e)
		{
			//when error list come to focused, focus goes to next control ( label-->button--->textbox)
			//At this time we will see "jump phenomenon" in error reulst list 
			//So make sure not to focus at TextBox, but go to next control
			this.SelectNextControl(this, false, true, false, false);
		}

		
	}
}
