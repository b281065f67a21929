/*
 * Sets positions, sizes, tab order and numeric bounds for B1C3 and B1C4 fields.
 */
namespace Norvivex.Creator.Forms {
    public partial class DuploPropertyForm : System.Windows.Forms.Form {
        /// <summary>
        /// The decimal bit arrays give a 0.5 increment and a spinner range of -60.5 to 12.
        /// </summary>
        private void InitializeComponentPart5() {
            int[] decimalBits;
            this.labelB1C3Sel10.Text = "10";
            this.labelB1C3Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C3Sel2
            this.textBoxB1C3Sel2.Location = new System.Drawing.Point(33, 44);
            this.textBoxB1C3Sel2.Name = "textBoxB1C3Sel2";
            this.textBoxB1C3Sel2.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C3Sel2.TabIndex = 13202;
            this.textBoxB1C3Sel2.Tag = "";
            this.textBoxB1C3Sel2.Text = "";
            // labelB1C3Sel2
            this.labelB1C3Sel2.Location = new System.Drawing.Point(16, 44);
            this.labelB1C3Sel2.Name = "labelB1C3Sel2";
            this.labelB1C3Sel2.Size = new System.Drawing.Size(16, 19);
            this.labelB1C3Sel2.TabIndex = 0;
            this.labelB1C3Sel2.Text = "2";
            this.labelB1C3Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C3Sel25
            this.textBoxB1C3Sel25.Location = new System.Drawing.Point(368, 22);
            this.textBoxB1C3Sel25.Name = "textBoxB1C3Sel25";
            this.textBoxB1C3Sel25.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C3Sel25.TabIndex = 13225;
            this.textBoxB1C3Sel25.Tag = "";
            this.textBoxB1C3Sel25.Text = "";
            // labelB1C3Sel25
            this.labelB1C3Sel25.Location = new System.Drawing.Point(352, 22);
            this.labelB1C3Sel25.Name = "labelB1C3Sel25";
            this.labelB1C3Sel25.Size = new System.Drawing.Size(24, 19);
            this.labelB1C3Sel25.TabIndex = 0;
            this.labelB1C3Sel25.Text = "25";
            this.labelB1C3Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C3Sel17
            this.textBoxB1C3Sel17.Location = new System.Drawing.Point(256, 22);
            this.textBoxB1C3Sel17.Name = "textBoxB1C3Sel17";
            this.textBoxB1C3Sel17.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C3Sel17.TabIndex = 13217;
            this.textBoxB1C3Sel17.Tag = "";
            this.textBoxB1C3Sel17.Text = "";
            // labelB1C3Sel17
            this.labelB1C3Sel17.Location = new System.Drawing.Point(240, 22);
            this.labelB1C3Sel17.Name = "labelB1C3Sel17";
            this.labelB1C3Sel17.Size = new System.Drawing.Size(24, 19);
            this.labelB1C3Sel17.TabIndex = 0;
            this.labelB1C3Sel17.Text = "17";
            this.labelB1C3Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C3Sel9
            this.textBoxB1C3Sel9.Location = new System.Drawing.Point(145, 22);
            this.textBoxB1C3Sel9.Name = "textBoxB1C3Sel9";
            this.textBoxB1C3Sel9.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C3Sel9.TabIndex = 13209;
            this.textBoxB1C3Sel9.Tag = "";
            this.textBoxB1C3Sel9.Text = "";
            // labelB1C3Sel9
            this.labelB1C3Sel9.Location = new System.Drawing.Point(128, 22);
            this.labelB1C3Sel9.Name = "labelB1C3Sel9";
            this.labelB1C3Sel9.Size = new System.Drawing.Size(24, 19);
            this.labelB1C3Sel9.TabIndex = 0;
            this.labelB1C3Sel9.Text = "9";
            this.labelB1C3Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C3Sel1
            this.textBoxB1C3Sel1.Location = new System.Drawing.Point(33, 22);
            this.textBoxB1C3Sel1.Name = "textBoxB1C3Sel1";
            this.textBoxB1C3Sel1.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C3Sel1.TabIndex = 13201;
            this.textBoxB1C3Sel1.Tag = "";
            this.textBoxB1C3Sel1.Text = "";
            // labelB1C3Sel1
            this.labelB1C3Sel1.Location = new System.Drawing.Point(16, 22);
            this.labelB1C3Sel1.Name = "labelB1C3Sel1";
            this.labelB1C3Sel1.Size = new System.Drawing.Size(16, 19);
            this.labelB1C3Sel1.TabIndex = 0;
            this.labelB1C3Sel1.Text = "1";
            this.labelB1C3Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // groupB1C3Control
            this.groupB1C3Control.Controls.Add(this.upDownB1C3Step);
            this.groupB1C3Control.Controls.Add(this.upDownB1C3Min);
            this.groupB1C3Control.Controls.Add(this.upDownB1C3Max);
            this.groupB1C3Control.Controls.Add(this.textBoxB1C3Label);
            this.groupB1C3Control.Controls.Add(this.labelB1C3Label);
            this.groupB1C3Control.Controls.Add(this.labelB1C3Step);
            this.groupB1C3Control.Controls.Add(this.labelB1C3Min);
            this.groupB1C3Control.Controls.Add(this.labelB1C3Max);
            this.groupB1C3Control.Location = new System.Drawing.Point(8, 7);
            this.groupB1C3Control.Name = "groupB1C3Control";
            this.groupB1C3Control.Size = new System.Drawing.Size(463, 54);
            this.groupB1C3Control.TabIndex = 0;
            this.groupB1C3Control.TabStop = false;
            this.groupB1C3Control.Text = "Control";
            // upDownB1C3Step
            this.upDownB1C3Step.DecimalPlaces = 1;
            System.Windows.Forms.NumericUpDown b1c3StepForIncrement = this.upDownB1C3Step;
            decimalBits = new int[4];
            decimalBits[0] = 5;
            decimalBits[3] = 65536;
            b1c3StepForIncrement.Increment = new System.Decimal(decimalBits);
            this.upDownB1C3Step.Location = new System.Drawing.Point(209, 24);
            this.upDownB1C3Step.Name = "upDownB1C3Step";
            this.upDownB1C3Step.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C3Step.TabIndex = 13103;
            this.upDownB1C3Step.Tag = "";
            this.upDownB1C3Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // upDownB1C3Min
            this.upDownB1C3Min.DecimalPlaces = 1;
            System.Windows.Forms.NumericUpDown b1c3MinForIncrement = this.upDownB1C3Min;
            decimalBits = new int[4];
            decimalBits[0] = 5;
            decimalBits[3] = 65536;
            b1c3MinForIncrement.Increment = new System.Decimal(decimalBits);
            this.upDownB1C3Min.Location = new System.Drawing.Point(122, 24);
            System.Windows.Forms.NumericUpDown b1c3MinForMaximum = this.upDownB1C3Min;
            decimalBits = new int[4];
            decimalBits[0] = 12;
            b1c3MinForMaximum.Maximum = new System.Decimal(decimalBits);
            System.Windows.Forms.NumericUpDown b1c3MinForMinimum = this.upDownB1C3Min;
            decimalBits = new int[4];
            decimalBits[0] = 605;
            decimalBits[3] = -2147418112;
            b1c3MinForMinimum.Minimum = new System.Decimal(decimalBits);
            this.upDownB1C3Min.Name = "upDownB1C3Min";
            this.upDownB1C3Min.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C3Min.TabIndex = 13102;
            this.upDownB1C3Min.Tag = "";
            this.upDownB1C3Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // upDownB1C3Max
            this.upDownB1C3Max.DecimalPlaces = 1;
            System.Windows.Forms.NumericUpDown b1c3MaxForIncrement = this.upDownB1C3Max;
            decimalBits = new int[4];
            decimalBits[0] = 5;
            decimalBits[3] = 65536;
            b1c3MaxForIncrement.Increment = new System.Decimal(decimalBits);
            this.upDownB1C3Max.Location = new System.Drawing.Point(42, 24);
            System.Windows.Forms.NumericUpDown b1c3MaxForMaximum = this.upDownB1C3Max;
            decimalBits = new int[4];
            decimalBits[0] = 12;
            b1c3MaxForMaximum.Maximum = new System.Decimal(decimalBits);
            System.Windows.Forms.NumericUpDown b1c3MaxForMinimum = this.upDownB1C3Max;
            decimalBits = new int[4];
            decimalBits[0] = 605;
            decimalBits[3] = -2147418112;
            b1c3MaxForMinimum.Minimum = new System.Decimal(decimalBits);
            this.upDownB1C3Max.Name = "upDownB1C3Max";
            this.upDownB1C3Max.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C3Max.TabIndex = 13101;
            this.upDownB1C3Max.Tag = "";
            this.upDownB1C3Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // textBoxB1C3Label
            this.textBoxB1C3Label.Location = new System.Drawing.Point(307, 24);
            this.textBoxB1C3Label.Name = "textBoxB1C3Label";
            this.textBoxB1C3Label.Size = new System.Drawing.Size(150, 19);
            this.textBoxB1C3Label.TabIndex = 13104;
            this.textBoxB1C3Label.Tag = "";
            this.textBoxB1C3Label.Text = "";
            // labelB1C3Label
            this.labelB1C3Label.Location = new System.Drawing.Point(269, 25);
            this.labelB1C3Label.Name = "labelB1C3Label";
            this.labelB1C3Label.Size = new System.Drawing.Size(32, 15);
            this.labelB1C3Label.TabIndex = 0;
            this.labelB1C3Label.Text = "Label";
            this.labelB1C3Label.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // labelB1C3Step
            this.labelB1C3Step.Location = new System.Drawing.Point(171, 24);
            this.labelB1C3Step.Name = "labelB1C3Step";
            this.labelB1C3Step.Size = new System.Drawing.Size(32, 15);
            this.labelB1C3Step.TabIndex = 0;
            this.labelB1C3Step.Text = "Step";
            this.labelB1C3Step.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // labelB1C3Min
            this.labelB1C3Min.Location = new System.Drawing.Point(84, 24);
            this.labelB1C3Min.Name = "labelB1C3Min";
            this.labelB1C3Min.Size = new System.Drawing.Size(32, 15);
            this.labelB1C3Min.TabIndex = 0;
            this.labelB1C3Min.Text = "Min";
            this.labelB1C3Min.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // labelB1C3Max
            this.labelB1C3Max.Location = new System.Drawing.Point(4, 24);
            this.labelB1C3Max.Name = "labelB1C3Max";
            this.labelB1C3Max.Size = new System.Drawing.Size(32, 15);
            this.labelB1C3Max.TabIndex = 0;
            this.labelB1C3Max.Text = "Max";
            this.labelB1C3Max.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // tabPageB1C4
            this.tabPageB1C4.Controls.Add(this.groupB1C4Selector);
            this.tabPageB1C4.Controls.Add(this.groupB1C4Control);
            this.tabPageB1C4.Location = new System.Drawing.Point(4, 24);
            this.tabPageB1C4.Name = "tabPageB1C4";
            this.tabPageB1C4.Size = new System.Drawing.Size(478, 278);
            this.tabPageB1C4.TabIndex = 2;
            this.tabPageB1C4.Tag = "Control 4";
            this.tabPageB1C4.Text = "Control 4";
            this.tabPageB1C4.Visible = false;
            // groupB1C4Selector
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel32);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel32);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel24);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel24);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel16);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel16);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel8);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel8);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel31);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel31);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel23);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel23);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel15);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel15);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel7);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel7);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel30);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel30);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel22);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel22);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel14);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel14);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel6);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel6);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel29);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel29);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel21);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel21);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel13);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel13);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel5);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel5);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel28);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel28);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel20);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel20);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel12);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel12);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel4);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel4);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel27);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel27);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel19);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel19);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel11);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel11);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel3);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel3);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel26);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel26);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel18);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel18);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel10);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel10);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel2);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel2);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel25);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel25);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel17);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel17);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel9);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel9);
            this.groupB1C4Selector.Controls.Add(this.textBoxB1C4Sel1);
            this.groupB1C4Selector.Controls.Add(this.labelB1C4Sel1);
            this.groupB1C4Selector.Enabled = false;
            this.groupB1C4Selector.Location = new System.Drawing.Point(8, 70);
            this.groupB1C4Selector.Name = "groupB1C4Selector";
            this.groupB1C4Selector.Size = new System.Drawing.Size(463, 205);
            this.groupB1C4Selector.TabIndex = 0;
            this.groupB1C4Selector.TabStop = false;
            this.groupB1C4Selector.Text = "Bank Selector";
            // textBoxB1C4Sel32
            this.textBoxB1C4Sel32.Location = new System.Drawing.Point(368, 177);
            this.textBoxB1C4Sel32.Name = "textBoxB1C4Sel32";
            this.textBoxB1C4Sel32.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel32.TabIndex = 14232;
            this.textBoxB1C4Sel32.Tag = "";
            this.textBoxB1C4Sel32.Text = "";
            // labelB1C4Sel32
            this.labelB1C4Sel32.Location = new System.Drawing.Point(352, 177);
            this.labelB1C4Sel32.Name = "labelB1C4Sel32";
            this.labelB1C4Sel32.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel32.TabIndex = 0;
            this.labelB1C4Sel32.Text = "32";
            this.labelB1C4Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel24
            this.textBoxB1C4Sel24.Location = new System.Drawing.Point(256, 177);
            this.textBoxB1C4Sel24.Name = "textBoxB1C4Sel24";
            this.textBoxB1C4Sel24.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel24.TabIndex = 14224;
            this.textBoxB1C4Sel24.Tag = "";
            this.textBoxB1C4Sel24.Text = "";
            // labelB1C4Sel24
            this.labelB1C4Sel24.Location = new System.Drawing.Point(240, 177);
            this.labelB1C4Sel24.Name = "labelB1C4Sel24";
            this.labelB1C4Sel24.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel24.TabIndex = 0;
            this.labelB1C4Sel24.Text = "24";
            this.labelB1C4Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel16
            this.textBoxB1C4Sel16.Location = new System.Drawing.Point(145, 177);
            this.textBoxB1C4Sel16.Name = "textBoxB1C4Sel16";
            this.textBoxB1C4Sel16.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel16.TabIndex = 14216;
            this.textBoxB1C4Sel16.Tag = "";
            this.textBoxB1C4Sel16.Text = "";
            // labelB1C4Sel16
            this.labelB1C4Sel16.Location = new System.Drawing.Point(128, 177);
            this.labelB1C4Sel16.Name = "labelB1C4Sel16";
            this.labelB1C4Sel16.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel16.TabIndex = 0;
            this.labelB1C4Sel16.Text = "16";
            this.labelB1C4Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel8
            this.textBoxB1C4Sel8.Location = new System.Drawing.Point(33, 177);
            this.textBoxB1C4Sel8.Name = "textBoxB1C4Sel8";
            this.textBoxB1C4Sel8.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel8.TabIndex = 14208;
            this.textBoxB1C4Sel8.Tag = "";
            this.textBoxB1C4Sel8.Text = "";
            // labelB1C4Sel8
            this.labelB1C4Sel8.Location = new System.Drawing.Point(16, 177);
            this.labelB1C4Sel8.Name = "labelB1C4Sel8";
            this.labelB1C4Sel8.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel8.TabIndex = 0;
            this.labelB1C4Sel8.Text = "8";
            this.labelB1C4Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel31
            this.textBoxB1C4Sel31.Location = new System.Drawing.Point(368, 155);
            this.textBoxB1C4Sel31.Name = "textBoxB1C4Sel31";
            this.textBoxB1C4Sel31.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel31.TabIndex = 14231;
            this.textBoxB1C4Sel31.Tag = "";
            this.textBoxB1C4Sel31.Text = "";
            // labelB1C4Sel31
            this.labelB1C4Sel31.Location = new System.Drawing.Point(352, 155);
            this.labelB1C4Sel31.Name = "labelB1C4Sel31";
            this.labelB1C4Sel31.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel31.TabIndex = 0;
            this.labelB1C4Sel31.Text = "31";
            this.labelB1C4Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel23
            this.textBoxB1C4Sel23.Location = new System.Drawing.Point(256, 155);
            this.textBoxB1C4Sel23.Name = "textBoxB1C4Sel23";
            this.textBoxB1C4Sel23.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel23.TabIndex = 14223;
            this.textBoxB1C4Sel23.Tag = "";
            this.textBoxB1C4Sel23.Text = "";
            // labelB1C4Sel23
            this.labelB1C4Sel23.Location = new System.Drawing.Point(240, 155);
            this.labelB1C4Sel23.Name = "labelB1C4Sel23";
            this.labelB1C4Sel23.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel23.TabIndex = 0;
            this.labelB1C4Sel23.Text = "23";
            this.labelB1C4Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel15
            this.textBoxB1C4Sel15.Location = new System.Drawing.Point(145, 155);
            this.textBoxB1C4Sel15.Name = "textBoxB1C4Sel15";
            this.textBoxB1C4Sel15.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel15.TabIndex = 14215;
            this.textBoxB1C4Sel15.Tag = "";
            this.textBoxB1C4Sel15.Text = "";
            // labelB1C4Sel15
            this.labelB1C4Sel15.Location = new System.Drawing.Point(128, 155);
            this.labelB1C4Sel15.Name = "labelB1C4Sel15";
            this.labelB1C4Sel15.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel15.TabIndex = 0;
            this.labelB1C4Sel15.Text = "15";
            this.labelB1C4Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel7
            this.textBoxB1C4Sel7.Location = new System.Drawing.Point(33, 155);
            this.textBoxB1C4Sel7.Name = "textBoxB1C4Sel7";
            this.textBoxB1C4Sel7.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel7.TabIndex = 14207;
            this.textBoxB1C4Sel7.Tag = "";
            this.textBoxB1C4Sel7.Text = "";
            // labelB1C4Sel7
            this.labelB1C4Sel7.Location = new System.Drawing.Point(16, 155);
            this.labelB1C4Sel7.Name = "labelB1C4Sel7";
            this.labelB1C4Sel7.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel7.TabIndex = 0;
            this.labelB1C4Sel7.Text = "7";
            this.labelB1C4Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel30
            this.textBoxB1C4Sel30.Location = new System.Drawing.Point(368, 133);
            this.textBoxB1C4Sel30.Name = "textBoxB1C4Sel30";
            this.textBoxB1C4Sel30.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel30.TabIndex = 14230;
            this.textBoxB1C4Sel30.Tag = "";
            this.textBoxB1C4Sel30.Text = "";
            // labelB1C4Sel30
            this.labelB1C4Sel30.Location = new System.Drawing.Point(352, 133);
            this.labelB1C4Sel30.Name = "labelB1C4Sel30";
            this.labelB1C4Sel30.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel30.TabIndex = 0;
            this.labelB1C4Sel30.Text = "30";
            this.labelB1C4Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel22
            this.textBoxB1C4Sel22.Location = new System.Drawing.Point(256, 133);
            this.textBoxB1C4Sel22.Name = "textBoxB1C4Sel22";
            this.textBoxB1C4Sel22.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel22.TabIndex = 14222;
            this.textBoxB1C4Sel22.Tag = "";
            this.textBoxB1C4Sel22.Text = "";
            // labelB1C4Sel22
            this.labelB1C4Sel22.Location = new System.Drawing.Point(240, 133);
            this.labelB1C4Sel22.Name = "labelB1C4Sel22";
            this.labelB1C4Sel22.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel22.TabIndex = 0;
            this.labelB1C4Sel22.Text = "22";
            this.labelB1C4Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel14
            this.textBoxB1C4Sel14.Location = new System.Drawing.Point(145, 133);
            this.textBoxB1C4Sel14.Name = "textBoxB1C4Sel14";
            this.textBoxB1C4Sel14.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel14.TabIndex = 14214;
            this.textBoxB1C4Sel14.Tag = "";
            this.textBoxB1C4Sel14.Text = "";
            // labelB1C4Sel14
            this.labelB1C4Sel14.Location = new System.Drawing.Point(128, 133);
            this.labelB1C4Sel14.Name = "labelB1C4Sel14";
            this.labelB1C4Sel14.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel14.TabIndex = 0;
            this.labelB1C4Sel14.Text = "14";
            this.labelB1C4Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel6
            this.textBoxB1C4Sel6.Location = new System.Drawing.Point(33, 133);
            this.textBoxB1C4Sel6.Name = "textBoxB1C4Sel6";
            this.textBoxB1C4Sel6.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel6.TabIndex = 14206;
            this.textBoxB1C4Sel6.Tag = "";
            this.textBoxB1C4Sel6.Text = "";
            // labelB1C4Sel6
            this.labelB1C4Sel6.Location = new System.Drawing.Point(16, 133);
            this.labelB1C4Sel6.Name = "labelB1C4Sel6";
            this.labelB1C4Sel6.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel6.TabIndex = 0;
            this.labelB1C4Sel6.Text = "6";
            this.labelB1C4Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel29
            this.textBoxB1C4Sel29.Location = new System.Drawing.Point(368, 111);
            this.textBoxB1C4Sel29.Name = "textBoxB1C4Sel29";
            this.textBoxB1C4Sel29.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel29.TabIndex = 14229;
            this.textBoxB1C4Sel29.Tag = "";
            this.textBoxB1C4Sel29.Text = "";
            // labelB1C4Sel29
            this.labelB1C4Sel29.Location = new System.Drawing.Point(352, 111);
            this.labelB1C4Sel29.Name = "labelB1C4Sel29";
            this.labelB1C4Sel29.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel29.TabIndex = 0;
            this.labelB1C4Sel29.Text = "29";
            this.labelB1C4Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel21
            this.textBoxB1C4Sel21.Location = new System.Drawing.Point(256, 111);
            this.textBoxB1C4Sel21.Name = "textBoxB1C4Sel21";
            this.textBoxB1C4Sel21.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel21.TabIndex = 14221;
            this.textBoxB1C4Sel21.Tag = "";
            this.textBoxB1C4Sel21.Text = "";
            // labelB1C4Sel21
            this.labelB1C4Sel21.Location = new System.Drawing.Point(240, 111);
            this.labelB1C4Sel21.Name = "labelB1C4Sel21";
            this.labelB1C4Sel21.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel21.TabIndex = 0;
            this.labelB1C4Sel21.Text = "21";
            this.labelB1C4Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel13
            this.textBoxB1C4Sel13.Location = new System.Drawing.Point(145, 111);
            this.textBoxB1C4Sel13.Name = "textBoxB1C4Sel13";
            this.textBoxB1C4Sel13.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel13.TabIndex = 14213;
            this.textBoxB1C4Sel13.Tag = "";
            this.textBoxB1C4Sel13.Text = "";
            // labelB1C4Sel13
            this.labelB1C4Sel13.Location = new System.Drawing.Point(128, 111);
            this.labelB1C4Sel13.Name = "labelB1C4Sel13";
            this.labelB1C4Sel13.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel13.TabIndex = 0;
            this.labelB1C4Sel13.Text = "13";
            this.labelB1C4Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel5
            this.textBoxB1C4Sel5.Location = new System.Drawing.Point(33, 111);
            this.textBoxB1C4Sel5.Name = "textBoxB1C4Sel5";
            this.textBoxB1C4Sel5.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel5.TabIndex = 14205;
            this.textBoxB1C4Sel5.Tag = "";
            this.textBoxB1C4Sel5.Text = "";
            // labelB1C4Sel5
            this.labelB1C4Sel5.Location = new System.Drawing.Point(16, 111);
            this.labelB1C4Sel5.Name = "labelB1C4Sel5";
            this.labelB1C4Sel5.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel5.TabIndex = 0;
            this.labelB1C4Sel5.Text = "5";
            this.labelB1C4Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel28
            this.textBoxB1C4Sel28.Location = new System.Drawing.Point(368, 89);
            this.textBoxB1C4Sel28.Name = "textBoxB1C4Sel28";
            this.textBoxB1C4Sel28.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel28.TabIndex = 14228;
            this.textBoxB1C4Sel28.Tag = "";
            this.textBoxB1C4Sel28.Text = "";
            // labelB1C4Sel28
            this.labelB1C4Sel28.Location = new System.Drawing.Point(352, 89);
            this.labelB1C4Sel28.Name = "labelB1C4Sel28";
            this.labelB1C4Sel28.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel28.TabIndex = 0;
            this.labelB1C4Sel28.Text = "28";
            this.labelB1C4Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel20
            this.textBoxB1C4Sel20.Location = new System.Drawing.Point(256, 89);
            this.textBoxB1C4Sel20.Name = "textBoxB1C4Sel20";
            this.textBoxB1C4Sel20.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel20.TabIndex = 14220;
            this.textBoxB1C4Sel20.Tag = "";
            this.textBoxB1C4Sel20.Text = "";
            // labelB1C4Sel20
            this.labelB1C4Sel20.Location = new System.Drawing.Point(240, 89);
            this.labelB1C4Sel20.Name = "labelB1C4Sel20";
            this.labelB1C4Sel20.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel20.TabIndex = 0;
            this.labelB1C4Sel20.Text = "20";
            this.labelB1C4Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel12
            this.textBoxB1C4Sel12.Location = new System.Drawing.Point(145, 89);
            this.textBoxB1C4Sel12.Name = "textBoxB1C4Sel12";
            this.textBoxB1C4Sel12.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel12.TabIndex = 14212;
            this.textBoxB1C4Sel12.Tag = "";
            this.textBoxB1C4Sel12.Text = "";
            // labelB1C4Sel12
            this.labelB1C4Sel12.Location = new System.Drawing.Point(128, 89);
            this.labelB1C4Sel12.Name = "labelB1C4Sel12";
            this.labelB1C4Sel12.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel12.TabIndex = 0;
            this.labelB1C4Sel12.Text = "12";
            this.labelB1C4Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel4
            this.textBoxB1C4Sel4.Location = new System.Drawing.Point(33, 89);
            this.textBoxB1C4Sel4.Name = "textBoxB1C4Sel4";
            this.textBoxB1C4Sel4.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel4.TabIndex = 14204;
            this.textBoxB1C4Sel4.Tag = "";
            this.textBoxB1C4Sel4.Text = "";
            // labelB1C4Sel4
            this.labelB1C4Sel4.Location = new System.Drawing.Point(16, 89);
            this.labelB1C4Sel4.Name = "labelB1C4Sel4";
            this.labelB1C4Sel4.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel4.TabIndex = 0;
            this.labelB1C4Sel4.Text = "4";
            this.labelB1C4Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel27
            this.textBoxB1C4Sel27.Location = new System.Drawing.Point(368, 66);
            this.textBoxB1C4Sel27.Name = "textBoxB1C4Sel27";
            this.textBoxB1C4Sel27.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel27.TabIndex = 14227;
            this.textBoxB1C4Sel27.Tag = "";
            this.textBoxB1C4Sel27.Text = "";
            // labelB1C4Sel27
            this.labelB1C4Sel27.Location = new System.Drawing.Point(352, 66);
            this.labelB1C4Sel27.Name = "labelB1C4Sel27";
            this.labelB1C4Sel27.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel27.TabIndex = 0;
            this.labelB1C4Sel27.Text = "27";
            this.labelB1C4Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel19
            this.textBoxB1C4Sel19.Location = new System.Drawing.Point(256, 66);
            this.textBoxB1C4Sel19.Name = "textBoxB1C4Sel19";
            this.textBoxB1C4Sel19.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel19.TabIndex = 14219;
            this.textBoxB1C4Sel19.Tag = "";
            this.textBoxB1C4Sel19.Text = "";
            // labelB1C4Sel19
            this.labelB1C4Sel19.Location = new System.Drawing.Point(240, 66);
            this.labelB1C4Sel19.Name = "labelB1C4Sel19";
            this.labelB1C4Sel19.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel19.TabIndex = 0;
            this.labelB1C4Sel19.Text = "19";
            this.labelB1C4Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel11
            this.textBoxB1C4Sel11.Location = new System.Drawing.Point(145, 66);
            this.textBoxB1C4Sel11.Name = "textBoxB1C4Sel11";
            this.textBoxB1C4Sel11.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel11.TabIndex = 14211;
            this.textBoxB1C4Sel11.Tag = "";
            this.textBoxB1C4Sel11.Text = "";
            // labelB1C4Sel11
            this.labelB1C4Sel11.Location = new System.Drawing.Point(128, 66);
            this.labelB1C4Sel11.Name = "labelB1C4Sel11";
            this.labelB1C4Sel11.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel11.TabIndex = 0;
            this.labelB1C4Sel11.Text = "11";
            this.labelB1C4Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel3
            this.textBoxB1C4Sel3.Location = new System.Drawing.Point(33, 66);
            this.textBoxB1C4Sel3.Name = "textBoxB1C4Sel3";
            this.textBoxB1C4Sel3.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel3.TabIndex = 14203;
            this.textBoxB1C4Sel3.Tag = "";
            this.textBoxB1C4Sel3.Text = "";
            // labelB1C4Sel3
            this.labelB1C4Sel3.Location = new System.Drawing.Point(16, 66);
            this.labelB1C4Sel3.Name = "labelB1C4Sel3";
            this.labelB1C4Sel3.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel3.TabIndex = 0;
            this.labelB1C4Sel3.Text = "3";
            this.labelB1C4Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel26
            this.textBoxB1C4Sel26.Location = new System.Drawing.Point(368, 44);
            this.textBoxB1C4Sel26.Name = "textBoxB1C4Sel26";
            this.textBoxB1C4Sel26.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel26.TabIndex = 14226;
            this.textBoxB1C4Sel26.Tag = "";
            this.textBoxB1C4Sel26.Text = "";
            // labelB1C4Sel26
            this.labelB1C4Sel26.Location = new System.Drawing.Point(352, 44);
            this.labelB1C4Sel26.Name = "labelB1C4Sel26";
            this.labelB1C4Sel26.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel26.TabIndex = 0;
            this.labelB1C4Sel26.Text = "26";
            this.labelB1C4Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel18
            this.textBoxB1C4Sel18.Location = new System.Drawing.Point(256, 44);
            this.textBoxB1C4Sel18.Name = "textBoxB1C4Sel18";
            this.textBoxB1C4Sel18.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel18.TabIndex = 14218;
            this.textBoxB1C4Sel18.Tag = "";
            this.textBoxB1C4Sel18.Text = "";
            // labelB1C4Sel18
            this.labelB1C4Sel18.Location = new System.Drawing.Point(240, 44);
            this.labelB1C4Sel18.Name = "labelB1C4Sel18";
            this.labelB1C4Sel18.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel18.TabIndex = 0;
            this.labelB1C4Sel18.Text = "18";
            this.labelB1C4Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel10
            this.textBoxB1C4Sel10.Location = new System.Drawing.Point(145, 44);
            this.textBoxB1C4Sel10.Name = "textBoxB1C4Sel10";
            this.textBoxB1C4Sel10.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel10.TabIndex = 14210;
            this.textBoxB1C4Sel10.Tag = "";
            this.textBoxB1C4Sel10.Text = "";
            // labelB1C4Sel10
            this.labelB1C4Sel10.Location = new System.Drawing.Point(128, 44);
            this.labelB1C4Sel10.Name = "labelB1C4Sel10";
            this.labelB1C4Sel10.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel10.TabIndex = 0;
            this.labelB1C4Sel10.Text = "10";
            this.labelB1C4Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel2
            this.textBoxB1C4Sel2.Location = new System.Drawing.Point(33, 44);
            this.textBoxB1C4Sel2.Name = "textBoxB1C4Sel2";
            this.textBoxB1C4Sel2.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel2.TabIndex = 14202;
            this.textBoxB1C4Sel2.Tag = "";
            this.textBoxB1C4Sel2.Text = "";
            // labelB1C4Sel2
            this.labelB1C4Sel2.Location = new System.Drawing.Point(16, 44);
            this.labelB1C4Sel2.Name = "labelB1C4Sel2";
            this.labelB1C4Sel2.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel2.TabIndex = 0;
            this.labelB1C4Sel2.Text = "2";
            this.labelB1C4Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel25
            this.textBoxB1C4Sel25.Location = new System.Drawing.Point(368, 22);
            this.textBoxB1C4Sel25.Name = "textBoxB1C4Sel25";
            this.textBoxB1C4Sel25.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel25.TabIndex = 14225;
            this.textBoxB1C4Sel25.Tag = "";
            this.textBoxB1C4Sel25.Text = "";
            // labelB1C4Sel25
            this.labelB1C4Sel25.Location = new System.Drawing.Point(352, 22);
            this.labelB1C4Sel25.Name = "labelB1C4Sel25";
            this.labelB1C4Sel25.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel25.TabIndex = 0;
            this.labelB1C4Sel25.Text = "25";
            this.labelB1C4Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel17
            this.textBoxB1C4Sel17.Location = new System.Drawing.Point(256, 22);
            this.textBoxB1C4Sel17.Name = "textBoxB1C4Sel17";
            this.textBoxB1C4Sel17.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel17.TabIndex = 14217;
            this.textBoxB1C4Sel17.Tag = "";
            this.textBoxB1C4Sel17.Text = "";
            // labelB1C4Sel17
            this.labelB1C4Sel17.Location = new System.Drawing.Point(240, 22);
            this.labelB1C4Sel17.Name = "labelB1C4Sel17";
            this.labelB1C4Sel17.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel17.TabIndex = 0;
            this.labelB1C4Sel17.Text = "17";
            this.labelB1C4Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel9
            this.textBoxB1C4Sel9.Location = new System.Drawing.Point(145, 22);
            this.textBoxB1C4Sel9.Name = "textBoxB1C4Sel9";
            this.textBoxB1C4Sel9.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel9.TabIndex = 14209;
            this.textBoxB1C4Sel9.Tag = "";
            this.textBoxB1C4Sel9.Text = "";
            // labelB1C4Sel9
            this.labelB1C4Sel9.Location = new System.Drawing.Point(128, 22);
            this.labelB1C4Sel9.Name = "labelB1C4Sel9";
            this.labelB1C4Sel9.Size = new System.Drawing.Size(24, 19);
            this.labelB1C4Sel9.TabIndex = 0;
            this.labelB1C4Sel9.Text = "9";
            this.labelB1C4Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // textBoxB1C4Sel1
            this.textBoxB1C4Sel1.Location = new System.Drawing.Point(33, 22);
            this.textBoxB1C4Sel1.Name = "textBoxB1C4Sel1";
            this.textBoxB1C4Sel1.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C4Sel1.TabIndex = 14201;
            this.textBoxB1C4Sel1.Tag = "";
            this.textBoxB1C4Sel1.Text = "";
            // labelB1C4Sel1
            this.labelB1C4Sel1.Location = new System.Drawing.Point(16, 22);
            this.labelB1C4Sel1.Name = "labelB1C4Sel1";
            this.labelB1C4Sel1.Size = new System.Drawing.Size(16, 19);
            this.labelB1C4Sel1.TabIndex = 0;
            this.labelB1C4Sel1.Text = "1";
            this.labelB1C4Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // groupB1C4Control
            this.groupB1C4Control.Controls.Add(this.upDownB1C4Step);
            this.groupB1C4Control.Controls.Add(this.upDownB1C4Min);
            this.groupB1C4Control.Controls.Add(this.upDownB1C4Max);
            this.groupB1C4Control.Controls.Add(this.textBoxB1C4Label);
            this.groupB1C4Control.Controls.Add(this.labelB1C4Label);
            this.groupB1C4Control.Controls.Add(this.labelB1C4Step);
            this.groupB1C4Control.Controls.Add(this.labelB1C4Min);
            this.groupB1C4Control.Controls.Add(this.labelB1C4Max);
            this.groupB1C4Control.Location = new System.Drawing.Point(8, 7);
            this.groupB1C4Control.Name = "groupB1C4Control";
            this.groupB1C4Control.Size = new System.Drawing.Size(463, 54);
            this.groupB1C4Control.TabIndex = 0;
            this.groupB1C4Control.TabStop = false;
            this.groupB1C4Control.Text = "Control";
            // upDownB1C4Step
            this.upDownB1C4Step.DecimalPlaces = 1;
            System.Windows.Forms.NumericUpDown b1c4StepForIncrement = this.upDownB1C4Step;
            decimalBits = new int[4];
            decimalBits[0] = 5;
            decimalBits[3] = 65536;
            b1c4StepForIncrement.Increment = new System.Decimal(decimalBits);
            this.upDownB1C4Step.Location = new System.Drawing.Point(209, 24);
            this.upDownB1C4Step.Name = "upDownB1C4Step";
            this.upDownB1C4Step.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C4Step.TabIndex = 14103;
            this.upDownB1C4Step.Tag = "";
            this.upDownB1C4Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // upDownB1C4Min
            this.upDownB1C4Min.DecimalPlaces = 1;
            System.Windows.Forms.NumericUpDown b1c4MinForIncrement = this.upDownB1C4Min;
            decimalBits = new int[4];
            decimalBits[0] = 5;
            decimalBits[3] = 65536;
            b1c4MinForIncrement.Increment = new System.Decimal(decimalBits);
            this.upDownB1C4Min.Location = new System.Drawing.Point(122, 24);
            System.Windows.Forms.NumericUpDown b1c4MinForMaximum = this.upDownB1C4Min;
            decimalBits = new int[4];
            decimalBits[0] = 12;
            b1c4MinForMaximum.Maximum = new System.Decimal(decimalBits);
            System.Windows.Forms.NumericUpDown b1c4MinForMinimum = this.upDownB1C4Min;
            decimalBits = new int[4];
            decimalBits[0] = 605;
            decimalBits[3] = -2147418112;
            b1c4MinForMinimum.Minimum = new System.Decimal(decimalBits);
            this.upDownB1C4Min.Name = "upDownB1C4Min";
            this.upDownB1C4Min.Size = new System.Drawing.Size(48, 19);
            this.upDownB1C4Min.TabIndex = 14102;
            this.upDownB1C4Min.Tag = "";
            this.upDownB1C4Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // upDownB1C4Max
            this.upDownB1C4Max.DecimalPlaces = 1;
            System.Windows.Forms.NumericUpDown b1c4MaxForIncrement = this.upDownB1C4Max;
            decimalBits = new int[4];
            decimalBits[0] = 5;
            decimalBits[3] = 65536;
            b1c4MaxForIncrement.Increment = new System.Decimal(decimalBits);
            this.upDownB1C4Max.Location = new System.Drawing.Point(42, 24);
            System.Windows.Forms.NumericUpDown b1c4MaxForMaximum = this.upDownB1C4Max;
            decimalBits = new int[4];
            decimalBits[0] = 12;
            b1c4MaxForMaximum.Maximum = new System.Decimal(decimalBits);
            System.Windows.Forms.NumericUpDown b1c4MaxForMinimum = this.upDownB1C4Max;
            decimalBits = new int[4];
            decimalBits[0] = 605;
            decimalBits[3] = -2147418112;
            b1c4MaxForMinimum.Minimum = new System.Decimal(decimalBits);
            this.upDownB1C4Max.Name = "upDownB1C4Max";
            this.upDownB1C4Max.Size = new System.Drawing.Size(48, 19);
        }
    }
}
