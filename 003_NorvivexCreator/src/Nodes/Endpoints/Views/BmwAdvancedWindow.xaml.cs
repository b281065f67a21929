/*
 * Runs the advanced settings window for a BmwViewModel: it binds the window to the view model and
 * shows a hardware message whose colour and link depend on VM.EndpointControl. When endpoint
 * control is off, the message turns red and a link is added; clicking the link asks the IDE form
 * to toggle endpoint control. While the window is open, an application-wide handler logs
 * dispatcher exceptions and marks them handled. Deleting the node closes the window, and closing
 * the window releases every subscription made in the constructor.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
   /// <summary>
   /// Interaction logic for BmwAdvancedWindow.xaml
   /// </summary>
   public partial class BmwAdvancedWindow : StandardSPModuleNodeWindow
   {
      #region Constructors

      public BmwAdvancedWindow(BmwViewModel vm)
      {
         InitializeComponent();
         DataContext = vm;
         // Redraws the hardware message on each endpoint control change, and the Closed handler
         // unsubscribes again so the view model stops referencing this window.
         vm.EndpointCtrlChanged += OnEndpointCtrlChanged;
         vm.Node.NodeRemoved += Node_NodeRemoved;
         Closed += delegate (object o, EventArgs i)
         {
            // The view model is told first, then the two subscriptions made above are dropped.
            vm.OnAdvancedWindowClosed();
            vm.EndpointCtrlChanged -= OnEndpointCtrlChanged;
            vm.Node.NodeRemoved -= Node_NodeRemoved;
            // This runs again after Node_NodeRemoved has already unhooked the handler; removing a
            // delegate that is not attached does nothing, so the repeat is harmless.
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
         };
         // While this window is open, every unhandled exception on the UI dispatcher anywhere in
         // the application reaches this window's handler.
         Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
      }

      private BmwViewModel VM
      {
         // With the as cast, the result is null when the base window's ViewModel is not a
         // BmwViewModel.
         get { return ViewModel as BmwViewModel; }
      }
      #endregion Constructors

      #region Event Handlers

      /// <summary>
      /// When the node is deleted, the handler is unhooked before the window closes. The
      /// subscriptions to the view model and node are released when the window closes.
      /// </summary>
      private void Node_NodeRemoved(object sender, GraphDocEventArgs args)
      {
         Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
         Close();
      }

      private void Hyperlink_Loaded(object sender, RoutedEventArgs e)
      {
         // Gives the link its first state when it loads; later updates arrive through
         // OnEndpointCtrlChanged.
         SetHardwareMessageHyperlink();
      }

      void OnEndpointCtrlChanged(object sender, EventArgs e)
      {
         SetHardwareMessageHyperlink();
      }

      void SetHardwareMessageHyperlink()
      {
         // With endpoint control on, the message is black and the link text is emptied so no link
         // is visible.
         if (VM.EndpointControl)
         {
            LabelHardwareMessage.Foreground = Brushes.Black;
            LabelHardwareMessageHyperlink.Inlines.Clear();
         }
         else
         {
            LabelHardwareMessage.Foreground = Brushes.Red;

            LabelHardwareMessageHyperlink.TextDecorations = null;
            LabelHardwareMessageHyperlink.Foreground = Brushes.Blue;
            LabelHardwareMessageHyperlink.TextDecorations = TextDecorations.Underline;
            LabelHardwareMessageHyperlink.NavigateUri = new Uri("http://dummy_url.example");
            // Removing before adding leaves exactly one handler attached, even though this runs on
            // load and on every change, so one click toggles once.
            LabelHardwareMessageHyperlink.RequestNavigate -= Hyperlink_RequestNavigate;
            LabelHardwareMessageHyperlink.RequestNavigate += Hyperlink_RequestNavigate;
            LabelHardwareMessageHyperlink.Inlines.Clear();
            // The line break puts the link text on its own line under the message.
            LabelHardwareMessageHyperlink.Inlines.Add(new LineBreak());
            LabelHardwareMessageHyperlink.Inlines.Add(new Run("Enable Endpoint Control..."));
         }
      }

      void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
      {
         IDEForm.Instance.OnSystemToggleEnableEndpointControl(sender, new EventArgs());
         // Marking the event handled stops the hyperlink from navigating to its URI.
         e.Handled = true;
      }

      void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
      {
         ApplicationLog.Error(e.Exception);
         // Marking the exception handled keeps the application running after it is logged.
         e.Handled = true;
      }

      #endregion Event Handlers

      #region Properties
      private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         // Lets the custom title bar move the window; DragMove only works while the left button is
         // down.
         DragMove();
      }
      #endregion
   }
}
