/*
 * Lays out crosspoint buttons as 4x4 grids inside 137x80 panels, all sharing one image list.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Northwoods.Go;
using System.Drawing.Drawing2D;

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Form for editing STDMixer
	/// </summary>


    public partial class STDMixerForm : Norvivex.Creator.Forms.AbstractForm
    {


		/// <summary>
		/// In each button name the first number sets y in steps of 20 (2, 22, 42, 62) and the
		/// second sets x in steps of 34 (2, 36, 70, 104).
		/// </summary>
		private void InitializeComponentPart5()
		{

			this.buttonPoint7_6.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_6.ImageIndex = 0;
			this.buttonPoint7_6.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_6.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint7_6.Name = "buttonPoint7_6";
			this.buttonPoint7_6.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_6.TabIndex = 0;
			this.buttonPoint7_6.TabStop = false;
			this.buttonPoint7_6.Tag = "crossPoint7_6";
			this.buttonPoint7_6.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_6
			// 
			this.buttonPoint8_6.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_6.ImageIndex = 0;
			this.buttonPoint8_6.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_6.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint8_6.Name = "buttonPoint8_6";
			this.buttonPoint8_6.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_6.TabIndex = 0;
			this.buttonPoint8_6.TabStop = false;
			this.buttonPoint8_6.Tag = "crossPoint8_6";
			this.buttonPoint8_6.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_7
			// 
			this.buttonPoint5_7.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_7.ImageIndex = 0;
			this.buttonPoint5_7.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_7.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint5_7.Name = "buttonPoint5_7";
			this.buttonPoint5_7.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_7.TabIndex = 0;
			this.buttonPoint5_7.TabStop = false;
			this.buttonPoint5_7.Tag = "crossPoint5_7";
			this.buttonPoint5_7.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_7
			// 
			this.buttonPoint7_7.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_7.ImageIndex = 0;
			this.buttonPoint7_7.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_7.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint7_7.Name = "buttonPoint7_7";
			this.buttonPoint7_7.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_7.TabIndex = 0;
			this.buttonPoint7_7.TabStop = false;
			this.buttonPoint7_7.Tag = "crossPoint7_7";
			this.buttonPoint7_7.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_7
			// 
			this.buttonPoint8_7.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_7.ImageIndex = 0;
			this.buttonPoint8_7.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_7.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint8_7.Name = "buttonPoint8_7";
			this.buttonPoint8_7.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_7.TabIndex = 0;
			this.buttonPoint8_7.TabStop = false;
			this.buttonPoint8_7.Tag = "crossPoint8_7";
			this.buttonPoint8_7.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_7
			// 
			this.buttonPoint6_7.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_7.ImageIndex = 0;
			this.buttonPoint6_7.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_7.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint6_7.Name = "buttonPoint6_7";
			this.buttonPoint6_7.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_7.TabIndex = 0;
			this.buttonPoint6_7.TabStop = false;
			this.buttonPoint6_7.Tag = "crossPoint6_7";
			this.buttonPoint6_7.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_8
			// 
			this.buttonPoint7_8.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_8.ImageIndex = 0;
			this.buttonPoint7_8.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_8.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint7_8.Name = "buttonPoint7_8";
			this.buttonPoint7_8.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_8.TabIndex = 0;
			this.buttonPoint7_8.TabStop = false;
			this.buttonPoint7_8.Tag = "crossPoint7_8";
			this.buttonPoint7_8.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_8
			// 
			this.buttonPoint6_8.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_8.ImageIndex = 0;
			this.buttonPoint6_8.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_8.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint6_8.Name = "buttonPoint6_8";
			this.buttonPoint6_8.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_8.TabIndex = 0;
			this.buttonPoint6_8.TabStop = false;
			this.buttonPoint6_8.Tag = "crossPoint6_8";
			this.buttonPoint6_8.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_8
			// 
			this.buttonPoint5_8.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_8.ImageIndex = 0;
			this.buttonPoint5_8.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_8.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint5_8.Name = "buttonPoint5_8";
			this.buttonPoint5_8.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_8.TabIndex = 0;
			this.buttonPoint5_8.TabStop = false;
			this.buttonPoint5_8.Tag = "crossPoint5_8";
			this.buttonPoint5_8.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_8
			// 
			this.buttonPoint8_8.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_8.ImageIndex = 0;
			this.buttonPoint8_8.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_8.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint8_8.Name = "buttonPoint8_8";
			this.buttonPoint8_8.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_8.TabIndex = 0;
			this.buttonPoint8_8.TabStop = false;
			this.buttonPoint8_8.Tag = "crossPoint8_8";
			this.buttonPoint8_8.UseVisualStyleBackColor = false;
			// 
			// panelPoint5_13_8_16
			// 
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint6_13);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint5_13);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint7_13);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint8_13);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint6_14);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint5_14);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint7_14);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint8_14);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint5_15);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint7_15);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint8_15);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint6_15);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint7_16);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint6_16);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint5_16);
			this.panelPoint5_13_8_16.Controls.Add(this.buttonPoint8_16);
			this.panelPoint5_13_8_16.Location = new System.Drawing.Point(532, 180);
			this.panelPoint5_13_8_16.Name = "panelPoint5_13_8_16";
			this.panelPoint5_13_8_16.Size = new System.Drawing.Size(137, 80);
			this.panelPoint5_13_8_16.TabIndex = 0;
			// 
			// buttonPoint6_13
			// 
			this.buttonPoint6_13.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_13.ImageIndex = 0;
			this.buttonPoint6_13.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_13.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint6_13.Name = "buttonPoint6_13";
			this.buttonPoint6_13.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_13.TabIndex = 0;
			this.buttonPoint6_13.TabStop = false;
			this.buttonPoint6_13.Tag = "crossPoint6_13";
			this.buttonPoint6_13.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_13
			// 
			this.buttonPoint5_13.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_13.ImageIndex = 0;
			this.buttonPoint5_13.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_13.Location = new System.Drawing.Point(2, 2);
			this.buttonPoint5_13.Name = "buttonPoint5_13";
			this.buttonPoint5_13.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_13.TabIndex = 0;
			this.buttonPoint5_13.TabStop = false;
			this.buttonPoint5_13.Tag = "crossPoint5_13";
			this.buttonPoint5_13.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_13
			// 
			this.buttonPoint7_13.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_13.ImageIndex = 0;
			this.buttonPoint7_13.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_13.Location = new System.Drawing.Point(2, 42);
			this.buttonPoint7_13.Name = "buttonPoint7_13";
			this.buttonPoint7_13.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_13.TabIndex = 0;
			this.buttonPoint7_13.TabStop = false;
			this.buttonPoint7_13.Tag = "crossPoint7_13";
			this.buttonPoint7_13.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_13
			// 
			this.buttonPoint8_13.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_13.ImageIndex = 0;
			this.buttonPoint8_13.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_13.Location = new System.Drawing.Point(2, 62);
			this.buttonPoint8_13.Name = "buttonPoint8_13";
			this.buttonPoint8_13.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_13.TabIndex = 0;
			this.buttonPoint8_13.TabStop = false;
			this.buttonPoint8_13.Tag = "crossPoint8_13";
			this.buttonPoint8_13.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_14
			// 
			this.buttonPoint6_14.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_14.ImageIndex = 0;
			this.buttonPoint6_14.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_14.Location = new System.Drawing.Point(36, 22);
			this.buttonPoint6_14.Name = "buttonPoint6_14";
			this.buttonPoint6_14.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_14.TabIndex = 0;
			this.buttonPoint6_14.TabStop = false;
			this.buttonPoint6_14.Tag = "crossPoint6_14";
			this.buttonPoint6_14.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_14
			// 
			this.buttonPoint5_14.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_14.ImageIndex = 0;
			this.buttonPoint5_14.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_14.Location = new System.Drawing.Point(36, 2);
			this.buttonPoint5_14.Name = "buttonPoint5_14";
			this.buttonPoint5_14.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_14.TabIndex = 0;
			this.buttonPoint5_14.TabStop = false;
			this.buttonPoint5_14.Tag = "crossPoint5_14";
			this.buttonPoint5_14.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_14
			// 
			this.buttonPoint7_14.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_14.ImageIndex = 0;
			this.buttonPoint7_14.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_14.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint7_14.Name = "buttonPoint7_14";
			this.buttonPoint7_14.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_14.TabIndex = 0;
			this.buttonPoint7_14.TabStop = false;
			this.buttonPoint7_14.Tag = "crossPoint7_14";
			this.buttonPoint7_14.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_14
			// 
			this.buttonPoint8_14.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_14.ImageIndex = 0;
			this.buttonPoint8_14.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_14.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint8_14.Name = "buttonPoint8_14";
			this.buttonPoint8_14.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_14.TabIndex = 0;
			this.buttonPoint8_14.TabStop = false;
			this.buttonPoint8_14.Tag = "crossPoint8_14";
			this.buttonPoint8_14.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_15
			// 
			this.buttonPoint5_15.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_15.ImageIndex = 0;
			this.buttonPoint5_15.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_15.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint5_15.Name = "buttonPoint5_15";
			this.buttonPoint5_15.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_15.TabIndex = 0;
			this.buttonPoint5_15.TabStop = false;
			this.buttonPoint5_15.Tag = "crossPoint5_15";
			this.buttonPoint5_15.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_15
			// 
			this.buttonPoint7_15.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_15.ImageIndex = 0;
			this.buttonPoint7_15.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_15.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint7_15.Name = "buttonPoint7_15";
			this.buttonPoint7_15.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_15.TabIndex = 0;
			this.buttonPoint7_15.TabStop = false;
			this.buttonPoint7_15.Tag = "crossPoint7_15";
			this.buttonPoint7_15.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_15
			// 
			this.buttonPoint8_15.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_15.ImageIndex = 0;
			this.buttonPoint8_15.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_15.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint8_15.Name = "buttonPoint8_15";
			this.buttonPoint8_15.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_15.TabIndex = 0;
			this.buttonPoint8_15.TabStop = false;
			this.buttonPoint8_15.Tag = "crossPoint8_15";
			this.buttonPoint8_15.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_15
			// 
			this.buttonPoint6_15.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_15.ImageIndex = 0;
			this.buttonPoint6_15.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_15.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint6_15.Name = "buttonPoint6_15";
			this.buttonPoint6_15.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_15.TabIndex = 0;
			this.buttonPoint6_15.TabStop = false;
			this.buttonPoint6_15.Tag = "crossPoint6_15";
			this.buttonPoint6_15.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_16
			// 
			this.buttonPoint7_16.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_16.ImageIndex = 0;
			this.buttonPoint7_16.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_16.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint7_16.Name = "buttonPoint7_16";
			this.buttonPoint7_16.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_16.TabIndex = 0;
			this.buttonPoint7_16.TabStop = false;
			this.buttonPoint7_16.Tag = "crossPoint7_16";
			this.buttonPoint7_16.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_16
			// 
			this.buttonPoint6_16.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_16.ImageIndex = 0;
			this.buttonPoint6_16.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_16.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint6_16.Name = "buttonPoint6_16";
			this.buttonPoint6_16.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_16.TabIndex = 0;
			this.buttonPoint6_16.TabStop = false;
			this.buttonPoint6_16.Tag = "crossPoint6_16";
			this.buttonPoint6_16.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_16
			// 
			this.buttonPoint5_16.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_16.ImageIndex = 0;
			this.buttonPoint5_16.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_16.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint5_16.Name = "buttonPoint5_16";
			this.buttonPoint5_16.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_16.TabIndex = 0;
			this.buttonPoint5_16.TabStop = false;
			this.buttonPoint5_16.Tag = "crossPoint5_16";
			this.buttonPoint5_16.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_16
			// 
			this.buttonPoint8_16.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_16.ImageIndex = 0;
			this.buttonPoint8_16.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_16.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint8_16.Name = "buttonPoint8_16";
			this.buttonPoint8_16.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_16.TabIndex = 0;
			this.buttonPoint8_16.TabStop = false;
			this.buttonPoint8_16.Tag = "crossPoint8_16";
			this.buttonPoint8_16.UseVisualStyleBackColor = false;
			// 
			// panelPoint5_9_8_12
			// 
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_9);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_9);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_9);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_9);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_10);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_10);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_10);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_10);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_11);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_11);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_11);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_11);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint7_12);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint6_12);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint5_12);
			this.panelPoint5_9_8_12.Controls.Add(this.buttonPoint8_12);
			this.panelPoint5_9_8_12.Location = new System.Drawing.Point(388, 180);
			this.panelPoint5_9_8_12.Name = "panelPoint5_9_8_12";
			this.panelPoint5_9_8_12.Size = new System.Drawing.Size(137, 80);
			this.panelPoint5_9_8_12.TabIndex = 0;
			// 
			// buttonPoint6_9
			// 
			this.buttonPoint6_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_9.ImageIndex = 0;
			this.buttonPoint6_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_9.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint6_9.Name = "buttonPoint6_9";
			this.buttonPoint6_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_9.TabIndex = 0;
			this.buttonPoint6_9.TabStop = false;
			this.buttonPoint6_9.Tag = "crossPoint6_9";
			this.buttonPoint6_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_9
			// 
			this.buttonPoint5_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_9.ImageIndex = 0;
			this.buttonPoint5_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_9.Location = new System.Drawing.Point(2, 2);
			this.buttonPoint5_9.Name = "buttonPoint5_9";
			this.buttonPoint5_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_9.TabIndex = 0;
			this.buttonPoint5_9.TabStop = false;
			this.buttonPoint5_9.Tag = "crossPoint5_9";
			this.buttonPoint5_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_9
			// 
			this.buttonPoint7_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_9.ImageIndex = 0;
			this.buttonPoint7_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_9.Location = new System.Drawing.Point(2, 42);
			this.buttonPoint7_9.Name = "buttonPoint7_9";
			this.buttonPoint7_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_9.TabIndex = 0;
			this.buttonPoint7_9.TabStop = false;
			this.buttonPoint7_9.Tag = "crossPoint7_9";
			this.buttonPoint7_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_9
			// 
			this.buttonPoint8_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_9.ImageIndex = 0;
			this.buttonPoint8_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_9.Location = new System.Drawing.Point(2, 62);
			this.buttonPoint8_9.Name = "buttonPoint8_9";
			this.buttonPoint8_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_9.TabIndex = 0;
			this.buttonPoint8_9.TabStop = false;
			this.buttonPoint8_9.Tag = "crossPoint8_9";
			this.buttonPoint8_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_10
			// 
			this.buttonPoint6_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_10.ImageIndex = 0;
			this.buttonPoint6_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_10.Location = new System.Drawing.Point(36, 22);
			this.buttonPoint6_10.Name = "buttonPoint6_10";
			this.buttonPoint6_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_10.TabIndex = 0;
			this.buttonPoint6_10.TabStop = false;
			this.buttonPoint6_10.Tag = "crossPoint6_10";
			this.buttonPoint6_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_10
			// 
			this.buttonPoint5_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_10.ImageIndex = 0;
			this.buttonPoint5_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_10.Location = new System.Drawing.Point(36, 2);
			this.buttonPoint5_10.Name = "buttonPoint5_10";
			this.buttonPoint5_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_10.TabIndex = 0;
			this.buttonPoint5_10.TabStop = false;
			this.buttonPoint5_10.Tag = "crossPoint5_10";
			this.buttonPoint5_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_10
			// 
			this.buttonPoint7_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_10.ImageIndex = 0;
			this.buttonPoint7_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_10.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint7_10.Name = "buttonPoint7_10";
			this.buttonPoint7_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_10.TabIndex = 0;
			this.buttonPoint7_10.TabStop = false;
			this.buttonPoint7_10.Tag = "crossPoint7_10";
			this.buttonPoint7_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_10
			// 
			this.buttonPoint8_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_10.ImageIndex = 0;
			this.buttonPoint8_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_10.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint8_10.Name = "buttonPoint8_10";
			this.buttonPoint8_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_10.TabIndex = 0;
			this.buttonPoint8_10.TabStop = false;
			this.buttonPoint8_10.Tag = "crossPoint8_10";
			this.buttonPoint8_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_11
			// 
			this.buttonPoint5_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_11.ImageIndex = 0;
			this.buttonPoint5_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_11.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint5_11.Name = "buttonPoint5_11";
			this.buttonPoint5_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_11.TabIndex = 0;
			this.buttonPoint5_11.TabStop = false;
			this.buttonPoint5_11.Tag = "crossPoint5_11";
			this.buttonPoint5_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_11
			// 
			this.buttonPoint7_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_11.ImageIndex = 0;
			this.buttonPoint7_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_11.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint7_11.Name = "buttonPoint7_11";
			this.buttonPoint7_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_11.TabIndex = 0;
			this.buttonPoint7_11.TabStop = false;
			this.buttonPoint7_11.Tag = "crossPoint7_11";
			this.buttonPoint7_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_11
			// 
			this.buttonPoint8_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_11.ImageIndex = 0;
			this.buttonPoint8_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_11.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint8_11.Name = "buttonPoint8_11";
			this.buttonPoint8_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_11.TabIndex = 0;
			this.buttonPoint8_11.TabStop = false;
			this.buttonPoint8_11.Tag = "crossPoint8_11";
			this.buttonPoint8_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_11
			// 
			this.buttonPoint6_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_11.ImageIndex = 0;
			this.buttonPoint6_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_11.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint6_11.Name = "buttonPoint6_11";
			this.buttonPoint6_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_11.TabIndex = 0;
			this.buttonPoint6_11.TabStop = false;
			this.buttonPoint6_11.Tag = "crossPoint6_11";
			this.buttonPoint6_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_12
			// 
			this.buttonPoint7_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_12.ImageIndex = 0;
			this.buttonPoint7_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_12.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint7_12.Name = "buttonPoint7_12";
			this.buttonPoint7_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_12.TabIndex = 0;
			this.buttonPoint7_12.TabStop = false;
			this.buttonPoint7_12.Tag = "crossPoint7_12";
			this.buttonPoint7_12.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_12
			// 
			this.buttonPoint6_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_12.ImageIndex = 0;
			this.buttonPoint6_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_12.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint6_12.Name = "buttonPoint6_12";
			this.buttonPoint6_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_12.TabIndex = 0;
			this.buttonPoint6_12.TabStop = false;
			this.buttonPoint6_12.Tag = "crossPoint6_12";
			this.buttonPoint6_12.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_12
			// 
			this.buttonPoint5_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_12.ImageIndex = 0;
			this.buttonPoint5_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_12.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint5_12.Name = "buttonPoint5_12";
			this.buttonPoint5_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_12.TabIndex = 0;
			this.buttonPoint5_12.TabStop = false;
			this.buttonPoint5_12.Tag = "crossPoint5_12";
			this.buttonPoint5_12.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_12
			// 
			this.buttonPoint8_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_12.ImageIndex = 0;
			this.buttonPoint8_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_12.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint8_12.Name = "buttonPoint8_12";
			this.buttonPoint8_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_12.TabIndex = 0;
			this.buttonPoint8_12.TabStop = false;
			this.buttonPoint8_12.Tag = "crossPoint8_12";
			this.buttonPoint8_12.UseVisualStyleBackColor = false;
			// 
			// panelPoint5_17_8_20
			// 
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_17);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_17);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_17);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_17);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_18);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_18);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_18);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_18);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_19);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_19);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_19);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_19);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint7_20);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint6_20);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint5_20);
			this.panelPoint5_17_8_20.Controls.Add(this.buttonPoint8_20);
			this.panelPoint5_17_8_20.Location = new System.Drawing.Point(676, 180);
			this.panelPoint5_17_8_20.Name = "panelPoint5_17_8_20";
			this.panelPoint5_17_8_20.Size = new System.Drawing.Size(137, 80);
			this.panelPoint5_17_8_20.TabIndex = 0;
			// 
			// buttonPoint6_17
			// 
			this.buttonPoint6_17.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_17.ImageIndex = 0;
			this.buttonPoint6_17.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_17.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint6_17.Name = "buttonPoint6_17";
			this.buttonPoint6_17.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_17.TabIndex = 0;
			this.buttonPoint6_17.TabStop = false;
			this.buttonPoint6_17.Tag = "crossPoint6_17";
			this.buttonPoint6_17.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_17
			// 
			this.buttonPoint5_17.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_17.ImageIndex = 0;
			this.buttonPoint5_17.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_17.Location = new System.Drawing.Point(2, 2);
			this.buttonPoint5_17.Name = "buttonPoint5_17";
			this.buttonPoint5_17.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_17.TabIndex = 0;
			this.buttonPoint5_17.TabStop = false;
			this.buttonPoint5_17.Tag = "crossPoint5_17";
			this.buttonPoint5_17.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_17
			// 
			this.buttonPoint7_17.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_17.ImageIndex = 0;
			this.buttonPoint7_17.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_17.Location = new System.Drawing.Point(2, 42);
			this.buttonPoint7_17.Name = "buttonPoint7_17";
			this.buttonPoint7_17.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_17.TabIndex = 0;
			this.buttonPoint7_17.TabStop = false;
			this.buttonPoint7_17.Tag = "crossPoint7_17";
			this.buttonPoint7_17.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_17
			// 
			this.buttonPoint8_17.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_17.ImageIndex = 0;
			this.buttonPoint8_17.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_17.Location = new System.Drawing.Point(2, 62);
			this.buttonPoint8_17.Name = "buttonPoint8_17";
			this.buttonPoint8_17.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_17.TabIndex = 0;
			this.buttonPoint8_17.TabStop = false;
			this.buttonPoint8_17.Tag = "crossPoint8_17";
			this.buttonPoint8_17.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_18
			// 
			this.buttonPoint6_18.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_18.ImageIndex = 0;
			this.buttonPoint6_18.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_18.Location = new System.Drawing.Point(36, 22);
			this.buttonPoint6_18.Name = "buttonPoint6_18";
			this.buttonPoint6_18.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_18.TabIndex = 0;
			this.buttonPoint6_18.TabStop = false;
			this.buttonPoint6_18.Tag = "crossPoint6_18";
			this.buttonPoint6_18.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_18
			// 
			this.buttonPoint5_18.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_18.ImageIndex = 0;
			this.buttonPoint5_18.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_18.Location = new System.Drawing.Point(36, 2);
			this.buttonPoint5_18.Name = "buttonPoint5_18";
			this.buttonPoint5_18.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_18.TabIndex = 0;
			this.buttonPoint5_18.TabStop = false;
			this.buttonPoint5_18.Tag = "crossPoint5_18";
			this.buttonPoint5_18.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_18
			// 
			this.buttonPoint7_18.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_18.ImageIndex = 0;
			this.buttonPoint7_18.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_18.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint7_18.Name = "buttonPoint7_18";
			this.buttonPoint7_18.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_18.TabIndex = 0;
			this.buttonPoint7_18.TabStop = false;
			this.buttonPoint7_18.Tag = "crossPoint7_18";
			this.buttonPoint7_18.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_18
			// 
			this.buttonPoint8_18.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_18.ImageIndex = 0;
			this.buttonPoint8_18.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_18.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint8_18.Name = "buttonPoint8_18";
			this.buttonPoint8_18.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_18.TabIndex = 0;
			this.buttonPoint8_18.TabStop = false;
			this.buttonPoint8_18.Tag = "crossPoint8_18";
			this.buttonPoint8_18.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_19
			// 
			this.buttonPoint5_19.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_19.ImageIndex = 0;
			this.buttonPoint5_19.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_19.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint5_19.Name = "buttonPoint5_19";
			this.buttonPoint5_19.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_19.TabIndex = 0;
			this.buttonPoint5_19.TabStop = false;
			this.buttonPoint5_19.Tag = "crossPoint5_19";
			this.buttonPoint5_19.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_19
			// 
			this.buttonPoint7_19.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_19.ImageIndex = 0;
			this.buttonPoint7_19.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_19.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint7_19.Name = "buttonPoint7_19";
			this.buttonPoint7_19.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_19.TabIndex = 0;
			this.buttonPoint7_19.TabStop = false;
			this.buttonPoint7_19.Tag = "crossPoint7_19";
			this.buttonPoint7_19.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_19
			// 
			this.buttonPoint8_19.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_19.ImageIndex = 0;
			this.buttonPoint8_19.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_19.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint8_19.Name = "buttonPoint8_19";
			this.buttonPoint8_19.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_19.TabIndex = 0;
			this.buttonPoint8_19.TabStop = false;
			this.buttonPoint8_19.Tag = "crossPoint8_19";
			this.buttonPoint8_19.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_19
			// 
			this.buttonPoint6_19.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_19.ImageIndex = 0;
			this.buttonPoint6_19.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_19.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint6_19.Name = "buttonPoint6_19";
			this.buttonPoint6_19.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_19.TabIndex = 0;
			this.buttonPoint6_19.TabStop = false;
			this.buttonPoint6_19.Tag = "crossPoint6_19";
			this.buttonPoint6_19.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_20
			// 
			this.buttonPoint7_20.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_20.ImageIndex = 0;
			this.buttonPoint7_20.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_20.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint7_20.Name = "buttonPoint7_20";
			this.buttonPoint7_20.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_20.TabIndex = 0;
			this.buttonPoint7_20.TabStop = false;
			this.buttonPoint7_20.Tag = "crossPoint7_20";
			this.buttonPoint7_20.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_20
			// 
			this.buttonPoint6_20.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_20.ImageIndex = 0;
			this.buttonPoint6_20.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_20.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint6_20.Name = "buttonPoint6_20";
			this.buttonPoint6_20.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_20.TabIndex = 0;
			this.buttonPoint6_20.TabStop = false;
			this.buttonPoint6_20.Tag = "crossPoint6_20";
			this.buttonPoint6_20.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_20
			// 
			this.buttonPoint5_20.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_20.ImageIndex = 0;
			this.buttonPoint5_20.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_20.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint5_20.Name = "buttonPoint5_20";
			this.buttonPoint5_20.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_20.TabIndex = 0;
			this.buttonPoint5_20.TabStop = false;
			this.buttonPoint5_20.Tag = "crossPoint5_20";
			this.buttonPoint5_20.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_20
			// 
			this.buttonPoint8_20.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_20.ImageIndex = 0;
			this.buttonPoint8_20.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_20.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint8_20.Name = "buttonPoint8_20";
			this.buttonPoint8_20.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_20.TabIndex = 0;
			this.buttonPoint8_20.TabStop = false;
			this.buttonPoint8_20.Tag = "crossPoint8_20";
			this.buttonPoint8_20.UseVisualStyleBackColor = false;
			// 
			// panelPoint5_21_8_24
			// 
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_21);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_21);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_21);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_21);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_22);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_22);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_22);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_22);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_23);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_23);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_23);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_23);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint7_24);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint6_24);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint5_24);
			this.panelPoint5_21_8_24.Controls.Add(this.buttonPoint8_24);
			this.panelPoint5_21_8_24.Location = new System.Drawing.Point(820, 180);
			this.panelPoint5_21_8_24.Name = "panelPoint5_21_8_24";
			this.panelPoint5_21_8_24.Size = new System.Drawing.Size(137, 80);
			this.panelPoint5_21_8_24.TabIndex = 0;
			// 
			// buttonPoint6_21
			// 
			this.buttonPoint6_21.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_21.ImageIndex = 0;
			this.buttonPoint6_21.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_21.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint6_21.Name = "buttonPoint6_21";
			this.buttonPoint6_21.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_21.TabIndex = 0;
			this.buttonPoint6_21.TabStop = false;
			this.buttonPoint6_21.Tag = "crossPoint6_21";
			this.buttonPoint6_21.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_21
			// 
			this.buttonPoint5_21.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_21.ImageIndex = 0;
			this.buttonPoint5_21.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_21.Location = new System.Drawing.Point(2, 2);
			this.buttonPoint5_21.Name = "buttonPoint5_21";
			this.buttonPoint5_21.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_21.TabIndex = 0;
			this.buttonPoint5_21.TabStop = false;
			this.buttonPoint5_21.Tag = "crossPoint5_21";
			this.buttonPoint5_21.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_21
			// 
			this.buttonPoint7_21.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_21.ImageIndex = 0;
			this.buttonPoint7_21.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_21.Location = new System.Drawing.Point(2, 42);
			this.buttonPoint7_21.Name = "buttonPoint7_21";
			this.buttonPoint7_21.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_21.TabIndex = 0;
			this.buttonPoint7_21.TabStop = false;
			this.buttonPoint7_21.Tag = "crossPoint7_21";
			this.buttonPoint7_21.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_21
			// 
			this.buttonPoint8_21.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_21.ImageIndex = 0;
			this.buttonPoint8_21.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_21.Location = new System.Drawing.Point(2, 62);
			this.buttonPoint8_21.Name = "buttonPoint8_21";
			this.buttonPoint8_21.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_21.TabIndex = 0;
			this.buttonPoint8_21.TabStop = false;
			this.buttonPoint8_21.Tag = "crossPoint8_21";
			this.buttonPoint8_21.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_22
			// 
			this.buttonPoint6_22.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_22.ImageIndex = 0;
			this.buttonPoint6_22.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_22.Location = new System.Drawing.Point(36, 22);
			this.buttonPoint6_22.Name = "buttonPoint6_22";
			this.buttonPoint6_22.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_22.TabIndex = 0;
			this.buttonPoint6_22.TabStop = false;
			this.buttonPoint6_22.Tag = "crossPoint6_22";
			this.buttonPoint6_22.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_22
			// 
			this.buttonPoint5_22.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_22.ImageIndex = 0;
			this.buttonPoint5_22.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_22.Location = new System.Drawing.Point(36, 2);
			this.buttonPoint5_22.Name = "buttonPoint5_22";
			this.buttonPoint5_22.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_22.TabIndex = 0;
			this.buttonPoint5_22.TabStop = false;
			this.buttonPoint5_22.Tag = "crossPoint5_22";
			this.buttonPoint5_22.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_22
			// 
			this.buttonPoint7_22.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_22.ImageIndex = 0;
			this.buttonPoint7_22.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_22.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint7_22.Name = "buttonPoint7_22";
			this.buttonPoint7_22.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_22.TabIndex = 0;
			this.buttonPoint7_22.TabStop = false;
			this.buttonPoint7_22.Tag = "crossPoint7_22";
			this.buttonPoint7_22.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_22
			// 
			this.buttonPoint8_22.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_22.ImageIndex = 0;
			this.buttonPoint8_22.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_22.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint8_22.Name = "buttonPoint8_22";
			this.buttonPoint8_22.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_22.TabIndex = 0;
			this.buttonPoint8_22.TabStop = false;
			this.buttonPoint8_22.Tag = "crossPoint8_22";
			this.buttonPoint8_22.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_23
			// 
			this.buttonPoint5_23.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_23.ImageIndex = 0;
			this.buttonPoint5_23.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_23.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint5_23.Name = "buttonPoint5_23";
			this.buttonPoint5_23.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_23.TabIndex = 0;
			this.buttonPoint5_23.TabStop = false;
			this.buttonPoint5_23.Tag = "crossPoint5_23";
			this.buttonPoint5_23.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_23
			// 
			this.buttonPoint7_23.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_23.ImageIndex = 0;
			this.buttonPoint7_23.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_23.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint7_23.Name = "buttonPoint7_23";
			this.buttonPoint7_23.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_23.TabIndex = 0;
			this.buttonPoint7_23.TabStop = false;
			this.buttonPoint7_23.Tag = "crossPoint7_23";
			this.buttonPoint7_23.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_23
			// 
			this.buttonPoint8_23.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_23.ImageIndex = 0;
			this.buttonPoint8_23.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_23.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint8_23.Name = "buttonPoint8_23";
			this.buttonPoint8_23.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_23.TabIndex = 0;
			this.buttonPoint8_23.TabStop = false;
			this.buttonPoint8_23.Tag = "crossPoint8_23";
			this.buttonPoint8_23.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_23
			// 
			this.buttonPoint6_23.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_23.ImageIndex = 0;
			this.buttonPoint6_23.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_23.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint6_23.Name = "buttonPoint6_23";
			this.buttonPoint6_23.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_23.TabIndex = 0;
			this.buttonPoint6_23.TabStop = false;
			this.buttonPoint6_23.Tag = "crossPoint6_23";
			this.buttonPoint6_23.UseVisualStyleBackColor = false;
			// 
			// buttonPoint7_24
			// 
			this.buttonPoint7_24.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint7_24.ImageIndex = 0;
			this.buttonPoint7_24.ImageList = this.imageListCrossPoint;
			this.buttonPoint7_24.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint7_24.Name = "buttonPoint7_24";
			this.buttonPoint7_24.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint7_24.TabIndex = 0;
			this.buttonPoint7_24.TabStop = false;
			this.buttonPoint7_24.Tag = "crossPoint7_24";
			this.buttonPoint7_24.UseVisualStyleBackColor = false;
			// 
			// buttonPoint6_24
			// 
			this.buttonPoint6_24.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint6_24.ImageIndex = 0;
			this.buttonPoint6_24.ImageList = this.imageListCrossPoint;
			this.buttonPoint6_24.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint6_24.Name = "buttonPoint6_24";
			this.buttonPoint6_24.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint6_24.TabIndex = 0;
			this.buttonPoint6_24.TabStop = false;
			this.buttonPoint6_24.Tag = "crossPoint6_24";
			this.buttonPoint6_24.UseVisualStyleBackColor = false;
			// 
			// buttonPoint5_24
			// 
			this.buttonPoint5_24.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint5_24.ImageIndex = 0;
			this.buttonPoint5_24.ImageList = this.imageListCrossPoint;
			this.buttonPoint5_24.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint5_24.Name = "buttonPoint5_24";
			this.buttonPoint5_24.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint5_24.TabIndex = 0;
			this.buttonPoint5_24.TabStop = false;
			this.buttonPoint5_24.Tag = "crossPoint5_24";
			this.buttonPoint5_24.UseVisualStyleBackColor = false;
			// 
			// buttonPoint8_24
			// 
			this.buttonPoint8_24.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint8_24.ImageIndex = 0;
			this.buttonPoint8_24.ImageList = this.imageListCrossPoint;
			this.buttonPoint8_24.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint8_24.Name = "buttonPoint8_24";
			this.buttonPoint8_24.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint8_24.TabIndex = 0;
			this.buttonPoint8_24.TabStop = false;
			this.buttonPoint8_24.Tag = "crossPoint8_24";
			this.buttonPoint8_24.UseVisualStyleBackColor = false;
			// 
			// panelPoint9_1_12_4
			// 
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_1);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_1);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_1);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_1);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_2);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_2);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_2);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_2);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_3);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_3);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_3);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_3);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint11_4);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint10_4);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint9_4);
			this.panelPoint9_1_12_4.Controls.Add(this.buttonPoint12_4);
			this.panelPoint9_1_12_4.Location = new System.Drawing.Point(100, 266);
			this.panelPoint9_1_12_4.Name = "panelPoint9_1_12_4";
			this.panelPoint9_1_12_4.Size = new System.Drawing.Size(137, 80);
			this.panelPoint9_1_12_4.TabIndex = 0;
			// 
			// buttonPoint10_1
			// 
			this.buttonPoint10_1.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint10_1.ImageIndex = 0;
			this.buttonPoint10_1.ImageList = this.imageListCrossPoint;
			this.buttonPoint10_1.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint10_1.Name = "buttonPoint10_1";
			this.buttonPoint10_1.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint10_1.TabIndex = 0;
			this.buttonPoint10_1.TabStop = false;
			this.buttonPoint10_1.Tag = "crossPoint10_1";
			this.buttonPoint10_1.UseVisualStyleBackColor = false;
			// 
			// buttonPoint9_1
			// 
			this.buttonPoint9_1.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint9_1.ImageIndex = 0;
			this.buttonPoint9_1.ImageList = this.imageListCrossPoint;
			this.buttonPoint9_1.Location = new System.Drawing.Point(2, 2);
			this.buttonPoint9_1.Name = "buttonPoint9_1";
			this.buttonPoint9_1.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint9_1.TabIndex = 0;
			this.buttonPoint9_1.TabStop = false;
			this.buttonPoint9_1.Tag = "crossPoint9_1";
			this.buttonPoint9_1.UseVisualStyleBackColor = false;
			// 
			// buttonPoint11_1
			// 
			this.buttonPoint11_1.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint11_1.ImageIndex = 0;
			this.buttonPoint11_1.ImageList = this.imageListCrossPoint;
			this.buttonPoint11_1.Location = new System.Drawing.Point(2, 42);
			this.buttonPoint11_1.Name = "buttonPoint11_1";
			this.buttonPoint11_1.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint11_1.TabIndex = 0;
			this.buttonPoint11_1.TabStop = false;
			this.buttonPoint11_1.Tag = "crossPoint11_1";
			this.buttonPoint11_1.UseVisualStyleBackColor = false;
			// 
			// buttonPoint12_1
			// 
			this.buttonPoint12_1.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint12_1.ImageIndex = 0;
			this.buttonPoint12_1.ImageList = this.imageListCrossPoint;
			this.buttonPoint12_1.Location = new System.Drawing.Point(2, 62);
			this.buttonPoint12_1.Name = "buttonPoint12_1";
			this.buttonPoint12_1.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint12_1.TabIndex = 0;
			this.buttonPoint12_1.TabStop = false;
			this.buttonPoint12_1.Tag = "crossPoint12_1";
			this.buttonPoint12_1.UseVisualStyleBackColor = false;
			// 
			// buttonPoint10_2
			// 
			this.buttonPoint10_2.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint10_2.ImageIndex = 0;
			this.buttonPoint10_2.ImageList = this.imageListCrossPoint;
			this.buttonPoint10_2.Location = new System.Drawing.Point(36, 22);
			this.buttonPoint10_2.Name = "buttonPoint10_2";
			this.buttonPoint10_2.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint10_2.TabIndex = 0;
			this.buttonPoint10_2.TabStop = false;
			this.buttonPoint10_2.Tag = "crossPoint10_2";
			this.buttonPoint10_2.UseVisualStyleBackColor = false;
			// 
			// buttonPoint9_2
			// 
			this.buttonPoint9_2.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint9_2.ImageIndex = 0;
			this.buttonPoint9_2.ImageList = this.imageListCrossPoint;
			this.buttonPoint9_2.Location = new System.Drawing.Point(36, 2);
			this.buttonPoint9_2.Name = "buttonPoint9_2";
			this.buttonPoint9_2.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint9_2.TabIndex = 0;
			this.buttonPoint9_2.TabStop = false;
			this.buttonPoint9_2.Tag = "crossPoint9_2";
			this.buttonPoint9_2.UseVisualStyleBackColor = false;
			// 
			// buttonPoint11_2
			// 
			this.buttonPoint11_2.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint11_2.ImageIndex = 0;
			this.buttonPoint11_2.ImageList = this.imageListCrossPoint;
			this.buttonPoint11_2.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint11_2.Name = "buttonPoint11_2";
			this.buttonPoint11_2.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint11_2.TabIndex = 0;
			this.buttonPoint11_2.TabStop = false;
			this.buttonPoint11_2.Tag = "crossPoint11_2";
			this.buttonPoint11_2.UseVisualStyleBackColor = false;
			// 
			// buttonPoint12_2
			// 
			this.buttonPoint12_2.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint12_2.ImageIndex = 0;
			this.buttonPoint12_2.ImageList = this.imageListCrossPoint;
			this.buttonPoint12_2.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint12_2.Name = "buttonPoint12_2";
			this.buttonPoint12_2.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint12_2.TabIndex = 0;
			this.buttonPoint12_2.TabStop = false;
			this.buttonPoint12_2.Tag = "crossPoint12_2";
			this.buttonPoint12_2.UseVisualStyleBackColor = false;
			// 
			// buttonPoint9_3
			// 
			this.buttonPoint9_3.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint9_3.ImageIndex = 0;
			this.buttonPoint9_3.ImageList = this.imageListCrossPoint;
			this.buttonPoint9_3.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint9_3.Name = "buttonPoint9_3";
			this.buttonPoint9_3.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint9_3.TabIndex = 0;
			this.buttonPoint9_3.TabStop = false;
			this.buttonPoint9_3.Tag = "crossPoint9_3";
			this.buttonPoint9_3.UseVisualStyleBackColor = false;
			// 
			// buttonPoint11_3
			// 
			this.buttonPoint11_3.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint11_3.ImageIndex = 0;
			this.buttonPoint11_3.ImageList = this.imageListCrossPoint;
			this.buttonPoint11_3.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint11_3.Name = "buttonPoint11_3";
			this.buttonPoint11_3.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint11_3.TabIndex = 0;
			this.buttonPoint11_3.TabStop = false;
			this.buttonPoint11_3.Tag = "crossPoint11_3";
			this.buttonPoint11_3.UseVisualStyleBackColor = false;
			// 
			// buttonPoint12_3
			// 
			this.buttonPoint12_3.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint12_3.ImageIndex = 0;
			this.buttonPoint12_3.ImageList = this.imageListCrossPoint;
			this.buttonPoint12_3.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint12_3.Name = "buttonPoint12_3";
			this.buttonPoint12_3.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint12_3.TabIndex = 0;
			this.buttonPoint12_3.TabStop = false;
			this.buttonPoint12_3.Tag = "crossPoint12_3";
			this.buttonPoint12_3.UseVisualStyleBackColor = false;
			// 
			// buttonPoint10_3
			// 
			this.buttonPoint10_3.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint10_3.ImageIndex = 0;
			this.buttonPoint10_3.ImageList = this.imageListCrossPoint;
			this.buttonPoint10_3.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint10_3.Name = "buttonPoint10_3";
			this.buttonPoint10_3.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint10_3.TabIndex = 0;
			this.buttonPoint10_3.TabStop = false;
			this.buttonPoint10_3.Tag = "crossPoint10_3";
			this.buttonPoint10_3.UseVisualStyleBackColor = false;
			// 
			// buttonPoint11_4
			// 
			this.buttonPoint11_4.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint11_4.ImageIndex = 0;
			this.buttonPoint11_4.ImageList = this.imageListCrossPoint;
			this.buttonPoint11_4.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint11_4.Name = "buttonPoint11_4";
			this.buttonPoint11_4.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint11_4.TabIndex = 0;
			this.buttonPoint11_4.TabStop = false;
			this.buttonPoint11_4.Tag = "crossPoint11_4";
			this.buttonPoint11_4.UseVisualStyleBackColor = false;
			// 
			// buttonPoint10_4
			// 
			this.buttonPoint10_4.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint10_4.ImageIndex = 0;
			this.buttonPoint10_4.ImageList = this.imageListCrossPoint;
			this.buttonPoint10_4.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint10_4.Name = "buttonPoint10_4";
			this.buttonPoint10_4.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint10_4.TabIndex = 0;
			this.buttonPoint10_4.TabStop = false;
			this.buttonPoint10_4.Tag = "crossPoint10_4";
			this.buttonPoint10_4.UseVisualStyleBackColor = false;
			// 
			// buttonPoint9_4
			// 
			this.buttonPoint9_4.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint9_4.ImageIndex = 0;
			this.buttonPoint9_4.ImageList = this.imageListCrossPoint;
			this.buttonPoint9_4.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint9_4.Name = "buttonPoint9_4";
			this.buttonPoint9_4.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint9_4.TabIndex = 0;
			this.buttonPoint9_4.TabStop = false;
			this.buttonPoint9_4.Tag = "crossPoint9_4";
			this.buttonPoint9_4.UseVisualStyleBackColor = false;
			// 
			// buttonPoint12_4
			// 
			this.buttonPoint12_4.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint12_4.ImageIndex = 0;
			this.buttonPoint12_4.ImageList = this.imageListCrossPoint;
			this.buttonPoint12_4.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint12_4.Name = "buttonPoint12_4";
			this.buttonPoint12_4.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint12_4.TabIndex = 0;
			this.buttonPoint12_4.TabStop = false;
			this.buttonPoint12_4.Tag = "crossPoint12_4";
			this.buttonPoint12_4.UseVisualStyleBackColor = false;
			// 
			// panelPoint9_5_12_8
			// 
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_5);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_5);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_5);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_5);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint10_6);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_6);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_6);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint12_6);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint9_7);
			this.panelPoint9_5_12_8.Controls.Add(this.buttonPoint11_7);
		}
    }
}
