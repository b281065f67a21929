using Norvivex.LegoLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
   /// <summary>
   /// Interaction logic for BmwStorePresetWindow.xaml
   /// </summary>
   public partial class BmwStorePresetWindow : Window
   {
      #region Constructors

      /// <summary>
      /// Hooks an application-wide exception handler that is unhooked when the dialog closes.
      /// </summary>
      public BmwStorePresetWindow()
      {
         InitializeComponent();
         PresetCombo.SelectionChanged += new SelectionChangedEventHandler(PresetCombo_SelectionChanged);
         Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
         Closed += (s, e) => Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
      }

      private void PresetCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         UpdatePresetLabel();
      }
      #endregion Constructors

      #region Properties

      /// <summary>
      /// Presets are numbered from 1 here too; setting 0 clears the selection.
      /// </summary>
      public int PresetIndex
      {
         get { return PresetCombo.SelectedIndex + 1; }
         set { PresetCombo.SelectedIndex = value - 1; }
      }

      public string PresetLabel
      {
         get { return PresetLabelText.Text; }
      }

      public string Comments
      {
         get { return CommentsText.Text; }
      }

      public IEnumerable PresetChoices
      {
         get { return PresetCombo.ItemsSource; }
         set
         {
            // Setting the items selects the first one and so refreshes the label through
            // SelectionChanged.
            PresetCombo.ItemsSource = value;
            PresetCombo.SelectedIndex = 0;
         }
      }

      private IEnumerable<String> presetLabels;

      public IEnumerable<String> PresetLabels
      {
         get { return presetLabels; }

         set
         {
            presetLabels = value;
            UpdatePresetLabel();
         }
      }

      /// <summary>
      /// Shows the stored label for the selected preset, or "Preset n" when that label is empty.
      /// For example, index 2 with an empty label shows "Preset 3". Nothing changes while
      /// PresetLabels is null.
      /// </summary>
      private void UpdatePresetLabel()
      {
         if (PresetLabels != null)
         {

            // Copied into a list so the sequence can be read by index and counted.
            List<String> labels = new List<String>();
            labels.AddRange(PresetLabels);

            if (PresetCombo.SelectedIndex >= 0 && PresetCombo.SelectedIndex < labels.Count)
            {
               String label = labels[PresetCombo.SelectedIndex];

               if (String.IsNullOrEmpty(label))
               {
                  label = String.Format("Preset {0}", PresetCombo.SelectedIndex + 1);
               }
               PresetLabelText.Text = label;
            }
            else
            {
               // A selection outside the label list clears the text box.
               PresetLabelText.Text = "";
            }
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


      /// <summary>
      /// Reject all characters
      /// are not on supported character set e,g: ISO-8859-1
      /// The feature was added to avoid special characters like Chinese, Japanese
      /// WOMBAT needs ASCII only characters.
      /// Reject all ASCII Non-printable characters
      /// The character codes are in UTF-8 so a simple 128 count is the limit.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
      {
         e.Handled = !IsTextAllowed(e.Text);
      }

      /// <summary>
      /// Special characters are rejected also when pasting into the
      /// text box.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnPaste(object sender, DataObjectPastingEventArgs e)
      {
         // Only Unicode text can be pasted; any other format is refused outright.
         if (e.DataObject.GetDataPresent(DataFormats.UnicodeText))
         {
            if (!IsTextAllowed(Convert.ToString(e.DataObject.GetData(DataFormats.UnicodeText))))
            {
               e.CancelCommand();
            }
         }
         else
         {
            e.CancelCommand();
         }
      }

      /// <summary>
      /// Allows only printable ASCII: anything above 127 or any control character fails. An empty
      /// string passes.
      /// </summary>
      private static bool IsTextAllowed(String text)
      {
         foreach (char c in text)
         {
            if (c > 127 || char.IsControl(c)) // char.IsControl checks for non-printable
               return false;
         }
         return true;
      }
      #endregion Event Handlers

      #region Methods

      void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
      {
         ApplicationLog.Error(e.Exception);
         e.Handled = true;
      }
      #endregion Methods
   }
}
