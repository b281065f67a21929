/*
 * Four NodeInfo subclasses rewrite the TypeNumber that the base Deserialize has just read. The
 * mixer and the selector shift numbers above 4 down by one. The generator folds 3 and 4 onto 1 and
 * 2. The device maps each listed stored number onto a named Nodes.Device.EnumDevType member, and
 * for one number it also changes the class name. Each override calls base.Deserialize first,
 * because the mapping reads the TypeNumber that call sets. Numbers that a mapping does not name
 * pass through unchanged.
 */
namespace Norvivex.Creator.FileConverters
{
    internal class STDMixerNodeInfo : NodeInfo
    {
        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            // Stored 5 becomes 4 and 6 becomes 5; 4 and below stay as read.
            if (this.TypeNumber > 4)
            {
                this.TypeNumber = this.TypeNumber - 1;
            }
        }
    }

    internal class SGeneratorNodeInfo : NodeInfo
    {
        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            // Only 3 and 4 change: 3 becomes 1 and 4 becomes 2, while 0, 1, 2 and anything above 4
            // stay as read.
            if (this.TypeNumber == 3)
            {
                this.TypeNumber = 1;
            }
            else if (this.TypeNumber == 4)
            {
                this.TypeNumber = 2;
            }
        }
    }

    internal class SSelectorNodeInfo : NodeInfo
    {
        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            // Same shift as the mixer: stored 7 becomes 6, and 0 to 4 stay as read.
            if (this.TypeNumber > 4)
            {
                this.TypeNumber = this.TypeNumber - 1;
            }
        }
    }

    internal class DeviceNodeInfo : NodeInfo
    {
        /// <summary>
        /// Each test compares TypeNumber with one distinct stored number, so at most one branch of
        /// the chain matches. The branches are not in numeric order, but that does not change the
        /// result. Stored numbers without a branch keep their value.
        /// </summary>
        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            // Stored 0 to 20 map to serial variants. Afterwards TypeNumber holds the integer value
            // of the named member, not the stored number.
            if (this.TypeNumber == 0)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_0_0_0;
            }
            else if (this.TypeNumber == 1)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_4_38400_0;
            }
            else if (this.TypeNumber == 2)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_4_38400_0;
            }
            else if (this.TypeNumber == 3)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_4_38400_1;
            }
            else if (this.TypeNumber == 4)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_2_4_38400_4;
            }
            else if (this.TypeNumber == 5)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_3_4_38400_4;
            }
            else if (this.TypeNumber == 6)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_3_38400_0;
            }
            else if (this.TypeNumber == 7)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_3_38400_1;
            }
            else if (this.TypeNumber == 8)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_3_38400_0;
            }
            else if (this.TypeNumber == 9)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_3_38400_5;
            }
            else if (this.TypeNumber == 10)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_2_3_38400_4;
            }
            else if (this.TypeNumber == 11)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_2_3_38400_5;
            }
            else if (this.TypeNumber == 12)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_3_4_38400_5;
            }
            else if (this.TypeNumber == 13)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_3_3_38400_5;
            }
            else if (this.TypeNumber == 14)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_3_57600_7;
            }
            else if (this.TypeNumber == 15)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_4_57600_7;
            }
            else if (this.TypeNumber == 16)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_3_57600_7;
            }
            else if (this.TypeNumber == 17)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_4_57600_7;
            }
            else if (this.TypeNumber == 18)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_2_4_57600_7;
            }
            else if (this.TypeNumber == 19)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_3_3_57600_7;
            }
            else if (this.TypeNumber == 20)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_3_4_57600_7;
            }
            else if (this.TypeNumber == 37)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_2_3_57600_7;
            }
            else if (this.TypeNumber == 38)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_2_3_230400_7;
            }
            else if (this.TypeNumber == 21)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_9_38400_0;
            }
            else if (this.TypeNumber == 22)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_9_38400_0;
            }
            else if (this.TypeNumber == 23)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_0_9_38400_1;
            }
            else if (this.TypeNumber == 24)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_9_38400_2;
            }
            else if (this.TypeNumber == 25)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.SERIAL_1_9_38400_3;
            }
            else if (this.TypeNumber == 27)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.AECLIC_ON;
            }
            else if (this.TypeNumber == 28)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.AECLIC_OE;
            }
            else if (this.TypeNumber == 29)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.AECLIC_HE;
            }
            else if (this.TypeNumber == 30)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SB;
            }
            else if (this.TypeNumber == 31)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SBX;
            }
            else if (this.TypeNumber == 32)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SEX;
            }
            else if (this.TypeNumber == 33)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SBY;
            }
            else if (this.TypeNumber == 34)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SBZ;
            }
            else if (this.TypeNumber == 35)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SBYX;
            }
            else if (this.TypeNumber == 36)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.BSSLIO_SBYZ;
            }
            // This is a separate if, not part of the chain, so it tests TypeNumber after the chain
            // has run. Stored 26 matches no branch above and arrives here as read. It becomes
            // LINE_INPUT, and the ClassName read by the base is replaced with the full name of
            // Nodes.LineInput.
            if (this.TypeNumber == 26)
            {
                this.TypeNumber = (int)Nodes.Device.EnumDevType.LINE_INPUT;
                this.ClassName = typeof(Nodes.LineInput).FullName;
            }
        }
    }
}
