/*
 * Keeps this dialog's controls and the owning Duplo's properties in step in both directions,
 * linking each control to a property by its Tag string. FindControls turns a property name into
 * the controls tagged with it and caches the answer. User edits (value changes, Enter, lost focus)
 * travel through SyncToNodeProperty or the volume-limit setters into the Duplo. Property events
 * come back through SyncFromNodeProperty and OnUpdatedLimitValues. Two fields are shared:
 * _limitControlUpdating blocks re-entry while a limit is written, and _numericUpDownEditText marks
 * a typed spin-box edit until the next limit write consumes and clears it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Views
{
	public partial class DuploPropertyDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Pushes a level property's volume limits into its three spin boxes, tagged levelMax,
        /// levelStep and levelMin followed by bank_control, and updates its step label. Events for
        /// any other property, or without a VolumeLimitProperty, are ignored.
        /// </summary>
        private void OnUpdatedLimitValues(object sender, VolumeLimitPropertyEventArgs args)
        {
            if (args == null || args.Property == null || args.Property.LimitProperty == null)
            {
                return;
            }

            VolumeLimitProperty limits = args.Property.LimitProperty as VolumeLimitProperty;
            if (limits == null)
            {
                return;
            }

            if (Duplo.IsMachBankControlPropName(args.Property.Name, Duplo.PROP_LEVEL))
            {
                NumericUpDown numLevelMax = null;
                NumericUpDown numLevelStep = null;
                NumericUpDown numLevelMin = null;

                // Both indexes come from the property name, so the tags looked up below must use
                // the same numbering. For example, bank 2 and control 5 give the tag levelMax2_5.
                int bankIndex = Duplo.ParseBankIndex(args.Property.Name, Duplo.PROP_LEVEL);
                int controlIndex = Duplo.ParseControlIndex(args.Property.Name, Duplo.PROP_LEVEL);

                Control[] controls = FindControls("levelMax" + bankIndex + "_" + controlIndex);
                if (controls != null && controls.Length > 0)
                {
                    numLevelMax = controls[0] as NumericUpDown;
                }

                controls = FindControls("levelStep" + bankIndex + "_" + controlIndex);
                if (controls != null && controls.Length > 0)
                {
                    numLevelStep = controls[0] as NumericUpDown;
                }

                controls = FindControls("levelMin" + bankIndex + "_" + controlIndex);
                if (controls != null && controls.Length > 0)
                {
                    numLevelMin = controls[0] as NumericUpDown;
                }

                if (numLevelMax != null)
                {
                    // These two lines widen the range to the full decimal range, since all bits
                    // set is decimal.MaxValue or MinValue. Otherwise assigning Value could fall
                    // outside the old bounds, and NumericUpDown rejects that. The real bounds are
                    // applied only after the value is in place.
                    numLevelMax.Maximum = new decimal(-1, -1, -1, false, ((byte) (0)));
                    numLevelMax.Minimum = new decimal(-1, -1, -1, true, ((byte) (0)));
                    numLevelMax.Value = new decimal(double.Parse(limits.Max.ToString()));
                    numLevelMax.Maximum = new decimal(limits.GetMaxValueMax());
                    numLevelMax.Increment = new decimal(limits.GetMaxValueStep());
                    numLevelMax.Minimum = new decimal(limits.GetMaxValueMin());
                }
                if (numLevelStep != null)
                {
                    numLevelStep.Maximum = new decimal(-1, -1, -1, false, ((byte) (0)));
                    numLevelStep.Minimum = new decimal(-1, -1, -1, true, ((byte) (0)));
                    numLevelStep.Value = new decimal(double.Parse(limits.Step.ToString()));
                    numLevelStep.Maximum = new decimal(limits.GetStepValueMax());
                    numLevelStep.Increment = new decimal(limits.GetStepValueStep());
                    numLevelStep.Minimum = new decimal(limits.GetStepValueMin());

                }
                if (numLevelMin != null)
                {
                    numLevelMin.Maximum = new decimal(-1, -1, -1, false, ((byte) (0)));
                    numLevelMin.Minimum = new decimal(-1, -1, -1, true, ((byte) (0)));
                    numLevelMin.Value = new decimal(double.Parse(limits.Min.ToString()));
                    numLevelMin.Maximum = new decimal(limits.GetMinValueMax());
                    numLevelMin.Increment = new decimal(limits.GetMinValueStep());
                    numLevelMin.Minimum = new decimal(limits.GetMinValueMin());
                }

                // The step is shown with one decimal place, so 2 becomes "2.0" and 1.5 stays
                // "1.5".
                string volumeStep = limits.GetVolumeStepValue().ToString("0.0");
                SetVolumeStepLabel(bankIndex, controlIndex, volumeStep);
            }
        }

        /// <summary>
        /// Writes a limit spin box's value back to the level property's VolumeLimitProperty. The
        /// tag picks which limit to set and which bank and control it belongs to.
        /// </summary>
        private void OnLimitControlValueChanged(object sender, EventArgs args)
        {
            // Any ValueChanged raised while a limit setter runs is dropped here, for instance when
            // OnUpdatedLimitValues rewrites these controls. That keeps a write from looping back
            // into another write.
            if (_limitControlUpdating)
            {
                return;
            }

            NumericUpDown numericUpDown = sender as NumericUpDown;
            if (numericUpDown == null)
            {
                return;
            }

            string propName = numericUpDown.Tag as string;
            if (propName == null || propName.Length == 0)
            {
                return;
            }

            try
            {
                _limitControlUpdating = true;


                // The anchored pattern accepts only tags like levelMax3_1. Removing the prefix
                // leaves "3_1", which splits into bank 3 and control 1.
                if (System.Text.RegularExpressions.Regex.IsMatch(propName, "^levelMax[0-9]+_[0-9]+$"))
                {
                    string bank = propName.Replace("levelMax", "");
                    string[] indexes = bank.Split('_');
                    int bankIndex = int.Parse(indexes[0]);
                    int controlIndex = int.Parse(indexes[1]);

                    CreatorProperty prop = OwnerDuplo.GetBankLevelProperty(bankIndex, controlIndex);
                    VolumeLimitProperty limitProp = prop.LimitProperty as VolumeLimitProperty;
                    // The second argument is false only when the change came from typed text,
                    // which OnKeyDownNumericUpDown flags. Arrow clicks and programmatic changes
                    // pass true.
                    limitProp.SetMaxValue(numericUpDown.Value.ToString(), !_numericUpDownEditText);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(propName, "^levelStep[0-9]+_[0-9]+$"))
                {
                    string bank = propName.Replace("levelStep", "");
                    string[] indexes = bank.Split('_');
                    int bankIndex = int.Parse(indexes[0]);
                    int controlIndex = int.Parse(indexes[1]);

                    CreatorProperty prop = OwnerDuplo.GetBankLevelProperty(bankIndex, controlIndex);
                    VolumeLimitProperty limitProp = prop.LimitProperty as VolumeLimitProperty;
                    limitProp.SetStepValue(numericUpDown.Value.ToString(), !_numericUpDownEditText);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(propName, "^levelMin[0-9]+_[0-9]+$"))
                {
                    string bank = propName.Replace("levelMin", "");
                    string[] indexes = bank.Split('_');
                    int bankIndex = int.Parse(indexes[0]);
                    int controlIndex = int.Parse(indexes[1]);

                    CreatorProperty prop = OwnerDuplo.GetBankLevelProperty(bankIndex, controlIndex);
                    VolumeLimitProperty limitProp = prop.LimitProperty as VolumeLimitProperty;
                    limitProp.SetMinValue(numericUpDown.Value.ToString(), !_numericUpDownEditText);
                }
            }
            finally
            {
                // Both flags are reset even if parsing or the setter throws, so one typed edit
                // never affects a later change.
                _limitControlUpdating = false;
                _numericUpDownEditText = false;
            }
        }

        /// <summary>
        /// Copies a property's current value into the control tagged with its name, converting it
        /// with the property's Converter. It then enables or disables the control to match the
        /// property's read-only state. Untagged controls and unknown names are skipped.
        /// </summary>
        private void SyncFromNodeProperty(Control control)
        {
            if (control == null)
            {
                return;
            }

            string propName = control.Tag as string;
            if (propName == null
                || propName.Length == 0)
            {
                return;
            }    

            CreatorProperty prop = OwnerDuplo.GetProperty(propName);
            if (prop == null)
            {
                return;
            }

            if (control is TextBox)
            {
                TextBox textBox = control as TextBox;
                string valueString = prop.Converter.ConvertToString(prop.GetValue());
                textBox.Text = valueString;
                textBox.Refresh();
            }
            else if (control is NumericUpDown)
            {
                NumericUpDown numUpDown = control as NumericUpDown;
                // The value goes through the converter as a double and then through a string
                // before becoming a decimal. NumericUpDown accepts it only if it lies between the
                // control's Minimum and Maximum.
                double num = double.Parse(prop.Converter.ConvertTo(prop.GetValue(), typeof(double)).ToString());

                decimal decNum = new decimal(num);
                numUpDown.Value = decNum;
            }
            else if (control is Label)
            {
                Label label = control as Label;
                // The prefix label shows only the first three parts of the address, keeping the
                // trailing dot, so a.b.c.d is shown as "a.b.c.". A value that doesn't split into
                // exactly four parts leaves the label unchanged.
                if (label == this.labelIPAdressPrefix)
                {
                    string ipAddress = prop.Converter.ConvertToString(prop.GetValue());
                    string[] octets = ipAddress.Split('.');
                    if (octets.Length == 4)
                    {
                        label.Text = octets[0] + "." + octets[1] + "." + octets[2] + ".";
                    }
                }
                else
                {
                    string valueString = prop.Converter.ConvertToString(prop.GetValue());
                    label.Text = valueString;
                }
            }

            // Labels stay enabled whatever the property's read-only state is.
            if (!(control is Label))
            {
                control.Enabled = !prop.ReadOnly;
            }
        }

        /// <summary>
        /// Writes a control's value into the Duplo property named by its tag, then reads it back.
        /// Selector and level label tags are also routed to the Duplo's label setters.
        /// </summary>
        private void SyncToNodeProperty(Control control)
        {
            if (control == null)
            {
                return;
            }

            string propName = control.Tag as string;
            if (propName == null
                || propName.Length == 0)
            {
                return;
            }

            // A tag of PROP_SELECTOR_LABEL followed by 2_0_3 gives bank 2, control 0 and source 3.
            // The anchored patterns keep this three-index form apart from the single-index form
            // below.
            if (control is TextBox
                && System.Text.RegularExpressions.Regex.IsMatch(propName, "^" + Duplo.PROP_SELECTOR_LABEL + "[0-9]+_[0-9]+_[0-9]+$"))
            {
                TextBox textBox = control as TextBox;
                string bank = propName.Replace(Duplo.PROP_SELECTOR_LABEL, "");
                string[] indexes = bank.Split('_');
                int bankIndex = int.Parse(indexes[0]);
                int controlIndex = int.Parse(indexes[1]);
                int sourceIndex = int.Parse(indexes[2]);

                OwnerDuplo.SetBankSelectorLabel(bankIndex, controlIndex, sourceIndex, textBox.Text);

            }
            else if (control is TextBox
                && System.Text.RegularExpressions.Regex.IsMatch(propName, "^" + Duplo.PROP_SELECTOR_LABEL + "[0-9]+$"))
            {
                TextBox textBox = control as TextBox;
                int controlIndex = int.Parse(propName.Replace(Duplo.PROP_SELECTOR_LABEL, ""));
                OwnerDuplo.SetSelectorLabel(controlIndex, textBox.Text);
            }
            else if (control is TextBox
                && System.Text.RegularExpressions.Regex.IsMatch(propName, "^" + Duplo.PROP_LEVEL_LABEL + "[0-9]+_[0-9]+$"))
            {
                TextBox textBox = control as TextBox;
                string bank = propName.Replace(Duplo.PROP_LEVEL_LABEL, "");
                string[] indexes = bank.Split('_');
                int bankIndex = int.Parse(indexes[0]);
                int controlIndex = int.Parse(indexes[1]);

                // Level labels are stored as a bank selector label with source index 1.
                OwnerDuplo.SetBankSelectorLabel(bankIndex, controlIndex, 1, textBox.Text);
            }
            
            {
                // This block is not part of the else chain, so it runs for every tagged control,
                // including those handled above. A tag with no matching property ends the method
                // before the read-back.
                CreatorProperty prop = OwnerDuplo.GetProperty(propName);
                if (prop == null)
                {
                    return;
                }

                if (control is TextBox)
                {
                    TextBox textBox = control as TextBox;
                    prop.SetValue(textBox.Text);
                }
                else if (control is NumericUpDown)
                {
                    NumericUpDown numUpDown = control as NumericUpDown;
                    prop.SetValue(numUpDown.Value);
                }
            }

            // Reading the value back makes the control show the converted stored value rather than
            // the raw text or number the user entered.
            this.SyncFromNodeProperty(control);
        }

        /// <summary>
        /// Shared change handler. Checkboxes write their Checked state straight to the property and
        /// return early, so they never reach SyncToNodeProperty. All other controls are synced
        /// through it.
        /// </summary>
        private void OnControlValueChanged(object sender, EventArgs args)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                CreatorProperty prop = OwnerDuplo.GetProperty(checkBox.Tag.ToString());
                prop.SetValue(checkBox.Checked);
                // For scaled-level checkboxes, the bank and control indexes are parsed from the
                // property name to find which scaling inputs to show or hide.
                if(prop.Name.Contains(Duplo.PROP_USESCALEDLEVEL))
                {
                    int bank = Duplo.ParseBankIndex(prop.Name, Duplo.PROP_USESCALEDLEVEL);
                    int ctrl = Duplo.ParseControlIndex(prop.Name, Duplo.PROP_USESCALEDLEVEL);
                    
                    // whether to display the user entered scaling values
                    bool bTrue = (bool)(prop.GetValue());
                    this.SetScaleLevelVisibility(bank, ctrl, bTrue);
                }
                
                return;
            }

            SyncToNodeProperty(sender as Control);
        }

        /// <summary>
        /// Enables or disables every control tagged with the property's name, labels included, when
        /// its read-only state changes on this dialog's Duplo.
        /// </summary>
        private void OnPropertyReadOnlyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.OwnerObject == null)
            {
                return;
            }

            // Make sure it's not for another Duplo.
            if (args.OwnerObject != OwnerDuplo
                || args.Property == null)
            {
                return;
            }

            Control[] controls = this.FindControls(args.Property.Name);
            foreach (Control control in controls)
            {
                control.Enabled = !args.Property.IsReadOnly;
            }
        }

        /// <summary>
        /// Refreshes every control tagged with the changed property's name from the property's new
        /// value.
        /// </summary>
        private void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.OwnerObject == null)
            {
                return;
            }

            // Make sure it's not for another Duplo.
            if (args.OwnerObject != OwnerDuplo
                || args.Property == null)
            {
                return;
            }


            Control[] controls = this.FindControls(args.Property.Name);
            foreach (Control control in controls)
            {
                this.SyncFromNodeProperty(control);
            }
        }

        /// <summary>
        /// Commits a text box only on a bare Enter. KeyData includes modifier keys, so Shift+Enter
        /// does not equal Keys.Return and is ignored.
        /// </summary>
        private void OnKeyDownTextBox(object sender, KeyEventArgs args)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null
                || args == null)
            {
                return;
            }
            Keys keys = args.KeyData;

            if(keys != Keys.Return)
            {
                return;
            }

            this.OnControlValueChanged(textBox, EventArgs.Empty);

        }

        /// <summary>
        /// Any key press in a spin box marks the next limit change as typed.
        /// OnLimitControlValueChanged reads that mark and then clears it.
        /// </summary>
        private void OnKeyDownNumericUpDown(object sender, KeyEventArgs args)
        {
            NumericUpDown numUpDown = sender as NumericUpDown;
            if (numUpDown != null)
            {
                _numericUpDownEditText = true;
            }
        }


        private void OnUpDownLostFocus(object sender, EventArgs args)
        {
            //This is to make sure the child values are up to date with the parents
            NumericUpDown numUpDown = sender as NumericUpDown;
            if (numUpDown == null)
            {
                return;
            }

            // Reading NumericUpDown.Value first validates any text the user is still typing, which
            // can raise ValueChanged and reach the handlers above.
            numUpDown.Value = numUpDown.Value;
        }

        /// <summary>
        /// Returns the controls whose Tag equals the name. The first lookup for a name walks the
        /// whole form, and the result is cached, even when it is empty. Controls added or retagged
        /// after that first lookup are not seen by later lookups for the same name.
        /// </summary>
        protected Control[] FindControls(string targetPropName)
        {
            Control[] foundControls = null;
            if (_controlsCache.ContainsKey(targetPropName))
            {
                foundControls = _controlsCache[targetPropName] as Control[];
            }
            else
            {
                foundControls = FindControls(this, targetPropName, new ArrayList());
                _controlsCache[targetPropName] = foundControls;
            }

            return foundControls;
        }

        /// <summary>
        /// Walks the tree depth-first, adding a control before its children, and collects matches
        /// into the shared returnList. Each call also builds an array, but only the outermost
        /// call's array is used.
        /// </summary>
        private Control[] FindControls(Control targetControl, string targetPropName, ArrayList returnList)
        {
            if (targetControl != null)
            {
                string controlPropName = targetControl.Tag as string;
                if (controlPropName != null && controlPropName == targetPropName)
                {
                    returnList.Add(targetControl);
                }

                // Recursively iterate over the children.
                foreach (Control child in targetControl.Controls)
                {
                    FindControls(child, targetPropName, returnList);
                }
            }

            return returnList.ToArray(typeof(Control)) as Control[];
        }

        /// <summary>
        /// Escape closes the dialog, but only when the key comes from a text box that uses this
        /// handler.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null
                || args == null)
            {
                return;
            }

            if (args.KeyData != Keys.Escape)
            {
                return;
            }

            this.Close();
        }

        /// <summary>
        /// Every property read and write here goes through this Duplo. The property event handlers
        /// compare the event's owner against it.
        /// </summary>
        private Duplo OwnerDuplo
        {
            get { return _ownerDuplo; }
        }
    }
}
