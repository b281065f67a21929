#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Northwoods.Go;

#endregion

namespace Norvivex.Creator.View
{
    /// <summary>
    /// This is a Helper class used for viewing and selecting nodes in a project.
    /// </summary>
    public class SelectionTreeDlg : System.Windows.Forms.Form
    {
        private Norvivex.Creator.General.ManagedTreeView treeView1;
        private System.Windows.Forms.Label msgLabel;

        /// <summary>
        /// Abstract dialog's TreeView. 
        /// Because each selection needs its own set of buttons and events,
        /// one would have to use this properties and update the required fields.
        /// </summary>
        protected Norvivex.Creator.General.ManagedTreeView TreeView
        {
            get
            {
                return this.treeView1;
            }
        }

        /// <summary>
        /// Stays null in this class, so Dispose only releases it when a derived designer assigns
        /// one.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Default Constructor. Initializes the UI component of the form.
        /// initializes default data.
        /// </summary>
        public SelectionTreeDlg()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // Initialize the UI based on the input
            InitializeGUI();
        }

        /// <summary>
        /// It handles the disposing of the current object.
        /// </summary>
        /// <param name="disposing">disposing current object</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if( this.components != null )
                {
                    this.components.Dispose();
                }
            }
            // Called whether or not disposing is true, so the base form always releases its
            // handle.
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectionTreeDlg));
            this.treeView1 = new Norvivex.Creator.General.ManagedTreeView();
            this.msgLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.DropMode = Norvivex.Creator.General.ManagedTreeView.ManagedObjectDropMode.REFERENCE_OBJECT;
            this.treeView1.HideSelection = false;
            this.treeView1.HotTracking = true;
            this.treeView1.ImageIndex = -1;
            this.treeView1.Location = new System.Drawing.Point(8, 28);
            this.treeView1.Name = "treeView1";
            this.treeView1.OwnerObject = null;
            this.treeView1.SelectedImageIndex = -1;
            this.treeView1.ShowParentInPath = false;
            this.treeView1.Size = new System.Drawing.Size(288, 234);
            this.treeView1.SupportsContextMenu = false;
            this.treeView1.SupportsNodeContextMenu = false;
            this.treeView1.TabIndex = 0;
            // 
            // msgLabel
            // 
            this.msgLabel.BackColor = System.Drawing.Color.Transparent;
            this.msgLabel.Location = new System.Drawing.Point(10, 9);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(284, 15);
            this.msgLabel.TabIndex = 1;
            this.msgLabel.Text = "Please add/remove items to/from following list:";
            // 
            // SelectionTreeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(304, 278);
            this.Controls.Add(this.msgLabel);
            this.Controls.Add(this.treeView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectionTreeDlg";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Selection Tree";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This method must of set of all the initializing sets of the GUI.
        /// Title and Dialog icon and the message are passed to each GUI based on
        /// their definition by each User Interface.
        /// </summary>
        protected virtual void InitializeGUI ()
        {
            // Check boxes are switched on here rather than in the designer code so a derived
            // InitializeGUI can override or extend them.
            this.treeView1.CheckBoxes = true;
            this.treeView1.SupportsDoubleClick = false;
            this.treeView1.SupportsContextMenu = false;
            // Dragging is off, though AllowDrop stays on from the designer settings.
            this.treeView1.SupportsDrag = false;
        }
        
        /// <summary>
        /// Set the relevant data of the GUI based its definition
        /// </summary>
        /// <param name="owner">Owner of the data present on the treeview</param>
        /// <param name="icon">Icon for the dlg</param>
        /// <param name="dlgTitle">title of the dlg</param>
        /// <param name="dlgMessage">message shown for the dlg</param>
        protected void SetGUIData (ManagedObject owner, Icon icon, string dlgTitle, string dlgMessage)
        {
            // The owner is always replaced, even with null; icon, title and message keep their
            // defaults when passed null or only whitespace.
            this.treeView1.OwnerObject = owner;
            if (icon != null)
                this.Icon = icon;
            // Trim is used only for the test; a title with surrounding spaces is stored untrimmed.
            if (dlgTitle != null && dlgTitle.Trim().Length > 0)
                this.Text = dlgTitle;
            if (dlgMessage != null && dlgMessage.Trim().Length > 0)
                this.msgLabel.Text = dlgMessage;
        }
    }
}
