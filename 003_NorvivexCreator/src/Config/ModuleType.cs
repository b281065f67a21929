namespace Norvivex.Creator.Config
{
    /// <summary>
    /// ModuleType for Creator end from Config (Create DLLs)
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// none
        /// </summary>
        None,
        /// <summary>
        /// BrooklynII module type
        /// </summary>
        BrooklynII,
        /// <summary>
        /// UltimoX module type
        /// </summary>
        UltimoX,
        /// <summary>
        /// Ultimo module type
        /// </summary>
        Ultimo,
        /// <summary>
        /// BrooklynIII module type
        /// </summary>
        BrooklynIII,
    }

}
