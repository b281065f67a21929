namespace Norvivex.Creator.Messages.Enumerations
{
    /// <summary>
    /// Type numbers of the Dante table microphone models (the TypeNumber of their carrier card
    /// entries: ATND971 and ATND8734). They have no phantom power; the microphone input adapter
    /// (type 5) has.
    /// </summary>
    public enum NodeType
    {
        AboveTableNdMic = 4,
        AboveTablePoeNdMic = 11,
    }
}
