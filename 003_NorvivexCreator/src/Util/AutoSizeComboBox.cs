using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// A combo box as wide as its widest entry (its text measured in the box's font), so no
    /// entry is cut off.
    /// </summary>
    public class AutoSizeComboBox : ComboBox
    {
        /// <summary>Room for the drop-down arrow and the padding.</summary>
        private const double ExtraWidth = 32;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            double widest = Items.Cast<object>()
                .Select(item => Convert.ToString(item ?? ""))
                .Select(text => text.Length == 0 ? 0 : ConverterHelper.ComputeLabelSize(text, Orientation.Horizontal, this))
                .DefaultIfEmpty(0)
                .Max();
            MinWidth = widest + ExtraWidth;
        }
    }
}
