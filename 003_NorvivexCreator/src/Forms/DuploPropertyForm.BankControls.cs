/*
 * Binds one fader control of a panel bank to the node's bank properties. The form assigns each
 * control through a property setter, and the setter also adds it once to the shared controls list.
 * SyncControlValuesFrom then copies the node's max, min, step and label into the controls that are
 * set, and each Apply method writes one control's value back. Property names are built from
 * controlIndex, which counts from 1.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
	public partial class DuploPropertyForm
	{
		/// <summary>
		/// The controls of one bank control of the panel ("Bank n", "Control n"): its group boxes,
		/// the fader's maximum, minimum and step, its label and its selector labels. The values
		/// are those of the node's older bank properties (PROP_FADER_*_NAMES, "Label n").
		/// </summary>
		internal class BankControls : PropertyControls
		{
			/// <summary>
			/// One-based: control 1 reads entry 0 of the PROP_FADER_*_NAMES tables and writes the
			/// property "Label 1".
			/// </summary>
			private readonly int controlIndex;
			private GroupBox controlGroupBox;
			private GroupBox selectorGroupBox;
			private NumericUpDown maxVolumeControl;
			private NumericUpDown minVolumeControl;
			private NumericUpDown stepVolumeControl;
			private TextBox labelControl;
			private TextBox[] selectorLabels;

			public BankControls( Duplo ownerNode, int bank, int control )
			{
				this.ownerNode = ownerNode;
				this.controlIndex = control;
				this.bankName = "Bank " + bank;
				this.controlName = "Control " + control;
			}

			public GroupBox ControlGroupBox
			{
				get { return controlGroupBox; }
				set { controlGroupBox = value; Register(value); }
			}

			public GroupBox SelectorGroupBox
			{
				get { return selectorGroupBox; }
				set { selectorGroupBox = value; Register(value); }
			}

			public NumericUpDown MaxVolumeControl
			{
				get { return maxVolumeControl; }
				set { maxVolumeControl = value; Register(value); }
			}

			public NumericUpDown MinVolumeControl
			{
				get { return minVolumeControl; }
				set { minVolumeControl = value; Register(value); }
			}

			public NumericUpDown StepVolumeControl
			{
				get { return stepVolumeControl; }
				set { stepVolumeControl = value; Register(value); }
			}

			public TextBox LabelControl
			{
				get { return labelControl; }
				set { labelControl = value; Register(value); }
			}

			public TextBox[] SelectorLabels
			{
				get { return selectorLabels; }
				set
				{
					selectorLabels = value;
					// A null array is stored but registers nothing; each non-null box in it is
					// registered once.
					if ( value != null )
					{
						foreach ( TextBox box in value )
						{
							Register(box);
						}
					}
				}
			}

			private void Register( Control control )
			{
				// Skipping nulls and repeats keeps each control in controls only once, even when a
				// setter is called again with the same control.
				if ( control != null && !controls.Contains(control) )
				{
					controls.Add(control);
				}
			}

			private string MaxName { get { return (string)Duplo.PROP_FADER_MAX_NAMES[controlIndex - 1]; } }
			private string MinName { get { return (string)Duplo.PROP_FADER_MIN_NAMES[controlIndex - 1]; } }
			private string StepName { get { return (string)Duplo.PROP_FADER_STEP_NAMES[controlIndex - 1]; } }
			private string LabelName { get { return "Label " + controlIndex; } }

			public override void SyncControlValuesFrom()
			{
				// Each value is clamped into its spinner's own range, and a spinner that was never
				// assigned is skipped.
				SetNumeric(maxVolumeControl, OwnerNode.GetFaderMaxValue(BankName, MaxName));
				SetNumeric(minVolumeControl, OwnerNode.GetFaderMinValue(BankName, MinName));
				SetNumeric(stepVolumeControl, OwnerNode.GetFaderStepValue(BankName, StepName));
				if ( labelControl != null )
				{
					// A missing or non-string label shows as an empty box.
					labelControl.Text = OwnerNode[BankName, LabelName] as string ?? string.Empty;
				}
			}

			private static void SetNumeric( NumericUpDown control, double value )
			{
				if ( control == null )
				{
					return;
				}
				// A double outside decimal's range, or NaN, throws OverflowException here.
				// Otherwise 12.5 with a Maximum of 10 becomes 10, and -3 with a Minimum of 0
				// becomes 0.
				decimal d = (decimal)value;
				control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, d));
			}

			public void ApplyMaxValue()
			{
				// Unlike the sync, the Apply methods do not skip an unassigned control, so the
				// matching property must be set before calling them.
				OwnerNode[BankName, MaxName] = (double)maxVolumeControl.Value;
			}

			public void ApplyMinValue()
			{
				OwnerNode[BankName, MinName] = (double)minVolumeControl.Value;
			}

			public void ApplyStepValue()
			{
				OwnerNode[BankName, StepName] = (double)stepVolumeControl.Value;
			}

			public void ApplyLabelValue()
			{
				OwnerNode[BankName, LabelName] = labelControl.Text;
			}
		}
	}
}
