/*
 * Reacts to property edits on a Gonzo network node by pushing each new value into its child input,
 * output, speaker PEQ and driver-protect modules, its open panel forms and the property grid. The
 * main handler runs two if/else chains in a row. The first handles the panel lock, label, standby
 * and alarm switches. The second routes per-channel mute, gain, source, output, card, address,
 * subscription, trim and port properties, matching each name by constant or regex and taking the
 * channel number from the name's numeric suffix. Helpers below map output configurations to
 * PowerShare rail-voltage settings, check upload size, gather IO nodes from the left and right
 * ports, and decode alarm bytes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using Northwoods.Go;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.Creator.Forms;

using Norvivex.LegoLib;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
	public partial class Gonzo : NetworkNode
	{
		/// <summary>
		/// Runs after the base handler. A property name can match at most one branch in each of the
		/// two chains, and several branches return early, which skips everything after them.
		/// </summary>
		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args) {
			base.OnPropertyValueChanged(sender, args);

            // Without a property there is no name to dispatch on, so nothing is done.
            if (args == null || args.Property == null) { return; }

            if (args.Property.Name == PROP_PANEL_LOCK_ENABLED) {
                // The five lock digit properties become read-only when the panel lock is switched
                // off and editable when it is switched on. The grid is then refreshed so the new
                // read-only state shows.
                bool enabled = !(bool)args.NewValue;
                for (int digit = 1; digit <= 5; digit++) {
                    GetProperty(PROP_LOCK_DIGIT + digit).ReadOnly = enabled;
                }
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name == ("label")) {
                // Rename the panel
                GonzoForm panelForm = NodeForm as GonzoForm;
                // Either the full or the short panel form may be the node form. Each one present
                // gets the new label, as do the alarm log form and the PSX alarm detail form.
                if (panelForm != null) {
                    panelForm.UpdatePanelLabel(String.Empty);
                }
                GonzoShortForm shortPanelForm = NodeForm as GonzoShortForm;
                if (shortPanelForm != null) {
                    shortPanelForm.updatePanelLabel(String.Empty);
                }
                AlarmLogForm alarmForm = AlarmLogForm;
                if (alarmForm != null)
                    alarmForm.UpdatePanelLabel();
                if (PSXAlarmSetupDetailForm != null) {
                    PSXAlarmSetupDetailForm.UpdateDeviceInfo();
                }
            }
            else if (args.Property.Name == PROP_STANDBY_INTENT) {
                // Standby requests are sent only for real user edits. Values applied while side
                // effects are suppressed, or with SendParameter off, change nothing on the device.
                if (IgnoreUnsolicitedSideEffects) {
                    return;
                }
                if (!args.SendParameter) {
                    return;
                }
                try {
                    bool enterStandby = (bool)args.NewValue;
                    if (enterStandby) {
                        SendStandbyStartReq();
                    }
                    else {
                        SendStandbyEndReq();
                    }

                    // On PowerShare X the change is also recorded as a timestamped line in the
                    // alarm log, for example "<timestamp>: STANDBY:entered standby mode" followed
                    // by a newline.
                    if (IsPowerShareX) {
                        StringBuilder alarmLog = new StringBuilder();
                        alarmLog.Append(getTimeStamp(DateTime.Now) + ": ");
                        alarmLog.Append(enterStandby ? "STANDBY:entered standby mode" : "STANDBY:exited from standby mode");
                        alarmLog.Append(Environment.NewLine);
                        AppendToAlarmLog(alarmLog.ToString());
                    }
                }
                catch (Exception e) {
                    // Any failure while sending or logging is shown to the user as the
                    // "StandbyError" message and written to the application log, so the exception
                    // does not leave the handler.
                    ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "StandbyError", "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.None, true, null, false);
                    ApplicationLog.Error(e);
                }

            }
            else if (args.Property.Name == PROP_ALARMS_ENABLED && !(bool)args.NewValue) {

                // Only switching alarms off is handled here. Every form that is currently open has
                // its alarm indicators cleared, and forms that are null are skipped.
                GonzoForm normalForm = NodeForm as GonzoForm;
                if (normalForm != null) {
                    normalForm.ClearAlarmIndicators();
                }

                GonzoShortForm shortForm = NodeForm as GonzoShortForm;
                if (shortForm != null) {
                    shortForm.ClearAlarmIndicators();
                }

                GonzoOutputForm outputForm = OutputCompositeForm;
                if (outputForm != null) {
                    outputForm.ClearAlarmIndicators();
                }

                AlarmLogForm alarmForm = AlarmLogForm;
                if (alarmForm != null) {
                    alarmForm.ClearAlarmIndicators();
                }
            }

            #region mute and output controls
            // Update all LISTENER streams when the Mute/Enable controls are affected
            if(args.Property.Name == PROP_OUTPUT_MUTE_ALL) {
                // When the full Gonzo form is the node form, mute-all is not applied here, and the
                // method returns at once.
                if (NodeForm is GonzoForm) {
                    return;
                }
                // Turning mute-all on first copies each channel's current outNMute value into
                // outNmuteBackup, then mutes only the channels that are not dependent. Dependent
                // channels keep their own state.
                if ((bool)args.NewValue) {
                    for (int i = 1; i <= NumChannels; i++) {
                        CreatorProperty mute = GetProperty("out" + i + "Mute");
                        // back actual mute in muteBackup, overwrite if not dependent, turn on
                        GetProperty("out" + i + "muteBackup").SetValue(mute.GetValue());
                        if (!isDependent(i)) {
                            mute.SetValue(true);
                        }
                    }
                }
                else {
                    // return mutes to previous settings
                    for (int i = 1; i <= NumChannels; i++) {
                        if (!isDependent(i)) {
                            CreatorProperty m = GetProperty("out" + i + "muteBackup");
                            GetProperty("out" + i + "Mute").SetValue(m.GetValue());
                        }

                    }
                }
            }
            else if (Regex.IsMatch(args.Property.Name, "^mute[0-9]+$")) {
                // The suffix is the 1-based channel, for example "mute3" writes the mute of
                // gonzoInput[2]. The gain and inputSource branches below follow the same pattern.
                if (gonzoInput != null && gonzoInput.Length > 0) {
                    int index = int.Parse(args.Property.Name.Replace("mute", ""));
                    gonzoInput[index-1].GetProperty("mute").SetValue(args.NewValue);
                }
            }
            else if (Regex.IsMatch(args.Property.Name, "^inputSource[0-9]+$")) {
                if (gonzoInput != null && gonzoInput.Length > 0) {
                    string inputSourceString = args.Property.Name;
                    inputSourceString = inputSourceString.Replace(PROP_INPUT_SOURCE, "");
                    int index = int.Parse(inputSourceString);
                    gonzoInput[index-1].GetProperty(PROP_INPUT_SOURCE).SetValue(args.NewValue);
                    GonzoForm gonzoForm = NodeForm as GonzoForm;
                    if (gonzoForm != null) {
                        gonzoForm.SetSourceState(index);
                    }
                    // A digital source makes the matching gainN property read-only, and an analog
                    // source makes it editable again.
                    GetProperty("gain" + inputSourceString).ReadOnly = ((InputSourceType)args.NewValue == InputSourceType.Digital);
                    IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
                }

            }
            else if (Regex.IsMatch(args.Property.Name, "^gain[0-9]+$")) {
                if (gonzoInput != null && gonzoInput.Length > 0) {
                    int index = int.Parse(args.Property.Name.Replace("gain", ""));
                    gonzoInput[index-1].GetProperty("gain").SetValue(args.NewValue);
                }
            }
            else if (Regex.IsMatch(args.Property.Name, "^out[0-9]Mute+$")) {
                if (gonzoOutput != null && gonzoOutput.Length > 0) {
                    // For example "out2Mute" gives index 2, which addresses gonzoOutput[1].
                    int index = int.Parse(args.Property.Name.Replace("Mute", "").Replace("out", ""));

                    // make sure mute all is not on if the mute control is clicked
                    bool muteAll = (bool)GetProperty(PROP_OUTPUT_MUTE_ALL).GetValue();
                    bool clickedOut = (bool)args.NewValue;
                    // Unmuting one channel while mute-all is on sets the backups so that only the
                    // clicked channel is marked unmuted, then turns mute-all off. If turning
                    // mute-all off restores from the backups, every other non-dependent channel
                    // stays muted.
                    if (muteAll && !clickedOut) {
                        for (int i = 1; i <= NumChannels; i++) {
                            if (i == index) {
                                GetProperty("out" + i + "muteBackup").SetValue(false);

                            }
                            else {
                                GetProperty("out" + i + "muteBackup").SetValue(true);
                            }
                        }
                        GetProperty(PROP_OUTPUT_MUTE_ALL).SetValue(false);
                    }

                    gonzoOutput[index-1].GetProperty("mute").SetValue(args.NewValue);
                }

            }
            else if (Regex.IsMatch(args.Property.Name, "^out[0-9]Polarity+$")) {
                if (gonzoOutput != null && gonzoOutput.Length > 0) {
                    int index = int.Parse(args.Property.Name.Replace("Polarity", "").Replace("out", ""));
                    gonzoOutput[index-1].GetProperty("polarity").SetValue(args.NewValue);
                }

            }
            else if (Regex.IsMatch(args.Property.Name, "^out[0-9]Level+$")) {
                if (gonzoOutput != null && gonzoOutput.Length > 0) {
                   
                    int index = int.Parse(args.Property.Name.Replace("Level", "").Replace("out", ""));
                    gonzoOutput[index-1].GetProperty("level").SetValue(args.NewValue);

                }

            }
            else if (Regex.IsMatch(args.Property.Name, "^out[0-9]FaultState+$")) {
                // The bare channel number string, such as "3" from "out3FaultState", goes to the
                // alarm log form. Its parsed value, 3, selects gonzoOutput[2].
                string outStr = args.Property.Name;
                outStr = outStr.Replace("FaultState", "");
                outStr = outStr.Replace("out", "");
                int index = int.Parse(outStr);
                AlarmLogForm alarmForm = AlarmLogForm;
                if (alarmForm != null) {
                    alarmForm.UpdateFaultStateField(outStr, (FaultStateType)args.NewValue);
                }

                if (gonzoOutput != null && gonzoOutput.Length > 0) {
                    gonzoOutput[index-1].GetProperty("faultState").SetValue(args.NewValue);
                }
            }
            else if (GonzoPropertyDialog.IsOutputConfigProp(args.Property.Name)) {
                // the value updater change is specific to variable amplifier existence

                int channel = GonzoPropertyDialog.ExtractChannelIndex(args.Property.Name);
                // The dialog's channel index is 1-based. UpdateSpeakerPEQ takes a 0-based array
                // index, while UpdateChannelUI takes the 1-based channel.
                UpdateSpeakerPEQ(channel - 1);

                UpdateChannelUI(channel, args.Property.Value);

				// On PowerShare X, the alarm setup detail form rebuilds its tabs, because the
				// available alarm settings depend on the output configuration.
				if (IsPowerShareX && alarmSetupDetail != null) {
					var ps = alarmSetupDetail.NodeForm as PSXAlarmSetupDetailForm;
					ps?.UpdateTabControl();
				}
            }
			#endregion

			#region FieldIO logic
			else if (args.Property.Name == PROP_DIGITAL_CARD) {

                // The card type chosen here is mirrored into the IO slot property for this node's
                // card slot. If that slot property does not exist, the whole branch is skipped.
                int ioSlot = CardSlotIndex();
                string cardPropName = PROP_IOSLOT + ioSlot;
                CreatorProperty ioCard = GetProperty(cardPropName);
                if (ioCard == null) {
                    return;
                }

                DigitalCardType cardType = (DigitalCardType)args.Property.GetValue();
                // A card type value of 0 means no card is installed, and the slot is set to
                // NOCARD. Card types not listed in the switch leave the slot value unchanged.
                bool isInstalled = (cardType != 0);

                bool fixYourself = true;
                // The node's position is saved here because rebuilding the network ports can shift
                // it.
                float old_x = 0f, old_y = 0f;
                if (fixYourself) {
                    old_x = Left;
                    old_y = Top;
                }

                if (!isInstalled) {
                    ioCard.SetValue(IOCardType.NOCARD);
                }
                else {
                    switch (cardType) {
                        case DigitalCardType.CobraNet:
                            ioCard.SetValue(IOCardType.PMCOBRANET);
                            break;
                        case DigitalCardType.ESPLink:
                            ioCard.SetValue(IOCardType.PMESPLINK);
                            break;
                        case DigitalCardType.PM_AmpLink:
                            ioCard.SetValue(IOCardType.PMAMPLINK);
                            break;
                        case DigitalCardType.PM_AES3:
                            ioCard.SetValue(IOCardType.AES3);
                            break;
                        case DigitalCardType.PM_Dante_Module:
                            ioCard.SetValue(IOCardType.DANTE_MODULE);
                            break;
                    }
                }

                // Rebuilding the ports must happen between saving and restoring the position.
                // Otherwise any shift it causes would not be undone.
                UpdateNetworkPorts();

                if (fixYourself) {
                    bool reset = false;
                    // If the rebuild moved the node, it is put back at its old Left/Top and the
                    // offset is logged. For example, a move from (100, 50) to (100, 62) logs (0,
                    // 12). Moved() is called in either case.
                    float delta_x = Left - old_x;
                    float delta_y = Top - old_y;

                    if (Left != old_x) {
                        reset = true;
                        Left = old_x;
                    }
                    if (Top != old_y) {
                        reset = true;
                        Top = old_y;
                    }
                    if (reset) {
                        ApplicationLog.Debug("Gonzo jumped (" + delta_x + ", " + delta_y + ") in OnPropertyValueChanged(PROP_DIGITAL_CARD)");
                    }
                    Moved();
                }

                // If Card attribute changes to NOCARD, set inputSourceX CREATOR properties for the module input channels to Analog
                int moduleInputChannels = IO_SLOT_COUNT;
                if (IsPowerShareX) {
                    moduleInputChannels = InputCount;
                }

                for (int i = 0; i < moduleInputChannels; i++) {
                    ioCard = GetProperty(PROP_INPUT_SOURCE + (i + 1));
                    if (ioCard != null) {
                        if (!isInstalled) {
                            ioCard.SetValue(InputSourceType.Analog);
                        }
                        ioCard.ReadOnly = !isInstalled;
                    }
                }

                // The same Analog reset and lock are applied to the child input modules, but only
                // when there are at least as many modules as card input channels.
                if (gonzoInput != null && gonzoInput.Length >= moduleInputChannels) {
                    for (int i = 0; i < moduleInputChannels; i++) {
                        ioCard = gonzoInput[i].GetProperty(PROP_INPUT_SOURCE);
                        if (ioCard != null) {
                            if (!isInstalled) {
                                ioCard.SetValue(InputSourceType.Analog);
                            }
                            ioCard.ReadOnly = !isInstalled;
                        }
                    }
                }

                ioCard = GetProperty(PROP_DIGITAL_SENSITIVITY);
                ioCard.ReadOnly = !isInstalled;

                // Digital sensitivity always follows card presence. Digital range exists only on
                // 4-channel models, so it is updated only there.
                if (NumChannels == 4) {
                    ioCard = GetProperty(PROP_DIGITAL_RANGE);
                    ioCard.ReadOnly = !isInstalled;
                }

                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
                SetDigitalPortText();
            }
            else if (args.Property.Name == "address") {
                // A change of address ends USB mode unless the device is currently connected. The
                // PSX alarm form and the PSX proxy host assignment are then refreshed.
                if (InUsbMode == true) {
                    if (!IsConnected)
                        InUsbMode = false;
                }
                if (PSXAlarmSetupDetailForm != null) {
                    // update the form if the channel in the device info is changed
                    PSXAlarmSetupDetailForm.UpdateDeviceInfo();
                }
                IDEForm.Instance.AssignPSXProxyHost(null, false);
            }
            else if (args.Property.Name == PROP_DIGITAL_RANGE && NumChannels == 4) {

                // Determine the listener index to move from
                int moveIndex = 1;
                // The digital range picks which block of subscription properties feeds the input
                // modules. A range of 0 maps subscription5 onward to gonzoInput[0] onward, and any
                // other range maps subscription1 onward.
                if ((int)(DigitalRangeType)args.NewValue == 0) {
                    moveIndex = 5;
                }

                // Unpack the Subscription and poweronSubscription properties
                if (gonzoInput == null) {
                    return;
                }
                for (int i = 0; i < gonzoInput.Length; i++) {

                    UpdateInputSubscription(moveIndex + i, i);
                    
                }
            }
            else if (args.Property.Name.StartsWith(PROP_SUBSCRIPTION)) {
                if (gonzoInput == null) {
                    return;
                }

                // The numeric suffix is the 1-based subscription number. On 4-channel models, a
                // number outside the active half is ignored. With range 0, the number is shifted
                // down, so subscription6 updates gonzoInput[1].
                int propValue = Int16.Parse(args.Property.Name.Replace(PROP_SUBSCRIPTION, ""));
                int inputValue = propValue - 1;
                if (NumChannels == 4) {
                    CreatorProperty digitalRangeProp = GetProperty(PROP_DIGITAL_RANGE);
                    if (digitalRangeProp != null) {
                        DigitalRangeType digitalRange = (DigitalRangeType)digitalRangeProp.GetValue();
                        if ((propValue > 4 && digitalRange == DigitalRangeType.Lower) || (propValue < 5 && digitalRange == 0)) {
                            return;
                        }
                        else if (digitalRange == 0) {
                            inputValue -= 4;
                        }
                    }
                }

                UpdateInputSubscription(propValue, inputValue);
            }
            else if (args.Property.Name == PROP_ROUTING_SLOTS_USED || args.Property.Name.Contains(PROP_IOSLOT)) {
                // Any change to slot usage or to an IO slot property refreshes the bottom status
                // text.
                UpdateBottomStatus();
            }
            else if (args.Property.Name == PROP_GLOBAL_OUT) {
                // The global output setting affects the rail voltage of every channel, so all
                // speaker PEQs are recalculated.
                UpdateAllSpeakerPEQs();
            }
            else if (Regex.IsMatch(args.Property.Name, "output[0-9]Config")) {
				// For example "output3Config" gives moduleIndex 3, which updates speaker PEQ 2. A
				// parsed 0 is skipped to avoid a negative index.
				int moduleIndex = int.Parse(args.Property.Name.Replace("Config", "").Replace("output", ""));
				if (moduleIndex != 0) {
					UpdateSpeakerPEQ(moduleIndex - 1);
				}
            }
            
            else if (args.Property.Name.StartsWith(PROP_LOZ_SPEAKER_MODE)) {
                
                // The suffix is the 1-based output. The speaker PEQ reapplies its current preset
                // state and is told the output's present configuration, read through the
                // model-specific config property name.
                int outputIndex = int.Parse(args.Property.Name.Replace(PROP_LOZ_SPEAKER_MODE, ""));

                if (outputIndex != 0 && gonzoSpeakerPEQ != null && gonzoSpeakerPEQ.Length >= outputIndex) {
                    bool speakerModeEnabled = gonzoSpeakerPEQ[outputIndex - 1].IsSpeakerPreset;
                    gonzoSpeakerPEQ[outputIndex-1].ApplySpeakerPreset(speakerModeEnabled);
                    string outputXrefProposeConfig = MakeOutputConfigStr(outputIndex - 1);
                    gonzoSpeakerPEQ[outputIndex - 1].OutputModeChanged((OutputConfigType)GetPropertyValue(outputXrefProposeConfig));

                }

                // The driver-protect module for the same output is also notified, but only when
                // that many modules exist.
                if (outputIndex != 0 && gonzoDriverProtect != null && gonzoDriverProtect.Length >= outputIndex) {
                    gonzoDriverProtect[outputIndex - 1].OutputModeChanged();
                }
            }

            else if (args.Property.Name.StartsWith(PROP_DIGITAL_TRIM)) {

                // Update the globalSettings object. This will eventually propagate to all the speakerpeq on
                // the canvas.
                if (globalSettings != null) {
                    CreatorProperty digitalTrim = globalSettings.GetProperty(PROP_DIGITAL_TRIM);
                    if(digitalTrim != null) {
                        digitalTrim.SetValue(args.NewValue);
                    }
                }
            }
            else if(args.Property.Name.StartsWith(PROP_ANALOG_TRIM)) {

                // Update the globalSettings object. This will eventually propagate to all the speakerpeq on
                // the canvas.
                if (globalSettings != null) {
                    CreatorProperty analogTrim = globalSettings.GetProperty(PROP_ANALOG_TRIM);
                    if(analogTrim != null) {
                        analogTrim.SetValue(args.NewValue);
                    }
                }
            }
            else if (args.Property.Name == PROP_SERIAL_PORT_NUMBER) {
                if (IsPowerShareX) {
                    // The value 10055 is not kept. It is replaced by LevelMonitorPort + 2.
                    if ((int)args.NewValue == 10055) {
                        this.SetPropertyValue(PROP_SERIAL_PORT_NUMBER, LevelMonitorPort + 2);
                    }

                    // Do not allow the user to set port to disallowed value when in offline mode
                    if (!IDEForm.Instance.IsFileOpenActive && !IDEForm.Instance.IsGoingOnline) {
                        // In offline mode. better not let user enter bogus port number
                        if ((int)args.NewValue < PSX_SERIALPORT) {
                            this.SetPropertyValue(PROP_SERIAL_PORT_NUMBER, PSX_SERIALPORT);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Copies subscription, poweronSubscription and label from this node's numbered properties
        /// to one input module. propIndex is the 1-based property suffix and moduleIndex is the
        /// 0-based index into gonzoInput. For example, (5, 0) copies subscription5,
        /// poweronSubscription5 and label5 into gonzoInput[0].
        /// </summary>
        private void UpdateInputSubscription(int propIndex, int moduleIndex) {
            string property = ListenerStream.PROP_SUBSCRIPTION;
            
            // Sets the "subscription" property.
            string propName = property + propIndex;
            string propValue = (string)this.GetProperty(propName).GetValue();

            CreatorProperty moduleInput = this.gonzoInput[moduleIndex].GetProperty(property);
            // The module value is written only when it differs, so an equal value is not set
            // again.
            if (!((string)moduleInput.GetValue()).Equals(propValue)) {
                moduleInput.SetValue(propValue);
            }

            // Sets the "poweronSubscription" property.
            property = ListenerStream.PROP_POWER_ON_SUBSCRIPTION;
            propName = property + propIndex;
            propValue = (string)this.GetProperty(propName).GetValue();

            moduleInput = this.gonzoInput[moduleIndex].GetProperty(property);
            if (!((string)moduleInput.GetValue()).Equals(propValue)) {
                moduleInput.SetValue(propValue);
            }

            // Sets the "label" property.
            property = "label";
            propName = property + propIndex;
            propValue = (string)this.GetProperty(propName).GetValue();

            moduleInput = this.gonzoInput[moduleIndex].GetProperty(property);
            if (!((string)moduleInput.GetValue()).Equals(propValue)) {
                moduleInput.SetValue(propValue);
            }
        }

        /// <summary>
        /// Applies a new output configuration to channel channelIndex, which is 1-based. Every step
        /// except the driver-protect update needs gonzoOutput and a value of type OutputConfigType,
        /// and those steps run inside one undoable transaction.
        /// </summary>
        private void UpdateChannelUI(int channelIndex, object value) {

            if(gonzoOutput!=null && value is OutputConfigType) {
                OutputConfigType config = (OutputConfigType)value;

                // The start result is kept and handed to FinishTransaction, which closes the
                // transaction under the name "Change Output Configuration".
                bool transactionSucceeded = StartTransaction();

                // A dependent output cannot be edited on its own, so its mute, polarity and level
                // properties are made read-only.
                bool isOutputDependent = gonzoOutput[channelIndex - 1].Dependent;
                GetProperty("out" + channelIndex + "Mute").ReadOnly = isOutputDependent;
                GetProperty("out" + channelIndex + "Polarity").ReadOnly = isOutputDependent;
                GetProperty("out" + channelIndex + "Level").ReadOnly = isOutputDependent;

                IONode[] outputs = GetOutputNodes();
                AbstractNode currNode = outputs[channelIndex - 1];
                ReconfigureOutput(currNode, config);
                
                // The configuration is stored on the output module when one exists for the
                // channel. Otherwise it is stored on the channel's IO node.
                if (gonzoOutput != null && gonzoOutput.Length >= channelIndex) {
                    gonzoOutput[channelIndex - 1].GetProperty(PROP_OUTPUT_CONFIG).SetValue(config);
                }
                else if (outputs.Length >= channelIndex) {
                    outputs[channelIndex - 1].GetProperty(PROP_OUTPUT_CONFIG).SetValue(config);
                }

                // Each open form shows the new configuration and hides the channel's controls when
                // the output is dependent.
                GonzoForm normalGonzoForm = NodeForm as GonzoForm;
                if (normalGonzoForm != null) {
                    normalGonzoForm.SetConfig(config, channelIndex);
                    normalGonzoForm.SetChannelVisibility(!gonzoOutput[channelIndex - 1].Dependent, channelIndex);
                }

                GonzoShortForm shortGonzoForm = NodeForm as GonzoShortForm;
                if (shortGonzoForm != null) {
                    shortGonzoForm.SetConfig(config, channelIndex);
                    shortGonzoForm.SetChannelVisibility(!gonzoOutput[channelIndex - 1].Dependent, channelIndex);
                }

                GonzoOutputForm outputForm = _outputCompositeForm;
                if (outputForm != null) {
                    outputForm.SetConfig(config, channelIndex);
                    outputForm.SetChannelVisibility(!gonzoOutput[channelIndex-1].Dependent, channelIndex);
                }

                // Dependent outputs are labelled "----". A channel that becomes independent gets
                // "Out N" back only if it still shows "----", so a label the user set stays.
                if (isDependent(channelIndex)) {
                    if (gonzoOutput[channelIndex - 1] != null) {
                        gonzoOutput[channelIndex - 1].LabelString = "----";
                    }
                }
                else if ((gonzoOutput[channelIndex - 1] != null) && (gonzoOutput[channelIndex - 1].LabelString.Equals("----"))) {
                    gonzoOutput[channelIndex - 1].LabelString = "Out " + channelIndex;
                }

                // Force property panel update when the properties change because of the channel config.
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);

                FinishTransaction("Change Output Configuration", transactionSucceeded);
            }

            // The driver-protect module is notified even when the configuration steps above were
            // skipped.
            if ((gonzoDriverProtect != null) && (gonzoDriverProtect.Length >= channelIndex)) {
                gonzoDriverProtect[channelIndex-1].OutputModeChanged();
            }
        }

		/// <summary>
		/// Refuses uploads that are too large and tells the user why. Summit D and PowerShare X are
		/// limited to SummitDMaxUploadSize. Other models are limited to 640 * 1024 = 655360 bytes,
		/// so a 700000-byte file returns false after the message box.
		/// </summary>
		public override bool ValidateCabData(byte[] cabData, long fileLength) {
			if (IsSummitD || IsPowerShareX) {
				if (fileLength > SummitDMaxUploadSize) {
					string caption = "Project file exceeds maximum size";
					string message = "Warning: File exceeds maximum size for uploading to PowerShare.\n" +
									 "Reduce complexity or select an ESP/EX processor as the main device.";
					System.Windows.Forms.MessageBox.Show(IDEForm.Instance, message, caption);
					return false;
				}
			}
			else {
				if (fileLength > 640 * 1024) {
					string caption = "Project file exceeds maximum size";
					string message = "Warning: File exceeds maximum size for uploading to PowerMatch.\n" +
									 "Reduce complexity, remove sweep data or select an EX processor as the main device.";
					System.Windows.Forms.MessageBox.Show(IDEForm.Instance, message, caption);
					return false;
				}
			}
            return true;
        }

		/// <summary>
		/// Looks up a PowerShare setting by node title, the channel's output configuration, the
		/// global output setting and the setting name. It returns whether a value was found, and
		/// the value comes back through the out parameter.
		/// </summary>
		private bool GetPowerShareSetting(int channelIndex, string propName, out double value) {
			return localPowerShareSettings.Get(NodeInfo.TitleInfo.Text, GetOutputConfig(channelIndex), GlobalOut, propName, out value);
		}

        /// <summary>
        /// The config property name depends on the model. Index 0 gives "output1Config" on Summit D
        /// and "outputConfig1" on other models.
        /// </summary>
        private string MakeOutputConfigStr(int index) {
            if (IsSummitD) {
                return string.Format("output{0}Config", index + 1);
            }
            else {
                return string.Format("outputConfig{0}", index + 1);
            }
        }

        /// <summary>
        /// Index runs from 0 to NumChannels - 1.
        /// </summary>
        private void UpdateAllSpeakerPEQs() {
			for (int i = 0; i < NumChannels; i++) {
                UpdateSpeakerPEQ(i);
            }
        }

        /// <summary>
        /// Only Summit D nodes with speaker PEQs are updated, and only when a vpeak setting exists
        /// for the channel. Both the peak and RMS thresholds are derived from that peak value.
        /// </summary>
        private void UpdateSpeakerPEQ(int index) {
			if (IsSummitD && gonzoSpeakerPEQ != null) {

                if (GetPowerShareSettingVPeak(index, out double expectedPeak)) {
                    gonzoSpeakerPEQ[index].SetPeakThresholdFromRailVoltage(expectedPeak);
                    gonzoSpeakerPEQ[index].SetRmsThresholdFromRailVoltage(expectedPeak);
                    // railVoltage is written only when it differs from the expected peak, so an
                    // unchanged value is not set again.
                    if (expectedPeak != (double)gonzoSpeakerPEQ[index]["railVoltage"]) {
                        gonzoSpeakerPEQ[index]["railVoltage"] = expectedPeak;
                    }
                }
            }
        }

        private PSOutputConfigType GetOutputConfig(int index) {
            CreatorProperty configProp = GetProperty(MakeOutputConfigStr(index));
            if (configProp == null) {
                // A missing config property is treated as low impedance.
                return PSOutputConfigType._LowZ;
            }
            return (PSOutputConfigType)configProp.GetValue();
        }

		public bool GetPowerShareSettingVPeak(int channelIndex, out double expectedPeak) {
			return GetPowerShareSetting(channelIndex, "vpeak", out expectedPeak);
		}

		public bool GetPowerShareSettingVrms(int channelIndex, out double expectedRms) {
			return GetPowerShareSetting(channelIndex, "vrms", out expectedRms);
		}

		/// <summary>
		/// On Summit D, any output configuration other than low impedance returns true. Other
		/// models return whether the block sits on a CV channel.
		/// </summary>
		public bool OverridePeqOverride(SPModuleNode block) {
			if (IsSummitD) {
				var outputConfig = GetOutputConfig(GetChannelIndex(block));
				return outputConfig != PSOutputConfigType._LowZ;
			}
			else {
				return IsOnCVChannel(block);
			}
		}

		private bool HasDanteCard() {
			return (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue() == DigitalCardType.PM_Dante_Module;
		}

        public override bool HasCobranetCard() {
			return (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue() == DigitalCardType.CobraNet;
		}

        /// <summary>
        /// Counts Dante and CobraNet as network cards. HasDigitalCard below applies the same test.
        /// </summary>
        private bool HasNetworkCard() {
            DigitalCardType type = (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();
            return type == DigitalCardType.PM_Dante_Module || type == DigitalCardType.CobraNet;
        }

        public override bool HasInputNodes() {
            return true;
        }

        /// <summary>
        /// Gathers the IO node behind each left port, in port order.
        /// </summary>
        public override IONode[] GetInputNodes() {
            return LeftPorts.Cast<NodePort>().Select(port => port.IONode).ToArray();
        }

        public override bool HasOutputNodes() {
            return true;
        }

        /// <summary>
        /// Gathers the IO node behind each right port, in port order.
        /// </summary>
        public override IONode[] GetOutputNodes() {
            return RightPorts.Cast<NodePort>().Select(port => port.IONode).ToArray();
        }

        /// <summary>
        /// Inputs come first, followed by outputs.
        /// </summary>
        public override IONode[] GetIONodes() {
			var input = LeftPorts.Cast<NodePort>().Select(port => port.IONode).ToList();
			input.AddRange(RightPorts.Cast<NodePort>().Select(port => port.IONode));
			return input.ToArray();
        }

        /// <summary>
        /// This method retrieves the IONode in the given slotIndex.
        /// The method iterates over both LeftPorts and RightPorts.
        /// This is needed because the RightPorts do not
        /// necessarily have to aligned with the LeftPorts, meaning
        /// output #1 can be on a separate slotIndex than input #1.
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns></returns>
        public override IONode[] GetIONodes(int slotIndex) {
			// Inputs in the slot are listed first, followed by outputs in the slot.
			var slotNodes = LeftPorts.Cast<NodePort>()
				.Where(port => port.IONode.SlotIndex == slotIndex)
				.Select(port => port.IONode).ToList();

			slotNodes.AddRange(
				RightPorts.Cast<NodePort>()
				.Where(port => port.IONode.SlotIndex == slotIndex)
				.Select(port => port.IONode));

			return slotNodes.ToArray();
        }

        /// <summary>
        /// Reads a 15-bit value from two bytes, with the first byte's top bit dropped as the high
        /// byte and the next byte as the low byte. The pair is reversed before BitConverter reads
        /// it, which gives high * 256 + low on a little-endian machine. For example, 0x81, 0x20
        /// gives 0x0120 = 288. index + 1 must be inside the array.
        /// </summary>
        public int GetAlarmImpedanceValue(byte[] inputPinInfo, int index) {

            byte mask = 127; //0x7f;
            int highByte = (inputPinInfo[index] & mask);
            byte lowByte = inputPinInfo[index + 1];
            return BitConverter.ToInt16(new byte[] { Utility.IntToByte(highByte), lowByte }.AsEnumerable().Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Returns true when the top bit of the byte is clear. So 0x81 gives false and 0x01 gives
        /// true.
        /// </summary>
        public bool GetAlarmDetectedValue(byte[] inputPinInfo, int index) {

            byte mask = 128; //0x80;
            bool value = false;
            if ((inputPinInfo[index] & mask) >> 7 == 0) {
                value = true;
            }
            return value;
        }

        /// <summary>
        /// ORs the three alarm arrays channel by channel into a four-entry result. It returns null
        /// if any array is null, and entries past the length of the first array stay false.
        /// </summary>
        public bool[] GetAdvancedAlarmValue(bool[] ptVolAlarmDetcted, bool[] ptLoadAlarmDetcted, bool[] nominalImpedanceAlarmDetcted) {
            if (ptVolAlarmDetcted == null || ptLoadAlarmDetcted == null || nominalImpedanceAlarmDetcted == null) {
                return null;
            }

            bool[] advancedAlarmDetcted = new bool[4];
            for (int i = 0; i < ptVolAlarmDetcted.Length; i++) {
                advancedAlarmDetcted[i] = (ptVolAlarmDetcted[i] || ptLoadAlarmDetcted[i] || nominalImpedanceAlarmDetcted[i]);
            }
            return advancedAlarmDetcted;
        }

        public override Surround[] GetSurroundNodes() {
            return null;
        }

        public override DigitalStream GetCobranetCard() {
            return null;
        }

        /// <summary>
        /// True for Dante or CobraNet. Other card types, including no card, return false.
        /// </summary>
        public override bool HasDigitalCard() {
            DigitalCardType type = (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();
            return type == DigitalCardType.PM_Dante_Module || type == DigitalCardType.CobraNet;
        }
    }
}
