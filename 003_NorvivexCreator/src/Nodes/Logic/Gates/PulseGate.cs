/*
 * Turns each high input into a pulse train on the output with the same index, using per-channel on
 * and off durations, single-mode and force-input flags. Each setting is a node property named by a
 * prefix plus the channel number. The node keeps output count equal to input count, and it adds or
 * removes these per-channel properties when the count changes. Property-change handlers drive the
 * offline behaviour: an input rising sets its output high, and each output edge schedules the
 * opposite edge with a one-shot WinForms timer. GetUapNetlist serializes all channel settings into
 * one comma-separated string.
 */
using Norvivex;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Logic.Gates.Views;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    //
    // Summary:
    //     Pulse gate module node.
    internal class PulseGate : GateModuleNode
    {
        public const string PulseDurationOnProp = "pulseDurationOn";

        public const string PulseDurationOffProp = "pulseDurationOff";

        public const string SingleModeProp = "singleMode";

        public const string ForceInputProp = "forceInput";

        /// <summary>
        /// Reads "pulseDurationOn" plus the index, for example "pulseDurationOn2", returning 0 when
        /// the property is missing. The off, force and single-mode accessors below follow the same
        /// pattern with false as the missing value.
        /// </summary>
        public int GetPulseOnDuration(int index)
        {
            if (!TryGetProperty("pulseDurationOn" + index, out var prop))
            {
                return 0;
            }

            return Convert.ToInt32(prop.Value);
        }

        public int GetPulseOffDuration(int index)
        {
            if (!TryGetProperty("pulseDurationOff" + index, out var prop))
            {
                return 0;
            }

            return Convert.ToInt32(prop.Value);
        }

        /// <summary>
        /// The setter does nothing for a channel whose property does not exist.
        /// </summary>
        public void SetPulseOnDuration(int index, int value)
        {
            if (TryGetProperty("pulseDurationOn" + index, out var prop))
            {
                prop.SetValue(value);
            }
        }

        public void SetPulseOffDuration(int index, int value)
        {
            if (TryGetProperty("pulseDurationOff" + index, out var prop))
            {
                prop.SetValue(value);
            }
        }

        public bool GetForceOnState(int index)
        {
            if (!TryGetProperty("forceInput" + index, out var prop))
            {
                return false;
            }

            return Convert.ToBoolean(prop.Value);
        }

        public bool GetSinglePulseState(int index)
        {
            if (!TryGetProperty("singleMode" + index, out var prop))
            {
                return false;
            }

            return Convert.ToBoolean(prop.Value);
        }

		public override string GetUapNetlist()
		{
			var sb = new StringBuilder();
			// The header holds the gate-level count and ChannelUapCount. Each channel then appends
			// on, off, single (O/F), force (O/F) and output state (O/F), with commas only between
			// channels. Example: one channel with 100, 50, single off, force on and output low
			// gives "G,5,100,50,F,O,F", where G is GateLevelUapCount. A missing flag property
			// drops both its field and its comma.
			sb.Append($"{GateLevelUapCount}," + $"{ChannelUapCount},");
			for (var i = 1; i <= ActionCount; i++)
			{
				sb.Append($"{GetPulseOnDuration(i)},");
				sb.Append($"{GetPulseOffDuration(i)},");
				if (TryGetProperty($"{SingleModeProp}{i}", out var prop))
				{
					sb.Append((Convert.ToBoolean(prop.Value) ? "O" : "F") + ",");
				}
				if (TryGetProperty($"{ForceInputProp}{i}", out prop))
				{
					sb.Append((Convert.ToBoolean(prop.Value) ? "O" : "F") + ",");
				}
				if (TryGetProperty($"{PropTriggerState}{i}", out prop))
				{
					sb.Append(Convert.ToBoolean(prop.Value) ? "O" : "F");
				}
				if (i < ActionCount)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}



		/// <summary>
		/// Matches the five fields written per channel in GetUapNetlist.
		/// </summary>
		public override int ChannelUapCount
		{
			get { return 5; }
		}

		public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			var cm = base.CreateContextMenu(fromGraphView);
			cm.MenuItems.Add(new IDE.Menus.MenuItemEx("-"));
			cm.MenuItems.Add(new IDE.Menus.MenuItemEx("Change I/O count", AskForLogicChannelCount));
			return cm;
		}

		protected override void AskForLogicChannelCount(object sender, EventArgs args)
		{
			PromptForChannelCount();
		}

		public override bool PromptForChannelCount()
		{
			var prompt = CreatePrompt();
			var result = prompt.ShowDialog();
			if (result == null || result == true)
			{
				// The 1 is ignored because the override below sets the output count equal to the
				// input count.
				SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
				return true;
			}
			return false;
		}

		public override LogicInfoPrompt CreatePrompt()
		{
			var prompt = new LogicInfoPrompt("PULSE Gate", LogicInfoPrompt.PromptType.InputOnly);
			var viewModel = new LogicInfoViewModel();
			viewModel.MinActionCount = 1;
			viewModel.ActionCount = ActionCount;
			viewModel.TriggerCount = ActionCount;
			prompt.ViewModel = viewModel;
			return prompt;
		}

		public override void SetInOutCount(int actionCount, int triggerCount = 1)
		{
			ActionCount = actionCount;
			TriggerCount = ActionCount;
		}
		
		protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
		{
			base.OnBeforePropertyValueChange(sender, args);

			// While offline, an input falling from true to false is cancelled when that channel's
			// forceInput is on, so a forced input stays high. An input name whose suffix is not a
			// number is never cancelled.
			if (args.Property.Name.StartsWith(PropActionState))
			{
				if (IDEForm.Instance.IsOnline) return;

				bool oldValue = Convert.ToBoolean(args.OldValue);
				bool newValue = Convert.ToBoolean(args.NewValue);

				if (int.TryParse(args.Property.Name.Replace(PropActionState, string.Empty), out var index))
				{
					bool inputForceOn = GetForceOnState(index);
					if (inputForceOn && oldValue == true && newValue == false)
					{
						args.Cancel = true;
					}
				}
			}

		}

		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			// Changes made while this node or its owner is setting triggers are ignored, so those
			// writes start no timers.
			if (SettingTriggers || (OwnerLogicNode != null && OwnerLogicNode.SettingTriggers))
			{
				return;
			}

			if (args.Property.Name.StartsWith(PropActionState))  // Input change
			{
				if (ProjectFileDeserializer.IsDeserializing)
				{
					return;
				}

				if (IDEForm.Instance.IsOnline) return;

				bool oldValue = Convert.ToBoolean(args.OldValue);
				bool newValue = Convert.ToBoolean(args.NewValue);

				// set trigger s high
				if (oldValue == false && newValue == true && int.TryParse(args.Property.Name.Replace(PropActionState, string.Empty), out var indexOff))
				{
					SetTriggerPropState(indexOff, true, true);
					return;
				}
			}
			else if (args.Property.Name.StartsWith(PropTriggerState)) // Output change
			{
				if (ProjectFileDeserializer.IsDeserializing)
				{
					return;
				}

				bool oldValue = Convert.ToBoolean(args.OldValue);
				bool newValue = Convert.ToBoolean(args.NewValue);

				// The falling edge of an output schedules it to rise again after the off duration.
				// This is skipped in single mode or when the input is low, which ends the pulse
				// train.
				if (oldValue == true && newValue == false)
				{
					if (int.TryParse(args.Property.Name.Replace(PropTriggerState, string.Empty), out var indexOff))
					{

						bool single = GetSinglePulseState(indexOff);
						bool actionEnabled = GetActionPropState(indexOff);

						if (single || !actionEnabled)
						{
							return;
						}

						int delay = GetPulseOffDuration(indexOff);

						// The timer is not kept in a field; it is released in its Tick handler
						// after firing once. A zero delay is raised to the smallest interval the timer accepts.
						var timer = new System.Windows.Forms.Timer() {
							Interval = Math.Max(1, delay),
							Enabled = true,
							Tag = indexOff
						};
						// Each timer carries its channel index in Tag, and its Tick handler reads
						// it back. Because this is a WinForms timer, Tick runs on the UI thread.
						timer.Tick += PulseTimerOff_Tick;
					}
				}
				else if (oldValue == false && newValue == true)
				{
					string strIndex = args.Property.Name.Replace(PropTriggerState, string.Empty);
					if (int.TryParse(strIndex, out var indexOn))
					{
						// The on-timer starts only if an output property with this exact suffix
						// exists.
						if (TryGetProperty(PropTriggerState + strIndex, out var triggerProp))
						{
							int delay = GetPulseOnDuration(indexOn);

							// The rising edge of an output schedules its fall after the on
							// duration. Together with the off branch, a steady high input yields
							// on-ms high and off-ms low, repeating.
							var timer = new System.Windows.Forms.Timer()
							{
								Interval = Math.Max(1, delay),
								Enabled = true,
								Tag = indexOn
							};
							timer.Tick += PulseTimer_Tick;
						}
					}
				}
			}
			else
			{
				if (args.Property.Name.Equals(PropTriggerCount))
				{
					// Output properties are re-indexed whenever the trigger count changes.
					SetupNetlistIndices();
				}
				else if (args.Property.Name.StartsWith(ForceInputProp))
				{
					if (IDEForm.Instance.IsOnline) return;

					if (int.TryParse(args.Property.Name.Replace(ForceInputProp, string.Empty), out var index))
					{
						bool forceInput = Convert.ToBoolean(args.Property.Value);
						// Turning forceInput on pushes input i high; turning it off leaves the
						// input as it is.
						if (forceInput)
						{
							SetActionPropState(index, true, true);
						}
					}
				}
				else if (args.Property.Name.StartsWith(SingleModeProp))
				{
					if (IDEForm.Instance.IsOnline) return;

					if (int.TryParse(args.Property.Name.Replace(SingleModeProp, string.Empty), out var index))
					{
						bool single = Convert.ToBoolean(args.Property.Value);
						// Leaving single mode restarts pulsing if the input is still high.
						if (!single)
						{
							// restore action state
							if (GetActionPropState(index) == true)
							{
								SetTriggerPropState(index, true, true);
							}
						}
					}
				}
			}
		}

		public void SetupNetlistIndices()
		{
			// For channel i, the output property gets NetListIndex1 = i and NetListIndex2 = "5".
			// ActionCount bounds the loop, which is valid because the output count is kept equal
			// to it.
			for (int i = 0; i < ActionCount; i++)
			{
				CreatorProperty prop;
				if (TryGetProperty(PropTriggerState + (i + 1),  out prop))
				{
					prop.NetListIndex1 = (i + 1).ToString();
					prop.NetListIndex2 = "5";
				}
			}
		}

		void PulseTimer_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
			if (timer == null)
			{
				return;
			}

			// The output is dropped low only while offline. In every case the timer is then
			// stopped and disposed, so it fires once.
			if (!IDEForm.Instance.IsOnline)
			{
				int myIndex = Convert.ToInt32(timer.Tag);
				// set low
				SetTriggerPropState(myIndex, false, !IDEForm.Instance.IsOnline);
			}

			timer.Enabled = false;
			timer.Dispose();
		}

		void PulseTimerOff_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
			if (timer == null)
			{
				return;
			}

			// Offline, the output is raised again so the next on-timer can start. The timer is
			// disposed after one tick either way.
			if (!IDEForm.Instance.IsOnline)
			{
				int myIndex = Convert.ToInt32(timer.Tag);
				// restore action state
				SetTriggerPropState(myIndex, true, !IDEForm.Instance.IsOnline);
			}

			timer.Enabled = false;
			timer.Dispose();
		}
		
		/// <summary>The view model of the gate's window.</summary>
		public Creator.Nodes.Shared.SpViewModel NodeViewModel
		{
			// Returns null if the stored view model is of another type.
			get { return nodeViewModel as Creator.Nodes.Shared.SpViewModel; }
			set { nodeViewModel = value; }
		}

		protected override Creator.Nodes.Shared.NodeWindow CreateNodeWindow()
		{
			// An existing window is reused instead of being built again.
			if (NodeGui != null)
				return NodeGui;

			NodeViewModel = new Creator.Nodes.Shared.SpViewModel(this);
			PulseGateWindow nodeGui = new PulseGateWindow(NodeViewModel);
			nodeGui.Closed += nodeGui_Closed;
			// Setting the IDE main form as owner keeps this WPF window above it and ties it to the
			// owner's minimize and close.
			var helper = new System.Windows.Interop.WindowInteropHelper(nodeGui);
			helper.Owner = IDEForm.Instance.Handle;

			// Lets the modeless WPF window receive keyboard input while it is hosted from the
			// WinForms message loop.
			System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(nodeGui);

			return nodeGui;
		}

		protected override void UpdateActionProperties(int oldActionCount, int newActionCount)
		{
			base.UpdateActionProperties(oldActionCount, newActionCount);

			if (oldActionCount == newActionCount) return;

			CreatorProperty prop;
			// When shrinking, the four per-channel properties are removed for every index above
			// the new count. For example, going from 4 to 2 removes the entries for channels 4 and
			// 3.
			if (oldActionCount > newActionCount)
			{
				for (int i = oldActionCount; i > newActionCount; i--)
				{
					if (TryGetProperty(PulseDurationOnProp + i, out prop))
					{
						this.Properties.Remove(prop);
					}
					if (TryGetProperty(PulseDurationOffProp + i, out prop))
					{
						this.Properties.Remove(prop);
					}
					if (TryGetProperty(SingleModeProp + i, out prop))
					{
						this.Properties.Remove(prop);
					}
					if (TryGetProperty(ForceInputProp + i, out prop))
					{
						this.Properties.Remove(prop);
					}
				}
			}
			else
			{
				// When growing, the channel-1 properties serve as templates. Any kind whose
				// template is missing is not created for other channels.
				int baseIndex = 1;

				string baseName = PulseDurationOnProp + 1;
				var propCpp1 = GetProperty(baseName);
				var nameCpp = PulseDurationOnProp;

				string baseName1 = PulseDurationOffProp + 1;
				var propCpp2 = GetProperty(baseName1);
				var nameCpp2 = PulseDurationOffProp;

				string baseName2 = SingleModeProp + 1;
				var propCpp3 = GetProperty(baseName2);
				var nameCpp3 = SingleModeProp;

				string baseName3 = ForceInputProp + 1;
				var propCpp4 = GetProperty(baseName3);
				var nameCpp4 = ForceInputProp;

				// Only missing properties are created, so existing channels keep their values.
				// Going from 2 to 4 adds entries 3 and 4, each cloned from entry 1, with the
				// display-name suffix moved from 1 to i and NetListIndex1 set to i.
				for (int i = 1; i <= newActionCount; i++)
				{
					string name;
					if (propCpp1 != null)
					{
						name = $"{nameCpp}{i}";
						var nameProp = GetProperty(name);
						if (nameProp == null)
						{
							// Clone so we work on the original copy
							var pinfo = propCpp1.Info.Clone(baseName, name);
							pinfo.DisplayName = replaceNumericSuffix(pinfo.DisplayName, baseIndex, i);
							var newProp = Creator.Properties.NodeProperty.CreateInstance(this, pinfo);
							if (newProp != null)
							{
								newProp.NetListIndex1 = i.ToString();
								AddClonedProperty(newProp);
								RebindPropertyEvents(newProp);
							}
						}
					}

					if (propCpp2 != null)
					{
						name = $"{nameCpp2}{i}";
						var nameProp = GetProperty(name);
						if (nameProp == null)
						{
							// Clone so we work on the original copy
							var pinfo = propCpp2.Info.Clone(baseName1, name);
							pinfo.DisplayName = replaceNumericSuffix(pinfo.DisplayName, baseIndex, i);
							var newProp = Creator.Properties.NodeProperty.CreateInstance(this, pinfo);
							if (newProp != null)
							{
								newProp.NetListIndex1 = i.ToString();
								AddClonedProperty(newProp);
								RebindPropertyEvents(newProp);
							}
						}
					}

					if (propCpp3 != null)
					{
						name = $"{nameCpp3}{i}";
						var nameProp = GetProperty(name);
						if (nameProp == null)
						{
							// Clone so we work on the original copy
							var pinfo = propCpp3.Info.Clone(baseName2, name);
							pinfo.DisplayName = replaceNumericSuffix(pinfo.DisplayName, baseIndex, i);
							var newProp = Creator.Properties.NodeProperty.CreateInstance(this, pinfo);
							if (newProp != null)
							{
								newProp.NetListIndex1 = i.ToString();
								AddClonedProperty(newProp);
								RebindPropertyEvents(newProp);
							}
						}
					}

					if (propCpp4 != null)
					{
						name = $"{nameCpp4}{i}";
						var nameProp = GetProperty(name);
						if (nameProp == null)
						{
							// Clone so we work on the original copy
							var pinfo = propCpp4.Info.Clone(baseName3, name);
							pinfo.DisplayName = replaceNumericSuffix(pinfo.DisplayName, baseIndex, i);
							var newProp = Creator.Properties.NodeProperty.CreateInstance(this, pinfo);
							if (newProp != null)
							{
								newProp.NetListIndex1 = i.ToString();
								AddClonedProperty(newProp);
								RebindPropertyEvents(newProp);
							}
						}
					}
				}
			}
		}
	}
}
