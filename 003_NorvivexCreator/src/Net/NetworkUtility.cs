/*
 * Builds and parses the text frames exchanged with networked devices. ScanResult turns a scan
 * reply into a device type, IP address, MAC address and build version. The generic reply is colon
 * separated behind a device-name prefix, and the PSX discovery reply is newline separated.
 * ActionMessage frames a message as STX, the sender Address, the receiver Address, the Command and
 * ETX, and Deserialize reverses that layout by fixed character offsets. Command also provides one
 * factory property per request type, and the attribute classes at the end attach per-device
 * metadata to Define.DeviceTypes members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.LegoLib;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Net
{
    #region /****** CLASS : Scan ******/
    /**
     * Scan results helper class
     */
    public class ScanResult
    {
        /// <summary>
        /// Only the factory methods below create instances. deviceType is not set here, so it keeps
        /// the enum's default value until a parser assigns it.
        /// </summary>
        private ScanResult() 
        {
            IPAddress = null;
            MacAddress = null;
            BuildVersion = null ;
        }

        /// <summary>
        /// Copies the four scan fields from an already versioned device, so callers get a
        /// ScanResult without parsing a reply.
        /// </summary>
        public static ScanResult CreateFrom( Nodes.VersionedNetworkDevice dev )
        {
            ScanResult result = new ScanResult()
                {
                    BuildVersion = dev.FirmVersion,
                    deviceType = dev.DeviceType,
                    IPAddress = dev.IPAddress,
                    MacAddress = dev.MacAddress                            
                };

            return result;
        }

        private const string MSG_TYPE_DISCOVERY_RES = "DISCOVERYRESP";
        /// <summary>
        /// Device types sorted by descending name length. When one name is a prefix of another,
        /// ParseDeviceType tries the longer name first, so the longer name wins the match. Ties end
        /// up in reverse declaration order, because Reverse runs after a stable OrderBy.
        /// </summary>
        private static readonly Define.DeviceTypes[] _deviceTypes = 
                                                Enum.GetValues(typeof(Define.DeviceTypes))
                                                .Cast<Define.DeviceTypes>()
                                                .OrderBy(x => x.ToString().Length)
                                                .Reverse() // Order by descending string length. 
                                                .ToArray();

        /// <summary>
        /// Expects an optional STX, a device name, then "IP:MAC:build", and an optional ETX. Each
        /// field is filled only if it is present and, for IP and MAC, only if it matches its
        /// pattern. Otherwise the field stays null.
        /// </summary>
        public static ScanResult Parse(string scanResultStr)
        {
            string sourceStr = scanResultStr;
            ScanResult scan = new ScanResult();

            // The frame markers are single characters made from the Define.Mag values. They are
            // removed only when they are present, so unframed strings parse the same way.
            string startStr = ((char)(int)Define.Mag.MAG_STX).ToString();
            string endStr = ((char)(int)Define.Mag.MAG_ETX).ToString();
            if (sourceStr.StartsWith(startStr))
            {
                sourceStr = sourceStr.Remove(0, startStr.Length);
            }
            if (sourceStr.EndsWith(endStr))
            {
                sourceStr = sourceStr.Remove(sourceStr.Length - endStr.Length, endStr.Length);
            }

            // Takes sourceStr by ref so the matched name and the spaces after it are removed. The
            // split below then starts at the IP address. If the name is not recognised, the string
            // is left whole, and the anchored IP pattern fails on the leading name.
            scan.deviceType = ParseDeviceType(ref sourceStr);
            if (scan.deviceType == Define.DeviceTypes.UNKNOWN)
            {
                ApplicationLog.Debug("Unrecognised device on scan: " + sourceStr);
            }

            string[] components = sourceStr.Split(':');
            // The pattern is anchored, so surrounding spaces make the address count as absent
            // rather than being trimmed.
            if (components.Length > 0 && Regex.IsMatch(components[0], "^[0-9]+\\.[0-9]+\\.[0-9]+\\.[0-9]+$"))
            {
                scan.IPAddress = components[0].Trim();
                if (scan.IPAddress == "0.0.0.0")
                {
                    if (scan.DeviceType == Define.DeviceTypes.PM8500 ||
                       scan.DeviceType == Define.DeviceTypes.PM4500  ||
                       scan.DeviceType == Define.DeviceTypes.PM8250  ||
                       scan.DeviceType == Define.DeviceTypes.PM4250  ||
                       scan.DeviceType == Define.DeviceTypes.PS604D  ||
                       scan.DeviceType == Define.DeviceTypes.PS404D ||
                       scan.DeviceType == Define.DeviceTypes.PSX1204D ||
                       scan.DeviceType == Define.DeviceTypes.PSX2404D ||
                       scan.DeviceType == Define.DeviceTypes.PSX4804D
                       )
                    {
                        components[0] = "0.0.0.1";
                        scan.IPAddress = components[0].Trim();
                    }
                }
            }


            // The MAC must be six hyphen-separated hex groups, for example "00-11-22-33-44-55".
            // Colon-separated MACs cannot appear here, because ':' is the field separator.
            if (components.Length > 1 && Regex.IsMatch(components[1], "^[0-9a-fA-F]+\\-[0-9a-fA-F]+\\-[0-9a-fA-F]+\\-[0-9a-fA-F]+\\-[0-9a-fA-F]+\\-[0-9a-fA-F]+$"))
            {
                scan.MacAddress = components[1].Trim();
            }
            // The build version is taken as it stands after trimming, with no format check.
            // Anything after a third colon ends up in later components and is dropped.
            if (components.Length > 2)
            {
                scan.BuildVersion = components[2].Trim();
            }

            return scan;
        }


        public static ScanResult ParsePSX(string scanResultStr, string IpAddress)
        {
            ScanResult scan = new ScanResult();

            // Trailing and leading NUL characters are removed first, so padding in a fixed-size
            // receive buffer does not become part of the last line.
            string[] components = scanResultStr.Trim('\0').Split('\n');
            if (components.Length > 0 && components.Length > 2 && components[2].Equals(MSG_TYPE_DISCOVERY_RES))
            {
                // Device type
                // DQ1204-2404	 : PSX 4/12   343_7E0E4384
                // DQ2404-2404	 : PSX 8/24   343_5F49437E
                // DQ4804-4804	 : PSX-48     343_7CE7437A
                if (components.Length > 8)
                {
                    // Only the three OEM strings listed in the comment above are recognised. Any
                    // other value leaves deviceType at its default and is logged.
                    switch (components[8].Trim())
                    {
                        case "343_7E0E4384":
                            scan.deviceType = Define.DeviceTypes.PSX1204D;
                            break;

                        case "343_5F49437E":
                            scan.deviceType = Define.DeviceTypes.PSX2404D;
                            break;

                        case "343_7CE7437A":
                            scan.deviceType = Define.DeviceTypes.PSX4804D;
                            break;

                        default:
                            ApplicationLog.Debug("Unrecognised device on scan (MODEL_OEM): " + components[8].Trim());
                            break;
                    }

                    // DeviceType DebugLogW for OEM or ID
                    if (!string.IsNullOrEmpty(components[8].Trim()))
                    {
                        // Logs with the OEM value if there is one. Otherwise it falls back to the
                        // model ID, so at most one of the two lines is written.
                        ApplicationLog.Debug("PSX", "DeviceType is " + scan.deviceType.ToString() + " (MODEL_OEM = [" + components[8].Trim() + "])");
                    }
                    else if (string.IsNullOrEmpty(components[8].Trim()) && !string.IsNullOrEmpty(components[6].Trim()))
                    {
                        ApplicationLog.Debug("PSX", "DeviceType is " + scan.deviceType.ToString() + " (MODEL_ID = [" + components[6].Trim() + "])");
                    }

                    // Check Device ID to avoid confusion with DC_PSX 
                    if ((scan.deviceType == Define.DeviceTypes.PSX1204D && !components[6].Trim().Equals("DQ1204-2404")) ||
                        (scan.deviceType == Define.DeviceTypes.PSX2404D && !components[6].Trim().Equals("DQ2404-2404")) ||
                        (scan.deviceType == Define.DeviceTypes.PSX4804D && !components[6].Trim().Equals("DQ4804-4804")))
                    {
                        scan.deviceType = Define.DeviceTypes.UNKNOWN;
                        ApplicationLog.Debug("PSX", "CHECK NG --> UNKNOWN (MODEL_ID = [" + components[6].Trim() + "])");
                    }
                }

                // MAC address
                if (components.Length > 0 && Regex.IsMatch(components[0], "^[0-9a-fA-F]+:[0-9a-fA-F]+:[0-9a-fA-F]+:[0-9a-fA-F]+:[0-9a-fA-F]+:[0-9a-fA-F]+$"))
                {
                    // Unlike in Parse, this MAC uses colons, because lines here are separated by
                    // newlines.
                    scan.MacAddress = components[0].Trim();
                }

                // IPAddress
                // ※Data of the IP address are not stored with a discoveryRes.
                if (General.Utility.IsValidIpAddressFormat(IpAddress))
                {
                    // The IP is copied only when General.Utility accepts its format. Otherwise
                    // IPAddress stays null.
                    scan.IPAddress = IpAddress;
                }

                // Firmware version
                if (components.Length > 9)
                {
                    scan.BuildVersion = components[9].Trim();
                }
            }

            return scan;
        }

        /// <summary>
        /// Outside the factory methods this is the only member that changes BuildVersion, because
        /// the property setter is private.
        /// </summary>
        public void SetBuildVersionAfterFwUpdate(string newBuildVersion)
        {
            this.BuildVersion = newBuildVersion;
        }

        /**
         * Static method to parse the device type in the scan result.
         * This will return the device type, and reduce the passed in string 
         * to the remaining characters.
         */
        private static Define.DeviceTypes ParseDeviceType( ref string str )
        {
            // "ESPII" is mapped to ESP00 directly, before the enum-name search. Only those five
            // characters are removed, with no space trimming in this branch.
            if(str.StartsWith( "ESPII" ))
            {
                str = str.Remove(0, 5);
                return Define.DeviceTypes.ESP00;
            }

            // CSP124 and CSP428 prefixes are reported as UNKNOWN without removing anything from
            // the string, so the generic IP, MAC and version parse finds no IP for them.
            if (str.StartsWith(Define.DeviceTypes.CSP124.ToString()) || str.StartsWith(Define.DeviceTypes.CSP428.ToString()))
            {
                return Define.DeviceTypes.UNKNOWN;
            }


            // Compares the wire spelling of each type, after AdjustNamesIfNeeded, with the start
            // of the string, longest enum name first. The first match wins.
            foreach (Define.DeviceTypes t in _deviceTypes)
            {
                string dstr = t.ToString();

                // for those device begin with a digit (illegal identifier in c#) name change is needed.
                dstr = AdjustNamesIfNeeded( t, dstr);

                if (str.StartsWith(dstr))
                {
                    str = str.Remove(0, dstr.Length);
                    while (str.StartsWith(" "))
                    {
                        str = str.Remove(0, 1);
                    }

                    return t;
                }
            }

            // No prefix matched. The string is returned unchanged so the caller can log it in
            // full.
            return Define.DeviceTypes.UNKNOWN;
        }

        /// <summary>
        /// This method has been implemented for supporting branches of device-types between enum-name and string
        /// </summary>
        /// <param name="dt">device-type</param>
        /// <param name="dtstr">device-type string on enum. no change needed when returning the same string as enum declaration </param>
        /// <returns>new name string</returns>
        private static string AdjustNamesIfNeeded(Define.DeviceTypes dt, string dtstr)
        {
            // Maps the listed enum members to their hyphenated spellings on the wire, for example
            // CC1D becomes "CC-1D" and EXUC becomes "EX-UC". Every other member is matched by its
            // plain enum name.
            switch (dt)
            {
                case Define.DeviceTypes.CC1D:
                    return "CC-1D";

                case Define.DeviceTypes.CC2D:
                    return "CC-2D";

                case Define.DeviceTypes.CC3D:
                    return "CC-3D";

                case Define.DeviceTypes.EXUHDRX:
                    return "EX-UHDRX";

                case Define.DeviceTypes.EXUC:
                    return "EX-UC";

                default:
                    return dtstr;
            }
        }

     
        //! OVERRIDE : ToString
        public override string ToString()
        {
            return DeviceType + ":" + IPAddress + ":" +  MacAddress + ":" +  BuildVersion ;
        }

        /// <summary>
        /// Read-only from outside. The parsers assign the backing field directly.
        /// </summary>
        public Define.DeviceTypes DeviceType
        {
            get { return this.deviceType; }
        }
        /// <summary>
        /// Each of these is null until a parser or CreateFrom fills it.
        /// </summary>
        public string IPAddress { get; private set; }
        public string MacAddress { get; private set; }
        public string BuildVersion { get; private set; }

        private Define.DeviceTypes deviceType;

    }
    #endregion

    #region /****** CLASS : ActionMessage ******/
    /// <summary>
    /// One framed message between two Address endpoints. It is built for sending with the public
    /// constructor, or rebuilt from received text with Deserialize.
    /// </summary>
    public class ActionMessage
    {
        /// <summary>
        /// A single shared instance, since Type and Id cannot change after construction. Its
        /// IPAddress and Port are still publicly settable, so changing them on this object changes
        /// them for every user.
        /// </summary>
        public static readonly Address BAD_ADDRESS = new Address(TargetType.UNKNOWN, -1);

        /// <summary>
        /// Used only by Deserialize, which fills all three properties right after creating the
        /// object.
        /// </summary>
        private ActionMessage()
        {
            Command = null;
            Receiver = null;
            Sender = null;
        }

        /// <summary>
        /// Serialize dereferences all three values, so none of them may be null when the message is
        /// sent this way.
        /// </summary>
        public ActionMessage(Address sender, Address receiver, Command command)
        {
            Sender = sender;
            Receiver = receiver;
            Command = command;
        }

        /// <summary>
        /// Produces STX + 8-character sender + 8-character receiver + command + ETX. For example,
        /// sender type 1 id 2, receiver type 3 id 4 and SendFWChunkReq give STX
        /// "00010002000300043000" ETX.
        /// </summary>
        public string Serialize()
        {
            string value = "";
            string startStr = ((char)(int)Define.Mag.MAG_STX).ToString();
            string endStr = ((char)(int)Define.Mag.MAG_ETX).ToString();
            value += startStr;
            value += Sender.Serialize();
            value += Receiver.Serialize();
            value += Command.Serialize();
            value += endStr;
            return value;
        }

        /// <summary>
        /// Frames only the command parameters. The addresses and the Main and Sub codes are left
        /// out, so the receiver has to know the command from context.
        /// </summary>
        public string SerializeIndirect()
        {
            string value = "";
            string startStr = ((char)(int)Define.Mag.MAG_STX).ToString();
            string endStr = ((char)(int)Define.Mag.MAG_ETX).ToString();
            value += startStr;
            value += Command.SerializeIndirect();
            value += endStr;
            return value;
        }

        //! STATIC : Deserializer
        public static ActionMessage Deserialize(string actionMess)
        {
            // Reverses Serialize by fixed positions: characters 0 to 7 are the sender, 8 to 15 the
            // receiver, and the rest is the command.
            string sourceStr = actionMess;
            string startStr = ((char)(int)Define.Mag.MAG_STX).ToString();
            string endStr = ((char)(int)Define.Mag.MAG_ETX).ToString();
            if (sourceStr.StartsWith(startStr))
            {
                sourceStr = sourceStr.Remove(0, startStr.Length);
            }
            if (sourceStr.EndsWith(endStr))
            {
                sourceStr = sourceStr.Remove(sourceStr.Length - endStr.Length, endStr.Length);
            }
            // Fewer than 16 characters after removing the frame markers cannot hold both
            // addresses, so null is returned. Callers must check for it.
            if (16 > sourceStr.Length)
            {
                return null;
            }
            ActionMessage action = new ActionMessage();
            // Address.Deserialize does not fail on bad digits: a non-numeric field keeps its
            // default, so a malformed address still gives an object.
            action.Sender = Address.Deserialize(sourceStr.Substring(0, 8));
            action.Receiver = Address.Deserialize(sourceStr.Substring(8, 8));
            // Exactly 16 characters gives an empty command string, which Command.Deserialize turns
            // into Main and Sub of -1.
            action.Command = Command.Deserialize(sourceStr.Substring(16, sourceStr.Length - 16));

            return action;
        }

        public Address Sender { get; private set; }
        public Address Receiver { get; private set; }
        public Command Command { get; private set; }

    }
    #endregion

    #region /****** CLASS : Address ******/
    /// <summary>
    /// A device endpoint made of a TargetType and a numeric id. Only those two values go on the
    /// wire. IPAddress and Port are kept for local use and are not serialized.
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Starts as UNKNOWN, so an address whose type field fails to parse reports UNKNOWN.
        /// </summary>
        private TargetType type = TargetType.UNKNOWN;
        private Address()
        {
            Id = 0;
            Port = 0;
            this.IPAddress = null;
        }

        /// <summary>
        /// IPAddress and Port start unset and can be assigned later through their public setters.
        /// </summary>
        public Address(TargetType type, int id)
        {
            Port = 0;
            this.IPAddress = null;
            this.type = type;
            Id = id;
        }

        /// <summary>
        /// Writes the type code and the id as zero-padded four-digit decimals, for example type 3
        /// and id 12 give "00030012". That width matches the 8-character slices Deserialize and
        /// ActionMessage.Deserialize expect.
        /// </summary>
        public string Serialize()
        {
            string value = "";
            // The TargetType is written as its underlying integer, not its name.
            value += ((int)Type).ToString("0000");
            value += Id.ToString("0000");
            return value;
        }

        //! STATIC : Deserializer
        public static Address Deserialize(string addressStr)
        {
            // Text shorter than 8 characters, or a non-numeric type field, gives type UNKNOWN and
            // Id 0.
            Address address = new Address();
            int tmp;
            if ((8 <= addressStr.Length)
                &&
                int.TryParse(addressStr.Substring(0, 4), out tmp)
                )
            {
                address.type = (TargetType)tmp;
                // The id is parsed only after the type has parsed, and a bad id field leaves Id at
                // 0 while the parsed type is kept.
                if (int.TryParse(addressStr.Substring(4, 4), out tmp))
                {
                    address.Id = tmp;
                }
            }
            return address;
        }
    
        /// <summary>
        /// True for exactly the five TargetType values listed and false for every other type,
        /// including UNKNOWN.
        /// </summary>
        public Boolean IsTelemetryTarget()
        {
            switch( Type )
            {
                case TargetType.EX1280C:
                case TargetType.ESP88F:
                case TargetType.NC2000A :
                case TargetType.NC2000ACC: 
                case TargetType.NC1200ACC:  
                    return true ;
                default:
                    break;
            }
            return false ;
        }

        /// <summary>
        /// Local connection details, not written by Serialize.
        /// </summary>
        public string IPAddress { get; set; }
        public int Port { get; set; }
        public TargetType Type { get { return this.type; } }
        public int Id { get; private set; }
    }
    #endregion

    /// <summary>
    /// A request or response identified by a Main and Sub code pair plus a free-form parameter
    /// string. Each static property builds a new instance on every access, so callers can change
    /// Parameters or the timeouts without affecting other callers.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// Serialize writes Main and Sub as two decimal digits each, so round-tripping through
        /// Deserialize only works for values 0 to 99.
        /// </summary>
        public int Main { get; private set;}
        public int Sub { get; private set; }
        public string Parameters { get; set; }
        public string Name { get; private set; }

        /// <summary>
        /// These extension fields are not part of Serialize or the copy constructor.
        /// </summary>
        public byte[] ExtensionParameters { get; set; }
        public bool SendExtensionParameters { get; set; }
        public bool RecvExtensionParameters { get; set; }

        /// <summary>
        /// Any reply whose parameters start with "ERROR" counts as an error, including the
        /// "ERROR=WORKING" busy replies read by BusyValue.
        /// </summary>
        public bool IsError
        {
            get
            {
                if (Parameters != null)
                    return Parameters.StartsWith("ERROR");
                else
                    return false;
               
            }
        }

        public bool IsNormal
        {
            get
            {
                if (Parameters != null)
                    return Parameters.StartsWith("NORMAL");
                else
                    return false;
            }
        }

        /// <summary>
        /// Busy whenever BusyValue is anything other than 100, the value returned when no progress
        /// prefix is found.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return !(BusyValue == 100);
            }
        }

        /// <summary>
        /// Reads a progress percentage from the two characters after the prefix. For example,
        /// "ERROR=WORKING%42..." gives 42.
        /// </summary>
        public int BusyValue
        {
            get
            {
                int value = 100;
                // "ERROR=WORKING%" has to be tested before "ERROR=WORKING", because the shorter
                // text is a prefix of the longer one and would otherwise catch the percentage
                // form.
                if (Parameters != null && Parameters.StartsWith("ERROR=[1090]%"))
                {
                    string msg = "ERROR=[1090]%";
                    value = int.Parse(Parameters.Substring(msg.Length, 2));
                }
                else if (Parameters != null && Parameters.StartsWith("ERROR=WORKING%"))
                {
                    string msg = "ERROR=WORKING%";
                    value = int.Parse(Parameters.Substring(msg.Length, 2));
                }
                else if (Parameters != null && Parameters.StartsWith("ERROR=WORKING"))
                {
                    // A working reply without a percentage reports a fixed 50, so IsBusy is still
                    // true.
                    value = 50;
                }

                return value;
            }
        }
    
        /// <summary>
        /// Returns the whole parameter string for an error reply, and an empty string for any other
        /// reply, including a reply with null parameters.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (IsError)
                {
                    return Parameters;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Commands created with needsResponse false, such as SendVOIPSetReq and the debug-logging
        /// setters, have this cleared.
        /// </summary>
        public bool NeedsResponse { get; set; }
        /// <summary>
        /// Both timeouts default to 3000. A few factories lower ReceiveTimeout, for example ScanReq
        /// to 200 and EndPointReq to 500.
        /// </summary>
        public int SendTimeout { get; set; }
        public int ReceiveTimeout { get; set; }
    
        /// <summary>
        /// The codes are written in hex here but serialized in decimal, so HandShakeReq goes on the
        /// wire as "0000".
        /// </summary>
        public static Command HandShakeReq { get { return new Command(0x00, 0x00, null, "HandShakeReq"); } }

        /// <summary>
        /// Commands that share a Main value form a family, and the Sub values tell the members
        /// apart.
        /// </summary>
        public static Command AudioIOInfoReq { get { return new Command(0x01, 0x00, null, "AudioIOInfoReq"); } }
        public static Command AudioIOFullInfoReq { get { return new Command(0x01, 0x02, null, "AudioIOFullInfoReq"); } }

        public static Command SPModulesInfoReq { get { return new Command(0x02, 0x00, null, "SPModulesInfoReq"); } }
        public static Command SPModuleValueChangeReq { get { return new Command(0x02, 0x04, null, "SPModuleValueChangeReq"); } }
        public static Command SPModuleChangeNotifyReq { get { return new Command(0x02, 0x06, null, "SPModuleChangeNotifyReq"); } }
        
        public static Command SendNetListReq { get { return new Command(0x03, 0x02, null, "SendNetListReq"); } }
        public static Command SendNetListResp { get { return new Command(0x03, 0x03,null, "SendNetListResp"); } }

        public static Command MonitorStartReq { get { return new Command(0x05, 0x00, null, "MonitorStartReq"); } }
        public static Command MonitorEndReq { get { return new Command(0x05, 0x02, null, "MonitorEndReq"); } }

        public static Command TechnicInfoReq { get { return new Command(0x06, 0x00, null, "TechnicInfoReq"); } }

        public static Command XMLFileSendReq { get { return new Command(0x08, 0x00, null, "XMLFileSendReq"); } }
        public static Command XMLFileReceiveReq { get { return new Command(0x08, 0x03, null, "XMLFileReceiveReq"); } }
        public static Command XMLFileReceiveResp { get { return new Command(0x08, 0x04, null, "XMLFileReceiveResp"); } }

        public static Command CurrentTimeSendReq { get { return new Command(0x09, 0x00, null, "CurrentTimeSendReq"); } }

        public static Command SystemMuteOnReq { get { return new Command(0x0B, 0x00, null, "SystemMuteOnReq"); } }
        public static Command SystemMuteOffReq { get { return new Command(0x0B, 0x02, null, "SystemMuteOffReq"); } }
        public static Command SystemMuteQuiryReq { get { return new Command(0x0B, 0x04, null, "SystemMuteQuiryReq"); } }

        public static Command SerialOutTestReq { get { return new Command(0x0C, 0x00, null, "SerialOutTestReq"); } }
        public static Command SerialOutTestExReq { get { return new Command(0x0C, 0x02, null, "SerialOutTestReq"); } }

        public static Command CreatorInfoReq { get { return new Command(0x0D, 0x00, null, "CreatorInfoReq"); } }

        public static Command CurrentLockPuiReq { get { return new Command(0x0F, 0x00, null, "CurrentLockPuiReq"); } }
        public static Command CurrentChangePuiReq { get { return new Command(0x0F, 0x02, null, "CurrentChangePuiReq"); } }
        public static Command CurrentGroupReq { get { return new Command(0x0F, 0x04, null, "CurrentGroupReq"); } }

        public static Command PowerOnStateReq { get { return new Command(0x10, 0x00, null, "PowerOnStateReq"); } }

        public static Command CheckCompatibilityReq { get { return new Command(0x11, 0x00, null, "CheckCompatibilityReq"); } }

        public static Command CobraNetCardInfoReq { get { return new Command(0x12, 0x00, null, "CobraNetCardInfoReq"); } }

        public static Command OutputConfigInfoReq { get { return new Command(0x13, 0x00, null, "OutputConfigInfoReq"); } }
        public static Command SendOutputConfigReq { get { return new Command(0x13, 0x02, null, "SendOutputConfigReq"); } }

        public static Command SerialPortSettingsInfoReq { get { return new Command(0x14, 0x00, null, "SerialPortSettingsInfoReq"); } }
        public static Command SendSerialPortSettingsReq { get { return new Command(0x14, 0x02, null, "SendSerialPortSettingsReq"); } }

        public static Command StandbyStartReq { get { return new Command(0x15, 0x00, null, "StandbyStartReq"); } }
        public static Command StandbyEndReq { get { return new Command(0x15, 0x02, null, "StandbyEndReq"); } }
        public static Command StandbyStateReq { get { return new Command(0x15, 0x04, null, "StandbyStateReq"); } }
        public static Command StandbyStateResp { get { return new Command(0x15, 0x07, null, "StandbyStateResp"); } }

        public static Command WinkReq { get { return new Command(0x16, 0x00, null, "WinkReq"); } }

        public static Command SendEQPresetFileReq { get { return new Command(0x17, 0x00, null, "SendEQPresetFileReq"); } }

        public static Command SendIPAddressReq { get { return new Command(0x18, 0x00, null, "SendIPAddressReq"); } }

        public static Command SendNetworkTypeReq { get { return new Command(0x19, 0x00, null, "SendNetworkTypeReq"); } }

        public static Command SendDeviceNameReq { get { return new Command(0x1A, 0x00, null, "SendDeviceNameReq"); } }

        public static Command SendInputSourceReq { get { return new Command(0x1B, 0x00, null, "SendInputSourceReq"); } }

        public static Command ClearAlarmReq { get { return new Command(0x1C, 0x00, null, "ClearAlarmReq"); } }
        public static Command ClearAlarmLogReq { get { return new Command(0x1C, 0x02, null, "ClearAlarmLogReq"); } }
        public static Command AlarmLogReceiveReq { get { return new Command(0x1C, 0x03, null, "AlarmLogReceiveReq"); } }
        public static Command AlarmLogReceiveResp { get { return new Command(0x1C, 0x04, null, "AlarmLogReceiveResp"); } }
        public static Command OutputFaultChangeNotifyReq { get { return new Command(0x1C, 0x06, null, "OutputFaultChangeNotifyReq"); } }

        public static Command SendRebootReq { get { return new Command(0x1D, 0x00, null, "SendRebootReq"); } }

        public static Command SendFWChunkReq { get { return new Command(0x1E, 0x00, null, "SendFWChunkReq"); } }
        public static Command SendFWProcessReq { get { return new Command(0x1E, 0x02, null, "SendFWProcessReq"); } }

        public static Command SendFWChecksum { get { return new Command(0x1E, 0x04, null, "SendFWChecksum"); } }

        public static Command SendCorruptFWReq { get { return new Command(0x20, 0x04, null, "SendCorruptFWReq"); } }

        public static Command ScanInfoReq { get { return new Command(0x1F, 0x00, null, "ScanInfoReq"); } }

        public static Command LoadTestTrigger { get { return new Command(0x20, 0x01, null, "LoadTestTrigger"); } }
        public static Command LoadTestTriggerResp { get { return new Command(0x20, 0x02, null, "LoadTestTriggerResp"); } }
        public static Command LoadTestReq { get { return new Command(0x20, 0x03, null, "LoadTestReq"); } }
        public static Command LoadTestResp { get { return new Command(0x20, 0x04, null, "LoadTestResp"); } }
        public static Command LoadTestStopGroupChanges { get { return new Command(0x20, 0x05, null, "LoadTestStopGroupChanges"); } }
        public static Command LoadTestStopGroupChangesResp { get { return new Command(0x20, 0x06, null, "LoadTestStopGroupChangesResp"); } }
        public static Command LoadTestRestartGroupChanges { get { return new Command(0x20, 0x07, null, "LoadTestRestartGroupChanges"); } }
        public static Command LoadTestRestartGroupChangesResp { get { return new Command(0x20, 0x08, null, "LoadTestRestartGroupChangesResp"); } }
        public static Command LoadTestCancel { get { return new Command(0x20, 0x09, null, "LoadTestCancel"); } }
        public static Command LoadTestCancelResp { get { return new Command(0x20, 0x0A, null, "LoadTestCancelResp"); } }

        public static Command MiscInfoReq { get { return new Command(0x21, 0x00, null, "MiscInfoReq"); } }

        public static Command DebugLogReceiveReq { get { return new Command(0x22, 0x03, null, "DebugLogReceiveReq"); } }
        public static Command DebugLogReceiveResp { get { return new Command(0x22, 0x04, null, "DebugLogReceiveResp"); } }

        public static Command SystemLogReceiveReq { get { return new Command(0x22, 0x03, null, "DebugLogReceiveReq"); } }

        public static Command SendFaultReq { get { return new Command(0x23, 0x00, null, "SendFaultReq"); } }

        public static Command SendFrontPanelEthernetEnabledReq { get { return new Command(0x24, 0x00, null, "SendFrontPanelEthernetEnabledReq"); } }

        public static Command SerialLogReceiveReq { get { return new Command(0x25, 0x03, null, "SerialLogReceiveReq"); } }
        public static Command SerialLogReceiveResp { get { return new Command(0x25, 0x04, null, "SerialLogReceiveResp"); } }

        public static Command DigitalCardInfoReq { get { return new Command(0x26, 0x00, null, "DigitalCardInfoReq"); } }
        public static Command DigitalCardInfoResp { get { return new Command(0x26, 0x01, null, "DigitalCardInfoResp"); } }

        public static Command NetListErrorReq { get { return new Command(0x27, 0x00, null, "NetListErrorReq"); } }

        public static Command SendSelfIDReq { get { return new Command(0x28, 0x00, null, "SendSelfIDReq"); } }

        public static Command GatewayInfoReq { get { return new Command(0x29, 0x00, null, "GatewayInfoReq"); } }
        public static Command GatewayInfoResp { get { return new Command(0x29, 0x01, null, "GatewayInfoResp"); } }
        public static Command SendGatewayMaskReq { get { return new Command(0x2a, 0x00, null, "SendGatewayMaskReq"); } }
        public static Command SendGatewayReq { get { return new Command(0x2b, 0x00, null, "SendGatewayReq"); } }
        public static Command VoIPActionReq { get { return new Command(0x2C, 0x00, null, "VoIPActionReq"); } }
        public static Command VoIPStateReq { get { return new Command(0x2C, 0x02, null, "VoIPStateReq"); } }
        public static Command IPTableReceiveReq { get { return new Command(0x2d, 0x03, null, "IPTableReceiveReq"); } }
        public static Command DanteSubscriptionReceiveReq { get { return new Command(0x2e, 0x03, null, "DanteSubscriptionReceiveReq"); } }

        public static Command PstnActionReq { get { return new Command(0x2F, 0x00, null, "PstnActionReq"); } }
        public static Command PstnStateReq { get { return new Command(0x30, 0x02, null, "PstnStateReq"); } }

        public static Command SpModuleStateReq { get { return new Command(0x31, 0x00, null, "SpModuleStateReq"); } }

        /// <summary>
        /// The object initializer runs after the constructor, so it replaces the default
        /// ReceiveTimeout of 3000.
        /// </summary>
        public static Command SendVOIPReq { get { return new Command(0x31, 0x00, null, "SendVOIPReq") { ReceiveTimeout = 200 }; } }
        public static Command SendVOIPSetReq { get { return new Command(0x31, 0x01, null, "SendVOIPSetReq", false) { ReceiveTimeout = 200 }; } }
        public static Command EndPointReq { get { return new Command(0x32, 0x00, null, "EndPointReq") { ReceiveTimeout = 500 }; } }
        public static Command EndPointSetReq { get { return new Command(0x32, 0x01, null, "EndPointSetReq", false) { ReceiveTimeout = 200 }; } }
        public static Command MakeUpdateAecReq(string hostIP, string updatePath) { return new Command(0x34, 0x00, null, "UpdateAecReq") { Parameters = string.Format(";{0};{1}", hostIP,updatePath) }; }

        public static Command ScanReq { get { return new Command(0x33, 0x00, null, "ScanReq") { ReceiveTimeout = 200 }; } }
        /// <summary>
        /// The parameter is "m" followed by the description that General.EnumHelper gives for the
        /// mode.
        /// </summary>
        public static Command MakeUpdateMode(Norvivex.Creator.Nodes.BetaconMode mode) { return new Command(0x34, 0x00, string.Format("m{0}", General.EnumHelper<Norvivex.Creator.Nodes.BetaconMode>.GetDescription(mode)), "MakeUpdateMode"); }
        /// <summary>
        /// Unlike most factories, this one sets a fixed parameter string, "gUpdateMode".
        /// </summary>
        public static Command BetaconUpdateModeQuery { get { return new Command(0x35, 0x00, "gUpdateMode", "UpdateModeQuery"); } }

        /// <summary>
        /// The four setters and notify commands here pass needsResponse explicitly. Only
        /// PSXProxiesStatus still expects a reply.
        /// </summary>
        public static Command QueryDebugLoggingStatus           { get { return new Command(0x36, 0x00, null, "GetDebugLoggingStatus"); } }
        public static Command SetDebugLoggingStatusOn           { get { return new Command(0x36, 0x02, null, "SetDebugLoggingStatusOn",  false); } }
        public static Command SetDebugLoggingStatusOff          { get { return new Command(0x36, 0x04, null, "SetDebugLoggingStatusOff", false); } }
        public static Command SendDNSProxyInfo                  { get { return new Command(0x37, 0x00, null, "SendDNSProxyInfo",         false); } }
        public static Command PSXProxiesStatus                  { get { return new Command(0x38, 0x00, null, "PSXProxiesStatus",         true);  } }

        /// <summary>
        /// The auto volume block's calibration (Nodes/AutoVolume.cs): whether a module is calibrated,
        /// a calibration step run (the device answers busy with its progress until the step ends),
        /// the result of a step, and stopping a running step.
        /// </summary>
        public static Command AutoVolumeInfoReq                 { get { return new Command(0x39, 0x00, null, "AutoVolumeInfoReq"); } }
        /// <summary>
        /// Same Main code as AutoVolumeInfoReq, with Sub 2, 4 and 6 for the execute, result and
        /// suspend requests.
        /// </summary>
        public static Command AutoVolumeExecReq                 { get { return new Command(0x39, 0x02, null, "AutoVolumeExecReq"); } }
        public static Command AutoVolumeGetCalibrationReq       { get { return new Command(0x39, 0x04, null, "AutoVolumeGetCalibrationReq"); } }
        public static Command AutoVolumeSuspendReq              { get { return new Command(0x39, 0x06, null, "AutoVolumeSuspendReq"); } }

        /// <summary>
        /// The default -1 codes mark a command with no valid code. Deserialize starts from those
        /// values too.
        /// </summary>
        public Command(int main = -1, int sub = -1, string parameters = "", string name = "", bool needsResponse = true)
        {
            Main = main;
            Sub = sub;
            Parameters = parameters;
            Name = name;
            NeedsResponse = needsResponse;
            // The timeouts are not parameters here, so callers change them after construction.
            SendTimeout = 3000;
            ReceiveTimeout = 3000;
        }

        /// <summary>
        /// Copies the codes, parameters, name, response flag and timeouts into a new instance.
        /// </summary>
        public Command(Command src)
        {
            Main = src.Main;
            Sub = src.Sub;
            Parameters = src.Parameters;
            Name = src.Name;
            NeedsResponse = src.NeedsResponse;
            SendTimeout = src.SendTimeout;
            ReceiveTimeout = src.ReceiveTimeout;
        }

        /// <summary>
        /// Produces two digits for Main, two for Sub, then the parameters. For example, Main 0x1E
        /// and Sub 0x02 with parameters "abc" give "3002abc". Null parameters add nothing.
        /// </summary>
        public string Serialize()
        {
            string value = "";
            // The "00" format pads with zeros but does not truncate, so a value above 99 would
            // take three characters.
            value += Main.ToString("00");
            value += Sub.ToString("00");
            value += (Parameters != null) ? Parameters : string.Empty;
            return value;
        }
  
        /// <summary>
        /// Only the parameters are written. This is what ActionMessage.SerializeIndirect frames.
        /// </summary>
        public string SerializeIndirect()
        {
            string value = string.Empty;
            value += (Parameters != null) ? Parameters : string.Empty;
            return value;
        }

        //! STATIC : Deserializer
        public static Command Deserialize(string commandStr)
        {
            // Name stays empty and the timeouts keep their defaults, because only the codes and
            // parameters travel on the wire.
            Command command = new Command();
            command.Main = -1;
            command.Sub = -1;
            command.Parameters = "";
            // "3002abc" gives Main 30, Sub 2 and parameters "abc". "30" alone sets only Main. A
            // one-character string leaves all defaults.
            if (1 < commandStr.Length)
            {
                int tmp;
                if (int.TryParse(commandStr.Substring(0, 2), out tmp))
                {
                    command.Main = tmp;
                }
                // Sub is read only when at least four characters exist, so a three-character
                // string sets Main and leaves Sub at -1.
                if (3 < commandStr.Length)
                {
                    if (int.TryParse(commandStr.Substring(2, 2), out tmp))
                    {
                        command.Sub = tmp;
                    }
                    // Exactly four characters gives empty parameters rather than null, so IsError
                    // and the other prefix checks can read them.
                    command.Parameters = (4 < commandStr.Length) ? commandStr.Substring(4) : string.Empty;
                }
            }
            return command;
        }
    }
}

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Tags a Define.DeviceTypes member with its EspAmpLinkType. The tag is read back through
    /// GetType.
    /// </summary>
    public class EspAmpLinkTypeAttribute : System.Attribute
    {
        public EspAmpLinkType Type { get; private set; }

        public EspAmpLinkTypeAttribute(EspAmpLinkType type)
        {
            Type = type;
        }

        /// <summary>
        /// Looks up the enum field by the member's name and returns the Type of the first attribute
        /// found. Members without the attribute give EspAmpLinkType.None.
        /// </summary>
        public static EspAmpLinkType GetType(Define.DeviceTypes type)
        {
            // GetField works from the member name, so the value passed in must be a named member
            // of the enum.
            FieldInfo fi = typeof(Define.DeviceTypes).GetField(type.ToString());
            object[] attributes = fi.GetCustomAttributes(typeof(EspAmpLinkTypeAttribute), true);
            if (attributes.Length > 0)
            {
                EspAmpLinkTypeAttribute attribute = attributes[0] as EspAmpLinkTypeAttribute;
                return attribute.Type;
            }
            return EspAmpLinkType.None;
        }
    }

    /// <summary>
    /// Tags a device type with the file extension of its firmware.
    /// </summary>
    public class FirmwareFileExtensionAttribute : System.Attribute
    {
        public string Extension { get; private set; }

        public FirmwareFileExtensionAttribute(string extension)
        {
            Extension = extension;
        }

        /// <summary>
        /// Returns the tagged extension. ".frm" is passed to General.EnumHelper as the fallback for
        /// untagged device types.
        /// </summary>
        static public string Get(Define.DeviceTypes type)
        {
            string extension;
            General.EnumHelper<Define.DeviceTypes>.ValueFrom<FirmwareFileExtensionAttribute, string> (type, a => a.Extension, ".frm", out extension);
            return extension;
        }
    }

    /// <summary>
    /// Tags a device type with a firmware file name prefix.
    /// </summary>
    public class FirmwareFilePrefixAttribute : System.Attribute
    {
        public string Prefix { get; private set; }

        public FirmwareFilePrefixAttribute(string prefix)
        {
            Prefix = prefix;
        }

        /// <summary>
        /// Returns the result of General.EnumHelper.ValueFrom and passes the prefix out, with an
        /// empty string as the fallback.
        /// </summary>
        static public bool Get(Define.DeviceTypes type, out string prefix)
        {
            return General.EnumHelper<Define.DeviceTypes>.ValueFrom<FirmwareFilePrefixAttribute, string> (type, a => a.Prefix, string.Empty, out prefix);
        }
    }

    /// <summary>
    /// A marker with no data: only its presence on a member carries meaning.
    /// </summary>
    public class IsEspAttribute : System.Attribute
    {
        public IsEspAttribute()
        {
        }
    }

	/// <summary>
	/// A marker with no data, like IsEspAttribute.
	/// </summary>
	public class IsInfernoAttribute : System.Attribute
	{
		public IsInfernoAttribute()
		{
		}
	}

    /// <summary>
    /// A marker with no data, like IsEspAttribute.
    /// </summary>
    public class IsLegacyEndpointAttribute : System.Attribute
    {
        public IsLegacyEndpointAttribute()
        {
        }
    }
}
