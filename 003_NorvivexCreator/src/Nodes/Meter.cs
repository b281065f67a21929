/*
 * A trigger node that meters one audio channel and exposes its level as trigger inputs. It sets
 * per-trigger defaults on initialization, keeps its bounds enlarged by its first left and bottom
 * ports whenever a tree node is built or logic visibility changes, and lights bottom ports when
 * `logicOutActive` properties arrive. It writes its meter type, channel and peak hold as a
 * `METER{...}` NetList entry and reads them back in the same order. Open and Close register and
 * remove level monitoring on the network node, and a modeless window shows the live metering.
 */
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace Norvivex.Creator.Nodes
{
    public class Meter : TriggerPropExternalNode
    {
        #region "Props Names"
        public const string PropLevelMeter = "levelMeter";
        public const string PropMeterType = "meterType";
        public const string PropChannel = "channel";
        public const string PropPeakHold = "peakHold";
        public const string PropInputChannelLabelPrefix = "meterName";
        #endregion


        #region "Props set externally based on connections"
        public const string PropLogicOutActive = "logicOutActive";
		#endregion
        public enum MeterType
        {
            RMS,
            PEAK
        }

        /// <summary>
        /// Reads the channel property through `Convert.ToInt32`, so a stored "2" gives 2; when the
        /// property is absent the result is 0.
        /// </summary>
        public int ChannelCount
        {
            get
            {
                CreatorProperty channelCount;
                if (TryGetProperty(PropChannel, out channelCount))
                    return Convert.ToInt32(channelCount.GetValue());
                else
                    return 0;
            }
        }

        #region "Constructor initialization"
        /// <summary>
        /// Left port labels are built from the `meterName` prefix, and the node is kept out of
        /// timers.
        /// </summary>
        public Meter()
        {
			LeftPropNamePrefix = PropInputChannelLabelPrefix;
			AllowAddToTimer = false;
        }

        protected override void InitializeSubNode()
        {
			base.InitializeSubNode();

			//Initialize threshold values to non-0 values
			//so meter bargraph is centered.
			for (int index = 1; index <= TriggerCount; index++)
			{
				// For trigger 2 this sets the trigger property to "metering2", the condition to
				// Above, the increment to 0.5 and the threshold to -60; each step is skipped if
				// that property does not exist.
				CreatorProperty prop;
				if (TryGetProperty(PropTriggerProperty + index, out prop))
					prop.SetValue("metering" + index);
				//Use a TriggerConditionAbove condition to make the 
				//defaults bg 50% -60 to 20
                if (TryGetProperty(PropTriggerCondition + index, out prop))
                    prop.SetValue(TriggerCondition.Above);
				//Set the increment to 0.5db
				if (TryGetProperty(PropTriggerIncrement + index, out prop))
					prop.SetValue(0.5D);
				//Set the threshold
				if (TryGetProperty(PropTriggerThresholdDouble + index, out prop))
					prop.SetValue(-60);
			}

			//Cause the bypass port names to sync after map values are set
			SyncTriggerPortLabels();

			// Unsubscribing first means that running initialization more than once still leaves
			// exactly one handler attached.
			LogicVisibilityChanged -= OnLogicVisibilityChanged;
			LogicVisibilityChanged += OnLogicVisibilityChanged;
        }
        #endregion

        #region Size control
		/// <summary>
		/// The bounds are resized before the base builds the tree node, so the node includes its
		/// port strips.
		/// </summary>
		public override Tree.CreatorTreeNode CreateTreeNode()
		{
			SyncSizeForcibly();
			return base.CreateTreeNode();
		}

        protected override void Port_OnLinkConnected(
            object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkConnected(sender, args);

            // Both notifications follow the base handling, so listeners see the link state after
            // the change.
            RaiseLogicVisibilityChanged();

            RaiseLinksChanged();
        }

        protected override void Port_OnLinkRemoved(
            object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkRemoved(sender, args);

            RaiseLogicVisibilityChanged();

            RaiseLinksChanged();
        }

        protected void RaiseLinksChanged()
        {
            if (LinksChanged != null)
                LinksChanged(this, EventArgs.Empty);
        }

        public event EventHandler LinksChanged;
		#endregion

		#region "Online/Offline behavior and property changes"
        /// <summary>
        /// Offline clears the displayed levels; in either state each trigger's input mode controls
        /// are refreshed. Nothing happens when no window has been created yet.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
		{
			base.OnOnlineStateChange(online);
			if (null != NodeViewModel)
			{
				if (!online)
					NodeViewModel.ClearMetering();
				for (int i = 1; i <= TriggerCount; i++)
				{
					NodeViewModel.UpdateInputModeControls(i);
				}
			}
		}

		private void OnLogicVisibilityChanged(object sender, LogicVisibilityChangedEventArgs e)
		{
			SyncSizeForcibly();
		}

		protected override void OnPropertyValueChanged(
			object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			if (null == args ||
				null == args.Property ||
				null == args.NewValue)
				return;

			//Is this gating which turns the level meter on?
			int idx;
			// A property named "logicOutActive3" parses to idx 3 and drives bottom port 2; names
			// with a non-numeric suffix fail TryParse and are ignored.
			if (args.Property.Name.StartsWith(PropLogicOutActive) && 
				int.TryParse(args.Property.Name.Replace(PropLogicOutActive, ""), out idx))
			{
				//idx is 1-based. PropTriggerLogic0 is unused.
				if (idx < 1)
					return;

				// The value is cast directly, so these properties are expected to hold a bool.
				bool active = (bool)args.Property.GetValue();
                SetLogicPortActivity(idx - 1, active);
			}
		}

        public void SetLogicPortActivity(int index, bool active)
        {
            // An index past the last bottom port is silently ignored.
            if (BottomPorts.Count > index)
            {
                BottomPorts[index].IndicatorActive = active;
            }
        }

		public void SyncSizeForcibly()
		{
			// Needs at least one left and one bottom port. The frame grows by the first left
			// port's width and the first bottom port's height, with its origin moved back by the
			// same amounts, so the ports fall inside the forced bounds.
			RectangleF rect = GetFrameBounds();
			rect.X -= GetLeftPort(0).Width;
			rect.Y -= GetBottomPort(0).Height;
			rect.Width += GetLeftPort(0).Width;
			rect.Height += GetBottomPort(0).Height;
			ChangeBoundsForcibly(rect);
        }
        #endregion

        #region To/From NetList
		public override string GetNetListNodeName()
		{
			return "METER";
		}

        /// <summary>
        /// Produces "key=METER{type,channel,peakHold}", for example "key=METER{R,02,...}" for an
        /// RMS meter on channel 2; this order must match the one DeserializeNetList reads.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
		{
			string result;
			string key = GetNetListKey();
			string value = GetNetListNodeName();
            value += "{";
			//MeterType,channel,peakHold
			value += SerializePropertyValueToNetList(
                FindProperty(properties, PropMeterType)) + ",";
			value += SerializePropertyValueToNetList(
                FindProperty(properties, PropChannel)) + ",";
            value += SerializePropertyValueToNetList(
                    FindProperty(properties, PropPeakHold));

			value += "}";

			result = key + "=" + value;
			return result;
		}

        /// <summary>
        /// Null input leaves the properties untouched.
        /// </summary>
        public override void DeserializeNetList(
            CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (null == propValuesNetList)
				return;

			//The part before the { is the node id,
			//but this function is given just the
            //properties part, so remove just to be safe
			propValuesNetList = propValuesNetList.Remove(
				0, propValuesNetList.IndexOf("{"));

			//Tokenize by the : delimiters first
			var props = propValuesNetList.Split(new[] { ':' });

			//Remove the {} bracket delimiters
			for (int i = 0; i < props.Length; i++)
			{
				if (props[i].StartsWith("{"))
					props[i] = props[i].Remove(0, 1);
				if (props[i].EndsWith("}"))
					props[i] = props[i].Remove(props[i].Length - 1, 1);
			}

			//Tokenize by the commas
			int propIdx = 0;
			// Values come only from the first ':'-separated segment; "{R,02,1}" becomes "R", "02",
			// "1" after the braces are stripped, read as meter type, channel and peak hold.
			var propList = props[0].Split(new[] { ',' });
			CreatorProperty prop;

			//MeterType property, connected to just one channel
			prop = FindProperty(properties, PropMeterType);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propList[propIdx]));
			++propIdx;

            //channel count property, connected to just one channel
            prop = FindProperty(properties, PropChannel);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, propList[propIdx]));
            ++propIdx;

			//peak hold, connected to just one channel
			prop = FindProperty(properties, PropPeakHold);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propList[propIdx]));
		}

		/// <summary>
		/// Returns "" for a null property. The channel is padded to two digits (5 gives "05", 12
		/// gives "12"), a MeterType becomes its letter, and everything else goes to the base.
		/// </summary>
		public override string SerializePropertyValueToNetList(
			CreatorProperty property, object val)
		{
            if (null == property)
                return "";

			string result;

			if (property.Name == PropChannel)
            {
                result = Convert.ToInt32(val).ToString("00");
			}
			else if (val is MeterType)
			{
				result = SerializeMeterTypeToNetListString((MeterType)val);
			}
			else
			{
				result = base.SerializePropertyValueToNetList(property, val);
			}

			return result;
		}

        /// <summary>
        /// Returns null for null input. A meter type that fails to parse is logged and leaves the
        /// result null. For threshold bool properties only "O" means false; any other token means
        /// true.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(
            CreatorProperty property, string netListVal)
        {
            if (null == property || null == netListVal)
                return null;

			object result = null;
			if (property.PropertyType == typeof(MeterType))
			{
				try
				{
					result = DeserializeMeterTypeFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if(property.Name.StartsWith(PropTriggerThresholdBool))
			{
				//This type needs special work to be converted to bool
				if(netListVal == "O")
					result = false;
				else
					result = true;
			}
			else
			{
				result = base.DeserializePropertyValueFromNetList(property, netListVal);
			}
            
            return result;
        }

		/// <summary>
		/// RMS maps to "R" and PEAK to "P"; other values give an empty string.
		/// </summary>
		private static string SerializeMeterTypeToNetListString(MeterType type)
		{
			switch (type)
			{
				case MeterType.RMS:
					return "R";
				case MeterType.PEAK:
					return "P";
				default:
					return "";
			}
		}

		/// <summary>
		/// The reverse of the letter mapping; any other text throws, which the caller catches and
		/// logs.
		/// </summary>
		private static MeterType DeserializeMeterTypeFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "R":
					return MeterType.RMS;
				case "P":
					return MeterType.PEAK;
				default:
					throw new Exception("Deserialize error: " + netListVal);
			}
		}
        #endregion

        #region Trigger Behavior
		/// <summary>
		/// The threshold is the double
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override object GetTriggerThresholdValue(int index)
		{
			// Metering triggers always use the double threshold whatever their property type;
			// types other than double, bool and int give null.
			Type t = GetTriggerPropertyType(index);
			if(TriggerPropertyIsMetering(index) || t == typeof(double))
				return GetTriggerThresholdDouble(index);
			if (t == typeof(bool))
				return GetTriggerThresholdBool(index);
			if (t == typeof(int))
				return GetTriggerThresholdInt(index);
			return null;
		}

		/// <summary>
		/// With off set, a double threshold is shifted by the increment to give the release point:
		/// Above with threshold -60 and increment 0.5 gives -60.5, Below gives -59.5, and other
		/// conditions leave it unchanged.
		/// </summary>
		public override object GetTriggerThresholdForNetlist(int index, bool off = false)
		{
			Type t = GetTriggerPropertyType(index);
			if (TriggerPropertyIsMetering(index) ||
				t == typeof(double))
			{
				double result = GetTriggerThresholdDouble(index);
				if (off)
				{
					double increment = GetTriggerIncrement(index);
					switch (GetTriggerCondition(index))
					{
						case TriggerCondition.Above:
							result -= increment;
							break;
						case TriggerCondition.Below:
							result += increment;
							break;
					}
				}
				return result;
			}
			if (t == typeof(bool))
				return GetTriggerThresholdBoolForNetlist(index, off);
			if (t == typeof(int))
				return GetTriggerThresholdInt(index);
			return null;
		}

		/// <summary>
		/// Returns 0 when the increment property is missing; the value is cast directly, so it must
		/// be stored as a double, as the 0.5D default is.
		/// </summary>
		public override double GetTriggerIncrement(int index)
		{
			CreatorProperty increment;
			if (!TryGetProperty(PropTriggerIncrement + index, out increment))
				return 0;
			return (double)increment.GetValue();
		}
        #endregion

        #region "Node Level Monitoring"
        #region NodeViewModel
        /// <summary>
        /// Returns null when the stored view model is not a MeterViewModel.
        /// </summary>
        public MeterViewModel NodeViewModel
        {
            get { return nodeViewModel as MeterViewModel; }
            set { nodeViewModel = value; }
        }
        #endregion

        #region CreateNodeWindow() function
        /// <summary>
        /// An existing window is reused. Otherwise a new view model and window are created, the
        /// window is owned by the IDE form so it stays attached to it, and modeless keyboard
        /// interop lets the WPF window receive key input while the WinForms application runs.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (null != NodeGui)
                return NodeGui;

            NodeViewModel = new MeterViewModel(this);
            MeterNodeWindow result = new MeterNodeWindow(NodeViewModel);
            result.Closed += nodeGui_Closed;

            WindowInteropHelper interopHelper = new WindowInteropHelper(result);
            interopHelper.Owner = Norvivex.Creator.General.IDEForm.Instance.Handle;

            ElementHost.EnableModelessKeyboardInterop(result);

            return result;
        }

        #endregion

        #region Open close functions to configure level monitoring on the ESP
        /// <summary>
        /// NodeID must parse as an integer; otherwise Int32.Parse throws after the base Open has
        /// already run.
        /// </summary>
        public override void Open()
        {
            base.Open();
            this.NetworkNode.AddLevelMonitorModule(
                Int32.Parse(this.NodeID));
        }
        /// <summary>
        /// Removes the same module id that Open added, after the base Close.
        /// </summary>
        public override void Close()
        {
            base.Close();
            this.NetworkNode.RemoveLevelMonitorModule(
                Int32.Parse(this.NodeID));
        }
        #endregion
        #endregion "Node Level Monitoring"

        // The names the file converters use for the meter properties.
        public const string PROP_PEAK_HOLD = PropPeakHold;
        public const string PROP_LEVEL_METER = PropLevelMeter;
        public const string PROP_METER_TYPE = PropMeterType;
        public const string PROP_CHANNEL = PropChannel;
    }
}
