/*
 * Declares the controls of the router form as private fields: sixteen numbered input text boxes
 * with labels, sixteen numbered output text boxes with labels, sixteen panels that group them in
 * blocks of four, 272 radio buttons named by two numbers, twenty group boxes and a few unnumbered
 * labels. The class body holds only these declarations, so every field starts null, as any C#
 * reference field does, and must be assigned before it is used. Because the fields are private,
 * only RouterForm's own members can reach them, not AbstractForm or any other class.
 */
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.Creator;


namespace Norvivex.Creator.Forms
{
	public partial class RouterForm : AbstractForm
	{
		// identifiers for Router labels
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Like label4, these have no In or Out prefix and no link by name to the numbered router
		/// controls. Their declared order of 4, 5, 7, 6 does not matter: WinForms takes layout, tab
		/// order and drawing order from how controls are added and from their properties, never
		/// from the order of field declarations, so sorting these lines changes nothing at run
		/// time.
		/// </summary>
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;

		// identifiers for the Router labels and text boxes
		private System.Windows.Forms.Label labelIn1;
		/// <summary>
		/// textBoxIn1 to textBoxIn16 and labelIn1 to labelIn16 make sixteen pairs matched only by
		/// the number in their names. That is the same 1 to 16 range used by the first number of
		/// the radio button names, and nothing here ties a box to its label except that shared
		/// number.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxIn1;
		private System.Windows.Forms.TextBox textBoxIn2;
		private System.Windows.Forms.Label labelIn2;
		/// <summary>
		/// Panel names end in a block of four indices: 1_4, 5_8, 9_12 or 13_16. Each of the four
		/// kinds (InLabel, InText, OutLabel, OutText) has one panel per block, sixteen in all. A
		/// panel's children hide when it is hidden and are disabled when it is disabled, and a
		/// child's Location is measured from the panel's top-left corner, not the form's.
		/// </summary>
		private System.Windows.Forms.Panel panelInLabel1_4;
		private System.Windows.Forms.Label labelIn4;
		private System.Windows.Forms.Label labelIn3;
		/// <summary>
		/// The Text of these boxes returns an empty string, not null, when nothing has been
		/// entered, so code reading them has to handle empty text rather than null.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxIn3;
		private System.Windows.Forms.TextBox textBoxIn4;
		private System.Windows.Forms.Panel panelInText1_4;
		
		// identifiers for Router labels 
		private System.Windows.Forms.Panel panelOutLabel1_4;

		// identifiers for the Router labels and text boxes
		private System.Windows.Forms.Panel panelInText5_8;
		/// <summary>
		/// Within each block the fields are declared out of index order, 8, 5, 6, 7 here. No array
		/// or list collects them, so any code that treats all sixteen alike has to name each field,
		/// and adding an index means a new field plus a change to every statement that names the
		/// others.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxIn8;
		private System.Windows.Forms.TextBox textBoxIn5;
		private System.Windows.Forms.TextBox textBoxIn6;
		private System.Windows.Forms.TextBox textBoxIn7;
		private System.Windows.Forms.Panel panelInLabel5_8;
		private System.Windows.Forms.Label labelIn5;
		private System.Windows.Forms.Label labelIn8;
		private System.Windows.Forms.Label labelIn6;
		private System.Windows.Forms.Label labelIn7;

		// identifiers for Router labels 
		private System.Windows.Forms.Label labelOut1;
		/// <summary>
		/// labelOut1 to labelOut16 share their index with textBoxOut1 to textBoxOut16, declared
		/// near the end, just as the In labels pair with the In text boxes.
		/// </summary>
		private System.Windows.Forms.Label labelOut4;
		private System.Windows.Forms.Label labelOut2;
		private System.Windows.Forms.Label labelOut3;

