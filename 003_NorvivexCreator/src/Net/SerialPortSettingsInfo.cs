namespace Norvivex.Creator.Net
{
    using Nodes;

    /// <summary>
    /// Contains the network serial port settings while handling ProjNetSerialSetting Property
    /// </summary>
    public class SerialPortSettingsInfo
    {
        /// <summary>
        /// Constructor for the parsing class
        /// </summary>
        /// <param name="ownerDSP">Parent DSP Node</param>
        /// <param name="baudRate">Current baud rate</param>
        /// <param name="bitLength">Width of data to receive at time</param>
        /// <param name="parity">Parity Value</param>
        public SerialPortSettingsInfo(FlexibleNetworkTypeNode ownerDSP, int baudRate, int bitLength, int parity)
        {
            this.OwnerDSP = ownerDSP;
            this.BaudRate = baudRate;
            this.BitLength = bitLength;
            this.Parity = parity;
        }

        /// <summary>
        /// Default ctor, call Parse function to encapsulate
        /// </summary>
        private SerialPortSettingsInfo()
        {
        }

        public int BaudRate { get; set; }

        public int BitLength { get; set; }

        public FlexibleNetworkTypeNode OwnerDSP { get; private set; }

        public int Parity { get; set; }

        public char ParityChar
        {
            get
            {
                // Parity codes are 1 for even and 2 for odd. Any other value, 0 included, reads as
                // no parity.
                switch (this.Parity)
                {
                    case 1:
                        return 'E';
                    case 2:
                        return 'O';
                    default:
                        return 'N';
                }
            }

            set
            {
                // Only upper-case 'E' and 'O' are recognised. Any other character, lower case
                // included, stores 0 (none).
                if (value.Equals('E'))
                {
                    this.Parity = 1;
                }
                else if (value.Equals('O'))
                {
                    this.Parity = 2;
                }
                else
                {
                    this.Parity = 0;
                }
            }
        }

        public string ParityString
        {
            get
            {
                switch (this.Parity)
                {
                    case 1:
                        return "Even";
                    case 2:
                        return "Odd";
                    default:
                        return "None";
                }
            }
        }

        /// <summary>
        /// Converting DSP reply for ProjNetSerialSetting into pseudo object.
        /// </summary>
        /// <param name="recvMessage">DSP reply</param>
        /// <param name="ownerDSP">Parent DSP node</param>
        /// <returns>Converted object</returns>
        public static SerialPortSettingsInfo Parse(ActionMessage recvMessage, FlexibleNetworkTypeNode ownerDSP)
        {
            // With no usable reply, the result keeps its defaults: baud rate and bit length 0, and
            // parity none.
            SerialPortSettingsInfo retObj = new SerialPortSettingsInfo();
            retObj.OwnerDSP = ownerDSP;

            if (recvMessage == null)
            {
                return retObj;
            }

            if (recvMessage.Command == null || recvMessage.Command.Parameters == null)
            {
                return retObj;
            }

            // Line breaks are stripped so the last field holds only the parity letter, e.g.
            // "9600,8,N\r\n" becomes "9600,8,N".
            return SerialPortSettingsInfo.Parse(
                recvMessage.Command.Parameters.Replace("\r\n", string.Empty).Replace("\n", string.Empty), ownerDSP);
        }

        /// <summary>
        /// Called when parsing a response command for ProjNetSerialSetting
        /// </summary>
        /// <param name="recvMessage">DSP reply</param>
        /// <param name="ownerDSP">Parent DSP node</param>
        /// <returns>Converted object</returns>
        public static SerialPortSettingsInfo Parse(string recvMessage, FlexibleNetworkTypeNode ownerDSP)
        {
            SerialPortSettingsInfo retObj = new SerialPortSettingsInfo();
            retObj.OwnerDSP = ownerDSP;

            if (recvMessage == null)
            {
                return retObj;
            }

            // Handle reply with state.
            recvMessage = recvMessage.Replace("GOK", "");

            // Fields are expected in the order baud rate, bit length, parity, e.g. "9600,8,E"
            // gives 9600, 8 and Even.
            string[] args = recvMessage.Split(',');

            ulong baseRate;
            // Parsed as unsigned so a value above int range still parses and is clamped below. A
            // non-numeric or negative field leaves BaudRate at 0.
            if (ulong.TryParse(args[0], out baseRate))
            {
                // Handle overflow
                if (baseRate > 2147483647)
                {
                    // Clamping to int.MaxValue keeps the cast from wrapping to a negative rate,
                    // e.g. 4294967296 becomes 2147483647.
                    baseRate = 2147483647;
                }

                retObj.BaudRate = (int)baseRate;
            }

            uint bitLen;
            // A non-numeric or negative field leaves BitLength at 0.
            if (args.Length > 1 && uint.TryParse(args[1], out bitLen))
            {
                retObj.BitLength = (int)bitLen;
            }

            string parity = args.Length > 2 ? args[2] : "N";
            // Only the first character matters, so "E" and "Even" both give even parity.
            retObj.ParityChar = parity[0];

            return retObj;
        }
    }
}
