/*
 * Two WPF dialog windows, each used as its own data context. BmwBeamControlWindow holds steer and
 * spread angles for a main and a secondary beam. From these it computes the Y coordinates of a
 * wedge that starts at the speaker edges and ends at a fixed distance, using geometry values read
 * from GridDrawing's resources. Each angle setter re-announces the computed coordinates so
 * bindings redraw. BmwRecoverPresetWindow lists the modules with Top, Middle and Bottom labels,
 * maps the chosen list index to a module number according to InverseArray, and asks for
 * confirmation before closing with DialogResult true. While either window is open, it logs every
 * unhandled dispatcher exception of the whole application, marks it handled, and unhooks this
 * handler in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

using System.ComponentModel;
using System.Windows.Controls;
using Norvivex.LegoLib;
using System.Management;
using System.Runtime.CompilerServices;


namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    // ------------- BmwBeamControlWindow -------------
    public partial class BmwBeamControlWindow : Window, INotifyPropertyChanged
    {
        #region Declarations

        /// <summary>
        /// Module count in the array; any value above 1 raises MaxSpread from 30 to 40 degrees.
        /// </summary>
        private int moduleCount;
        private bool enableSecondary;
        private bool allowSecondary;

        /// <summary>
        /// Steer angle of the main beam in degrees. A positive value moves both far corners to a
        /// smaller Y, which is upward in WPF coordinates.
        /// </summary>
        private double mainSteer;
        /// <summary>
        /// Full opening angle of the main beam in degrees; half of it lies on each side of the
        /// steer direction.
        /// </summary>
        private double mainSpread;

        private double secondarySteer;
        private double secondarySpread;

        #endregion Declarations

        #region Constructors

        public BmwBeamControlWindow()
        {
            InitializeComponent();

            // The XAML bindings resolve against this window's own properties.
            DataContext = this;

            // The Application holds this handler and so keeps a reference to the window until
            // OnClosed removes it.
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException; ;
        }

        #endregion Constructors

        #region Properties

        public int ModuleCount
        {
            get { return moduleCount; }
            set
            {
                if (this.moduleCount != value)
                {
                    this.moduleCount = value;
                    NotifyPropertyChanged("ModuleCount");
                    NotifyPropertyChanged("MaxSpread");
                }
            }
        }

        public bool EnableSecondary
        {
            get { return enableSecondary; }
            set
            {
                if (this.enableSecondary != value)
                {
                    this.enableSecondary = value;
                    NotifyPropertyChanged("EnableSecondary");
                }
            }
        }

        public bool AllowSecondary
        {
            get { return allowSecondary; }
            set
            {
                if (this.allowSecondary != value)
                {
                    this.allowSecondary = value;
                    NotifyPropertyChanged("AllowSecondary");
                }
            }
        }

        public double MainSteer
        {
            get { return mainSteer; }
            set
            {
                if (this.mainSteer != value)
                {
                    this.mainSteer = value;
                    NotifyPropertyChanged("MainSteer");
                    // The corner and center values are computed on each read rather than stored,
                    // so they must be re-announced here or the drawing keeps stale coordinates.
                    NotifyPropertyChanged("MainTopCornerY");
                    NotifyPropertyChanged("MainBottomCornerY");
                    NotifyPropertyChanged("MainCenterY");
                }
            }
        }

        public double MainSpread
        {
            get { return mainSpread; }
            set
            {
                if (this.mainSpread != value)
                {
                    this.mainSpread = value;
                    NotifyPropertyChanged("MainSpread");
                    NotifyPropertyChanged("MainTopCornerY");
                    NotifyPropertyChanged("MainBottomCornerY");
                    NotifyPropertyChanged("MainCenterY");
                }
            }
        }

        public double SecondarySteer
        {
            get { return secondarySteer; }
            set
            {
                if (this.secondarySteer != value)
                {
                    this.secondarySteer = value;
                    NotifyPropertyChanged("SecondarySteer");
                    NotifyPropertyChanged("SecondaryTopCornerY");
                    NotifyPropertyChanged("SecondaryBottomCornerY");
                    NotifyPropertyChanged("SecondaryCenterY");
                }
            }
        }

        public double SecondarySpread
        {
            get { return secondarySpread; }
            set
            {
                if (this.secondarySpread != value)
                {
                    this.secondarySpread = value;
                    NotifyPropertyChanged("SecondarySpread");
                    NotifyPropertyChanged("SecondaryTopCornerY");
                    NotifyPropertyChanged("SecondaryBottomCornerY");
                    NotifyPropertyChanged("SecondaryCenterY");
                }
            }
        }

        public double MinSteer
        {
            get { return -20; }
        }

        public double MaxSteer
        {
            get { return 20; }
        }

        public double MaxSpread
        {
            // Example: with ModuleCount 3 this returns 40; with 1 or 0 it returns 30.
            get { return ModuleCount > 1 ? 40 : 30; }
        }

        public double FarX // System.Double
        {
            get
            {
                // The casts unbox the resource values, so they throw if a key is missing or holds
                // anything other than a double.
                double distance = (double)GridDrawing.Resources["BeamDistance"];
                return ((double)GridDrawing.Resources["CenterX"]) + distance;
            }
        }

        public double MainTopCornerY
        {
            get
            {
                double distance = (double)GridDrawing.Resources["BeamDistance"];
                double originY = (double)GridDrawing.Resources["SpeakerTop"];
                // Degrees are converted to radians for Math.Tan. The setters do not clamp, so the
                // angle stays within 20 + 40/2 = 40 degrees only if the bound controls keep to
                // MinSteer, MaxSteer and MaxSpread.
                double angle = (MainSteer + (MainSpread / 2.0)) * Math.PI / 180;
                // Example: with steer 0, spread 30, BeamDistance 100 and SpeakerTop 50, the angle
                // is 15°, tan ≈ 0.268, and Y ≈ 50 − 26.8 = 23.2.
                return originY - (distance * Math.Tan(angle));
            }
        }

        public double MainBottomCornerY
        {
            get
            {
                double distance = (double)GridDrawing.Resources["BeamDistance"];
                double originY = (double)GridDrawing.Resources["SpeakerBottom"];
                // Steer is negated, so steering up widens the top angle and narrows the bottom
                // one. Example: with steer 10 and spread 30, the top angle is 25° and the bottom
                // angle is 5°.
                double angle = ((-MainSteer) + (MainSpread / 2.0)) * Math.PI / 180;
                return originY + (distance * Math.Tan(angle));
            }
        }

        public double MainCenterY
        {
            // The midpoint of the two far corners, not a point traced along the steer ray.
            get { return (MainTopCornerY + MainBottomCornerY) / 2; }
        }

        public double SecondaryTopCornerY
        {
            get
            {
                // Uses the same geometry as the main beam and the same origin and distance
                // resources, so both wedges share their start lines.
                double distance = (double)GridDrawing.Resources["BeamDistance"];
                double originY = (double)GridDrawing.Resources["SpeakerTop"];
                double angle = (SecondarySteer + (SecondarySpread / 2.0)) * Math.PI / 180;
                return originY - (distance * Math.Tan(angle));
            }
        }

        public double SecondaryBottomCornerY
        {
            get
            {
                double distance = (double)GridDrawing.Resources["BeamDistance"];
                double originY = (double)GridDrawing.Resources["SpeakerBottom"];
                double angle = ((-SecondarySteer) + (SecondarySpread / 2.0)) * Math.PI / 180;
                return originY + (distance * Math.Tan(angle));
            }
        }

        public double SecondaryCenterY
        {
            get { return (SecondaryTopCornerY + SecondaryBottomCornerY) / 2; }
        }

        #endregion Properties

        #region EventHandlers
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog; WPF throws
            // InvalidOperationException if the window was opened with Show.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion EventHandlers

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propName)
        {
            // Property names are passed as literal strings, so a misspelled name leaves its
            // binding silently unrefreshed.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion INotifyPropertyChanged


        /// To get rid of object reference error
        protected override void OnClosed(EventArgs e)
        {
            // Detaches the application-wide handler so the Application no longer references this
            // window.
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
        }

        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            ApplicationLog.Error(e.Exception);
            // Marking the exception handled stops WPF from ending the application. This applies to
            // every dispatcher exception while the window is open, not just this window's.
            e.Handled = true;
        }

    }
    // ------------- End BmwBeamControlWindow -------------


    // ------------- BmwRecoverPresetWindow -------------
    /// <summary>
    /// Interaction logic for BmwRecoverPresetWindow.xaml
    /// </summary>
    public partial class BmwRecoverPresetWindow : Window
    {

        private int moduleCount;
        /// <summary>
        /// When false, modules are numbered from the top down as ModuleCount … 1; when true, as 1 …
        /// ModuleCount.
        /// </summary>
        private bool inverseArray = false; 

        #region Constructors

        public BmwRecoverPresetWindow()
        {
            InitializeComponent();

            DataContext = this;


            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException; ;
         
        }

        #endregion Constructors

        #region EventHandlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {

            // Only OK closes the dialog with true; Cancel or dismissing the message box closes it
            // with false.
            MessageBoxResult result = MessageBox.Show("This will erase current state of other modules in array. Are you sure you want to update beam presets?"
                , "Recover Beam Presets", MessageBoxButton.OKCancel);

            switch (result)
            {
                case MessageBoxResult.OK:
                    this.DialogResult = true;
                    break;
                
                default:
                    this.DialogResult = false;
                    break;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion EventHandlers


        #region Properties

        public int ModuleCount
        {
            get { return moduleCount; }
            set
            {
                if (moduleCount != value)
                {
                    moduleCount = value;
                    // A changed count resets the selection to the entry for module 1.
                    UpdateSourceIndex();
                }
            }
        }

        public bool InverseArray
        {
            get { return inverseArray; }
            set 
            {
                // Unlike ModuleCount, this setter has no equality check, so assigning the same
                // value again still resets SourceIndex.
                inverseArray = value;
                UpdateSourceIndex();
            }
        }

        /// <summary>
        /// Both branches select module 1. When inverse, module 1 is at index 0; otherwise it is at
        /// index ModuleCount − 1, because ModuleCount − (ModuleCount − 1) = 1. With ModuleCount 0
        /// and no inversion, SourceIndex becomes −1.
        /// </summary>
        private void UpdateSourceIndex()
        {
            if (InverseArray)
            {
                this.SourceIndex = 0;
            }
            else
            {
                this.SourceIndex = ModuleCount - 1;
            }
        }
        
        public System.Collections.IEnumerable SourceChoices
        {
            get
            {
                // The list is rebuilt on each read. Example: ModuleCount 3 gives "(Top) Module 3",
                // "(Middle) Module 2", "(Bottom) Module 1"; when inverse, the numbers run 1, 2, 3.
                // With a single module, the first branch wins and the entry reads "(Top) Module
                // 1".
                List<string> choices = new List<string>();

                for (int index = 0; index < ModuleCount; index++)
                {
                    int moduleNumber = InverseArray ? index + 1 : ModuleCount - index;

                    string place = "";

                    if (index == 0)
                    {
                        place = "Top";
                    }
                    else if (index == (ModuleCount - 1))
                    {
                        place = "Bottom";
                    }
                    else
                    {
                        place = "Middle";
                    }

                    choices.Add(String.Format("({0}) Module {1}", place, moduleNumber));
                }

                return choices;
            }
        }

        /// <summary>
        /// Position in SourceChoices; ModuleSource converts it back to a module number.
        /// </summary>
        public int SourceIndex { get; set; }

        // The Module being used for beam settings.
        public int ModuleSource
        {
            get
            {
                // Reverses the numbering used in SourceChoices. Example: with ModuleCount 4 and
                // SourceIndex 1, this returns 2 when inverse and 4 − 1 = 3 otherwise.
                if (InverseArray)
                {
                    return SourceIndex + 1;
                }
                else
                {
                    return ModuleCount - SourceIndex;
                }
            }
        }
        #endregion Properties

      

        /// To get rid of object reference error
        protected override void OnClosed(EventArgs e)
        {
            // Removes the handler added in the constructor.
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
        }

        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            ApplicationLog.Error(e.Exception);
            // Swallows every unhandled dispatcher exception in the application while this dialog
            // is open, after logging it.
            e.Handled = true;
        }


    }
    // ------------- End BmwRecoverPresetWindow -------------

}
