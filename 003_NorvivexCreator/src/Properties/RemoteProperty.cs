using System;
using System.ComponentModel;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Properties
{
    /// <summary>
    /// A link from an object (a property, a group, a parameter set ...) to a property of a node.
    /// It keeps its own value and limits: for a snapshot link the value stored for the recall,
    /// which Flushback writes back to the node's property.
    /// </summary>
    public class RemoteProperty : PropertyDescriptor
    {
        private object value;

        protected RemoteProperty(ICreatorObject ownerObject, NodeProperty srcProperty, LinkType linkType)
            : base(srcProperty.Name, null)
        {
            OwnerObject = ownerObject;
            SrcProperty = srcProperty;
            LinkType = linkType;
            value = srcProperty.GetValue();
            BrowsableTree = srcProperty.BrowsableTree;
            if (srcProperty.LimitProperty != null)
            {
                LimitProperty = srcProperty.LimitProperty.Clone(this);
            }
        }

        /// <summary>Returns null when there is no source property.</summary>
        public static RemoteProperty CreateInstance(ICreatorObject ownerObject, NodeProperty srcProperty, LinkType linkType)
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
            RemoteProperty copy = new RemoteProperty(other.OwnerObject, other.SrcProperty, other.LinkType);
            copy.CopyStateFrom(other);
            return copy;
        }

        protected void CopyStateFrom(RemoteProperty other)
        {
            value = other.value;
            if (other.LimitProperty != null)
                LimitProperty = other.LimitProperty.Clone(this);
        }

        public ICreatorObject OwnerObject { get; private set; }
        public NodeProperty SrcProperty { get; private set; }
        public LinkType LinkType { get; private set; }
        public LimitProperty LimitProperty { get; private set; }

        public override string DisplayName
        {
            get { return SrcProperty.DisplayName; }
        }

        public string[] PropertyAttributes
        {
            get { return SrcProperty.PropertyAttributes; }
        }

        /// <summary>Whether the link shows in the tree; taken from the source property.</summary>
        public bool BrowsableTree { get; set; }

        public override TypeConverter Converter
        {
            get { return SrcProperty.Converter; }
        }

        public override Type ComponentType
        {
            get { return OwnerObject != null ? OwnerObject.GetType() : typeof(object); }
        }

        public override bool IsReadOnly
        {
            get { return SrcProperty.ReadOnly; }
        }

        public override Type PropertyType
        {
            get { return SrcProperty.PropertyType; }
        }

        public object Value
        {
            get { return GetValue(); }
            set { SetValue(value); }
        }

        public object GetValue()
        {
            return value;
        }

        public override object GetValue(object component)
        {
            return value;
        }

        public void SetValue(object newValue)
        {
            value = newValue;
        }

        public override void SetValue(object component, object newValue)
        {
            value = newValue;
        }

        public string GetValueString()
        {
            if (value == null)
                return string.Empty;
            TypeConverter converter = Converter;
            if (converter != null && !(value is string) && converter.CanConvertTo(typeof(string)))
                return converter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);
            return value.ToString();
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
            if (!forced && Equals(SrcProperty.GetValue(), value))
                return;
            SrcProperty.SetValue(null, value, true, true, true, forced);
            if (updateRemoteProp)
                value = SrcProperty.GetValue();
        }

        public virtual CreatorTreeNode CreateTreeNode(AbstractNode srcNode = null)
        {
            if (!BrowsableTree)
                return null;
            return new RemotePropertyTreeNode(this, srcNode ?? SrcProperty.OwnerNode);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        /// <summary>Two links are equal when they join the same owner to the same property.</summary>
        public override bool Equals(object obj)
        {
            RemoteProperty other = obj as RemoteProperty;
            return other != null && other.GetType() == GetType() && other.OwnerObject == OwnerObject && other.SrcProperty == SrcProperty;
        }

        public override int GetHashCode()
        {
            return SrcProperty.GetHashCode();
        }
    }

    /// <summary>
    /// The value of a node property stored in a snapshot (parameter set).
    /// </summary>
    public class SnapshotRemoteProperty : RemoteProperty
    {
        protected SnapshotRemoteProperty(RemoteProperty other)
            : base(other.OwnerObject, other.SrcProperty, LinkType.SNAPSHOT)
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
