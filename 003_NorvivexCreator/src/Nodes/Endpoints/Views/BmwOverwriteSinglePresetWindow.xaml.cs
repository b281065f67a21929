/*
 * Asks yes or no before a single preset is overwritten, showing the CSD and speaker preset texts
 * the caller sets. Yes sets DialogResult to true, No to false, and either one ends ShowDialog.
 * Dispatcher exceptions are logged and marked handled from construction until the dialog closes.
 */
using Norvivex.LegoLib;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
   /// <summary>
   /// Interaction logic for BmwOverwriteSinglePresetWindow.xaml
   /// </summary>
   public partial class BmwOverwriteSinglePresetWindow : Window
   {
      #region Constructors

      public BmwOverwriteSinglePresetWindow()
      {
         InitializeComponent();

         Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
      }

      #endregion Constructors

      #region Event Handlers

      void YesButton_Click(object sender, RoutedEventArgs e)
      {
         // DialogResult closes a modal window and becomes what ShowDialog returns.
         DialogResult = true;
      }

      void NoButton_Click(object sender, RoutedEventArgs e)
      {
         DialogResult = false;
      }

      #endregion Event Handlers

      #region Properties

      /// <summary>
      /// The singular property reads and writes the text box named CsdPresetsTextBox.
      /// </summary>
      public string CsdPresetText
      {
         get { return CsdPresetsTextBox.Text; }
         set { CsdPresetsTextBox.Text = value; }
      }

      public string SpeakerPresetText
      {
         get { return SpeakerPresetsTextBox.Text; }
         set { SpeakerPresetsTextBox.Text = value; }
      }

      #endregion Properties

      #region Methods

      protected override void OnClosed(EventArgs e)
      {
         // Releases the application-wide exception handler; without this, every closed dialog
         // would stay subscribed.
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
