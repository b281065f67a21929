/*
 * Groups the project's networked nodes by IPv4 subnet and supplies the address arithmetic that
 * decides which subnet a node belongs to. The single instance is created lazily and subscribes to
 * IDEForm's node-added, node-removed and new-project events. Each added node is filed under a
 * NetworkAddress, found by its computed broadcast address or created on demand. Two dictionaries
 * hold the subnet-to-members and member-to-subnet directions, and they are updated together.
 * Changes raise DirtyFlag, and SerializeNetList clears it after producing one subnet's netlist
 * text. The calculation methods take a dotted-quad string and a prefix length and split the
 * address into whole prefix octets, one partially masked octet walked bit by bit from 128
 * downward, and trailing host octets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Obtained only through Instance, because the constructor is private. The one object stays
    /// referenced by the static field for the rest of the run, including after Destruct.
    /// </summary>
    public class GatewayManager
    {
        #region Data Members

        /// <summary>
        /// Maps each subnet to the AbstractNode objects in it. Every NetworkAddress made by
        /// AddNewAddress gets an entry here with an empty ArrayList, which RegisterNode and
        /// OnSubnetChanged append to. An entry is not removed when its list becomes empty; only
        /// RemoveAddress, ClearTables and FreeTables drop entries.
        /// </summary>
        protected Dictionary<NetworkAddress, ArrayList> GatewayToDeviceListDictionary;
        /// <summary>
        /// Reverse map from node to subnet, kept in step with the lists above. A value can be null:
        /// RemoveAddress keeps the node as a key but nulls its subnet, which is why
        /// SerializeNetList(AbstractNode) guards for null. The key order here is also the numbering
        /// order used by PushNetlistIDs.
        /// </summary>
        protected Dictionary<AbstractNode, NetworkAddress> DeviceToGatewayDictionary;

        /// <summary>
        /// Backing field for Instance; it is assigned once, on first access, and nothing shown
        /// clears it.
        /// </summary>
        static GatewayManager instance;
        /// <summary>
        /// The seed is the current tick count cast to int, so each run yields different test
        /// addresses. Only the UnitTest helpers draw from this generator.
        /// </summary>
        Random random = new Random((int)DateTime.Now.Ticks);                // Unit Test Helper: Random
        
        /// <summary>
        /// True only while OnGatewayChanged writes a gateway onto a subnet's members. If those
        /// writes raise the handler again, it returns at once instead of starting another pass.
        /// </summary>
        bool updateInProgress;                                              // Required to handle Gateway Address logic

        #endregion

        #region Ctors

        /// <summary>
        /// DirtyFlag starts false because empty tables have nothing to serialize. Init builds the
        /// dictionaries before it subscribes to any event, so a node event cannot arrive before the
        /// tables exist.
        /// </summary>
        private GatewayManager()
        {
            DirtyFlag = false;

            Init();
        }

        #endregion

        #region Public Gateway Interface

        /// <summary>
        /// Contract a node meets to appear in a netlist. SerializeNetList reads IPAddress and
        /// NetlistID, and PushNetlistIDs writes NetlistID. RegisterNode reads IPAddress and
        /// GatewayMask and subscribes to IPAddressChanged. OnGatewayChanged writes Gateway to every
        /// citizen member of a subnet.
        /// </summary>
        public interface INetListCitizen
        {
            event EventHandler IPAddressChanged;

            string IPAddress { get; }
            string Gateway { get; set; }
            int GatewayMask { get; }
            int NetlistID { set; get; }
        }

        /// <summary>
        /// Creates the manager on the first read. That first read runs the constructor, which
        /// subscribes to IDEForm.Instance events, so it must happen after IDEForm.Instance can be
        /// reached.
        /// </summary>
        public static GatewayManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GatewayManager();
                }

                return instance;
            }
        }

        #endregion

        #region Initialization / Destruction

        /// <summary>
        /// Tables come first and event subscriptions second, so a NetworkedNodeAdded delivered to
        /// OnNodeAdded always finds both dictionaries allocated.
        /// </summary>
        private void Init()
        {
            InitializeTables();
            InitializeProjectEvents();
            InitializeNodeEvents();
        }

        /// <summary>
        /// Tears down in order: ClearTables empties both maps and sets DirtyFlag, FreeTables nulls
        /// them, and then all three IDEForm subscriptions are removed. Afterwards every member that
        /// reads the tables would dereference null, while Instance still returns this same object.
        /// Nothing that touches the tables should therefore be called after Destruct.
        /// </summary>
        public virtual void Destruct()
        {
            ClearTables();
            FreeTables();
            UnregisterNodeEvents();
            IDEForm.Instance.ProjectFileNew -= OnProjectFileNew;
        }

        /// <summary>
        /// Allocates fresh, empty maps. The shown code calls this only from Init, so it runs once
        /// per manager.
        /// </summary>
        protected void InitializeTables()
        {
            GatewayToDeviceListDictionary = new Dictionary<NetworkAddress, ArrayList>();
            DeviceToGatewayDictionary = new Dictionary<AbstractNode, NetworkAddress>();
        }

        /// <summary>
        /// Empties both maps in one step so they cannot disagree. It raises DirtyFlag because any
        /// netlist built earlier no longer matches the tables. It is used by OnProjectFileNew and
        /// Destruct.
        /// </summary>
        protected void ClearTables()
        {
            GatewayToDeviceListDictionary.Clear();
            DeviceToGatewayDictionary.Clear();
            DirtyFlag = true;
        }

        protected void FreeTables()
        {
            GatewayToDeviceListDictionary = null;
            DeviceToGatewayDictionary = null;
        }

        protected void InitializeNodeEvents()
        {
            // unregister to protect against double registration
            IDEForm.Instance.NetworkedNodeAdded -= OnNodeAdded;
            IDEForm.Instance.NetworkedNodeRemoved -= OnNodeRemoved;

            // OnProjectFileNew calls this method again for every new project. The removals above
            // run first, and removing a handler that is not subscribed does nothing, so each
            // handler stays subscribed exactly once.
            IDEForm.Instance.NetworkedNodeAdded += OnNodeAdded;
            IDEForm.Instance.NetworkedNodeRemoved += OnNodeRemoved;
        }

        protected void UnregisterNodeEvents()
        {
            IDEForm.Instance.NetworkedNodeAdded -= OnNodeAdded;
            IDEForm.Instance.NetworkedNodeRemoved -= OnNodeRemoved;
        }

        protected void InitializeProjectEvents()
        {
            // unregister to protect against double registration
            IDEForm.Instance.ProjectFileNew -= OnProjectFileNew;

            // This assumes that the Project's settings (subnet,gateway) are established prior to project creation.
            IDEForm.Instance.ProjectFileNew += OnProjectFileNew;
        }

        #endregion

        #region Netlist Interface

        /// <summary>
        /// Raised by RegisterNode, OnNodeRemoved, OnSubnetChanged, OnGatewayChanged,
        /// OnProjectAddressChanged, OnIPAddressChanged and ClearTables. It is cleared only by a
        /// SerializeNetList call that returns text. One flag covers all subnets, so serializing any
        /// single subnet clears it, even if another subnet also changed.
        /// </summary>
        public bool DirtyFlag { get; private set; }

        /// <summary>
        /// Serializes the whole subnet this node belongs to, so the result holds every member of
        /// that subnet, not only this node. It returns an empty string for an unregistered node or
        /// one whose subnet RemoveAddress nulled. The ContainsKey test must come first, because the
        /// indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        public string SerializeNetList(AbstractNode node)
        {
            if (!DeviceToGatewayDictionary.ContainsKey(node) || DeviceToGatewayDictionary[node] == null)
            {
                return string.Empty;
            }

            return SerializeNetList(DeviceToGatewayDictionary[node]);
        }

        public string SerializeNetList(NetworkAddress networkAddress)
        {
            if (!GatewayToDeviceListDictionary.ContainsKey(networkAddress))
            {
                return string.Empty;
            }

            ArrayList al = GatewayToDeviceListDictionary[networkAddress];

            // An unknown or empty subnet returns here before DirtyFlag is touched, so the flag
            // keeps whatever value it had.
            if (al.Count == 0)
            {
                return string.Empty;
            }

            string netlist = "";
            string myIpAddress = "";
            int myNetlistID = -1;
            string betweenComp = "\r\n";
            int numComps = al.Count;

            for (int i = 0; i < numComps; i++)
            {
                INetListCitizen citizen = al[i] as INetListCitizen;

                if (citizen != null)
                {
                    myIpAddress = citizen.IPAddress;
                    myNetlistID = citizen.NetlistID;

                    // The doubled braces in the interpolated string emit literal braces around the
                    // ID and address pair.
                    netlist = $"{netlist}{{{myNetlistID},{myIpAddress}}};";

                    // The separator is written after every entry except the one at the last list
                    // position.
                    if (i + 1 != numComps)
                    {
                        netlist += betweenComp;
                    }
                }
            }

            // Every path that returns text passes through this line, so a non-empty result always
            // means the netlist is now current.
            DirtyFlag = false;

            return netlist;
        }

        /// <summary>
        /// Returns the citizen's NetlistID, or -1 for a node that does not implement
        /// INetListCitizen. The -1 lets callers tell "no ID" apart from the positive IDs that
        /// PushNetlistIDs assigns.
        /// </summary>
        public int GetDeviceID(AbstractNode node)
        {
            // Gonzo, Frank and SmartNode do not have a NetlistID
            INetListCitizen citizen = node as INetListCitizen;

            if (citizen != null)
            {
                return citizen.NetlistID;
            }

            return -1;
        }

        /// <summary>
        /// Numbers citizens 1, 2, 3 and onward across all subnets, in the key order of
        /// DeviceToGatewayDictionary, so IDs are unique project-wide rather than per subnet.
        /// Non-citizens are skipped without using up a number: keys citizen, Frank, citizen receive
        /// IDs 1 and 2. Nodes whose subnet was nulled are still numbered. The method does not raise
        /// DirtyFlag.
        /// </summary>
        public void PushNetlistIDs()
        {
            int nodeId = 0;

            foreach (AbstractNode node in DeviceToGatewayDictionary.Keys)
            {
                INetListCitizen citizen = node as INetListCitizen;

                if (citizen != null)
                {
                    citizen.NetlistID = ++nodeId;
                }
            }
        }

        #endregion

        #region Gateway Calculations

        /// <summary>
        /// Counts how many subnets the partially masked octet is split into. The loop strips whole
        /// octets, leaving prefixSize mod 8 for non-negative input, and the result is 2 to that
        /// power. Examples: /26 goes 26, 18, 10, 2 and gives 4 subnets; /20 leaves 4 and gives 16;
        /// any multiple of 8 gives 1.
        /// </summary>
        public int GetNumAvailableSubnets(int prefixSize)
        {
            // Normalize prefix size to 0, 8, 16 or 24
            for (; prefixSize >= 8; prefixSize -= 8);

            return (int)Math.Pow(2, prefixSize);
        }

        /// <summary>
        /// Reports which of the GetNumAvailableSubnets slices of the partial octet the address
        /// falls in. It reads the top (prefixSize mod 8) bits of that octet as a binary number.
        /// Prefixes of exactly 8, 16 or 24 return 0, as does any prefix with a single subnet, such
        /// as /32.
        /// </summary>
        public int GetSubnetIndex(int prefixSize, string ipAddress)
        {
            int subnetIndex = 0;

            if (prefixSize == 24 || prefixSize == 16 || prefixSize == 8)
            {
                return subnetIndex;
            }

            if (GetNumAvailableSubnets(prefixSize) == 1)
            {
                return subnetIndex;
            }

            string[] octets = ipAddress.Split('.');
            int thisOctet = 0;

            // Each whole prefix octet moves the index one octet to the right, so thisOctet ends on
            // the partially masked octet. For /26 it stops at index 3 with 2 bits left.
            for (; prefixSize >= 8; prefixSize -= 8)
            {
                thisOctet++;
            }

            // A non-numeric octet leaves addressLocation at 0 through TryParse, which gives subnet
            // index 0.
            int.TryParse(octets[thisOctet], out int addressLocation);

            int bitValue = 128;
            for (int i = 0; i < prefixSize; i++)
            {
                subnetIndex *= 2;

                if (addressLocation >= bitValue)
                {
                    addressLocation -= bitValue;
                    subnetIndex++;
                }

                bitValue = bitValue / 2;
            }

            return subnetIndex;
        }

        /*
                    Part 1: Initializing Octet Array for computed IP address.
                        1) Prefix Octets are inialized to the known prefix values.
                        2) Remaining octets are initialized to zero.
                    
                    Part 2: Computing AddressLocation's octets
                        1) Prefix Octets are associated with a '0' octet.
                        2) Looping from leftmost '0' octet to rightmost '0' octet as needed.
                        3) The '0' octets may have '1's set along the way.
                        4) When Bit-Size of remaining octets is needed, use that to inials the octet and exit

            */
        public string GetIPAddressFromAddressIndex(int prefixSize, string ipAddress, int addressIndex)
        {
            // Rebuilds a full address from a network prefix and a host index counted from the
            // start of the subnet; GetAddressIndex performs the opposite step. Whole prefix octets
            // are copied from ipAddress. The partial octet combines prefix bits from ipAddress
            // with the index's bits. Lower octets are the index written in base 256.
            string[] prefixOctets = ipAddress.Split('.');
            string[] resultOctets = new string[4];

            int prefixIndex = 0;
            // remainder is consumed from the most significant host octet downward. Each non-final
            // octet takes remainder / 256^(3 - octet) and subtracts that part before the next
            // octet is computed.
            int remainder = addressIndex;

            // ------------------------------
            // Part 1
            // ------------------------------
            while (prefixSize >= 8)                         //  Init for each 8 bits of Prefix
            {
                resultOctets[prefixIndex] = prefixOctets[prefixIndex];
                prefixSize -= 8;
                prefixIndex++;
            }

            // -------------------------------------
            // Part 2
            // -------------------------------------

            while (prefixIndex < 4)
            {
                int thisOctet = remainder;

                if (prefixIndex < 3)                        // We are not at the final octet yet so do the math as needed
                {
                    // Example, /16 with index 300: at octet 2 the factor is 256, so the octet gets
                    // 1 and 44 remains for octet 3, giving a.b.1.44. Below /8 the factor reaches
                    // 256^3, which still fits in an int.
                    int factor = (int)(Math.Pow(256, 3 - prefixIndex));
                    thisOctet = (thisOctet / factor);
                    remainder -= thisOctet * factor;
                }

                if (prefixSize > 0)                         // Is this the first octet that is not fully defined by the prefix?
                {
                    int addLoc = int.Parse(prefixOctets[prefixIndex]);
                    int octetValue = 0;
                    int powerResult = 128;

                    for (int i = 1; i <= 8; i++)                // Begin assigning each bit in this octet
                    {
                        if (prefixSize >= i)                    // Prefix Bits - use prefix
                        {
                            if (addLoc >= powerResult)
                            {
                                addLoc -= powerResult;
                                octetValue += powerResult;
                            }
                        }
                        else                                    // Address Bits - use Address Index Bits
                        {
                            if (thisOctet >= powerResult)
                            {
                                thisOctet -= powerResult;
                                octetValue += powerResult;
                            }
                        }

                        powerResult /= 2;                       // Compute next power of 2
                    }

                    resultOctets[prefixIndex++] = octetValue.ToString();
                    prefixSize = 0;                        // Done with Prefix
                }
                else
                {
                    // Octets after the partial one take the index part computed above unchanged,
                    // because prefixSize is already 0 there.
                    resultOctets[prefixIndex++] = thisOctet.ToString();
                }
            }
            
            string subIpAddress = resultOctets[0] + "." + resultOctets[1] + "." + resultOctets[2] + "." + resultOctets[3];

            return subIpAddress;
        }

        public int GetAddressIndex(int prefixSize, string ipAddress)
        {
            int octetIndex = 0;
            int addressBits = prefixSize;
            string[] octets = ipAddress.Split('.');

            if (octets.Count() < 4)
            {
                return 0;
            }

            while (addressBits >= 8)                                    // Find the first * (Non-Prefix) Octet.
            {
                octetIndex++;
                addressBits -= 8;
            }

            int bitValue = 128;
            int addLoc;
            int.TryParse(octets[octetIndex], out addLoc);

            // Only subtracts prefix bits and never adds them, so after the loop addLoc holds just
            // the host bits of the partial octet.
            for (int i = 0; i < addressBits; i++)                      // Find the remainder of the address of the * (Non-Prefix) Octet
            {
                if (addLoc >= bitValue)
                {
                    addLoc -= bitValue;
                }
                bitValue = bitValue / 2;
            }

            int subnetIndex = addLoc;                                  // addLoc is the Host Address, so save it as the Subnet Index
            octetIndex++;

            while (octetIndex < 4)                                     // Translate the remaining Octets to form the Host Address
            {
                int.TryParse(octets[octetIndex++], out int nextOctet);
                
                subnetIndex = (subnetIndex * 256) + nextOctet;
            }

            return subnetIndex;
        }

        /// <summary>
        /// Counts usable hosts per subnet: the address block below the whole prefix octets, divided
        /// among the partial octet's subnets, minus the network and broadcast addresses. Examples:
        /// /26 gives 256 / 4 − 2 = 62; /20 gives 65536 / 16 − 2 = 4094; /16 gives 65536 − 2 =
        /// 65534. Prefix 0 returns −1.
        /// </summary>
        public long GetNumUniqueAddressesPerSubnet(int prefixSize)
        {
            if (prefixSize == 0)
            {
                return -1;
            }

            int numSubnets = GetNumAvailableSubnets(prefixSize);

            if (prefixSize >= 24)
            {
                return ((256 / numSubnets) - 2L);
            }
            else if (prefixSize >= 16)
            {
                return ((256 * 256  / numSubnets) - 2L);
            }
            else if (prefixSize >= 8)
            {
                return ((256 * 256 * 256 / numSubnets) - 2L);
            }
            else
            {
                // Below /8 the whole block is 2^32, which does not fit in an int. This branch
                // therefore divides first and multiplies in long: /4 gives (256 / 16) × 16777216 −
                // 2.
                return (((256L / numSubnets) * 256L * 256L * 256L) - 2L);
            }
        }

        /// <summary>
        /// Returns the member count of a subnet. A NetworkAddress that is not a key returns 0,
        /// including one already passed to RemoveAddress.
        /// </summary>
        public int GetNumDevicesInNetwork(NetworkAddress newtorkAddress)
        {
            if (!GatewayToDeviceListDictionary.ContainsKey(newtorkAddress))
            {
                return 0;
            }

            return GatewayToDeviceListDictionary[newtorkAddress].Count;
        }

        public string GetPrefixAddress(int prefixSize, string ipAddress)
        {
            string[] ipOctets = ipAddress.Split('.');
            string[] prefixOctets = new string[4];
            int thisOctet = 0;

            while (prefixSize >= 8)
            {
                prefixOctets[thisOctet] = ipOctets[thisOctet];
                prefixSize -= 8;
                thisOctet++;
            }

            if (prefixSize > 0)
            {
                // Get the first octet
                int.TryParse(ipOctets[thisOctet], out int thisAddress);

                int thisPrefixOctet = 0;
                int powerResult = 128;
                for (int i = 1; i <= prefixSize; i++)
                {
                    if (thisAddress >= powerResult)
                    {
                        thisAddress = (thisAddress - powerResult);
                        thisPrefixOctet += powerResult;
                    }

                    powerResult = powerResult / 2;
                }

                prefixOctets[thisOctet] = thisPrefixOctet.ToString();
                thisOctet++;
            }

            while (thisOctet < 4)
            {
                prefixOctets[thisOctet++] = "0";
            }

            return prefixOctets[0] + "." + prefixOctets[1] + "." + prefixOctets[2] + "." + prefixOctets[3];
        }
        
        public string GetPrefixAddress(int prefixSize, string prefixAddress, int subnetIndex)
        {
            string subnetOctets = GetSubnetIndexOctets(prefixSize, subnetIndex);
            string[] prefixOctets = prefixAddress.Split('.');
            string broadCastAddress = "";
            int thisOctet = 0;

            while (prefixSize >= 8)
            {
                broadCastAddress = $"{broadCastAddress}{prefixOctets[thisOctet]}.";
                prefixSize -= 8;
                thisOctet++;
            }

            return broadCastAddress + subnetOctets;
        }

        public string GetBroadcastAddress(int prefixSize, string ipAddress)
        {
            string[] ipOctets = ipAddress.Split('.');
            string[] prefixOctets = new string[4];
            int thisOctet = 0;

            while (prefixSize >= 8)                                     // Completely set each prefix octet
            {
                prefixOctets[thisOctet] = ipOctets[thisOctet];
                prefixSize -= 8;
                thisOctet++;
            }

            if (prefixSize > 0)                                         // Assign remaining address bits for this octet
            {
                // Address bit remainders
                int.TryParse(ipOctets[thisOctet], out int thisAddress);

                // Address bits to enable/disable
                int thisPrefixOctet = 0;
                int powerResult = 128;
                for (int i = 1; i <= 8; i++)
                {
                    if (prefixSize >= i)                            // Prefix Bits - copy from supplied ip address
                    {
                        if (thisAddress >= powerResult)
                        {
                            thisAddress = (thisAddress - powerResult);
                            thisPrefixOctet += powerResult;
                        }
                    }
                    else                                            // Address Bits - Set to 1
                    {
                        thisPrefixOctet += powerResult;
                    }

                    powerResult = powerResult / 2;                  // Compute next power of 2
                }

                prefixOctets[thisOctet] = thisPrefixOctet.ToString();
                thisOctet++;
            }

            while (thisOctet < 4)                                           // Assign remaining '255' octets
            {
                prefixOctets[thisOctet++] = "255";
            }
            
            return prefixOctets[0] + "." + prefixOctets[1] + "." + prefixOctets[2] + "." + prefixOctets[3];
        }

        public string GetBroadcastAddress(int prefixSize, string prefixAddress, int subnetIndex)
        {
            string[] prefixOctets = prefixAddress.Split('.');
            string[] broadCastOctets = new string[4];
            int thisOctet = 0;

            while (prefixSize >= 8)                                     // Completely set each prefix octet
            {
                broadCastOctets[thisOctet] = prefixOctets[thisOctet];
                prefixSize -= 8;
                thisOctet++;
            }

            if (prefixSize > 0)                                         // Assign remaining address bits for this octet
            {
                // Address bit remainders
                int.TryParse(prefixOctets[thisOctet], out int thisAddress);

                // Address bits to enable/disable
                int thisPrefixOctet = 0;
                int powerResult = 128;
                for (int i = 1; i <= 8; i++)
                {
                    if (prefixSize >= i)                                // Prefix Bits - copy from supplied ip address
                    {
                        if (thisAddress >= powerResult)
                        {
                            thisAddress = (thisAddress - powerResult);
                            thisPrefixOctet += powerResult;
                        }
                    }
                    else                                                // Address Bits - Set to 1
                    {
                        thisPrefixOctet += powerResult;
                    }

                    powerResult = powerResult / 2;                      // Compute next power of 2
                }

                broadCastOctets[thisOctet] = thisPrefixOctet.ToString();
                thisOctet++;
            }

            while (thisOctet < 4)                                       // Assign remaining '255' octets
            {
                broadCastOctets[thisOctet++] = "255";
            }

            return broadCastOctets[0] + "." + broadCastOctets[1] + "." + broadCastOctets[2] + "." + broadCastOctets[3];
        }

        public string GetMaskAddress(int prefixSize)
        {
            string maskAddress = "";
            int thisOctet = 0;

            while (prefixSize >= 8)
            {
                maskAddress += "255";

                if (thisOctet < 3)
                {
                    maskAddress += ".";
                }

                prefixSize -= 8;
                thisOctet++;
            }

            if (prefixSize > 0)
            {
                int powerResult = 128;
                int subMask = powerResult;

                // Starting from 128, each further prefix bit adds the next lower power of two.
                // With 4 bits the sum is 128 + 64 + 32 + 16 = 240.
                for (; prefixSize > 1; prefixSize--)
                {
                    powerResult /= 2;
                    subMask += powerResult;    
                }

                thisOctet++;
                maskAddress += subMask;

                if (thisOctet < 4)
                {
                    maskAddress += ".";
                }
            }

            // Every zero octet except the last gets a trailing dot, and the last one is added by
            // the next loop. For prefixes 0 to 32 the string therefore always has four parts.
            while (thisOctet < 3)
            {
                maskAddress += "0.";
                thisOctet++;
            }

            while (thisOctet < 4)
            {
                maskAddress += "0";
                thisOctet++;
            }

            return maskAddress;
        }

        public int GetMaskFromAddress(string address)
        {
            int maskAddress = 0;

            string[] addressOctets = address.Split('.');

            if (addressOctets.Length != 4)
            {
                return 0;
            }

            bool zeroReached = false;
            for (int i = 0; i < 4; i++)
            {
                int octet;

                // A non-numeric octet ends the scan and returns the bits counted so far. For
                // example, 255.255.x.0 returns 16.
                if (!int.TryParse(addressOctets[i], out octet))
                {
                    return maskAddress;
                }

                if (zeroReached)
                {
                    if (octet != 0)
                    {
                        return 0;
                    }
                }
                else 
                { 
                    bool valid = false;

                    // Any value other than 255, even a valid partial one, closes the mask, so only
                    // zeros may follow it.
                    if (octet != 255)
                    {
                        zeroReached = true;
                    }

                    switch (octet)
                    {
                        case 0:
                            {
                                valid = true;
                                break;
                            }
                        case 128:
                            {
                                maskAddress += 1;
                                valid = true;
                                break;
                            }
                        case 192:
                            {
                                maskAddress += 2;
                                valid = true;
                                break;
                            }
                        case 224:
                            {
                                maskAddress += 3;
                                valid = true;
                                break;
                            }
                        case 240:
                            {
                                maskAddress += 4;
                                valid = true;
                                break;
                            }
                        case 248:
                            {
                                maskAddress += 5;
                                valid = true;
                                break;
                            }
                        case 252:
                            {
                                maskAddress += 6;
                                valid = true;
                                break;
                            }
                        case 254:
                            {
                                maskAddress += 7;
                                valid = true;
                                break;
                            }
                        case 255:
                            {
                                maskAddress += 8;
                                valid = true;
                                break;
                            }
                    }

                    if (!valid)
                    {
                        return 0;
                    }
                }
            }

            return maskAddress;
        }

        public int GetPotentialMaskFromBroadcastAddress(string broadcastAddress)
        {
            // Start as a /32
            int potentialMask = 32;
            string[] addressOctets = broadcastAddress.Split('.');
            int currentOctet = 0;
            for (int i = 3; i > 0; i--)
            {
                if (addressOctets[i] == "255")
                {
                    potentialMask -= 8;
                }
                else
                {
                    int.TryParse(addressOctets[i], out currentOctet);
                    break;
                }
            }

            byte addressHalf = (byte)currentOctet;

            int loopVal = 1;
            byte loopBit = (byte)loopVal;
            // loopBit walks 1, 2, 4 and on to 128. At 256 the byte cast wraps to 0, which ends the
            // loop, so at most 8 is subtracted here.
            while ((addressHalf & loopBit) != 0)
            {
                potentialMask -= 1;
                loopVal *= 2;
                loopBit = (byte)loopVal;
            }

            return potentialMask;
        }

        private void unit_test_GetPotentialMaskFromBroadcastAddress()
        {
            for (int prefixSize = 8; prefixSize <= 30; prefixSize++)
            {
                string brdcst = GetBroadcastAddress(prefixSize, "0.0.0.0");
                var mask = GetPotentialMaskFromBroadcastAddress(brdcst);
                if (mask != prefixSize)
                    Console.WriteLine("FAIL");
            }
        }

        public string GetGatewayAddress(int prefixSize, string ipAddress)
        {
            string[] octets = ipAddress.Split('.');
            string[] segments = new string[4];
            int thisOctet = 0;

            while (prefixSize >= 8)
            {
                segments[thisOctet] = octets[thisOctet];
                prefixSize -= 8;
                thisOctet++;
            }

            if (prefixSize > 0)
            {
                // Get the first octet
                int thisAddress, thisNum;
                int.TryParse(octets[thisOctet], out thisAddress);

                thisNum = 0;
                int powerResult = 128;
                for (int i = 1; i <= prefixSize; i++)
                {
                    if (thisAddress >= powerResult)
                    {
                        thisAddress = (thisAddress - powerResult);
                        thisNum += powerResult;
                    }

                    powerResult = powerResult / 2;
                }

                segments[thisOctet] = thisNum.ToString();
                thisOctet++;
            }

            while (thisOctet < 4)
            {
                segments[thisOctet++] = "0";
            }

            int addLoc;
            int.TryParse(segments[3], out addLoc);

            if (addLoc < 255)
            {
                addLoc++;
                segments[3] = addLoc.ToString();
            }

            return segments[0] + "." + segments[1] + "." + segments[2] + "." + segments[3];
        }

        public string GetGatewayAddress(int prefixSize, string prefixAddress, int subnetIndex)
        {
            string[] octets = prefixAddress.Split('.');
            string[] segments = new string[4];
            int thisOctet = 0;

            while (prefixSize >= 8)
            {
                segments[thisOctet] = octets[thisOctet];
                prefixSize -= 8;
                thisOctet++;
            }

            if (prefixSize > 0)
            {
                var octetValue = (int)(subnetIndex * Math.Pow(2, (8 - prefixSize)));
                segments[thisOctet] = octetValue.ToString();
                thisOctet++;
            }

            while (thisOctet < 4)
            {
                segments[thisOctet++] = "0";
            }

            int.TryParse(segments[3], out int addLoc);

            if (addLoc < 255)
            {
                addLoc++;
                segments[3] = addLoc.ToString();
            }
            
            return segments[0] + "." + segments[1] + "." + segments[2] + "." + segments[3];
        }

        public bool InSubnetRange(int prefixSize, string prefixAddress, string targetAddress)
        {
            // Is the Target Within our Subnet Range?
            string brdCastAddress = GetBroadcastAddress(prefixSize, prefixAddress);
            string gateWay = GetGatewayAddress(prefixSize, prefixAddress);

            Utility.ConvertIpToLong(targetAddress, out var targetVal);
            Utility.ConvertIpToLong(brdCastAddress, out var broadcastVal);

            if (targetVal >= broadcastVal)
            {
                return false;
            }

            Utility.ConvertIpToLong(gateWay, out var gatewayVal);
            
            return targetVal >= gatewayVal;
        }

        public string GetVisibleID(string IPAddress, int prefixSize)
        {
            string[] octets = IPAddress.Split('.');
            
            if (prefixSize >= 24)
            {
                return octets[3];
            }
            
            if (prefixSize >= 16)
            {
                return octets[2] + "." + octets[3];
            }
            
            if (prefixSize >= 8)
            {
                return octets[1] + "." + octets[2] + "." + octets[3];
            }

            return IPAddress;
        }

        /// <summary>
        /// Finds the subnet containing ipAddress, or creates one. Lookup goes by broadcast address,
        /// so two addresses of one subnet resolve to the same NetworkAddress as long as its
        /// BroadcastAddress property yields the string GetBroadcastAddress builds. A new entry
        /// stores the address it was created from as NetworkAddressPrefix and the broadcast string
        /// as NetworkAddressAlias.
        /// </summary>
        public NetworkAddress GetNetworkAddress(string ipAddress, int prefixSize)
        {
            string broadcastAddress = GetBroadcastAddress(prefixSize, ipAddress);

            NetworkAddress gatewayAddress = LocateInTable(broadcastAddress);

            if (gatewayAddress == null)
            {
                gatewayAddress = AddNewAddress();
                gatewayAddress.GatewayMask = prefixSize;
                gatewayAddress.NetworkAddressPrefix = ipAddress;
                gatewayAddress.NetworkAddressAlias = broadcastAddress;
            }

            return gatewayAddress;
        }

        /// <summary>
        /// Creates a subnet together with its empty member list. The object becomes a key before
        /// any caller holds it, so the indexers in RegisterNode and OnSubnetChanged find its list.
        /// Dictionary.Add throws ArgumentException if an equal key is already present.
        /// </summary>
        public NetworkAddress AddNewAddress()
        {
            var gatewayAddress = new NetworkAddress();
            GatewayToDeviceListDictionary.Add(gatewayAddress, new ArrayList());

            return gatewayAddress;
        }

        /// <summary>
        /// Drops a subnet but keeps its members registered. Each member's entry in
        /// DeviceToGatewayDictionary is set to null rather than removed, so later lookups see the
        /// node as known but unallocated. An unknown address is ignored.
        /// </summary>
        public void RemoveAddress(NetworkAddress addressToRemove)
        {
            if (!GatewayToDeviceListDictionary.ContainsKey(addressToRemove))
            {
                return;
            }

            ArrayList list = GatewayToDeviceListDictionary[addressToRemove];

            NetworkAddress unallocated = null;
            // The loop enumerates this subnet's own list and only writes values of the other
            // dictionary, so the collection being enumerated is not modified.
            foreach (AbstractNode node in list)
            {
                if (DeviceToGatewayDictionary.ContainsKey(node))
                {
                    DeviceToGatewayDictionary[node] = unallocated;
                }
            }

            GatewayToDeviceListDictionary.Remove(addressToRemove);
        }

        /// <summary>
        /// Returns a snapshot array of subnets in dictionary key order. Its positions match those
        /// used by GetNetworkAddress(int), GetSubnetIndex(NetworkAddress) and subnetDisplayList as
        /// long as the table is not changed between calls.
        /// </summary>
        public NetworkAddress[] GetNetworkAddressList()
        {
            var networkAddressList = new NetworkAddress[GatewayToDeviceListDictionary.Count];

            int counter = 0;
            foreach (NetworkAddress networkAddress in GatewayToDeviceListDictionary.Keys)
            {
                networkAddressList[counter++] = networkAddress;
            }

            return networkAddressList;
        }

        /// <summary>
        /// Searches the subnets one by one, comparing BroadcastAddress with ordinal string Equals.
        /// A null result is GetNetworkAddress's signal to create a new subnet.
        /// </summary>
        private NetworkAddress LocateInTable(string broadcastAddress)
        {
            return GatewayToDeviceListDictionary.Keys.FirstOrDefault(
                networkAddress => networkAddress.BroadcastAddress.Equals(broadcastAddress));
        }

        public string CreateSubnetEntry(NetworkAddress address)
        {
            return (address.NetworkAddressAlias + " : " + "{" + address.GatewayMask + "} [" + address.NetworkAddressPrefix + "]");
        }

        /// <summary>
        /// Returns one CreateSubnetEntry line per subnet, in the same order as
        /// GetNetworkAddressList, so a selected list position maps back through
        /// GetNetworkAddress(int).
        /// </summary>
        public string[] subnetDisplayList()
        {
            string[] subnetList = new string[GatewayToDeviceListDictionary.Count];

            int count = 0;
            foreach (NetworkAddress networkAddress in GatewayToDeviceListDictionary.Keys)
            {
                // Create compound line entry
                subnetList[count++] = CreateSubnetEntry(networkAddress);
            }

            return subnetList;
        }

        /// <summary>
        /// Returns the subnet of a registered node. It returns null both for an unregistered node
        /// and for one whose subnet was removed.
        /// </summary>
        public NetworkAddress GetNetworkAddress(AbstractNode node)
        {
            if (!DeviceToGatewayDictionary.ContainsKey(node))
            {
                return null;
            }

            return DeviceToGatewayDictionary[node];
        }

        /// <summary>
        /// Returns the subnet at a position in key order, or null outside 0 to Count − 1. The
        /// lambda increments count on each key it is asked about, so the predicate holds exactly
        /// for the index-th key. Index 2, for example, matches the third key, when count is still
        /// 2.
        /// </summary>
        public NetworkAddress GetNetworkAddress(int index)
        {
            if (index < 0)
            {
                return null;
            }

            if (index >= GatewayToDeviceListDictionary.Count)
            {
                return null;
            }

            var count = 0;
            return GatewayToDeviceListDictionary.Keys.FirstOrDefault(address => count++ == index);
        }

        /// <summary>
        /// Returns the position of a subnet in key order, matched with ==, or −1 if it is absent.
        /// It is the counterpart of GetNetworkAddress(int).
        /// </summary>
        public int GetSubnetIndex(NetworkAddress address)
        {
            var count = 0;

            foreach (NetworkAddress subnet in GatewayToDeviceListDictionary.Keys)
            {
                if (subnet == address)
                    return count;
                count++;
            }

            return -1;
        }

        #endregion

        #region Event Helpers

        // The Gateway Addresses for each node is inherited from the project settings at node instantiation
        private void OnProjectFileOpened(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A new project starts with no subnets. Both tables are emptied, which also raises
        /// DirtyFlag, and the node events are subscribed again through InitializeNodeEvents.
        /// </summary>
        private void OnProjectFileNew(object sender, EventArgs e)
        {
            ClearTables();
            InitializeNodeEvents();
        }

        private void OnNodeAdded(object sender, GraphDocEventArgs args)
        {
            RegisterNode(args.Node);
        }

        /// <summary>
        /// Files a node under the subnet of its address. Skipped nodes are: Gonzo nodes that are
        /// not networked, AVTransceiver, and anything that is not an INetListCitizen, Frank or
        /// SmartNode. The citizen test comes first, so a Frank or SmartNode that also implements
        /// INetListCitizen is read through the interface. Registering the same node twice appends
        /// it to the list again, and then DeviceToGatewayDictionary.Add throws ArgumentException.
        /// </summary>
        public void RegisterNode(object nodeToRegister)
        {
            if (nodeToRegister is Gonzo && !(nodeToRegister as Gonzo).IsNetworked)
            {
                // ignore unowned AABBs and other devices such as ESP's 
                return;
            }

            string address;
            int mask;

            AbstractNode abstractNode = null;

            INetListCitizen citizen = nodeToRegister as INetListCitizen;
            if (citizen != null)
            {
                abstractNode = nodeToRegister as AbstractNode;

                address = citizen.IPAddress;
                mask = citizen.GatewayMask;

                // The address-change subscription only raises DirtyFlag in OnIPAddressChanged. The
                // node stays in the subnet it was filed under here.
                citizen.IPAddressChanged += OnIPAddressChanged;
            }
            else if (nodeToRegister is Frank)
            {
                abstractNode = nodeToRegister as AbstractNode;

                address = (abstractNode as Frank).IPAddress;
                mask = (abstractNode as Frank).GatewayMask;

                (abstractNode as Frank).IPAddressChanged += OnIPAddressChanged;
            }
            else if (nodeToRegister is SmartNode)
            {
                abstractNode = nodeToRegister as AbstractNode;

                if (abstractNode is AVTransceiver)
                {
                    return;  // AVT has two network interfaces so we track subnets via the NetworkNode TempoNode not AVT
                }

                // A SmartNode's subnet is taken from DanteIpAddress.
                address = (abstractNode as SmartNode).DanteIpAddress;
                mask = (abstractNode as SmartNode).GatewayMask;

                (abstractNode as SmartNode).IPAddressChanged += OnIPAddressChanged;
            }
            else
            {
                return;
            }

            // The list append and the map insert happen together, so both directions describe the
            // same membership.
            NetworkAddress gatewayInfo = GetNetworkAddress(address, mask);

            GatewayToDeviceListDictionary[gatewayInfo].Add(abstractNode);
            DeviceToGatewayDictionary.Add(abstractNode, gatewayInfo);

            DirtyFlag = true;
        }

        /// <summary>
        /// Undoes RegisterNode for the same node kinds. It unsubscribes IPAddressChanged, removes
        /// the node from the reverse map and from its subnet's list, and raises DirtyFlag even if
        /// nothing was removed. The subnet entry stays even when its list becomes empty. A node
        /// whose subnet was nulled is only dropped from the reverse map.
        /// </summary>
        private void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            AbstractNode node;

            INetListCitizen citizen = args.Node as INetListCitizen;
            if (citizen != null)
            {
                node = args.Node;

                citizen.IPAddressChanged -= OnIPAddressChanged;
            }
            else if (args.Node is Frank)
            {
                node = args.Node;

                (node as Frank).IPAddressChanged -= OnIPAddressChanged;
            }
            else if (args.Node is SmartNode)
            {
                node = args.Node;

                (node as SmartNode).IPAddressChanged -= OnIPAddressChanged;
            }
            else
            {
                return;
            }

            NetworkAddress gatewayInfo = null;

            if (DeviceToGatewayDictionary.ContainsKey(node))
            {
                gatewayInfo = DeviceToGatewayDictionary[node];
                DeviceToGatewayDictionary.Remove(node);
            }

            // Removing an absent handler with -= and removing a missing item with ArrayList.Remove
            // both do nothing, so an unregistered node passes through without error.
            if (gatewayInfo != null && GatewayToDeviceListDictionary.ContainsKey(gatewayInfo))
            {
                GatewayToDeviceListDictionary[gatewayInfo].Remove(node);
            }

            DirtyFlag = true;
        }

        /// <summary>
        /// Any address change only marks the netlist as stale; subnet membership is not recomputed
        /// here.
        /// </summary>
        private void OnIPAddressChanged(object sender, EventArgs e)
        {
            DirtyFlag = true;
        }

        /// <summary>
        /// Spreads one member's gateway across its whole subnet. It stores the gateway on the
        /// NetworkAddress and writes it to every citizen member, including the sender. The finally
        /// block clears updateInProgress even when a setter throws; otherwise every later gateway
        /// change would return early.
        /// </summary>
        private void OnGatewayChanged(object sender, EventArgs e)
        {
            // If we're updating devices due to the CreateNewSubnetForNode() handler...

            if (updateInProgress)
            {
                return;
            }

            string gateway = "";
            int prefixSize;

            AbstractNode node = sender as AbstractNode;
            getGatewayInfo(node, out gateway, out prefixSize);

            if (!DeviceToGatewayDictionary.ContainsKey(node))
            {
                return;
            }

            NetworkAddress networkAddress = DeviceToGatewayDictionary[node];
            networkAddress.GatewayAddress = gateway;

            ArrayList list = GatewayToDeviceListDictionary[networkAddress];

            // The guard is set only after the lookups succeed, so an unknown node never leaves it
            // stuck at true.
            updateInProgress = true;

            try
            {
                foreach (AbstractNode nextNode in list)
                {
                    INetListCitizen citizen = nextNode as INetListCitizen;
                    if (citizen != null)
                    {
                        citizen.Gateway = gateway;
                    }
                }
            }
            finally
            {
                updateInProgress = false;
                DirtyFlag = true;
            }
        }

        /// <summary>
        /// Moves a node to the subnet derived from its Gateway and GatewayMask. The node leaves its
        /// old member list, GetNetworkAddress finds or creates the target subnet from the gateway
        /// address, and both maps are updated. The old NetworkAddress stays in the table even when
        /// it is now empty. A non-citizen sender gets an empty gateway and prefix 0 from
        /// getGatewayInfo.
        /// </summary>
        private void OnSubnetChanged(object sender, EventArgs e)
        {
            string gateway;
            int prefixSize;
            NetworkAddress oldNetworkAddress = null;

            AbstractNode node = sender as AbstractNode;
            getGatewayInfo(node, out gateway, out prefixSize);

            // Clean out old mappings

            if (DeviceToGatewayDictionary.ContainsKey(node))
            {
                oldNetworkAddress = DeviceToGatewayDictionary[node];
            }

            if (oldNetworkAddress != null)
            {
                if (GatewayToDeviceListDictionary.ContainsKey(oldNetworkAddress))
                {
                    GatewayToDeviceListDictionary[oldNetworkAddress].Remove(node);
                }
            }

            // Add new mappings
            NetworkAddress networkAddress = GetNetworkAddress(gateway, prefixSize);

            // The reverse map is written through its indexer, which inserts or overwrites. This
            // line therefore works whether or not the node was registered before.
            GatewayToDeviceListDictionary[networkAddress].Add(node);
            DeviceToGatewayDictionary[node] = networkAddress;


            DirtyFlag = true;
        }

        // This is the handler that will support tabbed AddressPatcher changes
        public void OnProjectAddressChanged(NetworkAddress myNewtorkAddress, string networkAddressPrefix)
        {
            // Re-addresses one subnet's members against a new network prefix in two passes. The
            // first pass keeps in-range addresses and records their host indexes. The second pass
            // gives every other device a free index under networkAddressPrefix. An unknown subnet,
            // or one with no members, returns without changing anything.
            if (!GatewayToDeviceListDictionary.ContainsKey(myNewtorkAddress))
            {
                return;
            }

            // The subnet's mask and gateway are applied to members as they stand; only the network
            // prefix passed in is new.
            int oldPrefix = myNewtorkAddress.GatewayMask;
            string oldPrefixAddress = myNewtorkAddress.NetworkAddressPrefix;
            string oldGatewayAddress = myNewtorkAddress.GatewayAddress;

            ArrayList list = GatewayToDeviceListDictionary[myNewtorkAddress];
            if (list.Count == 0)
            {
                return;
            }

            // Step 1: Update Nodes, Gauds and Hosts. Devices whose IP address does not match the new subnet are discarded. Other devices keep track of their addresses.
            ArrayList discardList = new ArrayList();
            // Collects every host index already claimed in this subnet. AddressIndex converts to
            // and from int, so the list holds boxed ints, and ArrayList.Contains compares them by
            // value.
            ArrayList addresseeList = new ArrayList();

            foreach (AbstractNode node in list)                     
            {
                VersionedNetworkDevice connectedDevice = node as VersionedNetworkDevice;
                if (connectedDevice != null)
                {
                    var deviceIpAddress = connectedDevice.IPAddress;
                    var deviceAddressIndex = connectedDevice.AddressIndex;

                    // A device already inside the old range keeps its address. Only its mask and
                    // gateway are aligned with the subnet's, and its index is reserved.
                    if (InSubnetRange(oldPrefix, oldPrefixAddress, deviceIpAddress))
                    {
                        if (connectedDevice.GatewayMask != oldPrefix)
                        {
                            connectedDevice.GatewayMask = oldPrefix;
                        }

                        if (connectedDevice.Gateway != oldGatewayAddress)
                        {
                            connectedDevice.Gateway = oldGatewayAddress;
                        }

                        if (connectedDevice.Gateway != oldGatewayAddress)
                        {
                            connectedDevice.Gateway = oldGatewayAddress;
                        }

                        addresseeList.Add(deviceAddressIndex);       // Record the address we have confirmed

                        connectedDevice.UpdateBottomStatus();
                    }
                    else
                    {
                        discardList.Add(node);
                    }

                    // Collapse in Subnet Index/Networked Default Devices                   
                    // Check CobraNet Gateway
                    NetworkNode myNetworkNode = connectedDevice as NetworkNode;
                    // A NetworkNode that is not a Gonzo, and not an ESP for which IsRedline or
                    // IsInferno is true, may carry a CobraNet card with its own IP. The card's
                    // address is checked against the same range, and it either reserves its index
                    // or is queued for re-addressing.
                    if (myNetworkNode != null && !(node is Gonzo) && !((node as ESP).IsRedline() || (node as ESP).IsInferno()))
                    {
                        DigitalStream cobantet = myNetworkNode.GetCobranetCard();
                        
                        if (cobantet != null)
                        {
                            deviceIpAddress = cobantet.GetProperty("cobraNetIpAddress").GetValue().ToString();
                            if (InSubnetRange(oldPrefix, oldPrefixAddress, deviceIpAddress))
                            {
                                deviceAddressIndex = GetAddressIndex(oldPrefix, deviceIpAddress);

                                addresseeList.Add(deviceAddressIndex);       // Record the address we have confirmed
                            }
                            else
                            {
                                // The card itself, a DigitalStream, is queued, which is why the
                                // second pass has a DigitalStream branch.
                                discardList.Add(cobantet);
                            }
                        }
                    }
                }
                else if (node is SmartNode)
                {
                    // SmartNode members go through the same range check, using DanteIpAddress in
                    // place of IPAddress.
                    SmartNode sn = node as SmartNode;
                    if (sn != null)
                    {
                        var dIpAdd = sn.DanteIpAddress;
                        var addrIndex = sn.AddressIndex;
                        if (InSubnetRange(oldPrefix, oldPrefixAddress, dIpAdd))
                        {
                            if (sn.GatewayMask != oldPrefix)
                            {
                                sn.GatewayMask = oldPrefix;
                            }

                            if (sn.Gateway != oldGatewayAddress)
                            {
                                sn.Gateway = oldGatewayAddress;
                            }

                            if (sn.Gateway != oldGatewayAddress)
                            {
                                sn.Gateway = oldGatewayAddress;
                            }

                            addresseeList.Add(addrIndex);       // Record the address we have confirmed

                            sn.UpdateBottomStatus();
                        }
                        else
                        {
                            discardList.Add(node);
                        }
                    }
                }
            }

            // Step 2: Reassign devices in discardList now that addresseeList has been compiled
            
            int nextAddr = 1;   // Autoaddressing Index
            // Highest usable index for the old prefix, for example 254 for /24 or 62 for /26.
            int max = (int)GetNumUniqueAddressesPerSubnet(oldPrefix);
            int thisAddress;
            string networkAdd;
            foreach (AbstractNode node in discardList)
            {
                VersionedNetworkDevice connectedDevice = node as VersionedNetworkDevice;
                if (connectedDevice != null)
                {
                    thisAddress = connectedDevice.AddressIndex;
                    
                    // A queued device keeps its previous index when that index is within range and
                    // unclaimed; otherwise it takes the lowest free index from nextAddr upward.
                    // Example, /24 with 1, 2 and 5 claimed: a device holding 2 receives 3, and
                    // nextAddr becomes 4. If no index is free, the device's own index stays in
                    // thisAddress.
                    if (thisAddress > max || addresseeList.Contains(thisAddress))
                    {
                        for (int i = nextAddr; i <= max; i++)
                        {
                            if (!addresseeList.Contains(i))
                            {
                                nextAddr = (i + 1);
                                thisAddress = i;
                                break;
                            }
                        }
                    }

                    networkAdd = GetIPAddressFromAddressIndex(oldPrefix, networkAddressPrefix, thisAddress);
                    addresseeList.Add(thisAddress);

                    if (connectedDevice.GatewayMask != oldPrefix)
                    {
                        connectedDevice.GatewayMask = oldPrefix;
                    }

                    connectedDevice.IPAddress = networkAdd;
                }
                else if (node is DigitalStream)
                {
                    // AutoAssign CobraNet IP Address 
                    thisAddress = 0;
                    // A CobraNet card does not try to keep an index of its own. It takes the next
                    // free index, and thisAddress stays 0 if none is free.
                    for (int i = nextAddr; i <= max; i++)
                    {
                        if (!addresseeList.Contains(i))
                        {
                            nextAddr = (i + 1);
                            thisAddress = i;
                            break;
                        }
                    }

                    networkAdd = GetIPAddressFromAddressIndex(oldPrefix, networkAddressPrefix, thisAddress);
                    addresseeList.Add(thisAddress);

                    ((node as DigitalStream).GetProperty("cobraNetIpAddress")).SetValue(networkAdd);
                }
                else if (node is SmartNode)
                {
                    SmartNode sn = node as SmartNode;
                    if (sn != null)
                    {
                        thisAddress = sn.AddressIndex;

                        if (thisAddress > max || addresseeList.Contains(thisAddress))
                        {
                            for (int i = nextAddr; i <= max; i++)
                            {
                                if (!addresseeList.Contains(i))
                                {
                                    nextAddr = (i + 1);
                                    thisAddress = i;
                                    break;
                                }
                            }
                        }

                        networkAdd = GetIPAddressFromAddressIndex(oldPrefix, networkAddressPrefix, thisAddress);
                        addresseeList.Add(thisAddress);

                        if (sn.GatewayMask != oldPrefix)
                        {
                            sn.GatewayMask = oldPrefix;
                        }
                        // The SmartNode receives its new address through DanteIpAddress.
                        sn.DanteIpAddress = networkAdd;
                    }
                }
            }

            // Raised once after both passes, because any member's address may have changed.
            DirtyFlag = true;
        }

        /// <summary>
        /// Reads the gateway and mask of a citizen node. Any other node, or null, yields an empty
        /// gateway and prefix 0.
        /// </summary>
        private void getGatewayInfo(AbstractNode node, out string gateway, out int prefixSize)
        {
            gateway = "";
            prefixSize = 0;

            INetListCitizen citizen = node as INetListCitizen;
            if (citizen != null)
            {
                gateway = citizen.Gateway;
                prefixSize = citizen.GatewayMask;
            }
        }

        #endregion

        #region Debug functions

        /// <summary>
        /// Prints both tables to the console. It lists every registered node with its subnet alias,
        /// then every subnet with its member count and members.
        /// </summary>
        public void DumpTables()
        {
            NetworkAddress gateway = null;
            int count = DeviceToGatewayDictionary.Count;

            Console.WriteLine("\nDeviceToGatewayDictionary [" + count + "]\n");

            foreach (AbstractNode node in DeviceToGatewayDictionary.Keys)
            {
                gateway = DeviceToGatewayDictionary[node];
                Console.WriteLine("   " + node.NodeID + " : " + node.LabelString + " : { Alias=" + gateway.NetworkAddressAlias + " }");
            }

            count = GatewayToDeviceListDictionary.Count;
            Console.WriteLine("\nGatewayToDeviceListDictionary [" + count + "]\n");
            foreach (NetworkAddress address in GatewayToDeviceListDictionary.Keys)
            {
                ArrayList list = GatewayToDeviceListDictionary[address];
                Console.WriteLine("  Alias=" + address.NetworkAddressAlias + " : [ " + list.Count + " ]");

                foreach (AbstractNode node in list)
                {
                    Console.WriteLine("    {" + node.NodeID + " : " + node.LabelString + "}");
                }
            }
        }

        /// <summary>
        /// Prints subnet indexes for prefixes 0 to 2 over the octet values 15, 31 and on up to 239.
        /// It passes the bare octet as the address, so that octet is the partial one.
        /// </summary>
        private void UnitTest_GetSubnetIndex()
        {
            Console.WriteLine("\nUnitTest_GetSubnetIndex");

            for (int i = 0; i < 3; i++)                                     // i = Prefix Masf Size
            {
                for (int j = 1; j < 16; j++)                                // j = First Hextet
                {
                    int testOctetVal = (j * 16) - 1;                        // Let octetVal take on the values: 15, 31, 47, 107, ..... , 255 
                    string testOctet = testOctetVal.ToString();

                    int subIndex = GetSubnetIndex(i, testOctet);

                    Console.WriteLine("Mask Size = " + i + " ; octet = " + testOctet + "; Subnet Index = " + subIndex);
                }
            }
        }

        /// <summary>
        /// Prints GetNumAvailableSubnets for each prefix from /16 to /31.
        /// </summary>
        private void UnitTest_GetNumAvailableSubnets()
        {
            Console.WriteLine("\nUnitTest_GetNumAvailableSubnets");

            for (int maskSize = 16; maskSize < 32; maskSize++)
            {
                int numSubs = GetNumAvailableSubnets(maskSize);

                Console.WriteLine("Mask Size = [" + maskSize + "] ; AvailableSubnets = {" + numSubs + " }");
            }
        }

        /// <summary>
        /// Prints the usable addresses per subnet for each prefix from /16 to /31.
        /// </summary>
        private void UnitTest_GetNumUniqueAddressesPerSubnet()
        {
            Console.WriteLine("\nUnitTest_GetNumUniqueAddressesPerSubnet");

            for (int maskSize = 16; maskSize < 32; maskSize++)
            {
                int numAddresses = (int)GetNumUniqueAddressesPerSubnet(maskSize);
                
                Console.WriteLine("Mask Size = [" + maskSize + "] ; Unique Addresses per Subnet = {" + numAddresses + " }");
            }
        }

        /// <summary>
        /// For each prefix from /16 to /31, builds a random prefix address whose host octets are
        /// zero. It then prints the broadcast address of every subnet when there are at most 8, or
        /// of 8 randomly chosen subnet indexes otherwise.
        /// </summary>
        private void UnitTest_GetBroadcastAddress()
        {
            Console.WriteLine("\nUnitTest_GetBroadcastAddress");

            for (int maskSize = 16; maskSize < 32; maskSize++)                                      // Loop over Masks
            {
                // Build a Prefix Address
                string[] prefixList;
                string prefixAddress;
                if (maskSize >= 24)
                {
                    prefixAddress = ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + ".0";
                }
                else
                {
                    prefixAddress = ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + ".0.0";
                }

                prefixList = prefixAddress.Split('.');

                int numSubnets = GetNumAvailableSubnets(maskSize);                                  // Loop over Subnets with random output if > 10 subnets
                int numAddresses = (int)GetNumUniqueAddressesPerSubnet(maskSize);
                Console.WriteLine("Mask Size = " + maskSize + "; Available Subnets = " + numSubnets + "; Addresses per Subnet = " + numAddresses);

                if (numSubnets <= 8)
                {
                    for (int j = 0; j < numSubnets; j++)
                    {
                        // GetSubnetIndexOctets supplies one trailing octet for /24 and above and
                        // two below /24, matching how many octets of prefixList are joined in
                        // front of it.
                        string newOctet = GetSubnetIndexOctets(maskSize, j);
                        string subNetAddress;
                        if (maskSize >= 24)
                        {
                            subNetAddress = prefixList[0] + "." + prefixList[1] + "." + prefixList[2] + "." + newOctet;
                        }
                        else
                        {
                            subNetAddress = prefixList[0] + "." + prefixList[1] + "." + newOctet;
                        }
                        string brdCast = GetBroadcastAddress(maskSize, subNetAddress, j);

                        Console.WriteLine("Prefix Address = {" + subNetAddress + "}; Subnet Index = " + j + "; Broadcast Address = {" + brdCast + "}");
                    }
                }
                else
                {
                    for (int j = 0; j < 8; j++)
                    {
                        int subnetIndex = (UInt16)random.Next(0, numSubnets - 1);
                        string newOctet = GetSubnetIndexOctets(maskSize, subnetIndex);
                        string subNetAddress;
                        if (maskSize >= 24)
                        {
                            subNetAddress = prefixList[0] + "." + prefixList[1] + "." + prefixList[2] + "." + newOctet;
                        }
                        else
                        {
                            subNetAddress = prefixList[0] + "." + prefixList[1] + "." + newOctet;
                        }

                        string brdCast = GetBroadcastAddress(maskSize, subNetAddress, subnetIndex);

                        Console.WriteLine("Prefix Address = {" + subNetAddress + "}; Subnet Index = " + subnetIndex + "; Broadcast Address = {" + brdCast + "}");
                    }
                }

                Console.WriteLine();
            }
        }

        /// <summary>
        /// Follows the same steps as UnitTest_GetBroadcastAddress, but prints GetGatewayAddress for
        /// each chosen subnet index under the random prefix.
        /// </summary>
        private void UnitTest_GetGatewayAddress()
        {
            Console.WriteLine("\nUnitTest_GetGatewayAddress");

            for (int maskSize = 16; maskSize < 32; maskSize++)                                      // Loop over Masks
            {
                // Build a Prefix Address
                string prefixAddress;

                if (maskSize >= 24)
                {
                    prefixAddress = ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + ".0";
                }
                else
                {
                    prefixAddress = ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + ".0.0";
                }

                int numSubnets = GetNumAvailableSubnets(maskSize);                                  // Loop over Subnets with random output if > 10 subnets
                int numAddresses = (int)GetNumUniqueAddressesPerSubnet(maskSize);
                Console.WriteLine("Mask Size = " + maskSize + "; Available Subnets = " + numSubnets + "; Addresses per Subnet = " + numAddresses);

                if (numSubnets <= 8)
                {
                    for (int j = 0; j < numSubnets; j++)
                    {
                        string gwAddress = GetGatewayAddress(maskSize, prefixAddress, j);
                        Console.WriteLine("Prefix Address = {" + prefixAddress + "}; Subnet Index = " + j + "; Gateway Address = {" + gwAddress + "}");
                    }
                }
                else
                {
                    for (int j = 0; j < 8; j++)
                    {
                        int subnetIndex = (UInt16)random.Next(0, numSubnets - 1);
                        string gwAddress = GetGatewayAddress(maskSize, prefixAddress, subnetIndex);
                        Console.WriteLine("Mask Size = [" + maskSize + "] ; Prefix Address = {" + prefixAddress + "}; Subnet Index = " + subnetIndex + "; Gateway Address = {" + gwAddress + "}");
                    }
                }

                Console.WriteLine();
            }
        }

        /// <summary>
        /// For 100 random addresses with prefixes from 16 to 29, prints the subnet count, hosts per
        /// subnet, broadcast address, gateway address and subnet index.
        /// </summary>
        private void UnitTest_SubnetID()
        {
            int cases = 100;
            int subIndex = 0;
            int potNumSubs = 0;
            int potNumAddrs = 0;
            string brdCast = "";
            string gwAddress = "";
            Console.WriteLine("\n\nUnitTest_SubnetID:");
            for (int i = 0; i < cases; i++)
            {
                string deviceIP = ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255));
                int maskSize = ((UInt16)random.Next(16, 30));
                potNumSubs = GetNumAvailableSubnets(maskSize);
                potNumAddrs = (int)GetNumUniqueAddressesPerSubnet(maskSize);

                Console.WriteLine("\n[" + (i + 1) + "]  {" + deviceIP + " /" + maskSize + " }");
                Console.WriteLine("   Available Subnets = " + potNumSubs);
                Console.WriteLine("   Unique Addresses per Subnet = " + potNumAddrs);

                brdCast = GetBroadcastAddress(maskSize, deviceIP);
                Console.WriteLine("   Broadcast Address = " + brdCast);

                gwAddress = GetGatewayAddress(maskSize, deviceIP);
                Console.WriteLine("   Gateway Address = " + gwAddress);

                subIndex = GetSubnetIndex(maskSize, deviceIP);
                Console.WriteLine("   Subnet Index = " + subIndex);
            }
        }

        /// <summary>
        /// Checks GetVisibleID on 100 random addresses with prefixes from 4 to 31. The number of
        /// dot-separated parts must be 1 for /24 and above, 2 for /16, 3 for /8 and 4 below that.
        /// </summary>
        private void UnitTest_VisibleID()
        {
            int cases = 100;
            int failCounter = 0;

            Console.WriteLine("\n\nUnitTest_VisibleID:");
            for (int i = 0; i < cases; i++)
            {
                string deviceIP = ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255)) + "." + ((UInt16)random.Next(0, 255));
                int prefixSize = ((UInt16)random.Next(4, 32));
                
                string visibleID = GetVisibleID(deviceIP, prefixSize);
                
                int octets = visibleID.Split('.').Length;
                int octetTest = prefixSize >= 24 ? 1 : prefixSize >= 16 ? 2 : prefixSize >= 8 ? 3 : 4;
                
                if(octets != octetTest)
                {
                    Console.WriteLine("[" + (i + 1) + "] FAIL: {" + deviceIP + " /" + prefixSize + " } = " + visibleID);
                    failCounter++;
                }
                else
                {
                    Console.WriteLine("[" + (i + 1) + "] PASS: {" + deviceIP + " /" + prefixSize + " } = " + visibleID);
                }
            }

            if (failCounter == 0)
            {
                Console.WriteLine("\n\n UnitTest_VisibleID Passed");
            }
            else
            {
                Console.WriteLine("\n\n UnitTest_VisibleID Failed");
            }
        }

        /// <summary>
        /// Sends fixed dotted strings through Utility.ConvertIpToLong and back, then fixed numbers
        /// through Utility.ConvertLongToIp and back, printing pass or FAIL for each round trip.
        /// </summary>
        private void UnitTest_ConvertLongIPRoundTrip()
        {
            string[] reps =
            {
                "0.0.0.0",
                "0.0.0.1",
                "0.0.0.255",
                "0.0.10.0",
                "0.0.10.1",
                "0.0.255.255",
                "0.10.0.0",
                "0.10.0.1",
                "0.255.255.255",
                "192.168.0.160",
                "192.168.0.0",
                "192.168.0.255",
                "255.255.255.255",
                "255.255.255.254",
                "255.255.255.0",
                "192.0.0.0",
                "192.0.0.300",
                "300.0.0.0"
            };

            ulong[] vals =
            {
                4294967294,
                5033164800,
                9999999,
                8888888,
                7777777,
                6666666,
                5555555,
                4444444,
                3333333,
                2222222,
                1111111,
                1,
                0,
                255
            };

            Console.WriteLine("\n UnitTest_ConvertLongIPRoundTrip\n");
            bool res;
            string str;
            ulong val;

            for (int i = 0; i < reps.Length; i++)
            {
                ulong big;
                Utility.ConvertIpToLong(reps[i], out big);
                Utility.ConvertLongToIp(big, out str);
                res = str.Equals(reps[i]);
                Console.WriteLine("ConvertIPToLong: IP = " + reps[i] + "; value = " + big);
                
                if (res)
                {
                    Console.WriteLine(" pass:    roundtrip: ConvertLongToIP: IP = " + str);
                }
                else
                {
                    Console.WriteLine(" FAIL:    roundtrip: ConvertLongToIP: IP = " + str);
                }
            }

            Console.WriteLine();

            for (int i = 0; i < vals.Length; i++)
            {
                string big;
                Utility.ConvertLongToIp(vals[i], out big);
                Utility.ConvertIpToLong(big, out val);
                res = val == vals[i];
                Console.WriteLine("ConvertLongToIP: Value = " + vals[i] + "; IP = " + big);
                if (res)
                {
                    Console.WriteLine(" pass:    roundtrip: ConvertIPToLong: Value = " + val);
                }
                else
                {
                    Console.WriteLine(" FAIL:    roundtrip: ConvertIPToLong: Value = " + val);
                }
            }
        }

        /// <summary>
        /// Checks that GetMaskFromAddress reverses GetMaskAddress for every prefix from 0 to 31,
        /// printing PASS or FAIL for each prefix.
        /// </summary>
        private void UnitTest_GetMaskFromAddress()
        {
            int maskSize = 0;
            string mask = "";
            int failCounter = 0;
            for (int i = 0; i < 32; i++)
            {
                mask = GetMaskAddress(i);
                maskSize = GetMaskFromAddress(mask);

                if (maskSize != i)
                {
                    Console.WriteLine("[" + (i + 1) + "] FAIL: {" + mask + " /" + maskSize + " } != " + i);
                    failCounter++;
                }
                else
                {
                    Console.WriteLine("[" + (i + 1) + "] PASS: {" + mask + " /" + maskSize + " } = " + i);
                }
            }
        }

        /// <summary>
        /// Spot-checks GetMaskFromAddress. Valid masks must give their prefix length, and octets
        /// such as 253, 251 or 127 must give 0. The first mismatch returns false.
        /// </summary>
        private bool UnitTest_GetMaskAddress()
        {

            if (GetMaskFromAddress("255.255.255.254") != 31)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.255.252") != 30)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.255.128") != 25)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.254.0") != 23)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.252.0") != 22)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.128.0") != 17)
            {
                return false;
            }

            // failers
            if (GetMaskFromAddress("255.255.255.253") != 0)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.255.251") != 0)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.255.127") != 0)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.253.0") != 0)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.251.0") != 0)
            {
                return false;
            }

            if (GetMaskFromAddress("255.255.127.0") != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes subnetIndex, shifted above the 32 − prefixSize host bits, as the octets those
        /// bits span. Octets are produced least significant first, each new one prepended with a
        /// dot. Examples: /20 with index 1 gives 4096, written as 0 and then 16, so "16.0"; /26
        /// with index 3 gives "192". The octet count is the host bit count divided by 8, rounded
        /// up.
        /// </summary>
        private string GetSubnetIndexOctets(int prefixSize, int subnetIndex)
        {
            int zeroBits = 32 - prefixSize;
            int pow2 = (int)(subnetIndex * Math.Pow(2, zeroBits));

            int segment;
            int remainder;

            string subnetOctets = "";
            while (zeroBits > 0)
            {
                segment = pow2 / 256;
                remainder = pow2 - (segment * 256);

                if (subnetOctets == "")
                {
                    subnetOctets = remainder.ToString();
                }
                else
                {
                    subnetOctets = remainder + "." + subnetOctets;
                }

                pow2 = segment;
                zeroBits -= 8;
            }
            return subnetOctets;
        }

        #endregion
    }
}
