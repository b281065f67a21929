using System;
using Norvivex.Creator.Nodes.Shared;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Northwoods.Go;

using Norvivex.Creator.Properties;
using Norvivex.Creator.Forms;
using Norvivex.Creator.View;
using Norvivex.Creator.Views;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// This class is materialize the nodes linking port and creator can manipulate the signal flowing though it.It also inherit the GoGeneralNodePort class in GoNode.
	/// </summary>
	[Serializable()]
    public class AbstractNodePort : GoGeneralNodePort
	{
		#region Const Variables
		/// <summary>
		/// Constant variable for MaxLinks.
		/// </summary>
		public const int ChangedMaxLinks = 20011;
		private const string PORT_INVERTED = "Inverted";
		private const string PORT_MUTED = "Muted";
		private const string PORT_INVERTED_MUTED = "Inverted_Muted";
		private const string PORT_NO_TO_OUTPUT = "No to Output";
        #endregion

        #region Global-Namespace Methods
        /// <summary> Get method for the port tooltip </summary>
        public string ToolTipText
		{
			get { return myToolTip; }
            set { myToolTip = value; }
		}

        /// <summary> Get method for the abstract node port index </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary> Get method for the abstract node port shape type </summary>
        public PortShapeType PortShape
		{
            get { return portShapeType; }
            set { portShapeType = value; }
		}
        /// <summary>Get method for the abstarct node port label </summary>
        public AbstractNodeLabel PortLabel
		{
            get { return portLabel; }
            set { portLabel = value; }
		}
        /// <summary>Get method for the slot number of the abstract node port  </summary>
        public int SlotNumber
        {
            get { return slotNumber; }
            set { slotNumber = value; }
        }
        /// <summary>Get method for the slot pin index of the abstract node port  </summary>
        public int SlotPinIndex
        {
            get { return slotPinIndex; }
            set { slotPinIndex = value; }
        }
        /// <summary>Get method for the IO card type of the abstract node port  </summary>
        public IOCardType CardType
        {
            get { return cardType; }
            set { cardType = value; }
        }
        #endregion
        #region Global-Namespace Datas
		// Public Data
		/// <summary>
		/// Maximum count of links at this port.
		/// </summary>
		public int myMaxLinks = 1;
		private int index = 0;
		/// <summary>
		/// The kind of this port.Indicate the signal type flowing though the port.
		/// </summary>
		public PortKind portKind = PortKind.SoundPort;
		/// <summary>
		/// The position of the port on the node.
		/// </summary>
		public PortPosition portPosition = PortPosition.Left;
		private PortShapeType portShapeType = PortShapeType.Normal;
		private AbstractNodeLabel portLabel = null;
		private string myToolTip = "";
        private int slotNumber = 0;
        private int slotPinIndex = 0;
        private IOCardType cardType = IOCardType.NOCARD;
        #endregion

        #region Construction & Destruction
        /// <summary> Default constructor for AbstractNodePort </summary>
        public AbstractNodePort() : base()
		{
			this.Brush = null;
			Size = new SizeF(AbstractNode.PIN_SIZE, AbstractNode.PIN_SIZE);
			this.AutoRescales = false;
        }
        #endregion
        #region Commands
        /// <summary>
        /// Get tooltip of the port
        /// </summary>
        /// <param name="view">Curren GoView</param>
        /// <returns>tooltip text</returns>
        public override string GetToolTip(GoView view)
		{
			return null;
        }
        #endregion
        #region Port Handlers

        [field: NonSerialized()]
        public event EventHandler AddedPortLink;

        [field: NonSerialized()]
        public event EventHandler RemovedPortLink;

		/// <summary>
		/// Add a link to this port.
		/// </summary>
		/// <param name="link">link to add</param>
		public override void AddSourceLink(IGoLink link)
		{
            System.Diagnostics.Debug.Assert(link != null);
            base.AddSourceLink(link);
            // Link add and remove events fire only for network ports; sound ports never raise
            // them.
            if (portKind == PortKind.NetworkPort && AddedPortLink != null)
            { AddedPortLink(this, null); }
		}

		/// <summary>
		/// Remove a link from this port.
		/// </summary>
		/// <param name="link">link to remove</param>
		public override void RemoveLink(IGoLink link)
		{
            System.Diagnostics.Debug.Assert(link != null);
            base.RemoveLink(link);
            if (portKind == PortKind.NetworkPort && RemovedPortLink != null)
            { RemovedPortLink(this, null); }
		}

		/// <summary>
		/// Copy a object
		/// </summary>
		/// <param name="env">Copy a object</param>
		/// <returns>copied object</returns>
		public override GoObject CopyObject(GoCopyDictionary env)
		{
            // The copy gets no brush, matching the constructor, so copied ports start unfilled
            // whatever the source showed.
            AbstractNodePort p = (AbstractNodePort)base.CopyObject(env);
            if (p != null) p.Brush = null;
			return p;
		}

        /// <summary>
        /// A shortcut to getting at a AbstractNode's node.
        /// </summary>
        public AbstractNode AbstractNode
        {
            get { return Parent as AbstractNode; }
        }

        #endregion

        // attributes
        /// <summary>
        /// MaximumLinks.One sound always have one and only one link.
        /// </summary>
        public int MaxLinks
        {
            get { return myMaxLinks; }
            // Negative values and unchanged values are ignored; a real change is recorded under
            // ChangedMaxLinks so ChangeValue can undo or redo it.
            set
            {
                int old = myMaxLinks;
                if (old != value)
                {
                    if (value >= 0)
                    { myMaxLinks = value; Changed(ChangedMaxLinks, old, null, NullRect, value, null, NullRect); }
                }
            }
        }
        /// <summary>
        /// A link may start here only while the port has fewer links than MaxLinks.
        /// </summary>
        public override bool CanLinkFrom()
        {
            // With the default MaxLinks of 1, a port that already has one link accepts no further
            // links in either direction.
            return base.CanLinkFrom() && (LinksCount < MaxLinks);
        }

        /// <summary>
        /// A link may end here only while the port has fewer links than MaxLinks.
        /// </summary>
        public override bool CanLinkTo()
        {
            return base.CanLinkTo() && (LinksCount < MaxLinks);
        }


        private void OnDisplayPortLabel(object sender, EventArgs e)
        {
            Trace.WriteLine(this.Label.Text);
            Trace.WriteLine(this.PortLabel.Text);
            Trace.WriteLine(this.Label.Position);
            this.PortLabel.Text = "Test";
            this.PortLabel.TextColor = Color.BlanchedAlmond;
            this.PortLabel.Visible = false;
        }

        /// <summary>
        /// Menu event handler.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnRemovePort(object sender, EventArgs e)
        {
            GoDocument d = Document;
            if (d != null && this.Parent != null)
            {
                d.StartTransaction();
                // The label is removed before the port, inside one transaction, so a single undo
                // restores both together.
                this.Parent.Remove(this.PortLabel);
                this.Parent.Remove(this);
                d.FinishTransaction("Remove Port");
            }
        }

        /// <summary>
        /// ContextMenu Event Handler for a Output to change port shape
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        public void OnChangePortShape(object sender, EventArgs e)
        {
            // Network ports keep their look; only signal ports change shape.
            if (portKind == PortKind.NetworkPort) return;
            GoDocument d = Document;
            if (d != null && this.Parent != null)
            {
                d.StartTransaction();

                // The switch styles the port to match its current PortShape; a Normal port shows
                // its 1-based index as its tooltip.
                switch (this.PortShape)
                {
                    case PortShapeType.Normal:
                        {
                            this.Style = GoPortStyle.Triangle;
                            this.Pen = new Pen(Color.Gray, 1);
                            this.Brush = Brushes.Transparent;
                            this.ToolTipText = (Index + 1).ToString();
                        }
                        break;
                    case PortShapeType.Inverted:
                        {
                            this.Style = GoPortStyle.Ellipse;
                            this.Pen = new Pen(Color.Black, 1);
                            this.Brush = Brushes.White;
                            this.ToolTipText = PORT_INVERTED;
                        }
                        break;
                    case PortShapeType.Muted:
                        {
                            this.Style = GoPortStyle.Triangle;
                            this.Pen = new Pen(Color.Red, 1);
                            this.Brush = Brushes.Red;
                            this.ToolTipText = PORT_MUTED;
                        }
                        break;
                    case PortShapeType.Inverted_Muted:
                        {
                            this.Style = GoPortStyle.Ellipse;
                            this.Pen = new Pen(Color.Red, 1);
                            this.Brush = Brushes.Red;
                            this.ToolTipText = PORT_INVERTED_MUTED;
                        }
                        break;
                    case PortShapeType.NoOutPut:
                        {
                            this.Style = GoPortStyle.Times;
                            this.Pen = new Pen(Color.Black, 2);
                            this.Brush = Brushes.Black;
                            this.ToolTipText = PORT_NO_TO_OUTPUT;
                        }
                        break;
                }

                d.FinishTransaction("Change PortShape");
            }
        }

        /// <summary>
        /// A link at a port has been changed.
        /// </summary>
        public override void OnLinkChanged(
            IGoLink l, int subhint,
            int oldInt, object oldVal, RectangleF oldRect,
            int newInt, object newVal, RectangleF newRect)
        {
            // Only Normal-shaped signal ports on an Output node react; the Output then refreshes
            // its port shape when the link changes.
            if (portKind == PortKind.NetworkPort) return;
            if (this.PortShape != PortShapeType.Normal) return;
            if (!(this.AbstractNode is Output)) return;
            Output output = (Output)this.AbstractNode;
            if (subhint == 1709 ||
                subhint == 1710)
            { output.UpdatePortShape(); }
        }

        #region implementation of PropertyModel virtuals

        /// <summary>
        /// Change Value informaion of the changed port.
        /// </summary>
        /// <param name="e">Changed Port Information</param>
        /// <param name="undo">Undo if true</param>
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            int subhint = e.SubHint;
            // The MaxLinks change must be handled here, because the base class does not know this
            // subhint.
            if (subhint == ChangedMaxLinks)
            { MaxLinks = e.GetInt(undo); return; }
            base.ChangeValue(e, undo);
        }
        #endregion
        #region implementation of GoGeneralNodePort virtuals
        /// <summary>
        /// Is Valid Link
        /// </summary>
        /// <param name="p">Port</param>
        /// <returns></returns>
        public override bool IsValidLink(IGoPort p)
        {
            bool isIt = base.IsValidLink(p);
            if (!isIt) return isIt;

            // Links are valid only between ports of the same kind; a non-AbstractNodePort peer
            // throws, as that case is not supported.
            if (p is AbstractNodePort)
            {
                AbstractNodePort np = p as AbstractNodePort;
                return (np.portKind == this.portKind);
            }

            throw new Exception("Link managenent has error in IsLinked Method");
        }
        #endregion
        /// <summary>
        /// Serialize the port.Save node information into XmlElement.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
		public virtual void Serialize(XmlTextWriter writer, string elementName)
		{
			// Start the tag for this abstract node port.
			writer.WriteStartElement(elementName);

            // The unique id of the node referencing this port.
            writer.WriteAttributeString("nid", XmlConvert.ToString(this.AbstractNode.PartID));

			// The position of the pin.
            writer.WriteAttributeString("position", XmlConvert.ToString((int)this.portPosition));

			// The index of this pin on its side.
            writer.WriteAttributeString("index", XmlConvert.ToString(Index));

			// End the tag for this node.
			writer.WriteEndElement();
		}

        /// <summary>
        /// check the port connection.
        /// </summary>
        /// <param name="bNodePort">The port which is connected to the  try connect port.</param>
        /// <returns>If already connected true.else false</returns>
        public bool CheckPortConnection(AbstractNodePort bNodePort)
        {
            // Every destination link is expected to be a GraphLink; another link type would throw
            // an InvalidCastException in the foreach.
            foreach (GraphLink link in this.DestinationLinks)
            {
                if (link.ToPort == bNodePort)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Deserialize port inflation from the XmlElement.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="insideESP"></param>
        /// <param name="gDoc"></param>
        /// <returns>node port object</returns>
        public static NodePort Deserialize(XmlElement item, ESP insideESP, GraphDoc gDoc)
        {
            // The "nid", "position" and "index" attributes must be present, or the Value reads
            // throw.
            XmlAttribute a = null;

            // Get the target abstract Node id.
            a = item.Attributes["nid"];
            int nodeId = XmlConvert.ToInt32(a.Value);

            AbstractNode abstractNode = null;
            // Ports inside an ESP are looked up in that ESP's own document, not in the top-level
            // document.
            if (insideESP == null)
            {
                abstractNode = gDoc.SearchAbstractNode(nodeId);
            }
            else
            {
                abstractNode = insideESP.Doc.SearchAbstractNode(nodeId);
            }

            // Get the target port position.
            a = item.Attributes["position"];
            int genPortPosition = XmlConvert.ToInt32(a.Value);

            // Get the target port index.
            a = item.Attributes["index"];
            int genPortIndex = XmlConvert.ToInt32(a.Value);

            // Returns null when the node is missing or the position is neither Left nor Right.
            if (abstractNode != null)
            {
                if (genPortPosition == (int)PortPosition.Left)
                {
                    return abstractNode.GetLeftPort(genPortIndex);
                }
                else if (genPortPosition == (int)PortPosition.Right)
                {
                    return abstractNode.GetRightPort(genPortIndex);
                }
            }
            return null;
        }
    }
}
