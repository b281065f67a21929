/*
 * Holds one diagram's nodes and links as a GoDiagram document and converts it to and from the
 * project's XML. Store writes the whole project, nodes first and links after, together with the
 * project-wide lists kept on AppProject.Instance, while StoreOnline writes only what belongs to
 * one ESP. Loading walks an XmlTextReader and sends each top-level element to a matching Load
 * method, relying on nodes arriving before the links that join them. Add, AddOnline and the
 * Changed handler share the work of giving objects part IDs, and a static table maps each Location
 * to its document. NodeAdded, NodeRemoved and NodeLinked report changes to subscribers.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Northwoods.Go;

using Norvivex.Creator.Customs;
using Norvivex.Creator.General;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Presets;
using Norvivex.Creator.Timers;
using Norvivex.Creator.View;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Views {
	[Serializable]
	public partial class GraphDoc : GoDocument 
	{
		/// <summary>
		/// These are the start points for new nodes: index 0, at (70, 90), is the input column and
		/// index 1, at (840, 90), is the output column. The array is static and public, so changing
		/// an element moves the start for documents created later and for every later
		/// ResetNextNodePosition.
		/// </summary>
		public static PointF[] DEFAULT_INOUT_POS = new PointF[] { new PointF(70, 90), new PointF(840, 90) };
		/// <summary>
		/// This is the per-document copy that NextNodePosition advances. PointF is a struct, so
		/// Clone copies the values and advancing here never moves the shared defaults.
		/// </summary>
		public PointF[] myNextNodePos = (PointF[])DEFAULT_INOUT_POS.Clone();
		
		/// <summary>
		/// Signals that the Location has changed.
		/// </summary>
		public const int ChangedLocation = 10013+10;

        /// <summary>
        /// This field and the two below back the NodeAdded, NodeRemoved and NodeLinked events. Each
        /// stays null while nothing is subscribed, and the raising methods test for that first.
        /// </summary>
        private GraphDocEventHandler nodeAdded = null;

        private GraphDocEventHandler nodeRemoved = null;

        private NodeEventHandler nodeLinked = null;


        /// <summary>
        /// Read and written only through IsLoading; the load methods set it while XML is being
        /// read.
        /// </summary>
        private bool isLoading = false;

		/// <summary>
		/// Backing store for the UndoManager override. The constructor puts a GraphUndoManager
		/// here, and GoDocument reaches it through that property.
		/// </summary>
		private GoUndoManager um = null;

		/// <summary>
		/// This is the view showing this document. OnDocumentChange reads its Owner to set a new
		/// link's ParentESP, and that step is dropped if the field is still null when a link is
		/// inserted.
		/// </summary>
		public GraphView m_MyView = null;
		public double total_cpu_power = 0.0;
		public int samples = 0;
		private string myLocation = "";

		/// <summary>
		/// Each new document is named with a running number, so the first one made in a process is
		/// "GraphDoc 1". The links layer is created ahead of the default layer in the layer
		/// collection, so links get their own layer beneath the nodes. IsModified starts true; Load
		/// and Store clear it.
		/// </summary>
		public GraphDoc() : base() {
			Name = "GraphDoc " + NextDocumentID();
			LinksLayer = this.Layers.CreateNewLayerBefore(this.Layers.Default);
			// With MaintainsPartID set, the document gives each identifiable part a PartID as it
			// is added. Add and OnDocumentChange then replace that number with one from
			// IDEForm.GetUsableUniqPartID.
			MaintainsPartID = true;
			// Each document keeps its own undo history; the edit menu's undo and redo walk it.
			UndoManager = new GraphUndoManager();
			IsModified = true;
			this.total_cpu_power = 0.0;
			this.samples = 0;
			// Changes raised by this document and its layers reach OnDocumentChange, which gives
			// inserted links their part IDs and raises NodeAdded and NodeRemoved.
			this.Changed += new GoChangedEventHandler(OnDocumentChange);
		}
		/// <summary>
		/// Builds a new array on every call from the top-level objects of all layers, keeping only
		/// AbstractNode instances; an empty document gives an empty array. Because the result is a
		/// copy, callers can remove nodes while looping over it, as Remove does for an ESP's inner
		/// document.
		/// </summary>
		public AbstractNode[] Nodes {
			get {
				ArrayList a = new ArrayList();
				foreach (GoObject o in this) {
					if (o is AbstractNode) {
						a.Add(o);
					}
				}
				return (AbstractNode[])a.ToArray(typeof(AbstractNode));
			}
		}
		
		/// <summary>
		/// Gets the file name associated with this GraphDoc.
		/// </summary>
		/// <value>
		/// The file name is used to index the cache of previously loaded files.
		/// </value>
		public string Location {
			get { return myLocation; }
			set {
				string old = myLocation;
				// A real change moves this document's entry in the static table: the old key is
				// removed and the new one added, so FindDocument(old) returns null afterward.
				// Setting the same value does nothing, and the window title is not refreshed
				// either.
				if (old != value) {
					RemoveDocument(old);
					myLocation = value;
					AddDocument(value, this);
					// 10023 is the same number as ChangedLocation (10013 + 10). The event carries
					// both the old and the new value, so ChangeValue can restore either one on
					// undo or redo.
					RaiseChanged(10023, 0, null, 0, old, GoDocument.NullRect, 0, value, GoDocument.NullRect);
                    AppMain.GetMainForm().ChangeTitile();
				}
			}
		}

		/// <summary>
		/// Returns the next free spot in the input column (input true, index 0) or the output
		/// column (index 1), then moves that column 40 units down. From the defaults, three inputs
		/// land at (70, 90), (70, 130) and (70, 170). An array element of struct type is a
		/// variable, so the += changes the stored element, while pos keeps the earlier copy.
		/// </summary>
		public PointF NextNodePosition(bool input)
		{
			int index = 0;
			if(!input) index = 1;

			PointF pos = myNextNodePos[index];
			
			myNextNodePos[index].Y += 40;
			return pos;
		}

		public void ResetNextNodePosition()
		{
			// Rebuilds a fresh array from DEFAULT_INOUT_POS, so both columns start again at their
			// first positions.
			myNextNodePos = new PointF[] { 
				new PointF(DEFAULT_INOUT_POS[0].X, DEFAULT_INOUT_POS[0].Y),
				new PointF(DEFAULT_INOUT_POS[1].X, DEFAULT_INOUT_POS[1].Y) };
		}

		/// <summary>
		/// The layered-digraph layout moves nodes inside one transaction. The whole rearrangement
		/// therefore undoes as one step named "Automatic Layout", and the FinishTransaction
		/// override runs once, at the end.
		/// </summary>
		public void Layout() {
			this.StartTransaction();
			Northwoods.Go.Layout.GoLayoutLayeredDigraph layout = new Northwoods.Go.Layout.GoLayoutLayeredDigraph();
			layout.Document = this;
			layout.PerformLayout();
			this.FinishTransaction("Automatic Layout");
        }

        /// <summary>
        /// Undo and redo of a location change arrive here with the ChangedLocation hint. The stored
        /// old or new value is set through the Location property, which also updates the document
        /// table and the window title. Every other hint goes to GoDocument.
        /// </summary>
        public override void ChangeValue(GoChangedEventArgs e, bool undo) {
			int hint = e.Hint;

			if (hint == ChangedLocation) // see document.Location
			{
				this.Location = (string)e.GetValue(undo);
				return;
			}
			base.ChangeValue(e, undo);
		}

        /// <summary>
        /// A node's form is deleted before the node leaves the document. For an ESP, every node in
        /// its CompositeView document is removed first through this same method, so an ESP nested
        /// inside is emptied in turn. The ESP's input and output lists are then cleared, and only
        /// after that is the ESP itself removed.
        /// </summary>
        public override void Remove(GoObject obj) {
			if(obj is AbstractNode) ((obj as AbstractNode)).DeleteAbsForm();
			if(obj is ESP) {
				foreach(GoObject tObj in ((ESP)obj).CompositeView.GraphDoc.Nodes) {
					((ESP)obj).CompositeView.GraphDoc.Remove(tObj);
				}
				((ESP)obj).ClearInputsList();
				((ESP)obj).ClearOutputsList();
			}
			base.Remove(obj);
		}

		/// <summary>
		/// Collects every top-level ESP in document order, whatever its IsMainESP value. With no
		/// ESP present the array is empty.
		/// </summary>
		public ESP[] FindMainESP() {
			ArrayList espList = new ArrayList();
			foreach(AbstractNode node in this.Nodes) {
				if(node is ESP) espList.Add(node);
			}
			return (ESP[])espList.ToArray(typeof(ESP));
		}

        /// <summary>
        /// Only use this api for special purpose. General classes add shold not use it!!
        /// This is for load for specific actions like loading groups label and link line.
        /// </summary>
        /// <param name="TargetObject"></param>
        public void AddBase(GoObject TargetObject)
        {
            // Calls GoDocument.Add directly, so the duplicate-link check, the links layer and the
            // part-ID reset in Add are all skipped.
            base.Add(TargetObject);
        }
        /// <summary>
        /// Links and other objects take separate paths. A GraphLink is dropped without notice when
        /// an existing GraphLink already joins the same two ports in either direction: with a link
        /// from port A to port B present, a new link from B to A is not added. Accepted links go
        /// into LinksLayer and get their part ID later, in OnDocumentChange.
        /// </summary>
        public override void Add(GoObject obj) {
			if(obj is GraphLink) {
				GraphLink newLink = (GraphLink)obj;
				foreach(GoObject go in this) {
					if(go is GraphLink) {
						if((object.ReferenceEquals(newLink.FromPort, ((GraphLink)go).FromPort)) && (object.ReferenceEquals(newLink.ToPort, ((GraphLink)go).ToPort))) return;
						if((object.ReferenceEquals(newLink.FromPort, ((GraphLink)go).ToPort)) && (object.ReferenceEquals(newLink.ToPort, ((GraphLink)go).FromPort))) return;
					}
				}
				this.LinksLayer.Add(obj);
			}else {
				if(obj is IGoIdentifiablePart) { // link as well as the nodes should have partID
					((IGoIdentifiablePart)obj).PartID = -1;
					// The ID is set to -1 before adding and replaced afterward with
					// IDEForm.GetUsableUniqPartID, so the object keeps no ID it brought with it. A
					// non-link object that is not an IGoIdentifiablePart is not added by this
					// method at all.
					base.Add(obj);
                    ((IGoIdentifiablePart)obj).PartID = IDEForm.GetUsableUniqPartID((IGoIdentifiablePart)obj);
				}
			}
		}
		/// <summary>
		/// Adds without any of the checks in Add; the online load methods use it. A GoNode with a
		/// PartID other than -1 gets that number back after GoDocument.Add, so the ID read from XML
		/// survives. Anything else is added as it comes, and a link added here does not go into
		/// LinksLayer.
		/// </summary>
		public void AddOnline(GoObject obj) {
			if(obj is GoNode && ((GoNode)obj).PartID != -1) {
				int pid = ((GoNode)obj).PartID;
				base.Add(obj);
				((GoNode)obj).PartID = pid;
			}else {
				base.Add(obj);
			}
		}

		/// <summary>
		/// Plain get and set over um, so whatever is assigned, null included, is what GoDocument
		/// sees as its undo manager.
		/// </summary>
		public override GoUndoManager UndoManager {
			get
			{
				return um;
			}
			set
			{
				um = value;
			}
		}

		public override void Undo() {
			base.Undo();
			IDEForm.App.GetCurrentGoView();
		}

		public override void Redo() {
			base.Redo();
			IDEForm.App.GetCurrentGoView();
		}

		/// <summary>
		/// Only UpdateOperation Connection Lines!!!
		/// </summary>
		/// <param name="tname"></param>
		/// <returns></returns>
		public override bool FinishTransaction(string tname) {

            // Returns the base result unchanged. The current view is looked up only when the
            // transaction actually finished.
            bool b = base.FinishTransaction(tname);
			if(b == true){
				IDEForm.App.GetCurrentGoView();
			}
			return b;
		}

        /// <summary>
        /// Writes the project as XML. With a stream, output goes to the stream and the returned
        /// StringWriter stays empty. With a null stream, output goes to the StringWriter, the
        /// serializer runs in light mode, and the nodes wrapper element and the groups, customs,
        /// parametersets and presets sections are left out. Element order is project (version,
        /// Guid), Environment, projectInfo, nodes and links, groups, customs, parametersets,
        /// presets, then timers.
        /// </summary>
        public StringWriter Store(Stream stream, string loc)
        {
            // Location, Name and both modified flags change with the undo manager skipped, so
            // saving adds no undo step, and the earlier skip setting is put back afterward.
            // Setting Location here also registers this document under loc in the static table.
            bool saved = this.SkipsUndoManager;
            this.SkipsUndoManager = true;
            this.Location = loc;
            Name = loc;
            this.IsModified = false;

            AppProject.Instance.IsModified = false;

            this.SkipsUndoManager = saved;
            XmlTextWriter w = null;
            StringWriter strw = new StringWriter();         // save content
            if (stream != null)
            {
                // A null encoding makes XmlTextWriter write UTF-8 and leave out the encoding
                // attribute.
                w = new XmlTextWriter(stream, null);        // save file
            }
            else
            {
                w = new XmlTextWriter(strw);                // save content
            }
            w.Formatting = System.Xml.Formatting.Indented;

            CreatorSerializer serializer = new CreatorSerializer(stream, w, CreatorSerializer.Protocol.XML);
            if (stream == null)
            {
                serializer.IsLight = true;
            }
			// save xml
			w.WriteStartElement("project");
            w.WriteAttributeString("version", AppProject.Instance.ProjectVersion.ToString());
            w.WriteAttributeString("Guid", AppProject.Instance.GUID);
            
            //Save environment variable
            w.WriteStartElement("Environment");
            AppProject.Instance.m_TemperatureData.Serialize(serializer);
            w.WriteEndElement();

			// Project info
			w.WriteStartElement("projectInfo");
			AppProject.Instance.Info.Serialize(serializer);
			w.WriteEndElement();
	
            // node information
			if(!serializer.IsLight) w.WriteStartElement("nodes");

            // Serialize nodes
			foreach(GoObject o in this) {
				// For each non-link object, an AbstractNode writes itself. A GoComment becomes a
				// comment element holding its part ID, its text and its top-left corner. Any other
				// type is written only if it has a public Serialize method, which is called
				// through reflection with the serializer; otherwise the object is skipped without
				// notice.
				if(!(o is GraphLink)) {
					AbstractNode n = o as AbstractNode;
					if(n != null) {
						n.Serialize(serializer);
					}else {
						if(o is GoComment){
							GoComment comm = o as GoComment;
							w.WriteStartElement("comment");
							w.WriteAttributeString("nid", XmlConvert.ToString(comm.PartID));
							w.WriteAttributeString("label",comm.Text);
							w.WriteAttributeString("x", XmlConvert.ToString(comm.Left));
							w.WriteAttributeString("y", XmlConvert.ToString(comm.Top));
							w.WriteEndElement();
						}else{
							Type serl = o.GetType();
							MethodInfo info = serl.GetMethod("Serialize");
							if (info != null) {
								info.Invoke(o, new  Object[] {serializer});
							}
						}
					}
				}
			}
            // Serialize links after all nodes are complete
            foreach (GoObject o in this)  
            {
                // Links are written in a second pass, after every node, so a reader meets both end
                // nodes before the link that joins them. LoadNodes relies on this when it updates
                // the parent ESP at the first link element.
                if (o is GraphLink)
                {
                    ((GraphLink)o).Serialize(serializer);
                }
                
            }
			if(!serializer.IsLight) w.WriteEndElement();
			

			// When saving to a stream, groups and parameter sets are written only if their list is
			// not empty. Customs and presets get their element whenever saving to a stream, even
			// if it ends up empty. Null entries in all four lists are passed over.
			if(stream != null && AppProject.Instance.GROUPS.Count >0) {
                w.WriteStartElement("groups");
				for(int i=0, max = AppProject.Instance.GROUPS.Count; i< max; ++i){
					Group group = AppProject.Instance.GROUPS[i];
					if(group!=null) {
						group.Serialize(serializer);
					}
				}
				w.WriteEndElement();
			}
			if(stream != null) {
				w.WriteStartElement("customs");
				Custom[] customList = AppProject.Instance.Customs;
				if(customList != null && customList.Length > 0) {
					for(int i=0; i< customList.Length; ++i) {
						if(customList[i] != null) {
							customList[i].Serialize(serializer);
						}
					}
				}
				w.WriteEndElement();
			}
			if(stream != null && AppProject.Instance.PSETS.Count > 0) {
				w.WriteStartElement("parametersets");
				for(int i=0, max = AppProject.Instance.PSETS.Count; i< max; ++i) {
					ParameterSet paraset = AppProject.Instance.PSETS[i];
					if(paraset != null) {
						paraset.Serialize(serializer);
					}
				}
				w.WriteEndElement();
			}
			if(stream != null) {
				w.WriteStartElement("presets");
				Preset[] presetList = AppProject.Instance.Presets;
				if(presetList != null && presetList.Length>0) {
					for(int i=0; i< presetList.Length; ++i) {
						if(presetList[i] != null) {
							presetList[i].Serialize(serializer);
						}
					}
				}
				w.WriteEndElement();
			}
			// timer informaiton
			w.WriteStartElement("timers");
			// Timers are written in both modes and come last; null slots are skipped and the rest
			// keep their order.
			for (int i=0, max = AppProject.Instance.TIMERS.Count; i < max; ++i) {
				if(AppProject.Instance.TIMERS[i]!=null) {
					AppProject.Instance.TIMERS[i].Serialize(serializer);
				}
			}
			w.WriteEndElement();

			w.WriteEndElement();

			// save File
			w.Close();
			
            // w.Close flushes the writer and, when writing to a stream, also closes that stream,
            // so the caller cannot write to it afterward.
            return strw;
        }
		/// <summary>
		/// Writes only what one ESP needs, always into the returned StringWriter; the stream is
		/// passed to the serializer, but no XML goes to it. Unlike Store, the nodes element is
		/// always written, and groups, customs, parameter sets and presets are never included.
		/// Timers are added only when targetEsp.IsMainESP is true, and nothing here changes
		/// Location or the modified flags.
		/// </summary>
		public StringWriter StoreOnline(Stream stream, string loc, ESP targetEsp) {
			XmlTextWriter w = null;
			StringWriter strw = new StringWriter();			// save content

			w = new XmlTextWriter(strw);		// save content
			w.Formatting = System.Xml.Formatting.Indented;

			CreatorSerializer serializer = new CreatorSerializer(stream, w, CreatorSerializer.Protocol.XML);
			serializer.IsLight = true;

			// save xml
			w.WriteStartElement("project");
            w.WriteAttributeString("version", AppProject.Instance.ProjectVersion.ToString());
            w.WriteAttributeString("Guid", AppProject.Instance.GUID);

			//Save environment variable
			w.WriteStartElement("Environment");
			AppProject.Instance.m_TemperatureData.Serialize(serializer);
			w.WriteEndElement();
			
            // Project info
			w.WriteStartElement("projectInfo");
			AppProject.Instance.Info.Serialize(serializer);
			w.WriteEndElement();
			
			// Serialize nodes
			w.WriteStartElement("nodes");

            GoObject o;
            //store nodes related to identifiers.[SCon, Sensor, ESP and Technic]
			foreach(GoObject oTmp in this) {
				o = oTmp;
				if(!(o is GraphLink)) {
					AbstractNode n = o as AbstractNode;
					if(n != null) {
						
                        // Three kinds of node are written: the target ESP itself, every Duplo when
                        // the target is the main ESP, and each Technic whose ParentESP is the
                        // target. Every other AbstractNode is left out, while comments and other
                        // non-node objects are written as in Store.
                        if (n == targetEsp)
                        {
							n.Serialize(serializer);
						}else {
							
							if(n is Duplo) {
								if(targetEsp.IsMainESP) {
									n.Serialize(serializer);
								}
								
							}else if(n is Technic && n.ParentESP == targetEsp) {
								n.Serialize(serializer);
							}
						}

					}else {
						if(o is GoComment) {
							GoComment comm = o as GoComment;
							w.WriteStartElement("comment");
							w.WriteAttributeString("nid", XmlConvert.ToString(comm.PartID));
							w.WriteAttributeString("label",comm.Text);
							w.WriteAttributeString("x", XmlConvert.ToString(comm.Left));
							w.WriteAttributeString("y", XmlConvert.ToString(comm.Top));
							w.WriteEndElement();
						}else {
							Type serl = o.GetType();
							MethodInfo info = serl.GetMethod("Serialize");
							if (info != null) {
								info.Invoke(o, new  Object[] {serializer});
							}
						}
					}
				}
			}
				
			//store links related to identifiers.[SCon, Sensor, ESP and Technic]
			foreach(GoObject oTmp in this) {
				o = oTmp;
				// Only links with the target ESP at one end are kept. A link between two other
				// nodes is dropped even when both of its end nodes were written above.
				if(o is GraphLink) {
					// Both link ends are assumed to be NodePort. Any other port type
					// throws InvalidCastException here.
					Nodes.Shared.NodePort prt = (Nodes.Shared.NodePort)(((GraphLink)o).FromPort.GoObject);
					AbstractNode node = prt.ParentNode;

					Nodes.Shared.NodePort prt2 = (Nodes.Shared.NodePort)(((GraphLink)o).ToPort.GoObject);
					AbstractNode node2 = prt2.ParentNode;
					if(node == targetEsp || node2 == targetEsp) {
						((GraphLink)o).Serialize(serializer);
					}
				}
			}
			w.WriteEndElement();

			if(targetEsp.IsMainESP) {
				w.WriteStartElement("timers");
				for (int i=0, max = AppProject.Instance.TIMERS.Count; i < max; ++i) {
					if(AppProject.Instance.TIMERS[i]!=null) {
						AppProject.Instance.TIMERS[i].Serialize(serializer);
					}
				}
				w.WriteEndElement();
			}
			w.WriteEndElement();

			// save File
			w.Close();
			
			return strw;
		}
		/// <summary>
		/// A document with no location counts as writable. Otherwise the answer is the ReadOnly
		/// attribute of the file at Location, read from disk on each call.
		/// </summary>
		public Boolean IsReadOnly {
			get
			{
				if(Location == "") return false;
				FileInfo info = new FileInfo(Location);
				bool existingFileReadonly = ((info.Attributes & FileAttributes.ReadOnly) != 0);

				bool saved = this.SkipsUndoManager;
				this.SkipsUndoManager = true;
				this.SkipsUndoManager = saved;

				return existingFileReadonly;
			}
		}

		/// <summary>
		/// Shared by all documents. NextDocumentID returns the current count and then adds one, so
		/// numbers start at 1 and are not handed out twice.
		/// </summary>
		static private int myDocCounter = 1;

		static public int NextDocumentID() {
			return myDocCounter++;
		}
		/// <summary>
		/// Location-to-document table shared by every GraphDoc, filled by the Location setter and
		/// the load methods. Hashtable returns null for a missing key, so FindDocument gives null
		/// for an unknown location.
		/// </summary>
		static private Hashtable myDocuments = new Hashtable();

		static public GraphDoc FindDocument(string location) {
			return myDocuments[location] as GraphDoc;
		}
		static internal void AddDocument(string location, GraphDoc doc) {
			myDocuments[location] = doc;
		}
		/// <summary>
		/// Removes whichever document is stored under that key, which need not be the caller; an
		/// absent key does nothing.
		/// </summary>
		static internal void RemoveDocument(string location) {
			myDocuments.Remove(location);
		}

		/// <summary>
		/// Loads into the project view's document rather than a new one, first creating the project
		/// window or its document if either is missing. The presets, parameter sets, groups and
		/// timers held by AppProject are emptied before reading; the document's own objects are not
		/// removed here.
		/// </summary>
		public static GraphDoc Load(Stream stream, string loc) {
			if(IDEForm.App.ProjectPanel == null) {
				GraphViewWindow window = new ProjectViewWindow();
				window.View.fProject = true;
				window.View.Document = new GraphDoc();
				IDEForm.App.m_ProjectView = window;
			}
			if(IDEForm.App.m_ProjectView.View.Doc == null) {
				IDEForm.App.m_ProjectView.View.Doc = new GraphDoc();
			}
			GraphDoc doc = IDEForm.App.m_ProjectView.View.Doc;
			doc.IsLoading = true;
			doc.OnLoadClearPanels();
			XmlTextReader r = new XmlTextReader(stream);
			// With no resolver, the reader does not fetch external DTDs or entities named in the
			// XML.
			r.XmlResolver = null;
			CreatorSerializer serializer = new CreatorSerializer(stream, r, CreatorSerializer.Protocol.XML);
			doc.Load(serializer, loc);
			return doc;
		}

		/// <summary>
		/// this load api can be changed to a single entry for load
		/// </summary>
		/// <param name="serializer"></param>
		/// <param name="loc"></param>
		/// 
		public static GraphDoc LoadOnline(GraphDoc doc, string xmldoc, string loc, ESP esp){
			// Works like Load(string, string), but reads into the given document and goes through
			// LoadOnline, which hands node elements the ESP passed in.
			doc.IsLoading = true;
			XmlTextReader r = new XmlTextReader(new StringReader(xmldoc));
			r.XmlResolver = null;
			CreatorSerializer serializer = new CreatorSerializer(null, r, CreatorSerializer.Protocol.XML);
			doc.LoadOnline(serializer, loc, esp);
			return doc;
		}
		/// <summary>
		/// Reads elements one by one. A project element records the file version and blanks Name. A
		/// nodes element or a single node element goes to the online node loaders with esp as
		/// parent, and any other element is passed to serializer.InvokeLoader with this document.
		/// When reading ends, the file version is cleared and Location becomes loc, or the blank
		/// Name when loc is null.
		/// </summary>
		public void LoadOnline(CreatorSerializer serializer, string loc, ESP esp) {

			if(serializer.Reader != null && serializer.Reader is XmlTextReader) {
				XmlTextReader r = (XmlTextReader)serializer.Reader;

				if(serializer.IsEmpty) return;
				IsLoading = true;
				// These flags are cleared here so that, within this load, the first Output and the
				// first Input read by LoadNodeOnline empty the ESP's lists before anything is
				// added to them.
				bInputCleared = bOutputLCleared = false;
				while(r.Read()) {
					if (r.NodeType == XmlNodeType.Element) {

						if(!serializer.IsEmpty) {
							if(r.Name == "project") {
								AppProject.Instance.LoadedFileVersion = 
                                    new AppProject.ProjectVersionInfo(r.GetAttribute("version"));
								this.Name = "";
							}else if(r.Name == "nodes") {
								this.LoadNodesOnline(serializer, esp);
							}else if(r.Name == "node") {
								this.LoadNodeOnline(serializer, esp);
							}else {
								serializer.InvokeLoader(this);
							}

						}

					}
				}

				AppProject.Instance.LoadedFileVersion = null;

				if (loc == null) Location = this.Name;
				else Location = loc;
				IsModified = false;
				IsLoading = false;
				
				// The document is also registered directly, because the Location setter registers
				// only when the value changes.
				AddDocument(Location, this);
            }
		}
		/// <summary>
		/// Reads node and link elements until the closing nodes tag. Unless the serializer is in
		/// property mode, each node is set up from its typenumber attribute (0 when missing) and
		/// parentESP, then reads itself, is added with AddOnline and takes its pid attribute as
		/// part ID. Links read themselves and go through Add, which drops duplicates.
		/// </summary>
		public void LoadNodesOnline(CreatorSerializer serializer, ESP parentESP) {
            
            // These locals hide the fields of the same name. The ESP's lists are therefore cleared
            // once per nodes element, apart from the flags LoadNodeOnline uses.
            bool bInputCleared = false;
            bool bOutputLCleared = false;
			XmlTextReader r = (XmlTextReader)serializer.Reader;

			if(serializer.IsEmpty) return;
			while(r.Read()) {
				if (r.NodeType == XmlNodeType.Element) {
					if(!serializer.IsEmpty) {
						if(r.Name == "node" || r.Name == "link") {
							string kindIndex = r.GetAttribute("kind");
							// A node element whose kind is NodeList_Node ends this read at once;
							// later elements inside nodes are not processed here.
							if(kindIndex != null && kindIndex.Equals("NodeList_Node")) 
							{
                                return;
							}
							object obj = serializer.LoadObject();
							if(obj != null) {
								if(obj is AbstractNode) {
									AbstractNode node = (AbstractNode)obj;

									int typeNumbr = 0;
									typeNumbr = (int) serializer.ReadValue(r, "typenumber", typeof(int), typeNumbr);

									if(!serializer.IsProp) {
										node.InitializeNode(typeNumbr, parentESP);
										node.InitializeSubClass();
									}
									this.IsLoading = true;

									node.Serialize(serializer);

									if(!serializer.IsProp) {
										this.AddOnline(node);
										node.PartID = (int) serializer.ReadValue(r, "pid", typeof(int), node.PartID);

										/** regenerate outputs list **/
										if(node is Output)
										{
                                            // parentESP must not be null once an Output or Input
                                            // arrives. The outputs list is emptied only before the
                                            // first Output, so after three Outputs the list holds
                                            // exactly those three.
                                            if (!bOutputLCleared)
                                            {
                                                bOutputLCleared = true;
                                                parentESP.ClearOutputsList();
                                            }
											parentESP.AddOutputsList((Output)node);
										}/** regenerate inputs list **/
										else if(node is Input) 
										{
                                            if (!bInputCleared)
                                            {
                                                bInputCleared = true;
                                                parentESP.ClearInputsList();
                                            }
											parentESP.AddInputsList((Input)node);
										}
									}
									this.IsLoading = false;
								}else if(obj is GraphLink) {
									GraphLink link = (GraphLink)obj;
									link.Serialize(serializer);
									this.Add(link);
									
								}
							}
						}

					}
				}
				// Stops on the closing nodes tag and leaves the reader there for the caller's
				// loop.
				if(r.NodeType == XmlNodeType.EndElement && r.Name == "nodes") return;
			}
		}
		
		// Kept over the node elements of one LoadOnline, so that only its first Output and Input
		// clear the ESP's lists.
		bool bInputCleared = false;
		bool bOutputLCleared = false;

		/// <summary>
		/// Reads one node or link element. Before a node is added, any node with the same Text in
		/// the project panel's document is removed, so a reloaded node replaces the earlier one by
		/// name. Technic and Duplo nodes go into the project panel's document and every other node
		/// into this one; each then gets the pid read from the XML as its part ID.
		/// </summary>
		public void LoadNodeOnline(CreatorSerializer serializer, ESP parentESP) {
			XmlTextReader r = (XmlTextReader)serializer.Reader;

			if(serializer.IsEmpty) return;

			object obj = serializer.LoadObject();
			if(obj != null) {
				if(obj is AbstractNode) {
					AbstractNode node = (AbstractNode)obj;
					int typeNumbr = 0;
					typeNumbr = (int) serializer.ReadValue(r, "typenumber", typeof(int), typeNumbr);

					if(!serializer.IsProp) {
						node.InitializeNode(typeNumbr, parentESP);
						node.InitializeSubClass();
					}
					this.IsLoading = true;
					int pid = 0;
					if(!serializer.IsProp) {
						// pid falls back to the node's current PartID when the attribute is
						// missing. In property mode it stays 0, and no node is added.
						pid = (int)serializer.ReadValue(r, "pid", typeof(int), node.PartID);
					}
					node.Serialize(serializer);

					AbstractNode node2 = IDEForm.App.ProjectPanel.Doc.SearchAbstractNode(node.Text);
					if(node2 != null) IDEForm.App.ProjectPanel.Doc.Remove(node2);
					if(!serializer.IsProp) {
						if(node is Technic) {
							string nodeName = node.Text;
							IDEForm.App.ProjectPanel.Doc.AddOnline(node);
							// The Text read from the XML is written back after adding and also set
							// as the Name property.
							node.Text = nodeName;
							node["Name"] = nodeName;
							// Address is the text from the last space to the end, space included:
							// a Text of "Technic 12" gives " 12". The Text must contain a space,
							// because otherwise LastIndexOf returns -1 and Substring throws
							// ArgumentOutOfRangeException.
							node["Address"] = nodeName.Substring(nodeName.LastIndexOf(' '), nodeName.Length - nodeName.LastIndexOf(' '));
						}else if(node is Duplo) {
							string nodeName = node.Text;
							IDEForm.App.ProjectPanel.Doc.AddOnline(node);
							node.Text = nodeName;
							node["Name"] = nodeName;
						}else {
							this.AddOnline(node);
						}
						node.PartID = pid;

						/** regenerate outputs list **/
						if(node is Output)
						{
                            // Clean output list if this is the first one
                            if (!bOutputLCleared)
                            {
                                bOutputLCleared = true;
                                parentESP.ClearOutputsList();
                            }
							parentESP.AddOutputsList((Output)node);
						}/** regenerate inputs list **/
						else if(node is Input) 
						{
                            // Clean input list if this is the first one
                            if (!bInputCleared)
                            {
                                bInputCleared = true;
                                parentESP.ClearInputsList();
                            }
							parentESP.AddInputsList((Input)node);
						}
					}
					this.IsLoading = false;
				}else if(obj is GraphLink) {
					GraphLink link = (GraphLink)obj;
					link.Serialize(serializer);
					this.Add(link);
				}
			}
		}
		/// <summary>
		/// Unlike the stream overload, this creates a new document every time and clears none of
		/// the project-wide lists before reading.
		/// </summary>
		public static GraphDoc Load(string xmldoc, string loc)
        {
            GraphDoc doc = new GraphDoc();
            doc.IsLoading = true;
			XmlTextReader r = new XmlTextReader(new StringReader(xmldoc));
			r.XmlResolver = null;
			CreatorSerializer serializer = new CreatorSerializer(null, r, CreatorSerializer.Protocol.XML);
			doc.Load(serializer, loc);
			return doc;
		}
        /// <summary>
        /// Reads a full project file. The project element sets the file version and the project
        /// GUID, nodes goes to LoadNodes with no parent ESP, Environment is read here, and every
        /// other element is passed to serializer.InvokeLoader with this document. Afterward the
        /// file version is cleared, Location is set to loc (or to Name when loc is null), and the
        /// document is marked unmodified.
        /// </summary>
        public void Load(CreatorSerializer serializer, string loc)
        {
            if (serializer.Reader != null && serializer.Reader is XmlTextReader)
            {
                XmlTextReader r = (XmlTextReader)serializer.Reader;

                if (serializer.IsEmpty) return;
                IsLoading = true;
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element)
                    {

                        if (!serializer.IsEmpty)
                        {
                            if (r.Name == "project")
                            {
                                AppProject.Instance.LoadedFileVersion = 
                                    new AppProject.ProjectVersionInfo(r.GetAttribute("version"));
                                AppProject.Instance.GUID= r.GetAttribute("Guid");
                                
                            }
                            else if (r.Name == "nodes")
                            {
                                this.LoadNodes(serializer, null);
                            }
							else if(r.Name == "Environment") {

								// The first loop passes each Temperature element to the project's
								// temperature data and stops at the first end tag. The second loop
								// then reads forward to the next end tag, and the outer loop
								// resumes after it.
								while(r.Read()) {
									if(r.Name == "Temperature" && (r.NodeType == XmlNodeType.Element))
										AppProject.Instance.m_TemperatureData.Serialize(serializer);

									if(r.NodeType == XmlNodeType.EndElement) break;
								}
								while(r.Read()) {
									if(r.NodeType == XmlNodeType.EndElement) {
										break;
									}
								}
                            }
							else
                            {
                                serializer.InvokeLoader(this);
                            }

                        }

                    }
                }

                AppProject.Instance.LoadedFileVersion = null;

                if (loc == null) Location = this.Name;
                else Location = loc;
                IsModified = false;
                IsLoading = false;
                
                AddDocument(Location, this);
            }
        }

        /// <summary>
        /// The ProjectInfo is read into a new object and swapped in only after reading returns, so
        /// an exception while reading leaves the previous Info in place.
        /// </summary>
        public void LoadProjectInfo(CreatorSerializer serializer)
        {
            ProjectInfo tmpInfo = new ProjectInfo();
            tmpInfo.Serialize(serializer);

            AppProject.Instance.Info = tmpInfo;
        }
		/// <summary>
		/// Reads node and link elements until the closing nodes tag. Each node is set up from its
		/// typenumber and parentESP, reads itself and is added through Add, then gets back the pid
		/// from the XML, replacing the ID Add handed out. An ESP node has its input and output
		/// lists emptied before reading, and its slots and IO card updated after.
		/// </summary>
		public void LoadNodes(CreatorSerializer serializer, ESP parentESP) {
            // In this method the flag marks that the first link has been seen. Just before that
            // link, parentESP updates its slots and IO card once, at a point where every node
            // written ahead of the links already exists.
            bool bInputCleared = false;

			XmlTextReader r = (XmlTextReader)serializer.Reader;

			if(serializer.IsEmpty) return;
			while(r.Read()) {
				if (r.NodeType == XmlNodeType.Element) {
					if(!serializer.IsEmpty) {
						if(r.Name == "node" || r.Name == "link") {
							if(r.Name == "link" && parentESP != null && !bInputCleared) {
								parentESP.UpdateSLOTtoESP();
								parentESP.UpdateIOCard();
								bInputCleared = true;
							}
							object obj = serializer.LoadObject();
							if(obj != null) {
								if(obj is AbstractNode) {
									AbstractNode node = (AbstractNode)obj;
									int typeNumbr = 0;
									typeNumbr = (int) serializer.ReadValue(r, "typenumber", typeof(int), typeNumbr);
									if(!serializer.IsProp) {
										node.InitializeNode(typeNumbr, parentESP);
										node.InitializeSubClass();
										if(node is ESP) {
											((ESP)node).ClearInputsList();
											((ESP)node).ClearOutputsList();
										}
									}
									this.IsLoading = true;
									int pid = 0;
									if(!serializer.IsProp) {
										pid = (int) serializer.ReadValue(r, "pid", typeof(int), node.PartID);
									}
									node.Serialize(serializer);
									if(!serializer.IsProp) {
										if(node is ESP) {
											
											((ESP)node).UpdateSLOTtoESP();
											((ESP)node).UpdateIOCard();
										}
										this.Add(node);
										// An Output or Input needs a non-null parentESP, because
										// each is appended to that ESP's list.
										if(node is Output)  parentESP.AddOutputsList((Output)node);
										else if(node is Input) parentESP.AddInputsList((Input)node);
										node.PartID = pid;
									}
									this.IsLoading = false;
								}else if(obj is GraphLink) {
									GraphLink link = (GraphLink)obj;
									link.Serialize(serializer);
									this.Add(link);
								}
							}
						}

					}
				}
				if(r.NodeType == XmlNodeType.EndElement && r.Name == "nodes") return;
			}
		}

		/// <summary>
		/// Reads only link elements, adding each through Add so that duplicates are dropped, and
		/// stops at the closing links tag. Other elements inside are skipped.
		/// </summary>
		public void LoadLinks(CreatorSerializer serializer) {
            
			XmlTextReader r = (XmlTextReader)serializer.Reader;

			if(serializer.IsEmpty) return;
			while(r.Read()) {
				if (r.NodeType == XmlNodeType.Element) {
					if(!serializer.IsEmpty && r.Name == "link") {

						object obj = serializer.LoadObject();
						if(obj != null && obj is GraphLink) {
							GraphLink link = (GraphLink)obj;
							link.Serialize(serializer);
							this.Add(link);
						}
					}
				}
				if(r.NodeType == XmlNodeType.EndElement && r.Name == "links") return;
			}
		}

		/// <summary>
		/// Current node state is memorized before presets are read and restored with Flashback at
		/// the closing presets tag, so the diagram ends as it was. Each preset goes to slot Index
		/// minus one, so Index 1 fills slot 0, and a failure in StorePreset drops only that preset.
		/// The finally block resets the current document and preset mode on every exit, but
		/// Flashback runs only on reaching the closing tag.
		/// </summary>
		public void LoadPresets(CreatorSerializer serializer) {
			try {
				AppProject.Instance.m_CurrentGraphDoc = this;
				serializer.SetTypePreset(CreatorSerializer.RunModeforPreset.MODE_PRESET_CALL);
				Preset backup = new Preset();
				backup.Memorize(this.Nodes);
				XmlTextReader r = (XmlTextReader)serializer.Reader;

				if(serializer.IsEmpty) return;

				while(r.Read()) {
					if (r.NodeType == XmlNodeType.Element) {
						if(!serializer.IsEmpty && r.Name == "preset") {
							Preset o = (Preset)serializer.LoadObject();
							o.Serialize(serializer);
							try {
                                AppProject.Instance.StorePreset((o.Index - 1), o);
                            }catch(Exception) {
							}
						}
					}
					if(r.NodeType == XmlNodeType.EndElement) {
						if(r.Name == "presets") {
							backup.Flashback();
							return;
						}
					}
				}
			}finally {
				AppProject.Instance.m_CurrentGraphDoc = null;
				serializer.SetTypePreset(CreatorSerializer.RunModeforPreset.MODE_NONE);
			}
		}

		/// <summary>
		/// Each group element becomes a Group stored at slot Index minus one; a group with Index 3
		/// fills slot 2. Reading stops at the closing groups tag.
		/// </summary>
		public void LoadGroups(CreatorSerializer serializer) {
			
			XmlTextReader r = (XmlTextReader)serializer.Reader;
			if(serializer.IsEmpty) return;

			while(r.Read()) {
				if (r.NodeType == XmlNodeType.Element) {
					if(!serializer.IsEmpty && r.Name == "group") {
						Group o = (Group)serializer.LoadObject();
						o.Serialize(serializer);
						AppProject.Instance.GROUPS[o.Index - 1] = o;
					}
				}
				if(r.NodeType == XmlNodeType.EndElement && r.Name == "groups") return;
			}
		}

		/// <summary>
		/// Follows the same pattern as LoadGroups for pset elements. This document is set as
		/// AppProject's current document while they are read, and the finally block clears it
		/// again.
		/// </summary>
		public void LoadParametersets(CreatorSerializer serializer) {
			
			try {
				AppProject.Instance.m_CurrentGraphDoc = this;
				XmlTextReader r = (XmlTextReader)serializer.Reader;

				if(serializer.IsEmpty) return;

				while(r.Read()) {
					if (r.NodeType == XmlNodeType.Element) {
						if(!serializer.IsEmpty && r.Name == "pset") {
							ParameterSet o = (ParameterSet)serializer.LoadObject();
							o.Serialize(serializer);
							AppProject.Instance.PSETS[o.Index - 1] = o;
						}
					}
					if(r.NodeType == XmlNodeType.EndElement && r.Name == "parametersets") return;
				}
			}finally {
				AppProject.Instance.m_CurrentGraphDoc = null;
			}
		}

		/// <summary>
		/// Each timer goes to slot Index minus one, as groups do.
		/// </summary>
		public void LoadTimers(CreatorSerializer serializer) {
			
			XmlTextReader r = (XmlTextReader)serializer.Reader;

			if(serializer.IsEmpty) return;

			while(r.Read()) {
				if (r.NodeType == XmlNodeType.Element) {
					if(!serializer.IsEmpty && r.Name == "timer") {
						Timers.Timer o = (Timers.Timer)serializer.LoadObject();
						o.Serialize(serializer);
						AppProject.Instance.TIMERS[o.Index - 1] = o;
					}
				}
				if(r.NodeType == XmlNodeType.EndElement && r.Name == "timers") return;
			}
		}

		/// <summary>
		/// Each custom is created new, reads itself and builds its view with MakeView; nothing here
		/// stores it in a project list.
		/// </summary>
		public void LoadCustoms(CreatorSerializer serializer) {

			XmlTextReader r = (XmlTextReader)serializer.Reader;

			if(serializer.IsEmpty) return;
			while(r.Read()) {
				if (r.NodeType == XmlNodeType.Element) {
					if(!serializer.IsEmpty && r.Name == "custom") {
						Custom o = new Custom();
						o.Serialize(serializer);
						o.MakeView();
					}
				}
				if(r.NodeType == XmlNodeType.EndElement && r.Name == "customs") return;
			}
		}

		/// <summary>
		/// Stores null into every occupied preset slot, which keeps the array length, then clears
		/// the parameter set, group and timer lists. Customs are not touched here.
		/// </summary>
		protected void OnLoadClearPanels() {

			int Range = AppProject.Instance.Presets.Length;
			for(int i=0; i < Range; ++i) {
				if(AppProject.Instance.GetPreset(i) != null) AppProject.Instance.StorePreset(i, null);
			}
			AppProject.Instance.PSETS.Clear();
			AppProject.Instance.GROUPS.Clear();

			AppProject.Instance.TIMERS.Clear();
		}


        /// <summary>
        /// Document-wide Changed observer that gives new links a part ID
        /// and reports added and removed nodes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        protected void OnDocumentChange(object sender, GoChangedEventArgs evt) {
            AbstractNode node;
            int hint = evt.Hint;
            switch (hint) {

                case 902: // when a node is added
                    // Inserted links, GraphLink and GoLink alike, get their part ID here, because
                    // Add sends links to LinksLayer without one. A GraphLink also takes the view's
                    // owner as ParentESP. If that fails, for example while m_MyView is null, the
                    // exception is ignored.
                    if(evt.Object is GraphLink || evt.Object is GoLink) {
						if(evt.Object is GraphLink) {
							try {
								((GraphLink)evt.Object).ParentESP = this.m_MyView.Owner;
							}catch(Exception) {}
						}
                        ((IGoIdentifiablePart)evt.Object).PartID = -1;
                        ((IGoIdentifiablePart)evt.Object).PartID = IDEForm.GetUsableUniqPartID((IGoIdentifiablePart)evt.Object);
					}
					// For a link, node is null here, and OnNodeAdded ignores it.
					node = evt.Object as AbstractNode;

					OnNodeAdded(node); 
                    break;

                case 903: // when a node is removed
                    node = evt.Object as AbstractNode;
                    OnNodeRemoved(node);
                    break;
                
                case 901:

					hint = evt.SubHint;
                    switch (hint) 
                    {
                        
                        case 2601:
                            GoObject obj = evt.GoObject;
                            
                            break;
                        default: break;
                    }
                    break;
				case 201: {
					GoObject obj = evt.GoObject;
					break;
				}
                default: break;
            }
        }

        /// <summary>
        /// This event method is to display information to property panels.
        /// This is attached to document changed event.
        /// </summary>
        /// <param name="n">Selected Node</param>
        public void OnNodeAdded(AbstractNode n) {
            // A new block still has its definition's node ID; it gets one that no other block
            // uses, as the project file's links name blocks by it.
            if (n != null && n.NodeID == "000000")
                n.NodeID = IDEForm.Instance.GetUsableNodeIDString();
            // Port mute flags are refreshed only when a NodeAdded handler is subscribed, because
            // the loops sit inside this check.
            if (n != null && nodeAdded != null) {
                nodeAdded(this, new GraphDocEventArgs(n));
				// After a node is added, the mute flags of its left ports and right ports are set
				// again from their current mute and polarity values.
				for(int i=0;i < n.GetLeftPorts().Length; i++) {
					GoPort curPort = n.GetLeftPort(i);
					n.SetPortMuteFlag(curPort, n.GetPortMute(curPort), n.GetThisPolarityTotal(curPort));
				}
				for(int i=0;i < n.GetRightPorts().Length; i++) {
					GoPort curPort = n.GetRightPort(i);
					n.SetPortMuteFlag(curPort, n.GetPortMute(curPort), n.GetThisPolarityTotal(curPort));
				}
            }
        }
        /// <summary>
        /// Closes the node's form if it is still open, then raises NodeRemoved; a null node does
        /// neither.
        /// </summary>
        public void OnNodeRemoved(AbstractNode n) {
            if (n != null)
            {
                if (n.absForm != null && !n.absForm.IsDisposed)
                {
                    n.absForm.Close();
                }
                if (nodeRemoved != null)
                {
                    nodeRemoved(this, new GraphDocEventArgs(n));
                }

            }
        }
        /// <summary>
        /// An exception from a NodeLinked handler is caught and written to Trace, so the caller
        /// never sees it, and handlers after it in the list do not run. Each Trace call passes the
        /// exception text as Trace.WriteLine's category argument.
        /// </summary>
        public void NotifyNodeLinked(AbstractNode sender, NodeEventArgs args) {
            try {
                if (nodeLinked != null)
                    nodeLinked(sender, args);
            }catch(System.Exception ex) {
				Trace.WriteLine("NotifyNodeLinked  message: %s", ex.Message);
				Trace.WriteLine("NotifyNodeLinked  stack: %s", ex.StackTrace);
               }
        }

		/// <summary>
		/// The synchronized accessors lock on this document while handlers are added or removed.
		/// Delegate.Combine and Delegate.Remove build new lists, so a handler added twice runs
		/// twice, and one Remove takes off one copy.
		/// </summary>
		public event GraphDocEventHandler NodeAdded {
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {
				nodeAdded=(GraphDocEventHandler)Delegate.Combine(nodeAdded,value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {
				nodeAdded=(GraphDocEventHandler)Delegate.Remove(nodeAdded,value);
			}
		}

		public event GraphDocEventHandler NodeRemoved {
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {
				nodeRemoved=(GraphDocEventHandler)Delegate.Combine(nodeRemoved,value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {
				nodeRemoved=(GraphDocEventHandler)Delegate.Remove(nodeRemoved,value);
			}
		}

		public event NodeEventHandler NodeLinked {
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {
				nodeLinked=(NodeEventHandler)Delegate.Combine(nodeLinked,value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {
				nodeLinked=(NodeEventHandler)Delegate.Remove(nodeLinked,value);
			}
		}

		public bool IsLoading {
			get { return isLoading; }
			set { isLoading = value; }
		}
		/// <summary>
		/// Implementation copied from AbstractNodeDocument class
		/// this is for find ports who are on the same terminal for link process
		/// </summary>
		/// <param name="TargetNode"></param>
		/// <returns></returns>
		public int SearchSameNodeIndex(AbstractNode TargetNode) {
			// Returns the zero-based position of TargetNode among top-level objects of exactly its
			// runtime type, without subclasses, or -1 when it is not in this document. With
			// objects Input A, Output X and Input B, searching for B returns 1.
			int founIndex = 0;

			foreach(GoObject go in this) {
				if(go.GetType() == TargetNode.GetType()) {
					if(object.ReferenceEquals(go, TargetNode)) return founIndex;
					else founIndex++;
				}
			}
			return -1;
		}

		/// <summary>
		/// Finds the first node on a given slot and pin. On an IN4OUT4 card, an Output's slotNumber
		/// is one above the card's slot and its pin is four below the pin asked for. So an Output
		/// with slotNumber 3 and slotPinIndex 1 answers slot 2, pin 5, while an Input on that card
		/// matches its own numbers. On other card types the stored numbers are compared directly,
		/// and null means no match.
		/// </summary>
		public AbstractNode SearchInputOutputNode(int _slotNumber, int _slotPinIndex) {

			foreach(GoObject go in this) {
				if(go is AbstractNode) {
					AbstractNode tNode = go as AbstractNode;
					int tSlotNumber = tNode.slotNumber;
					if(tNode.cardType == IOCardType.IN4OUT4 && tNode is Output) {
						tSlotNumber -= 1;
					}
					if(tSlotNumber == _slotNumber) {
						if(tNode.cardType == IOCardType.IN4OUT4 && 
							tNode is Output && _slotPinIndex == (tNode.slotPinIndex + 4) ) {
							return tNode;
						}else if(tNode.cardType == IOCardType.IN4OUT4 &&
							tNode is Input && _slotPinIndex == tNode.slotPinIndex ) {
							return tNode;
						}else if(tNode.cardType !=IOCardType.IN4OUT4 &&
							tNode.slotPinIndex == _slotPinIndex) {
							return tNode;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first GPO with the given slot number, or null.
		/// </summary>
		public AbstractNode SearchGpoNode(int _slotNumber) {

			foreach(GoObject go in this) {
				if(go is GPO) {
					GPO tNode = go as GPO;
					if(tNode.slotNumber == _slotNumber) {
						return tNode;
					}
				}
			}
			return null;
        }

        /// <summary>
        /// return founded AbstractNode.
        /// searchic reference is instance of namm string or integer partid.
        /// </summary>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
		public AbstractNode SearchAbstractNode(Object searchCondition) {

			// A string matches Text exactly, case included; an int matches PartID through boxed
			// equality; any other argument type matches nothing. The first match in enumeration
			// order is returned, or null when there is none.
			foreach(GoObject go in this) {
				if(go is AbstractNode) {
					AbstractNode tNode = go as AbstractNode;
					if(searchCondition is string) {
						if(!tNode.Text.Equals(searchCondition)) continue;
						return tNode;
					}else if(searchCondition is int) {
						if(tNode.PartID.Equals(searchCondition)) return tNode;
					}
				}
			}
			return null;
        }

        /// <summary>
        /// A string or int gives at most one node, the first match, because the loop breaks there.
        /// A Type gives every node of exactly that runtime type. No match gives null rather than an
        /// empty array.
        /// </summary>
        public AbstractNode[] SearchNodes(Object searchCondition)
        {
            ArrayList arrNode = new ArrayList();
            foreach (GoObject go in this)
            {
                if (go is AbstractNode)
                {
                    AbstractNode tNode = go as AbstractNode;
                    if (searchCondition is string)
                    {
                        if (!tNode.Text.Equals(searchCondition)) continue;
                        arrNode.Add(tNode);
                        break;
                    }
                    else if (searchCondition is int)
                    {
                        if (!tNode.PartID.Equals(searchCondition)) continue;
                        arrNode.Add(tNode);
                        break;
                    }
                    else if (searchCondition is System.Type)
                    {
                        if (tNode.GetType() == (System.Type)searchCondition)
                        {
                            arrNode.Add(tNode);
                        }
                    }
                }
            }
            if (arrNode.Count > 0)
            {
                return (AbstractNode[])arrNode.ToArray(typeof(AbstractNode));
            }

            return null;
        }
	}
}
