using System;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Properties
{
    public delegate void RemotePanelObjectPropertyEventHandler(object sender, RemotePanelObjectPropertyEventArgs args);

    /// <summary>
    /// A link from an object to one property of a panel object (for example the level of a group
    /// that a parameter set stores). It keeps its own value; a control link follows the value of
    /// the panel object's property.
    /// </summary>
    public class RemotePanelObjectProperty : ICreatorObject
    {
        private object value;

        /// <summary>Raised when the stored value changes.</summary>
        public event RemotePanelObjectPropertyEventHandler RemoteValueChanged;

        protected RemotePanelObjectProperty(ICreatorObject ownerObject, CreatorProperty srcProperty, LinkType linkType)
        {
            OwnerObject = ownerObject;
            SrcProperty = srcProperty;
            LinkType = linkType;
            value = srcProperty.GetValue();
            srcProperty.ValueChanged += OnSrcPropertyValueChanged;
        }

        /// <summary>Returns null when there is no source property.</summary>
        public static RemotePanelObjectProperty CreateInstance(ICreatorObject ownerObject, CreatorProperty srcProperty, LinkType linkType)
        {
            if (srcProperty == null)
                return null;
            return new RemotePanelObjectProperty(ownerObject, srcProperty, linkType);
        }

        public ICreatorObject OwnerObject { get; private set; }
        public CreatorProperty SrcProperty { get; private set; }
        public LinkType LinkType { get; private set; }
        public bool IsDisposed { get; private set; }

        public string Name
        {
            get { return SrcProperty.Name; }
        }

        public string TreeText
        {
            get { return SrcProperty.TreeText; }
        }

        public string DisplayMeasure
        {
            get { return SrcProperty.Info.DisplayMeasure; }
        }

        public string LabelString
        {
            get { return SrcProperty.DisplayName; }
        }

        /// <summary>Whether the stored value may be edited (the source is not read-only).</summary>
        public bool CanLink()
        {
            return !SrcProperty.ReadOnly;
        }

        public object GetValue()
        {
            return value;
        }

        public string GetValueString()
        {
            if (value == null)
                return string.Empty;
            System.ComponentModel.TypeConverter converter = SrcProperty.Converter;
            if (converter != null && !(value is string) && converter.CanConvertTo(typeof(string)))
                return converter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);
            return value.ToString();
        }

        public void SetValue(object newValue)
        {
            if (Equals(value, newValue))
                return;
            value = newValue;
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

        #region ICreatorObject

        public CreatorProperty GetProperty(string propertyName)
        {
            return propertyName == Name ? SrcProperty : null;
        }

        public RemoteProperty[] GetRemoteProperties()
        {
            return new RemoteProperty[0];
        }

        public RemotePanelObject[] GetRemotePanelObjects()
        {
            return new RemotePanelObject[0];
        }

        public void RemoveRemoteObject(object remoteObject)
        {
        }

        #endregion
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
