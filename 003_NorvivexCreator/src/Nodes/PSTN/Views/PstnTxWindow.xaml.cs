/*
 * Code-behind for the PstnTx window. It loads the XAML and hands the view model to the base
 * window.
 */
using System.Windows;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.PSTN.ViewModels;

namespace Norvivex.Creator.Nodes.PSTN.Views
{
    /// <summary>
    /// Interaction logic for PstnTxWindow.xaml
    /// </summary>
    public partial class PstnTxWindow : StandardSPModuleNodeWindow
    {
        public PstnTxWindow(PstnTxViewModel vm)
            : base(vm)
        {
            InitializeComponent();
        }
    }
}
