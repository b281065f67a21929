namespace Norvivex.Creator.General
{
    /// <summary>
    /// Marks a description read from the configuration file (a property or a panel object).
    /// </summary>
    public interface IObjectInfo
    {
    }
}
