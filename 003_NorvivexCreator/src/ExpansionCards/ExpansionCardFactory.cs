/*
 * Maps audio expansion card types to everything derived from them: card objects with their left
 * and right streams, the input and output nodes shown for a card, node titles, labels and colours,
 * stream, pin and port counts, and the text forms used when cards are read from or written to
 * device data. One shared object is reached through Instance, and many methods are lookups keyed
 * on the card type and on whether the owning device is an ESP (and which ESP family) or a Gonzo.
 * Node creation looks up a NodeInfo in IDEForm's project configuration, builds the node through
 * AbstractNode, then runs one or both title setters, so a setter run later overwrites colours and
 * titles set earlier. The static chain colours and AmpLink label strings are read by several
 * methods.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Text.RegularExpressions;

using Norvivex.LegoLib;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;

namespace Norvivex.Creator.ExpansionCards
{
    using Define = Norvivex.Creator.Net.Define;
    /// <summary>
    /// Every field is static and the only constructor is private, so callers go through Instance.
    /// The static members (the card builders, UsesSubscriptions, GetPortAlign and the serializers)
    /// can be called without it. CreateNode reaches UsesCompositeStreams through Instance rather
    /// than this, which is the same object once it has been created.
    /// </summary>
    public class ExpansionCardFactory
    {
        #region Constants
        // this color coding convention is used only for STD cards and Inferno cards
        protected static Color InChainColor = Color.LawnGreen;
        /// <summary>
        /// Title background for output-side nodes: talker streams, Output nodes, and every node
        /// that SetNodeAttributes does not mark as in-chain, including nodes that are neither GP
        /// nor serial.
        /// </summary>
        protected static Color OutChainColor = Color.Gold;

        #region AmpLink and VariableAmpLink Properties

        // EspAmpLink port names as displayed on
        // ESP port palette
        public static string REDLINE_AMPLINK_NETLIST_LABEL = "AmpLink-Ch ";
        /// <summary>
        /// AmpLinkNetlistLabel picks among the four netlist labels by device family and by
        /// IsVariableAmpLink. With the values as assigned, Inferno and Redline ESPs get 'AmpLink-Ch
        /// ' whether variable or not, and every other ESP gets the literal 'Ch '. Changing one of
        /// these fields changes only its own device and variant combination.
        /// </summary>
        public static string INFERNO_AMPLINK_NETLIST_LABEL = "AmpLink-Ch ";
        /// <summary>
        /// Port labels returned by AmpLinkPortLabel. Each holds 'Ch ', the same as that method's
        /// own fallback, so every path of AmpLinkPortLabel yields 'Ch ' with these values.
        /// </summary>
        public static string REDLINE_AMPLINK_PORT_LABEL = "Ch ";
        public static string INFERNO_AMPLINK_PORT_LABEL = "Ch ";

        // VariableEspAmpLink port names as displayed on
        // ESP port palette
        public static string REDLINE_VAR_AMPLINK_NETLIST_LABEL = "AmpLink-Ch ";
        /// <summary>
        /// Variable-stream counterparts, chosen when IsVariableAmpLink reports that some AmpLink
        /// out card type uses variable streams on the device.
        /// </summary>
        public static string INFERNO_VAR_AMPLINK_NETLIST_LABEL = "AmpLink-Ch ";
        public static string REDLINE_VAR_AMPLINK_PORT_LABEL = "Ch ";
        public static string INFERNO_VAR_AMPLINK_PORT_LABEL = "Ch ";

        #endregion

        #region Slots

        // slot numbers for new expansion cards that
        // will be installed in populatable card slots
        // these are used to determine which new cards
        // need link
        public static int Dante64Slot = 7;
        public static int AECSlot = 8;
        public static int VOIPSlot = 9;
        public static int USBSlot = 10;
        public static int PSTNSlot = 11;

        // ESPLink cards are similar to Dante cards,
        // and are allowed in populatable slots,
        // but they should default to being unpopulated
        public static int ESPLinkSlot = 6;

        #endregion

        /// <summary>
        /// Membership set for AudioInfoHasDante. It includes DANTE_MODULE, which IsVariableDante
        /// and UsesSubscriptions leave out, so a slot holding only that module still counts as
        /// having Dante here.
        /// </summary>
        private static readonly NetworkNode.IOCardType[] _hasDanteCardTypes = new NetworkNode.IOCardType[]
        {
            NetworkNode.IOCardType.DANTE_MODULE,
            NetworkNode.IOCardType.DANTE0_16,
            NetworkNode.IOCardType.DANTE0_8,
            NetworkNode.IOCardType.DANTE16_0,
            NetworkNode.IOCardType.DANTE16_16,
            NetworkNode.IOCardType.DANTE32_32,
            NetworkNode.IOCardType.DANTE64_64,
            NetworkNode.IOCardType.DANTE8_0,
            NetworkNode.IOCardType.DANTE8_8
        };

        #endregion

        #region Constructors
        /// <summary>
        /// Backing field for the shared factory; null until Instance is first read.
        /// </summary>
        private static ExpansionCardFactory _instance = null;

        /// <summary>
        /// Private, so Instance is the only way to obtain a factory.
        /// </summary>
        private ExpansionCardFactory() {}

        /// <summary>
        /// Creates the factory on the first read and returns that same object on every later read.
        /// </summary>
        public static ExpansionCardFactory Instance
        {
            get
            {
                if( _instance == null )
                {
                    _instance = new ExpansionCardFactory ();
                    // Init runs once, after the new object is already stored in _instance; its
                    // body is empty, so construction has no further side effects.
                    _instance.Init ();
                }
                return _instance;
            }
        }

        private void Init()
        {
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Convenience overload for callers that only know whether composite streams apply. It
        /// forwards to the four-argument overload with pre-gain LED and single-port both off, so
        /// input channel streams get no LED flag and ADAT out channel streams are built without the
        /// single-port option.
        /// </summary>
        public ExpansionCard CreateExpansionCard( NetworkNode.IOCardType cardType, bool usesCompositeStreams )
        {
            // use the default case for usesPreGainLED and usesSinglePort
            // which is false
            bool usesSinglePort = false;
            bool usesPreGainLED = false;

            return CreateExpansionCard(cardType, usesCompositeStreams, usesPreGainLED, usesSinglePort);
        }

        /// <summary>
        /// Builds a CompositeAudioCard from the type alone and marks it
        /// isInitiallyUnpopulatedVariableCard. No switch on the type runs here, so unlike the other
        /// overloads it never returns null, and it passes no stream counts and adds no streams.
        /// </summary>
        public ExpansionCard CreateExpansionCard(NetworkNode.IOCardType cardType)
        {
         return new CompositeAudioCard(cardType)
         {
            isInitiallyUnpopulatedVariableCard = true
         };
        }

        /// <summary>
        /// Shared builder for the ADAT output types. With composite streams it returns a
        /// CompositeAudioCard with no left and one right stream and adds nothing more. Otherwise a
        /// ChannelAudioCard gets one right-aligned ChannelAudioStream of numChannels channels that
        /// also carries usesSinglePort. Example: OUT8_ADAT on the channel path gives one right
        /// stream of 8 channels.
        /// </summary>
        static ExpansionCard MakeADATCardOut( NetworkNode.IOCardType cardType, int numChannels, bool usesCompositeStreams, bool usesSinglePort )
        {
            if( usesCompositeStreams )
                return new CompositeAudioCard( cardType, 0, 1 );

            ExpansionCard card = new ChannelAudioCard( cardType, 0, 1 );
            CardStream stream = new ChannelAudioStream( numChannels, usesSinglePort );
            card.AddStream( PortAlign.RIGHT, stream, 0 );
            return card;
        }

        /// <summary>
        /// Input-side counterpart of MakeADATCardOut, always on the channel path: one left stream
        /// of numChannels channels, with no composite or single-port choice. IN8 is built through
        /// it as well as IN8_ADAT and IN4_ADAT.
        /// </summary>
        static ExpansionCard MakeADATCardIn( NetworkNode.IOCardType cardType, int numChannels )
        {
            ExpansionCard card = new ChannelAudioCard( cardType, 1, 0 );
            CardStream stream = new ChannelAudioStream( numChannels );
            card.AddStream( PortAlign.LEFT, stream, 0 );
            return card;
        }

        /// <summary>
        /// Main builder. Network and fixed composite types return directly from their case, and
        /// channel types fall through to the shared return with card set. The two counts passed to
        /// each card constructor match the number of LEFT and RIGHT streams that the channel paths
        /// add. Any type with no case, such as NOCARD, DANTE_MODULE, CNC_MODULE, AES3 or AEC12,
        /// leaves card null and null is returned, so callers must handle a null card.
        /// </summary>
        public ExpansionCard CreateExpansionCard( NetworkNode.IOCardType cardType, bool usesCompositeStreams, bool usesPreGainLED, bool usesSinglePort )
        {
            ExpansionCard card = null;
            CardStream stream = null;
            switch( cardType )
            {
                #region AnalogStreams
                // Network cards are always composite, whatever usesCompositeStreams says; that
                // flag only matters for IN4OUT4, IN4OUT4_NEW and the ADAT output types. CobraNet
                // and Dante types with the same channel counts share a case and build identical
                // cards, and the counts equal GetDefaultStreamCount's LEFT and RIGHT values, e.g.
                // COBRANET16_8 gives 2 and 1.
                case NetworkNode.IOCardType.COBRANET0_16:
                case NetworkNode.IOCardType.DANTE0_16:
                    return new CompositeAudioCard( cardType, 0, 2 );
                case NetworkNode.IOCardType.COBRANET0_8:
                case NetworkNode.IOCardType.DANTE0_8:
                    return new CompositeAudioCard( cardType, 0, 1 );
                case NetworkNode.IOCardType.COBRANET16_0:
                case NetworkNode.IOCardType.DANTE16_0:
                    return new CompositeAudioCard( cardType, 2, 0 );
                case NetworkNode.IOCardType.COBRANET16_16:
                case NetworkNode.IOCardType.DANTE16_16:
                    return new CompositeAudioCard( cardType, 2, 2 );
                case NetworkNode.IOCardType.COBRANET16_8:
                    return new CompositeAudioCard( cardType, 2, 1 );
                case NetworkNode.IOCardType.COBRANET8_0:
                case NetworkNode.IOCardType.DANTE8_0:
                    return new CompositeAudioCard( cardType, 1, 0 );
                case NetworkNode.IOCardType.COBRANET8_16:
                    return new CompositeAudioCard( cardType, 1, 2 );
                case NetworkNode.IOCardType.COBRANET8_8:
                case NetworkNode.IOCardType.DANTE8_8:
                    return new CompositeAudioCard( cardType, 1, 1 );

                // The larger Dante cards get 4 and 8 streams per side, the same figures
                // GetDefaultStreamCount returns for them.
                case NetworkNode.IOCardType.DANTE32_32:
                    return new CompositeAudioCard( cardType, 4, 4 );
                case NetworkNode.IOCardType.DANTE64_64:
                    return new CompositeAudioCard( cardType, 8, 8 );
                #endregion

                #region ChannelStreams
                // Input-only channel cards: one left stream and no right. STD4INS2 shares this
                // case, so it is built exactly like IN4.
                case NetworkNode.IOCardType.STD4INS2:
                case NetworkNode.IOCardType.IN4:
                case NetworkNode.IOCardType.IN4_STD:
                case NetworkNode.IOCardType.IN2:
                case NetworkNode.IOCardType.IN2_STD:
                    card = new ChannelAudioCard( cardType, 1, 0 );
                    // Channel count: IN2 and IN2_STD give 2, and every other type in this case
                    // (STD4INS2, IN4, IN4_STD) gives 4.
                    stream = new ChannelAudioStream( ( ( cardType == NetworkNode.IOCardType.IN2 ) || ( cardType == NetworkNode.IOCardType.IN2_STD ) ) ? 2 : 4 );
                    // Only input channel cards honour usesPreGainLED. If the caller takes the flag
                    // from UsesPreGainLED, only IN4_STD on Redline or Inferno devices sets it.
                    if( usesPreGainLED )
                        ( stream as ChannelAudioStream ).uses_preGainLED = true;
                    card.AddStream( PortAlign.LEFT, stream, 0 );
                    break;

                // The two combo types fill two slots (see GetNumSlotsOccupied, and the numSlots of
                // 2 set by ConvertStringToCardType). In composite mode the card gets one stream
                // count per side and nothing else is added.
                case NetworkNode.IOCardType.IN4OUT4:
                case NetworkNode.IOCardType.IN4OUT4_NEW:
                    if( usesCompositeStreams )
                    {
                        card = new CompositeAudioCard( cardType, 1, 1 );
                    }
                    else
                    {
                        // Channel mode adds a 4-channel stream on each side, and the same local
                        // variable is reused for both.
                        card = new ChannelAudioCard( cardType, 1, 1 );
                        stream = new ChannelAudioStream( 4 );
                        card.AddStream( PortAlign.LEFT, stream, 0 );

                        // After this assignment stream refers to the right-hand stream, so the
                        // UsesDBu flag set next applies to the output side only and the left
                        // stream keeps its default.
                        stream = new ChannelAudioStream( 4 );
                        card.AddStream( PortAlign.RIGHT, stream, 0 );

                        ( stream as ChannelAudioStream ).UsesDBu = true;
                    }
                    break;
                #endregion

                // ADAT inputs: IN4_ADAT builds a 4-channel stream, and both IN8 and IN8_ADAT build
                // an 8-channel one, all through MakeADATCardIn, so IN8 is built the same as
                // IN8_ADAT.
                case NetworkNode.IOCardType.IN4_ADAT:
                    card = MakeADATCardIn( cardType, 4 );
                    break;
                case NetworkNode.IOCardType.IN8:
                case NetworkNode.IOCardType.IN8_ADAT:
                    card = MakeADATCardIn( cardType, 8 );
                    break;

                #region ChannelStreams
                // Output channel cards: one right stream, no left, and UsesDBu is set on that
                // stream. OUT2 gets 2 channels, and STD4OUTS2, OUT4 and OUT4_STD get 4.
                case NetworkNode.IOCardType.STD4OUTS2:
                case NetworkNode.IOCardType.OUT4:
                case NetworkNode.IOCardType.OUT4_STD:
                case NetworkNode.IOCardType.OUT2:
                    card = new ChannelAudioCard( cardType, 0, 1 );
                    stream = new ChannelAudioStream( ( cardType == NetworkNode.IOCardType.OUT2 ) ? 2 : 4 );
                    card.AddStream( PortAlign.RIGHT, stream, 0 );
                    ( stream as ChannelAudioStream ).UsesDBu = true;
                    break;
                #endregion

                // OUT8 is built here directly with UsesDBu set. The ADAT outputs are built by
                // MakeADATCardOut, which sets no UsesDBu flag on their streams.
                case NetworkNode.IOCardType.OUT8:
                    card = new ChannelAudioCard( cardType, 0, 1 );
                    stream = new ChannelAudioStream( 8 );
                    card.AddStream( PortAlign.RIGHT, stream, 0 );
                    ( stream as ChannelAudioStream ).UsesDBu = true;
                    break;
                // Besides the combo cards, the ADAT outputs are the only types that follow
                // usesCompositeStreams, and they are the only types that use usesSinglePort.
                // UsesCompositeStreams returns true for them on any ESP, and
                // UsesSinglePortPerStream also limits single-port to ESPs.
                case NetworkNode.IOCardType.OUT4_ADAT:
                    card = MakeADATCardOut( cardType, 4, usesCompositeStreams, usesSinglePort );
                    break;
                case NetworkNode.IOCardType.OUT8_ADAT:
                    card = MakeADATCardOut( cardType, 8, usesCompositeStreams, usesSinglePort );
                    break;
                // Surround is composite with two left streams and no right, whatever the flags.
                case NetworkNode.IOCardType.SURROUND:
                    card = new CompositeAudioCard( cardType, 2, 0 );
                    break;

                #region ChannelStreams
                // The two VoIP types share CreateVOIPCard and differ only in channels per side: 2
                // and 2 for VOIP, 1 and 1 for VOIP1Channel. ConvertStringToCardType and
                // DeserializeIOCardTypeForModule choose VOIP1Channel for one device type.
                case NetworkNode.IOCardType.VOIP:
                    card = CreateVOIPCard( cardType, 2, 2 );
                    break;
                case NetworkNode.IOCardType.VOIP1Channel:
					card = CreateVOIPCard(cardType, 1, 1);					
                    break;
                // USB and PSTN have their own builders, which produce the same shape: one
                // 1-channel stream per side.
                case NetworkNode.IOCardType.USB:
                    card = CreateUSBCard( cardType );
                    break;
                case NetworkNode.IOCardType.PSTN:
                    card = CreatePSTNCard( cardType );
                    break;
                #endregion

                // The analog composite types take their per-side stream counts from
                // GetStreamCountPerCard. Example: ANALOG12_8 gives 3 left and 2 right, which is
                // its pin counts of 12 and 8 from GetPinCount divided by 4 pins per stream;
                // ANALOG16_0 gives 4 and 0.
                case NetworkNode.IOCardType.ANALOG12_8:
                case NetworkNode.IOCardType.ANALOG8_8:
                case NetworkNode.IOCardType.ANALOG4_12:
                case NetworkNode.IOCardType.ANALOG12_4:
                case NetworkNode.IOCardType.ANALOG16_0:
                case NetworkNode.IOCardType.ANALOG4_4:
                    card = new CompositeAudioCard( cardType,
                                                   GetStreamCountPerCard(PortAlign.LEFT, cardType),
                                                   GetStreamCountPerCard(PortAlign.RIGHT, cardType) );
                    break;
            }
            // card is still null here when the type had no case.
            return card;
        }

		/// <summary>
		/// Builds a two-sided channel card whose left stream has numInputChannels channels and
		/// whose right stream has numOutputChannels. The constructor's counts of 1 and 1 match the
		/// single stream added on each side.
		/// </summary>
		static ExpansionCard CreateVOIPCard(NetworkNode.IOCardType cardType, int numInputChannels, int numOutputChannels)
        {
            ExpansionCard card = new ChannelAudioCard( cardType, 1, 1 );

            CardStream stream = new ChannelAudioStream( numInputChannels );
            card.AddStream( PortAlign.LEFT, stream, 0);

            stream = new ChannelAudioStream( numOutputChannels );
            card.AddStream( PortAlign.RIGHT, stream, 0);

            return card;
        }

        /// <summary>
        /// PSTN card: one 1-channel stream per side, with the left stream added before the right.
        /// </summary>
        static ExpansionCard CreatePSTNCard( NetworkNode.IOCardType cardType )
        {
            ExpansionCard card = new ChannelAudioCard( cardType, 1, 1 );

            CardStream stream = new ChannelAudioStream( 1 );
            card.AddStream( PortAlign.LEFT, stream, 0 );

            stream = new ChannelAudioStream( 1 );
            card.AddStream( PortAlign.RIGHT, stream, 0 );

            return card;
        }

        /// <summary>
        /// Same shape as CreatePSTNCard; editing one builder does not affect the other.
        /// </summary>
        static ExpansionCard CreateUSBCard( NetworkNode.IOCardType cardType )
        {
            ExpansionCard card = new ChannelAudioCard( cardType, 1, 1);

            CardStream stream = new ChannelAudioStream( 1 );
            card.AddStream( PortAlign.LEFT, stream, 0 );

            stream = new ChannelAudioStream( 1 );
            card.AddStream( PortAlign.RIGHT, stream, 0);

            return card;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the two IN4OUT4 combo types fill two slots; every other type, NOCARD included,
        /// reports 1. ConvertStringToCardType sets numSlots to 2 for the same two types.
        /// </summary>
        public int GetNumSlotsOccupied( NetworkNode.IOCardType cardType )
        {
            if ( NetworkNode.IOCardType.IN4OUT4 == cardType || NetworkNode.IOCardType.IN4OUT4_NEW == cardType )
                return 2;

            return 1;
        }

        /// <summary>
        /// Returns the card that owns slotIndex. An occupied slot returns its own card. An empty
        /// odd slot returns the card in the slot before it when that card spans more than one slot.
        /// An empty even slot, or an empty odd slot whose neighbour is empty or single-slot, gives
        /// null.
        /// </summary>
        public ExpansionCard GetMasterCard( int slotIndex, NetworkNode nnode )
        {
            // Odd test by integer division: for 5, 5/2 is 2 and 2*2 is 4, which is not 5, so the
            // index is odd; for 4, 4/2*2 is 4, so it is even.
            bool isOddIndex = !( ( slotIndex / 2 ) * 2 == slotIndex );
            ExpansionCard card = nnode.expansionCardManager.GetExpansionCard( slotIndex );
            if ( null == card )
            {
                if ( isOddIndex )
                {
                    card = nnode.expansionCardManager.GetExpansionCard( slotIndex - 1 );
                    // card.GetNumSlotsOccupied is the card's own count. Example: slot 0 holds an
                    // IN4OUT4 reporting 2 and slot 1 is empty, so GetMasterCard(1) returns the
                    // slot-0 card.
                    if ( null != card && 1 < card.GetNumSlotsOccupied() )
                        return card;
                }
                return null;
            }

            return card;
        }

        /// <summary>
        /// return the index to refer to the
        /// expansionCard MasterCard
        /// slotIndex>0 only when
        /// slotIndex doesn't have
        /// a card, and slotIndex-1 has a card
        /// which occupies 2 slots
        /// </summary>
        public int GetMasterSlotIndex( int slotIndex, NetworkNode nnode )
        {
            // Returns the index of the owning slot rather than the card. Unlike GetMasterCard, the
            // parity of slotIndex is not checked: any empty slot above 0 whose lower neighbour
            // holds a multi-slot card maps to that neighbour. Example: slot 2 is empty and slot 1
            // holds a two-slot card, giving 1. In all other cases, including an empty slot 0,
            // slotIndex is returned unchanged.
            int masterSlotIndex = slotIndex;
            ExpansionCard card = nnode.expansionCardManager.GetExpansionCard( slotIndex );
            if ( null == card )
            {
                if ( 0 < slotIndex )
                {
                    card = nnode.expansionCardManager.GetExpansionCard( slotIndex - 1 );
                    if ( null != card && 1 < card.GetNumSlotsOccupied() )
                        return slotIndex - 1;
                }
                return masterSlotIndex;
            }
            return masterSlotIndex;
        }

        /// <summary>
        /// Reports which sides of a card carry a channel count. Network types report both sides,
        /// input channel and ADAT input types report input only, and output channel and ADAT output
        /// types report output only. Both outputs start false, so every other type (VOIP, USB,
        /// PSTN, analog and module types) reports neither.
        /// </summary>
        public void IncludesChannelCount( NetworkNode.IOCardType cardType, out bool usesInputChannelCount, out bool usesOutputChannelCount )
        {
            usesInputChannelCount = false;
            usesOutputChannelCount = false;

            switch ( cardType )
            {
                case NetworkNode.IOCardType.COBRANET16_16:
                case NetworkNode.IOCardType.COBRANET16_8:
                case NetworkNode.IOCardType.COBRANET8_16:
                case NetworkNode.IOCardType.COBRANET8_8:
                case NetworkNode.IOCardType.COBRANET16_0:
                case NetworkNode.IOCardType.COBRANET0_16:
                case NetworkNode.IOCardType.COBRANET8_0:
                case NetworkNode.IOCardType.COBRANET0_8:
                case NetworkNode.IOCardType.DANTE16_16:
                case NetworkNode.IOCardType.DANTE8_8:
                case NetworkNode.IOCardType.DANTE16_0:
                case NetworkNode.IOCardType.DANTE0_16:
                case NetworkNode.IOCardType.DANTE8_0:
                case NetworkNode.IOCardType.DANTE0_8:
                case NetworkNode.IOCardType.DANTE32_32:
                case NetworkNode.IOCardType.DANTE64_64:
                    usesInputChannelCount = true;
                    usesOutputChannelCount = true;
                    break;
                case NetworkNode.IOCardType.STD4INS2:
                case NetworkNode.IOCardType.IN4:
                case NetworkNode.IOCardType.IN8:
                case NetworkNode.IOCardType.IN4_STD:
                case NetworkNode.IOCardType.IN8_ADAT:
                case NetworkNode.IOCardType.IN2:
                case NetworkNode.IOCardType.IN2_STD:
                case NetworkNode.IOCardType.IN4_ADAT:
                    usesInputChannelCount = true;
                    break;
                case NetworkNode.IOCardType.STD4OUTS2:
                case NetworkNode.IOCardType.OUT4:
                case NetworkNode.IOCardType.OUT8:
                case NetworkNode.IOCardType.OUT4_STD:
                case NetworkNode.IOCardType.OUT8_ADAT:
                case NetworkNode.IOCardType.OUT2:
                case NetworkNode.IOCardType.OUT4_ADAT:
                    usesOutputChannelCount = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns 1 for IN4OUT4, IN4_STD, VOIP, USB, PSTN and VOIP1Channel, 2 for IN4, IN8 and
        /// IN2, and 0 for everything else. IN4OUT4_NEW and IN2_STD are not listed, so they get 0.
        /// </summary>
        public int GetInputFormType( NetworkNode.IOCardType cardType )
        {
            switch ( cardType )
            {
                case NetworkNode.IOCardType.IN4OUT4:
                case NetworkNode.IOCardType.IN4_STD:
                case NetworkNode.IOCardType.VOIP:
                case NetworkNode.IOCardType.USB:
                case NetworkNode.IOCardType.PSTN:
                case NetworkNode.IOCardType.VOIP1Channel:
                    return 1;
                case NetworkNode.IOCardType.IN4:
                case NetworkNode.IOCardType.IN8:
                case NetworkNode.IOCardType.IN2:
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// determine if we're on the card type
        /// that uses single port variable
        /// stream routing
        /// only ESP's and uses the card types
        /// in the new 2-card list: redline/ESP4K/blueline Inferno
        /// </summary>
        /// <param name="cardType"></param>
        /// <param name="dsp"></param>
        /// <returns></returns>
        public bool UsesSinglePortPerStream( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            // True only when PortHelper classes the type as an AmpLink/ADAT output card and the
            // device is an ESP. This is the kind of value CreateExpansionCard takes as
            // usesSinglePort, which only MakeADATCardOut reads.
            return PortHelper.IsAmplinkADATCardOut( cardType ) && dsp is ESP;
        }

        /// <summary>
        /// Only IN4_STD on a device that Utils.IsRedlineOrInferno accepts gives true. The value
        /// feeds usesPreGainLED, which only the input channel case of CreateExpansionCard reads.
        /// </summary>
        public bool UsesPreGainLED( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            return ( NetworkNode.IOCardType.IN4_STD == cardType && Utils.IsRedlineOrInferno( dsp ) );
        }

        /// <summary>
        /// Slot indexes appear in labels exactly when Utils.IsLegacyEsp holds; the card type plays
        /// no part.
        /// </summary>
        public bool UsesSlotIndexInLabels( NetworkNode dsp )
        {
            return Utils.IsLegacyEsp( dsp );
        }

        /// <summary>
        /// Looks up the AmpLink node info by the class name the device reports, using index 2 for
        /// an Ex440c and 0 otherwise. CreateNode treats a null result as failure and returns null.
        /// </summary>
        private static NodeInfo GetEspAmpLinkInfo( NetworkNode dsp )
        {
            int index = ( ( ( dsp is Ex440c ) ) ? 2 : 0 );
            return IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( NetworkNode.GetEspAmpLinkClassName( dsp ), index );
        }

        /// <summary>
        /// Chooses the NodeInfo for one side of a card, then builds and titles the node through
        /// CreateIONode. Each side is an if/else chain where the first matching test wins, so the
        /// order of the tests decides the node class. For example, a Dante type on an ESP becomes
        /// DanteRx before the Gonzo test is reached. Returns null for any PortAlign other than LEFT
        /// or RIGHT, and when the AmpLink info lookup finds nothing.
        /// </summary>
        public IONode CreateNode( PortAlign portAlign, NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            NodeInfo info;

            // Kept for exact-name comparisons and passed on to the title setters, which match on
            // its prefix.
            string cardTypeStr = cardType.ToString();
            switch ( portAlign )
            {
                // Left side. Order matters: SURROUND and COBRANET come first for any device. An
                // OUT8_ADAT card on an ESP with TypeNumber 1 gets an ESPLinkTx node even on this
                // side. The DANTE_MODULE test for TypeNumber 1 selects the same DanteRx info as
                // the general ESP Dante test after it. Variable analog types get InputStream, and
                // anything unmatched reaches the Input fallback.
                case PortAlign.LEFT:
                    if ( NetworkNode.IOCardType.SURROUND == cardType )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.Surround", 0 );
                    else if ( cardType.ToString().StartsWith( "COBRANET" ) )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.CobranetRx", 0 );
                    else if ( cardType.ToString().StartsWith( "OUT8_ADAT" ) && dsp is ESP && dsp.TypeNumber == 1 )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.ESPLinkTx", 0 );
                    else if ( cardTypeStr == "DANTE_MODULE" && dsp is ESP && dsp.TypeNumber == 1 )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteRx", 0 );
                    else if ( cardType.ToString().StartsWith( "DANTE" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteRx", 0 );
                    else if ( cardType.ToString().StartsWith( "DANTE" ) && dsp is Gonzo )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteRx", 0 );
                    else if ( cardTypeStr == "STD4INS2" && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.Input", 2 );
                    else if ( cardType.ToString().StartsWith( "AEC" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.Input", 2 );
                    else if ( cardType.ToString().StartsWith( "VOIP" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.VoipRx", 0 );
                    else if ( cardType.ToString().StartsWith( "USB" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.UsbRx", 0 );
                    else if ( cardType.ToString().StartsWith( "PSTN" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.PstnRx", 0 );
                    else if ( IsVariableAnalog( cardType ) )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.InputStream", 0 );
                    else
                    {
                        // Fallback Input variant: 0 by default, 1 for a Gonzo, and 2 for a device
                        // that Utils.IsRedlineOrInferno accepts. The Redline/Inferno test runs
                        // second, so if both held, 2 would win.
                        int index = 0;
                        if ( dsp is Gonzo )
                            index = 1;

                        if ( Utils.IsRedlineOrInferno( dsp ) )
                            index = 2;

                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.Input", index );
                    }
                    break;
                // Right side. CobraNet is tested first, then AmpLink: either a variable AmpLink
                // type, or a composite type that PortHelper counts as an AmpLink/ADAT output.
                // UsesCompositeStreams returns true for OUT4_ADAT and OUT8_ADAT on any ESP, so
                // those get the AmpLink info on ESPs whenever PortHelper includes them. This side
                // has no Gonzo-specific Dante test; the Dante tests here require an ESP.
                case PortAlign.RIGHT:
                    if ( cardType.ToString().StartsWith( "COBRANET" ) )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.CobranetTx", 0 );
                    else if ( IsVariableAmpLink( cardType, dsp ) || ( ExpansionCardFactory.Instance.UsesCompositeStreams( cardType, dsp ) && PortHelper.IsAmplinkADATCardOut( cardType ) ) )
                    {
                        // The AmpLink info comes from GetEspAmpLinkInfo. When it is null, the
                        // method calls EspAmpLinkTypeAttribute.GetType with the device type,
                        // discards the result and returns null without creating a node.
                        info = GetEspAmpLinkInfo( dsp );
                        if ( info == null )
                        {
                            EspAmpLinkTypeAttribute.GetType( dsp.DeviceType );
                            return null;
                        }
                    }
                    else if ( cardTypeStr == "DANTE_MODULE" && dsp is ESP && dsp.TypeNumber == 1 )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteTx", 0 );
                    else if ( cardType.ToString().StartsWith( "DANTE" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteTx", 0 );
                    else if ( cardType.ToString().StartsWith( "AEC" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.Output", 2 );
                    else if ( cardType.ToString().StartsWith( "VOIP" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.VoipTx", 0 );
                    else if ( cardType.ToString().StartsWith( "USB" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.UsbTx", 0 );
                    else if ( cardType.ToString().StartsWith( "PSTN" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.PstnTx", 0 );
                    else if ( IsVariableAnalog( cardType ) )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.OutputStream", 0 );
                    else
                    {
                        // Same fallback index rule as the left side, applied to the Output node
                        // info.
                        int index = 0;
                        if ( dsp is Gonzo )
                            index = 1;

                        if ( Utils.IsRedlineOrInferno( dsp ) )
                            index = 2;

                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.Output", index );
                    }
                    break;
                default:
                    return null;
            }

            // Every path that reaches this point goes through CreateIONode, so both title setters
            // run for nodes made here.
            return CreateIONode( dsp, info, cardTypeStr );
        }

        /// <summary>
        /// Instantiates the node for dsp and returns null if the object is not an IONode. The two
        /// title setters run in order, so for Input and Output nodes the colours from the second
        /// setter win over anything the first one wrote.
        /// </summary>
        private static IONode CreateIONode( NetworkNode dsp, NodeInfo info, string cardTypeStr )
        {
            IONode node = AbstractNode.CreateInstance( info, dsp ) as IONode;
            if ( node == null )
                return null;
            SetIONodeTitleInfo( dsp, cardTypeStr, node );
            SetIONodeTitleInfoForInfernoCards( dsp, cardTypeStr, node );
            return node;
        }

        /// <summary>
        /// Dispatches on the node's class. Listener and talker streams may first get a default
        /// CobraNet IP property and then receive their titles and chain colour. Surround nodes get
        /// fixed titles and keep their colours. Nodes of other classes are left untouched.
        /// </summary>
        private static void SetIONodeTitleInfo( NetworkNode dsp, string cardTypeStr, IONode node )
        {
            if ( node is ListenerStream )
            {
                ListenerStream stream = node as ListenerStream;

                if ( stream.IncludeCardCommonsInNetList )
                {
                    // The override flag is raised only around the property write and is always
                    // lowered in finally, even if GetCobraNetDefaultIpAddress throws.
                    IDEForm.Instance.overrideSendDuringObjectCreation = true;
                    try
                    {
                        stream[ "cobraNetIpAddress" ] = IDEForm.Instance.GetCobraNetDefaultIpAddress( dsp.IPAddress, dsp.GatewayMask );
                    }
                    catch ( Exception ex )
                    {
                        // A failure to compute the address is logged and swallowed, so the
                        // listener is still titled below, without the property.
                        ApplicationLog.Error( ex );
                        ApplicationLog.Debug( "In ExpansionCardFactory.CreateNode(), failed to get DefaultIpAddress" );
                    }
                    finally
                    {
                        IDEForm.Instance.overrideSendDuringObjectCreation = false;
                    }
                }
                SetIONodeTitleInfoForListener( dsp, cardTypeStr, node );
            }
            else if ( node is TalkerStream )
            {
                TalkerStream stream = node as TalkerStream;

                if ( stream.IncludeCardCommonsInNetList )
                {
                    // Here the same default address is written without a try block or the override
                    // flag, so an exception from GetCobraNetDefaultIpAddress propagates to the
                    // caller and the talker is not titled.
                    stream[ "cobraNetIpAddress" ] = IDEForm.Instance.GetCobraNetDefaultIpAddress( dsp.IPAddress, dsp.GatewayMask );
                }
                SetIONodeTitleInfoForTalker( dsp, cardTypeStr, node );
            }
            else if ( node is Surround )
            {
                // Surround gets a fixed title and label and no colour change. GetNodePortLabel
                // names its two pins Coax and Optical.
                node.TitleString = "Surround";
                node.LabelString = "Surround 1";
            }
        }

        /// <summary>
        /// Talker nodes always get the output-chain colour and black text. Titles are set by node
        /// class, and nodes of other classes keep the titles they already have.
        /// </summary>
        private static void SetIONodeTitleInfoForTalker( NetworkNode dsp, String cardTypeStr, IONode node )
        {
            node.SetTitleBackgroundColor( OutChainColor );
            node.SetTitleTextColor( Color.Black );

            if ( node is DanteTx )
            {
                node.TitleString = "Dante Out";
                node.LabelString = "Dante 1";
            }
            else if ( node is CobranetTx )
            {
                // Legacy ESPs show the short CNet title; the label is CobraNet 1 either way.
                if ( Utils.IsLegacyEsp( dsp ) )
                    node.TitleString = "CNet Out";
                else
                    node.TitleString = "CobraNet Out";
                node.LabelString = "CobraNet 1";
            }
            else if ( node is ESPLinkTx )
            {
                node.TitleString = "ESPLink";
                node.LabelString = "ESPLink 1";

                // An ESPLinkTx on an ESP that is Inferno, a new Redline or a CSP device is
                // retitled AmpLink, overwriting the ESPLink title just set. This test reads
                // node.OwnerDSP rather than the dsp argument.
                if ( node.OwnerDSP is ESP && ( ( ( ESP )node.OwnerDSP ).IsInferno() || ( ( ESP )node.OwnerDSP ).IsNewRedline() || ( ( ESP )node.OwnerDSP ).IsCspDevice() ) )
                {
                    node.TitleString = "AmpLink";
                    node.LabelString = "AmpLink";
                }
            }
        }

        /// <summary>
        /// Listener nodes get the input-chain colour. Titles are chosen here by the card type's
        /// name prefix rather than by node class, so any listener built for a DANTE or COBRANET
        /// type gets a title, whatever its class.
        /// </summary>
        private static void SetIONodeTitleInfoForListener( NetworkNode dsp, string cardTypeStr, IONode node )
        {
            node.SetTitleBackgroundColor( InChainColor );
            node.SetTitleTextColor( Color.Black );

            if ( cardTypeStr.StartsWith( "DANTE" ) )
            {
                node.TitleString = "Dante In";
                node.LabelString = "Dante 1";
            }
            else if ( cardTypeStr.StartsWith( "COBRANET" ) )
            {
                if ( Utils.IsLegacyEsp( dsp ) )
                    node.TitleString = "CNet In";
                else
                    node.TitleString = "CobraNet In";
                node.LabelString = "CobraNet 1";
            }
            else if ( cardTypeStr.StartsWith( "ESPLink" ) )
            {
                // StartsWith(string) compares case-sensitively, so only enum names that begin with
                // 'ESPLink' in exactly that case reach this branch; a name such as PMESPLINK does
                // not.
                node.TitleString = "ESPLink In";
                node.LabelString = "ESPLink 1";
            }
        }

        /// <summary>
        /// Runs after SetIONodeTitleInfo, and only for nodes made by CreateNode; CreateVariableNode
        /// and CreateHideableNode do not call it. Input nodes take the input colour for every card
        /// type, but their titles change only for the VOIP, USB and PSTN prefixes. VOIP1Channel
        /// also starts with VOIP, so it gets the VoIP titles.
        /// </summary>
        private static void SetIONodeTitleInfoForInfernoCards( NetworkNode dsp, string cardTypeStr, IONode node )
        {
            // now override these values when they are created
            // for Inferno cards
            // don't test for Inferno, these are just inherently Inferno type cards
            if ( node is Input )
            {
                node.SetTitleBackgroundColor( InChainColor );
                node.SetTitleTextColor( Color.Black );
                if ( cardTypeStr.StartsWith( "VOIP" ) )
                {
                    node.TitleString = "VoIP In";
                    node.LabelString = "VoIP In 1";
                }
                else if ( cardTypeStr.StartsWith( "USB" ) )
                {
                    node.TitleString = "USB In";
                    node.LabelString = "USB In 1";
                }
                else if ( cardTypeStr.StartsWith( "PSTN" ) )
                {
                    node.TitleString = "PSTN In";
                    node.LabelString = "PSTN In 1";
                }
            }

            // Output counterpart of the block above. Example: the Output node of a PSTN card
            // becomes 'PSTN Out' with the label 'PSTN Out 1'.
            if ( node is Output )
            {
                node.SetTitleBackgroundColor( OutChainColor );
                node.SetTitleTextColor( Color.Black );
                if ( cardTypeStr.StartsWith( "VOIP" ) )
                {
                    node.TitleString = "VoIP Out";
                    node.LabelString = "VoIP Out 1";
                }
                else if ( cardTypeStr.StartsWith( "USB" ) )
                {
                    node.TitleString = "USB Out";
                    node.LabelString = "USB Out 1";
                }
                else if ( cardTypeStr.StartsWith( "PSTN" ) )
                {
                    node.TitleString = "PSTN Out";
                    node.LabelString = "PSTN Out 1";
                }
            }
        }

        /// <summary>
        /// this method returns the display string for single ports which are displayed on the port palette
        /// </summary>
        public String GetNodePortLabel( int portIndex, IONode node )
        {
            // The first matching class check wins. Input and Output put 'Ch' before the index and
            // pad it on opposite sides: index 3 gives ' Ch 3' for Input and 'Ch 3 ' for Output.
            // The stream classes give only the padded number (' 3' and '3 '). Network and ESPLink
            // nodes ignore portIndex.
            if ( node is Input )
                return " Ch " + portIndex;
            if ( node is Output )
                return "Ch " + portIndex + " ";
            if ( node is InputStream )
                return " " + portIndex;
            if ( node is OutputStream )
                return portIndex + " ";
            if ( node is DanteRx )
                return " Dante";
            if ( node is CobranetRx )
                return " CNet";
            if ( node is DanteTx )
                return "Dante ";
            if ( node is CobranetTx )
                return "CNet ";
            if ( node is ESPLinkTx )
                return "ESP ";
            // Surround labels depend on the node's PinIndex, not on portIndex: pin 0 is Coax and
            // pin 1 is Optical. Any other pin falls through to ' TBD '.
            if ( node is Surround )
            {
                if ( node.PinIndex == 0 )
                    return " Coax";
                if ( node.PinIndex == 1 )
                    return " Optical";
            }
            // Every is check above is false for a null node, so null reaches here and gets the
            // index padded on both sides, e.g. ' 3 ' for 3. Any non-null node of an unlisted class
            // gets ' TBD '.
            if ( node == null )
                return " " + portIndex + " ";
            return " TBD ";
        }

        /// <summary>
        /// Only ESP devices use the expansion card manager, which GetMasterCard and
        /// GetMasterSlotIndex read from the node.
        /// </summary>
        public bool UsesExpansionCardManager( NetworkNode ownerDSP )
        {
            return ownerDSP is ESP;
        }

        /// <summary>
        /// Returns false for every device.
        /// </summary>
        public bool SupportsChannelGroupMove( NetworkNode ownerDSP )
        {
            return false;
        }

        /// <summary>
        /// GP and serial relocation is limited to ESP devices.
        /// </summary>
        public bool SupportsGPSerialRelocation( NetworkNode ownerDSP )
        {
            return ownerDSP is ESP;
        }

        /// <summary>
        /// Numbers GP and serial nodes. The title is always replaced with the numbered form, but
        /// the label is replaced only while it still matches its default pattern, so user-edited
        /// labels are kept. Example: with index 5, the label 'GPI 3' becomes 'GP In 5', while
        /// 'Door' stays. GPI and Serialin are marked in-chain; every other node, including classes
        /// not listed, gets the output colour.
        /// </summary>
        public void SetNodeAttributes( AbstractNode node, int index )
        {
            bool inChain = false;
            if ( node is GPI )
            {
                node.TitleString = "GP In " + index;
                // The pattern is anchored at both ends, so 'GPI 3' matches but an already renamed
                // 'GP In 3' does not. A label renamed once therefore keeps its old number when the
                // index changes later: 'GP In 3' stays even for index 5.
                if ( Regex.IsMatch( node.LabelString, "^GPI [0-9]+$" ) )
                    node.LabelString = "GP In " + index;
                inChain = true;
            }
            else if ( node is GPO )
            {
                node.TitleString = "GP Out " + index;
                if ( Regex.IsMatch( node.LabelString, "^GPO [0-9]+$" ) )
                    node.LabelString = "GP Out " + index;
            }
            else if ( node is Serialin )
            {
                node.TitleString = "Serial In " + index;
                if ( Regex.IsMatch( node.LabelString, "^SerialInput [0-9]+$" ) )
                    node.LabelString = "Serial In " + index;
                inChain = true;
            }
            else if ( node is Serialout )
            {
                node.TitleString = "Serial Out " + index;
                if ( Regex.IsMatch( node.LabelString, "^SerialOutput [0-9]+$" ) )
                    node.LabelString = "Serial Out " + index;
            }

            if ( inChain )
            {
                node.SetTitleBackgroundColor( InChainColor );
                node.SetTitleTextColor( Color.Black );
            }
            else
            {
                node.SetTitleBackgroundColor( OutChainColor );
                node.SetTitleTextColor( Color.Black );
            }
        }

        /// <summary>
        /// Variant without an index: title and label are both overwritten unconditionally, so any
        /// custom label is lost. Colours follow the same in-chain rule as the indexed overload.
        /// </summary>
        public void SetNodeAttributes( AbstractNode node )
        {
            bool inChain = false;
            if ( node is GPI )
            {
                node.TitleString = "GP In";
                node.LabelString = "GP In";
                inChain = true;
            }
            else if ( node is GPO )
            {
                node.TitleString = "GP Out";
                node.LabelString = "GP Out";
            }
            else if ( node is Serialin )
            {
                node.TitleString = "Serial In";
                node.LabelString = "Serial In";
                inChain = true;
            }
            else if ( node is Serialout )
            {
                node.TitleString = "Serial Out";
                node.LabelString = "Serial Out";
            }

            if ( inChain )
            {
                node.SetTitleBackgroundColor( InChainColor );
                node.SetTitleTextColor( Color.Black );
            }
            else
            {
                node.SetTitleBackgroundColor( OutChainColor );
                node.SetTitleTextColor( Color.Black );
            }
        }

        /// <summary>
        /// Decides whether a card uses composite streams. The Redline override is checked first,
        /// but IsRedlineVariableAnalog returns false for every type, so the switch decides. Network
        /// and Surround types are always composite, ADAT outputs are composite only on an ESP, and
        /// OUT4, IN4_STD, ANALOG12_8 and ANALOG4_4 only on an Inferno ESP. Everything else,
        /// including types with no case, is not composite.
        /// </summary>
        public bool UsesCompositeStreams( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            // always override some Redline cards to use 
            // CompositeStreams
            if ( dsp is ESP && ( dsp as ESP ).IsRedline() && IsRedlineVariableAnalog( cardType ) )
                return true;

            switch ( cardType )
            {
                case NetworkNode.IOCardType.NOCARD:
                    return false;
                case NetworkNode.IOCardType.SURROUND:
                case NetworkNode.IOCardType.COBRANET16_16:
                case NetworkNode.IOCardType.COBRANET16_8:
                case NetworkNode.IOCardType.COBRANET8_16:
                case NetworkNode.IOCardType.COBRANET8_8:
                case NetworkNode.IOCardType.COBRANET16_0:
                case NetworkNode.IOCardType.COBRANET0_16:
                case NetworkNode.IOCardType.COBRANET8_0:
                case NetworkNode.IOCardType.COBRANET0_8:
                case NetworkNode.IOCardType.DANTE16_16:
                case NetworkNode.IOCardType.DANTE8_8:
                case NetworkNode.IOCardType.DANTE16_0:
                case NetworkNode.IOCardType.DANTE0_16:
                case NetworkNode.IOCardType.DANTE8_0:
                case NetworkNode.IOCardType.DANTE0_8:
                case NetworkNode.IOCardType.DANTE32_32:
                case NetworkNode.IOCardType.DANTE64_64:
                    return true;
                case NetworkNode.IOCardType.OUT8_ADAT:
                case NetworkNode.IOCardType.OUT4_ADAT:
                    // The ternary reduces to dsp is ESP, so OUT8_ADAT or OUT4_ADAT on a Gonzo
                    // gives false.
                    return dsp is ESP ? true : false;
                case NetworkNode.IOCardType.OUT4:
                case NetworkNode.IOCardType.IN4_STD:
                case NetworkNode.IOCardType.ANALOG12_8:
                case NetworkNode.IOCardType.ANALOG4_4:
                    // '&&' binds tighter than '?:', so this reads as (ESP and Inferno) ? true :
                    // false, which is the same as the condition itself.
                    return dsp is ESP && ( dsp as ESP ).IsInferno() ? true : false;
                case NetworkNode.IOCardType.STD4INS2:
                case NetworkNode.IOCardType.STD4OUTS2:
                case NetworkNode.IOCardType.IN4OUT4:
                case NetworkNode.IOCardType.IN4:
                case NetworkNode.IOCardType.IN8:
                case NetworkNode.IOCardType.OUT8:
                case NetworkNode.IOCardType.IN4OUT4_NEW:
                case NetworkNode.IOCardType.OUT4_STD:
                case NetworkNode.IOCardType.IN8_ADAT:
                case NetworkNode.IOCardType.VOIP:
                case NetworkNode.IOCardType.USB:
                case NetworkNode.IOCardType.PSTN:
                case NetworkNode.IOCardType.VOIP1Channel:
                case NetworkNode.IOCardType.IN4_ADAT:
                    return false;
                case NetworkNode.IOCardType.PMESPLINK:
                case NetworkNode.IOCardType.PMCOBRANET:
                case NetworkNode.IOCardType.CNC_MODULE:
                case NetworkNode.IOCardType.DANTE_MODULE:
                case NetworkNode.IOCardType.AES3:
                case NetworkNode.IOCardType.PMAMPLINK:
                case NetworkNode.IOCardType.AEC12:
                    return false;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// True for ANALOG12_8 and ANALOG4_4, plus any type IsRedlineVariableAnalog accepts (it
        /// accepts none). dsp is not consulted, so the answer is the same for every device.
        /// </summary>
        public bool UsesAnalogStreams( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            if ( IsRedlineVariableAnalog( cardType ) )
            {
                return true;
            }

            if ( cardType == NetworkNode.IOCardType.ANALOG12_8 ||
               cardType == NetworkNode.IOCardType.ANALOG4_4 )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the six listed Dante types return true. DANTE0_16, DANTE0_8 and DANTE_MODULE return
        /// false, like every non-Dante type.
        /// </summary>
        public static bool UsesSubscriptions( NetworkNode.IOCardType cardType )
        {
            switch ( cardType )
            {
                case NetworkNode.IOCardType.DANTE16_16:
                case NetworkNode.IOCardType.DANTE8_8:
                case NetworkNode.IOCardType.DANTE16_0:
                case NetworkNode.IOCardType.DANTE8_0:
                case NetworkNode.IOCardType.DANTE32_32:
                case NetworkNode.IOCardType.DANTE64_64:
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Top and left origin for one side's port area. A Gonzo gets (64,16) on the left and
        /// (64,1152) on the right; every ESP kind gets (16,16) on the left and (16,768) on the
        /// right. Any other PortAlign leaves (0,0). For a device that is neither a Gonzo nor an
        /// ESP, esp is null and the IsInferno call throws NullReferenceException, so ownerDSP must
        /// be one of the two.
        /// </summary>
        public void GetBaseLocation( PortAlign portAlign, NetworkNode ownerDSP, out int top, out int left )
        {
            top = 0;
            left = 0;
            if ( portAlign == PortAlign.LEFT )
            {
                if ( ownerDSP is Gonzo )
                {
                    top = 64;
                    left = 16;
                }
                else
                {
                    ESP esp = ownerDSP as ESP;
                    if ( esp.IsInferno() )
                    {
                        top = 16;
                        left = 16;
                    }
                    else if ( Utils.IsRedlineOrInferno( esp ) )
                    {
                        top = 16;
                        left = 16;
                    }
                    else
                    {
                        top = 16;
                        left = 16;
                    }
                }
            }

            else if ( portAlign == PortAlign.RIGHT )
            {
                if ( ownerDSP is Gonzo )
                {
                    top = 64;
                    left = 1152;
                }
                else
                {
                    ESP esp = ownerDSP as ESP;
                    if ( esp.IsInferno() )
                    {
                        top = 16;
                        left = 768;
                    }
                    else if ( Utils.IsRedlineOrInferno( esp ) )
                    {
                        top = 16;
                        left = 768;
                    }
                    else
                    {
                        top = 16;
                        left = 768;
                    }
                }
            }
        }

        /// <summary>
        /// Default stream count per side by card type. Example: COBRANET16_8 gives 2 on the left
        /// and 1 on the right, and DANTE64_64 gives 8 on each side. Types not listed for a side,
        /// such as the ANALOG types, IN2, OUT2, IN2_STD and the module types, fall through to 0.
        /// </summary>
        public int GetDefaultStreamCount( PortAlign portAlign, NetworkNode.IOCardType cardType )
        {
            // Right side: output and two-way types have streams here, and input-only types return
            // 0 explicitly.
            if ( portAlign == PortAlign.RIGHT )
            {
                switch ( cardType )
                {
                    case NetworkNode.IOCardType.DANTE64_64:
                        return 8;
                    case NetworkNode.IOCardType.DANTE32_32:
                        return 4;
                    case NetworkNode.IOCardType.COBRANET16_16:
                    case NetworkNode.IOCardType.COBRANET8_16:
                    case NetworkNode.IOCardType.COBRANET0_16:
                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE0_16:
                    case NetworkNode.IOCardType.VOIP:
                    case NetworkNode.IOCardType.USB:
                        return 2;
                    case NetworkNode.IOCardType.STD4OUTS2:
                    case NetworkNode.IOCardType.IN4OUT4:
                    case NetworkNode.IOCardType.OUT4:
                    case NetworkNode.IOCardType.OUT8:
                    case NetworkNode.IOCardType.IN4OUT4_NEW:
                    case NetworkNode.IOCardType.OUT4_STD:
                    case NetworkNode.IOCardType.COBRANET16_8:
                    case NetworkNode.IOCardType.COBRANET8_8:
                    case NetworkNode.IOCardType.COBRANET0_8:
                    case NetworkNode.IOCardType.OUT8_ADAT:
                    case NetworkNode.IOCardType.DANTE8_8:
                    case NetworkNode.IOCardType.DANTE0_8:
                    case NetworkNode.IOCardType.PSTN:
                    case NetworkNode.IOCardType.VOIP1Channel:
                    case NetworkNode.IOCardType.OUT4_ADAT:
                        return 1;
                    case NetworkNode.IOCardType.STD4INS2:
                    case NetworkNode.IOCardType.IN4:
                    case NetworkNode.IOCardType.IN8:
                    case NetworkNode.IOCardType.IN4_STD:
                    case NetworkNode.IOCardType.COBRANET16_0:
                    case NetworkNode.IOCardType.COBRANET8_0:
                    case NetworkNode.IOCardType.IN8_ADAT:
                    case NetworkNode.IOCardType.DANTE16_0:
                    case NetworkNode.IOCardType.DANTE8_0:
                    case NetworkNode.IOCardType.IN4_ADAT:
                        return 0;
                }
            }
            else if ( portAlign == PortAlign.LEFT )
            {
                switch ( cardType )
                {
                    case NetworkNode.IOCardType.DANTE64_64:
                        return 8;
                    case NetworkNode.IOCardType.DANTE32_32:
                        return 4;
                    case NetworkNode.IOCardType.COBRANET16_16:
                    case NetworkNode.IOCardType.COBRANET16_8:
                    case NetworkNode.IOCardType.COBRANET16_0:
                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE16_0:
                    case NetworkNode.IOCardType.VOIP:
                    case NetworkNode.IOCardType.USB:
                        return 2;
                    case NetworkNode.IOCardType.STD4INS2:
                    case NetworkNode.IOCardType.IN4OUT4:
                    case NetworkNode.IOCardType.IN4:
                    case NetworkNode.IOCardType.IN8:
                    case NetworkNode.IOCardType.IN4OUT4_NEW:
                    case NetworkNode.IOCardType.IN4_STD:
                    case NetworkNode.IOCardType.SURROUND:
                    case NetworkNode.IOCardType.COBRANET8_16:
                    case NetworkNode.IOCardType.COBRANET8_8:
                    case NetworkNode.IOCardType.COBRANET8_0:
                    case NetworkNode.IOCardType.IN8_ADAT:
                    case NetworkNode.IOCardType.DANTE8_8:
                    case NetworkNode.IOCardType.DANTE8_0:
                    case NetworkNode.IOCardType.PSTN:
                    case NetworkNode.IOCardType.VOIP1Channel:
                    case NetworkNode.IOCardType.IN4_ADAT:
                        return 1;
                    case NetworkNode.IOCardType.STD4OUTS2:
                    case NetworkNode.IOCardType.OUT4:
                    case NetworkNode.IOCardType.OUT4_STD:
                    case NetworkNode.IOCardType.COBRANET0_16:
                    case NetworkNode.IOCardType.COBRANET0_8:
                    case NetworkNode.IOCardType.OUT8_ADAT:
                    case NetworkNode.IOCardType.DANTE0_16:
                    case NetworkNode.IOCardType.DANTE0_8:
                    case NetworkNode.IOCardType.OUT4_ADAT:
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Port counts by side, owner and fileVersion. Only Gonzo and ESP owners have entries; any
        /// other owner, unlisted type or other PortAlign returns 0. fileVersion is dereferenced
        /// only in the version-dependent cases, where a null value would throw.
        /// </summary>
        public int GetHistoricalNumPorts( PortAlign portAlign, Version fileVersion, NetworkNode.IOCardType cardType, NetworkNode ownerDSP )
        {
            if ( portAlign == PortAlign.RIGHT )
            {
                if ( ownerDSP is Gonzo )
                {
                    switch ( cardType )
                    {
                        case NetworkNode.IOCardType.OUT8_ADAT:
                            if ( fileVersion.CompareTo( new Version( 3, 1 ) ) < 0 )
                                return 8;
                            return 1;
                    }
                }
                else if ( ownerDSP is ESP )
                {
                    // any cards which had a different number of ports
                    switch ( cardType )
                    {
                        case NetworkNode.IOCardType.COBRANET16_16:
                        case NetworkNode.IOCardType.COBRANET8_16:
                        case NetworkNode.IOCardType.COBRANET0_16:
                        case NetworkNode.IOCardType.DANTE16_16:
                        case NetworkNode.IOCardType.DANTE0_16:
                        case NetworkNode.IOCardType.VOIP:
                        case NetworkNode.IOCardType.USB:
                            return 2;
                        case NetworkNode.IOCardType.DANTE32_32:
                            return 4;
                        case NetworkNode.IOCardType.DANTE64_64:
                            return 8;
                        case NetworkNode.IOCardType.COBRANET16_8:
                        case NetworkNode.IOCardType.COBRANET8_8:
                        case NetworkNode.IOCardType.COBRANET0_8:
                        case NetworkNode.IOCardType.DANTE8_8:
                        case NetworkNode.IOCardType.DANTE0_8:
                        case NetworkNode.IOCardType.PSTN:
                            return 1;
                        case NetworkNode.IOCardType.VOIP1Channel:
                            return 1;
                        case NetworkNode.IOCardType.OUT8_ADAT:
                            if ( fileVersion.CompareTo( new Version( 4, 1, 0, 5 ) ) < 0 )
                                return 8; // for files < 4.1.0.5 the AmpLink out port could be a talker stream
                            else
                                return 1;
                        // OUT8 gives 8 for every fileVersion.
                        case NetworkNode.IOCardType.OUT8:
                            if ( fileVersion.CompareTo( new Version( 4, 1, 0, 39 ) ) < 0 )
                                return 8; 
						    else
							    return 8;
                        case NetworkNode.IOCardType.COBRANET16_0:
                        case NetworkNode.IOCardType.COBRANET8_0:
                        case NetworkNode.IOCardType.DANTE16_0:
                        case NetworkNode.IOCardType.DANTE8_0:
                            return 0;
                        case NetworkNode.IOCardType.STD4OUTS2:
                        case NetworkNode.IOCardType.IN4OUT4:
                        case NetworkNode.IOCardType.OUT4:
                        case NetworkNode.IOCardType.IN4OUT4_NEW:
                        case NetworkNode.IOCardType.OUT4_STD:
                        case NetworkNode.IOCardType.OUT4_ADAT:
                            return 4;
                        case NetworkNode.IOCardType.STD4INS2:
                        case NetworkNode.IOCardType.IN4:
                        case NetworkNode.IOCardType.IN8:
                        case NetworkNode.IOCardType.IN4_STD:
                        case NetworkNode.IOCardType.IN8_ADAT:
                        case NetworkNode.IOCardType.IN4_ADAT:
                            return 0;
                    }
                }
            }
            else if ( portAlign == PortAlign.LEFT )
            {
                // For a Gonzo only OUT8_ADAT has an entry on either side, with the same 3.1
                // cut-off; other Gonzo types give 0.
                if ( ownerDSP is Gonzo )
                {
                    switch ( cardType )
                    {
                        case NetworkNode.IOCardType.OUT8_ADAT:
                            if ( fileVersion.CompareTo( new Version( 3, 1 ) ) < 0 )
                                return 8;
                            return 1;
                    }
                }
                else if ( ownerDSP is ESP )
                {
                    // any cards which had a different number of ports
                    switch ( cardType )
                    {
                        case NetworkNode.IOCardType.COBRANET16_16:
                        case NetworkNode.IOCardType.COBRANET16_8:
                        case NetworkNode.IOCardType.COBRANET16_0:
                        case NetworkNode.IOCardType.DANTE16_16:
                        case NetworkNode.IOCardType.DANTE16_0:
                        case NetworkNode.IOCardType.VOIP:
                        case NetworkNode.IOCardType.USB:
                            return 2;
                        case NetworkNode.IOCardType.DANTE32_32:
                            return 4;
                        case NetworkNode.IOCardType.DANTE64_64:
                            return 8;
                        case NetworkNode.IOCardType.COBRANET8_16:
                        case NetworkNode.IOCardType.COBRANET8_8:
                        case NetworkNode.IOCardType.COBRANET8_0:
                        case NetworkNode.IOCardType.DANTE8_8:
                        case NetworkNode.IOCardType.DANTE8_0:
                        case NetworkNode.IOCardType.PSTN:
                            return 1;
                        case NetworkNode.IOCardType.VOIP1Channel:
                            return 1;
                        case NetworkNode.IOCardType.COBRANET0_16:
                        case NetworkNode.IOCardType.COBRANET0_8:
                        case NetworkNode.IOCardType.DANTE0_16:
                        case NetworkNode.IOCardType.DANTE0_8:
                            return 0;
                        // On the left, the combo cards report 4 like the input cards, and the
                        // output-only cards report 0.
                        case NetworkNode.IOCardType.IN4OUT4:
                        case NetworkNode.IOCardType.IN4OUT4_NEW:
                            return 4;
                        case NetworkNode.IOCardType.STD4OUTS2:
                        case NetworkNode.IOCardType.OUT4:
                        case NetworkNode.IOCardType.OUT4_STD:
                            return 0;
                        case NetworkNode.IOCardType.STD4INS2:
                        case NetworkNode.IOCardType.IN4:
                        case NetworkNode.IOCardType.IN4_STD:
                        case NetworkNode.IOCardType.IN4_ADAT:
                            return 4;
                        // IN8 gives 8 for every fileVersion, the same as IN8_ADAT.
                        case NetworkNode.IOCardType.IN8:
                            if ( fileVersion.CompareTo( new Version( 4, 1, 0, 39 ) ) < 0 )
                                return 8;
                            else
                                return 8;
                        case NetworkNode.IOCardType.IN8_ADAT:
                            return 8;
                        case NetworkNode.IOCardType.SURROUND:
                            if ( fileVersion.CompareTo( new Version( 4, 1 ) ) < 0 )
                                return 8;
                            else
                                return 2;
                    }
                }
            }
            return 0;
        }

        public int GetHistoricalNumHiddenPorts( PortAlign portAlign, Version fileVersion, NetworkNode.IOCardType cardType, NetworkNode ownerDSP )
        {
            bool fileIsOlderThanVersion = ( fileVersion.CompareTo( new Version( 4, 1, 0, 0 ) ) < 0 );
            if ( portAlign == PortAlign.RIGHT )
            {
                if ( ownerDSP is ESP )
                {
                    switch ( cardType )
                    {
                        case NetworkNode.IOCardType.COBRANET16_16:
                        case NetworkNode.IOCardType.COBRANET8_16:
                        case NetworkNode.IOCardType.COBRANET0_16:
                        case NetworkNode.IOCardType.DANTE16_16:
                        case NetworkNode.IOCardType.DANTE0_16:
                            if ( fileIsOlderThanVersion )
                                return 14; // none of the CobraNet or Dante ports were visible
                            else
                                return 0;
                        case NetworkNode.IOCardType.DANTE32_32:
                            return 0;
                        case NetworkNode.IOCardType.DANTE64_64:
                            return 0;
                        case NetworkNode.IOCardType.COBRANET16_8:
                        case NetworkNode.IOCardType.COBRANET8_8:
                        case NetworkNode.IOCardType.COBRANET0_8:
                        case NetworkNode.IOCardType.DANTE8_8:
                        case NetworkNode.IOCardType.DANTE0_8:
                            // The 8-channel CobraNet and Dante output types report 7 hidden ports
                            // under the same version test.
                            if ( fileIsOlderThanVersion )
                                return 7; // none of the CobraNet or Dante ports were visible
                            else
                                return 0;
                    }
                }
            }
            else if ( portAlign == PortAlign.LEFT )
            {
                if ( ownerDSP is ESP )
                {
                    switch ( cardType )
                    {
                        case NetworkNode.IOCardType.COBRANET16_16:
                        case NetworkNode.IOCardType.COBRANET16_8:
                        case NetworkNode.IOCardType.COBRANET16_0:
                        case NetworkNode.IOCardType.DANTE16_16:
                        case NetworkNode.IOCardType.DANTE16_0:
                            // The left side mirrors the right, with the 16-input types reporting
                            // 14 and the 8-input types 7 for older files; Gonzo owners have no
                            // hidden ports.
                            if ( fileIsOlderThanVersion )
                                return 14; // none of the CobraNet or Dante ports were visible
                            else
                                return 0;
                        case NetworkNode.IOCardType.DANTE32_32:
                        case NetworkNode.IOCardType.DANTE64_64:
                            return 0;
                        case NetworkNode.IOCardType.COBRANET8_16:
                        case NetworkNode.IOCardType.COBRANET8_8:
                        case NetworkNode.IOCardType.COBRANET8_0:
                        case NetworkNode.IOCardType.DANTE8_8:
                        case NetworkNode.IOCardType.DANTE8_0:
                            if ( fileIsOlderThanVersion )
                                return 7; // none of the CobraNet or Dante ports were visible
                            else
                                return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Return true if audioInfo has any type of Dante cards.
        /// </summary>
        /// <param name="audioInfo"></param>
        /// <returns></returns>
        public bool AudioInfoHasDante( ESPAudioIOInfo audioInfo )
        {
            // A null audioInfo or a null card list means no Dante.
            if ( audioInfo == null || audioInfo.IOCardTypes == null )
                return false;

            // A SummitD owner counts as having Dante whatever its card list holds; a null owner is
            // simply not SummitD.
            bool isSummitD = audioInfo.OwnerDSP != null && audioInfo.OwnerDSP.IsSummitD;
            // Otherwise any slot whose type is in _hasDanteCardTypes is enough. Any stops at the
            // first hit, and an empty list gives false.
            bool hasDante = ( isSummitD || audioInfo.IOCardTypes.Any( x => _hasDanteCardTypes.Contains( x ) ) );
            return hasDante;
        }

        /// <summary>
        /// convert a string to an IOCardType
        /// </summary>
        /// <param name="cardStr"></param>
        /// <param name="numSlots"></param>
        /// <returns></returns>
        public NetworkNode.IOCardType ConvertStringToCardType( string cardStr, out int numSlots, NetworkNode ownerDSP, int cardVersion )
        {
            // the default number of slots it occupies is 1
            numSlots = 1;

            // first do simple enumeration types that are not associated with
            // port names
            switch ( cardStr )
            {
                // Converts card text into a card type and reports the number of slots it fills: 1,
                // unless one of the two combo-card names sets 2. Exact names are matched first.
                // Unmatched text goes to prefix parsing for COBRANET and DANTE, then to enum-name
                // parsing, with NOCARD as the last resort. cardStr must not be null, because the
                // default branch calls StartsWith on it.
                case "4IN4OUT":
                    numSlots = 2;
                    return NetworkNode.IOCardType.IN4OUT4;
                case "4IN":
                    return NetworkNode.IOCardType.IN4;
                case "4OUT":
                    return NetworkNode.IOCardType.OUT4;
                case "8IN":
                    return NetworkNode.IOCardType.IN8;
                case "8OUT":
                    return NetworkNode.IOCardType.OUT8;
                case "4IN4OUT_NEW":
                    numSlots = 2;
                    return NetworkNode.IOCardType.IN4OUT4_NEW;
                case "STD4IN":
                    return NetworkNode.IOCardType.IN4_STD;
                case "STD4OUT":
                    return NetworkNode.IOCardType.OUT4_STD;
                case "ADAT_IN":
                    return NetworkNode.IOCardType.IN8_ADAT;
                case "ADAT_IN4":
                    return NetworkNode.IOCardType.IN4_ADAT;
                case "ADAT_OUT":
                    return NetworkNode.IOCardType.OUT8_ADAT;
                case "ADAT_OUT4":
                    return NetworkNode.IOCardType.OUT4_ADAT;
                // ESPLINK and AMPLINK take the type that the owner device reports as its default,
                // so ownerDSP must be non-null for these names and for VOIP.
                case "ESPLINK":
                    return ownerDSP.DefaultEspLinkCardType;
                case "AMPLINK":
                    return ownerDSP.DefaultAmpLinkCardType;
                // The device-type string decides the VoIP variant: the one device named here gets
                // VOIP1Channel, and all others get VOIP.
                case "VOIP":
					if (ownerDSP.GetDeviceTypeString() == "EX440-C")
						return NetworkNode.IOCardType.VOIP1Channel;
                    return NetworkNode.IOCardType.VOIP;
                // A bare 'DANTE' gives DANTE_MODULE for Gonzo owners. Otherwise cardVersion 32 or
                // 64 picks the larger card, and any other value, 0 included, gives DANTE16_16.
                case "DANTE":
                    // use DANTE_MODULE for Gonzo
                    if ( ownerDSP is Gonzo )
                        return NetworkNode.IOCardType.DANTE_MODULE;

                    if ( cardVersion == 32 )
                        return NetworkNode.IOCardType.DANTE32_32;
                    if ( cardVersion == 64 )
                        return NetworkNode.IOCardType.DANTE64_64;

                    return NetworkNode.IOCardType.DANTE16_16;
                case "CNC":
                    return NetworkNode.IOCardType.CNC_MODULE;
                case "2IN":
                    return NetworkNode.IOCardType.IN2;
                case "STD2IN":
                    return NetworkNode.IOCardType.IN2_STD;
                case "2OUT":
                    return NetworkNode.IOCardType.OUT2;
                // The switch cases compare whole strings case-sensitively, so text such as 'DANTE
                // ' with a trailing space is not caught above. It reaches these prefix tests,
                // which are also case-sensitive.
                default:
                    // if there are spaces or no-spaces, then default to cardStr
                    if ( cardStr.StartsWith( "COBRANET" ) )
                        return ConvertStringToCardTypeForCobranet( cardStr, ownerDSP );
                    if ( cardStr.StartsWith( "DANTE" ) )
                        return ConvertStringToCardTypeForDanteCard( cardStr, ownerDSP );
                    NetworkNode.IOCardType ioCardType;
                    // Enum.TryParse without ignoreCase matches member names exactly and also
                    // accepts numeric text, so '3' yields the value 3 even if no member has that
                    // value. A failed parse falls through to NOCARD.
                    if ( Enum.TryParse<NetworkNode.IOCardType>( cardStr, out ioCardType ) )
                        return ioCardType;
                    break;
            }
            return NetworkNode.IOCardType.NOCARD;
        }

        /// <summary>
        /// Parses 'COBRANET{inputs,outputs}'. Gonzo owners always get PMCOBRANET without any
        /// parsing.
        /// </summary>
        private static NetworkNode.IOCardType ConvertStringToCardTypeForCobranet( string cardStr, NetworkNode ownerDSP )
        {
            // use PMCOBRANET for Gonzo
            if ( ownerDSP is Gonzo )
                return NetworkNode.IOCardType.PMCOBRANET;

            // Worked example: in 'COBRANET{16,8}', '{' is at 8 and ',' at 11, so inputs is the 2
            // characters from 9, '16'; '}' is at 13, so outputs is the 1 character from 12, '8',
            // giving COBRANET16_8. Text with no '{' or ',' makes a Substring length negative,
            // which throws and lands in the catch.
            try // these strings do have port names in parentheses after them
            {
                // pull out the names of the input ports and output ports
                string inputPorts = cardStr.Substring( cardStr.IndexOf( "{" ) + 1, cardStr.IndexOf( "," ) - ( cardStr.IndexOf( "{" ) + 1 ) );
                string outputPorts = cardStr.Substring( cardStr.IndexOf( "," ) + 1, cardStr.IndexOf( "}" ) - ( cardStr.IndexOf( "," ) + 1 ) );

                // Both counts must be non-empty. Pairs that are not in this table, such as '0,0'
                // or '16,32', or that contain a space, as in '16, 8', pass no return and end as
                // NOCARD.
                if ( 0 < inputPorts.Length && 0 < outputPorts.Length )
                {
                    if ( inputPorts.Equals( "16" ) )
                    {
                        if ( outputPorts.Equals( "16" ) )
                            return NetworkNode.IOCardType.COBRANET16_16;
                        else if ( outputPorts.Equals( "8" ) )
                            return NetworkNode.IOCardType.COBRANET16_8;
                        else if ( outputPorts.Equals( "0" ) )
                            return NetworkNode.IOCardType.COBRANET16_0;
                    }
                    else if ( inputPorts.Equals( "8" ) )
                    {
                        if ( outputPorts.Equals( "16" ) )
                            return NetworkNode.IOCardType.COBRANET8_16;
                        else if ( outputPorts.Equals( "8" ) )
                            return NetworkNode.IOCardType.COBRANET8_8;
                        else if ( outputPorts.Equals( "0" ) )
                            return NetworkNode.IOCardType.COBRANET8_0;
                    }
                    else if ( inputPorts.Equals( "0" ) )
                    {
                        if ( outputPorts.Equals( "16" ) )
                            return NetworkNode.IOCardType.COBRANET0_16;
                        else if ( outputPorts.Equals( "8" ) )
                            return NetworkNode.IOCardType.COBRANET0_8;
                    }
                }
            }
            catch ( Exception ex )
            {
                // Any parse exception is logged and treated as COBRANET16_16. So a bare
                // 'COBRANET', which SerializeIOCardTypeForCard writes for every CobraNet type,
                // reads back as COBRANET16_16 on non-Gonzo owners.
                ApplicationLog.Error( ex );
                return NetworkNode.IOCardType.COBRANET16_16;
            }
            // don't let the substring succeed
            return NetworkNode.IOCardType.NOCARD;
        }

        /// <summary>
        /// Uses the same brace parsing for Dante text, with the 32- and 64-channel pairs added.
        /// There is no owner shortcut at the start; the owner only matters in the fallback.
        /// </summary>
        private static NetworkNode.IOCardType ConvertStringToCardTypeForDanteCard( string cardStr, NetworkNode ownerDSP )
        {
            try // these strings do have port names in parentheses after them
            {
                // pull out the names of the input ports and output ports
                string inputPorts = cardStr.Substring( cardStr.IndexOf( "{" ) + 1, cardStr.IndexOf( "," ) - ( cardStr.IndexOf( "{" ) + 1 ) );
                string outputPorts = cardStr.Substring( cardStr.IndexOf( "," ) + 1, cardStr.IndexOf( "}" ) - ( cardStr.IndexOf( "," ) + 1 ) );

                if ( 0 < inputPorts.Length && 0 < outputPorts.Length )
                {
                    if ( inputPorts.Equals( "16" ) )
                    {
                        if ( outputPorts.Equals( "16" ) )
                            return NetworkNode.IOCardType.DANTE16_16;
                        else if ( outputPorts.Equals( "0" ) )
                            return NetworkNode.IOCardType.DANTE16_0;
                    }
                    else if ( inputPorts.Equals( "32" ) )
                    {
                        if ( outputPorts.Equals( "32" ) )
                            return NetworkNode.IOCardType.DANTE32_32;

                    }
                    else if ( inputPorts.Equals( "64" ) )
                    {
                        if ( outputPorts.Equals( "64" ) )
                            return NetworkNode.IOCardType.DANTE64_64;
                    }
                    else if ( inputPorts.Equals( "8" ) )
                    {
                        if ( outputPorts.Equals( "8" ) )
                            return NetworkNode.IOCardType.DANTE8_8;
                        else if ( outputPorts.Equals( "0" ) )
                            return NetworkNode.IOCardType.DANTE8_0;
                    }
                    else if ( inputPorts.Equals( "0" ) )
                    {
                        if ( outputPorts.Equals( "16" ) )
                            return NetworkNode.IOCardType.DANTE0_16;
                        else if ( outputPorts.Equals( "8" ) )
                            return NetworkNode.IOCardType.DANTE0_8;
                    }
                }
            }
            catch ( Exception ex )
            {
                // On a parse failure the fallback depends on the owner: a Redline ESP gives
                // DANTE32_32, an Inferno ESP DANTE64_64, and anything else DANTE16_16, with the
                // Redline test first. Example: 'DANTE32', which SerializeIOCardTypeForCard writes
                // for DANTE32_32, has no braces, so it lands here and reads back according to the
                // owner's family.
                ApplicationLog.Error( ex );
                if ( ownerDSP is ESP && ( ownerDSP as ESP ).IsRedline() )
                    return NetworkNode.IOCardType.DANTE32_32;
                if ( ownerDSP is ESP && ( ownerDSP as ESP ).IsInferno() )
                    return NetworkNode.IOCardType.DANTE64_64;
                return NetworkNode.IOCardType.DANTE16_16;
            }
            // don't let the substring succeed
            return NetworkNode.IOCardType.NOCARD;
        }

        /// <summary>
        /// The tests are separate ifs rather than an else chain, so a type matching more than one
        /// keeps the last assignment; the later DANTE and COBRANET prefix tests set LEFT for all
        /// those types. Whether the ADAT tests match is decided by PortHelper. A type that no test
        /// recognises stays UNKNOWN.
        /// </summary>
        static public PortAlign GetPortAlign( NetworkNode.IOCardType cardType )
        {
            PortAlign portAlign = PortAlign.UNKNOWN;
            if ( NetworkNode.IOCardType.STD4INS2 == cardType )
                portAlign = PortAlign.LEFT;
            if ( NetworkNode.IOCardType.STD4OUTS2 == cardType )
                portAlign = PortAlign.RIGHT;
            if ( NetworkNode.IOCardType.IN4OUT4 == cardType )
                portAlign = PortAlign.LEFT;
            if ( NetworkNode.IOCardType.IN4 == cardType || NetworkNode.IOCardType.IN8 == cardType )
                portAlign = PortAlign.LEFT;
            if ( NetworkNode.IOCardType.OUT4 == cardType || NetworkNode.IOCardType.OUT8 == cardType )
                portAlign = PortAlign.RIGHT;
            if ( NetworkNode.IOCardType.IN4OUT4_NEW == cardType )
                portAlign = PortAlign.LEFT;
            if ( NetworkNode.IOCardType.IN4_STD == cardType || PortHelper.IsAmplinkADATCardIn( cardType ) )
                portAlign = PortAlign.LEFT;
            if ( NetworkNode.IOCardType.OUT4_STD == cardType || PortHelper.IsAmplinkADATCardOut( cardType ) )
                portAlign = PortAlign.RIGHT;
            if ( NetworkNode.IOCardType.SURROUND == cardType )
                portAlign = PortAlign.LEFT;
            // Every Dante type, DANTE_MODULE and the output-only Dante types included, is aligned
            // LEFT here.
            if ( cardType.ToString().StartsWith( "DANTE" ) )
                portAlign = PortAlign.LEFT;
            if ( cardType == NetworkNode.IOCardType.DANTE_MODULE )
                portAlign = PortAlign.LEFT;
            if ( cardType == NetworkNode.IOCardType.PMCOBRANET )
                portAlign = PortAlign.LEFT;
            if ( cardType == NetworkNode.IOCardType.PMESPLINK )
                portAlign = PortAlign.LEFT;
            if ( cardType == NetworkNode.IOCardType.PMAMPLINK )
                portAlign = PortAlign.LEFT;
            if ( cardType == NetworkNode.IOCardType.AES3 )
                portAlign = PortAlign.LEFT;
            if ( cardType.ToString().StartsWith( "COBRANET" ) )
                portAlign = PortAlign.LEFT;

            return portAlign;
        }

        /// <summary>
        /// serialize an IOCard type to
        /// a string to be updated by the IODriver
        /// </summary>
        static public string SerializeIOCardTypeForCard( NetworkNode.IOCardType cardType )
        {
            // Writes the text form used for card slots. NOCARD and CNC_MODULE both give an empty
            // string. Several types collapse onto one text: every CobraNet type gives 'COBRANET',
            // and every Dante type except DANTE32_32 gives 'DANTE', so their channel counts are
            // not carried. Types not listed fall back to their enum name.
            if ( NetworkNode.IOCardType.NOCARD == cardType )
                return "";
            if ( NetworkNode.IOCardType.STD4INS2 == cardType )
                return "STD4INS2";
            if ( NetworkNode.IOCardType.STD4OUTS2 == cardType )
                return "STD4OUTS2";
            if ( NetworkNode.IOCardType.IN4OUT4 == cardType )
                return "4IN4OUT";
            if ( NetworkNode.IOCardType.PMCOBRANET == cardType )
                return "COBRANET";
            if ( NetworkNode.IOCardType.DANTE_MODULE == cardType )
                return "DANTE";
            if ( NetworkNode.IOCardType.PMAMPLINK == cardType )
                return "AMPLINK";
            if ( NetworkNode.IOCardType.PMESPLINK == cardType )
                return "ESPLINK";
            if ( NetworkNode.IOCardType.AES3 == cardType )
                return "AES3";
            if ( NetworkNode.IOCardType.IN2 == cardType )
                return "2IN";
            if ( NetworkNode.IOCardType.IN4 == cardType )
                return "4IN";
            if ( NetworkNode.IOCardType.OUT4 == cardType )
                return "4OUT";
            if ( NetworkNode.IOCardType.IN8 == cardType )
                return "8IN";
            if ( NetworkNode.IOCardType.OUT2 == cardType )
                return "2OUT";
            if ( NetworkNode.IOCardType.OUT8 == cardType )
                return "8OUT";
            if ( NetworkNode.IOCardType.IN4OUT4_NEW == cardType )
                return "4IN4OUT_NEW";
            if ( NetworkNode.IOCardType.IN2_STD == cardType )
                return "STD2IN";
            if ( NetworkNode.IOCardType.IN4_STD == cardType )
                return "STD4IN";
            if ( NetworkNode.IOCardType.OUT4_STD == cardType )
                return "STD4OUT";
            if ( NetworkNode.IOCardType.IN4_ADAT == cardType )
                return "ADAT_IN4";
            if ( NetworkNode.IOCardType.IN8_ADAT == cardType )
                return "ADAT_IN";
            if ( NetworkNode.IOCardType.OUT4_ADAT == cardType )
                return "ADAT_OUT4";
            if ( NetworkNode.IOCardType.OUT8_ADAT == cardType )
                return "ADAT_OUT";
            if ( NetworkNode.IOCardType.SURROUND == cardType )
                return "SURROUND";
            // PMCOBRANET is already handled above with the same text, so this prefix test covers
            // the CobraNet types that have channel counts.
            if ( cardType.ToString().StartsWith( "COBRANET" ) ) // some COBRANET values have port names, and some don't
                return "COBRANET";
            // DANTE32_32 must be tested before the DANTE prefix test below, or it would also
            // become 'DANTE'. Read back through ConvertStringToCardType, 'DANTE32' matches no
            // exact case and goes to the fallback of the Dante brace parser.
            if ( NetworkNode.IOCardType.DANTE32_32 == cardType )
                return "DANTE32";
            if ( NetworkNode.IOCardType.CNC_MODULE == cardType )
                return "";
            if ( cardType.ToString().StartsWith( "DANTE" ) )
                return "DANTE";
            // Remaining types, such as VOIP, USB or PSTN, are written as their enum name. On
            // reading, names without an exact case in ConvertStringToCardType go through its
            // Enum.TryParse.
            return cardType.ToString(); // VOIP, USB

        }

        /// <summary>
        /// deserialize an IOCard type to a string
        /// from the IODriver
        /// </summary>
        static public string SerializeIOCardTypeForModule( NetworkNode.IOCardType cardType )
        {
            // Text forms for module slots. They differ from SerializeIOCardTypeForCard in places:
            // the link modules use mixed case ('EspLink', 'AmpLink', 'CobraNet'), DANTE_MODULE
            // keeps its full name, and every IN type gives 'IN' and every OUT type 'OUT', so the
            // channel count is not part of this text. Any AEC type gives 'AEC12'.
            if ( NetworkNode.IOCardType.NOCARD == cardType )
                return "";
            if ( NetworkNode.IOCardType.STD4INS2 == cardType )
                return "STD4INS2";
            if ( NetworkNode.IOCardType.STD4OUTS2 == cardType )
                return "STD4OUTS2";
            if ( NetworkNode.IOCardType.IN4OUT4 == cardType )
                return "4IN4OUT";
            if ( NetworkNode.IOCardType.PMESPLINK == cardType )
                return "EspLink";
            if ( NetworkNode.IOCardType.PMAMPLINK == cardType )
                return "AmpLink";
            if ( NetworkNode.IOCardType.AMPLINK_64 == cardType )
                return "AMPLINK_64";
            if ( NetworkNode.IOCardType.AES3 == cardType )
                return "AES3";
            if ( NetworkNode.IOCardType.PMCOBRANET == cardType )
                return "CobraNet";
            if ( NetworkNode.IOCardType.IN2 == cardType )
                return "IN";
            if ( NetworkNode.IOCardType.OUT2 == cardType )
                return "OUT";
            if ( NetworkNode.IOCardType.IN4 == cardType )
                return "IN";
            if ( NetworkNode.IOCardType.OUT4 == cardType )
                return "OUT";
            if ( NetworkNode.IOCardType.IN8 == cardType )
                return "IN";
            if ( NetworkNode.IOCardType.OUT8 == cardType )
                return "OUT";
            if ( NetworkNode.IOCardType.IN4OUT4_NEW == cardType )
                return "4IN4OUT_NEW";
            if ( NetworkNode.IOCardType.IN2_STD == cardType )
                return "STD2IN";
            if ( NetworkNode.IOCardType.IN4_STD == cardType )
                return "STD4IN";
            if ( NetworkNode.IOCardType.OUT4_STD == cardType )
                return "STD4OUT";
            if ( NetworkNode.IOCardType.IN4_ADAT == cardType )
                return "ADAT_IN4";
            if ( NetworkNode.IOCardType.IN8_ADAT == cardType )
                return "ADAT_IN";
            if ( NetworkNode.IOCardType.OUT4_ADAT == cardType )
                return "ADAT_OUT4";
            if ( NetworkNode.IOCardType.OUT8_ADAT == cardType )
                return "ADAT_OUT";
            if ( NetworkNode.IOCardType.SURROUND == cardType )
                return "SURROUND";
            if ( NetworkNode.IOCardType.DANTE_MODULE == cardType )
                return "DANTE_MODULE";
            if ( cardType.ToString().StartsWith( "COBRANET" ) ) // some COBRANET values have port names, and some don't
                return "COBRANET";
            if ( cardType.ToString().StartsWith( "DANTE" ) )
                return "DANTE";
            if ( cardType.ToString().StartsWith( "AEC" ) )
                return "AEC12";
            return cardType.ToString(); // VOIP, USB

        }

        /// <summary>
        /// deserialize an IOCard type to a string
        /// from the IODriver
        /// </summary>
        static public NetworkNode.IOCardType DeserializeIOCardTypeForModule( Define.DeviceTypes deviceType, string netList )
        {
            // currently the format of the IOCardType is put together in EspModuleSlotAdd in IOSocket.cs
            // so we must match these strings exactly
            // check these first in order that they are in the IOCardType except for
            // the cards that we stuff.  Do these last
            // Everything that has a slot index gets cut off at the comma
            // the reason for this is that the card string changes based on whether
            // it's AmpLink/AmpLinkS or ESPLink/ESPLinkS
            const string slotIndexMatch = @"{\s*[0-9]+\s*}$";
            // The three patterns end in '$', and each test puts '^' and a card name before them,
            // so a match needs the whole text. Here '{' is not a valid quantifier, so the regex
            // engine reads it as a literal brace. slotIndexMatch accepts '{2}' or '{ 2 }',
            // channelsMatch needs a second number of exactly 4, as in 'IN{3,4}', and
            // eightChannelsMatch needs 8.
            const string channelsMatch = @"{[0-9]+\s*,\s*4\s*}$";
            const string eightChannelsMatch = @"{[0-9]+\s*,\s*8\s*}$";
            // Tests run in order and the first match returns. The name must be followed directly
            // by the brace, so 'STD4INS2{1,4}' cannot satisfy the 'STD4IN' test further down,
            // because 'S2' stands between that name and the brace.
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "STD4INS2", channelsMatch ) ) )
                return NetworkNode.IOCardType.STD4INS2;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "STD4OUTS2", channelsMatch ) ) )
                return NetworkNode.IOCardType.STD4OUTS2;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "4IN4OUT", slotIndexMatch ) ) )
                return NetworkNode.IOCardType.IN4OUT4;
            // Example: 'IN{3,4}' matches here and returns IN4. 'IN{3,8}' fails this test and the
            // OUT test, then matches the eight-channel IN test.
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "IN", channelsMatch ) ) )
                return NetworkNode.IOCardType.IN4;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "OUT", channelsMatch ) ) )
                return NetworkNode.IOCardType.OUT4;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "IN", eightChannelsMatch ) ) )
                return NetworkNode.IOCardType.IN8;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "OUT", eightChannelsMatch ) ) )
                return NetworkNode.IOCardType.OUT8;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "4IN4OUT_NEW", slotIndexMatch ) ) )
                return NetworkNode.IOCardType.IN4OUT4_NEW;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "STD2IN", channelsMatch ) ) )
                return NetworkNode.IOCardType.IN2_STD;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "STD4IN", channelsMatch ) ) )
                return NetworkNode.IOCardType.IN4_STD;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "STD4OUT", channelsMatch ) ) )
                return NetworkNode.IOCardType.OUT4_STD;
            // The ADAT names require the eight-channel suffix. The four-channel variants are
            // chosen by device type instead, with IN440C giving IN4_ADAT and OUT4_ADAT.
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "ADAT_IN", eightChannelsMatch ) ) )
            {
                if ( Define.DeviceTypes.IN440C == deviceType )
                    return NetworkNode.IOCardType.IN4_ADAT;
                else
                    return NetworkNode.IOCardType.IN8_ADAT;
            }
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "ADAT_OUT", eightChannelsMatch ) ) )
            {
                if ( Define.DeviceTypes.IN440C == deviceType )
                    return NetworkNode.IOCardType.OUT4_ADAT;
                else
                    return NetworkNode.IOCardType.OUT8_ADAT;
            }
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "SURROUND", slotIndexMatch ) ) )
                return NetworkNode.IOCardType.SURROUND;
            // AEC, VOIP, USB and PSTN are recognised by prefix, so any suffix is accepted. VOIP
            // has a device-type split like the ADAT types.
            if ( netList.StartsWith( "AEC" ) || Regex.IsMatch( netList, string.Format( "^{0}{1}", "AEC", slotIndexMatch ) ) )
                return NetworkNode.IOCardType.AEC12;
            if ( netList.StartsWith( "VOIP" ) )
            {
                if ( Define.DeviceTypes.IN440C == deviceType )
                    return NetworkNode.IOCardType.VOIP1Channel;
                else
                    return NetworkNode.IOCardType.VOIP;
            }
            if ( netList.StartsWith( "USB" ) || Regex.IsMatch( netList, string.Format( "^{0}{1}", "USB", slotIndexMatch ) ) )
                return NetworkNode.IOCardType.USB;
            if ( netList.StartsWith( "PSTN" ) )
                return NetworkNode.IOCardType.PSTN;
            // DANTE_MODULE is tested before the general DANTE prefix below, which would otherwise
            // take it.
            if ( netList.StartsWith( "DANTE_MODULE" ) )
                return NetworkNode.IOCardType.DANTE_MODULE;
            if ( netList.StartsWith( "PM_DANTE_MODULE" ) )
                return NetworkNode.IOCardType.DANTE_MODULE;
            if ( netList.StartsWith( "DANTE" ) ) // there are multiple formats for DANTE, so individually match them
            {
                // cut off the "DANTE" at the start of the string, and match what is in the braces
                string dantePortNames = netList.Substring( netList.IndexOf( "," ) + 1 );

                // dantePortNames is everything after the first comma, or the whole text when there
                // is no comma (IndexOf gives -1, so Substring starts at 0). The tests use
                // StartsWith and run from the largest card down. Example: text whose part after
                // the first comma begins '32,32' returns DANTE32_32. Dante text that matches none
                // of these falls through to the later tests and ends as NOCARD.
                if ( dantePortNames.StartsWith( "64,64" ) )
                    return NetworkNode.IOCardType.DANTE64_64;
                if ( dantePortNames.StartsWith( "32,32" ) )
                    return NetworkNode.IOCardType.DANTE32_32;
                if ( dantePortNames.StartsWith( "16,16" ) )
                    return NetworkNode.IOCardType.DANTE16_16;
                if ( dantePortNames.StartsWith( "8,8" ) )
                    return NetworkNode.IOCardType.DANTE8_8;
                if ( dantePortNames.StartsWith( "16,0" ) )
                    return NetworkNode.IOCardType.DANTE16_0;
                if ( dantePortNames.StartsWith( "0,16" ) )
                    return NetworkNode.IOCardType.DANTE0_16;
                if ( dantePortNames.StartsWith( "8,0" ) )
                    return NetworkNode.IOCardType.DANTE8_0;
                if ( dantePortNames.StartsWith( "0,8" ) )
                    return NetworkNode.IOCardType.DANTE0_8;
            }
            if ( netList.StartsWith( "COBRANET" ) ) // some COBRANET values have port names, and some don't
            {
                // cut off the "COBRANET" at the start of the string, and match what is in the braces
                string cobranetPortNames = netList.Substring( netList.IndexOf( "," ) + 1 );

                // Same scheme as the Dante block, with the CobraNet-only pairs 16,8 and 8,16 added
                // and no 32 or 64 pairs.
                if ( cobranetPortNames.StartsWith( "16,16" ) )
                    return NetworkNode.IOCardType.COBRANET16_16;
                if ( cobranetPortNames.StartsWith( "16,8" ) )
                    return NetworkNode.IOCardType.COBRANET16_8;
                if ( cobranetPortNames.StartsWith( "8,16" ) )
                    return NetworkNode.IOCardType.COBRANET8_16;
                if ( cobranetPortNames.StartsWith( "8,8" ) )
                    return NetworkNode.IOCardType.COBRANET8_8;
                if ( cobranetPortNames.StartsWith( "16,0" ) )
                    return NetworkNode.IOCardType.COBRANET16_0;
                if ( cobranetPortNames.StartsWith( "0,16" ) )
                    return NetworkNode.IOCardType.COBRANET0_16;
                if ( cobranetPortNames.StartsWith( "8,0" ) )
                    return NetworkNode.IOCardType.COBRANET8_0;
                if ( cobranetPortNames.StartsWith( "0,8" ) )
                    return NetworkNode.IOCardType.COBRANET0_8;
            }
            // Names that begin with a digit are tested last, and they need the brace suffix right
            // after the name, so '2IN{1,4}' returns IN2 while a bare '2IN' matches nothing.
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "2IN", channelsMatch ) ) )
                return NetworkNode.IOCardType.IN2;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "4IN", channelsMatch ) ) )
                return NetworkNode.IOCardType.IN4;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "2OUT", channelsMatch ) ) )
                return NetworkNode.IOCardType.OUT2;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "4OUT", channelsMatch ) ) )
                return NetworkNode.IOCardType.OUT4;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "8IN", eightChannelsMatch ) ) )
                return NetworkNode.IOCardType.IN8;
            if ( Regex.IsMatch( netList, string.Format( "^{0}{1}", "8OUT", eightChannelsMatch ) ) )
                return NetworkNode.IOCardType.OUT8;
            // Anything unmatched, an empty string included, maps to NOCARD. A null netList would
            // throw at the first Regex.IsMatch.
            return NetworkNode.IOCardType.NOCARD;
	    }

        /// <summary>
        /// serialize an IOCard type to
        /// a string to be updated by the IODriver
        /// </summary>
        static public string SerializeGPIOCardType( NetworkNode.GPIOCardType cardType )
        {
            // Only GPIO has text; NOCARD and every other GPIO card type write an empty string.
            if ( NetworkNode.GPIOCardType.NOCARD == cardType )
                return "";
            if ( NetworkNode.GPIOCardType.GPIO == cardType )
                return "GPIO";
            return "";
        }
        #endregion

        #region VariableStreams
        //----------------------------------------------------
        /// <summary>
        /// create a node which allows us to create a variable
        /// stream for the card provided
        /// </summary>
        public IONode CreateVariableNode( PortAlign portAlign, NetworkNode.IOCardType cardType, NetworkNode dsp, int channelCount )
        {
            // Builds a deletable variable-stream node. On the left, only the variable Dante types
            // and variable analog types get info. On the right, any Dante type on an ESP gets
            // DanteTx, then variable analog types get OutputStream, then types PortHelper counts
            // as AmpLink/ADAT out get AmpLink index 1. Other combinations leave info null and pass
            // it on to CreateVariableInstance.
            NodeInfo info = null;
            string cardTypeStr = cardType.ToString();
            switch ( portAlign )
            {
                case PortAlign.LEFT:
                    if ( IsVariableDante( cardType ) )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteRx", 0 );
                    }
                    else if ( IsVariableAnalog( cardType ) )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.InputStream", 0 );
                    }
                    break;
                case PortAlign.RIGHT:
                    if ( cardType.ToString().StartsWith( "DANTE" ) && dsp is ESP )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.DanteTx", 0 );
                    else if ( IsVariableAnalog( cardType ) )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.OutputStream", 0 );
                    else if ( PortHelper.IsAmplinkADATCardOut( cardType ) )
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.AmpLink", 1 );
                    break;
                default:
                    return null;
            }

            // channelCount is passed to the variable instance factory, and a result that is not an
            // IONode gives null.
            IONode node = AbstractNode.CreateVariableInstance( info, dsp, channelCount ) as IONode;
            if ( node == null )
                return null;
            // Only the general title setter runs here, not SetIONodeTitleInfoForInfernoCards, so
            // variable nodes do not get that setter's Input/Output colours and titles.
            SetIONodeTitleInfo( dsp, cardTypeStr, node );
            // Variable nodes are marked deletable here; CreateNode and CreateHideableNode do not
            // set Deletable.
            node.Deletable = true;

            return node;
        }

        //--------------------------------------------------------------------
        public bool IncludeCardPropertiesInNetList( NetworkNode.IOCardType cardType )
        {
            // Only the three variable Dante types put card properties in the netlist, while
            // HasCardProperties accepts every Dante and CobraNet channel type. DANTE8_8, for
            // example, has properties that stay out of the netlist.
            switch ( cardType )
            {
                case NetworkNode.IOCardType.DANTE16_16:
                case NetworkNode.IOCardType.DANTE32_32:
                case NetworkNode.IOCardType.DANTE64_64:
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------
        public bool HasCardProperties( NetworkNode.IOCardType cardType )
        {
            switch ( cardType )
            {
                case NetworkNode.IOCardType.DANTE16_16:
                case NetworkNode.IOCardType.DANTE8_8:
                case NetworkNode.IOCardType.DANTE16_0:
                case NetworkNode.IOCardType.DANTE0_16:
                case NetworkNode.IOCardType.DANTE8_0:
                case NetworkNode.IOCardType.DANTE0_8:
                case NetworkNode.IOCardType.DANTE32_32:
                case NetworkNode.IOCardType.DANTE64_64:
                case NetworkNode.IOCardType.COBRANET16_16:
                case NetworkNode.IOCardType.COBRANET16_8:
                case NetworkNode.IOCardType.COBRANET8_16:
                case NetworkNode.IOCardType.COBRANET8_8:
                case NetworkNode.IOCardType.COBRANET16_0:
                case NetworkNode.IOCardType.COBRANET0_16:
                case NetworkNode.IOCardType.COBRANET8_0:
                case NetworkNode.IOCardType.COBRANET0_8:
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------
        public bool ExpectsNetlistTailByChannel( NetworkNode.IOCardType cardType )
        {
            // Returns false for every type.
            return false;
        }

        //--------------------------------------------------------------------
        public bool ExpectsNetlistLabelsByChannel( NetworkNode.IOCardType cardType )
        {
            // Tests in order: variable analog types give true, variable Dante types false, and
            // AmpLink/ADAT out types true; everything else gives false.
            if ( IsVariableAnalog( cardType ) )
            {
                return true;
            }

            if ( IsVariableDante( cardType ) )
            {
                return false;
            }

            if ( PortHelper.IsAmplinkADATCardOut( cardType ) )
            {
                return true;
            }

            return false;
        }

        //--------------------------------------------------------------------
        public string DefaultNetlistLabel( PortAlign portAlign, NetworkNode.IOCardType cardType )
        {
            // Three Dante types get side-specific labels. Every other type, and those three for a
            // PortAlign other than LEFT or RIGHT, get 'Ch '.
            string label = "Ch ";

            if ( cardType == NetworkNode.IOCardType.DANTE16_16 ||
                 cardType == NetworkNode.IOCardType.DANTE16_8 ||
                 cardType == NetworkNode.IOCardType.DANTE8_8 )
            {
                if ( portAlign == PortAlign.LEFT ) return "Dante In ";
                if ( portAlign == PortAlign.RIGHT ) return "Dante Out ";
            }

            return label;
        }

        //--------------------------------------------------------------------
        public string AmpLinkNetlistLabel( NetworkNode dsp )
        {
            // isVariableAmpLink asks whether any AmpLink out card type uses variable streams on
            // this device, not about one particular card. Inferno is tested first on NetworkNode.
            // The Redline test casts with as, so a device that is neither Inferno nor an ESP gives
            // null there and throws NullReferenceException; callers must pass an ESP or an Inferno
            // device.
            bool isVariableAmpLink = IsVariableAmpLink( dsp );

            if ( dsp.IsInferno() )
            {
                if ( isVariableAmpLink )
                    return INFERNO_VAR_AMPLINK_NETLIST_LABEL;
                return INFERNO_AMPLINK_NETLIST_LABEL;
            }

            if ( ( dsp as ESP ).IsRedline() )
            {
                if ( isVariableAmpLink )
                    return REDLINE_VAR_AMPLINK_NETLIST_LABEL;
                return REDLINE_AMPLINK_NETLIST_LABEL;
            }

            return "Ch "; // from the ESP port palette in PortChannel.cs
        }

        //--------------------------------------------------------------------
        public string AmpLinkPortLabel( NetworkNode dsp )
        {
            // A null dsp is handled here, unlike in AmpLinkNetlistLabel. Beyond that, the same
            // Inferno-then-Redline order and the same non-ESP precondition apply.
            if ( dsp == null )
                return "Ch "; // from the ESP port palette in PortChannel.cs

            bool isVariableAmpLink = IsVariableAmpLink( dsp );
            if ( dsp.IsInferno() )
            {
                if ( isVariableAmpLink )
                    return INFERNO_VAR_AMPLINK_PORT_LABEL;
                return INFERNO_AMPLINK_PORT_LABEL;
            }

            if ( ( dsp as ESP ).IsRedline() )
            {
                if ( isVariableAmpLink )
                    return REDLINE_VAR_AMPLINK_PORT_LABEL;
                return REDLINE_AMPLINK_PORT_LABEL;
            }

            return "Ch "; // from the ESP port palette in PortChannel->GetPortAssociationString
        }

        //--------------------------------------------------------------------
        public bool UsesVariableStreams( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            // Card-type overload; only ESPs use variable streams. Inferno ESPs accept DANTE64_64,
            // DANTE16_16, OUT4, IN4_STD, ANALOG12_8, ANALOG4_4 and AmpLink/ADAT out types. Redline
            // ESPs accept DANTE16_16, DANTE32_32, OUT8_ADAT (on a new Redline only) and whatever
            // IsRedlineVariableAnalog accepts. A miss in the Inferno block falls through to the
            // Redline test rather than returning.
            if ( !( dsp is ESP ) )
                return false;

            if ( ( ( ESP )dsp ).IsInferno() )
            {
                if ( cardType == NetworkNode.IOCardType.DANTE64_64 )
                    return true;
                if ( cardType == NetworkNode.IOCardType.DANTE16_16 )
                    return true;
                if ( cardType == NetworkNode.IOCardType.OUT4 )
                    return true;
                if ( cardType == NetworkNode.IOCardType.IN4_STD )
                    return true;
                if ( cardType == NetworkNode.IOCardType.ANALOG12_8 ||
                     cardType == NetworkNode.IOCardType.ANALOG4_4 )
                    return true;
                if ( PortHelper.IsAmplinkADATCardOut( cardType ) )
                    return true;
            }

            if ( ( ( ESP )dsp ).IsRedline() )
            {
                if ( cardType == NetworkNode.IOCardType.DANTE16_16 )
                    return true;
                if ( cardType == NetworkNode.IOCardType.DANTE32_32 )
                    return true;
                if ( ( ( ESP )dsp ).IsNewRedline() && cardType == NetworkNode.IOCardType.OUT8_ADAT)
                    return true;

                if ( IsRedlineVariableAnalog( cardType ) )
                    return true;
            }

            return false;
        }

        //--------------------------------------------------------------------
        public bool UsesVariableStreams( System.Type streamType, NetworkNode dsp )
        {
            // Stream-class overload. Types are compared with ==, so a subclass of DanteTx, for
            // example, does not match. The Redline test is an else branch, so Inferno devices
            // never reach it. Inferno accepts both Dante directions, the two analog stream classes
            // and ESPLinkTx; Redline accepts the Dante classes and, on a new Redline, ESPLinkTx.
            if ( !( dsp is ESP ) )
                return false;

            if ( ( ( ESP )dsp ).IsInferno() )
            {
                if ( streamType == typeof( DanteTx ) )
                    return true;
                if ( streamType == typeof( DanteRx ) )
                    return true;
                if ( streamType == typeof( InputStream ) )
                    return true;
                if ( streamType == typeof( OutputStream ) )
                    return true;
                if ( streamType == typeof( ESPLinkTx ) )
                    return true;
            }
            else if ( ( ( ESP )dsp ).IsRedline() )
            {
                if ( streamType == typeof( DanteTx ) )
                    return true;
                if ( streamType == typeof( DanteRx ) )
                    return true;
                if ( ( ( ESP )dsp ).IsNewRedline() && streamType == typeof( ESPLinkTx ) )
                    return true;
            }

            return false;
        }

        //--------------------------------------------------------------------
        public bool UsesVariableStreams( string className, NetworkNode dsp )
        {
            // Class-name overload, using exact case-sensitive comparisons of full type names. It
            // lists the AmpLink class beside ESPLinkTx, and a miss in the Inferno block falls
            // through to the Redline test. className must be non-null on an Inferno or Redline
            // ESP, since Equals is called on it.
            if ( !( dsp is ESP ) )
                return false;

            if ( ( ( ESP )dsp ).IsInferno() )
            {
                if ( className.Equals( "Norvivex.Creator.Nodes.DanteTx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.DanteRx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.InputStream" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.OutputStream" ) )
                    return true;
                if ( className == "Norvivex.Creator.Nodes.ESPLinkTx" || className == "Norvivex.Creator.Nodes.AmpLink" )
                    return true;
            }
            if ( ( ( ESP )dsp ).IsRedline() )
            {
                if ( className.Equals( "Norvivex.Creator.Nodes.DanteTx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.DanteRx" ) )
                    return true;
                if ( ( ( ESP )dsp ).IsNewRedline() )
                {
                    if ( className == "Norvivex.Creator.Nodes.ESPLinkTx" ||
                         className == "Norvivex.Creator.Nodes.AmpLink" )
                        return true;
                }
            }

            return false;
        }

        //--------------------------------------------------------------------
        public bool IsRedlineVariableAnalog( NetworkNode.IOCardType card_type )
        {
            // Returns false for every type, so IsVariableAnalog, UsesAnalogStreams,
            // UsesCompositeStreams and UsesVariableStreams decide by their other tests.
            return ( false );
        }

        //--------------------------------------------------------------------
        public bool IsVariableAnalog( NetworkNode.IOCardType card_type )
        {
            // True for ANALOG12_8 and ANALOG4_4 only, given IsRedlineVariableAnalog. ANALOG8_8,
            // ANALOG12_4, ANALOG4_12 and ANALOG16_0 are not variable, so GetPinCountPerStream
            // gives them 0.
            return NetworkNode.IOCardType.ANALOG12_8 == card_type
                   || NetworkNode.IOCardType.ANALOG4_4 == card_type
                   || IsRedlineVariableAnalog( card_type );
        }

        //--------------------------------------------------------------------
        public bool IsVariableDante( NetworkNode.IOCardType card_type )
        {
            // Only DANTE64_64, DANTE16_16 and DANTE32_32 are variable; DANTE8_8, DANTE_MODULE and
            // the other Dante types are not.
            return ( NetworkNode.IOCardType.DANTE64_64 == card_type
                || NetworkNode.IOCardType.DANTE16_16 == card_type
                || NetworkNode.IOCardType.DANTE32_32 == card_type
            );
        }

        //--------------------------------------------------------------------
        public bool IsVariableAmpLink( NetworkNode dsp )
        {
            // Device-level check: true if any type from PortHelper.GetAmplinkCardTypesOut uses
            // variable streams on dsp. An empty list gives false.
            return PortHelper.GetAmplinkCardTypesOut().Any( x => UsesVariableStreams( x, dsp ) );
        }

        //--------------------------------------------------------------------
        public bool IsVariableAmpLink( NetworkNode.IOCardType card_type, NetworkNode dsp )
        {
            // Card-level check: the type must be an AmpLink/ADAT out type and also be variable on
            // this device.
            return PortHelper.IsAmplinkADATCardOut( card_type ) && UsesVariableStreams( card_type, dsp );
        }

        public bool IsInfernoVariableAmpLink( NetworkNode.IOCardType card_type, NetworkNode dsp )
        {
            // Adds an Inferno test in the middle. Once the first test passes, dsp must be
            // non-null, since IsInferno is called on it.
            return PortHelper.IsAmplinkADATCardOut( card_type ) && dsp.IsInferno() && UsesVariableStreams( card_type, dsp );
        }

        public bool UsesUnpopulatedStreams( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            // Only Redline, Blueline and Inferno ESPs use unpopulated streams, and only for the
            // three variable Dante types. A non-ESP or null dsp gives false, because the as-cast
            // yields null.
            ESP esp = dsp as ESP;
            if ( esp == null )
                return false;

            if ( esp.IsRedline() || esp.IsBlueline() || esp.IsInferno() )
            {
                if ( IsVariableDante( cardType ) )
                    return true;
            }
            return false;
        }

        #endregion

        #region VariableAudio

        //----------------------------------------------------
        /// <summary>
        /// create a node which allows us to create a variable
        /// stream for the card provided
        /// </summary>
        public IONode CreateHideableNode( PortAlign portAlign, NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            // Builds a hideable node for the VOIP, VOIP1Channel, PSTN and USB types, with Rx
            // classes on the left and Tx classes on the right. Other types leave info null, which
            // is passed on to CreateHideableNodeInstance, and a result that is not an IONode gives
            // null. SetIONodeTitleInfoForInfernoCards is not called here.
            NodeInfo info = null;
            string cardTypeStr = cardType.ToString();
            switch ( portAlign )
            {
                case PortAlign.LEFT:
                    if ( cardType == NetworkNode.IOCardType.VOIP || cardType == NetworkNode.IOCardType.VOIP1Channel )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.VoipRx", 0 );
                    }
                    else if ( cardType == NetworkNode.IOCardType.PSTN )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.PstnRx", 0 );
                    }
                    else if ( cardType == NetworkNode.IOCardType.USB )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.UsbRx", 0 );
                    }
                    break;
                case PortAlign.RIGHT:
                    if ( cardType == NetworkNode.IOCardType.VOIP || cardType == NetworkNode.IOCardType.VOIP1Channel )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.VoipTx", 0 );
                    }
                    else if ( cardType == NetworkNode.IOCardType.PSTN )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.PstnTx", 0 );
                    }
                    else if ( cardType == NetworkNode.IOCardType.USB )
                    {
                        info = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo( "Norvivex.Creator.Nodes.UsbTx", 0 );
                    }
                    break;
                default:
                    return null;
            }

            IONode node = AbstractNode.CreateHideableNodeInstance( info, dsp ) as IONode;
            if ( node == null )
                return null;
            // Only the general title setter runs; unlike CreateVariableNode, Deletable is not set.
            SetIONodeTitleInfo( dsp, cardTypeStr, node );

            return node;
        }

        //--------------------------------------------------------------------
        public bool UsesNodeHiding( NetworkNode.IOCardType cardType, NetworkNode dsp )
        {
            // Node hiding applies only on Inferno ESPs, and only to USB, VOIP, VOIP1Channel and
            // PSTN. The Type and class-name overloads below accept the matching Rx and Tx node
            // classes.
            if ( !( dsp is ESP ) )
                return false;

            if ( ( ( ESP )dsp ).IsInferno() )
            {
                if ( cardType == NetworkNode.IOCardType.USB )
                    return true;
                if ( cardType == NetworkNode.IOCardType.VOIP )
                    return true;
                if ( cardType == NetworkNode.IOCardType.VOIP1Channel )
                    return true;
                if ( cardType == NetworkNode.IOCardType.PSTN )
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------
        public bool UsesNodeHiding( System.Type streamType, NetworkNode dsp )
        {
            // Exact type comparison, so subclasses of these node classes are not matched.
            if ( !( dsp is ESP ) )
                return false;

            if ( ( ( ESP )dsp ).IsInferno() )
            {
                if ( streamType == typeof( UsbRx ) )
                    return true;
                if ( streamType == typeof( UsbTx ) )
                    return true;
                if ( streamType == typeof( VoipRx ) )
                    return true;
                if ( streamType == typeof( VoipTx ) )
                    return true;
                if ( streamType == typeof( PstnRx ) )
                    return true;
                if ( streamType == typeof( PstnTx ) )
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------
        public bool UsesNodeHiding( string className, NetworkNode dsp )
        {
            // Exact, case-sensitive comparison of full class names. className must be non-null on
            // an Inferno ESP, since Equals is called on it.
            if ( !( dsp is ESP ) )
                return false;

            if ( ( ( ESP )dsp ).IsInferno() )
            {
                if ( className.Equals( "Norvivex.Creator.Nodes.VoipTx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.VoipRx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.UsbTx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.UsbRx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.PstnTx" ) )
                    return true;
                if ( className.Equals( "Norvivex.Creator.Nodes.PstnRx" ) )
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------
        public int GetNodeCount( PortAlign portAlign, NetworkNode.IOCardType cardType )
        {
            // Nodes per side for the hideable types: 2 for VOIP, and 1 for USB, PSTN and
            // VOIP1Channel; any other type or side gives 0. These figures match the channel counts
            // that CreateExpansionCard gives the streams of these cards.
            if ( portAlign == PortAlign.LEFT )
            {
                if ( cardType == NetworkNode.IOCardType.VOIP )
                    return 2;
                if ( cardType == NetworkNode.IOCardType.USB || cardType == NetworkNode.IOCardType.PSTN || cardType == NetworkNode.IOCardType.VOIP1Channel )
                    return 1;
            }
            if ( portAlign == PortAlign.RIGHT )
            {
                if ( cardType == NetworkNode.IOCardType.VOIP )
                    return 2;
                if ( cardType == NetworkNode.IOCardType.USB || cardType == NetworkNode.IOCardType.PSTN || cardType == NetworkNode.IOCardType.VOIP1Channel )
                    return 1;
            }
            return 0;
        }

        //--------------------------------------------------------------------
        public PortAlign GetPortAlign( IONode node )
        {
            // Side of a hideable node. For its four card types, the Rx classes are LEFT and any
            // other class RIGHT, so a node of an unrelated class with one of these card types
            // counts as RIGHT. Other card types give UNKNOWN. node must be non-null.
            NetworkNode.IOCardType cardType = node.IoCardType;
            if ( cardType == NetworkNode.IOCardType.VOIP )
            {
                if ( node is VoipRx )
                    return PortAlign.LEFT;
                else return PortAlign.RIGHT;
            }
            if ( cardType == NetworkNode.IOCardType.USB )
            {
                if ( node is UsbRx )
                    return PortAlign.LEFT;
                else return PortAlign.RIGHT;
            }
            if ( cardType == NetworkNode.IOCardType.PSTN )
            {
                if ( node is PstnRx )
                    return PortAlign.LEFT;
                else return PortAlign.RIGHT;
            }
            if ( cardType == NetworkNode.IOCardType.VOIP1Channel )
            {
                if ( node is VoipRx )
                    return PortAlign.LEFT;
                else return PortAlign.RIGHT;
            }

            return PortAlign.UNKNOWN;
        }

        public int GetPinCount( PortAlign portAlign, NetworkNode.IOCardType cardType )
        {
            // Total pins per side. Example: ANALOG12_8 has 12 on the left and 8 on the right, and
            // DANTE64_64 has 64 on each side. VOIP and USB have 2 per side, PSTN and VOIP1Channel
            // 1. Types not listed, such as IN2, OUT2, SURROUND on the right and the module types,
            // give 0.
            if ( portAlign == PortAlign.RIGHT )
            {
                switch ( cardType )
                {
                    case NetworkNode.IOCardType.DANTE64_64:
                        return 64;
                    case NetworkNode.IOCardType.DANTE32_32:
                        return 32;
                    case NetworkNode.IOCardType.COBRANET16_16:
                    case NetworkNode.IOCardType.COBRANET8_16:
                    case NetworkNode.IOCardType.COBRANET0_16:
                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE0_16:
                        return 16;
                    case NetworkNode.IOCardType.OUT8:
                    case NetworkNode.IOCardType.COBRANET16_8:
                    case NetworkNode.IOCardType.COBRANET8_8:
                    case NetworkNode.IOCardType.COBRANET0_8:
                    case NetworkNode.IOCardType.OUT8_ADAT:
                    case NetworkNode.IOCardType.DANTE8_8:
                    case NetworkNode.IOCardType.DANTE0_8:
                        return 8;
                    case NetworkNode.IOCardType.STD4OUTS2:
                    case NetworkNode.IOCardType.IN4OUT4:
                    case NetworkNode.IOCardType.OUT4:
                    case NetworkNode.IOCardType.IN4OUT4_NEW:
                    case NetworkNode.IOCardType.OUT4_STD:
                    case NetworkNode.IOCardType.OUT4_ADAT:
                        return 4;
                    case NetworkNode.IOCardType.STD4INS2:
                    case NetworkNode.IOCardType.IN4:
                    case NetworkNode.IOCardType.IN8:
                    case NetworkNode.IOCardType.IN4_STD:
                    case NetworkNode.IOCardType.COBRANET16_0:
                    case NetworkNode.IOCardType.COBRANET8_0:
                    case NetworkNode.IOCardType.IN8_ADAT:
                    case NetworkNode.IOCardType.DANTE16_0:
                    case NetworkNode.IOCardType.DANTE8_0:
                    case NetworkNode.IOCardType.IN4_ADAT:
                        return 0;
                    case NetworkNode.IOCardType.VOIP:
                    case NetworkNode.IOCardType.USB:
                        return 2;
                    case NetworkNode.IOCardType.VOIP1Channel:
                        return 1;
                    case NetworkNode.IOCardType.PSTN:
                        return 1;
                    // Dividing these right-side ANALOG counts by GetStreamCountPerCard's
                    // right-side counts gives 4 pins per stream in each case: 8/2, 8/2, 4/1, 4/1
                    // and 12/3.
                    case NetworkNode.IOCardType.ANALOG12_8:
                        return 8;
                    case NetworkNode.IOCardType.ANALOG8_8:
                        return 8;
                    case NetworkNode.IOCardType.ANALOG12_4:
                    case NetworkNode.IOCardType.ANALOG4_4:
                        return 4;
                    case NetworkNode.IOCardType.ANALOG4_12:
                        return 12;
                    case NetworkNode.IOCardType.ANALOG16_0:
                        return 0;

                }
            }
            else if ( portAlign == PortAlign.LEFT )
            {
                switch ( cardType )
                {
                    case NetworkNode.IOCardType.DANTE64_64:
                        return 64;
                    case NetworkNode.IOCardType.DANTE32_32:
                        return 32;
                    case NetworkNode.IOCardType.COBRANET16_16:
                    case NetworkNode.IOCardType.COBRANET16_8:
                    case NetworkNode.IOCardType.COBRANET16_0:
                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE16_0:
                        return 16;
                    case NetworkNode.IOCardType.IN8:
                    case NetworkNode.IOCardType.SURROUND:
                    case NetworkNode.IOCardType.COBRANET8_16:
                    case NetworkNode.IOCardType.COBRANET8_8:
                    case NetworkNode.IOCardType.COBRANET8_0:
                    case NetworkNode.IOCardType.IN8_ADAT:
                    case NetworkNode.IOCardType.DANTE8_8:
                    case NetworkNode.IOCardType.DANTE8_0:
                        return 8;
                    case NetworkNode.IOCardType.STD4INS2:
                    case NetworkNode.IOCardType.IN4OUT4:
                    case NetworkNode.IOCardType.IN4:
                    case NetworkNode.IOCardType.IN4OUT4_NEW:
                    case NetworkNode.IOCardType.IN4_STD:
                    case NetworkNode.IOCardType.IN4_ADAT:
                        return 4;
                    case NetworkNode.IOCardType.STD4OUTS2:
                    case NetworkNode.IOCardType.OUT4:
                    case NetworkNode.IOCardType.OUT4_STD:
                    case NetworkNode.IOCardType.COBRANET0_16:
                    case NetworkNode.IOCardType.COBRANET0_8:
                    case NetworkNode.IOCardType.OUT8_ADAT:
                    case NetworkNode.IOCardType.DANTE0_16:
                    case NetworkNode.IOCardType.DANTE0_8:
                    case NetworkNode.IOCardType.OUT4_ADAT:
                        return 0;
                    case NetworkNode.IOCardType.VOIP:
                    case NetworkNode.IOCardType.USB:
                        return 2;
                    case NetworkNode.IOCardType.VOIP1Channel:
                        return 1;
                    case NetworkNode.IOCardType.PSTN:
                        return 1;
                    // The left side works the same way: ANALOG12_8 is 12/3, ANALOG8_8 is 8/2 and
                    // ANALOG16_0 is 16/4, each giving 4 pins per stream.
                    case NetworkNode.IOCardType.ANALOG12_8:
                        return 12;
                    case NetworkNode.IOCardType.ANALOG8_8:
                        return 8;
                    case NetworkNode.IOCardType.ANALOG12_4:
                        return 12;
                    case NetworkNode.IOCardType.ANALOG4_12:
                    case NetworkNode.IOCardType.ANALOG4_4:
                        return 4;
                    case NetworkNode.IOCardType.ANALOG16_0:
                        return 16;
                }
            }
            return 0;
        }

        public int GetPinCountPerStream( PortAlign portAlign, NetworkNode.IOCardType cardType )
        {
            // Gives 4 pins per stream only for the variable analog types, ANALOG12_8 and
            // ANALOG4_4, on either side. All other types, the non-variable ANALOG types included,
            // give 0. The side test does not change the answer.
            if ( portAlign == PortAlign.RIGHT )
            {
                if ( IsVariableAnalog( cardType ) )
                    return 4;
            }
            else if ( portAlign == PortAlign.LEFT )
            {
                if ( IsVariableAnalog( cardType ) )
                    return 4;
            }
            return 0;
        }

        public int GetStreamCountPerCard( PortAlign portAlign, NetworkNode.IOCardType cardType )
        {
            // Streams per side for the ANALOG types, which CreateExpansionCard passes to
            // CompositeAudioCard. Non-ANALOG types give 0.
            if ( portAlign == PortAlign.RIGHT )
            {
                switch ( cardType )
                {
                    case NetworkNode.IOCardType.ANALOG12_8:
                        return 2;
                    case NetworkNode.IOCardType.ANALOG8_8:
                        return 2;
                    case NetworkNode.IOCardType.ANALOG12_4:
                    case NetworkNode.IOCardType.ANALOG4_4:
                        return 1;
                    case NetworkNode.IOCardType.ANALOG4_12:
                        return 3;
                    case NetworkNode.IOCardType.ANALOG16_0:
                        return 0;
                }
            }
            else if ( portAlign == PortAlign.LEFT )
            {
                switch ( cardType )
                {
                    case NetworkNode.IOCardType.ANALOG12_8:
                        return 3;
                    case NetworkNode.IOCardType.ANALOG8_8:
                        return 2;
                    case NetworkNode.IOCardType.ANALOG12_4:
                        return 3;
                    case NetworkNode.IOCardType.ANALOG4_12:
                    case NetworkNode.IOCardType.ANALOG4_4:
                        return 1;
                    case NetworkNode.IOCardType.ANALOG16_0:
                        return 4;
                }
            }
            return 0;
        }

        public static void SetExpansionCardPropertyRedLine( ESPAudioIOInfo audioInfo )
        {
            // Sets the device's expansionCard property from the card in its card slot. Nothing
            // happens unless the owner is an ESP that has that property. audioInfo must be
            // non-null.
            ESP dsp = audioInfo.OwnerDSP as ESP;
            if ( dsp != null )
            {
                // CardSlotIndex is treated as one-based: slot 1 reads IOCardTypes[0]. A value
                // below 1, or one beyond the end of the list, throws when the list is indexed.
                int slotIndex = dsp.CardSlotIndex();
                CreatorProperty cp = dsp.GetProperty( "expansionCard" );
                if ( cp != null )
                {
                    // DANTE_MODULE and DANTE16_16 both map to Redline_Dante, DANTE32_32 to
                    // Redline_Dante_32, CNC_MODULE to Redline_CSN and NOCARD to None. Any other
                    // type leaves the property unchanged.
                    NetworkNode.IOCardType cardType = audioInfo.IOCardTypes[ slotIndex - 1 ];
                    if ( cardType == NetworkNode.IOCardType.DANTE_MODULE )
                        cp.SetValue( NetworkNode.ExpansionCardType.Redline_Dante );
                    else if ( cardType == NetworkNode.IOCardType.DANTE16_16 )
                        cp.SetValue( NetworkNode.ExpansionCardType.Redline_Dante );
                    else if ( cardType == NetworkNode.IOCardType.DANTE32_32 )
                        cp.SetValue( NetworkNode.ExpansionCardType.Redline_Dante_32 );
                    else if ( cardType == NetworkNode.IOCardType.CNC_MODULE )
                        cp.SetValue( NetworkNode.ExpansionCardType.Redline_CSN );
                    else if ( NetworkNode.IOCardType.NOCARD == cardType )
                        cp.SetValue( NetworkNode.ExpansionCardType.None );
                }
            }
        }
        #endregion

    }
}
