using System;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// How a linked (remote) object acts on the property that it is linked to.
    /// </summary>
    public enum LinkType
    {
        /// <summary>Not chosen yet: the link type is asked or taken from the first link.</summary>
        UNKNOWN = 0,
        NONE = UNKNOWN,
        None = UNKNOWN,
        /// <summary>The source follows the value of the property.</summary>
        CONTROL,
        /// <summary>The property recalls a stored value of the source.</summary>
        SNAPSHOT,
        /// <summary>Snapshot recalled when the control turns on.</summary>
        SNAPSHOT_ON,
        /// <summary>Snapshot recalled when the control turns off.</summary>
        SNAPSHOT_OFF,
        /// <summary>Discrete control: sets the source high.</summary>
        DISCRETE_HI,
        /// <summary>Discrete control: sets the source low.</summary>
        DISCRETE_LO,
        /// <summary>Discrete control: toggles the source.</summary>
        DISCRETE_TOGGLE,
    }

    public static class LinkTypeExtensions
    {
        public static bool IsDiscrete(this LinkType linkType)
        {
            return linkType == LinkType.DISCRETE_HI
                || linkType == LinkType.DISCRETE_LO
                || linkType == LinkType.DISCRETE_TOGGLE;
        }

        public static bool IsSnapshot(this LinkType linkType)
        {
            return linkType == LinkType.SNAPSHOT
                || linkType == LinkType.SNAPSHOT_ON
                || linkType == LinkType.SNAPSHOT_OFF;
        }
    }
}
