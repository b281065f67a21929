/*
 * Exposes one named entry of an AbstractNode to the component-model property machinery, such as a
 * property grid. Reads and writes go through the node's string indexer. The property's type and
 * attributes are fixed by the constructor.
 */
using System;
using System.ComponentModel;

namespace Norvivex.Creator.Nodes
{
	public class PropDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private System.Type type;
		private object defValue;
		private string name;

		public PropDescriptor(string name, object val, System.Type type, System.Attribute[] attrs)
			: base(name, attrs)
		{
			this.name = name;
			this.defValue = val;
			this.type = type;
		}
		public override void SetValue(object component, object value)
		{
			if (component != null)
			{
				Norvivex.Creator.Nodes.AbstractNode mc = (Norvivex.Creator.Nodes.AbstractNode)component;
				mc[name] = value;
                // Setting "Name" also updates the node's visible label, so the value must be a
                // string or the cast throws.
                if (name == "Name")
                {
                    mc.Label.Text = (string)value;
                }
			}
		}
		public override object GetValue(object component)
		{
			object val = null;
			// A null component yields null instead of touching a node.
			if (component != null)
			{
				Norvivex.Creator.Nodes.AbstractNode mc = (Norvivex.Creator.Nodes.AbstractNode)component;
				val = mc[name];
				return val;
			}
			return val;
		}

		public override bool CanResetValue(object component)
		{
			// Returning false tells the component model that no reset is available for this
			// property.
			return false;
		}
		public override void ResetValue(object component)
		{
		}
		public override bool ShouldSerializeValue(object component)
		{
			return true;
		}
		public override System.Type ComponentType
		{
			get { return this.GetType(); }
		}
		public override bool IsReadOnly
		{
			// Read-only only when the attributes passed in include ReadOnlyAttribute(true).
			get { return Attributes.Matches(System.ComponentModel.ReadOnlyAttribute.Yes); }
		}
		public override System.Type PropertyType
		{
			get { return type; }
		}
		public string PropName
		{
			get
			{
				return name;
			}
		}
	}
}
