/*
 * Positions a 32-box numbered selector grid, eight per column, plus min/max/step controls, on two
 * tabs.
 */
namespace Norvivex.Creator.Forms
{
  public partial class DuploPropertyForm : System.Windows.Forms.Form
  {
    private void InitializeComponentPart13()
    {
      this.groupB3C1Selector.Text = "Bank Selector";
      //
      // textBoxB3C1Sel32
      //
      this.textBoxB3C1Sel32.Location = new System.Drawing.Point(368, 177);
      this.textBoxB3C1Sel32.Name = "textBoxB3C1Sel32";
      this.textBoxB3C1Sel32.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel32.TabIndex = 31232;
      this.textBoxB3C1Sel32.Tag = "";
      this.textBoxB3C1Sel32.Text = "";
      //
      // labelB3C1Sel32
      //
      this.labelB3C1Sel32.Location = new System.Drawing.Point(352, 177);
      this.labelB3C1Sel32.Name = "labelB3C1Sel32";
      this.labelB3C1Sel32.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel32.TabIndex = 0;
      this.labelB3C1Sel32.Text = "32";
      this.labelB3C1Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel24
      //
      this.textBoxB3C1Sel24.Location = new System.Drawing.Point(256, 177);
      this.textBoxB3C1Sel24.Name = "textBoxB3C1Sel24";
      this.textBoxB3C1Sel24.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel24.TabIndex = 31224;
      this.textBoxB3C1Sel24.Tag = "";
      this.textBoxB3C1Sel24.Text = "";
      //
      // labelB3C1Sel24
      //
      this.labelB3C1Sel24.Location = new System.Drawing.Point(240, 177);
      this.labelB3C1Sel24.Name = "labelB3C1Sel24";
      this.labelB3C1Sel24.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel24.TabIndex = 0;
      this.labelB3C1Sel24.Text = "24";
      this.labelB3C1Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel16
      //
      this.textBoxB3C1Sel16.Location = new System.Drawing.Point(145, 177);
      this.textBoxB3C1Sel16.Name = "textBoxB3C1Sel16";
      this.textBoxB3C1Sel16.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel16.TabIndex = 31216;
      this.textBoxB3C1Sel16.Tag = "";
      this.textBoxB3C1Sel16.Text = "";
      //
      // labelB3C1Sel16
      //
      this.labelB3C1Sel16.Location = new System.Drawing.Point(128, 177);
      this.labelB3C1Sel16.Name = "labelB3C1Sel16";
      this.labelB3C1Sel16.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel16.TabIndex = 0;
      this.labelB3C1Sel16.Text = "16";
      this.labelB3C1Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel8
      //
      this.textBoxB3C1Sel8.Location = new System.Drawing.Point(33, 177);
      this.textBoxB3C1Sel8.Name = "textBoxB3C1Sel8";
      this.textBoxB3C1Sel8.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel8.TabIndex = 31208;
      this.textBoxB3C1Sel8.Tag = "";
      this.textBoxB3C1Sel8.Text = "";
      //
      // labelB3C1Sel8
      //
      this.labelB3C1Sel8.Location = new System.Drawing.Point(16, 177);
      this.labelB3C1Sel8.Name = "labelB3C1Sel8";
      this.labelB3C1Sel8.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel8.TabIndex = 0;
      this.labelB3C1Sel8.Text = "8";
      this.labelB3C1Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel31
      //
      this.textBoxB3C1Sel31.Location = new System.Drawing.Point(368, 155);
      this.textBoxB3C1Sel31.Name = "textBoxB3C1Sel31";
      this.textBoxB3C1Sel31.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel31.TabIndex = 31231;
      this.textBoxB3C1Sel31.Tag = "";
      this.textBoxB3C1Sel31.Text = "";
      //
      // labelB3C1Sel31
      //
      this.labelB3C1Sel31.Location = new System.Drawing.Point(352, 155);
      this.labelB3C1Sel31.Name = "labelB3C1Sel31";
      this.labelB3C1Sel31.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel31.TabIndex = 0;
      this.labelB3C1Sel31.Text = "31";
      this.labelB3C1Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel23
      //
      this.textBoxB3C1Sel23.Location = new System.Drawing.Point(256, 155);
      this.textBoxB3C1Sel23.Name = "textBoxB3C1Sel23";
      this.textBoxB3C1Sel23.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel23.TabIndex = 31223;
      this.textBoxB3C1Sel23.Tag = "";
      this.textBoxB3C1Sel23.Text = "";
      //
      // labelB3C1Sel23
      //
      this.labelB3C1Sel23.Location = new System.Drawing.Point(240, 155);
      this.labelB3C1Sel23.Name = "labelB3C1Sel23";
      this.labelB3C1Sel23.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel23.TabIndex = 0;
      this.labelB3C1Sel23.Text = "23";
      this.labelB3C1Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel15
      //
      this.textBoxB3C1Sel15.Location = new System.Drawing.Point(145, 155);
      this.textBoxB3C1Sel15.Name = "textBoxB3C1Sel15";
      this.textBoxB3C1Sel15.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel15.TabIndex = 31215;
      this.textBoxB3C1Sel15.Tag = "";
      this.textBoxB3C1Sel15.Text = "";
      //
      // labelB3C1Sel15
      //
      this.labelB3C1Sel15.Location = new System.Drawing.Point(128, 155);
      this.labelB3C1Sel15.Name = "labelB3C1Sel15";
      this.labelB3C1Sel15.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel15.TabIndex = 0;
      this.labelB3C1Sel15.Text = "15";
      this.labelB3C1Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel7
      //
      this.textBoxB3C1Sel7.Location = new System.Drawing.Point(33, 155);
      this.textBoxB3C1Sel7.Name = "textBoxB3C1Sel7";
      this.textBoxB3C1Sel7.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel7.TabIndex = 31207;
      this.textBoxB3C1Sel7.Tag = "";
      this.textBoxB3C1Sel7.Text = "";
      //
      // labelB3C1Sel7
      //
      this.labelB3C1Sel7.Location = new System.Drawing.Point(16, 155);
      this.labelB3C1Sel7.Name = "labelB3C1Sel7";
      this.labelB3C1Sel7.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel7.TabIndex = 0;
      this.labelB3C1Sel7.Text = "7";
      this.labelB3C1Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel30
      //
      this.textBoxB3C1Sel30.Location = new System.Drawing.Point(368, 133);
      this.textBoxB3C1Sel30.Name = "textBoxB3C1Sel30";
      this.textBoxB3C1Sel30.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel30.TabIndex = 31230;
      this.textBoxB3C1Sel30.Tag = "";
      this.textBoxB3C1Sel30.Text = "";
      //
      // labelB3C1Sel30
      //
      this.labelB3C1Sel30.Location = new System.Drawing.Point(352, 133);
      this.labelB3C1Sel30.Name = "labelB3C1Sel30";
      this.labelB3C1Sel30.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel30.TabIndex = 0;
      this.labelB3C1Sel30.Text = "30";
      this.labelB3C1Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel22
      //
      this.textBoxB3C1Sel22.Location = new System.Drawing.Point(256, 133);
      this.textBoxB3C1Sel22.Name = "textBoxB3C1Sel22";
      this.textBoxB3C1Sel22.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel22.TabIndex = 31222;
      this.textBoxB3C1Sel22.Tag = "";
      this.textBoxB3C1Sel22.Text = "";
      //
      // labelB3C1Sel22
      //
      this.labelB3C1Sel22.Location = new System.Drawing.Point(240, 133);
      this.labelB3C1Sel22.Name = "labelB3C1Sel22";
      this.labelB3C1Sel22.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel22.TabIndex = 0;
      this.labelB3C1Sel22.Text = "22";
      this.labelB3C1Sel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel14
      //
      this.textBoxB3C1Sel14.Location = new System.Drawing.Point(145, 133);
      this.textBoxB3C1Sel14.Name = "textBoxB3C1Sel14";
      this.textBoxB3C1Sel14.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel14.TabIndex = 31214;
      this.textBoxB3C1Sel14.Tag = "";
      this.textBoxB3C1Sel14.Text = "";
      //
      // labelB3C1Sel14
      //
      this.labelB3C1Sel14.Location = new System.Drawing.Point(128, 133);
      this.labelB3C1Sel14.Name = "labelB3C1Sel14";
      this.labelB3C1Sel14.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel14.TabIndex = 0;
      this.labelB3C1Sel14.Text = "14";
      this.labelB3C1Sel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel6
      //
      this.textBoxB3C1Sel6.Location = new System.Drawing.Point(33, 133);
      this.textBoxB3C1Sel6.Name = "textBoxB3C1Sel6";
      this.textBoxB3C1Sel6.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel6.TabIndex = 31206;
      this.textBoxB3C1Sel6.Tag = "";
      this.textBoxB3C1Sel6.Text = "";
      //
      // labelB3C1Sel6
      //
      this.labelB3C1Sel6.Location = new System.Drawing.Point(16, 133);
      this.labelB3C1Sel6.Name = "labelB3C1Sel6";
      this.labelB3C1Sel6.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel6.TabIndex = 0;
      this.labelB3C1Sel6.Text = "6";
      this.labelB3C1Sel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel29
      //
      this.textBoxB3C1Sel29.Location = new System.Drawing.Point(368, 111);
      this.textBoxB3C1Sel29.Name = "textBoxB3C1Sel29";
      this.textBoxB3C1Sel29.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel29.TabIndex = 31229;
      this.textBoxB3C1Sel29.Tag = "";
      this.textBoxB3C1Sel29.Text = "";
      //
      // labelB3C1Sel29
      //
      this.labelB3C1Sel29.Location = new System.Drawing.Point(352, 111);
      this.labelB3C1Sel29.Name = "labelB3C1Sel29";
      this.labelB3C1Sel29.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel29.TabIndex = 0;
      this.labelB3C1Sel29.Text = "29";
      this.labelB3C1Sel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel21
      //
      this.textBoxB3C1Sel21.Location = new System.Drawing.Point(256, 111);
      this.textBoxB3C1Sel21.Name = "textBoxB3C1Sel21";
      this.textBoxB3C1Sel21.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel21.TabIndex = 31221;
      this.textBoxB3C1Sel21.Tag = "";
      this.textBoxB3C1Sel21.Text = "";
      //
      // labelB3C1Sel21
      //
      this.labelB3C1Sel21.Location = new System.Drawing.Point(240, 111);
      this.labelB3C1Sel21.Name = "labelB3C1Sel21";
      this.labelB3C1Sel21.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel21.TabIndex = 0;
      this.labelB3C1Sel21.Text = "21";
      this.labelB3C1Sel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel13
      //
      this.textBoxB3C1Sel13.Location = new System.Drawing.Point(145, 111);
      this.textBoxB3C1Sel13.Name = "textBoxB3C1Sel13";
      this.textBoxB3C1Sel13.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel13.TabIndex = 31213;
      this.textBoxB3C1Sel13.Tag = "";
      this.textBoxB3C1Sel13.Text = "";
      //
      // labelB3C1Sel13
      //
      this.labelB3C1Sel13.Location = new System.Drawing.Point(128, 111);
      this.labelB3C1Sel13.Name = "labelB3C1Sel13";
      this.labelB3C1Sel13.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel13.TabIndex = 0;
      this.labelB3C1Sel13.Text = "13";
      this.labelB3C1Sel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel5
      //
      this.textBoxB3C1Sel5.Location = new System.Drawing.Point(33, 111);
      this.textBoxB3C1Sel5.Name = "textBoxB3C1Sel5";
      this.textBoxB3C1Sel5.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel5.TabIndex = 31205;
      this.textBoxB3C1Sel5.Tag = "";
      this.textBoxB3C1Sel5.Text = "";
      //
      // labelB3C1Sel5
      //
      this.labelB3C1Sel5.Location = new System.Drawing.Point(16, 111);
      this.labelB3C1Sel5.Name = "labelB3C1Sel5";
      this.labelB3C1Sel5.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel5.TabIndex = 0;
      this.labelB3C1Sel5.Text = "5";
      this.labelB3C1Sel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel28
      //
      this.textBoxB3C1Sel28.Location = new System.Drawing.Point(368, 89);
      this.textBoxB3C1Sel28.Name = "textBoxB3C1Sel28";
      this.textBoxB3C1Sel28.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel28.TabIndex = 31228;
      this.textBoxB3C1Sel28.Tag = "";
      this.textBoxB3C1Sel28.Text = "";
      //
      // labelB3C1Sel28
      //
      this.labelB3C1Sel28.Location = new System.Drawing.Point(352, 89);
      this.labelB3C1Sel28.Name = "labelB3C1Sel28";
      this.labelB3C1Sel28.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel28.TabIndex = 0;
      this.labelB3C1Sel28.Text = "28";
      this.labelB3C1Sel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel20
      //
      this.textBoxB3C1Sel20.Location = new System.Drawing.Point(256, 89);
      this.textBoxB3C1Sel20.Name = "textBoxB3C1Sel20";
      this.textBoxB3C1Sel20.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel20.TabIndex = 31220;
      this.textBoxB3C1Sel20.Tag = "";
      this.textBoxB3C1Sel20.Text = "";
      //
      // labelB3C1Sel20
      //
      this.labelB3C1Sel20.Location = new System.Drawing.Point(240, 89);
      this.labelB3C1Sel20.Name = "labelB3C1Sel20";
      this.labelB3C1Sel20.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel20.TabIndex = 0;
      this.labelB3C1Sel20.Text = "20";
      this.labelB3C1Sel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel12
      //
      this.textBoxB3C1Sel12.Location = new System.Drawing.Point(145, 89);
      this.textBoxB3C1Sel12.Name = "textBoxB3C1Sel12";
      this.textBoxB3C1Sel12.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel12.TabIndex = 31212;
      this.textBoxB3C1Sel12.Tag = "";
      this.textBoxB3C1Sel12.Text = "";
      //
      // labelB3C1Sel12
      //
      this.labelB3C1Sel12.Location = new System.Drawing.Point(128, 89);
      this.labelB3C1Sel12.Name = "labelB3C1Sel12";
      this.labelB3C1Sel12.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel12.TabIndex = 0;
      this.labelB3C1Sel12.Text = "12";
      this.labelB3C1Sel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel4
      //
      this.textBoxB3C1Sel4.Location = new System.Drawing.Point(33, 89);
      this.textBoxB3C1Sel4.Name = "textBoxB3C1Sel4";
      this.textBoxB3C1Sel4.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel4.TabIndex = 31204;
      this.textBoxB3C1Sel4.Tag = "";
      this.textBoxB3C1Sel4.Text = "";
      //
      // labelB3C1Sel4
      //
      this.labelB3C1Sel4.Location = new System.Drawing.Point(16, 89);
      this.labelB3C1Sel4.Name = "labelB3C1Sel4";
      this.labelB3C1Sel4.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel4.TabIndex = 0;
      this.labelB3C1Sel4.Text = "4";
      this.labelB3C1Sel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel27
      //
      this.textBoxB3C1Sel27.Location = new System.Drawing.Point(368, 66);
      this.textBoxB3C1Sel27.Name = "textBoxB3C1Sel27";
      this.textBoxB3C1Sel27.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel27.TabIndex = 31227;
      this.textBoxB3C1Sel27.Tag = "";
      this.textBoxB3C1Sel27.Text = "";
      //
      // labelB3C1Sel27
      //
      this.labelB3C1Sel27.Location = new System.Drawing.Point(352, 66);
      this.labelB3C1Sel27.Name = "labelB3C1Sel27";
      this.labelB3C1Sel27.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel27.TabIndex = 0;
      this.labelB3C1Sel27.Text = "27";
      this.labelB3C1Sel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel19
      //
      this.textBoxB3C1Sel19.Location = new System.Drawing.Point(256, 66);
      this.textBoxB3C1Sel19.Name = "textBoxB3C1Sel19";
      this.textBoxB3C1Sel19.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel19.TabIndex = 31219;
      this.textBoxB3C1Sel19.Tag = "";
      this.textBoxB3C1Sel19.Text = "";
      //
      // labelB3C1Sel19
      //
      this.labelB3C1Sel19.Location = new System.Drawing.Point(240, 66);
      this.labelB3C1Sel19.Name = "labelB3C1Sel19";
      this.labelB3C1Sel19.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel19.TabIndex = 0;
      this.labelB3C1Sel19.Text = "19";
      this.labelB3C1Sel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel11
      //
      this.textBoxB3C1Sel11.Location = new System.Drawing.Point(145, 66);
      this.textBoxB3C1Sel11.Name = "textBoxB3C1Sel11";
      this.textBoxB3C1Sel11.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel11.TabIndex = 31211;
      this.textBoxB3C1Sel11.Tag = "";
      this.textBoxB3C1Sel11.Text = "";
      //
      // labelB3C1Sel11
      //
      this.labelB3C1Sel11.Location = new System.Drawing.Point(128, 66);
      this.labelB3C1Sel11.Name = "labelB3C1Sel11";
      this.labelB3C1Sel11.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel11.TabIndex = 0;
      this.labelB3C1Sel11.Text = "11";
      this.labelB3C1Sel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel3
      //
      this.textBoxB3C1Sel3.Location = new System.Drawing.Point(33, 66);
      this.textBoxB3C1Sel3.Name = "textBoxB3C1Sel3";
      this.textBoxB3C1Sel3.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel3.TabIndex = 31203;
      this.textBoxB3C1Sel3.Tag = "";
      this.textBoxB3C1Sel3.Text = "";
      //
      // labelB3C1Sel3
      //
      this.labelB3C1Sel3.Location = new System.Drawing.Point(16, 66);
      this.labelB3C1Sel3.Name = "labelB3C1Sel3";
      this.labelB3C1Sel3.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel3.TabIndex = 0;
      this.labelB3C1Sel3.Text = "3";
      this.labelB3C1Sel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel26
      //
      this.textBoxB3C1Sel26.Location = new System.Drawing.Point(368, 44);
      this.textBoxB3C1Sel26.Name = "textBoxB3C1Sel26";
      this.textBoxB3C1Sel26.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel26.TabIndex = 31226;
      this.textBoxB3C1Sel26.Tag = "";
      this.textBoxB3C1Sel26.Text = "";
      //
      // labelB3C1Sel26
      //
      this.labelB3C1Sel26.Location = new System.Drawing.Point(352, 44);
      this.labelB3C1Sel26.Name = "labelB3C1Sel26";
      this.labelB3C1Sel26.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel26.TabIndex = 0;
      this.labelB3C1Sel26.Text = "26";
      this.labelB3C1Sel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel18
      //
      this.textBoxB3C1Sel18.Location = new System.Drawing.Point(256, 44);
      this.textBoxB3C1Sel18.Name = "textBoxB3C1Sel18";
      this.textBoxB3C1Sel18.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel18.TabIndex = 31218;
      this.textBoxB3C1Sel18.Tag = "";
      this.textBoxB3C1Sel18.Text = "";
      //
      // labelB3C1Sel18
      //
      this.labelB3C1Sel18.Location = new System.Drawing.Point(240, 44);
      this.labelB3C1Sel18.Name = "labelB3C1Sel18";
      this.labelB3C1Sel18.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel18.TabIndex = 0;
      this.labelB3C1Sel18.Text = "18";
      this.labelB3C1Sel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel10
      //
      this.textBoxB3C1Sel10.Location = new System.Drawing.Point(145, 44);
      this.textBoxB3C1Sel10.Name = "textBoxB3C1Sel10";
      this.textBoxB3C1Sel10.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel10.TabIndex = 31210;
      this.textBoxB3C1Sel10.Tag = "";
      this.textBoxB3C1Sel10.Text = "";
      //
      // labelB3C1Sel10
      //
      this.labelB3C1Sel10.Location = new System.Drawing.Point(128, 44);
      this.labelB3C1Sel10.Name = "labelB3C1Sel10";
      this.labelB3C1Sel10.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel10.TabIndex = 0;
      this.labelB3C1Sel10.Text = "10";
      this.labelB3C1Sel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel2
      //
      this.textBoxB3C1Sel2.Location = new System.Drawing.Point(33, 44);
      this.textBoxB3C1Sel2.Name = "textBoxB3C1Sel2";
      this.textBoxB3C1Sel2.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel2.TabIndex = 31202;
      this.textBoxB3C1Sel2.Tag = "";
      this.textBoxB3C1Sel2.Text = "";
      //
      // labelB3C1Sel2
      //
      this.labelB3C1Sel2.Location = new System.Drawing.Point(16, 44);
      this.labelB3C1Sel2.Name = "labelB3C1Sel2";
      this.labelB3C1Sel2.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel2.TabIndex = 0;
      this.labelB3C1Sel2.Text = "2";
      this.labelB3C1Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel25
      //
      this.textBoxB3C1Sel25.Location = new System.Drawing.Point(368, 22);
      this.textBoxB3C1Sel25.Name = "textBoxB3C1Sel25";
      this.textBoxB3C1Sel25.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel25.TabIndex = 31225;
      this.textBoxB3C1Sel25.Tag = "";
      this.textBoxB3C1Sel25.Text = "";
      //
      // labelB3C1Sel25
      //
      this.labelB3C1Sel25.Location = new System.Drawing.Point(352, 22);
      this.labelB3C1Sel25.Name = "labelB3C1Sel25";
      this.labelB3C1Sel25.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel25.TabIndex = 0;
      this.labelB3C1Sel25.Text = "25";
      this.labelB3C1Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel17
      //
      this.textBoxB3C1Sel17.Location = new System.Drawing.Point(256, 22);
      this.textBoxB3C1Sel17.Name = "textBoxB3C1Sel17";
      this.textBoxB3C1Sel17.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel17.TabIndex = 31217;
      this.textBoxB3C1Sel17.Tag = "";
      this.textBoxB3C1Sel17.Text = "";
      //
      // labelB3C1Sel17
      //
      this.labelB3C1Sel17.Location = new System.Drawing.Point(240, 22);
      this.labelB3C1Sel17.Name = "labelB3C1Sel17";
      this.labelB3C1Sel17.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel17.TabIndex = 0;
      this.labelB3C1Sel17.Text = "17";
      this.labelB3C1Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel9
      //
      this.textBoxB3C1Sel9.Location = new System.Drawing.Point(145, 22);
      this.textBoxB3C1Sel9.Name = "textBoxB3C1Sel9";
      this.textBoxB3C1Sel9.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel9.TabIndex = 31209;
      this.textBoxB3C1Sel9.Tag = "";
      this.textBoxB3C1Sel9.Text = "";
      //
      // labelB3C1Sel9
      //
      this.labelB3C1Sel9.Location = new System.Drawing.Point(128, 22);
      this.labelB3C1Sel9.Name = "labelB3C1Sel9";
      this.labelB3C1Sel9.Size = new System.Drawing.Size(24, 19);
      this.labelB3C1Sel9.TabIndex = 0;
      this.labelB3C1Sel9.Text = "9";
      this.labelB3C1Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C1Sel1
      //
      this.textBoxB3C1Sel1.Location = new System.Drawing.Point(33, 22);
      this.textBoxB3C1Sel1.Name = "textBoxB3C1Sel1";
      this.textBoxB3C1Sel1.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C1Sel1.TabIndex = 31201;
      this.textBoxB3C1Sel1.Tag = "";
      this.textBoxB3C1Sel1.Text = "";
      //
      // labelB3C1Sel1
      //
      this.labelB3C1Sel1.Location = new System.Drawing.Point(16, 22);
      this.labelB3C1Sel1.Name = "labelB3C1Sel1";
      this.labelB3C1Sel1.Size = new System.Drawing.Size(16, 19);
      this.labelB3C1Sel1.TabIndex = 0;
      this.labelB3C1Sel1.Text = "1";
      this.labelB3C1Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // groupB3C1Control
      //
      this.groupB3C1Control.Controls.Add(this.upDownB3C1Step);
      this.groupB3C1Control.Controls.Add(this.upDownB3C1Min);
      this.groupB3C1Control.Controls.Add(this.upDownB3C1Max);
      this.groupB3C1Control.Controls.Add(this.textBoxB3C1Label);
      this.groupB3C1Control.Controls.Add(this.labelB3C1Label);
      this.groupB3C1Control.Controls.Add(this.labelB3C1Step);
      this.groupB3C1Control.Controls.Add(this.labelB3C1Min);
      this.groupB3C1Control.Controls.Add(this.labelB3C1Max);
      this.groupB3C1Control.Location = new System.Drawing.Point(8, 7);
      this.groupB3C1Control.Name = "groupB3C1Control";
      this.groupB3C1Control.Size = new System.Drawing.Size(463, 54);
      this.groupB3C1Control.TabIndex = 0;
      this.groupB3C1Control.TabStop = false;
      this.groupB3C1Control.Text = "Control";
      //
      // upDownB3C1Step
      //
      this.upDownB3C1Step.DecimalPlaces = 1;
      this.upDownB3C1Step.Increment = new decimal(new int[] {
      5,
      0,
      0,
      65536});
      this.upDownB3C1Step.Location = new System.Drawing.Point(209, 24);
      this.upDownB3C1Step.Name = "upDownB3C1Step";
      this.upDownB3C1Step.Size = new System.Drawing.Size(48, 19);
      this.upDownB3C1Step.TabIndex = 31103;
      this.upDownB3C1Step.Tag = "";
      this.upDownB3C1Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // upDownB3C1Min
      //
      this.upDownB3C1Min.DecimalPlaces = 1;
      this.upDownB3C1Min.Increment = new decimal(new int[] {
      5,
      0,
      0,
      65536});
      this.upDownB3C1Min.Location = new System.Drawing.Point(122, 24);
      this.upDownB3C1Min.Maximum = new decimal(new int[] {
      12,
      0,
      0,
      0});
      this.upDownB3C1Min.Minimum = new decimal(new int[] {
      605,
      0,
      0,
      -2147418112});
      this.upDownB3C1Min.Name = "upDownB3C1Min";
      this.upDownB3C1Min.Size = new System.Drawing.Size(48, 19);
      this.upDownB3C1Min.TabIndex = 31102;
      this.upDownB3C1Min.Tag = "";
      this.upDownB3C1Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // upDownB3C1Max
      //
      this.upDownB3C1Max.DecimalPlaces = 1;
      this.upDownB3C1Max.Increment = new decimal(new int[] {
      5,
      0,
      0,
      65536});
      this.upDownB3C1Max.Location = new System.Drawing.Point(42, 24);
      this.upDownB3C1Max.Maximum = new decimal(new int[] {
      12,
      0,
      0,
      0});
      this.upDownB3C1Max.Minimum = new decimal(new int[] {
      605,
      0,
      0,
      -2147418112});
      this.upDownB3C1Max.Name = "upDownB3C1Max";
      this.upDownB3C1Max.Size = new System.Drawing.Size(48, 19);
      this.upDownB3C1Max.TabIndex = 31101;
      this.upDownB3C1Max.Tag = "";
      this.upDownB3C1Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // textBoxB3C1Label
      //
      this.textBoxB3C1Label.Location = new System.Drawing.Point(307, 24);
      this.textBoxB3C1Label.Name = "textBoxB3C1Label";
      this.textBoxB3C1Label.Size = new System.Drawing.Size(150, 19);
      this.textBoxB3C1Label.TabIndex = 31104;
      this.textBoxB3C1Label.Tag = "";
      this.textBoxB3C1Label.Text = "";
      //
      // labelB3C1Label
      //
      this.labelB3C1Label.Location = new System.Drawing.Point(269, 25);
      this.labelB3C1Label.Name = "labelB3C1Label";
      this.labelB3C1Label.Size = new System.Drawing.Size(32, 15);
      this.labelB3C1Label.TabIndex = 0;
      this.labelB3C1Label.Text = "Label";
      this.labelB3C1Label.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      //
      // labelB3C1Step
      //
      this.labelB3C1Step.Location = new System.Drawing.Point(171, 24);
      this.labelB3C1Step.Name = "labelB3C1Step";
      this.labelB3C1Step.Size = new System.Drawing.Size(32, 15);
      this.labelB3C1Step.TabIndex = 0;
      this.labelB3C1Step.Text = "Step";
      this.labelB3C1Step.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      //
      // labelB3C1Min
      //
      this.labelB3C1Min.Location = new System.Drawing.Point(84, 24);
      this.labelB3C1Min.Name = "labelB3C1Min";
      this.labelB3C1Min.Size = new System.Drawing.Size(32, 15);
      this.labelB3C1Min.TabIndex = 0;
      this.labelB3C1Min.Text = "Min";
      this.labelB3C1Min.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      //
      // labelB3C1Max
      //
      this.labelB3C1Max.Location = new System.Drawing.Point(4, 24);
      this.labelB3C1Max.Name = "labelB3C1Max";
      this.labelB3C1Max.Size = new System.Drawing.Size(32, 15);
      this.labelB3C1Max.TabIndex = 0;
      this.labelB3C1Max.Text = "Max";
      this.labelB3C1Max.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      //
      // tabPageB3C2
      //
      this.tabPageB3C2.Controls.Add(this.groupB3C2Selector);
      this.tabPageB3C2.Controls.Add(this.groupB3C2Control);
      this.tabPageB3C2.Location = new System.Drawing.Point(4, 24);
      this.tabPageB3C2.Name = "tabPageB3C2";
      this.tabPageB3C2.Size = new System.Drawing.Size(478, 278);
      this.tabPageB3C2.TabIndex = 3;
      this.tabPageB3C2.Tag = "Control 2";
      this.tabPageB3C2.Text = "Control 2";
      this.tabPageB3C2.Visible = false;
      //
      // groupB3C2Selector
      //
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel32);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel32);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel24);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel24);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel16);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel16);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel8);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel8);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel31);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel31);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel23);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel23);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel15);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel15);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel7);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel7);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel30);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel30);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel22);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel22);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel14);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel14);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel6);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel6);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel29);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel29);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel21);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel21);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel13);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel13);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel5);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel5);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel28);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel28);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel20);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel20);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel12);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel12);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel4);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel4);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel27);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel27);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel19);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel19);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel11);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel11);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel3);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel3);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel26);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel26);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel18);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel18);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel10);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel10);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel2);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel2);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel25);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel25);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel17);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel17);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel9);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel9);
      this.groupB3C2Selector.Controls.Add(this.textBoxB3C2Sel1);
      this.groupB3C2Selector.Controls.Add(this.labelB3C2Sel1);
      this.groupB3C2Selector.Enabled = false;
      this.groupB3C2Selector.Location = new System.Drawing.Point(8, 70);
      this.groupB3C2Selector.Name = "groupB3C2Selector";
      this.groupB3C2Selector.Size = new System.Drawing.Size(463, 205);
      this.groupB3C2Selector.TabIndex = 0;
      this.groupB3C2Selector.TabStop = false;
      this.groupB3C2Selector.Text = "Bank Selector";
      //
      // textBoxB3C2Sel32
      //
      this.textBoxB3C2Sel32.Location = new System.Drawing.Point(368, 177);
      this.textBoxB3C2Sel32.Name = "textBoxB3C2Sel32";
      this.textBoxB3C2Sel32.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel32.TabIndex = 32232;
      this.textBoxB3C2Sel32.Tag = "";
      this.textBoxB3C2Sel32.Text = "";
      //
      // labelB3C2Sel32
      //
      this.labelB3C2Sel32.Location = new System.Drawing.Point(352, 177);
      this.labelB3C2Sel32.Name = "labelB3C2Sel32";
      this.labelB3C2Sel32.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel32.TabIndex = 0;
      this.labelB3C2Sel32.Text = "32";
      this.labelB3C2Sel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel24
      //
      this.textBoxB3C2Sel24.Location = new System.Drawing.Point(256, 177);
      this.textBoxB3C2Sel24.Name = "textBoxB3C2Sel24";
      this.textBoxB3C2Sel24.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel24.TabIndex = 32224;
      this.textBoxB3C2Sel24.Tag = "";
      this.textBoxB3C2Sel24.Text = "";
      //
      // labelB3C2Sel24
      //
      this.labelB3C2Sel24.Location = new System.Drawing.Point(240, 177);
      this.labelB3C2Sel24.Name = "labelB3C2Sel24";
      this.labelB3C2Sel24.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel24.TabIndex = 0;
      this.labelB3C2Sel24.Text = "24";
      this.labelB3C2Sel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel16
      //
      this.textBoxB3C2Sel16.Location = new System.Drawing.Point(145, 177);
      this.textBoxB3C2Sel16.Name = "textBoxB3C2Sel16";
      this.textBoxB3C2Sel16.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel16.TabIndex = 32216;
      this.textBoxB3C2Sel16.Tag = "";
      this.textBoxB3C2Sel16.Text = "";
      //
      // labelB3C2Sel16
      //
      this.labelB3C2Sel16.Location = new System.Drawing.Point(128, 177);
      this.labelB3C2Sel16.Name = "labelB3C2Sel16";
      this.labelB3C2Sel16.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel16.TabIndex = 0;
      this.labelB3C2Sel16.Text = "16";
      this.labelB3C2Sel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel8
      //
      this.textBoxB3C2Sel8.Location = new System.Drawing.Point(33, 177);
      this.textBoxB3C2Sel8.Name = "textBoxB3C2Sel8";
      this.textBoxB3C2Sel8.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel8.TabIndex = 32208;
      this.textBoxB3C2Sel8.Tag = "";
      this.textBoxB3C2Sel8.Text = "";
      //
      // labelB3C2Sel8
      //
      this.labelB3C2Sel8.Location = new System.Drawing.Point(16, 177);
      this.labelB3C2Sel8.Name = "labelB3C2Sel8";
      this.labelB3C2Sel8.Size = new System.Drawing.Size(16, 19);
      this.labelB3C2Sel8.TabIndex = 0;
      this.labelB3C2Sel8.Text = "8";
      this.labelB3C2Sel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel31
      //
      this.textBoxB3C2Sel31.Location = new System.Drawing.Point(368, 155);
      this.textBoxB3C2Sel31.Name = "textBoxB3C2Sel31";
      this.textBoxB3C2Sel31.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel31.TabIndex = 32231;
      this.textBoxB3C2Sel31.Tag = "";
      this.textBoxB3C2Sel31.Text = "";
      //
      // labelB3C2Sel31
      //
      this.labelB3C2Sel31.Location = new System.Drawing.Point(352, 155);
      this.labelB3C2Sel31.Name = "labelB3C2Sel31";
      this.labelB3C2Sel31.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel31.TabIndex = 0;
      this.labelB3C2Sel31.Text = "31";
      this.labelB3C2Sel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel23
      //
      this.textBoxB3C2Sel23.Location = new System.Drawing.Point(256, 155);
      this.textBoxB3C2Sel23.Name = "textBoxB3C2Sel23";
      this.textBoxB3C2Sel23.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel23.TabIndex = 32223;
      this.textBoxB3C2Sel23.Tag = "";
      this.textBoxB3C2Sel23.Text = "";
      //
      // labelB3C2Sel23
      //
      this.labelB3C2Sel23.Location = new System.Drawing.Point(240, 155);
      this.labelB3C2Sel23.Name = "labelB3C2Sel23";
      this.labelB3C2Sel23.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel23.TabIndex = 0;
      this.labelB3C2Sel23.Text = "23";
      this.labelB3C2Sel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel15
      //
      this.textBoxB3C2Sel15.Location = new System.Drawing.Point(145, 155);
      this.textBoxB3C2Sel15.Name = "textBoxB3C2Sel15";
      this.textBoxB3C2Sel15.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel15.TabIndex = 32215;
      this.textBoxB3C2Sel15.Tag = "";
      this.textBoxB3C2Sel15.Text = "";
      //
      // labelB3C2Sel15
      //
      this.labelB3C2Sel15.Location = new System.Drawing.Point(128, 155);
      this.labelB3C2Sel15.Name = "labelB3C2Sel15";
      this.labelB3C2Sel15.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel15.TabIndex = 0;
      this.labelB3C2Sel15.Text = "15";
      this.labelB3C2Sel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel7
      //
      this.textBoxB3C2Sel7.Location = new System.Drawing.Point(33, 155);
      this.textBoxB3C2Sel7.Name = "textBoxB3C2Sel7";
      this.textBoxB3C2Sel7.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel7.TabIndex = 32207;
      this.textBoxB3C2Sel7.Tag = "";
      this.textBoxB3C2Sel7.Text = "";
      //
      // labelB3C2Sel7
      //
      this.labelB3C2Sel7.Location = new System.Drawing.Point(16, 155);
      this.labelB3C2Sel7.Name = "labelB3C2Sel7";
      this.labelB3C2Sel7.Size = new System.Drawing.Size(16, 19);
      this.labelB3C2Sel7.TabIndex = 0;
      this.labelB3C2Sel7.Text = "7";
      this.labelB3C2Sel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel30
      //
      this.textBoxB3C2Sel30.Location = new System.Drawing.Point(368, 133);
      this.textBoxB3C2Sel30.Name = "textBoxB3C2Sel30";
      this.textBoxB3C2Sel30.Size = new System.Drawing.Size(72, 19);
      this.textBoxB3C2Sel30.TabIndex = 32230;
      this.textBoxB3C2Sel30.Tag = "";
      this.textBoxB3C2Sel30.Text = "";
      //
      // labelB3C2Sel30
      //
      this.labelB3C2Sel30.Location = new System.Drawing.Point(352, 133);
      this.labelB3C2Sel30.Name = "labelB3C2Sel30";
      this.labelB3C2Sel30.Size = new System.Drawing.Size(24, 19);
      this.labelB3C2Sel30.TabIndex = 0;
      this.labelB3C2Sel30.Text = "30";
      this.labelB3C2Sel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxB3C2Sel22
      //
      this.textBoxB3C2Sel22.Location = new System.Drawing.Point(256, 133);
    }
  }
}
