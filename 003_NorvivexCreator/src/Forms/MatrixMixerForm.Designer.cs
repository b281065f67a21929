using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms {
	public partial class MatrixMixerForm : AbstractForm
	{
		private void InitializeComponentPart2()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatrixMixerForm));
			this.panelInLabel5_8.TabIndex = 0;
			// 
			// labelIn5
			// 
			this.labelIn5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn5.Location = new System.Drawing.Point(2, 2);
			this.labelIn5.Name = "labelIn5";
			this.labelIn5.Size = new System.Drawing.Size(32, 18);
			this.labelIn5.TabIndex = 0;
			this.labelIn5.Text = "5";
			this.labelIn5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn6
			// 
			this.labelIn6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn6.Location = new System.Drawing.Point(2, 22);
			this.labelIn6.Name = "labelIn6";
			this.labelIn6.Size = new System.Drawing.Size(32, 18);
			this.labelIn6.TabIndex = 0;
			this.labelIn6.Text = "6";
			this.labelIn6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn8
			// 
			this.labelIn8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn8.Location = new System.Drawing.Point(2, 62);
			this.labelIn8.Name = "labelIn8";
			this.labelIn8.Size = new System.Drawing.Size(32, 18);
			this.labelIn8.TabIndex = 0;
			this.labelIn8.Text = "8";
			this.labelIn8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn7
			// 
			this.labelIn7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn7.Location = new System.Drawing.Point(2, 42);
			this.labelIn7.Name = "labelIn7";
			this.labelIn7.Size = new System.Drawing.Size(32, 18);
			this.labelIn7.TabIndex = 0;
			this.labelIn7.Text = "7";
			this.labelIn7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lineIn5
			// 
			this.lineIn5.Location = new System.Drawing.Point(12, 134);
			this.lineIn5.Name = "lineIn5";
			this.lineIn5.Size = new System.Drawing.Size(892, 2);
			this.lineIn5.TabIndex = 0;
			this.lineIn5.TabStop = false;
			// 
			// panelOutLabel9_12
			// 
			this.panelOutLabel9_12.Controls.Add(this.labelOut9);
			this.panelOutLabel9_12.Controls.Add(this.labelOut11);
			this.panelOutLabel9_12.Controls.Add(this.labelOut12);
			this.panelOutLabel9_12.Controls.Add(this.labelOut10);
			this.panelOutLabel9_12.Location = new System.Drawing.Point(336, 30);
			this.panelOutLabel9_12.Name = "panelOutLabel9_12";
			this.panelOutLabel9_12.Size = new System.Drawing.Size(138, 22);
			this.panelOutLabel9_12.TabIndex = 0;
			// 
			// labelOut9
			// 
			this.labelOut9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut9.Location = new System.Drawing.Point(2, 2);
			this.labelOut9.Name = "labelOut9";
			this.labelOut9.Size = new System.Drawing.Size(32, 18);
			this.labelOut9.TabIndex = 0;
			this.labelOut9.Text = "9";
			this.labelOut9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut11
			// 
			this.labelOut11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut11.Location = new System.Drawing.Point(70, 2);
			this.labelOut11.Name = "labelOut11";
			this.labelOut11.Size = new System.Drawing.Size(32, 18);
			this.labelOut11.TabIndex = 0;
			this.labelOut11.Text = "11";
			this.labelOut11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut12
			// 
			this.labelOut12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut12.Location = new System.Drawing.Point(104, 2);
			this.labelOut12.Name = "labelOut12";
			this.labelOut12.Size = new System.Drawing.Size(32, 18);
			this.labelOut12.TabIndex = 0;
			this.labelOut12.Text = "12";
			this.labelOut12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut10
			// 
			this.labelOut10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut10.Location = new System.Drawing.Point(36, 2);
			this.labelOut10.Name = "labelOut10";
			this.labelOut10.Size = new System.Drawing.Size(32, 18);
			this.labelOut10.TabIndex = 0;
			this.labelOut10.Text = "10";
			this.labelOut10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelOutLabel13_16
			// 
			this.panelOutLabel13_16.Controls.Add(this.labelOut13);
			this.panelOutLabel13_16.Controls.Add(this.labelOut15);
			this.panelOutLabel13_16.Controls.Add(this.labelOut16);
			this.panelOutLabel13_16.Controls.Add(this.labelOut14);
			this.panelOutLabel13_16.Location = new System.Drawing.Point(480, 30);
			this.panelOutLabel13_16.Name = "panelOutLabel13_16";
			this.panelOutLabel13_16.Size = new System.Drawing.Size(138, 22);
			this.panelOutLabel13_16.TabIndex = 0;
			// 
			// labelOut13
			// 
			this.labelOut13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut13.Location = new System.Drawing.Point(2, 2);
			this.labelOut13.Name = "labelOut13";
			this.labelOut13.Size = new System.Drawing.Size(32, 18);
			this.labelOut13.TabIndex = 0;
			this.labelOut13.Text = "13";
			this.labelOut13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut15
			// 
			this.labelOut15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut15.Location = new System.Drawing.Point(70, 2);
			this.labelOut15.Name = "labelOut15";
			this.labelOut15.Size = new System.Drawing.Size(32, 18);
			this.labelOut15.TabIndex = 0;
			this.labelOut15.Text = "15";
			this.labelOut15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut16
			// 
			this.labelOut16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut16.Location = new System.Drawing.Point(104, 2);
			this.labelOut16.Name = "labelOut16";
			this.labelOut16.Size = new System.Drawing.Size(32, 18);
			this.labelOut16.TabIndex = 0;
			this.labelOut16.Text = "16";
			this.labelOut16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut14
			// 
			this.labelOut14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut14.Location = new System.Drawing.Point(36, 2);
			this.labelOut14.Name = "labelOut14";
			this.labelOut14.Size = new System.Drawing.Size(32, 18);
			this.labelOut14.TabIndex = 0;
			this.labelOut14.Text = "14";
			this.labelOut14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelInLabel9_12
			// 
			this.panelInLabel9_12.Controls.Add(this.labelIn9);
			this.panelInLabel9_12.Controls.Add(this.labelIn10);
			this.panelInLabel9_12.Controls.Add(this.labelIn12);
			this.panelInLabel9_12.Controls.Add(this.labelIn11);
			this.panelInLabel9_12.Location = new System.Drawing.Point(12, 224);
			this.panelInLabel9_12.Name = "panelInLabel9_12";
			this.panelInLabel9_12.Size = new System.Drawing.Size(36, 82);
			this.panelInLabel9_12.TabIndex = 0;
			// 
			// labelIn9
			// 
			this.labelIn9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn9.Location = new System.Drawing.Point(2, 2);
			this.labelIn9.Name = "labelIn9";
			this.labelIn9.Size = new System.Drawing.Size(32, 18);
			this.labelIn9.TabIndex = 0;
			this.labelIn9.Text = "9";
			this.labelIn9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn10
			// 
			this.labelIn10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn10.Location = new System.Drawing.Point(2, 22);
			this.labelIn10.Name = "labelIn10";
			this.labelIn10.Size = new System.Drawing.Size(32, 18);
			this.labelIn10.TabIndex = 0;
			this.labelIn10.Text = "10";
			this.labelIn10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn12
			// 
			this.labelIn12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn12.Location = new System.Drawing.Point(2, 62);
			this.labelIn12.Name = "labelIn12";
			this.labelIn12.Size = new System.Drawing.Size(32, 18);
			this.labelIn12.TabIndex = 0;
			this.labelIn12.Text = "12";
			this.labelIn12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn11
			// 
			this.labelIn11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn11.Location = new System.Drawing.Point(2, 42);
			this.labelIn11.Name = "labelIn11";
			this.labelIn11.Size = new System.Drawing.Size(32, 18);
			this.labelIn11.TabIndex = 0;
			this.labelIn11.Text = "11";
			this.labelIn11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelInLabel13_16
			// 
			this.panelInLabel13_16.Controls.Add(this.labelIn13);
			this.panelInLabel13_16.Controls.Add(this.labelIn14);
			this.panelInLabel13_16.Controls.Add(this.labelIn16);
			this.panelInLabel13_16.Controls.Add(this.labelIn15);
			this.panelInLabel13_16.Location = new System.Drawing.Point(12, 310);
			this.panelInLabel13_16.Name = "panelInLabel13_16";
			this.panelInLabel13_16.Size = new System.Drawing.Size(36, 82);
			this.panelInLabel13_16.TabIndex = 0;
			// 
			// labelIn13
			// 
			this.labelIn13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn13.Location = new System.Drawing.Point(2, 2);
			this.labelIn13.Name = "labelIn13";
			this.labelIn13.Size = new System.Drawing.Size(32, 18);
			this.labelIn13.TabIndex = 0;
			this.labelIn13.Text = "13";
			this.labelIn13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn14
			// 
			this.labelIn14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn14.Location = new System.Drawing.Point(2, 22);
			this.labelIn14.Name = "labelIn14";
			this.labelIn14.Size = new System.Drawing.Size(32, 18);
			this.labelIn14.TabIndex = 0;
			this.labelIn14.Text = "14";
			this.labelIn14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn16
			// 
			this.labelIn16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn16.Location = new System.Drawing.Point(2, 62);
			this.labelIn16.Name = "labelIn16";
			this.labelIn16.Size = new System.Drawing.Size(32, 18);
			this.labelIn16.TabIndex = 0;
			this.labelIn16.Text = "16";
			this.labelIn16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn15
			// 
			this.labelIn15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn15.Location = new System.Drawing.Point(2, 42);
			this.labelIn15.Name = "labelIn15";
			this.labelIn15.Size = new System.Drawing.Size(32, 18);
			this.labelIn15.TabIndex = 0;
			this.labelIn15.Text = "15";
			this.labelIn15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelInLabel17_20
			// 
			this.panelInLabel17_20.Controls.Add(this.labelIn17);
			this.panelInLabel17_20.Controls.Add(this.labelIn18);
			this.panelInLabel17_20.Controls.Add(this.labelIn20);
			this.panelInLabel17_20.Controls.Add(this.labelIn19);
			this.panelInLabel17_20.Location = new System.Drawing.Point(12, 396);
			this.panelInLabel17_20.Name = "panelInLabel17_20";
			this.panelInLabel17_20.Size = new System.Drawing.Size(36, 82);
			this.panelInLabel17_20.TabIndex = 0;
			// 
			// labelIn17
			// 
			this.labelIn17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn17.Location = new System.Drawing.Point(2, 2);
			this.labelIn17.Name = "labelIn17";
			this.labelIn17.Size = new System.Drawing.Size(32, 18);
			this.labelIn17.TabIndex = 0;
			this.labelIn17.Text = "17";
			this.labelIn17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn18
			// 
			this.labelIn18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn18.Location = new System.Drawing.Point(2, 22);
			this.labelIn18.Name = "labelIn18";
			this.labelIn18.Size = new System.Drawing.Size(32, 18);
			this.labelIn18.TabIndex = 0;
			this.labelIn18.Text = "18";
			this.labelIn18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn20
			// 
			this.labelIn20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn20.Location = new System.Drawing.Point(2, 62);
			this.labelIn20.Name = "labelIn20";
			this.labelIn20.Size = new System.Drawing.Size(32, 18);
			this.labelIn20.TabIndex = 0;
			this.labelIn20.Text = "20";
			this.labelIn20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn19
			// 
			this.labelIn19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn19.Location = new System.Drawing.Point(2, 42);
			this.labelIn19.Name = "labelIn19";
			this.labelIn19.Size = new System.Drawing.Size(32, 18);
			this.labelIn19.TabIndex = 0;
			this.labelIn19.Text = "19";
			this.labelIn19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelInLabel21_24
			// 
			this.panelInLabel21_24.Controls.Add(this.labelIn21);
			this.panelInLabel21_24.Controls.Add(this.labelIn22);
			this.panelInLabel21_24.Controls.Add(this.labelIn24);
			this.panelInLabel21_24.Controls.Add(this.labelIn23);
			this.panelInLabel21_24.Location = new System.Drawing.Point(12, 482);
			this.panelInLabel21_24.Name = "panelInLabel21_24";
			this.panelInLabel21_24.Size = new System.Drawing.Size(36, 82);
			this.panelInLabel21_24.TabIndex = 0;
			// 
			// labelIn21
			// 
			this.labelIn21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn21.Location = new System.Drawing.Point(2, 2);
			this.labelIn21.Name = "labelIn21";
			this.labelIn21.Size = new System.Drawing.Size(32, 18);
			this.labelIn21.TabIndex = 0;
			this.labelIn21.Text = "21";
			this.labelIn21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn22
			// 
			this.labelIn22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn22.Location = new System.Drawing.Point(2, 22);
			this.labelIn22.Name = "labelIn22";
			this.labelIn22.Size = new System.Drawing.Size(32, 18);
			this.labelIn22.TabIndex = 0;
			this.labelIn22.Text = "22";
			this.labelIn22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn24
			// 
			this.labelIn24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn24.Location = new System.Drawing.Point(2, 62);
			this.labelIn24.Name = "labelIn24";
			this.labelIn24.Size = new System.Drawing.Size(32, 18);
			this.labelIn24.TabIndex = 0;
			this.labelIn24.Text = "24";
			this.labelIn24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelIn23
			// 
			this.labelIn23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
			this.labelIn23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelIn23.Location = new System.Drawing.Point(2, 42);
			this.labelIn23.Name = "labelIn23";
			this.labelIn23.Size = new System.Drawing.Size(32, 18);
			this.labelIn23.TabIndex = 0;
			this.labelIn23.Text = "23";
			this.labelIn23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelOutLabel17_20
			// 
			this.panelOutLabel17_20.Controls.Add(this.labelOut17);
			this.panelOutLabel17_20.Controls.Add(this.labelOut19);
			this.panelOutLabel17_20.Controls.Add(this.labelOut20);
			this.panelOutLabel17_20.Controls.Add(this.labelOut18);
			this.panelOutLabel17_20.Location = new System.Drawing.Point(624, 30);
			this.panelOutLabel17_20.Name = "panelOutLabel17_20";
			this.panelOutLabel17_20.Size = new System.Drawing.Size(138, 22);
			this.panelOutLabel17_20.TabIndex = 0;
			// 
			// labelOut17
			// 
			this.labelOut17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut17.Location = new System.Drawing.Point(2, 2);
			this.labelOut17.Name = "labelOut17";
			this.labelOut17.Size = new System.Drawing.Size(32, 18);
			this.labelOut17.TabIndex = 0;
			this.labelOut17.Text = "17";
			this.labelOut17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut19
			// 
			this.labelOut19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut19.Location = new System.Drawing.Point(70, 2);
			this.labelOut19.Name = "labelOut19";
			this.labelOut19.Size = new System.Drawing.Size(32, 18);
			this.labelOut19.TabIndex = 0;
			this.labelOut19.Text = "19";
			this.labelOut19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut20
			// 
			this.labelOut20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut20.Location = new System.Drawing.Point(104, 2);
			this.labelOut20.Name = "labelOut20";
			this.labelOut20.Size = new System.Drawing.Size(32, 18);
			this.labelOut20.TabIndex = 0;
			this.labelOut20.Text = "20";
			this.labelOut20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut18
			// 
			this.labelOut18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut18.Location = new System.Drawing.Point(36, 2);
			this.labelOut18.Name = "labelOut18";
			this.labelOut18.Size = new System.Drawing.Size(32, 18);
			this.labelOut18.TabIndex = 0;
			this.labelOut18.Text = "18";
			this.labelOut18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelOutLabel21_24
			// 
			this.panelOutLabel21_24.Controls.Add(this.labelOut21);
			this.panelOutLabel21_24.Controls.Add(this.labelOut23);
			this.panelOutLabel21_24.Controls.Add(this.labelOut24);
			this.panelOutLabel21_24.Controls.Add(this.labelOut22);
			this.panelOutLabel21_24.Location = new System.Drawing.Point(768, 30);
			this.panelOutLabel21_24.Name = "panelOutLabel21_24";
			this.panelOutLabel21_24.Size = new System.Drawing.Size(138, 22);
			this.panelOutLabel21_24.TabIndex = 0;
			// 
			// labelOut21
			// 
			this.labelOut21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut21.Location = new System.Drawing.Point(2, 2);
			this.labelOut21.Name = "labelOut21";
			this.labelOut21.Size = new System.Drawing.Size(32, 18);
			this.labelOut21.TabIndex = 0;
			this.labelOut21.Text = "21";
			this.labelOut21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut23
			// 
			this.labelOut23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut23.Location = new System.Drawing.Point(70, 2);
			this.labelOut23.Name = "labelOut23";
			this.labelOut23.Size = new System.Drawing.Size(32, 18);
			this.labelOut23.TabIndex = 0;
			this.labelOut23.Text = "23";
			this.labelOut23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut24
			// 
			this.labelOut24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelOut24.Location = new System.Drawing.Point(104, 2);
			this.labelOut24.Name = "labelOut24";
			this.labelOut24.Size = new System.Drawing.Size(32, 18);
			this.labelOut24.TabIndex = 0;
			this.labelOut24.Text = "24";
			this.labelOut24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelOut22
			// 
			this.labelOut22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
			this.labelOut22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
			this.panelPoint1_1_4_4.Location = new System.Drawing.Point(48, 52);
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
			this.buttonPoint1_1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
			this.buttonPoint1_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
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
			this.buttonPoint1_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F);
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
			this.buttonPoint1_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F);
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
			this.panelPoint1_5_4_8.Location = new System.Drawing.Point(192, 52);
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
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint1_9);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint3_9);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint4_9);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint2_10);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint1_10);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint3_10);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint4_10);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint1_11);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint3_11);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint4_11);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint2_11);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint3_12);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint2_12);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint1_12);
			this.panelPoint1_9_4_12.Controls.Add(this.buttonPoint4_12);
			this.panelPoint1_9_4_12.Location = new System.Drawing.Point(336, 52);
			this.panelPoint1_9_4_12.Name = "panelPoint1_9_4_12";
			this.panelPoint1_9_4_12.Size = new System.Drawing.Size(137, 80);
			this.panelPoint1_9_4_12.TabIndex = 0;
			// 
			// buttonPoint2_9
			// 
			this.buttonPoint2_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint2_9.ImageIndex = 0;
			this.buttonPoint2_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint2_9.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint2_9.Name = "buttonPoint2_9";
			this.buttonPoint2_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint2_9.TabIndex = 0;
			this.buttonPoint2_9.TabStop = false;
			this.buttonPoint2_9.Tag = "crossPoint2_9";
			this.buttonPoint2_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint1_9
			// 
			this.buttonPoint1_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint1_9.ImageIndex = 0;
			this.buttonPoint1_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint1_9.Location = new System.Drawing.Point(2, 2);
			this.buttonPoint1_9.Name = "buttonPoint1_9";
			this.buttonPoint1_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint1_9.TabIndex = 0;
			this.buttonPoint1_9.TabStop = false;
			this.buttonPoint1_9.Tag = "crossPoint1_9";
			this.buttonPoint1_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint3_9
			// 
			this.buttonPoint3_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint3_9.ImageIndex = 0;
			this.buttonPoint3_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint3_9.Location = new System.Drawing.Point(2, 42);
			this.buttonPoint3_9.Name = "buttonPoint3_9";
			this.buttonPoint3_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint3_9.TabIndex = 0;
			this.buttonPoint3_9.TabStop = false;
			this.buttonPoint3_9.Tag = "crossPoint3_9";
			this.buttonPoint3_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint4_9
			// 
			this.buttonPoint4_9.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint4_9.ImageIndex = 0;
			this.buttonPoint4_9.ImageList = this.imageListCrossPoint;
			this.buttonPoint4_9.Location = new System.Drawing.Point(2, 62);
			this.buttonPoint4_9.Name = "buttonPoint4_9";
			this.buttonPoint4_9.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint4_9.TabIndex = 0;
			this.buttonPoint4_9.TabStop = false;
			this.buttonPoint4_9.Tag = "crossPoint4_9";
			this.buttonPoint4_9.UseVisualStyleBackColor = false;
			// 
			// buttonPoint2_10
			// 
			this.buttonPoint2_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint2_10.ImageIndex = 0;
			this.buttonPoint2_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint2_10.Location = new System.Drawing.Point(36, 22);
			this.buttonPoint2_10.Name = "buttonPoint2_10";
			this.buttonPoint2_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint2_10.TabIndex = 0;
			this.buttonPoint2_10.TabStop = false;
			this.buttonPoint2_10.Tag = "crossPoint2_10";
			this.buttonPoint2_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint1_10
			// 
			this.buttonPoint1_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint1_10.ImageIndex = 0;
			this.buttonPoint1_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint1_10.Location = new System.Drawing.Point(36, 2);
			this.buttonPoint1_10.Name = "buttonPoint1_10";
			this.buttonPoint1_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint1_10.TabIndex = 0;
			this.buttonPoint1_10.TabStop = false;
			this.buttonPoint1_10.Tag = "crossPoint1_10";
			this.buttonPoint1_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint3_10
			// 
			this.buttonPoint3_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint3_10.ImageIndex = 0;
			this.buttonPoint3_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint3_10.Location = new System.Drawing.Point(36, 42);
			this.buttonPoint3_10.Name = "buttonPoint3_10";
			this.buttonPoint3_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint3_10.TabIndex = 0;
			this.buttonPoint3_10.TabStop = false;
			this.buttonPoint3_10.Tag = "crossPoint3_10";
			this.buttonPoint3_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint4_10
			// 
			this.buttonPoint4_10.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint4_10.ImageIndex = 0;
			this.buttonPoint4_10.ImageList = this.imageListCrossPoint;
			this.buttonPoint4_10.Location = new System.Drawing.Point(36, 62);
			this.buttonPoint4_10.Name = "buttonPoint4_10";
			this.buttonPoint4_10.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint4_10.TabIndex = 0;
			this.buttonPoint4_10.TabStop = false;
			this.buttonPoint4_10.Tag = "crossPoint4_10";
			this.buttonPoint4_10.UseVisualStyleBackColor = false;
			// 
			// buttonPoint1_11
			// 
			this.buttonPoint1_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint1_11.ImageIndex = 0;
			this.buttonPoint1_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint1_11.Location = new System.Drawing.Point(70, 2);
			this.buttonPoint1_11.Name = "buttonPoint1_11";
			this.buttonPoint1_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint1_11.TabIndex = 0;
			this.buttonPoint1_11.TabStop = false;
			this.buttonPoint1_11.Tag = "crossPoint1_11";
			this.buttonPoint1_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint3_11
			// 
			this.buttonPoint3_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint3_11.ImageIndex = 0;
			this.buttonPoint3_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint3_11.Location = new System.Drawing.Point(70, 42);
			this.buttonPoint3_11.Name = "buttonPoint3_11";
			this.buttonPoint3_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint3_11.TabIndex = 0;
			this.buttonPoint3_11.TabStop = false;
			this.buttonPoint3_11.Tag = "crossPoint3_11";
			this.buttonPoint3_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint4_11
			// 
			this.buttonPoint4_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint4_11.ImageIndex = 0;
			this.buttonPoint4_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint4_11.Location = new System.Drawing.Point(70, 62);
			this.buttonPoint4_11.Name = "buttonPoint4_11";
			this.buttonPoint4_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint4_11.TabIndex = 0;
			this.buttonPoint4_11.TabStop = false;
			this.buttonPoint4_11.Tag = "crossPoint4_11";
			this.buttonPoint4_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint2_11
			// 
			this.buttonPoint2_11.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint2_11.ImageIndex = 0;
			this.buttonPoint2_11.ImageList = this.imageListCrossPoint;
			this.buttonPoint2_11.Location = new System.Drawing.Point(70, 22);
			this.buttonPoint2_11.Name = "buttonPoint2_11";
			this.buttonPoint2_11.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint2_11.TabIndex = 0;
			this.buttonPoint2_11.TabStop = false;
			this.buttonPoint2_11.Tag = "crossPoint2_11";
			this.buttonPoint2_11.UseVisualStyleBackColor = false;
			// 
			// buttonPoint3_12
			// 
			this.buttonPoint3_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint3_12.ImageIndex = 0;
			this.buttonPoint3_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint3_12.Location = new System.Drawing.Point(104, 42);
			this.buttonPoint3_12.Name = "buttonPoint3_12";
			this.buttonPoint3_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint3_12.TabIndex = 0;
			this.buttonPoint3_12.TabStop = false;
			this.buttonPoint3_12.Tag = "crossPoint3_12";
			this.buttonPoint3_12.UseVisualStyleBackColor = false;
			// 
			// buttonPoint2_12
			// 
			this.buttonPoint2_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint2_12.ImageIndex = 0;
			this.buttonPoint2_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint2_12.Location = new System.Drawing.Point(104, 22);
			this.buttonPoint2_12.Name = "buttonPoint2_12";
			this.buttonPoint2_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint2_12.TabIndex = 0;
			this.buttonPoint2_12.TabStop = false;
			this.buttonPoint2_12.Tag = "crossPoint2_12";
			this.buttonPoint2_12.UseVisualStyleBackColor = false;
			// 
			// buttonPoint1_12
			// 
			this.buttonPoint1_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint1_12.ImageIndex = 0;
			this.buttonPoint1_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint1_12.Location = new System.Drawing.Point(104, 2);
			this.buttonPoint1_12.Name = "buttonPoint1_12";
			this.buttonPoint1_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint1_12.TabIndex = 0;
			this.buttonPoint1_12.TabStop = false;
			this.buttonPoint1_12.Tag = "crossPoint1_12";
			this.buttonPoint1_12.UseVisualStyleBackColor = false;
			// 
			// buttonPoint4_12
			// 
			this.buttonPoint4_12.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint4_12.ImageIndex = 0;
			this.buttonPoint4_12.ImageList = this.imageListCrossPoint;
			this.buttonPoint4_12.Location = new System.Drawing.Point(104, 62);
			this.buttonPoint4_12.Name = "buttonPoint4_12";
			this.buttonPoint4_12.Size = new System.Drawing.Size(32, 18);
			this.buttonPoint4_12.TabIndex = 0;
			this.buttonPoint4_12.TabStop = false;
			this.buttonPoint4_12.Tag = "crossPoint4_12";
			this.buttonPoint4_12.UseVisualStyleBackColor = false;
			// 
			// panelPoint1_13_4_16
			// 
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint2_13);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint1_13);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint3_13);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint4_13);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint2_14);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint1_14);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint3_14);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint4_14);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint1_15);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint3_15);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint4_15);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint2_15);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint3_16);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint2_16);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint1_16);
			this.panelPoint1_13_4_16.Controls.Add(this.buttonPoint4_16);
			this.panelPoint1_13_4_16.Location = new System.Drawing.Point(480, 52);
			this.panelPoint1_13_4_16.Name = "panelPoint1_13_4_16";
			this.panelPoint1_13_4_16.Size = new System.Drawing.Size(137, 80);
			this.panelPoint1_13_4_16.TabIndex = 0;
			// 
			// buttonPoint2_13
			// 
			this.buttonPoint2_13.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoint2_13.ImageIndex = 0;
			this.buttonPoint2_13.ImageList = this.imageListCrossPoint;
			this.buttonPoint2_13.Location = new System.Drawing.Point(2, 22);
			this.buttonPoint2_13.Name = "buttonPoint2_13";
		}

	}
}
