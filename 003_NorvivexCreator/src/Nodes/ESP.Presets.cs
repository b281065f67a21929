namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Recall of the project's presets and parameter sets on the processor. Both go as module
    /// parameter lines ("NAME=VALUE;"), the form the groups and timers use for their values.
    /// </summary>
    public partial class ESP
    {
        /// <summary>
        /// Asks the device to recall a stored snapshot: the net list section ("PRESET",
        /// "PARAMSET") takes the entry of that name, e.g. "PRESET=PRESET3;".
        /// </summary>
        public void SendRecallSnapShots(string section, string snapShotName)
        {
            SendModuleParameterReq(section + "=" + snapShotName + ";");
        }

        /// <summary>
        /// Switches link table entry index on (O) or off (F), as a preset's net list names it
        /// ("PRESET3={LINKTABLE={3=O}}"), e.g. "LINKTABLE={3=O};".
        /// </summary>
        public void SendLinkTableChange(int index, bool on)
        {
            SendModuleParameterReq("LINKTABLE={" + index + "=" + (on ? "O" : "F") + "};");
        }
    }
}
