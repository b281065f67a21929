using System;
using System.Drawing;
using System.Windows.Forms;


namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public class IndicatorWidget : AbstractWidget, Widget
	{
		public string LabelString
		{
			get { return labelString; }
			set
			{
				labelString = value;
				// Assumes the control was already created; setting this earlier dereferences a
				// null control.
				control.Text = labelString;
			}
		}

		/********** private data members ***********/
		private string labelString = "";

		/***********************************************
		 * Public Methods                              *
		 ***********************************************/
		public override void AddToForm(Form form, Point parentOffset)
		{
			// The control must exist before its location is set and events are attached; each call
			// builds a new Label.
			createControl();
			// The stored location is relative to the parent, so the parent offset is added, e.g.
			// (10,5) plus (100,40) gives (110,45).
			Point compensatedLocation = new Point((location.X + parentOffset.X),
												  (location.Y + parentOffset.Y));
			control.Location = compensatedLocation;
			control.SizeChanged		+= new System.EventHandler(control_SizeChanged);
			control.LocationChanged += new System.EventHandler(control_LocationChanged);
			form.Controls.Add(control);
		}

		// Create a Custom Widget.
		//*********************** CTOR **********************
        public IndicatorWidget ()
		{

		}

		/*************************************
		 * AbstractPanelObject ovverrides *
		 *************************************/
		/// <summary>
		/// This method will create the windows control that the 
		/// PanelObject holds. This is necessary so that when the
		/// New Custom PanelObject deserializer gets a hold of 
		/// the PanelObject to run in the window. 
		/// </summary>
		/// <returns>Initialized windows control corresponding to PanelObject</returns>
		protected override Control createControl()
        {
			control = new Label();
			control.Text = "";
			control.Size = size;
			Label lblControl = control as Label;
			lblControl.BorderStyle = BorderStyle.Fixed3D;
			lblControl.BackColor = Color.LightGray;
			return control;
		}

		public override void SetControlValue(Object value)
		{
			string val = value.ToString();
			// Color.FromName never throws on an unknown name; it returns a colour with zero ARGB,
			// so the label turns transparent-black rather than failing. A null value throws before
			// this on ToString.
			control.BackColor = Color.FromName(val);
		}

		/******************** Event Handlers ******************/
		private void OnControlValueChanged(Object sender, System.EventArgs args)
		{
			// This reads the EventArgs object's ToString, not a colour name carried by the event.
			string val = args.ToString();
			control.BackColor = Color.FromName(val);
		}

	   
	}
}
