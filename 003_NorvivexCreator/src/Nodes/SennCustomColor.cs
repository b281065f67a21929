/*
 * Custom colors numbered 1 to 8, so a default-initialized value of 0 names no member.
 */
using System.ComponentModel;
using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Custom colors.
    /// </summary>
    public enum SennCustomColor
    {
        /// <summary>
        /// This is the only member that carries a Description text.
        /// </summary>
        [Description("LIGHT GREEN")]
        LIGHT_GREEN = 1,
        GREEN = 2,
        BLUE = 3,
        RED = 4,
        YELLOW = 5,
        ORANGE = 6,
        CYAN = 7,
        PINK = 8
    }
}
