/*
 * Scales a signal into its range and asks ShureMicChannel.PickSignalColor for the matching result.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    internal class SignalIndicatorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects exactly three doubles in the order signal, minimum, maximum; any other shape
            // leaves the target unchanged.
            if (3 != values.Length || !(values[0] is double) || !(values[1] is double) || !(values[2] is double))
                return Binding.DoNothing;

            double min = (double)values[1];
            double scale = (double)values[2] - min;

            // Prevents a division by zero when minimum equals maximum. With signal -60, min -100
            // and max 0, scale is 100 and the ratio passed on is 0.4.
            if (0.0 == scale)
                return Binding.DoNothing;

            return ShureMicChannel.PickSignalColor((((double)values[0]) - min) / scale);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
