// Stand-in for the IntegerUpDown, DoubleUpDown and DecimalUpDown boxes of the Xceed WPF Toolkit
// (namespace Xceed.Wpf.Toolkit), built on the TextBox-based UpDownBase<T> of this stand-in.
using System.Globalization;
using Xceed.Wpf.Toolkit.Primitives;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : UpDownBase<int?>
    {
        protected override int? Step(int? value, int? increment, bool up)
        {
            int step = increment ?? 1;
            return (value ?? 0) + (up ? step : -step);
        }

        protected override bool TryParse(string text, out int? value)
        {
            int result;
            bool ok = int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out result);
            value = result;
            return ok;
        }
    }

    public class DoubleUpDown : UpDownBase<double?>
    {
        protected override double? Step(double? value, double? increment, bool up)
        {
            double step = increment ?? 1.0;
            return (value ?? 0.0) + (up ? step : -step);
        }

        protected override bool TryParse(string text, out double? value)
        {
            double result;
            bool ok = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out result);
            value = result;
            return ok;
        }
    }

    public class DecimalUpDown : UpDownBase<decimal?>
    {
        protected override decimal? Step(decimal? value, decimal? increment, bool up)
        {
            decimal step = increment ?? 1m;
            return (value ?? 0m) + (up ? step : -step);
        }

        protected override bool TryParse(string text, out decimal? value)
        {
            decimal result;
            bool ok = decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out result);
            value = result;
            return ok;
        }
    }
}
