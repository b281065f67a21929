/*
 * Turns a panel object's SelectorValueChanged into a ValueChanged event raised with the watcher as
 * sender, until the watcher is disposed. A null target subscribes to nothing, so the watcher then
 * never fires.
 */
using System;

using Norvivex.Creator.PanelObjects;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    public class PanelObjectValueWatcher : IValueWatcher, IDisposable
    {
        private PanelObject _target;

        public PanelObjectValueWatcher(PanelObject target)
        {
            _target = target;
            if (target != null)
                _target.SelectorValueChanged += this.OnSelectorValueChanged;
        }

        private void OnSelectorValueChanged(object sender, EventArgs args)
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        protected virtual void Dispose(bool isManaged)
        {
            if (_target != null)
                _target.SelectorValueChanged -= this.OnSelectorValueChanged;
            // Nulling the target after unsubscribing makes a second Dispose a no-op.
            _target = null;
        }

        #region IDisposable Members

        /// <summary>
        /// Forces a call to Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public event EventHandler ValueChanged;
    }
}
