/*
 * Wraps a source panel object so that its property changes are raised again, tagged with an owner
 * object, to listeners on the wrapper. The constructor subscribes to the source's
 * PropertyValueChanged, and Dispose removes that subscription and sets IsDisposed. Until Dispose
 * runs, the source's event holds a reference to the wrapper and keeps forwarding. Two
 * event-argument classes carry the owner and wrapper, plus either an index with optional
 * tree-creation properties or the original property event.
 */
using System;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.PanelObjects
{
    public class RemotePanelObject
    {
        public event RemotePanelObjPropEventHandler RemoteValueChanged;

        public RemotePanelObject(ICreatorObject ownerObject, PanelObject srcPanelObject, LinkType linkType)
        {
            OwnerObject = ownerObject;
            SrcPanelObject = srcPanelObject;
            LinkType = linkType;

            // A null source throws here, so every wrapper starts with a source.
            SrcPanelObject.PropertyValueChanged += OnSrcPanelObjectPropertyValueChanged;
        }

        private void OnSrcPanelObjectPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The sender is the wrapper, not the source, and the source's event arguments are
            // nested unchanged.
            RemoteValueChanged?.Invoke(this, new RemotePanelObjPropEventArgs(OwnerObject, this, args));
        }

        public RemotePanelObject CreateCopy()
        {
            // The copy adds its own subscription and starts with IsDisposed false, so it must be
            // disposed separately.
            return new RemotePanelObject(OwnerObject, SrcPanelObject, LinkType);
        }

        public bool IsDisposed { get; set; }
        public void Dispose()
        {
            SrcPanelObject.PropertyValueChanged -= OnSrcPanelObjectPropertyValueChanged;
            IsDisposed = true;
        }

        public ICreatorObject OwnerObject { get; private set; }
        public PanelObject SrcPanelObject { get; private set; }
        public LinkType LinkType { get; private set; }

        public string SerializeNetList()
        {
            if (SrcPanelObject == null)
            {
                return string.Empty;
            }
            // The node name is followed by the ID in braces, so a node name "R1" with ID 7 gives
            // "R1{7}".
            return SrcPanelObject.GetNetListNodeName() + "{" + SrcPanelObject.GetNetListID() + "}";
        }
    }

    public class RemotePanelObjectEventArgs : EventArgs
    {
        public RemotePanelObjectEventArgs(ICreatorObject ownerObject, RemotePanelObject remotePanelObject, int remoteIndex, CreateTreeProps createProps = null)
        {
            // CreateProps stays null when the caller omits it.
            CreateProps = createProps;

            OwnerObject = ownerObject;
            RemotePanelObject = remotePanelObject;
            RemoteIndex = remoteIndex;
        }

        public CreateTreeProps CreateProps { get; private set; }
        public ICreatorObject OwnerObject { get; private set; }
        public RemotePanelObject RemotePanelObject { get; private set; }
        public int RemoteIndex { get; private set; }
    }

    public class RemotePanelObjPropEventArgs : EventArgs
    {
        public RemotePanelObjPropEventArgs(ICreatorObject ownerObject, RemotePanelObject remotePanelObject, CreatorPropertyEventArgs args)
        {
            OwnerObject = ownerObject;
            RemotePanelObject = remotePanelObject;
            PropertyEventArgs = args;
        }

        public ICreatorObject OwnerObject { get; private set; }
        public RemotePanelObject RemotePanelObject { get; private set; }
        public CreatorPropertyEventArgs PropertyEventArgs { get; private set; }
    }
}
