/*
 * Turns the text replies carried in an ActionMessage into read-only snapshots of a device's
 * settings. Each class has a private constructor that sets defaults and a static Parse factory,
 * which is the only way to create an instance. Most Parse methods remove line breaks from
 * Command.Parameters, split it into semicolon-separated KEY=VALUE pairs, and overwrite only the
 * defaults whose keys appear. The module list is split on lines instead, and the hardware reply is
 * kept whole. A null message, command or parameter string gives a default snapshot, but a
 * malformed number makes Int32.Parse throw out of Parse.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Snapshot of one reply's identity fields: GUID, LED limit, display name and whether the unit
    /// is marked as main. Instances come only from Parse, and setters are private, so the values
    /// never change after parsing.
    /// </summary>
    public class ESPCreatorInfo
    {
        //-------------------------- Ctor -----------------------------//
        private ESPCreatorInfo()
        {
            // These are the values a caller sees for any key the reply omits, and for every field
            // when the message, command or parameters are null.
            GUID = null;
            LEDLimit = 0;
            ESPName = null;
            IsMainESP = false;
        }

        /// <summary>
        /// Walks each KEY=VALUE pair and fills the matching property. A key that appears twice
        /// keeps its last value. Unknown keys and pairs that are not exactly KEY=VALUE are ignored
        /// rather than reported.
        /// </summary>
        public static ESPCreatorInfo Parse(ActionMessage recvMessage, VersionedNetworkDevice ownerDSP)
        {
            ESPCreatorInfo info = new ESPCreatorInfo();

            // OwnerDSP is set before the null checks, so even an empty snapshot still records
            // which device it belongs to.
            info.OwnerDSP = ownerDSP;

            if (recvMessage != null)
            {
                if (recvMessage.Command != null && recvMessage.Command.Parameters != null)
                {
                    // Line breaks are deleted, not turned into separators, so pairs must be
                    // separated by ';'. For example "GUID=a;\nLED_LIMIT=64;" becomes the tokens
                    // "GUID=a", "LED_LIMIT=64" and a trailing "" that the length check below
                    // skips.
                    string[] pars = recvMessage.Command.Parameters.Replace("\r\n", "").Replace("\n", "").Split(';');
                    
                    foreach (string s in pars)
                    {
                        string[] parts = s.Split('=');

                        // A value that itself contains '=' splits into three or more parts, so the
                        // whole pair is dropped and the default stays. A token with no '=' gives
                        // one part and is dropped as well.
                        if (parts.Length == 2)
                        {
                            // Key matching is exact and case-sensitive, so "guid=..." falls to
                            // default and is ignored.
                            switch (parts[0])
                            {
                                case "GUID":
                                    {
                                        info.GUID = parts[1];
                                        break;
                                    }
                                case "LED_LIMIT":
                                    {
                                        // Int32.Parse throws FormatException on text such as "64a"
                                        // and OverflowException past Int32 range. The exception
                                        // leaves Parse, so no snapshot is returned for the whole
                                        // reply.
                                        info.LEDLimit = Int32.Parse(parts[1]);
                                        break;
                                    }
                                case "ESPNAME":
                                    {
                                        string ssss = parts[1];

                                        // Removes at most one quote from each end, so "\"Stage
                                        // Left\"" becomes Stage Left while any inner quotes stay.
                                        // A name with only a leading quote still loses it.
                                        if (ssss.StartsWith("\"")) { ssss = ssss.Remove(0, 1); }
                                        if (ssss.EndsWith("\"")) { ssss = ssss.Remove(ssss.Length - 1, 1); }

                                        info.ESPName = ssss;
                                        break;
                                    }
                                case "MAIN":
                                    {
                                        // Only the exact text "YES" sets the flag; "yes", "Y" or
                                        // "TRUE" all give false.
                                        info.IsMainESP = (parts[1] == "YES");

                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                }
            }

            return info;
        }

        //-------------------------- Properties -----------------------------//
        public VersionedNetworkDevice OwnerDSP { get; private set; }

        public string GUID { get; private set; }
        public int LEDLimit { get; private set; }
        public string ESPName { get; private set; }
        public bool IsMainESP { get; private set; }
    }

    /// <summary>
    /// Snapshot of a hardware reply: the sender's address and the firmware version string.
    /// </summary>
    public class ESPHardwareInfo
    {
        //-------------------------- Ctor -----------------------------//
        private ESPHardwareInfo()
        {
            FirmVersion = null;
            Address = null;
        }

        public static ESPHardwareInfo Parse(ActionMessage recvMessage, NetworkDevice ownerDSP)
        {
            ESPHardwareInfo info = new ESPHardwareInfo();

            info.OwnerDSP = ownerDSP;

            if (recvMessage != null)
            {
                // Address comes from the message itself, so it is filled even when the command or
                // its parameters are missing and FirmVersion stays null.
                info.Address = recvMessage.Sender;

                if (recvMessage.Command != null && recvMessage.Command.Parameters != null)
                {
                    string ldspVers = recvMessage.Command.Parameters;

                    // The entire parameter string is stored as is, with no splitting, trimming or
                    // line-break removal, unlike the other Parse methods here.
                    info.FirmVersion = ldspVers;
                }
            }

            return info;
        }

        //-------------------------- Properties -----------------------------//
        public NetworkDevice OwnerDSP { get; private set; }

        public Address Address { get; private set; }
        public string FirmVersion { get; private set; }
    }

    /// <summary>
    /// Snapshot of a device's miscellaneous settings reply. The constructor fixes a default for
    /// every setting except CloudId, and Parse replaces only the settings whose keys it recognises.
    /// </summary>
    public class ESPMiscInfo
    {
        //-------------------------- Ctor -----------------------------//
        private ESPMiscInfo()
        {
            // These defaults survive whenever a key is absent, a value is not one of the accepted
            // spellings, or a device-gated key is skipped.
            SerialPortNumber = 10055;
            SerialEnabled = false;
            AutoStandbyThreshold = -60;
            AutoStandbyDebounce = 5;
            // The array sizes set how many entries Parse can fill: 8 auto-standby mask flags, 5
            // panel-lock digits and 9 alarm mask flags. Extra input characters are ignored.
            AutoStandbyMask = new bool[8];
            AutoStandbyTimeout = 720;
            AutoStandbyEnabled = false;
            PanelLockCombination = new int[5];
            Password = "";
            UsePowerOnState = false;
            PanelLockEnabled = false;
            AlarmMask = new bool[9];
            AlarmsEnabled = false;
            InputSource = NetworkNode.InputSourceType.Analog;
            DigitalSensitivity = NetworkNode.SensitivityType._0dBFS;
            AnalogSensitivity = NetworkNode.AnalogSensitivityType._4dBu;
            GlobalOut = NetworkNode.GlobalOutType._70v;
            Output1Config = NetworkNode.PSOutputConfigType._HiZ;
            Output2Config = NetworkNode.PSOutputConfigType._HiZ;
            Output3Config = NetworkNode.PSOutputConfigType._HiZ;
            Output4Config = NetworkNode.PSOutputConfigType._HiZ;
            MutePolarity = NetworkNode.MutePolarityType._NO;
            DigitalRange = NetworkNode.DigitalRangeType.Upper;
            PanelBrightness = NetworkNode.PanelBrightnessType.High;
            NetworkType = NetworkTypeType.DHCP;
        }

        /// <summary>
        /// Tests each pair against a chain of key comparisons, so at most one branch runs per pair.
        /// Enum settings accept only fixed spellings and keep their current value otherwise.
        /// Numeric settings go through Int32.Parse and can throw.
        /// </summary>
        public static ESPMiscInfo Parse(ActionMessage recvMessage, NetworkNode ownerDSP)
        {
            ESPMiscInfo info = new ESPMiscInfo();
            info.OwnerDSP = ownerDSP;

            if (recvMessage != null)
            {
                if (recvMessage.Command != null && recvMessage.Command.Parameters != null)
                {
                    // Tokenising matches ESPCreatorInfo.Parse: line breaks are removed, pairs are
                    // split on ';', and each pair must split on '=' into exactly two parts.
                    string[] pars = recvMessage.Command.Parameters.Replace("\r\n", "").Replace("\n", "").Split(';');

                    foreach (string s in pars)
                    {
                        string[] parts = s.Split('=');

                        if (parts.Length == 2)
                        {
                            if (parts[0] == "NETWORK_TYPE")
                            {
                                // An unrecognised value such as "Static" falls to default and
                                // leaves NetworkType at its constructor value of DHCP rather than
                                // raising an error.
                                switch (parts[1])
                                {
                                    case "DHCP":
                                        {
                                            info.NetworkType = NetworkTypeType.DHCP;
                                            break;
                                        }
                                    case "Fixed_IP":
                                        {
                                            info.NetworkType = NetworkTypeType.Fixed_IP;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "PANEL_BRIGHTNESS")
                            {
                                switch (parts[1])
                                {
                                    case "High":
                                        {
                                            info.PanelBrightness = NetworkNode.PanelBrightnessType.High;
                                            break;
                                        }
                                    case "Low":
                                        {
                                            info.PanelBrightness = NetworkNode.PanelBrightnessType.Low;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "DIGITAL_RANGE")
                            {
                                switch (parts[1])
                                {
                                    case "Upper":
                                        {
                                            info.DigitalRange = NetworkNode.DigitalRangeType.Upper;
                                            break;
                                        }
                                    case "Lower":
                                        {
                                            info.DigitalRange = NetworkNode.DigitalRangeType.Lower;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "DIGITAL_SENSITIVITY")
                            {
                                switch (parts[1])
                                {
                                    case "0dBFS":
                                        {
                                            info.DigitalSensitivity = NetworkNode.SensitivityType._0dBFS;
                                            break;
                                        }
                                    // The wire text carries a minus sign that the enum member
                                    // names do not, so "-12dBFS" maps to _12dBFS. A value like
                                    // "12dBFS" without the sign matches no case and keeps the
                                    // default.
                                    case "-12dBFS":
                                        {
                                            info.DigitalSensitivity = NetworkNode.SensitivityType._12dBFS;
                                            break;
                                        }
                                    case "-20dBFS":
                                        {
                                            info.DigitalSensitivity = NetworkNode.SensitivityType._20dBFS;
                                            break;
                                        }
                                    case "-24dBFS":
                                        {
                                            info.DigitalSensitivity = NetworkNode.SensitivityType._24dBFS;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "ANALOG_SENSITIVITY" && ownerDSP.IsSummitD)
                            {
                                // This branch runs only when ownerDSP.IsSummitD is true. Otherwise
                                // the key passes through the later comparisons, matches none, and
                                // the default stays; GLOBAL_OUT, OUTPUTn_CONFIG and MUTE_POLARITY
                                // behave the same way. Because && checks the key first, ownerDSP
                                // is dereferenced only when one of these keys appears, so a null
                                // owner is tolerated unless such a key arrives, in which case a
                                // NullReferenceException is thrown.
                                switch (parts[1])
                                {
                                    case "+4dBu":
                                        {
                                            info.AnalogSensitivity = NetworkNode.AnalogSensitivityType._4dBu;
                                            break;
                                        }
                                    case "+12dBu":
                                        {
                                            info.AnalogSensitivity = NetworkNode.AnalogSensitivityType._12dBu;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "GLOBAL_OUT" && ownerDSP.IsSummitD)
                            {
                                switch (parts[1])
                                {
                                    case "70V":
                                        {
                                            info.GlobalOut = NetworkNode.GlobalOutType._70v;
                                            break;
                                        }
                                    case "100V":
                                        {
                                            info.GlobalOut = NetworkNode.GlobalOutType._100v;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "OUTPUT1_CONFIG" && ownerDSP.IsSummitD)
                            {
                                switch (parts[1])
                                {
                                    // Values include a space, as "Low Z" and "Hi Z"; "LowZ" or
                                    // "HiZ" match nothing and leave the HiZ default.
                                    case "Low Z":
                                        {
                                            info.Output1Config = NetworkNode.PSOutputConfigType._LowZ;
                                            break;
                                        }
                                    case "Hi Z":
                                        {
                                            info.Output1Config = NetworkNode.PSOutputConfigType._HiZ;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "OUTPUT2_CONFIG" && ownerDSP.IsSummitD)
                            {
                                switch (parts[1])
                                {
                                    case "Low Z":
                                        {
                                            info.Output2Config = NetworkNode.PSOutputConfigType._LowZ;
                                            break;
                                        }
                                    case "Hi Z":
                                        {
                                            info.Output2Config = NetworkNode.PSOutputConfigType._HiZ;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "OUTPUT3_CONFIG" && ownerDSP.IsSummitD)
                            {
                                switch (parts[1])
                                {
                                    case "Low Z":
                                        {
                                            info.Output3Config = NetworkNode.PSOutputConfigType._LowZ;
                                            break;
                                        }
                                    case "Hi Z":
                                        {
                                            info.Output3Config = NetworkNode.PSOutputConfigType._HiZ;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "OUTPUT4_CONFIG" && ownerDSP.IsSummitD)
                            {
                                switch (parts[1])
                                {
                                    case "Low Z":
                                        {
                                            info.Output4Config = NetworkNode.PSOutputConfigType._LowZ;
                                            break;
                                        }
                                    case "Hi Z":
                                        {
                                            info.Output4Config = NetworkNode.PSOutputConfigType._HiZ;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "MUTE_POLARITY" && ownerDSP.IsSummitD)
                            {
                                switch (parts[1])
                                {
                                    case "NO":
                                        {
                                            info.MutePolarity = NetworkNode.MutePolarityType._NO;
                                            break;
                                        }
                                    case "NC":
                                        {
                                            info.MutePolarity = NetworkNode.MutePolarityType._NC;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "INPUT_SOURCE")
                            {
                                // Input source is not gated on the device type, unlike the
                                // sensitivity and output keys before it.
                                switch (parts[1])
                                {
                                    case "Analog":
                                        {
                                            info.InputSource = NetworkNode.InputSourceType.Analog;
                                            break;
                                        }
                                    case "Digital":
                                        {
                                            info.InputSource = NetworkNode.InputSourceType.Digital;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else if (parts[0] == "ALARMS_ENABLED")
                            {
                                // Only the exact text "True" sets the flag; "true", "1" or "YES"
                                // give false. The other boolean keys below follow the same rule.
                                info.AlarmsEnabled = (parts[1] == "True");
                            }
                            else if (parts[0] == "ALARM_MASK")
                            {
                                string mask = parts[1];

                                // Position i of the text sets flag i, and only '1' counts as on.
                                // For example "101" gives true, false, true, and the remaining six
                                // flags keep their default false. A longer string is cut off after
                                // 9 characters.
                                for (int i = 0; i < mask.Length && i < info.AlarmMask.Length; i++)
                                {
                                    info.AlarmMask[i] = (mask[i] == '1');
                                }
                            }
                            else if (parts[0] == "PANEL_LOCK_ENABLED")
                            {
                                info.PanelLockEnabled = (parts[1] == "True");
                            }
                            else if (parts[0] == "USE_POWER_ON_STATE")
                            {
                                info.UsePowerOnState = (parts[1] == "True");
                            }
                            else if (parts[0] == "PANEL_LOCK_COMBINATION")
                            {
                                string comb = parts[1];

                                // Each character is one digit. For example "4721" fills the first
                                // four entries with 4, 7, 2, 1 and leaves the fifth at 0. Any
                                // non-digit character makes Int32.Parse throw FormatException.
                                for (int i = 0; i < comb.Length && i < info.PanelLockCombination.Length; i++)
                                {
                                    string ss = comb[i].ToString();

                                    info.PanelLockCombination[i] = Int32.Parse(ss);
                                }
                            }
                            else if (parts[0] == "PASSWORD")
                            {
                                // The password is stored verbatim. One containing '=' or ';' is
                                // split apart by the tokenising above, so it is dropped or cut
                                // short and the default empty string may remain.
                                info.Password = parts[1];
                            }
                            else if (parts[0] == "AUTO_STANDBY_ENABLED")
                            {
                                info.AutoStandbyEnabled = (parts[1] == "True");
                            }
                            else if (parts[0] == "AUTO_STANDBY_TIMEOUT")
                            {
                                // The timeout is taken as a whole number. Int32.Parse throws on
                                // decimals, spaces or out-of-range values.
                                info.AutoStandbyTimeout = Int32.Parse(parts[1]);
                            }
                            else if (parts[0] == "AUTO_STANDBY_MASK")
                            {
                                string mask = parts[1];

                                for (int i = 0; i < mask.Length && i < info.AutoStandbyMask.Length; i++)
                                {
                                    info.AutoStandbyMask[i] = (mask[i] == '1');
                                }
                            }
                            else if (parts[0] == "AUTO_STANDBY_DEBOUNCE")
                            {
                                // The integer is divided by 1000, so "2500" becomes 2.5 and "5"
                                // becomes 0.005. A decimal input such as "2.5" makes Int32.Parse
                                // throw. The constructor default of 5 is already in the divided
                                // scale.
                                double temp = Int32.Parse(parts[1]) / 1000.0d;

                                info.AutoStandbyDebounce = temp;
                            }
                            else if (parts[0] == "AUTO_STANDBY_THRESHOLD")
                            {
                                // Int32.Parse accepts a leading minus sign, so negative values
                                // like the default -60 parse normally.
                                info.AutoStandbyThreshold = Int32.Parse(parts[1]);
                            }
                            else if (parts[0] == "SERIAL_ENABLED")
                            {
                                info.SerialEnabled = (parts[1] == "True");
                            }
                            else if (parts[0] == "SERIAL_PORT_NUMBER")
                            {
                                info.SerialPortNumber = Int32.Parse(parts[1]);
                            }
                            else if (parts[0] == "CLOUD_ID")
                            {
                                // This is the only place CloudId is assigned, so it stays null
                                // when the reply lacks the key.
                                info.CloudId = parts[1];
                            }
                        }
                    }
                }
            }

            return info;
        }

        //-------------------------- Properties -----------------------------//
        public NetworkNode OwnerDSP { get; private set; }

        public NetworkTypeType NetworkType { get; private set; }
        public NetworkNode.PanelBrightnessType PanelBrightness { get; private set; }
        public NetworkNode.DigitalRangeType DigitalRange { get; private set; }

        public NetworkNode.SensitivityType DigitalSensitivity { get; private set; }
        public NetworkNode.AnalogSensitivityType AnalogSensitivity { get; private set; }
        public NetworkNode.GlobalOutType GlobalOut { get; private set; }
        public NetworkNode.PSOutputConfigType Output1Config { get; private set; }
        public NetworkNode.PSOutputConfigType Output2Config { get; private set; }
        public NetworkNode.PSOutputConfigType Output3Config { get; private set; }
        public NetworkNode.PSOutputConfigType Output4Config { get; private set; }
        public NetworkNode.MutePolarityType MutePolarity { get; private set; }
        public NetworkNode.InputSourceType InputSource { get; private set; }
        public bool AlarmsEnabled { get; private set; }
        public bool[] AlarmMask { get; private set; }
        public bool PanelLockEnabled { get; private set; }
        public bool UsePowerOnState { get; private set; }
        public string Password { get; private set; }
        public int[] PanelLockCombination { get; private set; }
        public bool AutoStandbyEnabled { get; private set; }
        public int AutoStandbyTimeout { get; private set; }
        public bool[] AutoStandbyMask { get; private set; }
        public double AutoStandbyDebounce { get; private set; }
        public int AutoStandbyThreshold { get; private set; }
        public bool SerialEnabled { get; private set; }
        public int SerialPortNumber { get; private set; }
        public string CloudId { get; private set; }
    }

    /// <summary>
    /// Holds the list of entries from a modules reply, one per non-empty line, with framing
    /// punctuation removed.
    /// </summary>
    public class ESPModulesInfo
    {
        //-------------------------- Ctor -----------------------------//
        private ESPModulesInfo()
        {
        }

        /// <summary>
        /// Unlike the other Parse methods, this one splits on lines rather than ';' and never reads
        /// or stores ownerDSP.
        /// </summary>
        public static ESPModulesInfo Parse(ActionMessage recvMessage, NetworkNode ownerDSP)
        {
            ESPModulesInfo info = new ESPModulesInfo();

            // NetList stays null when the message, command or parameters are missing, so a null
            // NetList means no data rather than an empty list.
            if (recvMessage != null && recvMessage.Command != null && recvMessage.Command.Parameters != null)
            {
                List<string> netList = new List<string>();
                
                string allNets = recvMessage.Command.Parameters;
                // Only one ';' at the very end of the whole text is removed. Semicolons inside
                // lines stay part of their entries.
                if (allNets.EndsWith(";")) { allNets = allNets.Remove(allNets.Length - 1, 1); }
                // CRLF is normalised to LF first so that splitting on '\n' leaves no stray '\r' at
                // the end of each entry.
                allNets = allNets.Replace("\r\n", "\n");

                foreach (string s in allNets.Split('\n'))
                {
                    // Blank lines, including one left by a trailing newline, are skipped. The
                    // check runs before stripping, so a line of just ":" still adds an empty
                    // entry.
                    if (s.Length == 0)
                    {
                        continue;
                    }

                    string eeee = s;

                    // At most one ':' is removed from each end, then one brace pair. For example
                    // ":{Hall A}:" becomes "{Hall A}" and then "Hall A".
                    if (eeee.StartsWith(":")) { eeee = eeee.Remove(0, 1); }
                    if (eeee.EndsWith(":")) { eeee = eeee.Remove(eeee.Length - 1, 1); }
                    // The closing '}' is removed only when an opening '{' was found, so "Hall A}"
                    // is kept unchanged.
                    if (eeee.StartsWith("{")) 
                    {
                        eeee = eeee.Remove(0, 1);

                        if (eeee.EndsWith("}")) { eeee = eeee.Remove(eeee.Length - 1, 1); }
                    }

                    netList.Add(eeee);
                }

                info.NetList = netList.ToArray();
            }

            return info;
        }

        //-------------------------- Properties -----------------------------//
        public string[] NetList { get; private set; }
    }

    /// <summary>
    /// One firmware entry from a technic reply, pairing a numeric id with a version string. Parse
    /// returns one instance per matching pair.
    /// </summary>
    public class ESPTechnicInfo
    {
        //-------------------------- Ctor -----------------------------//
        private ESPTechnicInfo()
        {
            FirmVersion = null;
            TechnicId = 0;
        }

        /// <summary>
        /// Returns an array that is empty, never null, when the message is missing or no pair
        /// matches. Non-matching tokens are skipped silently.
        /// </summary>
        public static ESPTechnicInfo[] Parse(ActionMessage recvMessage, NetworkNode ownerDSP)
        {
            System.Collections.ArrayList ret = new System.Collections.ArrayList();

            if (recvMessage != null)
            {
                if (recvMessage.Command != null && recvMessage.Command.Parameters != null)
                {
                    string[] pars = recvMessage.Command.Parameters.Replace("\r\n", "").Replace("\n", "").Split(';');

                    foreach (string s in pars)
                    {
                        // An instance is created for every token but added to the result only when
                        // its key matches the pattern below.
                        ESPTechnicInfo info = new ESPTechnicInfo();
                        info.OwnerDSP = ownerDSP;

                        string[] parts = s.Split('=');

                        if (parts.Length == 2)
                        {
                            // The key must be digits followed by '{', anything, and a final '}'.
                            // The '{' after '+' is not a valid quantifier, so .NET regex reads it
                            // as a literal brace. The id and version both come from the key; the
                            // text after '=' is never used. A key containing '=' or ';' inside its
                            // braces is broken apart earlier and cannot match.
                            if (System.Text.RegularExpressions.Regex.IsMatch(parts[0], "^[0-9]+{.*}$"))
                            {
                                string oldString = parts[0];

                                // Example: the key 7{"2.1.4"} gives techIdString "7", then the id
                                // prefix is replaced away to leave vers as {"2.1.4"}.
                                string techIdString = oldString.Substring(0, oldString.IndexOf("{"));
                                string vers = oldString.Replace(techIdString + "{", "{");

                                // Quotes and braces are removed only when both the {" opening and
                                // the "} closing are present, so {"2.1.4"} becomes 2.1.4. An
                                // unquoted key like 7{2.1} keeps its braces and yields "{2.1}".
                                if (vers.StartsWith("{\"") && vers.EndsWith("\"}"))
                                {
                                    vers = vers.Replace("{\"", "");
                                    vers = vers.Replace("\"}", "");
                                }

                                // The pattern guarantees only digits here, but a long enough digit
                                // run still overflows Int32 and throws OverflowException out of
                                // Parse.
                                info.TechnicId = Int32.Parse(techIdString);
                                info.FirmVersion = vers.Trim();

                                ret.Add(info);
                            }
                        }
                    }
                }
            }

            // The untyped ArrayList is copied into a typed ESPTechnicInfo array. Its order follows
            // the order of the tokens in the reply.
            return ret.ToArray(typeof(ESPTechnicInfo)) as ESPTechnicInfo[];
        }

        //-------------------------- Properties -----------------------------//
        public NetworkNode OwnerDSP { get; private set; }

        public int TechnicId { get; private set; }
        public string FirmVersion { get; private set; }
    }
}
