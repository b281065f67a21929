/*
 * Sets the range of per-band gain spinners on a multiband EQ editor from its owning EQ node.
 * Subclasses gather spinners with GetEditControls and pass them to InitializeGainMinMaxes. It
 * reads a band number from each spinner's Tag, skips bands the node lacks, and copies that band's
 * max and min gain onto the spinner as decimals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public abstract class MultibandEQForm : Forms.AbstractForm
    {
        private bool HasBand(int band)
        {
            return Node.HasBand(band);
        }

        private MultibandEQ Node => OwnerNode as MultibandEQ;

        /// <summary>
        /// Searches only one level inside Panels, so a T sitting directly in controls, or nested
        /// deeper than a panel's own children, is not returned. Results are produced lazily as the
        /// caller enumerates.
        /// </summary>
        protected IEnumerable<T> GetEditControls<T>(Control.ControlCollection controls) where T : class
        {
            foreach (Control control in controls)
            {
                Panel panel = control as Panel;
                if(null != panel)
                {
                    foreach(Control c in panel.Controls)
                    {
                        T ctrl = c as T;
                        if (null != ctrl)
                            yield return ctrl;
                    }
                }
            }
        }

        protected void InitializeGainMinMaxes(IEnumerable<NumericUpDown> controls)
        {
            int band;
            
            foreach (NumericUpDown upDown in controls)
            {
                if (TryParseGainBand(upDown, out band) && HasBand(band))
                {
                    upDown.Maximum = MaxGain(band);
                    upDown.Minimum = MinGain(band);
                }
            }
        }

        protected decimal MaxGain(int band)
        {
            return (decimal)Node.MaxGain(band);
        }

        protected decimal MinGain(int band)
        {
            return (decimal)Node.MinGain(band);
        }

        protected bool TryParseGainBand(NumericUpDown upDown, out int band)
        {
            // The tag "gain3" gives band 3. The tag "gain" alone fails and leaves band 0 from
            // TryParse. A tag without the "gain" prefix fails with band still -1.
            band = -1;
            string tag = upDown.Tag?.ToString();
            if (tag == null)
                return false;
            return tag.StartsWith("gain")
                && Int32.TryParse(tag.Substring("gain".Length), out band);

        }

        public MultibandEQForm(MultibandEQ eq) : base(eq, true)
        {
        }
    }
}
