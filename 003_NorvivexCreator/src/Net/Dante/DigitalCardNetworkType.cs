namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// Kind of network that the digital (Dante) cards of the model run on; not known until the
    /// network tells.
    /// </summary>
    public enum DigitalCardNetworkType
    {
        UNKNOWN = 0,
    }
}