		// identifiers for the Router labels and text boxes
		private System.Windows.Forms.Panel panelInText9_12;
		/// <summary>
		/// This is the third input block, indices 9 to 12, declared 12, 9, 10, 11 after its panel
		/// panelInText9_12. Its label panel, panelInLabel9_12, is declared near the end instead,
		/// which has no effect since declaration order does not matter.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxIn12;
		private System.Windows.Forms.TextBox textBoxIn9;
		private System.Windows.Forms.TextBox textBoxIn10;
		private System.Windows.Forms.TextBox textBoxIn11;
		private System.Windows.Forms.Label labelIn9;
		private System.Windows.Forms.Label labelIn12;
		private System.Windows.Forms.Label labelIn10;
		private System.Windows.Forms.Label labelIn11;
		/// <summary>
		/// This is the fourth input block, indices 13 to 16. Together the four input blocks give
		/// exactly one textBoxIn and one labelIn for each index from 1 to 16.
		/// </summary>
		private System.Windows.Forms.Panel panelInText13_16;
		private System.Windows.Forms.TextBox textBoxIn16;
		private System.Windows.Forms.TextBox textBoxIn13;
		private System.Windows.Forms.TextBox textBoxIn14;
		private System.Windows.Forms.TextBox textBoxIn15;
		private System.Windows.Forms.Label labelIn13;
		private System.Windows.Forms.Label labelIn16;
		private System.Windows.Forms.Label labelIn14;
		private System.Windows.Forms.Label labelIn15;

		// identifier for radio buttonss
		private System.Windows.Forms.RadioButton radio3_1;
		/// <summary>
		/// Radio buttons are named radioX_Y; for example radio3_1 has first number X = 3 and second
		/// number Y = 1. Counting every radio field in the class gives 272: sixteen named radio0_1
		/// to radio0_16 and 256 with a first number from 1 to 16.
		/// </summary>
		private System.Windows.Forms.RadioButton radio2_1;
		private System.Windows.Forms.RadioButton radio1_1;
		private System.Windows.Forms.RadioButton radio4_1;
		/// <summary>
		/// groupLine1 to groupLine4 and groupBox1 to groupBox16 are the twenty GroupBox fields.
		/// WinForms makes auto-check radio buttons exclusive only among siblings in the same
		/// container, so the box each radio button is added to, not its name, decides which others
		/// it unchecks when it becomes checked.
		/// </summary>
		private System.Windows.Forms.GroupBox groupLine1;
		private System.Windows.Forms.GroupBox groupLine2;
		private System.Windows.Forms.GroupBox groupLine3;
		private System.Windows.Forms.GroupBox groupLine4;

		// identifier for radio button label
		private System.Windows.Forms.Label labelOFF;

		// identifiers for Router labels 
		private System.Windows.Forms.Panel panelOutLabel5_8;
		/// <summary>
		/// This is the second output label block, indices 5 to 8, declared 5, 8, 6, 7. With the
		/// blocks for 1 to 4, 9 to 12 and 13 to 16 it gives one labelOut for each index from 1 to
		/// 16.
		/// </summary>
		private System.Windows.Forms.Label labelOut5;
		private System.Windows.Forms.Label labelOut8;
		private System.Windows.Forms.Label labelOut6;
		private System.Windows.Forms.Label labelOut7;

		// identifiers for Router labels 
		private System.Windows.Forms.Panel panelOutLabel13_16;
		/// <summary>
		/// The 13 to 16 output label block is declared before the 9 to 12 block; as with every
		/// field here, that order has no effect.
		/// </summary>
		private System.Windows.Forms.Label labelOut13;
		private System.Windows.Forms.Label labelOut16;
		private System.Windows.Forms.Label labelOut14;
		private System.Windows.Forms.Label labelOut15;

		// identifiers for Router labels 
		private System.Windows.Forms.Panel panelOutLabel9_12;
		private System.Windows.Forms.Label labelOut9;
		private System.Windows.Forms.Label labelOut12;
		private System.Windows.Forms.Label labelOut10;
		private System.Windows.Forms.Label labelOut11;

