/*
 * Offers a modal combo box for choosing the power-on preset, using preset numbers that start at 1
 * against the combo's indexes that start at 0. Setting PresetChoices selects the first item, so
 * PresetChoices should be set before PresetIndex. Disabled checkable items cannot be preselected.
 * OK and Cancel set DialogResult, and dispatcher exceptions are logged for as long as the dialog
 * is open.
 */
using Norvivex.LegoLib;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
   /// <summary>
   /// Interaction logic for BmwSelectPowerOnPreset.xaml
   /// </summary>
   public partial class BmwSelectPowerOnPreset : Window
   {
      #region Constructors

      public BmwSelectPowerOnPreset()
      {
         InitializeComponent();
         Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
      }

      #endregion Constructors

      #region Properties

      public int PresetIndex
      {
         // Returns 0 when nothing is selected, because SelectedIndex is then -1.
         get { return PresetCombo.SelectedIndex + 1; }
         set
         {
            int index = value - 1;
            // Example: value 3 with five items gives index 2, and if that item is disabled the
            // selection is cleared. Values outside the range skip this check and go to
            // SelectedIndex unchanged.
            if (index < PresetCombo.Items.Count && index >= 0)
            {
               ViewModels.CheckableItem item = PresetCombo.Items[index] as ViewModels.CheckableItem;
               if (item != null)
               {
                  if (!item.IsEnabled)
                     index = -1;
               }
            }
            // Index -1 leaves the combo with no selection.
            PresetCombo.SelectedIndex = index;
         }
      }

      public IEnumerable PresetChoices
      {
         get { return PresetCombo.ItemsSource; }
         set
         {
            PresetCombo.ItemsSource = value;
            // Replacing the items resets the selection to the first entry, which overrides any
            // PresetIndex set earlier.
            PresetCombo.SelectedIndex = 0;
         }
      }

      #endregion Properties

      #region Event Handlers

      void OKButton_Click(object sender, RoutedEventArgs e)
      {
         DialogResult = true;
      }

      void CancelButton_Click(object sender, RoutedEventArgs e)
      {
         DialogResult = false;
      }

      #endregion Event Handlers

      #region Methods

      protected override void OnClosed(EventArgs e)
      {
         // Unhooks the application-wide handler added in the constructor.
         Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
      }

      void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
      {
         ApplicationLog.Error(e.Exception);
         e.Handled = true;
      }

      #endregion Methods
   }
}
