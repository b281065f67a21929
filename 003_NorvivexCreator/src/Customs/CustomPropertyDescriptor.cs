/*
 * Describes one dynamic property of the CustomProperties singleton for a property grid, keeping
 * its value type and routing reads and writes through CustomProperties.ActiveCtrl. Names starting
 * with "Ctrl" belong to the active control itself; others belong to one of its children, picked by
 * an index inside the name.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections;


#endregion

namespace Norvivex.Creator.Customs
{
	public class CustomPropertyDescriptor : PropertyDescriptor
	{
		private System.Type type;
		private object defValue;
		private string name;

        #region constructor

		public CustomPropertyDescriptor(string name, object val, System.Type type, 
			System.Attribute[] attrs) : base(name, attrs)
		{
			this.name = name;
			this.defValue = val;
			this.type = type;
		}

        #endregion

        #region override fuction

		/// <summary>
		/// Writes through the CustomProperties indexer. For "xx2 Width", the characters between
		/// index 2 and the first space ("2") select ActiveCtrl.Controls[2], whose Name becomes the
		/// control key. A null component is ignored.
		/// </summary>
		public override void SetValue(object component, object value) 
		{
			if (component != null)
			{
				CustomProperties properties = (CustomProperties)component;

				if (name.StartsWith("Ctrl") == true)
				{
					properties[properties.ActiveCtrl.Name, name] = value;
				}
				else
				{
					int tmp = Int32.Parse(name.Substring(2, name.IndexOf(" ") - 2));
					
					properties[properties.ActiveCtrl.Controls[tmp].Name, name] = value;
				}
			}
		}

		/// <summary>
		/// Reads from ActiveCtrl's own list whatever the name's prefix; returns null for a null
		/// component.
		/// </summary>
		public override object GetValue(object component) 
		{
			if (component != null)
			{
				CustomProperties properties = (CustomProperties)component;
                System.Collections.SortedList sl
                    = properties.CustomCtrlList[properties.ActiveCtrl.Name] as System.Collections.SortedList;

				return sl[this.name];
			}

			return null;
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

		public override System.Type ComponentType 
		{
			get	{ return this.GetType(); }
		}

		public override bool IsReadOnly 
		{
			// True when the ReadOnlyAttribute given at creation is Yes.
			get	{ return Attributes.Matches(ReadOnlyAttribute.Yes); }
		}

		public override System.Type PropertyType 
		{
			get	{ return type; }
		}
        #endregion

        public string PropName
        {
            get { return name; }
        }
	}
}