		// identifier for radio buttonss
		private System.Windows.Forms.RadioButton radio8_1;
		/// <summary>
		/// Each RadioButton starts with Checked false, so a group shows nothing selected until a
		/// button is clicked or set in code.
		/// </summary>
		private System.Windows.Forms.RadioButton radio7_1;
		private System.Windows.Forms.RadioButton radio6_1;
		private System.Windows.Forms.RadioButton radio5_1;
		private System.Windows.Forms.RadioButton radio12_1;
		private System.Windows.Forms.RadioButton radio11_1;
		private System.Windows.Forms.RadioButton radio10_1;
		private System.Windows.Forms.RadioButton radio9_1;
		private System.Windows.Forms.RadioButton radio16_1;
		private System.Windows.Forms.RadioButton radio15_1;
		private System.Windows.Forms.RadioButton radio14_1;
		private System.Windows.Forms.RadioButton radio13_1;
		/// <summary>
		/// Every run of sixteen shares one declaration order of first numbers: 3, 2, 1, 4, 8, 7, 6,
		/// 5, 12, 11, 10, 9, 16, 15, 14, 13. So radio5_2 is the eighth field of this run, counting
		/// from radio3_2.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_2;
		private System.Windows.Forms.RadioButton radio2_2;
		private System.Windows.Forms.RadioButton radio1_2;
		private System.Windows.Forms.RadioButton radio4_2;
		private System.Windows.Forms.RadioButton radio8_2;
		private System.Windows.Forms.RadioButton radio7_2;
		private System.Windows.Forms.RadioButton radio6_2;
		private System.Windows.Forms.RadioButton radio5_2;
		private System.Windows.Forms.RadioButton radio12_2;
		private System.Windows.Forms.RadioButton radio11_2;
		private System.Windows.Forms.RadioButton radio10_2;
		private System.Windows.Forms.RadioButton radio9_2;
		private System.Windows.Forms.RadioButton radio16_2;
		private System.Windows.Forms.RadioButton radio15_2;
		private System.Windows.Forms.RadioButton radio14_2;
		private System.Windows.Forms.RadioButton radio13_2;
		/// <summary>
		/// When an auto-check radio button becomes checked, the sibling it unchecks also raises
		/// CheckedChanged. A handler shared by a whole group therefore runs twice per change and
		/// must test Checked to tell the two calls apart.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_3;
		private System.Windows.Forms.RadioButton radio2_3;
		private System.Windows.Forms.RadioButton radio1_3;
		private System.Windows.Forms.RadioButton radio4_3;
		private System.Windows.Forms.RadioButton radio8_3;
		private System.Windows.Forms.RadioButton radio7_3;
		private System.Windows.Forms.RadioButton radio6_3;
		private System.Windows.Forms.RadioButton radio5_3;
		private System.Windows.Forms.RadioButton radio12_3;
		private System.Windows.Forms.RadioButton radio11_3;
		private System.Windows.Forms.RadioButton radio10_3;
		private System.Windows.Forms.RadioButton radio9_3;
		private System.Windows.Forms.RadioButton radio16_3;
		private System.Windows.Forms.RadioButton radio15_3;
		private System.Windows.Forms.RadioButton radio14_3;
		private System.Windows.Forms.RadioButton radio13_3;
		/// <summary>
		/// Setting Checked to true in code unchecks auto-check siblings in the same container just
		/// as a click does. Setting the checked one to false leaves its container with no button
		/// checked.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_4;
		private System.Windows.Forms.RadioButton radio2_4;
		private System.Windows.Forms.RadioButton radio1_4;
		private System.Windows.Forms.RadioButton radio4_4;
		private System.Windows.Forms.RadioButton radio8_4;
		private System.Windows.Forms.RadioButton radio7_4;
		private System.Windows.Forms.RadioButton radio6_4;
		private System.Windows.Forms.RadioButton radio5_4;
		private System.Windows.Forms.RadioButton radio12_4;
		private System.Windows.Forms.RadioButton radio11_4;
		private System.Windows.Forms.RadioButton radio10_4;
		private System.Windows.Forms.RadioButton radio9_4;
		private System.Windows.Forms.RadioButton radio16_4;
		private System.Windows.Forms.RadioButton radio15_4;
		private System.Windows.Forms.RadioButton radio14_4;
		private System.Windows.Forms.RadioButton radio13_4;
		/// <summary>
		/// Arrow keys move the selection among sibling radio buttons in one container and check
		/// each button they land on, so keyboard use changes Checked just as the mouse does.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_5;
		private System.Windows.Forms.RadioButton radio2_5;
		private System.Windows.Forms.RadioButton radio1_5;
		private System.Windows.Forms.RadioButton radio4_5;
		private System.Windows.Forms.RadioButton radio8_5;
		private System.Windows.Forms.RadioButton radio7_5;
		private System.Windows.Forms.RadioButton radio6_5;
		private System.Windows.Forms.RadioButton radio5_5;
		private System.Windows.Forms.RadioButton radio12_5;
		private System.Windows.Forms.RadioButton radio11_5;
		private System.Windows.Forms.RadioButton radio10_5;
		private System.Windows.Forms.RadioButton radio9_5;
		private System.Windows.Forms.RadioButton radio16_5;
		private System.Windows.Forms.RadioButton radio15_5;
		private System.Windows.Forms.RadioButton radio14_5;
		private System.Windows.Forms.RadioButton radio13_5;
		/// <summary>
		/// The run for second number 6 holds sixteen fields, one for each first number from 1 to
		/// 16.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_6;
		private System.Windows.Forms.RadioButton radio2_6;
		private System.Windows.Forms.RadioButton radio1_6;
		private System.Windows.Forms.RadioButton radio4_6;
		private System.Windows.Forms.RadioButton radio8_6;
		private System.Windows.Forms.RadioButton radio7_6;
		private System.Windows.Forms.RadioButton radio6_6;
		private System.Windows.Forms.RadioButton radio5_6;
		private System.Windows.Forms.RadioButton radio12_6;
		private System.Windows.Forms.RadioButton radio11_6;
		private System.Windows.Forms.RadioButton radio10_6;
		private System.Windows.Forms.RadioButton radio9_6;
		private System.Windows.Forms.RadioButton radio16_6;
		private System.Windows.Forms.RadioButton radio15_6;
		private System.Windows.Forms.RadioButton radio14_6;
		private System.Windows.Forms.RadioButton radio13_6;
		private System.Windows.Forms.RadioButton radio3_7;
		private System.Windows.Forms.RadioButton radio2_7;
		private System.Windows.Forms.RadioButton radio1_7;
		private System.Windows.Forms.RadioButton radio4_7;
		private System.Windows.Forms.RadioButton radio8_7;
		private System.Windows.Forms.RadioButton radio7_7;
		private System.Windows.Forms.RadioButton radio6_7;
		private System.Windows.Forms.RadioButton radio5_7;
		private System.Windows.Forms.RadioButton radio12_7;
		private System.Windows.Forms.RadioButton radio11_7;
		private System.Windows.Forms.RadioButton radio10_7;
		private System.Windows.Forms.RadioButton radio9_7;
		private System.Windows.Forms.RadioButton radio16_7;
		private System.Windows.Forms.RadioButton radio15_7;
		private System.Windows.Forms.RadioButton radio14_7;
		private System.Windows.Forms.RadioButton radio13_7;
		private System.Windows.Forms.RadioButton radio3_8;
		private System.Windows.Forms.RadioButton radio2_8;
		private System.Windows.Forms.RadioButton radio1_8;
		private System.Windows.Forms.RadioButton radio4_8;
		private System.Windows.Forms.RadioButton radio8_8;
		private System.Windows.Forms.RadioButton radio7_8;
		private System.Windows.Forms.RadioButton radio6_8;
		private System.Windows.Forms.RadioButton radio5_8;
		private System.Windows.Forms.RadioButton radio12_8;
		private System.Windows.Forms.RadioButton radio11_8;
		private System.Windows.Forms.RadioButton radio10_8;
		private System.Windows.Forms.RadioButton radio9_8;
		private System.Windows.Forms.RadioButton radio16_8;
		private System.Windows.Forms.RadioButton radio15_8;
		private System.Windows.Forms.RadioButton radio14_8;
		private System.Windows.Forms.RadioButton radio13_8;
		/// <summary>
		/// The runs for second numbers 1 to 8 above this line hold 128 fields, eight runs of
		/// sixteen.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_9;
		private System.Windows.Forms.RadioButton radio2_9;
		private System.Windows.Forms.RadioButton radio1_9;
		private System.Windows.Forms.RadioButton radio4_9;
		private System.Windows.Forms.RadioButton radio8_9;
		private System.Windows.Forms.RadioButton radio7_9;
		private System.Windows.Forms.RadioButton radio6_9;
		private System.Windows.Forms.RadioButton radio5_9;
		private System.Windows.Forms.RadioButton radio12_9;
		private System.Windows.Forms.RadioButton radio11_9;
		private System.Windows.Forms.RadioButton radio10_9;
		private System.Windows.Forms.RadioButton radio9_9;
		private System.Windows.Forms.RadioButton radio16_9;
		private System.Windows.Forms.RadioButton radio15_9;
		private System.Windows.Forms.RadioButton radio14_9;
		private System.Windows.Forms.RadioButton radio13_9;
		private System.Windows.Forms.RadioButton radio3_10;
		private System.Windows.Forms.RadioButton radio2_10;
		private System.Windows.Forms.RadioButton radio1_10;
		private System.Windows.Forms.RadioButton radio4_10;
		private System.Windows.Forms.RadioButton radio8_10;
		private System.Windows.Forms.RadioButton radio7_10;
		private System.Windows.Forms.RadioButton radio6_10;
		private System.Windows.Forms.RadioButton radio5_10;
		private System.Windows.Forms.RadioButton radio12_10;
		private System.Windows.Forms.RadioButton radio11_10;
		private System.Windows.Forms.RadioButton radio10_10;
		private System.Windows.Forms.RadioButton radio9_10;
		private System.Windows.Forms.RadioButton radio16_10;
		private System.Windows.Forms.RadioButton radio15_10;
		private System.Windows.Forms.RadioButton radio14_10;
		private System.Windows.Forms.RadioButton radio13_10;
		private System.Windows.Forms.RadioButton radio3_11;
		private System.Windows.Forms.RadioButton radio2_11;
		private System.Windows.Forms.RadioButton radio1_11;
		private System.Windows.Forms.RadioButton radio4_11;
		private System.Windows.Forms.RadioButton radio8_11;
		private System.Windows.Forms.RadioButton radio7_11;
		private System.Windows.Forms.RadioButton radio6_11;
		private System.Windows.Forms.RadioButton radio5_11;
		private System.Windows.Forms.RadioButton radio12_11;
		private System.Windows.Forms.RadioButton radio11_11;
		private System.Windows.Forms.RadioButton radio10_11;
		private System.Windows.Forms.RadioButton radio9_11;
		private System.Windows.Forms.RadioButton radio16_11;
		private System.Windows.Forms.RadioButton radio15_11;
		private System.Windows.Forms.RadioButton radio14_11;
		private System.Windows.Forms.RadioButton radio13_11;
		private System.Windows.Forms.RadioButton radio3_12;
		private System.Windows.Forms.RadioButton radio2_12;
		private System.Windows.Forms.RadioButton radio1_12;
		private System.Windows.Forms.RadioButton radio4_12;
		private System.Windows.Forms.RadioButton radio8_12;
		private System.Windows.Forms.RadioButton radio7_12;
		private System.Windows.Forms.RadioButton radio6_12;
		private System.Windows.Forms.RadioButton radio5_12;
		private System.Windows.Forms.RadioButton radio12_12;
		private System.Windows.Forms.RadioButton radio11_12;
		private System.Windows.Forms.RadioButton radio10_12;
		private System.Windows.Forms.RadioButton radio9_12;
		private System.Windows.Forms.RadioButton radio16_12;
		private System.Windows.Forms.RadioButton radio15_12;
		private System.Windows.Forms.RadioButton radio14_12;
		private System.Windows.Forms.RadioButton radio13_12;
		/// <summary>
		/// The runs for second numbers 1 to 12 above this line hold 192 fields; four runs of
		/// sixteen remain.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_13;
		private System.Windows.Forms.RadioButton radio2_13;
		private System.Windows.Forms.RadioButton radio1_13;
		private System.Windows.Forms.RadioButton radio4_13;
		private System.Windows.Forms.RadioButton radio8_13;
		private System.Windows.Forms.RadioButton radio7_13;
		private System.Windows.Forms.RadioButton radio6_13;
		private System.Windows.Forms.RadioButton radio5_13;
		private System.Windows.Forms.RadioButton radio12_13;
		private System.Windows.Forms.RadioButton radio11_13;
		private System.Windows.Forms.RadioButton radio10_13;
		private System.Windows.Forms.RadioButton radio9_13;
		private System.Windows.Forms.RadioButton radio16_13;
		private System.Windows.Forms.RadioButton radio15_13;
		private System.Windows.Forms.RadioButton radio14_13;
		private System.Windows.Forms.RadioButton radio13_13;
		private System.Windows.Forms.RadioButton radio3_14;
		private System.Windows.Forms.RadioButton radio2_14;
		private System.Windows.Forms.RadioButton radio1_14;
		private System.Windows.Forms.RadioButton radio4_14;
		private System.Windows.Forms.RadioButton radio8_14;
		private System.Windows.Forms.RadioButton radio7_14;
		private System.Windows.Forms.RadioButton radio6_14;
		private System.Windows.Forms.RadioButton radio5_14;
		private System.Windows.Forms.RadioButton radio12_14;
		private System.Windows.Forms.RadioButton radio11_14;
		private System.Windows.Forms.RadioButton radio10_14;
		private System.Windows.Forms.RadioButton radio9_14;
		private System.Windows.Forms.RadioButton radio16_14;
		private System.Windows.Forms.RadioButton radio15_14;
		private System.Windows.Forms.RadioButton radio14_14;
		private System.Windows.Forms.RadioButton radio13_14;
		private System.Windows.Forms.RadioButton radio3_15;
		private System.Windows.Forms.RadioButton radio2_15;
		private System.Windows.Forms.RadioButton radio1_15;
		private System.Windows.Forms.RadioButton radio4_15;
		private System.Windows.Forms.RadioButton radio8_15;
		private System.Windows.Forms.RadioButton radio7_15;
		private System.Windows.Forms.RadioButton radio6_15;
		private System.Windows.Forms.RadioButton radio5_15;
		private System.Windows.Forms.RadioButton radio12_15;
		private System.Windows.Forms.RadioButton radio11_15;
		private System.Windows.Forms.RadioButton radio10_15;
		private System.Windows.Forms.RadioButton radio9_15;
		private System.Windows.Forms.RadioButton radio16_15;
		private System.Windows.Forms.RadioButton radio15_15;
		private System.Windows.Forms.RadioButton radio14_15;
		private System.Windows.Forms.RadioButton radio13_15;
		/// <summary>
		/// After this run the 256 radio fields with first numbers 1 to 16 are complete; radio0_1 to
		/// radio0_16 further down add the remaining sixteen.
		/// </summary>
		private System.Windows.Forms.RadioButton radio3_16;
		private System.Windows.Forms.RadioButton radio2_16;
		private System.Windows.Forms.RadioButton radio1_16;
		private System.Windows.Forms.RadioButton radio4_16;
		private System.Windows.Forms.RadioButton radio8_16;
		private System.Windows.Forms.RadioButton radio7_16;
		private System.Windows.Forms.RadioButton radio6_16;
		private System.Windows.Forms.RadioButton radio5_16;
		private System.Windows.Forms.RadioButton radio12_16;
		private System.Windows.Forms.RadioButton radio11_16;
		private System.Windows.Forms.RadioButton radio10_16;
		private System.Windows.Forms.RadioButton radio9_16;
		private System.Windows.Forms.RadioButton radio16_116;
		private System.Windows.Forms.RadioButton radio15_16;
		private System.Windows.Forms.RadioButton radio14_16;
		private System.Windows.Forms.RadioButton radio13_16;
		/// <summary>
		/// groupBox1 to groupBox16 match the sixteen second numbers only in count. Which buttons
		/// each box holds depends on which container's Controls each button is added to, not on any
		/// name.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.GroupBox groupBox14;
		private System.Windows.Forms.GroupBox groupBox15;
		private System.Windows.Forms.GroupBox groupBox16;

