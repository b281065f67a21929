using Northwoods.Go;

namespace Norvivex.Creator.Forms
{
    partial class MatrixMixerForm
    {
        private void InitializeComponentPart4()
        {
            buttonPoint7_15.Location = new System.Drawing.Point(70, 42);
            buttonPoint7_15.Name = "buttonPoint7_15";
            buttonPoint7_15.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_15.TabIndex = 0;
            buttonPoint7_15.TabStop = false;
            buttonPoint7_15.Tag = "crossPoint7_15";
            buttonPoint7_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_15
            // 
            buttonPoint8_15.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_15.ImageIndex = 0;
            buttonPoint8_15.ImageList = this.imageListCrossPoint;
            buttonPoint8_15.Location = new System.Drawing.Point(70, 62);
            buttonPoint8_15.Name = "buttonPoint8_15";
            buttonPoint8_15.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_15.TabIndex = 0;
            buttonPoint8_15.TabStop = false;
            buttonPoint8_15.Tag = "crossPoint8_15";
            buttonPoint8_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_15
            // 
            buttonPoint6_15.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_15.ImageIndex = 0;
            buttonPoint6_15.ImageList = this.imageListCrossPoint;
            buttonPoint6_15.Location = new System.Drawing.Point(70, 22);
            buttonPoint6_15.Name = "buttonPoint6_15";
            buttonPoint6_15.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_15.TabIndex = 0;
            buttonPoint6_15.TabStop = false;
            buttonPoint6_15.Tag = "crossPoint6_15";
            buttonPoint6_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_16
            // 
            buttonPoint7_16.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_16.ImageIndex = 0;
            buttonPoint7_16.ImageList = this.imageListCrossPoint;
            buttonPoint7_16.Location = new System.Drawing.Point(104, 42);
            buttonPoint7_16.Name = "buttonPoint7_16";
            buttonPoint7_16.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_16.TabIndex = 0;
            buttonPoint7_16.TabStop = false;
            buttonPoint7_16.Tag = "crossPoint7_16";
            buttonPoint7_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_16
            // 
            buttonPoint6_16.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_16.ImageIndex = 0;
            buttonPoint6_16.ImageList = this.imageListCrossPoint;
            buttonPoint6_16.Location = new System.Drawing.Point(104, 22);
            buttonPoint6_16.Name = "buttonPoint6_16";
            buttonPoint6_16.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_16.TabIndex = 0;
            buttonPoint6_16.TabStop = false;
            buttonPoint6_16.Tag = "crossPoint6_16";
            buttonPoint6_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_16
            // 
            buttonPoint5_16.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_16.ImageIndex = 0;
            buttonPoint5_16.ImageList = this.imageListCrossPoint;
            buttonPoint5_16.Location = new System.Drawing.Point(104, 2);
            buttonPoint5_16.Name = "buttonPoint5_16";
            buttonPoint5_16.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_16.TabIndex = 0;
            buttonPoint5_16.TabStop = false;
            buttonPoint5_16.Tag = "crossPoint5_16";
            buttonPoint5_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_16
            // 
            buttonPoint8_16.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_16.ImageIndex = 0;
            buttonPoint8_16.ImageList = this.imageListCrossPoint;
            buttonPoint8_16.Location = new System.Drawing.Point(104, 62);
            buttonPoint8_16.Name = "buttonPoint8_16";
            buttonPoint8_16.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_16.TabIndex = 0;
            buttonPoint8_16.TabStop = false;
            buttonPoint8_16.Tag = "crossPoint8_16";
            buttonPoint8_16.UseVisualStyleBackColor = false;
            // 
            // panelPoint5_9_8_12
            // 
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_9);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_9);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_9);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_9);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_10);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_10);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_10);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_10);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_11);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_11);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_11);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_11);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_12);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_12);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_12);
            panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_12);
            panelPoint5_9_8_12.Location = new System.Drawing.Point(336, 138);
            panelPoint5_9_8_12.Name = "panelPoint5_9_8_12";
            panelPoint5_9_8_12.Size = new System.Drawing.Size(137, 80);
            panelPoint5_9_8_12.TabIndex = 0;
            // 
            // buttonPoint6_9
            // 
            buttonPoint6_9.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_9.ImageIndex = 0;
            buttonPoint6_9.ImageList = this.imageListCrossPoint;
            buttonPoint6_9.Location = new System.Drawing.Point(2, 22);
            buttonPoint6_9.Name = "buttonPoint6_9";
            buttonPoint6_9.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_9.TabIndex = 0;
            buttonPoint6_9.TabStop = false;
            buttonPoint6_9.Tag = "crossPoint6_9";
            buttonPoint6_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_9
            // 
            buttonPoint5_9.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_9.ImageIndex = 0;
            buttonPoint5_9.ImageList = this.imageListCrossPoint;
            buttonPoint5_9.Location = new System.Drawing.Point(2, 2);
            buttonPoint5_9.Name = "buttonPoint5_9";
            buttonPoint5_9.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_9.TabIndex = 0;
            buttonPoint5_9.TabStop = false;
            buttonPoint5_9.Tag = "crossPoint5_9";
            buttonPoint5_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_9
            // 
            buttonPoint7_9.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_9.ImageIndex = 0;
            buttonPoint7_9.ImageList = this.imageListCrossPoint;
            buttonPoint7_9.Location = new System.Drawing.Point(2, 42);
            buttonPoint7_9.Name = "buttonPoint7_9";
            buttonPoint7_9.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_9.TabIndex = 0;
            buttonPoint7_9.TabStop = false;
            buttonPoint7_9.Tag = "crossPoint7_9";
            buttonPoint7_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_9
            // 
            buttonPoint8_9.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_9.ImageIndex = 0;
            buttonPoint8_9.ImageList = this.imageListCrossPoint;
            buttonPoint8_9.Location = new System.Drawing.Point(2, 62);
            buttonPoint8_9.Name = "buttonPoint8_9";
            buttonPoint8_9.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_9.TabIndex = 0;
            buttonPoint8_9.TabStop = false;
            buttonPoint8_9.Tag = "crossPoint8_9";
            buttonPoint8_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_10
            // 
            buttonPoint6_10.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_10.ImageIndex = 0;
            buttonPoint6_10.ImageList = this.imageListCrossPoint;
            buttonPoint6_10.Location = new System.Drawing.Point(36, 22);
            buttonPoint6_10.Name = "buttonPoint6_10";
            buttonPoint6_10.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_10.TabIndex = 0;
            buttonPoint6_10.TabStop = false;
            buttonPoint6_10.Tag = "crossPoint6_10";
            buttonPoint6_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_10
            // 
            buttonPoint5_10.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_10.ImageIndex = 0;
            buttonPoint5_10.ImageList = this.imageListCrossPoint;
            buttonPoint5_10.Location = new System.Drawing.Point(36, 2);
            buttonPoint5_10.Name = "buttonPoint5_10";
            buttonPoint5_10.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_10.TabIndex = 0;
            buttonPoint5_10.TabStop = false;
            buttonPoint5_10.Tag = "crossPoint5_10";
            buttonPoint5_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_10
            // 
            buttonPoint7_10.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_10.ImageIndex = 0;
            buttonPoint7_10.ImageList = this.imageListCrossPoint;
            buttonPoint7_10.Location = new System.Drawing.Point(36, 42);
            buttonPoint7_10.Name = "buttonPoint7_10";
            buttonPoint7_10.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_10.TabIndex = 0;
            buttonPoint7_10.TabStop = false;
            buttonPoint7_10.Tag = "crossPoint7_10";
            buttonPoint7_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_10
            // 
            buttonPoint8_10.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_10.ImageIndex = 0;
            buttonPoint8_10.ImageList = this.imageListCrossPoint;
            buttonPoint8_10.Location = new System.Drawing.Point(36, 62);
            buttonPoint8_10.Name = "buttonPoint8_10";
            buttonPoint8_10.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_10.TabIndex = 0;
            buttonPoint8_10.TabStop = false;
            buttonPoint8_10.Tag = "crossPoint8_10";
            buttonPoint8_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_11
            // 
            buttonPoint5_11.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_11.ImageIndex = 0;
            buttonPoint5_11.ImageList = this.imageListCrossPoint;
            buttonPoint5_11.Location = new System.Drawing.Point(70, 2);
            buttonPoint5_11.Name = "buttonPoint5_11";
            buttonPoint5_11.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_11.TabIndex = 0;
            buttonPoint5_11.TabStop = false;
            buttonPoint5_11.Tag = "crossPoint5_11";
            buttonPoint5_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_11
            // 
            buttonPoint7_11.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_11.ImageIndex = 0;
            buttonPoint7_11.ImageList = this.imageListCrossPoint;
            buttonPoint7_11.Location = new System.Drawing.Point(70, 42);
            buttonPoint7_11.Name = "buttonPoint7_11";
            buttonPoint7_11.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_11.TabIndex = 0;
            buttonPoint7_11.TabStop = false;
            buttonPoint7_11.Tag = "crossPoint7_11";
            buttonPoint7_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_11
            // 
            buttonPoint8_11.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_11.ImageIndex = 0;
            buttonPoint8_11.ImageList = this.imageListCrossPoint;
            buttonPoint8_11.Location = new System.Drawing.Point(70, 62);
            buttonPoint8_11.Name = "buttonPoint8_11";
            buttonPoint8_11.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_11.TabIndex = 0;
            buttonPoint8_11.TabStop = false;
            buttonPoint8_11.Tag = "crossPoint8_11";
            buttonPoint8_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_11
            // 
            buttonPoint6_11.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_11.ImageIndex = 0;
            buttonPoint6_11.ImageList = this.imageListCrossPoint;
            buttonPoint6_11.Location = new System.Drawing.Point(70, 22);
            buttonPoint6_11.Name = "buttonPoint6_11";
            buttonPoint6_11.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_11.TabIndex = 0;
            buttonPoint6_11.TabStop = false;
            buttonPoint6_11.Tag = "crossPoint6_11";
            buttonPoint6_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_12
            // 
            buttonPoint7_12.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_12.ImageIndex = 0;
            buttonPoint7_12.ImageList = this.imageListCrossPoint;
            buttonPoint7_12.Location = new System.Drawing.Point(104, 42);
            buttonPoint7_12.Name = "buttonPoint7_12";
            buttonPoint7_12.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_12.TabIndex = 0;
            buttonPoint7_12.TabStop = false;
            buttonPoint7_12.Tag = "crossPoint7_12";
            buttonPoint7_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_12
            // 
            buttonPoint6_12.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_12.ImageIndex = 0;
            buttonPoint6_12.ImageList = this.imageListCrossPoint;
            buttonPoint6_12.Location = new System.Drawing.Point(104, 22);
            buttonPoint6_12.Name = "buttonPoint6_12";
            buttonPoint6_12.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_12.TabIndex = 0;
            buttonPoint6_12.TabStop = false;
            buttonPoint6_12.Tag = "crossPoint6_12";
            buttonPoint6_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_12
            // 
            buttonPoint5_12.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_12.ImageIndex = 0;
            buttonPoint5_12.ImageList = this.imageListCrossPoint;
            buttonPoint5_12.Location = new System.Drawing.Point(104, 2);
            buttonPoint5_12.Name = "buttonPoint5_12";
            buttonPoint5_12.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_12.TabIndex = 0;
            buttonPoint5_12.TabStop = false;
            buttonPoint5_12.Tag = "crossPoint5_12";
            buttonPoint5_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_12
            // 
            buttonPoint8_12.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_12.ImageIndex = 0;
            buttonPoint8_12.ImageList = this.imageListCrossPoint;
            buttonPoint8_12.Location = new System.Drawing.Point(104, 62);
            buttonPoint8_12.Name = "buttonPoint8_12";
            buttonPoint8_12.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_12.TabIndex = 0;
            buttonPoint8_12.TabStop = false;
            buttonPoint8_12.Tag = "crossPoint8_12";
            buttonPoint8_12.UseVisualStyleBackColor = false;
            // 
            // panelPoint5_17_8_20
            // 
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_17);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_17);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_17);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_17);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_18);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_18);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_18);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_18);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_19);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_19);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_19);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_19);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_20);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_20);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_20);
            panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_20);
            panelPoint5_17_8_20.Location = new System.Drawing.Point(624, 138);
            panelPoint5_17_8_20.Name = "panelPoint5_17_8_20";
            panelPoint5_17_8_20.Size = new System.Drawing.Size(137, 80);
            panelPoint5_17_8_20.TabIndex = 0;
            // 
            // buttonPoint6_17
            // 
            buttonPoint6_17.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_17.ImageIndex = 0;
            buttonPoint6_17.ImageList = this.imageListCrossPoint;
            buttonPoint6_17.Location = new System.Drawing.Point(2, 22);
            buttonPoint6_17.Name = "buttonPoint6_17";
            buttonPoint6_17.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_17.TabIndex = 0;
            buttonPoint6_17.TabStop = false;
            buttonPoint6_17.Tag = "crossPoint6_17";
            buttonPoint6_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_17
            // 
            buttonPoint5_17.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_17.ImageIndex = 0;
            buttonPoint5_17.ImageList = this.imageListCrossPoint;
            buttonPoint5_17.Location = new System.Drawing.Point(2, 2);
            buttonPoint5_17.Name = "buttonPoint5_17";
            buttonPoint5_17.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_17.TabIndex = 0;
            buttonPoint5_17.TabStop = false;
            buttonPoint5_17.Tag = "crossPoint5_17";
            buttonPoint5_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_17
            // 
            buttonPoint7_17.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_17.ImageIndex = 0;
            buttonPoint7_17.ImageList = this.imageListCrossPoint;
            buttonPoint7_17.Location = new System.Drawing.Point(2, 42);
            buttonPoint7_17.Name = "buttonPoint7_17";
            buttonPoint7_17.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_17.TabIndex = 0;
            buttonPoint7_17.TabStop = false;
            buttonPoint7_17.Tag = "crossPoint7_17";
            buttonPoint7_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_17
            // 
            buttonPoint8_17.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_17.ImageIndex = 0;
            buttonPoint8_17.ImageList = this.imageListCrossPoint;
            buttonPoint8_17.Location = new System.Drawing.Point(2, 62);
            buttonPoint8_17.Name = "buttonPoint8_17";
            buttonPoint8_17.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_17.TabIndex = 0;
            buttonPoint8_17.TabStop = false;
            buttonPoint8_17.Tag = "crossPoint8_17";
            buttonPoint8_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_18
            // 
            buttonPoint6_18.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_18.ImageIndex = 0;
            buttonPoint6_18.ImageList = this.imageListCrossPoint;
            buttonPoint6_18.Location = new System.Drawing.Point(36, 22);
            buttonPoint6_18.Name = "buttonPoint6_18";
            buttonPoint6_18.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_18.TabIndex = 0;
            buttonPoint6_18.TabStop = false;
            buttonPoint6_18.Tag = "crossPoint6_18";
            buttonPoint6_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_18
            // 
            buttonPoint5_18.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_18.ImageIndex = 0;
            buttonPoint5_18.ImageList = this.imageListCrossPoint;
            buttonPoint5_18.Location = new System.Drawing.Point(36, 2);
            buttonPoint5_18.Name = "buttonPoint5_18";
            buttonPoint5_18.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_18.TabIndex = 0;
            buttonPoint5_18.TabStop = false;
            buttonPoint5_18.Tag = "crossPoint5_18";
            buttonPoint5_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_18
            // 
            buttonPoint7_18.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_18.ImageIndex = 0;
            buttonPoint7_18.ImageList = this.imageListCrossPoint;
            buttonPoint7_18.Location = new System.Drawing.Point(36, 42);
            buttonPoint7_18.Name = "buttonPoint7_18";
            buttonPoint7_18.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_18.TabIndex = 0;
            buttonPoint7_18.TabStop = false;
            buttonPoint7_18.Tag = "crossPoint7_18";
            buttonPoint7_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_18
            // 
            buttonPoint8_18.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_18.ImageIndex = 0;
            buttonPoint8_18.ImageList = this.imageListCrossPoint;
            buttonPoint8_18.Location = new System.Drawing.Point(36, 62);
            buttonPoint8_18.Name = "buttonPoint8_18";
            buttonPoint8_18.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_18.TabIndex = 0;
            buttonPoint8_18.TabStop = false;
            buttonPoint8_18.Tag = "crossPoint8_18";
            buttonPoint8_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_19
            // 
            buttonPoint5_19.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_19.ImageIndex = 0;
            buttonPoint5_19.ImageList = this.imageListCrossPoint;
            buttonPoint5_19.Location = new System.Drawing.Point(70, 2);
            buttonPoint5_19.Name = "buttonPoint5_19";
            buttonPoint5_19.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_19.TabIndex = 0;
            buttonPoint5_19.TabStop = false;
            buttonPoint5_19.Tag = "crossPoint5_19";
            buttonPoint5_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_19
            // 
            buttonPoint7_19.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_19.ImageIndex = 0;
            buttonPoint7_19.ImageList = this.imageListCrossPoint;
            buttonPoint7_19.Location = new System.Drawing.Point(70, 42);
            buttonPoint7_19.Name = "buttonPoint7_19";
            buttonPoint7_19.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_19.TabIndex = 0;
            buttonPoint7_19.TabStop = false;
            buttonPoint7_19.Tag = "crossPoint7_19";
            buttonPoint7_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_19
            // 
            buttonPoint8_19.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_19.ImageIndex = 0;
            buttonPoint8_19.ImageList = this.imageListCrossPoint;
            buttonPoint8_19.Location = new System.Drawing.Point(70, 62);
            buttonPoint8_19.Name = "buttonPoint8_19";
            buttonPoint8_19.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_19.TabIndex = 0;
            buttonPoint8_19.TabStop = false;
            buttonPoint8_19.Tag = "crossPoint8_19";
            buttonPoint8_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_19
            // 
            buttonPoint6_19.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_19.ImageIndex = 0;
            buttonPoint6_19.ImageList = this.imageListCrossPoint;
            buttonPoint6_19.Location = new System.Drawing.Point(70, 22);
            buttonPoint6_19.Name = "buttonPoint6_19";
            buttonPoint6_19.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_19.TabIndex = 0;
            buttonPoint6_19.TabStop = false;
            buttonPoint6_19.Tag = "crossPoint6_19";
            buttonPoint6_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_20
            // 
            buttonPoint7_20.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_20.ImageIndex = 0;
            buttonPoint7_20.ImageList = this.imageListCrossPoint;
            buttonPoint7_20.Location = new System.Drawing.Point(104, 42);
            buttonPoint7_20.Name = "buttonPoint7_20";
            buttonPoint7_20.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_20.TabIndex = 0;
            buttonPoint7_20.TabStop = false;
            buttonPoint7_20.Tag = "crossPoint7_20";
            buttonPoint7_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_20
            // 
            buttonPoint6_20.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_20.ImageIndex = 0;
            buttonPoint6_20.ImageList = this.imageListCrossPoint;
            buttonPoint6_20.Location = new System.Drawing.Point(104, 22);
            buttonPoint6_20.Name = "buttonPoint6_20";
            buttonPoint6_20.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_20.TabIndex = 0;
            buttonPoint6_20.TabStop = false;
            buttonPoint6_20.Tag = "crossPoint6_20";
            buttonPoint6_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_20
            // 
            buttonPoint5_20.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_20.ImageIndex = 0;
            buttonPoint5_20.ImageList = this.imageListCrossPoint;
            buttonPoint5_20.Location = new System.Drawing.Point(104, 2);
            buttonPoint5_20.Name = "buttonPoint5_20";
            buttonPoint5_20.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_20.TabIndex = 0;
            buttonPoint5_20.TabStop = false;
            buttonPoint5_20.Tag = "crossPoint5_20";
            buttonPoint5_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_20
            // 
            buttonPoint8_20.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_20.ImageIndex = 0;
            buttonPoint8_20.ImageList = this.imageListCrossPoint;
            buttonPoint8_20.Location = new System.Drawing.Point(104, 62);
            buttonPoint8_20.Name = "buttonPoint8_20";
            buttonPoint8_20.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_20.TabIndex = 0;
            buttonPoint8_20.TabStop = false;
            buttonPoint8_20.Tag = "crossPoint8_20";
            buttonPoint8_20.UseVisualStyleBackColor = false;
            // 
            // panelPoint5_21_8_24
            // 
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_21);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_21);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_21);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_21);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_22);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_22);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_22);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_22);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_23);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_23);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_23);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_23);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_24);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_24);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_24);
            panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_24);
            panelPoint5_21_8_24.Location = new System.Drawing.Point(768, 138);
            panelPoint5_21_8_24.Name = "panelPoint5_21_8_24";
            panelPoint5_21_8_24.Size = new System.Drawing.Size(137, 80);
            panelPoint5_21_8_24.TabIndex = 0;
            // 
            // buttonPoint6_21
            // 
            buttonPoint6_21.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_21.ImageIndex = 0;
            buttonPoint6_21.ImageList = this.imageListCrossPoint;
            buttonPoint6_21.Location = new System.Drawing.Point(2, 22);
            buttonPoint6_21.Name = "buttonPoint6_21";
            buttonPoint6_21.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_21.TabIndex = 0;
            buttonPoint6_21.TabStop = false;
            buttonPoint6_21.Tag = "crossPoint6_21";
            buttonPoint6_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_21
            // 
            buttonPoint5_21.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_21.ImageIndex = 0;
            buttonPoint5_21.ImageList = this.imageListCrossPoint;
            buttonPoint5_21.Location = new System.Drawing.Point(2, 2);
            buttonPoint5_21.Name = "buttonPoint5_21";
            buttonPoint5_21.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_21.TabIndex = 0;
            buttonPoint5_21.TabStop = false;
            buttonPoint5_21.Tag = "crossPoint5_21";
            buttonPoint5_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_21
            // 
            buttonPoint7_21.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_21.ImageIndex = 0;
            buttonPoint7_21.ImageList = this.imageListCrossPoint;
            buttonPoint7_21.Location = new System.Drawing.Point(2, 42);
            buttonPoint7_21.Name = "buttonPoint7_21";
            buttonPoint7_21.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_21.TabIndex = 0;
            buttonPoint7_21.TabStop = false;
            buttonPoint7_21.Tag = "crossPoint7_21";
            buttonPoint7_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_21
            // 
            buttonPoint8_21.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_21.ImageIndex = 0;
            buttonPoint8_21.ImageList = this.imageListCrossPoint;
            buttonPoint8_21.Location = new System.Drawing.Point(2, 62);
            buttonPoint8_21.Name = "buttonPoint8_21";
            buttonPoint8_21.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_21.TabIndex = 0;
            buttonPoint8_21.TabStop = false;
            buttonPoint8_21.Tag = "crossPoint8_21";
            buttonPoint8_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_22
            // 
            buttonPoint6_22.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_22.ImageIndex = 0;
            buttonPoint6_22.ImageList = this.imageListCrossPoint;
            buttonPoint6_22.Location = new System.Drawing.Point(36, 22);
            buttonPoint6_22.Name = "buttonPoint6_22";
            buttonPoint6_22.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_22.TabIndex = 0;
            buttonPoint6_22.TabStop = false;
            buttonPoint6_22.Tag = "crossPoint6_22";
            buttonPoint6_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_22
            // 
            buttonPoint5_22.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_22.ImageIndex = 0;
            buttonPoint5_22.ImageList = this.imageListCrossPoint;
            buttonPoint5_22.Location = new System.Drawing.Point(36, 2);
            buttonPoint5_22.Name = "buttonPoint5_22";
            buttonPoint5_22.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_22.TabIndex = 0;
            buttonPoint5_22.TabStop = false;
            buttonPoint5_22.Tag = "crossPoint5_22";
            buttonPoint5_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_22
            // 
            buttonPoint7_22.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_22.ImageIndex = 0;
            buttonPoint7_22.ImageList = this.imageListCrossPoint;
            buttonPoint7_22.Location = new System.Drawing.Point(36, 42);
            buttonPoint7_22.Name = "buttonPoint7_22";
            buttonPoint7_22.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_22.TabIndex = 0;
            buttonPoint7_22.TabStop = false;
            buttonPoint7_22.Tag = "crossPoint7_22";
            buttonPoint7_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_22
            // 
            buttonPoint8_22.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_22.ImageIndex = 0;
            buttonPoint8_22.ImageList = this.imageListCrossPoint;
            buttonPoint8_22.Location = new System.Drawing.Point(36, 62);
            buttonPoint8_22.Name = "buttonPoint8_22";
            buttonPoint8_22.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_22.TabIndex = 0;
            buttonPoint8_22.TabStop = false;
            buttonPoint8_22.Tag = "crossPoint8_22";
            buttonPoint8_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_23
            // 
            buttonPoint5_23.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_23.ImageIndex = 0;
            buttonPoint5_23.ImageList = this.imageListCrossPoint;
            buttonPoint5_23.Location = new System.Drawing.Point(70, 2);
            buttonPoint5_23.Name = "buttonPoint5_23";
            buttonPoint5_23.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_23.TabIndex = 0;
            buttonPoint5_23.TabStop = false;
            buttonPoint5_23.Tag = "crossPoint5_23";
            buttonPoint5_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_23
            // 
            buttonPoint7_23.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_23.ImageIndex = 0;
            buttonPoint7_23.ImageList = this.imageListCrossPoint;
            buttonPoint7_23.Location = new System.Drawing.Point(70, 42);
            buttonPoint7_23.Name = "buttonPoint7_23";
            buttonPoint7_23.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_23.TabIndex = 0;
            buttonPoint7_23.TabStop = false;
            buttonPoint7_23.Tag = "crossPoint7_23";
            buttonPoint7_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_23
            // 
            buttonPoint8_23.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_23.ImageIndex = 0;
            buttonPoint8_23.ImageList = this.imageListCrossPoint;
            buttonPoint8_23.Location = new System.Drawing.Point(70, 62);
            buttonPoint8_23.Name = "buttonPoint8_23";
            buttonPoint8_23.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_23.TabIndex = 0;
            buttonPoint8_23.TabStop = false;
            buttonPoint8_23.Tag = "crossPoint8_23";
            buttonPoint8_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_23
            // 
            buttonPoint6_23.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_23.ImageIndex = 0;
            buttonPoint6_23.ImageList = this.imageListCrossPoint;
            buttonPoint6_23.Location = new System.Drawing.Point(70, 22);
            buttonPoint6_23.Name = "buttonPoint6_23";
            buttonPoint6_23.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_23.TabIndex = 0;
            buttonPoint6_23.TabStop = false;
            buttonPoint6_23.Tag = "crossPoint6_23";
            buttonPoint6_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint7_24
            // 
            buttonPoint7_24.BackColor = System.Drawing.Color.Transparent;
            buttonPoint7_24.ImageIndex = 0;
            buttonPoint7_24.ImageList = this.imageListCrossPoint;
            buttonPoint7_24.Location = new System.Drawing.Point(104, 42);
            buttonPoint7_24.Name = "buttonPoint7_24";
            buttonPoint7_24.Size = new System.Drawing.Size(32, 18);
            buttonPoint7_24.TabIndex = 0;
            buttonPoint7_24.TabStop = false;
            buttonPoint7_24.Tag = "crossPoint7_24";
            buttonPoint7_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint6_24
            // 
            buttonPoint6_24.BackColor = System.Drawing.Color.Transparent;
            buttonPoint6_24.ImageIndex = 0;
            buttonPoint6_24.ImageList = this.imageListCrossPoint;
            buttonPoint6_24.Location = new System.Drawing.Point(104, 22);
            buttonPoint6_24.Name = "buttonPoint6_24";
            buttonPoint6_24.Size = new System.Drawing.Size(32, 18);
            buttonPoint6_24.TabIndex = 0;
            buttonPoint6_24.TabStop = false;
            buttonPoint6_24.Tag = "crossPoint6_24";
            buttonPoint6_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint5_24
            // 
            buttonPoint5_24.BackColor = System.Drawing.Color.Transparent;
            buttonPoint5_24.ImageIndex = 0;
            buttonPoint5_24.ImageList = this.imageListCrossPoint;
            buttonPoint5_24.Location = new System.Drawing.Point(104, 2);
            buttonPoint5_24.Name = "buttonPoint5_24";
            buttonPoint5_24.Size = new System.Drawing.Size(32, 18);
            buttonPoint5_24.TabIndex = 0;
            buttonPoint5_24.TabStop = false;
            buttonPoint5_24.Tag = "crossPoint5_24";
            buttonPoint5_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint8_24
            // 
            buttonPoint8_24.BackColor = System.Drawing.Color.Transparent;
            buttonPoint8_24.ImageIndex = 0;
            buttonPoint8_24.ImageList = this.imageListCrossPoint;
            buttonPoint8_24.Location = new System.Drawing.Point(104, 62);
            buttonPoint8_24.Name = "buttonPoint8_24";
            buttonPoint8_24.Size = new System.Drawing.Size(32, 18);
            buttonPoint8_24.TabIndex = 0;
            buttonPoint8_24.TabStop = false;
            buttonPoint8_24.Tag = "crossPoint8_24";
            buttonPoint8_24.UseVisualStyleBackColor = false;
            // 
            // panelPoint9_1_12_4
            // 
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_1);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_1);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_1);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_1);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_2);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_2);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_2);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_2);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_3);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_3);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_3);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_3);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_4);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_4);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_4);
            panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_4);
            panelPoint9_1_12_4.Location = new System.Drawing.Point(48, 224);
            panelPoint9_1_12_4.Name = "panelPoint9_1_12_4";
            panelPoint9_1_12_4.Size = new System.Drawing.Size(137, 80);
            panelPoint9_1_12_4.TabIndex = 0;
            // 
            // buttonPoint10_1
            // 
            buttonPoint10_1.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_1.ImageIndex = 0;
            buttonPoint10_1.ImageList = this.imageListCrossPoint;
            buttonPoint10_1.Location = new System.Drawing.Point(2, 22);
            buttonPoint10_1.Name = "buttonPoint10_1";
            buttonPoint10_1.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_1.TabIndex = 0;
            buttonPoint10_1.TabStop = false;
            buttonPoint10_1.Tag = "crossPoint10_1";
            buttonPoint10_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_1
            // 
            buttonPoint9_1.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_1.ImageIndex = 0;
            buttonPoint9_1.ImageList = this.imageListCrossPoint;
            buttonPoint9_1.Location = new System.Drawing.Point(2, 2);
            buttonPoint9_1.Name = "buttonPoint9_1";
            buttonPoint9_1.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_1.TabIndex = 0;
            buttonPoint9_1.TabStop = false;
            buttonPoint9_1.Tag = "crossPoint9_1";
            buttonPoint9_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_1
            // 
            buttonPoint11_1.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_1.ImageIndex = 0;
            buttonPoint11_1.ImageList = this.imageListCrossPoint;
            buttonPoint11_1.Location = new System.Drawing.Point(2, 42);
            buttonPoint11_1.Name = "buttonPoint11_1";
            buttonPoint11_1.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_1.TabIndex = 0;
            buttonPoint11_1.TabStop = false;
            buttonPoint11_1.Tag = "crossPoint11_1";
            buttonPoint11_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_1
            // 
            buttonPoint12_1.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_1.ImageIndex = 0;
            buttonPoint12_1.ImageList = this.imageListCrossPoint;
            buttonPoint12_1.Location = new System.Drawing.Point(2, 62);
            buttonPoint12_1.Name = "buttonPoint12_1";
            buttonPoint12_1.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_1.TabIndex = 0;
            buttonPoint12_1.TabStop = false;
            buttonPoint12_1.Tag = "crossPoint12_1";
            buttonPoint12_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_2
            // 
            buttonPoint10_2.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_2.ImageIndex = 0;
            buttonPoint10_2.ImageList = this.imageListCrossPoint;
            buttonPoint10_2.Location = new System.Drawing.Point(36, 22);
            buttonPoint10_2.Name = "buttonPoint10_2";
            buttonPoint10_2.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_2.TabIndex = 0;
            buttonPoint10_2.TabStop = false;
            buttonPoint10_2.Tag = "crossPoint10_2";
            buttonPoint10_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_2
            // 
            buttonPoint9_2.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_2.ImageIndex = 0;
            buttonPoint9_2.ImageList = this.imageListCrossPoint;
            buttonPoint9_2.Location = new System.Drawing.Point(36, 2);
            buttonPoint9_2.Name = "buttonPoint9_2";
            buttonPoint9_2.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_2.TabIndex = 0;
            buttonPoint9_2.TabStop = false;
            buttonPoint9_2.Tag = "crossPoint9_2";
            buttonPoint9_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_2
            // 
            buttonPoint11_2.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_2.ImageIndex = 0;
            buttonPoint11_2.ImageList = this.imageListCrossPoint;
            buttonPoint11_2.Location = new System.Drawing.Point(36, 42);
            buttonPoint11_2.Name = "buttonPoint11_2";
            buttonPoint11_2.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_2.TabIndex = 0;
            buttonPoint11_2.TabStop = false;
            buttonPoint11_2.Tag = "crossPoint11_2";
            buttonPoint11_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_2
            // 
            buttonPoint12_2.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_2.ImageIndex = 0;
            buttonPoint12_2.ImageList = this.imageListCrossPoint;
            buttonPoint12_2.Location = new System.Drawing.Point(36, 62);
            buttonPoint12_2.Name = "buttonPoint12_2";
            buttonPoint12_2.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_2.TabIndex = 0;
            buttonPoint12_2.TabStop = false;
            buttonPoint12_2.Tag = "crossPoint12_2";
            buttonPoint12_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_3
            // 
            buttonPoint9_3.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_3.ImageIndex = 0;
            buttonPoint9_3.ImageList = this.imageListCrossPoint;
            buttonPoint9_3.Location = new System.Drawing.Point(70, 2);
            buttonPoint9_3.Name = "buttonPoint9_3";
            buttonPoint9_3.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_3.TabIndex = 0;
            buttonPoint9_3.TabStop = false;
            buttonPoint9_3.Tag = "crossPoint9_3";
            buttonPoint9_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_3
            // 
            buttonPoint11_3.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_3.ImageIndex = 0;
            buttonPoint11_3.ImageList = this.imageListCrossPoint;
            buttonPoint11_3.Location = new System.Drawing.Point(70, 42);
            buttonPoint11_3.Name = "buttonPoint11_3";
            buttonPoint11_3.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_3.TabIndex = 0;
            buttonPoint11_3.TabStop = false;
            buttonPoint11_3.Tag = "crossPoint11_3";
            buttonPoint11_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_3
            // 
            buttonPoint12_3.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_3.ImageIndex = 0;
            buttonPoint12_3.ImageList = this.imageListCrossPoint;
            buttonPoint12_3.Location = new System.Drawing.Point(70, 62);
            buttonPoint12_3.Name = "buttonPoint12_3";
            buttonPoint12_3.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_3.TabIndex = 0;
            buttonPoint12_3.TabStop = false;
            buttonPoint12_3.Tag = "crossPoint12_3";
            buttonPoint12_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_3
            // 
            buttonPoint10_3.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_3.ImageIndex = 0;
            buttonPoint10_3.ImageList = this.imageListCrossPoint;
            buttonPoint10_3.Location = new System.Drawing.Point(70, 22);
            buttonPoint10_3.Name = "buttonPoint10_3";
            buttonPoint10_3.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_3.TabIndex = 0;
            buttonPoint10_3.TabStop = false;
            buttonPoint10_3.Tag = "crossPoint10_3";
            buttonPoint10_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_4
            // 
            buttonPoint11_4.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_4.ImageIndex = 0;
            buttonPoint11_4.ImageList = this.imageListCrossPoint;
            buttonPoint11_4.Location = new System.Drawing.Point(104, 42);
            buttonPoint11_4.Name = "buttonPoint11_4";
            buttonPoint11_4.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_4.TabIndex = 0;
            buttonPoint11_4.TabStop = false;
            buttonPoint11_4.Tag = "crossPoint11_4";
            buttonPoint11_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_4
            // 
            buttonPoint10_4.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_4.ImageIndex = 0;
            buttonPoint10_4.ImageList = this.imageListCrossPoint;
            buttonPoint10_4.Location = new System.Drawing.Point(104, 22);
            buttonPoint10_4.Name = "buttonPoint10_4";
            buttonPoint10_4.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_4.TabIndex = 0;
            buttonPoint10_4.TabStop = false;
            buttonPoint10_4.Tag = "crossPoint10_4";
            buttonPoint10_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_4
            // 
            buttonPoint9_4.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_4.ImageIndex = 0;
            buttonPoint9_4.ImageList = this.imageListCrossPoint;
            buttonPoint9_4.Location = new System.Drawing.Point(104, 2);
            buttonPoint9_4.Name = "buttonPoint9_4";
            buttonPoint9_4.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_4.TabIndex = 0;
            buttonPoint9_4.TabStop = false;
            buttonPoint9_4.Tag = "crossPoint9_4";
            buttonPoint9_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_4
            // 
            buttonPoint12_4.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_4.ImageIndex = 0;
            buttonPoint12_4.ImageList = this.imageListCrossPoint;
            buttonPoint12_4.Location = new System.Drawing.Point(104, 62);
            buttonPoint12_4.Name = "buttonPoint12_4";
            buttonPoint12_4.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_4.TabIndex = 0;
            buttonPoint12_4.TabStop = false;
            buttonPoint12_4.Tag = "crossPoint12_4";
            buttonPoint12_4.UseVisualStyleBackColor = false;
            // 
            // panelPoint9_5_12_8
            // 
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_5);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_5);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_5);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_5);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_6);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_6);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_6);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_6);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_7);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_7);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_7);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_7);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_8);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_8);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_8);
            panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_8);
            panelPoint9_5_12_8.Location = new System.Drawing.Point(192, 224);
            panelPoint9_5_12_8.Name = "panelPoint9_5_12_8";
            panelPoint9_5_12_8.Size = new System.Drawing.Size(137, 80);
            panelPoint9_5_12_8.TabIndex = 0;
            // 
            // buttonPoint10_5
            // 
            buttonPoint10_5.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_5.ImageIndex = 0;
            buttonPoint10_5.ImageList = this.imageListCrossPoint;
            buttonPoint10_5.Location = new System.Drawing.Point(2, 22);
            buttonPoint10_5.Name = "buttonPoint10_5";
            buttonPoint10_5.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_5.TabIndex = 0;
            buttonPoint10_5.TabStop = false;
            buttonPoint10_5.Tag = "crossPoint10_5";
            buttonPoint10_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_5
            // 
            buttonPoint9_5.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_5.ImageIndex = 0;
            buttonPoint9_5.ImageList = this.imageListCrossPoint;
            buttonPoint9_5.Location = new System.Drawing.Point(2, 2);
            buttonPoint9_5.Name = "buttonPoint9_5";
            buttonPoint9_5.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_5.TabIndex = 0;
            buttonPoint9_5.TabStop = false;
            buttonPoint9_5.Tag = "crossPoint9_5";
            buttonPoint9_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_5
            // 
            buttonPoint11_5.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_5.ImageIndex = 0;
            buttonPoint11_5.ImageList = this.imageListCrossPoint;
            buttonPoint11_5.Location = new System.Drawing.Point(2, 42);
            buttonPoint11_5.Name = "buttonPoint11_5";
            buttonPoint11_5.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_5.TabIndex = 0;
            buttonPoint11_5.TabStop = false;
            buttonPoint11_5.Tag = "crossPoint11_5";
            buttonPoint11_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_5
            // 
            buttonPoint12_5.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_5.ImageIndex = 0;
            buttonPoint12_5.ImageList = this.imageListCrossPoint;
            buttonPoint12_5.Location = new System.Drawing.Point(2, 62);
            buttonPoint12_5.Name = "buttonPoint12_5";
            buttonPoint12_5.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_5.TabIndex = 0;
            buttonPoint12_5.TabStop = false;
            buttonPoint12_5.Tag = "crossPoint12_5";
            buttonPoint12_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_6
            // 
            buttonPoint10_6.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_6.ImageIndex = 0;
            buttonPoint10_6.ImageList = this.imageListCrossPoint;
            buttonPoint10_6.Location = new System.Drawing.Point(36, 22);
            buttonPoint10_6.Name = "buttonPoint10_6";
            buttonPoint10_6.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_6.TabIndex = 0;
            buttonPoint10_6.TabStop = false;
            buttonPoint10_6.Tag = "crossPoint10_6";
            buttonPoint10_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_6
            // 
            buttonPoint9_6.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_6.ImageIndex = 0;
            buttonPoint9_6.ImageList = this.imageListCrossPoint;
            buttonPoint9_6.Location = new System.Drawing.Point(36, 2);
            buttonPoint9_6.Name = "buttonPoint9_6";
            buttonPoint9_6.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_6.TabIndex = 0;
            buttonPoint9_6.TabStop = false;
            buttonPoint9_6.Tag = "crossPoint9_6";
            buttonPoint9_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_6
            // 
            buttonPoint11_6.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_6.ImageIndex = 0;
            buttonPoint11_6.ImageList = this.imageListCrossPoint;
            buttonPoint11_6.Location = new System.Drawing.Point(36, 42);
            buttonPoint11_6.Name = "buttonPoint11_6";
            buttonPoint11_6.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_6.TabIndex = 0;
            buttonPoint11_6.TabStop = false;
            buttonPoint11_6.Tag = "crossPoint11_6";
            buttonPoint11_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_6
            // 
            buttonPoint12_6.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_6.ImageIndex = 0;
            buttonPoint12_6.ImageList = this.imageListCrossPoint;
            buttonPoint12_6.Location = new System.Drawing.Point(36, 62);
            buttonPoint12_6.Name = "buttonPoint12_6";
            buttonPoint12_6.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_6.TabIndex = 0;
            buttonPoint12_6.TabStop = false;
            buttonPoint12_6.Tag = "crossPoint12_6";
            buttonPoint12_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_7
            // 
            buttonPoint9_7.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_7.ImageIndex = 0;
            buttonPoint9_7.ImageList = this.imageListCrossPoint;
            buttonPoint9_7.Location = new System.Drawing.Point(70, 2);
            buttonPoint9_7.Name = "buttonPoint9_7";
            buttonPoint9_7.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_7.TabIndex = 0;
            buttonPoint9_7.TabStop = false;
            buttonPoint9_7.Tag = "crossPoint9_7";
            buttonPoint9_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_7
            // 
            buttonPoint11_7.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_7.ImageIndex = 0;
            buttonPoint11_7.ImageList = this.imageListCrossPoint;
            buttonPoint11_7.Location = new System.Drawing.Point(70, 42);
            buttonPoint11_7.Name = "buttonPoint11_7";
            buttonPoint11_7.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_7.TabIndex = 0;
            buttonPoint11_7.TabStop = false;
            buttonPoint11_7.Tag = "crossPoint11_7";
            buttonPoint11_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_7
            // 
            buttonPoint12_7.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_7.ImageIndex = 0;
            buttonPoint12_7.ImageList = this.imageListCrossPoint;
            buttonPoint12_7.Location = new System.Drawing.Point(70, 62);
            buttonPoint12_7.Name = "buttonPoint12_7";
            buttonPoint12_7.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_7.TabIndex = 0;
            buttonPoint12_7.TabStop = false;
            buttonPoint12_7.Tag = "crossPoint12_7";
            buttonPoint12_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_7
            // 
            buttonPoint10_7.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_7.ImageIndex = 0;
            buttonPoint10_7.ImageList = this.imageListCrossPoint;
            buttonPoint10_7.Location = new System.Drawing.Point(70, 22);
            buttonPoint10_7.Name = "buttonPoint10_7";
            buttonPoint10_7.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_7.TabIndex = 0;
            buttonPoint10_7.TabStop = false;
            buttonPoint10_7.Tag = "crossPoint10_7";
            buttonPoint10_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint11_8
            // 
            buttonPoint11_8.BackColor = System.Drawing.Color.Transparent;
            buttonPoint11_8.ImageIndex = 0;
            buttonPoint11_8.ImageList = this.imageListCrossPoint;
            buttonPoint11_8.Location = new System.Drawing.Point(104, 42);
            buttonPoint11_8.Name = "buttonPoint11_8";
            buttonPoint11_8.Size = new System.Drawing.Size(32, 18);
            buttonPoint11_8.TabIndex = 0;
            buttonPoint11_8.TabStop = false;
            buttonPoint11_8.Tag = "crossPoint11_8";
            buttonPoint11_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint10_8
            // 
            buttonPoint10_8.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_8.ImageIndex = 0;
            buttonPoint10_8.ImageList = this.imageListCrossPoint;
            buttonPoint10_8.Location = new System.Drawing.Point(104, 22);
            buttonPoint10_8.Name = "buttonPoint10_8";
            buttonPoint10_8.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_8.TabIndex = 0;
            buttonPoint10_8.TabStop = false;
            buttonPoint10_8.Tag = "crossPoint10_8";
            buttonPoint10_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_8
            // 
            buttonPoint9_8.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_8.ImageIndex = 0;
            buttonPoint9_8.ImageList = this.imageListCrossPoint;
            buttonPoint9_8.Location = new System.Drawing.Point(104, 2);
            buttonPoint9_8.Name = "buttonPoint9_8";
            buttonPoint9_8.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_8.TabIndex = 0;
            buttonPoint9_8.TabStop = false;
            buttonPoint9_8.Tag = "crossPoint9_8";
            buttonPoint9_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint12_8
            // 
            buttonPoint12_8.BackColor = System.Drawing.Color.Transparent;
            buttonPoint12_8.ImageIndex = 0;
            buttonPoint12_8.ImageList = this.imageListCrossPoint;
            buttonPoint12_8.Location = new System.Drawing.Point(104, 62);
            buttonPoint12_8.Name = "buttonPoint12_8";
            buttonPoint12_8.Size = new System.Drawing.Size(32, 18);
            buttonPoint12_8.TabIndex = 0;
            buttonPoint12_8.TabStop = false;
            buttonPoint12_8.Tag = "crossPoint12_8";
            buttonPoint12_8.UseVisualStyleBackColor = false;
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
            panelPoint9_9_12_12.Location = new System.Drawing.Point(336, 224);
            panelPoint9_9_12_12.Name = "panelPoint9_9_12_12";
            panelPoint9_9_12_12.Size = new System.Drawing.Size(137, 80);
            panelPoint9_9_12_12.TabIndex = 0;
            // 
            // buttonPoint10_9
            // 
            buttonPoint10_9.BackColor = System.Drawing.Color.Transparent;
            buttonPoint10_9.ImageIndex = 0;
            buttonPoint10_9.ImageList = this.imageListCrossPoint;
            buttonPoint10_9.Location = new System.Drawing.Point(2, 22);
            buttonPoint10_9.Name = "buttonPoint10_9";
            buttonPoint10_9.Size = new System.Drawing.Size(32, 18);
            buttonPoint10_9.TabIndex = 0;
            buttonPoint10_9.TabStop = false;
            buttonPoint10_9.Tag = "crossPoint10_9";
            buttonPoint10_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint9_9
            // 
            buttonPoint9_9.BackColor = System.Drawing.Color.Transparent;
            buttonPoint9_9.ImageIndex = 0;
            buttonPoint9_9.ImageList = this.imageListCrossPoint;
            buttonPoint9_9.Location = new System.Drawing.Point(2, 2);
            buttonPoint9_9.Name = "buttonPoint9_9";
            buttonPoint9_9.Size = new System.Drawing.Size(32, 18);
            buttonPoint9_9.TabIndex = 0;
            buttonPoint9_9.TabStop = false;
        }
    }
}
