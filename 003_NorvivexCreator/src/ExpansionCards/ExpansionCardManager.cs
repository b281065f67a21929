/*
 * Holds one expansion-card object per I/O slot of an owning network node and answers port, node,
 * stream and pin queries across those slots. The slot array is sized from the node's
 * IO_SLOT_COUNT, and PopulateSlots fills it from the node's "slotN" properties. Most other members
 * index into that array by zero-based slot and skip null entries. Port lookups walk neighbouring
 * slots, and port indices from saved files are remapped to current channel positions; selected
 * cards are also written to and read back from XML. Composite streams are found through their
 * owning card to serve child-node, reorder and channel-count undo/redo requests, and
 * GetIONodeByPinIndex folds several logical slots of certain devices onto slot 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.Dante.Views;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.ExpansionCards
{
    public partial class ExpansionCardManager
    {
		private bool turnOnDebugging = false;

        #region Constants

        /// <summary>
        /// Fixed channel counts. Of these, only DEFAULT_CHANNEL_COUNT is read in this class:
        /// MapHistoricalPortIndex uses it as the split point for cards whose physical port count is
        /// larger than their channel count.
        /// </summary>
        public const int COMPOSITE_CHANNEL_COUNT = 8;
        public const int DEFAULT_CHANNEL_COUNT = 8;
		public const int COBRANET_CHANNEL_COUNT = 8;
		public const int ESPLINK_CHANNEL_COUNT = 8;

		public bool BypassAecPostRead;

        #endregion

        #region DRS Routing

        private DanteOfflineTxSelection drs;
        private bool drsWindowLoaded;
        private double drsDeltaX;
        private double drsDeltaY;
        private Window oldWindow;

        #endregion

		/// <summary>
		/// The node whose slots this manager describes. Its indexer supplies each slot's card type,
		/// and its IsInferno/IsRedline checks pick the device-specific paths below.
		/// </summary>
		private NetworkNode ownerDSP;
		/// <summary>
		/// Copied from ownerDSP.IO_SLOT_COUNT when the array is built. Several loops use it rather
		/// than expansionCards.Length as their bound, so the two must stay equal.
		/// </summary>
		private int slotCount;
		/// <summary>
		/// Indexed by zero-based slot. A null entry means no card object exists for that slot,
		/// while a card whose card_type is NONE stands for a spare; most methods skip both.
		/// </summary>
		public ExpansionCard[] expansionCards;

		private int gpioSlotCount;
		private GPI[] gpis;
		private GPO[] gpos;

		/// <summary>
		/// Created on demand by CreateAecStreamManager and released in Dispose; stays null for
		/// owners that do not qualify.
		/// </summary>
		public AECStreamManager aecStreamManager;

		/// <summary>
		/// Created on demand by CreateAudioRouteManager and released in Dispose; stays null for
		/// owners that do not qualify.
		/// </summary>
		public AudioRouteManager audioRouteManager;
		
		private int serialPortCount;
		private Serialin[] serialIns;
		private Serialout[] serialOuts;

		private bool anyCompositeFormsOpen;

        /// <summary>
        /// Only allocates the empty slot array. Card objects are created later by PopulateSlots, so
        /// every slot reads null until then.
        /// </summary>
        public ExpansionCardManager( NetworkNode ownerNode )
        {
            ownerDSP = ownerNode;
            // The field has no initializer, so it is null at this point and the array is always
            // allocated during construction.
            if ( expansionCards == null )
            {
                InitExpansionCardArray();
            }
        }

        /// <summary>
        /// Releases only the two helper managers, and only if they were created; the card objects
        /// in expansionCards are left as they are.
        /// </summary>
        public void Dispose()
        {
			if ( aecStreamManager != null )
			{
				aecStreamManager.Dispose();
			}

			if ( audioRouteManager != null )
			{
				audioRouteManager.Dispose();
			}
		}

		/// <summary>
		/// Builds the stream manager at most once, and only when the owner is an InfernoEsp whose
		/// HasAec reports true; its channel count comes from AecChannelCount. It registers with the
		/// master right after construction, so a later call finds it non-null and does nothing.
		/// </summary>
		public void CreateAecStreamManager()
		{
			InfernoEsp espNode = ownerDSP as InfernoEsp;
			if ( aecStreamManager == null && espNode != null && espNode.HasAec() )
			{
				aecStreamManager = new AECStreamManager( (ESP)ownerDSP, espNode.AecChannelCount );
				aecStreamManager.RegisterWithMaster();
			}
		}

		/// <summary>
		/// Creates the route manager at most once, and only for ESP owners that report IsInferno or
		/// IsRedline. Any other owner leaves the field null.
		/// </summary>
		public void CreateAudioRouteManager()
		{
			ESP e = ownerDSP as ESP;
			if (audioRouteManager == null && e != null)
			{
				if (e.IsInferno() || e.IsRedline())
				{
					audioRouteManager = new AudioRouteManager(e);
				}
			}
		}

        /// <summary>
        /// Reads each slot's card type from the owner and builds that slot's card. The properties
        /// are named "slot1" to "slotN", one-based, while the array is zero-based. After all slots
        /// are built, cards are laid out by SetCardLocations, except on Inferno owners.
        /// </summary>
        public void PopulateSlots()
        {
            if ( expansionCards == null )
            {
                InitExpansionCardArray();
            }

			for (int i = 0; i < slotCount; i++)
            {
				// For i = 0 this reads "slot1", and for i = 3 it reads "slot4".
				string slotPropName = "slot" + ( i + 1 );
				NetworkNode.IOCardType cardType = (NetworkNode.IOCardType)ownerDSP[ slotPropName ];

				// The two branches use different index bases. Card types carrying IsAECAttribute
				// are built with the one-based slot number (i + 1), and every other type is built
				// with the zero-based index i.
				if (EnumHelper.HasAttr<IsAECAttribute>(cardType))
				{
					CreateAECExpansionCard( i + 1 );
				}
				else
				{
					SetExpansionCard( i, cardType );
				}
			}

            // Inferno owners are not laid out here, so their cards keep whatever locations they
            // had before.
            if ( !ownerDSP.IsInferno() )
            {
                SetCardLocations();
            }
        }

        /// <summary>
        /// Returns the last port on the given side of the nearest lower slot that holds a card with
        /// at least one port on that side. The pre-decrement in the loop skips slotIndex itself:
        /// for slotIndex 3 it checks slots 2, 1 and 0 in that order. It returns null when no lower
        /// slot qualifies.
        /// </summary>
        public NodePort GetPreviousPort( int slotIndex, PortAlign portAlign )
        {
            while( ( slotIndex = slotIndex - 1 ) >= 0 )
            {
                ExpansionCard card = expansionCards[ slotIndex ];
                // Check if the card is null or has no ports. Handles null cards from spares which could lead to NullReferenceExceptions.
                if( card != null && card.GetNumPorts( portAlign ) >= 1 )
                {
                    return card.GetLastPort( portAlign );
                }
            }

            return null;
        }

        /// <summary>
        /// Mirror of GetPreviousPort: it checks slots slotIndex+1 up to slotCount-1 and returns the
        /// first port of the first card that has ports on that side. For slotIndex 0 and slotCount
        /// 4 it checks slots 1, 2 and 3, and returns null if none qualifies.
        /// </summary>
        public NodePort GetNextPort( int slotIndex, PortAlign portAlign )
        {
            while( ( slotIndex = slotIndex + 1 ) < slotCount )
            {
                ExpansionCard card = expansionCards[ slotIndex ];
                // Check if the card is null or has no ports. Handles null cards from spares which could lead to NullReferenceExceptions.
                if( card != null && card.GetNumPorts( portAlign ) >= 1 )
                {
                    return card.GetFirstPort( portAlign );
                }
            }

            return null;
        }

        /// <summary>
        /// Applies only to analog cards on owners that are neither Redline nor Inferno. It counts,
        /// separately for each side, the ports held by non-analog cards in lower slots and passes
        /// both counts to the card. A side on which the card has no ports gets 0.
        /// </summary>
        public void SetAnalogPortCorrection( int slotIndex )
        {
            if (ownerDSP.IsRedline() || ownerDSP.IsInferno())
            {
                return;
            }

            ExpansionCard card = expansionCards[ slotIndex ];

            if( card == null )
            {
                return;
            }

            if( !IsAnalog( card.card_type ) )
            {
                return;
            }

            int leftAligned = 0;
            int rightAligned = 0;

            if( card.HasLeftPorts() )
            {
                leftAligned = GetPrevNonAnalogPortCount( slotIndex, PortAlign.LEFT );
            }

            if( card.HasRightPorts() )
            {
                rightAligned = GetPrevNonAnalogPortCount( slotIndex, PortAlign.RIGHT );
            }

            card.SetAnalogPortCorrection( leftAligned, rightAligned );
        }

        /// <summary>
        /// Sums the ports on one side across slots 0 to slotIndex-1, ignoring null slots, spares
        /// (NONE), CNC modules and analog cards. Example: slot 0 is a digital card with 8 left
        /// ports and slot 1 is analog; then slotIndex 2 with LEFT gives 8. It returns 0 when the
        /// array is null or slotIndex is 0.
        /// </summary>
        public int GetPrevNonAnalogPortCount( int slotIndex, PortAlign portAlign )
        {
            if( expansionCards == null )
            {
                return 0;
            }

            int numPorts = 0;
            NodePort[] ports = null;

            for( int i = 0; i < slotIndex; i++ )
            {
                ExpansionCard card = expansionCards[ i ];
                if( card != null && card.card_type != NetworkNode.IOCardType.NONE && card.card_type != NetworkNode.IOCardType.CNC_MODULE && !IsAnalog( card.card_type ) )
                {
                    ports = card.GetPorts( portAlign );
                    if( ports != null && ports.Length > 0 )
                    {
                        numPorts += ports.Length;
                    }
                }
            }

            return numPorts;
        }

        /// <summary>
        /// True for exactly the nine analog card types listed; every other type, including NONE, is
        /// treated as non-analog.
        /// </summary>
        private bool IsAnalog(NetworkNode.IOCardType cardType)
        {
            switch (cardType)
            {
                case NetworkNode.IOCardType.ANALOG2:
                case NetworkNode.IOCardType.ANALOG4:
                case NetworkNode.IOCardType.ANALOG8:
                case NetworkNode.IOCardType.VAR_ANALOG:
                case NetworkNode.IOCardType.ANALOG8_4:
                case NetworkNode.IOCardType.ANALOG8_HB4:
                case NetworkNode.IOCardType.ANALOG8_8:
                case NetworkNode.IOCardType.ANALOG8_4_4:
                case NetworkNode.IOCardType.VAR_ANALOG_DAC:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sets both outputs to null first, so every early return leaves them null. Ports are
        /// returned only for a real card that is neither a spare nor a CNC module; inputs are its
        /// LEFT ports and outputs its RIGHT ports.
        /// </summary>
        public void GetPorts( int slotIndex, out NodePort[] inputPorts, out NodePort[] outputPorts )
        {
            inputPorts = null;
            outputPorts = null;

            if( expansionCards == null )
            {
                return;
            }

            ExpansionCard card = expansionCards[ slotIndex ];
            if( card == null )
            {
                return;
            }

            // Spare has no ports -- can't cast or call GetPorts on non existent ExpansionCard class.
            if( card.card_type == NetworkNode.IOCardType.NONE )
            {
                return;
            }

            // CNC Modules also not supported.
            if( card.card_type == NetworkNode.IOCardType.CNC_MODULE )
            {
                return;
            }

            inputPorts = card.GetPorts( PortAlign.LEFT );
            outputPorts = card.GetPorts( PortAlign.RIGHT );
        }

        /// <summary>
        /// Reads the slot's entry without a null check, so the caller must pass a slot that holds a
        /// card.
        /// </summary>
        public NodePort GetFirstOutputPort( int slotIndex )
        {
            return expansionCards[ slotIndex ].GetFirstPort( PortAlign.RIGHT );
        }

        /// <summary>
        /// Turns a flat port index saved by an older file, counted across all slots with that file
        /// version's port counts, into a flat channel index counted with the newest port counts.
        /// prevNumPorts tracks the file's ports before the current slot, including hidden ones.
        /// prevDspSideChannels tracks the channels before it. The result is 0 when the index falls
        /// past every card.
        /// </summary>
        public int MapHistoricalPortIndex( int oldPortIndex, PortAlign portAlign, Version fileVersion )
        {
            int prevNumPorts = 0;
			int prevDspSideChannels = 0;

            for( int i = 0; i < slotCount; i++ )
            {
                if( expansionCards[ i ] == null )
                {
                    continue;
                }

                int slotNumPorts = ExpansionCardFactory.Instance.GetHistoricalNumPorts( portAlign, fileVersion, expansionCards[ i ].card_type, ownerDSP ); // this port count reflects the number of physical ports.

				int slotNumChannels = ExpansionCardFactory.Instance.GetHistoricalNumPorts( portAlign, new Version( 99, 0, 0, 0), expansionCards[ i ].card_type, ownerDSP ); // always assume the latest and greatest historical port count for DSP-side channels.

                // The target slot is the first one whose running physical-port total goes beyond
                // oldPortIndex.
                if( prevNumPorts + slotNumPorts > oldPortIndex )
                {
					if (IsAESCard(i))
					{
						// Pairs are kept together by rounding the index down to an even number.
						// Example: prevNumPorts 4, prevDspSideChannels 4 and oldPortIndex 7 give 4
						// + 6 - 4 = 6.
						return prevDspSideChannels + ((oldPortIndex / 2) * 2) - prevNumPorts;
					}
                    else if (slotNumPorts == slotNumChannels)
                    {
                        // Port and channel counts agree, so the offset within the card carries
                        // over directly. Example: prevNumPorts 4, prevDspSideChannels 4 and
                        // oldPortIndex 6 give 4 + 2 = 6.
                        return prevDspSideChannels + (oldPortIndex - prevNumPorts);
                    }
                    else if (slotNumPorts > DEFAULT_CHANNEL_COUNT)
                    {
                        // Used when a card had more physical ports than channels and more than
                        // eight ports. Its first eight ports map to the card's first channel and
                        // the rest to the second. Example: with 16 ports, offset 10 gives
                        // prevDspSideChannels + 1, and offset 3 gives prevDspSideChannels.
                        if ((oldPortIndex - prevNumPorts) >= DEFAULT_CHANNEL_COUNT)
                        {
                            return prevDspSideChannels + 1;
                        }
                        return prevDspSideChannels;
                    }
                    else
                    {
                        // Any other mismatched card maps every old port to its first channel.
                        return prevDspSideChannels;
                    }
                }
                else
                {
                    // Hidden ports count toward the file's flat port index but add no channels, so
                    // the two totals can drift apart here.
                    int slotNumHiddenPorts = ExpansionCardFactory.Instance.GetHistoricalNumHiddenPorts( portAlign, fileVersion, expansionCards[ i ].card_type, ownerDSP );
                    
					// A card that spans several slots moves i past its extra slots. With a
					// footprint of 2, i advances by one here, and the loop's i++ then lands on the
					// slot after the card.
					int slotFootprint = GetNumSlotsOccupied( i );
                    i += slotFootprint - 1;
                    
					prevNumPorts += slotNumPorts + slotNumHiddenPorts;
					prevDspSideChannels += slotNumChannels;
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts ports rather than nodes: true when any non-null card has at least one LEFT port.
        /// A null array gives false.
        /// </summary>
        public bool HasInputNodes()
        {
            if (expansionCards != null)
            {
				return expansionCards.Any(t => t != null && (t.GetNumPorts(PortAlign.LEFT) > 0) );
            }
            return false;
        }

        /// <summary>
        /// True when any non-null card has at least one RIGHT port; a null array gives false.
        /// </summary>
        public bool HasOutputNodes()
        {
            if (expansionCards != null)
            {
                return expansionCards.Any(t => t != null && (t.GetNumPorts(PortAlign.RIGHT) > 0));
            }
            return false;
        }

        /// <summary>
        /// Collects input nodes in slot order. A SURROUND card contributes only its first input
        /// node. Cards with no input nodes are skipped. The result is null only when the array
        /// itself is null; no cards yields an empty array.
        /// </summary>
        public IONode[] GetInputNodes()
        {
            if(expansionCards == null)
            {
                return null;
            }

			List<IONode> inputNodes = new List<IONode>();

			foreach (ExpansionCard card in expansionCards)
            {
				if ( card != null )
				{
					IONode[] nodes = card.GetInputNodes();

                    if (nodes == null || nodes.Length == 0)
                    {
                        continue;
                    }

                    if (card.card_type == NetworkNode.IOCardType.SURROUND)
                    {
                        inputNodes.Add(nodes[0]);
                    }
                    else
                    {
					    inputNodes.AddRange( nodes );
                    }
				}
			}

			return inputNodes.ToArray();
        }

        /// <summary>
        /// Collects every output node in slot order. Unlike GetInputNodes, SURROUND cards
        /// contribute all their output nodes here.
        /// </summary>
        public IONode[] GetOutputNodes()
        {
            if(expansionCards == null)
            {
                return null;
            }

			List<IONode> outputNodes = new List<IONode>();

            foreach (ExpansionCard card in expansionCards)
            {
				if ( card != null )
				{
					IONode[] nodes = card.GetOutputNodes();

					if( nodes != null )
					{
						outputNodes.AddRange( nodes );
					}
				}
            }

            return outputNodes.ToArray();
        }

        /// <summary>
        /// Returns null unless the factory reports the owner as a variable amp-link device.
        /// Otherwise it returns the output nodes of the first card, in slot order, whose type
        /// IsAmplinkADATCardOut, or null if there is none.
        /// </summary>
        public IONode[] GetVariableAmpLinkNodes()
        {
            if (!ExpansionCardFactory.Instance.IsVariableAmpLink(ownerDSP))
            {
                return null;
            }

            foreach (ExpansionCard card in expansionCards)
            {
                if (card != null && card.card_type.IsAmplinkADATCardOut())
                {
					return card.GetOutputNodes();
				}
			}

            return null;
        }

        /// <summary>
        /// Inputs come first and then outputs, with the same per-card filtering as GetInputNodes
        /// and GetOutputNodes.
        /// </summary>
        public IONode[] GetIONodes()
        {
            if (expansionCards == null)
            {
                return null;
            }

			List<IONode> ioNodes = GetInputNodes().ToList();
			ioNodes.AddRange( GetOutputNodes() );

			return ioNodes.ToArray();
        }

		/// <summary>
		/// Returns the card's own node list unfiltered, so a SURROUND slot yields all its nodes
		/// here, unlike GetInputNodes. The slot index is not range-checked.
		/// </summary>
		public IONode[] GetIONodes( int slotIndex )
		{
			if (expansionCards[ slotIndex ] == null)
			{
				return null;
			}

			return expansionCards[ slotIndex ].GetIONodes();
		}

		/// <summary>
		/// Returns the first node of each SURROUND card, and only when that node really is a
		/// Surround; other cards are ignored.
		/// </summary>
		public Surround[] GetSurroundNodes()
        {
            if(expansionCards == null)
            {
                return null;
            }

			List<Surround> nodeList = new List<Surround>();

            foreach (ExpansionCard card in expansionCards)
            {
				if ( card == null || card.card_type != NetworkNode.IOCardType.SURROUND )
				{
					continue;
				}

				IONode[] nodes = card.GetIONodes();
				if ( nodes != null && nodes.Length > 0 && nodes[ 0 ] is Surround )
				{
					nodeList.Add( (Surround)nodes[ 0 ] );
				}
			}

			return nodeList.ToArray();
        }

		/// <summary>
		/// Replaces the array outright, dropping any existing cards. The callers in this class only
		/// call it while the array is null.
		/// </summary>
		private void InitExpansionCardArray()
        {
			slotCount = ownerDSP.IO_SLOT_COUNT;
			expansionCards = new ExpansionCard[ slotCount ];
		}

		#region Serialization

		/// <summary>
		/// Writes a "Card" element only for cards reporting IsInitiallyUnpopulatedVariableCard;
		/// other cards write nothing here. Its attributes are the card type's enum name, the
		/// owner's NodeID and the zero-based slot index, followed by whatever the card itself
		/// writes. DeserializeCardFrom reads the cardType and slotIndex attributes back.
		/// </summary>
		public void SerializeCardsTo( XmlTextWriter writer )
		{
			for ( int i = 0; i < expansionCards.Length; i++ )
			{
				if ( expansionCards[ i ] != null )
				{
					if ( expansionCards[ i ].IsInitiallyUnpopulatedVariableCard() )
					{
						writer.WriteStartElement( "Card" );

						string cardType = expansionCards[ i ].card_type.ToString();
						writer.WriteAttributeString( "cardType", cardType );
						writer.WriteAttributeString( "espNodeID", ownerDSP.NodeID );
						writer.WriteAttributeString( "slotIndex", i.ToString() );

						expansionCards[ i ].SerializeCardTo( writer );
						writer.WriteEndElement();
					}
				}
			}
		}

		/// <summary>
		/// Hands the element to the card in the named slot, but only if the card type stored there
		/// has the same enum name as the saved one. It returns quietly when the element has no
		/// attributes or the slot index is not an integer. The slot must hold a card, since its
		/// card_type is read directly.
		/// </summary>
		public void DeserializeCardFrom( XmlNode xmlNode )
		{
			if ( xmlNode.Attributes == null )
			{
				return;
			}

			string cardType = xmlNode.Attributes[ "cardType" ].Value;
			int slotIndex;
			if (!int.TryParse(xmlNode.Attributes[ "slotIndex" ].Value, out slotIndex))
			{
				return;
			}

			if (!expansionCards[slotIndex].card_type.ToString().Equals(cardType))
			{
				// This can occur when a user loads an older file onto a newer version of the CREATOR.
				// In this situation, cards that are card type spare and cards that are variable, whose card type is set when the dspnode's properties are set,
				// will miss or have trouble reading certain history properties and possibly even missing input/output node history properties and maybe streams.
				// The deserializenodefrom() will not be able to find them and they will be skipped, and a DSPNode with the wrong card type won't be created at the end.
				return;
			}

			// Reached only when the saved and current card types match, so the card reads history
			// written by a card of its own type.
			expansionCards[slotIndex].DeserializeCardFrom(xmlNode);
		}

		#endregion

		#region Card and Node Events

		/// <summary>
		/// Forwards a pin property change, passed as a string, to the slot's card; an empty slot is
		/// ignored.
		/// </summary>
		public void SetVariableCardProperty( int slotIndex, int pinIndex, string propertyName, string propValString )
		{
			ExpansionCard card = expansionCards[slotIndex];
			if ( card == null) {
				return;
			}

			card.SetVariableProperty( pinIndex, propertyName, propValString );
		}

		/// <summary>
		/// Checks the node and its slot range, then lets that slot's card drop the node. After
		/// that, every node type except input/output streams and ESPLinkTx causes the owner to
		/// reindex all its ports.
		/// </summary>
		public void VariableNodeRemoved( IONode node )
		{
			if( node == null )
			{
				return;
			}

			int slotIndex = node.SlotIndex;
			if( slotIndex < 0 || slotIndex >= expansionCards.Length )
			{
				return;
			}

			if (expansionCards[slotIndex] == null)
			{
				return;
			}

			expansionCards[ slotIndex ].VariableNodeRemoved( node );

			// Stream and ESPLinkTx removals return before the owner-wide port reindex below.
			if (node is InputStream || node is OutputStream)
			{
				return;
			}

			if( node is ESPLinkTx )
			{
				return;
			}

			ownerDSP.ReindexAllPorts();
		}

		/// <summary>
		/// Forwards to the card in the node's slot, without the range or null checks of
		/// VariableNodeRemoved. The node's SlotIndex must therefore name a slot that holds a card.
		/// </summary>
		public void HideableNodeRemoved( IONode node )
		{
			if( node == null )
			{
				return;
			}

			int slotIndex = node.SlotIndex;

			expansionCards[ slotIndex ].HideableNodeRemoved( node );
		}

        #endregion

        /// <summary>
        /// Lays out cards in two passes, LEFT and then RIGHT, each starting from the factory's base
        /// location for the owner. Null cards, node-hiding cards and spares are skipped. Each card
        /// whose SetLocation returns true moves baseX to its reported right edge plus CARD_SPACING;
        /// baseY stays fixed for the whole pass. Example: base 100, and a card reporting newX 180
        /// puts the next card at 180 + CARD_SPACING.
        /// </summary>
        public void SetCardLocations()
        {
            if( expansionCards == null )
            {
                return;
            }

            int numCards = expansionCards.Length;

            if( numCards == 0 )
            {
                return;
            }

            int baseX;
            int baseY;
            int newX;

			ExpansionCardFactory.Instance.GetBaseLocation( PortAlign.LEFT, ownerDSP, out baseX, out baseY );

            foreach( ExpansionCard card in expansionCards )
            {
                if( card != null && !card.isNodeHidingCard && card.card_type != NetworkNode.IOCardType.NONE && card.SetLocation( PortAlign.LEFT, baseX, baseY, out newX ) )
                {
                    baseX = newX + CARD_SPACING;
                }
            }

            // For the right aligned ports
            ExpansionCardFactory.Instance.GetBaseLocation( PortAlign.RIGHT, ownerDSP, out baseX, out baseY );

            foreach( ExpansionCard card in expansionCards )
            {
                if( card != null && !card.isNodeHidingCard && card.card_type != NetworkNode.IOCardType.NONE && card.SetLocation( PortAlign.RIGHT, baseX, baseY, out newX ) )
                {
                    baseX = newX + CARD_SPACING;
                }
            }
        }

		/// <summary>
		/// Checks one side of a card, looking only at streams that are CompositeAudioStream. Each
		/// channel is compared by reference with child, because both are typed as object. On a
		/// match it returns that stream's ActualCompositeNode, and null otherwise.
		/// </summary>
		private IONode SearchPortAlignForIONode( ExpansionCard card, object child, PortAlign align )
		{
			if( card == null )
			{
				return null;
			}

			for ( int i = 0; i < card.NumCardStreams( align ); ++i )
			{
				CompositeAudioStream digitalStream = card.GetStream( align, i ) as CompositeAudioStream;
				if (digitalStream == null)
				{
					continue;
				}

				for ( int j = 0; j < digitalStream.GetNumChannels(); ++j )
				{
					object o = digitalStream.GetChannel( j );
					if ( o == child )
					{
						return digitalStream.ActualCompositeNode();
					}
				}
			}

			return null;
		}

		/// <summary>
		/// For each slot in order it tries the LEFT side and then the RIGHT side, and returns the
		/// first composite node found. OfType drops the null results of cards with no match.
		/// </summary>
		public IONode GetIONodeOfCompositeChild( object child )
		{
			return expansionCards.Select( card =>
				SearchPortAlignForIONode( card, child, PortAlign.LEFT ) ??
				SearchPortAlignForIONode( card, child, PortAlign.RIGHT ) ).OfType<IONode>().FirstOrDefault();
		}

		/// <summary>
		/// Uses the node's own AudioStream when it has one. Otherwise it searches composite cards
		/// whose type matches for the stream that wraps the node. selectedChannelArray holds
		/// one-based channel numbers: an entry of 3 returns GetChannel(2). A null selection gives
		/// an empty array, and an unresolved stream gives null.
		/// </summary>
		public object[] GetCompositeChildIONodes( IONode digitalStream, int[] selectedChannelArray )
		{
			CardStream cardStream = digitalStream.AudioStream;
			if ( cardStream == null )
			{
				if ( expansionCards == null )
				{
					return null;
				}
				else if ( expansionCards.Length == 0 )
				{
					return null;
				}

				// Stops at the first matching composite card that actually wraps the node; a
				// matching card that does not wrap it lets the search continue.
				for ( int i = 0; i < slotCount; ++i )
				{
					if ( expansionCards[ i ] != null && expansionCards[ i ].CardTypeMatches( digitalStream.IoCardType ) )
					{
						CompositeAudioCard card = expansionCards[ i ] as CompositeAudioCard;
						if ( card != null )
						{
							cardStream = card.GetStreamThatWrapsNode( digitalStream );
							if ( cardStream != null )
							{
								break;
							}
						}
					}
				}
			}

			if ( cardStream == null )
			{
				return null;
			}

			object[] ioNodeArray;
			if ( selectedChannelArray == null )
			{
				ioNodeArray = new object[ 0 ];
			}
			else
			{
				ioNodeArray = new object[ selectedChannelArray.Length ];
				for ( int i = 0; i < selectedChannelArray.Length; i++ )
				{
					ioNodeArray[ i ] = cardStream.GetChannel( selectedChannelArray[ i ] - 1 );
				}
			}

			return ioNodeArray;
		}

		#region Reorder Undo and Redo

		/// <summary>
		/// Finds the card by the stream's SlotIndex and the composite stream that wraps dStream,
		/// then asks that stream to undo its last reorder. The slot must hold a CompositeAudioCard,
		/// because the cast is direct.
		/// </summary>
		public void PopReorder( DigitalStream dStream )
		{
			Console.WriteLine( "Pop Reorder" );

			if ( dStream == null )
			{
				return;
			}

			CompositeAudioCard card = (CompositeAudioCard) expansionCards[ dStream.SlotIndex ];
			if ( card == null )
			{
				return;
			}

			CompositeAudioStream stream = (CompositeAudioStream) card.GetStreamThatWrapsNode( dStream );
			if ( stream == null )
			{
				return;
			}

			stream.PopReorder();
		}

		/// <summary>
		/// Same lookup as PopReorder, then reapplies the stream's reorder.
		/// </summary>
		public void Redo( DigitalStream dStream )
		{
			Console.WriteLine( "Redo" );

			if ( dStream == null )
			{
				return;
			}

			CompositeAudioCard card = (CompositeAudioCard) expansionCards[ dStream.SlotIndex ];
			if ( card == null )
			{
				return;
			}

			CompositeAudioStream stream = (CompositeAudioStream) card.GetStreamThatWrapsNode( dStream );
			if ( stream == null )
			{
				return;
			}

			stream.Redo();
		}
		#endregion

		#region Channel Count Undo and Redo

		/// <summary>
		/// Brings the stream's pin count back to the list from GetChannelsOnUndo. Missing trailing
		/// channels are added, or surplus ones removed, on the LEFT side or on the RIGHT side for
		/// listener streams. The owning card's capacity is then adjusted against the change.
		/// Example: 4 current pins and 6 in the list adds list entries 4 and 5 and lowers capacity
		/// by 2; 6 current and 4 listed removes 2 and raises it by 2.
		/// </summary>
		public void UndoChangeStreamChannelCount( DigitalStream dStream )
		{
			CompositeAudioStream wrapper = GetStreamWrapper( dStream );

			// wrapper is checked for null here, as in RedoChangeStreamChannelCount.
			if ( wrapper == null )
			{
				Console.WriteLine( "In ExpansionCardManager.UndoChangeStreamChannelCount - no stream that wraps node" );
				return;
			}

			List<int> curPins = wrapper.GetPushPinIndices();

			var pop = dStream.GetChannelsOnUndo();

			if ( pop == null )
			{
				Console.WriteLine( "In ExpansionCardManager.UndoChangeAnalogChannelCount - null POP" );
				return;
			}

			// Listener streams sit on the output side, and every other stream on the input side.
			PortAlign align = dStream is ListenerStream ? PortAlign.RIGHT : PortAlign.LEFT;

			// Choosing to use Add/Remove functions not to worry about capacities
            if (pop.Count > curPins.Count)
            {
                int growth = pop.Count - curPins.Count;
                int[] channels = new int[growth];
                // i walks the list entries beyond the current pin count while k fills channels
                // from 0. With 4 current pins and 6 listed, channels becomes { pop[4], pop[5] }.
                for (int i = curPins.Count, k = 0; i < pop.Count; ++i, ++k)
                {
                    channels[k] = pop[i];
                }

                AddChannelsToCardStream(dStream.SlotIndex, channels, align, wrapper);
				
				// correct capacity manually...
				if ( align == PortAlign.LEFT )
				{
					wrapper.ownerCard.ModifyInputCapacity( -growth );
				}
				else
				{
					wrapper.ownerCard.ModifyOutputCapacity( -growth );
				}

				return;
            }

			// When the counts match this is zero, and that zero is passed to the removal and to
			// both capacity calls.
			int shrinkage = curPins.Count - pop.Count;
			RemoveChannelsFromCardStream( dStream.SlotIndex, shrinkage, align, wrapper );

			if ( align == PortAlign.LEFT )
			{
				wrapper.ownerCard.ModifyInputCapacity( shrinkage );
			}
			else
			{
				wrapper.ownerCard.ModifyOutputCapacity( shrinkage );
			}
		}

		/// <summary>
		/// Mirror of UndoChangeStreamChannelCount, but driven by the list from GetChannelsOnRedo,
		/// with the same grow-or-shrink and capacity rules.
		/// </summary>
		public void RedoChangeStreamChannelCount( DigitalStream dStream )
		{
			CompositeAudioStream wrapper = GetStreamWrapper( dStream );
			if ( wrapper == null )
			{
				Console.WriteLine( "In ExpansionCardManager.RedoChangeStreamChannelCount - no stream that wraps node" );
				return;
			}

			List<int> curPins = wrapper.GetPushPinIndices();

			var push = dStream.GetChannelsOnRedo();

			if ( push == null )
			{
				Console.WriteLine( "In ExpansionCardManager.RedoChangeAnalogChannelCount - null PUSH" );
				return;
			}

			// right or left
			PortAlign align = dStream is ListenerStream ? PortAlign.RIGHT : PortAlign.LEFT;

			if ( push.Count > curPins.Count )
			{
				int growth = push.Count - curPins.Count;
				int[] channels = new int[ growth ];
				for ( int i = curPins.Count, k = 0; i < push.Count; ++i, ++k )
				{
					channels[ k ] = push[ i ];
				}

				AddChannelsToCardStream( dStream.SlotIndex, channels, align, wrapper );

				// correct capacity manually...
				if (align == PortAlign.LEFT) {
					wrapper.ownerCard.ModifyInputCapacity( -growth );
				} else {
					wrapper.ownerCard.ModifyOutputCapacity( -growth );
				}

				return;
			}

			int shrinkage = curPins.Count - push.Count;
			RemoveChannelsFromCardStream( dStream.SlotIndex, shrinkage, align, wrapper );
			
			if (align == PortAlign.LEFT) {
				wrapper.ownerCard.ModifyInputCapacity( shrinkage );
			}
			else {
				wrapper.ownerCard.ModifyOutputCapacity( shrinkage );
			}
		}

		#endregion

		/// <summary>
		/// Finds the stream the same way as the overload that takes a channel selection, but
		/// returns every channel in stream order, indexed from zero. It gives null when no stream
		/// can be found.
		/// </summary>
		public object[] GetCompositeChildIONodes( IONode digitalStream )
		{
			CardStream cardStream = digitalStream.AudioStream;
			if ( cardStream == null )
			{
				if ( expansionCards == null )
				{
					return null;
				}
				else if ( expansionCards.Length == 0 )
				{
					return null;
				}

				for ( int i = 0; i < slotCount; ++i )
				{
					if ( expansionCards[ i ] != null && expansionCards[ i ].CardTypeMatches( digitalStream.IoCardType ) )
					{
						CompositeAudioCard card = expansionCards[ i ] as CompositeAudioCard;
						if ( card != null )
						{
							cardStream = card.GetStreamThatWrapsNode( digitalStream );
							if ( cardStream != null )
							{
								break;
							}
						}
					}
				}
			}

			if ( cardStream == null )
			{
				return null;
			}

			// A stream with no channels yields an empty array rather than null.
			int numChannels = cardStream.GetNumChannels();
			object[] ioNodeArray = new object[ numChannels ];

			for ( int i = 0; i < numChannels; ++i )
			{
				ioNodeArray[ i ] = cardStream.GetChannel( i );
			}

			return ioNodeArray;
		}


        /// <summary>
        /// Finds the node behind a one-based pin on a slot. pinIndex starts as initialPinIndex and
        /// is overwritten whenever a stream lookup maps it. There are three paths: Inferno owners
        /// below slot 5, Redline owners below slot 4 (when the factory treats ANALOG8_8 as variable
        /// analog), and the general per-slot lookup.
        /// </summary>
        public IONode GetIONodeByPinIndex(int slotIndex, int initialPinIndex, out int pinIndex)
        {
            pinIndex = initialPinIndex;

            // ESP-88PP/ESP-124 Special Case
            if (ownerDSP.IsInferno() && (slotIndex < 5))
            {
                // Each logical slot below 5 maps to slot 0 with a side and a pin offset. Example:
                // slot 3, pin 2 becomes slot 0, LEFT, pin 6.
                int newPinIndex = pinIndex;
                PortAlign currentAlign = PortAlign.UNKNOWN;

                switch (slotIndex)
                {
                    // Slot 0 keeps its own index and pin and only fixes the side to output.
                    case 0:
                        {
                            // 8_DiR(output)
                            currentAlign = PortAlign.RIGHT;
                        }
                        break;
                    case 1:
                        {
                            // 4in4out(output)
                            currentAlign = PortAlign.RIGHT;
                            slotIndex = (int)ExpansionSlots.Slot_0;
                            newPinIndex += 4;
                        }
                        break;
                    case 2:
                        {
                            // ALIN4/ALIN8(input)
                            currentAlign = PortAlign.LEFT;
                            slotIndex = (int)ExpansionSlots.Slot_0;
                        }
                        break;
                    case 3:
                        {
                            // 4in4out(input)
                            currentAlign = PortAlign.LEFT;
                            slotIndex = (int)ExpansionSlots.Slot_0;
                            newPinIndex += 4;
                        }
                        break;
                    case 4:
                        {
                            // Always Digital (input)
                            currentAlign = PortAlign.LEFT;
                            slotIndex = (int)ExpansionSlots.Slot_0;
                            newPinIndex += 8;
                        }
                        break;
                }

                // Every folded case reads slot 0, whose card is used without a null check.
                ExpansionCard card = expansionCards[slotIndex];
                CardStream cardStream = card.MapIndexToStream(newPinIndex, currentAlign, out pinIndex);
                if (cardStream == null)
                {
                    return null;
                }

                return cardStream.GetCompositeNode();
            }

            // ESP-88F/ESP-124/ESP-412P/ESP-160P Special Case
            if (ownerDSP.IsRedline() && (slotIndex < 4) && ExpansionCardFactory.Instance.IsVariableAnalog(NetworkNode.IOCardType.ANALOG8_8))
            {
                // Same folding as the Inferno path, but the slot-to-offset table depends on the
                // owner's device type.
                int newPinIndex = pinIndex;
                PortAlign currentAlign = PortAlign.UNKNOWN;

                // Any device type not matched here, including ESP00, leaves currentAlign at
                // UNKNOWN and slotIndex unchanged before the lookup. Example: ESP412 slot 3, pin 1
                // becomes slot 0, RIGHT, pin 9.
                switch (((ESP)ownerDSP).DeviceType)
                {
                    case DeviceTypes.ESP124:
                        {
                            switch (slotIndex)
                            {
                                case (int)ExpansionSlots.Slot_0:
                                    {
                                        // ALIN4/ALIN8(input)
                                        currentAlign = PortAlign.LEFT;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_1:
                                    {
                                        // 4in4out(output)
                                        currentAlign = PortAlign.RIGHT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 4;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_2:
                                    {
                                        // 4in4out(input)
                                        currentAlign = PortAlign.LEFT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 4;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_3:
                                    {
                                        // Always Digital (input)
                                        currentAlign = PortAlign.LEFT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 8;
                                    }
                                    break;

                            }
                        }
                        break;
                    case DeviceTypes.ESP160:
                        {
                            switch (slotIndex)
                            {
                                case (int)ExpansionSlots.Slot_0:
                                    {
                                        // Analog(input)
                                        currentAlign = PortAlign.LEFT;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_1:
                                    {
                                        // Always Digital(input)
                                        currentAlign = PortAlign.LEFT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 4;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_2:
                                    {
                                        // Card (input)
                                        currentAlign = PortAlign.LEFT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 8;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_3:
                                    {
                                        // Card (input)
                                        currentAlign = PortAlign.LEFT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 12;
                                    }
                                    break;

                            }
                        }
                        break;
                    case DeviceTypes.ESP412:
                        {
                            switch (slotIndex)
                            {
                                case (int)ExpansionSlots.Slot_0:
                                    {
                                        // Analog(input)
                                        currentAlign = PortAlign.LEFT;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_1:
                                    {
                                        // Always Digital(output)
                                        currentAlign = PortAlign.RIGHT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_2:
                                    {
                                        // Card (output)
                                        currentAlign = PortAlign.RIGHT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 4;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_3:
                                    {
                                        // Card (output)
                                        currentAlign = PortAlign.RIGHT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 8;
                                    }
                                    break;
                            }
                        }
                        break;
                    case DeviceTypes.ESP88F:
                        {
                            switch (slotIndex)
                            {
                                case (int)ExpansionSlots.Slot_0:
                                    {
                                        // Card (input)
                                        currentAlign = PortAlign.LEFT;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_1:
                                    {
                                        // Card (output)
                                        currentAlign = PortAlign.RIGHT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_2:
                                    {
                                        // Always Digital (input)
                                        currentAlign = PortAlign.LEFT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 4;
                                    }
                                    break;
                                case (int)ExpansionSlots.Slot_3:
                                    {
                                        // Always Digital (output)
                                        currentAlign = PortAlign.RIGHT;
                                        slotIndex = (int)ExpansionSlots.Slot_0;
                                        newPinIndex += 4;
                                    }
                                    break;
                            }
                        }
                        break;
                    case DeviceTypes.ESP00:
                        break;
                }

                // On this path slotIndex is the folded slot, which is slot 0 for every matched
                // case.
                ExpansionCard card = expansionCards[slotIndex];
                CardStream cardStream = card.MapIndexToStream(newPinIndex, currentAlign, out pinIndex);
                if (cardStream == null)
                {
                    return null;
                }

                return cardStream.GetCompositeNode();
            }

            if (expansionCards[slotIndex] == null)
            {
                return null;
            }

            ExpansionCard expCard = expansionCards[slotIndex];
            // Composite-stream cards other than PSTN and USB map the pin through the card's
            // streams. Amp-link ADAT output cards map the whole range on the RIGHT side. Other
            // cards split at the owner's DigitalOffset: with an offset of 8, pin 8 maps LEFT at 8
            // and pin 10 maps RIGHT at 2.
            if (ExpansionCardFactory.Instance.UsesCompositeStreams(expCard.card_type, ownerDSP) && expCard.card_type != NetworkNode.IOCardType.PSTN && expCard.card_type != NetworkNode.IOCardType.USB)
            {
                int digitalOffset = ownerDSP.DigitalOffset();
                CardStream cardStream = null;

                if (expCard.card_type.IsAmplinkADATCardOut())
                {
                    cardStream = expCard.MapIndexToStream(initialPinIndex, PortAlign.RIGHT, out pinIndex);
                }
                else
                {
                    // The comparison is inclusive, so a pin equal to the offset still counts as an
                    // input.
                    if (initialPinIndex <= digitalOffset)
                    {
                        cardStream = expCard.MapIndexToStream(initialPinIndex, PortAlign.LEFT, out pinIndex);
                    }
                    else
                    {
                        cardStream = expCard.MapIndexToStream(initialPinIndex - digitalOffset, PortAlign.RIGHT, out pinIndex);
                    }
                }

                if (cardStream == null)
                {
                    return null;
                }

                return cardStream.GetCompositeNode();
            }

            // Plain node scan. pinIndex still equals initialPinIndex here. VoIP, PSTN and USB
            // nodes match through their own adjusted indices, and all other nodes compare their
            // zero-based PinIndex plus one against it.
            foreach (IONode node in expansionCards[slotIndex].GetIONodes())
            {
                int pin = node.PinIndex;

                if (node is Output)
                {
                    // Outputs on 4-in/4-out cards are numbered after the four inputs. Output
                    // PinIndex 1 becomes pin 5, which matches pinIndex 6.
                    if (node.IoCardType == NetworkNode.IOCardType.IN4OUT4 || node.IoCardType == NetworkNode.IOCardType.IN4OUT4_NEW)
                    {
                        pin += 4;
                    }
                }

                if (node is VoipRx && ((VoipRx)node).MatchesAdjustedIndex(pinIndex))
                {
                    return node;
                }

                if (node is VoipTx && ((VoipTx)node).AdjustedPinIndex == pinIndex)
                {
                    return node;
                }

                if (node is PstnRx && ((PstnRx)node).MatchesAdjustedIndex(pinIndex))
                {
                    return node;
                }

                if (node is PstnTx && ((PstnTx)node).AdjustedPinIndex == pinIndex)
                {
                    return node;
                }

                if (node is UsbRx && ((UsbRx)node).MatchesAdjustedIndex(pinIndex))
                {
                    return node;
                }

                if (node is UsbTx && ((UsbTx)node).MatchesAdjustedIndex(pinIndex))
                {
                    return node;
                }

                if (pin + 1 == pinIndex)
                {
                    return node;
                }
            }

            // Null when no node on the slot matches the pin.
            return null;
        }
    }
}
