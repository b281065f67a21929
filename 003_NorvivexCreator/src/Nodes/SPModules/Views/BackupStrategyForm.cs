/*
 * Edits the backup settings of a BackupStrategy node for four sources, each shown as a group box
 * that holds an eight-row table: priority labels, a backup-type combo and four priority combos,
 * per-priority thresholds, frequency, upper and lower thresholds, an alarm checkbox and help text.
 * UpdateUI reads each source's backup type, collapses the rows that type does not use, and stacks
 * the boxes one under another. Changing a backup-type combo rebuilds that source's priority lists,
 * and a backupStrategyN property change re-runs the layout. The methods find controls by names and
 * tags built from the source and priority numbers, so designer names must keep that pattern.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// Form for editing backup strategy node parameters.
    /// </summary>
    public class BackupStrategyForm : AbstractForm
    {
        /// <summary>
        /// Constructs a backup strategy form for the given node.
        /// </summary>
        /// <param name="ownerNode">The backup strategy node associated with this form.</param>
        public BackupStrategyForm(BackupStrategy ownerNode)
            : base(ownerNode, true)
        {
            // The designer controls must exist before the base setup and UpdateUI run, because
            // both look controls up by name. UpdateUI runs last so the first layout matches the
            // node's stored backup types.
            InitializeComponent();
            InitializeGUIComponents();
            UpdateUI();
        }

        /// <summary>
        /// Retrieves the backup strategy node associated with this form.
        /// </summary>
        public BackupStrategy Node
        {
            // The constructor only accepts a BackupStrategy, so this cast is expected to succeed;
            // it yields null if OwnerNode was replaced by another type.
            get { return OwnerNode as BackupStrategy; }
        }

        /// <summary>Update visuals for edit mode when going online/offline.</summary>
        public void UpdateActiveStatusValues(bool online = true)
        {
            // Indexed by source number minus one, so the array needs at least four entries.
            BackupStrategy.PriorityType[] priorities = Node.GetActivePriorities();

            // Both loops run from 1 to 4 and build names such as "labelPriority2_3" for source 2,
            // priority 3.
            for (int sourceIndex = 1; sourceIndex <= 4; sourceIndex++)
            {
                CreatorProperty priorityProp = null;
                bool foundActive = false;

                for (int priorityIndex = 1; priorityIndex <= 4; priorityIndex++)
                {
                    string labelText = "";

                    if (online)
                    {
                        // Reads the configured priority for this source and column, e.g.
                        // "priority2_3". It is only read when online; offline the label text stays
                        // empty.
                        priorityProp = Node.GetProperty("priority" + sourceIndex + "_" + priorityIndex);

                        // In mode, there can be only one active priority at a time. Not required to check all properties.
                        if (!foundActive && priorityProp != null && (BackupStrategy.PriorityType)priorityProp.Value == priorities[sourceIndex-1])
                        {
                            // Only the first column whose configured priority equals the source's
                            // active priority is marked. Later columns with the same value keep
                            // plain text because foundActive is already set.
                            labelText = " (active)";
                            foundActive = true;
                        }
                    }

                    // Controls.Find searches recursively, so labels nested inside the group box
                    // and table are found. A missing label is simply skipped.
                    Control priorityLabel = Controls.Find("labelPriority" + sourceIndex + "_" + priorityIndex, true).FirstOrDefault();
                    if (priorityLabel != null)
                    {
                        // When offline, labelText is empty, so every label is reset to "Priority
                        // N".
                        priorityLabel.Text = "Priority " + priorityIndex + labelText;
                    }
                }
            }
        }

        public override void OnOnlineStateChange(bool online)
        {
            // Only going offline refreshes labels here, which clears the " (active)" suffixes.
            // Going online marks nothing in this method.
            base.OnOnlineStateChange(online);

            if(online == false)
            {
                UpdateActiveStatusValues(online);
            }
        }


        // Helper method to adjust backup strategy parameters visibility
        public void UpdateUI()
        {
            // Each of the four backupStrategyN properties must exist, because its value is cast to
            // BackupType without a check. Sources are handled in ascending order because each box
            // is placed under the previous one.
            CreatorProperty prop = Node.GetProperty("backupStrategy" + 1);
            UpdateBackStrategyMode(1, (BackupStrategy.BackupType)prop.Value);

            prop = Node.GetProperty("backupStrategy" + 2);
            UpdateBackStrategyMode(2, (BackupStrategy.BackupType)prop.Value);

            prop = Node.GetProperty("backupStrategy" + 3);
            UpdateBackStrategyMode(3, (BackupStrategy.BackupType)prop.Value);

            prop = Node.GetProperty("backupStrategy" + 4);
            UpdateBackStrategyMode(4, (BackupStrategy.BackupType)prop.Value);

            // Source 4 is the lowest box, so its bottom plus 55 gives the form height. Example
            // with all four set to Force: boxes sit at y 3, 68, 133 and 198, each 65 tall, so the
            // bottom is 263 and the height is 318.
            this.Height = groupBoxSource4.Location.Y + groupBoxSource4.Size.Height + 55;

            this.Refresh();
        }

        public void UpdateBackStrategyMode(int index, BackupStrategy.BackupType type)
        {
            // Looked up by control Name in panelBody's direct children, so this depends on the
            // designer names "groupBoxSourceN" and "tableLayoutPanelSourceN".
            Control groupBox = panelBody.Controls["groupBoxSource" + index];
            TableLayoutPanel groupMembers = (TableLayoutPanel)groupBox.Controls["tableLayoutPanelSource"+index];
            groupMembers.SuspendLayout();

            // Only the labels for priorities 2 to 4 are toggled; the priority 1 label stays
            // visible. All row styles are Absolute, so setting a height to 0 hides a row. Rows: 0
            // labels, 1 combos, 2 per-priority threshold, 3 frequency, 4 upper threshold, 5 lower
            // threshold, 6 alarm checkbox, 7 help text.
            Control priority_2 = groupMembers.Controls["labelPriority"+ index + "_2"];
            Control priority_3 = groupMembers.Controls["labelPriority" + index + "_3"];
            Control priority_4 = groupMembers.Controls["labelPriority" + index + "_4"];

            // Sets the visibility of the backup strategy parameters
            switch (type)
            {
                // Force keeps only rows 0 and 1 (17 + 25 = 42 px of table) and shrinks the box to
                // 65. The priority combos in row 1 stay visible even though their labels 2 to 4
                // are hidden.
                case BackupStrategy.BackupType.Force:
                    //signal presence threshold
                    groupMembers.RowStyles[2].Height = 0;

                    //pilot tone parameters
                    groupMembers.RowStyles[3].Height = 0;
                    groupMembers.RowStyles[4].Height = 0;
                    groupMembers.RowStyles[5].Height = 0;
                    groupMembers.RowStyles[6].Height = 0;
                    groupMembers.RowStyles[7].Height = 0;

                    groupMembers.ResumeLayout();

                    priority_2.Visible = false;
                    priority_3.Visible = false;
                    priority_4.Visible = false;

                    groupBox.Height = 65;
                    break;

                // SignalPresence adds the 25 px threshold row, giving a 67 px table and a 95 px
                // box.
                case BackupStrategy.BackupType.SignalPresence:
                    //signal presence threshold
                    groupMembers.RowStyles[2].Height = 25;

                    //pilot tone parameters
                    groupMembers.RowStyles[3].Height = 0;
                    groupMembers.RowStyles[4].Height = 0;
                    groupMembers.RowStyles[5].Height = 0;
                    groupMembers.RowStyles[6].Height = 0;
                    groupMembers.RowStyles[7].Height = 0;

                    groupMembers.ResumeLayout();

                    priority_2.Visible = true;
                    priority_3.Visible = true;
                    priority_4.Visible = true;

                    groupBox.Height = 95;
                    break;

                // PilotTone shows rows 3 to 7 but hides the threshold row: 17 + 25 + 25 + 25 + 25
                // + 20 + 20 = 157 px of table inside a 176 px box.
                case BackupStrategy.BackupType.PilotTone:
                    //signal presence threshold
                    groupMembers.RowStyles[2].Height = 0;

                    //pilot tone parameters
                    groupMembers.RowStyles[3].Height = 25;
                    groupMembers.RowStyles[4].Height = 25;
                    groupMembers.RowStyles[5].Height = 25;
                    groupMembers.RowStyles[6].Height = 20;
                    groupMembers.RowStyles[7].Height = 20;

                    groupMembers.ResumeLayout();

                    priority_2.Visible = true;
                    priority_3.Visible = true;
                    priority_4.Visible = true;

                    groupBox.Height = 176;
                    break;
            }

            // Source 1 keeps its designer position. Every later box is moved directly under the
            // previous box's bottom, which is why callers must update the boxes in order from 1 to
            // 4 after setting each height.
            if (index > 1)
            {
                Control preControl = panelBody.Controls["groupBoxSource" + (index-1).ToString()];

                groupBox.Location = new System.Drawing.Point(groupBox.Location.X, preControl.Location.Y + preControl.Size.Height);
            }
        }

        /// <summary>
        /// Combo boxes get SelectedIndexChanged wired to OnControlValueChanged, so picking an item
        /// goes through the same path as other value edits.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            base.InitializeGUIComponents(control);

            if (control is ComboBox)
            {
                (control as ComboBox).SelectedIndexChanged += OnControlValueChanged;
            }
        }

        protected override void OnControlValueChanged(object sender, System.EventArgs args)
        {
            Control ctrl = sender as Control;

            // The Tag holds the node property name; controls without one are ignored before the
            // base handler runs.
            if(ctrl == null || ctrl.Tag == null)
            {
                return;
            } 

            // The base handling runs before the priority lists are rebuilt from the node.
            base.OnControlValueChanged(sender, args);

            UpdatePropertyControl(ctrl);
        }

        private void UpdatePropertyControl(Control ctrl)
        {
            string propName = ctrl.Tag as string;

            // Only backup-type combos trigger a rebuild; "backupStrategy3" gives index 3. Priority
            // combo tags such as "priority1_2" fall through, so re-selecting items in
            // UpdateBkupTypeMember does not recurse back into it.
            if(propName.StartsWith("backupStrategy"))
            {
                int index = int.Parse(propName.Replace("backupStrategy", string.Empty));

                UpdateBkupTypeMember(index);
            }
        }

        /// <summary>
        /// Rebuilds the four priority combos of one source from the priority properties' converter
        /// standard values. "None" is left out when the source's backup type is Force.
        /// </summary>
        private void UpdateBkupTypeMember(int index)
        {
            CreatorProperty backupStrategy;
            if (Node.TryGetProperty("backupStrategy" + index, out backupStrategy))
            {
                
                for(int priorityIndex = 1; priorityIndex <=4; priorityIndex ++)
                {
                    // Stops at the first missing combo, so later columns of this source are left
                    // untouched.
                    ComboBox comboBox = Controls.Find("comboBoxPriority" + index + "_" + priorityIndex, true).FirstOrDefault() as ComboBox;
                    if (comboBox == null)
                    {
                        return;
                    }
                    // Clearing the items also drops the current selection; it is restored below.
                    comboBox.Items.Clear();

                    CreatorProperty priorityProp;
                    Node.TryGetProperty("priority" + index + "_" + priorityIndex, out priorityProp);
                    if (priorityProp.Converter != null)
                    {
                        ICollection stdValues = priorityProp.Converter.GetStandardValues();
                        if (stdValues != null)
                        {
                            // Each standard value is turned into display text by the property's
                            // converter. The Force filter compares that text with the enum name,
                            // so it only removes "None" if the converter's text equals
                            // PriorityType.None.ToString().
                            foreach (string item in stdValues.Cast<object>().Select(priorityProp.Converter.ConvertToString))
                            {
                                if ((BackupStrategy.BackupType)backupStrategy.Value == BackupStrategy.BackupType.Force)
                                {
                                    if (item.Equals(BackupStrategy.PriorityType.None.ToString()))
                                    {
                                        continue;
                                    }
                                }
                                comboBox.Items.Add(item);
                            }
                        }

                        BackupStrategy.PriorityType priorityType = (BackupStrategy.PriorityType)priorityProp.GetValue();
                        if (priorityProp.Converter != null)
                        {
                            // Re-selects the stored value by its converter text. This raises
                            // SelectedIndexChanged, which reaches OnControlValueChanged but stops
                            // at UpdatePropertyControl because the tag starts with "priority".
                            comboBox.SelectedItem = priorityProp.Converter.ConvertToString(priorityProp.GetValue());
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Reacts only to changes on this form's own node, and only to backupStrategyN properties.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyChanged(sender, args);

            if (args == null || args.OwnerObject == null)
            {
                return;
            }

            if (!args.OwnerObject.Equals(OwnerNode))
            {
                return;
            }

            if (args.Property == null)
            {
                return;
            }

            // The pattern accepts any digit suffix, e.g. "backupStrategy12"; names like
            // "backupStrategyX" or "priority1_1" are ignored.
            if (System.Text.RegularExpressions.Regex.IsMatch(args.Property.Name, "^backupStrategy[0-9]+$"))
            {
                int index;
                if (int.TryParse(args.Property.Name.Replace("backupStrategy", ""), out index))
                {
                    // Receives the source number parsed from the property name. If parsing fails,
                    // only the layout is refreshed.
                    Node.SetPropertyBrowsable(index);
                }

                // All four boxes are re-laid out, not just the changed one, because each box's
                // position depends on the boxes above it.
                UpdateUI();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Container for designer components. It is disposed only when disposing is true and it is
        /// not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxSource1 = new System.Windows.Forms.GroupBox();
            tableLayoutPanelSource1 = new System.Windows.Forms.TableLayoutPanel();
            upDownThreshold1_4 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold1_3 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold1_2 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold1_1 = new System.Windows.Forms.NumericUpDown();
            labelThreshold1 = new System.Windows.Forms.Label();
            comboBoxBackupStrategy1 = new System.Windows.Forms.ComboBox();
            comboBoxPriority1_1 = new System.Windows.Forms.ComboBox();
            labelPriority1_1 = new System.Windows.Forms.Label();
            labelBackupStrategy1 = new System.Windows.Forms.Label();
            labelPriority1_2 = new System.Windows.Forms.Label();
            labelPriority1_3 = new System.Windows.Forms.Label();
            labelPriority1_4 = new System.Windows.Forms.Label();
            comboBoxPriority1_2 = new System.Windows.Forms.ComboBox();
            comboBoxPriority1_3 = new System.Windows.Forms.ComboBox();
            comboBoxPriority1_4 = new System.Windows.Forms.ComboBox();
            checkBoxEnableAlarm1 = new System.Windows.Forms.CheckBox();
            labelLowerThreshold1 = new System.Windows.Forms.Label();
            upDownLowerThreshold1 = new System.Windows.Forms.NumericUpDown();
            labelUpperThreshold1 = new System.Windows.Forms.Label();
            upDownUpperThreshold1 = new System.Windows.Forms.NumericUpDown();
            labelFrequency1 = new System.Windows.Forms.Label();
            upDownFrequency1 = new System.Windows.Forms.NumericUpDown();
            labelHelpText1 = new System.Windows.Forms.Label();
            groupBoxSource2 = new System.Windows.Forms.GroupBox();
            tableLayoutPanelSource2 = new System.Windows.Forms.TableLayoutPanel();
            upDownThreshold2_4 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold2_3 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold2_2 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold2_1 = new System.Windows.Forms.NumericUpDown();
            labelThreshold2 = new System.Windows.Forms.Label();
            comboBoxBackupStrategy2 = new System.Windows.Forms.ComboBox();
            comboBoxPriority2_1 = new System.Windows.Forms.ComboBox();
            labelPriority2_1 = new System.Windows.Forms.Label();
            labelBackupStrategy2 = new System.Windows.Forms.Label();
            labelPriority2_2 = new System.Windows.Forms.Label();
            labelPriority2_3 = new System.Windows.Forms.Label();
            labelPriority2_4 = new System.Windows.Forms.Label();
            comboBoxPriority2_2 = new System.Windows.Forms.ComboBox();
            comboBoxPriority2_3 = new System.Windows.Forms.ComboBox();
            comboBoxPriority2_4 = new System.Windows.Forms.ComboBox();
            checkBoxEnableAlarm2 = new System.Windows.Forms.CheckBox();
            labelLowerThreshold2 = new System.Windows.Forms.Label();
            upDownLowerThreshold2 = new System.Windows.Forms.NumericUpDown();
            labelUpperThreshold2 = new System.Windows.Forms.Label();
            upDownUpperThreshold2 = new System.Windows.Forms.NumericUpDown();
            labelFrequency2 = new System.Windows.Forms.Label();
            upDownFrequency2 = new System.Windows.Forms.NumericUpDown();
            labelHelpText2 = new System.Windows.Forms.Label();
            groupBoxSource3 = new System.Windows.Forms.GroupBox();
            tableLayoutPanelSource3 = new System.Windows.Forms.TableLayoutPanel();
            upDownThreshold3_4 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold3_3 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold3_2 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold3_1 = new System.Windows.Forms.NumericUpDown();
            labelThreshold3 = new System.Windows.Forms.Label();
            comboBoxBackupStrategy3 = new System.Windows.Forms.ComboBox();
            comboBoxPriority3_1 = new System.Windows.Forms.ComboBox();
            labelPriority3_1 = new System.Windows.Forms.Label();
            labelBackupStrategy3 = new System.Windows.Forms.Label();
            labelPriority3_2 = new System.Windows.Forms.Label();
            labelPriority3_3 = new System.Windows.Forms.Label();
            labelPriority3_4 = new System.Windows.Forms.Label();
            comboBoxPriority3_2 = new System.Windows.Forms.ComboBox();
            comboBoxPriority3_3 = new System.Windows.Forms.ComboBox();
            comboBoxPriority3_4 = new System.Windows.Forms.ComboBox();
            checkBoxEnableAlarm3 = new System.Windows.Forms.CheckBox();
            labelLowerThreshold3 = new System.Windows.Forms.Label();
            upDownLowerThreshold3 = new System.Windows.Forms.NumericUpDown();
            labelUpperThreshold3 = new System.Windows.Forms.Label();
            upDownUpperThreshold3 = new System.Windows.Forms.NumericUpDown();
            labelFrequency3 = new System.Windows.Forms.Label();
            upDownFrequency3 = new System.Windows.Forms.NumericUpDown();
            labelHelpText3 = new System.Windows.Forms.Label();
            groupBoxSource4 = new System.Windows.Forms.GroupBox();
            tableLayoutPanelSource4 = new System.Windows.Forms.TableLayoutPanel();
            upDownThreshold4_4 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold4_3 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold4_2 = new System.Windows.Forms.NumericUpDown();
            upDownThreshold4_1 = new System.Windows.Forms.NumericUpDown();
            labelThreshold4 = new System.Windows.Forms.Label();
            comboBoxBackupStrategy4 = new System.Windows.Forms.ComboBox();
            comboBoxPriority4_1 = new System.Windows.Forms.ComboBox();
            labelPriority4_1 = new System.Windows.Forms.Label();
            labelBackupStrategy4 = new System.Windows.Forms.Label();
            labelPriority4_2 = new System.Windows.Forms.Label();
            labelPriority4_3 = new System.Windows.Forms.Label();
            labelPriority4_4 = new System.Windows.Forms.Label();
            comboBoxPriority4_2 = new System.Windows.Forms.ComboBox();
            comboBoxPriority4_3 = new System.Windows.Forms.ComboBox();
            comboBoxPriority4_4 = new System.Windows.Forms.ComboBox();
            checkBoxEnableAlarm4 = new System.Windows.Forms.CheckBox();
            labelLowerThreshold4 = new System.Windows.Forms.Label();
            upDownLowerThreshold4 = new System.Windows.Forms.NumericUpDown();
            labelUpperThreshold4 = new System.Windows.Forms.Label();
            upDownUpperThreshold4 = new System.Windows.Forms.NumericUpDown();
            labelFrequency4 = new System.Windows.Forms.Label();
            upDownFrequency4 = new System.Windows.Forms.NumericUpDown();
            labelHelpText4 = new System.Windows.Forms.Label();
            panelBody.SuspendLayout();
            groupBoxSource1.SuspendLayout();
            tableLayoutPanelSource1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency1).BeginInit();
            groupBoxSource2.SuspendLayout();
            tableLayoutPanelSource2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency2).BeginInit();
            groupBoxSource3.SuspendLayout();
            tableLayoutPanelSource3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency3).BeginInit();
            groupBoxSource4.SuspendLayout();
            tableLayoutPanelSource4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency4).BeginInit();
            SuspendLayout();
            // 
            // panelHeader
            // 
            panelHeader.Size = new System.Drawing.Size(577, 44);
            // 
            // panelBody
            // 
            panelBody.Controls.Add(groupBoxSource4);
            panelBody.Controls.Add(groupBoxSource3);
            panelBody.Controls.Add(groupBoxSource2);
            panelBody.Controls.Add(groupBoxSource1);
            panelBody.Dock = System.Windows.Forms.DockStyle.None;
            panelBody.Size = new System.Drawing.Size(577, 900);
            // 
            // groupBoxSource1
            // 
            groupBoxSource1.Controls.Add(tableLayoutPanelSource1);
            groupBoxSource1.Location = new System.Drawing.Point(12, 3);
            groupBoxSource1.Name = "groupBoxSource1";
            groupBoxSource1.Size = new System.Drawing.Size(553, 183);
            groupBoxSource1.TabIndex = 1;
            groupBoxSource1.TabStop = false;
            groupBoxSource1.Text = "Source 1";
            // 
            // tableLayoutPanelSource1
            // 
            tableLayoutPanelSource1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tableLayoutPanelSource1.ColumnCount = 5;
            tableLayoutPanelSource1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.91625F));
            tableLayoutPanelSource1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.66089F));
            tableLayoutPanelSource1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource1.Controls.Add(upDownThreshold1_4, 4, 2);
            tableLayoutPanelSource1.Controls.Add(upDownThreshold1_3, 3, 2);
            tableLayoutPanelSource1.Controls.Add(upDownThreshold1_2, 2, 2);
            tableLayoutPanelSource1.Controls.Add(upDownThreshold1_1, 1, 2);
            tableLayoutPanelSource1.Controls.Add(labelThreshold1, 0, 2);
            tableLayoutPanelSource1.Controls.Add(comboBoxBackupStrategy1, 0, 1);
            tableLayoutPanelSource1.Controls.Add(comboBoxPriority1_1, 1, 1);
            tableLayoutPanelSource1.Controls.Add(labelPriority1_1, 1, 0);
            tableLayoutPanelSource1.Controls.Add(labelBackupStrategy1, 0, 0);
            tableLayoutPanelSource1.Controls.Add(labelPriority1_2, 2, 0);
            tableLayoutPanelSource1.Controls.Add(labelPriority1_3, 3, 0);
            tableLayoutPanelSource1.Controls.Add(labelPriority1_4, 4, 0);
            tableLayoutPanelSource1.Controls.Add(comboBoxPriority1_2, 2, 1);
            tableLayoutPanelSource1.Controls.Add(comboBoxPriority1_3, 3, 1);
            tableLayoutPanelSource1.Controls.Add(comboBoxPriority1_4, 4, 1);
            tableLayoutPanelSource1.Controls.Add(checkBoxEnableAlarm1, 2, 6);
            tableLayoutPanelSource1.Controls.Add(labelLowerThreshold1, 0, 5);
            tableLayoutPanelSource1.Controls.Add(upDownLowerThreshold1, 2, 5);
            tableLayoutPanelSource1.Controls.Add(labelUpperThreshold1, 0, 4);
            tableLayoutPanelSource1.Controls.Add(upDownUpperThreshold1, 2, 4);
            tableLayoutPanelSource1.Controls.Add(labelFrequency1, 0, 3);
            tableLayoutPanelSource1.Controls.Add(upDownFrequency1, 2, 3);
            tableLayoutPanelSource1.Controls.Add(labelHelpText1, 0, 7);
            tableLayoutPanelSource1.SetColumnSpan(labelFrequency1, 2);
            tableLayoutPanelSource1.SetColumnSpan(labelUpperThreshold1, 2);
            tableLayoutPanelSource1.SetColumnSpan(labelLowerThreshold1, 2);
            tableLayoutPanelSource1.SetColumnSpan(upDownFrequency1, 2);
            tableLayoutPanelSource1.SetColumnSpan(upDownUpperThreshold1, 2);
            tableLayoutPanelSource1.SetColumnSpan(upDownLowerThreshold1, 2);
            tableLayoutPanelSource1.SetColumnSpan(checkBoxEnableAlarm1, 2);
            tableLayoutPanelSource1.SetColumnSpan(labelHelpText1, 5);
            tableLayoutPanelSource1.Location = new System.Drawing.Point(9, 14);
            tableLayoutPanelSource1.Name = "tableLayoutPanelSource1";
            tableLayoutPanelSource1.RowCount = 8;
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource1.Size = new System.Drawing.Size(528, 163);
            tableLayoutPanelSource1.TabIndex = 0;
            // 
            // upDownThreshold1_4
            // 
            upDownThreshold1_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold1_4.DecimalPlaces = 1;
            upDownThreshold1_4.Location = new System.Drawing.Point(431, 45);
            upDownThreshold1_4.Name = "upDownThreshold1_4";
            upDownThreshold1_4.Size = new System.Drawing.Size(92, 20);
            upDownThreshold1_4.TabIndex = 9;
            upDownThreshold1_4.Tag = "threshold1_4";
            // 
            // upDownThreshold1_3
            // 
            upDownThreshold1_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold1_3.DecimalPlaces = 1;
            upDownThreshold1_3.Location = new System.Drawing.Point(334, 45);
            upDownThreshold1_3.Name = "upDownThreshold1_3";
            upDownThreshold1_3.Size = new System.Drawing.Size(89, 20);
            upDownThreshold1_3.TabIndex = 8;
            upDownThreshold1_3.Tag = "threshold1_3";
            // 
            // upDownThreshold1_2
            // 
            upDownThreshold1_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold1_2.DecimalPlaces = 1;
            upDownThreshold1_2.Location = new System.Drawing.Point(237, 45);
            upDownThreshold1_2.Name = "upDownThreshold1_2";
            upDownThreshold1_2.Size = new System.Drawing.Size(89, 20);
            upDownThreshold1_2.TabIndex = 7;
            upDownThreshold1_2.Tag = "threshold1_2";
            // 
            // upDownThreshold1_1
            // 
            upDownThreshold1_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold1_1.DecimalPlaces = 1;
            upDownThreshold1_1.Location = new System.Drawing.Point(139, 45);
            upDownThreshold1_1.Name = "upDownThreshold1_1";
            upDownThreshold1_1.Size = new System.Drawing.Size(90, 20);
            upDownThreshold1_1.TabIndex = 6;
            upDownThreshold1_1.Tag = "threshold1_1";
            // 
            // labelThreshold1
            // 
            labelThreshold1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            labelThreshold1.AutoSize = true;
            labelThreshold1.Location = new System.Drawing.Point(48, 47);
            labelThreshold1.Name = "labelThreshold1";
            labelThreshold1.Size = new System.Drawing.Size(85, 14);
            labelThreshold1.TabIndex = 0;
            labelThreshold1.Text = "Threshold (dBFS)";
            // 
            // comboBoxBackupStrategy1
            // 
            comboBoxBackupStrategy1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxBackupStrategy1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBackupStrategy1.FormattingEnabled = true;
            comboBoxBackupStrategy1.Location = new System.Drawing.Point(3, 20);
            comboBoxBackupStrategy1.Name = "comboBoxBackupStrategy1";
            comboBoxBackupStrategy1.Size = new System.Drawing.Size(128, 22);
            comboBoxBackupStrategy1.TabIndex = 1;
            comboBoxBackupStrategy1.Tag = "backupStrategy1";
            // 
            // comboBoxPriority1_1
            // 
            comboBoxPriority1_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority1_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority1_1.FormattingEnabled = true;
            comboBoxPriority1_1.Location = new System.Drawing.Point(139, 20);
            comboBoxPriority1_1.Name = "comboBoxPriority1_1";
            comboBoxPriority1_1.Size = new System.Drawing.Size(90, 22);
            comboBoxPriority1_1.TabIndex = 2;
            comboBoxPriority1_1.Tag = "priority1_1";
            // 
            // labelPriority1_1
            // 
            labelPriority1_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority1_1.AutoSize = true;
            labelPriority1_1.Location = new System.Drawing.Point(139, 1);
            labelPriority1_1.Name = "labelPriority1_1";
            labelPriority1_1.Size = new System.Drawing.Size(49, 14);
            labelPriority1_1.TabIndex = 0;
            labelPriority1_1.Text = "Priority 1";
            // 
            // labelBackupStrategy1
            // 
            labelBackupStrategy1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelBackupStrategy1.AutoSize = true;
            labelBackupStrategy1.Location = new System.Drawing.Point(3, 1);
            labelBackupStrategy1.Name = "labelBackupStrategy1";
            labelBackupStrategy1.Size = new System.Drawing.Size(87, 14);
            labelBackupStrategy1.TabIndex = 0;
            labelBackupStrategy1.Text = "Backup Strategy";
            // 
            // labelPriority1_2
            // 
            labelPriority1_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority1_2.AutoSize = true;
            labelPriority1_2.Location = new System.Drawing.Point(237, 1);
            labelPriority1_2.Name = "labelPriority1_2";
            labelPriority1_2.Size = new System.Drawing.Size(49, 14);
            labelPriority1_2.TabIndex = 0;
            labelPriority1_2.Text = "Priority 2";
            // 
            // labelPriority1_3
            // 
            labelPriority1_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority1_3.AutoSize = true;
            labelPriority1_3.Location = new System.Drawing.Point(334, 1);
            labelPriority1_3.Name = "labelPriority1_3";
            labelPriority1_3.Size = new System.Drawing.Size(49, 14);
            labelPriority1_3.TabIndex = 0;
            labelPriority1_3.Text = "Priority 3";
            // 
            // labelPriority1_4
            // 
            labelPriority1_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority1_4.AutoSize = true;
            labelPriority1_4.Location = new System.Drawing.Point(431, 1);
            labelPriority1_4.Name = "labelPriority1_4";
            labelPriority1_4.Size = new System.Drawing.Size(49, 14);
            labelPriority1_4.TabIndex = 0;
            labelPriority1_4.Text = "Priority 4";
            // 
            // comboBoxPriority1_2
            // 
            comboBoxPriority1_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority1_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority1_2.FormattingEnabled = true;
            comboBoxPriority1_2.Location = new System.Drawing.Point(237, 20);
            comboBoxPriority1_2.Name = "comboBoxPriority1_2";
            comboBoxPriority1_2.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority1_2.TabIndex = 3;
            comboBoxPriority1_2.Tag = "priority1_2";
            // 
            // comboBoxPriority1_3
            // 
            comboBoxPriority1_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority1_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority1_3.FormattingEnabled = true;
            comboBoxPriority1_3.Location = new System.Drawing.Point(334, 20);
            comboBoxPriority1_3.Name = "comboBoxPriority1_3";
            comboBoxPriority1_3.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority1_3.TabIndex = 4;
            comboBoxPriority1_3.Tag = "priority1_3";
            // 
            // comboBoxPriority1_4
            // 
            comboBoxPriority1_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority1_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority1_4.FormattingEnabled = true;
            comboBoxPriority1_4.Location = new System.Drawing.Point(431, 20);
            comboBoxPriority1_4.Name = "comboBoxPriority1_4";
            comboBoxPriority1_4.Size = new System.Drawing.Size(92, 22);
            comboBoxPriority1_4.TabIndex = 5;
            comboBoxPriority1_4.Tag = "priority1_4";
            // 
            // checkBoxEnableAlarm1
            // 
            checkBoxEnableAlarm1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            tableLayoutPanelSource1.SetColumnSpan(checkBoxEnableAlarm1, 2);
            checkBoxEnableAlarm1.Location = new System.Drawing.Point(139, 145);
            checkBoxEnableAlarm1.Name = "checkBoxEnableAlarm1";
            checkBoxEnableAlarm1.Size = new System.Drawing.Size(123, 15);
            checkBoxEnableAlarm1.TabIndex = 13;
            checkBoxEnableAlarm1.Tag = "enableAlarm1";
            checkBoxEnableAlarm1.Text = "Enable Alarm 1";
            checkBoxEnableAlarm1.UseVisualStyleBackColor = true;
            checkBoxEnableAlarm1.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelLowerThreshold1
            // 
            labelLowerThreshold1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelLowerThreshold1.AutoSize = true;
            labelLowerThreshold1.Location = new System.Drawing.Point(3, 122);
            labelLowerThreshold1.Name = "labelLowerThreshold1";
            labelLowerThreshold1.Size = new System.Drawing.Size(120, 14);
            labelLowerThreshold1.TabIndex = 0;
            labelLowerThreshold1.Text = "Lower Threshold (dBFS)";
            labelLowerThreshold1.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);

            // 
            // upDownLowerThreshold1
            // 
            upDownLowerThreshold1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownLowerThreshold1.DecimalPlaces = 1; 
            upDownLowerThreshold1.Location = new System.Drawing.Point(139, 120);
            upDownLowerThreshold1.Name = "upDownLowerThreshold1";
            upDownLowerThreshold1.Size = new System.Drawing.Size(90, 20);
            upDownLowerThreshold1.TabIndex = 12;
            upDownLowerThreshold1.Tag = "lowerThreshold1";
            upDownLowerThreshold1.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelUpperThreshold1
            // 
            labelUpperThreshold1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelUpperThreshold1.AutoSize = true;
            labelUpperThreshold1.Location = new System.Drawing.Point(3, 97);
            labelUpperThreshold1.Name = "labelUpperThreshold1";
            labelUpperThreshold1.Size = new System.Drawing.Size(117, 14);
            labelUpperThreshold1.TabIndex = 0;
            labelUpperThreshold1.Text = "Upper Threshold (dBFS)";
            labelUpperThreshold1.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);


            // 
            // upDownUpperThreshold1
            // 
            upDownUpperThreshold1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownUpperThreshold1.DecimalPlaces = 1;
            upDownUpperThreshold1.Location = new System.Drawing.Point(139, 95);
            upDownUpperThreshold1.Name = "upDownUpperThreshold1";
            upDownUpperThreshold1.Size = new System.Drawing.Size(90, 20);
            upDownUpperThreshold1.TabIndex = 11;
            upDownUpperThreshold1.Tag = "upperThreshold1";
            upDownUpperThreshold1.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelFrequency1
            // 
            labelFrequency1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelFrequency1.AutoSize = true;
            labelFrequency1.Location = new System.Drawing.Point(3, 72);
            labelFrequency1.Name = "labelFrequency1";
            labelFrequency1.Size = new System.Drawing.Size(59, 14);
            labelFrequency1.TabIndex = 0;
            labelFrequency1.Text = "Frequency";
            labelFrequency1.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownFrequency1
            // 
            upDownFrequency1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownFrequency1.DecimalPlaces = 1;
            upDownFrequency1.Location = new System.Drawing.Point(139, 70);
            upDownFrequency1.Name = "upDownFrequency1";
            upDownFrequency1.Size = new System.Drawing.Size(90, 20);
            upDownFrequency1.TabIndex = 10;
            upDownFrequency1.Tag = "frequency1";
            upDownFrequency1.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelHelpText1
            // 
            labelHelpText1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelHelpText1.AutoSize = true;
            labelHelpText1.Location = new System.Drawing.Point(3, 72);
            labelHelpText1.Name = "labelHelpText1";
            labelHelpText1.Size = new System.Drawing.Size(359, 14);
            labelHelpText1.TabIndex = 0;
            labelHelpText1.Text = "Pilot Tone must be detected on each priority to become active.";
            labelHelpText1.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // groupBoxSource2
            // 
            groupBoxSource2.Controls.Add(tableLayoutPanelSource2);
            groupBoxSource2.Location = new System.Drawing.Point(12, 186);
            groupBoxSource2.Name = "groupBoxSource2";
            groupBoxSource2.Size = new System.Drawing.Size(553, 183);
            groupBoxSource2.TabIndex = 2;
            groupBoxSource2.TabStop = false;
            groupBoxSource2.Text = "Source 2";
            // 
            // tableLayoutPanelSource2
            // 
            tableLayoutPanelSource2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tableLayoutPanelSource2.ColumnCount = 5;
            tableLayoutPanelSource2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.91625F));
            tableLayoutPanelSource2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.66089F));
            tableLayoutPanelSource2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource2.Controls.Add(upDownThreshold2_4, 4, 2);
            tableLayoutPanelSource2.Controls.Add(upDownThreshold2_3, 3, 2);
            tableLayoutPanelSource2.Controls.Add(upDownThreshold2_2, 2, 2);
            tableLayoutPanelSource2.Controls.Add(upDownThreshold2_1, 1, 2);
            tableLayoutPanelSource2.Controls.Add(labelThreshold2, 0, 2);
            tableLayoutPanelSource2.Controls.Add(comboBoxBackupStrategy2, 0, 1);
            tableLayoutPanelSource2.Controls.Add(comboBoxPriority2_1, 1, 1);
            tableLayoutPanelSource2.Controls.Add(labelPriority2_1, 1, 0);
            tableLayoutPanelSource2.Controls.Add(labelBackupStrategy2, 0, 0);
            tableLayoutPanelSource2.Controls.Add(labelPriority2_2, 2, 0);
            tableLayoutPanelSource2.Controls.Add(labelPriority2_3, 3, 0);
            tableLayoutPanelSource2.Controls.Add(labelPriority2_4, 4, 0);
            tableLayoutPanelSource2.Controls.Add(comboBoxPriority2_2, 2, 1);
            tableLayoutPanelSource2.Controls.Add(comboBoxPriority2_3, 3, 1);
            tableLayoutPanelSource2.Controls.Add(comboBoxPriority2_4, 4, 1);
            tableLayoutPanelSource2.Controls.Add(checkBoxEnableAlarm2, 2, 6);
            tableLayoutPanelSource2.Controls.Add(labelLowerThreshold2, 0, 5);
            tableLayoutPanelSource2.Controls.Add(upDownLowerThreshold2, 2, 5);
            tableLayoutPanelSource2.Controls.Add(labelUpperThreshold2, 0, 4);
            tableLayoutPanelSource2.Controls.Add(upDownUpperThreshold2, 2, 4);
            tableLayoutPanelSource2.Controls.Add(labelFrequency2, 0, 3);
            tableLayoutPanelSource2.Controls.Add(upDownFrequency2, 2, 3);
            tableLayoutPanelSource2.Controls.Add(labelHelpText2, 0, 7);
            tableLayoutPanelSource2.SetColumnSpan(labelFrequency2, 2);
            tableLayoutPanelSource2.SetColumnSpan(labelUpperThreshold2, 2);
            tableLayoutPanelSource2.SetColumnSpan(labelLowerThreshold2, 2);
            tableLayoutPanelSource2.SetColumnSpan(upDownFrequency2, 2);
            tableLayoutPanelSource2.SetColumnSpan(upDownUpperThreshold2, 2);
            tableLayoutPanelSource2.SetColumnSpan(upDownLowerThreshold2, 2);
            tableLayoutPanelSource2.SetColumnSpan(checkBoxEnableAlarm2, 2);
            tableLayoutPanelSource2.SetColumnSpan(labelHelpText2, 5);
            tableLayoutPanelSource2.Location = new System.Drawing.Point(9, 14);
            tableLayoutPanelSource2.Name = "tableLayoutPanelSource2";
            tableLayoutPanelSource2.RowCount = 8;
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource2.Size = new System.Drawing.Size(528, 163);
            tableLayoutPanelSource2.TabIndex = 0;
            // 
            // upDownThreshold2_4
            // 
            upDownThreshold2_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold2_4.DecimalPlaces = 1;
            upDownThreshold2_4.Location = new System.Drawing.Point(431, 45);
            upDownThreshold2_4.Name = "upDownThreshold2_4";
            upDownThreshold2_4.Size = new System.Drawing.Size(92, 20);
            upDownThreshold2_4.TabIndex = 9;
            upDownThreshold2_4.Tag = "threshold2_4";
            // 
            // upDownThreshold2_3
            // 
            upDownThreshold2_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold2_3.DecimalPlaces = 1;
            upDownThreshold2_3.Location = new System.Drawing.Point(334, 45);
            upDownThreshold2_3.Name = "upDownThreshold2_3";
            upDownThreshold2_3.Size = new System.Drawing.Size(89, 20);
            upDownThreshold2_3.TabIndex = 8;
            upDownThreshold2_3.Tag = "threshold2_3";
            // 
            // upDownThreshold2_2
            // 
            upDownThreshold2_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold2_2.DecimalPlaces = 1;
            upDownThreshold2_2.Location = new System.Drawing.Point(237, 45);
            upDownThreshold2_2.Name = "upDownThreshold2_2";
            upDownThreshold2_2.Size = new System.Drawing.Size(89, 20);
            upDownThreshold2_2.TabIndex = 7;
            upDownThreshold2_2.Tag = "threshold2_2";
            // 
            // upDownThreshold2_1
            // 
            upDownThreshold2_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold2_1.DecimalPlaces = 1;
            upDownThreshold2_1.Location = new System.Drawing.Point(139, 45);
            upDownThreshold2_1.Name = "upDownThreshold2_1";
            upDownThreshold2_1.Size = new System.Drawing.Size(90, 20);
            upDownThreshold2_1.TabIndex = 6;
            upDownThreshold2_1.Tag = "threshold2_1";
            // 
            // labelThreshold2
            // 
            labelThreshold2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            labelThreshold2.AutoSize = true;
            labelThreshold2.Location = new System.Drawing.Point(48, 47);
            labelThreshold2.Name = "labelThreshold2";
            labelThreshold2.Size = new System.Drawing.Size(85, 14);
            labelThreshold2.TabIndex = 0;
            labelThreshold2.Text = "Threshold (dBFS)";
            // 
            // comboBoxBackupStrategy2
            // 
            comboBoxBackupStrategy2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxBackupStrategy2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBackupStrategy2.FormattingEnabled = true;
            comboBoxBackupStrategy2.Location = new System.Drawing.Point(3, 20);
            comboBoxBackupStrategy2.Name = "comboBoxBackupStrategy2";
            comboBoxBackupStrategy2.Size = new System.Drawing.Size(128, 22);
            comboBoxBackupStrategy2.TabIndex = 1;
            comboBoxBackupStrategy2.Tag = "backupStrategy2";
            // 
            // comboBoxPriority2_1
            // 
            comboBoxPriority2_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority2_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority2_1.FormattingEnabled = true;
            comboBoxPriority2_1.Location = new System.Drawing.Point(139, 20);
            comboBoxPriority2_1.Name = "comboBoxPriority2_1";
            comboBoxPriority2_1.Size = new System.Drawing.Size(90, 22);
            comboBoxPriority2_1.TabIndex = 2;
            comboBoxPriority2_1.Tag = "priority2_1";
            // 
            // labelPriority2_1
            // 
            labelPriority2_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority2_1.AutoSize = true;
            labelPriority2_1.Location = new System.Drawing.Point(139, 1);
            labelPriority2_1.Name = "labelPriority2_1";
            labelPriority2_1.Size = new System.Drawing.Size(49, 14);
            labelPriority2_1.TabIndex = 0;
            labelPriority2_1.Text = "Priority 1";
            // 
            // labelBackupStrategy2
            // 
            labelBackupStrategy2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelBackupStrategy2.AutoSize = true;
            labelBackupStrategy2.Location = new System.Drawing.Point(3, 1);
            labelBackupStrategy2.Name = "labelBackupStrategy2";
            labelBackupStrategy2.Size = new System.Drawing.Size(87, 14);
            labelBackupStrategy2.TabIndex = 0;
            labelBackupStrategy2.Text = "Backup Strategy";
            // 
            // labelPriority2_2
            // 
            labelPriority2_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority2_2.AutoSize = true;
            labelPriority2_2.Location = new System.Drawing.Point(237, 1);
            labelPriority2_2.Name = "labelPriority2_2";
            labelPriority2_2.Size = new System.Drawing.Size(49, 14);
            labelPriority2_2.TabIndex = 0;
            labelPriority2_2.Text = "Priority 2";
            // 
            // labelPriority2_3
            // 
            labelPriority2_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority2_3.AutoSize = true;
            labelPriority2_3.Location = new System.Drawing.Point(334, 1);
            labelPriority2_3.Name = "labelPriority2_3";
            labelPriority2_3.Size = new System.Drawing.Size(49, 14);
            labelPriority2_3.TabIndex = 0;
            labelPriority2_3.Text = "Priority 3";
            // 
            // labelPriority2_4
            // 
            labelPriority2_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority2_4.AutoSize = true;
            labelPriority2_4.Location = new System.Drawing.Point(431, 1);
            labelPriority2_4.Name = "labelPriority2_4";
            labelPriority2_4.Size = new System.Drawing.Size(49, 14);
            labelPriority2_4.TabIndex = 0;
            labelPriority2_4.Text = "Priority 4";
            // 
            // comboBoxPriority2_2
            // 
            comboBoxPriority2_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority2_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority2_2.FormattingEnabled = true;
            comboBoxPriority2_2.Location = new System.Drawing.Point(237, 20);
            comboBoxPriority2_2.Name = "comboBoxPriority2_2";
            comboBoxPriority2_2.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority2_2.TabIndex = 3;
            comboBoxPriority2_2.Tag = "priority2_2";
            // 
            // comboBoxPriority2_3
            // 
            comboBoxPriority2_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority2_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority2_3.FormattingEnabled = true;
            comboBoxPriority2_3.Location = new System.Drawing.Point(334, 20);
            comboBoxPriority2_3.Name = "comboBoxPriority2_3";
            comboBoxPriority2_3.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority2_3.TabIndex = 4;
            comboBoxPriority2_3.Tag = "priority2_3";
            // 
            // comboBoxPriority2_4
            // 
            comboBoxPriority2_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority2_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority2_4.FormattingEnabled = true;
            comboBoxPriority2_4.Location = new System.Drawing.Point(431, 20);
            comboBoxPriority2_4.Name = "comboBoxPriority2_4";
            comboBoxPriority2_4.Size = new System.Drawing.Size(92, 22);
            comboBoxPriority2_4.TabIndex = 5;
            comboBoxPriority2_4.Tag = "priority2_4";
            // 
            // checkBoxEnableAlarm2
            // 
            checkBoxEnableAlarm2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            tableLayoutPanelSource2.SetColumnSpan(checkBoxEnableAlarm2, 2);
            checkBoxEnableAlarm2.Location = new System.Drawing.Point(139, 145);
            checkBoxEnableAlarm2.Name = "checkBoxEnableAlarm2";
            checkBoxEnableAlarm2.Size = new System.Drawing.Size(123, 15);
            checkBoxEnableAlarm2.TabIndex = 13;
            checkBoxEnableAlarm2.Tag = "enableAlarm2";
            checkBoxEnableAlarm2.Text = "Enable Alarm 2";
            checkBoxEnableAlarm2.UseVisualStyleBackColor = true;
            checkBoxEnableAlarm2.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelLowerThreshold2
            // 
            labelLowerThreshold2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelLowerThreshold2.AutoSize = true;
            labelLowerThreshold2.Location = new System.Drawing.Point(3, 122);
            labelLowerThreshold2.Name = "labelLowerThreshold2";
            labelLowerThreshold2.Size = new System.Drawing.Size(120, 14);
            labelLowerThreshold2.TabIndex = 0;
            labelLowerThreshold2.Text = "Lower Threshold (dBFS)";
            labelLowerThreshold2.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownLowerThreshold2
            // 
            upDownLowerThreshold2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownLowerThreshold2.DecimalPlaces = 1;
            upDownLowerThreshold2.Location = new System.Drawing.Point(139, 120);
            upDownLowerThreshold2.Name = "upDownLowerThreshold2";
            upDownLowerThreshold2.Size = new System.Drawing.Size(90, 20);
            upDownLowerThreshold2.TabIndex = 12;
            upDownLowerThreshold2.Tag = "lowerThreshold2";
            upDownLowerThreshold2.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelUpperThreshold2
            // 
            labelUpperThreshold2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelUpperThreshold2.AutoSize = true;
            labelUpperThreshold2.Location = new System.Drawing.Point(3, 97);
            labelUpperThreshold2.Name = "labelUpperThreshold2";
            labelUpperThreshold2.Size = new System.Drawing.Size(117, 14);
            labelUpperThreshold2.TabIndex = 0;
            labelUpperThreshold2.Text = "Upper Threshold (dBFS)";
            labelUpperThreshold2.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownUpperThreshold2
            // 
            upDownUpperThreshold2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownUpperThreshold2.DecimalPlaces = 1;
            upDownUpperThreshold2.Location = new System.Drawing.Point(139, 95);
            upDownUpperThreshold2.Name = "upDownUpperThreshold2";
            upDownUpperThreshold2.Size = new System.Drawing.Size(90, 20);
            upDownUpperThreshold2.TabIndex = 11;
            upDownUpperThreshold2.Tag = "upperThreshold2";
            upDownUpperThreshold2.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelFrequency2
            // 
            labelFrequency2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelFrequency2.AutoSize = true;
            labelFrequency2.Location = new System.Drawing.Point(3, 72);
            labelFrequency2.Name = "labelFrequency2";
            labelFrequency2.Size = new System.Drawing.Size(59, 14);
            labelFrequency2.TabIndex = 0;
            labelFrequency2.Text = "Frequency";
            labelFrequency2.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownFrequency2
            // 
            upDownFrequency2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownFrequency2.DecimalPlaces = 1;
            upDownFrequency2.Location = new System.Drawing.Point(139, 70);
            upDownFrequency2.Name = "upDownFrequency2";
            upDownFrequency2.Size = new System.Drawing.Size(90, 20);
            upDownFrequency2.TabIndex = 10;
            upDownFrequency2.Tag = "frequency2";
            upDownFrequency2.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelHelpText2
            // 
            labelHelpText2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelHelpText2.AutoSize = true;
            labelHelpText2.Location = new System.Drawing.Point(3, 72);
            labelHelpText2.Name = "labelHelpText2";
            labelHelpText2.Size = new System.Drawing.Size(359, 14);
            labelHelpText2.TabIndex = 0;
            labelHelpText2.Text = "Pilot Tone must be detected on each priority to become active.";
            labelHelpText2.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // groupBoxSource3
            // 
            groupBoxSource3.Controls.Add(tableLayoutPanelSource3);
            groupBoxSource3.Location = new System.Drawing.Point(12, 369);
            groupBoxSource3.Name = "groupBoxSource3";
            groupBoxSource3.Size = new System.Drawing.Size(553, 183);
            groupBoxSource3.TabIndex = 3;
            groupBoxSource3.TabStop = false;
            groupBoxSource3.Text = "Source 3";
            // 
            // tableLayoutPanelSource3
            // 
            tableLayoutPanelSource3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tableLayoutPanelSource3.ColumnCount = 5;
            tableLayoutPanelSource3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.91625F));
            tableLayoutPanelSource3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.66089F));
            tableLayoutPanelSource3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource3.Controls.Add(upDownThreshold3_4, 4, 2);
            tableLayoutPanelSource3.Controls.Add(upDownThreshold3_3, 3, 2);
            tableLayoutPanelSource3.Controls.Add(upDownThreshold3_2, 2, 2);
            tableLayoutPanelSource3.Controls.Add(upDownThreshold3_1, 1, 2);
            tableLayoutPanelSource3.Controls.Add(labelThreshold3, 0, 2);
            tableLayoutPanelSource3.Controls.Add(comboBoxBackupStrategy3, 0, 1);
            tableLayoutPanelSource3.Controls.Add(comboBoxPriority3_1, 1, 1);
            tableLayoutPanelSource3.Controls.Add(labelPriority3_1, 1, 0);
            tableLayoutPanelSource3.Controls.Add(labelBackupStrategy3, 0, 0);
            tableLayoutPanelSource3.Controls.Add(labelPriority3_2, 2, 0);
            tableLayoutPanelSource3.Controls.Add(labelPriority3_3, 3, 0);
            tableLayoutPanelSource3.Controls.Add(labelPriority3_4, 4, 0);
            tableLayoutPanelSource3.Controls.Add(comboBoxPriority3_2, 2, 1);
            tableLayoutPanelSource3.Controls.Add(comboBoxPriority3_3, 3, 1);
            tableLayoutPanelSource3.Controls.Add(comboBoxPriority3_4, 4, 1);
            tableLayoutPanelSource3.Controls.Add(checkBoxEnableAlarm3, 2, 6);
            tableLayoutPanelSource3.Controls.Add(labelLowerThreshold3, 0, 5);
            tableLayoutPanelSource3.Controls.Add(upDownLowerThreshold3, 2, 5);
            tableLayoutPanelSource3.Controls.Add(labelUpperThreshold3, 0, 4);
            tableLayoutPanelSource3.Controls.Add(upDownUpperThreshold3, 2, 4);
            tableLayoutPanelSource3.Controls.Add(labelFrequency3, 0, 3);
            tableLayoutPanelSource3.Controls.Add(upDownFrequency3, 2, 3);
            tableLayoutPanelSource3.Controls.Add(labelHelpText3, 0, 7);
            tableLayoutPanelSource3.SetColumnSpan(labelFrequency3, 2);
            tableLayoutPanelSource3.SetColumnSpan(labelUpperThreshold3, 2);
            tableLayoutPanelSource3.SetColumnSpan(labelLowerThreshold3, 2);
            tableLayoutPanelSource3.SetColumnSpan(upDownFrequency3, 2);
            tableLayoutPanelSource3.SetColumnSpan(upDownUpperThreshold3, 2);
            tableLayoutPanelSource3.SetColumnSpan(upDownLowerThreshold3, 2);
            tableLayoutPanelSource3.SetColumnSpan(checkBoxEnableAlarm3, 2);
            tableLayoutPanelSource3.SetColumnSpan(labelHelpText3, 5);
            tableLayoutPanelSource3.Location = new System.Drawing.Point(9, 14);
            tableLayoutPanelSource3.Name = "tableLayoutPanelSource3";
            tableLayoutPanelSource3.RowCount = 8;
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource3.Size = new System.Drawing.Size(528, 163);
            tableLayoutPanelSource3.TabIndex = 0;
            // 
            // upDownThreshold3_4
            // 
            upDownThreshold3_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold3_4.DecimalPlaces = 1;
            upDownThreshold3_4.Location = new System.Drawing.Point(431, 45);
            upDownThreshold3_4.Name = "upDownThreshold3_4";
            upDownThreshold3_4.Size = new System.Drawing.Size(92, 20);
            upDownThreshold3_4.TabIndex = 9;
            upDownThreshold3_4.Tag = "threshold3_4";
            // 
            // upDownThreshold3_3
            // 
            upDownThreshold3_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold3_3.DecimalPlaces = 1;
            upDownThreshold3_3.Location = new System.Drawing.Point(334, 45);
            upDownThreshold3_3.Name = "upDownThreshold3_3";
            upDownThreshold3_3.Size = new System.Drawing.Size(89, 20);
            upDownThreshold3_3.TabIndex = 8;
            upDownThreshold3_3.Tag = "threshold3_3";
            // 
            // upDownThreshold3_2
            // 
            upDownThreshold3_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold3_2.DecimalPlaces = 1;
            upDownThreshold3_2.Location = new System.Drawing.Point(237, 45);
            upDownThreshold3_2.Name = "upDownThreshold3_2";
            upDownThreshold3_2.Size = new System.Drawing.Size(89, 20);
            upDownThreshold3_2.TabIndex = 7;
            upDownThreshold3_2.Tag = "threshold3_2";
            // 
            // upDownThreshold3_1
            // 
            upDownThreshold3_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold3_1.DecimalPlaces = 1;
            upDownThreshold3_1.Location = new System.Drawing.Point(139, 45);
            upDownThreshold3_1.Name = "upDownThreshold3_1";
            upDownThreshold3_1.Size = new System.Drawing.Size(90, 20);
            upDownThreshold3_1.TabIndex = 6;
            upDownThreshold3_1.Tag = "threshold3_1";
            // 
            // labelThreshold3
            // 
            labelThreshold3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            labelThreshold3.AutoSize = true;
            labelThreshold3.Location = new System.Drawing.Point(48, 47);
            labelThreshold3.Name = "labelThreshold3";
            labelThreshold3.Size = new System.Drawing.Size(85, 14);
            labelThreshold3.TabIndex = 0;
            labelThreshold3.Text = "Threshold (dBFS)";
            // 
            // comboBoxBackupStrategy3
            // 
            comboBoxBackupStrategy3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxBackupStrategy3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBackupStrategy3.FormattingEnabled = true;
            comboBoxBackupStrategy3.Location = new System.Drawing.Point(3, 20);
            comboBoxBackupStrategy3.Name = "comboBoxBackupStrategy3";
            comboBoxBackupStrategy3.Size = new System.Drawing.Size(128, 22);
            comboBoxBackupStrategy3.TabIndex = 1;
            comboBoxBackupStrategy3.Tag = "backupStrategy3";
            // 
            // comboBoxPriority3_1
            // 
            comboBoxPriority3_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority3_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority3_1.FormattingEnabled = true;
            comboBoxPriority3_1.Location = new System.Drawing.Point(139, 20);
            comboBoxPriority3_1.Name = "comboBoxPriority3_1";
            comboBoxPriority3_1.Size = new System.Drawing.Size(90, 22);
            comboBoxPriority3_1.TabIndex = 2;
            comboBoxPriority3_1.Tag = "priority3_1";
            // 
            // labelPriority3_1
            // 
            labelPriority3_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority3_1.AutoSize = true;
            labelPriority3_1.Location = new System.Drawing.Point(139, 1);
            labelPriority3_1.Name = "labelPriority3_1";
            labelPriority3_1.Size = new System.Drawing.Size(49, 14);
            labelPriority3_1.TabIndex = 0;
            labelPriority3_1.Text = "Priority 1";
            // 
            // labelBackupStrategy3
            // 
            labelBackupStrategy3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelBackupStrategy3.AutoSize = true;
            labelBackupStrategy3.Location = new System.Drawing.Point(3, 1);
            labelBackupStrategy3.Name = "labelBackupStrategy3";
            labelBackupStrategy3.Size = new System.Drawing.Size(87, 14);
            labelBackupStrategy3.TabIndex = 0;
            labelBackupStrategy3.Text = "Backup Strategy";
            // 
            // labelPriority3_2
            // 
            labelPriority3_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority3_2.AutoSize = true;
            labelPriority3_2.Location = new System.Drawing.Point(237, 1);
            labelPriority3_2.Name = "labelPriority3_2";
            labelPriority3_2.Size = new System.Drawing.Size(49, 14);
            labelPriority3_2.TabIndex = 0;
            labelPriority3_2.Text = "Priority 2";
            // 
            // labelPriority3_3
            // 
            labelPriority3_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority3_3.AutoSize = true;
            labelPriority3_3.Location = new System.Drawing.Point(334, 1);
            labelPriority3_3.Name = "labelPriority3_3";
            labelPriority3_3.Size = new System.Drawing.Size(49, 14);
            labelPriority3_3.TabIndex = 0;
            labelPriority3_3.Text = "Priority 3";
            // 
            // labelPriority3_4
            // 
            labelPriority3_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority3_4.AutoSize = true;
            labelPriority3_4.Location = new System.Drawing.Point(431, 1);
            labelPriority3_4.Name = "labelPriority3_4";
            labelPriority3_4.Size = new System.Drawing.Size(49, 14);
            labelPriority3_4.TabIndex = 0;
            labelPriority3_4.Text = "Priority 4";
            // 
            // comboBoxPriority3_2
            // 
            comboBoxPriority3_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority3_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority3_2.FormattingEnabled = true;
            comboBoxPriority3_2.Location = new System.Drawing.Point(237, 20);
            comboBoxPriority3_2.Name = "comboBoxPriority3_2";
            comboBoxPriority3_2.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority3_2.TabIndex = 3;
            comboBoxPriority3_2.Tag = "priority3_2";
            // 
            // comboBoxPriority3_3
            // 
            comboBoxPriority3_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority3_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority3_3.FormattingEnabled = true;
            comboBoxPriority3_3.Location = new System.Drawing.Point(334, 20);
            comboBoxPriority3_3.Name = "comboBoxPriority3_3";
            comboBoxPriority3_3.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority3_3.TabIndex = 4;
            comboBoxPriority3_3.Tag = "priority3_3";
            // 
            // comboBoxPriority3_4
            // 
            comboBoxPriority3_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority3_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority3_4.FormattingEnabled = true;
            comboBoxPriority3_4.Location = new System.Drawing.Point(431, 20);
            comboBoxPriority3_4.Name = "comboBoxPriority3_4";
            comboBoxPriority3_4.Size = new System.Drawing.Size(92, 22);
            comboBoxPriority3_4.TabIndex = 5;
            comboBoxPriority3_4.Tag = "priority3_4";
            // 
            // checkBoxEnableAlarm3
            // 
            checkBoxEnableAlarm3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            tableLayoutPanelSource3.SetColumnSpan(checkBoxEnableAlarm3, 2);
            checkBoxEnableAlarm3.Location = new System.Drawing.Point(139, 145);
            checkBoxEnableAlarm3.Name = "checkBoxEnableAlarm3";
            checkBoxEnableAlarm3.Size = new System.Drawing.Size(123, 15);
            checkBoxEnableAlarm3.TabIndex = 13;
            checkBoxEnableAlarm3.Tag = "enableAlarm3";
            checkBoxEnableAlarm3.Text = "Enable Alarm 3";
            checkBoxEnableAlarm3.UseVisualStyleBackColor = true;
            checkBoxEnableAlarm3.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelLowerThreshold3
            // 
            labelLowerThreshold3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelLowerThreshold3.AutoSize = true;
            labelLowerThreshold3.Location = new System.Drawing.Point(3, 122);
            labelLowerThreshold3.Name = "labelLowerThreshold3";
            labelLowerThreshold3.Size = new System.Drawing.Size(120, 14);
            labelLowerThreshold3.TabIndex = 0;
            labelLowerThreshold3.Text = "Lower Threshold (dBFS)";
            labelLowerThreshold3.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownLowerThreshold3
            // 
            upDownLowerThreshold3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownLowerThreshold3.DecimalPlaces = 1;
            upDownLowerThreshold3.Location = new System.Drawing.Point(139, 120);
            upDownLowerThreshold3.Name = "upDownLowerThreshold3";
            upDownLowerThreshold3.Size = new System.Drawing.Size(90, 20);
            upDownLowerThreshold3.TabIndex = 12;
            upDownLowerThreshold3.Tag = "lowerThreshold3";
            upDownLowerThreshold3.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelUpperThreshold3
            // 
            labelUpperThreshold3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelUpperThreshold3.AutoSize = true;
            labelUpperThreshold3.Location = new System.Drawing.Point(3, 97);
            labelUpperThreshold3.Name = "labelUpperThreshold3";
            labelUpperThreshold3.Size = new System.Drawing.Size(117, 14);
            labelUpperThreshold3.TabIndex = 0;
            labelUpperThreshold3.Text = "Upper Threshold (dBFS)";
            labelUpperThreshold3.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownUpperThreshold3
            // 
            upDownUpperThreshold3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownUpperThreshold3.DecimalPlaces = 1;
            upDownUpperThreshold3.Location = new System.Drawing.Point(139, 95);
            upDownUpperThreshold3.Name = "upDownUpperThreshold3";
            upDownUpperThreshold3.Size = new System.Drawing.Size(90, 20);
            upDownUpperThreshold3.TabIndex = 11;
            upDownUpperThreshold3.Tag = "upperThreshold3";
            upDownUpperThreshold3.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelFrequency3
            // 
            labelFrequency3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelFrequency3.AutoSize = true;
            labelFrequency3.Location = new System.Drawing.Point(3, 72);
            labelFrequency3.Name = "labelFrequency3";
            labelFrequency3.Size = new System.Drawing.Size(59, 14);
            labelFrequency3.TabIndex = 0;
            labelFrequency3.Text = "Frequency";
            labelFrequency3.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownFrequency3
            // 
            upDownFrequency3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownFrequency3.DecimalPlaces = 1;
            upDownFrequency3.Location = new System.Drawing.Point(139, 70);
            upDownFrequency3.Name = "upDownFrequency3";
            upDownFrequency3.Size = new System.Drawing.Size(90, 20);
            upDownFrequency3.TabIndex = 10;
            upDownFrequency3.Tag = "frequency3";
            upDownFrequency3.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelHelpText3
            // 
            labelHelpText3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelHelpText3.AutoSize = true;
            labelHelpText3.Location = new System.Drawing.Point(3, 72);
            labelHelpText3.Name = "labelHelpText3";
            labelHelpText3.Size = new System.Drawing.Size(359, 14);
            labelHelpText3.TabIndex = 0;
            labelHelpText3.Text = "Pilot Tone must be detected on each priority to become active.";
            labelHelpText3.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // groupBoxSource4
            // 
            groupBoxSource4.Controls.Add(tableLayoutPanelSource4);
            groupBoxSource4.Location = new System.Drawing.Point(12, 400);
            groupBoxSource4.Name = "groupBoxSource4";
            groupBoxSource4.Size = new System.Drawing.Size(553, 183);
            groupBoxSource4.TabIndex = 4;
            groupBoxSource4.TabStop = false;
            groupBoxSource4.Text = "Source 4";
            // 
            // tableLayoutPanelSource4
            // 
            tableLayoutPanelSource4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tableLayoutPanelSource4.ColumnCount = 5;
            tableLayoutPanelSource4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.91625F));
            tableLayoutPanelSource4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.66089F));
            tableLayoutPanelSource4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.47429F));
            tableLayoutPanelSource4.Controls.Add(upDownThreshold4_4, 4, 2);
            tableLayoutPanelSource4.Controls.Add(upDownThreshold4_3, 3, 2);
            tableLayoutPanelSource4.Controls.Add(upDownThreshold4_2, 2, 2);
            tableLayoutPanelSource4.Controls.Add(upDownThreshold4_1, 1, 2);
            tableLayoutPanelSource4.Controls.Add(labelThreshold4, 0, 2);
            tableLayoutPanelSource4.Controls.Add(comboBoxBackupStrategy4, 0, 1);
            tableLayoutPanelSource4.Controls.Add(comboBoxPriority4_1, 1, 1);
            tableLayoutPanelSource4.Controls.Add(labelPriority4_1, 1, 0);
            tableLayoutPanelSource4.Controls.Add(labelBackupStrategy4, 0, 0);
            tableLayoutPanelSource4.Controls.Add(labelPriority4_2, 2, 0);
            tableLayoutPanelSource4.Controls.Add(labelPriority4_3, 3, 0);
            tableLayoutPanelSource4.Controls.Add(labelPriority4_4, 4, 0);
            tableLayoutPanelSource4.Controls.Add(comboBoxPriority4_2, 2, 1);
            tableLayoutPanelSource4.Controls.Add(comboBoxPriority4_3, 3, 1);
            tableLayoutPanelSource4.Controls.Add(comboBoxPriority4_4, 4, 1);
            tableLayoutPanelSource4.Controls.Add(checkBoxEnableAlarm4, 2, 6);
            tableLayoutPanelSource4.Controls.Add(labelLowerThreshold4, 0, 5);
            tableLayoutPanelSource4.Controls.Add(upDownLowerThreshold4, 2, 5);
            tableLayoutPanelSource4.Controls.Add(labelUpperThreshold4, 0, 4);
            tableLayoutPanelSource4.Controls.Add(upDownUpperThreshold4, 2, 4);
            tableLayoutPanelSource4.Controls.Add(labelFrequency4, 0, 3);
            tableLayoutPanelSource4.Controls.Add(upDownFrequency4, 2, 3);
            tableLayoutPanelSource4.Controls.Add(labelHelpText4, 0, 7);
            tableLayoutPanelSource4.SetColumnSpan(labelFrequency4, 2);
            tableLayoutPanelSource4.SetColumnSpan(labelUpperThreshold4, 2);
            tableLayoutPanelSource4.SetColumnSpan(labelLowerThreshold4, 2);
            tableLayoutPanelSource4.SetColumnSpan(upDownFrequency4, 2);
            tableLayoutPanelSource4.SetColumnSpan(upDownUpperThreshold4, 2);
            tableLayoutPanelSource4.SetColumnSpan(upDownLowerThreshold4, 2);
            tableLayoutPanelSource4.SetColumnSpan(checkBoxEnableAlarm4, 2);
            tableLayoutPanelSource4.SetColumnSpan(labelHelpText4, 5);
            tableLayoutPanelSource4.Location = new System.Drawing.Point(9, 14);
            tableLayoutPanelSource4.Name = "tableLayoutPanelSource4";
            tableLayoutPanelSource4.RowCount = 8;
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tableLayoutPanelSource4.Size = new System.Drawing.Size(528, 163);
            tableLayoutPanelSource4.TabIndex = 0;
            // 
            // upDownThreshold4_4
            // 
            upDownThreshold4_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold4_4.DecimalPlaces = 1;
            upDownThreshold4_4.Location = new System.Drawing.Point(431, 45);
            upDownThreshold4_4.Name = "upDownThreshold4_4";
            upDownThreshold4_4.Size = new System.Drawing.Size(92, 20);
            upDownThreshold4_4.TabIndex = 9;
            upDownThreshold4_4.Tag = "threshold4_4";
            // 
            // upDownThreshold4_3
            // 
            upDownThreshold4_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold4_3.DecimalPlaces = 1;
            upDownThreshold4_3.Location = new System.Drawing.Point(334, 45);
            upDownThreshold4_3.Name = "upDownThreshold4_3";
            upDownThreshold4_3.Size = new System.Drawing.Size(89, 20);
            upDownThreshold4_3.TabIndex = 8;
            upDownThreshold4_3.Tag = "threshold4_3";
            // 
            // upDownThreshold4_2
            // 
            upDownThreshold4_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold4_2.DecimalPlaces = 1;
            upDownThreshold4_2.Location = new System.Drawing.Point(237, 45);
            upDownThreshold4_2.Name = "upDownThreshold4_2";
            upDownThreshold4_2.Size = new System.Drawing.Size(89, 20);
            upDownThreshold4_2.TabIndex = 7;
            upDownThreshold4_2.Tag = "threshold4_2";
            // 
            // upDownThreshold4_1
            // 
            upDownThreshold4_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownThreshold4_1.DecimalPlaces = 1;
            upDownThreshold4_1.Location = new System.Drawing.Point(139, 45);
            upDownThreshold4_1.Name = "upDownThreshold4_1";
            upDownThreshold4_1.Size = new System.Drawing.Size(90, 20);
            upDownThreshold4_1.TabIndex = 6;
            upDownThreshold4_1.Tag = "threshold4_1";
            // 
            // labelThreshold4
            // 
            labelThreshold4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            labelThreshold4.AutoSize = true;
            labelThreshold4.Location = new System.Drawing.Point(48, 47);
            labelThreshold4.Name = "labelThreshold4";
            labelThreshold4.Size = new System.Drawing.Size(85, 14);
            labelThreshold4.TabIndex = 0;
            labelThreshold4.Text = "Threshold (dBFS)";
            // 
            // comboBoxBackupStrategy4
            // 
            comboBoxBackupStrategy4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxBackupStrategy4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBackupStrategy4.FormattingEnabled = true;
            comboBoxBackupStrategy4.Location = new System.Drawing.Point(3, 20);
            comboBoxBackupStrategy4.Name = "comboBoxBackupStrategy4";
            comboBoxBackupStrategy4.Size = new System.Drawing.Size(128, 22);
            comboBoxBackupStrategy4.TabIndex = 1;
            comboBoxBackupStrategy4.Tag = "backupStrategy4";
            // 
            // comboBoxPriority4_1
            // 
            comboBoxPriority4_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority4_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority4_1.FormattingEnabled = true;
            comboBoxPriority4_1.Location = new System.Drawing.Point(139, 20);
            comboBoxPriority4_1.Name = "comboBoxPriority4_1";
            comboBoxPriority4_1.Size = new System.Drawing.Size(90, 22);
            comboBoxPriority4_1.TabIndex = 2;
            comboBoxPriority4_1.Tag = "priority4_1";
            // 
            // labelPriority4_1
            // 
            labelPriority4_1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority4_1.AutoSize = true;
            labelPriority4_1.Location = new System.Drawing.Point(139, 1);
            labelPriority4_1.Name = "labelPriority4_1";
            labelPriority4_1.Size = new System.Drawing.Size(49, 14);
            labelPriority4_1.TabIndex = 0;
            labelPriority4_1.Text = "Priority 1";
            // 
            // labelBackupStrategy4
            // 
            labelBackupStrategy4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelBackupStrategy4.AutoSize = true;
            labelBackupStrategy4.Location = new System.Drawing.Point(3, 1);
            labelBackupStrategy4.Name = "labelBackupStrategy4";
            labelBackupStrategy4.Size = new System.Drawing.Size(87, 14);
            labelBackupStrategy4.TabIndex = 0;
            labelBackupStrategy4.Text = "Backup Strategy";
            // 
            // labelPriority4_2
            // 
            labelPriority4_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority4_2.AutoSize = true;
            labelPriority4_2.Location = new System.Drawing.Point(237, 1);
            labelPriority4_2.Name = "labelPriority4_2";
            labelPriority4_2.Size = new System.Drawing.Size(49, 14);
            labelPriority4_2.TabIndex = 0;
            labelPriority4_2.Text = "Priority 2";
            // 
            // labelPriority4_3
            // 
            labelPriority4_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority4_3.AutoSize = true;
            labelPriority4_3.Location = new System.Drawing.Point(334, 1);
            labelPriority4_3.Name = "labelPriority4_3";
            labelPriority4_3.Size = new System.Drawing.Size(49, 14);
            labelPriority4_3.TabIndex = 0;
            labelPriority4_3.Text = "Priority 3";
            // 
            // labelPriority4_4
            // 
            labelPriority4_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelPriority4_4.AutoSize = true;
            labelPriority4_4.Location = new System.Drawing.Point(431, 1);
            labelPriority4_4.Name = "labelPriority4_4";
            labelPriority4_4.Size = new System.Drawing.Size(49, 14);
            labelPriority4_4.TabIndex = 0;
            labelPriority4_4.Text = "Priority 4";
            // 
            // comboBoxPriority4_2
            // 
            comboBoxPriority4_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority4_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority4_2.FormattingEnabled = true;
            comboBoxPriority4_2.Location = new System.Drawing.Point(237, 20);
            comboBoxPriority4_2.Name = "comboBoxPriority4_2";
            comboBoxPriority4_2.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority4_2.TabIndex = 3;
            comboBoxPriority4_2.Tag = "priority4_2";
            // 
            // comboBoxPriority4_3
            // 
            comboBoxPriority4_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority4_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority4_3.FormattingEnabled = true;
            comboBoxPriority4_3.Location = new System.Drawing.Point(334, 20);
            comboBoxPriority4_3.Name = "comboBoxPriority4_3";
            comboBoxPriority4_3.Size = new System.Drawing.Size(89, 22);
            comboBoxPriority4_3.TabIndex = 4;
            comboBoxPriority4_3.Tag = "priority4_3";
            // 
            // comboBoxPriority4_4
            // 
            comboBoxPriority4_4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxPriority4_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPriority4_4.FormattingEnabled = true;
            comboBoxPriority4_4.Location = new System.Drawing.Point(431, 20);
            comboBoxPriority4_4.Name = "comboBoxPriority4_4";
            comboBoxPriority4_4.Size = new System.Drawing.Size(92, 22);
            comboBoxPriority4_4.TabIndex = 5;
            comboBoxPriority4_4.Tag = "priority4_4";
            // 
            // checkBoxEnableAlarm4
            // 
            checkBoxEnableAlarm4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            tableLayoutPanelSource4.SetColumnSpan(checkBoxEnableAlarm4, 2);
            checkBoxEnableAlarm4.Location = new System.Drawing.Point(139, 145);
            checkBoxEnableAlarm4.Name = "checkBoxEnableAlarm4";
            checkBoxEnableAlarm4.Size = new System.Drawing.Size(123, 15);
            checkBoxEnableAlarm4.TabIndex = 13;
            checkBoxEnableAlarm4.Tag = "enableAlarm4";
            checkBoxEnableAlarm4.Text = "Enable Alarm 4";
            checkBoxEnableAlarm4.UseVisualStyleBackColor = true;
            checkBoxEnableAlarm4.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelLowerThreshold4
            // 
            labelLowerThreshold4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelLowerThreshold4.AutoSize = true;
            labelLowerThreshold4.Location = new System.Drawing.Point(3, 122);
            labelLowerThreshold4.Name = "labelLowerThreshold4";
            labelLowerThreshold4.Size = new System.Drawing.Size(120, 14);
            labelLowerThreshold4.TabIndex = 0;
            labelLowerThreshold4.Text = "Lower Threshold (dBFS)";
            labelLowerThreshold4.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownLowerThreshold4
            // 
            upDownLowerThreshold4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownLowerThreshold4.DecimalPlaces = 1;
            upDownLowerThreshold4.Location = new System.Drawing.Point(139, 120);
            upDownLowerThreshold4.Name = "upDownLowerThreshold4";
            upDownLowerThreshold4.Size = new System.Drawing.Size(90, 20);
            upDownLowerThreshold4.TabIndex = 12;
            upDownLowerThreshold4.Tag = "lowerThreshold4";
            upDownLowerThreshold4.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelUpperThreshold4
            // 
            labelUpperThreshold4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelUpperThreshold4.AutoSize = true;
            labelUpperThreshold4.Location = new System.Drawing.Point(3, 97);
            labelUpperThreshold4.Name = "labelUpperThreshold4";
            labelUpperThreshold4.Size = new System.Drawing.Size(117, 14);
            labelUpperThreshold4.TabIndex = 0;
            labelUpperThreshold4.Text = "Upper Threshold (dBFS)";
            labelUpperThreshold4.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownUpperThreshold4
            // 
            upDownUpperThreshold4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownUpperThreshold4.DecimalPlaces = 1;
            upDownUpperThreshold4.Location = new System.Drawing.Point(139, 95);
            upDownUpperThreshold4.Name = "upDownUpperThreshold4";
            upDownUpperThreshold4.Size = new System.Drawing.Size(90, 20);
            upDownUpperThreshold4.TabIndex = 11;
            upDownUpperThreshold4.Tag = "upperThreshold4";
            upDownUpperThreshold4.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelFrequency4
            // 
            labelFrequency4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelFrequency4.AutoSize = true;
            labelFrequency4.Location = new System.Drawing.Point(3, 72);
            labelFrequency4.Name = "labelFrequency4";
            labelFrequency4.Size = new System.Drawing.Size(59, 14);
            labelFrequency4.TabIndex = 0;
            labelFrequency4.Text = "Frequency";
            labelFrequency4.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // upDownFrequency4
            // 
            upDownFrequency4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            upDownFrequency4.DecimalPlaces = 1;
            upDownFrequency4.Location = new System.Drawing.Point(139, 70);
            upDownFrequency4.Name = "upDownFrequency4";
            upDownFrequency4.Size = new System.Drawing.Size(90, 20);
            upDownFrequency4.TabIndex = 10;
            upDownFrequency4.Tag = "frequency4";
            upDownFrequency4.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            // 
            // labelHelpText4
            // 
            labelHelpText4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelHelpText4.AutoSize = true;
            labelHelpText4.Location = new System.Drawing.Point(3, 72);
            labelHelpText4.Name = "labelHelpText1";
            labelHelpText4.Size = new System.Drawing.Size(359, 14);
            labelHelpText4.TabIndex = 0;
            labelHelpText4.Text = "Pilot Tone must be detected on each priority to become active.";
            labelHelpText4.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            // 
            // BackupStrategyForm
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(577, 788);
            MaximumSize = new System.Drawing.Size(577, 1000);
            Name = "BackupStrategyForm";
            Text = "PilotToneForm";
            panelBody.ResumeLayout(false);
            groupBoxSource1.ResumeLayout(false);
            tableLayoutPanelSource1.ResumeLayout(false);
            tableLayoutPanelSource1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_4).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_3).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_2).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold1_1).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold1).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold1).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency1).EndInit();
            groupBoxSource2.ResumeLayout(false);
            tableLayoutPanelSource2.ResumeLayout(false);
            tableLayoutPanelSource2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_4).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_3).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_2).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold2_1).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold2).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold2).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency2).EndInit();
            groupBoxSource3.ResumeLayout(false);
            tableLayoutPanelSource3.ResumeLayout(false);
            tableLayoutPanelSource3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_4).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_3).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_2).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold3_1).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold3).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold3).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency3).EndInit();
            groupBoxSource4.ResumeLayout(false);
            tableLayoutPanelSource4.ResumeLayout(false);
            tableLayoutPanelSource4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_4).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_3).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_2).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownThreshold4_1).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownLowerThreshold4).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownUpperThreshold4).EndInit();
            ((System.ComponentModel.ISupportInitialize)upDownFrequency4).EndInit();
            ResumeLayout(false);

        }

        /// <summary>
        /// Several methods above find these controls by their Name strings, and UpdateUI reads
        /// groupBoxSource4 directly. Renaming a field's Name breaks those lookups without a compile
        /// error.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxSource1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSource1;
        private System.Windows.Forms.NumericUpDown upDownThreshold1_4;
        private System.Windows.Forms.NumericUpDown upDownThreshold1_3;
        private System.Windows.Forms.NumericUpDown upDownThreshold1_2;
        private System.Windows.Forms.NumericUpDown upDownThreshold1_1;
        private System.Windows.Forms.Label labelThreshold1;
        private System.Windows.Forms.ComboBox comboBoxBackupStrategy1;
        private System.Windows.Forms.ComboBox comboBoxPriority1_1;
        private System.Windows.Forms.Label labelPriority1_1;
        private System.Windows.Forms.Label labelBackupStrategy1;
        private System.Windows.Forms.Label labelPriority1_2;
        private System.Windows.Forms.Label labelPriority1_3;
        private System.Windows.Forms.Label labelPriority1_4;
        private System.Windows.Forms.ComboBox comboBoxPriority1_2;
        private System.Windows.Forms.ComboBox comboBoxPriority1_3;
        private System.Windows.Forms.ComboBox comboBoxPriority1_4;
        private System.Windows.Forms.CheckBox checkBoxEnableAlarm1;
        private System.Windows.Forms.Label labelLowerThreshold1;
        private System.Windows.Forms.NumericUpDown upDownLowerThreshold1;
        private System.Windows.Forms.Label labelUpperThreshold1;
        private System.Windows.Forms.NumericUpDown upDownUpperThreshold1;
        private System.Windows.Forms.Label labelFrequency1;
        private System.Windows.Forms.NumericUpDown upDownFrequency1;
        private System.Windows.Forms.Label labelHelpText1;
        private System.Windows.Forms.GroupBox groupBoxSource2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSource2;
        private System.Windows.Forms.NumericUpDown upDownThreshold2_4;
        private System.Windows.Forms.NumericUpDown upDownThreshold2_3;
        private System.Windows.Forms.NumericUpDown upDownThreshold2_2;
        private System.Windows.Forms.NumericUpDown upDownThreshold2_1;
        private System.Windows.Forms.Label labelThreshold2;
        private System.Windows.Forms.ComboBox comboBoxBackupStrategy2;
        private System.Windows.Forms.ComboBox comboBoxPriority2_1;
        private System.Windows.Forms.Label labelPriority2_1;
        private System.Windows.Forms.Label labelBackupStrategy2;
        private System.Windows.Forms.Label labelPriority2_2;
        private System.Windows.Forms.Label labelPriority2_3;
        private System.Windows.Forms.Label labelPriority2_4;
        private System.Windows.Forms.ComboBox comboBoxPriority2_2;
        private System.Windows.Forms.ComboBox comboBoxPriority2_3;
        private System.Windows.Forms.ComboBox comboBoxPriority2_4;
        private System.Windows.Forms.CheckBox checkBoxEnableAlarm2;
        private System.Windows.Forms.Label labelLowerThreshold2;
        private System.Windows.Forms.NumericUpDown upDownLowerThreshold2;
        private System.Windows.Forms.Label labelUpperThreshold2;
        private System.Windows.Forms.NumericUpDown upDownUpperThreshold2;
        private System.Windows.Forms.Label labelFrequency2;
        private System.Windows.Forms.NumericUpDown upDownFrequency2;
        private System.Windows.Forms.Label labelHelpText2;
        private System.Windows.Forms.GroupBox groupBoxSource4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSource4;
        private System.Windows.Forms.NumericUpDown upDownThreshold4_4;
        private System.Windows.Forms.NumericUpDown upDownThreshold4_3;
        private System.Windows.Forms.NumericUpDown upDownThreshold4_2;
        private System.Windows.Forms.NumericUpDown upDownThreshold4_1;
        private System.Windows.Forms.Label labelThreshold4;
        private System.Windows.Forms.ComboBox comboBoxBackupStrategy4;
        private System.Windows.Forms.ComboBox comboBoxPriority4_1;
        private System.Windows.Forms.Label labelPriority4_1;
        private System.Windows.Forms.Label labelBackupStrategy4;
        private System.Windows.Forms.Label labelPriority4_2;
        private System.Windows.Forms.Label labelPriority4_3;
        private System.Windows.Forms.Label labelPriority4_4;
        private System.Windows.Forms.ComboBox comboBoxPriority4_2;
        private System.Windows.Forms.ComboBox comboBoxPriority4_3;
        private System.Windows.Forms.ComboBox comboBoxPriority4_4;
        private System.Windows.Forms.CheckBox checkBoxEnableAlarm4;
        private System.Windows.Forms.Label labelLowerThreshold4;
        private System.Windows.Forms.NumericUpDown upDownLowerThreshold4;
        private System.Windows.Forms.Label labelUpperThreshold4;
        private System.Windows.Forms.NumericUpDown upDownUpperThreshold4;
        private System.Windows.Forms.Label labelFrequency4;
        private System.Windows.Forms.NumericUpDown upDownFrequency4;
        private System.Windows.Forms.Label labelHelpText4;
        private System.Windows.Forms.GroupBox groupBoxSource3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSource3;
        private System.Windows.Forms.NumericUpDown upDownThreshold3_4;
        private System.Windows.Forms.NumericUpDown upDownThreshold3_3;
        private System.Windows.Forms.NumericUpDown upDownThreshold3_2;
        private System.Windows.Forms.NumericUpDown upDownThreshold3_1;
        private System.Windows.Forms.Label labelThreshold3;
        private System.Windows.Forms.ComboBox comboBoxBackupStrategy3;
        private System.Windows.Forms.ComboBox comboBoxPriority3_1;
        private System.Windows.Forms.Label labelPriority3_1;
        private System.Windows.Forms.Label labelBackupStrategy3;
        private System.Windows.Forms.Label labelPriority3_2;
        private System.Windows.Forms.Label labelPriority3_3;
        private System.Windows.Forms.Label labelPriority3_4;
        private System.Windows.Forms.ComboBox comboBoxPriority3_2;
        private System.Windows.Forms.ComboBox comboBoxPriority3_3;
        private System.Windows.Forms.ComboBox comboBoxPriority3_4;
        private System.Windows.Forms.CheckBox checkBoxEnableAlarm3;
        private System.Windows.Forms.Label labelLowerThreshold3;
        private System.Windows.Forms.NumericUpDown upDownLowerThreshold3;
        private System.Windows.Forms.Label labelUpperThreshold3;
        private System.Windows.Forms.NumericUpDown upDownUpperThreshold3;
        private System.Windows.Forms.Label labelFrequency3;
        private System.Windows.Forms.NumericUpDown upDownFrequency3;
        private System.Windows.Forms.Label labelHelpText3;
    }
    #endregion Windows Form Designer generated code
}
