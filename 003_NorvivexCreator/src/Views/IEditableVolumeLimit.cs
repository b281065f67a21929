/*
 * Declares two bool queries about a CreatorProperty, one also given an IVolumeLimit, for an
 * ICreatorObject.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Views
{
    public interface IEditableVolumeLimit : ICreatorObject
    {
        bool GetIsFromGonzo(CreatorProperty ownerProperty, IVolumeLimit volumeLimit);
        bool HideScaledValues(CreatorProperty ownerProperty);
    }
}
