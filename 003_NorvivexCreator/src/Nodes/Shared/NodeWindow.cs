using System;
using System.Windows;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// The WPF window of a block (its control panel). It stays on top of the main window and
    /// does not show in the task bar.
    /// </summary>
    public class NodeWindow : Window
    {
        public NodeWindow()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
