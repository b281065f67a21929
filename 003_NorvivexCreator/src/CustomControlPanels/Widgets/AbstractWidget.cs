/*
 * Base class for panel widgets: it holds a widget's kind, name, model property link, location and
 * size, builds the matching WinForms control and keeps those fields in step with it. AddToForm or
 * AddToGroup calls createControl, places the control at the widget location plus the parent offset
 * and hooks its size and location events. The handlers copy the control's geometry back into the
 * fields, snapping it to a grid when the shared model's SnapToGrid flag is on. Only createControl
 * sets the control field, so RemoveFromForm, SetVisibility and the handlers need an add call
 * first.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Xml;
using style.net.lib;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public abstract class AbstractWidget
	{

		#region Protected Attributes
		/// <summary>
		/// The kind chosen here picks which control createControl builds, and WriteToXMLFile saves
		/// it through WidgetFactory's string form.
		/// </summary>
		protected Widget_Type widgetType;
		/// <summary>
		/// The live control, set only by createControl; it stays null until the widget has been
		/// added, and the event handlers and RemoveFromForm use it without a null check.
		/// </summary>
		protected Control control;
		/// <summary>
		/// Position relative to the parent; the parent offset is added only to the control's
		/// position and is not stored here.
		/// </summary>
		protected System.Drawing.Point location = new System.Drawing.Point(0,0);
		protected System.Drawing.Size size = new System.Drawing.Size(0,0);
		protected string givenName = "";
		protected string modelPropertyID = "";
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public AbstractWidget()
		{

		}
		#endregion

		/// <summary>
		/// Builds the control and adds it to the group box at location plus parentOffset, with the
		/// given name as its text and size as its size. Does nothing when createControl returns
		/// null.
		/// </summary>
		public void AddToGroup(GroupBox group, System.Drawing.Point parentOffset)
		{
			Control newControl = createControl();
			if(newControl==null)
				return;
			Point offsetPoint = new Point(location.X+parentOffset.X,location.Y+parentOffset.Y);
			newControl.Location = offsetPoint;
			newControl.Text = givenName;
			newControl.Size = size;

			newControl.SizeChanged += new EventHandler(control_SizeChanged);
			newControl.LocationChanged += new EventHandler(control_LocationChanged);

			group.Controls.Add(newControl);
		}

		/// <summary>
		/// Reads the control field rather than sender. With snapping on, X is truncated to a
		/// multiple of 10 and Y to a multiple of 5, so (37, 23) becomes (30, 20). The inequality
		/// checks matter: moving the control raises this event again, and the second pass finds the
		/// values already snapped, so the recursion stops.
		/// </summary>
		protected void control_LocationChanged(object sender,EventArgs e)
		{
			if(Model_Facade.Instance.SnapToGrid)
			{
				int tempW = (control.Location.X/10)*10;
				int tempH = (control.Location.Y/5)*5;

				if(Location.X!=tempW || Location.Y!=tempH)
				{
					Location=new Point(tempW,tempH);
				}

				if(control.Location.X!=tempW || control.Location.Y!=tempH)
				{
					control.Location = new Point(tempW,tempH);
				}
			}
			else
			{
				// Without snapping, the widget simply follows wherever the control was moved.
				Location = new Point(control.Location.X, control.Location.Y);
			}
		}

		protected void control_SizeChanged(object sender,EventArgs e)
		{
			if(Model_Facade.Instance.SnapToGrid)
			{
				this.constrainSize();
			}
			else
			{
				Size=new System.Drawing.Size(control.Size.Width,control.Size.Height);
			}
		}

		/// <summary>
		/// Snaps both sides down to a multiple of 4 and raises the height to at least 12, so 50x10
		/// becomes 48x12. The Size setter does not touch the control, so the control is resized
		/// separately. That resize raises SizeChanged again, which then finds nothing to change.
		/// </summary>
		protected void constrainSize()
		{
			if(control==null)
				return;
			int width = (control.Size.Width/4)*4;
			int height = (control.Size.Height/4)*4;
			if(height<12)
			{
				height=12;
			}
			if(Size.Width!=width || Size.Height!= height)
			{
				Size=new System.Drawing.Size(width,height);
			}

			if((control.Size.Width!=width || control.Size.Height!=height))
			{
				control.Size = new System.Drawing.Size(width,height);
			}

		}

		/// <summary>
		/// A new delegate for the same method and instance equals the one that was added, so -=
		/// detaches the handlers before the control is removed.
		/// </summary>
		public virtual void RemoveFromForm(Form form)
		{
			control.SizeChanged-=new EventHandler(control_SizeChanged);
			control.LocationChanged-=new EventHandler(control_LocationChanged);
			form.Controls.Remove(control);
		}

		public virtual void SetVisibility(bool val)
		{
			control.Visible = val;
		}

		/// <summary>
		/// given the offset of the parent control, create the control
		/// and place it on the form.
		/// </summary>
		/// <param name="form">
		/// form the widget will be placed on
		/// </param>
		/// <param name="parentOffset">
		/// used to calculate the location of the widget
		/// </param>
		public virtual void AddToForm(Form form, System.Drawing.Point parentOffset)
		{
			Control newControl = createControl();
			if(newControl==null)
				return;
			Point offsetPoint = new Point(location.X+parentOffset.X,location.Y+parentOffset.Y);
			newControl.Location = offsetPoint;
			newControl.Text = givenName;
			newControl.Size = size;

			newControl.SizeChanged+=new EventHandler(control_SizeChanged);
			newControl.LocationChanged +=new EventHandler(control_LocationChanged);

			form.Controls.Add(newControl);
		}

		/// <summary>
		/// For Panel the control field is left unchanged, so this returns whatever was built
		/// before, or null, and the add methods then skip the widget. Meter also forces a 12x190
		/// size and shifts X by 10 when it is exactly 75.
		/// </summary>
		protected virtual Control createControl()
		{
			if(widgetType == Widget_Type.GroupBox)
			{
				control = new GroupBox();
			}
			else if(widgetType==Widget_Type.WidgetGroup)
			{
				control = new GroupBox();
			}
			else if(widgetType==Widget_Type.Panel)
			{

			}
			else if(widgetType==Widget_Type.ComboBox)
			{
				control = new ComboBox();
			}
			else if(widgetType==Widget_Type.ListBox)
			{
				control = new ListBox();
			}
			else if(widgetType==Widget_Type.Button)
			{
				control = new Button();
			}
			else if(widgetType==Widget_Type.CheckBox)
			{
				control = new CheckBox();
			}
			else if(widgetType==Widget_Type.RadioButton)
			{
				control = new RadioButton();
			}
			else if(widgetType==Widget_Type.Indicator)
			{
				control = new PictureBox();
			}
			else if(widgetType==Widget_Type.Meter)
			{
				control = new PM8500LevelMeter();
				this.Size = new Size(12,190);
				if(Location.X==75)
					this.Location = new Point(Location.X+10,Location.Y);
			}
			else if(widgetType==Widget_Type.PictureBox)
			{
				control = new PictureBox();
			}
			return control;
		}

		#region Public Accessors

		public Widget_Type WidgetType
		{
			get
			{
				return widgetType;
			}
			set
			{
				widgetType = value;
			}
		}

		public string GivenName
		{
			get
			{
				return givenName;
			}
			set
			{
				givenName = value;
			}
		}

		public void SetText(string val)
		{
			if(control!=null)
				control.Text=val;
		}

		public string ModelPropertyID
		{
			get
			{
				return modelPropertyID;
			}
			set
			{
				modelPropertyID=value;
			}
		}

		public System.Drawing.Size Size
		{
			get
			{
				return size;
			}
			set
			{
				size=value;
			}
		}

		/// <summary>
		/// Setting the location also moves the live control, which raises LocationChanged; the Size
		/// setter has no such link.
		/// </summary>
		public System.Drawing.Point Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
				if(control!=null)
					control.Location = this.location;
			}
		}
		#endregion

		#region Public Methods
		public virtual void AddWidget(Widget widget)
		{
	    }

		public virtual void SetControlValue(object value)
		{
	    }

		/// <summary>
		/// Writes GivenName and WidgetType, then ModelPropertyID only when it is non-empty, then
		/// Location (left/top) and Size (width/height) as attributes. Overrides append their own
		/// elements after calling this.
		/// </summary>
		public virtual void WriteToXMLFile (XmlTextWriter writer)
		{
			string typeString = WidgetFactory.ConvertWidgetTypeToString(widgetType);
			writer.WriteElementString("GivenName", givenName);
			writer.WriteElementString("WidgetType", typeString);
			if(modelPropertyID!="")
				writer.WriteElementString("ModelPropertyID", modelPropertyID);
			writer.WriteStartElement("Location");
			writer.WriteAttributeString("left", location.X.ToString());
			writer.WriteAttributeString("top",location.Y.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("Size");
			writer.WriteAttributeString("width", size.Width.ToString());
			writer.WriteAttributeString("height",size.Height.ToString());
			writer.WriteEndElement();
		}

		public virtual void ParseAttribute(XmlNode xmlNode)
		{
		}

		/// <summary>
		/// Counts this widget as one match when its name contains matchString; an empty matchString
		/// matches every name.
		/// </summary>
		public virtual int GetWidgetCount(string matchString)
		{
			if(GivenName.Contains(matchString))
				return 1;
			return 0;
		}

		public virtual void GetMatchingWidgets(string matchString, System.Collections.ArrayList matchingWidgets)
		{
			if(GivenName.Contains(matchString))
				matchingWidgets.Add(this);
		}
		#endregion
	}
}
