/*
 * Exposes a Sennheiser ceiling microphone node to its window and relays label changes both as a
 * binding notification and as DeviceLabelStringChanged. After Dispose, Node returns null, the
 * label reads empty and ShowHelp does nothing; a second Dispose has no effect.
 */
using System;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// The view model of a Sennheiser ceiling microphone window; the window disposes it when it
    /// closes, which lets go of the node.
    /// </summary>
    public class SennTCC2ViewModel : BaseViewModel, IWindowedViewModel, IDisposable
    {
        /// <summary>
        /// Null after Dispose. Every member checks for that except Node, which then simply returns
        /// null.
        /// </summary>
        private SennTCC2 _node;

        public SennTCC2ViewModel(SennTCC2 node)
        {
            _node = node;
            _node.LabelValueChanged += OnLabelValueChanged;
        }

        public SennTCC2 Node { get { return _node; } }

        public string DeviceLabelString { get { return _node == null ? string.Empty : _node.LabelString; } }

        public event EventHandler DeviceLabelStringChanged;

        public void ShowHelp()
        {
            if (_node != null && !string.IsNullOrWhiteSpace(_node.HelpPage))
            {
                HelpFileManager.ShowHelp(IDEForm.Instance, _node.HelpPage);
            }
        }

        private void OnLabelValueChanged(object sender, Properties.CreatorPropertyEventArgs args)
        {
            NotifyPropertyChanged(nameof(DeviceLabelString));
            DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (_node != null)
            {
                // The handler is detached before the reference is cleared, so the node no longer
                // calls into this view model once it is disposed.
                _node.LabelValueChanged -= OnLabelValueChanged;
                _node = null;
            }
        }
    }
}
