/*
 * Declares an empty group list node base and an event-argument type that pairs a group list
 * component with a property name and a numeric range.
 */
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using IDE.Menus;
using Northwoods.Go;
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public class GroupListComponent : AbstractNode
    {
        public GroupListComponent()
             : base()
        {
        }
    }

    public class PropertyRangeEventArgs : EventArgs
    {
        public GroupListComponent OwnerGLC { get; private set; }
        public string PropertyName { get; private set; }
        /// <summary>
        /// RangeMin and RangeMax are plain public fields, so handlers can change them after
        /// construction, unlike the owner and the property name.
        /// </summary>
        public double RangeMin;
        public double RangeMax;

        public PropertyRangeEventArgs(GroupListComponent ownerGLC, string propertyName, double rangeMin, double rangeMax)
        {
            OwnerGLC = ownerGLC;
            PropertyName = propertyName;
            RangeMin = rangeMin;
            RangeMax = rangeMax;
        }

        public override string ToString()
        {
            // No separator comes before the property name: an owner printing as X, with property
            // Gain and range 0 to 1, gives "XGain [0, 1]".
            return OwnerGLC.ToString() + PropertyName + " [" + RangeMin + ", " + RangeMax + "]";
        }
    }
}
