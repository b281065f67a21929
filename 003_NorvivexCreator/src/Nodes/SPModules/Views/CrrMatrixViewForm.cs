/*
 * Shows a CRR node's routing matrix as a grid: inputs run down the left, outputs run across the
 * top, and one button sits at each input/output pair. A button's background shows whether that
 * crosspoint is on, and its text shows the level through the property's converter. The constructor
 * builds the whole layout and then adds a Default Settings button. Right-clicking a crosspoint
 * opens a vertical slider, which is built once and cached; clicks elsewhere, scrolling, the mouse
 * wheel or lost focus hide it. Property names such as crrMatrixCrossPoint{in}_{out} are parsed
 * back into grid indices, and out 0 means the mute selection column. Any edit sets
 * crrMatrixEdited, and that flag enables the restore button.
 */
using Norvivex.Creator.Converters;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public class CrrMatrixViewForm : AbstractForm
    {
        #region Variables
        /// <summary>
        /// Pixel sizes for the layout. The code uses a literal pitch of 50 per column (48 wide plus
        /// a 2 px gap), adds 8 px after every fourth column and 6 px after every fourth row; for
        /// example, output index 5 sits at x = 2 + 250 + 8 = 260.
        /// </summary>
        protected const int BorderPadding = 12;
        protected const int ControlGroupSize = 4;
        protected const int FormPadding = 2;
        protected const int GroupHeightPadding = 6;
        protected const int GroupWidthPadding = 8;
        protected const int HeaderLabelHeight = 22;
        protected const int PointButtonWidth = 48;
        protected const int PointButtonHeight = 20;
        protected const int TextBoxHeight = 20;
        private const int BaseHeight = 160;
        private const int BaseWidth = 138;
        private const int LabelInWidth = 24;
        private const int TextBoxOutWidth = 48;
        protected const int LabelHeight = 18;
        protected const int TextBoxInWidth = 76;

        protected Label labelIn = null;
        protected Label labelOut = null;
        protected List<Label> labelInNum = null;
        protected List<Label> labelOutNum = null;
        protected Panel panelPoint = null;
        protected Panel panelInLabel = null;
        protected Panel panelOutLabel = null;
        protected Panel panelInText = null;
        protected Panel panelOutText = null;
        protected Panel panelVolumeAndMuteSelection = null;
        protected Panel panelMasterVolume = null;
        protected List<TextBox> textBoxIn = null;
        protected List<TextBox> textBoxOut = null;
        private List<Button> buttonPoint = null;
        private TrackBar currentTrackBar = null;
        public List<TextBox> TextBoxMasterVolume = null;
        public List<TextBox> TextBoxMicMixVolume = null;
        public List<TextBox> TextBoxNonMicMixVolume = null;
        public List<TextBox> TextBoxMuteSelection = null;

        /// <summary>
        /// OutCount is set to one less than the node's CountOfCrrMatrixOutput in
        /// InitializeComponent.
        /// </summary>
        private int InCount = 0; //input数:面に表示するものが対象
        private int OutCount = 0; //output数:面に表示するものが対象

        /// <summary>
        /// The alpha of 85 tints an active crosspoint button blue while its text stays readable.
        /// </summary>
        protected readonly Color ColorCrosspointActive = Color.FromArgb(85, Color.Blue);
        protected readonly Color ColorVolumeActive = Color.FromArgb(150, 151, 234);
        protected readonly Color ColorLightGreen = Color.FromArgb(165, 225, 165);
        protected readonly Color ColorLightRed = Color.FromArgb(255, 200, 140);
        protected readonly Color ColorGreen = Color.FromArgb(35, 177, 77);
        protected readonly Color ColorRed = Color.FromArgb(237, 27, 36);
        protected readonly Color ColorTransparent = Color.Transparent;
        protected readonly Font FontSansSerif = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        protected readonly Font FontLarge = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        protected readonly Font FontSmall = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// Keyed by level property name (crrMatrixLevel{in}_{out}); InitTrackBar fills it on the
        /// first right-click of a crosspoint, and later clicks reuse the slider.
        /// </summary>
        private Dictionary<string, TrackBar> trackBarMap = new Dictionary<string, TrackBar>();
        private Button defaultSettingsButton = new Button();

        #endregion
        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because it clears panelBody.Controls;
        /// CreateDefaultButton comes last so the cleared panel does not drop the new button.
        /// </summary>
        public CrrMatrixViewForm(Nodes.CRR ownerNode) : base(ownerNode, true)
        {
            this.SuppressButtonImageLoad = true;
            this.InitializeComponent();
            this.InitializeGUIComponents();

            // Removing the handler before adding it keeps a single subscription; a mouse press on
            // the header or body hides any open slider.
            this.panelHeader.MouseDown -= this.OnControlMouseUp;
            this.panelHeader.MouseDown += this.OnControlMouseUp;
            this.panelBody.MouseDown -= this.OnControlMouseUp;
            this.panelBody.MouseDown += this.OnControlMouseUp;

            CreateDefaultButton();
        }

        #endregion
        #region Properties
        /// <summary>
        /// Null when the owner node is not a CRR; InitializeComponent and the title/label updates
        /// return early in that case.
        /// </summary>
        public Nodes.CRR Node
        {
            get { return this.OwnerNode as Nodes.CRR; }
        }
        #endregion
        #region Class Methods
        /// <summary>
        /// Returns false for null or empty strings, so controls without a string Tag fall through
        /// to the base initialization.
        /// </summary>
        private static bool EndsWith(string s, string value)
        {
            return !string.IsNullOrEmpty(s) && s.EndsWith(value);
        }
        #endregion
        #region Base Class Methods
        /// <summary>
        /// Text boxes tagged ..._0 belong to the mute selection column: they skip the base
        /// initialization and show ON/OFF instead. Sliders stay hidden, buttons get a mouse-up
        /// handler that opens a slider on right-click, and labels, text boxes and panels close the
        /// slider on mouse press.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            if (control is TextBox && EndsWith(control.Tag as string, "_0")) {
                //ミュート選択列の初期表示
                TextBox tb = (TextBox)control;
                this.UpdateMuteSelectionTextBox(tb);
            }
            else {
                base.InitializeGUIComponents(control);
            }

            // Sliders stay invisible until OnButtonMouseUp shows one.
            if (control is TrackBar) {
                control.Visible = false;
            }
            else if (control is Button) {
                control.MouseUp -= this.OnButtonMouseUp;
                control.MouseUp += this.OnButtonMouseUp;
            }
            else if(control is Label) {
                control.MouseDown -= this.OnControlMouseUp;
                control.MouseDown += this.OnControlMouseUp;
            }
            else if (control is TextBox) {
                control.MouseDown -= this.OnControlMouseUp;
                control.MouseDown += this.OnControlMouseUp;
            }
            else if (control is Panel) {
                control.MouseDown -= this.OnControlMouseUp;
                control.MouseDown += this.OnControlMouseUp;
            }
        }
        #endregion

        #region TraceMethod
        private void CreateDefaultButton()
        {
            this.defaultSettingsButton.Name = "DefaultSettingsButton";
            this.defaultSettingsButton.Location = new System.Drawing.Point(11, 33);
            this.defaultSettingsButton.Size = new System.Drawing.Size(101, 20);
            this.defaultSettingsButton.Text = "Default Settings";
            // The button is only usable after the matrix has been edited; OnPropertyChanged keeps
            // this in sync later.
            this.defaultSettingsButton.Enabled = (bool)Node.GetProperty("crrMatrixEdited").GetValue();

            this.defaultSettingsButton.Click += RestoreDefaultValues;

            this.panelBody.Controls.Add(this.defaultSettingsButton);
        }
        /// <summary>
        /// Builds every panel and control from the node's counts. The input column skips left ports
        /// whose type is in ExcludeLeftPortType. Crosspoint buttons are stored row-major at j +
        /// i*OutCount and tagged crrMatrixCrossPoint{i+1}_{j+1}. Master volume boxes are made only
        /// for outputs before the first Aux port. The window is sized to its content but capped at
        /// 70% of screen height and 60% of screen width, plus 50 px; with InCount 8 the content
        /// height is 160 + 176 + 6 = 342.
        /// </summary>
        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            if (this.Node == null)
            {
                return;
            }
            Nodes.CRR node = this.Node;
            this.InCount = node.CountOfCrrMatrixInput;
            this.OutCount = node.CountOfCrrMatrixOutput - 1;
            this.UpdateTitleText();
            this.UpdateLabelText();
            this.panelBody.Controls.Clear();
            this.panelBody.AutoScroll = true;

            this.panelBody.Scroll -= PanelBody_Scroll;
            this.panelBody.Scroll += PanelBody_Scroll;
            this.panelBody.MouseWheel -= PanelBody_MouseWheel;
            this.panelBody.MouseWheel += PanelBody_MouseWheel;

            this.panelInLabel = new Panel();
            this.panelOutLabel = new Panel();
            this.labelIn = new Label();
            this.labelOut = new Label();
            this.panelInText = new Panel();
            this.panelOutText = new Panel();
            this.panelVolumeAndMuteSelection = new Panel();
            this.panelMasterVolume = new Panel();
            this.labelInNum = new List<Label>(InCount);
            this.labelOutNum = new List<Label>(OutCount);
            this.textBoxIn = new List<TextBox>(InCount);
            this.textBoxOut = new List<TextBox>(OutCount);
            this.TextBoxMasterVolume = new List<TextBox>();
            this.TextBoxMicMixVolume = new List<TextBox>();
            this.TextBoxNonMicMixVolume = new List<TextBox>();
            this.TextBoxMuteSelection = new List<TextBox>();
            this.panelPoint = new Panel();
            this.buttonPoint = new List<Button>(InCount * OutCount);
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelPoint.SuspendLayout();
            this.SuspendLayout();


            this.panelBody.Controls.Add(this.panelPoint);
            this.panelBody.Controls.Add(this.labelIn);
            this.panelBody.Controls.Add(this.labelOut);
            this.panelBody.Controls.Add(this.panelOutText);
            this.panelBody.Controls.Add(this.panelInText);
            this.panelBody.Controls.Add(this.panelOutLabel);
            this.panelBody.Controls.Add(this.panelInLabel);
            this.panelBody.Controls.Add(this.panelVolumeAndMuteSelection);
            this.panelBody.Controls.Add(this.panelMasterVolume);


            //panelInTextは左の水色部分
            this.panelInText.Location = new System.Drawing.Point(BorderPadding, 100);
            this.panelInText.Name = "panelInText";
            this.panelInText.Size = new System.Drawing.Size(TextBoxInWidth, FormPadding + HeaderLabelHeight * InCount + (InCount - 1)/4*GroupHeightPadding);
            this.panelInText.TabIndex = 1;

            this.panelInText.LostFocus -= OnTrackBarLostFocus;
            this.panelInText.LostFocus += OnTrackBarLostFocus;

            var lockSigWidth = 0;
            var inSideStartHeight = 88;
            var outSideStartWidth = 116;
            var outSideLabelWidth = 114;
            var panelOutHeight = 0;
            // ロック、シグ、Vol、Masterのチェックボックス
            lockSigWidth = 52;
            panelOutHeight = 20;

            panelVolumeAndMuteSelection.Location = new System.Drawing.Point(panelInText.Location.X + panelInText.Width + 2, 100);
            panelVolumeAndMuteSelection.Name = "panelVolumeAndMuteSelection";
            panelVolumeAndMuteSelection.Size = new System.Drawing.Size(50, panelInText.Height);
            panelVolumeAndMuteSelection.TabIndex = 1;

            this.labelIn.BackColor = this.ColorLightGreen;
            this.labelIn.Font = this.FontSansSerif;
            this.labelIn.Location = new System.Drawing.Point(BorderPadding, TextBoxInWidth);
            this.labelIn.Name = "labelIn";
            this.labelIn.Size = new System.Drawing.Size(100 + lockSigWidth, HeaderLabelHeight);
            this.labelIn.Text = " In:";
            this.labelIn.TextAlign = ContentAlignment.MiddleLeft;

            this.labelIn.LostFocus -= this.OnTrackBarLostFocus;
            this.labelIn.LostFocus += this.OnTrackBarLostFocus;

            //panelInLabelは左の水部分
            this.panelInLabel.Location = new System.Drawing.Point(inSideStartHeight + lockSigWidth, 100);
            this.panelInLabel.Name = "panelInLabel";
            this.panelInLabel.Size = new System.Drawing.Size(LabelInWidth, HeaderLabelHeight * InCount + (InCount - 1)/4*GroupHeightPadding);

            this.panelOutLabel.Location = new System.Drawing.Point(outSideLabelWidth + lockSigWidth, TextBoxInWidth);
            this.panelOutLabel.Name = "panelOutLabel";
            this.panelOutLabel.Size = new System.Drawing.Size(OutCount * 50 + (OutCount - 1) / 4 * GroupWidthPadding, HeaderLabelHeight);

            this.labelOut.BackColor = this.ColorLightRed;
            this.labelOut.Font = this.FontSansSerif;
            this.labelOut.Location = new System.Drawing.Point(outSideStartWidth + lockSigWidth, BorderPadding);
            this.labelOut.Name = "labelOut";
            //labelOutの最後に必要な2pxを引く
            this.labelOut.Size = new System.Drawing.Size(OutCount * 50 + (OutCount - 1) / 4 * GroupWidthPadding - 2, HeaderLabelHeight);
            this.labelOut.Text = "Out:";
            this.labelOut.TextAlign = ContentAlignment.MiddleCenter;

            this.labelOut.LostFocus -= this.OnTrackBarLostFocus;
            this.labelOut.LostFocus += this.OnTrackBarLostFocus;

            this.panelOutText.Location = new System.Drawing.Point(outSideLabelWidth + lockSigWidth, 34);
            this.panelOutText.Name = "panelOutText";
            this.panelOutText.Size = new System.Drawing.Size(this.panelOutLabel.Width, panelOutHeight);
            this.panelOutText.TabIndex = 10;

            this.panelMasterVolume.Location = new System.Drawing.Point(outSideLabelWidth + lockSigWidth, 54);
            this.panelMasterVolume.Name = "panelMasterVolume";
            this.panelMasterVolume.Size = new System.Drawing.Size(this.panelOutLabel.Width, panelOutHeight);
            this.panelMasterVolume.TabIndex = 10;

            //panelPointは横垂直線も含めた値が入ってくるエリア
            this.panelPoint.Location = new System.Drawing.Point(outSideLabelWidth + lockSigWidth, 100);
            this.panelPoint.Name = "panelPoint";
            this.panelPoint.Size = new System.Drawing.Size(OutCount * 50 + (OutCount - 1) / 4 * GroupWidthPadding, HeaderLabelHeight * InCount + (InCount - 1) / 4 * GroupHeightPadding);


            // Label の Propaty 名
            string propertyStr = Node.CreateCrrMatrixOutputLabelPropNames(Node.Wizard);
            string[] propertyArr = propertyStr.Split(',');

            //Out数のlabel&textBoxをpanelに作成
            for (int i = 0; i < OutCount; i++)
            {
                int labelNum = i + 1;
                this.labelOutNum.Add(new Label());
                this.labelOutNum[i].Name = $"labelOut{labelNum}";
                this.labelOutNum[i].Size = new System.Drawing.Size(PointButtonWidth, HeaderLabelHeight);
                this.labelOutNum[i].Location = new System.Drawing.Point(FormPadding + 50 * i + i / 4 * GroupWidthPadding, 0);
                this.labelOutNum[i].Text = labelNum.ToString();
                this.labelOutNum[i].TextAlign = ContentAlignment.MiddleCenter;
                this.labelOutNum[i].BackColor = ColorLightRed;

                this.panelOutLabel.Controls.Add(labelOutNum[i]);

                //Master Volume
                if (i < Node.FindFirstIndexByTypeFromRightPorts(Nodes.CRR.CrrPortType.Aux))
                {
                    this.TextBoxMasterVolume.Add(new TextBox());
                    this.TextBoxMasterVolume[i].Name = $"textBoxMasterVolume{labelNum}";
                    this.TextBoxMasterVolume[i].Size = new System.Drawing.Size(PointButtonWidth, TextBoxHeight);
                    this.TextBoxMasterVolume[i].Location = new System.Drawing.Point(FormPadding + 50 * i + i / 4 * GroupWidthPadding, FormPadding);
                    this.TextBoxMasterVolume[i].TextAlign = HorizontalAlignment.Center;
                    this.TextBoxMasterVolume[i].Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.TextBoxMasterVolume[i].ReadOnly = true;
                    this.TextBoxMasterVolume[i].Tag = "masterVolume";
                    this.TextBoxMasterVolume[i].TabStop = false;
                    this.UpdateBgColorOfTextBox(TextBoxMasterVolume[i], (bool)Node.GetProperty("masterMute").GetValue());

                    this.panelMasterVolume.Controls.Add(TextBoxMasterVolume[i]);
                }

                //Out TextBox 作成
                this.textBoxOut.Add(new TextBox());
                this.textBoxOut[i].Name = $"textBoxOut{labelNum}";
                this.textBoxOut[i].Tag = propertyArr[i];
                this.textBoxOut[i].Size = new System.Drawing.Size(PointButtonWidth, TextBoxHeight);
                this.textBoxOut[i].Location = new System.Drawing.Point(FormPadding + 50 * i + i / 4 * GroupWidthPadding, FormPadding);
                this.textBoxOut[i].TextAlign = HorizontalAlignment.Center;
                this.textBoxOut[i].Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.textBoxOut[i].ReadOnly = true;
                this.textBoxOut[i].TabStop = false;

                this.panelOutText.Controls.Add(textBoxOut[i]);
            }


            int currentIndexOfLeftPorts = 0;
            //Input数のLabel&Textboxをpanelに作成 
            for (int i = 0; i < InCount; i++)
            {
                int labelNum = i + 1;
                this.textBoxIn.Add(new TextBox());
                this.textBoxIn[i].Name = $"textBoxIn{labelNum}";
                this.textBoxIn[i].Size = new System.Drawing.Size(TextBoxInWidth, TextBoxHeight);
                this.textBoxIn[i].Location = new System.Drawing.Point(0, FormPadding + HeaderLabelHeight * i + i / 4 * GroupHeightPadding);
                this.textBoxIn[i].TextAlign = HorizontalAlignment.Right;
                this.textBoxIn[i].TabIndex = i;
                this.textBoxIn[i].ReadOnly = true;
                this.textBoxIn[i].TabStop = false;
                //wizard表示小さいから表示ないのは除く
                Nodes.CRR.CrrIOInfo info = Node.GetLeftPortInfo(currentIndexOfLeftPorts);
                while (info != null && Node.ExcludeLeftPortType.Contains(info.PortType)) {
                    currentIndexOfLeftPorts += 1;
                    info = Node.GetLeftPortInfo(currentIndexOfLeftPorts);
                }
                var tag = $"leftPortLabel{currentIndexOfLeftPorts + 1}";
                this.textBoxIn[i].Tag = tag;

                currentIndexOfLeftPorts += 1;
                this.panelInText.Controls.Add(textBoxIn[i]);

                // ロック、シグ、Volume, mute Selection 生成
                Nodes.CRR.CrrIOInfo inInfo = Node.GetCrrMatrixInputInfo(i);
                if (inInfo != null) {
                    if (inInfo.PortType == Nodes.CRR.CrrPortType.Mic
                        || inInfo.PortType == Nodes.CRR.CrrPortType.MicsMix) {
                        //Mic Volume
                        this.TextBoxMicMixVolume.Add(new TextBox());
                        var micVol = this.TextBoxMicMixVolume.Count - 1;
                        this.TextBoxMicMixVolume[micVol].Name = $"TextBoxMicsVolume{labelNum}";
                        this.TextBoxMicMixVolume[micVol].Size = new System.Drawing.Size(PointButtonWidth, TextBoxHeight);
                        this.TextBoxMicMixVolume[micVol].Location = new System.Drawing.Point(0, FormPadding + HeaderLabelHeight * i + i / 4 * GroupHeightPadding);
                        this.TextBoxMicMixVolume[micVol].TextAlign = HorizontalAlignment.Center;
                        this.TextBoxMicMixVolume[micVol].Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        this.TextBoxMicMixVolume[micVol].ReadOnly = true;
                        this.TextBoxMicMixVolume[micVol].Tag = "micMixLevel";
                        this.TextBoxMicMixVolume[micVol].TabStop = false;
                        this.UpdateBgColorOfTextBox(TextBoxMicMixVolume[micVol], (bool)Node.GetProperty("micMixMute").GetValue());

                        if (inInfo.PortType == Nodes.CRR.CrrPortType.Mic) {
                            this.TextBoxMicMixVolume[micVol].Name = $"TextBoxPreMicsVolume{labelNum}";
                            this.TextBoxMicMixVolume[micVol].Tag = "preAecMicsLevel";
                            this.UpdateBgColorOfTextBox(TextBoxMicMixVolume[micVol], (bool)Node.GetProperty("preAecMicsMute").GetValue());
                        }
                        this.panelVolumeAndMuteSelection.Controls.Add(TextBoxMicMixVolume[micVol]);
                    }
                    if (inInfo.PortType == Nodes.CRR.CrrPortType.Program
                        || inInfo.PortType == Nodes.CRR.CrrPortType.FarEndIn) {
                        //non Mic Input Volume
                        this.TextBoxNonMicMixVolume.Add(new TextBox());
                        var nonMicVol = this.TextBoxNonMicMixVolume.Count - 1;
                        this.TextBoxNonMicMixVolume[nonMicVol].Name = $"TextBoxNonMicsVolume{labelNum}";
                        this.TextBoxNonMicMixVolume[nonMicVol].Size = new System.Drawing.Size(PointButtonWidth, TextBoxHeight);
                        this.TextBoxNonMicMixVolume[nonMicVol].Location = new System.Drawing.Point(0, FormPadding + HeaderLabelHeight * i + i / 4 * GroupHeightPadding);
                        this.TextBoxNonMicMixVolume[nonMicVol].TextAlign = HorizontalAlignment.Center;
                        this.TextBoxNonMicMixVolume[nonMicVol].Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        this.TextBoxNonMicMixVolume[nonMicVol].ReadOnly = true;
                        this.TextBoxNonMicMixVolume[nonMicVol].Tag = "programMixLevel";
                        this.TextBoxNonMicMixVolume[nonMicVol].TabStop = false;
                        this.UpdateBgColorOfTextBox(TextBoxNonMicMixVolume[nonMicVol], (bool)Node.GetProperty("programMixMute").GetValue());

                        this.panelVolumeAndMuteSelection.Controls.Add(TextBoxNonMicMixVolume[nonMicVol]);
                    }

                    //ミュート選択列
                    this.TextBoxMuteSelection.Add(new TextBox());
                    var muteIndex = this.TextBoxMuteSelection.Count - 1;
                    this.TextBoxMuteSelection[muteIndex].Name = $"TextBoxMuteSelection{labelNum}_0";
                    this.TextBoxMuteSelection[muteIndex].Tag = $"crrMatrixCrossPoint{labelNum}_0";
                    this.TextBoxMuteSelection[muteIndex].Size = new System.Drawing.Size(PointButtonWidth, TextBoxHeight);
                    this.TextBoxMuteSelection[muteIndex].Location = new System.Drawing.Point(0, FormPadding + HeaderLabelHeight * i + i / 4 * GroupHeightPadding);
                    this.TextBoxMuteSelection[muteIndex].TabIndex = 4 + i * OutCount;
                    this.TextBoxMuteSelection[muteIndex].Font = this.FontSmall;
                    this.TextBoxMuteSelection[muteIndex].TextAlign = HorizontalAlignment.Center;
                    this.TextBoxMuteSelection[muteIndex].ForeColor = Color.White;
                    this.TextBoxMuteSelection[muteIndex].TabStop = false;
                    this.TextBoxMuteSelection[muteIndex].ReadOnly = true;
                    this.panelVolumeAndMuteSelection.Controls.Add(TextBoxMuteSelection[muteIndex]);

                    labelInNum.Add(new Label());
                    labelInNum[i].Name = $"labelIn{labelNum}";
                    labelInNum[i].Size = new System.Drawing.Size(LabelInWidth, TextBoxHeight);
                    labelInNum[i].Location = new System.Drawing.Point(0, FormPadding + HeaderLabelHeight * i + i / 4 * GroupHeightPadding);
                    labelInNum[i].Text = labelNum.ToString();
                    labelInNum[i].TextAlign = ContentAlignment.MiddleCenter;
                    labelInNum[i].BackColor = ColorLightGreen;

                    this.panelInLabel.Controls.Add(labelInNum[i]);

                    //ボタンを追加
                    for (int j = 0; j < OutCount; j++)
                    {
                        int outNum = j + 1;
                        int number = j + i * OutCount;
                        buttonPoint.Add(new Button());
                        buttonPoint[number].Name = $"buttonPoint{labelNum}_{outNum}";
                        buttonPoint[number].Tag = $"crrMatrixCrossPoint{labelNum}_{outNum}";
                        buttonPoint[number].Size = new System.Drawing.Size(PointButtonWidth, TextBoxHeight);
                        buttonPoint[number].Location = new System.Drawing.Point(FormPadding + j * 50 + j / 4 * 8, FormPadding + i * HeaderLabelHeight + i / 4 * GroupHeightPadding);
                        buttonPoint[number].TabIndex = 3 + j + i * OutCount;
                        buttonPoint[number].Font = this.FontSmall;
                        buttonPoint[number].TextAlign = ContentAlignment.MiddleCenter;
                        buttonPoint[number].Click += SetMatrixEditedEvent;

                        ToolTip tt = new ToolTip();
                        tt.InitialDelay = 100;
                        var inValue = String.Empty;
                        var outValue = String.Empty;
                        CreatorProperty prop = Node.GetProperty(tag);
                        if (prop != null){
                            inValue = prop.GetValue().ToString();
                        }
                        CreatorProperty prop2 = Node.GetProperty(propertyArr[j]);
                        if (prop2 != null) {
                            outValue = prop2.GetValue().ToString();
                        }
                        tt.SetToolTip(buttonPoint[number], inValue + ", " + outValue);

                        this.UpdateCrossPointButton(new int[] { i, j }, (bool)Node.GetProperty(buttonPoint[number].Tag as string).GetValue());

                        var lvPropName = $"crrMatrixLevel{i + 1}_{j + 1}";
                        CreatorProperty lvProp = OwnerNode.GetProperty(lvPropName);
                        this.SetConverter(lvProp);
                        if (lvProp.Converter != null)
                        {
                            this.buttonPoint[number].Text = lvProp.Converter.ConvertToString(lvProp.GetValue());
                        }
                        this.UpdateButtonFont(this.buttonPoint[number]);

                        this.panelPoint.Controls.Add(buttonPoint[number]);
                    }
                }
            }

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(918, 620);

            this.Name = "CrrMatrixViewForm";
            this.Text = "CrrMatrixViewForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelInLabel.ResumeLayout(false);
            this.panelOutLabel.ResumeLayout(false);
            this.panelPoint.ResumeLayout(false);
            this.ResumeLayout(false);


            //WindowSizeの調整
            int ctrlHeight = BaseHeight + InCount * HeaderLabelHeight + (InCount - 1) / 4 * GroupHeightPadding;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height / 10 * 7;
            this.Height = (screenHeight < ctrlHeight) ? screenHeight : ctrlHeight;

            int ctrlWidth = BaseWidth + OutCount * 50 + (OutCount - 1) / 4 * GroupWidthPadding;
            double screenWidth = Screen.PrimaryScreen.Bounds.Width / 10 * 6;
            this.Width = (screenWidth < ctrlWidth) ? (int)screenWidth : ctrlWidth;
            this.Width += 50;// Lock & Sigの分が広くなるので


        }
        /// <summary>
        /// Both indexes are 1-based. The slider is tagged with the level property name, and its
        /// bottom edge is placed on the top edge of the crosspoint button.
        /// </summary>
        private TrackBar CreateTrackBar(int inIndex, int outIndex)
        {
            string crosspointPropName = $"crrMatrixCrossPoint{inIndex}_{outIndex}";
            string levelPropaPropName = $"crrMatrixLevel{inIndex}_{outIndex}";

            TrackBar tb = new TrackBar();
            tb.Tag = levelPropaPropName;
            tb.BackColor = Color.Lavender;
            tb.Orientation = Orientation.Vertical;
            tb.AutoSize = false;
            tb.Visible = false;

            // CrossPointスライダーの配置の整理
            Button button = FindCrossPointButton(crosspointPropName);
            // When no button carries the tag, the slider keeps its default size and position.
            if (button != null) {

                // Height grows with the input row: input 1 gets 100, input 2 gets 115, and input 3
                // or later gets 130.
                tb.Width = button.Width;
                // CrossPointの入力件数によって、スライダーの長さを調整する
                if (inIndex > 2) {
                    tb.Height = 130;
                } else if (inIndex > 1) {
                    tb.Height = 115;
                } else {
                    tb.Height = 100;
                }

                // The slider lives on the form itself, so the panelHeader height is added to the
                // button's position inside its panel.
                tb.Left = button.Parent.Left + button.Left;
                tb.Top = this.panelHeader.Height+ button.Parent.Top + button.Top - tb.Height;
            }

            // フォーカスが外れたら閉じる
            tb.LostFocus -= this.OnTrackBarLostFocus;
            // Losing focus hides the slider, just as a click elsewhere does.
            tb.LostFocus += this.OnTrackBarLostFocus;

            return tb;
        }

        /// <summary>
        /// Returns null when FindControl finds nothing for the tag or the match is not a Button.
        /// </summary>
        private Button FindCrossPointButton(string propName)
        {
            return this.FindControl(propName) as Button;
        }

        /// <summary>
        /// Walks every 1-based input/output pair, flips each crosspoint, and swaps each level
        /// between 0 and -i. Afterwards it redraws the port shape and refreshes the property grid
        /// once.
        /// </summary>
        private void ForTest(object sender, EventArgs args)
        {
            for (int i = 1; i <= Node.InputCount; i++) {
                for (int j = 1; j <= Node.OutputCount; j++) {
                    CreatorProperty crossPointPropa = Node.GetProperty(string.Format("crrMatrixCrossPoint{0}_{1}", i, j));
                    bool boolValue = (bool)crossPointPropa.GetValue();
                    crossPointPropa.SetValue(!boolValue, true, false, false, true);

                    CreatorProperty levelPropa = Node.GetProperty(string.Format("crrMatrixLevel{0}_{1}", i, j));
                    if ((double)levelPropa.GetValue() != 0) {
                        levelPropa.SetValue(0.0, true, false, false, true);
                    } else {
                        // For input 3, "-3" parses to -3.0.
                        levelPropa.SetValue(double.Parse("-" + i), true, false, false, true);
                    }
                }
            }

            Node.UpdatePortShape();

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(OwnerNode);
        }

        /// <summary>
        /// Brought to front so the slider draws above panelBody; passing it through
        /// InitializeGUIComponents keeps it hidden.
        /// </summary>
        private void InitTrackBar(int inIndex, int outIndex)
        {
            TrackBar tb = this.CreateTrackBar(inIndex, outIndex);
            this.Controls.Add(tb);
            tb.BringToFront();
            this.InitializeGUIComponents(tb);

            // tbに値をセットする
            CreatorProperty levelPropa = OwnerObject.GetProperty(tb.Tag as string);
            // Limits are scaled by 100 because TrackBar works in integers. For example, step 0.5
            // gives SmallChange 50 and LargeChange 250, and max 10 with min -60 gives
            // TickFrequency (1000 + 6000) / 10 = 700.
            if (levelPropa.LimitProperty != null && levelPropa.LimitProperty.Max != null && levelPropa.LimitProperty.Min != null && levelPropa.LimitProperty.Step != null) {
                double max = double.Parse(levelPropa.LimitProperty.Max.ToString()) * 100;
                double min = double.Parse(levelPropa.LimitProperty.Min.ToString()) * 100;
                double step = double.Parse(levelPropa.LimitProperty.Step.ToString()) * 100;


                tb.SmallChange = (int)step; // マウスホイールの挙動
                tb.LargeChange = tb.SmallChange * 5; // PageUp/PageDownキーの挙動

                int splitNumber = (int)((Math.Abs(max) + Math.Abs(min)) / 10);
                tb.TickFrequency = splitNumber;
            }

            // The slider is cached whether or not the limits were complete.
            trackBarMap[tb.Tag.ToString()] = tb;
        }

        /// <summary>
        /// Hiding also forgets the current slider, so the next right-click starts fresh; showing
        /// does nothing when no slider is current.
        /// </summary>
        private void SetCurrentTrackBarVisibility(bool visible)
        {
            if (currentTrackBar != null) {
                currentTrackBar.Visible = visible;
            }
            if (!visible) {
                currentTrackBar = null;
            }
        }

        private void UpdateButtonFont(Button button)
        {
            //ButtonのText = -∞ のときフォントサイズを変更
            button.Font = (button.Text.Equals("-∞")) ? this.FontLarge : this.FontSmall;
        }

        /// <summary>
        /// crossPoint holds the zero-based {input, output}; with OutCount 8, {1, 2} maps to button
        /// 10.
        /// </summary>
        private void UpdateCrossPointButton(int[] crossPoint, bool value)
        {
            buttonPoint[crossPoint[1] + crossPoint[0] * OutCount].BackColor = value ? ColorCrosspointActive : ColorTransparent;
        }

        /// <summary>
        /// Green with ON or red with OFF, read from the bool property named by the box's Tag;
        /// Refresh repaints it at once.
        /// </summary>
        private void UpdateMuteSelectionTextBox(TextBox textBox)
        {
            bool value = (bool)Node.GetProperty(textBox.Tag as string).GetValue();
            textBox.BackColor = (value) ? ColorGreen : ColorRed;
            textBox.Text = (value) ? "ON" : "OFF";
            textBox.Refresh();
        }

        /// <summary>
        /// The mic volume list holds boxes tagged micMixLevel and preAecMicsLevel, so the tag picks
        /// which mute state applies to which boxes.
        /// </summary>
        public void UpdateBgColorOfTextBoxes(List<TextBox> textBoxes, string targetTagName, bool muteValue) {
            foreach (TextBox textBox in textBoxes) {
                if (textBox.Tag.Equals(targetTagName)) {
                    this.UpdateBgColorOfTextBox(textBox, muteValue);
                }
            }
        }   

        /// <summary>
        /// A muted box returns to the default colour, and an unmuted one gets the volume highlight.
        /// </summary>
        public void UpdateBgColorOfTextBox(TextBox textBox, bool muteValue)
        {
            textBox.BackColor = (muteValue) ? Color.Empty : ColorVolumeActive;
        }

        #region AbstractForm Methods
        protected override void UpdateTitleText()
        {
            if (this.Node == null)
            {
                return;
            }

            this.labelTitle.Text = this.Node.MatrixTitleString;
        }

        /// <summary>
        /// Produces "DSP label: node label" when the node has an owning DSP; otherwise it shows the
        /// node label alone.
        /// </summary>
        protected override void UpdateLabelText()
        {
            if (this.Node == null)
            {
                return;
            }

            string str = "";
            if (this.OwnerNode != null)
            {
                if (this.OwnerNode.OwnerDSP != null)
                {
                    str = str + this.OwnerNode.OwnerDSP.LabelString + ": ";
                }
                str += this.Node.GetProperty("label").GetValue().ToString();
            }

            this.labelText.Text = str;
        }

        /// <summary>
        /// After the base sync, every TextBox is enabled again.
        /// </summary>
        protected override void SyncFromNodeProperty(Control control)
        {
            base.SyncFromNodeProperty(control);

            if (control is TextBox)
            {
                control.Enabled = true;
            }
        }

        /// <summary>
        /// The base handler runs first, so the property already holds the new value when it is read
        /// below.
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            Control control = sender as Control;
            if (control == null || control.Tag == null)
            {
                return;
            }
            string propertyName = control.Tag as string;

            base.OnControlValueChanged(sender, args);

            if (propertyName.Contains("crrMatrixCrossPoint"))
            {
                bool boolValue = (bool)this.Node.GetProperty(propertyName).GetValue();
                string[] str = propertyName.Replace("crrMatrixCrossPoint", string.Empty).Split('_');
                // "crrMatrixCrossPoint3_0" parses to {2, -1}; the -1 output marks the mute
                // selection column.
                int[] crossPoint = new int[2] {Int32.Parse(str[0]) - 1, Int32.Parse(str[1]) - 1};
                //Muteコード更新時
                if (crossPoint[1] < 0) {
                    // Mute selection boxes are indexed by zero-based input.
                    this.UpdateMuteSelectionTextBox(TextBoxMuteSelection[crossPoint[0]]);
                }
                else {
                    this.UpdateCrossPointButton(crossPoint, boolValue);
                    // Edits the node flags as a combine or attenuation change do not mark the
                    // matrix as edited.
                    if (!Node.IsCombineValueChenge && !Node.IsAttenuationValueChenge)
                    {
                        this.SetMatrixEdited();
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to node property changes: levels rewrite button text, crosspoints recolour
        /// buttons or mute boxes, and crrMatrixEdited toggles the restore button.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyChanged(sender, args);
            if (args == null || args.Property == null)
            {
                return;
            }
            string propertyName = args.Property.Name;


            if (propertyName.Contains("crrMatrixLevel"))
            {
                // "crrMatrixLevel2_3" becomes "crrMatrixCrossPoint2_3", which is the tag of the
                // matching button.
                string crosspointPropName = "crrMatrixCrossPoint" + args.Property.Name.Replace("crrMatrixLevel", string.Empty);

                CreatorProperty levelPropa = this.Node.GetProperty(propertyName);
                if (levelPropa != null)
                {


                    Button button = this.FindCrossPointButton(crosspointPropName);
                    if (button != null)
                    {
                        // Prepares a LimitConverter before its ConvertToString is used.
                        this.SetConverter(levelPropa);
                        button.Text = args.Property.Converter.ConvertToString(args.Property.GetValue());
                        this.UpdateButtonFont(button);
                    }
                    if (!Node.IsCombineValueChenge && !Node.IsAttenuationValueChenge)
                    {
                        this.SetMatrixEdited();
                    }

                }

            }
            else if (propertyName.Contains("crrMatrixCrossPoint"))
            {
                // Input数 * Outputsの Buttonが作られる。
                CreatorProperty crossPointPropa = this.Node.GetProperty(propertyName);
                if (crossPointPropa != null)
                {
                    bool boolValue = (bool)crossPointPropa.GetValue();


                    string[] str = propertyName.Replace("crrMatrixCrossPoint", string.Empty).Split('_');
                    int[] crossPoint = new int[2] { Int32.Parse(str[0]) - 1, Int32.Parse(str[1]) - 1 };

                    //Muteコード更新時
                    if (crossPoint[1] < 0) {
                        this.UpdateMuteSelectionTextBox(TextBoxMuteSelection[crossPoint[0]]);
                    }
                    else {
                        this.UpdateCrossPointButton(crossPoint, boolValue);
                        if (!Node.IsCombineValueChenge && !Node.IsAttenuationValueChenge)
                        {
                            this.SetMatrixEdited();
                        }
                    }

                }
            }
            else if (propertyName.Contains("crrMatrixEdited"))
            {
                // Follows the flag, so restoring defaults disables the button again.
                defaultSettingsButton.Enabled = (bool)args.Property.Value;
            }

        }


        /// <summary>
        /// Fills a LimitConverter's base converter and limit together whenever either one is
        /// missing; other converter types are left untouched.
        /// </summary>
        private void SetConverter(CreatorProperty property)
        {
            if (property.Converter is LimitConverter)
            {
                LimitConverter limitConverter = property.Converter as LimitConverter;

                if (limitConverter.BaseConverter == null || limitConverter.Limit == null)
                {
                    LimitProperty limitProperty = limitConverter.CreateLimitProperty(property);
                    limitConverter.BaseConverter = TypeDescriptor.GetConverter(property.Info.ValueType);
                    limitConverter.Limit = limitProperty;
                }
            }
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Any mouse-up on a button first closes the open slider. On a right-click, the slider for
        /// that crosspoint is created if needed, set to the current level, placed above the button
        /// and shown.
        /// </summary>
        private void OnButtonMouseUp(object sender, MouseEventArgs args)
        {
            if (currentTrackBar != null)
            {
                this.SetCurrentTrackBarVisibility(false);
            }

            if (args.Button == MouseButtons.Right)
            {
                Control control = (Control)sender;
                control.Focus();
                // Buttonをクリックされたのとき、対応するTrackBarを探して、あるなら表示し、ないなら新規作成して表示する
                string crossPointPropaName = control.Tag as string;
                string levelPropaName = "crrMatrixLevel" + crossPointPropaName.Replace("crrMatrixCrossPoint", string.Empty);

                if (!trackBarMap.ContainsKey(levelPropaName)) {
                    Regex reg = new Regex("crrMatrixLevel(?<in>\\d+)_(?<out>\\d+)");
                    Match m = reg.Match(levelPropaName);
                    // The in and out groups are read as 1-based port numbers for CreateTrackBar.
                    if (m != null) {
                        var inPortNum = Int32.Parse(m.Groups["in"].ToString());
                        var outPortNum = Int32.Parse(m.Groups["out"].ToString());
                        // Tags ending in _0 belong to the mute column and get no slider.
                        if (outPortNum != 0) {
                            InitTrackBar(inPortNum, outPortNum);
                        }
                    }
                }
                Button button = FindCrossPointButton(crossPointPropaName);
                if (trackBarMap.ContainsKey(levelPropaName))
                {
                    TrackBar tb = trackBarMap[levelPropaName];
                    if (tb != null)
                    {
                        currentTrackBar = tb;

                        CreatorProperty levelPropa = OwnerNode.GetProperty(levelPropaName);

                        // 現在の値をセットする
                        double d = double.Parse(levelPropa.Converter.ConvertTo(levelPropa.GetValue(), typeof(double)).ToString());
                        // The level is scaled by 100 to match the slider's integer scale; for
                        // example, -6.5 becomes -650.
                        tb.Value = (int)(d * 100);

                        // 他の関数対応していないため
                        tb.ValueChanged += SetMatrixEditedEvent;

                        // 配置をセットし、表示する
                        tb.Left = button.Parent.Left + button.Left;
                        tb.Top = this.panelHeader.Height + button.Parent.Top + button.Top - tb.Height;
                        // This slider becomes current, so the next click, scroll or focus loss
                        // hides it.
                        this.SetCurrentTrackBarVisibility(true);
                    }
                }
            }
        }

        private void OnControlMouseUp(object sender, MouseEventArgs args)
        {
            // Any mouse press on the body, header or a non-button control closes the slider.
            this.SetCurrentTrackBarVisibility(false);
        }

        private void OnTrackBarLostFocus(object sender, EventArgs args)
        {
            this.SetCurrentTrackBarVisibility(false);
        }

        private void PanelBody_Scroll(object sender, ScrollEventArgs e)
        {
            this.SetCurrentTrackBarVisibility(false);
            // The panel is redrawn after the slider is hidden.
            panelBody.Refresh();
        }

        private void PanelBody_MouseWheel(object sender, MouseEventArgs args)
        {
            this.SetCurrentTrackBarVisibility(false);
            panelBody.Refresh();
        }
        #endregion

        #region event

        //RestoreDefaultButton
        private void RestoreDefaultValues(object sender, EventArgs args)
        {
            // Resets the node to defaults first, then clears the edited flag; OnPropertyChanged
            // disables the button when that change is reported.
            this.Node.OnClickedDefaultSettingButton(0, 0, false, false);
            this.Node.GetProperty("crrMatrixEdited").SetValue(false);
        }

        /// <summary>
        /// Adapts SetMatrixEdited to the event handler signature for button clicks and slider
        /// changes.
        /// </summary>
        private void SetMatrixEditedEvent(object sender, EventArgs args)
        {
            this.SetMatrixEdited();
        }

        private void SetMatrixEdited()
        {
            CreatorProperty prop = Node.GetProperty("crrMatrixEdited");
            // Writes only on the change from false to true, so repeated edits do not set the flag
            // again.
            if (!(bool)prop.GetValue())
            {
                prop.SetValue(true);
            }
        }
        #endregion
        #endregion
    }
}
