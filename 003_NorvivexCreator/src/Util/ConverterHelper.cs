using System.Windows.Controls;
using System.Windows.Media;

namespace Norvivex.Creator.Util
{
    class ConverterHelper
    {
        /// <summary>
        /// Determine the label size (width/height base on orientation) for an
        /// individial label entry.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="o"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static double ComputeLabelSize(string x, Orientation o, Control c)
        {
            FormattedText size = GetFormattedSize(c, x);

            return Orientation.Vertical == o ? size.Height : size.Width;
        }

        /// <summary>
        /// Get a control's computed formatting information.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static FormattedText GetFormattedSize(Control c, string value)
        {
            return new FormattedText(
                value,
                System.Globalization.CultureInfo.CurrentCulture,
                c.FlowDirection,
                new Typeface(c.FontFamily, c.FontStyle, c.FontWeight, c.FontStretch),
                c.FontSize,
                c.Foreground, VisualTreeHelper.GetDpi(c).PixelsPerDip);
        }
    }
}
