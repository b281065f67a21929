/*
 * Flips an output each time its matching input goes high, with two extra inputs that force all
 * outputs high (Set) or low (Reset). For N channels, actions 1 to N are toggle inputs, action N+1
 * is Set and action N+2 is Reset, and there are N triggers. SetInOutCount, SetupNetlistIndices and
 * the port labels all keep that layout. Logic runs from OnPropertyValueChanged through the private
 * EvaluateGate(int) rather than the empty override. Set and Reset can also arrive as incoming UAP
 * messages addressed to channel "0".
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using IDE.Menus;
using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using Norvivex.Creator.Nodes.Logic.Gates.Views;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    /// <summary>
    /// This gate as a set and a reset like a FF. 
    /// However the channels are togggled when the channel's input goes high.
    /// To make this gate work like a toggling FF then only use one channel and wire it to TS signal (for toggling switch). 
    /// But this gate can use a toggling channel, a set signal and a reset signal.
    /// </summary>
    internal class ToggleFFGate : GateModuleNode
	{
		/// <summary>
		/// For example, ActionCount 5 gives 3 toggle channels.
		/// </summary>
		public override int ChannelCount
		{
			get
			{
                // Not including the Set and Reset inputs.
                return this.ActionCount - 2;
			}
		}

        /// <summary>
        /// The Set and Reset states are written once by GetUapNetlist, ahead of the channels.
        /// </summary>
        public override int GateLevelUapCount
        {
            get
            {
                return 2;
            }
        }


        /// <summary>
        /// Each channel contributes a single value, its input state.
        /// </summary>
        public override int ChannelUapCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Left empty; the gate reacts only to single action changes through EvaluateGate(int).
		/// </summary>
		public override void EvaluateGate(bool fromInputStateChange = false)
		{           
        }

        /// <summary>
        /// Example: with 2 channels, Set low, Reset high and inputs high and low, the result is
        /// "2,1,F,O,O,F". The channel values are input states, not output states, and no comma
        /// follows the channel whose number equals TriggerCount.
        /// </summary>
        public override string GetUapNetlist()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append($"{this.GateLevelUapCount},{this.ChannelUapCount},");
			sb.Append((this.GetSetState() ? "O" : "F") + ",");
			sb.Append((this.GetResetState() ? "O" : "F") + ",");
			for (int i = 1; i <= this.ActionCount - 2; ++i)
			{
				bool highState = this.GetActionPropState(i);
				sb.Append(highState ? "O" : "F");
				if (i != this.TriggerCount)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}

		private void EvaluateGate(int index)
		{
            // Returns while triggers are being set or a project is being loaded, so restoring
            // saved input states does not toggle any output.
            if (SettingTriggers || (OwnerLogicNode != null && OwnerLogicNode.SettingTriggers))
            {
                return;
            }

            if (General.ProjectFile.ProjectFileDeserializer.IsDeserializing)
            {
                return;
            }

            // Toggles act only while Set and Reset are both low. A toggle input that changes while
            // either is high falls into the else branch, where its index matches neither Set nor
            // Reset, so nothing changes.
            int toggleActionCount = this.ChannelCount;

			/***
			 * Index is first the action index of the channel to toggle.
			 * Index then goes to the action index of the Set channel,
			 * then goes to the action index of the Reset channel.
			 */
			if (index <= toggleActionCount && !this.GetSetState() && !this.GetResetState())
			{
                // Toggle the action state channel.
                if (this.GetActionPropState(index))
                {
                    // Only a change to high flips the output; an input going low leaves the output
                    // as it is.
                    bool currentState = this.GetTriggerPropState(index);
                    this.SetTriggerPropState(index, !currentState);
                }
            }
			else 
			{
                // With 2 channels, for example, Set is action 3 and Reset is action 4.
                bool setState = this.GetActionPropState(toggleActionCount + 1);
                bool resetState = this.GetActionPropState(toggleActionCount + 2);

                // Respond to the set and reset channels.
                if (index == toggleActionCount + 1)
				{
					// Set going high while Reset is low drives every output high. Set going low
					// while Reset is high drives every output low, so Reset takes over. With both
					// high or both low, the outputs stay as they are.
					if (setState && !resetState)
					{
						for (int i = 1; i <= this.TriggerCount; ++i)
						{
							this.SetTriggerPropState(i, true);
						}
					}
					else if (!setState && resetState)
                    {
						for (int i = 1; i <= this.TriggerCount; ++i)
						{
							this.SetTriggerPropState(i, false);
						}
					}
				}
				else if (index == toggleActionCount + 2)
				{
					// Mirrors the Set case: Reset going high alone clears every output, and Reset
					// going low while Set is high sets them all.
					if (resetState && !setState)
					{
						for (int i = 1; i <= this.TriggerCount; ++i)
						{
							this.SetTriggerPropState(i, false);
						}
					}
					else if (!resetState && setState)
					{
						for (int i = 1; i <= this.TriggerCount; ++i)
						{
							this.SetTriggerPropState(i, true);
						}
					}
				}
			}
		}

		public bool GetSetState()
		{
			// Set is the action right after the toggle channels, and Reset is the one after that.
			return this.GetActionPropState(this.ChannelCount + 1);
		}

		public void SetSetState(bool val)
		{
			this.SetActionPropState(this.ChannelCount + 1, val);
		}

		public void SetResetState(bool val)
		{
			this.SetActionPropState(this.ChannelCount + 2, val);
		}

		public bool GetResetState()
		{
			return this.GetActionPropState(this.ChannelCount + 2);
		}

		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
            base.OnPropertyValueChanged(sender, args);

            string propertyName = args.Property.Name;
            if (propertyName.StartsWith(PropActionState))
            {
                int index;
                // The index is the name suffix, so PropActionState + "3" gives action 3.
                if (int.TryParse(propertyName.Replace(PropActionState, string.Empty), out index))
                {
                    this.EvaluateGate(index);
                    return;
                }
            }
            else if (propertyName.Equals(PropActionCount))
            {
                // An action count change relabels the ports and renumbers the netlist indices,
                // because Set and Reset move to the new last two actions.
                this.UpdateTogglePortLabels();
                this.SetupNetlistIndices();
            }
        }

		/// <summary>
		/// Changes the set and reset Port labels to S and R.
		/// </summary>
		public void UpdateTogglePortLabels()
		{
            CreatorProperty portLabelProp;
            for (int i = 1; i <= this.ActionCount; ++i)
			{
				if (this.TryGetProperty(PropActionPortLabel + i, out portLabelProp))
				{
					// Example: ActionCount 4 labels the ports 1, 2, "S" and "R".
					if (i < this.ActionCount - 1)
					{
						portLabelProp.Value = i;
					}
					else if (i == this.ActionCount - 1)
					{
						portLabelProp.Value = "S";
					}
					else if (i == this.ActionCount)
					{
						portLabelProp.Value = "R";
					}
				}
			}

            this.SyncActionPortLabels();
        }

        public override string GetActionTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            string tooltip = string.Empty;
            // Toggle ports have no tooltip.
            if (portNumber < ActionCount - 1)
            {
                tooltip = string.Empty;
            }
            else if (portNumber == ActionCount - 1)
            {
                tooltip = "Set";
            }
            else if (portNumber == ActionCount)
            {
                tooltip = "Reset";
            }
            return tooltip;
        }

        protected override void InitializeSubNode()
        {
            // Applies the same labels and indices at initialization as after an action count
            // change.
            base.InitializeSubNode();
            this.UpdateTogglePortLabels();
            this.SetupNetlistIndices();
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			ContextMenu menu = base.CreateContextMenu(fromGraphView);
            menu.MenuItems.Add(new MenuItemEx("-"));
			menu.MenuItems.Add(new MenuItemEx("Change channel count", new EventHandler(AskForLogicChannelCount)));
			return menu;
		}

		protected override void AskForLogicChannelCount(object sender, EventArgs args)
		{
			PromptForChannelCount();
        }

        public override bool PromptForChannelCount()
        {
            LogicInfoPrompt prompt = CreatePrompt();
			// The prompt's count does not include the Set and Reset inputs.
            if (prompt.ShowDialog() != false)
            {
                // SetInOutCount ignores the second argument and derives both counts from the
                // channel count.
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            LogicInfoPrompt prompt = new LogicInfoPrompt("TOGGLE/FF Gate", LogicInfoPrompt.PromptType.InputOnly);
            LogicInfoViewModel viewModel = new LogicInfoViewModel();
            // SetInOutCount adds Set and Reset back, so entering 3 gives ActionCount 5 and
            // TriggerCount 3.
            viewModel.ActionCount = this.ActionCount - 2;
            prompt.ViewModel = viewModel;
            return prompt;
        }

		public override void SetInOutCount(int actionCount, int triggerCount = 1)
		{
			// We will add 2 extra inputs for Set and Reset.
			this.ActionCount = actionCount + 2;
			this.TriggerCount = actionCount;
		}

		public override bool HandleIncomingUapMessage(string netListVal, string netListIndex1, string netListIndex2)
        {
			// The base class handles the message first; only a message it does not take is checked
			// for Set and Reset.
			bool result = base.HandleIncomingUapMessage(netListVal, netListIndex1, netListIndex2);
			if (!result)
			{
				// Channel "0" with second index "1" or "2" addresses Set or Reset, the same
				// indices SetupNetlistIndices assigns. The value "O" means high and any other
				// value means low.
				if (netListIndex1 == "0")
				{
					if (netListIndex2 == "1")
					{
						// Set.
						this.SetSetState(netListVal.Equals("O"));
						result = true;
                    }
					else if (netListIndex2 == "2")
					{
						// Reset.
						this.SetResetState(netListVal.Equals("O"));
						result = true;
                    }
                }
			}
			// Returns true when the base or the Set/Reset handling took the message.
			return result;
		}

		public override void DeserializeGateChannels(CreatorPropertyCollection properties, int chIndex, string chNetlist)
		{
			string netListIndex1 = chIndex.ToString();
			string deserializingValue = chNetlist;
			// Looks up the property by the indices "1" and the channel number; if deserializing
			// gives null, the property keeps its value.
			CreatorProperty prop = this.FindProperty("1", netListIndex1, null);
			if (prop != null)
			{
				object retVal = this.DeserializePropertyValueFromNetList(prop, deserializingValue);
				if (retVal == null)
				{
					return;
				}
				prop.SetValue(retVal, false, false, false);
			}
		}

		public override bool IsValidSendParameter(CreatorProperty property)
        {
            // Set and Reset can be sent even though they are action properties. Other action and
            // trigger properties cannot, and every other property can.
            if (this.PropertyIsSetOrReset(property))
            {
                return true;
            }
			return !this.PropertyIsActionProperty(property) && !this.PropertyIsTriggerProperty(property);
        }

		public bool PropertyIsSetOrReset(CreatorProperty property)
		{
			string propertyName = property.Name;
			int index;
			// Matches only the last two action indices, so with ActionCount 5 these are 4 and 5;
			// the name must be the prefix followed by a number.
			if (propertyName.StartsWith(PropActionState) && int.TryParse(propertyName.Replace(PropActionState, string.Empty), out index) && index >= this.ActionCount - 1)
			{
				return true; // Set and Reset channels are always valid.
			}
			return false;	
		}

		/// <summary>
		/// This sets the correct gate-level netlist indices for each channel.
		/// </summary>
		public void SetupNetlistIndices()
        {
            // Example with ActionCount 4: actions 1 and 2 get ("1","1") and ("2","1"), action 3
            // (Set) gets ("0","1") and action 4 (Reset) gets ("0","2"). Actions whose property is
            // not found are skipped.
            for (int i = 0; i < ActionCount; i++)
            {
                NodeProperty actionProp = this.GetActionStateProperty(i + 1);
                if (actionProp != null)
                {
                    if (i < ActionCount - 2)
                    {
                        // Toggle channels start at index 1.
                        actionProp.NetListIndex1 = (i + 1).ToString();
                        actionProp.NetListIndex2 = "1";
                    }
                    else if (i < ActionCount - 1)
                    {
                        // Set has no index.
                        actionProp.NetListIndex1 = "0";
                        actionProp.NetListIndex2 = "1";
                    }
                    else if (i < ActionCount)
                    {
                        // Reset has no index.
                        actionProp.NetListIndex1 = "0";
                        actionProp.NetListIndex2 = "2";
                    }
                }
            }
        }
	}
}
