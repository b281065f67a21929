/*
 * Turns widget type names and numeric codes into Widget_Type values and back, and builds Widget
 * objects from a type name. The three converters are fixed lookup tables that agree on the same
 * fifteen types, and any other input falls back to Unknown. CreateWidget picks a concrete widget
 * class from the name, uses GenericWidget for every other name, and then stamps the type and name
 * onto the widget. The overload with size and location calls it first and then overrides those two
 * properties.
 */
using System;
using System.Drawing;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
    public class WidgetFactory
    {
        //Convert the given number to the corresponding WidgetType enum
        public static Widget_Type ConvertToWidgetType(int val)
        {
            // Codes 1 to 15 follow the order of the named types, and every other value gives
            // Unknown, including 0 and negative numbers. For example, 5 gives TextBox and 16 gives
            // Unknown.
            switch (val)
            {
                case 1:
                    return Widget_Type.WidgetGroup;
                case 2:
                    return Widget_Type.GroupBox;
                case 3:
                    return Widget_Type.Panel;
                case 4:
                    return Widget_Type.Label;
                case 5:
                    return Widget_Type.TextBox;
                case 6:
                    return Widget_Type.ComboBox;
                case 7:
                    return Widget_Type.ListBox;
                case 8:
                    return Widget_Type.Button;
                case 9:
                    return Widget_Type.CheckBox;
                case 10:
                    return Widget_Type.RadioButton;
                case 11:
                    return Widget_Type.Indicator;
                case 12:
                    return Widget_Type.TrackBar;
                case 13:
                    return Widget_Type.Meter;
                case 14:
                    return Widget_Type.PictureBox;
                case 15:
                    return Widget_Type.ToggleButton;
                default:
                    return Widget_Type.Unknown;
            }
        }

        public static Widget_Type ConvertToWidgetType(string str)
        {
            // The match is exact and case-sensitive, so "textbox" gives Unknown. A null string
            // also reaches the default branch instead of throwing.
            switch (str)
            {
                case "WidgetGroup":
                    return Widget_Type.WidgetGroup;
                case "GroupBox":
                    return Widget_Type.GroupBox;
                case "Panel":
                    return Widget_Type.Panel;
                case "Label":
                    return Widget_Type.Label;
                case "TextBox":
                    return Widget_Type.TextBox;
                case "ComboBox":
                    return Widget_Type.ComboBox;
                case "ListBox":
                    return Widget_Type.ListBox;
                case "Button":
                    return Widget_Type.Button;
                case "CheckBox":
                    return Widget_Type.CheckBox;
                case "RadioButton":
                    return Widget_Type.RadioButton;
                case "Indicator":
                    return Widget_Type.Indicator;
                case "TrackBar":
                    return Widget_Type.TrackBar;
                case "Meter":
                    return Widget_Type.Meter;
                case "PictureBox":
                    return Widget_Type.PictureBox;
                case "ToggleButton":
                    return Widget_Type.ToggleButton;
                default:
                    return Widget_Type.Unknown;
            }
        }
        //Convert the given WidgetType enum to the corresponding text.
        public static string ConvertWidgetTypeToString(Widget_Type val)
        {
            // This is the inverse of the string overload for the fifteen named types, so
            // converting a type to text and back returns the same type. Unknown and any other
            // value become "Unknown", which the string overload maps back to Unknown.
            switch (val)
            {
                case Widget_Type.WidgetGroup:
                    return "WidgetGroup";
                case Widget_Type.GroupBox:
                    return "GroupBox";
                case Widget_Type.Panel:
                    return "Panel";
                case Widget_Type.Label:
                    return "Label";
                case Widget_Type.TextBox:
                    return "TextBox";
                case Widget_Type.ComboBox:
                    return "ComboBox";
                case Widget_Type.ListBox:
                    return "ListBox";
                case Widget_Type.Button:
                    return "Button";
                case Widget_Type.CheckBox:
                    return "CheckBox";
                case Widget_Type.RadioButton:
                    return "RadioButton";
                case Widget_Type.Indicator:
                    return "Indicator";
                case Widget_Type.TrackBar:
                    return "TrackBar";
                case Widget_Type.Meter:
                    return "Meter";
                case Widget_Type.PictureBox:
                    return "PictureBox";
                case Widget_Type.ToggleButton:
                    return "ToggleButton";
                default:
                    return "Unknown";
            }
        }


        /// <summary>
        /// The one-argument overload always returns a new object, so no null check is needed before
        /// Size and Location are set. Those two values replace whatever the new widget's
        /// constructor set.
        /// </summary>
        public static Widget CreateWidget(String widgetType, Size size, Point location)
        {
            Widget newWidget = CreateWidget(widgetType);
            newWidget.Size = size;
            newWidget.Location = location;
            return newWidget;
        }

        public static Widget CreateWidget(String widgetType)
        {
            // Only eight names get their own class. WidgetGroup, GroupBox, Panel, ComboBox,
            // ListBox, CheckBox, RadioButton and any unrecognised or null name all become
            // GenericWidget, and the WidgetType set below is then the only thing that tells them
            // apart. The name checks are exact and case-sensitive.
            Widget newWidget = null;

            //Check type of widget to create
            if (widgetType == "TrackBar") newWidget = new TrackBarWidget();
            else if (widgetType == "TextBox") newWidget = new TextBoxWidget();
            else if (widgetType == "Label") newWidget = new LabelWidget();
            else if (widgetType == "Indicator") newWidget = new IndicatorWidget();
            else if (widgetType == "PictureBox") newWidget = new PictureBoxWidget();
            else if (widgetType == "ToggleButton") newWidget = new ToggleButtonWidget();
            else if (widgetType == "Button") newWidget = new ButtonWidget();
            else if (widgetType == "Meter") newWidget = new MeterWidget();
            else newWidget = new GenericWidget();

            //Set basic information
            newWidget.WidgetType = ConvertToWidgetType(widgetType);
            // GivenName holds the raw string that was passed in. So "Slider" yields a
            // GenericWidget whose WidgetType is Unknown and whose GivenName is "Slider".
            newWidget.GivenName = widgetType;
            return newWidget;
        }
    }
}
