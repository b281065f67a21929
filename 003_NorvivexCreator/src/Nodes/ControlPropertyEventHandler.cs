namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Event handler for control property change events
    /// </summary>
    public delegate void ControlPropertyEventHandler(object sender, ControlPropertyEventArgs args);
}
