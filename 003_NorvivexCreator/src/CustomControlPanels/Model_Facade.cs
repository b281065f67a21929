/*
 * Keeps one shared model that links properties of the document's nodes to control-panel widgets
 * through string ids built by joining labels with '+', such as device+block+Gain. A node property
 * change enters through OnNodePropertyChanged and is copied into the matching Model_Property
 * values. A Model_Property change goes through OnPropertyChanged to its bound widgets via
 * SetControlValue and then back into the node property. Widget input enters through
 * SetPropertyValue, which drops unchanged values so the round trip ends. Seven hashtables hold the
 * mappings in both directions between ids, model properties, node properties, widgets and panels,
 * and the add, bind and unregister methods maintain them together. Binding a channel needs
 * add_channel_properties or add_group_properties first, to create the ids, and then a bind_
 * method, which attaches template widgets and seeds the model values.
 */
using System;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Collections;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;
using Norvivex.Creator.CustomControlPanels;
using Norvivex.Creator.CustomControlPanels.Widgets;
using System.Windows.Forms;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.CustomControlPanels
{
	public class Model_Facade
	{
		/// <summary>
		/// Raised by AddProperty only when a new id is registered; a property whose id already
		/// exists raises nothing.
		/// </summary>
		public event ModelPropertyEventHandler ModelPropertyAdded;

		/// <summary>
		/// Created on first access, at which point the NodeRemoved handler is attached to IDEForm;
		/// every caller shares this one set of tables.
		/// </summary>
		public static Model_Facade Instance {
			get {
				if (_instance == null) {
					_instance = new Model_Facade();
					_instance.InitializeModel();
				}

				return _instance;
			}
		}
		
		/// <summary>
		/// Raised by the DesignMode setter on every assignment.
		/// </summary>
		public event EventHandler DesignModeChanged;

		/// <summary>
		/// Appends widget to the id's widget list, creating the list on first use, and stamps the
		/// id on the widget. An id not yet in IDToPropertyTable is ignored, so AddProperty must run
		/// before binding. No duplicate check is made, so assigning the same widget twice puts it
		/// in the list twice and it receives each update twice.
		/// </summary>
		public void AssignPropertyToWidget(string ModelPropertyID, Widget widget)
		{
			if(!IDToPropertyTable.ContainsKey(ModelPropertyID))
			{
				return;
			}
			
			ArrayList list = null;
			
			if(!IDToWidgetListTable.ContainsKey(ModelPropertyID))
			{
				list = new ArrayList();
				IDToWidgetListTable[ModelPropertyID] = list;
			}
			
			object obj = IDToWidgetListTable[ModelPropertyID];
			ArrayList modelPropertyWidgetList = obj as ArrayList;
			
			modelPropertyWidgetList.Add(widget);
			widget.ModelPropertyID = ModelPropertyID;
		}

		/*
		* public void AssignNodePropertyToID(CreatorProperty nodeProperty, string ModelPropertyID)
		* Created as a way for the panel objects to report when properties have 
		* been assigned in the model, so that late GroupPanels and CustomPanels
		* can be bound correclty to model state.
		*/
		public void AssignNodePropertyToID(CreatorProperty nodeProperty,
			string ModelPropertyID)
		{
			object obj = null;
			
			bool contains = false;
			
			// Keys are found by walking the table and comparing with == on object, which is
			// reference identity, rather than through the hashtable's own Equals-based lookup.
			IDictionaryEnumerator ide = NodePropertyToIDTable.GetEnumerator();
			object key;
			
			while(ide.MoveNext())
			{
				key = ide.Key;
				
				if(key == nodeProperty)
				{
					obj = ide.Value;
					contains = true;
					break;
				}
			}
			
			// A property seen for the first time gets an empty id list; one CreatorProperty can
			// feed several ids, and OnNodePropertyChanged updates all of them.
			if(!contains)
			{
				ArrayList list = new ArrayList();
				NodePropertyToIDTable[nodeProperty] = list;
				obj = list;
			}
			
			ArrayList nodePropertyIDList = obj as ArrayList;
			
			// Adding an id that is already listed does nothing, so repeated binding passes do not
			// duplicate notifications.
			if(!nodePropertyIDList.Contains(ModelPropertyID))
			{
				nodePropertyIDList.Add(ModelPropertyID);
			}	
		}
		
		/// <summary>
		/// Removes one id from the property's list; the Hashtable indexer yields null for an
		/// unknown property, which ends the call. An emptied list stays in the table, so callers
		/// that want the key gone and the ValueChanged handler detached, as the two unregister
		/// methods do, must remove it themselves.
		/// </summary>
		public void UnassignNodePropertyToID(CreatorProperty nodeProperty, string ModelPropertyID)
		{
			if(NodePropertyToIDTable[nodeProperty] == null)
			{
				return;
			}
			
			object obj = NodePropertyToIDTable[nodeProperty];
			ArrayList nodePropertyIDList = obj as ArrayList;
			nodePropertyIDList.Remove(ModelPropertyID);
		}

		/// <summary>
		/// Opens the panel window for a node, building the panel and its form only when none exists
		/// or its form is missing or disposed; otherwise the existing form is shown again.
		/// </summary>
		public void RegisterAppObject(CreatorObject node)
		{
			// Re-running InitializeModel keeps exactly one NodeRemoved subscription, because it
			// detaches before attaching.
			InitializeModel();
			
			CP_Object panel = AppObjectToPanelTable[node] as CP_Object;
			
			if ((panel == null) || (panel.Form == null) || panel.Form.IsDisposed)
			{
				string controlPanelPath = @"ControlPanels/FixedControlPanel.xml";
				System.Drawing.Point formLocation = new System.Drawing.Point(0, 0);
				// Only nodes that are not a CustomPanelNode get a fresh panel read from the fixed
				// template at (0, 0); a CustomPanelNode keeps whatever panel object is already
				// mapped to it, and a new form is built around that.
				if (!(node is CustomPanelNode))
				{
					panel = CP_Controller.Instance.ReadCPFile(controlPanelPath, formLocation);
				}
				
				// When the node is already known, the old panel's reverse entry is replaced by
				// the new panel.
				if(AppObjectToPanelTable.ContainsKey(node))
				{
					object oldPanel = AppObjectToPanelTable[node];
					if(oldPanel != null)
					{
						PanelToAppObjectTable.Remove(oldPanel);
					}
					AppObjectToPanelTable[node] = panel;
					// For a CustomPanelNode the old and new panel are the same object, so its
					// reverse entry is removed above and written back here.
					PanelToAppObjectTable[panel] = node;
				}
				else
				{
					// Both tables are filled together so each panel maps back to the node that
					// maps to it; Add throws if the key is already present.
					AppObjectToPanelTable.Add(node, panel);
					PanelToAppObjectTable.Add(panel, node);
				}
				
				// Window title is the node's label plus " Device View", e.g. "Zone" gives "Zone
				// Device View"; GetPanelFromID later matches panels by a substring of this name.
				if(node is AbstractNode)
				{
					AbstractNode node2 = node as AbstractNode;
					panel.Name = node2.LabelString + " Device View";
				}
				else if(node is Group)
				{
					Group group = node as Group;
					panel.Name = group.LabelString + " Device View";
				}
				
				// A new CP_Form is created every time this branch runs and the panel keeps a
				// reference to it; the background image and widgets are added only after the form
				// is attached.
				CP_Form form = new CP_Form(panel);
				panel.Form = form;
				
				if(panel.ImageFileName != "")
				{
					panel.SetBackgroundImage(panel.ImageFileName);
				}
				
				panel.AddWidgetsToForm();
				
				// Form size comes from the panel template, and its caption is the panel name set
				// above.
				form.Size = panel.GetSize();
				form.Text = panel.Name;
			}

			// Reached on both paths, so calling this for an already open panel just brings up its
			// existing form.
			panel.Form.Show();
		}
		
		/// <summary>
		/// True once the node has a panel entry, even if that panel's form has since been disposed;
		/// only UnregisterAppObject removes the entry.
		/// </summary>
		public bool IsRegistered(CreatorObject node)
		{
			return AppObjectToPanelTable.ContainsKey(node);
		}
		
		#region PartialPopulation
		/* Partial Population: Assigns output properties to group panels without reinitializing the model */
		
		public bool IsGroupPanel(CP_Object panel)
		{
			// The Is...Panel checks classify a panel by the runtime type of the object it was
			// registered for; an unregistered panel reads as null from the Hashtable indexer and
			// gives false.
			object obj = PanelToAppObjectTable[panel];
				
			if((null == obj) || (!(obj is Group)))
			{
				return false;	
			}
			
			return true;
		}
		
		public bool IsCustomPanel(CP_Object panel)
		{
			object obj = PanelToAppObjectTable[panel];
				
			if((null == obj) || (!(obj is CustomPanelNode)))
			{
				return false;	
			}
			
			return true;
		}
		
		/// <summary>
		/// True when the owner is a GroupPanelNode, the owner type that ReAssignOutputToPanel and
		/// the panel count handlers expect.
		/// </summary>
		public bool IsFixedPanel(CP_Object panel)
		{
			
			object obj = PanelToAppObjectTable[panel];
				
			if((null == obj) || (!(obj is GroupPanelNode)))
			{
				return false;	
			}
			
			return true;
		}
		
		/// <summary>
		/// True when the owner is a NetworkNode.
		/// </summary>
		public bool IsDSPPanel(CP_Object panel)
		{
			
			object obj = PanelToAppObjectTable[panel];
				
			if((null == obj) || (!(obj is NetworkNode)))
			{
				return false;	
			}
			
			return true;
		}
		
		/// <summary>
		/// Rebinds one channel of a group panel to the output whose id is stored in the owner's
		/// "output&lt;n&gt;" property; with formChannelIndex 3 the property read is "output3".
		/// Owners that are not GroupPanelNode, a missing property, an empty id or an id that finds
		/// no node all leave the panel unchanged.
		/// </summary>
		public void ReAssignOutputToPanel(CP_Object panel, int formChannelIndex)
		{
			object newObj = PanelToAppObjectTable[panel];
			
			if(newObj == null)
			{
				return;
			}
			
			if(newObj is GroupPanelNode)
			{
				
				GroupPanelNode panelObject = (GroupPanelNode) newObj;
				if(panelObject == null)
				{
					return;
				}
				
				CreatorProperty prop = panelObject.GetProperty("output" + (formChannelIndex ));
			
				if(prop == null)
				{
					return;
				}

				// The property holds a node id string, which IDEForm resolves to the node; the
				// direct cast expects that node to be an Output.
				string nodeIDFixedCustomPanel = (string) prop.GetValue();
				if (nodeIDFixedCustomPanel.Length <= 0)
				{
					return;
				}
					
				Output node = (Output) IDEForm.Instance.FindNodeFromID(nodeIDFixedCustomPanel); 
				
				if(node == null)
				{
					return;
				}
		
				AssignOutputToPanel(panelObject, node, formChannelIndex); 
			}
		}
		
		/// <summary>
		/// Creates model ids for the output's level, mute, polarity and meter under a name that
		/// joins the group and the output's DSP, e.g. group "Zone", DSP "Gonzo1" and node "Out1"
		/// give "Zone+Gonzo1+Out1+Gain", then binds them to the panel's "Output_&lt;n&gt;" widget
		/// group. The ids are registered even when the group has no FixedPanel, in which case no
		/// widget is bound.
		/// </summary>
		public void AssignOutputToPanel(GroupPanelNode grp, IONode node, int formChannelIndex)
		{
			string nodeName = node.LabelString;
			string deviceName = grp.LabelString + "+" + node.OwnerDSP.LabelString;
			
			ArrayList propertiesToBind = new ArrayList();
			
			propertiesToBind.Add("Level");
			propertiesToBind.Add("Mute");
			propertiesToBind.Add("Polarity");
			propertiesToBind.Add("Meter");
			
			add_channel_properties(node, deviceName, propertiesToBind);
			
			FixedPanel fixedPanel = AppObjectToPanelTable[grp] as FixedPanel;
			if(null == fixedPanel)
			{
				return;
			}
			
			bind_properties_to_group_widgets(fixedPanel, node, deviceName, nodeName, formChannelIndex, true);
		}
		
		/// <summary>
		/// Records where a custom panel's skin was saved on its CustomPanelNode; saves for panels
		/// owned by anything else are ignored.
		/// </summary>
		public void OnSkinSaved(string fileFullName, CP_Object panel)
		{
			CustomPanelNode customPanel = PanelToAppObjectTable[panel] as CustomPanelNode;
			if (customPanel == null)
			{
				return;
			}

			customPanel.PanelFilePath = fileFullName;
		}
		
		/// <summary>
		/// Links a group's "pset&lt;n&gt;" property to the id group+"+PSet_&lt;n&gt;", e.g.
		/// "Zone+PSet_2". No Model_Property is created for it, so SetPropertyValue finds the id
		/// only in IDToNodePropertyTable and recalls the set through IDEForm; no ValueChanged
		/// handler is attached here.
		/// </summary>
		public void AssignPSetToPanel(GroupPanelNode grp, int buttonIndex)
		{
			CreatorProperty prop = grp.GetProperty("pset" + buttonIndex);
			
			string grpName = grp.LabelString;
			string deviceName = grpName + "+PSet_" + buttonIndex;
			
			AssignNodePropertyToID(prop, deviceName);
			
			// Remove-then-Add replaces any earlier mapping, because Hashtable.Add throws on a key
			// that is already present.
			if(IDToNodePropertyTable.ContainsKey(deviceName))
			{
				IDToNodePropertyTable.Remove(deviceName);
			}
			
			IDToNodePropertyTable.Add(deviceName, prop);		
		}
		#endregion		
		
		#region BindGroupMethods
		/// <summary>
		/// Builds the model for a group's panel: its master level and mute go on the "Output_1"
		/// widget group, and each remote owner, taken as an IONode, goes on the next channel group
		/// with level, mute and meter but no polarity.
		/// </summary>
		private void populateGroupProperties(PanelObjects.Groups.Group grp)
		{
			CreatorObject[] remoteOwners = grp.GetRemoteOwners();
			
			//Find the panel for this Group
			CP_Object panel = AppObjectToPanelTable[grp] as CP_Object;
			if(panel == null)
			{
				return;
			}
            
			FixedPanel fixedPanel = panel as FixedPanel;
			
			// Associate the Group's Name/Properties with the
			// Group Master fader controls on the custom panel template
			string groupName = grp.LabelString;
			
			#region BindGroupPropertyToGroupWidget
			add_group_properties(grp);
			bind_group_properties_to_group_widgets(fixedPanel, grp);
			#endregion
			
			#region BindChannelPropertiesToChannelWidget
			ArrayList propertiesToBind = new ArrayList();
			
			propertiesToBind.Add("Level");
			propertiesToBind.Add("Mute");
			propertiesToBind.Add("Meter");
			
			bool appendDeviceName = true;
			
			for(int index = 0; index < remoteOwners.Length; index++)
			{
				IONode ioNode = remoteOwners[index] as IONode;
				string nodeName = ioNode.LabelString;
				// Channel ids carry the group name first, e.g. "Zone+Gonzo1+Out1+Mute", so
				// UnregisterAppObject on the group removes them by their first segment.
				string deviceName = groupName + "+" + ioNode.OwnerDSP.LabelString;
				
				add_channel_properties(ioNode, deviceName, propertiesToBind);
				
				// Offset of 2 because "Output_1" holds the group master: remote owner 0 lands on
				// "Output_2", owner 1 on "Output_3".
				int formChannelIndex = index + 2;
				bind_properties_to_group_widgets(fixedPanel, ioNode, deviceName, nodeName, formChannelIndex, appendDeviceName);
			}
			#endregion // BindChannelPropertiesToChannelWidget
		}

		/// <summary>
		/// Fills the panel's channels in order from the outputs of each NetworkNode in turn, moving
		/// to the next DSP when one runs out and stopping when the DSPs or the panel channels are
		/// used up. Outputs of a Gonzo that isDependent reports as dependent, given 1-based output
		/// numbers, are skipped without using a channel. Example: 4 channels, DSP A with 3 outputs
		/// of which number 2 is dependent, DSP B with 2: channel 1 gets A's first, channel 2 gets
		/// A's third, channels 3 and 4 get B's two.
		/// </summary>
		private void populateGroupPanelOutputProperties(FixedPanel fixedpanel)
		{
			AbstractNode[] networkDSPNodes = IDEForm.Instance.GetAbstractNodes<NetworkNode>().ToArray();
			int maxNetworkDSPs = networkDSPNodes.Length;
			// With no NetworkNode there is nothing to fill, and indexing the first DSP below would
			// be out of range.
			if (maxNetworkDSPs == 0)
			{
				return;
			}

			int currentDSP = 0;
			int modifiyIndex = 0;
			NetworkNode nextDSPToPopulateFrom = (NetworkNode)networkDSPNodes[currentDSP];
			Gonzo nextGonzoDSPToPopulateFrom = nextDSPToPopulateFrom as Gonzo;
			IONode[] nextDSPOutputs = nextDSPToPopulateFrom.GetOutputNodes();
			IONode someFixedNode = null;

			for (int panelChannel = 0; panelChannel < fixedpanel.NumChannels; panelChannel++)
			{
				if (nextGonzoDSPToPopulateFrom != null)
				{
					if (nextGonzoDSPToPopulateFrom.isDependent(modifiyIndex + 1))
					{
						modifiyIndex++;
						if (modifiyIndex >= nextDSPOutputs.Length)
						{  // this network dsp not being populated, increment to next one
							currentDSP++;
							if (currentDSP >= maxNetworkDSPs)
							{
								break;
							}

							nextDSPToPopulateFrom = (NetworkNode)networkDSPNodes[currentDSP];
							nextGonzoDSPToPopulateFrom = nextDSPToPopulateFrom as Gonzo;
							nextDSPOutputs = nextDSPToPopulateFrom.GetOutputNodes();
							modifiyIndex = 0;
						}
						// Decrement cancels the for-loop increment, so the same panel channel is
						// tried again with the next output.
						panelChannel--;
						continue;
					}
				}

				someFixedNode = nextDSPOutputs[modifiyIndex++];
				// Panel widget groups are numbered from 1, hence panelChannel + 1.
				populateChannelProperties(someFixedNode, panelChannel + 1, fixedpanel);
				if (modifiyIndex >= nextDSPOutputs.Length)
				{  // this network dsp not being populated, increment to next one
					currentDSP++;
					if (currentDSP >= maxNetworkDSPs)
					{
						break;
					}

					nextDSPToPopulateFrom = (NetworkNode)networkDSPNodes[currentDSP];
					nextGonzoDSPToPopulateFrom = nextDSPToPopulateFrom as Gonzo;
					nextDSPOutputs = nextDSPToPopulateFrom.GetOutputNodes();
					modifiyIndex = 0;
				}
			}
		}

		/// <summary>
		/// Binds one DSP output to panel channel formChannelIndex with level, mute and polarity but
		/// no meter; the id starts with the DSP label alone, e.g. "Gonzo1+Out1+Gain", and the
		/// widget label reads "Gonzo1:Out1".
		/// </summary>
		private void populateChannelProperties(IONode node, int formChannelIndex, FixedPanel fixedpanel)
		{
			ArrayList propertiesToBind = new ArrayList();

			propertiesToBind.Add("Level");
			propertiesToBind.Add("Mute");
			propertiesToBind.Add("Polarity");

			string nodeName = node.LabelString;
			string deviceName = node.OwnerDSP.LabelString;
			
			add_channel_properties(node, deviceName, propertiesToBind);

			bool appendDeviceName = true;

			bind_properties_to_group_widgets(fixedpanel, node, deviceName, nodeName, formChannelIndex, appendDeviceName);
		}
		
		#endregion
		
		#region BindFixedPanelMethods
		// Associates the File>New>Fixed Control Panel given by the Online Help Topic "Fixed Control Panel"
		private void populateFixedControlPanelProperties(Gonzo gnz)
		{
			// Walks the Gonzo's outputs by output configuration: only the first channel of each
			// grouped run gets a panel channel, and the run's other channels are skipped. Example:
			// 4 channels where the first config groups 2 channels and the rest are single binds
			// outputs 0, 2 and 3 to panel channels 1, 2 and 3. numGroupedChannels must return at
			// least 1 for the index to advance.
			int numChannels = gnz.NumChannels;
			string gonzoName = gnz.LabelString;
			
			IONode[] outputs = gnz.GetOutputNodes();
			
			// The panel object is needed to bind properties to panel widgets
			CP_Object panel = AppObjectToPanelTable[gnz] as CP_Object;
			if(panel == null)
			{
				return;
			}
			
			FixedPanel fixedPanel = panel as FixedPanel;
			
			int fixedPanelChannelIndex = 1;
			
			ArrayList propertiesToBind = new ArrayList();

			propertiesToBind.Add("Level");
			propertiesToBind.Add("Mute");
			propertiesToBind.Add("Polarity");
			propertiesToBind.Add("Meter");
		
			// Without the device name, the channel widgets are labelled with the node's own label
			// text.
			bool appendDeviceName = false;
			
			Gonzo.OutputConfigType[] outputConfig = gnz.OutputConfigList;
			for (int index = 0; index < numChannels; index++)
			{
				Gonzo.OutputConfigType config = outputConfig[index];
				int numGrouped = gnz.numGroupedChannels(config);

				string nodeName = outputs[index].LabelString;
				
				// Ids here are the Gonzo label, node label and suffix, e.g. "Gonzo1+Out1+Gain",
				// which UnregisterAppObject on the Gonzo removes by first segment.
				add_channel_properties(outputs[index], gonzoName, propertiesToBind);
				
				bind_properties_to_group_widgets(fixedPanel, outputs[index], gonzoName, nodeName, fixedPanelChannelIndex++, appendDeviceName);

				index += (numGrouped - 1);
			}
		}
		#endregion
		
		/// <summary>
		/// Creates ids group+"+Gain" and group+"+Mute" for a group's level and mute properties and
		/// links them both ways to those node properties; a property the group lacks is skipped.
		/// </summary>
		private void add_group_properties(Group grp)
		{
			string groupName = grp.LabelString;
			string deviceName = "";
			string deviceName1 = "";
			
			Model_Property groupProp = null;
			Model_Property groupProp1 = null;
			
			CreatorProperty prop = grp.GetProperty(Group.PROP_LEVEL);
								
			if(prop != null)
			{
				deviceName = groupName + "+Gain";
				
				// ContainsValue scans every entry and keeps a second Model_Property from being
				// made for an id that already has one; the new property's Value stays unset until
				// a bind method seeds it.
				if(!PropertyToIDTable.ContainsValue(deviceName))
				{
					groupProp = new Model_Property();
					PropertyToIDTable.Add(groupProp, deviceName);
					groupProp.PropertyIdentifier = deviceName;
					
					AddProperty(groupProp);
				}
				
				AssignNodePropertyToID(prop, deviceName);
				
				// Detaching before attaching keeps exactly one OnNodePropertyChanged subscription
				// however many times the group is rebuilt.
				prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
				prop.ValueChanged += new CreatorPropertyEventHandler(OnNodePropertyChanged);
				
				// A redundant call just to deal with the fact that this has been
				// breaking for quite some time when a new file is loaded and we
				// may have already assigned some properties.
				if(IDToNodePropertyTable.ContainsKey( deviceName ))
				{
					IDToNodePropertyTable.Remove( deviceName );
				}
				
				IDToNodePropertyTable.Add(deviceName, prop);
			}

			prop = grp.GetProperty(Group.PROP_MUTE);
								
			if(prop != null)
			{
				deviceName1 = groupName + "+Mute";
				
				if(!PropertyToIDTable.ContainsValue(deviceName1))
				{
					groupProp1 = new Model_Property();
					PropertyToIDTable.Add(groupProp1, deviceName1);
					groupProp1.PropertyIdentifier = deviceName1;
					
					AddProperty(groupProp1);
				}			
				
				AssignNodePropertyToID(prop, deviceName1);
				
				prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
				prop.ValueChanged += new CreatorPropertyEventHandler(OnNodePropertyChanged);
			
				// A redundant call just to deal with the fact that this has been
				// breaking for quite some time when a new file is loaded and we
				// may have already assigned some properties.
				if(IDToNodePropertyTable.ContainsKey( deviceName1 ))
				{
					IDToNodePropertyTable.Remove( deviceName1 );
				}
				
				IDToNodePropertyTable.Add(deviceName1, prop);
			}
		}
		
		/// <summary>
		/// Creates or reuses a model id for each of the node's properties named in propList and
		/// links it both ways with that node property. Ids are deviceName, node label and a suffix
		/// joined with '+'; the Level property maps to the "+Gain" suffix, and the Meter entry maps
		/// the property displayed as "Output Level" to "+Meter". Names in propList other than the
		/// four known ones are ignored.
		/// </summary>
		private void add_channel_properties(IONode node, string deviceName, ArrayList propList)
		{
			string nodeName = node.LabelString;
			
			string deviceName1 = "";
			string deviceName2 = "";
			string deviceName3 = "";
			string deviceName4 = "";
			
			Model_Property nodeProp1 = null;
			Model_Property nodeProp2 = null;
			Model_Property nodeProp3 = null;
			Model_Property nodeProp4 = null;
			
			bool usesPolarity = false;
			bool usesLevel = false;
			bool usesMute = false;
			bool usesMeter = false;

			foreach(string propName in propList)
			{
				if(propName == "Level") {
					usesLevel = true;
				}else if(propName == "Mute") {
					usesMute = true;
				}else if(propName == "Polarity") {
					usesPolarity = true;
				}else if(propName == "Meter") { 
					usesMeter = true;
				}
			}
			
			// Iterate through all the node's properties if our warehouse
			// (IDEForm) has the property we're looking for then we want
			// to associate the node's properties with the Model properties
			
			foreach(CreatorProperty prop in node.GetProperties())
			{
				// Properties are matched by DisplayName; with deviceName "Gonzo1" and node "Out1"
				// the level id is "Gonzo1+Out1+Gain". Two properties sharing a display name are
				// both linked to one id, and IDToNodePropertyTable keeps the later one.
				if(prop.DisplayName == "Level") {
					if(usesLevel) {
						// association among model properties and node properties
						deviceName1 = deviceName + "+" + nodeName + "+Gain";
						
						if(!PropertyToIDTable.ContainsValue(deviceName1))
						{
							nodeProp1 = new Model_Property();
							PropertyToIDTable.Add(nodeProp1, deviceName1);
							nodeProp1.PropertyIdentifier = deviceName1;
							
							AddProperty(nodeProp1);
						}

						AssignNodePropertyToID(prop, deviceName1);

						prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
						prop.ValueChanged += new CreatorPropertyEventHandler(OnNodePropertyChanged);

						// A redundant call just to deal with the fact that this has been
						// breaking for quite some time when a new file is loaded and we
						// may have already assigned some properties.
						if (IDToNodePropertyTable.ContainsKey(deviceName1))
						{
							IDToNodePropertyTable.Remove(deviceName1);
						}

						IDToNodePropertyTable.Add(deviceName1, prop);
					}
				}
				
				if(prop.DisplayName == "Mute") {
					if(usesMute) {
						// association among model properties and node properties
						deviceName2 = deviceName + "+" + nodeName + "+Mute";
						
						if(!PropertyToIDTable.ContainsValue(deviceName2))
						{
							nodeProp2 = new Model_Property();
							PropertyToIDTable.Add(nodeProp2, deviceName2);
							nodeProp2.PropertyIdentifier = deviceName2;
							
							AddProperty(nodeProp2);
						}

						AssignNodePropertyToID(prop, deviceName2);

						prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
						prop.ValueChanged += new CreatorPropertyEventHandler(OnNodePropertyChanged);

						// A redundant call just to deal with the fact that this has been
						// breaking for quite some time when a new file is loaded and we
						// may have already assigned some properties.
						if (IDToNodePropertyTable.ContainsKey(deviceName2))
						{
							IDToNodePropertyTable.Remove(deviceName2);
						}

						IDToNodePropertyTable.Add(deviceName2, prop);
					}
				}
				
				if((prop.DisplayName == "Polarity")) {
					if(usesPolarity) {
						// association among model properties and node properties
						deviceName3 = deviceName + "+" + nodeName + "+Polarity";
						
						if(!PropertyToIDTable.ContainsValue(deviceName3))
						{
							nodeProp3 = new Model_Property();
							PropertyToIDTable.Add(nodeProp3, deviceName3);
							nodeProp3.PropertyIdentifier = deviceName3;
							
							AddProperty(nodeProp3);
						}

						AssignNodePropertyToID(prop, deviceName3);

						prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
						prop.ValueChanged += new CreatorPropertyEventHandler(OnNodePropertyChanged);

						// A redundant call just to deal with the fact that this has been
						// breaking for quite some time when a new file is loaded and we
						// may have already assigned some properties.
						if (IDToNodePropertyTable.ContainsKey(deviceName3))
						{
							IDToNodePropertyTable.Remove(deviceName3);
						}

						IDToNodePropertyTable.Add(deviceName3, prop);
					}
				}

				if(usesMeter) {
					if((prop.DisplayName == "Output Level") || (prop.DisplayName == "Output Level")) {
						// association among model properties and node properties
						deviceName4 = deviceName + "+" + nodeName + "+Meter";
						
						if(!PropertyToIDTable.ContainsValue(deviceName4))
						{
							nodeProp4 = new Model_Property();
							PropertyToIDTable.Add(nodeProp4, deviceName4);
							nodeProp4.PropertyIdentifier = deviceName4;
							
							AddProperty(nodeProp4);
						}

						AssignNodePropertyToID(prop, deviceName4);

						prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
						prop.ValueChanged += new CreatorPropertyEventHandler(OnNodePropertyChanged);

						// A redundant call just to deal with the fact that this has been
						// breaking for quite some time when a new file is loaded and we
						// may have already assigned some properties.
						if (IDToNodePropertyTable.ContainsKey(deviceName4))
						{
							IDToNodePropertyTable.Remove(deviceName4);
						}

						IDToNodePropertyTable.Add(deviceName4, prop);
					}
				}
			}
		}
		
		/// <summary>
		/// Binds a group's master level and mute ids to the "Gain Slider", "Gain" and "Mute"
		/// widgets inside the panel's "Output_1" group, labels it with the group name plus "
		/// Master", and seeds the model values from the node properties. On a group panel the
		/// master's polarity button and level meter are hidden.
		/// </summary>
		private void bind_group_properties_to_group_widgets(FixedPanel fixedpanel, PanelObjects.Groups.Group grp)
		{
			bool usesMixer = this.IsGroupPanel(fixedpanel);
			string groupName = grp.LabelString;
			
			// group level
			string deviceName1_ = groupName + "+Gain";	
			string deviceName2_ = groupName + "+Mute";
			
			Model_Property groupProp1 = null;
			Model_Property groupProp2 = null;
			
			int groupLevel = 0;
			int groupMute = 0;
			
			bool widget1AssignmentMade = false;
			bool widget2AssignmentMade = false;
			
			// The Hashtable indexer returns null for an id that add_group_properties never
			// created, which leaves that control unbound.
			CreatorProperty nodeProp = IDToNodePropertyTable[deviceName1_] as CreatorProperty;
			
			if(nodeProp != null)
			{
				widget1AssignmentMade = true;
			
				// Convert.ToInt16 rounds a fractional level to the nearest integer, ties to even,
				// and throws OverflowException outside -32768 to 32767.
				groupLevel = System.Convert.ToInt16(nodeProp.GetValue());
				groupProp1 = IDToPropertyTable[deviceName1_] as Model_Property;		
			}
			
			nodeProp = IDToNodePropertyTable[deviceName2_]  as CreatorProperty;
			
			if(nodeProp != null)
			{
				widget2AssignmentMade = true;
				
				groupProp2 = IDToPropertyTable[deviceName2_] as Model_Property;
			
				object obj = nodeProp.GetValue();
				// Mute is stored in the model as 0 or 1 rather than as a bool.
				bool val = System.Convert.ToBoolean(obj);
				
				if(val == false)
				{
					groupMute = 0;
				}
				else 
				{
					groupMute = 1;
				}
			}
			
			// Required by the FixedPanel type
			string panelTemplateOutputChannelString = "Output_1";
			Widget w = fixedpanel.GetWidgetFromName(panelTemplateOutputChannelString);
			GroupWidget groupWidget = w as GroupWidget;
			
			if(groupWidget != null)
			{
				if(widget1AssignmentMade)
				{
					// Two widget names are tried because a template may carry either or both; each
					// one found is bound to the same gain id.
					Widget widget1 = groupWidget.GetWidgetFromName("Gain Slider");
					
					if(widget1 != null)
					{
						AssignPropertyToWidget(deviceName1_, widget1);
					}
					
					
					Widget widget1a = groupWidget.GetWidgetFromName("Gain");
					
					if(widget1a != null)
					{
						AssignPropertyToWidget(deviceName1_, widget1a);
					}
				}
				
				if(widget2AssignmentMade)
				{
					Widget widget2 = groupWidget.GetWidgetFromName("Mute");
				
					if(widget2 != null)
					{
						AssignPropertyToWidget(deviceName2_, widget2);
					}
				}
				
				if(this.IsGroupPanel(fixedpanel))
				{
					// no polarity controls
					Widget polarityButton = groupWidget.GetWidgetFromName("Polarity");
					if(polarityButton != null)
					{
						polarityButton.SetVisibility(false);
					}
					
					// no master metering
					Widget levelmeter = groupWidget.GetWidgetFromName("Level Meter");
					if(levelmeter != null)
					{
						levelmeter.SetVisibility(false);
					}
				}
				
				groupWidget.LabelString = groupName + " Master" ;
			}
			
			// Values are assigned after binding, so any PropertyChanged the assignment raises
			// reaches the widgets just added, through OnPropertyChanged.
			if(groupProp1 != null)
			{
				groupProp1.Value = groupLevel;
			}
			
			if(groupProp2 != null)
			{
				groupProp2.Value = groupMute;
			}
		}
		
		/// <summary>
		/// Binds one custom-panel property to the "Indicator_&lt;n&gt;" widget when its name
		/// contains "Indicator", otherwise to "Field_&lt;n&gt;"; the id is device, block and
		/// property name joined with '+'. The model value is seeded with the node value's string
		/// form.
		/// </summary>
		private void bind_property_to_custom_widget(CP_Object panel, AbstractNode node, string deviceName, string blockName, int formChannelIndex, CreatorProperty property)
		{
			string deviceName1 = deviceName + "+" + blockName + "+" + property.Name;
			
			Model_Property groupProp1 = null;
			
			string valueString = "";
			
			CreatorProperty nodeProp = IDToNodePropertyTable[deviceName1] as CreatorProperty;
			
			if(nodeProp != null)
			{
				groupProp1 = IDToPropertyTable[deviceName1] as Model_Property;
				valueString = nodeProp.GetValue().ToString();
			}
			
			Widget w = null;
			
			if(property.Name.Contains("Indicator")) {
				w = panel.GetWidgetFromName("Indicator_" + formChannelIndex);
			}else{
				w = panel.GetWidgetFromName("Field_" + formChannelIndex);
			}
			
			if(w != null)
			{
				// A read-only text box that is the only widget for its id keeps OnPropertyChanged
				// from writing the value back to the node.
				if(w is TextBoxWidget)
				{
					(w as TextBoxWidget).IsUserModifyable = false;
				}
				AssignPropertyToWidget(deviceName1, w);
			}
			
			if(groupProp1 != null)
			{
				groupProp1.Value = valueString;
			}
		}
		
		/// <summary>
		/// Binds the four channel ids (device+block+Gain, +Mute, +Polarity, +Meter) to widgets
		/// inside the panel's "Output_&lt;formChannelIndex&gt;" group, sets the group's label and
		/// seeds each model value from its node property. Ids that were never created leave their
		/// widgets unbound. On a group panel polarity is neither read nor bound, and its button is
		/// hidden.
		/// </summary>
		private void bind_properties_to_group_widgets(CP_Object panel, IONode node, string deviceName, string blockName, int formChannelIndex, bool appendDeviceName)
		{
			// Get the boolean result of whether the current panel
			// is a GroupPanel or a Custom Panel
			bool usesMixer = this.IsGroupPanel(panel);
			bool usesCustomPanel = this.IsCustomPanel(panel);
			
			string deviceName1 = deviceName + "+" + blockName + "+Gain";	
			string deviceName2 = deviceName + "+" + blockName + "+Mute";
			string deviceName3 = deviceName + "+" + blockName + "+Polarity";
			string deviceName4 = deviceName + "+" + blockName + "+Meter";
			
			Model_Property groupProp1 = null;
			Model_Property groupProp2 = null;
			Model_Property groupProp3 = null;
			Model_Property groupProp4 = null;
			
			Widget polarityWidget = null;
			
			int groupLevel = 0;
			int groupPolarity = 0;
			int groupMute = 0;
			int groupMeter = 0;
			
			bool widget1AssignmentMade = false;
			bool widget2AssignmentMade = false;
			bool widget3AssignmentMade = false;
			bool widget4AssignmentMade = false;
			
			// E.g. device "Zone+Gonzo1", block "Out1" and formChannelIndex 2 look up
			// "Zone+Gonzo1+Out1+Gain" here and widget group "Output_2" below.
			CreatorProperty nodeProp = IDToNodePropertyTable[deviceName1] as CreatorProperty;
			
			if(nodeProp != null)
			{
				widget1AssignmentMade = true;
				
				groupProp1 = IDToPropertyTable[deviceName1] as Model_Property;
				
				object level = nodeProp.GetValue();
				// Level and meter go through Convert.ToInt16, so they are rounded to whole numbers
				// and must fit in a 16-bit integer.
				groupLevel = System.Convert.ToInt16(level);
			}
			
			if(!usesMixer)
			{	
				nodeProp = IDToNodePropertyTable[deviceName3] as CreatorProperty;			
			
				if(nodeProp != null)
				{
					widget3AssignmentMade = true;
				
					groupProp3 = IDToPropertyTable[deviceName3] as Model_Property;
            	
					object obj = nodeProp.GetValue();
					bool val = System.Convert.ToBoolean(obj);
					
					if(val == false)
					{
						groupPolarity = 0;
					}
					else 
					{
						groupPolarity = 1;
					}
				}	
			}
			
			nodeProp = IDToNodePropertyTable[deviceName2] as CreatorProperty;
			
			if(nodeProp != null)
			{
				widget2AssignmentMade = true;
				
				groupProp2 = IDToPropertyTable[deviceName2] as Model_Property;
			
				object mute = nodeProp.GetValue();
				bool val = System.Convert.ToBoolean(mute);
				
				if(val == false)
				{
					groupMute = 0;
				}
				else 
				{
					groupMute = 1;
				}
			}
			
			nodeProp = IDToNodePropertyTable[deviceName4] as CreatorProperty;
			
			if(nodeProp != null)
			{
				widget4AssignmentMade = true;
	
				groupProp4 = IDToPropertyTable[deviceName4] as Model_Property;
				
				object level = nodeProp.GetValue();
				groupMeter = System.Convert.ToInt16(level);
			}
			
			string panelTemplateOutputChannelString = "Output_" + formChannelIndex;
			Widget w = panel.GetWidgetFromName(panelTemplateOutputChannelString);
			GroupWidget groupWidget = w as GroupWidget;
			
			if(groupWidget != null)
			{
				if(widget1AssignmentMade)
				{
					Widget widget1 = groupWidget.GetWidgetFromName("Gain Slider");
					
					if(widget1 != null)
					{
						AssignPropertyToWidget(deviceName1, widget1);
					}
					
					
					Widget widget1a = groupWidget.GetWidgetFromName("Gain");
					
					if(widget1a != null)
					{
						AssignPropertyToWidget(deviceName1, widget1a);
					}
				}
				
				if(widget2AssignmentMade)
				{
					Widget widget2 = groupWidget.GetWidgetFromName("Mute");
				
					if(widget2 != null)
					{
						AssignPropertyToWidget(deviceName2, widget2);
					}
				}
				
				if(widget3AssignmentMade)
				{
					polarityWidget = groupWidget.GetWidgetFromName("Polarity");
					
					if(polarityWidget != null)
					{
						AssignPropertyToWidget(deviceName3, polarityWidget);
					}
				}
				
				if(usesMixer)
				{
					// no polarity controls
					if(polarityWidget == null)
					{
						// Looked up only when polarity was not bound above; otherwise the widget
						// already found is the one hidden.
						polarityWidget = groupWidget.GetWidgetFromName("Polarity");
					}
					
					if(polarityWidget != null)
					{
						polarityWidget.SetVisibility(false);
					}
				}
				
				if(widget4AssignmentMade)
				{
					// The property based binding to the widget - fader / text ctrl
					Widget levelmeter = groupWidget.GetWidgetFromName("Level Meter");
					if(levelmeter != null)
					{
						AssignPropertyToWidget(deviceName4, levelmeter);
					}
				}
				
				// With the device name the label reads DSP:node, e.g. "Gonzo1:Out1"; without it,
				// the node's Label text is used.
				if (appendDeviceName)
				{
					groupWidget.LabelString = node.OwnerDSP.LabelString + ":" + node.LabelString;
				}
				else
				{
					groupWidget.LabelString = node.Label.Text;
				}
			}
			
			// Overrides because some are hybrid widgets
			
			if(groupProp1 != null)
			{
				groupProp1.Value = groupLevel;
			}
			
			if(groupProp2 != null)
			{
				groupProp2.Value = groupMute;
			}
			
			if(groupProp3 != null)
			{
				groupProp3.Value = groupPolarity;
			}
			
			if(groupProp4 != null)
			{
				groupProp4.Value = groupMeter;
			}
		}

		/*
		* This method is used to remove references from a given panel as an observer on
		* property events that are triggered from within the data model
		*/
		public void UnregisterPanelObject(CP_Object panel)
		{
			// Only panels owned by a Gonzo are unregistered through this path; panels of groups or
			// other owners are left in place.
			CreatorObject obj = PanelToAppObjectTable[panel] as Gonzo;
			
			if(obj == null)
			{
				return;
			}
			
			UnregisterAppObject(obj, panel);	
		}
		
		public void UnregisterAppObject(CreatorObject node)
		{
			// A node without a panel entry is left alone, including any ids it has in the property
			// tables.
			CP_Object panel = AppObjectToPanelTable[node] as CP_Object;
			
			if(null == panel)
			{
				return; 
			}
							
			UnregisterAppObject(node , panel);
		}
			
		/// <summary>
		/// Closes the panel's form, removes every id whose first '+' segment equals the node's
		/// label from all four id tables, then drops the node-panel mappings. For a node labelled
		/// "Zone", "Zone+Gain" and "Zone+Gonzo1+Out1+Gain" go, but "Gonzo1+Out1+Gain" stays. An
		/// owner that is neither AbstractNode nor Group keeps an empty prefix, which matches only
		/// ids beginning with '+'.
		/// </summary>
		public void UnregisterAppObject(CreatorObject node, CP_Object panel)
		{
			if ((panel.Form != null) && (!panel.Form.IsDisposed))
			{
				panel.Form.Dispose();
			}
			
			string prefixMask = "";
			
			if(node is AbstractNode)
			{
				AbstractNode node1 = node as AbstractNode;
				prefixMask = node1.LabelString;	
			}
			else if(node is Group)
			{
				Group node1 = node as Group;
				prefixMask = node1.LabelString;
			}
			
			ArrayList removeList = new ArrayList();
						
			#region RemovePropertyModelEntries
			// perform batched deletion
			// perform delete (important - removing during iteration causes an error)
			// un-register from the model
			
			foreach(object obj in IDToPropertyTable.Keys)
			{
				string str = obj as string;	
				string[] parts = str.Split(new char[]{'+'});
				
				// e.g. Output_3+Gain
				if(parts[0] == prefixMask)
				{
					Model_Property entity = (Model_Property) IDToPropertyTable[obj];
					removeList.Add(entity);
				}  
			}
			
			// RemoveProperty looks the id up in PropertyToIDTable, so these removals must happen
			// before PropertyToIDTable itself is pruned below.
			foreach(Model_Property m in removeList)
			{
				RemoveProperty(m);
			}
			
			removeList.Clear();
			
			ICollection keyCollection = PropertyToIDTable.Keys;
			
			foreach(object obj in keyCollection)
			{
				Model_Property key = obj as Model_Property;	
				object val = PropertyToIDTable[key];
				string id = val as string;
				
				string[] parts = id.Split(new char[]{'+'});	
				
				// e.g. Output-3+Gain
				if(parts[0] == prefixMask)
				{
					removeList.Add(key);
				} 
			}
			
			foreach(Model_Property p in removeList)
			{
				PropertyToIDTable.Remove(p);
			}
			
			removeList.Clear();
			
			keyCollection = IDToNodePropertyTable.Keys;
			
			foreach(object obj in keyCollection)
			{
				string key = obj as string;		
				string[] parts = key.Split(new char[]{'+'});	
				
				if(parts[0] == prefixMask)
				{
					removeList.Add(key);
				}
			}
			
			foreach(string str in removeList)
			{
				IDToNodePropertyTable.Remove(str);
			}
			
			removeList.Clear();
			
			// Remove the old ids so that events are no longer forwarded on OnPropertyChanged
			
			keyCollection = NodePropertyToIDTable.Keys;
			
			// Shrinking the per-property id lists is allowed while enumerating the keys, because
			// the table's key set is not changed until this loop ends.
			foreach(object keyobj in keyCollection)
			{
				CreatorProperty nodeprop = keyobj as CreatorProperty;
				
				object obj = NodePropertyToIDTable[nodeprop];
				ArrayList list = obj as ArrayList;

				// A new list of property ids to removed - which is a subset
				// of the list
				ArrayList removedList = new ArrayList();
			
				foreach(object obj_ in list)
				{
					string str = obj_ as string;		
				
					string[] parts = str.Split(new char[]{'+'});	
				
					if(parts[0] == prefixMask)
					{
						removedList.Add(str);
					}
				}
				
				//  remove the remove list
				
				if(removedList.Count > 0)
				{
					foreach(string str in removedList)
					{
						// removed from the array
						UnassignNodePropertyToID(nodeprop, str);
					}
					
					// The list is now empty remove the key from the
					// dictionary
					if((NodePropertyToIDTable[nodeprop] as ArrayList).Count == 0)
					{
						removeList.Add(nodeprop);
					}
				}
			}
			
			// Only properties left with no ids are unhooked from OnNodePropertyChanged; a property
			// still listed under other ids keeps its subscription.
			foreach(CreatorProperty prop in removeList)
			{
				NodePropertyToIDTable.Remove(prop);
				prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
			}
			
			AppObjectToPanelTable.Remove(node);
			PanelToAppObjectTable.Remove(panel);
			#endregion
		}
		
		/// <summary>
		/// Returns the first registered panel whose name contains panelName. Hashtable order is
		/// unspecified, so when several match, e.g. "Zone" against "Zone Device View" and "Zone2
		/// Device View", which one comes back is not fixed.
		/// </summary>
		private CP_Object GetPanelFromID(string panelName)
		{
			ICollection keys = PanelToAppObjectTable.Keys;
		
			foreach(object obj in keys)
			{
				CP_Object panel = obj as CP_Object;
				
				if( (panel != null) && (panel.Name.Contains(panelName)))
				{
					return panel;
				}
			}
			
			return null;
		}
		
		/*
		* UnregisterNodeObject
		* Splitting an id on '+' gives the AbstractNode's label string
		* as the second element
		*/

		// Remove ALL the properties on this node from the model
		public void UnregisterNodeObject(AbstractNode node)
		{
			// Same four-table cleanup as UnregisterAppObject but matching the second '+' segment,
			// with no forms or panel mappings touched. For node "Gonzo1", "Zone+Gonzo1+Out1+Gain"
			// is removed while "Gonzo1+Out1+Gain" and "Zone+Gain" are kept. Every id in the tables
			// needs at least one '+' here, since parts[1] is read unconditionally.
			string prefixMask = node.LabelString;
			
			ArrayList removeList = new ArrayList();
						
			#region RemovePropertyModelEntries
			// perform batched deletion
			// perform delete (important - removing during iteration causes an error)
			// un-register from the model
			
			foreach(object obj in IDToPropertyTable.Keys)
			{
				string str = obj as string;	
				string[] parts = str.Split(new char[]{'+'});
				
				if(parts[1] == prefixMask)
				{
					Model_Property entity = (Model_Property) IDToPropertyTable[obj];
					removeList.Add(entity);
				}  
			}
			
			foreach(Model_Property m in removeList)
			{
				RemoveProperty(m);
			}
			
			removeList.Clear();
			
			ICollection keyCollection = PropertyToIDTable.Keys;
			
			foreach(object obj in keyCollection)
			{
				Model_Property key = obj as Model_Property;	
				object val = PropertyToIDTable[key];
				string id = val as string;
				
				string[] parts = id.Split(new char[]{'+'});	
				
				if(parts[1] == prefixMask)
				{
					removeList.Add(key);
				} 
			}
			
			foreach(Model_Property p in removeList)
			{
				PropertyToIDTable.Remove(p);
			}
			
			removeList.Clear();
			
			keyCollection = IDToNodePropertyTable.Keys;
			
			foreach(object obj in keyCollection)
			{
				string key = obj as string;		
				string[] parts = key.Split(new char[]{'+'});	
				
				if(parts[1] == prefixMask)
				{
					removeList.Add(key);
				}
			}
			
			foreach(string str in removeList)
			{
				IDToNodePropertyTable.Remove(str);
			}
			
			removeList.Clear();
			
			// Remove the old ids so that events are no longer forwarded on OnPropertyChanged
			
			keyCollection = NodePropertyToIDTable.Keys;
			
			foreach(object keyobj in keyCollection)
			{
				CreatorProperty nodeprop = keyobj as CreatorProperty;
				
				object obj = NodePropertyToIDTable[nodeprop];
				ArrayList list = obj as ArrayList;

				// A new list of property ids to removed - which is a subset
				// of the list
				ArrayList removedList = new ArrayList();
			
				foreach(object obj_ in list)
				{
					string str = obj_ as string;		
				
					string[] parts = str.Split(new char[]{'+'});	
				
					if(parts[1] == prefixMask)
					{
						removedList.Add(str);
					}
				}
				
				//  remove the remove list
				
				if(removedList.Count > 0)
				{
					foreach(string str in removedList)
					{
						// removed from the array
						UnassignNodePropertyToID(nodeprop, str);
					}
					
					// The list is now empty remove the key from the
					// dictionary
					if((NodePropertyToIDTable[nodeprop] as ArrayList).Count == 0)
					{
						removeList.Add(nodeprop);
					}
				}
			}
			
			foreach(CreatorProperty prop in removeList)
			{
				NodePropertyToIDTable.Remove(prop);
				prop.ValueChanged -= new CreatorPropertyEventHandler(OnNodePropertyChanged);
			}
			#endregion
		}
	
		/// <summary>
		/// Removes one occurrence of widget from the id's list; an unknown id is ignored. The
		/// widget's own ModelPropertyID is left as it was.
		/// </summary>
		public void UnassignPropertyToWidget(string ModelPropertyID,  Widget widget)
		{	
			if(IDToWidgetListTable[ModelPropertyID] == null)
			{
				return;
			}
			
			object obj = IDToWidgetListTable[ModelPropertyID];
			ArrayList list = obj as ArrayList;
			
			list.Remove(widget);
		}
	
		private void InitializeModel() 
		{
			// Make sure the handler is registered only once
			IDEForm.Instance.NodeRemoved -= new GraphDocEventHandler(OnNodeRemoved);
			IDEForm.Instance.NodeRemoved += new GraphDocEventHandler(OnNodeRemoved);
		}
	
		/// <summary>
		/// Only NetworkNode removals are handled: their ids are dropped by second segment through
		/// UnregisterNodeObject, and any open panel of the node is not closed here.
		/// </summary>
		private void OnNodeRemoved(object sender, GraphDocEventArgs args) 
		{

			if(args == null || args.Node == null)
			{
				return;
			}

			AbstractNode node = args.Node;

			if (node == null)
			{
				return;
			}
			
			if (!(node is NetworkNode)) 
			{
				return;
			}
			
			UnregisterNodeObject(node);
		}
		
		/// <summary>
		/// Seeds fixed sample ids with value 0 and four parameter sets whose Value is a Hashtable
		/// from Model_Property to the value to apply. The locals are reused, so every set refers to
		/// the last three properties made, the "Gonzo1+OutGain2" gain, mute and polarity. Reset
		/// puts all three to 0, Medium and Low set the gain to -1000 and -2000, and Off sets mute
		/// to 1.
		/// </summary>
		public void BootstrapProperties() 
		{
			Model_Property property;
			string deviceName;
			
			// set up properties for the Fixed Control Panel
			property = new Model_Property();
			
			deviceName = "DeviceName+BlockName+Gain";
			// PropertyToIDTable must hold the id before AddProperty, which reads it from there.
			PropertyToIDTable.Add(property, deviceName);
			property.Value = 0;
			AddProperty(property);

			Model_Property property1 = new Model_Property();
			
			deviceName = "DeviceName+BlockName+Mute";
			PropertyToIDTable.Add(property1, deviceName);
			property1.Value = 0;
			AddProperty(property1);
		
			Model_Property property2 = new Model_Property();
			
			deviceName = "DeviceName+BlockName+Polarity";
			PropertyToIDTable.Add(property2, deviceName);
			property2.Value = 0;
			AddProperty(property2);
			
			// set up properties for the Gonzo Control Panel
			property = new Model_Property();
			deviceName = "Gonzo1+OutGain1+Gain";
			PropertyToIDTable.Add(property, deviceName);
			property.Value = 0;
			AddProperty(property);
			
			property1 = new Model_Property();
			deviceName = "Gonzo1+OutGain1+Mute";
			PropertyToIDTable.Add(property1, deviceName);
			property1.Value = 0;
			AddProperty(property1);
			
			property2 = new Model_Property();
			deviceName = "Gonzo1+OutGain1+Polarity";
			PropertyToIDTable.Add(property2, deviceName);
			property2.Value = 0;
			AddProperty(property2);
		
			property  = new Model_Property();
			deviceName = "Gonzo1+OutGain2+Gain";
			PropertyToIDTable.Add(property, deviceName);
			property.Value = 0;
			AddProperty(property);
			
			property1 = new Model_Property();
			deviceName = "Gonzo1+OutGain2+Mute";
			PropertyToIDTable.Add(property1, deviceName);
			property1.Value = 0;
			AddProperty(property1);
			
			property2 = new Model_Property();
			deviceName = "Gonzo1+OutGain2+Polarity";
			PropertyToIDTable.Add(property2, deviceName);
			property2.Value = 0;
			AddProperty(property2);
			
			/* Associate with properties for Parameter Sets */
			
			Model_Property pset1 = new Model_Property();
			// Parameter-set properties also get PropertyIdentifier set, which the sample
			// properties above do not.
			pset1.PropertyIdentifier = "ParameterSet+Reset";
			PropertyToIDTable.Add(pset1, pset1.PropertyIdentifier);
			
			Hashtable setting1 = new Hashtable();
			setting1.Add(property2, 0);
			setting1.Add(property1, 0);
			setting1.Add(property, 0);
			pset1.Value = setting1;

			AddProperty(pset1);
			
			Model_Property pset2 = new Model_Property();
			pset2.PropertyIdentifier = "ParameterSet+Medium";
			PropertyToIDTable.Add(pset2, pset2.PropertyIdentifier);
			
			Hashtable setting2 = new Hashtable();
			setting2.Add(property2, 0);
			setting2.Add(property1, 0);
			setting2.Add(property, -1000);
			pset2.Value = setting2;
			
			AddProperty(pset2);
			
			Model_Property pset3 = new Model_Property();
			pset3.PropertyIdentifier = "ParameterSet+Low";
			PropertyToIDTable.Add(pset3, pset3.PropertyIdentifier);
			
			Hashtable setting3 = new Hashtable();
			setting3.Add(property2, 0);
			setting3.Add(property1, 0);
			setting3.Add(property, -2000);
			pset3.Value = setting3;
			
			AddProperty(pset3);
			
			Model_Property pset4 = new Model_Property();
			pset4.PropertyIdentifier = "ParameterSet+Off";
			PropertyToIDTable.Add(pset4, pset4.PropertyIdentifier);
			
			Hashtable setting4 = new Hashtable();
			setting4.Add(property2, 0);
			setting4.Add(property1, 1);
			setting4.Add(property, 0);
			pset4.Value = setting4;
			
			AddProperty(pset4);
		}
		
		/// <summary>
		/// Registers a property under the id already stored for it in PropertyToIDTable, subscribes
		/// OnPropertyChanged and raises ModelPropertyAdded. A property whose id is already
		/// registered is ignored: no subscription and no event, so a second property for the same
		/// id never reaches the widgets.
		/// </summary>
		public void AddProperty(Model_Property property)
		{
		   	string deviceName = PropertyToIDTable[property] as string;
			
			if(IDToPropertyTable.ContainsKey(deviceName))
			{
				return;
			}
			
			IDToPropertyTable.Add(deviceName, property);
			
			property.PropertyChanged += new EventHandler(OnPropertyChanged);
			
			if(ModelPropertyAdded != null)
			{
				ModelPropertyAdded(this, new ModelPropertyEventArgs(property));
			}
		}
		
		/// <summary>
		/// Drops the id's property and widget list but leaves the PropertyToIDTable entry and the
		/// widgets' ModelPropertyID in place; the unregister methods prune PropertyToIDTable
		/// separately.
		/// </summary>
		public void RemoveProperty(Model_Property property)
		{
		   string deviceName = PropertyToIDTable[property] as string;
			
			if(IDToPropertyTable.ContainsKey(deviceName))
			{
				IDToPropertyTable.Remove(deviceName);
			}
			
			if(IDToWidgetListTable.ContainsKey(deviceName))
			{
				IDToWidgetListTable.Remove(deviceName);
			}
		}

		/// <summary>
		/// Copies the panel's channel count into the owning GroupPanelNode's "channelsUsed"
		/// property; OnNodePropertyChanged handles the reverse direction for ids containing
		/// "+NumChannels". The direct cast expects the panel to belong to a GroupPanelNode or to be
		/// unregistered.
		/// </summary>
		public void OnNumChammelsChanged(object sender, EventArgs e)
		{
			CP_Object panel = sender as CP_Object; 
			
			GroupPanelNode panelObject = (GroupPanelNode) PanelToAppObjectTable[panel];
			if(panelObject == null)
			{
				return;
			}
					
			CreatorProperty prop = panelObject.GetProperty("channelsUsed");
			
			if(prop == null)
			{
				return;
			}
			
			FixedPanel fixedPanel = panel as FixedPanel;
			if(fixedPanel == null)
			{
				return;
			}
			
			prop.SetValue(fixedPanel.NumChannels);
		}
		
		/// <summary>
		/// Same as OnNumChammelsChanged, for the parameter-set count and the "psetsUsed" property.
		/// </summary>
		public void OnNumPSetsChanged(object sender, EventArgs e)
		{
			CP_Object panel = sender as CP_Object; 
			
			GroupPanelNode panelObject = (GroupPanelNode) PanelToAppObjectTable[panel];
			if(panelObject == null)
			{
				return;
			}
					
			CreatorProperty prop = panelObject.GetProperty("psetsUsed");
			
			if(prop == null)
			{
				return;
			}
			
			FixedPanel fixedPanel = panel as FixedPanel;
			if(fixedPanel == null)
			{
				return;
			}
			
			prop.SetValue(fixedPanel.NumParamSets);
		}		
	
		/// <summary>
		/// Takes a value coming from a widget. Parameter-set Model_Properties apply every stored
		/// value and ignore value; other properties take value as a double unless it equals the
		/// current one, which ends the round trip through OnPropertyChanged and
		/// OnNodePropertyChanged.
		/// </summary>
		public void SetPropertyValue(string ModelPropertyID, object value)
		{
			object obj = IDToPropertyTable[ModelPropertyID];
		
			if(obj == null) 
			{
				// Parameter set ids (Group+PSet_1 e.g.) are only held in the node property table
				if(ModelPropertyID.Contains("PSet_"))
				{
					CreatorProperty prop = IDToNodePropertyTable[ModelPropertyID] as CreatorProperty;
					
					if (prop == null)
					{
						return;
					}
					
					// A stored key of 0 or less recalls nothing; the direct int cast expects the
					// property to hold an int.
					int PrimaryKey = (int) prop.GetValue();
					
					if(PrimaryKey >  0) {
						// Recalled from the panel, not reported by a DSP.
						IDEForm.Instance.RecallParameterSet(PrimaryKey, false);
					}
				}
				return;
			}
			
			Model_Property faderProperty = obj as Model_Property;
			
			// E.g. SetPropertyValue("ParameterSet+Low", x) sets "Gonzo1+OutGain2+Gain" to -2000
			// and its mute and polarity to 0, whatever x is.
			if(faderProperty.Value is Hashtable)
			{
				Hashtable ht = faderProperty.Value as Hashtable;
				int count = ht.Count;
				
				ICollection keys = ht.Keys;
				foreach(object item in keys)
				{
					Model_Property prop = item as Model_Property;	
					prop.Value = ht[prop];
				}
			}
			else
			{
				// Both sides are compared as doubles, so a mute widget sending 1 while the model
				// holds 0 stores 1.0, and OnPropertyChanged turns that into true for a Boolean
				// node property. A null value converts to 0.
				double dvalue = System.Convert.ToDouble(value);
				double modelValue = System.Convert.ToDouble(faderProperty.Value);
				
				if(modelValue == dvalue)
				{
					// don't bother because input source and
					// output sources are equal if the model
					// update again we will go into 
					// a property model loop
					return;
				}
				
				faderProperty.Value = dvalue;
			}
		}
	
		/// <summary>
		/// Every assignment raises DesignModeChanged, even when the value does not change.
		/// </summary>
		public bool DesignMode
		{
			get { return _designMode; }
			set 
			{ 
				_designMode = value; 
				
				if(DesignModeChanged != null)
				{
					DesignModeChanged(this, new EventArgs());
				}
			}
		}
		
		public bool SnapToGrid
		{
			get { return _snapToGrid; }
			set
			{
				_snapToGrid = value;
			}
		}
		
		/// <summary>
		/// Pushes a changed model value to every widget bound to its id and then to the node
		/// property stored under the same id. An id with no widget list stops here, so such a model
		/// property never writes back to its node. Write-back is also skipped when the id's only
		/// widget is a read-only text box.
		/// </summary>
		private void OnPropertyChanged(object sender, EventArgs args)
		{
			// sender is a Model Store Property
			
			if(sender == null)
			{
				return;
			}
			
			Model_Property property = sender as Model_Property;
			
			string ModelPropertyID = PropertyToIDTable[property] as string;

			if(IDToWidgetListTable[ModelPropertyID] == null)
			{
				return;
			}
			
			object obj = IDToWidgetListTable[ModelPropertyID];
			
			ArrayList list = obj as ArrayList;
			
			bool textBoxWidgetEditable = true;

			// This code piece is responsible for updating the bound widgets
			// with the updated property value
			
			foreach(object item in list)
			{
				Widget w = item as Widget; 
				
				w.SetControlValue(property.Value);
				
				if(w is TextBoxWidget)
				{
					// Holds the flag of the last text box in the list; it only matters when the
					// list has exactly one widget.
					textBoxWidgetEditable = (w as TextBoxWidget).IsUserModifyable;
				}
			}

			if(!textBoxWidgetEditable && (list.Count == 1))
			{
				return;
			}
			
			CreatorProperty prop = IDToNodePropertyTable[ModelPropertyID] as CreatorProperty;
			
			// A node property typed Boolean gets the model's numeric value converted, e.g. 1.0
			// gives true; other type mismatches pass the value through unchanged.
			if(property.Value.GetType() != prop.PropertyType)
			{
				if(prop.PropertyType.Name == "Boolean")
				{
					bool val = System.Convert.ToBoolean(property.Value);
					prop.SetValue(val);	
					
					return;
				}
			}
			
			prop.SetValue(property.Value);
		}
	
		/// <summary>
		/// Copies a node property's new value into each model property listed for it, which in turn
		/// drives OnPropertyChanged. Ids with no Model_Property are control ids: "+NumChannels" and
		/// "+NumPSets" set the owning panel's channel or parameter-set count, and any such id,
		/// parameter-set ids included, returns at once, so ids later in the list are not visited.
		/// </summary>
		private void OnNodePropertyChanged(object sender, EventArgs args) {
			if(sender == null) {
				return;
			}
			
			CreatorProperty prop = sender as CreatorProperty;
			
			if(!NodePropertyToIDTable.ContainsKey(prop)) {
				return;
			}

			object obj = NodePropertyToIDTable[prop];
			
			ArrayList list = obj as ArrayList;
			
			foreach(string id in list)
			{
				Model_Property temp = IDToPropertyTable[id] as Model_Property;

				if (temp == null)
				{
					if (id.Contains("+NumChannels"))
					{
						// The property's owner is expected to be a GroupPanelNode with a
						// registered panel; otherwise nothing changes.
						GroupPanelNode panelNodeNumChannel = prop.OwnerObject as GroupPanelNode;
						if (!AppObjectToPanelTable.ContainsKey(panelNodeNumChannel))
						{
							return;
						}

						FixedPanel fixedPanel1 = (FixedPanel)AppObjectToPanelTable[panelNodeNumChannel];
						if (fixedPanel1 == null)
						{
							return;
						}
						fixedPanel1.NumChannels = (int)prop.GetValue();
					}
					else if (id.Contains("+NumPSets"))
					{
						GroupPanelNode panelNodePSets = prop.OwnerObject as GroupPanelNode;
						if (!AppObjectToPanelTable.ContainsKey(panelNodePSets))
						{
							return;
						}

						FixedPanel fixedPanel2 = (FixedPanel)AppObjectToPanelTable[panelNodePSets];
						if (fixedPanel2 == null)
						{
							return;
						}
						fixedPanel2.NumParamSets = (int)prop.GetValue();
					}
					return;
				}

				temp.Value = prop.GetValue();
			}
		}
		
		/// <summary>
		/// Right-pads with spaces to at least 40 characters for Dump's columns; longer strings come
		/// back unchanged.
		/// </summary>
		private string pad30(string str)
		{
			string ret = str;
			
			while(ret.Length < 40) 
			{
				ret += " ";
			}
			
			return ret;
		}

		//DEBUG:
		public static CreatorPropertyComparator CreatorPropertyComp = new CreatorPropertyComparator();
		/// <summary>
		/// These comparators order the PropertyToIDTable and NodePropertyToIDTable keys for Dump.
		/// </summary>
		public static Model_PropertyComparator Model_PropertyComp = new Model_PropertyComparator();
		public static WidgetComparator WidgetComp = new WidgetComparator();
	
		/*
		* Dump
		* Shows the contents of the model tables in a debug window
		*/
		public void Dump()
		{
			// Writes every table to a new DebugWindow, with string-keyed tables sorted by id and
			// object-keyed ones sorted by the comparators above.
			DebugWindow debugWindow = new DebugWindow();
			System.Drawing.Font font = new System.Drawing.Font("Ariel", 12);
			debugWindow.SetFont(font);
			debugWindow.DebugString = "";
			debugWindow.Text += " [\"Model_Facade Property - Widget Tables\"]";
			
			// Operate on the AppObjectToPanelTable
			debugWindow.DebugString += "\r\n\r\n[\"AppObjectToPanelTable\"]\r\n\r\n";
			ICollection cols1 = AppObjectToPanelTable.Keys;
			
			Int32 counter = 1;
			
			foreach(object obj in cols1)
			{
				CreatorObject appObj = obj as CreatorObject;
				CP_Object panelObj = AppObjectToPanelTable[appObj] as CP_Object;
				
				debugWindow.DebugString = debugWindow.DebugString
					+ "\t[" + (counter++)
					+ "]\t" + pad30(appObj.LabelString)
					+ "\t" + panelObj.Name + "\r\n";
			}
			
			debugWindow.DebugString += "\r\n\r\n[\"PanelToAppObjectTable\"]\r\n\r\n";
			
			// Operate on the PanelToAppObjectTable
			cols1 = PanelToAppObjectTable.Keys;
			counter = 1;
			
			foreach(object obj in cols1)
			{
				CP_Object panelObj = obj as CP_Object;
				CreatorObject appObj = PanelToAppObjectTable[panelObj] as CreatorObject;
				
				debugWindow.DebugString = debugWindow.DebugString
					+ "\t[" + (counter++)
					+ "]\t" + pad30(panelObj.Name)
					+ "\t" + appObj.LabelString + "\r\n";
			}

			debugWindow.DebugString += "\r\n\r\n[\"IDToPropertyTable\"]\r\n\r\n";
			ICollection cols = IDToPropertyTable.Keys;
			
			// create a local and copy the hashtable since we can't sort directly				
			
			string[] temp = new string[cols.Count];
			{
				Int32 i = 0;
				
				foreach(object obj in cols) 
				{
					temp[i++] = obj as string;
				}
			}
			
			Array.Sort(temp);
			
			foreach(object obj in temp) 
			{
				string key = obj as string;	
				
				Model_Property value = IDToPropertyTable[key] as Model_Property;

				if(value.Value is Hashtable) 
				{
					Hashtable ht = value.Value as Hashtable;
					int count = ht.Count;
					
					ICollection keys = ht.Keys;
					debugWindow.DebugString += "\r\n" + key + "\r\n";
					
					counter = 1;
					
					foreach(object item in keys)
					{
						Model_Property prop = item as Model_Property;	
						prop.Value = ht[prop];
						
						string id = PropertyToIDTable[prop] as string;
		
						debugWindow.DebugString = debugWindow.DebugString
							+ "\t[" + (counter++)
							+ "]\t" + pad30(id)
							+ "\t" + prop.Value + "\r\n";
					}				
				}
				else 
				{
					if(value.Value == null)
					{
						debugWindow.DebugString = debugWindow.DebugString
						 + "\t" + pad30(key) + "\tUndefined\r\n";
					}
					else
					{
						debugWindow.DebugString = debugWindow.DebugString
						 + "\t" + pad30(key) + "\t" + value.Value + "\r\n";
					}
				}
			}	
			
			debugWindow.DebugString += "\r\n\r\n[\"PropertyToIDTable\"]\r\n\r\n";
			
			// Operate on the PropertyToIDTable
			ICollection cols11 = PropertyToIDTable.Keys;

			Model_Property[] keys11 = new Model_Property[cols11.Count];
			
			Int32 j = 0;
			
			foreach(object item in cols11)
			{
				keys11[j++] = (Model_Property) item;
			}

			Array.Sort(keys11, Model_Facade.Model_PropertyComp);
			
			foreach(object item in keys11) 
			{
				Model_Property entity = item as Model_Property;
				
				object obj = PropertyToIDTable[entity];
				
				string str = obj as string;
		
				debugWindow.DebugString = debugWindow.DebugString
				 + "\t" + pad30(entity.PropertyIdentifier) + "\t" + str + "\r\n";
			}


			debugWindow.DebugString += "\r\n\r\n[\"IDToNodePropertyTable\"]\r\n\r\n";
			
			// Operate on the IDToNodePropertyTable
			ICollection cols22 = IDToNodePropertyTable.Keys;

			temp = new string[cols22.Count];
			
			{
				Int32 k = 0;
				
				foreach(object obj in cols22) 
				{
					temp[k++] = obj as string;
				}
			}
			
			Array.Sort(temp);
									
			foreach(object item in temp) 
			{
				string id = item as string;
			
				CreatorProperty nodeProperty = IDToNodePropertyTable[id] as CreatorProperty;
		
				debugWindow.DebugString = debugWindow.DebugString
				 + "\t" + pad30(id) + "\t" + nodeProperty.DisplayName + "\r\n";
			}


			debugWindow.DebugString += "\r\n\r\n[\"NodePropertyToIDTable\"]\r\n\r\n";
			
			// Operate on the NodePropertyToIDTable
			ICollection cols33 = NodePropertyToIDTable.Keys;
			
			CreatorProperty[] keys33 = new CreatorProperty[cols33.Count];
			
			{
				Int32 l = 0;
				
				foreach(object obj in cols33) 
				{
					keys33[l++] = (CreatorProperty) obj;
				}
			}
			
			Array.Sort(keys33, Model_Facade.CreatorPropertyComp);
			
			foreach(object item in keys33) 
			{
				CreatorProperty prop = item as CreatorProperty;
				
				object ids = NodePropertyToIDTable[prop];
				
				debugWindow.DebugString = debugWindow.DebugString + "\r\n\t" + prop.DisplayName + "\r\n";
				
				ArrayList list = ids as ArrayList;
				
				for(int i = 0; i < list.Count; i++)
				{
					string str = (string) list[i];
					debugWindow.DebugString = debugWindow.DebugString + "\t[" + (i +1) + "]\t" + str + "\r\n";
				}
			}


			debugWindow.DebugString += "\r\n\r\n[\"IDToWidgetListTable\"]\r\n\r\n";
			
			// Operate on the IDToWidgetListTable
			ICollection cols44 = IDToWidgetListTable.Keys;
			
			temp = new string[cols44.Count];
			
			{
				Int32 l = 0;
				
				foreach(object obj in cols44) 
				{
					temp[l++] = obj as string;
				}
			}
			
			Array.Sort(temp);
			
			foreach(object item in temp) 
			{
				string key = item as string;
				object widgets = IDToWidgetListTable[key];
				
				debugWindow.DebugString = debugWindow.DebugString + "\r\n\t" + key + "\r\n";
				
				ArrayList list = widgets as ArrayList;
				
				for(int i = 0; i < list.Count; i++)
				{
					Widget w = (Widget) list[i];
					debugWindow.DebugString = debugWindow.DebugString + "\t[" + (i +1) + "]\t" + pad30(w.GivenName) + "\t" + pad30(w.ModelPropertyID) + "\r\n";
				}
			}
					
			debugWindow.Show();			
		}	
		
		/// <summary>
		/// Id to Model_Property; filled only by AddProperty, and an id must be here before
		/// AssignPropertyToWidget accepts it.
		/// </summary>
		private Hashtable IDToPropertyTable = new Hashtable();		
		/// <summary>
		/// Id to ArrayList of bound widgets in binding order; OnPropertyChanged updates them in
		/// that order.
		/// </summary>
		private Hashtable IDToWidgetListTable = new Hashtable();
		/// <summary>
		/// App object to its CP_Object panel, kept in step with PanelToAppObjectTable by
		/// RegisterAppObject and UnregisterAppObject.
		/// </summary>
		private Hashtable AppObjectToPanelTable = new Hashtable();
		/// <summary>
		/// Panel to its owner; the Is...Panel checks and the panel event handlers read the owner's
		/// type from here.
		/// </summary>
		private Hashtable PanelToAppObjectTable = new Hashtable();
		/// <summary>
		/// Model_Property to its id, the reverse of IDToPropertyTable; entries are written before
		/// AddProperty and outlive RemoveProperty.
		/// </summary>
		private Hashtable PropertyToIDTable = new Hashtable();
		/// <summary>
		/// Id to the one node property that receives write-backs from OnPropertyChanged; a later
		/// link for the same id replaces the earlier one.
		/// </summary>
		private Hashtable IDToNodePropertyTable = new Hashtable();
		/// <summary>
		/// Node property to ArrayList of the ids it feeds in OnNodePropertyChanged; unregistering
		/// removes a key, and detaches its handler, once its list empties.
		/// </summary>
		private Hashtable NodePropertyToIDTable = new Hashtable();
		
		private bool _designMode;
		private bool _snapToGrid = true;

		/// <summary>
		/// Created on first read of Instance.
		/// </summary>
		private static Model_Facade _instance = null;
	}
}
