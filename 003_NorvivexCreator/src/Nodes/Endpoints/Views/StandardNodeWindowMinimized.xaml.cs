/*
 * Shows a compact window for a minimized StandardNodeWindow, kept in Doppel. The window copies
 * Doppel's title and subtitle and is owned by the IDE main window. Its close button closes the
 * full window. Its minimize button restores the full window, hides this one and records this
 * window's bounds. One static WindowPlacer shared by every instance lines minimized windows up in
 * rows, starting at the bottom left of the work area and moving upward.
 */
using System.Windows;
using System.Windows.Interop;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
   /// <summary>
   /// Interaction logic for StandardNodeWindowMinimized.xaml
   /// </summary>
   public partial class StandardNodeWindowMinimized : Window
   {
      #region Fields

      public static readonly DependencyProperty SubtitleProperty =
          DependencyProperty.Register("Subtitle", typeof(string), typeof(StandardNodeWindowMinimized));
      /// <summary>
      /// Because the placer is static, all instances share one position cursor and each
      /// MoveToStartPos takes the next slot.
      /// </summary>
      private static readonly WindowPlacer
          _sPlacer = new WindowPlacer();

      #endregion Fields

      #region  Attributes and Properties

      private StandardNodeWindow Doppel
      {
         get;
         set;
      }

      #endregion  Attributes and Properties

      #region Event Handlers

      private void PART_HELP_Click(object sender, RoutedEventArgs e)
      {
      }

      private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
      {
         // Closes the full window, not this compact one.
         Doppel.Close();
      }

      private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
      {
         Doppel.Visibility = Visibility.Visible;
         // A local copy lets the deferred action use the window that was current at click time.
         var localdoppel = Doppel;
         // Deferred at Input priority, so these steps run after the click handler returns and
         // after Doppel has been made visible.
         this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
             new System.Action(() =>
             {
                localdoppel.WindowState = WindowState.Normal;
                localdoppel.Activate();
                this.Visibility = Visibility.Hidden;
                //record the bounds of the window before hiding it
                WindowBounds = new System.Drawing.Rectangle((int)RestoreBounds.Left, (int)RestoreBounds.Top,
                   (int)RestoreBounds.Width, (int)RestoreBounds.Height);
                WindowStateManager.Instance.SetWindowMaximum(this, localdoppel.WindowBounds);
             }));
      }

      private void PART_TITLEBAR_MouseLeftButtonDown(object sender, RoutedEventArgs e)
      {
         DragMove();
      }
      #endregion Event Handlers

      #region Methods

      public StandardNodeWindowMinimized(StandardNodeWindow doppel)
      {
         InitializeComponent();
         Doppel = doppel;
         if (doppel != null)
         {
            var helper = new WindowInteropHelper(this);
            // The owner is set through the native handle of the main form, so this window stays
            // above it and minimizes with it.
            helper.Owner = IDEForm.Instance.Handle;
            Subtitle = doppel.Subtitle;
            Title = doppel.Title;
         }
      }

      public StandardNodeWindowMinimized()
      {
         InitializeComponent();
      }
      #endregion Methods

      #region Properties

      //save the edtior position
      public System.Drawing.Rectangle WindowBounds = System.Drawing.Rectangle.Empty;

      /// <summary>
      /// Screen coordinate of the bottom edge; Intersects uses it together with ActualRight.
      /// </summary>
      private double ActualBotton
      {
         get { return Top + ActualHeight; }
      }

      private double ActualRight
      {
         get { return Left + ActualWidth; }
      }
      #endregion

      #region Window Stack

      public string Subtitle
      {
         get { return GetValue(SubtitleProperty) as string; }
         set { SetValue(SubtitleProperty, value); }
      }

      private bool Intersects(StandardNodeWindowMinimized win)
      {
         // Strict comparisons mean windows that only touch edges still count as intersecting.
         return !(
             win.Left > ActualRight ||
             win.ActualRight < Left ||
             win.Top > ActualBotton ||
             win.ActualBotton < Top
             );
      }

      public void MoveToStartPos()
      {
         _sPlacer.Place(this);
      }

      private class WindowPlacer
      {
         #region Fields
         private static readonly Size
             DefaultMinimumSize = new Size(160, 32);

         private double _x;
         /// <summary>
         /// _y is the bottom of the current row and _x the left edge of the next slot, so placing
         /// starts at the bottom left of the work area.
         /// </summary>
         private double _y = SystemParameters.WorkArea.Bottom;

         #endregion Fields

         #region Methods

         /// <summary>
         /// Example with a work area 1920 wide, bottom 1040 and top 0, and windows 160×32: the
         /// first window lands at Left 0, Top 1008; twelve fill the row. The thirteenth gives right
         /// 2080, which is more than 1920, so the row moves up to _y 1008 and the window gets Top
         /// 976 at Left 0.
         /// </summary>
         public void Place(StandardNodeWindowMinimized window)
         {
            var right = _x + window.ActualWidth;
            var bottom = _y - window.ActualHeight;

            if (right > SystemParameters.WorkArea.Right)
            {
               _x = 0;
               _y -= window.ActualHeight;
               bottom -= window.ActualHeight;
            }

            // Once rows would go above the work area, placing starts again at the bottom row and
            // may cover earlier windows.
            if (bottom < SystemParameters.WorkArea.Top)
            {
               _x = 0;
               _y = SystemParameters.WorkArea.Bottom;
               bottom = SystemParameters.WorkArea.Bottom - window.ActualHeight;
            }

            window.Left = _x;
            window.Top = bottom;
            // Moves the cursor past this window so the next one sits directly to its right.
            _x += window.ActualWidth;
         }
         #endregion Methods
      }
      #endregion Window Stack
   }
}
