using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	/// <summary>
	/// Container widget that holds child widgets in widgetList and adds them as children of a
	/// GroupBox, recursing into nested groups.
	/// </summary>
	public class GroupWidget : AbstractWidget, Widget
	{
		public override void AddWidget(Widget widget)
		{
			widgetList.Add(widget);
		}

		public override void AddToForm(System.Windows.Forms.Form form, Point parentOffset)
		{
			// Children are placed relative to the GroupBox itself, so they get a zero offset
			// instead of the form offset.
			Point mefordless = new Point(0,0);
			// Create the control
			control = new GroupBox();
			control.Text = GivenName;
			control.Size = size;
			Point finalLocation = new Point(location.X + parentOffset.X,
                                            location.Y + parentOffset.Y);
			control.Location = finalLocation;
			control.SizeChanged += new System.EventHandler(control_SizeChanged);
			control.LocationChanged += new System.EventHandler(control_LocationChanged);
			form.Controls.Add(control);
			// determine offset for every control in this group.
			GroupBox myparent = control as GroupBox;
			foreach ( object child in widgetList)
			{
				Widget widget = child as Widget;
				// GenericWidget children are skipped here and are not added to this GroupBox.
				if ( widget is GenericWidget)  // All generic widgets will get moved to the panel also
					continue;
				// A null or non-Widget entry in widgetList would throw here, because the result of
				// the "as" cast is used without a check.
				widget.AddToGroup(myparent, mefordless);
			}
		}

		/// <summary>
		/// A nested group's own location already includes parentOffset, so its children are again
		/// placed at a zero offset inside it.
		/// </summary>
		public void AddToGroup(GroupBox group, Point parentOffset)
		{
			Control parent = createControl();
			// Leave the group out entirely, with none of its children, when no control could be
			// created.
			if ( parent == null)
			{
				return;
			}
			// The doubled plus is a unary plus and does not change the value, so this is location
			// plus parentOffset.
			Point finalLocation = new Point(location.X + + parentOffset.X,
											location.Y + + parentOffset.Y);
			parent.Location = finalLocation;
			parent.Text = givenName;
			parent.Size = size;
			parent.LocationChanged += new System.EventHandler(control_LocationChanged);
			parent.SizeChanged += new System.EventHandler(control_SizeChanged);
			group.Controls.Add(parent);
			// For any child widget set our child controls to be children of this control also
			GroupBox myparent = parent as GroupBox;
			// determine offset for every control in this group.
			Point offset = new Point(0,0);

			foreach ( object child in widgetList)
			{
				Widget widget = child as Widget;
				widget.AddToGroup(myparent, offset);
			}
		}

		/// <summary>
		/// Each child is written inside its own Widget element after the group's own data, so the
		/// nesting in the file follows the group tree.
		/// </summary>
		public override void WriteToXMLFile(XmlTextWriter writer)
		{
			base.WriteToXMLFile(writer);
			
			// for all the children widgets write them
			foreach( object child in widgetList)
			{
				Widget widget = child as Widget;
				writer.WriteStartElement("Widget");
				widget.WriteToXMLFile(writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// The count includes this group when its name matches; Contains is case-sensitive, and an
		/// empty matchString matches every name.
		/// </summary>
		public override int GetWidgetCount(string matchString)
		{
			int count = 0;
			if ( GivenName.Contains(matchString) )
                count++;
			// check for any widgets in any subgroup.
			foreach( Object widget in widgetList)
			{
				count += (widget as Widget).GetWidgetCount(matchString);
			}
			return count;
		}

		public override void GetMatchingWidgets(string matchString, ArrayList matchingWidgets)
		{
			// Matches are added in depth-first order, with the group placed before its children.
			if ( GivenName.Contains(matchString))
			{
				matchingWidgets.Add(this);
			}
			// check for any widgets in any subgroup.
			foreach( Object widget in widgetList)
			{
				 (widget as Widget).GetMatchingWidgets(matchString, matchingWidgets);
			}
		}

		public string LabelString
		{
			get
			{
				return labelString;
			}
			// Needs control to exist, because the text is pushed straight to it.
			set
			{
				labelString = value;
				control.Text = labelString;
			}
		}

		/// <summary>
		/// Returns the first match in depth-first order, or null; this group's own name is never
		/// compared.
		/// </summary>
		public Widget GetWidgetFromName(string widgetName)
		{
			Widget foundWidget = null;
			foreach ( Object widget in widgetList)
			{
				Widget real_widget = widget as Widget;
				if (  real_widget.GivenName == widgetName)
				{
					foundWidget = real_widget;
					break;
				}
                // if its a group widget determine if the given name is in one of our sub-groups
				if ( real_widget is GroupWidget)
				{
					Widget subWidget = (real_widget as GroupWidget).GetWidgetFromName(widgetName);
					if (subWidget != null)
					{
						foundWidget = subWidget;
						break;
					}
				}
			}
			return foundWidget;
		}
		
		/// <summary>
		/// Returns the live list and not a copy, so callers that change it change this group.
		/// </summary>
		public ArrayList GetWidgets()
		{
			return widgetList;
		}

		private string labelString = "";
		private ArrayList widgetList = new ArrayList();
	}
}
