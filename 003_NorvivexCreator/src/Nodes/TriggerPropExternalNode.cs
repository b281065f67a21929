/*
 * A logic node base whose source-init property and the value property behind any link both resolve
 * to triggerThresholdDouble{n} for the given index, e.g. index 2 gives triggerThresholdDouble2.
 */
namespace Norvivex.Creator.Nodes
{
    using Norvivex.Creator.Nodes.Logic;
    using Norvivex.Creator.Properties;

    public abstract class TriggerPropExternalNode : LogicModuleNode
    {
        protected override CreatorProperty FindSrcInitProp(int propIndex)
        {
            return FindProperty(Properties, string.Format("triggerThresholdDouble{0}", propIndex));
        }

        protected override CreatorProperty GetValuePropFromLinkProp(CreatorProperty prop, int propIndex)
        {
            return FindProperty(Properties, string.Format("triggerThresholdDouble{0}", propIndex));
        }
    }
}
