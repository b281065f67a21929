/*
 * Builds the property dialog's controls in code: four bank tabs, each with four columns of a level
 * group above a selector group, and below the tabs a shared selector group, an address label and a
 * Close button. Every editing control gets the property name it edits as its Tag, built from
 * Duplo's constants plus bank and control numbers, so controls can be matched to properties by tag
 * rather than by field. The static Create helpers fix each control's size and position.
 * InitializeComponent must run before any field is read, since all fields are null until then.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The controls of the CC-64 property dialog: one tab per bank, and on each tab, for each of
	/// the four controls, its level group (level label, scaled level and off-at-minimum check
	/// boxes, scaled level maximum, minimum and step) and its selector group (channel labels).
	/// Below the tabs are the labels of the selector control and the address prefix. The
	/// controls carry the names of the properties they edit in their tags; the dialog binds
	/// them by those (InitializeGUIComponents). Groups start disabled until a link enables them.
	/// </summary>
	public partial class DuploPropertyDialog
	{
		/// <summary>The channel label boxes of each selector group.</summary>
		private const int SELECTOR_LABEL_COUNT = 8;

		private System.ComponentModel.IContainer components = null;
		private Duplo _ownerDuplo;
		private bool _numericUpDownEditText;
		private bool _limitControlUpdating;
		private TabControl tabControlBanks;
		private GroupBox groupSelector;
		private Label labelIPAdressPrefix;
		private Button buttonClose;
		private GroupBox groupBankControl1_1;
		private GroupBox groupBankSelector1_1;
		private TextBox textBoxLevelLabel1_1;
		private NumericUpDown ScaledLevelMax1_1;
		private NumericUpDown ScaledLevelMin1_1;
		private Label ScaledLevelStep1_1;
		private GroupBox groupBankControl1_2;
		private GroupBox groupBankSelector1_2;
		private TextBox textBoxLevelLabel1_2;
		private NumericUpDown ScaledLevelMax1_2;
		private NumericUpDown ScaledLevelMin1_2;
		private Label ScaledLevelStep1_2;
		private GroupBox groupBankControl1_3;
		private GroupBox groupBankSelector1_3;
		private TextBox textBoxLevelLabel1_3;
		private NumericUpDown ScaledLevelMax1_3;
		private NumericUpDown ScaledLevelMin1_3;
		private Label ScaledLevelStep1_3;
		private GroupBox groupBankControl1_4;
		private GroupBox groupBankSelector1_4;
		private TextBox textBoxLevelLabel1_4;
		private NumericUpDown ScaledLevelMax1_4;
		private NumericUpDown ScaledLevelMin1_4;
		private Label ScaledLevelStep1_4;
		private GroupBox groupBankControl2_1;
		private GroupBox groupBankSelector2_1;
		private TextBox textBoxLevelLabel2_1;
		private NumericUpDown ScaledLevelMax2_1;
		private NumericUpDown ScaledLevelMin2_1;
		private Label ScaledLevelStep2_1;
		private GroupBox groupBankControl2_2;
		private GroupBox groupBankSelector2_2;
		private TextBox textBoxLevelLabel2_2;
		private NumericUpDown ScaledLevelMax2_2;
		private NumericUpDown ScaledLevelMin2_2;
		private Label ScaledLevelStep2_2;
		private GroupBox groupBankControl2_3;
		private GroupBox groupBankSelector2_3;
		private TextBox textBoxLevelLabel2_3;
		private NumericUpDown ScaledLevelMax2_3;
		private NumericUpDown ScaledLevelMin2_3;
		private Label ScaledLevelStep2_3;
		private GroupBox groupBankControl2_4;
		private GroupBox groupBankSelector2_4;
		private TextBox textBoxLevelLabel2_4;
		private NumericUpDown ScaledLevelMax2_4;
		private NumericUpDown ScaledLevelMin2_4;
		private Label ScaledLevelStep2_4;
		private GroupBox groupBankControl3_1;
		private GroupBox groupBankSelector3_1;
		private TextBox textBoxLevelLabel3_1;
		private NumericUpDown ScaledLevelMax3_1;
		private NumericUpDown ScaledLevelMin3_1;
		private Label ScaledLevelStep3_1;
		private GroupBox groupBankControl3_2;
		private GroupBox groupBankSelector3_2;
		private TextBox textBoxLevelLabel3_2;
		private NumericUpDown ScaledLevelMax3_2;
		private NumericUpDown ScaledLevelMin3_2;
		private Label ScaledLevelStep3_2;
		private GroupBox groupBankControl3_3;
		private GroupBox groupBankSelector3_3;
		private TextBox textBoxLevelLabel3_3;
		private NumericUpDown ScaledLevelMax3_3;
		private NumericUpDown ScaledLevelMin3_3;
		private Label ScaledLevelStep3_3;
		private GroupBox groupBankControl3_4;
		private GroupBox groupBankSelector3_4;
		private TextBox textBoxLevelLabel3_4;
		private NumericUpDown ScaledLevelMax3_4;
		private NumericUpDown ScaledLevelMin3_4;
		private Label ScaledLevelStep3_4;
		private GroupBox groupBankControl4_1;
		private GroupBox groupBankSelector4_1;
		private TextBox textBoxLevelLabel4_1;
		private NumericUpDown ScaledLevelMax4_1;
		private NumericUpDown ScaledLevelMin4_1;
		private Label ScaledLevelStep4_1;
		private GroupBox groupBankControl4_2;
		private GroupBox groupBankSelector4_2;
		private TextBox textBoxLevelLabel4_2;
		private NumericUpDown ScaledLevelMax4_2;
		private NumericUpDown ScaledLevelMin4_2;
		private Label ScaledLevelStep4_2;
		private GroupBox groupBankControl4_3;
		private GroupBox groupBankSelector4_3;
		private TextBox textBoxLevelLabel4_3;
		private NumericUpDown ScaledLevelMax4_3;
		private NumericUpDown ScaledLevelMin4_3;
		private Label ScaledLevelStep4_3;
		private GroupBox groupBankControl4_4;
		private GroupBox groupBankSelector4_4;
		private TextBox textBoxLevelLabel4_4;
		private NumericUpDown ScaledLevelMax4_4;
		private NumericUpDown ScaledLevelMin4_4;
		private Label ScaledLevelStep4_4;
		/// <summary>
		/// Field numbers don't follow the layout: checkBox1 is Scaled Level of bank 1 control 1 and
		/// checkBox2 its Off at Minimum, but from control 2 on the even number is Scaled Level
		/// (checkBox4) and the odd one Off at Minimum (checkBox3); the tag, not the number, says
		/// what a box edits.
		/// </summary>
		private CheckBox checkBox1;
		private CheckBox checkBox2;
		private CheckBox checkBox3;
		private CheckBox checkBox4;
		private CheckBox checkBox5;
		private CheckBox checkBox6;
		private CheckBox checkBox7;
		private CheckBox checkBox8;
		private CheckBox checkBox9;
		private CheckBox checkBox10;
		private CheckBox checkBox11;
		private CheckBox checkBox12;
		private CheckBox checkBox13;
		private CheckBox checkBox14;
		private CheckBox checkBox15;
		private CheckBox checkBox16;
		private CheckBox checkBox17;
		private CheckBox checkBox18;
		private CheckBox checkBox19;
		private CheckBox checkBox20;
		private CheckBox checkBox21;
		private CheckBox checkBox22;
		private CheckBox checkBox23;
		private CheckBox checkBox24;
		private CheckBox checkBox25;
		private CheckBox checkBox26;
		private CheckBox checkBox27;
		private CheckBox checkBox28;
		private CheckBox checkBox29;
		private CheckBox checkBox30;
		private CheckBox checkBox31;
		private CheckBox checkBox32;

		/// <summary>
		/// Builds banks 1 to 4 in turn, each with columns at x = 8, 192, 376 and 560, a step of
		/// 184, which is the 176-pixel group width plus an 8-pixel gap. Level label tags append
		/// bank_control (bank 2 control 3 gives PROP_LEVEL_LABEL + "2_3"), selector tags append
		/// bank_control_ and then 1 to 8, and limit boxes use fixed levelMax/levelMin tags. The
		/// shared selector group is moved to y = 484, just below the tabs that end at 8 + 470 =
		/// 478, and it ends at 724, above the Close button at 740.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			this.tabControlBanks = new TabControl();
			this.tabControlBanks.SetBounds(8, 8, 760, 470);
			TabPage pageBank1 = new TabPage("Bank 1");
			this.groupBankControl1_1 = CreateControlGroup("Control 1", 8);
			this.textBoxLevelLabel1_1 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "1_1", 8, 20);
			this.checkBox1 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 1, 1), 46);
			this.checkBox2 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 1, 1), 70);
			this.ScaledLevelMax1_1 = CreateLimitBox("levelMax1_1", 96);
			this.ScaledLevelMin1_1 = CreateLimitBox("levelMin1_1", 122);
			this.ScaledLevelStep1_1 = CreateStepLabel(148);
			this.groupBankControl1_1.Controls.AddRange(new Control[] { this.textBoxLevelLabel1_1, this.checkBox1, this.checkBox2, CreateCaption("Max", 96), this.ScaledLevelMax1_1, CreateCaption("Min", 122), this.ScaledLevelMin1_1, CreateCaption("Step", 148), this.ScaledLevelStep1_1 });
			this.groupBankSelector1_1 = CreateSelectorGroup("Control 1 Labels", 8, Duplo.PROP_SELECTOR_LABEL + "1_1_");
			pageBank1.Controls.Add(this.groupBankControl1_1);
			pageBank1.Controls.Add(this.groupBankSelector1_1);
			this.groupBankControl1_2 = CreateControlGroup("Control 2", 192);
			this.textBoxLevelLabel1_2 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "1_2", 8, 20);
			this.checkBox4 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 1, 2), 46);
			this.checkBox3 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 1, 2), 70);
			this.ScaledLevelMax1_2 = CreateLimitBox("levelMax1_2", 96);
			this.ScaledLevelMin1_2 = CreateLimitBox("levelMin1_2", 122);
			this.ScaledLevelStep1_2 = CreateStepLabel(148);
			this.groupBankControl1_2.Controls.AddRange(new Control[] { this.textBoxLevelLabel1_2, this.checkBox4, this.checkBox3, CreateCaption("Max", 96), this.ScaledLevelMax1_2, CreateCaption("Min", 122), this.ScaledLevelMin1_2, CreateCaption("Step", 148), this.ScaledLevelStep1_2 });
			this.groupBankSelector1_2 = CreateSelectorGroup("Control 2 Labels", 192, Duplo.PROP_SELECTOR_LABEL + "1_2_");
			pageBank1.Controls.Add(this.groupBankControl1_2);
			pageBank1.Controls.Add(this.groupBankSelector1_2);
			this.groupBankControl1_3 = CreateControlGroup("Control 3", 376);
			this.textBoxLevelLabel1_3 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "1_3", 8, 20);
			this.checkBox6 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 1, 3), 46);
			this.checkBox5 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 1, 3), 70);
			this.ScaledLevelMax1_3 = CreateLimitBox("levelMax1_3", 96);
			this.ScaledLevelMin1_3 = CreateLimitBox("levelMin1_3", 122);
			this.ScaledLevelStep1_3 = CreateStepLabel(148);
			this.groupBankControl1_3.Controls.AddRange(new Control[] { this.textBoxLevelLabel1_3, this.checkBox6, this.checkBox5, CreateCaption("Max", 96), this.ScaledLevelMax1_3, CreateCaption("Min", 122), this.ScaledLevelMin1_3, CreateCaption("Step", 148), this.ScaledLevelStep1_3 });
			this.groupBankSelector1_3 = CreateSelectorGroup("Control 3 Labels", 376, Duplo.PROP_SELECTOR_LABEL + "1_3_");
			pageBank1.Controls.Add(this.groupBankControl1_3);
			pageBank1.Controls.Add(this.groupBankSelector1_3);
			this.groupBankControl1_4 = CreateControlGroup("Control 4", 560);
			this.textBoxLevelLabel1_4 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "1_4", 8, 20);
			this.checkBox8 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 1, 4), 46);
			this.checkBox7 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 1, 4), 70);
			this.ScaledLevelMax1_4 = CreateLimitBox("levelMax1_4", 96);
			this.ScaledLevelMin1_4 = CreateLimitBox("levelMin1_4", 122);
			this.ScaledLevelStep1_4 = CreateStepLabel(148);
			this.groupBankControl1_4.Controls.AddRange(new Control[] { this.textBoxLevelLabel1_4, this.checkBox8, this.checkBox7, CreateCaption("Max", 96), this.ScaledLevelMax1_4, CreateCaption("Min", 122), this.ScaledLevelMin1_4, CreateCaption("Step", 148), this.ScaledLevelStep1_4 });
			this.groupBankSelector1_4 = CreateSelectorGroup("Control 4 Labels", 560, Duplo.PROP_SELECTOR_LABEL + "1_4_");
			pageBank1.Controls.Add(this.groupBankControl1_4);
			pageBank1.Controls.Add(this.groupBankSelector1_4);
			this.tabControlBanks.TabPages.Add(pageBank1);
			TabPage pageBank2 = new TabPage("Bank 2");
			this.groupBankControl2_1 = CreateControlGroup("Control 1", 8);
			this.textBoxLevelLabel2_1 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "2_1", 8, 20);
			this.checkBox10 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 2, 1), 46);
			this.checkBox9 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 2, 1), 70);
			this.ScaledLevelMax2_1 = CreateLimitBox("levelMax2_1", 96);
			this.ScaledLevelMin2_1 = CreateLimitBox("levelMin2_1", 122);
			this.ScaledLevelStep2_1 = CreateStepLabel(148);
			this.groupBankControl2_1.Controls.AddRange(new Control[] { this.textBoxLevelLabel2_1, this.checkBox10, this.checkBox9, CreateCaption("Max", 96), this.ScaledLevelMax2_1, CreateCaption("Min", 122), this.ScaledLevelMin2_1, CreateCaption("Step", 148), this.ScaledLevelStep2_1 });
			this.groupBankSelector2_1 = CreateSelectorGroup("Control 1 Labels", 8, Duplo.PROP_SELECTOR_LABEL + "2_1_");
			pageBank2.Controls.Add(this.groupBankControl2_1);
			pageBank2.Controls.Add(this.groupBankSelector2_1);
			this.groupBankControl2_2 = CreateControlGroup("Control 2", 192);
			this.textBoxLevelLabel2_2 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "2_2", 8, 20);
			this.checkBox12 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 2, 2), 46);
			this.checkBox11 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 2, 2), 70);
			this.ScaledLevelMax2_2 = CreateLimitBox("levelMax2_2", 96);
			this.ScaledLevelMin2_2 = CreateLimitBox("levelMin2_2", 122);
			this.ScaledLevelStep2_2 = CreateStepLabel(148);
			this.groupBankControl2_2.Controls.AddRange(new Control[] { this.textBoxLevelLabel2_2, this.checkBox12, this.checkBox11, CreateCaption("Max", 96), this.ScaledLevelMax2_2, CreateCaption("Min", 122), this.ScaledLevelMin2_2, CreateCaption("Step", 148), this.ScaledLevelStep2_2 });
			this.groupBankSelector2_2 = CreateSelectorGroup("Control 2 Labels", 192, Duplo.PROP_SELECTOR_LABEL + "2_2_");
			pageBank2.Controls.Add(this.groupBankControl2_2);
			pageBank2.Controls.Add(this.groupBankSelector2_2);
			this.groupBankControl2_3 = CreateControlGroup("Control 3", 376);
			this.textBoxLevelLabel2_3 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "2_3", 8, 20);
			this.checkBox14 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 2, 3), 46);
			this.checkBox13 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 2, 3), 70);
			this.ScaledLevelMax2_3 = CreateLimitBox("levelMax2_3", 96);
			this.ScaledLevelMin2_3 = CreateLimitBox("levelMin2_3", 122);
			this.ScaledLevelStep2_3 = CreateStepLabel(148);
			this.groupBankControl2_3.Controls.AddRange(new Control[] { this.textBoxLevelLabel2_3, this.checkBox14, this.checkBox13, CreateCaption("Max", 96), this.ScaledLevelMax2_3, CreateCaption("Min", 122), this.ScaledLevelMin2_3, CreateCaption("Step", 148), this.ScaledLevelStep2_3 });
			this.groupBankSelector2_3 = CreateSelectorGroup("Control 3 Labels", 376, Duplo.PROP_SELECTOR_LABEL + "2_3_");
			pageBank2.Controls.Add(this.groupBankControl2_3);
			pageBank2.Controls.Add(this.groupBankSelector2_3);
			this.groupBankControl2_4 = CreateControlGroup("Control 4", 560);
			this.textBoxLevelLabel2_4 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "2_4", 8, 20);
			this.checkBox16 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 2, 4), 46);
			this.checkBox15 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 2, 4), 70);
			this.ScaledLevelMax2_4 = CreateLimitBox("levelMax2_4", 96);
			this.ScaledLevelMin2_4 = CreateLimitBox("levelMin2_4", 122);
			this.ScaledLevelStep2_4 = CreateStepLabel(148);
			this.groupBankControl2_4.Controls.AddRange(new Control[] { this.textBoxLevelLabel2_4, this.checkBox16, this.checkBox15, CreateCaption("Max", 96), this.ScaledLevelMax2_4, CreateCaption("Min", 122), this.ScaledLevelMin2_4, CreateCaption("Step", 148), this.ScaledLevelStep2_4 });
			this.groupBankSelector2_4 = CreateSelectorGroup("Control 4 Labels", 560, Duplo.PROP_SELECTOR_LABEL + "2_4_");
			pageBank2.Controls.Add(this.groupBankControl2_4);
			pageBank2.Controls.Add(this.groupBankSelector2_4);
			this.tabControlBanks.TabPages.Add(pageBank2);
			TabPage pageBank3 = new TabPage("Bank 3");
			this.groupBankControl3_1 = CreateControlGroup("Control 1", 8);
			this.textBoxLevelLabel3_1 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "3_1", 8, 20);
			this.checkBox18 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 3, 1), 46);
			this.checkBox17 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 3, 1), 70);
			this.ScaledLevelMax3_1 = CreateLimitBox("levelMax3_1", 96);
			this.ScaledLevelMin3_1 = CreateLimitBox("levelMin3_1", 122);
			this.ScaledLevelStep3_1 = CreateStepLabel(148);
			this.groupBankControl3_1.Controls.AddRange(new Control[] { this.textBoxLevelLabel3_1, this.checkBox18, this.checkBox17, CreateCaption("Max", 96), this.ScaledLevelMax3_1, CreateCaption("Min", 122), this.ScaledLevelMin3_1, CreateCaption("Step", 148), this.ScaledLevelStep3_1 });
			this.groupBankSelector3_1 = CreateSelectorGroup("Control 1 Labels", 8, Duplo.PROP_SELECTOR_LABEL + "3_1_");
			pageBank3.Controls.Add(this.groupBankControl3_1);
			pageBank3.Controls.Add(this.groupBankSelector3_1);
			this.groupBankControl3_2 = CreateControlGroup("Control 2", 192);
			this.textBoxLevelLabel3_2 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "3_2", 8, 20);
			this.checkBox20 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 3, 2), 46);
			this.checkBox19 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 3, 2), 70);
			this.ScaledLevelMax3_2 = CreateLimitBox("levelMax3_2", 96);
			this.ScaledLevelMin3_2 = CreateLimitBox("levelMin3_2", 122);
			this.ScaledLevelStep3_2 = CreateStepLabel(148);
			this.groupBankControl3_2.Controls.AddRange(new Control[] { this.textBoxLevelLabel3_2, this.checkBox20, this.checkBox19, CreateCaption("Max", 96), this.ScaledLevelMax3_2, CreateCaption("Min", 122), this.ScaledLevelMin3_2, CreateCaption("Step", 148), this.ScaledLevelStep3_2 });
			this.groupBankSelector3_2 = CreateSelectorGroup("Control 2 Labels", 192, Duplo.PROP_SELECTOR_LABEL + "3_2_");
			pageBank3.Controls.Add(this.groupBankControl3_2);
			pageBank3.Controls.Add(this.groupBankSelector3_2);
			this.groupBankControl3_3 = CreateControlGroup("Control 3", 376);
			this.textBoxLevelLabel3_3 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "3_3", 8, 20);
			this.checkBox22 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 3, 3), 46);
			this.checkBox21 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 3, 3), 70);
			this.ScaledLevelMax3_3 = CreateLimitBox("levelMax3_3", 96);
			this.ScaledLevelMin3_3 = CreateLimitBox("levelMin3_3", 122);
			this.ScaledLevelStep3_3 = CreateStepLabel(148);
			this.groupBankControl3_3.Controls.AddRange(new Control[] { this.textBoxLevelLabel3_3, this.checkBox22, this.checkBox21, CreateCaption("Max", 96), this.ScaledLevelMax3_3, CreateCaption("Min", 122), this.ScaledLevelMin3_3, CreateCaption("Step", 148), this.ScaledLevelStep3_3 });
			this.groupBankSelector3_3 = CreateSelectorGroup("Control 3 Labels", 376, Duplo.PROP_SELECTOR_LABEL + "3_3_");
			pageBank3.Controls.Add(this.groupBankControl3_3);
			pageBank3.Controls.Add(this.groupBankSelector3_3);
			this.groupBankControl3_4 = CreateControlGroup("Control 4", 560);
			this.textBoxLevelLabel3_4 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "3_4", 8, 20);
			this.checkBox24 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 3, 4), 46);
			this.checkBox23 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 3, 4), 70);
			this.ScaledLevelMax3_4 = CreateLimitBox("levelMax3_4", 96);
			this.ScaledLevelMin3_4 = CreateLimitBox("levelMin3_4", 122);
			this.ScaledLevelStep3_4 = CreateStepLabel(148);
			this.groupBankControl3_4.Controls.AddRange(new Control[] { this.textBoxLevelLabel3_4, this.checkBox24, this.checkBox23, CreateCaption("Max", 96), this.ScaledLevelMax3_4, CreateCaption("Min", 122), this.ScaledLevelMin3_4, CreateCaption("Step", 148), this.ScaledLevelStep3_4 });
			this.groupBankSelector3_4 = CreateSelectorGroup("Control 4 Labels", 560, Duplo.PROP_SELECTOR_LABEL + "3_4_");
			pageBank3.Controls.Add(this.groupBankControl3_4);
			pageBank3.Controls.Add(this.groupBankSelector3_4);
			this.tabControlBanks.TabPages.Add(pageBank3);
			TabPage pageBank4 = new TabPage("Bank 4");
			this.groupBankControl4_1 = CreateControlGroup("Control 1", 8);
			this.textBoxLevelLabel4_1 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "4_1", 8, 20);
			this.checkBox26 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 4, 1), 46);
			this.checkBox25 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 4, 1), 70);
			this.ScaledLevelMax4_1 = CreateLimitBox("levelMax4_1", 96);
			this.ScaledLevelMin4_1 = CreateLimitBox("levelMin4_1", 122);
			this.ScaledLevelStep4_1 = CreateStepLabel(148);
			this.groupBankControl4_1.Controls.AddRange(new Control[] { this.textBoxLevelLabel4_1, this.checkBox26, this.checkBox25, CreateCaption("Max", 96), this.ScaledLevelMax4_1, CreateCaption("Min", 122), this.ScaledLevelMin4_1, CreateCaption("Step", 148), this.ScaledLevelStep4_1 });
			this.groupBankSelector4_1 = CreateSelectorGroup("Control 1 Labels", 8, Duplo.PROP_SELECTOR_LABEL + "4_1_");
			pageBank4.Controls.Add(this.groupBankControl4_1);
			pageBank4.Controls.Add(this.groupBankSelector4_1);
			this.groupBankControl4_2 = CreateControlGroup("Control 2", 192);
			this.textBoxLevelLabel4_2 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "4_2", 8, 20);
			this.checkBox28 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 4, 2), 46);
			this.checkBox27 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 4, 2), 70);
			this.ScaledLevelMax4_2 = CreateLimitBox("levelMax4_2", 96);
			this.ScaledLevelMin4_2 = CreateLimitBox("levelMin4_2", 122);
			this.ScaledLevelStep4_2 = CreateStepLabel(148);
			this.groupBankControl4_2.Controls.AddRange(new Control[] { this.textBoxLevelLabel4_2, this.checkBox28, this.checkBox27, CreateCaption("Max", 96), this.ScaledLevelMax4_2, CreateCaption("Min", 122), this.ScaledLevelMin4_2, CreateCaption("Step", 148), this.ScaledLevelStep4_2 });
			this.groupBankSelector4_2 = CreateSelectorGroup("Control 2 Labels", 192, Duplo.PROP_SELECTOR_LABEL + "4_2_");
			pageBank4.Controls.Add(this.groupBankControl4_2);
			pageBank4.Controls.Add(this.groupBankSelector4_2);
			this.groupBankControl4_3 = CreateControlGroup("Control 3", 376);
			this.textBoxLevelLabel4_3 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "4_3", 8, 20);
			this.checkBox30 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 4, 3), 46);
			this.checkBox29 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 4, 3), 70);
			this.ScaledLevelMax4_3 = CreateLimitBox("levelMax4_3", 96);
			this.ScaledLevelMin4_3 = CreateLimitBox("levelMin4_3", 122);
			this.ScaledLevelStep4_3 = CreateStepLabel(148);
			this.groupBankControl4_3.Controls.AddRange(new Control[] { this.textBoxLevelLabel4_3, this.checkBox30, this.checkBox29, CreateCaption("Max", 96), this.ScaledLevelMax4_3, CreateCaption("Min", 122), this.ScaledLevelMin4_3, CreateCaption("Step", 148), this.ScaledLevelStep4_3 });
			this.groupBankSelector4_3 = CreateSelectorGroup("Control 3 Labels", 376, Duplo.PROP_SELECTOR_LABEL + "4_3_");
			pageBank4.Controls.Add(this.groupBankControl4_3);
			pageBank4.Controls.Add(this.groupBankSelector4_3);
			this.groupBankControl4_4 = CreateControlGroup("Control 4", 560);
			this.textBoxLevelLabel4_4 = CreateTextBox(Duplo.PROP_LEVEL_LABEL + "4_4", 8, 20);
			this.checkBox32 = CreateCheckBox("Scaled Level", Duplo.CreateBankPropName(Duplo.PROP_USESCALEDLEVEL, 4, 4), 46);
			this.checkBox31 = CreateCheckBox("Off at Minimum", Duplo.CreateBankPropName(Duplo.PROP_USEOFF, 4, 4), 70);
			this.ScaledLevelMax4_4 = CreateLimitBox("levelMax4_4", 96);
			this.ScaledLevelMin4_4 = CreateLimitBox("levelMin4_4", 122);
			this.ScaledLevelStep4_4 = CreateStepLabel(148);
			this.groupBankControl4_4.Controls.AddRange(new Control[] { this.textBoxLevelLabel4_4, this.checkBox32, this.checkBox31, CreateCaption("Max", 96), this.ScaledLevelMax4_4, CreateCaption("Min", 122), this.ScaledLevelMin4_4, CreateCaption("Step", 148), this.ScaledLevelStep4_4 });
			this.groupBankSelector4_4 = CreateSelectorGroup("Control 4 Labels", 560, Duplo.PROP_SELECTOR_LABEL + "4_4_");
			pageBank4.Controls.Add(this.groupBankControl4_4);
			pageBank4.Controls.Add(this.groupBankSelector4_4);
			this.tabControlBanks.TabPages.Add(pageBank4);
			this.groupSelector = CreateSelectorGroup("Selector Labels", 8, Duplo.PROP_SELECTOR_LABEL);
			this.groupSelector.Top = 484;
			this.labelIPAdressPrefix = new Label();
			this.labelIPAdressPrefix.Tag = "ipAddress";
			this.labelIPAdressPrefix.SetBounds(200, 490, 200, 20);
			this.buttonClose = new Button();
			this.buttonClose.Text = "Close";
			this.buttonClose.DialogResult = DialogResult.OK;
			this.buttonClose.SetBounds(693, 740, 75, 25);
			this.Controls.Add(this.tabControlBanks);
			this.Controls.Add(this.groupSelector);
			this.Controls.Add(this.labelIPAdressPrefix);
			this.Controls.Add(this.buttonClose);
			this.AcceptButton = this.buttonClose;
			this.ClientSize = new Size(776, 773);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.KeyPreview = true;
			this.Text = "CC-64 Properties";
			this.ResumeLayout(false);
		}

		private static GroupBox CreateControlGroup(string text, int left)
		{
			GroupBox group = new GroupBox();
			group.Text = text;
			// Each group is 176 by 176 at y = 8, so it ends at 184, above the selector group at
			// 190.
			group.SetBounds(left, 8, 176, 176);
			// Starts disabled, so nothing in the group can be edited until the group is enabled.
			group.Enabled = false;
			return group;
		}

		/// <summary>A group of SELECTOR_LABEL_COUNT label boxes tagged tagPrefix + 1, tagPrefix + 2 ...</summary>
		private static GroupBox CreateSelectorGroup(string text, int left, string tagPrefix)
		{
			GroupBox group = new GroupBox();
			group.Text = text;
			// Height is 32 + 8 × 26 = 240, a 26-pixel row per box plus room for the caption and
			// the bottom edge; from top 190 the group ends at 430, inside the 470-high tab
			// control.
			group.SetBounds(left, 190, 176, 32 + SELECTOR_LABEL_COUNT * 26);
			group.Enabled = false;
			// i runs from 1, so tags end in 1 to 8 rather than 0 to 7; box i sits at y = 20 + (i −
			// 1) × 26, which puts box 8 at 202.
			for (int i = 1; i <= SELECTOR_LABEL_COUNT; i++)
			{
				TextBox label = CreateTextBox(tagPrefix + i, 8, 20 + (i - 1) * 26);
				// Each box is also disabled on its own, so enabling the group alone leaves the
				// boxes disabled; they must be enabled one by one too.
				label.Enabled = false;
				group.Controls.Add(label);
			}
			return group;
		}

		private static TextBox CreateTextBox(string tag, int left, int top)
		{
			TextBox textBox = new TextBox();
			textBox.Tag = tag;
			// Every text box is 160 wide, which fits a 176-wide group at left 8.
			textBox.SetBounds(left, top, 160, 20);
			return textBox;
		}

		private static CheckBox CreateCheckBox(string text, string tag, int top)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.Text = text;
			checkBox.Tag = tag;
			checkBox.SetBounds(8, top, 160, 20);
			return checkBox;
		}

		private static Label CreateCaption(string text, int top)
		{
			Label caption = new Label();
			caption.Text = text;
			// Shifted 3 down and 18 high so the caption text lines up with the 20-high box beside
			// it at x = 52.
			caption.SetBounds(8, top + 3, 40, 18);
			return caption;
		}

		private static NumericUpDown CreateLimitBox(string tag, int top)
		{
			NumericUpDown box = new NumericUpDown();
			box.Tag = tag;
			// One decimal place within −100 to 100; NumericUpDown clamps values outside that range
			// to the nearer limit.
			box.DecimalPlaces = 1;
			box.Minimum = -100;
			box.Maximum = 100;
			box.SetBounds(52, top, 80, 20);
			return box;
		}

		private static Label CreateStepLabel(int top)
		{
			Label step = new Label();
			// Sits in the limit-box column at x = 52 with the same 3-pixel offset as the captions.
			step.SetBounds(52, top + 3, 80, 18);
			return step;
		}
	}
}
