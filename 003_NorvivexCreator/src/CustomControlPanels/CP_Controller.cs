using System;
using System.Drawing;
using System.Xml;

using Norvivex.Creator.CustomControlPanels.Widgets;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// Reads control panel files (CP_Object.SavePanel writes them) into panels with their
	/// widgets.
	/// </summary>
	public class CP_Controller
	{
		private static CP_Controller _instance;

		public static CP_Controller Instance
		{
			get
			{
				if (_instance == null)
					_instance = new CP_Controller();
				return _instance;
			}
		}

		/// <summary>
		/// The panel of the file; a fixed panel when the file says so. A file that cannot be
		/// read gives an empty panel, so the window still opens.
		/// </summary>
		public CP_Object ReadCPFile(string fileName, Point formLocation)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(fileName);
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
				return new CP_Object();
			}

			XmlElement root = doc.DocumentElement;
			CP_Object panel;
			string type = root.GetAttribute("type");
			if (type == CP_Type.Fixed.ToString() || type == CP_Type.Prefixed.ToString())
				panel = new FixedPanel();
			else
				panel = new CP_Object();
			if (type == CP_Type.Prefixed.ToString())
				panel.PanelType = CP_Type.Prefixed;

			panel.Name = root.GetAttribute("name");
			panel.ImageFileName = root.GetAttribute("imageFileName");
			int width, height;
			if (int.TryParse(root.GetAttribute("width"), out width) && int.TryParse(root.GetAttribute("height"), out height))
				panel.Size = new Size(width, height);

			foreach (XmlNode child in root.ChildNodes)
			{
				if (child.Name == "Widget")
					panel.AddWidget(ReadWidget(child));
			}
			return panel;
		}

		/// <summary>
		/// One widget: its kind, name, model property, place and size, the settings of its kind,
		/// and (a widget group) the widgets in it.
		/// </summary>
		private static Widget ReadWidget(XmlNode widgetNode)
		{
			XmlNode typeNode = widgetNode["WidgetType"];
			string typeString = typeNode != null ? typeNode.InnerText : "Unknown";
			Widget widget;
			if (typeString == "WidgetGroup" || typeString == "GroupBox")
			{
				widget = new GroupWidget();
				widget.WidgetType = WidgetFactory.ConvertToWidgetType(typeString);
			}
			else
			{
				widget = WidgetFactory.CreateWidget(typeString);
			}

			foreach (XmlNode child in widgetNode.ChildNodes)
			{
				switch (child.Name)
				{
					case "WidgetType":
						break;
					case "GivenName":
						widget.GivenName = child.InnerText;
						break;
					case "ModelPropertyID":
						widget.ModelPropertyID = child.InnerText;
						break;
					case "Location":
						widget.Location = new Point(ReadInt(child, "left"), ReadInt(child, "top"));
						break;
					case "Size":
						widget.Size = new Size(ReadInt(child, "width"), ReadInt(child, "height"));
						break;
					case "Widget":
						widget.AddWidget(ReadWidget(child));
						break;
					default:
						widget.ParseAttribute(child);
						break;
				}
			}
			return widget;
		}

		private static int ReadInt(XmlNode node, string attribute)
		{
			int value;
			XmlAttribute attr = node.Attributes != null ? node.Attributes[attribute] : null;
			return attr != null && int.TryParse(attr.Value, out value) ? value : 0;
		}
	}
}
