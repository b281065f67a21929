/*
 * Builds and runs an editor dialog for an SSelector node: one numbered name row per name property,
 * plus a combo box that picks the selected entry. The constructor sets the Windows 7 flag and runs
 * InitializeComponent. It then runs InitNameList, which sizes the list from that flag and needs
 * the designer controls to exist. Label edits, combo changes and up/down moves write straight back
 * to the node. OnPropertyChanged pushes changes made elsewhere into the list and combo box.
 */
#region Using Directives

using System;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Text.RegularExpressions;

#endregion

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Summary description for SSelectorForm.
	/// </summary>
	public class SSelectorForm : AbstractForm
	{
		private System.ComponentModel.IContainer components;

		#region Fields

		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.ListView listView;

		#endregion

		#region Constructors and Destructor

		public SSelectorForm(SSelector ownerNode) : base(ownerNode)
		{
            // Must be set before InitNameList, because row heights and number-label positions
            // depend on it.
            isWin7 = Norvivex.Creator.General.IDEForm.Instance.isWin7;

            //
			// Required designer variables.
			//
			InitializeComponent();

            this.InitNameList();

            // add extra Initialize code
			this.InitializeGUIComponents();
			// set buttons image
			if (components == null) 
			{
				// InitializeComponent does not assign components, so it is created here; the image
				// lists added to it are disposed with it in Dispose.
				components = new System.ComponentModel.Container();
			}
			ResourceManager resources = new ResourceManager(this.GetType());
			buttonDown.ImageList = CreatorObjectForm.LoadImageList(resources, buttonDown.Name + ".BackgroundImage"); 
			components.Add(buttonDown.ImageList);
			// Image 0 is the resting picture; OnMouseDown shows image 1 while the button is held.
			buttonDown.ImageIndex = 0;
			buttonDown.MouseDown += new MouseEventHandler(this.OnMouseDown);
			buttonDown.MouseUp+= new MouseEventHandler(this.OnMouseUp);
			buttonDown.Click += new System.EventHandler(this.OnDownClick);

			buttonUp.ImageList = CreatorObjectForm.LoadImageList(resources, buttonUp.Name + ".BackgroundImage"); 
			components.Add(buttonUp.ImageList);
			buttonUp.ImageIndex = 0;
			buttonUp.MouseDown += new MouseEventHandler(this.OnMouseDown);
			buttonUp.MouseUp+= new MouseEventHandler(this.OnMouseUp);
			buttonUp.Click += new System.EventHandler(this.OnUpClick);		

        }

        /// <summary>
        /// The header and row heights size the list and place the number labels beside its rows;
        /// the Windows 7 values are taller.
        /// </summary>
        readonly int COLUMUN_HEIGHT = 22;
        readonly int LISTITEM_HEIGHT = 15;

        readonly int WIN7_COLUMUN_HEIGHT = 30;
        readonly int WIN7_LISTITEM_HEIGHT = 18;

        bool isWin7 = false;
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSelectorForm));
			this.listView = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.label = new System.Windows.Forms.Label();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.panelHeader.SuspendLayout();
			this.panelBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.Size = new System.Drawing.Size(282, 44);
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.buttonDown);
			this.panelBody.Controls.Add(this.buttonUp);
			this.panelBody.Controls.Add(this.label);
			this.panelBody.Controls.Add(this.comboBox);
			this.panelBody.Controls.Add(this.listView);
			this.panelBody.Size = new System.Drawing.Size(282, 117);
			// 
			// buttonMaximum2
			// 
			this.buttonMaximum2.Location = new System.Drawing.Point(324, 8);
            // 
            // buttonClose2
            // 
			this.buttonClose2.Location = new System.Drawing.Point(340, 8);
            // 
            // buttonClose1
            // 
			this.buttonClose1.Location = new System.Drawing.Point(340, 8);
            // 
            // buttonMinimum2
            // 
			this.buttonMinimum2.Location = new System.Drawing.Point(324, 8);
            // 
            // buttonMinimum1
            // 
			this.buttonMinimum1.Location = new System.Drawing.Point(324, 8);
            // 
            // buttonMaximum1
            // 
			this.buttonMaximum1.Location = new System.Drawing.Point(324, 8);
            // 
            // labelText
            // 
			this.labelText.Size = new System.Drawing.Size(358, 16);
            // 
            // labelTitle
            // 
			this.labelTitle.Size = new System.Drawing.Size(320, 18);
            // 
            // listView
            // 
			this.listView.AutoArrange = false;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnName});
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.LabelEdit = true;
			this.listView.LabelWrap = false;
			this.listView.Location = new System.Drawing.Point(26, 54);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Scrollable = false;
			this.listView.Size = new System.Drawing.Size(184, 22);
			this.listView.TabIndex = 2;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnName
			// 
			this.columnName.Text = "Name";
			this.columnName.Width = 188;
			// 
			// comboBox
			// 
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.Location = new System.Drawing.Point(28, 26);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(184, 22);
			this.comboBox.TabIndex = 1;
			this.comboBox.Tag = "";
			// 
			// label
			// 
			this.label.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.label.Location = new System.Drawing.Point(30, 8);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(182, 16);
			this.label.TabIndex = 0;
			this.label.Text = "Select Channel";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonDown
			// 
			this.buttonDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDown.BackgroundImage")));
			this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDown.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonDown.ForeColor = System.Drawing.Color.White;
			this.buttonDown.Location = new System.Drawing.Point(216, 82);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(48, 25);
			this.buttonDown.TabIndex = 4;
			this.buttonDown.Tag = "";
			// 
			// buttonUp
			// 
			this.buttonUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonUp.BackgroundImage")));
			this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonUp.ForeColor = System.Drawing.Color.White;
			this.buttonUp.Location = new System.Drawing.Point(216, 54);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(48, 25);
			this.buttonUp.TabIndex = 3;
			this.buttonUp.Tag = "";
			// 
			// SSelectorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(282, 161);
			this.Name = "SSelectorForm";
			this.Text = "SSelectorForm";
			this.panelHeader.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns the selector node that owns the dialog.
		/// </summary>
		public SSelector Node
		{
			get
			{
				return OwnerNode as SSelector;
			}
		}
		#endregion

	
		#region Methods
		protected override void InitializeGUIComponents(Control control)
		{
            base.InitializeGUIComponents(control);

			if (control == listView)
			{
				// Removing before adding keeps exactly one subscription if this runs more than
				// once for the same control.
				listView.AfterLabelEdit -= new LabelEditEventHandler(this.OnListViewLabaelChanged);
				listView.AfterLabelEdit += new LabelEditEventHandler(this.OnListViewLabaelChanged);
				listView.KeyUp -= new KeyEventHandler(this.OnListViewKeyUp);
				listView.KeyUp += new KeyEventHandler(this.OnListViewKeyUp);
			}
			else if (control == comboBox)
			{
				comboBox.SelectedIndexChanged -= new EventHandler(this.OnComboBoxItemChanged);
				comboBox.SelectedIndexChanged += new EventHandler(this.OnComboBoxItemChanged);
			}
		}

		private void OnListViewKeyUp(object sender, KeyEventArgs args)
		{
			switch (args.KeyData)
			{
				case Keys.F2:
					if (listView.SelectedItems.Count > 0)
					{
						ListViewItem item = listView.SelectedItems[0];

						item.BeginEdit();
					}
					break;
				default:
					break;
			}
		}

		private void OnComboBoxItemChanged(object sender, EventArgs args)
		{
			// The combo index is zero-based and the node property is one-based, so picking the
			// second entry stores 2.
			Node[SSelector.PROP_SELECTOR] = comboBox.SelectedIndex + 1;
		}

		private void OnListViewLabaelChanged(object sender, LabelEditEventArgs args)
		{
			// Tag holds the name property's name. Label is null when the edit is cancelled, and
			// then nothing is written. An edit of item 0 to "Main" makes the combo text "1:Main".
			ListViewItem item = listView.Items[args.Item];
			string xmlPropName = item.Tag as string;
			if (xmlPropName != null && args.Label != null)
			{				
				Node[xmlPropName] = args.Label;
				comboBox.Items[args.Item] = (args.Item + 1) + ":" + args.Label;
			}
		}

		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.OwnerObject == null)
			{
				return;
			}
			if (args.OwnerObject != OwnerNode)
			{
				return;
			}
			if (args.Property == null)
			{
				return;
			}
			string propName = args.Property.Name;

			// name changed?
			if (Regex.IsMatch(propName, "^" + SSelector.PROP_NAME + "[0-9]+$"))
			{
				// The digits in the name give a one-based number, so a name ending in 3 maps to
				// list row 2.
				int index = int.Parse(Regex.Match(propName, "[0-9]+").Value) - 1;
				listView.Items[index].Text = args.Property.GetValue().ToString();
				// update comboBox item name
				this.OnListViewLabaelChanged(listView.Items[index], new LabelEditEventArgs(index, listView.Items[index].Text));
			}
			else if (args.Property.Name == SSelector.PROP_SELECTOR)
			{
				CreatorProperty property = OwnerNode.GetProperty(SSelector.PROP_SELECTOR);
				if (property == null)
				{
					return;
				}
				// Converts the one-based selector value back to a combo index, the reverse of
				// OnComboBoxItemChanged.
				int index = (int) property.GetValue() -1;
				comboBox.SelectedIndex = index;
			}
			else
			{
				base.OnPropertyChanged (sender, args);
			}
		}

		private void InitNameList()
		{
			//
			// List View: list of Names
			//
			int index = 0;
			// Rows are numbered in the order the matching properties are enumerated, not by the
			// digits in their names; each row's Tag keeps its property name.
			foreach (NodeProperty property in Node.Properties)
			{
				if (Regex.IsMatch(property.Name, "^" + SSelector.PROP_NAME + "[0-9]+$"))
				{
					// combo box
					comboBox.Items.Add((index + 1) + ":" + property.GetValue());

					// label
					panelBody.Controls.Add(CreateLabel(index));
					// list view
					ListViewItem item = new ListViewItem(property.GetValue() as string);
					item.Tag = property.Name;
					listView.Items.Add(item);

					index++;
				}
			}
			
			//
			// Selector
			//
			int selectedIndex = Node.SelectedIndex - 1;
            comboBox.SelectedIndex = selectedIndex;
			if (isWin7)
            {
                // List height is the header plus one row per name; four names outside Windows 7
                // give 22 + 4 * 15 = 82.
                listView.Height = WIN7_COLUMUN_HEIGHT + index * WIN7_LISTITEM_HEIGHT;
            }
            else
            {
                listView.Height = COLUMUN_HEIGHT + index * LISTITEM_HEIGHT;
            }
			// The form grows by the list height and then shrinks by 40; with the 82 above the net
			// growth is 42.
			this.Height = this.Height + listView.Height;
			this.Height = this.Height - 40;
		}
		private Label CreateLabel(int index)
		{
			Label label = new Label();

			label.Font = new Font(this.Font.Name, 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
			label.ForeColor = Color.FromArgb(((Byte) (0)), ((Byte) (0)), ((Byte) (64)));
            if (isWin7)
            {
                // Each number label sits level with its row: with Top 54 and index 2 on Windows 7,
                // Y is 54 + 30 + 36 = 120.
                label.Location = new Point(4, listView.Top + WIN7_COLUMUN_HEIGHT + index * WIN7_LISTITEM_HEIGHT);
            }
            else
            {
                label.Location = new Point(4, listView.Top + COLUMUN_HEIGHT + index * LISTITEM_HEIGHT);
            }
			label.Name = "label" + index;
			label.Size = new Size(20, 16);
			label.Text = (index + 1).ToString();
			label.TextAlign = System.Drawing.ContentAlignment.TopRight;

			return label;
		}

		private void OnMouseDown(object sender, MouseEventArgs args)
		{
			((Button) sender).ImageIndex = 1;
		}

		private void OnMouseUp(object sender, MouseEventArgs args)
		{
			((Button) sender).ImageIndex = 0;
		}

		private void OnDownClick(object sender, EventArgs args)
		{
			if (listView.SelectedItems.Count == 0)
			{
				return;
			}
			ListViewItem item = listView.SelectedItems[0];
			// The last row cannot move further down.
			if (item.Index >= listView.Items.Count - 1)
			{
				return;
			}
			OnListIndexChange(item.Index, item.Index + 1);
		}

		private void OnUpClick(object sender, EventArgs args)
		{
			if (listView.SelectedItems.Count == 0)
			{
				return;
			}
			ListViewItem item = listView.SelectedItems[0];
			// The first row cannot move further up.
			if (item.Index <= 0)
			{
				return;
			}
			OnListIndexChange(item.Index, item.Index - 1);
		}

		/// <summary>
		/// Moves one row by removing and re-inserting it, then renumbers every name property so the
		/// node follows the new list order. The moved row is selected again after EndUpdate.
		/// </summary>
		private void OnListIndexChange(int oldIndex, int newIndex)
		{
			try
			{
				listView.BeginUpdate();
				ListViewItem item = listView.Items[oldIndex];
				item.Remove();
				listView.Items.Insert(newIndex, item);
				// update names(value in item)
				UpdateSelectorNames();
			}
			finally
			{
				listView.EndUpdate();
			}
			listView.Items[newIndex].Selected = true;
		}

		private void UpdateSelectorNames()
		{
			string prefix;
			for (int i = 0; i < listView.Items.Count; i++)
			{
				// Row 0 gets the name property numbered 1. Updating Tag makes later label edits
				// write to the property the row now stands for.
				prefix = SSelector.PROP_NAME + (i + 1);
				listView.Items[i].Tag = prefix;
				Node[prefix] = listView.Items[i].Text;
			}
		}
		#endregion
	}
}
