/*
 * Finds devices on the local network, talks to one device family over HTTP and WebSocket, and
 * tracks which network adapter the project uses. A scan broadcasts a text request over UDP and
 * collects every datagram until the receive timeout. It can merge in frames from a separate UDP
 * discovery exchange for the PSX devices, then splits the combined text into STX/ETX frames,
 * parses each one and removes duplicates by MAC, IP and type. The singleton shares state between
 * calls: the chosen adapter, its address, the candidate adapter list rebuilt by DiscoverNics, and
 * the Busy and IsPsxDiscovering flags that make overlapping scans or discoveries return empty at
 * once. Adapter selection compares each adapter's broadcast address with the project network held
 * by the IDE form, and InitNIC or a SetNic method must run before OldScan binds to an adapter
 * address instead of using an unbound socket.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.UDP;
using System.Collections.Generic;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Newtonsoft.Json;
using System.Net.Http;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Net.Sockets;
using Norvivex.Creator.Nodes;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Net.WebSockets;
using System.Timers;
using System.Threading;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Process-wide singleton reached through Instance; the private constructor means every caller
    /// shares the same adapter selection, flags and candidate list.
    /// </summary>
    public class Scanner
    {
        #region constants

        /// <summary>
        /// Payload of the device scan request, sent unchanged over UDP by OldScan, ScanIPRange and
        /// UdpScan; DiscoverPSX builds its own request text instead.
        /// </summary>
        private const string Message = "Scan";
        /// <summary>
        /// Destination UDP port of the scan request, for the broadcast scans and for the unicast
        /// UdpScan alike.
        /// </summary>
        private const int GroupPort = 9010;
        /// <summary>
        /// Milliseconds for socket send and receive. The receive loops end only when a Receive call
        /// throws, so a scan waits this long after the last reply before it finishes; raising it
        /// slows every scan, lowering it can cut off late replies. DiscoverPSX sets its own receive
        /// timeout of 1500.
        /// </summary>
        private const int Timeout = 750;
        /// <summary>
        /// Upper bound on the pieces ProcessScanResults examines after splitting on ETX; pieces
        /// beyond the first 254 are ignored, whether or not they hold a frame.
        /// </summary>
        private const int ResultMax = 254;
        /// <summary>
        /// Message type words for the PSX discovery exchange: the request carries DISCOVERYREQ and
        /// a reply is kept only if it contains DISCOVERYRESP. Since the request text does not
        /// contain the response word, an echo of the request fails the reply filter.
        /// </summary>
        private const string MSG_TYPE_DISCOVERY_REQ = "DISCOVERYREQ";
        private const string MSG_TYPE_DISCOVERY_RES = "DISCOVERYRESP";
        /// <summary>
        /// Used both as the local bind port and as the destination port of the discovery broadcast,
        /// so the socket that sends the request is also the one listening on this port.
        /// </summary>
        private const int PSX_UDP_PORT = 12345;

        #endregion

        #region members

        /// <summary>
        /// Backing field for Instance, created on first access.
        /// </summary>
        private static Scanner instance;

        /// <summary>
        /// Set while DiscoverPSX runs; a second call during that time returns an empty array, and
        /// ProcessPSXScanRequest will not start a refresh while it is set. Every exit of
        /// DiscoverPSX clears it again.
        /// </summary>
        private bool IsPsxDiscovering = false;
        /// <summary>
        /// Adapter the project is bound to, chosen by InitNIC, SetNicByDescription or SetNicByName;
        /// null means none is selected, and OldScan then asks InitNIC to restore the saved one.
        /// </summary>
        private NetworkInterface projectNic;
        /// <summary>
        /// Set by InitNIC when the saved adapter cannot be found although the candidate list
        /// already existed; OldScan then returns no results. InitNIC clears it at its start.
        /// </summary>
        private bool nicNotPresent;
        /// <summary>
        /// Adapters eligible for selection, rebuilt from scratch by DiscoverNics and by the two
        /// debug listing methods; null until the first rebuild. Order follows the system
        /// enumeration, which decides every first-match lookup.
        /// </summary>
        private List<NetworkInterface> candidateNicArray;

        /// <summary>
        /// When true and a project adapter is set, OldScan broadcasts to the adapter's own network
        /// instead of the project network taken from the IDE form.
        /// </summary>
        public bool OverrideProjIp;

        /// <summary>
        /// Raised with EventArgs.Empty after SetNicByDescription, SetNicByName and a StoreNIC whose
        /// save succeeded.
        /// </summary>
        public event EventHandler ProjectNicChanged;

        #endregion
        /// <summary>
        /// Holds the switch readings returned by GetPsxDipSwitches; a new instance carries four
        /// zero voltages and both flags off, which is also exactly what that method returns on any
        /// failure.
        /// </summary>
        public class PsxDipSwitchSettings
        {
            /// <summary>
            /// One entry per output_process element in the device reply, so its length follows the
            /// device data; ToString reads indices 0 to 3 only.
            /// </summary>
            public int[] ImpedanceVoltages;
            public bool TwoOhmOn;
            public bool NrgSaveOn;

            public PsxDipSwitchSettings()
            {
                ImpedanceVoltages = new int[4] { 0, 0, 0, 0 };
                TwoOhmOn = false;
                NrgSaveOn = false;
            }

            /// <summary>
            /// With defaults this gives "VOLS=0/0/0/0, OHM=False, NRG=False".
            /// </summary>
            public override string ToString()
            {
                return string.Format("VOLS={0}/{1}/{2}/{3}, OHM={4}, NRG={5}",
                    ImpedanceVoltages[0], ImpedanceVoltages[1], ImpedanceVoltages[2], ImpedanceVoltages[3],
                    TwoOhmOn, NrgSaveOn);
            }
        }

        /// <summary>
        /// Reset to false at the start of OldScan and of a Scan that takes the new path; nothing
        /// else in this class sets it.
        /// </summary>
        public bool IsVoipInfoAdded { get; set; }

        #region methods

        /// <summary>
        /// Static switch read by ProcessFWScanRequest: false replaces the caller's text with the
        /// received data, true appends to it. OldScan and NewScan both set it to false before
        /// sending, so their scans start from fresh text.
        /// </summary>
        public static bool AccumulateScanResults { get; set; }
        /// <summary>
        /// Lazily creates the single Scanner on first read, with an empty NetworkIpAddress and Busy
        /// cleared.
        /// </summary>
        public static Scanner Instance
        {
            get { return instance ?? (instance = new Scanner()); }
        }

        private Scanner()
        {
            this.NetworkIpAddress = "";
            this.Busy = false;
        }

        /// <summary>
        /// Legacy scan through the project adapter: send one request to a broadcast address, gather
        /// the firmware replies, add the discovered PSX frames, then parse them all. Returns an
        /// empty array when a scan is already running, the socket cannot be bound, the saved
        /// adapter is missing or no broadcast address is known.
        /// </summary>
        public ScanResult[] OldScan()
        {
            var results = "";

            IsVoipInfoAdded = false;

            // Busy is set inside the try below and cleared in its finally, so any return or
            // exception ends the busy period.
            if (this.Busy)
            {
                return new ScanResult[0]; // empty
            }

            try
            {
                this.Busy = true;

                // Forces ProcessFWScanRequest to replace rather than append, so text from an
                // earlier scan cannot leak into this one.
                AccumulateScanResults = false;
                CreatorUdpClient udp = null;

                // Without a known adapter address the socket stays unbound and the system picks
                // the local address; otherwise it is bound to that address so the broadcast leaves
                // through the project adapter.
                if( this.NetworkIpAddress.Equals(string.Empty) )
                {
                    udp = new CreatorUdpClient();
                }
                else
                {
                    udp = this.InitUdpClient(udp);
                    if (udp == null)
                    {
                        return new ScanResult[0];
                    }
                }

                // These timeouts bound the Receive loop in ProcessFWScanRequest, which stops when
                // Receive throws after this many milliseconds without data.
                udp.SendTimeout = Timeout;
                udp.ReceiveTimeout = Timeout;
                try
                {
                    var data = CreatorUdpClient.Encode.GetBytes(Message);

                    // InitNIC reads the saved adapter description and may set projectNic,
                    // NetworkIpAddress and nicNotPresent; it can also show a message box.
                    if (this.projectNic == null)
                    {
                        this.InitNIC();
                    }

                    if (this.nicNotPresent)
                    {
                        return new ScanResult[0];
                    }

                    string addressString;

                    // Both conditions must hold; with OverrideProjIp but no adapter, the project
                    // network broadcast is used. An empty address from either source stops the
                    // scan before IPAddress.Parse would reject it.
                    if( null != this.projectNic
                    &&  this.OverrideProjIp)
                    {
                        addressString = this.GetNicIPAddressForScan();
                    }
                    else
                    {
                        addressString = IDEForm.Instance.GetProjectNetworkBroadcastAddress();
                    }
                    if (addressString == "")
                    {
                        return new ScanResult[0];
                    }

                    var address = IPAddress.Parse(addressString);
                    ApplicationLog.Debug("SendData------>" + address + "(" + addressString + "): " + Message);
                    // Sent once, with no retry; replies are read back on this same socket.
                    udp.SendTo(data, new IPEndPoint(address, GroupPort));

                    //Process FW scan request
                    results = ProcessFWScanRequest(udp, results);

                    // Process PSX scan request
                    results += ProcessPSXScanRequest();
                }
                catch (SocketException) { /* no-op */ }
                catch (Exception e) { ApplicationLog.Error(e); }
                finally
                {
                    // Closed on every path out of the inner try, including the early returns
                    // above.
                    udp.Close();
                }
                // Firmware replies and the PSX frames are parsed in one pass, since
                // ProcessPSXScanRequest emits the same STX/ETX framing.
                return ProcessScanResults(ref results);
            }
            finally
            {
                this.Busy = false;
            }
        }

        /// <summary>
        /// Binds a client to NetworkIpAddress with port 0 so the system picks the local port. If
        /// that fails, the candidate list is rebuilt and projectNic is looked up again by name,
        /// which refreshes NetworkIpAddress and raises ProjectNicChanged; then one more bind is
        /// tried on the adapter's current address. A second failure shows a warning box and returns
        /// null, which makes OldScan return empty. The incoming argument is replaced and never
        /// read.
        /// </summary>
        private CreatorUdpClient InitUdpClient(CreatorUdpClient udp)
        {
            bool doDiscoverNics = false;
            IPAddress address = IPAddress.Parse(this.NetworkIpAddress);
            try
            {
                udp = new CreatorUdpClient(new IPEndPoint(address, 0));
            }
            catch (Exception e)
            {
                //
                // One common problem here is that the selected nic has changed addresses.
                //
                ApplicationLog.Error(e);
                doDiscoverNics = true;
                // DiscoverNics must come first because SetNicByName searches the candidate list as
                // last built.
                this.DiscoverNics();

                Scanner.Instance.SetNicByName(this.projectNic.Name);
                address = Scanner.GetNicIpAddress(this.projectNic);
            }

            if (doDiscoverNics)
            {
                try
                {
                    udp = new CreatorUdpClient(new IPEndPoint(address, 0));
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);

                    MessageBox.Show(IDEForm.Instance,
                                    "NIC Address may have changed.\nCheck NIC Selection",
                                    @"NIC Address Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return null;
                }
            }
            return udp;
        }

        /// <summary>
        /// Scans every adapter that is up, plus the loopback adapter, once per IPv4 address
        /// starting with NetworkSettings.ScanAdapterPrefix, broadcasting on that address's network
        /// and concatenating the results. PSX frames are added only for a range that matches the
        /// project broadcast or holds the project adapter's address, so other networks get just the
        /// firmware request. Shares the Busy guard with OldScan.
        /// </summary>
        private IEnumerable<ScanResult> NewScan()
        {
            if (this.Busy)
            {
                return new ScanResult[0]; // empty
            }

            var scanResults = new List<ScanResult>();

            try
            {
                this.Busy = true;

                AccumulateScanResults = false;

                // The loopback adapter counts as up: Mono reports its status as Unknown.
                var ipRanges = new HashSet<UnicastIPAddressInformation>(NetworkInterface.GetAllNetworkInterfaces()
                    .Where(x => OperationalStatus.Up == x.OperationalStatus || NetworkInterfaceType.Loopback == x.NetworkInterfaceType)
                    .Select(x => x.GetIPProperties()).SelectMany(x => x.UnicastAddresses)
                    .Select(x => x).Where(x => AddressFamily.InterNetwork == x.Address.AddressFamily && x.Address.ToString().StartsWith(NetworkSettings.ScanAdapterPrefix)));

                // The host nic is where DISCOVERYREQ for PSX gets sent. FW no longer respond to DISCOVERYREQ, so
                // if we don't add this workaround, we don't see any PSX devices.

                var broadcastaddress = IDEForm.Instance.GetProjectNetworkBroadcastAddress();
                // NetworkIpAddress, empty when no adapter is set; then only the broadcast
                // comparison can mark a range for PSX discovery.
                var nicip = this.GetNicIPAddress();

                foreach (var item in ipRanges)
                {
                    // Broadcast address of this address's network, used as the send target and
                    // compared as text with the project broadcast.
                    var prefixAddress = item.Address.GetBroadcastAddress(item.IPv4Mask);

                    // Example: if the project broadcast text equals this range's computed
                    // broadcast, or NetworkIpAddress equals this exact unicast address,
                    // discoverPsx is true for this range alone.
                    if (broadcastaddress.Equals(prefixAddress.ToString()) || nicip.Equals(item.Address.ToString()))
                    {
                        scanResults.AddRange(this.ScanIPRange(prefixAddress, true));
                    }
                    else
                    {
                        scanResults.AddRange(this.ScanIPRange(prefixAddress));
                    }
                }
                // Duplicates across ranges are left for Scan to remove.
                return scanResults.ToArray();
            }
            finally
            {
                this.Busy = false;
            }
        }

        /// <summary>
        /// Entry point for scans: runs the legacy single-adapter path or the per-adapter path, then
        /// removes duplicates. OldScan clears IsVoipInfoAdded itself, so only the new path needs it
        /// cleared here.
        /// </summary>
        public ScanResult[] Scan(bool useOldScan)
        {
            if( !useOldScan )
            {
                this.IsVoipInfoAdded = false;
            }
            var results = useOldScan ? this.OldScan() : this.NewScan();
            return RemoveScanDuplicates(results);
        }

        public static ScanResult[] RemoveScanDuplicates(IEnumerable<ScanResult> results)
        {
            return results.GroupBy(x => x.MacAddress).SelectMany(ResolveMacAddressCollisions).ToArray();
        }

        private static IEnumerable<ScanResult> ResolveMacAddressCollisions(IGrouping<string, ScanResult> group)
        {
            // The key joins IP and type with '*' so the pair compares as one string; First keeps
            // the earliest result in input order.
            return group.GroupBy(x => string.Format(@"{0}*{1}", x.IPAddress, x.DeviceType)).Select(x => x.First()).ToArray();
        }

        /// <summary>
        /// Broadcasts one scan request to remoteEnd and returns the parsed replies.
        /// SocketException, which includes the timeout that ends reading, is swallowed; other
        /// exceptions are logged; the socket is closed either way. PSX frames are appended only
        /// when discoverPsx is true.
        /// </summary>
        private ScanResult[] ScanIPRange(IPAddress remoteEnd, bool discoverPsx = false)
        {
            var results = "";
            CreatorUdpClient udp = new CreatorUdpClient();
            if (udp == null) return new ScanResult[0] { }; //empty
            udp.SendTimeout = Timeout;
            udp.ReceiveTimeout = Timeout;
            // The request goes to the broadcast address of the adapter's network.
            udp.EnableBroadcast = true;
            try
            {
                var data = CreatorUdpClient.Encode.GetBytes(Message);
                ApplicationLog.Debug("SendData------>" + remoteEnd + "(" + remoteEnd.ToString() + "): " + Message);
                // The socket is unbound, so the system chooses the outgoing address and port.
                udp.SendTo(data, new IPEndPoint(remoteEnd, GroupPort));

                //Process FW scan request
                results = ProcessFWScanRequest(udp, results);

                if ( discoverPsx )
                {
                    results += this.ProcessPSXScanRequest();
                }
            }
            catch (SocketException) { /* no-op */ }
            catch (Exception e) { ApplicationLog.Error(e); }
            finally
            {
                udp.Close();
            }
            return ProcessScanResults(ref results);
        }

        /// <summary>
        /// Probes each given address in parallel, trying UDP first and TCP only when UDP yields
        /// nothing. Addresses that answer neither are dropped, and results come back in no fixed
        /// order because they collect in a ConcurrentBag. A null array returns empty.
        /// </summary>
        public ScanResult[] ExternalScan(string[] ipAddresses)
        {
            if (null == ipAddresses)
            {
                return new ScanResult[0];
            }

            var results = new ConcurrentBag<ScanResult>();
            Parallel.ForEach(ipAddresses, ipAddress =>
                                          {
                                              // Each probe builds its own communicator, so
                                              // parallel probes share no socket.
                                              ScanResult result = this.UdpScan(ipAddress);
                                              if (null == result)
                                              {
                                                  result = this.TcpScan(ipAddress);
                                              }
                                              if (null != result)
                                              {
                                                  results.Add(result);
                                              }
                                          });

            return results.ToArray();
        }

        /// <summary>
        /// Sends the scan request straight to one address on GroupPort through UdpCommunicator; a
        /// null or empty reply returns null so ExternalScan falls back to TcpScan.
        /// </summary>
        private ScanResult UdpScan(string ipAddress)
        {
            ScanResult result = null;
            UdpCommunicator udpCommunicator = new UdpCommunicator();
            var resultString = udpCommunicator.SendMessage(ipAddress, Message, -1, "", 100, GroupPort);
            if (!String.IsNullOrEmpty(resultString))
            {
                result = ScanResult.Parse(resultString);
            }
            return result;
        }

        /// <summary>
        /// Broadcasts a PSX discovery request from the project adapter and collects replies that
        /// name that adapter's MAC. Returns early and empty when another discovery runs, no project
        /// adapter is found or its MAC is empty. Collection ends on a 1.5 second receive timeout, a
        /// repeated reply or sender, or once the 5 second timer has fired; replies are then paired
        /// with senders, and only PSX1204D, PSX2404D and PSX4804D results with unseen MACs are
        /// kept.
        /// </summary>
        public ScanResult[] DiscoverPSX()
        {
            ApplicationLog.Debug("PSX:Discovery", "PSX discovery start");

            var psxScanResults = new List<ScanResult>();

            // PSX discovery starts with DISCOVERYREQ over UDP broadcast
            // DISCOVERYREQ format is the same with SampleScan request

            // DISCOVERYREQ 是PSX装置发现（Find my device）功能所利用的协定。
            // 其格式和 SampleScan request一样的。

            if (this.IsPsxDiscovering)
            {
                ApplicationLog.Debug("PSX:Discovery", "DiscoverPSX() : Now discovering -> SKIP");
                return psxScanResults.ToArray();
            }
            this.IsPsxDiscovering = true;

            #region <Get Valid ProjectNIC>

            // Chosen through GetNicNameByHostNetwork, which rebuilds the candidate list and may
            // pick an adapter other than projectNic.
            var psxNic = this.GetProjectNic();
            if (null == psxNic)
            {
                ApplicationLog.Debug("PSX:Discovery", "DiscoverPSX() : No matching ProjectNIC -> SKIP");
                this.IsPsxDiscovering = false;
                return psxScanResults.ToArray();
            }

            // Lowercase, colon-separated form; the same text is matched in replies below.
            var psxNicMac = this.GetProjectNicMacAddress(psxNic);
            if (string.IsNullOrEmpty(psxNicMac))
            {
                ApplicationLog.Debug("PSX:Discovery", "DiscoverPSX() : Failed to get my MAC Address -> SKIP");
                this.IsPsxDiscovering = false;
                return psxScanResults.ToArray();
            }
            #endregion

            string senderMac = @"00:00:00:00:00:00";
            // Four newline-separated fields ending in a NUL: the adapter MAC, senderMac, the
            // request word and 0. For adapter 00:1a:2b:3c:4d:5e the text is
            // "00:1a:2b:3c:4d:5e\n00:00:00:00:00:00\nDISCOVERYREQ\n0\0".
            string discvoeryReqMessage = string.Format("{0}\n{1}\n{2}\n{3}\0", psxNicMac, senderMac, MSG_TYPE_DISCOVERY_REQ, 0);
            ApplicationLog.Debug("PSX:Discovery", "[REQ] " + discvoeryReqMessage.Replace("\n", " ").TrimEnd('\0'));

            try
            {
                // With this receive timeout, a 1.5 second gap between replies makes Receive throw
                // SocketException, which ends the loop.
                CreatorUdpClient udp = new CreatorUdpClient()
                {
                    SendTimeout = Timeout,
                    ReceiveTimeout = 1500,   // important : 1.5 seconds.
                    EnableBroadcast = true
                };
                // ReuseAddress lets the bind below share PSX_UDP_PORT with another socket on the
                // same address instead of failing.
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                // Bound to the adapter's address so the broadcast leaves through that adapter and
                // datagrams to this port on it are read here; a bind failure lands in the outer
                // catch and ends discovery with no results.
                udp.Client.Bind(new IPEndPoint(GetNicIpAddress(psxNic), PSX_UDP_PORT));

                #region SendData

                var data = Encoding.ASCII.GetBytes(discvoeryReqMessage);
                // Broadcast
                udp.Send(data, data.Length, new IPEndPoint(IPAddress.Parse(NetworkSettings.PsxDiscoveryAddress), PSX_UDP_PORT));
                #endregion

                #region ReceiveData

                // psxIpAddressList and the bytes in stream grow together, one entry per accepted
                // reply, so the Nth NUL-separated piece of the stream belongs to the Nth sender.
                List<string> psxIpAddressList = new List<string>();
                string psxScanResultString = string.Empty;
                using (var stream = new MemoryStream())
                {
                    System.Timers.Timer timer = null;
                    bool timeout = false;
                    try
                    {
                        #region Data Receive Loop

                        // Overall cap of 5000 ms. The handler only sets a flag that is checked
                        // before each Receive, so a blocked Receive still runs to its own timeout
                        // before the loop notices.
                        timer = new System.Timers.Timer(5000);
                        
                        #region : Clock Event Handler
                        timer.Elapsed += (sender, e) =>
                        {
                            timer.Stop();
                            timer.Dispose();
                            timeout = true;
                        };
                        #endregion
                        timer.Start();

                        List<string> scanResponses = new List<string>();
                        while (true)
                        {
                            if (timeout)
                            {
                                // time out!!
                                ApplicationLog.Debug("PSX: Discovery", "Timeout occured");
                                break;
                            }

                            IPEndPoint psxScanResponseIpEndPoint = null;
                            // Blocks up to ReceiveTimeout; the SocketException on timeout is the
                            // normal way out of this loop.
                            var psxScanResponseBytes = udp.Receive(ref psxScanResponseIpEndPoint);

                            var psxScanResponseString = CreatorUdpClient.Encode.GetString(psxScanResponseBytes);

                            // A reply counts only if it contains the response word and this
                            // adapter's MAC text. The check is case-sensitive, so the MAC must
                            // appear in the same lowercase form; anything else is logged and
                            // skipped.
                            if (!psxScanResponseString.Contains(MSG_TYPE_DISCOVERY_RES) || !psxScanResponseString.Contains(psxNicMac) || psxScanResponseIpEndPoint == null)
                            {
                                ApplicationLog.Debug("PSX:Discovery", "Not Target : [" + psxScanResponseString.Replace("\n", " ").TrimEnd('\0') + "] -> SKIP");
                                continue;
                            }

                            // A reply text seen before ends collection at once; nothing after it
                            // is read.
                            if (scanResponses.Contains(psxScanResponseString))
                            {
                                ApplicationLog.Debug("PSX: Discovery(DBG)", "    -> res string duplicate!! (BREAK)");
                                break;
                            }
                            scanResponses.Add(psxScanResponseString);

                            // Round-trips the sender address through parsing to get its normalized
                            // text, used as the key for repeated senders.
                            var psxIpAddress = IPAddress.Parse(psxScanResponseIpEndPoint.Address.ToString()).ToString();
                            ApplicationLog.Debug("PSX:Discovery", "ReceiveUDPData<---" + psxIpAddress + "(" + psxScanResponseIpEndPoint.Port + "): ");
                            ApplicationLog.Debug("PSX:Discovery", "[RES] " + psxScanResponseString.Replace("\n", " ").TrimEnd('\0'));

                            // A second, different reply from a known sender also ends collection;
                            // its bytes are not stored.
                            if (psxIpAddressList.Contains(psxIpAddress))
                            {
                                break;
                            }
                            else
                            {
                                psxIpAddressList.Add(psxIpAddress);
                                // The NUL characters inside the stored bytes are what later
                                // separate one reply from the next.
                                stream.Write(psxScanResponseBytes, 0, psxScanResponseBytes.Length);
                            }
                        }
                        #endregion

                    }
                    catch (SocketException) { ApplicationLog.Debug("PSX:Discovery", "--> End of data."); }
                    catch (Exception e) { ApplicationLog.Error(e); }
                    finally
                    {
                        // Cleanup and parsing sit in finally so that the timeout exception still
                        // yields results from whatever was collected.
                        timer.Stop();
                        timer.Dispose();
                        udp.Close();
                        udp = null;

                        // found PSX devices?
                        psxScanResultString = CreatorUdpClient.Encode.GetString(stream.ToArray());
                        if (!string.IsNullOrEmpty(psxScanResultString) && 0 < psxIpAddressList.Count)
                        {
                            // Example: replies "A\0" and "B\0" give "A\0B\0", trimmed to "A\0B"
                            // and split into ["A","B"], matching two senders. A reply with an
                            // inner NUL, or replies lacking one, make the counts differ and the
                            // whole batch is dropped.
                            var psxHostInfos = psxScanResultString.Trim('\0').Split('\0');
                            if (psxHostInfos.Count() == psxIpAddressList.Count)
                            {
                                for (int i = 0; i < psxIpAddressList.Count; i++)
                                {
                                    // Pairs the Nth reply text with the Nth sender address.
                                    ScanResult psxScanResult = ScanResult.ParsePSX(psxHostInfos[i], psxIpAddressList[i]);
                                    if (psxScanResult.DeviceType == Define.DeviceTypes.PSX1204D
                                     || psxScanResult.DeviceType == Define.DeviceTypes.PSX2404D
                                     || psxScanResult.DeviceType == Define.DeviceTypes.PSX4804D)
                                    {
                                        // Two senders reporting the same MAC keep only the first.
                                        if (psxScanResults.Select(r => r.MacAddress).Contains(psxScanResult.MacAddress))
                                        {
                                            // if the mac address is duplicated, skip to add it to the results.
                                            continue;
                                        }
                                        psxScanResults.Add(psxScanResult);
                                    }
                                }
                            }
                        }
                        ApplicationLog.Debug("PSX:Discovery", "PSX discovery complete");
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }

            // Reached after the outer catch too, so the flag is cleared on every return from this
            // method.
            this.IsPsxDiscovering = false;
            return psxScanResults.ToArray();
        }

        #region <Network status functions>

        /// <summary>
        /// Get PSX network status infos.
        /// </summary>
        /// <param name="ipAddress">IP address of PSX device.</param>
        /// 
        /// <returns>
        ///     string[4] {IP, Gateway, SubnetMask, Interface}, string[] {IP, Gateway, SubnetMask, Interface}, ...,
        ///     and the MAC address of dante network
        ///     <br/>NULL: Failed to detect
        /// </returns>
        public async Task<string[]> GetPsxNetworkStatuses(string ipAddress)
        {
            // Invalid address text returns null, while a failed request or an empty reply returns
            // an empty array.
            if (!ipAddress.IsValidIpAddressFormat())
            {
                return null;
            }
            List<string> statusList = new List<string>();
            List<string> danteStatusList = new List<string>();

            using (HttpClient client = new HttpClient())
            {
                #region <Request body>
                // Asks the device's /am endpoint for its network status; the other HTTP requests
                // in this class go to the same endpoint with the same clientId.
                string reqBody = @"{
                        ""clientId"":""x8-panel"",
                        ""payload"":{
                            ""type"":""SPECIALACTION"",
                            ""specialAction"":{
                                ""type"":""NETWORK_STATUS""
                            }}
                        }";
                #endregion

                // Logs the request with all whitespace removed so the verbatim literal fits on one
                // log line.
                ApplicationLog.Debug("PSX : NETWORK_STATUS", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                var url = string.Format("http://{0}/am", ipAddress);
                var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                var response = string.Empty;
                try
                {
                    var httpResponse = await client.PostAsync(url, content);
                    HttpContent responseContent = httpResponse.Content;
                    response = await responseContent.ReadAsStringAsync();

                    ApplicationLog.Debug("PSX : NETWORK_STATUS", "[RES] " + response);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
                // Parsing is outside any try, so malformed JSON, or a payload lacking
                // specialAction, networkStatusResponse, gateway or ips, throws from the returned
                // task.
                if (!string.IsNullOrEmpty(response))
                {
                    JObject jObject = (JObject)JsonConvert.DeserializeObject(response);
                    if (jObject.ContainsKey(@"payload"))
                    {
                        // Output layout: four strings per ordinary interface (its ip, the shared
                        // gateway, its netmask, its name), then the MAC of each interface whose
                        // name starts with the tested prefix. Example: two ordinary interfaces and
                        // one prefixed interface give 4 + 4 + 1 = 9 strings, the last being that
                        // MAC.
                        JToken responseInfo = jObject[@"payload"][@"specialAction"][@"networkStatusResponse"];
                        var gatewayIp = responseInfo[@"gateway"].ToString();
                        foreach (JToken item in responseInfo[@"ips"])
                        {
                            string eachInterface = item[@"interface"].ToString();
                            // Prefixed interfaces add only their macaddress and are appended after
                            // every ordinary group, so callers can read whole groups of four
                            // first.
                            if (eachInterface.StartsWith(@"dante-"))
                            {
                                var danteMacAddress = item[@"macaddress"].ToString();
                                danteStatusList.Add(danteMacAddress);
                                continue;
                            }

                            var ip = item[@"ip"].ToString();
                            statusList.Add(ip);
                            statusList.Add(gatewayIp);
                            var mask = item[@"netmask"].ToString();
                            statusList.Add(mask);
                            statusList.Add(eachInterface);
                        }
                    }
                    else
                    {
                        ApplicationLog.Debug("PSX : NETWORK_STATUS", "[RES] INVALID RESPONSE!!");
                    }
                    // Runs even for a reply without payload, but then the prefixed list is empty
                    // and nothing is added.
                    statusList.AddRange(danteStatusList);
                }
            }
            return statusList.ToArray();
        }
        #endregion

        /// <summary>
        /// Asks the device to blink. As async void it cannot be awaited and its failures do not
        /// reach the caller; request errors are logged, and the reply is only logged.
        /// </summary>
        public async void BlinkPsxDevice(string ipAddress)
        {
            if (!ipAddress.IsValidIpAddressFormat())
            {
                ApplicationLog.Debug("PSX : BLINK", "Failed");
                return;
            }

            using (HttpClient client = new HttpClient())
            {
                #region <Request body>
                string reqBody =
                @"{
                        ""clientId"":""x8-panel"",
                        ""payload"":{
                            ""type"":""SPECIALACTION"",
                            ""specialAction"":{
                                ""type"":""DEVICE_MANAGEMENT"",
                                ""deviceManagement"":{""type"":""BLINK""}
                            }}
                        }";
                #endregion

                ApplicationLog.Debug("PSX : BLINK", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                var url = string.Format("http://{0}/am", ipAddress);
                var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                var response = string.Empty;
                try
                {
                    var httpResponse = await client.PostAsync(url, content);
                    HttpContent responseContent = httpResponse.Content;
                    response = await responseContent.ReadAsStringAsync();

                    ApplicationLog.Debug("PSX : BLINK", "[RES] " + response);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
        }

        /// <param name="ipAddress">IP Address of PSX</param>
        /// <param name="defaultName">Default Name</param>
        /// <returns>Retrieved device name</returns>
        public async Task<string> GetPsxDeviceName(string ipAddress, string defaultName = null)
        {
            // Reads /Device/Config/Name. Returns empty for invalid address text, a failed request,
            // a reply without payload or a reply that does not parse; defaultName replaces only an
            // empty name taken from a reply that has a payload.
            if (!ipAddress.IsValidIpAddressFormat())
            {
                return string.Empty;
            }

            using (HttpClient client = new HttpClient())
            {
                #region <Request body>
                string reqBody =
                @"{
                  ""clientId"": ""x8-panel"",
                  ""payload"": {
                      ""action"": {
                          ""type"": ""READ"",
                          ""values"": [
                              {""id"": ""/Device/Config/Name""}
                          ]
                      },
                      ""type"": ""ACTION""
                  }
                }";
                #endregion

                ApplicationLog.Debug("PSX : READ - /Device/Config/Name", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                var url = string.Format("http://{0}/am", ipAddress);
                var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                var response = string.Empty;
                try
                {
                    var httpResponse = await client.PostAsync(url, content);
                    HttpContent responseContent = httpResponse.Content;
                    response = await responseContent.ReadAsStringAsync();

                    ApplicationLog.Debug("PSX : READ - /Device/Config/Name", "[RES] " + response);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            
                string deviceName = string.Empty;
                if (!string.IsNullOrEmpty(response))
                {
                    try
                    {
                        JObject jObject = (JObject)JsonConvert.DeserializeObject(response);
                        if (jObject.ContainsKey(@"payload"))
                        {
                            // Takes data.stringValue of the first value; any missing level throws
                            // into the catch below, leaving the name empty.
                            deviceName = jObject[@"payload"][@"action"][@"values"][0][@"data"][@"stringValue"].ToString();

                            if (defaultName != null && string.IsNullOrEmpty(deviceName))
                            {
                                deviceName = defaultName;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ApplicationLog.Debug("GetPsxDeviceName()", "Parse failed. \n" + e.Message);
                    }
                }
                return deviceName;
            }
        }

        /// <param name="ipAddress">IP Address of PSX</param>
        /// <param name="name">Device Name</param>
        public async void SetPsxDeviceName(string ipAddress, string name)
        {
            // Writes the device name and checks the reply text for the exact substring "result":
            // 10 with one space after the colon. Any other reply is only logged; nothing reports
            // the outcome, and as async void the call cannot be awaited.
            if (!ipAddress.IsValidIpAddressFormat())
            {
                return;
            }

            using (HttpClient client = new HttpClient())
            {
                #region <Request Body>
                // The name is inserted unchanged between the quotes of stringValue, and the logged
                // form strips all whitespace, including spaces inside the name.
                string reqBody =
                @"{
                    ""clientId"": ""x8 - panel"",
                        ""payload"": {
                            ""action"": {
                                ""type"": ""WRITE"",
                                ""values"": [
                                    {
                                        ""data"": {
                                            ""stringValue"": """ + name + @""",
                                            ""type"": ""STRING""
                                        },
                                        ""id"": ""/Device/Config/Name""
                                    }
                                ]
                            },
                        ""type"": ""ACTION""
                    }
                }";
                #endregion

                ApplicationLog.Debug("PSX : WRITE - /Device/Config/Name", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                var url = string.Format("http://{0}/am", ipAddress);
                var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                var response = string.Empty;
                try
                {
                    var httpResponse = await client.PostAsync(url, content);
                    HttpContent responseContent = httpResponse.Content;
                    response = await responseContent.ReadAsStringAsync();

                    ApplicationLog.Debug("PSX : WRITE - /Device/Config/Name", "[RES] " + response);

                    if (!response.Contains(@"""result"": 10"))
                    {
                        ApplicationLog.Debug("PSX : WRITE - /Device/Config/Name NOT SUCCESS", "[RES] " + response);
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
        }
        
        /// <summary>
        /// Reads the device information list and returns the s_value of the entry whose key matches
        /// the literal tested below. Invalid address text returns null; a failed request or a list
        /// without that key returns empty. Parsing is outside a try, so a malformed reply throws
        /// from the task.
        /// </summary>
        public async Task<string> GetDanteFirmwareInfo(string ipAddress)
        {
            if (!ipAddress.IsValidIpAddressFormat())
            {
                return null;
            }

            string danteFirmwareVersion = string.Empty;
            using (HttpClient client = new HttpClient())
            {
                #region <Request Body>
                string reqBody =
                @"{
                    ""clientId"":""x8-panel"",
                    ""payload"": {
                        ""specialAction"":{
                            ""type"":""READ_AUDINATE_INFO"",
                            ""readdanteinfo"":{
                                ""keys"":[]
                            }
                        },
                        ""type"":""SPECIALACTION""
                    }
                }";
                #endregion

                ApplicationLog.Debug("PSX : READ_AUDINATE_INFO", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                var url = string.Format("http://{0}/am", ipAddress);
                var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                var response = string.Empty;
                try
                {
                    var httpResponse = await client.PostAsync(url, content);
                    HttpContent responseContent = httpResponse.Content;
                    response = await responseContent.ReadAsStringAsync();

                    ApplicationLog.Debug("PSX : READ_AUDINATE_INFO", "[RES] " + response);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                    // Returns the still-empty version on request failure, before any parsing.
                    return danteFirmwareVersion;
                }

                if (!string.IsNullOrEmpty(response))
                {
                    JObject jObject = (JObject)JsonConvert.DeserializeObject(response);
                    var readdanteinfo = jObject[@"payload"][@"specialAction"][@"readdanteinfoResponse"][@"data"];

                    foreach (JToken item in readdanteinfo)
                    {
                        string theKey = item[@"key"].ToString();
                        // Stops at the first matching key; later entries with the same key are
                        // ignored.
                        if (theKey.Equals("AUDINATE_POWERSOFT_VER"))
                        {
                            danteFirmwareVersion = item[@"s_value"].ToString();
                            ApplicationLog.Debug("PSX : READ_AUDINATE_INFO", "AUDINATE_POWERSOFT_VER = [" + danteFirmwareVersion + "]");
                            break;
                        }
                    }
                }
                return danteFirmwareVersion;
            }
        }

        /// <returns>ch1 ~ ch8</returns>
        public async Task<bool[]> GetPsxBridges(string ipAddress)
        {
            // Reads the bridge flag of channels 0 and 2 and returns four flags, each odd channel
            // copying the channel before it. Example: channel 0 reports true and channel 2 false,
            // giving {true, true, false, false}. Invalid address text returns four false values
            // without any request.
            List<bool> retList = new List<bool>();
            if (!ipAddress.IsValidIpAddressFormat())
            {
                return new bool[4];
            }

            using (HttpClient client = new HttpClient())
            {
                bool previousBridge = false;
                // Only even indexes send a request; odd indexes add previousBridge and skip the
                // rest of the body.
                for (int i=0; i < 4; i++)
                {
                    if (i % 2 == 1)
                    {
                        retList.Add(previousBridge);
                        continue;
                    }
                    #region <Request body>
                    string reqBody =
                @"{
                      ""clientId"": ""x8-panel"",
                      ""payload"": {
                          ""action"": {
                              ""type"": ""READ"",
                              ""values"": [
                                  {""id"": ""/Device/Audio/Presets/Live/OutputProcess/Channels/Channel-X/Bridge/Value""}
                              ]
                          },
                          ""type"": ""ACTION""
                      }
                    }";
                    #endregion
                    // Example: i = 2 turns the id into .../Channels/Channel-2/Bridge/Value.
                    reqBody = reqBody.Replace(@"/Channel-X/", @"/Channel-" + i + @"/");

                    ApplicationLog.Debug("PSX : READ - " + "/Device/Audio/Presets/Live/OutputProcess/Channels/Channel-" + i + "/Bridge/Value", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                    var url = string.Format("http://{0}/am", ipAddress);
                    var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                    var response = string.Empty;
                    try
                    {
                        var httpResponse = await client.PostAsync(url, content);
                        HttpContent responseContent = httpResponse.Content;
                        response = await responseContent.ReadAsStringAsync();
                        ApplicationLog.Debug("PSX : READ - " + "/Device/Audio/Presets/Live/OutputProcess/Channels/Channel-" + i + "/Bridge/Value", "[RES] " + response);
                    }
                    catch (Exception e)
                    {
                        ApplicationLog.Error(e);
                    }

                    bool val = false;
                    if (!string.IsNullOrEmpty(response))
                    {
                        try
                        {
                            JObject jObject = (JObject)JsonConvert.DeserializeObject(response);
                            JToken responseInfo = jObject[@"payload"][@"action"][@"values"];

                            var item = responseInfo[0][@"data"][@"boolValue"];
                            bool isBool;
                            var current = responseInfo[0][@"data"][@"boolValue"].ToString();
                            if (bool.TryParse(current, out isBool))
                            {
                                retList.Add(isBool);
                                val = isBool;
                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLog.Debug("GetPsxOutConfBridges()", "Parse failed. \n" + e.Message);
                            retList.Add(false);
                        }
                    }
                    // Keeps exactly one entry per index: when nothing was added for this index (no
                    // reply, or a boolValue that is not a boolean), val is still false and is
                    // added here. The catch branch has already added false, so this check stops a
                    // second entry.
                    if (retList.Count() == i)
                    {
                        retList.Add(val);
                    }
                    // Saves this even channel's value for the odd index that follows.
                    if (i % 2 == 0)
                    {
                        previousBridge = val;
                    }
                }
                return (retList.Count() == 0) ? new bool[4] { false, false, false, false } : retList.ToArray();
            }
        }

        /// <param name="ipAddress">IP Address of PSX</param>
        /// <returns>IDS1: DIP Switch CH1 impedance, IDS2: DIP Switch CH2 impedance, IDS3, IDS4, OHM: 2-Ohm on/off, NRG: Energy Save on/off</returns>
        public async Task<PsxDipSwitchSettings> GetPsxDipSwitches(string ipAddress)
        {
            // Opens a WebSocket to the device's /socket.io path on port 80 and waits for a text
            // message carrying switch readings, then fills the settings from it. Any connection,
            // receive or parse error returns default settings. There is no timeout or
            // cancellation, so the wait lasts until such a message, a close or binary message, or
            // an error.
            PsxDipSwitchSettings dipSwSettings = new PsxDipSwitchSettings();
            if (!ipAddress.IsValidIpAddressFormat())
            {
                return dipSwSettings;
            }
            
            using (ClientWebSocket ws = new ClientWebSocket())
            {
                var wsUri = new Uri(string.Format("ws://{0}:{1}{2}", ipAddress, 80 , "/socket.io"));
                try
                {
                    await ws.ConnectAsync(wsUri, CancellationToken.None);

                    ApplicationLog.Debug("PSX:Slow Meters (dip_switch)", "Handshake");
                    var receivedString = string.Empty;
                    // Fragments of one message are appended into this 8192-byte buffer; each new
                    // message overwrites it from the start.
                    var buffer = new byte[ 8192 ];
                    while (true)
                    {
                        var segment = new ArraySegment<byte>(buffer);
                        var receivedResult = await ws.ReceiveAsync(segment, CancellationToken.None);

                        // A close or binary message ends the wait with default settings still in
                        // place.
                        if (receivedResult.MessageType == WebSocketMessageType.Close
                         || receivedResult.MessageType == WebSocketMessageType.Binary)
                        {
                            ApplicationLog.Debug("PSX:Slow Meters (dip_switch)", "Result messageType is NOT Text -> Abnormal End");
                            break;
                        }
                        var count = receivedResult.Count;

                        // Keeps reading into the rest of the buffer until the message ends, so
                        // count becomes the full message length.
                        while (!receivedResult.EndOfMessage)
                        {
                            segment = new ArraySegment<byte>(buffer, count, buffer.Length - count);
                            receivedResult = await ws.ReceiveAsync(segment, CancellationToken.None);
                            count += receivedResult.Count;
                        }

                        receivedString = Encoding.UTF8.GetString(buffer, 0, count);

                        // Only text starting with "42" and mentioning dip_switch is parsed; any
                        // other message is skipped and the loop reads the next one.
                        if (receivedString.StartsWith("42"))
                        {
                            if (receivedString.Contains(@"dip_switch"))
                            {
                                ApplicationLog.Debug("PSX:Slow Meters (dip_switch)", "[RCV] message = [" + receivedString + "]");
                                try
                                {
                                    // Drops the two-character prefix so the rest parses as a JSON
                                    // array; the payload sits in the element after the first,
                                    // reached with Next.
                                    JArray jArray = (JArray)JsonConvert.DeserializeObject(receivedString.Substring(2));
                                    JToken readings = jArray[0].Next[@"payload"][@"readings"][@"slows"];
                                    // A matching message without slows readings is skipped, and
                                    // the wait continues.
                                    if (readings == null)
                                    {
                                        continue;
                                    }

                                    List<int> impedanceVoltages = new List<int>();
                                    // Entries whose dip_switch is not an integer are left out,
                                    // which shortens the array rather than inserting zeros.
                                    foreach (JToken item in (JArray)readings[@"output_process"])
                                    {
                                        int result = 0;
                                        if (int.TryParse(item[@"dip_switch"].ToString(), out result))
                                        {
                                            impedanceVoltages.Add(result);
                                        }
                                    }
                                    dipSwSettings.ImpedanceVoltages = impedanceVoltages.ToArray();
                                    ApplicationLog.Debug("PSX:Slow Meters (output_process)", "dip_switch = [" + dipSwSettings.ImpedanceVoltages.ToString() + "]");

                                    JToken conf_slow = readings[@"conf_slow"];
                                    bool ohm2On = false;
                                    // Each flag keeps false when its value does not parse as a
                                    // boolean; a missing conf_slow or key throws and resets all
                                    // settings in the catch.
                                    if (bool.TryParse(conf_slow[@"dipsw_2ohm"].ToString(), out ohm2On))
                                    {
                                        ApplicationLog.Debug("PSX:Slow Meters (conf_slow)", "2-Ohm = [" + ohm2On + "]");
                                        dipSwSettings.TwoOhmOn = ohm2On;
                                    }

                                    bool energySvOn = false;
                                    if (bool.TryParse(conf_slow[@"dip_switch_energy_save"].ToString(), out energySvOn))
                                    {
                                        ApplicationLog.Debug("PSX:Slow Meters (conf_slow)", "NRG SAVE = [" + energySvOn + "]");
                                        dipSwSettings.NrgSaveOn = energySvOn;
                                    }

                                    // One fully parsed message ends the wait.
                                    break;
                                }
                                catch (Exception e)
                                {
                                    ApplicationLog.Debug("GetPsxDipSwitches()", "Parse failed. \n" + e.Message);
                                    dipSwSettings = new PsxDipSwitchSettings();
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                    dipSwSettings = new PsxDipSwitchSettings();
                }
                return dipSwSettings;
            }
        }

        /// <summary>
        /// Requests live impedance for one channel and copies the channel number and the frequency,
        /// magnitude and variance arrays. Returns null when the request failed, the reply is empty
        /// or parsing fails. Unlike the other device calls here, the address text is not validated
        /// first.
        /// </summary>
        public async Task<ImpedanceDataForPsx> GetPsxLiveImpedance(string ipAddress, int channelIndex)
        {
            var monitorData = new ImpedanceDataForPsx();
            using (HttpClient client = new HttpClient())
            {
                #region <Request Body>
                string reqBody =
                @"{
                        ""clientId"":""x8-panel"",
                        ""payload"":{
                            ""type"":""SPECIALACTION"",
                            ""specialAction"":{
                                ""type"":""GET_LIVE_IMPEDANCE"",
                                ""getLiveImpedance"":{
                                    ""channel"": " + channelIndex + @"
                                                     }
                                               }
                                    }
                                   }";
                #endregion

                ApplicationLog.Debug("PSX : GET_LIVE_IMPEDANCE", "[REQ] " + string.Join(string.Empty, reqBody.Where(c => !char.IsWhiteSpace(c))));

                var url = string.Format("http://{0}/am", ipAddress);
                var content = new StringContent(reqBody, System.Text.Encoding.UTF8, "application/json");
                var response = string.Empty;

                List<double> freq = new List<double>();
                List<double> mag = new List<double>();
                List<double> var = new List<double>();

                try
                {
                    var httpResponse = await client.PostAsync(url, content);
                    HttpContent responseContent = httpResponse.Content;
                    response = await responseContent.ReadAsStringAsync();

                    ApplicationLog.Debug("PSX : GET_LIVE_IMPEDANCE", "[RES] " + response);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
                if (!string.IsNullOrEmpty(response))
                {
                    try
                    {
                        JObject jObject = (JObject)JsonConvert.DeserializeObject(response);
                        JToken responseInfo = jObject[@"payload"][@"specialAction"][@"getLiveImpedanceResponse"];

                        // If channel does not parse, TryParse leaves monitorData.Channel at 0 and
                        // the arrays are still read.
                        int.TryParse(responseInfo[@"channel"].ToString(), out monitorData.Channel);
                        
                        freq = JsonConvert.DeserializeObject<List<double>>(responseInfo[@"frequency"].ToString());
                        monitorData.Frequency = freq.ToArray();

                        mag = JsonConvert.DeserializeObject<List<double>>(responseInfo[@"magnitude"].ToString());
                        monitorData.Magnitude = mag.ToArray();

                        var = JsonConvert.DeserializeObject<List<double>>(responseInfo[@"variance"].ToString());
                        monitorData.Variance = var.ToArray();
                    }
                    catch (Exception e)
                    {
                        ApplicationLog.Debug("GetPsxLiveImpedance()", "Parse failed. \n" + e.Message);
                        monitorData = null;
                    }
                }
                else
                {
                    monitorData = null;
                }
            }
            return monitorData;
        }

        /// <summary>
        /// Fallback probe over TCP to port 10001: sends a ScanReq from the CREATOR target to an
        /// UNKNOWN target and parses the reply parameters. Any error is logged and returns null;
        /// the connection is closed on every path.
        /// </summary>
        private ScanResult TcpScan(string ipAddress)
        {
            ScanResult result = null;
            TcpCommunicator tcpCommunicator = new TcpCommunicator(new UnknownNetworkDevice(ipAddress, 10001));
            Address fromAddress = new Address(TargetType.CREATOR, 0);
            Address toAddress = new Address(TargetType.UNKNOWN, 0);
            ActionMessage scanReq = new ActionMessage(fromAddress, toAddress, Command.ScanReq);
            try
            {
                result = ScanResult.Parse(tcpCommunicator.SendMessage(scanReq).Command.Parameters);
            }
            catch( Exception e )
            {
                ApplicationLog.Error(e);
            }
            finally
            {
                tcpCommunicator.Disconnect();
            }
            return result;
        }

        /// <summary>
        /// Turns concatenated reply text into results. Text before the first STX and after the last
        /// ETX is cut off and the trimmed text is written back through ref; the rest is split on
        /// ETX and each piece starting with STX is parsed, dropping UNKNOWN device types. Returns
        /// empty when either marker is absent.
        /// </summary>
        private static ScanResult[] ProcessScanResults(ref string results)
        {
            var startString = ((char)PacketDefines.STX).ToString();
            var endString = ((char)PacketDefines.ETX).ToString();

            if (results.IndexOf(startString) < 0 || results.LastIndexOf(endString) < 0)
            {
                return new ScanResult[0];
            }

            if (!results.StartsWith(startString))
            {
                // Cuts everything before the first STX.
                results = results.Remove(0, results.IndexOf(startString));
            }
            if (!results.EndsWith(endString))
            {
                // Cuts everything after the last ETX, keeping the ETX itself.
                results = results.Remove(results.LastIndexOf(endString) + 1, results.Length - results.LastIndexOf(endString) - 1);
            }

            var resultList = new List<ScanResult>();
            // Example: STX A ETX STX B ETX splits into [STX A, STX B, empty]; the empty last piece
            // lacks STX and is skipped. Stray text between two frames becomes the start of the
            // next piece, so that whole frame is skipped too.
            var resultsArray = results.Split((char)PacketDefines.ETX);
            for (var i = 0; i < ResultMax && i < resultsArray.Length; i++)
            {
                var theString = resultsArray[i];
                if (theString.StartsWith(startString))
                {
                    theString = theString.Remove(0, startString.Length);
                    var result = ScanResult.Parse(theString);
                    if (Define.DeviceTypes.UNKNOWN != result.DeviceType)
                    {
                        resultList.Add(result);
                    }
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Process FW related Scan Request
        /// </summary>
        /// <param name="udp">Current NIC's UDP object</param>
        /// <param name="results">Scan results</param>
        /// <returns>scan result string</returns>
        private static string ProcessFWScanRequest(CreatorUdpClient udp, string results)
        {
            // Reads datagrams until Receive throws, the only way out of the loop; normally that is
            // the SocketException from ReceiveTimeout after the last reply. All payloads are
            // concatenated in arrival order with no separator, so each reply's own STX/ETX framing
            // is what ProcessScanResults splits on.
            using (var stream = new MemoryStream())
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint point = null;
                        var response = udp.Receive(ref point);
                        stream.Write(response, 0, response.Length);
                        // The sender is only logged; it is not kept with the data.
                        if (null != point)
                        {
                            var fromAddress = IPAddress.Parse(point.Address.ToString()).ToString();
                            ApplicationLog.Debug("ReceiveData<---" + fromAddress + "(" + point.Port + "): ");
                            ApplicationLog.Debug(CreatorUdpClient.Encode.GetString(response));
                        }
                        else
                        {
                            ApplicationLog.Debug("ReceiveData: " + CreatorUdpClient.Encode.GetString(response));
                        }
                    }
                }
                catch (SocketException) { ApplicationLog.Debug("--> End of data."); }
                catch (Exception e1) { ApplicationLog.Debug(e1.Message); }
                finally
                {
                    // Runs after the exception that ends the loop, so collected data is kept. With
                    // AccumulateScanResults false, the incoming results argument is discarded.
                    if (AccumulateScanResults == false)
                    {
                        results = CreatorUdpClient.Encode.GetString(stream.ToArray());
                    }
                    else
                    {
                        results += CreatorUdpClient.Encode.GetString(stream.ToArray());
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Write PSX discovery results
        /// </summary>
        /// <returns>Found PSX devices</returns>
        private string ProcessPSXScanRequest()
        {
            // Runs discovery when no list is cached, or when periodic discovery is off and the
            // cached list is empty (&& binds tighter than ||). Otherwise it reruns only when the
            // IDE reports a PSX network change, no discovery is running, no scan progress window
            // is open and the IDE is not going online; in every other case the cached list is
            // reused.
            if (null == IDEForm.Instance.DiscoveredPsxDevices
                || !(IDEForm.Instance.IsStartedPeriodicDiscoveryPSX) && 0 == IDEForm.Instance.DiscoveredPsxDevices.Count())
            {
                IDEForm.Instance.DiscoveredPsxDevices = this.DiscoverPSX();
            }
            else if (!this.IsPsxDiscovering
                     && IDEForm.Instance.IsPsxNetworkChanged
                     && IDEForm.Instance.ScanProgressBarWindow == null
                     && !IDEForm.Instance.IsGoingOnline)
            {
                IDEForm.Instance.DiscoveredPsxDevices = this.DiscoverPSX();
            }
            

            ApplicationLog.Debug("PSX:Discovery", "-------------------------------------------");
            ApplicationLog.Debug("PSX:Discovery", "DiscoveredPsxDevices:");
            foreach (ScanResult psxScanResult in IDEForm.Instance.DiscoveredPsxDevices)
            {
                ApplicationLog.Debug("PSX:Discovery", "    + [" + psxScanResult.ToString() + "]");
            }
            ApplicationLog.Debug("PSX:Discovery", "-------------------------------------------");

            var results = new StringBuilder();
            foreach (var psxScanResult in IDEForm.Instance.DiscoveredPsxDevices)
            {
                // Each device becomes one frame: STX, device type, IP address, ':', MAC with '-'
                // in place of ':', ':', build version, ETX. No separator is placed between device
                // type and IP address.
                string result = string.Format(@"{0}{1}{2}:{3}:{4}{5}",
                    ((char)PacketDefines.STX).ToString(),
                    psxScanResult.DeviceType,
                    psxScanResult.IPAddress,
                    psxScanResult.MacAddress.Replace(":", "-"),
                    psxScanResult.BuildVersion,
                    ((char)PacketDefines.ETX).ToString());

                ApplicationLog.Debug("PSX:Discovery", "ProcessPSXScanRequest() : result = [" + result + "]");
                results.Append(result);
            }

            return results.ToString();
        }

        #region <Project NIC methods>

        /// <summary>
        /// Get adapter name from network address. 
        /// </summary>
        /// <param name="silentMode">silent mode ON/OFF</param>
        public string GetNicNameByProjectAddress(bool silentMode = true)
        {
            // Returns the name of an adapter on the project network: the current projectNic if it
            // qualifies, otherwise the first match. Returns empty when none match, with a warning
            // box only when silentMode is false.
            var nicName = "";
            
            //get NIC name
            var projectNicName = this.GetProjectNicName();

            // Rebuilds the candidate list and keeps adapters whose broadcast under the project
            // mask equals the project broadcast.
            List<NetworkInterface> matchingNics = this.GetMatchingNics();
            if (matchingNics.Count == 0)
            {
                if (!silentMode)
                {
                    MessageBox.Show(IDEForm.Instance, "No NIC with matching Network Address.\nCheck network hardware.", @"No Matching NIC", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return nicName;
            }
            
            //confirm to be able to get NIC name
            if ((null != this.projectNic) && matchingNics.Any(nic => nic.Id.Equals(this.projectNic.Id)))
            {
                nicName = matchingNics.FirstOrDefault(nic => nic.Id.Equals(this.projectNic.Id)).Name;
            }
            else
            {
                nicName = matchingNics[0].Name;
            }

            return nicName;
        }

        /// <param name="silentMode">silent mode ON/OFF</param>
        private string GetNicNameByHostNetwork(bool silentMode = true)
        {
            // Picks an adapter name for PSX work. With no project adapter, candidates are the
            // project-network matches; with one, every candidate adapter counts. The current
            // adapter wins when present, then the first Ethernet adapter that is up, then the
            // first candidate; empty when there are none.
            var nicName = "";

            //get NIC name
            var projectNicName = this.GetProjectNicName();
            List<NetworkInterface> matchingNics = new List<NetworkInterface>();

            if (projectNicName == "")
            {
                matchingNics = this.GetMatchingNics();
            }
            else
            {
                this.DiscoverNics();
                matchingNics = this.candidateNicArray;
            }

            if (matchingNics.Count == 0)
            {
                if (!silentMode)
                {
                    MessageBox.Show(IDEForm.Instance, "No NIC with matching Network Address.\nCheck network hardware.", @"No Matching NIC", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return nicName;
            }

            //confirm to be able to get NIC name
            if ((null != this.projectNic) && matchingNics.Any(nic => nic.Id.Equals(this.projectNic.Id)))
            {
                nicName = matchingNics.FirstOrDefault(nic => nic.Id.Equals(this.projectNic.Id)).Name;
            }
            else
            {
                //prioritize Ethernet adapter
                var ethernet = matchingNics.Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet && x.OperationalStatus == OperationalStatus.Up);

                nicName = ethernet.Count() > 0 ? ethernet.First().Name : matchingNics[0].Name;
            }

            return nicName;
        }

        /// <summary>
        /// Gets the nic mac address from a network interface.
        /// </summary>
        /// <returns>The nic mac address.</returns>
        /// <param name="networkInterface">Network interface.</param>
        public string GetProjectNicMacAddress(NetworkInterface networkInterface)
        {
            var result = "";
            if (null != networkInterface)
            {
                // Lowercase hex bytes joined by colons, e.g. 00-1A-2B-3C-4D-5E becomes
                // "00:1a:2b:3c:4d:5e". DiscoverPSX sends this text and looks for it in replies
                // with a case-sensitive Contains. Changing the case or separator changes which
                // replies are accepted. An adapter with no physical address yields "", except the
                // loopback adapter, which Mono gives none and whose hardware address is six zeros.
                var address = networkInterface.GetPhysicalAddress().GetAddressBytes();
                if (address.Length == 0 && networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback) address = new byte[6];
                result = string.Join(":", address.Select(b => b.ToString(@"X2")).ToArray()).ToLower();
            }
            return result;
        }
        /// <summary>
        /// Gets the project nic.
        /// </summary>
        public NetworkInterface GetProjectNic()
        {
            // Looks up the chosen name in the candidate list rebuilt during that call; an empty
            // name normally yields null.
            return this.GetMatchingNicByName(this.GetNicNameByHostNetwork());
        }
        
        /// <summary>
        /// Gets the project nic
        /// </summary>
        /// <param name="deviceMask"></param>
        /// <param name="deviceIpAddr"></param>
        public NetworkInterface GetProjectNic(int deviceMask, string deviceIpAddr)
        {
            // Tries the host-network choice first. Only when that is empty does it compute each
            // candidate's broadcast under the device mask, compare it with the device's own
            // broadcast and take the first match; null when nothing matches.
            NetworkInterface projectNic = null;
            string projectNicName = this.GetNicNameByHostNetwork();
            if (projectNicName != "")
            {
                projectNic = this.GetMatchingNicByName(projectNicName);
            }
            else
            {
                //get NIC name by Device side address from candidateNicArray
                List<NetworkInterface> matchingNics = new List<NetworkInterface>();
                var deviceBroadcast = GatewayManager.Instance.GetBroadcastAddress(deviceMask, deviceIpAddr);

                foreach (NetworkInterface nic in this.candidateNicArray)
                {
                    var nicAddress = Scanner.GetNicIpAddress(nic);
                    if (null != nicAddress)
                    {
                        var ipStr = nicAddress.ToString();
                        var prefixAddress = GatewayManager.Instance.GetPrefixAddress(deviceMask, ipStr);
                        var nicBroadcastAddress = GatewayManager.Instance.GetBroadcastAddress(deviceMask, prefixAddress);
                    
                        if (deviceBroadcast.Equals(nicBroadcastAddress))
                        {
                            matchingNics.Add(nic);
                        }
                    }
                }
                if (matchingNics.Count() > 0)
                {
                    projectNic = matchingNics[0];
                }
            }
            return projectNic;
        }
        #endregion

        #region <Set project nic methods>

        /// <summary>
        /// Rebuilds the candidate list only; the selected adapter and its address stay as they
        /// were.
        /// </summary>
        public void UpdateAvailableNics()
        {
            this.DiscoverNics();
        }

        /// <summary>
        /// Rebuilds the candidates and reselects the current adapter by name, which refreshes
        /// NetworkIpAddress after an address change and raises ProjectNicChanged. An adapter no
        /// longer present leaves projectNic null.
        /// </summary>
        public void VerifyNICSettings()
        {
            this.DiscoverNics();
            if (null != this.projectNic)
            {
                Scanner.Instance.SetNicByName(this.projectNic.Name);
            }
        }

        public string printInterfaces()
        {
            var iPStr = "";

            string strHostName = System.Net.Dns.GetHostName();
            ApplicationLog.Debug("\n\nComputer Name = " + strHostName);

            IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
            foreach (var ip in ipEntry.AddressList)
            {
                ApplicationLog.Debug("IPAddress = " + ip);

                // PRQA S 3111 ++
                string pattern = @"^[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+$";

                var ipAddress = ip.ToString();

                if (ipAddress.Length > 0 && Regex.IsMatch(ipAddress, pattern))
                {
                    if (iPStr.Length > 3)
                        iPStr += "," + ip;
                    else
                        iPStr += ip.ToString();
                }
                else
                {
                    ApplicationLog.Debug("  Skipping poorly formed ipAddress");
                }
                // PRQA S 3111 --
            }
            ApplicationLog.Debug("\n");

            ApplicationLog.Debug("\n\n");
            if (iPStr.Length > 3)
            {
                ApplicationLog.Debug("Laptop IP Address: " + iPStr + "\n\n");
            }
            return iPStr;
        }

        /// <summary>
        /// Raises ProjectNicChanged on the calling thread when anyone is subscribed.
        /// </summary>
        private void OnProjectNicChanged()
        {
            if (null != this.ProjectNicChanged)
            {
                this.ProjectNicChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes the candidates and lists their descriptions in candidate order;
        /// GetNicNameArray does the same for names.
        /// </summary>
        public List<string> GetNicDescriptionArray()
        {
            this.DiscoverNics();

            var descriptions = new List<string>();
            if (null != this.candidateNicArray)
            {
                descriptions.AddRange(this.candidateNicArray.Cast<NetworkInterface>().Select(networkInterface => networkInterface.Description));
            }
            return descriptions;
        }

        public List<string> GetNicNameArray()
        {
            this.DiscoverNics();

            var names = new List<string>();
            if (null != this.candidateNicArray)
            {
                names.AddRange(this.candidateNicArray.Cast<NetworkInterface>().Select(networkInterface => networkInterface.Name));
            }
            return names;
        }

        /// <summary>
        /// Refreshes the candidates and returns the first adapter whose first valid address equals
        /// ip, or null. IPAddress.Parse throws FormatException when ip is not an address.
        /// </summary>
        public NetworkInterface GetNicNameByIP(string ip)
        {
            this.DiscoverNics();

            IPAddress ipAddress = IPAddress.Parse(ip);

            NetworkInterface networkInterface = this.candidateNicArray.Where(n => Scanner.GetNicIpAddress(n).Equals(ipAddress)).FirstOrDefault();

            return networkInterface;
        }

        /// <summary>
        /// Stores the NIC settings and notifies that the project NIC changed.
        /// </summary>
        public void StoreNIC()
        {
            // The event is raised only when the settings file save succeeds; a failed save leaves
            // subscribers unnotified.
            var saveOk = BroadcastAddressFileManager.Instance.Save();
            if (!saveOk)
            {
                return;
            }

            this.OnProjectNicChanged();
        }

        /// <summary>
        /// Text of NetworkIpAddress, empty when no adapter or address is known.
        /// </summary>
        public string GetNicIPAddress()
        {
            return this.NetworkIpAddress;
        }

        /// <summary>
        /// Mask of the project adapter's first IPv4 entry as text; empty without an adapter or a
        /// mask.
        /// </summary>
        public string GetNicSubnetMask()
        {
            string subnetMaskStr = "";
            if (null != this.projectNic)
            {
                var subnetMask = Scanner.GetNicMaskAddress(this.projectNic);
                if (null != subnetMask)
                {
                    subnetMaskStr = subnetMask.ToString();
                }
            }
            return subnetMaskStr;
        }
        /// <summary>
        /// Broadcast address of the project adapter's own network, derived from NetworkIpAddress
        /// and its mask through GatewayManager; empty when no address is known. OldScan uses it
        /// when OverrideProjIp is set.
        /// </summary>
        private string GetNicIPAddressForScan()
        {
            if (NetworkIpAddress == "")
            {
                return "";
            }
            var subnetMaskStr = this.GetNicSubnetMask();
            int subnetMask = GatewayManager.Instance.GetMaskFromAddress(subnetMaskStr);
            return GatewayManager.Instance.GetBroadcastAddress(subnetMask, NetworkIpAddress);
        }
        /// <summary>
        /// Restores the adapter saved in the settings file by its description.
        /// </summary>
        public void InitNIC()
        {
            //don't display message box if nic is not found
            this.nicNotPresent = false;

            //get nic from Settings.xml
            string port;
            string gateway;
            string mask;
            string desc;
            // Read reports success separately; even on failure the out values are used, after a
            // message box.
            bool status = BroadcastAddressFileManager.Instance.Read(out port, out gateway, out desc, out mask);
            // An empty saved description means no adapter was chosen, so the current selection is
            // left untouched and no warning is shown.
            if (desc.Equals(string.Empty))
            {
                return;
            }
            if (!status)
            {
                MessageBox.Show("Unable to open Settings.xml file");
            }

            //get candidateNicArray
            bool needsUpdate = (null == this.candidateNicArray);

            // needsUpdate, taken before DiscoverNics, is true only when the candidate list has
            // never been built; it silences the missing-adapter warning on that first run.
            if (desc != "")
            {
                this.DiscoverNics();
                this.projectNic = this.GetMatchingNicByDescription(desc);
            }

            //set NetworkIpAddress
            if (null != this.projectNic)
            {
                // An adapter without a valid address clears NetworkIpAddress, which makes OldScan
                // use an unbound socket.
                var nicAddress = Scanner.GetNicIpAddress(this.projectNic);
                if (null == nicAddress)
                {
                    this.NetworkIpAddress = "";
                    return;
                }

                this.NetworkIpAddress = nicAddress.ToString();
            }
            else
            {
                // Warns and sets nicNotPresent only when candidates existed before this call; on
                // the first run a missing adapter is silent and the flag stays false.
                if (!needsUpdate)
                {
                    MessageBox.Show(IDEForm.Instance, @"Selected NIC not present. Check Network Hardware.", "NIC Not Present", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.nicNotPresent = true;
                }
            }
        }

        /// <summary>
        /// Selects by exact description after the refresh inside GetMatchingNicByDescription; empty
        /// text clears the selection. An unknown description also ends with no adapter and an empty
        /// address. ProjectNicChanged is raised in every case.
        /// </summary>
        public void SetNicByDescription(string nicDescr)
        {
            if (nicDescr == "")
            {
                this.projectNic = null;
                this.NetworkIpAddress = "";
            }
            else
            {
                this.projectNic = this.GetMatchingNicByDescription(nicDescr);
                var nicAddress = Scanner.GetNicIpAddress(this.projectNic);
                this.NetworkIpAddress = (nicAddress != null) ? nicAddress.ToString() : string.Empty;
            }
            this.OnProjectNicChanged();
        }
        /// <summary>
        /// Works like SetNicByDescription but matches by name against the candidate list as last
        /// built, without refreshing it first.
        /// </summary>
        public void SetNicByName(string nicName)
        {
            if (nicName == "")
            {
                this.projectNic = null;
                this.NetworkIpAddress = "";
            }
            else
            {
                this.projectNic = this.GetMatchingNicByName(nicName);
                var nicAddress = Scanner.GetNicIpAddress(this.projectNic);
                this.NetworkIpAddress = (nicAddress != null) ? nicAddress.ToString() : string.Empty;
            }
            this.OnProjectNicChanged();
        }
        #endregion

        #region <Get project nic methods>
        /// <summary>
        /// Gets the name of the project nic.
        /// </summary>
        /// <returns>The project nic name.</returns>
        public string GetProjectNicName()
        {
            var nicName = "";
            if (null != this.projectNic)
            {
                nicName = this.projectNic.Name;
            }
            return nicName;
        }
        /// <summary>
        /// Gets the description of the project nic.
        /// </summary>
        /// <returns>The project nic description.</returns>
        public string GetProjectNicDescription()
        {
            var nicDescription = "";
            if (null != this.projectNic)
            {
                nicDescription = this.projectNic.Description;
            }
            return nicDescription;
        }

        /// <summary>
        /// A description longer than one character counts as a real selection; otherwise the
        /// outputs read "Automatic Selection" with empty address and mask.
        /// </summary>
        public void GetProjectNicInfo(out string nicName, out string nicAddress, out string nicMaskAddress)
        {
            var nicDescription = "";
            if (null != this.projectNic)
            {
                nicDescription = this.projectNic.Description;
            }

            if (1 < nicDescription.Length)
            {
                nicName = this.GetProjectNicName();
                nicAddress = this.GetNicIPAddress();
                nicMaskAddress = this.GetNicSubnetMask();
            }
            else
            {
                nicName = "Automatic Selection";
                nicAddress = "";
                nicMaskAddress = "";
            }
        }
        #endregion

        /// <summary>
        /// Displays the interfaces in a debug window.
        /// </summary>
        private void DisplayNICsInDebugWindow()
        {
            // Building the table also replaces the candidate list, using the looser rules of
            // DiscoverNicsDebugWindow.
            var nicTableStr = this.DiscoverNicsDebugWindow();

            var dbgWndow = new DebugWindow();//Debug window Init() not needed
            dbgWndow.Text += "NetworkAccess Interface List";
            dbgWndow.DebugString = nicTableStr;
            dbgWndow.Show();
        }

        /// <summary>
        /// Rebuilds candidateNicArray from all system adapters. An adapter qualifies when it is
        /// Ethernet, wireless, PPP or the loopback case described below, and has at least one
        /// unicast entry whose IPv4Mask is present and in valid format. isOptionalNIC makes sure an
        /// adapter with several such entries is added once.
        /// </summary>
        private void DiscoverNics()
        {
            this.candidateNicArray = new List<NetworkInterface>();

            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                var isOptionalNIC = false;
                var isEthernet = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
                var isWireless = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
                var isPpp = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ppp);

                // The loopback adapter is one too where the scan setting points the designer at this machine.
                var isOkInterfaceType = (isEthernet || isWireless || isPpp || (NetworkInterfaceType.Loopback == networkInterface.NetworkInterfaceType && NetworkSettings.ScanAdapterPrefix.StartsWith("127.")));
                var hasIpAddresses = false;

                var unicastIPAddressInformationCollection = networkInterface.GetIPProperties().UnicastAddresses;
                if (0 < unicastIPAddressInformationCollection.Count)
                {
                    foreach (UnicastIPAddressInformation unicastIPAddressInformation in unicastIPAddressInformationCollection)
                    {
                        if ((null != unicastIPAddressInformation.IPv4Mask) && unicastIPAddressInformation.IPv4Mask.ToString().IsValidIpAddressFormat())
                        {
                            hasIpAddresses = true;
                            if ((isOkInterfaceType) && (false == isOptionalNIC) && hasIpAddresses)
                            {
                                isOptionalNIC = true;
                                this.candidateNicArray.Add(networkInterface);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs every adapter's details and rebuilds candidateNicArray with Ethernet and wireless
        /// adapters only. displayRejectedNics is true, so an accepted type is added at the end even
        /// without a unicast address, and masks are not checked as in DiscoverNics.
        /// </summary>
        private void DiscoverNicsConsole()
        {
            var displayRejectedNics = true;
            this.candidateNicArray = new List<NetworkInterface>();

            ApplicationLog.Debug("\n\nNetwork Interfaces:\n");

            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            var i = 1;
            foreach (var networkInterface in networkInterfaces)
            {
                var isOptionalNIC = false;

                ApplicationLog.Debug("[" + i++ + "]");
                ApplicationLog.Debug("    Physical Address = " + networkInterface.GetPhysicalAddress());
                ApplicationLog.Debug("    Id               = " + networkInterface.Id);
                ApplicationLog.Debug("    Name             = " + networkInterface.Name);
                ApplicationLog.Debug("    Description      = " + networkInterface.Description);
                ApplicationLog.Debug("    Interface Type   = " + networkInterface.NetworkInterfaceType);

                var isEthernet = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
                var isWireless = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
                var isOkInterfaceType = (isEthernet || isWireless);

                var ipProperties = networkInterface.GetIPProperties();
                ApplicationLog.Debug("    DnsSuffix        = " + ipProperties.DnsSuffix);

                var ipAddressCollection = ipProperties.DnsAddresses;
                if (0 < ipAddressCollection.Count)
                {
                    ApplicationLog.Debug("\n    DNS IPs:");
                    foreach (var ip in ipAddressCollection)
                    {
                        ApplicationLog.Debug("      " + ip);
                    }
                }

                var gatewayIpAddressInformationCollection = ipProperties.GatewayAddresses;
                if (0 < gatewayIpAddressInformationCollection.Count)
                {
                    ApplicationLog.Debug("\n    Gateway IPs:");
                    foreach (var gateIpAddressInformation in gatewayIpAddressInformationCollection)
                    {
                        ApplicationLog.Debug("      " + gateIpAddressInformation.Address);
                    }
                }
                var ipAddressInformationCollection = ipProperties.AnycastAddresses;
                if (0 < ipAddressInformationCollection.Count)
                {
                    ApplicationLog.Debug("\n    Anycast IPs:");
                    foreach (var ipAddressInformation in ipAddressInformationCollection)
                    {
                        ApplicationLog.Debug("      " + ipAddressInformation.Address);
                    }
                }
                var multicastIpAddressInformationCollection = ipProperties.MulticastAddresses;
                if (0 < multicastIpAddressInformationCollection.Count)
                {
                    ApplicationLog.Debug("\n    Multicast IPs:");
                    foreach (var multicastIpAddressInformation in multicastIpAddressInformationCollection)
                    {
                        ApplicationLog.Debug("      " + multicastIpAddressInformation.Address);
                    }
                }

                var unicastIPAddressInformationCollection = ipProperties.UnicastAddresses;
                if (0 < unicastIPAddressInformationCollection.Count)
                {
                    ApplicationLog.Debug("\n    Unicast IPs:");
                    foreach (var unicastIpAddressInformation in unicastIPAddressInformationCollection)
                    {
                        ApplicationLog.Debug("      " + unicastIpAddressInformation.Address);

                        //don't check address, just check interface type
                        if (isOkInterfaceType && (false == isOptionalNIC))
                        {
                            isOptionalNIC = true;
                            this.candidateNicArray.Add(networkInterface);
                        }
                    }
                }

                var streamCollection = ipProperties.WinsServersAddresses;
                if (0 < streamCollection.Count)
                {
                    ApplicationLog.Debug("\n    WinsServers IP Addresses:");
                    foreach (var ip in streamCollection)
                    {
                        ApplicationLog.Debug("      " + ip);
                    }
                }
                // IPv4 and IPv6 property reads can throw NetworkInformationException; it is
                // tagged, logged, and the listing continues.
                if (networkInterface.Supports(NetworkInterfaceComponent.IPv4))
                {
                    try
                    {
                        var ipv4 = ipProperties.GetIPv4Properties();
                        if (ipv4 != null)
                        {
                            ApplicationLog.Debug("\n    IPv4 Properties:" + ipv4);
                            ApplicationLog.Debug("      Index = " + ipv4.Index);
                            ApplicationLog.Debug("      MTU = " + ipv4.Mtu);
                        }
                    }
                    catch (NetworkInformationException exception)
                    {
                        // PRQA S 3755 ++
                        exception.Data.Add("Exception Filter", "NetworkInformationException");
                        ApplicationLog.Error(exception);
                        // PRQA S 3755 --
                    }
                }
                if (networkInterface.Supports(NetworkInterfaceComponent.IPv6))
                {
                    try
                    {
                        var ipv6 = ipProperties.GetIPv6Properties();
                        if (ipv6 != null)
                        {
                            ApplicationLog.Debug("\n    IPv6 Properties:" + ipv6);
                            ApplicationLog.Debug("      Index = " + ipv6.Index);
                            ApplicationLog.Debug("      MTU = " + ipv6.Mtu);
                        }
                    }
                    catch (NetworkInformationException exception)
                    {
                        // PRQA S 3755 ++
                        exception.Data.Add("Exception Filter", "NetworkInformationException");
                        ApplicationLog.Error(exception);
                        // PRQA S 3755 --
                    }
                }
                if (displayRejectedNics && isOkInterfaceType && (false == isOptionalNIC))
                {
                    this.candidateNicArray.Add(networkInterface);
                }

                ApplicationLog.Debug("\n");
            }
        }

        
        /// <summary>
        /// Builds the debug window text: a short table with one status line per adapter, a blank
        /// line, then the full details. Also rebuilds candidateNicArray with Ethernet and wireless
        /// adapters whether or not they have addresses.
        /// </summary>
        private string DiscoverNicsDebugWindow()
        {
            var needToDisplayNotes = true;

            // PRQA S 3575 ++
            var shortNicDescriptionTableSw = new StringWriter(new StringBuilder());
            // PRQA S 3575 --
            var longNicDescriptionTableSw = new StringWriter(new StringBuilder());

            var counter = 1;
            this.candidateNicArray = new List<NetworkInterface>();

            longNicDescriptionTableSw.WriteLine("\n\nNetwork Interfaces:\n");

            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            var i = 1;
            foreach (var networkInterface in networkInterfaces)
            {
                var isOptionalNIC = false;

                longNicDescriptionTableSw.WriteLine("[" + i++ + "]");
                longNicDescriptionTableSw.WriteLine("    Physical Address = " + networkInterface.GetPhysicalAddress());
                longNicDescriptionTableSw.WriteLine("    Id               = " + networkInterface.Id);
                longNicDescriptionTableSw.WriteLine("    Name             = " + networkInterface.Name);
                longNicDescriptionTableSw.WriteLine("    Description      = " + networkInterface.Description);
                longNicDescriptionTableSw.WriteLine("    Interface Type   = " + networkInterface.NetworkInterfaceType);

                var isEthernet = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
                var isWireless = (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
                var isOkInterfaceType = (isEthernet || isWireless);

                var shortNicInfoStr = "[" + counter++ + "]\t" + networkInterface.NetworkInterfaceType + "\t" + networkInterface.Description;
                var nicRejected = false;

                // Status words: REJECTED for other types; CONDITIONAL for an accepted type without
                // unicast addresses, because needToDisplayNotes is true; INCLUDED otherwise. A
                // line reads like "[2]\tEthernet\t<description>\t\tINCLUDED".
                if (!isOkInterfaceType)
                {
                    shortNicInfoStr += "\t\tREJECTED: Not Ethernet or Wireless";
                    nicRejected = true;
                }

                var ipProperties = networkInterface.GetIPProperties();
                longNicDescriptionTableSw.WriteLine("    DnsSuffix        = " + ipProperties.DnsSuffix);

                var ipAddressCollection = ipProperties.DnsAddresses;
                if (0 < ipAddressCollection.Count)
                {
                    longNicDescriptionTableSw.WriteLine("\n    DNS IPs:");
                    foreach (var ip in ipAddressCollection)
                    {
                        longNicDescriptionTableSw.WriteLine("      " + ip);
                    }
                }

                var gatewayIpAddressInformationCollection = ipProperties.GatewayAddresses;
                if (0 < gatewayIpAddressInformationCollection.Count)
                {
                    longNicDescriptionTableSw.WriteLine("\n    Gateway IPs:");
                    foreach (var gatewayIpAddressInformation in gatewayIpAddressInformationCollection)
                    {
                        longNicDescriptionTableSw.WriteLine("      " + gatewayIpAddressInformation.Address);
                    }
                }

                var ipAddressInformationCollection = ipProperties.AnycastAddresses;
                if (0 < ipAddressInformationCollection.Count)
                {
                    longNicDescriptionTableSw.WriteLine("\n    Anycast IPs:");
                    foreach (var ipAddressInformation in ipAddressInformationCollection)
                    {
                        longNicDescriptionTableSw.WriteLine("      " + ipAddressInformation.Address);
                    }
                }

                var multicastIpAddressInformationCollection = ipProperties.MulticastAddresses;
                if (0 < multicastIpAddressInformationCollection.Count)
                {
                    longNicDescriptionTableSw.WriteLine("\n    Multicast IPs:");
                    foreach (var multicastIpAddressInformation in multicastIpAddressInformationCollection)
                    {
                        longNicDescriptionTableSw.WriteLine("      " + multicastIpAddressInformation.Address);
                    }
                }

                var unicastIPAddressInformationCollection = ipProperties.UnicastAddresses;
                if (0 < unicastIPAddressInformationCollection.Count)
                {
                    longNicDescriptionTableSw.WriteLine("\n    Uniicast IPs:");
                    foreach (var unicastIPAddressInformation in unicastIPAddressInformationCollection)
                    {
                        longNicDescriptionTableSw.WriteLine("      " + unicastIPAddressInformation.Address);

                        //don't check address, just check interface type
                        if (isOkInterfaceType && (false == isOptionalNIC))
                        {
                            isOptionalNIC = true;
                            this.candidateNicArray.Add(networkInterface);
                        }
                    }
                }
                else
                {
                    if (!nicRejected)
                    {
                        if (needToDisplayNotes)
                        {
                            shortNicInfoStr += "\t\tCONDITIONAL: No Unicast IPs";
                        }
                        else
                        {
                            shortNicInfoStr += "\t\tREJECTED: No Unicast IPs";
                        }
                        nicRejected = true;
                    }
                }

                var winsServersIpAddresses = ipProperties.WinsServersAddresses;
                if (0 < winsServersIpAddresses.Count)
                {
                    longNicDescriptionTableSw.WriteLine("\n    WinsServers IP Addresses:");
                    foreach (var ip in winsServersIpAddresses)
                    {
                        longNicDescriptionTableSw.WriteLine("      " + ip);
                    }
                }
                if (networkInterface.Supports(NetworkInterfaceComponent.IPv4))
                {
                    try
                    {
                        var ipv4 = ipProperties.GetIPv4Properties();
                        if (null != ipv4)
                        {
                            longNicDescriptionTableSw.WriteLine("\n    IPv4 Properties:" + ipv4);
                            longNicDescriptionTableSw.WriteLine("      Index = " + ipv4.Index);
                            longNicDescriptionTableSw.WriteLine("      MTU = " + ipv4.Mtu);
                        }
                    }
                    catch (NetworkInformationException exception)
                    {
                        // PRQA S 3755 ++
                        exception.Data.Add("Exception Filter", "NetworkInformationException");
                        ApplicationLog.Error(exception);
                        // PRQA S 3755 --
                        longNicDescriptionTableSw.WriteLine(exception.ToString());
                    }
                }
                if (networkInterface.Supports(NetworkInterfaceComponent.IPv6))
                {
                    try
                    {
                        var ipv6 = ipProperties.GetIPv6Properties();
                        if (null != ipv6)
                        {
                            longNicDescriptionTableSw.WriteLine("\n    IPv6 Properties:" + ipv6);
                            longNicDescriptionTableSw.WriteLine("      Index = " + ipv6.Index);
                            longNicDescriptionTableSw.WriteLine("      MTU = " + ipv6.Mtu);
                        }
                    }
                    catch (NetworkInformationException exception)
                    {
                        // PRQA S 3755 ++
                        exception.Data.Add("Exception Filter", "NetworkInformationException");
                        ApplicationLog.Error(exception);
                        // PRQA S 3755 --
                        longNicDescriptionTableSw.WriteLine(exception.ToString());
                    }
                }
                // we do not care whether interface has address.
                if (needToDisplayNotes && isOkInterfaceType && (false == isOptionalNIC))
                {
                    this.candidateNicArray.Add(networkInterface);
                }

                longNicDescriptionTableSw.WriteLine();

                if (!nicRejected)
                {
                    shortNicInfoStr += "\t\tINCLUDED";
                }

                shortNicDescriptionTableSw.WriteLine(shortNicInfoStr);
            }

            var shortNicDescriptionTableStr = shortNicDescriptionTableSw.ToString();
            var longNicDescriptionTableStr = longNicDescriptionTableSw.ToString();
            return shortNicDescriptionTableStr + "\r\n\r\n" + longNicDescriptionTableStr;
        }
        /// <summary>
        /// Refreshes the candidates and returns the first with exactly this description, or null.
        /// </summary>
        public NetworkInterface GetMatchingNicByDescription(string descr)
        {
            this.DiscoverNics();

            if (null == this.candidateNicArray)
            {
                return null;
            }

            return this.candidateNicArray.FirstOrDefault(networkInterface => (networkInterface.Description == descr));
        }

        /// <summary>
        /// Searches the list from the last rebuild without refreshing it; the name must match
        /// exactly, case included.
        /// </summary>
        private NetworkInterface GetMatchingNicByName(string name)
        {
            return this.candidateNicArray.FirstOrDefault(networkInterface => (networkInterface.Name == name));
        }

        /// <summary>
        /// Gets the matching nics.
        /// </summary>
        private List<NetworkInterface> GetMatchingNics()
        {
            // Compares as text: each candidate's first valid address is reduced with the project
            // mask to a prefix, then to a broadcast, which must equal the project broadcast text.
            // Adapters without an address are skipped.
            var matchingNics = new List<NetworkInterface>();
            this.DiscoverNics();

            var subnetMask = IDEForm.Instance.NetworkAddress.GatewayMask;
            var deviceBroadcast = IDEForm.Instance.NetworkAddress.BroadcastAddress;

            foreach (NetworkInterface networkInterface in this.candidateNicArray)
            {
                var ipAddress = Scanner.GetNicIpAddress(networkInterface);
                if (null != ipAddress)
                {
                    var ipStr = ipAddress.ToString();
                    var prefixAddress = GatewayManager.Instance.GetPrefixAddress(subnetMask, ipStr);
                    var nicBroadcastAddress = GatewayManager.Instance.GetBroadcastAddress(subnetMask, prefixAddress);

                    if (deviceBroadcast.Equals(nicBroadcastAddress))
                    {
                        matchingNics.Add(networkInterface);
                    }
                }
            }
            return matchingNics;
        }

        /// <summary>
        /// True as soon as a second candidate adapter lies on the project network by
        /// EqualsNetworkAddress; one or none gives false.
        /// </summary>
        public bool HasDuplicateNic()
        {
            this.DiscoverNics();
            int matching = 0;
            foreach (NetworkInterface networkInterface in this.candidateNicArray)
            {
                var deviceMask = Scanner.GetNicMaskAddress(networkInterface);
                var deviceIp = Scanner.GetNicIpAddress(networkInterface);
                if (null != deviceIp && null != deviceMask)
                {
                    var ipMask = deviceMask.ToString();
                    var ip = deviceIp.ToString();

                    var result = EqualsNetworkAddress(ipMask, ip);

                    if (result)
                    {
                        matching++;
                    }
                    if (1 < matching)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool EqualsNetworkAddress(string targetMask, string targetIp)
        {
            if (String.IsNullOrEmpty(targetMask) || String.IsNullOrEmpty(targetIp))
            {
                return false;
            }

            int subnetMask = IDEForm.Instance.NetworkAddress.GatewayMask;

            if (0 == subnetMask)
            {
                return false;
            }

            var deviceBroadcast = IDEForm.Instance.NetworkAddress.BroadcastAddress;
            var subnetMaskString = GatewayManager.Instance.GetMaskAddress(subnetMask);

            if (String.IsNullOrEmpty(deviceBroadcast) || String.IsNullOrEmpty(subnetMaskString))
            {
                return false;
            }

            //class C subnet
            int offsetBytes = (16 == subnetMask) ? 2 : 3;

            string[] maskArray = subnetMaskString.Split('.');
            string[] deviceArray = deviceBroadcast.Split('.');
            string[] nicMaskArray = targetMask.Split('.');
            string[] nicIpArray = targetIp.Split('.');

            if ((deviceArray.Length < offsetBytes) || (maskArray.Length < offsetBytes) || (nicIpArray.Length < offsetBytes) || (nicMaskArray.Length < offsetBytes))
            {
                return false;
            }

            for (int i = 0; i < offsetBytes; i++)
            {
                if (false == maskArray[i].Equals(nicMaskArray[i]))
                {
                    return false;
                }
            }
            for (int i = 0; i < offsetBytes; i++)
            {
                if (false == deviceArray[i].Equals(nicIpArray[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first unicast address whose text passes IsValidIpAddressFormat, in the order
        /// the system lists them; null for a null adapter or when none passes.
        /// </summary>
        public static IPAddress GetNicIpAddress(NetworkInterface networkInterface)
        {
            if (null != networkInterface)
            {
                var ipProperty = networkInterface.GetIPProperties();
                if (null != ipProperty)
                {
                    var unicastIPAddressInformationCollection = ipProperty.UnicastAddresses;
                    if (0 < unicastIPAddressInformationCollection.Count)
                    {
                        foreach (
                            UnicastIPAddressInformation unicastIPAddressInformation in unicastIPAddressInformationCollection)
                        {
                            if (unicastIPAddressInformation.Address.ToString().IsValidIpAddressFormat())
                            {
                                return unicastIPAddressInformation.Address;
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// First IPv4 unicast entry with a present mask in valid format; unlike GetNicIpAddress it
        /// filters by address family, so the address and the mask can come from different entries.
        /// </summary>
        private static IPAddress GetNicMaskAddress(NetworkInterface networkInterface)
        {
            if (null != networkInterface)
            {
                var ipProperty = networkInterface.GetIPProperties();
                if (null != ipProperty)
                {
                    var unicastIPAddressInformationCollection = ipProperty.UnicastAddresses;
                    if (0 < unicastIPAddressInformationCollection.Count)
                    {
                        foreach (
                            UnicastIPAddressInformation unicastIPAddressInformation in unicastIPAddressInformationCollection)
                        {
                            if ((null != unicastIPAddressInformation.IPv4Mask)
                             && (AddressFamily.InterNetwork == unicastIPAddressInformation.Address.AddressFamily)
                             && unicastIPAddressInformation.IPv4Mask.ToString().IsValidIpAddressFormat())
                            {
                                return unicastIPAddressInformation.IPv4Mask;
                            }
                        }
                    }
                }
            }
            return null;
        }

        #endregion

        #region properties

        /// <summary>
        /// True only while OldScan or NewScan runs; both check it at their start, so an overlapping
        /// scan returns empty.
        /// </summary>
        public bool Busy { get; private set; }

        /// <summary>
        /// Text of the project adapter's address; empty means no adapter or address is known, which
        /// OldScan treats as a request for an unbound socket.
        /// </summary>
        public string NetworkIpAddress { get; private set; }

        #endregion properties
    }
}
