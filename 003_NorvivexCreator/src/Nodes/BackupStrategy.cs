/*
 * Models a backup-switching module with four channels, each choosing among up to four prioritized
 * analog or digital inputs in Force, SignalPresence or PilotTone mode. Property edits go through
 * OnPropertyValueChanged, which uses SetPropertyBrowsable to show or hide dependent properties,
 * uses SetDefaultValue to seed new-mode values and removes duplicate inputs within a channel's
 * priority slots. The activePriorityTypes list is filled from slot 1 of each channel at
 * initialization and then tracks the active input reported by device status arrays.
 * SerializeNetList and DeserializeNetList write and read a brace-and-colon text layout, shifting
 * threshold values by OFFSET_THRESHOLD when the owner is a PowerShareX Gonzo.
 */
namespace Norvivex.Creator.Nodes
{
    using Norvivex.Creator.Converters;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Nodes.SPModules.Views;
    using Norvivex.Creator.Properties;
    using Norvivex.LegoLib;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    public class BackupStrategy : SPModuleNode
    {
        #region Constance
        /// <summary>
        /// Channel and source counts are both 4, so the per-slot property names run from
        /// priority1_1 to priority4_4.
        /// </summary>
        public const int CHANNEL_COUNT = 4;
        public const int SOURCE_COUNT = 4;
        /// <summary>
        /// Property name prefixes: per-channel properties append the channel number (frequency2),
        /// and per-slot ones append the channel and then the slot (priority2_3, threshold2_3).
        /// </summary>
        public const string PROP_BACKUPSTRATEGY = "backupStrategy";
        public const string PROP_PRIORITY = "priority";
        public const string PROP_THRESHOLD = "threshold";
        public const string PROP_FREQUENCY = "frequency";
        public const string PROP_UPPERTHRESHOLD = "upperThreshold";
        public const string PROP_LOWERTHRESHOLD = "lowerThreshold";
        public const string PROP_ENABLEALARM = "enableAlarm";

        /// <summary>
        /// Defaults written by SetDefaultValue when a channel changes mode; thresholds are stored
        /// unshifted, and the offset is applied only in the netlist text for PowerShareX owners.
        /// </summary>
        private const double DEFAULT_THRESHOLD = -68;
        private const double DEFAULT_FREQUENCY = 20000;
        private const double DEFAULT_UPPERTHRESHOLD = -20;
        private const double DEFAULT_LOWERTHRESHOLD = -40;
        private const bool DEFAULT_ENABLEALARM = false;
        /// <summary>
        /// Added when thresholds are written to the netlist and subtracted when they are read back,
        /// e.g. -68 is written as -50.0.
        /// </summary>
        public const double OFFSET_THRESHOLD = 18;

        /// <summary>
        /// Joined with a number and parsed into PriorityType, e.g. LABEL_DIGITAL + 2 gives
        /// Digital2, so these must match the enum member names exactly.
        /// </summary>
        public const string LABEL_DIGITAL = "Digital";
        public const string LABEL_ANALOG = "Analog";
        private const string LABEL_NONE = "None";

        /// <summary>
        /// Channel switching mode: SetPropertyBrowsable shows the per-slot thresholds for
        /// SignalPresence, shows frequency, upper and lower threshold and alarm for PilotTone, and
        /// hides every priority slot but the first for Force.
        /// </summary>
        [TypeConverter(typeof(Converters.BackupTypeConverter))]
        public enum BackupType
        {
            SignalPresence,

            PilotTone,

            Force
        }

        /// <summary>
        /// Input choice for a priority slot; the netlist codes Analog1-4 as 1-4, Digital1-4 as 5-8
        /// and None as 0, the same numbering that UpdateActiveStatusValues decodes from device
        /// status.
        /// </summary>
        [TypeConverter(typeof(Converters.PriorityTypeConverter))]
        public enum PriorityType
        {
            Analog1,
            Analog2,
            Analog3,
            Analog4,
            Digital1,
            Digital2,
            Digital3,
            Digital4,
            None
        }
        #endregion

        /// <summary>
        /// One entry per channel holding its currently active input, indexed by channel number
        /// minus one; entries are added only in InitializeSubNode, and the getters and setters
        /// below index into what was added there.
        /// </summary>
        private List<PriorityType> activePriorityTypes = new List<PriorityType>();

        public BackupStrategy()
        {
            AllowAddToTimer = false;
        }

        protected override Forms.AbstractForm CreateNodeForm()
        {
            // Tells a Gonzo owner that the form is open before the form is built; Open sets the
            // same flag on the reopen path.
            if(OwnerDSP is Gonzo)
            {
                ((Gonzo)OwnerDSP).BackupStrategyFormOpen = true;
            }
            return new BackupStrategyForm(this);
        }

        public override void Open()
        {
            if (OwnerDSP is Gonzo)
            {
                ((Gonzo)OwnerDSP).BackupStrategyFormOpen = true;
            }
            base.Open();
        }

        protected override void InitializeSubNode()
        {
            // Seeds each channel's active input from its first priority slot, so the list starts
            // with the top-priority choice until device status replaces it.
            for (int sourceIndex = 1; sourceIndex <= BackupStrategy.SOURCE_COUNT; sourceIndex++)
            {
                if(TryGetProperty(PROP_PRIORITY + sourceIndex + "_1", out CreatorProperty prop))
                {
                    activePriorityTypes.Add((PriorityType)prop.Value);
                }
            }

            // Applies each channel's mode to property visibility before the node is shown.
            for (int i = 1; i <= CHANNEL_COUNT; i++)
            {
                SetPropertyBrowsable(i);
            }

            UpdatePortShape();
        }

        public void ResetActiveStatusValue()
        {
            // Restores each channel's active input to its configured first priority, overwriting
            // any status received from the device.
            for (int sourceIndex = 1; sourceIndex <= BackupStrategy.SOURCE_COUNT; sourceIndex++)
            {
                if (TryGetProperty(PROP_PRIORITY + sourceIndex + "_1", out CreatorProperty prop))
                {
                    SetActivePriority(sourceIndex, (PriorityType)prop.Value);
                }
            }
        }

        /// <summary>
        /// Expects at least SOURCE_COUNT status codes, one per channel: 0 or less means no active
        /// input, 1-4 an analog input and 5-8 a digital input.
        /// </summary>
        public void UpdateActiveStatusValues(int[] activeStatusValue)
        {
            for (int src = 0; src < BackupStrategy.SOURCE_COUNT; src++)
            {
                PriorityType activePriority = PriorityType.None;
                if (activeStatusValue[src] > 0)
                {
                    // Example: code 6 is above 4, so it is digital, its source number is 6 - 4 = 2
                    // and the parsed member is Digital2; code 3 gives Analog3.
                    bool isDigital = activeStatusValue[src] > BackupStrategy.SOURCE_COUNT;
                    int sourceNumber = isDigital ? activeStatusValue[src] - BackupStrategy.SOURCE_COUNT : activeStatusValue[src];
                    activePriority = (PriorityType)Enum.Parse(typeof(PriorityType), (isDigital ? BackupStrategy.LABEL_DIGITAL : BackupStrategy.LABEL_ANALOG) + sourceNumber.ToString());
                }
                SetActivePriority(src + 1, activePriority);
            }
            

            // Only an open BackupStrategyForm is refreshed; with no form open, the new values stay
            // in the list until they are read.
            if (NodeForm is BackupStrategyForm form)
            {
                form.UpdateActiveStatusValues(true);
            }
        }

        /// <summary>
        /// Channel numbers are one-based; 0 or below returns None instead of indexing the list.
        /// </summary>
        public PriorityType GetActivePriority(int sourceIndex)
        {
            int index = sourceIndex - 1;
            if (index < 0)
            {
                return PriorityType.None;
            }
            else
            {
                return activePriorityTypes[index];
            }
        }

        /// <summary>
        /// Returns a new array in channel order, so changes to it do not reach the list.
        /// </summary>
        public PriorityType[] GetActivePriorities()
        {
            return activePriorityTypes.ToArray();
        }

        /// <summary>
        /// Non-positive channel numbers are ignored.
        /// </summary>
        public void SetActivePriority(int sourceIndex, PriorityType priority)
        {
            int index = sourceIndex - 1;
            if(index >= 0)
            {
                activePriorityTypes[index] = priority;
            }
        }

        /// <summary>
        /// Takes a channel number, reads backupStrategy{index} and shows or hides that channel's
        /// dependent properties in both the grid and the tree; makes no change when the mode has no
        /// value.
        /// </summary>
        public void SetPropertyBrowsable(int index)
        {
            var bpVal = GetProperty(PROP_BACKUPSTRATEGY + index).Value;
            if (bpVal == null)
            {
                return;
            }

            bool isForce = (BackupType)bpVal == BackupType.Force;
            bool isSignalPresence = (BackupType)bpVal == BackupType.SignalPresence;
            bool isPilotTone = (BackupType)bpVal == BackupType.PilotTone;
            // priority props
            Enumerable.ToList(Enumerable.Where(Enumerable.Cast<CreatorProperty>(GetProperties()),
                p => p.Name.StartsWith(PROP_PRIORITY + index + "_")))
                .ForEach(tgt => {
                    // Slot 1 is visible in every mode, since Force works from a single selected
                    // input; the other slots are hidden only in Force.
                    if (tgt.Name.EndsWith("1"))
                    {
                        tgt.Browsable = tgt.BrowsableTree = true;
                    }
                    else
                    {
                        tgt.Browsable = tgt.BrowsableTree = !isForce;
                    }
                });

            // threshold props
            Enumerable.ToList(Enumerable.Where(Enumerable.Cast<CreatorProperty>(GetProperties()),
                p => p.Name.StartsWith(PROP_THRESHOLD + index + "_")))
                .ForEach(tgt =>
                {
                    // Per-slot thresholds are shown only for SignalPresence.
                    tgt.Browsable = tgt.BrowsableTree = isSignalPresence;
                });

            // frequency props
            if (TryGetProperty(PROP_FREQUENCY + index, out CreatorProperty freqProp))
            {
                freqProp.Browsable = freqProp.BrowsableTree = isPilotTone;
            }
            // upperthreshold props
            if (TryGetProperty(PROP_UPPERTHRESHOLD + index, out CreatorProperty upperThresProp))
            {
                upperThresProp.Browsable = upperThresProp.BrowsableTree = isPilotTone;
            }
            // lowerthreshold props
            if (TryGetProperty(PROP_LOWERTHRESHOLD + index, out CreatorProperty lowerThresProp))
            {
                lowerThresProp.Browsable = lowerThresProp.BrowsableTree = isPilotTone;
            }
            // enablealarm props
            if (TryGetProperty(PROP_ENABLEALARM + index, out CreatorProperty alarmProp))
            {
                alarmProp.Browsable = alarmProp.BrowsableTree = isPilotTone;
            }

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
            IDEForm.Instance.DeclareBrowsableTreeChanged(this);
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The base handler runs first, so the node-specific reactions below work on the
            // already-updated property.
            base.OnPropertyValueChanged(sender, args);

            if (args == null)
            {
                return;
            }

            // Mode change on a channel: the digits after the prefix give its index, e.g.
            // backupStrategy3 gives 3, and visibility is updated before the new mode's defaults
            // are written.
            if (Regex.IsMatch(args.Property.Name, @"^" + PROP_BACKUPSTRATEGY + @"[0-9]+$"))
            {
                int index = 0;
                if(int.TryParse(args.Property.Name.Replace(PROP_BACKUPSTRATEGY, ""), out index))
                {
                    SetPropertyBrowsable(index);
                    SetDefaultValue((BackupType)args.OldValue, (BackupType)args.NewValue, index);
                }
            }
            else if(Regex.IsMatch(args.Property.Name, @"^" + PROP_PRIORITY + @"[0-9]"))
            {
                int index = 0;
                // The name has the form priority{channel}_{slot}; removing the prefix and the last
                // two characters leaves the channel, e.g. priority3_2 becomes 3_2 and then 3, so
                // the slot number must be a single digit.
                var versionless = args.Property.Name.Replace(PROP_PRIORITY, "");
                if (int.TryParse(versionless.Substring(0, versionless.Length - 2), out index))
                {
                    // Choosing an input clears that input from the channel's other slots, so each
                    // input holds only one priority level; e.g. setting priority2_1 to Analog2
                    // while priority2_3 holds Analog2 resets priority2_3 to None.
                    if(((PriorityType)args.NewValue != PriorityType.None))
                    {
                        for (int i = 1; i <= BackupStrategy.SOURCE_COUNT; i++)
                        {
                            var otherPriorityProp = GetProperty(PROP_PRIORITY + index.ToString() + "_" + i.ToString());
                            if (otherPriorityProp != null &&
                                otherPriorityProp != args.Property &&
                                (PriorityType)otherPriorityProp.GetValue() == (PriorityType)args.NewValue)
                            {
                                otherPriorityProp.SetValue(PriorityType.None);
                            }
                        }
                    }
                    else
                    {
                        // Setting slot 1 to None while the channel is in Force is undone by
                        // restoring the old value, so a Force channel keeps its selected input.
                        if (Regex.IsMatch(args.Property.Name, @"^" + PROP_PRIORITY + "[0-9]" + "_" + "1") &&
                        (BackupType)GetProperty(PROP_BACKUPSTRATEGY + index).Value == BackupType.Force
                        )
                        {
                            args.Property.SetValue(args.OldValue);
                        }
                    }
                }

                // After any priority edit, a PowerShareX Gonzo owner's device form receives the
                // current active priorities.
                if(OwnerDSP is Gonzo gonzo)
                {
                    if (gonzo.IsPowerShareX)
                    {
                        if(gonzo.NodeForm is Devices.Views.GonzoForm form)
                        {
                            form.SetPriorityType(GetActivePriorities());
                        }
                    }
                }
            }

            // The port shape is redrawn only when the event requests it.
            if (args.RefreshPortShape)
            {
                UpdatePortShape();
            }
        }

        /// <summary>
        /// Called after a mode change on the given channel; values belonging to the new mode are
        /// reset instead of being carried over.
        /// </summary>
        public void SetDefaultValue(BackupType oldValue, BackupType newValue, int index)
        {
            CreatorProperty prop;
            switch (newValue)
            {
                case BackupType.SignalPresence:
                    for (int priority = 1; priority <= 4; priority++)
                    {
                        // Slots are rebuilt only when leaving Force: slot 1 becomes
                        // Digital{index}, slot 2 Analog{index} and slots 3 and 4 None, e.g.
                        // channel 2 gives Digital2, Analog2, None, None. Switching between
                        // SignalPresence and PilotTone keeps the current slots.
                        if(oldValue == BackupType.Force)
                        {
                            string priorityValue = LABEL_NONE;
                            if(priority < 3)
                            {
                                priorityValue = priority == 1 ? LABEL_DIGITAL + index.ToString() : LABEL_ANALOG + index.ToString();
                            }

                            prop = GetProperty(PROP_PRIORITY + index.ToString() + "_" + priority.ToString());
                            prop.SetValue((PriorityType)Enum.Parse(typeof(PriorityType), priorityValue));
                        }
                        // Every slot's threshold is reset to -68 on each switch into
                        // SignalPresence.
                        GetProperty(PROP_THRESHOLD + index.ToString() + "_" + priority.ToString()).SetValue(DEFAULT_THRESHOLD);
                    }
                    break;
                case BackupType.PilotTone:
                    // Uses the same slot rebuild as SignalPresence when coming from Force.
                    for (int priority = 1; priority <= 4; priority++)
                    {
                        if (oldValue == BackupType.Force)
                        {
                            string priorityValue = LABEL_NONE;
                            if (priority < 3)
                            {
                                priorityValue = priority == 1 ? LABEL_DIGITAL + index.ToString() : LABEL_ANALOG + index.ToString();
                            }

                            prop = GetProperty(PROP_PRIORITY + index.ToString() + "_" + priority.ToString());
                            prop.SetValue((PriorityType)Enum.Parse(typeof(PriorityType), priorityValue));
                        }
                        // These per-channel pilot-tone values do not depend on the slot, so each
                        // pass of the loop writes the same four defaults.
                        GetProperty(PROP_FREQUENCY + index.ToString()).SetValue(DEFAULT_FREQUENCY);
                        GetProperty(PROP_UPPERTHRESHOLD + index.ToString()).SetValue(DEFAULT_UPPERTHRESHOLD);
                        GetProperty(PROP_LOWERTHRESHOLD + index.ToString()).SetValue(DEFAULT_LOWERTHRESHOLD);
                        GetProperty(PROP_ENABLEALARM + index.ToString()).SetValue(DEFAULT_ENABLEALARM);
                    }
                    break;
                case BackupType.Force:
                    prop = GetProperty(PROP_PRIORITY + index.ToString() + "_1");
                    // Force keeps the existing slot 1 choice and fills it with Analog{index} only
                    // when it is None, e.g. channel 4 gets Analog4.
                    if ((PriorityType)prop.Value == PriorityType.None)
                    {
                        prop.SetValue((PriorityType)Enum.Parse(typeof(PriorityType), LABEL_ANALOG + index.ToString()));
                    }
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Copies matching properties in two passes, so the mode properties are applied after all
        /// other values.
        /// </summary>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            // Runs even when the source collection is null.
            PreStoreSetup();

            if (fromCol is null)
            {
                return;
            }

            foreach (CreatorProperty from in fromCol)
            {
                if (from.Name.StartsWith(PROP_BACKUPSTRATEGY)) continue;

                CreatorProperty tgt = GetProperty(from.Name);

                if(tgt is not null)
                {
                    // Copies only properties marked AllowCopy, plus the label when labelCopy is
                    // set, and never copies nodeID.
                    if (tgt.AllowCopy || tgt.Name == "label" && labelCopy)
                    {
                        if(!tgt.Name.Equals("nodeID"))
                            tgt.CopyFrom(from);
                    }
                }
            }

            // Mode properties are copied last, and each copied channel's visibility is recomputed
            // from its new mode.
            foreach (CreatorProperty from in fromCol.Where(p => p.Name.StartsWith(PROP_BACKUPSTRATEGY)))
            {
                CreatorProperty tgt = GetProperty(from.Name);
                tgt.CopyFrom(from);
                if(int.TryParse(
                    tgt.Name.Replace(PROP_BACKUPSTRATEGY, ""),
                    out int index)
                )
                {
                    SetPropertyBrowsable(index);
                }
            }
        }

        /// <summary>
        /// Node name that starts every netlist entry for this module.
        /// </summary>
        public override string GetNetListNodeName()
        {
            return "BACKUPSTG";
        }

        /// <summary>
        /// True for per-slot thresholds and for the pilot-tone upper and lower thresholds, the
        /// values shifted by OFFSET_THRESHOLD in the netlist.
        /// </summary>
        public bool IsNeedConvertProperty(string propName)
        {
            bool retVal = false;
            if (propName.StartsWith(PROP_THRESHOLD) ||
                propName.StartsWith(PROP_UPPERTHRESHOLD) ||
                propName.StartsWith(PROP_LOWERTHRESHOLD))
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Adds the offset, e.g. "-68" gives "-50.0"; text that does not parse gives "0.0" instead
        /// of throwing.
        /// </summary>
        public string ConvertToDBu(string valString)
        {
            double newVal = 0;
            if(double.TryParse(valString, NumberStyles.Float, CultureInfo.InvariantCulture, out double oldVal))
            {
                newVal = oldVal + OFFSET_THRESHOLD;
            }
            return newVal.ToString("0.0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Inverse of ConvertToDBu, e.g. "-50.0" gives "-68.0"; text that does not parse also gives
        /// "0.0".
        /// </summary>
        public string ConvertToDBFS(string valString)
        {
            double newVal = 0;
            if (double.TryParse(valString, NumberStyles.Float, CultureInfo.InvariantCulture, out double oldVal))
            {
                newVal = oldVal - OFFSET_THRESHOLD;
            }
            return newVal.ToString("0.0", CultureInfo.InvariantCulture);
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string key = this.GetNetListKey();
            string val = this.GetNetListNodeName();
            // Without a PowerShareX Gonzo owner, the entry holds only the node name and no values.
            if(OwnerDSP is null)
            {
                return key + "=" + val;
            }
            else if (!(OwnerDSP is Gonzo gonzo) || !gonzo.IsPowerShareX)
            {
                return key + "=" + val;
            }
            // Layout: BACKUPSTG{4}: followed, for each channel, by {mode, then priority and
            // threshold for slots 1 to 4, then frequency, upper, lower, alarm}: which gives 13
            // comma-separated values per block.
            var sb = new StringBuilder();
            sb.Append(val);
            sb.Append("{" + SOURCE_COUNT + "}:");
            for (int source = 1; source <= BackupStrategy.SOURCE_COUNT; source++)
            {
                sb.Append("{");// source start
                sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_BACKUPSTRATEGY + source)) + ",");// backupStrategy# value
                
                for (int src = 1; src <= BackupStrategy.SOURCE_COUNT; src++)
                {
                    sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_PRIORITY + source + "_" + src)) + ",");// priority#_# value
                    sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_THRESHOLD + source + "_" + src)) + ",");// threshold#_# value

                }

                sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_FREQUENCY + source)) + ",");// frequency#
                sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_UPPERTHRESHOLD + source)) + ",");// upperThreshold#
                sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_LOWERTHRESHOLD + source)) + ",");// lowerThreshold#
                sb.Append(SerializePropertyValueToNetList(FindProperty(properties, PROP_ENABLEALARM + source)));// enableAlarm#

                sb.Append("}:");// source end
            }

            val = sb.ToString();
            // Drops the colon after the last channel block, so the string ends with a closing
            // brace.
            if (val.EndsWith(":"))
            {
                val = val.Remove(val.Length - 1, 1);
            }

            return key + "=" + val;
        }

        /// <summary>
        /// Enum values get compact codes, threshold-type values go through the offset conversion
        /// and everything else uses the base formatting; a null property gives an empty string.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null) return "";

            string retVal = "";
            if (val is BackupType)
            {
                retVal = SerializeBackupTypeToNetListString((BackupType)val);
            }
            else if (val is PriorityType)
            {
                retVal = SerializePriorityTypeToNetListString((PriorityType)val);
            }
            else if (IsNeedConvertProperty(property.Name))
            {
                retVal = this.SerializeTheresholdValueToNetList(property);
            }
            else
            {
                retVal = base.SerializePropertyValueToNetList(property, val);
            }
            return retVal;
        }

        static string SerializeBackupTypeToNetListString(BackupType type)
        {
            switch (type)
            {
                case BackupType.Force:
                    return "F";
                case BackupType.SignalPresence:
                    return "S";
                case BackupType.PilotTone:
                    return "P";
                default:
                    return "";
            }
        }

        static string SerializePriorityTypeToNetListString(PriorityType type)
        {
            switch (type)
            {
                case PriorityType.Analog1:
                    return "1";
                case PriorityType.Analog2:
                    return "2";
                case PriorityType.Analog3:
                    return "3";
                case PriorityType.Analog4:
                    return "4";
                case PriorityType.Digital1:
                    return "5";
                case PriorityType.Digital2:
                    return "6";
                case PriorityType.Digital3:
                    return "7";
                case PriorityType.Digital4:
                    return "8";
                case PriorityType.None:
                    return "0";
                default:
                    return "";
            }
        }

        private string SerializeTheresholdValueToNetList(CreatorProperty property)
        {
            if (property == null) return "";

            string retVal = "";
            // Only PowerShareX owners get the offset; other owners write the stored value
            // unchanged.
            if (OwnerDSP is Gonzo gonzo && gonzo.IsPowerShareX)
            {
                retVal = ConvertToDBu(
                    property.GetValueString()
                );
            }
            else
            {
                retVal = property.GetValueString();
            }
            return retVal;
        }

        /// <summary>
        /// Reads the layout written by SerializeNetList: everything before the first opening brace
        /// is dropped, and splitting on colons puts the count header at index 0 and the channel
        /// blocks at 1 to 4.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if(propValuesNetList is null)
            {
                return;
            }

            // Position within the current block: 0 is the mode, 1-8 alternate priority and
            // threshold for slots 1-4, and 9-12 hold frequency, upper, lower and alarm; it is
            // reset to 0 after each block.
            int noneSourceIndex = 0;
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] srcValues = propValuesNetList.Split(':');

            // Remove brace({})
            srcValues[0] = srcValues[0].Remove(0, 1);// start
            // Turns the {4} header into 4; channel blocks are then read by position alone.
            srcValues[0] = srcValues[0].Remove(srcValues[0].Length - 1, 1);// end

            for(int source = 1; source <= SOURCE_COUNT; source++)
            {
                // Each block splits into 13 values; the first carries the opening brace and the
                // last the closing one, and both are stripped below.
                string[] element = srcValues[source].Split(',');

                // Remove brace({})
                for(int i = 0;  i < element.Length; i++)
                {
                    if(element[i].StartsWith("{"))
                    {
                        element[i] = element[i].Remove(0, 1);
                    }
                    if (element[i].EndsWith("}"))
                    {
                        element[i] = element[i].Remove(element[i].Length - 1, 1);
                    }
                }
                
                CreatorProperty pro = FindProperty(properties, PROP_BACKUPSTRATEGY + source);
                pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));
                noneSourceIndex++;

                for (int src = 1; src <= BackupStrategy.SOURCE_COUNT; src++)
                {
                    pro = FindProperty(properties, PROP_PRIORITY + source + "_" + src);
                    pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));
                    noneSourceIndex++;

                    pro = FindProperty(properties, PROP_THRESHOLD + source + "_" + src);
                    pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));
                    noneSourceIndex++;
                }

                pro = FindProperty(properties, PROP_FREQUENCY + source);
                pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));
                noneSourceIndex++;

                pro = FindProperty(properties, PROP_UPPERTHRESHOLD + source);
                pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));
                noneSourceIndex++;

                pro = FindProperty(properties, PROP_LOWERTHRESHOLD + source);
                pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));
                noneSourceIndex++;

                pro = FindProperty(properties, PROP_ENABLEALARM + source);
                pro.SetValue(DeserializePropertyValueFromNetList(pro, element[noneSourceIndex]));

                noneSourceIndex = 0;
            }
        }

        /// <summary>
        /// Returns null for null input or when a code cannot be decoded; decode failures are logged
        /// instead of propagated.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property is null)
            {
                return null;
            }
            else if (netListVal is null)
            {
                return null;
            }

            object val = null;
            if (property.PropertyType == typeof(BackupType))
            {
                try
                {
                    val = DeserializeBackupTypeFromNetListString(netListVal);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
            else if(property.PropertyType == typeof(PriorityType))
            {
                try
                {
                    val = DeserializePriorityTypeFromNetListString(netListVal);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
            else if(IsNeedConvertProperty(property.Name))
            {
                try
                {
                    val = DeserializeThresholdFromNetListString(netListVal);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
            else
            {
                val = base.DeserializePropertyValueFromNetList(property, netListVal);
            }
            return val;
        }

        static BackupType DeserializeBackupTypeFromNetListString(string netListVal)
        {
            switch (netListVal)
            {
                case "F":
                    return BackupType.Force;
                case "S":
                    return BackupType.SignalPresence;
                case "P":
                    return BackupType.PilotTone;
                default:
                    // Unknown codes throw, and DeserializePropertyValueFromNetList catches and
                    // logs the exception.
                    throw new Exception("Deserialize error: " + netListVal);
            }
        }

        static PriorityType DeserializePriorityTypeFromNetListString(string netListVal)
        {
            switch (netListVal)
            {
                case "1":
                    return PriorityType.Analog1;
                case "2":
                    return PriorityType.Analog2;
                case "3":
                    return PriorityType.Analog3;
                case "4":
                    return PriorityType.Analog4;
                case "5":
                    return PriorityType.Digital1;
                case "6":
                    return PriorityType.Digital2;
                case "7":
                    return PriorityType.Digital3;
                case "8":
                    return PriorityType.Digital4;
                case "0":
                    return PriorityType.None;
                default:
                    throw new Exception("Deserialize error: " + netListVal);
            }
        }

        /// <summary>
        /// Inverse of the threshold write: parsed with invariant culture and, for PowerShareX
        /// owners, reduced by the offset, e.g. -50.0 reads as -68; non-numeric text throws.
        /// </summary>
        private double DeserializeThresholdFromNetListString(string netListVal)
        {
            double val = 0;
            if (double.TryParse(netListVal, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
            {
                if (OwnerDSP is Gonzo gonzo)
                {
                    if (gonzo.IsPowerShareX)
                    {
                        val = val - OFFSET_THRESHOLD;
                    }
                }
            }
            else
            {
                throw new Exception("Deserialize error: " + netListVal);
            }
            return val;
        }
    }
}
