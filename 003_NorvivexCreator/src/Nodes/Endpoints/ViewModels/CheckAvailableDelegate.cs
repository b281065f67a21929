namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// True when the channel at index is available (a transmitter is present).
    /// </summary>
    public delegate bool CheckAvailableDelegate(int index);
}
