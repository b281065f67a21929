namespace Norvivex.Creator.Forms
{
	partial class RouterForm
	{
		private void InitializeComponent()
		{
            this.labelIn = new System.Windows.Forms.Label();
            this.labelIn1 = new System.Windows.Forms.Label();
            this.textBoxIn1 = new System.Windows.Forms.TextBox();
            this.textBoxIn2 = new System.Windows.Forms.TextBox();
            this.labelIn2 = new System.Windows.Forms.Label();
            this.panelInLabel1_4 = new System.Windows.Forms.Panel();
            this.labelIn4 = new System.Windows.Forms.Label();
            this.labelIn3 = new System.Windows.Forms.Label();
            this.labelOut = new System.Windows.Forms.Label();
            this.textBoxIn3 = new System.Windows.Forms.TextBox();
            this.textBoxIn4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panelInText1_4 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radio0_1 = new System.Windows.Forms.RadioButton();
            this.radio3_1 = new System.Windows.Forms.RadioButton();
            this.radio2_1 = new System.Windows.Forms.RadioButton();
            this.radio1_1 = new System.Windows.Forms.RadioButton();
            this.radio4_1 = new System.Windows.Forms.RadioButton();
            this.radio8_1 = new System.Windows.Forms.RadioButton();
            this.radio7_1 = new System.Windows.Forms.RadioButton();
            this.radio6_1 = new System.Windows.Forms.RadioButton();
            this.radio5_1 = new System.Windows.Forms.RadioButton();
            this.radio12_1 = new System.Windows.Forms.RadioButton();
            this.radio11_1 = new System.Windows.Forms.RadioButton();
            this.radio10_1 = new System.Windows.Forms.RadioButton();
            this.radio9_1 = new System.Windows.Forms.RadioButton();
            this.radio16_1 = new System.Windows.Forms.RadioButton();
            this.radio15_1 = new System.Windows.Forms.RadioButton();
            this.radio14_1 = new System.Windows.Forms.RadioButton();
            this.radio13_1 = new System.Windows.Forms.RadioButton();
            this.panelOutLabel1_4 = new System.Windows.Forms.Panel();
            this.labelOut1 = new System.Windows.Forms.Label();
            this.labelOut4 = new System.Windows.Forms.Label();
            this.labelOut2 = new System.Windows.Forms.Label();
            this.labelOut3 = new System.Windows.Forms.Label();
            this.panelInText5_8 = new System.Windows.Forms.Panel();
            this.textBoxIn8 = new System.Windows.Forms.TextBox();
            this.textBoxIn5 = new System.Windows.Forms.TextBox();
            this.textBoxIn6 = new System.Windows.Forms.TextBox();
            this.textBoxIn7 = new System.Windows.Forms.TextBox();
            this.panelInLabel5_8 = new System.Windows.Forms.Panel();
            this.labelIn5 = new System.Windows.Forms.Label();
            this.labelIn8 = new System.Windows.Forms.Label();
            this.labelIn6 = new System.Windows.Forms.Label();
            this.labelIn7 = new System.Windows.Forms.Label();
            this.groupLine1 = new System.Windows.Forms.GroupBox();
            this.panelInText9_12 = new System.Windows.Forms.Panel();
            this.textBoxIn12 = new System.Windows.Forms.TextBox();
            this.textBoxIn9 = new System.Windows.Forms.TextBox();
            this.textBoxIn10 = new System.Windows.Forms.TextBox();
            this.textBoxIn11 = new System.Windows.Forms.TextBox();
            this.panelInLabel9_12 = new System.Windows.Forms.Panel();
            this.labelIn9 = new System.Windows.Forms.Label();
            this.labelIn12 = new System.Windows.Forms.Label();
            this.labelIn10 = new System.Windows.Forms.Label();
            this.labelIn11 = new System.Windows.Forms.Label();
            this.panelInText13_16 = new System.Windows.Forms.Panel();
            this.textBoxIn16 = new System.Windows.Forms.TextBox();
            this.textBoxIn13 = new System.Windows.Forms.TextBox();
            this.textBoxIn14 = new System.Windows.Forms.TextBox();
            this.textBoxIn15 = new System.Windows.Forms.TextBox();
            this.panelInLabel13_16 = new System.Windows.Forms.Panel();
            this.labelIn13 = new System.Windows.Forms.Label();
            this.labelIn16 = new System.Windows.Forms.Label();
            this.labelIn14 = new System.Windows.Forms.Label();
            this.labelIn15 = new System.Windows.Forms.Label();
            this.groupLine2 = new System.Windows.Forms.GroupBox();
            this.groupLine3 = new System.Windows.Forms.GroupBox();
            this.groupLine4 = new System.Windows.Forms.GroupBox();
            this.labelOFF = new System.Windows.Forms.Label();
            this.panelOutLabel5_8 = new System.Windows.Forms.Panel();
            this.labelOut5 = new System.Windows.Forms.Label();
            this.labelOut8 = new System.Windows.Forms.Label();
            this.labelOut6 = new System.Windows.Forms.Label();
            this.labelOut7 = new System.Windows.Forms.Label();
            this.panelOutLabel13_16 = new System.Windows.Forms.Panel();
            this.labelOut13 = new System.Windows.Forms.Label();
            this.labelOut16 = new System.Windows.Forms.Label();
            this.labelOut14 = new System.Windows.Forms.Label();
            this.labelOut15 = new System.Windows.Forms.Label();
            this.panelOutLabel9_12 = new System.Windows.Forms.Panel();
            this.labelOut9 = new System.Windows.Forms.Label();
            this.labelOut12 = new System.Windows.Forms.Label();
            this.labelOut10 = new System.Windows.Forms.Label();
            this.labelOut11 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radio0_2 = new System.Windows.Forms.RadioButton();
            this.radio3_2 = new System.Windows.Forms.RadioButton();
            this.radio2_2 = new System.Windows.Forms.RadioButton();
            this.radio1_2 = new System.Windows.Forms.RadioButton();
            this.radio4_2 = new System.Windows.Forms.RadioButton();
            this.radio8_2 = new System.Windows.Forms.RadioButton();
            this.radio7_2 = new System.Windows.Forms.RadioButton();
            this.radio6_2 = new System.Windows.Forms.RadioButton();
            this.radio5_2 = new System.Windows.Forms.RadioButton();
            this.radio12_2 = new System.Windows.Forms.RadioButton();
            this.radio11_2 = new System.Windows.Forms.RadioButton();
            this.radio10_2 = new System.Windows.Forms.RadioButton();
            this.radio9_2 = new System.Windows.Forms.RadioButton();
            this.radio16_2 = new System.Windows.Forms.RadioButton();
            this.radio15_2 = new System.Windows.Forms.RadioButton();
            this.radio14_2 = new System.Windows.Forms.RadioButton();
            this.radio13_2 = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radio0_3 = new System.Windows.Forms.RadioButton();
            this.radio3_3 = new System.Windows.Forms.RadioButton();
            this.radio2_3 = new System.Windows.Forms.RadioButton();
            this.radio1_3 = new System.Windows.Forms.RadioButton();
            this.radio4_3 = new System.Windows.Forms.RadioButton();
            this.radio8_3 = new System.Windows.Forms.RadioButton();
            this.radio7_3 = new System.Windows.Forms.RadioButton();
            this.radio6_3 = new System.Windows.Forms.RadioButton();
            this.radio5_3 = new System.Windows.Forms.RadioButton();
            this.radio12_3 = new System.Windows.Forms.RadioButton();
            this.radio11_3 = new System.Windows.Forms.RadioButton();
            this.radio10_3 = new System.Windows.Forms.RadioButton();
            this.radio9_3 = new System.Windows.Forms.RadioButton();
            this.radio16_3 = new System.Windows.Forms.RadioButton();
            this.radio15_3 = new System.Windows.Forms.RadioButton();
            this.radio14_3 = new System.Windows.Forms.RadioButton();
            this.radio13_3 = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radio0_4 = new System.Windows.Forms.RadioButton();
            this.radio3_4 = new System.Windows.Forms.RadioButton();
            this.radio2_4 = new System.Windows.Forms.RadioButton();
            this.radio1_4 = new System.Windows.Forms.RadioButton();
            this.radio4_4 = new System.Windows.Forms.RadioButton();
            this.radio8_4 = new System.Windows.Forms.RadioButton();
            this.radio7_4 = new System.Windows.Forms.RadioButton();
            this.radio6_4 = new System.Windows.Forms.RadioButton();
            this.radio5_4 = new System.Windows.Forms.RadioButton();
            this.radio12_4 = new System.Windows.Forms.RadioButton();
            this.radio11_4 = new System.Windows.Forms.RadioButton();
            this.radio10_4 = new System.Windows.Forms.RadioButton();
            this.radio9_4 = new System.Windows.Forms.RadioButton();
            this.radio16_4 = new System.Windows.Forms.RadioButton();
            this.radio15_4 = new System.Windows.Forms.RadioButton();
            this.radio14_4 = new System.Windows.Forms.RadioButton();
            this.radio13_4 = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.radio0_5 = new System.Windows.Forms.RadioButton();
            this.radio3_5 = new System.Windows.Forms.RadioButton();
            this.radio2_5 = new System.Windows.Forms.RadioButton();
            this.radio1_5 = new System.Windows.Forms.RadioButton();
            this.radio4_5 = new System.Windows.Forms.RadioButton();
            this.radio8_5 = new System.Windows.Forms.RadioButton();
            this.radio7_5 = new System.Windows.Forms.RadioButton();
            this.radio6_5 = new System.Windows.Forms.RadioButton();
            this.radio5_5 = new System.Windows.Forms.RadioButton();
            this.radio12_5 = new System.Windows.Forms.RadioButton();
            this.radio11_5 = new System.Windows.Forms.RadioButton();
            this.radio10_5 = new System.Windows.Forms.RadioButton();
            this.radio9_5 = new System.Windows.Forms.RadioButton();
            this.radio16_5 = new System.Windows.Forms.RadioButton();
            this.radio15_5 = new System.Windows.Forms.RadioButton();
            this.radio14_5 = new System.Windows.Forms.RadioButton();
            this.radio13_5 = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.radio0_6 = new System.Windows.Forms.RadioButton();
            this.radio3_6 = new System.Windows.Forms.RadioButton();
            this.radio2_6 = new System.Windows.Forms.RadioButton();
            this.radio1_6 = new System.Windows.Forms.RadioButton();
            this.radio4_6 = new System.Windows.Forms.RadioButton();
            this.radio8_6 = new System.Windows.Forms.RadioButton();
            this.radio7_6 = new System.Windows.Forms.RadioButton();
            this.radio6_6 = new System.Windows.Forms.RadioButton();
            this.radio5_6 = new System.Windows.Forms.RadioButton();
            this.radio12_6 = new System.Windows.Forms.RadioButton();
            this.radio11_6 = new System.Windows.Forms.RadioButton();
            this.radio10_6 = new System.Windows.Forms.RadioButton();
            this.radio9_6 = new System.Windows.Forms.RadioButton();
            this.radio16_6 = new System.Windows.Forms.RadioButton();
            this.radio15_6 = new System.Windows.Forms.RadioButton();
            this.radio14_6 = new System.Windows.Forms.RadioButton();
            this.radio13_6 = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.radio0_7 = new System.Windows.Forms.RadioButton();
            this.radio3_7 = new System.Windows.Forms.RadioButton();
            this.radio2_7 = new System.Windows.Forms.RadioButton();
            this.radio1_7 = new System.Windows.Forms.RadioButton();
            this.radio4_7 = new System.Windows.Forms.RadioButton();
            this.radio8_7 = new System.Windows.Forms.RadioButton();
            this.radio7_7 = new System.Windows.Forms.RadioButton();
            this.radio6_7 = new System.Windows.Forms.RadioButton();
            this.radio5_7 = new System.Windows.Forms.RadioButton();
            this.radio12_7 = new System.Windows.Forms.RadioButton();
            this.radio11_7 = new System.Windows.Forms.RadioButton();
            this.radio10_7 = new System.Windows.Forms.RadioButton();
            this.radio9_7 = new System.Windows.Forms.RadioButton();
            this.radio16_7 = new System.Windows.Forms.RadioButton();
            this.radio15_7 = new System.Windows.Forms.RadioButton();
            this.radio14_7 = new System.Windows.Forms.RadioButton();
            this.radio13_7 = new System.Windows.Forms.RadioButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radio0_8 = new System.Windows.Forms.RadioButton();
            this.radio3_8 = new System.Windows.Forms.RadioButton();
            this.radio2_8 = new System.Windows.Forms.RadioButton();
            this.radio1_8 = new System.Windows.Forms.RadioButton();
            this.radio4_8 = new System.Windows.Forms.RadioButton();
            this.radio8_8 = new System.Windows.Forms.RadioButton();
            this.radio7_8 = new System.Windows.Forms.RadioButton();
            this.radio6_8 = new System.Windows.Forms.RadioButton();
            this.radio5_8 = new System.Windows.Forms.RadioButton();
            this.radio12_8 = new System.Windows.Forms.RadioButton();
            this.radio11_8 = new System.Windows.Forms.RadioButton();
            this.radio10_8 = new System.Windows.Forms.RadioButton();
            this.radio9_8 = new System.Windows.Forms.RadioButton();
            this.radio16_8 = new System.Windows.Forms.RadioButton();
            this.radio15_8 = new System.Windows.Forms.RadioButton();
            this.radio14_8 = new System.Windows.Forms.RadioButton();
            this.radio13_8 = new System.Windows.Forms.RadioButton();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.radio0_9 = new System.Windows.Forms.RadioButton();
            this.radio3_9 = new System.Windows.Forms.RadioButton();
            this.radio2_9 = new System.Windows.Forms.RadioButton();
            this.radio1_9 = new System.Windows.Forms.RadioButton();
            this.radio4_9 = new System.Windows.Forms.RadioButton();
            this.radio8_9 = new System.Windows.Forms.RadioButton();
            this.radio7_9 = new System.Windows.Forms.RadioButton();
            this.radio6_9 = new System.Windows.Forms.RadioButton();
            this.radio5_9 = new System.Windows.Forms.RadioButton();
            this.radio12_9 = new System.Windows.Forms.RadioButton();
            this.radio11_9 = new System.Windows.Forms.RadioButton();
            this.radio10_9 = new System.Windows.Forms.RadioButton();
            this.radio9_9 = new System.Windows.Forms.RadioButton();
            this.radio16_9 = new System.Windows.Forms.RadioButton();
            this.radio15_9 = new System.Windows.Forms.RadioButton();
            this.radio14_9 = new System.Windows.Forms.RadioButton();
            this.radio13_9 = new System.Windows.Forms.RadioButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.radio0_10 = new System.Windows.Forms.RadioButton();
            this.radio3_10 = new System.Windows.Forms.RadioButton();
            this.radio2_10 = new System.Windows.Forms.RadioButton();
            this.radio1_10 = new System.Windows.Forms.RadioButton();
            this.radio4_10 = new System.Windows.Forms.RadioButton();
            this.radio8_10 = new System.Windows.Forms.RadioButton();
            this.radio7_10 = new System.Windows.Forms.RadioButton();
            this.radio6_10 = new System.Windows.Forms.RadioButton();
            this.radio5_10 = new System.Windows.Forms.RadioButton();
            this.radio12_10 = new System.Windows.Forms.RadioButton();
            this.radio11_10 = new System.Windows.Forms.RadioButton();
            this.radio10_10 = new System.Windows.Forms.RadioButton();
            this.radio9_10 = new System.Windows.Forms.RadioButton();
            this.radio16_10 = new System.Windows.Forms.RadioButton();
            this.radio15_10 = new System.Windows.Forms.RadioButton();
            this.radio14_10 = new System.Windows.Forms.RadioButton();
            this.radio13_10 = new System.Windows.Forms.RadioButton();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.radio0_11 = new System.Windows.Forms.RadioButton();
            this.radio3_11 = new System.Windows.Forms.RadioButton();
            this.radio2_11 = new System.Windows.Forms.RadioButton();
            this.radio1_11 = new System.Windows.Forms.RadioButton();
            this.radio4_11 = new System.Windows.Forms.RadioButton();
            this.radio8_11 = new System.Windows.Forms.RadioButton();
            this.radio7_11 = new System.Windows.Forms.RadioButton();
            this.radio6_11 = new System.Windows.Forms.RadioButton();
            this.radio5_11 = new System.Windows.Forms.RadioButton();
            this.radio12_11 = new System.Windows.Forms.RadioButton();
            this.radio11_11 = new System.Windows.Forms.RadioButton();
            this.radio10_11 = new System.Windows.Forms.RadioButton();
            this.radio9_11 = new System.Windows.Forms.RadioButton();
            this.radio16_11 = new System.Windows.Forms.RadioButton();
            this.radio15_11 = new System.Windows.Forms.RadioButton();
            this.radio14_11 = new System.Windows.Forms.RadioButton();
            this.radio13_11 = new System.Windows.Forms.RadioButton();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.radio0_12 = new System.Windows.Forms.RadioButton();
            this.radio3_12 = new System.Windows.Forms.RadioButton();
            this.radio2_12 = new System.Windows.Forms.RadioButton();
            this.radio1_12 = new System.Windows.Forms.RadioButton();
            this.radio4_12 = new System.Windows.Forms.RadioButton();
            this.radio8_12 = new System.Windows.Forms.RadioButton();
            this.radio7_12 = new System.Windows.Forms.RadioButton();
            this.radio6_12 = new System.Windows.Forms.RadioButton();
            this.radio5_12 = new System.Windows.Forms.RadioButton();
            this.radio12_12 = new System.Windows.Forms.RadioButton();
            this.radio11_12 = new System.Windows.Forms.RadioButton();
            this.radio10_12 = new System.Windows.Forms.RadioButton();
            this.radio9_12 = new System.Windows.Forms.RadioButton();
            this.radio16_12 = new System.Windows.Forms.RadioButton();
            this.radio15_12 = new System.Windows.Forms.RadioButton();
            this.radio14_12 = new System.Windows.Forms.RadioButton();
            this.radio13_12 = new System.Windows.Forms.RadioButton();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.radio0_13 = new System.Windows.Forms.RadioButton();
            this.radio3_13 = new System.Windows.Forms.RadioButton();
            this.radio2_13 = new System.Windows.Forms.RadioButton();
            this.radio1_13 = new System.Windows.Forms.RadioButton();
            this.radio4_13 = new System.Windows.Forms.RadioButton();
            this.radio8_13 = new System.Windows.Forms.RadioButton();
            this.radio7_13 = new System.Windows.Forms.RadioButton();
            this.radio6_13 = new System.Windows.Forms.RadioButton();
            this.radio5_13 = new System.Windows.Forms.RadioButton();
            this.radio12_13 = new System.Windows.Forms.RadioButton();
            this.radio11_13 = new System.Windows.Forms.RadioButton();
            this.radio10_13 = new System.Windows.Forms.RadioButton();
            this.radio9_13 = new System.Windows.Forms.RadioButton();
            this.radio16_13 = new System.Windows.Forms.RadioButton();
            this.radio15_13 = new System.Windows.Forms.RadioButton();
            this.radio14_13 = new System.Windows.Forms.RadioButton();
            this.radio13_13 = new System.Windows.Forms.RadioButton();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.radio0_14 = new System.Windows.Forms.RadioButton();
            this.radio3_14 = new System.Windows.Forms.RadioButton();
            this.radio2_14 = new System.Windows.Forms.RadioButton();
            this.radio1_14 = new System.Windows.Forms.RadioButton();
            this.radio4_14 = new System.Windows.Forms.RadioButton();
            this.radio8_14 = new System.Windows.Forms.RadioButton();
            this.radio7_14 = new System.Windows.Forms.RadioButton();
            this.radio6_14 = new System.Windows.Forms.RadioButton();
            this.radio5_14 = new System.Windows.Forms.RadioButton();
            this.radio12_14 = new System.Windows.Forms.RadioButton();
            this.radio11_14 = new System.Windows.Forms.RadioButton();
            this.radio10_14 = new System.Windows.Forms.RadioButton();
            this.radio9_14 = new System.Windows.Forms.RadioButton();
            this.radio16_14 = new System.Windows.Forms.RadioButton();
            this.radio15_14 = new System.Windows.Forms.RadioButton();
            this.radio14_14 = new System.Windows.Forms.RadioButton();
            this.radio13_14 = new System.Windows.Forms.RadioButton();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.radio0_15 = new System.Windows.Forms.RadioButton();
            this.radio3_15 = new System.Windows.Forms.RadioButton();
            this.radio2_15 = new System.Windows.Forms.RadioButton();
            this.radio1_15 = new System.Windows.Forms.RadioButton();
            this.radio4_15 = new System.Windows.Forms.RadioButton();
            this.radio8_15 = new System.Windows.Forms.RadioButton();
            this.radio7_15 = new System.Windows.Forms.RadioButton();
            this.radio6_15 = new System.Windows.Forms.RadioButton();
            this.radio5_15 = new System.Windows.Forms.RadioButton();
            this.radio12_15 = new System.Windows.Forms.RadioButton();
            this.radio11_15 = new System.Windows.Forms.RadioButton();
            this.radio10_15 = new System.Windows.Forms.RadioButton();
            this.radio9_15 = new System.Windows.Forms.RadioButton();
            this.radio16_15 = new System.Windows.Forms.RadioButton();
            this.radio15_15 = new System.Windows.Forms.RadioButton();
            this.radio14_15 = new System.Windows.Forms.RadioButton();
            this.radio13_15 = new System.Windows.Forms.RadioButton();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.radio0_16 = new System.Windows.Forms.RadioButton();
            this.radio3_16 = new System.Windows.Forms.RadioButton();
            this.radio2_16 = new System.Windows.Forms.RadioButton();
            this.radio1_16 = new System.Windows.Forms.RadioButton();
            this.radio4_16 = new System.Windows.Forms.RadioButton();
            this.radio8_16 = new System.Windows.Forms.RadioButton();
            this.radio7_16 = new System.Windows.Forms.RadioButton();
            this.radio6_16 = new System.Windows.Forms.RadioButton();
            this.radio5_16 = new System.Windows.Forms.RadioButton();
            this.radio12_16 = new System.Windows.Forms.RadioButton();
            this.radio11_16 = new System.Windows.Forms.RadioButton();
            this.radio10_16 = new System.Windows.Forms.RadioButton();
            this.radio9_16 = new System.Windows.Forms.RadioButton();
            this.radio16_116 = new System.Windows.Forms.RadioButton();
            this.radio15_16 = new System.Windows.Forms.RadioButton();
            this.radio14_16 = new System.Windows.Forms.RadioButton();
            this.radio13_16 = new System.Windows.Forms.RadioButton();
            this.panelOutText1_4 = new System.Windows.Forms.Panel();
            this.textBoxOut4 = new System.Windows.Forms.TextBox();
            this.textBoxOut3 = new System.Windows.Forms.TextBox();
            this.textBoxOut2 = new System.Windows.Forms.TextBox();
            this.textBoxOut1 = new System.Windows.Forms.TextBox();
            this.panelOutText5_8 = new System.Windows.Forms.Panel();
            this.textBoxOut5 = new System.Windows.Forms.TextBox();
            this.textBoxOut8 = new System.Windows.Forms.TextBox();
            this.textBoxOut7 = new System.Windows.Forms.TextBox();
            this.textBoxOut6 = new System.Windows.Forms.TextBox();
            this.panelOutText9_12 = new System.Windows.Forms.Panel();
            this.textBoxOut9 = new System.Windows.Forms.TextBox();
            this.textBoxOut12 = new System.Windows.Forms.TextBox();
            this.textBoxOut11 = new System.Windows.Forms.TextBox();
            this.textBoxOut10 = new System.Windows.Forms.TextBox();
            this.panelOutText13_16 = new System.Windows.Forms.Panel();
            this.textBoxOut13 = new System.Windows.Forms.TextBox();
            this.textBoxOut16 = new System.Windows.Forms.TextBox();
            this.textBoxOut15 = new System.Windows.Forms.TextBox();
            this.textBoxOut14 = new System.Windows.Forms.TextBox();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelInLabel1_4.SuspendLayout();
            this.panelInText1_4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelOutLabel1_4.SuspendLayout();
            this.panelInText5_8.SuspendLayout();
            this.panelInLabel5_8.SuspendLayout();
            this.panelInText9_12.SuspendLayout();
            this.panelInLabel9_12.SuspendLayout();
            this.panelInText13_16.SuspendLayout();
            this.panelInLabel13_16.SuspendLayout();
            this.panelOutLabel5_8.SuspendLayout();
            this.panelOutLabel13_16.SuspendLayout();
            this.panelOutLabel9_12.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.panelOutText1_4.SuspendLayout();
            this.panelOutText5_8.SuspendLayout();
            this.panelOutText9_12.SuspendLayout();
            this.panelOutText13_16.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(580, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panelOutText13_16);
            this.panelBody.Controls.Add(this.panelOutText9_12);
            this.panelBody.Controls.Add(this.panelOutText5_8);
            this.panelBody.Controls.Add(this.panelOutText1_4);
            this.panelBody.Controls.Add(this.panelOutLabel9_12);
            this.panelBody.Controls.Add(this.panelOutLabel13_16);
            this.panelBody.Controls.Add(this.panelOutLabel5_8);
            this.panelBody.Controls.Add(this.labelOFF);
            this.panelBody.Controls.Add(this.panelOutLabel1_4);
            this.panelBody.Controls.Add(this.panelInText13_16);
            this.panelBody.Controls.Add(this.panelInLabel13_16);
            this.panelBody.Controls.Add(this.panelInText9_12);
            this.panelBody.Controls.Add(this.panelInLabel9_12);
            this.panelBody.Controls.Add(this.panelInText5_8);
            this.panelBody.Controls.Add(this.panelInLabel5_8);
            this.panelBody.Controls.Add(this.panelInText1_4);
            this.panelBody.Controls.Add(this.labelOut);
            this.panelBody.Controls.Add(this.labelIn);
            this.panelBody.Controls.Add(this.panelInLabel1_4);
            this.panelBody.Controls.Add(this.groupBox1);
            this.panelBody.Controls.Add(this.groupBox2);
            this.panelBody.Controls.Add(this.groupBox12);
            this.panelBody.Controls.Add(this.groupBox11);
            this.panelBody.Controls.Add(this.groupBox10);
            this.panelBody.Controls.Add(this.groupBox9);
            this.panelBody.Controls.Add(this.groupBox8);
            this.panelBody.Controls.Add(this.groupBox7);
            this.panelBody.Controls.Add(this.groupBox6);
            this.panelBody.Controls.Add(this.groupBox5);
            this.panelBody.Controls.Add(this.groupBox4);
            this.panelBody.Controls.Add(this.groupBox3);
            this.panelBody.Controls.Add(this.groupBox16);
            this.panelBody.Controls.Add(this.groupBox15);
            this.panelBody.Controls.Add(this.groupBox14);
            this.panelBody.Controls.Add(this.groupBox13);
            this.panelBody.Controls.Add(this.groupLine1);
            this.panelBody.Controls.Add(this.groupLine2);
            this.panelBody.Controls.Add(this.groupLine3);
            this.panelBody.Controls.Add(this.groupLine4);
            this.panelBody.Size = new System.Drawing.Size(580, 458);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(920, 8);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(936, 8);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(936, 8);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(920, 8);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(920, 8);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(920, 8);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(954, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(916, 18);
            // 
            // labelIn
            // 
            this.labelIn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn.Location = new System.Drawing.Point(12, 28);
            this.labelIn.Name = "labelIn";
            this.labelIn.Size = new System.Drawing.Size(102, 18);
            this.labelIn.TabIndex = 0;
            this.labelIn.Text = "In";
            this.labelIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn1
            // 
            this.labelIn1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn1.Location = new System.Drawing.Point(2, 2);
            this.labelIn1.Name = "labelIn1";
            this.labelIn1.Size = new System.Drawing.Size(24, 18);
            this.labelIn1.TabIndex = 0;
            this.labelIn1.Text = "1";
            this.labelIn1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxIn1
            // 
            this.textBoxIn1.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn1.Name = "textBoxIn1";
            this.textBoxIn1.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn1.TabIndex = 101;
            this.textBoxIn1.Tag = "inName1";
            this.textBoxIn1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn2
            // 
            this.textBoxIn2.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn2.Name = "textBoxIn2";
            this.textBoxIn2.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn2.TabIndex = 102;
            this.textBoxIn2.Tag = "inName2";
            this.textBoxIn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelIn2
            // 
            this.labelIn2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn2.Location = new System.Drawing.Point(2, 22);
            this.labelIn2.Name = "labelIn2";
            this.labelIn2.Size = new System.Drawing.Size(24, 18);
            this.labelIn2.TabIndex = 0;
            this.labelIn2.Text = "2";
            this.labelIn2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInLabel1_4
            // 
            this.panelInLabel1_4.Controls.Add(this.labelIn1);
            this.panelInLabel1_4.Controls.Add(this.labelIn4);
            this.panelInLabel1_4.Controls.Add(this.labelIn2);
            this.panelInLabel1_4.Controls.Add(this.labelIn3);
            this.panelInLabel1_4.Location = new System.Drawing.Point(86, 46);
            this.panelInLabel1_4.Name = "panelInLabel1_4";
            this.panelInLabel1_4.Size = new System.Drawing.Size(28, 82);
            this.panelInLabel1_4.TabIndex = 0;
            // 
            // labelIn4
            // 
            this.labelIn4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn4.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn4.Location = new System.Drawing.Point(2, 62);
            this.labelIn4.Name = "labelIn4";
            this.labelIn4.Size = new System.Drawing.Size(24, 18);
            this.labelIn4.TabIndex = 0;
            this.labelIn4.Text = "4";
            this.labelIn4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn3
            // 
            this.labelIn3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn3.Location = new System.Drawing.Point(2, 42);
            this.labelIn3.Name = "labelIn3";
            this.labelIn3.Size = new System.Drawing.Size(24, 18);
            this.labelIn3.TabIndex = 52;
            this.labelIn3.Text = "3";
            this.labelIn3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut
            // 
            this.labelOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut.Location = new System.Drawing.Point(116, 8);
            this.labelOut.Name = "labelOut";
            this.labelOut.Size = new System.Drawing.Size(444, 18);
            this.labelOut.TabIndex = 0;
            this.labelOut.Text = "Out";
            this.labelOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxIn3
            // 
            this.textBoxIn3.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn3.Name = "textBoxIn3";
            this.textBoxIn3.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn3.TabIndex = 103;
            this.textBoxIn3.Tag = "inName3";
            this.textBoxIn3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn4
            // 
            this.textBoxIn4.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn4.Name = "textBoxIn4";
            this.textBoxIn4.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn4.TabIndex = 104;
            this.textBoxIn4.Tag = "inName4";
            this.textBoxIn4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label4.Location = new System.Drawing.Point(2, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 18);
            this.label4.TabIndex = 48;
            this.label4.Text = "1";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label5.Location = new System.Drawing.Point(28, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 18);
            this.label5.TabIndex = 49;
            this.label5.Text = "1";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.label7.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label7.Location = new System.Drawing.Point(54, 2);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 18);
            this.label7.TabIndex = 50;
            this.label7.Text = "1";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label6.Location = new System.Drawing.Point(80, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 18);
            this.label6.TabIndex = 51;
            this.label6.Text = "1";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInText1_4
            // 
            this.panelInText1_4.Controls.Add(this.textBoxIn4);
            this.panelInText1_4.Controls.Add(this.textBoxIn1);
            this.panelInText1_4.Controls.Add(this.textBoxIn2);
            this.panelInText1_4.Controls.Add(this.textBoxIn3);
            this.panelInText1_4.Location = new System.Drawing.Point(10, 46);
            this.panelInText1_4.Name = "panelInText1_4";
            this.panelInText1_4.Size = new System.Drawing.Size(76, 80);
            this.panelInText1_4.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radio0_1);
            this.groupBox1.Controls.Add(this.radio3_1);
            this.groupBox1.Controls.Add(this.radio2_1);
            this.groupBox1.Controls.Add(this.radio1_1);
            this.groupBox1.Controls.Add(this.radio4_1);
            this.groupBox1.Controls.Add(this.radio8_1);
            this.groupBox1.Controls.Add(this.radio7_1);
            this.groupBox1.Controls.Add(this.radio6_1);
            this.groupBox1.Controls.Add(this.radio5_1);
            this.groupBox1.Controls.Add(this.radio12_1);
            this.groupBox1.Controls.Add(this.radio11_1);
            this.groupBox1.Controls.Add(this.radio10_1);
            this.groupBox1.Controls.Add(this.radio9_1);
            this.groupBox1.Controls.Add(this.radio16_1);
            this.groupBox1.Controls.Add(this.radio15_1);
            this.groupBox1.Controls.Add(this.radio14_1);
            this.groupBox1.Controls.Add(this.radio13_1);
            this.groupBox1.Location = new System.Drawing.Point(117, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(20, 362);
            this.groupBox1.TabIndex = 1100;
            this.groupBox1.TabStop = false;
            // 
            // radio0_1
            // 
            this.radio0_1.Location = new System.Drawing.Point(4, 344);
            this.radio0_1.Name = "radio0_1";
            this.radio0_1.Size = new System.Drawing.Size(14, 14);
            this.radio0_1.TabIndex = 1117;
            // 
            // radio3_1
            // 
            this.radio3_1.Location = new System.Drawing.Point(4, 48);
            this.radio3_1.Name = "radio3_1";
            this.radio3_1.Size = new System.Drawing.Size(14, 14);
            this.radio3_1.TabIndex = 1103;
            // 
            // radio2_1
            // 
            this.radio2_1.Location = new System.Drawing.Point(4, 28);
            this.radio2_1.Name = "radio2_1";
            this.radio2_1.Size = new System.Drawing.Size(14, 14);
            this.radio2_1.TabIndex = 1102;
            // 
            // radio1_1
            // 
            this.radio1_1.Location = new System.Drawing.Point(4, 8);
            this.radio1_1.Name = "radio1_1";
            this.radio1_1.Size = new System.Drawing.Size(14, 14);
            this.radio1_1.TabIndex = 1101;
            this.radio1_1.Tag = "";
            // 
            // radio4_1
            // 
            this.radio4_1.Location = new System.Drawing.Point(4, 68);
            this.radio4_1.Name = "radio4_1";
            this.radio4_1.Size = new System.Drawing.Size(14, 14);
            this.radio4_1.TabIndex = 1104;
            // 
            // radio8_1
            // 
            this.radio8_1.Location = new System.Drawing.Point(4, 152);
            this.radio8_1.Name = "radio8_1";
            this.radio8_1.Size = new System.Drawing.Size(14, 14);
            this.radio8_1.TabIndex = 1108;
            // 
            // radio7_1
            // 
            this.radio7_1.Location = new System.Drawing.Point(4, 132);
            this.radio7_1.Name = "radio7_1";
            this.radio7_1.Size = new System.Drawing.Size(14, 14);
            this.radio7_1.TabIndex = 1107;
            // 
            // radio6_1
            // 
            this.radio6_1.Location = new System.Drawing.Point(4, 112);
            this.radio6_1.Name = "radio6_1";
            this.radio6_1.Size = new System.Drawing.Size(14, 14);
            this.radio6_1.TabIndex = 1106;
            // 
            // radio5_1
            // 
            this.radio5_1.Location = new System.Drawing.Point(4, 92);
            this.radio5_1.Name = "radio5_1";
            this.radio5_1.Size = new System.Drawing.Size(14, 14);
            this.radio5_1.TabIndex = 1105;
            // 
            // radio12_1
            // 
            this.radio12_1.Location = new System.Drawing.Point(4, 236);
            this.radio12_1.Name = "radio12_1";
            this.radio12_1.Size = new System.Drawing.Size(14, 14);
            this.radio12_1.TabIndex = 1112;
            // 
            // radio11_1
            // 
            this.radio11_1.Location = new System.Drawing.Point(4, 216);
            this.radio11_1.Name = "radio11_1";
            this.radio11_1.Size = new System.Drawing.Size(14, 14);
            this.radio11_1.TabIndex = 1111;
            // 
            // radio10_1
            // 
            this.radio10_1.Location = new System.Drawing.Point(4, 196);
            this.radio10_1.Name = "radio10_1";
            this.radio10_1.Size = new System.Drawing.Size(14, 14);
            this.radio10_1.TabIndex = 1110;
            // 
            // radio9_1
            // 
            this.radio9_1.Location = new System.Drawing.Point(4, 176);
            this.radio9_1.Name = "radio9_1";
            this.radio9_1.Size = new System.Drawing.Size(14, 14);
            this.radio9_1.TabIndex = 1109;
            // 
            // radio16_1
            // 
            this.radio16_1.Location = new System.Drawing.Point(4, 320);
            this.radio16_1.Name = "radio16_1";
            this.radio16_1.Size = new System.Drawing.Size(14, 14);
            this.radio16_1.TabIndex = 1116;
            // 
            // radio15_1
            // 
            this.radio15_1.Location = new System.Drawing.Point(4, 300);
            this.radio15_1.Name = "radio15_1";
            this.radio15_1.Size = new System.Drawing.Size(14, 14);
            this.radio15_1.TabIndex = 1115;
            // 
            // radio14_1
            // 
            this.radio14_1.Location = new System.Drawing.Point(4, 280);
            this.radio14_1.Name = "radio14_1";
            this.radio14_1.Size = new System.Drawing.Size(14, 14);
            this.radio14_1.TabIndex = 1114;
            // 
            // radio13_1
            // 
            this.radio13_1.Location = new System.Drawing.Point(4, 260);
            this.radio13_1.Name = "radio13_1";
            this.radio13_1.Size = new System.Drawing.Size(14, 14);
            this.radio13_1.TabIndex = 1113;
            // 
            // panelOutLabel1_4
            // 
            this.panelOutLabel1_4.Controls.Add(this.labelOut1);
            this.panelOutLabel1_4.Controls.Add(this.labelOut4);
            this.panelOutLabel1_4.Controls.Add(this.labelOut2);
            this.panelOutLabel1_4.Controls.Add(this.labelOut3);
            this.panelOutLabel1_4.Location = new System.Drawing.Point(114, 26);
            this.panelOutLabel1_4.Name = "panelOutLabel1_4";
            this.panelOutLabel1_4.Size = new System.Drawing.Size(106, 22);
            this.panelOutLabel1_4.TabIndex = 0;
            // 
            // labelOut1
            // 
            this.labelOut1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut1.Location = new System.Drawing.Point(2, 2);
            this.labelOut1.Name = "labelOut1";
            this.labelOut1.Size = new System.Drawing.Size(24, 18);
            this.labelOut1.TabIndex = 55;
            this.labelOut1.Text = "1";
            this.labelOut1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut4
            // 
            this.labelOut4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut4.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut4.Location = new System.Drawing.Point(80, 2);
            this.labelOut4.Name = "labelOut4";
            this.labelOut4.Size = new System.Drawing.Size(24, 18);
            this.labelOut4.TabIndex = 58;
            this.labelOut4.Text = "4";
            this.labelOut4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut2
            // 
            this.labelOut2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut2.Location = new System.Drawing.Point(28, 2);
            this.labelOut2.Name = "labelOut2";
            this.labelOut2.Size = new System.Drawing.Size(24, 18);
            this.labelOut2.TabIndex = 56;
            this.labelOut2.Text = "2";
            this.labelOut2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut3
            // 
            this.labelOut3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut3.Location = new System.Drawing.Point(54, 2);
            this.labelOut3.Name = "labelOut3";
            this.labelOut3.Size = new System.Drawing.Size(24, 18);
            this.labelOut3.TabIndex = 57;
            this.labelOut3.Text = "3";
            this.labelOut3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInText5_8
            // 
            this.panelInText5_8.Controls.Add(this.textBoxIn8);
            this.panelInText5_8.Controls.Add(this.textBoxIn5);
            this.panelInText5_8.Controls.Add(this.textBoxIn6);
            this.panelInText5_8.Controls.Add(this.textBoxIn7);
            this.panelInText5_8.Location = new System.Drawing.Point(10, 130);
            this.panelInText5_8.Name = "panelInText5_8";
            this.panelInText5_8.Size = new System.Drawing.Size(76, 80);
            this.panelInText5_8.TabIndex = 2;
            // 
            // textBoxIn8
            // 
            this.textBoxIn8.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn8.Name = "textBoxIn8";
            this.textBoxIn8.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn8.TabIndex = 108;
            this.textBoxIn8.Tag = "inName8";
            this.textBoxIn8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn5
            // 
            this.textBoxIn5.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn5.Name = "textBoxIn5";
            this.textBoxIn5.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn5.TabIndex = 105;
            this.textBoxIn5.Tag = "inName5";
            this.textBoxIn5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn6
            // 
            this.textBoxIn6.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn6.Name = "textBoxIn6";
            this.textBoxIn6.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn6.TabIndex = 106;
            this.textBoxIn6.Tag = "inName6";
            this.textBoxIn6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn7
            // 
            this.textBoxIn7.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn7.Name = "textBoxIn7";
            this.textBoxIn7.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn7.TabIndex = 107;
            this.textBoxIn7.Tag = "inName7";
            this.textBoxIn7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelInLabel5_8
            // 
            this.panelInLabel5_8.Controls.Add(this.labelIn5);
            this.panelInLabel5_8.Controls.Add(this.labelIn8);
            this.panelInLabel5_8.Controls.Add(this.labelIn6);
            this.panelInLabel5_8.Controls.Add(this.labelIn7);
            this.panelInLabel5_8.Location = new System.Drawing.Point(86, 130);
            this.panelInLabel5_8.Name = "panelInLabel5_8";
            this.panelInLabel5_8.Size = new System.Drawing.Size(28, 82);
            this.panelInLabel5_8.TabIndex = 0;
            // 
            // labelIn5
            // 
            this.labelIn5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn5.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn5.Location = new System.Drawing.Point(2, 2);
            this.labelIn5.Name = "labelIn5";
            this.labelIn5.Size = new System.Drawing.Size(24, 18);
            this.labelIn5.TabIndex = 0;
            this.labelIn5.Text = "5";
            this.labelIn5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn8
            // 
            this.labelIn8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn8.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn8.Location = new System.Drawing.Point(2, 62);
            this.labelIn8.Name = "labelIn8";
            this.labelIn8.Size = new System.Drawing.Size(24, 18);
            this.labelIn8.TabIndex = 0;
            this.labelIn8.Text = "8";
            this.labelIn8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn6
            // 
            this.labelIn6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn6.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn6.Location = new System.Drawing.Point(2, 22);
            this.labelIn6.Name = "labelIn6";
            this.labelIn6.Size = new System.Drawing.Size(24, 18);
            this.labelIn6.TabIndex = 0;
            this.labelIn6.Text = "6";
            this.labelIn6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn7
            // 
            this.labelIn7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn7.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn7.Location = new System.Drawing.Point(2, 42);
            this.labelIn7.Name = "labelIn7";
            this.labelIn7.Size = new System.Drawing.Size(24, 18);
            this.labelIn7.TabIndex = 0;
            this.labelIn7.Text = "7";
            this.labelIn7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupLine1
            // 
            this.groupLine1.Location = new System.Drawing.Point(118, 128);
            this.groupLine1.Name = "groupLine1";
            this.groupLine1.Size = new System.Drawing.Size(438, 3);
            this.groupLine1.TabIndex = 57;
            this.groupLine1.TabStop = false;
            // 
            // panelInText9_12
            // 
            this.panelInText9_12.Controls.Add(this.textBoxIn12);
            this.panelInText9_12.Controls.Add(this.textBoxIn9);
            this.panelInText9_12.Controls.Add(this.textBoxIn10);
            this.panelInText9_12.Controls.Add(this.textBoxIn11);
            this.panelInText9_12.Location = new System.Drawing.Point(10, 214);
            this.panelInText9_12.Name = "panelInText9_12";
            this.panelInText9_12.Size = new System.Drawing.Size(76, 80);
            this.panelInText9_12.TabIndex = 3;
            // 
            // textBoxIn12
            // 
            this.textBoxIn12.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn12.Name = "textBoxIn12";
            this.textBoxIn12.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn12.TabIndex = 112;
            this.textBoxIn12.Tag = "inName12";
            this.textBoxIn12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn9
            // 
            this.textBoxIn9.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn9.Name = "textBoxIn9";
            this.textBoxIn9.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn9.TabIndex = 109;
            this.textBoxIn9.Tag = "inName9";
            this.textBoxIn9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn10
            // 
            this.textBoxIn10.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn10.Name = "textBoxIn10";
            this.textBoxIn10.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn10.TabIndex = 110;
            this.textBoxIn10.Tag = "inName10";
            this.textBoxIn10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn11
            // 
            this.textBoxIn11.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn11.Name = "textBoxIn11";
            this.textBoxIn11.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn11.TabIndex = 111;
            this.textBoxIn11.Tag = "inName11";
            this.textBoxIn11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelInLabel9_12
            // 
            this.panelInLabel9_12.Controls.Add(this.labelIn9);
            this.panelInLabel9_12.Controls.Add(this.labelIn12);
            this.panelInLabel9_12.Controls.Add(this.labelIn10);
            this.panelInLabel9_12.Controls.Add(this.labelIn11);
            this.panelInLabel9_12.Location = new System.Drawing.Point(86, 214);
            this.panelInLabel9_12.Name = "panelInLabel9_12";
            this.panelInLabel9_12.Size = new System.Drawing.Size(28, 82);
            this.panelInLabel9_12.TabIndex = 0;
            // 
            // labelIn9
            // 
            this.labelIn9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn9.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn9.Location = new System.Drawing.Point(2, 2);
            this.labelIn9.Name = "labelIn9";
            this.labelIn9.Size = new System.Drawing.Size(24, 18);
            this.labelIn9.TabIndex = 0;
            this.labelIn9.Text = "9";
            this.labelIn9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn12
            // 
            this.labelIn12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn12.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn12.Location = new System.Drawing.Point(2, 62);
            this.labelIn12.Name = "labelIn12";
            this.labelIn12.Size = new System.Drawing.Size(24, 18);
            this.labelIn12.TabIndex = 0;
            this.labelIn12.Text = "12";
            this.labelIn12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn10
            // 
            this.labelIn10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn10.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn10.Location = new System.Drawing.Point(2, 22);
            this.labelIn10.Name = "labelIn10";
            this.labelIn10.Size = new System.Drawing.Size(24, 18);
            this.labelIn10.TabIndex = 0;
            this.labelIn10.Text = "10";
            this.labelIn10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn11
            // 
            this.labelIn11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn11.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn11.Location = new System.Drawing.Point(2, 42);
            this.labelIn11.Name = "labelIn11";
            this.labelIn11.Size = new System.Drawing.Size(24, 18);
            this.labelIn11.TabIndex = 0;
            this.labelIn11.Text = "11";
            this.labelIn11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelInText13_16
            // 
            this.panelInText13_16.Controls.Add(this.textBoxIn16);
            this.panelInText13_16.Controls.Add(this.textBoxIn13);
            this.panelInText13_16.Controls.Add(this.textBoxIn14);
            this.panelInText13_16.Controls.Add(this.textBoxIn15);
            this.panelInText13_16.Location = new System.Drawing.Point(10, 298);
            this.panelInText13_16.Name = "panelInText13_16";
            this.panelInText13_16.Size = new System.Drawing.Size(76, 80);
            this.panelInText13_16.TabIndex = 4;
            // 
            // textBoxIn16
            // 
            this.textBoxIn16.Location = new System.Drawing.Point(0, 60);
            this.textBoxIn16.Name = "textBoxIn16";
            this.textBoxIn16.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn16.TabIndex = 116;
            this.textBoxIn16.Tag = "inName16";
            this.textBoxIn16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn13
            // 
            this.textBoxIn13.Location = new System.Drawing.Point(0, 0);
            this.textBoxIn13.Name = "textBoxIn13";
            this.textBoxIn13.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn13.TabIndex = 113;
            this.textBoxIn13.Tag = "inName13";
            this.textBoxIn13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn14
            // 
            this.textBoxIn14.Location = new System.Drawing.Point(0, 20);
            this.textBoxIn14.Name = "textBoxIn14";
            this.textBoxIn14.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn14.TabIndex = 114;
            this.textBoxIn14.Tag = "inName14";
            this.textBoxIn14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxIn15
            // 
            this.textBoxIn15.Location = new System.Drawing.Point(0, 40);
            this.textBoxIn15.Name = "textBoxIn15";
            this.textBoxIn15.Size = new System.Drawing.Size(76, 20);
            this.textBoxIn15.TabIndex = 115;
            this.textBoxIn15.Tag = "inName15";
            this.textBoxIn15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelInLabel13_16
            // 
            this.panelInLabel13_16.Controls.Add(this.labelIn13);
            this.panelInLabel13_16.Controls.Add(this.labelIn16);
            this.panelInLabel13_16.Controls.Add(this.labelIn14);
            this.panelInLabel13_16.Controls.Add(this.labelIn15);
            this.panelInLabel13_16.Location = new System.Drawing.Point(86, 298);
            this.panelInLabel13_16.Name = "panelInLabel13_16";
            this.panelInLabel13_16.Size = new System.Drawing.Size(28, 82);
            this.panelInLabel13_16.TabIndex = 0;
            // 
            // labelIn13
            // 
            this.labelIn13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn13.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn13.Location = new System.Drawing.Point(2, 2);
            this.labelIn13.Name = "labelIn13";
            this.labelIn13.Size = new System.Drawing.Size(24, 18);
            this.labelIn13.TabIndex = 0;
            this.labelIn13.Text = "13";
            this.labelIn13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn16
            // 
            this.labelIn16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn16.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn16.Location = new System.Drawing.Point(2, 62);
            this.labelIn16.Name = "labelIn16";
            this.labelIn16.Size = new System.Drawing.Size(24, 18);
            this.labelIn16.TabIndex = 0;
            this.labelIn16.Text = "16";
            this.labelIn16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn14
            // 
            this.labelIn14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn14.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn14.Location = new System.Drawing.Point(2, 22);
            this.labelIn14.Name = "labelIn14";
            this.labelIn14.Size = new System.Drawing.Size(24, 18);
            this.labelIn14.TabIndex = 0;
            this.labelIn14.Text = "14";
            this.labelIn14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIn15
            // 
            this.labelIn15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(226)))), ((int)(((byte)(165)))));
            this.labelIn15.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelIn15.Location = new System.Drawing.Point(2, 42);
            this.labelIn15.Name = "labelIn15";
            this.labelIn15.Size = new System.Drawing.Size(24, 18);
            this.labelIn15.TabIndex = 0;
            this.labelIn15.Text = "15";
            this.labelIn15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupLine2
            // 
            this.groupLine2.Location = new System.Drawing.Point(118, 210);
            this.groupLine2.Name = "groupLine2";
            this.groupLine2.Size = new System.Drawing.Size(438, 3);
            this.groupLine2.TabIndex = 62;
            this.groupLine2.TabStop = false;
            // 
            // groupLine3
            // 
            this.groupLine3.Location = new System.Drawing.Point(118, 294);
            this.groupLine3.Name = "groupLine3";
            this.groupLine3.Size = new System.Drawing.Size(438, 3);
            this.groupLine3.TabIndex = 63;
            this.groupLine3.TabStop = false;
            // 
            // groupLine4
            // 
            this.groupLine4.Location = new System.Drawing.Point(118, 378);
            this.groupLine4.Name = "groupLine4";
            this.groupLine4.Size = new System.Drawing.Size(438, 3);
            this.groupLine4.TabIndex = 64;
            this.groupLine4.TabStop = false;
            // 
            // labelOFF
            // 
            this.labelOFF.BackColor = System.Drawing.Color.WhiteSmoke;
            this.labelOFF.Location = new System.Drawing.Point(12, 386);
            this.labelOFF.Name = "labelOFF";
            this.labelOFF.Size = new System.Drawing.Size(74, 18);
            this.labelOFF.TabIndex = 0;
            this.labelOFF.Text = "OFF";
            this.labelOFF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelOutLabel5_8
            // 
            this.panelOutLabel5_8.Controls.Add(this.labelOut5);
            this.panelOutLabel5_8.Controls.Add(this.labelOut8);
            this.panelOutLabel5_8.Controls.Add(this.labelOut6);
            this.panelOutLabel5_8.Controls.Add(this.labelOut7);
            this.panelOutLabel5_8.Location = new System.Drawing.Point(228, 26);
            this.panelOutLabel5_8.Name = "panelOutLabel5_8";
            this.panelOutLabel5_8.Size = new System.Drawing.Size(106, 22);
            this.panelOutLabel5_8.TabIndex = 0;
            // 
            // labelOut5
            // 
            this.labelOut5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut5.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut5.Location = new System.Drawing.Point(2, 2);
            this.labelOut5.Name = "labelOut5";
            this.labelOut5.Size = new System.Drawing.Size(24, 18);
            this.labelOut5.TabIndex = 55;
            this.labelOut5.Text = "5";
            this.labelOut5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut8
            // 
            this.labelOut8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut8.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut8.Location = new System.Drawing.Point(80, 2);
            this.labelOut8.Name = "labelOut8";
            this.labelOut8.Size = new System.Drawing.Size(24, 18);
            this.labelOut8.TabIndex = 58;
            this.labelOut8.Text = "8";
            this.labelOut8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut6
            // 
            this.labelOut6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut6.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut6.Location = new System.Drawing.Point(28, 2);
            this.labelOut6.Name = "labelOut6";
            this.labelOut6.Size = new System.Drawing.Size(24, 18);
            this.labelOut6.TabIndex = 56;
            this.labelOut6.Text = "6";
            this.labelOut6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut7
            // 
            this.labelOut7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut7.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut7.Location = new System.Drawing.Point(54, 2);
            this.labelOut7.Name = "labelOut7";
            this.labelOut7.Size = new System.Drawing.Size(24, 18);
            this.labelOut7.TabIndex = 57;
            this.labelOut7.Text = "7";
            this.labelOut7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelOutLabel13_16
            // 
            this.panelOutLabel13_16.Controls.Add(this.labelOut13);
            this.panelOutLabel13_16.Controls.Add(this.labelOut16);
            this.panelOutLabel13_16.Controls.Add(this.labelOut14);
            this.panelOutLabel13_16.Controls.Add(this.labelOut15);
            this.panelOutLabel13_16.Location = new System.Drawing.Point(456, 26);
            this.panelOutLabel13_16.Name = "panelOutLabel13_16";
            this.panelOutLabel13_16.Size = new System.Drawing.Size(106, 22);
            this.panelOutLabel13_16.TabIndex = 0;
            // 
            // labelOut13
            // 
            this.labelOut13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut13.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut13.Location = new System.Drawing.Point(2, 2);
            this.labelOut13.Name = "labelOut13";
            this.labelOut13.Size = new System.Drawing.Size(24, 18);
            this.labelOut13.TabIndex = 55;
            this.labelOut13.Text = "13";
            this.labelOut13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut16
            // 
            this.labelOut16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut16.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut16.Location = new System.Drawing.Point(80, 2);
            this.labelOut16.Name = "labelOut16";
            this.labelOut16.Size = new System.Drawing.Size(24, 18);
            this.labelOut16.TabIndex = 58;
            this.labelOut16.Text = "16";
            this.labelOut16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut14
            // 
            this.labelOut14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut14.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut14.Location = new System.Drawing.Point(28, 2);
            this.labelOut14.Name = "labelOut14";
            this.labelOut14.Size = new System.Drawing.Size(24, 18);
            this.labelOut14.TabIndex = 56;
            this.labelOut14.Text = "14";
            this.labelOut14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut15
            // 
            this.labelOut15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut15.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut15.Location = new System.Drawing.Point(54, 2);
            this.labelOut15.Name = "labelOut15";
            this.labelOut15.Size = new System.Drawing.Size(24, 18);
            this.labelOut15.TabIndex = 57;
            this.labelOut15.Text = "15";
            this.labelOut15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelOutLabel9_12
            // 
            this.panelOutLabel9_12.Controls.Add(this.labelOut9);
            this.panelOutLabel9_12.Controls.Add(this.labelOut12);
            this.panelOutLabel9_12.Controls.Add(this.labelOut10);
            this.panelOutLabel9_12.Controls.Add(this.labelOut11);
            this.panelOutLabel9_12.Location = new System.Drawing.Point(342, 26);
            this.panelOutLabel9_12.Name = "panelOutLabel9_12";
            this.panelOutLabel9_12.Size = new System.Drawing.Size(106, 22);
            this.panelOutLabel9_12.TabIndex = 0;
            // 
            // labelOut9
            // 
            this.labelOut9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut9.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut9.Location = new System.Drawing.Point(2, 2);
            this.labelOut9.Name = "labelOut9";
            this.labelOut9.Size = new System.Drawing.Size(24, 18);
            this.labelOut9.TabIndex = 55;
            this.labelOut9.Text = "9";
            this.labelOut9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut12
            // 
            this.labelOut12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut12.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut12.Location = new System.Drawing.Point(80, 2);
            this.labelOut12.Name = "labelOut12";
            this.labelOut12.Size = new System.Drawing.Size(24, 18);
            this.labelOut12.TabIndex = 58;
            this.labelOut12.Text = "12";
            this.labelOut12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut10
            // 
            this.labelOut10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut10.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut10.Location = new System.Drawing.Point(28, 2);
            this.labelOut10.Name = "labelOut10";
            this.labelOut10.Size = new System.Drawing.Size(24, 18);
            this.labelOut10.TabIndex = 56;
            this.labelOut10.Text = "10";
            this.labelOut10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOut11
            // 
            this.labelOut11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(198)))), ((int)(((byte)(137)))));
            this.labelOut11.Font = new System.Drawing.Font("Arial", 8.25F);
            this.labelOut11.Location = new System.Drawing.Point(54, 2);
            this.labelOut11.Name = "labelOut11";
            this.labelOut11.Size = new System.Drawing.Size(24, 18);
            this.labelOut11.TabIndex = 57;
            this.labelOut11.Text = "11";
            this.labelOut11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radio0_2);
            this.groupBox2.Controls.Add(this.radio3_2);
            this.groupBox2.Controls.Add(this.radio2_2);
            this.groupBox2.Controls.Add(this.radio1_2);
            this.groupBox2.Controls.Add(this.radio4_2);
            this.groupBox2.Controls.Add(this.radio8_2);
            this.groupBox2.Controls.Add(this.radio7_2);
            this.groupBox2.Controls.Add(this.radio6_2);
            this.groupBox2.Controls.Add(this.radio5_2);
            this.groupBox2.Controls.Add(this.radio12_2);
            this.groupBox2.Controls.Add(this.radio11_2);
            this.groupBox2.Controls.Add(this.radio10_2);
            this.groupBox2.Controls.Add(this.radio9_2);
            this.groupBox2.Controls.Add(this.radio16_2);
            this.groupBox2.Controls.Add(this.radio15_2);
            this.groupBox2.Controls.Add(this.radio14_2);
            this.groupBox2.Controls.Add(this.radio13_2);
            this.groupBox2.Location = new System.Drawing.Point(143, 42);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(20, 362);
            this.groupBox2.TabIndex = 1200;
            this.groupBox2.TabStop = false;
            // 
            // radio0_2
            // 
            this.radio0_2.Location = new System.Drawing.Point(4, 344);
            this.radio0_2.Name = "radio0_2";
            this.radio0_2.Size = new System.Drawing.Size(14, 14);
            this.radio0_2.TabIndex = 1217;
            // 
            // radio3_2
            // 
            this.radio3_2.Location = new System.Drawing.Point(4, 48);
            this.radio3_2.Name = "radio3_2";
            this.radio3_2.Size = new System.Drawing.Size(14, 14);
            this.radio3_2.TabIndex = 1203;
            // 
            // radio2_2
            // 
            this.radio2_2.Location = new System.Drawing.Point(4, 28);
            this.radio2_2.Name = "radio2_2";
            this.radio2_2.Size = new System.Drawing.Size(14, 14);
            this.radio2_2.TabIndex = 1202;
            // 
            // radio1_2
            // 
            this.radio1_2.Location = new System.Drawing.Point(4, 8);
            this.radio1_2.Name = "radio1_2";
            this.radio1_2.Size = new System.Drawing.Size(14, 14);
            this.radio1_2.TabIndex = 1201;
            // 
            // radio4_2
            // 
            this.radio4_2.Location = new System.Drawing.Point(4, 68);
            this.radio4_2.Name = "radio4_2";
            this.radio4_2.Size = new System.Drawing.Size(14, 14);
            this.radio4_2.TabIndex = 1204;
            // 
            // radio8_2
            // 
            this.radio8_2.Location = new System.Drawing.Point(4, 152);
            this.radio8_2.Name = "radio8_2";
            this.radio8_2.Size = new System.Drawing.Size(14, 14);
            this.radio8_2.TabIndex = 1208;
            // 
            // radio7_2
            // 
            this.radio7_2.Location = new System.Drawing.Point(4, 132);
            this.radio7_2.Name = "radio7_2";
            this.radio7_2.Size = new System.Drawing.Size(14, 14);
            this.radio7_2.TabIndex = 1207;
            // 
            // radio6_2
            // 
            this.radio6_2.Location = new System.Drawing.Point(4, 112);
            this.radio6_2.Name = "radio6_2";
            this.radio6_2.Size = new System.Drawing.Size(14, 14);
            this.radio6_2.TabIndex = 1206;
            // 
            // radio5_2
            // 
            this.radio5_2.Location = new System.Drawing.Point(4, 92);
            this.radio5_2.Name = "radio5_2";
            this.radio5_2.Size = new System.Drawing.Size(14, 14);
            this.radio5_2.TabIndex = 1205;
            // 
            // radio12_2
            // 
            this.radio12_2.Location = new System.Drawing.Point(4, 236);
            this.radio12_2.Name = "radio12_2";
            this.radio12_2.Size = new System.Drawing.Size(14, 14);
            this.radio12_2.TabIndex = 1212;
            // 
            // radio11_2
            // 
            this.radio11_2.Location = new System.Drawing.Point(4, 216);
            this.radio11_2.Name = "radio11_2";
            this.radio11_2.Size = new System.Drawing.Size(14, 14);
            this.radio11_2.TabIndex = 1211;
            // 
            // radio10_2
            // 
            this.radio10_2.Location = new System.Drawing.Point(4, 196);
            this.radio10_2.Name = "radio10_2";
            this.radio10_2.Size = new System.Drawing.Size(14, 14);
            this.radio10_2.TabIndex = 1210;
            // 
            // radio9_2
            // 
            this.radio9_2.Location = new System.Drawing.Point(4, 176);
            this.radio9_2.Name = "radio9_2";
            this.radio9_2.Size = new System.Drawing.Size(14, 14);
            this.radio9_2.TabIndex = 1209;
            // 
            // radio16_2
            // 
            this.radio16_2.Location = new System.Drawing.Point(4, 320);
            this.radio16_2.Name = "radio16_2";
            this.radio16_2.Size = new System.Drawing.Size(14, 14);
            this.radio16_2.TabIndex = 1216;
            // 
            // radio15_2
            // 
            this.radio15_2.Location = new System.Drawing.Point(4, 300);
            this.radio15_2.Name = "radio15_2";
            this.radio15_2.Size = new System.Drawing.Size(14, 14);
            this.radio15_2.TabIndex = 1215;
            // 
            // radio14_2
            // 
            this.radio14_2.Location = new System.Drawing.Point(4, 280);
            this.radio14_2.Name = "radio14_2";
            this.radio14_2.Size = new System.Drawing.Size(14, 14);
            this.radio14_2.TabIndex = 1214;
            // 
            // radio13_2
            // 
            this.radio13_2.Location = new System.Drawing.Point(4, 260);
            this.radio13_2.Name = "radio13_2";
            this.radio13_2.Size = new System.Drawing.Size(14, 14);
            this.radio13_2.TabIndex = 1213;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radio0_3);
            this.groupBox3.Controls.Add(this.radio3_3);
            this.groupBox3.Controls.Add(this.radio2_3);
            this.groupBox3.Controls.Add(this.radio1_3);
            this.groupBox3.Controls.Add(this.radio4_3);
            this.groupBox3.Controls.Add(this.radio8_3);
            this.groupBox3.Controls.Add(this.radio7_3);
            this.groupBox3.Controls.Add(this.radio6_3);
            this.groupBox3.Controls.Add(this.radio5_3);
            this.groupBox3.Controls.Add(this.radio12_3);
            this.groupBox3.Controls.Add(this.radio11_3);
            this.groupBox3.Controls.Add(this.radio10_3);
            this.groupBox3.Controls.Add(this.radio9_3);
            this.groupBox3.Controls.Add(this.radio16_3);
            this.groupBox3.Controls.Add(this.radio15_3);
            this.groupBox3.Controls.Add(this.radio14_3);
            this.groupBox3.Controls.Add(this.radio13_3);
            this.groupBox3.Location = new System.Drawing.Point(169, 42);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(20, 362);
            this.groupBox3.TabIndex = 1300;
            this.groupBox3.TabStop = false;
            // 
            // radio0_3
            // 
            this.radio0_3.Location = new System.Drawing.Point(4, 344);
            this.radio0_3.Name = "radio0_3";
            this.radio0_3.Size = new System.Drawing.Size(14, 14);
            this.radio0_3.TabIndex = 1317;
            // 
            // radio3_3
            // 
            this.radio3_3.Location = new System.Drawing.Point(4, 48);
            this.radio3_3.Name = "radio3_3";
            this.radio3_3.Size = new System.Drawing.Size(14, 14);
            this.radio3_3.TabIndex = 1303;
            // 
            // radio2_3
            // 
            this.radio2_3.Location = new System.Drawing.Point(4, 28);
            this.radio2_3.Name = "radio2_3";
            this.radio2_3.Size = new System.Drawing.Size(14, 14);
            this.radio2_3.TabIndex = 1302;
            // 
            // radio1_3
            // 
            this.radio1_3.Location = new System.Drawing.Point(4, 8);
            this.radio1_3.Name = "radio1_3";
            this.radio1_3.Size = new System.Drawing.Size(14, 14);
            this.radio1_3.TabIndex = 1301;
            // 
            // radio4_3
            // 
            this.radio4_3.Location = new System.Drawing.Point(4, 68);
            this.radio4_3.Name = "radio4_3";
            this.radio4_3.Size = new System.Drawing.Size(14, 14);
            this.radio4_3.TabIndex = 1304;
            // 
            // radio8_3
            // 
            this.radio8_3.Location = new System.Drawing.Point(4, 152);
            this.radio8_3.Name = "radio8_3";
            this.radio8_3.Size = new System.Drawing.Size(14, 14);
            this.radio8_3.TabIndex = 1308;
            // 
            // radio7_3
            // 
            this.radio7_3.Location = new System.Drawing.Point(4, 132);
            this.radio7_3.Name = "radio7_3";
            this.radio7_3.Size = new System.Drawing.Size(14, 14);
            this.radio7_3.TabIndex = 1307;
            // 
            // radio6_3
            // 
            this.radio6_3.Location = new System.Drawing.Point(4, 112);
            this.radio6_3.Name = "radio6_3";
            this.radio6_3.Size = new System.Drawing.Size(14, 14);
            this.radio6_3.TabIndex = 1306;
            // 
            // radio5_3
            // 
            this.radio5_3.Location = new System.Drawing.Point(4, 92);
            this.radio5_3.Name = "radio5_3";
            this.radio5_3.Size = new System.Drawing.Size(14, 14);
            this.radio5_3.TabIndex = 1305;
            // 
            // radio12_3
            // 
            this.radio12_3.Location = new System.Drawing.Point(4, 236);
            this.radio12_3.Name = "radio12_3";
            this.radio12_3.Size = new System.Drawing.Size(14, 14);
            this.radio12_3.TabIndex = 1312;
            // 
            // radio11_3
            // 
            this.radio11_3.Location = new System.Drawing.Point(4, 216);
            this.radio11_3.Name = "radio11_3";
            this.radio11_3.Size = new System.Drawing.Size(14, 14);
            this.radio11_3.TabIndex = 1311;
            // 
            // radio10_3
            // 
            this.radio10_3.Location = new System.Drawing.Point(4, 196);
            this.radio10_3.Name = "radio10_3";
            this.radio10_3.Size = new System.Drawing.Size(14, 14);
            this.radio10_3.TabIndex = 1310;
            // 
            // radio9_3
            // 
            this.radio9_3.Location = new System.Drawing.Point(4, 176);
            this.radio9_3.Name = "radio9_3";
            this.radio9_3.Size = new System.Drawing.Size(14, 14);
            this.radio9_3.TabIndex = 1309;
            // 
            // radio16_3
            // 
            this.radio16_3.Location = new System.Drawing.Point(4, 320);
            this.radio16_3.Name = "radio16_3";
            this.radio16_3.Size = new System.Drawing.Size(14, 14);
            this.radio16_3.TabIndex = 1316;
            // 
            // radio15_3
            // 
            this.radio15_3.Location = new System.Drawing.Point(4, 300);
            this.radio15_3.Name = "radio15_3";
            this.radio15_3.Size = new System.Drawing.Size(14, 14);
            this.radio15_3.TabIndex = 1315;
            // 
            // radio14_3
            // 
            this.radio14_3.Location = new System.Drawing.Point(4, 280);
            this.radio14_3.Name = "radio14_3";
            this.radio14_3.Size = new System.Drawing.Size(14, 14);
            this.radio14_3.TabIndex = 1314;
            // 
            // radio13_3
            // 
            this.radio13_3.Location = new System.Drawing.Point(4, 260);
            this.radio13_3.Name = "radio13_3";
            this.radio13_3.Size = new System.Drawing.Size(14, 14);
            this.radio13_3.TabIndex = 1313;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radio0_4);
            this.groupBox4.Controls.Add(this.radio3_4);
            this.groupBox4.Controls.Add(this.radio2_4);
            this.groupBox4.Controls.Add(this.radio1_4);
            this.groupBox4.Controls.Add(this.radio4_4);
            this.groupBox4.Controls.Add(this.radio8_4);
            this.groupBox4.Controls.Add(this.radio7_4);
            this.groupBox4.Controls.Add(this.radio6_4);
            this.groupBox4.Controls.Add(this.radio5_4);
            this.groupBox4.Controls.Add(this.radio12_4);
            this.groupBox4.Controls.Add(this.radio11_4);
            this.groupBox4.Controls.Add(this.radio10_4);
            this.groupBox4.Controls.Add(this.radio9_4);
            this.groupBox4.Controls.Add(this.radio16_4);
            this.groupBox4.Controls.Add(this.radio15_4);
            this.groupBox4.Controls.Add(this.radio14_4);
            this.groupBox4.Controls.Add(this.radio13_4);
            this.groupBox4.Location = new System.Drawing.Point(195, 42);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(20, 362);
            this.groupBox4.TabIndex = 1400;
            this.groupBox4.TabStop = false;
            // 
            // radio0_4
            // 
            this.radio0_4.Location = new System.Drawing.Point(4, 344);
            this.radio0_4.Name = "radio0_4";
            this.radio0_4.Size = new System.Drawing.Size(14, 14);
            this.radio0_4.TabIndex = 1417;
            // 
            // radio3_4
            // 
            this.radio3_4.Location = new System.Drawing.Point(4, 48);
            this.radio3_4.Name = "radio3_4";
            this.radio3_4.Size = new System.Drawing.Size(14, 14);
            this.radio3_4.TabIndex = 1403;
            // 
            // radio2_4
            // 
            this.radio2_4.Location = new System.Drawing.Point(4, 28);
            this.radio2_4.Name = "radio2_4";
            this.radio2_4.Size = new System.Drawing.Size(14, 14);
            this.radio2_4.TabIndex = 1402;
            // 
            // radio1_4
            // 
            this.radio1_4.Location = new System.Drawing.Point(4, 8);
            this.radio1_4.Name = "radio1_4";
            this.radio1_4.Size = new System.Drawing.Size(14, 14);
            this.radio1_4.TabIndex = 1401;
            // 
            // radio4_4
            // 
            this.radio4_4.Location = new System.Drawing.Point(4, 68);
            this.radio4_4.Name = "radio4_4";
            this.radio4_4.Size = new System.Drawing.Size(14, 14);
            this.radio4_4.TabIndex = 1404;
            // 
            // radio8_4
            // 
            this.radio8_4.Location = new System.Drawing.Point(4, 152);
            this.radio8_4.Name = "radio8_4";
            this.radio8_4.Size = new System.Drawing.Size(14, 14);
            this.radio8_4.TabIndex = 1408;
            // 
            // radio7_4
            // 
            this.radio7_4.Location = new System.Drawing.Point(4, 132);
            this.radio7_4.Name = "radio7_4";
            this.radio7_4.Size = new System.Drawing.Size(14, 14);
            this.radio7_4.TabIndex = 1407;
            // 
            // radio6_4
            // 
            this.radio6_4.Location = new System.Drawing.Point(4, 112);
            this.radio6_4.Name = "radio6_4";
            this.radio6_4.Size = new System.Drawing.Size(14, 14);
            this.radio6_4.TabIndex = 1406;
            // 
            // radio5_4
            // 
            this.radio5_4.Location = new System.Drawing.Point(4, 92);
            this.radio5_4.Name = "radio5_4";
            this.radio5_4.Size = new System.Drawing.Size(14, 14);
            this.radio5_4.TabIndex = 1405;
            // 
            // radio12_4
            // 
            this.radio12_4.Location = new System.Drawing.Point(4, 236);
            this.radio12_4.Name = "radio12_4";
            this.radio12_4.Size = new System.Drawing.Size(14, 14);
            this.radio12_4.TabIndex = 1412;
            // 
            // radio11_4
            // 
            this.radio11_4.Location = new System.Drawing.Point(4, 216);
            this.radio11_4.Name = "radio11_4";
            this.radio11_4.Size = new System.Drawing.Size(14, 14);
            this.radio11_4.TabIndex = 1411;
            // 
            // radio10_4
            // 
            this.radio10_4.Location = new System.Drawing.Point(4, 196);
            this.radio10_4.Name = "radio10_4";
            this.radio10_4.Size = new System.Drawing.Size(14, 14);
            this.radio10_4.TabIndex = 1410;
            // 
            // radio9_4
            // 
            this.radio9_4.Location = new System.Drawing.Point(4, 176);
            this.radio9_4.Name = "radio9_4";
            this.radio9_4.Size = new System.Drawing.Size(14, 14);
            this.radio9_4.TabIndex = 1409;
            // 
            // radio16_4
            // 
            this.radio16_4.Location = new System.Drawing.Point(4, 320);
            this.radio16_4.Name = "radio16_4";
            this.radio16_4.Size = new System.Drawing.Size(14, 14);
            this.radio16_4.TabIndex = 1416;
            // 
            // radio15_4
            // 
            this.radio15_4.Location = new System.Drawing.Point(4, 300);
            this.radio15_4.Name = "radio15_4";
            this.radio15_4.Size = new System.Drawing.Size(14, 14);
            this.radio15_4.TabIndex = 1415;
            // 
            // radio14_4
            // 
            this.radio14_4.Location = new System.Drawing.Point(4, 280);
            this.radio14_4.Name = "radio14_4";
            this.radio14_4.Size = new System.Drawing.Size(14, 14);
            this.radio14_4.TabIndex = 1414;
            // 
            // radio13_4
            // 
            this.radio13_4.Location = new System.Drawing.Point(4, 260);
            this.radio13_4.Name = "radio13_4";
            this.radio13_4.Size = new System.Drawing.Size(14, 14);
            this.radio13_4.TabIndex = 1413;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.radio0_5);
            this.groupBox5.Controls.Add(this.radio3_5);
            this.groupBox5.Controls.Add(this.radio2_5);
            this.groupBox5.Controls.Add(this.radio1_5);
            this.groupBox5.Controls.Add(this.radio4_5);
            this.groupBox5.Controls.Add(this.radio8_5);
            this.groupBox5.Controls.Add(this.radio7_5);
            this.groupBox5.Controls.Add(this.radio6_5);
            this.groupBox5.Controls.Add(this.radio5_5);
            this.groupBox5.Controls.Add(this.radio12_5);
            this.groupBox5.Controls.Add(this.radio11_5);
            this.groupBox5.Controls.Add(this.radio10_5);
            this.groupBox5.Controls.Add(this.radio9_5);
            this.groupBox5.Controls.Add(this.radio16_5);
            this.groupBox5.Controls.Add(this.radio15_5);
            this.groupBox5.Controls.Add(this.radio14_5);
            this.groupBox5.Controls.Add(this.radio13_5);
            this.groupBox5.Location = new System.Drawing.Point(231, 42);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(20, 362);
            this.groupBox5.TabIndex = 1500;
            this.groupBox5.TabStop = false;
            // 
            // radio0_5
            // 
            this.radio0_5.Location = new System.Drawing.Point(4, 344);
            this.radio0_5.Name = "radio0_5";
            this.radio0_5.Size = new System.Drawing.Size(14, 14);
            this.radio0_5.TabIndex = 1517;
            // 
            // radio3_5
            // 
            this.radio3_5.Location = new System.Drawing.Point(4, 48);
            this.radio3_5.Name = "radio3_5";
            this.radio3_5.Size = new System.Drawing.Size(14, 14);
            this.radio3_5.TabIndex = 1503;
            // 
            // radio2_5
            // 
            this.radio2_5.Location = new System.Drawing.Point(4, 28);
            this.radio2_5.Name = "radio2_5";
            this.radio2_5.Size = new System.Drawing.Size(14, 14);
            this.radio2_5.TabIndex = 1502;
            // 
            // radio1_5
            // 
            this.radio1_5.Location = new System.Drawing.Point(4, 8);
            this.radio1_5.Name = "radio1_5";
            this.radio1_5.Size = new System.Drawing.Size(14, 14);
            this.radio1_5.TabIndex = 1501;
            // 
            // radio4_5
            // 
            this.radio4_5.Location = new System.Drawing.Point(4, 68);
            this.radio4_5.Name = "radio4_5";
            this.radio4_5.Size = new System.Drawing.Size(14, 14);
            this.radio4_5.TabIndex = 1504;
            // 
            // radio8_5
            // 
            this.radio8_5.Location = new System.Drawing.Point(4, 152);
            this.radio8_5.Name = "radio8_5";
            this.radio8_5.Size = new System.Drawing.Size(14, 14);
            this.radio8_5.TabIndex = 1508;
            // 
            // radio7_5
            // 
            this.radio7_5.Location = new System.Drawing.Point(4, 132);
            this.radio7_5.Name = "radio7_5";
            this.radio7_5.Size = new System.Drawing.Size(14, 14);
            this.radio7_5.TabIndex = 1507;
            // 
            // radio6_5
            // 
            this.radio6_5.Location = new System.Drawing.Point(4, 112);
            this.radio6_5.Name = "radio6_5";
            this.radio6_5.Size = new System.Drawing.Size(14, 14);
            this.radio6_5.TabIndex = 1506;
            // 
            // radio5_5
            // 
            this.radio5_5.Location = new System.Drawing.Point(4, 92);
            this.radio5_5.Name = "radio5_5";
            this.radio5_5.Size = new System.Drawing.Size(14, 14);
            this.radio5_5.TabIndex = 1505;
            // 
            // radio12_5
            // 
            this.radio12_5.Location = new System.Drawing.Point(4, 236);
            this.radio12_5.Name = "radio12_5";
            this.radio12_5.Size = new System.Drawing.Size(14, 14);
            this.radio12_5.TabIndex = 1512;
            // 
            // radio11_5
            // 
            this.radio11_5.Location = new System.Drawing.Point(4, 216);
            this.radio11_5.Name = "radio11_5";
            this.radio11_5.Size = new System.Drawing.Size(14, 14);
            this.radio11_5.TabIndex = 1511;
            // 
            // radio10_5
            // 
            this.radio10_5.Location = new System.Drawing.Point(4, 196);
            this.radio10_5.Name = "radio10_5";
            this.radio10_5.Size = new System.Drawing.Size(14, 14);
            this.radio10_5.TabIndex = 1510;
            // 
            // radio9_5
            // 
            this.radio9_5.Location = new System.Drawing.Point(4, 176);
            this.radio9_5.Name = "radio9_5";
            this.radio9_5.Size = new System.Drawing.Size(14, 14);
            this.radio9_5.TabIndex = 1509;
            // 
            // radio16_5
            // 
            this.radio16_5.Location = new System.Drawing.Point(4, 320);
            this.radio16_5.Name = "radio16_5";
            this.radio16_5.Size = new System.Drawing.Size(14, 14);
            this.radio16_5.TabIndex = 1516;
            // 
            // radio15_5
            // 
            this.radio15_5.Location = new System.Drawing.Point(4, 300);
            this.radio15_5.Name = "radio15_5";
            this.radio15_5.Size = new System.Drawing.Size(14, 14);
            this.radio15_5.TabIndex = 1515;
            // 
            // radio14_5
            // 
            this.radio14_5.Location = new System.Drawing.Point(4, 280);
            this.radio14_5.Name = "radio14_5";
            this.radio14_5.Size = new System.Drawing.Size(14, 14);
            this.radio14_5.TabIndex = 1514;
            // 
            // radio13_5
            // 
            this.radio13_5.Location = new System.Drawing.Point(4, 260);
            this.radio13_5.Name = "radio13_5";
            this.radio13_5.Size = new System.Drawing.Size(14, 14);
            this.radio13_5.TabIndex = 1513;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.radio0_6);
            this.groupBox6.Controls.Add(this.radio3_6);
            this.groupBox6.Controls.Add(this.radio2_6);
            this.groupBox6.Controls.Add(this.radio1_6);
            this.groupBox6.Controls.Add(this.radio4_6);
            this.groupBox6.Controls.Add(this.radio8_6);
            this.groupBox6.Controls.Add(this.radio7_6);
            this.groupBox6.Controls.Add(this.radio6_6);
            this.groupBox6.Controls.Add(this.radio5_6);
            this.groupBox6.Controls.Add(this.radio12_6);
            this.groupBox6.Controls.Add(this.radio11_6);
            this.groupBox6.Controls.Add(this.radio10_6);
            this.groupBox6.Controls.Add(this.radio9_6);
            this.groupBox6.Controls.Add(this.radio16_6);
            this.groupBox6.Controls.Add(this.radio15_6);
            this.groupBox6.Controls.Add(this.radio14_6);
            this.groupBox6.Controls.Add(this.radio13_6);
            this.groupBox6.Location = new System.Drawing.Point(257, 42);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(20, 362);
            this.groupBox6.TabIndex = 1600;
            this.groupBox6.TabStop = false;
            // 
            // radio0_6
            // 
            this.radio0_6.Location = new System.Drawing.Point(4, 344);
            this.radio0_6.Name = "radio0_6";
            this.radio0_6.Size = new System.Drawing.Size(14, 14);
            this.radio0_6.TabIndex = 1617;
            // 
            // radio3_6
            // 
            this.radio3_6.Location = new System.Drawing.Point(4, 48);
            this.radio3_6.Name = "radio3_6";
            this.radio3_6.Size = new System.Drawing.Size(14, 14);
            this.radio3_6.TabIndex = 1603;
            // 
            // radio2_6
            // 
            this.radio2_6.Location = new System.Drawing.Point(4, 28);
            this.radio2_6.Name = "radio2_6";
            this.radio2_6.Size = new System.Drawing.Size(14, 14);
            this.radio2_6.TabIndex = 1602;
            // 
            // radio1_6
            // 
            this.radio1_6.Location = new System.Drawing.Point(4, 8);
            this.radio1_6.Name = "radio1_6";
            this.radio1_6.Size = new System.Drawing.Size(14, 14);
            this.radio1_6.TabIndex = 1601;
            // 
            // radio4_6
            // 
            this.radio4_6.Location = new System.Drawing.Point(4, 68);
            this.radio4_6.Name = "radio4_6";
            this.radio4_6.Size = new System.Drawing.Size(14, 14);
            this.radio4_6.TabIndex = 1604;
            // 
            // radio8_6
            // 
            this.radio8_6.Location = new System.Drawing.Point(4, 152);
            this.radio8_6.Name = "radio8_6";
            this.radio8_6.Size = new System.Drawing.Size(14, 14);
            this.radio8_6.TabIndex = 1608;
            // 
            // radio7_6
            // 
            this.radio7_6.Location = new System.Drawing.Point(4, 132);
            this.radio7_6.Name = "radio7_6";
            this.radio7_6.Size = new System.Drawing.Size(14, 14);
            this.radio7_6.TabIndex = 1607;
            // 
            // radio6_6
            // 
            this.radio6_6.Location = new System.Drawing.Point(4, 112);
            this.radio6_6.Name = "radio6_6";
            this.radio6_6.Size = new System.Drawing.Size(14, 14);
            this.radio6_6.TabIndex = 1606;
            // 
            // radio5_6
            // 
            this.radio5_6.Location = new System.Drawing.Point(4, 92);
            this.radio5_6.Name = "radio5_6";
            this.radio5_6.Size = new System.Drawing.Size(14, 14);
            this.radio5_6.TabIndex = 1605;
            // 
            // radio12_6
            // 
            this.radio12_6.Location = new System.Drawing.Point(4, 236);
            this.radio12_6.Name = "radio12_6";
            this.radio12_6.Size = new System.Drawing.Size(14, 14);
            this.radio12_6.TabIndex = 1612;
            // 
            // radio11_6
            // 
            this.radio11_6.Location = new System.Drawing.Point(4, 216);
            this.radio11_6.Name = "radio11_6";
            this.radio11_6.Size = new System.Drawing.Size(14, 14);
            this.radio11_6.TabIndex = 1611;
            // 
            // radio10_6
            // 
            this.radio10_6.Location = new System.Drawing.Point(4, 196);
            this.radio10_6.Name = "radio10_6";
            this.radio10_6.Size = new System.Drawing.Size(14, 14);
            this.radio10_6.TabIndex = 1610;
            // 
            // radio9_6
            // 
            this.radio9_6.Location = new System.Drawing.Point(4, 176);
            this.radio9_6.Name = "radio9_6";
            this.radio9_6.Size = new System.Drawing.Size(14, 14);
            this.radio9_6.TabIndex = 1609;
            // 
            // radio16_6
            // 
            this.radio16_6.Location = new System.Drawing.Point(4, 320);
            this.radio16_6.Name = "radio16_6";
            this.radio16_6.Size = new System.Drawing.Size(14, 14);
            this.radio16_6.TabIndex = 1616;
            // 
            // radio15_6
            // 
            this.radio15_6.Location = new System.Drawing.Point(4, 300);
            this.radio15_6.Name = "radio15_6";
            this.radio15_6.Size = new System.Drawing.Size(14, 14);
            this.radio15_6.TabIndex = 1615;
            // 
            // radio14_6
            // 
            this.radio14_6.Location = new System.Drawing.Point(4, 280);
            this.radio14_6.Name = "radio14_6";
            this.radio14_6.Size = new System.Drawing.Size(14, 14);
            this.radio14_6.TabIndex = 1614;
            // 
            // radio13_6
            // 
            this.radio13_6.Location = new System.Drawing.Point(4, 260);
            this.radio13_6.Name = "radio13_6";
            this.radio13_6.Size = new System.Drawing.Size(14, 14);
            this.radio13_6.TabIndex = 1613;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.radio0_7);
            this.groupBox7.Controls.Add(this.radio3_7);
            this.groupBox7.Controls.Add(this.radio2_7);
            this.groupBox7.Controls.Add(this.radio1_7);
            this.groupBox7.Controls.Add(this.radio4_7);
            this.groupBox7.Controls.Add(this.radio8_7);
            this.groupBox7.Controls.Add(this.radio7_7);
            this.groupBox7.Controls.Add(this.radio6_7);
            this.groupBox7.Controls.Add(this.radio5_7);
            this.groupBox7.Controls.Add(this.radio12_7);
            this.groupBox7.Controls.Add(this.radio11_7);
            this.groupBox7.Controls.Add(this.radio10_7);
            this.groupBox7.Controls.Add(this.radio9_7);
            this.groupBox7.Controls.Add(this.radio16_7);
            this.groupBox7.Controls.Add(this.radio15_7);
            this.groupBox7.Controls.Add(this.radio14_7);
            this.groupBox7.Controls.Add(this.radio13_7);
            this.groupBox7.Location = new System.Drawing.Point(283, 42);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(20, 362);
            this.groupBox7.TabIndex = 1700;
            this.groupBox7.TabStop = false;
            // 
            // radio0_7
            // 
            this.radio0_7.Location = new System.Drawing.Point(4, 344);
            this.radio0_7.Name = "radio0_7";
            this.radio0_7.Size = new System.Drawing.Size(14, 14);
            this.radio0_7.TabIndex = 1717;
            // 
            // radio3_7
            // 
            this.radio3_7.Location = new System.Drawing.Point(4, 48);
            this.radio3_7.Name = "radio3_7";
            this.radio3_7.Size = new System.Drawing.Size(14, 14);
            this.radio3_7.TabIndex = 1703;
            // 
            // radio2_7
            // 
            this.radio2_7.Location = new System.Drawing.Point(4, 28);
            this.radio2_7.Name = "radio2_7";
            this.radio2_7.Size = new System.Drawing.Size(14, 14);
            this.radio2_7.TabIndex = 1702;
            // 
            // radio1_7
            // 
            this.radio1_7.Location = new System.Drawing.Point(4, 8);
            this.radio1_7.Name = "radio1_7";
            this.radio1_7.Size = new System.Drawing.Size(14, 14);
            this.radio1_7.TabIndex = 1701;
            // 
            // radio4_7
            // 
            this.radio4_7.Location = new System.Drawing.Point(4, 68);
            this.radio4_7.Name = "radio4_7";
            this.radio4_7.Size = new System.Drawing.Size(14, 14);
            this.radio4_7.TabIndex = 1704;
            // 
            // radio8_7
            // 
            this.radio8_7.Location = new System.Drawing.Point(4, 152);
            this.radio8_7.Name = "radio8_7";
            this.radio8_7.Size = new System.Drawing.Size(14, 14);
            this.radio8_7.TabIndex = 1708;
            // 
            // radio7_7
            // 
            this.radio7_7.Location = new System.Drawing.Point(4, 132);
            this.radio7_7.Name = "radio7_7";
            this.radio7_7.Size = new System.Drawing.Size(14, 14);
            this.radio7_7.TabIndex = 1707;
            // 
            // radio6_7
            // 
            this.radio6_7.Location = new System.Drawing.Point(4, 112);
            this.radio6_7.Name = "radio6_7";
            this.radio6_7.Size = new System.Drawing.Size(14, 14);
            this.radio6_7.TabIndex = 1706;
            // 
            // radio5_7
            // 
            this.radio5_7.Location = new System.Drawing.Point(4, 92);
            this.radio5_7.Name = "radio5_7";
            this.radio5_7.Size = new System.Drawing.Size(14, 14);
            this.radio5_7.TabIndex = 1705;
            // 
            // radio12_7
            // 
            this.radio12_7.Location = new System.Drawing.Point(4, 236);
            this.radio12_7.Name = "radio12_7";
            this.radio12_7.Size = new System.Drawing.Size(14, 14);
            this.radio12_7.TabIndex = 1712;
            // 
            // radio11_7
            // 
            this.radio11_7.Location = new System.Drawing.Point(4, 216);
            this.radio11_7.Name = "radio11_7";
            this.radio11_7.Size = new System.Drawing.Size(14, 14);
            this.radio11_7.TabIndex = 1711;
            // 
            // radio10_7
            // 
            this.radio10_7.Location = new System.Drawing.Point(4, 196);
            this.radio10_7.Name = "radio10_7";
            this.radio10_7.Size = new System.Drawing.Size(14, 14);
            this.radio10_7.TabIndex = 1710;
            // 
            // radio9_7
            // 
            this.radio9_7.Location = new System.Drawing.Point(4, 176);
            this.radio9_7.Name = "radio9_7";
            this.radio9_7.Size = new System.Drawing.Size(14, 14);
            this.radio9_7.TabIndex = 1709;
            // 
            // radio16_7
            // 
            this.radio16_7.Location = new System.Drawing.Point(4, 320);
            this.radio16_7.Name = "radio16_7";
            this.radio16_7.Size = new System.Drawing.Size(14, 14);
            this.radio16_7.TabIndex = 1716;
            // 
            // radio15_7
            // 
            this.radio15_7.Location = new System.Drawing.Point(4, 300);
            this.radio15_7.Name = "radio15_7";
            this.radio15_7.Size = new System.Drawing.Size(14, 14);
            this.radio15_7.TabIndex = 1715;
            // 
            // radio14_7
            // 
            this.radio14_7.Location = new System.Drawing.Point(4, 280);
            this.radio14_7.Name = "radio14_7";
            this.radio14_7.Size = new System.Drawing.Size(14, 14);
            this.radio14_7.TabIndex = 1714;
            // 
            // radio13_7
            // 
            this.radio13_7.Location = new System.Drawing.Point(4, 260);
            this.radio13_7.Name = "radio13_7";
            this.radio13_7.Size = new System.Drawing.Size(14, 14);
            this.radio13_7.TabIndex = 1713;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.radio0_8);
            this.groupBox8.Controls.Add(this.radio3_8);
            this.groupBox8.Controls.Add(this.radio2_8);
            this.groupBox8.Controls.Add(this.radio1_8);
            this.groupBox8.Controls.Add(this.radio4_8);
            this.groupBox8.Controls.Add(this.radio8_8);
            this.groupBox8.Controls.Add(this.radio7_8);
            this.groupBox8.Controls.Add(this.radio6_8);
            this.groupBox8.Controls.Add(this.radio5_8);
            this.groupBox8.Controls.Add(this.radio12_8);
            this.groupBox8.Controls.Add(this.radio11_8);
            this.groupBox8.Controls.Add(this.radio10_8);
            this.groupBox8.Controls.Add(this.radio9_8);
            this.groupBox8.Controls.Add(this.radio16_8);
            this.groupBox8.Controls.Add(this.radio15_8);
            this.groupBox8.Controls.Add(this.radio14_8);
            this.groupBox8.Controls.Add(this.radio13_8);
            this.groupBox8.Location = new System.Drawing.Point(309, 42);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(20, 362);
            this.groupBox8.TabIndex = 1800;
            this.groupBox8.TabStop = false;
            // 
            // radio0_8
            // 
            this.radio0_8.Location = new System.Drawing.Point(4, 344);
            this.radio0_8.Name = "radio0_8";
            this.radio0_8.Size = new System.Drawing.Size(14, 14);
            this.radio0_8.TabIndex = 1817;
            // 
            // radio3_8
            // 
            this.radio3_8.Location = new System.Drawing.Point(4, 48);
            this.radio3_8.Name = "radio3_8";
            this.radio3_8.Size = new System.Drawing.Size(14, 14);
            this.radio3_8.TabIndex = 1803;
            // 
            // radio2_8
            // 
            this.radio2_8.Location = new System.Drawing.Point(4, 28);
            this.radio2_8.Name = "radio2_8";
            this.radio2_8.Size = new System.Drawing.Size(14, 14);
            this.radio2_8.TabIndex = 1802;
            // 
            // radio1_8
            // 
            this.radio1_8.Location = new System.Drawing.Point(4, 8);
            this.radio1_8.Name = "radio1_8";
            this.radio1_8.Size = new System.Drawing.Size(14, 14);
            this.radio1_8.TabIndex = 1801;
            // 
            // radio4_8
            // 
            this.radio4_8.Location = new System.Drawing.Point(4, 68);
            this.radio4_8.Name = "radio4_8";
            this.radio4_8.Size = new System.Drawing.Size(14, 14);
            this.radio4_8.TabIndex = 1804;
            // 
            // radio8_8
            // 
            this.radio8_8.Location = new System.Drawing.Point(4, 152);
            this.radio8_8.Name = "radio8_8";
            this.radio8_8.Size = new System.Drawing.Size(14, 14);
            this.radio8_8.TabIndex = 1808;
            // 
            // radio7_8
            // 
            this.radio7_8.Location = new System.Drawing.Point(4, 132);
            this.radio7_8.Name = "radio7_8";
            this.radio7_8.Size = new System.Drawing.Size(14, 14);
            this.radio7_8.TabIndex = 1807;
            // 
            // radio6_8
            // 
            this.radio6_8.Location = new System.Drawing.Point(4, 112);
            this.radio6_8.Name = "radio6_8";
            this.radio6_8.Size = new System.Drawing.Size(14, 14);
            this.radio6_8.TabIndex = 1806;
            // 
            // radio5_8
            // 
            this.radio5_8.Location = new System.Drawing.Point(4, 92);
            this.radio5_8.Name = "radio5_8";
            this.radio5_8.Size = new System.Drawing.Size(14, 14);
            this.radio5_8.TabIndex = 1805;
            // 
            // radio12_8
            // 
            this.radio12_8.Location = new System.Drawing.Point(4, 236);
            this.radio12_8.Name = "radio12_8";
            this.radio12_8.Size = new System.Drawing.Size(14, 14);
            this.radio12_8.TabIndex = 1812;
            // 
            // radio11_8
            // 
            this.radio11_8.Location = new System.Drawing.Point(4, 216);
            this.radio11_8.Name = "radio11_8";
            this.radio11_8.Size = new System.Drawing.Size(14, 14);
            this.radio11_8.TabIndex = 1811;
            // 
            // radio10_8
            // 
            this.radio10_8.Location = new System.Drawing.Point(4, 196);
            this.radio10_8.Name = "radio10_8";
            this.radio10_8.Size = new System.Drawing.Size(14, 14);
            this.radio10_8.TabIndex = 1810;
            // 
            // radio9_8
            // 
            this.radio9_8.Location = new System.Drawing.Point(4, 176);
            this.radio9_8.Name = "radio9_8";
            this.radio9_8.Size = new System.Drawing.Size(14, 14);
            this.radio9_8.TabIndex = 1809;
            // 
            // radio16_8
            // 
            this.radio16_8.Location = new System.Drawing.Point(4, 320);
            this.radio16_8.Name = "radio16_8";
            this.radio16_8.Size = new System.Drawing.Size(14, 14);
            this.radio16_8.TabIndex = 1816;
            // 
            // radio15_8
            // 
            this.radio15_8.Location = new System.Drawing.Point(4, 300);
            this.radio15_8.Name = "radio15_8";
            this.radio15_8.Size = new System.Drawing.Size(14, 14);
            this.radio15_8.TabIndex = 1815;
            // 
            // radio14_8
            // 
            this.radio14_8.Location = new System.Drawing.Point(4, 280);
            this.radio14_8.Name = "radio14_8";
            this.radio14_8.Size = new System.Drawing.Size(14, 14);
            this.radio14_8.TabIndex = 1814;
            // 
            // radio13_8
            // 
            this.radio13_8.Location = new System.Drawing.Point(4, 260);
            this.radio13_8.Name = "radio13_8";
            this.radio13_8.Size = new System.Drawing.Size(14, 14);
            this.radio13_8.TabIndex = 1813;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.radio0_9);
            this.groupBox9.Controls.Add(this.radio3_9);
            this.groupBox9.Controls.Add(this.radio2_9);
            this.groupBox9.Controls.Add(this.radio1_9);
            this.groupBox9.Controls.Add(this.radio4_9);
            this.groupBox9.Controls.Add(this.radio8_9);
            this.groupBox9.Controls.Add(this.radio7_9);
            this.groupBox9.Controls.Add(this.radio6_9);
            this.groupBox9.Controls.Add(this.radio5_9);
            this.groupBox9.Controls.Add(this.radio12_9);
            this.groupBox9.Controls.Add(this.radio11_9);
            this.groupBox9.Controls.Add(this.radio10_9);
            this.groupBox9.Controls.Add(this.radio9_9);
            this.groupBox9.Controls.Add(this.radio16_9);
            this.groupBox9.Controls.Add(this.radio15_9);
            this.groupBox9.Controls.Add(this.radio14_9);
            this.groupBox9.Controls.Add(this.radio13_9);
            this.groupBox9.Location = new System.Drawing.Point(345, 42);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(20, 362);
            this.groupBox9.TabIndex = 1900;
            this.groupBox9.TabStop = false;
            // 
            // radio0_9
            // 
            this.radio0_9.Location = new System.Drawing.Point(4, 344);
            this.radio0_9.Name = "radio0_9";
            this.radio0_9.Size = new System.Drawing.Size(14, 14);
            this.radio0_9.TabIndex = 1917;
            // 
            // radio3_9
            // 
            this.radio3_9.Location = new System.Drawing.Point(4, 48);
            this.radio3_9.Name = "radio3_9";
            this.radio3_9.Size = new System.Drawing.Size(14, 14);
            this.radio3_9.TabIndex = 1903;
            // 
            // radio2_9
            // 
            this.radio2_9.Location = new System.Drawing.Point(4, 28);
            this.radio2_9.Name = "radio2_9";
            this.radio2_9.Size = new System.Drawing.Size(14, 14);
            this.radio2_9.TabIndex = 1902;
            // 
            // radio1_9
            // 
            this.radio1_9.Location = new System.Drawing.Point(4, 8);
            this.radio1_9.Name = "radio1_9";
            this.radio1_9.Size = new System.Drawing.Size(14, 14);
            this.radio1_9.TabIndex = 1901;
            // 
            // radio4_9
            // 
            this.radio4_9.Location = new System.Drawing.Point(4, 68);
            this.radio4_9.Name = "radio4_9";
            this.radio4_9.Size = new System.Drawing.Size(14, 14);
            this.radio4_9.TabIndex = 1904;
            // 
            // radio8_9
            // 
            this.radio8_9.Location = new System.Drawing.Point(4, 152);
            this.radio8_9.Name = "radio8_9";
            this.radio8_9.Size = new System.Drawing.Size(14, 14);
            this.radio8_9.TabIndex = 1908;
            // 
            // radio7_9
            // 
            this.radio7_9.Location = new System.Drawing.Point(4, 132);
            this.radio7_9.Name = "radio7_9";
            this.radio7_9.Size = new System.Drawing.Size(14, 14);
            this.radio7_9.TabIndex = 1907;
            // 
            // radio6_9
            // 
            this.radio6_9.Location = new System.Drawing.Point(4, 112);
            this.radio6_9.Name = "radio6_9";
            this.radio6_9.Size = new System.Drawing.Size(14, 14);
            this.radio6_9.TabIndex = 1906;
            // 
            // radio5_9
            // 
            this.radio5_9.Location = new System.Drawing.Point(4, 92);
            this.radio5_9.Name = "radio5_9";
            this.radio5_9.Size = new System.Drawing.Size(14, 14);
            this.radio5_9.TabIndex = 1905;
            // 
            // radio12_9
            // 
            this.radio12_9.Location = new System.Drawing.Point(4, 236);
            this.radio12_9.Name = "radio12_9";
            this.radio12_9.Size = new System.Drawing.Size(14, 14);
            this.radio12_9.TabIndex = 1912;
            // 
            // radio11_9
            // 
            this.radio11_9.Location = new System.Drawing.Point(4, 216);
            this.radio11_9.Name = "radio11_9";
            this.radio11_9.Size = new System.Drawing.Size(14, 14);
            this.radio11_9.TabIndex = 1911;
            // 
            // radio10_9
            // 
            this.radio10_9.Location = new System.Drawing.Point(4, 196);
            this.radio10_9.Name = "radio10_9";
            this.radio10_9.Size = new System.Drawing.Size(14, 14);
            this.radio10_9.TabIndex = 1910;
            // 
            // radio9_9
            // 
            this.radio9_9.Location = new System.Drawing.Point(4, 176);
            this.radio9_9.Name = "radio9_9";
            this.radio9_9.Size = new System.Drawing.Size(14, 14);
            this.radio9_9.TabIndex = 1909;
            // 
            // radio16_9
            // 
            this.radio16_9.Location = new System.Drawing.Point(4, 320);
            this.radio16_9.Name = "radio16_9";
            this.radio16_9.Size = new System.Drawing.Size(14, 14);
            this.radio16_9.TabIndex = 1916;
            // 
            // radio15_9
            // 
            this.radio15_9.Location = new System.Drawing.Point(4, 300);
            this.radio15_9.Name = "radio15_9";
            this.radio15_9.Size = new System.Drawing.Size(14, 14);
            this.radio15_9.TabIndex = 1915;
            // 
            // radio14_9
            // 
            this.radio14_9.Location = new System.Drawing.Point(4, 280);
            this.radio14_9.Name = "radio14_9";
            this.radio14_9.Size = new System.Drawing.Size(14, 14);
            this.radio14_9.TabIndex = 1914;
            // 
            // radio13_9
            // 
            this.radio13_9.Location = new System.Drawing.Point(4, 260);
            this.radio13_9.Name = "radio13_9";
            this.radio13_9.Size = new System.Drawing.Size(14, 14);
            this.radio13_9.TabIndex = 1913;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.radio0_10);
            this.groupBox10.Controls.Add(this.radio3_10);
            this.groupBox10.Controls.Add(this.radio2_10);
            this.groupBox10.Controls.Add(this.radio1_10);
            this.groupBox10.Controls.Add(this.radio4_10);
            this.groupBox10.Controls.Add(this.radio8_10);
            this.groupBox10.Controls.Add(this.radio7_10);
            this.groupBox10.Controls.Add(this.radio6_10);
            this.groupBox10.Controls.Add(this.radio5_10);
            this.groupBox10.Controls.Add(this.radio12_10);
            this.groupBox10.Controls.Add(this.radio11_10);
            this.groupBox10.Controls.Add(this.radio10_10);
            this.groupBox10.Controls.Add(this.radio9_10);
            this.groupBox10.Controls.Add(this.radio16_10);
            this.groupBox10.Controls.Add(this.radio15_10);
            this.groupBox10.Controls.Add(this.radio14_10);
            this.groupBox10.Controls.Add(this.radio13_10);
            this.groupBox10.Location = new System.Drawing.Point(371, 42);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(20, 362);
            this.groupBox10.TabIndex = 2000;
            this.groupBox10.TabStop = false;
            // 
            // radio0_10
            // 
            this.radio0_10.Location = new System.Drawing.Point(4, 344);
            this.radio0_10.Name = "radio0_10";
            this.radio0_10.Size = new System.Drawing.Size(14, 14);
            this.radio0_10.TabIndex = 2017;
            // 
            // radio3_10
            // 
            this.radio3_10.Location = new System.Drawing.Point(4, 48);
            this.radio3_10.Name = "radio3_10";
            this.radio3_10.Size = new System.Drawing.Size(14, 14);
            this.radio3_10.TabIndex = 2003;
            // 
            // radio2_10
            // 
            this.radio2_10.Location = new System.Drawing.Point(4, 28);
            this.radio2_10.Name = "radio2_10";
            this.radio2_10.Size = new System.Drawing.Size(14, 14);
            this.radio2_10.TabIndex = 2002;
            // 
            // radio1_10
            // 
            this.radio1_10.Location = new System.Drawing.Point(4, 8);
            this.radio1_10.Name = "radio1_10";
            this.radio1_10.Size = new System.Drawing.Size(14, 14);
            this.radio1_10.TabIndex = 2001;
            // 
            // radio4_10
            // 
            this.radio4_10.Location = new System.Drawing.Point(4, 68);
            this.radio4_10.Name = "radio4_10";
            this.radio4_10.Size = new System.Drawing.Size(14, 14);
            this.radio4_10.TabIndex = 2004;
            // 
            // radio8_10
            // 
            this.radio8_10.Location = new System.Drawing.Point(4, 152);
            this.radio8_10.Name = "radio8_10";
            this.radio8_10.Size = new System.Drawing.Size(14, 14);
            this.radio8_10.TabIndex = 2008;
            // 
            // radio7_10
            // 
            this.radio7_10.Location = new System.Drawing.Point(4, 132);
            this.radio7_10.Name = "radio7_10";
            this.radio7_10.Size = new System.Drawing.Size(14, 14);
            this.radio7_10.TabIndex = 2007;
            // 
            // radio6_10
            // 
            this.radio6_10.Location = new System.Drawing.Point(4, 112);
            this.radio6_10.Name = "radio6_10";
            this.radio6_10.Size = new System.Drawing.Size(14, 14);
            this.radio6_10.TabIndex = 2006;
            // 
            // radio5_10
            // 
            this.radio5_10.Location = new System.Drawing.Point(4, 92);
            this.radio5_10.Name = "radio5_10";
            this.radio5_10.Size = new System.Drawing.Size(14, 14);
            this.radio5_10.TabIndex = 2005;
            // 
            // radio12_10
            // 
            this.radio12_10.Location = new System.Drawing.Point(4, 236);
            this.radio12_10.Name = "radio12_10";
            this.radio12_10.Size = new System.Drawing.Size(14, 14);
            this.radio12_10.TabIndex = 2012;
            // 
            // radio11_10
            // 
            this.radio11_10.Location = new System.Drawing.Point(4, 216);
            this.radio11_10.Name = "radio11_10";
            this.radio11_10.Size = new System.Drawing.Size(14, 14);
            this.radio11_10.TabIndex = 2010;
            // 
            // radio10_10
            // 
            this.radio10_10.Location = new System.Drawing.Point(4, 196);
            this.radio10_10.Name = "radio10_10";
            this.radio10_10.Size = new System.Drawing.Size(14, 14);
            this.radio10_10.TabIndex = 2010;
            // 
            // radio9_10
            // 
            this.radio9_10.Location = new System.Drawing.Point(4, 176);
            this.radio9_10.Name = "radio9_10";
            this.radio9_10.Size = new System.Drawing.Size(14, 14);
            this.radio9_10.TabIndex = 2010;
            // 
            // radio16_10
            // 
            this.radio16_10.Location = new System.Drawing.Point(4, 320);
            this.radio16_10.Name = "radio16_10";
            this.radio16_10.Size = new System.Drawing.Size(14, 14);
            this.radio16_10.TabIndex = 2016;
            // 
            // radio15_10
            // 
            this.radio15_10.Location = new System.Drawing.Point(4, 300);
            this.radio15_10.Name = "radio15_10";
            this.radio15_10.Size = new System.Drawing.Size(14, 14);
            this.radio15_10.TabIndex = 2015;
            // 
            // radio14_10
            // 
            this.radio14_10.Location = new System.Drawing.Point(4, 280);
            this.radio14_10.Name = "radio14_10";
            this.radio14_10.Size = new System.Drawing.Size(14, 14);
            this.radio14_10.TabIndex = 2014;
            // 
            // radio13_10
            // 
            this.radio13_10.Location = new System.Drawing.Point(4, 260);
            this.radio13_10.Name = "radio13_10";
            this.radio13_10.Size = new System.Drawing.Size(14, 14);
            this.radio13_10.TabIndex = 2013;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.radio0_11);
            this.groupBox11.Controls.Add(this.radio3_11);
            this.groupBox11.Controls.Add(this.radio2_11);
            this.groupBox11.Controls.Add(this.radio1_11);
            this.groupBox11.Controls.Add(this.radio4_11);
            this.groupBox11.Controls.Add(this.radio8_11);
            this.groupBox11.Controls.Add(this.radio7_11);
            this.groupBox11.Controls.Add(this.radio6_11);
            this.groupBox11.Controls.Add(this.radio5_11);
            this.groupBox11.Controls.Add(this.radio12_11);
            this.groupBox11.Controls.Add(this.radio11_11);
            this.groupBox11.Controls.Add(this.radio10_11);
            this.groupBox11.Controls.Add(this.radio9_11);
            this.groupBox11.Controls.Add(this.radio16_11);
            this.groupBox11.Controls.Add(this.radio15_11);
            this.groupBox11.Controls.Add(this.radio14_11);
            this.groupBox11.Controls.Add(this.radio13_11);
            this.groupBox11.Location = new System.Drawing.Point(397, 42);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(20, 362);
            this.groupBox11.TabIndex = 2100;
            this.groupBox11.TabStop = false;
            // 
            // radio0_11
            // 
            this.radio0_11.Location = new System.Drawing.Point(4, 344);
            this.radio0_11.Name = "radio0_11";
            this.radio0_11.Size = new System.Drawing.Size(14, 14);
            this.radio0_11.TabIndex = 2117;
            // 
            // radio3_11
            // 
            this.radio3_11.Location = new System.Drawing.Point(4, 48);
            this.radio3_11.Name = "radio3_11";
            this.radio3_11.Size = new System.Drawing.Size(14, 14);
            this.radio3_11.TabIndex = 2103;
            // 
            // radio2_11
            // 
            this.radio2_11.Location = new System.Drawing.Point(4, 28);
            this.radio2_11.Name = "radio2_11";
            this.radio2_11.Size = new System.Drawing.Size(14, 14);
            this.radio2_11.TabIndex = 2102;
            // 
            // radio1_11
            // 
            this.radio1_11.Location = new System.Drawing.Point(4, 8);
            this.radio1_11.Name = "radio1_11";
            this.radio1_11.Size = new System.Drawing.Size(14, 14);
            this.radio1_11.TabIndex = 2101;
            // 
            // radio4_11
            // 
            this.radio4_11.Location = new System.Drawing.Point(4, 68);
            this.radio4_11.Name = "radio4_11";
            this.radio4_11.Size = new System.Drawing.Size(14, 14);
            this.radio4_11.TabIndex = 2104;
            // 
            // radio8_11
            // 
            this.radio8_11.Location = new System.Drawing.Point(4, 152);
            this.radio8_11.Name = "radio8_11";
            this.radio8_11.Size = new System.Drawing.Size(14, 14);
            this.radio8_11.TabIndex = 2108;
            // 
            // radio7_11
            // 
            this.radio7_11.Location = new System.Drawing.Point(4, 132);
            this.radio7_11.Name = "radio7_11";
            this.radio7_11.Size = new System.Drawing.Size(14, 14);
            this.radio7_11.TabIndex = 2107;
            // 
            // radio6_11
            // 
            this.radio6_11.Location = new System.Drawing.Point(4, 112);
            this.radio6_11.Name = "radio6_11";
            this.radio6_11.Size = new System.Drawing.Size(14, 14);
            this.radio6_11.TabIndex = 2106;
            // 
            // radio5_11
            // 
            this.radio5_11.Location = new System.Drawing.Point(4, 92);
            this.radio5_11.Name = "radio5_11";
            this.radio5_11.Size = new System.Drawing.Size(14, 14);
            this.radio5_11.TabIndex = 2105;
            // 
            // radio12_11
            // 
            this.radio12_11.Location = new System.Drawing.Point(4, 236);
            this.radio12_11.Name = "radio12_11";
            this.radio12_11.Size = new System.Drawing.Size(14, 14);
            this.radio12_11.TabIndex = 2112;
            // 
            // radio11_11
            // 
            this.radio11_11.Location = new System.Drawing.Point(4, 216);
            this.radio11_11.Name = "radio11_11";
            this.radio11_11.Size = new System.Drawing.Size(14, 14);
            this.radio11_11.TabIndex = 2110;
            // 
            // radio10_11
            // 
            this.radio10_11.Location = new System.Drawing.Point(4, 196);
            this.radio10_11.Name = "radio10_11";
            this.radio10_11.Size = new System.Drawing.Size(14, 14);
            this.radio10_11.TabIndex = 2110;
            // 
            // radio9_11
            // 
            this.radio9_11.Location = new System.Drawing.Point(4, 176);
            this.radio9_11.Name = "radio9_11";
            this.radio9_11.Size = new System.Drawing.Size(14, 14);
            this.radio9_11.TabIndex = 2110;
            // 
            // radio16_11
            // 
            this.radio16_11.Location = new System.Drawing.Point(4, 320);
            this.radio16_11.Name = "radio16_11";
            this.radio16_11.Size = new System.Drawing.Size(14, 14);
            this.radio16_11.TabIndex = 2116;
            // 
            // radio15_11
            // 
            this.radio15_11.Location = new System.Drawing.Point(4, 300);
            this.radio15_11.Name = "radio15_11";
            this.radio15_11.Size = new System.Drawing.Size(14, 14);
            this.radio15_11.TabIndex = 2115;
            // 
            // radio14_11
            // 
            this.radio14_11.Location = new System.Drawing.Point(4, 280);
            this.radio14_11.Name = "radio14_11";
            this.radio14_11.Size = new System.Drawing.Size(14, 14);
            this.radio14_11.TabIndex = 2114;
            // 
            // radio13_11
            // 
            this.radio13_11.Location = new System.Drawing.Point(4, 260);
            this.radio13_11.Name = "radio13_11";
            this.radio13_11.Size = new System.Drawing.Size(14, 14);
            this.radio13_11.TabIndex = 2113;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.radio0_12);
            this.groupBox12.Controls.Add(this.radio3_12);
            this.groupBox12.Controls.Add(this.radio2_12);
            this.groupBox12.Controls.Add(this.radio1_12);
            this.groupBox12.Controls.Add(this.radio4_12);
            this.groupBox12.Controls.Add(this.radio8_12);
            this.groupBox12.Controls.Add(this.radio7_12);
            this.groupBox12.Controls.Add(this.radio6_12);
            this.groupBox12.Controls.Add(this.radio5_12);
            this.groupBox12.Controls.Add(this.radio12_12);
            this.groupBox12.Controls.Add(this.radio11_12);
            this.groupBox12.Controls.Add(this.radio10_12);
            this.groupBox12.Controls.Add(this.radio9_12);
            this.groupBox12.Controls.Add(this.radio16_12);
            this.groupBox12.Controls.Add(this.radio15_12);
            this.groupBox12.Controls.Add(this.radio14_12);
            this.groupBox12.Controls.Add(this.radio13_12);
            this.groupBox12.Location = new System.Drawing.Point(423, 42);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(20, 362);
            this.groupBox12.TabIndex = 2200;
            this.groupBox12.TabStop = false;
            // 
            // radio0_12
            // 
            this.radio0_12.Location = new System.Drawing.Point(4, 344);
            this.radio0_12.Name = "radio0_12";
            this.radio0_12.Size = new System.Drawing.Size(14, 14);
            this.radio0_12.TabIndex = 2217;
            // 
            // radio3_12
            // 
            this.radio3_12.Location = new System.Drawing.Point(4, 48);
            this.radio3_12.Name = "radio3_12";
            this.radio3_12.Size = new System.Drawing.Size(14, 14);
            this.radio3_12.TabIndex = 2203;
            // 
            // radio2_12
            // 
            this.radio2_12.Location = new System.Drawing.Point(4, 28);
            this.radio2_12.Name = "radio2_12";
            this.radio2_12.Size = new System.Drawing.Size(14, 14);
            this.radio2_12.TabIndex = 2202;
            // 
            // radio1_12
            // 
            this.radio1_12.Location = new System.Drawing.Point(4, 8);
            this.radio1_12.Name = "radio1_12";
            this.radio1_12.Size = new System.Drawing.Size(14, 14);
            this.radio1_12.TabIndex = 2201;
            // 
            // radio4_12
            // 
            this.radio4_12.Location = new System.Drawing.Point(4, 68);
            this.radio4_12.Name = "radio4_12";
            this.radio4_12.Size = new System.Drawing.Size(14, 14);
            this.radio4_12.TabIndex = 2204;
            // 
            // radio8_12
            // 
            this.radio8_12.Location = new System.Drawing.Point(4, 152);
            this.radio8_12.Name = "radio8_12";
            this.radio8_12.Size = new System.Drawing.Size(14, 14);
            this.radio8_12.TabIndex = 2208;
            // 
            // radio7_12
            // 
            this.radio7_12.Location = new System.Drawing.Point(4, 132);
            this.radio7_12.Name = "radio7_12";
            this.radio7_12.Size = new System.Drawing.Size(14, 14);
            this.radio7_12.TabIndex = 2207;
            // 
            // radio6_12
            // 
            this.radio6_12.Location = new System.Drawing.Point(4, 112);
            this.radio6_12.Name = "radio6_12";
            this.radio6_12.Size = new System.Drawing.Size(14, 14);
            this.radio6_12.TabIndex = 2206;
            // 
            // radio5_12
            // 
            this.radio5_12.Location = new System.Drawing.Point(4, 92);
            this.radio5_12.Name = "radio5_12";
            this.radio5_12.Size = new System.Drawing.Size(14, 14);
            this.radio5_12.TabIndex = 2205;
            // 
            // radio12_12
            // 
            this.radio12_12.Location = new System.Drawing.Point(4, 236);
            this.radio12_12.Name = "radio12_12";
            this.radio12_12.Size = new System.Drawing.Size(14, 14);
            this.radio12_12.TabIndex = 2212;
            // 
            // radio11_12
            // 
            this.radio11_12.Location = new System.Drawing.Point(4, 216);
            this.radio11_12.Name = "radio11_12";
            this.radio11_12.Size = new System.Drawing.Size(14, 14);
            this.radio11_12.TabIndex = 2210;
            // 
            // radio10_12
            // 
            this.radio10_12.Location = new System.Drawing.Point(4, 196);
            this.radio10_12.Name = "radio10_12";
            this.radio10_12.Size = new System.Drawing.Size(14, 14);
            this.radio10_12.TabIndex = 2210;
            // 
            // radio9_12
            // 
            this.radio9_12.Location = new System.Drawing.Point(4, 176);
            this.radio9_12.Name = "radio9_12";
            this.radio9_12.Size = new System.Drawing.Size(14, 14);
            this.radio9_12.TabIndex = 2210;
            // 
            // radio16_12
            // 
            this.radio16_12.Location = new System.Drawing.Point(4, 320);
            this.radio16_12.Name = "radio16_12";
            this.radio16_12.Size = new System.Drawing.Size(14, 14);
            this.radio16_12.TabIndex = 2216;
            // 
            // radio15_12
            // 
            this.radio15_12.Location = new System.Drawing.Point(4, 300);
            this.radio15_12.Name = "radio15_12";
            this.radio15_12.Size = new System.Drawing.Size(14, 14);
            this.radio15_12.TabIndex = 2215;
            // 
            // radio14_12
            // 
            this.radio14_12.Location = new System.Drawing.Point(4, 280);
            this.radio14_12.Name = "radio14_12";
            this.radio14_12.Size = new System.Drawing.Size(14, 14);
            this.radio14_12.TabIndex = 2214;
            // 
            // radio13_12
            // 
            this.radio13_12.Location = new System.Drawing.Point(4, 260);
            this.radio13_12.Name = "radio13_12";
            this.radio13_12.Size = new System.Drawing.Size(14, 14);
            this.radio13_12.TabIndex = 2213;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.radio0_13);
            this.groupBox13.Controls.Add(this.radio3_13);
            this.groupBox13.Controls.Add(this.radio2_13);
            this.groupBox13.Controls.Add(this.radio1_13);
            this.groupBox13.Controls.Add(this.radio4_13);
            this.groupBox13.Controls.Add(this.radio8_13);
            this.groupBox13.Controls.Add(this.radio7_13);
            this.groupBox13.Controls.Add(this.radio6_13);
            this.groupBox13.Controls.Add(this.radio5_13);
            this.groupBox13.Controls.Add(this.radio12_13);
            this.groupBox13.Controls.Add(this.radio11_13);
            this.groupBox13.Controls.Add(this.radio10_13);
            this.groupBox13.Controls.Add(this.radio9_13);
            this.groupBox13.Controls.Add(this.radio16_13);
            this.groupBox13.Controls.Add(this.radio15_13);
            this.groupBox13.Controls.Add(this.radio14_13);
            this.groupBox13.Controls.Add(this.radio13_13);
            this.groupBox13.Location = new System.Drawing.Point(459, 42);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(20, 362);
            this.groupBox13.TabIndex = 2300;
            this.groupBox13.TabStop = false;
            // 
            // radio0_13
            // 
            this.radio0_13.Location = new System.Drawing.Point(4, 344);
            this.radio0_13.Name = "radio0_13";
            this.radio0_13.Size = new System.Drawing.Size(14, 14);
            this.radio0_13.TabIndex = 2317;
            // 
            // radio3_13
            // 
            this.radio3_13.Location = new System.Drawing.Point(4, 48);
            this.radio3_13.Name = "radio3_13";
            this.radio3_13.Size = new System.Drawing.Size(14, 14);
            this.radio3_13.TabIndex = 2303;
            // 
            // radio2_13
            // 
            this.radio2_13.Location = new System.Drawing.Point(4, 28);
            this.radio2_13.Name = "radio2_13";
            this.radio2_13.Size = new System.Drawing.Size(14, 14);
            this.radio2_13.TabIndex = 2302;
            // 
            // radio1_13
            // 
            this.radio1_13.Location = new System.Drawing.Point(4, 8);
            this.radio1_13.Name = "radio1_13";
            this.radio1_13.Size = new System.Drawing.Size(14, 14);
            this.radio1_13.TabIndex = 2301;
            // 
            // radio4_13
            // 
            this.radio4_13.Location = new System.Drawing.Point(4, 68);
            this.radio4_13.Name = "radio4_13";
            this.radio4_13.Size = new System.Drawing.Size(14, 14);
            this.radio4_13.TabIndex = 2304;
            // 
            // radio8_13
            // 
            this.radio8_13.Location = new System.Drawing.Point(4, 152);
            this.radio8_13.Name = "radio8_13";
            this.radio8_13.Size = new System.Drawing.Size(14, 14);
            this.radio8_13.TabIndex = 2308;
            // 
            // radio7_13
            // 
            this.radio7_13.Location = new System.Drawing.Point(4, 132);
            this.radio7_13.Name = "radio7_13";
            this.radio7_13.Size = new System.Drawing.Size(14, 14);
            this.radio7_13.TabIndex = 2307;
            // 
            // radio6_13
            // 
            this.radio6_13.Location = new System.Drawing.Point(4, 112);
            this.radio6_13.Name = "radio6_13";
            this.radio6_13.Size = new System.Drawing.Size(14, 14);
            this.radio6_13.TabIndex = 2306;
            // 
            // radio5_13
            // 
            this.radio5_13.Location = new System.Drawing.Point(4, 92);
            this.radio5_13.Name = "radio5_13";
            this.radio5_13.Size = new System.Drawing.Size(14, 14);
            this.radio5_13.TabIndex = 2305;
            // 
            // radio12_13
            // 
            this.radio12_13.Location = new System.Drawing.Point(4, 236);
            this.radio12_13.Name = "radio12_13";
            this.radio12_13.Size = new System.Drawing.Size(14, 14);
            this.radio12_13.TabIndex = 2312;
            // 
            // radio11_13
            // 
            this.radio11_13.Location = new System.Drawing.Point(4, 216);
            this.radio11_13.Name = "radio11_13";
            this.radio11_13.Size = new System.Drawing.Size(14, 14);
            this.radio11_13.TabIndex = 2310;
            // 
            // radio10_13
            // 
            this.radio10_13.Location = new System.Drawing.Point(4, 196);
            this.radio10_13.Name = "radio10_13";
            this.radio10_13.Size = new System.Drawing.Size(14, 14);
            this.radio10_13.TabIndex = 2310;
            // 
            // radio9_13
            // 
            this.radio9_13.Location = new System.Drawing.Point(4, 176);
            this.radio9_13.Name = "radio9_13";
            this.radio9_13.Size = new System.Drawing.Size(14, 14);
            this.radio9_13.TabIndex = 2310;
            // 
            // radio16_13
            // 
            this.radio16_13.Location = new System.Drawing.Point(4, 320);
            this.radio16_13.Name = "radio16_13";
            this.radio16_13.Size = new System.Drawing.Size(14, 14);
            this.radio16_13.TabIndex = 2316;
            // 
            // radio15_13
            // 
            this.radio15_13.Location = new System.Drawing.Point(4, 300);
            this.radio15_13.Name = "radio15_13";
            this.radio15_13.Size = new System.Drawing.Size(14, 14);
            this.radio15_13.TabIndex = 2315;
            // 
            // radio14_13
            // 
            this.radio14_13.Location = new System.Drawing.Point(4, 280);
            this.radio14_13.Name = "radio14_13";
            this.radio14_13.Size = new System.Drawing.Size(14, 14);
            this.radio14_13.TabIndex = 2314;
            // 
            // radio13_13
            // 
            this.radio13_13.Location = new System.Drawing.Point(4, 260);
            this.radio13_13.Name = "radio13_13";
            this.radio13_13.Size = new System.Drawing.Size(14, 14);
            this.radio13_13.TabIndex = 2313;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.radio0_14);
            this.groupBox14.Controls.Add(this.radio3_14);
            this.groupBox14.Controls.Add(this.radio2_14);
            this.groupBox14.Controls.Add(this.radio1_14);
            this.groupBox14.Controls.Add(this.radio4_14);
            this.groupBox14.Controls.Add(this.radio8_14);
            this.groupBox14.Controls.Add(this.radio7_14);
            this.groupBox14.Controls.Add(this.radio6_14);
            this.groupBox14.Controls.Add(this.radio5_14);
            this.groupBox14.Controls.Add(this.radio12_14);
            this.groupBox14.Controls.Add(this.radio11_14);
            this.groupBox14.Controls.Add(this.radio10_14);
            this.groupBox14.Controls.Add(this.radio9_14);
            this.groupBox14.Controls.Add(this.radio16_14);
            this.groupBox14.Controls.Add(this.radio15_14);
            this.groupBox14.Controls.Add(this.radio14_14);
            this.groupBox14.Controls.Add(this.radio13_14);
            this.groupBox14.Location = new System.Drawing.Point(485, 42);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(20, 362);
            this.groupBox14.TabIndex = 2400;
            this.groupBox14.TabStop = false;
            // 
            // radio0_14
            // 
            this.radio0_14.Location = new System.Drawing.Point(4, 344);
            this.radio0_14.Name = "radio0_14";
            this.radio0_14.Size = new System.Drawing.Size(14, 14);
            this.radio0_14.TabIndex = 2417;
            // 
            // radio3_14
            // 
            this.radio3_14.Location = new System.Drawing.Point(4, 48);
            this.radio3_14.Name = "radio3_14";
            this.radio3_14.Size = new System.Drawing.Size(14, 14);
            this.radio3_14.TabIndex = 2403;
            // 
            // radio2_14
            // 
            this.radio2_14.Location = new System.Drawing.Point(4, 28);
            this.radio2_14.Name = "radio2_14";
            this.radio2_14.Size = new System.Drawing.Size(14, 14);
            this.radio2_14.TabIndex = 2402;
            // 
            // radio1_14
            // 
            this.radio1_14.Location = new System.Drawing.Point(4, 8);
            this.radio1_14.Name = "radio1_14";
            this.radio1_14.Size = new System.Drawing.Size(14, 14);
            this.radio1_14.TabIndex = 2401;
            // 
            // radio4_14
            // 
            this.radio4_14.Location = new System.Drawing.Point(4, 68);
            this.radio4_14.Name = "radio4_14";
            this.radio4_14.Size = new System.Drawing.Size(14, 14);
            this.radio4_14.TabIndex = 2404;
            // 
            // radio8_14
            // 
            this.radio8_14.Location = new System.Drawing.Point(4, 152);
            this.radio8_14.Name = "radio8_14";
            this.radio8_14.Size = new System.Drawing.Size(14, 14);
            this.radio8_14.TabIndex = 2408;
            // 
            // radio7_14
            // 
            this.radio7_14.Location = new System.Drawing.Point(4, 132);
            this.radio7_14.Name = "radio7_14";
            this.radio7_14.Size = new System.Drawing.Size(14, 14);
            this.radio7_14.TabIndex = 2407;
            // 
            // radio6_14
            // 
            this.radio6_14.Location = new System.Drawing.Point(4, 112);
            this.radio6_14.Name = "radio6_14";
            this.radio6_14.Size = new System.Drawing.Size(14, 14);
            this.radio6_14.TabIndex = 2406;
            // 
            // radio5_14
            // 
            this.radio5_14.Location = new System.Drawing.Point(4, 92);
            this.radio5_14.Name = "radio5_14";
            this.radio5_14.Size = new System.Drawing.Size(14, 14);
            this.radio5_14.TabIndex = 2405;
            // 
            // radio12_14
            // 
            this.radio12_14.Location = new System.Drawing.Point(4, 236);
            this.radio12_14.Name = "radio12_14";
            this.radio12_14.Size = new System.Drawing.Size(14, 14);
            this.radio12_14.TabIndex = 2412;
            // 
            // radio11_14
            // 
            this.radio11_14.Location = new System.Drawing.Point(4, 216);
            this.radio11_14.Name = "radio11_14";
            this.radio11_14.Size = new System.Drawing.Size(14, 14);
            this.radio11_14.TabIndex = 2410;
            // 
            // radio10_14
            // 
            this.radio10_14.Location = new System.Drawing.Point(4, 196);
            this.radio10_14.Name = "radio10_14";
            this.radio10_14.Size = new System.Drawing.Size(14, 14);
            this.radio10_14.TabIndex = 2410;
            // 
            // radio9_14
            // 
            this.radio9_14.Location = new System.Drawing.Point(4, 176);
            this.radio9_14.Name = "radio9_14";
            this.radio9_14.Size = new System.Drawing.Size(14, 14);
            this.radio9_14.TabIndex = 2410;
            // 
            // radio16_14
            // 
            this.radio16_14.Location = new System.Drawing.Point(4, 320);
            this.radio16_14.Name = "radio16_14";
            this.radio16_14.Size = new System.Drawing.Size(14, 14);
            this.radio16_14.TabIndex = 2416;
            // 
            // radio15_14
            // 
            this.radio15_14.Location = new System.Drawing.Point(4, 300);
            this.radio15_14.Name = "radio15_14";
            this.radio15_14.Size = new System.Drawing.Size(14, 14);
            this.radio15_14.TabIndex = 2415;
            // 
            // radio14_14
            // 
            this.radio14_14.Location = new System.Drawing.Point(4, 280);
            this.radio14_14.Name = "radio14_14";
            this.radio14_14.Size = new System.Drawing.Size(14, 14);
            this.radio14_14.TabIndex = 2414;
            // 
            // radio13_14
            // 
            this.radio13_14.Location = new System.Drawing.Point(4, 260);
            this.radio13_14.Name = "radio13_14";
            this.radio13_14.Size = new System.Drawing.Size(14, 14);
            this.radio13_14.TabIndex = 2413;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.radio0_15);
            this.groupBox15.Controls.Add(this.radio3_15);
            this.groupBox15.Controls.Add(this.radio2_15);
            this.groupBox15.Controls.Add(this.radio1_15);
            this.groupBox15.Controls.Add(this.radio4_15);
            this.groupBox15.Controls.Add(this.radio8_15);
            this.groupBox15.Controls.Add(this.radio7_15);
            this.groupBox15.Controls.Add(this.radio6_15);
            this.groupBox15.Controls.Add(this.radio5_15);
            this.groupBox15.Controls.Add(this.radio12_15);
            this.groupBox15.Controls.Add(this.radio11_15);
            this.groupBox15.Controls.Add(this.radio10_15);
            this.groupBox15.Controls.Add(this.radio9_15);
            this.groupBox15.Controls.Add(this.radio16_15);
            this.groupBox15.Controls.Add(this.radio15_15);
            this.groupBox15.Controls.Add(this.radio14_15);
            this.groupBox15.Controls.Add(this.radio13_15);
            this.groupBox15.Location = new System.Drawing.Point(511, 42);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(20, 362);
            this.groupBox15.TabIndex = 2500;
            this.groupBox15.TabStop = false;
            // 
            // radio0_15
            // 
            this.radio0_15.Location = new System.Drawing.Point(4, 344);
            this.radio0_15.Name = "radio0_15";
            this.radio0_15.Size = new System.Drawing.Size(14, 14);
            this.radio0_15.TabIndex = 2517;
            // 
            // radio3_15
            // 
            this.radio3_15.Location = new System.Drawing.Point(4, 48);
            this.radio3_15.Name = "radio3_15";
            this.radio3_15.Size = new System.Drawing.Size(14, 14);
            this.radio3_15.TabIndex = 2503;
            // 
            // radio2_15
            // 
            this.radio2_15.Location = new System.Drawing.Point(4, 28);
            this.radio2_15.Name = "radio2_15";
            this.radio2_15.Size = new System.Drawing.Size(14, 14);
            this.radio2_15.TabIndex = 2502;
            // 
            // radio1_15
            // 
            this.radio1_15.Location = new System.Drawing.Point(4, 8);
            this.radio1_15.Name = "radio1_15";
            this.radio1_15.Size = new System.Drawing.Size(14, 14);
            this.radio1_15.TabIndex = 2501;
            // 
            // radio4_15
            // 
            this.radio4_15.Location = new System.Drawing.Point(4, 68);
            this.radio4_15.Name = "radio4_15";
            this.radio4_15.Size = new System.Drawing.Size(14, 14);
            this.radio4_15.TabIndex = 2504;
            // 
            // radio8_15
            // 
            this.radio8_15.Location = new System.Drawing.Point(4, 152);
            this.radio8_15.Name = "radio8_15";
            this.radio8_15.Size = new System.Drawing.Size(14, 14);
            this.radio8_15.TabIndex = 2508;
            // 
            // radio7_15
            // 
            this.radio7_15.Location = new System.Drawing.Point(4, 132);
            this.radio7_15.Name = "radio7_15";
            this.radio7_15.Size = new System.Drawing.Size(14, 14);
            this.radio7_15.TabIndex = 2507;
            // 
            // radio6_15
            // 
            this.radio6_15.Location = new System.Drawing.Point(4, 112);
            this.radio6_15.Name = "radio6_15";
            this.radio6_15.Size = new System.Drawing.Size(14, 14);
            this.radio6_15.TabIndex = 2506;
            // 
            // radio5_15
            // 
            this.radio5_15.Location = new System.Drawing.Point(4, 92);
            this.radio5_15.Name = "radio5_15";
            this.radio5_15.Size = new System.Drawing.Size(14, 14);
            this.radio5_15.TabIndex = 2505;
            // 
            // radio12_15
            // 
            this.radio12_15.Location = new System.Drawing.Point(4, 236);
            this.radio12_15.Name = "radio12_15";
            this.radio12_15.Size = new System.Drawing.Size(14, 14);
            this.radio12_15.TabIndex = 2512;
            // 
            // radio11_15
            // 
            this.radio11_15.Location = new System.Drawing.Point(4, 216);
            this.radio11_15.Name = "radio11_15";
            this.radio11_15.Size = new System.Drawing.Size(14, 14);
            this.radio11_15.TabIndex = 2511;
            // 
            // radio10_15
            // 
            this.radio10_15.Location = new System.Drawing.Point(4, 196);
            this.radio10_15.Name = "radio10_15";
            this.radio10_15.Size = new System.Drawing.Size(14, 14);
            this.radio10_15.TabIndex = 2510;
            // 
            // radio9_15
            // 
            this.radio9_15.Location = new System.Drawing.Point(4, 176);
            this.radio9_15.Name = "radio9_15";
            this.radio9_15.Size = new System.Drawing.Size(14, 14);
            this.radio9_15.TabIndex = 2509;
            // 
            // radio16_15
            // 
            this.radio16_15.Location = new System.Drawing.Point(4, 320);
            this.radio16_15.Name = "radio16_15";
            this.radio16_15.Size = new System.Drawing.Size(14, 14);
            this.radio16_15.TabIndex = 2516;
            // 
            // radio15_15
            // 
            this.radio15_15.Location = new System.Drawing.Point(4, 300);
            this.radio15_15.Name = "radio15_15";
            this.radio15_15.Size = new System.Drawing.Size(14, 14);
            this.radio15_15.TabIndex = 2515;
            // 
            // radio14_15
            // 
            this.radio14_15.Location = new System.Drawing.Point(4, 280);
            this.radio14_15.Name = "radio14_15";
            this.radio14_15.Size = new System.Drawing.Size(14, 14);
            this.radio14_15.TabIndex = 2514;
            // 
            // radio13_15
            // 
            this.radio13_15.Location = new System.Drawing.Point(4, 260);
            this.radio13_15.Name = "radio13_15";
            this.radio13_15.Size = new System.Drawing.Size(14, 14);
            this.radio13_15.TabIndex = 2513;
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.radio0_16);
            this.groupBox16.Controls.Add(this.radio3_16);
            this.groupBox16.Controls.Add(this.radio2_16);
            this.groupBox16.Controls.Add(this.radio1_16);
            this.groupBox16.Controls.Add(this.radio4_16);
            this.groupBox16.Controls.Add(this.radio8_16);
            this.groupBox16.Controls.Add(this.radio7_16);
            this.groupBox16.Controls.Add(this.radio6_16);
            this.groupBox16.Controls.Add(this.radio5_16);
            this.groupBox16.Controls.Add(this.radio12_16);
            this.groupBox16.Controls.Add(this.radio11_16);
            this.groupBox16.Controls.Add(this.radio10_16);
            this.groupBox16.Controls.Add(this.radio9_16);
            this.groupBox16.Controls.Add(this.radio16_116);
            this.groupBox16.Controls.Add(this.radio15_16);
            this.groupBox16.Controls.Add(this.radio14_16);
            this.groupBox16.Controls.Add(this.radio13_16);
            this.groupBox16.Location = new System.Drawing.Point(537, 42);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(20, 362);
            this.groupBox16.TabIndex = 2600;
            this.groupBox16.TabStop = false;
            // 
            // radio0_16
            // 
            this.radio0_16.Location = new System.Drawing.Point(4, 344);
            this.radio0_16.Name = "radio0_16";
            this.radio0_16.Size = new System.Drawing.Size(14, 14);
            this.radio0_16.TabIndex = 2617;
            // 
            // radio3_16
            // 
            this.radio3_16.Location = new System.Drawing.Point(4, 48);
            this.radio3_16.Name = "radio3_16";
            this.radio3_16.Size = new System.Drawing.Size(14, 14);
            this.radio3_16.TabIndex = 2603;
            // 
            // radio2_16
            // 
            this.radio2_16.Location = new System.Drawing.Point(4, 28);
            this.radio2_16.Name = "radio2_16";
            this.radio2_16.Size = new System.Drawing.Size(14, 14);
            this.radio2_16.TabIndex = 2602;
            // 
            // radio1_16
            // 
            this.radio1_16.Location = new System.Drawing.Point(4, 8);
            this.radio1_16.Name = "radio1_16";
            this.radio1_16.Size = new System.Drawing.Size(14, 14);
            this.radio1_16.TabIndex = 2601;
            // 
            // radio4_16
            // 
            this.radio4_16.Location = new System.Drawing.Point(4, 68);
            this.radio4_16.Name = "radio4_16";
            this.radio4_16.Size = new System.Drawing.Size(14, 14);
            this.radio4_16.TabIndex = 2604;
            // 
            // radio8_16
            // 
            this.radio8_16.Location = new System.Drawing.Point(4, 152);
            this.radio8_16.Name = "radio8_16";
            this.radio8_16.Size = new System.Drawing.Size(14, 14);
            this.radio8_16.TabIndex = 2608;
            // 
            // radio7_16
            // 
            this.radio7_16.Location = new System.Drawing.Point(4, 132);
            this.radio7_16.Name = "radio7_16";
            this.radio7_16.Size = new System.Drawing.Size(14, 14);
            this.radio7_16.TabIndex = 2607;
            // 
            // radio6_16
            // 
            this.radio6_16.Location = new System.Drawing.Point(4, 112);
            this.radio6_16.Name = "radio6_16";
            this.radio6_16.Size = new System.Drawing.Size(14, 14);
            this.radio6_16.TabIndex = 2606;
            // 
            // radio5_16
            // 
            this.radio5_16.Location = new System.Drawing.Point(4, 92);
            this.radio5_16.Name = "radio5_16";
            this.radio5_16.Size = new System.Drawing.Size(14, 14);
            this.radio5_16.TabIndex = 2605;
            // 
            // radio12_16
            // 
            this.radio12_16.Location = new System.Drawing.Point(4, 236);
            this.radio12_16.Name = "radio12_16";
            this.radio12_16.Size = new System.Drawing.Size(14, 14);
            this.radio12_16.TabIndex = 2612;
            // 
            // radio11_16
            // 
            this.radio11_16.Location = new System.Drawing.Point(4, 216);
            this.radio11_16.Name = "radio11_16";
            this.radio11_16.Size = new System.Drawing.Size(14, 14);
            this.radio11_16.TabIndex = 2611;
            // 
            // radio10_16
            // 
            this.radio10_16.Location = new System.Drawing.Point(4, 196);
            this.radio10_16.Name = "radio10_16";
            this.radio10_16.Size = new System.Drawing.Size(14, 14);
            this.radio10_16.TabIndex = 2610;
            // 
            // radio9_16
            // 
            this.radio9_16.Location = new System.Drawing.Point(4, 176);
            this.radio9_16.Name = "radio9_16";
            this.radio9_16.Size = new System.Drawing.Size(14, 14);
            this.radio9_16.TabIndex = 2609;
            // 
            // radio16_116
            // 
            this.radio16_116.Location = new System.Drawing.Point(4, 320);
            this.radio16_116.Name = "radio16_116";
            this.radio16_116.Size = new System.Drawing.Size(14, 14);
            this.radio16_116.TabIndex = 2616;
            // 
            // radio15_16
            // 
            this.radio15_16.Location = new System.Drawing.Point(4, 300);
            this.radio15_16.Name = "radio15_16";
            this.radio15_16.Size = new System.Drawing.Size(14, 14);
            this.radio15_16.TabIndex = 2615;
            // 
            // radio14_16
            // 
            this.radio14_16.Location = new System.Drawing.Point(4, 280);
            this.radio14_16.Name = "radio14_16";
            this.radio14_16.Size = new System.Drawing.Size(14, 14);
            this.radio14_16.TabIndex = 2614;
            // 
            // radio13_16
            // 
            this.radio13_16.Location = new System.Drawing.Point(4, 260);
            this.radio13_16.Name = "radio13_16";
            this.radio13_16.Size = new System.Drawing.Size(14, 14);
            this.radio13_16.TabIndex = 2613;
            // 
            // panelOutText1_4
            // 
            this.panelOutText1_4.Controls.Add(this.textBoxOut4);
            this.panelOutText1_4.Controls.Add(this.textBoxOut3);
            this.panelOutText1_4.Controls.Add(this.textBoxOut2);
            this.panelOutText1_4.Controls.Add(this.textBoxOut1);
            this.panelOutText1_4.Location = new System.Drawing.Point(116, 406);
            this.panelOutText1_4.Name = "panelOutText1_4";
            this.panelOutText1_4.Size = new System.Drawing.Size(126, 44);
            this.panelOutText1_4.TabIndex = 10;
            // 
            // textBoxOut4
            // 
            this.textBoxOut4.Location = new System.Drawing.Point(68, 22);
            this.textBoxOut4.Name = "textBoxOut4";
            this.textBoxOut4.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut4.TabIndex = 204;
            this.textBoxOut4.Tag = "outName4";
            this.textBoxOut4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut3
            // 
            this.textBoxOut3.Location = new System.Drawing.Point(54, 0);
            this.textBoxOut3.Name = "textBoxOut3";
            this.textBoxOut3.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut3.TabIndex = 203;
            this.textBoxOut3.Tag = "outName3";
            this.textBoxOut3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut2
            // 
            this.textBoxOut2.Location = new System.Drawing.Point(16, 22);
            this.textBoxOut2.Name = "textBoxOut2";
            this.textBoxOut2.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut2.TabIndex = 202;
            this.textBoxOut2.Tag = "outName2";
            this.textBoxOut2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut1
            // 
            this.textBoxOut1.Location = new System.Drawing.Point(2, 0);
            this.textBoxOut1.Name = "textBoxOut1";
            this.textBoxOut1.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut1.TabIndex = 201;
            this.textBoxOut1.Tag = "outName1";
            this.textBoxOut1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutText5_8
            // 
            this.panelOutText5_8.Controls.Add(this.textBoxOut5);
            this.panelOutText5_8.Controls.Add(this.textBoxOut8);
            this.panelOutText5_8.Controls.Add(this.textBoxOut7);
            this.panelOutText5_8.Controls.Add(this.textBoxOut6);
            this.panelOutText5_8.Location = new System.Drawing.Point(230, 406);
            this.panelOutText5_8.Name = "panelOutText5_8";
            this.panelOutText5_8.Size = new System.Drawing.Size(126, 44);
            this.panelOutText5_8.TabIndex = 12;
            // 
            // textBoxOut5
            // 
            this.textBoxOut5.Location = new System.Drawing.Point(2, 0);
            this.textBoxOut5.Name = "textBoxOut5";
            this.textBoxOut5.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut5.TabIndex = 205;
            this.textBoxOut5.Tag = "outName5";
            this.textBoxOut5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut8
            // 
            this.textBoxOut8.Location = new System.Drawing.Point(68, 22);
            this.textBoxOut8.Name = "textBoxOut8";
            this.textBoxOut8.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut8.TabIndex = 208;
            this.textBoxOut8.Tag = "outName8";
            this.textBoxOut8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut7
            // 
            this.textBoxOut7.Location = new System.Drawing.Point(54, 0);
            this.textBoxOut7.Name = "textBoxOut7";
            this.textBoxOut7.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut7.TabIndex = 207;
            this.textBoxOut7.Tag = "outName7";
            this.textBoxOut7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut6
            // 
            this.textBoxOut6.Location = new System.Drawing.Point(16, 22);
            this.textBoxOut6.Name = "textBoxOut6";
            this.textBoxOut6.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut6.TabIndex = 206;
            this.textBoxOut6.Tag = "outName6";
            this.textBoxOut6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutText9_12
            // 
            this.panelOutText9_12.Controls.Add(this.textBoxOut9);
            this.panelOutText9_12.Controls.Add(this.textBoxOut12);
            this.panelOutText9_12.Controls.Add(this.textBoxOut11);
            this.panelOutText9_12.Controls.Add(this.textBoxOut10);
            this.panelOutText9_12.Location = new System.Drawing.Point(344, 406);
            this.panelOutText9_12.Name = "panelOutText9_12";
            this.panelOutText9_12.Size = new System.Drawing.Size(126, 44);
            this.panelOutText9_12.TabIndex = 13;
            // 
            // textBoxOut9
            // 
            this.textBoxOut9.Location = new System.Drawing.Point(2, 0);
            this.textBoxOut9.Name = "textBoxOut9";
            this.textBoxOut9.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut9.TabIndex = 209;
            this.textBoxOut9.Tag = "outName9";
            this.textBoxOut9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut12
            // 
            this.textBoxOut12.Location = new System.Drawing.Point(68, 22);
            this.textBoxOut12.Name = "textBoxOut12";
            this.textBoxOut12.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut12.TabIndex = 212;
            this.textBoxOut12.Tag = "outName12";
            this.textBoxOut12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut11
            // 
            this.textBoxOut11.Location = new System.Drawing.Point(54, 0);
            this.textBoxOut11.Name = "textBoxOut11";
            this.textBoxOut11.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut11.TabIndex = 211;
            this.textBoxOut11.Tag = "outName11";
            this.textBoxOut11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut10
            // 
            this.textBoxOut10.Location = new System.Drawing.Point(16, 22);
            this.textBoxOut10.Name = "textBoxOut10";
            this.textBoxOut10.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut10.TabIndex = 210;
            this.textBoxOut10.Tag = "outName10";
            this.textBoxOut10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelOutText13_16
            // 
            this.panelOutText13_16.Controls.Add(this.textBoxOut13);
            this.panelOutText13_16.Controls.Add(this.textBoxOut16);
            this.panelOutText13_16.Controls.Add(this.textBoxOut15);
            this.panelOutText13_16.Controls.Add(this.textBoxOut14);
            this.panelOutText13_16.Location = new System.Drawing.Point(458, 406);
            this.panelOutText13_16.Name = "panelOutText13_16";
            this.panelOutText13_16.Size = new System.Drawing.Size(126, 44);
            this.panelOutText13_16.TabIndex = 14;
            // 
            // textBoxOut13
            // 
            this.textBoxOut13.Location = new System.Drawing.Point(2, 0);
            this.textBoxOut13.Name = "textBoxOut13";
            this.textBoxOut13.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut13.TabIndex = 213;
            this.textBoxOut13.Tag = "outName13";
            this.textBoxOut13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut16
            // 
            this.textBoxOut16.Location = new System.Drawing.Point(68, 22);
            this.textBoxOut16.Name = "textBoxOut16";
            this.textBoxOut16.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut16.TabIndex = 216;
            this.textBoxOut16.Tag = "outName16";
            this.textBoxOut16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut15
            // 
            this.textBoxOut15.Location = new System.Drawing.Point(54, 0);
            this.textBoxOut15.Name = "textBoxOut15";
            this.textBoxOut15.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut15.TabIndex = 215;
            this.textBoxOut15.Tag = "outName15";
            this.textBoxOut15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOut14
            // 
            this.textBoxOut14.Location = new System.Drawing.Point(16, 22);
            this.textBoxOut14.Name = "textBoxOut14";
            this.textBoxOut14.Size = new System.Drawing.Size(46, 20);
            this.textBoxOut14.TabIndex = 214;
            this.textBoxOut14.Tag = "outName14";
            this.textBoxOut14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // RouterForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(580, 502);
            this.Name = "RouterForm";
            this.Text = "RouterForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelInLabel1_4.ResumeLayout(false);
            this.panelInText1_4.ResumeLayout(false);
            this.panelInText1_4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panelOutLabel1_4.ResumeLayout(false);
            this.panelInText5_8.ResumeLayout(false);
            this.panelInText5_8.PerformLayout();
            this.panelInLabel5_8.ResumeLayout(false);
            this.panelInText9_12.ResumeLayout(false);
            this.panelInText9_12.PerformLayout();
            this.panelInLabel9_12.ResumeLayout(false);
            this.panelInText13_16.ResumeLayout(false);
            this.panelInText13_16.PerformLayout();
            this.panelInLabel13_16.ResumeLayout(false);
            this.panelOutLabel5_8.ResumeLayout(false);
            this.panelOutLabel13_16.ResumeLayout(false);
            this.panelOutLabel9_12.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.panelOutText1_4.ResumeLayout(false);
            this.panelOutText1_4.PerformLayout();
            this.panelOutText5_8.ResumeLayout(false);
            this.panelOutText5_8.PerformLayout();
            this.panelOutText9_12.ResumeLayout(false);
            this.panelOutText9_12.PerformLayout();
            this.panelOutText13_16.ResumeLayout(false);
            this.panelOutText13_16.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
