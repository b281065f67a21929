/*
 * Creates the bank, selector and common-settings controls, then sets their layout while layout is
 * suspended.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms {
    public partial class DuploPropertyForm : Form {
        private void InitializeComponentPart2() {
            this.groupB2C4Control = new GroupBox();
            this.upDownB2C4Step = new NumericUpDown();
            this.upDownB2C4Min = new NumericUpDown();
            this.upDownB2C4Max = new NumericUpDown();
            this.textBoxB2C4Label = new TextBox();
            this.labelB2C4Label = new Label();
            this.labelB2C4Step = new Label();
            this.labelB2C4Min = new Label();
            this.labelB2C4Max = new Label();
            this.tabPageBank3 = new TabPage();
            this.tabControlBank3 = new TabControl();
            this.tabPageB3C1 = new TabPage();
            this.groupB3C1Selector = new GroupBox();
            this.textBoxB3C1Sel32 = new TextBox();
            this.labelB3C1Sel32 = new Label();
            this.textBoxB3C1Sel24 = new TextBox();
            this.labelB3C1Sel24 = new Label();
            this.textBoxB3C1Sel16 = new TextBox();
            this.labelB3C1Sel16 = new Label();
            this.textBoxB3C1Sel8 = new TextBox();
            this.labelB3C1Sel8 = new Label();
            this.textBoxB3C1Sel31 = new TextBox();
            this.labelB3C1Sel31 = new Label();
            this.textBoxB3C1Sel23 = new TextBox();
            this.labelB3C1Sel23 = new Label();
            this.textBoxB3C1Sel15 = new TextBox();
            this.labelB3C1Sel15 = new Label();
            this.textBoxB3C1Sel7 = new TextBox();
            this.labelB3C1Sel7 = new Label();
            this.textBoxB3C1Sel30 = new TextBox();
            this.labelB3C1Sel30 = new Label();
            this.textBoxB3C1Sel22 = new TextBox();
            this.labelB3C1Sel22 = new Label();
            this.textBoxB3C1Sel14 = new TextBox();
            this.labelB3C1Sel14 = new Label();
            this.textBoxB3C1Sel6 = new TextBox();
            this.labelB3C1Sel6 = new Label();
            this.textBoxB3C1Sel29 = new TextBox();
            this.labelB3C1Sel29 = new Label();
            this.textBoxB3C1Sel21 = new TextBox();
            this.labelB3C1Sel21 = new Label();
            this.textBoxB3C1Sel13 = new TextBox();
            this.labelB3C1Sel13 = new Label();
            this.textBoxB3C1Sel5 = new TextBox();
            this.labelB3C1Sel5 = new Label();
            this.textBoxB3C1Sel28 = new TextBox();
            this.labelB3C1Sel28 = new Label();
            this.textBoxB3C1Sel20 = new TextBox();
            this.labelB3C1Sel20 = new Label();
            this.textBoxB3C1Sel12 = new TextBox();
            this.labelB3C1Sel12 = new Label();
            this.textBoxB3C1Sel4 = new TextBox();
            this.labelB3C1Sel4 = new Label();
            this.textBoxB3C1Sel27 = new TextBox();
            this.labelB3C1Sel27 = new Label();
            this.textBoxB3C1Sel19 = new TextBox();
            this.labelB3C1Sel19 = new Label();
            this.textBoxB3C1Sel11 = new TextBox();
            this.labelB3C1Sel11 = new Label();
            this.textBoxB3C1Sel3 = new TextBox();
            this.labelB3C1Sel3 = new Label();
            this.textBoxB3C1Sel26 = new TextBox();
            this.labelB3C1Sel26 = new Label();
            this.textBoxB3C1Sel18 = new TextBox();
            this.labelB3C1Sel18 = new Label();
            this.textBoxB3C1Sel10 = new TextBox();
            this.labelB3C1Sel10 = new Label();
            this.textBoxB3C1Sel2 = new TextBox();
            this.labelB3C1Sel2 = new Label();
            this.textBoxB3C1Sel25 = new TextBox();
            this.labelB3C1Sel25 = new Label();
            this.textBoxB3C1Sel17 = new TextBox();
            this.labelB3C1Sel17 = new Label();
            this.textBoxB3C1Sel9 = new TextBox();
            this.labelB3C1Sel9 = new Label();
            this.textBoxB3C1Sel1 = new TextBox();
            this.labelB3C1Sel1 = new Label();
            this.groupB3C1Control = new GroupBox();
            this.upDownB3C1Step = new NumericUpDown();
            this.upDownB3C1Min = new NumericUpDown();
            this.upDownB3C1Max = new NumericUpDown();
            this.textBoxB3C1Label = new TextBox();
            this.labelB3C1Label = new Label();
            this.labelB3C1Step = new Label();
            this.labelB3C1Min = new Label();
            this.labelB3C1Max = new Label();
            this.tabPageB3C2 = new TabPage();
            this.groupB3C2Selector = new GroupBox();
            this.textBoxB3C2Sel32 = new TextBox();
            this.labelB3C2Sel32 = new Label();
            this.textBoxB3C2Sel24 = new TextBox();
            this.labelB3C2Sel24 = new Label();
            this.textBoxB3C2Sel16 = new TextBox();
            this.labelB3C2Sel16 = new Label();
            this.textBoxB3C2Sel8 = new TextBox();
            this.labelB3C2Sel8 = new Label();
            this.textBoxB3C2Sel31 = new TextBox();
            this.labelB3C2Sel31 = new Label();
            this.textBoxB3C2Sel23 = new TextBox();
            this.labelB3C2Sel23 = new Label();
            this.textBoxB3C2Sel15 = new TextBox();
            this.labelB3C2Sel15 = new Label();
            this.textBoxB3C2Sel7 = new TextBox();
            this.labelB3C2Sel7 = new Label();
            this.textBoxB3C2Sel30 = new TextBox();
            this.labelB3C2Sel30 = new Label();
            this.textBoxB3C2Sel22 = new TextBox();
            this.labelB3C2Sel22 = new Label();
            this.textBoxB3C2Sel14 = new TextBox();
            this.labelB3C2Sel14 = new Label();
            this.textBoxB3C2Sel6 = new TextBox();
            this.labelB3C2Sel6 = new Label();
            this.textBoxB3C2Sel29 = new TextBox();
            this.labelB3C2Sel29 = new Label();
            this.textBoxB3C2Sel21 = new TextBox();
            this.labelB3C2Sel21 = new Label();
            this.textBoxB3C2Sel13 = new TextBox();
            this.labelB3C2Sel13 = new Label();
            this.textBoxB3C2Sel5 = new TextBox();
            this.labelB3C2Sel5 = new Label();
            this.textBoxB3C2Sel28 = new TextBox();
            this.labelB3C2Sel28 = new Label();
            this.textBoxB3C2Sel20 = new TextBox();
            this.labelB3C2Sel20 = new Label();
            this.textBoxB3C2Sel12 = new TextBox();
            this.labelB3C2Sel12 = new Label();
            this.textBoxB3C2Sel4 = new TextBox();
            this.labelB3C2Sel4 = new Label();
            this.textBoxB3C2Sel27 = new TextBox();
            this.labelB3C2Sel27 = new Label();
            this.textBoxB3C2Sel19 = new TextBox();
            this.labelB3C2Sel19 = new Label();
            this.textBoxB3C2Sel11 = new TextBox();
            this.labelB3C2Sel11 = new Label();
            this.textBoxB3C2Sel3 = new TextBox();
            this.labelB3C2Sel3 = new Label();
            this.textBoxB3C2Sel26 = new TextBox();
            this.labelB3C2Sel26 = new Label();
            this.textBoxB3C2Sel18 = new TextBox();
            this.labelB3C2Sel18 = new Label();
            this.textBoxB3C2Sel10 = new TextBox();
            this.labelB3C2Sel10 = new Label();
            this.textBoxB3C2Sel2 = new TextBox();
            this.labelB3C2Sel2 = new Label();
            this.textBoxB3C2Sel25 = new TextBox();
            this.labelB3C2Sel25 = new Label();
            this.textBoxB3C2Sel17 = new TextBox();
            this.labelB3C2Sel17 = new Label();
            this.textBoxB3C2Sel9 = new TextBox();
            this.labelB3C2Sel9 = new Label();
            this.textBoxB3C2Sel1 = new TextBox();
            this.labelB3C2Sel1 = new Label();
            this.groupB3C2Control = new GroupBox();
            this.upDownB3C2Step = new NumericUpDown();
            this.upDownB3C2Min = new NumericUpDown();
            this.upDownB3C2Max = new NumericUpDown();
            this.textBoxB3C2Label = new TextBox();
            this.labelB3C2Label = new Label();
            this.labelB3C2Step = new Label();
            this.labelB3C2Min = new Label();
            this.labelB3C2Max = new Label();
            this.tabPageB3C3 = new TabPage();
            this.groupB3C3Selector = new GroupBox();
            this.textBoxB3C3Sel32 = new TextBox();
            this.labelB3C3Sel32 = new Label();
            this.textBoxB3C3Sel24 = new TextBox();
            this.labelB3C3Sel24 = new Label();
            this.textBoxB3C3Sel16 = new TextBox();
            this.labelB3C3Sel16 = new Label();
            this.textBoxB3C3Sel8 = new TextBox();
            this.labelB3C3Sel8 = new Label();
            this.textBoxB3C3Sel31 = new TextBox();
            this.labelB3C3Sel31 = new Label();
            this.textBoxB3C3Sel23 = new TextBox();
            this.labelB3C3Sel23 = new Label();
            this.textBoxB3C3Sel15 = new TextBox();
            this.labelB3C3Sel15 = new Label();
            this.textBoxB3C3Sel7 = new TextBox();
            this.labelB3C3Sel7 = new Label();
            this.textBoxB3C3Sel30 = new TextBox();
            this.labelB3C3Sel30 = new Label();
            this.textBoxB3C3Sel22 = new TextBox();
            this.labelB3C3Sel22 = new Label();
            this.textBoxB3C3Sel14 = new TextBox();
            this.labelB3C3Sel14 = new Label();
            this.textBoxB3C3Sel6 = new TextBox();
            this.labelB3C3Sel6 = new Label();
            this.textBoxB3C3Sel29 = new TextBox();
            this.labelB3C3Sel29 = new Label();
            this.textBoxB3C3Sel21 = new TextBox();
            this.labelB3C3Sel21 = new Label();
            this.textBoxB3C3Sel13 = new TextBox();
            this.labelB3C3Sel13 = new Label();
            this.textBoxB3C3Sel5 = new TextBox();
            this.labelB3C3Sel5 = new Label();
            this.textBoxB3C3Sel28 = new TextBox();
            this.labelB3C3Sel28 = new Label();
            this.textBoxB3C3Sel20 = new TextBox();
            this.labelB3C3Sel20 = new Label();
            this.textBoxB3C3Sel12 = new TextBox();
            this.labelB3C3Sel12 = new Label();
            this.textBoxB3C3Sel4 = new TextBox();
            this.labelB3C3Sel4 = new Label();
            this.textBoxB3C3Sel27 = new TextBox();
            this.labelB3C3Sel27 = new Label();
            this.textBoxB3C3Sel19 = new TextBox();
            this.labelB3C3Sel19 = new Label();
            this.textBoxB3C3Sel11 = new TextBox();
            this.labelB3C3Sel11 = new Label();
            this.textBoxB3C3Sel3 = new TextBox();
            this.labelB3C3Sel3 = new Label();
            this.textBoxB3C3Sel26 = new TextBox();
            this.labelB3C3Sel26 = new Label();
            this.textBoxB3C3Sel18 = new TextBox();
            this.labelB3C3Sel18 = new Label();
            this.textBoxB3C3Sel10 = new TextBox();
            this.labelB3C3Sel10 = new Label();
            this.textBoxB3C3Sel2 = new TextBox();
            this.labelB3C3Sel2 = new Label();
            this.textBoxB3C3Sel25 = new TextBox();
            this.labelB3C3Sel25 = new Label();
            this.textBoxB3C3Sel17 = new TextBox();
            this.labelB3C3Sel17 = new Label();
            this.textBoxB3C3Sel9 = new TextBox();
            this.labelB3C3Sel9 = new Label();
            this.textBoxB3C3Sel1 = new TextBox();
            this.labelB3C3Sel1 = new Label();
            this.groupB3C3Control = new GroupBox();
            this.upDownB3C3Step = new NumericUpDown();
            this.upDownB3C3Min = new NumericUpDown();
            this.upDownB3C3Max = new NumericUpDown();
            this.textBoxB3C3Label = new TextBox();
            this.labelB3C3Label = new Label();
            this.labelB3C3Step = new Label();
            this.labelB3C3Min = new Label();
            this.labelB3C3Max = new Label();
            this.tabPageB3C4 = new TabPage();
            this.groupB3C4Selector = new GroupBox();
            this.textBoxB3C4Sel32 = new TextBox();
            this.labelB3C4Sel32 = new Label();
            this.textBoxB3C4Sel24 = new TextBox();
            this.labelB3C4Sel24 = new Label();
            this.textBoxB3C4Sel16 = new TextBox();
            this.labelB3C4Sel16 = new Label();
            this.textBoxB3C4Sel8 = new TextBox();
            this.labelB3C4Sel8 = new Label();
            this.textBoxB3C4Sel31 = new TextBox();
            this.labelB3C4Sel31 = new Label();
            this.textBoxB3C4Sel23 = new TextBox();
            this.labelB3C4Sel23 = new Label();
            this.textBoxB3C4Sel15 = new TextBox();
            this.labelB3C4Sel15 = new Label();
            this.textBoxB3C4Sel7 = new TextBox();
            this.labelB3C4Sel7 = new Label();
            this.textBoxB3C4Sel30 = new TextBox();
            this.labelB3C4Sel30 = new Label();
            this.textBoxB3C4Sel22 = new TextBox();
            this.labelB3C4Sel22 = new Label();
            this.textBoxB3C4Sel14 = new TextBox();
            this.labelB3C4Sel14 = new Label();
            this.textBoxB3C4Sel6 = new TextBox();
            this.labelB3C4Sel6 = new Label();
            this.textBoxB3C4Sel29 = new TextBox();
            this.labelB3C4Sel29 = new Label();
            this.textBoxB3C4Sel21 = new TextBox();
            this.labelB3C4Sel21 = new Label();
            this.textBoxB3C4Sel13 = new TextBox();
            this.labelB3C4Sel13 = new Label();
            this.textBoxB3C4Sel5 = new TextBox();
            this.labelB3C4Sel5 = new Label();
            this.textBoxB3C4Sel28 = new TextBox();
            this.labelB3C4Sel28 = new Label();
            this.textBoxB3C4Sel20 = new TextBox();
            this.labelB3C4Sel20 = new Label();
            this.textBoxB3C4Sel12 = new TextBox();
            this.labelB3C4Sel12 = new Label();
            this.textBoxB3C4Sel4 = new TextBox();
            this.labelB3C4Sel4 = new Label();
            this.textBoxB3C4Sel27 = new TextBox();
            this.labelB3C4Sel27 = new Label();
            this.textBoxB3C4Sel19 = new TextBox();
            this.labelB3C4Sel19 = new Label();
            this.textBoxB3C4Sel11 = new TextBox();
            this.labelB3C4Sel11 = new Label();
            this.textBoxB3C4Sel3 = new TextBox();
            this.labelB3C4Sel3 = new Label();
            this.textBoxB3C4Sel26 = new TextBox();
            this.labelB3C4Sel26 = new Label();
            this.textBoxB3C4Sel18 = new TextBox();
            this.labelB3C4Sel18 = new Label();
            this.textBoxB3C4Sel10 = new TextBox();
            this.labelB3C4Sel10 = new Label();
            this.textBoxB3C4Sel2 = new TextBox();
            this.labelB3C4Sel2 = new Label();
            this.textBoxB3C4Sel25 = new TextBox();
            this.labelB3C4Sel25 = new Label();
            this.textBoxB3C4Sel17 = new TextBox();
            this.labelB3C4Sel17 = new Label();
            this.textBoxB3C4Sel9 = new TextBox();
            this.labelB3C4Sel9 = new Label();
            this.textBoxB3C4Sel1 = new TextBox();
            this.labelB3C4Sel1 = new Label();
            this.groupB3C4Control = new GroupBox();
            this.upDownB3C4Step = new NumericUpDown();
            this.upDownB3C4Min = new NumericUpDown();
            this.upDownB3C4Max = new NumericUpDown();
            this.textBoxB3C4Label = new TextBox();
            this.labelB3C4Label = new Label();
            this.labelB3C4Step = new Label();
            this.labelB3C4Min = new Label();
            this.labelB3C4Max = new Label();
            this.tabPageSelector = new TabPage();
            this.groupSelector = new GroupBox();
            this.textBoxSelector32 = new TextBox();
            this.labelSelector32 = new Label();
            this.textBoxSelector31 = new TextBox();
            this.labelSelector31 = new Label();
            this.textBoxSelector30 = new TextBox();
            this.labelSelector30 = new Label();
            this.textBoxSelector29 = new TextBox();
            this.labelSelector29 = new Label();
            this.textBoxSelector28 = new TextBox();
            this.labelSelector28 = new Label();
            this.textBoxSelector2727 = new TextBox();
            this.labelSelector27 = new Label();
            this.textBoxSelector26 = new TextBox();
            this.labelSelector26 = new Label();
            this.textBoxSelector25 = new TextBox();
            this.labelSelector25 = new Label();
            this.textBoxSelector24 = new TextBox();
            this.labelSelector24 = new Label();
            this.textBoxSelector23 = new TextBox();
            this.labelSelector23 = new Label();
            this.textBoxSelector22 = new TextBox();
            this.labelSelector22 = new Label();
            this.textBoxSelector21 = new TextBox();
            this.labelSelector21 = new Label();
            this.textBoxSelector20 = new TextBox();
            this.labelSelector20 = new Label();
            this.textBoxSelector19 = new TextBox();
            this.labelSelector19 = new Label();
            this.textBoxSelector18 = new TextBox();
            this.labelSelector18 = new Label();
            this.textBoxSelector17 = new TextBox();
            this.labelSelector17 = new Label();
            this.textBoxSelector16 = new TextBox();
            this.labelSelector16 = new Label();
            this.textBoxSelector15 = new TextBox();
            this.labelSelector15 = new Label();
            this.textBoxSelector14 = new TextBox();
            this.labelSelector14 = new Label();
            this.textBoxSelector13 = new TextBox();
            this.labelSelector13 = new Label();
            this.textBoxSelector12 = new TextBox();
            this.labelSelector12 = new Label();
            this.textBoxSelector11 = new TextBox();
            this.labelSelector11 = new Label();
            this.textBoxSelector10 = new TextBox();
            this.labelSelector10 = new Label();
            this.textBoxSelector9 = new TextBox();
            this.labelSelector9 = new Label();
            this.textBoxSelector8 = new TextBox();
            this.labelSelector8 = new Label();
            this.textBoxSelector7 = new TextBox();
            this.labelSelector7 = new Label();
            this.textBoxSelector6 = new TextBox();
            this.labelSelector6 = new Label();
            this.textBoxSelector5 = new TextBox();
            this.labelSelector5 = new Label();
            this.textBoxSelector4 = new TextBox();
            this.labelSelector4 = new Label();
            this.textBoxSelector3 = new TextBox();
            this.labelSelector3 = new Label();
            this.textBoxSelector2 = new TextBox();
            this.labelSelector2 = new Label();
            this.textBoxSelector1 = new TextBox();
            this.labelSelector1 = new Label();
            this.groupCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownIPAdress)).BeginInit();
            this.tabControlBanks.SuspendLayout();
            this.tabPageBank1.SuspendLayout();
            this.tabControlBank1.SuspendLayout();
            this.tabPageB1C1.SuspendLayout();
            this.groupB1C1Selector.SuspendLayout();
            this.groupB1C1Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C1Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C1Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C1Max)).BeginInit();
            this.tabPageB1C2.SuspendLayout();
            this.groupB1C2Selector.SuspendLayout();
            this.groupB1C2Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C2Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C2Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C2Max)).BeginInit();
            this.tabPageB1C3.SuspendLayout();
            this.groupB1C3Selector.SuspendLayout();
            this.groupB1C3Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C3Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C3Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C3Max)).BeginInit();
            this.tabPageB1C4.SuspendLayout();
            this.groupB1C4Selector.SuspendLayout();
            this.groupB1C4Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C4Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C4Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB1C4Max)).BeginInit();
            this.tabPageBank4.SuspendLayout();
            this.tabControlBank4.SuspendLayout();
            this.tabPageB4C1.SuspendLayout();
            this.groupB4C1Selector.SuspendLayout();
            this.groupB4C1Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C1Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C1Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C1Max)).BeginInit();
            this.tabPageB4C2.SuspendLayout();
            this.groupB4C2Selector.SuspendLayout();
            this.groupB4C2Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C2Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C2Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C2Max)).BeginInit();
            this.tabPageB4C3.SuspendLayout();
            this.groupB4C3Selector.SuspendLayout();
            this.groupB4C3Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C3Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C3Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C3Max)).BeginInit();
            this.tabPageB4C4.SuspendLayout();
            this.groupB4C4Selector.SuspendLayout();
            this.groupB4C4Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C4Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C4Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB4C4Max)).BeginInit();
            this.tabPageBank2.SuspendLayout();
            this.tabControlBank2.SuspendLayout();
            this.tabPageB2C1.SuspendLayout();
            this.groupB2C1Selector.SuspendLayout();
            this.groupB2C1Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C1Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C1Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C1Max)).BeginInit();
            this.tabPageB2C2.SuspendLayout();
            this.groupB2C2Selector.SuspendLayout();
            this.groupB2C2Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C2Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C2Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C2Max)).BeginInit();
            this.tabPageB2C3.SuspendLayout();
            this.groupB2C3Selector.SuspendLayout();
            this.groupB2C3Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C3Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C3Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C3Max)).BeginInit();
            this.tabPageB2C4.SuspendLayout();
            this.groupB2C4Selector.SuspendLayout();
            this.groupB2C4Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C4Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C4Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB2C4Max)).BeginInit();
            this.tabPageBank3.SuspendLayout();
            this.tabControlBank3.SuspendLayout();
            this.tabPageB3C1.SuspendLayout();
            this.groupB3C1Selector.SuspendLayout();
            this.groupB3C1Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C1Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C1Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C1Max)).BeginInit();
            this.tabPageB3C2.SuspendLayout();
            this.groupB3C2Selector.SuspendLayout();
            this.groupB3C2Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C2Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C2Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C2Max)).BeginInit();
            this.tabPageB3C3.SuspendLayout();
            this.groupB3C3Selector.SuspendLayout();
            this.groupB3C3Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C3Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C3Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C3Max)).BeginInit();
            this.tabPageB3C4.SuspendLayout();
            this.groupB3C4Selector.SuspendLayout();
            this.groupB3C4Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C4Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C4Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownB3C4Max)).BeginInit();
            this.tabPageSelector.SuspendLayout();
            this.groupSelector.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupCommon
            // 
            this.groupCommon.Controls.Add(this.labelFiramWareValue);
            this.groupCommon.Controls.Add(this.labelFirmware);
            this.groupCommon.Controls.Add(this.upDownIPAdress);
            this.groupCommon.Controls.Add(this.labelIPAdressPrefix);
            this.groupCommon.Controls.Add(this.labelIPAddress);
            this.groupCommon.Controls.Add(this.textBoxName);
            this.groupCommon.Controls.Add(this.labelName);
            this.groupCommon.Location = new System.Drawing.Point(5, 337);
            this.groupCommon.Name = "groupCommon";
            this.groupCommon.Size = new System.Drawing.Size(480, 67);
            this.groupCommon.TabIndex = 0;
            this.groupCommon.TabStop = false;
            this.groupCommon.Text = "Common";
            // 
            // labelFiramWareValue
            // 
            this.labelFiramWareValue.Location = new System.Drawing.Point(336, 44);
            this.labelFiramWareValue.Name = "labelFiramWareValue";
            this.labelFiramWareValue.Size = new System.Drawing.Size(104, 15);
            this.labelFiramWareValue.TabIndex = 0;
            this.labelFiramWareValue.Text = "Unknown";
            // 
            // labelFirmware
            // 
            this.labelFirmware.Location = new System.Drawing.Point(224, 44);
            this.labelFirmware.Name = "labelFirmware";
            this.labelFirmware.Size = new System.Drawing.Size(104, 15);
            this.labelFirmware.TabIndex = 0;
            this.labelFirmware.Text = "Firmware Version :";
            // 
            // upDownIPAdress
            // 
            this.upDownIPAdress.Location = new System.Drawing.Point(152, 42);
            this.upDownIPAdress.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.upDownIPAdress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownIPAdress.Name = "upDownIPAdress";
            this.upDownIPAdress.Size = new System.Drawing.Size(48, 19);
            this.upDownIPAdress.TabIndex = 99002;
            this.upDownIPAdress.Tag = "";
            this.upDownIPAdress.Value = new decimal(new int[] {
            176,
            0,
            0,
            0});
            // 
            // labelIPAdressPrefix
            // 
            this.labelIPAdressPrefix.Location = new System.Drawing.Point(88, 44);
            this.labelIPAdressPrefix.Name = "labelIPAdressPrefix";
            this.labelIPAdressPrefix.Size = new System.Drawing.Size(64, 15);
            this.labelIPAdressPrefix.TabIndex = 3;
            this.labelIPAdressPrefix.Text = "192.168.0.";
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.Location = new System.Drawing.Point(16, 44);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(72, 15);
            this.labelIPAddress.TabIndex = 2;
            this.labelIPAddress.Text = "IP Address : ";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(56, 15);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(88, 19);
            this.textBoxName.TabIndex = 99001;
            this.textBoxName.Tag = "";
            this.textBoxName.Text = "";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(16, 17);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(40, 14);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name : ";
            // 
            // tabControlBanks
            // 
            this.tabControlBanks.Controls.Add(this.tabPageBank1);
            this.tabControlBanks.Controls.Add(this.tabPageBank2);
            this.tabControlBanks.Controls.Add(this.tabPageBank3);
            this.tabControlBanks.Controls.Add(this.tabPageBank4);
            this.tabControlBanks.Controls.Add(this.tabPageSelector);
            this.tabControlBanks.Location = new System.Drawing.Point(0, 0);
            this.tabControlBanks.Name = "tabControlBanks";
            this.tabControlBanks.SelectedIndex = 0;
            this.tabControlBanks.Size = new System.Drawing.Size(494, 331);
            this.tabControlBanks.TabIndex = 0;
            // 
            // tabPageBank1
            // 
            this.tabPageBank1.Controls.Add(this.tabControlBank1);
            this.tabPageBank1.Location = new System.Drawing.Point(4, 21);
            this.tabPageBank1.Name = "tabPageBank1";
            this.tabPageBank1.Size = new System.Drawing.Size(486, 306);
            this.tabPageBank1.TabIndex = 0;
            this.tabPageBank1.Tag = "Bank 1";
            this.tabPageBank1.Text = "Bank 1";
            // 
            // tabControlBank1
            // 
            this.tabControlBank1.Appearance = TabAppearance.Buttons;
            this.tabControlBank1.Controls.Add(this.tabPageB1C1);
            this.tabControlBank1.Controls.Add(this.tabPageB1C2);
            this.tabControlBank1.Controls.Add(this.tabPageB1C3);
            this.tabControlBank1.Controls.Add(this.tabPageB1C4);
            this.tabControlBank1.Dock = DockStyle.Fill;
            this.tabControlBank1.ItemSize = new Size(96, 20);
            this.tabControlBank1.Location = new System.Drawing.Point(0, 0);
            this.tabControlBank1.Name = "tabControlBank1";
            this.tabControlBank1.SelectedIndex = 0;
            this.tabControlBank1.SizeMode = TabSizeMode.Fixed;
            this.tabControlBank1.Size = new System.Drawing.Size(486, 306);
            this.tabControlBank1.TabIndex = 0;
            // 
            // tabPageB1C1
            // 
            this.tabPageB1C1.Controls.Add(this.groupB1C1Selector);
            this.tabPageB1C1.Controls.Add(this.groupB1C1Control);
            this.tabPageB1C1.Location = new System.Drawing.Point(4, 24);
            this.tabPageB1C1.Name = "tabPageB1C1";
            this.tabPageB1C1.Size = new System.Drawing.Size(478, 278);
            this.tabPageB1C1.TabIndex = 0;
            this.tabPageB1C1.Tag = "Control 1";
            this.tabPageB1C1.Text = "Control 1";
            // 
            // groupB1C1Selector
            // 
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel32);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel32);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel24);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel24);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel16);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel16);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel8);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel8);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel31);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel31);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel23);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel23);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel15);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel15);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel7);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel7);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel30);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel30);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel22);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel22);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel14);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel14);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel6);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel6);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel29);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel29);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel21);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel21);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel13);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel13);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel5);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel5);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel28);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel28);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel20);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel20);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel12);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel12);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel4);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel4);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel27);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel27);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel19);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel19);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel11);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel11);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel3);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel3);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel26);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel26);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel18);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel18);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel10);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel10);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel2);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel2);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel25);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel25);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel17);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel17);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel9);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel9);
            this.groupB1C1Selector.Controls.Add(this.textBoxB1C1Sel1);
            this.groupB1C1Selector.Controls.Add(this.labelB1C1Sel1);
            this.groupB1C1Selector.Enabled = false;
            this.groupB1C1Selector.Location = new System.Drawing.Point(8, 70);
            this.groupB1C1Selector.Name = "groupB1C1Selector";
            this.groupB1C1Selector.Size = new System.Drawing.Size(463, 205);
            this.groupB1C1Selector.TabIndex = 0;
            this.groupB1C1Selector.TabStop = false;
            this.groupB1C1Selector.Text = "Bank Selector";
            // 
            // textBoxB1C1Sel32
            // 
            this.textBoxB1C1Sel32.Location = new System.Drawing.Point(368, 177);
            this.textBoxB1C1Sel32.Name = "textBoxB1C1Sel32";
            this.textBoxB1C1Sel32.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel32.TabIndex = 11232;
            this.textBoxB1C1Sel32.Tag = "";
            this.textBoxB1C1Sel32.Text = "";
            // 
            // labelB1C1Sel32
            // 
            this.labelB1C1Sel32.Location = new System.Drawing.Point(352, 177);
            this.labelB1C1Sel32.Name = "labelB1C1Sel32";
            this.labelB1C1Sel32.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel32.TabIndex = 0;
            this.labelB1C1Sel32.Text = "32";
            this.labelB1C1Sel32.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel24
            // 
            this.textBoxB1C1Sel24.Location = new System.Drawing.Point(256, 177);
            this.textBoxB1C1Sel24.Name = "textBoxB1C1Sel24";
            this.textBoxB1C1Sel24.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel24.TabIndex = 11224;
            this.textBoxB1C1Sel24.Tag = "";
            this.textBoxB1C1Sel24.Text = "";
            // 
            // labelB1C1Sel24
            // 
            this.labelB1C1Sel24.Location = new System.Drawing.Point(240, 177);
            this.labelB1C1Sel24.Name = "labelB1C1Sel24";
            this.labelB1C1Sel24.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel24.TabIndex = 0;
            this.labelB1C1Sel24.Text = "24";
            this.labelB1C1Sel24.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel16
            // 
            this.textBoxB1C1Sel16.Location = new System.Drawing.Point(145, 177);
            this.textBoxB1C1Sel16.Name = "textBoxB1C1Sel16";
            this.textBoxB1C1Sel16.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel16.TabIndex = 11216;
            this.textBoxB1C1Sel16.Tag = "";
            this.textBoxB1C1Sel16.Text = "";
            // 
            // labelB1C1Sel16
            // 
            this.labelB1C1Sel16.Location = new System.Drawing.Point(128, 177);
            this.labelB1C1Sel16.Name = "labelB1C1Sel16";
            this.labelB1C1Sel16.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel16.TabIndex = 0;
            this.labelB1C1Sel16.Text = "16";
            this.labelB1C1Sel16.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel8
            // 
            this.textBoxB1C1Sel8.Location = new System.Drawing.Point(33, 177);
            this.textBoxB1C1Sel8.Name = "textBoxB1C1Sel8";
            this.textBoxB1C1Sel8.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel8.TabIndex = 11208;
            this.textBoxB1C1Sel8.Tag = "";
            this.textBoxB1C1Sel8.Text = "";
            // 
            // labelB1C1Sel8
            // 
            this.labelB1C1Sel8.Location = new System.Drawing.Point(16, 177);
            this.labelB1C1Sel8.Name = "labelB1C1Sel8";
            this.labelB1C1Sel8.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel8.TabIndex = 0;
            this.labelB1C1Sel8.Text = "8";
            this.labelB1C1Sel8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel31
            // 
            this.textBoxB1C1Sel31.Location = new System.Drawing.Point(368, 155);
            this.textBoxB1C1Sel31.Name = "textBoxB1C1Sel31";
            this.textBoxB1C1Sel31.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel31.TabIndex = 11231;
            this.textBoxB1C1Sel31.Tag = "";
            this.textBoxB1C1Sel31.Text = "";
            // 
            // labelB1C1Sel31
            // 
            this.labelB1C1Sel31.Location = new System.Drawing.Point(352, 155);
            this.labelB1C1Sel31.Name = "labelB1C1Sel31";
            this.labelB1C1Sel31.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel31.TabIndex = 0;
            this.labelB1C1Sel31.Text = "31";
            this.labelB1C1Sel31.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel23
            // 
            this.textBoxB1C1Sel23.Location = new System.Drawing.Point(256, 155);
            this.textBoxB1C1Sel23.Name = "textBoxB1C1Sel23";
            this.textBoxB1C1Sel23.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel23.TabIndex = 11223;
            this.textBoxB1C1Sel23.Tag = "";
            this.textBoxB1C1Sel23.Text = "";
            // 
            // labelB1C1Sel23
            // 
            this.labelB1C1Sel23.Location = new System.Drawing.Point(240, 155);
            this.labelB1C1Sel23.Name = "labelB1C1Sel23";
            this.labelB1C1Sel23.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel23.TabIndex = 0;
            this.labelB1C1Sel23.Text = "23";
            this.labelB1C1Sel23.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel15
            // 
            this.textBoxB1C1Sel15.Location = new System.Drawing.Point(145, 155);
            this.textBoxB1C1Sel15.Name = "textBoxB1C1Sel15";
            this.textBoxB1C1Sel15.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel15.TabIndex = 11215;
            this.textBoxB1C1Sel15.Tag = "";
            this.textBoxB1C1Sel15.Text = "";
            // 
            // labelB1C1Sel15
            // 
            this.labelB1C1Sel15.Location = new System.Drawing.Point(128, 155);
            this.labelB1C1Sel15.Name = "labelB1C1Sel15";
            this.labelB1C1Sel15.Size = new System.Drawing.Size(24, 19);
            this.labelB1C1Sel15.TabIndex = 0;
            this.labelB1C1Sel15.Text = "15";
            this.labelB1C1Sel15.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel7
            // 
            this.textBoxB1C1Sel7.Location = new System.Drawing.Point(33, 155);
            this.textBoxB1C1Sel7.Name = "textBoxB1C1Sel7";
            this.textBoxB1C1Sel7.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel7.TabIndex = 11207;
            this.textBoxB1C1Sel7.Tag = "";
            this.textBoxB1C1Sel7.Text = "";
            // 
            // labelB1C1Sel7
            // 
            this.labelB1C1Sel7.Location = new System.Drawing.Point(16, 155);
            this.labelB1C1Sel7.Name = "labelB1C1Sel7";
            this.labelB1C1Sel7.Size = new System.Drawing.Size(16, 19);
            this.labelB1C1Sel7.TabIndex = 0;
            this.labelB1C1Sel7.Text = "7";
            this.labelB1C1Sel7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxB1C1Sel30
            // 
            this.textBoxB1C1Sel30.Location = new System.Drawing.Point(368, 133);
            this.textBoxB1C1Sel30.Name = "textBoxB1C1Sel30";
            this.textBoxB1C1Sel30.Size = new System.Drawing.Size(72, 19);
            this.textBoxB1C1Sel30.TabIndex = 11230;
        }
    }
}
