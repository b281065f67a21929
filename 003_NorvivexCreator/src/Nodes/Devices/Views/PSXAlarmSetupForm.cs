/*
 * Shows a device's per-output alarm enable flags as check boxes on tabs and keeps them in step
 * with the owner's named properties. Each check box's Tag names a property: at construction the
 * controls are walked recursively, each tagged box takes that property's value and then writes its
 * state back on every change. Bridged outputs fold a pair of tabs into one. A single shared set of
 * labels and Setup buttons is moved into whichever output tab is selected. Other code can push
 * values in through UpdateEnableAlarm, and closing the form also closes the owner's detail window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvivex.Creator.General;
using System.Drawing;
using Norvivex.Creator.Nodes.Devices.Views;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    public class PSXAlarmSetupForm : Form
    {
        /// <summary>
        /// Supplies the title, the output count and the named properties that the check boxes read
        /// and write; it is set once in the constructor.
        /// </summary>
        public Gonzo OwnerGonzo { get; private set; }
        /// <summary>
        /// Positions in the tab control. They only tell the "All" tab apart from the output tabs,
        /// because after bridged tabs are removed an index no longer equals an output number.
        /// </summary>
        const int AllTabIndex = 0;
        const int OutPut1Index = 1;
        const int OutPut2Index = 2;
        const int OutPut3Index = 3;
        const int OutPut4Index = 4;

        /// <summary>
        /// InitializeComponent must run first, because everything after it looks controls up by
        /// name. The tab handler is attached before tabs are removed. UpdateSelectedTab then runs
        /// once for the initial selection, which is the "All" tab.
        /// </summary>
        public PSXAlarmSetupForm(Gonzo ownerGonzo)
        {
            OwnerGonzo = ownerGonzo;

            InitializeComponent();
            // Set the title to contain the name of the selected device.
            Text = ownerGonzo.TitleString + ": Alarms Setup";

            // Fetch the app icon.
            Icon = Global.GetAppIcon();

            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
            InitializeGuiComponents(this);
            InitializeTabControl();
            UpdateSelectedTab();
        }
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelectedTab();
        }

        /// <summary>
        /// The three bridged variants count as bridged; every other mode leaves the output on its
        /// own tab.
        /// </summary>
        private bool IsOutputBridged(Norvivex.Creator.Nodes.NetworkNode.OutputConfigType mode)
        {
            if (mode == Norvivex.Creator.Nodes.NetworkNode.OutputConfigType.Bridged ||
                mode == Norvivex.Creator.Nodes.NetworkNode.OutputConfigType.Bridged_70V ||
                mode == Norvivex.Creator.Nodes.NetworkNode.OutputConfigType.Bridged_100V)
                return true;
            return false;
        }

        void InitializeGuiComponents(Control control)
        {
            // Every recursive call ends at a control with no children, so the null check only
            // matters for a null argument.
            if (control == null)
                return;

            // The body runs once for each top-level control of the form, which here is only the
            // tab control, and recurses through `control`'s own children.
            foreach (Control childControl in Controls)
            {
                // Iterate over all child controls to initialize them.
                foreach (Control child in control.Controls)
                {
                    InitializeGuiComponents(child);
                }

                // Set the check boxes to match what the PSX device is reporting.
                CheckBox checkBox = control as CheckBox;
                if (checkBox != null)
                {
                    // Only check boxes whose Tag is a non-empty string are bound. Tag is never
                    // null in OnControlValueChanged because only these boxes get the handler.
                    String propertyName = checkBox.Tag as String;
                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        Properties.CreatorProperty creatorProperty = OwnerGonzo.GetProperty(propertyName);
                        if (creatorProperty != null)
                        {
                            // The property's value must be a boxed bool, or this cast throws.
                            // Setting Checked before the handler is attached keeps the loaded
                            // value from being written straight back.
                            checkBox.Checked = (bool)creatorProperty.GetValue();
                            // Removing the handler before adding it keeps a box that is visited
                            // twice from getting two subscriptions.
                            checkBox.CheckedChanged -= OnControlValueChanged;
                            checkBox.CheckedChanged += OnControlValueChanged;
                        }
                    }
                }
            }
        }

        void InitializeTabControl()
        {
            if(OwnerGonzo == null)
                return;
            // Example with outputs 1 and 2 bridged: ch=1 is odd, so its tab becomes "Output 1 +
            // 2"; ch=2 is even, so its tab is removed. An output whose config property is missing
            // keeps its tab unchanged.
            for (int i = 0; i < OwnerGonzo.OutputCount; i++)
            {
                int ch = i + 1;
                Properties.CreatorProperty mode;
                if (OwnerGonzo.TryGetProperty("outputConfig" + ch, out mode))
                {
                    Norvivex.Creator.Nodes.NetworkNode.OutputConfigType modeEnum = (Norvivex.Creator.Nodes.NetworkNode.OutputConfigType)mode.GetValue();
                    Control outputTab = tabControl.Controls["outputTab" + ch];
                    if (outputTab != null && IsOutputBridged(modeEnum))
                    {
                        if (ch % 2 == 0)
                        {
                            tabControl.TabPages.Remove((TabPage)outputTab);
                        }
                        else
                        {
                            outputTab.Text = "Output " + ch + " + " + (ch + 1);
                        }
                    }
                }
            }
        }

        private void UpdateSelectedTab()
        {
            // SelectedIndex is -1 when no tab is selected, and that matches no case.
            int index = tabControl.SelectedIndex;
            switch (index)
            {
                case AllTabIndex:
                    break;
                case OutPut1Index:
                case OutPut2Index:
                case OutPut3Index:
                case OutPut4Index:
                    UpdateOutputTabCompornets();
                    break;
            }
        }

        /// <summary>
        /// index is the output number (1 to 4), not a tab position. A removed tab is not found by
        /// name, so the call returns. newVal must be a bool. Setting Checked raises CheckedChanged,
        /// so a bound box also writes the value back to its property.
        /// </summary>
        public void UpdateEnableAlarm(int index, Object newVal, PSXAlarmSetupDetail.AlarmSetupType type)
        {
            Control tabControl = this.tabControl.Controls["outputTab" + index];

            if (tabControl == null)
                return;
            switch (type)
            {
                case PSXAlarmSetupDetail.AlarmSetupType.PTVoltage:
                    CheckBox checkBoxPTVoltage = tabControl.Controls["checkBoxPTVoltage" + index] as CheckBox;
                    if (checkBoxPTVoltage != null)
                    {
                        checkBoxPTVoltage.Checked = (bool)newVal;
                    }
                    break;
                case PSXAlarmSetupDetail.AlarmSetupType.PTLoad:
                    CheckBox checkBoxPTLoad = tabControl.Controls["checkBoxPTLoad" + index] as CheckBox;
                    if (checkBoxPTLoad != null)
                    {
                        checkBoxPTLoad.Checked = (bool)newVal;
                    }
                    break;
                case PSXAlarmSetupDetail.AlarmSetupType.NominalImpedance:
                    CheckBox checkBoxNomImpedance = tabControl.Controls["checkBoxNominalImpedance" + index] as CheckBox;
                    if (checkBoxNomImpedance != null)
                    {
                        checkBoxNomImpedance.Checked = (bool)newVal;
                    }
                    break;
            }

        }

        private void UpdateOutputTabCompornets()
        {
            // The shared labels and buttons get no parent in InitializeComponent, so they appear
            // only after an output tab has been selected.
            var outputTab = this.tabControl.SelectedTab;

            if (outputTab == null || outputTab.Text.Equals("All"))
                return;

            // A control has one parent, so each Add moves these controls off the tab that held
            // them before. Only one output tab shows them at a time, in rows that line up with its
            // check boxes.
            outputTab.Controls.Add(this.labelShortCircuit);
            outputTab.Controls.Add(this.labelPTVoltage);
            outputTab.Controls.Add(this.labelPTLoad);
            outputTab.Controls.Add(this.labelNominalImpedance);
            outputTab.Controls.Add(this.buttonSetupPTVoltage);
            outputTab.Controls.Add(this.buttonSetupPTLoad);
            outputTab.Controls.Add(this.buttonSetupNomImp);
        }

        void OnControlValueChanged(object sender, EventArgs args)
        {
            // Only check boxes bound in InitializeGuiComponents reach here, and the box's Tag
            // gives the property name.
            CheckBox checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                Properties.CreatorProperty property = OwnerGonzo.GetProperty(checkBox.Tag.ToString());

                if (property != null)
                {
                    property.SetValue(checkBox.Checked);
                }
            }
        }


        void setupAlarms_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
                return;

            // The amplifier keeps one alarm setup window, holding the pilot tone voltage, pilot
            // tone load and nominal impedance alarms of every channel; each button opens it.
            OwnerGonzo.ShowPSXAlarmSetupDetailForm();
        }

        /// <summary>
        /// The detail window belongs to OwnerGonzo rather than to this form, so it is closed
        /// explicitly. Otherwise it would stay open after this dialog closes.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            OwnerGonzo.ForceClosePsxAlarmSetupForm();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.allTab = new System.Windows.Forms.TabPage();
            this.labelNoACMains = new System.Windows.Forms.Label();
            this.labelThermalStress = new System.Windows.Forms.Label();
            this.labelStandby = new System.Windows.Forms.Label();
            this.labelAllTabGuideNote = new System.Windows.Forms.Label();
            this.checkBoxNoACMains = new System.Windows.Forms.CheckBox();
            this.checkBoxThermalStress = new System.Windows.Forms.CheckBox();
            this.checkBoxStandby = new System.Windows.Forms.CheckBox();
            this.outputTab1 = new System.Windows.Forms.TabPage();
            this.buttonSetupPTVoltage = new System.Windows.Forms.Button();
            this.buttonSetupPTLoad = new System.Windows.Forms.Button();
            this.buttonSetupNomImp = new System.Windows.Forms.Button();
            this.labelShortCircuit = new System.Windows.Forms.Label();
            this.labelPTVoltage = new System.Windows.Forms.Label();
            this.labelPTLoad = new System.Windows.Forms.Label();
            this.labelNominalImpedance = new System.Windows.Forms.Label();
            this.checkBoxShortCircuit1 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTVoltage1 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTLoad1 = new System.Windows.Forms.CheckBox();
            this.checkBoxNominalImpedance1 = new System.Windows.Forms.CheckBox();
            this.outputTab2 = new System.Windows.Forms.TabPage();
            this.checkBoxShortCircuit2 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTVoltage2 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTLoad2 = new System.Windows.Forms.CheckBox();
            this.checkBoxNominalImpedance2 = new System.Windows.Forms.CheckBox();
            this.outputTab3 = new System.Windows.Forms.TabPage();
            this.checkBoxShortCircuit3 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTVoltage3 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTLoad3 = new System.Windows.Forms.CheckBox();
            this.checkBoxNominalImpedance3 = new System.Windows.Forms.CheckBox();
            this.outputTab4 = new System.Windows.Forms.TabPage();
            this.checkBoxShortCircuit4 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTVoltage4 = new System.Windows.Forms.CheckBox();
            this.checkBoxPTLoad4 = new System.Windows.Forms.CheckBox();
            this.checkBoxNominalImpedance4 = new System.Windows.Forms.CheckBox();
            this.tabControl.SuspendLayout();
            this.allTab.SuspendLayout();
            this.outputTab1.SuspendLayout();
            this.outputTab2.SuspendLayout();
            this.outputTab3.SuspendLayout();
            this.outputTab4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.allTab);
            this.tabControl.Controls.Add(this.outputTab1);
            this.tabControl.Controls.Add(this.outputTab2);
            this.tabControl.Controls.Add(this.outputTab3);
            this.tabControl.Controls.Add(this.outputTab4);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(458, 194);
            this.tabControl.TabIndex = 0;
            // 
            // allTab
            // 
            this.allTab.Controls.Add(this.labelNoACMains);
            this.allTab.Controls.Add(this.labelThermalStress);
            this.allTab.Controls.Add(this.labelStandby);
            this.allTab.Controls.Add(this.labelAllTabGuideNote);
            this.allTab.Controls.Add(this.checkBoxNoACMains);
            this.allTab.Controls.Add(this.checkBoxThermalStress);
            this.allTab.Controls.Add(this.checkBoxStandby);
            this.allTab.Location = new System.Drawing.Point(4, 24);
            this.allTab.Name = "allTab";
            this.allTab.Padding = new System.Windows.Forms.Padding(3);
            this.allTab.Size = new System.Drawing.Size(450, 166);
            this.allTab.TabIndex = 0;
            this.allTab.Text = "All";
            this.allTab.UseVisualStyleBackColor = true;
            // 
            // labelNoACMains
            // 
            this.labelNoACMains.Enabled = false;
            this.labelNoACMains.Location = new System.Drawing.Point(58, 32);
            this.labelNoACMains.Name = "labelNoACMains";
            this.labelNoACMains.Size = new System.Drawing.Size(129, 19);
            this.labelNoACMains.TabIndex = 0;
            this.labelNoACMains.Text = "No AC Mains";
            // 
            // labelThermalStress
            // 
            this.labelThermalStress.Enabled = false;
            this.labelThermalStress.Location = new System.Drawing.Point(58, 67);
            this.labelThermalStress.Name = "labelThermalStress";
            this.labelThermalStress.Size = new System.Drawing.Size(129, 19);
            this.labelThermalStress.TabIndex = 1;
            this.labelThermalStress.Text = "Thermal Stress";
            // 
            // labelStandby
            // 
            this.labelStandby.Enabled = false;
            this.labelStandby.Location = new System.Drawing.Point(58, 102);
            this.labelStandby.Name = "labelStandby";
            this.labelStandby.Size = new System.Drawing.Size(129, 19);
            this.labelStandby.TabIndex = 2;
            this.labelStandby.Text = "Standby";
            // 
            // labelAllTabGuideNote
            // 
            this.labelAllTabGuideNote.Location = new System.Drawing.Point(33, 147);
            this.labelAllTabGuideNote.Name = "labelAllTabGuideNote";
            this.labelAllTabGuideNote.Size = new System.Drawing.Size(545, 28);
            this.labelAllTabGuideNote.TabIndex = 1;
            this.labelAllTabGuideNote.Text = "Note : GPO alarm across all channel NO/NC terminals.";
            // 
            // checkBoxNoACMains
            // 
            this.checkBoxNoACMains.AutoSize = true;
            this.checkBoxNoACMains.Checked = true;
            this.checkBoxNoACMains.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNoACMains.Enabled = false;
            this.checkBoxNoACMains.Location = new System.Drawing.Point(39, 32);
            this.checkBoxNoACMains.Name = "checkBoxNoACMains";
            this.checkBoxNoACMains.Size = new System.Drawing.Size(15, 14);
            this.checkBoxNoACMains.TabIndex = 3;
            this.checkBoxNoACMains.Tag = "NoACMains";
            this.checkBoxNoACMains.UseVisualStyleBackColor = true;
            // 
            // checkBoxThermalStress
            // 
            this.checkBoxThermalStress.AutoSize = true;
            this.checkBoxThermalStress.Checked = true;
            this.checkBoxThermalStress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxThermalStress.Enabled = false;
            this.checkBoxThermalStress.Location = new System.Drawing.Point(39, 67);
            this.checkBoxThermalStress.Name = "checkBoxThermalStress";
            this.checkBoxThermalStress.Size = new System.Drawing.Size(15, 14);
            this.checkBoxThermalStress.TabIndex = 2;
            this.checkBoxThermalStress.Tag = "ThermalStress";
            this.checkBoxThermalStress.UseVisualStyleBackColor = true;
            // 
            // checkBoxStandby
            // 
            this.checkBoxStandby.AutoSize = true;
            this.checkBoxStandby.Checked = true;
            this.checkBoxStandby.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStandby.Enabled = false;
            this.checkBoxStandby.Location = new System.Drawing.Point(39, 102);
            this.checkBoxStandby.Name = "checkBoxStandby";
            this.checkBoxStandby.Size = new System.Drawing.Size(15, 14);
            this.checkBoxStandby.TabIndex = 3;
            this.checkBoxStandby.Tag = "Standby";
            this.checkBoxStandby.UseVisualStyleBackColor = true;
            // 
            // outputTab1
            // 
            this.outputTab1.Controls.Add(this.checkBoxShortCircuit1);
            this.outputTab1.Controls.Add(this.checkBoxPTVoltage1);
            this.outputTab1.Controls.Add(this.checkBoxPTLoad1);
            this.outputTab1.Controls.Add(this.checkBoxNominalImpedance1);
            this.outputTab1.Location = new System.Drawing.Point(4, 24);
            this.outputTab1.Name = "outputTab1";
            this.outputTab1.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab1.Size = new System.Drawing.Size(450, 166);
            this.outputTab1.TabIndex = 1;
            this.outputTab1.Text = "Output 1";
            this.outputTab1.UseVisualStyleBackColor = true;
            // 
            // buttonSetupPTVoltage
            // 
            this.buttonSetupPTVoltage.Location = new System.Drawing.Point(194, 62);
            this.buttonSetupPTVoltage.Name = "buttonSetupPTVoltage";
            this.buttonSetupPTVoltage.Size = new System.Drawing.Size(74, 24);
            this.buttonSetupPTVoltage.TabIndex = 0;
            this.buttonSetupPTVoltage.Text = "Setup";
            this.buttonSetupPTVoltage.UseVisualStyleBackColor = true;
            this.buttonSetupPTVoltage.Click += new System.EventHandler(this.setupAlarms_Click);
            // 
            // buttonSetupPTLoad
            // 
            this.buttonSetupPTLoad.Location = new System.Drawing.Point(194, 97);
            this.buttonSetupPTLoad.Name = "buttonSetupPTLoad";
            this.buttonSetupPTLoad.Size = new System.Drawing.Size(74, 23);
            this.buttonSetupPTLoad.TabIndex = 0;
            this.buttonSetupPTLoad.Text = "Setup";
            this.buttonSetupPTLoad.UseVisualStyleBackColor = true;
            this.buttonSetupPTLoad.Click += new System.EventHandler(this.setupAlarms_Click);
            // 
            // buttonSetupNomImp
            // 
            this.buttonSetupNomImp.Location = new System.Drawing.Point(194, 135);
            this.buttonSetupNomImp.Name = "buttonSetupNomImp";
            this.buttonSetupNomImp.Size = new System.Drawing.Size(74, 23);
            this.buttonSetupNomImp.TabIndex = 0;
            this.buttonSetupNomImp.Text = "Setup";
            this.buttonSetupNomImp.UseVisualStyleBackColor = true;
            this.buttonSetupNomImp.Click += new System.EventHandler(this.setupAlarms_Click);
            // 
            // labelShortCircuit
            // 
            this.labelShortCircuit.Enabled = false;
            this.labelShortCircuit.Location = new System.Drawing.Point(58, 32);
            this.labelShortCircuit.Name = "labelShortCircuit";
            this.labelShortCircuit.Size = new System.Drawing.Size(129, 19);
            this.labelShortCircuit.TabIndex = 0;
            this.labelShortCircuit.Text = "Short Circuit";
            // 
            // labelPTVoltage
            // 
            this.labelPTVoltage.Location = new System.Drawing.Point(58, 67);
            this.labelPTVoltage.Name = "labelPTVoltage";
            this.labelPTVoltage.Size = new System.Drawing.Size(110, 19);
            this.labelPTVoltage.TabIndex = 1;
            this.labelPTVoltage.Text = "Pilot Tone Voltage";
            // 
            // labelPTLoad
            // 
            this.labelPTLoad.Location = new System.Drawing.Point(58, 102);
            this.labelPTLoad.Name = "labelPTLoad";
            this.labelPTLoad.Size = new System.Drawing.Size(100, 19);
            this.labelPTLoad.TabIndex = 2;
            this.labelPTLoad.Text = "Pilot Tone Load";
            // 
            // labelNominalImpedance
            // 
            this.labelNominalImpedance.Location = new System.Drawing.Point(58, 137);
            this.labelNominalImpedance.Name = "labelNominalImpedance";
            this.labelNominalImpedance.Size = new System.Drawing.Size(129, 19);
            this.labelNominalImpedance.TabIndex = 3;
            this.labelNominalImpedance.Text = "Nominal Impedance";
            // 
            // checkBoxShortCircuit1
            // 
            this.checkBoxShortCircuit1.AutoSize = true;
            this.checkBoxShortCircuit1.Checked = true;
            this.checkBoxShortCircuit1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShortCircuit1.Enabled = false;
            this.checkBoxShortCircuit1.Location = new System.Drawing.Point(39, 32);
            this.checkBoxShortCircuit1.Name = "checkBoxShortCircuit1";
            this.checkBoxShortCircuit1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxShortCircuit1.TabIndex = 4;
            this.checkBoxShortCircuit1.Tag = "enabledShortCircuit1";
            this.checkBoxShortCircuit1.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTVoltage1
            // 
            this.checkBoxPTVoltage1.AutoSize = true;
            this.checkBoxPTVoltage1.Location = new System.Drawing.Point(39, 67);
            this.checkBoxPTVoltage1.Name = "checkBoxPTVoltage1";
            this.checkBoxPTVoltage1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTVoltage1.TabIndex = 5;
            this.checkBoxPTVoltage1.Tag = "enabledPTVoltageMonitor1";
            this.checkBoxPTVoltage1.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTLoad1
            // 
            this.checkBoxPTLoad1.AutoSize = true;
            this.checkBoxPTLoad1.Location = new System.Drawing.Point(39, 102);
            this.checkBoxPTLoad1.Name = "checkBoxPTLoad1";
            this.checkBoxPTLoad1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTLoad1.TabIndex = 6;
            this.checkBoxPTLoad1.Tag = "enabledPTLoadMonitor1";
            this.checkBoxPTLoad1.UseVisualStyleBackColor = true;
            // 
            // checkBoxNominalImpedance1
            // 
            this.checkBoxNominalImpedance1.AutoSize = true;
            this.checkBoxNominalImpedance1.Location = new System.Drawing.Point(39, 137);
            this.checkBoxNominalImpedance1.Name = "checkBoxNominalImpedance1";
            this.checkBoxNominalImpedance1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxNominalImpedance1.TabIndex = 7;
            this.checkBoxNominalImpedance1.Tag = "enabledNominalImpedanceDetection1";
            this.checkBoxNominalImpedance1.UseVisualStyleBackColor = true;
            // 
            // outputTab2
            // 
            this.outputTab2.Controls.Add(this.checkBoxShortCircuit2);
            this.outputTab2.Controls.Add(this.checkBoxPTVoltage2);
            this.outputTab2.Controls.Add(this.checkBoxPTLoad2);
            this.outputTab2.Controls.Add(this.checkBoxNominalImpedance2);
            this.outputTab2.Location = new System.Drawing.Point(4, 22);
            this.outputTab2.Name = "outputTab2";
            this.outputTab2.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab2.Size = new System.Drawing.Size(450, 168);
            this.outputTab2.TabIndex = 2;
            this.outputTab2.Text = "Output 2";
            this.outputTab2.UseVisualStyleBackColor = true;
            // 
            // checkBoxShortCircuit2
            // 
            this.checkBoxShortCircuit2.AutoSize = true;
            this.checkBoxShortCircuit2.Checked = true;
            this.checkBoxShortCircuit2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShortCircuit2.Enabled = false;
            this.checkBoxShortCircuit2.Location = new System.Drawing.Point(39, 32);
            this.checkBoxShortCircuit2.Name = "checkBoxShortCircuit2";
            this.checkBoxShortCircuit2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxShortCircuit2.TabIndex = 4;
            this.checkBoxShortCircuit2.Tag = "enabledShortCircuit2";
            this.checkBoxShortCircuit2.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTVoltage2
            // 
            this.checkBoxPTVoltage2.AutoSize = true;
            this.checkBoxPTVoltage2.Location = new System.Drawing.Point(39, 67);
            this.checkBoxPTVoltage2.Name = "checkBoxPTVoltage2";
            this.checkBoxPTVoltage2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTVoltage2.TabIndex = 5;
            this.checkBoxPTVoltage2.Tag = "enabledPTVoltageMonitor2";
            this.checkBoxPTVoltage2.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTLoad2
            // 
            this.checkBoxPTLoad2.AutoSize = true;
            this.checkBoxPTLoad2.Location = new System.Drawing.Point(39, 102);
            this.checkBoxPTLoad2.Name = "checkBoxPTLoad2";
            this.checkBoxPTLoad2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTLoad2.TabIndex = 6;
            this.checkBoxPTLoad2.Tag = "enabledPTLoadMonitor2";
            this.checkBoxPTLoad2.UseVisualStyleBackColor = true;
            // 
            // checkBoxNominalImpedance2
            // 
            this.checkBoxNominalImpedance2.AutoSize = true;
            this.checkBoxNominalImpedance2.Location = new System.Drawing.Point(39, 137);
            this.checkBoxNominalImpedance2.Name = "checkBoxNominalImpedance2";
            this.checkBoxNominalImpedance2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxNominalImpedance2.TabIndex = 7;
            this.checkBoxNominalImpedance2.Tag = "enabledNominalImpedanceDetection2";
            this.checkBoxNominalImpedance2.UseVisualStyleBackColor = true;
            // 
            // outputTab3
            // 
            this.outputTab3.Controls.Add(this.checkBoxShortCircuit3);
            this.outputTab3.Controls.Add(this.checkBoxPTVoltage3);
            this.outputTab3.Controls.Add(this.checkBoxPTLoad3);
            this.outputTab3.Controls.Add(this.checkBoxNominalImpedance3);
            this.outputTab3.Location = new System.Drawing.Point(4, 22);
            this.outputTab3.Name = "outputTab3";
            this.outputTab3.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab3.Size = new System.Drawing.Size(450, 168);
            this.outputTab3.TabIndex = 3;
            this.outputTab3.Text = "Output 3";
            this.outputTab3.UseVisualStyleBackColor = true;
            // 
            // checkBoxShortCircuit3
            // 
            this.checkBoxShortCircuit3.AutoSize = true;
            this.checkBoxShortCircuit3.Checked = true;
            this.checkBoxShortCircuit3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShortCircuit3.Enabled = false;
            this.checkBoxShortCircuit3.Location = new System.Drawing.Point(39, 32);
            this.checkBoxShortCircuit3.Name = "checkBoxShortCircuit3";
            this.checkBoxShortCircuit3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxShortCircuit3.TabIndex = 4;
            this.checkBoxShortCircuit3.Tag = "enabledShortCircuit3";
            this.checkBoxShortCircuit3.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTVoltage3
            // 
            this.checkBoxPTVoltage3.AutoSize = true;
            this.checkBoxPTVoltage3.Location = new System.Drawing.Point(39, 67);
            this.checkBoxPTVoltage3.Name = "checkBoxPTVoltage3";
            this.checkBoxPTVoltage3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTVoltage3.TabIndex = 5;
            this.checkBoxPTVoltage3.Tag = "enabledPTVoltageMonitor3";
            this.checkBoxPTVoltage3.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTLoad3
            // 
            this.checkBoxPTLoad3.AutoSize = true;
            this.checkBoxPTLoad3.Location = new System.Drawing.Point(39, 102);
            this.checkBoxPTLoad3.Name = "checkBoxPTLoad3";
            this.checkBoxPTLoad3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTLoad3.TabIndex = 6;
            this.checkBoxPTLoad3.Tag = "enabledPTLoadMonitor3";
            this.checkBoxPTLoad3.UseVisualStyleBackColor = true;
            // 
            // checkBoxNominalImpedance3
            // 
            this.checkBoxNominalImpedance3.AutoSize = true;
            this.checkBoxNominalImpedance3.Location = new System.Drawing.Point(39, 137);
            this.checkBoxNominalImpedance3.Name = "checkBoxNominalImpedance3";
            this.checkBoxNominalImpedance3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxNominalImpedance3.TabIndex = 7;
            this.checkBoxNominalImpedance3.Tag = "enabledNominalImpedanceDetection3";
            this.checkBoxNominalImpedance3.UseVisualStyleBackColor = true;
            // 
            // outputTab4
            // 
            this.outputTab4.Controls.Add(this.checkBoxShortCircuit4);
            this.outputTab4.Controls.Add(this.checkBoxPTVoltage4);
            this.outputTab4.Controls.Add(this.checkBoxPTLoad4);
            this.outputTab4.Controls.Add(this.checkBoxNominalImpedance4);
            this.outputTab4.Location = new System.Drawing.Point(4, 22);
            this.outputTab4.Name = "outputTab4";
            this.outputTab4.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab4.Size = new System.Drawing.Size(450, 168);
            this.outputTab4.TabIndex = 4;
            this.outputTab4.Text = "Output 4";
            this.outputTab4.UseVisualStyleBackColor = true;
            // 
            // checkBoxShortCircuit4
            // 
            this.checkBoxShortCircuit4.AutoSize = true;
            this.checkBoxShortCircuit4.Checked = true;
            this.checkBoxShortCircuit4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShortCircuit4.Enabled = false;
            this.checkBoxShortCircuit4.Location = new System.Drawing.Point(39, 32);
            this.checkBoxShortCircuit4.Name = "checkBoxShortCircuit4";
            this.checkBoxShortCircuit4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxShortCircuit4.TabIndex = 4;
            this.checkBoxShortCircuit4.Tag = "enabledShortCircuit4";
            this.checkBoxShortCircuit4.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTVoltage4
            // 
            this.checkBoxPTVoltage4.AutoSize = true;
            this.checkBoxPTVoltage4.Location = new System.Drawing.Point(39, 67);
            this.checkBoxPTVoltage4.Name = "checkBoxPTVoltage4";
            this.checkBoxPTVoltage4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTVoltage4.TabIndex = 5;
            this.checkBoxPTVoltage4.Tag = "enabledPTVoltageMonitor4";
            this.checkBoxPTVoltage4.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTLoad4
            // 
            this.checkBoxPTLoad4.AutoSize = true;
            this.checkBoxPTLoad4.Location = new System.Drawing.Point(39, 102);
            this.checkBoxPTLoad4.Name = "checkBoxPTLoad4";
            this.checkBoxPTLoad4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPTLoad4.TabIndex = 6;
            this.checkBoxPTLoad4.Tag = "enabledPTLoadMonitor4";
            this.checkBoxPTLoad4.UseVisualStyleBackColor = true;
            // 
            // checkBoxNominalImpedance4
            // 
            this.checkBoxNominalImpedance4.AutoSize = true;
            this.checkBoxNominalImpedance4.Location = new System.Drawing.Point(39, 137);
            this.checkBoxNominalImpedance4.Name = "checkBoxNominalImpedance4";
            this.checkBoxNominalImpedance4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxNominalImpedance4.TabIndex = 7;
            this.checkBoxNominalImpedance4.Tag = "enabledNominalImpedanceDetection4";
            this.checkBoxNominalImpedance4.UseVisualStyleBackColor = true;
            // 
            // PSXAlarmSetupForm
            // 
            this.ClientSize = new System.Drawing.Size(482, 222);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PSXAlarmSetupForm";
            this.tabControl.ResumeLayout(false);
            this.allTab.ResumeLayout(false);
            this.allTab.PerformLayout();
            this.outputTab1.ResumeLayout(false);
            this.outputTab1.PerformLayout();
            this.outputTab2.ResumeLayout(false);
            this.outputTab2.PerformLayout();
            this.outputTab3.ResumeLayout(false);
            this.outputTab3.PerformLayout();
            this.outputTab4.ResumeLayout(false);
            this.outputTab4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Output tabs are found by the names "outputTab1" to "outputTab4" through this control's
        /// Controls collection, so renaming them breaks those lookups.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage allTab;
        private System.Windows.Forms.TabPage outputTab1;
        private System.Windows.Forms.TabPage outputTab2;
        private System.Windows.Forms.TabPage outputTab3;
        private System.Windows.Forms.TabPage outputTab4;
        private System.Windows.Forms.Label labelAllTabGuideNote;
        private System.Windows.Forms.Label labelNoACMains;
        private System.Windows.Forms.Label labelThermalStress;
        private System.Windows.Forms.Label labelStandby;
        /// <summary>
        /// These four labels and the three Setup buttons exist once and are moved among the output
        /// tabs.
        /// </summary>
        private System.Windows.Forms.Label labelShortCircuit;
        private System.Windows.Forms.Label labelPTVoltage;
        private System.Windows.Forms.Label labelPTLoad;
        private System.Windows.Forms.Label labelNominalImpedance;
        private System.Windows.Forms.CheckBox checkBoxNoACMains;
        private System.Windows.Forms.CheckBox checkBoxThermalStress;
        private System.Windows.Forms.CheckBox checkBoxStandby;
        /// <summary>
        /// The Tag of each check box holds the property name it is bound to. Names like
        /// "checkBoxPTVoltage" plus the output number are also looked up in UpdateEnableAlarm.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxShortCircuit1;
        private System.Windows.Forms.CheckBox checkBoxShortCircuit2;
        private System.Windows.Forms.CheckBox checkBoxShortCircuit3;
        private System.Windows.Forms.CheckBox checkBoxShortCircuit4;
        private System.Windows.Forms.CheckBox checkBoxPTVoltage1;
        private System.Windows.Forms.CheckBox checkBoxPTVoltage2;
        private System.Windows.Forms.CheckBox checkBoxPTVoltage3;
        private System.Windows.Forms.CheckBox checkBoxPTVoltage4;
        private System.Windows.Forms.CheckBox checkBoxPTLoad1;
        private System.Windows.Forms.CheckBox checkBoxPTLoad2;
        private System.Windows.Forms.CheckBox checkBoxPTLoad3;
        private System.Windows.Forms.CheckBox checkBoxPTLoad4;
        private System.Windows.Forms.CheckBox checkBoxNominalImpedance1;
        private System.Windows.Forms.CheckBox checkBoxNominalImpedance2;
        private System.Windows.Forms.CheckBox checkBoxNominalImpedance3;
        private System.Windows.Forms.CheckBox checkBoxNominalImpedance4;
        private System.Windows.Forms.Button buttonSetupPTVoltage;
        private System.Windows.Forms.Button buttonSetupPTLoad;
        private System.Windows.Forms.Button buttonSetupNomImp;

        #endregion
    }
}
