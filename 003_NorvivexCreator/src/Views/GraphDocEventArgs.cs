namespace Norvivex.Creator.Views
{
    #region Delegates

    /// <summary>
    /// This follows the standard (sender, args) event pattern for document events.
    /// </summary>
    public delegate void GraphDocEventHandler(object sender, GraphDocEventArgs args);
    public delegate void GraphViewEventHandler(object sender, GraphViewEventArgs args);

    #endregion
}
