/*
 * A labeled diagram link between two AbstractNodePort objects, built on the Northwoods Go library,
 * that can't be dragged. It offers a right-click Delete menu and produces a netlist text fragment
 * describing its connection. It writes itself as a "link" XML element and reads itself back from
 * one. On reading, each "from"/"to" child element becomes an object reference whose Solver
 * callback later turns the referenced node into a concrete port, by index and position, and
 * attaches it as FromPort or ToPort.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.JukeBox;

using Northwoods.Go;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Summary description for GraphLink.
	/// </summary>
	[Serializable]
	public class GraphLink : GoLabeledLink
	{
		public GraphLink()
		{
			this.AdjustingStyle = GoLinkAdjustingStyle.Scale;
			// The centered text label is the link's mid label, and it is made non-selectable so it
			// can't be selected apart from the link.
			GoText textLabel = new GoText();
			textLabel.Alignment = Northwoods.Go.GoObject.MiddleCenter;
			textLabel.Selectable = false;
			base.MidLabel = textLabel;
			// The link has no arrowhead at its destination end. It draws as a straight black 1px
			// line and as a 3px blue line when highlighted.
			this.RealLink.ToArrow = false;
			base.Orthogonal = false;
			this.Style = GoStrokeStyle.Line;
			base.Pen = new Pen(Color.Black,1.0f);
			base.HighlightPen = new Pen(Color.Blue,3.0f);
			// Together with the Location override below, this keeps the link from being dragged.
			this.Movable = false;
		}

		// Don't allow moving
		public override PointF Location
		{
			get
			{
				return base.Location;
			}
			// The setter ignores the value, so assigning Location has no effect on this link.
			set
			{}
		}
 
		// appear the right-click context-menu
		public override bool OnContextClick(GoInputEventArgs evt, GoView view) 
		{
            GoContextMenu contextMenu = new GoContextMenu(view);

			// get existance of GraphLink object in selected objects
			bool existanceOfGraphLink = false;
			// Scans the view's whole selection, because Delete acts on the selection. The item is
			// offered only when at least one GraphLink is selected and this link can be deleted.
			GoCollectionEnumerator iter = view.Selection.GetEnumerator();
			while(iter.MoveNext())
			{
				GoObject obj = (GoObject)iter.Current;
				if(obj is GraphLink)
				{
					existanceOfGraphLink = true;
					break;
				}
			}

			MenuItem miDelete = new MenuItem("Delete", new EventHandler(Delete_Command));

			if( this.CanDelete() )
			{
				if(existanceOfGraphLink)	
					contextMenu.MenuItems.Add(miDelete);	// 1 delete link
			}

			// In online mode the Delete item may still appear, but it is greyed out.
			if(IDEForm.App.m_OnlineMode)
			{
				miDelete.Enabled = false;
			}

			// make a context menu, if dev can them.
			if(contextMenu.MenuItems.Count > 0)
				contextMenu.Show(view, evt.ViewPoint);

			// Returns true even when no menu was shown.
			return true;
		}

		/// <summary>
		/// delete selection
		/// </summary>
		public void Delete_Command(object sender, EventArgs e) 
		{ 
			// Deletes the entire current selection of the view that owns the menu, not only this
			// link.
			GoView view = GoContextMenu.FindView(sender as MenuItem); 
			if (view != null) view.EditDelete();
		}

		public void SetConnection( AbstractNodePort outputPort, AbstractNodePort inputPort )
		{
			this.FromPort = outputPort;
			this.ToPort	  = inputPort;
		}

		/// <summary>
		/// Does the same assignment as SetConnection, but it is virtual so subclasses can change
		/// how a connection is made.
		/// </summary>
		public virtual void createConnection( AbstractNodePort outputPort, AbstractNodePort inputPort )
		{
			this.FromPort = outputPort;
			this.ToPort = inputPort;
		}
		/// <summary>
		/// generate text descriping this connection between two NodePort.
		/// </summary>
		/// <returns>text descriping </returns>
		public string GetNetListConnection()
		{
			// always makes to connect B port to A port
			string netlist = "";
			string netlistString = "";
			string indexString = "";
			AbstractNodePort ANP1, ANP2;
			if(this.FromPort != null) 
			{
				ANP1 = ((AbstractNodePort)((IGoGraphPart)this.FromPort).GoObject);
				// For Input and Output nodes the pin number is the node's slotPinIndex. For other
				// nodes it is the port's zero-based Index plus one, e.g. Index 2 gives "B3" and a
				// fragment ":ID(B3)," with ID from GetNodeNetListID.
				if( ((AbstractNode)ANP1.Parent) is Input ||((AbstractNode)ANP1.Parent) is Output)
				{
					indexString = "B" + ((AbstractNode)ANP1.Parent).slotPinIndex.ToString();
				}
				else
				{
					indexString = "B" + (ANP1.Index+1).ToString();
				}
				
				netlistString = ":" + ((AbstractNode)(ANP1.Parent)).GetNodeNetListID() + "(" + indexString + "),";
			}
			netlist += netlistString;
			
			if(this.ToPort != null)
			{
				ANP2 = ((AbstractNodePort)((IGoGraphPart)this.ToPort).GoObject);
                if (((AbstractNode)ANP2.Parent) is Input || ((AbstractNode)ANP2.Parent) is Output)
                {
                    indexString = "A" + ((AbstractNode)ANP2.Parent).slotPinIndex.ToString();
                }
                else
                {
                    // Destination pins use the same numbering with an "A" prefix, e.g. Index 0
                    // gives "A1".
                    indexString = "A" + (ANP2.Index + 1).ToString();	
                }
				// The destination fragment ends with ";", so a complete link reads like
				// ":N1(B3),N2(A1);".
				netlistString = ((AbstractNode)(ANP2.Parent)).GetNodeNetListID() + "(" + indexString + ");";
			}
			netlist += netlistString;
			
			return netlist;
		}

		/// <summary>
		/// serialize
		/// </summary>
		/// <param name="serializer"></param>
		public void Serialize(CreatorSerializer serializer)
		{
			if (serializer.Writer != null)
			{
				XmlTextWriter xtWriter = (XmlTextWriter)serializer.Writer;
				xtWriter.WriteStartElement("link");
				serializer.SerializeObject(this); // layout
				// The esp attribute stores the document's UserFlags alongside the layout written
				// by SerializeObject.
				xtWriter.WriteAttributeString("esp", XmlConvert.ToString(Document.UserFlags));
				if (this.FromPort != null)
				{
					AbstractNodePort ANP = (AbstractNodePort)((IGoGraphPart)FromPort).GoObject;
					xtWriter.WriteStartElement("from");
					// Each child element holds the parent node's reference ID from the serializer,
					// the port index and the port position name. This is exactly what Solver needs
					// to find the port again.
					xtWriter.WriteAttributeString("refid", serializer[ANP.Parent].ToString() );
					xtWriter.WriteAttributeString("index", XmlConvert.ToString(ANP.Index));
					// The position enum is written via ToString so that Solver can convert it back
					// with a TypeDescriptor converter.
					xtWriter.WriteAttributeString("position", ANP.portPosition.ToString());
					xtWriter.WriteEndElement();
				}
				if (this.ToPort != null)
				{
					AbstractNodePort ANP = (AbstractNodePort)((IGoGraphPart)ToPort).GoObject;
					xtWriter.WriteStartElement("to");
					xtWriter.WriteAttributeString("refid", serializer[ANP.Parent].ToString());
					xtWriter.WriteAttributeString("index", XmlConvert.ToString(ANP.Index));
					xtWriter.WriteAttributeString("position", ANP.portPosition.ToString());
					xtWriter.WriteEndElement();
				}
				xtWriter.WriteEndElement();
			} 
			else if (serializer.Reader != null)
			{
				// Consumes the reader up to the closing "link" element. Each "from"/"to" element's
				// direction, index and position are stored on an OBJREF and Solver is hooked to it
				// before it is handed back to the serializer, so the port is bound later through
				// the callback.
				XmlTextReader xtReader = (XmlTextReader)serializer.Reader;
				while (xtReader.Read())
				{
					switch (xtReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xtReader.Name == "from" || xtReader.Name == "to") 
							{
								OBJREF objref = serializer.ReadRef();
								objref["direction"] = xtReader.Name;
								objref["index"] = xtReader.GetAttribute("index") ;
								objref["position"] = xtReader.GetAttribute("position");
								objref.Solver += new SOLVER(this.Solver);	
								serializer.ReadRef(objref);
							}
							break;
						case XmlNodeType.EndElement:
							if (xtReader.Name == "link")
							{
								return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// bind port to the link when deserialization
		/// </summary>
		/// <param name="val">node object</param>
		public void Solver(OBJREF refpoint,  Object val)
		{
			AbstractNodePort nodePort = null ;
			// val must be the referenced AbstractNode. When the attributes are missing, the index
			// defaults to -1 and the position to Bottom.
			AbstractNode node = (AbstractNode)val;
			// port index
			int I = -1;
			// port position
			PortPosition P = PortPosition.Bottom;
			if(refpoint["index"] != null)
				I = int.Parse((string)refpoint["index"]);

			if(refpoint["position"] != null)
				P = (PortPosition)TypeDescriptor.GetConverter(typeof(PortPosition)).ConvertFromString((string)refpoint["position"]);

			// Left and Right ports are looked up by index. Top and Bottom use the node's single
			// port and ignore the index. Any other position leaves nodePort null.
			if(P == PortPosition.Left)
			{
				nodePort = node.GetLeftPort( I );
			}
			else if(P == PortPosition.Right)
			{	
				nodePort = node.GetRightPort( I );
			}
			else if(P == PortPosition.Bottom)
			{
				nodePort = node.BottomPort;
			}
			else if(P == PortPosition.Top)
			{
				nodePort = node.TopPort;
			}

			// Any direction other than "from" sets ToPort.
			if((string)refpoint["direction"] == "from")
				this.FromPort = nodePort;
			else
				this.ToPort   = nodePort;

		}

		[System.NonSerialized]
		private static Random myRandom = new Random();
        /// <summary>
        /// By default a new link is a sound cable with no parent ESP.
        /// </summary>
        public LinkKind linkKind= LinkKind.SoundCable;
        public Norvivex.Creator.Nodes.ESP ParentESP = null;

    }
}
