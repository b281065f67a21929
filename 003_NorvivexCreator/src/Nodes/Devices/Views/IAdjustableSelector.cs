using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// A wall controller with a level control and an input selector: the property editors reach
    /// its level and selector properties and the labels of its selector positions through this.
    /// </summary>
    public interface IAdjustableSelector
    {
        NodeProperty GetLevelProperty();

        NodeProperty GetSelectorControlProperty();

        /// <summary>The label of selector position index.</summary>
        string GetSelectorLabel(int index);

        void SetSelectorLabel(int index, string label);
    }
}
