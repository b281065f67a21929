using System.Drawing;

namespace Norvivex.Creator.Forms
{
    public partial class STDMixerForm : AbstractForm
    {
        private void InitializeComponentPart6()        
        {
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_7);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_7);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_8);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_8);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_8);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_8);
            panelPoint9_5_12_8.Location = new System.Drawing.Point(244, 266);
            panelPoint9_5_12_8.Name = "panelPoint9_5_12_8";
            panelPoint9_5_12_8.Size = new System.Drawing.Size(137, 80);
            panelPoint9_5_12_8.TabIndex = 0;
            // 
            // buttonPoint10_5
            // 
            this.buttonPoint10_5.BackColor = Color.Transparent;
            this.buttonPoint10_5.ImageIndex = 0;
            this.buttonPoint10_5.ImageList = imageListCrossPoint;
            this.buttonPoint10_5.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint10_5.Name = "buttonPoint10_5";
            this.buttonPoint10_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_5.TabIndex = 0;
            this.buttonPoint10_5.TabStop = false;
            this.buttonPoint10_5.Tag = "crossPoint10_5";
            this.buttonPoint10_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_5
            // 
            this.buttonPoint9_5.BackColor = Color.Transparent;
            this.buttonPoint9_5.ImageIndex = 0;
            this.buttonPoint9_5.ImageList = imageListCrossPoint;
            this.buttonPoint9_5.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint9_5.Name = "buttonPoint9_5";
            this.buttonPoint9_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_5.TabIndex = 0;
            this.buttonPoint9_5.TabStop = false;
            this.buttonPoint9_5.Tag = "crossPoint9_5";
            this.buttonPoint9_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_5
            // 
            this.buttonPoint11_5.BackColor = Color.Transparent;
            this.buttonPoint11_5.ImageIndex = 0;
            this.buttonPoint11_5.ImageList = imageListCrossPoint;
            this.buttonPoint11_5.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint11_5.Name = "buttonPoint11_5";
            this.buttonPoint11_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_5.TabIndex = 0;
            this.buttonPoint11_5.TabStop = false;
            this.buttonPoint11_5.Tag = "crossPoint11_5";
            this.buttonPoint11_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_5
            // 
            this.buttonPoint12_5.BackColor = Color.Transparent;
            this.buttonPoint12_5.ImageIndex = 0;
            this.buttonPoint12_5.ImageList = imageListCrossPoint;
            this.buttonPoint12_5.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint12_5.Name = "buttonPoint12_5";
            this.buttonPoint12_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_5.TabIndex = 0;
            this.buttonPoint12_5.TabStop = false;
            this.buttonPoint12_5.Tag = "crossPoint12_5";
            this.buttonPoint12_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_6
            // 
            this.buttonPoint10_6.BackColor = Color.Transparent;
            this.buttonPoint10_6.ImageIndex = 0;
            this.buttonPoint10_6.ImageList = imageListCrossPoint;
            this.buttonPoint10_6.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint10_6.Name = "buttonPoint10_6";
            this.buttonPoint10_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_6.TabIndex = 0;
            this.buttonPoint10_6.TabStop = false;
            this.buttonPoint10_6.Tag = "crossPoint10_6";
            this.buttonPoint10_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_6
            // 
            this.buttonPoint9_6.BackColor = Color.Transparent;
            this.buttonPoint9_6.ImageIndex = 0;
            this.buttonPoint9_6.ImageList = imageListCrossPoint;
            this.buttonPoint9_6.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint9_6.Name = "buttonPoint9_6";
            this.buttonPoint9_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_6.TabIndex = 0;
            this.buttonPoint9_6.TabStop = false;
            this.buttonPoint9_6.Tag = "crossPoint9_6";
            this.buttonPoint9_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_6
            // 
            this.buttonPoint11_6.BackColor = Color.Transparent;
            this.buttonPoint11_6.ImageIndex = 0;
            this.buttonPoint11_6.ImageList = imageListCrossPoint;
            this.buttonPoint11_6.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint11_6.Name = "buttonPoint11_6";
            this.buttonPoint11_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_6.TabIndex = 0;
            this.buttonPoint11_6.TabStop = false;
            this.buttonPoint11_6.Tag = "crossPoint11_6";
            this.buttonPoint11_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_6
            // 
            this.buttonPoint12_6.BackColor = Color.Transparent;
            this.buttonPoint12_6.ImageIndex = 0;
            this.buttonPoint12_6.ImageList = imageListCrossPoint;
            this.buttonPoint12_6.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint12_6.Name = "buttonPoint12_6";
            this.buttonPoint12_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_6.TabIndex = 0;
            this.buttonPoint12_6.TabStop = false;
            this.buttonPoint12_6.Tag = "crossPoint12_6";
            this.buttonPoint12_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_7
            // 
            this.buttonPoint9_7.BackColor = Color.Transparent;
            this.buttonPoint9_7.ImageIndex = 0;
            this.buttonPoint9_7.ImageList = imageListCrossPoint;
            this.buttonPoint9_7.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint9_7.Name = "buttonPoint9_7";
            this.buttonPoint9_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_7.TabIndex = 0;
            this.buttonPoint9_7.TabStop = false;
            this.buttonPoint9_7.Tag = "crossPoint9_7";
            this.buttonPoint9_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_7
            // 
            this.buttonPoint11_7.BackColor = Color.Transparent;
            this.buttonPoint11_7.ImageIndex = 0;
            this.buttonPoint11_7.ImageList = imageListCrossPoint;
            this.buttonPoint11_7.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint11_7.Name = "buttonPoint11_7";
            this.buttonPoint11_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_7.TabIndex = 0;
            this.buttonPoint11_7.TabStop = false;
            this.buttonPoint11_7.Tag = "crossPoint11_7";
            this.buttonPoint11_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_7
            // 
            this.buttonPoint12_7.BackColor = Color.Transparent;
            this.buttonPoint12_7.ImageIndex = 0;
            this.buttonPoint12_7.ImageList = imageListCrossPoint;
            this.buttonPoint12_7.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint12_7.Name = "buttonPoint12_7";
            this.buttonPoint12_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_7.TabIndex = 0;
            this.buttonPoint12_7.TabStop = false;
            this.buttonPoint12_7.Tag = "crossPoint12_7";
            this.buttonPoint12_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_7
            // 
            this.buttonPoint10_7.BackColor = Color.Transparent;
            this.buttonPoint10_7.ImageIndex = 0;
            this.buttonPoint10_7.ImageList = imageListCrossPoint;
            this.buttonPoint10_7.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint10_7.Name = "buttonPoint10_7";
            this.buttonPoint10_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_7.TabIndex = 0;
            this.buttonPoint10_7.TabStop = false;
            this.buttonPoint10_7.Tag = "crossPoint10_7";
            this.buttonPoint10_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_8
            // 
            this.buttonPoint11_8.BackColor = Color.Transparent;
            this.buttonPoint11_8.ImageIndex = 0;
            this.buttonPoint11_8.ImageList = imageListCrossPoint;
            this.buttonPoint11_8.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint11_8.Name = "buttonPoint11_8";
            this.buttonPoint11_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_8.TabIndex = 0;
            this.buttonPoint11_8.TabStop = false;
            this.buttonPoint11_8.Tag = "crossPoint11_8";
            this.buttonPoint11_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_8
            // 
            this.buttonPoint10_8.BackColor = Color.Transparent;
            this.buttonPoint10_8.ImageIndex = 0;
            this.buttonPoint10_8.ImageList = imageListCrossPoint;
            this.buttonPoint10_8.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint10_8.Name = "buttonPoint10_8";
            this.buttonPoint10_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_8.TabIndex = 0;
            this.buttonPoint10_8.TabStop = false;
            this.buttonPoint10_8.Tag = "crossPoint10_8";
            this.buttonPoint10_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_8
            // 
            this.buttonPoint9_8.BackColor = Color.Transparent;
            this.buttonPoint9_8.ImageIndex = 0;
            this.buttonPoint9_8.ImageList = imageListCrossPoint;
            this.buttonPoint9_8.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint9_8.Name = "buttonPoint9_8";
            this.buttonPoint9_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_8.TabIndex = 0;
            this.buttonPoint9_8.TabStop = false;
            this.buttonPoint9_8.Tag = "crossPoint9_8";
            this.buttonPoint9_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_8
            // 
            this.buttonPoint12_8.BackColor = Color.Transparent;
            this.buttonPoint12_8.ImageIndex = 0;
            this.buttonPoint12_8.ImageList = imageListCrossPoint;
            this.buttonPoint12_8.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint12_8.Name = "buttonPoint12_8";
            this.buttonPoint12_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_8.TabIndex = 0;
            this.buttonPoint12_8.TabStop = false;
            this.buttonPoint12_8.Tag = "crossPoint12_8";
            this.buttonPoint12_8.UseVisualStyleBackColor = false;
            // 
            // panelPoint9_9_12_12
            // 
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint10_9);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint9_9);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint11_9);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint12_9);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint10_10);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint9_10);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint11_10);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint12_10);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint9_11);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint11_11);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint12_11);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint10_11);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint11_12);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint10_12);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint9_12);
            panelPoint9_9_12_12.Controls.Add(this.buttonPoint12_12);
            panelPoint9_9_12_12.Location = new System.Drawing.Point(388, 266);
            panelPoint9_9_12_12.Name = "panelPoint9_9_12_12";
            panelPoint9_9_12_12.Size = new System.Drawing.Size(137, 80);
            panelPoint9_9_12_12.TabIndex = 0;
            // 
            // buttonPoint10_9
            // 
            this.buttonPoint10_9.BackColor = Color.Transparent;
            this.buttonPoint10_9.ImageIndex = 0;
            this.buttonPoint10_9.ImageList = imageListCrossPoint;
            this.buttonPoint10_9.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint10_9.Name = "buttonPoint10_9";
            this.buttonPoint10_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_9.TabIndex = 0;
            this.buttonPoint10_9.TabStop = false;
            this.buttonPoint10_9.Tag = "crossPoint10_9";
            this.buttonPoint10_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_9
            // 
            this.buttonPoint9_9.BackColor = Color.Transparent;
            this.buttonPoint9_9.ImageIndex = 0;
            this.buttonPoint9_9.ImageList = imageListCrossPoint;
            this.buttonPoint9_9.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint9_9.Name = "buttonPoint9_9";
            this.buttonPoint9_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_9.TabIndex = 0;
            this.buttonPoint9_9.TabStop = false;
            this.buttonPoint9_9.Tag = "crossPoint9_9";
            this.buttonPoint9_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_9
            // 
            this.buttonPoint11_9.BackColor = Color.Transparent;
            this.buttonPoint11_9.ImageIndex = 0;
            this.buttonPoint11_9.ImageList = imageListCrossPoint;
            this.buttonPoint11_9.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint11_9.Name = "buttonPoint11_9";
            this.buttonPoint11_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_9.TabIndex = 0;
            this.buttonPoint11_9.TabStop = false;
            this.buttonPoint11_9.Tag = "crossPoint11_9";
            this.buttonPoint11_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_9
            // 
            this.buttonPoint12_9.BackColor = Color.Transparent;
            this.buttonPoint12_9.ImageIndex = 0;
            this.buttonPoint12_9.ImageList = imageListCrossPoint;
            this.buttonPoint12_9.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint12_9.Name = "buttonPoint12_9";
            this.buttonPoint12_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_9.TabIndex = 0;
            this.buttonPoint12_9.TabStop = false;
            this.buttonPoint12_9.Tag = "crossPoint12_9";
            this.buttonPoint12_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_10
            // 
            this.buttonPoint10_10.BackColor = Color.Transparent;
            this.buttonPoint10_10.ImageIndex = 0;
            this.buttonPoint10_10.ImageList = imageListCrossPoint;
            this.buttonPoint10_10.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint10_10.Name = "buttonPoint10_10";
            this.buttonPoint10_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_10.TabIndex = 0;
            this.buttonPoint10_10.TabStop = false;
            this.buttonPoint10_10.Tag = "crossPoint10_10";
            this.buttonPoint10_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_10
            // 
            this.buttonPoint9_10.BackColor = Color.Transparent;
            this.buttonPoint9_10.ImageIndex = 0;
            this.buttonPoint9_10.ImageList = imageListCrossPoint;
            this.buttonPoint9_10.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint9_10.Name = "buttonPoint9_10";
            this.buttonPoint9_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_10.TabIndex = 0;
            this.buttonPoint9_10.TabStop = false;
            this.buttonPoint9_10.Tag = "crossPoint9_10";
            this.buttonPoint9_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_10
            // 
            this.buttonPoint11_10.BackColor = Color.Transparent;
            this.buttonPoint11_10.ImageIndex = 0;
            this.buttonPoint11_10.ImageList = imageListCrossPoint;
            this.buttonPoint11_10.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint11_10.Name = "buttonPoint11_10";
            this.buttonPoint11_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_10.TabIndex = 0;
            this.buttonPoint11_10.TabStop = false;
            this.buttonPoint11_10.Tag = "crossPoint11_10";
            this.buttonPoint11_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_10
            // 
            this.buttonPoint12_10.BackColor = Color.Transparent;
            this.buttonPoint12_10.ImageIndex = 0;
            this.buttonPoint12_10.ImageList = imageListCrossPoint;
            this.buttonPoint12_10.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint12_10.Name = "buttonPoint12_10";
            this.buttonPoint12_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_10.TabIndex = 0;
            this.buttonPoint12_10.TabStop = false;
            this.buttonPoint12_10.Tag = "crossPoint12_10";
            this.buttonPoint12_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_11
            // 
            this.buttonPoint9_11.BackColor = Color.Transparent;
            this.buttonPoint9_11.ImageIndex = 0;
            this.buttonPoint9_11.ImageList = imageListCrossPoint;
            this.buttonPoint9_11.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint9_11.Name = "buttonPoint9_11";
            this.buttonPoint9_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_11.TabIndex = 0;
            this.buttonPoint9_11.TabStop = false;
            this.buttonPoint9_11.Tag = "crossPoint9_11";
            this.buttonPoint9_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_11
            // 
            this.buttonPoint11_11.BackColor = Color.Transparent;
            this.buttonPoint11_11.ImageIndex = 0;
            this.buttonPoint11_11.ImageList = imageListCrossPoint;
            this.buttonPoint11_11.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint11_11.Name = "buttonPoint11_11";
            this.buttonPoint11_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_11.TabIndex = 0;
            this.buttonPoint11_11.TabStop = false;
            this.buttonPoint11_11.Tag = "crossPoint11_11";
            this.buttonPoint11_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_11
            // 
            this.buttonPoint12_11.BackColor = Color.Transparent;
            this.buttonPoint12_11.ImageIndex = 0;
            this.buttonPoint12_11.ImageList = imageListCrossPoint;
            this.buttonPoint12_11.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint12_11.Name = "buttonPoint12_11";
            this.buttonPoint12_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_11.TabIndex = 0;
            this.buttonPoint12_11.TabStop = false;
            this.buttonPoint12_11.Tag = "crossPoint12_11";
            this.buttonPoint12_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_11
            // 
            this.buttonPoint10_11.BackColor = Color.Transparent;
            this.buttonPoint10_11.ImageIndex = 0;
            this.buttonPoint10_11.ImageList = imageListCrossPoint;
            this.buttonPoint10_11.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint10_11.Name = "buttonPoint10_11";
            this.buttonPoint10_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_11.TabIndex = 0;
            this.buttonPoint10_11.TabStop = false;
            this.buttonPoint10_11.Tag = "crossPoint10_11";
            this.buttonPoint10_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_12
            // 
            this.buttonPoint11_12.BackColor = Color.Transparent;
            this.buttonPoint11_12.ImageIndex = 0;
            this.buttonPoint11_12.ImageList = imageListCrossPoint;
            this.buttonPoint11_12.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint11_12.Name = "buttonPoint11_12";
            this.buttonPoint11_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_12.TabIndex = 0;
            this.buttonPoint11_12.TabStop = false;
            this.buttonPoint11_12.Tag = "crossPoint11_12";
            this.buttonPoint11_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_12
            // 
            this.buttonPoint10_12.BackColor = Color.Transparent;
            this.buttonPoint10_12.ImageIndex = 0;
            this.buttonPoint10_12.ImageList = imageListCrossPoint;
            this.buttonPoint10_12.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint10_12.Name = "buttonPoint10_12";
            this.buttonPoint10_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_12.TabIndex = 0;
            this.buttonPoint10_12.TabStop = false;
            this.buttonPoint10_12.Tag = "crossPoint10_12";
            this.buttonPoint10_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_12
            // 
            this.buttonPoint9_12.BackColor = Color.Transparent;
            this.buttonPoint9_12.ImageIndex = 0;
            this.buttonPoint9_12.ImageList = imageListCrossPoint;
            this.buttonPoint9_12.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint9_12.Name = "buttonPoint9_12";
            this.buttonPoint9_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_12.TabIndex = 0;
            this.buttonPoint9_12.TabStop = false;
            this.buttonPoint9_12.Tag = "crossPoint9_12";
            this.buttonPoint9_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_12
            // 
            this.buttonPoint12_12.BackColor = Color.Transparent;
            this.buttonPoint12_12.ImageIndex = 0;
            this.buttonPoint12_12.ImageList = imageListCrossPoint;
            this.buttonPoint12_12.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint12_12.Name = "buttonPoint12_12";
            this.buttonPoint12_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_12.TabIndex = 0;
            this.buttonPoint12_12.TabStop = false;
            this.buttonPoint12_12.Tag = "crossPoint12_12";
            this.buttonPoint12_12.UseVisualStyleBackColor = false;
            // 
            // panelPoint9_13_12_16
            // 
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint10_13);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint9_13);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint11_13);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint12_13);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint10_14);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint9_14);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint11_14);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint12_14);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint9_15);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint11_15);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint12_15);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint10_15);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint11_16);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint10_16);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint9_16);
            panelPoint9_13_12_16.Controls.Add(this.buttonPoint12_16);
            panelPoint9_13_12_16.Location = new System.Drawing.Point(532, 266);
            panelPoint9_13_12_16.Name = "panelPoint9_13_12_16";
            panelPoint9_13_12_16.Size = new System.Drawing.Size(137, 80);
            panelPoint9_13_12_16.TabIndex = 0;
            // 
            // buttonPoint10_13
            // 
            this.buttonPoint10_13.BackColor = Color.Transparent;
            this.buttonPoint10_13.ImageIndex = 0;
            this.buttonPoint10_13.ImageList = imageListCrossPoint;
            this.buttonPoint10_13.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint10_13.Name = "buttonPoint10_13";
            this.buttonPoint10_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_13.TabIndex = 0;
            this.buttonPoint10_13.TabStop = false;
            this.buttonPoint10_13.Tag = "crossPoint10_13";
            this.buttonPoint10_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_13
            // 
            this.buttonPoint9_13.BackColor = Color.Transparent;
            this.buttonPoint9_13.ImageIndex = 0;
            this.buttonPoint9_13.ImageList = imageListCrossPoint;
            this.buttonPoint9_13.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint9_13.Name = "buttonPoint9_13";
            this.buttonPoint9_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_13.TabIndex = 0;
            this.buttonPoint9_13.TabStop = false;
            this.buttonPoint9_13.Tag = "crossPoint9_13";
            this.buttonPoint9_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_13
            // 
            this.buttonPoint11_13.BackColor = Color.Transparent;
            this.buttonPoint11_13.ImageIndex = 0;
            this.buttonPoint11_13.ImageList = imageListCrossPoint;
            this.buttonPoint11_13.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint11_13.Name = "buttonPoint11_13";
            this.buttonPoint11_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_13.TabIndex = 0;
            this.buttonPoint11_13.TabStop = false;
            this.buttonPoint11_13.Tag = "crossPoint11_13";
            this.buttonPoint11_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_13
            // 
            this.buttonPoint12_13.BackColor = Color.Transparent;
            this.buttonPoint12_13.ImageIndex = 0;
            this.buttonPoint12_13.ImageList = imageListCrossPoint;
            this.buttonPoint12_13.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint12_13.Name = "buttonPoint12_13";
            this.buttonPoint12_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_13.TabIndex = 0;
            this.buttonPoint12_13.TabStop = false;
            this.buttonPoint12_13.Tag = "crossPoint12_13";
            this.buttonPoint12_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_14
            // 
            this.buttonPoint10_14.BackColor = Color.Transparent;
            this.buttonPoint10_14.ImageIndex = 0;
            this.buttonPoint10_14.ImageList = imageListCrossPoint;
            this.buttonPoint10_14.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint10_14.Name = "buttonPoint10_14";
            this.buttonPoint10_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_14.TabIndex = 0;
            this.buttonPoint10_14.TabStop = false;
            this.buttonPoint10_14.Tag = "crossPoint10_14";
            this.buttonPoint10_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_14
            // 
            this.buttonPoint9_14.BackColor = Color.Transparent;
            this.buttonPoint9_14.ImageIndex = 0;
            this.buttonPoint9_14.ImageList = imageListCrossPoint;
            this.buttonPoint9_14.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint9_14.Name = "buttonPoint9_14";
            this.buttonPoint9_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_14.TabIndex = 0;
            this.buttonPoint9_14.TabStop = false;
            this.buttonPoint9_14.Tag = "crossPoint9_14";
            this.buttonPoint9_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_14
            // 
            this.buttonPoint11_14.BackColor = Color.Transparent;
            this.buttonPoint11_14.ImageIndex = 0;
            this.buttonPoint11_14.ImageList = imageListCrossPoint;
            this.buttonPoint11_14.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint11_14.Name = "buttonPoint11_14";
            this.buttonPoint11_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_14.TabIndex = 0;
            this.buttonPoint11_14.TabStop = false;
            this.buttonPoint11_14.Tag = "crossPoint11_14";
            this.buttonPoint11_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_14
            // 
            this.buttonPoint12_14.BackColor = Color.Transparent;
            this.buttonPoint12_14.ImageIndex = 0;
            this.buttonPoint12_14.ImageList = imageListCrossPoint;
            this.buttonPoint12_14.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint12_14.Name = "buttonPoint12_14";
            this.buttonPoint12_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_14.TabIndex = 0;
            this.buttonPoint12_14.TabStop = false;
            this.buttonPoint12_14.Tag = "crossPoint12_14";
            this.buttonPoint12_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_15
            // 
            this.buttonPoint9_15.BackColor = Color.Transparent;
            this.buttonPoint9_15.ImageIndex = 0;
            this.buttonPoint9_15.ImageList = imageListCrossPoint;
            this.buttonPoint9_15.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint9_15.Name = "buttonPoint9_15";
            this.buttonPoint9_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_15.TabIndex = 0;
            this.buttonPoint9_15.TabStop = false;
            this.buttonPoint9_15.Tag = "crossPoint9_15";
            this.buttonPoint9_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_15
            // 
            this.buttonPoint11_15.BackColor = Color.Transparent;
            this.buttonPoint11_15.ImageIndex = 0;
            this.buttonPoint11_15.ImageList = imageListCrossPoint;
            this.buttonPoint11_15.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint11_15.Name = "buttonPoint11_15";
            this.buttonPoint11_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_15.TabIndex = 0;
            this.buttonPoint11_15.TabStop = false;
            this.buttonPoint11_15.Tag = "crossPoint11_15";
            this.buttonPoint11_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_15
            // 
            this.buttonPoint12_15.BackColor = Color.Transparent;
            this.buttonPoint12_15.ImageIndex = 0;
            this.buttonPoint12_15.ImageList = imageListCrossPoint;
            this.buttonPoint12_15.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint12_15.Name = "buttonPoint12_15";
            this.buttonPoint12_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_15.TabIndex = 0;
            this.buttonPoint12_15.TabStop = false;
            this.buttonPoint12_15.Tag = "crossPoint12_15";
            this.buttonPoint12_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_15
            // 
            this.buttonPoint10_15.BackColor = Color.Transparent;
            this.buttonPoint10_15.ImageIndex = 0;
            this.buttonPoint10_15.ImageList = imageListCrossPoint;
            this.buttonPoint10_15.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint10_15.Name = "buttonPoint10_15";
            this.buttonPoint10_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_15.TabIndex = 0;
            this.buttonPoint10_15.TabStop = false;
            this.buttonPoint10_15.Tag = "crossPoint10_15";
            this.buttonPoint10_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_16
            // 
            this.buttonPoint11_16.BackColor = Color.Transparent;
            this.buttonPoint11_16.ImageIndex = 0;
            this.buttonPoint11_16.ImageList = imageListCrossPoint;
            this.buttonPoint11_16.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint11_16.Name = "buttonPoint11_16";
            this.buttonPoint11_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_16.TabIndex = 0;
            this.buttonPoint11_16.TabStop = false;
            this.buttonPoint11_16.Tag = "crossPoint11_16";
            this.buttonPoint11_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_16
            // 
            this.buttonPoint10_16.BackColor = Color.Transparent;
            this.buttonPoint10_16.ImageIndex = 0;
            this.buttonPoint10_16.ImageList = imageListCrossPoint;
            this.buttonPoint10_16.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint10_16.Name = "buttonPoint10_16";
            this.buttonPoint10_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_16.TabIndex = 0;
            this.buttonPoint10_16.TabStop = false;
            this.buttonPoint10_16.Tag = "crossPoint10_16";
            this.buttonPoint10_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_16
            // 
            this.buttonPoint9_16.BackColor = Color.Transparent;
            this.buttonPoint9_16.ImageIndex = 0;
            this.buttonPoint9_16.ImageList = imageListCrossPoint;
            this.buttonPoint9_16.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint9_16.Name = "buttonPoint9_16";
            this.buttonPoint9_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_16.TabIndex = 0;
            this.buttonPoint9_16.TabStop = false;
            this.buttonPoint9_16.Tag = "crossPoint9_16";
            this.buttonPoint9_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_16
            // 
            this.buttonPoint12_16.BackColor = Color.Transparent;
            this.buttonPoint12_16.ImageIndex = 0;
            this.buttonPoint12_16.ImageList = imageListCrossPoint;
            this.buttonPoint12_16.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint12_16.Name = "buttonPoint12_16";
            this.buttonPoint12_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_16.TabIndex = 0;
            this.buttonPoint12_16.TabStop = false;
            this.buttonPoint12_16.Tag = "crossPoint12_16";
            this.buttonPoint12_16.UseVisualStyleBackColor = false;
            // 
            // panelPoint9_17_12_20
            // 
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint10_17);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint9_17);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint11_17);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint12_17);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint10_18);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint9_18);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint11_18);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint12_18);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint9_19);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint11_19);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint12_19);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint10_19);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint11_20);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint10_20);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint9_20);
            panelPoint9_17_12_20.Controls.Add(this.buttonPoint12_20);
            panelPoint9_17_12_20.Location = new System.Drawing.Point(676, 266);
            panelPoint9_17_12_20.Name = "panelPoint9_17_12_20";
            panelPoint9_17_12_20.Size = new System.Drawing.Size(137, 80);
            panelPoint9_17_12_20.TabIndex = 0;
            // 
            // buttonPoint10_17
            // 
            this.buttonPoint10_17.BackColor = Color.Transparent;
            this.buttonPoint10_17.ImageIndex = 0;
            this.buttonPoint10_17.ImageList = imageListCrossPoint;
            this.buttonPoint10_17.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint10_17.Name = "buttonPoint10_17";
            this.buttonPoint10_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_17.TabIndex = 0;
            this.buttonPoint10_17.TabStop = false;
            this.buttonPoint10_17.Tag = "crossPoint10_17";
            this.buttonPoint10_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_17
            // 
            this.buttonPoint9_17.BackColor = Color.Transparent;
            this.buttonPoint9_17.ImageIndex = 0;
            this.buttonPoint9_17.ImageList = imageListCrossPoint;
            this.buttonPoint9_17.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint9_17.Name = "buttonPoint9_17";
            this.buttonPoint9_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_17.TabIndex = 0;
            this.buttonPoint9_17.TabStop = false;
            this.buttonPoint9_17.Tag = "crossPoint9_17";
            this.buttonPoint9_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_17
            // 
            this.buttonPoint11_17.BackColor = Color.Transparent;
            this.buttonPoint11_17.ImageIndex = 0;
            this.buttonPoint11_17.ImageList = imageListCrossPoint;
            this.buttonPoint11_17.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint11_17.Name = "buttonPoint11_17";
            this.buttonPoint11_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_17.TabIndex = 0;
            this.buttonPoint11_17.TabStop = false;
            this.buttonPoint11_17.Tag = "crossPoint11_17";
            this.buttonPoint11_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_17
            // 
            this.buttonPoint12_17.BackColor = Color.Transparent;
            this.buttonPoint12_17.ImageIndex = 0;
            this.buttonPoint12_17.ImageList = imageListCrossPoint;
            this.buttonPoint12_17.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint12_17.Name = "buttonPoint12_17";
            this.buttonPoint12_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_17.TabIndex = 0;
            this.buttonPoint12_17.TabStop = false;
            this.buttonPoint12_17.Tag = "crossPoint12_17";
            this.buttonPoint12_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_18
            // 
            this.buttonPoint10_18.BackColor = Color.Transparent;
            this.buttonPoint10_18.ImageIndex = 0;
            this.buttonPoint10_18.ImageList = imageListCrossPoint;
            this.buttonPoint10_18.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint10_18.Name = "buttonPoint10_18";
            this.buttonPoint10_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_18.TabIndex = 0;
            this.buttonPoint10_18.TabStop = false;
            this.buttonPoint10_18.Tag = "crossPoint10_18";
            this.buttonPoint10_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_18
            // 
            this.buttonPoint9_18.BackColor = Color.Transparent;
            this.buttonPoint9_18.ImageIndex = 0;
            this.buttonPoint9_18.ImageList = imageListCrossPoint;
            this.buttonPoint9_18.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint9_18.Name = "buttonPoint9_18";
            this.buttonPoint9_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_18.TabIndex = 0;
            this.buttonPoint9_18.TabStop = false;
            this.buttonPoint9_18.Tag = "crossPoint9_18";
            this.buttonPoint9_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_18
            // 
            this.buttonPoint11_18.BackColor = Color.Transparent;
            this.buttonPoint11_18.ImageIndex = 0;
            this.buttonPoint11_18.ImageList = imageListCrossPoint;
            this.buttonPoint11_18.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint11_18.Name = "buttonPoint11_18";
            this.buttonPoint11_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_18.TabIndex = 0;
            this.buttonPoint11_18.TabStop = false;
            this.buttonPoint11_18.Tag = "crossPoint11_18";
            this.buttonPoint11_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_18
            // 
            this.buttonPoint12_18.BackColor = Color.Transparent;
            this.buttonPoint12_18.ImageIndex = 0;
            this.buttonPoint12_18.ImageList = imageListCrossPoint;
            this.buttonPoint12_18.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint12_18.Name = "buttonPoint12_18";
            this.buttonPoint12_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_18.TabIndex = 0;
            this.buttonPoint12_18.TabStop = false;
            this.buttonPoint12_18.Tag = "crossPoint12_18";
            this.buttonPoint12_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_19
            // 
            this.buttonPoint9_19.BackColor = Color.Transparent;
            this.buttonPoint9_19.ImageIndex = 0;
            this.buttonPoint9_19.ImageList = imageListCrossPoint;
            this.buttonPoint9_19.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint9_19.Name = "buttonPoint9_19";
            this.buttonPoint9_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_19.TabIndex = 0;
            this.buttonPoint9_19.TabStop = false;
            this.buttonPoint9_19.Tag = "crossPoint9_19";
            this.buttonPoint9_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_19
            // 
            this.buttonPoint11_19.BackColor = Color.Transparent;
            this.buttonPoint11_19.ImageIndex = 0;
            this.buttonPoint11_19.ImageList = imageListCrossPoint;
            this.buttonPoint11_19.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint11_19.Name = "buttonPoint11_19";
            this.buttonPoint11_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_19.TabIndex = 0;
            this.buttonPoint11_19.TabStop = false;
            this.buttonPoint11_19.Tag = "crossPoint11_19";
            this.buttonPoint11_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_19
            // 
            this.buttonPoint12_19.BackColor = Color.Transparent;
            this.buttonPoint12_19.ImageIndex = 0;
            this.buttonPoint12_19.ImageList = imageListCrossPoint;
            this.buttonPoint12_19.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint12_19.Name = "buttonPoint12_19";
            this.buttonPoint12_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_19.TabIndex = 0;
            this.buttonPoint12_19.TabStop = false;
            this.buttonPoint12_19.Tag = "crossPoint12_19";
            this.buttonPoint12_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_19
            // 
            this.buttonPoint10_19.BackColor = Color.Transparent;
            this.buttonPoint10_19.ImageIndex = 0;
            this.buttonPoint10_19.ImageList = imageListCrossPoint;
            this.buttonPoint10_19.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint10_19.Name = "buttonPoint10_19";
            this.buttonPoint10_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_19.TabIndex = 0;
            this.buttonPoint10_19.TabStop = false;
            this.buttonPoint10_19.Tag = "crossPoint10_19";
            this.buttonPoint10_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_20
            // 
            this.buttonPoint11_20.BackColor = Color.Transparent;
            this.buttonPoint11_20.ImageIndex = 0;
            this.buttonPoint11_20.ImageList = imageListCrossPoint;
            this.buttonPoint11_20.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint11_20.Name = "buttonPoint11_20";
            this.buttonPoint11_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_20.TabIndex = 0;
            this.buttonPoint11_20.TabStop = false;
            this.buttonPoint11_20.Tag = "crossPoint11_20";
            this.buttonPoint11_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_20
            // 
            this.buttonPoint10_20.BackColor = Color.Transparent;
            this.buttonPoint10_20.ImageIndex = 0;
            this.buttonPoint10_20.ImageList = imageListCrossPoint;
            this.buttonPoint10_20.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint10_20.Name = "buttonPoint10_20";
            this.buttonPoint10_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_20.TabIndex = 0;
            this.buttonPoint10_20.TabStop = false;
            this.buttonPoint10_20.Tag = "crossPoint10_20";
            this.buttonPoint10_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_20
            // 
            this.buttonPoint9_20.BackColor = Color.Transparent;
            this.buttonPoint9_20.ImageIndex = 0;
            this.buttonPoint9_20.ImageList = imageListCrossPoint;
            this.buttonPoint9_20.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint9_20.Name = "buttonPoint9_20";
            this.buttonPoint9_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_20.TabIndex = 0;
            this.buttonPoint9_20.TabStop = false;
            this.buttonPoint9_20.Tag = "crossPoint9_20";
            this.buttonPoint9_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_20
            // 
            this.buttonPoint12_20.BackColor = Color.Transparent;
            this.buttonPoint12_20.ImageIndex = 0;
            this.buttonPoint12_20.ImageList = imageListCrossPoint;
            this.buttonPoint12_20.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint12_20.Name = "buttonPoint12_20";
            this.buttonPoint12_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_20.TabIndex = 0;
            this.buttonPoint12_20.TabStop = false;
            this.buttonPoint12_20.Tag = "crossPoint12_20";
            this.buttonPoint12_20.UseVisualStyleBackColor = false;
            // 
            // panelPoint9_21_12_24
            // 
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint10_21);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint9_21);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint11_21);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint12_21);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint10_22);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint9_22);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint11_22);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint12_22);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint9_23);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint11_23);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint12_23);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint10_23);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint11_24);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint10_24);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint9_24);
            panelPoint9_21_12_24.Controls.Add(this.buttonPoint12_24);
            panelPoint9_21_12_24.Location = new System.Drawing.Point(820, 266);
            panelPoint9_21_12_24.Name = "panelPoint9_21_12_24";
            panelPoint9_21_12_24.Size = new System.Drawing.Size(137, 80);
            panelPoint9_21_12_24.TabIndex = 0;
            // 
            // buttonPoint10_21
            // 
            this.buttonPoint10_21.BackColor = Color.Transparent;
            this.buttonPoint10_21.ImageIndex = 0;
            this.buttonPoint10_21.ImageList = imageListCrossPoint;
            this.buttonPoint10_21.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint10_21.Name = "buttonPoint10_21";
            this.buttonPoint10_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_21.TabIndex = 0;
            this.buttonPoint10_21.TabStop = false;
            this.buttonPoint10_21.Tag = "crossPoint10_21";
            this.buttonPoint10_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_21
            // 
            this.buttonPoint9_21.BackColor = Color.Transparent;
            this.buttonPoint9_21.ImageIndex = 0;
            this.buttonPoint9_21.ImageList = imageListCrossPoint;
            this.buttonPoint9_21.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint9_21.Name = "buttonPoint9_21";
            this.buttonPoint9_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_21.TabIndex = 0;
            this.buttonPoint9_21.TabStop = false;
            this.buttonPoint9_21.Tag = "crossPoint9_21";
            this.buttonPoint9_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_21
            // 
            this.buttonPoint11_21.BackColor = Color.Transparent;
            this.buttonPoint11_21.ImageIndex = 0;
            this.buttonPoint11_21.ImageList = imageListCrossPoint;
            this.buttonPoint11_21.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint11_21.Name = "buttonPoint11_21";
            this.buttonPoint11_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_21.TabIndex = 0;
            this.buttonPoint11_21.TabStop = false;
            this.buttonPoint11_21.Tag = "crossPoint11_21";
            this.buttonPoint11_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_21
            // 
            this.buttonPoint12_21.BackColor = Color.Transparent;
            this.buttonPoint12_21.ImageIndex = 0;
            this.buttonPoint12_21.ImageList = imageListCrossPoint;
            this.buttonPoint12_21.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint12_21.Name = "buttonPoint12_21";
            this.buttonPoint12_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_21.TabIndex = 0;
            this.buttonPoint12_21.TabStop = false;
            this.buttonPoint12_21.Tag = "crossPoint12_21";
            this.buttonPoint12_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_22
            // 
            this.buttonPoint10_22.BackColor = Color.Transparent;
            this.buttonPoint10_22.ImageIndex = 0;
            this.buttonPoint10_22.ImageList = imageListCrossPoint;
            this.buttonPoint10_22.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint10_22.Name = "buttonPoint10_22";
            this.buttonPoint10_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_22.TabIndex = 0;
            this.buttonPoint10_22.TabStop = false;
            this.buttonPoint10_22.Tag = "crossPoint10_22";
            this.buttonPoint10_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_22
            // 
            this.buttonPoint9_22.BackColor = Color.Transparent;
            this.buttonPoint9_22.ImageIndex = 0;
            this.buttonPoint9_22.ImageList = imageListCrossPoint;
            this.buttonPoint9_22.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint9_22.Name = "buttonPoint9_22";
            this.buttonPoint9_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_22.TabIndex = 0;
            this.buttonPoint9_22.TabStop = false;
            this.buttonPoint9_22.Tag = "crossPoint9_22";
            this.buttonPoint9_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_22
            // 
            this.buttonPoint11_22.BackColor = Color.Transparent;
            this.buttonPoint11_22.ImageIndex = 0;
            this.buttonPoint11_22.ImageList = imageListCrossPoint;
            this.buttonPoint11_22.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint11_22.Name = "buttonPoint11_22";
            this.buttonPoint11_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_22.TabIndex = 0;
            this.buttonPoint11_22.TabStop = false;
            this.buttonPoint11_22.Tag = "crossPoint11_22";
            this.buttonPoint11_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_22
            // 
            this.buttonPoint12_22.BackColor = Color.Transparent;
            this.buttonPoint12_22.ImageIndex = 0;
            this.buttonPoint12_22.ImageList = imageListCrossPoint;
            this.buttonPoint12_22.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint12_22.Name = "buttonPoint12_22";
            this.buttonPoint12_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_22.TabIndex = 0;
            this.buttonPoint12_22.TabStop = false;
            this.buttonPoint12_22.Tag = "crossPoint12_22";
            this.buttonPoint12_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_23
            // 
            this.buttonPoint9_23.BackColor = Color.Transparent;
            this.buttonPoint9_23.ImageIndex = 0;
            this.buttonPoint9_23.ImageList = imageListCrossPoint;
            this.buttonPoint9_23.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint9_23.Name = "buttonPoint9_23";
            this.buttonPoint9_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_23.TabIndex = 0;
            this.buttonPoint9_23.TabStop = false;
            this.buttonPoint9_23.Tag = "crossPoint9_23";
            this.buttonPoint9_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_23
            // 
            this.buttonPoint11_23.BackColor = Color.Transparent;
            this.buttonPoint11_23.ImageIndex = 0;
            this.buttonPoint11_23.ImageList = imageListCrossPoint;
            this.buttonPoint11_23.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint11_23.Name = "buttonPoint11_23";
            this.buttonPoint11_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_23.TabIndex = 0;
            this.buttonPoint11_23.TabStop = false;
            this.buttonPoint11_23.Tag = "crossPoint11_23";
            this.buttonPoint11_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_23
            // 
            this.buttonPoint12_23.BackColor = Color.Transparent;
            this.buttonPoint12_23.ImageIndex = 0;
            this.buttonPoint12_23.ImageList = imageListCrossPoint;
            this.buttonPoint12_23.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint12_23.Name = "buttonPoint12_23";
            this.buttonPoint12_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_23.TabIndex = 0;
            this.buttonPoint12_23.TabStop = false;
            this.buttonPoint12_23.Tag = "crossPoint12_23";
            this.buttonPoint12_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_23
            // 
            this.buttonPoint10_23.BackColor = Color.Transparent;
            this.buttonPoint10_23.ImageIndex = 0;
            this.buttonPoint10_23.ImageList = imageListCrossPoint;
            this.buttonPoint10_23.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint10_23.Name = "buttonPoint10_23";
            this.buttonPoint10_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_23.TabIndex = 0;
            this.buttonPoint10_23.TabStop = false;
            this.buttonPoint10_23.Tag = "crossPoint10_23";
            this.buttonPoint10_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_24
            // 
            this.buttonPoint11_24.BackColor = Color.Transparent;
            this.buttonPoint11_24.ImageIndex = 0;
            this.buttonPoint11_24.ImageList = imageListCrossPoint;
            this.buttonPoint11_24.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint11_24.Name = "buttonPoint11_24";
            this.buttonPoint11_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint11_24.TabIndex = 0;
            this.buttonPoint11_24.TabStop = false;
            this.buttonPoint11_24.Tag = "crossPoint11_24";
            this.buttonPoint11_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_24
            // 
            this.buttonPoint10_24.BackColor = Color.Transparent;
            this.buttonPoint10_24.ImageIndex = 0;
            this.buttonPoint10_24.ImageList = imageListCrossPoint;
            this.buttonPoint10_24.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint10_24.Name = "buttonPoint10_24";
            this.buttonPoint10_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint10_24.TabIndex = 0;
            this.buttonPoint10_24.TabStop = false;
            this.buttonPoint10_24.Tag = "crossPoint10_24";
            this.buttonPoint10_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_24
            // 
            this.buttonPoint9_24.BackColor = Color.Transparent;
            this.buttonPoint9_24.ImageIndex = 0;
            this.buttonPoint9_24.ImageList = imageListCrossPoint;
            this.buttonPoint9_24.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint9_24.Name = "buttonPoint9_24";
            this.buttonPoint9_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint9_24.TabIndex = 0;
            this.buttonPoint9_24.TabStop = false;
            this.buttonPoint9_24.Tag = "crossPoint9_24";
            this.buttonPoint9_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_24
            // 
            this.buttonPoint12_24.BackColor = Color.Transparent;
            this.buttonPoint12_24.ImageIndex = 0;
            this.buttonPoint12_24.ImageList = imageListCrossPoint;
            this.buttonPoint12_24.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint12_24.Name = "buttonPoint12_24";
            this.buttonPoint12_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint12_24.TabIndex = 0;
            this.buttonPoint12_24.TabStop = false;
            this.buttonPoint12_24.Tag = "crossPoint12_24";
            this.buttonPoint12_24.UseVisualStyleBackColor = false;
            // 
            // panelPoint13_1_16_4
            // 
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint14_1);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint13_1);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint15_1);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint16_1);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint14_2);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint13_2);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint15_2);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint16_2);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint13_3);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint15_3);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint16_3);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint14_3);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint15_4);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint14_4);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint13_4);
            panelPoint13_1_16_4.Controls.Add(this.buttonPoint16_4);
            panelPoint13_1_16_4.Location = new System.Drawing.Point(100, 352);
            panelPoint13_1_16_4.Name = "panelPoint13_1_16_4";
            panelPoint13_1_16_4.Size = new System.Drawing.Size(137, 80);
            panelPoint13_1_16_4.TabIndex = 0;
            // 
            // buttonPoint14_1
            // 
            this.buttonPoint14_1.BackColor = Color.Transparent;
            this.buttonPoint14_1.ImageIndex = 0;
            this.buttonPoint14_1.ImageList = imageListCrossPoint;
            this.buttonPoint14_1.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint14_1.Name = "buttonPoint14_1";
            this.buttonPoint14_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_1.TabIndex = 0;
            this.buttonPoint14_1.TabStop = false;
            this.buttonPoint14_1.Tag = "crossPoint14_1";
            this.buttonPoint14_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_1
            // 
            this.buttonPoint13_1.BackColor = Color.Transparent;
            this.buttonPoint13_1.ImageIndex = 0;
            this.buttonPoint13_1.ImageList = imageListCrossPoint;
            this.buttonPoint13_1.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint13_1.Name = "buttonPoint13_1";
            this.buttonPoint13_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_1.TabIndex = 0;
            this.buttonPoint13_1.TabStop = false;
            this.buttonPoint13_1.Tag = "crossPoint13_1";
            this.buttonPoint13_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_1
            // 
            this.buttonPoint15_1.BackColor = Color.Transparent;
            this.buttonPoint15_1.ImageIndex = 0;
            this.buttonPoint15_1.ImageList = imageListCrossPoint;
            this.buttonPoint15_1.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint15_1.Name = "buttonPoint15_1";
            this.buttonPoint15_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_1.TabIndex = 0;
            this.buttonPoint15_1.TabStop = false;
            this.buttonPoint15_1.Tag = "crossPoint15_1";
            this.buttonPoint15_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_1
            // 
            this.buttonPoint16_1.BackColor = Color.Transparent;
            this.buttonPoint16_1.ImageIndex = 0;
            this.buttonPoint16_1.ImageList = imageListCrossPoint;
            this.buttonPoint16_1.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint16_1.Name = "buttonPoint16_1";
            this.buttonPoint16_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_1.TabIndex = 0;
            this.buttonPoint16_1.TabStop = false;
            this.buttonPoint16_1.Tag = "crossPoint16_1";
            this.buttonPoint16_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_2
            // 
            this.buttonPoint14_2.BackColor = Color.Transparent;
            this.buttonPoint14_2.ImageIndex = 0;
            this.buttonPoint14_2.ImageList = imageListCrossPoint;
            this.buttonPoint14_2.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint14_2.Name = "buttonPoint14_2";
            this.buttonPoint14_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_2.TabIndex = 0;
            this.buttonPoint14_2.TabStop = false;
            this.buttonPoint14_2.Tag = "crossPoint14_2";
            this.buttonPoint14_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_2
            // 
            this.buttonPoint13_2.BackColor = Color.Transparent;
            this.buttonPoint13_2.ImageIndex = 0;
            this.buttonPoint13_2.ImageList = imageListCrossPoint;
            this.buttonPoint13_2.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint13_2.Name = "buttonPoint13_2";
            this.buttonPoint13_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_2.TabIndex = 0;
            this.buttonPoint13_2.TabStop = false;
            this.buttonPoint13_2.Tag = "crossPoint13_2";
            this.buttonPoint13_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_2
            // 
            this.buttonPoint15_2.BackColor = Color.Transparent;
            this.buttonPoint15_2.ImageIndex = 0;
            this.buttonPoint15_2.ImageList = imageListCrossPoint;
            this.buttonPoint15_2.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint15_2.Name = "buttonPoint15_2";
            this.buttonPoint15_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_2.TabIndex = 0;
            this.buttonPoint15_2.TabStop = false;
            this.buttonPoint15_2.Tag = "crossPoint15_2";
            this.buttonPoint15_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_2
            // 
            this.buttonPoint16_2.BackColor = Color.Transparent;
            this.buttonPoint16_2.ImageIndex = 0;
            this.buttonPoint16_2.ImageList = imageListCrossPoint;
            this.buttonPoint16_2.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint16_2.Name = "buttonPoint16_2";
            this.buttonPoint16_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_2.TabIndex = 0;
            this.buttonPoint16_2.TabStop = false;
            this.buttonPoint16_2.Tag = "crossPoint16_2";
            this.buttonPoint16_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_3
            // 
            this.buttonPoint13_3.BackColor = Color.Transparent;
            this.buttonPoint13_3.ImageIndex = 0;
            this.buttonPoint13_3.ImageList = imageListCrossPoint;
            this.buttonPoint13_3.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint13_3.Name = "buttonPoint13_3";
            this.buttonPoint13_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_3.TabIndex = 0;
            this.buttonPoint13_3.TabStop = false;
        }
    }
}
