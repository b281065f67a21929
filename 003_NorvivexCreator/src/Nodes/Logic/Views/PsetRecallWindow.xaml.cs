/*
 * A window that shows a PsetRecallViewModel and forwards recall button clicks to its
 * RecallParamSet command. Each click passes the number held in the clicked button's Tag.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator;
using Norvivex.Creator.Nodes.Endpoints.Views;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// Interaction logic for PsetRecallWindow.xaml
    /// </summary>
    public partial class PsetRecallWindow : StandardSPModuleNodeWindow, IComponentConnector, IStyleConnector
    {
        private PsetRecallViewModel ViewModel
        {
            // Yields null when DataContext is not a PsetRecallViewModel.
            get { return DataContext as PsetRecallViewModel; }
        }

        public PsetRecallWindow(PsetRecallViewModel vm)
        {
            ImageSource icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                Global.GetAppIcon().Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            Icon = icon;

            this.InitializeComponent();
            this.DataContext = vm;
        }

        private void Recall_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
            {
                return;
            }

            // Convert.ToInt32 takes a boxed number or numeric text. A Tag of "3" gives 3, a null
            // Tag gives 0 and non-numeric text throws FormatException.
            var pset = Convert.ToInt32(button.Tag);
            // The command runs only when it reports it can execute for this number.
            if (ViewModel.RecallParamSet.CanExecute(pset))
            {
                ViewModel.RecallParamSet.Execute(pset);
            }
        }
    }
}
