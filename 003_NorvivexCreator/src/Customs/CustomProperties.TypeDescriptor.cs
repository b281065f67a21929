/*
 * Holds, in one shared instance, the property values of custom controls and exposes them to a
 * property grid as dynamic properties. customCtrlList maps a control name to a SortedList keyed
 * like "Ctrl 0 Width". InitPropValue copies nine of those entries into the PropertiesList, whose
 * Add also registers a CustomPropertyDescriptor here. GetProperties(Attribute[]) merges those
 * descriptors with the reflected ones, and each descriptor reads and writes through the indexer.
 * The indexer updates both lists and pushes the value to ActiveCtrl or one of its children through
 * CustomControl.SetControlValue, so ActiveCtrl, CustomControl and Properties must be set before
 * values are edited.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics;
using Norvivex.Creator.General;
using Norvivex.Creator.View;

#endregion

namespace Norvivex.Creator.Customs
{
	public partial class CustomProperties : System.ComponentModel.ICustomTypeDescriptor , ManagedObject
	{
		/// <summary>
		/// Current values list; null until SetPropertiesList or the Properties setter runs, and
		/// InitPropValue needs it set.
		/// </summary>
		[BrowsableAttribute(false)]
		private PropertiesList properties;

        /// <summary>
        /// Maps each control name to a SortedList of that control's property values.
        /// </summary>
        [BrowsableAttribute(false)]
        private SortedList customCtrlList = new SortedList();

        /// <summary>
        /// Running number for naming new controls "Ctrl N"; callers read it and then increment it.
        /// </summary>
        [BrowsableAttribute(false)]
        private Int32 ctrlCount = 0;

        /// <summary>
        /// The control whose values the descriptors read and write; child controls are reached
        /// through its Controls collection.
        /// </summary>
        [BrowsableAttribute(false)]
        private System.Windows.Forms.Control activeCtrl = null;

        [BrowsableAttribute(false)]
        private CustomControl customControl = null;

		/// <summary>
		/// Descriptors shown in the grid; after the first merge this holds the merged list.
		/// </summary>
		private ArrayList propertiesDescriptions = new ArrayList ();
		/// <summary>
		/// Set after the first merge, so later merges reuse the stored list instead of filtering
		/// their input again.
		/// </summary>
		private bool propDescMergeIsDone = false;

        private static CustomProperties _cProps = null;

        #region constructor

        private CustomProperties ()
        {
            customCtrlList = new SortedList();
        }

        /// <summary>
        /// Lazily created single instance; every caller, including PropertiesList.Add and the
        /// control factory, shares its lists and counter.
        /// </summary>
        public static CustomProperties GetInstance()
        {
            if (_cProps == null)
            {
                _cProps = new CustomProperties();
            }

            return _cProps;
        }

        #endregion

        #region Properties

        public SortedList CustomCtrlList
        {
            set { customCtrlList = value; }
            get { return customCtrlList; }
        }

        public Int32 CtrlCount
        {
            set { ctrlCount = value; }
            get { return ctrlCount; }
        }

        public System.Windows.Forms.Control ActiveCtrl
        {
            set { activeCtrl = value; }
            get { return activeCtrl; }
        }

        public CustomControl CustomControl
        {
            set { customControl = value; }
            get { return customControl; }
        }

        public PropertiesList Properties
        {
            get	{ return properties; }
            set	{ properties = value; }
        }

		[BrowsableAttribute(false)]
		[IndexerName("Item")]
		public object this[string ctrlName, string propName] 
		{
			get	{ return GetPropValue(ctrlName, propName); }
			set	{ SetPropValue(ctrlName, propName, value); }
		}

        #endregion

        #region Property Methods

        /// <summary>
        /// SortedList.Add throws on a name that is already registered, so each control can be added
        /// only once.
        /// </summary>
        public void AddCustomCtrl(string ctrlName, System.Collections.SortedList props)
        {
            customCtrlList.Add(ctrlName, props);
        }

        /// <summary>
        /// Copies nine entries (Text, Width, Height, Top, Left, Font, Enabled, ForeColor,
        /// BackColor) of a registered control into Properties under keys like "Ctrl 0 Text", with
        /// the control name as category and none read-only. A key missing from the control's list
        /// gives a null value, and a second call for the same name throws on the duplicate key in
        /// Properties.
        /// </summary>
        public void InitPropValue(string ctrlName)
        {
            System.Collections.SortedList sl
                = customCtrlList[ctrlName] as System.Collections.SortedList;

            string category = ctrlName;
            string explanation = "Set Custom Control Property!!";
            string propName = "";

            propName = ctrlName + " " + "Text";
            this.Properties.Add(propName, sl[propName], typeof(string), category, explanation, false);

            propName = ctrlName + " " + "Width";
            this.Properties.Add(propName, sl[propName], typeof(int), category, explanation, false);

            propName = ctrlName + " " + "Height";
            this.Properties.Add(propName, sl[propName], typeof(int), category, explanation, false);

            propName = ctrlName + " " + "Top";
            this.Properties.Add(propName, sl[propName], typeof(int), category, explanation, false);

            propName = ctrlName + " " + "Left";
            this.Properties.Add(propName, sl[propName], typeof(int), category, explanation, false);

            propName = ctrlName + " " + "Font";
            this.Properties.Add(propName, sl[propName], typeof(System.Drawing.Font), category, explanation, false);

            propName = ctrlName + " " + "Enabled";
            this.Properties.Add(propName, sl[propName], typeof(bool), category, explanation, false);

            propName = ctrlName + " " + "ForeColor";
            this.Properties.Add(propName, sl[propName], typeof(System.Drawing.Color), category, explanation, false);

            propName = ctrlName + " " + "BackColor";
            this.Properties.Add(propName, sl[propName], typeof(System.Drawing.Color), category, explanation, false);
        }

        /// <summary>
        /// Writes the value to Properties, then to the control's own list (ctrlName must be
        /// registered), then to the live control. Names starting with "Ctrl" go to ActiveCtrl.
        /// Other names carry a child index after their first two characters: "xx1 Text" parses
        /// Substring(2, 1) = "1" and targets ActiveCtrl.Controls[1].
        /// </summary>
        public void SetPropValue(string ctrlName, string propName, object propVal)
        {
            this.Properties[propName] = propVal;

            System.Collections.SortedList sl
                = customCtrlList[ctrlName] as System.Collections.SortedList;

            sl[propName] = propVal;

            if (propName.StartsWith("Ctrl") == true)
            {
                this.CustomControl.SetControlValue(this.ActiveCtrl, propName, propVal);
            }
            else
            {
                int tmp = Int32.Parse(propName.Substring(2, propName.IndexOf(" ") - 2));
                this.CustomControl.SetControlValue(this.ActiveCtrl.Controls[tmp], propName, propVal);
            }
        }

        /// <summary>
        /// Returns the value under propName in ctrlName's list, or null when that key is absent or
        /// when customCtrlList is empty and the loop never runs.
        /// </summary>
        public object GetPropValue(string ctrlName, string propName)
        {
            object prop = null;

            for (int i = 0; i < customCtrlList.Count; i++)
            {
                SortedList sl = (SortedList)customCtrlList[ctrlName];
                prop = sl[propName];

                if (prop != null)
                {
                    break;
                }
            }

            return prop;
        }

		/// <summary>
		/// Starts a new values list for ctrl; descriptors registered from the old list stay in
		/// propertiesDescriptions.
		/// </summary>
		public void SetPropertiesList(Control ctrl) {
			properties = new PropertiesList(ctrl);
		}

		public void AddPropertyDescriptor(CustomPropertyDescriptor prop) {
			propertiesDescriptions.Add(prop);
		}

		/// <summary>
		/// key must be a string, because the descriptor name is cast from it.
		/// </summary>
		public void Add(object key, object val, System.Type type, Attribute[] attrs) {
			AddPropertyDescriptor(new CustomPropertyDescriptor((string)key, val, type, attrs));
		}

		/// <summary>
		/// category groups the entry in the grid, comment becomes its description, and read sets
		/// the ReadOnlyAttribute that the descriptor's IsReadOnly checks.
		/// </summary>
		public void Add(object key, object val, System.Type type, string category, string comment, bool read) {
			Add(key, val, type,
				new Attribute[] { new CategoryAttribute(category),
									  new DescriptionAttribute(comment),
									  new ReadOnlyAttribute(read),
								  });
		}

		/// <summary>
		/// Linear search for the first descriptor with this name; returns -1 if there is none.
		/// </summary>
		public int FindPropertyDescriptor(string name) {
			int nDescIndex = 0;

			foreach (PropertyDescriptor pd in propertiesDescriptions) {
				if (pd.Name == name) {
					return nDescIndex;
				}

				nDescIndex++;
			}

			return -1;
		}

		public ArrayList PropDescriptions {
			get { return propertiesDescriptions; }
		}

		/// <summary>
		/// On the first call, keeps the reflected descriptors outside the Behavior, Default (Misc),
		/// Ownership and Appearance categories. For each one kept it drops a same-named custom
		/// descriptor, then appends the remaining custom descriptors. Later calls just wrap the
		/// stored list, so descriptors added since then still appear. On any exception the message
		/// and stack trace go to Trace and org is returned unchanged.
		/// </summary>
		public PropertyDescriptorCollection MergePropertyDescriptors(PropertyDescriptorCollection org)
		{
			PropertyDescriptorCollection dc = org;

			try
			{
				if (!propDescMergeIsDone)
				{
					ArrayList props = new ArrayList();

					foreach (PropertyDescriptor pd in org) 
					{
						if (pd.Category != CategoryAttribute.Behavior.Category 
							&& pd.Category != CategoryAttribute.Default.Category 
							&& pd.Category != "Ownership" 
							&& pd.Category != CategoryAttribute.Appearance.Category) 
						{
							props.Add(pd);
							int idx = FindPropertyDescriptor(pd.Name);

							if (idx != -1) 
							{
								// Only the first same-named custom descriptor is removed, because
								// FindPropertyDescriptor stops at the first match.
								propertiesDescriptions.RemoveAt(idx);
							}
						}
					}

					foreach (PropertyDescriptor pd in propertiesDescriptions) 
					{
						props.Add(pd);
					}

					propertiesDescriptions = props;
					propDescMergeIsDone = true;
				}

				PropertyDescriptor[] temp = 
					(PropertyDescriptor[])propertiesDescriptions.ToArray(typeof(PropertyDescriptor));
				dc = new PropertyDescriptorCollection(temp);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				Trace.WriteLine(ex.StackTrace);
			}
			
			return dc;
		}
		#endregion

		#region ICustomTypeDescriptor

		/// <summary>
		/// These TypeDescriptor calls pass noCustomTypeDesc as true, so they reflect on the type
		/// directly instead of calling back into these methods.
		/// </summary>
		public AttributeCollection GetAttributes() 
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName() 
		{
			return null;
		}

		public string GetComponentName() 
		{
			return null;
		}

		public TypeConverter GetConverter() 
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent() 
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty() 
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(System.Type editorBaseType) 
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents() 
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes) 
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// This overload returns only reflected properties; the custom descriptors come only
		/// through the attribute overload below.
		/// </summary>
		public PropertyDescriptorCollection GetProperties() 
		{
			return TypeDescriptor.GetProperties(this, true);
		}

		/// <summary>
		/// Fixed list of two section names; subclasses may override it.
		/// </summary>
		public virtual ArrayList GetSupportedProperties()
		{
			ArrayList plist = new ArrayList();
			plist.Add("Properties");
			plist.Add("Connection Settings");

			return plist;
		}

		public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes) 
		{
			PropertyDescriptorCollection dc = TypeDescriptor.GetProperties(this, attributes, true);

			return MergePropertyDescriptors(dc);
		}

		/// <summary>
		/// Every descriptor receives this instance as its component, which CustomPropertyDescriptor
		/// casts to CustomProperties.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) 
		{
			return this;
		}

		#endregion

		#region ManagedObject Members

		/// <summary>
		/// Of these members, only double-click and selection act; the rest return null or false, or
		/// do nothing.
		/// </summary>
		public ContextMenu GetObjectContextMenu(Control frame, object item)
		{
			return null;
		}

		public void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
		{
			// Shows this instance in the IDE properties panel, as OnObjectSelect does.
			IDEForm.App.PropertiesPanel.ShowManagedObject(this);
		}

		public void OnObjectChildDoublClick(Control frame, ManagedObjectContainer item, ManagedTreeNode[] children)
		{
		}

        public void OnObjectSelect(Control frame, ManagedObjectContainer item)
        {
            IDEForm.App.PropertiesPanel.ShowManagedObject(this);
        }

		public void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
		}

		public ManagedTreeNode GetTreeList(Norvivex.Creator.Nodes.PropertyModel property)
		{
			return null;
		}

		public void OnDropObject(Control frame, ManagedObjectContainer item, object droppedObj)
		{
		}

		public void UpdateDefaultTreeOnObjectChange(ManagedTreeNode targetTree, ManagedObjectEventArgs args)
		{
		}

		public ManagedObject GetManagedObjectCopy()
		{
			return null;
		}

		public void Serialize(CreatorSerializer serializer)
		{
		}

		public bool CanDropData(System.Windows.Forms.IDataObject dragObject, ManagedTreeNode targetTreeNode)
		{
			return false;
		}
		#endregion
	}
}
