/*
 * Logic node that detects voice activity on a configurable number of channels. Each channel has
 * one triggerState property. Setting ChannelCount sets TriggerCount to the same value and
 * ActionCount to zero. UpdateTriggerProperties then adds or removes triggerState properties to
 * match, by cloning triggerState1 or removing from the top down. The net-list is
 * VAD{channels,bufferSize,bypass,mode}:{trigger1,...}. SerializeNetList reads it back into the
 * properties before returning it.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Logic;

namespace Norvivex.Creator.Nodes
{
    public class VoiceActivityDetector : LogicModuleNode
    {
        #region Properties

        private const string PropBypass = "bypass";
        private const string PropBufferSize = "bufferSize";
        private const string PropIsSpeech = "triggerState";
        private const string PropChannelCount = "channelCount";
        private const string PropMode = "mode";

        /// <summary>
        /// Returns 0 when channelCount does not exist. The setter still updates the trigger and
        /// action counts even if the property is missing.
        /// </summary>
        public int ChannelCount
        {
            get
            {
                CreatorProperty channelCountProp;
                if (TryGetProperty(PropChannelCount, out channelCountProp))
                {
                    return Convert.ToInt32(channelCountProp.Value);
                }
                return 0;
            }
            set
            {
                CreatorProperty channelCountProp;
                if (TryGetProperty(PropChannelCount, out channelCountProp))
                {
                    channelCountProp.Value = value;
                }

                // Each channel gets one trigger output and the node has no actions.
                TriggerCount = value;
                ActionCount = 0;
            }
        }

        public int Mode
        {
            get
            {
                CreatorProperty modeProp;
                if (TryGetProperty(PropMode, out modeProp))
                {
                    return Convert.ToInt32(modeProp.Value);
                }
                return 0;
            }
            set
            {
                CreatorProperty modeProp;
                if (TryGetProperty(PropMode, out modeProp))
                {
                    modeProp.Value = value;
                }
            }
        }

        /// <summary>
        /// Runs the base update first and does nothing more if the count is unchanged.
        /// </summary>
        protected override void UpdateTriggerProperties(int oldTriggerCount, int newTriggerCount)
        {

            base.UpdateTriggerProperties(oldTriggerCount, newTriggerCount);
            if (oldTriggerCount == newTriggerCount)
            {
                return;
            }

            int pinIndex;
            CreatorProperty searchProperty;
            if (oldTriggerCount > newTriggerCount)
            {
                // Shrinking removes the highest numbers first, down to newTriggerCount+1. For
                // example, going from 4 to 2 removes triggerState4 and then triggerState3.
                for (pinIndex = oldTriggerCount; pinIndex > newTriggerCount; pinIndex--)
                {
                    if (TryGetProperty(PropIsSpeech + pinIndex, out searchProperty))
                    {
                        Properties.Remove(searchProperty);
                    }
                }
            }
            else
            {
                // Growing clones triggerState1's info for each missing triggerStateN from 1 to the
                // new count. Names that already exist are skipped. If triggerState1 is absent,
                // nothing is added.
                string inFlow = PropIsSpeech + 1;
                CreatorProperty lastGainProp = GetProperty(inFlow);
                for (int n = 1; n <= newTriggerCount; n++)
                {
                    if (lastGainProp != null)
                    {
                        string gainname = PropIsSpeech + n;
                        if (GetProperty(gainname) == null)
                        {
                            CreatorPropertyInfo prop = lastGainProp.Info.Clone(inFlow, gainname);
                            CreatorProperty cloned = NodeProperty.CreateInstance(this, prop);
                            if (cloned != null)
                            {
                                AddClonedProperty(cloned);
                                // The cloned property's events are rebound to this node, so its
                                // changes reach the node like those of the original.
                                RebindPropertyEvents((NodeProperty)cloned);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region NetLists

        public override string GetNetListNodeName()
        {
            return "VAD";
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // The key is read first, and the returned string is prefixed with it as key=.
            // Everything else uses the bare VAD{...} form.
            var name = GetNetListKey();
            var result = GetNetListNodeName();

            result += "{";
            result += TriggerCount;
            result += ",";
            result += SerializePropertyValueToNetList(FindProperty(properties, PropBufferSize));
            result += ",";
            result += SerializePropertyValueToNetList(FindProperty(properties, PropBypass));
            result += ",";
            result += SerializePropertyValueToNetList(FindProperty(properties, PropMode));
            result += "}";
            result += ":";
            result += "{";
            // One trigger value per channel, comma-separated with no trailing comma. For example,
            // TriggerCount 2 gives {s1,s2}.
            for (int i = 1; i <= TriggerCount; i++)
            {
                result += SerializePropertyValueToNetList(FindProperty(properties, PropIsSpeech + i));
                if (i < TriggerCount)
                {
                    result += ",";
                }
            }

            result += "}";

            // Feeds the text just built back into the properties. This sets channelCount to the
            // current TriggerCount and rewrites the other values in their net-list form.
            DeserializeNetList(properties, result);

            return name + "=" + result;
        }

        /// <summary>
        /// Drops everything before the first brace, so both VAD{...} and key=VAD{...} parse. Text
        /// with no brace makes Remove throw, and so does text with no colon when netList[1] is
        /// read.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            var netList = propValuesNetList.Split(new char[] { ':' });

            for (int i = 0; i < netList.Length; i++)
            {
                // Only one outer brace is removed from each end, so the comma lists inside are
                // left unchanged.
                if (netList[i].StartsWith("{"))
                {
                    netList[i] = netList[i].Remove(0, 1);
                }
                if (netList[i].EndsWith("}"))
                {
                    netList[i] = netList[i].Remove(netList[i].Length - 1, 1);
                }
            }



            var mainValues = netList[0].Split(new char[] { ',' });
            var actionValues = netList[1].Split(new char[] { ',' });


            CreatorProperty prop;

            //mainValues:
            prop = FindProperty(properties, PropChannelCount);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, mainValues[0]));
            
            prop = FindProperty(properties, PropBufferSize);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, mainValues[1]));
            
            prop = FindProperty(properties, PropBypass);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, mainValues[2]));

            if (mainValues.Length >= 4) // needed in order to deserialize older projects (Mode property didn't exist)
            {
                prop = FindProperty(properties, PropMode);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, mainValues[3]));
            }

            // Assigns the trigger values in order to triggerState1, triggerState2 and so on, as
            // many as the list holds, whatever channelCount says.
            for (int i = 0; i < actionValues.Length; i++)
            {
                int n = i + 1;
                prop = FindProperty(properties, PropIsSpeech + n);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, actionValues[i]));
            }
        }

        #endregion
    }
}
