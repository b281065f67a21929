/*
 * Represents one custom control panel in the project tree: it names itself from Index, lists child
 * AbstractNodes as tree children, offers a Delete context menu and opens a CustomViewWindow tab on
 * request. When saving, Serialize writes the control currently active in CustomProperties as a
 * ctrl element with one channel element per child control. When loading, it collects the channel
 * attributes as strings into CtrlList, keyed ctrl plus the channel index. MakeView creates the
 * window once and adds a GroupBox per CtrlList entry, so CtrlList must be loaded before the view
 * is made; DisplayView needs a window that MakeView created.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.View;
using Norvivex.Creator.Nodes;
using System.Xml;

namespace Norvivex.Creator.Customs
{
	public class Custom : IContextMenu, ManagedObject
	{
		/// <summary>
		/// Derived from Index, so a panel whose Index was never set reads as Custom Control Panel
		/// -1.
		/// </summary>
		public String Name
		{
			get { return "Custom Control Panel " + Index.ToString(); }
		}

		private int index = -1;
		public int Index
		{
			get 
			{
				return index;
			}
			set
			{
				index = value;
			}

		}

		/// <summary>
		/// Filled by the reader branch of Serialize: each key is ctrl plus a channel index, and
		/// each value is a SortedList of that channel's attribute strings.
		/// </summary>
		private SortedList ctrlList = new SortedList();
		public SortedList CtrlList
		{
			get 
			{
				return ctrlList;
			}
			set
			{
				ctrlList = value;
			}
		}

		private ArrayList nodes = new ArrayList();
		/// <summary>
		/// Returns a new array on each call, so changing it leaves the stored list alone; ToArray
		/// throws if the list holds anything that is not an AbstractNode.
		/// </summary>
		public AbstractNode[] Nodes
		{ 
			get 
			{
				return (AbstractNode[])nodes.ToArray(typeof(AbstractNode));	
			
			} 
		} 

		/// <summary>
		/// The panel's view window; it is null until MakeView runs and is reused by later calls
		/// while it is not disposed.
		/// </summary>
		private GraphViewWindow form = null;

		private GroupBox grpBox = null;

		public Custom()
		{

		}
		public static Custom CreateInstance()
		{
			Custom item = new Custom();
			return item;
		}

		/// <summary>
		/// Chooses a direction from the serializer: an XmlTextWriter means save and an
		/// XmlTextReader means load, while string writers and readers do nothing.
		/// </summary>
		public virtual void Serialize(CreatorSerializer serializer)
		{

			if(serializer.Writer is XmlTextWriter)
			{
				XmlTextWriter writer = (XmlTextWriter)serializer.Writer;
				// What is saved is the control currently selected in the shared CustomProperties,
				// and only when it lies on this panel's view; otherwise no ctrl element is written.
				CustomProperties cp = CustomProperties.GetInstance();
				writer.WriteStartElement("custom");
				{
					//ふさわしくないかも。
					Control ctrl = cp.ActiveCtrl;
					if(ctrl != null && form != null && form.Contains(ctrl))
					{
					writer.WriteStartElement("ctrl");
					// The ctrl element always gets index 0, since there is at most one per custom
					// element; its children get their own indices below.
					writer.WriteAttributeString("index", "0");
					writer.WriteAttributeString("text", ctrl.Text);
					writer.WriteAttributeString("left", XmlConvert.ToString(ctrl.Left));
					writer.WriteAttributeString("top", XmlConvert.ToString(ctrl.Top));
					writer.WriteAttributeString("width", XmlConvert.ToString(ctrl.Width));
					writer.WriteAttributeString("height", XmlConvert.ToString(ctrl.Height));
					// Colors and the font are stored as their ToString text, and the reader keeps
					// them as strings rather than converting them back.
					writer.WriteAttributeString("forecolor", ctrl.ForeColor.ToString());
					writer.WriteAttributeString("backcolor", ctrl.BackColor.ToString());
					writer.WriteAttributeString("font", ctrl.Font.ToString());
					writer.WriteAttributeString("enabled", XmlConvert.ToString(ctrl.Enabled));

					// Each direct child control, such as a radio button of a GroupBox, becomes a
					// channel element indexed by its position in Controls.
					for(int i=0; i<ctrl.Controls.Count; ++i)
					{
						Control subCtrl = ctrl.Controls[i];
						writer.WriteStartElement("channel");
						writer.WriteAttributeString("index", XmlConvert.ToString(i));
						writer.WriteAttributeString("text", subCtrl.Text);
						writer.WriteAttributeString("left", XmlConvert.ToString(subCtrl.Left));
						writer.WriteAttributeString("top", XmlConvert.ToString(subCtrl.Top));
						writer.WriteAttributeString("width", XmlConvert.ToString(subCtrl.Width)); 
						writer.WriteAttributeString("height", XmlConvert.ToString(subCtrl.Height));
						writer.WriteAttributeString("forecolor", subCtrl.ForeColor.ToString());
						writer.WriteAttributeString("backcolor", subCtrl.BackColor.ToString());
						writer.WriteAttributeString("font", subCtrl.Font.ToString());
						writer.WriteAttributeString("enabled", XmlConvert.ToString(subCtrl.Enabled));
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					}
				}
				// Closes the custom element, which is written even when no ctrl element is
				// included.
				writer.WriteEndElement();
			}
			else if(serializer.Reader is XmlTextReader)
			{
				// After DeserializeObject, elements are read in order until an end tag named node,
				// which returns from the method; if the reader runs out first, the loop simply
				// ends.
				XmlTextReader reader = (XmlTextReader)serializer.Reader;

				// whether I am an empty element
				serializer.DeserializeObject(this);

					//--------------------------------
					// wind the reader
					//--------------------------------
				while(reader.Read()) 
				{
					switch(reader.NodeType) 
					{
						case XmlNodeType.Element:
							if(!serializer.IsEmpty)
							{
								// The ctrl element itself is skipped; only its channel children
								// carry data here.
								if(reader.Name == "ctrl")
								{
								}
								else if(reader.Name == "channel")
								{
									SortedList tmpList = new SortedList();
									string channel_index = (string)serializer.ReadValue(reader, "index", typeof(string), null);
									tmpList.Add("text", (string)serializer.ReadValue(reader, "text", typeof(string), null));
									tmpList.Add("left", (string)serializer.ReadValue(reader, "left", typeof(string), null));
									tmpList.Add("top", (string)serializer.ReadValue(reader, "top", typeof(string), null));
									tmpList.Add("width", (string)serializer.ReadValue(reader, "width", typeof(string), null));
									tmpList.Add("height", (string)serializer.ReadValue(reader, "height", typeof(string), null));
									tmpList.Add("forecolor", (string)serializer.ReadValue(reader, "forecolor", typeof(string), null));
									tmpList.Add("backcolor", (string)serializer.ReadValue(reader, "backcolor", typeof(string), null));
									tmpList.Add("font", (string)serializer.ReadValue(reader, "font", typeof(string), null));
									tmpList.Add("enabled", (string)serializer.ReadValue(reader, "enabled", typeof(string), null));
									// SortedList.Add throws on a key that already exists, so two
									// channel elements with the same index in one read fail.
									ctrlList.Add("ctrl" + channel_index, tmpList);
										
								}
								else 
								{    // invoke user defined element loader
									// Any other element name is passed to the serializer's loader
									// hook together with this panel.
									serializer.InvokeLoader(this);
								}
							}
							break;

						case XmlNodeType.EndElement:
							if(reader.Name == "node")
							{
								return;
							}
							break;
						default:
							break;
					}
				}
			}
			else if(serializer.Writer is System.IO.StringWriter)
			{
			}
			else if(serializer.Reader is System.IO.StringReader)
			{
			}
		}
		#region Request Methods
		/// <summary>
		/// Handler for the add-new request; it only builds the view or reuses the existing one.
		/// </summary>
		public void OnAddNewRequest(object sender, System.EventArgs e)
		{
			this.MakeView();
		}

		#endregion

		//Not Proper in this class
		#region ManagedObject

		public void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
		{

		}

		public void OnObjectChildDoublClick(Control frame, ManagedObjectContainer item,
											ManagedTreeNode[] children)
		{
		}

		/// <summary>
		/// Selecting the tree item shows this panel in the IDE properties panel.
		/// </summary>
		public void OnObjectSelect(Control frame, ManagedObjectContainer item)
		{
			IDEForm.App.PropertiesPanel.ShowManagedObject(this);
		}

		public void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
		}

		public ManagedTreeNode GetTreeList(PropertyModel prop)
		{
			// The panel node's Tag is its Index and each child's Tag is its node's PartID; the
			// child nodes have their context menu turned off.
			ManagedTreeNode node = new ManagedTreeNode("Custom "+this.Index+": "+Name, null, this);
			node.Tag = this.Index;
			AbstractNode[] anode = this.Nodes;
			for(int i=0; i<anode.Length; ++i)
			{
				ManagedTreeNode childnode = anode[i].GetTreeList(prop);
				childnode.SupportsContextMenu = false;
				childnode.Tag = anode[i].PartID;
				node.Nodes.Add(childnode);
			}
			return node;
		}

		public void OnDropObject(Control frame, ManagedObjectContainer item,
								 ManagedObject droppedObj)
		{
		}

		public void UpdateDefaultTreeOnObjectChange
			(ManagedTreeNode targetTree, ManagedObjectEventArgs args)
		{

		}

		/// <summary>
		/// Returns null, so the panel offers no copy.
		/// </summary>
		public ManagedObject GetManagedObjectCopy()
		{
			return null;
		}

		public ContextMenu GetObjectContextMenu(Control frame, object item)
		{
			return null;
		}

		/// <summary>
		/// Explicit interface member taking an object, separate from the public overload that takes
		/// a ManagedObject; both do nothing.
		/// </summary>
		void ManagedObject.OnDropObject(Control frame,
										ManagedObjectContainer item,
										object droppedObj)
		{
		}
		#endregion
		#region IContextMenu

		public bool CanDropData(IDataObject dragObject, 
			ManagedTreeNode targetTreeNode)
		{
			return false;
		}

		public virtual System.Windows.Forms.ContextMenu CreateContextMenu(object item)
		{
			System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();
			// The Delete item is routed to AppProject.Instance.OnRemoveCustomRequest and is built
			// with this panel.
			menu.MenuItems.Add(new ManagedMenuItem("Delete", this,
							new EventHandler(AppProject.Instance.OnRemoveCustomRequest)));

			return menu;
		}
		#endregion

		/// <summary>
		/// Requires MakeView to have run, since form is null before that; it raises the window and
		/// highlights its tab.
		/// </summary>
		public void DisplayView()
		{
			form.Show();
			form.BringToFront();
			form.Activate();
			IDEForm.App.HighlightTab(this);
		}
		public void MakeView()
		{
			// Rebuilt only when absent or disposed, so repeated add-new requests reuse the same
			// window.
			if(form == null || form.IsDisposed == true)
			{
				form = new CustomViewWindow();
				form.View.Document.UserFlags = 1;    // suppress yellow dot grid

				// during construction, avoid saving UndoInfo entries
				form.Doc.SkipsUndoManager = true;
				form.Doc.Name = this.Name;

				// now enable UndoManager again
				form.Doc.SkipsUndoManager = false;
				form.View.SetFixView(true);
				IDEForm.App.AddTabPage(1, form);
				for(int i = 0; i < ctrlList.Count; ++i)
				{
					// The lookup builds keys ctrl0 to ctrlN-1 from the list count, so it expects
					// channel indices from 0 upward with no gaps; grpBox is replaced on each pass
					// and ends up holding the last box.
					grpBox = new GroupBox();
					form.Controls.Add(grpBox);
					string index = "ctrl" + i.ToString();
					SortedList tmpList = (SortedList)ctrlList[index];
					for(int j = 0; j < tmpList.Count; ++j)
					{
					}
				}
			}
		}
		/// <summary>
		/// Removes the tab but keeps the form reference; MakeView builds a new window only once
		/// that form is disposed.
		/// </summary>
		public void DestroyView()
		{
			if(form != null)
			{
				IDEForm.App.RemoveTabPage(form);
			}
		}
	}
}
