namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The older name of the device blocks, kept for the type numbers that the file converter
    /// gives the device blocks of older projects (FileConverters.DeviceNodeInfo). Each number is
    /// the one of the device type at the same place (DeviceNode.Type); a line input became a
    /// LineInput block of type 0.
    /// </summary>
    public static class Device
    {
        public enum EnumDevType
        {
            SERIAL_0_0_0_0 = 0,
            SERIAL_0_4_38400_0 = 1,
            SERIAL_1_4_38400_0 = 2,
            SERIAL_1_4_38400_1 = 3,
            SERIAL_2_4_38400_4 = 4,
            SERIAL_3_4_38400_4 = 5,
            SERIAL_0_3_38400_0 = 6,
            SERIAL_0_3_38400_1 = 7,
            SERIAL_1_3_38400_0 = 8,
            SERIAL_1_3_38400_5 = 9,
            SERIAL_2_3_38400_4 = 10,
            SERIAL_2_3_38400_5 = 11,
            SERIAL_3_4_38400_5 = 12,
            SERIAL_3_3_38400_5 = 13,
            SERIAL_0_3_57600_7 = 14,
            SERIAL_0_4_57600_7 = 15,
            SERIAL_1_3_57600_7 = 16,
            SERIAL_1_4_57600_7 = 17,
            SERIAL_2_4_57600_7 = 18,
            SERIAL_3_3_57600_7 = 19,
            SERIAL_3_4_57600_7 = 20,
            SERIAL_2_3_57600_7 = 21,
            SERIAL_2_3_230400_7 = 22,
            SERIAL_0_9_38400_0 = 23,
            SERIAL_1_9_38400_0 = 24,
            SERIAL_0_9_38400_1 = 25,
            SERIAL_1_9_38400_2 = 26,
            SERIAL_1_9_38400_3 = 27,
            AECLIC_ON = 28,
            AECLIC_OE = 29,
            AECLIC_HE = 30,
            BSSLIO_SB = 31,
            BSSLIO_SBX = 32,
            BSSLIO_SEX = 33,
            BSSLIO_SBY = 34,
            BSSLIO_SBZ = 35,
            BSSLIO_SBYX = 36,
            BSSLIO_SBYZ = 37,
            /// <summary>The type number of a LineInput block (its only one).</summary>
            LINE_INPUT = 0,
        }
    }
}
