/*
 * Holds text details about a DSP's digital audio card: network identity, mode, versions, Dante
 * domain, DDM status and product data. An instance is filled either by parsing a device reply made
 * of semicolon-separated KEY=VALUE assignments, or by copying from the owner's Dante card object.
 * Setters are private, so an instance does not change after its factory returns. Both factories
 * print the result to the console before returning it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Net
{
    public class DigitalCardInfo
    {
        /// <summary>
        /// Every string starts empty, so keys missing from a parsed reply read as "" rather than
        /// null.
        /// </summary>
        private DigitalCardInfo()
        {
            SoftwareVersion = "";
            MacAddress = "";
            IpAddress = "";
            FirmwareVersion = "";
            Mode = "";
            Name = "";
            Model = "";
            DanteDomainUuid = "";
            DanteDomainName = "";
            DdmConnectionStatus = "";
            ProductVersion = "";
            ProductId = "";
        }

        /// <summary>
        /// The early returns for a null message or null parameters give an instance with only
        /// OwnerDSP set, and no log is printed on those paths.
        /// </summary>
        public static DigitalCardInfo Parse(ActionMessage recvMessage, Nodes.NetworkNode ownerDSP)
        {
            DigitalCardInfo info = new DigitalCardInfo();
            info.OwnerDSP = ownerDSP;

            if (recvMessage == null)
            {
                return info;
            }

            if (recvMessage.Command == null || recvMessage.Command.Parameters == null)
            {
                return info;
            }

            string line = recvMessage.Command.Parameters;
            line = line.Replace("\r\n", "");
            line = line.Replace("\n", "");

            // Captures the non-empty text between each pair of double quotes. That text is the
            // quoted value, which may contain ';' and would otherwise be broken apart by the split
            // below.
            string pattern = "\"([^\"]+)\"";

            MatchCollection matchCollection = Regex.Matches(line, pattern);

            // Each ';' inside quotes becomes a backslash so the split keeps the quoted value
            // whole. For example, NAME="A;B";IP=x becomes NAME="A\B";IP=x, which splits into two
            // assignments.
            for (int i = 0; i < matchCollection.Count; i++)
            {
                string subString = matchCollection[i].Groups[1].ToString();
                string resultString = subString.Replace(";", @"\");
                line = line.Replace(subString, resultString);
            }

            var assignmentTokens = line.Split(';');

            foreach (string tok in assignmentTokens)
            {
                var paramTokens = tok.Split('=');

                if (paramTokens.Length == 2)
                {
                    // Only quoted values are restored: the quotes are removed and each backslash
                    // turns back into ';', so "A\B" becomes A;B. A value holding a second '='
                    // never gets here, because its token fails the length-2 check.
                    if (paramTokens[1].Contains("\""))
                    {
                        paramTokens[1] = paramTokens[1].Replace("\"", string.Empty);
                        paramTokens[1] = paramTokens[1].Replace("\\", ";");
                    }

                    // Keys are compared exactly and case-sensitively. Unknown keys are ignored,
                    // and a repeated key overwrites the earlier value.
                    if (paramTokens[0] == "MAC")
                    {
                        info.MacAddress = paramTokens[1];
                    }
                    else if (paramTokens[0] == "IP")
                    {
                        info.IpAddress = paramTokens[1];
                    }
                    else if (paramTokens[0] == "NAME")
                    {
                        info.Name = paramTokens[1];
                    }
                    else if (paramTokens[0] == "MODE")
                    {
                        info.Mode = paramTokens[1];
                    }
                    else if (paramTokens[0] == "MODEL")
                    {
                        info.Model = paramTokens[1];
                    }
                    else if (paramTokens[0] == "FVER")
                    {
                        info.FirmwareVersion = paramTokens[1];
                    }
                    else if (paramTokens[0] == "SVER")
                    {
                        info.SoftwareVersion = paramTokens[1];
                    }
                    else if (paramTokens[0] == "UUID")
                    {
                        info.DanteDomainUuid = paramTokens[1];
                    }
                    else if (paramTokens[0] == "DOMAIN")
                    {
                        info.DanteDomainName = paramTokens[1];
                    }
                    else if (paramTokens[0] == "DDM")
                    {
                        info.DdmConnectionStatus = paramTokens[1];
                    }
                    else if (paramTokens[0] == "MANFVER")
                    {
                        info.ProductVersion = paramTokens[1];
                    }
                    else if (paramTokens[0] == "MANFID")
                    {
                        info.ProductId = paramTokens[1];
                    }
                }
            }

            info.ShowDigitalCardInfoLog();

            return info;
        }

        /// <summary>
        /// Returns null, not an empty instance, when the owner has no Dante card or the card has no
        /// Dante data. ProductId is never assigned on this path, so it stays "".
        /// </summary>
        public static DigitalCardInfo SetDigitalCardInfo(Nodes.NetworkNode ownerDSP)
        {
            ExpansionCards.ExpansionCard dcard = ownerDSP.GetDanteCard();
            if (dcard == null || dcard.DanteInfo == null)
            {
                return null;
            }

            Net.Dante.DanteDevice danteDev = dcard.DanteInfo;
            DigitalCardInfo info = new DigitalCardInfo()
            {
                OwnerDSP = ownerDSP,
                MacAddress = danteDev.MacAddress,
                IpAddress = danteDev.PrimaryIPAddress,
                Name = danteDev.DeviceName
            };

            // A primary interface that uses DHCP is reported as "SWITCHED"; otherwise the mode is
            // "STATIC".
            info.Mode = danteDev.PrimaryUsesDHCP ? "SWITCHED" : "STATIC";
            info.Model = danteDev.ModuleModel;
            info.FirmwareVersion = danteDev.ModuleFirmwareVersion;
            info.SoftwareVersion = danteDev.ModuleSoftwareVersion;
            info.DanteDomainUuid = ownerDSP.CurrentDanteDomainUuid;
            info.DanteDomainName = ownerDSP.CurrentDanteDomainName;
            info.DdmConnectionStatus = ownerDSP.DdmConnectionStatus.ToString();
            info.ProductVersion = danteDev.DeviceProductVersion;
            info.ShowDigitalCardInfoLog();

            return info;
        }

        /// <summary>
        /// Writes one line per field to standard output, framed by two marker lines, as a
        /// diagnostic trace of what was filled in.
        /// </summary>
        private void ShowDigitalCardInfoLog()
        {
            Console.WriteLine("----- DigitalCardInfo -----");
            Console.WriteLine("info.MacAddress -> " + this.MacAddress);
            Console.WriteLine("info.IpAddress -> " + this.IpAddress);
            Console.WriteLine("info.Name -> " + this.Name);
            Console.WriteLine("info.Mode -> " + this.Mode);
            Console.WriteLine("info.Model -> " + this.Model);
            Console.WriteLine("info.FirmwareVersion -> " + this.FirmwareVersion);
            Console.WriteLine("info.SoftwareVersion -> " + this.SoftwareVersion);
            Console.WriteLine("info.DanteDomainUuid -> " + this.DanteDomainUuid);
            Console.WriteLine("info.DanteDomainName -> " + this.DanteDomainName);
            Console.WriteLine("info.DdmConnectionStatus -> " + this.DdmConnectionStatus);
            Console.WriteLine("info.ProductVersion -> " + this.ProductVersion);
            Console.WriteLine("info.ProductId -> " + this.ProductId);
            Console.WriteLine("---------------------------");
        }

        /// <summary>
        /// The device this card information was built for; both factories set it.
        /// </summary>
        public Nodes.NetworkNode OwnerDSP { get; private set; }
        public string MacAddress { get; private set; }
        public string IpAddress { get; private set; }
        public string Name { get; private set; }
        public string Model { get; private set; }
        public string Mode { get; private set; }
        public string SoftwareVersion { get; private set; }
        public string FirmwareVersion { get; private set; }
        public string DanteDomainUuid { get; private set; }
        public string DanteDomainName { get; private set; }
        public string DdmConnectionStatus { get; private set; }
        public string ProductVersion { get; private set; }
        public string ProductId { get; private set; }
    }
}
