/*
 * Maps a null channel state to ShureChannelState.Unknown for display and passes every other value
 * through unchanged, whatever its type; converting back does nothing.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    internal class NullableShureChannelStatusDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return ShureChannelState.Unknown;

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing leaves the source untouched, so a two-way binding never writes
            // back.
            return Binding.DoNothing;
        }
    }
}
