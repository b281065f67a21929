using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Program Property 設定
	/// </summary>
	public partial class DuploPropertyForm : System.Windows.Forms.Form
	{
		//-------------------------------------------------------------
		// コンポーネントの初期化
		//-------------------------------------------------------------

		private void InitializeComponentPart9()
		{
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel13.TabIndex = 44213;
			this.textBoxB4C4Sel13.Tag = "";
			this.textBoxB4C4Sel13.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel13.Location = new System.Drawing.Point(128, 111);
			this.labelB4C4Sel13.Name = "labelB4C4Sel13";
			this.labelB4C4Sel13.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel13.TabIndex = 0;
			this.labelB4C4Sel13.Text = "13";
			this.labelB4C4Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel5.Location = new System.Drawing.Point(33, 111);
			this.textBoxB4C4Sel5.Name = "textBoxB4C4Sel5";
			this.textBoxB4C4Sel5.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel5.TabIndex = 44205;
			this.textBoxB4C4Sel5.Tag = "";
			this.textBoxB4C4Sel5.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel5.Location = new System.Drawing.Point(16, 111);
			this.labelB4C4Sel5.Name = "labelB4C4Sel5";
			this.labelB4C4Sel5.Size = new System.Drawing.Size(16, 19);
			this.labelB4C4Sel5.TabIndex = 0;
			this.labelB4C4Sel5.Text = "5";
			this.labelB4C4Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel28.Location = new System.Drawing.Point(368, 89);
			this.textBoxB4C4Sel28.Name = "textBoxB4C4Sel28";
			this.textBoxB4C4Sel28.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel28.TabIndex = 44228;
			this.textBoxB4C4Sel28.Tag = "";
			this.textBoxB4C4Sel28.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel28.Location = new System.Drawing.Point(352, 89);
			this.labelB4C4Sel28.Name = "labelB4C4Sel28";
			this.labelB4C4Sel28.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel28.TabIndex = 0;
			this.labelB4C4Sel28.Text = "28";
			this.labelB4C4Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel20.Location = new System.Drawing.Point(256, 89);
			this.textBoxB4C4Sel20.Name = "textBoxB4C4Sel20";
			this.textBoxB4C4Sel20.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel20.TabIndex = 44220;
			this.textBoxB4C4Sel20.Tag = "";
			this.textBoxB4C4Sel20.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel20.Location = new System.Drawing.Point(240, 89);
			this.labelB4C4Sel20.Name = "labelB4C4Sel20";
			this.labelB4C4Sel20.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel20.TabIndex = 0;
			this.labelB4C4Sel20.Text = "20";
			this.labelB4C4Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel12.Location = new System.Drawing.Point(145, 89);
			this.textBoxB4C4Sel12.Name = "textBoxB4C4Sel12";
			this.textBoxB4C4Sel12.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel12.TabIndex = 44212;
			this.textBoxB4C4Sel12.Tag = "";
			this.textBoxB4C4Sel12.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel12.Location = new System.Drawing.Point(128, 89);
			this.labelB4C4Sel12.Name = "labelB4C4Sel12";
			this.labelB4C4Sel12.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel12.TabIndex = 0;
			this.labelB4C4Sel12.Text = "12";
			this.labelB4C4Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel4.Location = new System.Drawing.Point(33, 89);
			this.textBoxB4C4Sel4.Name = "textBoxB4C4Sel4";
			this.textBoxB4C4Sel4.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel4.TabIndex = 44204;
			this.textBoxB4C4Sel4.Tag = "";
			this.textBoxB4C4Sel4.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel4.Location = new System.Drawing.Point(16, 89);
			this.labelB4C4Sel4.Name = "labelB4C4Sel4";
			this.labelB4C4Sel4.Size = new System.Drawing.Size(16, 19);
			this.labelB4C4Sel4.TabIndex = 0;
			this.labelB4C4Sel4.Text = "4";
			this.labelB4C4Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel27.Location = new System.Drawing.Point(368, 66);
			this.textBoxB4C4Sel27.Name = "textBoxB4C4Sel27";
			this.textBoxB4C4Sel27.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel27.TabIndex = 44227;
			this.textBoxB4C4Sel27.Tag = "";
			this.textBoxB4C4Sel27.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel27.Location = new System.Drawing.Point(352, 66);
			this.labelB4C4Sel27.Name = "labelB4C4Sel27";
			this.labelB4C4Sel27.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel27.TabIndex = 0;
			this.labelB4C4Sel27.Text = "27";
			this.labelB4C4Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel19.Location = new System.Drawing.Point(256, 66);
			this.textBoxB4C4Sel19.Name = "textBoxB4C4Sel19";
			this.textBoxB4C4Sel19.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel19.TabIndex = 44219;
			this.textBoxB4C4Sel19.Tag = "";
			this.textBoxB4C4Sel19.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel19.Location = new System.Drawing.Point(240, 66);
			this.labelB4C4Sel19.Name = "labelB4C4Sel19";
			this.labelB4C4Sel19.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel19.TabIndex = 0;
			this.labelB4C4Sel19.Text = "19";
			this.labelB4C4Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel11.Location = new System.Drawing.Point(145, 66);
			this.textBoxB4C4Sel11.Name = "textBoxB4C4Sel11";
			this.textBoxB4C4Sel11.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel11.TabIndex = 44211;
			this.textBoxB4C4Sel11.Tag = "";
			this.textBoxB4C4Sel11.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel11.Location = new System.Drawing.Point(128, 66);
			this.labelB4C4Sel11.Name = "labelB4C4Sel11";
			this.labelB4C4Sel11.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel11.TabIndex = 0;
			this.labelB4C4Sel11.Text = "11";
			this.labelB4C4Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel3.Location = new System.Drawing.Point(33, 66);
			this.textBoxB4C4Sel3.Name = "textBoxB4C4Sel3";
			this.textBoxB4C4Sel3.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel3.TabIndex = 44203;
			this.textBoxB4C4Sel3.Tag = "";
			this.textBoxB4C4Sel3.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel3.Location = new System.Drawing.Point(16, 66);
			this.labelB4C4Sel3.Name = "labelB4C4Sel3";
			this.labelB4C4Sel3.Size = new System.Drawing.Size(16, 19);
			this.labelB4C4Sel3.TabIndex = 0;
			this.labelB4C4Sel3.Text = "3";
			this.labelB4C4Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel26.Location = new System.Drawing.Point(368, 44);
			this.textBoxB4C4Sel26.Name = "textBoxB4C4Sel26";
			this.textBoxB4C4Sel26.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel26.TabIndex = 44226;
			this.textBoxB4C4Sel26.Tag = "";
			this.textBoxB4C4Sel26.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel26.Location = new System.Drawing.Point(352, 44);
			this.labelB4C4Sel26.Name = "labelB4C4Sel26";
			this.labelB4C4Sel26.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel26.TabIndex = 0;
			this.labelB4C4Sel26.Text = "26";
			this.labelB4C4Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel18.Location = new System.Drawing.Point(256, 44);
			this.textBoxB4C4Sel18.Name = "textBoxB4C4Sel18";
			this.textBoxB4C4Sel18.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel18.TabIndex = 44218;
			this.textBoxB4C4Sel18.Tag = "";
			this.textBoxB4C4Sel18.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel18.Location = new System.Drawing.Point(240, 44);
			this.labelB4C4Sel18.Name = "labelB4C4Sel18";
			this.labelB4C4Sel18.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel18.TabIndex = 0;
			this.labelB4C4Sel18.Text = "18";
			this.labelB4C4Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel10.Location = new System.Drawing.Point(145, 44);
			this.textBoxB4C4Sel10.Name = "textBoxB4C4Sel10";
			this.textBoxB4C4Sel10.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel10.TabIndex = 44210;
			this.textBoxB4C4Sel10.Tag = "";
			this.textBoxB4C4Sel10.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel10.Location = new System.Drawing.Point(128, 44);
			this.labelB4C4Sel10.Name = "labelB4C4Sel10";
			this.labelB4C4Sel10.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel10.TabIndex = 0;
			this.labelB4C4Sel10.Text = "10";
			this.labelB4C4Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel2.Location = new System.Drawing.Point(33, 44);
			this.textBoxB4C4Sel2.Name = "textBoxB4C4Sel2";
			this.textBoxB4C4Sel2.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel2.TabIndex = 44202;
			this.textBoxB4C4Sel2.Tag = "";
			this.textBoxB4C4Sel2.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel2.Location = new System.Drawing.Point(16, 44);
			this.labelB4C4Sel2.Name = "labelB4C4Sel2";
			this.labelB4C4Sel2.Size = new System.Drawing.Size(16, 19);
			this.labelB4C4Sel2.TabIndex = 0;
			this.labelB4C4Sel2.Text = "2";
			this.labelB4C4Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel25.Location = new System.Drawing.Point(368, 22);
			this.textBoxB4C4Sel25.Name = "textBoxB4C4Sel25";
			this.textBoxB4C4Sel25.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel25.TabIndex = 44225;
			this.textBoxB4C4Sel25.Tag = "";
			this.textBoxB4C4Sel25.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel25.Location = new System.Drawing.Point(352, 22);
			this.labelB4C4Sel25.Name = "labelB4C4Sel25";
			this.labelB4C4Sel25.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel25.TabIndex = 0;
			this.labelB4C4Sel25.Text = "25";
			this.labelB4C4Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel17.Location = new System.Drawing.Point(256, 22);
			this.textBoxB4C4Sel17.Name = "textBoxB4C4Sel17";
			this.textBoxB4C4Sel17.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel17.TabIndex = 44217;
			this.textBoxB4C4Sel17.Tag = "";
			this.textBoxB4C4Sel17.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel17.Location = new System.Drawing.Point(240, 22);
			this.labelB4C4Sel17.Name = "labelB4C4Sel17";
			this.labelB4C4Sel17.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel17.TabIndex = 0;
			this.labelB4C4Sel17.Text = "17";
			this.labelB4C4Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel9.Location = new System.Drawing.Point(145, 22);
			this.textBoxB4C4Sel9.Name = "textBoxB4C4Sel9";
			this.textBoxB4C4Sel9.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel9.TabIndex = 44209;
			this.textBoxB4C4Sel9.Tag = "";
			this.textBoxB4C4Sel9.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel9.Location = new System.Drawing.Point(128, 22);
			this.labelB4C4Sel9.Name = "labelB4C4Sel9";
			this.labelB4C4Sel9.Size = new System.Drawing.Size(24, 19);
			this.labelB4C4Sel9.TabIndex = 0;
			this.labelB4C4Sel9.Text = "9";
			this.labelB4C4Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB4C4Sel1.Location = new System.Drawing.Point(33, 22);
			this.textBoxB4C4Sel1.Name = "textBoxB4C4Sel1";
			this.textBoxB4C4Sel1.Size = new System.Drawing.Size(72, 19);
			this.textBoxB4C4Sel1.TabIndex = 44201;
			this.textBoxB4C4Sel1.Tag = "";
			this.textBoxB4C4Sel1.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Sel1.Location = new System.Drawing.Point(16, 22);
			this.labelB4C4Sel1.Name = "labelB4C4Sel1";
			this.labelB4C4Sel1.Size = new System.Drawing.Size(16, 19);
			this.labelB4C4Sel1.TabIndex = 0;
			this.labelB4C4Sel1.Text = "1";
			this.labelB4C4Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.groupB4C4Control.Controls.Add(this.upDownB4C4Step);
			this.groupB4C4Control.Controls.Add(this.upDownB4C4Min);
			this.groupB4C4Control.Controls.Add(this.upDownB4C4Max);
			this.groupB4C4Control.Controls.Add(this.textBoxB4C4Label);
			this.groupB4C4Control.Controls.Add(this.labelB4C4Label);
			this.groupB4C4Control.Controls.Add(this.labelB4C4Step);
			this.groupB4C4Control.Controls.Add(this.labelB4C4Min);
			this.groupB4C4Control.Controls.Add(this.labelB4C4Max);
			this.groupB4C4Control.Location = new System.Drawing.Point(8, 7);
			this.groupB4C4Control.Name = "groupB4C4Control";
			this.groupB4C4Control.Size = new System.Drawing.Size(463, 54);
			this.groupB4C4Control.TabIndex = 0;
			this.groupB4C4Control.TabStop = false;
			this.groupB4C4Control.Text = "Control";
			//--------------------------------------------------------------------
			this.upDownB4C4Step.DecimalPlaces = 1;
			this.upDownB4C4Step.Increment = new System.Decimal(new int[] {
																			 5,
																			 0,
																			 0,
																			 65536});
			this.upDownB4C4Step.Location = new System.Drawing.Point(209, 24);
			this.upDownB4C4Step.Name = "upDownB4C4Step";
			this.upDownB4C4Step.Size = new System.Drawing.Size(48, 19);
			this.upDownB4C4Step.TabIndex = 44103;
			this.upDownB4C4Step.Tag = "";
			this.upDownB4C4Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//--------------------------------------------------------------------
			this.upDownB4C4Min.DecimalPlaces = 1;
			this.upDownB4C4Min.Increment = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			65536});
			this.upDownB4C4Min.Location = new System.Drawing.Point(122, 24);
			this.upDownB4C4Min.Maximum = new System.Decimal(new int[] {
																		  12,
																		  0,
																		  0,
																		  0});
			this.upDownB4C4Min.Minimum = new System.Decimal(new int[] {
																		  605,
																		  0,
																		  0,
																		  -2147418112});
			this.upDownB4C4Min.Name = "upDownB4C4Min";
			this.upDownB4C4Min.Size = new System.Drawing.Size(48, 19);
			this.upDownB4C4Min.TabIndex = 44102;
			this.upDownB4C4Min.Tag = "";
			this.upDownB4C4Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//--------------------------------------------------------------------
			this.upDownB4C4Max.DecimalPlaces = 1;
			this.upDownB4C4Max.Increment = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			65536});
			this.upDownB4C4Max.Location = new System.Drawing.Point(42, 24);
			this.upDownB4C4Max.Maximum = new System.Decimal(new int[] {
																		  12,
																		  0,
																		  0,
																		  0});
			this.upDownB4C4Max.Minimum = new System.Decimal(new int[] {
																		  605,
																		  0,
																		  0,
																		  -2147418112});
			this.upDownB4C4Max.Name = "upDownB4C4Max";
			this.upDownB4C4Max.Size = new System.Drawing.Size(48, 19);
			this.upDownB4C4Max.TabIndex = 44101;
			this.upDownB4C4Max.Tag = "";
			this.upDownB4C4Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//--------------------------------------------------------------------
			this.textBoxB4C4Label.Location = new System.Drawing.Point(307, 24);
			this.textBoxB4C4Label.Name = "textBoxB4C4Label";
			this.textBoxB4C4Label.Size = new System.Drawing.Size(150, 19);
			this.textBoxB4C4Label.TabIndex = 44104;
			this.textBoxB4C4Label.Tag = "";
			this.textBoxB4C4Label.Text = "";
			//--------------------------------------------------------------------
			this.labelB4C4Label.Location = new System.Drawing.Point(269, 25);
			this.labelB4C4Label.Name = "labelB4C4Label";
			this.labelB4C4Label.Size = new System.Drawing.Size(32, 15);
			this.labelB4C4Label.TabIndex = 0;
			this.labelB4C4Label.Text = "Label";
			this.labelB4C4Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//--------------------------------------------------------------------
			this.labelB4C4Step.Location = new System.Drawing.Point(171, 24);
			this.labelB4C4Step.Name = "labelB4C4Step";
			this.labelB4C4Step.Size = new System.Drawing.Size(32, 15);
			this.labelB4C4Step.TabIndex = 0;
			this.labelB4C4Step.Text = "Step";
			this.labelB4C4Step.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//--------------------------------------------------------------------
			this.labelB4C4Min.Location = new System.Drawing.Point(84, 24);
			this.labelB4C4Min.Name = "labelB4C4Min";
			this.labelB4C4Min.Size = new System.Drawing.Size(32, 15);
			this.labelB4C4Min.TabIndex = 0;
			this.labelB4C4Min.Text = "Min";
			this.labelB4C4Min.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//--------------------------------------------------------------------
			this.labelB4C4Max.Location = new System.Drawing.Point(4, 24);
			this.labelB4C4Max.Name = "labelB4C4Max";
			this.labelB4C4Max.Size = new System.Drawing.Size(32, 15);
			this.labelB4C4Max.TabIndex = 0;
			this.labelB4C4Max.Text = "Max";
			this.labelB4C4Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//--------------------------------------------------------------------
			this.tabPageBank2.Controls.Add(this.tabControlBank2);
			this.tabPageBank2.Location = new System.Drawing.Point(4, 21);
			this.tabPageBank2.Name = "tabPageBank2";
			this.tabPageBank2.Size = new System.Drawing.Size(486, 306);
			this.tabPageBank2.TabIndex = 1;
			this.tabPageBank2.Tag = "Bank 2";
			this.tabPageBank2.Text = "Bank 2";
			this.tabPageBank2.Visible = false;
			//--------------------------------------------------------------------
			this.tabControlBank2.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControlBank2.Controls.Add(this.tabPageB2C1);
			this.tabControlBank2.Controls.Add(this.tabPageB2C2);
			this.tabControlBank2.Controls.Add(this.tabPageB2C3);
			this.tabControlBank2.Controls.Add(this.tabPageB2C4);
			this.tabControlBank2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlBank2.ItemSize = new System.Drawing.Size(96, 20);
			this.tabControlBank2.Location = new System.Drawing.Point(0, 0);
			this.tabControlBank2.Name = "tabControlBank2";
			this.tabControlBank2.SelectedIndex = 0;
			this.tabControlBank2.Size = new System.Drawing.Size(486, 306);
			this.tabControlBank2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControlBank2.TabIndex = 5;
			//--------------------------------------------------------------------
			this.tabPageB2C1.Controls.Add(this.groupB2C1Selector);
			this.tabPageB2C1.Controls.Add(this.groupB2C1Control);
			this.tabPageB2C1.Location = new System.Drawing.Point(4, 24);
			this.tabPageB2C1.Name = "tabPageB2C1";
			this.tabPageB2C1.Size = new System.Drawing.Size(478, 278);
			this.tabPageB2C1.TabIndex = 0;
			this.tabPageB2C1.Tag = "Control 1";
			this.tabPageB2C1.Text = "Control 1";
			//--------------------------------------------------------------------
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel32);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel32);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel24);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel24);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel16);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel16);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel8);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel8);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel31);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel31);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel23);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel23);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel15);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel15);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel7);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel7);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel30);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel30);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel22);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel22);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel14);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel14);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel6);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel6);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel29);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel29);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel21);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel21);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel13);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel13);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel5);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel5);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel28);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel28);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel20);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel20);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel12);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel12);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel4);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel4);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel27);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel27);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel19);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel19);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel11);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel11);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel3);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel3);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel26);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel26);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel18);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel18);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel10);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel10);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel2);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel2);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel25);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel25);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel17);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel17);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel9);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel9);
			this.groupB2C1Selector.Controls.Add(this.textBoxB2C1Sel1);
			this.groupB2C1Selector.Controls.Add(this.labelB2C1Sel1);
			this.groupB2C1Selector.Enabled = false;
			this.groupB2C1Selector.Location = new System.Drawing.Point(8, 70);
			this.groupB2C1Selector.Name = "groupB2C1Selector";
			this.groupB2C1Selector.Size = new System.Drawing.Size(463, 205);
			this.groupB2C1Selector.TabIndex = 0;
			this.groupB2C1Selector.TabStop = false;
			this.groupB2C1Selector.Text = "Bank Selector";
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel32.Location = new System.Drawing.Point(368, 177);
			this.textBoxB2C1Sel32.Name = "textBoxB2C1Sel32";
			this.textBoxB2C1Sel32.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel32.TabIndex = 21232;
			this.textBoxB2C1Sel32.Tag = "";
			this.textBoxB2C1Sel32.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel32.Location = new System.Drawing.Point(352, 177);
			this.labelB2C1Sel32.Name = "labelB2C1Sel32";
			this.labelB2C1Sel32.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel32.TabIndex = 0;
			this.labelB2C1Sel32.Text = "32";
			this.labelB2C1Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel24.Location = new System.Drawing.Point(256, 177);
			this.textBoxB2C1Sel24.Name = "textBoxB2C1Sel24";
			this.textBoxB2C1Sel24.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel24.TabIndex = 21224;
			this.textBoxB2C1Sel24.Tag = "";
			this.textBoxB2C1Sel24.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel24.Location = new System.Drawing.Point(240, 177);
			this.labelB2C1Sel24.Name = "labelB2C1Sel24";
			this.labelB2C1Sel24.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel24.TabIndex = 0;
			this.labelB2C1Sel24.Text = "24";
			this.labelB2C1Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel16.Location = new System.Drawing.Point(145, 177);
			this.textBoxB2C1Sel16.Name = "textBoxB2C1Sel16";
			this.textBoxB2C1Sel16.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel16.TabIndex = 21216;
			this.textBoxB2C1Sel16.Tag = "";
			this.textBoxB2C1Sel16.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel16.Location = new System.Drawing.Point(128, 177);
			this.labelB2C1Sel16.Name = "labelB2C1Sel16";
			this.labelB2C1Sel16.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel16.TabIndex = 0;
			this.labelB2C1Sel16.Text = "16";
			this.labelB2C1Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel8.Location = new System.Drawing.Point(33, 177);
			this.textBoxB2C1Sel8.Name = "textBoxB2C1Sel8";
			this.textBoxB2C1Sel8.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel8.TabIndex = 21208;
			this.textBoxB2C1Sel8.Tag = "";
			this.textBoxB2C1Sel8.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel8.Location = new System.Drawing.Point(16, 177);
			this.labelB2C1Sel8.Name = "labelB2C1Sel8";
			this.labelB2C1Sel8.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel8.TabIndex = 0;
			this.labelB2C1Sel8.Text = "8";
			this.labelB2C1Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel31.Location = new System.Drawing.Point(368, 155);
			this.textBoxB2C1Sel31.Name = "textBoxB2C1Sel31";
			this.textBoxB2C1Sel31.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel31.TabIndex = 21231;
			this.textBoxB2C1Sel31.Tag = "";
			this.textBoxB2C1Sel31.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel31.Location = new System.Drawing.Point(352, 155);
			this.labelB2C1Sel31.Name = "labelB2C1Sel31";
			this.labelB2C1Sel31.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel31.TabIndex = 0;
			this.labelB2C1Sel31.Text = "31";
			this.labelB2C1Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel23.Location = new System.Drawing.Point(256, 155);
			this.textBoxB2C1Sel23.Name = "textBoxB2C1Sel23";
			this.textBoxB2C1Sel23.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel23.TabIndex = 21223;
			this.textBoxB2C1Sel23.Tag = "";
			this.textBoxB2C1Sel23.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel23.Location = new System.Drawing.Point(240, 155);
			this.labelB2C1Sel23.Name = "labelB2C1Sel23";
			this.labelB2C1Sel23.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel23.TabIndex = 0;
			this.labelB2C1Sel23.Text = "23";
			this.labelB2C1Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel15.Location = new System.Drawing.Point(145, 155);
			this.textBoxB2C1Sel15.Name = "textBoxB2C1Sel15";
			this.textBoxB2C1Sel15.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel15.TabIndex = 21215;
			this.textBoxB2C1Sel15.Tag = "";
			this.textBoxB2C1Sel15.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel15.Location = new System.Drawing.Point(128, 155);
			this.labelB2C1Sel15.Name = "labelB2C1Sel15";
			this.labelB2C1Sel15.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel15.TabIndex = 0;
			this.labelB2C1Sel15.Text = "15";
			this.labelB2C1Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel7.Location = new System.Drawing.Point(33, 155);
			this.textBoxB2C1Sel7.Name = "textBoxB2C1Sel7";
			this.textBoxB2C1Sel7.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel7.TabIndex = 21207;
			this.textBoxB2C1Sel7.Tag = "";
			this.textBoxB2C1Sel7.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel7.Location = new System.Drawing.Point(16, 155);
			this.labelB2C1Sel7.Name = "labelB2C1Sel7";
			this.labelB2C1Sel7.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel7.TabIndex = 0;
			this.labelB2C1Sel7.Text = "7";
			this.labelB2C1Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel30.Location = new System.Drawing.Point(368, 133);
			this.textBoxB2C1Sel30.Name = "textBoxB2C1Sel30";
			this.textBoxB2C1Sel30.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel30.TabIndex = 21230;
			this.textBoxB2C1Sel30.Tag = "";
			this.textBoxB2C1Sel30.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel30.Location = new System.Drawing.Point(352, 133);
			this.labelB2C1Sel30.Name = "labelB2C1Sel30";
			this.labelB2C1Sel30.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel30.TabIndex = 0;
			this.labelB2C1Sel30.Text = "30";
			this.labelB2C1Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel22.Location = new System.Drawing.Point(256, 133);
			this.textBoxB2C1Sel22.Name = "textBoxB2C1Sel22";
			this.textBoxB2C1Sel22.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel22.TabIndex = 21222;
			this.textBoxB2C1Sel22.Tag = "";
			this.textBoxB2C1Sel22.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel22.Location = new System.Drawing.Point(240, 133);
			this.labelB2C1Sel22.Name = "labelB2C1Sel22";
			this.labelB2C1Sel22.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel22.TabIndex = 0;
			this.labelB2C1Sel22.Text = "22";
			this.labelB2C1Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel14.Location = new System.Drawing.Point(145, 133);
			this.textBoxB2C1Sel14.Name = "textBoxB2C1Sel14";
			this.textBoxB2C1Sel14.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel14.TabIndex = 21214;
			this.textBoxB2C1Sel14.Tag = "";
			this.textBoxB2C1Sel14.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel14.Location = new System.Drawing.Point(128, 133);
			this.labelB2C1Sel14.Name = "labelB2C1Sel14";
			this.labelB2C1Sel14.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel14.TabIndex = 0;
			this.labelB2C1Sel14.Text = "14";
			this.labelB2C1Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel6.Location = new System.Drawing.Point(33, 133);
			this.textBoxB2C1Sel6.Name = "textBoxB2C1Sel6";
			this.textBoxB2C1Sel6.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel6.TabIndex = 21206;
			this.textBoxB2C1Sel6.Tag = "";
			this.textBoxB2C1Sel6.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel6.Location = new System.Drawing.Point(16, 133);
			this.labelB2C1Sel6.Name = "labelB2C1Sel6";
			this.labelB2C1Sel6.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel6.TabIndex = 0;
			this.labelB2C1Sel6.Text = "6";
			this.labelB2C1Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel29.Location = new System.Drawing.Point(368, 111);
			this.textBoxB2C1Sel29.Name = "textBoxB2C1Sel29";
			this.textBoxB2C1Sel29.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel29.TabIndex = 21229;
			this.textBoxB2C1Sel29.Tag = "";
			this.textBoxB2C1Sel29.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel29.Location = new System.Drawing.Point(352, 111);
			this.labelB2C1Sel29.Name = "labelB2C1Sel29";
			this.labelB2C1Sel29.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel29.TabIndex = 0;
			this.labelB2C1Sel29.Text = "29";
			this.labelB2C1Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel21.Location = new System.Drawing.Point(256, 111);
			this.textBoxB2C1Sel21.Name = "textBoxB2C1Sel21";
			this.textBoxB2C1Sel21.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel21.TabIndex = 21221;
			this.textBoxB2C1Sel21.Tag = "";
			this.textBoxB2C1Sel21.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel21.Location = new System.Drawing.Point(240, 111);
			this.labelB2C1Sel21.Name = "labelB2C1Sel21";
			this.labelB2C1Sel21.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel21.TabIndex = 0;
			this.labelB2C1Sel21.Text = "21";
			this.labelB2C1Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel13.Location = new System.Drawing.Point(145, 111);
			this.textBoxB2C1Sel13.Name = "textBoxB2C1Sel13";
			this.textBoxB2C1Sel13.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel13.TabIndex = 21213;
			this.textBoxB2C1Sel13.Tag = "";
			this.textBoxB2C1Sel13.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel13.Location = new System.Drawing.Point(128, 111);
			this.labelB2C1Sel13.Name = "labelB2C1Sel13";
			this.labelB2C1Sel13.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel13.TabIndex = 0;
			this.labelB2C1Sel13.Text = "13";
			this.labelB2C1Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel5.Location = new System.Drawing.Point(33, 111);
			this.textBoxB2C1Sel5.Name = "textBoxB2C1Sel5";
			this.textBoxB2C1Sel5.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel5.TabIndex = 21205;
			this.textBoxB2C1Sel5.Tag = "";
			this.textBoxB2C1Sel5.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel5.Location = new System.Drawing.Point(16, 111);
			this.labelB2C1Sel5.Name = "labelB2C1Sel5";
			this.labelB2C1Sel5.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel5.TabIndex = 0;
			this.labelB2C1Sel5.Text = "5";
			this.labelB2C1Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel28.Location = new System.Drawing.Point(368, 89);
			this.textBoxB2C1Sel28.Name = "textBoxB2C1Sel28";
			this.textBoxB2C1Sel28.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel28.TabIndex = 21228;
			this.textBoxB2C1Sel28.Tag = "";
			this.textBoxB2C1Sel28.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel28.Location = new System.Drawing.Point(352, 89);
			this.labelB2C1Sel28.Name = "labelB2C1Sel28";
			this.labelB2C1Sel28.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel28.TabIndex = 0;
			this.labelB2C1Sel28.Text = "28";
			this.labelB2C1Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel20.Location = new System.Drawing.Point(256, 89);
			this.textBoxB2C1Sel20.Name = "textBoxB2C1Sel20";
			this.textBoxB2C1Sel20.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel20.TabIndex = 21220;
			this.textBoxB2C1Sel20.Tag = "";
			this.textBoxB2C1Sel20.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel20.Location = new System.Drawing.Point(240, 89);
			this.labelB2C1Sel20.Name = "labelB2C1Sel20";
			this.labelB2C1Sel20.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel20.TabIndex = 0;
			this.labelB2C1Sel20.Text = "20";
			this.labelB2C1Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel12.Location = new System.Drawing.Point(145, 89);
			this.textBoxB2C1Sel12.Name = "textBoxB2C1Sel12";
			this.textBoxB2C1Sel12.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel12.TabIndex = 21212;
			this.textBoxB2C1Sel12.Tag = "";
			this.textBoxB2C1Sel12.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel12.Location = new System.Drawing.Point(128, 89);
			this.labelB2C1Sel12.Name = "labelB2C1Sel12";
			this.labelB2C1Sel12.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel12.TabIndex = 0;
			this.labelB2C1Sel12.Text = "12";
			this.labelB2C1Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel4.Location = new System.Drawing.Point(33, 89);
			this.textBoxB2C1Sel4.Name = "textBoxB2C1Sel4";
			this.textBoxB2C1Sel4.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel4.TabIndex = 21204;
			this.textBoxB2C1Sel4.Tag = "";
			this.textBoxB2C1Sel4.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel4.Location = new System.Drawing.Point(16, 89);
			this.labelB2C1Sel4.Name = "labelB2C1Sel4";
			this.labelB2C1Sel4.Size = new System.Drawing.Size(16, 19);
			this.labelB2C1Sel4.TabIndex = 0;
			this.labelB2C1Sel4.Text = "4";
			this.labelB2C1Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel27.Location = new System.Drawing.Point(368, 66);
			this.textBoxB2C1Sel27.Name = "textBoxB2C1Sel27";
			this.textBoxB2C1Sel27.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel27.TabIndex = 21227;
			this.textBoxB2C1Sel27.Tag = "";
			this.textBoxB2C1Sel27.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel27.Location = new System.Drawing.Point(352, 66);
			this.labelB2C1Sel27.Name = "labelB2C1Sel27";
			this.labelB2C1Sel27.Size = new System.Drawing.Size(24, 19);
			this.labelB2C1Sel27.TabIndex = 0;
			this.labelB2C1Sel27.Text = "27";
			this.labelB2C1Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//--------------------------------------------------------------------
			this.textBoxB2C1Sel19.Location = new System.Drawing.Point(256, 66);
			this.textBoxB2C1Sel19.Name = "textBoxB2C1Sel19";
			this.textBoxB2C1Sel19.Size = new System.Drawing.Size(72, 19);
			this.textBoxB2C1Sel19.TabIndex = 21219;
			this.textBoxB2C1Sel19.Tag = "";
			this.textBoxB2C1Sel19.Text = "";
			//--------------------------------------------------------------------
			this.labelB2C1Sel19.Location = new System.Drawing.Point(240, 66);
			this.labelB2C1Sel19.Name = "labelB2C1Sel19";
			this.labelB2C1Sel19.Size = new System.Drawing.Size(24, 19);
		}
	}
}
