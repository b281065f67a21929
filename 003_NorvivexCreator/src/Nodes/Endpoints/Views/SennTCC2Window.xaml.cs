using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for SennTCC2Window.xaml
    /// </summary>
    public partial class SennTCC2Window
        : StandardSPModuleNodeWindow
    {
		/// <summary>
		/// Both constructors route through here, so InitializeComponent runs once, after the base
		/// window has received its view model.
		/// </summary>
		private void Initialize()
		{
            InitializeComponent();
		}

        #region Event Handlers

        /// <summary>
        /// Update IP address of sender if the user hits 'Enter' or 'End' on the textbox.
        /// </summary>
        private void OnIpKeyUp(object sender, KeyEventArgs args)
        {
            var textbox = sender as TextBox;
            if (textbox == null)
                return;

            // End or Return pushes the typed address to the source right away, instead of waiting
            // for the binding's own update trigger. If the text box has no binding, the key is
            // still marked handled but nothing is written.
            if (Key.End == args.Key || Key.Return == args.Key)
            {
                args.Handled = true;
                var binding = BindingOperations.GetBindingExpression(textbox, TextBox.TextProperty);
                if (binding == null)
                    return;
                binding.UpdateSource();
            }
        }

        #endregion Event Handlers
		
		/// <summary>
		/// Clean up associated ViewModel.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// The view model is disposed only if it is a SennTCC2ViewModel. With the default
			// constructor it is null, so nothing is disposed.
			base.OnClosed(e);
			
			var viewModel = ViewModel as SennTCC2ViewModel;
			if (viewModel == null)
				return ;
			
			viewModel.Dispose();
		}

		#region Constructors

		/// Default Constructor.
		public SennTCC2Window()
			: base(null)
		{
            Initialize();
		}

		/// Nondefault Constructor that injects a custom viewmodel.
		/// <param name="viewModel">The effectual viewmodel.</param>
		public SennTCC2Window(SennTCC2ViewModel viewModel)
			: base(viewModel)
		{
            Initialize();
		}

		#endregion Constructors
    }

    #region SennT10Window Converters

    /// <summary>
    /// Convert a string to a BitmapImage.
    /// </summary>
    class BitmapImageConverter
        : IValueConverter
    {
        #region IValueConverter

        /// <summary>
        /// Implementation of IValueConverter.Convert that converts a string to a BitmapImage.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, whitespace or non-string input returns DoNothing, which leaves the target's
            // current image unchanged.
            string str = value as string;
            if (string.IsNullOrWhiteSpace(str))
            {
                return Binding.DoNothing;
            }
            else
            {
                return new BitmapImage(new Uri(String.Format("pack://siteoforigin:,,,/{0}", str), UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Implementation of IValueConverter.ConvertBack, but this stubs it out.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This converter supports only one-way conversion; nothing is written back.
            return Binding.DoNothing;
        }

        #endregion IValueConverter
    }

    /// <summary>
    /// Converts an orientation integer into label text, such as "Orientation:  2" with two spaces.
    /// The widget's default of -1 shows as "Orientation:  -1". Values that are not integers leave
    /// the label unchanged.
    /// </summary>
    class OrientationLabelConverter
        : IValueConverter
    {
        #region IValueConverter

        /// <summary>
        /// Implementation of IValueConverter.Convert that converts an orientation integer into a label text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is int))
            {
                return Binding.DoNothing;
            }

            return string.Format("Orientation:  {0}", value);
        }

        /// <summary>
        /// Implementation of IValueConverter.ConvertBack, but this stubs it out.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        #endregion IValueConverter
    }

    /// <summary>
    /// Maps true to OpenIcon and false to ClosedIcon, and returns DoNothing for values that are not
    /// bool. An icon that was never set comes back as null. The same Image instance is returned on
    /// every call, and a WPF element can have only one parent, so each icon can appear in one place
    /// at a time.
    /// </summary>
    class ExpanderContentConverter
        : IValueConverter
    {
        #region Properties

        public Image ClosedIcon
        {
            get;
            set;
        }

        public Image OpenIcon
        {
            get;
            set;
        }

        #endregion Properties

        #region IValueConverter

        /// <summary>
        /// Implementation of IValueConverter.Convert that converts an expanded state into the matching icon.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is bool))
            {
                return Binding.DoNothing;
            }

            var boolVal = (bool)value;
            if (!boolVal)
            {
                return this.ClosedIcon;
            }

            return this.OpenIcon;
        }

        /// <summary>
        /// Implementation of IValueConverter.ConvertBack, but this stubs it out.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        #endregion IValueConverter
    }

    #endregion SennT10Window Converters
}
