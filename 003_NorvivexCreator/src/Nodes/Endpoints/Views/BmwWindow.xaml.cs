/*
 * Wires a BMW endpoint node's view model to its editor window: the two plotters, dialogs for
 * storing and clearing presets, cached test and advanced windows, and a hardware message whose
 * link turns on endpoint control. The constructor hooks view-model, window, node and app-wide
 * events, and the Closed handler removes most of the view-model ones. The Closing and visibility
 * handlers share two view-model flags. ShowBeamCompensationEQ is turned off and
 * ResetShowBeamCompensationEQ set whenever the window hides or closes, and it is turned back on
 * shortly after the window shows again. skipVisibleChangedEvent stops the visibility change that
 * comes from closing from doing this a second time.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.LegoLib;
using Norvivex.Creator.Views;
using MessageBox = System.Windows.MessageBox;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;

using Point = System.Windows.Point;

using Application = System.Windows.Application;
using System.Windows.Interop;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms.Integration;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Special SP Device for the BMW
    /// </summary>
    public partial class BmwWindow : StandardSPModuleNodeWindow
    {
        // The number of preset options.
        private const int NumberOfPresetOptions = 10;
        /// <summary>
        /// Each child window is created at most once while it stays open; its Closed handler sets
        /// the field back to null so the next request builds a new one.
        /// </summary>
        private BmwTestWindow testWindow = null;
        private BmwAdvancedWindow advancedWindow = null;

        // Did we just close and don't need to show the Beam eq when our visible state changed?
        private bool skipVisibleChangedEvent = false;
        // Restore style attribute when activated?
        private bool restoreToSet = false;
        // Window style to restore to when window is activated.
        private WindowStyle restoreTo;

        /// <summary>
        /// Initializes a new instance of the <see cref="BmwWindow"/> class.
        /// </summary>
        /// <param name="vm">The view model.</param>
        public BmwWindow(BmwViewModel vm) : base(vm)
        {
            // Must run first, because Initialize and the plotter assignments below use elements
            // created by the XAML.
            InitializeComponent();

            Initialize();

            // The view model draws its EQ curves directly on these two plotter controls.
            vm.Plotter = this.PlotterMainArrayEq;
            vm.PlotterSub = this.PlotterSubArrayEq;

            // Closed removes these subscriptions, except the EndpointCtrlChanged one.
            vm.TestWindowOpenSelected += OnTestWindowOpenSelected;
            vm.AdvancedViewOpenSelected += OnAdvancedViewOpenSelected;
            vm.StorePresetValuesRequested += OnStorePresetValuesRequested;
            vm.ClearPresetRequested += OnClearPresetRequested;
            vm.SetBeamControlRequested += OnSetBeamControlRequested;
            vm.EndpointCtrlChanged += OnEndpointCtrlChanged;

            this.Closed += BmwWindow_Closed;
            this.Closing += OnBmwWindowClosing;
            // Removing the node also detaches the app-wide exception handler, even if the window
            // has not closed.
            vm.Node.NodeRemoved += Node_NodeRemoved;

            // Trap unhandled and UI thread exceptions to log to file.
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;

            // The test button is shown and usable only in debug mode.
            this.ButtonTest.Visibility = AppMain.DebugMode ? Visibility.Visible : Visibility.Collapsed;
            this.ButtonTest.IsEnabled = AppMain.DebugMode;

            // Focusing a main-beam control selects tab 0 and a sub-beam control selects tab 1, so
            // the tab that is shown matches the control being edited.
            SliderMainBeamGain.GotFocus += SliderMainBeamGain_GotFocus;
            SliderSubBeamGain.GotFocus += SliderSubBeamGain_GotFocus;

            TextMainBeamGain.GotFocus += TextMainBeamGain_GotFocus;
            TextSubBeamGain.GotFocus += TextSubBeamGain_GotFocus;

            TabItemSubBeam.IsVisibleChanged += TabItemSubBeam_IsVisibleChanged;

            // Starts as None, but OnActivated applies it only when restoreToSet is true.
            restoreTo = WindowStyle.None;

            IsVisibleChanged += OnVisibleChanged;
        }

        private void OnSetBeamControlRequested(object sender, EventArgs e)
        {
            // The request is handled by the node, not the view model.
            VM.Node.OnSetBeamControlRequested();
        }

        private void TabItemSubBeam_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // If the sub-beam tab hides while selected, the main tab is selected so the tab
            // control does not stay on a hidden tab.
            if (false == TabItemSubBeam.IsVisible)
            {
                TabBeamGain.SelectedIndex = 0;
            }
        }

        private void SliderMainBeamGain_GotFocus(object sender, RoutedEventArgs e)
        {
            TabBeamGain.SelectedIndex = 0;
        }

        private void SliderSubBeamGain_GotFocus(object sender, RoutedEventArgs e)
        {
            TabBeamGain.SelectedIndex = 1;
        }

        private void TextMainBeamGain_GotFocus(object sender, RoutedEventArgs e)
        {
            TabBeamGain.SelectedIndex = 0;
        }

        private void TextSubBeamGain_GotFocus(object sender, RoutedEventArgs e)
        {
            TabBeamGain.SelectedIndex = 1;
        }

        private void BmwWindow_Closed(Object sender, EventArgs e)
        {
            if (VM != null)
            {
                VM.TestWindowOpenSelected -= OnTestWindowOpenSelected;
                VM.StorePresetValuesRequested -= OnStorePresetValuesRequested;
                VM.AdvancedViewOpenSelected -= OnAdvancedViewOpenSelected;
                VM.ClearPresetRequested -= OnClearPresetRequested;
                VM.SetBeamControlRequested -= OnSetBeamControlRequested;
            }
            
            // Must match the subscription in the constructor, or the handler would keep this
            // window reachable from the application.
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
        }

        private void OnStorePresetValuesRequested(object sender, EventArgs e)
        {
            BmwStorePresetWindow win = new BmwStorePresetWindow();
            win.Owner = this;

            // The dialog gets the preset names, their labels and the current comments so the user
            // can choose a slot and edit the text.
            win.PresetChoices = VM.PresetComboBoxItems.Select(x => x.Name);
            win.PresetLabels = VM.PresetComboBoxLabels;

            win.CommentsText.Text = VM.Node.ActiveConfiguration.Comments;

            var dialogResult = win.ShowDialog();
            // ShowDialog returns a nullable bool, so both false and null mean the dialog was
            // cancelled.
            if (dialogResult is true)
            {
                bool okToStore = true;
                // The comments are written to the view model before the overwrite prompt, so they
                // are saved back here in case the user declines.
                string originalComments = VM.Comments;

                VM.Comments = win.CommentsText.Text;

                // Only an occupied slot needs confirmation; storing into an empty slot goes
                // straight through.
                if (!VM.IsPresetEmpty(win.PresetIndex))
                {
                    okToStore = VM.Node.PromptToOverwritePreset(win.PresetIndex, win.PresetLabel);
                }

                if (okToStore)
                {
                    // The comment text passed here comes from the dialog's Comments property, not
                    // from VM.Comments.
                    VM.StorePreset(win.PresetIndex, win.PresetLabel, win.Comments);
                }
                else
                {
                    // Put preset comments back in viewmodel if operation gets cancelled.
                    VM.Comments = originalComments;
                }
            }
        }

        private BmwViewModel VM
        {
            // Uses an "as" cast, so the result is null if the base view model is not a
            // BmwViewModel; Closed checks for that.
            get { return ViewModel as BmwViewModel; }
        }

        /// <summary>
        /// A second request while the window is open reuses it and brings it to the front instead
        /// of opening another.
        /// </summary>
        private void OnTestWindowOpenSelected(object sender, EventArgs e)
        {
            if (testWindow is null)
            {
                testWindow = new BmwTestWindow(VM);
                new WindowInteropHelper(testWindow);
                testWindow.Owner = this;
                // Lets this window receive keyboard input while it is modeless and hosted
                // alongside the IDE's Windows Forms code.
                ElementHost.EnableModelessKeyboardInterop(testWindow);
                
                testWindow.Closed += (o, i) =>
                {
                    testWindow = null;
                };
            }

            // ClearDoppel is called every time the window is shown, including when the cached
            // window is reused.
            testWindow.ClearDoppel();
            testWindow.Show();
            testWindow.Activate();
        }

        private void OnAdvancedViewOpenSelected(object sender, EventArgs e)
        {
            if (advancedWindow is null)
            {
                advancedWindow = new BmwAdvancedWindow(VM);
                new WindowInteropHelper(advancedWindow);
                advancedWindow.Owner = this;
                ElementHost.EnableModelessKeyboardInterop(advancedWindow);
                
                advancedWindow.Closed += (o, i) =>
                {
                    advancedWindow = null;
                    // Closing the advanced view gives focus back to the IDE main form.
                    IDEForm.Instance.Activate();
                };
            }

            advancedWindow.ClearDoppel();
            advancedWindow.Show();
            advancedWindow.Activate();
        }

        private void Initialize()
        {
            // Both plotters get the same fonts: 9 pt Arial for text and 8.25 pt Arial for the
            // axes.
            PlotterMainArrayEq.Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            PlotterMainArrayEq.FontAxis = new System.Drawing.Font("Arial", 8.25F);
            
            PlotterSubArrayEq.Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            PlotterSubArrayEq.FontAxis = new System.Drawing.Font("Arial", 8.25F);
        }

        /// <summary>
        /// Pressing Return commits the text box's Text binding to its source right away, instead of
        /// waiting for the binding's own update trigger; a box with no binding is ignored.
        /// </summary>
        private void LevelTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox textBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;

                BindingExpression binding = BindingOperations.GetBindingExpression(textBox, prop);
                binding?.UpdateSource();
            }
        }

        private void Hyperlink_Loaded(object sender, RoutedEventArgs e)
        {
            SetHardwareMessageHyperlink();
        }

        private void OnEndpointCtrlChanged(object sender, EventArgs e)
        {
            SetHardwareMessageHyperlink();
        }

        private void SetHardwareMessageHyperlink()
        {
            // Without endpoint control the message turns red and a link to enable it is added
            // below it; with control, the message turns black and the link text is removed.
            if (!VM.EndpointControl)
            {
                LabelHardwareMessage.Foreground = System.Windows.Media.Brushes.Red;

                LabelHardwareMessageHyperlink.TextDecorations = null;
                LabelHardwareMessageHyperlink.Foreground = System.Windows.Media.Brushes.Blue;
                LabelHardwareMessageHyperlink.TextDecorations = TextDecorations.Underline;
                LabelHardwareMessageHyperlink.NavigateUri = new Uri("http://dummy_url.example");
                LabelHardwareMessageHyperlink.Inlines.Add(new LineBreak());
                LabelHardwareMessageHyperlink.Inlines.Add(new Run("Enable Endpoint Control..."));
            }
            else
            {
                LabelHardwareMessage.Foreground = System.Windows.Media.Brushes.Black;
                LabelHardwareMessageHyperlink.Inlines.Clear();
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // The link does not navigate anywhere; clicking it toggles endpoint control through
            // the IDE form, and marking the event handled stops navigation.
            IDEForm.Instance.OnSystemToggleEnableEndpointControl(sender, new EventArgs());
            e.Handled = true;
        }

        private void OnClearPresetRequested(object sender, EventArgs e)
        {
            // The preset is cleared only when the user answers Yes.
            if (MessageBox.Show("Clear the selected preset?", "Clear Preset", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                VM.ClearPreset();
            }
        }

        private void Node_NodeRemoved(object sender, GraphDocEventArgs args)
        {
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
        }


        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Because this handler is app-wide, it logs exceptions from every window while
            // subscribed and marks them handled so the application keeps running.
            ApplicationLog.Error(e.Exception);
            e.Handled = true;
        }

        public void OnBmwWindowClosing(object sender, CancelEventArgs e)
        {
            try
            {
                // Closing hides the window, which raises a visibility change; this flag makes that
                // one change be skipped, since the beam EQ state is already set below.
                skipVisibleChangedEvent = true;

                // Restore the valid state of Beam View when window
                // is closed to we can save the beam compensation EQ.
                if (VM.ShowBeamCompensationEQ == true)
                {
                    // Turning the EQ off while keeping the reset flag set lets the beam
                    // compensation EQ be saved and shown again the next time the window opens.
                    VM.ShowBeamCompensationEQ = false;
                    VM.ResetShowBeamCompensationEQ = true;
                }

                // If this throws OperationCanceledException, for example because the user cancels
                // at the unsaved-changes prompt, the window stays open.
                VM.Node.OnCheckForUnsavedChanges(this, null);
            }
            catch (OperationCanceledException)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Called without awaiting. After a 100 ms delay on the UI context it turns the EQ back on
        /// and clears the reset flag.
        /// </summary>
        async void SetShowBeamCompensationEQ()
        {
            await Task.Delay((int)(100));

            VM.ShowBeamCompensationEQ = true;
            VM.ResetShowBeamCompensationEQ = false;
        }

        /// <summary>
        /// Handle the change of the window visibility.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The flag is consumed by a single event and then reset, so only the visibility change
            // caused by closing is skipped.
            if (this.skipVisibleChangedEvent == true)
            {
                this.skipVisibleChangedEvent = false;
                return;
            }

            // Example: when the window hides while ShowBeamCompensationEQ is true, the flags
            // become false and true. When it shows again, the reset flag starts the delayed call,
            // which after 100 ms sets them back to true and false.
            if (this.Visibility == Visibility.Hidden)
            {
                if (VM.ShowBeamCompensationEQ == true)
                {
                    VM.ShowBeamCompensationEQ = false;
                    VM.ResetShowBeamCompensationEQ = true;
                }
            }
            else if (this.Visibility == Visibility.Visible)
            {
                if (VM.ResetShowBeamCompensationEQ == true)
                {
                    //This call used to avoid display hide issue when open BMW module first time,
                    //when we rearrange module title bar control that time some how onvible change event 
                    //is trigger so we wait 100msec to reshow the beam compensation control.
                    SetShowBeamCompensationEQ();
                }
            }
        }

        /// <summary>
        /// Inherited method call when window is activated.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Reapplies the saved window style on activation, but only when restoreToSet is true.
            if (this.restoreToSet == true)
            {
                this.WindowStyle = this.restoreTo;
            }
        }
    }
}
