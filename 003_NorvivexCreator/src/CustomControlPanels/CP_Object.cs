using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Norvivex.Creator.CustomControlPanels.Widgets;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// A control panel: its name, size, background image and widgets, shown on a CP_Form and
	/// saved to (and read from, CP_Controller) a panel file:
	/// &lt;ControlPanel name= type= width= height= imageFileName=&gt;&lt;Widget&gt;...&lt;/Widget&gt;...
	/// </summary>
	public class CP_Object
	{
		/// <summary>The widget kinds that the panel's menu offers to add.</summary>
		private static readonly string[] AddableWidgets = { "Label", "TextBox", "Button", "ToggleButton", "TrackBar", "Indicator", "Meter", "PictureBox" };

		private readonly ArrayList _widgets = new ArrayList();

		public CP_Object()
		{
			Name = "";
			ImageFileName = "";
			Size = new Size(400, 300);
			PanelType = CP_Type.Custom;
		}

		public string Name { get; set; }
		public CP_Type PanelType { get; set; }
		public string ImageFileName { get; set; }
		public Size Size { get; set; }

		/// <summary>The window that shows the panel (null until it is shown).</summary>
		public Form Form { get; set; }

		public ArrayList Widgets
		{
			get { return _widgets; }
		}

		public void AddWidget(Widget widget)
		{
			if (widget != null)
				_widgets.Add(widget);
		}

		public Size GetSize()
		{
			return Size;
		}

		/// <summary>The widget with the name, searched in groups too; null when none has it.</summary>
		public Widget GetWidgetFromName(string widgetName)
		{
			foreach (Widget widget in _widgets)
			{
				if (widget.GivenName == widgetName)
					return widget;
				GroupWidget group = widget as GroupWidget;
				if (group != null)
				{
					Widget found = group.GetWidgetFromName(widgetName);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		/// <summary>The number of widgets whose name contains the text.</summary>
		public int GetWidgetCount(string matchString)
		{
			int count = 0;
			foreach (Widget widget in _widgets)
				count += widget.GetWidgetCount(matchString);
			return count;
		}

		public void AddWidgetsToForm()
		{
			if (Form == null)
				return;
			foreach (Widget widget in _widgets)
				widget.AddToForm(Form, new Point(0, 0));
		}

		/// <summary>Shows the image (a file next to the panel files) behind the widgets.</summary>
		public void SetBackgroundImage(string fileName)
		{
			ImageFileName = fileName ?? "";
			if (Form == null || ImageFileName.Length == 0 || !File.Exists(ImageFileName))
				return;
			Form.BackgroundImage = Image.FromFile(ImageFileName);
			Form.BackgroundImageLayout = ImageLayout.Stretch;
		}

		/// <summary>Adds the widget kinds that can be put on the panel to its menu.</summary>
		public virtual void LoadContextMenu(ToolStripItemCollection items)
		{
			if (items == null)
				return;
			items.Add(new ToolStripSeparator());
			foreach (string widgetType in AddableWidgets)
				items.Add(widgetType);
		}

		/// <summary>Writes the panel with its widgets to a panel file.</summary>
		public void SavePanel(string fileName)
		{
			if (Form != null)
				Size = Form.Size;
			using (XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8))
			{
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("ControlPanel");
				writer.WriteAttributeString("name", Name);
				writer.WriteAttributeString("type", PanelType.ToString());
				writer.WriteAttributeString("width", Size.Width.ToString());
				writer.WriteAttributeString("height", Size.Height.ToString());
				writer.WriteAttributeString("imageFileName", ImageFileName);
				foreach (Widget widget in _widgets)
				{
					writer.WriteStartElement("Widget");
					widget.WriteToXMLFile(writer);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}
	}

	/// <summary>
	/// The fixed panel of a group panel: channel strips (widget groups Output_1, Output_2 ...)
	/// and parameter set buttons (PSet_1 ...).
	/// </summary>
	public class FixedPanel : CP_Object
	{
		public FixedPanel()
		{
			PanelType = CP_Type.Fixed;
		}

		/// <summary>
		/// The channel strips (Output_1 ...) shown; setting it shows the first ones and hides
		/// the rest. Unset, every strip of the panel file shows.
		/// </summary>
		public int NumChannels
		{
			get { return _numChannels >= 0 ? _numChannels : CountTopWidgets("Output_"); }
			set
			{
				_numChannels = value;
				ShowFirst("Output_", value);
			}
		}

		/// <summary>The parameter set buttons (PSet_1 ...) shown, as NumChannels.</summary>
		public int NumParamSets
		{
			get { return _numParamSets >= 0 ? _numParamSets : CountTopWidgets("PSet_"); }
			set
			{
				_numParamSets = value;
				ShowFirst("PSet_", value);
			}
		}

		private int _numChannels = -1;
		private int _numParamSets = -1;

		private void ShowFirst(string prefix, int count)
		{
			foreach (Widget widget in Widgets)
			{
				int number;
				if (widget.GivenName.StartsWith(prefix) && int.TryParse(widget.GivenName.Substring(prefix.Length), out number))
					widget.SetVisibility(number <= count);
			}
		}

		private int CountTopWidgets(string prefix)
		{
			int count = 0;
			foreach (Widget widget in Widgets)
			{
				if (widget.GivenName.StartsWith(prefix))
					count++;
			}
			return count;
		}
	}
}
