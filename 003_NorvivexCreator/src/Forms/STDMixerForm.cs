/*
 * Lays out mixer controls (mute buttons, level boxes, channel labels and a crosspoint button
 * grid), each tagged by channel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;
using Northwoods.Go;
using DataTable = System.Data.DataTable;

namespace Norvivex.Creator.Forms {
    public partial class STDMixerForm : AbstractForm {
        /// <summary>
        /// Crosspoint buttons step 34 pixels per column and 20 per row, so crossPoint2_3 sits at
        /// (70, 22).
        /// </summary>
        private void InitializeComponentPart3() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STDMixerForm));
            this.textBoxOut11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut12
            // 
            this.textBoxOut12.Location = new System.Drawing.Point(102, 0);
            this.textBoxOut12.Name = "textBoxOut12";
            this.textBoxOut12.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut12.TabIndex = 4;
            this.textBoxOut12.Tag = "outLevel12";
            this.textBoxOut12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut10
            // 
            this.textBoxOut10.Location = new System.Drawing.Point(34, 0);
            this.textBoxOut10.Name = "textBoxOut10";
            this.textBoxOut10.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut10.TabIndex = 2;
            this.textBoxOut10.Tag = "outLevel10";
            this.textBoxOut10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutMute13_16
            // 
            this.panelOutMute13_16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
            this.panelOutMute13_16.Controls.Add(this.buttonMuteOut13);
            this.panelOutMute13_16.Controls.Add(this.buttonMuteOut14);
            this.panelOutMute13_16.Controls.Add(this.buttonMuteOut16);
            this.panelOutMute13_16.Controls.Add(this.buttonMuteOut15);
            this.panelOutMute13_16.Location = new System.Drawing.Point(524, 14);
            this.panelOutMute13_16.Name = "panelOutMute13_16";
            this.panelOutMute13_16.Size = new System.Drawing.Size(144, 16);
            this.panelOutMute13_16.TabIndex = 0;
            // 
            // buttonMuteOut13
            // 
            this.buttonMuteOut13.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut13.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut13.ImageIndex = 0;
            this.buttonMuteOut13.ImageList = this.imageListMute;
            this.buttonMuteOut13.Location = new System.Drawing.Point(20, 2);
            this.buttonMuteOut13.Name = "buttonMuteOut13";
            this.buttonMuteOut13.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut13.TabIndex = 0;
            this.buttonMuteOut13.TabStop = false;
            this.buttonMuteOut13.Tag = "outMute13";
            this.buttonMuteOut13.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut14
            // 
            this.buttonMuteOut14.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut14.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut14.ImageIndex = 0;
            this.buttonMuteOut14.ImageList = this.imageListMute;
            this.buttonMuteOut14.Location = new System.Drawing.Point(54, 2);
            this.buttonMuteOut14.Name = "buttonMuteOut14";
            this.buttonMuteOut14.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut14.TabIndex = 0;
            this.buttonMuteOut14.TabStop = false;
            this.buttonMuteOut14.Tag = "outMute14";
            this.buttonMuteOut14.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut16
            // 
            this.buttonMuteOut16.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut16.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut16.ImageIndex = 0;
            this.buttonMuteOut16.ImageList = this.imageListMute;
            this.buttonMuteOut16.Location = new System.Drawing.Point(122, 2);
            this.buttonMuteOut16.Name = "buttonMuteOut16";
            this.buttonMuteOut16.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut16.TabIndex = 0;
            this.buttonMuteOut16.TabStop = false;
            this.buttonMuteOut16.Tag = "outMute16";
            this.buttonMuteOut16.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut15
            // 
            this.buttonMuteOut15.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut15.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut15.ImageIndex = 0;
            this.buttonMuteOut15.ImageList = this.imageListMute;
            this.buttonMuteOut15.Location = new System.Drawing.Point(88, 2);
            this.buttonMuteOut15.Name = "buttonMuteOut15";
            this.buttonMuteOut15.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut15.TabIndex = 0;
            this.buttonMuteOut15.TabStop = false;
            this.buttonMuteOut15.Tag = "outMute15";
            this.buttonMuteOut15.UseVisualStyleBackColor = false;
            // 
            // panelOutText13_16
            // 
            this.panelOutText13_16.Controls.Add(this.textBoxOut13);
            this.panelOutText13_16.Controls.Add(this.textBoxOut15);
            this.panelOutText13_16.Controls.Add(this.textBoxOut16);
            this.panelOutText13_16.Controls.Add(this.textBoxOut14);
            this.panelOutText13_16.Location = new System.Drawing.Point(534, 32);
            this.panelOutText13_16.Name = "panelOutText13_16";
            this.panelOutText13_16.Size = new System.Drawing.Size(136, 22);
            this.panelOutText13_16.TabIndex = 24;
            // 
            // textBoxOut13
            // 
            this.textBoxOut13.Location = new System.Drawing.Point(0, 0);
            this.textBoxOut13.Name = "textBoxOut13";
            this.textBoxOut13.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut13.TabIndex = 1;
            this.textBoxOut13.Tag = "outLevel13";
            this.textBoxOut13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut15
            // 
            this.textBoxOut15.Location = new System.Drawing.Point(68, 0);
            this.textBoxOut15.Name = "textBoxOut15";
            this.textBoxOut15.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut15.TabIndex = 3;
            this.textBoxOut15.Tag = "outLevel15";
            this.textBoxOut15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut16
            // 
            this.textBoxOut16.Location = new System.Drawing.Point(102, 0);
            this.textBoxOut16.Name = "textBoxOut16";
            this.textBoxOut16.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut16.TabIndex = 4;
            this.textBoxOut16.Tag = "outLevel16";
            this.textBoxOut16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut14
            // 
            this.textBoxOut14.Location = new System.Drawing.Point(34, 0);
            this.textBoxOut14.Name = "textBoxOut14";
            this.textBoxOut14.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut14.TabIndex = 2;
            this.textBoxOut14.Tag = "outLevel14";
            this.textBoxOut14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelInMute17_20
            // 
            this.panelInMute17_20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
            this.panelInMute17_20.Controls.Add(this.buttonMuteIn17);
            this.panelInMute17_20.Controls.Add(this.buttonMuteIn18);
            this.panelInMute17_20.Controls.Add(this.buttonMuteIn19);
            this.panelInMute17_20.Controls.Add(this.buttonMuteIn20);
            this.panelInMute17_20.Location = new System.Drawing.Point(12, 434);
            this.panelInMute17_20.Name = "panelInMute17_20";
            this.panelInMute17_20.Size = new System.Drawing.Size(16, 86);
            this.panelInMute17_20.TabIndex = 0;
            // 
            // buttonMuteIn17
            // 
            this.buttonMuteIn17.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn17.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn17.ImageIndex = 0;
            this.buttonMuteIn17.ImageList = this.imageListMute;
            this.buttonMuteIn17.Location = new System.Drawing.Point(2, 8);
            this.buttonMuteIn17.Name = "buttonMuteIn17";
            this.buttonMuteIn17.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn17.TabIndex = 0;
            this.buttonMuteIn17.TabStop = false;
            this.buttonMuteIn17.Tag = "inMute17";
            this.buttonMuteIn17.UseVisualStyleBackColor = false;
            // 
            // buttonMuteIn18
            // 
            this.buttonMuteIn18.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn18.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn18.ImageIndex = 0;
            this.buttonMuteIn18.ImageList = this.imageListMute;
            this.buttonMuteIn18.Location = new System.Drawing.Point(2, 28);
            this.buttonMuteIn18.Name = "buttonMuteIn18";
            this.buttonMuteIn18.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn18.TabIndex = 0;
            this.buttonMuteIn18.TabStop = false;
            this.buttonMuteIn18.Tag = "inMute18";
            this.buttonMuteIn18.UseVisualStyleBackColor = false;
            // 
            // buttonMuteIn19
            // 
            this.buttonMuteIn19.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn19.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn19.ImageIndex = 0;
            this.buttonMuteIn19.ImageList = this.imageListMute;
            this.buttonMuteIn19.Location = new System.Drawing.Point(2, 48);
            this.buttonMuteIn19.Name = "buttonMuteIn19";
            this.buttonMuteIn19.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn19.TabIndex = 0;
            this.buttonMuteIn19.TabStop = false;
            this.buttonMuteIn19.Tag = "inMute19";
            this.buttonMuteIn19.UseVisualStyleBackColor = false;
            // 
            // buttonMuteIn20
            // 
            this.buttonMuteIn20.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn20.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn20.ImageIndex = 0;
            this.buttonMuteIn20.ImageList = this.imageListMute;
            this.buttonMuteIn20.Location = new System.Drawing.Point(2, 68);
            this.buttonMuteIn20.Name = "buttonMuteIn20";
            this.buttonMuteIn20.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn20.TabIndex = 0;
            this.buttonMuteIn20.TabStop = false;
            this.buttonMuteIn20.Tag = "inMute20";
            this.buttonMuteIn20.UseVisualStyleBackColor = false;
            // 
            // panelInLabel17_20
            // 
            this.panelInLabel17_20.Controls.Add(this.labelIn17);
            this.panelInLabel17_20.Controls.Add(this.labelIn18);
            this.panelInLabel17_20.Controls.Add(this.labelIn20);
            this.panelInLabel17_20.Controls.Add(this.labelIn19);
            this.panelInLabel17_20.Location = new System.Drawing.Point(64, 438);
            this.panelInLabel17_20.Name = "panelInLabel17_20";
            this.panelInLabel17_20.Size = new System.Drawing.Size(36, 82);
            this.panelInLabel17_20.TabIndex = 0;
            // 
            // labelIn17
            // 
            this.labelIn17.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn17.Location = new System.Drawing.Point(2, 2);
            this.labelIn17.Name = "labelIn17";
            this.labelIn17.Size = new System.Drawing.Size(32, 18);
            this.labelIn17.TabIndex = 0;
            this.labelIn17.Text = "17";
            this.labelIn17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn18
            // 
            this.labelIn18.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn18.Location = new System.Drawing.Point(2, 22);
            this.labelIn18.Name = "labelIn18";
            this.labelIn18.Size = new System.Drawing.Size(32, 18);
            this.labelIn18.TabIndex = 0;
            this.labelIn18.Text = "18";
            this.labelIn18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn20
            // 
            this.labelIn20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn20.Location = new System.Drawing.Point(2, 62);
            this.labelIn20.Name = "labelIn20";
            this.labelIn20.Size = new System.Drawing.Size(32, 18);
            this.labelIn20.TabIndex = 0;
            this.labelIn20.Text = "20";
            this.labelIn20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn19
            // 
            this.labelIn19.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn19.Location = new System.Drawing.Point(2, 42);
            this.labelIn19.Name = "labelIn19";
            this.labelIn19.Size = new System.Drawing.Size(32, 18);
            this.labelIn19.TabIndex = 0;
            this.labelIn19.Text = "19";
            this.labelIn19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInText17_20
            // 
            this.panelInText17_20.Controls.Add(this.textBoxIn17);
            this.panelInText17_20.Controls.Add(this.textBoxIn18);
            this.panelInText17_20.Controls.Add(this.textBoxIn19);
            this.panelInText17_20.Controls.Add(this.textBoxIn20);
            this.panelInText17_20.Location = new System.Drawing.Point(30, 438);
            this.panelInText17_20.Name = "panelInText17_20";
            this.panelInText17_20.Size = new System.Drawing.Size(34, 82);
            this.panelInText17_20.TabIndex = 15;
            // 
            // textBoxIn17
            // 
            this.textBoxIn17.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn17.Name = "textBoxIn17";
            this.textBoxIn17.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn17.TabIndex = 1;
            this.textBoxIn17.Tag = "inLevel17";
            this.textBoxIn17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn18
            // 
            this.textBoxIn18.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn18.Name = "textBoxIn18";
            this.textBoxIn18.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn18.TabIndex = 2;
            this.textBoxIn18.Tag = "inLevel18";
            this.textBoxIn18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn19
            // 
            this.textBoxIn19.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn19.Name = "textBoxIn19";
            this.textBoxIn19.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn19.TabIndex = 3;
            this.textBoxIn19.Tag = "inLevel19";
            this.textBoxIn19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn20
            // 
            this.textBoxIn20.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn20.Name = "textBoxIn20";
            this.textBoxIn20.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn20.TabIndex = 4;
            this.textBoxIn20.Tag = "inLevel20";
            this.textBoxIn20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelInMute21_24
            // 
            this.panelInMute21_24.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
            this.panelInMute21_24.Controls.Add(this.buttonMuteIn21);
            this.panelInMute21_24.Controls.Add(this.buttonMuteIn22);
            this.panelInMute21_24.Controls.Add(this.buttonMuteIn23);
            this.panelInMute21_24.Controls.Add(this.buttonMuteIn24);
            this.panelInMute21_24.Location = new System.Drawing.Point(12, 520);
            this.panelInMute21_24.Name = "panelInMute21_24";
            this.panelInMute21_24.Size = new System.Drawing.Size(16, 86);
            this.panelInMute21_24.TabIndex = 0;
            // 
            // buttonMuteIn21
            // 
            this.buttonMuteIn21.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn21.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn21.ImageIndex = 0;
            this.buttonMuteIn21.ImageList = this.imageListMute;
            this.buttonMuteIn21.Location = new System.Drawing.Point(2, 8);
            this.buttonMuteIn21.Name = "buttonMuteIn21";
            this.buttonMuteIn21.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn21.TabIndex = 0;
            this.buttonMuteIn21.TabStop = false;
            this.buttonMuteIn21.Tag = "inMute21";
            this.buttonMuteIn21.UseVisualStyleBackColor = false;
            // 
            // buttonMuteIn22
            // 
            this.buttonMuteIn22.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn22.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn22.ImageIndex = 0;
            this.buttonMuteIn22.ImageList = this.imageListMute;
            this.buttonMuteIn22.Location = new System.Drawing.Point(2, 28);
            this.buttonMuteIn22.Name = "buttonMuteIn22";
            this.buttonMuteIn22.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn22.TabIndex = 0;
            this.buttonMuteIn22.TabStop = false;
            this.buttonMuteIn22.Tag = "inMute22";
            this.buttonMuteIn22.UseVisualStyleBackColor = false;
            // 
            // buttonMuteIn23
            // 
            this.buttonMuteIn23.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn23.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn23.ImageIndex = 0;
            this.buttonMuteIn23.ImageList = this.imageListMute;
            this.buttonMuteIn23.Location = new System.Drawing.Point(2, 48);
            this.buttonMuteIn23.Name = "buttonMuteIn23";
            this.buttonMuteIn23.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn23.TabIndex = 0;
            this.buttonMuteIn23.TabStop = false;
            this.buttonMuteIn23.Tag = "inMute23";
            this.buttonMuteIn23.UseVisualStyleBackColor = false;
            // 
            // buttonMuteIn24
            // 
            this.buttonMuteIn24.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn24.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteIn24.ImageIndex = 0;
            this.buttonMuteIn24.ImageList = this.imageListMute;
            this.buttonMuteIn24.Location = new System.Drawing.Point(2, 68);
            this.buttonMuteIn24.Name = "buttonMuteIn24";
            this.buttonMuteIn24.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteIn24.TabIndex = 0;
            this.buttonMuteIn24.TabStop = false;
            this.buttonMuteIn24.Tag = "inMute24";
            this.buttonMuteIn24.UseVisualStyleBackColor = false;
            // 
            // panelInLabel21_24
            // 
            this.panelInLabel21_24.Controls.Add(this.labelIn21);
            this.panelInLabel21_24.Controls.Add(this.labelIn22);
            this.panelInLabel21_24.Controls.Add(this.labelIn24);
            this.panelInLabel21_24.Controls.Add(this.labelIn23);
            this.panelInLabel21_24.Location = new System.Drawing.Point(64, 524);
            this.panelInLabel21_24.Name = "panelInLabel21_24";
            this.panelInLabel21_24.Size = new System.Drawing.Size(36, 82);
            this.panelInLabel21_24.TabIndex = 0;
            // 
            // labelIn21
            // 
            this.labelIn21.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn21.Location = new System.Drawing.Point(2, 2);
            this.labelIn21.Name = "labelIn21";
            this.labelIn21.Size = new System.Drawing.Size(32, 18);
            this.labelIn21.TabIndex = 0;
            this.labelIn21.Text = "21";
            this.labelIn21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn22
            // 
            this.labelIn22.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn22.Location = new System.Drawing.Point(2, 22);
            this.labelIn22.Name = "labelIn22";
            this.labelIn22.Size = new System.Drawing.Size(32, 18);
            this.labelIn22.TabIndex = 0;
            this.labelIn22.Text = "22";
            this.labelIn22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn24
            // 
            this.labelIn24.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn24.Location = new System.Drawing.Point(2, 62);
            this.labelIn24.Name = "labelIn24";
            this.labelIn24.Size = new System.Drawing.Size(32, 18);
            this.labelIn24.TabIndex = 0;
            this.labelIn24.Text = "24";
            this.labelIn24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn23
            // 
            this.labelIn23.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(167)), ((System.Byte)(226)), ((System.Byte)(165)));
            this.labelIn23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIn23.Location = new System.Drawing.Point(2, 42);
            this.labelIn23.Name = "labelIn23";
            this.labelIn23.Size = new System.Drawing.Size(32, 18);
            this.labelIn23.TabIndex = 0;
            this.labelIn23.Text = "23";
            this.labelIn23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInText21_24
            // 
            this.panelInText21_24.Controls.Add(this.textBoxIn21);
            this.panelInText21_24.Controls.Add(this.textBoxIn22);
            this.panelInText21_24.Controls.Add(this.textBoxIn23);
            this.panelInText21_24.Controls.Add(this.textBoxIn24);
            this.panelInText21_24.Location = new System.Drawing.Point(30, 524);
            this.panelInText21_24.Name = "panelInText21_24";
            this.panelInText21_24.Size = new System.Drawing.Size(34, 82);
            this.panelInText21_24.TabIndex = 16;
            // 
            // textBoxIn21
            // 
            this.textBoxIn21.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn21.Name = "textBoxIn21";
            this.textBoxIn21.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn21.TabIndex = 1;
            this.textBoxIn21.Tag = "inLevel21";
            this.textBoxIn21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn22
            // 
            this.textBoxIn22.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn22.Name = "textBoxIn22";
            this.textBoxIn22.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn22.TabIndex = 2;
            this.textBoxIn22.Tag = "inLevel22";
            this.textBoxIn22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn23
            // 
            this.textBoxIn23.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn23.Name = "textBoxIn23";
            this.textBoxIn23.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn23.TabIndex = 3;
            this.textBoxIn23.Tag = "inLevel23";
            this.textBoxIn23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn24
            // 
            this.textBoxIn24.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn24.Name = "textBoxIn24";
            this.textBoxIn24.Size = new System.Drawing.Size(32, 20);
            this.textBoxIn24.TabIndex = 4;
            this.textBoxIn24.Tag = "inLevel24";
            this.textBoxIn24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutMute17_20
            // 
            this.panelOutMute17_20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
            this.panelOutMute17_20.Controls.Add(this.buttonMuteOut17);
            this.panelOutMute17_20.Controls.Add(this.buttonMuteOut18);
            this.panelOutMute17_20.Controls.Add(this.buttonMuteOut20);
            this.panelOutMute17_20.Controls.Add(this.buttonMuteOut19);
            this.panelOutMute17_20.Location = new System.Drawing.Point(668, 14);
            this.panelOutMute17_20.Name = "panelOutMute17_20";
            this.panelOutMute17_20.Size = new System.Drawing.Size(144, 16);
            this.panelOutMute17_20.TabIndex = 0;
            // 
            // buttonMuteOut17
            // 
            this.buttonMuteOut17.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut17.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut17.ImageIndex = 0;
            this.buttonMuteOut17.ImageList = this.imageListMute;
            this.buttonMuteOut17.Location = new System.Drawing.Point(20, 2);
            this.buttonMuteOut17.Name = "buttonMuteOut17";
            this.buttonMuteOut17.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut17.TabIndex = 0;
            this.buttonMuteOut17.TabStop = false;
            this.buttonMuteOut17.Tag = "outMute17";
            this.buttonMuteOut17.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut18
            // 
            this.buttonMuteOut18.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut18.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut18.ImageIndex = 0;
            this.buttonMuteOut18.ImageList = this.imageListMute;
            this.buttonMuteOut18.Location = new System.Drawing.Point(54, 2);
            this.buttonMuteOut18.Name = "buttonMuteOut18";
            this.buttonMuteOut18.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut18.TabIndex = 0;
            this.buttonMuteOut18.TabStop = false;
            this.buttonMuteOut18.Tag = "outMute18";
            this.buttonMuteOut18.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut20
            // 
            this.buttonMuteOut20.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut20.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut20.ImageIndex = 0;
            this.buttonMuteOut20.ImageList = this.imageListMute;
            this.buttonMuteOut20.Location = new System.Drawing.Point(122, 2);
            this.buttonMuteOut20.Name = "buttonMuteOut20";
            this.buttonMuteOut20.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut20.TabIndex = 0;
            this.buttonMuteOut20.TabStop = false;
            this.buttonMuteOut20.Tag = "outMute20";
            this.buttonMuteOut20.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut19
            // 
            this.buttonMuteOut19.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut19.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut19.ImageIndex = 0;
            this.buttonMuteOut19.ImageList = this.imageListMute;
            this.buttonMuteOut19.Location = new System.Drawing.Point(88, 2);
            this.buttonMuteOut19.Name = "buttonMuteOut19";
            this.buttonMuteOut19.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut19.TabIndex = 0;
            this.buttonMuteOut19.TabStop = false;
            this.buttonMuteOut19.Tag = "outMute19";
            this.buttonMuteOut19.UseVisualStyleBackColor = false;
            // 
            // panelOutText17_20
            // 
            this.panelOutText17_20.Controls.Add(this.textBoxOut17);
            this.panelOutText17_20.Controls.Add(this.textBoxOut19);
            this.panelOutText17_20.Controls.Add(this.textBoxOut20);
            this.panelOutText17_20.Controls.Add(this.textBoxOut18);
            this.panelOutText17_20.Location = new System.Drawing.Point(678, 32);
            this.panelOutText17_20.Name = "panelOutText17_20";
            this.panelOutText17_20.Size = new System.Drawing.Size(136, 22);
            this.panelOutText17_20.TabIndex = 25;
            // 
            // textBoxOut17
            // 
            this.textBoxOut17.Location = new System.Drawing.Point(0, 0);
            this.textBoxOut17.Name = "textBoxOut17";
            this.textBoxOut17.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut17.TabIndex = 1;
            this.textBoxOut17.Tag = "outLevel17";
            this.textBoxOut17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut19
            // 
            this.textBoxOut19.Location = new System.Drawing.Point(68, 0);
            this.textBoxOut19.Name = "textBoxOut19";
            this.textBoxOut19.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut19.TabIndex = 3;
            this.textBoxOut19.Tag = "outLevel19";
            this.textBoxOut19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut20
            // 
            this.textBoxOut20.Location = new System.Drawing.Point(102, 0);
            this.textBoxOut20.Name = "textBoxOut20";
            this.textBoxOut20.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut20.TabIndex = 4;
            this.textBoxOut20.Tag = "outLevel20";
            this.textBoxOut20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut18
            // 
            this.textBoxOut18.Location = new System.Drawing.Point(34, 0);
            this.textBoxOut18.Name = "textBoxOut18";
            this.textBoxOut18.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut18.TabIndex = 2;
            this.textBoxOut18.Tag = "outLevel18";
            this.textBoxOut18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutLabel17_20
            // 
            this.panelOutLabel17_20.Controls.Add(this.labelOut17);
            this.panelOutLabel17_20.Controls.Add(this.labelOut19);
            this.panelOutLabel17_20.Controls.Add(this.labelOut20);
            this.panelOutLabel17_20.Controls.Add(this.labelOut18);
            this.panelOutLabel17_20.Location = new System.Drawing.Point(676, 72);
            this.panelOutLabel17_20.Name = "panelOutLabel17_20";
            this.panelOutLabel17_20.Size = new System.Drawing.Size(138, 22);
            this.panelOutLabel17_20.TabIndex = 0;
            // 
            // labelOut17
            // 
            this.labelOut17.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut17.Location = new System.Drawing.Point(2, 2);
            this.labelOut17.Name = "labelOut17";
            this.labelOut17.Size = new System.Drawing.Size(32, 18);
            this.labelOut17.TabIndex = 0;
            this.labelOut17.Text = "17";
            this.labelOut17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut19
            // 
            this.labelOut19.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut19.Location = new System.Drawing.Point(70, 2);
            this.labelOut19.Name = "labelOut19";
            this.labelOut19.Size = new System.Drawing.Size(32, 18);
            this.labelOut19.TabIndex = 0;
            this.labelOut19.Text = "19";
            this.labelOut19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut20
            // 
            this.labelOut20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut20.Location = new System.Drawing.Point(104, 2);
            this.labelOut20.Name = "labelOut20";
            this.labelOut20.Size = new System.Drawing.Size(32, 18);
            this.labelOut20.TabIndex = 0;
            this.labelOut20.Text = "20";
            this.labelOut20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut18
            // 
            this.labelOut18.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut18.Location = new System.Drawing.Point(36, 2);
            this.labelOut18.Name = "labelOut18";
            this.labelOut18.Size = new System.Drawing.Size(32, 18);
            this.labelOut18.TabIndex = 0;
            this.labelOut18.Text = "18";
            this.labelOut18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelOutMute21_24
            // 
            this.panelOutMute21_24.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
            this.panelOutMute21_24.Controls.Add(this.buttonMuteOut21);
            this.panelOutMute21_24.Controls.Add(this.buttonMuteOut22);
            this.panelOutMute21_24.Controls.Add(this.buttonMuteOut24);
            this.panelOutMute21_24.Controls.Add(this.buttonMuteOut23);
            this.panelOutMute21_24.Location = new System.Drawing.Point(812, 14);
            this.panelOutMute21_24.Name = "panelOutMute21_24";
            this.panelOutMute21_24.Size = new System.Drawing.Size(144, 16);
            this.panelOutMute21_24.TabIndex = 0;
            // 
            // buttonMuteOut21
            // 
            this.buttonMuteOut21.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut21.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut21.ImageIndex = 0;
            this.buttonMuteOut21.ImageList = this.imageListMute;
            this.buttonMuteOut21.Location = new System.Drawing.Point(20, 2);
            this.buttonMuteOut21.Name = "buttonMuteOut21";
            this.buttonMuteOut21.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut21.TabIndex = 0;
            this.buttonMuteOut21.TabStop = false;
            this.buttonMuteOut21.Tag = "outMute21";
            this.buttonMuteOut21.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut22
            // 
            this.buttonMuteOut22.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut22.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut22.ImageIndex = 0;
            this.buttonMuteOut22.ImageList = this.imageListMute;
            this.buttonMuteOut22.Location = new System.Drawing.Point(54, 2);
            this.buttonMuteOut22.Name = "buttonMuteOut22";
            this.buttonMuteOut22.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut22.TabIndex = 0;
            this.buttonMuteOut22.TabStop = false;
            this.buttonMuteOut22.Tag = "outMute22";
            this.buttonMuteOut22.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut24
            // 
            this.buttonMuteOut24.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut24.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut24.ImageIndex = 0;
            this.buttonMuteOut24.ImageList = this.imageListMute;
            this.buttonMuteOut24.Location = new System.Drawing.Point(122, 2);
            this.buttonMuteOut24.Name = "buttonMuteOut24";
            this.buttonMuteOut24.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut24.TabIndex = 0;
            this.buttonMuteOut24.TabStop = false;
            this.buttonMuteOut24.Tag = "outMute24";
            this.buttonMuteOut24.UseVisualStyleBackColor = false;
            // 
            // buttonMuteOut23
            // 
            this.buttonMuteOut23.BackColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut23.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMuteOut23.ImageIndex = 0;
            this.buttonMuteOut23.ImageList = this.imageListMute;
            this.buttonMuteOut23.Location = new System.Drawing.Point(88, 2);
            this.buttonMuteOut23.Name = "buttonMuteOut23";
            this.buttonMuteOut23.Size = new System.Drawing.Size(12, 12);
            this.buttonMuteOut23.TabIndex = 0;
            this.buttonMuteOut23.TabStop = false;
            this.buttonMuteOut23.Tag = "outMute23";
            this.buttonMuteOut23.UseVisualStyleBackColor = false;
            // 
            // panelOutText21_24
            // 
            this.panelOutText21_24.Controls.Add(this.textBoxOut21);
            this.panelOutText21_24.Controls.Add(this.textBoxOut23);
            this.panelOutText21_24.Controls.Add(this.textBoxOut24);
            this.panelOutText21_24.Controls.Add(this.textBoxOut22);
            this.panelOutText21_24.Location = new System.Drawing.Point(822, 32);
            this.panelOutText21_24.Name = "panelOutText21_24";
            this.panelOutText21_24.Size = new System.Drawing.Size(136, 22);
            this.panelOutText21_24.TabIndex = 26;
            // 
            // textBoxOut21
            // 
            this.textBoxOut21.Location = new System.Drawing.Point(0, 0);
            this.textBoxOut21.Name = "textBoxOut21";
            this.textBoxOut21.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut21.TabIndex = 1;
            this.textBoxOut21.Tag = "outLevel21";
            this.textBoxOut21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut23
            // 
            this.textBoxOut23.Location = new System.Drawing.Point(68, 0);
            this.textBoxOut23.Name = "textBoxOut23";
            this.textBoxOut23.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut23.TabIndex = 3;
            this.textBoxOut23.Tag = "outLevel23";
            this.textBoxOut23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut24
            // 
            this.textBoxOut24.Location = new System.Drawing.Point(102, 0);
            this.textBoxOut24.Name = "textBoxOut24";
            this.textBoxOut24.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut24.TabIndex = 4;
            this.textBoxOut24.Tag = "outLevel24";
            this.textBoxOut24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut22
            // 
            this.textBoxOut22.Location = new System.Drawing.Point(34, 0);
            this.textBoxOut22.Name = "textBoxOut22";
            this.textBoxOut22.Size = new System.Drawing.Size(32, 20);
            this.textBoxOut22.TabIndex = 2;
            this.textBoxOut22.Tag = "outLevel22";
            this.textBoxOut22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutLabel21_24
            // 
            this.panelOutLabel21_24.Controls.Add(this.labelOut21);
            this.panelOutLabel21_24.Controls.Add(this.labelOut23);
            this.panelOutLabel21_24.Controls.Add(this.labelOut24);
            this.panelOutLabel21_24.Controls.Add(this.labelOut22);
            this.panelOutLabel21_24.Location = new System.Drawing.Point(820, 72);
            this.panelOutLabel21_24.Name = "panelOutLabel21_24";
            this.panelOutLabel21_24.Size = new System.Drawing.Size(138, 22);
            this.panelOutLabel21_24.TabIndex = 0;
            // 
            // labelOut21
            // 
            this.labelOut21.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut21.Location = new System.Drawing.Point(2, 2);
            this.labelOut21.Name = "labelOut21";
            this.labelOut21.Size = new System.Drawing.Size(32, 18);
            this.labelOut21.TabIndex = 0;
            this.labelOut21.Text = "21";
            this.labelOut21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut23
            // 
            this.labelOut23.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut23.Location = new System.Drawing.Point(70, 2);
            this.labelOut23.Name = "labelOut23";
            this.labelOut23.Size = new System.Drawing.Size(32, 18);
            this.labelOut23.TabIndex = 0;
            this.labelOut23.Text = "23";
            this.labelOut23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut24
            // 
            this.labelOut24.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut24.Location = new System.Drawing.Point(104, 2);
            this.labelOut24.Name = "labelOut24";
            this.labelOut24.Size = new System.Drawing.Size(32, 18);
            this.labelOut24.TabIndex = 0;
            this.labelOut24.Text = "24";
            this.labelOut24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut22
            // 
            this.labelOut22.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(198)), ((System.Byte)(137)));
            this.labelOut22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut22.Location = new System.Drawing.Point(36, 2);
            this.labelOut22.Name = "labelOut22";
            this.labelOut22.Size = new System.Drawing.Size(32, 18);
            this.labelOut22.TabIndex = 0;
            this.labelOut22.Text = "22";
            this.labelOut22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPoint1_1_4_4
            // 
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint2_1);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint1_1);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint3_1);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint4_1);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint2_2);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint1_2);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint3_2);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint4_2);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint1_3);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint3_3);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint4_3);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint2_3);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint3_4);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint2_4);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint1_4);
            this.panelPoint1_1_4_4.Controls.Add(this.buttonPoint4_4);
            this.panelPoint1_1_4_4.Location = new System.Drawing.Point(100, 94);
            this.panelPoint1_1_4_4.Name = "panelPoint1_1_4_4";
            this.panelPoint1_1_4_4.Size = new System.Drawing.Size(137, 80);
            this.panelPoint1_1_4_4.TabIndex = 0;
            // 
            // buttonPoint2_1
            // 
            this.buttonPoint2_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint2_1.ImageIndex = 0;
            this.buttonPoint2_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_1.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint2_1.Name = "buttonPoint2_1";
            this.buttonPoint2_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_1.TabIndex = 0;
            this.buttonPoint2_1.TabStop = false;
            this.buttonPoint2_1.Tag = "crossPoint2_1";
            this.buttonPoint2_1.UseVisualStyleBackColor = false;
            // 
            // imageListCrossPoint
            // 
            this.imageListCrossPoint.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCrossPoint.ImageStream")));
            this.imageListCrossPoint.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCrossPoint.Images.SetKeyName(0, "");
            this.imageListCrossPoint.Images.SetKeyName(1, "");
            this.imageListCrossPoint.Images.SetKeyName(2, "");
            // 
            // buttonPoint1_1
            // 
            this.buttonPoint1_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint1_1.ImageIndex = 0;
            this.buttonPoint1_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_1.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint1_1.Name = "buttonPoint1_1";
            this.buttonPoint1_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_1.TabIndex = 0;
            this.buttonPoint1_1.TabStop = false;
            this.buttonPoint1_1.Tag = "crossPoint1_1";
            this.buttonPoint1_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_1
            // 
            this.buttonPoint3_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint3_1.ImageIndex = 0;
            this.buttonPoint3_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_1.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint3_1.Name = "buttonPoint3_1";
            this.buttonPoint3_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_1.TabIndex = 0;
            this.buttonPoint3_1.TabStop = false;
            this.buttonPoint3_1.Tag = "crossPoint3_1";
            this.buttonPoint3_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_1
            // 
            this.buttonPoint4_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint4_1.ImageIndex = 0;
            this.buttonPoint4_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_1.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint4_1.Name = "buttonPoint4_1";
            this.buttonPoint4_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_1.TabIndex = 0;
            this.buttonPoint4_1.TabStop = false;
            this.buttonPoint4_1.Tag = "crossPoint4_1";
            this.buttonPoint4_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint2_2
            // 
            this.buttonPoint2_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint2_2.ImageIndex = 0;
            this.buttonPoint2_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_2.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint2_2.Name = "buttonPoint2_2";
            this.buttonPoint2_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_2.TabIndex = 0;
            this.buttonPoint2_2.TabStop = false;
            this.buttonPoint2_2.Tag = "crossPoint2_2";
            this.buttonPoint2_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_2
            // 
            this.buttonPoint1_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint1_2.ImageIndex = 0;
            this.buttonPoint1_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_2.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint1_2.Name = "buttonPoint1_2";
            this.buttonPoint1_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_2.TabIndex = 0;
            this.buttonPoint1_2.TabStop = false;
            this.buttonPoint1_2.Tag = "crossPoint1_2";
            this.buttonPoint1_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_2
            // 
            this.buttonPoint3_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint3_2.ImageIndex = 0;
            this.buttonPoint3_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_2.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint3_2.Name = "buttonPoint3_2";
            this.buttonPoint3_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_2.TabIndex = 0;
            this.buttonPoint3_2.TabStop = false;
            this.buttonPoint3_2.Tag = "crossPoint3_2";
            this.buttonPoint3_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_2
            // 
            this.buttonPoint4_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint4_2.ImageIndex = 0;
            this.buttonPoint4_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_2.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint4_2.Name = "buttonPoint4_2";
            this.buttonPoint4_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_2.TabIndex = 0;
            this.buttonPoint4_2.TabStop = false;
            this.buttonPoint4_2.Tag = "crossPoint4_2";
            this.buttonPoint4_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_3
            // 
            this.buttonPoint1_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint1_3.ImageIndex = 0;
            this.buttonPoint1_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_3.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint1_3.Name = "buttonPoint1_3";
            this.buttonPoint1_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_3.TabIndex = 0;
            this.buttonPoint1_3.TabStop = false;
            this.buttonPoint1_3.Tag = "crossPoint1_3";
            this.buttonPoint1_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_3
            // 
            this.buttonPoint3_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint3_3.ImageIndex = 0;
            this.buttonPoint3_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_3.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint3_3.Name = "buttonPoint3_3";
            this.buttonPoint3_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_3.TabIndex = 0;
            this.buttonPoint3_3.TabStop = false;
            this.buttonPoint3_3.Tag = "crossPoint3_3";
            this.buttonPoint3_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_3
            // 
            this.buttonPoint4_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint4_3.ImageIndex = 0;
            this.buttonPoint4_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_3.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint4_3.Name = "buttonPoint4_3";
            this.buttonPoint4_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_3.TabIndex = 0;
            this.buttonPoint4_3.TabStop = false;
            this.buttonPoint4_3.Tag = "crossPoint4_3";
            this.buttonPoint4_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint2_3
            // 
            this.buttonPoint2_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint2_3.ImageIndex = 0;
            this.buttonPoint2_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_3.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint2_3.Name = "buttonPoint2_3";
            this.buttonPoint2_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_3.TabIndex = 0;
            this.buttonPoint2_3.TabStop = false;
            this.buttonPoint2_3.Tag = "crossPoint2_3";
            this.buttonPoint2_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_4
            // 
            this.buttonPoint3_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint3_4.ImageIndex = 0;
            this.buttonPoint3_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_4.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint3_4.Name = "buttonPoint3_4";
            this.buttonPoint3_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_4.TabIndex = 0;
            this.buttonPoint3_4.TabStop = false;
            this.buttonPoint3_4.Tag = "crossPoint3_4";
            this.buttonPoint3_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint2_4
            // 
            this.buttonPoint2_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint2_4.ImageIndex = 0;
            this.buttonPoint2_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_4.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint2_4.Name = "buttonPoint2_4";
            this.buttonPoint2_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_4.TabIndex = 0;
            this.buttonPoint2_4.TabStop = false;
            this.buttonPoint2_4.Tag = "crossPoint2_4";
            this.buttonPoint2_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_4
            // 
            this.buttonPoint1_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint1_4.ImageIndex = 0;
            this.buttonPoint1_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_4.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint1_4.Name = "buttonPoint1_4";
            this.buttonPoint1_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_4.TabIndex = 0;
            this.buttonPoint1_4.TabStop = false;
            this.buttonPoint1_4.Tag = "crossPoint1_4";
            this.buttonPoint1_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_4
            // 
            this.buttonPoint4_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPoint4_4.ImageIndex = 0;
            this.buttonPoint4_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_4.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint4_4.Name = "buttonPoint4_4";
            this.buttonPoint4_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_4.TabIndex = 0;
            this.buttonPoint4_4.TabStop = false;
            this.buttonPoint4_4.Tag = "crossPoint4_4";
            this.buttonPoint4_4.UseVisualStyleBackColor = false;
            // 
            // panelPoint1_5_4_8
            // 
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint2_5);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint1_5);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint3_5);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint4_5);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint2_6);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint1_6);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint3_6);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint4_6);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint1_7);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint3_7);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint4_7);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint2_7);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint3_8);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint2_8);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint1_8);
            this.panelPoint1_5_4_8.Controls.Add(this.buttonPoint4_8);
            this.panelPoint1_5_4_8.Location = new System.Drawing.Point(244, 94);
            this.panelPoint1_5_4_8.Name = "panelPoint1_5_4_8";
            this.panelPoint1_5_4_8.Size = new System.Drawing.Size(137, 80);
            this.panelPoint1_5_4_8.TabIndex = 0;
            // 
            // buttonPoint2_5
            // 
            this.buttonPoint2_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_5.ImageIndex = 0;
            this.buttonPoint2_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_5.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint2_5.Name = "buttonPoint2_5";
            this.buttonPoint2_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_5.TabIndex = 0;
            this.buttonPoint2_5.TabStop = false;
            this.buttonPoint2_5.Tag = "crossPoint2_5";
            this.buttonPoint2_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_5
            // 
            this.buttonPoint1_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_5.ImageIndex = 0;
            this.buttonPoint1_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_5.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint1_5.Name = "buttonPoint1_5";
            this.buttonPoint1_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_5.TabIndex = 0;
            this.buttonPoint1_5.TabStop = false;
            this.buttonPoint1_5.Tag = "crossPoint1_5";
            this.buttonPoint1_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_5
            // 
            this.buttonPoint3_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_5.ImageIndex = 0;
            this.buttonPoint3_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_5.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint3_5.Name = "buttonPoint3_5";
            this.buttonPoint3_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_5.TabIndex = 0;
            this.buttonPoint3_5.TabStop = false;
            this.buttonPoint3_5.Tag = "crossPoint3_5";
            this.buttonPoint3_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_5
            // 
            this.buttonPoint4_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_5.ImageIndex = 0;
            this.buttonPoint4_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_5.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint4_5.Name = "buttonPoint4_5";
            this.buttonPoint4_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_5.TabIndex = 0;
            this.buttonPoint4_5.TabStop = false;
            this.buttonPoint4_5.Tag = "crossPoint4_5";
            this.buttonPoint4_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint2_6
            // 
            this.buttonPoint2_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_6.ImageIndex = 0;
            this.buttonPoint2_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_6.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint2_6.Name = "buttonPoint2_6";
            this.buttonPoint2_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_6.TabIndex = 0;
            this.buttonPoint2_6.TabStop = false;
            this.buttonPoint2_6.Tag = "crossPoint2_6";
            this.buttonPoint2_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_6
            // 
            this.buttonPoint1_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_6.ImageIndex = 0;
            this.buttonPoint1_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_6.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint1_6.Name = "buttonPoint1_6";
            this.buttonPoint1_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_6.TabIndex = 0;
            this.buttonPoint1_6.TabStop = false;
            this.buttonPoint1_6.Tag = "crossPoint1_6";
            this.buttonPoint1_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_6
            // 
            this.buttonPoint3_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_6.ImageIndex = 0;
            this.buttonPoint3_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_6.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint3_6.Name = "buttonPoint3_6";
            this.buttonPoint3_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_6.TabIndex = 0;
            this.buttonPoint3_6.TabStop = false;
            this.buttonPoint3_6.Tag = "crossPoint3_6";
            this.buttonPoint3_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_6
            // 
            this.buttonPoint4_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_6.ImageIndex = 0;
            this.buttonPoint4_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_6.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint4_6.Name = "buttonPoint4_6";
            this.buttonPoint4_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_6.TabIndex = 0;
            this.buttonPoint4_6.TabStop = false;
            this.buttonPoint4_6.Tag = "crossPoint4_6";
            this.buttonPoint4_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_7
            // 
            this.buttonPoint1_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_7.ImageIndex = 0;
            this.buttonPoint1_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_7.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint1_7.Name = "buttonPoint1_7";
            this.buttonPoint1_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_7.TabIndex = 0;
            this.buttonPoint1_7.TabStop = false;
            this.buttonPoint1_7.Tag = "crossPoint1_7";
            this.buttonPoint1_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_7
            // 
            this.buttonPoint3_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_7.ImageIndex = 0;
            this.buttonPoint3_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_7.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint3_7.Name = "buttonPoint3_7";
            this.buttonPoint3_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_7.TabIndex = 0;
            this.buttonPoint3_7.TabStop = false;
            this.buttonPoint3_7.Tag = "crossPoint3_7";
            this.buttonPoint3_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_7
            // 
            this.buttonPoint4_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_7.ImageIndex = 0;
            this.buttonPoint4_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_7.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint4_7.Name = "buttonPoint4_7";
            this.buttonPoint4_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_7.TabIndex = 0;
            this.buttonPoint4_7.TabStop = false;
            this.buttonPoint4_7.Tag = "crossPoint4_7";
            this.buttonPoint4_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint2_7
            // 
            this.buttonPoint2_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_7.ImageIndex = 0;
            this.buttonPoint2_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_7.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint2_7.Name = "buttonPoint2_7";
            this.buttonPoint2_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_7.TabIndex = 0;
            this.buttonPoint2_7.TabStop = false;
            this.buttonPoint2_7.Tag = "crossPoint2_7";
            this.buttonPoint2_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint3_8
            // 
            this.buttonPoint3_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint3_8.ImageIndex = 0;
            this.buttonPoint3_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint3_8.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint3_8.Name = "buttonPoint3_8";
            this.buttonPoint3_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint3_8.TabIndex = 0;
            this.buttonPoint3_8.TabStop = false;
            this.buttonPoint3_8.Tag = "crossPoint3_8";
            this.buttonPoint3_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint2_8
            // 
            this.buttonPoint2_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint2_8.ImageIndex = 0;
            this.buttonPoint2_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint2_8.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint2_8.Name = "buttonPoint2_8";
            this.buttonPoint2_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint2_8.TabIndex = 0;
            this.buttonPoint2_8.TabStop = false;
            this.buttonPoint2_8.Tag = "crossPoint2_8";
            this.buttonPoint2_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint1_8
            // 
            this.buttonPoint1_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint1_8.ImageIndex = 0;
            this.buttonPoint1_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint1_8.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint1_8.Name = "buttonPoint1_8";
            this.buttonPoint1_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint1_8.TabIndex = 0;
            this.buttonPoint1_8.TabStop = false;
            this.buttonPoint1_8.Tag = "crossPoint1_8";
            this.buttonPoint1_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint4_8
            // 
            this.buttonPoint4_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint4_8.ImageIndex = 0;
            this.buttonPoint4_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint4_8.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint4_8.Name = "buttonPoint4_8";
            this.buttonPoint4_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint4_8.TabIndex = 0;
            this.buttonPoint4_8.TabStop = false;
            this.buttonPoint4_8.Tag = "crossPoint4_8";
            this.buttonPoint4_8.UseVisualStyleBackColor = false;
            // 
            // panelPoint1_9_4_12
            // 
            this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint2_9);
        }
    }
}
