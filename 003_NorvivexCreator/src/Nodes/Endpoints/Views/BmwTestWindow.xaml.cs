/*
 * Shows a WPF window for a view model's node and closes it when that node is removed. While open,
 * it logs every unhandled UI-thread exception in the application and marks it handled. Both
 * subscriptions are dropped when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.LegoLib;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    public partial class BmwTestWindow : StandardSPModuleNodeWindow
    {
        public BmwTestWindow(BmwViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
            vm.Node.NodeRemoved += Node_NodeRemoved;
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
            Closed += ( s, e ) =>
            {
                Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
                vm.Node.NodeRemoved -= Node_NodeRemoved;
            };
        }

        private void Node_NodeRemoved( object sender, GraphDocEventArgs args )
        {
            // The Closed handler unsubscribes again, and removing an already detached handler does
            // nothing.
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
            Close();
        }
        private void OnDispatcherUnhandledException( object sender, DispatcherUnhandledExceptionEventArgs e )
        {
            ApplicationLog.Error( e.Exception );
            // Marking the exception handled stops WPF from shutting the application down.
            e.Handled = true;

        }
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
            // DragMove only works while the left button is held, and this handler runs on that
            // press.
            DragMove();
            }
        }
}
