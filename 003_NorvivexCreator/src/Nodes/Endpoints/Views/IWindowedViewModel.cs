using System;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// The view model of a node window: the window shows the device label as its subtitle and
    /// follows its changes, and its help button opens the node's help page.
    /// </summary>
    public interface IWindowedViewModel
    {
        string DeviceLabelString { get; }

        event EventHandler DeviceLabelStringChanged;

        void ShowHelp();
    }
}
