namespace Norvivex.Creator.Nodes.SPModules.Views
{
    partial class PSXAlarmSetupDetailForm
    {

        #region デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.labelThermalStress = new System.Windows.Forms.Label();
            this.labelStandby = new System.Windows.Forms.Label();
            this.checkBoxThermalStress = new System.Windows.Forms.CheckBox();
            this.checkBoxStandby = new System.Windows.Forms.CheckBox();
            this.buttonOpenLog = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.outputTab1 = new System.Windows.Forms.TabPage();
            this.groupBoxPilotTone1 = new System.Windows.Forms.GroupBox();
            this.labelPilotToneFrequency1 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitude1 = new System.Windows.Forms.Label();
            this.labelPilotToneFrequencyUnit1 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitudeUnit1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPilotToneFrequency1 = new System.Windows.Forms.NumericUpDown();
            this.upDownPilotToneOutputAmplitude1 = new System.Windows.Forms.NumericUpDown();
            this.buttonPilotToneEnableGenerator1 = new System.Windows.Forms.Button();
            this.groupBoxAdvancedAlarms1 = new System.Windows.Forms.GroupBox();
            this.labelShortCircuitText1 = new System.Windows.Forms.Label();
            this.labelShortCircuit1 = new System.Windows.Forms.Label();
            this.labelPTVolAlarm1 = new System.Windows.Forms.Label();
            this.checkBoxPTVolAlarm1 = new System.Windows.Forms.CheckBox();
            this.panelPTVol1 = new System.Windows.Forms.Panel();
            this.labelPTVolFrequency1 = new System.Windows.Forms.Label();
            this.labelPTVolHighThreshold1 = new System.Windows.Forms.Label();
            this.labelPTVolLowThreshold1 = new System.Windows.Forms.Label();
            this.labelPTVolUnitFrequency1 = new System.Windows.Forms.Label();
            this.labelPTVolUnitHighThreshold1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitLowThreshold1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolDetctedAmplitude1 = new System.Windows.Forms.Label();
            this.labelPTVolDetectedValue1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitDetectedValue1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTVolFrequency1 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolHighThreshold1 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolLowThreshold1 = new System.Windows.Forms.NumericUpDown();
            this.buttonExpandPTVol1 = new System.Windows.Forms.Button();
            this.checkBoxPTLoadAlarm1 = new System.Windows.Forms.CheckBox();
            this.labelPTLoadAlarm1 = new System.Windows.Forms.Label();
            this.panelPTLoad1 = new System.Windows.Forms.Panel();
            this.labelPTLoadFrequency1 = new System.Windows.Forms.Label();
            this.labelPTLoadHighThreshold1 = new System.Windows.Forms.Label();
            this.labelPTLoadLowThreshold1 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitFrequency1 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitHighThreshold1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitLowThreshold1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadDetctedAmplitude1 = new System.Windows.Forms.Label();
            this.labelPTLoadDetectedValue1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitDetectedValue1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTLoadFrequency1 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadHighThreshold1 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadLowThreshold1 = new System.Windows.Forms.NumericUpDown();
            this.buttonExpandPTLoad1 = new System.Windows.Forms.Button();
            this.checkBoxNomImpAlarm1 = new System.Windows.Forms.CheckBox();
            this.labelNomImpAlarm1 = new System.Windows.Forms.Label();
            this.panelNomImp1 = new System.Windows.Forms.Panel();
            this.labelNomImpHighThreshold1 = new System.Windows.Forms.Label();
            this.labelNomImpLowThreshold1 = new System.Windows.Forms.Label();
            this.labelNomImpUnitHighThreshold1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitLowThreshold1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpDetctedAmplitude1 = new System.Windows.Forms.Label();
            this.labelNomImpDetectedValue1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitDetectedValue1 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownNomImpHighThreshold1 = new System.Windows.Forms.NumericUpDown();
            this.upDownNomImpLowThreshold1 = new System.Windows.Forms.NumericUpDown();
            this.buttonExpandNomImp1 = new System.Windows.Forms.Button();
            this.labelLineExpandPTVol1 = new System.Windows.Forms.Label();
            this.labelLineExpandPTLoad1 = new System.Windows.Forms.Label();
            this.labelLineExpandNomImp1 = new System.Windows.Forms.Label();
            this.outputTab2 = new System.Windows.Forms.TabPage();
            this.checkBoxSettingsCopy2 = new System.Windows.Forms.CheckBox();
            this.groupBoxAdvancedAlarms2 = new System.Windows.Forms.GroupBox();
            this.labelShortCircuitText2 = new System.Windows.Forms.Label();
            this.labelShortCircuit2 = new System.Windows.Forms.Label();
            this.labelPTVolAlarm2 = new System.Windows.Forms.Label();
            this.checkBoxPTVolAlarm2 = new System.Windows.Forms.CheckBox();
            this.labelPTVolFrequency2 = new System.Windows.Forms.Label();
            this.labelPTVolHighThreshold2 = new System.Windows.Forms.Label();
            this.labelPTVolLowThreshold2 = new System.Windows.Forms.Label();
            this.labelPTVolUnitFrequency2 = new System.Windows.Forms.Label();
            this.labelPTVolUnitHighThreshold2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitLowThreshold2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolDetctedAmplitude2 = new System.Windows.Forms.Label();
            this.labelPTVolDetectedValue2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitDetectedValue2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTVolFrequency2 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolHighThreshold2 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolLowThreshold2 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPTLoadAlarm2 = new System.Windows.Forms.CheckBox();
            this.labelPTLoadFrequency2 = new System.Windows.Forms.Label();
            this.labelPTLoadHighThreshold2 = new System.Windows.Forms.Label();
            this.labelPTLoadLowThreshold2 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitFrequency2 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitHighThreshold2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitLowThreshold2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadDetctedAmplitude2 = new System.Windows.Forms.Label();
            this.labelPTLoadAlarm2 = new System.Windows.Forms.Label();
            this.labelPTLoadDetectedValue2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitDetectedValue2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTLoadFrequency2 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadHighThreshold2 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadLowThreshold2 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxNomImpAlarm2 = new System.Windows.Forms.CheckBox();
            this.labelNomImpHighThreshold2 = new System.Windows.Forms.Label();
            this.labelNomImpLowThreshold2 = new System.Windows.Forms.Label();
            this.labelNomImpUnitHighThreshold2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitLowThreshold2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpDetctedAmplitude2 = new System.Windows.Forms.Label();
            this.labelNomImpAlarm2 = new System.Windows.Forms.Label();
            this.labelNomImpDetectedValue2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitDetectedValue2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownNomImpHighThreshold2 = new System.Windows.Forms.NumericUpDown();
            this.upDownNomImpLowThreshold2 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPilotTone2 = new System.Windows.Forms.GroupBox();
            this.labelPilotToneFrequency2 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitude2 = new System.Windows.Forms.Label();
            this.labelPilotToneFrequencyUnit2 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitudeUnit2 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPilotToneFrequency2 = new System.Windows.Forms.NumericUpDown();
            this.upDownPilotToneOutputAmplitude2 = new System.Windows.Forms.NumericUpDown();
            this.buttonPilotToneEnableGenerator2 = new System.Windows.Forms.Button();
            this.labelLineExpandPTVol2 = new System.Windows.Forms.Label();
            this.labelLineExpandPTLoad2 = new System.Windows.Forms.Label();
            this.labelLineExpandNomImp2 = new System.Windows.Forms.Label();
            this.outputTab3 = new System.Windows.Forms.TabPage();
            this.checkBoxSettingsCopy3 = new System.Windows.Forms.CheckBox();
            this.groupBoxAdvancedAlarms3 = new System.Windows.Forms.GroupBox();
            this.labelShortCircuitText3 = new System.Windows.Forms.Label();
            this.labelShortCircuit3 = new System.Windows.Forms.Label();
            this.labelPTVolAlarm3 = new System.Windows.Forms.Label();
            this.checkBoxPTVolAlarm3 = new System.Windows.Forms.CheckBox();
            this.labelPTVolFrequency3 = new System.Windows.Forms.Label();
            this.labelPTVolHighThreshold3 = new System.Windows.Forms.Label();
            this.labelPTVolLowThreshold3 = new System.Windows.Forms.Label();
            this.labelPTVolUnitFrequency3 = new System.Windows.Forms.Label();
            this.labelPTVolUnitHighThreshold3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitLowThreshold3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolDetctedAmplitude3 = new System.Windows.Forms.Label();
            this.labelPTVolDetectedValue3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitDetectedValue3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTVolFrequency3 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolHighThreshold3 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolLowThreshold3 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPTLoadAlarm3 = new System.Windows.Forms.CheckBox();
            this.labelPTLoadFrequency3 = new System.Windows.Forms.Label();
            this.labelPTLoadHighThreshold3 = new System.Windows.Forms.Label();
            this.labelPTLoadLowThreshold3 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitFrequency3 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitHighThreshold3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitLowThreshold3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadDetctedAmplitude3 = new System.Windows.Forms.Label();
            this.labelPTLoadAlarm3 = new System.Windows.Forms.Label();
            this.labelPTLoadDetectedValue3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitDetectedValue3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTLoadFrequency3 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadHighThreshold3 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadLowThreshold3 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxNomImpAlarm3 = new System.Windows.Forms.CheckBox();
            this.labelNomImpHighThreshold3 = new System.Windows.Forms.Label();
            this.labelNomImpLowThreshold3 = new System.Windows.Forms.Label();
            this.labelNomImpUnitHighThreshold3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitLowThreshold3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpDetctedAmplitude3 = new System.Windows.Forms.Label();
            this.labelNomImpAlarm3 = new System.Windows.Forms.Label();
            this.labelNomImpDetectedValue3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitDetectedValue3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownNomImpHighThreshold3 = new System.Windows.Forms.NumericUpDown();
            this.upDownNomImpLowThreshold3 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPilotTone3 = new System.Windows.Forms.GroupBox();
            this.labelPilotToneFrequency3 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitude3 = new System.Windows.Forms.Label();
            this.labelPilotToneFrequencyUnit3 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitudeUnit3 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPilotToneFrequency3 = new System.Windows.Forms.NumericUpDown();
            this.upDownPilotToneOutputAmplitude3 = new System.Windows.Forms.NumericUpDown();
            this.buttonPilotToneEnableGenerator3 = new System.Windows.Forms.Button();
            this.labelLineExpandPTVol3 = new System.Windows.Forms.Label();
            this.labelLineExpandPTLoad3 = new System.Windows.Forms.Label();
            this.labelLineExpandNomImp3 = new System.Windows.Forms.Label();
            this.outputTab4 = new System.Windows.Forms.TabPage();
            this.checkBoxSettingsCopy4 = new System.Windows.Forms.CheckBox();
            this.groupBoxAdvancedAlarms4 = new System.Windows.Forms.GroupBox();
            this.labelShortCircuitText4 = new System.Windows.Forms.Label();
            this.labelShortCircuit4 = new System.Windows.Forms.Label();
            this.labelPTVolAlarm4 = new System.Windows.Forms.Label();
            this.checkBoxPTVolAlarm4 = new System.Windows.Forms.CheckBox();
            this.labelPTVolFrequency4 = new System.Windows.Forms.Label();
            this.labelPTVolHighThreshold4 = new System.Windows.Forms.Label();
            this.labelPTVolLowThreshold4 = new System.Windows.Forms.Label();
            this.labelPTVolUnitFrequency4 = new System.Windows.Forms.Label();
            this.labelPTVolUnitHighThreshold4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitLowThreshold4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolDetctedAmplitude4 = new System.Windows.Forms.Label();
            this.labelPTVolDetectedValue4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTVolUnitDetectedValue4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTVolFrequency4 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolHighThreshold4 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTVolLowThreshold4 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPTLoadAlarm4 = new System.Windows.Forms.CheckBox();
            this.labelPTLoadFrequency4 = new System.Windows.Forms.Label();
            this.labelPTLoadHighThreshold4 = new System.Windows.Forms.Label();
            this.labelPTLoadLowThreshold4 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitFrequency4 = new System.Windows.Forms.Label();
            this.labelPTLoadUnitHighThreshold4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitLowThreshold4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadDetctedAmplitude4 = new System.Windows.Forms.Label();
            this.labelPTLoadAlarm4 = new System.Windows.Forms.Label();
            this.labelPTLoadDetectedValue4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelPTLoadUnitDetectedValue4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPTLoadFrequency4 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadHighThreshold4 = new System.Windows.Forms.NumericUpDown();
            this.upDownPTLoadLowThreshold4 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxNomImpAlarm4 = new System.Windows.Forms.CheckBox();
            this.labelNomImpHighThreshold4 = new System.Windows.Forms.Label();
            this.labelNomImpLowThreshold4 = new System.Windows.Forms.Label();
            this.labelNomImpUnitHighThreshold4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitLowThreshold4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpDetctedAmplitude4 = new System.Windows.Forms.Label();
            this.labelNomImpAlarm4 = new System.Windows.Forms.Label();
            this.labelNomImpDetectedValue4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.labelNomImpUnitDetectedValue4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownNomImpHighThreshold4 = new System.Windows.Forms.NumericUpDown();
            this.upDownNomImpLowThreshold4 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPilotTone4 = new System.Windows.Forms.GroupBox();
            this.labelPilotToneFrequency4 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitude4 = new System.Windows.Forms.Label();
            this.labelPilotToneFrequencyUnit4 = new System.Windows.Forms.Label();
            this.labelPilotToneOutputAmplitudeUnit4 = new Norvivex.Creator.Nodes.SPModules.Views.PSXAlarmLabel();
            this.upDownPilotToneFrequency4 = new System.Windows.Forms.NumericUpDown();
            this.upDownPilotToneOutputAmplitude4 = new System.Windows.Forms.NumericUpDown();
            this.buttonPilotToneEnableGenerator4 = new System.Windows.Forms.Button();
            this.panelPTVol2 = new System.Windows.Forms.Panel();
            this.buttonExpandPTVol2 = new System.Windows.Forms.Button();
            this.panelPTLoad2 = new System.Windows.Forms.Panel();
            this.buttonExpandPTLoad2 = new System.Windows.Forms.Button();
            this.panelNomImp2 = new System.Windows.Forms.Panel();
            this.buttonExpandNomImp2 = new System.Windows.Forms.Button();
            this.panelPTVol3 = new System.Windows.Forms.Panel();
            this.panelPTLoad3 = new System.Windows.Forms.Panel();
            this.panelNomImp3 = new System.Windows.Forms.Panel();
            this.buttonExpandPTVol3 = new System.Windows.Forms.Button();
            this.buttonExpandPTLoad3 = new System.Windows.Forms.Button();
            this.buttonExpandNomImp3 = new System.Windows.Forms.Button();
            this.labelLineExpandPTVol4 = new System.Windows.Forms.Label();
            this.labelLineExpandPTLoad4 = new System.Windows.Forms.Label();
            this.labelLineExpandNomImp4 = new System.Windows.Forms.Label();
            this.panelPTVol4 = new System.Windows.Forms.Panel();
            this.panelPTLoad4 = new System.Windows.Forms.Panel();
            this.panelNomImp4 = new System.Windows.Forms.Panel();
            this.buttonExpandPTVol4 = new System.Windows.Forms.Button();
            this.buttonExpandPTLoad4 = new System.Windows.Forms.Button();
            this.buttonExpandNomImp4 = new System.Windows.Forms.Button();
            this.groupBoxGPOStaus = new System.Windows.Forms.GroupBox();
            this.labelGPOStaus1 = new System.Windows.Forms.Label();
            this.labelGPOStaus2 = new System.Windows.Forms.Label();
            this.labelGPOStaus3 = new System.Windows.Forms.Label();
            this.labelGPOStaus4 = new System.Windows.Forms.Label();
            this.panelBody.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.outputTab1.SuspendLayout();
            this.groupBoxPilotTone1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude1)).BeginInit();
            this.groupBoxAdvancedAlarms1.SuspendLayout();
            this.panelPTVol1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold1)).BeginInit();
            this.panelPTLoad1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold1)).BeginInit();
            this.panelNomImp1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold1)).BeginInit();
            this.outputTab2.SuspendLayout();
            this.groupBoxAdvancedAlarms2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold2)).BeginInit();
            this.groupBoxPilotTone2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude2)).BeginInit();
            this.outputTab3.SuspendLayout();
            this.groupBoxAdvancedAlarms3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold3)).BeginInit();
            this.groupBoxPilotTone3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude3)).BeginInit();
            this.outputTab4.SuspendLayout();
            this.groupBoxAdvancedAlarms4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold4)).BeginInit();
            this.groupBoxPilotTone4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude4)).BeginInit();
            this.groupBoxGPOStaus.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(636, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.labelDeviceName);
            this.panelBody.Controls.Add(this.labelIPAddress);
            this.panelBody.Controls.Add(this.labelThermalStress);
            this.panelBody.Controls.Add(this.labelStandby);
            this.panelBody.Controls.Add(this.checkBoxThermalStress);
            this.panelBody.Controls.Add(this.checkBoxStandby);
            this.panelBody.Controls.Add(this.buttonOpenLog);
            this.panelBody.Controls.Add(this.tabControl);
            this.panelBody.Controls.Add(this.groupBoxGPOStaus);
            this.panelBody.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelBody.Size = new System.Drawing.Size(636, 735);
            // 
            // labelDeviceName
            // 
            this.labelDeviceName.Location = new System.Drawing.Point(15, 9);
            this.labelDeviceName.Name = "labelDeviceName";
            this.labelDeviceName.Size = new System.Drawing.Size(300, 20);
            this.labelDeviceName.TabIndex = 0;
            this.labelDeviceName.Text = "Device Name:";
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.Location = new System.Drawing.Point(15, 29);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(300, 20);
            this.labelIPAddress.TabIndex = 0;
            this.labelIPAddress.Text = "IP:";
            // 
            // labelThermalStress
            // 
            this.labelThermalStress.BackColor = System.Drawing.Color.Green;
            this.labelThermalStress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelThermalStress.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelThermalStress.Location = new System.Drawing.Point(21, 50);
            this.labelThermalStress.Name = "labelThermalStress";
            this.labelThermalStress.Size = new System.Drawing.Size(120, 26);
            this.labelThermalStress.TabIndex = 0;
            this.labelThermalStress.Text = "Thermal Stress";
            this.labelThermalStress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelStandby
            // 
            this.labelStandby.BackColor = System.Drawing.Color.Green;
            this.labelStandby.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStandby.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelStandby.Location = new System.Drawing.Point(154, 50);
            this.labelStandby.Name = "labelStandby";
            this.labelStandby.Size = new System.Drawing.Size(120, 26);
            this.labelStandby.TabIndex = 0;
            this.labelStandby.Text = "Standby";
            this.labelStandby.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxThermalStress
            // 
            this.checkBoxThermalStress.AutoSize = true;
            this.checkBoxThermalStress.Checked = true;
            this.checkBoxThermalStress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxThermalStress.Enabled = false;
            this.checkBoxThermalStress.Location = new System.Drawing.Point(31, 83);
            this.checkBoxThermalStress.Name = "checkBoxThermalStress";
            this.checkBoxThermalStress.Size = new System.Drawing.Size(87, 19);
            this.checkBoxThermalStress.TabIndex = 0;
            this.checkBoxThermalStress.Tag = "thermalStress";
            this.checkBoxThermalStress.Text = "Alarm GPO";
            this.checkBoxThermalStress.UseVisualStyleBackColor = true;
            // 
            // checkBoxStandby
            // 
            this.checkBoxStandby.AutoSize = true;
            this.checkBoxStandby.Checked = true;
            this.checkBoxStandby.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStandby.Enabled = false;
            this.checkBoxStandby.Location = new System.Drawing.Point(164, 83);
            this.checkBoxStandby.Name = "checkBoxStandby";
            this.checkBoxStandby.Size = new System.Drawing.Size(87, 19);
            this.checkBoxStandby.TabIndex = 0;
            this.checkBoxStandby.Tag = "standby";
            this.checkBoxStandby.Text = "Alarm GPO";
            this.checkBoxStandby.UseVisualStyleBackColor = true;
            // 
            // buttonOpenLog
            // 
            this.buttonOpenLog.Location = new System.Drawing.Point(464, 22);
            this.buttonOpenLog.Name = "buttonOpenLog";
            this.buttonOpenLog.Size = new System.Drawing.Size(100, 30);
            this.buttonOpenLog.TabIndex = 0;
            this.buttonOpenLog.Text = "Alarm/Fault Log";
            this.buttonOpenLog.UseVisualStyleBackColor = true;
            this.buttonOpenLog.Click += new System.EventHandler(this.ButtonOpenLog_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.outputTab1);
            this.tabControl.Controls.Add(this.outputTab2);
            this.tabControl.Controls.Add(this.outputTab3);
            this.tabControl.Controls.Add(this.outputTab4);
            this.tabControl.ItemSize = new System.Drawing.Size(144, 30);
            this.tabControl.Location = new System.Drawing.Point(22, 105);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(580, 530);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 0;
            // 
            // outputTab1
            // 
            this.outputTab1.Controls.Add(this.groupBoxPilotTone1);
            this.outputTab1.Controls.Add(this.groupBoxAdvancedAlarms1);
            this.outputTab1.Location = new System.Drawing.Point(4, 34);
            this.outputTab1.Name = "outputTab1";
            this.outputTab1.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab1.Size = new System.Drawing.Size(557, 492);
            this.outputTab1.TabIndex = 1;
            this.outputTab1.Text = "Channel 1";
            this.outputTab1.UseVisualStyleBackColor = true;
            // 
            // groupBoxPilotTone1
            // 
            this.groupBoxPilotTone1.Controls.Add(this.labelPilotToneFrequency1);
            this.groupBoxPilotTone1.Controls.Add(this.labelPilotToneOutputAmplitude1);
            this.groupBoxPilotTone1.Controls.Add(this.labelPilotToneFrequencyUnit1);
            this.groupBoxPilotTone1.Controls.Add(this.labelPilotToneOutputAmplitudeUnit1);
            this.groupBoxPilotTone1.Controls.Add(this.upDownPilotToneFrequency1);
            this.groupBoxPilotTone1.Controls.Add(this.upDownPilotToneOutputAmplitude1);
            this.groupBoxPilotTone1.Controls.Add(this.buttonPilotToneEnableGenerator1);
            this.groupBoxPilotTone1.Location = new System.Drawing.Point(21, 14);
            this.groupBoxPilotTone1.Name = "groupBoxPilotTone1";
            this.groupBoxPilotTone1.Size = new System.Drawing.Size(398, 94);
            this.groupBoxPilotTone1.TabIndex = 0;
            this.groupBoxPilotTone1.TabStop = false;
            this.groupBoxPilotTone1.Text = "Pilot Tone Generator";
            // 
            // labelPilotToneFrequency1
            // 
            this.labelPilotToneFrequency1.AutoSize = true;
            this.labelPilotToneFrequency1.Location = new System.Drawing.Point(31, 26);
            this.labelPilotToneFrequency1.Name = "labelPilotToneFrequency1";
            this.labelPilotToneFrequency1.Size = new System.Drawing.Size(64, 15);
            this.labelPilotToneFrequency1.TabIndex = 0;
            this.labelPilotToneFrequency1.Text = "Frequency";
            // 
            // labelPilotToneOutputAmplitude1
            // 
            this.labelPilotToneOutputAmplitude1.AutoSize = true;
            this.labelPilotToneOutputAmplitude1.Location = new System.Drawing.Point(31, 58);
            this.labelPilotToneOutputAmplitude1.Name = "labelPilotToneOutputAmplitude1";
            this.labelPilotToneOutputAmplitude1.Size = new System.Drawing.Size(100, 15);
            this.labelPilotToneOutputAmplitude1.TabIndex = 0;
            this.labelPilotToneOutputAmplitude1.Text = "Output Amplitude";
            // 
            // labelPilotToneFrequencyUnit1
            // 
            this.labelPilotToneFrequencyUnit1.AutoSize = true;
            this.labelPilotToneFrequencyUnit1.Location = new System.Drawing.Point(240, 32);
            this.labelPilotToneFrequencyUnit1.Name = "labelPilotToneFrequencyUnit1";
            this.labelPilotToneFrequencyUnit1.Size = new System.Drawing.Size(21, 15);
            this.labelPilotToneFrequencyUnit1.TabIndex = 0;
            this.labelPilotToneFrequencyUnit1.Text = "Hz";
            // 
            // labelPilotToneOutputAmplitudeUnit1
            // 
            this.labelPilotToneOutputAmplitudeUnit1.DetectedValue = "Offline";
            this.labelPilotToneOutputAmplitudeUnit1.IsDetectedValue = false;
            this.labelPilotToneOutputAmplitudeUnit1.IsPtVoltage = true;
            this.labelPilotToneOutputAmplitudeUnit1.Location = new System.Drawing.Point(240, 62);
            this.labelPilotToneOutputAmplitudeUnit1.Name = "labelPilotToneOutputAmplitudeUnit1";
            this.labelPilotToneOutputAmplitudeUnit1.Size = new System.Drawing.Size(29, 23);
            this.labelPilotToneOutputAmplitudeUnit1.TabIndex = 0;
            this.labelPilotToneOutputAmplitudeUnit1.Text = "Offline";
            // 
            // upDownPilotToneFrequency1
            // 
            this.upDownPilotToneFrequency1.Location = new System.Drawing.Point(162, 26);
            this.upDownPilotToneFrequency1.Name = "upDownPilotToneFrequency1";
            this.upDownPilotToneFrequency1.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneFrequency1.TabIndex = 2;
            this.upDownPilotToneFrequency1.Tag = "pilotToneFrequency1";
            // 
            // upDownPilotToneOutputAmplitude1
            // 
            this.upDownPilotToneOutputAmplitude1.DecimalPlaces = 1;
            this.upDownPilotToneOutputAmplitude1.Location = new System.Drawing.Point(162, 58);
            this.upDownPilotToneOutputAmplitude1.Name = "upDownPilotToneOutputAmplitude1";
            this.upDownPilotToneOutputAmplitude1.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneOutputAmplitude1.TabIndex = 3;
            this.upDownPilotToneOutputAmplitude1.Tag = "pilotToneOutputAmplitude1";
            // 
            // buttonPilotToneEnableGenerator1
            // 
            this.buttonPilotToneEnableGenerator1.BackColor = System.Drawing.Color.Red;
            this.buttonPilotToneEnableGenerator1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonPilotToneEnableGenerator1.ImageIndex = 0;
            this.buttonPilotToneEnableGenerator1.Location = new System.Drawing.Point(286, 56);
            this.buttonPilotToneEnableGenerator1.Name = "buttonPilotToneEnableGenerator1";
            this.buttonPilotToneEnableGenerator1.Size = new System.Drawing.Size(80, 25);
            this.buttonPilotToneEnableGenerator1.TabIndex = 4;
            this.buttonPilotToneEnableGenerator1.Tag = "pilotToneEnableGenerator1";
            this.buttonPilotToneEnableGenerator1.Text = "Off";
            this.buttonPilotToneEnableGenerator1.UseVisualStyleBackColor = false;
            // 
            // groupBoxAdvancedAlarms1
            // 
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelShortCircuitText1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelShortCircuit1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelPTVolAlarm1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.checkBoxPTVolAlarm1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.panelPTVol1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.buttonExpandPTVol1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.checkBoxPTLoadAlarm1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelPTLoadAlarm1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.panelPTLoad1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.buttonExpandPTLoad1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.checkBoxNomImpAlarm1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelNomImpAlarm1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.panelNomImp1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.buttonExpandNomImp1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelLineExpandPTVol1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelLineExpandPTLoad1);
            this.groupBoxAdvancedAlarms1.Controls.Add(this.labelLineExpandNomImp1);
            this.groupBoxAdvancedAlarms1.Location = new System.Drawing.Point(21, 110);
            this.groupBoxAdvancedAlarms1.Name = "groupBoxAdvancedAlarms1";
            this.groupBoxAdvancedAlarms1.Size = new System.Drawing.Size(510, 362);
            this.groupBoxAdvancedAlarms1.TabIndex = 0;
            this.groupBoxAdvancedAlarms1.TabStop = false;
            this.groupBoxAdvancedAlarms1.Text = "Alarms";
            // 
            // labelShortCircuitText1
            // 
            this.labelShortCircuitText1.Location = new System.Drawing.Point(190, 24);
            this.labelShortCircuitText1.Name = "labelShortCircuitText1";
            this.labelShortCircuitText1.Size = new System.Drawing.Size(159, 19);
            this.labelShortCircuitText1.TabIndex = 0;
            this.labelShortCircuitText1.Text = "Alarm is always enabled";
            // 
            // labelShortCircuit1
            // 
            this.labelShortCircuit1.BackColor = System.Drawing.Color.Green;
            this.labelShortCircuit1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelShortCircuit1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelShortCircuit1.Location = new System.Drawing.Point(9, 20);
            this.labelShortCircuit1.Name = "labelShortCircuit1";
            this.labelShortCircuit1.Size = new System.Drawing.Size(176, 26);
            this.labelShortCircuit1.TabIndex = 0;
            this.labelShortCircuit1.Text = "Short Circuit";
            this.labelShortCircuit1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPTVolAlarm1
            // 
            this.labelPTVolAlarm1.BackColor = System.Drawing.Color.Green;
            this.labelPTVolAlarm1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTVolAlarm1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTVolAlarm1.Location = new System.Drawing.Point(9, 66);
            this.labelPTVolAlarm1.Name = "labelPTVolAlarm1";
            this.labelPTVolAlarm1.Size = new System.Drawing.Size(176, 26);
            this.labelPTVolAlarm1.TabIndex = 0;
            this.labelPTVolAlarm1.Text = "Pilot Tone Voltage Alarm";
            this.labelPTVolAlarm1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxPTVolAlarm1
            // 
            this.checkBoxPTVolAlarm1.AutoSize = true;
            this.checkBoxPTVolAlarm1.Location = new System.Drawing.Point(190, 70);
            this.checkBoxPTVolAlarm1.Name = "checkBoxPTVolAlarm1";
            this.checkBoxPTVolAlarm1.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTVolAlarm1.TabIndex = 0;
            this.checkBoxPTVolAlarm1.Tag = "ptVolAlarmActive1";
            this.checkBoxPTVolAlarm1.Text = "alarm active";
            this.checkBoxPTVolAlarm1.UseVisualStyleBackColor = true;
            // 
            // panelPTVol1
            // 
            this.panelPTVol1.Controls.Add(this.labelPTVolFrequency1);
            this.panelPTVol1.Controls.Add(this.labelPTVolHighThreshold1);
            this.panelPTVol1.Controls.Add(this.labelPTVolLowThreshold1);
            this.panelPTVol1.Controls.Add(this.labelPTVolUnitFrequency1);
            this.panelPTVol1.Controls.Add(this.labelPTVolUnitHighThreshold1);
            this.panelPTVol1.Controls.Add(this.labelPTVolUnitLowThreshold1);
            this.panelPTVol1.Controls.Add(this.labelPTVolDetctedAmplitude1);
            this.panelPTVol1.Controls.Add(this.labelPTVolDetectedValue1);
            this.panelPTVol1.Controls.Add(this.labelPTVolUnitDetectedValue1);
            this.panelPTVol1.Controls.Add(this.upDownPTVolFrequency1);
            this.panelPTVol1.Controls.Add(this.upDownPTVolHighThreshold1);
            this.panelPTVol1.Controls.Add(this.upDownPTVolLowThreshold1);
            this.panelPTVol1.Location = new System.Drawing.Point(20, 93);
            this.panelPTVol1.Name = "panelPTVol1";
            this.panelPTVol1.Size = new System.Drawing.Size(481, 64);
            this.panelPTVol1.TabIndex = 0;
            // 
            // labelPTVolFrequency1
            // 
            this.labelPTVolFrequency1.Location = new System.Drawing.Point(10, 9);
            this.labelPTVolFrequency1.Name = "labelPTVolFrequency1";
            this.labelPTVolFrequency1.Size = new System.Drawing.Size(120, 23);
            this.labelPTVolFrequency1.TabIndex = 0;
            this.labelPTVolFrequency1.Text = "Listening Frequency";
            // 
            // labelPTVolHighThreshold1
            // 
            this.labelPTVolHighThreshold1.Location = new System.Drawing.Point(261, 9);
            this.labelPTVolHighThreshold1.Name = "labelPTVolHighThreshold1";
            this.labelPTVolHighThreshold1.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolHighThreshold1.TabIndex = 1;
            this.labelPTVolHighThreshold1.Text = "High Threshold";
            // 
            // labelPTVolLowThreshold1
            // 
            this.labelPTVolLowThreshold1.Location = new System.Drawing.Point(261, 39);
            this.labelPTVolLowThreshold1.Name = "labelPTVolLowThreshold1";
            this.labelPTVolLowThreshold1.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolLowThreshold1.TabIndex = 2;
            this.labelPTVolLowThreshold1.Text = "Low Threshold";
            // 
            // labelPTVolUnitFrequency1
            // 
            this.labelPTVolUnitFrequency1.Location = new System.Drawing.Point(219, 11);
            this.labelPTVolUnitFrequency1.Name = "labelPTVolUnitFrequency1";
            this.labelPTVolUnitFrequency1.Size = new System.Drawing.Size(46, 23);
            this.labelPTVolUnitFrequency1.TabIndex = 0;
            this.labelPTVolUnitFrequency1.Text = "Hz";
            // 
            // labelPTVolUnitHighThreshold1
            // 
            this.labelPTVolUnitHighThreshold1.DetectedValue = "Offline";
            this.labelPTVolUnitHighThreshold1.IsDetectedValue = false;
            this.labelPTVolUnitHighThreshold1.IsPtVoltage = true;
            this.labelPTVolUnitHighThreshold1.Location = new System.Drawing.Point(441, 11);
            this.labelPTVolUnitHighThreshold1.Name = "labelPTVolUnitHighThreshold1";
            this.labelPTVolUnitHighThreshold1.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitHighThreshold1.TabIndex = 0;
            this.labelPTVolUnitHighThreshold1.Text = "Offline";
            // 
            // labelPTVolUnitLowThreshold1
            // 
            this.labelPTVolUnitLowThreshold1.DetectedValue = "Offline";
            this.labelPTVolUnitLowThreshold1.IsDetectedValue = false;
            this.labelPTVolUnitLowThreshold1.IsPtVoltage = true;
            this.labelPTVolUnitLowThreshold1.Location = new System.Drawing.Point(441, 39);
            this.labelPTVolUnitLowThreshold1.Name = "labelPTVolUnitLowThreshold1";
            this.labelPTVolUnitLowThreshold1.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitLowThreshold1.TabIndex = 0;
            this.labelPTVolUnitLowThreshold1.Text = "Offline";
            // 
            // labelPTVolDetctedAmplitude1
            // 
            this.labelPTVolDetctedAmplitude1.Location = new System.Drawing.Point(10, 39);
            this.labelPTVolDetctedAmplitude1.Name = "labelPTVolDetctedAmplitude1";
            this.labelPTVolDetctedAmplitude1.Size = new System.Drawing.Size(129, 23);
            this.labelPTVolDetctedAmplitude1.TabIndex = 3;
            this.labelPTVolDetctedAmplitude1.Text = "Detected Amplitude";
            // 
            // labelPTVolDetectedValue1
            // 
            this.labelPTVolDetectedValue1.DetectedValue = "Offline";
            this.labelPTVolDetectedValue1.IsDetectedValue = true;
            this.labelPTVolDetectedValue1.IsPtVoltage = true;
            this.labelPTVolDetectedValue1.Location = new System.Drawing.Point(141, 39);
            this.labelPTVolDetectedValue1.Name = "labelPTVolDetectedValue1";
            this.labelPTVolDetectedValue1.Size = new System.Drawing.Size(80, 20);
            this.labelPTVolDetectedValue1.TabIndex = 0;
            this.labelPTVolDetectedValue1.Tag = "ptVolDetectedValue1";
            this.labelPTVolDetectedValue1.Text = "Offline";
            this.labelPTVolDetectedValue1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTVolUnitDetectedValue1
            // 
            this.labelPTVolUnitDetectedValue1.DetectedValue = "Offline";
            this.labelPTVolUnitDetectedValue1.IsDetectedValue = false;
            this.labelPTVolUnitDetectedValue1.IsPtVoltage = true;
            this.labelPTVolUnitDetectedValue1.Location = new System.Drawing.Point(220, 38);
            this.labelPTVolUnitDetectedValue1.Name = "labelPTVolUnitDetectedValue1";
            this.labelPTVolUnitDetectedValue1.Size = new System.Drawing.Size(39, 23);
            this.labelPTVolUnitDetectedValue1.TabIndex = 0;
            this.labelPTVolUnitDetectedValue1.Text = "Offline";
            // 
            // upDownPTVolFrequency1
            // 
            this.upDownPTVolFrequency1.Location = new System.Drawing.Point(141, 7);
            this.upDownPTVolFrequency1.Name = "upDownPTVolFrequency1";
            this.upDownPTVolFrequency1.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolFrequency1.TabIndex = 7;
            this.upDownPTVolFrequency1.Tag = "ptVolListeningFrequency1";
            // 
            // upDownPTVolHighThreshold1
            // 
            this.upDownPTVolHighThreshold1.DecimalPlaces = 1;
            this.upDownPTVolHighThreshold1.Location = new System.Drawing.Point(362, 7);
            this.upDownPTVolHighThreshold1.Name = "upDownPTVolHighThreshold1";
            this.upDownPTVolHighThreshold1.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolHighThreshold1.TabIndex = 8;
            this.upDownPTVolHighThreshold1.Tag = "ptVolHighThreshold1";
            // 
            // upDownPTVolLowThreshold1
            // 
            this.upDownPTVolLowThreshold1.DecimalPlaces = 1;
            this.upDownPTVolLowThreshold1.Location = new System.Drawing.Point(362, 37);
            this.upDownPTVolLowThreshold1.Name = "upDownPTVolLowThreshold1";
            this.upDownPTVolLowThreshold1.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolLowThreshold1.TabIndex = 9;
            this.upDownPTVolLowThreshold1.Tag = "ptVolLowThreshold1";
            // 
            // buttonExpandPTVol1
            // 
            this.buttonExpandPTVol1.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTVol1.Location = new System.Drawing.Point(3, 93);
            this.buttonExpandPTVol1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTVol1.Name = "buttonExpandPTVol1";
            this.buttonExpandPTVol1.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTVol1.TabIndex = 0;
            this.buttonExpandPTVol1.Text = "-";
            this.buttonExpandPTVol1.Tag = "isExpandPTVol1";
            this.buttonExpandPTVol1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTVol1.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTVol1
            // 
            this.labelLineExpandPTVol1.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTVol1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTVol1.Location = new System.Drawing.Point(18, 99);
            this.labelLineExpandPTVol1.Name = "labelLineExpandPTVol1";
            this.labelLineExpandPTVol1.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTVol1.TabIndex = 0;
            this.labelLineExpandPTVol1.Visible = false;
            // 
            // checkBoxPTLoadAlarm1
            // 
            this.checkBoxPTLoadAlarm1.AutoSize = true;
            this.checkBoxPTLoadAlarm1.Location = new System.Drawing.Point(190, 170);
            this.checkBoxPTLoadAlarm1.Name = "checkBoxPTLoadAlarm1";
            this.checkBoxPTLoadAlarm1.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTLoadAlarm1.TabIndex = 0;
            this.checkBoxPTLoadAlarm1.Tag = "ptLoadAlarmActive1";
            this.checkBoxPTLoadAlarm1.Text = "alarm active";
            this.checkBoxPTLoadAlarm1.UseVisualStyleBackColor = true;
            // 
            // labelPTLoadAlarm1
            // 
            this.labelPTLoadAlarm1.BackColor = System.Drawing.Color.Green;
            this.labelPTLoadAlarm1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTLoadAlarm1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTLoadAlarm1.Location = new System.Drawing.Point(9, 166);
            this.labelPTLoadAlarm1.Name = "labelPTLoadAlarm1";
            this.labelPTLoadAlarm1.Size = new System.Drawing.Size(176, 26);
            this.labelPTLoadAlarm1.TabIndex = 0;
            this.labelPTLoadAlarm1.Text = "Pilot Tone Load Alarm";
            this.labelPTLoadAlarm1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPTLoad1
            // 
            this.panelPTLoad1.Controls.Add(this.labelPTLoadFrequency1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadHighThreshold1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadLowThreshold1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadUnitFrequency1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadUnitHighThreshold1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadUnitLowThreshold1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadDetctedAmplitude1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadDetectedValue1);
            this.panelPTLoad1.Controls.Add(this.labelPTLoadUnitDetectedValue1);
            this.panelPTLoad1.Controls.Add(this.upDownPTLoadFrequency1);
            this.panelPTLoad1.Controls.Add(this.upDownPTLoadHighThreshold1);
            this.panelPTLoad1.Controls.Add(this.upDownPTLoadLowThreshold1);
            this.panelPTLoad1.Location = new System.Drawing.Point(20, 193);
            this.panelPTLoad1.Name = "panelPTLoad1";
            this.panelPTLoad1.Size = new System.Drawing.Size(474, 64);
            this.panelPTLoad1.TabIndex = 0;
            // 
            // labelPTLoadFrequency1
            // 
            this.labelPTLoadFrequency1.Location = new System.Drawing.Point(10, 9);
            this.labelPTLoadFrequency1.Name = "labelPTLoadFrequency1";
            this.labelPTLoadFrequency1.Size = new System.Drawing.Size(131, 23);
            this.labelPTLoadFrequency1.TabIndex = 0;
            this.labelPTLoadFrequency1.Text = "Listening Frequency";
            // 
            // labelPTLoadHighThreshold1
            // 
            this.labelPTLoadHighThreshold1.Location = new System.Drawing.Point(261, 9);
            this.labelPTLoadHighThreshold1.Name = "labelPTLoadHighThreshold1";
            this.labelPTLoadHighThreshold1.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadHighThreshold1.TabIndex = 1;
            this.labelPTLoadHighThreshold1.Text = "High Threshold";
            // 
            // labelPTLoadLowThreshold1
            // 
            this.labelPTLoadLowThreshold1.Location = new System.Drawing.Point(261, 39);
            this.labelPTLoadLowThreshold1.Name = "labelPTLoadLowThreshold1";
            this.labelPTLoadLowThreshold1.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadLowThreshold1.TabIndex = 2;
            this.labelPTLoadLowThreshold1.Text = "Low Threshold";
            // 
            // labelPTLoadUnitFrequency1
            // 
            this.labelPTLoadUnitFrequency1.Location = new System.Drawing.Point(219, 11);
            this.labelPTLoadUnitFrequency1.Name = "labelPTLoadUnitFrequency1";
            this.labelPTLoadUnitFrequency1.Size = new System.Drawing.Size(35, 23);
            this.labelPTLoadUnitFrequency1.TabIndex = 3;
            this.labelPTLoadUnitFrequency1.Text = "Hz";
            // 
            // labelPTLoadUnitHighThreshold1
            // 
            this.labelPTLoadUnitHighThreshold1.DetectedValue = "Offline";
            this.labelPTLoadUnitHighThreshold1.IsDetectedValue = false;
            this.labelPTLoadUnitHighThreshold1.IsPtVoltage = false;
            this.labelPTLoadUnitHighThreshold1.Location = new System.Drawing.Point(441, 11);
            this.labelPTLoadUnitHighThreshold1.Name = "labelPTLoadUnitHighThreshold1";
            this.labelPTLoadUnitHighThreshold1.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitHighThreshold1.TabIndex = 0;
            this.labelPTLoadUnitHighThreshold1.Text = "Offline";
            // 
            // labelPTLoadUnitLowThreshold1
            // 
            this.labelPTLoadUnitLowThreshold1.DetectedValue = "Offline";
            this.labelPTLoadUnitLowThreshold1.IsDetectedValue = false;
            this.labelPTLoadUnitLowThreshold1.IsPtVoltage = false;
            this.labelPTLoadUnitLowThreshold1.Location = new System.Drawing.Point(441, 39);
            this.labelPTLoadUnitLowThreshold1.Name = "labelPTLoadUnitLowThreshold1";
            this.labelPTLoadUnitLowThreshold1.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitLowThreshold1.TabIndex = 0;
            this.labelPTLoadUnitLowThreshold1.Text = "Offline";
            // 
            // labelPTLoadDetctedAmplitude1
            // 
            this.labelPTLoadDetctedAmplitude1.Location = new System.Drawing.Point(10, 39);
            this.labelPTLoadDetctedAmplitude1.Name = "labelPTLoadDetctedAmplitude1";
            this.labelPTLoadDetctedAmplitude1.Size = new System.Drawing.Size(129, 23);
            this.labelPTLoadDetctedAmplitude1.TabIndex = 3;
            this.labelPTLoadDetctedAmplitude1.Text = "Detected Impedance";
            // 
            // labelPTLoadDetectedValue1
            // 
            this.labelPTLoadDetectedValue1.DetectedValue = "Offline";
            this.labelPTLoadDetectedValue1.IsDetectedValue = true;
            this.labelPTLoadDetectedValue1.IsPtVoltage = false;
            this.labelPTLoadDetectedValue1.Location = new System.Drawing.Point(141, 39);
            this.labelPTLoadDetectedValue1.Name = "labelPTLoadDetectedValue1";
            this.labelPTLoadDetectedValue1.Size = new System.Drawing.Size(80, 20);
            this.labelPTLoadDetectedValue1.TabIndex = 0;
            this.labelPTLoadDetectedValue1.Tag = "ptLoadDetectedValue1";
            this.labelPTLoadDetectedValue1.Text = "Offline";
            this.labelPTLoadDetectedValue1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTLoadUnitDetectedValue1
            // 
            this.labelPTLoadUnitDetectedValue1.DetectedValue = "Offline";
            this.labelPTLoadUnitDetectedValue1.IsDetectedValue = false;
            this.labelPTLoadUnitDetectedValue1.IsPtVoltage = false;
            this.labelPTLoadUnitDetectedValue1.Location = new System.Drawing.Point(220, 38);
            this.labelPTLoadUnitDetectedValue1.Name = "labelPTLoadUnitDetectedValue1";
            this.labelPTLoadUnitDetectedValue1.Size = new System.Drawing.Size(27, 23);
            this.labelPTLoadUnitDetectedValue1.TabIndex = 4;
            this.labelPTLoadUnitDetectedValue1.Text = "Offline";
            // 
            // upDownPTLoadFrequency1
            // 
            this.upDownPTLoadFrequency1.Location = new System.Drawing.Point(141, 7);
            this.upDownPTLoadFrequency1.Name = "upDownPTLoadFrequency1";
            this.upDownPTLoadFrequency1.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadFrequency1.TabIndex = 7;
            this.upDownPTLoadFrequency1.Tag = "ptLoadListeningFrequency1";
            // 
            // upDownPTLoadHighThreshold1
            // 
            this.upDownPTLoadHighThreshold1.DecimalPlaces = 1;
            this.upDownPTLoadHighThreshold1.Location = new System.Drawing.Point(362, 7);
            this.upDownPTLoadHighThreshold1.Name = "upDownPTLoadHighThreshold1";
            this.upDownPTLoadHighThreshold1.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadHighThreshold1.TabIndex = 8;
            this.upDownPTLoadHighThreshold1.Tag = "ptLoadHighThreshold1";
            // 
            // upDownPTLoadLowThreshold1
            // 
            this.upDownPTLoadLowThreshold1.DecimalPlaces = 1;
            this.upDownPTLoadLowThreshold1.Location = new System.Drawing.Point(362, 37);
            this.upDownPTLoadLowThreshold1.Name = "upDownPTLoadLowThreshold1";
            this.upDownPTLoadLowThreshold1.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadLowThreshold1.TabIndex = 9;
            this.upDownPTLoadLowThreshold1.Tag = "ptLoadLowThreshold1";
            // 
            // buttonExpandPTLoad1
            // 
            this.buttonExpandPTLoad1.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTLoad1.Location = new System.Drawing.Point(3, 192);
            this.buttonExpandPTLoad1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTLoad1.Name = "buttonExpandPTLoad1";
            this.buttonExpandPTLoad1.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTLoad1.TabIndex = 0;
            this.buttonExpandPTLoad1.Text = "-";
            this.buttonExpandPTLoad1.Tag = "isExpandPTLoad1";
            this.buttonExpandPTLoad1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTLoad1.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTLoad1
            // 
            this.labelLineExpandPTLoad1.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTLoad1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTLoad1.Location = new System.Drawing.Point(18, 198);
            this.labelLineExpandPTLoad1.Name = "labelLineExpandPTLoad1";
            this.labelLineExpandPTLoad1.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTLoad1.TabIndex = 0;
            this.labelLineExpandPTLoad1.Visible = false;
            // 
            // checkBoxNomImpAlarm1
            // 
            this.checkBoxNomImpAlarm1.AutoSize = true;
            this.checkBoxNomImpAlarm1.Location = new System.Drawing.Point(190, 270);
            this.checkBoxNomImpAlarm1.Name = "checkBoxNomImpAlarm1";
            this.checkBoxNomImpAlarm1.Size = new System.Drawing.Size(92, 19);
            this.checkBoxNomImpAlarm1.TabIndex = 0;
            this.checkBoxNomImpAlarm1.Tag = "nomImpAlarmActive1";
            this.checkBoxNomImpAlarm1.Text = "alarm active";
            this.checkBoxNomImpAlarm1.UseVisualStyleBackColor = true;
            // 
            // labelNomImpAlarm1
            // 
            this.labelNomImpAlarm1.BackColor = System.Drawing.Color.Green;
            this.labelNomImpAlarm1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNomImpAlarm1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelNomImpAlarm1.Location = new System.Drawing.Point(9, 266);
            this.labelNomImpAlarm1.Name = "labelNomImpAlarm1";
            this.labelNomImpAlarm1.Size = new System.Drawing.Size(176, 26);
            this.labelNomImpAlarm1.TabIndex = 0;
            this.labelNomImpAlarm1.Text = "Nominal Impedance Alarm";
            this.labelNomImpAlarm1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelNomImp1
            // 
            this.panelNomImp1.Controls.Add(this.labelNomImpHighThreshold1);
            this.panelNomImp1.Controls.Add(this.labelNomImpLowThreshold1);
            this.panelNomImp1.Controls.Add(this.labelNomImpUnitHighThreshold1);
            this.panelNomImp1.Controls.Add(this.labelNomImpUnitLowThreshold1);
            this.panelNomImp1.Controls.Add(this.labelNomImpDetctedAmplitude1);
            this.panelNomImp1.Controls.Add(this.labelNomImpDetectedValue1);
            this.panelNomImp1.Controls.Add(this.labelNomImpUnitDetectedValue1);
            this.panelNomImp1.Controls.Add(this.upDownNomImpHighThreshold1);
            this.panelNomImp1.Controls.Add(this.upDownNomImpLowThreshold1);
            this.panelNomImp1.Location = new System.Drawing.Point(20, 293);
            this.panelNomImp1.Name = "panelNomImp1";
            this.panelNomImp1.Size = new System.Drawing.Size(474, 64);
            this.panelNomImp1.TabIndex = 0;
            // 
            // labelNomImpHighThreshold1
            // 
            this.labelNomImpHighThreshold1.Location = new System.Drawing.Point(261, 9);
            this.labelNomImpHighThreshold1.Name = "labelNomImpHighThreshold1";
            this.labelNomImpHighThreshold1.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpHighThreshold1.TabIndex = 0;
            this.labelNomImpHighThreshold1.Text = "High Threshold";
            // 
            // labelNomImpLowThreshold1
            // 
            this.labelNomImpLowThreshold1.Location = new System.Drawing.Point(261, 39);
            this.labelNomImpLowThreshold1.Name = "labelNomImpLowThreshold1";
            this.labelNomImpLowThreshold1.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpLowThreshold1.TabIndex = 0;
            this.labelNomImpLowThreshold1.Text = "Low Threshold";
            // 
            // labelNomImpUnitHighThreshold1
            // 
            this.labelNomImpUnitHighThreshold1.DetectedValue = "Offline";
            this.labelNomImpUnitHighThreshold1.IsDetectedValue = false;
            this.labelNomImpUnitHighThreshold1.IsPtVoltage = false;
            this.labelNomImpUnitHighThreshold1.Location = new System.Drawing.Point(441, 11);
            this.labelNomImpUnitHighThreshold1.Name = "labelNomImpUnitHighThreshold1";
            this.labelNomImpUnitHighThreshold1.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitHighThreshold1.TabIndex = 0;
            this.labelNomImpUnitHighThreshold1.Text = "Offline";
            // 
            // labelNomImpUnitLowThreshold1
            // 
            this.labelNomImpUnitLowThreshold1.DetectedValue = "Offline";
            this.labelNomImpUnitLowThreshold1.IsDetectedValue = false;
            this.labelNomImpUnitLowThreshold1.IsPtVoltage = false;
            this.labelNomImpUnitLowThreshold1.Location = new System.Drawing.Point(441, 39);
            this.labelNomImpUnitLowThreshold1.Name = "labelNomImpUnitLowThreshold1";
            this.labelNomImpUnitLowThreshold1.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitLowThreshold1.TabIndex = 0;
            this.labelNomImpUnitLowThreshold1.Text = "Offline";
            // 
            // labelNomImpDetctedAmplitude1
            // 
            this.labelNomImpDetctedAmplitude1.Location = new System.Drawing.Point(10, 39);
            this.labelNomImpDetctedAmplitude1.Name = "labelNomImpDetctedAmplitude1";
            this.labelNomImpDetctedAmplitude1.Size = new System.Drawing.Size(129, 23);
            this.labelNomImpDetctedAmplitude1.TabIndex = 0;
            this.labelNomImpDetctedAmplitude1.Text = "Detected Impedance";
            // 
            // labelNomImpDetectedValue1
            // 
            this.labelNomImpDetectedValue1.DetectedValue = "Offline";
            this.labelNomImpDetectedValue1.IsDetectedValue = true;
            this.labelNomImpDetectedValue1.IsPtVoltage = false;
            this.labelNomImpDetectedValue1.Location = new System.Drawing.Point(141, 39);
            this.labelNomImpDetectedValue1.Name = "labelNomImpDetectedValue1";
            this.labelNomImpDetectedValue1.Size = new System.Drawing.Size(80, 20);
            this.labelNomImpDetectedValue1.TabIndex = 0;
            this.labelNomImpDetectedValue1.Tag = "nomImpDetectedValue1";
            this.labelNomImpDetectedValue1.Text = "Offline";
            this.labelNomImpDetectedValue1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNomImpUnitDetectedValue1
            // 
            this.labelNomImpUnitDetectedValue1.DetectedValue = "Offline";
            this.labelNomImpUnitDetectedValue1.IsDetectedValue = false;
            this.labelNomImpUnitDetectedValue1.IsPtVoltage = false;
            this.labelNomImpUnitDetectedValue1.Location = new System.Drawing.Point(220, 38);
            this.labelNomImpUnitDetectedValue1.Name = "labelNomImpUnitDetectedValue1";
            this.labelNomImpUnitDetectedValue1.Size = new System.Drawing.Size(27, 23);
            this.labelNomImpUnitDetectedValue1.TabIndex = 4;
            this.labelNomImpUnitDetectedValue1.Text = "Offline";
            // 
            // upDownNomImpHighThreshold1
            // 
            this.upDownNomImpHighThreshold1.DecimalPlaces = 1;
            this.upDownNomImpHighThreshold1.Location = new System.Drawing.Point(362, 7);
            this.upDownNomImpHighThreshold1.Name = "upDownNomImpHighThreshold1";
            this.upDownNomImpHighThreshold1.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpHighThreshold1.TabIndex = 8;
            this.upDownNomImpHighThreshold1.Tag = "nomImpHighThreshold1";
            // 
            // upDownNomImpLowThreshold1
            // 
            this.upDownNomImpLowThreshold1.DecimalPlaces = 1;
            this.upDownNomImpLowThreshold1.Location = new System.Drawing.Point(362, 37);
            this.upDownNomImpLowThreshold1.Name = "upDownNomImpLowThreshold1";
            this.upDownNomImpLowThreshold1.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpLowThreshold1.TabIndex = 9;
            this.upDownNomImpLowThreshold1.Tag = "nomImpLowThreshold1";
            // 
            // buttonExpandNomImp1
            // 
            this.buttonExpandNomImp1.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandNomImp1.Location = new System.Drawing.Point(3, 293);
            this.buttonExpandNomImp1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandNomImp1.Name = "buttonExpandNomImp1";
            this.buttonExpandNomImp1.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandNomImp1.TabIndex = 0;
            this.buttonExpandNomImp1.Text = "-";
            this.buttonExpandNomImp1.Tag = "isExpandNomImp1";
            this.buttonExpandNomImp1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandNomImp1.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandNomImp1
            // 
            this.labelLineExpandNomImp1.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandNomImp1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandNomImp1.Location = new System.Drawing.Point(18, 299);
            this.labelLineExpandNomImp1.Name = "labelLineExpandNomImp1";
            this.labelLineExpandNomImp1.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandNomImp1.TabIndex = 0;
            this.labelLineExpandNomImp1.Visible = false;
            // 
            // outputTab2
            // 
            this.outputTab2.Controls.Add(this.checkBoxSettingsCopy2);
            this.outputTab2.Controls.Add(this.groupBoxAdvancedAlarms2);
            this.outputTab2.Controls.Add(this.groupBoxPilotTone2);
            this.outputTab2.Location = new System.Drawing.Point(4, 34);
            this.outputTab2.Name = "outputTab2";
            this.outputTab2.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab2.Size = new System.Drawing.Size(557, 492);
            this.outputTab2.TabIndex = 2;
            this.outputTab2.Text = "Channel 2";
            this.outputTab2.UseVisualStyleBackColor = true;
            // 
            // checkBoxSettingsCopy2
            // 
            this.checkBoxSettingsCopy2.AutoSize = true;
            this.checkBoxSettingsCopy2.Location = new System.Drawing.Point(429, 89);
            this.checkBoxSettingsCopy2.Name = "checkBoxSettingsCopy2";
            this.checkBoxSettingsCopy2.Size = new System.Drawing.Size(110, 19);
            this.checkBoxSettingsCopy2.TabIndex = 0;
            this.checkBoxSettingsCopy2.Tag = "settingsCopy2";
            this.checkBoxSettingsCopy2.Text = "Use settings from CH1";
            this.checkBoxSettingsCopy2.UseVisualStyleBackColor = true;
            // 
            // groupBoxAdvancedAlarms2
            // 
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelShortCircuitText2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelShortCircuit2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelPTVolAlarm2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.checkBoxPTVolAlarm2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.panelPTVol2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.buttonExpandPTVol2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.checkBoxPTLoadAlarm2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelPTLoadAlarm2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.panelPTLoad2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.buttonExpandPTLoad2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.checkBoxNomImpAlarm2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelNomImpAlarm2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.panelNomImp2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.buttonExpandNomImp2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelLineExpandPTVol2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelLineExpandPTLoad2);
            this.groupBoxAdvancedAlarms2.Controls.Add(this.labelLineExpandNomImp2);
            this.groupBoxAdvancedAlarms2.Location = new System.Drawing.Point(21, 110);
            this.groupBoxAdvancedAlarms2.Name = "groupBoxAdvancedAlarms2";
            this.groupBoxAdvancedAlarms2.Size = new System.Drawing.Size(510, 362);
            this.groupBoxAdvancedAlarms2.TabIndex = 0;
            this.groupBoxAdvancedAlarms2.TabStop = false;
            this.groupBoxAdvancedAlarms2.Text = "Alarms";
            // 
            // labelShortCircuitText2
            // 
            this.labelShortCircuitText2.Location = new System.Drawing.Point(190, 24);
            this.labelShortCircuitText2.Name = "labelShortCircuitText2";
            this.labelShortCircuitText2.Size = new System.Drawing.Size(159, 19);
            this.labelShortCircuitText2.TabIndex = 0;
            this.labelShortCircuitText2.Text = "Alarm is always enabled";
            // 
            // labelShortCircuit2
            // 
            this.labelShortCircuit2.BackColor = System.Drawing.Color.Green;
            this.labelShortCircuit2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelShortCircuit2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelShortCircuit2.Location = new System.Drawing.Point(9, 20);
            this.labelShortCircuit2.Name = "labelShortCircuit2";
            this.labelShortCircuit2.Size = new System.Drawing.Size(176, 26);
            this.labelShortCircuit2.TabIndex = 0;
            this.labelShortCircuit2.Text = "Short Circuit";
            this.labelShortCircuit2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPTVolAlarm2
            // 
            this.labelPTVolAlarm2.BackColor = System.Drawing.Color.Green;
            this.labelPTVolAlarm2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTVolAlarm2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTVolAlarm2.Location = new System.Drawing.Point(9, 66);
            this.labelPTVolAlarm2.Name = "labelPTVolAlarm2";
            this.labelPTVolAlarm2.Size = new System.Drawing.Size(176, 26);
            this.labelPTVolAlarm2.TabIndex = 0;
            this.labelPTVolAlarm2.Text = "Pilot Tone Voltage Alarm";
            this.labelPTVolAlarm2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxPTVolAlarm2
            // 
            this.checkBoxPTVolAlarm2.AutoSize = true;
            this.checkBoxPTVolAlarm2.Location = new System.Drawing.Point(190, 70);
            this.checkBoxPTVolAlarm2.Name = "checkBoxPTVolAlarm2";
            this.checkBoxPTVolAlarm2.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTVolAlarm2.TabIndex = 0;
            this.checkBoxPTVolAlarm2.Tag = "ptVolAlarmActive2";
            this.checkBoxPTVolAlarm2.Text = "alarm active";
            this.checkBoxPTVolAlarm2.UseVisualStyleBackColor = true;
            // 
            // panelPTVol2
            // 
            this.panelPTVol2.Controls.Add(this.labelPTVolFrequency2);
            this.panelPTVol2.Controls.Add(this.labelPTVolHighThreshold2);
            this.panelPTVol2.Controls.Add(this.labelPTVolLowThreshold2);
            this.panelPTVol2.Controls.Add(this.labelPTVolUnitFrequency2);
            this.panelPTVol2.Controls.Add(this.labelPTVolUnitHighThreshold2);
            this.panelPTVol2.Controls.Add(this.labelPTVolUnitLowThreshold2);
            this.panelPTVol2.Controls.Add(this.labelPTVolDetctedAmplitude2);
            this.panelPTVol2.Controls.Add(this.labelPTVolDetectedValue2);
            this.panelPTVol2.Controls.Add(this.labelPTVolUnitDetectedValue2);
            this.panelPTVol2.Controls.Add(this.upDownPTVolFrequency2);
            this.panelPTVol2.Controls.Add(this.upDownPTVolHighThreshold2);
            this.panelPTVol2.Controls.Add(this.upDownPTVolLowThreshold2);
            this.panelPTVol2.Location = new System.Drawing.Point(20, 93);
            this.panelPTVol2.Name = "panelPTVol2";
            this.panelPTVol2.Size = new System.Drawing.Size(481, 64);
            this.panelPTVol2.TabIndex = 0;
            // 
            // labelPTVolFrequency2
            // 
            this.labelPTVolFrequency2.Location = new System.Drawing.Point(10, 9);
            this.labelPTVolFrequency2.Name = "labelPTVolFrequency2";
            this.labelPTVolFrequency2.Size = new System.Drawing.Size(120, 23);
            this.labelPTVolFrequency2.TabIndex = 0;
            this.labelPTVolFrequency2.Text = "Listening Frequency";
            // 
            // labelPTVolHighThreshold2
            // 
            this.labelPTVolHighThreshold2.Location = new System.Drawing.Point(261, 9);
            this.labelPTVolHighThreshold2.Name = "labelPTVolHighThreshold2";
            this.labelPTVolHighThreshold2.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolHighThreshold2.TabIndex = 1;
            this.labelPTVolHighThreshold2.Text = "High Threshold";
            // 
            // labelPTVolLowThreshold2
            // 
            this.labelPTVolLowThreshold2.Location = new System.Drawing.Point(261, 39);
            this.labelPTVolLowThreshold2.Name = "labelPTVolLowThreshold2";
            this.labelPTVolLowThreshold2.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolLowThreshold2.TabIndex = 2;
            this.labelPTVolLowThreshold2.Text = "Low Threshold";
            // 
            // labelPTVolUnitFrequency2
            // 
            this.labelPTVolUnitFrequency2.Location = new System.Drawing.Point(219, 11);
            this.labelPTVolUnitFrequency2.Name = "labelPTVolUnitFrequency2";
            this.labelPTVolUnitFrequency2.Size = new System.Drawing.Size(46, 23);
            this.labelPTVolUnitFrequency2.TabIndex = 0;
            this.labelPTVolUnitFrequency2.Text = "Hz";
            // 
            // labelPTVolUnitHighThreshold2
            // 
            this.labelPTVolUnitHighThreshold2.DetectedValue = "Offline";
            this.labelPTVolUnitHighThreshold2.IsDetectedValue = false;
            this.labelPTVolUnitHighThreshold2.IsPtVoltage = true;
            this.labelPTVolUnitHighThreshold2.Location = new System.Drawing.Point(441, 11);
            this.labelPTVolUnitHighThreshold2.Name = "labelPTVolUnitHighThreshold2";
            this.labelPTVolUnitHighThreshold2.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitHighThreshold2.TabIndex = 0;
            this.labelPTVolUnitHighThreshold2.Text = "Offline";
            // 
            // labelPTVolUnitLowThreshold2
            // 
            this.labelPTVolUnitLowThreshold2.DetectedValue = "Offline";
            this.labelPTVolUnitLowThreshold2.IsDetectedValue = false;
            this.labelPTVolUnitLowThreshold2.IsPtVoltage = true;
            this.labelPTVolUnitLowThreshold2.Location = new System.Drawing.Point(441, 39);
            this.labelPTVolUnitLowThreshold2.Name = "labelPTVolUnitLowThreshold2";
            this.labelPTVolUnitLowThreshold2.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitLowThreshold2.TabIndex = 0;
            this.labelPTVolUnitLowThreshold2.Text = "Offline";
            // 
            // labelPTVolDetctedAmplitude2
            // 
            this.labelPTVolDetctedAmplitude2.Location = new System.Drawing.Point(10, 39);
            this.labelPTVolDetctedAmplitude2.Name = "labelPTVolDetctedAmplitude2";
            this.labelPTVolDetctedAmplitude2.Size = new System.Drawing.Size(129, 23);
            this.labelPTVolDetctedAmplitude2.TabIndex = 3;
            this.labelPTVolDetctedAmplitude2.Text = "Detected Amplitude";
            // 
            // labelPTVolDetectedValue2
            // 
            this.labelPTVolDetectedValue2.DetectedValue = "Offline";
            this.labelPTVolDetectedValue2.IsDetectedValue = true;
            this.labelPTVolDetectedValue2.IsPtVoltage = true;
            this.labelPTVolDetectedValue2.Location = new System.Drawing.Point(141, 39);
            this.labelPTVolDetectedValue2.Name = "labelPTVolDetectedValue2";
            this.labelPTVolDetectedValue2.Size = new System.Drawing.Size(80, 20);
            this.labelPTVolDetectedValue2.TabIndex = 0;
            this.labelPTVolDetectedValue2.Tag = "ptVolDetectedValue2";
            this.labelPTVolDetectedValue2.Text = "Offline";
            this.labelPTVolDetectedValue2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTVolUnitDetectedValue2
            // 
            this.labelPTVolUnitDetectedValue2.DetectedValue = "Offline";
            this.labelPTVolUnitDetectedValue2.IsDetectedValue = false;
            this.labelPTVolUnitDetectedValue2.IsPtVoltage = true;
            this.labelPTVolUnitDetectedValue2.Location = new System.Drawing.Point(220, 38);
            this.labelPTVolUnitDetectedValue2.Name = "labelPTVolUnitDetectedValue2";
            this.labelPTVolUnitDetectedValue2.Size = new System.Drawing.Size(39, 23);
            this.labelPTVolUnitDetectedValue2.TabIndex = 0;
            this.labelPTVolUnitDetectedValue2.Text = "Offline";
            // 
            // upDownPTVolFrequency2
            // 
            this.upDownPTVolFrequency2.Location = new System.Drawing.Point(141, 7);
            this.upDownPTVolFrequency2.Name = "upDownPTVolFrequency2";
            this.upDownPTVolFrequency2.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolFrequency2.TabIndex = 7;
            this.upDownPTVolFrequency2.Tag = "ptVolListeningFrequency2";
            // 
            // upDownPTVolHighThreshold2
            // 
            this.upDownPTVolHighThreshold2.DecimalPlaces = 1;
            this.upDownPTVolHighThreshold2.Location = new System.Drawing.Point(362, 7);
            this.upDownPTVolHighThreshold2.Name = "upDownPTVolHighThreshold2";
            this.upDownPTVolHighThreshold2.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolHighThreshold2.TabIndex = 8;
            this.upDownPTVolHighThreshold2.Tag = "ptVolHighThreshold2";
            // 
            // upDownPTVolLowThreshold2
            // 
            this.upDownPTVolLowThreshold2.DecimalPlaces = 1;
            this.upDownPTVolLowThreshold2.Location = new System.Drawing.Point(362, 37);
            this.upDownPTVolLowThreshold2.Name = "upDownPTVolLowThreshold2";
            this.upDownPTVolLowThreshold2.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolLowThreshold2.TabIndex = 9;
            this.upDownPTVolLowThreshold2.Tag = "ptVolLowThreshold2";
            // 
            // checkBoxPTLoadAlarm2
            // 
            this.checkBoxPTLoadAlarm2.AutoSize = true;
            this.checkBoxPTLoadAlarm2.Location = new System.Drawing.Point(190, 170);
            this.checkBoxPTLoadAlarm2.Name = "checkBoxPTLoadAlarm2";
            this.checkBoxPTLoadAlarm2.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTLoadAlarm2.TabIndex = 0;
            this.checkBoxPTLoadAlarm2.Tag = "ptLoadAlarmActive2";
            this.checkBoxPTLoadAlarm2.Text = "alarm active";
            this.checkBoxPTLoadAlarm2.UseVisualStyleBackColor = true;
            // 
            // labelPTLoadAlarm2
            // 
            this.labelPTLoadAlarm2.BackColor = System.Drawing.Color.Green;
            this.labelPTLoadAlarm2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTLoadAlarm2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTLoadAlarm2.Location = new System.Drawing.Point(9, 166);
            this.labelPTLoadAlarm2.Name = "labelPTLoadAlarm2";
            this.labelPTLoadAlarm2.Size = new System.Drawing.Size(176, 26);
            this.labelPTLoadAlarm2.TabIndex = 0;
            this.labelPTLoadAlarm2.Text = "Pilot Tone Load Alarm";
            this.labelPTLoadAlarm2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPTLoad2
            // 
            this.panelPTLoad2.Controls.Add(this.labelPTLoadFrequency2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadHighThreshold2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadLowThreshold2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadUnitFrequency2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadUnitHighThreshold2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadUnitLowThreshold2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadDetctedAmplitude2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadDetectedValue2);
            this.panelPTLoad2.Controls.Add(this.labelPTLoadUnitDetectedValue2);
            this.panelPTLoad2.Controls.Add(this.upDownPTLoadFrequency2);
            this.panelPTLoad2.Controls.Add(this.upDownPTLoadHighThreshold2);
            this.panelPTLoad2.Controls.Add(this.upDownPTLoadLowThreshold2);
            this.panelPTLoad2.Location = new System.Drawing.Point(20, 193);
            this.panelPTLoad2.Name = "panelPTLoad2";
            this.panelPTLoad2.Size = new System.Drawing.Size(474, 64);
            this.panelPTLoad2.TabIndex = 0;
            // 
            // labelPTLoadFrequency2
            // 
            this.labelPTLoadFrequency2.Location = new System.Drawing.Point(10, 9);
            this.labelPTLoadFrequency2.Name = "labelPTLoadFrequency2";
            this.labelPTLoadFrequency2.Size = new System.Drawing.Size(131, 23);
            this.labelPTLoadFrequency2.TabIndex = 0;
            this.labelPTLoadFrequency2.Text = "Listening Frequency";
            // 
            // labelPTLoadHighThreshold2
            // 
            this.labelPTLoadHighThreshold2.Location = new System.Drawing.Point(261, 9);
            this.labelPTLoadHighThreshold2.Name = "labelPTLoadHighThreshold2";
            this.labelPTLoadHighThreshold2.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadHighThreshold2.TabIndex = 1;
            this.labelPTLoadHighThreshold2.Text = "High Threshold";
            // 
            // labelPTLoadLowThreshold2
            // 
            this.labelPTLoadLowThreshold2.Location = new System.Drawing.Point(261, 39);
            this.labelPTLoadLowThreshold2.Name = "labelPTLoadLowThreshold2";
            this.labelPTLoadLowThreshold2.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadLowThreshold2.TabIndex = 2;
            this.labelPTLoadLowThreshold2.Text = "Low Threshold";
            // 
            // labelPTLoadUnitFrequency2
            // 
            this.labelPTLoadUnitFrequency2.Location = new System.Drawing.Point(219, 11);
            this.labelPTLoadUnitFrequency2.Name = "labelPTLoadUnitFrequency2";
            this.labelPTLoadUnitFrequency2.Size = new System.Drawing.Size(35, 23);
            this.labelPTLoadUnitFrequency2.TabIndex = 3;
            this.labelPTLoadUnitFrequency2.Text = "Hz";
            // 
            // labelPTLoadUnitHighThreshold2
            // 
            this.labelPTLoadUnitHighThreshold2.DetectedValue = "Offline";
            this.labelPTLoadUnitHighThreshold2.IsDetectedValue = false;
            this.labelPTLoadUnitHighThreshold2.IsPtVoltage = false;
            this.labelPTLoadUnitHighThreshold2.Location = new System.Drawing.Point(441, 11);
            this.labelPTLoadUnitHighThreshold2.Name = "labelPTLoadUnitHighThreshold2";
            this.labelPTLoadUnitHighThreshold2.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitHighThreshold2.TabIndex = 0;
            this.labelPTLoadUnitHighThreshold2.Text = "Offline";
            // 
            // labelPTLoadUnitLowThreshold2
            // 
            this.labelPTLoadUnitLowThreshold2.DetectedValue = "Offline";
            this.labelPTLoadUnitLowThreshold2.IsDetectedValue = false;
            this.labelPTLoadUnitLowThreshold2.IsPtVoltage = false;
            this.labelPTLoadUnitLowThreshold2.Location = new System.Drawing.Point(441, 39);
            this.labelPTLoadUnitLowThreshold2.Name = "labelPTLoadUnitLowThreshold2";
            this.labelPTLoadUnitLowThreshold2.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitLowThreshold2.TabIndex = 0;
            this.labelPTLoadUnitLowThreshold2.Text = "Offline";
            // 
            // labelPTLoadDetctedAmplitude2
            // 
            this.labelPTLoadDetctedAmplitude2.Location = new System.Drawing.Point(10, 39);
            this.labelPTLoadDetctedAmplitude2.Name = "labelPTLoadDetctedAmplitude2";
            this.labelPTLoadDetctedAmplitude2.Size = new System.Drawing.Size(129, 23);
            this.labelPTLoadDetctedAmplitude2.TabIndex = 3;
            this.labelPTLoadDetctedAmplitude2.Text = "Detected Impedance";
            // 
            // labelPTLoadDetectedValue2
            // 
            this.labelPTLoadDetectedValue2.DetectedValue = "Offline";
            this.labelPTLoadDetectedValue2.IsDetectedValue = true;
            this.labelPTLoadDetectedValue2.IsPtVoltage = false;
            this.labelPTLoadDetectedValue2.Location = new System.Drawing.Point(141, 39);
            this.labelPTLoadDetectedValue2.Name = "labelPTLoadDetectedValue2";
            this.labelPTLoadDetectedValue2.Size = new System.Drawing.Size(80, 20);
            this.labelPTLoadDetectedValue2.TabIndex = 0;
            this.labelPTLoadDetectedValue2.Tag = "ptLoadDetectedValue2";
            this.labelPTLoadDetectedValue2.Text = "Offline";
            this.labelPTLoadDetectedValue2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTLoadUnitDetectedValue2
            // 
            this.labelPTLoadUnitDetectedValue2.DetectedValue = "Offline";
            this.labelPTLoadUnitDetectedValue2.IsDetectedValue = false;
            this.labelPTLoadUnitDetectedValue2.IsPtVoltage = false;
            this.labelPTLoadUnitDetectedValue2.Location = new System.Drawing.Point(220, 38);
            this.labelPTLoadUnitDetectedValue2.Name = "labelPTLoadUnitDetectedValue2";
            this.labelPTLoadUnitDetectedValue2.Size = new System.Drawing.Size(27, 23);
            this.labelPTLoadUnitDetectedValue2.TabIndex = 4;
            this.labelPTLoadUnitDetectedValue2.Text = "Offline";
            // 
            // upDownPTLoadFrequency2
            // 
            this.upDownPTLoadFrequency2.Location = new System.Drawing.Point(141, 7);
            this.upDownPTLoadFrequency2.Name = "upDownPTLoadFrequency2";
            this.upDownPTLoadFrequency2.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadFrequency2.TabIndex = 7;
            this.upDownPTLoadFrequency2.Tag = "ptLoadListeningFrequency2";
            // 
            // upDownPTLoadHighThreshold2
            // 
            this.upDownPTLoadHighThreshold2.DecimalPlaces = 1;
            this.upDownPTLoadHighThreshold2.Location = new System.Drawing.Point(362, 7);
            this.upDownPTLoadHighThreshold2.Name = "upDownPTLoadHighThreshold2";
            this.upDownPTLoadHighThreshold2.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadHighThreshold2.TabIndex = 8;
            this.upDownPTLoadHighThreshold2.Tag = "ptLoadHighThreshold2";
            // 
            // upDownPTLoadLowThreshold2
            // 
            this.upDownPTLoadLowThreshold2.DecimalPlaces = 1;
            this.upDownPTLoadLowThreshold2.Location = new System.Drawing.Point(362, 37);
            this.upDownPTLoadLowThreshold2.Name = "upDownPTLoadLowThreshold2";
            this.upDownPTLoadLowThreshold2.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadLowThreshold2.TabIndex = 9;
            this.upDownPTLoadLowThreshold2.Tag = "ptLoadLowThreshold2";
            // 
            // checkBoxNomImpAlarm2
            // 
            this.checkBoxNomImpAlarm2.AutoSize = true;
            this.checkBoxNomImpAlarm2.Location = new System.Drawing.Point(190, 270);
            this.checkBoxNomImpAlarm2.Name = "checkBoxNomImpAlarm2";
            this.checkBoxNomImpAlarm2.Size = new System.Drawing.Size(92, 19);
            this.checkBoxNomImpAlarm2.TabIndex = 0;
            this.checkBoxNomImpAlarm2.Tag = "nomImpAlarmActive2";
            this.checkBoxNomImpAlarm2.Text = "alarm active";
            this.checkBoxNomImpAlarm2.UseVisualStyleBackColor = true;
            // 
            // labelNomImpAlarm2
            // 
            this.labelNomImpAlarm2.BackColor = System.Drawing.Color.Green;
            this.labelNomImpAlarm2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNomImpAlarm2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelNomImpAlarm2.Location = new System.Drawing.Point(9, 266);
            this.labelNomImpAlarm2.Name = "labelNomImpAlarm2";
            this.labelNomImpAlarm2.Size = new System.Drawing.Size(176, 26);
            this.labelNomImpAlarm2.TabIndex = 0;
            this.labelNomImpAlarm2.Text = "Nominal Impedance Alarm";
            this.labelNomImpAlarm2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelNomImp2
            // 
            this.panelNomImp2.Controls.Add(this.labelNomImpHighThreshold2);
            this.panelNomImp2.Controls.Add(this.labelNomImpLowThreshold2);
            this.panelNomImp2.Controls.Add(this.labelNomImpUnitHighThreshold2);
            this.panelNomImp2.Controls.Add(this.labelNomImpUnitLowThreshold2);
            this.panelNomImp2.Controls.Add(this.labelNomImpDetctedAmplitude2);
            this.panelNomImp2.Controls.Add(this.labelNomImpDetectedValue2);
            this.panelNomImp2.Controls.Add(this.labelNomImpUnitDetectedValue2);
            this.panelNomImp2.Controls.Add(this.upDownNomImpHighThreshold2);
            this.panelNomImp2.Controls.Add(this.upDownNomImpLowThreshold2);
            this.panelNomImp2.Location = new System.Drawing.Point(20, 293);
            this.panelNomImp2.Name = "panelNomImp2";
            this.panelNomImp2.Size = new System.Drawing.Size(474, 64);
            this.panelNomImp2.TabIndex = 0;
            // 
            // labelNomImpHighThreshold2
            // 
            this.labelNomImpHighThreshold2.Location = new System.Drawing.Point(261, 9);
            this.labelNomImpHighThreshold2.Name = "labelNomImpHighThreshold2";
            this.labelNomImpHighThreshold2.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpHighThreshold2.TabIndex = 0;
            this.labelNomImpHighThreshold2.Text = "High Threshold";
            // 
            // labelNomImpLowThreshold2
            // 
            this.labelNomImpLowThreshold2.Location = new System.Drawing.Point(261, 39);
            this.labelNomImpLowThreshold2.Name = "labelNomImpLowThreshold2";
            this.labelNomImpLowThreshold2.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpLowThreshold2.TabIndex = 0;
            this.labelNomImpLowThreshold2.Text = "Low Threshold";
            // 
            // labelNomImpUnitHighThreshold2
            // 
            this.labelNomImpUnitHighThreshold2.DetectedValue = "Offline";
            this.labelNomImpUnitHighThreshold2.IsDetectedValue = false;
            this.labelNomImpUnitHighThreshold2.IsPtVoltage = false;
            this.labelNomImpUnitHighThreshold2.Location = new System.Drawing.Point(441, 11);
            this.labelNomImpUnitHighThreshold2.Name = "labelNomImpUnitHighThreshold2";
            this.labelNomImpUnitHighThreshold2.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitHighThreshold2.TabIndex = 0;
            this.labelNomImpUnitHighThreshold2.Text = "Offline";
            // 
            // labelNomImpUnitLowThreshold2
            // 
            this.labelNomImpUnitLowThreshold2.DetectedValue = "Offline";
            this.labelNomImpUnitLowThreshold2.IsDetectedValue = false;
            this.labelNomImpUnitLowThreshold2.IsPtVoltage = false;
            this.labelNomImpUnitLowThreshold2.Location = new System.Drawing.Point(441, 39);
            this.labelNomImpUnitLowThreshold2.Name = "labelNomImpUnitLowThreshold2";
            this.labelNomImpUnitLowThreshold2.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitLowThreshold2.TabIndex = 0;
            this.labelNomImpUnitLowThreshold2.Text = "Offline";
            // 
            // labelNomImpDetctedAmplitude2
            // 
            this.labelNomImpDetctedAmplitude2.Location = new System.Drawing.Point(10, 39);
            this.labelNomImpDetctedAmplitude2.Name = "labelNomImpDetctedAmplitude2";
            this.labelNomImpDetctedAmplitude2.Size = new System.Drawing.Size(129, 23);
            this.labelNomImpDetctedAmplitude2.TabIndex = 0;
            this.labelNomImpDetctedAmplitude2.Text = "Detected Impedance";
            // 
            // labelNomImpDetectedValue2
            // 
            this.labelNomImpDetectedValue2.DetectedValue = "Offline";
            this.labelNomImpDetectedValue2.IsDetectedValue = true;
            this.labelNomImpDetectedValue2.IsPtVoltage = false;
            this.labelNomImpDetectedValue2.Location = new System.Drawing.Point(141, 39);
            this.labelNomImpDetectedValue2.Name = "labelNomImpDetectedValue2";
            this.labelNomImpDetectedValue2.Size = new System.Drawing.Size(80, 20);
            this.labelNomImpDetectedValue2.TabIndex = 0;
            this.labelNomImpDetectedValue2.Tag = "nomImpDetectedValue2";
            this.labelNomImpDetectedValue2.Text = "Offline";
            this.labelNomImpDetectedValue2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNomImpUnitDetectedValue2
            // 
            this.labelNomImpUnitDetectedValue2.DetectedValue = "Offline";
            this.labelNomImpUnitDetectedValue2.IsDetectedValue = false;
            this.labelNomImpUnitDetectedValue2.IsPtVoltage = false;
            this.labelNomImpUnitDetectedValue2.Location = new System.Drawing.Point(220, 38);
            this.labelNomImpUnitDetectedValue2.Name = "labelNomImpUnitDetectedValue2";
            this.labelNomImpUnitDetectedValue2.Size = new System.Drawing.Size(27, 23);
            this.labelNomImpUnitDetectedValue2.TabIndex = 4;
            this.labelNomImpUnitDetectedValue2.Text = "Offline";
            // 
            // upDownNomImpHighThreshold2
            // 
            this.upDownNomImpHighThreshold2.DecimalPlaces = 1;
            this.upDownNomImpHighThreshold2.Location = new System.Drawing.Point(362, 7);
            this.upDownNomImpHighThreshold2.Name = "upDownNomImpHighThreshold2";
            this.upDownNomImpHighThreshold2.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpHighThreshold2.TabIndex = 8;
            this.upDownNomImpHighThreshold2.Tag = "nomImpHighThreshold2";
            // 
            // upDownNomImpLowThreshold2
            // 
            this.upDownNomImpLowThreshold2.DecimalPlaces = 1;
            this.upDownNomImpLowThreshold2.Location = new System.Drawing.Point(362, 37);
            this.upDownNomImpLowThreshold2.Name = "upDownNomImpLowThreshold2";
            this.upDownNomImpLowThreshold2.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpLowThreshold2.TabIndex = 9;
            this.upDownNomImpLowThreshold2.Tag = "nomImpLowThreshold2";
            // 
            // buttonExpandNomImp2
            // 
            this.buttonExpandNomImp2.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandNomImp2.Location = new System.Drawing.Point(3, 293);
            this.buttonExpandNomImp2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandNomImp2.Name = "buttonExpandNomImp2";
            this.buttonExpandNomImp2.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandNomImp2.TabIndex = 0;
            this.buttonExpandNomImp2.Text = "-";
            this.buttonExpandNomImp2.Tag = "isExpandNomImp2";
            this.buttonExpandNomImp2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandNomImp2.UseVisualStyleBackColor = true;
            // 
            // buttonExpandPTLoad2
            // 
            this.buttonExpandPTLoad2.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTLoad2.Location = new System.Drawing.Point(3, 192);
            this.buttonExpandPTLoad2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTLoad2.Name = "buttonExpandPTLoad2";
            this.buttonExpandPTLoad2.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTLoad2.TabIndex = 0;
            this.buttonExpandPTLoad2.Text = "-";
            this.buttonExpandPTLoad2.Tag = "isExpandPTLoad2";
            this.buttonExpandPTLoad2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTLoad2.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTLoad2
            // 
            this.labelLineExpandPTLoad2.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTLoad2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTLoad2.Location = new System.Drawing.Point(18, 198);
            this.labelLineExpandPTLoad2.Name = "labelLineExpandPTLoad2";
            this.labelLineExpandPTLoad2.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTLoad2.TabIndex = 0;
            this.labelLineExpandPTLoad2.Visible = false;
            // 
            // buttonExpandPTVol2
            // 
            this.buttonExpandPTVol2.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTVol2.Location = new System.Drawing.Point(3, 93);
            this.buttonExpandPTVol2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTVol2.Name = "buttonExpandPTVol2";
            this.buttonExpandPTVol2.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTVol2.TabIndex = 0;
            this.buttonExpandPTVol2.Text = "-";
            this.buttonExpandPTVol2.Tag = "isExpandPTVol2";
            this.buttonExpandPTVol2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTVol2.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTVol2
            // 
            this.labelLineExpandPTVol2.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTVol2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTVol2.Location = new System.Drawing.Point(18, 99);
            this.labelLineExpandPTVol2.Name = "labelLineExpandPTVol2";
            this.labelLineExpandPTVol2.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTVol2.TabIndex = 0;
            this.labelLineExpandPTVol2.Visible = false;
            // 
            // labelLineExpandNomImp2
            // 
            this.labelLineExpandNomImp2.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandNomImp2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandNomImp2.Location = new System.Drawing.Point(18, 299);
            this.labelLineExpandNomImp2.Name = "labelLineExpandNomImp2";
            this.labelLineExpandNomImp2.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandNomImp2.TabIndex = 0;
            this.labelLineExpandNomImp2.Visible = false;
            // 
            // groupBoxPilotTone2
            // 
            this.groupBoxPilotTone2.Controls.Add(this.labelPilotToneFrequency2);
            this.groupBoxPilotTone2.Controls.Add(this.labelPilotToneOutputAmplitude2);
            this.groupBoxPilotTone2.Controls.Add(this.labelPilotToneFrequencyUnit2);
            this.groupBoxPilotTone2.Controls.Add(this.labelPilotToneOutputAmplitudeUnit2);
            this.groupBoxPilotTone2.Controls.Add(this.upDownPilotToneFrequency2);
            this.groupBoxPilotTone2.Controls.Add(this.upDownPilotToneOutputAmplitude2);
            this.groupBoxPilotTone2.Controls.Add(this.buttonPilotToneEnableGenerator2);
            this.groupBoxPilotTone2.Location = new System.Drawing.Point(21, 14);
            this.groupBoxPilotTone2.Name = "groupBoxPilotTone2";
            this.groupBoxPilotTone2.Size = new System.Drawing.Size(398, 94);
            this.groupBoxPilotTone2.TabIndex = 0;
            this.groupBoxPilotTone2.TabStop = false;
            this.groupBoxPilotTone2.Text = "Pilot Tone Generator";
            // 
            // labelPilotToneFrequency2
            // 
            this.labelPilotToneFrequency2.AutoSize = true;
            this.labelPilotToneFrequency2.Location = new System.Drawing.Point(31, 26);
            this.labelPilotToneFrequency2.Name = "labelPilotToneFrequency2";
            this.labelPilotToneFrequency2.Size = new System.Drawing.Size(64, 15);
            this.labelPilotToneFrequency2.TabIndex = 0;
            this.labelPilotToneFrequency2.Text = "Frequency";
            // 
            // labelPilotToneOutputAmplitude2
            // 
            this.labelPilotToneOutputAmplitude2.AutoSize = true;
            this.labelPilotToneOutputAmplitude2.Location = new System.Drawing.Point(31, 58);
            this.labelPilotToneOutputAmplitude2.Name = "labelPilotToneOutputAmplitude2";
            this.labelPilotToneOutputAmplitude2.Size = new System.Drawing.Size(100, 15);
            this.labelPilotToneOutputAmplitude2.TabIndex = 0;
            this.labelPilotToneOutputAmplitude2.Text = "Output Amplitude";
            // 
            // labelPilotToneFrequencyUnit2
            // 
            this.labelPilotToneFrequencyUnit2.AutoSize = true;
            this.labelPilotToneFrequencyUnit2.Location = new System.Drawing.Point(240, 32);
            this.labelPilotToneFrequencyUnit2.Name = "labelPilotToneFrequencyUnit2";
            this.labelPilotToneFrequencyUnit2.Size = new System.Drawing.Size(21, 15);
            this.labelPilotToneFrequencyUnit2.TabIndex = 0;
            this.labelPilotToneFrequencyUnit2.Text = "Hz";
            // 
            // labelPilotToneOutputAmplitudeUnit2
            // 
            this.labelPilotToneOutputAmplitudeUnit2.DetectedValue = "Offline";
            this.labelPilotToneOutputAmplitudeUnit2.IsDetectedValue = false;
            this.labelPilotToneOutputAmplitudeUnit2.IsPtVoltage = true;
            this.labelPilotToneOutputAmplitudeUnit2.Location = new System.Drawing.Point(240, 62);
            this.labelPilotToneOutputAmplitudeUnit2.Name = "labelPilotToneOutputAmplitudeUnit2";
            this.labelPilotToneOutputAmplitudeUnit2.Size = new System.Drawing.Size(29, 23);
            this.labelPilotToneOutputAmplitudeUnit2.TabIndex = 0;
            this.labelPilotToneOutputAmplitudeUnit2.Text = "Offline";
            // 
            // upDownPilotToneFrequency2
            // 
            this.upDownPilotToneFrequency2.Location = new System.Drawing.Point(162, 26);
            this.upDownPilotToneFrequency2.Name = "upDownPilotToneFrequency2";
            this.upDownPilotToneFrequency2.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneFrequency2.TabIndex = 2;
            this.upDownPilotToneFrequency2.Tag = "pilotToneFrequency2";
            // 
            // upDownPilotToneOutputAmplitude2
            // 
            this.upDownPilotToneOutputAmplitude2.DecimalPlaces = 1;
            this.upDownPilotToneOutputAmplitude2.Location = new System.Drawing.Point(162, 58);
            this.upDownPilotToneOutputAmplitude2.Name = "upDownPilotToneOutputAmplitude2";
            this.upDownPilotToneOutputAmplitude2.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneOutputAmplitude2.TabIndex = 3;
            this.upDownPilotToneOutputAmplitude2.Tag = "pilotToneOutputAmplitude2";
            // 
            // buttonPilotToneEnableGenerator2
            // 
            this.buttonPilotToneEnableGenerator2.BackColor = System.Drawing.Color.Red;
            this.buttonPilotToneEnableGenerator2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonPilotToneEnableGenerator2.ImageIndex = 0;
            this.buttonPilotToneEnableGenerator2.Location = new System.Drawing.Point(286, 56);
            this.buttonPilotToneEnableGenerator2.Name = "buttonPilotToneEnableGenerator2";
            this.buttonPilotToneEnableGenerator2.Size = new System.Drawing.Size(80, 25);
            this.buttonPilotToneEnableGenerator2.TabIndex = 4;
            this.buttonPilotToneEnableGenerator2.Tag = "pilotToneEnableGenerator2";
            this.buttonPilotToneEnableGenerator2.Text = "Off";
            this.buttonPilotToneEnableGenerator2.UseVisualStyleBackColor = false;
            // 
            // outputTab3
            // 
            this.outputTab3.Controls.Add(this.checkBoxSettingsCopy3);
            this.outputTab3.Controls.Add(this.groupBoxAdvancedAlarms3);
            this.outputTab3.Controls.Add(this.groupBoxPilotTone3);
            this.outputTab3.Location = new System.Drawing.Point(4, 34);
            this.outputTab3.Name = "outputTab3";
            this.outputTab3.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab3.Size = new System.Drawing.Size(557, 492);
            this.outputTab3.TabIndex = 0;
            this.outputTab3.Text = "Channel 3";
            this.outputTab3.UseVisualStyleBackColor = true;
            // 
            // checkBoxSettingsCopy3
            // 
            this.checkBoxSettingsCopy3.AutoSize = true;
            this.checkBoxSettingsCopy3.Location = new System.Drawing.Point(429, 89);
            this.checkBoxSettingsCopy3.Name = "checkBoxSettingsCopy3";
            this.checkBoxSettingsCopy3.Size = new System.Drawing.Size(110, 19);
            this.checkBoxSettingsCopy3.TabIndex = 0;
            this.checkBoxSettingsCopy3.Tag = "settingsCopy3";
            this.checkBoxSettingsCopy3.Text = "Use settings from CH1";
            this.checkBoxSettingsCopy3.UseVisualStyleBackColor = true;
            // 
            // groupBoxAdvancedAlarms3
            // 
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelShortCircuitText3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelShortCircuit3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelPTVolAlarm3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.checkBoxPTVolAlarm3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.panelPTVol3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.buttonExpandPTVol3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.checkBoxPTLoadAlarm3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelPTLoadAlarm3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.panelPTLoad3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.buttonExpandPTLoad3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.checkBoxNomImpAlarm3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelNomImpAlarm3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.panelNomImp3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.buttonExpandNomImp3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelLineExpandPTVol3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelLineExpandPTLoad3);
            this.groupBoxAdvancedAlarms3.Controls.Add(this.labelLineExpandNomImp3);
            this.groupBoxAdvancedAlarms3.Location = new System.Drawing.Point(21, 110);
            this.groupBoxAdvancedAlarms3.Name = "groupBoxAdvancedAlarms3";
            this.groupBoxAdvancedAlarms3.Size = new System.Drawing.Size(510, 362);
            this.groupBoxAdvancedAlarms3.TabIndex = 0;
            this.groupBoxAdvancedAlarms3.TabStop = false;
            this.groupBoxAdvancedAlarms3.Text = "Alarms";
            // 
            // labelShortCircuitText3
            // 
            this.labelShortCircuitText3.Location = new System.Drawing.Point(190, 24);
            this.labelShortCircuitText3.Name = "labelShortCircuitText3";
            this.labelShortCircuitText3.Size = new System.Drawing.Size(159, 19);
            this.labelShortCircuitText3.TabIndex = 0;
            this.labelShortCircuitText3.Text = "Alarm is always enabled";
            // 
            // labelShortCircuit3
            // 
            this.labelShortCircuit3.BackColor = System.Drawing.Color.Green;
            this.labelShortCircuit3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelShortCircuit3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelShortCircuit3.Location = new System.Drawing.Point(9, 20);
            this.labelShortCircuit3.Name = "labelShortCircuit3";
            this.labelShortCircuit3.Size = new System.Drawing.Size(176, 26);
            this.labelShortCircuit3.TabIndex = 0;
            this.labelShortCircuit3.Text = "Short Circuit";
            this.labelShortCircuit3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPTVolAlarm3
            // 
            this.labelPTVolAlarm3.BackColor = System.Drawing.Color.Green;
            this.labelPTVolAlarm3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTVolAlarm3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTVolAlarm3.Location = new System.Drawing.Point(9, 66);
            this.labelPTVolAlarm3.Name = "labelPTVolAlarm3";
            this.labelPTVolAlarm3.Size = new System.Drawing.Size(176, 26);
            this.labelPTVolAlarm3.TabIndex = 0;
            this.labelPTVolAlarm3.Text = "Pilot Tone Voltage Alarm";
            this.labelPTVolAlarm3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxPTVolAlarm3
            // 
            this.checkBoxPTVolAlarm3.AutoSize = true;
            this.checkBoxPTVolAlarm3.Location = new System.Drawing.Point(190, 70);
            this.checkBoxPTVolAlarm3.Name = "checkBoxPTVolAlarm3";
            this.checkBoxPTVolAlarm3.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTVolAlarm3.TabIndex = 0;
            this.checkBoxPTVolAlarm3.Tag = "ptVolAlarmActive3";
            this.checkBoxPTVolAlarm3.Text = "alarm active";
            this.checkBoxPTVolAlarm3.UseVisualStyleBackColor = true;
            // 
            // panelPTVol3
            // 
            this.panelPTVol3.Controls.Add(this.labelPTVolFrequency3);
            this.panelPTVol3.Controls.Add(this.labelPTVolHighThreshold3);
            this.panelPTVol3.Controls.Add(this.labelPTVolLowThreshold3);
            this.panelPTVol3.Controls.Add(this.labelPTVolUnitFrequency3);
            this.panelPTVol3.Controls.Add(this.labelPTVolUnitHighThreshold3);
            this.panelPTVol3.Controls.Add(this.labelPTVolUnitLowThreshold3);
            this.panelPTVol3.Controls.Add(this.labelPTVolDetctedAmplitude3);
            this.panelPTVol3.Controls.Add(this.labelPTVolDetectedValue3);
            this.panelPTVol3.Controls.Add(this.labelPTVolUnitDetectedValue3);
            this.panelPTVol3.Controls.Add(this.upDownPTVolFrequency3);
            this.panelPTVol3.Controls.Add(this.upDownPTVolHighThreshold3);
            this.panelPTVol3.Controls.Add(this.upDownPTVolLowThreshold3);
            this.panelPTVol3.Location = new System.Drawing.Point(20, 93);
            this.panelPTVol3.Name = "panelPTVol3";
            this.panelPTVol3.Size = new System.Drawing.Size(481, 64);
            this.panelPTVol3.TabIndex = 0;
            // 
            // labelPTVolFrequency3
            // 
            this.labelPTVolFrequency3.Location = new System.Drawing.Point(10, 9);
            this.labelPTVolFrequency3.Name = "labelPTVolFrequency3";
            this.labelPTVolFrequency3.Size = new System.Drawing.Size(120, 23);
            this.labelPTVolFrequency3.TabIndex = 0;
            this.labelPTVolFrequency3.Text = "Listening Frequency";
            // 
            // labelPTVolHighThreshold3
            // 
            this.labelPTVolHighThreshold3.Location = new System.Drawing.Point(261, 9);
            this.labelPTVolHighThreshold3.Name = "labelPTVolHighThreshold3";
            this.labelPTVolHighThreshold3.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolHighThreshold3.TabIndex = 1;
            this.labelPTVolHighThreshold3.Text = "High Threshold";
            // 
            // labelPTVolLowThreshold3
            // 
            this.labelPTVolLowThreshold3.Location = new System.Drawing.Point(261, 39);
            this.labelPTVolLowThreshold3.Name = "labelPTVolLowThreshold3";
            this.labelPTVolLowThreshold3.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolLowThreshold3.TabIndex = 2;
            this.labelPTVolLowThreshold3.Text = "Low Threshold";
            // 
            // labelPTVolUnitFrequency3
            // 
            this.labelPTVolUnitFrequency3.Location = new System.Drawing.Point(219, 11);
            this.labelPTVolUnitFrequency3.Name = "labelPTVolUnitFrequency3";
            this.labelPTVolUnitFrequency3.Size = new System.Drawing.Size(46, 23);
            this.labelPTVolUnitFrequency3.TabIndex = 0;
            this.labelPTVolUnitFrequency3.Text = "Hz";
            // 
            // labelPTVolUnitHighThreshold3
            // 
            this.labelPTVolUnitHighThreshold3.DetectedValue = "Offline";
            this.labelPTVolUnitHighThreshold3.IsDetectedValue = false;
            this.labelPTVolUnitHighThreshold3.IsPtVoltage = true;
            this.labelPTVolUnitHighThreshold3.Location = new System.Drawing.Point(441, 11);
            this.labelPTVolUnitHighThreshold3.Name = "labelPTVolUnitHighThreshold3";
            this.labelPTVolUnitHighThreshold3.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitHighThreshold3.TabIndex = 0;
            this.labelPTVolUnitHighThreshold3.Text = "Offline";
            // 
            // labelPTVolUnitLowThreshold3
            // 
            this.labelPTVolUnitLowThreshold3.DetectedValue = "Offline";
            this.labelPTVolUnitLowThreshold3.IsDetectedValue = false;
            this.labelPTVolUnitLowThreshold3.IsPtVoltage = true;
            this.labelPTVolUnitLowThreshold3.Location = new System.Drawing.Point(441, 39);
            this.labelPTVolUnitLowThreshold3.Name = "labelPTVolUnitLowThreshold3";
            this.labelPTVolUnitLowThreshold3.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitLowThreshold3.TabIndex = 0;
            this.labelPTVolUnitLowThreshold3.Text = "Offline";
            // 
            // labelPTVolDetctedAmplitude3
            // 
            this.labelPTVolDetctedAmplitude3.Location = new System.Drawing.Point(10, 39);
            this.labelPTVolDetctedAmplitude3.Name = "labelPTVolDetctedAmplitude3";
            this.labelPTVolDetctedAmplitude3.Size = new System.Drawing.Size(129, 23);
            this.labelPTVolDetctedAmplitude3.TabIndex = 3;
            this.labelPTVolDetctedAmplitude3.Text = "Detected Amplitude";
            // 
            // labelPTVolDetectedValue3
            // 
            this.labelPTVolDetectedValue3.DetectedValue = "Offline";
            this.labelPTVolDetectedValue3.IsDetectedValue = true;
            this.labelPTVolDetectedValue3.IsPtVoltage = true;
            this.labelPTVolDetectedValue3.Location = new System.Drawing.Point(141, 39);
            this.labelPTVolDetectedValue3.Name = "labelPTVolDetectedValue3";
            this.labelPTVolDetectedValue3.Size = new System.Drawing.Size(80, 20);
            this.labelPTVolDetectedValue3.TabIndex = 0;
            this.labelPTVolDetectedValue3.Tag = "ptVolDetectedValue3";
            this.labelPTVolDetectedValue3.Text = "Offline";
            this.labelPTVolDetectedValue3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTVolUnitDetectedValue3
            // 
            this.labelPTVolUnitDetectedValue3.DetectedValue = "Offline";
            this.labelPTVolUnitDetectedValue3.IsDetectedValue = false;
            this.labelPTVolUnitDetectedValue3.IsPtVoltage = true;
            this.labelPTVolUnitDetectedValue3.Location = new System.Drawing.Point(220, 38);
            this.labelPTVolUnitDetectedValue3.Name = "labelPTVolUnitDetectedValue3";
            this.labelPTVolUnitDetectedValue3.Size = new System.Drawing.Size(39, 23);
            this.labelPTVolUnitDetectedValue3.TabIndex = 0;
            this.labelPTVolUnitDetectedValue3.Text = "Offline";
            // 
            // upDownPTVolFrequency3
            // 
            this.upDownPTVolFrequency3.Location = new System.Drawing.Point(141, 7);
            this.upDownPTVolFrequency3.Name = "upDownPTVolFrequency3";
            this.upDownPTVolFrequency3.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolFrequency3.TabIndex = 7;
            this.upDownPTVolFrequency3.Tag = "ptVolListeningFrequency3";
            // 
            // upDownPTVolHighThreshold3
            // 
            this.upDownPTVolHighThreshold3.DecimalPlaces = 1;
            this.upDownPTVolHighThreshold3.Location = new System.Drawing.Point(362, 7);
            this.upDownPTVolHighThreshold3.Name = "upDownPTVolHighThreshold3";
            this.upDownPTVolHighThreshold3.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolHighThreshold3.TabIndex = 8;
            this.upDownPTVolHighThreshold3.Tag = "ptVolHighThreshold3";
            // 
            // upDownPTVolLowThreshold3
            // 
            this.upDownPTVolLowThreshold3.DecimalPlaces = 1;
            this.upDownPTVolLowThreshold3.Location = new System.Drawing.Point(362, 37);
            this.upDownPTVolLowThreshold3.Name = "upDownPTVolLowThreshold3";
            this.upDownPTVolLowThreshold3.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolLowThreshold3.TabIndex = 9;
            this.upDownPTVolLowThreshold3.Tag = "ptVolLowThreshold3";
            // 
            // checkBoxPTLoadAlarm3
            // 
            this.checkBoxPTLoadAlarm3.AutoSize = true;
            this.checkBoxPTLoadAlarm3.Location = new System.Drawing.Point(190, 170);
            this.checkBoxPTLoadAlarm3.Name = "checkBoxPTLoadAlarm3";
            this.checkBoxPTLoadAlarm3.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTLoadAlarm3.TabIndex = 0;
            this.checkBoxPTLoadAlarm3.Tag = "ptLoadAlarmActive3";
            this.checkBoxPTLoadAlarm3.Text = "alarm active";
            this.checkBoxPTLoadAlarm3.UseVisualStyleBackColor = true;
            // 
            // labelPTLoadAlarm3
            // 
            this.labelPTLoadAlarm3.BackColor = System.Drawing.Color.Green;
            this.labelPTLoadAlarm3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTLoadAlarm3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTLoadAlarm3.Location = new System.Drawing.Point(9, 166);
            this.labelPTLoadAlarm3.Name = "labelPTLoadAlarm3";
            this.labelPTLoadAlarm3.Size = new System.Drawing.Size(176, 26);
            this.labelPTLoadAlarm3.TabIndex = 0;
            this.labelPTLoadAlarm3.Text = "Pilot Tone Load Alarm";
            this.labelPTLoadAlarm3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPTLoad3
            // 
            this.panelPTLoad3.Controls.Add(this.labelPTLoadFrequency3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadHighThreshold3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadLowThreshold3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadUnitFrequency3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadUnitHighThreshold3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadUnitLowThreshold3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadDetctedAmplitude3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadDetectedValue3);
            this.panelPTLoad3.Controls.Add(this.labelPTLoadUnitDetectedValue3);
            this.panelPTLoad3.Controls.Add(this.upDownPTLoadFrequency3);
            this.panelPTLoad3.Controls.Add(this.upDownPTLoadHighThreshold3);
            this.panelPTLoad3.Controls.Add(this.upDownPTLoadLowThreshold3);
            this.panelPTLoad3.Location = new System.Drawing.Point(20, 193);
            this.panelPTLoad3.Name = "panelPTLoad3";
            this.panelPTLoad3.Size = new System.Drawing.Size(474, 64);
            this.panelPTLoad3.TabIndex = 0;
            // 
            // labelPTLoadFrequency3
            // 
            this.labelPTLoadFrequency3.Location = new System.Drawing.Point(10, 9);
            this.labelPTLoadFrequency3.Name = "labelPTLoadFrequency3";
            this.labelPTLoadFrequency3.Size = new System.Drawing.Size(131, 23);
            this.labelPTLoadFrequency3.TabIndex = 0;
            this.labelPTLoadFrequency3.Text = "Listening Frequency";
            // 
            // labelPTLoadHighThreshold3
            // 
            this.labelPTLoadHighThreshold3.Location = new System.Drawing.Point(261, 9);
            this.labelPTLoadHighThreshold3.Name = "labelPTLoadHighThreshold3";
            this.labelPTLoadHighThreshold3.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadHighThreshold3.TabIndex = 1;
            this.labelPTLoadHighThreshold3.Text = "High Threshold";
            // 
            // labelPTLoadLowThreshold3
            // 
            this.labelPTLoadLowThreshold3.Location = new System.Drawing.Point(261, 39);
            this.labelPTLoadLowThreshold3.Name = "labelPTLoadLowThreshold3";
            this.labelPTLoadLowThreshold3.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadLowThreshold3.TabIndex = 2;
            this.labelPTLoadLowThreshold3.Text = "Low Threshold";
            // 
            // labelPTLoadUnitFrequency3
            // 
            this.labelPTLoadUnitFrequency3.Location = new System.Drawing.Point(219, 11);
            this.labelPTLoadUnitFrequency3.Name = "labelPTLoadUnitFrequency3";
            this.labelPTLoadUnitFrequency3.Size = new System.Drawing.Size(35, 23);
            this.labelPTLoadUnitFrequency3.TabIndex = 3;
            this.labelPTLoadUnitFrequency3.Text = "Hz";
            // 
            // labelPTLoadUnitHighThreshold3
            // 
            this.labelPTLoadUnitHighThreshold3.DetectedValue = "Offline";
            this.labelPTLoadUnitHighThreshold3.IsDetectedValue = false;
            this.labelPTLoadUnitHighThreshold3.IsPtVoltage = false;
            this.labelPTLoadUnitHighThreshold3.Location = new System.Drawing.Point(441, 11);
            this.labelPTLoadUnitHighThreshold3.Name = "labelPTLoadUnitHighThreshold3";
            this.labelPTLoadUnitHighThreshold3.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitHighThreshold3.TabIndex = 0;
            this.labelPTLoadUnitHighThreshold3.Text = "Offline";
            // 
            // labelPTLoadUnitLowThreshold3
            // 
            this.labelPTLoadUnitLowThreshold3.DetectedValue = "Offline";
            this.labelPTLoadUnitLowThreshold3.IsDetectedValue = false;
            this.labelPTLoadUnitLowThreshold3.IsPtVoltage = false;
            this.labelPTLoadUnitLowThreshold3.Location = new System.Drawing.Point(441, 39);
            this.labelPTLoadUnitLowThreshold3.Name = "labelPTLoadUnitLowThreshold3";
            this.labelPTLoadUnitLowThreshold3.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitLowThreshold3.TabIndex = 0;
            this.labelPTLoadUnitLowThreshold3.Text = "Offline";
            // 
            // labelPTLoadDetctedAmplitude3
            // 
            this.labelPTLoadDetctedAmplitude3.Location = new System.Drawing.Point(10, 39);
            this.labelPTLoadDetctedAmplitude3.Name = "labelPTLoadDetctedAmplitude3";
            this.labelPTLoadDetctedAmplitude3.Size = new System.Drawing.Size(129, 23);
            this.labelPTLoadDetctedAmplitude3.TabIndex = 3;
            this.labelPTLoadDetctedAmplitude3.Text = "Detected Impedance";
            // 
            // labelPTLoadDetectedValue3
            // 
            this.labelPTLoadDetectedValue3.DetectedValue = "Offline";
            this.labelPTLoadDetectedValue3.IsDetectedValue = true;
            this.labelPTLoadDetectedValue3.IsPtVoltage = false;
            this.labelPTLoadDetectedValue3.Location = new System.Drawing.Point(141, 39);
            this.labelPTLoadDetectedValue3.Name = "labelPTLoadDetectedValue3";
            this.labelPTLoadDetectedValue3.Size = new System.Drawing.Size(80, 20);
            this.labelPTLoadDetectedValue3.TabIndex = 0;
            this.labelPTLoadDetectedValue3.Tag = "ptLoadDetectedValue3";
            this.labelPTLoadDetectedValue3.Text = "Offline";
            this.labelPTLoadDetectedValue3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTLoadUnitDetectedValue3
            // 
            this.labelPTLoadUnitDetectedValue3.DetectedValue = "Offline";
            this.labelPTLoadUnitDetectedValue3.IsDetectedValue = false;
            this.labelPTLoadUnitDetectedValue3.IsPtVoltage = false;
            this.labelPTLoadUnitDetectedValue3.Location = new System.Drawing.Point(220, 38);
            this.labelPTLoadUnitDetectedValue3.Name = "labelPTLoadUnitDetectedValue3";
            this.labelPTLoadUnitDetectedValue3.Size = new System.Drawing.Size(27, 23);
            this.labelPTLoadUnitDetectedValue3.TabIndex = 4;
            this.labelPTLoadUnitDetectedValue3.Text = "Offline";
            // 
            // upDownPTLoadFrequency3
            // 
            this.upDownPTLoadFrequency3.Location = new System.Drawing.Point(141, 7);
            this.upDownPTLoadFrequency3.Name = "upDownPTLoadFrequency3";
            this.upDownPTLoadFrequency3.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadFrequency3.TabIndex = 7;
            this.upDownPTLoadFrequency3.Tag = "ptLoadListeningFrequency3";
            // 
            // upDownPTLoadHighThreshold3
            // 
            this.upDownPTLoadHighThreshold3.DecimalPlaces = 1;
            this.upDownPTLoadHighThreshold3.Location = new System.Drawing.Point(362, 7);
            this.upDownPTLoadHighThreshold3.Name = "upDownPTLoadHighThreshold3";
            this.upDownPTLoadHighThreshold3.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadHighThreshold3.TabIndex = 8;
            this.upDownPTLoadHighThreshold3.Tag = "ptLoadHighThreshold3";
            // 
            // upDownPTLoadLowThreshold3
            // 
            this.upDownPTLoadLowThreshold3.DecimalPlaces = 1;
            this.upDownPTLoadLowThreshold3.Location = new System.Drawing.Point(362, 37);
            this.upDownPTLoadLowThreshold3.Name = "upDownPTLoadLowThreshold3";
            this.upDownPTLoadLowThreshold3.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadLowThreshold3.TabIndex = 9;
            this.upDownPTLoadLowThreshold3.Tag = "ptLoadLowThreshold3";
            // 
            // buttonExpandPTLoad3
            // 
            this.buttonExpandPTLoad3.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTLoad3.Location = new System.Drawing.Point(3, 192);
            this.buttonExpandPTLoad3.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTLoad3.Name = "buttonExpandPTLoad3";
            this.buttonExpandPTLoad3.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTLoad3.TabIndex = 0;
            this.buttonExpandPTLoad3.Text = "-";
            this.buttonExpandPTLoad3.Tag = "isExpandPTLoad3";
            this.buttonExpandPTLoad3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTLoad3.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTLoad3
            // 
            this.labelLineExpandPTLoad3.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTLoad3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTLoad3.Location = new System.Drawing.Point(18, 198);
            this.labelLineExpandPTLoad3.Name = "labelLineExpandPTLoad3";
            this.labelLineExpandPTLoad3.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTLoad3.TabIndex = 0;
            this.labelLineExpandPTLoad3.Visible = false;
            // 
            // checkBoxNomImpAlarm3
            // 
            this.checkBoxNomImpAlarm3.AutoSize = true;
            this.checkBoxNomImpAlarm3.Location = new System.Drawing.Point(190, 270);
            this.checkBoxNomImpAlarm3.Name = "checkBoxNomImpAlarm3";
            this.checkBoxNomImpAlarm3.Size = new System.Drawing.Size(92, 19);
            this.checkBoxNomImpAlarm3.TabIndex = 0;
            this.checkBoxNomImpAlarm3.Tag = "nomImpAlarmActive3";
            this.checkBoxNomImpAlarm3.Text = "alarm active";
            this.checkBoxNomImpAlarm3.UseVisualStyleBackColor = true;
            // 
            // labelNomImpAlarm3
            // 
            this.labelNomImpAlarm3.BackColor = System.Drawing.Color.Green;
            this.labelNomImpAlarm3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNomImpAlarm3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelNomImpAlarm3.Location = new System.Drawing.Point(9, 266);
            this.labelNomImpAlarm3.Name = "labelNomImpAlarm3";
            this.labelNomImpAlarm3.Size = new System.Drawing.Size(176, 26);
            this.labelNomImpAlarm3.TabIndex = 0;
            this.labelNomImpAlarm3.Text = "Nominal Impedance Alarm";
            this.labelNomImpAlarm3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelNomImp3
            // 
            this.panelNomImp3.Controls.Add(this.labelNomImpHighThreshold3);
            this.panelNomImp3.Controls.Add(this.labelNomImpLowThreshold3);
            this.panelNomImp3.Controls.Add(this.labelNomImpUnitHighThreshold3);
            this.panelNomImp3.Controls.Add(this.labelNomImpUnitLowThreshold3);
            this.panelNomImp3.Controls.Add(this.labelNomImpDetctedAmplitude3);
            this.panelNomImp3.Controls.Add(this.labelNomImpDetectedValue3);
            this.panelNomImp3.Controls.Add(this.labelNomImpUnitDetectedValue3);
            this.panelNomImp3.Controls.Add(this.upDownNomImpHighThreshold3);
            this.panelNomImp3.Controls.Add(this.upDownNomImpLowThreshold3);
            this.panelNomImp3.Location = new System.Drawing.Point(20, 293);
            this.panelNomImp3.Name = "panelNomImp3";
            this.panelNomImp3.Size = new System.Drawing.Size(474, 64);
            this.panelNomImp3.TabIndex = 0;
            // 
            // labelNomImpHighThreshold3
            // 
            this.labelNomImpHighThreshold3.Location = new System.Drawing.Point(261, 9);
            this.labelNomImpHighThreshold3.Name = "labelNomImpHighThreshold3";
            this.labelNomImpHighThreshold3.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpHighThreshold3.TabIndex = 0;
            this.labelNomImpHighThreshold3.Text = "High Threshold";
            // 
            // labelNomImpLowThreshold3
            // 
            this.labelNomImpLowThreshold3.Location = new System.Drawing.Point(261, 39);
            this.labelNomImpLowThreshold3.Name = "labelNomImpLowThreshold3";
            this.labelNomImpLowThreshold3.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpLowThreshold3.TabIndex = 0;
            this.labelNomImpLowThreshold3.Text = "Low Threshold";
            // 
            // labelNomImpUnitHighThreshold3
            // 
            this.labelNomImpUnitHighThreshold3.DetectedValue = "Offline";
            this.labelNomImpUnitHighThreshold3.IsDetectedValue = false;
            this.labelNomImpUnitHighThreshold3.IsPtVoltage = false;
            this.labelNomImpUnitHighThreshold3.Location = new System.Drawing.Point(441, 11);
            this.labelNomImpUnitHighThreshold3.Name = "labelNomImpUnitHighThreshold3";
            this.labelNomImpUnitHighThreshold3.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitHighThreshold3.TabIndex = 0;
            this.labelNomImpUnitHighThreshold3.Text = "Offline";
            // 
            // labelNomImpUnitLowThreshold3
            // 
            this.labelNomImpUnitLowThreshold3.DetectedValue = "Offline";
            this.labelNomImpUnitLowThreshold3.IsDetectedValue = false;
            this.labelNomImpUnitLowThreshold3.IsPtVoltage = false;
            this.labelNomImpUnitLowThreshold3.Location = new System.Drawing.Point(441, 39);
            this.labelNomImpUnitLowThreshold3.Name = "labelNomImpUnitLowThreshold3";
            this.labelNomImpUnitLowThreshold3.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitLowThreshold3.TabIndex = 0;
            this.labelNomImpUnitLowThreshold3.Text = "Offline";
            // 
            // labelNomImpDetctedAmplitude3
            // 
            this.labelNomImpDetctedAmplitude3.Location = new System.Drawing.Point(10, 39);
            this.labelNomImpDetctedAmplitude3.Name = "labelNomImpDetctedAmplitude3";
            this.labelNomImpDetctedAmplitude3.Size = new System.Drawing.Size(129, 23);
            this.labelNomImpDetctedAmplitude3.TabIndex = 0;
            this.labelNomImpDetctedAmplitude3.Text = "Detected Impedance";
            // 
            // labelNomImpDetectedValue3
            // 
            this.labelNomImpDetectedValue3.DetectedValue = "Offline";
            this.labelNomImpDetectedValue3.IsDetectedValue = true;
            this.labelNomImpDetectedValue3.IsPtVoltage = false;
            this.labelNomImpDetectedValue3.Location = new System.Drawing.Point(141, 39);
            this.labelNomImpDetectedValue3.Name = "labelNomImpDetectedValue3";
            this.labelNomImpDetectedValue3.Size = new System.Drawing.Size(80, 20);
            this.labelNomImpDetectedValue3.TabIndex = 0;
            this.labelNomImpDetectedValue3.Tag = "nomImpDetectedValue3";
            this.labelNomImpDetectedValue3.Text = "Offline";
            this.labelNomImpDetectedValue3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNomImpUnitDetectedValue3
            // 
            this.labelNomImpUnitDetectedValue3.DetectedValue = "Offline";
            this.labelNomImpUnitDetectedValue3.IsDetectedValue = false;
            this.labelNomImpUnitDetectedValue3.IsPtVoltage = false;
            this.labelNomImpUnitDetectedValue3.Location = new System.Drawing.Point(220, 38);
            this.labelNomImpUnitDetectedValue3.Name = "labelNomImpUnitDetectedValue3";
            this.labelNomImpUnitDetectedValue3.Size = new System.Drawing.Size(27, 23);
            this.labelNomImpUnitDetectedValue3.TabIndex = 4;
            this.labelNomImpUnitDetectedValue3.Text = "Offline";
            // 
            // upDownNomImpHighThreshold3
            // 
            this.upDownNomImpHighThreshold3.DecimalPlaces = 1;
            this.upDownNomImpHighThreshold3.Location = new System.Drawing.Point(362, 7);
            this.upDownNomImpHighThreshold3.Name = "upDownNomImpHighThreshold3";
            this.upDownNomImpHighThreshold3.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpHighThreshold3.TabIndex = 8;
            this.upDownNomImpHighThreshold3.Tag = "nomImpHighThreshold3";
            // 
            // upDownNomImpLowThreshold3
            // 
            this.upDownNomImpLowThreshold3.DecimalPlaces = 1;
            this.upDownNomImpLowThreshold3.Location = new System.Drawing.Point(362, 37);
            this.upDownNomImpLowThreshold3.Name = "upDownNomImpLowThreshold3";
            this.upDownNomImpLowThreshold3.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpLowThreshold3.TabIndex = 9;
            this.upDownNomImpLowThreshold3.Tag = "nomImpLowThreshold3";
            // 
            // buttonExpandNomImp3
            // 
            this.buttonExpandNomImp3.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandNomImp3.Location = new System.Drawing.Point(3, 293);
            this.buttonExpandNomImp3.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandNomImp3.Name = "buttonExpandNomImp3";
            this.buttonExpandNomImp3.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandNomImp3.TabIndex = 0;
            this.buttonExpandNomImp3.Text = "-";
            this.buttonExpandNomImp3.Tag = "isExpandNomImp3";
            this.buttonExpandNomImp3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandNomImp3.UseVisualStyleBackColor = true;
            // 
            // buttonExpandPTVol3
            // 
            this.buttonExpandPTVol3.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTVol3.Location = new System.Drawing.Point(3, 93);
            this.buttonExpandPTVol3.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTVol3.Name = "buttonExpandPTVol3";
            this.buttonExpandPTVol3.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTVol3.TabIndex = 0;
            this.buttonExpandPTVol3.Text = "-";
            this.buttonExpandPTVol3.Tag = "isExpandPTVol3";
            this.buttonExpandPTVol3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTVol3.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTVol3
            // 
            this.labelLineExpandPTVol3.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTVol3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTVol3.Location = new System.Drawing.Point(18, 99);
            this.labelLineExpandPTVol3.Name = "labelLineExpandPTVol3";
            this.labelLineExpandPTVol3.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTVol3.TabIndex = 0;
            this.labelLineExpandPTVol3.Visible = false;
            // 
            // labelLineExpandNomImp3
            // 
            this.labelLineExpandNomImp3.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandNomImp3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandNomImp3.Location = new System.Drawing.Point(18, 299);
            this.labelLineExpandNomImp3.Name = "labelLineExpandNomImp3";
            this.labelLineExpandNomImp3.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandNomImp3.TabIndex = 0;
            this.labelLineExpandNomImp3.Visible = false;
            // 
            // groupBoxPilotTone3
            // 
            this.groupBoxPilotTone3.Controls.Add(this.labelPilotToneFrequency3);
            this.groupBoxPilotTone3.Controls.Add(this.labelPilotToneOutputAmplitude3);
            this.groupBoxPilotTone3.Controls.Add(this.labelPilotToneFrequencyUnit3);
            this.groupBoxPilotTone3.Controls.Add(this.labelPilotToneOutputAmplitudeUnit3);
            this.groupBoxPilotTone3.Controls.Add(this.upDownPilotToneFrequency3);
            this.groupBoxPilotTone3.Controls.Add(this.upDownPilotToneOutputAmplitude3);
            this.groupBoxPilotTone3.Controls.Add(this.buttonPilotToneEnableGenerator3);
            this.groupBoxPilotTone3.Location = new System.Drawing.Point(21, 14);
            this.groupBoxPilotTone3.Name = "groupBoxPilotTone3";
            this.groupBoxPilotTone3.Size = new System.Drawing.Size(398, 94);
            this.groupBoxPilotTone3.TabIndex = 0;
            this.groupBoxPilotTone3.TabStop = false;
            this.groupBoxPilotTone3.Text = "Pilot Tone Generator";
            // 
            // labelPilotToneFrequency3
            // 
            this.labelPilotToneFrequency3.AutoSize = true;
            this.labelPilotToneFrequency3.Location = new System.Drawing.Point(31, 26);
            this.labelPilotToneFrequency3.Name = "labelPilotToneFrequency3";
            this.labelPilotToneFrequency3.Size = new System.Drawing.Size(64, 15);
            this.labelPilotToneFrequency3.TabIndex = 0;
            this.labelPilotToneFrequency3.Text = "Frequency";
            // 
            // labelPilotToneOutputAmplitude3
            // 
            this.labelPilotToneOutputAmplitude3.AutoSize = true;
            this.labelPilotToneOutputAmplitude3.Location = new System.Drawing.Point(31, 58);
            this.labelPilotToneOutputAmplitude3.Name = "labelPilotToneOutputAmplitude3";
            this.labelPilotToneOutputAmplitude3.Size = new System.Drawing.Size(100, 15);
            this.labelPilotToneOutputAmplitude3.TabIndex = 0;
            this.labelPilotToneOutputAmplitude3.Text = "Output Amplitude";
            // 
            // labelPilotToneFrequencyUnit3
            // 
            this.labelPilotToneFrequencyUnit3.AutoSize = true;
            this.labelPilotToneFrequencyUnit3.Location = new System.Drawing.Point(240, 32);
            this.labelPilotToneFrequencyUnit3.Name = "labelPilotToneFrequencyUnit3";
            this.labelPilotToneFrequencyUnit3.Size = new System.Drawing.Size(21, 15);
            this.labelPilotToneFrequencyUnit3.TabIndex = 0;
            this.labelPilotToneFrequencyUnit3.Text = "Hz";
            // 
            // labelPilotToneOutputAmplitudeUnit3
            // 
            this.labelPilotToneOutputAmplitudeUnit3.DetectedValue = "Offline";
            this.labelPilotToneOutputAmplitudeUnit3.IsDetectedValue = false;
            this.labelPilotToneOutputAmplitudeUnit3.IsPtVoltage = true;
            this.labelPilotToneOutputAmplitudeUnit3.Location = new System.Drawing.Point(240, 62);
            this.labelPilotToneOutputAmplitudeUnit3.Name = "labelPilotToneOutputAmplitudeUnit3";
            this.labelPilotToneOutputAmplitudeUnit3.Size = new System.Drawing.Size(29, 23);
            this.labelPilotToneOutputAmplitudeUnit3.TabIndex = 0;
            this.labelPilotToneOutputAmplitudeUnit3.Text = "Offline";
            // 
            // upDownPilotToneFrequency3
            // 
            this.upDownPilotToneFrequency3.Location = new System.Drawing.Point(162, 26);
            this.upDownPilotToneFrequency3.Name = "upDownPilotToneFrequency3";
            this.upDownPilotToneFrequency3.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneFrequency3.TabIndex = 2;
            this.upDownPilotToneFrequency3.Tag = "pilotToneFrequency3";
            // 
            // upDownPilotToneOutputAmplitude3
            // 
            this.upDownPilotToneOutputAmplitude3.DecimalPlaces = 1;
            this.upDownPilotToneOutputAmplitude3.Location = new System.Drawing.Point(162, 58);
            this.upDownPilotToneOutputAmplitude3.Name = "upDownPilotToneOutputAmplitude3";
            this.upDownPilotToneOutputAmplitude3.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneOutputAmplitude3.TabIndex = 3;
            this.upDownPilotToneOutputAmplitude3.Tag = "pilotToneOutputAmplitude3";
            // 
            // buttonPilotToneEnableGenerator3
            // 
            this.buttonPilotToneEnableGenerator3.BackColor = System.Drawing.Color.Red;
            this.buttonPilotToneEnableGenerator3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonPilotToneEnableGenerator3.ImageIndex = 0;
            this.buttonPilotToneEnableGenerator3.Location = new System.Drawing.Point(286, 56);
            this.buttonPilotToneEnableGenerator3.Name = "buttonPilotToneEnableGenerator3";
            this.buttonPilotToneEnableGenerator3.Size = new System.Drawing.Size(80, 25);
            this.buttonPilotToneEnableGenerator3.TabIndex = 4;
            this.buttonPilotToneEnableGenerator3.Tag = "pilotToneEnableGenerator3";
            this.buttonPilotToneEnableGenerator3.Text = "Off";
            this.buttonPilotToneEnableGenerator3.UseVisualStyleBackColor = false;
            // 
            // outputTab4
            // 
            this.outputTab4.Controls.Add(this.checkBoxSettingsCopy4);
            this.outputTab4.Controls.Add(this.groupBoxAdvancedAlarms4);
            this.outputTab4.Controls.Add(this.groupBoxPilotTone4);
            this.outputTab4.Location = new System.Drawing.Point(4, 34);
            this.outputTab4.Name = "outputTab4";
            this.outputTab4.Padding = new System.Windows.Forms.Padding(3);
            this.outputTab4.Size = new System.Drawing.Size(557, 492);
            this.outputTab4.TabIndex = 0;
            this.outputTab4.Text = "Channel 4";
            this.outputTab4.UseVisualStyleBackColor = true;
            // 
            // checkBoxSettingsCopy4
            // 
            this.checkBoxSettingsCopy4.AutoSize = true;
            this.checkBoxSettingsCopy4.Location = new System.Drawing.Point(429, 89);
            this.checkBoxSettingsCopy4.Name = "checkBoxSettingsCopy4";
            this.checkBoxSettingsCopy4.Size = new System.Drawing.Size(110, 19);
            this.checkBoxSettingsCopy4.TabIndex = 0;
            this.checkBoxSettingsCopy4.Tag = "settingsCopy4";
            this.checkBoxSettingsCopy4.Text = "Use settings from CH1";
            this.checkBoxSettingsCopy4.UseVisualStyleBackColor = true;
            // 
            // groupBoxAdvancedAlarms4
            // 
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelShortCircuitText4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelShortCircuit4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelPTVolAlarm4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.checkBoxPTVolAlarm4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.panelPTVol4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.buttonExpandPTVol4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.checkBoxPTLoadAlarm4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelPTLoadAlarm4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.panelPTLoad4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.buttonExpandPTLoad4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.checkBoxNomImpAlarm4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelNomImpAlarm4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.panelNomImp4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.buttonExpandNomImp4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelLineExpandPTVol4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelLineExpandPTLoad4);
            this.groupBoxAdvancedAlarms4.Controls.Add(this.labelLineExpandNomImp4);
            this.groupBoxAdvancedAlarms4.Location = new System.Drawing.Point(21, 110);
            this.groupBoxAdvancedAlarms4.Name = "groupBoxAdvancedAlarms4";
            this.groupBoxAdvancedAlarms4.Size = new System.Drawing.Size(510, 362);
            this.groupBoxAdvancedAlarms4.TabIndex = 0;
            this.groupBoxAdvancedAlarms4.TabStop = false;
            this.groupBoxAdvancedAlarms4.Text = "Alarms";
            // 
            // labelShortCircuitText4
            // 
            this.labelShortCircuitText4.Location = new System.Drawing.Point(190, 24);
            this.labelShortCircuitText4.Name = "labelShortCircuitText4";
            this.labelShortCircuitText4.Size = new System.Drawing.Size(159, 19);
            this.labelShortCircuitText4.TabIndex = 0;
            this.labelShortCircuitText4.Text = "Alarm is always enabled";
            // 
            // labelShortCircuit4
            // 
            this.labelShortCircuit4.BackColor = System.Drawing.Color.Green;
            this.labelShortCircuit4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelShortCircuit4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelShortCircuit4.Location = new System.Drawing.Point(9, 20);
            this.labelShortCircuit4.Name = "labelShortCircuit4";
            this.labelShortCircuit4.Size = new System.Drawing.Size(176, 26);
            this.labelShortCircuit4.TabIndex = 0;
            this.labelShortCircuit4.Text = "Short Circuit";
            this.labelShortCircuit4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPTVolAlarm4
            // 
            this.labelPTVolAlarm4.BackColor = System.Drawing.Color.Green;
            this.labelPTVolAlarm4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTVolAlarm4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTVolAlarm4.Location = new System.Drawing.Point(9, 66);
            this.labelPTVolAlarm4.Name = "labelPTVolAlarm4";
            this.labelPTVolAlarm4.Size = new System.Drawing.Size(176, 26);
            this.labelPTVolAlarm4.TabIndex = 0;
            this.labelPTVolAlarm4.Text = "Pilot Tone Voltage Alarm";
            this.labelPTVolAlarm4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxPTVolAlarm4
            // 
            this.checkBoxPTVolAlarm4.AutoSize = true;
            this.checkBoxPTVolAlarm4.Location = new System.Drawing.Point(190, 70);
            this.checkBoxPTVolAlarm4.Name = "checkBoxPTVolAlarm4";
            this.checkBoxPTVolAlarm4.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTVolAlarm4.TabIndex = 0;
            this.checkBoxPTVolAlarm4.Tag = "ptVolAlarmActive4";
            this.checkBoxPTVolAlarm4.Text = "alarm active";
            this.checkBoxPTVolAlarm4.UseVisualStyleBackColor = true;
            // 
            // panelPTVol4
            // 
            this.panelPTVol4.Controls.Add(this.labelPTVolFrequency4);
            this.panelPTVol4.Controls.Add(this.labelPTVolHighThreshold4);
            this.panelPTVol4.Controls.Add(this.labelPTVolLowThreshold4);
            this.panelPTVol4.Controls.Add(this.labelPTVolUnitFrequency4);
            this.panelPTVol4.Controls.Add(this.labelPTVolUnitHighThreshold4);
            this.panelPTVol4.Controls.Add(this.labelPTVolUnitLowThreshold4);
            this.panelPTVol4.Controls.Add(this.labelPTVolDetctedAmplitude4);
            this.panelPTVol4.Controls.Add(this.labelPTVolDetectedValue4);
            this.panelPTVol4.Controls.Add(this.labelPTVolUnitDetectedValue4);
            this.panelPTVol4.Controls.Add(this.upDownPTVolFrequency4);
            this.panelPTVol4.Controls.Add(this.upDownPTVolHighThreshold4);
            this.panelPTVol4.Controls.Add(this.upDownPTVolLowThreshold4);
            this.panelPTVol4.Location = new System.Drawing.Point(20, 93);
            this.panelPTVol4.Name = "panelPTVol4";
            this.panelPTVol4.Size = new System.Drawing.Size(481, 64);
            this.panelPTVol4.TabIndex = 0;
            // 
            // labelPTVolFrequency4
            // 
            this.labelPTVolFrequency4.Location = new System.Drawing.Point(10, 9);
            this.labelPTVolFrequency4.Name = "labelPTVolFrequency4";
            this.labelPTVolFrequency4.Size = new System.Drawing.Size(120, 23);
            this.labelPTVolFrequency4.TabIndex = 0;
            this.labelPTVolFrequency4.Text = "Listening Frequency";
            // 
            // labelPTVolHighThreshold4
            // 
            this.labelPTVolHighThreshold4.Location = new System.Drawing.Point(261, 9);
            this.labelPTVolHighThreshold4.Name = "labelPTVolHighThreshold4";
            this.labelPTVolHighThreshold4.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolHighThreshold4.TabIndex = 1;
            this.labelPTVolHighThreshold4.Text = "High Threshold";
            // 
            // labelPTVolLowThreshold4
            // 
            this.labelPTVolLowThreshold4.Location = new System.Drawing.Point(261, 39);
            this.labelPTVolLowThreshold4.Name = "labelPTVolLowThreshold4";
            this.labelPTVolLowThreshold4.Size = new System.Drawing.Size(100, 23);
            this.labelPTVolLowThreshold4.TabIndex = 2;
            this.labelPTVolLowThreshold4.Text = "Low Threshold";
            // 
            // labelPTVolUnitFrequency4
            // 
            this.labelPTVolUnitFrequency4.Location = new System.Drawing.Point(219, 11);
            this.labelPTVolUnitFrequency4.Name = "labelPTVolUnitFrequency4";
            this.labelPTVolUnitFrequency4.Size = new System.Drawing.Size(46, 23);
            this.labelPTVolUnitFrequency4.TabIndex = 0;
            this.labelPTVolUnitFrequency4.Text = "Hz";
            // 
            // labelPTVolUnitHighThreshold4
            // 
            this.labelPTVolUnitHighThreshold4.DetectedValue = "Offline";
            this.labelPTVolUnitHighThreshold4.IsDetectedValue = false;
            this.labelPTVolUnitHighThreshold4.IsPtVoltage = true;
            this.labelPTVolUnitHighThreshold4.Location = new System.Drawing.Point(441, 11);
            this.labelPTVolUnitHighThreshold4.Name = "labelPTVolUnitHighThreshold4";
            this.labelPTVolUnitHighThreshold4.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitHighThreshold4.TabIndex = 0;
            this.labelPTVolUnitHighThreshold4.Text = "Offline";
            // 
            // labelPTVolUnitLowThreshold4
            // 
            this.labelPTVolUnitLowThreshold4.DetectedValue = "Offline";
            this.labelPTVolUnitLowThreshold4.IsDetectedValue = false;
            this.labelPTVolUnitLowThreshold4.IsPtVoltage = true;
            this.labelPTVolUnitLowThreshold4.Location = new System.Drawing.Point(441, 39);
            this.labelPTVolUnitLowThreshold4.Name = "labelPTVolUnitLowThreshold4";
            this.labelPTVolUnitLowThreshold4.Size = new System.Drawing.Size(29, 23);
            this.labelPTVolUnitLowThreshold4.TabIndex = 0;
            this.labelPTVolUnitLowThreshold4.Text = "Offline";
            // 
            // labelPTVolDetctedAmplitude4
            // 
            this.labelPTVolDetctedAmplitude4.Location = new System.Drawing.Point(10, 39);
            this.labelPTVolDetctedAmplitude4.Name = "labelPTVolDetctedAmplitude4";
            this.labelPTVolDetctedAmplitude4.Size = new System.Drawing.Size(129, 23);
            this.labelPTVolDetctedAmplitude4.TabIndex = 3;
            this.labelPTVolDetctedAmplitude4.Text = "Detected Amplitude";
            // 
            // labelPTVolDetectedValue4
            // 
            this.labelPTVolDetectedValue4.DetectedValue = "Offline";
            this.labelPTVolDetectedValue4.IsDetectedValue = true;
            this.labelPTVolDetectedValue4.IsPtVoltage = true;
            this.labelPTVolDetectedValue4.Location = new System.Drawing.Point(141, 39);
            this.labelPTVolDetectedValue4.Name = "labelPTVolDetectedValue4";
            this.labelPTVolDetectedValue4.Size = new System.Drawing.Size(80, 20);
            this.labelPTVolDetectedValue4.TabIndex = 0;
            this.labelPTVolDetectedValue4.Tag = "ptVolDetectedValue4";
            this.labelPTVolDetectedValue4.Text = "Offline";
            this.labelPTVolDetectedValue4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTVolUnitDetectedValue4
            // 
            this.labelPTVolUnitDetectedValue4.DetectedValue = "Offline";
            this.labelPTVolUnitDetectedValue4.IsDetectedValue = false;
            this.labelPTVolUnitDetectedValue4.IsPtVoltage = true;
            this.labelPTVolUnitDetectedValue4.Location = new System.Drawing.Point(220, 38);
            this.labelPTVolUnitDetectedValue4.Name = "labelPTVolUnitDetectedValue4";
            this.labelPTVolUnitDetectedValue4.Size = new System.Drawing.Size(39, 23);
            this.labelPTVolUnitDetectedValue4.TabIndex = 0;
            this.labelPTVolUnitDetectedValue4.Text = "Offline";
            // 
            // upDownPTVolFrequency4
            // 
            this.upDownPTVolFrequency4.Location = new System.Drawing.Point(141, 7);
            this.upDownPTVolFrequency4.Name = "upDownPTVolFrequency4";
            this.upDownPTVolFrequency4.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolFrequency4.TabIndex = 7;
            this.upDownPTVolFrequency4.Tag = "ptVolListeningFrequency4";
            // 
            // upDownPTVolHighThreshold4
            // 
            this.upDownPTVolHighThreshold4.DecimalPlaces = 1;
            this.upDownPTVolHighThreshold4.Location = new System.Drawing.Point(362, 7);
            this.upDownPTVolHighThreshold4.Name = "upDownPTVolHighThreshold4";
            this.upDownPTVolHighThreshold4.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolHighThreshold4.TabIndex = 8;
            this.upDownPTVolHighThreshold4.Tag = "ptVolHighThreshold4";
            // 
            // upDownPTVolLowThreshold4
            // 
            this.upDownPTVolLowThreshold4.DecimalPlaces = 1;
            this.upDownPTVolLowThreshold4.Location = new System.Drawing.Point(362, 37);
            this.upDownPTVolLowThreshold4.Name = "upDownPTVolLowThreshold4";
            this.upDownPTVolLowThreshold4.Size = new System.Drawing.Size(73, 21);
            this.upDownPTVolLowThreshold4.TabIndex = 9;
            this.upDownPTVolLowThreshold4.Tag = "ptVolLowThreshold4";
            // 
            // checkBoxPTLoadAlarm4
            // 
            this.checkBoxPTLoadAlarm4.AutoSize = true;
            this.checkBoxPTLoadAlarm4.Location = new System.Drawing.Point(190, 170);
            this.checkBoxPTLoadAlarm4.Name = "checkBoxPTLoadAlarm4";
            this.checkBoxPTLoadAlarm4.Size = new System.Drawing.Size(92, 19);
            this.checkBoxPTLoadAlarm4.TabIndex = 0;
            this.checkBoxPTLoadAlarm4.Tag = "ptLoadAlarmActive4";
            this.checkBoxPTLoadAlarm4.Text = "alarm active";
            this.checkBoxPTLoadAlarm4.UseVisualStyleBackColor = true;
            // 
            // labelPTLoadAlarm4
            // 
            this.labelPTLoadAlarm4.BackColor = System.Drawing.Color.Green;
            this.labelPTLoadAlarm4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPTLoadAlarm4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelPTLoadAlarm4.Location = new System.Drawing.Point(9, 166);
            this.labelPTLoadAlarm4.Name = "labelPTLoadAlarm4";
            this.labelPTLoadAlarm4.Size = new System.Drawing.Size(176, 26);
            this.labelPTLoadAlarm4.TabIndex = 0;
            this.labelPTLoadAlarm4.Text = "Pilot Tone Load Alarm";
            this.labelPTLoadAlarm4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPTLoad4
            // 
            this.panelPTLoad4.Controls.Add(this.labelPTLoadFrequency4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadHighThreshold4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadLowThreshold4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadUnitFrequency4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadUnitHighThreshold4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadUnitLowThreshold4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadDetctedAmplitude4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadDetectedValue4);
            this.panelPTLoad4.Controls.Add(this.labelPTLoadUnitDetectedValue4);
            this.panelPTLoad4.Controls.Add(this.upDownPTLoadFrequency4);
            this.panelPTLoad4.Controls.Add(this.upDownPTLoadHighThreshold4);
            this.panelPTLoad4.Controls.Add(this.upDownPTLoadLowThreshold4);
            this.panelPTLoad4.Location = new System.Drawing.Point(20, 193);
            this.panelPTLoad4.Name = "panelPTLoad4";
            this.panelPTLoad4.Size = new System.Drawing.Size(474, 64);
            this.panelPTLoad4.TabIndex = 0;
            // 
            // labelPTLoadFrequency4
            // 
            this.labelPTLoadFrequency4.Location = new System.Drawing.Point(10, 9);
            this.labelPTLoadFrequency4.Name = "labelPTLoadFrequency4";
            this.labelPTLoadFrequency4.Size = new System.Drawing.Size(131, 23);
            this.labelPTLoadFrequency4.TabIndex = 0;
            this.labelPTLoadFrequency4.Text = "Listening Frequency";
            // 
            // labelPTLoadHighThreshold4
            // 
            this.labelPTLoadHighThreshold4.Location = new System.Drawing.Point(261, 9);
            this.labelPTLoadHighThreshold4.Name = "labelPTLoadHighThreshold4";
            this.labelPTLoadHighThreshold4.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadHighThreshold4.TabIndex = 1;
            this.labelPTLoadHighThreshold4.Text = "High Threshold";
            // 
            // labelPTLoadLowThreshold4
            // 
            this.labelPTLoadLowThreshold4.Location = new System.Drawing.Point(261, 39);
            this.labelPTLoadLowThreshold4.Name = "labelPTLoadLowThreshold4";
            this.labelPTLoadLowThreshold4.Size = new System.Drawing.Size(100, 23);
            this.labelPTLoadLowThreshold4.TabIndex = 2;
            this.labelPTLoadLowThreshold4.Text = "Low Threshold";
            // 
            // labelPTLoadUnitFrequency4
            // 
            this.labelPTLoadUnitFrequency4.Location = new System.Drawing.Point(219, 11);
            this.labelPTLoadUnitFrequency4.Name = "labelPTLoadUnitFrequency4";
            this.labelPTLoadUnitFrequency4.Size = new System.Drawing.Size(35, 23);
            this.labelPTLoadUnitFrequency4.TabIndex = 3;
            this.labelPTLoadUnitFrequency4.Text = "Hz";
            // 
            // labelPTLoadUnitHighThreshold4
            // 
            this.labelPTLoadUnitHighThreshold4.DetectedValue = "Offline";
            this.labelPTLoadUnitHighThreshold4.IsDetectedValue = false;
            this.labelPTLoadUnitHighThreshold4.IsPtVoltage = false;
            this.labelPTLoadUnitHighThreshold4.Location = new System.Drawing.Point(441, 11);
            this.labelPTLoadUnitHighThreshold4.Name = "labelPTLoadUnitHighThreshold4";
            this.labelPTLoadUnitHighThreshold4.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitHighThreshold4.TabIndex = 0;
            this.labelPTLoadUnitHighThreshold4.Text = "Offline";
            // 
            // labelPTLoadUnitLowThreshold4
            // 
            this.labelPTLoadUnitLowThreshold4.DetectedValue = "Offline";
            this.labelPTLoadUnitLowThreshold4.IsDetectedValue = false;
            this.labelPTLoadUnitLowThreshold4.IsPtVoltage = false;
            this.labelPTLoadUnitLowThreshold4.Location = new System.Drawing.Point(441, 39);
            this.labelPTLoadUnitLowThreshold4.Name = "labelPTLoadUnitLowThreshold4";
            this.labelPTLoadUnitLowThreshold4.Size = new System.Drawing.Size(19, 23);
            this.labelPTLoadUnitLowThreshold4.TabIndex = 0;
            this.labelPTLoadUnitLowThreshold4.Text = "Offline";
            // 
            // labelPTLoadDetctedAmplitude4
            // 
            this.labelPTLoadDetctedAmplitude4.Location = new System.Drawing.Point(10, 39);
            this.labelPTLoadDetctedAmplitude4.Name = "labelPTLoadDetctedAmplitude4";
            this.labelPTLoadDetctedAmplitude4.Size = new System.Drawing.Size(129, 23);
            this.labelPTLoadDetctedAmplitude4.TabIndex = 3;
            this.labelPTLoadDetctedAmplitude4.Text = "Detected Impedance";
            // 
            // labelPTLoadDetectedValue4
            // 
            this.labelPTLoadDetectedValue4.DetectedValue = "Offline";
            this.labelPTLoadDetectedValue4.IsDetectedValue = true;
            this.labelPTLoadDetectedValue4.IsPtVoltage = false;
            this.labelPTLoadDetectedValue4.Location = new System.Drawing.Point(141, 39);
            this.labelPTLoadDetectedValue4.Name = "labelPTLoadDetectedValue4";
            this.labelPTLoadDetectedValue4.Size = new System.Drawing.Size(80, 20);
            this.labelPTLoadDetectedValue4.TabIndex = 0;
            this.labelPTLoadDetectedValue4.Tag = "ptLoadDetectedValue4";
            this.labelPTLoadDetectedValue4.Text = "Offline";
            this.labelPTLoadDetectedValue4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPTLoadUnitDetectedValue4
            // 
            this.labelPTLoadUnitDetectedValue4.DetectedValue = "Offline";
            this.labelPTLoadUnitDetectedValue4.IsDetectedValue = false;
            this.labelPTLoadUnitDetectedValue4.IsPtVoltage = false;
            this.labelPTLoadUnitDetectedValue4.Location = new System.Drawing.Point(220, 38);
            this.labelPTLoadUnitDetectedValue4.Name = "labelPTLoadUnitDetectedValue4";
            this.labelPTLoadUnitDetectedValue4.Size = new System.Drawing.Size(27, 23);
            this.labelPTLoadUnitDetectedValue4.TabIndex = 4;
            this.labelPTLoadUnitDetectedValue4.Text = "Offline";
            // 
            // upDownPTLoadFrequency4
            // 
            this.upDownPTLoadFrequency4.Location = new System.Drawing.Point(141, 7);
            this.upDownPTLoadFrequency4.Name = "upDownPTLoadFrequency4";
            this.upDownPTLoadFrequency4.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadFrequency4.TabIndex = 7;
            this.upDownPTLoadFrequency4.Tag = "ptLoadListeningFrequency4";
            // 
            // upDownPTLoadHighThreshold4
            // 
            this.upDownPTLoadHighThreshold4.DecimalPlaces = 1;
            this.upDownPTLoadHighThreshold4.Location = new System.Drawing.Point(362, 7);
            this.upDownPTLoadHighThreshold4.Name = "upDownPTLoadHighThreshold4";
            this.upDownPTLoadHighThreshold4.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadHighThreshold4.TabIndex = 8;
            this.upDownPTLoadHighThreshold4.Tag = "ptLoadHighThreshold4";
            // 
            // upDownPTLoadLowThreshold4
            // 
            this.upDownPTLoadLowThreshold4.DecimalPlaces = 1;
            this.upDownPTLoadLowThreshold4.Location = new System.Drawing.Point(362, 37);
            this.upDownPTLoadLowThreshold4.Name = "upDownPTLoadLowThreshold4";
            this.upDownPTLoadLowThreshold4.Size = new System.Drawing.Size(73, 21);
            this.upDownPTLoadLowThreshold4.TabIndex = 9;
            this.upDownPTLoadLowThreshold4.Tag = "ptLoadLowThreshold4";
            // 
            // buttonExpandPTLoad4
            // 
            this.buttonExpandPTLoad4.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTLoad4.Location = new System.Drawing.Point(3, 192);
            this.buttonExpandPTLoad4.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTLoad4.Name = "buttonExpandPTLoad4";
            this.buttonExpandPTLoad4.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTLoad4.TabIndex = 0;
            this.buttonExpandPTLoad4.Text = "-";
            this.buttonExpandPTLoad4.Tag = "isExpandPTLoad4";
            this.buttonExpandPTLoad4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTLoad4.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTLoad4
            // 
            this.labelLineExpandPTLoad4.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTLoad4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTLoad4.Location = new System.Drawing.Point(18, 198);
            this.labelLineExpandPTLoad4.Name = "labelLineExpandPTLoad4";
            this.labelLineExpandPTLoad4.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTLoad4.TabIndex = 0;
            this.labelLineExpandPTLoad4.Visible = false;
            // 
            // checkBoxNomImpAlarm4
            // 
            this.checkBoxNomImpAlarm4.AutoSize = true;
            this.checkBoxNomImpAlarm4.Location = new System.Drawing.Point(190, 270);
            this.checkBoxNomImpAlarm4.Name = "checkBoxNomImpAlarm4";
            this.checkBoxNomImpAlarm4.Size = new System.Drawing.Size(92, 19);
            this.checkBoxNomImpAlarm4.TabIndex = 0;
            this.checkBoxNomImpAlarm4.Tag = "nomImpAlarmActive4";
            this.checkBoxNomImpAlarm4.Text = "alarm active";
            this.checkBoxNomImpAlarm4.UseVisualStyleBackColor = true;
            // 
            // labelNomImpAlarm4
            // 
            this.labelNomImpAlarm4.BackColor = System.Drawing.Color.Green;
            this.labelNomImpAlarm4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNomImpAlarm4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelNomImpAlarm4.Location = new System.Drawing.Point(9, 266);
            this.labelNomImpAlarm4.Name = "labelNomImpAlarm4";
            this.labelNomImpAlarm4.Size = new System.Drawing.Size(176, 26);
            this.labelNomImpAlarm4.TabIndex = 0;
            this.labelNomImpAlarm4.Text = "Nominal Impedance Alarm";
            this.labelNomImpAlarm4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelNomImp4
            // 
            this.panelNomImp4.Controls.Add(this.labelNomImpHighThreshold4);
            this.panelNomImp4.Controls.Add(this.labelNomImpLowThreshold4);
            this.panelNomImp4.Controls.Add(this.labelNomImpUnitHighThreshold4);
            this.panelNomImp4.Controls.Add(this.labelNomImpUnitLowThreshold4);
            this.panelNomImp4.Controls.Add(this.labelNomImpDetctedAmplitude4);
            this.panelNomImp4.Controls.Add(this.labelNomImpDetectedValue4);
            this.panelNomImp4.Controls.Add(this.labelNomImpUnitDetectedValue4);
            this.panelNomImp4.Controls.Add(this.upDownNomImpHighThreshold4);
            this.panelNomImp4.Controls.Add(this.upDownNomImpLowThreshold4);
            this.panelNomImp4.Location = new System.Drawing.Point(20, 293);
            this.panelNomImp4.Name = "panelNomImp4";
            this.panelNomImp4.Size = new System.Drawing.Size(474, 64);
            this.panelNomImp4.TabIndex = 0;
            // 
            // labelNomImpHighThreshold4
            // 
            this.labelNomImpHighThreshold4.Location = new System.Drawing.Point(261, 9);
            this.labelNomImpHighThreshold4.Name = "labelNomImpHighThreshold4";
            this.labelNomImpHighThreshold4.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpHighThreshold4.TabIndex = 0;
            this.labelNomImpHighThreshold4.Text = "High Threshold";
            // 
            // labelNomImpLowThreshold4
            // 
            this.labelNomImpLowThreshold4.Location = new System.Drawing.Point(261, 39);
            this.labelNomImpLowThreshold4.Name = "labelNomImpLowThreshold4";
            this.labelNomImpLowThreshold4.Size = new System.Drawing.Size(100, 23);
            this.labelNomImpLowThreshold4.TabIndex = 0;
            this.labelNomImpLowThreshold4.Text = "Low Threshold";
            // 
            // labelNomImpUnitHighThreshold4
            // 
            this.labelNomImpUnitHighThreshold4.DetectedValue = "Offline";
            this.labelNomImpUnitHighThreshold4.IsDetectedValue = false;
            this.labelNomImpUnitHighThreshold4.IsPtVoltage = false;
            this.labelNomImpUnitHighThreshold4.Location = new System.Drawing.Point(441, 11);
            this.labelNomImpUnitHighThreshold4.Name = "labelNomImpUnitHighThreshold4";
            this.labelNomImpUnitHighThreshold4.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitHighThreshold4.TabIndex = 0;
            this.labelNomImpUnitHighThreshold4.Text = "Offline";
            // 
            // labelNomImpUnitLowThreshold4
            // 
            this.labelNomImpUnitLowThreshold4.DetectedValue = "Offline";
            this.labelNomImpUnitLowThreshold4.IsDetectedValue = false;
            this.labelNomImpUnitLowThreshold4.IsPtVoltage = false;
            this.labelNomImpUnitLowThreshold4.Location = new System.Drawing.Point(441, 39);
            this.labelNomImpUnitLowThreshold4.Name = "labelNomImpUnitLowThreshold4";
            this.labelNomImpUnitLowThreshold4.Size = new System.Drawing.Size(19, 23);
            this.labelNomImpUnitLowThreshold4.TabIndex = 0;
            this.labelNomImpUnitLowThreshold4.Text = "Offline";
            // 
            // labelNomImpDetctedAmplitude4
            // 
            this.labelNomImpDetctedAmplitude4.Location = new System.Drawing.Point(10, 39);
            this.labelNomImpDetctedAmplitude4.Name = "labelNomImpDetctedAmplitude4";
            this.labelNomImpDetctedAmplitude4.Size = new System.Drawing.Size(129, 23);
            this.labelNomImpDetctedAmplitude4.TabIndex = 0;
            this.labelNomImpDetctedAmplitude4.Text = "Detected Impedance";
            // 
            // labelNomImpDetectedValue4
            // 
            this.labelNomImpDetectedValue4.DetectedValue = "Offline";
            this.labelNomImpDetectedValue4.IsDetectedValue = true;
            this.labelNomImpDetectedValue4.IsPtVoltage = false;
            this.labelNomImpDetectedValue4.Location = new System.Drawing.Point(141, 39);
            this.labelNomImpDetectedValue4.Name = "labelNomImpDetectedValue4";
            this.labelNomImpDetectedValue4.Size = new System.Drawing.Size(80, 20);
            this.labelNomImpDetectedValue4.TabIndex = 0;
            this.labelNomImpDetectedValue4.Tag = "nomImpDetectedValue4";
            this.labelNomImpDetectedValue4.Text = "Offline";
            this.labelNomImpDetectedValue4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNomImpUnitDetectedValue4
            // 
            this.labelNomImpUnitDetectedValue4.DetectedValue = "Offline";
            this.labelNomImpUnitDetectedValue4.IsDetectedValue = false;
            this.labelNomImpUnitDetectedValue4.IsPtVoltage = false;
            this.labelNomImpUnitDetectedValue4.Location = new System.Drawing.Point(220, 38);
            this.labelNomImpUnitDetectedValue4.Name = "labelNomImpUnitDetectedValue4";
            this.labelNomImpUnitDetectedValue4.Size = new System.Drawing.Size(27, 23);
            this.labelNomImpUnitDetectedValue4.TabIndex = 4;
            this.labelNomImpUnitDetectedValue4.Text = "Offline";
            // 
            // upDownNomImpHighThreshold4
            // 
            this.upDownNomImpHighThreshold4.DecimalPlaces = 1;
            this.upDownNomImpHighThreshold4.Location = new System.Drawing.Point(362, 7);
            this.upDownNomImpHighThreshold4.Name = "upDownNomImpHighThreshold4";
            this.upDownNomImpHighThreshold4.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpHighThreshold4.TabIndex = 8;
            this.upDownNomImpHighThreshold4.Tag = "nomImpHighThreshold4";
            // 
            // upDownNomImpLowThreshold4
            // 
            this.upDownNomImpLowThreshold4.DecimalPlaces = 1;
            this.upDownNomImpLowThreshold4.Location = new System.Drawing.Point(362, 37);
            this.upDownNomImpLowThreshold4.Name = "upDownNomImpLowThreshold4";
            this.upDownNomImpLowThreshold4.Size = new System.Drawing.Size(73, 21);
            this.upDownNomImpLowThreshold4.TabIndex = 9;
            this.upDownNomImpLowThreshold4.Tag = "nomImpLowThreshold4";
            // 
            // buttonExpandNomImp4
            // 
            this.buttonExpandNomImp4.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandNomImp4.Location = new System.Drawing.Point(3, 293);
            this.buttonExpandNomImp4.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandNomImp4.Name = "buttonExpandNomImp4";
            this.buttonExpandNomImp4.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandNomImp4.TabIndex = 0;
            this.buttonExpandNomImp4.Text = "-";
            this.buttonExpandNomImp4.Tag = "isExpandNomImp4";
            this.buttonExpandNomImp4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandNomImp4.UseVisualStyleBackColor = true;
            // 
            // buttonExpandPTVol4
            // 
            this.buttonExpandPTVol4.Font = new System.Drawing.Font("MS PGothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExpandPTVol4.Location = new System.Drawing.Point(3, 93);
            this.buttonExpandPTVol4.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExpandPTVol4.Name = "buttonExpandPTVol4";
            this.buttonExpandPTVol4.Size = new System.Drawing.Size(15, 15);
            this.buttonExpandPTVol4.TabIndex = 0;
            this.buttonExpandPTVol4.Text = "-";
            this.buttonExpandPTVol4.Tag = "isExpandPTVol4";
            this.buttonExpandPTVol4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonExpandPTVol4.UseVisualStyleBackColor = true;
            // 
            // labelLineExpandPTVol4
            // 
            this.labelLineExpandPTVol4.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandPTVol4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandPTVol4.Location = new System.Drawing.Point(18, 99);
            this.labelLineExpandPTVol4.Name = "labelLineExpandPTVol4";
            this.labelLineExpandPTVol4.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandPTVol4.TabIndex = 0;
            this.labelLineExpandPTVol4.Visible = false;
            // 
            // labelLineExpandNomImp4
            // 
            this.labelLineExpandNomImp4.BackColor = System.Drawing.Color.Transparent;
            this.labelLineExpandNomImp4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineExpandNomImp4.Location = new System.Drawing.Point(18, 299);
            this.labelLineExpandNomImp4.Name = "labelLineExpandNomImp4";
            this.labelLineExpandNomImp4.Size = new System.Drawing.Size(450, 2);
            this.labelLineExpandNomImp4.TabIndex = 0;
            this.labelLineExpandNomImp4.Visible = false;
            // 
            // groupBoxPilotTone4
            // 
            this.groupBoxPilotTone4.Controls.Add(this.labelPilotToneFrequency4);
            this.groupBoxPilotTone4.Controls.Add(this.labelPilotToneOutputAmplitude4);
            this.groupBoxPilotTone4.Controls.Add(this.labelPilotToneFrequencyUnit4);
            this.groupBoxPilotTone4.Controls.Add(this.labelPilotToneOutputAmplitudeUnit4);
            this.groupBoxPilotTone4.Controls.Add(this.upDownPilotToneFrequency4);
            this.groupBoxPilotTone4.Controls.Add(this.upDownPilotToneOutputAmplitude4);
            this.groupBoxPilotTone4.Controls.Add(this.buttonPilotToneEnableGenerator4);
            this.groupBoxPilotTone4.Location = new System.Drawing.Point(21, 14);
            this.groupBoxPilotTone4.Name = "groupBoxPilotTone4";
            this.groupBoxPilotTone4.Size = new System.Drawing.Size(398, 94);
            this.groupBoxPilotTone4.TabIndex = 0;
            this.groupBoxPilotTone4.TabStop = false;
            this.groupBoxPilotTone4.Text = "Pilot Tone Generator";
            // 
            // labelPilotToneFrequency4
            // 
            this.labelPilotToneFrequency4.AutoSize = true;
            this.labelPilotToneFrequency4.Location = new System.Drawing.Point(31, 26);
            this.labelPilotToneFrequency4.Name = "labelPilotToneFrequency4";
            this.labelPilotToneFrequency4.Size = new System.Drawing.Size(64, 15);
            this.labelPilotToneFrequency4.TabIndex = 0;
            this.labelPilotToneFrequency4.Text = "Frequency";
            // 
            // labelPilotToneOutputAmplitude4
            // 
            this.labelPilotToneOutputAmplitude4.AutoSize = true;
            this.labelPilotToneOutputAmplitude4.Location = new System.Drawing.Point(31, 58);
            this.labelPilotToneOutputAmplitude4.Name = "labelPilotToneOutputAmplitude4";
            this.labelPilotToneOutputAmplitude4.Size = new System.Drawing.Size(100, 15);
            this.labelPilotToneOutputAmplitude4.TabIndex = 0;
            this.labelPilotToneOutputAmplitude4.Text = "Output Amplitude";
            // 
            // labelPilotToneFrequencyUnit4
            // 
            this.labelPilotToneFrequencyUnit4.AutoSize = true;
            this.labelPilotToneFrequencyUnit4.Location = new System.Drawing.Point(240, 32);
            this.labelPilotToneFrequencyUnit4.Name = "labelPilotToneFrequencyUnit4";
            this.labelPilotToneFrequencyUnit4.Size = new System.Drawing.Size(21, 15);
            this.labelPilotToneFrequencyUnit4.TabIndex = 0;
            this.labelPilotToneFrequencyUnit4.Text = "Hz";
            // 
            // labelPilotToneOutputAmplitudeUnit4
            // 
            this.labelPilotToneOutputAmplitudeUnit4.DetectedValue = "Offline";
            this.labelPilotToneOutputAmplitudeUnit4.IsDetectedValue = false;
            this.labelPilotToneOutputAmplitudeUnit4.IsPtVoltage = true;
            this.labelPilotToneOutputAmplitudeUnit4.Location = new System.Drawing.Point(240, 62);
            this.labelPilotToneOutputAmplitudeUnit4.Name = "labelPilotToneOutputAmplitudeUnit4";
            this.labelPilotToneOutputAmplitudeUnit4.Size = new System.Drawing.Size(29, 23);
            this.labelPilotToneOutputAmplitudeUnit4.TabIndex = 0;
            this.labelPilotToneOutputAmplitudeUnit4.Text = "Offline";
            // 
            // upDownPilotToneFrequency4
            // 
            this.upDownPilotToneFrequency4.Location = new System.Drawing.Point(162, 26);
            this.upDownPilotToneFrequency4.Name = "upDownPilotToneFrequency4";
            this.upDownPilotToneFrequency4.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneFrequency4.TabIndex = 2;
            this.upDownPilotToneFrequency4.Tag = "pilotToneFrequency4";
            // 
            // upDownPilotToneOutputAmplitude4
            // 
            this.upDownPilotToneOutputAmplitude4.DecimalPlaces = 1;
            this.upDownPilotToneOutputAmplitude4.Location = new System.Drawing.Point(162, 58);
            this.upDownPilotToneOutputAmplitude4.Name = "upDownPilotToneOutputAmplitude4";
            this.upDownPilotToneOutputAmplitude4.Size = new System.Drawing.Size(73, 21);
            this.upDownPilotToneOutputAmplitude4.TabIndex = 3;
            this.upDownPilotToneOutputAmplitude4.Tag = "pilotToneOutputAmplitude4";
            // 
            // buttonPilotToneEnableGenerator4
            // 
            this.buttonPilotToneEnableGenerator4.BackColor = System.Drawing.Color.Red;
            this.buttonPilotToneEnableGenerator4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonPilotToneEnableGenerator4.ImageIndex = 0;
            this.buttonPilotToneEnableGenerator4.Location = new System.Drawing.Point(286, 56);
            this.buttonPilotToneEnableGenerator4.Name = "buttonPilotToneEnableGenerator4";
            this.buttonPilotToneEnableGenerator4.Size = new System.Drawing.Size(80, 25);
            this.buttonPilotToneEnableGenerator4.TabIndex = 4;
            this.buttonPilotToneEnableGenerator4.Tag = "pilotToneEnableGenerator4";
            this.buttonPilotToneEnableGenerator4.Text = "Off";
            this.buttonPilotToneEnableGenerator4.UseVisualStyleBackColor = false;
            // 
            // groupBoxGPOStaus
            // 
            this.groupBoxGPOStaus.Controls.Add(this.labelGPOStaus1);
            this.groupBoxGPOStaus.Controls.Add(this.labelGPOStaus2);
            this.groupBoxGPOStaus.Controls.Add(this.labelGPOStaus3);
            this.groupBoxGPOStaus.Controls.Add(this.labelGPOStaus4);
            this.groupBoxGPOStaus.Location = new System.Drawing.Point(28, 650);
            this.groupBoxGPOStaus.Name = "groupBoxGPOStaus";
            this.groupBoxGPOStaus.Size = new System.Drawing.Size(550, 61);
            this.groupBoxGPOStaus.TabIndex = 10;
            this.groupBoxGPOStaus.TabStop = false;
            this.groupBoxGPOStaus.Text = "GPO Status";
            // 
            // labelGPOStaus1
            // 
            this.labelGPOStaus1.BackColor = System.Drawing.Color.Green;
            this.labelGPOStaus1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelGPOStaus1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelGPOStaus1.Location = new System.Drawing.Point(21, 25);
            this.labelGPOStaus1.Name = "labelGPOStaus1";
            this.labelGPOStaus1.Size = new System.Drawing.Size(120, 26);
            this.labelGPOStaus1.TabIndex = 0;
            this.labelGPOStaus1.Text = "GPO 1";
            this.labelGPOStaus1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelGPOStaus2
            // 
            this.labelGPOStaus2.BackColor = System.Drawing.Color.Green;
            this.labelGPOStaus2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelGPOStaus2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelGPOStaus2.Location = new System.Drawing.Point(143, 25);
            this.labelGPOStaus2.Name = "labelGPOStaus2";
            this.labelGPOStaus2.Size = new System.Drawing.Size(120, 26);
            this.labelGPOStaus2.TabIndex = 0;
            this.labelGPOStaus2.Text = "GPO 2";
            this.labelGPOStaus2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelGPOStaus3
            // 
            this.labelGPOStaus3.BackColor = System.Drawing.Color.Green;
            this.labelGPOStaus3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelGPOStaus3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelGPOStaus3.Location = new System.Drawing.Point(265, 25);
            this.labelGPOStaus3.Name = "labelGPOStaus3";
            this.labelGPOStaus3.Size = new System.Drawing.Size(120, 26);
            this.labelGPOStaus3.TabIndex = 0;
            this.labelGPOStaus3.Text = "GPO 3";
            this.labelGPOStaus3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelGPOStaus4
            // 
            this.labelGPOStaus4.BackColor = System.Drawing.Color.Green;
            this.labelGPOStaus4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelGPOStaus4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelGPOStaus4.Location = new System.Drawing.Point(387, 25);
            this.labelGPOStaus4.Name = "labelGPOStaus4";
            this.labelGPOStaus4.Size = new System.Drawing.Size(120, 26);
            this.labelGPOStaus4.TabIndex = 0;
            this.labelGPOStaus4.Text = "GPO 4";
            this.labelGPOStaus4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PSXAlarmSetupDetailForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(636, 770);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PSXAlarmSetupDetailForm";
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.outputTab1.ResumeLayout(false);
            this.groupBoxPilotTone1.ResumeLayout(false);
            this.groupBoxPilotTone1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude1)).EndInit();
            this.groupBoxAdvancedAlarms1.ResumeLayout(false);
            this.groupBoxAdvancedAlarms1.PerformLayout();
            this.panelPTVol1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold1)).EndInit();
            this.panelPTLoad1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold1)).EndInit();
            this.panelNomImp1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold1)).EndInit();
            this.outputTab2.ResumeLayout(false);
            this.outputTab2.PerformLayout();
            this.groupBoxAdvancedAlarms2.ResumeLayout(false);
            this.groupBoxAdvancedAlarms2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold2)).EndInit();
            this.groupBoxPilotTone2.ResumeLayout(false);
            this.groupBoxPilotTone2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude2)).EndInit();
            this.outputTab3.ResumeLayout(false);
            this.outputTab3.PerformLayout();
            this.groupBoxAdvancedAlarms3.ResumeLayout(false);
            this.groupBoxAdvancedAlarms3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold3)).EndInit();
            this.groupBoxPilotTone3.ResumeLayout(false);
            this.groupBoxPilotTone3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude3)).EndInit();
            this.outputTab4.ResumeLayout(false);
            this.outputTab4.PerformLayout();
            this.groupBoxAdvancedAlarms4.ResumeLayout(false);
            this.groupBoxAdvancedAlarms4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolFrequency4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolHighThreshold4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTVolLowThreshold4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadFrequency4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadHighThreshold4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPTLoadLowThreshold4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpHighThreshold4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownNomImpLowThreshold4)).EndInit();
            this.groupBoxPilotTone4.ResumeLayout(false);
            this.groupBoxPilotTone4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneFrequency4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPilotToneOutputAmplitude4)).EndInit();
            this.groupBoxGPOStaus.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
