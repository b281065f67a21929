/*
 * Sets positions, sizes and tab order for the B3C2 selector grid and control group, then the B3C3
 * tab and its disabled selector group.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator;

namespace Norvivex.Creator.Forms {
	/// <summary>
	/// Summary description for DuploPropertyForm.
	/// </summary>
	public partial class DuploPropertyForm : System.Windows.Forms.Form {
		#region InitializeComponent() Part14

		/// <summary>
		/// In the decimal arrays the fourth int holds the sign and scale, so {5,0,0,65536} is 0.5
		/// and {605,0,0,-2147418112} is -60.5.
		/// </summary>
		private void InitializeComponentPart14(){
				this.textBoxB3C2Sel22.Name = "textBoxB3C2Sel22";
				this.textBoxB3C2Sel22.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel22.TabIndex = 32222;
				this.textBoxB3C2Sel22.Tag = "";
				this.textBoxB3C2Sel22.Text = "";
				// 
				// labelB3C2Sel22
				// 
				this.labelB3C2Sel22.Location = new System.Drawing.Point(240, 133);
				this.labelB3C2Sel22.Name = "labelB3C2Sel22";
				this.labelB3C2Sel22.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel22.TabIndex = 0;
				this.labelB3C2Sel22.Text = "22";
				this.labelB3C2Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel14
				// 
				this.textBoxB3C2Sel14.Location = new System.Drawing.Point(145, 133);
				this.textBoxB3C2Sel14.Name = "textBoxB3C2Sel14";
				this.textBoxB3C2Sel14.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel14.TabIndex = 32214;
				this.textBoxB3C2Sel14.Tag = "";
				this.textBoxB3C2Sel14.Text = "";
				//
				// labelB3C2Sel14
				//
				this.labelB3C2Sel14.Location = new System.Drawing.Point(128, 133);
				this.labelB3C2Sel14.Name = "labelB3C2Sel14";
				this.labelB3C2Sel14.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel14.TabIndex = 0;
				this.labelB3C2Sel14.Text = "14";
				this.labelB3C2Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel6
				// 
				this.textBoxB3C2Sel6.Location = new System.Drawing.Point(33, 133);
				this.textBoxB3C2Sel6.Name = "textBoxB3C2Sel6";
				this.textBoxB3C2Sel6.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel6.TabIndex = 32206;
				this.textBoxB3C2Sel6.Tag = "";
				this.textBoxB3C2Sel6.Text = "";
				//
				// labelB3C2Sel6
				//
				this.labelB3C2Sel6.Location = new System.Drawing.Point(16, 133);
				this.labelB3C2Sel6.Name = "labelB3C2Sel6";
				this.labelB3C2Sel6.Size = new System.Drawing.Size(16, 19);
				this.labelB3C2Sel6.TabIndex = 0;
				this.labelB3C2Sel6.Text = "6";
				this.labelB3C2Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel29
				//
				this.textBoxB3C2Sel29.Location = new System.Drawing.Point(368, 111);
				this.textBoxB3C2Sel29.Name = "textBoxB3C2Sel29";
				this.textBoxB3C2Sel29.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel29.TabIndex = 32229;
				this.textBoxB3C2Sel29.Tag = "";
				this.textBoxB3C2Sel29.Text = "";
				// 
				// labelB3C2Sel29
				// 
				this.labelB3C2Sel29.Location = new System.Drawing.Point(352, 111);
				this.labelB3C2Sel29.Name = "labelB3C2Sel29";
				this.labelB3C2Sel29.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel29.TabIndex = 0;
				this.labelB3C2Sel29.Text = "29";
				this.labelB3C2Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel21
				// 
				this.textBoxB3C2Sel21.Location = new System.Drawing.Point(256, 111);
				this.textBoxB3C2Sel21.Name = "textBoxB3C2Sel21";
				this.textBoxB3C2Sel21.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel21.TabIndex = 32221;
				this.textBoxB3C2Sel21.Tag = "";
				this.textBoxB3C2Sel21.Text = "";
				// 
				// labelB3C2Sel21
				// 
				this.labelB3C2Sel21.Location = new System.Drawing.Point(240, 111);
				this.labelB3C2Sel21.Name = "labelB3C2Sel21";
				this.labelB3C2Sel21.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel21.TabIndex = 0;
				this.labelB3C2Sel21.Text = "21";
				this.labelB3C2Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel13
				// 
				this.textBoxB3C2Sel13.Location = new System.Drawing.Point(145, 111);
				this.textBoxB3C2Sel13.Name = "textBoxB3C2Sel13";
				this.textBoxB3C2Sel13.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel13.TabIndex = 32213;
				this.textBoxB3C2Sel13.Tag = "";
				this.textBoxB3C2Sel13.Text = "";
				// 
				// labelB3C2Sel13
				// 
				this.labelB3C2Sel13.Location = new System.Drawing.Point(128, 111);
				this.labelB3C2Sel13.Name = "labelB3C2Sel13";
				this.labelB3C2Sel13.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel13.TabIndex = 0;
				this.labelB3C2Sel13.Text = "13";
				this.labelB3C2Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel5
				// 
				this.textBoxB3C2Sel5.Location = new System.Drawing.Point(33, 111);
				this.textBoxB3C2Sel5.Name = "textBoxB3C2Sel5";
				this.textBoxB3C2Sel5.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel5.TabIndex = 32205;
				this.textBoxB3C2Sel5.Tag = "";
				this.textBoxB3C2Sel5.Text = "";
				// 
				// labelB3C2Sel5
				// 
				this.labelB3C2Sel5.Location = new System.Drawing.Point(16, 111);
				this.labelB3C2Sel5.Name = "labelB3C2Sel5";
				this.labelB3C2Sel5.Size = new System.Drawing.Size(16, 19);
				this.labelB3C2Sel5.TabIndex = 0;
				this.labelB3C2Sel5.Text = "5";
				this.labelB3C2Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel28
				//
				this.textBoxB3C2Sel28.Location = new System.Drawing.Point(368, 89);
				this.textBoxB3C2Sel28.Name = "textBoxB3C2Sel28";
				this.textBoxB3C2Sel28.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel28.TabIndex = 32228;
				this.textBoxB3C2Sel28.Tag = "";
				this.textBoxB3C2Sel28.Text = "";
				// 
				// labelB3C2Sel28
				// 
				this.labelB3C2Sel28.Location = new System.Drawing.Point(352, 89);
				this.labelB3C2Sel28.Name = "labelB3C2Sel28";
				this.labelB3C2Sel28.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel28.TabIndex = 0;
				this.labelB3C2Sel28.Text = "28";
				this.labelB3C2Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel20
				// 
				this.textBoxB3C2Sel20.Location = new System.Drawing.Point(256, 89);
				this.textBoxB3C2Sel20.Name = "textBoxB3C2Sel20";
				this.textBoxB3C2Sel20.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel20.TabIndex = 32220;
				this.textBoxB3C2Sel20.Tag = "";
				this.textBoxB3C2Sel20.Text = "";
				// 
				// labelB3C2Sel20
				// 
				this.labelB3C2Sel20.Location = new System.Drawing.Point(240, 89);
				this.labelB3C2Sel20.Name = "labelB3C2Sel20";
				this.labelB3C2Sel20.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel20.TabIndex = 0;
				this.labelB3C2Sel20.Text = "20";
				this.labelB3C2Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel12
				// 
				this.textBoxB3C2Sel12.Location = new System.Drawing.Point(145, 89);
				this.textBoxB3C2Sel12.Name = "textBoxB3C2Sel12";
				this.textBoxB3C2Sel12.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel12.TabIndex = 32212;
				this.textBoxB3C2Sel12.Tag = "";
				this.textBoxB3C2Sel12.Text = "";
				// 
				// labelB3C2Sel12
				// 
				this.labelB3C2Sel12.Location = new System.Drawing.Point(128, 89);
				this.labelB3C2Sel12.Name = "labelB3C2Sel12";
				this.labelB3C2Sel12.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel12.TabIndex = 0;
				this.labelB3C2Sel12.Text = "12";
				this.labelB3C2Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel4
				// 
				this.textBoxB3C2Sel4.Location = new System.Drawing.Point(33, 89);
				this.textBoxB3C2Sel4.Name = "textBoxB3C2Sel4";
				this.textBoxB3C2Sel4.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel4.TabIndex = 32204;
				this.textBoxB3C2Sel4.Tag = "";
				this.textBoxB3C2Sel4.Text = "";
				// 
				// labelB3C2Sel4
				// 
				this.labelB3C2Sel4.Location = new System.Drawing.Point(16, 89);
				this.labelB3C2Sel4.Name = "labelB3C2Sel4";
				this.labelB3C2Sel4.Size = new System.Drawing.Size(16, 19);
				this.labelB3C2Sel4.TabIndex = 0;
				this.labelB3C2Sel4.Text = "4";
				this.labelB3C2Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel27
				//
				this.textBoxB3C2Sel27.Location = new System.Drawing.Point(368, 66);
				this.textBoxB3C2Sel27.Name = "textBoxB3C2Sel27";
				this.textBoxB3C2Sel27.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel27.TabIndex = 32227;
				this.textBoxB3C2Sel27.Tag = "";
				this.textBoxB3C2Sel27.Text = "";
				// 
				// labelB3C2Sel27
				// 
				this.labelB3C2Sel27.Location = new System.Drawing.Point(352, 66);
				this.labelB3C2Sel27.Name = "labelB3C2Sel27";
				this.labelB3C2Sel27.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel27.TabIndex = 0;
				this.labelB3C2Sel27.Text = "27";
				this.labelB3C2Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel19
				// 
				this.textBoxB3C2Sel19.Location = new System.Drawing.Point(256, 66);
				this.textBoxB3C2Sel19.Name = "textBoxB3C2Sel19";
				this.textBoxB3C2Sel19.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel19.TabIndex = 32219;
				this.textBoxB3C2Sel19.Tag = "";
				this.textBoxB3C2Sel19.Text = "";
				// 
				// labelB3C2Sel19
				// 
				this.labelB3C2Sel19.Location = new System.Drawing.Point(240, 66);
				this.labelB3C2Sel19.Name = "labelB3C2Sel19";
				this.labelB3C2Sel19.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel19.TabIndex = 0;
				this.labelB3C2Sel19.Text = "19";
				this.labelB3C2Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel11
				// 
				this.textBoxB3C2Sel11.Location = new System.Drawing.Point(145, 66);
				this.textBoxB3C2Sel11.Name = "textBoxB3C2Sel11";
				this.textBoxB3C2Sel11.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel11.TabIndex = 32211;
				this.textBoxB3C2Sel11.Tag = "";
				this.textBoxB3C2Sel11.Text = "";
				// 
				// labelB3C2Sel11
				// 
				this.labelB3C2Sel11.Location = new System.Drawing.Point(128, 66);
				this.labelB3C2Sel11.Name = "labelB3C2Sel11";
				this.labelB3C2Sel11.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel11.TabIndex = 0;
				this.labelB3C2Sel11.Text = "11";
				this.labelB3C2Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// textBoxB3C2Sel3
				// 
				this.textBoxB3C2Sel3.Location = new System.Drawing.Point(33, 66);
				this.textBoxB3C2Sel3.Name = "textBoxB3C2Sel3";
				this.textBoxB3C2Sel3.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel3.TabIndex = 32203;
				this.textBoxB3C2Sel3.Tag = "";
				this.textBoxB3C2Sel3.Text = "";
				// 
				// labelB3C2Sel3
				// 
				this.labelB3C2Sel3.Location = new System.Drawing.Point(16, 66);
				this.labelB3C2Sel3.Name = "labelB3C2Sel3";
				this.labelB3C2Sel3.Size = new System.Drawing.Size(16, 19);
				this.labelB3C2Sel3.TabIndex = 0;
				this.labelB3C2Sel3.Text = "3";
				this.labelB3C2Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel26
				//
				this.textBoxB3C2Sel26.Location = new System.Drawing.Point(368, 44);
				this.textBoxB3C2Sel26.Name = "textBoxB3C2Sel26";
				this.textBoxB3C2Sel26.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel26.TabIndex = 32226;
				this.textBoxB3C2Sel26.Tag = "";
				this.textBoxB3C2Sel26.Text = "";
				//
				// labelB3C2Sel26
				//
				this.labelB3C2Sel26.Location = new System.Drawing.Point(352, 44);
				this.labelB3C2Sel26.Name = "labelB3C2Sel26";
				this.labelB3C2Sel26.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel26.TabIndex = 0;
				this.labelB3C2Sel26.Text = "26";
				this.labelB3C2Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel18
				//
				this.textBoxB3C2Sel18.Location = new System.Drawing.Point(256, 44);
				this.textBoxB3C2Sel18.Name = "textBoxB3C2Sel18";
				this.textBoxB3C2Sel18.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel18.TabIndex = 32218;
				this.textBoxB3C2Sel18.Tag = "";
				this.textBoxB3C2Sel18.Text = "";
				//
				// labelB3C2Sel18
				//
				this.labelB3C2Sel18.Location = new System.Drawing.Point(240, 44);
				this.labelB3C2Sel18.Name = "labelB3C2Sel18";
				this.labelB3C2Sel18.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel18.TabIndex = 0;
				this.labelB3C2Sel18.Text = "18";
				this.labelB3C2Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel10
				//
				this.textBoxB3C2Sel10.Location = new System.Drawing.Point(145, 44);
				this.textBoxB3C2Sel10.Name = "textBoxB3C2Sel10";
				this.textBoxB3C2Sel10.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel10.TabIndex = 32210;
				this.textBoxB3C2Sel10.Tag = "";
				this.textBoxB3C2Sel10.Text = "";
				//
				// labelB3C2Sel10
				//
				this.labelB3C2Sel10.Location = new System.Drawing.Point(128, 44);
				this.labelB3C2Sel10.Name = "labelB3C2Sel10";
				this.labelB3C2Sel10.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel10.TabIndex = 0;
				this.labelB3C2Sel10.Text = "10";
				this.labelB3C2Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel2
				//
				this.textBoxB3C2Sel2.Location = new System.Drawing.Point(33, 44);
				this.textBoxB3C2Sel2.Name = "textBoxB3C2Sel2";
				this.textBoxB3C2Sel2.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel2.TabIndex = 32202;
				this.textBoxB3C2Sel2.Tag = "";
				this.textBoxB3C2Sel2.Text = "";
				//
				// labelB3C2Sel2
				//
				this.labelB3C2Sel2.Location = new System.Drawing.Point(16, 44);
				this.labelB3C2Sel2.Name = "labelB3C2Sel2";
				this.labelB3C2Sel2.Size = new System.Drawing.Size(16, 19);
				this.labelB3C2Sel2.TabIndex = 0;
				this.labelB3C2Sel2.Text = "2";
				this.labelB3C2Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel25
				//
				this.textBoxB3C2Sel25.Location = new System.Drawing.Point(368, 22);
				this.textBoxB3C2Sel25.Name = "textBoxB3C2Sel25";
				this.textBoxB3C2Sel25.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel25.TabIndex = 32225;
				this.textBoxB3C2Sel25.Tag = "";
				this.textBoxB3C2Sel25.Text = "";
				//
				// labelB3C2Sel25
				//
				this.labelB3C2Sel25.Location = new System.Drawing.Point(352, 22);
				this.labelB3C2Sel25.Name = "labelB3C2Sel25";
				this.labelB3C2Sel25.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel25.TabIndex = 0;
				this.labelB3C2Sel25.Text = "25";
				this.labelB3C2Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel17
				//
				this.textBoxB3C2Sel17.Location = new System.Drawing.Point(256, 22);
				this.textBoxB3C2Sel17.Name = "textBoxB3C2Sel17";
				this.textBoxB3C2Sel17.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel17.TabIndex = 32217;
				this.textBoxB3C2Sel17.Tag = "";
				this.textBoxB3C2Sel17.Text = "";
				//
				// labelB3C2Sel17
				//
				this.labelB3C2Sel17.Location = new System.Drawing.Point(240, 22);
				this.labelB3C2Sel17.Name = "labelB3C2Sel17";
				this.labelB3C2Sel17.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel17.TabIndex = 0;
				this.labelB3C2Sel17.Text = "17";
				this.labelB3C2Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel9
				//
				this.textBoxB3C2Sel9.Location = new System.Drawing.Point(145, 22);
				this.textBoxB3C2Sel9.Name = "textBoxB3C2Sel9";
				this.textBoxB3C2Sel9.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel9.TabIndex = 32209;
				this.textBoxB3C2Sel9.Tag = "";
				this.textBoxB3C2Sel9.Text = "";
				//
				// labelB3C2Sel9
				//
				this.labelB3C2Sel9.Location = new System.Drawing.Point(128, 22);
				this.labelB3C2Sel9.Name = "labelB3C2Sel9";
				this.labelB3C2Sel9.Size = new System.Drawing.Size(24, 19);
				this.labelB3C2Sel9.TabIndex = 0;
				this.labelB3C2Sel9.Text = "9";
				this.labelB3C2Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C2Sel1
				//
				this.textBoxB3C2Sel1.Location = new System.Drawing.Point(33, 22);
				this.textBoxB3C2Sel1.Name = "textBoxB3C2Sel1";
				this.textBoxB3C2Sel1.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C2Sel1.TabIndex = 32201;
				this.textBoxB3C2Sel1.Tag = "";
				this.textBoxB3C2Sel1.Text = "";
				//
				// labelB3C2Sel1
				//
				this.labelB3C2Sel1.Location = new System.Drawing.Point(16, 22);
				this.labelB3C2Sel1.Name = "labelB3C2Sel1";
				this.labelB3C2Sel1.Size = new System.Drawing.Size(16, 19);
				this.labelB3C2Sel1.TabIndex = 0;
				this.labelB3C2Sel1.Text = "1";
				this.labelB3C2Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// groupB3C2Control
				//
				this.groupB3C2Control.Controls.Add(this.upDownB3C2Step);
				this.groupB3C2Control.Controls.Add(this.upDownB3C2Min);
				this.groupB3C2Control.Controls.Add(this.upDownB3C2Max);
				this.groupB3C2Control.Controls.Add(this.textBoxB3C2Label);
				this.groupB3C2Control.Controls.Add(this.labelB3C2Label);
				this.groupB3C2Control.Controls.Add(this.labelB3C2Step);
				this.groupB3C2Control.Controls.Add(this.labelB3C2Min);
				this.groupB3C2Control.Controls.Add(this.labelB3C2Max);
				this.groupB3C2Control.Location = new System.Drawing.Point(8, 7);
				this.groupB3C2Control.Name = "groupB3C2Control";
				this.groupB3C2Control.Size = new System.Drawing.Size(463, 54);
				this.groupB3C2Control.TabIndex = 0;
				this.groupB3C2Control.TabStop = false;
				this.groupB3C2Control.Text = "Control";
				// 
				// upDownB3C2Step
				// 
				this.upDownB3C2Step.DecimalPlaces = 1;
				this.upDownB3C2Step.Increment = new decimal(new int[] {
																		  5,
																		  0,
																		  0,
																		  65536});
				this.upDownB3C2Step.Location = new System.Drawing.Point(209, 24);
				this.upDownB3C2Step.Name = "upDownB3C2Step";
				this.upDownB3C2Step.Size = new System.Drawing.Size(48, 19);
				this.upDownB3C2Step.TabIndex = 32103;
				this.upDownB3C2Step.Tag = "";
				this.upDownB3C2Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// upDownB3C2Min
				// 
				this.upDownB3C2Min.DecimalPlaces = 1;
				this.upDownB3C2Min.Increment = new decimal(new int[] {
																		 5,
																		 0,
																		 0,
																		 65536});
				this.upDownB3C2Min.Location = new System.Drawing.Point(122, 24);
				this.upDownB3C2Min.Maximum = new decimal(new int[] {
															   12,
															   0,
															   0,
															   0});
				this.upDownB3C2Min.Minimum = new decimal(new int[] {
															   605,
															   0,
															   0,
															   -2147418112});
				this.upDownB3C2Min.Name = "upDownB3C2Min";
				this.upDownB3C2Min.Size = new System.Drawing.Size(48, 19);
				this.upDownB3C2Min.TabIndex = 32102;
				this.upDownB3C2Min.Tag = "";
				this.upDownB3C2Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// upDownB3C2Max
				// 
				this.upDownB3C2Max.DecimalPlaces = 1;
				this.upDownB3C2Max.Increment = new decimal(new int[] {
																		 5,
																		 0,
																		 0,
																		 65536});
				this.upDownB3C2Max.Location = new System.Drawing.Point(42, 24);
				this.upDownB3C2Max.Maximum = new decimal(new int[] {
															   12,
															   0,
															   0,
															   0});
				this.upDownB3C2Max.Minimum = new decimal(new int[] {
															   605,
															   0,
															   0,
															   -2147418112});
				this.upDownB3C2Max.Name = "upDownB3C2Max";
				this.upDownB3C2Max.Size = new System.Drawing.Size(48, 19);
				this.upDownB3C2Max.TabIndex = 32101;
				this.upDownB3C2Max.Tag = "";
				this.upDownB3C2Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// textBoxB3C2Label
				// 
				this.textBoxB3C2Label.Location = new System.Drawing.Point(307, 24);
				this.textBoxB3C2Label.Name = "textBoxB3C2Label";
				this.textBoxB3C2Label.Size = new System.Drawing.Size(150, 19);
				this.textBoxB3C2Label.TabIndex = 32104;
				this.textBoxB3C2Label.Tag = "";
				this.textBoxB3C2Label.Text = "";
				// 
				// labelB3C2Label
				// 
				this.labelB3C2Label.Location = new System.Drawing.Point(269, 25);
				this.labelB3C2Label.Name = "labelB3C2Label";
				this.labelB3C2Label.Size = new System.Drawing.Size(32, 15);
				this.labelB3C2Label.TabIndex = 0;
				this.labelB3C2Label.Text = "Label";
				this.labelB3C2Label.TextAlign = System.Drawing.ContentAlignment.BottomRight;
				// 
				// labelB3C2Step
				// 
				this.labelB3C2Step.Location = new System.Drawing.Point(171, 24);
				this.labelB3C2Step.Name = "labelB3C2Step";
				this.labelB3C2Step.Size = new System.Drawing.Size(32, 15);
				this.labelB3C2Step.TabIndex = 0;
				this.labelB3C2Step.Text = "Step";
				this.labelB3C2Step.TextAlign = System.Drawing.ContentAlignment.BottomRight;
				// 
				// labelB3C2Min
				// 
				this.labelB3C2Min.Location = new System.Drawing.Point(84, 24);
				this.labelB3C2Min.Name = "labelB3C2Min";
				this.labelB3C2Min.Size = new System.Drawing.Size(32, 15);
				this.labelB3C2Min.TabIndex = 0;
				this.labelB3C2Min.Text = "Min";
				this.labelB3C2Min.TextAlign = System.Drawing.ContentAlignment.BottomRight;
				// 
				// labelB3C2Max
				// 
				this.labelB3C2Max.Location = new System.Drawing.Point(4, 24);
				this.labelB3C2Max.Name = "labelB3C2Max";
				this.labelB3C2Max.Size = new System.Drawing.Size(32, 15);
				this.labelB3C2Max.TabIndex = 0;
				this.labelB3C2Max.Text = "Max";
				this.labelB3C2Max.TextAlign = System.Drawing.ContentAlignment.BottomRight;
				//
				// tabPageB3C3
				//
				this.tabPageB3C3.Controls.Add(this.groupB3C3Selector);
				this.tabPageB3C3.Controls.Add(this.groupB3C3Control);
				this.tabPageB3C3.Location = new System.Drawing.Point(4, 24);
				this.tabPageB3C3.Name = "tabPageB3C3";
				this.tabPageB3C3.Size = new System.Drawing.Size(478, 278);
				this.tabPageB3C3.TabIndex = 1;
				this.tabPageB3C3.Tag = "Control 3";
				this.tabPageB3C3.Text = "Control 3";
				this.tabPageB3C3.Visible = false;
				//
				// groupB3C3Selector
				//
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel32);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel32);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel24);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel24);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel16);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel16);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel8);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel8);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel31);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel31);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel23);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel23);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel15);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel15);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel7);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel7);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel30);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel30);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel22);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel22);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel14);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel14);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel6);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel6);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel29);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel29);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel21);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel21);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel13);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel13);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel5);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel5);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel28);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel28);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel20);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel20);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel12);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel12);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel4);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel4);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel27);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel27);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel19);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel19);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel11);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel11);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel3);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel3);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel26);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel26);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel18);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel18);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel10);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel10);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel2);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel2);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel25);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel25);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel17);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel17);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel9);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel9);
				this.groupB3C3Selector.Controls.Add(this.textBoxB3C3Sel1);
				this.groupB3C3Selector.Controls.Add(this.labelB3C3Sel1);
				this.groupB3C3Selector.Enabled = false;
				this.groupB3C3Selector.Location = new System.Drawing.Point(8, 70);
				this.groupB3C3Selector.Name = "groupB3C3Selector";
				this.groupB3C3Selector.Size = new System.Drawing.Size(463, 205);
				this.groupB3C3Selector.TabIndex = 0;
				this.groupB3C3Selector.TabStop = false;
				this.groupB3C3Selector.Text = "Bank Selector";
				//
				// textBoxB3C3Sel32
				//
				this.textBoxB3C3Sel32.Location = new System.Drawing.Point(368, 177);
				this.textBoxB3C3Sel32.Name = "textBoxB3C3Sel32";
				this.textBoxB3C3Sel32.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel32.TabIndex = 33232;
				this.textBoxB3C3Sel32.Tag = "";
				this.textBoxB3C3Sel32.Text = "";
				//
				// labelB3C3Sel32
				//
				this.labelB3C3Sel32.Location = new System.Drawing.Point(352, 177);
				this.labelB3C3Sel32.Name = "labelB3C3Sel32";
				this.labelB3C3Sel32.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel32.TabIndex = 0;
				this.labelB3C3Sel32.Text = "32";
				this.labelB3C3Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel24
				//
				this.textBoxB3C3Sel24.Location = new System.Drawing.Point(256, 177);
				this.textBoxB3C3Sel24.Name = "textBoxB3C3Sel24";
				this.textBoxB3C3Sel24.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel24.TabIndex = 33224;
				this.textBoxB3C3Sel24.Tag = "";
				this.textBoxB3C3Sel24.Text = "";
				//
				// labelB3C3Sel24
				//
				this.labelB3C3Sel24.Location = new System.Drawing.Point(240, 177);
				this.labelB3C3Sel24.Name = "labelB3C3Sel24";
				this.labelB3C3Sel24.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel24.TabIndex = 0;
				this.labelB3C3Sel24.Text = "24";
				this.labelB3C3Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel16
				//
				this.textBoxB3C3Sel16.Location = new System.Drawing.Point(145, 177);
				this.textBoxB3C3Sel16.Name = "textBoxB3C3Sel16";
				this.textBoxB3C3Sel16.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel16.TabIndex = 33216;
				this.textBoxB3C3Sel16.Tag = "";
				this.textBoxB3C3Sel16.Text = "";
				//
				// labelB3C3Sel16
				//
				this.labelB3C3Sel16.Location = new System.Drawing.Point(128, 177);
				this.labelB3C3Sel16.Name = "labelB3C3Sel16";
				this.labelB3C3Sel16.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel16.TabIndex = 0;
				this.labelB3C3Sel16.Text = "16";
				this.labelB3C3Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel8
				//
				this.textBoxB3C3Sel8.Location = new System.Drawing.Point(33, 177);
				this.textBoxB3C3Sel8.Name = "textBoxB3C3Sel8";
				this.textBoxB3C3Sel8.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel8.TabIndex = 33208;
				this.textBoxB3C3Sel8.Tag = "";
				this.textBoxB3C3Sel8.Text = "";
				//
				// labelB3C3Sel8
				//
				this.labelB3C3Sel8.Location = new System.Drawing.Point(16, 177);
				this.labelB3C3Sel8.Name = "labelB3C3Sel8";
				this.labelB3C3Sel8.Size = new System.Drawing.Size(16, 19);
				this.labelB3C3Sel8.TabIndex = 0;
				this.labelB3C3Sel8.Text = "8";
				this.labelB3C3Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel31
				//
				this.textBoxB3C3Sel31.Location = new System.Drawing.Point(368, 155);
				this.textBoxB3C3Sel31.Name = "textBoxB3C3Sel31";
				this.textBoxB3C3Sel31.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel31.TabIndex = 33231;
				this.textBoxB3C3Sel31.Tag = "";
				this.textBoxB3C3Sel31.Text = "";
				//
				// labelB3C3Sel31
				//
				this.labelB3C3Sel31.Location = new System.Drawing.Point(352, 155);
				this.labelB3C3Sel31.Name = "labelB3C3Sel31";
				this.labelB3C3Sel31.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel31.TabIndex = 0;
				this.labelB3C3Sel31.Text = "31";
				this.labelB3C3Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel23
				//
				this.textBoxB3C3Sel23.Location = new System.Drawing.Point(256, 155);
				this.textBoxB3C3Sel23.Name = "textBoxB3C3Sel23";
				this.textBoxB3C3Sel23.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel23.TabIndex = 33223;
				this.textBoxB3C3Sel23.Tag = "";
				this.textBoxB3C3Sel23.Text = "";
				//
				// labelB3C3Sel23
				//
				this.labelB3C3Sel23.Location = new System.Drawing.Point(240, 155);
				this.labelB3C3Sel23.Name = "labelB3C3Sel23";
				this.labelB3C3Sel23.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel23.TabIndex = 0;
				this.labelB3C3Sel23.Text = "23";
				this.labelB3C3Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel15
				//
				this.textBoxB3C3Sel15.Location = new System.Drawing.Point(145, 155);
				this.textBoxB3C3Sel15.Name = "textBoxB3C3Sel15";
				this.textBoxB3C3Sel15.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel15.TabIndex = 33215;
				this.textBoxB3C3Sel15.Tag = "";
				this.textBoxB3C3Sel15.Text = "";
				//
				// labelB3C3Sel15
				//
				this.labelB3C3Sel15.Location = new System.Drawing.Point(128, 155);
				this.labelB3C3Sel15.Name = "labelB3C3Sel15";
				this.labelB3C3Sel15.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel15.TabIndex = 0;
				this.labelB3C3Sel15.Text = "15";
				this.labelB3C3Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel7
				//
				this.textBoxB3C3Sel7.Location = new System.Drawing.Point(33, 155);
				this.textBoxB3C3Sel7.Name = "textBoxB3C3Sel7";
				this.textBoxB3C3Sel7.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel7.TabIndex = 33207;
				this.textBoxB3C3Sel7.Tag = "";
				this.textBoxB3C3Sel7.Text = "";
				//
				// labelB3C3Sel7
				//
				this.labelB3C3Sel7.Location = new System.Drawing.Point(16, 155);
				this.labelB3C3Sel7.Name = "labelB3C3Sel7";
				this.labelB3C3Sel7.Size = new System.Drawing.Size(16, 19);
				this.labelB3C3Sel7.TabIndex = 0;
				this.labelB3C3Sel7.Text = "7";
				this.labelB3C3Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel30
				//
				this.textBoxB3C3Sel30.Location = new System.Drawing.Point(368, 133);
				this.textBoxB3C3Sel30.Name = "textBoxB3C3Sel30";
				this.textBoxB3C3Sel30.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel30.TabIndex = 33230;
				this.textBoxB3C3Sel30.Tag = "";
				this.textBoxB3C3Sel30.Text = "";
				//
				// labelB3C3Sel30
				//
				this.labelB3C3Sel30.Location = new System.Drawing.Point(352, 133);
				this.labelB3C3Sel30.Name = "labelB3C3Sel30";
				this.labelB3C3Sel30.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel30.TabIndex = 0;
				this.labelB3C3Sel30.Text = "30";
				this.labelB3C3Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel22
				//
				this.textBoxB3C3Sel22.Location = new System.Drawing.Point(256, 133);
				this.textBoxB3C3Sel22.Name = "textBoxB3C3Sel22";
				this.textBoxB3C3Sel22.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel22.TabIndex = 33222;
				this.textBoxB3C3Sel22.Tag = "";
				this.textBoxB3C3Sel22.Text = "";
				//
				// labelB3C3Sel22
				//
				this.labelB3C3Sel22.Location = new System.Drawing.Point(240, 133);
				this.labelB3C3Sel22.Name = "labelB3C3Sel22";
				this.labelB3C3Sel22.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel22.TabIndex = 0;
				this.labelB3C3Sel22.Text = "22";
				this.labelB3C3Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel14
				//
				this.textBoxB3C3Sel14.Location = new System.Drawing.Point(145, 133);
				this.textBoxB3C3Sel14.Name = "textBoxB3C3Sel14";
				this.textBoxB3C3Sel14.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel14.TabIndex = 33214;
				this.textBoxB3C3Sel14.Tag = "";
				this.textBoxB3C3Sel14.Text = "";
				//
				// labelB3C3Sel14
				//
				this.labelB3C3Sel14.Location = new System.Drawing.Point(128, 133);
				this.labelB3C3Sel14.Name = "labelB3C3Sel14";
				this.labelB3C3Sel14.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel14.TabIndex = 0;
				this.labelB3C3Sel14.Text = "14";
				this.labelB3C3Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel6
				//
				this.textBoxB3C3Sel6.Location = new System.Drawing.Point(33, 133);
				this.textBoxB3C3Sel6.Name = "textBoxB3C3Sel6";
				this.textBoxB3C3Sel6.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel6.TabIndex = 33206;
				this.textBoxB3C3Sel6.Tag = "";
				this.textBoxB3C3Sel6.Text = "";
				//
				// labelB3C3Sel6
				//
				this.labelB3C3Sel6.Location = new System.Drawing.Point(16, 133);
				this.labelB3C3Sel6.Name = "labelB3C3Sel6";
				this.labelB3C3Sel6.Size = new System.Drawing.Size(16, 19);
				this.labelB3C3Sel6.TabIndex = 0;
				this.labelB3C3Sel6.Text = "6";
				this.labelB3C3Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel29
				//
				this.textBoxB3C3Sel29.Location = new System.Drawing.Point(368, 111);
				this.textBoxB3C3Sel29.Name = "textBoxB3C3Sel29";
				this.textBoxB3C3Sel29.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel29.TabIndex = 33229;
				this.textBoxB3C3Sel29.Tag = "";
				this.textBoxB3C3Sel29.Text = "";
				//
				// labelB3C3Sel29
				//
				this.labelB3C3Sel29.Location = new System.Drawing.Point(352, 111);
				this.labelB3C3Sel29.Name = "labelB3C3Sel29";
				this.labelB3C3Sel29.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel29.TabIndex = 0;
				this.labelB3C3Sel29.Text = "29";
				this.labelB3C3Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel21
				//
				this.textBoxB3C3Sel21.Location = new System.Drawing.Point(256, 111);
				this.textBoxB3C3Sel21.Name = "textBoxB3C3Sel21";
				this.textBoxB3C3Sel21.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel21.TabIndex = 33221;
				this.textBoxB3C3Sel21.Tag = "";
				this.textBoxB3C3Sel21.Text = "";
				//
				// labelB3C3Sel21
				//
				this.labelB3C3Sel21.Location = new System.Drawing.Point(240, 111);
				this.labelB3C3Sel21.Name = "labelB3C3Sel21";
				this.labelB3C3Sel21.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel21.TabIndex = 0;
				this.labelB3C3Sel21.Text = "21";
				this.labelB3C3Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel13
				//
				this.textBoxB3C3Sel13.Location = new System.Drawing.Point(145, 111);
				this.textBoxB3C3Sel13.Name = "textBoxB3C3Sel13";
				this.textBoxB3C3Sel13.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel13.TabIndex = 33213;
				this.textBoxB3C3Sel13.Tag = "";
				this.textBoxB3C3Sel13.Text = "";
				//
				// labelB3C3Sel13
				//
				this.labelB3C3Sel13.Location = new System.Drawing.Point(128, 111);
				this.labelB3C3Sel13.Name = "labelB3C3Sel13";
				this.labelB3C3Sel13.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel13.TabIndex = 0;
				this.labelB3C3Sel13.Text = "13";
				this.labelB3C3Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel5
				//
				this.textBoxB3C3Sel5.Location = new System.Drawing.Point(33, 111);
				this.textBoxB3C3Sel5.Name = "textBoxB3C3Sel5";
				this.textBoxB3C3Sel5.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel5.TabIndex = 33205;
				this.textBoxB3C3Sel5.Tag = "";
				this.textBoxB3C3Sel5.Text = "";
				//
				// labelB3C3Sel5
				//
				this.labelB3C3Sel5.Location = new System.Drawing.Point(16, 111);
				this.labelB3C3Sel5.Name = "labelB3C3Sel5";
				this.labelB3C3Sel5.Size = new System.Drawing.Size(16, 19);
				this.labelB3C3Sel5.TabIndex = 0;
				this.labelB3C3Sel5.Text = "5";
				this.labelB3C3Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel28
				//
				this.textBoxB3C3Sel28.Location = new System.Drawing.Point(368, 89);
				this.textBoxB3C3Sel28.Name = "textBoxB3C3Sel28";
				this.textBoxB3C3Sel28.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel28.TabIndex = 33228;
				this.textBoxB3C3Sel28.Tag = "";
				this.textBoxB3C3Sel28.Text = "";
				//
				// labelB3C3Sel28
				//
				this.labelB3C3Sel28.Location = new System.Drawing.Point(352, 89);
				this.labelB3C3Sel28.Name = "labelB3C3Sel28";
				this.labelB3C3Sel28.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel28.TabIndex = 0;
				this.labelB3C3Sel28.Text = "28";
				this.labelB3C3Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel20
				//
				this.textBoxB3C3Sel20.Location = new System.Drawing.Point(256, 89);
				this.textBoxB3C3Sel20.Name = "textBoxB3C3Sel20";
				this.textBoxB3C3Sel20.Size = new System.Drawing.Size(72, 19);
				this.textBoxB3C3Sel20.TabIndex = 33220;
				this.textBoxB3C3Sel20.Tag = "";
				this.textBoxB3C3Sel20.Text = "";
				//
				// labelB3C3Sel20
				//
				this.labelB3C3Sel20.Location = new System.Drawing.Point(240, 89);
				this.labelB3C3Sel20.Name = "labelB3C3Sel20";
				this.labelB3C3Sel20.Size = new System.Drawing.Size(24, 19);
				this.labelB3C3Sel20.TabIndex = 0;
				this.labelB3C3Sel20.Text = "20";
				this.labelB3C3Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				//
				// textBoxB3C3Sel12
				//
				this.textBoxB3C3Sel12.Location = new System.Drawing.Point(145, 89);
				this.textBoxB3C3Sel12.Name = "textBoxB3C3Sel12";
				this.textBoxB3C3Sel12.Size = new System.Drawing.Size(72, 19);
		}
		#endregion
	}
}
