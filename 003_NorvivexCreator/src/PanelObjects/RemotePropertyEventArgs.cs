/*
 * Defines the handler delegates and the event data for link changes. The data carries the object
 * whose links changed, the link itself and its position in that object's list, and it derives the
 * node that owns the link's source property.
 */
using System;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.PanelObjects
{
    public delegate void RemotePropertyEventHandler(object sender, RemotePropertyEventArgs args);
    public delegate void RemotePanelObjectEventHandler(object sender, RemotePanelObjectEventArgs args);
    public delegate void RemotePanelObjPropEventHandler(object sender, RemotePanelObjPropEventArgs args);

    /// <summary>
    /// A remote property added to or removed from the links of an object.
    /// </summary>
    public class RemotePropertyEventArgs : EventArgs
    {
        public RemotePropertyEventArgs(ICreatorObject ownerObject, RemoteProperty remoteProperty, int remoteIndex)
        {
            OwnerObject = ownerObject;
            RemoteProperty = remoteProperty;
            // This is the list position at the time of the change; when CreatorProperty replaces a
            // link, it reports the removal and the addition at the same index.
            RemoteIndex = remoteIndex;
        }

        public ICreatorObject OwnerObject { get; private set; }
        public RemoteProperty RemoteProperty { get; private set; }
        public int RemoteIndex { get; private set; }

        /// <summary>The node whose property the link joins.</summary>
        public Nodes.AbstractNode RemoteNode
        {
            // Null when the link or its source property is missing, so handlers of detached links
            // need no checks of their own.
            get { return RemoteProperty != null && RemoteProperty.SrcProperty != null ? RemoteProperty.SrcProperty.OwnerNode : null; }
        }
    }
}
