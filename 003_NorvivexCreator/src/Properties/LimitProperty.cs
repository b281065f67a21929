using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace Norvivex.Creator.Properties
{
    /// <summary>
    /// Minimum, maximum and step of a property's value, first taken from the definition and then
    /// changed by the nodes (for example a maximum that follows a channel count) and stored in the
    /// project file as the min, max and step attributes of the property.
    /// </summary>
    public class LimitProperty
    {
        private object min;
        private object max;
        private object step;
        private Func<object> maxValueFunc;

        public LimitProperty(CreatorProperty ownerProperty)
        {
            OwnerProperty = ownerProperty;
            ValueType = ownerProperty.Info.ValueType ?? typeof(double);
            min = ownerProperty.Info.Min;
            max = ownerProperty.Info.Max;
            step = ownerProperty.Info.Step;
            MinStr = ownerProperty.Info.MinStr;
            MaxStr = ownerProperty.Info.MaxStr;
        }

        protected LimitProperty(LimitProperty other)
        {
            OwnerProperty = other.OwnerProperty;
            ValueType = other.ValueType;
            min = other.min;
            max = other.max;
            step = other.step;
            maxValueFunc = other.maxValueFunc;
            MinStr = other.MinStr;
            MaxStr = other.MaxStr;
        }

        /// <summary>The property whose value these limits hold, or null for the limits of a link.</summary>
        public CreatorProperty OwnerProperty { get; private set; }
        public Type ValueType { get; private set; }
        /// <summary>Text shown for the minimum (for example "-INF"), or null.</summary>
        public string MinStr { get; private set; }
        /// <summary>Text shown for the maximum, or null.</summary>
        public string MaxStr { get; private set; }

        public object Min
        {
            get { return min; }
        }

        public object Max
        {
            get { return maxValueFunc != null ? ToValueType(maxValueFunc()) : max; }
        }

        public object Step
        {
            get { return step; }
        }

        /// <summary>The current value of the property that the limits belong to.</summary>
        public object Value
        {
            get { return OwnerProperty != null ? OwnerProperty.GetValue() : null; }
        }

        public virtual LimitProperty Clone(object newOwner)
        {
            return new LimitProperty(this);
        }

        public virtual void SetMinValue(object value)
        {
            min = ToValueType(value);
        }

        public virtual void SetMaxValue(object value)
        {
            maxValueFunc = null;
            max = ToValueType(value);
        }

        public virtual void SetStepValue(object value)
        {
            step = ToValueType(value);
        }

        /// <summary>The maximum follows the function from now on (until SetMaxValue).</summary>
        public void SetMaxValueFunc(Func<object> func)
        {
            maxValueFunc = func;
        }

        public void SetMaxValueFunc(Func<int> func)
        {
            maxValueFunc = func == null ? null : () => func();
        }

        /// <summary>Reads the min, max and step attributes that the project file wrote.</summary>
        public void DeserializeFrom(XmlNode xmlNode)
        {
            if (xmlNode == null || xmlNode.Attributes == null)
                return;
            TypeConverter converter = TypeDescriptor.GetConverter(ValueType);
            XmlAttribute attr = xmlNode.Attributes["min"];
            if (attr != null)
                SetMinValue(converter.ConvertFromInvariantString(attr.Value));
            attr = xmlNode.Attributes["max"];
            if (attr != null)
                SetMaxValue(converter.ConvertFromInvariantString(attr.Value));
            attr = xmlNode.Attributes["step"];
            if (attr != null)
                SetStepValue(converter.ConvertFromInvariantString(attr.Value));
        }

        protected object ToValueType(object value)
        {
            if (value == null || ValueType.IsInstanceOfType(value))
                return value;
            try
            {
                if (value is string)
                    return TypeDescriptor.GetConverter(ValueType).ConvertFromInvariantString((string)value);
                return Convert.ChangeType(value, ValueType, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return value;
            }
        }
    }
}
