using System;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    //! Helps deal with Creator's property/remote property architecture.
    public static class PropertyHelper
    {
        /// <summary>
        /// Matches by remote property name on the local control; null when either argument is null.
        /// </summary>
        public static CreatorProperty FindLocalProp(ICreatorObject control, RemoteProperty prop)
        {
            return control != null && prop != null ? control.GetProperty(prop.Name) : null;
        }

        public static T GetProp<T>(ICreatorObject control, RemoteProperty prop, T defaultValue)
        {
            // Defaults only when an argument is null; a name with no local property throws on
            // .Value, and a value of another type throws on the cast.
            return control != null && prop != null ? (T) FindLocalProp(control, prop).Value : defaultValue;
        }

        public static T GetRemoteOwner<T>(NodeProperty prop) where T : AbstractNode
        {
            var objs = prop == null ? null : prop.GetRemoteOwnerObjects();
            // Only the first remote owner is considered; a wrong type gives null.
            return objs == null || objs.Length == 0 ? default(T) : objs[0] as T;
        }

        public static T GetRemotePanelOwner<T>(NodeProperty prop) where T : PanelObjects.PanelObject
        {
            var objs = prop == null ? null : prop.GetRemoteOwnerObjects();
            return objs == null || objs.Length == 0 ? default(T) : objs[0] as T;
        }

        public static RemoteProperty GetRemotePropertyLike(CreatorProperty prop, string attrName)
        {
            // First remote property whose attributes contain the name; null when none or when prop
            // is null.
            return prop == null ? null : prop.GetRemoteProperties().Where(x => IsRemotePropertyTarget(x, attrName)).FirstOrDefault();
        }

        private static bool IsRemotePropertyTarget(RemoteProperty prop, string attrName)
        {
            return prop != null && prop.PropertyAttributes.Contains(attrName);
        }


        public static void SetProp(CreatorProperty prop, object value)
        {
            if (prop == null)
                return;
            prop.SetValue(value);
        }

        public static void SetProp(AbstractNode control, RemoteProperty prop, object value)
        {
            if (control == null || prop == null)
                return;
            control.SetPropertyValue(prop.Name, value);
        }

        /// <summary>
        /// This is to assist the transition to "named attribute" remote properties.
        /// </summary>
        /// <param name="control">The control to search for property attributebutes.</param>
        /// <param name="prop">The REMOTE property that corresponds to the properties we want.</param>
        /// <param name="attrName">The attribute name that corresponds to the index.</param>
        /// <returns>The property if the attribute is named correctly, otherwise null.</returns>
        public static CreatorProperty TryGetLocalProp(ICreatorObject control, RemoteProperty prop, string attrName)
        {
            // A property not tagged with the attribute yields null even if a local property of
            // that name exists.
            if (!IsRemotePropertyTarget(prop, attrName))
                return null;
            return FindLocalProp(control, prop);
        }
    }
}
