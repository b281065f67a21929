namespace Norvivex.Creator.Net.Dante.Views
{
    /// <summary>
    /// The expansion slots of a processor, by slot index.
    /// </summary>
    public enum ExpansionSlots
    {
        Slot_0 = 0,
        Slot_1 = 1,
        Slot_2 = 2,
        Slot_3 = 3,
    }
}
