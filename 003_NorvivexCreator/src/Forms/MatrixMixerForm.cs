/*
 * Declares the private fields of a Windows Forms form derived from AbstractForm: its controls plus
 * two pieces of state that its members share. Labels named labelIn1 to labelIn24 and labelOut1 to
 * labelOut24 sit beside panels whose names group those numbers in fours. There are 576 Button
 * fields named buttonPointX_Y, with X and Y each from 1 to 24, and 36 panelPoint panels whose
 * names cover four-by-four ranges of the same numbers. An ImageList, an IContainer, five
 * GroupBoxes, a TrackBar reference and a bool make up the rest. No field has an initializer, so
 * each starts at its type's default: null for the references and false for the bool.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
    public partial class MatrixMixerForm : AbstractForm
    {
        /// <summary>
        /// First of the Label fields whose names run labelIn1 to labelIn24, declared in groups of
        /// four between the panelInLabel panels. Within a group the order is not numeric (labelIn8
        /// comes before labelIn7, for example). This has no effect, because none of these fields
        /// has an initializer. Field declaration order only matters in C# when initializers run in
        /// sequence.
        /// </summary>
        private Label labelIn1;
        private Label labelIn2;
        /// <summary>
        /// Panel named for outputs one to four. It is declared apart from its five siblings
        /// panelOutLabel5_8 to panelOutLabel21_24, which come after the ImageList and the
        /// container. Where a field is declared makes no difference to how it behaves. The shared
        /// naming pattern is the only link between these six panels in this code.
        /// </summary>
        private Panel panelOutLabel1_4;
        /// <summary>
        /// First of the labelOut fields; labelOut2 to labelOut4 follow after the labels of the
        /// first input group. The rest, labelOut5 to labelOut24, come much later, after the output
        /// panels. Like every field here it holds null until something assigns it, so code that
        /// reaches it before then fails with a NullReferenceException.
        /// </summary>
        private Label labelOut1;
        /// <summary>
        /// First of six Panel fields whose names pair panelInLabel with a four-wide range: 1_4,
        /// 5_8, 9_12, 13_16, 17_20 and 21_24. Together the ranges span input numbers 1 to 24
        /// without overlap. Each panel's declaration is followed at once by the four labelIn fields
        /// whose numbers fall in its range, so the naming and the layout of the declarations agree.
        /// </summary>
        private Panel panelInLabel1_4;
        private Label labelIn3;
        private Label labelIn4;
        private Label labelOut2;
        private Label labelOut3;
        private Label labelOut4;
        private Panel panelInLabel5_8;
        private Label labelIn5;
        private Label labelIn6;
        private Label labelIn8;
        private Label labelIn7;
        private Panel panelInLabel9_12;
        private Label labelIn9;
        private Label labelIn10;
        private Label labelIn12;
        private Label labelIn11;
        private Panel panelInLabel13_16;
        private Label labelIn13;
        private Label labelIn14;
        private Label labelIn16;
        private Label labelIn15;
        private Panel panelInLabel17_20;
        private Label labelIn17;
        private Label labelIn18;
        private Label labelIn20;
        private Label labelIn19;
        private Panel panelInLabel21_24;
        private Label labelIn21;
        private Label labelIn22;
        private Label labelIn24;
        private Label labelIn23;
        /// <summary>
        /// First of the panelPoint fields, named with four numbers read as a start pair and an end
        /// pair, here 1_1 to 4_4. Across all 36 names both pairs step in fours from 1 to 21 and 4
        /// to 24, giving a six-by-six arrangement of ranges. The name panelPoint17_17_20_20 is
        /// declared apart from the others, further down, and the name order within rows is not
        /// always ascending (5_13 comes before 5_9). Neither has any effect, since these are plain
        /// declarations.
        /// </summary>
        private Panel panelPoint1_1_4_4;
        private Panel panelPoint1_5_4_8;
        private Panel panelPoint1_9_4_12;
        private Panel panelPoint1_13_4_16;
        private Panel panelPoint1_17_4_20;
        private Panel panelPoint1_21_4_24;
        private Panel panelPoint5_1_8_4;
        private Panel panelPoint5_5_8_8;
        private Panel panelPoint5_13_8_16;
        private Panel panelPoint5_9_8_12;
        private Panel panelPoint5_17_8_20;
        private Panel panelPoint5_21_8_24;
        private Panel panelPoint9_1_12_4;
        private Panel panelPoint9_5_12_8;
        private Panel panelPoint9_9_12_12;
        private Panel panelPoint9_13_12_16;
        private Panel panelPoint9_17_12_20;
        private Panel panelPoint9_21_12_24;
        private Panel panelPoint13_1_16_4;
        private Panel panelPoint13_5_16_8;
        private Panel panelPoint13_9_16_12;
        private Panel panelPoint13_13_16_16;
        private Panel panelPoint13_17_16_20;
        private Panel panelPoint13_21_16_24;
        private Panel panelPoint17_1_20_4;
        private Panel panelPoint17_5_20_8;
        private Panel panelPoint17_9_20_12;
        private Panel panelPoint17_13_20_16;
        private Panel panelPoint17_21_20_24;
        private Panel panelPoint21_1_24_4;
        private Panel panelPoint21_5_24_8;
        private Panel panelPoint21_9_24_12;
        private Panel panelPoint21_13_24_16;
        private Panel panelPoint21_17_24_20;
        private Panel panelPoint21_21_24_24;
        /// <summary>
        /// First of 576 Button fields, enough for one per pair of numbers 1 to 24 (24 times 24 is
        /// 576). The compiler requires field names in one class to differ, and every suffix here
        /// pairs two numbers in that range, so the names cover each pair exactly once. By name
        /// only, the buttons numbered 1 to 4 in both places correspond to panelPoint1_1_4_4. The
        /// same four-by-four pattern repeats for the other panels.
        /// </summary>
        private Button buttonPoint2_1;
        private Button buttonPoint1_1;
        private Button buttonPoint3_1;
        private Button buttonPoint4_1;
        private Button buttonPoint2_2;
        private Button buttonPoint1_2;
        private Button buttonPoint3_2;
        private Button buttonPoint4_2;
        private Button buttonPoint1_3;
        private Button buttonPoint3_3;
        private Button buttonPoint4_3;
        private Button buttonPoint2_3;
        private Button buttonPoint3_4;
        private Button buttonPoint2_4;
        private Button buttonPoint1_4;
        private Button buttonPoint4_4;
        private Button buttonPoint2_5;
        private Button buttonPoint1_5;
        private Button buttonPoint3_5;
        private Button buttonPoint4_5;
        private Button buttonPoint2_6;
        private Button buttonPoint1_6;
        private Button buttonPoint3_6;
        private Button buttonPoint4_6;
        private Button buttonPoint1_7;
        private Button buttonPoint3_7;
        private Button buttonPoint4_7;
        private Button buttonPoint2_7;
        private Button buttonPoint3_8;
        private Button buttonPoint2_8;
        private Button buttonPoint1_8;
        private Button buttonPoint4_8;
        private Button buttonPoint2_9;
        private Button buttonPoint1_9;
        private Button buttonPoint3_9;
        private Button buttonPoint4_9;
        private Button buttonPoint2_10;
        private Button buttonPoint1_10;
        private Button buttonPoint3_10;
        private Button buttonPoint4_10;
        private Button buttonPoint1_11;
        private Button buttonPoint3_11;
        private Button buttonPoint4_11;
        private Button buttonPoint2_11;
        private Button buttonPoint3_12;
        private Button buttonPoint2_12;
        private Button buttonPoint1_12;
        private Button buttonPoint4_12;
        private Button buttonPoint2_13;
        private Button buttonPoint1_13;
        private Button buttonPoint3_13;
        private Button buttonPoint4_13;
        private Button buttonPoint2_14;
        private Button buttonPoint1_14;
        private Button buttonPoint3_14;
        private Button buttonPoint4_14;
        private Button buttonPoint1_15;
        private Button buttonPoint3_15;
        private Button buttonPoint4_15;
        private Button buttonPoint2_15;
        private Button buttonPoint3_16;
        private Button buttonPoint2_16;
        private Button buttonPoint1_16;
        private Button buttonPoint4_16;
        private Button buttonPoint2_17;
        private Button buttonPoint1_17;
        private Button buttonPoint3_17;
        private Button buttonPoint4_17;
        private Button buttonPoint2_18;
        private Button buttonPoint1_18;
        private Button buttonPoint3_18;
        private Button buttonPoint4_18;
        private Button buttonPoint1_19;
        private Button buttonPoint3_19;
        private Button buttonPoint4_19;
        private Button buttonPoint2_19;
        private Button buttonPoint3_20;
        private Button buttonPoint2_20;
        private Button buttonPoint1_20;
        private Button buttonPoint4_20;
        private Button buttonPoint2_21;
        private Button buttonPoint1_21;
        private Button buttonPoint3_21;
        private Button buttonPoint4_21;
        private Button buttonPoint2_22;
        private Button buttonPoint1_22;
        private Button buttonPoint3_22;
        private Button buttonPoint4_22;
        private Button buttonPoint1_23;
        private Button buttonPoint3_23;
        private Button buttonPoint4_23;
        private Button buttonPoint2_23;
        private Button buttonPoint3_24;
        private Button buttonPoint2_24;
        private Button buttonPoint1_24;
        private Button buttonPoint4_24;
        /// <summary>
        /// Start of the Button fields whose first number is 5 to 8. They run through second numbers
        /// 1 to 8, then 13 to 16, then 9 to 12, then 17 to 24. The out-of-order run between 8 and
        /// 17 is harmless because each field is independent and starts as null.
        /// </summary>
        private Button buttonPoint6_1;
        private Button buttonPoint5_1;
        private Button buttonPoint7_1;
        private Button buttonPoint8_1;
        private Button buttonPoint6_2;
        private Button buttonPoint5_2;
        private Button buttonPoint7_2;
        private Button buttonPoint8_2;
        private Button buttonPoint5_3;
        private Button buttonPoint7_3;
        private Button buttonPoint8_3;
        private Button buttonPoint6_3;
        private Button buttonPoint7_4;
        private Button buttonPoint6_4;
        private Button buttonPoint5_4;
        private Button buttonPoint8_4;
        private Button buttonPoint6_5;
        private Button buttonPoint5_5;
        private Button buttonPoint7_5;
        private Button buttonPoint8_5;
        private Button buttonPoint6_6;
        private Button buttonPoint5_6;
        private Button buttonPoint7_6;
        private Button buttonPoint8_6;
        private Button buttonPoint5_7;
        private Button buttonPoint7_7;
        private Button buttonPoint8_7;
        private Button buttonPoint6_7;
        private Button buttonPoint7_8;
        private Button buttonPoint6_8;
        private Button buttonPoint5_8;
        private Button buttonPoint8_8;
        /// <summary>
        /// Second numbers 13 to 16 for first numbers 5 to 8 are declared here, before the 9 to 12
        /// block. Anything that looks up these buttons by declaration order, for example through
        /// reflection over fields, would therefore not see them in numeric order. Code that needs
        /// numeric order must sort by the numbers in the name.
        /// </summary>
        private Button buttonPoint6_13;
        private Button buttonPoint5_13;
        private Button buttonPoint7_13;
        private Button buttonPoint8_13;
        private Button buttonPoint6_14;
        private Button buttonPoint5_14;
        private Button buttonPoint7_14;
        private Button buttonPoint8_14;
        private Button buttonPoint5_15;
        private Button buttonPoint7_15;
        private Button buttonPoint8_15;
        private Button buttonPoint6_15;
        private Button buttonPoint7_16;
        private Button buttonPoint6_16;
        private Button buttonPoint5_16;
        private Button buttonPoint8_16;
        private Button buttonPoint6_9;
        private Button buttonPoint5_9;
        private Button buttonPoint7_9;
        private Button buttonPoint8_9;
        private Button buttonPoint6_10;
        private Button buttonPoint5_10;
        private Button buttonPoint7_10;
        private Button buttonPoint8_10;
        private Button buttonPoint5_11;
        private Button buttonPoint7_11;
        private Button buttonPoint8_11;
        private Button buttonPoint6_11;
        private Button buttonPoint7_12;
        private Button buttonPoint6_12;
        private Button buttonPoint5_12;
        private Button buttonPoint8_12;
        private Button buttonPoint6_17;
        private Button buttonPoint5_17;
        private Button buttonPoint7_17;
        private Button buttonPoint8_17;
        private Button buttonPoint6_18;
        private Button buttonPoint5_18;
        private Button buttonPoint7_18;
        private Button buttonPoint8_18;
        private Button buttonPoint5_19;
        private Button buttonPoint7_19;
        private Button buttonPoint8_19;
        private Button buttonPoint6_19;
        private Button buttonPoint7_20;
        private Button buttonPoint6_20;
        private Button buttonPoint5_20;
        private Button buttonPoint8_20;
        private Button buttonPoint6_21;
        private Button buttonPoint5_21;
        private Button buttonPoint7_21;
        private Button buttonPoint8_21;
        private Button buttonPoint6_22;
        private Button buttonPoint5_22;
        private Button buttonPoint7_22;
        private Button buttonPoint8_22;
        private Button buttonPoint5_23;
        private Button buttonPoint7_23;
        private Button buttonPoint8_23;
        private Button buttonPoint6_23;
        private Button buttonPoint7_24;
        private Button buttonPoint6_24;
        private Button buttonPoint5_24;
        private Button buttonPoint8_24;
        /// <summary>
        /// Start of the Button fields with first numbers 9 to 12. Unlike the 5 to 8 block, these
        /// are declared with second numbers in ascending groups of four, from 1 through 24. The
        /// grouping matches the panelPoint9_x_12_y names by number range.
        /// </summary>
        private Button buttonPoint10_1;
        private Button buttonPoint9_1;
        private Button buttonPoint11_1;
        private Button buttonPoint12_1;
        private Button buttonPoint10_2;
        private Button buttonPoint9_2;
        private Button buttonPoint11_2;
        private Button buttonPoint12_2;
        private Button buttonPoint9_3;
        private Button buttonPoint11_3;
        private Button buttonPoint12_3;
        private Button buttonPoint10_3;
        private Button buttonPoint11_4;
        private Button buttonPoint10_4;
        private Button buttonPoint9_4;
        private Button buttonPoint12_4;
        private Button buttonPoint10_5;
        private Button buttonPoint9_5;
        private Button buttonPoint11_5;
        private Button buttonPoint12_5;
        private Button buttonPoint10_6;
        private Button buttonPoint9_6;
        private Button buttonPoint11_6;
        private Button buttonPoint12_6;
        private Button buttonPoint9_7;
        private Button buttonPoint11_7;
        private Button buttonPoint12_7;
        private Button buttonPoint10_7;
        private Button buttonPoint11_8;
        private Button buttonPoint10_8;
        private Button buttonPoint9_8;
        private Button buttonPoint12_8;
        private Button buttonPoint10_9;
        private Button buttonPoint9_9;
        private Button buttonPoint11_9;
        private Button buttonPoint12_9;
        private Button buttonPoint10_10;
        private Button buttonPoint9_10;
        private Button buttonPoint11_10;
        private Button buttonPoint12_10;
        private Button buttonPoint9_11;
        private Button buttonPoint11_11;
        private Button buttonPoint12_11;
        private Button buttonPoint10_11;
        private Button buttonPoint11_12;
        private Button buttonPoint10_12;
        private Button buttonPoint9_12;
        private Button buttonPoint12_12;
        private Button buttonPoint10_13;
        private Button buttonPoint9_13;
        private Button buttonPoint11_13;
        private Button buttonPoint12_13;
        private Button buttonPoint10_14;
        private Button buttonPoint9_14;
        private Button buttonPoint11_14;
        private Button buttonPoint12_14;
        private Button buttonPoint9_15;
        private Button buttonPoint11_15;
        private Button buttonPoint12_15;
        private Button buttonPoint10_15;
        private Button buttonPoint11_16;
        private Button buttonPoint10_16;
        private Button buttonPoint9_16;
        private Button buttonPoint12_16;
        private Button buttonPoint10_17;
        private Button buttonPoint9_17;
        private Button buttonPoint11_17;
        private Button buttonPoint12_17;
        private Button buttonPoint10_18;
        private Button buttonPoint9_18;
        private Button buttonPoint11_18;
        private Button buttonPoint12_18;
        private Button buttonPoint9_19;
        private Button buttonPoint11_19;
        private Button buttonPoint12_19;
        private Button buttonPoint10_19;
        private Button buttonPoint11_20;
        private Button buttonPoint10_20;
        private Button buttonPoint9_20;
        private Button buttonPoint12_20;
        private Button buttonPoint10_21;
        private Button buttonPoint9_21;
        private Button buttonPoint11_21;
        private Button buttonPoint12_21;
        private Button buttonPoint10_22;
        private Button buttonPoint9_22;
        private Button buttonPoint11_22;
        private Button buttonPoint12_22;
        private Button buttonPoint9_23;
        private Button buttonPoint11_23;
        private Button buttonPoint12_23;
        private Button buttonPoint10_23;
        private Button buttonPoint11_24;
        private Button buttonPoint10_24;
        private Button buttonPoint9_24;
        private Button buttonPoint12_24;
        /// <summary>
        /// From here, buttons with first numbers 13 to 16, 17 to 20 and 21 to 24 are declared for
        /// second numbers 1 and 2 before any of them reach second number 3. The rest of each block
        /// follows in its own run below. This interleaving only affects the order of declarations,
        /// not any value.
        /// </summary>
        private Button buttonPoint14_1;
        private Button buttonPoint13_1;
        private Button buttonPoint15_1;
        private Button buttonPoint16_1;
        private Button buttonPoint14_2;
        private Button buttonPoint13_2;
        private Button buttonPoint15_2;
        private Button buttonPoint16_2;
        private Button buttonPoint18_1;
        private Button buttonPoint17_1;
        private Button buttonPoint19_1;
        private Button buttonPoint20_1;
        private Button buttonPoint18_2;
        private Button buttonPoint17_2;
        private Button buttonPoint19_2;
        private Button buttonPoint20_2;
        private Button buttonPoint22_1;
        private Button buttonPoint21_1;
        private Button buttonPoint23_1;
        private Button buttonPoint24_1;
        private Button buttonPoint22_2;
        private Button buttonPoint21_2;
        private Button buttonPoint23_2;
        private Button buttonPoint24_2;
        private Button buttonPoint13_3;
        private Button buttonPoint15_3;
        private Button buttonPoint16_3;
        private Button buttonPoint14_3;
        private Button buttonPoint15_4;
        private Button buttonPoint14_4;
        private Button buttonPoint13_4;
        private Button buttonPoint16_4;
        private Button buttonPoint14_5;
        private Button buttonPoint13_5;
        private Button buttonPoint15_5;
        private Button buttonPoint16_5;
        private Button buttonPoint14_6;
        private Button buttonPoint13_6;
        private Button buttonPoint15_6;
        private Button buttonPoint16_6;
        private Button buttonPoint13_7;
        private Button buttonPoint15_7;
        private Button buttonPoint16_7;
        private Button buttonPoint14_7;
        private Button buttonPoint15_8;
        private Button buttonPoint14_8;
        private Button buttonPoint13_8;
        private Button buttonPoint16_8;
        private Button buttonPoint14_9;
        private Button buttonPoint13_9;
        private Button buttonPoint15_9;
        private Button buttonPoint16_9;
        private Button buttonPoint14_10;
        private Button buttonPoint13_10;
        private Button buttonPoint15_10;
        private Button buttonPoint16_10;
        private Button buttonPoint13_11;
        private Button buttonPoint15_11;
        private Button buttonPoint16_11;
        private Button buttonPoint14_11;
        private Button buttonPoint15_12;
        private Button buttonPoint14_12;
        private Button buttonPoint13_12;
        private Button buttonPoint16_12;
        private Button buttonPoint14_13;
        private Button buttonPoint13_13;
        private Button buttonPoint15_13;
        private Button buttonPoint16_13;
        private Button buttonPoint14_14;
        private Button buttonPoint13_14;
        private Button buttonPoint15_14;
        private Button buttonPoint16_14;
        private Button buttonPoint13_15;
        private Button buttonPoint15_15;
        private Button buttonPoint16_15;
        private Button buttonPoint14_15;
        private Button buttonPoint15_16;
        private Button buttonPoint14_16;
        private Button buttonPoint13_16;
        private Button buttonPoint16_16;
        private Button buttonPoint14_17;
        private Button buttonPoint13_17;
        private Button buttonPoint15_17;
        private Button buttonPoint16_17;
        private Button buttonPoint14_18;
        private Button buttonPoint13_18;
        private Button buttonPoint15_18;
        private Button buttonPoint16_18;
        private Button buttonPoint13_19;
        private Button buttonPoint15_19;
        private Button buttonPoint16_19;
        private Button buttonPoint14_19;
        private Button buttonPoint15_20;
        private Button buttonPoint14_20;
        private Button buttonPoint13_20;
        private Button buttonPoint16_20;
        private Button buttonPoint14_21;
        private Button buttonPoint13_21;
        private Button buttonPoint15_21;
        private Button buttonPoint16_21;
        private Button buttonPoint14_22;
        private Button buttonPoint13_22;
        private Button buttonPoint15_22;
        private Button buttonPoint16_22;
        private Button buttonPoint13_23;
        private Button buttonPoint15_23;
        private Button buttonPoint16_23;
        private Button buttonPoint14_23;
        private Button buttonPoint15_24;
        private Button buttonPoint14_24;
        private Button buttonPoint13_24;
        private Button buttonPoint16_24;
        /// <summary>
        /// Remainder of the 17 to 20 block, from second number 3 to 24. Its first two second
        /// numbers were declared earlier, in the interleaved run. The full set for these first
        /// numbers is therefore split across two places in the field list.
        /// </summary>
        private Button buttonPoint17_3;
        private Button buttonPoint19_3;
        private Button buttonPoint20_3;
        private Button buttonPoint18_3;
        private Button buttonPoint19_4;
        private Button buttonPoint18_4;
        private Button buttonPoint17_4;
        private Button buttonPoint20_4;
        private Button buttonPoint18_5;
        private Button buttonPoint17_5;
        private Button buttonPoint19_5;
        private Button buttonPoint20_5;
        private Button buttonPoint18_6;
        private Button buttonPoint17_6;
        private Button buttonPoint19_6;
        private Button buttonPoint20_6;
        private Button buttonPoint17_7;
        private Button buttonPoint19_7;
        private Button buttonPoint20_7;
        private Button buttonPoint18_7;
        private Button buttonPoint19_8;
        private Button buttonPoint18_8;
        private Button buttonPoint17_8;
        private Button buttonPoint20_8;
        private Button buttonPoint18_9;
        private Button buttonPoint17_9;
        private Button buttonPoint19_9;
        private Button buttonPoint20_9;
        private Button buttonPoint18_10;
        private Button buttonPoint17_10;
        private Button buttonPoint19_10;
        private Button buttonPoint20_10;
        private Button buttonPoint17_11;
        private Button buttonPoint19_11;
        private Button buttonPoint20_11;
        private Button buttonPoint18_11;
        private Button buttonPoint19_12;
        private Button buttonPoint18_12;
        private Button buttonPoint17_12;
        private Button buttonPoint20_12;
        private Button buttonPoint18_13;
        private Button buttonPoint17_13;
        private Button buttonPoint19_13;
        private Button buttonPoint20_13;
        private Button buttonPoint18_14;
        private Button buttonPoint17_14;
        private Button buttonPoint19_14;
        private Button buttonPoint20_14;
        private Button buttonPoint17_15;
        private Button buttonPoint19_15;
        private Button buttonPoint20_15;
        private Button buttonPoint18_15;
        private Button buttonPoint19_16;
        private Button buttonPoint18_16;
        private Button buttonPoint17_16;
        private Button buttonPoint20_16;
        private Button buttonPoint18_17;
        private Button buttonPoint17_17;
        private Button buttonPoint19_17;
        private Button buttonPoint20_17;
        private Button buttonPoint18_18;
        private Button buttonPoint17_18;
        private Button buttonPoint19_18;
        private Button buttonPoint20_18;
        private Button buttonPoint17_19;
        private Button buttonPoint19_19;
        private Button buttonPoint20_19;
        private Button buttonPoint18_19;
        private Button buttonPoint19_20;
        private Button buttonPoint18_20;
        private Button buttonPoint17_20;
        private Button buttonPoint20_20;
        private Button buttonPoint18_21;
        private Button buttonPoint17_21;
        private Button buttonPoint19_21;
        private Button buttonPoint20_21;
        private Button buttonPoint18_22;
        private Button buttonPoint17_22;
        private Button buttonPoint19_22;
        private Button buttonPoint20_22;
        private Button buttonPoint17_23;
        private Button buttonPoint19_23;
        private Button buttonPoint20_23;
        private Button buttonPoint18_23;
        private Button buttonPoint19_24;
        private Button buttonPoint18_24;
        private Button buttonPoint17_24;
        private Button buttonPoint20_24;
        /// <summary>
        /// Remainder of the 21 to 24 block, from second number 3 to 24; second numbers 1 and 2 were
        /// declared in the interleaved run above. These are the last Button fields, which brings
        /// the total to 576.
        /// </summary>
        private Button buttonPoint21_3;
        private Button buttonPoint23_3;
        private Button buttonPoint24_3;
        private Button buttonPoint22_3;
        private Button buttonPoint23_4;
        private Button buttonPoint22_4;
        private Button buttonPoint21_4;
        private Button buttonPoint24_4;
        private Button buttonPoint22_5;
        private Button buttonPoint21_5;
        private Button buttonPoint23_5;
        private Button buttonPoint24_5;
        private Button buttonPoint22_6;
        private Button buttonPoint21_6;
        private Button buttonPoint23_6;
        private Button buttonPoint24_6;
        private Button buttonPoint21_7;
        private Button buttonPoint23_7;
        private Button buttonPoint24_7;
        private Button buttonPoint22_7;
        private Button buttonPoint23_8;
        private Button buttonPoint22_8;
        private Button buttonPoint21_8;
        private Button buttonPoint24_8;
        private Button buttonPoint22_9;
        private Button buttonPoint21_9;
        private Button buttonPoint23_9;
        private Button buttonPoint24_9;
        private Button buttonPoint22_10;
        private Button buttonPoint21_10;
        private Button buttonPoint23_10;
        private Button buttonPoint24_10;
        private Button buttonPoint21_11;
        private Button buttonPoint23_11;
        private Button buttonPoint24_11;
        private Button buttonPoint22_11;
        private Button buttonPoint23_12;
        private Button buttonPoint22_12;
        private Button buttonPoint21_12;
        private Button buttonPoint24_12;
        private Button buttonPoint22_13;
        private Button buttonPoint21_13;
        private Button buttonPoint23_13;
        private Button buttonPoint24_13;
        private Button buttonPoint22_14;
        private Button buttonPoint21_14;
        private Button buttonPoint23_14;
        private Button buttonPoint24_14;
        private Button buttonPoint21_15;
        private Button buttonPoint23_15;
        private Button buttonPoint24_15;
        private Button buttonPoint22_15;
        private Button buttonPoint23_16;
        private Button buttonPoint22_16;
        private Button buttonPoint21_16;
        private Button buttonPoint24_16;
        private Button buttonPoint22_17;
        private Button buttonPoint21_17;
        private Button buttonPoint23_17;
        private Button buttonPoint24_17;
        private Button buttonPoint22_18;
        private Button buttonPoint21_18;
        private Button buttonPoint23_18;
        private Button buttonPoint24_18;
        private Button buttonPoint21_19;
        private Button buttonPoint23_19;
        private Button buttonPoint24_19;
        private Button buttonPoint22_19;
        private Button buttonPoint23_20;
        private Button buttonPoint22_20;
        private Button buttonPoint21_20;
        private Button buttonPoint24_20;
        private Button buttonPoint22_21;
        private Button buttonPoint21_21;
        private Button buttonPoint23_21;
        private Button buttonPoint24_21;
        private Button buttonPoint22_22;
        private Button buttonPoint21_22;
        private Button buttonPoint23_22;
        private Button buttonPoint24_22;
        private Button buttonPoint21_23;
        private Button buttonPoint23_23;
        private Button buttonPoint24_23;
        private Button buttonPoint22_23;
        private Button buttonPoint23_24;
        private Button buttonPoint22_24;
        private Button buttonPoint21_24;
        private Button buttonPoint24_24;
        /// <summary>
        /// First of five GroupBox fields whose names carry the numbers 5, 9, 21, 17 and 13. Each
        /// number is one more than a multiple of four, the same as the start of every input range
        /// after the first. Their declaration order is not numeric, which has no effect here.
        /// </summary>
        private GroupBox lineIn5;
        private GroupBox lineIn9;
        private GroupBox lineIn21;
        private GroupBox lineIn17;
        private GroupBox lineIn13;
        /// <summary>
        /// An ImageList holds images that controls pick by index or key. Any Button assigned this
        /// list through its ImageList property draws whichever image its ImageIndex or ImageKey
        /// selects. No image choice is made in these declarations.
        /// </summary>
        private ImageList imageListCrossPoint;
        /// <summary>
        /// A System.ComponentModel container. Disposing it also disposes every component that has
        /// been added to it, so anything added here shares its lifetime with the container.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The remaining five output-label panels, for ranges 5_8 through 21_24. Their ranges
        /// continue the four-wide steps of panelOutLabel1_4 and span output numbers up to 24.
        /// </summary>
        private Panel panelOutLabel5_8;
        private Panel panelOutLabel9_12;
        private Panel panelOutLabel13_16;
        private Panel panelOutLabel17_20;
        private Panel panelOutLabel21_24;
        /// <summary>
        /// The sixth panelPoint name in the 17_x_20_y row, covering 17 to 20 in both positions.
        /// Declaring it here rather than with its row has no effect on behavior.
        /// </summary>
        private Panel panelPoint17_17_20_20;
        /// <summary>
        /// labelOut5 to labelOut24 follow in groups of four, each shuffled like the input labels,
        /// for example 5, 7, 8, 6. As with every field here, order matters only to code that walks
        /// fields by declaration, which must sort by name if it needs numeric order.
        /// </summary>
        private Label labelOut5;
        private Label labelOut7;
        private Label labelOut8;
        private Label labelOut6;
        private Label labelOut9;
        private Label labelOut11;
        private Label labelOut12;
        private Label labelOut10;
        private Label labelOut13;
        private Label labelOut15;
        private Label labelOut16;
        private Label labelOut14;
        private Label labelOut17;
        private Label labelOut19;
        private Label labelOut20;
        private Label labelOut18;
        private Label labelOut21;
        private Label labelOut23;
        private Label labelOut24;
        private Label labelOut22;
        /// <summary>
        /// Two Label fields without a number, separate from the numbered labelOut and labelIn
        /// series. Because they lack a number they fall outside every range in the panel names.
        /// </summary>
        private Label labelOut;
        private Label labelIn;
        /// <summary>
        /// A single TrackBar reference rather than a collection, so it holds at most one TrackBar
        /// at a time. Assigning it replaces the previous reference without affecting the control
        /// that was there. It starts as null, so any use must allow for no TrackBar having been
        /// set.
        /// </summary>
        private TrackBar _currentTrackBar;
        /// <summary>
        /// Shared flag that starts false under C#'s default for bool. Any member that reads it sees
        /// true only after some other member has set it and before one has cleared it. Members that
        /// set and clear it must therefore keep those calls in step, or the flag stays in whichever
        /// state was written last.
        /// </summary>
        private bool _buttonDown;

        #region Constructors
        #endregion //end of class constructors

        #region Methods
        #endregion //end of class methods

        #region Properties
        #endregion //end of class properties
    }

}
