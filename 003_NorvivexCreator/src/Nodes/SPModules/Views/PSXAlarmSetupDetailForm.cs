/*
 * Drives an alarm detail window for the node's owning Gonzo device. It builds one tab per output,
 * merging bridged odd and even pairs into a single tab, and paints alarm indicators from detected
 * values, node properties and status bytes. It also collapses or expands each output's alarm
 * sections by moving controls a fixed number of pixels. Most methods first cast Node.OwnerDSP to
 * Gonzo and return quietly when that fails, and controls inside a tab are looked up by names built
 * from the 1-based output number, such as "panelPTLoad3". UpdateAlarm and
 * InitializeAlarmIndicators share the anyAlarms array, while the relative Move methods depend on
 * the absolute base sizes set by InitializeGPOStatusControls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using static Norvivex.Creator.Nodes.NetworkNode;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public partial class PSXAlarmSetupDetailForm : AbstractForm
    {
        /// <summary>
        /// Rebuilds the tab list from each output's outputConfigN property. Outputs that lack the
        /// property, or that have no matching tab (only outputs 1 to 4 have one), are left out. For
        /// example, with outputs 1 and 2 bridged and outputs 3 and 4 not, the tabs read "Channel 1
        /// + 2", "Channel 3" and "Channel 4".
        /// </summary>
        public void UpdateTabControl()
        {
            Gonzo gonzo = Node.OwnerDSP as Gonzo;
            if (gonzo == null)
            {
                return;
            }

            // Clearing first means tabs are re-added in output order, and the tab of an even
            // output that is now bridged disappears.
            tabControl.TabPages.Clear();
            for (int outputIndex = 0; outputIndex < gonzo.OutputCount; outputIndex++)
            {
                // Property names and tab names are 1-based, while the loop counter is 0-based.
                int outputNumber = outputIndex + 1;
                if (!gonzo.TryGetProperty($"outputConfig{outputNumber}", out CreatorProperty prop))
                {
                    continue;
                }

                NetworkNode.OutputConfigType outputConfig = (NetworkNode.OutputConfigType)prop.GetValue();
                TabPage tabpage = GetOutputTab(outputNumber);
                if (tabpage == null)
                {
                    continue;
                }

                // Layout is suspended around each single add and resumed at the end of the same
                // iteration.
                panelBody.SuspendLayout();
                tabControl.SuspendLayout();
                if (IsOutputBridged(outputConfig))
                {
                    // An even-numbered bridged output is covered by the odd tab before it and gets
                    // no tab of its own.
                    if (outputNumber % 2 != 0)
                    {
                        tabpage.Text = $"Channel {outputNumber} + {outputNumber + 1}";
                        tabControl.Controls.Add(tabpage);
                    }
                }
                else
                {
                    tabpage.Text = $"Channel {outputNumber}";
                    tabControl.Controls.Add(tabpage);
                }
                panelBody.ResumeLayout(false);
                panelBody.PerformLayout();
                tabControl.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Maps a tab position back to the 1-based output number in its title, and a pair title
        /// maps to its odd output. For example, "Channel 3 + 4" gives 3 and "Channel 2" gives 2. An
        /// out-of-range position, a missing page or a title that does not parse yields 0.
        /// </summary>
        private int GetOutputIndexFromTabPage(int index)
        {
            int result = 0;

            if (index < 0 || tabControl.TabPages.Count <= index)
            {
                return result;
            }

            TabPage tabPage = tabControl.TabPages[index];
            if (tabPage == null)
            {
                return result;
            }

            string outputStr = tabPage.Text;
            if (outputStr.Equals("Channel 1 + 2"))
            {
                result = 1;
            }
            else if (outputStr.Equals("Channel 3 + 4"))
            {
                result = 3;
            }
            else
            {
                // Any other title is parsed after its prefix is removed, so a pair title not
                // listed above, such as "2 + 3", fails to parse and gives 0.
                outputStr = outputStr.Replace("Channel ", "");
                if (!int.TryParse(outputStr, out result))
                {
                    result = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the designer tab for a 1-based output number from 1 to 4, or null for any other
        /// value. Callers treat null as the signal to skip that output.
        /// </summary>
        private TabPage GetOutputTab(int index)
        {
            TabPage tabPage = null;
            switch (index)
            {
                case 1:
                    tabPage = outputTab1;
                    break;

                case 2:
                    tabPage = outputTab2;
                    break;

                case 3:
                    tabPage = outputTab3;
                    break;

                case 4:
                    tabPage = outputTab4;
                    break;
            }

            return tabPage;
        }

        /// <summary>
        /// Any of the three bridged modes counts as bridged, and every other OutputConfigType value
        /// is treated as a separate channel.
        /// </summary>
        private bool IsOutputBridged(OutputConfigType mode)
        {
            if (mode == OutputConfigType.Bridged ||
                mode == OutputConfigType.Bridged_70V ||
                mode == OutputConfigType.Bridged_100V)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts every per-output indicator and both device-wide labels into the off colors. It then
        /// resets anyAlarms, so the next UpdateAlarm compares against an all-false state.
        /// </summary>
        private void InitializeAlarmIndicators()
        {
            Gonzo gonzo = Node.OwnerDSP as Gonzo;
            if (gonzo == null)
            {
                return;
            }

            // The indicator arrays are indexed by the 0-based output, so each must hold at least
            // OutputCount entries.
            for (int outputIndex = 0; outputIndex < gonzo.OutputCount; outputIndex++)
            {
                this.shortCircuits[outputIndex].BackColor = this.offColor;
                this.gpoStatus[outputIndex].BackColor = this.offColor;
                this.ptVolAlarms[outputIndex].BackColor = this.offColor;
                this.ptLoadAlarms[outputIndex].BackColor = this.offColor;
                this.nomImpAlarms[outputIndex].BackColor = this.offColor;
                this.shortCircuits[outputIndex].ForeColor = this.offTextColor;
                this.gpoStatus[outputIndex].ForeColor = this.offTextColor;
                this.ptVolAlarms[outputIndex].ForeColor = this.offTextColor;
                this.ptLoadAlarms[outputIndex].ForeColor = this.offTextColor;
                this.nomImpAlarms[outputIndex].ForeColor = this.offTextColor;
            }
            this.labelThermalStress.BackColor = this.offColor;
            this.labelStandby.BackColor = this.offColor;
            this.labelThermalStress.ForeColor = this.offTextColor;
            this.labelStandby.ForeColor = this.offTextColor;

            // Always has four entries whatever OutputCount is; UpdateAlarm compares only the
            // outputs present in both arrays.
            this.anyAlarms = new bool[4];
            this.tabControl.Refresh();
        }

        /// <summary>
        /// Sets italic or regular style on the single control whose Tag equals propName, under the
        /// tab of 1-based output index. Pilot-tone properties are searched in
        /// groupBoxPilotTone{index}. Other properties are searched in the ptVol, ptLoad or nomImp
        /// panel inside groupBoxAdvancedAlarms{index}, chosen by a substring of propName.
        /// </summary>
        public void SetFontStyleCHContorols(int index, string propName, bool isItalic)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control targetControl = null;
            if (propName.Contains("pilotTone"))
            {
                targetControl = tabPage.Controls[$"groupBoxPilotTone{index}"];
            }
            else
            {
                // If propName contains none of the three keys below, the search stays in the
                // advanced alarms group box itself.
                targetControl = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
                if (targetControl == null)
                {
                    return;
                }

                if (propName.Contains("ptVol"))
                {
                    targetControl = targetControl.Controls[$"panelPTVol{index}"];
                }
                else if (propName.Contains("ptLoad"))
                {
                    targetControl = targetControl.Controls[$"panelPTLoad{index}"];
                }
                else if (propName.Contains("nomImp"))
                {
                    targetControl = targetControl.Controls[$"panelNomImp{index}"];
                }
            }

            if (targetControl == null)
            {
                return;
            }

            // Only direct children are scanned, and the loop stops at the first matching Tag.
            foreach (Control contorol in targetControl.Controls)
            {
                if (contorol.Tag != null && contorol.Tag.Equals(propName))
                {
                    FontStyle value = isItalic ? FontStyle.Italic : FontStyle.Regular;
                    // A new Font is built because Font.Style is read-only. The family and size are
                    // kept, and the unit is set to points.
                    contorol.Font = new System.Drawing.Font(contorol.Font.FontFamily, contorol.Font.Size, value, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    break;
                }
            }
        }

        /// <summary>
        /// Writes detected readings per output after scaling the raw values. ptVol is divided by
        /// 100 and shown with two decimals, so 1234 becomes "12.34". ptLoad and nomImp are divided
        /// by 10 and shown with one decimal, so 85 becomes "8.5". The unit label is shown only for
        /// nonzero values, so a zero reading shows "0.00" or "0.0" with no unit. A null or empty
        /// array leaves that group unchanged, and each array's length sets how many outputs it
        /// updates.
        /// </summary>
        public void UpdateImpedance(float[] ptVolValues, float[] ptLoadValues, float[] nomImpValues)
        {
            if (ptVolValues != null && ptVolValues.Length != 0)
            {
                for (int outputIndex = 0; outputIndex < ptVolValues.Length; outputIndex++)
                {
                    float value = ptVolValues[outputIndex] / 100.0f;
                    this.ptVolDetectedVaules[outputIndex].DetectedValue = value.ToString("0.00");
                    this.ptVolDetectedVaulesUnit[outputIndex].Visible = (value != 0);
                }
            }

            if (ptLoadValues != null && ptLoadValues.Length != 0)
            {
                for (int outputIndex = 0; outputIndex < ptLoadValues.Length; outputIndex++)
                {
                    float value = ptLoadValues[outputIndex] / 10.0f;
                    this.ptLoadDetectedVaules[outputIndex].DetectedValue = value.ToString("0.0");
                    this.ptLoadDetectedVaulesUnit[outputIndex].Visible = (value != 0);
                }
            }

            if (nomImpValues != null && nomImpValues.Length != 0)
            {
                for (int outputIndex = 0; outputIndex < nomImpValues.Length; outputIndex++)
                {
                    float value = nomImpValues[outputIndex] / 10.0f;
                    this.nomImpDetectedVaules[outputIndex].DetectedValue = value.ToString("0.0");
                    this.nomImpDetectedVaulesUnit[outputIndex].Visible = (value != 0);
                }
            }
        }

        /// <summary>
        /// Recolors alarm indicators from three per-output detection arrays, the outputPinInfo
        /// status bytes and the standbyIntent property. For each detection kind, an output whose
        /// matching AlarmActiveN property is false shows off colors. When that property is true,
        /// the output shows faultColor if the alarm is detected and normalColor otherwise. Arrays
        /// that are null or empty leave their indicators untouched.
        /// </summary>
        public void UpdateAlarm(bool[] ptVolDetectedAlarms, bool[] ptLoadDetectedAlarms, bool[] nomImpDetectedAlarms, byte[] outputPinInfo)
        {
            int index;
            CreatorProperty property = null;
            Gonzo gonzo = Node.OwnerDSP as Gonzo;
            if (gonzo == null)
            {
                return;
            }
            // Records, per 0-based output, whether any enabled detection or a short circuit is
            // present.
            bool[] haveAlarms = new bool[gonzo.OutputCount];

            if (ptVolDetectedAlarms != null && ptVolDetectedAlarms.Length != 0)
            {
                for (index = 0; index < ptVolDetectedAlarms.Length; index++)
                {
                    // An output without the enable property is skipped and keeps its previous
                    // colors; a detected fault marks its haveAlarms entry.
                    property = Node.GetProperty($"ptVolAlarmActive{index + 1}");
                    if (property != null)
                    {
                        bool isActive = (bool)property.GetValue();
                        if (!isActive)
                        {
                            this.ptVolAlarms[index].BackColor = this.offColor;
                            this.ptVolAlarms[index].ForeColor = this.offTextColor;
                        }
                        else
                        {
                            this.ptVolAlarms[index].ForeColor = this.onTextColor;
                            if (ptVolDetectedAlarms[index])
                            {
                                this.ptVolAlarms[index].BackColor = this.faultColor;
                                haveAlarms[index] = true;
                            }
                            else
                            {
                                this.ptVolAlarms[index].BackColor = this.normalColor;
                            }
                        }
                    }
                }
            }

            if (ptLoadDetectedAlarms != null && ptLoadDetectedAlarms.Length != 0)
            {
                for (index = 0; index < ptLoadDetectedAlarms.Length; index++)
                {
                    property = Node.GetProperty($"ptLoadAlarmActive{index + 1}");
                    if (property != null)
                    {
                        bool isActive = (bool)property.GetValue();
                        if (!isActive)
                        {
                            this.ptLoadAlarms[index].BackColor = this.offColor;
                            this.ptLoadAlarms[index].ForeColor = this.offTextColor;
                        }
                        else
                        {
                            this.ptLoadAlarms[index].ForeColor = this.onTextColor;
                            if (ptLoadDetectedAlarms[index])
                            {
                                this.ptLoadAlarms[index].BackColor = this.faultColor;
                                haveAlarms[index] = true;
                            }
                            else
                            {
                                this.ptLoadAlarms[index].BackColor = this.normalColor;
                            }
                        }
                    }
                }
            }

            if (nomImpDetectedAlarms != null && nomImpDetectedAlarms.Length != 0)
            {
                for (index = 0; index < nomImpDetectedAlarms.Length; index++)
                {
                    property = Node.GetProperty($"nomImpAlarmActive{index + 1}");
                    if (property != null)
                    {
                        bool isActive = (bool)property.GetValue();
                        if (!isActive)
                        {
                            this.nomImpAlarms[index].BackColor = this.offColor;
                            this.nomImpAlarms[index].ForeColor = this.offTextColor;
                        }
                        else
                        {
                            this.nomImpAlarms[index].ForeColor = this.onTextColor;
                            if (nomImpDetectedAlarms[index])
                            {
                                this.nomImpAlarms[index].BackColor = this.faultColor;
                                haveAlarms[index] = true;
                            }
                            else
                            {
                                this.nomImpAlarms[index].BackColor = this.normalColor;
                            }
                        }
                    }
                }
            }

            // Thermal stress is read from byte 19 and counts if either bit of mask 0xC0 is set. It
            // is a single flag for the whole device, not one per output.
            if (outputPinInfo != null && outputPinInfo.Length != 0)
            {
                const int pinIndex1 = 19;
                const byte bitMask1 = 0xC0;
                bool haveThermalStress = (outputPinInfo[pinIndex1] & bitMask1) != 0;
                this.labelThermalStress.BackColor = haveThermalStress ? this.faultColor : this.normalColor;
                this.labelThermalStress.ForeColor = this.onTextColor;

                const int pinIndex2 = 24;
                const byte bitMask2 = 0x01;
                // Short-circuit flags are bit 0 of consecutive bytes starting at 24, one byte per
                // output: output 1 uses byte 24 and output 2 uses byte 25. The array must
                // therefore reach index 24 + OutputCount - 1.
                for (index = 0; index < gonzo.OutputCount; index++)
                {
                    bool haveShortCircuit = (outputPinInfo[pinIndex2 + index] & bitMask2) != 0;
                    this.shortCircuits[index].BackColor = haveShortCircuit ? this.faultColor : this.normalColor;
                    this.shortCircuits[index].ForeColor = this.onTextColor;

                    // A short circuit counts toward the output's alarm even when no detection
                    // arrays were passed.
                    haveAlarms[index] |= haveShortCircuit;
                }
            }

            // Standby comes from the device's property, not from outputPinInfo, and is shown in
            // faultColor when true.
            property = gonzo.GetProperty("standbyIntent");
            if (property != null)
            {
                bool isInStandby = (bool)property.GetValue();
                this.labelStandby.BackColor = isInStandby ? this.faultColor : this.normalColor;
                this.labelStandby.ForeColor = this.onTextColor;
            }

            for (index = 0; index < this.anyAlarms.Length && index < haveAlarms.Length; index++)
            {
                // haveAlarms is sized by OutputCount, while anyAlarms always has 4 entries. Only
                // the outputs present in both are compared.
                if (haveAlarms[index] != this.anyAlarms[index])
                {
                    // The tab control is repainted only when an output's alarm flag changes, once
                    // for each changed output.
                    this.anyAlarms[index] = haveAlarms[index];
                    this.tabControl.Refresh();
                }
            }
        }

        /// <summary>
        /// index is the 1-based output number, and values of 0 or less are ignored. An active GPO
        /// is drawn in faultColor, an inactive one in normalColor.
        /// </summary>
        public void UpdateGPOStatus(int index)
        {
            CreatorProperty property = Node.GetProperty($"gpoStatus{index}");
            if(property != null && index > 0)
            {
                bool isActive = (bool)property.GetValue();
                this.gpoStatus[index - 1].BackColor = isActive ? this.faultColor : this.normalColor;
                this.gpoStatus[index - 1].ForeColor = this.onTextColor;
            }
        }

        /// <summary>
        /// Shows the pilot tone generator state of 1-based output index as a green "On" or red
        /// "Off" button. Nothing changes when the pilotToneEnableGeneratorN property is missing.
        /// </summary>
        private void UpdateGeneratorButton(int index)
        {
            CreatorProperty property = Node.GetProperty(string.Concat("pilotToneEnableGenerator", index));
            if (property == null)
            {
                return;
            }
            
            string text;
            Color color;
            if ((bool)property.GetValue())
            {
                color = Color.Green;
                text = "On";
            }
            else
            {
                color = Color.Red;
                text = "Off";
            }
            
            pilotToneGenerators[index - 1].BackColor = color;
            pilotToneGenerators[index - 1].Text = text;
        }
        
        /// <summary>
        /// Refreshes the two header labels from the owning device's label and IP address. Nothing
        /// changes when the owner is not a Gonzo.
        /// </summary>
        public void UpdateDeviceInfo()
        {
            Gonzo gonzo = Node.OwnerDSP as Gonzo;
            if (gonzo == null)
            {
                return;
            }

            this.labelDeviceName.Text = "Device Name : " + gonzo.LabelString;
            this.labelIPAddress.Text = "IP : " + gonzo.IPAddress;
        }

        /// <summary>
        /// Applies the stored collapse states. Only a property that is false triggers a collapse,
        /// so a true value leaves that section as it is. Each collapse moves the controls below up
        /// by 40 pixels relative to where they are, so calling this again moves them up once more.
        /// </summary>
        private void UpdateExpandStatus()
        {
            Gonzo gonzo = Node.OwnerDSP as Gonzo;
            if (gonzo == null)
            {
                return;
            }

            for (int index = 1; index <= gonzo.OutputCount; index++)
            {
                CreatorProperty property = Node.GetProperty(string.Concat("isExpandPTVol", index));
                if (property != null && (bool)property.GetValue() == false)
                {
                    this.UpdatePTVolPanel(index, false);
                }

                property = Node.GetProperty(string.Concat("isExpandPTLoad", index));
                if (property != null && (bool)property.GetValue() == false)
                {
                    this.UpdatePTLoadPanel(index, false);
                }

                property = Node.GetProperty(string.Concat("isExpandNomImp", index));
                if (property != null && (bool)property.GetValue() == false)
                {
                    this.UpdateNomImpPanel(index, false);
                }
            }
        }

        /// <summary>
        /// Expands or collapses the PT voltage panel of 1-based output index. The panel swaps with
        /// a one-line label, and the button shows "-" when expanded or "+" when collapsed. This
        /// panel sits first, so the PT load controls, the nominal impedance controls and the GPO
        /// sizes all move by 40 pixels. A missing tab or control makes it return before anything
        /// changes.
        /// </summary>
        private void UpdatePTVolPanel(int index, bool isExpand)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            Control panel = groupBoxAdvancedAlarms.Controls[$"panelPTVol{index}"];
            Control buttonExpand = groupBoxAdvancedAlarms.Controls[$"buttonExpandPTVol{index}"];
            Control label = groupBoxAdvancedAlarms.Controls[$"labelLineExpandPTVol{index}"];
            if (panel == null || buttonExpand == null || label == null)
            {
                return;
            }

            // The button is disabled while controls move and re-enabled before layout resumes.
            this.SuspendLayout();
            buttonExpand.Enabled = false;
            
            if (isExpand)
            {
                panel.Visible = true;
                label.Visible = false;
                buttonExpand.Text = "-";
                this.MovePTLoadControls(index, true);
                this.MoveNomImpControls(index, true);
                this.MoveGPOStatusControls(index, true);
            }
            else
            {
                panel.Visible = false;
                label.Visible = true;
                // BringToFront puts the collapsed line label on top of any controls that overlap
                // it.
                label.BringToFront();
                buttonExpand.Text = "+";
                this.MovePTLoadControls(index, false);
                this.MoveNomImpControls(index, false);
                this.MoveGPOStatusControls(index, false);
            }

            buttonExpand.Enabled = true;
            this.ResumeLayout();
            this.Refresh();
        }

        /// <summary>
        /// Follows the PT voltage pattern one section lower, so only the nominal impedance controls
        /// and the GPO layout are shifted.
        /// </summary>
        private void UpdatePTLoadPanel(int index, bool isExpand)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            Control panel = groupBoxAdvancedAlarms.Controls[$"panelPTLoad{index}"];
            Control buttonExpand = groupBoxAdvancedAlarms.Controls[$"buttonExpandPTLoad{index}"];
            Control label = groupBoxAdvancedAlarms.Controls[$"labelLineExpandPTLoad{index}"];
            if (panel == null || buttonExpand == null || label == null)
            {
                return;
            }

            this.SuspendLayout();
            buttonExpand.Enabled = false;
            
            if (isExpand)
            {
                panel.Visible = true;
                label.Visible = false;
                buttonExpand.Text = "-";
                this.MoveNomImpControls(index, true);
                this.MoveGPOStatusControls(index, true);
            }
            else
            {
                panel.Visible = false;
                label.Visible = true;
                label.BringToFront();
                buttonExpand.Text = "+";
                this.MoveNomImpControls(index, false);
                this.MoveGPOStatusControls(index, false);
            }

            buttonExpand.Enabled = true;
            this.ResumeLayout();
            this.Refresh();
        }

        /// <summary>
        /// This is the last collapsible section, so only the GPO box and the container sizes
        /// change.
        /// </summary>
        private void UpdateNomImpPanel(int index, bool isExpand)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            Control panel = groupBoxAdvancedAlarms.Controls[$"panelNomImp{index}"];
            Control buttonExpand = groupBoxAdvancedAlarms.Controls[$"buttonExpandNomImp{index}"];
            Control label = groupBoxAdvancedAlarms.Controls[$"labelLineExpandNomImp{index}"];
            if (panel == null || buttonExpand == null || label == null)
            {
                return;
            }

            this.SuspendLayout();
            buttonExpand.Enabled = false;
            
            if (isExpand)
            {
                panel.Visible = true;
                label.Visible = false;
                buttonExpand.Text = "-";
                this.MoveGPOStatusControls(index, true);
            }
            else
            {
                panel.Visible = false;
                label.Visible = true;
                label.BringToFront();
                buttonExpand.Text = "+";
                this.MoveGPOStatusControls(index, false);
            }

            buttonExpand.Enabled = true;
            this.ResumeLayout();
            this.Refresh();
        }

        /// <summary>
        /// Moves the five PT load controls down 40 pixels on expand or up 40 on collapse. If any
        /// one of them is missing, none is moved, so the controls keep their positions relative to
        /// each other.
        /// </summary>
        private void MovePTLoadControls(int index, bool isExpand)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            int offsetY = isExpand ? 40 : -40;
            Control panel = groupBoxAdvancedAlarms.Controls[$"panelPTLoad{index}"];
            Control label = groupBoxAdvancedAlarms.Controls[$"labelPTLoadAlarm{index}"];
            Control checkBox = groupBoxAdvancedAlarms.Controls[$"checkBoxPTLoadAlarm{index}"];
            Control buttonExpand = groupBoxAdvancedAlarms.Controls[$"buttonExpandPTLoad{index}"];
            Control conrtrolLineExpand = groupBoxAdvancedAlarms.Controls[$"labelLineExpandPTLoad{index}"];

            if (panel == null || label == null || checkBox == null || buttonExpand == null || conrtrolLineExpand == null)
            {
                return;
            }

            panel.Location = new Point(panel.Location.X, panel.Location.Y + offsetY);
            label.Location = new Point(label.Location.X, label.Location.Y + offsetY);
            checkBox.Location = new Point(checkBox.Location.X, checkBox.Location.Y + offsetY);
            buttonExpand.Location = new Point(buttonExpand.Location.X, buttonExpand.Location.Y + offsetY);
            conrtrolLineExpand.Location = new Point(conrtrolLineExpand.Location.X, conrtrolLineExpand.Location.Y + offsetY);
        }

        /// <summary>
        /// Applies the same relative 40-pixel shift to the nominal impedance controls. Repeated
        /// calls add up, so expand and collapse calls must stay paired.
        /// </summary>
        private void MoveNomImpControls(int index, bool isExpand)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            int offsetY = isExpand ? 40 : -40;
            Control panel = groupBoxAdvancedAlarms.Controls[$"panelNomImp{index}"];
            Control label = groupBoxAdvancedAlarms.Controls[$"labelNomImpAlarm{index}"];
            Control checkBox = groupBoxAdvancedAlarms.Controls[$"checkBoxNomImpAlarm{index}"];
            Control buttonExpand = groupBoxAdvancedAlarms.Controls[$"buttonExpandNomImp{index}"];
            Control conrtrolLineExpand = groupBoxAdvancedAlarms.Controls[$"labelLineExpandNomImp{index}"];

            if (panel == null || label == null || checkBox == null || buttonExpand == null || conrtrolLineExpand == null)
            {
                return;
            }

            panel.Location = new Point(panel.Location.X, panel.Location.Y + offsetY);
            label.Location = new Point(label.Location.X, label.Location.Y + offsetY);
            checkBox.Location = new Point(checkBox.Location.X, checkBox.Location.Y + offsetY);
            buttonExpand.Location = new Point(buttonExpand.Location.X, buttonExpand.Location.Y + offsetY);
            conrtrolLineExpand.Location = new Point(conrtrolLineExpand.Location.X, conrtrolLineExpand.Location.Y + offsetY);
        }

        /// <summary>
        /// Grows or shrinks the group box, tab page, tab control and form by 40 pixels and moves
        /// the GPO box by the same amount. This happens only when index's tab is the selected one;
        /// for any other tab the call does nothing.
        /// </summary>
        private void MoveGPOStatusControls(int index, bool isExpand)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null || tabPage != tabControl.SelectedTab)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            int offsetY = isExpand ? 40 : -40;
            // All five changes use the same offset, which keeps them in line with
            // InitializeGPOStatusControls' base sizes minus 40 per collapsed section.
            groupBoxAdvancedAlarms.Size = new Size(groupBoxAdvancedAlarms.Width, groupBoxAdvancedAlarms.Height + offsetY);
            tabPage.Size = new Size(tabPage.Width, tabPage.Height + offsetY);
            tabControl.Size = new Size(tabControl.Width, tabControl.Height + offsetY);
            groupBoxGPOStaus.Location = new Point(groupBoxGPOStaus.Location.X, groupBoxGPOStaus.Location.Y + offsetY);
            Size = new Size(Width, Height + offsetY);
        }

        /// <summary>
        /// Sets absolute sizes from fixed base values, minus 40 pixels for each collapsed section
        /// of output index. With PT voltage and PT load collapsed, the offset is 80: group box
        /// height 282, tab page height 412, tab control height 450, GPO box at y 570 and form
        /// height 690.
        /// </summary>
        private void InitializeGPOStatusControls(int index)
        {
            TabPage tabPage = GetOutputTab(index);
            if (tabPage == null)
            {
                return;
            }

            Control groupBoxAdvancedAlarms = tabPage.Controls[$"groupBoxAdvancedAlarms{index}"];
            if (groupBoxAdvancedAlarms == null)
            {
                return;
            }

            // A missing expand property counts as expanded and adds nothing to the offset.
            int offset = 0;
            CreatorProperty property = Node.GetProperty(string.Concat("isExpandPTVol", index));
            if (property != null && (bool)property.GetValue() == false)
            {
                offset += 40;
            }

            property = Node.GetProperty(string.Concat("isExpandPTLoad", index));
            if (property != null && (bool)property.GetValue() == false)
            {
                offset += 40;
            }

            property = Node.GetProperty(string.Concat("isExpandNomImp", index));
            if (property != null && (bool)property.GetValue() == false)
            {
                offset += 40;
            }

            groupBoxAdvancedAlarms.Size = new Size(510, 362 - offset);
            tabPage.Size = new Size(557, 492 - offset);
            tabControl.Size = new Size(580, 530 - offset);
            groupBoxGPOStaus.Location = new Point(28, 650 - offset);
            Size = new Size(636, 770 - offset);
        }

        /// <summary>
        /// Opens the owning device's alarm log form when the button is clicked.
        /// </summary>
        private void ButtonOpenLog_Click(object sender, EventArgs e)
        {
            (Node.OwnerDSP as Gonzo).ShowAlarmLogForm();
        }

        /// <summary>
        /// Lets callers enable or disable the log button from outside the form.
        /// </summary>
        public void SetButtonOpenLog(bool isEnabled)
        {
            this.buttonOpenLog.Enabled = isEnabled;
        }
        
        /// <summary>
        /// Releases the designer component container when disposing, then lets the base form
        /// dispose its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }
    }
}
