namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Event handler for RefreshCommit and ClientAssociate -- it's just argument passing for SendCommitWithArgsDefault
    /// </summary>
    public delegate void SmartNodeArgsEventHandler(object sender, SmartNodeArgs args);
}
