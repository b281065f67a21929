using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of an automatic mic mixer: a row per input channel (level and mute, "inputLevel"
    /// + channel, "inputMute" + channel), the output's level and mute, and the mixer's link type
    /// and link id. The controls are bound to the node's properties by their tags.
    /// </summary>
    public class AMMForm : AbstractForm
    {
        /// <summary>Background of the highest-gain mic and of a selected meter group.</summary>
        public static readonly Color AccentColor1 = Color.FromArgb(255, 214, 102);
        /// <summary>Background of an active mic and of the meter bars.</summary>
        public static readonly Color AccentColor2 = Color.FromArgb(120, 200, 120);
        /// <summary>Background of the mic and meter panels.</summary>
        public static readonly Color BaseBgColor = Color.WhiteSmoke;

        protected const int RowHeight = 28;

        protected readonly ComboBox comboLinkType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        protected readonly ComboBox comboLinkId = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        protected int nextTop = 8;

        public AMMForm(AMM ownerNode) : this(ownerNode, ownerNode.ChannelCount, AMM.PropInputLabel, AMM.PropInputLevel, AMM.PropInputMute,
            AMM.PropOutputLevel, AMM.PropOutputMute, AMM.PropLinkType, AMM.PropLinkId)
        {
        }

        protected AMMForm(SPModuleNode ownerNode, int channelCount, string labelName, string levelName, string muteName,
            string outputLevelName, string outputMuteName, string linkTypeName, string linkIdName)
            : base(ownerNode, true)
        {
            for (int ch = 1; ch <= channelCount; ch++)
                AddRow(ownerNode.GetPropertyValue(labelName + ch) as string ?? "Input " + ch, levelName + ch, muteName + ch);
            AddRow("Output", outputLevelName, outputMuteName);

            AddLabeled("Link type", comboLinkType, linkTypeName);
            AddLabeled("Link id", comboLinkId, linkIdName);
            ClientSize = new Size(Math.Max(ClientSize.Width, 320), Math.Max(ClientSize.Height, nextTop + 60));

            InitializeGUIComponents();
            UpdateLinkIdDropDown();
            UpdateInputModeControls();
        }

        protected Control Body
        {
            get { return panelBody != null ? panelBody : this; }
        }

        private void AddRow(string label, string levelName, string muteName)
        {
            Body.Controls.Add(new Label { Location = new Point(8, nextTop + 4), Size = new Size(110, 18), Text = label });
            Body.Controls.Add(new TextBox { Name = levelName, Tag = levelName, Location = new Point(124, nextTop), Size = new Size(56, 20) });
            Body.Controls.Add(new Button { Name = muteName, Tag = muteName, Location = new Point(186, nextTop - 1), Size = new Size(56, 22), Text = "Mute",
                ImageList = MuteImages, ImageAlign = ContentAlignment.MiddleLeft });
            nextTop += RowHeight;
        }

        private static ImageList muteImages;

        /// <summary>
        /// The mute buttons' frames (0 off, 1 on: a grey or a red mark), since a bound button keeps
        /// its property's state as its image index.
        /// </summary>
        private static ImageList MuteImages
        {
            get
            {
                if (muteImages == null)
                {
                    muteImages = new ImageList { ColorDepth = ColorDepth.Depth24Bit, ImageSize = new Size(12, 12) };
                    foreach (Color color in new[] { Color.Gray, Color.Red })
                    {
                        Bitmap frame = new Bitmap(12, 12);
                        using (Graphics g = Graphics.FromImage(frame))
                        using (Brush brush = new SolidBrush(color))
                        {
                            g.Clear(Color.WhiteSmoke);
                            g.FillEllipse(brush, 2, 2, 8, 8);
                        }
                        muteImages.Images.Add(frame);
                    }
                }
                return muteImages;
            }
        }

        protected void AddLabeled(string label, Control control, string propertyName)
        {
            Body.Controls.Add(new Label { Location = new Point(8, nextTop + 4), Size = new Size(110, 18), Text = label });
            control.Name = propertyName;
            control.Tag = propertyName;
            control.Location = new Point(124, nextTop);
            control.Size = new Size(118, 20);
            Body.Controls.Add(control);
            nextTop += RowHeight;
        }

        /// <summary>Shows the link type the node has (its property).</summary>
        public void UpdateLinkTypeDropDown()
        {
            SyncFromNodeProperty(comboLinkType);
            comboLinkType.Enabled = !IDEForm.Instance.IsOnline;
        }

        /// <summary>Offers the link ids (1 to 16 and none) and shows the node's; only a linked mixer has one.</summary>
        public void UpdateLinkIdDropDown()
        {
            CreatorProperty prop = OwnerNode.GetProperty((string)comboLinkId.Tag);
            if (comboLinkId.Items.Count == 0)
            {
                comboLinkId.Items.Add(string.Empty);
                for (int id = 1; id <= 16; id++)
                    comboLinkId.Items.Add(id.ToString());
            }
            string value = prop != null && prop.GetValue() != null ? prop.GetValue().ToString() : string.Empty;
            if (!comboLinkId.Items.Contains(value))
                comboLinkId.Items.Add(value);
            comboLinkId.SelectedItem = value;
            CreatorProperty linkType = OwnerNode.GetProperty((string)comboLinkType.Tag);
            comboLinkId.Enabled = prop != null && linkType != null && linkType.GetValue() != null
                && linkType.GetValue().ToString() != "Standalone" && !IDEForm.Instance.IsOnline;
        }

        /// <summary>Controls that change the layout are locked while online.</summary>
        public virtual void UpdateInputModeControls()
        {
            comboLinkType.Enabled = !IDEForm.Instance.IsOnline;
        }
    }

    /// <summary>
    /// The form of a gated automatic mic mixer (AMMGated): the mixer rows and link choices of the
    /// AMM form, the number of open mics limit and the designated output.
    /// </summary>
    public class AMMGatedForm : AMMForm
    {
        private readonly NumericUpDown numericNomLimit = new NumericUpDown { Minimum = 1, Maximum = 64 };
        private readonly ComboBox comboDesignated = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public AMMGatedForm(AMMGated ownerNode) : base(ownerNode, ownerNode.ChannelCount, AMMGated.PROP_INPUT_LABEL,
            AMMGated.PROP_INPUT_LEVEL, AMMGated.PROP_INPUT_MUTE, AMMGated.PROP_OUTPUT_LEVEL, AMMGated.PROP_OUTPUT_MUTE,
            AMMGated.PROP_LINK_TYPE, AMMGated.PROP_LINK_ID)
        {
            AddLabeled("NOM limit", numericNomLimit, AMMGated.PROP_OUTPUT_NOM_LIMIT);
            AddLabeled("Designated", comboDesignated, AMMGated.PROP_OUTPUT_DESIGNATED);
            ClientSize = new Size(ClientSize.Width, Math.Max(ClientSize.Height, nextTop + 60));
            InitializeGUIComponents(Body);
            UpdateOutputNOMLimitRange(ownerNode.ChannelCount);
            UpdateOutputDesignatedDropDown();
        }

        public AMMGated Node
        {
            get { return OwnerNode as AMMGated; }
        }

        /// <summary>The meters show levels only online.</summary>
        public void InitializeMeterPanel(bool online)
        {
            if (!online)
                UpdateLevelMeter();
        }

        /// <summary>The open mics limit may go up to the channels of the linked mixers.</summary>
        public void UpdateOutputNOMLimitRange(int maximum)
        {
            numericNomLimit.Maximum = Math.Max(numericNomLimit.Minimum, maximum);
            UpdateOutputNOMLimitNumeric();
        }

        public void UpdateOutputNOMLimitNumeric()
        {
            object value = Node.GetPropertyValue(AMMGated.PROP_OUTPUT_NOM_LIMIT);
            if (value != null)
                numericNomLimit.Value = Math.Max(numericNomLimit.Minimum, Math.Min(numericNomLimit.Maximum, Convert.ToDecimal(value)));
        }

        /// <summary>Offers the linked mixers as designated output: each by its label.</summary>
        public void CreateMultiItems(List<AMMGated> amms)
        {
            comboDesignated.Items.Clear();
            comboDesignated.Items.Add(string.Empty);
            foreach (AMMGated amm in amms)
            {
                if (amm != null && !comboDesignated.Items.Contains(amm.LabelString))
                    comboDesignated.Items.Add(amm.LabelString);
            }
        }

        public void SelectDesignatedDropDown(string value)
        {
            if (!comboDesignated.Items.Contains(value ?? string.Empty))
                comboDesignated.Items.Add(value ?? string.Empty);
            comboDesignated.SelectedItem = value ?? string.Empty;
        }

        /// <summary>Shows the node's designated output.</summary>
        public void UpdateOutputDesignatedDropDown()
        {
            object value = Node.GetPropertyValue(AMMGated.PROP_OUTPUT_DESIGNATED);
            SelectDesignatedDropDown(value != null ? value.ToString() : string.Empty);
        }

        /// <summary>The direct outputs are fixed while online.</summary>
        public void UpdateDirectOutputsButtons()
        {
            foreach (Control control in Controls.Find(AMMGated.PROP_DIRECT_OUTS, true))
                control.Enabled = !IDEForm.Instance.IsOnline;
        }
    }
}
