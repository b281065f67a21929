namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Receives the answer to a command sent directly to a device: whether it is an error, and its
    /// parameters.
    /// </summary>
    public delegate void ProcessResponseCallback(bool isError, string parameters);
}