		/// <summary>
		/// radio0_1 to radio0_16 are the only radio buttons with first number 0, one for each
		/// second number from 1 to 16, and they are declared apart from the 256 above.
		/// </summary>
		private System.Windows.Forms.RadioButton radio0_1;
		private System.Windows.Forms.RadioButton radio0_2;
		private System.Windows.Forms.RadioButton radio0_3;
		private System.Windows.Forms.RadioButton radio0_4;
		private System.Windows.Forms.RadioButton radio0_5;
		private System.Windows.Forms.RadioButton radio0_6;
		private System.Windows.Forms.RadioButton radio0_7;
		private System.Windows.Forms.RadioButton radio0_8;
		private System.Windows.Forms.RadioButton radio0_9;
		private System.Windows.Forms.RadioButton radio0_10;
		private System.Windows.Forms.RadioButton radio0_11;
		private System.Windows.Forms.RadioButton radio0_12;
		private System.Windows.Forms.RadioButton radio0_13;
		private System.Windows.Forms.RadioButton radio0_14;
		private System.Windows.Forms.RadioButton radio0_15;
		private System.Windows.Forms.RadioButton radio0_16;
		/// <summary>
		/// The output text box blocks follow, each declared after its panel except 13 to 16, whose
		/// panel panelOutText13_16 comes after its boxes. Together they give one textBoxOut for
		/// each index from 1 to 16, declared 4, 3, 2, 1, then 5, 8, 7, 6, then 9, 12, 11, 10, then
		/// 13, 16, 15, 14.
		/// </summary>
		private System.Windows.Forms.Panel panelOutText1_4;
		private System.Windows.Forms.TextBox textBoxOut4;
		private System.Windows.Forms.TextBox textBoxOut3;
		private System.Windows.Forms.TextBox textBoxOut2;
		private System.Windows.Forms.TextBox textBoxOut1;

