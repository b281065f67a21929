using Norvivex.Creator.Converters;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Which link to use between the ESP and the amplifiers.
    /// </summary>
    public enum EspAmpLinkType
    {
        /// <summary>
        /// Members are not numbered explicitly, so reordering them changes their integer values.
        /// </summary>
        AmpLink,
        Both,
        ESPLink,
        None,
        QueryDevice,
    }
}
