namespace Norvivex.Creator.General
{
    /// <summary>
    /// Base-class of linkable data
    /// </summary>
    public class LinkablePropData
    {
        /// <summary>
        /// Set only by derived classes.
        /// </summary>
        public int MaxSelections { get; protected set; }

        public string Name { get; protected set; }

        /// <summary>
        /// Protected, so only subclasses can create instances.
        /// </summary>
        protected LinkablePropData() { }
    }
}
