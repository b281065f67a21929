using System;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Properties
{
    public delegate void RemotePanelObjectPropertyEventHandler(object sender, RemotePanelObjectPropertyEventArgs args);

    /// <summary>
    /// A link from an object to one property of a panel object (for example the level of a group
    /// that a parameter set stores). It is a property of its own with the definition of the
    /// panel object's property and keeps its own value; a control link follows the value of the
    /// panel object's property.
    /// </summary>
    public class RemotePanelObjectProperty : CreatorProperty
    {
        /// <summary>Raised when the stored value changes.</summary>
        public event RemotePanelObjectPropertyEventHandler RemoteValueChanged;

        protected RemotePanelObjectProperty(ICreatorObject ownerObject, CreatorProperty srcProperty, LinkType linkType)
            : base(srcProperty.Attributes.Cast<Attribute>().ToArray(), ownerObject, srcProperty.Info)
        {
            SrcProperty = srcProperty;
            LinkType = linkType;
            SetValue(null, srcProperty.GetValue(), false, false, false, true);
            srcProperty.ValueChanged += OnSrcPropertyValueChanged;
        }

        /// <summary>Returns null when there is no source property.</summary>
        public static RemotePanelObjectProperty CreateInstance(ICreatorObject ownerObject, CreatorProperty srcProperty, LinkType linkType)
        {
            if (srcProperty == null)
                return null;
            return new RemotePanelObjectProperty(ownerObject, srcProperty, linkType);
        }

        public CreatorProperty SrcProperty { get; private set; }
        public LinkType LinkType { get; private set; }
        public bool IsDisposed { get; private set; }

        public string DisplayMeasure
        {
            get { return Info.DisplayMeasure; }
        }

        public override System.ComponentModel.TypeConverter Converter
        {
            get { return SrcProperty.Converter; }
        }

        /// <summary>Whether the stored value may be edited (the source is not read-only).</summary>
        public bool CanLink()
        {
            return !SrcProperty.ReadOnly;
        }

        public override void SetValue(object component, object newValue, bool sendParameter, bool refreshPropertyPanel, bool refreshPortShape, bool forceUpdate)
        {
            object oldValue = GetValue();
            base.SetValue(component, newValue, sendParameter, refreshPropertyPanel, refreshPortShape, forceUpdate);
            if (!Equals(oldValue, GetValue()))
                RemoteValueChanged?.Invoke(this, new RemotePanelObjectPropertyEventArgs(this));
        }

        private void OnSrcPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (LinkType == LinkType.CONTROL)
                SetValue(args.NewValue);
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            SrcProperty.ValueChanged -= OnSrcPropertyValueChanged;
            IsDisposed = true;
        }
    }

    public class RemotePanelObjectPropertyEventArgs : EventArgs
    {
        public RemotePanelObjectPropertyEventArgs(RemotePanelObjectProperty remotePanelObjectProperty)
        {
            RemotePanelObjectProperty = remotePanelObjectProperty;
        }

        public RemotePanelObjectProperty RemotePanelObjectProperty { get; private set; }
    }
}
