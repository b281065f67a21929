/*
 * Places the last selector labels and text boxes, sizes the fixed window, then resumes suspended
 * layout and initialization.
 */
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using Northwoods.Go;

namespace Norvivex.Creator.Forms
{
	public partial class DuploPropertyForm : System.Windows.Forms.Form
	{
		#region PrivateMethods
		/// <summary>
		/// ResumeLayout(false) lifts each layout suspension without forcing an immediate layout
		/// pass.
		/// </summary>
		private void InitializeComponentPart17(){
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DuploPropertyForm));this.labelSelector6.Location = new System.Drawing.Point(16, 133);
			this.labelSelector6.Name = "labelSelector6";
			this.labelSelector6.Size = new System.Drawing.Size(16, 18);
			this.labelSelector6.TabIndex = 0;
			this.labelSelector6.Text = "6";
			// 
			// textBoxSelector5
			// 
			this.textBoxSelector5.Location = new System.Drawing.Point(33, 111);
			this.textBoxSelector5.Name = "textBoxSelector5";
			this.textBoxSelector5.Size = new System.Drawing.Size(72, 19);
			this.textBoxSelector5.TabIndex = 50105;
			this.textBoxSelector5.Tag = "";
			this.textBoxSelector5.Text = "";
			// 
			// labelSelector5
			// 
			this.labelSelector5.Location = new System.Drawing.Point(16, 111);
			this.labelSelector5.Name = "labelSelector5";
			this.labelSelector5.Size = new System.Drawing.Size(16, 18);
			this.labelSelector5.TabIndex = 0;
			this.labelSelector5.Text = "5";
			// 
			// textBoxSelector4
			// 
			this.textBoxSelector4.Location = new System.Drawing.Point(33, 89);
			this.textBoxSelector4.Name = "textBoxSelector4";
			this.textBoxSelector4.Size = new System.Drawing.Size(72, 19);
			this.textBoxSelector4.TabIndex = 50104;
			this.textBoxSelector4.Tag = "";
			this.textBoxSelector4.Text = "";
			// 
			// labelSelector4
			// 
			this.labelSelector4.Location = new System.Drawing.Point(16, 89);
			this.labelSelector4.Name = "labelSelector4";
			this.labelSelector4.Size = new System.Drawing.Size(16, 18);
			this.labelSelector4.TabIndex = 0;
			this.labelSelector4.Text = "4";
			// 
			// textBoxSelector3
			// 
			this.textBoxSelector3.Location = new System.Drawing.Point(33, 66);
			this.textBoxSelector3.Name = "textBoxSelector3";
			this.textBoxSelector3.Size = new System.Drawing.Size(72, 19);
			this.textBoxSelector3.TabIndex = 50103;
			this.textBoxSelector3.Tag = "";
			this.textBoxSelector3.Text = "";
			// 
			// labelSelector3
			// 
			this.labelSelector3.Location = new System.Drawing.Point(16, 66);
			this.labelSelector3.Name = "labelSelector3";
			this.labelSelector3.Size = new System.Drawing.Size(16, 19);
			this.labelSelector3.TabIndex = 0;
			this.labelSelector3.Text = "3";
			// 
			// textBoxSelector2
			// 
			this.textBoxSelector2.Location = new System.Drawing.Point(33, 44);
			this.textBoxSelector2.Name = "textBoxSelector2";
			this.textBoxSelector2.Size = new System.Drawing.Size(72, 19);
			this.textBoxSelector2.TabIndex = 50102;
			this.textBoxSelector2.Tag = "";
			this.textBoxSelector2.Text = "";
			// 
			// labelSelector2
			// 
			this.labelSelector2.Location = new System.Drawing.Point(16, 44);
			this.labelSelector2.Name = "labelSelector2";
			this.labelSelector2.Size = new System.Drawing.Size(16, 19);
			this.labelSelector2.TabIndex = 0;
			this.labelSelector2.Text = "2";
			// 
			// textBoxSelector1
			// 
			this.textBoxSelector1.Location = new System.Drawing.Point(33, 22);
			this.textBoxSelector1.Name = "textBoxSelector1";
			this.textBoxSelector1.Size = new System.Drawing.Size(72, 19);
			this.textBoxSelector1.TabIndex = 50101;
			this.textBoxSelector1.Tag = "";
			this.textBoxSelector1.Text = "";
			// 
			// labelSelector1
			// 
			this.labelSelector1.Location = new System.Drawing.Point(16, 22);
			this.labelSelector1.Name = "labelSelector1";
			this.labelSelector1.Size = new System.Drawing.Size(16, 19);
			this.labelSelector1.TabIndex = 0;
			this.labelSelector1.Text = "1";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(496, 410);
			this.Controls.Add(this.tabControlBanks);
			this.Controls.Add(this.groupCommon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DuploPropertyForm";
			this.Text = "Properties";
			this.groupCommon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownIPAdress)).EndInit();
			this.tabControlBanks.ResumeLayout(false);
			this.tabPageBank1.ResumeLayout(false);
			this.tabControlBank1.ResumeLayout(false);
			this.tabPageB1C1.ResumeLayout(false);
			this.groupB1C1Selector.ResumeLayout(false);
			this.groupB1C1Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C1Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C1Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C1Max)).EndInit();
			this.tabPageB1C2.ResumeLayout(false);
			this.groupB1C2Selector.ResumeLayout(false);
			this.groupB1C2Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C2Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C2Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C2Max)).EndInit();
			this.tabPageB1C3.ResumeLayout(false);
			this.groupB1C3Selector.ResumeLayout(false);
			this.groupB1C3Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C3Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C3Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C3Max)).EndInit();
			this.tabPageB1C4.ResumeLayout(false);
			this.groupB1C4Selector.ResumeLayout(false);
			this.groupB1C4Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C4Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C4Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB1C4Max)).EndInit();
			this.tabPageBank4.ResumeLayout(false);
			this.tabControlBank4.ResumeLayout(false);
			this.tabPageB4C1.ResumeLayout(false);
			this.groupB4C1Selector.ResumeLayout(false);
			this.groupB4C1Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C1Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C1Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C1Max)).EndInit();
			this.tabPageB4C2.ResumeLayout(false);
			this.groupB4C2Selector.ResumeLayout(false);
			this.groupB4C2Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C2Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C2Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C2Max)).EndInit();
			this.tabPageB4C3.ResumeLayout(false);
			this.groupB4C3Selector.ResumeLayout(false);
			this.groupB4C3Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C3Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C3Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C3Max)).EndInit();
			this.tabPageB4C4.ResumeLayout(false);
			this.groupB4C4Selector.ResumeLayout(false);
			this.groupB4C4Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C4Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C4Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB4C4Max)).EndInit();
			this.tabPageBank2.ResumeLayout(false);
			this.tabControlBank2.ResumeLayout(false);
			this.tabPageB2C1.ResumeLayout(false);
			this.groupB2C1Selector.ResumeLayout(false);
			this.groupB2C1Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C1Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C1Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C1Max)).EndInit();
			this.tabPageB2C2.ResumeLayout(false);
			this.groupB2C2Selector.ResumeLayout(false);
			this.groupB2C2Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C2Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C2Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C2Max)).EndInit();
			this.tabPageB2C3.ResumeLayout(false);
			this.groupB2C3Selector.ResumeLayout(false);
			this.groupB2C3Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C3Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C3Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C3Max)).EndInit();
			this.tabPageB2C4.ResumeLayout(false);
			this.groupB2C4Selector.ResumeLayout(false);
			this.groupB2C4Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C4Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C4Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB2C4Max)).EndInit();
			this.tabPageBank3.ResumeLayout(false);
			this.tabControlBank3.ResumeLayout(false);
			this.tabPageB3C1.ResumeLayout(false);
			this.groupB3C1Selector.ResumeLayout(false);
			this.groupB3C1Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C1Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C1Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C1Max)).EndInit();
			this.tabPageB3C2.ResumeLayout(false);
			this.groupB3C2Selector.ResumeLayout(false);
			this.groupB3C2Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C2Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C2Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C2Max)).EndInit();
			this.tabPageB3C3.ResumeLayout(false);
			this.groupB3C3Selector.ResumeLayout(false);
			this.groupB3C3Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C3Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C3Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C3Max)).EndInit();
			this.tabPageB3C4.ResumeLayout(false);
			this.groupB3C4Selector.ResumeLayout(false);
			this.groupB3C4Control.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C4Step)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C4Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.upDownB3C4Max)).EndInit();
			this.tabPageSelector.ResumeLayout(false);
			this.groupSelector.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
