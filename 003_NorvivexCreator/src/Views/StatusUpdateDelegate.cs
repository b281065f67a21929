namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Generic void function with no arguments to pass as delegates.
    /// </summary>
    public delegate void StatusUpdateDelegate();
}
