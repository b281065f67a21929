/*
 * Lays out a small panel form for a CustomPanelNode, with type and description labels in its body.
 * It forwards property-change events to the base only when they name a property of this form's own
 * node.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Controls;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Forms
{
	public class CustomPanelForm : AbstractForm
	{
		private Label labelType;
		private Label labelDescription;

		private void InitializeComponent()
		{
			this.labelType = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.panelHeader.SuspendLayout();
			this.panelBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(162, 44);
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.labelType);
			this.panelBody.Controls.Add(this.labelDescription);
			this.panelBody.Name = "panelBody";
			this.panelBody.Size = new System.Drawing.Size(162, 124);
			// 
			// buttonMaximum2
			// 
			this.buttonMaximum2.Location = new System.Drawing.Point(122, 8);
			this.buttonMaximum2.Name = "buttonMaximum2";
			this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonClose2
			// 
			this.buttonClose2.Location = new System.Drawing.Point(138, 8);
			this.buttonClose2.Name = "buttonClose2";
			this.buttonClose2.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonClose1
			// 
			this.buttonClose1.Location = new System.Drawing.Point(138, 8);
			this.buttonClose1.Name = "buttonClose1";
			this.buttonClose1.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonMinimum2
			// 
			this.buttonMinimum2.Location = new System.Drawing.Point(122, 8);
			this.buttonMinimum2.Name = "buttonMinimum2";
			this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonMinimum1
			// 
			this.buttonMinimum1.Location = new System.Drawing.Point(122, 8);
			this.buttonMinimum1.Name = "buttonMinimum1";
			this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonMaximum1
			// 
			this.buttonMaximum1.Location = new System.Drawing.Point(122, 8);
			this.buttonMaximum1.Name = "buttonMaximum1";
			this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);
			// 
			// labelText
			// 
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(156, 16);
			// 
			// labelTitle
			// 
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(118, 18);
			// 
			// labelType
			// 
			this.labelType.BackColor = System.Drawing.Color.Transparent;
			this.labelType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelType.ForeColor = System.Drawing.Color.MidnightBlue;
			this.labelType.Location = new System.Drawing.Point(10, 8);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(95, 14);
			this.labelType.TabIndex = 0;
			this.labelType.Text = "Speaker Type";
			// 
			// labelDescription
			// 
			this.labelDescription.BackColor = System.Drawing.Color.MidnightBlue;
			this.labelDescription.ForeColor = System.Drawing.SystemColors.Window;
			this.labelDescription.Location = new System.Drawing.Point(8, 56);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(146, 60);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GonzoForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(162, 168);
			this.Name = "GonzoForm";
			this.panelHeader.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		public CustomPanelForm(CustomPanelNode ownerNode)
			: base(ownerNode)
		{
			// Creates the labels and sizes before the shared GUI setup runs.
			InitializeComponent();
			InitializeGUIComponents();
		}
		protected override void InitializeGUIComponents(Control control)
		{
			base.InitializeGUIComponents(control);
		}
		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if ((args == null) || (args.OwnerObject == null))
			{
				return;
			}
			// Events raised for any other node are ignored.
			if (args.OwnerObject != this.OwnerNode)
			{
				return;
			}
			if (args.Property == null)
			{
				return;
			}
			
			base.OnPropertyChanged(sender, args);
		}
	}
}
