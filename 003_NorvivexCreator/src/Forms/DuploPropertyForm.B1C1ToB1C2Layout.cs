#pragma warning disable 1591, 0618, 0414, 0219
namespace Norvivex.Creator.Forms {
	#region Using Directives

	using System.Drawing;
	using System.Windows.Forms;
	using Forms=Norvivex.Creator.Forms;
	#endregion
	public partial class DuploPropertyForm : System.Windows.Forms.Form {
		/// <summary>
		/// TabIndex follows the selector number: Control 1 Sel22 is 11222, and Control 2 Sel22 is
		/// 12222.
		/// </summary>
		private void InitializeComponentPart3() {
            this.textBoxB1C1Sel30.Tag = "";
            this.textBoxB1C1Sel30.Text = "";
            // labelB1C1Sel30
            this.labelB1C1Sel30.Location = new System.Drawing.Point(352, 133);
            this.labelB1C1Sel30.Name = "labelB1C1Sel30";
            this.labelB1C1Sel30.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel30.TabIndex = 0;
            this.labelB1C1Sel30.Text = "30";
            this.labelB1C1Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel22
            this.textBoxB1C1Sel22.Location = new System.Drawing.Point(256, 133);
            this.textBoxB1C1Sel22.Name = "textBoxB1C1Sel22";
            this.textBoxB1C1Sel22.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel22.TabIndex = 11222;
            this.textBoxB1C1Sel22.Tag = "";
            this.textBoxB1C1Sel22.Text = "";
            // labelB1C1Sel22
            this.labelB1C1Sel22.Location = new System.Drawing.Point(240, 133);
            this.labelB1C1Sel22.Name = "labelB1C1Sel22";
            this.labelB1C1Sel22.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel22.TabIndex = 0;
            this.labelB1C1Sel22.Text = "22";
            this.labelB1C1Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel14
            this.textBoxB1C1Sel14.Location = new System.Drawing.Point(145, 133);
            this.textBoxB1C1Sel14.Name = "textBoxB1C1Sel14";
            this.textBoxB1C1Sel14.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel14.TabIndex = 11214;
            this.textBoxB1C1Sel14.Tag = "";
            this.textBoxB1C1Sel14.Text = "";
            // labelB1C1Sel14
            this.labelB1C1Sel14.Location = new System.Drawing.Point(128, 133);
            this.labelB1C1Sel14.Name = "labelB1C1Sel14";
            this.labelB1C1Sel14.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel14.TabIndex = 0;
            this.labelB1C1Sel14.Text = "14";
            this.labelB1C1Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel6
            this.textBoxB1C1Sel6.Location = new System.Drawing.Point(33, 133);
            this.textBoxB1C1Sel6.Name = "textBoxB1C1Sel6";
            this.textBoxB1C1Sel6.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel6.TabIndex = 11206;
            this.textBoxB1C1Sel6.Tag = "";
            this.textBoxB1C1Sel6.Text = "";
            // labelB1C1Sel6
            this.labelB1C1Sel6.Location = new System.Drawing.Point(16, 133);
            this.labelB1C1Sel6.Name = "labelB1C1Sel6";
            this.labelB1C1Sel6.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel6.TabIndex = 0;
            this.labelB1C1Sel6.Text = "6";
            this.labelB1C1Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel29
            this.textBoxB1C1Sel29.Location = new System.Drawing.Point(368, 111);
            this.textBoxB1C1Sel29.Name = "textBoxB1C1Sel29";
            this.textBoxB1C1Sel29.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel29.TabIndex = 11229;
            this.textBoxB1C1Sel29.Tag = "";
            this.textBoxB1C1Sel29.Text = "";
            // labelB1C1Sel29
            this.labelB1C1Sel29.Location = new System.Drawing.Point(352, 111);
            this.labelB1C1Sel29.Name = "labelB1C1Sel29";
            this.labelB1C1Sel29.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel29.TabIndex = 0;
            this.labelB1C1Sel29.Text = "29";
            this.labelB1C1Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel21
            this.textBoxB1C1Sel21.Location = new System.Drawing.Point(256, 111);
            this.textBoxB1C1Sel21.Name = "textBoxB1C1Sel21";
            this.textBoxB1C1Sel21.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel21.TabIndex = 11221;
            this.textBoxB1C1Sel21.Tag = "";
            this.textBoxB1C1Sel21.Text = "";
            // labelB1C1Sel21
            this.labelB1C1Sel21.Location = new System.Drawing.Point(240, 111);
            this.labelB1C1Sel21.Name = "labelB1C1Sel21";
            this.labelB1C1Sel21.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel21.TabIndex = 0;
            this.labelB1C1Sel21.Text = "21";
            this.labelB1C1Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel13
            this.textBoxB1C1Sel13.Location = new System.Drawing.Point(145, 111);
            this.textBoxB1C1Sel13.Name = "textBoxB1C1Sel13";
            this.textBoxB1C1Sel13.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel13.TabIndex = 11213;
            this.textBoxB1C1Sel13.Tag = "";
            this.textBoxB1C1Sel13.Text = "";
            // labelB1C1Sel13
            this.labelB1C1Sel13.Location = new System.Drawing.Point(128, 111);
            this.labelB1C1Sel13.Name = "labelB1C1Sel13";
            this.labelB1C1Sel13.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel13.TabIndex = 0;
            this.labelB1C1Sel13.Text = "13";
            this.labelB1C1Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel5
            this.textBoxB1C1Sel5.Location = new System.Drawing.Point(33, 111);
            this.textBoxB1C1Sel5.Name = "textBoxB1C1Sel5";
            this.textBoxB1C1Sel5.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel5.TabIndex = 11205;
            this.textBoxB1C1Sel5.Tag = "";
            this.textBoxB1C1Sel5.Text = "";
            // labelB1C1Sel5
            this.labelB1C1Sel5.Location = new System.Drawing.Point(16, 111);
            this.labelB1C1Sel5.Name = "labelB1C1Sel5";
            this.labelB1C1Sel5.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel5.TabIndex = 0;
            this.labelB1C1Sel5.Text = "5";
            this.labelB1C1Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel28
            this.textBoxB1C1Sel28.Location = new System.Drawing.Point(368, 89);
            this.textBoxB1C1Sel28.Name = "textBoxB1C1Sel28";
            this.textBoxB1C1Sel28.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel28.TabIndex = 11228;
            this.textBoxB1C1Sel28.Tag = "";
            this.textBoxB1C1Sel28.Text = "";
            // labelB1C1Sel28
            this.labelB1C1Sel28.Location = new System.Drawing.Point(352, 89);
            this.labelB1C1Sel28.Name = "labelB1C1Sel28";
            this.labelB1C1Sel28.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel28.TabIndex = 0;
            this.labelB1C1Sel28.Text = "28";
            this.labelB1C1Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel20
            this.textBoxB1C1Sel20.Location = new System.Drawing.Point(256, 89);
            this.textBoxB1C1Sel20.Name = "textBoxB1C1Sel20";
            this.textBoxB1C1Sel20.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel20.TabIndex = 11220;
            this.textBoxB1C1Sel20.Tag = "";
            this.textBoxB1C1Sel20.Text = "";
            // labelB1C1Sel20
            this.labelB1C1Sel20.Location = new System.Drawing.Point(240, 89);
            this.labelB1C1Sel20.Name = "labelB1C1Sel20";
            this.labelB1C1Sel20.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel20.TabIndex = 0;
            this.labelB1C1Sel20.Text = "20";
            this.labelB1C1Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel12
            this.textBoxB1C1Sel12.Location = new System.Drawing.Point(145, 89);
            this.textBoxB1C1Sel12.Name = "textBoxB1C1Sel12";
            this.textBoxB1C1Sel12.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel12.TabIndex = 11212;
            this.textBoxB1C1Sel12.Tag = "";
            this.textBoxB1C1Sel12.Text = "";
            // labelB1C1Sel12
            this.labelB1C1Sel12.Location = new System.Drawing.Point(128, 89);
            this.labelB1C1Sel12.Name = "labelB1C1Sel12";
            this.labelB1C1Sel12.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel12.TabIndex = 0;
            this.labelB1C1Sel12.Text = "12";
            this.labelB1C1Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel4
            this.textBoxB1C1Sel4.Location = new System.Drawing.Point(33, 89);
            this.textBoxB1C1Sel4.Name = "textBoxB1C1Sel4";
            this.textBoxB1C1Sel4.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel4.TabIndex = 11204;
            this.textBoxB1C1Sel4.Tag = "";
            this.textBoxB1C1Sel4.Text = "";
            // labelB1C1Sel4
            this.labelB1C1Sel4.Location = new System.Drawing.Point(16, 89);
            this.labelB1C1Sel4.Name = "labelB1C1Sel4";
            this.labelB1C1Sel4.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel4.TabIndex = 0;
            this.labelB1C1Sel4.Text = "4";
            this.labelB1C1Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel27
            this.textBoxB1C1Sel27.Location = new System.Drawing.Point(368, 66);
            this.textBoxB1C1Sel27.Name = "textBoxB1C1Sel27";
            this.textBoxB1C1Sel27.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel27.TabIndex = 11227;
            this.textBoxB1C1Sel27.Tag = "";
            this.textBoxB1C1Sel27.Text = "";
            // labelB1C1Sel27
            this.labelB1C1Sel27.Location = new System.Drawing.Point(352, 66);
            this.labelB1C1Sel27.Name = "labelB1C1Sel27";
            this.labelB1C1Sel27.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel27.TabIndex = 0;
            this.labelB1C1Sel27.Text = "27";
            this.labelB1C1Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel19
            this.textBoxB1C1Sel19.Location = new System.Drawing.Point(256, 66);
            this.textBoxB1C1Sel19.Name = "textBoxB1C1Sel19";
            this.textBoxB1C1Sel19.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel19.TabIndex = 11219;
            this.textBoxB1C1Sel19.Tag = "";
            this.textBoxB1C1Sel19.Text = "";
            // labelB1C1Sel19
            this.labelB1C1Sel19.Location = new System.Drawing.Point(240, 66);
            this.labelB1C1Sel19.Name = "labelB1C1Sel19";
            this.labelB1C1Sel19.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel19.TabIndex = 0;
            this.labelB1C1Sel19.Text = "19";
            this.labelB1C1Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel11
            this.textBoxB1C1Sel11.Location = new System.Drawing.Point(145, 66);
            this.textBoxB1C1Sel11.Name = "textBoxB1C1Sel11";
            this.textBoxB1C1Sel11.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel11.TabIndex = 11211;
            this.textBoxB1C1Sel11.Tag = "";
            this.textBoxB1C1Sel11.Text = "";
            // labelB1C1Sel11
            this.labelB1C1Sel11.Location = new System.Drawing.Point(128, 66);
            this.labelB1C1Sel11.Name = "labelB1C1Sel11";
            this.labelB1C1Sel11.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel11.TabIndex = 0;
            this.labelB1C1Sel11.Text = "11";
            this.labelB1C1Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel3
            this.textBoxB1C1Sel3.Location = new System.Drawing.Point(33, 66);
            this.textBoxB1C1Sel3.Name = "textBoxB1C1Sel3";
            this.textBoxB1C1Sel3.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel3.TabIndex = 11203;
            this.textBoxB1C1Sel3.Tag = "";
            this.textBoxB1C1Sel3.Text = "";
            // labelB1C1Sel3
            this.labelB1C1Sel3.Location = new System.Drawing.Point(16, 66);
            this.labelB1C1Sel3.Name = "labelB1C1Sel3";
            this.labelB1C1Sel3.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel3.TabIndex = 0;
            this.labelB1C1Sel3.Text = "3";
            this.labelB1C1Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel26
            this.textBoxB1C1Sel26.Location = new System.Drawing.Point(368, 44);
            this.textBoxB1C1Sel26.Name = "textBoxB1C1Sel26";
            this.textBoxB1C1Sel26.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel26.TabIndex = 11226;
            this.textBoxB1C1Sel26.Tag = "";
            this.textBoxB1C1Sel26.Text = "";
            // labelB1C1Sel26
            this.labelB1C1Sel26.Location = new System.Drawing.Point(352, 44);
            this.labelB1C1Sel26.Name = "labelB1C1Sel26";
            this.labelB1C1Sel26.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel26.TabIndex = 0;
            this.labelB1C1Sel26.Text = "26";
            this.labelB1C1Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel18
            this.textBoxB1C1Sel18.Location = new System.Drawing.Point(256, 44);
            this.textBoxB1C1Sel18.Name = "textBoxB1C1Sel18";
            this.textBoxB1C1Sel18.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel18.TabIndex = 11218;
            this.textBoxB1C1Sel18.Tag = "";
            this.textBoxB1C1Sel18.Text = "";
            // labelB1C1Sel18
            this.labelB1C1Sel18.Location = new System.Drawing.Point(240, 44);
            this.labelB1C1Sel18.Name = "labelB1C1Sel18";
            this.labelB1C1Sel18.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel18.TabIndex = 0;
            this.labelB1C1Sel18.Text = "18";
            this.labelB1C1Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel10
            this.textBoxB1C1Sel10.Location = new System.Drawing.Point(145, 44);
            this.textBoxB1C1Sel10.Name = "textBoxB1C1Sel10";
            this.textBoxB1C1Sel10.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel10.TabIndex = 11210;
            this.textBoxB1C1Sel10.Tag = "";
            this.textBoxB1C1Sel10.Text = "";
            // labelB1C1Sel10
            this.labelB1C1Sel10.Location = new System.Drawing.Point(128, 44);
            this.labelB1C1Sel10.Name = "labelB1C1Sel10";
            this.labelB1C1Sel10.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel10.TabIndex = 0;
            this.labelB1C1Sel10.Text = "10";
            this.labelB1C1Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel2
            this.textBoxB1C1Sel2.Location = new System.Drawing.Point(33, 44);
            this.textBoxB1C1Sel2.Name = "textBoxB1C1Sel2";
            this.textBoxB1C1Sel2.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel2.TabIndex = 11202;
            this.textBoxB1C1Sel2.Tag = "";
            this.textBoxB1C1Sel2.Text = "";
            // labelB1C1Sel2
            this.labelB1C1Sel2.Location = new System.Drawing.Point(16, 44);
            this.labelB1C1Sel2.Name = "labelB1C1Sel2";
            this.labelB1C1Sel2.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel2.TabIndex = 0;
            this.labelB1C1Sel2.Text = "2";
            this.labelB1C1Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel25
            this.textBoxB1C1Sel25.Location = new System.Drawing.Point(368, 22);
            this.textBoxB1C1Sel25.Name = "textBoxB1C1Sel25";
            this.textBoxB1C1Sel25.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel25.TabIndex = 11225;
            this.textBoxB1C1Sel25.Tag = "";
            this.textBoxB1C1Sel25.Text = "";
            // labelB1C1Sel25
            this.labelB1C1Sel25.Location = new System.Drawing.Point(352, 22);
            this.labelB1C1Sel25.Name = "labelB1C1Sel25";
            this.labelB1C1Sel25.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel25.TabIndex = 0;
            this.labelB1C1Sel25.Text = "25";
            this.labelB1C1Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel17
            this.textBoxB1C1Sel17.Location = new System.Drawing.Point(256, 22);
            this.textBoxB1C1Sel17.Name = "textBoxB1C1Sel17";
            this.textBoxB1C1Sel17.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel17.TabIndex = 11217;
            this.textBoxB1C1Sel17.Tag = "";
            this.textBoxB1C1Sel17.Text = "";
            // labelB1C1Sel17
            this.labelB1C1Sel17.Location = new System.Drawing.Point(240, 22);
            this.labelB1C1Sel17.Name = "labelB1C1Sel17";
            this.labelB1C1Sel17.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel17.TabIndex = 0;
            this.labelB1C1Sel17.Text = "17";
            this.labelB1C1Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel9
            this.textBoxB1C1Sel9.Location = new System.Drawing.Point(145, 22);
            this.textBoxB1C1Sel9.Name = "textBoxB1C1Sel9";
            this.textBoxB1C1Sel9.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel9.TabIndex = 11209;
            this.textBoxB1C1Sel9.Tag = "";
            this.textBoxB1C1Sel9.Text = "";
            // labelB1C1Sel9
            this.labelB1C1Sel9.Location = new System.Drawing.Point(128, 22);
            this.labelB1C1Sel9.Name = "labelB1C1Sel9";
            this.labelB1C1Sel9.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel9.TabIndex = 0;
            this.labelB1C1Sel9.Text = "9";
            this.labelB1C1Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C1Sel1
            this.textBoxB1C1Sel1.Location = new System.Drawing.Point(33, 22);
            this.textBoxB1C1Sel1.Name = "textBoxB1C1Sel1";
            this.textBoxB1C1Sel1.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel1.TabIndex = 11201;
            this.textBoxB1C1Sel1.Tag = "";
            this.textBoxB1C1Sel1.Text = "";
            // labelB1C1Sel1
            this.labelB1C1Sel1.Location = new System.Drawing.Point(16, 22);
            this.labelB1C1Sel1.Name = "labelB1C1Sel1";
            this.labelB1C1Sel1.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel1.TabIndex = 0;
            this.labelB1C1Sel1.Text = "1";
            this.labelB1C1Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // groupB1C1Control
            this.groupB1C1Control.Controls.Add(this.upDownB1C1Step);
            this.groupB1C1Control.Controls.Add(this.upDownB1C1Min);
            this.groupB1C1Control.Controls.Add(this.upDownB1C1Max);
            this.groupB1C1Control.Controls.Add(this.textBoxB1C1Label);
            this.groupB1C1Control.Controls.Add(this.labelB1C1Label);
            this.groupB1C1Control.Controls.Add(this.labelB1C1Step);
            this.groupB1C1Control.Controls.Add(this.labelB1C1Min);
            this.groupB1C1Control.Controls.Add(this.labelB1C1Max);
            this.groupB1C1Control.Location = new System.Drawing.Point(8, 7);
            this.groupB1C1Control.Name = "groupB1C1Control";
            this.groupB1C1Control.Size = new System.Drawing.Size(463, 54);
            this.groupB1C1Control.TabIndex = 0;
            this.groupB1C1Control.TabStop = false;
            this.groupB1C1Control.Text = "Control";
            // upDownB1C1Step
            this.upDownB1C1Step.DecimalPlaces = 1;
            this.upDownB1C1Step.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.upDownB1C1Step.Location = new System.Drawing.Point(209, 24);
            this.upDownB1C1Step.Name = "upDownB1C1Step";
            this.upDownB1C1Step.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C1Step.TabIndex = 11103;
            this.upDownB1C1Step.Tag = "";
            this.upDownB1C1Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // upDownB1C1Min
            this.upDownB1C1Min.DecimalPlaces = 1;
            this.upDownB1C1Min.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.upDownB1C1Min.Location = new System.Drawing.Point(122, 24);
            this.upDownB1C1Min.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.upDownB1C1Min.Minimum = new decimal(new int[] {
            605,
            0,
            0,
            -2147418112});
            this.upDownB1C1Min.Name = "upDownB1C1Min";
            this.upDownB1C1Min.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C1Min.TabIndex = 11102;
            this.upDownB1C1Min.Tag = "";
            this.upDownB1C1Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // upDownB1C1Max
            this.upDownB1C1Max.DecimalPlaces = 1;
            this.upDownB1C1Max.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.upDownB1C1Max.Location = new System.Drawing.Point(42, 24);
            this.upDownB1C1Max.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.upDownB1C1Max.Minimum = new decimal(new int[] {
            605,
            0,
            0,
            -2147418112});
            this.upDownB1C1Max.Name = "upDownB1C1Max";
            this.upDownB1C1Max.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C1Max.TabIndex = 11101;
            this.upDownB1C1Max.Tag = "";
            this.upDownB1C1Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // textBoxB1C1Label
            this.textBoxB1C1Label.Location = new System.Drawing.Point(307, 24);
            this.textBoxB1C1Label.Name = "textBoxB1C1Label";
            this.textBoxB1C1Label.Size = new System.Drawing.Size(150, 19);
            this.textBoxB1C1Label.TabIndex = 11104;
            this.textBoxB1C1Label.Tag = "";
            this.textBoxB1C1Label.Text = "";
            // labelB1C1Label
            this.labelB1C1Label.Location = new System.Drawing.Point(269, 25);
            this.labelB1C1Label.Name = "labelB1C1Label";
            this.labelB1C1Label.Size = new System.Drawing.Size(32, 15);
            this.labelB1C1Label.TabIndex = 0;
            this.labelB1C1Label.Text = "Label";
            this.labelB1C1Label.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // labelB1C1Step
            this.labelB1C1Step.Location = new System.Drawing.Point(171, 24);
            this.labelB1C1Step.Name = "labelB1C1Step";
            this.labelB1C1Step.Size = new System.Drawing.Size(32, 15);
            this.labelB1C1Step.TabIndex = 0;
            this.labelB1C1Step.Text = "Step";
            this.labelB1C1Step.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // labelB1C1Min
            this.labelB1C1Min.Location = new System.Drawing.Point(84, 24);
            this.labelB1C1Min.Name = "labelB1C1Min";
            this.labelB1C1Min.Size = new System.Drawing.Size(32, 15);
            this.labelB1C1Min.TabIndex = 0;
            this.labelB1C1Min.Text = "Min";
            this.labelB1C1Min.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // labelB1C1Max
            this.labelB1C1Max.Location = new System.Drawing.Point(4, 24);
            this.labelB1C1Max.Name = "labelB1C1Max";
            this.labelB1C1Max.Size = new System.Drawing.Size(32, 15);
            this.labelB1C1Max.TabIndex = 0;
            this.labelB1C1Max.Text = "Max";
            this.labelB1C1Max.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // tabPageB1C2
            this.tabPageB1C2.Controls.Add(this.groupB1C2Selector);
            this.tabPageB1C2.Controls.Add(this.groupB1C2Control);
            this.tabPageB1C2.Location = new System.Drawing.Point(4, 24);
            this.tabPageB1C2.Name = "tabPageB1C2";
            this.tabPageB1C2.Size = new System.Drawing.Size(478, 278);
            this.tabPageB1C2.TabIndex = 3;
            this.tabPageB1C2.Tag = "Control 2";
            this.tabPageB1C2.Text = "Control 2";
            this.tabPageB1C2.Visible = false;
            // groupB1C2Selector
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel32);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel32);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel24);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel24);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel16);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel16);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel8);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel8);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel31);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel31);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel23);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel23);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel15);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel15);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel7);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel7);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel30);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel30);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel22);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel22);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel14);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel14);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel6);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel6);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel29);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel29);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel21);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel21);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel13);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel13);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel5);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel5);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel28);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel28);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel20);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel20);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel12);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel12);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel4);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel4);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel27);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel27);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel19);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel19);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel11);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel11);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel3);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel3);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel26);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel26);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel18);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel18);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel10);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel10);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel2);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel2);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel25);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel25);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel17);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel17);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel9);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel9);
            this.groupB1C2Selector.Controls.Add(this.textBoxB1C2Sel1);
            this.groupB1C2Selector.Controls.Add(this.labelB1C2Sel1);
            this.groupB1C2Selector.Enabled = false;
            this.groupB1C2Selector.Location = new System.Drawing.Point(8, 70);
            this.groupB1C2Selector.Name = "groupB1C2Selector";
            this.groupB1C2Selector.Size = new System.Drawing.Size(463, 205);
            this.groupB1C2Selector.TabIndex = 0;
            this.groupB1C2Selector.TabStop = false;
            this.groupB1C2Selector.Text = "Bank Selector";
            // textBoxB1C2Sel32
            this.textBoxB1C2Sel32.Location = new System.Drawing.Point(368, 177);
            this.textBoxB1C2Sel32.Name = "textBoxB1C2Sel32";
            this.textBoxB1C2Sel32.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel32.TabIndex = 12232;
            this.textBoxB1C2Sel32.Tag = "";
            this.textBoxB1C2Sel32.Text = "";
            // labelB1C2Sel32
            this.labelB1C2Sel32.Location = new System.Drawing.Point(352, 177);
            this.labelB1C2Sel32.Name = "labelB1C2Sel32";
            this.labelB1C2Sel32.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel32.TabIndex = 0;
            this.labelB1C2Sel32.Text = "32";
            this.labelB1C2Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel24
            this.textBoxB1C2Sel24.Location = new System.Drawing.Point(256, 177);
            this.textBoxB1C2Sel24.Name = "textBoxB1C2Sel24";
            this.textBoxB1C2Sel24.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel24.TabIndex = 12224;
            this.textBoxB1C2Sel24.Tag = "";
            this.textBoxB1C2Sel24.Text = "";
            // labelB1C2Sel24
            this.labelB1C2Sel24.Location = new System.Drawing.Point(240, 177);
            this.labelB1C2Sel24.Name = "labelB1C2Sel24";
            this.labelB1C2Sel24.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel24.TabIndex = 0;
            this.labelB1C2Sel24.Text = "24";
            this.labelB1C2Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel16
            this.textBoxB1C2Sel16.Location = new System.Drawing.Point(145, 177);
            this.textBoxB1C2Sel16.Name = "textBoxB1C2Sel16";
            this.textBoxB1C2Sel16.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel16.TabIndex = 12216;
            this.textBoxB1C2Sel16.Tag = "";
            this.textBoxB1C2Sel16.Text = "";
            // labelB1C2Sel16
            this.labelB1C2Sel16.Location = new System.Drawing.Point(128, 177);
            this.labelB1C2Sel16.Name = "labelB1C2Sel16";
            this.labelB1C2Sel16.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel16.TabIndex = 0;
            this.labelB1C2Sel16.Text = "16";
            this.labelB1C2Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel8
            this.textBoxB1C2Sel8.Location = new System.Drawing.Point(33, 177);
            this.textBoxB1C2Sel8.Name = "textBoxB1C2Sel8";
            this.textBoxB1C2Sel8.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel8.TabIndex = 12208;
            this.textBoxB1C2Sel8.Tag = "";
            this.textBoxB1C2Sel8.Text = "";
            // labelB1C2Sel8
            this.labelB1C2Sel8.Location = new System.Drawing.Point(16, 177);
            this.labelB1C2Sel8.Name = "labelB1C2Sel8";
            this.labelB1C2Sel8.Size = new System.Drawing.Size(16, 19);
            this.labelB1C2Sel8.TabIndex = 0;
            this.labelB1C2Sel8.Text = "8";
            this.labelB1C2Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel31
            this.textBoxB1C2Sel31.Location = new System.Drawing.Point(368, 155);
            this.textBoxB1C2Sel31.Name = "textBoxB1C2Sel31";
            this.textBoxB1C2Sel31.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel31.TabIndex = 12231;
            this.textBoxB1C2Sel31.Tag = "";
            this.textBoxB1C2Sel31.Text = "";
            // labelB1C2Sel31
            this.labelB1C2Sel31.Location = new System.Drawing.Point(352, 155);
            this.labelB1C2Sel31.Name = "labelB1C2Sel31";
            this.labelB1C2Sel31.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel31.TabIndex = 0;
            this.labelB1C2Sel31.Text = "31";
            this.labelB1C2Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel23
            this.textBoxB1C2Sel23.Location = new System.Drawing.Point(256, 155);
            this.textBoxB1C2Sel23.Name = "textBoxB1C2Sel23";
            this.textBoxB1C2Sel23.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel23.TabIndex = 12223;
            this.textBoxB1C2Sel23.Tag = "";
            this.textBoxB1C2Sel23.Text = "";
            // labelB1C2Sel23
            this.labelB1C2Sel23.Location = new System.Drawing.Point(240, 155);
            this.labelB1C2Sel23.Name = "labelB1C2Sel23";
            this.labelB1C2Sel23.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel23.TabIndex = 0;
            this.labelB1C2Sel23.Text = "23";
            this.labelB1C2Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel15
            this.textBoxB1C2Sel15.Location = new System.Drawing.Point(145, 155);
            this.textBoxB1C2Sel15.Name = "textBoxB1C2Sel15";
            this.textBoxB1C2Sel15.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel15.TabIndex = 12215;
            this.textBoxB1C2Sel15.Tag = "";
            this.textBoxB1C2Sel15.Text = "";
            // labelB1C2Sel15
            this.labelB1C2Sel15.Location = new System.Drawing.Point(128, 155);
            this.labelB1C2Sel15.Name = "labelB1C2Sel15";
            this.labelB1C2Sel15.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel15.TabIndex = 0;
            this.labelB1C2Sel15.Text = "15";
            this.labelB1C2Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel7
            this.textBoxB1C2Sel7.Location = new System.Drawing.Point(33, 155);
            this.textBoxB1C2Sel7.Name = "textBoxB1C2Sel7";
            this.textBoxB1C2Sel7.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel7.TabIndex = 12207;
            this.textBoxB1C2Sel7.Tag = "";
            this.textBoxB1C2Sel7.Text = "";
            // labelB1C2Sel7
            this.labelB1C2Sel7.Location = new System.Drawing.Point(16, 155);
            this.labelB1C2Sel7.Name = "labelB1C2Sel7";
            this.labelB1C2Sel7.Size = new System.Drawing.Size(16, 19);
            this.labelB1C2Sel7.TabIndex = 0;
            this.labelB1C2Sel7.Text = "7";
            this.labelB1C2Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel30
            this.textBoxB1C2Sel30.Location = new System.Drawing.Point(368, 133);
            this.textBoxB1C2Sel30.Name = "textBoxB1C2Sel30";
            this.textBoxB1C2Sel30.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel30.TabIndex = 12230;
            this.textBoxB1C2Sel30.Tag = "";
            this.textBoxB1C2Sel30.Text = "";
            // labelB1C2Sel30
            this.labelB1C2Sel30.Location = new System.Drawing.Point(352, 133);
            this.labelB1C2Sel30.Name = "labelB1C2Sel30";
            this.labelB1C2Sel30.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel30.TabIndex = 0;
            this.labelB1C2Sel30.Text = "30";
            this.labelB1C2Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel22
            this.textBoxB1C2Sel22.Location = new System.Drawing.Point(256, 133);
            this.textBoxB1C2Sel22.Name = "textBoxB1C2Sel22";
            this.textBoxB1C2Sel22.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel22.TabIndex = 12222;
            this.textBoxB1C2Sel22.Tag = "";
            this.textBoxB1C2Sel22.Text = "";
            // labelB1C2Sel22
            this.labelB1C2Sel22.Location = new System.Drawing.Point(240, 133);
            this.labelB1C2Sel22.Name = "labelB1C2Sel22";
            this.labelB1C2Sel22.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel22.TabIndex = 0;
            this.labelB1C2Sel22.Text = "22";
            this.labelB1C2Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel14
            this.textBoxB1C2Sel14.Location = new System.Drawing.Point(145, 133);
            this.textBoxB1C2Sel14.Name = "textBoxB1C2Sel14";
            this.textBoxB1C2Sel14.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel14.TabIndex = 12214;
            this.textBoxB1C2Sel14.Tag = "";
            this.textBoxB1C2Sel14.Text = "";
            // labelB1C2Sel14
            this.labelB1C2Sel14.Location = new System.Drawing.Point(128, 133);
            this.labelB1C2Sel14.Name = "labelB1C2Sel14";
            this.labelB1C2Sel14.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel14.TabIndex = 0;
            this.labelB1C2Sel14.Text = "14";
            this.labelB1C2Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel6
            this.textBoxB1C2Sel6.Location = new System.Drawing.Point(33, 133);
            this.textBoxB1C2Sel6.Name = "textBoxB1C2Sel6";
            this.textBoxB1C2Sel6.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel6.TabIndex = 12206;
            this.textBoxB1C2Sel6.Tag = "";
            this.textBoxB1C2Sel6.Text = "";
            // labelB1C2Sel6
            this.labelB1C2Sel6.Location = new System.Drawing.Point(16, 133);
            this.labelB1C2Sel6.Name = "labelB1C2Sel6";
            this.labelB1C2Sel6.Size = new System.Drawing.Size(16, 19);
            this.labelB1C2Sel6.TabIndex = 0;
            this.labelB1C2Sel6.Text = "6";
            this.labelB1C2Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel29
            this.textBoxB1C2Sel29.Location = new System.Drawing.Point(368, 111);
            this.textBoxB1C2Sel29.Name = "textBoxB1C2Sel29";
            this.textBoxB1C2Sel29.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel29.TabIndex = 12229;
            this.textBoxB1C2Sel29.Tag = "";
            this.textBoxB1C2Sel29.Text = "";
            // labelB1C2Sel29
            this.labelB1C2Sel29.Location = new System.Drawing.Point(352, 111);
            this.labelB1C2Sel29.Name = "labelB1C2Sel29";
            this.labelB1C2Sel29.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel29.TabIndex = 0;
            this.labelB1C2Sel29.Text = "29";
            this.labelB1C2Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel21
            this.textBoxB1C2Sel21.Location = new System.Drawing.Point(256, 111);
            this.textBoxB1C2Sel21.Name = "textBoxB1C2Sel21";
            this.textBoxB1C2Sel21.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel21.TabIndex = 12221;
            this.textBoxB1C2Sel21.Tag = "";
            this.textBoxB1C2Sel21.Text = "";
            // labelB1C2Sel21
            this.labelB1C2Sel21.Location = new System.Drawing.Point(240, 111);
            this.labelB1C2Sel21.Name = "labelB1C2Sel21";
            this.labelB1C2Sel21.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel21.TabIndex = 0;
            this.labelB1C2Sel21.Text = "21";
            this.labelB1C2Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel13
            this.textBoxB1C2Sel13.Location = new System.Drawing.Point(145, 111);
            this.textBoxB1C2Sel13.Name = "textBoxB1C2Sel13";
            this.textBoxB1C2Sel13.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel13.TabIndex = 12213;
            this.textBoxB1C2Sel13.Tag = "";
            this.textBoxB1C2Sel13.Text = "";
            // labelB1C2Sel13
            this.labelB1C2Sel13.Location = new System.Drawing.Point(128, 111);
            this.labelB1C2Sel13.Name = "labelB1C2Sel13";
            this.labelB1C2Sel13.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel13.TabIndex = 0;
            this.labelB1C2Sel13.Text = "13";
            this.labelB1C2Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel5
            this.textBoxB1C2Sel5.Location = new System.Drawing.Point(33, 111);
            this.textBoxB1C2Sel5.Name = "textBoxB1C2Sel5";
            this.textBoxB1C2Sel5.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel5.TabIndex = 12205;
            this.textBoxB1C2Sel5.Tag = "";
            this.textBoxB1C2Sel5.Text = "";
            // labelB1C2Sel5
            this.labelB1C2Sel5.Location = new System.Drawing.Point(16, 111);
            this.labelB1C2Sel5.Name = "labelB1C2Sel5";
            this.labelB1C2Sel5.Size = new System.Drawing.Size(16, 19);
            this.labelB1C2Sel5.TabIndex = 0;
            this.labelB1C2Sel5.Text = "5";
            this.labelB1C2Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel28
            this.textBoxB1C2Sel28.Location = new System.Drawing.Point(368, 89);
            this.textBoxB1C2Sel28.Name = "textBoxB1C2Sel28";
            this.textBoxB1C2Sel28.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel28.TabIndex = 12228;
            this.textBoxB1C2Sel28.Tag = "";
            this.textBoxB1C2Sel28.Text = "";
            // labelB1C2Sel28
            this.labelB1C2Sel28.Location = new System.Drawing.Point(352, 89);
            this.labelB1C2Sel28.Name = "labelB1C2Sel28";
            this.labelB1C2Sel28.Size = new System.Drawing.Size(24, 19);
            this.labelB1C2Sel28.TabIndex = 0;
            this.labelB1C2Sel28.Text = "28";
            this.labelB1C2Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C2Sel20
            this.textBoxB1C2Sel20.Location = new System.Drawing.Point(256, 89);
            this.textBoxB1C2Sel20.Name = "textBoxB1C2Sel20";
            this.textBoxB1C2Sel20.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C2Sel20.TabIndex = 12220;
            this.textBoxB1C2Sel20.Tag = "";
            this.textBoxB1C2Sel20.Text = "";
            // labelB1C2Sel20
            this.labelB1C2Sel20.Location = new System.Drawing.Point(240, 89);
        }
	}
}
