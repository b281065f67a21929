/*
 * Extends the abstract NetworkNode with helpers that gather child nodes from the node's
 * CompositeView graph document. It also adds serial port arrays created on first use, typed
 * accessors over the node's property collection, and the status text shown on its diagram shape.
 * Most queries read CompositeView.GraphDoc.GetNodes(). GetAbstractNodes also reaches one level
 * into the graphs of child NetworkNodes, and IsNodeLabelUnique uses that set to find label
 * collisions. SetCurrentDdmDomain connects through the Communicator, reads the digital card info
 * and writes the domain uuid and name properties, which SetDanteDomainStatus then renders. Nested
 * enums and small data classes describe card, fault and option values.
 */
namespace Norvivex.Creator.Nodes
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using Norvivex.Creator.ExpansionCards;
	using Norvivex.Creator.General;
	using Norvivex.Creator.Net;
	using Norvivex.Creator.Net.Dante;
	using Norvivex.Creator.Net.Define;
	using Norvivex.Creator.Nodes.Shared;
	using Norvivex.Creator.Properties;
	using Norvivex.LegoLib;

	public abstract partial class NetworkNode : FlexibleNetworkTypeNode, Norvivex.Creator.Net.GatewayManager.INetListCitizen
	{
		/// <summary>
		/// Creates the SERIAL_PORT_COUNT-sized array on first use, then stores serialin at
		/// portIndex, replacing any earlier entry; a portIndex outside 0 to SERIAL_PORT_COUNT-1
		/// throws IndexOutOfRangeException.
		/// </summary>
		public void SetSerialin(Serialin serialin, int portIndex)
		{
			if (_serialinList == null)
			{
				_serialinList = new Serialin[SERIAL_PORT_COUNT];
			}
			_serialinList[portIndex] = serialin;
		}

		/// <summary>
		/// Returns the stored array itself, creating an all-null one of SERIAL_PORT_COUNT slots on
		/// the first call, so later SetSerialout writes show up in an array a caller already holds.
		/// </summary>
		public Serialout[] GetSerialoutNodes()
		{
			return _serialoutList ?? (_serialoutList = new Serialout[SERIAL_PORT_COUNT]);
		}

		/// <summary>
		/// Same lazy creation and index rule as SetSerialin, applied to the output array.
		/// </summary>
		public void SetSerialout(Serialout serialout, int portIndex)
		{
			if (_serialoutList == null)
			{
				_serialoutList = new Serialout[SERIAL_PORT_COUNT];
			}
			_serialoutList[portIndex] = serialout;
		}

		/// <summary>
		/// Does nothing without an expansionCardManager; otherwise the bounds update runs after the
		/// rebuild so that it sees the new left and right port collections.
		/// </summary>
		public void RebuildNodePortCollections()
		{
			if (expansionCardManager != null)
			{
				expansionCardManager.RebuildNodePortCollections(base.LeftPorts, base.RightPorts);
				UpdateChildObjectsBounds();
			}
		}

		/// <summary>
		/// Returns an empty array rather than null when the view or its graph document is missing.
		/// </summary>
		public TextNote[] GetTextBlocks()
		{
			var lst = new System.Collections.Generic.List<TextNote>();
			if (CompositeView != null && CompositeView.GraphDoc != null) {
				var arr = CompositeView.GraphDoc.GetTextNotes();
				lst.AddRange(arr);
			}
			return lst.ToArray();
		}

		/// <summary>
		/// Has no behavior here; being virtual, a derived node can supply one.
		/// </summary>
		public virtual void  SetUsePortNodes(bool value)
		{
		}

		/// <summary>
		/// Child forms close first by calling each child's CloseAllForms, and only then is
		/// CloseForms raised for this node; unlike GetTextBlocks, a null CompositeView or GraphDoc
		/// throws here.
		/// </summary>
		public override void  CloseAllForms()
		{
			// Close GUI windows and forms for this node and any sub nodes
			foreach (AbstractNode node in CompositeView.GraphDoc.GetNodes())
				node.CloseAllForms();

			if (CloseForms != null)
				CloseForms(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reads only the direct children of this node's graph, without recursing into nested
		/// graphs; WinForms forms count only while not disposed, NodeGui windows whenever non-null.
		/// </summary>
		public virtual void GetAllForms(out System.Collections.Generic.List<System.Windows.Forms.Form> winForms,
		                                out System.Collections.Generic.List<Norvivex.Creator.Nodes.Shared.NodeWindow> wpfForms)
		{
			var wfrms = new System.Collections.Generic.List<System.Windows.Forms.Form>();
			var pfrms = new System.Collections.Generic.List<Norvivex.Creator.Nodes.Shared.NodeWindow>();

			foreach (AbstractNode node in CompositeView.GraphDoc.GetNodes())
			{
				if (node.NodeForm != null && !node.NodeForm.IsDisposed)
					wfrms.Add(node.NodeForm);
				if (node.NodeGui != null)
					pfrms.Add(node.NodeGui);
			}
			winForms = wfrms;
			wpfForms = pfrms;
		}

		/// <summary>
		/// Keeps left-port IO nodes whose card type name starts with COBRANET and whose pin index
		/// is 0 or 8, and that are CobranetRx; a pin 8 node is returned, a pin 3 node is not.
		/// </summary>
		public System.Collections.Generic.List<CobranetRx> GetCobraNetRxNodes()
		{
			var cobraNetRxNodes = new System.Collections.Generic.List<CobranetRx>();
			int pinIdx;
			foreach (Norvivex.Creator.Nodes.Shared.NodePort port in LeftPorts)
			{
				if (port.IONode.IoCardType.ToString().StartsWith("COBRANET"))
				{
					if ((pinIdx = port.IONode.PinIndex) == 0 || pinIdx == 8)
					{
						if ((port.IONode as CobranetRx) != null)
							cobraNetRxNodes.Add((CobranetRx)port.IONode);
					}
				}
			}
			return cobraNetRxNodes;
		}

		/// <summary>
		/// Gives each level record to the module whose integer NodeID equals its ModuleId, relying
		/// on Comparators.NodeId sorting ids in ascending numeric order so the inner loop can stop
		/// early. For ModuleId 5 and ids 2, 5, 9, node 5 gets the record and the loop breaks at 9.
		/// Nodes whose NodeID is not an integer are skipped.
		/// </summary>
		public void UpdateChildMeterLevels(Norvivex.Creator.Net.ModuleLevelInfo[] levelInfo)
		{
			SPModuleNode[] nodes = GetSpModuleNodes();
			// Refers to the same array as nodes, so sorting it also reorders nodes for the loop
			// below.
			AbstractNode[] nodeArray = nodes;
			Array.Sort(nodeArray, General.Comparators.NodeId);
			foreach (Norvivex.Creator.Net.ModuleLevelInfo info in levelInfo)
			{
				int devId = info.ModuleId;
				foreach (SPModuleNode node in nodes)
				{
					int controllerId;
					if (int.TryParse(node.NodeID, out controllerId))
					{
						if (controllerId > devId)
							break;
						else if (controllerId == devId)
							node.ModuleLevelInfo = info;
					}
				}
			}
		}

		/// <summary>
		/// Filters the IDE's project panel lists down to PanelList instances, dropping entries of
		/// other types.
		/// </summary>
		System.Collections.Generic.IEnumerable<Norvivex.Creator.PanelObjects.PanelList> GetPanelLists()
		{
			return Norvivex.Creator.General.IDEForm.Instance.ProjectPanelLists.OfType<Norvivex.Creator.PanelObjects.PanelList>();
		}

		/// <summary>
		/// True when some SPModuleNode in this graph has this node as OwnerDSP and reports a
		/// compatible label match for args; false when the view or graph is missing or nothing
		/// matches.
		/// </summary>
		public bool NodeHasMatchingLabels(Norvivex.Creator.Properties.CreatorPropertyEventArgs args)
		{
			var dspNodes = CompositeView == null || CompositeView.GraphDoc == null ? null :
				CompositeView.GraphDoc.GetNodes().OfType<SPModuleNode>();

			if (dspNodes == null)
				return false;

			SPModuleNode exampleNode = dspNodes.Where(x => (this == x.OwnerDSP) && x.CompatibleMatchingLabel(args)).FirstOrDefault();
			return exampleNode != null;
		}

		/// <summary>
		/// Accepts the exact SPModuleNode type or derived types that are not IONode, so IO nodes
		/// deriving from SPModuleNode are left out; results keep graph order.
		/// </summary>
		public SPModuleNode[] GetSpModuleNodes()
		{
			Type t = typeof(SPModuleNode);
			return CompositeView.GraphDoc.GetNodes().Where(
				node => ((node.GetType() == t) || (node.GetType().IsSubclassOf(t) && !(node is IONode)))).Select(
					node => node as SPModuleNode).ToArray();
		}

		/// <summary>
		/// Tests each node's runtime type by reflection for AbstractNode or a subclass of it, and
		/// returns the matches in graph order.
		/// </summary>
		public System.Collections.Generic.List<AbstractNode> GetAllModuleNodes()
		{
			Type t = typeof(AbstractNode);
			return CompositeView.GraphDoc.GetNodes().Where(
				node => ((node.GetType() == t) || (node.GetType().IsSubclassOf(t)))).ToList();
		}

		public bool NodeIsTypeOrSubTypeOf(AbstractNode node, Type type)
		{
			return (node.GetType() == type || node.GetType().IsSubclassOf(type));
		}

		/// <summary>
		/// Adds an exact TypeNumber test on top of the type match.
		/// </summary>
		public bool NodeIsTypeOrSubTypeOf(AbstractNode node, Type type, int typeNumber)
		{
			return ((node.GetType() == type || node.GetType().IsSubclassOf(type)) &&
				node.TypeNumber == typeNumber);
		}

		/// <summary>
		/// Returns matches from this graph sorted by NodeNumber. For each match that is a
		/// NetworkNode, the matches in that child's own graph follow, each group also sorted. This
		/// descends one level only, and not at all when T is NetworkNode. An empty list comes back
		/// if the view is missing or T is not an AbstractNode type; typeNumber -1 means any
		/// TypeNumber.
		/// </summary>
		public System.Collections.Generic.List<T> GetAbstractNodes<T>(int typeNumber = -1)
		{
			if (CompositeView == null || CompositeView.GraphDoc == null)
				return new System.Collections.Generic.List<T>();

			Type t = typeof(T);

			if (!(t == typeof(AbstractNode)) && !t.IsSubclassOf(typeof(AbstractNode)))
				return new System.Collections.Generic.List<T>();

			System.Collections.Generic.List<AbstractNode> lst = typeNumber == -1 ?
						CompositeView.GraphDoc.GetNodes().Where(node => NodeIsTypeOrSubTypeOf(node, t)).ToList() :
						CompositeView.GraphDoc.GetNodes().Where(node => NodeIsTypeOrSubTypeOf(node, t, typeNumber)).ToList();
			lst.Sort(General.Comparators.NodeNumber);
			// Iterates a snapshot because AddRange below grows lst during the loop; appended child
			// results are never revisited.
			foreach (AbstractNode n in lst.ToArray()) {
				NetworkNode nn = n as NetworkNode;
				if (nn != null && t != typeof(NetworkNode)) {
					var lst2 = nn.CompositeView.GraphDoc.GetNodes().Where(
						subNode => NodeIsTypeOrSubTypeOf(subNode, t)).ToList();
					lst2.Sort(General.Comparators.NodeNumber);
					lst.AddRange(lst2);
				}
			}
			return lst.Cast<T>().ToList();
		}

		public override string MacAddress { get; set; }

		/// <summary>
		/// Stores the flag that DesignViewTabOpen reports.
		/// </summary>
		public void SetTabState(bool val)
		{
			tabOpen = val;
		}

		public bool DesignViewTabOpen()
		{
			try {
				return tabOpen;
			} catch(Exception ex) {
				ApplicationLog.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// True while a WinForms device view exists and has not been disposed.
		/// </summary>
		public bool DeviceViewOpen()
		{
			return this.NodeForm != null && this.NodeForm.IsDisposed == false;
		}

		/// <summary>
		/// Reads false when the property is absent or converts to false; the setter silently does
		/// nothing when the property is absent.
		/// </summary>
		public bool FrontPanelEthernetEnabled
		{
			get {
				Norvivex.Creator.Properties.CreatorProperty p;
				return TryGetProperty(PROP_FRONT_PANEL_ETHERNET_ENABLED, out p) && Convert.ToBoolean(p.Value);
			}
			set {
				Norvivex.Creator.Properties.CreatorProperty p;
				if (TryGetProperty(PROP_FRONT_PANEL_ETHERNET_ENABLED, out p))
					p.Value = value;
			}
		}

		/// <summary>
		/// Goes straight through the indexer, so the unboxing cast needs the stored value to be a
		/// boxed DigitalCardType.
		/// </summary>
		public DigitalCardType DigitalCard
		{
			get {
				return (DigitalCardType)this[PROP_DIGITAL_CARD];
			}
			set {
				this[PROP_DIGITAL_CARD] = value;
			}
		}

		/// <summary>
		/// Same direct indexer access as DigitalCard; the stored value must be a boxed bool.
		/// </summary>
		public bool SerialCommunicationEnabled
		{
			get {
				return (bool)this[PROP_SERIAL_COMMUNICATION_ENABLED];
			}
			set {
				this[PROP_SERIAL_COMMUNICATION_ENABLED] = value;
			}
		}

		/// <summary>
		/// Reads -1 when the property is absent, but the setter writes through the indexer without
		/// that check.
		/// </summary>
		public int SerialPortNumber
		{
			get {
				Norvivex.Creator.Properties.CreatorProperty p;
				return TryGetProperty(PROP_SERIAL_PORT_NUMBER, out p) ? (int)p.Value : -1;
			}
			set {
				this[PROP_SERIAL_PORT_NUMBER] = value;
			}
		}

		/// <summary>
		/// Reads an empty string when the property is absent.
		/// </summary>
		public string CloudId
		{
			get {
				Norvivex.Creator.Properties.CreatorProperty p;
				return TryGetProperty(PROP_CLOUD_ID, out p) ? (string)p.Value : string.Empty;
			}
			set {
				this[PROP_CLOUD_ID] = value;
			}
		}

		public string OriginalCloudId { get; set; }

		/// <summary>
		/// Appends "c/" and the cloud id value to URL_TELEMETRY_SERVER when the property exists,
		/// otherwise returns the base address unchanged; the += only alters the local copy.
		/// </summary>
		public string CreateURL()
		{
			string url = URL_TELEMETRY_SERVER;
			Norvivex.Creator.Properties.CreatorProperty p;
			return TryGetProperty(PROP_CLOUD_ID, out p) ? url += "c/" + p.GetValue() : url;
		}

		public EQOptimizationType EqOptimization
		{
			get {
				return (EQOptimizationType)this[PROP_EQ_OPTIMIZATION];
			}
			set {
				this[PROP_EQ_OPTIMIZATION] = value;
			}
		}

		/// <summary>
		/// The tree entry gets one child named Property, holding an entry for each node property.
		/// </summary>
		public override Norvivex.Creator.Tree.CreatorTreeNode CreateTreeNode()
		{
			var retval = new Norvivex.Creator.Tree.NodeTreeNode(this);
			var firstChild = this.CreatePropertyTreeNode();
			if (firstChild != null)
				retval.Nodes.Add(firstChild);
			return retval;
		}

		/// <summary>
		/// Each property builds its own tree node with a null owner; properties that return null
		/// are skipped, so the root can end up with no children.
		/// </summary>
		public Norvivex.Creator.Tree.CreatorTreeNode CreatePropertyTreeNode()
		{
			var rootNode = new Norvivex.Creator.Tree.CreatorTreeNode("Property");
			foreach (Norvivex.Creator.Properties.NodeProperty p in this.GetProperties())
			{
				var node = p.CreateTreeNode((AbstractNode)null);
				if (node != null)
					rootNode.Nodes.Add(node);
			}

			return rootNode;
		}

		/// <summary>
		/// Values run from 0 upward in declaration order, and the TypeConverter decides how they
		/// are shown and parsed in property editing.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(DigitalCardTypeConverter))]
		public enum DigitalCardType
		{
			None = 0,
			ESPLink,
			CobraNet,
			PM_Dante_Module,
			PM_AES3,
			PM_AmpLink
		}

		[System.ComponentModel.TypeConverter(typeof(FaultStateTypeConverter))]
		public enum FaultStateType
		{
			NoAlarm = 0,
			TempGainReduced,
			TempAmpMuted,
			ExcessiveHiFreq,
			OverCurrProtectEnabled,
			HiImpedanceOnOutput,
			I2tEnergySensed,
			VoltageDiffSensed,
			DCVoltageSensed
		}

		[System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.ExpansionCardTypeConverter))]
		public enum ExpansionCardType
		{
			None = 0,
			Redline_CSN,
			Redline_Dante,
			Redline_Dante_32
		}

		[System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.AnalogSensitivityTypeConverter))]
		public enum AnalogSensitivityType
		{
			/// <summary>
			/// The underscore prefix is needed because an identifier cannot start with a digit.
			/// </summary>
			_12dBu = 0,
			_4dBu
		}

		public enum GPIOCardType
		{
			NOCARD = 0,
			GPIO,
			OTHER
		}

		[System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.GlobalOutTypeConverter))]
		public enum GlobalOutType
		{
			/// <summary>
			/// Underscore prefix for the same reason as in AnalogSensitivityType.
			/// </summary>
			_70v = 0,
			_100v
		}

		[System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.EQOptimizationTypeConverter))]
		public enum EQOptimizationType
		{
			MinResources = 0,
			HighQ = 1
		}

		[System.ComponentModel.TypeConverter(typeof(DigitalRangeTypeConverter))]
		public enum DigitalRangeType
		{
			Upper = 0,
			Lower = 1,
		}

		public enum DSPType
		{
			DSPx1 = 0,
			DSPx4 = 1
		}

		/// <summary>
		/// Both arrays are allocated at the given sizes with null entries; All yields the input
		/// labels and then the output labels, nulls included.
		/// </summary>
		public class InputOutputLabels
		{
			public string[] InputLabels { get; private set; }

			public string[] OutputLabels { get; private set; }

			public System.Collections.Generic.IEnumerable<string> All
			{
				get { return InputLabels.Concat(OutputLabels); }
			}

			public InputOutputLabels(int inputSize, int outputSize)
			{
				InputLabels = new string[inputSize];
				OutputLabels = new string[outputSize];
			}
		}

		/// <summary>
		/// Pairs ChannelName with TxName from a two-part string; Equals and GetHashCode use both
		/// parts, so equal pairs collapse in sets and dictionaries.
		/// </summary>
		protected class DanteSubscriptionData
		{
			public string ChannelName { get; private set; }

			public string TxName { get; private set; }

			/// <summary>
			/// Private so that instances come only from the Parse methods.
			/// </summary>
			DanteSubscriptionData() {}

			public override bool Equals(object obj)
			{
				var data = obj as DanteSubscriptionData;
				if (data == null) return false;
				return (ChannelName == data.ChannelName && TxName == data.TxName);
			}

			/// <summary>
			/// Both parts are non-null for any instance built by Parse, since Split never yields
			/// null elements.
			/// </summary>
			public override int GetHashCode()
			{
				return ChannelName.GetHashCode() ^ TxName.GetHashCode();
			}

			private static DanteSubscriptionData Parse(string value, char separator)
			{
				if (!value.Contains(separator)) return null;
				string[] parts = value.Split(separator);
				if (2 > parts.Length) return null;

				return new DanteSubscriptionData() {
					ChannelName = parts[0],
					TxName = parts[1]
				};
			}

			/// <summary>
			/// Live info separates the two names with '@'.
			/// </summary>
			public static DanteSubscriptionData Parse(string liveInfo)
			{
				return Parse(liveInfo, '@');
			}

			/// <summary>
			/// Stored property values separate the two names with ';'.
			/// </summary>
			public static DanteSubscriptionData ParseFromProperty(string propertyValue)
			{
				return Parse(propertyValue, ';');
			}

			public override string ToString()
			{
				return string.Format("[{0}<>{1}]", this.ChannelName, this.TxName);
			}
		}

		#region Constants

		protected static readonly System.Drawing.PointF BaseLocationInput = new System.Drawing.PointF(16, 80);

		protected static readonly System.Drawing.PointF BaseLocationGonzoInput = new System.Drawing.PointF(16, 64);

		protected static readonly System.Drawing.PointF BaseLocationGpio = new System.Drawing.PointF(128, 16);

		protected static readonly System.Drawing.PointF BaseLocationSerialio = new System.Drawing.PointF(560, 16);

		public static readonly System.Drawing.PointF BaseLocationRedlineGpio = new System.Drawing.PointF(16, 16);

		public static readonly System.Drawing.PointF BaseLocationRedlineSerialio = new System.Drawing.PointF(768, 16);

		protected static readonly System.Drawing.PointF BaseLocationRedlineInput = new System.Drawing.PointF(16, 144);

		private static readonly General.FileVersion _legacyDanteVersionCutoff = new General.FileVersion(2, 0);

		#endregion

		/// <summary>
		/// Static, so every NetworkNode instance shares this one lock object.
		/// </summary>
		static object s_netlistLockObj = new object();

		private int _netlistID = -1;

		private readonly List<Config.SpeakerInfo> usedSpeakerInfoList = new List<Config.SpeakerInfo>();

		public List<Technic> attachedCC16s = new List<Technic>();
		public List<Technic> attachedOrphanedCC16s = new List<Technic>();

		/// <summary>
		/// Starts with no communicator, card info or MAC address; SetCurrentDdmDomain creates the
		/// communicator later if it is still null.
		/// </summary>
		protected NetworkNode()
		{
			this.Communicator = null;
			this.DigitalCardInfo = null;
			this.MacAddress = null;
			this.IndirectPort = 9009; // this is the default indirect communications port (which includes all PowerShare and SoundPoint devices currently)
		}

		private static readonly IOCardType[] AmpLinkCardTypes = {
			IOCardType.AMPLINK_64,
			IOCardType.PMAMPLINK
		};
		private static readonly IOCardType[] In4Out4CardTypes = {
			IOCardType.IN4OUT4_NEW,
			IOCardType.IN4OUT4
		};

		/// <summary>
		/// Uses only portIndex and makes it one-based: port 0 gives channel 1.
		/// </summary>
		public static int ComputeDefaultInputChannel(IOCardType cardType, int slotIndex, int portIndex, int pinIndex)
		{
			return portIndex + 1;
		}

		/// <summary>
		/// Falls back to pinIndex when portIndex is -1, then adds 1: port -1 with pin 3 gives 4,
		/// port 2 gives 3.
		/// </summary>
		public static int ComputeDefaultOutputChannel(IOCardType cardType, int slotIndex, int portIndex, int pinIndex)
		{
			return (-1 == portIndex ? pinIndex : portIndex) + 1;
		}

		/// <summary>
		/// Adds 1 except for outputs on In4Out4 card types where portIndex equals pinIndex, which
		/// keep slotIndex: an IN4OUT4 output at slot 2, port 1, pin 1 gives 2; as an input it gives
		/// 3.
		/// </summary>
		public static int ComputeDefaultSlotIndex(bool isOutput, IOCardType cardType, int slotIndex, int portIndex, int pinIndex)
		{
			return slotIndex + ((isOutput && In4Out4CardTypes.Contains(cardType) && portIndex == pinIndex) ? 0 : 1);
		}

		/// <summary>
		/// Virtual hooks over the static defaults, so a derived node can change the channel and
		/// slot mapping.
		/// </summary>
		public virtual int ComputeInputChannel(IOCardType cardType, int slotIndex, int portIndex, int pinIndex)
		{
			return NetworkNode.ComputeDefaultInputChannel(cardType, slotIndex, portIndex, pinIndex);
		}

		public virtual int ComputeOutputChannel(IOCardType cardType, int slotIndex, int portIndex, int pinIndex)
		{
			return NetworkNode.ComputeDefaultOutputChannel(cardType, slotIndex, portIndex, pinIndex);
		}

		public virtual int ComputeSlotIndex(bool isOutput, IOCardType cardType, int slotIndex, int portIndex, int pinIndex)
		{
			return NetworkNode.ComputeDefaultSlotIndex(isOutput, cardType, slotIndex, portIndex, pinIndex);
		}

		/// <summary>
		/// Scans slot properties 1 through slotCount, with keys built from PROP_IOSLOT and the slot
		/// number, and reports the first card type carrying IsAECAttribute together with its slot.
		/// A missing slot property counts as NOCARD, and an exception on one slot is swallowed so
		/// the scan continues. With no match the result is NOCARD and -1.
		/// </summary>
		protected static void GetAECCardTypeInfo(CreatorPropertyCollection props, int slotCount, out IOCardType cardType, out int index)
		{
			for (int i = 1; i <= slotCount; ++i) {
				try {
					var prop = props[PROP_IOSLOT + i];
					cardType = prop == null ? IOCardType.NOCARD : (IOCardType)prop.Value;
					if (EnumHelper.HasAttr<IsAECAttribute>(cardType)) {
						index = i;
						return;
					}
				} catch (Exception) {
					// the AEC card was probably not initialized - this might happen when loading new creator file into older version
				}
			}

			cardType = IOCardType.NOCARD;
			index = -1;
		}

		/// <summary>
		/// Recomputed by a full slot scan on every read; the slot index is discarded.
		/// </summary>
		public IOCardType AECCardType
		{
			get {
				IOCardType cardType;
				int index;
				GetAECCardTypeInfo(Properties, this.IO_SLOT_COUNT, out cardType, out index);
				return cardType;
			}
		}

		/// <summary>
		/// Reads the NetListValueAttribute entries on the card type's enum field and returns the
		/// Value of the first whose TargetDevice passes MatchesPatchType; with none, the enum name
		/// itself, such as NOCARD, is returned.
		/// </summary>
		public string SerializeAECCardTypeForNetList()
		{
			var cardType = AECCardType;
			var fieldName = cardType.ToString();

			var netListAttr = ((IEnumerable<NetListValueAttribute>)cardType.GetType().GetField(fieldName).GetCustomAttributes(typeof(NetListValueAttribute), false)).Where(
				x => MatchesPatchType(x.TargetDevice))
				.FirstOrDefault();

			if (netListAttr != null) {
				return netListAttr.Value;
			}

			return fieldName;
		}

		public bool IsNodeLabelUnique(AbstractNode node)
		{
			return IsNodeLabelUnique(node, node.LabelString);
		}

		/// <summary>
		/// Always true for a null or non-addressable node and for ESP00 devices; otherwise
		/// proposedLabel is compared against every other node from GetAbstractNodes, which includes
		/// one level of child networks.
		/// </summary>
		public bool IsNodeLabelUnique(AbstractNode node, string proposedLabel)
		{
			if (node == null || !node.IsSoIPAddressable)
				return true;
			if (IsESP00())
				return true;

			IEnumerable<AbstractNode> nodes = GetAbstractNodes<AbstractNode>().Where(n => n != node).ToList();
			return IsNodeLabelUnique(proposedLabel, nodes);
		}
		#region Label Checking Functions

		/// <summary>
		/// Casts each node to DigitalStream, so callers pass only stream nodes; the name comparison
		/// is ordinal and case-sensitive.
		/// </summary>
		private static bool FindHiddenChannelNameCollision(string name, IEnumerable<AbstractNode> digitalStreams)
		{
			return digitalStreams.Any(i => ((DigitalStream)i).GetHiddenChannels().OfType<IONode>().Any(io => io.LabelString.Equals(name)));
		}

		/// <summary>
		/// A label collides with any addressable node carrying exactly the same label, or with a
		/// hidden channel of an input or output stream; input streams are searched before output
		/// streams, and the search stops at the first hit.
		/// </summary>
		private static bool IsNodeLabelUnique(string label, IEnumerable<AbstractNode> nodes)
		{
			// Materialized once because the sequence can be enumerated up to three times below.
			IEnumerable<AbstractNode> enumerable = nodes as IList<AbstractNode> ?? nodes.ToList();

			// Check if the label is used down the whole network chain.
			var collision = enumerable.Any(temp => temp.IsSoIPAddressable && string.Equals(label, temp.LabelString));

			if (!collision) {
				// Check if collisions could occur with digital stream node and hidden channels.
				collision = FindHiddenChannelNameCollision(label, enumerable.Where(n => n is InputStream));
				if (!collision) {
					collision = FindHiddenChannelNameCollision(label, enumerable.Where(n => n is OutputStream));
				}
			}

			return !collision;
		}
		#endregion

		#region Labeling

		// Error Checking - Domain info and warning

		protected override string BasicBottomStatus {
			// Shows Offline while a domain status request is running, even if connected, because
			// SetCurrentDdmDomain sets IsGettingDdmStatus during it.
			get { return (IsConnected && !IsGettingDdmStatus ? "Online" : "Offline") + ": " + VisibleID; }
		}

		protected override Color BasicBottomStatusColor {
			get { return IsConnected && !IsGettingDdmStatus ? Color.Blue : Color.Gray; }
		}

		public string CurrentDanteDomainUuid {
			get { return GetProperty("currentDanteDomainUuid").GetValueString(); }
			set {
				CreatorProperty prop;
				if (TryGetProperty("currentDanteDomainUuid", out prop))
					prop.Value = value;
			}
		}

		public string CurrentDanteDomainName {
			get { return GetProperty("currentDanteDomainName").GetValueString(); }
			set {
				CreatorProperty prop;
				if (TryGetProperty("currentDanteDomainName", out prop))
					prop.Value = value;
			}
		}

		public bool DdmConnectionStatus { get; set; }

		public string CurrentDanteName { get; set; }

		public string CurrentDanteIp { get; set; }

		public bool IsGettingDdmStatus { get; set; }

		/// <summary>
		/// Returns early without a BottomStatus; otherwise it hides the domain label and shows one
		/// line at height 16, or two lines at height 32 when extraLine is given.
		/// </summary>
		protected override void SetBottomStatus(string extraLine = null)
		{
			if (BottomStatus == null)
				return;

			string line1Text = this.BasicBottomStatus;

			DanteDomainStatus.Visible = false;
			if (string.IsNullOrEmpty(extraLine)) {
				BottomStatus.Multiline = false;
				BottomStatus.Height = 16f;
			} else {
				line1Text = line1Text + "\n";
				line1Text += extraLine;
				BottomStatus.Multiline = true;
				BottomStatus.Height = 32f;
			}

			BottomStatus.Text = line1Text;
			BottomStatus.TextColor = this.BasicBottomStatusColor;
		}

		/// <summary>
		/// Adds the domain name on a second line unless the domain is unmanaged. With DDM
		/// connected, a connected status, a digital card and an active user, the text is red for an
		/// unauthorized managed domain and blue otherwise; in every other case it is gray.
		/// </summary>
		protected void SetDanteDomainStatus()
		{
			if (DanteDomainStatus == null)
				return;

			string line2Text = "Dante";
			DanteDomainStatus.Visible = true;

			if (IDEForm.Instance.IsConnectedDDM && DdmConnectionStatus && HasDanteDigitalCard() && DanteNetworkController.Instance.IsDdmUserActive()) {
				if (!DanteNetworkController.Instance.IsDdmUnmanaged(this.CurrentDanteDomainUuid)) {
					line2Text += "\n" + this.CurrentDanteDomainName;
					DanteDomainStatus.Multiline = true;
					DanteDomainStatus.Height = 32f;
					DanteDomainStatus.TextColor = DanteNetworkController.Instance.IsUserAuthorized(this.CurrentDanteDomainUuid)
						? Color.Blue
						: Color.Red;
				} else {
					DanteDomainStatus.Multiline = false;
					DanteDomainStatus.Height = 16f;
					DanteDomainStatus.TextColor = Color.Blue;
				}
			} else {
				if (!DanteNetworkController.Instance.IsDdmUnmanaged(this.CurrentDanteDomainUuid)) {
					line2Text += "\n" + this.CurrentDanteDomainName;
					DanteDomainStatus.Multiline = true;
					DanteDomainStatus.Height = 32f;
				} else {
					DanteDomainStatus.Multiline = false;
					DanteDomainStatus.Height = 16f;
				}
				DanteDomainStatus.TextColor = Color.Gray;
			}
			DanteDomainStatus.Text = line2Text;
		}

		/// <summary>
		/// True if some network device's owner has a non-null MAC and subnet, and this node's
		/// MacAddress and SubnetMaskVoip are each either empty, matching anything, or equal to the
		/// owner's; the loop stops at the first such device.
		/// </summary>
		public bool IsMatchedDanteDomain()
		{
			bool isMatched = false;
			var expansionCardList = DanteNetworkController.Instance.Model.GetNetworkDeviceList();
			foreach (ExpansionCard expansionCard in expansionCardList) {
				NetworkNode ownerDSP = expansionCard.OwnerDsp;

				if (ownerDSP == null || ownerDSP.MacAddress == null)
					continue;

				bool isMatchMacAddress = string.IsNullOrEmpty(this.MacAddress)
					? true
					: this.MacAddress.Equals(ownerDSP.MacAddress);
				if (!isMatchMacAddress)
					continue;

				if (ownerDSP.SubnetMaskVoip == null)
					continue;

				bool isMatchSubnetVoip = string.IsNullOrEmpty(this.SubnetMaskVoip)
					? true
					: this.SubnetMaskVoip.Equals(ownerDSP.SubnetMaskVoip);
				if (!isMatchSubnetVoip)
					continue;

				isMatched = true;
				break;
			}
			return isMatched;
		}

		public void SetCurrentDdmDomain()
		{
			// This is called each time a device is requested, so can get spammy in DDM, but without
			// it, devices don't show a domain on the visio diagram or when device view is opened
			// until the DDM tab is opened. This is our compromise.
			if (DanteNetworkController.Instance.Model != null &&
					!DanteNetworkController.Instance.Model.CanSetDanteDomain()) {
				return;
			}

			if (PrematureDeathService.Instance.IsHandShakeInProgress) {
				// The design view is refreshed after each premature death service ping.
				// This is called from AudioNode etc
				ApplicationLog.Debug(LabelString, "Is handshake in progress! SetCurrentDdmDomain() -> skip");
				return;
			}

			// PowerShareX nodes go through the Gonzo handler and skip the communicator path below.
			if (IsPowerShareX) {
				(this as Gonzo).SetCurrentDdmDomainToPSX();
				return;
			}

			// Captured before connecting: in USB mode, a node that was not connected on entry is
			// disconnected again in finally.
			bool closeWhenDone = IDEForm.Instance.m_bUSBMode && !this.IsConnected;

			try {
				// set up communicator in case it's not yet done, but node needs it.
				if (Communicator == null) {
					Communicator = NetFactory.Instance.CreateCommunicator(this);
				}

				// Connects only when not already connected; on failure the status is marked
				// disconnected and finally still runs.
				if (!Communicator.IsConnected && !Communicator.Connect()) {
					this.DdmConnectionStatus = false;
					return;
				}

				// Set before the request so BasicBottomStatus reads Offline meanwhile; finally
				// always clears it.
				this.IsGettingDdmStatus = true;

				// The current domain values stay untouched unless fresh card info arrives and its
				// MAC address matches the stored DigitalCardInfo.
				DigitalCardInfo expectedDigitalCardInfo = ReceiveDigitalCardInfo();
				if (expectedDigitalCardInfo == null) {
					return;
				}

				if (DigitalCardInfo == null) {
					return;
				}

				if (!DigitalCardInfo.MacAddress.Equals(expectedDigitalCardInfo.MacAddress)) {
					return;
				}

				this.CurrentDanteDomainUuid = expectedDigitalCardInfo.DanteDomainUuid;
				// Unmanaged domains get the fixed name Ad-hoc instead of the reported name.
				this.CurrentDanteDomainName = DanteNetworkController.Instance.IsDdmUnmanaged(this.CurrentDanteDomainUuid)
					? "Ad-hoc"
					: expectedDigitalCardInfo.DanteDomainName;

				// Only the exact string CONNECTED counts as connected.
				this.DdmConnectionStatus = expectedDigitalCardInfo.DdmConnectionStatus.Equals("CONNECTED");

				this.CurrentDanteName = expectedDigitalCardInfo.Name;
				this.CurrentDanteIp = expectedDigitalCardInfo.IpAddress;
			} catch (Exception ex) {
				ApplicationLog.Error(ex);
			} finally {
				// The non-short-circuit | evaluates both sides; the node disconnects when the IDE
				// is offline or in the USB case captured above.
				if (!IDEForm.Instance.IsOnline | closeWhenDone)
					this.Disconnect();
				this.IsGettingDdmStatus = false;
			}
		}

		/// <summary>
		/// The setters write only if the domain properties exist; once written, IsDdmDomainEmpty
		/// returns true.
		/// </summary>
		public void ClearDdmDomain()
		{
			this.CurrentDanteDomainUuid = string.Empty;
			this.CurrentDanteDomainName = string.Empty;
		}

		/// <summary>
		/// Checks only the domain name, not the uuid.
		/// </summary>
		public bool IsDdmDomainEmpty()
		{
			return string.IsNullOrEmpty(this.CurrentDanteDomainName);
		}
		#endregion
	}
}
