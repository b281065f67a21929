namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Event handler for PropertyRangeEventHandler
    /// </summary>
    public delegate void PropertyRangeEventHandler(object sender, PropertyRangeEventArgs args);
}
