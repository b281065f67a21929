namespace Norvivex.Creator.Forms
{
    partial class MatrixMixerForm : global::Norvivex.Creator.Forms.AbstractForm
    {
        private void InitializeComponentPart6()
        {
            this.buttonPoint14_7.Tag = ((object)("crossPoint14_7"));
            this.buttonPoint14_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_8
            // 
            this.buttonPoint15_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_8.ImageIndex = 0;
            this.buttonPoint15_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_8.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint15_8.Name = "buttonPoint15_8";
            this.buttonPoint15_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_8.TabIndex = 0;
            this.buttonPoint15_8.TabStop = false;
            this.buttonPoint15_8.Tag = ((object)("crossPoint15_8"));
            this.buttonPoint15_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_8
            // 
            this.buttonPoint14_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_8.ImageIndex = 0;
            this.buttonPoint14_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_8.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint14_8.Name = "buttonPoint14_8";
            this.buttonPoint14_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_8.TabIndex = 0;
            this.buttonPoint14_8.TabStop = false;
            this.buttonPoint14_8.Tag = ((object)("crossPoint14_8"));
            this.buttonPoint14_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_8
            // 
            this.buttonPoint13_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_8.ImageIndex = 0;
            this.buttonPoint13_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_8.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint13_8.Name = "buttonPoint13_8";
            this.buttonPoint13_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_8.TabIndex = 0;
            this.buttonPoint13_8.TabStop = false;
            this.buttonPoint13_8.Tag = ((object)("crossPoint13_8"));
            this.buttonPoint13_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_8
            // 
            this.buttonPoint16_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_8.ImageIndex = 0;
            this.buttonPoint16_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_8.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint16_8.Name = "buttonPoint16_8";
            this.buttonPoint16_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_8.TabIndex = 0;
            this.buttonPoint16_8.TabStop = false;
            this.buttonPoint16_8.Tag = ((object)("crossPoint16_8"));
            this.buttonPoint16_8.UseVisualStyleBackColor = false;
            // 
            // panelPoint13_9_16_12
            // 
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint14_9);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint13_9);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint15_9);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint16_9);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint14_10);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint13_10);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint15_10);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint16_10);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint13_11);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint15_11);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint16_11);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint14_11);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint15_12);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint14_12);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint13_12);
            this.panelPoint13_9_16_12.Controls.Add(this.buttonPoint16_12);
            this.panelPoint13_9_16_12.Location = new System.Drawing.Point(336, 310);
            this.panelPoint13_9_16_12.Name = "panelPoint13_9_16_12";
            this.panelPoint13_9_16_12.Size = new System.Drawing.Size(137, 80);
            this.panelPoint13_9_16_12.TabIndex = 0;
            // 
            // buttonPoint14_9
            // 
            this.buttonPoint14_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_9.ImageIndex = 0;
            this.buttonPoint14_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_9.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint14_9.Name = "buttonPoint14_9";
            this.buttonPoint14_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_9.TabIndex = 0;
            this.buttonPoint14_9.TabStop = false;
            this.buttonPoint14_9.Tag = ((object)("crossPoint14_9"));
            this.buttonPoint14_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_9
            // 
            this.buttonPoint13_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_9.ImageIndex = 0;
            this.buttonPoint13_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_9.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint13_9.Name = "buttonPoint13_9";
            this.buttonPoint13_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_9.TabIndex = 0;
            this.buttonPoint13_9.TabStop = false;
            this.buttonPoint13_9.Tag = ((object)("crossPoint13_9"));
            this.buttonPoint13_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_9
            // 
            this.buttonPoint15_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_9.ImageIndex = 0;
            this.buttonPoint15_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_9.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint15_9.Name = "buttonPoint15_9";
            this.buttonPoint15_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_9.TabIndex = 0;
            this.buttonPoint15_9.TabStop = false;
            this.buttonPoint15_9.Tag = ((object)("crossPoint15_9"));
            this.buttonPoint15_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_9
            // 
            this.buttonPoint16_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_9.ImageIndex = 0;
            this.buttonPoint16_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_9.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint16_9.Name = "buttonPoint16_9";
            this.buttonPoint16_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_9.TabIndex = 0;
            this.buttonPoint16_9.TabStop = false;
            this.buttonPoint16_9.Tag = ((object)("crossPoint16_9"));
            this.buttonPoint16_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_10
            // 
            this.buttonPoint14_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_10.ImageIndex = 0;
            this.buttonPoint14_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_10.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint14_10.Name = "buttonPoint14_10";
            this.buttonPoint14_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_10.TabIndex = 0;
            this.buttonPoint14_10.TabStop = false;
            this.buttonPoint14_10.Tag = ((object)("crossPoint14_10"));
            this.buttonPoint14_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_10
            // 
            this.buttonPoint13_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_10.ImageIndex = 0;
            this.buttonPoint13_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_10.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint13_10.Name = "buttonPoint13_10";
            this.buttonPoint13_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_10.TabIndex = 0;
            this.buttonPoint13_10.TabStop = false;
            this.buttonPoint13_10.Tag = ((object)("crossPoint13_10"));
            this.buttonPoint13_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_10
            // 
            this.buttonPoint15_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_10.ImageIndex = 0;
            this.buttonPoint15_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_10.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint15_10.Name = "buttonPoint15_10";
            this.buttonPoint15_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_10.TabIndex = 0;
            this.buttonPoint15_10.TabStop = false;
            this.buttonPoint15_10.Tag = ((object)("crossPoint15_10"));
            this.buttonPoint15_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_10
            // 
            this.buttonPoint16_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_10.ImageIndex = 0;
            this.buttonPoint16_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_10.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint16_10.Name = "buttonPoint16_10";
            this.buttonPoint16_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_10.TabIndex = 0;
            this.buttonPoint16_10.TabStop = false;
            this.buttonPoint16_10.Tag = ((object)("crossPoint16_10"));
            this.buttonPoint16_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_11
            // 
            this.buttonPoint13_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_11.ImageIndex = 0;
            this.buttonPoint13_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_11.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint13_11.Name = "buttonPoint13_11";
            this.buttonPoint13_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_11.TabIndex = 0;
            this.buttonPoint13_11.TabStop = false;
            this.buttonPoint13_11.Tag = ((object)("crossPoint13_11"));
            this.buttonPoint13_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_11
            // 
            this.buttonPoint15_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_11.ImageIndex = 0;
            this.buttonPoint15_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_11.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint15_11.Name = "buttonPoint15_11";
            this.buttonPoint15_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_11.TabIndex = 0;
            this.buttonPoint15_11.TabStop = false;
            this.buttonPoint15_11.Tag = ((object)("crossPoint15_11"));
            this.buttonPoint15_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_11
            // 
            this.buttonPoint16_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_11.ImageIndex = 0;
            this.buttonPoint16_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_11.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint16_11.Name = "buttonPoint16_11";
            this.buttonPoint16_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_11.TabIndex = 0;
            this.buttonPoint16_11.TabStop = false;
            this.buttonPoint16_11.Tag = ((object)("crossPoint16_11"));
            this.buttonPoint16_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_11
            // 
            this.buttonPoint14_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_11.ImageIndex = 0;
            this.buttonPoint14_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_11.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint14_11.Name = "buttonPoint14_11";
            this.buttonPoint14_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_11.TabIndex = 0;
            this.buttonPoint14_11.TabStop = false;
            this.buttonPoint14_11.Tag = ((object)("crossPoint14_11"));
            this.buttonPoint14_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_12
            // 
            this.buttonPoint15_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_12.ImageIndex = 0;
            this.buttonPoint15_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_12.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint15_12.Name = "buttonPoint15_12";
            this.buttonPoint15_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_12.TabIndex = 0;
            this.buttonPoint15_12.TabStop = false;
            this.buttonPoint15_12.Tag = ((object)("crossPoint15_12"));
            this.buttonPoint15_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_12
            // 
            this.buttonPoint14_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_12.ImageIndex = 0;
            this.buttonPoint14_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_12.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint14_12.Name = "buttonPoint14_12";
            this.buttonPoint14_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_12.TabIndex = 0;
            this.buttonPoint14_12.TabStop = false;
            this.buttonPoint14_12.Tag = ((object)("crossPoint14_12"));
            this.buttonPoint14_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_12
            // 
            this.buttonPoint13_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_12.ImageIndex = 0;
            this.buttonPoint13_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_12.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint13_12.Name = "buttonPoint13_12";
            this.buttonPoint13_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_12.TabIndex = 0;
            this.buttonPoint13_12.TabStop = false;
            this.buttonPoint13_12.Tag = ((object)("crossPoint13_12"));
            this.buttonPoint13_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_12
            // 
            this.buttonPoint16_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_12.ImageIndex = 0;
            this.buttonPoint16_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_12.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint16_12.Name = "buttonPoint16_12";
            this.buttonPoint16_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_12.TabIndex = 0;
            this.buttonPoint16_12.TabStop = false;
            this.buttonPoint16_12.Tag = ((object)("crossPoint16_12"));
            this.buttonPoint16_12.UseVisualStyleBackColor = false;
            // 
            // panelPoint13_13_16_16
            // 
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint14_13);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint13_13);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint15_13);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint16_13);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint14_14);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint13_14);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint15_14);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint16_14);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint13_15);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint15_15);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint16_15);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint14_15);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint15_16);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint14_16);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint13_16);
            this.panelPoint13_13_16_16.Controls.Add(this.buttonPoint16_16);
            this.panelPoint13_13_16_16.Location = new System.Drawing.Point(480, 310);
            this.panelPoint13_13_16_16.Name = "panelPoint13_13_16_16";
            this.panelPoint13_13_16_16.Size = new System.Drawing.Size(137, 80);
            this.panelPoint13_13_16_16.TabIndex = 0;
            // 
            // buttonPoint14_13
            // 
            this.buttonPoint14_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_13.ImageIndex = 0;
            this.buttonPoint14_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_13.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint14_13.Name = "buttonPoint14_13";
            this.buttonPoint14_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_13.TabIndex = 0;
            this.buttonPoint14_13.TabStop = false;
            this.buttonPoint14_13.Tag = ((object)("crossPoint14_13"));
            this.buttonPoint14_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_13
            // 
            this.buttonPoint13_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_13.ImageIndex = 0;
            this.buttonPoint13_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_13.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint13_13.Name = "buttonPoint13_13";
            this.buttonPoint13_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_13.TabIndex = 0;
            this.buttonPoint13_13.TabStop = false;
            this.buttonPoint13_13.Tag = ((object)("crossPoint13_13"));
            this.buttonPoint13_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_13
            // 
            this.buttonPoint15_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_13.ImageIndex = 0;
            this.buttonPoint15_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_13.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint15_13.Name = "buttonPoint15_13";
            this.buttonPoint15_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_13.TabIndex = 0;
            this.buttonPoint15_13.TabStop = false;
            this.buttonPoint15_13.Tag = ((object)("crossPoint15_13"));
            this.buttonPoint15_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_13
            // 
            this.buttonPoint16_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_13.ImageIndex = 0;
            this.buttonPoint16_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_13.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint16_13.Name = "buttonPoint16_13";
            this.buttonPoint16_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_13.TabIndex = 0;
            this.buttonPoint16_13.TabStop = false;
            this.buttonPoint16_13.Tag = ((object)("crossPoint16_13"));
            this.buttonPoint16_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_14
            // 
            this.buttonPoint14_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_14.ImageIndex = 0;
            this.buttonPoint14_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_14.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint14_14.Name = "buttonPoint14_14";
            this.buttonPoint14_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_14.TabIndex = 0;
            this.buttonPoint14_14.TabStop = false;
            this.buttonPoint14_14.Tag = ((object)("crossPoint14_14"));
            this.buttonPoint14_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_14
            // 
            this.buttonPoint13_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_14.ImageIndex = 0;
            this.buttonPoint13_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_14.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint13_14.Name = "buttonPoint13_14";
            this.buttonPoint13_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_14.TabIndex = 0;
            this.buttonPoint13_14.TabStop = false;
            this.buttonPoint13_14.Tag = ((object)("crossPoint13_14"));
            this.buttonPoint13_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_14
            // 
            this.buttonPoint15_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_14.ImageIndex = 0;
            this.buttonPoint15_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_14.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint15_14.Name = "buttonPoint15_14";
            this.buttonPoint15_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_14.TabIndex = 0;
            this.buttonPoint15_14.TabStop = false;
            this.buttonPoint15_14.Tag = ((object)("crossPoint15_14"));
            this.buttonPoint15_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_14
            // 
            this.buttonPoint16_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_14.ImageIndex = 0;
            this.buttonPoint16_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_14.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint16_14.Name = "buttonPoint16_14";
            this.buttonPoint16_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_14.TabIndex = 0;
            this.buttonPoint16_14.TabStop = false;
            this.buttonPoint16_14.Tag = ((object)("crossPoint16_14"));
            this.buttonPoint16_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_15
            // 
            this.buttonPoint13_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_15.ImageIndex = 0;
            this.buttonPoint13_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_15.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint13_15.Name = "buttonPoint13_15";
            this.buttonPoint13_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_15.TabIndex = 0;
            this.buttonPoint13_15.TabStop = false;
            this.buttonPoint13_15.Tag = ((object)("crossPoint13_15"));
            this.buttonPoint13_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_15
            // 
            this.buttonPoint15_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_15.ImageIndex = 0;
            this.buttonPoint15_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_15.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint15_15.Name = "buttonPoint15_15";
            this.buttonPoint15_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_15.TabIndex = 0;
            this.buttonPoint15_15.TabStop = false;
            this.buttonPoint15_15.Tag = ((object)("crossPoint15_15"));
            this.buttonPoint15_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_15
            // 
            this.buttonPoint16_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_15.ImageIndex = 0;
            this.buttonPoint16_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_15.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint16_15.Name = "buttonPoint16_15";
            this.buttonPoint16_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_15.TabIndex = 0;
            this.buttonPoint16_15.TabStop = false;
            this.buttonPoint16_15.Tag = ((object)("crossPoint16_15"));
            this.buttonPoint16_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_15
            // 
            this.buttonPoint14_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_15.ImageIndex = 0;
            this.buttonPoint14_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_15.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint14_15.Name = "buttonPoint14_15";
            this.buttonPoint14_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_15.TabIndex = 0;
            this.buttonPoint14_15.TabStop = false;
            this.buttonPoint14_15.Tag = ((object)("crossPoint14_15"));
            this.buttonPoint14_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_16
            // 
            this.buttonPoint15_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_16.ImageIndex = 0;
            this.buttonPoint15_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_16.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint15_16.Name = "buttonPoint15_16";
            this.buttonPoint15_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_16.TabIndex = 0;
            this.buttonPoint15_16.TabStop = false;
            this.buttonPoint15_16.Tag = ((object)("crossPoint15_16"));
            this.buttonPoint15_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_16
            // 
            this.buttonPoint14_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_16.ImageIndex = 0;
            this.buttonPoint14_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_16.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint14_16.Name = "buttonPoint14_16";
            this.buttonPoint14_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_16.TabIndex = 0;
            this.buttonPoint14_16.TabStop = false;
            this.buttonPoint14_16.Tag = ((object)("crossPoint14_16"));
            this.buttonPoint14_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_16
            // 
            this.buttonPoint13_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_16.ImageIndex = 0;
            this.buttonPoint13_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_16.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint13_16.Name = "buttonPoint13_16";
            this.buttonPoint13_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_16.TabIndex = 0;
            this.buttonPoint13_16.TabStop = false;
            this.buttonPoint13_16.Tag = ((object)("crossPoint13_16"));
            this.buttonPoint13_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_16
            // 
            this.buttonPoint16_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_16.ImageIndex = 0;
            this.buttonPoint16_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_16.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint16_16.Name = "buttonPoint16_16";
            this.buttonPoint16_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_16.TabIndex = 0;
            this.buttonPoint16_16.TabStop = false;
            this.buttonPoint16_16.Tag = ((object)("crossPoint16_16"));
            this.buttonPoint16_16.UseVisualStyleBackColor = false;
            // 
            // panelPoint13_17_16_20
            // 
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint14_17);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint13_17);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint15_17);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint16_17);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint14_18);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint13_18);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint15_18);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint16_18);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint13_19);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint15_19);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint16_19);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint14_19);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint15_20);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint14_20);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint13_20);
            this.panelPoint13_17_16_20.Controls.Add(this.buttonPoint16_20);
            this.panelPoint13_17_16_20.Location = new System.Drawing.Point(624, 310);
            this.panelPoint13_17_16_20.Name = "panelPoint13_17_16_20";
            this.panelPoint13_17_16_20.Size = new System.Drawing.Size(137, 80);
            this.panelPoint13_17_16_20.TabIndex = 0;
            // 
            // buttonPoint14_17
            // 
            this.buttonPoint14_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_17.ImageIndex = 0;
            this.buttonPoint14_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_17.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint14_17.Name = "buttonPoint14_17";
            this.buttonPoint14_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_17.TabIndex = 0;
            this.buttonPoint14_17.TabStop = false;
            this.buttonPoint14_17.Tag = ((object)("crossPoint14_17"));
            this.buttonPoint14_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_17
            // 
            this.buttonPoint13_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_17.ImageIndex = 0;
            this.buttonPoint13_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_17.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint13_17.Name = "buttonPoint13_17";
            this.buttonPoint13_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_17.TabIndex = 0;
            this.buttonPoint13_17.TabStop = false;
            this.buttonPoint13_17.Tag = ((object)("crossPoint13_17"));
            this.buttonPoint13_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_17
            // 
            this.buttonPoint15_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_17.ImageIndex = 0;
            this.buttonPoint15_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_17.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint15_17.Name = "buttonPoint15_17";
            this.buttonPoint15_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_17.TabIndex = 0;
            this.buttonPoint15_17.TabStop = false;
            this.buttonPoint15_17.Tag = ((object)("crossPoint15_17"));
            this.buttonPoint15_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_17
            // 
            this.buttonPoint16_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_17.ImageIndex = 0;
            this.buttonPoint16_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_17.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint16_17.Name = "buttonPoint16_17";
            this.buttonPoint16_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_17.TabIndex = 0;
            this.buttonPoint16_17.TabStop = false;
            this.buttonPoint16_17.Tag = ((object)("crossPoint16_17"));
            this.buttonPoint16_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_18
            // 
            this.buttonPoint14_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_18.ImageIndex = 0;
            this.buttonPoint14_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_18.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint14_18.Name = "buttonPoint14_18";
            this.buttonPoint14_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_18.TabIndex = 0;
            this.buttonPoint14_18.TabStop = false;
            this.buttonPoint14_18.Tag = ((object)("crossPoint14_18"));
            this.buttonPoint14_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_18
            // 
            this.buttonPoint13_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_18.ImageIndex = 0;
            this.buttonPoint13_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_18.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint13_18.Name = "buttonPoint13_18";
            this.buttonPoint13_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_18.TabIndex = 0;
            this.buttonPoint13_18.TabStop = false;
            this.buttonPoint13_18.Tag = ((object)("crossPoint13_18"));
            this.buttonPoint13_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_18
            // 
            this.buttonPoint15_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_18.ImageIndex = 0;
            this.buttonPoint15_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_18.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint15_18.Name = "buttonPoint15_18";
            this.buttonPoint15_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_18.TabIndex = 0;
            this.buttonPoint15_18.TabStop = false;
            this.buttonPoint15_18.Tag = ((object)("crossPoint15_18"));
            this.buttonPoint15_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_18
            // 
            this.buttonPoint16_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_18.ImageIndex = 0;
            this.buttonPoint16_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_18.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint16_18.Name = "buttonPoint16_18";
            this.buttonPoint16_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_18.TabIndex = 0;
            this.buttonPoint16_18.TabStop = false;
            this.buttonPoint16_18.Tag = ((object)("crossPoint16_18"));
            this.buttonPoint16_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_19
            // 
            this.buttonPoint13_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_19.ImageIndex = 0;
            this.buttonPoint13_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_19.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint13_19.Name = "buttonPoint13_19";
            this.buttonPoint13_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_19.TabIndex = 0;
            this.buttonPoint13_19.TabStop = false;
            this.buttonPoint13_19.Tag = ((object)("crossPoint13_19"));
            this.buttonPoint13_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_19
            // 
            this.buttonPoint15_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_19.ImageIndex = 0;
            this.buttonPoint15_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_19.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint15_19.Name = "buttonPoint15_19";
            this.buttonPoint15_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_19.TabIndex = 0;
            this.buttonPoint15_19.TabStop = false;
            this.buttonPoint15_19.Tag = ((object)("crossPoint15_19"));
            this.buttonPoint15_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_19
            // 
            this.buttonPoint16_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_19.ImageIndex = 0;
            this.buttonPoint16_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_19.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint16_19.Name = "buttonPoint16_19";
            this.buttonPoint16_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_19.TabIndex = 0;
            this.buttonPoint16_19.TabStop = false;
            this.buttonPoint16_19.Tag = ((object)("crossPoint16_19"));
            this.buttonPoint16_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_19
            // 
            this.buttonPoint14_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_19.ImageIndex = 0;
            this.buttonPoint14_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_19.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint14_19.Name = "buttonPoint14_19";
            this.buttonPoint14_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_19.TabIndex = 0;
            this.buttonPoint14_19.TabStop = false;
            this.buttonPoint14_19.Tag = ((object)("crossPoint14_19"));
            this.buttonPoint14_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_20
            // 
            this.buttonPoint15_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_20.ImageIndex = 0;
            this.buttonPoint15_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_20.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint15_20.Name = "buttonPoint15_20";
            this.buttonPoint15_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_20.TabIndex = 0;
            this.buttonPoint15_20.TabStop = false;
            this.buttonPoint15_20.Tag = ((object)("crossPoint15_20"));
            this.buttonPoint15_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_20
            // 
            this.buttonPoint14_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_20.ImageIndex = 0;
            this.buttonPoint14_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_20.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint14_20.Name = "buttonPoint14_20";
            this.buttonPoint14_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_20.TabIndex = 0;
            this.buttonPoint14_20.TabStop = false;
            this.buttonPoint14_20.Tag = ((object)("crossPoint14_20"));
            this.buttonPoint14_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_20
            // 
            this.buttonPoint13_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_20.ImageIndex = 0;
            this.buttonPoint13_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_20.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint13_20.Name = "buttonPoint13_20";
            this.buttonPoint13_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_20.TabIndex = 0;
            this.buttonPoint13_20.TabStop = false;
            this.buttonPoint13_20.Tag = ((object)("crossPoint13_20"));
            this.buttonPoint13_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_20
            // 
            this.buttonPoint16_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_20.ImageIndex = 0;
            this.buttonPoint16_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_20.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint16_20.Name = "buttonPoint16_20";
            this.buttonPoint16_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_20.TabIndex = 0;
            this.buttonPoint16_20.TabStop = false;
            this.buttonPoint16_20.Tag = ((object)("crossPoint16_20"));
            this.buttonPoint16_20.UseVisualStyleBackColor = false;
            // 
            // panelPoint13_21_16_24
            // 
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint14_21);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint13_21);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint15_21);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint16_21);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint14_22);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint13_22);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint15_22);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint16_22);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint13_23);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint15_23);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint16_23);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint14_23);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint15_24);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint14_24);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint13_24);
            this.panelPoint13_21_16_24.Controls.Add(this.buttonPoint16_24);
            this.panelPoint13_21_16_24.Location = new System.Drawing.Point(768, 310);
            this.panelPoint13_21_16_24.Name = "panelPoint13_21_16_24";
            this.panelPoint13_21_16_24.Size = new System.Drawing.Size(137, 80);
            this.panelPoint13_21_16_24.TabIndex = 0;
            // 
            // buttonPoint14_21
            // 
            this.buttonPoint14_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_21.ImageIndex = 0;
            this.buttonPoint14_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_21.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint14_21.Name = "buttonPoint14_21";
            this.buttonPoint14_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_21.TabIndex = 0;
            this.buttonPoint14_21.TabStop = false;
            this.buttonPoint14_21.Tag = ((object)("crossPoint14_21"));
            this.buttonPoint14_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_21
            // 
            this.buttonPoint13_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_21.ImageIndex = 0;
            this.buttonPoint13_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_21.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint13_21.Name = "buttonPoint13_21";
            this.buttonPoint13_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_21.TabIndex = 0;
            this.buttonPoint13_21.TabStop = false;
            this.buttonPoint13_21.Tag = ((object)("crossPoint13_21"));
            this.buttonPoint13_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_21
            // 
            this.buttonPoint15_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_21.ImageIndex = 0;
            this.buttonPoint15_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_21.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint15_21.Name = "buttonPoint15_21";
            this.buttonPoint15_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_21.TabIndex = 0;
            this.buttonPoint15_21.TabStop = false;
            this.buttonPoint15_21.Tag = ((object)("crossPoint15_21"));
            this.buttonPoint15_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_21
            // 
            this.buttonPoint16_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_21.ImageIndex = 0;
            this.buttonPoint16_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_21.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint16_21.Name = "buttonPoint16_21";
            this.buttonPoint16_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_21.TabIndex = 0;
            this.buttonPoint16_21.TabStop = false;
            this.buttonPoint16_21.Tag = ((object)("crossPoint16_21"));
            this.buttonPoint16_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_22
            // 
            this.buttonPoint14_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_22.ImageIndex = 0;
            this.buttonPoint14_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_22.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint14_22.Name = "buttonPoint14_22";
            this.buttonPoint14_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_22.TabIndex = 0;
            this.buttonPoint14_22.TabStop = false;
            this.buttonPoint14_22.Tag = ((object)("crossPoint14_22"));
            this.buttonPoint14_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_22
            // 
            this.buttonPoint13_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_22.ImageIndex = 0;
            this.buttonPoint13_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_22.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint13_22.Name = "buttonPoint13_22";
            this.buttonPoint13_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_22.TabIndex = 0;
            this.buttonPoint13_22.TabStop = false;
            this.buttonPoint13_22.Tag = ((object)("crossPoint13_22"));
            this.buttonPoint13_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_22
            // 
            this.buttonPoint15_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_22.ImageIndex = 0;
            this.buttonPoint15_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_22.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint15_22.Name = "buttonPoint15_22";
            this.buttonPoint15_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_22.TabIndex = 0;
            this.buttonPoint15_22.TabStop = false;
            this.buttonPoint15_22.Tag = ((object)("crossPoint15_22"));
            this.buttonPoint15_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_22
            // 
            this.buttonPoint16_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_22.ImageIndex = 0;
            this.buttonPoint16_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_22.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint16_22.Name = "buttonPoint16_22";
            this.buttonPoint16_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_22.TabIndex = 0;
            this.buttonPoint16_22.TabStop = false;
            this.buttonPoint16_22.Tag = ((object)("crossPoint16_22"));
            this.buttonPoint16_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_23
            // 
            this.buttonPoint13_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_23.ImageIndex = 0;
            this.buttonPoint13_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_23.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint13_23.Name = "buttonPoint13_23";
            this.buttonPoint13_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_23.TabIndex = 0;
            this.buttonPoint13_23.TabStop = false;
            this.buttonPoint13_23.Tag = ((object)("crossPoint13_23"));
            this.buttonPoint13_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_23
            // 
            this.buttonPoint15_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_23.ImageIndex = 0;
            this.buttonPoint15_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_23.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint15_23.Name = "buttonPoint15_23";
            this.buttonPoint15_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_23.TabIndex = 0;
            this.buttonPoint15_23.TabStop = false;
            this.buttonPoint15_23.Tag = ((object)("crossPoint15_23"));
            this.buttonPoint15_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_23
            // 
            this.buttonPoint16_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_23.ImageIndex = 0;
            this.buttonPoint16_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_23.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint16_23.Name = "buttonPoint16_23";
            this.buttonPoint16_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_23.TabIndex = 0;
            this.buttonPoint16_23.TabStop = false;
            this.buttonPoint16_23.Tag = ((object)("crossPoint16_23"));
            this.buttonPoint16_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_23
            // 
            this.buttonPoint14_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_23.ImageIndex = 0;
            this.buttonPoint14_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_23.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint14_23.Name = "buttonPoint14_23";
            this.buttonPoint14_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_23.TabIndex = 0;
            this.buttonPoint14_23.TabStop = false;
            this.buttonPoint14_23.Tag = ((object)("crossPoint14_23"));
            this.buttonPoint14_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint15_24
            // 
            this.buttonPoint15_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint15_24.ImageIndex = 0;
            this.buttonPoint15_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint15_24.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint15_24.Name = "buttonPoint15_24";
            this.buttonPoint15_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint15_24.TabIndex = 0;
            this.buttonPoint15_24.TabStop = false;
            this.buttonPoint15_24.Tag = ((object)("crossPoint15_24"));
            this.buttonPoint15_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint14_24
            // 
            this.buttonPoint14_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint14_24.ImageIndex = 0;
            this.buttonPoint14_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint14_24.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint14_24.Name = "buttonPoint14_24";
            this.buttonPoint14_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint14_24.TabIndex = 0;
            this.buttonPoint14_24.TabStop = false;
            this.buttonPoint14_24.Tag = ((object)("crossPoint14_24"));
            this.buttonPoint14_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint13_24
            // 
            this.buttonPoint13_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint13_24.ImageIndex = 0;
            this.buttonPoint13_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint13_24.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint13_24.Name = "buttonPoint13_24";
            this.buttonPoint13_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint13_24.TabIndex = 0;
            this.buttonPoint13_24.TabStop = false;
            this.buttonPoint13_24.Tag = ((object)("crossPoint13_24"));
            this.buttonPoint13_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint16_24
            // 
            this.buttonPoint16_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint16_24.ImageIndex = 0;
            this.buttonPoint16_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint16_24.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint16_24.Name = "buttonPoint16_24";
            this.buttonPoint16_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint16_24.TabIndex = 0;
            this.buttonPoint16_24.TabStop = false;
            this.buttonPoint16_24.Tag = ((object)("crossPoint16_24"));
            this.buttonPoint16_24.UseVisualStyleBackColor = false;
            // 
            // panelPoint17_1_20_4
            // 
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint18_1);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint17_1);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint19_1);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint20_1);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint18_2);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint17_2);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint19_2);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint20_2);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint17_3);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint19_3);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint20_3);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint18_3);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint19_4);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint18_4);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint17_4);
            this.panelPoint17_1_20_4.Controls.Add(this.buttonPoint20_4);
            this.panelPoint17_1_20_4.Location = new System.Drawing.Point(48, 396);
            this.panelPoint17_1_20_4.Name = "panelPoint17_1_20_4";
            this.panelPoint17_1_20_4.Size = new System.Drawing.Size(137, 80);
            this.panelPoint17_1_20_4.TabIndex = 0;
            // 
            // buttonPoint18_1
            // 
            this.buttonPoint18_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_1.ImageIndex = 0;
            this.buttonPoint18_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_1.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint18_1.Name = "buttonPoint18_1";
            this.buttonPoint18_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_1.TabIndex = 0;
            this.buttonPoint18_1.TabStop = false;
            this.buttonPoint18_1.Tag = ((object)("crossPoint18_1"));
            this.buttonPoint18_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint17_1
            // 
            this.buttonPoint17_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_1.ImageIndex = 0;
            this.buttonPoint17_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_1.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint17_1.Name = "buttonPoint17_1";
            this.buttonPoint17_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_1.TabIndex = 0;
            this.buttonPoint17_1.TabStop = false;
            this.buttonPoint17_1.Tag = ((object)("crossPoint17_1"));
            this.buttonPoint17_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint19_1
            // 
            this.buttonPoint19_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_1.ImageIndex = 0;
            this.buttonPoint19_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_1.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint19_1.Name = "buttonPoint19_1";
            this.buttonPoint19_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_1.TabIndex = 0;
            this.buttonPoint19_1.TabStop = false;
            this.buttonPoint19_1.Tag = ((object)("crossPoint19_1"));
            this.buttonPoint19_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint20_1
            // 
            this.buttonPoint20_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_1.ImageIndex = 0;
            this.buttonPoint20_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_1.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint20_1.Name = "buttonPoint20_1";
            this.buttonPoint20_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_1.TabIndex = 0;
            this.buttonPoint20_1.TabStop = false;
            this.buttonPoint20_1.Tag = ((object)("crossPoint20_1"));
            this.buttonPoint20_1.UseVisualStyleBackColor = false;
            // 
            // buttonPoint18_2
            // 
            this.buttonPoint18_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_2.ImageIndex = 0;
            this.buttonPoint18_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_2.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint18_2.Name = "buttonPoint18_2";
            this.buttonPoint18_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_2.TabIndex = 0;
            this.buttonPoint18_2.TabStop = false;
            this.buttonPoint18_2.Tag = ((object)("crossPoint18_2"));
            this.buttonPoint18_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint17_2
            // 
            this.buttonPoint17_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_2.ImageIndex = 0;
            this.buttonPoint17_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_2.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint17_2.Name = "buttonPoint17_2";
            this.buttonPoint17_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_2.TabIndex = 0;
            this.buttonPoint17_2.TabStop = false;
            this.buttonPoint17_2.Tag = ((object)("crossPoint17_2"));
            this.buttonPoint17_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint19_2
            // 
            this.buttonPoint19_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_2.ImageIndex = 0;
            this.buttonPoint19_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_2.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint19_2.Name = "buttonPoint19_2";
            this.buttonPoint19_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_2.TabIndex = 0;
            this.buttonPoint19_2.TabStop = false;
            this.buttonPoint19_2.Tag = ((object)("crossPoint19_2"));
            this.buttonPoint19_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint20_2
            // 
            this.buttonPoint20_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_2.ImageIndex = 0;
            this.buttonPoint20_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_2.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint20_2.Name = "buttonPoint20_2";
            this.buttonPoint20_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_2.TabIndex = 0;
            this.buttonPoint20_2.TabStop = false;
            this.buttonPoint20_2.Tag = ((object)("crossPoint20_2"));
            this.buttonPoint20_2.UseVisualStyleBackColor = false;
            // 
            // buttonPoint17_3
            // 
            this.buttonPoint17_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_3.ImageIndex = 0;
            this.buttonPoint17_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_3.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint17_3.Name = "buttonPoint17_3";
            this.buttonPoint17_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_3.TabIndex = 0;
            this.buttonPoint17_3.TabStop = false;
            this.buttonPoint17_3.Tag = ((object)("crossPoint17_3"));
            this.buttonPoint17_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint19_3
            // 
            this.buttonPoint19_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_3.ImageIndex = 0;
            this.buttonPoint19_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_3.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint19_3.Name = "buttonPoint19_3";
            this.buttonPoint19_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_3.TabIndex = 0;
            this.buttonPoint19_3.TabStop = false;
            this.buttonPoint19_3.Tag = ((object)("crossPoint19_3"));
            this.buttonPoint19_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint20_3
            // 
            this.buttonPoint20_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_3.ImageIndex = 0;
            this.buttonPoint20_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_3.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint20_3.Name = "buttonPoint20_3";
            this.buttonPoint20_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_3.TabIndex = 0;
            this.buttonPoint20_3.TabStop = false;
            this.buttonPoint20_3.Tag = ((object)("crossPoint20_3"));
            this.buttonPoint20_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint18_3
            // 
            this.buttonPoint18_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_3.ImageIndex = 0;
            this.buttonPoint18_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_3.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint18_3.Name = "buttonPoint18_3";
            this.buttonPoint18_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_3.TabIndex = 0;
            this.buttonPoint18_3.TabStop = false;
            this.buttonPoint18_3.Tag = ((object)("crossPoint18_3"));
            this.buttonPoint18_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint19_4
            // 
            this.buttonPoint19_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_4.ImageIndex = 0;
            this.buttonPoint19_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_4.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint19_4.Name = "buttonPoint19_4";
            this.buttonPoint19_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_4.TabIndex = 0;
            this.buttonPoint19_4.TabStop = false;
            this.buttonPoint19_4.Tag = ((object)("crossPoint19_4"));
            this.buttonPoint19_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint18_4
            // 
            this.buttonPoint18_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_4.ImageIndex = 0;
            this.buttonPoint18_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_4.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint18_4.Name = "buttonPoint18_4";
            this.buttonPoint18_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_4.TabIndex = 0;
            this.buttonPoint18_4.TabStop = false;
            this.buttonPoint18_4.Tag = ((object)("crossPoint18_4"));
            this.buttonPoint18_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint17_4
            // 
            this.buttonPoint17_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_4.ImageIndex = 0;
            this.buttonPoint17_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_4.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint17_4.Name = "buttonPoint17_4";
            this.buttonPoint17_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_4.TabIndex = 0;
            this.buttonPoint17_4.TabStop = false;
            this.buttonPoint17_4.Tag = ((object)("crossPoint17_4"));
            this.buttonPoint17_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint20_4
            // 
            this.buttonPoint20_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_4.ImageIndex = 0;
            this.buttonPoint20_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_4.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint20_4.Name = "buttonPoint20_4";
            this.buttonPoint20_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_4.TabIndex = 0;
            this.buttonPoint20_4.TabStop = false;
            this.buttonPoint20_4.Tag = ((object)("crossPoint20_4"));
            this.buttonPoint20_4.UseVisualStyleBackColor = false;
            // 
            // panelPoint17_5_20_8
            // 
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint18_5);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint17_5);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint19_5);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint20_5);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint18_6);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint17_6);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint19_6);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint20_6);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint17_7);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint19_7);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint20_7);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint18_7);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint19_8);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint18_8);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint17_8);
            this.panelPoint17_5_20_8.Controls.Add(this.buttonPoint20_8);
            this.panelPoint17_5_20_8.Location = new System.Drawing.Point(192, 396);
            this.panelPoint17_5_20_8.Name = "panelPoint17_5_20_8";
            this.panelPoint17_5_20_8.Size = new System.Drawing.Size(137, 80);
            this.panelPoint17_5_20_8.TabIndex = 0;
            // 
            // buttonPoint18_5
            // 
            this.buttonPoint18_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_5.ImageIndex = 0;
            this.buttonPoint18_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_5.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint18_5.Name = "buttonPoint18_5";
            this.buttonPoint18_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_5.TabIndex = 0;
            this.buttonPoint18_5.TabStop = false;
            this.buttonPoint18_5.Tag = ((object)("crossPoint18_5"));
            this.buttonPoint18_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint17_5
            // 
            this.buttonPoint17_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_5.ImageIndex = 0;
            this.buttonPoint17_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_5.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint17_5.Name = "buttonPoint17_5";
            this.buttonPoint17_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_5.TabIndex = 0;
            this.buttonPoint17_5.TabStop = false;
            this.buttonPoint17_5.Tag = ((object)("crossPoint17_5"));
            this.buttonPoint17_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint19_5
            // 
            this.buttonPoint19_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_5.ImageIndex = 0;
            this.buttonPoint19_5.ImageList = this.imageListCrossPoint;
        }
    }
}
