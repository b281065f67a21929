using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The older node API that the groups, presets, parameter sets and the older views still
    /// call: the one (default) bank with its remote event handlers (PropertyModel links), the
    /// property configurations made from the definition, recallable data (the netlist values),
    /// flashback (a batch of restored values), port mute shapes, the I/O slot of the block and
    /// the clipboard copy.
    /// </summary>
    public partial class AbstractNode
    {
        /// <summary>What a property stands for in a group: a level, a mute or something else.</summary>
        public enum VALUE_KIND { NORMAL, LEVEL, MUTE }

        private Bank activeBank;
        private int portMuteLock;
        private int flashbackDepth;
        private readonly System.Collections.Generic.HashSet<GoPort> invertedPorts = new System.Collections.Generic.HashSet<GoPort>();

        /// <summary>The DSP power that the resource calculation gave the block.</summary>
        public double cpu_power;

        #region Making by class name and type number

        /// <summary>The definition of the class and type number in the project's configuration; null when there is none.</summary>
        private static NodeInfo FindNodeInfo(string className, int typeNumber)
        {
            IDEForm form = IDEForm.Instance;
            if (form == null || form.ProjectConfiguration == null || form.ProjectConfiguration.NodesInfo == null)
                return null;
            return form.ProjectConfiguration.NodesInfo.GetNodeInfo(className, typeNumber);
        }

        /// <summary>Makes the node of the class and type number from its definition; null when none is defined.</summary>
        public static AbstractNode CreateInstance(string className, int typeNumber, NetworkNode ownerDSP)
        {
            return CreateInstance(FindNodeInfo(className, typeNumber), ownerDSP);
        }

        /// <summary>Builds a node (made by its class, as the older project files do) for the definition of its class and the type number.</summary>
        public void InitializeNode(int typeNumber, NetworkNode ownerDSP)
        {
            NodeInfo info = FindNodeInfo(GetType().FullName, typeNumber);
            if (info != null)
                InitializeNode(info, ownerDSP);
            else
                OwnerDSP = ownerDSP;
        }

        #endregion

        #region Bank

        /// <summary>The bank of the node: the properties have one (default) bank.</summary>
        public Bank ActiveBank
        {
            get { return activeBank ?? (activeBank = new Bank(DefaultBankName, this)); }
        }

        public string ActiveBankName
        {
            get { return ActiveBank.Name; }
        }

        /// <summary>The bank of the name; every name is the one bank of the node.</summary>
        public Bank GetBank(string bankName)
        {
            return ActiveBank;
        }

        /// <summary>Set while links are loaded as a preset would load them (no change to the project is marked).</summary>
        public bool IsCallFromPresetData { get; private set; }

        public void CallFromPresetData(bool fromPreset)
        {
            IsCallFromPresetData = fromPreset;
        }

        /// <summary>Links the property to the remote model; a link made by the user marks the project changed.</summary>
        public bool AddRemoteEventHandler(string bankName, string propName, PropertyModel remote, bool byUser)
        {
            bool added = GetBank(bankName).AddRemoteEventHandler(propName, remote);
            if (added && byUser && !IsCallFromPresetData)
                IDEForm.SetChangeFlag(true);
            return added;
        }

        /// <summary>Drops the link of the property to the remote model.</summary>
        public bool Disconnect(string bankName, string propName, PropertyModel remote)
        {
            return GetBank(bankName).RemoveRemoteEventHandler(propName, remote);
        }

        /// <summary>Sets a value as a copy or a link from outside the node does (the bank is the default one).</summary>
        public void SetPropertyValueFromOutSide(string bankName, string propName, object value, object changeBy)
        {
            SetPropertyValue(bankName, propName, value, changeBy);
        }

        /// <summary>The port that the property labels shows its text again.</summary>
        public void UpdatePortOnPropChange(string bankName, string propName)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop == null)
                return;
            UpdatePortLabelFromPropertyChange(prop);
            LayoutChildren(null);
        }

        /// <summary>The configuration of the property as the older code reads it, made from its definition; null when the node has no such property.</summary>
        public PropertyConfig GetPropertyConfig(string bankName, string propName)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop == null)
                return null;
            CreatorPropertyInfo info = prop.Info;
            string min = Convert.ToString(info.Min), max = Convert.ToString(info.Max);
            return new PropertyConfig(properties.IndexOf(prop), propName, prop.PropertyType.FullName, GetType().FullName,
                Convert.ToString(info.Value), min, max, Convert.ToString(info.Step), min, max,
                GetPropertyValueKind(bankName, propName).ToString(), info.StringFormat, null, prop.Category, prop.Description,
                null, prop.ReadOnly, prop.Browsable, -1, new ArrayList(), new ArrayList(), new ArrayList(),
                ActiveBankName, prop.Info.LinkableControlInfoList != null && prop.Info.LinkableControlInfoList.Count > 0, null, null, prop.BrowsableTree);
        }

        /// <summary>MUTE for a switch named mute, LEVEL for a number in dB or named level or gain, else NORMAL.</summary>
        public VALUE_KIND GetPropertyValueKind(string bankName, string propName)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop == null)
                return VALUE_KIND.NORMAL;
            string name = propName.ToLowerInvariant();
            Type type = prop.PropertyType;
            if (type == typeof(bool) && name.Contains("mute"))
                return VALUE_KIND.MUTE;
            bool number = type == typeof(double) || type == typeof(float) || type == typeof(int) || type == typeof(decimal);
            if (number && (prop.Info.DisplayMeasure == "dB" || name.Contains("level") || name.Contains("gain")))
                return VALUE_KIND.LEVEL;
            return VALUE_KIND.NORMAL;
        }

        /// <summary>The tree entry of a linked property: its name and value, owned by the link.</summary>
        public ManagedTreeNode GetPropertyTree(string bankName, string propName, PropertyModel model)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop == null || !prop.BrowsableTree)
                return null;
            return new ManagedTreeNode(prop.DisplayName + ":\"" + prop.GetValueString() + "\"", propName, model);
        }

        #endregion

        #region Recall

        /// <summary>The values that a preset stores of the node: its netlist line.</summary>
        public virtual string SerializeForRecalAbleData()
        {
            return SerializeNetList(Properties);
        }

        /// <summary>Takes back the values that SerializeForRecalAbleData stored.</summary>
        public virtual void DeserializeForRecalAbleData(string data)
        {
            DeserializeNetList(Properties, data);
        }

        /// <summary>While a batch of stored values is written back, the ports are redrawn once at the end.</summary>
        public void BeginFlashback()
        {
            flashbackDepth++;
        }

        public void EndFlashback()
        {
            if (flashbackDepth > 0 && --flashbackDepth == 0)
                UpdatePortShape();
        }

        public bool IsFlashback
        {
            get { return flashbackDepth > 0; }
        }

        /// <summary>The value as the protocol writes it: the device's netlist text, or the invariant text.</summary>
        public string SerializePropertyValue(SerializationProtocol protocol, string propName, object value)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop == null || value == null)
                return string.Empty;
            if (protocol == SerializationProtocol.XML)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return SerializePropertyValueToNetList(prop, value);
        }

        /// <summary>
        /// The device command that changes one property: "ID(nnnn)=NAME{value};" with the
        /// property's netlist index in four digits; empty when the property has none.
        /// </summary>
        public string SerializePropertyValueChange(SerializationProtocol protocol, string propName, object value)
        {
            CreatorProperty prop = GetProperty(propName);
            int index;
            if (prop == null || value == null || !int.TryParse(prop.NetListIndex1, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                return string.Empty;
            return GetNetListID() + "(" + index.ToString("0000", CultureInfo.InvariantCulture) + ")=" + GetNetListNodeName()
                + "{" + SerializePropertyValue(protocol, propName, value) + "};";
        }

        #endregion

        #region Port mute

        /// <summary>While locked (a batch of property writes) the ports keep their mute drawing.</summary>
        public void LockPortMuteChange()
        {
            portMuteLock++;
        }

        public void UnLockPortMuteChange()
        {
            if (portMuteLock > 0)
                portMuteLock--;
        }

        public bool IsPortMuteChangeLocked
        {
            get { return portMuteLock > 0; }
        }

        public bool GetPortMute(GoPort port)
        {
            NodePort nodePort = port as NodePort;
            if (nodePort != null)
                return nodePort.Mute;
            AbstractNodePort oldPort = port as AbstractNodePort;
            return oldPort != null && (oldPort.PortShape == PortShapeType.Muted || oldPort.PortShape == PortShapeType.Inverted_Muted);
        }

        /// <summary>The polarity inversions of the port: 1 when it is drawn inverted, else 0.</summary>
        public int GetThisPolarityTotal(GoPort port)
        {
            AbstractNodePort oldPort = port as AbstractNodePort;
            if (oldPort != null)
                return oldPort.PortShape == PortShapeType.Inverted || oldPort.PortShape == PortShapeType.Inverted_Muted ? 1 : 0;
            return invertedPorts.Contains(port) ? 1 : 0;
        }

        /// <summary>Draws the port muted or not, inverted when the polarity total is odd; nothing while locked.</summary>
        public void SetPortMuteFlag(GoPort port, bool mute, int polarityTotal)
        {
            if (port == null || IsPortMuteChangeLocked)
                return;
            bool inverted = polarityTotal % 2 != 0;
            NodePort nodePort = port as NodePort;
            if (nodePort != null)
            {
                nodePort.Mute = mute;
                ChangePortPolarity(nodePort.PortAlign, nodePort.Index, inverted);
                return;
            }
            AbstractNodePort oldPort = port as AbstractNodePort;
            if (oldPort == null)
                return;
            oldPort.PortShape = mute ? (inverted ? PortShapeType.Inverted_Muted : PortShapeType.Muted) : (inverted ? PortShapeType.Inverted : PortShapeType.Normal);
            oldPort.OnChangePortShape(this, EventArgs.Empty);
        }

        #endregion

        #region I/O slot

        private int slotNumberValue;
        private int slotPinIndexValue;
        private NetworkNode.IOCardType cardTypeValue = NetworkNode.IOCardType.NOCARD;

        /// <summary>The card slot of an I/O block, from 1 (the older name of IONode.SlotIndex + 1).</summary>
        public int slotNumber
        {
            get { IONode io = this as IONode; return io != null ? io.SlotIndex + 1 : slotNumberValue; }
            set { IONode io = this as IONode; if (io != null) io.SlotIndex = value - 1; else slotNumberValue = value; }
        }

        /// <summary>The pin of an I/O block on its card (IONode.PinIndex).</summary>
        public int slotPinIndex
        {
            get { IONode io = this as IONode; return io != null ? io.PinIndex : slotPinIndexValue; }
            set { IONode io = this as IONode; if (io != null) io.PinIndex = value; else slotPinIndexValue = value; }
        }

        /// <summary>The card of an I/O block (IONode.IoCardType).</summary>
        public NetworkNode.IOCardType cardType
        {
            get { IONode io = this as IONode; return io != null ? io.IoCardType : cardTypeValue; }
            set { IONode io = this as IONode; if (io != null) io.IoCardType = value; else cardTypeValue = value; }
        }

        #endregion

        /// <summary>Puts a copy of the block at the offset (x, y) into the clipboard selection.</summary>
        public void CopyData(ref GoSelection clipboard, float x, float y)
        {
            AbstractNode copy = CreateCopyNode();
            if (copy == null || clipboard == null)
                return;
            copy.Position = new PointF(x, y);
            clipboard.Add(copy);
        }
    }
}
