namespace Norvivex.Creator.Nodes.DSPModuleClasses
{
    /// <summary>The type numbers of the speaker EQ module.</summary>
    public enum SpEqTypeIndex
    {
        TypeI = 0,
        TypeII = 1,
        TypeIII = 2,
        TypeIV = 3,
    }
}
