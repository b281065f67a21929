/*
 * Holds per-channel alarm settings as hidden node properties named by a prefix plus a channel
 * number, such as ptVolHighThreshold2, for a pilot tone generator and for voltage, load and
 * nominal impedance alarms. OnPropertyValueChanged keeps each high threshold at or above its low
 * one, locks channels whose settingsCopy box is checked and copies channel 1 onto them.
 * SerializeNetList writes one braced block of 21 fields per output channel, and DeserializeNetList
 * reads the same positions back. IsSkipSetting and IsCopyingFromCH1 switch the clamping off during
 * these bulk writes, and the node's form receives live readings, alarm states and lock styling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using Serilog;
using System.Linq;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes
{
    public class PSXAlarmSetupDetail : SPModuleNode
    {
        public const string TYPE_PILOT_TONE_VOLTAGE = "Pilot Tone Voltage Alarm";
        public const string TYPE_PILOT_TONE_LOAD = "Pilot Tone Load Alarm";
        public const string TYPE_NOMINAL_IMPEDANCE = "Nominal Impedance Alarm";
        public enum AlarmSetupType
        {
            PTVoltage = 0,
            PTLoad,
            NominalImpedance
        }
              
        public const string PROP_ALARMENABLED = "alarmEnabled";
        public const string PROP_FREQUENCY = "listeningFrequency";
        /// <summary>
        /// These two are matched as substrings of full names, so "ptLoadHighThreshold3" counts as a
        /// high threshold, and Replace turns it into its partner "ptLoadLowThreshold3".
        /// </summary>
        public const string PROP_HIGHTHRESHOLD = "HighThreshold";
        public const string PROP_LOWTHRESHOLD = "LowThreshold";

        /// <summary>
        /// Followed by a channel number, as in "settingsCopy3"; OnPropertyValueChanged parses that
        /// number back out to find the channel to lock and fill from channel 1.
        /// </summary>
        public const string PROP_SETTING_COPY = "settingsCopy";
        public const string PROP_EXPAND_PTVOL = "isExpandPTVol"; //PT Voltage 확장
        public const string PROP_EXPAND_PTLOAD = "isExpandPTLoad"; //PT Load 확장
        public const string PROP_EXPAND_NOMIMP = "isExpandNomImp"; //Nominal Impedance 확장

        //PUser <--> PSX
        public const string PROP_PILOT_TONE_ENABLE = "pilotToneEnableGenerator";
        /// <summary>
        /// Like every per-channel name below, this is a prefix and the channel number is appended,
        /// e.g. PROP_PILOT_TONE_FREQUENCY + 2 gives "pilotToneFrequency2".
        /// </summary>
        public const string PROP_PILOT_TONE_FREQUENCY = "pilotToneFrequency";
        public const string PROP_PILOT_TONE_AMPLITUDE = "pilotToneOutputAmplitude";

        //PUser Dialog <--> NetList
        public const string PROP_PTVOL_ALARM_ACTIVE = "ptVolAlarmActive";
        public const string PROP_PTVOL_FREQUENCY = "ptVolListeningFrequency";
        public const string PROP_PTVOL_HIGHTHRESHOLD = "ptVolHighThreshold";
        public const string PROP_PTVOL_LOWTHRESHOLD = "ptVolLowThreshold";

        public const string PROP_PTLOAD_ALARM_ACTIVE = "ptLoadAlarmActive";
        public const string PROP_PTLOAD_FREQUENCY = "ptLoadListeningFrequency";
        public const string PROP_PTLOAD_HIGHTHRESHOLD = "ptLoadHighThreshold";
        public const string PROP_PTLOAD_LOWTHRESHOLD = "ptLoadLowThreshold";
        
        public const string PROP_NOMIMP_ALARM_ACTIVE = "nomImpAlarmActive";
        public const string PROP_NOMIMP_FREQUENCY = "nomImpListeningFrequency";
        public const string PROP_NOMIMP_HIGHTHRESHOLD = "nomImpHighThreshold";
        public const string PROP_NOMIMP_LOWTHRESHOLD = "nomImpLowThreshold";
        
        /// <summary>
        /// Excluded from the channel 1 propagation in OnPropertyValueChanged, and filled only from
        /// field 20 of each netlist channel block.
        /// </summary>
        public const string PROP_GPO_STATUS = "gpoStatus";

        /// <summary>
        /// Used both as the netlist title and as the leading word of the serialized value.
        /// </summary>
        public const string NODENAME_ALARMFALUT = "AlarmFault";

        public const int BLOCK_INDEX_PTVOL = 9;
        public const int BLOCK_INDEX_PTLOAD = 10;
        public const int BLOCK_INDEX_NOMIMP = 11;

        private static readonly PointF PT_VOLTAGE_BASE_LOCATION = new PointF(1312, 64);
        private static readonly PointF PT_LOAD_BASE_LOCATION = new PointF(1456, 64);
        private static readonly PointF NOMINAL_IMPEDANCE_BASE_LOCATION = new PointF(1600, 64);

        /// <summary>
        /// Set only around the paired threshold writes in DeserializeNetList, so the clamping in
        /// OnPropertyValueChanged cannot compare a new value against its stale partner.
        /// </summary>
        private bool IsSkipSetting = false;
        /// <summary>
        /// A true value turns the threshold clamping off through IsModifyThresholdValue; nothing in
        /// this class sets it.
        /// </summary>
        public bool IsCopy = false;
        /// <summary>
        /// True while CopyFromCH1Value runs. Copying a high threshold before its low partner would
        /// otherwise be clamped against the target channel's old low value.
        /// </summary>
        public bool IsCopyingFromCH1 { get; set; }

        /// <summary>
        /// Clamping runs only in interactive editing: not during deserialization, not while the IDE
        /// reports a file open in progress, and not while IsCopy is set.
        /// </summary>
        private bool IsModifyThresholdValue
        {
            get { return !IsSkipSetting && !IDEForm.Instance.IsFileOpenActive && !IsCopy; }
        }

        /// <summary>
        /// LockPropVaule casts NodeForm to this type, so the form created here is the one it
        /// expects.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            return new PSXAlarmSetupDetailForm(this);
        }

        /// <summary>
        /// Hides and pins the node like the other settings nodes, then gives a Gonzo owner a fixed
        /// ID built from the device index, module 9 and instance 4.
        /// </summary>
        public void InitializeNode()
        {
            base.AllowCopyNodeId();
            this.Movable = false;
            this.Deletable = false;
            this.Reshapable = false;
            this.Resizable = false;
            this.Visible = false;
            this.Copyable = true;

            Gonzo gonzoDSP = OwnerDSP as Gonzo;

            if(gonzoDSP != null)
            {
                int deviceIndex = gonzoDSP.DeviceIndex;
                int moduleIndex = 9;
                int instanceIndex = 4; //AlarmSetup
                
                // For device index 2 this is 200 + 90 + 4 = 294, which is padded to the six-digit
                // string "000294".
                int nodeId = (deviceIndex * 100) + (moduleIndex * 10) + instanceIndex;
                string nodeIdStr = nodeId.ToString("000000");
                NodeID = nodeIdStr;
            }           
        }
       
        /// <summary>
        /// The threshold checks run first, followed by a separate settingsCopy or channel 1 check,
        /// so a threshold change on channel 1 is clamped and then also propagated.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if (args.Property == null)
            {
                return;
            }

            if (args.NewValue == null)
            {
                return;
            }

            // The high threshold is raised to the low one when it is set below it; for example,
            // low 5.0 with a new high of 3.0 rewrites the high as 5.0. The (double) casts require
            // both values to be boxed doubles.
            if (args.Property.Name.Contains(PROP_HIGHTHRESHOLD))
            {
                //상한치가 하한치보다 작으면 상한치를 하한치 값으로 설정한다.
                if (IsModifyThresholdValue)
                {
                    string lowThresholdPropName = args.Property.Name.Replace(PROP_HIGHTHRESHOLD, PROP_LOWTHRESHOLD);
                    CreatorProperty lowThresholdProperty = GetProperty(lowThresholdPropName);

                    if( (lowThresholdProperty != null) && (! IsCopyingFromCH1))
                    {
                        double lowThreshold = (double)lowThresholdProperty.GetValue();

                        if ((double)args.NewValue < lowThreshold)
                        {
                            args.Property.SetValue(lowThreshold);
                        }
                    }
                }
            }
            else if (args.Property.Name.Contains(PROP_LOWTHRESHOLD))
            {
                //하한치가 상한치보다 높으면 하한치를 상한치 값으로 설정한다.
                if (IsModifyThresholdValue)
                {
                    // The mirror rule for the low threshold: with a high of 8.0, a new low of 9.5
                    // is rewritten as 8.0.
                    if ((!IsCopyingFromCH1))                                                                                      
                    {
                        string highThresholdPropName = args.Property.Name.Replace(PROP_LOWTHRESHOLD, PROP_HIGHTHRESHOLD);
                        CreatorProperty highThresholdProperty = GetProperty(highThresholdPropName);

                        if (highThresholdProperty != null)
                        {
                            double highThreshold = (double)highThresholdProperty.GetValue();

                            if ((double)args.NewValue > highThreshold)
                            {
                                args.Property.SetValue(highThreshold);
                            }
                        }
                    }
                }
            }

            // For "settingsCopy3", the remaining "3" parses to channel 3. The lock state is
            // applied first, whether the box was checked or cleared, and channel 1 values are
            // copied only when it is checked.
            if (args.Property.Name.StartsWith(PROP_SETTING_COPY))
            {
                int index = 0;
                if (Int32.TryParse(args.Property.Name.Replace(PROP_SETTING_COPY,""), out index))
                {
                    LockCHValue(index);
                    if ((bool)args.Property.GetValue())
                    {
                        CopyFromCH1Value(index);
                    }
                }
            }
            else if(Regex.IsMatch(args.Property.Name, @"[0-9]$") && !args.Property.Name.StartsWith(PROP_GPO_STATUS))
            {
                // Any other per-channel name whose last character is '1' counts as a channel 1
                // change and is pushed to every channel from 2 to OutputCount whose settingsCopy
                // box is checked.
                if(args.Property.Name.Last() == '1')
                {
                    for(int i = 2; i <= base.OutputCount; ++i)
                    {
                        CreatorProperty copyProp = GetProperty(PROP_SETTING_COPY + i);
                        if((copyProp != null) && ((bool)copyProp.GetValue()))
                        {
                            CopyFromCH1Value(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes live readings to the form only while it exists and is not disposed; otherwise the
        /// values are dropped.
        /// </summary>
        public void UpdateImpedanceValue(float[] ptVolValues, float[] ptLoadValues, float[] nomImpValues)
        {
            PSXAlarmSetupDetailForm alarmForm = NodeForm as PSXAlarmSetupDetailForm;

            if (alarmForm != null && !alarmForm.IsDisposed)
            {
                alarmForm.UpdateImpedance(ptVolValues, ptLoadValues, nomImpValues);
            }
        }

        /// <summary>
        /// Same guard as UpdateImpedanceValue; alarm flags and output pin data reach the form only
        /// while it is open.
        /// </summary>
        public void UpdateAlarmStatus(bool[] ptVolDetectedAlarms, bool[] ptLoadDetectedAlarms, bool[] nomImpDetectedAlarms, byte[] outputPinInfo)
        {
            PSXAlarmSetupDetailForm alarmForm = NodeForm as PSXAlarmSetupDetailForm;

            if (alarmForm != null && !alarmForm.IsDisposed)
            {
                alarmForm.UpdateAlarm(ptVolDetectedAlarms, ptLoadDetectedAlarms, nomImpDetectedAlarms, outputPinInfo);
            }
        }

        /// <summary>
        /// Copies every channel 1 value that LockCHValue locks onto the given channel, skipping any
        /// pair where either property is missing. The nominal impedance group has no listening
        /// frequency here, matching the serialized fields.
        /// </summary>
        private void CopyFromCH1Value(int index)
        {
            if(index < 1)
            {
                return;
            }

            // Raised before any write so that the threshold handlers in OnPropertyValueChanged
            // leave the copied high and low pairs untouched.
            IsCopyingFromCH1 = true;
            
            int fromIndex = 1;
            //Pilot Tone Generator ENABLE
            CreatorProperty fromProperty = GetProperty(PROP_PILOT_TONE_ENABLE + fromIndex);
            CreatorProperty toProperty = GetProperty(PROP_PILOT_TONE_ENABLE + index);
            if((fromProperty != null)&&(toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //Pilot Tone Generator Frequency
            fromProperty = GetProperty(PROP_PILOT_TONE_FREQUENCY + fromIndex);
            toProperty = GetProperty(PROP_PILOT_TONE_FREQUENCY + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //Pilot Tone Generator Amplitude
            fromProperty = GetProperty(PROP_PILOT_TONE_AMPLITUDE + fromIndex);
            toProperty = GetProperty(PROP_PILOT_TONE_AMPLITUDE + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Voltage Alarm Enable
            fromProperty = GetProperty(PROP_PTVOL_ALARM_ACTIVE + fromIndex);
            toProperty = GetProperty(PROP_PTVOL_ALARM_ACTIVE + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Voltage Alarm Listening Freq
            fromProperty = GetProperty(PROP_PTVOL_FREQUENCY + fromIndex);
            toProperty = GetProperty(PROP_PTVOL_FREQUENCY + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Voltage Alarm High Threshold
            fromProperty = GetProperty(PROP_PTVOL_HIGHTHRESHOLD + fromIndex);
            toProperty = GetProperty(PROP_PTVOL_HIGHTHRESHOLD + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Voltage Alarm Low Threshold
            fromProperty = GetProperty(PROP_PTVOL_LOWTHRESHOLD + fromIndex);
            toProperty = GetProperty(PROP_PTVOL_LOWTHRESHOLD + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }

            //PT Load Alarm Enable
            fromProperty = GetProperty(PROP_PTLOAD_ALARM_ACTIVE + fromIndex);
            toProperty = GetProperty(PROP_PTLOAD_ALARM_ACTIVE + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Load Alarm Listening Freq
            fromProperty = GetProperty(PROP_PTLOAD_FREQUENCY + fromIndex);
            toProperty = GetProperty(PROP_PTLOAD_FREQUENCY + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Load Alarm High Threshold
            fromProperty = GetProperty(PROP_PTLOAD_HIGHTHRESHOLD + fromIndex);
            toProperty = GetProperty(PROP_PTLOAD_HIGHTHRESHOLD + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //PT Load Alarm Low Threshold
            fromProperty = GetProperty(PROP_PTLOAD_LOWTHRESHOLD + fromIndex);
            toProperty = GetProperty(PROP_PTLOAD_LOWTHRESHOLD + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //Nominal Impedance Alarm Enable
            fromProperty = GetProperty(PROP_NOMIMP_ALARM_ACTIVE + fromIndex);
            toProperty = GetProperty(PROP_NOMIMP_ALARM_ACTIVE + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //Nominal Impedance Alarm High Threshold
            fromProperty = GetProperty(PROP_NOMIMP_HIGHTHRESHOLD + fromIndex);
            toProperty = GetProperty(PROP_NOMIMP_HIGHTHRESHOLD + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            
            //Nominal Impedance Alarm Low Threshold
            fromProperty = GetProperty(PROP_NOMIMP_LOWTHRESHOLD + fromIndex);
            toProperty = GetProperty(PROP_NOMIMP_LOWTHRESHOLD + index);
            if ((fromProperty != null) && (toProperty != null))
            {
                toProperty.SetValue(fromProperty.GetValue());
            }
            // Cleared only after all copies, so clamping resumes for later user edits.
            IsCopyingFromCH1 = false;
        }

        /// <summary>
        /// Sets every copyable property of the channel to read-only when its settingsCopy box is
        /// checked, and back to editable when it is cleared.
        /// </summary>
        public void LockCHValue(int index)
        {
            if(index < 1)
            {
                return;
            }

            // With no settingsCopy property for the channel, the channel is unlocked.
            bool isLock = false;

            CreatorProperty prop = GetProperty(PROP_SETTING_COPY + index);
            if(prop != null)
            {
                isLock = (bool)prop.GetValue();
            }
            //Pilot Tone Generator ENABLE
            prop = GetProperty(PROP_PILOT_TONE_ENABLE + index);

            if(prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //Pilot Tone Generator Frequency
            prop = GetProperty(PROP_PILOT_TONE_FREQUENCY + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }

            //Pilot Tone Generator Amplitude
            prop = GetProperty(PROP_PILOT_TONE_AMPLITUDE + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Voltage Alarm Enable
            prop = GetProperty(PROP_PTVOL_ALARM_ACTIVE + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Voltage Alarm Listening Freq
            prop = GetProperty(PROP_PTVOL_FREQUENCY + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Voltage Alarm High Threshold
            prop = GetProperty(PROP_PTVOL_HIGHTHRESHOLD + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Voltage Alarm Low Threshold
            prop = GetProperty(PROP_PTVOL_LOWTHRESHOLD + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Load Alarm Enable
            prop = GetProperty(PROP_PTLOAD_ALARM_ACTIVE + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Load Alarm Listening Freq
            prop = GetProperty(PROP_PTLOAD_FREQUENCY + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Load Alarm High Threshold
            prop = GetProperty(PROP_PTLOAD_HIGHTHRESHOLD + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //PT Load Alarm Low Threshold
            prop = GetProperty(PROP_PTLOAD_LOWTHRESHOLD + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //Nominal Impedance Alarm Enable
            prop = GetProperty(PROP_NOMIMP_ALARM_ACTIVE + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //Nominal Impedance Alarm High Threshold
            prop = GetProperty(PROP_NOMIMP_HIGHTHRESHOLD + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
            
            //Nominal Impedance Alarm Low Threshold
            prop = GetProperty(PROP_NOMIMP_LOWTHRESHOLD + index);
            if (prop != null)
            {
                LockPropVaule(prop, isLock, index);
            }
        }

        /// <summary>
        /// Applies the read-only state and asks the open form to restyle that channel's control to
        /// match.
        /// </summary>
        private void LockPropVaule(CreatorProperty prop, bool isLock, int index)
        {
            if (prop == null)
            {
                return;
            }

            string name = prop.Name;

            prop.ReadOnly = isLock;

            // The direct cast throws if NodeForm is anything other than the
            // PSXAlarmSetupDetailForm that CreateNodeForm builds.
            if (this.NodeForm != null)
            {
                ((PSXAlarmSetupDetailForm)(this.NodeForm)).SetFontStyleCHContorols(index, name, isLock);
            }

        }
        protected override string GetNetListTitle()
        {
            return NODENAME_ALARMFALUT;
        }

        /// <summary>
        /// Produces KEY=AlarmFault{F,O,F,O}:{ch1}:{ch2}…, one block per Gonzo output, and returns
        /// an empty string when the owner is not a Gonzo.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string serializedNetList = GetNetListKey();
            string nodeSerializedString = NODENAME_ALARMFALUT;
            // This fixed header becomes segment 0 when DeserializeNetList splits on ':'.
            nodeSerializedString += "{F,O,F,O}:"; //Ch1,2,3,4 {EnableFlag, GPO Need, Alarm, GPO Need}

            Gonzo gonzoDSP = OwnerDSP as Gonzo;

            if (gonzoDSP == null)
            {
                return "";
            }

            CreatorProperty prop1 = AbstractNode.FindProperty(properties, PROP_PILOT_TONE_ENABLE + 1);//Ch1 Pilot Tone Enable Flag
            CreatorProperty prop2 = AbstractNode.FindProperty(properties, PROP_PILOT_TONE_ENABLE + 2);//Ch2 Pilot Tone Enable Flag

            // Each block holds 21 fields: 0 to 2 pilot tone, 3 to 6 voltage alarm, 7 to 8 fillers,
            // 9 to 12 load alarm, 13 to 14 fillers, 15 to 17 impedance alarm, 18 to 19 fillers and
            // 20 GPO. DeserializeNetList jumps to 9, 15 and 20 by these positions.
            for (int i = 1; i <= gonzoDSP.OutputCount; ++i)
            {
                nodeSerializedString += "{";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PILOT_TONE_ENABLE + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PILOT_TONE_FREQUENCY + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PILOT_TONE_AMPLITUDE + i)) + ",";
                
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTVOL_ALARM_ACTIVE + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTVOL_FREQUENCY + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTVOL_HIGHTHRESHOLD + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTVOL_LOWTHRESHOLD + i)) + ",";
                
                nodeSerializedString += "0.0,"; //Actual Value (Dummy)
                
                nodeSerializedString += "O,"; //GPO Need
                
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTLOAD_ALARM_ACTIVE + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTLOAD_FREQUENCY + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTLOAD_HIGHTHRESHOLD + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_PTLOAD_LOWTHRESHOLD + i)) + ",";
                
                nodeSerializedString += "0.0,"; //Actual Value (Dummy)
                
                nodeSerializedString += "O,"; //GPO Need
                
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_NOMIMP_ALARM_ACTIVE + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_NOMIMP_HIGHTHRESHOLD + i)) + ",";
                nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_NOMIMP_LOWTHRESHOLD + i)) + ",";
                
                nodeSerializedString += "0.0,"; //Actual Value (Dummy)
                
                nodeSerializedString += "O,"; //GPO Need
                
                nodeSerializedString += "O"; //GPO
                nodeSerializedString += "}:";
            }
                                  
            // Drops the ':' after the last block; with zero outputs it removes the one after the
            // header, leaving KEY=AlarmFault{F,O,F,O}.
            if (nodeSerializedString.EndsWith(":"))
            {
                nodeSerializedString = nodeSerializedString.Remove(nodeSerializedString.Length - 1, 1);
            }
            return serializedNetList + "=" + nodeSerializedString;
        }

        /// <summary>
        /// Reads each channel's block by the fixed field positions SerializeNetList writes, raising
        /// a high threshold to its low partner when the pair arrives inverted.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            Gonzo gonzoDSP = OwnerDSP as Gonzo;

            if(propValuesNetList == null || gonzoDSP == null)
            {
                return;
            }

            // Everything before the first '{' is dropped, so the ':' split gives the header at
            // index 0 and channel n's block at index n. Fewer blocks than OutputCount throws
            // IndexOutOfRangeException.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] datas = propValuesNetList.Split(':');
            // Strips the header's outer braces; the header is not used after this.
            datas[0] = datas[0].Remove(0, 1);
            datas[0] = datas[0].Remove(datas[0].Length - 1, 1);

            for(int propIndex = 1; propIndex <= gonzoDSP.OutputCount; ++propIndex)
            {
                int idx = 0;
                // The split leaves a '{' on field 0 and a '}' on field 20, which the loop strips.
                string[] values = datas[propIndex].Split(',');

                for (int i = 0; i < values.Length; ++i)
                {
                    if (values[i].StartsWith("{"))
                    {
                        values[i] = values[i].Remove(0, 1);
                    }
                    if (values[i].EndsWith("}"))
                    {
                        values[i] = values[i].Remove(values[i].Length - 1, 1);
                    }
                }

                CreatorProperty prop = AbstractNode.FindProperty(properties, PROP_PILOT_TONE_ENABLE + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;

                prop = AbstractNode.FindProperty(properties, PROP_PILOT_TONE_FREQUENCY + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;

                prop = AbstractNode.FindProperty(properties, PROP_PILOT_TONE_AMPLITUDE + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;

                prop = AbstractNode.FindProperty(properties, PROP_PTVOL_ALARM_ACTIVE + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;

                prop = AbstractNode.FindProperty(properties, PROP_PTVOL_FREQUENCY + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;
                
                // The thresholds are parsed with the invariant culture, so the netlist's '.'
                // decimal separator is read the same way on every machine.
                double highValue = Double.Parse(values[idx], CultureInfo.InvariantCulture);
                idx++;

                double lowValue = Double.Parse(values[idx], CultureInfo.InvariantCulture);
                idx++;

                // An inverted pair is made consistent before it is stored: high 2.5 with low 4.0
                // is stored as 4.0 and 4.0.
                if (highValue < lowValue)
                {
                    highValue = lowValue;
                }

                // Without this, writing the high value first could clamp it against the channel's
                // old low, e.g. an old low of 10 would turn an incoming high of 6 into 10.
                IsSkipSetting = true;
                prop = AbstractNode.FindProperty(properties, PROP_PTVOL_HIGHTHRESHOLD + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, highValue.ToString(CultureInfo.InvariantCulture)));

                prop = AbstractNode.FindProperty(properties, PROP_PTVOL_LOWTHRESHOLD + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, lowValue.ToString(CultureInfo.InvariantCulture)));
                IsSkipSetting = false;

                // Skips the filler fields 7 and 8 to reach the load alarm enable flag.
                idx = 9;
                prop = AbstractNode.FindProperty(properties, PROP_PTLOAD_ALARM_ACTIVE + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;
                
                prop = AbstractNode.FindProperty(properties, PROP_PTLOAD_FREQUENCY + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;

                highValue = Double.Parse(values[idx], CultureInfo.InvariantCulture);
                idx++;
                
                lowValue = Double.Parse(values[idx], CultureInfo.InvariantCulture);
                idx++;

                if (highValue < lowValue)
                {
                    highValue = lowValue;
                }

                IsSkipSetting = true;
                prop = AbstractNode.FindProperty(properties, PROP_PTLOAD_HIGHTHRESHOLD + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, highValue.ToString(CultureInfo.InvariantCulture)));

                prop = AbstractNode.FindProperty(properties, PROP_PTLOAD_LOWTHRESHOLD + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, lowValue.ToString(CultureInfo.InvariantCulture)));
                IsSkipSetting = false;
               
                // Skips fillers 13 and 14; the impedance group has no frequency field, so its
                // thresholds follow the enable flag directly.
                idx = 15;
                prop = AbstractNode.FindProperty(properties, PROP_NOMIMP_ALARM_ACTIVE + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
                idx++;

                highValue = Double.Parse(values[idx], CultureInfo.InvariantCulture);
                idx++;
                
                lowValue = Double.Parse(values[idx], CultureInfo.InvariantCulture);
                idx++;

                if (highValue < lowValue)
                {
                    highValue = lowValue;
                }

                IsSkipSetting = true;
                prop = AbstractNode.FindProperty(properties, PROP_NOMIMP_HIGHTHRESHOLD + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, highValue.ToString(CultureInfo.InvariantCulture)));

                prop = AbstractNode.FindProperty(properties, PROP_NOMIMP_LOWTHRESHOLD + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, lowValue.ToString(CultureInfo.InvariantCulture)));
                IsSkipSetting = false;

                // Field 20 is the GPO field that SerializeNetList writes as a constant "O"; it is
                // read into gpoStatus for the channel.
                idx = 20;
                prop = AbstractNode.FindProperty(properties, PROP_GPO_STATUS + propIndex);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
            }
        }
    }
}
