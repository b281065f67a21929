/*
 * Edits up to eight delay times of a Delay node, shown in the node's chosen unit while the node
 * stores them as sample counts. The constructor sizes the form for the node's type number, sets
 * unit labels and per-row limits, and loads each visible row from its time property. A user edit
 * raises a control's ValueChanged, and UpdateDelayTimePropValue converts the value from units to
 * samples and writes the time property. Property events come back through OnPropertyChanged, which
 * refreshes the controls. The static freeze_samples flag, shared by every open DelayForm, blocks
 * write-back while code is filling the controls.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Forms
{
	public partial class DelayForm : AbstractForm
	{
		/// <summary>
		/// Shared by all instances, so while one form holds it true, edits in any other DelayForm
		/// are not written back either.
		/// </summary>
		private static bool freeze_samples = false;
        private bool scaleSamples = false;
        /// <summary>
        /// Sample capacity that the fixed unit limits below are written for; a node reporting
        /// another capacity rescales them.
        /// </summary>
        private int max_samples = 144000;
        private double sample_scale = 1;

        public DelayForm(Delay ownerNode)
            : base(ownerNode) {

            // Example: a node returning 72000 gives sample_scale 0.5, so the millisecond limit
            // becomes 1500 instead of 3000.
            max_samples = ownerNode.GetMaxSamples();
            scaleSamples = (max_samples != 144000);
            if (scaleSamples) {
                sample_scale = ((double)max_samples) / 144000;
            }

			InitializeComponent();

			InitializeGUIComponents();
			// Filling the controls fires ValueChanged; freezing keeps those values set by code
			// from being written back as edits, and the finally restores the previous flag even if
			// setup throws.
			bool old_freeze = DelayForm.freeze_samples;
			DelayForm.freeze_samples = true;
			try {
				InitTypeControls();
				UpdateDelayTimeState();
			} finally {
				DelayForm.freeze_samples = old_freeze;
			}
		}

		/// <summary>
		/// Rows are hidden from the bottom up and the form shrinks by the height they covered. Type
		/// 2 or lower removes rows 5 to 8 (220 - 128 = 92 pixels), type 1 or lower also removes
		/// rows 3 and 4 (46), and type 0 also removes row 2 (22). That leaves 1, 2, 4 or 8 rows.
		/// </summary>
		private void InitTypeControls() {
			//set visibility
			if(Node.TypeNumber < 3) {
				panel8.Visible = false;
				panel7.Visible = false;
				panel6.Visible = false;
				panel5.Visible = false;
				Height -= panel8.Bottom - panel5.Top;
			}

			if(Node.TypeNumber < 2) {
				panel4.Visible = false;
				panel3.Visible = false;
				Height -= panel4.Bottom - panel3.Top;
			}

			if (Node.TypeNumber < 1) {
				panel2.Visible = false;
				Height -= panel2.Bottom - panel2.Top;
			}

			UpdateUnitLabel();
		}

		/// <summary>
		/// Removing the handler before adding it keeps a repeated call for the same control from
		/// subscribing it twice.
		/// </summary>
		protected override void InitializeGUIComponents(Control control) {
			base.InitializeGUIComponents(control);
			
			if(control is NumericUpDown) {
				NumericUpDown upDown = control as NumericUpDown;
				upDown.ValueChanged -= OnDelayTimeControlChanged;
				upDown.ValueChanged += OnDelayTimeControlChanged;
			}
		}

		private void OnDelayTimeControlChanged(object sender, EventArgs args) {
			NumericUpDown upDown = sender as NumericUpDown;
			if(upDown == null) {
				return;
			}

			UpdateDelayTimePropValue(upDown);
		}

		/// <summary>
		/// Reacts only to properties of this form's own node. A unit change relabels and reloads
		/// every visible row under freeze. A time property change reloads its one row unless
		/// frozen. A nonsample property change converts the unit value to samples, stores it in the
		/// matching time property and reloads the row, unless this form or the node has frozen
		/// samples.
		/// </summary>
		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args) {
			base.OnPropertyChanged(sender, args);
			if(args == null || args.OwnerObject == null) {
				return;
			}
			
			//make sure property is mine
			if(args.OwnerObject != OwnerNode || args.Property == null) {
				return;
			}

			//which property?
			if(args.Property.Name == Delay.PROP_UNIT_TYPE) {
				bool old_freeze = DelayForm.freeze_samples;
				DelayForm.freeze_samples = true;
				UpdateUnitLabel();
				UpdateDelayTimeState();
				DelayForm.freeze_samples = old_freeze;
			} else if(Regex.IsMatch(args.Property.Name, "^" + Delay.PROP_TIME + "[0-9]+$")) {
				if(DelayForm.freeze_samples == false) {
					// Stripping the prefix leaves the row number, so the time prefix followed by 3
					// yields row 3.
					int index = Int32.Parse(args.Property.Name.Replace(Delay.PROP_TIME, ""));
					UpdateDelayTimeControlValue(index);
				}
			} else if(Regex.IsMatch(args.Property.Name, "^" + Delay.PROP_NONSAMPLE + "[0-9]+$")) {
				if(DelayForm.freeze_samples == true || Node.SamplesFrozen() == true) {
					return;
				}

				int index = Int32.Parse(args.Property.Name.Replace(Delay.PROP_NONSAMPLE, ""));
				CreatorProperty delay_property = Node.GetProperty(Delay.PROP_TIME + index);
				if(delay_property == null) {
					return;
				}
				Double non_sample_val = (double)args.NewValue;

				//if property is surrogate, just do a fake update event if the samples haven't been frozen
				if(delay_property == Node.GetSerrugate()) {
					delay_property.SetValue(null, Node.unitsToSamples(non_sample_val), false, true, true, false);
				} else {
					delay_property.SetValue(Node.unitsToSamples(non_sample_val));
				}
				UpdateDelayTimeControlValue(index);
			}
		}

		/// <summary>
		/// Maps row numbers 1 to 8 to their controls; any other number gives null, which callers
		/// treat as nothing to do.
		/// </summary>
		private NumericUpDown GetDelayTimeControl(int index) {
			if(index == 1) {
				return upDownDelayTime1;
			} else if(index == 2) {
				return upDownDelayTime2;
			} else if(index == 3) {
				return upDownDelayTime3;
			} else if(index == 4) {
				return upDownDelayTime4;
			} else if(index == 5) {
				return upDownDelayTime5;
			} else if(index == 6) {
				return upDownDelayTime6;
			} else if(index == 7) {
				return upDownDelayTime7;
			} else if(index == 8) {
				return upDownDelayTime8;
			}

			return null;
		}

		/// <summary>
		/// Inverse of GetDelayTimeControl; returns -1 for a control that is not one of the eight
		/// rows.
		/// </summary>
		public int GetDelayTimeIndex(NumericUpDown delayTime) {
			if(delayTime == upDownDelayTime1) {
				return 1;
			} else if(delayTime == upDownDelayTime2) {
				return 2;
			} else if(delayTime == upDownDelayTime3) {
				return 3;
			} else if(delayTime == upDownDelayTime4) {
				return 4;
			} else if(delayTime == upDownDelayTime5) {
				return 5;
			} else if(delayTime == upDownDelayTime6) {
				return 6;
			} else if(delayTime == upDownDelayTime7) {
				return 7;
			} else if(delayTime == upDownDelayTime8) {
				return 8;
			}

			return -1;
		}

		/// <summary>
		/// Refreshes only the rows InitTypeControls leaves visible, using the same type-number
		/// thresholds; a negative type number refreshes none.
		/// </summary>
		private void UpdateDelayTimeState() {
			if(Node.TypeNumber >= 0) {
				UpdateDelayTimeControlState(1);
			}
			
			if(Node.TypeNumber >= 1) {
				UpdateDelayTimeControlState(2);
			}
			
			if(Node.TypeNumber >= 2) {
				UpdateDelayTimeControlState(3);
				UpdateDelayTimeControlState(4);
			}
			
			if(Node.TypeNumber >= 3) {
				UpdateDelayTimeControlState(5);
				UpdateDelayTimeControlState(6);
				UpdateDelayTimeControlState(7);
				UpdateDelayTimeControlState(8);
			}
		}

		/// <summary>
		/// Same thresholds as UpdateDelayTimeState, so hidden rows keep their designer text.
		/// </summary>
		private void UpdateUnitLabel() {
            if (Node.TypeNumber >= 0) {
                UpdateUnitLabel(1);
            }

            if (Node.TypeNumber >= 1) {
                UpdateUnitLabel(2);
            }

            if (Node.TypeNumber >= 2) {
                UpdateUnitLabel(3);
                UpdateUnitLabel(4);
            }

            if (Node.TypeNumber >= 3) {
                UpdateUnitLabel(5);
                UpdateUnitLabel(6);
                UpdateUnitLabel(7);
                UpdateUnitLabel(8);
            }
		}

		private void UpdateUnitLabel(int index) {
			Label label = null;
			if(index == 1) {
				label = labelUnit1;
			} else if(index == 2) {
				label = labelUnit2;
			} else if(index == 3) {
				label = labelUnit3;
			} else if(index == 4) {
				label = labelUnit4;
			} else if(index == 5) {
				label = labelUnit5;
			} else if(index == 6) {
				label = labelUnit6;
			} else if(index == 7) {
				label = labelUnit7;
			} else if(index == 8) {
				label = labelUnit8;
			}

			if(label == null) {
				return;
			}

			// A unit type outside the six cases leaves the label text unchanged.
			Delay.UnitType type = (Delay.UnitType)Node[Delay.PROP_UNIT_TYPE];
			switch(type) {
				case Delay.UnitType.feet: {
					label.Text = "ft.";
					return;
				}
				case Delay.UnitType.inch: {
					label.Text = "inch";
					return;
				}
				case Delay.UnitType.meter: {
					label.Text = "m";
					return;
				}
				case Delay.UnitType.millimeter: {
					label.Text = "mm";
					return;
				}
				case Delay.UnitType.milliseconds: {
					label.Text = "msec";
					return;
				}
				case Delay.UnitType.sample: {
					label.Text = "sample";
					return;
				}
			}
		}

		/// <summary>
		/// Row limits depend on the unit type. The five non-sample units get a fixed step, a
		/// maximum multiplied by sample_scale when the node capacity differs from 144000, and three
		/// decimal places. Samples use the property's LimitProperty, or else 0 to max_samples in
		/// steps of 1. Only the sample case sets Minimum; the other units keep whatever Minimum the
		/// control already has.
		/// </summary>
		private void UpdateDelayTimeControlState(int index) {
			NumericUpDown delayTime = GetDelayTimeControl(index);
			if(delayTime == null) {
				return;
			}

			//reset control state
			delayTime.Maximum = Decimal.MaxValue;
			// Maximum was lifted first so that loading the stored value cannot exceed the previous
			// unit's limit, since NumericUpDown throws when Value is set above Maximum.
			UpdateDelayTimeControlValue(index);

			Delay.UnitType type = (Delay.UnitType)Node[Delay.PROP_UNIT_TYPE];
			CreatorProperty delay_property;
			switch(type) {
				case Delay.UnitType.feet: {
					delayTime.Increment = new decimal(0.0251599375);
                    if (scaleSamples) {
                        delayTime.Maximum = (decimal)(3382.874 * sample_scale);
                    } else {
                        delayTime.Maximum = new decimal(3382.874);
                    }
					delayTime.DecimalPlaces = 3;
					return;
				}
				case Delay.UnitType.inch: {
					delayTime.Increment = new decimal(0.301919291666);
                    if (scaleSamples) {
                        delayTime.Maximum = (decimal)(40594.488 * sample_scale);
                    } else {
                        delayTime.Maximum = new decimal(40594.488);
                    }
					delayTime.DecimalPlaces = 3;
					return;
				}
				case Delay.UnitType.meter: {
					delayTime.Increment = new decimal(0.00766875);
                    if (scaleSamples) {
                        delayTime.Maximum = (decimal)(1031.1 * sample_scale);
                    } else {
                        delayTime.Maximum = new decimal(1031.1);
                    }
					delayTime.DecimalPlaces = 3;
					return;
				}
				case Delay.UnitType.millimeter: {
					delayTime.Increment = new decimal(7.66875);
                    if (scaleSamples) {
                        delayTime.Maximum = (decimal)(1.0311E6 * sample_scale);
                    } else {
                        delayTime.Maximum = new decimal(1031100);
                    }
					delayTime.DecimalPlaces = 3;
					return;
				}
				case Delay.UnitType.milliseconds: {
					delayTime.Increment = new decimal(0.02083333);
                    if (scaleSamples) {
                        delayTime.Maximum = (decimal)(3E3 * sample_scale);
                    } else {
                        delayTime.Maximum = new decimal(3000);
                    }
					delayTime.DecimalPlaces = 3;
					return;
				}
				case Delay.UnitType.sample: {
					// Looks up the row's property by the control's Tag; casting Step, Max and Min
					// through int drops any fraction.
					delay_property = Node.GetProperty(delayTime.Tag as string);
					if(delay_property != null && delay_property.LimitProperty != null) {
						delayTime.DecimalPlaces = 0;
						delayTime.Increment = (decimal)(int)delay_property.LimitProperty.Step;
						delayTime.Maximum = (decimal)(int)delay_property.LimitProperty.Max;
						delayTime.Minimum = (decimal)(int)delay_property.LimitProperty.Min;
						return;
					}

					delayTime.DecimalPlaces = 0;
					delayTime.Increment = new Decimal(1);
					delayTime.Maximum = (decimal)max_samples;
					delayTime.Minimum = new Decimal(0);
					return;
				}
			}
		}

		/// <summary>
		/// Loads one row from its stored sample count. The value is read as text, parsed, truncated
		/// to an int and converted to the current unit, so a stored 480.7 is treated as 480
		/// samples.
		/// </summary>
		private void UpdateDelayTimeControlValue(int index) {
			if(index == -1) {
				return;
			}

			NumericUpDown delayTime = GetDelayTimeControl(index);
			if(delayTime == null) {
				return;
			}

			CreatorProperty sampleProp = Node.GetProperty(Delay.PROP_TIME + index);
			if(sampleProp == null) {
				return;
			}

			//convert the saved delay time into proper units before assigning
			double time = double.Parse(Node[Delay.PROP_TIME + index].ToString());
			delayTime.Value = (decimal)Node.samplesToUnits((int)time);
		}

		/// <summary>
		/// Writes a user edit back. The control value is rounded to three decimals (12.34567
		/// becomes 12.346) and saved as the unit value in the nonsample property when the node has
		/// one. It is then converted to samples for the time property.
		/// </summary>
		private void UpdateDelayTimePropValue(NumericUpDown delayTime) {
			if(DelayForm.freeze_samples) {
				return;
			}

			if(delayTime == null) {
				return;
			}

			int index = GetDelayTimeIndex(delayTime);
			if(index == -1) {
				return;
			}

			CreatorProperty sampleProp = Node.GetProperty(Delay.PROP_TIME + index);
			if(sampleProp == null) {
				return;
			}
			double newVal = double.Parse(delayTime.Value.ToString("0.000"));
			double oldVal = double.Parse(Node[Delay.PROP_TIME + index].ToString());

			//need to scale the value to meet current sampling rate, this value goes into a surrogate, so if it doesn't change, the config doesn't
			CreatorProperty serrogate_node= Node.GetProperty(Delay.PROP_NONSAMPLE + index);
			if(serrogate_node != null) {
				serrogate_node.SetValue(double.Parse(delayTime.Value.ToString("0.000")));
			}
			sampleProp.SetValue(Node.unitsToSamples(newVal));
		}

		/// <summary>
		/// True while keyboard focus is inside any of the eight delay controls.
		/// </summary>
		public Boolean IsSpinning() {
			return (upDownDelayTime1.ContainsFocus || upDownDelayTime2.ContainsFocus || upDownDelayTime3.ContainsFocus || upDownDelayTime4.ContainsFocus || upDownDelayTime5.ContainsFocus || 
				upDownDelayTime6.ContainsFocus || upDownDelayTime7.ContainsFocus || upDownDelayTime8.ContainsFocus);
		}

		/// <summary>
		/// The owner node as a Delay; null if the owner is another type.
		/// </summary>
		public Delay Node {
			get {
				return OwnerNode as Delay;
			}
		}
	}
}
