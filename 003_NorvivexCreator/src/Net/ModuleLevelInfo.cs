namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The level info of a module.
    /// </summary>
    public class ModuleLevelInfo
    {
        /// <summary>
        /// Gets or sets the ID of a module.
        /// </summary>
        /// <value>
        /// The id of the module.
        /// </value>
        public int ModuleId { get; set; }
        
        /// <summary>
        /// Gets or sets the level type of a module.
        /// </summary>
        /// <value>
        /// The type of the level.
        /// </value>
        public byte LevelType { get; set; }
        
        /// <summary>
        /// Gets or sets the level count of a module.
        /// </summary>
        /// <value>
        /// The level count.
        /// </value>
        public byte LevelCount { get; set; }
        
        /// <summary>
        /// Gets or sets the level values of a module.
        /// </summary>
        /// <value>
        /// The level values.
        /// </value>
        public float[] LevelValues { get; set; }
    }
}
