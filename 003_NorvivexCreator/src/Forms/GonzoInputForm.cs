/*
 * Shows a control panel for a Gonzo node's inputs: one column per channel with a source selector,
 * a sensitivity selector, a level meter on a 0 to -60 dBFS scale and a mute button. The
 * constructor builds the layout, picks the 8 or 4 active meters by device type, turns on peak
 * hold, paints each mute button from the node's "muteN" property and titles each column with the
 * node's input label. Afterwards an external caller pushes levels through UpdateLevelValues or
 * GoOffline. Mute colour is kept in step from both directions: when a control changes and when a
 * node property changes.
 */
using System;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Forms
{
	public class GonzoInputForm : AbstractForm
	{
        private System.Windows.Forms.GroupBox groupBoxInput1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonMute1;
        private System.Windows.Forms.GroupBox groupBoxInput3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button buttonMute3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBoxInput2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonMute2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxInput8;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button buttonMute8;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBoxInput7;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button buttonMute7;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox groupBoxInput4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button buttonMute4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBoxInput6;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button buttonMute6;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBoxInput5;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button buttonMute5;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox inputSource1;
        /// <summary>
        /// comboBoxN is the source selector of column N+1, as its Tag inputSource(N+1) shows;
        /// comboBox1 belongs to Input 2.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox7;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.ComboBox gain1;
        private System.Windows.Forms.ComboBox gain8;
        private System.Windows.Forms.ComboBox gain7;
        private System.Windows.Forms.ComboBox gain4;
        private System.Windows.Forms.ComboBox gain6;
        private System.Windows.Forms.ComboBox gain3;
        private System.Windows.Forms.ComboBox gain5;
        private System.Windows.Forms.ComboBox gain2;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private style.net.lib.PM8500LevelMeter levelMeter1;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label74;
        private style.net.lib.PM8500LevelMeter levelMeter8;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.Label label122;
        private System.Windows.Forms.Label label123;
        private System.Windows.Forms.Label label124;
        private style.net.lib.PM8500LevelMeter levelMeter7;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.Label label117;
        private style.net.lib.PM8500LevelMeter levelMeter4;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.Label label96;
        private style.net.lib.PM8500LevelMeter levelMeter6;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.Label label110;
        private style.net.lib.PM8500LevelMeter levelMeter3;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label label89;
        private style.net.lib.PM8500LevelMeter levelMeter5;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label103;
        private style.net.lib.PM8500LevelMeter levelMeter2;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.ComboBox comboBox1;
        /// <summary>
        /// Meters indexed by zero-based channel, filled by InitTypeControls with 8 or 4 entries.
        /// UpdateLevelValues, GoOffline and SetPeakHold loop over exactly this array, so hidden
        /// columns get no updates.
        /// </summary>
        private style.net.lib.PM8500LevelMeter[] meter;

        /// <summary>
        /// Lays out eight identical 68×354 group boxes spaced 71 px apart (x = 12, 83, 154, … 509).
        /// Each starts with its meter at -60 and its mute button LightGray. The mute button Tags
        /// "mute1"…"mute8" double as node property names: OnControlValueChanged passes them to
        /// GetProperty.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GonzoInputForm));
            this.groupBoxInput1 = new System.Windows.Forms.GroupBox();
            this.levelMeter1 = new style.net.lib.PM8500LevelMeter();
            this.label75 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.gain1 = new System.Windows.Forms.ComboBox();
            this.inputSource1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonMute1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxInput2 = new System.Windows.Forms.GroupBox();
            this.levelMeter2 = new style.net.lib.PM8500LevelMeter();
            this.label76 = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.label78 = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.gain2 = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonMute2 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBoxInput3 = new System.Windows.Forms.GroupBox();
            this.levelMeter3 = new style.net.lib.PM8500LevelMeter();
            this.label83 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.label85 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.label87 = new System.Windows.Forms.Label();
            this.label88 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.gain3 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonMute3 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBoxInput4 = new System.Windows.Forms.GroupBox();
            this.levelMeter4 = new style.net.lib.PM8500LevelMeter();
            this.label90 = new System.Windows.Forms.Label();
            this.label91 = new System.Windows.Forms.Label();
            this.label92 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.label94 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.label96 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.gain4 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.buttonMute4 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBoxInput8 = new System.Windows.Forms.GroupBox();
            this.levelMeter8 = new style.net.lib.PM8500LevelMeter();
            this.label118 = new System.Windows.Forms.Label();
            this.label119 = new System.Windows.Forms.Label();
            this.label120 = new System.Windows.Forms.Label();
            this.label121 = new System.Windows.Forms.Label();
            this.label122 = new System.Windows.Forms.Label();
            this.label123 = new System.Windows.Forms.Label();
            this.label124 = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.gain8 = new System.Windows.Forms.ComboBox();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.buttonMute8 = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBoxInput7 = new System.Windows.Forms.GroupBox();
            this.levelMeter7 = new style.net.lib.PM8500LevelMeter();
            this.label111 = new System.Windows.Forms.Label();
            this.label112 = new System.Windows.Forms.Label();
            this.label113 = new System.Windows.Forms.Label();
            this.label114 = new System.Windows.Forms.Label();
            this.label115 = new System.Windows.Forms.Label();
            this.label116 = new System.Windows.Forms.Label();
            this.label117 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.gain7 = new System.Windows.Forms.ComboBox();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.buttonMute7 = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.groupBoxInput6 = new System.Windows.Forms.GroupBox();
            this.levelMeter6 = new style.net.lib.PM8500LevelMeter();
            this.label104 = new System.Windows.Forms.Label();
            this.label105 = new System.Windows.Forms.Label();
            this.label106 = new System.Windows.Forms.Label();
            this.label107 = new System.Windows.Forms.Label();
            this.label108 = new System.Windows.Forms.Label();
            this.label109 = new System.Windows.Forms.Label();
            this.label110 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.gain6 = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.buttonMute6 = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBoxInput5 = new System.Windows.Forms.GroupBox();
            this.levelMeter5 = new style.net.lib.PM8500LevelMeter();
            this.label97 = new System.Windows.Forms.Label();
            this.label98 = new System.Windows.Forms.Label();
            this.label99 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.label101 = new System.Windows.Forms.Label();
            this.label102 = new System.Windows.Forms.Label();
            this.label103 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.gain5 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.buttonMute5 = new System.Windows.Forms.Button();
            this.label32 = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.groupBoxInput1.SuspendLayout();
            this.groupBoxInput2.SuspendLayout();
            this.groupBoxInput3.SuspendLayout();
            this.groupBoxInput4.SuspendLayout();
            this.groupBoxInput8.SuspendLayout();
            this.groupBoxInput7.SuspendLayout();
            this.groupBoxInput6.SuspendLayout();
            this.groupBoxInput5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(586, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.groupBoxInput8);
            this.panelBody.Controls.Add(this.groupBoxInput7);
            this.panelBody.Controls.Add(this.groupBoxInput4);
            this.panelBody.Controls.Add(this.groupBoxInput6);
            this.panelBody.Controls.Add(this.groupBoxInput3);
            this.panelBody.Controls.Add(this.groupBoxInput5);
            this.panelBody.Controls.Add(this.groupBoxInput2);
            this.panelBody.Controls.Add(this.groupBoxInput1);
            this.panelBody.Size = new System.Drawing.Size(586, 370);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(484, 8);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(474, 8);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(464, 8);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(440, 8);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(440, 8);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(484, 8);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(464, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(420, 18);
            // 
            // groupBoxInput1
            // 
            this.groupBoxInput1.Controls.Add(this.levelMeter1);
            this.groupBoxInput1.Controls.Add(this.label75);
            this.groupBoxInput1.Controls.Add(this.label74);
            this.groupBoxInput1.Controls.Add(this.label37);
            this.groupBoxInput1.Controls.Add(this.label36);
            this.groupBoxInput1.Controls.Add(this.label35);
            this.groupBoxInput1.Controls.Add(this.label34);
            this.groupBoxInput1.Controls.Add(this.label33);
            this.groupBoxInput1.Controls.Add(this.gain1);
            this.groupBoxInput1.Controls.Add(this.inputSource1);
            this.groupBoxInput1.Controls.Add(this.label4);
            this.groupBoxInput1.Controls.Add(this.label3);
            this.groupBoxInput1.Controls.Add(this.label2);
            this.groupBoxInput1.Controls.Add(this.buttonMute1);
            this.groupBoxInput1.Controls.Add(this.label1);
            this.groupBoxInput1.Location = new System.Drawing.Point(12, 6);
            this.groupBoxInput1.Name = "groupBoxInput1";
            this.groupBoxInput1.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput1.TabIndex = 1;
            this.groupBoxInput1.TabStop = false;
            this.groupBoxInput1.Text = "Input 1";
            // 
            // levelMeter1
            // 
            this.levelMeter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter1.BackgroundImage")));
            this.levelMeter1.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter1.Level = -60;
            this.levelMeter1.Location = new System.Drawing.Point(39, 122);
            this.levelMeter1.Name = "levelMeter1";
            this.levelMeter1.PeakHold = false;
            this.levelMeter1.PeakLevel = -60;
            this.levelMeter1.Size = new System.Drawing.Size(12, 190);
            this.levelMeter1.TabIndex = 35;
            this.levelMeter1.Tag = "levelMeter1";
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(14, 251);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(30, 14);
            this.label75.TabIndex = 34;
            this.label75.Text = "-36 -";
            this.label75.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(13, 182);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(30, 14);
            this.label74.TabIndex = 33;
            this.label74.Text = "-18 -";
            this.label74.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(14, 274);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(30, 14);
            this.label37.TabIndex = 31;
            this.label37.Text = "-42 -";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(14, 228);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(30, 14);
            this.label36.TabIndex = 30;
            this.label36.Text = "-30 -";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(20, 135);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(24, 14);
            this.label35.TabIndex = 29;
            this.label35.Text = "-6 -";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(14, 158);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(30, 14);
            this.label34.TabIndex = 28;
            this.label34.Text = "-12 -";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(13, 205);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(30, 14);
            this.label33.TabIndex = 27;
            this.label33.Text = "-24 -";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain1
            // 
            this.gain1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain1.FormattingEnabled = true;
            this.gain1.Location = new System.Drawing.Point(5, 71);
            this.gain1.Name = "gain1";
            this.gain1.Size = new System.Drawing.Size(60, 22);
            this.gain1.TabIndex = 2;
            this.gain1.Tag = "gain1";
            // 
            // inputSource1
            // 
            this.inputSource1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.inputSource1.FormattingEnabled = true;
            this.inputSource1.Location = new System.Drawing.Point(5, 23);
            this.inputSource1.Name = "inputSource1";
            this.inputSource1.Size = new System.Drawing.Size(60, 22);
            this.inputSource1.TabIndex = 1;
            this.inputSource1.Tag = "inputSource1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 298);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 14);
            this.label4.TabIndex = 26;
            this.label4.Text = "-60 -";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 14);
            this.label3.TabIndex = 25;
            this.label3.Text = "dBFS";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 14);
            this.label2.TabIndex = 24;
            this.label2.Text = "0 -";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonMute1
            // 
            this.buttonMute1.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute1.Location = new System.Drawing.Point(8, 320);
            this.buttonMute1.Name = "buttonMute1";
            this.buttonMute1.Size = new System.Drawing.Size(50, 26);
            this.buttonMute1.TabIndex = 3;
            this.buttonMute1.Tag = "mute1";
            this.buttonMute1.Text = "Mute";
            this.buttonMute1.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Sensitivity";
            // 
            // groupBoxInput2
            // 
            this.groupBoxInput2.Controls.Add(this.levelMeter2);
            this.groupBoxInput2.Controls.Add(this.label76);
            this.groupBoxInput2.Controls.Add(this.label77);
            this.groupBoxInput2.Controls.Add(this.label78);
            this.groupBoxInput2.Controls.Add(this.label79);
            this.groupBoxInput2.Controls.Add(this.label80);
            this.groupBoxInput2.Controls.Add(this.label81);
            this.groupBoxInput2.Controls.Add(this.label82);
            this.groupBoxInput2.Controls.Add(this.label17);
            this.groupBoxInput2.Controls.Add(this.label19);
            this.groupBoxInput2.Controls.Add(this.gain2);
            this.groupBoxInput2.Controls.Add(this.comboBox1);
            this.groupBoxInput2.Controls.Add(this.label6);
            this.groupBoxInput2.Controls.Add(this.buttonMute2);
            this.groupBoxInput2.Controls.Add(this.label8);
            this.groupBoxInput2.Location = new System.Drawing.Point(83, 6);
            this.groupBoxInput2.Name = "groupBoxInput2";
            this.groupBoxInput2.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput2.TabIndex = 2;
            this.groupBoxInput2.TabStop = false;
            this.groupBoxInput2.Text = "Input 2";
            // 
            // levelMeter2
            // 
            this.levelMeter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter2.BackgroundImage")));
            this.levelMeter2.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter2.Level = -60;
            this.levelMeter2.Location = new System.Drawing.Point(39, 122);
            this.levelMeter2.Name = "levelMeter2";
            this.levelMeter2.PeakHold = false;
            this.levelMeter2.PeakLevel = -60;
            this.levelMeter2.Size = new System.Drawing.Size(12, 190);
            this.levelMeter2.TabIndex = 47;
            this.levelMeter2.Tag = "levelMeter2";
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(14, 251);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(30, 14);
            this.label76.TabIndex = 46;
            this.label76.Text = "-36 -";
            this.label76.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(13, 182);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(30, 14);
            this.label77.TabIndex = 45;
            this.label77.Text = "-18 -";
            this.label77.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(14, 274);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(30, 14);
            this.label78.TabIndex = 44;
            this.label78.Text = "-42 -";
            this.label78.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(14, 228);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(30, 14);
            this.label79.TabIndex = 43;
            this.label79.Text = "-30 -";
            this.label79.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(20, 135);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(24, 14);
            this.label80.TabIndex = 42;
            this.label80.Text = "-6 -";
            this.label80.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(14, 158);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(30, 14);
            this.label81.TabIndex = 41;
            this.label81.Text = "-12 -";
            this.label81.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(13, 205);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(30, 14);
            this.label82.TabIndex = 40;
            this.label82.Text = "-24 -";
            this.label82.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(14, 298);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(30, 14);
            this.label17.TabIndex = 33;
            this.label17.Text = "-60 -";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(24, 112);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(20, 14);
            this.label19.TabIndex = 32;
            this.label19.Text = "0 -";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain2
            // 
            this.gain2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain2.FormattingEnabled = true;
            this.gain2.Location = new System.Drawing.Point(5, 71);
            this.gain2.Name = "gain2";
            this.gain2.Size = new System.Drawing.Size(60, 22);
            this.gain2.TabIndex = 2;
            this.gain2.Tag = "gain2";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(5, 23);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(60, 22);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.Tag = "inputSource2";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 99);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 14);
            this.label6.TabIndex = 25;
            this.label6.Text = "dBFS";
            // 
            // buttonMute2
            // 
            this.buttonMute2.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute2.Location = new System.Drawing.Point(6, 320);
            this.buttonMute2.Name = "buttonMute2";
            this.buttonMute2.Size = new System.Drawing.Size(50, 26);
            this.buttonMute2.TabIndex = 3;
            this.buttonMute2.Tag = "mute2";
            this.buttonMute2.Text = "Mute";
            this.buttonMute2.UseVisualStyleBackColor = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 14);
            this.label8.TabIndex = 1;
            this.label8.Text = "Sensitivity";
            // 
            // groupBoxInput3
            // 
            this.groupBoxInput3.Controls.Add(this.levelMeter3);
            this.groupBoxInput3.Controls.Add(this.label83);
            this.groupBoxInput3.Controls.Add(this.label84);
            this.groupBoxInput3.Controls.Add(this.label85);
            this.groupBoxInput3.Controls.Add(this.label86);
            this.groupBoxInput3.Controls.Add(this.label87);
            this.groupBoxInput3.Controls.Add(this.label88);
            this.groupBoxInput3.Controls.Add(this.label89);
            this.groupBoxInput3.Controls.Add(this.label31);
            this.groupBoxInput3.Controls.Add(this.label38);
            this.groupBoxInput3.Controls.Add(this.gain3);
            this.groupBoxInput3.Controls.Add(this.comboBox2);
            this.groupBoxInput3.Controls.Add(this.label10);
            this.groupBoxInput3.Controls.Add(this.buttonMute3);
            this.groupBoxInput3.Controls.Add(this.label12);
            this.groupBoxInput3.Location = new System.Drawing.Point(154, 6);
            this.groupBoxInput3.Name = "groupBoxInput3";
            this.groupBoxInput3.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput3.TabIndex = 3;
            this.groupBoxInput3.TabStop = false;
            this.groupBoxInput3.Text = "Input 3";
            // 
            // levelMeter3
            // 
            this.levelMeter3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter3.BackgroundImage")));
            this.levelMeter3.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter3.Level = -60;
            this.levelMeter3.Location = new System.Drawing.Point(39, 122);
            this.levelMeter3.Name = "levelMeter3";
            this.levelMeter3.PeakHold = false;
            this.levelMeter3.PeakLevel = -60;
            this.levelMeter3.Size = new System.Drawing.Size(12, 190);
            this.levelMeter3.TabIndex = 54;
            this.levelMeter3.Tag = "levelMeter3";
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(14, 251);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(30, 14);
            this.label83.TabIndex = 53;
            this.label83.Text = "-36 -";
            this.label83.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(13, 182);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(30, 14);
            this.label84.TabIndex = 52;
            this.label84.Text = "-18 -";
            this.label84.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(14, 274);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(30, 14);
            this.label85.TabIndex = 51;
            this.label85.Text = "-42 -";
            this.label85.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(14, 228);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(30, 14);
            this.label86.TabIndex = 50;
            this.label86.Text = "-30 -";
            this.label86.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(20, 135);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(24, 14);
            this.label87.TabIndex = 49;
            this.label87.Text = "-6 -";
            this.label87.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(14, 158);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(30, 14);
            this.label88.TabIndex = 48;
            this.label88.Text = "-12 -";
            this.label88.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(13, 205);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(30, 14);
            this.label89.TabIndex = 47;
            this.label89.Text = "-24 -";
            this.label89.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(14, 298);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(30, 14);
            this.label31.TabIndex = 40;
            this.label31.Text = "-60 -";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(24, 112);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(20, 14);
            this.label38.TabIndex = 39;
            this.label38.Text = "0 -";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain3
            // 
            this.gain3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain3.FormattingEnabled = true;
            this.gain3.Location = new System.Drawing.Point(5, 71);
            this.gain3.Name = "gain3";
            this.gain3.Size = new System.Drawing.Size(60, 22);
            this.gain3.TabIndex = 2;
            this.gain3.Tag = "gain3";
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(5, 23);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(60, 22);
            this.comboBox2.TabIndex = 1;
            this.comboBox2.Tag = "inputSource3";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 99);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 14);
            this.label10.TabIndex = 25;
            this.label10.Text = "dBFS";
            // 
            // buttonMute3
            // 
            this.buttonMute3.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute3.Location = new System.Drawing.Point(8, 320);
            this.buttonMute3.Name = "buttonMute3";
            this.buttonMute3.Size = new System.Drawing.Size(50, 26);
            this.buttonMute3.TabIndex = 3;
            this.buttonMute3.Tag = "mute3";
            this.buttonMute3.Text = "Mute";
            this.buttonMute3.UseVisualStyleBackColor = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 54);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 14);
            this.label12.TabIndex = 1;
            this.label12.Text = "Sensitivity";
            // 
            // groupBoxInput4
            // 
            this.groupBoxInput4.Controls.Add(this.levelMeter4);
            this.groupBoxInput4.Controls.Add(this.label90);
            this.groupBoxInput4.Controls.Add(this.label91);
            this.groupBoxInput4.Controls.Add(this.label92);
            this.groupBoxInput4.Controls.Add(this.label93);
            this.groupBoxInput4.Controls.Add(this.label94);
            this.groupBoxInput4.Controls.Add(this.label95);
            this.groupBoxInput4.Controls.Add(this.label96);
            this.groupBoxInput4.Controls.Add(this.label44);
            this.groupBoxInput4.Controls.Add(this.label45);
            this.groupBoxInput4.Controls.Add(this.gain4);
            this.groupBoxInput4.Controls.Add(this.comboBox3);
            this.groupBoxInput4.Controls.Add(this.label14);
            this.groupBoxInput4.Controls.Add(this.buttonMute4);
            this.groupBoxInput4.Controls.Add(this.label16);
            this.groupBoxInput4.Location = new System.Drawing.Point(225, 6);
            this.groupBoxInput4.Name = "groupBoxInput4";
            this.groupBoxInput4.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput4.TabIndex = 4;
            this.groupBoxInput4.TabStop = false;
            this.groupBoxInput4.Text = "Input 4";
            // 
            // levelMeter4
            // 
            this.levelMeter4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter4.BackgroundImage")));
            this.levelMeter4.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter4.Level = -60;
            this.levelMeter4.Location = new System.Drawing.Point(39, 122);
            this.levelMeter4.Name = "levelMeter4";
            this.levelMeter4.PeakHold = false;
            this.levelMeter4.PeakLevel = -60;
            this.levelMeter4.Size = new System.Drawing.Size(12, 190);
            this.levelMeter4.TabIndex = 54;
            this.levelMeter4.Tag = "levelMeter4";
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(14, 251);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(30, 14);
            this.label90.TabIndex = 53;
            this.label90.Text = "-36 -";
            this.label90.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(13, 182);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(30, 14);
            this.label91.TabIndex = 52;
            this.label91.Text = "-18 -";
            this.label91.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(14, 274);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(30, 14);
            this.label92.TabIndex = 51;
            this.label92.Text = "-42 -";
            this.label92.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(14, 228);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(30, 14);
            this.label93.TabIndex = 50;
            this.label93.Text = "-30 -";
            this.label93.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(20, 135);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(24, 14);
            this.label94.TabIndex = 49;
            this.label94.Text = "-6 -";
            this.label94.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Location = new System.Drawing.Point(14, 158);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(30, 14);
            this.label95.TabIndex = 48;
            this.label95.Text = "-12 -";
            this.label95.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(13, 205);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(30, 14);
            this.label96.TabIndex = 47;
            this.label96.Text = "-24 -";
            this.label96.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(14, 298);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(30, 14);
            this.label44.TabIndex = 40;
            this.label44.Text = "-60 -";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(24, 112);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(20, 14);
            this.label45.TabIndex = 39;
            this.label45.Text = "0 -";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain4
            // 
            this.gain4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain4.FormattingEnabled = true;
            this.gain4.Location = new System.Drawing.Point(5, 71);
            this.gain4.Name = "gain4";
            this.gain4.Size = new System.Drawing.Size(60, 22);
            this.gain4.TabIndex = 2;
            this.gain4.Tag = "gain4";
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(5, 23);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(60, 22);
            this.comboBox3.TabIndex = 1;
            this.comboBox3.Tag = "inputSource4";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(14, 99);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(33, 14);
            this.label14.TabIndex = 25;
            this.label14.Text = "dBFS";
            // 
            // buttonMute4
            // 
            this.buttonMute4.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute4.Location = new System.Drawing.Point(8, 320);
            this.buttonMute4.Name = "buttonMute4";
            this.buttonMute4.Size = new System.Drawing.Size(50, 26);
            this.buttonMute4.TabIndex = 3;
            this.buttonMute4.Tag = "mute4";
            this.buttonMute4.Text = "Mute";
            this.buttonMute4.UseVisualStyleBackColor = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(5, 54);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(56, 14);
            this.label16.TabIndex = 1;
            this.label16.Text = "Sensitivity";
            // 
            // groupBoxInput8
            // 
            this.groupBoxInput8.Controls.Add(this.levelMeter8);
            this.groupBoxInput8.Controls.Add(this.label118);
            this.groupBoxInput8.Controls.Add(this.label119);
            this.groupBoxInput8.Controls.Add(this.label120);
            this.groupBoxInput8.Controls.Add(this.label121);
            this.groupBoxInput8.Controls.Add(this.label122);
            this.groupBoxInput8.Controls.Add(this.label123);
            this.groupBoxInput8.Controls.Add(this.label124);
            this.groupBoxInput8.Controls.Add(this.label72);
            this.groupBoxInput8.Controls.Add(this.label73);
            this.groupBoxInput8.Controls.Add(this.gain8);
            this.groupBoxInput8.Controls.Add(this.comboBox7);
            this.groupBoxInput8.Controls.Add(this.label18);
            this.groupBoxInput8.Controls.Add(this.buttonMute8);
            this.groupBoxInput8.Controls.Add(this.label20);
            this.groupBoxInput8.Location = new System.Drawing.Point(509, 6);
            this.groupBoxInput8.Name = "groupBoxInput8";
            this.groupBoxInput8.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput8.TabIndex = 8;
            this.groupBoxInput8.TabStop = false;
            this.groupBoxInput8.Text = "Input 8";
            // 
            // levelMeter8
            // 
            this.levelMeter8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter8.BackgroundImage")));
            this.levelMeter8.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter8.Level = -60;
            this.levelMeter8.Location = new System.Drawing.Point(39, 122);
            this.levelMeter8.Name = "levelMeter8";
            this.levelMeter8.PeakHold = false;
            this.levelMeter8.PeakLevel = -60;
            this.levelMeter8.Size = new System.Drawing.Size(12, 190);
            this.levelMeter8.TabIndex = 54;
            this.levelMeter8.Tag = "levelMeter8";
            // 
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(14, 251);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(30, 14);
            this.label118.TabIndex = 53;
            this.label118.Text = "-36 -";
            this.label118.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(13, 182);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(30, 14);
            this.label119.TabIndex = 52;
            this.label119.Text = "-18 -";
            this.label119.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(14, 274);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(30, 14);
            this.label120.TabIndex = 51;
            this.label120.Text = "-42 -";
            this.label120.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label121
            // 
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(14, 228);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(30, 14);
            this.label121.TabIndex = 50;
            this.label121.Text = "-30 -";
            this.label121.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label122
            // 
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(20, 135);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(24, 14);
            this.label122.TabIndex = 49;
            this.label122.Text = "-6 -";
            this.label122.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label123
            // 
            this.label123.AutoSize = true;
            this.label123.Location = new System.Drawing.Point(14, 158);
            this.label123.Name = "label123";
            this.label123.Size = new System.Drawing.Size(30, 14);
            this.label123.TabIndex = 48;
            this.label123.Text = "-12 -";
            this.label123.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label124
            // 
            this.label124.AutoSize = true;
            this.label124.Location = new System.Drawing.Point(13, 205);
            this.label124.Name = "label124";
            this.label124.Size = new System.Drawing.Size(30, 14);
            this.label124.TabIndex = 47;
            this.label124.Text = "-24 -";
            this.label124.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(14, 298);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(30, 14);
            this.label72.TabIndex = 40;
            this.label72.Text = "-60 -";
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(24, 112);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(20, 14);
            this.label73.TabIndex = 39;
            this.label73.Text = "0 -";
            this.label73.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain8
            // 
            this.gain8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain8.FormattingEnabled = true;
            this.gain8.Location = new System.Drawing.Point(5, 71);
            this.gain8.Name = "gain8";
            this.gain8.Size = new System.Drawing.Size(60, 22);
            this.gain8.TabIndex = 2;
            this.gain8.Tag = "gain8";
            // 
            // comboBox7
            // 
            this.comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox7.FormattingEnabled = true;
            this.comboBox7.Location = new System.Drawing.Point(5, 23);
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.Size = new System.Drawing.Size(60, 22);
            this.comboBox7.TabIndex = 1;
            this.comboBox7.Tag = "inputSource8";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(14, 99);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(33, 14);
            this.label18.TabIndex = 25;
            this.label18.Text = "dBFS";
            // 
            // buttonMute8
            // 
            this.buttonMute8.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute8.Location = new System.Drawing.Point(8, 320);
            this.buttonMute8.Name = "buttonMute8";
            this.buttonMute8.Size = new System.Drawing.Size(50, 26);
            this.buttonMute8.TabIndex = 3;
            this.buttonMute8.Tag = "mute8";
            this.buttonMute8.Text = "Mute";
            this.buttonMute8.UseVisualStyleBackColor = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(5, 54);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 14);
            this.label20.TabIndex = 1;
            this.label20.Text = "Sensitivity";
            // 
            // groupBoxInput7
            // 
            this.groupBoxInput7.Controls.Add(this.levelMeter7);
            this.groupBoxInput7.Controls.Add(this.label111);
            this.groupBoxInput7.Controls.Add(this.label112);
            this.groupBoxInput7.Controls.Add(this.label113);
            this.groupBoxInput7.Controls.Add(this.label114);
            this.groupBoxInput7.Controls.Add(this.label115);
            this.groupBoxInput7.Controls.Add(this.label116);
            this.groupBoxInput7.Controls.Add(this.label117);
            this.groupBoxInput7.Controls.Add(this.label65);
            this.groupBoxInput7.Controls.Add(this.label66);
            this.groupBoxInput7.Controls.Add(this.gain7);
            this.groupBoxInput7.Controls.Add(this.comboBox6);
            this.groupBoxInput7.Controls.Add(this.label22);
            this.groupBoxInput7.Controls.Add(this.buttonMute7);
            this.groupBoxInput7.Controls.Add(this.label24);
            this.groupBoxInput7.Location = new System.Drawing.Point(438, 6);
            this.groupBoxInput7.Name = "groupBoxInput7";
            this.groupBoxInput7.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput7.TabIndex = 7;
            this.groupBoxInput7.TabStop = false;
            this.groupBoxInput7.Text = "Input 7";
            // 
            // levelMeter7
            // 
            this.levelMeter7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter7.BackgroundImage")));
            this.levelMeter7.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter7.Level = -60;
            this.levelMeter7.Location = new System.Drawing.Point(39, 122);
            this.levelMeter7.Name = "levelMeter7";
            this.levelMeter7.PeakHold = false;
            this.levelMeter7.PeakLevel = -60;
            this.levelMeter7.Size = new System.Drawing.Size(12, 190);
            this.levelMeter7.TabIndex = 54;
            this.levelMeter7.Tag = "levelMeter7";
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(14, 251);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(30, 14);
            this.label111.TabIndex = 53;
            this.label111.Text = "-36 -";
            this.label111.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(13, 182);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(30, 14);
            this.label112.TabIndex = 52;
            this.label112.Text = "-18 -";
            this.label112.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(14, 274);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(30, 14);
            this.label113.TabIndex = 51;
            this.label113.Text = "-42 -";
            this.label113.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(14, 228);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(30, 14);
            this.label114.TabIndex = 50;
            this.label114.Text = "-30 -";
            this.label114.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(20, 135);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(24, 14);
            this.label115.TabIndex = 49;
            this.label115.Text = "-6 -";
            this.label115.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label116
            // 
            this.label116.AutoSize = true;
            this.label116.Location = new System.Drawing.Point(14, 158);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(30, 14);
            this.label116.TabIndex = 48;
            this.label116.Text = "-12 -";
            this.label116.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(13, 205);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(30, 14);
            this.label117.TabIndex = 47;
            this.label117.Text = "-24 -";
            this.label117.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(14, 298);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(30, 14);
            this.label65.TabIndex = 40;
            this.label65.Text = "-60 -";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(24, 112);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(20, 14);
            this.label66.TabIndex = 39;
            this.label66.Text = "0 -";
            this.label66.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain7
            // 
            this.gain7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain7.FormattingEnabled = true;
            this.gain7.Location = new System.Drawing.Point(5, 71);
            this.gain7.Name = "gain7";
            this.gain7.Size = new System.Drawing.Size(60, 22);
            this.gain7.TabIndex = 2;
            this.gain7.Tag = "gain7";
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Location = new System.Drawing.Point(5, 23);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(60, 22);
            this.comboBox6.TabIndex = 1;
            this.comboBox6.Tag = "inputSource7";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(14, 99);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(33, 14);
            this.label22.TabIndex = 25;
            this.label22.Text = "dBFS";
            // 
            // buttonMute7
            // 
            this.buttonMute7.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute7.Location = new System.Drawing.Point(8, 320);
            this.buttonMute7.Name = "buttonMute7";
            this.buttonMute7.Size = new System.Drawing.Size(50, 26);
            this.buttonMute7.TabIndex = 3;
            this.buttonMute7.Tag = "mute7";
            this.buttonMute7.Text = "Mute";
            this.buttonMute7.UseVisualStyleBackColor = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(5, 54);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(56, 14);
            this.label24.TabIndex = 1;
            this.label24.Text = "Sensitivity";
            // 
            // groupBoxInput6
            // 
            this.groupBoxInput6.Controls.Add(this.levelMeter6);
            this.groupBoxInput6.Controls.Add(this.label104);
            this.groupBoxInput6.Controls.Add(this.label105);
            this.groupBoxInput6.Controls.Add(this.label106);
            this.groupBoxInput6.Controls.Add(this.label107);
            this.groupBoxInput6.Controls.Add(this.label108);
            this.groupBoxInput6.Controls.Add(this.label109);
            this.groupBoxInput6.Controls.Add(this.label110);
            this.groupBoxInput6.Controls.Add(this.label58);
            this.groupBoxInput6.Controls.Add(this.label59);
            this.groupBoxInput6.Controls.Add(this.gain6);
            this.groupBoxInput6.Controls.Add(this.comboBox5);
            this.groupBoxInput6.Controls.Add(this.label26);
            this.groupBoxInput6.Controls.Add(this.buttonMute6);
            this.groupBoxInput6.Controls.Add(this.label28);
            this.groupBoxInput6.Location = new System.Drawing.Point(367, 6);
            this.groupBoxInput6.Name = "groupBoxInput6";
            this.groupBoxInput6.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput6.TabIndex = 6;
            this.groupBoxInput6.TabStop = false;
            this.groupBoxInput6.Text = "Input 6";
            // 
            // levelMeter6
            // 
            this.levelMeter6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter6.BackgroundImage")));
            this.levelMeter6.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter6.Level = -60;
            this.levelMeter6.Location = new System.Drawing.Point(39, 122);
            this.levelMeter6.Name = "levelMeter6";
            this.levelMeter6.PeakHold = false;
            this.levelMeter6.PeakLevel = -60;
            this.levelMeter6.Size = new System.Drawing.Size(12, 190);
            this.levelMeter6.TabIndex = 54;
            this.levelMeter6.Tag = "levelMeter6";
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(14, 251);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(30, 14);
            this.label104.TabIndex = 53;
            this.label104.Text = "-36 -";
            this.label104.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(13, 182);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(30, 14);
            this.label105.TabIndex = 52;
            this.label105.Text = "-18 -";
            this.label105.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label106
            // 
            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(14, 274);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(30, 14);
            this.label106.TabIndex = 51;
            this.label106.Text = "-42 -";
            this.label106.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(14, 228);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(30, 14);
            this.label107.TabIndex = 50;
            this.label107.Text = "-30 -";
            this.label107.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(20, 135);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(24, 14);
            this.label108.TabIndex = 49;
            this.label108.Text = "-6 -";
            this.label108.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Location = new System.Drawing.Point(14, 158);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(30, 14);
            this.label109.TabIndex = 48;
            this.label109.Text = "-12 -";
            this.label109.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Location = new System.Drawing.Point(13, 205);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(30, 14);
            this.label110.TabIndex = 47;
            this.label110.Text = "-24 -";
            this.label110.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(14, 298);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(30, 14);
            this.label58.TabIndex = 40;
            this.label58.Text = "-60 -";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(24, 112);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(20, 14);
            this.label59.TabIndex = 39;
            this.label59.Text = "0 -";
            this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain6
            // 
            this.gain6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain6.FormattingEnabled = true;
            this.gain6.Location = new System.Drawing.Point(5, 71);
            this.gain6.Name = "gain6";
            this.gain6.Size = new System.Drawing.Size(60, 22);
            this.gain6.TabIndex = 2;
            this.gain6.Tag = "gain6";
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Location = new System.Drawing.Point(5, 23);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(60, 22);
            this.comboBox5.TabIndex = 1;
            this.comboBox5.Tag = "inputSource6";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(14, 99);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(33, 14);
            this.label26.TabIndex = 25;
            this.label26.Text = "dBFS";
            // 
            // buttonMute6
            // 
            this.buttonMute6.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute6.Location = new System.Drawing.Point(8, 320);
            this.buttonMute6.Name = "buttonMute6";
            this.buttonMute6.Size = new System.Drawing.Size(50, 26);
            this.buttonMute6.TabIndex = 3;
            this.buttonMute6.Tag = "mute6";
            this.buttonMute6.Text = "Mute";
            this.buttonMute6.UseVisualStyleBackColor = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(5, 54);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(56, 14);
            this.label28.TabIndex = 1;
            this.label28.Text = "Sensitivity";
            // 
            // groupBoxInput5
            // 
            this.groupBoxInput5.Controls.Add(this.levelMeter5);
            this.groupBoxInput5.Controls.Add(this.label97);
            this.groupBoxInput5.Controls.Add(this.label98);
            this.groupBoxInput5.Controls.Add(this.label99);
            this.groupBoxInput5.Controls.Add(this.label100);
            this.groupBoxInput5.Controls.Add(this.label101);
            this.groupBoxInput5.Controls.Add(this.label102);
            this.groupBoxInput5.Controls.Add(this.label103);
            this.groupBoxInput5.Controls.Add(this.label51);
            this.groupBoxInput5.Controls.Add(this.label52);
            this.groupBoxInput5.Controls.Add(this.gain5);
            this.groupBoxInput5.Controls.Add(this.comboBox4);
            this.groupBoxInput5.Controls.Add(this.label30);
            this.groupBoxInput5.Controls.Add(this.buttonMute5);
            this.groupBoxInput5.Controls.Add(this.label32);
            this.groupBoxInput5.Location = new System.Drawing.Point(296, 6);
            this.groupBoxInput5.Name = "groupBoxInput5";
            this.groupBoxInput5.Size = new System.Drawing.Size(68, 354);
            this.groupBoxInput5.TabIndex = 5;
            this.groupBoxInput5.TabStop = false;
            this.groupBoxInput5.Text = "Input 5";
            // 
            // levelMeter5
            // 
            this.levelMeter5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter5.BackgroundImage")));
            this.levelMeter5.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter5.Level = -60;
            this.levelMeter5.Location = new System.Drawing.Point(39, 122);
            this.levelMeter5.Name = "levelMeter5";
            this.levelMeter5.PeakHold = false;
            this.levelMeter5.PeakLevel = -60;
            this.levelMeter5.Size = new System.Drawing.Size(12, 190);
            this.levelMeter5.TabIndex = 54;
            this.levelMeter5.Tag = "levelMeter5";
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(14, 251);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(30, 14);
            this.label97.TabIndex = 53;
            this.label97.Text = "-36 -";
            this.label97.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(13, 182);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(30, 14);
            this.label98.TabIndex = 52;
            this.label98.Text = "-18 -";
            this.label98.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(14, 274);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(30, 14);
            this.label99.TabIndex = 51;
            this.label99.Text = "-42 -";
            this.label99.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(14, 228);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(30, 14);
            this.label100.TabIndex = 50;
            this.label100.Text = "-30 -";
            this.label100.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(20, 135);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(24, 14);
            this.label101.TabIndex = 49;
            this.label101.Text = "-6 -";
            this.label101.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(14, 158);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(30, 14);
            this.label102.TabIndex = 48;
            this.label102.Text = "-12 -";
            this.label102.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(13, 205);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(30, 14);
            this.label103.TabIndex = 47;
            this.label103.Text = "-24 -";
            this.label103.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(14, 298);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(30, 14);
            this.label51.TabIndex = 40;
            this.label51.Text = "-60 -";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(24, 112);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(20, 14);
            this.label52.TabIndex = 39;
            this.label52.Text = "0 -";
            this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gain5
            // 
            this.gain5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gain5.FormattingEnabled = true;
            this.gain5.Location = new System.Drawing.Point(5, 71);
            this.gain5.Name = "gain5";
            this.gain5.Size = new System.Drawing.Size(60, 22);
            this.gain5.TabIndex = 2;
            this.gain5.Tag = "gain5";
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(5, 23);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(60, 22);
            this.comboBox4.TabIndex = 1;
            this.comboBox4.Tag = "inputSource5";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(14, 99);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(33, 14);
            this.label30.TabIndex = 25;
            this.label30.Text = "dBFS";
            // 
            // buttonMute5
            // 
            this.buttonMute5.BackColor = System.Drawing.Color.LightGray;
            this.buttonMute5.Location = new System.Drawing.Point(8, 320);
            this.buttonMute5.Name = "buttonMute5";
            this.buttonMute5.Size = new System.Drawing.Size(50, 26);
            this.buttonMute5.TabIndex = 3;
            this.buttonMute5.Tag = "mute5";
            this.buttonMute5.Text = "Mute";
            this.buttonMute5.UseVisualStyleBackColor = false;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(5, 54);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(56, 14);
            this.label32.TabIndex = 1;
            this.label32.Text = "Sensitivity";
            // 
            // GonzoInputForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(586, 414);
            this.Name = "GonzoInputForm";
            this.Text = "GonzoInputForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.groupBoxInput1.ResumeLayout(false);
            this.groupBoxInput1.PerformLayout();
            this.groupBoxInput2.ResumeLayout(false);
            this.groupBoxInput2.PerformLayout();
            this.groupBoxInput3.ResumeLayout(false);
            this.groupBoxInput3.PerformLayout();
            this.groupBoxInput4.ResumeLayout(false);
            this.groupBoxInput4.PerformLayout();
            this.groupBoxInput8.ResumeLayout(false);
            this.groupBoxInput8.PerformLayout();
            this.groupBoxInput7.ResumeLayout(false);
            this.groupBoxInput7.PerformLayout();
            this.groupBoxInput6.ResumeLayout(false);
            this.groupBoxInput6.PerformLayout();
            this.groupBoxInput5.ResumeLayout(false);
            this.groupBoxInput5.PerformLayout();
            this.ResumeLayout(false);

        }

        public GonzoInputForm(Gonzo ownerNode)
			: base(ownerNode)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			// InitializeComponent has to run before InitTypeControls and SetPeakHold, because
			// those read the levelMeter fields it creates.
			InitializeGUIComponents();

            // Must precede SetPeakHold, which loops over the meter array this call allocates.
            InitTypeControls();

            SetPeakHold();

            for (int i = 1; i <= ownerNode.NumChannels; i++ )
            {
                string index = i.ToString();
                // The property value must be a bool or the cast throws.
                bool muteValue = (bool)OwnerNode.GetProperty("mute" + i).GetValue();
                UpdateMuteButton( index, muteValue );
            }

            Gonzo gonzo = OwnerNode as Gonzo;
            int inputPad = 14;

            // Loops over all eight columns whatever the device type; hidden columns are still
            // titled. GetInputLabel is zero-based, so column 1 uses label 0.
            for ( int index = 1; index <= 8; index++ )
            {
                string text = gonzo.GetInputLabel( index - 1 );
                string controlName = "groupBoxInput" + index;
                System.Windows.Forms.Control[] foundControl = Controls.Find( controlName, true );
                foreach ( System.Windows.Forms.Control c in foundControl )
                {
                    // Trims the label to the box width less 14 px of padding: 68 - 14 = 54 px of
                    // text, so the caption fits inside the group box frame.
                    c.Text = IDEForm.Instance.TrimLabelToPixels( text, c.Width - inputPad, c.Font );
                }
            }

            updatePanelLabel();
        }

        /// <summary>
        /// Chooses the meter set from the device type. For four-channel devices it also hides
        /// columns 5–8 and narrows the form to 305 px: column 4 ends at 225 + 68 = 293, leaving a
        /// 12 px right margin that matches the 12 px on the left.
        /// </summary>
        protected void InitTypeControls()
        {
            Gonzo gonzo = OwnerNode as Gonzo;

            if ( Gonzo.IsEightChannelDeviceType( gonzo.DeviceType ) )
            {
                meter     = new style.net.lib.PM8500LevelMeter[8];
                meter[ 0] = levelMeter1;
                meter[ 1] = levelMeter2;
                meter[ 2] = levelMeter3;
                meter[ 3] = levelMeter4;
                meter[ 4] = levelMeter5;
                meter[ 5] = levelMeter6;
                meter[ 6] = levelMeter7;
                meter[ 7] = levelMeter8;
            }
            else if ( Gonzo.IsFourChannelDeviceType( gonzo.DeviceType ) )
            {
                meter     = new style.net.lib.PM8500LevelMeter[4];
                meter[ 0] = levelMeter1;
                meter[ 1] = levelMeter2;
                meter[ 2] = levelMeter3;
                meter[ 3] = levelMeter4;

                groupBoxInput5.Visible = false;
                groupBoxInput6.Visible = false;
                groupBoxInput7.Visible = false;
                groupBoxInput8.Visible = false;

                this.Width = 305;
            }
        }

        public void updatePanelLabel()
        {
            labelTitle.Text = ( OwnerNode as Gonzo ).GetDeviceTypeString() + " Input Control Panel";
        }

        /// <summary>
        /// Expects InputLevelValues to hold at least meter.Length entries, with entry i for channel
        /// i+1. The held peak falls by 0.05 per call while it is above -59.7 and above the new
        /// input. For example, a peak of -10 with input -20 becomes -10.05, and the next call makes
        /// it -10.10. This method only ever lowers PeakLevel.
        /// </summary>
        public void UpdateLevelValues( float [] InputLevelValues )
        {
            for ( int i = 0; i < meter.Length; i++ )
            {
                double peakLevel = meter[ i ].PeakLevel;
                if ( peakLevel > -59.7 && peakLevel > InputLevelValues[ i ] )
                { meter[ i ].PeakLevel = peakLevel - 0.05; }
                // If the level has not changed, only a Refresh is done, so the decayed peak is
                // still redrawn; Level is not reassigned.
                if ( meter[ i ].Level == InputLevelValues[ i ] )
                { meter[ i ].Refresh(); continue; }

                meter[ i ].Level = InputLevelValues[ i ];
            }
        }

        /// <summary>
        /// Sets -100, which is below the scale's -60 floor, so every meter shows empty.
        /// </summary>
        public void GoOffline()
        {
            for ( int i = 0; i < meter.Length; i++ )
            { meter[ i ].Level = -100; }
        }

        /// <summary>
        /// Runs after the base handler. It reads the mute state back from the node property named
        /// by the Tag rather than from the button itself, so the colour shows the stored value.
        /// Tags without Input.PROP_MUTE, such as gainN and inputSourceN, fall through with no
        /// action here.
        /// </summary>
        protected override void OnControlValueChanged( object sender, EventArgs args )
        {
            base.OnControlValueChanged( sender, args );

            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;

            if ( control == null )
                return;

            string tag = control.Tag as string;

            if ( tag == null )
                return;

            string retTag = tag;

            if ( tag.Contains( Input.PROP_MUTE ) )
            {
                // The tag with Input.PROP_MUTE removed is passed as the channel key.
                // UpdateMuteButton acts only on "1" to "8", and any other remainder is ignored.
                retTag = retTag.Replace( Input.PROP_MUTE, "" );
                bool state = (bool)Node.GetProperty( tag ).GetValue();
                UpdateMuteButton( retTag, state );
            }
        }

        /// <summary>
        /// Repaints the mute button when the node changes a mute property, for example from another
        /// view. Any property whose name contains Input.PROP_MUTE must carry a bool NewValue, or
        /// the cast throws.
        /// </summary>
        protected override void OnPropertyChanged( object sender, Norvivex.Creator.Properties.CreatorPropertyEventArgs args )
        {
            base.OnPropertyChanged( sender, args );

            if ( args == null || args.Property == null )
                return;

            string propertyName = args.Property.Name;
            if ( args.Property.Name.Contains( Input.PROP_MUTE ) )
            {
                propertyName = propertyName.Replace( Input.PROP_MUTE, "" );
                bool state = (bool)args.NewValue;
                UpdateMuteButton( propertyName, state );
            }
        }

        /// <summary>
        /// Crimson means muted and LightGray means unmuted, the same colour the designer gives
        /// every button at start. The channel key is a string digit, not an index, so "1" maps to
        /// buttonMute1.
        /// </summary>
        private void UpdateMuteButton( string channelIndex, bool muteValue )
        {
            System.Drawing.Color color = System.Drawing.Color.LightGray;
            if ( muteValue )
            {
                color = System.Drawing.Color.Crimson;
            }

            switch ( channelIndex )
            {
                case "1":
                    buttonMute1.BackColor = color;
                    break;
                case "2":
                    buttonMute2.BackColor = color;
                    break;
                case "3":
                    buttonMute3.BackColor = color;
                    break;
                case "4":
                    buttonMute4.BackColor = color;
                    break;
                case "5":
                    buttonMute5.BackColor = color;
                    break;
                case "6":
                    buttonMute6.BackColor = color;
                    break;
                case "7":
                    buttonMute7.BackColor = color;
                    break;
                case "8":
                    buttonMute8.BackColor = color;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Enables peak hold on the active meters only. The designer leaves it off on all eight.
        /// </summary>
        private void SetPeakHold()
        {
            for ( int i = 0; i < meter.Length; i++ )
            { meter[ i ].PeakHold = true; }
        }

        /// <summary>
        /// Overridden with an empty body, so calls to it change nothing on this form. labelTitle is
        /// set only by updatePanelLabel.
        /// </summary>
        protected override void UpdateTitleText()
        {}


        /// <summary>
        /// OwnerNode seen as a Gonzo; `as` yields null if the owner is some other type.
        /// </summary>
        public Gonzo Node
		{
			get
			{
				return OwnerNode as Gonzo;
			}
		}

    }
}
