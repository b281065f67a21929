using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	/// <summary>
	/// This class represents a Widget that is a Button.
	/// </summary>
	public class ButtonWidget : AbstractWidget, Widget
	{
		/// <summary>
		/// Adds the widget to the given Control Panel and 
		/// moves it to the specified location within that Panel.
		/// </summary>
		/// <param name="form">The Control Panel to add this Widget to.</param>
		public override void AddToForm(Form form , Point parentOffset)
		{
			// The control has to exist before its location is set and its handlers are attached.
			this.createControl();

			// The stored location is relative to the parent, so the offset is added: a location of
			// (10, 20) with an offset of (5, 5) gives (15, 25).
			Point location = new Point(this.location.X + parentOffset.X , this.location.Y + parentOffset.Y );

			control.Location = location;

			// The handlers are attached after the location is set, so placing the control does not
			// fire LocationChanged on this widget.
			control.SizeChanged += new EventHandler(control_SizeChanged);
			control.LocationChanged += new EventHandler(control_LocationChanged);

			form.Controls.Add(control);
		}

		/// <summary>
		/// Creates the Widget's Button and sets its display properties.
		/// </summary>
		protected override Control createControl()
		{
			// Each call makes a new button, and the one made earlier is no longer kept in the
			// control field.
			control = new Button();
			Button button = control as Button;
			control.Size = size;
			button.Name = givenName;
			button.Text = givenName;
			button.Font = new Font( "Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			button.Tag = givenName;
			button.Click += new EventHandler( OnClick );

			return control;
		}

		public override void SetControlValue(object value)
		{
			// buttons do cause top leve action but don't have 
			//  values to set so there is never a need to handle updates here
		}

		public override void WriteToXMLFile(System.Xml.XmlTextWriter writer)
		{
			base.WriteToXMLFile(writer);
		}

		public override void ParseAttribute(System.Xml.XmlNode xmlNode)
		{
			// unused Abstract methoded implementation
		}

		/// <summary>
		/// Callback invoked when the user Clicks on this Widget.
		/// Notifies the ModelFacade(Controller) that the Widget's
		/// Model Property was triggered by the user.
		/// </summary>
		private void OnClick(object sender, EventArgs args)
		{
			// A widget with an empty identifier does nothing when clicked. A button carries no
			// value, so the facade always receives null.
			if(this.ModelPropertyID != "") {			
				Model_Facade.Instance.SetPropertyValue(this.ModelPropertyID, null);
			}
		}
	}
}
