/*
 * Shows and edits the per-channel output settings of a talker stream node. Each of eight rows
 * pairs a channel label, an output level text box, a polarity button and a mute button, and a
 * Properties group holds the bundle and bit depth. Every control's Tag names the node property it
 * edits. When txIndex is 2 those tags are shifted up by eight at setup, and LoadPage retags the
 * mute and polarity buttons to the channels of the current page. OnPropertyChanged repaints the
 * matching button when a node property changes. A hidden vertical track bar per level property,
 * kept in trackBarMap, opens on a right click of its text box and closes on any later click in the
 * panels or when it loses focus.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.IO.Ninja;
using Norvivex.Creator.Properties;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.IO.Views
{
    public class TalkerStreamForm : ListenerTalkerStreamForm
    {
        #region Online Colors

        /// <summary>
        /// Mute buttons go from light grey to crimson with white text when muted; UpdateMuteButton
        /// picks between these two pairs.
        /// </summary>
        private readonly Color muteOffColor = Color.LightGray;
        private readonly Color muteOnColor = Color.Crimson;
        /// <summary>
        /// Polarity is green when its property is false and crimson when true, with white text in
        /// both cases.
        /// </summary>
        private readonly Color polarityOffColor = Color.Green;
        private readonly Color polarityOnColor = Color.Crimson;

        #endregion

        /// <summary>
        /// Maps each level property name, as held in a track bar's final Tag, to that track bar; it
        /// is filled by InitTrackBars and read by both text box mouse handlers.
        /// </summary>
        private readonly Hashtable trackBarMap = new Hashtable();

        #region Controls

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute8;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel8;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute7;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel7;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute6;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel6;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute5;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel5;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute4;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel4;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute3;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel3;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute2;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel2;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnMute1;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private TextBox txtLevel1;

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx8;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx7;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx6;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx5;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx4;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx3;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx2;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label lblTx1;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity1;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity2;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity3;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity4;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity5;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity6;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity7;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Button btnPolarity8;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label label5;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private GroupBox groupBox1;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private ComboBox cboBitDepth;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label label3;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Label label2;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private NumericUpDown numericBundle;

        /// <summary>
        /// Row labels 1 to 8 in on-screen order, indexed by row minus one rather than by channel
        /// number.
        /// </summary>
        private readonly Label[] labelArray;

        /// <summary>
        /// Set to 1 when the node's PinIndex is 0 and to 2 when PinIndex equals StreamCount;
        /// otherwise it keeps the default 0. It offsets the displayed channel numbers and, when 2,
        /// the property tags.
        /// </summary>
        private readonly int txIndex;
        /// <summary>
        /// Only read by CreateTrackBar, which lifts the track bars of rows 7 and 8 for this node
        /// type.
        /// </summary>
        private readonly bool isDante;

        /// <summary>
        /// Row-ordered button arrays filled by InitTypeControls; until then they are null, and the
        /// Update*Button methods skip painting.
        /// </summary>
        private Button[] muteButton;
        private Button pageDownButton;
        private Button pageUpButton;
        private Button[] polarityButton;
        /// <summary>
        /// The track bar now shown, or null once VisibleCurrentTrackBar hides it.
        /// </summary>
        private TrackBar currentTrackBar;

        /// <summary>
        /// Builds the fixed eight-row layout, with rows 30 pixels apart starting at y 36. The Tag
        /// strings set here ("muteN", "levelN", "polarityN", "bundle", "bitDepth") are the property
        /// names every handler in this class looks up.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMute8 = new Button();
            this.lblTx8 = new Label();
            this.txtLevel8 = new TextBox();
            this.btnMute7 = new Button();
            this.lblTx7 = new Label();
            this.txtLevel7 = new TextBox();
            this.btnMute6 = new Button();
            this.lblTx6 = new Label();
            this.txtLevel6 = new TextBox();
            this.btnMute5 = new Button();
            this.lblTx5 = new Label();
            this.txtLevel5 = new TextBox();
            this.btnMute4 = new Button();
            this.lblTx4 = new Label();
            this.txtLevel4 = new TextBox();
            this.btnMute3 = new Button();
            this.lblTx3 = new Label();
            this.txtLevel3 = new TextBox();
            this.btnMute2 = new Button();
            this.lblTx2 = new Label();
            this.txtLevel2 = new TextBox();
            this.btnMute1 = new Button();
            this.lblTx1 = new Label();
            this.txtLevel1 = new TextBox();
            this.btnPolarity1 = new Button();
            this.btnPolarity2 = new Button();
            this.btnPolarity3 = new Button();
            this.btnPolarity4 = new Button();
            this.btnPolarity5 = new Button();
            this.btnPolarity6 = new Button();
            this.btnPolarity7 = new Button();
            this.btnPolarity8 = new Button();
            this.label5 = new Label();
            this.groupBox1 = new GroupBox();
            this.numericBundle = new NumericUpDown();
            this.cboBitDepth = new ComboBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.pageUpButton = new System.Windows.Forms.Button();
            this.pageDownButton = new System.Windows.Forms.Button();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericBundle)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.pageDownButton);
            this.panelBody.Controls.Add(this.pageUpButton);
            this.panelBody.Controls.Add(this.groupBox1);
            this.panelBody.Controls.Add(this.label5);
            this.panelBody.Controls.Add(this.btnPolarity8);
            this.panelBody.Controls.Add(this.btnPolarity7);
            this.panelBody.Controls.Add(this.btnPolarity6);
            this.panelBody.Controls.Add(this.btnPolarity5);
            this.panelBody.Controls.Add(this.btnPolarity4);
            this.panelBody.Controls.Add(this.btnPolarity3);
            this.panelBody.Controls.Add(this.btnPolarity2);
            this.panelBody.Controls.Add(this.btnPolarity1);
            this.panelBody.Controls.Add(this.btnMute8);
            this.panelBody.Controls.Add(this.lblTx8);
            this.panelBody.Controls.Add(this.txtLevel8);
            this.panelBody.Controls.Add(this.btnMute7);
            this.panelBody.Controls.Add(this.lblTx7);
            this.panelBody.Controls.Add(this.txtLevel7);
            this.panelBody.Controls.Add(this.btnMute6);
            this.panelBody.Controls.Add(this.lblTx6);
            this.panelBody.Controls.Add(this.txtLevel6);
            this.panelBody.Controls.Add(this.btnMute5);
            this.panelBody.Controls.Add(this.lblTx5);
            this.panelBody.Controls.Add(this.txtLevel5);
            this.panelBody.Controls.Add(this.btnMute4);
            this.panelBody.Controls.Add(this.lblTx4);
            this.panelBody.Controls.Add(this.txtLevel4);
            this.panelBody.Controls.Add(this.btnMute3);
            this.panelBody.Controls.Add(this.lblTx3);
            this.panelBody.Controls.Add(this.txtLevel3);
            this.panelBody.Controls.Add(this.btnMute2);
            this.panelBody.Controls.Add(this.lblTx2);
            this.panelBody.Controls.Add(this.txtLevel2);
            this.panelBody.Controls.Add(this.btnMute1);
            this.panelBody.Controls.Add(this.lblTx1);
            this.panelBody.Controls.Add(this.txtLevel1);
            // 
            // btnMute8
            // 
            this.btnMute8.BackColor = System.Drawing.Color.LightGray;
            this.btnMute8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute8.Location = new System.Drawing.Point(223, 246);
            this.btnMute8.Name = "btnMute8";
            this.btnMute8.Size = new System.Drawing.Size(73, 20);
            this.btnMute8.TabIndex = 24;
            this.btnMute8.Tag = "mute8";
            this.btnMute8.Text = "Mute";
            this.btnMute8.UseVisualStyleBackColor = false;
            // 
            // lblTx8
            // 
            this.lblTx8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx8.Location = new System.Drawing.Point(10, 247);
            this.lblTx8.Name = "lblTx8";
            this.lblTx8.Size = new System.Drawing.Size(76, 17);
            this.lblTx8.TabIndex = 127;
            this.lblTx8.Text = "Tx1-8";
            this.lblTx8.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel8
            // 
            this.txtLevel8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel8.Location = new System.Drawing.Point(92, 246);
            this.txtLevel8.Name = "txtLevel8";
            this.txtLevel8.Size = new System.Drawing.Size(42, 20);
            this.txtLevel8.TabIndex = 22;
            this.txtLevel8.Tag = "level8";
            this.txtLevel8.Text = "0.0";
            this.txtLevel8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute7
            // 
            this.btnMute7.BackColor = System.Drawing.Color.LightGray;
            this.btnMute7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute7.Location = new System.Drawing.Point(223, 216);
            this.btnMute7.Name = "btnMute7";
            this.btnMute7.Size = new System.Drawing.Size(73, 20);
            this.btnMute7.TabIndex = 21;
            this.btnMute7.Tag = "mute7";
            this.btnMute7.Text = "Mute";
            this.btnMute7.UseVisualStyleBackColor = false;
            // 
            // lblTx7
            // 
            this.lblTx7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx7.Location = new System.Drawing.Point(10, 217);
            this.lblTx7.Name = "lblTx7";
            this.lblTx7.Size = new System.Drawing.Size(76, 17);
            this.lblTx7.TabIndex = 122;
            this.lblTx7.Text = "Tx1-7";
            this.lblTx7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel7
            // 
            this.txtLevel7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel7.Location = new System.Drawing.Point(92, 216);
            this.txtLevel7.Name = "txtLevel7";
            this.txtLevel7.Size = new System.Drawing.Size(42, 20);
            this.txtLevel7.TabIndex = 19;
            this.txtLevel7.Tag = "level7";
            this.txtLevel7.Text = "0.0";
            this.txtLevel7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute6
            // 
            this.btnMute6.BackColor = System.Drawing.Color.LightGray;
            this.btnMute6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute6.Location = new System.Drawing.Point(223, 186);
            this.btnMute6.Name = "btnMute6";
            this.btnMute6.Size = new System.Drawing.Size(73, 20);
            this.btnMute6.TabIndex = 18;
            this.btnMute6.Tag = "mute6";
            this.btnMute6.Text = "Mute";
            this.btnMute6.UseVisualStyleBackColor = false;
            // 
            // lblTx6
            // 
            this.lblTx6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx6.Location = new System.Drawing.Point(10, 187);
            this.lblTx6.Name = "lblTx6";
            this.lblTx6.Size = new System.Drawing.Size(76, 17);
            this.lblTx6.TabIndex = 117;
            this.lblTx6.Text = "Tx1-6";
            this.lblTx6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel6
            // 
            this.txtLevel6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel6.Location = new System.Drawing.Point(92, 186);
            this.txtLevel6.Name = "txtLevel6";
            this.txtLevel6.Size = new System.Drawing.Size(42, 20);
            this.txtLevel6.TabIndex = 16;
            this.txtLevel6.Tag = "level6";
            this.txtLevel6.Text = "0.0";
            this.txtLevel6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute5
            // 
            this.btnMute5.BackColor = System.Drawing.Color.LightGray;
            this.btnMute5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute5.Location = new System.Drawing.Point(223, 156);
            this.btnMute5.Name = "btnMute5";
            this.btnMute5.Size = new System.Drawing.Size(73, 20);
            this.btnMute5.TabIndex = 15;
            this.btnMute5.Tag = "mute5";
            this.btnMute5.Text = "Mute";
            this.btnMute5.UseVisualStyleBackColor = false;
            // 
            // lblTx5
            // 
            this.lblTx5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx5.Location = new System.Drawing.Point(10, 157);
            this.lblTx5.Name = "lblTx5";
            this.lblTx5.Size = new System.Drawing.Size(76, 17);
            this.lblTx5.TabIndex = 112;
            this.lblTx5.Text = "Tx1-5";
            this.lblTx5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel5
            // 
            this.txtLevel5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel5.Location = new System.Drawing.Point(92, 156);
            this.txtLevel5.Name = "txtLevel5";
            this.txtLevel5.Size = new System.Drawing.Size(42, 20);
            this.txtLevel5.TabIndex = 13;
            this.txtLevel5.Tag = "level5";
            this.txtLevel5.Text = "0.0";
            this.txtLevel5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute4
            // 
            this.btnMute4.BackColor = System.Drawing.Color.LightGray;
            this.btnMute4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute4.Location = new System.Drawing.Point(223, 126);
            this.btnMute4.Name = "btnMute4";
            this.btnMute4.Size = new System.Drawing.Size(73, 20);
            this.btnMute4.TabIndex = 12;
            this.btnMute4.Tag = "mute4";
            this.btnMute4.Text = "Mute";
            this.btnMute4.UseVisualStyleBackColor = false;
            // 
            // lblTx4
            // 
            this.lblTx4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx4.Location = new System.Drawing.Point(10, 127);
            this.lblTx4.Name = "lblTx4";
            this.lblTx4.Size = new System.Drawing.Size(76, 17);
            this.lblTx4.TabIndex = 107;
            this.lblTx4.Text = "Tx1-4";
            this.lblTx4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel4
            // 
            this.txtLevel4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel4.Location = new System.Drawing.Point(92, 126);
            this.txtLevel4.Name = "txtLevel4";
            this.txtLevel4.Size = new System.Drawing.Size(42, 20);
            this.txtLevel4.TabIndex = 10;
            this.txtLevel4.Tag = "level4";
            this.txtLevel4.Text = "0.0";
            this.txtLevel4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute3
            // 
            this.btnMute3.BackColor = System.Drawing.Color.LightGray;
            this.btnMute3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute3.Location = new System.Drawing.Point(223, 96);
            this.btnMute3.Name = "btnMute3";
            this.btnMute3.Size = new System.Drawing.Size(73, 20);
            this.btnMute3.TabIndex = 9;
            this.btnMute3.Tag = "mute3";
            this.btnMute3.Text = "Mute";
            this.btnMute3.UseVisualStyleBackColor = false;
            // 
            // lblTx3
            // 
            this.lblTx3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx3.Location = new System.Drawing.Point(10, 97);
            this.lblTx3.Name = "lblTx3";
            this.lblTx3.Size = new System.Drawing.Size(76, 17);
            this.lblTx3.TabIndex = 101;
            this.lblTx3.Text = "Tx1-3";
            this.lblTx3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel3
            // 
            this.txtLevel3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel3.Location = new System.Drawing.Point(92, 96);
            this.txtLevel3.Name = "txtLevel3";
            this.txtLevel3.Size = new System.Drawing.Size(42, 20);
            this.txtLevel3.TabIndex = 7;
            this.txtLevel3.Tag = "level3";
            this.txtLevel3.Text = "0.0";
            this.txtLevel3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute2
            // 
            this.btnMute2.BackColor = System.Drawing.Color.LightGray;
            this.btnMute2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute2.Location = new System.Drawing.Point(223, 66);
            this.btnMute2.Name = "btnMute2";
            this.btnMute2.Size = new System.Drawing.Size(73, 20);
            this.btnMute2.TabIndex = 6;
            this.btnMute2.Tag = "mute2";
            this.btnMute2.Text = "Mute";
            this.btnMute2.UseVisualStyleBackColor = false;
            // 
            // lblTx2
            // 
            this.lblTx2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx2.Location = new System.Drawing.Point(10, 67);
            this.lblTx2.Name = "lblTx2";
            this.lblTx2.Size = new System.Drawing.Size(76, 17);
            this.lblTx2.TabIndex = 88;
            this.lblTx2.Text = "Tx1-2";
            this.lblTx2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel2
            // 
            this.txtLevel2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel2.Location = new System.Drawing.Point(92, 66);
            this.txtLevel2.Name = "txtLevel2";
            this.txtLevel2.Size = new System.Drawing.Size(42, 20);
            this.txtLevel2.TabIndex = 4;
            this.txtLevel2.Tag = "level2";
            this.txtLevel2.Text = "0.0";
            this.txtLevel2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute1
            // 
            this.btnMute1.BackColor = System.Drawing.Color.LightGray;
            this.btnMute1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute1.Location = new System.Drawing.Point(223, 36);
            this.btnMute1.Name = "btnMute1";
            this.btnMute1.Size = new System.Drawing.Size(73, 20);
            this.btnMute1.TabIndex = 3;
            this.btnMute1.Tag = "mute1";
            this.btnMute1.Text = "Mute";
            this.btnMute1.UseVisualStyleBackColor = false;
            // 
            // lblTx1
            // 
            this.lblTx1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblTx1.Location = new System.Drawing.Point(10, 37);
            this.lblTx1.Name = "lblTx1";
            this.lblTx1.Size = new System.Drawing.Size(76, 17);
            this.lblTx1.TabIndex = 74;
            this.lblTx1.Text = "Tx1-1";
            this.lblTx1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel1
            // 
            this.txtLevel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel1.Location = new System.Drawing.Point(92, 36);
            this.txtLevel1.Name = "txtLevel1";
            this.txtLevel1.Size = new System.Drawing.Size(42, 20);
            this.txtLevel1.TabIndex = 1;
            this.txtLevel1.Tag = "level1";
            this.txtLevel1.Text = "0.0";
            this.txtLevel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnPolarity1
            // 
            this.btnPolarity1.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity1.Location = new System.Drawing.Point(142, 36);
            this.btnPolarity1.Name = "btnPolarity1";
            this.btnPolarity1.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity1.TabIndex = 2;
            this.btnPolarity1.Tag = "polarity1";
            this.btnPolarity1.Text = "Polarity";
            this.btnPolarity1.UseVisualStyleBackColor = false;
            // 
            // btnPolarity2
            // 
            this.btnPolarity2.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity2.Location = new System.Drawing.Point(142, 66);
            this.btnPolarity2.Name = "btnPolarity2";
            this.btnPolarity2.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity2.TabIndex = 5;
            this.btnPolarity2.Tag = "polarity2";
            this.btnPolarity2.Text = "Polarity";
            this.btnPolarity2.UseVisualStyleBackColor = false;
            // 
            // btnPolarity3
            // 
            this.btnPolarity3.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity3.Location = new System.Drawing.Point(142, 96);
            this.btnPolarity3.Name = "btnPolarity3";
            this.btnPolarity3.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity3.TabIndex = 8;
            this.btnPolarity3.Tag = "polarity3";
            this.btnPolarity3.Text = "Polarity";
            this.btnPolarity3.UseVisualStyleBackColor = false;
            // 
            // btnPolarity4
            // 
            this.btnPolarity4.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity4.Location = new System.Drawing.Point(142, 126);
            this.btnPolarity4.Name = "btnPolarity4";
            this.btnPolarity4.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity4.TabIndex = 11;
            this.btnPolarity4.Tag = "polarity4";
            this.btnPolarity4.Text = "Polarity";
            this.btnPolarity4.UseVisualStyleBackColor = false;
            // 
            // btnPolarity5
            // 
            this.btnPolarity5.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity5.Location = new System.Drawing.Point(142, 156);
            this.btnPolarity5.Name = "btnPolarity5";
            this.btnPolarity5.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity5.TabIndex = 14;
            this.btnPolarity5.Tag = "polarity5";
            this.btnPolarity5.Text = "Polarity";
            this.btnPolarity5.UseVisualStyleBackColor = false;
            // 
            // btnPolarity6
            // 
            this.btnPolarity6.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity6.Location = new System.Drawing.Point(142, 186);
            this.btnPolarity6.Name = "btnPolarity6";
            this.btnPolarity6.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity6.TabIndex = 17;
            this.btnPolarity6.Tag = "polarity6";
            this.btnPolarity6.Text = "Polarity";
            this.btnPolarity6.UseVisualStyleBackColor = false;
            // 
            // btnPolarity7
            // 
            this.btnPolarity7.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity7.Location = new System.Drawing.Point(142, 216);
            this.btnPolarity7.Name = "btnPolarity7";
            this.btnPolarity7.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity7.TabIndex = 20;
            this.btnPolarity7.Tag = "polarity7";
            this.btnPolarity7.Text = "Polarity";
            this.btnPolarity7.UseVisualStyleBackColor = false;
            // 
            // btnPolarity8
            // 
            this.btnPolarity8.BackColor = System.Drawing.Color.LightGray;
            this.btnPolarity8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPolarity8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPolarity8.Location = new System.Drawing.Point(142, 246);
            this.btnPolarity8.Name = "btnPolarity8";
            this.btnPolarity8.Size = new System.Drawing.Size(73, 20);
            this.btnPolarity8.TabIndex = 23;
            this.btnPolarity8.Tag = "polarity8";
            this.btnPolarity8.Text = "Polarity";
            this.btnPolarity8.UseVisualStyleBackColor = false;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label5.Location = new System.Drawing.Point(62, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 17);
            this.label5.TabIndex = 132;
            this.label5.Text = "Output Level (dB)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericBundle);
            this.groupBox1.Controls.Add(this.cboBitDepth);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.groupBox1.Location = new System.Drawing.Point(12, 283);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 82);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Properties";
            // 
            // numericBundle
            // 
            this.numericBundle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericBundle.Location = new System.Drawing.Point(109, 19);
            this.numericBundle.Maximum = new decimal(new int[] {
            65279,
            0,
            0,
            0});
            this.numericBundle.Name = "numericBundle";
            this.numericBundle.Size = new System.Drawing.Size(64, 20);
            this.numericBundle.TabIndex = 2;
            this.numericBundle.Tag = "bundle";
            this.numericBundle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericBundle.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cboBitDepth
            // 
            this.cboBitDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBitDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboBitDepth.Items.AddRange(new object[] {
            "48kHz, 5 1/3 mS"});
            this.cboBitDepth.Location = new System.Drawing.Point(108, 46);
            this.cboBitDepth.Name = "cboBitDepth";
            this.cboBitDepth.Size = new System.Drawing.Size(58, 22);
            this.cboBitDepth.TabIndex = 4;
            this.cboBitDepth.Tag = "bitDepth";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(23, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 15);
            this.label3.TabIndex = 141;
            this.label3.Tag = "";
            this.label3.Text = "Bit Depth";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(24, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 15);
            this.label2.TabIndex = 138;
            this.label2.Text = "Bundle";
            // 
            // pageUpButton
            // 
            this.pageUpButton.Location = new System.Drawing.Point(92, 272);
            this.pageUpButton.Name = "pageUpButton";
            this.pageUpButton.Size = new System.Drawing.Size(95, 23);
            this.pageUpButton.TabIndex = 177;
            this.pageUpButton.Text = "Page Up";
            this.pageUpButton.UseVisualStyleBackColor = true;
            this.pageUpButton.Visible = false;
            this.pageUpButton.Click += new System.EventHandler(this.pageUpButton_Click);
            // 
            // pageDownButton
            // 
            this.pageDownButton.Location = new System.Drawing.Point(191, 272);
            this.pageDownButton.Name = "pageDownButton";
            this.pageDownButton.Size = new System.Drawing.Size(105, 23);
            this.pageDownButton.TabIndex = 178;
            this.pageDownButton.Text = "Page Down";
            this.pageDownButton.UseVisualStyleBackColor = true;
            this.pageDownButton.Visible = false;
            this.pageDownButton.Click += new System.EventHandler(this.pageDownButton_Click);
            // 
            // TalkerStreamForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(308, 422);
            this.Name = "TalkerStreamForm";
            this.Text = "TalkerStreamForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericBundle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties

        /// <summary>
        /// The owner node cast to TalkerStream, or null if the owner is of another type.
        /// </summary>
        public TalkerStream Node => OwnerNode as TalkerStream;

        #endregion

        /// <summary>
        /// The steps run in a fixed order. txIndex must be known before InitializeGUIComponents
        /// renumbers labels and tags. The button arrays must exist before paging paints them. Track
        /// bars are built last so their tags are shifted like the text boxes' tags.
        /// </summary>
        public TalkerStreamForm(TalkerStream ownerNode) : base(ownerNode)
        {
            isDante = OwnerNode is DanteTx;

            InitializeComponent();

            // Only the two cases below set txIndex; any other pin index leaves it 0.
            if (Node.PinIndex == 0)
            {
                txIndex = 1;
            }
            else if (Node.PinIndex == ownerNode.StreamCount)
            {
                txIndex = 2;
            }

            InitializeGUIComponents();
            InitTypeControls();

            labelArray = new[]
            {
                lblTx1, lblTx2, lblTx3, lblTx4, lblTx5, lblTx6, lblTx7, lblTx8
            };

            TotalChannelsUpdated(ownerNode.StreamCount);

            // Creates one track bar per stream channel for the level properties (level1, level2
            // and so on), each registered in trackBarMap under its final tag.
            InitTrackBars(ownerNode.StreamCount, DigitalStream.PROP_LEVEL, true);

            // Removing before adding keeps a handler from being attached twice. Pressing the mouse
            // anywhere on the header or body hides the open track bar.
            panelHeader.MouseDown -= OnControlMouseUp;
            panelHeader.MouseDown += OnControlMouseUp;
            panelBody.MouseDown -= OnControlMouseUp;
            panelBody.MouseDown += OnControlMouseUp;

            ListenerStreamForm.InitializeLevelTextBox(panelBody);

            // Turn off the 8th mute/polarity buttons and
            // level entry box if in 24 bit mode online with Standard latency.
            if (IDEForm.Instance.IsOnline && Node.IncludeCardPropertiesInNetList)
            {
                // Latency is read through the node's string indexer. With Standard latency and
                // 24-bit depth the eighth row is disabled, the same rule OnControlValueChanged
                // applies when the bit depth changes.
                var latency = (DigitalStream.Latency)Node["cobraNetLatency"];
                var bitDepth = (DigitalStream.BitDepth)Node[DigitalStream.PROP_BIT_DEPTH];
                if (latency == DigitalStream.Latency.Standard &&
                    bitDepth == DigitalStream.BitDepth.Bit24)
                {
                    txtLevel8.Enabled = false;
                    btnMute8.Enabled = false;
                    btnPolarity8.Enabled = false;
                }
            }

            if (!ownerNode.IncludeCardPropertiesOnForm)
            {
                groupBox1.Visible = false;
            }

            // Runs after the group may have been hidden, so the window shrinks by the group's
            // height only in that case.
            UpdateWindowSize();

            // Replaces the "Ch n" default with the stored channel label, trimmed to the form's
            // pixel width, when one is set. labelArray has eight entries, so this assumes
            // NumChannels is at most 8.
            for (int i = 1; i <= NumChannels; i++)
            {
                CreatorProperty prop = ownerNode.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + i);
                if (prop != null)
                {
                    string propValue = (string)prop.GetValue();
                    if (propValue.Length != 0)
                    {
                        labelArray[i - 1].Text = OwnerNode.TrimLabel(propValue, DigitalStream.LABEL_MAX_WIDTH_PIXELS_FORM);
                    }
                }
            }
        }

        /// <summary>
        /// Runs per control after the base setup. For txIndex 2 it renames level, mute and polarity
        /// tags eight channels up and renumbers the row labels. For example, with NumChannels 8,
        /// "Tx1-3" becomes "Ch 11". Only the last character of a text or tag is parsed, so the
        /// source must end in a single digit. It also wires mouse handlers on text boxes and syncs
        /// buttons from their properties.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            base.InitializeGUIComponents(control);

            if (control is Label && control.Name.StartsWith("lblTx"))
            {
                var label = control as Label;
                if (label.Text.Length > 0)
                {
                    // The digit comes from the designer text "Tx1-N"; the offset (txIndex - 1) *
                    // NumChannels leaves rows unchanged when txIndex is 1.
                    int ch = int.Parse((label.Text).Substring(label.Text.Length - 1, 1));

                    ch += (txIndex - 1) * NumChannels;
                    label.Text = "Ch " + ch;
                }
            }
            if (control is TextBox)
            {
                var tb = control as TextBox;

                if (txIndex == 2)
                {
                    if (tb.Name.StartsWith(DigitalStream.PROP_LEVEL))
                    {
                        int ch = int.Parse((tb.Tag.ToString()).Substring(tb.Tag.ToString().Length - 1, 1));
                        tb.Tag = DigitalStream.PROP_LEVEL + (ch + 8);
                    }
                }

                // An empty context menu replaces the text box's default one, so a right click can
                // open the track bar in OnTextBoxMouseUp instead.
                control.ContextMenu = new ContextMenu();

                control.MouseDown -= OnTextBoxMouseDown;
                control.MouseDown += OnTextBoxMouseDown;

                control.MouseUp -= OnTextBoxMouseUp;
                control.MouseUp += OnTextBoxMouseUp;

                control.MouseMove -= OnTextBoxMouseMove;
                control.MouseMove += OnTextBoxMouseMove;
            }
            else if (control is TrackBar)
            {
                // Track bars start hidden and appear only when a level text box is right-clicked.
                control.Visible = false;

                var tb = control as TrackBar;

                if (txIndex == 2)
                {
                    if (tb.Name.StartsWith(DigitalStream.PROP_LEVEL))
                    {
                        int ch = int.Parse((tb.Tag.ToString()).Substring(tb.Tag.ToString().Length - 1, 1));
                        tb.Tag = DigitalStream.PROP_LEVEL + (ch + 8);
                    }
                }
            }
            else if (control is Button)
            {
                var b = control as Button;

                if (txIndex == 2)
                {
                    if (b.Name.StartsWith(TalkerStream.PROP_POLARITY))
                    {
                        int ch = int.Parse((b.Tag.ToString()).Substring(b.Tag.ToString().Length - 1, 1));
                        b.Tag = TalkerStream.PROP_POLARITY + (ch + 8);
                    }
                    if (b.Name.StartsWith(DigitalStream.PROP_MUTE))
                    {
                        int ch = int.Parse((b.Tag.ToString()).Substring(b.Tag.ToString().Length - 1, 1));
                        b.Tag = DigitalStream.PROP_MUTE + (ch + 8);
                    }
                }

                // Paints the button from its property and sets Enabled from the property's
                // ReadOnly flag. During construction this runs before InitTypeControls, so only
                // the Enabled part takes effect then.
                SyncFromNodeProperty(control);
            }
            else if (control is NumericUpDown)
            {
                (control as NumericUpDown).ValueChanged -= OnControlValueChanged;
                (control as NumericUpDown).ValueChanged += OnControlValueChanged;
            }
        }

        /// <summary>
        /// Handles only the bit depth combo here; every other tagged control goes to the base
        /// handler.
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {

            var control = sender as Control;
            if (control == null)
                return;

            var propertyName = control.Tag as string;
            if (propertyName == null)
                return;

            if (propertyName.Equals(DigitalStream.PROP_BIT_DEPTH))
            {
                var cb = control as ComboBox;
                if (cb == null)
                    return;
                CreatorProperty bitDepthProperty = OwnerObject.GetProperty(DigitalStream.PROP_BIT_DEPTH);
                var latency = (DigitalStream.Latency)Node["cobraNetLatency"];

                // The selected index is used as a position in Enum.GetNames, which lists names in
                // ascending value order, so combo item i must match the i-th BitDepth member.
                string bitDepth = Enum.GetNames(typeof(DigitalStream.BitDepth))[cb.SelectedIndex];

                if (IDEForm.Instance.IsOnline)
                {
                    // If 24 bit mode and Standard latency, turn off the 8th mute/polarity
                    // buttons and level entry box.
                    bool is24BitAndStandard = bitDepth == DigitalStream.BitDepth.Bit24.ToString() &&
                                              latency == DigitalStream.Latency.Standard;

                    // While online, the eighth row is disabled for 24-bit with Standard latency
                    // and enabled again for any other combination.
                    txtLevel8.Enabled = !is24BitAndStandard;
                    btnMute8.Enabled = !is24BitAndStandard;
                    btnPolarity8.Enabled = !is24BitAndStandard;
                }

                // The name is parsed back to the enum so the property receives a BitDepth value,
                // not a string.
                bitDepthProperty.SetValue((DigitalStream.BitDepth)Enum.Parse(typeof(DigitalStream.BitDepth), bitDepth));

                if (IDEForm.Instance.IsOnline && bitDepthProperty.Converter != null)
                {
                    // We pass a string and ask to convert to a BitDepth enum type...
                    Node.ChangeCobraNetBitDepthValue((int)Node[DigitalStream.PROP_BUNDLE],
                        bitDepthProperty.Converter.ConvertToString(bitDepthProperty.GetValue()));
                }
            }
            else
            {
                base.OnControlValueChanged(sender, args);
            }
        }

        /// <summary>
        /// Mute and polarity changes first go to the base handler, then repaint the button. The
        /// channel number is whatever remains after removing the word from the property name, so
        /// "mute12" repaints channel 12. That repaint happens only if channel 12 is on the current
        /// page.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args?.Property == null)
            {
                return;
            }

            string propName = args.Property.Name;
            if (args.Property.Name.Contains(DigitalStream.PROP_MUTE))
            {
                base.OnPropertyChanged(sender, args);

                propName = propName.Replace("mute", "");
                var ch = int.Parse(propName);

                var muteValue = (bool)args.NewValue;
                UpdateMuteButton(ch, muteValue);
            }
            else if (args.Property.Name.Contains(TalkerStream.PROP_POLARITY))
            {
                base.OnPropertyChanged(sender, args);

                propName = propName.Replace("polarity", "");
                var ch = int.Parse(propName);

                var polarityValue = (bool)args.NewValue;
                UpdatePolarityButton(ch, polarityValue);
            }
            else
            {
                base.OnPropertyChanged(sender, args);
            }
        }

        #region GUI methods

        /// <summary>
        /// Looks up the eight mute and polarity buttons by designer name; Controls.Find searches
        /// nested panels, and indexing [0] assumes each name exists. It then paints every channel
        /// unmuted and with polarity true, and these defaults stand until LoadPage or a property
        /// change repaints a channel.
        /// </summary>
        protected void InitTypeControls()
        {
            muteButton = new Button[8];
            polarityButton = new Button[8];

            for (int i = 1; i <= 8; i++)
            {
                string s = "btnMute" + i;
                muteButton[i - 1] = Controls.Find(s, true)[0] as Button;

                s = "btnPolarity" + i;
                polarityButton[i - 1] = Controls.Find(s, true)[0] as Button;
            }

            for (int i = 1; i <= NumChannels; i++)
            {
                UpdateMuteButton(i, false);
            }

            for (int i = 1; i <= NumChannels; i++)
            {
                UpdatePolarityButton(i, true);
            }
            
        }

        /// <summary>
        /// Maps a channel number to a row on the current page: row = channel - 8 * (page - 1). On
        /// page 2, channel 11 lands on row 3, while channel 5 gives -3 and is skipped. For
        /// DigitalStream owners, channels outside 1..StreamCount are also ignored.
        /// </summary>
        private void UpdateMuteButton(int channelIndex, bool muteValue)
        {
            if (OwnerNode is DigitalStream digitalStream)
            {
                if (channelIndex < 1 || channelIndex > digitalStream.StreamCount)
                    return;
            }
            int button = channelIndex - 8 * (CurrentPage - 1);
            if (button < 1 || button > 8)
                return;

            Color color;
            Color fcolor;
            if (muteValue)
            {
                color = muteOnColor;
                fcolor = Color.White;
            }
            else
            {
                color = muteOffColor;
                fcolor = Color.Black;
            }

            int index = button - 1;
            if (muteButton != null && muteButton[index] != null)
            {
                muteButton[index].BackColor = color;
                muteButton[index].ForeColor = fcolor;
                // Image 1 marks muted and image 0 unmuted, mirroring the colour choice.
                muteButton[index].ImageIndex = muteValue ? 1 : 0;
            }
        }

        /// <summary>
        /// Uses the same page-to-row mapping as UpdateMuteButton. A true property value shows
        /// crimson "Polarity -" and false shows green "Polarity +".
        /// </summary>
        private void UpdatePolarityButton(int channelIndex, bool polarityValue)
        {
            if (OwnerNode is DigitalStream digitalStream)
            {
                if (channelIndex < 1 || channelIndex > digitalStream.StreamCount)
                    return;
            }
            int button = channelIndex - 8 * (CurrentPage - 1);
            if (button < 1 || button > 8)
                return;

            Color color;
            Color fcolor;
            string buttonText;
            if (polarityValue)
            {
                color = polarityOnColor;
                fcolor = Color.White;
                buttonText = "Polarity -";
            }
            else
            {
                color = polarityOffColor;
                fcolor = Color.White;
                buttonText = "Polarity +";
            }

            int index = button - 1;
            if (polarityButton != null && polarityButton[index] != null)
            {
                polarityButton[index].BackColor = color;
                polarityButton[index].ForeColor = fcolor;
                polarityButton[index].Text = buttonText;
                polarityButton[index].ImageIndex = polarityValue ? 1 : 0;
            }
        }

        /// <summary>
        /// Paints a mute or polarity button from the property named in its Tag. It does nothing
        /// when the tag or property is missing or the value prints as empty. For non-label controls
        /// it also ties Enabled to the property not being read-only.
        /// </summary>
        private void SyncFromNodeProperty(Control control)
        {
            if (control == null)
            {
                return;
            }

            var propName = control.Tag as string;
            if (string.IsNullOrEmpty(propName))
            {
                return;
            }

            CreatorProperty prop = OwnerNode.GetProperty(propName);
            if (prop == null)
            {
                return;
            }

            if (prop.GetValue().ToString().Length == 0)
            {
                return;
            }

            if (control is Button && control.Tag.ToString().Contains(DigitalStream.PROP_MUTE))
            {
                string s = control.Tag.ToString();
                s = s.Replace("mute", "");
                var ch = int.Parse(s);

                var muteValue = (bool)prop.GetValue();
                UpdateMuteButton(ch, muteValue);
            }
            else if (control is Button && control.Tag.ToString().Contains(TalkerStream.PROP_POLARITY))
            {
                string s = control.Tag.ToString();
                s = s.Replace("polarity", "");
                var ch = int.Parse(s);

                var polarityValue = (bool)prop.GetValue();
                UpdatePolarityButton(ch, polarityValue);
            }

            if (!(control is Label))
                control.Enabled = !prop.ReadOnly;
        }

        /// <summary>
        /// Shows channels firstChannel..lastChannel in rows 1 to 8. With 12 channels on page 2 that
        /// is channels 9 to 12, and rows 5 to 8 are hidden. It then reloads button states, labels,
        /// button tags and level texts for those channels.
        /// </summary>
        protected override void LoadPage()
        {
            int firstChannel = (1 + ((CurrentPage - 1) * 8));
            int lastChannel = firstChannel + 7;
            if (lastChannel > TotalChannels)
                lastChannel = TotalChannels;
            // The form's Tag records the page position as "current:total", for example "2:2".
            Tag = CurrentPage + ":" + NumPages;

            // Load mute buttons' states.
            int j = 1;
            for (var i = firstChannel; i <= lastChannel; i++)
            {
                var muteProp = "mute" + i;
                // Assumes a "muteN" and "polarityN" property exists for every channel on the page;
                // GetProperty returning null would throw here.
                var value = (bool)OwnerNode.GetProperty(muteProp).GetValue();
                UpdateMuteButton(i, value);
                j += 1;
            }

            // Load polarity buttons' states.
            j = 1;
            for (var i = firstChannel; i <= lastChannel; i++)
            {
                var polarityProp = "polarity" + i;
                var value = (bool)OwnerNode.GetProperty(polarityProp).GetValue();
                UpdatePolarityButton(i, value);
                j += 1;
            }

            // Set the visibility of the level labels and text boxes...
            var numChannelsOnPage = lastChannel - firstChannel + 1;
            // Rows past the last channel on this page are hidden so a short final page shows no
            // stale controls.
            for (var i = 1; i <= 8; i++)
            {
                var enablePage = i <= numChannelsOnPage;

                // Lookup the Mute button control on the form for this channel...
                var controlName = "btnMute" + i;
                var muteButtonControls = Controls.Find(controlName, true);
                if (muteButtonControls.Length > 0)
                    muteButtonControls[0].Visible = enablePage;

                // Lookup the Polarity button control on the form for this channel...
                controlName = "btnPolarity" + i;
                var polarityButtonControls = Controls.Find(controlName, true);
                if (polarityButtonControls.Length > 0)
                    polarityButtonControls[0].Visible = enablePage;

                // Set the visibility of the Level Label...
                controlName = "lblTx" + i;
                var levelLabelControls = Controls.Find(controlName, true);
                if (levelLabelControls.Length > 0)
                    levelLabelControls[0].Visible = enablePage;

                // Set the visibility of the Level TextBox...
                controlName = "txtLevel" + i;
                var levelTextBoxControls = Controls.Find(controlName, true);
                if (levelTextBoxControls.Length > 0)
                    levelTextBoxControls[0].Visible = enablePage;
            }

            // Update level values...
            for (int i = 1, ch = firstChannel;
                i <= NumChannels;
                i++, ch++)
            {
                // Get the label property for the current channel...
                CreatorProperty prop = OwnerNode.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + ch);

                // Set the labels' text properties on the form for this channel...
                if (prop != null)
                {
                    // With no stored label the row falls back to a numbered name that includes the
                    // txIndex offset, matching what InitializeGUIComponents produced.
                    string labelValue = (string)prop.GetValue();

                    // Fall back to the numbered default if no label for this channel...
                    if (labelValue.Length == 0)
                        labelArray[i - 1].Text = "Ch " + (ch + (txIndex - 1) * NumChannels);
                    else
                        labelArray[i - 1].Text = OwnerNode.TrimLabel(labelValue, DigitalStream.LABEL_MAX_WIDTH_PIXELS_FORM);
                }

                // Set the tags for the mute and polarity buttons on the form for this channel...
                muteButton[i - 1].Tag = "mute" + ch;
                // Retagging is what makes a click on a row act on the page's channel: on page 2,
                // row 1's mute button now edits "mute9".
                polarityButton[i - 1].Tag = "polarity" + ch;

                // Now deal with the level text boxes on the form for this channel...
                var levelTextBoxName = "txtLevel" + i;
                var levelPropName = DigitalStream.PROP_LEVEL + ch;
                CreatorProperty levelProperty = OwnerNode.GetProperty(levelPropName);
                if (levelProperty != null && levelProperty.Converter != null)
                {
                    string newTextBoxValue = levelProperty.Converter.ConvertToString(levelProperty.GetValue());

                    var matchedControls = this.Controls.Find(levelTextBoxName, true);
                    if (matchedControls.Length > 0)
                        matchedControls[0].Text = newTextBoxValue;
                }
            }
        }

        /// <summary>
        /// These four overrides let the base paging logic enable or show this form's own page
        /// buttons, which start hidden in the designer.
        /// </summary>
        protected override void EnablePageDownButton(bool enabled)
        {
            pageDownButton.Enabled = enabled;
        }

        protected override void EnablePageUpButton(bool enabled)
        {
            pageUpButton.Enabled = enabled;
        }

        protected override void ShowPageDownButton(bool show)
        {
            pageDownButton.Visible = show;
        }

        protected override void ShowPageUpButton(bool show)
        {
            pageUpButton.Visible = show;
        }

        /// <summary>
        /// Hiding also forgets the track bar, so the next show must set currentTrackBar first, as
        /// OnTextBoxMouseUp does.
        /// </summary>
        private void VisibleCurrentTrackBar(bool visible)
        {
            if (currentTrackBar != null)
            {
                currentTrackBar.Visible = visible;
            }
            if (visible == false)
            {
                currentTrackBar = null;
            }
        }

        private void OnControlMouseUp(object sender, MouseEventArgs args)
        {
            VisibleCurrentTrackBar(false);
        }

        private void OnTrackBarLostFocus(object sender, EventArgs args)
        {
            VisibleCurrentTrackBar(false);
        }

        /// <summary>
        /// On a press in a level box, loads the matching track bar with the box's current value and
        /// keeps it hidden; OnTextBoxMouseUp decides whether to show it.
        /// </summary>
        private void OnTextBoxMouseDown(object sender, MouseEventArgs args)
        {
            var tb = sender as TextBox;

            if (tb == null)
                return;

            var pName = tb.Tag.ToString();

            if (pName.StartsWith(DigitalStream.PROP_LEVEL))
            {
                if (!(trackBarMap[pName] is TrackBar trackBar))
                    return;

                trackBar.SendToBack();

                var cpLevel = Node.GetProperty(pName);
                if (cpLevel == null)
                {
                    return;
                }

                // -60.5 is used when the box shows "-∞" or the property has no converter.
                var value = -60.5;
                if (!tb.Text.Equals("-∞") && cpLevel.Converter != null)
                {
                    value = double.Parse(cpLevel.Converter.ConvertTo(tb.Text, typeof(double)).ToString());
                }

                // Track bar positions are the dB value times 100, matching the scaling in
                // InitTrackBars: "-12.5" becomes -1250.
                trackBar.Value = (int)(value * 100);
                trackBar.Visible = false;

                trackBar.BringToFront();
            }
            if (args.Button == MouseButtons.Left)
            {
                tb.Refresh();
            }
        }

        /// <summary>
        /// Any mouse release closes the open track bar. A right-button release then opens the one
        /// mapped to this box's tag, so a right click switches between boxes.
        /// </summary>
        private void OnTextBoxMouseUp(object sender, MouseEventArgs args)
        {
            if (currentTrackBar != null)
            {
                VisibleCurrentTrackBar(false);
            }
            if (args.Button == MouseButtons.Right)
            {
                string tag = ((Control)sender).Tag.ToString();
                var tb = trackBarMap[tag] as TrackBar;
                if (tb != null)
                {
                    currentTrackBar = tb;
                    VisibleCurrentTrackBar(true);
                }
            }
        }

        private void OnTextBoxMouseMove(object sender, MouseEventArgs args)
        {
            var tb = sender as TextBox;
            if (tb == null)
                return;

            if (args.Button == MouseButtons.Left)
            {
                tb.Refresh();
            }
        }

        /// <summary>
        /// Creates one track bar per channel, adds it to the form, and lets InitializeGUIComponents
        /// hide it and shift its tag when needed. The map key is that final tag, so it matches the
        /// level text box tags shifted the same way.
        /// </summary>
        private void InitTrackBars(int count, string propertyName, bool increment)
        {
            for (int i = 1; i <= count; i++)
            {
                var pName = increment ? propertyName + i : propertyName;

                var trackBar = CreateTrackBar(i, pName);
                Controls.Add(trackBar);
                trackBar.BringToFront();

                InitializeGUIComponents(trackBar);

                string trackBarTag = trackBar.Tag as string;

                // The property is looked up by the possibly shifted tag and must exist, since its
                // LimitProperty is read without a null check.
                var property = OwnerObject.GetProperty(trackBarTag);

                if (property.LimitProperty != null && property.LimitProperty.Max != null && property.LimitProperty.Min != null && property.LimitProperty.Step != null)
                {
                    // Limits are scaled by 100 like trackBar.Value. For max 12, min -60 and step
                    // 0.5: SmallChange 50, LargeChange 250, and TickFrequency (1200 + 6000) / 10 =
                    // 720.
                    var max = double.Parse(property.LimitProperty.Max.ToString()) * 100;
                    var min = double.Parse(property.LimitProperty.Min.ToString()) * 100;
                    var step = double.Parse(property.LimitProperty.Step.ToString()) * 100;

                    trackBar.SmallChange = (int)step;
                    trackBar.LargeChange = trackBar.SmallChange * 5;
                    trackBar.TickFrequency = (int)(Math.Abs(max) + Math.Abs(min)) / 10;
                }
                
                trackBarMap[trackBar.Tag.ToString()] = trackBar;
            }
        }

        /// <summary>
        /// Builds a hidden vertical track bar tagged with the property name. When a text box
        /// matches the name, the bar is sized to the box's width, placed at its right edge, and the
        /// box text is set from the property.
        /// </summary>
        private TrackBar CreateTrackBar(int index, string propName)
        {
            var trackBar = new Util.IncrementalTrackBar
            {
                Tag = propName,
                BackColor = Color.Lavender,
                Orientation = Orientation.Vertical,
                AutoSize = false,
                Visible = false
            };
            PanelObjects.Groups.Group.InitializeTrackBars(trackBar);

            TextBox tb = FindTargetTextBox(propName);
            if (tb != null)
            {
                trackBar.Width = tb.Width;
                trackBar.Height = 86;
                // Box coordinates are relative to its panel, so the panel's Left is added to get a
                // form position.
                trackBar.Left = tb.Parent.Left + tb.Left + tb.Width;
                // The bar's bottom edge lands tb.Height + 2 pixels below the box's bottom (22 for
                // a 20-pixel box), with panelHeader.Height added to the vertical offset.
                trackBar.Top = panelHeader.Height + tb.Parent.Top + tb.Top - (trackBar.Height - tb.Height) + tb.Height + 2;

                if (isDante)
                {
                    if (index == 7)
                        trackBar.Top -= 20;
                    else if (index == 8)
                        trackBar.Top -= 40;
                }

                // Set the value...
                var cProp = OwnerNode.GetProperty(propName);
                if (cProp.Converter != null)
                {
                    string label = cProp.Converter.ConvertToString(cProp.GetValue());
                    tb.Text = label;
                }
            }

            trackBar.LostFocus -= OnTrackBarLostFocus;
            trackBar.LostFocus += OnTrackBarLostFocus;
            return trackBar;
        }

        private TextBox FindTargetTextBox(string propName)
        {
            // Returns the first TextBox among the controls FindControls returns for the name, or
            // null when there is none.
            return FindControls(propName).OfType<TextBox>().FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Fits the window to what it shows: without the card properties group the form is the
        /// group's height shorter, as the listener's form.
        /// </summary>
        private void UpdateWindowSize()
        {
            // Each call subtracts the group's height again, so it is called only once, from the
            // constructor.
            if (!Node.IncludeCardPropertiesOnForm)
            {
                Size = new Size(Size.Width, Size.Height - groupBox1.Height);
            }
        }
    }
}
