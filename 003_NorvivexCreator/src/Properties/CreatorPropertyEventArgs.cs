using System;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Properties
{
    public delegate void CreatorPropertyEventHandler(object sender, CreatorPropertyEventArgs args);

    /// <summary>
    /// A change of a property value. Before the change a handler may alter NewValue or set
    /// Cancel; after it the flags tell the listeners what to refresh and whether to send the new
    /// value to the device.
    /// </summary>
    public class CreatorPropertyEventArgs : EventArgs
    {
        public CreatorPropertyEventArgs(ICreatorObject ownerObject, CreatorProperty property)
            : this(ownerObject, property, null, null)
        {
        }

        public CreatorPropertyEventArgs(ICreatorObject ownerObject, CreatorProperty property, object oldValue, object newValue)
        {
            OwnerObject = ownerObject;
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
            SendParameter = true;
            RefreshPropertyPanel = true;
            RefreshPortShape = true;
        }

        public ICreatorObject OwnerObject { get; private set; }
        public CreatorProperty Property { get; private set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
        /// <summary>Set by a before-change handler to keep the old value.</summary>
        public bool Cancel { get; set; }
        /// <summary>Whether the new value goes to the device when online.</summary>
        public bool SendParameter { get; set; }
        public bool RefreshPropertyPanel { get; set; }
        public bool RefreshPortShape { get; set; }
    }
}
