namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// enum for available modes on the PGA.
    /// </summary>
    public enum ArenaRoomMode
    {
        /// <summary>
        /// The Description strings give the short labels AM and RM, not the member names.
        /// </summary>
        [System.ComponentModel.Description("AM")]
        ArenaMatch,

        [System.ComponentModel.Description("RM")]
        RoomMatch
    }
}
