namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// State of the Dante domain manager link, as the helper's DDM state request answers it.
    /// </summary>
    public enum DDM_States
    {
        NotRunning = 0,
        IsRunning = 1,
    }
}
