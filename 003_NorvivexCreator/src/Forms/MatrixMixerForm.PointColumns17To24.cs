/*
 * Lays out crosspoint buttons for columns 17 to 24, sixteen to each four-by-four panel.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Norvivex.Creator;
using Northwoods.Go;

namespace Norvivex.Creator.Forms {
    public partial class MatrixMixerForm : AbstractForm {

        /// <summary>
        /// Inside a panel, the column number sets a button's y offset and the row number sets its x
        /// offset.
        /// </summary>
        private void InitializeComponentPart7() {
            //
            // buttonPoint19_5 -- Col_19 & Row 5
            //
            this.buttonPoint19_5.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint19_5.Name = "buttonPoint19_5";
            this.buttonPoint19_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_5.TabIndex = 0;
            this.buttonPoint19_5.TabStop = false;
            this.buttonPoint19_5.Tag = "crossPoint19_5";
            this.buttonPoint19_5.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_5 -- Col_20 & Row 5
            //
            this.buttonPoint20_5.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_5.ImageIndex = 0;
            this.buttonPoint20_5.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_5.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint20_5.Name = "buttonPoint20_5";
            this.buttonPoint20_5.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_5.TabIndex = 0;
            this.buttonPoint20_5.TabStop = false;
            this.buttonPoint20_5.Tag = "crossPoint20_5";
            this.buttonPoint20_5.UseVisualStyleBackColor = false;

            //
            // buttonPoint18_6 -- Col_18 & Row 6
            //
            this.buttonPoint18_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_6.ImageIndex = 0;
            this.buttonPoint18_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_6.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint18_6.Name = "buttonPoint18_6";
            this.buttonPoint18_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_6.TabIndex = 0;
            this.buttonPoint18_6.TabStop = false;
            this.buttonPoint18_6.Tag = "crossPoint18_6";
            this.buttonPoint18_6.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_6 -- Col_17 & Row 6
            //
            this.buttonPoint17_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_6.ImageIndex = 0;
            this.buttonPoint17_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_6.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint17_6.Name = "buttonPoint17_6";
            this.buttonPoint17_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_6.TabIndex = 0;
            this.buttonPoint17_6.TabStop = false;
            this.buttonPoint17_6.Tag = "crossPoint17_6";
            this.buttonPoint17_6.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_6 -- Col_19 & Row 6
            //
            this.buttonPoint19_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_6.ImageIndex = 0;
            this.buttonPoint19_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_6.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint19_6.Name = "buttonPoint19_6";
            this.buttonPoint19_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_6.TabIndex = 0;
            this.buttonPoint19_6.TabStop = false;
            this.buttonPoint19_6.Tag = "crossPoint19_6";
            this.buttonPoint19_6.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_6 -- Col_20 & Row 6
            //
            this.buttonPoint20_6.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_6.ImageIndex = 0;
            this.buttonPoint20_6.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_6.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint20_6.Name = "buttonPoint20_6";
            this.buttonPoint20_6.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_6.TabIndex = 0;
            this.buttonPoint20_6.TabStop = false;
            this.buttonPoint20_6.Tag = "crossPoint20_6";
            this.buttonPoint20_6.UseVisualStyleBackColor = false;

            //
            // buttonPoint17_7 -- Col_17 & Row 7
            //
            this.buttonPoint17_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_7.ImageIndex = 0;
            this.buttonPoint17_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_7.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint17_7.Name = "buttonPoint17_7";
            this.buttonPoint17_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_7.TabIndex = 0;
            this.buttonPoint17_7.TabStop = false;
            this.buttonPoint17_7.Tag = "crossPoint17_7";
            this.buttonPoint17_7.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_7 -- Col_19 & Row 7
            //
            this.buttonPoint19_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_7.ImageIndex = 0;
            this.buttonPoint19_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_7.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint19_7.Name = "buttonPoint19_7";
            this.buttonPoint19_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_7.TabIndex = 0;
            this.buttonPoint19_7.TabStop = false;
            this.buttonPoint19_7.Tag = "crossPoint19_7";
            this.buttonPoint19_7.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_7 -- Col_20 & Row 7
            //
            this.buttonPoint20_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_7.ImageIndex = 0;
            this.buttonPoint20_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_7.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint20_7.Name = "buttonPoint20_7";
            this.buttonPoint20_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_7.TabIndex = 0;
            this.buttonPoint20_7.TabStop = false;
            this.buttonPoint20_7.Tag = "crossPoint20_7";
            this.buttonPoint20_7.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_7 -- Col_18 & Row 7
            //
            this.buttonPoint18_7.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_7.ImageIndex = 0;
            this.buttonPoint18_7.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_7.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint18_7.Name = "buttonPoint18_7";
            this.buttonPoint18_7.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_7.TabIndex = 0;
            this.buttonPoint18_7.TabStop = false;
            this.buttonPoint18_7.Tag = "crossPoint18_7";
            this.buttonPoint18_7.UseVisualStyleBackColor = false;

            //
            // buttonPoint19_8 -- Col_19 & Row 8
            //
            this.buttonPoint19_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_8.ImageIndex = 0;
            this.buttonPoint19_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_8.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint19_8.Name = "buttonPoint19_8";
            this.buttonPoint19_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_8.TabIndex = 0;
            this.buttonPoint19_8.TabStop = false;
            this.buttonPoint19_8.Tag = "crossPoint19_8";
            this.buttonPoint19_8.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_8 -- Col_18 & Row 8
            //
            this.buttonPoint18_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_8.ImageIndex = 0;
            this.buttonPoint18_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_8.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint18_8.Name = "buttonPoint18_8";
            this.buttonPoint18_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_8.TabIndex = 0;
            this.buttonPoint18_8.TabStop = false;
            this.buttonPoint18_8.Tag = "crossPoint18_8";
            this.buttonPoint18_8.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_8 -- Col_17 & Row 8
            //
            this.buttonPoint17_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_8.ImageIndex = 0;
            this.buttonPoint17_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_8.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint17_8.Name = "buttonPoint17_8";
            this.buttonPoint17_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_8.TabIndex = 0;
            this.buttonPoint17_8.TabStop = false;
            this.buttonPoint17_8.Tag = "crossPoint17_8";
            this.buttonPoint17_8.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_8 -- Col_20 & Row 8
            //
            this.buttonPoint20_8.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_8.ImageIndex = 0;
            this.buttonPoint20_8.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_8.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint20_8.Name = "buttonPoint20_8";
            this.buttonPoint20_8.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_8.TabIndex = 0;
            this.buttonPoint20_8.TabStop = false;
            this.buttonPoint20_8.Tag = "crossPoint20_8";
            this.buttonPoint20_8.UseVisualStyleBackColor = false;

            #region panelPoint17_9_20_12 [Col_17~Col_20 VS Row_9~Row_12]
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint18_9);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint17_9);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint19_9);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint20_9);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint18_10);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint17_10);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint19_10);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint20_10);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint17_11);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint19_11);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint20_11);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint18_11);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint19_12);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint18_12);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint17_12);
            this.panelPoint17_9_20_12.Controls.Add(this.buttonPoint20_12);
            // 
            // panelPoint17_9_20_12
            // 
            this.panelPoint17_9_20_12.Location = new System.Drawing.Point(336, 396);
            this.panelPoint17_9_20_12.Name = "panelPoint17_9_20_12";
            this.panelPoint17_9_20_12.Size = new System.Drawing.Size(137, 80);
            this.panelPoint17_9_20_12.TabIndex = 0;
            //
            // buttonPoint18_9 -- Col_18 & Row 9
            //
            this.buttonPoint18_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_9.ImageIndex = 0;
            this.buttonPoint18_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_9.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint18_9.Name = "buttonPoint18_9";
            this.buttonPoint18_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_9.TabIndex = 0;
            this.buttonPoint18_9.TabStop = false;
            this.buttonPoint18_9.Tag = "crossPoint18_9";
            this.buttonPoint18_9.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_9 -- Col_17 & Row 9
            //
            this.buttonPoint17_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_9.ImageIndex = 0;
            this.buttonPoint17_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_9.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint17_9.Name = "buttonPoint17_9";
            this.buttonPoint17_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_9.TabIndex = 0;
            this.buttonPoint17_9.TabStop = false;
            this.buttonPoint17_9.Tag = "crossPoint17_9";
            this.buttonPoint17_9.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_9 -- Col_19 & Row 9
            //
            this.buttonPoint19_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_9.ImageIndex = 0;
            this.buttonPoint19_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_9.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint19_9.Name = "buttonPoint19_9";
            this.buttonPoint19_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_9.TabIndex = 0;
            this.buttonPoint19_9.TabStop = false;
            this.buttonPoint19_9.Tag = "crossPoint19_9";
            this.buttonPoint19_9.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_9 -- Col_20 & Row 9
            //
            this.buttonPoint20_9.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_9.ImageIndex = 0;
            this.buttonPoint20_9.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_9.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint20_9.Name = "buttonPoint20_9";
            this.buttonPoint20_9.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_9.TabIndex = 0;
            this.buttonPoint20_9.TabStop = false;
            this.buttonPoint20_9.Tag = "crossPoint20_9";
            this.buttonPoint20_9.UseVisualStyleBackColor = false;

            //
            // buttonPoint18_10 -- Col_18 & Row 10
            //
            this.buttonPoint18_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_10.ImageIndex = 0;
            this.buttonPoint18_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_10.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint18_10.Name = "buttonPoint18_10";
            this.buttonPoint18_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_10.TabIndex = 0;
            this.buttonPoint18_10.TabStop = false;
            this.buttonPoint18_10.Tag = "crossPoint18_10";
            this.buttonPoint18_10.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_10 -- Col_17 & Row 10
            //
            this.buttonPoint17_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_10.ImageIndex = 0;
            this.buttonPoint17_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_10.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint17_10.Name = "buttonPoint17_10";
            this.buttonPoint17_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_10.TabIndex = 0;
            this.buttonPoint17_10.TabStop = false;
            this.buttonPoint17_10.Tag = "crossPoint17_10";
            this.buttonPoint17_10.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_10 -- Col_19 & Row 10
            //
            this.buttonPoint19_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_10.ImageIndex = 0;
            this.buttonPoint19_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_10.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint19_10.Name = "buttonPoint19_10";
            this.buttonPoint19_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_10.TabIndex = 0;
            this.buttonPoint19_10.TabStop = false;
            this.buttonPoint19_10.Tag = "crossPoint19_10";
            this.buttonPoint19_10.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_10 -- Col_20 & Row 10
            //
            this.buttonPoint20_10.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_10.ImageIndex = 0;
            this.buttonPoint20_10.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_10.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint20_10.Name = "buttonPoint20_10";
            this.buttonPoint20_10.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_10.TabIndex = 0;
            this.buttonPoint20_10.TabStop = false;
            this.buttonPoint20_10.Tag = "crossPoint20_10";
            this.buttonPoint20_10.UseVisualStyleBackColor = false;

            //
            // buttonPoint17_11 -- Col_17 & Row 11
            //
            this.buttonPoint17_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_11.ImageIndex = 0;
            this.buttonPoint17_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_11.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint17_11.Name = "buttonPoint17_11";
            this.buttonPoint17_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_11.TabIndex = 0;
            this.buttonPoint17_11.TabStop = false;
            this.buttonPoint17_11.Tag = "crossPoint17_11";
            this.buttonPoint17_11.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_11 -- Col_19 & Row 11
            //
            this.buttonPoint19_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_11.ImageIndex = 0;
            this.buttonPoint19_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_11.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint19_11.Name = "buttonPoint19_11";
            this.buttonPoint19_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_11.TabIndex = 0;
            this.buttonPoint19_11.TabStop = false;
            this.buttonPoint19_11.Tag = "crossPoint19_11";
            this.buttonPoint19_11.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_11 -- Col_20 & Row 11
            //
            this.buttonPoint20_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_11.ImageIndex = 0;
            this.buttonPoint20_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_11.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint20_11.Name = "buttonPoint20_11";
            this.buttonPoint20_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_11.TabIndex = 0;
            this.buttonPoint20_11.TabStop = false;
            this.buttonPoint20_11.Tag = "crossPoint20_11";
            this.buttonPoint20_11.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_11 -- Col_18 & Row 11
            //
            this.buttonPoint18_11.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_11.ImageIndex = 0;
            this.buttonPoint18_11.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_11.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint18_11.Name = "buttonPoint18_11";
            this.buttonPoint18_11.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_11.TabIndex = 0;
            this.buttonPoint18_11.TabStop = false;
            this.buttonPoint18_11.Tag = "crossPoint18_11";
            this.buttonPoint18_11.UseVisualStyleBackColor = false;

            //
            // buttonPoint19_12 -- Col_19 & Row 12
            //
            this.buttonPoint19_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_12.ImageIndex = 0;
            this.buttonPoint19_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_12.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint19_12.Name = "buttonPoint19_12";
            this.buttonPoint19_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_12.TabIndex = 0;
            this.buttonPoint19_12.TabStop = false;
            this.buttonPoint19_12.Tag = "crossPoint19_12";
            this.buttonPoint19_12.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_12 -- Col_18 & Row 12
            //
            this.buttonPoint18_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_12.ImageIndex = 0;
            this.buttonPoint18_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_12.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint18_12.Name = "buttonPoint18_12";
            this.buttonPoint18_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_12.TabIndex = 0;
            this.buttonPoint18_12.TabStop = false;
            this.buttonPoint18_12.Tag = "crossPoint18_12";
            this.buttonPoint18_12.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_12 -- Col_17 & Row 12
            //
            this.buttonPoint17_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_12.ImageIndex = 0;
            this.buttonPoint17_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_12.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint17_12.Name = "buttonPoint17_12";
            this.buttonPoint17_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_12.TabIndex = 0;
            this.buttonPoint17_12.TabStop = false;
            this.buttonPoint17_12.Tag = "crossPoint17_12";
            this.buttonPoint17_12.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_12 -- Col_20 & Row 12
            //
            this.buttonPoint20_12.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_12.ImageIndex = 0;
            this.buttonPoint20_12.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_12.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint20_12.Name = "buttonPoint20_12";
            this.buttonPoint20_12.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_12.TabIndex = 0;
            this.buttonPoint20_12.TabStop = false;
            this.buttonPoint20_12.Tag = "crossPoint20_12";
            this.buttonPoint20_12.UseVisualStyleBackColor = false;
            #endregion

            #region panelPoint17_13_20_16 [Col_17~Col_20 VS Row_13~Row_16]
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint18_13);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint17_13);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint19_13);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint20_13);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint18_14);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint17_14);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint19_14);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint20_14);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint17_15);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint19_15);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint20_15);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint18_15);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint19_16);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint18_16);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint17_16);
            this.panelPoint17_13_20_16.Controls.Add(this.buttonPoint20_16);
            // 
            // panelPoint17_13_20_16
            // 
            this.panelPoint17_13_20_16.Location = new System.Drawing.Point(480, 396);
            this.panelPoint17_13_20_16.Name = "panelPoint17_13_20_16";
            this.panelPoint17_13_20_16.Size = new System.Drawing.Size(137, 80);
            this.panelPoint17_13_20_16.TabIndex = 0;
            //
            // buttonPoint18_13 -- Col_18 & Row 13
            //
            this.buttonPoint18_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_13.ImageIndex = 0;
            this.buttonPoint18_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_13.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint18_13.Name = "buttonPoint18_13";
            this.buttonPoint18_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_13.TabIndex = 0;
            this.buttonPoint18_13.TabStop = false;
            this.buttonPoint18_13.Tag = "crossPoint18_13";
            this.buttonPoint18_13.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_13 -- Col_17 & Row 13
            //
            this.buttonPoint17_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_13.ImageIndex = 0;
            this.buttonPoint17_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_13.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint17_13.Name = "buttonPoint17_13";
            this.buttonPoint17_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_13.TabIndex = 0;
            this.buttonPoint17_13.TabStop = false;
            this.buttonPoint17_13.Tag = "crossPoint17_13";
            this.buttonPoint17_13.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_13 -- Col_19 & Row 13
            //
            this.buttonPoint19_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_13.ImageIndex = 0;
            this.buttonPoint19_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_13.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint19_13.Name = "buttonPoint19_13";
            this.buttonPoint19_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_13.TabIndex = 0;
            this.buttonPoint19_13.TabStop = false;
            this.buttonPoint19_13.Tag = "crossPoint19_13";
            this.buttonPoint19_13.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_13 -- Col_20 & Row 13
            //
            this.buttonPoint20_13.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_13.ImageIndex = 0;
            this.buttonPoint20_13.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_13.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint20_13.Name = "buttonPoint20_13";
            this.buttonPoint20_13.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_13.TabIndex = 0;
            this.buttonPoint20_13.TabStop = false;
            this.buttonPoint20_13.Tag = "crossPoint20_13";
            this.buttonPoint20_13.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_14 -- Col_18 & Row 14
            //
            this.buttonPoint18_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_14.ImageIndex = 0;
            this.buttonPoint18_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_14.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint18_14.Name = "buttonPoint18_14";
            this.buttonPoint18_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_14.TabIndex = 0;
            this.buttonPoint18_14.TabStop = false;
            this.buttonPoint18_14.Tag = "crossPoint18_14";
            this.buttonPoint18_14.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_14 -- Col_17 & Row 14
            //
            this.buttonPoint17_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_14.ImageIndex = 0;
            this.buttonPoint17_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_14.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint17_14.Name = "buttonPoint17_14";
            this.buttonPoint17_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_14.TabIndex = 0;
            this.buttonPoint17_14.TabStop = false;
            this.buttonPoint17_14.Tag = "crossPoint17_14";
            this.buttonPoint17_14.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_14 -- Col_19 & Row 14
            //
            this.buttonPoint19_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_14.ImageIndex = 0;
            this.buttonPoint19_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_14.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint19_14.Name = "buttonPoint19_14";
            this.buttonPoint19_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_14.TabIndex = 0;
            this.buttonPoint19_14.TabStop = false;
            this.buttonPoint19_14.Tag = "crossPoint19_14";
            this.buttonPoint19_14.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_14 -- Col_20 & Row 14
            //
            this.buttonPoint20_14.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_14.ImageIndex = 0;
            this.buttonPoint20_14.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_14.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint20_14.Name = "buttonPoint20_14";
            this.buttonPoint20_14.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_14.TabIndex = 0;
            this.buttonPoint20_14.TabStop = false;
            this.buttonPoint20_14.Tag = "crossPoint20_14";
            this.buttonPoint20_14.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_15 -- Col_17 & Row 15
            //
            this.buttonPoint17_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_15.ImageIndex = 0;
            this.buttonPoint17_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_15.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint17_15.Name = "buttonPoint17_15";
            this.buttonPoint17_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_15.TabIndex = 0;
            this.buttonPoint17_15.TabStop = false;
            this.buttonPoint17_15.Tag = "crossPoint17_15";
            this.buttonPoint17_15.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_15 -- Col_19 & Row 15
            //
            this.buttonPoint19_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_15.ImageIndex = 0;
            this.buttonPoint19_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_15.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint19_15.Name = "buttonPoint19_15";
            this.buttonPoint19_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_15.TabIndex = 0;
            this.buttonPoint19_15.TabStop = false;
            this.buttonPoint19_15.Tag = "crossPoint19_15";
            this.buttonPoint19_15.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_15 -- Col_20 & Row 15
            //
            this.buttonPoint20_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_15.ImageIndex = 0;
            this.buttonPoint20_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_15.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint20_15.Name = "buttonPoint20_15";
            this.buttonPoint20_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_15.TabIndex = 0;
            this.buttonPoint20_15.TabStop = false;
            this.buttonPoint20_15.Tag = "crossPoint20_15";
            this.buttonPoint20_15.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_15 -- Col_18 & Row 15
            //
            this.buttonPoint18_15.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_15.ImageIndex = 0;
            this.buttonPoint18_15.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_15.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint18_15.Name = "buttonPoint18_15";
            this.buttonPoint18_15.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_15.TabIndex = 0;
            this.buttonPoint18_15.TabStop = false;
            this.buttonPoint18_15.Tag = "crossPoint18_15";
            this.buttonPoint18_15.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_16 -- Col_19 & Row 16
            //
            this.buttonPoint19_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_16.ImageIndex = 0;
            this.buttonPoint19_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_16.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint19_16.Name = "buttonPoint19_16";
            this.buttonPoint19_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_16.TabIndex = 0;
            this.buttonPoint19_16.TabStop = false;
            this.buttonPoint19_16.Tag = "crossPoint19_16";
            this.buttonPoint19_16.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_16 -- Col_18 & Row 16
            //
            this.buttonPoint18_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_16.ImageIndex = 0;
            this.buttonPoint18_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_16.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint18_16.Name = "buttonPoint18_16";
            this.buttonPoint18_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_16.TabIndex = 0;
            this.buttonPoint18_16.TabStop = false;
            this.buttonPoint18_16.Tag = "crossPoint18_16";
            this.buttonPoint18_16.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_16 -- Col_17 & Row 16
            //
            this.buttonPoint17_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_16.ImageIndex = 0;
            this.buttonPoint17_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_16.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint17_16.Name = "buttonPoint17_16";
            this.buttonPoint17_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_16.TabIndex = 0;
            this.buttonPoint17_16.TabStop = false;
            this.buttonPoint17_16.Tag = "crossPoint17_16";
            this.buttonPoint17_16.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_16 -- Col_20 & Row 16
            //
            this.buttonPoint20_16.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_16.ImageIndex = 0;
            this.buttonPoint20_16.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_16.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint20_16.Name = "buttonPoint20_16";
            this.buttonPoint20_16.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_16.TabIndex = 0;
            this.buttonPoint20_16.TabStop = false;
            this.buttonPoint20_16.Tag = "crossPoint20_16";
            this.buttonPoint20_16.UseVisualStyleBackColor = false;
            #endregion

            #region panelPoint17_17_20_20 [Col_17~Col_20 VS Row_17~Row_20]
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint18_17);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint17_17);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint19_17);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint20_17);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint18_18);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint17_18);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint19_18);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint20_18);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint17_19);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint19_19);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint20_19);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint18_19);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint19_20);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint18_20);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint17_20);
            this.panelPoint17_17_20_20.Controls.Add(this.buttonPoint20_20);
            // 
            // panelPoint17_17_20_20
            // 
            this.panelPoint17_17_20_20.Location = new System.Drawing.Point(624, 396);
            this.panelPoint17_17_20_20.Name = "panelPoint17_17_20_20";
            this.panelPoint17_17_20_20.Size = new System.Drawing.Size(137, 80);
            this.panelPoint17_17_20_20.TabIndex = 0;
            //
            // buttonPoint18_17 -- Col_18 & Row 17
            //
            this.buttonPoint18_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_17.ImageIndex = 0;
            this.buttonPoint18_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_17.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint18_17.Name = "buttonPoint18_17";
            this.buttonPoint18_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_17.TabIndex = 0;
            this.buttonPoint18_17.TabStop = false;
            this.buttonPoint18_17.Tag = "crossPoint18_17";
            this.buttonPoint18_17.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_17 -- Col_17 & Row 17
            //
            this.buttonPoint17_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_17.ImageIndex = 0;
            this.buttonPoint17_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_17.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint17_17.Name = "buttonPoint17_17";
            this.buttonPoint17_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_17.TabIndex = 0;
            this.buttonPoint17_17.TabStop = false;
            this.buttonPoint17_17.Tag = "crossPoint17_17";
            this.buttonPoint17_17.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_17 -- Col_19 & Row 17
            //
            this.buttonPoint19_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_17.ImageIndex = 0;
            this.buttonPoint19_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_17.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint19_17.Name = "buttonPoint19_17";
            this.buttonPoint19_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_17.TabIndex = 0;
            this.buttonPoint19_17.TabStop = false;
            this.buttonPoint19_17.Tag = "crossPoint19_17";
            this.buttonPoint19_17.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_17 -- Col_20 & Row 17
            //
            this.buttonPoint20_17.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_17.ImageIndex = 0;
            this.buttonPoint20_17.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_17.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint20_17.Name = "buttonPoint20_17";
            this.buttonPoint20_17.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_17.TabIndex = 0;
            this.buttonPoint20_17.TabStop = false;
            this.buttonPoint20_17.Tag = "crossPoint20_17";
            this.buttonPoint20_17.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_18 -- Col_18 & Row 18
            //
            this.buttonPoint18_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_18.ImageIndex = 0;
            this.buttonPoint18_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_18.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint18_18.Name = "buttonPoint18_18";
            this.buttonPoint18_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_18.TabIndex = 0;
            this.buttonPoint18_18.TabStop = false;
            this.buttonPoint18_18.Tag = "crossPoint18_18";
            this.buttonPoint18_18.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_18 -- Col_17 & Row 18
            //
            this.buttonPoint17_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_18.ImageIndex = 0;
            this.buttonPoint17_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_18.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint17_18.Name = "buttonPoint17_18";
            this.buttonPoint17_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_18.TabIndex = 0;
            this.buttonPoint17_18.TabStop = false;
            this.buttonPoint17_18.Tag = "crossPoint17_18";
            this.buttonPoint17_18.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_18 -- Col_19 & Row 18
            //
            this.buttonPoint19_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_18.ImageIndex = 0;
            this.buttonPoint19_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_18.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint19_18.Name = "buttonPoint19_18";
            this.buttonPoint19_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_18.TabIndex = 0;
            this.buttonPoint19_18.TabStop = false;
            this.buttonPoint19_18.Tag = "crossPoint19_18";
            this.buttonPoint19_18.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_18 -- Col_20 & Row 18
            //
            this.buttonPoint20_18.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_18.ImageIndex = 0;
            this.buttonPoint20_18.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_18.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint20_18.Name = "buttonPoint20_18";
            this.buttonPoint20_18.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_18.TabIndex = 0;
            this.buttonPoint20_18.TabStop = false;
            this.buttonPoint20_18.Tag = "crossPoint20_18";
            this.buttonPoint20_18.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_19 -- Col_17 & Row 19
            //
            this.buttonPoint17_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_19.ImageIndex = 0;
            this.buttonPoint17_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_19.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint17_19.Name = "buttonPoint17_19";
            this.buttonPoint17_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_19.TabIndex = 0;
            this.buttonPoint17_19.TabStop = false;
            this.buttonPoint17_19.Tag = "crossPoint17_19";
            this.buttonPoint17_19.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_19 -- Col_19 & Row 19
            //
            this.buttonPoint19_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_19.ImageIndex = 0;
            this.buttonPoint19_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_19.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint19_19.Name = "buttonPoint19_19";
            this.buttonPoint19_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_19.TabIndex = 0;
            this.buttonPoint19_19.TabStop = false;
            this.buttonPoint19_19.Tag = "crossPoint19_19";
            this.buttonPoint19_19.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_19 -- Col_20 & Row 19
            //
            this.buttonPoint20_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_19.ImageIndex = 0;
            this.buttonPoint20_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_19.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint20_19.Name = "buttonPoint20_19";
            this.buttonPoint20_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_19.TabIndex = 0;
            this.buttonPoint20_19.TabStop = false;
            this.buttonPoint20_19.Tag = "crossPoint20_19";
            this.buttonPoint20_19.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_19 -- Col_18 & Row 19
            //
            this.buttonPoint18_19.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_19.ImageIndex = 0;
            this.buttonPoint18_19.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_19.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint18_19.Name = "buttonPoint18_19";
            this.buttonPoint18_19.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_19.TabIndex = 0;
            this.buttonPoint18_19.TabStop = false;
            this.buttonPoint18_19.Tag = "crossPoint18_19";
            this.buttonPoint18_19.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_20 -- Col_19 & Row 20
            //
            this.buttonPoint19_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_20.ImageIndex = 0;
            this.buttonPoint19_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_20.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint19_20.Name = "buttonPoint19_20";
            this.buttonPoint19_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_20.TabIndex = 0;
            this.buttonPoint19_20.TabStop = false;
            this.buttonPoint19_20.Tag = "crossPoint19_20";
            this.buttonPoint19_20.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_20 -- Col_18 & Row 20
            //
            this.buttonPoint18_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_20.ImageIndex = 0;
            this.buttonPoint18_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_20.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint18_20.Name = "buttonPoint18_20";
            this.buttonPoint18_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_20.TabIndex = 0;
            this.buttonPoint18_20.TabStop = false;
            this.buttonPoint18_20.Tag = "crossPoint18_20";
            this.buttonPoint18_20.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_20 -- Col_17 & Row 20
            //
            this.buttonPoint17_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_20.ImageIndex = 0;
            this.buttonPoint17_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_20.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint17_20.Name = "buttonPoint17_20";
            this.buttonPoint17_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_20.TabIndex = 0;
            this.buttonPoint17_20.TabStop = false;
            this.buttonPoint17_20.Tag = "crossPoint17_20";
            this.buttonPoint17_20.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_20 -- Col_20 & Row 20
            //
            this.buttonPoint20_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_20.ImageIndex = 0;
            this.buttonPoint20_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_20.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint20_20.Name = "buttonPoint20_20";
            this.buttonPoint20_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_20.TabIndex = 0;
            this.buttonPoint20_20.TabStop = false;
            this.buttonPoint20_20.Tag = "crossPoint20_20";
            this.buttonPoint20_20.UseVisualStyleBackColor = false;
            #endregion

            #region panelPoint17_21_20_24 [Col_17~Col_20 VS Row_21~Row_24]
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint18_21);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint17_21);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint19_21);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint20_21);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint18_22);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint17_22);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint19_22);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint20_22);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint17_23);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint19_23);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint20_23);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint18_23);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint19_24);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint18_24);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint17_24);
            this.panelPoint17_21_20_24.Controls.Add(this.buttonPoint20_24);
            // 
            // panelPoint17_21_20_24
            // 
            this.panelPoint17_21_20_24.Location = new System.Drawing.Point(768, 396);
            this.panelPoint17_21_20_24.Name = "panelPoint17_21_20_24";
            this.panelPoint17_21_20_24.Size = new System.Drawing.Size(137, 80);
            this.panelPoint17_21_20_24.TabIndex = 0;
            //
            // buttonPoint18_21 -- Col_18 & Row 21
            //
            this.buttonPoint18_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_21.ImageIndex = 0;
            this.buttonPoint18_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_21.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint18_21.Name = "buttonPoint18_21";
            this.buttonPoint18_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_21.TabIndex = 0;
            this.buttonPoint18_21.TabStop = false;
            this.buttonPoint18_21.Tag = "crossPoint18_21";
            this.buttonPoint18_21.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_21 -- Col_17 & Row 21
            //
            this.buttonPoint17_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_21.ImageIndex = 0;
            this.buttonPoint17_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_21.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint17_21.Name = "buttonPoint17_21";
            this.buttonPoint17_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_21.TabIndex = 0;
            this.buttonPoint17_21.TabStop = false;
            this.buttonPoint17_21.Tag = "crossPoint17_21";
            this.buttonPoint17_21.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_21 -- Col_19 & Row 21
            //
            this.buttonPoint19_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_21.ImageIndex = 0;
            this.buttonPoint19_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_21.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint19_21.Name = "buttonPoint19_21";
            this.buttonPoint19_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_21.TabIndex = 0;
            this.buttonPoint19_21.TabStop = false;
            this.buttonPoint19_21.Tag = "crossPoint19_21";
            this.buttonPoint19_21.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_21 -- Col_20 & Row 21
            //
            this.buttonPoint20_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_21.ImageIndex = 0;
            this.buttonPoint20_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_21.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint20_21.Name = "buttonPoint20_21";
            this.buttonPoint20_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_21.TabIndex = 0;
            this.buttonPoint20_21.TabStop = false;
            this.buttonPoint20_21.Tag = "crossPoint20_21";
            this.buttonPoint20_21.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_22 -- Col_18 & Row 22
            //
            this.buttonPoint18_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_22.ImageIndex = 0;
            this.buttonPoint18_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_22.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint18_22.Name = "buttonPoint18_22";
            this.buttonPoint18_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_22.TabIndex = 0;
            this.buttonPoint18_22.TabStop = false;
            this.buttonPoint18_22.Tag = "crossPoint18_22";
            this.buttonPoint18_22.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_22 -- Col_17 & Row 22
            //
            this.buttonPoint17_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_22.ImageIndex = 0;
            this.buttonPoint17_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_22.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint17_22.Name = "buttonPoint17_22";
            this.buttonPoint17_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_22.TabIndex = 0;
            this.buttonPoint17_22.TabStop = false;
            this.buttonPoint17_22.Tag = "crossPoint17_22";
            this.buttonPoint17_22.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_22 -- Col_19 & Row 22
            //
            this.buttonPoint19_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_22.ImageIndex = 0;
            this.buttonPoint19_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_22.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint19_22.Name = "buttonPoint19_22";
            this.buttonPoint19_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_22.TabIndex = 0;
            this.buttonPoint19_22.TabStop = false;
            this.buttonPoint19_22.Tag = "crossPoint19_22";
            this.buttonPoint19_22.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_22 -- Col_20 & Row 22
            //
            this.buttonPoint20_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_22.ImageIndex = 0;
            this.buttonPoint20_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_22.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint20_22.Name = "buttonPoint20_22";
            this.buttonPoint20_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_22.TabIndex = 0;
            this.buttonPoint20_22.TabStop = false;
            this.buttonPoint20_22.Tag = "crossPoint20_22";
            this.buttonPoint20_22.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_23 -- Col_17 & Row 23
            //
            this.buttonPoint17_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_23.ImageIndex = 0;
            this.buttonPoint17_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_23.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint17_23.Name = "buttonPoint17_23";
            this.buttonPoint17_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_23.TabIndex = 0;
            this.buttonPoint17_23.TabStop = false;
            this.buttonPoint17_23.Tag = "crossPoint17_23";
            this.buttonPoint17_23.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_23 -- Col_19 & Row 23
            //
            this.buttonPoint19_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_23.ImageIndex = 0;
            this.buttonPoint19_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_23.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint19_23.Name = "buttonPoint19_23";
            this.buttonPoint19_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_23.TabIndex = 0;
            this.buttonPoint19_23.TabStop = false;
            this.buttonPoint19_23.Tag = "crossPoint19_23";
            this.buttonPoint19_23.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_23 -- Col_20 & Row 23
            //
            this.buttonPoint20_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_23.ImageIndex = 0;
            this.buttonPoint20_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_23.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint20_23.Name = "buttonPoint20_23";
            this.buttonPoint20_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_23.TabIndex = 0;
            this.buttonPoint20_23.TabStop = false;
            this.buttonPoint20_23.Tag = "crossPoint20_23";
            this.buttonPoint20_23.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_23 -- Col_18 & Row 23
            //
            this.buttonPoint18_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_23.ImageIndex = 0;
            this.buttonPoint18_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_23.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint18_23.Name = "buttonPoint18_23";
            this.buttonPoint18_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_23.TabIndex = 0;
            this.buttonPoint18_23.TabStop = false;
            this.buttonPoint18_23.Tag = "crossPoint18_23";
            this.buttonPoint18_23.UseVisualStyleBackColor = false;
            //
            // buttonPoint19_24 -- Col_19 & Row 24
            //
            this.buttonPoint19_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint19_24.ImageIndex = 0;
            this.buttonPoint19_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint19_24.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint19_24.Name = "buttonPoint19_24";
            this.buttonPoint19_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint19_24.TabIndex = 0;
            this.buttonPoint19_24.TabStop = false;
            this.buttonPoint19_24.Tag = "crossPoint19_24";
            this.buttonPoint19_24.UseVisualStyleBackColor = false;
            //
            // buttonPoint18_24 -- Col_18 & Row 24
            //
            this.buttonPoint18_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint18_24.ImageIndex = 0;
            this.buttonPoint18_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint18_24.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint18_24.Name = "buttonPoint18_24";
            this.buttonPoint18_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint18_24.TabIndex = 0;
            this.buttonPoint18_24.TabStop = false;
            this.buttonPoint18_24.Tag = "crossPoint18_24";
            this.buttonPoint18_24.UseVisualStyleBackColor = false;
            //
            // buttonPoint17_24 -- Col_17 & Row 24
            //
            this.buttonPoint17_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint17_24.ImageIndex = 0;
            this.buttonPoint17_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint17_24.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint17_24.Name = "buttonPoint17_24";
            this.buttonPoint17_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint17_24.TabIndex = 0;
            this.buttonPoint17_24.TabStop = false;
            this.buttonPoint17_24.Tag = "crossPoint17_24";
            this.buttonPoint17_24.UseVisualStyleBackColor = false;
            //
            // buttonPoint20_24 -- Col_20 & Row 24
            //
            this.buttonPoint20_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint20_24.ImageIndex = 0;
            this.buttonPoint20_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint20_24.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint20_24.Name = "buttonPoint20_24";
            this.buttonPoint20_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint20_24.TabIndex = 0;
            this.buttonPoint20_24.TabStop = false;
            this.buttonPoint20_24.Tag = "crossPoint20_24";
            this.buttonPoint20_24.UseVisualStyleBackColor = false;
            #endregion //panelPoint17_21_20_24

            #region panelPoint21_1_24_4 [Col_21~Col_24 VS Row_1~Row_4]
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint22_1);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint21_1);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint23_1);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint24_1);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint22_2);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint21_2);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint23_2);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint24_2);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint21_3);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint23_3);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint24_3);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint22_3);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint23_4);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint22_4);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint21_4);
            this.panelPoint21_1_24_4.Controls.Add(this.buttonPoint24_4);
            // 
            // panelPoint21_1_24_4
            // 
            this.panelPoint21_1_24_4.Location = new System.Drawing.Point(48, 482);
            this.panelPoint21_1_24_4.Name = "panelPoint21_1_24_4";
            this.panelPoint21_1_24_4.Size = new System.Drawing.Size(137, 80);
            this.panelPoint21_1_24_4.TabIndex = 0;
            //
            // buttonPoint22_1 -- Col_22 & Row 1
            //
            this.buttonPoint22_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_1.ImageIndex = 0;
            this.buttonPoint22_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_1.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint22_1.Name = "buttonPoint22_1";
            this.buttonPoint22_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_1.TabIndex = 0;
            this.buttonPoint22_1.TabStop = false;
            this.buttonPoint22_1.Tag = "crossPoint22_1";
            this.buttonPoint22_1.UseVisualStyleBackColor = false;
            //
            // buttonPoint21_1 -- Col_21 & Row 1
            //
            this.buttonPoint21_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_1.ImageIndex = 0;
            this.buttonPoint21_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_1.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint21_1.Name = "buttonPoint21_1";
            this.buttonPoint21_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_1.TabIndex = 0;
            this.buttonPoint21_1.TabStop = false;
            this.buttonPoint21_1.Tag = "crossPoint21_1";
            this.buttonPoint21_1.UseVisualStyleBackColor = false;
            //
            // buttonPoint23_1 -- Col_23 & Row 1
            //
            this.buttonPoint23_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_1.ImageIndex = 0;
            this.buttonPoint23_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_1.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint23_1.Name = "buttonPoint23_1";
            this.buttonPoint23_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_1.TabIndex = 0;
            this.buttonPoint23_1.TabStop = false;
            this.buttonPoint23_1.Tag = "crossPoint23_1";
            this.buttonPoint23_1.UseVisualStyleBackColor = false;
            //
            // buttonPoint24_1 -- Col_24 & Row 1
            //
            this.buttonPoint24_1.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_1.ImageIndex = 0;
            this.buttonPoint24_1.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_1.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint24_1.Name = "buttonPoint24_1";
            this.buttonPoint24_1.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_1.TabIndex = 0;
            this.buttonPoint24_1.TabStop = false;
            this.buttonPoint24_1.Tag = "crossPoint24_1";
            this.buttonPoint24_1.UseVisualStyleBackColor = false;
            //
            // buttonPoint22_2 -- Col_22 & Row 2
            //
            this.buttonPoint22_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_2.ImageIndex = 0;
            this.buttonPoint22_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_2.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint22_2.Name = "buttonPoint22_2";
            this.buttonPoint22_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_2.TabIndex = 0;
            this.buttonPoint22_2.TabStop = false;
            this.buttonPoint22_2.Tag = "crossPoint22_2";
            this.buttonPoint22_2.UseVisualStyleBackColor = false;
            //
            // buttonPoint21_2 -- Col_21 & Row 2
            //
            this.buttonPoint21_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_2.ImageIndex = 0;
            this.buttonPoint21_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_2.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint21_2.Name = "buttonPoint21_2";
            this.buttonPoint21_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_2.TabIndex = 0;
            this.buttonPoint21_2.TabStop = false;
            this.buttonPoint21_2.Tag = "crossPoint21_2";
            this.buttonPoint21_2.UseVisualStyleBackColor = false;
            //
            // buttonPoint23_2 -- Col_23 & Row 2
            //
            this.buttonPoint23_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_2.ImageIndex = 0;
            this.buttonPoint23_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_2.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint23_2.Name = "buttonPoint23_2";
            this.buttonPoint23_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_2.TabIndex = 0;
            this.buttonPoint23_2.TabStop = false;
            this.buttonPoint23_2.Tag = "crossPoint23_2";
            this.buttonPoint23_2.UseVisualStyleBackColor = false;
            //
            // buttonPoint24_2 -- Col_24 & Row 2
            //
            this.buttonPoint24_2.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_2.ImageIndex = 0;
            this.buttonPoint24_2.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_2.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint24_2.Name = "buttonPoint24_2";
            this.buttonPoint24_2.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_2.TabIndex = 0;
            this.buttonPoint24_2.TabStop = false;
            this.buttonPoint24_2.Tag = "crossPoint24_2";
            this.buttonPoint24_2.UseVisualStyleBackColor = false;
            //
            // buttonPoint21_3 -- Col_21 & Row 3
            //
            this.buttonPoint21_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_3.ImageIndex = 0;
            this.buttonPoint21_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_3.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint21_3.Name = "buttonPoint21_3";
            this.buttonPoint21_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_3.TabIndex = 0;
            this.buttonPoint21_3.TabStop = false;
            this.buttonPoint21_3.Tag = "crossPoint21_3";
            this.buttonPoint21_3.UseVisualStyleBackColor = false;
            //
            // buttonPoint23_3 -- Col_23 & Row 3
            //
            this.buttonPoint23_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_3.ImageIndex = 0;
            this.buttonPoint23_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_3.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint23_3.Name = "buttonPoint23_3";
            this.buttonPoint23_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_3.TabIndex = 0;
            this.buttonPoint23_3.TabStop = false;
            this.buttonPoint23_3.Tag = "crossPoint23_3";
            this.buttonPoint23_3.UseVisualStyleBackColor = false;
            //
            // buttonPoint24_3 -- Col_24 & Row 3
            //
            this.buttonPoint24_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_3.ImageIndex = 0;
            this.buttonPoint24_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_3.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint24_3.Name = "buttonPoint24_3";
            this.buttonPoint24_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_3.TabIndex = 0;
            this.buttonPoint24_3.TabStop = false;
            this.buttonPoint24_3.Tag = "crossPoint24_3";
            this.buttonPoint24_3.UseVisualStyleBackColor = false;
            //
            // buttonPoint22_3 -- Col_22 & Row 3
            //
            this.buttonPoint22_3.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_3.ImageIndex = 0;
            this.buttonPoint22_3.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_3.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint22_3.Name = "buttonPoint22_3";
            this.buttonPoint22_3.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_3.TabIndex = 0;
            this.buttonPoint22_3.TabStop = false;

            #endregion
        }
    }
}
