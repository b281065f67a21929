namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>
    /// Event handler for expansion card events
    /// </summary>
    public delegate void ExpansionCardArgsEventHandler(object sender, ExpansionCardArgs args);
}
