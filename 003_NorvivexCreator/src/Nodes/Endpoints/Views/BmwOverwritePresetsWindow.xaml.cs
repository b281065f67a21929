/*
 * Shows a modal choice between the CSD and speaker preset sets. The caller fills both text
 * properties, calls ShowDialog and reads DialogResult: true for CSD, false for speaker. While the
 * dialog is open, dispatcher exceptions are logged and swallowed.
 */
using Norvivex.LegoLib;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
   /// <summary>
   /// Interaction logic for BmwOverwritePresetsWindow.xaml
   /// </summary>
   public partial class BmwOverwritePresetsWindow : Window
   {
      #region Constructors

      public BmwOverwritePresetsWindow()
      {
         InitializeComponent();

         Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
      }

      #endregion Constructors

      #region Event Handlers

      void CSDButton_Click(object sender, RoutedEventArgs e)
      {
         // Setting DialogResult on a window opened with ShowDialog closes it and becomes the
         // return value.
         DialogResult = true;
      }

      void SpeakerButton_Click(object sender, RoutedEventArgs e)
      {
         DialogResult = false;
      }

      #endregion Event Handlers

      #region Properties

      /// <summary>
      /// Passes straight through to the text box, so a value read back includes any edits the user
      /// made.
      /// </summary>
      public string CsdPresetsText
      {
         get { return CsdPresetsTextBox.Text; }
         set { CsdPresetsTextBox.Text = value; }
      }

      public string SpeakerPresetsText
      {
         get { return SpeakerPresetsTextBox.Text; }
         set { SpeakerPresetsTextBox.Text = value; }
      }

      #endregion Properties

      #region Methods

      protected override void OnClosed(EventArgs e)
      {
         // Unhooks the application-wide handler added in the constructor so a closed dialog no
         // longer receives exceptions.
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
