/*
 * Finishes the mixer form's layout: places the last crosspoint buttons of the 21–24 block, sizes
 * the form, then resumes layout on the label, crosspoint, header and body panels.
 */
#region Using Directives

using System;
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// The MatrixMixerForm is a basic form that will have its design controlled by Panels.
	/// </summary>
	public partial class MatrixMixerForm : AbstractForm
	{

        /// <summary>
        /// Buttons sit on a grid with 34-pixel columns and 20-pixel rows: buttonPoint23_22 is at
        /// (36, 42), so the first number picks the row and the second the column.
        /// </summary>
        private void InitializeComponentPart9()
        {
            // 
            // buttonPoint21_20
            // 
            this.buttonPoint21_20.TabStop = false;
            this.buttonPoint21_20.Tag = "crossPoint21_20";
            this.buttonPoint21_20.UseVisualStyleBackColor = false;

            // 
            // buttonPoint24_20
            // 
            this.buttonPoint24_20.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_20.ImageIndex = 0;
            this.buttonPoint24_20.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_20.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint24_20.Name = "buttonPoint24_20";
            this.buttonPoint24_20.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_20.TabIndex = 0;
            this.buttonPoint24_20.TabStop = false;
            this.buttonPoint24_20.Tag = "crossPoint24_20";
            this.buttonPoint24_20.UseVisualStyleBackColor = false;

            //
            // panelPoint21_21_24_24
            //
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint22_21);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint21_21);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint23_21);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint24_21);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint22_22);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint21_22);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint23_22);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint24_22);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint21_23);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint23_23);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint24_23);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint22_23);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint23_24);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint22_24);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint21_24);
            this.panelPoint21_21_24_24.Controls.Add(this.buttonPoint24_24);
            this.panelPoint21_21_24_24.Location = new System.Drawing.Point(768, 482);
            this.panelPoint21_21_24_24.Name = "panelPoint21_21_24_24";
            this.panelPoint21_21_24_24.Size = new System.Drawing.Size(137, 80);
            this.panelPoint21_21_24_24.TabIndex = 0;


           
            // 
            // buttonPoint22_21
            // 
            this.buttonPoint22_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_21.ImageIndex = 0;
            this.buttonPoint22_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_21.Location = new System.Drawing.Point(2, 22);
            this.buttonPoint22_21.Name = "buttonPoint22_21";
            this.buttonPoint22_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_21.TabIndex = 0;
            this.buttonPoint22_21.TabStop = false;
            this.buttonPoint22_21.Tag = "crossPoint22_21";
            this.buttonPoint22_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_21
            // 
            this.buttonPoint21_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_21.ImageIndex = 0;
            this.buttonPoint21_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_21.Location = new System.Drawing.Point(2, 2);
            this.buttonPoint21_21.Name = "buttonPoint21_21";
            this.buttonPoint21_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_21.TabIndex = 0;
            this.buttonPoint21_21.TabStop = false;
            this.buttonPoint21_21.Tag = "crossPoint21_21";
            this.buttonPoint21_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_21
            // 
            this.buttonPoint23_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_21.ImageIndex = 0;
            this.buttonPoint23_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_21.Location = new System.Drawing.Point(2, 42);
            this.buttonPoint23_21.Name = "buttonPoint23_21";
            this.buttonPoint23_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_21.TabIndex = 0;
            this.buttonPoint23_21.TabStop = false;
            this.buttonPoint23_21.Tag = "crossPoint23_21";
            this.buttonPoint23_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_21
            // 
            this.buttonPoint24_21.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_21.ImageIndex = 0;
            this.buttonPoint24_21.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_21.Location = new System.Drawing.Point(2, 62);
            this.buttonPoint24_21.Name = "buttonPoint24_21";
            this.buttonPoint24_21.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_21.TabIndex = 0;
            this.buttonPoint24_21.TabStop = false;
            this.buttonPoint24_21.Tag = "crossPoint24_21";
            this.buttonPoint24_21.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_22
            // 
            this.buttonPoint22_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_22.ImageIndex = 0;
            this.buttonPoint22_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_22.Location = new System.Drawing.Point(36, 22);
            this.buttonPoint22_22.Name = "buttonPoint22_22";
            this.buttonPoint22_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_22.TabIndex = 0;
            this.buttonPoint22_22.TabStop = false;
            this.buttonPoint22_22.Tag = "crossPoint22_22";
            this.buttonPoint22_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_22
            // 
            this.buttonPoint21_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_22.ImageIndex = 0;
            this.buttonPoint21_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_22.Location = new System.Drawing.Point(36, 2);
            this.buttonPoint21_22.Name = "buttonPoint21_22";
            this.buttonPoint21_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_22.TabIndex = 0;
            this.buttonPoint21_22.TabStop = false;
            this.buttonPoint21_22.Tag = "crossPoint21_22";
            this.buttonPoint21_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_22
            // 
            this.buttonPoint23_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_22.ImageIndex = 0;
            this.buttonPoint23_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_22.Location = new System.Drawing.Point(36, 42);
            this.buttonPoint23_22.Name = "buttonPoint23_22";
            this.buttonPoint23_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_22.TabIndex = 0;
            this.buttonPoint23_22.TabStop = false;
            this.buttonPoint23_22.Tag = "crossPoint23_22";
            this.buttonPoint23_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_22
            // 
            this.buttonPoint24_22.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_22.ImageIndex = 0;
            this.buttonPoint24_22.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_22.Location = new System.Drawing.Point(36, 62);
            this.buttonPoint24_22.Name = "buttonPoint24_22";
            this.buttonPoint24_22.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_22.TabIndex = 0;
            this.buttonPoint24_22.TabStop = false;
            this.buttonPoint24_22.Tag = "crossPoint24_22";
            this.buttonPoint24_22.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_23
            // 
            this.buttonPoint21_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_23.ImageIndex = 0;
            this.buttonPoint21_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_23.Location = new System.Drawing.Point(70, 2);
            this.buttonPoint21_23.Name = "buttonPoint21_23";
            this.buttonPoint21_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_23.TabIndex = 0;
            this.buttonPoint21_23.TabStop = false;
            this.buttonPoint21_23.Tag = "crossPoint21_23";
            this.buttonPoint21_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_23
            // 
            this.buttonPoint23_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_23.ImageIndex = 0;
            this.buttonPoint23_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_23.Location = new System.Drawing.Point(70, 42);
            this.buttonPoint23_23.Name = "buttonPoint23_23";
            this.buttonPoint23_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_23.TabIndex = 0;
            this.buttonPoint23_23.TabStop = false;
            this.buttonPoint23_23.Tag = "crossPoint23_23";
            this.buttonPoint23_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_23
            // 
            this.buttonPoint24_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_23.ImageIndex = 0;
            this.buttonPoint24_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_23.Location = new System.Drawing.Point(70, 62);
            this.buttonPoint24_23.Name = "buttonPoint24_23";
            this.buttonPoint24_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_23.TabIndex = 0;
            this.buttonPoint24_23.TabStop = false;
            this.buttonPoint24_23.Tag = "crossPoint24_23";
            this.buttonPoint24_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_23
            // 
            this.buttonPoint22_23.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_23.ImageIndex = 0;
            this.buttonPoint22_23.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_23.Location = new System.Drawing.Point(70, 22);
            this.buttonPoint22_23.Name = "buttonPoint22_23";
            this.buttonPoint22_23.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_23.TabIndex = 0;
            this.buttonPoint22_23.TabStop = false;
            this.buttonPoint22_23.Tag = "crossPoint22_23";
            this.buttonPoint22_23.UseVisualStyleBackColor = false;
            // 
            // buttonPoint23_24
            // 
            this.buttonPoint23_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint23_24.ImageIndex = 0;
            this.buttonPoint23_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint23_24.Location = new System.Drawing.Point(104, 42);
            this.buttonPoint23_24.Name = "buttonPoint23_24";
            this.buttonPoint23_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint23_24.TabIndex = 0;
            this.buttonPoint23_24.TabStop = false;
            this.buttonPoint23_24.Tag = "crossPoint23_24";
            this.buttonPoint23_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint22_24
            // 
            this.buttonPoint22_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint22_24.ImageIndex = 0;
            this.buttonPoint22_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint22_24.Location = new System.Drawing.Point(104, 22);
            this.buttonPoint22_24.Name = "buttonPoint22_24";
            this.buttonPoint22_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint22_24.TabIndex = 0;
            this.buttonPoint22_24.TabStop = false;
            this.buttonPoint22_24.Tag = "crossPoint22_24";
            this.buttonPoint22_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint21_24
            // 
            this.buttonPoint21_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint21_24.ImageIndex = 0;
            this.buttonPoint21_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint21_24.Location = new System.Drawing.Point(104, 2);
            this.buttonPoint21_24.Name = "buttonPoint21_24";
            this.buttonPoint21_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint21_24.TabIndex = 0;
            this.buttonPoint21_24.TabStop = false;
            this.buttonPoint21_24.Tag = "crossPoint21_24";
            this.buttonPoint21_24.UseVisualStyleBackColor = false;
            // 
            // buttonPoint24_24
            // 
            this.buttonPoint24_24.BackColor = System.Drawing.Color.Transparent;
            this.buttonPoint24_24.ImageIndex = 0;
            this.buttonPoint24_24.ImageList = this.imageListCrossPoint;
            this.buttonPoint24_24.Location = new System.Drawing.Point(104, 62);
            this.buttonPoint24_24.Name = "buttonPoint24_24";
            this.buttonPoint24_24.Size = new System.Drawing.Size(32, 18);
            this.buttonPoint24_24.TabIndex = 0;
            this.buttonPoint24_24.TabStop = false;
            this.buttonPoint24_24.Tag = "crossPoint24_24";
            this.buttonPoint24_24.UseVisualStyleBackColor = false;

  
            // 
            // labelOut
            // 
            this.labelOut.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(253)))), ((System.Int32)(((System.Byte)(198)))), ((System.Int32)(((System.Byte)(137)))));
            this.labelOut.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelOut.Location = new System.Drawing.Point(50, 12);
            this.labelOut.Name = "labelOut";
            this.labelOut.Size = new System.Drawing.Size(854, 18);
            this.labelOut.TabIndex = 0;
            this.labelOut.Text = "Out";
            this.labelOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // MatrixMixerForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(918, 620);
            this.Name = "MatrixMixerForm";
            this.Text = "MatrixMixerForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);

             //
             //panelInLabel1_4
             //
            this.panelInLabel1_4.ResumeLayout(false);


            //
            //panelOutLabel1_4
            //
            this.panelOutLabel1_4.ResumeLayout(false);


            //
            //panelOutLabel5_8
            //
            this.panelOutLabel5_8.ResumeLayout(false);


            //
            //panelInLabel5_8
            //
            this.panelInLabel5_8.ResumeLayout(false);



            //
            //panelOutLabel9_12
            //
            this.panelOutLabel9_12.ResumeLayout(false);



            //
            //panelOutLabel13_16
            //
            this.panelOutLabel13_16.ResumeLayout(false);


            //
            //panelInLabel9_12
            //
            this.panelInLabel9_12.ResumeLayout(false);
           


            //
            // panelInLabel13_16
            //
            this.panelInLabel13_16.ResumeLayout(false);

            //
            //panelInLabel17_20
            //
            this.panelInLabel17_20.ResumeLayout(false);

            //
            //panelInLabel21_24
            //
            this.panelInLabel21_24.ResumeLayout(false);

            //
            // panelOutLabel17_20
            //
            this.panelOutLabel17_20.ResumeLayout(false);

            //
            // panelOutLabel21_24
            //
            this.panelOutLabel21_24.ResumeLayout(false);




            //
            // 
            // panelPoint1_1_4_4
            // 
            this.panelPoint1_1_4_4.ResumeLayout(false);

            //
            // 
            // panelPoint1_5_4_8
            // 
            this.panelPoint1_5_4_8.ResumeLayout(false);

            //
            // 
            // panelPoint1_9_4_12
            // 
            this.panelPoint1_9_4_12.ResumeLayout(false);
            //
            // 
            // panelPoint1_13_4_16
            // 
            this.panelPoint1_13_4_16.ResumeLayout(false);

            //
            // 
            // panelPoint1_17_4_20
            // 
            this.panelPoint1_17_4_20.ResumeLayout(false);

            //
            // 
            // panelPoint1_21_4_24
            // 
            this.panelPoint1_21_4_24.ResumeLayout(false);

            //
            // 
            // panelPoint5_1_8_4
            // 
            this.panelPoint5_1_8_4.ResumeLayout(false);

            //
            // 
            // panelPoint5_5_8_8
            // 
            this.panelPoint5_5_8_8.ResumeLayout(false);

            //
            // 
            // panelPoint5_13_8_16
            // 
            this.panelPoint5_13_8_16.ResumeLayout(false);

            //
            // 
            // panelPoint5_9_8_12
            // 
            this.panelPoint5_9_8_12.ResumeLayout(false);

            //
            // 
            // panelPoint5_17_8_20
            // 
            this.panelPoint5_17_8_20.ResumeLayout(false);
            //
            // 
            // panelPoint5_21_8_24
            //
            this.panelPoint5_21_8_24.ResumeLayout(false);

            //
            // 
            // panelPoint9_1_12_4
            // 
            this.panelPoint9_1_12_4.ResumeLayout(false);



            //
            // 
            // panelPoint9_5_12_8
            // 
            this.panelPoint9_5_12_8.ResumeLayout(false);

            //
            // 
            // panelPoint9_9_12_12
            // 
            this.panelPoint9_9_12_12.ResumeLayout(false);

            //
            // 
            // panelPoint9_13_12_16
            // 
            this.panelPoint9_13_12_16.ResumeLayout(false);

            //
            // 
            // panelPoint9_17_12_20
            // 
            this.panelPoint9_17_12_20.ResumeLayout(false);

            //
            // 
            // panelPoint9_21_12_24
            //
            this.panelPoint9_21_12_24.ResumeLayout(false);

            //
            // 
            // panelPoint13_1_16_4
            // 
            this.panelPoint13_1_16_4.ResumeLayout(false);

            //
            // 
            // panelPoint13_5_16_8
            // 
            this.panelPoint13_5_16_8.ResumeLayout(false);

            //
            // 
            // panelPoint13_9_16_12
            // 
            this.panelPoint13_9_16_12.ResumeLayout(false);

            //
            // 
            // panelPoint13_13_16_16
            // 
            this.panelPoint13_13_16_16.ResumeLayout(false);

            //
            // 
            // panelPoint13_17_16_20
            // 
            this.panelPoint13_17_16_20.ResumeLayout(false);

            //
            // 
            // panelPoint13_21_16_24
            //
            this.panelPoint13_21_16_24.ResumeLayout(false);

            //
            // 
            // panelPoint17_1_20_4
            // 
            this.panelPoint17_1_20_4.ResumeLayout(false);



            //
            // 
            // panelPoint17_5_20_8
            // 
            this.panelPoint17_5_20_8.ResumeLayout(false);

            //
            // 
            // panelPoint17_9_20_12
            // 
            this.panelPoint17_9_20_12.ResumeLayout(false);

            //
            // 
            // panelPoint17_13_20_16
            // 
            this.panelPoint17_13_20_16.ResumeLayout(false);

            //
            // 
            // panelPoint17_17_20_20
            // 
            this.panelPoint17_17_20_20.ResumeLayout(false);

            //
            // 
            // panelPoint17_21_20_24
            //
            this.panelPoint17_21_20_24.ResumeLayout(false);

      
            //
            // 
            // panelPoint21_1_24_4
            // 
            this.panelPoint21_1_24_4.ResumeLayout(false);


            //
            // 
            // panelPoint21_5_24_8
            // 
            this.panelPoint21_5_24_8.ResumeLayout(false);

            //
            // 
            // panelPoint21_9_24_12
            // 
            this.panelPoint21_9_24_12.ResumeLayout(false);

            //
            // 
            // panelPoint21_13_24_16
            // 
            this.panelPoint21_13_24_16.ResumeLayout(false);

            //
            // 
            // panelPoint21_17_24_20
            // 
            this.panelPoint21_17_24_20.ResumeLayout(false);

            //
            // 
            // panelPoint21_21_24_24
            //
            this.panelPoint21_21_24_24.ResumeLayout(false);


            this.ResumeLayout(false);
                
             

  } // InitializeComponentPart9

    } // Class MatrixMixerForm
} // Namespace Norvivex.Creator.Forms
