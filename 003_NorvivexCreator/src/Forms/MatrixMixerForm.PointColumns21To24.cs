/*
 * Places transparent cross-point buttons for rows 21–24 in 4×4 panels, grid steps 34×20 pixels.
 */
using System.Windows.Forms;


namespace Norvivex.Creator.Forms
{
	public partial class MatrixMixerForm : AbstractForm
	{
        #region Windows Form Designer generated code


        private void InitializeComponentPart8() {
            this.buttonPoint22_3.Tag = "crossPoint22_3";
            this.buttonPoint22_3.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_4
            // 
            this.buttonPoint23_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_4.ImageIndex = 0;
            this.buttonPoint23_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_4.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint23_4.Name = "buttonPoint23_4";
            this.buttonPoint23_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_4.TabIndex = 0;
            this.buttonPoint23_4.TabStop = false;
            this.buttonPoint23_4.Tag = "crossPoint23_4";
            this.buttonPoint23_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_4
            // 
            this.buttonPoint22_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_4.ImageIndex = 0;
            this.buttonPoint22_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_4.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint22_4.Name = "buttonPoint22_4";
            this.buttonPoint22_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_4.TabIndex = 0;
            this.buttonPoint22_4.TabStop = false;
            this.buttonPoint22_4.Tag = "crossPoint22_4";
            this.buttonPoint22_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_4
            // 
            this.buttonPoint21_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_4.ImageIndex = 0;
            this.buttonPoint21_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_4.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint21_4.Name = "buttonPoint21_4";
            this.buttonPoint21_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_4.TabIndex = 0;
            this.buttonPoint21_4.TabStop = false;
            this.buttonPoint21_4.Tag = "crossPoint21_4";
            this.buttonPoint21_4.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_4
            // 
            this.buttonPoint24_4.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_4.ImageIndex = 0;
            this.buttonPoint24_4.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_4.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint24_4.Name = "buttonPoint24_4";
            this.buttonPoint24_4.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_4.TabIndex = 0;
            this.buttonPoint24_4.TabStop = false;
            this.buttonPoint24_4.Tag = "crossPoint24_4";
            this.buttonPoint24_4.UseVisualStyleBackColor = false;
            // 
            // panelPoint21_5_24_8
            // 
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint22_5);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint21_5);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint23_5);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint24_5);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint22_6);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint21_6);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint23_6);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint24_6);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint21_7);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint23_7);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint24_7);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint22_7);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint23_8);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint22_8);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint21_8);
            this.panelPoint21_5_24_8.Controls.Add(this.buttonPoint24_8);
            this.panelPoint21_5_24_8.Location = new System.Drawing.Point(192, 482);
            this.panelPoint21_5_24_8.Name = "panelPoint21_5_24_8";
            this.panelPoint21_5_24_8.Size = new System.Drawing.Size(137, 80);
            this.panelPoint21_5_24_8.TabIndex = 0;
            // 
            // buttonPoint22_5
            // 
            this.buttonPoint22_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_5.ImageIndex = 0;
            this.buttonPoint22_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_5.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint22_5.Name = "buttonPoint22_5";
            this.buttonPoint22_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_5.TabIndex = 0;
            this.buttonPoint22_5.TabStop = false;
            this.buttonPoint22_5.Tag = "crossPoint22_5";
            this.buttonPoint22_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_5
            // 
            this.buttonPoint21_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_5.ImageIndex = 0;
            this.buttonPoint21_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_5.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint21_5.Name = "buttonPoint21_5";
            this.buttonPoint21_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_5.TabIndex = 0;
            this.buttonPoint21_5.TabStop = false;
            this.buttonPoint21_5.Tag = "crossPoint21_5";
            this.buttonPoint21_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_5
            // 
            this.buttonPoint23_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_5.ImageIndex = 0;
            this.buttonPoint23_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_5.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint23_5.Name = "buttonPoint23_5";
            this.buttonPoint23_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_5.TabIndex = 0;
            this.buttonPoint23_5.TabStop = false;
            this.buttonPoint23_5.Tag = "crossPoint23_5";
            this.buttonPoint23_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_5
            // 
            this.buttonPoint24_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_5.ImageIndex = 0;
            this.buttonPoint24_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_5.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint24_5.Name = "buttonPoint24_5";
            this.buttonPoint24_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_5.TabIndex = 0;
            this.buttonPoint24_5.TabStop = false;
            this.buttonPoint24_5.Tag = "crossPoint24_5";
            this.buttonPoint24_5.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_6
            // 
            this.buttonPoint22_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_6.ImageIndex = 0;
            this.buttonPoint22_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_6.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint22_6.Name = "buttonPoint22_6";
            this.buttonPoint22_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_6.TabIndex = 0;
            this.buttonPoint22_6.TabStop = false;
            this.buttonPoint22_6.Tag = "crossPoint22_6";
            this.buttonPoint22_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_6
            // 
            this.buttonPoint21_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_6.ImageIndex = 0;
            this.buttonPoint21_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_6.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint21_6.Name = "buttonPoint21_6";
            this.buttonPoint21_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_6.TabIndex = 0;
            this.buttonPoint21_6.TabStop = false;
            this.buttonPoint21_6.Tag = "crossPoint21_6";
            this.buttonPoint21_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_6
            // 
            this.buttonPoint23_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_6.ImageIndex = 0;
            this.buttonPoint23_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_6.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint23_6.Name = "buttonPoint23_6";
            this.buttonPoint23_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_6.TabIndex = 0;
            this.buttonPoint23_6.TabStop = false;
            this.buttonPoint23_6.Tag = "crossPoint23_6";
            this.buttonPoint23_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_6
            // 
            this.buttonPoint24_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_6.ImageIndex = 0;
            this.buttonPoint24_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_6.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint24_6.Name = "buttonPoint24_6";
            this.buttonPoint24_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_6.TabIndex = 0;
            this.buttonPoint24_6.TabStop = false;
            this.buttonPoint24_6.Tag = "crossPoint24_6";
            this.buttonPoint24_6.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_7
            // 
            this.buttonPoint21_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_7.ImageIndex = 0;
            this.buttonPoint21_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_7.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint21_7.Name = "buttonPoint21_7";
            this.buttonPoint21_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_7.TabIndex = 0;
            this.buttonPoint21_7.TabStop = false;
            this.buttonPoint21_7.Tag = "crossPoint21_7";
            this.buttonPoint21_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_7
            // 
            this.buttonPoint23_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_7.ImageIndex = 0;
            this.buttonPoint23_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_7.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint23_7.Name = "buttonPoint23_7";
            this.buttonPoint23_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_7.TabIndex = 0;
            this.buttonPoint23_7.TabStop = false;
            this.buttonPoint23_7.Tag = "crossPoint23_7";
            this.buttonPoint23_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_7
            // 
            this.buttonPoint24_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_7.ImageIndex = 0;
            this.buttonPoint24_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_7.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint24_7.Name = "buttonPoint24_7";
            this.buttonPoint24_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_7.TabIndex = 0;
            this.buttonPoint24_7.TabStop = false;
            this.buttonPoint24_7.Tag = "crossPoint24_7";
            this.buttonPoint24_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_7
            // 
            this.buttonPoint22_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_7.ImageIndex = 0;
            this.buttonPoint22_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_7.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint22_7.Name = "buttonPoint22_7";
            this.buttonPoint22_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_7.TabIndex = 0;
            this.buttonPoint22_7.TabStop = false;
            this.buttonPoint22_7.Tag = "crossPoint22_7";
            this.buttonPoint22_7.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_8
            // 
            this.buttonPoint23_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_8.ImageIndex = 0;
            this.buttonPoint23_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_8.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint23_8.Name = "buttonPoint23_8";
            this.buttonPoint23_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_8.TabIndex = 0;
            this.buttonPoint23_8.TabStop = false;
            this.buttonPoint23_8.Tag = "crossPoint23_8";
            this.buttonPoint23_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_8
            // 
            this.buttonPoint22_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_8.ImageIndex = 0;
            this.buttonPoint22_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_8.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint22_8.Name = "buttonPoint22_8";
            this.buttonPoint22_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_8.TabIndex = 0;
            this.buttonPoint22_8.TabStop = false;
            this.buttonPoint22_8.Tag = "crossPoint22_8";
            this.buttonPoint22_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_8
            // 
            this.buttonPoint21_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_8.ImageIndex = 0;
            this.buttonPoint21_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_8.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint21_8.Name = "buttonPoint21_8";
            this.buttonPoint21_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_8.TabIndex = 0;
            this.buttonPoint21_8.TabStop = false;
            this.buttonPoint21_8.Tag = "crossPoint21_8";
            this.buttonPoint21_8.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_8
            // 
            this.buttonPoint24_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_8.ImageIndex = 0;
            this.buttonPoint24_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_8.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint24_8.Name = "buttonPoint24_8";
            this.buttonPoint24_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_8.TabIndex = 0;
            this.buttonPoint24_8.TabStop = false;
            this.buttonPoint24_8.Tag = "crossPoint24_8";
            this.buttonPoint24_8.UseVisualStyleBackColor = false;
            // 
            // panelPoint21_9_24_12
            // 
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint22_9);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint21_9);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint23_9);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint24_9);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint22_10);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint21_10);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint23_10);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint24_10);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint21_11);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint23_11);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint24_11);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint22_11);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint23_12);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint22_12);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint21_12);
            this.panelPoint21_9_24_12.Controls.Add(this.buttonPoint24_12);
            this.panelPoint21_9_24_12.Location = new System.Drawing.Point(336, 482);
            this.panelPoint21_9_24_12.Name = "panelPoint21_9_24_12";
            this.panelPoint21_9_24_12.Size = new System.Drawing.Size(137, 80);
            this.panelPoint21_9_24_12.TabIndex = 0;
            // 
            // buttonPoint22_9
            // 
            this.buttonPoint22_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_9.ImageIndex = 0;
            this.buttonPoint22_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_9.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint22_9.Name = "buttonPoint22_9";
            this.buttonPoint22_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_9.TabIndex = 0;
            this.buttonPoint22_9.TabStop = false;
            this.buttonPoint22_9.Tag = "crossPoint22_9";
            this.buttonPoint22_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_9
            // 
            this.buttonPoint21_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_9.ImageIndex = 0;
            this.buttonPoint21_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_9.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint21_9.Name = "buttonPoint21_9";
            this.buttonPoint21_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_9.TabIndex = 0;
            this.buttonPoint21_9.TabStop = false;
            this.buttonPoint21_9.Tag = "crossPoint21_9";
            this.buttonPoint21_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_9
            // 
            this.buttonPoint23_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_9.ImageIndex = 0;
            this.buttonPoint23_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_9.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint23_9.Name = "buttonPoint23_9";
            this.buttonPoint23_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_9.TabIndex = 0;
            this.buttonPoint23_9.TabStop = false;
            this.buttonPoint23_9.Tag = "crossPoint23_9";
            this.buttonPoint23_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_9
            // 
            this.buttonPoint24_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_9.ImageIndex = 0;
            this.buttonPoint24_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_9.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint24_9.Name = "buttonPoint24_9";
            this.buttonPoint24_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_9.TabIndex = 0;
            this.buttonPoint24_9.TabStop = false;
            this.buttonPoint24_9.Tag = "crossPoint24_9";
            this.buttonPoint24_9.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_10
            // 
            this.buttonPoint22_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_10.ImageIndex = 0;
            this.buttonPoint22_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_10.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint22_10.Name = "buttonPoint22_10";
            this.buttonPoint22_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_10.TabIndex = 0;
            this.buttonPoint22_10.TabStop = false;
            this.buttonPoint22_10.Tag = "crossPoint22_10";
            this.buttonPoint22_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_10
            // 
            this.buttonPoint21_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_10.ImageIndex = 0;
            this.buttonPoint21_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_10.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint21_10.Name = "buttonPoint21_10";
            this.buttonPoint21_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_10.TabIndex = 0;
            this.buttonPoint21_10.TabStop = false;
            this.buttonPoint21_10.Tag = "crossPoint21_10";
            this.buttonPoint21_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_10
            // 
            this.buttonPoint23_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_10.ImageIndex = 0;
            this.buttonPoint23_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_10.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint23_10.Name = "buttonPoint23_10";
            this.buttonPoint23_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_10.TabIndex = 0;
            this.buttonPoint23_10.TabStop = false;
            this.buttonPoint23_10.Tag = "crossPoint23_10";
            this.buttonPoint23_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_10
            // 
            this.buttonPoint24_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_10.ImageIndex = 0;
            this.buttonPoint24_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_10.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint24_10.Name = "buttonPoint24_10";
            this.buttonPoint24_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_10.TabIndex = 0;
            this.buttonPoint24_10.TabStop = false;
            this.buttonPoint24_10.Tag = "crossPoint24_10";
            this.buttonPoint24_10.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_11
            // 
            this.buttonPoint21_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_11.ImageIndex = 0;
            this.buttonPoint21_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_11.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint21_11.Name = "buttonPoint21_11";
            this.buttonPoint21_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_11.TabIndex = 0;
            this.buttonPoint21_11.TabStop = false;
            this.buttonPoint21_11.Tag = "crossPoint21_11";
            this.buttonPoint21_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_11
            // 
            this.buttonPoint23_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_11.ImageIndex = 0;
            this.buttonPoint23_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_11.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint23_11.Name = "buttonPoint23_11";
            this.buttonPoint23_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_11.TabIndex = 0;
            this.buttonPoint23_11.TabStop = false;
            this.buttonPoint23_11.Tag = "crossPoint23_11";
            this.buttonPoint23_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_11
            // 
            this.buttonPoint24_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_11.ImageIndex = 0;
            this.buttonPoint24_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_11.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint24_11.Name = "buttonPoint24_11";
            this.buttonPoint24_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_11.TabIndex = 0;
            this.buttonPoint24_11.TabStop = false;
            this.buttonPoint24_11.Tag = "crossPoint24_11";
            this.buttonPoint24_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_11
            // 
            this.buttonPoint22_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_11.ImageIndex = 0;
            this.buttonPoint22_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_11.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint22_11.Name = "buttonPoint22_11";
            this.buttonPoint22_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_11.TabIndex = 0;
            this.buttonPoint22_11.TabStop = false;
            this.buttonPoint22_11.Tag = "crossPoint22_11";
            this.buttonPoint22_11.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_12
            // 
            this.buttonPoint23_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_12.ImageIndex = 0;
            this.buttonPoint23_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_12.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint23_12.Name = "buttonPoint23_12";
            this.buttonPoint23_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_12.TabIndex = 0;
            this.buttonPoint23_12.TabStop = false;
            this.buttonPoint23_12.Tag = "crossPoint23_12";
            this.buttonPoint23_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_12
            // 
            this.buttonPoint22_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_12.ImageIndex = 0;
            this.buttonPoint22_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_12.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint22_12.Name = "buttonPoint22_12";
            this.buttonPoint22_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_12.TabIndex = 0;
            this.buttonPoint22_12.TabStop = false;
            this.buttonPoint22_12.Tag = "crossPoint22_12";
            this.buttonPoint22_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_12
            // 
            this.buttonPoint21_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_12.ImageIndex = 0;
            this.buttonPoint21_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_12.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint21_12.Name = "buttonPoint21_12";
            this.buttonPoint21_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_12.TabIndex = 0;
            this.buttonPoint21_12.TabStop = false;
            this.buttonPoint21_12.Tag = "crossPoint21_12";
            this.buttonPoint21_12.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_12
            // 
            this.buttonPoint24_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_12.ImageIndex = 0;
            this.buttonPoint24_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_12.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint24_12.Name = "buttonPoint24_12";
            this.buttonPoint24_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_12.TabIndex = 0;
            this.buttonPoint24_12.TabStop = false;
            this.buttonPoint24_12.Tag = "crossPoint24_12";
            this.buttonPoint24_12.UseVisualStyleBackColor = false;
            // 
            // panelPoint21_13_24_16
            // 
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint22_13);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint21_13);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint23_13);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint24_13);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint22_14);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint21_14);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint23_14);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint24_14);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint21_15);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint23_15);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint24_15);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint22_15);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint23_16);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint22_16);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint21_16);
            this.panelPoint21_13_24_16.Controls.Add(this.buttonPoint24_16);
            this.panelPoint21_13_24_16.Location = new System.Drawing.Point(480, 482);
            this.panelPoint21_13_24_16.Name = "panelPoint21_13_24_16";
            this.panelPoint21_13_24_16.Size = new System.Drawing.Size(137, 80);
            this.panelPoint21_13_24_16.TabIndex = 0;
            // 
            // buttonPoint22_13
            // 
            this.buttonPoint22_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_13.ImageIndex = 0;
            this.buttonPoint22_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_13.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint22_13.Name = "buttonPoint22_13";
            this.buttonPoint22_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_13.TabIndex = 0;
            this.buttonPoint22_13.TabStop = false;
            this.buttonPoint22_13.Tag = "crossPoint22_13";
            this.buttonPoint22_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_13
            // 
            this.buttonPoint21_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_13.ImageIndex = 0;
            this.buttonPoint21_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_13.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint21_13.Name = "buttonPoint21_13";
            this.buttonPoint21_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_13.TabIndex = 0;
            this.buttonPoint21_13.TabStop = false;
            this.buttonPoint21_13.Tag = "crossPoint21_13";
            this.buttonPoint21_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_13
            // 
            this.buttonPoint23_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_13.ImageIndex = 0;
            this.buttonPoint23_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_13.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint23_13.Name = "buttonPoint23_13";
            this.buttonPoint23_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_13.TabIndex = 0;
            this.buttonPoint23_13.TabStop = false;
            this.buttonPoint23_13.Tag = "crossPoint23_13";
            this.buttonPoint23_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_13
            // 
            this.buttonPoint24_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_13.ImageIndex = 0;
            this.buttonPoint24_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_13.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint24_13.Name = "buttonPoint24_13";
            this.buttonPoint24_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_13.TabIndex = 0;
            this.buttonPoint24_13.TabStop = false;
            this.buttonPoint24_13.Tag = "crossPoint24_13";
            this.buttonPoint24_13.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_14
            // 
            this.buttonPoint22_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_14.ImageIndex = 0;
            this.buttonPoint22_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_14.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint22_14.Name = "buttonPoint22_14";
            this.buttonPoint22_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_14.TabIndex = 0;
            this.buttonPoint22_14.TabStop = false;
            this.buttonPoint22_14.Tag = "crossPoint22_14";
            this.buttonPoint22_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_14
            // 
            this.buttonPoint21_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_14.ImageIndex = 0;
            this.buttonPoint21_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_14.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint21_14.Name = "buttonPoint21_14";
            this.buttonPoint21_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_14.TabIndex = 0;
            this.buttonPoint21_14.TabStop = false;
            this.buttonPoint21_14.Tag = "crossPoint21_14";
            this.buttonPoint21_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_14
            // 
            this.buttonPoint23_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_14.ImageIndex = 0;
            this.buttonPoint23_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_14.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint23_14.Name = "buttonPoint23_14";
            this.buttonPoint23_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_14.TabIndex = 0;
            this.buttonPoint23_14.TabStop = false;
            this.buttonPoint23_14.Tag = "crossPoint23_14";
            this.buttonPoint23_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_14
            // 
            this.buttonPoint24_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_14.ImageIndex = 0;
            this.buttonPoint24_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_14.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint24_14.Name = "buttonPoint24_14";
            this.buttonPoint24_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_14.TabIndex = 0;
            this.buttonPoint24_14.TabStop = false;
            this.buttonPoint24_14.Tag = "crossPoint24_14";
            this.buttonPoint24_14.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_15
            // 
            this.buttonPoint21_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_15.ImageIndex = 0;
            this.buttonPoint21_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_15.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint21_15.Name = "buttonPoint21_15";
            this.buttonPoint21_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_15.TabIndex = 0;
            this.buttonPoint21_15.TabStop = false;
            this.buttonPoint21_15.Tag = "crossPoint21_15";
            this.buttonPoint21_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_15
            // 
            this.buttonPoint23_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_15.ImageIndex = 0;
            this.buttonPoint23_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_15.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint23_15.Name = "buttonPoint23_15";
            this.buttonPoint23_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_15.TabIndex = 0;
            this.buttonPoint23_15.TabStop = false;
            this.buttonPoint23_15.Tag = "crossPoint23_15";
            this.buttonPoint23_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_15
            // 
            this.buttonPoint24_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_15.ImageIndex = 0;
            this.buttonPoint24_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_15.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint24_15.Name = "buttonPoint24_15";
            this.buttonPoint24_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_15.TabIndex = 0;
            this.buttonPoint24_15.TabStop = false;
            this.buttonPoint24_15.Tag = "crossPoint24_15";
            this.buttonPoint24_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_15
            // 
            this.buttonPoint22_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_15.ImageIndex = 0;
            this.buttonPoint22_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_15.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint22_15.Name = "buttonPoint22_15";
            this.buttonPoint22_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_15.TabIndex = 0;
            this.buttonPoint22_15.TabStop = false;
            this.buttonPoint22_15.Tag = "crossPoint22_15";
            this.buttonPoint22_15.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_16
            // 
            this.buttonPoint23_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_16.ImageIndex = 0;
            this.buttonPoint23_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_16.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint23_16.Name = "buttonPoint23_16";
            this.buttonPoint23_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_16.TabIndex = 0;
            this.buttonPoint23_16.TabStop = false;
            this.buttonPoint23_16.Tag = "crossPoint23_16";
            this.buttonPoint23_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_16
            // 
            this.buttonPoint22_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_16.ImageIndex = 0;
            this.buttonPoint22_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_16.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint22_16.Name = "buttonPoint22_16";
            this.buttonPoint22_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_16.TabIndex = 0;
            this.buttonPoint22_16.TabStop = false;
            this.buttonPoint22_16.Tag = "crossPoint22_16";
            this.buttonPoint22_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_16
            // 
            this.buttonPoint21_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_16.ImageIndex = 0;
            this.buttonPoint21_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_16.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint21_16.Name = "buttonPoint21_16";
            this.buttonPoint21_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_16.TabIndex = 0;
            this.buttonPoint21_16.TabStop = false;
            this.buttonPoint21_16.Tag = "crossPoint21_16";
            this.buttonPoint21_16.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_16
            // 
            this.buttonPoint24_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_16.ImageIndex = 0;
            this.buttonPoint24_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_16.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint24_16.Name = "buttonPoint24_16";
            this.buttonPoint24_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_16.TabIndex = 0;
            this.buttonPoint24_16.TabStop = false;
            this.buttonPoint24_16.Tag = "crossPoint24_16";
            this.buttonPoint24_16.UseVisualStyleBackColor = false;
            // 
            // panelPoint21_17_24_20
            // 
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint22_17);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint21_17);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint23_17);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint24_17);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint22_18);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint21_18);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint23_18);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint24_18);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint21_19);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint23_19);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint24_19);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint22_19);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint23_20);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint22_20);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint21_20);
            this.panelPoint21_17_24_20.Controls.Add(this.buttonPoint24_20);
            this.panelPoint21_17_24_20.Location = new System.Drawing.Point(624, 482);
            this.panelPoint21_17_24_20.Name = "panelPoint21_17_24_20";
            this.panelPoint21_17_24_20.Size = new System.Drawing.Size(137, 80);
            this.panelPoint21_17_24_20.TabIndex = 0;
            // 
            // buttonPoint22_17
            // 
            this.buttonPoint22_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_17.ImageIndex = 0;
            this.buttonPoint22_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_17.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint22_17.Name = "buttonPoint22_17";
            this.buttonPoint22_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_17.TabIndex = 0;
            this.buttonPoint22_17.TabStop = false;
            this.buttonPoint22_17.Tag = "crossPoint22_17";
            this.buttonPoint22_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_17
            // 
            this.buttonPoint21_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_17.ImageIndex = 0;
            this.buttonPoint21_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_17.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint21_17.Name = "buttonPoint21_17";
            this.buttonPoint21_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_17.TabIndex = 0;
            this.buttonPoint21_17.TabStop = false;
            this.buttonPoint21_17.Tag = "crossPoint21_17";
            this.buttonPoint21_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_17
            // 
            this.buttonPoint23_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_17.ImageIndex = 0;
            this.buttonPoint23_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_17.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint23_17.Name = "buttonPoint23_17";
            this.buttonPoint23_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_17.TabIndex = 0;
            this.buttonPoint23_17.TabStop = false;
            this.buttonPoint23_17.Tag = "crossPoint23_17";
            this.buttonPoint23_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_17
            // 
            this.buttonPoint24_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_17.ImageIndex = 0;
            this.buttonPoint24_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_17.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint24_17.Name = "buttonPoint24_17";
            this.buttonPoint24_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_17.TabIndex = 0;
            this.buttonPoint24_17.TabStop = false;
            this.buttonPoint24_17.Tag = "crossPoint24_17";
            this.buttonPoint24_17.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_18
            // 
            this.buttonPoint22_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_18.ImageIndex = 0;
            this.buttonPoint22_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_18.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint22_18.Name = "buttonPoint22_18";
            this.buttonPoint22_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_18.TabIndex = 0;
            this.buttonPoint22_18.TabStop = false;
            this.buttonPoint22_18.Tag = "crossPoint22_18";
            this.buttonPoint22_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_18
            // 
            this.buttonPoint21_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_18.ImageIndex = 0;
            this.buttonPoint21_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_18.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint21_18.Name = "buttonPoint21_18";
            this.buttonPoint21_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_18.TabIndex = 0;
            this.buttonPoint21_18.TabStop = false;
            this.buttonPoint21_18.Tag = "crossPoint21_18";
            this.buttonPoint21_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_18
            // 
            this.buttonPoint23_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_18.ImageIndex = 0;
            this.buttonPoint23_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_18.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint23_18.Name = "buttonPoint23_18";
            this.buttonPoint23_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_18.TabIndex = 0;
            this.buttonPoint23_18.TabStop = false;
            this.buttonPoint23_18.Tag = "crossPoint23_18";
            this.buttonPoint23_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_18
            // 
            this.buttonPoint24_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_18.ImageIndex = 0;
            this.buttonPoint24_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_18.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint24_18.Name = "buttonPoint24_18";
            this.buttonPoint24_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_18.TabIndex = 0;
            this.buttonPoint24_18.TabStop = false;
            this.buttonPoint24_18.Tag = "crossPoint24_18";
            this.buttonPoint24_18.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_19
            // 
            this.buttonPoint21_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_19.ImageIndex = 0;
            this.buttonPoint21_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_19.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint21_19.Name = "buttonPoint21_19";
            this.buttonPoint21_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_19.TabIndex = 0;
            this.buttonPoint21_19.TabStop = false;
            this.buttonPoint21_19.Tag = "crossPoint21_19";
            this.buttonPoint21_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_19
            // 
            this.buttonPoint23_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_19.ImageIndex = 0;
            this.buttonPoint23_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_19.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint23_19.Name = "buttonPoint23_19";
            this.buttonPoint23_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_19.TabIndex = 0;
            this.buttonPoint23_19.TabStop = false;
            this.buttonPoint23_19.Tag = "crossPoint23_19";
            this.buttonPoint23_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_19
            // 
            this.buttonPoint24_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_19.ImageIndex = 0;
            this.buttonPoint24_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_19.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint24_19.Name = "buttonPoint24_19";
            this.buttonPoint24_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_19.TabIndex = 0;
            this.buttonPoint24_19.TabStop = false;
            this.buttonPoint24_19.Tag = "crossPoint24_19";
            this.buttonPoint24_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_19
            // 
            this.buttonPoint22_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_19.ImageIndex = 0;
            this.buttonPoint22_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_19.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint22_19.Name = "buttonPoint22_19";
            this.buttonPoint22_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_19.TabIndex = 0;
            this.buttonPoint22_19.TabStop = false;
            this.buttonPoint22_19.Tag = "crossPoint22_19";
            this.buttonPoint22_19.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_20
            // 
            this.buttonPoint23_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_20.ImageIndex = 0;
            this.buttonPoint23_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_20.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint23_20.Name = "buttonPoint23_20";
            this.buttonPoint23_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_20.TabIndex = 0;
            this.buttonPoint23_20.TabStop = false;
            this.buttonPoint23_20.Tag = "crossPoint23_20";
            this.buttonPoint23_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_20
            // 
            this.buttonPoint22_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_20.ImageIndex = 0;
            this.buttonPoint22_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_20.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint22_20.Name = "buttonPoint22_20";
            this.buttonPoint22_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_20.TabIndex = 0;
            this.buttonPoint22_20.TabStop = false;
            this.buttonPoint22_20.Tag = "crossPoint22_20";
            this.buttonPoint22_20.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_20
            // 
            this.buttonPoint21_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_20.ImageIndex = 0;
            this.buttonPoint21_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_20.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint21_20.Name = "buttonPoint21_20";
            this.buttonPoint21_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_20.TabIndex = 0;

        }
        #endregion
    }

}
