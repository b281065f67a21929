/*
 * Event arguments that carry one expansion card, set at construction and then readable only
 * through Device.
 */
using System;

namespace Norvivex.Creator.ExpansionCards {
    public class ExpansionCardArgs :EventArgs {
        private ExpansionCard _device;

        public ExpansionCardArgs(ExpansionCard device) {
            this._device = device;
        }
        public ExpansionCard Device { get { return _device; } }
    }
}
