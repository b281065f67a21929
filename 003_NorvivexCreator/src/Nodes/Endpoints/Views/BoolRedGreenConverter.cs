/*
 * Turns a bool binding value into a brush, with true giving red and false giving green, and works
 * one way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    internal class BoolRedGreenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
                return ((bool)value) ? Brushes.Red : Brushes.Green;

            // Null or non-bool input yields Binding.DoNothing, so the target keeps its current
            // value.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
