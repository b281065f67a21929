/*
 * Shows a model property in a centered text box and writes the box text back to the model.
 * AddToForm builds the text box through createControl, offsets it by the parent position and adds
 * it to the form. SetControlValue turns some status names into short labels before showing them.
 * Pressing Enter or leaving the box sends its text to Model_Facade while IsUserModifyable is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace Norvivex.Creator.CustomControlPanels.Widgets {
	public class TextBoxWidget : AbstractWidget, Widget {
		private bool _isUserModifyable = true;

		public TextBoxWidget() {
		}
		
		/// <summary>
		/// Add a control to a specified form, with the specified parent offset.
		/// </summary>
		public override void AddToForm(Form form, Point parentOffset) {
			// Assigns the control field that the following lines use, so it has to run first; its
			// return value is not needed here.
			createControl();
			
			Point offsetPosition = new Point(location.X + parentOffset.X, location.Y + parentOffset.Y);
            control.Location = offsetPosition;
			
			control.SizeChanged += new EventHandler(control_SizeChanged);
			control.LocationChanged += new EventHandler(control_LocationChanged);
			
			form.Controls.Add(control);
		}

        protected override Control createControl() {
			control = new TextBox();
			control.Size = size;
			
			TextBox textBox = control as TextBox;
			textBox.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			textBox.Name = givenName;
			textBox.Text = "";
			textBox.ReadOnly = true;
			textBox.TextAlign = HorizontalAlignment.Center;
			
			textBox.LostFocus += new EventHandler(OnControlValueChanged);
			textBox.KeyDown += new KeyEventHandler(OnKeyDown);
			
			return control;
		}
		
		private void OnKeyDown(Object sender, KeyEventArgs args) {
			TextBox textBox = sender as TextBox;
			if (textBox == null || args == null) {
			    return;
			}
			Keys keyData = args.KeyData;
			// Only Enter commits the text; other keys are left to the text box.
			if (keyData != Keys.Return) {
			    return;
			}
			this.OnControlValueChanged(textBox, EventArgs.Empty);
		}
		
		public bool IsUserModifyable {
			get {
				return _isUserModifyable;
			}
			set {
				_isUserModifyable = value;
			}
		}
		
		/// <summary>Set the text box value to a given value.</summary>
		/// <value>
		/// The value to set.
		/// </value>
        public override void SetControlValue(object value) {
            TextBox textBox = control as TextBox;
            string oldTeText = textBox.Text;
            string newTeText = value.ToString();
			// Known status names become short labels, e.g. "HiImpedanceOnOutput" shows as "OPEN".
			// Both temperature states show "TEMP", and any other value is shown as its ToString
			// text.
			switch(newTeText){
				case "NoAlarm":
					newTeText = "No Alarm";
					break;
				case "ExcessiveHiFreq":
					newTeText = "EHF";
					break;
				case "HiImpedanceOnOutput":
					newTeText = "OPEN";
					break;
				case "I2tEnergySensed":
					newTeText = "OVER";
					break;
				case "VoltageDiffSensed":
					newTeText = "ISHARE";
					break;
				case "DCVoltageSensed":
					newTeText = "DCVOLT";
					break;
				case "OverCurrProtectEnabled":
					newTeText = "SHORT";
					break;
				case "TempGainReduced":
					newTeText = "TEMP";
					break;
				case "TempAmpMuted":
					newTeText = "TEMP";
					break;
				default:
					break;
			}
			// Text is written only when it differs, so an unchanged value leaves the box
			// untouched.
			if(newTeText == oldTeText){
				return;
			}
			textBox.Text = newTeText;
		}

		private void OnControlValueChanged(object sender, EventArgs args) {
			// When false, edits stay in the box and are not written to the model.
			if (IsUserModifyable) {
				TextBox textBox = sender as TextBox;
				Model_Facade.Instance.SetPropertyValue(ModelPropertyID, textBox.Text);
			}
		}
	}
}