		private System.Windows.Forms.Panel panelOutText5_8;
		private System.Windows.Forms.TextBox textBoxOut5;
		private System.Windows.Forms.TextBox textBoxOut8;
		private System.Windows.Forms.TextBox textBoxOut7;
		private System.Windows.Forms.TextBox textBoxOut6;

		private System.Windows.Forms.Panel panelOutText9_12;
		private System.Windows.Forms.TextBox textBoxOut9;
		private System.Windows.Forms.TextBox textBoxOut12;
		private System.Windows.Forms.TextBox textBoxOut11;
		private System.Windows.Forms.TextBox textBoxOut10;

		private System.Windows.Forms.TextBox textBoxOut13;
		private System.Windows.Forms.TextBox textBoxOut16;
		private System.Windows.Forms.TextBox textBoxOut15;
		private System.Windows.Forms.TextBox textBoxOut14;
		private System.Windows.Forms.Panel panelInLabel9_12;
		private System.Windows.Forms.Panel panelInLabel13_16;
		private System.Windows.Forms.Panel panelOutText13_16;
		/// <summary>
		/// labelIn and labelOut have no index. Any lookup by name prefix, such as a StartsWith test
		/// for "labelIn", matches these as well as the numbered labels, so it must exclude them or
		/// parse the number that follows.
		/// </summary>
		private System.Windows.Forms.Label labelIn;
		private System.Windows.Forms.Label labelOut;
		
	}
}
