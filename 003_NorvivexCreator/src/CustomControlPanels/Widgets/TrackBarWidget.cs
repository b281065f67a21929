/*
 * Shows a vertical TrackBar tied to a model property. Range, tick spacing and step come from
 * fields that ParseAttribute fills and WriteToXMLFile saves. createControl copies these fields
 * into the bar, so parsing must come before AddToForm for them to take effect. Moves by the user
 * and values set through SetControlValue both raise ValueChanged, which passes the new value to
 * Model_Facade.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
public class TrackBarWidget : AbstractWidget, Widget
{
    protected int TickFrequency { get { return tickFrequency; } set{ tickFrequency = value;}}
    protected int Minimum { get { return minimum; } set{ minimum = value;}}
    protected int Maximum { get { return maximum; } set{ maximum = value;}}
    protected int SmallChange { get { return smallChange; } set{ smallChange = value;}}

    private int tickFrequency = 6;
    private int minimum = -61;
    private int maximum = 12;
    private int smallChange = 1;

    public override void AddToForm(Form form, Point parentOffset)
    {
        createControl();
        Point location = new Point(this.location.X + parentOffset.X, this.location.Y + parentOffset.Y);
        this.control.Location = location;
		control.SizeChanged += new EventHandler(control_SizeChanged);
		control.LocationChanged += new EventHandler(control_LocationChanged);
        form.Controls.Add(this.control);
    }

    protected override Control createControl()
    {
        this.control = new TrackBar();
        this.control.Text = this.givenName;
        this.control.Size = this.size;

        TrackBar bar = this.control as TrackBar;
        bar.Tag = "level";
        bar.SmallChange = smallChange;
        bar.TickFrequency = tickFrequency;
        bar.Orientation = Orientation.Vertical;
        bar.Maximum = maximum;
        bar.Minimum = minimum;
        bar.BackColor = Color.FromArgb(231, 227, 231);
        bar.ValueChanged += new EventHandler(this.OnControlValueChanged);

        return this.control;
    }

    public override void SetControlValue(object value)
    {
        TrackBar bar = this.control as TrackBar;
        int current = bar.Value;
        // Convert.ToInt32 rounds fractional input to the nearest integer, with halves going to the
        // even one, so 2.5 becomes 2 and 3.5 becomes 4. A result outside Minimum..Maximum is
        // rejected by the TrackBar with an exception.
        int input = Convert.ToInt32(value);
        // Returning on an equal value skips the assignment, so no ValueChanged fires and nothing
        // is written back to the model.
        if (input == current){
            return;
        }
        else
        {
            bar.Value = input;
        }
    }

	public override void WriteToXMLFile(XmlTextWriter writer)
	{
		base.WriteToXMLFile(writer);
		// These element names match the ones ParseAttribute reads, so a saved widget reloads with
		// the same range and steps.
		writer.WriteElementString("Minimum", Minimum.ToString());
		writer.WriteElementString("Maximum", Maximum.ToString());
		writer.WriteElementString("TickFrequency", TickFrequency.ToString());
		writer.WriteElementString("SmallChange", SmallChange.ToString());
	}


	public override void ParseAttribute(XmlNode xmlNode)
	{
		// Names other than these four are ignored here. A non-numeric body makes Int32.Parse
		// throw.
		if(xmlNode.Name.Equals("Minimum")) minimum = Int32.Parse(xmlNode.InnerText);
		if(xmlNode.Name.Equals("Maximum")) maximum = Int32.Parse(xmlNode.InnerText);
		if(xmlNode.Name.Equals("TickFrequency")) tickFrequency = Int32.Parse(xmlNode.InnerText);
		if(xmlNode.Name.Equals("SmallChange")) smallChange = Int32.Parse(xmlNode.InnerText);
	}


    private void OnControlValueChanged(object sender, EventArgs args)
    {
        TrackBar updatedControl = sender as TrackBar;
        int newValue = updatedControl.Value;
        // Without a model property ID, a move only changes the bar.
        if (this.ModelPropertyID != null && this.ModelPropertyID != "")
        {
            Model_Facade.Instance.SetPropertyValue(ModelPropertyID, newValue);
        }        
    }
}
}
