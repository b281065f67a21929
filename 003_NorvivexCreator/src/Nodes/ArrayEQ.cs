namespace Norvivex.Creator.Nodes
{
    using Norvivex.Creator.Properties;

    /// <summary>
    /// The array shelf of an amplifier channel (PowerMatch): one band whose properties carry the
    /// netlist indexes 1 to 5 (frequency, Q/BW, gain, cut, bypass). On the device it is the last
    /// band of the channel's PEQ (peerGonzoPEQ5), written and read as one more band segment of
    /// that PEQ's netlist, of band type ArrayShelf.
    /// </summary>
    public class ArrayEQ : ParametricEQ
    {
        private const string NETLIST_INDEX = "1";
        private const string INDEX_CUT = "4";

        /// <summary>The channel's PEQ that writes and reads this band.</summary>
        public ParametricEQ peerGonzoPEQ5;

        // The netlist indexes of the band's fields in the order of a PEQ band segment; the band
        // type (written by the PEQ) sits between the cut and the bypass.
        private static readonly string[] ValueIndexesBeforeType = { "1", "2", "3", "4" };
        private const string IndexAfterType = "5";

        /// <summary>
        /// The band as a PEQ band segment: {freq,QBW,gain,cut,bandType,bypass}.
        /// </summary>
        public string SerializeNetListForParametricEQ(string bandType)
        {
            string text = "{";
            foreach (string index in ValueIndexesBeforeType)
            {
                text += SerializePropertyValueToNetList(FindProperty(NETLIST_INDEX, index)) + ",";
            }
            text += bandType + ",";
            text += SerializePropertyValueToNetList(FindProperty(NETLIST_INDEX, IndexAfterType));
            return text + "}";
        }

        /// <summary>
        /// Reads the band from its PEQ band segment (braces removed): the fields before the band
        /// type and the bypass after it.
        /// </summary>
        public void DeserializeNetListForArrayEQ(string segment)
        {
            if (segment == null)
                return;
            string[] fields = segment.Split(',');
            for (int i = 0; i < ValueIndexesBeforeType.Length && i < fields.Length; i++)
            {
                SetFromNetList(ValueIndexesBeforeType[i], fields[i]);
            }
            if (fields.Length > ValueIndexesBeforeType.Length + 1)
            {
                SetFromNetList(IndexAfterType, fields[ValueIndexesBeforeType.Length + 1]);
            }
        }

        /// <summary>The device reported the cut of the channel's PEQ: it is this band's cut.</summary>
        public void carveUpCutProperty(string netListVal)
        {
            SetFromNetList(INDEX_CUT, netListVal);
        }

        private void SetFromNetList(string index2, string netListVal)
        {
            CreatorProperty property = FindProperty(NETLIST_INDEX, index2);
            if (property == null)
                return;
            object value = DeserializePropertyValueFromNetList(property, netListVal);
            if (value != null)
                property.SetValue(value, false, false, false, true);
        }
    }
}
