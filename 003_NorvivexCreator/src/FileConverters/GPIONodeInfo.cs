/*
 * Converts a stored GPI node. Deserialize turns the one-based slotNumber attribute into a
 * zero-based SlotIndex, and SerializeNodeAttributes writes it back out as slotIndex. After the
 * properties are read, AfterDeserializeProperties acts only when ClassName resolves to Nodes.GPI.
 * Its first pass adds a digital-on property beside each digital property and records the up/down
 * and analog properties by channel. Its second pass copies the Min, Max and Step entries, matched
 * on OrgName, onto those recorded properties and then removes the entries. The second pass depends
 * on the first having filled the channel slots.
 */
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
    internal class GPIONodeInfo : NodeInfo
    {
        #region メンバ変数

        /// <summary>
        /// Zero-based slot position; it stays 0 when the stored node has no slotNumber attribute.
        /// </summary>
        private int _slotIndex = 0;

        #endregion

        #region I/O

        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            if (xmlNode.Attributes["slotNumber"] != null)
            {
                // Stored numbers count from one, so slotNumber "1" gives SlotIndex 0. A value that
                // is not an integer makes int.Parse throw.
                this.SlotIndex = int.Parse(xmlNode.Attributes["slotNumber"].Value) - 1;
            }
        }

        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();

            // Type.GetType returns null for a name it cannot resolve, which also fails the
            // comparison below, so such nodes keep their properties exactly as read.
            System.Type type = System.Type.GetType(this.ClassName);
            if (type != typeof(Nodes.GPI))
            {
                return;
            }

            // Eight slots per kind, indexed by channel number minus one, so only channels 1 to 8
            // fit. The second loop writes ranges into the properties held here.
            PropertyInfo[] digitalList = new PropertyInfo[8];
            PropertyInfo[] analogList = new PropertyInfo[8];
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.Name != null)
                {
                    // The anchored pattern needs the constant followed only by digits, and the
                    // digits left after removing the constant become the channel. Each match gains
                    // a new PROP_DIGITAL_ON property with the same channel number and value, and
                    // the original property stays in the list.
                    if (Regex.IsMatch(propertyInfo.Name, "^" + Nodes.GPI.PROP_DIGITAL + "[0-9]+$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.Name.Replace(Nodes.GPI.PROP_DIGITAL, ""));
                        this.AddPropertyInfoList(new PropertyInfo(Nodes.GPI.PROP_DIGITAL_ON + channelNumber, propertyInfo.Value, 0));
                    }
                    else if (Regex.IsMatch(propertyInfo.Name, "^" + Nodes.GPI.PROP_DIGITAL_UPDOWN + "[0-9]+$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.Name.Replace(Nodes.GPI.PROP_DIGITAL_UPDOWN, ""));
                        // Channel 3 lands in slot 2.
                        digitalList[channelNumber - 1] = propertyInfo;
                    }
                    else if (Regex.IsMatch(propertyInfo.Name, "^" + Nodes.GPI.PROP_ANALOG + "[0-9]+$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.Name.Replace(Nodes.GPI.PROP_ANALOG, ""));
                        analogList[channelNumber - 1] = propertyInfo;
                    }
                }
            }

            // Matches on OrgName, not Name, against fixed English labels. Each range entry needs
            // its channel's property from the first loop, because the slot it writes to is
            // otherwise null. Matched entries are removed, so the range values survive only on the
            // channel property.
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.OrgName != null)
                {
                    if (Regex.IsMatch(propertyInfo.OrgName, "^Digital [0-9]+ Up/Down Min$") == true)
                    {
                        // For OrgName "Digital 2 Up/Down Min" the two Replace calls leave "2", so
                        // the value goes to digitalList[1].
                        int channelNumber = int.Parse(propertyInfo.OrgName.Replace("Digital ", "").Replace(" Up/Down Min", ""));
                        digitalList[channelNumber - 1].Min = propertyInfo.OrgValue;
                        this.RemovePropertyInfoList(propertyInfo);
                    }
                    else if (Regex.IsMatch(propertyInfo.OrgName, "^Digital [0-9]+ Up/Down Max$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.OrgName.Replace("Digital ", "").Replace(" Up/Down Max", ""));
                        digitalList[channelNumber - 1].Max = propertyInfo.OrgValue;
                        this.RemovePropertyInfoList(propertyInfo);
                    }
                    else if (Regex.IsMatch(propertyInfo.OrgName, "^Digital [0-9]+ Up/Down Step$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.OrgName.Replace("Digital ", "").Replace(" Up/Down Step", ""));
                        digitalList[channelNumber - 1].Step = propertyInfo.OrgValue;
                        this.RemovePropertyInfoList(propertyInfo);
                    }
                    else if (Regex.IsMatch(propertyInfo.OrgName, "^Analog [0-9]+ Min$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.OrgName.Replace("Analog ", "").Replace(" Min", ""));
                        analogList[channelNumber - 1].Min = propertyInfo.OrgValue;
                        this.RemovePropertyInfoList(propertyInfo);
                    }
                    else if (Regex.IsMatch(propertyInfo.OrgName, "^Analog [0-9]+ Max$") == true)
                    {
                        // OrgName "Analog 3 Max" is trimmed to "3" here, so its OrgValue becomes
                        // analogList[2].Max.
                        int channelNumber = int.Parse(propertyInfo.OrgName.Replace("Analog ", "").Replace(" Max", ""));
                        analogList[channelNumber - 1].Max = propertyInfo.OrgValue;
                        this.RemovePropertyInfoList(propertyInfo);
                    }
                    else if (Regex.IsMatch(propertyInfo.OrgName, "^Analog [0-9]+ Step$") == true)
                    {
                        int channelNumber = int.Parse(propertyInfo.OrgName.Replace("Analog ", "").Replace(" Step", ""));
                        analogList[channelNumber - 1].Step = propertyInfo.OrgValue;
                        this.RemovePropertyInfoList(propertyInfo);
                    }
                }
            }
        }

        protected override void SerializeNodeAttributes(System.Xml.XmlTextWriter writer)
        {
            base.SerializeNodeAttributes(writer);

            // Written under the name slotIndex and zero-based, unlike the one-based slotNumber
            // read in Deserialize. A slotNumber of 4 comes out as slotIndex 3.
            writer.WriteAttributeString("slotIndex", this.SlotIndex.ToString());
        }

        #endregion

        #region プロパティ

        public int SlotIndex
        {
            get { return this._slotIndex;   }
            set { this._slotIndex = value;  }
        }

        #endregion
    }
}
