/*
 * Holds Q bounds for VariablePEQForm and a one-way WPF converter that turns an int into a left
 * margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public sealed partial class VariablePEQForm : MultibandEQForm
    {
        /// <summary>
        /// Q range for this form is 0.1 to 14.42.
        /// </summary>
        static readonly decimal maxQ = 14.42m;
        static readonly decimal minQ = 0.1m;
    }

    internal class MeterMarginConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int))
            {
                // Any non-int value leaves the bound target unchanged.
                return Binding.DoNothing;
            }
            int val = (int)value;
            // Left margin is 13 when val is 1, 5, 9 and so on, and 3 otherwise. For example, 5
            // gives 13, while 4 or 0 gives 3.
            return new Thickness((val > 0 && (val - 1) % 4 == 0) ? 13 : 3, 0, 2, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        #endregion
    }
}
