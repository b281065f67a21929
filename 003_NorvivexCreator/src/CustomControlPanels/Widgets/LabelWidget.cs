/*
 * Builds a bold, dark-blue Windows Forms Label and places it on a form, shifted by the parent's
 * offset. AddToForm creates the label, positions it, hooks its size and location events and adds
 * it to the form. The text setters write straight to that label, so they require it to exist
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.CustomControlPanels.Widgets {
    public class LabelWidget : AbstractWidget, Widget {
        public override void AddToForm(System.Windows.Forms.Form form, System.Drawing.Point parentOffset) {
            createControl();
            // The widget's own location is relative to its parent, so the offsets are added:
            // location (10,5) with parentOffset (100,50) gives (110,55).
            Point widgetLocation = new Point(location.X+parentOffset.X, location.Y+parentOffset.Y);
            control.Location = widgetLocation;
            control.SizeChanged += new EventHandler(control_SizeChanged);
            control.LocationChanged += new EventHandler(control_LocationChanged);
            form.Controls.Add(control);
        }
        protected override Control createControl() {
            control = new Label();
            control.Text = givenName;
            control.Size = size;
            constrainSize();
            Label label = (control as Label);
            label.Font = new Font("Arial", 8.25f, FontStyle.Bold,GraphicsUnit.Point, ((byte)(0)));
            label.ForeColor = Color.FromArgb(0,0,64);
            label.TextAlign = ContentAlignment.BottomLeft;
            return control;
        }
        private string labelString = "";
        public string LabelString {
            get { return labelString; }
            set {
                labelString = value;
                // The control must already exist when this is set, or the assignment throws.
                control.Text = labelString;
            }
        }//LabelString

        public void SetLabelText(String val) {
            GivenName = val;
            control.Text = val;
        }
        /// <summary>
        /// Any value passed here is ignored, so a label's text changes only through LabelString or
        /// SetLabelText.
        /// </summary>
        public override void SetControlValue(object value){
        }
        private void OnControlValueChanged(object sender, System.EventArgs args) { }
    }//LabelWidget
}//namespace Norvivex.Creator.CustomControlPanels.Widgets
