/*
 * Provides a small tool window that edits the name of a ManagedObject. On load it fills the text
 * box from the object: from the label property named by labelPropName for an AbstractNode, or from
 * Name for a PanelObject or Preset. On closing it writes the text back only when it differs from
 * the current value. Pressing Enter closes the form and so commits the text; other ManagedObject
 * types are neither read nor written.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.View
{
	public class SetNameForm : BasePositionCenter
	{
		private System.Windows.Forms.TextBox textBox1;
		private ManagedObject ownerObj;
		/// <summary>
		/// Key used with the AbstractNode indexer; it is "Name" unless the caller gives another
		/// property.
		/// </summary>
		private string labelPropName;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only builds the controls; the public constructors chain through it before storing the
		/// target object.
		/// </summary>
		private SetNameForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Chains with "Name" as the property, so the two-argument constructor already sets
		/// ownerObj and this assignment repeats it.
		/// </summary>
		public SetNameForm(ManagedObject ownerObj) : this(ownerObj, "Name")
		{
			this.ownerObj = ownerObj;
		}
		public SetNameForm(ManagedObject ownerObj,string labelPropName):this()
		{
			this.ownerObj = ownerObj;
			this.labelPropName = labelPropName;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetNameForm));
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(12, 10);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(168, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
			// 
			// SetNameForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(192, 40);
			this.Controls.Add(this.textBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetNameForm";
			this.Text = "Name";
			this.Closing += new CancelEventHandler(this.SetNameForm_Closing);
			this.Load += new System.EventHandler(this.SetNameForm_Load);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// A null property value leaves the text box empty rather than casting null.
		/// </summary>
		private void InitTextBox()
		{
			if(this.ownerObj is AbstractNode)
			{
				AbstractNode node = (AbstractNode)this.ownerObj;
				if(node[this.labelPropName] == null)
					return;
				this.textBox1.Text = (string)node[this.labelPropName];
			}
			else if(this.ownerObj is PanelObject)
			{
				PanelObject po = (PanelObject)this.ownerObj;
				this.textBox1.Text = po.Name;
			}
            else if (this.ownerObj is Presets.Preset)
            {
                Presets.Preset po = (Presets.Preset)this.ownerObj;
                this.textBox1.Text = po.Name;
            }
		}
		private void SetNameForm_Load(object sender, System.EventArgs e)
		{
			this.InitTextBox();
		}

		/// <summary>
		/// For an AbstractNode with a null label value the text is always written, even when it is
		/// empty; otherwise an unchanged name is not written back.
		/// </summary>
		private void SetNameForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.ownerObj is AbstractNode)
			{
				AbstractNode node = (AbstractNode)this.ownerObj;
				if(node[this.labelPropName] != null && (string)node[this.labelPropName] == textBox1.Text)
					return;
				node[this.labelPropName] = textBox1.Text;
			}
			else if(this.ownerObj is PanelObject)
			{
				PanelObject po = (PanelObject)this.ownerObj;
				if(po.Name == this.textBox1.Text)
					return;
				po.Name = this.textBox1.Text;
			}
            else if (this.ownerObj is Presets.Preset)
            {
                Presets.Preset po = (Presets.Preset)this.ownerObj;
                if (po.Name == this.textBox1.Text)
                    return;
                po.Name = this.textBox1.Text;
            }
		}

		/// <summary>
		/// Closing triggers SetNameForm_Closing, so Enter commits the typed name.
		/// </summary>
		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
				this.Close();
		}
	}
}
