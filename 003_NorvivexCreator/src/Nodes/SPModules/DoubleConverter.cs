using System;
using System.Globalization;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes.SPModules
{
    /// <summary>Shows a node property's value (a number of any type) as a double and gives it back as one.</summary>
    public class DoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }
}
