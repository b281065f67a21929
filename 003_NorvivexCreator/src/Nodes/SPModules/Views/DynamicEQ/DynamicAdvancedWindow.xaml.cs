/*
 * Window that holds the DynamicEQViewModel it is given and exposes CalibrationEnable and
 * CalibrationLevel as dependency properties for binding. It commits DoubleUpDown values to their
 * bindings on Return or on focus loss. Pressing on the title bar drags the window, and completing
 * calibration clears CalibrationEnable and closes it.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views.DynamicEQ
{
    using Norvivex.Creator.Nodes.SPModules.ViewModels;

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Xceed.Wpf.Toolkit;
    using Xceed.Wpf.Toolkit.Primitives;
    /// <summary>
    /// Interaction logic for DynamicEQAdvancedWindow.xaml
    /// </summary>
    public partial class DynamicEQAdvancedWindow : Window
    {
        /// <summary>
        /// Public field, set once in the constructor from the caller's argument; the window creates
        /// no view model of its own.
        /// </summary>
        public DynamicEQViewModel MyViewModel;

        public bool CalibrationEnable
        {
            get
            {
                return (bool)this.GetValue(CalibrationEnableProperty);
            }
            set
            {
                this.SetValue(CalibrationEnableProperty, value);
            }
        }

        public double CalibrationLevel
        {
            get
            {
                return (double)this.GetValue(CalibrationLevelProperty);
            }
            set
            {
                this.SetValue(CalibrationLevelProperty, value);
            }
        }

        /// <summary>
        /// CalibrationEnable defaults to false and CalibrationLevel to 0.0, and neither registers a
        /// change callback.
        /// </summary>
        public static readonly DependencyProperty CalibrationEnableProperty = DependencyProperty.Register("CalibrationEnable", typeof(bool), typeof(DynamicEQAdvancedWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty CalibrationLevelProperty = DependencyProperty.Register("CalibrationLevel", typeof(double), typeof(DynamicEQAdvancedWindow), new PropertyMetadata(0.0));

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicEQAdvancedWindow"/> class.
        /// </summary>
        public DynamicEQAdvancedWindow(DynamicEQViewModel vm)
        {
            InitializeComponent();
            MyViewModel = vm;
        }

        /// <summary>
        /// On Return, pushes the box's Value to its bound source without waiting for focus to move.
        /// </summary>
        private void UpDownBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DoubleUpDown ckBox = sender as DoubleUpDown;
                // DoubleUpDown inherits Value from UpDownBase<double?>, so this is the property
                // its binding is attached to.
                DependencyProperty dependencyProperty = UpDownBase<double?>.ValueProperty;
                BindingExpression binding = BindingOperations.GetBindingExpression(ckBox, dependencyProperty);
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Commits the same Value binding when the box loses focus, so edits made without Return
        /// are still saved.
        /// </summary>
        private void UpDownBox_OnLostFocus(object sender, EventArgs e)
        {
            DoubleUpDown ckBox = sender as DoubleUpDown;
            DependencyProperty dependencyProperty = UpDownBase<double?>.ValueProperty;
            BindingExpression binding = BindingOperations.GetBindingExpression(ckBox, dependencyProperty);
            if (binding != null)
            {
                binding.UpdateSource();
            }
        }

        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, and this handler runs only from a
            // left-button-down event.
            this.DragMove();
        }

        private void CompleteCalibration_Click(object sender, RoutedEventArgs e)
        {
            // Cleared before Close so bindings on CalibrationEnable see false while the window
            // still exists.
            CalibrationEnable = false;
            Close();
        }
    }
}
