/*
 * Models one input channel of a DSP device as a node on the canvas. It keeps per-channel
 * properties such as level, mute, gain, type, phantom power and input source. It turns them into a
 * comma-separated net-list whose field order depends on TypeNumber, the owner device and
 * IoCardType, and DeserializeNetList reads values back in that same order. OnPropertyValueChanged
 * keeps gain and type consistent and refreshes the title, port shape and property grid. The
 * IoCardType setter decides which properties the grid shows, and Paint draws a level indicator
 * beside the first right-hand port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using Norvivex.LegoLib;
using Norvivex.Creator.ExpansionCards;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;
using InputSourceType = Norvivex.Creator.Nodes.NetworkNode.InputSourceType;
using DigitalCardType = Norvivex.Creator.Nodes.NetworkNode.DigitalCardType;
namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Represents a network input node (i.e. Analog, Digital, etc) shown in a CDES document.
	/// </summary>
	public class Input : IONode, ISoIPAddressible, ISoIPObject, IOwnable
	{
		#region Constants

		#region Property Names

		/// <summary>
		/// Keys used with GetProperty, FindProperty and the indexer. PROP_MUTE and
		/// PROP_INPUT_SOURCE are sometimes matched with StartsWith, so any property whose name
		/// begins with them takes the same path.
		/// </summary>
		public const string PROP_LEVEL = "level";
		public const string PROP_MUTE = "mute";
		public const string PROP_INPUT_SOURCE = "inputSource";
		public const string PROP_TYPE = "type";
		public const string PROP_GAIN = "gain";
		public const string PROP_PHANTOMPWR = "phantomPwr";
		public const string PROP_LEVEL_METER = "levelMeter";
		public const string PROP_OUT_LABEL = "outName";
		#endregion

		#endregion

		#region Enumerations
		/// <summary>
		/// Written to the net-list as "L" or "M".
		/// </summary>
		public enum InputType
		{
			Line,
			Mic,
		}

		/// <summary>
		/// Declaration order is ascending dB, and OnPropertyValueChanged depends on it: it compares
		/// gain values with &lt; and &gt;. The net-list form is the dB figure as text, such as
		/// "42.0".
		/// </summary>
		[TypeConverter(typeof(Converters.GainTypeConverter))]
		public enum GainType
		{
			_0dB,
			_14dB,
			_24dB,
			_42dB,
			_48dB,
			_54dB,
			_64dB,
		}
		/// <summary>
		/// Same role as GainType but with 32 and 44 dB steps instead of 42 and 48. A GainType-typed
		/// property is parsed into this enum when FromRedline() is true.
		/// </summary>
		[TypeConverter(typeof(Converters.RedlineGainTypeConverter))]
		public enum RedlineGainType
		{
			_0dB,
			_14dB,
			_24dB,
			_32dB,
			_44dB,
			_54dB,
			_64dB,
		}
		/// <summary>
		/// Declared from the largest value to the smallest. The net-list text carries only the
		/// number, so _24dBu is written as "24.0".
		/// </summary>
		[TypeConverter(typeof(Converters.PadTypeConverter))]
		public enum PadType
		{
			_24dBu,
			_12dBu,
			_4dBu,
			_0dBu,
		}
		#endregion

		#region Main
		/// <summary>
		/// Constructor. Sets the name prefix of the output port labels.
		/// </summary>
		public Input()
			: base()
		{
			RightPropNamePrefix = PROP_OUT_LABEL;

		}
		protected override void InitializeSubNode()
		{
			base.InitializeSubNode();
			// Runs after the base set-up so the right port's drawing matches the stored mute value
			// from the start.
			UpdatePortShape();
		}
		/// <summary>
		/// Sets up the banner defualt colors. Note that the banner colors can be 
		/// additionally changed at the instance level in the XML file on the block label.
		/// </summary>
		public override void SetTitleBannerColor()
		{
			// Redline and Inferno owners get the same green banner with black text. Any other
			// owner keeps whatever colors the base applied.
			if (OwnerDSP.IsRedline())
			{
				SetTitleBackgroundColor(Color.LawnGreen);
				SetTitleTextColor(Color.Black);
			}
			if (OwnerDSP.IsInferno())
			{
				SetTitleBackgroundColor(Color.LawnGreen);
				SetTitleTextColor(Color.Black);
			}
		}
		/// <summary>
		/// Decides which gain table DeserializePropertyValueFromNetList uses for GainType
		/// properties.
		/// </summary>
		private bool FromRedline()
		{
			return (OwnerDSP.IsRedline() || OwnerDSP.IsInferno());
		}
		
		public double GetGainSliderValue()
		{
			// A muted channel reports -200.0 whatever its stored level is.
			if ((bool)GetProperty(PROP_MUTE).GetValue()) { return -200.0; }
			return (double)GetProperty(PROP_LEVEL).GetValue();
		}

		/// <summary>
		/// Returns a properties form specific to this block type.
		/// </summary>
		/// <returns>The newly constructed properties form.</returns>
		protected override AbstractForm CreateNodeForm()
		{
			// A Gonzo owner shows its own composite form, and returning null means no per-node
			// form opens. An ESP owner does the same only when it has an expansion card manager
			// and ShowCompositeInputForm reports true. Every other case gets an InputForm.
			if (OwnerDSP is Gonzo)
			{
				((Gonzo)OwnerDSP).ShowCompositeInputForm();
				return null;
			}
			else if (OwnerDSP is ESP)
			{
				ESP esp = OwnerDSP as ESP;
				if (OwnerDSP.expansionCardManager != null && esp.ShowCompositeInputForm(this)) { return null; }
				else { return new InputForm(this); }
			}
			return new InputForm(this);
		}
		public void TransferDanteSubscriptions()
		{
			// Copies the current subscription into the power-on subscription. The grid is then
			// refreshed so the new value shows at once.
			CreatorProperty from = GetProperty(ListenerStream.PROP_SUBSCRIPTION);
			GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION).SetValue(from.GetValue());
			IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
		}
		#endregion
		#region NetworkNode Overriden Methods
		public override String SerializeNetList(CreatorProperty property, object val)
		{
			// A hidden input tied to an audio stream lets the stream produce the text. On a
			// PowerShareX Gonzo, input-source properties yield an empty string.
			if (!Visible && AudioStream != null)
			{
				return AudioStream.SerializeNetList(property, val, this);
			}
			else if (OwnerDSP is Gonzo && ((Gonzo)OwnerDSP).IsPowerShareX && property.Name.StartsWith(PROP_INPUT_SOURCE))
			{
				//powershareX specific case.

				return string.Empty;
			}
			return base.SerializeNetList(property, val);
		}
		/// <summary>
		/// Field order must match DeserializeNetList. For TypeNumber 0 on IN4OUT4, IN4OUT4_NEW,
		/// STD4INS2 or IN4_STD the order is type, gain, level, mute, phantom, for example
		/// "M,42.0,…"; other cards emit only level and mute.
		/// </summary>
		public override String SerializeNetList(CreatorPropertyCollection properties)
		{
			String netList = "";
			if (TypeNumber == 0)
			{
				if ((IoCardType == IOCardType.IN4OUT4) || (IoCardType == IOCardType.IN4OUT4_NEW) || (IoCardType == IOCardType.STD4INS2) || (IoCardType == IOCardType.IN4_STD))
				{
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE)) + ",");
				}
				if ((IoCardType == IOCardType.IN4OUT4) || (IoCardType == IOCardType.IN4OUT4_NEW) || (IoCardType == IOCardType.STD4INS2) || (IoCardType == IOCardType.IN4_STD))
				{
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",");
				}
				netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_LEVEL)) + ",");
				netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",");
				if ((IoCardType == IOCardType.IN4OUT4) || (IoCardType == IOCardType.IN4OUT4_NEW) || (IoCardType == IOCardType.STD4INS2) || (IoCardType == IOCardType.IN4_STD))
				{
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_PHANTOMPWR)) + ",");
				}
			}
			else if (TypeNumber == 1)
			{
				netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",");
				netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",");
				// For TypeNumber 1 the input source is written only when the owner is not a
				// PowerShareX Gonzo. The flag only controls whether the power-on Dante
				// subscription is appended. It is cleared only for a PowerShareX Gonzo whose
				// source is Digital.
				bool serializeInputSource = true;
				if (OwnerDSP is Gonzo && ((Gonzo)OwnerDSP).IsPowerShareX == true)
				{
					CreatorProperty inputSourceProp = FindProperty(properties, PROP_INPUT_SOURCE);
					if (inputSourceProp != null && (NetworkNode.InputSourceType)inputSourceProp.Value == NetworkNode.InputSourceType.Digital)
					{
						//a trick to not serialize the input source if it is Digital for powershareX.
						serializeInputSource = false;
					}
				}
				else
				{
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_SOURCE)) + ",");
				}
				if (serializeInputSource == true)
				{
					CreatorProperty danteSubscriptionProperty = FindProperty(properties, ListenerStream.PROP_POWER_ON_SUBSCRIPTION);
					// The subscription field is added only when the collection holds that
					// property. DeserializeNetList does not read it back for this type.
					if (danteSubscriptionProperty != null)
					{
						netList += (SerializePropertyValueToNetList(danteSubscriptionProperty) + ",");
					}
				}
			}
			else if (TypeNumber == 2)
			{
				ESP esp = OwnerDSP as ESP;
				// CSP devices with IN2 or IN4 cards send only level and mute. Every other
				// TypeNumber 2 case sends a fixed "L" marker, then gain, level, mute and phantom
				// power.
				if (esp != null && esp.IsCspDevice() && ((IoCardType == IOCardType.IN2) || (IoCardType == IOCardType.IN4)))
				{
					//CSP-3.0/6.0's 2-channel and 4-channel inputs.
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_LEVEL)) + ",");
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",");
				}
				else
				{
					//Non-CSP, modern ESP
					netList += "L,";  //Type is now ALWAYS Line.  Not dependant on Gain level.
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",");
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_LEVEL)) + ",");
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",");
					netList += (SerializePropertyValueToNetList(FindProperty(properties, PROP_PHANTOMPWR)) + ",");
				}
			}

			// Drops the final comma. A TypeNumber outside 0–2 writes no fields and returns "".
			if (netList.EndsWith(","))
			{
				netList = netList.Remove(netList.Length - 1, 1);
			}
			return netList;
		}

		/// <summary>
		/// Values are consumed left to right through valueIndex, in SerializeNetList's order. A
		/// list shorter than the expected field count makes propValues[valueIndex] throw
		/// IndexOutOfRangeException.
		/// </summary>
		public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
		{
			// A null list leaves every property unchanged.
			if (propValuesNetList == null) { return; }
			int valueIndex = 0;
			String[] propValues = propValuesNetList.Split(',');
			CreatorProperty prop = null;
			if (TypeNumber == 0)
			{
				if ((IoCardType == IOCardType.IN4OUT4) || (IoCardType == IOCardType.IN4OUT4_NEW) || (IoCardType == IOCardType.STD4INS2) || (IoCardType == IOCardType.IN4_STD))
				{
					prop = FindProperty(properties, PROP_TYPE);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;
				}

				if ((IoCardType == IOCardType.IN4OUT4) || (IoCardType == IOCardType.IN4OUT4_NEW) || (IoCardType == IOCardType.STD4INS2) || (IoCardType == IOCardType.IN4_STD))
				{
					prop = FindProperty(properties, PROP_GAIN);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;
				}

				prop = FindProperty(properties, PROP_LEVEL);
				prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
				valueIndex++;

				prop = FindProperty(properties, PROP_MUTE);
				prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
				valueIndex++;

				if ((IoCardType == IOCardType.IN4OUT4) || (IoCardType == IOCardType.IN4OUT4_NEW) || (IoCardType == IOCardType.STD4INS2) || (IoCardType == IOCardType.IN4_STD))
				{
					prop = FindProperty(properties, PROP_PHANTOMPWR);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;
				}
			}
			else if (TypeNumber == 1)
			{
				prop = FindProperty(properties, PROP_GAIN);
				prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
				valueIndex++;

				prop = FindProperty(properties, PROP_MUTE);
				prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
				valueIndex++;

				if (!(OwnerDSP is Gonzo) || ((Gonzo)OwnerDSP).IsPowerShareX == false)
				{
					prop = FindProperty(properties, PROP_INPUT_SOURCE);
					// With only two fields ("gain,mute") the input source keeps its current value.
					if (propValues.Length > 2)
					{
						prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
						valueIndex++;
					}
				}
			}
			else if (TypeNumber == 2)
			{
				ESP esp = OwnerDSP as ESP;
				// A CSP device with IN2 or IN4 reads level and mute and returns. A CSP with any
				// other card falls through to the modern layout below.
				if (esp != null && esp.IsCspDevice())
				{
					//CSP
					if ((IoCardType == IOCardType.IN2) || (IoCardType == IOCardType.IN4))
					{
						//CSP-3.0/6.0's 2-channel and 4-channel inputs.
						prop = FindProperty(properties, PROP_LEVEL);
						prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
						valueIndex++;

						prop = FindProperty(properties, PROP_MUTE);
						prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
						valueIndex++;

						return;
					}
				}

				//Ignore the @L/@H value.  This is no longer relevant.
				valueIndex++;

				//Non-CSP, modern ESP
				{
					// Field 0, the type marker, has already been skipped, so for "L,24.0,a,b,c"
					// gain comes from "24.0", then level, mute and phantom power follow in that
					// order.
					prop = FindProperty(properties, PROP_GAIN);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;

					prop = FindProperty(properties, PROP_LEVEL);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;

					prop = FindProperty(properties, PROP_MUTE);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;

					prop = FindProperty(properties, PROP_PHANTOMPWR);
					prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[valueIndex]));
					valueIndex++;
					return;
				}
			}
		}

		/// <summary>
		/// SlotIndex and PinIndex are zero-based and printed one-based, so slot 1, pin 2 gives
		/// "SLOT2&gt;3".
		/// </summary>
		public override string SerializeNetList()
		{
			string txt = "SLOT" + (SlotIndex + 1) + ">" + (PinIndex + 1);
			return txt;
		}

		/// <summary>
		/// Picks the encoder by the runtime type of val, not by the property's declared type.
		/// Values of other types go to the base, and a null property yields "".
		/// </summary>
		public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
		{
			if (property == null) { return ""; }

			string netListVal;
			if (val is InputType) { netListVal = SerializeInputTypeToNetListString((InputType)val); }
			else if (val is GainType) { netListVal = SerializeGainTypeToNetListString((GainType)val); }
			else if (val is RedlineGainType) { netListVal = SerializeRedlineGainTypeToNetListString((RedlineGainType)val); }
			else if (val is NetworkNode.InputSourceType) { netListVal = SerializeInputSourceToNetListString((NetworkNode.InputSourceType)val); }
			else if (val is PadType) { netListVal = SerializePadTypeToNetListString((PadType)val); }
			else { netListVal = base.SerializePropertyValueToNetList(property, val); }
			return netListVal;
		}
		/// <summary>
		/// Picks the decoder by the property's declared type. A parse failure is logged and null is
		/// returned. On Redline or Inferno a GainType property receives a RedlineGainType value.
		/// </summary>
		public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
		{
			if (property == null || netListVal == null) { return null; }
			object objVal = null;
			if (property.PropertyType == typeof(InputType)) { try { objVal = DeerializeInputTypeFromNetListString(netListVal); } catch (Exception e) { ApplicationLog.Error(e); } }
			else if (property.PropertyType == typeof(GainType))
			{
				if (FromRedline()) { try { objVal = DeserializeRedlineGainTypeFromNetListString(netListVal); } catch (Exception e) { ApplicationLog.Error(e); } }
				else { try { objVal = DeserializeGainTypeFromNetListString(netListVal); } catch (Exception e) { ApplicationLog.Error(e); } }
			}
			else if (property.PropertyType == typeof(NetworkNode.InputSourceType)) { try { objVal = DeserializeInputSourceTypeFromNetListString(netListVal); } catch (Exception e) { ApplicationLog.Error(e); } }
			else if (property.PropertyType == typeof(PadType)) { try { objVal = DeserializePadTypeFromNetListString(netListVal); } catch (Exception e) { ApplicationLog.Error(e); } }
			else { objVal = base.DeserializePropertyValueFromNetList(property, netListVal); }
			return objVal;
		}
		#endregion
		#region Main/Sub Serialization/Deserialization for specific types
		//=================================================
		// Main/Sub Serialization/Deserialization for specific types
		//===================================================
		#region InputType
		private static String SerializeInputTypeToNetListString(InputType type)
		{
			// A value outside the enum gives "".
			switch (type)
			{
				case InputType.Line: return "L";
				case InputType.Mic: return "M";
				default: return "";
			}
		}
		/// <summary>
		/// Matching is exact and case-sensitive. Any other text throws, and
		/// DeserializePropertyValueFromNetList catches and logs it.
		/// </summary>
		private static InputType DeerializeInputTypeFromNetListString(String netListVal)
		{
			switch (netListVal)
			{
				case "L":
					return InputType.Line;
				case "M":
					return InputType.Mic;
				default: throw new Exception("Deserialize error: " + netListVal);
			}
		}
		#endregion
		#region GainType
		private static String SerializeGainTypeToNetListString(GainType type)
		{
			switch (type)
			{
				case GainType._0dB: return "0.0";
				case GainType._14dB: return "14.0";
				case GainType._24dB: return "24.0";
				case GainType._42dB: return "42.0";
				case GainType._48dB: return "48.0";
				case GainType._54dB: return "54.0";
				case GainType._64dB: return "64.0";
				default: return "";
			}
		}
		private static GainType DeserializeGainTypeFromNetListString(String netListVal)
		{
			// double.Parse uses the invariant culture and throws on empty or non-numeric text;
			// "14.0" and "14" both map to the same step.
			double netListValD = double.Parse(netListVal, CultureInfo.InvariantCulture);
			// Exact comparison works because every step is a whole number, so "42" and "42.0" both
			// give _42dB, while "41.5" throws.
			if (netListValD == 0) { return GainType._0dB; }
			else if (netListValD == 14) { return GainType._14dB; }
			else if (netListValD == 24) { return GainType._24dB; }
			else if (netListValD == 42) { return GainType._42dB; }
			else if (netListValD == 48) { return GainType._48dB; }
			else if (netListValD == 54) { return GainType._54dB; }
			else if (netListValD == 64) { return GainType._64dB; }
			throw new Exception("Deserialize error: " + netListVal);
		}
		#endregion
		#region RedlineGainType
		public static String SerializeRedlineGainTypeToNetListString(RedlineGainType type)
		{
			switch (type)
			{
				// Encoded like GainType, so "32.0" and "44.0" exist only in this table.
				case RedlineGainType._0dB: return "0.0";
				case RedlineGainType._14dB: return "14.0";
				case RedlineGainType._24dB: return "24.0";
				case RedlineGainType._32dB: return "32.0";
				case RedlineGainType._44dB: return "44.0";
				case RedlineGainType._54dB: return "54.0";
				case RedlineGainType._64dB: return "64.0";
				default: return "";
			}
		}
		private static RedlineGainType DeserializeRedlineGainTypeFromNetListString(String netListVal)
		{
			double netListValD = double.Parse(netListVal, CultureInfo.InvariantCulture);
			if (netListValD == 0) { return RedlineGainType._0dB; }
			else if (netListValD == 14) { return RedlineGainType._14dB; }
			else if (netListValD == 24) { return RedlineGainType._24dB; }
			else if (netListValD == 32) { return RedlineGainType._32dB; }
			else if (netListValD == 44) { return RedlineGainType._44dB; }
			else if (netListValD == 54) { return RedlineGainType._54dB; }
			else if (netListValD == 64) { return RedlineGainType._64dB; }
			throw new Exception("Deserialize error: " + netListVal);
		}
		#endregion
		#region PadType
		private static String SerializePadTypeToNetListString(PadType type)
		{
			switch (type)
			{
				// The enum carries its magnitude in the text only, for example _12dBu becomes
				// "12.0".
				case PadType._0dBu: return "0.0";
				case PadType._4dBu: return "4.0";
				case PadType._12dBu: return "12.0";
				case PadType._24dBu: return "24.0";

				default: return "";
			}
		}
		private PadType DeserializePadTypeFromNetListString(String netListVal)
		{
			// Parses with the invariant culture. A value other than 0, 4, 12 or 24 throws.
			double netListValD = double.Parse(netListVal, CultureInfo.InvariantCulture);
			if (netListValD == 0) { return PadType._0dBu; }
			else if (netListValD == 4) { return PadType._4dBu; }
			else if (netListValD == 12) { return PadType._12dBu; }
			else if (netListValD == 24) { return PadType._24dBu; }
			throw new Exception("Deserialize error: " + netListVal);
		}
		#endregion
		#region InputSourceType
		private static String SerializeInputSourceToNetListString(NetworkNode.InputSourceType type)
		{
			switch (type)
			{
				// Analog is written as "F" and Digital as "O".
				case InputSourceType.Analog: return "F";

				case InputSourceType.Digital: return "O";

				default: return "";
			}
		}

		private NetworkNode.InputSourceType DeserializeInputSourceTypeFromNetListString(String netListVal)
		{
			// Accepts both the enum names and the one-letter codes, so "Analog" and "F" both give
			// Analog.
			switch (netListVal)
			{
				case "Analog":
				case "F":
					return InputSourceType.Analog;
				case "Digital":
				case "O":
					return InputSourceType.Digital;
				default: throw new Exception("Deserialize error: " + netListVal);
			}
		}
		#endregion

		#endregion

		public void SetDanteSubscription(string val)
		{
			// The text is parsed with the property's own type rules. A node without this property
			// ignores the call.
			CreatorProperty prop = GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION);
			if (prop != null)
				prop.SetValue(DeserializePropertyValueFromNetList(prop, val));
		}
		/// <summary>
		/// When a property value changes, keeps the dependent properties, the title
		/// and the port shape in line with the new value.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event arguments.</param>
		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			// The base handler runs first, then this node's follow-up for the changed property.
			base.OnPropertyValueChanged(sender, args);

			if (args == null || args.Property == null)
				return;

			if (args.Property.Name.StartsWith(PROP_MUTE))
			{
				// A mute change redraws the port only when the event asks for it.
				if (args.RefreshPortShape) { UpdatePortShape(); }
				return;
			}
			//============================================================
			//============================================================
			else if (args.Property.Name == PROP_TYPE)
			{
				// Changing type clamps gain into the type's range. Line caps gain at 24 dB; Mic
				// raises it to at least 42 dB, or 32 dB on TypeNumber 2. Example: switching to
				// Line at 48 dB sets gain to 24 dB. The clamped gain leads the gain branch below
				// to the same type, so a re-entry settles.
				if (TypeNumber == 0)
				{
					if ((InputType)this[PROP_TYPE] == InputType.Line && (GainType)this[PROP_GAIN] > GainType._24dB)
					{
						this[PROP_GAIN] = GainType._24dB;
					}
					else if ((InputType)this[PROP_TYPE] == InputType.Mic && (GainType)this[PROP_GAIN] < GainType._42dB)
					{
						this[PROP_GAIN] = GainType._42dB;
					}
				}
				else if (TypeNumber == 2)
				{
					if ((InputType)this[PROP_TYPE] == InputType.Line && (RedlineGainType)this[PROP_GAIN] > RedlineGainType._24dB)
					{
						this[PROP_GAIN] = RedlineGainType._24dB;
					}
					else if ((InputType)this[PROP_TYPE] == InputType.Mic && (RedlineGainType)this[PROP_GAIN] < RedlineGainType._32dB)
					{
						this[PROP_GAIN] = RedlineGainType._32dB;
					}
				}
				return;
			}
			//============================================================
			//============================================================
			else if (args.Property.Name == PROP_GAIN)
			{
				// Gain decides type: anything above 24 dB means Mic, otherwise Line. Example:
				// _42dB gives Mic and _14dB gives Line. TypeNumber 2 reads gain as
				// RedlineGainType.
				if (TypeNumber == 0)
				{
					if ((GainType)this[PROP_GAIN] > GainType._24dB) { this[PROP_TYPE] = InputType.Mic; }
					else { this[PROP_TYPE] = InputType.Line; }
				}
				else if (TypeNumber == 2)
				{
					if ((RedlineGainType)this[PROP_GAIN] > RedlineGainType._24dB) { this[PROP_TYPE] = InputType.Mic; }
					else { this[PROP_TYPE] = InputType.Line; }
				}
				return;
			}
			else if (args.Property.Name == PROP_INPUT_SOURCE && TypeNumber == 1)
			{//If the source is Digital, the gain property should be readonly
				// For TypeNumber 1 the title is rebuilt first, and gain becomes read-only while
				// the source is Digital. The source itself becomes read-only when the owner's
				// digitalCard is None.
				UpdateTitleText();

				NetworkNode.InputSourceType type = (NetworkNode.InputSourceType)args.NewValue;
				GetProperty(PROP_GAIN).ReadOnly = (type == InputSourceType.Digital);

				if (OwnerDSP != null)
                {
					NetworkNode.DigitalCardType digitalCardType = (NetworkNode.DigitalCardType)OwnerDSP["digitalCard"];
					if (digitalCardType == DigitalCardType.None)
					{
						GetProperty(PROP_INPUT_SOURCE).ReadOnly = true;
					}
					else { GetProperty(PROP_INPUT_SOURCE).ReadOnly = false; }

					IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
				}
				Gonzo gonzo = OwnerDSP as Gonzo;
				if (gonzo != null)
				{
					// A Gonzo owner also redraws this input's port graphic to match the new
					// source.
					gonzo.UpdatePortGraphic(this);
				}
			}
		}
		/// <summary>
		/// Copies the passed properties to this nodes property list.
		/// Involves a property exchange, including event notifications and command stack entries.
		/// </summary>
		/// <param name="fromCol">Properties to copy.</param>
		/// <param name="labelCopy">If true, include the custom channel label.</param>
		public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
		{
			// A null collection copies nothing.
			if (fromCol == null)
				return;
			foreach (CreatorProperty fromProp in fromCol)
			{
				CreatorProperty prop = GetProperty(fromProp.Name);
				// Only properties marked AllowCopy are copied, plus the trigger label when
				// labelCopy is true. On a Gonzo owner, input source is skipped without a digital
				// card, and gain is skipped on PowerShareX.
				if (prop != null && (prop.AllowCopy || (prop.Name == PropTriggerLabel && labelCopy)))
				{
					//powershareX specific case: need to prevent these properties from being applied.
					if (OwnerDSP is Gonzo)
					{
						if (prop.Name == PROP_INPUT_SOURCE)
						{
							if ((NetworkNode.DigitalCardType)OwnerDSP["digitalCard"] == DigitalCardType.None)
							{
								continue;
							}
						}
						else if (OwnerDSP.IsPowerShareX && prop.Name == PROP_GAIN)
						{
							continue;
						}
					}
					//otherwise, do conventional things.
					prop.CopyFrom(fromProp);
				}
			}
			// Reassigning the same value runs the setter again, which reapplies the browsable and
			// read-only flags for the card.
			IoCardType = IoCardType;//force property creation if the type changes
		}

		public override void UpdatePortShape()
		{
			// Only right-hand port 0 shows the mute state. The network node is then asked to
			// refresh its own ports.
			ChangePortMute(PortAlign.RIGHT, 0, this.Mute);

			if (NetworkNode != null) { NetworkNode.UpdatePortShape(); }
		}

		public override String CreateTitleText()
		{
			// Gonzo titles show the source. Other nodes combine slot, title text and pin, so
			// SlotIndex 0, PinIndex 3 and text "In" give "SLOT1  In4".
			if (OwnerDSP is Gonzo)
			{
				if ((NetworkNode.InputSourceType)GetProperty(PROP_INPUT_SOURCE).GetValue() == InputSourceType.Analog) { return "Analog In"; }
				else { return "Digital In"; }
			}
			else if (NodeInfo.TitleInfo != null)
			{
				return "SLOT" + (SlotIndex + 1) + "  " + NodeInfo.TitleInfo.Text + (PinIndex + 1);
			}
			else
				return base.CreateTitleText();
		}
		public override bool CanProgram()
		{
			// Hidden nodes and nodes not allowed in a parameter set cannot be programmed.
			return (Visible && this.AllowAddToParameterSet);
		}
		#region Drawing

		public override void Paint(System.Drawing.Graphics g, GoView view)
		{
			base.Paint(g, view);
			// UsbRx nodes keep the base painting but get no level indicator.
			if(this is Norvivex.Creator.Nodes.UsbRx) { return; }
			RectangleF portBaseBounds = GetPortBaseBounds();
			// Gonzo owners draw the indicator 9 pixels lower.
			float top = portBaseBounds.Top + ((OwnerDSP is Gonzo) ? 9 : 0);
			float left = portBaseBounds.Left + 5;

			int outerSize = 13;
			int innerSize = 9;

			Brush brush = new SolidBrush(Color.White);
			SizeF outerEllipse = new SizeF(outerSize, outerSize);
			int bottomSpacingCount = 0;
			int[] spacingArray = GetPortSpacingArray(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT);
			if (spacingArray != null && spacingArray.Length > 0)
			{
				// Each unit of the first right-side spacing entry moves the indicator down 16
				// pixels, so an entry of 2 moves it 32.
				bottomSpacingCount = bottomSpacingCount + spacingArray[0];
			}
			PointF outerPos = new PointF(left, top + bottomSpacingCount * 16);

			g.FillEllipse(brush, new RectangleF(outerPos, outerEllipse));

			brush = new SolidBrush(LevelColor);
			SizeF innerEllipse = new SizeF(innerSize, innerSize);
			// Centres the 9-pixel inner circle in the 13-pixel outer one, an inset of (13-9)/2 = 2
			// pixels on each axis.
			outerPos = new Point((int)outerPos.X + ((outerSize - innerSize) / 2), (int)outerPos.Y + ((outerSize - innerSize) / 2));
			g.FillEllipse(brush, new RectangleF(outerPos, innerEllipse));
		}
		#endregion
		#region IONode
		public Boolean Mute
		{
			get { return (Boolean)this[PROP_MUTE]; }
		}

		public override NetworkNode.IOCardType IoCardType
		{
			get { return base.IoCardType; }
			set
			{
				// The base stores the card type first, then the grid flags are chosen.
				// Variable-analog cards show type, gain and phantom power. Summit D and
				// PowerShareX hide gain and both subscriptions, and PowerShareX also makes input
				// source read-only.
				base.IoCardType = value;
				if (ExpansionCards.ExpansionCardFactory.Instance.IsVariableAnalog(IoCardType))
				{
					SetPropertyBrowsable(PROP_TYPE, true);
					SetPropertyBrowsable(PROP_GAIN, true);
					SetPropertyBrowsable(PROP_PHANTOMPWR, true);
				}
				else if (this.OwnerDSP.IsSummitD || this.OwnerDSP.IsPowerShareX)
				{
					SetPropertyBrowsable(PROP_TYPE, true);
					SetPropertyBrowsable(PROP_GAIN, false);
					SetPropertyBrowsable(PROP_PHANTOMPWR, true);
					SetPropertyBrowsable(ListenerStream.PROP_POWER_ON_SUBSCRIPTION, false);
					SetPropertyBrowsable(ListenerStream.PROP_SUBSCRIPTION, false);
					if (OwnerDSP.IsPowerShareX)
					{
						SetPropertyReadOnly(PROP_INPUT_SOURCE, true);
					}
				}
				else
				{
					// IN2_STD is listed here for browsing, though the TypeNumber 0 net-list code
					// does not include it among the cards that carry type, gain and phantom
					// fields.
					switch (IoCardType)
					{
						case IOCardType.STD4INS2:
						case IOCardType.IN4OUT4:
						case IOCardType.IN4OUT4_NEW:
						case IOCardType.IN4_STD:
						case (IOCardType.IN2_STD):
							SetPropertyBrowsable(PROP_TYPE, true);
							SetPropertyBrowsable(PROP_GAIN, true);
							SetPropertyBrowsable(PROP_PHANTOMPWR, true);
							break;
						default:
							SetPropertyBrowsable(PROP_TYPE, false);
							SetPropertyBrowsable(PROP_GAIN, false);
							SetPropertyBrowsable(PROP_PHANTOMPWR, false);
							break;
					}
				}
			}
		}
		#endregion

		#region ISoIPAddressible Members

		int ISoIPAddressible.SoIPChannelIndex
		{
			get
			{
				// Uses the owner's channel mapping when an owner exists, otherwise NetworkNode's
				// default mapping with the same arguments.
				if (OwnerDSP != null)
					return OwnerDSP.ComputeInputChannel(this.IoCardType, this.SlotIndex, this.PortIndex, this.PinIndex);
				else
					return NetworkNode.ComputeDefaultInputChannel(this.IoCardType, this.SlotIndex, this.PortIndex, this.PinIndex);
			}
		}

		int ISoIPAddressible.SoIPSlotIndex
		{
			get
			{
				// Same pattern as SoIPChannelIndex, passing false as the first argument to both
				// slot computations.
				if (OwnerDSP != null)
					return OwnerDSP.ComputeSlotIndex(false, this.IoCardType, this.SlotIndex, this.PortIndex, this.PinIndex);
				else
					return NetworkNode.ComputeDefaultSlotIndex(false, this.IoCardType, this.SlotIndex, this.PortIndex, this.PinIndex);
			}
		}
		#endregion
	}
}
