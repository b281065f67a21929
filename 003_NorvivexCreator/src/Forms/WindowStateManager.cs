using System.Drawing;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Puts a node window (a WinForms form or a WPF window) where it was in the state it goes
    /// to: back to its full bounds when it is maximised again, and at its last place when it is
    /// minimised again (a minimised window keeps its small size). Empty bounds (the first time)
    /// leave the window where it is.
    /// </summary>
    public sealed class WindowStateManager
    {
        private static readonly WindowStateManager instance = new WindowStateManager();

        private WindowStateManager()
        {
        }

        public static WindowStateManager Instance
        {
            get { return instance; }
        }

        public void SetWindowMaximum(object window, Rectangle bounds)
        {
            Place(window, bounds, true);
        }

        public void SetWindowMinimum(object window, Rectangle bounds)
        {
            Place(window, bounds, false);
        }

        private static void Place(object window, Rectangle bounds, bool withSize)
        {
            if (bounds.IsEmpty)
                return;
            System.Windows.Forms.Form form = window as System.Windows.Forms.Form;
            if (form != null)
            {
                if (withSize)
                    form.Bounds = bounds;
                else
                    form.Location = bounds.Location;
                return;
            }
            System.Windows.Window wpfWindow = window as System.Windows.Window;
            if (wpfWindow != null)
            {
                wpfWindow.Left = bounds.Left;
                wpfWindow.Top = bounds.Top;
                if (withSize)
                {
                    wpfWindow.Width = bounds.Width;
                    wpfWindow.Height = bounds.Height;
                }
            }
        }
    }
}
