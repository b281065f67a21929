/*
 * Picks a brush for a channel state: Active gives green, Charging orange, Mute red, Off gray and
 * Unknown dim gray; it works one way only.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    internal class ShureChannelStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value of another type leaves the target alone, while null is treated as Unknown
            // and so gives DimGray.
            if (value != null && !(value is ShureChannelState))
                return Binding.DoNothing;

            if (value == null)
                value = ShureChannelState.Unknown;

            switch ((ShureChannelState)value)
            {
                case ShureChannelState.Active: return System.Windows.Media.Brushes.Green;
                case ShureChannelState.Charging: return System.Windows.Media.Brushes.Orange;
                case ShureChannelState.Mute: return System.Windows.Media.Brushes.Red;
                case ShureChannelState.Off: return System.Windows.Media.Brushes.Gray;
                case ShureChannelState.Unknown: return System.Windows.Media.Brushes.DimGray;
            }
            // Reached by an enum value outside the five handled cases, such as a number cast to
            // ShureChannelState, and leaves the target unchanged.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
