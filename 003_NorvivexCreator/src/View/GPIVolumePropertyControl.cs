/*
 * Edits the Max, Min and Step volume limits of one GPI control input in the GPI's active bank. The
 * constructor turns the control's property name into a prefix for the GPI's property keys and
 * loads the three values. When the window closes, the edited values are written back under the
 * same bank and keys.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;

namespace Norvivex.Creator.View {
	/// <summary>
	/// Summary description for GPIVolumePropertyControl.
	/// </summary>
	public class GPIVolumePropertyControl : VolumePropertyControl {
		Norvivex.Creator.Nodes.GPI gpi;
		string bankName;
		string controlPropName;
		string propPrefix;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GPIVolumePropertyControl(Norvivex.Creator.Nodes.GPI gpi, string controlPropName) : base(gpi) {
			InitializeComponent();

			this.gpi	= gpi;
			// The bank is fixed when the window opens, so values are saved to that bank even if
			// the active bank changes while it is open.
			this.bankName = gpi.ActiveBankName;
			this.controlPropName = controlPropName;
			string pp = null;
			try {
				string digPrefix = "Digital Up/Down ";
				string anaPrefix = "Analog Control Input ";
				// Example: "Digital Up/Down 3" becomes prefix "Digital 3 Up/Down " and "Analog
				// Control Input 2" becomes "Analog 2 ". Any other name, or a number that fails to
				// parse, leaves the prefix null, and the keys become plain "Max", "Min" and
				// "Step".
				if ( controlPropName.StartsWith(digPrefix) ) {
					int inputNumber = int.Parse(controlPropName.Substring(digPrefix.Length));
					pp = "Digital " + inputNumber + " Up/Down ";
				}
				else if ( controlPropName.StartsWith(anaPrefix) ) {
					int inputNumber = int.Parse(controlPropName.Substring(anaPrefix.Length));
					pp = "Analog " + inputNumber + " ";
				}
			}
			catch (  Exception ) {
				pp = null;
			}
			this.propPrefix = pp;
			InitContorolValues();
			base.Closed += new EventHandler(GPIVolumePropertyControl_Closed);
	

		}
		
		private void InitContorolValues() {
			try {
				numericUpDownMax.Value		 = (decimal) gpi[bankName, propPrefix + "Max"];
				numericUpDownMin.Value		 = (decimal) gpi[bankName, propPrefix + "Min"];
				numericUpDownStep.Value		 = (decimal) gpi[bankName, propPrefix + "Step"];
			}
			catch ( Exception  ) {
				numericUpDownMax.Value	 = 12;
				numericUpDownMin.Value	 = -60;
				numericUpDownStep.Value	 = 0.5M;
			}
			// Text boxes show one decimal place, so 0.5 shows as "0.5" and -60 as "-60.0".
			this.textBoxMax.Text = String.Format("{0:F1}", (double) numericUpDownMax.Value);
			this.textBoxMin.Text = String.Format("{0:F1}", (double) numericUpDownMin.Value);
			this.textBoxStep.Text = String.Format("{0:F1}", (double)numericUpDownStep.Value);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GPIVolumePropertyControl));
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).BeginInit();
			this.SuspendLayout();
			// 
			// textBoxStep
			// 
			this.textBoxStep.Location = new System.Drawing.Point(87, 76);
			this.textBoxStep.Name = "textBoxStep";
			// 
			// textBoxMax
			// 
			this.textBoxMax.Location = new System.Drawing.Point(87, 24);
			this.textBoxMax.Name = "textBoxMax";
			// 
			// textBoxMin
			// 
			this.textBoxMin.Location = new System.Drawing.Point(87, 50);
			this.textBoxMin.Name = "textBoxMin";
			// 
			// numericUpDownStep
			// 
			this.numericUpDownStep.Location = new System.Drawing.Point(127, 76);
			this.numericUpDownStep.Name = "numericUpDownStep";
			// 
			// numericUpDownMin
			// 
			this.numericUpDownMin.Location = new System.Drawing.Point(127, 50);
			this.numericUpDownMin.Name = "numericUpDownMin";
			// 
			// numericUpDownMax
			// 
			this.numericUpDownMax.Location = new System.Drawing.Point(127, 24);
			this.numericUpDownMax.Name = "numericUpDownMax";
			// 
			// labelMax
			// 
			this.labelMax.Location = new System.Drawing.Point(39, 24);
			this.labelMax.Name = "labelMax";
			this.labelMax.Size = new System.Drawing.Size(40, 20);
			// 
			// labelMin
			// 
			this.labelMin.Location = new System.Drawing.Point(39, 50);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new System.Drawing.Size(40, 20);
			// 
			// labelStep
			// 
			this.labelStep.Location = new System.Drawing.Point(39, 76);
			this.labelStep.Name = "labelStep";
			this.labelStep.Size = new System.Drawing.Size(40, 20);
			// 
			// GPIVolumePropertyControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(184, 119);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GPIVolumePropertyControl";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void GPIVolumePropertyControl_Closed(object sender, EventArgs e) {
			gpi[bankName, propPrefix + "Max"]		 = MAX;
			gpi[bankName, propPrefix + "Min"]		 = MIN;
			gpi[bankName, propPrefix + "Step"]		 = STEP;
		}
	}
}
