namespace Norvivex.Creator.Views
{
    using Norvivex.Creator.ExpansionCards;
    using Norvivex.Creator.Nodes;
	using Norvivex.Creator.Nodes.Shared;
    using Northwoods.Go;
    using System;
    using System.Drawing;
	using System.Windows.Forms;

    /// <summary>
    /// Provides temporary drawing when connecting two ports with a wire.
    /// </summary>
    internal class TempLink : GoToolLinkingNew
    {
		#region constructor/destructor
		/// <summary>
		/// Initializes a new instance of the <see cref="TempLink"/> class.
		/// </summary>
		/// <param name="sourcePort">A start port.</param>
		/// <param name="view">A view to set mouse move handler.</param>
        public TempLink(NodePort sourcePort, GoView view) : base(view)
        {
			// At the beginning set port to be the source port.
			this.sourcePort = sourcePort;

			// Set direction of the link.
            this.Forwards = sourcePort.IsValidFrom;

			// Set mouse move handler for the link.
			view.MouseMove += new MouseEventHandler(this.TempLink_moveHandler);
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Draw the temporary link 
        /// </summary>
        private void DrawTemporaryLink()
        {
			// Get current location of the mouse.
			PointF point = 
				this.View.ConvertViewToDoc(this.View.PointToClient(Cursor.Position));

			// Create temporary port.
			IGoPort tempport = 
				this.CreateTemporaryPort(null, point, this.Forwards, this.Forwards);

			// If a link already exists → set its free end to the temporary port.
			if (this.Link != null)
			{
				// Get nearest port based on point.
				this.nearPort = (NodePort)this.PickNearestPort(point);

				// The port is found
				if (this.nearPort != null)
				{
					// Arguments are swapped for a backwards link, so the check always receives the
					// ports in link direction, from then to.
					if (this.Forwards == true)
					{
						// Check whether new link is valid.
						this.validLink = 
							CheckForValidLink(this.sourcePort, this.nearPort);
					}
					else
					{
						// Check whether new link is valid.
						this.validLink = 
							CheckForValidLink(this.nearPort, this.sourcePort);
					}

					// If new link is OK, show it in new place (connect it).
					if (this.validLink == true)
						tempport.GoObject.Location = this.nearPort.GoObject.Center;
				}

				// Set proper ends of the link.
				if (this.Forwards == true)
					this.Link.ToPort = tempport;
				else
					this.Link.FromPort = tempport;
			}
			// If no link exists and start port was chosen → Create new link.
			else
			{
				// Create new link (non drawed link).
				if (this.Forwards == true)
					this.Link = 
						this.CreateTemporaryLink(this.sourcePort, tempport);
				else
					this.Link = 
						this.CreateTemporaryLink(tempport, this.sourcePort);
			}
        }

        #endregion

        #region public methods
        /// <summary>
        /// Place the wire between two ports (source and target)
        /// </summary>
        /// <returns>Indicator whether wire can be placed or not.</returns>
        public bool PlaceWire()
		{
			// Remove mouse move event.
			this.View.MouseMove -= new MouseEventHandler(this.TempLink_moveHandler);

			// Wire cannot be placed.
			if (this.nearPort == null || this.validLink == false)
			{
				// Remove any bad link.
				if (this.Link != null)
				{
					this.Link.FromPort = null;
					// Both ends are detached so the provisional wire no longer connects anything. The
					// mouse handler is already removed, so it is not redrawn.
					this.Link.ToPort = null;
				}
				return false;
			}

			// Link can be placed.
			this.View.Document.UndoManager.StartTransaction();

			// Do new link (from source port to near port or reversed).
			if (this.Forwards == true)
				this.DoNewLink(this.sourcePort, this.nearPort);
			else
				this.DoNewLink(this.nearPort, this.sourcePort);

			// The new link is recorded as one undo step named "Place Wire".
			this.View.Document.UndoManager.FinishTransaction("Place Wire");

			// Validation of the new link was OK → return true.
			return true;
        }
        #endregion
        #region private methods
        /// <summary>
        /// Check validity of new link.
        /// </summary>
        /// <param name="fromPort">Port the link starts from.</param>
        /// <param name="toPort">Port the link ends at.</param>
        /// <returns>Indicator whether link is valid or not.</returns>
        internal static bool CheckForValidLink(NodePort fromPort, NodePort toPort)
        {
            // Nodes must be distinct
            if (fromPort.ParentNode == toPort.ParentNode)
            {
                // A wire may never connect two ports of the same node.
                return false;
            }

            // Allow AMPLINKa ADAT_CARD to connect to AMPLINKa PMESPLINK
            bool isADatAmplinkCardLink = fromPort.IONode != null && PortHelper.IsAmplinkADATCardOut(fromPort.IONode.IoCardType);

            // An ADAT card output may only go to a PMESPLINK card, and a PMESPLINK card may only
            // receive from an ADAT card output. Other ports skip this rule and go on to the kind
            // check.
            if (fromPort.IONode != null &&
                isADatAmplinkCardLink)
            {
                if (toPort.IONode == null ||
                    toPort.IONode.IoCardType != NetworkNode.IOCardType.PMESPLINK)
                {
                    return false;
                }
            }
            else if (toPort.IONode != null &&
                toPort.IONode.IoCardType == NetworkNode.IOCardType.PMESPLINK &&
                !isADatAmplinkCardLink)
            {
                return false;
            }

            // Ports must have the same kind
            switch (fromPort.PortKind)
            {
                // These kinds connect only to the same kind. Logic ports pair an input with an
                // output, and any other kind is rejected.
                case PortKind.SOUND:
                case PortKind.NETWORK:
                case PortKind.SELECTOR:
                case PortKind.DIGITAL_NETWORK:
                    {
                        return fromPort.PortKind == toPort.PortKind;
                    }
                case PortKind.LogicIn:
                    {
                        return toPort.PortKind == PortKind.LogicOut;
                    }
                case PortKind.LogicOut:
                    {
                        return toPort.PortKind == PortKind.LogicIn;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
        #endregion
		#region event handlers
		private void TempLink_moveHandler(Object sender, MouseEventArgs e)
		{
			// Draw the temporary link.
			this.DrawTemporaryLink();

			// The base tool handles the move after the provisional link is updated. The view's own
			// handling of the event is then cancelled.
			this.DoMouseMove();
			
			if (sender is GoView)
				((GoView)sender).DoCancelMouse();
		}
		#endregion
		#region private declarations
		/// <summary>
		/// Fixed for the whole drag. Forwards, set from its IsValidFrom, decides whether it is the
		/// start or the end of the link.
		/// </summary>
		private readonly NodePort sourcePort;
		/// <summary>
		/// Reassigned on every mouse move and null when no port is near. PlaceWire fails while it
		/// is null.
		/// </summary>
		private NodePort nearPort;
		private bool validLink;
		#endregion
    }

}
