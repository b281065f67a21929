/*
 * Event data that pairs the name of a changed property with its new value, held as an object.
 */
using System;
using System.Windows.Forms;

namespace style.net.lib
{
    public class FeedbackPropertyArgs : EventArgs
    {
        public FeedbackPropertyArgs(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; set; }

        public object Value { get; set; }
    }
}
