/*
 * Builds the diagram nodes, ports and pin-numbering properties that stand for the audio streams on
 * a DSP's expansion card slots, and applies later edits to those streams. The Set...StreamInfo
 * methods come in two kinds: one creates a CompositeAudioStream container, adds it to the card,
 * creates the wrapped stream node and hands both back through out and ref parameters; the other
 * takes that container, node and port and adds hidden per-channel child nodes, channel labels and
 * port labels. The port-hiding methods only create ports for a stream's channels. The editing
 * methods find the card through the node's SlotIndex in the shared expansionCards array, get the
 * composite stream that wraps the node, and reorder, resize, reselect or add its channels, with
 * ownerDSP as the owner of every node and port created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;

namespace Norvivex.Creator.ExpansionCards
{
	public partial class ExpansionCardManager
	{
		/// <summary>
		/// Creates a one-channel container stream at position j on the card's right side, creates
		/// the digital output node for targetType, applies type-specific pin numbering and labels,
		/// then wires node, container and a single new port together. On return containerStream and
		/// outStream point to the same object; dStream is null when the factory could not build a
		/// node.
		/// </summary>
		public void SetDigitalStreamOutInfo(int slotIndex, NetworkNode.IOCardType targetType, ExpansionCard card, ref NodePort port, ref TalkerStream tx, PortInfo portInfo, ref CardStream outStream, int j, out CardStream containerStream, out IONode dStream)
		{
			containerStream = new CompositeAudioStream(1);
            card.AddStream(PortAlign.RIGHT, containerStream, j);
            outStream = containerStream;
            dStream = ExpansionCardFactory.Instance.CreateNode (PortAlign.RIGHT, targetType, ownerDSP);

            // With no node, the container has already been added to the card but nothing is
            // wrapped or ported; a message box appears only for device types whose amp link type
            // is not None.
            if (dStream == null) {
	            if (EspAmpLinkType.None != EspAmpLinkTypeAttribute.GetType(ownerDSP.DeviceType)) {
		            System.Windows.Forms.MessageBox.Show (string.Format (
								"Failed to initialize {0}.  Device will not function properly", ownerDSP.LabelString));
	            }
	            return;
            }
	        if (Utils.IsLegacyEsp(ownerDSP as ESP)) {
		        // Slot numbers are shown 1-based, so slot index 0 adds "  [S1]" to the title.
		        string slotStr = "  [S" + (slotIndex + 1) + "]";
		        dStream.TitleString += slotStr;
	        }

            if (targetType.ToString().Contains("DANTE")) {
            	// The DanteOut indices are 0-7, 8-15, 16-23, 24-31
            	int offset =  j*8; // prior versions assigned pin indices this way; need to preserve this backwards compatibility
	            // ReindexCardPins returns one past the last zero-based pin it set, which equals
	            // the 1-based number of the last channel. Example with j = 1 and eight cardPin
	            // properties: pins 8..15 are set, 16 is returned, and the label reads "Dante Out 9
	            // - 16".
	            int lastIndex = ReindexCardPins(dStream, offset);
	            dStream.LabelString = "Dante Out " + (offset+1) + " - " + lastIndex;
            } else if (ExpansionCardFactory.Instance.IsVariableAmpLink(targetType, ownerDSP)) {
	            ReindexCardPins(dStream, 0);
	            ESP modOwner = ownerDSP as ESP;
	            // Deletable only when the card type uses variable streams and the owner is not an
	            // ESP reporting IsNewRedline.
	            dStream.Deletable =  (modOwner == null || !modOwner.IsNewRedline()) && ExpansionCardFactory.Instance.UsesVariableStreams(targetType, ownerDSP);
	            List<int> pushArray = new List<int>();
	            // Builds one consecutive pin per channel starting at the node's PinIndex as it
	            // stands here, and hands the list to Push.
	            for (int c = 0; c < (dStream as DigitalStream).StreamCount; c++)
	            {
		            int pi = c + dStream.PinIndex;
		            pushArray.Add(pi);
	            }
	            (dStream as DigitalStream).Push(pushArray);
            } else if (targetType.ToString().Contains("COBRANET")) {
            	// Eight channels per stream: j = 2 gives "CNet Out 17 - 24".
            	dStream.LabelString = "CNet Out " + (j*8+1) + " - " + ((j+1)*8);
            } else if (targetType.ToString().Contains("ADAT")) {
	            int cardCount = 0;
	            // Counts matching cards in every other slot, skipping this one, so with one other
	            // matching card the label becomes "ESPLink 2".
	            for (int i = 0; i < expansionCards.Length; i++) {
		            if (i == slotIndex) continue;
		            if (expansionCards[i] != null && expansionCards[i].CardTypeMatches(targetType)) {
			            cardCount++;
		            }
	            }

	            // The label is set unless the owner is an ESP that is both Inferno and new
	            // Redline.
	            if (!(dStream.OwnerDSP is ESP) || !(dStream.OwnerDSP as ESP).IsInferno() || !(dStream.OwnerDSP as ESP).IsNewRedline()) {
		            dStream.LabelString = "ESPLink " + (cardCount + 1);
	            }
            } else if (targetType.ToString().Contains("AEC")) {
            	// Unlike the other labels, j is used as it is here, so the first stream is "AEC
            	// Out 0".
            	dStream.LabelString = "AEC Out " + j;
            }

            containerStream.WrapStream(dStream);
            containerStream.SetOwnerCard(card);
            dStream.AudioStream = containerStream;
            // Only the first stream (j == 0) of a CobranetTx card is passed back through tx.
            if ((j == 0) && (dStream is CobranetTx)) {
            	tx = dStream as TalkerStream;
            }
            dStream.SlotIndex = slotIndex;

            // Digital streams take a block of pins per stream: j = 2 with StreamCount 8 gives
            // PinIndex 16; any other node type just gets j.
            if (dStream is DigitalStream == false) {
            	dStream.PinIndex = j;
            } else {
            	dStream.PinIndex = j * (dStream as DigitalStream).StreamCount;
            }

            dStream.IoCardType = targetType;
            // The single port is stored at index 0 of the container, so this node has one port
            // regardless of its channel count.
            port = ownerDSP.CreatePort (portInfo);
            port.IONode = dStream;
            containerStream.SetPort(port, 0);
		}

		/// <summary>
		/// Walks the properties cardPin1, cardPin2, … in order, giving them consecutive values from
		/// s upward, and stops at the first missing one. Returns the value the next pin would have
		/// received: starting at 0 with four properties sets 0..3 and returns 4; with no cardPin1
		/// at all it returns s unchanged.
		/// </summary>
		private static int ReindexCardPins(IONode stream, int s) {
			CreatorProperty cpropPin;
			int p = 0;
			do {
				cpropPin = stream.GetProperty("cardPin" + (1 + p));
				if (cpropPin == null) return s;
				cpropPin.SetValue(s);
				s += 1;
				p += 1;
			} while (true); // keep looping until we hit the last property

		}
		
		/// <summary>
		/// For each channel of the talker stream, creates a hidden OUT8 child node, restores or
		/// records its node ID, numbers and labels it, adds it to the container as channel c and to
		/// the owner DSP, and copies the label onto the matching port of the wrapped node. Expects
		/// the channel-label property for every channel to exist, since its value is set without a
		/// null check.
		/// </summary>
		public void SetTalkerStreamInfo(int slotIndex, NetworkNode.IOCardType targetType, CardStream outStream, int j, CardStream containerStream, NodePort port, TalkerStream txStream)
		{
			IONode i = port.IONode;
			// The ports come from the left side of the node behind the given port and are indexed
			// by channel below.
			NodePort[] rightPorts = i.GetLeftPorts();
			string ampLinkStreamLabel = "";
			// For the amp link ADAT card output, the per-channel label is a prefix from the
			// factory plus the 1-based channel number instead of the "Ch" numbering.
			bool isAmpLinkCardOut = PortHelper.IsAmplinkADATCardOut(targetType);
			if (isAmpLinkCardOut) {
				ampLinkStreamLabel = ExpansionCardFactory.Instance.AmpLinkPortLabel(i.OwnerDSP);
			}
			for (int c = 0; c < txStream.StreamCount; c++) {
				IONode stream = ExpansionCardFactory.Instance.CreateNode(PortAlign.RIGHT, NetworkNode.IOCardType.OUT8, ownerDSP);
				stream.SetSoIPPrefix(port);
                txStream.GetPropertyNames();

                // A stored ID of "000000" counts as unset: the child's own NodeID is written back
                // to the property; any other stored value replaces the child's NodeID, so IDs
                // survive reloading.
                string nodeIDStr = "nodeID" + (c + 1);	// note: the +1 is because the array is 0 based while the property names are 1 based.
                CreatorProperty cpropNodeID = txStream.GetProperty (nodeIDStr);
                if (cpropNodeID != null) {
                    String idStr = cpropNodeID.GetValueString();
                    if (!idStr.Equals("000000")) {
                        stream.NodeID = idStr;
                    }
                    else {
                        cpropNodeID.SetValue (stream.NodeID);
                    }
                }

				stream.PinIndex = c;
				stream.SlotIndex = slotIndex;
				stream.IoCardType = targetType;
                // The child nodes get no port position of their own.
                stream.PortIndex = -1;
				// Channels are numbered in blocks of eight per stream: j = 1, c = 0 gives "Ch 9".
				String label = "Ch " + ((c + 1) + (8 * j));

				if (isAmpLinkCardOut) {
					label = ampLinkStreamLabel + (c + 1);
				}

                CreatorProperty cprop = txStream.GetProperty (DigitalStream.PROP_CHANNEL_LABEL + (c + 1));
				cprop.SetValue(label);
				stream.TitleString = txStream.LabelString + " Output" + (c + 1);
				stream.LabelString = label;
				containerStream.AddChannel (stream, c);
				// Children are invisible and excluded from printing; they sit at the owner's
				// location only so they belong to the owner DSP.
				stream.Visible = false;
                stream.Printable = false;
				stream.Location = new PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
                ownerDSP.Add(stream);

                if (rightPorts != null) {
                    // Indexes the port array by channel, so it must hold at least StreamCount
                    // entries whenever it is not null; a port without a label only logs a debug
                    // warning.
                    if (rightPorts[c] != null) {
                        if (rightPorts[c].Label == null) {
                            ApplicationLog.Debug (
                                "WARNING::: In SetExpansionCard - TalkerStream port [" + (c + 1) +
                                "] has no Label object");
                        } else {
                        	rightPorts[c].Label.Text = " " + label;
                        }
                    }
                }
			}
			// Called once after all channels exist, so change notifications cover the full channel
			// set.
			outStream.RegisterForMetaChanges ();
		}

		/// <summary>
		/// Creates one node and one port per channel of the card stream, in channel order, and
		/// returns the last port created, or the incoming port when the stream has no channels.
		/// SlotIndex includes slotOffset, so a stream can be assigned to a slot other than
		/// slotIndex.
		/// </summary>
		public NodePort SetOutputStreamInfo(int slotIndex, NetworkNode.IOCardType targetType, bool usesSingleProjectViewPort, ExpansionCard card, NodePort port, int slotOffset, PortInfo portInfo, CardStream outStream)
		{
			CardStream streams = outStream;
			int numChannels = streams.GetNumChannels();
			for (int b = 0; b < numChannels; b++) {
				IONode stream = ExpansionCardFactory.Instance.CreateNode(PortAlign.RIGHT, targetType, ownerDSP);
				AddChannelToStream(stream, slotIndex, b);
				stream.PinIndex = b;
				stream.SlotIndex = slotIndex + slotOffset;
				stream.IoCardType = targetType;	
				port = ownerDSP.CreatePort (portInfo);
				// When a single project view port is used, only the port of channel 0 stays
				// visible; on OUT8 cards channels 1, 3, 5 and 7 are hidden, leaving 0, 2, 4 and 6.
				// A hidden port also gets zero height so it takes no space.
				if (usesSingleProjectViewPort && b > 0) {
				    port.Visible = false;
					port.Height = 0;
				} else if (card.card_type == NetworkNode.IOCardType.OUT8 && b % 2 != 0) {
					// hide odd iocards on AA side, even side is always even and visible
					port.Visible = false;
					port.Height = 0;
				}
				port.IONode = stream;
				streams.SetPort(port, b);
			}
			outStream.RegisterForMetaChanges ();
			return port;
		}

		/// <summary>
		/// Input counterpart of the analog output builder: creates the container sized to the pin
		/// count per stream for the left side, wraps the new input node and gives it one port per
		/// channel, with pins numbered from PinIndex. Assumes the node is an InputStream, since
		/// StreamCount is read through that cast.
		/// </summary>
		public void SetAnalogStreamInInfo(int slotIndex, NetworkNode.IOCardType targetType, ExpansionCard card, ref NodePort port, PortInfo portInfo, ref CardStream inStream, int j,  out CardStream containerStream, out IONode dStream)
		{
			int streamCount = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.LEFT, targetType);
			containerStream = new CompositeAudioStream(streamCount);
			card.AddStream(PortAlign.LEFT, containerStream, j);
			inStream = containerStream;
			dStream = ExpansionCardFactory.Instance.CreateNode(PortAlign.LEFT, targetType, ownerDSP);
			containerStream.WrapStream(dStream);
			containerStream.SetOwnerCard(card);
			dStream.AudioStream = containerStream;
			dStream.Deletable =  ExpansionCardFactory.Instance.UsesVariableStreams(targetType, ownerDSP);
			dStream.SlotIndex = slotIndex;

			if (dStream is InputStream == false) {
				dStream.PinIndex = j;
			} else {
				// Input streams take a block of pins per stream: j = 1 with StreamCount 4 gives
				// PinIndex 4, so channels use pins 4..7.
				dStream.PinIndex = j * (dStream as InputStream).StreamCount;
			}

			dStream.IoCardType = targetType;

            for (int c = 0; c < (dStream as InputStream).StreamCount; c++) {
                port = ownerDSP.CreatePort(portInfo);
                port.IONode = dStream;
                containerStream.SetPort(port, c);


                // Each cardPin property holds the absolute pin; a missing property is only
                // reported on the console and the pin is not stored.
                int pin = (c + dStream.PinIndex);
                String pinPropStr = "cardPin" + (c + 1);
                CreatorProperty cpropPin = dStream.GetProperty(pinPropStr);
                if (cpropPin != null)
                {
					cpropPin.SetValue(pin);
				}
				else
				{
					Console.WriteLine("WARNING: InputStream has no property " + pinPropStr);
				}

			}

			// Sets the ports and pins per channel again while collecting the pins into the list
			// passed to Push.
			List<int> pushArray = new List<int>();
			for (int c = 0; c < (dStream as InputStream).StreamCount; c++)
			{
				port = ownerDSP.CreatePort(portInfo);
				port.IONode = dStream;
				containerStream.SetPort(port, c);


				int pin = (c + dStream.PinIndex);
				pushArray.Add(pin);
				String pinPropStr = "cardPin" + (c + 1);
				CreatorProperty cpropPin = dStream.GetProperty(pinPropStr);
				if (cpropPin != null)
				{
					cpropPin.SetValue(pin);
				}
				else
				{
					Console.WriteLine("WARNING: InputStream has no property " + pinPropStr);
				}

			}
			(dStream as DigitalStream).Push(pushArray);

		}

		/// <summary>
		/// Creates the container sized to the right-side pin count per stream, wraps a new analog
		/// output node, and gives it one port and one cardPin value per channel. outStream is
		/// marked as using dBu, and the pins are pushed to the node once all channels are set.
		/// </summary>
		public void SetAnalogStreamOutInfo(int slotIndex, NetworkNode.IOCardType targetType, ExpansionCard card, ref NodePort port, ref TalkerStream tx, PortInfo portInfo, ref CardStream outStream, int j,  out CardStream containerStream, out IONode dStream)
		{
			int streamCount = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.RIGHT, targetType);
			containerStream = new CompositeAudioStream(streamCount);
			card.AddStream(PortAlign.RIGHT, containerStream, j);
			outStream = containerStream;
			outStream.UsesDBu = true;
            dStream = ExpansionCardFactory.Instance.CreateNode(PortAlign.RIGHT, targetType, ownerDSP);
            
            if (Utils.IsLegacyEsp(ownerDSP as ESP)) {
				string slotStr = "  [S" + (slotIndex + 1) + "]";
				dStream.TitleString += slotStr;
			}

			
            containerStream.WrapStream(dStream);
            containerStream.SetOwnerCard(card);
            dStream.AudioStream = containerStream;

			dStream.Deletable =  ExpansionCardFactory.Instance.UsesVariableStreams(targetType, ownerDSP);
			dStream.SlotIndex = slotIndex;

			// With StreamCount 4, j = 2 gives PinIndex 8 and pins 8..11 for the four channels.
			if (dStream is OutputStream == false) {
				dStream.PinIndex = j;
			} else {
				dStream.PinIndex = j * (dStream as OutputStream).StreamCount;
			}

			dStream.IoCardType = targetType;

            List<int> pushArray = new List<int>();
			for (int c = 0; c < (dStream as OutputStream).StreamCount; c++)
			{
				port = ownerDSP.CreatePort(portInfo);
				port.IONode = dStream;
				containerStream.SetPort(port, c);


				int pin = (c + dStream.PinIndex);
				pushArray.Add(pin);
				String pinPropStr = "cardPin" + (c + 1);
				CreatorProperty cpropPin = dStream.GetProperty(pinPropStr);
				if (cpropPin != null)
				{
					cpropPin.SetValue(pin);
				}
				else
				{
					Console.WriteLine("WARNING: OutputStream has no property " + pinPropStr);
				}

			}
			(dStream as DigitalStream).Push(pushArray);

		}

		/// <summary>
		/// For each channel of the input stream, creates a hidden IN4_STD child node, restores or
		/// records its node ID, numbers and labels it, adds it to the container and the owner DSP,
		/// and copies the label onto the matching right-side port of the wrapped node.
		/// </summary>
		public void SetAnalogInputStreamInfo(int slotIndex, NetworkNode.IOCardType targetType, CardStream inStream, int j, CardStream containerStream, IONode dStream, InputStream rxStream)
		{
			NodePort[] rPorts = dStream.GetRightPorts();
			NetworkNode.IOCardType blockType = NetworkNode.IOCardType.IN4_STD;
			int streamCount = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.LEFT, targetType);

			for (int c = 0; c < rxStream.StreamCount; c++) {
				IONode stream = ExpansionCardFactory.Instance.CreateNode(PortAlign.LEFT, blockType, ownerDSP);
                string nodeIDStr = "nodeID" + (c + 1); // +1 b/c property numbering starts w/ 1 index
                CreatorProperty cpropNodeID = rxStream.GetProperty (nodeIDStr);
                if (cpropNodeID != null) {
                	String idStr = cpropNodeID.GetValueString();
                    // "000000" means the ID has not been stored yet; in that case the child's
                    // generated NodeID is saved into the property.
                    if (!idStr.Equals("000000")) {
						stream.NodeID = idStr;
                    }
                    else {
                        cpropNodeID.SetValue(stream.NodeID);
                    }
                }
				// Pin and port index are both absolute across the card: with a pin count per
				// stream of 4, j = 2 and c = 1 give index 9 and the label "Input 10".
				stream.PinIndex = c + (streamCount * j);
				stream.SlotIndex = slotIndex;
				stream.IoCardType = targetType;
				stream.PortIndex = stream.PinIndex;
				
				String label = "Input " + ((c + 1) + (streamCount * j)); //device GUI channel numbers start with 1


				CreatorProperty cprop = rxStream.GetProperty (DigitalStream.PROP_CHANNEL_LABEL + (c + 1));
				cprop.SetValue(label);
				stream.TitleString = rxStream.LabelString + " Input" + (c + 1);
				stream.LabelString = label;
				containerStream.AddChannel (stream, c);
				stream.Visible = false;
                stream.Printable = false;
				stream.Location = new PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
				ownerDSP.Add (stream);

				if (rPorts != null) {
					if (rPorts [c] != null) {
						if (rPorts [c].Label == null) {
							ApplicationLog.Debug ("WARNING::: In SetExpansionCard - ListenerStream port [" + (c + 1) +
							                      "] has no Label object");
						} else {
							// The trailing space keeps the text apart from the right-side port it
							// labels; output labels use a leading space instead.
							rPorts[c].Label.Text = label + " ";
						}
					}
				}
			}
			inStream.RegisterForMetaChanges ();
		}

		/// <summary>
		/// Output counterpart of the analog input method: creates hidden OUT4 child nodes per
		/// channel, labels them "Output n" with card-wide numbering, and writes the labels onto the
		/// wrapped node's left-side ports.
		/// </summary>
		public void SetAnalogOutputStreamInfo(int slotIndex, NetworkNode.IOCardType targetType, CardStream outStream, int j, CardStream containerStream, IONode dStream, OutputStream txStream)
		{
			NodePort[] lPorts = dStream.GetLeftPorts ();
			NetworkNode.IOCardType blockType = NetworkNode.IOCardType.OUT4;
			int streamCount = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.RIGHT, targetType);

			for (int c = 0; c < txStream.StreamCount; c++) {
                IONode stream = ExpansionCardFactory.Instance.CreateNode(PortAlign.RIGHT, blockType, ownerDSP);

                txStream.GetPropertyNames();

                String nodeIDStr = "nodeID" + (c + 1); // +1 b/c property numbering starts w/ 1 index
                CreatorProperty cpropNodeID = txStream.GetProperty (nodeIDStr);
                if (cpropNodeID != null) {
                	String idStr = cpropNodeID.GetValueString();
                    if (!idStr.Equals("000000")) {
						stream.NodeID = idStr;
                    }
                    else {
                        cpropNodeID.SetValue(stream.NodeID);
                    }
                }

				// With a pin count per stream of 4, j = 1 and c = 0 give pin and port index 4 and
				// the label "Output 5".
				stream.PinIndex = c + (streamCount * j);
				stream.SlotIndex = slotIndex;
				stream.IoCardType = targetType;
				stream.PortIndex = stream.PinIndex; 

				String label = "Output " + ((c + 1) + (streamCount * j));//numbering starts with 1
				CreatorProperty cprop = txStream.GetProperty (DigitalStream.PROP_CHANNEL_LABEL + (c + 1));
				cprop.SetValue(label);
				stream.TitleString = txStream.LabelString + " Output" + (c + 1);
				stream.LabelString = label;
				containerStream.AddChannel (stream, c);
                stream.Visible = false;
                stream.Printable = false;
				stream.Location = new PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
                ownerDSP.Add(stream);

				if (lPorts != null) {
					if (lPorts [c] != null) {
						if (lPorts [c].Label == null) {
							ApplicationLog.Debug ("WARNING::: In SetExpansionCard - TalkerStream port [" + (c + 1) +
							                      "] has no Label object");
						} else {
							lPorts[c].Label.Text = " " + label;
						}
					}
				}
			}
			outStream.RegisterForMetaChanges ();
		}

		/// <summary>
		/// Creates one port per channel with no node attached, so the card stream has its port
		/// slots without any nodes. The same visibility rule as the output side applies, with IN8
		/// cards hiding odd channels; returns the last port, or the incoming port when there are no
		/// channels.
		/// </summary>
		public NodePort SetInputStreamNodeHidingInfo(int slotIndex, NetworkNode.IOCardType targetType, bool usesSingleProjectViewPort, ExpansionCard card, NodePort port, PortInfo portInfo, CardStream inStream)
		{
			CardStream streams = inStream;
			int numChannels = streams.GetNumChannels();
			for (int c = 0; c < numChannels; c++)
			{
				port = ownerDSP.CreatePort(portInfo);
				if (usesSingleProjectViewPort && c > 0) {
					port.Visible = false;
					port.Height = 0;
				} else if (card.card_type == NetworkNode.IOCardType.IN8 && c % 2 != 0) {
					// hide odd iocards on AA side, even side is always even and visible
					port.Visible = false;
					port.Height = 0;
				}
				port.IONode = null;
				streams.SetPort(port, c);
			}

			return port;
		}

		/// <summary>
		/// Output counterpart of the input hiding method: ports without nodes, one per channel,
		/// with OUT8 cards hiding odd channels and a single project view port leaving only channel
		/// 0 visible.
		/// </summary>
		public NodePort SetOutputStreamNodeHidingInfo(int slotIndex, NetworkNode.IOCardType targetType, bool usesSingleProjectViewPort, ExpansionCard card, NodePort port, int slotOffset, PortInfo portInfo, CardStream outStream)
		{
			CardStream streams = outStream;
			int numChannels = streams.GetNumChannels();
			for (int b = 0; b < numChannels; b++)
			{
				port = ownerDSP.CreatePort(portInfo);
				if (usesSingleProjectViewPort && b > 0) {
					port.Visible = false;
					port.Height = 0;
				} else if (card.card_type == NetworkNode.IOCardType.OUT8 && b % 2 != 0) {
					// hide odd iocards on AA side, even side is always even and visible
					port.Visible = false;
					port.Height = 0;
				}
				port.IONode = null;
				streams.SetPort(port, b);
			}

			return port;
		}

		/// <summary>
		/// Grows the slot array through InitExpansionCardArray when it is shorter than slotCount
		/// before storing the card; slotIndex must still fall inside the array.
		/// </summary>
		public void SetExpansionCard(int slotIndex, ExpansionCard card){
			if (expansionCards.Length < slotCount)
                InitExpansionCardArray();
				

			expansionCards[slotIndex] = card;
		}

		/// <summary>
		/// An empty slot defers to the master slot the factory reports for it, so a slot taken by a
		/// card from another slot follows that card; a missing array means false.
		/// </summary>
		public bool CardSupportsGroupMove(int slotIndex) {
			if (expansionCards == null) return false;
			if (expansionCards[slotIndex] != null) {
				return expansionCards[slotIndex].SupportsGroupMove();
			}

			int masterSlot = ExpansionCardFactory.Instance.GetMasterSlotIndex(slotIndex, ownerDSP);
			return expansionCards[masterSlot] != null && expansionCards[masterSlot].SupportsGroupMove();
		}

		/// <summary>
		/// Lets the user reorder the channels of a digital stream through a dialog and applies the
		/// new order to the wrapping composite stream as one undoable step.
		/// </summary>
		public void ReorderCardStreamChannels(DigitalStream dStream){
			 bool declarationAlreadyMade = false;
			 // Reordering takes the block out of parameter sets, so the user is asked first;
			 // Cancel leaves everything unchanged.
			 if (IDEForm.Instance.IsNodeInParameterSet (dStream)) {
				 if (System.Windows.Forms.MessageBox.Show ("Reordering channels will remove this block from parameter sets. Would you like to continue?", "Confirm Change", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
				 {
					 return;
				 }
				 declarationAlreadyMade = true;
			 }
                 
			ReorderChannelsEditor reorderEditor = new ReorderChannelsEditor();
				
			string propname;

            int numChannels = dStream.StreamCount;
            int channelIndex = 0;
            int channelIndex1Based = 1;
            // Reads the "labelN" and "cardPinN" properties for each 1-based channel N; both must
            // exist, and the pin value must parse as an integer.
            while (channelIndex < numChannels) {
            	propname = "label" + channelIndex1Based;
                string label = dStream.GetProperty (propname).GetValue ().ToString ();
                propname = "cardPin" + (channelIndex1Based);
                int pin = Int32.Parse(dStream.GetProperty(propname).GetValue().ToString());
                reorderEditor.AddItem(channelIndex, pin, label);
                
                channelIndex++;
                channelIndex1Based++;
            }

            reorderEditor.SetCapacity(numChannels);
            if (reorderEditor.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            // The node is declared reordered only after the user confirms the dialog, so
            // cancelling it keeps it in its parameter sets.
            if (declarationAlreadyMade) IDEForm.Instance.DeclareNodeReordered(dStream);

			int[] newOrderArray = reorderEditor.ReorderedIndices();
            
			// get the correct composite audio stream from the card:
			CompositeAudioCard card = expansionCards[dStream.SlotIndex] as CompositeAudioCard;
			// If the slot does not hold a composite card, the chosen order is not applied.
			if (card != null) {
	            CompositeAudioStream cstream = (CompositeAudioStream)card.GetStreamThatWrapsNode (dStream);
				cstream.PushReorder(newOrderArray);
				// Pushing and reordering run inside one undo transaction named after the node ID,
				// so a single undo restores the old order.
				dStream.View.GraphDoc.UndoManager.StartTransaction();
				bool withRefresh = true;
				cstream.Reorder(newOrderArray, withRefresh);
				dStream.View.GraphDoc.UndoManager.FinishTransaction("Reorder Channels " + dStream.NodeID);
            }
		}

		/// <summary>
		/// Returns the composite stream that wraps the node, or null when the slot's card is not
		/// composite or the node is neither a listener nor a talker stream.
		/// </summary>
		public CompositeAudioStream GetStreamWrapper(DigitalStream dStream) {
			CompositeAudioCard card = (expansionCards[dStream.SlotIndex] as CompositeAudioCard);
			if (card == null) {
				return null;
			}
			PortAlign whichSide = PortAlign.UNKNOWN;
			if (dStream is ListenerStream) {
				whichSide = PortAlign.LEFT;
			} else if (dStream is TalkerStream) {
				whichSide = PortAlign.RIGHT;
			}
			if (whichSide == PortAlign.UNKNOWN) {
				return null;
			}
			CompositeAudioStream cstream = (CompositeAudioStream)card.GetStreamThatWrapsNode(dStream);
			return cstream;
		}
		
		/// <summary>
		/// Changes the channel count of the stream wrapping the node: without a dialog, setNewCount
		/// is passed to the card; with askDialog true, the card's overload without a count is
		/// called and setNewCount is not used.
		/// </summary>
		public void ChangeChannelCountOnCardStream(DigitalStream dStream, int setNewCount, bool askDialog)
		{
			CompositeAudioCard card = (expansionCards[dStream.SlotIndex] as CompositeAudioCard);
			if (card == null) {
				return;
			}
			PortAlign whichSide = PortAlign.UNKNOWN;
			if (dStream is ListenerStream) {
				whichSide = PortAlign.LEFT;
			} else if (dStream is TalkerStream) {
				whichSide = PortAlign.RIGHT;
			}
			if (whichSide == PortAlign.UNKNOWN) {
				return;
			}
			CompositeAudioStream cstream = (CompositeAudioStream)card.GetStreamThatWrapsNode(dStream);
			if (cstream == null) {
				return;
			}
			if (!askDialog) {
				card.ChangeChannelCount(whichSide, cstream, setNewCount, askDialog);
			} else {
				card.ChangeChannelCount(whichSide, cstream);
			}
		}

		public void AddChannelsToCardStream(DigitalStream dStream)
		{
			CompositeAudioCard card = (expansionCards[dStream.SlotIndex] as CompositeAudioCard);
			if (card == null) {
				return;
			}
			PortAlign whichSide = PortAlign.UNKNOWN;
			if (dStream is ListenerStream) {
				whichSide = PortAlign.LEFT;
			} else if (dStream is TalkerStream) {
				whichSide = PortAlign.RIGHT;
			}
			if (whichSide == PortAlign.UNKNOWN) {
				return;
			}
			CompositeAudioStream cstream = (CompositeAudioStream)card.GetStreamThatWrapsNode(dStream);
			if (cstream == null) {
				return;
			}
			card.AddCompositeChannels(whichSide, cstream);
		}

		/// <summary>
		/// Reselects which card channels a stream uses and writes the choice into its cardPin
		/// properties. Listener streams take the choice from the Dante routing window's stored
		/// transmit subscriptions; talker streams take it from the card and store it as receive
		/// subscriptions.
		/// </summary>
		public void ReselectChannels(DigitalStream dStream)
		{
			CompositeAudioCard card = (expansionCards[dStream.SlotIndex] as CompositeAudioCard);
			if (card == null) {
				return;
			}
			PortAlign whichSide = PortAlign.UNKNOWN;
			if (dStream is ListenerStream) {
				whichSide = PortAlign.LEFT;
			} else if (dStream is TalkerStream) {
				whichSide = PortAlign.RIGHT;
			}
			if (whichSide == PortAlign.UNKNOWN) {
				return;
			}
			CompositeAudioStream cstream = (CompositeAudioStream)card.GetStreamThatWrapsNode(dStream);
			if (cstream == null) {
				return;
			}

			ESP modOwnerDSP = ownerDSP as ESP;
			string[] parts = null;
			DeviceEndpoint endpoint = dStream.ParentEndpoint;
			if (whichSide == PortAlign.LEFT) {
				if (modOwnerDSP != null) {
					modOwnerDSP.UpdateUsedDanteChannels();
				}
				endpoint.OpenDanteRoutingWindow();
				string sss = endpoint.StoredTxSubscriptions;
				// A trailing comma is removed so Split does not return an empty last entry: "1,4,"
				// becomes "1" and "4".
				if (sss.EndsWith(","))
				{
					sss = sss.Remove(sss.Length - 1, 1);
				}
				parts = sss.Split(',');
			} else if (whichSide == PortAlign.RIGHT) {
				if (endpoint == null) return;

				// The card returns zero-based channel indices, and null ends the method without
				// changes; they are stored 1-based, so {0, 3, 4} becomes "1,4,5".
				int[] indices = card.ReselectCompositeChannels(cstream);
				if (indices == null) {
					return;
				}
				parts = new string[indices.Length];
				for (int idx = 0; idx < indices.Length; idx++) {
					parts[idx] = (indices[idx] + 1).ToString();
				}
				endpoint.StoredRxSubscriptions = String.Join(",", parts);
			}


			if (parts == null) {
				return;
			}
			// A count mismatch is only logged; the loop below fills the missing pins by position.
			if (parts.Length != dStream.StreamCount) {
				Console.WriteLine("WARNING: In ExpansionCardManager.ReselectChannels - channel count mismatch");
			}
			// Subscription entries are 1-based, pins zero-based: parts "1,4,5" with four channels
			// give pins 0, 3, 4 and then 3 for the missing fourth entry, which falls back to idx -
			// 1. Entries must parse as a short or the parse throws.
			for (int idx = 1; idx <= dStream.StreamCount; idx++) {
				CreatorProperty cpropPin = dStream.GetProperty("cardPin" + idx);
				if (cpropPin != null) {
					int value;
					if (parts.Length >= idx && !string.IsNullOrEmpty(parts[idx-1])) {
						value = short.Parse(parts[idx-1]) - 1;
					} else {
						value = idx - 1;
					}
					cpropPin.SetValue(value);
				}
			}

			// Recomputes the stream's pin indices from the updated properties before the views are
			// redrawn.
			cstream.PopulatePinIndices(false);
			dStream.InvalidateViews();

		}

		/// <summary>
		/// Adds channelCountToAdd receive channels to a Dante receive stream and reports success.
		/// Returns false without changes when the slot is empty, the card is not an initially
		/// unpopulated variable card or not composite, no stream wraps the node, the left-side
		/// capacity is too small, or the card cannot supply exactly that many free channels.
		/// </summary>
		public bool AddChannelsToCardStream(DanteRx rx, int channelCountToAdd) {
			ExpansionCard expansionCard = expansionCards[rx.SlotIndex];
			if (expansionCard == null) {
				return false;
			}
			if (!expansionCard.IsInitiallyUnpopulatedVariableCard()) {
				return false;
			}

			var compositeCard = expansionCard as CompositeAudioCard;
			if (compositeCard == null) {
				return false;
			}

			PortAlign whichSide = PortAlign.LEFT;
			var stream = (CompositeAudioStream)compositeCard.GetStreamThatWrapsNode(rx);
			if (stream == null) {
				return false;
			}

			// check to see if we can add that many channels
			// card capacity is initially maxed, so if capacity < numberToAdd, we cannot add channels
			if (compositeCard.GetCapacity(whichSide) < channelCountToAdd ) {
				// can't add channels
				return false;
			}

			int[] nextChannels = compositeCard.GetNextAvailableChannels(whichSide, channelCountToAdd);

			if (nextChannels == null) {
				return false;
			}

			if (nextChannels.Length != channelCountToAdd ) {
				return false;
			}


			// Only reached with exactly channelCountToAdd channel indices in hand; always works on
			// the left side of the card.
			AddChannelsToCardStream(rx.SlotIndex, nextChannels, whichSide, stream);
			return true;
		}
	}
}
