using System;
using System.Collections.Generic;
using System.ComponentModel;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.PanelObjects
{
    /// <summary>
    /// A property of a panel object (group, parameter set, panel list ...), made from the panel
    /// object's definition in the configuration.
    /// </summary>
    public class PanelObjectProperty : CreatorProperty
    {
        protected PanelObjectProperty(Attribute[] attrs, ICreatorObject ownerObject, CreatorPropertyInfo info)
            : base(attrs, ownerObject, info)
        {
        }

        /// <summary>Returns null for a null info.</summary>
        public static PanelObjectProperty CreateInstance(ICreatorObject ownerObject, CreatorPropertyInfo info)
        {
            if (info == null)
                return null;
            List<Attribute> attrs = new List<Attribute>();
            attrs.Add(new ReadOnlyAttribute(info.ReadOnly));
            attrs.Add(new BrowsableAttribute(info.Browsable));
            if (info.Converter != null)
                attrs.Add(new TypeConverterAttribute(info.Converter));
            if (info.Category != null)
                attrs.Add(new CategoryAttribute(info.Category));
            if (info.Description != null)
                attrs.Add(new DescriptionAttribute(info.Description));
            return new PanelObjectProperty(attrs.ToArray(), ownerObject, info);
        }
    }
}
