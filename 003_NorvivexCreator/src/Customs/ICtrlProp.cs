/*
 * Describes the settings of a designed control and supplies one shared object that holds them.
 * Every property of ALGetProps reads and writes an entry of a single SortedList keyed by the
 * property name. PropList therefore exposes the same values the properties return, and changing
 * the list changes the properties. GetInstance creates the object on its first call with default
 * settings and returns that same object afterwards.
 */
using System.Collections;
using System.Drawing;

namespace Norvivex.Creator.Customs
{
	/// <summary>
	/// The settings of the control being designed on a custom panel (name, text, place, size,
	/// look), kept by name in PropList.
	/// </summary>
	public interface ICtrlProp
	{
		string CtrlName { get; set; }
		string Text { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		int Top { get; set; }
		int Left { get; set; }
		bool Enabled { get; set; }
		Font Font { get; set; }
		Color ForeColor { get; set; }
		Color BackColor { get; set; }
		int ColumnCount { get; set; }
		SortedList PropList { get; }
	}

	public static class GetProps
	{
		/// <summary>The one set of control settings that the custom panel designer edits.</summary>
		public class ALGetProps : ICtrlProp
		{
			private static ALGetProps instance;
			private readonly SortedList propList = new SortedList();

			/// <summary>
			/// Fills all eleven entries through the setters, so PropList has every key from the
			/// start: a 75 by 23 control at 0,0, enabled, with the system font and colors and one
			/// column.
			/// </summary>
			private ALGetProps()
			{
				CtrlName = "";
				Text = "";
				Width = 75;
				Height = 23;
				Top = 0;
				Left = 0;
				Enabled = true;
				Font = SystemFonts.DefaultFont;
				ForeColor = SystemColors.ControlText;
				BackColor = SystemColors.Control;
				ColumnCount = 1;
			}

			public static ICtrlProp GetInstance()
			{
				if (instance == null)
					instance = new ALGetProps();
				return instance;
			}

			private T Get<T>(string name)
			{
				object value = propList[name];
				// A missing key or a value of another type gives the type's default. For example,
				// a Width entry replaced with the string "75" reads as 0, and a removed Font reads
				// as null.
				return value is T ? (T)value : default(T);
			}

			private void Set(string name, object value)
			{
				propList[name] = value;
			}

			public string CtrlName { get { return Get<string>("CtrlName"); } set { Set("CtrlName", value); } }
			public string Text { get { return Get<string>("Text"); } set { Set("Text", value); } }
			public int Width { get { return Get<int>("Width"); } set { Set("Width", value); } }
			public int Height { get { return Get<int>("Height"); } set { Set("Height", value); } }
			public int Top { get { return Get<int>("Top"); } set { Set("Top", value); } }
			public int Left { get { return Get<int>("Left"); } set { Set("Left", value); } }
			public bool Enabled { get { return Get<bool>("Enabled"); } set { Set("Enabled", value); } }
			public Font Font { get { return Get<Font>("Font"); } set { Set("Font", value); } }
			public Color ForeColor { get { return Get<Color>("ForeColor"); } set { Set("ForeColor", value); } }
			public Color BackColor { get { return Get<Color>("BackColor"); } set { Set("BackColor", value); } }
			public int ColumnCount { get { return Get<int>("ColumnCount"); } set { Set("ColumnCount", value); } }

			public SortedList PropList
			{
				get { return propList; }
			}
		}
	}
}
