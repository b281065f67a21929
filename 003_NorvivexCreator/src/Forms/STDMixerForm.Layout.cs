/*
 * Positions mixer channel labels, level boxes and mute buttons, tagging boxes and buttons by
 * channel.
 */
namespace Norvivex.Creator.Forms
{
	using System.Windows;
	using System.Windows.Forms;
	using System.Drawing;

    public partial class STDMixerForm : AbstractForm
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STDMixerForm));
            
            // panelBody
            this.panelBody.Controls.Add(this.labelOutMute);
            this.panelBody.Controls.Add(this.panelInLabel1_4);
            this.panelBody.Controls.Add(this.panelInText1_4);
            this.panelBody.Controls.Add(this.labelIn);
            this.panelBody.Controls.Add(this.lineIn21);
            this.panelBody.Controls.Add(this.lineIn9);
            this.panelBody.Controls.Add(this.lineIn5);
            this.panelBody.Controls.Add(this.lineIn17);
            this.panelBody.Controls.Add(this.lineIn13);
            this.panelBody.Size = new System.Drawing.Size(968, 616);

            // buttonMaximum2
            this.buttonMaximum2.Location = new System.Drawing.Point(764, 8);
            this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);

            // buttonClose2
            this.buttonClose2.Location = new System.Drawing.Point(780, 8);
            this.buttonClose2.Size = new System.Drawing.Size(17, 18);

            // buttonClose1
            this.buttonClose1.Location = new System.Drawing.Point(780, 8);
            this.buttonClose1.Size = new System.Drawing.Size(17, 18);

            // buttonMinimum2
            this.buttonMinimum2.Location = new System.Drawing.Point(764, 8);
            this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);

            // buttonMinimum1
            this.buttonMinimum1.Location = new System.Drawing.Point(764, 8);
            this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);

            // buttonMaximum1
            this.buttonMaximum1.Location = new System.Drawing.Point(764, 8);
            this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);

            // labelText
            this.labelText.Size = new System.Drawing.Size(798, 16);

            // labelTitle
            this.labelTitle.Size = new System.Drawing.Size(760, 18);

            // panelInText1_4
            this.panelInText1_4.Controls.Add(this.textBoxIn1);
            this.panelInText1_4.Controls.Add(this.textBoxIn2);
            this.panelInText1_4.Controls.Add(this.textBoxIn3);
            this.panelInText1_4.Controls.Add(this.textBoxIn4);
            this.panelInText1_4.Location = new System.Drawing.Point(30, 94);
            this.panelInText1_4.Name = "panelInText1_4";
            this.panelInText1_4.Size = new System.Drawing.Size(34, 82);
            this.panelInText1_4.TabIndex = 11;

            // textBoxIn1
            this.textBoxIn1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxIn1.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn1.Name = "textBoxIn1";
            this.textBoxIn1.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn1.TabIndex = 1;
            this.textBoxIn1.Tag = "inLevel1";
            this.textBoxIn1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn2
            this.textBoxIn2.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn2.Name = "textBoxIn2";
            this.textBoxIn2.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn2.TabIndex = 2;
            this.textBoxIn2.Tag = "inLevel2";
            this.textBoxIn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn3
            this.textBoxIn3.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn3.Name = "textBoxIn3";
            this.textBoxIn3.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn3.TabIndex = 3;
            this.textBoxIn3.Tag = "inLevel3";
            this.textBoxIn3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn4
            this.textBoxIn4.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn4.Name = "textBoxIn4";
            this.textBoxIn4.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn4.TabIndex = 4;
            this.textBoxIn4.Tag = "inLevel4";
            this.textBoxIn4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // labelIn
            this.labelIn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn.Location = new System.Drawing.Point(30, 74);
            this.labelIn.Name = "labelIn";
            this.labelIn.Size = new System.Drawing.Size(68, 18);
            this.labelIn.TabIndex = 0;
            this.labelIn.Text = "In";
            this.labelIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelInLabel1_4
            this.panelInLabel1_4.Controls.Add(this.labelIn1);
            this.panelInLabel1_4.Controls.Add(this.labelIn2);
            this.panelInLabel1_4.Controls.Add(this.labelIn4);
            this.panelInLabel1_4.Controls.Add(this.labelIn3);
            this.panelInLabel1_4.Location = new System.Drawing.Point(64, 94);
            this.panelInLabel1_4.Name = "panelInLabel1_4";
            this.panelInLabel1_4.Size = new System.Drawing.Size(36, 82);
            this.panelInLabel1_4.TabIndex = 0;

            // labelIn1
            this.labelIn1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn1.Location = new System.Drawing.Point(2, 2);
            this.labelIn1.Name = "labelIn1";
            this.labelIn1.Size = new System.Drawing.Size(32, 18);
            this.labelIn1.TabIndex = 0;
            this.labelIn1.Text = "1";
            this.labelIn1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn2
            this.labelIn2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn2.Location = new System.Drawing.Point(2, 22);
            this.labelIn2.Name = "labelIn2";
            this.labelIn2.Size = new System.Drawing.Size(32, 18);
            this.labelIn2.TabIndex = 0;
            this.labelIn2.Text = "2";
            this.labelIn2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn4
            this.labelIn4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn4.Location = new System.Drawing.Point(2, 62);
            this.labelIn4.Name = "labelIn4";
            this.labelIn4.Size = new System.Drawing.Size(32, 18);
            this.labelIn4.TabIndex = 0;
            this.labelIn4.Text = "4";
            this.labelIn4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn3
            this.labelIn3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn3.Location = new System.Drawing.Point(2, 42);
            this.labelIn3.Name = "labelIn3";
            this.labelIn3.Size = new System.Drawing.Size(32, 18);
            this.labelIn3.TabIndex = 0;
            this.labelIn3.Text = "3";
            this.labelIn3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelInMute
            this.labelInMute.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.labelInMute.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInMute.Location = new System.Drawing.Point(12, 28);
            this.labelInMute.Name = "labelInMute";
            this.labelInMute.Size = new System.Drawing.Size(16, 54);
            this.labelInMute.TabIndex = 0;
            this.labelInMute.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOutMute
            this.labelOutMute.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.labelOutMute.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOutMute.Location = new System.Drawing.Point(12, 14);
            this.labelOutMute.Name = "labelOutMute";
            this.labelOutMute.Size = new System.Drawing.Size(88, 16);
            this.labelOutMute.TabIndex = 0;
            this.labelOutMute.Text = "Mute";
            this.labelOutMute.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // buttonMuteOut1
            this.buttonMuteOut1.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut1.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut1.ImageIndex = 0;
            this.buttonMuteOut1.ImageList = this.imageListMute;
            this.buttonMuteOut1.Location = new System.Drawing.Point(14, 2);
            this.buttonMuteOut1.Name = "buttonMuteOut1";
            this.buttonMuteOut1.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut1.TabIndex = 0;
            this.buttonMuteOut1.TabStop = false;
            this.buttonMuteOut1.Tag = "outMute1";
            this.buttonMuteOut1.UseVisualStyleBackColor = false;

            // imageListMute
            this.imageListMute.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMute.ImageStream")));
            this.imageListMute.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMute.Images.SetKeyName(0, "");
            this.imageListMute.Images.SetKeyName(1, "");
            this.imageListMute.Images.SetKeyName(2, "");

            // panelOutLabel1_4
            this.panelOutLabel1_4.Controls.Add(this.labelOut1);
            this.panelOutLabel1_4.Controls.Add(this.labelOut3);
            this.panelOutLabel1_4.Controls.Add(this.labelOut4);
            this.panelOutLabel1_4.Controls.Add(this.labelOut2);
            this.panelOutLabel1_4.Location = new System.Drawing.Point(100, 72);
            this.panelOutLabel1_4.Name = "panelOutLabel1_4";
            this.panelOutLabel1_4.Size = new System.Drawing.Size(138, 22);
            this.panelOutLabel1_4.TabIndex = 0;

            // labelOut1
            this.labelOut1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut1.Location = new System.Drawing.Point(2, 2);
            this.labelOut1.Name = "labelOut1";
            this.labelOut1.Size = new System.Drawing.Size(32, 18);
            this.labelOut1.TabIndex = 0;
            this.labelOut1.Text = "1";
            this.labelOut1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut3
            this.labelOut3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut3.Location = new System.Drawing.Point(70, 2);
            this.labelOut3.Name = "labelOut3";
            this.labelOut3.Size = new System.Drawing.Size(32, 18);
            this.labelOut3.TabIndex = 0;
            this.labelOut3.Text = "3";
            this.labelOut3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut4
            this.labelOut4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut4.Location = new System.Drawing.Point(104, 2);
            this.labelOut4.Name = "labelOut4";
            this.labelOut4.Size = new System.Drawing.Size(32, 18);
            this.labelOut4.TabIndex = 0;
            this.labelOut4.Text = "4";
            this.labelOut4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut2
            this.labelOut2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut2.Location = new System.Drawing.Point(36, 2);
            this.labelOut2.Name = "labelOut2";
            this.labelOut2.Size = new System.Drawing.Size(32, 18);
            this.labelOut2.TabIndex = 0;
            this.labelOut2.Text = "2";
            this.labelOut2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelOutText1_4
            this.panelOutText1_4.Controls.Add(this.textBoxOut1);
            this.panelOutText1_4.Controls.Add(this.textBoxOut3);
            this.panelOutText1_4.Controls.Add(this.textBoxOut4);
            this.panelOutText1_4.Controls.Add(this.textBoxOut2);
            this.panelOutText1_4.Location = new System.Drawing.Point(102, 32);
            this.panelOutText1_4.Name = "panelOutText1_4";
            this.panelOutText1_4.Size = new System.Drawing.Size(136, 22);
            this.panelOutText1_4.TabIndex = 21;

            // textBoxOut1
            this.textBoxOut1.Location = new System.Drawing.Point(0, 0);
            this.textBoxOut1.Name = "textBoxOut1";
            this.textBoxOut1.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut1.TabIndex = 1;
            this.textBoxOut1.Tag = "outLevel1";
            this.textBoxOut1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut3
            this.textBoxOut3.Location = new System.Drawing.Point(68, 0);
            this.textBoxOut3.Name = "textBoxOut3";
            this.textBoxOut3.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut3.TabIndex = 3;
            this.textBoxOut3.Tag = "outLevel3";
            this.textBoxOut3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut4
            this.textBoxOut4.Location = new System.Drawing.Point(102, 0);
            this.textBoxOut4.Name = "textBoxOut4";
            this.textBoxOut4.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut4.TabIndex = 4;
            this.textBoxOut4.Tag = "outLevel4";
            this.textBoxOut4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut2
            this.textBoxOut2.Location = new System.Drawing.Point(34, 0);
            this.textBoxOut2.Name = "textBoxOut2";
            this.textBoxOut2.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut2.TabIndex = 2;
            this.textBoxOut2.Tag = "outLevel2";
            this.textBoxOut2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // panelOutMute1_4
            this.panelOutMute1_4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelOutMute1_4.Controls.Add(this.buttonMuteOut1);
            this.panelOutMute1_4.Controls.Add(this.buttonMuteOut2);
            this.panelOutMute1_4.Controls.Add(this.buttonMuteOut4);
            this.panelOutMute1_4.Controls.Add(this.buttonMuteOut3);
            this.panelOutMute1_4.Location = new System.Drawing.Point(100, 14);
            this.panelOutMute1_4.Name = "panelOutMute1_4";
            this.panelOutMute1_4.Size = new System.Drawing.Size(136, 16);
            this.panelOutMute1_4.TabIndex = 0;

            // buttonMuteOut2
            this.buttonMuteOut2.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut2.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut2.ImageIndex = 0;
            this.buttonMuteOut2.ImageList = this.imageListMute;
            this.buttonMuteOut2.Location = new System.Drawing.Point(48, 2);
            this.buttonMuteOut2.Name = "buttonMuteOut2";
            this.buttonMuteOut2.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut2.TabIndex = 0;
            this.buttonMuteOut2.TabStop = false;
            this.buttonMuteOut2.Tag = "outMute2";
            this.buttonMuteOut2.UseVisualStyleBackColor = false;

            // buttonMuteOut4
            this.buttonMuteOut4.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut4.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut4.ImageIndex = 0;
            this.buttonMuteOut4.ImageList = this.imageListMute;
            this.buttonMuteOut4.Location = new System.Drawing.Point(116, 2);
            this.buttonMuteOut4.Name = "buttonMuteOut4";
            this.buttonMuteOut4.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut4.TabIndex = 0;
            this.buttonMuteOut4.TabStop = false;
            this.buttonMuteOut4.Tag = "outMute4";
            this.buttonMuteOut4.UseVisualStyleBackColor = false;

            // buttonMuteOut3
            this.buttonMuteOut3.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut3.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut3.ImageIndex = 0;
            this.buttonMuteOut3.ImageList = this.imageListMute;
            this.buttonMuteOut3.Location = new System.Drawing.Point(82, 2);
            this.buttonMuteOut3.Name = "buttonMuteOut3";
            this.buttonMuteOut3.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut3.TabIndex = 0;
            this.buttonMuteOut3.TabStop = false;
            this.buttonMuteOut3.Tag = "outMute3";
            this.buttonMuteOut3.UseVisualStyleBackColor = false;

            // panelInMute1_4
            this.panelInMute1_4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelInMute1_4.Controls.Add(this.buttonMuteIn1);
            this.panelInMute1_4.Controls.Add(this.buttonMuteIn2);
            this.panelInMute1_4.Controls.Add(this.buttonMuteIn3);
            this.panelInMute1_4.Controls.Add(this.buttonMuteIn4);
            this.panelInMute1_4.Location = new System.Drawing.Point(12, 82);
            this.panelInMute1_4.Name = "panelInMute1_4";
            this.panelInMute1_4.Size = new System.Drawing.Size(16, 92);
            this.panelInMute1_4.TabIndex = 0;

            // buttonMuteIn1
            this.buttonMuteIn1.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn1.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn1.ImageIndex = 0;
            this.buttonMuteIn1.ImageList = this.imageListMute;
            this.buttonMuteIn1.Location = new System.Drawing.Point(2, 16);
            this.buttonMuteIn1.Name = "buttonMuteIn1";
            this.buttonMuteIn1.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn1.TabIndex = 0;
            this.buttonMuteIn1.TabStop = false;
            this.buttonMuteIn1.Tag = "inMute1";
            this.buttonMuteIn1.UseVisualStyleBackColor = false;

            // buttonMuteIn2
            this.buttonMuteIn2.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn2.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn2.ImageIndex = 0;
            this.buttonMuteIn2.ImageList = this.imageListMute;
            this.buttonMuteIn2.Location = new System.Drawing.Point(2, 36);
            this.buttonMuteIn2.Name = "buttonMuteIn2";
            this.buttonMuteIn2.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn2.TabIndex = 0;
            this.buttonMuteIn2.TabStop = false;
            this.buttonMuteIn2.Tag = "inMute2";
            this.buttonMuteIn2.UseVisualStyleBackColor = false;

            // buttonMuteIn3
            this.buttonMuteIn3.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn3.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn3.ImageIndex = 0;
            this.buttonMuteIn3.ImageList = this.imageListMute;
            this.buttonMuteIn3.Location = new System.Drawing.Point(2, 56);
            this.buttonMuteIn3.Name = "buttonMuteIn3";
            this.buttonMuteIn3.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn3.TabIndex = 0;
            this.buttonMuteIn3.TabStop = false;
            this.buttonMuteIn3.Tag = "inMute3";
            this.buttonMuteIn3.UseVisualStyleBackColor = false;

            // buttonMuteIn4
            this.buttonMuteIn4.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn4.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn4.ImageIndex = 0;
            this.buttonMuteIn4.ImageList = this.imageListMute;
            this.buttonMuteIn4.Location = new System.Drawing.Point(2, 76);
            this.buttonMuteIn4.Name = "buttonMuteIn4";
            this.buttonMuteIn4.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn4.TabIndex = 0;
            this.buttonMuteIn4.TabStop = false;
            this.buttonMuteIn4.Tag = "inMute4";
            this.buttonMuteIn4.UseVisualStyleBackColor = false;

            // panelOutMute5_8
            this.panelOutMute5_8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelOutMute5_8.Controls.Add(this.buttonMuteOut5);
            this.panelOutMute5_8.Controls.Add(this.buttonMuteOut6);
            this.panelOutMute5_8.Controls.Add(this.buttonMuteOut8);
            this.panelOutMute5_8.Controls.Add(this.buttonMuteOut7);
            this.panelOutMute5_8.Location = new System.Drawing.Point(236, 14);
            this.panelOutMute5_8.Name = "panelOutMute5_8";
            this.panelOutMute5_8.Size = new System.Drawing.Size(144, 16);
            this.panelOutMute5_8.TabIndex = 0;

            // buttonMuteOut5
            this.buttonMuteOut5.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut5.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut5.ImageIndex = 0;
            this.buttonMuteOut5.ImageList = this.imageListMute;
            this.buttonMuteOut5.Location = new System.Drawing.Point(20, 2);
            this.buttonMuteOut5.Name = "buttonMuteOut5";
            this.buttonMuteOut5.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut5.TabIndex = 0;
            this.buttonMuteOut5.TabStop = false;
            this.buttonMuteOut5.Tag = "outMute5";
            this.buttonMuteOut5.UseVisualStyleBackColor = false;

            // buttonMuteOut6
            this.buttonMuteOut6.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut6.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut6.ImageIndex = 0;
            this.buttonMuteOut6.ImageList = this.imageListMute;
            this.buttonMuteOut6.Location = new System.Drawing.Point(54, 2);
            this.buttonMuteOut6.Name = "buttonMuteOut6";
            this.buttonMuteOut6.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut6.TabIndex = 0;
            this.buttonMuteOut6.TabStop = false;
            this.buttonMuteOut6.Tag = "outMute6";
            this.buttonMuteOut6.UseVisualStyleBackColor = false;

            // buttonMuteOut8
            this.buttonMuteOut8.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut8.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut8.ImageIndex = 0;
            this.buttonMuteOut8.ImageList = this.imageListMute;
            this.buttonMuteOut8.Location = new System.Drawing.Point(122, 2);
            this.buttonMuteOut8.Name = "buttonMuteOut8";
            this.buttonMuteOut8.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut8.TabIndex = 0;
            this.buttonMuteOut8.TabStop = false;
            this.buttonMuteOut8.Tag = "outMute8";
            this.buttonMuteOut8.UseVisualStyleBackColor = false;

            // buttonMuteOut7
            this.buttonMuteOut7.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut7.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut7.ImageIndex = 0;
            this.buttonMuteOut7.ImageList = this.imageListMute;
            this.buttonMuteOut7.Location = new System.Drawing.Point(88, 2);
            this.buttonMuteOut7.Name = "buttonMuteOut7";
            this.buttonMuteOut7.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut7.TabIndex = 0;
            this.buttonMuteOut7.TabStop = false;
            this.buttonMuteOut7.Tag = "outMute7";
            this.buttonMuteOut7.UseVisualStyleBackColor = false;

            // panelOutText5_8
            this.panelOutText5_8.Controls.Add(this.textBoxOut5);
            this.panelOutText5_8.Controls.Add(this.textBoxOut7);
            this.panelOutText5_8.Controls.Add(this.textBoxOut8);
            this.panelOutText5_8.Controls.Add(this.textBoxOut6);
            this.panelOutText5_8.Location = new System.Drawing.Point(246, 32);
            this.panelOutText5_8.Name = "panelOutText5_8";
            this.panelOutText5_8.Size = new System.Drawing.Size(136, 22);
            this.panelOutText5_8.TabIndex = 22;

            // textBoxOut5
            this.textBoxOut5.Location = new System.Drawing.Point(0, 0);
            this.textBoxOut5.Name = "textBoxOut5";
            this.textBoxOut5.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut5.TabIndex = 1;
            this.textBoxOut5.Tag = "outLevel5";
            this.textBoxOut5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut7
            this.textBoxOut7.Location = new System.Drawing.Point(68, 0);
            this.textBoxOut7.Name = "textBoxOut7";
            this.textBoxOut7.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut7.TabIndex = 3;
            this.textBoxOut7.Tag = "outLevel7";
            this.textBoxOut7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut8
            this.textBoxOut8.Location = new System.Drawing.Point(102, 0);
            this.textBoxOut8.Name = "textBoxOut8";
            this.textBoxOut8.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut8.TabIndex = 4;
            this.textBoxOut8.Tag = "outLevel8";
            this.textBoxOut8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut6
            this.textBoxOut6.Location = new System.Drawing.Point(34, 0);
            this.textBoxOut6.Name = "textBoxOut6";
            this.textBoxOut6.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut6.TabIndex = 2;
            this.textBoxOut6.Tag = "outLevel6";
            this.textBoxOut6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // panelOutLabel5_8
            this.panelOutLabel5_8.Controls.Add(this.labelOut5);
            this.panelOutLabel5_8.Controls.Add(this.labelOut7);
            this.panelOutLabel5_8.Controls.Add(this.labelOut8);
            this.panelOutLabel5_8.Controls.Add(this.labelOut6);
            this.panelOutLabel5_8.Location = new System.Drawing.Point(244, 72);
            this.panelOutLabel5_8.Name = "panelOutLabel5_8";
            this.panelOutLabel5_8.Size = new System.Drawing.Size(138, 22);
            this.panelOutLabel5_8.TabIndex = 0;

            // labelOut5
            this.labelOut5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut5.Location = new System.Drawing.Point(2, 2);
            this.labelOut5.Name = "labelOut5";
            this.labelOut5.Size = new System.Drawing.Size(32, 18);
            this.labelOut5.TabIndex = 0;
            this.labelOut5.Text = "5";
            this.labelOut5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut7
            this.labelOut7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut7.Location = new System.Drawing.Point(70, 2);
            this.labelOut7.Name = "labelOut7";
            this.labelOut7.Size = new System.Drawing.Size(32, 18);
            this.labelOut7.TabIndex = 0;
            this.labelOut7.Text = "7";
            this.labelOut7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut8
            this.labelOut8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut8.Location = new System.Drawing.Point(104, 2);
            this.labelOut8.Name = "labelOut8";
            this.labelOut8.Size = new System.Drawing.Size(32, 18);
            this.labelOut8.TabIndex = 0;
            this.labelOut8.Text = "8";
            this.labelOut8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut6
            this.labelOut6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut6.Location = new System.Drawing.Point(36, 2);
            this.labelOut6.Name = "labelOut6";
            this.labelOut6.Size = new System.Drawing.Size(32, 18);
            this.labelOut6.TabIndex = 0;
            this.labelOut6.Text = "6";
            this.labelOut6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelInLabel5_8
            this.panelInLabel5_8.Controls.Add(this.labelIn5);
            this.panelInLabel5_8.Controls.Add(this.labelIn6);
            this.panelInLabel5_8.Controls.Add(this.labelIn8);
            this.panelInLabel5_8.Controls.Add(this.labelIn7);
            this.panelInLabel5_8.Location = new System.Drawing.Point(64, 180);
            this.panelInLabel5_8.Name = "panelInLabel5_8";
            this.panelInLabel5_8.Size = new System.Drawing.Size(36, 82);
            this.panelInLabel5_8.TabIndex = 0;

            // labelIn5
            this.labelIn5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn5.Location = new System.Drawing.Point(2, 2);
            this.labelIn5.Name = "labelIn5";
            this.labelIn5.Size = new System.Drawing.Size(32, 18);
            this.labelIn5.TabIndex = 0;
            this.labelIn5.Text = "5";
            this.labelIn5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn6
            this.labelIn6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn6.Location = new System.Drawing.Point(2, 22);
            this.labelIn6.Name = "labelIn6";
            this.labelIn6.Size = new System.Drawing.Size(32, 18);
            this.labelIn6.TabIndex = 0;
            this.labelIn6.Text = "6";
            this.labelIn6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn8
            this.labelIn8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn8.Location = new System.Drawing.Point(2, 62);
            this.labelIn8.Name = "labelIn8";
            this.labelIn8.Size = new System.Drawing.Size(32, 18);
            this.labelIn8.TabIndex = 0;
            this.labelIn8.Text = "8";
            this.labelIn8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn7
            this.labelIn7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn7.Location = new System.Drawing.Point(2, 42);
            this.labelIn7.Name = "labelIn7";
            this.labelIn7.Size = new System.Drawing.Size(32, 18);
            this.labelIn7.TabIndex = 0;
            this.labelIn7.Text = "7";
            this.labelIn7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelInText5_8
            this.panelInText5_8.Controls.Add(this.textBoxIn5);
            this.panelInText5_8.Controls.Add(this.textBoxIn6);
            this.panelInText5_8.Controls.Add(this.textBoxIn7);
            this.panelInText5_8.Controls.Add(this.textBoxIn8);
            this.panelInText5_8.Location = new System.Drawing.Point(30, 180);
            this.panelInText5_8.Name = "panelInText5_8";
            this.panelInText5_8.Size = new System.Drawing.Size(34, 82);
            this.panelInText5_8.TabIndex = 12;

            // textBoxIn5
            this.textBoxIn5.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn5.Name = "textBoxIn5";
            this.textBoxIn5.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn5.TabIndex = 1;
            this.textBoxIn5.Tag = "inLevel5";
            this.textBoxIn5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn6
            this.textBoxIn6.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn6.Name = "textBoxIn6";
            this.textBoxIn6.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn6.TabIndex = 2;
            this.textBoxIn6.Tag = "inLevel6";
            this.textBoxIn6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn7
            this.textBoxIn7.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn7.Name = "textBoxIn7";
            this.textBoxIn7.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn7.TabIndex = 3;
            this.textBoxIn7.Tag = "inLevel7";
            this.textBoxIn7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn8
            this.textBoxIn8.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn8.Name = "textBoxIn8";
            this.textBoxIn8.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn8.TabIndex = 4;
            this.textBoxIn8.Tag = "inLevel8";
            this.textBoxIn8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // lineIn5
            this.lineIn5.Location = new System.Drawing.Point(30, 176);
            this.lineIn5.Name = "lineIn5";
            this.lineIn5.Size = new System.Drawing.Size(926, 3);
            this.lineIn5.TabIndex = 0;
            this.lineIn5.TabStop = false;

            // panelInMute5_8
            this.panelInMute5_8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelInMute5_8.Controls.Add(this.buttonMuteIn5);
            this.panelInMute5_8.Controls.Add(this.buttonMuteIn6);
            this.panelInMute5_8.Controls.Add(this.buttonMuteIn7);
            this.panelInMute5_8.Controls.Add(this.buttonMuteIn8);
            this.panelInMute5_8.Location = new System.Drawing.Point(12, 174);
            this.panelInMute5_8.Name = "panelInMute5_8";
            this.panelInMute5_8.Size = new System.Drawing.Size(16, 88);
            this.panelInMute5_8.TabIndex = 0;

            // buttonMuteIn5
            this.buttonMuteIn5.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn5.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn5.ImageIndex = 0;
            this.buttonMuteIn5.ImageList = this.imageListMute;
            this.buttonMuteIn5.Location = new System.Drawing.Point(2, 10);
            this.buttonMuteIn5.Name = "buttonMuteIn5";
            this.buttonMuteIn5.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn5.TabIndex = 0;
            this.buttonMuteIn5.TabStop = false;
            this.buttonMuteIn5.Tag = "inMute5";
            this.buttonMuteIn5.UseVisualStyleBackColor = false;

            // buttonMuteIn6
            this.buttonMuteIn6.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn6.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn6.ImageIndex = 0;
            this.buttonMuteIn6.ImageList = this.imageListMute;
            this.buttonMuteIn6.Location = new System.Drawing.Point(2, 30);
            this.buttonMuteIn6.Name = "buttonMuteIn6";
            this.buttonMuteIn6.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn6.TabIndex = 0;
            this.buttonMuteIn6.TabStop = false;
            this.buttonMuteIn6.Tag = "inMute6";
            this.buttonMuteIn6.UseVisualStyleBackColor = false;

            // buttonMuteIn7
            this.buttonMuteIn7.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn7.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn7.ImageIndex = 0;
            this.buttonMuteIn7.ImageList = this.imageListMute;
            this.buttonMuteIn7.Location = new System.Drawing.Point(2, 50);
            this.buttonMuteIn7.Name = "buttonMuteIn7";
            this.buttonMuteIn7.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn7.TabIndex = 0;
            this.buttonMuteIn7.TabStop = false;
            this.buttonMuteIn7.Tag = "inMute7";
            this.buttonMuteIn7.UseVisualStyleBackColor = false;

            // buttonMuteIn8
            this.buttonMuteIn8.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn8.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn8.ImageIndex = 0;
            this.buttonMuteIn8.ImageList = this.imageListMute;
            this.buttonMuteIn8.Location = new System.Drawing.Point(2, 70);
            this.buttonMuteIn8.Name = "buttonMuteIn8";
            this.buttonMuteIn8.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn8.TabIndex = 0;
            this.buttonMuteIn8.TabStop = false;
            this.buttonMuteIn8.Tag = "inMute8";
            this.buttonMuteIn8.UseVisualStyleBackColor = false;

            // panelOutLabel9_12
            this.panelOutLabel9_12.Controls.Add(this.labelOut9);
            this.panelOutLabel9_12.Controls.Add(this.labelOut11);
            this.panelOutLabel9_12.Controls.Add(this.labelOut12);
            this.panelOutLabel9_12.Controls.Add(this.labelOut10);
            this.panelOutLabel9_12.Location = new System.Drawing.Point(388, 72);
            this.panelOutLabel9_12.Name = "panelOutLabel9_12";
            this.panelOutLabel9_12.Size = new System.Drawing.Size(138, 22);
            this.panelOutLabel9_12.TabIndex = 0;

            // labelOut9
            this.labelOut9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut9.Location = new System.Drawing.Point(2, 2);
            this.labelOut9.Name = "labelOut9";
            this.labelOut9.Size = new System.Drawing.Size(32, 18);
            this.labelOut9.TabIndex = 0;
            this.labelOut9.Text = "9";
            this.labelOut9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut11
            this.labelOut11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut11.Location = new System.Drawing.Point(70, 2);
            this.labelOut11.Name = "labelOut11";
            this.labelOut11.Size = new System.Drawing.Size(32, 18);
            this.labelOut11.TabIndex = 0;
            this.labelOut11.Text = "11";
            this.labelOut11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut12
            this.labelOut12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut12.Location = new System.Drawing.Point(104, 2);
            this.labelOut12.Name = "labelOut12";
            this.labelOut12.Size = new System.Drawing.Size(32, 18);
            this.labelOut12.TabIndex = 0;
            this.labelOut12.Text = "12";
            this.labelOut12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut10
            this.labelOut10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut10.Location = new System.Drawing.Point(36, 2);
            this.labelOut10.Name = "labelOut10";
            this.labelOut10.Size = new System.Drawing.Size(32, 18);
            this.labelOut10.TabIndex = 0;
            this.labelOut10.Text = "10";
            this.labelOut10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelOutLabel13_16
            this.panelOutLabel13_16.Controls.Add(this.labelOut13);
            this.panelOutLabel13_16.Controls.Add(this.labelOut15);
            this.panelOutLabel13_16.Controls.Add(this.labelOut16);
            this.panelOutLabel13_16.Controls.Add(this.labelOut14);
            this.panelOutLabel13_16.Location = new System.Drawing.Point(532, 72);
            this.panelOutLabel13_16.Name = "panelOutLabel13_16";
            this.panelOutLabel13_16.Size = new System.Drawing.Size(138, 22);
            this.panelOutLabel13_16.TabIndex = 0;

            // labelOut13
            this.labelOut13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut13.Location = new System.Drawing.Point(2, 2);
            this.labelOut13.Name = "labelOut13";
            this.labelOut13.Size = new System.Drawing.Size(32, 18);
            this.labelOut13.TabIndex = 0;
            this.labelOut13.Text = "13";
            this.labelOut13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut15
            this.labelOut15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut15.Location = new System.Drawing.Point(70, 2);
            this.labelOut15.Name = "labelOut15";
            this.labelOut15.Size = new System.Drawing.Size(32, 18);
            this.labelOut15.TabIndex = 0;
            this.labelOut15.Text = "15";
            this.labelOut15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut16
            this.labelOut16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut16.Location = new System.Drawing.Point(104, 2);
            this.labelOut16.Name = "labelOut16";
            this.labelOut16.Size = new System.Drawing.Size(32, 18);
            this.labelOut16.TabIndex = 0;
            this.labelOut16.Text = "16";
            this.labelOut16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelOut14
            this.labelOut14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOut14.Location = new System.Drawing.Point(36, 2);
            this.labelOut14.Name = "labelOut14";
            this.labelOut14.Size = new System.Drawing.Size(32, 18);
            this.labelOut14.TabIndex = 0;
            this.labelOut14.Text = "14";
            this.labelOut14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelInMute9_12
            this.panelInMute9_12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelInMute9_12.Controls.Add(this.buttonMuteIn9);
            this.panelInMute9_12.Controls.Add(this.buttonMuteIn10);
            this.panelInMute9_12.Controls.Add(this.buttonMuteIn11);
            this.panelInMute9_12.Controls.Add(this.buttonMuteIn12);
            this.panelInMute9_12.Location = new System.Drawing.Point(12, 262);
            this.panelInMute9_12.Name = "panelInMute9_12";
            this.panelInMute9_12.Size = new System.Drawing.Size(16, 86);
            this.panelInMute9_12.TabIndex = 0;

            // buttonMuteIn9
            this.buttonMuteIn9.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn9.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn9.ImageIndex = 0;
            this.buttonMuteIn9.ImageList = this.imageListMute;
            this.buttonMuteIn9.Location = new System.Drawing.Point(2, 8);
            this.buttonMuteIn9.Name = "buttonMuteIn9";
            this.buttonMuteIn9.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn9.TabIndex = 0;
            this.buttonMuteIn9.TabStop = false;
            this.buttonMuteIn9.Tag = "inMute9";
            this.buttonMuteIn9.UseVisualStyleBackColor = false;

            // buttonMuteIn10
            this.buttonMuteIn10.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn10.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn10.ImageIndex = 0;
            this.buttonMuteIn10.ImageList = this.imageListMute;
            this.buttonMuteIn10.Location = new System.Drawing.Point(2, 28);
            this.buttonMuteIn10.Name = "buttonMuteIn10";
            this.buttonMuteIn10.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn10.TabIndex = 0;
            this.buttonMuteIn10.TabStop = false;
            this.buttonMuteIn10.Tag = "inMute10";
            this.buttonMuteIn10.UseVisualStyleBackColor = false;

            // buttonMuteIn11
            this.buttonMuteIn11.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn11.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn11.ImageIndex = 0;
            this.buttonMuteIn11.ImageList = this.imageListMute;
            this.buttonMuteIn11.Location = new System.Drawing.Point(2, 48);
            this.buttonMuteIn11.Name = "buttonMuteIn11";
            this.buttonMuteIn11.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn11.TabIndex = 0;
            this.buttonMuteIn11.TabStop = false;
            this.buttonMuteIn11.Tag = "inMute11";
            this.buttonMuteIn11.UseVisualStyleBackColor = false;

            // buttonMuteIn12
            this.buttonMuteIn12.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn12.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn12.ImageIndex = 0;
            this.buttonMuteIn12.ImageList = this.imageListMute;
            this.buttonMuteIn12.Location = new System.Drawing.Point(2, 68);
            this.buttonMuteIn12.Name = "buttonMuteIn12";
            this.buttonMuteIn12.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn12.TabIndex = 0;
            this.buttonMuteIn12.TabStop = false;
            this.buttonMuteIn12.Tag = "inMute12";
            this.buttonMuteIn12.UseVisualStyleBackColor = false;

            // panelInLabel9_12
            this.panelInLabel9_12.Controls.Add(this.labelIn9);
            this.panelInLabel9_12.Controls.Add(this.labelIn10);
            this.panelInLabel9_12.Controls.Add(this.labelIn12);
            this.panelInLabel9_12.Controls.Add(this.labelIn11);
            this.panelInLabel9_12.Location = new System.Drawing.Point(64, 266);
            this.panelInLabel9_12.Name = "panelInLabel9_12";
            this.panelInLabel9_12.Size = new System.Drawing.Size(36, 82);
            this.panelInLabel9_12.TabIndex = 0;

            // labelIn9
            this.labelIn9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn9.Location = new System.Drawing.Point(2, 2);
            this.labelIn9.Name = "labelIn9";
            this.labelIn9.Size = new System.Drawing.Size(32, 18);
            this.labelIn9.TabIndex = 0;
            this.labelIn9.Text = "9";
            this.labelIn9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn10
            this.labelIn10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn10.Location = new System.Drawing.Point(2, 22);
            this.labelIn10.Name = "labelIn10";
            this.labelIn10.Size = new System.Drawing.Size(32, 18);
            this.labelIn10.TabIndex = 0;
            this.labelIn10.Text = "10";
            this.labelIn10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn12
            this.labelIn12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn12.Location = new System.Drawing.Point(2, 62);
            this.labelIn12.Name = "labelIn12";
            this.labelIn12.Size = new System.Drawing.Size(32, 18);
            this.labelIn12.TabIndex = 0;
            this.labelIn12.Text = "12";
            this.labelIn12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn11
            this.labelIn11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn11.Location = new System.Drawing.Point(2, 42);
            this.labelIn11.Name = "labelIn11";
            this.labelIn11.Size = new System.Drawing.Size(32, 18);
            this.labelIn11.TabIndex = 0;
            this.labelIn11.Text = "11";
            this.labelIn11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelInText9_12
            this.panelInText9_12.Controls.Add(this.textBoxIn9);
            this.panelInText9_12.Controls.Add(this.textBoxIn10);
            this.panelInText9_12.Controls.Add(this.textBoxIn11);
            this.panelInText9_12.Controls.Add(this.textBoxIn12);
            this.panelInText9_12.Location = new System.Drawing.Point(30, 266);
            this.panelInText9_12.Name = "panelInText9_12";
            this.panelInText9_12.Size = new System.Drawing.Size(34, 82);
            this.panelInText9_12.TabIndex = 13;

            // textBoxIn9
            this.textBoxIn9.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn9.Name = "textBoxIn9";
            this.textBoxIn9.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn9.TabIndex = 1;
            this.textBoxIn9.Tag = "inLevel9";
            this.textBoxIn9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn10
            this.textBoxIn10.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn10.Name = "textBoxIn10";
            this.textBoxIn10.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn10.TabIndex = 2;
            this.textBoxIn10.Tag = "inLevel10";
            this.textBoxIn10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn11
            this.textBoxIn11.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn11.Name = "textBoxIn11";
            this.textBoxIn11.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn11.TabIndex = 3;
            this.textBoxIn11.Tag = "inLevel11";
            this.textBoxIn11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn12
            this.textBoxIn12.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn12.Name = "textBoxIn12";
            this.textBoxIn12.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn12.TabIndex = 4;
            this.textBoxIn12.Tag = "inLevel12";
            this.textBoxIn12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // panelInMute13_16
            this.panelInMute13_16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelInMute13_16.Controls.Add(this.buttonMuteIn13);
            this.panelInMute13_16.Controls.Add(this.buttonMuteIn14);
            this.panelInMute13_16.Controls.Add(this.buttonMuteIn15);
            this.panelInMute13_16.Controls.Add(this.buttonMuteIn16);
            this.panelInMute13_16.Location = new System.Drawing.Point(12, 348);
            this.panelInMute13_16.Name = "panelInMute13_16";
            this.panelInMute13_16.Size = new System.Drawing.Size(16, 86);
            this.panelInMute13_16.TabIndex = 0;

            // buttonMuteIn13
            this.buttonMuteIn13.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn13.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn13.ImageIndex = 0;
            this.buttonMuteIn13.ImageList = this.imageListMute;
            this.buttonMuteIn13.Location = new System.Drawing.Point(2, 8);
            this.buttonMuteIn13.Name = "buttonMuteIn13";
            this.buttonMuteIn13.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn13.TabIndex = 0;
            this.buttonMuteIn13.TabStop = false;
            this.buttonMuteIn13.Tag = "inMute13";
            this.buttonMuteIn13.UseVisualStyleBackColor = false;

            // buttonMuteIn14
            this.buttonMuteIn14.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn14.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn14.ImageIndex = 0;
            this.buttonMuteIn14.ImageList = this.imageListMute;
            this.buttonMuteIn14.Location = new System.Drawing.Point(2, 28);
            this.buttonMuteIn14.Name = "buttonMuteIn14";
            this.buttonMuteIn14.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn14.TabIndex = 0;
            this.buttonMuteIn14.TabStop = false;
            this.buttonMuteIn14.Tag = "inMute14";
            this.buttonMuteIn14.UseVisualStyleBackColor = false;

            // buttonMuteIn15
            this.buttonMuteIn15.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn15.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn15.ImageIndex = 0;
            this.buttonMuteIn15.ImageList = this.imageListMute;
            this.buttonMuteIn15.Location = new System.Drawing.Point(2, 48);
            this.buttonMuteIn15.Name = "buttonMuteIn15";
            this.buttonMuteIn15.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn15.TabIndex = 0;
            this.buttonMuteIn15.TabStop = false;
            this.buttonMuteIn15.Tag = "inMute15";
            this.buttonMuteIn15.UseVisualStyleBackColor = false;

            // buttonMuteIn16
            this.buttonMuteIn16.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn16.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn16.ImageIndex = 0;
            this.buttonMuteIn16.ImageList = this.imageListMute;
            this.buttonMuteIn16.Location = new System.Drawing.Point(2, 68);
            this.buttonMuteIn16.Name = "buttonMuteIn16";
            this.buttonMuteIn16.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn16.TabIndex = 0;
            this.buttonMuteIn16.TabStop = false;
            this.buttonMuteIn16.Tag = "inMute16";
            this.buttonMuteIn16.UseVisualStyleBackColor = false;

            // panelInLabel13_16
            this.panelInLabel13_16.Controls.Add(this.labelIn13);
            this.panelInLabel13_16.Controls.Add(this.labelIn14);
            this.panelInLabel13_16.Controls.Add(this.labelIn16);
            this.panelInLabel13_16.Controls.Add(this.labelIn15);
            this.panelInLabel13_16.Location = new System.Drawing.Point(64, 352);
            this.panelInLabel13_16.Name = "panelInLabel13_16";
            this.panelInLabel13_16.Size = new System.Drawing.Size(36, 82);
            this.panelInLabel13_16.TabIndex = 0;

            // labelIn13
            this.labelIn13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn13.Location = new System.Drawing.Point(2, 2);
            this.labelIn13.Name = "labelIn13";
            this.labelIn13.Size = new System.Drawing.Size(32, 18);
            this.labelIn13.TabIndex = 0;
            this.labelIn13.Text = "13";
            this.labelIn13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn14
            this.labelIn14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn14.Location = new System.Drawing.Point(2, 22);
            this.labelIn14.Name = "labelIn14";
            this.labelIn14.Size = new System.Drawing.Size(32, 18);
            this.labelIn14.TabIndex = 0;
            this.labelIn14.Text = "14";
            this.labelIn14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn16
            this.labelIn16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn16.Location = new System.Drawing.Point(2, 62);
            this.labelIn16.Name = "labelIn16";
            this.labelIn16.Size = new System.Drawing.Size(32, 18);
            this.labelIn16.TabIndex = 0;
            this.labelIn16.Text = "16";
            this.labelIn16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // labelIn15
            this.labelIn15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIn15.Location = new System.Drawing.Point(2, 42);
            this.labelIn15.Name = "labelIn15";
            this.labelIn15.Size = new System.Drawing.Size(32, 18);
            this.labelIn15.TabIndex = 0;
            this.labelIn15.Text = "15";
            this.labelIn15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // panelInText13_16
            this.panelInText13_16.Controls.Add(this.textBoxIn13);
            this.panelInText13_16.Controls.Add(this.textBoxIn14);
            this.panelInText13_16.Controls.Add(this.textBoxIn15);
            this.panelInText13_16.Controls.Add(this.textBoxIn16);
            this.panelInText13_16.Location = new System.Drawing.Point(30, 352);
            this.panelInText13_16.Name = "panelInText13_16";
            this.panelInText13_16.Size = new System.Drawing.Size(34, 82);
            this.panelInText13_16.TabIndex = 14;

            // textBoxIn13
            this.textBoxIn13.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn13.Name = "textBoxIn13";
            this.textBoxIn13.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn13.TabIndex = 1;
            this.textBoxIn13.Tag = "inLevel13";
            this.textBoxIn13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn14
            this.textBoxIn14.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn14.Name = "textBoxIn14";
            this.textBoxIn14.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn14.TabIndex = 2;
            this.textBoxIn14.Tag = "inLevel14";
            this.textBoxIn14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn15
            this.textBoxIn15.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn15.Name = "textBoxIn15";
            this.textBoxIn15.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn15.TabIndex = 3;
            this.textBoxIn15.Tag = "inLevel15";
            this.textBoxIn15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxIn16
            this.textBoxIn16.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn16.Name = "textBoxIn16";
            this.textBoxIn16.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn16.TabIndex = 4;
            this.textBoxIn16.Tag = "inLevel16";
            this.textBoxIn16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // panelOutMute9_12
            this.panelOutMute9_12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelOutMute9_12.Controls.Add(this.buttonMuteOut9);
            this.panelOutMute9_12.Controls.Add(this.buttonMuteOut10);
            this.panelOutMute9_12.Controls.Add(this.buttonMuteOut12);
            this.panelOutMute9_12.Controls.Add(this.buttonMuteOut11);
            this.panelOutMute9_12.Location = new System.Drawing.Point(380, 14);
            this.panelOutMute9_12.Name = "panelOutMute9_12";
            this.panelOutMute9_12.Size = new System.Drawing.Size(144, 16);
            this.panelOutMute9_12.TabIndex = 0;

            // buttonMuteOut9
            this.buttonMuteOut9.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut9.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut9.ImageIndex = 0;
            this.buttonMuteOut9.ImageList = this.imageListMute;
            this.buttonMuteOut9.Location = new System.Drawing.Point(20, 2);
            this.buttonMuteOut9.Name = "buttonMuteOut9";
            this.buttonMuteOut9.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut9.TabIndex = 0;
            this.buttonMuteOut9.TabStop = false;
            this.buttonMuteOut9.Tag = "outMute9";
            this.buttonMuteOut9.UseVisualStyleBackColor = false;

            // buttonMuteOut10
            this.buttonMuteOut10.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut10.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut10.ImageIndex = 0;
            this.buttonMuteOut10.ImageList = this.imageListMute;
            this.buttonMuteOut10.Location = new System.Drawing.Point(54, 2);
            this.buttonMuteOut10.Name = "buttonMuteOut10";
            this.buttonMuteOut10.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut10.TabIndex = 0;
            this.buttonMuteOut10.TabStop = false;
            this.buttonMuteOut10.Tag = "outMute10";
            this.buttonMuteOut10.UseVisualStyleBackColor = false;

            // buttonMuteOut12
            this.buttonMuteOut12.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut12.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut12.ImageIndex = 0;
            this.buttonMuteOut12.ImageList = this.imageListMute;
            this.buttonMuteOut12.Location = new System.Drawing.Point(122, 2);
            this.buttonMuteOut12.Name = "buttonMuteOut12";
            this.buttonMuteOut12.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut12.TabIndex = 0;
            this.buttonMuteOut12.TabStop = false;
            this.buttonMuteOut12.Tag = "outMute12";
            this.buttonMuteOut12.UseVisualStyleBackColor = false;

            // buttonMuteOut11
            this.buttonMuteOut11.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut11.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut11.ImageIndex = 0;
            this.buttonMuteOut11.ImageList = this.imageListMute;
            this.buttonMuteOut11.Location = new System.Drawing.Point(88, 2);
            this.buttonMuteOut11.Name = "buttonMuteOut11";
            this.buttonMuteOut11.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut11.TabIndex = 0;
            this.buttonMuteOut11.TabStop = false;
            this.buttonMuteOut11.Tag = "outMute11";
            this.buttonMuteOut11.UseVisualStyleBackColor = false;

            // panelOutText9_12
            this.panelOutText9_12.Controls.Add(this.textBoxOut9);
            this.panelOutText9_12.Controls.Add(this.textBoxOut11);
            this.panelOutText9_12.Controls.Add(this.textBoxOut12);
            this.panelOutText9_12.Controls.Add(this.textBoxOut10);
            this.panelOutText9_12.Location = new System.Drawing.Point(390, 32);
            this.panelOutText9_12.Name = "panelOutText9_12";
            this.panelOutText9_12.Size = new System.Drawing.Size(136, 22);
            this.panelOutText9_12.TabIndex = 23;

            // textBoxOut9
            this.textBoxOut9.Location = new System.Drawing.Point(0, 0);
            this.textBoxOut9.Name = "textBoxOut9";
            this.textBoxOut9.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut9.TabIndex = 1;
            this.textBoxOut9.Tag = "outLevel9";
            this.textBoxOut9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // textBoxOut11
            this.textBoxOut11.Location = new System.Drawing.Point(68, 0);
            this.textBoxOut11.Name = "textBoxOut11";
            this.textBoxOut11.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut11.TabIndex = 3;
            this.textBoxOut11.Tag = "outLevel11";
        }
    }
}
