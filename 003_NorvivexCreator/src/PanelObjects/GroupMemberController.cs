/*
 * Keeps a set of properties that belong to one group, each paired with a stored overshoot, and
 * listens for changes on every member it adds. Increment moves a member's value and clamps it to
 * the property's limits. Any amount clipped off at a limit is kept and added back on the next
 * increment, so the value stays at the limit until that overshoot is worked off. When a member
 * changes, the owner group's type decides the outcome. Controlcast and Selector groups copy the
 * new value to same-named members and may update the group's selector index, and other group types
 * clear that member's overshoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.PanelObjects
{
    internal class GroupMemberController
    {
        //////////////////////////////////////////////////////////////////////
        //
        //  MEMBERS
        //
        //////////////////////////////////////////////////////////////////////

        private Group                   _ownerGroup;
        /// <summary>
        /// Keys are the member properties; each value is a boxed double holding the part of earlier
        /// increments that the property's limits clipped off, so one table records both membership
        /// and overshoot.
        /// </summary>
        private Hashtable               _diffMap        = new Hashtable();

        //////////////////////////////////////////////////////////////////////
        //
        //  CONSTRUCTOR
        //
        //////////////////////////////////////////////////////////////////////

        public GroupMemberController(Group ownerGroup)
        {
            this._ownerGroup = ownerGroup;
        }

        //////////////////////////////////////////////////////////////////////
        //
        //  METHODS
        //
        //////////////////////////////////////////////////////////////////////

        public void AddMember(CreatorProperty property)
        {
            if (property == null) return;

            // Adding a property that is already a member resets its overshoot to zero and
            // subscribes the handler a second time.
            property.ValueChanged += new CreatorPropertyEventHandler(ValueChanged);
            _diffMap[property] = 0.0;
        }

        public void RemoveMember(CreatorProperty property)
        {
            if (property == null) return;

            // Only members are unsubscribed; the new delegate instance removes the earlier one
            // because delegates with the same target and method compare equal.
            if (_diffMap.ContainsKey(property))
            {
                _diffMap.Remove(property);
                
                property.ValueChanged -= new CreatorPropertyEventHandler(ValueChanged);
            }
        }

        public bool ContainsProperty(CreatorProperty property)
        {
            if (property == null) return false;

            return _diffMap.ContainsKey(property);
        }

        public void Increment(CreatorProperty property, double increment, bool lockedSendParameter,
            bool refreshPropertyPanel, bool refreshPortShape)
        {
            Increment(property, increment, lockedSendParameter, refreshPropertyPanel, refreshPortShape, false);
        }

        public void Increment(CreatorProperty property, double increment, bool lockedSendParameter,
            bool refreshPropertyPanel, bool refreshPortShape, bool minLimit)
        {
            // Non-members are ignored, which also ensures the overshoot lookup below finds a boxed
            // double.
            if (!this.ContainsProperty(property)) return;

            // Settings without limits cannot hold an overshoot, so they are incremented without clamping.
            if (property.LimitProperty == null)
            {
                property.SetValue(null, (double)property.GetValue() + increment, lockedSendParameter, refreshPropertyPanel, refreshPortShape);
                return;
            }

            double max      = (double)property.LimitProperty.Max;
            double min      = (double)property.LimitProperty.Min;
            double diff     = (double)_diffMap[property];

            double value = (double)property.GetValue();
            // Forces the value to the minimum and adds the distance moved plus the increment to
            // the overshoot, e.g. min 0, value 4, increment 1, overshoot 0 gives value 0 and
            // overshoot 5.
            if (minLimit)
            {
                property.SetValue(null, min, lockedSendParameter, refreshPropertyPanel, refreshPortShape);
                diff += value - min + increment;
                _diffMap[property] = diff;

                return;
            }

            // The stored overshoot is added back before clamping. With max 10, value 9 plus 3
            // gives 12, stored as 10 with overshoot 2. A following -1 gives 11, still stored as 10
            // with overshoot 1. Another -1 gives 10 with overshoot 0.
            double result = value + increment + diff;
            if (result > max)
            {
                diff = result - max;
                result = max;
            }
            else if (result < min)
            {
                diff = result - min;
                result = min;
            }
            else
                diff = 0.0;

            property.SetValue(null, result, lockedSendParameter, refreshPropertyPanel, refreshPortShape);
            _diffMap[property] = diff;
        }

        //////////////////////////////////////////////////////////////////////
        //
        //  ON EVENTS
        //
        //////////////////////////////////////////////////////////////////////

        private void ValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Events from properties no longer in the table are ignored.
            if (!this.ContainsProperty(args.Property)) return;

            // For all other group types, any outside change clears that property's overshoot, so
            // the next increment starts from the new value.
            if (this._ownerGroup.GroupingType == Group.GroupType.Controlcast
                    || this._ownerGroup.GroupingType == Group.GroupType.Selector)
            {
                string name = args.Property.Name;
                AbstractNode node = args.Property.OwnerObject as AbstractNode;

                // Numbered selector entries on an SSelector node are not copied to other members,
                // but they can still set the group's selector below.
                if (!(node is SSelector && System.Text.RegularExpressions.Regex.IsMatch(name, "^" + SSelector.PROP_NAME + "[0-9]+$")))
                {
                    if (args.Property.Name.Contains("hidden")) return;

                    // While this property is being spun, only changes that come from the spinner's
                    // update are copied.
                    if (SpinnerService.Instance.IsSpinning(args.Property)
                        && !SpinnerService.Instance.FromUpdate())
                        return;

                    foreach(CreatorProperty p in _diffMap.Keys)
                    {
                        // The matching also includes the sender itself, which is set to its own
                        // value.
                        if (p.Name == args.Property.Name)
                            p.SetValue(args.Property.GetValue());
                    }
                }

                // A property named after the common selector, with or without a numeric suffix,
                // sets the group's Selector index, so its value must unbox as an int.
                if (System.Text.RegularExpressions.Regex.IsMatch(args.Property.Name, "^" + Global.PROP_COMMON_SELECTOR + "[0-9]*$"))
                {
                    this._ownerGroup.Selector = (int)(args.Property.GetValue());
                }
            }
            else
                _diffMap[args.Property] = 0.0;
        }

        //////////////////////////////////////////////////////////////////////
        //
        //  PROPERTIES
        //
        //////////////////////////////////////////////////////////////////////
      
        public Hashtable DiffMap
        {
            get
            {
                // Returns the live table itself, not a copy.
                return this._diffMap;
            }
        }
    }
}
