#pragma warning disable 1591

namespace Norvivex.Creator.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class DuploPropertyForm : Form
    {
        private void InitializeComponentPart16()
        {
            this.labelB3C4Sel2.Location = new System.Drawing.Point (16, 44);
            this.labelB3C4Sel2.Name = "labelB3C4Sel2";
            this.labelB3C4Sel2.Size = new System.Drawing.Size (16, 19);
            this.labelB3C4Sel2.TabIndex = 0;
            this.labelB3C4Sel2.Text = "2";
            this.labelB3C4Sel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxB3C4Sel25
            // 
            this.textBoxB3C4Sel25.Location = new System.Drawing.Point (368, 22);
            this.textBoxB3C4Sel25.Name = "textBoxB3C4Sel25";
            this.textBoxB3C4Sel25.Size = new System.Drawing.Size (72, 19);
            this.textBoxB3C4Sel25.TabIndex = 34225;
            this.textBoxB3C4Sel25.Tag = "";
            this.textBoxB3C4Sel25.Text = "";
            this.labelB3C4Sel25.Location = new System.Drawing.Point (352, 22);
            this.labelB3C4Sel25.Name = "labelB3C4Sel25";
            this.labelB3C4Sel25.Size = new System.Drawing.Size (24, 19);
            this.labelB3C4Sel25.TabIndex = 0;
            this.labelB3C4Sel25.Text = "25";
            this.labelB3C4Sel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxB3C4Sel17
            // 
            this.textBoxB3C4Sel17.Location = new System.Drawing.Point (256, 22);
            this.textBoxB3C4Sel17.Name = "textBoxB3C4Sel17";
            this.textBoxB3C4Sel17.Size = new System.Drawing.Size (72, 19);
            this.textBoxB3C4Sel17.TabIndex = 34217;
            this.textBoxB3C4Sel17.Tag = "";
            this.textBoxB3C4Sel17.Text = "";
            this.labelB3C4Sel17.Location = new System.Drawing.Point (240, 22);
            this.labelB3C4Sel17.Name = "labelB3C4Sel17";
            this.labelB3C4Sel17.Size = new System.Drawing.Size (24, 19);
            this.labelB3C4Sel17.TabIndex = 0;
            this.labelB3C4Sel17.Text = "17";
            this.labelB3C4Sel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxB3C4Sel9
            // 
            this.textBoxB3C4Sel9.Location = new System.Drawing.Point (145, 22);
            this.textBoxB3C4Sel9.Name = "textBoxB3C4Sel9";
            this.textBoxB3C4Sel9.Size = new System.Drawing.Size (72, 19);
            this.textBoxB3C4Sel9.TabIndex = 34209;
            this.textBoxB3C4Sel9.Tag = "";
            this.textBoxB3C4Sel9.Text = "";
            this.labelB3C4Sel9.Location = new System.Drawing.Point (128, 22);
            this.labelB3C4Sel9.Name = "labelB3C4Sel9";
            this.labelB3C4Sel9.Size = new System.Drawing.Size (24, 19);
            this.labelB3C4Sel9.TabIndex = 0;
            this.labelB3C4Sel9.Text = "9";
            this.labelB3C4Sel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxB3C4Sel1
            // 
            this.textBoxB3C4Sel1.Location = new System.Drawing.Point (33, 22);
            this.textBoxB3C4Sel1.Name = "textBoxB3C4Sel1";
            this.textBoxB3C4Sel1.Size = new System.Drawing.Size (72, 19);
            this.textBoxB3C4Sel1.TabIndex = 34201;
            this.textBoxB3C4Sel1.Tag = "";
            this.textBoxB3C4Sel1.Text = "";
            this.labelB3C4Sel1.Location = new System.Drawing.Point (16, 22);
            this.labelB3C4Sel1.Name = "labelB3C4Sel1";
            this.labelB3C4Sel1.Size = new System.Drawing.Size (16, 19);
            this.labelB3C4Sel1.TabIndex = 0;
            this.labelB3C4Sel1.Text = "1";
            this.labelB3C4Sel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.groupB3C4Control.Controls.Add (this.upDownB3C4Step);
            this.groupB3C4Control.Controls.Add (this.upDownB3C4Min);
            this.groupB3C4Control.Controls.Add (this.upDownB3C4Max);
            this.groupB3C4Control.Controls.Add (this.textBoxB3C4Label);
            this.groupB3C4Control.Controls.Add (this.labelB3C4Label);
            this.groupB3C4Control.Controls.Add (this.labelB3C4Step);
            this.groupB3C4Control.Controls.Add (this.labelB3C4Min);
            this.groupB3C4Control.Controls.Add (this.labelB3C4Max);
            this.groupB3C4Control.Location = new System.Drawing.Point (8, 7);
            this.groupB3C4Control.Name = "groupB3C4Control";
            this.groupB3C4Control.Size = new System.Drawing.Size (463, 54);
            this.groupB3C4Control.TabIndex = 0;
            this.groupB3C4Control.TabStop = false;
            this.groupB3C4Control.Text = "Control";
            this.upDownB3C4Step.DecimalPlaces = 1;
            this.upDownB3C4Step.Increment = new decimal (new int[] {
            5,
            0,
            0,
            65536});
            this.upDownB3C4Step.Location = new System.Drawing.Point (209, 24);
            this.upDownB3C4Step.Name = "upDownB3C4Step";
            this.upDownB3C4Step.Size = new System.Drawing.Size (48, 19);
            this.upDownB3C4Step.TabIndex = 34103;
            this.upDownB3C4Step.Tag = "";
            this.upDownB3C4Step.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownB3C4Min
            // 
            this.upDownB3C4Min.DecimalPlaces = 1;
            this.upDownB3C4Min.Increment = new decimal (new int[] {
            5,
            0,
            0,
            65536});
            this.upDownB3C4Min.Location = new System.Drawing.Point (122, 24);
            this.upDownB3C4Min.Maximum = new decimal (new int[] {
            12,
            0,
            0,
            0});
            this.upDownB3C4Min.Minimum = new decimal (new int[] {
            605,
            0,
            0,
            -2147418112});
            this.upDownB3C4Min.Name = "upDownB3C4Min";
            this.upDownB3C4Min.Size = new System.Drawing.Size (48, 19);
            this.upDownB3C4Min.TabIndex = 34102;
            this.upDownB3C4Min.Tag = "";
            this.upDownB3C4Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownB3C4Max
            // 
            this.upDownB3C4Max.DecimalPlaces = 1;
            this.upDownB3C4Max.Increment = new decimal (new int[] {
            5,
            0,
            0,
            65536});
            this.upDownB3C4Max.Location = new System.Drawing.Point (42, 24);
            this.upDownB3C4Max.Maximum = new decimal (new int[] {
            12,
            0,
            0,
            0});
            this.upDownB3C4Max.Minimum = new decimal (new int[] {
            605,
            0,
            0,
            -2147418112});
            this.upDownB3C4Max.Name = "upDownB3C4Max";
            this.upDownB3C4Max.Size = new System.Drawing.Size (48, 19);
            this.upDownB3C4Max.TabIndex = 34101;
            this.upDownB3C4Max.Tag = "";
            this.upDownB3C4Max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxB3C4Label
            // 
            this.textBoxB3C4Label.Location = new System.Drawing.Point (307, 24);
            this.textBoxB3C4Label.Name = "textBoxB3C4Label";
            this.textBoxB3C4Label.Size = new System.Drawing.Size (150, 19);
            this.textBoxB3C4Label.TabIndex = 34104;
            this.textBoxB3C4Label.Tag = "";
            this.textBoxB3C4Label.Text = "";
            this.labelB3C4Label.Location = new System.Drawing.Point (269, 25);
            this.labelB3C4Label.Name = "labelB3C4Label";
            this.labelB3C4Label.Size = new System.Drawing.Size (32, 15);
            this.labelB3C4Label.TabIndex = 0;
            this.labelB3C4Label.Text = "Label";
            this.labelB3C4Label.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.labelB3C4Step.Location = new System.Drawing.Point (171, 24);
            this.labelB3C4Step.Name = "labelB3C4Step";
            this.labelB3C4Step.Size = new System.Drawing.Size (32, 15);
            this.labelB3C4Step.TabIndex = 0;
            this.labelB3C4Step.Text = "Step";
            this.labelB3C4Step.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.labelB3C4Min.Location = new System.Drawing.Point (84, 24);
            this.labelB3C4Min.Name = "labelB3C4Min";
            this.labelB3C4Min.Size = new System.Drawing.Size (32, 15);
            this.labelB3C4Min.TabIndex = 0;
            this.labelB3C4Min.Text = "Min";
            this.labelB3C4Min.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.labelB3C4Max.Location = new System.Drawing.Point (4, 24);
            this.labelB3C4Max.Name = "labelB3C4Max";
            this.labelB3C4Max.Size = new System.Drawing.Size (32, 15);
            this.labelB3C4Max.TabIndex = 0;
            this.labelB3C4Max.Text = "Max";
            this.labelB3C4Max.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // tabPageSelector
            // 
            this.tabPageSelector.Controls.Add (this.groupSelector);
            this.tabPageSelector.Location = new System.Drawing.Point (4, 21);
            this.tabPageSelector.Name = "tabPageSelector";
            this.tabPageSelector.Size = new System.Drawing.Size (486, 306);
            this.tabPageSelector.TabIndex = 4;
            this.tabPageSelector.Tag = "Selector";
            this.tabPageSelector.Text = "Selector";
            this.tabPageSelector.Visible = false;
            // 
            // groupSelector
            // 
            this.groupSelector.Controls.Add (this.textBoxSelector32);
            this.groupSelector.Controls.Add (this.labelSelector32);
            this.groupSelector.Controls.Add (this.textBoxSelector31);
            this.groupSelector.Controls.Add (this.labelSelector31);
            this.groupSelector.Controls.Add (this.textBoxSelector30);
            this.groupSelector.Controls.Add (this.labelSelector30);
            this.groupSelector.Controls.Add (this.textBoxSelector29);
            this.groupSelector.Controls.Add (this.labelSelector29);
            this.groupSelector.Controls.Add (this.textBoxSelector28);
            this.groupSelector.Controls.Add (this.labelSelector28);
            this.groupSelector.Controls.Add (this.textBoxSelector2727);
            this.groupSelector.Controls.Add (this.labelSelector27);
            this.groupSelector.Controls.Add (this.textBoxSelector26);
            this.groupSelector.Controls.Add (this.labelSelector26);
            this.groupSelector.Controls.Add (this.textBoxSelector25);
            this.groupSelector.Controls.Add (this.labelSelector25);
            this.groupSelector.Controls.Add (this.textBoxSelector24);
            this.groupSelector.Controls.Add (this.labelSelector24);
            this.groupSelector.Controls.Add (this.textBoxSelector23);
            this.groupSelector.Controls.Add (this.labelSelector23);
            this.groupSelector.Controls.Add (this.textBoxSelector22);
            this.groupSelector.Controls.Add (this.labelSelector22);
            this.groupSelector.Controls.Add (this.textBoxSelector21);
            this.groupSelector.Controls.Add (this.labelSelector21);
            this.groupSelector.Controls.Add (this.textBoxSelector20);
            this.groupSelector.Controls.Add (this.labelSelector20);
            this.groupSelector.Controls.Add (this.textBoxSelector19);
            this.groupSelector.Controls.Add (this.labelSelector19);
            this.groupSelector.Controls.Add (this.textBoxSelector18);
            this.groupSelector.Controls.Add (this.labelSelector18);
            this.groupSelector.Controls.Add (this.textBoxSelector17);
            this.groupSelector.Controls.Add (this.labelSelector17);
            this.groupSelector.Controls.Add (this.textBoxSelector16);
            this.groupSelector.Controls.Add (this.labelSelector16);
            this.groupSelector.Controls.Add (this.textBoxSelector15);
            this.groupSelector.Controls.Add (this.labelSelector15);
            this.groupSelector.Controls.Add (this.textBoxSelector14);
            this.groupSelector.Controls.Add (this.labelSelector14);
            this.groupSelector.Controls.Add (this.textBoxSelector13);
            this.groupSelector.Controls.Add (this.labelSelector13);
            this.groupSelector.Controls.Add (this.textBoxSelector12);
            this.groupSelector.Controls.Add (this.labelSelector12);
            this.groupSelector.Controls.Add (this.textBoxSelector11);
            this.groupSelector.Controls.Add (this.labelSelector11);
            this.groupSelector.Controls.Add (this.textBoxSelector10);
            this.groupSelector.Controls.Add (this.labelSelector10);
            this.groupSelector.Controls.Add (this.textBoxSelector9);
            this.groupSelector.Controls.Add (this.labelSelector9);
            this.groupSelector.Controls.Add (this.textBoxSelector8);
            this.groupSelector.Controls.Add (this.labelSelector8);
            this.groupSelector.Controls.Add (this.textBoxSelector7);
            this.groupSelector.Controls.Add (this.labelSelector7);
            this.groupSelector.Controls.Add (this.textBoxSelector6);
            this.groupSelector.Controls.Add (this.labelSelector6);
            this.groupSelector.Controls.Add (this.textBoxSelector5);
            this.groupSelector.Controls.Add (this.labelSelector5);
            this.groupSelector.Controls.Add (this.textBoxSelector4);
            this.groupSelector.Controls.Add (this.labelSelector4);
            this.groupSelector.Controls.Add (this.textBoxSelector3);
            this.groupSelector.Controls.Add (this.labelSelector3);
            this.groupSelector.Controls.Add (this.textBoxSelector2);
            this.groupSelector.Controls.Add (this.labelSelector2);
            this.groupSelector.Controls.Add (this.textBoxSelector1);
            this.groupSelector.Controls.Add (this.labelSelector1);
            this.groupSelector.Enabled = false;
            this.groupSelector.Location = new System.Drawing.Point (10, 11);
            this.groupSelector.Name = "groupSelector";
            this.groupSelector.Size = new System.Drawing.Size (463, 291);
            this.groupSelector.TabIndex = 0;
            this.groupSelector.TabStop = false;
            this.groupSelector.Text = "Selector";
            this.textBoxSelector32.Location = new System.Drawing.Point (368, 177);
            this.textBoxSelector32.Name = "textBoxSelector32";
            this.textBoxSelector32.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector32.TabIndex = 50132;
            this.textBoxSelector32.Tag = "";
            this.textBoxSelector32.Text = "";
            this.labelSelector32.Location = new System.Drawing.Point (352, 177);
            this.labelSelector32.Name = "labelSelector32";
            this.labelSelector32.Size = new System.Drawing.Size (24, 19);
            this.labelSelector32.TabIndex = 0;
            this.labelSelector32.Text = "32";
            this.textBoxSelector31.Location = new System.Drawing.Point (368, 155);
            this.textBoxSelector31.Name = "textBoxSelector31";
            this.textBoxSelector31.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector31.TabIndex = 50131;
            this.textBoxSelector31.Tag = "";
            this.textBoxSelector31.Text = "";
            this.labelSelector31.Location = new System.Drawing.Point (352, 155);
            this.labelSelector31.Name = "labelSelector31";
            this.labelSelector31.Size = new System.Drawing.Size (24, 19);
            this.labelSelector31.TabIndex = 0;
            this.labelSelector31.Text = "31";
            this.textBoxSelector30.Location = new System.Drawing.Point (368, 133);
            this.textBoxSelector30.Name = "textBoxSelector30";
            this.textBoxSelector30.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector30.TabIndex = 50130;
            this.textBoxSelector30.Tag = "";
            this.textBoxSelector30.Text = "";
            this.labelSelector30.Location = new System.Drawing.Point (352, 133);
            this.labelSelector30.Name = "labelSelector30";
            this.labelSelector30.Size = new System.Drawing.Size (24, 18);
            this.labelSelector30.TabIndex = 0;
            this.labelSelector30.Text = "30";
            this.textBoxSelector29.Location = new System.Drawing.Point (368, 111);
            this.textBoxSelector29.Name = "textBoxSelector29";
            this.textBoxSelector29.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector29.TabIndex = 50129;
            this.textBoxSelector29.Tag = "";
            this.textBoxSelector29.Text = "";
            this.labelSelector29.Location = new System.Drawing.Point (352, 111);
            this.labelSelector29.Name = "labelSelector29";
            this.labelSelector29.Size = new System.Drawing.Size (24, 18);
            this.labelSelector29.TabIndex = 0;
            this.labelSelector29.Text = "29";
            this.textBoxSelector28.Location = new System.Drawing.Point (368, 89);
            this.textBoxSelector28.Name = "textBoxSelector28";
            this.textBoxSelector28.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector28.TabIndex = 50128;
            this.textBoxSelector28.Tag = "";
            this.textBoxSelector28.Text = "";
            this.labelSelector28.Location = new System.Drawing.Point (352, 89);
            this.labelSelector28.Name = "labelSelector28";
            this.labelSelector28.Size = new System.Drawing.Size (24, 18);
            this.labelSelector28.TabIndex = 0;
            this.labelSelector28.Text = "28";
            this.textBoxSelector2727.Location = new System.Drawing.Point (368, 66);
            this.textBoxSelector2727.Name = "textBoxSelector2727";
            this.textBoxSelector2727.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector2727.TabIndex = 50127;
            this.textBoxSelector2727.Tag = "";
            this.textBoxSelector2727.Text = "";
            this.labelSelector27.Location = new System.Drawing.Point (352, 66);
            this.labelSelector27.Name = "labelSelector27";
            this.labelSelector27.Size = new System.Drawing.Size (24, 19);
            this.labelSelector27.TabIndex = 0;
            this.labelSelector27.Text = "27";
            this.textBoxSelector26.Location = new System.Drawing.Point (368, 44);
            this.textBoxSelector26.Name = "textBoxSelector26";
            this.textBoxSelector26.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector26.TabIndex = 50126;
            this.textBoxSelector26.Tag = "";
            this.textBoxSelector26.Text = "";
            this.labelSelector26.Location = new System.Drawing.Point (352, 44);
            this.labelSelector26.Name = "labelSelector26";
            this.labelSelector26.Size = new System.Drawing.Size (24, 19);
            this.labelSelector26.TabIndex = 0;
            this.labelSelector26.Text = "26";
            this.textBoxSelector25.Location = new System.Drawing.Point (368, 22);
            this.textBoxSelector25.Name = "textBoxSelector25";
            this.textBoxSelector25.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector25.TabIndex = 50125;
            this.textBoxSelector25.Tag = "";
            this.textBoxSelector25.Text = "";
            this.labelSelector25.Location = new System.Drawing.Point (352, 22);
            this.labelSelector25.Name = "labelSelector25";
            this.labelSelector25.Size = new System.Drawing.Size (24, 19);
            this.labelSelector25.TabIndex = 0;
            this.labelSelector25.Text = "25";
            this.textBoxSelector24.Location = new System.Drawing.Point (256, 177);
            this.textBoxSelector24.Name = "textBoxSelector24";
            this.textBoxSelector24.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector24.TabIndex = 50124;
            this.textBoxSelector24.Tag = "";
            this.textBoxSelector24.Text = "";
            this.labelSelector24.Location = new System.Drawing.Point (240, 177);
            this.labelSelector24.Name = "labelSelector24";
            this.labelSelector24.Size = new System.Drawing.Size (24, 19);
            this.labelSelector24.TabIndex = 0;
            this.labelSelector24.Text = "24";
            this.textBoxSelector23.Location = new System.Drawing.Point (256, 155);
            this.textBoxSelector23.Name = "textBoxSelector23";
            this.textBoxSelector23.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector23.TabIndex = 50123;
            this.textBoxSelector23.Tag = "";
            this.textBoxSelector23.Text = "";
            this.labelSelector23.Location = new System.Drawing.Point (240, 155);
            this.labelSelector23.Name = "labelSelector23";
            this.labelSelector23.Size = new System.Drawing.Size (24, 19);
            this.labelSelector23.TabIndex = 0;
            this.labelSelector23.Text = "23";
            this.textBoxSelector22.Location = new System.Drawing.Point (256, 133);
            this.textBoxSelector22.Name = "textBoxSelector22";
            this.textBoxSelector22.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector22.TabIndex = 50122;
            this.textBoxSelector22.Tag = "";
            this.textBoxSelector22.Text = "";
            this.labelSelector22.Location = new System.Drawing.Point (240, 133);
            this.labelSelector22.Name = "labelSelector22";
            this.labelSelector22.Size = new System.Drawing.Size (24, 18);
            this.labelSelector22.TabIndex = 0;
            this.labelSelector22.Text = "22";
            this.textBoxSelector21.Location = new System.Drawing.Point (256, 111);
            this.textBoxSelector21.Name = "textBoxSelector21";
            this.textBoxSelector21.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector21.TabIndex = 50121;
            this.textBoxSelector21.Tag = "";
            this.textBoxSelector21.Text = "";
            this.labelSelector21.Location = new System.Drawing.Point (240, 111);
            this.labelSelector21.Name = "labelSelector21";
            this.labelSelector21.Size = new System.Drawing.Size (24, 18);
            this.labelSelector21.TabIndex = 0;
            this.labelSelector21.Text = "21";
            this.textBoxSelector20.Location = new System.Drawing.Point (256, 89);
            this.textBoxSelector20.Name = "textBoxSelector20";
            this.textBoxSelector20.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector20.TabIndex = 50120;
            this.textBoxSelector20.Tag = "";
            this.textBoxSelector20.Text = "";
            this.labelSelector20.Location = new System.Drawing.Point (240, 89);
            this.labelSelector20.Name = "labelSelector20";
            this.labelSelector20.Size = new System.Drawing.Size (24, 18);
            this.labelSelector20.TabIndex = 0;
            this.labelSelector20.Text = "20";
            this.textBoxSelector19.Location = new System.Drawing.Point (256, 66);
            this.textBoxSelector19.Name = "textBoxSelector19";
            this.textBoxSelector19.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector19.TabIndex = 50119;
            this.textBoxSelector19.Tag = "";
            this.textBoxSelector19.Text = "";
            this.labelSelector19.Location = new System.Drawing.Point (240, 66);
            this.labelSelector19.Name = "labelSelector19";
            this.labelSelector19.Size = new System.Drawing.Size (24, 19);
            this.labelSelector19.TabIndex = 0;
            this.labelSelector19.Text = "19";
            this.textBoxSelector18.Location = new System.Drawing.Point (256, 44);
            this.textBoxSelector18.Name = "textBoxSelector18";
            this.textBoxSelector18.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector18.TabIndex = 50118;
            this.textBoxSelector18.Tag = "";
            this.textBoxSelector18.Text = "";
            this.labelSelector18.Location = new System.Drawing.Point (240, 44);
            this.labelSelector18.Name = "labelSelector18";
            this.labelSelector18.Size = new System.Drawing.Size (24, 19);
            this.labelSelector18.TabIndex = 0;
            this.labelSelector18.Text = "18";
            this.textBoxSelector17.Location = new System.Drawing.Point (256, 22);
            this.textBoxSelector17.Name = "textBoxSelector17";
            this.textBoxSelector17.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector17.TabIndex = 50117;
            this.textBoxSelector17.Tag = "";
            this.textBoxSelector17.Text = "";
            this.labelSelector17.Location = new System.Drawing.Point (240, 22);
            this.labelSelector17.Name = "labelSelector17";
            this.labelSelector17.Size = new System.Drawing.Size (24, 19);
            this.labelSelector17.TabIndex = 0;
            this.labelSelector17.Text = "17";
            this.textBoxSelector16.Location = new System.Drawing.Point (145, 177);
            this.textBoxSelector16.Name = "textBoxSelector16";
            this.textBoxSelector16.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector16.TabIndex = 50116;
            this.textBoxSelector16.Tag = "";
            this.textBoxSelector16.Text = "";
            this.labelSelector16.Location = new System.Drawing.Point (128, 177);
            this.labelSelector16.Name = "labelSelector16";
            this.labelSelector16.Size = new System.Drawing.Size (24, 19);
            this.labelSelector16.TabIndex = 0;
            this.labelSelector16.Text = "16";
            this.textBoxSelector15.Location = new System.Drawing.Point (145, 155);
            this.textBoxSelector15.Name = "textBoxSelector15";
            this.textBoxSelector15.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector15.TabIndex = 50115;
            this.textBoxSelector15.Tag = "";
            this.textBoxSelector15.Text = "";
            this.labelSelector15.Location = new System.Drawing.Point (128, 155);
            this.labelSelector15.Name = "labelSelector15";
            this.labelSelector15.Size = new System.Drawing.Size (24, 19);
            this.labelSelector15.TabIndex = 0;
            this.labelSelector15.Text = "15";
            this.textBoxSelector14.Location = new System.Drawing.Point (145, 133);
            this.textBoxSelector14.Name = "textBoxSelector14";
            this.textBoxSelector14.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector14.TabIndex = 50114;
            this.textBoxSelector14.Tag = "";
            this.textBoxSelector14.Text = "";
            this.labelSelector14.Location = new System.Drawing.Point (128, 133);
            this.labelSelector14.Name = "labelSelector14";
            this.labelSelector14.Size = new System.Drawing.Size (24, 18);
            this.labelSelector14.TabIndex = 0;
            this.labelSelector14.Text = "14";
            this.textBoxSelector13.Location = new System.Drawing.Point (145, 111);
            this.textBoxSelector13.Name = "textBoxSelector13";
            this.textBoxSelector13.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector13.TabIndex = 50113;
            this.textBoxSelector13.Tag = "";
            this.textBoxSelector13.Text = "";
            this.labelSelector13.Location = new System.Drawing.Point (128, 111);
            this.labelSelector13.Name = "labelSelector13";
            this.labelSelector13.Size = new System.Drawing.Size (24, 18);
            this.labelSelector13.TabIndex = 0;
            this.labelSelector13.Text = "13";
            this.textBoxSelector12.Location = new System.Drawing.Point (145, 89);
            this.textBoxSelector12.Name = "textBoxSelector12";
            this.textBoxSelector12.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector12.TabIndex = 50112;
            this.textBoxSelector12.Tag = "";
            this.textBoxSelector12.Text = "";
            this.labelSelector12.Location = new System.Drawing.Point (128, 89);
            this.labelSelector12.Name = "labelSelector12";
            this.labelSelector12.Size = new System.Drawing.Size (24, 18);
            this.labelSelector12.TabIndex = 0;
            this.labelSelector12.Text = "12";
            this.textBoxSelector11.Location = new System.Drawing.Point (145, 66);
            this.textBoxSelector11.Name = "textBoxSelector11";
            this.textBoxSelector11.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector11.TabIndex = 50111;
            this.textBoxSelector11.Tag = "";
            this.textBoxSelector11.Text = "";
            this.labelSelector11.Location = new System.Drawing.Point (128, 66);
            this.labelSelector11.Name = "labelSelector11";
            this.labelSelector11.Size = new System.Drawing.Size (24, 19);
            this.labelSelector11.TabIndex = 0;
            this.labelSelector11.Text = "11";
            this.textBoxSelector10.Location = new System.Drawing.Point (145, 44);
            this.textBoxSelector10.Name = "textBoxSelector10";
            this.textBoxSelector10.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector10.TabIndex = 50110;
            this.textBoxSelector10.Tag = "";
            this.textBoxSelector10.Text = "";
            this.labelSelector10.Location = new System.Drawing.Point (128, 44);
            this.labelSelector10.Name = "labelSelector10";
            this.labelSelector10.Size = new System.Drawing.Size (24, 19);
            this.labelSelector10.TabIndex = 0;
            this.labelSelector10.Text = "10";
            this.textBoxSelector9.Location = new System.Drawing.Point (145, 22);
            this.textBoxSelector9.Name = "textBoxSelector9";
            this.textBoxSelector9.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector9.TabIndex = 50109;
            this.textBoxSelector9.Tag = "";
            this.textBoxSelector9.Text = "";
            this.labelSelector9.Location = new System.Drawing.Point (128, 22);
            this.labelSelector9.Name = "labelSelector9";
            this.labelSelector9.Size = new System.Drawing.Size (24, 19);
            this.labelSelector9.TabIndex = 0;
            this.labelSelector9.Text = "9";
            this.textBoxSelector8.Location = new System.Drawing.Point (33, 177);
            this.textBoxSelector8.Name = "textBoxSelector8";
            this.textBoxSelector8.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector8.TabIndex = 50108;
            this.textBoxSelector8.Tag = "";
            this.textBoxSelector8.Text = "";
            this.labelSelector8.Location = new System.Drawing.Point (16, 177);
            this.labelSelector8.Name = "labelSelector8";
            this.labelSelector8.Size = new System.Drawing.Size (16, 19);
            this.labelSelector8.TabIndex = 0;
            this.labelSelector8.Text = "8";
            this.textBoxSelector7.Location = new System.Drawing.Point (33, 155);
            this.textBoxSelector7.Name = "textBoxSelector7";
            this.textBoxSelector7.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector7.TabIndex = 50107;
            this.textBoxSelector7.Tag = "";
            this.textBoxSelector7.Text = "";
            this.labelSelector7.Location = new System.Drawing.Point (16, 155);
            this.labelSelector7.Name = "labelSelector7";
            this.labelSelector7.Size = new System.Drawing.Size (16, 19);
            this.labelSelector7.TabIndex = 0;
            this.labelSelector7.Text = "7";
            this.textBoxSelector6.Location = new System.Drawing.Point (33, 133);
            this.textBoxSelector6.Name = "textBoxSelector6";
            this.textBoxSelector6.Size = new System.Drawing.Size (72, 19);
            this.textBoxSelector6.TabIndex = 50106;
            this.textBoxSelector6.Tag = "";
            this.textBoxSelector6.Text = "";
        }
    }
}

#pragma warning restore 1591
