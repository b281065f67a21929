using System;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// Options for the tree entries of a property: whether a linked panel list shows its
    /// parameter sets, and how many of them.
    /// </summary>
    public class CreateTreeProps
    {
        public CreateTreeProps(bool showPanelListSubVals, int limitPanelListSubValCount = -1)
        {
            ShowPanelListSubVals = showPanelListSubVals;
            LimitPanelListSubValCount = limitPanelListSubValCount;
        }

        public bool ShowPanelListSubVals { get; private set; }
        /// <summary>Largest number of parameter sets shown; -1 shows all.</summary>
        public int LimitPanelListSubValCount { get; private set; }

        /// <summary>The number of entries to show: count, cut to limit when limit is not negative.</summary>
        public static int ComputeMax(int limit, int count)
        {
            return limit < 0 ? count : Math.Min(limit, count);
        }
    }
}
