/*
 * Wraps a LevelMeter as a panel widget: AddToForm builds the meter, places it at the widget
 * location plus the parent offset and adds it to the form. SetControlValue, GoOffline and the peak
 * setter then act on that meter, so they need it to exist first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using style.net.lib;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public class MeterWidget : AbstractWidget, Widget
	{
		LevelMeter levelMeter;

        public override void AddToForm(System.Windows.Forms.Form form, System.Drawing.Point parentOffset)
        {
            createControl();
            // Example: a widget location of (10, 20) inside a parent offset by (100, 50) lands at
            // (110, 70) on the form.
            Point location = new Point(this.location.X + parentOffset.X, this.location.Y + parentOffset.Y);
            this.control.Location = location;
			control.SizeChanged += new EventHandler(control_SizeChanged);
			control.LocationChanged += new EventHandler(control_LocationChanged);
            form.Controls.Add(this.control);
        }


        protected override Control createControl()
        {
            levelMeter = new LevelMeter();
            initializeMeter();

            control = levelMeter;
            LevelMeter visiControl = control as LevelMeter;
            visiControl.Name = this.givenName;
            visiControl.Text = this.givenName;
            visiControl.Tag = this.givenName;

            return control;
        }


        public override void SetControlValue(Object value)
        {
            // The value is read through its string form, so a null value or text that double.Parse
            // cannot read throws instead of moving the meter.
            double dType = double.Parse(value.ToString());

            levelMeter.Level = dType;
        }

        public void BringToFront()
        {
            if (levelMeter != null)
            {
                this.levelMeter.BringToFront();
                this.levelMeter.Visible = true;
            }
        }

        public void GoOffline()
        {
            // Drops the level to -100, below the -60 the meter starts at.
            this.levelMeter.Level = -100;
        }

        private void SetPeakHold(bool val)
        {
            this.levelMeter.PeakHold = val;
        }

        private void initializeMeter()
		{
			string imageToLoad = "Images\\General\\PM8500_LevelMeter_BackgroundImage.bmp";
			Image _backImage = Image.FromFile(imageToLoad);

			this.levelMeter.BackgroundImage = _backImage;
			this.levelMeter.ColorPeak = Color.Red;
			this.levelMeter.Level = -60.0;
			this.levelMeter.PeakHold = false;
			this.levelMeter.PeakLevel = -60.0;
		}
    }
}
