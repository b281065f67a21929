using System;
using System.ComponentModel;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Properties
{
    /// <summary>
    /// A link from an object (a property, a group, a parameter set ...) to a property of a node.
    /// It is a property of its own, with the definition of the node's property: it keeps its own
    /// value and limits (for a snapshot the value stored for the recall, which Flushback writes
    /// back to the node's property) and raises RemoteValueChanged when the node's property
    /// changes.
    /// </summary>
    public class RemoteProperty : NodeProperty
    {
        /// <summary>The node's property changed.</summary>
        public event RemotePropertyEventHandler RemoteValueChanged;

        protected RemoteProperty(ICreatorObject ownerObject, CreatorProperty srcProperty, LinkType linkType)
            : base(srcProperty.Attributes.Cast<Attribute>().ToArray(), ownerObject, srcProperty.Info)
        {
            SrcProperty = srcProperty as NodeProperty;
            SrcPanelProperty = srcProperty;
            LinkType = linkType;
            BrowsableTree = srcProperty.BrowsableTree;
            LimitProperty = srcProperty.LimitProperty != null ? srcProperty.LimitProperty.Clone(this) : null;
            SetValue(null, srcProperty.GetValue(), false, false, false, true);
            srcProperty.ValueChanged += OnSrcPropertyValueChanged;
        }

        /// <summary>Returns null when there is no source property.</summary>
        public static RemoteProperty CreateInstance(ICreatorObject ownerObject, CreatorProperty srcProperty, LinkType linkType)
        {
            if (srcProperty == null)
                return null;
            return new RemoteProperty(ownerObject, srcProperty, linkType);
        }

        /// <summary>A copy of the link with its value and limits.</summary>
        public static RemoteProperty CreateInstance(RemoteProperty other)
        {
            if (other == null)
                return null;
            RemoteProperty copy = new RemoteProperty(other.OwnerObject, other.SrcPanelProperty, other.LinkType);
            copy.CopyStateFrom(other);
            return copy;
        }

        protected void CopyStateFrom(RemoteProperty other)
        {
            SetValue(null, other.GetValue(), false, false, false, true);
            if (other.LimitProperty != null)
                LimitProperty = other.LimitProperty.Clone(this);
        }

        /// <summary>The source property when it is a node's (null for a panel object's).</summary>
        public NodeProperty SrcProperty { get; private set; }
        /// <summary>The source property as a property of any object (a panel object's too).</summary>
        public CreatorProperty SrcPanelProperty { get; private set; }
        public LinkType LinkType { get; set; }

        public override TypeConverter Converter
        {
            get { return SrcPanelProperty.Converter; }
        }

        private void OnSrcPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            RemoteValueChanged?.Invoke(this, new RemotePropertyEventArgs(OwnerObject, this, -1));
        }

        /// <summary>Stops following the node's property.</summary>
        public void Dispose()
        {
            SrcPanelProperty.ValueChanged -= OnSrcPropertyValueChanged;
        }

        public void Flushback(bool forced, bool updateRemoteProp, bool allowQueryUser)
        {
            Flushback(forced, updateRemoteProp, allowQueryUser, null);
        }

        /// <summary>
        /// Writes the stored value to the node's property (the recall of a snapshot). Unless
        /// forced, an equal value is left alone. With updateRemoteProp the stored value then takes
        /// what the property accepted.
        /// </summary>
        public virtual void Flushback(bool forced, bool updateRemoteProp, bool allowQueryUser, object destGroup)
        {
            object value = GetValue();
            if (!forced && Equals(SrcPanelProperty.GetValue(), value))
                return;
            SrcPanelProperty.SetValue(null, value, true, true, true, forced);
            if (updateRemoteProp)
                SetValue(null, SrcPanelProperty.GetValue(), false, false, false, false);
        }

        public override CreatorTreeNode CreateTreeNode(AbstractNode srcNode = null)
        {
            if (!BrowsableTree)
                return null;
            return new RemotePropertyTreeNode(this, srcNode ?? SrcProperty.OwnerNode);
        }

        /// <summary>Two links are equal when they join the same owner to the same property.</summary>
        public override bool Equals(object obj)
        {
            RemoteProperty other = obj as RemoteProperty;
            return other != null && other.GetType() == GetType() && other.OwnerObject == OwnerObject && other.SrcPanelProperty == SrcPanelProperty;
        }

        public override int GetHashCode()
        {
            return SrcPanelProperty.GetHashCode();
        }
    }

    /// <summary>
    /// The value of a node property stored in a snapshot (parameter set).
    /// </summary>
    public class SnapshotRemoteProperty : RemoteProperty
    {
        protected SnapshotRemoteProperty(RemoteProperty other)
            : base(other.OwnerObject, other.SrcPanelProperty, LinkType.SNAPSHOT)
        {
            CopyStateFrom(other);
        }

        public static SnapshotRemoteProperty CreateInstance(RemoteProperty other)
        {
            if (other == null)
                return null;
            return new SnapshotRemoteProperty(other);
        }
    }
}
