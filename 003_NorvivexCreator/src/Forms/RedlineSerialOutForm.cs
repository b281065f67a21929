/*
 * A Windows Forms editor for a Serialout node lays out 32 rows, each with a number, an editable
 * label box, an output string box and a TEST button, inside a scrolling panel, plus a snapshot
 * combo box, preset file buttons and an ASCII/HEX format switch. Edits in output boxes go through
 * OnControlValueChanged into the node's indexer, and node changes come back through
 * OnPropertyChanged to refresh the matching boxes, so the node is the single holder of values. The
 * node always stores the ASCII form; HEX mode only changes how the boxes show and accept text.
 * Snapshots, preset files and TEST sends are all delegated to the node and its NetworkNode.
 */
namespace Norvivex.Creator.Forms
{
    using System;
    using System.Drawing;

    using System.IO.Ports;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.General;
    using Norvivex.LegoLib.Util;
    using Norvivex.Creator.Properties;

    /// <summary>
    /// A custom GUI for the Serialout Node.
    /// </summary>
    public class RedlineSerialOutForm : AbstractForm
	{
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button LoadSerialPreset;
        private System.Windows.Forms.Button SaveSerialPreset;
        private System.Windows.Forms.Button DeleteSerialPreset;
        private System.Windows.Forms.Button StoreSerialPreset;
        private System.Windows.Forms.ComboBox comboBoxSnapshots;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelRadio;
        private System.Windows.Forms.RadioButton radioButtonHex;
        private System.Windows.Forms.RadioButton radioButtonAscii;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox labelLabel27;
        private System.Windows.Forms.TextBox labelLabel28;
        private System.Windows.Forms.TextBox labelLabel29;
        private System.Windows.Forms.TextBox labelLabel30;
        private System.Windows.Forms.TextBox labelLabel31;
        private System.Windows.Forms.TextBox labelLabel32;
        private System.Windows.Forms.TextBox labelLabel19;
        private System.Windows.Forms.TextBox labelLabel20;
        private System.Windows.Forms.TextBox labelLabel21;
        private System.Windows.Forms.TextBox labelLabel22;
        private System.Windows.Forms.TextBox labelLabel23;
        private System.Windows.Forms.TextBox labelLabel24;
        private System.Windows.Forms.TextBox labelLabel25;
        private System.Windows.Forms.TextBox labelLabel11;
        private System.Windows.Forms.TextBox labelLabel12;
        private System.Windows.Forms.TextBox labelLabel13;
        private System.Windows.Forms.TextBox labelLabel14;
        private System.Windows.Forms.TextBox labelLabel15;
        private System.Windows.Forms.TextBox labelLabel16;
        private System.Windows.Forms.TextBox labelLabel17;
        private System.Windows.Forms.TextBox labelLabel18;
        private System.Windows.Forms.TextBox labelLabel8;
        private System.Windows.Forms.TextBox labelLabel7;
        private System.Windows.Forms.TextBox labelLabel6;
        private System.Windows.Forms.TextBox labelLabel5;
        private System.Windows.Forms.TextBox labelLabel4;
        private System.Windows.Forms.TextBox labelLabel3;
        private System.Windows.Forms.TextBox labelLabel2;
        private System.Windows.Forms.TextBox labelLabel9;
        private System.Windows.Forms.TextBox labelLabel10;
        private System.Windows.Forms.TextBox labelLabel1;
        private System.Windows.Forms.TextBox labelLabel26;
        private System.Windows.Forms.Label labelInput27;
        private System.Windows.Forms.TextBox textBoxOutput28;
        private System.Windows.Forms.Button buttonTest28;
        private System.Windows.Forms.Label labelInput28;
        private System.Windows.Forms.TextBox textBoxOutput29;
        private System.Windows.Forms.Button buttonTest29;
        private System.Windows.Forms.Label labelInput29;
        private System.Windows.Forms.TextBox textBoxOutput30;
        private System.Windows.Forms.Button buttonTest30;
        private System.Windows.Forms.Label labelInput30;
        private System.Windows.Forms.TextBox textBoxOutput31;
        private System.Windows.Forms.Button buttonTest31;
        private System.Windows.Forms.Label labelInput31;
        private System.Windows.Forms.TextBox textBoxOutput32;
        private System.Windows.Forms.Button buttonTest32;
        private System.Windows.Forms.Label labelInput32;
        private System.Windows.Forms.Label labelInput25;
        private System.Windows.Forms.Button buttonTest25;
        private System.Windows.Forms.TextBox textBoxOutput25;
        private System.Windows.Forms.TextBox textBoxOutput26;
        private System.Windows.Forms.Button buttonTest26;
        private System.Windows.Forms.Label labelInput26;
        private System.Windows.Forms.TextBox textBoxOutput27;
        private System.Windows.Forms.Button buttonTest27;
        private System.Windows.Forms.Label labelInput19;
        private System.Windows.Forms.TextBox textBoxOutput20;
        private System.Windows.Forms.Button buttonTest20;
        private System.Windows.Forms.Label labelInput20;
        private System.Windows.Forms.TextBox textBoxOutput21;
        private System.Windows.Forms.Button buttonTest21;
        private System.Windows.Forms.Label labelInput21;
        private System.Windows.Forms.TextBox textBoxOutput22;
        private System.Windows.Forms.Button buttonTest22;
        private System.Windows.Forms.Label labelInput22;
        private System.Windows.Forms.TextBox textBoxOutput23;
        private System.Windows.Forms.Button buttonTest23;
        private System.Windows.Forms.Label labelInput23;
        private System.Windows.Forms.TextBox textBoxOutput24;
        private System.Windows.Forms.Button buttonTest24;
        private System.Windows.Forms.Label labelInput24;
        private System.Windows.Forms.Label labelInput17;
        private System.Windows.Forms.Button buttonTest17;
        private System.Windows.Forms.TextBox textBoxOutput17;
        private System.Windows.Forms.TextBox textBoxOutput18;
        private System.Windows.Forms.Button buttonTest18;
        private System.Windows.Forms.Label labelInput18;
        private System.Windows.Forms.TextBox textBoxOutput19;
        private System.Windows.Forms.Button buttonTest19;
        private System.Windows.Forms.Label labelInput11;
        private System.Windows.Forms.TextBox textBoxOutput12;
        private System.Windows.Forms.Button buttonTest12;
        private System.Windows.Forms.Label labelInput12;
        private System.Windows.Forms.TextBox textBoxOutput13;
        private System.Windows.Forms.Button buttonTest13;
        private System.Windows.Forms.Label labelInput13;
        private System.Windows.Forms.TextBox textBoxOutput14;
        private System.Windows.Forms.Button buttonTest14;
        private System.Windows.Forms.Label labelInput14;
        private System.Windows.Forms.TextBox textBoxOutput15;
        private System.Windows.Forms.Button buttonTest15;
        private System.Windows.Forms.Label labelInput15;
        private System.Windows.Forms.TextBox textBoxOutput16;
        private System.Windows.Forms.Button buttonTest16;
        private System.Windows.Forms.Label labelInput16;
        private System.Windows.Forms.Label labelInput9;
        private System.Windows.Forms.Button buttonTest9;
        private System.Windows.Forms.TextBox textBoxOutput9;
        private System.Windows.Forms.TextBox textBoxOutput10;
        private System.Windows.Forms.Button buttonTest10;
        private System.Windows.Forms.Label labelInput10;
        private System.Windows.Forms.TextBox textBoxOutput11;
        private System.Windows.Forms.Button buttonTest11;
        private System.Windows.Forms.Label labelInput3;
        private System.Windows.Forms.TextBox textBoxOutput4;
        private System.Windows.Forms.Button buttonTest4;
        private System.Windows.Forms.Label labelInput4;
        private System.Windows.Forms.TextBox textBoxOutput5;
        private System.Windows.Forms.Button buttonTest5;
        private System.Windows.Forms.Label labelInput5;
        private System.Windows.Forms.TextBox textBoxOutput6;
        private System.Windows.Forms.Button buttonTest6;
        private System.Windows.Forms.Label labelInput6;
        private System.Windows.Forms.TextBox textBoxOutput7;
        private System.Windows.Forms.Button buttonTest7;
        private System.Windows.Forms.Label labelInput7;
        private System.Windows.Forms.TextBox textBoxOutput8;
        private System.Windows.Forms.Button buttonTest8;
        private System.Windows.Forms.Label labelInput8;
        private System.Windows.Forms.Label labelInput1;
        private System.Windows.Forms.Button buttonTest1;
        private System.Windows.Forms.TextBox textBoxOutput1;
        private System.Windows.Forms.TextBox textBoxOutput2;
        private System.Windows.Forms.Button buttonTest2;
        private System.Windows.Forms.Label labelInput2;
        private System.Windows.Forms.TextBox textBoxOutput3;
        private System.Windows.Forms.Button buttonTest3;
        /// <summary>
        /// Counter used to name snapshots stored with an empty or duplicate name; it is static, so
        /// all open instances share it, and each node-bound constructor resets it from
        /// Node.GetSnapshotNextIndex.
        /// </summary>
        private static int _snapshotNameMaxIndexForDefault = 0;
		/// <summary>
		/// Set by TextBoxKeyDown and TextBoxKeyUp because KeyPressEventArgs carries no modifier
		/// state; TextBoxKeyPress reads it to let Ctrl and Alt combinations through the hex filter.
		/// </summary>
		private bool _pressControlKey = false;
		private bool _pressAltKey = false;
		/// <summary>
		/// Container for designer components; disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	#region Constructors

