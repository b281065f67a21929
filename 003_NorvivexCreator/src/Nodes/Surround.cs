/*
 * Models an eight-channel surround block as a diagram node: it draws one level LED per channel and
 * turns its settings into net-list text and back again. SerializeNetList(properties) and
 * DeserializeNetList share one fixed 18-field, comma-separated order, so a change to one must be
 * made in the other. Single-property updates take the form "SLOTn>index=value", and
 * SerializeNetListTriggerActionLink emits trigger, action and link-table entries for the
 * typeOfInput and roomType properties. Going online sets startPortIndex, which SetInputLevelColor
 * uses to map port indexes to levelColors. Master gain changes move all eight input levels, with
 * the clipped remainders carried in diffList.
 */
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using Norvivex.Creator.Config;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Nodes.Shared;
using System.Collections;
using Norvivex.Creator.Nodes.Editor.Views;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Nodes.Logic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    public class Surround : IONode
    {        
        /// <summary>
        /// Every X offset is 6, so the eight LEDs sit in one column; only the Y offsets below
        /// differ.
        /// </summary>
        const float LED_LOC_X_L   = 6f;
        const float LED_LOC_X_R   = 6f;
        const float LED_LOC_X_LS  = 6f;
		const float LED_LOC_X_RS  = 6f;
		const float LED_LOC_X_C   = 6f;
		const float LED_LOC_X_LFE = 6f;
		const float LED_LOC_X_BSL = 6f;
		const float LED_LOC_X_BSR = 6f;

		/// <summary>
		/// The Y offsets step by 16 from 22 to 134, in the order L, R, Ls, Rs, C, LFE, BSL, BSR.
		/// This order matches the levelColors indexes 0 to 7.
		/// </summary>
		protected const float LED_LOC_Y_L   = 22f;
		protected const float LED_LOC_Y_R   = 38f;
		protected const float LED_LOC_Y_LS  = 54f;
		protected const float LED_LOC_Y_RS  = 70f;
		protected const float LED_LOC_Y_C   = 86f;
		protected const float LED_LOC_Y_LFE = 102f;
		protected const float LED_LOC_Y_BSL = 118f;
		protected const float LED_LOC_Y_BSR = 134f;

		/// <summary>
		/// These are property keys. The eight level properties are built as PROP_INPUT_LEVEL plus 1
		/// to 8, for example "inputLevel3".
		/// </summary>
		public const string PROP_INPUT_SELECT  = "inputSelect";
		public const string PROP_OUTPUT_FORMAT = "outputFormat";
		public const string PROP_TYPE_OF_INPUT = "typeOfInput";
		public const string PROP_ROOM_TYPE     = "roomType";
		public const string PROP_INPUT_LEVEL   = "inputLevel";
		public const string PROP_SYSTEM_TUNING = "systemTuning";
		public const string PROP_PLAYBACK_SOURCE  = "playbackSource";
		public const string PROP_PLAYBACK_CHANNEL = "playbackChannel";
		public const string PROP_MUTE         = "mute";
		public const string PROP_X_CURVE      = "xCurve";
		public const string PROP_STATUS_NODE_LIST    = "statusNodeList";
		public const string PROP_STATUS_PNLOBJ_LIST  = "statusPanelObjectList";
		public const string PROP_MASTER_GAIN  = "masterGain";
		public const string PROP_MASTER_MUTE  = "masterMute";
		/// <summary>
		/// Members run from 0 to 13 in declaration order. The trigger code skips any converted
		/// value below NO_SIGNAL.
		/// </summary>
		[TypeConverter(typeof(SurroundTypeOfInputConverter))]
		public enum TypeOfInput
		{
			NO_SIGNAL = 0,
			PCM16,
			DD51,
			DTS51,
			ES61M,
			ES61D,
			DD10,
			DD20,
			DTS10,
			DTS20,
			DTS21,
			DTS30,
			DTS40,
            DTS50
		}
		public enum OutputFormat
		{
			NorvivexDecorder = 0
		}
		public enum XCurve
		{
			On = 0,
			Off,
			Auto
		}
		[TypeConverter(typeof(SurroundPlaybackSourceConverter))]
		public enum PlaybackSource
		{
			SourceLeft = 0,
			SourceLR,
			SourceCenter,
			PinkNoise
		}
		/// <summary>
		/// The numeric values do not follow declaration order. The net-list serializers switch on
		/// the member, so the numbers never reach the net-list text through this class.
		/// </summary>
		public enum PlaybackChannel
		{
			Left   = 0,
			Right  = 2,
			Ls     = 6,
			Rs     = 3,
			Center = 1,
			LFE    = 7,
			Bsl    = 5,
			Bsr    = 4
		}
		public enum InputSelect
		{
			Optical = 0,
			Coaxial
		}

		public enum RoomType
		{
			Small = 0,
			Large,
			None
		}

		/// <summary>
		/// Holds one colour per channel, indexed 0 to 7 in the Paint order. Every entry is reset to
		/// white when the node goes offline.
		/// </summary>
		private Color[] levelColors = new Color[] { Color.White, Color.White, Color.White, Color.White,
													Color.White, Color.White, Color.White, Color.White };

		/// <summary>
		/// The loop adds eight boxed doubles. The constructor's capacity argument does not add
		/// items, and ChangeGains unboxes each entry with a (double) cast, so an int 0 would fail
		/// there.
		/// </summary>
		public Surround()
			: base()
		{
			// While this is false, master gain changes are ignored by OnPropertyValueChanged.
			MasterGainActive = false;
			AllowAddToTimer = false;
			diffList = new ArrayList(channelCount);
			for (int i = 0; i < channelCount; i++)
			{
				diffList.Add((double)0);
			}
		}

		/// <summary>
		/// Returns the fixed channel count of 8.
		/// </summary>
		public int ChannelCount()
		{
			return channelCount;
		}

		protected override AbstractForm CreateNodeForm()
		{
			return new SurroundForm(this);
		}

		protected override void InitializeSubNode()
		{
			// Applies the initial mute shape to the right ports and then refreshes the owner DSP.
			UpdatePortShape();
		}

		/// <summary>
		/// Maps a left port index to a channel index and stores the colour. With no expansion card
		/// manager, the port index is offset by startPortIndex. For example, startPortIndex 16 and
		/// port 19 give channel 3 (Rs). Until OnOnlineStateChange has found a start port (-1), the
		/// call does nothing.
		/// </summary>
		public void SetInputLevelColor(int leftPortIndex, Color color)
		{
			int channelIndex = leftPortIndex;
			if(OwnerDSP.expansionCardManager == null)
            {
				if(startPortIndex < 0)
                {
					return;
                }
				else
                {
					channelIndex = channelIndex - startPortIndex;
                }
            }
			// A negative channel index, meaning the port lies before the block's first port, is
			// ignored.
			if(channelIndex < 0)
            {
				return;
            }
			// An unchanged colour returns early, so no update is raised.
			if(levelColors[channelIndex] == color)
            {
				return;
            }
			levelColors[channelIndex] = color;
			UpdatedLevelColor();
        }

		/// <summary>
		/// Draws the base node and then the eight LEDs. When the right side has a port spacing
		/// array, each LED moves down by the running sum of spacing entries times PORT_PITCH. Once
		/// the array runs out, the last offset is kept. For example, with {0,1,0}, L is offset by
		/// 0, R by 1 pitch, Ls by 1 pitch, and every later LED keeps 1 pitch.
		/// </summary>
		public override void Paint(Graphics g, GoView view)
		{
			base.Paint(g, view);

			// The LED column starts 2 px inside the body's left edge.
			var x = Body.Left + 2f;
			var y = Body.Top;

            int[] rightPortSpacingArray = GetPortSpacingArray(PortAlign.RIGHT);

			if(rightPortSpacingArray != null)
            {
				int spacingCounter = 0;
				int splitCounter = 0;
				float ySpacing = 0;

				//paint left
				if (rightPortSpacingArray.Length > spacingCounter)
				{
					// The entry is added to the running total and not used alone, so each gap
					// pushes down every LED below it.
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_L, y + LED_LOC_Y_L + ySpacing), levelColors[0]);

				//paint right
				if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_R, y + LED_LOC_Y_R + ySpacing), levelColors[1]);

                //paint left surround
                if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_LS, y + LED_LOC_Y_LS + ySpacing), levelColors[2]);

				//paint right surround
				if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_RS, y + LED_LOC_Y_RS + ySpacing), levelColors[3]);

				//paint center
				if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_C, y + LED_LOC_Y_C + ySpacing), levelColors[4]);

				//paint LFE
				if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_LFE, y + LED_LOC_Y_LFE + ySpacing), levelColors[5]);

				//paint BSL
				if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_BSL, y + LED_LOC_Y_BSL + ySpacing), levelColors[6]);

				//paint BSR
				if (rightPortSpacingArray.Length > spacingCounter)
                {
					splitCounter = splitCounter + rightPortSpacingArray[spacingCounter++];
					ySpacing = splitCounter * PORT_PITCH;
				}
				DrawLed(g, new PointF(x + LED_LOC_X_BSR, y + LED_LOC_Y_BSR + ySpacing), levelColors[7]);
			}
			else
            {
				// With no spacing array, every LED sits at its fixed offset.
				DrawLed(g, new PointF(x + LED_LOC_X_L, y + LED_LOC_Y_L), levelColors[0]);
				DrawLed(g, new PointF(x + LED_LOC_X_R, y + LED_LOC_Y_R), levelColors[1]);
				DrawLed(g, new PointF(x + LED_LOC_X_LS, y + LED_LOC_Y_LS), levelColors[2]);
				DrawLed(g, new PointF(x + LED_LOC_X_RS, y + LED_LOC_Y_RS), levelColors[3]);
				DrawLed(g, new PointF(x + LED_LOC_X_C, y + LED_LOC_Y_C), levelColors[4]);
				DrawLed(g, new PointF(x + LED_LOC_X_LFE, y + LED_LOC_Y_LFE), levelColors[5]);
				DrawLed(g, new PointF(x + LED_LOC_X_BSL, y + LED_LOC_Y_BSL), levelColors[6]);
				DrawLed(g, new PointF(x + LED_LOC_X_BSR, y + LED_LOC_Y_BSR), levelColors[7]);
			}
		}

		/// <summary>
		/// Draws a 6x6 white ring with a 7 px pen. It then draws an inner 4x4 ellipse, moved by 1
		/// px, in the level colour with a 5 px pen. Gray is drawn as white, so gray and white look
		/// the same.
		/// </summary>
		private static void DrawLed(Graphics g, PointF location, Color color)
		{
			Pen pen = new Pen(Brushes.White, 7);

			SizeF size = new SizeF(6, 6);
			g.DrawEllipse(pen, new RectangleF(location, size));

			pen = new Pen(color != Color.Gray ? color : Color.White, 5);
			size = new SizeF(4, 4);

			location = new PointF(location.X + 1, location.Y + 1);

			g.DrawEllipse(pen, new RectangleF(location, size));
		}

		/// <summary>
		/// Builds the 18-field list: input select, type of input, room type, input levels 1 to 8,
		/// master mute, output format, system tuning, playback source, playback channel, mute and X
		/// curve. DeserializeNetList reads fields by position in this same order.
		/// </summary>
		public override string SerializeNetList(CreatorPropertyCollection properties)
		{
			string ss = "";

			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_SELECT)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE_OF_INPUT)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_ROOM_TYPE)) + ",";

			for (int i = 1; i <= 8; i++)
			{
				ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_LEVEL + i)) + ",";
			}

			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_MASTER_MUTE)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUTPUT_FORMAT)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_SYSTEM_TUNING)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_PLAYBACK_SOURCE)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_PLAYBACK_CHANNEL)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",";
			ss += SerializePropertyValueToNetList(FindProperty(properties, PROP_X_CURVE)) + ",";

			// Every field is followed by a comma, so the final one is removed.
			if(ss.EndsWith(","))
            {
				ss = ss.Remove(ss.Length - 1, 1);
            }

			return ss;
		}

        // core uses this governs what nodes and properties to send, init, updates etc
		public override string SerializeNetList()
		{
			// The slot number is 1-based: SlotIndex 0 gives "SLOT1".
			return "SLOT" + (SlotIndex + 1);
		}

        public override string SerializeNetList(CreatorProperty property, object val)
        {
            // A null property, or one with neither net-list index, produces an empty string, which
            // callers treat as nothing to send.
            if (property == null)
            {
                return "";
            }
            if (property.NetListIndex1 == null && property.NetListIndex2 == null)
            {
                return "";
            }

            string ss = SerializeNetList();
            // Level properties share one base index. The property number picks the offset, so
            // NetListIndex1 "10" with inputLevel3 gives "SLOTn>12". A property with only
            // NetListIndex2 set gets no ">" part.
            if (Regex.IsMatch(property.Name, "^inputLevel[0-9]+$"))
            {
                if (property.NetListIndex1 != null)
                {
                    int inputLevelIndex = int.Parse(property.NetListIndex1);
                    // Removing the prefix leaves only the digits, because the regex above has
                    // already checked the whole name.
                    int propIndex = int.Parse(property.Name.Replace(PROP_INPUT_LEVEL, "")) - 1;
                    ss += ">" + (inputLevelIndex + propIndex);
                }
                // A null val produces an address with no "=value", for example "SLOT1>12".
                if (val != null)
                {
                    ss += "=" + SerializePropertyValueToNetList(property, val);
                }
            }
            else
            {
                if (property.NetListIndex1 != null)
                {
                    ss += ">" + property.NetListIndex1;
                }
                if (val != null)
                {
                    ss += "=" + SerializePropertyValueToNetList(property, val);
                }
            }

            return ss;
        }

        // this is the value
		public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
		{
			if (property == null)
				return "";

			string valStr = "";
			// The choice depends on the runtime type of val, not on the property's declared type.
			// A null val or any other type falls through to the base class.
			if (val is InputSelect)
				valStr = SerializeInputSelectToNetListString((InputSelect)val);
			else if (val is TypeOfInput)
				valStr = SerializeTypeOfInputToNetListString((TypeOfInput)val);
			else if (val is RoomType)
				valStr = SerializeRoomTypeToNetListString((RoomType)val);
			else if (val is OutputFormat)
				valStr = SerializeOutputFormatToNetListString((OutputFormat)val);
			else if (val is PlaybackSource)
				valStr = SerializePlaybackSourceToNetListString((PlaybackSource)val);
			else if (val is PlaybackChannel)
				valStr = SerializePlaybackChannelToNetListString((PlaybackChannel)val);
			else if (val is XCurve)
				valStr = SerializeXCurveToNetListString((XCurve)val);
			else
				valStr = base.SerializePropertyValueToNetList(property, val);

			return valStr;
		}

		/// <summary>
		/// "O" and "C" are the only codes. A value outside the enum gives an empty string.
		/// </summary>
		private static string SerializeInputSelectToNetListString(InputSelect type)
		{
			switch (type)
			{
				case InputSelect.Optical:
					return "O";
				case InputSelect.Coaxial:
					return "C";
			}
			return "";
		}

		/// <summary>
		/// NO_SIGNAL becomes "N" and every other member becomes its own name. An undefined value
		/// gives an empty string.
		/// </summary>
		private string SerializeTypeOfInputToNetListString(TypeOfInput type)
		{
			switch (type)
			{
				case TypeOfInput.NO_SIGNAL:
					return "N";
				case TypeOfInput.PCM16:
					return "PCM16";
				case TypeOfInput.DD51:
					return "DD51";
				case TypeOfInput.DTS51:
					return "DTS51";
				case TypeOfInput.ES61M:
					return "ES61M";
				case TypeOfInput.ES61D:
					return "ES61D";
				case TypeOfInput.DD10:
					return "DD10";
				case TypeOfInput.DD20:
					return "DD20";
				case TypeOfInput.DTS10:
					return "DTS10";
				case TypeOfInput.DTS20:
					return "DTS20";
				case TypeOfInput.DTS21:
					return "DTS21";
				case TypeOfInput.DTS30:
					return "DTS30";
				case TypeOfInput.DTS40:
					return "DTS40";
				case TypeOfInput.DTS50:
					return "DTS50";
			}
			return "";
		}

		/// <summary>
		/// Every RoomType value serializes to "N". The deserializer maps "N" back to RoomType.None.
		/// </summary>
		private static string SerializeRoomTypeToNetListString(RoomType type)
		{
			return "N";
		}

		/// <summary>
		/// OutputFormat has a single member, which is written as "B", the only code the
		/// deserializer accepts.
		/// </summary>
		private static string SerializeOutputFormatToNetListString(OutputFormat type)
		{
			return "B";
		}

		/// <summary>
		/// Unlike the other serializers, an unmatched value falls back to "L", which is SourceLeft,
		/// not an empty string.
		/// </summary>
		private static string SerializePlaybackSourceToNetListString(PlaybackSource type)
		{
			switch (type)
			{
				case PlaybackSource.PinkNoise:
					return "P";
				case PlaybackSource.SourceLeft:
					return "L";
				case PlaybackSource.SourceLR:
					return "LR";
				case PlaybackSource.SourceCenter:
					return "C";
			}
			return "L";
		}

		/// <summary>
		/// The mapping is by member, so the out-of-order numeric values do not matter here.
		/// </summary>
		private static string SerializePlaybackChannelToNetListString(PlaybackChannel type)
		{
			switch (type)
			{
				case PlaybackChannel.Left:
					return "L";
				case PlaybackChannel.Right:
					return "R";
				case PlaybackChannel.Ls:
					return "LS";
				case PlaybackChannel.Rs:
					return "RS";
				case PlaybackChannel.Center:
					return "C";
				case PlaybackChannel.LFE:
					return "LFE";
				case PlaybackChannel.Bsl:
					return "BSL";
				case PlaybackChannel.Bsr:
					return "BSR";
			}
			return "";
		}

		/// <summary>
		/// "O" is also the Optical code for InputSelect. On reading, the property's declared type
		/// decides which enum is parsed.
		/// </summary>
		private static string SerializeXCurveToNetListString(XCurve type)
		{
			switch (type)
			{
				case XCurve.On:
					return "O";
				case XCurve.Off:
					return "F";
				case XCurve.Auto:
					return "A";
			}
			return "";
		}

		/// <summary>
		/// Splits on commas and assigns the fields by position in the SerializeNetList(properties)
		/// order. A string with fewer than 18 fields throws IndexOutOfRangeException when the index
		/// passes the end. Values cannot contain commas, because they would shift every later
		/// field.
		/// </summary>
		public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (propValuesNetList == null)
				return;

			int index = 0;
			string[] valListStr = propValuesNetList.Split(new char[] { ',' });

			CreatorProperty prop = FindProperty(properties, PROP_INPUT_SELECT);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_TYPE_OF_INPUT);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_ROOM_TYPE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			for (int i = 1; i <= 8; i++)
			{
				prop = FindProperty(properties, PROP_INPUT_LEVEL + i);
				prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));
			}

			prop = FindProperty(properties, PROP_MASTER_MUTE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_OUTPUT_FORMAT);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_SYSTEM_TUNING);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_PLAYBACK_SOURCE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_PLAYBACK_CHANNEL);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_MUTE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));

			prop = FindProperty(properties, PROP_X_CURVE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, valListStr[index++]));
		}

		/// <summary>
		/// Chooses the parser from the property's declared type. An unknown code makes the helper
		/// throw, and that exception is logged here, so the method returns null instead of
		/// propagating it. A null property or string also returns null.
		/// </summary>
		public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
		{
			if (property == null || netListVal == null)
				return null;

			string propName = property.Name;
			object value = null;

			#region property value validation
			if (property.PropertyType == typeof(InputSelect))
			{
				try
				{
					value = DeserializeInputSelectFromNetListString(netListVal);
				}
				catch(Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if (property.PropertyType == typeof(TypeOfInput))
			{
				try
				{
					value = DeserializeTypeOfInputFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if (property.PropertyType == typeof(RoomType))
			{
				try
				{
					value = DeserializeRoomTypeFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if (property.PropertyType == typeof(OutputFormat))
			{
				try
				{
					value = DeserializeOutputFormatFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if (property.PropertyType == typeof(PlaybackSource))
			{
				try
				{
					value = DeserializePlaybackSourceFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if (property.PropertyType == typeof(PlaybackChannel))
			{
				try
				{
					value = DeserializePlaybackChannelFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else if (property.PropertyType == typeof(XCurve))
			{
				try
				{
					value = DeserializeXCurveFromNetListString(netListVal);
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);
				}
			}
			else
			{
				value = base.DeserializePropertyValueFromNetList(property, netListVal);
			}
			#endregion

			return value;
		}

		/// <summary>
		/// Each Deserialize...FromNetListString helper throws on any code it does not list.
		/// DeserializePropertyValueFromNetList relies on this and turns the throw into a logged
		/// null.
		/// </summary>
		private static InputSelect DeserializeInputSelectFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "O":
					return InputSelect.Optical;
				case "C":
					return InputSelect.Coaxial;
			}
			throw new Exception("Deserialize error: " + netListVal);
		}

		private static TypeOfInput DeserializeTypeOfInputFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "N":
					return TypeOfInput.NO_SIGNAL;
				case "PCM16":
					return TypeOfInput.PCM16;
				case "DD51":
					return TypeOfInput.DD51;
				case "DTS51":
					return TypeOfInput.DTS51;
				case "ES61M":
					return TypeOfInput.ES61M;
				case "ES61D":
					return TypeOfInput.ES61D;
				case "DD10":
					return TypeOfInput.DD10;
				case "DD20":
					return TypeOfInput.DD20;
				case "DTS10":
					return TypeOfInput.DTS10;
				case "DTS20":
					return TypeOfInput.DTS20;
				case "DTS21":
					return TypeOfInput.DTS21;
				case "DTS30":
					return TypeOfInput.DTS30;
				case "DTS40":
					return TypeOfInput.DTS40;
				case "DTS50":
					return TypeOfInput.DTS50;
			}
			throw new Exception("Deserialize error: " + netListVal);
		}

		/// <summary>
		/// Accepts "S", "L" and "N", although the serializer only ever writes "N".
		/// </summary>
		private static RoomType DeserializeRoomTypeFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "S":
					return RoomType.Small;
				case "L":
					return RoomType.Large;
				case "N":
					return RoomType.None;
			}
			throw new Exception("Deserialize error: " + netListVal);
		}

		private static OutputFormat DeserializeOutputFormatFromNetListString(string netListVal)
		{
			if(netListVal == "B")
				return OutputFormat.NorvivexDecorder;
			
			throw new Exception("Deserialize error: " + netListVal);
		}

		private static PlaybackSource DeserializePlaybackSourceFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "P":
					return PlaybackSource.PinkNoise;
				case "L":
					return PlaybackSource.SourceLeft;
				case "LR":
					return PlaybackSource.SourceLR;
				case "C":
					return PlaybackSource.SourceCenter;
			}
			throw new Exception("Deserialize error: " + netListVal);
		}

		private static PlaybackChannel DeserializePlaybackChannelFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "L":
					return PlaybackChannel.Left;
				case "R":
					return PlaybackChannel.Right;
				case "LS":
					return PlaybackChannel.Ls;
				case "RS":
					return PlaybackChannel.Rs;
				case "C":
					return PlaybackChannel.Center;
				case "LFE":
					return PlaybackChannel.LFE;
				case "BSL":
					return PlaybackChannel.Bsl;
				case "BSR":
					return PlaybackChannel.Bsr;
			}
			throw new Exception("Deserialize error: " + netListVal);
		}

		private static XCurve DeserializeXCurveFromNetListString(string netListVal)
		{
			switch (netListVal)
			{
				case "O":
					return XCurve.On;
				case "F":
					return XCurve.Off;
				case "A":
					return XCurve.Auto;
			}
			throw new Exception("Deserialize error: " + netListVal);
		}

		protected override bool LinkNumberOutOfRange(int linkNumber)
		{
			return false; // all range allowed
		}

		/// <summary>
		/// Runs only for typeOfInput and roomType. Each AbstractNode source is matched against
		/// status node entries ("value:…:nodeID"), and each PanelObject source against status panel
		/// object entries ("value:index"). Each match produces a trigger value
		/// "NetlistID,slot,T|R,code", one action for each contributing source, and a link table
		/// that lists those actions.
		/// </summary>
		public override void SerializeNetListTriggerActionLink(NetworkNode ownerDSP, int linkNumber, CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT, RoutableLogicNode.AddStringItemDelegate action, RoutableLogicNode.AddStringItemDelegate linktable, RoutableLogicNode.AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
		{
			#region   //BSP2-1407  surround
			if (!property.Name.Equals(PROP_TYPE_OF_INPUT) && !property.Name.Equals(PROP_ROOM_TYPE))
			{
				return;
			}

			// Link numbers 2001 to 2999 replace the given parameter set with a project one at
			// index linkNumber - 2001. For example, 2005 selects index 4.
			if (linkNumber > 2000 && linkNumber < 3000)
			{
				parameterSet = IDEForm.Instance.ProjectParamSets[linkNumber - 2001];
			}

			// Any triggers from Status Nodes and corresponding panel objects can be placed here
			ArrayList statusNodeList = this[PROP_STATUS_NODE_LIST] as ArrayList;
			ArrayList statusPanelObjectList = this[PROP_STATUS_PNLOBJ_LIST] as ArrayList;
			// The status lists are read from this node's own properties. Each source object is
			// checked against every entry, so one source can produce several triggers.
			foreach (ICreatorObject srcOwnerObject in srcOwnerObjects)
			{
				if (srcOwnerObject is AbstractNode)
				{
					foreach (string statusNodeProp in statusNodeList)
					{
						string[] prop = statusNodeProp.Split(new char[] { ':' });
						// Field 2 of a status node entry holds the node ID, and field 0 holds the
						// value text.
						if ((srcOwnerObject as AbstractNode).NodeID.Equals(prop[2]))
						{

							bool sentTrigger = false;
							// The trigger value starts with the network's net-list ID and the
							// 1-based slot, then adds "T," or "R," and the value code.
							string s = NetworkNode.NetlistID + ",";
							s += (SlotIndex + 1) + ",";

							if (property.Name.Equals(Surround.PROP_TYPE_OF_INPUT))
							{
								s += "T,";

								// If the converter returns null, the trigger value ends at "T,"
								// with no code.
								object value = property.Converter.ConvertFromString(prop[0]);
								if (value != null)
								{
									Surround.TypeOfInput typeOfInput = (Surround.TypeOfInput)value;
									// A negative type value skips this status entry before any
									// trigger number is used.
									if (typeOfInput < Surround.TypeOfInput.NO_SIGNAL)
									{
										continue;
									}
									s += SerializeTypeOfInputToNetListString(typeOfInput);
								}
							}
							else if (property.Name.Equals(Surround.PROP_ROOM_TYPE))
							{
								s += "R,";
								Surround.RoomType roomType;

								try
								{
									// The room type text must match a RoomType member name. A
									// parse failure is logged and the entry is skipped. Any parsed
									// value then serializes to "N".
									roomType   = (RoomType)(System.Enum.Parse(typeof(RoomType), prop[0]));
								}
								catch (Exception ex)
								{
									ApplicationLog.Error(ex);
									continue;
								}
								s += SerializeRoomTypeToNetListString(roomType);
							}

							// triggerNumber is passed by reference, so numbering continues across
							// calls. Each matched entry uses a number even if nothing is emitted.
							triggerNumber++;
							// The name is the node ID, the link number padded to 4 digits and the
							// trigger number padded to 2. For example, link 12 with trigger 3
							// gives "<id>_001203".
							String triggerMethodName = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
							string triggerValue = MakeTriggerVal(noMT, s);
							string highValueActionName = "";
							string highValueAcitonTableName = triggerMethodName;
							int highValueActionIndex = 0;

							// With a parameter set, the snapshot's values are used. Otherwise the
							// property's live remote sources are used.
							RemoteProperty[] srcProperties = null;
							if (parameterSet != null)
							{
								srcProperties = parameterSet.GetSnapshotRemoteProperties(srcOwnerObject as AbstractNode, property);
							}
							else
							{
								srcProperties = property.GetRemoteProperties(srcOwnerObject);
							}

							// An empty source list emits nothing at all, even when noMT is set.
							if (srcProperties.Length > 0)
							{
								for (int j = 0; j < srcProperties.Length; j++)
								{
									RemoteProperty srcProperty = srcProperties[j];
									// The trigger is sent once, on the first source whose owner,
									// or this node, belongs to ownerDSP. Actions are built only
									// for sources whose owner is on ownerDSP.
									if (srcProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDSP || OwnerDSP == ownerDSP)
									{
										if (!sentTrigger)
										{
											trigger(triggerMethodName, triggerValue);
											sentTrigger = true;
										}

										if (srcProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDSP)
										{
											string srcPropNetListStr = srcProperty.SrcProperty.OwnerNode.SerializeNetList(srcProperty, srcProperty.GetValue());
											if (srcPropNetListStr.Length > 0)
											{
												highValueActionIndex++;
												string highValueActionKey = triggerMethodName + "_" + highValueActionIndex;
												string actionPrefix = srcProperty.SrcProperty.OwnerNode.GetNetListParamNodeName();
												// "prefix=" is removed and the rest is wrapped as
												// "prefix{…}". For example, "X=abc" with prefix "X"
												// gives "X{abc}". Replace removes every occurrence,
												// not only the leading one.
												if (srcPropNetListStr.StartsWith(actionPrefix))
												{
													srcPropNetListStr = srcPropNetListStr.Replace(actionPrefix + "=", "");
												}
												string highValueActionValue = actionPrefix + "{" + srcPropNetListStr + "}";
												action(highValueActionKey, highValueActionValue);
												if (highValueActionName.Length > 0)
												{
													highValueActionName += ",";
												}
												highValueActionName += highValueActionKey;
											}
										}
									}
								}

								// With noMT, the trigger is emitted even when no source is on
								// ownerDSP.
								if (noMT && !sentTrigger)
								{
									trigger(triggerMethodName, triggerValue);
								}

								// The link table lists the action keys under the trigger name, for
								// example "{name_1,name_2}".
								if (highValueActionName.Length > 0)
								{
									highValueActionName = "{" + highValueActionName + "}";
									linktable(highValueAcitonTableName, highValueActionName);
								}
							}
						}
					}
				}
				else if (srcOwnerObject is PanelObject)
				{
					foreach (string panelObjectProp in statusPanelObjectList)
					{
						string[] prop = panelObjectProp.Split(new char[] { ':' });
						// Panel entries need exactly two colon-separated fields: value and panel
						// index.
						if (prop.Length != 2)
							continue;

						if ((srcOwnerObject as PanelObject).Index.ToString().Equals(prop[1]))
						{
							bool sentTrigger = false;

							string s = NetworkNode.NetlistID + ",";
							s += (SlotIndex + 1) + ",";

							if (property.Name.Equals(Surround.PROP_TYPE_OF_INPUT))
							{
								s += "T,";

								object value = property.Converter.ConvertFromString(prop[0]);
								if (value != null)
								{
									Surround.TypeOfInput typeOfInput = (Surround.TypeOfInput)value;
									if (typeOfInput < Surround.TypeOfInput.NO_SIGNAL)
									{
										continue;
									}
									s += SerializeTypeOfInputToNetListString(typeOfInput);
								}
							}
							else if (property.Name.Equals(Surround.PROP_ROOM_TYPE))
							{
								s += "R,";
								Surround.RoomType roomType;

								try
								{
									roomType = (RoomType)(System.Enum.Parse(typeof(RoomType), prop[0]));
								}
								catch (Exception ex)
								{
									ApplicationLog.Error(ex);
									continue;
								}
								s += SerializeRoomTypeToNetListString(roomType);
							}

							triggerNumber++;
							String triggerMethodName = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
							string triggerValue = MakeTriggerVal(noMT, s);
							string highValueActionName = "";
							string highValueAcitonTableName = triggerMethodName;
							int highValueActionIndex = 0;
							RemotePanelObject[] srcPanelObjects = null;
							if (parameterSet != null)
							{
								srcPanelObjects = parameterSet.GetSnapshotRemotePanelObjects(srcOwnerObject as PanelObject, property);
							}
							else
							{
								srcPanelObjects = property.GetRemotePanelObjects(srcOwnerObject as PanelObject);
							}

							if (srcPanelObjects.Length > 0)
							{
								// Each source panel object is serialized at most once, even if
								// several remote entries point to it.
								ArrayList srcPanelObjectList = new ArrayList();

								for (int j = 0; j < srcPanelObjects.Length; j++)
								{
									RemotePanelObject srcPanelObject = srcPanelObjects[j];
									if (!srcPanelObjectList.Contains(srcPanelObject.SrcPanelObject))
									{
										srcPanelObjectList.Add(srcPanelObject.SrcPanelObject);

										string srcPropNetListStr = srcPanelObject.SerializeNetList();
										if (srcPropNetListStr.Length > 0)
										{
											// Here the trigger is sent only when some panel object
											// serializes to non-empty text. The action value is
											// that raw text, with no prefix wrapping.
											if (!sentTrigger)
											{
												trigger(triggerMethodName, triggerValue);
												sentTrigger = true;
											}

											highValueActionIndex++;
											string highValueActionKey = triggerMethodName + "_" + highValueActionIndex;
											string highValueActionValue = srcPropNetListStr;
											action(highValueActionKey, highValueActionValue);
											if (highValueActionName.Length > 0)
											{
												highValueActionName += ",";
											}
											highValueActionName += highValueActionKey;
										}
									}
								}

								if (noMT && !sentTrigger)
								{
									trigger(triggerMethodName, triggerValue);
								}

								if (highValueActionName.Length > 0)
								{
									highValueActionName = "{" + highValueActionName + "}";
									linktable(highValueAcitonTableName, highValueActionName);
								}
							}
						}
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Returns true as soon as a typeOfInput or roomType property has the given parameter set
		/// among its remote owners. All other properties are skipped.
		/// </summary>
		public bool PSetInProgramming(ParameterSet parameterSet)
		{
			for (int i = 1; i <= Properties.Count; i++)
			{
				CreatorProperty property = Properties[i - 1];
				if (!property.Name.Equals(PROP_TYPE_OF_INPUT) && !property.Name.Equals(PROP_ROOM_TYPE))
				{
					continue;
				}
				// Copies the remote owners into an ICreatorObject array so the Any check below can
				// run. A null or empty result moves on to the next property.
				ICreatorObject[] srcOwnerObjects = new ArrayList(property.GetRemoteOwnerObjects()).ToArray(typeof(ICreatorObject)) as ICreatorObject[];

				if (srcOwnerObjects == null || srcOwnerObjects.Length == 0)
					continue;

				if (srcOwnerObjects.Any(srcOwnerObj => (srcOwnerObj is ParameterSet) && object.Equals(srcOwnerObj, parameterSet)))
				{
					return true;
				}
			}

			return false;
		}

		public override string GetNetListNodeName()
		{
			return "SURROUND";
		}

		public override NodePort CreatePort(PortInfo info, int index)
		{
			// A null port from the base class is passed straight back, without subscribing any
			// handlers.
			NodePort port = base.CreatePort(info, index);
			if (port == null)
			{
				return null;
			}

			// Left ports are marked unlinked. Right ports subscribe to link changes so their mute
			// shape is recalculated.
			if (port.PortAlign == PortAlign.LEFT)
			{
				port.Linked = false;
			}
			else if (port.PortAlign == PortAlign.RIGHT)
			{
				port.SourceLinkAdded += OnRightPortLinkChanged;
				port.SourceLinkRemoved += OnRightPortLinkChanged;
			}

			return port;
		}

		/// <summary>
		/// A right port is drawn muted only when mute and systemTuning are both true. Both
		/// properties must hold bools, or the casts throw. The owner DSP is refreshed afterwards so
		/// its own ports follow.
		/// </summary>
		public override void UpdatePortShape()
		{
			foreach (NodePort toPort in this.RightPorts)
			{
				ChangePortMute(PortAlign.RIGHT, toPort.Index, Mute && (bool)this[PROP_SYSTEM_TUNING]);
			}

			if (OwnerDSP != null)
			{
				OwnerDSP.UpdatePortShape();
			}
		}

		private void OnRightPortLinkChanged(object sender, NodePortEventArgs args)
		{
			// Events from anything other than a right port are ignored.
			NodePort port = sender as NodePort;
			if (port == null || port.PortAlign != PortAlign.RIGHT)
			{
				return;
			}

			UpdatePortShape();
		}

		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			if (args == null || args.Property == null)
			{
				return;
			}

			// A master gain change moves every input level by the same step. For example, -10 to
			// -7 gives an increment of +3. This only happens when MasterGainActive is set and the
			// change asks for a refresh. Both values must be doubles for the unboxing to work.
			if (args.Property.Name.Equals(PROP_MASTER_GAIN))
			{
				if (!MasterGainActive)
				{
					return;
				}
				if (!args.RefreshPortShape && !args.RefreshPropertyPanel)
				{
					return;
				}
				double increment = (double)args.NewValue - (double)args.OldValue;
				for (int i = 1; i <= channelCount; i++)
				{
					double minValue = (double)args.Property.LimitProperty.Min;
					// This compares against the master gain's own minimum. At or below it, every
					// channel is forced to its own minimum through ChangeGains.
					bool minLimit = (double)args.NewValue <= minValue ? true : false;
					CreatorProperty prop = GetProperty(PROP_INPUT_LEVEL + (i));

					ChangeGains(i - 1, prop, increment, minLimit);
				}
			}
			else if (args.Property.Name.Equals(PROP_SYSTEM_TUNING) ||
					 args.Property.Name.Equals(PROP_MUTE) ||
					 args.Property.Name.Equals(PROP_MASTER_MUTE))
			{
				// Mute-related changes redraw the port shapes only when the event asks for it.
				if (args.RefreshPortShape)
				{
					UpdatePortShape();
				}
			}
		}

		/// <summary>
		/// Adds the increment to one channel and keeps the part clipped by the limits in
		/// diffList[index]. That part is returned later, so offsets survive a round trip. For
		/// example, a level of -2 with max 0 and +5 is set to 0 with diff 3. A later -5 gives 0 - 5
		/// + 3 = -2, and diff returns to 0.
		/// </summary>
		public void ChangeGains(int index, CreatorProperty property, double increment, bool minLimit)
		{
			// A property with no limits is left unchanged, and its diff is not touched.
			if (property.LimitProperty == null)
				return;

			double maxValue = (double)property.LimitProperty.Max;
			double minValue = (double)property.LimitProperty.Min;

			double diff = (double)diffList[index];

			double oldValue = (double)property.GetValue();
			// At the master minimum, the channel is set to its minimum and the whole missed
			// distance is stored. For example, old -50, min -60 and increment -20 give diff -10. A
			// later +20 gives -60 + 20 - 10 = -50.
			if (minLimit)
			{
				property.SetValue(minValue);
				diff = diff + oldValue - minValue + increment;
				diffList[index] = diff;			
				return;
			}
			double newValue = oldValue + increment + diff;

			if (newValue > maxValue)
			{
				diff = newValue - maxValue;
				newValue = maxValue;
			}
			else if (newValue < minValue)
			{
				diff = newValue - minValue;
				newValue = minValue;
			}
			else
			{
				diff = 0;
			}
			property.SetValue(newValue);
			diffList[index] = diff;
		}
		/// <summary>
		/// When going online, the method finds the first left port of the owner DSP whose IONode is
		/// a Surround in the same slot, and stores its index for SetInputLevelColor. If none is
		/// found, the earlier value stays. When going offline, it resets every LED to white and
		/// redraws, but leaves startPortIndex as it was.
		/// </summary>
		public override void OnOnlineStateChange(bool online)
		{
			if (online == true)
			{
				NodePort[] lists = OwnerDSP.GetLeftPorts();
				foreach (NodePort fromPort in lists)
				{
					if (fromPort.IONode is Surround)
					{
						Surround surround = fromPort.IONode as Surround;
						if (this.SlotIndex == surround.SlotIndex)
						{
							startPortIndex = fromPort.Index;
							break;
						}
					}
				}
			}
			else
			{
				levelColors = new Color[] { Color.White, Color.White, Color.White, Color.White, 
											 Color.White, Color.White, Color.White, Color.White };
				View.Refresh();

			}
			// An open form is told about the state change. typeOfInput is then made read-only
			// while online.
			if (NodeForm != null && !NodeForm.IsDisposed)
			{
				SurroundForm surroundForm = NodeForm as SurroundForm;
				if (surroundForm != null)
				{
					surroundForm.ChangeOnLineState(online);
				}
			}

			GetProperty(PROP_TYPE_OF_INPUT).ReadOnly = online;
		}

		/// <summary>
		/// Gates whether master gain changes are passed on to the input levels. The constructor
		/// sets it to false.
		/// </summary>
		public bool MasterGainActive
		{
			get;
			set;
		}
		/// <summary>
		/// Reads the mute property, which must hold a bool.
		/// </summary>
		public bool Mute
		{
			get
			{
				return (bool)this[PROP_MUTE];
			}
		}

		/// <summary>
		/// True when the first right port has at least one link. A node with no right ports returns
		/// false.
		/// </summary>
		public bool Linked
		{
			get
			{
				if (RightPorts.Count == 0)
				{
					return false;
				}
				return this.RightPorts[0].LinksCount > 0;
			}
		}

		/// <summary>
		/// Sets the size of diffList and the gain loop. levelColors, Paint and the 1-to-8
		/// serialization loops hard-code eight separately.
		/// </summary>
		private const int channelCount = 8;
		/// <summary>
		/// Holds the clipped gain remainder per channel, as boxed doubles indexed 0 to 7.
		/// </summary>
		private readonly ArrayList diffList;
		/// <summary>
		/// Stays -1 until OnOnlineStateChange finds this slot's first left port.
		/// </summary>
		private int startPortIndex = -1;

	}
}
