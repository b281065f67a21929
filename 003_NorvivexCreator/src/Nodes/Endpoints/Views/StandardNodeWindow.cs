/*
 * Base node window that can be minimized into a separate StandardNodeWindowMinimized held in
 * Doppel, and that closes that window when it is itself closed or disposed. Minimizing hides this
 * window, shows and activates the Doppel, records the restore bounds and registers the Doppel with
 * WindowStateManager. Closing also returns focus to the IDE form when one exists.
 */
using System;
using System.Drawing;
using System.Windows;

using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    public class StandardNodeWindow : NodeWindow, IDisposable
    {
        #region Public Member Data -----------------------------------------[]

        public static readonly DependencyProperty SubtitleProperty = DependencyProperty.Register(nameof(Subtitle), typeof(string), typeof(StandardNodeWindow));

        public String Subtitle { get => GetValue(SubtitleProperty) as string; set => SetValue(SubtitleProperty, value); }

        public Rectangle WindowBounds = Rectangle.Empty;

        #endregion

        protected StandardNodeWindowMinimized Doppel { get; set; }

        /// <summary>
        /// Calling this again does nothing, since Doppel is null after the first call.
        /// </summary>
        public void ClearDoppel()
        {
            if (Doppel != null)
            {
                Doppel.Close();
                Doppel = null;
            }
        }

        protected virtual void Dispose(bool managed)
        {
            if (managed)
                ClearDoppel();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Focus goes to the IDE form before the base close runs, and the Doppel is closed
            // afterwards, so no minimized window outlives this one.
            if (IDEForm.Instance != null)
                IDEForm.Instance.Activate();

            base.OnClosed(e);
            ClearDoppel();
        }

        protected virtual void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected virtual void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            // Only one Doppel is created per window; later minimizes reuse it until ClearDoppel
            // discards it.
            if (Doppel == null)
                Doppel = new StandardNodeWindowMinimized(this);

            Visibility = System.Windows.Visibility.Hidden;
            Doppel.Show();
            Doppel.Activate();
            // The RestoreBounds values are cast to int, which drops fractions: a Left of 10.7
            // becomes 10.
            WindowBounds = new Rectangle((int)RestoreBounds.Left, (int)RestoreBounds.Top, (int)RestoreBounds.Width, (int)RestoreBounds.Height);
            WindowStateManager.Instance.SetWindowMinimum(Doppel, Doppel.WindowBounds);
        }

        protected virtual void PART_TITLEBAR_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            DragMove();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
