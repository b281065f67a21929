using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// Updates of the control panels' tree entries. A panel's volume display (its LCD line) is
    /// worked out by an updater the caller hands to the gain adapter of the panel's control.
    /// </summary>
    public static class TreeUpdater
    {
        /// <summary>
        /// Works out the volume display of a panel control from its properties: the control
        /// itself, the mute and level it is linked to, the level shown as off (minLevel), whether
        /// mute is shown, whether the lowest level reads "Off", whether the level value changed
        /// and whether units are shown. Gives the display's label and value text and returns
        /// whether the display changed.
        /// </summary>
        public delegate bool UpdateVolumeLCDDelegate(
            NodeProperty controlProperty,
            CreatorProperty muteProperty,
            CreatorProperty levelProperty,
            double minLevel,
            bool displayMute,
            bool useOff,
            bool volumeValueChanges,
            bool showUnits,
            out string volumeText,
            out string volumeValueText);
    }
}