		/// <summary>
		/// Disposes the component container only on explicit disposal, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds 32 identical rows spaced about 24 pixels apart; each output box carries a Tag of
        /// the form outputN and each label box labelN, and every TEST button shares
        /// buttonTestClick. The Tags are what the pattern checks against Serialout.PROP_OUTPUT
        /// test, so changing a Tag detaches that box from the node.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LoadSerialPreset = new System.Windows.Forms.Button();
            this.SaveSerialPreset = new System.Windows.Forms.Button();
            this.DeleteSerialPreset = new System.Windows.Forms.Button();
            this.StoreSerialPreset = new System.Windows.Forms.Button();
            this.comboBoxSnapshots = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRadio = new System.Windows.Forms.Panel();
            this.radioButtonHex = new System.Windows.Forms.RadioButton();
            this.radioButtonAscii = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelLabel27 = new System.Windows.Forms.TextBox();
            this.labelLabel28 = new System.Windows.Forms.TextBox();
            this.labelLabel29 = new System.Windows.Forms.TextBox();
            this.labelLabel30 = new System.Windows.Forms.TextBox();
            this.labelLabel31 = new System.Windows.Forms.TextBox();
            this.labelLabel32 = new System.Windows.Forms.TextBox();
            this.labelLabel19 = new System.Windows.Forms.TextBox();
            this.labelLabel20 = new System.Windows.Forms.TextBox();
            this.labelLabel21 = new System.Windows.Forms.TextBox();
            this.labelLabel22 = new System.Windows.Forms.TextBox();
            this.labelLabel23 = new System.Windows.Forms.TextBox();
            this.labelLabel24 = new System.Windows.Forms.TextBox();
            this.labelLabel25 = new System.Windows.Forms.TextBox();
            this.labelLabel11 = new System.Windows.Forms.TextBox();
            this.labelLabel12 = new System.Windows.Forms.TextBox();
            this.labelLabel13 = new System.Windows.Forms.TextBox();
            this.labelLabel14 = new System.Windows.Forms.TextBox();
            this.labelLabel15 = new System.Windows.Forms.TextBox();
            this.labelLabel16 = new System.Windows.Forms.TextBox();
            this.labelLabel17 = new System.Windows.Forms.TextBox();
            this.labelLabel18 = new System.Windows.Forms.TextBox();
            this.labelLabel8 = new System.Windows.Forms.TextBox();
            this.labelLabel7 = new System.Windows.Forms.TextBox();
            this.labelLabel6 = new System.Windows.Forms.TextBox();
            this.labelLabel5 = new System.Windows.Forms.TextBox();
            this.labelLabel4 = new System.Windows.Forms.TextBox();
            this.labelLabel3 = new System.Windows.Forms.TextBox();
            this.labelLabel2 = new System.Windows.Forms.TextBox();
            this.labelLabel9 = new System.Windows.Forms.TextBox();
            this.labelLabel10 = new System.Windows.Forms.TextBox();
            this.labelLabel1 = new System.Windows.Forms.TextBox();
            this.labelLabel26 = new System.Windows.Forms.TextBox();
            this.labelInput27 = new System.Windows.Forms.Label();
            this.textBoxOutput28 = new System.Windows.Forms.TextBox();
            this.buttonTest28 = new System.Windows.Forms.Button();
            this.labelInput28 = new System.Windows.Forms.Label();
            this.textBoxOutput29 = new System.Windows.Forms.TextBox();
            this.buttonTest29 = new System.Windows.Forms.Button();
            this.labelInput29 = new System.Windows.Forms.Label();
            this.textBoxOutput30 = new System.Windows.Forms.TextBox();
            this.buttonTest30 = new System.Windows.Forms.Button();
            this.labelInput30 = new System.Windows.Forms.Label();
            this.textBoxOutput31 = new System.Windows.Forms.TextBox();
            this.buttonTest31 = new System.Windows.Forms.Button();
            this.labelInput31 = new System.Windows.Forms.Label();
            this.textBoxOutput32 = new System.Windows.Forms.TextBox();
            this.buttonTest32 = new System.Windows.Forms.Button();
            this.labelInput32 = new System.Windows.Forms.Label();
            this.labelInput25 = new System.Windows.Forms.Label();
            this.buttonTest25 = new System.Windows.Forms.Button();
            this.textBoxOutput25 = new System.Windows.Forms.TextBox();
            this.textBoxOutput26 = new System.Windows.Forms.TextBox();
            this.buttonTest26 = new System.Windows.Forms.Button();
            this.labelInput26 = new System.Windows.Forms.Label();
            this.textBoxOutput27 = new System.Windows.Forms.TextBox();
            this.buttonTest27 = new System.Windows.Forms.Button();
            this.labelInput19 = new System.Windows.Forms.Label();
            this.textBoxOutput20 = new System.Windows.Forms.TextBox();
            this.buttonTest20 = new System.Windows.Forms.Button();
            this.labelInput20 = new System.Windows.Forms.Label();
            this.textBoxOutput21 = new System.Windows.Forms.TextBox();
            this.buttonTest21 = new System.Windows.Forms.Button();
            this.labelInput21 = new System.Windows.Forms.Label();
            this.textBoxOutput22 = new System.Windows.Forms.TextBox();
            this.buttonTest22 = new System.Windows.Forms.Button();
            this.labelInput22 = new System.Windows.Forms.Label();
            this.textBoxOutput23 = new System.Windows.Forms.TextBox();
            this.buttonTest23 = new System.Windows.Forms.Button();
            this.labelInput23 = new System.Windows.Forms.Label();
            this.textBoxOutput24 = new System.Windows.Forms.TextBox();
            this.buttonTest24 = new System.Windows.Forms.Button();
            this.labelInput24 = new System.Windows.Forms.Label();
            this.labelInput17 = new System.Windows.Forms.Label();
            this.buttonTest17 = new System.Windows.Forms.Button();
            this.textBoxOutput17 = new System.Windows.Forms.TextBox();
            this.textBoxOutput18 = new System.Windows.Forms.TextBox();
            this.buttonTest18 = new System.Windows.Forms.Button();
            this.labelInput18 = new System.Windows.Forms.Label();
            this.textBoxOutput19 = new System.Windows.Forms.TextBox();
            this.buttonTest19 = new System.Windows.Forms.Button();
            this.labelInput11 = new System.Windows.Forms.Label();
            this.textBoxOutput12 = new System.Windows.Forms.TextBox();
            this.buttonTest12 = new System.Windows.Forms.Button();
            this.labelInput12 = new System.Windows.Forms.Label();
            this.textBoxOutput13 = new System.Windows.Forms.TextBox();
            this.buttonTest13 = new System.Windows.Forms.Button();
            this.labelInput13 = new System.Windows.Forms.Label();
            this.textBoxOutput14 = new System.Windows.Forms.TextBox();
            this.buttonTest14 = new System.Windows.Forms.Button();
            this.labelInput14 = new System.Windows.Forms.Label();
            this.textBoxOutput15 = new System.Windows.Forms.TextBox();
            this.buttonTest15 = new System.Windows.Forms.Button();
            this.labelInput15 = new System.Windows.Forms.Label();
            this.textBoxOutput16 = new System.Windows.Forms.TextBox();
            this.buttonTest16 = new System.Windows.Forms.Button();
            this.labelInput16 = new System.Windows.Forms.Label();
            this.labelInput9 = new System.Windows.Forms.Label();
            this.buttonTest9 = new System.Windows.Forms.Button();
            this.textBoxOutput9 = new System.Windows.Forms.TextBox();
            this.textBoxOutput10 = new System.Windows.Forms.TextBox();
            this.buttonTest10 = new System.Windows.Forms.Button();
            this.labelInput10 = new System.Windows.Forms.Label();
            this.textBoxOutput11 = new System.Windows.Forms.TextBox();
            this.buttonTest11 = new System.Windows.Forms.Button();
            this.labelInput3 = new System.Windows.Forms.Label();
            this.textBoxOutput4 = new System.Windows.Forms.TextBox();
            this.buttonTest4 = new System.Windows.Forms.Button();
            this.labelInput4 = new System.Windows.Forms.Label();
            this.textBoxOutput5 = new System.Windows.Forms.TextBox();
            this.buttonTest5 = new System.Windows.Forms.Button();
            this.labelInput5 = new System.Windows.Forms.Label();
            this.textBoxOutput6 = new System.Windows.Forms.TextBox();
            this.buttonTest6 = new System.Windows.Forms.Button();
            this.labelInput6 = new System.Windows.Forms.Label();
            this.textBoxOutput7 = new System.Windows.Forms.TextBox();
            this.buttonTest7 = new System.Windows.Forms.Button();
            this.labelInput7 = new System.Windows.Forms.Label();
            this.textBoxOutput8 = new System.Windows.Forms.TextBox();
            this.buttonTest8 = new System.Windows.Forms.Button();
            this.labelInput8 = new System.Windows.Forms.Label();
            this.labelInput1 = new System.Windows.Forms.Label();
            this.buttonTest1 = new System.Windows.Forms.Button();
            this.textBoxOutput1 = new System.Windows.Forms.TextBox();
            this.textBoxOutput2 = new System.Windows.Forms.TextBox();
            this.buttonTest2 = new System.Windows.Forms.Button();
            this.labelInput2 = new System.Windows.Forms.Label();
            this.textBoxOutput3 = new System.Windows.Forms.TextBox();
            this.buttonTest3 = new System.Windows.Forms.Button();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelRadio.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(600, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panel1);
            this.panelBody.Controls.Add(this.label4);
            this.panelBody.Controls.Add(this.label3);
            this.panelBody.Controls.Add(this.groupBox1);
            this.panelBody.Controls.Add(this.label1);
            this.panelBody.Controls.Add(this.panelRadio);
            this.panelBody.Size = new System.Drawing.Size(600, 300);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(460, 8);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(476, 8);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(476, 8);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(460, 8);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(460, 8);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(460, 8);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(494, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(498, 18);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(182, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 14);
            this.label4.TabIndex = 330;
            this.label4.Text = "String";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 14);
            this.label3.TabIndex = 329;
            this.label3.Text = "Label";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LoadSerialPreset);
            this.groupBox1.Controls.Add(this.SaveSerialPreset);
            this.groupBox1.Controls.Add(this.DeleteSerialPreset);
            this.groupBox1.Controls.Add(this.StoreSerialPreset);
            this.groupBox1.Controls.Add(this.comboBoxSnapshots);
            this.groupBox1.Location = new System.Drawing.Point(12, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 49);
            this.groupBox1.TabIndex = 322;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Serial Presets";
            // 
            // LoadSerialPreset
            // 
            this.LoadSerialPreset.Location = new System.Drawing.Point(516, 18);
            this.LoadSerialPreset.Name = "LoadSerialPreset";
            this.LoadSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.LoadSerialPreset.TabIndex = 5;
            this.LoadSerialPreset.Text = "Load";
            this.LoadSerialPreset.UseVisualStyleBackColor = true;
            this.LoadSerialPreset.Click += new System.EventHandler(this.LoadSettingsClick);
            // 
            // SaveSerialPreset
            // 
            this.SaveSerialPreset.Location = new System.Drawing.Point(460, 18);
            this.SaveSerialPreset.Name = "SaveSerialPreset";
            this.SaveSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.SaveSerialPreset.TabIndex = 4;
            this.SaveSerialPreset.Text = "Save";
            this.SaveSerialPreset.UseVisualStyleBackColor = true;
            this.SaveSerialPreset.Click += new System.EventHandler(this.SaveSettingsClick);
            // 
            // DeleteSerialPreset
            // 
            this.DeleteSerialPreset.Location = new System.Drawing.Point(303, 18);
            this.DeleteSerialPreset.Name = "DeleteSerialPreset";
            this.DeleteSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.DeleteSerialPreset.TabIndex = 3;
            this.DeleteSerialPreset.Text = "Delete";
            this.DeleteSerialPreset.UseVisualStyleBackColor = true;
            this.DeleteSerialPreset.Click += new System.EventHandler(this.SnapshotDeleteClick);
            // 
            // StoreSerialPreset
            // 
            this.StoreSerialPreset.Location = new System.Drawing.Point(247, 18);
            this.StoreSerialPreset.Name = "StoreSerialPreset";
            this.StoreSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.StoreSerialPreset.TabIndex = 2;
            this.StoreSerialPreset.Text = "Store";
            this.StoreSerialPreset.UseVisualStyleBackColor = true;
            this.StoreSerialPreset.Click += new System.EventHandler(this.SnapshotStoreClick);
            // 
            // comboBoxSnapshots
            // 
            this.comboBoxSnapshots.FormattingEnabled = true;
            this.comboBoxSnapshots.Location = new System.Drawing.Point(14, 20);
            this.comboBoxSnapshots.Name = "comboBoxSnapshots";
            this.comboBoxSnapshots.Size = new System.Drawing.Size(206, 22);
            this.comboBoxSnapshots.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(408, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 14);
            this.label1.TabIndex = 324;
            this.label1.Text = "Format: ";
            // 
            // panelRadio
            // 
            this.panelRadio.Controls.Add(this.radioButtonHex);
            this.panelRadio.Controls.Add(this.radioButtonAscii);
            this.panelRadio.Location = new System.Drawing.Point(460, 64);
            this.panelRadio.Name = "panelRadio";
            this.panelRadio.Size = new System.Drawing.Size(128, 28);
            this.panelRadio.TabIndex = 323;
            // 
            // radioButtonHex
            // 
            this.radioButtonHex.Location = new System.Drawing.Point(68, 8);
            this.radioButtonHex.Name = "radioButtonHex";
            this.radioButtonHex.Size = new System.Drawing.Size(56, 16);
            this.radioButtonHex.TabIndex = 1;
            this.radioButtonHex.Text = "HEX";
            // 
            // radioButtonAscii
            // 
            this.radioButtonAscii.Checked = true;
            this.radioButtonAscii.Location = new System.Drawing.Point(4, 8);
            this.radioButtonAscii.Name = "radioButtonAscii";
            this.radioButtonAscii.Size = new System.Drawing.Size(72, 16);
            this.radioButtonAscii.TabIndex = 0;
            this.radioButtonAscii.TabStop = true;
            this.radioButtonAscii.Text = "ASCII";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.labelLabel27);
            this.panel1.Controls.Add(this.labelLabel28);
            this.panel1.Controls.Add(this.labelLabel29);
            this.panel1.Controls.Add(this.labelLabel30);
            this.panel1.Controls.Add(this.labelLabel31);
            this.panel1.Controls.Add(this.labelLabel32);
            this.panel1.Controls.Add(this.labelLabel19);
            this.panel1.Controls.Add(this.labelLabel20);
            this.panel1.Controls.Add(this.labelLabel21);
            this.panel1.Controls.Add(this.labelLabel22);
            this.panel1.Controls.Add(this.labelLabel23);
            this.panel1.Controls.Add(this.labelLabel24);
            this.panel1.Controls.Add(this.labelLabel25);
            this.panel1.Controls.Add(this.labelLabel11);
            this.panel1.Controls.Add(this.labelLabel12);
            this.panel1.Controls.Add(this.labelLabel13);
            this.panel1.Controls.Add(this.labelLabel14);
            this.panel1.Controls.Add(this.labelLabel15);
            this.panel1.Controls.Add(this.labelLabel16);
            this.panel1.Controls.Add(this.labelLabel17);
            this.panel1.Controls.Add(this.labelLabel18);
            this.panel1.Controls.Add(this.labelLabel8);
            this.panel1.Controls.Add(this.labelLabel7);
            this.panel1.Controls.Add(this.labelLabel6);
            this.panel1.Controls.Add(this.labelLabel5);
            this.panel1.Controls.Add(this.labelLabel4);
            this.panel1.Controls.Add(this.labelLabel3);
            this.panel1.Controls.Add(this.labelLabel2);
            this.panel1.Controls.Add(this.labelLabel9);
            this.panel1.Controls.Add(this.labelLabel10);
            this.panel1.Controls.Add(this.labelLabel1);
            this.panel1.Controls.Add(this.labelLabel26);
            this.panel1.Controls.Add(this.labelInput27);
            this.panel1.Controls.Add(this.textBoxOutput28);
            this.panel1.Controls.Add(this.buttonTest28);
            this.panel1.Controls.Add(this.labelInput28);
            this.panel1.Controls.Add(this.textBoxOutput29);
            this.panel1.Controls.Add(this.buttonTest29);
            this.panel1.Controls.Add(this.labelInput29);
            this.panel1.Controls.Add(this.textBoxOutput30);
            this.panel1.Controls.Add(this.buttonTest30);
            this.panel1.Controls.Add(this.labelInput30);
            this.panel1.Controls.Add(this.textBoxOutput31);
            this.panel1.Controls.Add(this.buttonTest31);
            this.panel1.Controls.Add(this.labelInput31);
            this.panel1.Controls.Add(this.textBoxOutput32);
            this.panel1.Controls.Add(this.buttonTest32);
            this.panel1.Controls.Add(this.labelInput32);
            this.panel1.Controls.Add(this.labelInput25);
            this.panel1.Controls.Add(this.buttonTest25);
            this.panel1.Controls.Add(this.textBoxOutput25);
            this.panel1.Controls.Add(this.textBoxOutput26);
            this.panel1.Controls.Add(this.buttonTest26);
            this.panel1.Controls.Add(this.labelInput26);
            this.panel1.Controls.Add(this.textBoxOutput27);
            this.panel1.Controls.Add(this.buttonTest27);
            this.panel1.Controls.Add(this.labelInput19);
            this.panel1.Controls.Add(this.textBoxOutput20);
            this.panel1.Controls.Add(this.buttonTest20);
            this.panel1.Controls.Add(this.labelInput20);
            this.panel1.Controls.Add(this.textBoxOutput21);
            this.panel1.Controls.Add(this.buttonTest21);
            this.panel1.Controls.Add(this.labelInput21);
            this.panel1.Controls.Add(this.textBoxOutput22);
            this.panel1.Controls.Add(this.buttonTest22);
            this.panel1.Controls.Add(this.labelInput22);
            this.panel1.Controls.Add(this.textBoxOutput23);
            this.panel1.Controls.Add(this.buttonTest23);
            this.panel1.Controls.Add(this.labelInput23);
            this.panel1.Controls.Add(this.textBoxOutput24);
            this.panel1.Controls.Add(this.buttonTest24);
            this.panel1.Controls.Add(this.labelInput24);
            this.panel1.Controls.Add(this.labelInput17);
            this.panel1.Controls.Add(this.buttonTest17);
            this.panel1.Controls.Add(this.textBoxOutput17);
            this.panel1.Controls.Add(this.textBoxOutput18);
            this.panel1.Controls.Add(this.buttonTest18);
            this.panel1.Controls.Add(this.labelInput18);
            this.panel1.Controls.Add(this.textBoxOutput19);
            this.panel1.Controls.Add(this.buttonTest19);
            this.panel1.Controls.Add(this.labelInput11);
            this.panel1.Controls.Add(this.textBoxOutput12);
            this.panel1.Controls.Add(this.buttonTest12);
            this.panel1.Controls.Add(this.labelInput12);
            this.panel1.Controls.Add(this.textBoxOutput13);
            this.panel1.Controls.Add(this.buttonTest13);
            this.panel1.Controls.Add(this.labelInput13);
            this.panel1.Controls.Add(this.textBoxOutput14);
            this.panel1.Controls.Add(this.buttonTest14);
            this.panel1.Controls.Add(this.labelInput14);
            this.panel1.Controls.Add(this.textBoxOutput15);
            this.panel1.Controls.Add(this.buttonTest15);
            this.panel1.Controls.Add(this.labelInput15);
            this.panel1.Controls.Add(this.textBoxOutput16);
            this.panel1.Controls.Add(this.buttonTest16);
            this.panel1.Controls.Add(this.labelInput16);
            this.panel1.Controls.Add(this.labelInput9);
            this.panel1.Controls.Add(this.buttonTest9);
            this.panel1.Controls.Add(this.textBoxOutput9);
            this.panel1.Controls.Add(this.textBoxOutput10);
            this.panel1.Controls.Add(this.buttonTest10);
            this.panel1.Controls.Add(this.labelInput10);
            this.panel1.Controls.Add(this.textBoxOutput11);
            this.panel1.Controls.Add(this.buttonTest11);
            this.panel1.Controls.Add(this.labelInput3);
            this.panel1.Controls.Add(this.textBoxOutput4);
            this.panel1.Controls.Add(this.buttonTest4);
            this.panel1.Controls.Add(this.labelInput4);
            this.panel1.Controls.Add(this.textBoxOutput5);
            this.panel1.Controls.Add(this.buttonTest5);
            this.panel1.Controls.Add(this.labelInput5);
            this.panel1.Controls.Add(this.textBoxOutput6);
            this.panel1.Controls.Add(this.buttonTest6);
            this.panel1.Controls.Add(this.labelInput6);
            this.panel1.Controls.Add(this.textBoxOutput7);
            this.panel1.Controls.Add(this.buttonTest7);
            this.panel1.Controls.Add(this.labelInput7);
            this.panel1.Controls.Add(this.textBoxOutput8);
            this.panel1.Controls.Add(this.buttonTest8);
            this.panel1.Controls.Add(this.labelInput8);
            this.panel1.Controls.Add(this.labelInput1);
            this.panel1.Controls.Add(this.buttonTest1);
            this.panel1.Controls.Add(this.textBoxOutput1);
            this.panel1.Controls.Add(this.textBoxOutput2);
            this.panel1.Controls.Add(this.buttonTest2);
            this.panel1.Controls.Add(this.labelInput2);
            this.panel1.Controls.Add(this.textBoxOutput3);
            this.panel1.Controls.Add(this.buttonTest3);
            this.panel1.Location = new System.Drawing.Point(2, 98);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 194);
            this.panel1.TabIndex = 331;
            // 
            // labelLabel27
            // 
            this.labelLabel27.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel27.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel27.Location = new System.Drawing.Point(24, 625);
            this.labelLabel27.Name = "labelLabel27";
            this.labelLabel27.Size = new System.Drawing.Size(150, 20);
            this.labelLabel27.TabIndex = 396;
            this.labelLabel27.Tag = "label27";
            // 
            // labelLabel28
            // 
            this.labelLabel28.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel28.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel28.Location = new System.Drawing.Point(24, 649);
            this.labelLabel28.Name = "labelLabel28";
            this.labelLabel28.Size = new System.Drawing.Size(150, 20);
            this.labelLabel28.TabIndex = 395;
            this.labelLabel28.Tag = "label28";
            // 
            // labelLabel29
            // 
            this.labelLabel29.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel29.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel29.Location = new System.Drawing.Point(24, 673);
            this.labelLabel29.Name = "labelLabel29";
            this.labelLabel29.Size = new System.Drawing.Size(150, 20);
            this.labelLabel29.TabIndex = 394;
            this.labelLabel29.Tag = "label29";
            // 
            // labelLabel30
            // 
            this.labelLabel30.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel30.Location = new System.Drawing.Point(24, 697);
            this.labelLabel30.Name = "labelLabel30";
            this.labelLabel30.Size = new System.Drawing.Size(150, 20);
            this.labelLabel30.TabIndex = 393;
            this.labelLabel30.Tag = "label30";
            // 
            // labelLabel31
            // 
            this.labelLabel31.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel31.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel31.Location = new System.Drawing.Point(24, 721);
            this.labelLabel31.Name = "labelLabel31";
            this.labelLabel31.Size = new System.Drawing.Size(150, 20);
            this.labelLabel31.TabIndex = 392;
            this.labelLabel31.Tag = "label31";
            // 
            // labelLabel32
            // 
            this.labelLabel32.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel32.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel32.Location = new System.Drawing.Point(24, 745);
            this.labelLabel32.Name = "labelLabel32";
            this.labelLabel32.Size = new System.Drawing.Size(150, 20);
            this.labelLabel32.TabIndex = 391;
            this.labelLabel32.Tag = "label32";
            // 
            // labelLabel19
            // 
            this.labelLabel19.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel19.Location = new System.Drawing.Point(24, 435);
            this.labelLabel19.Name = "labelLabel19";
            this.labelLabel19.Size = new System.Drawing.Size(150, 20);
            this.labelLabel19.TabIndex = 390;
            this.labelLabel19.Tag = "label19";
            // 
            // labelLabel20
            // 
            this.labelLabel20.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel20.Location = new System.Drawing.Point(24, 459);
            this.labelLabel20.Name = "labelLabel20";
            this.labelLabel20.Size = new System.Drawing.Size(150, 20);
            this.labelLabel20.TabIndex = 389;
            this.labelLabel20.Tag = "label20";
            // 
            // labelLabel21
            // 
            this.labelLabel21.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel21.Location = new System.Drawing.Point(24, 483);
            this.labelLabel21.Name = "labelLabel21";
            this.labelLabel21.Size = new System.Drawing.Size(150, 20);
            this.labelLabel21.TabIndex = 388;
            this.labelLabel21.Tag = "label21";
            // 
            // labelLabel22
            // 
            this.labelLabel22.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel22.Location = new System.Drawing.Point(24, 507);
            this.labelLabel22.Name = "labelLabel22";
            this.labelLabel22.Size = new System.Drawing.Size(150, 20);
            this.labelLabel22.TabIndex = 387;
            this.labelLabel22.Tag = "label22";
            // 
            // labelLabel23
            // 
            this.labelLabel23.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel23.Location = new System.Drawing.Point(24, 531);
            this.labelLabel23.Name = "labelLabel23";
            this.labelLabel23.Size = new System.Drawing.Size(150, 20);
            this.labelLabel23.TabIndex = 386;
            this.labelLabel23.Tag = "label23";
            // 
            // labelLabel24
            // 
            this.labelLabel24.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel24.Location = new System.Drawing.Point(24, 553);
            this.labelLabel24.Name = "labelLabel24";
            this.labelLabel24.Size = new System.Drawing.Size(150, 20);
            this.labelLabel24.TabIndex = 385;
            this.labelLabel24.Tag = "label24";
            // 
            // labelLabel25
            // 
            this.labelLabel25.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel25.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel25.Location = new System.Drawing.Point(24, 577);
            this.labelLabel25.Name = "labelLabel25";
            this.labelLabel25.Size = new System.Drawing.Size(150, 20);
            this.labelLabel25.TabIndex = 384;
            this.labelLabel25.Tag = "label25";
            // 
            // labelLabel11
            // 
            this.labelLabel11.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel11.Location = new System.Drawing.Point(24, 243);
            this.labelLabel11.Name = "labelLabel11";
            this.labelLabel11.Size = new System.Drawing.Size(150, 20);
            this.labelLabel11.TabIndex = 383;
            this.labelLabel11.Tag = "label11";
            // 
            // labelLabel12
            // 
            this.labelLabel12.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel12.Location = new System.Drawing.Point(24, 267);
            this.labelLabel12.Name = "labelLabel12";
            this.labelLabel12.Size = new System.Drawing.Size(150, 20);
            this.labelLabel12.TabIndex = 382;
            this.labelLabel12.Tag = "label12";
            // 
            // labelLabel13
            // 
            this.labelLabel13.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel13.Location = new System.Drawing.Point(24, 291);
            this.labelLabel13.Name = "labelLabel13";
            this.labelLabel13.Size = new System.Drawing.Size(150, 20);
            this.labelLabel13.TabIndex = 381;
            this.labelLabel13.Tag = "label13";
            // 
            // labelLabel14
            // 
            this.labelLabel14.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel14.Location = new System.Drawing.Point(24, 315);
            this.labelLabel14.Name = "labelLabel14";
            this.labelLabel14.Size = new System.Drawing.Size(150, 20);
            this.labelLabel14.TabIndex = 380;
            this.labelLabel14.Tag = "label14";
            // 
            // labelLabel15
            // 
            this.labelLabel15.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel15.Location = new System.Drawing.Point(24, 339);
            this.labelLabel15.Name = "labelLabel15";
            this.labelLabel15.Size = new System.Drawing.Size(150, 20);
            this.labelLabel15.TabIndex = 379;
            this.labelLabel15.Tag = "label15";
            // 
            // labelLabel16
            // 
            this.labelLabel16.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel16.Location = new System.Drawing.Point(24, 363);
            this.labelLabel16.Name = "labelLabel16";
            this.labelLabel16.Size = new System.Drawing.Size(150, 20);
            this.labelLabel16.TabIndex = 378;
            this.labelLabel16.Tag = "label16";
            // 
            // labelLabel17
            // 
            this.labelLabel17.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel17.Location = new System.Drawing.Point(24, 387);
            this.labelLabel17.Name = "labelLabel17";
            this.labelLabel17.Size = new System.Drawing.Size(150, 20);
            this.labelLabel17.TabIndex = 377;
            this.labelLabel17.Tag = "label17";
            // 
            // labelLabel18
            // 
            this.labelLabel18.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel18.Location = new System.Drawing.Point(24, 411);
            this.labelLabel18.Name = "labelLabel18";
            this.labelLabel18.Size = new System.Drawing.Size(150, 20);
            this.labelLabel18.TabIndex = 376;
            this.labelLabel18.Tag = "label18";
            // 
            // labelLabel8
            // 
            this.labelLabel8.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel8.Location = new System.Drawing.Point(24, 170);
            this.labelLabel8.Name = "labelLabel8";
            this.labelLabel8.Size = new System.Drawing.Size(150, 20);
            this.labelLabel8.TabIndex = 8;
            this.labelLabel8.Tag = "label8";
            // 
            // labelLabel7
            // 
            this.labelLabel7.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel7.Location = new System.Drawing.Point(24, 145);
            this.labelLabel7.Name = "labelLabel7";
            this.labelLabel7.Size = new System.Drawing.Size(150, 20);
            this.labelLabel7.TabIndex = 7;
            this.labelLabel7.Tag = "label7";
            // 
            // labelLabel6
            // 
            this.labelLabel6.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel6.Location = new System.Drawing.Point(24, 122);
            this.labelLabel6.Name = "labelLabel6";
            this.labelLabel6.Size = new System.Drawing.Size(150, 20);
            this.labelLabel6.TabIndex = 6;
            this.labelLabel6.Tag = "label6";
            // 
            // labelLabel5
            // 
            this.labelLabel5.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel5.Location = new System.Drawing.Point(24, 98);
            this.labelLabel5.Name = "labelLabel5";
            this.labelLabel5.Size = new System.Drawing.Size(150, 20);
            this.labelLabel5.TabIndex = 5;
            this.labelLabel5.Tag = "label5";
            // 
            // labelLabel4
            // 
            this.labelLabel4.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel4.Location = new System.Drawing.Point(24, 74);
            this.labelLabel4.Name = "labelLabel4";
            this.labelLabel4.Size = new System.Drawing.Size(150, 20);
            this.labelLabel4.TabIndex = 4;
            this.labelLabel4.Tag = "label4";
            // 
            // labelLabel3
            // 
            this.labelLabel3.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel3.Location = new System.Drawing.Point(24, 50);
            this.labelLabel3.Name = "labelLabel3";
            this.labelLabel3.Size = new System.Drawing.Size(150, 20);
            this.labelLabel3.TabIndex = 3;
            this.labelLabel3.Tag = "label3";
            // 
            // labelLabel2
            // 
            this.labelLabel2.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel2.Location = new System.Drawing.Point(24, 26);
            this.labelLabel2.Name = "labelLabel2";
            this.labelLabel2.Size = new System.Drawing.Size(150, 20);
            this.labelLabel2.TabIndex = 2;
            this.labelLabel2.Tag = "label2";
            // 
            // labelLabel9
            // 
            this.labelLabel9.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel9.Location = new System.Drawing.Point(24, 196);
            this.labelLabel9.Name = "labelLabel9";
            this.labelLabel9.Size = new System.Drawing.Size(150, 20);
            this.labelLabel9.TabIndex = 368;
            this.labelLabel9.Tag = "label9";
            // 
            // labelLabel10
            // 
            this.labelLabel10.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel10.Location = new System.Drawing.Point(24, 219);
            this.labelLabel10.Name = "labelLabel10";
            this.labelLabel10.Size = new System.Drawing.Size(150, 20);
            this.labelLabel10.TabIndex = 367;
            this.labelLabel10.Tag = "label10";
            // 
            // labelLabel1
            // 
            this.labelLabel1.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel1.Location = new System.Drawing.Point(24, 2);
            this.labelLabel1.Name = "labelLabel1";
            this.labelLabel1.Size = new System.Drawing.Size(150, 20);
            this.labelLabel1.TabIndex = 1;
            this.labelLabel1.Tag = "label1";
            // 
            // labelLabel26
            // 
            this.labelLabel26.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel26.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel26.Location = new System.Drawing.Point(24, 601);
            this.labelLabel26.Name = "labelLabel26";
            this.labelLabel26.Size = new System.Drawing.Size(150, 20);
            this.labelLabel26.TabIndex = 365;
            this.labelLabel26.Tag = "label26";
            // 
            // labelInput27
            // 
            this.labelInput27.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput27.Location = new System.Drawing.Point(0, 624);
            this.labelInput27.Name = "labelInput27";
            this.labelInput27.Size = new System.Drawing.Size(24, 25);
            this.labelInput27.TabIndex = 364;
            this.labelInput27.Text = "27";
            this.labelInput27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput28
            // 
            this.textBoxOutput28.Location = new System.Drawing.Point(180, 649);
            this.textBoxOutput28.Name = "textBoxOutput28";
            this.textBoxOutput28.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput28.TabIndex = 28;
            this.textBoxOutput28.Tag = "output28";
            // 
            // buttonTest28
            // 
            this.buttonTest28.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest28.Location = new System.Drawing.Point(520, 649);
            this.buttonTest28.Name = "buttonTest28";
            this.buttonTest28.Size = new System.Drawing.Size(52, 22);
            this.buttonTest28.TabIndex = 128;
            this.buttonTest28.Text = "TEST";
            this.buttonTest28.UseVisualStyleBackColor = false;
            this.buttonTest28.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput28
            // 
            this.labelInput28.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput28.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput28.Location = new System.Drawing.Point(0, 648);
            this.labelInput28.Name = "labelInput28";
            this.labelInput28.Size = new System.Drawing.Size(24, 25);
            this.labelInput28.TabIndex = 362;
            this.labelInput28.Text = "28";
            this.labelInput28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput29
            // 
            this.textBoxOutput29.Location = new System.Drawing.Point(180, 673);
            this.textBoxOutput29.Name = "textBoxOutput29";
            this.textBoxOutput29.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput29.TabIndex = 29;
            this.textBoxOutput29.Tag = "output29";
            // 
            // buttonTest29
            // 
            this.buttonTest29.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest29.Location = new System.Drawing.Point(520, 673);
            this.buttonTest29.Name = "buttonTest29";
            this.buttonTest29.Size = new System.Drawing.Size(52, 22);
            this.buttonTest29.TabIndex = 129;
            this.buttonTest29.Text = "TEST";
            this.buttonTest29.UseVisualStyleBackColor = false;
            this.buttonTest29.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput29
            // 
            this.labelInput29.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput29.Location = new System.Drawing.Point(0, 672);
            this.labelInput29.Name = "labelInput29";
            this.labelInput29.Size = new System.Drawing.Size(24, 25);
            this.labelInput29.TabIndex = 358;
            this.labelInput29.Text = "29";
            this.labelInput29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput30
            // 
            this.textBoxOutput30.Location = new System.Drawing.Point(180, 697);
            this.textBoxOutput30.Name = "textBoxOutput30";
            this.textBoxOutput30.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput30.TabIndex = 30;
            this.textBoxOutput30.Tag = "output30";
            // 
            // buttonTest30
            // 
            this.buttonTest30.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest30.Location = new System.Drawing.Point(520, 697);
            this.buttonTest30.Name = "buttonTest30";
            this.buttonTest30.Size = new System.Drawing.Size(52, 22);
            this.buttonTest30.TabIndex = 130;
            this.buttonTest30.Text = "TEST";
            this.buttonTest30.UseVisualStyleBackColor = false;
            this.buttonTest30.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput30
            // 
            this.labelInput30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput30.Location = new System.Drawing.Point(0, 696);
            this.labelInput30.Name = "labelInput30";
            this.labelInput30.Size = new System.Drawing.Size(24, 25);
            this.labelInput30.TabIndex = 357;
            this.labelInput30.Text = "30";
            this.labelInput30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput31
            // 
            this.textBoxOutput31.Location = new System.Drawing.Point(180, 721);
            this.textBoxOutput31.Name = "textBoxOutput31";
            this.textBoxOutput31.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput31.TabIndex = 31;
            this.textBoxOutput31.Tag = "output31";
            // 
            // buttonTest31
            // 
            this.buttonTest31.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest31.Location = new System.Drawing.Point(520, 721);
            this.buttonTest31.Name = "buttonTest31";
            this.buttonTest31.Size = new System.Drawing.Size(52, 22);
            this.buttonTest31.TabIndex = 313;
            this.buttonTest31.Text = "TEST";
            this.buttonTest31.UseVisualStyleBackColor = false;
            this.buttonTest31.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput31
            // 
            this.labelInput31.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput31.Location = new System.Drawing.Point(0, 720);
            this.labelInput31.Name = "labelInput31";
            this.labelInput31.Size = new System.Drawing.Size(24, 25);
            this.labelInput31.TabIndex = 360;
            this.labelInput31.Text = "31";
            this.labelInput31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput32
            // 
            this.textBoxOutput32.Location = new System.Drawing.Point(180, 745);
            this.textBoxOutput32.Name = "textBoxOutput32";
            this.textBoxOutput32.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput32.TabIndex = 32;
            this.textBoxOutput32.Tag = "output32";
            // 
            // buttonTest32
            // 
            this.buttonTest32.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest32.Location = new System.Drawing.Point(520, 745);
            this.buttonTest32.Name = "buttonTest32";
            this.buttonTest32.Size = new System.Drawing.Size(52, 22);
            this.buttonTest32.TabIndex = 132;
            this.buttonTest32.Text = "TEST";
            this.buttonTest32.UseVisualStyleBackColor = false;
            this.buttonTest32.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput32
            // 
            this.labelInput32.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput32.Location = new System.Drawing.Point(0, 744);
            this.labelInput32.Name = "labelInput32";
            this.labelInput32.Size = new System.Drawing.Size(24, 25);
            this.labelInput32.TabIndex = 361;
            this.labelInput32.Text = "32";
            this.labelInput32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput25
            // 
            this.labelInput25.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput25.Location = new System.Drawing.Point(0, 576);
            this.labelInput25.Name = "labelInput25";
            this.labelInput25.Size = new System.Drawing.Size(24, 25);
            this.labelInput25.TabIndex = 359;
            this.labelInput25.Text = "25";
            this.labelInput25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest25
            // 
            this.buttonTest25.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest25.Location = new System.Drawing.Point(520, 577);
            this.buttonTest25.Name = "buttonTest25";
            this.buttonTest25.Size = new System.Drawing.Size(52, 22);
            this.buttonTest25.TabIndex = 125;
            this.buttonTest25.Text = "TEST";
            this.buttonTest25.UseVisualStyleBackColor = false;
            this.buttonTest25.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxOutput25
            // 
            this.textBoxOutput25.Location = new System.Drawing.Point(180, 577);
            this.textBoxOutput25.Name = "textBoxOutput25";
            this.textBoxOutput25.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput25.TabIndex = 25;
            this.textBoxOutput25.Tag = "output25";
            // 
            // textBoxOutput26
            // 
            this.textBoxOutput26.Location = new System.Drawing.Point(180, 601);
            this.textBoxOutput26.Name = "textBoxOutput26";
            this.textBoxOutput26.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput26.TabIndex = 26;
            this.textBoxOutput26.Tag = "output26";
            // 
            // buttonTest26
            // 
            this.buttonTest26.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest26.Location = new System.Drawing.Point(520, 601);
            this.buttonTest26.Name = "buttonTest26";
            this.buttonTest26.Size = new System.Drawing.Size(52, 22);
            this.buttonTest26.TabIndex = 126;
            this.buttonTest26.Text = "TEST";
            this.buttonTest26.UseVisualStyleBackColor = false;
            this.buttonTest26.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput26
            // 
            this.labelInput26.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput26.Location = new System.Drawing.Point(0, 600);
            this.labelInput26.Name = "labelInput26";
            this.labelInput26.Size = new System.Drawing.Size(24, 25);
            this.labelInput26.TabIndex = 363;
            this.labelInput26.Text = "26";
            this.labelInput26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput27
            // 
            this.textBoxOutput27.Location = new System.Drawing.Point(180, 625);
            this.textBoxOutput27.Name = "textBoxOutput27";
            this.textBoxOutput27.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput27.TabIndex = 27;
            this.textBoxOutput27.Tag = "output27";
            // 
            // buttonTest27
            // 
            this.buttonTest27.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest27.Location = new System.Drawing.Point(520, 625);
            this.buttonTest27.Name = "buttonTest27";
            this.buttonTest27.Size = new System.Drawing.Size(52, 22);
            this.buttonTest27.TabIndex = 127;
            this.buttonTest27.Text = "TEST";
            this.buttonTest27.UseVisualStyleBackColor = false;
            this.buttonTest27.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput19
            // 
            this.labelInput19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput19.Location = new System.Drawing.Point(0, 432);
            this.labelInput19.Name = "labelInput19";
            this.labelInput19.Size = new System.Drawing.Size(24, 25);
            this.labelInput19.TabIndex = 340;
            this.labelInput19.Text = "19";
            this.labelInput19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput20
            // 
            this.textBoxOutput20.Location = new System.Drawing.Point(180, 459);
            this.textBoxOutput20.Name = "textBoxOutput20";
            this.textBoxOutput20.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput20.TabIndex = 20;
            this.textBoxOutput20.Tag = "output20";
            // 
            // buttonTest20
            // 
            this.buttonTest20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest20.Location = new System.Drawing.Point(520, 459);
            this.buttonTest20.Name = "buttonTest20";
            this.buttonTest20.Size = new System.Drawing.Size(52, 22);
            this.buttonTest20.TabIndex = 120;
            this.buttonTest20.Text = "TEST";
            this.buttonTest20.UseVisualStyleBackColor = false;
            this.buttonTest20.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput20
            // 
            this.labelInput20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput20.Location = new System.Drawing.Point(0, 456);
            this.labelInput20.Name = "labelInput20";
            this.labelInput20.Size = new System.Drawing.Size(24, 25);
            this.labelInput20.TabIndex = 338;
            this.labelInput20.Text = "20";
            this.labelInput20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput21
            // 
            this.textBoxOutput21.Location = new System.Drawing.Point(180, 483);
            this.textBoxOutput21.Name = "textBoxOutput21";
            this.textBoxOutput21.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput21.TabIndex = 21;
            this.textBoxOutput21.Tag = "output21";
            // 
            // buttonTest21
            // 
            this.buttonTest21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest21.Location = new System.Drawing.Point(520, 483);
            this.buttonTest21.Name = "buttonTest21";
            this.buttonTest21.Size = new System.Drawing.Size(52, 22);
            this.buttonTest21.TabIndex = 121;
            this.buttonTest21.Text = "TEST";
            this.buttonTest21.UseVisualStyleBackColor = false;
            this.buttonTest21.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput21
            // 
            this.labelInput21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput21.Location = new System.Drawing.Point(0, 480);
            this.labelInput21.Name = "labelInput21";
            this.labelInput21.Size = new System.Drawing.Size(24, 25);
            this.labelInput21.TabIndex = 334;
            this.labelInput21.Text = "21";
            this.labelInput21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput22
            // 
            this.textBoxOutput22.Location = new System.Drawing.Point(180, 507);
            this.textBoxOutput22.Name = "textBoxOutput22";
            this.textBoxOutput22.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput22.TabIndex = 22;
            this.textBoxOutput22.Tag = "output22";
            // 
            // buttonTest22
            // 
            this.buttonTest22.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest22.Location = new System.Drawing.Point(520, 507);
            this.buttonTest22.Name = "buttonTest22";
            this.buttonTest22.Size = new System.Drawing.Size(52, 22);
            this.buttonTest22.TabIndex = 122;
            this.buttonTest22.Text = "TEST";
            this.buttonTest22.UseVisualStyleBackColor = false;
            this.buttonTest22.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput22
            // 
            this.labelInput22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput22.Location = new System.Drawing.Point(0, 504);
            this.labelInput22.Name = "labelInput22";
            this.labelInput22.Size = new System.Drawing.Size(24, 25);
            this.labelInput22.TabIndex = 333;
            this.labelInput22.Text = "22";
            this.labelInput22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput23
            // 
            this.textBoxOutput23.Location = new System.Drawing.Point(180, 531);
            this.textBoxOutput23.Name = "textBoxOutput23";
            this.textBoxOutput23.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput23.TabIndex = 23;
            this.textBoxOutput23.Tag = "output23";
            // 
            // buttonTest23
            // 
            this.buttonTest23.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest23.Location = new System.Drawing.Point(520, 531);
            this.buttonTest23.Name = "buttonTest23";
            this.buttonTest23.Size = new System.Drawing.Size(52, 22);
            this.buttonTest23.TabIndex = 123;
            this.buttonTest23.Text = "TEST";
            this.buttonTest23.UseVisualStyleBackColor = false;
            this.buttonTest23.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput23
            // 
            this.labelInput23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput23.Location = new System.Drawing.Point(0, 528);
            this.labelInput23.Name = "labelInput23";
            this.labelInput23.Size = new System.Drawing.Size(24, 25);
            this.labelInput23.TabIndex = 336;
            this.labelInput23.Text = "23";
            this.labelInput23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput24
            // 
            this.textBoxOutput24.Location = new System.Drawing.Point(180, 553);
            this.textBoxOutput24.Name = "textBoxOutput24";
            this.textBoxOutput24.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput24.TabIndex = 24;
            this.textBoxOutput24.Tag = "output24";
            // 
            // buttonTest24
            // 
            this.buttonTest24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest24.Location = new System.Drawing.Point(520, 553);
            this.buttonTest24.Name = "buttonTest24";
            this.buttonTest24.Size = new System.Drawing.Size(52, 22);
            this.buttonTest24.TabIndex = 124;
            this.buttonTest24.Text = "TEST";
            this.buttonTest24.UseVisualStyleBackColor = false;
            this.buttonTest24.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput24
            // 
            this.labelInput24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput24.Location = new System.Drawing.Point(0, 552);
            this.labelInput24.Name = "labelInput24";
            this.labelInput24.Size = new System.Drawing.Size(24, 25);
            this.labelInput24.TabIndex = 337;
            this.labelInput24.Text = "24";
            this.labelInput24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput17
            // 
            this.labelInput17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput17.Location = new System.Drawing.Point(0, 384);
            this.labelInput17.Name = "labelInput17";
            this.labelInput17.Size = new System.Drawing.Size(24, 25);
            this.labelInput17.TabIndex = 335;
            this.labelInput17.Text = "17";
            this.labelInput17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest17
            // 
            this.buttonTest17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest17.Location = new System.Drawing.Point(520, 387);
            this.buttonTest17.Name = "buttonTest17";
            this.buttonTest17.Size = new System.Drawing.Size(52, 22);
            this.buttonTest17.TabIndex = 117;
            this.buttonTest17.Text = "TEST";
            this.buttonTest17.UseVisualStyleBackColor = false;
            this.buttonTest17.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxOutput17
            // 
            this.textBoxOutput17.Location = new System.Drawing.Point(180, 387);
            this.textBoxOutput17.Name = "textBoxOutput17";
            this.textBoxOutput17.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput17.TabIndex = 17;
            this.textBoxOutput17.Tag = "output17";
            // 
            // textBoxOutput18
            // 
            this.textBoxOutput18.Location = new System.Drawing.Point(180, 411);
            this.textBoxOutput18.Name = "textBoxOutput18";
            this.textBoxOutput18.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput18.TabIndex = 18;
            this.textBoxOutput18.Tag = "output18";
            // 
            // buttonTest18
            // 
            this.buttonTest18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest18.Location = new System.Drawing.Point(520, 411);
            this.buttonTest18.Name = "buttonTest18";
            this.buttonTest18.Size = new System.Drawing.Size(52, 22);
            this.buttonTest18.TabIndex = 118;
            this.buttonTest18.Text = "TEST";
            this.buttonTest18.UseVisualStyleBackColor = false;
            this.buttonTest18.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput18
            // 
            this.labelInput18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput18.Location = new System.Drawing.Point(0, 408);
            this.labelInput18.Name = "labelInput18";
            this.labelInput18.Size = new System.Drawing.Size(24, 25);
            this.labelInput18.TabIndex = 339;
            this.labelInput18.Text = "18";
            this.labelInput18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput19
            // 
            this.textBoxOutput19.Location = new System.Drawing.Point(180, 435);
            this.textBoxOutput19.Name = "textBoxOutput19";
            this.textBoxOutput19.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput19.TabIndex = 19;
            this.textBoxOutput19.Tag = "output19";
            // 
            // buttonTest19
            // 
            this.buttonTest19.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest19.Location = new System.Drawing.Point(520, 435);
            this.buttonTest19.Name = "buttonTest19";
            this.buttonTest19.Size = new System.Drawing.Size(52, 22);
            this.buttonTest19.TabIndex = 119;
            this.buttonTest19.Text = "TEST";
            this.buttonTest19.UseVisualStyleBackColor = false;
            this.buttonTest19.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput11
            // 
            this.labelInput11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput11.Location = new System.Drawing.Point(0, 240);
            this.labelInput11.Name = "labelInput11";
            this.labelInput11.Size = new System.Drawing.Size(24, 25);
            this.labelInput11.TabIndex = 316;
            this.labelInput11.Text = "11";
            this.labelInput11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput12
            // 
            this.textBoxOutput12.Location = new System.Drawing.Point(180, 267);
            this.textBoxOutput12.Name = "textBoxOutput12";
            this.textBoxOutput12.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput12.TabIndex = 12;
            this.textBoxOutput12.Tag = "output12";
            // 
            // buttonTest12
            // 
            this.buttonTest12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest12.Location = new System.Drawing.Point(520, 267);
            this.buttonTest12.Name = "buttonTest12";
            this.buttonTest12.Size = new System.Drawing.Size(52, 22);
            this.buttonTest12.TabIndex = 112;
            this.buttonTest12.Text = "TEST";
            this.buttonTest12.UseVisualStyleBackColor = false;
            this.buttonTest12.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput12
            // 
            this.labelInput12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput12.Location = new System.Drawing.Point(0, 264);
            this.labelInput12.Name = "labelInput12";
            this.labelInput12.Size = new System.Drawing.Size(24, 25);
            this.labelInput12.TabIndex = 314;
            this.labelInput12.Text = "12";
            this.labelInput12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput13
            // 
            this.textBoxOutput13.Location = new System.Drawing.Point(180, 291);
            this.textBoxOutput13.Name = "textBoxOutput13";
            this.textBoxOutput13.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput13.TabIndex = 13;
            this.textBoxOutput13.Tag = "output13";
            // 
            // buttonTest13
            // 
            this.buttonTest13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest13.Location = new System.Drawing.Point(520, 291);
            this.buttonTest13.Name = "buttonTest13";
            this.buttonTest13.Size = new System.Drawing.Size(52, 22);
            this.buttonTest13.TabIndex = 113;
            this.buttonTest13.Text = "TEST";
            this.buttonTest13.UseVisualStyleBackColor = false;
            this.buttonTest13.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput13
            // 
            this.labelInput13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput13.Location = new System.Drawing.Point(0, 288);
            this.labelInput13.Name = "labelInput13";
            this.labelInput13.Size = new System.Drawing.Size(24, 25);
            this.labelInput13.TabIndex = 310;
            this.labelInput13.Text = "13";
            this.labelInput13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput14
            // 
            this.textBoxOutput14.Location = new System.Drawing.Point(180, 315);
            this.textBoxOutput14.Name = "textBoxOutput14";
            this.textBoxOutput14.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput14.TabIndex = 14;
            this.textBoxOutput14.Tag = "output14";
            // 
            // buttonTest14
            // 
            this.buttonTest14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest14.Location = new System.Drawing.Point(520, 315);
            this.buttonTest14.Name = "buttonTest14";
            this.buttonTest14.Size = new System.Drawing.Size(52, 22);
            this.buttonTest14.TabIndex = 114;
            this.buttonTest14.Text = "TEST";
            this.buttonTest14.UseVisualStyleBackColor = false;
            this.buttonTest14.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput14
            // 
            this.labelInput14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput14.Location = new System.Drawing.Point(0, 312);
            this.labelInput14.Name = "labelInput14";
            this.labelInput14.Size = new System.Drawing.Size(24, 25);
            this.labelInput14.TabIndex = 309;
            this.labelInput14.Text = "14";
            this.labelInput14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput15
            // 
            this.textBoxOutput15.Location = new System.Drawing.Point(180, 339);
            this.textBoxOutput15.Name = "textBoxOutput15";
            this.textBoxOutput15.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput15.TabIndex = 15;
            this.textBoxOutput15.Tag = "output15";
            // 
            // buttonTest15
            // 
            this.buttonTest15.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest15.Location = new System.Drawing.Point(520, 339);
            this.buttonTest15.Name = "buttonTest15";
            this.buttonTest15.Size = new System.Drawing.Size(52, 22);
            this.buttonTest15.TabIndex = 115;
            this.buttonTest15.Text = "TEST";
            this.buttonTest15.UseVisualStyleBackColor = false;
            this.buttonTest15.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput15
            // 
            this.labelInput15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput15.Location = new System.Drawing.Point(0, 336);
            this.labelInput15.Name = "labelInput15";
            this.labelInput15.Size = new System.Drawing.Size(24, 25);
            this.labelInput15.TabIndex = 312;
            this.labelInput15.Text = "15";
            this.labelInput15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput16
            // 
            this.textBoxOutput16.Location = new System.Drawing.Point(180, 363);
            this.textBoxOutput16.Name = "textBoxOutput16";
            this.textBoxOutput16.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput16.TabIndex = 16;
            this.textBoxOutput16.Tag = "output16";
            // 
            // buttonTest16
            // 
            this.buttonTest16.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest16.Location = new System.Drawing.Point(520, 363);
            this.buttonTest16.Name = "buttonTest16";
            this.buttonTest16.Size = new System.Drawing.Size(52, 22);
            this.buttonTest16.TabIndex = 116;
            this.buttonTest16.Text = "TEST";
            this.buttonTest16.UseVisualStyleBackColor = false;
            this.buttonTest16.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput16
            // 
            this.labelInput16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput16.Location = new System.Drawing.Point(0, 360);
            this.labelInput16.Name = "labelInput16";
            this.labelInput16.Size = new System.Drawing.Size(24, 25);
            this.labelInput16.TabIndex = 313;
            this.labelInput16.Text = "16";
            this.labelInput16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput9
            // 
            this.labelInput9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput9.Location = new System.Drawing.Point(0, 192);
            this.labelInput9.Name = "labelInput9";
            this.labelInput9.Size = new System.Drawing.Size(24, 25);
            this.labelInput9.TabIndex = 311;
            this.labelInput9.Text = "9";
            this.labelInput9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest9
            // 
            this.buttonTest9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest9.Location = new System.Drawing.Point(520, 195);
            this.buttonTest9.Name = "buttonTest9";
            this.buttonTest9.Size = new System.Drawing.Size(52, 22);
            this.buttonTest9.TabIndex = 109;
            this.buttonTest9.Text = "TEST";
            this.buttonTest9.UseVisualStyleBackColor = false;
            this.buttonTest9.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxOutput9
            // 
            this.textBoxOutput9.Location = new System.Drawing.Point(180, 196);
            this.textBoxOutput9.Name = "textBoxOutput9";
            this.textBoxOutput9.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput9.TabIndex = 9;
            this.textBoxOutput9.Tag = "output9";
            // 
            // textBoxOutput10
            // 
            this.textBoxOutput10.Location = new System.Drawing.Point(180, 219);
            this.textBoxOutput10.Name = "textBoxOutput10";
            this.textBoxOutput10.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput10.TabIndex = 10;
            this.textBoxOutput10.Tag = "output10";
            // 
            // buttonTest10
            // 
            this.buttonTest10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest10.Location = new System.Drawing.Point(520, 219);
            this.buttonTest10.Name = "buttonTest10";
            this.buttonTest10.Size = new System.Drawing.Size(52, 22);
            this.buttonTest10.TabIndex = 110;
            this.buttonTest10.Text = "TEST";
            this.buttonTest10.UseVisualStyleBackColor = false;
            this.buttonTest10.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput10
            // 
            this.labelInput10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput10.Location = new System.Drawing.Point(0, 216);
            this.labelInput10.Name = "labelInput10";
            this.labelInput10.Size = new System.Drawing.Size(24, 25);
            this.labelInput10.TabIndex = 315;
            this.labelInput10.Text = "10";
            this.labelInput10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput11
            // 
            this.textBoxOutput11.Location = new System.Drawing.Point(180, 243);
            this.textBoxOutput11.Name = "textBoxOutput11";
            this.textBoxOutput11.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput11.TabIndex = 11;
            this.textBoxOutput11.Tag = "output11";
            // 
            // buttonTest11
            // 
            this.buttonTest11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest11.Location = new System.Drawing.Point(520, 243);
            this.buttonTest11.Name = "buttonTest11";
            this.buttonTest11.Size = new System.Drawing.Size(52, 22);
            this.buttonTest11.TabIndex = 111;
            this.buttonTest11.Text = "TEST";
            this.buttonTest11.UseVisualStyleBackColor = false;
            this.buttonTest11.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput3
            // 
            this.labelInput3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput3.Location = new System.Drawing.Point(0, 48);
            this.labelInput3.Name = "labelInput3";
            this.labelInput3.Size = new System.Drawing.Size(24, 25);
            this.labelInput3.TabIndex = 0;
            this.labelInput3.Text = "3";
            this.labelInput3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput4
            // 
            this.textBoxOutput4.Location = new System.Drawing.Point(180, 74);
            this.textBoxOutput4.Name = "textBoxOutput4";
            this.textBoxOutput4.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput4.TabIndex = 4;
            this.textBoxOutput4.Tag = "output4";
            // 
            // buttonTest4
            // 
            this.buttonTest4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest4.Location = new System.Drawing.Point(520, 74);
            this.buttonTest4.Name = "buttonTest4";
            this.buttonTest4.Size = new System.Drawing.Size(52, 22);
            this.buttonTest4.TabIndex = 104;
            this.buttonTest4.Text = "TEST";
            this.buttonTest4.UseVisualStyleBackColor = false;
            this.buttonTest4.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput4
            // 
            this.labelInput4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput4.Location = new System.Drawing.Point(0, 72);
            this.labelInput4.Name = "labelInput4";
            this.labelInput4.Size = new System.Drawing.Size(24, 25);
            this.labelInput4.TabIndex = 0;
            this.labelInput4.Text = "4";
            this.labelInput4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput5
            // 
            this.textBoxOutput5.Location = new System.Drawing.Point(180, 98);
            this.textBoxOutput5.Name = "textBoxOutput5";
            this.textBoxOutput5.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput5.TabIndex = 5;
            this.textBoxOutput5.Tag = "output5";
            // 
            // buttonTest5
            // 
            this.buttonTest5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest5.Location = new System.Drawing.Point(520, 98);
            this.buttonTest5.Name = "buttonTest5";
            this.buttonTest5.Size = new System.Drawing.Size(52, 22);
            this.buttonTest5.TabIndex = 105;
            this.buttonTest5.Text = "TEST";
            this.buttonTest5.UseVisualStyleBackColor = false;
            this.buttonTest5.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput5
            // 
            this.labelInput5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput5.Location = new System.Drawing.Point(0, 96);
            this.labelInput5.Name = "labelInput5";
            this.labelInput5.Size = new System.Drawing.Size(24, 25);
            this.labelInput5.TabIndex = 0;
            this.labelInput5.Text = "5";
            this.labelInput5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput6
            // 
            this.textBoxOutput6.Location = new System.Drawing.Point(180, 122);
            this.textBoxOutput6.Name = "textBoxOutput6";
            this.textBoxOutput6.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput6.TabIndex = 6;
            this.textBoxOutput6.Tag = "output6";
            // 
            // buttonTest6
            // 
            this.buttonTest6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest6.Location = new System.Drawing.Point(520, 122);
            this.buttonTest6.Name = "buttonTest6";
            this.buttonTest6.Size = new System.Drawing.Size(52, 22);
            this.buttonTest6.TabIndex = 106;
            this.buttonTest6.Text = "TEST";
            this.buttonTest6.UseVisualStyleBackColor = false;
            this.buttonTest6.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput6
            // 
            this.labelInput6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput6.Location = new System.Drawing.Point(0, 120);
            this.labelInput6.Name = "labelInput6";
            this.labelInput6.Size = new System.Drawing.Size(24, 25);
            this.labelInput6.TabIndex = 0;
            this.labelInput6.Text = "6";
            this.labelInput6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput7
            // 
            this.textBoxOutput7.Location = new System.Drawing.Point(180, 146);
            this.textBoxOutput7.Name = "textBoxOutput7";
            this.textBoxOutput7.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput7.TabIndex = 7;
            this.textBoxOutput7.Tag = "output7";
            // 
            // buttonTest7
            // 
            this.buttonTest7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest7.Location = new System.Drawing.Point(520, 146);
            this.buttonTest7.Name = "buttonTest7";
            this.buttonTest7.Size = new System.Drawing.Size(52, 22);
            this.buttonTest7.TabIndex = 107;
            this.buttonTest7.Text = "TEST";
            this.buttonTest7.UseVisualStyleBackColor = false;
            this.buttonTest7.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput7
            // 
            this.labelInput7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput7.Location = new System.Drawing.Point(0, 144);
            this.labelInput7.Name = "labelInput7";
            this.labelInput7.Size = new System.Drawing.Size(24, 25);
            this.labelInput7.TabIndex = 0;
            this.labelInput7.Text = "7";
            this.labelInput7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput8
            // 
            this.textBoxOutput8.Location = new System.Drawing.Point(180, 170);
            this.textBoxOutput8.Name = "textBoxOutput8";
            this.textBoxOutput8.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput8.TabIndex = 8;
            this.textBoxOutput8.Tag = "output8";
            // 
            // buttonTest8
            // 
            this.buttonTest8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest8.Location = new System.Drawing.Point(520, 170);
            this.buttonTest8.Name = "buttonTest8";
            this.buttonTest8.Size = new System.Drawing.Size(52, 22);
            this.buttonTest8.TabIndex = 108;
            this.buttonTest8.Text = "TEST";
            this.buttonTest8.UseVisualStyleBackColor = false;
            this.buttonTest8.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput8
            // 
            this.labelInput8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput8.Location = new System.Drawing.Point(0, 168);
            this.labelInput8.Name = "labelInput8";
            this.labelInput8.Size = new System.Drawing.Size(24, 25);
            this.labelInput8.TabIndex = 0;
            this.labelInput8.Text = "8";
            this.labelInput8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput1
            // 
            this.labelInput1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput1.Location = new System.Drawing.Point(0, 0);
            this.labelInput1.Name = "labelInput1";
            this.labelInput1.Size = new System.Drawing.Size(24, 25);
            this.labelInput1.TabIndex = 0;
            this.labelInput1.Text = "1";
            this.labelInput1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest1
            // 
            this.buttonTest1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest1.Location = new System.Drawing.Point(520, 2);
            this.buttonTest1.Name = "buttonTest1";
            this.buttonTest1.Size = new System.Drawing.Size(52, 22);
            this.buttonTest1.TabIndex = 101;
            this.buttonTest1.Text = "TEST";
            this.buttonTest1.UseVisualStyleBackColor = false;
            this.buttonTest1.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxOutput1
            // 
            this.textBoxOutput1.Location = new System.Drawing.Point(180, 2);
            this.textBoxOutput1.Name = "textBoxOutput1";
            this.textBoxOutput1.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput1.TabIndex = 1;
            this.textBoxOutput1.Tag = "output1";
            // 
            // textBoxOutput2
            // 
            this.textBoxOutput2.Location = new System.Drawing.Point(180, 26);
            this.textBoxOutput2.Name = "textBoxOutput2";
            this.textBoxOutput2.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput2.TabIndex = 2;
            this.textBoxOutput2.Tag = "output2";
            // 
            // buttonTest2
            // 
            this.buttonTest2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest2.Location = new System.Drawing.Point(520, 26);
            this.buttonTest2.Name = "buttonTest2";
            this.buttonTest2.Size = new System.Drawing.Size(52, 22);
            this.buttonTest2.TabIndex = 102;
            this.buttonTest2.Text = "TEST";
            this.buttonTest2.UseVisualStyleBackColor = false;
            this.buttonTest2.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput2
            // 
            this.labelInput2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput2.Location = new System.Drawing.Point(0, 24);
            this.labelInput2.Name = "labelInput2";
            this.labelInput2.Size = new System.Drawing.Size(24, 25);
            this.labelInput2.TabIndex = 0;
            this.labelInput2.Text = "2";
            this.labelInput2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOutput3
            // 
            this.textBoxOutput3.Location = new System.Drawing.Point(180, 50);
            this.textBoxOutput3.Name = "textBoxOutput3";
            this.textBoxOutput3.Size = new System.Drawing.Size(336, 20);
            this.textBoxOutput3.TabIndex = 3;
            this.textBoxOutput3.Tag = "output3";
            // 
            // buttonTest3
            // 
            this.buttonTest3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest3.Location = new System.Drawing.Point(520, 50);
            this.buttonTest3.Name = "buttonTest3";
            this.buttonTest3.Size = new System.Drawing.Size(52, 22);
            this.buttonTest3.TabIndex = 103;
            this.buttonTest3.Text = "TEST";
            this.buttonTest3.UseVisualStyleBackColor = false;
            this.buttonTest3.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // RedlineSerialOutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 344);
            this.Name = "RedlineSerialOutForm";
            this.Text = "RedlineSerialOutForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panelRadio.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Builds the controls only; no node is bound, no handlers beyond the designer ones are
		/// attached and Node stays unusable.
		/// </summary>
		public RedlineSerialOutForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: controls must exist before InitializeGUIComponents walks them, and labels
		/// are filled from the node before any format handlers are attached.
		/// </summary>
		public RedlineSerialOutForm(Serialout ownerNode) : base(ownerNode)
		{
			InitializeComponent();

			this.InitializeGUIComponents();
			UpdateLabelValues();

			comboBoxSnapshots.DropDownStyle = ComboBoxStyle.DropDown;
			// Fills the list with the node's existing snapshot names before the selection handler
			// is attached.
			comboBoxSnapshots.Items.AddRange(Node.GetSnapshotNames());
			comboBoxSnapshots.SelectedIndexChanged += new EventHandler(this.SnapshotSelectedItemChanged);
			// Starts the default-name counter at the node's next free snapshot index, overwriting
			// any value left by another instance.
			_snapshotNameMaxIndexForDefault = Node.GetSnapshotNextIndex();

			// Both format handlers refresh every output box; each acts only for its own newly
			// checked button.
			radioButtonAscii.CheckedChanged+=new EventHandler(radioButtonAscii_CheckedChanged);
			radioButtonHex.CheckedChanged+=new EventHandler(radioButtonHex_CheckedChanged);
		}

		

	#endregion

	#region Event Handling Methods

		/// <summary>
		/// Runs for each control the base visits; output boxes additionally get the key handlers
		/// that drive hex-only typing.
		/// </summary>
		protected override void InitializeGUIComponents(Control control)
		{
			base.InitializeGUIComponents(control);
			
			// Only text boxes with a non-empty string Tag qualify, so labels, buttons and untagged
			// boxes fall through after the base handling.
			if ((control is TextBox) && (control.Tag is string) && (((string)control.Tag).Length > 0) )
			{
				TextBox textbox = (control as TextBox);
				string tag = (control.Tag as string);

				if ( Regex.IsMatch(tag, "^" + Serialout.PROP_OUTPUT + "[0-9]+$")) 
				{
					// Detaching before attaching keeps exactly one subscription per event if this
					// method runs again for the same box.
					textbox.KeyDown -= this.TextBoxKeyDown;
					textbox.KeyDown += this.TextBoxKeyDown;

					textbox.KeyUp -= this.TextBoxKeyUp;
					textbox.KeyUp += this.TextBoxKeyUp;

					textbox.KeyPress -= this.TextBoxKeyPress;
					textbox.KeyPress += this.TextBoxKeyPress;					
				}
			}			
		}
		
		
		/// <summary>
		/// Output boxes are written straight to the node in ASCII form; every other control is left
		/// to the base handling.
		/// </summary>
		protected override void OnControlValueChanged(object sender, EventArgs args)
		{
			if ((sender is TextBox) && (((TextBox)sender).Tag is string) && (((string)((TextBox)sender).Tag).Length > 0) )
			{
				TextBox textbox = sender as TextBox;
				string tag = textbox.Tag as string;


				if ( Regex.IsMatch(tag, "^" + Serialout.PROP_OUTPUT + "[0-9]+$")) 
				{
					// This is to force the strings to be the character max or the HEX conversion max

					string ascii;
					string hex;

					// In HEX mode the typed hex is decoded to ASCII for storage, and the box keeps
					// showing the hex text.
					if (radioButtonHex.Checked)
					{						
						ascii = StringUtil.HexToAscii(textbox.Text, SerialNode.MAX_LENGTH_ASCII);
					}
					else
					{
						// In ASCII mode the text is trimmed by a round trip: encode to hex within
						// MAX_LENGTH_HEX, decode within MAX_LENGTH_ASCII. The box is rewritten
						// only when this changed it, so it shows exactly what the node will hold.
						hex = StringUtil.AsciiToHex(textbox.Text, SerialNode.MAX_LENGTH_HEX);
						ascii = StringUtil.HexToAscii(hex, SerialNode.MAX_LENGTH_ASCII);
						if (textbox.Text != ascii)
						{
							textbox.Text = ascii;
						}
					}

					// The node receives ASCII whichever mode is active.
					Node[tag] = ascii;
				}
				else
				{
					base.OnControlValueChanged(sender, args);
				}
			}
			else
			{
				base.OnControlValueChanged(sender, args);
			}
		}


		/// <summary>
		/// Routes node property changes: output properties refresh their boxes in the current
		/// format, label properties set their label boxes, all others go to the base. A null args
		/// or property is ignored.
		/// </summary>
		protected override void OnPropertyChanged (object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.Property == null) return;

			if (Regex.IsMatch(args.Property.Name, "^" + Serialout.PROP_OUTPUT + "[0-9]+$"))
			{
				UpdateStringValues(args.Property.Name);
			}
			else if (Regex.IsMatch(args.Property.Name, "^" + Serialout.PROP_ITEM_LABEL + "[0-9]+$"))
			{
				UpdateLabelValues(args.Property.Name, (string)args.NewValue);
			}
			else
			{
				base.OnPropertyChanged (sender, args);
			}
		}


		/// <summary>
		/// Copies every label property, numbered from 1 to CONTROL_COUNT, into its box; properties
		/// the node does not have are skipped.
		/// </summary>
		private void UpdateLabelValues()
		{
			for (int i = 0; i < Serialout.CONTROL_COUNT; i++)
			{
				int propertyNo = i+1;
				string name = Serialout.PROP_ITEM_LABEL + propertyNo;

				CreatorProperty property = Node.GetProperty(name);
				if (property != null)
				{
					UpdateLabelValues(name, property.GetValueString());
				}
			}
		}


	
		/// <summary>
		/// Writes val into each text box found for the property, assigning only on a difference so
		/// an unchanged box is not reset.
		/// </summary>
		private void UpdateLabelValues(string propName, string val)
		{
			// Match the name to those that contain the tag followed by numbers
			if (propName.Contains(Serialout.PROP_ITEM_LABEL)) 
			{
				propName.Replace(Serialout.PROP_ITEM_LABEL, "");

				// Find the controls with that property name
				Control[] controls = FindControls(propName);
				foreach (Control control in controls)
				{
					if (control is TextBox)
					{
						TextBox textbox = control as TextBox;
						if (textbox.Text != val)
						{
							textbox.Text = val;
						}
					}
				}
			}
		}


		/// <summary>
		/// Records the modifier state on every key press.
		/// </summary>
		private void TextBoxKeyDown (object sender, KeyEventArgs args)
		{
			_pressControlKey=args.Control;
			_pressAltKey=args.Alt;
		}

		/// <summary>
		/// Records the modifier state again on release, so the flags clear once Ctrl or Alt is let
		/// go.
		/// </summary>
		private void TextBoxKeyUp (object sender, KeyEventArgs args)
		{
			_pressControlKey=args.Control;
			_pressAltKey=args.Alt;
		}

		/// <summary>
		/// Only in HEX mode and with no Ctrl or Alt held: hex digits in either case, control
		/// characters below space such as backspace, and DEL (127) pass; any other character is
		/// swallowed by setting Handled. For example, typing 'G' is dropped and '4' or 'b' are
		/// kept.
		/// </summary>
		private void TextBoxKeyPress (object sender, KeyPressEventArgs args)
		{
			if (radioButtonHex.Checked && !_pressAltKey && !_pressControlKey)
			{
				if ( ! (
					(args.KeyChar >= '0' && args.KeyChar <= '9') 
					|| (args.KeyChar >= 'A' && args.KeyChar <= 'F') 
					|| (args.KeyChar >= 'a' && args.KeyChar <= 'f') 
					|| (args.KeyChar < ' ') || (args.KeyChar == 127)
					))
				{
					args.Handled = true;
				}
			}
		}


		/// <summary>
		/// Refreshes output rows 1 through CONTROL_COUNT, used after a format switch.
		/// </summary>
		private void UpdateStringValues()
		{
			for (int i = 0; i < Serialout.CONTROL_COUNT; i++)
			{
				int propertyNo = i+1;
				string propName = Serialout.PROP_OUTPUT + propertyNo;
				UpdateStringValues(propName);
			}
		}

		
		/// <summary>
		/// Reads the stored ASCII value and, in HEX mode, shows its hex encoding limited to
		/// MAX_LENGTH_HEX; in ASCII mode the value is shown unchanged.
		/// </summary>
		private void UpdateStringValues(string propName)
		{
			string ascii = Node[propName] as string;
			string translatedText = ascii;

			if (radioButtonHex.Checked)
			{
				translatedText = StringUtil.AsciiToHex(ascii, SerialNode.MAX_LENGTH_HEX);
			}

			// Find the controls with that property name
			Control[] controls = FindControls(propName);
			foreach (Control control in controls)
			{
				if (control is TextBox)
				{
					TextBox textbox = control as TextBox;
					// Assigning only on a difference keeps the box untouched when it already shows
					// the value.
					if (textbox.Text != translatedText)
					{
						textbox.Text = translatedText;
					}
				}
			}
		}

		
		#region Radio Buttons

		/// <summary>
		/// CheckedChanged fires on both the unchecked and the checked button, so the check keeps
		/// the refresh to one per switch.
		/// </summary>
		private void radioButtonAscii_CheckedChanged(object sender, EventArgs e)
		{
			if (sender == radioButtonAscii && radioButtonAscii.Checked == true)
			{
				UpdateStringValues();
			}
		}

		private void radioButtonHex_CheckedChanged(object sender, EventArgs e)
		{
			if (sender == radioButtonHex && radioButtonHex.Checked == true)
			{
				UpdateStringValues();
			}
		}

	#endregion

		#region Snapshot Controls

		/// <summary>
		/// Switches to ASCII first, which refreshes the boxes, and then recalls the named snapshot;
		/// the recalled values reach the boxes through OnPropertyChanged. A typed text with no list
		/// selection gives null and nothing is recalled.
		/// </summary>
		private void SnapshotSelectedItemChanged(object sender, EventArgs args)
		{
			if (radioButtonAscii.Checked == false) radioButtonAscii.Checked = true;

			string name;
			name = comboBoxSnapshots.SelectedItem as string;
			if (name == null) return;

			Node.RecallSnapshot(name);
		}

		
		/// <summary>
		/// Stores the node's current values under the typed name. An empty name, or one already
		/// listed, is replaced by "Snapshot " plus the counter, which then advances: with the
		/// counter at 3 the name is Snapshot 3 and the counter becomes 4.
		/// </summary>
		private void SnapshotStoreClick(object sender, EventArgs args)
		{

			string name = comboBoxSnapshots.Text;
			
			comboBoxSnapshots.BeginUpdate();
			if (comboBoxSnapshots.Items.Contains(name) || name.Length < 1)
			{
				// Generate a unique name... this will be kept for the session though...
				name = "Snapshot " + _snapshotNameMaxIndexForDefault++;
			}
			Node.StoreSnapshot(name);

			comboBoxSnapshots.Items.Add(name);
			// Selecting the new last item raises SnapshotSelectedItemChanged, so the snapshot just
			// stored is recalled right away and the format switches to ASCII.
			comboBoxSnapshots.SelectedIndex = comboBoxSnapshots.Items.Count-1;
			comboBoxSnapshots.EndUpdate();
			
		}

		/// <summary>
		/// Removes the selected snapshot from the node and then from the list. Nothing happens with
		/// no selection or for the entry named Default Setting.
		/// </summary>
		private void SnapshotDeleteClick(object sender, EventArgs args)
		{
			string name = comboBoxSnapshots.SelectedItem as string;

			if (name==null || name=="Default Setting")
			{
				return;
			}

			Node.DeleteSnapshot(name);
			
			comboBoxSnapshots.BeginUpdate();
			comboBoxSnapshots.Items.Remove(name);
			comboBoxSnapshots.EndUpdate();
		}

		/// <summary>
		/// Clears only the combo box's editable text; the list items and stored snapshots are
		/// unchanged.
		/// </summary>
		public void BlankSnapshotName()
		{			
			comboBoxSnapshots.Text="";
		}

		/// <summary>The value of a property is not valid: asks for it again and puts the cursor in its box.</summary>
		public void PromptForReEntering(string propertyName)
		{
			// Uses the property's display name in the message when it has one, otherwise the raw
			// property name.
			CreatorProperty prop = Node.GetProperty(propertyName);
			string name = prop != null && !string.IsNullOrEmpty(prop.DisplayName) ? prop.DisplayName : propertyName;
			MessageBox.Show(this, "The value of " + name + " is not valid. Please enter it again.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Focuses the control found for the property and selects all its text when it is a
			// text box, so the user can type over it.
			Control control = FindControl(propertyName);
			if (control != null)
			{
				control.Focus();
				if (control is TextBox)
				{
					((TextBox)control).SelectAll();
				}
			}
		}

		#endregion



		/// <summary>
		/// Switches to ASCII before the load, so values coming from the file are shown in ASCII
		/// form.
		/// </summary>
		private void LoadSettingsClick(object sender, EventArgs e)
		{

			if (radioButtonAscii.Checked == false) radioButtonAscii.Checked = true;
			
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			string sFile="";

			openFileDialog1.RestoreDirectory=true;
			openFileDialog1.InitialDirectory=Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			openFileDialog1.Filter="SettingFiles (*.serialout_presets)|*.serialout_presets";
				
			DialogResult result = openFileDialog1.ShowDialog(IDEForm.Instance);
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				sFile=openFileDialog1.FileName;

				XmlDocument Doc;

				try
				{
					Doc = new XmlDocument();
					// With no resolver, Load does not fetch external DTDs or entities referenced
					// by the file.
					Doc.XmlResolver = null;
					Doc.Load(sFile);
					// Hands the document's first node to the node's deserializer, which may ask
					// the user about preset bindings. Any failure in reading or deserializing is
					// shown in a message box and logged, and the form stays as it was before the
					// load.
					Node.DeserializeSettings(Doc.FirstChild, SerialNode.DeserializeMode.AskUserAboutPsetBindings);
				}
				catch (Exception ex)
				{
					MessageBox.Show(IDEForm.Instance, ex.Message, "Load Settings");
					ApplicationLog.Error(ex);
				}
			}
		}

		/// <summary>
		/// Writes the node's settings to the chosen file using the IDE's encoding; cancelling the
		/// dialog writes nothing.
		/// </summary>
		private void SaveSettingsClick (object sender, EventArgs e)
		{
			
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();			

			saveFileDialog1.RestoreDirectory=true;
			saveFileDialog1.InitialDirectory=Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			saveFileDialog1.Filter="SettingFiles (*.serialout_presets)|*.serialout_presets";
			
			DialogResult result = saveFileDialog1.ShowDialog(IDEForm.Instance);
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				string sFile=saveFileDialog1.FileName;
				XmlTextWriter PWriter = null;
							
				try
				{
					PWriter = new XmlTextWriter(sFile, IDEForm.Instance.Encoding);
					Node.SerializeSettings(PWriter);
					PWriter.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(IDEForm.Instance, ex.Message, "Save Settings");
					// The writer is closed on the error path too, so the file handle is released
					// after a failed write; the error is shown and logged.
					if (PWriter != null)
					{
						PWriter.Close();
					}
					ApplicationLog.Error(ex);
				}
			}
		}

		
		
		/// <summary>
		/// Maps each TEST button to its 1-based row number for DoTest; a sender matching none of
		/// the 32 buttons does nothing.
		/// </summary>
		private void buttonTestClick(object sender, EventArgs e)
		{

			if (sender == buttonTest1)
			{
				DoTest(1);
			}
			else if (sender == buttonTest2)
			{
				DoTest(2);
			}
			else if (sender == buttonTest3)
			{
				DoTest(3);
			}
			else if (sender == buttonTest4)
			{
				DoTest(4);
			}
			else if (sender == buttonTest5)
			{
				DoTest(5);
			}
			else if (sender == buttonTest6)
			{
				DoTest(6);
			}
			else if (sender == buttonTest7)
			{
				DoTest(7);
			}
			else if (sender == buttonTest8)
			{
				DoTest(8);
			}
			else if (sender == buttonTest9)
			{
				DoTest(9);
			}
			else if (sender == buttonTest10)
			{
				DoTest(10);
			}
			else if (sender == buttonTest11)
			{
				DoTest(11);
			}
			else if (sender == buttonTest12)
			{
				DoTest(12);
			}
			else if (sender == buttonTest13)
			{
				DoTest(13);
			}
			else if (sender == buttonTest14)
			{
				DoTest(14);
			}
			else if (sender == buttonTest15)
			{
				DoTest(15);
			}
			else if (sender == buttonTest16)
			{
				DoTest(16);
			}
			else if (sender == buttonTest17)
			{
				DoTest(17);
			}
			else if (sender == buttonTest18)
			{
				DoTest(18);
			}
			else if (sender == buttonTest19)
			{
				DoTest(19);
			}
			else if (sender == buttonTest20)
			{
				DoTest(20);
			}
			else if (sender == buttonTest21)
			{
				DoTest(21);
			}
			else if (sender == buttonTest22)
			{
				DoTest(22);
			}
			else if (sender == buttonTest23)
			{
				DoTest(23);
			}
			else if (sender == buttonTest24)
			{
				DoTest(24);
			}
			else if (sender == buttonTest25)
			{
				DoTest(25);
			}
			else if (sender == buttonTest26)
			{
				DoTest(26);
			}
			else if (sender == buttonTest27)
			{
				DoTest(27);
			}
			else if (sender == buttonTest28)
			{
				DoTest(28);
			}
			else if (sender == buttonTest29)
			{
				DoTest(29);
			}
			else if (sender == buttonTest30)
			{
				DoTest(30);
			}
			else if (sender == buttonTest31)
			{
				DoTest(31);
			}
			else if (sender == buttonTest32)
			{
				DoTest(32);
			}
		}

		/// <summary>
		/// Sends the stored ASCII value of output row index through the node's network node; when
		/// NetworkNode is null, nothing is sent. HEX mode does not change what is sent, because the
		/// node holds ASCII.
		/// </summary>
		private void DoTest(int index)
		{
			CreatorProperty property = Node.GetProperty(Serialout.PROP_OUTPUT + index);

			if (Node.NetworkNode != null)
			{
				Node.NetworkNode.SendSerialoutString(property.GetValue() as string);
			}
		}

	#endregion

	#region Properties

		/// <summary>
		/// Yields null when the owner is not a Serialout, because of the as cast.
		/// </summary>
		public Serialout Node { get { return OwnerNode as Serialout; } }

	#endregion
    }
}
