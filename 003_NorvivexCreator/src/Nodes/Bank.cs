using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Windows.Forms;
using Northwoods.Go;

using Norvivex.Creator.General;
using Norvivex.Creator.Presets;

namespace Norvivex.Creator.Nodes {
	/// <summary>
	/// Summary description for Bank.
	/// </summary>
	public class Bank {
		#region Members
		// A list of PropDescriptor, used to add user properties to node.
		ArrayList propertiesDescriptions = new ArrayList();
		// A list of Local event of a property.
		Hashtable	localEventHandlers	= new Hashtable();
		// A list of Remote event in a property.
		// PropertyName <---> List of PropertyModel
		Hashtable remoteEventHandlers	= new Hashtable();
		// A name of a Bank.
		string name;
		// A AbstractNode of a owner
		AbstractNode ownerNode;
		// A PropertyList of a Bank
		PropertiesList properties;
		// The flag for display of user properties
		bool	propDescMergeIsDone = false; 
		#endregion

		#region Public Methods
		/// <summary>
		/// Serialize properties and events of a bank.
		/// </summary>
		/// <param name="serializer">A CreatorSerializer which is to serialize the bank object.</param>
		public void Serialize(CreatorSerializer serializer) {
			Serialize(serializer, null);
		}

		/// <summary>
		/// Serialize properties and events of a bank.
		/// </summary>
		/// <param name="serializer">A CreatorSerializer which is to serialize the bank object.</param>
		/// <param name="propNames">An array of property names which are to be serialized.</param>
		public void Serialize(CreatorSerializer serializer, string[] propNames) 
		{
			if (serializer.Writer is XmlTextWriter)
			{
				XmlTextWriter writer = (XmlTextWriter)serializer.Writer;

				writer.WriteStartElement("bank");  // <bank>
				writer.WriteAttributeString("name", Name);

				writer.WriteStartElement("properties"); // <properties>
				if(propNames == null) {
					propNames = this.Properties.PropertiesNames;
				}
				// Each name must have a value: a null value throws on GetType or the converter.
				foreach(string propName in propNames) {
					object propValue = this.Properties[propName];

					writer.WriteStartElement("property");
					writer.WriteAttributeString("name", propName);
					// The full type name is written so that LoadProperties can find the converter
					// that rebuilds the value.
					writer.WriteAttributeString("propType", this.Properties[propName].GetType().ToString());

					writer.WriteAttributeString("propValue", TypeDescriptor.GetConverter(propValue).ConvertToString(propValue));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();  // </properties>

				//If serializing a clipboard, don't add remote events
				if (!serializer.IsProp) {
					writer.WriteStartElement("events");
					foreach(string key in remoteEventHandlers.Keys) {
						PropertyModel[] events = GetRemoteEventHandlers(key);
						foreach(PropertyModel model in events){
							writer.WriteStartElement("event");
							writer.WriteAttributeString("prop", key);
							model.Serialize(serializer);
							writer.WriteEndElement();
						}
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();  // </bank>
				return;
			}

			// The reader is positioned on the bank element. Each child element is handed back to
			// the serializer, and reading stops at the closing bank tag.
			if (serializer.Reader is XmlTextReader) {
				XmlTextReader reader = (XmlTextReader)serializer.Reader;

				if (serializer.IsEmpty) {
					return;
				}

				string nameStr = reader.GetAttribute("name");
				if (nameStr != null) name = nameStr;

				// Reading stops at the end of this bank, so elements that follow are left for the
				// caller.
				while(reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							if(!serializer.IsEmpty) serializer.InvokeLoader(this);
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "bank")
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Load the properties of a bank from a XML file.
		/// </summary>
		/// <param name="serializer">A CreatorSerializer which is to serialize the bank object.</param>
		public void LoadProperties(CreatorSerializer serializer) {
			if (serializer.Reader is XmlTextReader) {
				XmlTextReader reader = (XmlTextReader)serializer.Reader;

				if (serializer.IsEmpty) {
					return;
				}

				// Reading runs until the closing properties tag; property elements are the only
				// ones acted on.
				while(reader.Read())
				{
					switch (reader.NodeType) {
						case XmlNodeType.Element:
							if (!serializer.IsEmpty && reader.Name == "property") {
								string propName  = (string)serializer.ReadValue(reader, "name",      typeof(string), null);
								// Properties whose names start with "TECHNIC" are never restored
								// from file.
								if (propName.StartsWith("TECHNIC")) break;
								string typeStr   = (string)serializer.ReadValue(reader, "propType",  typeof(string), null);
								string propValue = (string)serializer.ReadValue(reader, "propValue", typeof(string), null);
								// The stored type name is looked up in the loaded assemblies, and its
								// converter must parse the value written when saving.
								object propObj   = TypeDescriptor.GetConverter(ResolveType(typeStr)).ConvertFromString(propValue);
								// This must use the node's indexer to ensure user properties are set
								OwnerNode[Name, propName] = propObj;
							}
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "properties") {
								return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Load the events of a bank from a XML file.
		/// </summary>
		/// <param name="serializer">A CreatorSerializer which is to serialize the bank object.</param>
		public void LoadEvents(CreatorSerializer serializer)
		{
			// If reader is a text reader
			if (serializer.Reader is XmlTextReader)
			{
				XmlTextReader reader = (XmlTextReader)serializer.Reader;
				
				if (serializer.IsEmpty) {
					return;
				}

				while(reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							if(!serializer.IsEmpty)
								serializer.InvokeLoader(this);
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "events") {
								return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Load a event of a property from a XML file.
		/// </summary>
		/// <param name="serializer">A CreatorSerializer which is to serialize the bank object.</param>
		public void LoadEvent(CreatorSerializer serializer) {
			if (serializer.Reader is XmlTextReader) {
				XmlTextReader reader = (XmlTextReader)serializer.Reader;

				string propName = (string)serializer.ReadValue(reader, "prop", typeof(string), null);
				PropertyModel remote = null;
				while(reader.Read()) {
					switch(reader.NodeType) {
						case XmlNodeType.Element:
							if (reader.Name == "pm") { 
								remote = (PropertyModel)serializer.LoadObject();
								if (remote != null) {
									remote.Serialize(serializer);
								}
							}
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "event") {
								// Tell the node to load things as
								// they would be loaded from a preset
								OwnerNode.CallFromPresetData(true);
								// Events aimed at a preset, or with no target yet, are handed to
								// the project as failed adds instead of being attached here. This
								// assumes a "pm" element was read; if none was, remote is still
								// null and this line throws.
								if (remote.Target == null || remote.Target.GetType() == typeof(Preset))  {
									AppProject.Instance.PushFailedAddRemoteEvent(Name, propName, remote, OwnerNode);
								} else {
									OwnerNode.AddRemoteEventHandler(Name, propName, remote, false);
								}
								OwnerNode.CallFromPresetData(false);
								return;
							}
							break;
					}
				}
			}	
		}

		/// <summary>
		/// Add the descriptor of a user property.
		/// </summary>
		/// <param name="prop">A PropDescriptor to be added.</param>
		public void AddPropertyDescriptor(PropDescriptor prop) {
			propertiesDescriptions.Add(prop);
		}

		/// <summary>
		/// Update the descriptor of a user property.
		/// </summary>
		/// <param name="index">An index to be updated properties in PropertiesDescriptions array.</param>
		/// <param name="newProp">A new PropDescriptor to be updated.</param>
		public void UpdatePropertyDescriptor(int index, PropDescriptor newProp) {
			// A negative index, such as the -1 from FindPropertyDescriptor, means no change. An
			// index past the end throws.
			if(index < 0)
				return;
			// The descriptor is replaced where it stands, keeping its display position.
			propertiesDescriptions.RemoveAt( index );
			propertiesDescriptions.Insert( index, newProp );
		}

		/// <summary>
		/// Find the descriptor of a user property.
		/// </summary>
		/// <param name="name">A name of property to find.</param>
		/// <returns> An result of a index which is of a property found. but If not found, -1 is returned.</returns>
		public int FindPropertyDescriptor(string name) 
		{
			int i = 0;
			// The loop treats every stored item as a PropertyDescriptor; an item of another type
			// throws a cast error.
			foreach( PropertyDescriptor p in propertiesDescriptions ) 
			{
				if( p.Name == name ) 
				{
					return i;
				}
				i++;
			}
			return -1;
		}

		/// <summary>
		/// Merge the descriptor of properties with user properties.
		/// </summary>
		/// <param name="org">A PropertyDescriptorCollection of property of a bank to be merged.</param>
		/// <returns> The collection of merged property descriptor of a target bank.</returns>
		public PropertyDescriptorCollection MergePropertyDescriptors(PropertyDescriptorCollection org) {
			PropertyDescriptorCollection ret = org;
			try {
				// The merge runs only once per bank. Later calls rebuild the collection from the
				// stored list and ignore new entries in org.
				if (!propDescMergeIsDone) {
					ArrayList changedProperties = new ArrayList();
					foreach (PropertyDescriptor prop in org) {
						// Properties outside the Behavior, Default, Ownership and Appearance
						// categories come first, in org's order. A user descriptor with the same
						// name is dropped so the entry from org wins.
						if( prop.Category != CategoryAttribute.Behavior.Category
							&& prop.Category != CategoryAttribute.Default.Category
							&& prop.Category != "Ownership"
							&& prop.Category != CategoryAttribute.Appearance.Category) {
							changedProperties.Add( prop );
							int index = FindPropertyDescriptor( prop.Name );
							if( index != -1 ) {
								propertiesDescriptions.RemoveAt( index );
							}
						}
					}
					// Remaining user descriptors follow after them. For example, org members A and
					// B with user descriptors B and C give A, B, C, with B taken from org.
					foreach( PropertyDescriptor descriptor in propertiesDescriptions ) {
						changedProperties.Add( descriptor );
					}
					propertiesDescriptions = changedProperties;
					propDescMergeIsDone = true;
				}
				PropertyDescriptor[] props = (PropertyDescriptor[])propertiesDescriptions.ToArray(typeof(PropertyDescriptor));
				ret = new PropertyDescriptorCollection(props);
			} catch (System.Exception err) {
				System.Diagnostics.Trace.WriteLine(err.Message);
				System.Diagnostics.Trace.WriteLine(err.StackTrace);
			}
			return ret;
		}

		/// <summary>
		/// Add a remote event to a property.
		/// </summary>
		/// <param name="localPropName">A name of a local property which is to add a remote event.</param>
		/// <param name="remote">A PropertyModel of remote event which is to be added.</param>
		/// <returns> </returns>
		public bool AddRemoteEventHandler(string localPropName, PropertyModel remote) {
			ArrayList handlerList = null;
			bool      newEventHandler = false;

			// The source node, bank and property are stamped on the model before the lookup, so a
			// replaced entry carries this bank's data.
			remote["srcNode"] = OwnerNode; 
			remote["srcBank"] = Name;
			remote["srcProp"] = localPropName;  

			if(remoteEventHandlers.Contains(localPropName)) {
				handlerList = (ArrayList)remoteEventHandlers[localPropName];
			} else {
				handlerList = new ArrayList();
				newEventHandler = true;
			}

			// A matching link takes the old one's slot and keeps its position, so a property never
			// holds two links to the same target and property.
			int idx	= IndexOfRemoteEventHandler(handlerList, remote);
			if (idx > -1) {
				handlerList[idx] = remote;
			} else {
				handlerList.Add(remote);
			}
			
			if (newEventHandler) {
				remoteEventHandlers.Add(localPropName, handlerList);
			} else {
				remoteEventHandlers[localPropName] = handlerList;
			}	

			return true;
		}

		/// <summary>
		/// Remove a remote event to a property.
		/// </summary>
		/// <param name="propName">A name of a local property which is to remove a remote event.</param>
		/// <param name="model">A PropertyModel of remote event which is to be removed.</param>
		/// <returns> </returns>
		public bool RemoveRemoteEventHandler(string propName, PropertyModel model) {
			if (remoteEventHandlers.Contains(propName)) {
				ArrayList list = (ArrayList)remoteEventHandlers[propName];
				list.Remove(model);
				return true;
			} 
			return false;
		}

		/// <summary>
		/// Remove a remote event to an array of properties.
		/// </summary>
		/// <param name="propNames">Names of local properties which are to remove a remote event.</param>
		/// <param name="model">A PropertyModel whose target's remote events are to be removed.</param>
		/// <returns> </returns>
		public bool RemoveRemoteEventHandler(string[] propNames, PropertyModel model) {
			bool removed = false;
			// The cast throws if model.Target is not an AbstractNode, such as a preset target.
			AbstractNode node = (AbstractNode)model.Target;
			foreach(string propName in propNames) {
				if (remoteEventHandlers.Contains(propName)) {
					ArrayList list = (ArrayList)remoteEventHandlers[propName];
					for (int i = 0; i < list.Count; i++) {
						PropertyModel m = (PropertyModel)list[i];
						// This assumes every model kept here has a target; a null Target throws.
						if (m.Target.Equals(node)) {
							list.Remove(m);
							// The step back is needed because Remove shifts later items down one
							// place; without it the item after each removed one would be skipped.
							i--;
							removed = true;
						}
					}
					// A property whose last link is gone is dropped, so
					// GetRemoteEventPropertyNames no longer lists it. The single-model overload
					// does not drop empty lists.
					if (list.Count < 1)
						remoteEventHandlers.Remove(propName);
				}
			}
			return removed;
		}
    
		/// <summary>
		/// Get an array of remote event property names.
		/// </summary>
		/// <returns> An array of remote event property names.</returns>
		public string[] GetRemoteEventPropertyNames() {
			ArrayList arr = new ArrayList(remoteEventHandlers.Keys);
			return (string[])arr.ToArray(typeof(string));
		}

        /// <summary>
        /// Gets a flat array of all PropertyModels that represent remote event handlers
        /// within this bank.  (returns PropertyModel[])
        /// </summary>
        /// <returns></returns>
        public PropertyModel[] GetRemoteEventHandlers()
        {
            ArrayList handlersList = new ArrayList();
            foreach (object key in remoteEventHandlers.Keys)
            {
                // Keys are always strings when added through this class; the check only skips any
                // others.
                if (key is string)
                {
                    string keyName = (string)key;
                    handlersList.AddRange(GetRemoteEventHandlers(keyName));
                }
            }
            return (PropertyModel[])handlersList.ToArray(typeof(PropertyModel));
        }

        /// <summary>
        /// Does the same thing as GetRemoteEventHandlers(), but only returns
        /// events belonging to a specific target object.  (returns PropertyModel[])
        /// </summary>
        /// <param name="targetObject">The object whose event handlers you want to retrieve.</param>
        /// <returns></returns>
        public PropertyModel[] GetRemoteEventHandlers(object targetObject)
        {
            ArrayList handlersList = new ArrayList();
            foreach (object key in remoteEventHandlers.Keys)
            {
                if (key is string)
                {
                    string keyName = (string)key;
                    handlersList.AddRange(GetRemoteEventHandlers(keyName, targetObject));
                }
            }
            return (PropertyModel[])handlersList.ToArray(typeof(PropertyModel));
        }

		/// <summary>
		/// Get the list of remote event which have same propName.
		/// </summary>
		/// <param name="propName">A name of a property to find the remote event list.</param>
		/// <returns> A list of PropertyModel of the remote event can be found or, an empty array</returns>
		public PropertyModel[] GetRemoteEventHandlers(string propName) {
			// A missing property name gives an empty array, never null.
			ArrayList arr = (ArrayList)remoteEventHandlers[propName];
			if (arr == null) 
				return new PropertyModel[0];
			return (PropertyModel[])arr.ToArray(typeof(PropertyModel));
		}

        /// <summary>
        /// Get the list of remote event which have same propName,
        /// but only obtains event handlers for a specific target
        /// object.  Used for deleting specific remote event handlers
        /// that are attached to a given preset, for example.
        /// </summary>
        /// <returns></returns>
        public PropertyModel[] GetRemoteEventHandlers(string propName, object targetObject)
        {
            ArrayList arr = (ArrayList)remoteEventHandlers[propName];
            if (arr == null)
                return new PropertyModel[0];
            ArrayList filteredArr = new ArrayList();
            foreach (PropertyModel model in arr)
            {
                // Matching is by reference, so an equal but separate target object is not
                // included.
                if (model.Target != null && model.Target == targetObject)
                    filteredArr.Add(model);
            }
 
            return (PropertyModel[])filteredArr.ToArray(typeof(PropertyModel));
        }
    
        internal static Type ResolveType(string typeStr) {
			Type t = Type.GetType(typeStr);
			if (t != null)
				return t;
			foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
				t = asm.GetType(typeStr);
				if (t != null)
					return t;
			}
			return null;
		}

        private int IndexOfRemoteEventHandler(ArrayList list, PropertyModel remote) {
			if (list == null || remote == null)
				return -1;

			for (int i = 0; i < list.Count; i++ ) {
				PropertyModel testModel  = (PropertyModel)list[i];
				
				if (testModel.Target != null) {
					// Two preset targets count as the same when their Index, property name and map
					// type match, even if they are different Preset objects. This check assumes
					// remote.Target is not null.
					if ((testModel.Target.GetType() == typeof(Preset)) && (remote.Target.GetType() == typeof(Preset)))  {
						Preset testPreset = (Preset)testModel.Target;
						Preset remotePreset = (Preset)remote.Target;
						if ((testPreset.Index == remotePreset.Index) && (testModel.PropertyName == remote.PropertyName) && (testModel.MapType == remote.MapType)) {
							return i;
						}
					} else {
						// Other targets must be the same reference with the same property name. A
						// link whose map type differs still replaces the old one when both map
						// types are discrete.
						if (testModel.Target == remote.Target && testModel.PropertyName == remote.PropertyName){
							if (testModel.MapType == remote.MapType) {
								return i;
							} else if (PropertyModel.IsDiscrete( testModel.MapType ) && PropertyModel.IsDiscrete( remote.MapType )) {
								// If both types are discrete....replace the event
								return i;
							}
						}
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Add a local local event to a property.
		/// </summary>
		/// <param name="propName">A name of local property to add a event.</param>
		/// <param name="handler">A NodeEventHandler of event to be added.</param>
		public void AddLocalEventHandler(string propName, NodeEventHandler handler) {
			ArrayList fieldList = null; 
			bool newFieldAdditionFlag = false; 
			if (localEventHandlers.Contains(propName)) { 
				fieldList = (ArrayList)localEventHandlers[propName]; 
			} else { 
				fieldList = new ArrayList(); 
				newFieldAdditionFlag = true; 
			} 

			// If a same handler, return
			if (fieldList.Contains(handler)) 
				return;
			
			fieldList.Add(handler); 
			
			if(newFieldAdditionFlag) { 
				localEventHandlers.Add(propName, fieldList); 
			} else { 
				localEventHandlers[propName] = fieldList; 
			} 
		}

		/// <summary>
		/// Get the list of local event which have same propName.
		/// </summary>
		/// <param name="propName">A name of a property to find the local event list.</param>
		/// <returns> A list of NodeEventHandler of the local event can be found or, null</returns>
		public NodeEventHandler[] GetLocalEventHandlers(string propName) {
			ArrayList arr = (ArrayList)localEventHandlers[propName];
			// Callers must handle null here, unlike the remote getters, which return an empty
			// array.
			if (arr == null) return null;

			return (NodeEventHandler[])arr.ToArray(typeof(NodeEventHandler));
		}
		#endregion

		#region Properties
		/// <summary>
		/// The name of a bank.
		/// </summary>
		public string Name { 
			get { return name; } 
		}

		/// <summary>
		/// A AbstractNode of a owner.
		/// </summary>
		public AbstractNode OwnerNode { get { return ownerNode; } set { ownerNode = value; } }

		/// <summary>
		/// A PropertyList of this bank.
		/// </summary>
		public PropertiesList Properties { get { return properties; } set { properties = value; } }
		#endregion

		#region [M] Bank
		/// <summary>
		/// Initializes a newly created Bank object 
		/// </summary>
		public Bank() {
		}

		/// <summary>
		/// Initializes a newly created Bank with name and owner node.
		/// </summary>
		/// <param name="name">A name of the bank.</param>
		/// <param name="ownerNode">A AbstractNode of the owner of the bank.</param>
		public Bank(string name, AbstractNode ownerNode) {
			// The parameterless constructor leaves Properties, name and OwnerNode unset, so
			// Serialize and the loaders need them assigned first.
			this.Properties = new PropertiesList(this);
			this.name = name;
			this.OwnerNode = ownerNode;
		}
		#endregion
	}
}
