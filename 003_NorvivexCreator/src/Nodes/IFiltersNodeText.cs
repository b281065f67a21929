namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A node whose label must follow rules of its own (a device name on the network): a new
    /// label is first made standard, then checked.
    /// </summary>
    public interface IFiltersNodeText
    {
        /// <summary>The character put between a label and its number when labels are made unique.</summary>
        string IndexDelimiterChar { get; }

        /// <summary>The text in the form that the rules allow.</summary>
        string Standardize(string text);

        /// <summary>An error message for a text that breaks the rules; empty when it is valid.</summary>
        string Validate(string newText);
    }
}
