/*
 * Continues form layout: places Control 1's numbered selector boxes and control group, then builds
 * the hidden Control 2 tab with its selector group disabled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
	public partial class DuploPropertyForm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Selector text boxes take tab index 21200 or 22200 plus their number; labels use 0.
		/// </summary>
		private void InitializeComponentPart10()
		{
			this.labelB2C1Sel19.TabIndex = 0;
			this.labelB2C1Sel19.Text = "19";
			this.labelB2C1Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel11.Location = new System.Drawing.Point(145, 66);
			this.textBoxB2C1Sel11.Name = "textBoxB2C1Sel11";
			this.textBoxB2C1Sel11.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel11.TabIndex = 21211;
			this.textBoxB2C1Sel11.Tag = "";
			this.textBoxB2C1Sel11.Text = "";
			this.labelB2C1Sel11.Location = new System.Drawing.Point(128, 66);
			this.labelB2C1Sel11.Name = "labelB2C1Sel11";
			this.labelB2C1Sel11.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel11.TabIndex = 0;
			this.labelB2C1Sel11.Text = "11";
			this.labelB2C1Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel3.Location = new System.Drawing.Point(33, 66);
			this.textBoxB2C1Sel3.Name = "textBoxB2C1Sel3";
			this.textBoxB2C1Sel3.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel3.TabIndex = 21203;
			this.textBoxB2C1Sel3.Tag = "";
			this.textBoxB2C1Sel3.Text = "";
			this.labelB2C1Sel3.Location = new System.Drawing.Point(16, 66);
			this.labelB2C1Sel3.Name = "labelB2C1Sel3";
			this.labelB2C1Sel3.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel3.TabIndex = 0;
			this.labelB2C1Sel3.Text = "3";
			this.labelB2C1Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel26.Location = new System.Drawing.Point(368, 44);
			this.textBoxB2C1Sel26.Name = "textBoxB2C1Sel26";
			this.textBoxB2C1Sel26.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel26.TabIndex = 21226;
			this.textBoxB2C1Sel26.Tag = "";
			this.textBoxB2C1Sel26.Text = "";
			this.labelB2C1Sel26.Location = new System.Drawing.Point(352, 44);
			this.labelB2C1Sel26.Name = "labelB2C1Sel26";
			this.labelB2C1Sel26.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel26.TabIndex = 0;
			this.labelB2C1Sel26.Text = "26";
			this.labelB2C1Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel18.Location = new System.Drawing.Point(256, 44);
			this.textBoxB2C1Sel18.Name = "textBoxB2C1Sel18";
			this.textBoxB2C1Sel18.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel18.TabIndex = 21218;
			this.textBoxB2C1Sel18.Tag = "";
			this.textBoxB2C1Sel18.Text = "";
			this.labelB2C1Sel18.Location = new System.Drawing.Point(240, 44);
			this.labelB2C1Sel18.Name = "labelB2C1Sel18";
			this.labelB2C1Sel18.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel18.TabIndex = 0;
			this.labelB2C1Sel18.Text = "18";
			this.labelB2C1Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel10.Location = new System.Drawing.Point(145, 44);
			this.textBoxB2C1Sel10.Name = "textBoxB2C1Sel10";
			this.textBoxB2C1Sel10.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel10.TabIndex = 21210;
			this.textBoxB2C1Sel10.Tag = "";
			this.textBoxB2C1Sel10.Text = "";
			this.labelB2C1Sel10.Location = new System.Drawing.Point(128, 44);
			this.labelB2C1Sel10.Name = "labelB2C1Sel10";
			this.labelB2C1Sel10.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel10.TabIndex = 0;
			this.labelB2C1Sel10.Text = "10";
			this.labelB2C1Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel2.Location = new System.Drawing.Point(33, 44);
			this.textBoxB2C1Sel2.Name = "textBoxB2C1Sel2";
			this.textBoxB2C1Sel2.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel2.TabIndex = 21202;
			this.textBoxB2C1Sel2.Tag = "";
			this.textBoxB2C1Sel2.Text = "";
			this.labelB2C1Sel2.Location = new System.Drawing.Point(16, 44);
			this.labelB2C1Sel2.Name = "labelB2C1Sel2";
			this.labelB2C1Sel2.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel2.TabIndex = 0;
			this.labelB2C1Sel2.Text = "2";
			this.labelB2C1Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel25.Location = new System.Drawing.Point(368, 22);
			this.textBoxB2C1Sel25.Name = "textBoxB2C1Sel25";
			this.textBoxB2C1Sel25.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel25.TabIndex = 21225;
			this.textBoxB2C1Sel25.Tag = "";
			this.textBoxB2C1Sel25.Text = "";
			this.labelB2C1Sel25.Location = new System.Drawing.Point(352, 22);
			this.labelB2C1Sel25.Name = "labelB2C1Sel25";
			this.labelB2C1Sel25.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel25.TabIndex = 0;
			this.labelB2C1Sel25.Text = "25";
			this.labelB2C1Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel17.Location = new System.Drawing.Point(256, 22);
			this.textBoxB2C1Sel17.Name = "textBoxB2C1Sel17";
			this.textBoxB2C1Sel17.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel17.TabIndex = 21217;
			this.textBoxB2C1Sel17.Tag = "";
			this.textBoxB2C1Sel17.Text = "";
			this.labelB2C1Sel17.Location = new System.Drawing.Point(240, 22);
			this.labelB2C1Sel17.Name = "labelB2C1Sel17";
			this.labelB2C1Sel17.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel17.TabIndex = 0;
			this.labelB2C1Sel17.Text = "17";
			this.labelB2C1Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel9.Location = new System.Drawing.Point(145, 22);
			this.textBoxB2C1Sel9.Name = "textBoxB2C1Sel9";
			this.textBoxB2C1Sel9.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel9.TabIndex = 21209;
			this.textBoxB2C1Sel9.Tag = "";
			this.textBoxB2C1Sel9.Text = "";
			this.labelB2C1Sel9.Location = new System.Drawing.Point(128, 22);
			this.labelB2C1Sel9.Name = "labelB2C1Sel9";
			this.labelB2C1Sel9.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel9.TabIndex = 0;
			this.labelB2C1Sel9.Text = "9";
			this.labelB2C1Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C1Sel1.Location = new System.Drawing.Point(33, 22);
			this.textBoxB2C1Sel1.Name = "textBoxB2C1Sel1";
			this.textBoxB2C1Sel1.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel1.TabIndex = 21201;
			this.textBoxB2C1Sel1.Tag = "";
			this.textBoxB2C1Sel1.Text = "";
			this.labelB2C1Sel1.Location = new System.Drawing.Point(16, 22);
			this.labelB2C1Sel1.Name = "labelB2C1Sel1";
			this.labelB2C1Sel1.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel1.TabIndex = 0;
			this.labelB2C1Sel1.Text = "1";
			this.labelB2C1Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.groupB2C1Control.Controls.AddRange(new System.Windows.Forms.Control[] {
															this.upDownB2C1Step,
															this.upDownB2C1Min,
															this.upDownB2C1Max,
															this.textBoxB2C1Label,
															this.labelB2C1Label,
															this.labelB2C1Step,
															this.labelB2C1Min,
															this.labelB2C1Max});
			this.groupB2C1Control.Location = new System.Drawing.Point(8, 7);
			this.groupB2C1Control.Name = "groupB2C1Control";
			this.groupB2C1Control.Size = new System.Drawing.Size(463, 54);
			this.groupB2C1Control.TabIndex = 0;
			this.groupB2C1Control.TabStop = false;
			this.groupB2C1Control.Text = "Control";
			this.upDownB2C1Step.DecimalPlaces = 1;
			this.upDownB2C1Step.Increment = new decimal(new int[] {
								   5,
								   0,
								   0,
								   65536});
			this.upDownB2C1Step.Location = new System.Drawing.Point(209, 24);
			this.upDownB2C1Step.Name = "upDownB2C1Step";
			this.upDownB2C1Step.Size = new System.Drawing.Size(48, 19);
			this.upDownB2C1Step.TabIndex = 21103;
			this.upDownB2C1Step.Tag = "";
			this.upDownB2C1Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.upDownB2C1Min.DecimalPlaces = 1;
			this.upDownB2C1Min.Increment = new decimal(new int[] {
								  5,
								  0,
								  0,
								  65536});
			this.upDownB2C1Min.Location = new System.Drawing.Point(122, 24);
			this.upDownB2C1Min.Maximum = new decimal(new int[] {
								   12,
								   0,
								   0,
								   0});
			this.upDownB2C1Min.Minimum = new decimal(new int[] {
								   605,
								   0,
								   0,
								   -2147418112});
			this.upDownB2C1Min.Name = "upDownB2C1Min";
			this.upDownB2C1Min.Size = new System.Drawing.Size(48, 19);
			this.upDownB2C1Min.TabIndex = 21102;
			this.upDownB2C1Min.Tag = "";
			this.upDownB2C1Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.upDownB2C1Max.DecimalPlaces = 1;
			this.upDownB2C1Max.Increment = new decimal(new int[] {
								  5,
								  0,
								  0,
								  65536});
			this.upDownB2C1Max.Location = new System.Drawing.Point(42, 24);
			this.upDownB2C1Max.Maximum = new decimal(new int[] {
								   12,
								   0,
								   0,
								   0});
			this.upDownB2C1Max.Minimum = new decimal(new int[] {
								   605,
								   0,
								   0,
								   -2147418112});
			this.upDownB2C1Max.Name = "upDownB2C1Max";
			this.upDownB2C1Max.Size = new System.Drawing.Size(48, 19);
			this.upDownB2C1Max.TabIndex = 21101;
			this.upDownB2C1Max.Tag = "";
			this.upDownB2C1Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxB2C1Label.Location = new System.Drawing.Point(307, 24);
			this.textBoxB2C1Label.Name = "textBoxB2C1Label";
			this.textBoxB2C1Label.Size = new System.Drawing.Size(150, 19);
			this.textBoxB2C1Label.TabIndex = 21104;
			this.textBoxB2C1Label.Tag = "";
			this.textBoxB2C1Label.Text = "";
			this.labelB2C1Label.Location = new System.Drawing.Point(269, 25);
			this.labelB2C1Label.Name = "labelB2C1Label";
			this.labelB2C1Label.Size = new System.Drawing.Size(32, 15);
			this.labelB2C1Label.TabIndex = 0;
			this.labelB2C1Label.Text = "Label";
			this.labelB2C1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelB2C1Step.Location = new System.Drawing.Point(171, 24);
			this.labelB2C1Step.Name = "labelB2C1Step";
			this.labelB2C1Step.Size = new System.Drawing.Size(32, 15);
			this.labelB2C1Step.TabIndex = 0;
			this.labelB2C1Step.Text = "Step";
			this.labelB2C1Step.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelB2C1Min.Location = new System.Drawing.Point(84, 24);
			this.labelB2C1Min.Name = "labelB2C1Min";
			this.labelB2C1Min.Size = new System.Drawing.Size(32, 15);
			this.labelB2C1Min.TabIndex = 0;
			this.labelB2C1Min.Text = "Min";
			this.labelB2C1Min.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelB2C1Max.Location = new System.Drawing.Point(4, 24);
			this.labelB2C1Max.Name = "labelB2C1Max";
			this.labelB2C1Max.Size = new System.Drawing.Size(32, 15);
			this.labelB2C1Max.TabIndex = 0;
			this.labelB2C1Max.Text = "Max";
			this.labelB2C1Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.tabPageB2C2.Controls.AddRange(new System.Windows.Forms.Control[] {
															   this.groupB2C2Selector,
															   this.groupB2C2Control});
			this.tabPageB2C2.Location = new System.Drawing.Point(4, 24);
			this.tabPageB2C2.Name = "tabPageB2C2";
			this.tabPageB2C2.Size = new System.Drawing.Size(478, 278);
			this.tabPageB2C2.TabIndex = 3;
			this.tabPageB2C2.Tag = "Control 2";
			this.tabPageB2C2.Text = "Control 2";
			this.tabPageB2C2.Visible = false;
			this.groupB2C2Selector.Controls.AddRange(new System.Windows.Forms.Control[] {
								 this.textBoxB2C2Sel32,
								 this.labelB2C2Sel32,
								 this.textBoxB2C2Sel24,
								 this.labelB2C2Sel24,
								 this.textBoxB2C2Sel16,
								 this.labelB2C2Sel16,
								 this.textBoxB2C2Sel8,
								 this.labelB2C2Sel8,
								 this.textBoxB2C2Sel31,
								 this.labelB2C2Sel31,
								 this.textBoxB2C2Sel23,
								 this.labelB2C2Sel23,
								 this.textBoxB2C2Sel15,
								 this.labelB2C2Sel15,
								 this.textBoxB2C2Sel7,
								 this.labelB2C2Sel7,
								 this.textBoxB2C2Sel30,
								 this.labelB2C2Sel30,
								 this.textBoxB2C2Sel22,
								 this.labelB2C2Sel22,
								 this.textBoxB2C2Sel14,
								 this.labelB2C2Sel14,
								 this.textBoxB2C2Sel6,
								 this.labelB2C2Sel6,
								 this.textBoxB2C2Sel29,
								 this.labelB2C2Sel29,
								 this.textBoxB2C2Sel21,
								 this.labelB2C2Sel21,
								 this.textBoxB2C2Sel13,
								 this.labelB2C2Sel13,
								 this.textBoxB2C2Sel5,
								 this.labelB2C2Sel,
								 this.textBoxB2C2Sel28,
								 this.labelB2C2Sel28,
								 this.textBoxB2C2Sel20,
								 this.labelB2C2Sel20,
								 this.textBoxB2C2Sel12,
								 this.labelB2C2Sel12,
								 this.textBoxB2C2Sel4,
								 this.labelB2C2Sel4,
								 this.textBoxB2C2Sel27,
								 this.labelB2C2Sel27,
								 this.textBoxB2C2Sel19,
								 this.labelB2C2Sel19,
								 this.textBoxB2C2Sel11,
								 this.labelB2C2Sel11,
								 this.textBoxB2C2Sel3,
								 this.labelB2C2Sel3,
								 this.textBoxB2C2Sel26,
								 this.labelB2C2Sel26,
								 this.textBoxB2C2Sel18,
								 this.labelB2C2Sel18,
								 this.textBoxB2C2Sel10,
								 this.labelB2C2Sel10,
								 this.textBoxB2C2Sel2,
								 this.labelB2C2Sel2,
								 this.textBoxB2C2Sel25,
								 this.labelB2C2Sel25,
								 this.textBoxB2C2Sel17,
								 this.labelB2C2Sel17,
								 this.textBoxB2C2Sel9,
								 this.labelB2C2Sel9,
								 this.textBoxB2C2Sel1,
								 this.labelB2C2Sel1});
			this.groupB2C2Selector.Enabled = false;
			this.groupB2C2Selector.Location = new System.Drawing.Point(8, 70);
			this.groupB2C2Selector.Name = "groupB2C2Selector";
			this.groupB2C2Selector.Size = new System.Drawing.Size(463, 205);
			this.groupB2C2Selector.TabIndex = 0;
			this.groupB2C2Selector.TabStop = false;
			this.groupB2C2Selector.Text = "Bank Selector";
			this.textBoxB2C2Sel32.Location = new System.Drawing.Point(368, 177);
			this.textBoxB2C2Sel32.Name = "textBoxB2C2Sel32";
			this.textBoxB2C2Sel32.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel32.TabIndex = 22232;
			this.textBoxB2C2Sel32.Tag = "";
			this.textBoxB2C2Sel32.Text = "";
			this.labelB2C2Sel32.Location = new System.Drawing.Point(352, 177);
			this.labelB2C2Sel32.Name = "labelB2C2Sel32";
			this.labelB2C2Sel32.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel32.TabIndex = 0;
			this.labelB2C2Sel32.Text = "32";
			this.labelB2C2Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel24.Location = new System.Drawing.Point(256, 177);
			this.textBoxB2C2Sel24.Name = "textBoxB2C2Sel24";
			this.textBoxB2C2Sel24.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel24.TabIndex = 22224;
			this.textBoxB2C2Sel24.Tag = "";
			this.textBoxB2C2Sel24.Text = "";
			this.labelB2C2Sel24.Location = new System.Drawing.Point(240, 177);
			this.labelB2C2Sel24.Name = "labelB2C2Sel24";
			this.labelB2C2Sel24.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel24.TabIndex = 0;
			this.labelB2C2Sel24.Text = "24";
			this.labelB2C2Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel16.Location = new System.Drawing.Point(145, 177);
			this.textBoxB2C2Sel16.Name = "textBoxB2C2Sel16";
			this.textBoxB2C2Sel16.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel16.TabIndex = 22216;
			this.textBoxB2C2Sel16.Tag = "";
			this.textBoxB2C2Sel16.Text = "";
			this.labelB2C2Sel16.Location = new System.Drawing.Point(128, 177);
			this.labelB2C2Sel16.Name = "labelB2C2Sel16";
			this.labelB2C2Sel16.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel16.TabIndex = 0;
			this.labelB2C2Sel16.Text = "16";
			this.labelB2C2Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel8.Location = new System.Drawing.Point(33, 177);
			this.textBoxB2C2Sel8.Name = "textBoxB2C2Sel8";
			this.textBoxB2C2Sel8.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel8.TabIndex = 22208;
			this.textBoxB2C2Sel8.Tag = "";
			this.textBoxB2C2Sel8.Text = "";
			this.labelB2C2Sel8.Location = new System.Drawing.Point(16, 177);
			this.labelB2C2Sel8.Name = "labelB2C2Sel8";
			this.labelB2C2Sel8.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel8.TabIndex = 0;
			this.labelB2C2Sel8.Text = "8";
			this.labelB2C2Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel31.Location = new System.Drawing.Point(368, 155);
			this.textBoxB2C2Sel31.Name = "textBoxB2C2Sel31";
			this.textBoxB2C2Sel31.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel31.TabIndex = 22231;
			this.textBoxB2C2Sel31.Tag = "";
			this.textBoxB2C2Sel31.Text = "";
			this.labelB2C2Sel31.Location = new System.Drawing.Point(352, 155);
			this.labelB2C2Sel31.Name = "labelB2C2Sel31";
			this.labelB2C2Sel31.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel31.TabIndex = 0;
			this.labelB2C2Sel31.Text = "31";
			this.labelB2C2Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel23.Location = new System.Drawing.Point(256, 155);
			this.textBoxB2C2Sel23.Name = "textBoxB2C2Sel23";
			this.textBoxB2C2Sel23.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel23.TabIndex = 22223;
			this.textBoxB2C2Sel23.Tag = "";
			this.textBoxB2C2Sel23.Text = "";
			this.labelB2C2Sel23.Location = new System.Drawing.Point(240, 155);
			this.labelB2C2Sel23.Name = "labelB2C2Sel23";
			this.labelB2C2Sel23.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel23.TabIndex = 0;
			this.labelB2C2Sel23.Text = "23";
			this.labelB2C2Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel15.Location = new System.Drawing.Point(145, 155);
			this.textBoxB2C2Sel15.Name = "textBoxB2C2Sel15";
			this.textBoxB2C2Sel15.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel15.TabIndex = 22215;
			this.textBoxB2C2Sel15.Tag = "";
			this.textBoxB2C2Sel15.Text = "";
			this.labelB2C2Sel15.Location = new System.Drawing.Point(128, 155);
			this.labelB2C2Sel15.Name = "labelB2C2Sel15";
			this.labelB2C2Sel15.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel15.TabIndex = 0;
			this.labelB2C2Sel15.Text = "15";
			this.labelB2C2Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel7.Location = new System.Drawing.Point(33, 155);
			this.textBoxB2C2Sel7.Name = "textBoxB2C2Sel7";
			this.textBoxB2C2Sel7.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel7.TabIndex = 22207;
			this.textBoxB2C2Sel7.Tag = "";
			this.textBoxB2C2Sel7.Text = "";
			this.labelB2C2Sel7.Location = new System.Drawing.Point(16, 155);
			this.labelB2C2Sel7.Name = "labelB2C2Sel7";
			this.labelB2C2Sel7.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel7.TabIndex = 0;
			this.labelB2C2Sel7.Text = "7";
			this.labelB2C2Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel30.Location = new System.Drawing.Point(368, 133);
			this.textBoxB2C2Sel30.Name = "textBoxB2C2Sel30";
			this.textBoxB2C2Sel30.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel30.TabIndex = 22230;
			this.textBoxB2C2Sel30.Tag = "";
			this.textBoxB2C2Sel30.Text = "";
			this.labelB2C2Sel30.Location = new System.Drawing.Point(352, 133);
			this.labelB2C2Sel30.Name = "labelB2C2Sel30";
			this.labelB2C2Sel30.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel30.TabIndex = 0;
			this.labelB2C2Sel30.Text = "30";
			this.labelB2C2Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel22.Location = new System.Drawing.Point(256, 133);
			this.textBoxB2C2Sel22.Name = "textBoxB2C2Sel22";
			this.textBoxB2C2Sel22.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel22.TabIndex = 22222;
			this.textBoxB2C2Sel22.Tag = "";
			this.textBoxB2C2Sel22.Text = "";
			this.labelB2C2Sel22.Location = new System.Drawing.Point(240, 133);
			this.labelB2C2Sel22.Name = "labelB2C2Sel22";
			this.labelB2C2Sel22.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel22.TabIndex = 0;
			this.labelB2C2Sel22.Text = "22";
			this.labelB2C2Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel14.Location = new System.Drawing.Point(145, 133);
			this.textBoxB2C2Sel14.Name = "textBoxB2C2Sel14";
			this.textBoxB2C2Sel14.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel14.TabIndex = 22214;
			this.textBoxB2C2Sel14.Tag = "";
			this.textBoxB2C2Sel14.Text = "";
			this.labelB2C2Sel14.Location = new System.Drawing.Point(128, 133);
			this.labelB2C2Sel14.Name = "labelB2C2Sel14";
			this.labelB2C2Sel14.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel14.TabIndex = 0;
			this.labelB2C2Sel14.Text = "14";
			this.labelB2C2Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel6.Location = new System.Drawing.Point(33, 133);
			this.textBoxB2C2Sel6.Name = "textBoxB2C2Sel6";
			this.textBoxB2C2Sel6.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel6.TabIndex = 22206;
			this.textBoxB2C2Sel6.Tag = "";
			this.textBoxB2C2Sel6.Text = "";
			this.labelB2C2Sel6.Location = new System.Drawing.Point(16, 133);
			this.labelB2C2Sel6.Name = "labelB2C2Sel6";
			this.labelB2C2Sel6.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel6.TabIndex = 0;
			this.labelB2C2Sel6.Text = "6";
			this.labelB2C2Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel29.Location = new System.Drawing.Point(368, 111);
			this.textBoxB2C2Sel29.Name = "textBoxB2C2Sel29";
			this.textBoxB2C2Sel29.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel29.TabIndex = 22229;
			this.textBoxB2C2Sel29.Tag = "";
			this.textBoxB2C2Sel29.Text = "";
			this.labelB2C2Sel29.Location = new System.Drawing.Point(352, 111);
			this.labelB2C2Sel29.Name = "labelB2C2Sel29";
			this.labelB2C2Sel29.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel29.TabIndex = 0;
			this.labelB2C2Sel29.Text = "29";
			this.labelB2C2Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel21.Location = new System.Drawing.Point(256, 111);
			this.textBoxB2C2Sel21.Name = "textBoxB2C2Sel21";
			this.textBoxB2C2Sel21.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel21.TabIndex = 22221;
			this.textBoxB2C2Sel21.Tag = "";
			this.textBoxB2C2Sel21.Text = "";
			this.labelB2C2Sel21.Location = new System.Drawing.Point(240, 111);
			this.labelB2C2Sel21.Name = "labelB2C2Sel21";
			this.labelB2C2Sel21.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel21.TabIndex = 0;
			this.labelB2C2Sel21.Text = "21";
			this.labelB2C2Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel13.Location = new System.Drawing.Point(145, 111);
			this.textBoxB2C2Sel13.Name = "textBoxB2C2Sel13";
			this.textBoxB2C2Sel13.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel13.TabIndex = 22213;
			this.textBoxB2C2Sel13.Tag = "";
			this.textBoxB2C2Sel13.Text = "";
			this.labelB2C2Sel13.Location = new System.Drawing.Point(128, 111);
			this.labelB2C2Sel13.Name = "labelB2C2Sel13";
			this.labelB2C2Sel13.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel13.TabIndex = 0;
			this.labelB2C2Sel13.Text = "13";
			this.labelB2C2Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel5.Location = new System.Drawing.Point(33, 111);
			this.textBoxB2C2Sel5.Name = "textBoxB2C2Sel5";
			this.textBoxB2C2Sel5.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel5.TabIndex = 22205;
			this.textBoxB2C2Sel5.Tag = "";
			this.textBoxB2C2Sel5.Text = "";
			this.labelB2C2Sel.Location = new System.Drawing.Point(16, 111);
			this.labelB2C2Sel.Name = "labelB2C2Sel";
			this.labelB2C2Sel.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel.TabIndex = 0;
			this.labelB2C2Sel.Text = "5";
			this.labelB2C2Sel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel28.Location = new System.Drawing.Point(368, 89);
			this.textBoxB2C2Sel28.Name = "textBoxB2C2Sel28";
			this.textBoxB2C2Sel28.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel28.TabIndex = 22228;
			this.textBoxB2C2Sel28.Tag = "";
			this.textBoxB2C2Sel28.Text = "";
			this.labelB2C2Sel28.Location = new System.Drawing.Point(352, 89);
			this.labelB2C2Sel28.Name = "labelB2C2Sel28";
			this.labelB2C2Sel28.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel28.TabIndex = 0;
			this.labelB2C2Sel28.Text = "28";
			this.labelB2C2Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel20.Location = new System.Drawing.Point(256, 89);
			this.textBoxB2C2Sel20.Name = "textBoxB2C2Sel20";
			this.textBoxB2C2Sel20.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel20.TabIndex = 22220;
			this.textBoxB2C2Sel20.Tag = "";
			this.textBoxB2C2Sel20.Text = "";
			this.labelB2C2Sel20.Location = new System.Drawing.Point(240, 89);
			this.labelB2C2Sel20.Name = "labelB2C2Sel20";
			this.labelB2C2Sel20.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel20.TabIndex = 0;
			this.labelB2C2Sel20.Text = "20";
			this.labelB2C2Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel12.Location = new System.Drawing.Point(145, 89);
			this.textBoxB2C2Sel12.Name = "textBoxB2C2Sel12";
			this.textBoxB2C2Sel12.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel12.TabIndex = 22212;
			this.textBoxB2C2Sel12.Tag = "";
			this.textBoxB2C2Sel12.Text = "";
			this.labelB2C2Sel12.Location = new System.Drawing.Point(128, 89);
			this.labelB2C2Sel12.Name = "labelB2C2Sel12";
			this.labelB2C2Sel12.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel12.TabIndex = 0;
			this.labelB2C2Sel12.Text = "12";
			this.labelB2C2Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel4.Location = new System.Drawing.Point(33, 89);
			this.textBoxB2C2Sel4.Name = "textBoxB2C2Sel4";
			this.textBoxB2C2Sel4.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel4.TabIndex = 22204;
			this.textBoxB2C2Sel4.Tag = "";
			this.textBoxB2C2Sel4.Text = "";
			this.labelB2C2Sel4.Location = new System.Drawing.Point(16, 89);
			this.labelB2C2Sel4.Name = "labelB2C2Sel4";
			this.labelB2C2Sel4.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel4.TabIndex = 0;
			this.labelB2C2Sel4.Text = "4";
			this.labelB2C2Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel27.Location = new System.Drawing.Point(368, 66);
			this.textBoxB2C2Sel27.Name = "textBoxB2C2Sel27";
			this.textBoxB2C2Sel27.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel27.TabIndex = 22227;
			this.textBoxB2C2Sel27.Tag = "";
			this.textBoxB2C2Sel27.Text = "";
			this.labelB2C2Sel27.Location = new System.Drawing.Point(352, 66);
			this.labelB2C2Sel27.Name = "labelB2C2Sel27";
			this.labelB2C2Sel27.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel27.TabIndex = 0;
			this.labelB2C2Sel27.Text = "27";
			this.labelB2C2Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel19.Location = new System.Drawing.Point(256, 66);
			this.textBoxB2C2Sel19.Name = "textBoxB2C2Sel19";
			this.textBoxB2C2Sel19.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel19.TabIndex = 22219;
			this.textBoxB2C2Sel19.Tag = "";
			this.textBoxB2C2Sel19.Text = "";
			this.labelB2C2Sel19.Location = new System.Drawing.Point(240, 66);
			this.labelB2C2Sel19.Name = "labelB2C2Sel19";
			this.labelB2C2Sel19.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel19.TabIndex = 0;
			this.labelB2C2Sel19.Text = "19";
			this.labelB2C2Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel11.Location = new System.Drawing.Point(145, 66);
			this.textBoxB2C2Sel11.Name = "textBoxB2C2Sel11";
			this.textBoxB2C2Sel11.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel11.TabIndex = 22211;
			this.textBoxB2C2Sel11.Tag = "";
			this.textBoxB2C2Sel11.Text = "";
			this.labelB2C2Sel11.Location = new System.Drawing.Point(128, 66);
			this.labelB2C2Sel11.Name = "labelB2C2Sel11";
			this.labelB2C2Sel11.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel11.TabIndex = 0;
			this.labelB2C2Sel11.Text = "11";
			this.labelB2C2Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel3.Location = new System.Drawing.Point(33, 66);
			this.textBoxB2C2Sel3.Name = "textBoxB2C2Sel3";
			this.textBoxB2C2Sel3.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel3.TabIndex = 22203;
			this.textBoxB2C2Sel3.Tag = "";
			this.textBoxB2C2Sel3.Text = "";
			this.labelB2C2Sel3.Location = new System.Drawing.Point(16, 66);
			this.labelB2C2Sel3.Name = "labelB2C2Sel3";
			this.labelB2C2Sel3.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel3.TabIndex = 0;
			this.labelB2C2Sel3.Text = "3";
			this.labelB2C2Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel26.Location = new System.Drawing.Point(368, 44);
			this.textBoxB2C2Sel26.Name = "textBoxB2C2Sel26";
			this.textBoxB2C2Sel26.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel26.TabIndex = 22226;
			this.textBoxB2C2Sel26.Tag = "";
			this.textBoxB2C2Sel26.Text = "";
			this.labelB2C2Sel26.Location = new System.Drawing.Point(352, 44);
			this.labelB2C2Sel26.Name = "labelB2C2Sel26";
			this.labelB2C2Sel26.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel26.TabIndex = 0;
			this.labelB2C2Sel26.Text = "26";
			this.labelB2C2Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel18.Location = new System.Drawing.Point(256, 44);
			this.textBoxB2C2Sel18.Name = "textBoxB2C2Sel18";
			this.textBoxB2C2Sel18.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel18.TabIndex = 22218;
			this.textBoxB2C2Sel18.Tag = "";
			this.textBoxB2C2Sel18.Text = "";
			this.labelB2C2Sel18.Location = new System.Drawing.Point(240, 44);
			this.labelB2C2Sel18.Name = "labelB2C2Sel18";
			this.labelB2C2Sel18.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel18.TabIndex = 0;
			this.labelB2C2Sel18.Text = "18";
			this.labelB2C2Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel10.Location = new System.Drawing.Point(145, 44);
			this.textBoxB2C2Sel10.Name = "textBoxB2C2Sel10";
			this.textBoxB2C2Sel10.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel10.TabIndex = 22210;
			this.textBoxB2C2Sel10.Tag = "";
			this.textBoxB2C2Sel10.Text = "";
			this.labelB2C2Sel10.Location = new System.Drawing.Point(128, 44);
			this.labelB2C2Sel10.Name = "labelB2C2Sel10";
			this.labelB2C2Sel10.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel10.TabIndex = 0;
			this.labelB2C2Sel10.Text = "10";
			this.labelB2C2Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel2.Location = new System.Drawing.Point(33, 44);
			this.textBoxB2C2Sel2.Name = "textBoxB2C2Sel2";
			this.textBoxB2C2Sel2.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel2.TabIndex = 22202;
			this.textBoxB2C2Sel2.Tag = "";
			this.textBoxB2C2Sel2.Text = "";
			this.labelB2C2Sel2.Location = new System.Drawing.Point(16, 44);
			this.labelB2C2Sel2.Name = "labelB2C2Sel2";
			this.labelB2C2Sel2.Size = new System.Drawing.Size(16, 19);
			this.labelB2C2Sel2.TabIndex = 0;
			this.labelB2C2Sel2.Text = "2";
			this.labelB2C2Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel25.Location = new System.Drawing.Point(368, 22);
			this.textBoxB2C2Sel25.Name = "textBoxB2C2Sel25";
			this.textBoxB2C2Sel25.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel25.TabIndex = 22225;
			this.textBoxB2C2Sel25.Tag = "";
			this.textBoxB2C2Sel25.Text = "";
			this.labelB2C2Sel25.Location = new System.Drawing.Point(352, 22);
			this.labelB2C2Sel25.Name = "labelB2C2Sel25";
			this.labelB2C2Sel25.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel25.TabIndex = 0;
			this.labelB2C2Sel25.Text = "25";
			this.labelB2C2Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel17.Location = new System.Drawing.Point(256, 22);
			this.textBoxB2C2Sel17.Name = "textBoxB2C2Sel17";
			this.textBoxB2C2Sel17.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel17.TabIndex = 22217;
			this.textBoxB2C2Sel17.Tag = "";
			this.textBoxB2C2Sel17.Text = "";
			this.labelB2C2Sel17.Location = new System.Drawing.Point(240, 22);
			this.labelB2C2Sel17.Name = "labelB2C2Sel17";
			this.labelB2C2Sel17.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel17.TabIndex = 0;
			this.labelB2C2Sel17.Text = "17";
			this.labelB2C2Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBoxB2C2Sel9.Location = new System.Drawing.Point(145, 22);
			this.textBoxB2C2Sel9.Name = "textBoxB2C2Sel9";
			this.textBoxB2C2Sel9.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C2Sel9.TabIndex = 22209;
			this.textBoxB2C2Sel9.Tag = "";
			this.textBoxB2C2Sel9.Text = "";
			this.labelB2C2Sel9.Location = new System.Drawing.Point(128, 22);
			this.labelB2C2Sel9.Name = "labelB2C2Sel9";
			this.labelB2C2Sel9.Size = new System.Drawing.Size(24, 19);
			this.labelB2C2Sel9.TabIndex = 0;
			this.labelB2C2Sel9.Text = "9";
			this.labelB2C2Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		}
	}
}
