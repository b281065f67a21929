/*
 * Sets the contract each control panel element follows: it sizes and places itself, joins a form
 * or group box at a parent offset, writes itself as XML and reads XML attributes back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public interface Widget
	{
		Widget_Type WidgetType { get; set; }
		string GivenName { get; set; }
		Size Size { get; set; }
		Point Location { get; set; }
		string ModelPropertyID { get; set; }
		void AddToForm(Form form, Point parentOffset);
		void RemoveFromForm(Form form);
		void AddToGroup(GroupBox group, Point parentOffset);
		void AddWidget(Widget widget);
		void WriteToXMLFile(XmlTextWriter writer);
		void ParseAttribute(XmlNode xmlNode);
		void SetControlValue(object value);
		void SetVisibility(bool val);
		int GetWidgetCount(String matchString);
		/// <summary>
		/// Appends matches to the caller's list rather than returning a new one.
		/// </summary>
		void GetMatchingWidgets(String matchString, ArrayList matchingWidgets);
		void SetText(String val);
	}

	public enum Widget_Type
	{
		/// <summary>
		/// Unknown is first, so it is the enum's default value.
		/// </summary>
		Unknown,

		WidgetGroup,

		GroupBox,
		Panel,

		Label,
		TextBox,
		ComboBox,
		ListBox,
		
		Button,
		CheckBox,
		RadioButton,
		Indicator,
		TrackBar,
		Meter,
		PictureBox,
		ToggleButton
	}

}
