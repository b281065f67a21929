using System;
using System.Globalization;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes.SPModules.Views.GPRC
{
    /// <summary>
    /// Shows a level on a slider: an off level (minus infinity) is shown at the bottom of the
    /// level range, and the bottom of the range is given back as off.
    /// </summary>
    public class DoubleInfinityConverter : IValueConverter
    {
        /// <summary>The lowest level a slider shows.</summary>
        public const double MinimumLevel = -100.0;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double level = value == null ? MinimumLevel : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return double.IsNegativeInfinity(level) || level < MinimumLevel ? MinimumLevel : level;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double level = value == null ? MinimumLevel : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return level <= MinimumLevel ? double.NegativeInfinity : level;
        }
    }
}
