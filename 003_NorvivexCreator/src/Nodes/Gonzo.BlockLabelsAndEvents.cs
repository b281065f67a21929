/*
 * Sets up the amplifier node's processing blocks once its signal-processing kernel exists, then
 * keeps related blocks and forms in step as values change. RegisterForMetaChanges builds the
 * kernel and drops the node if an anomaly block is found. It then checks the wiring, colours the
 * blocks, and attaches handlers to per-channel inputs and outputs, the signal generator, the
 * summing mixer and the backup strategy. It also links per-channel processing blocks to each
 * other. The handlers copy input and output settings into this node's own properties and spread
 * output settings across grouped channels. They keep generator routes and mixer crosspoints
 * matching each other, and push changed labels into any open forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.LegoLib;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.Devices.Views;
using SPForms = Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using System.Runtime.CompilerServices;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes
{
   /// <summary>
   /// Used to represent an 8-channel audio amp design on the sheet.
   /// </summary>
   public partial class Gonzo : NetworkNode
   {
      /// <summary>
      /// For each SP module child, marks its "label" property read-only when it exists and makes
      /// every left and right port unselectable; nothing else on the modules changes.
      /// </summary>
      public void SetBlockLabelsUneditable()
      {
         // Loop through SPModuleNode children and set non-editable labels to true
         SPModuleNode[] spModules = GetSpModuleNodes();
         foreach (SPModuleNode spm in spModules)
         {
            // A module may have no "label" property, so a null result is skipped and the module's
            // ports are still locked.
            var factoryLabel = spm.GetProperty("label");
            if (factoryLabel != null)
            {
               factoryLabel.ReadOnly = true;
            }

            foreach (NodePort rightPort in spm.GetRightPorts())
            {
               rightPort.Selectable = false;
            }

            foreach (NodePort leftPort in spm.GetLeftPorts())
            {
               leftPort.Selectable = false;
            }
         }
      }

      /// <summary>
      /// Builds the kernel before anything else, because every later step reads the arrays it
      /// fills. It returns early, with no handlers attached, when an anomaly block is found or
      /// there are no outputs. A non-empty wiring report throws instead. A false assignLabels keeps
      /// the current input labels rather than regenerating them.
      /// </summary>
      public void RegisterForMetaChanges(bool assignLabels)
      {
         // The signal chain (SP kernel) is built here; a project file's reader gets here through
         // DoPostReadInitialization once the amplifier's blocks and links are read.
         ConstructSpKernel();

         // On an anomaly the user is warned, the node deletes itself and the method stops, so no
         // handler or link setup runs for a removed node.
         if (ContainsAnomalyBlock)
         {
            System.Windows.Forms.MessageBox.Show(LabelString + " contains an unrecoverable error and so it was removed from the design.",
               "Failed to Load Device",
               System.Windows.Forms.MessageBoxButtons.OK,
               System.Windows.Forms.MessageBoxIcon.Warning);
            this.Delete();
            return;
         }

         // Check for old config switch so that we can correct it
         if (IsOldVersionPsx)
         {
            // Runs only for PowerShare-X designs with either old-version flag set, and before the
            // output check and wiring verification.
            UpdateIOSlots();
         }

         if (gonzoOutput.Length == 0)
         {
            // This block isn't in the design.  Ignore; this is okay.
            return;
         }

         // Verify device wiring
         string wiringProblems = VerifyWiring();
         // Any non-empty text from VerifyWiring aborts setup; the text itself is not passed to the
         // exception.
         if (wiringProblems.Length > 0)
         {
            throw new PmSeriesWiringException();
         }

         // This method calls MetaPropertyValueChanged once for each node being watched.
         SetBlockColors();

         int chanIndex;
         for (chanIndex = 0; chanIndex < gonzoOutput.Length; ++chanIndex)
         {
            // Removing a delegate that isn't attached does nothing in C#, so detach-then-attach
            // leaves exactly one subscription even when this method runs more than once.
            gonzoOutput[chanIndex].PropertyValueChanged -= MetaPropertyValueChanged;
            gonzoOutput[chanIndex].LabelValueChanged -= IOLabelValueChanged;
            gonzoOutput[chanIndex].PropertyValueChanged += MetaPropertyValueChanged;
            gonzoOutput[chanIndex].LabelValueChanged += IOLabelValueChanged;
         }
         // Inputs get only the property handler here. Their label handler is attached after
         // InitializeInputLabels, so on a first call any label events raised while default labels
         // are written don't reach IOLabelValueChanged.
         for (chanIndex = 0; chanIndex < gonzoInput.Length; ++chanIndex)
         {
            gonzoInput[chanIndex].PropertyValueChanged -= MetaPropertyValueChanged;
            gonzoInput[chanIndex].PropertyValueChanged += MetaPropertyValueChanged;
         }
         // The channel count is read once and bounds the linking loop below.
         var NumCh = NumChannels;
         if (assignLabels)
         {
            InitializeInputLabels();
         }
         for (chanIndex = 0; chanIndex < gonzoInput.Length; ++chanIndex)
         {
            gonzoInput[chanIndex].LabelValueChanged -= IOLabelValueChanged;
            gonzoInput[chanIndex].LabelValueChanged += IOLabelValueChanged;
         }

         // Only PowerShare-X routes backup strategy changes into MetaPropertyValueChanged.
         if (this.IsPowerShareX)
         {
            if (backupStrategy != null)
            {
               backupStrategy.PropertyValueChanged -= MetaPropertyValueChanged;
               backupStrategy.PropertyValueChanged += MetaPropertyValueChanged;
            }

            if (summingMixer != null)
            {
               // Ensure that ports reflect the current state of the design file
               summingMixer.UpdatePortShape();
            }
         }

         // Since the gonzo doesn't have inter-block connections, then we
         // need to register changes for each matching variable directly.
         // Also register changes for each wire from the signal gen/mixer to the design.
         CreatorProperty thisProp = null;
         // i is the 1-based channel number used in property names, and j is the matching 0-based
         // array index. For example, i=3 and j=2 pair "selectOut3" with gonzoCrossover[2].
         for (int i = 1, j = 0; i <= NumCh; ++i, ++j)
         {
            string channelNumber = i.ToString();

            // For Space Heater blocks, do not register on things that don't exist.
            if (signalGenerator != null)
            {
               // A generator output property may not exist for this channel, so a null result is
               // skipped.
               thisProp = signalGenerator.GetProperty("selectOut" + channelNumber);
               if (thisProp != null)
               {
                  thisProp.ValueChanged -= SGRouteValueChanged;
                  thisProp.ValueChanged += SGRouteValueChanged;
               }
               if (IsPowerShareX)
               {
                  // The same "mute" property is fetched on every channel pass; the detach/attach
                  // pair keeps it at a single subscription.
                  thisProp = signalGenerator.GetProperty("mute");
                  if (thisProp != null)
                  {
                     thisProp.ValueChanged -= SGMuteValueChanged;
                     thisProp.ValueChanged += SGMuteValueChanged;
                  }
               }
            }

            if (summingMixer != null)
            {
               var cardChannel = CardChannelIndex();
               // The crosspoint name joins the card channel index and the channel number. For
               // example, card channel 5 and channel 2 give "crossPoint5_2".
               thisProp = summingMixer.GetProperty($"crossPoint{cardChannel}_{channelNumber}");
               if (thisProp != null)
               {
                  thisProp.ValueChanged -= MixerRouteValueChanged;
                  thisProp.ValueChanged += MixerRouteValueChanged;
               }
            }
            // When input nodes change, check output nodes to see if grouped channels need to be updated.

            if (ArrayAccessLegal(gonzoCrossover, j) && ArrayAccessLegal(gonzoSpeakerPEQ, j))
            {
               // Registration goes both ways, so the crossover and the speaker PEQ of a channel
               // each receive the other's updates.
               gonzoCrossover[j].RegisterForPeqUpdates(gonzoSpeakerPEQ[j]);
               gonzoSpeakerPEQ[j].RegisterForBandPassUpdates(gonzoCrossover[j]);
            }

            if (ArrayAccessLegal(gonzoOutput, j) && ArrayAccessLegal(gonzoSpeakerPEQ, j))
            {
               gonzoSpeakerPEQ[j].RegisterForOutputUpdates(gonzoOutput[j]);
            }

            if (ArrayAccessLegal(gonzoDelay, j) && ArrayAccessLegal(gonzoSpeakerPEQ, j))
            {
               gonzoDelay[j].RegisterForPeqUpdates(gonzoSpeakerPEQ[j]);
            }

            if (ArrayAccessLegal(gonzoDriverProtect, j) && ArrayAccessLegal(gonzoSpeakerPEQ, j))
            {
               gonzoDriverProtect[j].RegisterForPeqUpdates(gonzoSpeakerPEQ[j]);
               gonzoSpeakerPEQ[j].RegisterForLimiterUpdates(gonzoDriverProtect[j]);
            }

            // The limiter-to-output link is made only for models that are neither Summit D nor
            // PowerShare-X.
            if (IsSummitD == false && IsPowerShareX == false && ArrayAccessLegal(gonzoDriverProtect, j) && ArrayAccessLegal(gonzoOutput, j))
            {
               gonzoDriverProtect[j].RegisterForOutputUpdates(gonzoOutput[j]);
               gonzoOutput[j].RegisterForLimiterUpdates(gonzoDriverProtect[j]);
            }

            // Summit D and PowerShare-X leave ArrayEQ and PEQ unlinked; only the remaining models
            // pair them.
            if (IsSummitD)
            {
               if (gonzoPEQ.Length != 0 && gonzoPEQ[j] != null)
               {
                  // No Array support for Summit D.
               }
            }
            else
            {
               if (IsPowerShareX)
               {
                  if (gonzoPEQ.Length != 0 && gonzoPEQ[j] != null)
                  {
                     // No Array support for Powershare.
                  }
               }
               else
               {
                  // For PM T1, map the ArrayEQ and ParametricEQ together
                  if (ArrayAccessLegal(gonzoArrayEQ, j) && ArrayAccessLegal(gonzoPEQ, j))
                  {
                     // Each block gets a reference to its peer on the same channel, so either side
                     // can reach the other.
                     gonzoPEQ[j].peerGonzoArrayEQ = gonzoArrayEQ[j];
                     gonzoArrayEQ[j].peerGonzoPEQ5 = gonzoPEQ[j];
                  }
               }               
            }
         }

         // Update the visual representation of the gonzo block to indicate
         // which channels are included in output groupings.
         for (int i = 1; i <= NumChannels; i++)
         {
            // As a last step, each channel's UI is refreshed from its output-config property,
            // whose name depends on whether the model is Summit D.
            string propName = GonzoPropertyDialog.GetOutputConfigPropName(this.IsSummitD, i);
            UpdateChannelUI(i, GetProperty(propName).GetValue());
         }
      }

      /// <summary>
      /// Determines whether index is legal given stated collection and index value.
      /// </summary>
      /// <param name="array">Collection to test</param>
      /// <param name="index">Index value to test</param>
      /// <returns>True when index value appears to be legal.</returns>
      private static bool ArrayAccessLegal<T>(T[] array, int index)
      {
         // The short-circuiting && keeps array[index] from being read once index is past the end.
         return (index < array.Length && array[index] != null);
      }

      /// <summary>
      /// Returns without colouring when there are no outputs or no PEQ blocks. Otherwise only
      /// channels with a non-null crossover are coloured. Input and output titles get the chain
      /// colours, PEQ and ArrayEQ always use the enabled scheme, and the crossover, speaker PEQ,
      /// driver protection and delay follow the crossover's Enable flag. The generator, mixer and
      /// alarm blocks are coloured whenever they are present.
      /// </summary>
      private void SetBlockColors()
      {
         if (gonzoOutput.Length == 0)
         {
            // This block isn't in the design.  Ignore; this is okay.
            return;
         }

         if (gonzoPEQ.Length == 0)
         {
            // This block isn't in the design.  Ignore; this is okay.
            return;
         }

         int numChannels = NumChannels;
         for (int i = 0; i < numChannels; ++i)
         {
            if (gonzoCrossover.Length > i)
            {
               SPModuleNode _crossover = gonzoCrossover[i];
               if (_crossover != null)
               {
                  // The crossover's Enable flag decides whether the rest of this channel's chain
                  // is drawn as enabled.
                  bool chainEnabled = _crossover.Enable;
                  gonzoInput[i].SetTitleBackgroundColor(InChainColor);
                  gonzoInput[i].SetTitleTextColor(System.Drawing.Color.Black);
                  gonzoPEQ[i].SetColorScheme(true);
                  if (gonzoArrayEQ.Length != 0)
                  {
                     gonzoArrayEQ[i].SetColorScheme(true);
                  }
                  gonzoCrossover[i].SetColorScheme(chainEnabled);
                  gonzoSpeakerPEQ[i].SetColorScheme(chainEnabled);
                  gonzoDriverProtect[i].SetColorScheme(chainEnabled);

                  if (IsSummitD)
                  {
                     // Summit D delays are offset by two. For example, channel index 4 colours
                     // gonzoDelay[2], while indexes 0 and 1 colour no delay.
                     if (i > 1) // there is no GonzoDelay[0] or GonzoDelay[1]
                        gonzoDelay[i - 2].SetColorScheme(chainEnabled);
                  }
                  else
                  {
                     gonzoDelay[i].SetColorScheme(chainEnabled);
                  }
                  gonzoOutput[i].SetTitleBackgroundColor(OutChainColor);
                  gonzoOutput[i].SetTitleTextColor(System.Drawing.Color.Black);
               }
            }
         }

         if (signalGenerator != null)
         {
            signalGenerator.SetTitleBackgroundColor(InChainColor);
            signalGenerator.SetTitleTextColor(System.Drawing.Color.Black);
         }

         if (summingMixer != null)
         {
            summingMixer.SetTitleBackgroundColor(EnabledBlockColor);
            summingMixer.SetTitleTextColor(System.Drawing.Color.Black);
         }

         if (alarmSetupDetail != null)
         {
            alarmSetupDetail.SetTitleBackgroundColor(EnabledBlockColor);
            alarmSetupDetail.SetTitleTextColor(System.Drawing.Color.Black);
         }
      }

      /// <summary>
      /// Queues the attached DriverProtection and Crossover instances in LockedRegistry.queue when the
      /// enable/disable value of the HybridSpeakerEQ class changes.
      /// Call this instead of DeclareNodeLocked(DriverProtection and Crossover)
      /// </summary>
      /// <param name="node">HybridSpeakerEQ that has changed</param>
      public void DeclareNodeLocked(HybridSpeakerEQ node)
      {
         // The output chain index is 1-based, so subtracting 1 gives the array slot. That
         // channel's driver protection and crossover are declared locked before the node itself.
         // With a null node, only the final call runs, and it passes null through.
         if (node != null)
         {
            //outputChainIndex starts at 1, adjust for array index.
            int chIndex = getOutputChainIndex(node) - 1;
            SPModuleNode nodeTransmit;
            nodeTransmit = gonzoDriverProtect[chIndex];
            IDEForm.Instance.DeclareNodeLocked(nodeTransmit);
            nodeTransmit = gonzoCrossover[chIndex];
            IDEForm.Instance.DeclareNodeLocked(nodeTransmit);
         }
         IDEForm.Instance.DeclareNodeLocked(node);
      }

      public void InitializeInputLabels()
      {
         // Inputs up to NumCh are analog; PowerShare-X counts them with InputCount instead of the
         // channel count.
         var NumCh = NumChannels;
         if (IsPowerShareX)
         {
            NumCh = InputCount;
         }
         string digitalChString = "", chString = "";
         int dshiftIndex = 0;
         for (int i = 0; i < gonzoInput.Length; ++i)
         {
            // When dshiftIndex reaches NumCh it wraps back to zero and the "Digital " prefix is
            // switched on. For example, with NumCh=4, input 4 becomes "Digital In 1" on Summit D
            // or "Digital In A" on other models.
            if (dshiftIndex >= NumCh)
            {
               // Past the analog inputs; the rest are digital.  Re-calibrate.
               dshiftIndex -= NumCh;
               digitalChString = "Digital ";
            }

            if (IsPowerShareX)
            {
               // On PowerShare-X, inputs from index 4 up have this label replaced by "Dante In"
               // plus their pin index plus one.
               gonzoInput[i].LabelString = digitalChString + "Analog In " + (dshiftIndex + 1);
               if (IsPowerShareX)
               {
                  if (i >= 4)
                  {
                     gonzoInput[i].LabelString = "Dante In " + (gonzoInput[i].PinIndex + 1);
                  }
               }
            }
            else if (IsSummitD)
            {
               gonzoInput[i].LabelString = digitalChString + "In " + (dshiftIndex + 1);
            }
            else
            {
               // Letters A to H cover dshiftIndex 0 to 7. For a higher index, chString keeps the
               // letter from the previous pass.
               switch (dshiftIndex)
               {
                  case 0: chString = "A"; break;
                  case 1: chString = "B"; break;
                  case 2: chString = "C"; break;
                  case 3: chString = "D"; break;
                  case 4: chString = "E"; break;
                  case 5: chString = "F"; break;
                  case 6: chString = "G"; break;
                  case 7: chString = "H"; break;
               }
               gonzoInput[i].LabelString = digitalChString + "In " + chString;
            }
            // Every input at or past NumCh is hidden and titled "Digital In", while keeping the
            // label set above.
            if (i >= NumCh)
            {
               gonzoInput[i].Visible = false;
               gonzoInput[i].TitleString = "Digital In";
            }
            ++dshiftIndex;
         }

      }

      public List<HybridSpeakerEQ> GetSPEQNodes()
      {
         // ToList returns a new list, so callers can change the list without changing the array;
         // null slots are carried over as they are.
         return gonzoSpeakerPEQ.ToList();
      }

      private void SGRouteValueChanged(object sender, CreatorPropertyEventArgs args)
      {
         // The display name "Out N" is reduced to "N", the output number used in both branches
         // below.
         var outChanStr = args.Property.DisplayName;
         outChanStr = outChanStr.Replace("Out ", "");
         var mixerPropStr = "crossPoint";
         var cardChannel = CardChannelIndex();
         // On PowerShare-X with a card channel above OutputCount, no crosspoint is written. The
         // mixer form's generator indicator is updated if it is a SummingMixerForm4, and the ports
         // are refreshed. A non-numeric output number does nothing.
         if (IsPowerShareX && cardChannel > OutputCount)
         {
            int chIndex;
            if (int.TryParse(outChanStr, out chIndex))
            {
               if (summingMixer.NodeForm is SPForms.SummingMixerForm4 mixer4Form)
                  mixer4Form.UpdateSgenIndicatorForPSX(chIndex);
               summingMixer.UpdatePortShape();
            }
         }
         else
         {
            // For example, "Out 3" with card channel 5 writes the generator's value into
            // "crossPoint5_3".
            mixerPropStr += $"{cardChannel}_{outChanStr}";
            var summingMixerProp = summingMixer.GetProperty(mixerPropStr);
            if (summingMixerProp != null)
            {
               summingMixerProp.SetValue(args.Property.GetValue());
            }
         }
      }

      private void SGMuteValueChanged(object sender, CreatorPropertyEventArgs args)
      {
         if (IsPowerShareX && summingMixer != null)
         {
            summingMixer.UpdatePortShape();
         }
      }

      private void MixerRouteValueChanged(object sender, CreatorPropertyEventArgs args)
      {
         // This is the reverse of SGRouteValueChanged. For example, with card channel 5,
         // "crossPoint5_3" becomes "selectOut3", and that generator property receives the mixer
         // value.
         string sgenPropStr = args.Property.Name;
         var cardChannel = CardChannelIndex();
         sgenPropStr = sgenPropStr.Replace("crossPoint" + cardChannel + "_", "");
         sgenPropStr = "selectOut" + sgenPropStr;
         signalGenerator.GetProperty(sgenPropStr).SetValue(args.Property.GetValue());
      }


      public string GetInputLabel(int index)
      {
         string inLabel = "";
         // An index outside the input array yields an empty string rather than an exception.
         if (index >= 0 && index < gonzoInput.Length)
         {
            inLabel = gonzoInput[index].LabelString;
         }
         return inLabel;
      }

      /// <summary>
      /// Writes the new label text into every open form control that shows this channel. Controls
      /// are found by name through a recursive search of child controls, and each control's text is
      /// trimmed to its width minus a padding in pixels: 14 for group boxes, 16 for the output form
      /// and 4 for mixer labels. Output 2, for example, updates "groupBoxOut2".
      /// </summary>
      private void IOLabelValueChanged(object sender, CreatorPropertyEventArgs args)
      {
         string newText = args.Property.GetValue().ToString();
         int iElem = 0;

         int padding = 0;

         // The main form has only output group boxes, so input label changes skip it.
         if (NodeForm is GonzoForm gForm)
         {
            if (sender is Output)
            {
               iElem = getOutputChainIndex(sender as Output);
               string ctrlName = "groupBoxOut" + iElem;
               Control[] ctrls = gForm.Controls.Find(ctrlName, true);
               padding = 14;
               foreach (Control ctrl in ctrls)
               {
                  ctrl.Text = IDEForm.Instance.TrimLabelToPixels(newText, ctrl.Width - padding, ctrl.Font);
               }
            }
         }

         if (_inputCompositeForm != null)
         {
            if (sender is Input)
            {
               if (_inputCompositeForm is GonzoInputForm gInpForm)
               {
                  iElem = getInputChainIndex(sender as Input);
                  string ctrlName = "groupBoxInput" + iElem;
                  Control[] ctrls = gInpForm.Controls.Find(ctrlName, true);
                  padding = 14;
                  foreach (Control ctrl in ctrls)
                  {
                     ctrl.Text = IDEForm.Instance.TrimLabelToPixels(newText, ctrl.Width - padding, ctrl.Font);
                  }
               }
            }
         }

         if (_outputCompositeForm != null)
         {
            if (sender is Output)
            {
               GonzoOutputForm gOutForm = _outputCompositeForm;
               iElem = getOutputChainIndex(sender as Output);
               string ctrlName = "groupBoxOut" + iElem;
               Control[] ctrls = gOutForm.Controls.Find(ctrlName, true);
               padding = 16;
               foreach (Control ctrl in ctrls)
               {
                  ctrl.Text = IDEForm.Instance.TrimLabelToPixels(newText, ctrl.Width - padding, ctrl.Font);
               }
            }
         }

         if (summingMixer != null && summingMixer.NodeForm != null)
         {
            CreatorObjectForm mixerForm = summingMixer.NodeForm;
            // A mixer form that has been disposed is skipped, because its controls can no longer
            // be updated.
            if (!mixerForm.IsDisposed)
            {
               // Input and output labels map to different mixer controls, "labelIn{n}" and
               // "labelOut{n}", with n the channel's chain index.
               iElem = 0;
               if (sender is Input)
               {
                  iElem = getInputChainIndex(sender as Input);
                  string ctrlName = "labelIn" + iElem;
                  Control[] ctrls = mixerForm.Controls.Find(ctrlName, true);
                  padding = 4;
                  foreach (Control ctrl in ctrls)
                  {
                     ctrl.Text = IDEForm.Instance.TrimLabelToPixels(newText, ctrl.Width - padding, ctrl.Font);
                  }
               }
               else if (sender is Output)
               {
                  iElem = getOutputChainIndex(sender as Output);
                  string ctrlName = "labelOut" + iElem;
                  Control[] ctrls = mixerForm.Controls.Find(ctrlName, true);
                  padding = 4;
                  foreach (Control ctrl in ctrls)
                  {
                     ctrl.Text = IDEForm.Instance.TrimLabelToPixels(newText, ctrl.Width - padding, ctrl.Font);
                  }
               }
            }
         }
      }

      private void MetaPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
      {
         // The handler branches on the sender's type: outputs, inputs or the backup strategy. Any
         // other sender is ignored.
         if (sender is Output srcBlock)
         {
            string propName = args.Property.DisplayName;
            // Only these four output settings are mirrored; any other display name returns at
            // once.
            if (propName != "Mute" && propName != "Polarity" && propName != "Level" && propName != "Fault State")
            {
               return;
            }

            int channel = getOutputChainIndex(srcBlock);
            var nf = NodeForm;

            // Mirror the output setting on this node
            if (propName == "Mute")
            {
               // The indexer writes this node's own property. For example, a Mute change on output
               // channel 2 sets "out2Mute".
               this["out" + channel + "Mute"] = args.Property.GetValue();
            }
            else if (propName == "Polarity")
            {
               this["out" + channel + "Polarity"] = args.Property.GetValue();
            }
            else if (propName == "Level")
            {
               this["out" + channel + "Level"] = args.Property.GetValue();
            }
            else if (propName == "Fault State")
            {
               this["out" + channel + "FaultState"] = args.Property.GetValue();
            }

            // Only the first channel of a group spreads changes; dependent channels stop after
            // mirroring.
            if (isDependent(channel))
               return;

            // The config list is 0-based, so channel 3 reads entry 2.
            OutputConfigType config = _outputConfigList[channel - 1];
            int numChannels = numGroupedChannels(config);
            if (numChannels < 2)
            {
               // Independent channel, there are no others to propagate new settings to.
               return;
            }

            CreatorProperty prop = args.Property;
            // Fault State is mirrored above but never spread to grouped channels.
            if (prop.DisplayName != "Mute" && prop.DisplayName != "Polarity" && prop.DisplayName != "Level")
            {
               // Property name is not relevant here, so don't bother doing anything.
               return;
            }

            Type propType = prop.PropertyType;

            // Scan through the channels ABOVE the first, setting
            // similar shared properties to match the first one.
            IONode[] outputNodes = GetOutputNodes();
            // Group members are the channels right after the lead. For example, lead channel 3 in
            // a group of two updates outputNodes[3], which is channel 4.
            for (int i = 1; i < numChannels; ++i)
            {
               var otherNode = outputNodes[channel + i - 1];
               if (otherNode is Output dstBlock)
               {
                  var dstBlockProp = dstBlock.GetProperty(prop.Name);
                  // For a Boolean property, the destination's own current value is inverted rather
                  // than copied from the source, so each change toggles every other member of the
                  // group.
                  if (propType.Name == "Boolean")
                  {
                     // ModeMute is _not_ synced, it is flipped.
                     bool val = !(Convert.ToBoolean(dstBlockProp.GetValue()));
                     dstBlockProp.SetValue(val);
                  }
                  else
                  {
                     dstBlockProp.SetValue(prop.GetValue());
                  }
               }
            }
         }
         else if (sender is Input iBlock)
         {
            string propName = args.Property.DisplayName;
            if (propName != "Mute" && propName != "Sensitivity" && propName != "Input Source")
            {
               return;
            }

            var prop = args.Property;

            int inputChannel = getInputChainIndex(iBlock);

            // Input settings are mirrored into this node's properties. For example, a Sensitivity
            // change on input 2 sets "gain2", and an Input Source change appends the input number
            // to PROP_INPUT_SOURCE.
            if (propName == "Mute")
            {
               this["mute" + inputChannel] = prop.GetValue();
            }
            else if (propName == "Sensitivity")
            {
               this["gain" + inputChannel] = prop.GetValue();
            }
            else if (propName == "Input Source")
            {
               this[PROP_INPUT_SOURCE + inputChannel] = prop.GetValue();
            }
         }
         else if (sender is BackupStrategy)
         {
            CreatorProperty property = args.Property;
            // The role number is parsed from "backupStrategyN", or from the first part of
            // "priorityN_M". For example, "priority2_1" gives role 2. Names that fail to parse
            // return silently.
            if (!property.Name.StartsWith("backupStrategy") && !property.Name.StartsWith("priority"))
            {
               return;
            }

            int changedRole;
            if (property.Name.StartsWith("backupStrategy"))
            {
               if (!int.TryParse(property.Name.Replace("backupStrategy", ""), out changedRole))
               {
                  return;
               }
               ApplicationLog.Debug("Notification from BackupStrategy", "BackupType[" + changedRole + "] = " + property.Value.ToString());
            }
            else if (property.Name.StartsWith("priority"))
            {
               var arr = property.Name.Replace("priority", "").Split('_');
               if (arr.Length != 2)
               {
                  return;
               }

               if (!int.TryParse(arr[0], out changedRole))
               {
                  return;
               }
               ApplicationLog.Debug("Notification from BackupStrategy", "PriorityType[" + changedRole + "] = " + property.Value.ToString());
            }
            else
            {
               return;
            }

            // Only while offline, the role's "priority{role}_1" value becomes its active priority
            // and ActivePriorityChanged is raised. Online, the change is only logged.
            if (!IDEForm.Instance.IsOnline)
            {
               if (!backupStrategy.TryGetProperty($"priority{changedRole}_1", out CreatorProperty activeProp))
               {
                  return;
               }

               backupStrategy.SetActivePriority(changedRole, (BackupStrategy.PriorityType)activeProp.Value);

               if (ActivePriorityChanged != null)
               {
                  ActivePriorityChanged(this, new ActivePriorityChangeEventArgs(changedRole, (BackupStrategy.PriorityType)activeProp.Value));
               }
            }
         }
      }

      public bool IsKernelPopulated()
      {
         // This is true as soon as the input array is assigned, even if it is empty.
         return gonzoInput != null;
      }

      public bool IsCopiedNode { get; set; }
      public bool IsOldVersionPsx
      {
         // The flag is true only for PowerShare-X when at least one of the two old-version flags
         // is set.
         get => IsPowerShareX && (IsOldVersionPsxNoBackupStrategy || IsOldVersionPsxNoAlarmFault);
      }

      public bool IsOldVersionPsxNoBackupStrategy { get; set; } = false;
      public bool IsOldVersionPsxNoAlarmFault { get; set; } = false;
      public bool IsScanFromGoOnline { get; set; } = false;
   }
}
