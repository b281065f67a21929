/*
 * Builds the two bank-selector grids of 32 text boxes and the Max, Min and Step spin boxes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms {
	public partial class DuploPropertyForm : Form {
		private void InitializeComponentPart7() {
			// 
			// groupB4C2Selector
			// 
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel20);
			groupB4C2Selector.Controls.Add(labelB4C2Sel20);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel12);
			groupB4C2Selector.Controls.Add(labelB4C2Sel12);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel4);
			groupB4C2Selector.Controls.Add(labelB4C2Sel4);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel27);
			groupB4C2Selector.Controls.Add(labelB4C2Sel27);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel19);
			groupB4C2Selector.Controls.Add(labelB4C2Sel19);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel11);
			groupB4C2Selector.Controls.Add(labelB4C2Sel11);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel3);
			groupB4C2Selector.Controls.Add(labelB4C2Sel3);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel26);
			groupB4C2Selector.Controls.Add(labelB4C2Sel26);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel18);
			groupB4C2Selector.Controls.Add(labelB4C2Sel18);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel10);
			groupB4C2Selector.Controls.Add(labelB4C2Sel10);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel2);
			groupB4C2Selector.Controls.Add(labelB4C2Sel2);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel25);
			groupB4C2Selector.Controls.Add(labelB4C2Sel25);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel17);
			groupB4C2Selector.Controls.Add(labelB4C2Sel17);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel9);
			groupB4C2Selector.Controls.Add(labelB4C2Sel9);
			groupB4C2Selector.Controls.Add(textBoxB4C2Sel1);
			groupB4C2Selector.Controls.Add(labelB4C2Sel1);
			groupB4C2Selector.Enabled = false;
			groupB4C2Selector.Location = new Point(8, 70);
			groupB4C2Selector.Name = "groupB4C2Selector";
			groupB4C2Selector.Size = new Size(463, 205);
			groupB4C2Selector.TabIndex = 0;
			groupB4C2Selector.TabStop = false;
			groupB4C2Selector.Text = "Bank Selector";
			// 
			// textBoxB4C2Sel32
			// 
			textBoxB4C2Sel32.Location = new Point(368, 177);
			textBoxB4C2Sel32.Name = "textBoxB4C2Sel32";
			textBoxB4C2Sel32.Size = new Size(72, 19);
			textBoxB4C2Sel32.TabIndex = 42232;
			textBoxB4C2Sel32.Tag = "";
			textBoxB4C2Sel32.Text = "";
			// 
			// labelB4C2Sel32
			// 
			labelB4C2Sel32.Location = new Point(352, 177);
			labelB4C2Sel32.Name = "labelB4C2Sel32";
			labelB4C2Sel32.Size = new Size(24, 19);
			labelB4C2Sel32.TabIndex = 0;
			labelB4C2Sel32.Text = "32";
			labelB4C2Sel32.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel24
			// 
			textBoxB4C2Sel24.Location = new Point(256, 177);
			textBoxB4C2Sel24.Name = "textBoxB4C2Sel24";
			textBoxB4C2Sel24.Size = new Size(72, 19);
			textBoxB4C2Sel24.TabIndex = 42224;
			textBoxB4C2Sel24.Tag = "";
			textBoxB4C2Sel24.Text = "";
			// 
			// labelB4C2Sel24
			// 
			labelB4C2Sel24.Location = new Point(240, 177);
			labelB4C2Sel24.Name = "labelB4C2Sel24";
			labelB4C2Sel24.Size = new Size(24, 19);
			labelB4C2Sel24.TabIndex = 0;
			labelB4C2Sel24.Text = "24";
			labelB4C2Sel24.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel16
			// 
			textBoxB4C2Sel16.Location = new Point(145, 177);
			textBoxB4C2Sel16.Name = "textBoxB4C2Sel16";
			textBoxB4C2Sel16.Size = new Size(72, 19);
			textBoxB4C2Sel16.TabIndex = 42216;
			textBoxB4C2Sel16.Tag = "";
			textBoxB4C2Sel16.Text = "";
			// 
			// labelB4C2Sel16
			// 
			labelB4C2Sel16.Location = new Point(128, 177);
			labelB4C2Sel16.Name = "labelB4C2Sel16";
			labelB4C2Sel16.Size = new Size(24, 19);
			labelB4C2Sel16.TabIndex = 0;
			labelB4C2Sel16.Text = "16";
			labelB4C2Sel16.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel8
			// 
			textBoxB4C2Sel8.Location = new Point(33, 177);
			textBoxB4C2Sel8.Name = "textBoxB4C2Sel8";
			textBoxB4C2Sel8.Size = new Size(72, 19);
			textBoxB4C2Sel8.TabIndex = 42208;
			textBoxB4C2Sel8.Tag = "";
			textBoxB4C2Sel8.Text = "";
			// 
			// labelB4C2Sel
			// 
			labelB4C2Sel.Location = new Point(16, 177);
			labelB4C2Sel.Name = "labelB4C2Sel";
			labelB4C2Sel.Size = new Size(16, 19);
			labelB4C2Sel.TabIndex = 0;
			labelB4C2Sel.Text = "8";
			labelB4C2Sel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel31
			// 
			textBoxB4C2Sel31.Location = new Point(368, 155);
			textBoxB4C2Sel31.Name = "textBoxB4C2Sel31";
			textBoxB4C2Sel31.Size = new Size(72, 19);
			textBoxB4C2Sel31.TabIndex = 42231;
			textBoxB4C2Sel31.Tag = "";
			textBoxB4C2Sel31.Text = "";
			// 
			// labelB4C2Sel31
			// 
			labelB4C2Sel31.Location = new Point(352, 155);
			labelB4C2Sel31.Name = "labelB4C2Sel31";
			labelB4C2Sel31.Size = new Size(24, 19);
			labelB4C2Sel31.TabIndex = 0;
			labelB4C2Sel31.Text = "31";
			labelB4C2Sel31.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel23
			// 
			textBoxB4C2Sel23.Location = new Point(256, 155);
			textBoxB4C2Sel23.Name = "textBoxB4C2Sel23";
			textBoxB4C2Sel23.Size = new Size(72, 19);
			textBoxB4C2Sel23.TabIndex = 42223;
			textBoxB4C2Sel23.Tag = "";
			textBoxB4C2Sel23.Text = "";
			// 
			// labelB4C2Sel23
			// 
			labelB4C2Sel23.Location = new Point(240, 155);
			labelB4C2Sel23.Name = "labelB4C2Sel23";
			labelB4C2Sel23.Size = new Size(24, 19);
			labelB4C2Sel23.TabIndex = 0;
			labelB4C2Sel23.Text = "23";
			labelB4C2Sel23.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel15
			// 
			textBoxB4C2Sel15.Location = new Point(145, 155);
			textBoxB4C2Sel15.Name = "textBoxB4C2Sel15";
			textBoxB4C2Sel15.Size = new Size(72, 19);
			textBoxB4C2Sel15.TabIndex = 42215;
			textBoxB4C2Sel15.Tag = "";
			textBoxB4C2Sel15.Text = "";
			// 
			// labelB4C2Sel15
			// 
			labelB4C2Sel15.Location = new Point(128, 155);
			labelB4C2Sel15.Name = "labelB4C2Sel15";
			labelB4C2Sel15.Size = new Size(24, 19);
			labelB4C2Sel15.TabIndex = 0;
			labelB4C2Sel15.Text = "15";
			labelB4C2Sel15.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel7
			// 
			textBoxB4C2Sel7.Location = new Point(33, 155);
			textBoxB4C2Sel7.Name = "textBoxB4C2Sel7";
			textBoxB4C2Sel7.Size = new Size(72, 19);
			textBoxB4C2Sel7.TabIndex = 42207;
			textBoxB4C2Sel7.Tag = "";
			textBoxB4C2Sel7.Text = "";
			// 
			// labelB4C2Sel7
			// 
			labelB4C2Sel7.Location = new Point(16, 155);
			labelB4C2Sel7.Name = "labelB4C2Sel7";
			labelB4C2Sel7.Size = new Size(16, 19);
			labelB4C2Sel7.TabIndex = 0;
			labelB4C2Sel7.Text = "7";
			labelB4C2Sel7.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel30
			// 
			textBoxB4C2Sel30.Location = new Point(368, 133);
			textBoxB4C2Sel30.Name = "textBoxB4C2Sel30";
			textBoxB4C2Sel30.Size = new Size(72, 19);
			textBoxB4C2Sel30.TabIndex = 42230;
			textBoxB4C2Sel30.Tag = "";
			textBoxB4C2Sel30.Text = "";
			// 
			// labelB4C2Sel30
			// 
			labelB4C2Sel30.Location = new Point(352, 133);
			labelB4C2Sel30.Name = "labelB4C2Sel30";
			labelB4C2Sel30.Size = new Size(24, 19);
			labelB4C2Sel30.TabIndex = 0;
			labelB4C2Sel30.Text = "30";
			labelB4C2Sel30.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel22
			// 
			textBoxB4C2Sel22.Location = new Point(256, 133);
			textBoxB4C2Sel22.Name = "textBoxB4C2Sel22";
			textBoxB4C2Sel22.Size = new Size(72, 19);
			textBoxB4C2Sel22.TabIndex = 42222;
			textBoxB4C2Sel22.Tag = "";
			textBoxB4C2Sel22.Text = "";
			// 
			// labelB4C2Sel22
			// 
			labelB4C2Sel22.Location = new Point(240, 133);
			labelB4C2Sel22.Name = "labelB4C2Sel22";
			labelB4C2Sel22.Size = new Size(24, 19);
			labelB4C2Sel22.TabIndex = 0;
			labelB4C2Sel22.Text = "22";
			labelB4C2Sel22.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel14
			// 
			textBoxB4C2Sel14.Location = new Point(145, 133);
			textBoxB4C2Sel14.Name = "textBoxB4C2Sel14";
			textBoxB4C2Sel14.Size = new Size(72, 19);
			textBoxB4C2Sel14.TabIndex = 42214;
			textBoxB4C2Sel14.Tag = "";
			textBoxB4C2Sel14.Text = "";
			// 
			// labelB4C2Sel14
			// 
			labelB4C2Sel14.Location = new Point(128, 133);
			labelB4C2Sel14.Name = "labelB4C2Sel14";
			labelB4C2Sel14.Size = new Size(24, 19);
			labelB4C2Sel14.TabIndex = 0;
			labelB4C2Sel14.Text = "14";
			labelB4C2Sel14.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel6
			// 
			textBoxB4C2Sel6.Location = new Point(33, 133);
			textBoxB4C2Sel6.Name = "textBoxB4C2Sel6";
			textBoxB4C2Sel6.Size = new Size(72, 19);
			textBoxB4C2Sel6.TabIndex = 42206;
			textBoxB4C2Sel6.Tag = "";
			textBoxB4C2Sel6.Text = "";
			// 
			// labelB4C2Sel6
			// 
			labelB4C2Sel6.Location = new Point(16, 133);
			labelB4C2Sel6.Name = "labelB4C2Sel6";
			labelB4C2Sel6.Size = new Size(16, 19);
			labelB4C2Sel6.TabIndex = 0;
			labelB4C2Sel6.Text = "6";
			labelB4C2Sel6.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel29
			// 
			textBoxB4C2Sel29.Location = new Point(368, 111);
			textBoxB4C2Sel29.Name = "textBoxB4C2Sel29";
			textBoxB4C2Sel29.Size = new Size(72, 19);
			textBoxB4C2Sel29.TabIndex = 42229;
			textBoxB4C2Sel29.Tag = "";
			textBoxB4C2Sel29.Text = "";
			// 
			// labelB4C2Sel29
			// 
			labelB4C2Sel29.Location = new Point(352, 111);
			labelB4C2Sel29.Name = "labelB4C2Sel29";
			labelB4C2Sel29.Size = new Size(24, 19);
			labelB4C2Sel29.TabIndex = 0;
			labelB4C2Sel29.Text = "29";
			labelB4C2Sel29.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel21
			// 
			textBoxB4C2Sel21.Location = new Point(256, 111);
			textBoxB4C2Sel21.Name = "textBoxB4C2Sel21";
			textBoxB4C2Sel21.Size = new Size(72, 19);
			textBoxB4C2Sel21.TabIndex = 42221;
			textBoxB4C2Sel21.Tag = "";
			textBoxB4C2Sel21.Text = "";
			// 
			// labelB4C2Sel21
			// 
			labelB4C2Sel21.Location = new Point(240, 111);
			labelB4C2Sel21.Name = "labelB4C2Sel21";
			labelB4C2Sel21.Size = new Size(24, 19);
			labelB4C2Sel21.TabIndex = 0;
			labelB4C2Sel21.Text = "21";
			labelB4C2Sel21.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel13
			// 
			textBoxB4C2Sel13.Location = new Point(145, 111);
			textBoxB4C2Sel13.Name = "textBoxB4C2Sel13";
			textBoxB4C2Sel13.Size = new Size(72, 19);
			textBoxB4C2Sel13.TabIndex = 42213;
			textBoxB4C2Sel13.Tag = "";
			textBoxB4C2Sel13.Text = "";
			// 
			// labelB4C2Sel13
			// 
			labelB4C2Sel13.Location = new Point(128, 111);
			labelB4C2Sel13.Name = "labelB4C2Sel13";
			labelB4C2Sel13.Size = new Size(24, 19);
			labelB4C2Sel13.TabIndex = 0;
			labelB4C2Sel13.Text = "13";
			labelB4C2Sel13.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel5
			// 
			textBoxB4C2Sel5.Location = new Point(33, 111);
			textBoxB4C2Sel5.Name = "textBoxB4C2Sel5";
			textBoxB4C2Sel5.Size = new Size(72, 19);
			textBoxB4C2Sel5.TabIndex = 42205;
			textBoxB4C2Sel5.Tag = "";
			textBoxB4C2Sel5.Text = "";
			// 
			// labelB4C2Sel5
			// 
			labelB4C2Sel5.Location = new Point(16, 111);
			labelB4C2Sel5.Name = "labelB4C2Sel5";
			labelB4C2Sel5.Size = new Size(16, 19);
			labelB4C2Sel5.TabIndex = 0;
			labelB4C2Sel5.Text = "5";
			labelB4C2Sel5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel28
			// 
			textBoxB4C2Sel28.Location = new Point(368, 89);
			textBoxB4C2Sel28.Name = "textBoxB4C2Sel28";
			textBoxB4C2Sel28.Size = new Size(72, 19);
			textBoxB4C2Sel28.TabIndex = 42228;
			textBoxB4C2Sel28.Tag = "";
			textBoxB4C2Sel28.Text = "";
			// 
			// labelB4C2Sel28
			// 
			labelB4C2Sel28.Location = new Point(352, 89);
			labelB4C2Sel28.Name = "labelB4C2Sel28";
			labelB4C2Sel28.Size = new Size(24, 19);
			labelB4C2Sel28.TabIndex = 0;
			labelB4C2Sel28.Text = "28";
			labelB4C2Sel28.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel20
			// 
			textBoxB4C2Sel20.Location = new Point(256, 89);
			textBoxB4C2Sel20.Name = "textBoxB4C2Sel20";
			textBoxB4C2Sel20.Size = new Size(72, 19);
			textBoxB4C2Sel20.TabIndex = 42220;
			textBoxB4C2Sel20.Tag = "";
			textBoxB4C2Sel20.Text = "";
			// 
			// labelB4C2Sel20
			// 
			labelB4C2Sel20.Location = new Point(240, 89);
			labelB4C2Sel20.Name = "labelB4C2Sel20";
			labelB4C2Sel20.Size = new Size(24, 19);
			labelB4C2Sel20.TabIndex = 0;
			labelB4C2Sel20.Text = "20";
			labelB4C2Sel20.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel12
			// 
			textBoxB4C2Sel12.Location = new Point(145, 89);
			textBoxB4C2Sel12.Name = "textBoxB4C2Sel12";
			textBoxB4C2Sel12.Size = new Size(72, 19);
			textBoxB4C2Sel12.TabIndex = 42212;
			textBoxB4C2Sel12.Tag = "";
			textBoxB4C2Sel12.Text = "";
			// 
			// labelB4C2Sel12
			// 
			labelB4C2Sel12.Location = new Point(128, 89);
			labelB4C2Sel12.Name = "labelB4C2Sel12";
			labelB4C2Sel12.Size = new Size(24, 19);
			labelB4C2Sel12.TabIndex = 0;
			labelB4C2Sel12.Text = "12";
			labelB4C2Sel12.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel4
			// 
			textBoxB4C2Sel4.Location = new Point(33, 89);
			textBoxB4C2Sel4.Name = "textBoxB4C2Sel4";
			textBoxB4C2Sel4.Size = new Size(72, 19);
			textBoxB4C2Sel4.TabIndex = 42204;
			textBoxB4C2Sel4.Tag = "";
			textBoxB4C2Sel4.Text = "";
			// 
			// labelB4C2Sel4
			// 
			labelB4C2Sel4.Location = new Point(16, 89);
			labelB4C2Sel4.Name = "labelB4C2Sel4";
			labelB4C2Sel4.Size = new Size(16, 19);
			labelB4C2Sel4.TabIndex = 0;
			labelB4C2Sel4.Text = "4";
			labelB4C2Sel4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel27
			// 
			textBoxB4C2Sel27.Location = new Point(368, 66);
			textBoxB4C2Sel27.Name = "textBoxB4C2Sel27";
			textBoxB4C2Sel27.Size = new Size(72, 19);
			textBoxB4C2Sel27.TabIndex = 42227;
			textBoxB4C2Sel27.Tag = "";
			textBoxB4C2Sel27.Text = "";
			// 
			// labelB4C2Sel27
			// 
			labelB4C2Sel27.Location = new Point(352, 66);
			labelB4C2Sel27.Name = "labelB4C2Sel27";
			labelB4C2Sel27.Size = new Size(24, 19);
			labelB4C2Sel27.TabIndex = 0;
			labelB4C2Sel27.Text = "27";
			labelB4C2Sel27.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel19
			// 
			textBoxB4C2Sel19.Location = new Point(256, 66);
			textBoxB4C2Sel19.Name = "textBoxB4C2Sel19";
			textBoxB4C2Sel19.Size = new Size(72, 19);
			textBoxB4C2Sel19.TabIndex = 42219;
			textBoxB4C2Sel19.Tag = "";
			textBoxB4C2Sel19.Text = "";
			// 
			// labelB4C2Sel19
			// 
			labelB4C2Sel19.Location = new Point(240, 66);
			labelB4C2Sel19.Name = "labelB4C2Sel19";
			labelB4C2Sel19.Size = new Size(24, 19);
			labelB4C2Sel19.TabIndex = 0;
			labelB4C2Sel19.Text = "19";
			labelB4C2Sel19.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel11
			// 
			textBoxB4C2Sel11.Location = new Point(145, 66);
			textBoxB4C2Sel11.Name = "textBoxB4C2Sel11";
			textBoxB4C2Sel11.Size = new Size(72, 19);
			textBoxB4C2Sel11.TabIndex = 42211;
			textBoxB4C2Sel11.Tag = "";
			textBoxB4C2Sel11.Text = "";
			// 
			// labelB4C2Sel11
			// 
			labelB4C2Sel11.Location = new Point(128, 66);
			labelB4C2Sel11.Name = "labelB4C2Sel11";
			labelB4C2Sel11.Size = new Size(24, 19);
			labelB4C2Sel11.TabIndex = 0;
			labelB4C2Sel11.Text = "11";
			labelB4C2Sel11.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel3
			// 
			textBoxB4C2Sel3.Location = new Point(33, 66);
			textBoxB4C2Sel3.Name = "textBoxB4C2Sel3";
			textBoxB4C2Sel3.Size = new Size(72, 19);
			textBoxB4C2Sel3.TabIndex = 42203;
			textBoxB4C2Sel3.Tag = "";
			textBoxB4C2Sel3.Text = "";
			// 
			// labelB4C2Sel3
			// 
			labelB4C2Sel3.Location = new Point(16, 66);
			labelB4C2Sel3.Name = "labelB4C2Sel3";
			labelB4C2Sel3.Size = new Size(16, 19);
			labelB4C2Sel3.TabIndex = 0;
			labelB4C2Sel3.Text = "3";
			labelB4C2Sel3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel26
			// 
			textBoxB4C2Sel26.Location = new Point(368, 44);
			textBoxB4C2Sel26.Name = "textBoxB4C2Sel26";
			textBoxB4C2Sel26.Size = new Size(72, 19);
			textBoxB4C2Sel26.TabIndex = 42226;
			textBoxB4C2Sel26.Tag = "";
			textBoxB4C2Sel26.Text = "";
			// 
			// labelB4C2Sel26
			// 
			labelB4C2Sel26.Location = new Point(352, 44);
			labelB4C2Sel26.Name = "labelB4C2Sel26";
			labelB4C2Sel26.Size = new Size(24, 19);
			labelB4C2Sel26.TabIndex = 0;
			labelB4C2Sel26.Text = "26";
			labelB4C2Sel26.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel18
			// 
			textBoxB4C2Sel18.Location = new Point(256, 44);
			textBoxB4C2Sel18.Name = "textBoxB4C2Sel18";
			textBoxB4C2Sel18.Size = new Size(72, 19);
			textBoxB4C2Sel18.TabIndex = 42218;
			textBoxB4C2Sel18.Tag = "";
			textBoxB4C2Sel18.Text = "";
			// 
			// labelB4C2Sel18
			// 
			labelB4C2Sel18.Location = new Point(240, 44);
			labelB4C2Sel18.Name = "labelB4C2Sel18";
			labelB4C2Sel18.Size = new Size(24, 19);
			labelB4C2Sel18.TabIndex = 0;
			labelB4C2Sel18.Text = "18";
			labelB4C2Sel18.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel10
			// 
			textBoxB4C2Sel10.Location = new Point(145, 44);
			textBoxB4C2Sel10.Name = "textBoxB4C2Sel10";
			textBoxB4C2Sel10.Size = new Size(72, 19);
			textBoxB4C2Sel10.TabIndex = 42210;
			textBoxB4C2Sel10.Tag = "";
			textBoxB4C2Sel10.Text = "";
			// 
			// labelB4C2Sel10
			// 
			labelB4C2Sel10.Location = new Point(128, 44);
			labelB4C2Sel10.Name = "labelB4C2Sel10";
			labelB4C2Sel10.Size = new Size(24, 19);
			labelB4C2Sel10.TabIndex = 0;
			labelB4C2Sel10.Text = "10";
			labelB4C2Sel10.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel2
			// 
			textBoxB4C2Sel2.Location = new Point(33, 44);
			textBoxB4C2Sel2.Name = "textBoxB4C2Sel2";
			textBoxB4C2Sel2.Size = new Size(72, 19);
			textBoxB4C2Sel2.TabIndex = 42202;
			textBoxB4C2Sel2.Tag = "";
			textBoxB4C2Sel2.Text = "";
			// 
			// labelB4C2Sel2
			// 
			labelB4C2Sel2.Location = new Point(16, 44);
			labelB4C2Sel2.Name = "labelB4C2Sel2";
			labelB4C2Sel2.Size = new Size(16, 19);
			labelB4C2Sel2.TabIndex = 0;
			labelB4C2Sel2.Text = "2";
			labelB4C2Sel2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel25
			// 
			textBoxB4C2Sel25.Location = new Point(368, 22);
			textBoxB4C2Sel25.Name = "textBoxB4C2Sel25";
			textBoxB4C2Sel25.Size = new Size(72, 19);
			textBoxB4C2Sel25.TabIndex = 42225;
			textBoxB4C2Sel25.Tag = "";
			textBoxB4C2Sel25.Text = "";
			// 
			// labelB4C2Sel25
			// 
			labelB4C2Sel25.Location = new Point(352, 22);
			labelB4C2Sel25.Name = "labelB4C2Sel25";
			labelB4C2Sel25.Size = new Size(24, 19);
			labelB4C2Sel25.TabIndex = 0;
			labelB4C2Sel25.Text = "25";
			labelB4C2Sel25.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel17
			// 
			textBoxB4C2Sel17.Location = new Point(256, 22);
			textBoxB4C2Sel17.Name = "textBoxB4C2Sel17";
			textBoxB4C2Sel17.Size = new Size(72, 19);
			textBoxB4C2Sel17.TabIndex = 42217;
			textBoxB4C2Sel17.Tag = "";
			textBoxB4C2Sel17.Text = "";
			// 
			// labelB4C2Sel17
			// 
			labelB4C2Sel17.Location = new Point(240, 22);
			labelB4C2Sel17.Name = "labelB4C2Sel17";
			labelB4C2Sel17.Size = new Size(24, 19);
			labelB4C2Sel17.TabIndex = 0;
			labelB4C2Sel17.Text = "17";
			labelB4C2Sel17.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel9
			// 
			textBoxB4C2Sel9.Location = new Point(145, 22);
			textBoxB4C2Sel9.Name = "textBoxB4C2Sel9";
			textBoxB4C2Sel9.Size = new Size(72, 19);
			textBoxB4C2Sel9.TabIndex = 42209;
			textBoxB4C2Sel9.Tag = "";
			textBoxB4C2Sel9.Text = "";
			// 
			// labelB4C2Sel9
			// 
			labelB4C2Sel9.Location = new Point(128, 22);
			labelB4C2Sel9.Name = "labelB4C2Sel9";
			labelB4C2Sel9.Size = new Size(24, 19);
			labelB4C2Sel9.TabIndex = 0;
			labelB4C2Sel9.Text = "9";
			labelB4C2Sel9.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C2Sel1
			// 
			textBoxB4C2Sel1.Location = new Point(33, 22);
			textBoxB4C2Sel1.Name = "textBoxB4C2Sel1";
			textBoxB4C2Sel1.Size = new Size(72, 19);
			textBoxB4C2Sel1.TabIndex = 42201;
			textBoxB4C2Sel1.Tag = "";
			textBoxB4C2Sel1.Text = "";
			// 
			// labelB4C2Sel1
			// 
			labelB4C2Sel1.Location = new Point(16, 22);
			labelB4C2Sel1.Name = "labelB4C2Sel1";
			labelB4C2Sel1.Size = new Size(16, 19);
			labelB4C2Sel1.TabIndex = 0;
			labelB4C2Sel1.Text = "1";
			labelB4C2Sel1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupB4C2Control
			// 
			groupB4C2Control.Controls.Add(upDownB4C2Step);
			groupB4C2Control.Controls.Add(upDownB4C2Min);
			groupB4C2Control.Controls.Add(upDownB4C2Max);
			groupB4C2Control.Controls.Add(textBoxB4C2Label);
			groupB4C2Control.Controls.Add(labelB4C2Label);
			groupB4C2Control.Controls.Add(labelB4C2Step);
			groupB4C2Control.Controls.Add(labelB4C2Min);
			groupB4C2Control.Controls.Add(labelB4C2Max);
			groupB4C2Control.Location = new Point(8, 7);
			groupB4C2Control.Name = "groupB4C2Control";
			groupB4C2Control.Size = new Size(463, 54);
			groupB4C2Control.TabIndex = 0;
			groupB4C2Control.TabStop = false;
			groupB4C2Control.Text = "Control";
			// 
			// upDownB4C2Step
			// 
			upDownB4C2Step.DecimalPlaces = 1;
			upDownB4C2Step.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
			upDownB4C2Step.Location = new Point(209, 24);
			upDownB4C2Step.Name = "upDownB4C2Step";
			upDownB4C2Step.Size = new Size(48, 19);
			upDownB4C2Step.TabIndex = 42103;
			upDownB4C2Step.Tag = "";
			upDownB4C2Step.TextAlign = HorizontalAlignment.Right;
			// 
			// upDownB4C2Min
			// 
			upDownB4C2Min.DecimalPlaces = 1;
			upDownB4C2Min.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
			upDownB4C2Min.Location = new Point(122, 24);
			upDownB4C2Min.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
			upDownB4C2Min.Minimum = new decimal(new int[] { 605, 0, 0, -2147418112 });
			upDownB4C2Min.Name = "upDownB4C2Min";
			upDownB4C2Min.Size = new Size(48, 19);
			upDownB4C2Min.TabIndex = 42102;
			upDownB4C2Min.Tag = "";
			upDownB4C2Min.TextAlign = HorizontalAlignment.Right;
			// 
			// upDownB4C2Max
			// 
			upDownB4C2Max.DecimalPlaces = 1;
			upDownB4C2Max.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
			upDownB4C2Max.Location = new Point(42, 24);
			upDownB4C2Max.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
			upDownB4C2Max.Minimum = new decimal(new int[] { 605, 0, 0, -2147418112 });
			upDownB4C2Max.Name = "upDownB4C2Max";
			upDownB4C2Max.Size = new Size(48, 19);
			upDownB4C2Max.TabIndex = 42101;
			upDownB4C2Max.Tag = "";
			upDownB4C2Max.TextAlign = HorizontalAlignment.Right;
			// 
			// textBoxB4C2Label
			// 
			textBoxB4C2Label.Location = new Point(307, 24);
			textBoxB4C2Label.Name = "textBoxB4C2Label";
			textBoxB4C2Label.Size = new Size(150, 19);
			textBoxB4C2Label.TabIndex = 42104;
			textBoxB4C2Label.Tag = "";
			textBoxB4C2Label.Text = "";
			// 
			// labelB4C2Label
			// 
			labelB4C2Label.Location = new Point(269, 25);
			labelB4C2Label.Name = "labelB4C2Label";
			labelB4C2Label.Size = new Size(32, 15);
			labelB4C2Label.TabIndex = 0;
			labelB4C2Label.Text = "Label";
			labelB4C2Label.TextAlign = ContentAlignment.BottomRight;
			// 
			// labelB4C2Step
			// 
			labelB4C2Step.Location = new Point(171, 24);
			labelB4C2Step.Name = "labelB4C2Step";
			labelB4C2Step.Size = new Size(32, 15);
			labelB4C2Step.TabIndex = 0;
			labelB4C2Step.Text = "Step";
			labelB4C2Step.TextAlign = ContentAlignment.BottomRight;
			// 
			// labelB4C2Min
			// 
			labelB4C2Min.Location = new Point(84, 24);
			labelB4C2Min.Name = "labelB4C2Min";
			labelB4C2Min.Size = new Size(32, 15);
			labelB4C2Min.TabIndex = 0;
			labelB4C2Min.Text = "Min";
			labelB4C2Min.TextAlign = ContentAlignment.BottomRight;
			// 
			// labelB4C2Max
			// 
			labelB4C2Max.Location = new Point(4, 24);
			labelB4C2Max.Name = "labelB4C2Max";
			labelB4C2Max.Size = new Size(32, 15);
			labelB4C2Max.TabIndex = 0;
			labelB4C2Max.Text = "Max";
			labelB4C2Max.TextAlign = ContentAlignment.BottomRight;
			// 
			// tabPageB4C3
			// 
			tabPageB4C3.Controls.Add(groupB4C3Selector);
			tabPageB4C3.Controls.Add(groupB4C3Control);
			tabPageB4C3.Location = new Point(4, 24);
			tabPageB4C3.Name = "tabPageB4C3";
			tabPageB4C3.Size = new Size(478, 278);
			tabPageB4C3.TabIndex = 1;
			tabPageB4C3.Tag = "Control 3";
			tabPageB4C3.Text = "Control 3";
			tabPageB4C3.Visible = false;
			// 
			// groupB4C3Selector
			// 
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel32);
			groupB4C3Selector.Controls.Add(labelB4C3Sel32);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel24);
			groupB4C3Selector.Controls.Add(labelB4C3Sel24);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel16);
			groupB4C3Selector.Controls.Add(labelB4C3Sel16);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel8);
			groupB4C3Selector.Controls.Add(labelB4C3Sel8);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel31);
			groupB4C3Selector.Controls.Add(labelB4C3Sel31);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel23);
			groupB4C3Selector.Controls.Add(labelB4C3Sel23);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel15);
			groupB4C3Selector.Controls.Add(labelB4C3Sel15);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel7);
			groupB4C3Selector.Controls.Add(labelB4C3Sel7);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel30);
			groupB4C3Selector.Controls.Add(labelB4C3Sel30);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel22);
			groupB4C3Selector.Controls.Add(labelB4C3Sel22);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel14);
			groupB4C3Selector.Controls.Add(labelB4C3Sel14);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel6);
			groupB4C3Selector.Controls.Add(labelB4C3Sel6);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel29);
			groupB4C3Selector.Controls.Add(labelB4C3Sel29);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel21);
			groupB4C3Selector.Controls.Add(labelB4C3Sel21);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel13);
			groupB4C3Selector.Controls.Add(labelB4C3Sel13);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel5);
			groupB4C3Selector.Controls.Add(labelB4C3Sel5);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel28);
			groupB4C3Selector.Controls.Add(labelB4C3Sel28);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel20);
			groupB4C3Selector.Controls.Add(labelB4C3Sel20);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel12);
			groupB4C3Selector.Controls.Add(labelB4C3Sel12);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel4);
			groupB4C3Selector.Controls.Add(labelB4C3Sel4);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel27);
			groupB4C3Selector.Controls.Add(labelB4C3Sel27);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel19);
			groupB4C3Selector.Controls.Add(labelB4C3Sel19);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel11);
			groupB4C3Selector.Controls.Add(labelB4C3Sel11);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel3);
			groupB4C3Selector.Controls.Add(labelB4C3Sel3);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel26);
			groupB4C3Selector.Controls.Add(labelB4C3Sel26);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel18);
			groupB4C3Selector.Controls.Add(labelB4C3Sel18);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel10);
			groupB4C3Selector.Controls.Add(labelB4C3Sel10);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel2);
			groupB4C3Selector.Controls.Add(labelB4C3Sel2);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel25);
			groupB4C3Selector.Controls.Add(labellabelB4C3Sel25);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel17);
			groupB4C3Selector.Controls.Add(labelB4C3Sel17);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel9);
			groupB4C3Selector.Controls.Add(labelB4C3Sel9);
			groupB4C3Selector.Controls.Add(textBoxB4C3Sel1);
			groupB4C3Selector.Controls.Add(labelB4C3Sel1);
			groupB4C3Selector.Enabled = false;
			groupB4C3Selector.Location = new Point(8, 70);
			groupB4C3Selector.Name = "groupB4C3Selector";
			groupB4C3Selector.Size = new Size(463, 205);
			groupB4C3Selector.TabIndex = 0;
			groupB4C3Selector.TabStop = false;
			groupB4C3Selector.Text = "Bank Selector";
			// 
			// textBoxB4C3Sel32
			// 
			textBoxB4C3Sel32.Location = new Point(368, 177);
			textBoxB4C3Sel32.Name = "textBoxB4C3Sel32";
			textBoxB4C3Sel32.Size = new Size(72, 19);
			textBoxB4C3Sel32.TabIndex = 43232;
			textBoxB4C3Sel32.Tag = "";
			textBoxB4C3Sel32.Text = "";
			// 
			// labelB4C3Sel32
			// 
			labelB4C3Sel32.Location = new Point(352, 177);
			labelB4C3Sel32.Name = "labelB4C3Sel32";
			labelB4C3Sel32.Size = new Size(24, 19);
			labelB4C3Sel32.TabIndex = 0;
			labelB4C3Sel32.Text = "32";
			labelB4C3Sel32.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C3Sel24
			// 
			textBoxB4C3Sel24.Location = new Point(256, 177);
			textBoxB4C3Sel24.Name = "textBoxB4C3Sel24";
			textBoxB4C3Sel24.Size = new Size(72, 19);
			textBoxB4C3Sel24.TabIndex = 43224;
			textBoxB4C3Sel24.Tag = "";
			textBoxB4C3Sel24.Text = "";
			// 
			// labelB4C3Sel24
			// 
			labelB4C3Sel24.Location = new Point(240, 177);
			labelB4C3Sel24.Name = "labelB4C3Sel24";
			labelB4C3Sel24.Size = new Size(24, 19);
			labelB4C3Sel24.TabIndex = 0;
			labelB4C3Sel24.Text = "24";
			labelB4C3Sel24.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C3Sel16
			// 
			textBoxB4C3Sel16.Location = new Point(145, 177);
			textBoxB4C3Sel16.Name = "textBoxB4C3Sel16";
			textBoxB4C3Sel16.Size = new Size(72, 19);
			textBoxB4C3Sel16.TabIndex = 43216;
			textBoxB4C3Sel16.Tag = "";
			textBoxB4C3Sel16.Text = "";
			// 
			// labelB4C3Sel16
			// 
			labelB4C3Sel16.Location = new Point(128, 177);
			labelB4C3Sel16.Name = "labelB4C3Sel16";
			labelB4C3Sel16.Size = new Size(24, 19);
			labelB4C3Sel16.TabIndex = 0;
			labelB4C3Sel16.Text = "16";
			labelB4C3Sel16.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C3Sel8
			// 
			textBoxB4C3Sel8.Location = new Point(33, 177);
			textBoxB4C3Sel8.Name = "textBoxB4C3Sel8";
			textBoxB4C3Sel8.Size = new Size(72, 19);
			textBoxB4C3Sel8.TabIndex = 43208;
			textBoxB4C3Sel8.Tag = "";
			textBoxB4C3Sel8.Text = "";
			// 
			// labelB4C3Sel8
			// 
			labelB4C3Sel8.Location = new Point(16, 177);
			labelB4C3Sel8.Name = "labelB4C3Sel8";
			labelB4C3Sel8.Size = new Size(16, 19);
			labelB4C3Sel8.TabIndex = 0;
			labelB4C3Sel8.Text = "8";
			labelB4C3Sel8.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C3Sel31
			// 
			textBoxB4C3Sel31.Location = new Point(368, 155);
			textBoxB4C3Sel31.Name = "textBoxB4C3Sel31";
			textBoxB4C3Sel31.Size = new Size(72, 19);
			textBoxB4C3Sel31.TabIndex = 43231;
			textBoxB4C3Sel31.Tag = "";
			textBoxB4C3Sel31.Text = "";
			// 
			// labelB4C3Sel31
			// 
			labelB4C3Sel31.Location = new Point(352, 155);
			labelB4C3Sel31.Name = "labelB4C3Sel31";
			labelB4C3Sel31.Size = new Size(24, 19);
			labelB4C3Sel31.TabIndex = 0;
			labelB4C3Sel31.Text = "31";
			labelB4C3Sel31.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxB4C3Sel23
			// 
			textBoxB4C3Sel23.Location = new Point(256, 155);
		}
	}
}
