using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
    /// <summary>
    /// Shows a wizard row while its number (the first value, from 1) is within the count (the
    /// second value).
    /// </summary>
    public class VisibilityIntegerConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index, count;
            if (!IntegerConverters.TryGetPair(values, out index, out count))
                return Visibility.Collapsed;
            return index <= count ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Shows a wizard row only when its number equals the count (the last row of a stereo group).</summary>
    public class VisibilityIntegerEqualsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index, count;
            if (!IntegerConverters.TryGetPair(values, out index, out count))
                return Visibility.Collapsed;
            return index == count ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    internal static class IntegerConverters
    {
        public static bool TryGetPair(object[] values, out int first, out int second)
        {
            first = second = 0;
            if (values == null || values.Length < 2 || values[0] == null || values[1] == null)
                return false;
            return int.TryParse(values[0].ToString(), out first) && int.TryParse(values[1].ToString(), out second);
        }
    }
}
