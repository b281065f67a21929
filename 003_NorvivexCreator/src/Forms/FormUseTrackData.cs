/*
 * Moves node property values to and from controls whose Tag names the property. A track bar uses
 * one of two scales: a linear one, scaled by a power of ten taken from the configured step, or the
 * fixed 0..145 half-dB scale used for LOGARITHMIC curves and missing configs. InitializeControl
 * sets a track bar's range, SetControlValue_Ex writes a node value into a control, and
 * OnControlUpdate reads the control back through GetControlValue into node[tag].
 */
using System;
using System.Windows.Forms;

using SyraNo = com.syrano.win.TrackDial;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Form that uses a tracking bar to set an attribute
	/// </summary>
	public class FormUseTrackData : Forms.AbstructFormUseValidateProperty
	{
		public delegate object GetControlValueInvoker(Control control);

		protected FormUseTrackData() : base(){ }
		public FormUseTrackData(AbstractNode node) : base(node) { }

		#region Instance Method
		/// <summary>
		/// These are the fixed half-dB scale limits: values run from -999 (undefined) to 12, the
		/// default is 0, the step is 0.5 with 2 slider positions per dB, and the slider spans
		/// 0..145 with 0 dB at 121.
		/// </summary>
		public override double NowMaximum()
		{
			return 12.0;
		}

		public override double NowMinimum()
		{
			return -999.0;
		}

		public override double NowDefault()
		{
			return 0.0;
		}

		public override double NowStep()
		{
			return 0.5;
		}

		public override double NowStepPerPitch()
		{
			return 2.0;
		}

		public override double NowTrackBarMaximum()
		{
			return 145.0;
		}

		public override double NowTrackBarBase()
		{
			return 121.0;
		}

		public override string NowFormat()
		{
			return strDefaultCurrentFormat;
		}

		/// <summary>
		/// Converts dB to a slider position by doubling and adding 121. "-3.5" gives 114, and
		/// "-999" gives a negative number that is clamped to 0.
		/// </summary>
		public void SetTrackBarValue_Ex(TrackBar bar, string val, double propMax)
		{
			// The slider goes from 0 to 145:
			// 0 = undefined
			// 121 = 0dB
			// 145 = +12dB
			// Resolution is 0.5
			double v = ConvertStringtoValidDouble(val.ToString());
			v *= 2;
			v += 121;
			if (v < 0)
			{
				v = 0;
			}
			else if (v > 145)
			{
				v = 145;
			}
			try
			{
				// An exception is swallowed here, for example when the bar's own range is narrower
				// than 0..145.
				bar.Value = (int)v;
			}
			catch (Exception) { }
		}

		/// <summary>
		/// This is the reverse of SetTrackBarValue_Ex: 0 returns "-999", and 114 gives -3.5 in the
		/// default format.
		/// </summary>
		public string GetTrackBarValue_Ex(TrackBar bar, double dstep)
		{
			#region Magic values numbers meanings
			// The slider goes from 0 to 145:
			// 0 = undefined
			// 121 = 0dB
			// 145 = +12dB
			// Resolution is 0.5
			#endregion

			if (bar.Value == 0)
			{
				return (-999).ToString();
			}
			else
			{
				double v = bar.Value;
				v -= 121;	// 0dB is at slider = 121
				v /= 2;
				return string.Format(strDefaultCurrentFormat, v);
			}
		}

		/// <summary>
		/// CONTROL-SPECIFIC: this function should control HOW the
		///  cptroller's value is made into a string that will be
		/// stored into the node instance value!!!
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		protected override object GetControlValue(Control control)
		{
			// Only tags accepted by IsValidTagName are converted here; anything else goes to the
			// base class.
			if ((control.Tag != null) && IsValidTagName(control.Tag.ToString()))
			{
				if (control is TrackBar) //CONTROL-SPECIFIC
				{
					PropertyConfig config = node.GetPropertyConfig(node.ActiveBankName, control.Tag.ToString());
					// A missing config or a LOGARITHMIC curve falls through to the half-dB scale.
					if ((config != null) && (config.ValueCurve != "LOGARITHMIC"))
					{
						// The scale is 10 raised to the decimal count of the step. If that count
						// is 1 for a 0.1 step, position 25 reads as 2.5.
						double scale = Math.Pow(10, NumberHelper.GetDecimalCount(double.Parse(config.ValueStep)));
						return ConvertDoubletoValidString(((TrackBar)control).Value / scale);
					}
					return GetTrackBarValue_Ex((TrackBar)control, 0.5);
				}
				if (control is NumericUpDown)
				{
					return ConvertDoubletoValidString((double)((NumericUpDown)control).Value);
				}
				if (control is TextBox)
				{
					return ConvertStringtoValidString(((TextBox)control).Text);
				}
			}
			return base.GetControlValue(control);
		}

		protected bool SetControlValue_Ex(Control control, string propName, object val)
		{
			if (IsValidTagName(control.Tag.ToString()))
			{
				if (control is TrackBar)
				{
					val = node.EvaluateValue(propName, val);
					PropertyConfig config = node.GetPropertyConfig(node.ActiveBankName, propName);
					if ((config != null) && (config.ValueCurve != "LOGARITHMIC"))
					{
						TrackBar bar = (TrackBar)control;
						double scale = Math.Pow(10, NumberHelper.GetDecimalCount(double.Parse(config.ValueStep)));
						// The value is rounded, then clamped to the bar's range, so out-of-range
						// values pin at an end instead of making the Value setter throw.
						int pos = (int)Math.Round(ConvertStringtoValidDouble(val.ToString()) * scale);
						bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, pos));
						return true;
					}
					//Is assuming that the propMax is never change (double)node.GetPropertyMax(node.ActiveBankName, propName)
					SetTrackBarValue_Ex((TrackBar)control, String.Format(strDefaultCurrentFormat, val.ToString()), 12.0);
					return true;
				}
				if (control is TextBox)
				{
					SetTextForTargetTextBox(control, ConvertStringtoValidString(val.ToString()));
					return true;
				}
			}
			// Returns false for an invalid tag or for any control that is neither TrackBar nor
			// TextBox.
			return false;
		}

		/// <summary>
		/// CONTROL-SPECIFIC: this function reacts to changes in THAT control VALUE
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="evt"></param>
		protected override void OnControlUpdate(Object sender, EventArgs evt)
		{
			Control ctrl = (Control)sender;
			string propName = (string)ctrl.Tag;

			try
			{
				// Any exception from conversion or from the node assignment drops this update
				// without notice.
				node[propName] = GetControlValue(ctrl);
			}
			catch (Exception)
			{
				return;
			}
		}
		#endregion

		/// <summary>
		/// Only track bars are configured; a missing config leaves the control untouched.
		/// </summary>
		protected override void InitializeControl(Control control, string propName)
		{
			PropertyConfig config = node.GetPropertyConfig(node.ActiveBankName, propName);
			if (config == null)
			{
				return;
			}
			string strClass = config.Class;
			System.Type clsType = Type.GetType(strClass);
			string minValue = config.MinValue;
			string maxValue = config.MaxValue;
			string ValueStep = config.ValueStep;

			if (control is TextBox) return;
			if (control is TrackBar)
			{
				TrackBar t = control as TrackBar;
				string ValueCurve = config.ValueCurve;
				double propMin = double.Parse(minValue);
				double propMax = double.Parse(maxValue);
				double dstep = double.Parse(ValueStep);

				if (ValueCurve == "LOGARITHMIC")
				{
					int valPrecision = NumberHelper.GetDecimalCount(dstep);
					t.Maximum = 145;
					t.Minimum = 0;
					t.SmallChange = 1;
				}
				else
				{
					int valPrecision = NumberHelper.GetDecimalCount(dstep);
					// Min, max and step are scaled by the same power of ten. A range of -10..10
					// with step 0.5 and one decimal gives -100..100 with SmallChange 5.
					t.Maximum = (int)(propMax * Math.Pow(10, valPrecision));//val is positive
					t.Minimum = (int)(propMin * Math.Pow(10, valPrecision));//val is negative - set by the formula
					t.SmallChange = (int)(dstep * Math.Pow(10, valPrecision));
				}
				return;
			}
			if (control is Button) return;
			if (control is ComboBox) return;
			if (control is SyraNo) return;
			if (control is CheckBox) return;
			if (control is Label) return;
			if (control is NumericUpDown) return;
		}
	}
}
