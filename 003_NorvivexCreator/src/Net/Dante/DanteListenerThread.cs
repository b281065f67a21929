/*
 * Runs a background loop that takes device-network commands queued by other threads, carries each
 * one out as a request/reply exchange over the shared IPC client, and hands any text result to
 * IDEForm.Instance.ReceiveNetworkMessage. The public static methods only build a DanteCmd and put
 * it in the lock-guarded MessageQueue through QueueCmd. On the listener thread, GetCmd sorts
 * queued commands into a high or low priority queue by the Rx and Tx device names selected on the
 * UI, drops duplicates, and returns one command per pass. Each pass also polls monitor and ConMon
 * data, filters repeated clock and interface reports, and sends a process-data request. Every IPC
 * call goes through a wrapper that holds Global.DanteDllMut and is skipped while
 * Global.DanteDllInit is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// Creator end of the Dante workflow.  
    /// 1. Pulls waiting messages from the Dante messageQueue
    /// 2. Dispatches proper work
    /// 3. Populates the "MessageQueue" with Creator dependent messages for the main thread to process
    /// </summary>
    internal class DanteListenerThread : NetworkListenerThread
    {
        #region Constants and Enumerations

        /// <summary>
        /// One queued request. QueueCmd is the only place that creates one, and GetCmd and the
        /// dispatch switch consume it. RxName and TxName choose the priority queue, Key decides
        /// duplicate removal, and Data is the only field the handlers read.
        /// </summary>
        private class DanteCmd
        {
            public CMD_CODE Cmd;                // Command code 
            public string Data;                 // Data associated with the command 
            /// <summary>
            /// QueueCmd builds the Key from the four other fields, so two commands count as
            /// duplicates only when code, both names and data all match exactly.
            /// </summary>
            public string Key;                  // Unique cmd + data identifier assigned to each command 
            /// <summary>
            /// DispatchCmdsToPriorityQueues compares this with highPriorityRxName. Callers put
            /// either the device name, the priority marker or an empty string here; an empty string
            /// never promotes on the Rx side.
            /// </summary>
            public string RxName;               // Rx device name (supplied without any garnishments) 
            /// <summary>
            /// Same rule as RxName, checked against highPriorityTxName, and the Tx check runs
            /// first. The Tx-keyed requests put the device here and leave RxName empty.
            /// </summary>
            public string TxName;               // Tx device name (supplied without any garnishments) 
        }

        /// <summary>
        /// The numeric value of each member is written, right-aligned in six characters, at the
        /// start of every message passed to ReceiveNetworkMessage. Members take consecutive values
        /// from 0, so inserting or reordering a member changes the number of every member after it.
        /// Example: PKG_GetDiscoverDevices is 6 and its reply starts with five spaces and the digit
        /// 6.
        /// </summary>
        public enum CMD_CODE
        {
            PKG_GetRxChannelNames = 0,              // RX 
            PKG_GetRxChannelSubscriptionsAll,
            PKG_GetRxChannelStatuses,
            PKG_GetRxFlowInfoAll,

            PKG_GetTxChannelAll,                    // TX 
            PKG_GetTxChannelNames,

            PKG_GetDiscoverDevices,                 // DISCOVERY TAB 


            /// <summary>
            /// Value 7. No method here queues it; it only prefixes the monitor packets that the
            /// loop forwards by itself, and the switch sends it to the default case.
            /// </summary>
            MonitorData,
            /// <summary>
            /// Value 8. It is a queued command, and it is also the prefix for every forwarded
            /// ConMon packet, for forced-down keep-alive reports and for interface aux replies.
            /// </summary>
            RequestConMonData,
            RequestInterfaceByName,

            MarkStale,
            UpdateStale,

            RequestGPIOValueChange,

            RequestAllDevicesInterfaceInfo,
            RequestAllDevicesClockInfo,

            RequestReconfirmDevices,
            RequestReconfirmDevice,

            RequestSubscribeToMetering,
            RequestRepopulateRxRouting,
            RequestRepopulateTxRouting,

            GetInterfaceAux,                          // MONITORING AUX INFO 
            GetChannelSampleRate,
            GetDeviceLatency,
            GetDeviceLatencyMin,
            GetTxChannels,
            GetRxChannels,

            // Management commands 
            RequestSubscribeChannel,
            RequestRemoveSubscription,
            RequestSetDeviceLatency,
            RequestSubscribeBulk,
            RequestUnsubscribeBulk,
            RequestRenameDevice,
            RequestSetPreferredMaster,
            RequestSetSwitchConfig,
            RequestSetSwitchRedundant,

            RequestSetInterfaceDynamic,
            RequestSetInterfaceStatic,

            RequestSubscribeOneToOne,
            RequestSubscribeAllToOne,
            RequestRemoveSubscriptions,
            RequestUnsubscribeFromMetering,
            RequestSetTxChannelLabel,
            RequestSetRxChannelName,
            RequestSubscribeStatus,
            RequestSubscribeGlobalStatus,

            GetTxFlowInfo,
            RequestAddTxFlow,
            RequestSetTxFlowName,
            RequestAddChannelToTxFlow,
            RequestRemoveChannelFromTxFlow,
            RequestDeleteTxFlow,
            RequestKeepAlive,
            RequestKeepAliveTimerCheck,

            RequestAddIfFilter,
            RequestRemoveDevice,

            GetMaxFlows,
            GetMaxSlots,

            DDM_GetDDMList,
            DDM_DDMLogin,
            DDM_DDMLogout,
            DDM_GetState,
            DDM_GetNumDomains,
            DDM_GetDomainName,
            DDM_SetCurrentDomain,


            /// <summary>
            /// Sentinel with value 64. GetCmd returns a command with this code when both priority
            /// queues are empty, and the dispatch switch sends it to its default case.
            /// </summary>
            END_OF_CMD_CODE,

        }

        /// <summary>
        /// Carries the device name to handlers of ProcessRequestSetSwitchConfigDone. The name is
        /// the raw first field of the command data, taken before any IPC call.
        /// </summary>
        public class ProcessRequestSetSwitchConfigDoneArgs : EventArgs
        {
            public string DeviceName { get; private set; }

            public ProcessRequestSetSwitchConfigDoneArgs(string deviceName)
            {
                DeviceName = deviceName;
            }
        }

        /// <summary>
        /// Log category used by the debug dump at the end of DanteRequestConmonByType.
        /// </summary>
        private const string MODULE_NAME = "DanteListenerThread";

        /// <summary>
        /// Equals the field width of the "{0,6:G}" format used for every outgoing prefix, so the
        /// two must change together. Example: code 8 becomes five spaces followed by 8, six
        /// characters in all.
        /// </summary>
        public const int CmdCodeLength = 6;                                  // Length of the byte count indicator in the dante notification queue 
        /// <summary>
        /// ASCII group separator. Every ConMon packet the loop inspects starts with it, as the
        /// "type=clock" and "type=if" prefix checks show.
        /// </summary>
        public const char GroupSeparator = '\u001D';                         // AUDINATE (used for channel group delimiting) 
        /// <summary>
        /// ASCII record separator, RS in the examples here. It splits the records of the discovery
        /// reply, the fields of ConMon packets, the channel name lists and the interface aux data.
        /// </summary>
        public const char RecordSeparator = '\u001E';                        // AUDINATE (used for main delimiting) 
        /// <summary>
        /// ASCII unit separator, US in the examples here. It splits a command's Data into
        /// arguments, and the first field is normally the device name. It also separates a device
        /// name from its value in replies.
        /// </summary>
        public const char UnitSeparator = '\u001F';                          // AUDINATE (used for field delimiting) 
        /// <summary>
        /// Marker put in RxName and/or TxName by polling and housekeeping requests.
        /// DispatchCmdsToPriorityQueues treats it as a match for the selected device, so these
        /// requests go ahead of ordinary traffic once the matching UI name is non-empty.
        /// </summary>
        private const string NorvivexPriority = "NORVIVEX_PRIORITY";
        /// <summary>
        /// Ends each field of every IPC request string built by the DANTE_ and DDM_ methods,
        /// including most final fields.
        /// </summary>
        public const char LineSeparator = '\n';                             // Used for delimiting fields in IPC requests 
        /// <summary>
        /// Every IPC request begins with this token and a LineSeparator, followed by the numeric
        /// command id.
        /// </summary>
        private const string ReqF = "REQ";
        /// <summary>
        /// ProcessMsgPkgGetDiscoverDevices both writes and splits on this character, so a device
        /// record must not contain it or the cache would gain an extra, broken entry.
        /// </summary>
        public const char DomainDelimiter = ':';

        #endregion
        /// <summary>
        /// Caches device names for access potentially from either context
        /// The format of each entry is deviceName<UnitSeparator>numChannels
        /// </summary>
        private static string[] cacheDeviceNames = {};

        /// <summary>
        /// Counts every RequestReconfirmDevices call, including the ones that do not queue
        /// anything. Only multiples of 4 queue a command.
        /// </summary>
        private static int reconfirmRequestCount = 0;              // used for suppressing ReconfirmDevices polling 
        /// <summary>
        /// Goes up by one for each processed keep-alive check. AliveTimer values are snapshots of
        /// it, so gaps are measured in checks, not in seconds.
        /// </summary>
        private static int timerCallCount = 0;                     // incremented at intervals set by timer in main OnStart 
                                                                   // defined in listenerMain.cs 
        private bool removeRepeatedCmdsInHighPriorityQueue;
        /// <summary>
        /// This flag and removeRepeatedCmdsInHighPriorityQueue are set whenever
        /// DispatchCmdsToPriorityQueues adds to the matching queue, and FilterRepeatedCmds clears
        /// them through its ref parameter. Duplicate removal therefore runs only after new commands
        /// arrive.
        /// </summary>
        private bool removeRepeatedCmdsInLowPriorityQueue;


        // Keep-alive table: device name -> timerCallCount at the time the device was last seen.
        // Updated from clock info and conmon requests; checked by the keep-alive timer check,
        // which reports a device as down when it has not been seen for too long.
        private static readonly Dictionary<string, int> AliveTimer = new Dictionary<string, int>();
        // Last reported interface info per device, filled by RequestAddIfFilter
        private static readonly Dictionary<string, string> InterfaceTable =
            new Dictionary<string, string>();

        /// Dictionary containing a map of the last reported clock info
        /// if an updated clock info message is the same as the last reported message, then suppress the message
        private readonly Dictionary<string,string> clockTable = new Dictionary<string, string>();

        //app queue
        private static Queue highPriorityMessageQueue = new Queue();
        /// <summary>
        /// Both priority queues are used only on the listener thread, through GetCmd. GetCmd
        /// replaces them with new Queue objects when the UI selection changes, which is why they
        /// are not readonly.
        /// </summary>
        private static Queue lowPriorityMessageQueue = new Queue();
        /// <summary>
        /// The only queue shared across threads. QueueCmd enqueues and GetCmd drains while holding
        /// a lock on this same object, and no other code touches it.
        /// </summary>
        private static readonly Queue MessageQueue = new Queue();
        /// <summary>
        /// Snapshots of the UI names taken by GetCmd. They trail rxNameOnUi and txNameOnUi until
        /// the next GetCmd call sees the difference and re-sorts both priority queues.
        /// </summary>
        private static string highPriorityRxName = String.Empty;
        private static string highPriorityTxName = String.Empty;
        /// <summary>
        /// Written by SetRxDeviceNameOnUi and SetTxDeviceNameOnUi and read only by GetCmd. An empty
        /// string means no device is selected on that side, so no command is promoted by its name
        /// on that side.
        /// </summary>
        private static string rxNameOnUi = String.Empty;
        private static string txNameOnUi = String.Empty;

        // IPC client //
        public static DanteIPC DanteClient = DanteIPC.Instance;


        #region Utility Method

        #region Cached access

        /// <summary>
        /// Gets the device name at the specified device index from the cache
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <returns></returns>
        public static string CacheGetDeviceNameFromIndex(int deviceIndex)
        {
            string rc = "";

            // Returns "" for an empty cache, for a first entry that is not exactly name, US,
            // count, or for an index outside 0 to Length - 1. Only the first entry's format is
            // checked. Example: with entries "amp1" US "8" and "amp2" US "16", index 1 gives
            // "amp2" and index 2 gives "".
            if (cacheDeviceNames.Length != 0
                && cacheDeviceNames[0].Split(UnitSeparator).Length == 2
                && (deviceIndex >= 0 && deviceIndex < cacheDeviceNames.Length))
                rc = cacheDeviceNames[deviceIndex].Split(UnitSeparator)[0];

            return rc;
        }

        /// <summary>
        /// Gets the total number of known devices in the cache
        /// </summary>
        /// <returns></returns>
        public static int CacheGetNumDevices()
        {
            int rc = 0;

            // Uses the same first-entry format check as CacheGetDeviceNameFromIndex, so the two
            // report an empty cache together. Otherwise every array entry counts as one device.
            if (cacheDeviceNames.Length != 0 && cacheDeviceNames[0].Split(UnitSeparator).Length == 2)
                rc = cacheDeviceNames.Length;

            return rc;
        }

        #endregion

        #region Cmd Queue Methods

        /// <summary>
        /// Puts the device in RxName with an empty TxName, so the command is promoted only when
        /// this device is the selected Rx device. ProcessGetChannelSampleRate then queries channel
        /// index 0 and replies with code 21.
        /// </summary>
        public static void GetChannelSampleRate(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetChannelSampleRate, deviceName, "", inData);
        }

        /// <summary>
        /// Rx-keyed like GetChannelSampleRate. The reply from ProcessGetDeviceLatency is code 22,
        /// the device name, US and the value, where a skipped or failed query shows as 0 or -1.
        /// </summary>
        public static void GetDeviceLatency(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetDeviceLatency, deviceName, "", inData);
        }

        /// <summary>
        /// Same routing as GetDeviceLatency; the reply carries code 23 and the minimum latency
        /// value.
        /// </summary>
        public static void GetDeviceLatencyMin(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetDeviceLatencyMin, deviceName, "", inData);
        }

        /// <summary>
        /// The device name goes in RxName, so promotion follows the selected Rx device here too.
        /// The reply carries code 24 and the Tx channel count.
        /// </summary>
        public static void GetDeviceTxChannels(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetTxChannels, deviceName, "", inData);
        }


        /// <summary>
        /// The reply carries code 25, the device name, US and the Rx channel count returned by IPC
        /// request 12.
        /// </summary>
        public static void GetDeviceRxChannels(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetRxChannels, deviceName, "", inData);
        }

        /// <summary>
        /// The reply carries code 55 with the value from NORVIVEX_DANTE_GetMaxFlows, which is 0
        /// when the IPC layer is not initialized.
        /// </summary>
        public static void GetDeviceMaxFlows(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetMaxFlows, deviceName, "", inData);
        }

        /// <summary>
        /// The reply carries code 56 and, like max flows, reports 0 when the IPC layer is not
        /// initialized.
        /// </summary>
        public static void GetDeviceMaxSlots(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.GetMaxSlots, deviceName, "", inData);
        }

        /// <summary>
        /// Data is passed on whole to ProcessGetInterfaceAux, which expects the device name as the
        /// first RS-separated field and copies the remaining fields into the reply.
        /// </summary>
        public static void GetInterfaceAux(string inData)
        {
            // Using NORVIVEX_PRIORITY as both names makes this command high priority whenever any
            // UI device is selected.
            string deviceName = NorvivexPriority;
            QueueCmd(CMD_CODE.GetInterfaceAux, deviceName, deviceName, inData);
        }

        /// <summary>
        /// Tx-keyed: the device goes in TxName with an empty RxName, so the command is promoted
        /// when this device is the selected Tx device. Data is the same device name.
        /// </summary>
        public static void GetTxFlowInfo(string deviceName)
        {
            QueueCmd(CMD_CODE.GetTxFlowInfo, string.Empty, deviceName, deviceName);
        }

        /// <summary>
        /// Both names and Data are the priority marker, so every discovery request has the same Key
        /// and repeats still waiting in a queue collapse into one. It is promoted when either a Tx
        /// or an Rx device is selected.
        /// </summary>
        public static void MsgPkgGetDiscoverDevices()
        {
            string deviceName = NorvivexPriority;
            QueueCmd(CMD_CODE.PKG_GetDiscoverDevices, deviceName, deviceName, deviceName);
        }

        /// <summary>
        /// Rx-keyed. The reply holds code 0, the device name, US and the channel name list exactly
        /// as the IPC service returned it.
        /// </summary>
        public static void MsgPkgGetRxChannelNames(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.PKG_GetRxChannelNames, deviceName, "", inData);
        }

        /// <summary>
        /// Rx-keyed. The reply holds code 2 followed by the device name, US and the raw status
        /// list.
        /// </summary>
        public static void MsgPkgGetRxChannelStatuses(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.PKG_GetRxChannelStatuses, deviceName, "", inData);
        }

        /// <summary>
        /// Rx-keyed, with reply code 1. ProcessRequestRepopulateRxRouting queues this together with
        /// the other three Rx package requests.
        /// </summary>
        public static void MsgPkgGetRxChannelSubscriptionsAll(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.PKG_GetRxChannelSubscriptionsAll, deviceName, "", inData);
        }

        /// <summary>
        /// Rx-keyed, with reply code 3. The handler asks only for flow index 0 and uses a larger
        /// reply buffer than the other packages.
        /// </summary>
        public static void MsgPkgGetRxFlowInfoAll(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.PKG_GetRxFlowInfoAll, deviceName, "", inData);
        }

        /// <summary>
        /// Tx-keyed, with reply code 4. ProcessRequestRepopulateTxRouting queues both Tx package
        /// requests when the device reports any channels.
        /// </summary>
        public static void MsgPkgGetTxChannelAll(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.PKG_GetTxChannelAll, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Tx-keyed, with reply code 5. Its handler uses IPC request 19, while PKG_GetTxChannelAll
        /// uses request 20.
        /// </summary>
        public static void MsgPkgGetTxChannelNames(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.PKG_GetTxChannelNames, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Forgets a device's stored interface report and keep-alive stamp, so the keep-alive check
        /// no longer reports it. A name that is not present changes nothing, since
        /// Dictionary.Remove just returns false. The per-instance clockTable is not reached from
        /// this static method.
        /// </summary>
        public static void RemoveDevice(string devName)
        {
            if (InterfaceTable.ContainsKey(devName))                       // remove if interface table has device 
                InterfaceTable.Remove(devName);                            // a2cd - remove offending key and value 

            AliveTimer.Remove(devName);
        }

        /// <summary>
        /// Data is device, US, flow id, US, channel, US, slot. Only the device name is taken here;
        /// the numbers are parsed when the command runs, so bad text fails on the listener thread
        /// and not in the caller.
        /// </summary>
        public static void RequestAddChannelToTxFlow(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestAddChannelToTxFlow, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Data is device, US, interface text, and the handler stores that text in InterfaceTable
        /// under the device name. The marker names make the command high priority whenever any
        /// device is selected.
        /// </summary>
        public static void RequestAddIfFilter(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestAddIfFilter, NorvivexPriority, NorvivexPriority, deviceName);
        }

        /// <summary>
        /// Data is device, US, flow name, US, flow id, US, slot count. The handler tries the add up
        /// to 10 times while the result is nonzero.
        /// </summary>
        public static void RequestAddTxFlow(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestAddTxFlow, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Runs DanteRequestConmonByType with type 4 on the listener thread. That walks every
        /// device of the selected domains and also refreshes each device's keep-alive stamp.
        /// </summary>
        public static void RequestAllDevicesClockInfo()
        {
            string deviceName = NorvivexPriority;
            QueueCmd(CMD_CODE.RequestAllDevicesClockInfo, deviceName, deviceName, deviceName);
        }

        /// <summary>
        /// Type 0 of DanteRequestConmonByType: an interface info request for every device in the
        /// selected domains that reports channels.
        /// </summary>
        public static void RequestAllDevicesInterfaceInfo()
        {
            string deviceName = NorvivexPriority;
            QueueCmd(CMD_CODE.RequestAllDevicesInterfaceInfo, deviceName, deviceName, deviceName);
        }

        /// <summary>
        /// When this command runs, the device's stored clock and interface reports are cleared
        /// first, so the next reports for it are forwarded even if they match the earlier ones.
        /// </summary>
        public static void RequestConMonData(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.RequestConMonData, deviceName, "", inData);
        }

        /// <summary>
        /// Data is device, US, flow id. The handler retries the delete while the result is nonzero,
        /// up to 10 attempts.
        /// </summary>
        public static void RequestDeleteTxFlow(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestDeleteTxFlow, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Sends a single interface info request for one device; nothing is returned to the UI
        /// directly and the result code is ignored.
        /// </summary>
        public static void RequestInterfaceByName(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.RequestInterfaceByName, deviceName, "", inData);
        }

        /// <summary>
        /// Data is the bare device name, sent as IPC request 40. The marker names give the command
        /// high priority whenever any device is selected.
        /// </summary>
        public static void RequestKeepAlive(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestKeepAlive, NorvivexPriority, NorvivexPriority, deviceName);
        }

        /// <summary>
        /// All four key parts are the marker, so repeat checks still waiting in a queue merge into
        /// one. Each check that is processed moves timerCallCount forward by one.
        /// </summary>
        public static void RequestKeepAliveTimerCheck()
        {
            QueueCmd(CMD_CODE.RequestKeepAliveTimerCheck, NorvivexPriority, NorvivexPriority, NorvivexPriority);
        }

        /// <summary>
        /// The Key includes the device name, so reconfirm requests for different devices are never
        /// merged, while repeats for the same device are.
        /// </summary>
        public static void RequestReconfirmDevice(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestReconfirmDevice, NorvivexPriority, NorvivexPriority, deviceName);
        }

        /// <summary>
        /// Queues on every fourth call only. Calls 1, 2 and 3 just raise the counter; call 4
        /// queues, and the next queuing call is call 8.
        /// </summary>
        public static void RequestReconfirmDevices()
        {
            reconfirmRequestCount++;

            if (reconfirmRequestCount % 4 == 0)              // every 4th hit 
            {
                string deviceName = NorvivexPriority;
                QueueCmd(CMD_CODE.RequestReconfirmDevices, deviceName, deviceName, deviceName);
            }
        }

        /// <summary>
        /// Data is device, US, flow id, US, channel id; both numbers are parsed with
        /// Convert.ToInt32 when the command runs.
        /// </summary>
        public static void RequestRemoveChannelFromTxFlow(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestRemoveChannelFromTxFlow, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Goes through the queue, so the removal runs on the listener thread in order with other
        /// commands, including the keep-alive checks that read AliveTimer.
        /// </summary>
        public static void RequestRemoveDevice(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestRemoveDevice, NorvivexPriority, NorvivexPriority, deviceName);
        }

        /// <summary>
        /// Data is device, US, subscription index; the index is parsed when the command runs and
        /// sent with IPC request 27.
        /// </summary>
        public static void RequestRemoveSubscription(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestRemoveSubscription, deviceName, "", inData);
        }

        /// <summary>
        /// Both names are empty, so the command is never promoted. Data is the bare Rx device name.
        /// </summary>
        public static void RequestRemoveSubscriptions(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestRemoveSubscriptions, string.Empty, string.Empty, deviceName);
        }

        /// <summary>
        /// Data is old name, US, new name. When the command runs, a new name with characters other
        /// than letters, digits and hyphens is dropped without any log entry.
        /// </summary>
        public static void RequestRenameDevice(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestRenameDevice, deviceName, "", inData);
        }

        /// <summary>
        /// The handler does not fetch anything itself; it queues four more Rx package commands, and
        /// only if the device reports at least one channel.
        /// </summary>
        public static void RequestRepopulateRxRouting(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.RequestRepopulateRxRouting, deviceName, "", inData);
        }

        /// <summary>
        /// Tx counterpart of RequestRepopulateRxRouting: the handler queues the two Tx package
        /// commands when the device reports channels.
        /// </summary>
        public static void RequestRepopulateTxRouting(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.RequestRepopulateTxRouting, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Data is device, US, latency value, parsed with Convert.ToInt32 when the command runs.
        /// </summary>
        public static void RequestSetDeviceLatency(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetDeviceLatency, deviceName, "", inData);
        }

        /// <summary>
        /// Data is device, US, component id. The id is parsed with int.Parse, so a missing or
        /// non-numeric id throws inside the loop's per-command handler and the command is logged
        /// and dropped.
        /// </summary>
        public static void RequestDeviceMarkStale(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.MarkStale, deviceName, "", inData);
        }

        /// <summary>
        /// Only the first field is used when the command runs; anything after the first US is
        /// ignored.
        /// </summary>
        public static void RequestDeviceUpdateStale(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.UpdateStale, deviceName, "", inData);
        }

        /// <summary>
        /// Data is device, US, interface index.
        /// </summary>
        public static void RequestSetInterfaceDynamic(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetInterfaceDynamic, deviceName, "", inData);
        }

        /// <summary>
        /// Data holds six US-separated fields: device, interface index, and then ip, netmask, dns
        /// and gateway, each as an unsigned decimal number.
        /// </summary>
        public static void RequestSetInterfaceStatic(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetInterfaceStatic, deviceName, "", inData);
        }

        /// <summary>
        /// Data is device, US, an integer value that is passed on unchanged to IPC request 42.
        /// </summary>
        public static void RequestSetPreferredMaster(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetPreferredMaster, deviceName, "", inData);
        }


        /// <summary>
        /// Data is device, US, 1-based channel number, US, new name. The handler subtracts one
        /// before calling the service.
        /// </summary>
        public static void RequestSetRxChannelName(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetRxChannelName, deviceName, "", inData);
        }


        /// <summary>
        /// Data is device, US, order number. After the IPC call the handler raises
        /// ProcessRequestSetSwitchConfigDone with the device name, whatever the result.
        /// </summary>
        public static void RequestSetSwitchConfig(string inData)
        {

            string deviceName = inData.Split(UnitSeparator)[0];

            QueueCmd(CMD_CODE.RequestSetSwitchConfig, deviceName, "", inData);

        }

        /// <summary>
        /// Data is device, US, integer type value passed on unchanged.
        /// </summary>
        public static void RequestSetSwitchRedundant(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetSwitchRedundant, deviceName, "", inData);
        }

        /// <summary>
        /// Data is device, US, mask, US, value; both numbers are parsed as Int32 when the command
        /// runs.
        /// </summary>
        public static void RequestSetGpioValue(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestGPIOValueChange, deviceName, "", inData);
        }

        /// <summary>
        /// Data is device, US, 1-based channel, US, label. The handler deletes the current label
        /// before it sets the new one.
        /// </summary>
        public static void RequestSetTxChannelLabel(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetTxChannelLabel, string.Empty, deviceName, inData);
        }

        /// <summary>
        /// Data is device, US, flow id, US, new name. If there are fewer than three fields, the
        /// handler does nothing.
        /// </summary>
        public static void RequestSetTxFlowName(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSetTxFlowName, string.Empty, deviceName, inData);

        }

        /// <summary>
        /// Data is Rx device, US, Tx device, US, an index parsed as Int32.
        /// </summary>
        public static void RequestSubscribeAllToOne(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSubscribeAllToOne, deviceName, "", inData);
        }

        /// <summary>
        /// Data is Rx device, US, Tx device, US, a list text that is sent unchanged with IPC
        /// request 50.
        /// </summary>
        public static void RequestSubscribeBulk(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSubscribeBulk, deviceName, "", inData);
        }

        /// <summary>
        /// Data is Rx device, US, Rx channel, RS, Tx device, US, Tx channel. Splitting the whole
        /// string on US still yields the Rx device name as the first field.
        /// </summary>
        public static void RequestSubscribeChannel(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSubscribeChannel, deviceName, "", inData);
        }

        /// <summary>
        /// RxName is the marker and TxName is empty, so this is promoted only while an Rx device is
        /// selected.
        /// </summary>
        public static void RequestSubscribeGlobalStatus()
        {
            QueueCmd(CMD_CODE.RequestSubscribeGlobalStatus, NorvivexPriority, string.Empty, NorvivexPriority);
        }

        /// <summary>
        /// Data is Rx device, US, Tx device; a nonzero IPC result is logged by the handler.
        /// </summary>
        public static void RequestSubscribeOneToOne(string inData)
        {
            string deviceName = inData.Split(UnitSeparator)[0];
            QueueCmd(CMD_CODE.RequestSubscribeOneToOne, deviceName, "", inData);
        }

        /// <summary>
        /// Rx-keyed, with the bare device name used as both RxName and Data.
        /// </summary>
        public static void RequestSubscribeStatus(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestSubscribeStatus, deviceName, string.Empty, deviceName);
        }

        /// <summary>
        /// Rx-keyed. The handler sets a metering rate of 10 and then subscribes, as two separate
        /// IPC requests.
        /// </summary>
        public static void RequestSubscribeToMetering(string inData)
        {
            string deviceName = inData;
            QueueCmd(CMD_CODE.RequestSubscribeToMetering, deviceName, "", inData);
        }

        /// <summary>
        /// Both names are empty, so the command is never promoted. Data is Rx device, US, list.
        /// </summary>
        public static void RequestUnsubscribeBulk(string inData)
        {
            QueueCmd(CMD_CODE.RequestUnsubscribeBulk, string.Empty, string.Empty, inData);
        }

        /// <summary>
        /// Both names are empty, so the command is never promoted. Data is the bare device name.
        /// </summary>
        public static void RequestUnsubscribeFromMetering(string deviceName)
        {
            QueueCmd(CMD_CODE.RequestUnsubscribeFromMetering, string.Empty, string.Empty, deviceName);
        }

        // Methode for md-ddm mangager
        public static void GetDDMList()
        {
            // Every DDM command has empty names and so always goes to the low priority queue. With
            // empty Data, repeat requests of the same code share one Key and merge.
            QueueCmd(CMD_CODE.DDM_GetDDMList, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The reply is code 61, US, and the number returned by IPC request 82.
        /// </summary>
        public static void GetDDMNumDomains()
        {
            QueueCmd(CMD_CODE.DDM_GetNumDomains, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The index is turned into decimal text, and ProcessGetDDMDomainName reads it back as the
        /// first RS-separated field.
        /// </summary>
        public static void GetDDMDomainName(int index)
        {
            QueueCmd(CMD_CODE.DDM_GetDomainName, string.Empty, string.Empty, index.ToString());
        }

        /// <summary>
        /// Builds the login Data from the controller's current domain info. Nothing is queued when
        /// either the domain info or its server info is null.
        /// </summary>
        public static void RequestDDMLogin()
        {
            if (DanteNetworkController.Instance.DanteDomainInfo == null)
            {
                return;
            }
            DanteDomainInfo selectedDandDomainModel = DanteNetworkController.Instance.DanteDomainInfo;
            DdmServerInfo ddmServerInfo = selectedDandDomainModel.DmmServerInfo;
            if (ddmServerInfo == null)
            {
                return;
            }
            // An IpAddress equal to the empty string selects ServerName instead; any other value
            // is used as is.
            string ServerAddress = (ddmServerInfo.IpAddress.Equals(string.Empty)) ? ddmServerInfo.ServerName : ddmServerInfo.IpAddress;
            // Four US-separated fields: address, port, user name and password. DDM_DDMLogin splits
            // them again and needs all four.
            string data = ServerAddress + UnitSeparator + ddmServerInfo.PortNumber + UnitSeparator + selectedDandDomainModel.UserName + UnitSeparator + selectedDandDomainModel.Password;
            QueueCmd(CMD_CODE.DDM_DDMLogin, string.Empty, string.Empty, data);
        }

        /// <summary>
        /// The reply is code 59, US, and the result, which is 0 when the IPC layer is not
        /// initialized.
        /// </summary>
        public static void RequestDDMLogout()
        {
            QueueCmd(CMD_CODE.DDM_DDMLogout, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The reply is code 60, US, and the state value from IPC request 81.
        /// </summary>
        public static void GetDDMState()
        {
            QueueCmd(CMD_CODE.DDM_GetState, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The domain name is sent unchanged as the body of IPC request 84.
        /// </summary>
        public static void SetDDMCurrentDomain(string domainName)
        {
            QueueCmd(CMD_CODE.DDM_SetCurrentDomain, string.Empty, string.Empty, domainName);
        }

        /// <summary>
        /// Public interface for setting the device name that is current selected on the UI
        /// </summary>
        /// <param name="name"></param>
        public static void SetRxDeviceNameOnUi(string name)
        {
            // Takes effect at the next GetCmd call, which re-sorts both priority queues when this
            // differs from highPriorityRxName.
            rxNameOnUi = name;
        }

        /// <summary>
        /// Public interface for setting the device name that is current selected on the UI 
        /// </summary>
        /// <param name="name"></param>
        public static void SetTxDeviceNameOnUi(string name)
        {
            // Same deferred effect for the Tx side. A change of either name triggers one re-sort
            // of both queues.
            txNameOnUi = name;
        }

        #endregion

        #endregion

        #region Listener Thread Method

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="networkController"></param>
        public DanteListenerThread(INetworkController networkController)
            : base(networkController)
        {
            // Connects the shared IPC client once if it exists and is not yet connected. While it
            // stays disconnected, every DANTE_ call returns -1 or does nothing.
            if (DanteClient != null && !DanteClient.IsConnected())
            {
                DanteClient.Connect();
            }
        }

        /// <summary>
        /// Definition for the thread.
        /// Reads Dante Cmds off the UI thread queue, processes and monitors the specified Dante domain
        /// </summary>
        protected override void ListenerThreadMethod()
        {
            // Polls every 250 ms until the network controller instance exists, since the next step
            // and many handlers read it.
            while (DanteNetworkController.IsInstanceNull)
                Thread.Sleep(250);

            // If the controller is not connected, the thread ends here and no queued command is
            // ever processed.
            if (!networkController.IsConnected)                      // temp fix att3.1 , sept 13, '16, should fix by detecting endpoint is on the right machine 
                return;

            // Exceptions outside the per-command handler, for example from GetCmd or from the
            // monitor polling, reach the outer catch and end the loop for good.
            try
            {
                #region Cmd Thread
                // Each pass handles at most one command, then polls monitor and ConMon data, then
                // sends one process-data request and pauses.
                while (true)
                {
                    // While a file-open action is active nothing runs, not even monitor polling;
                    // the flag is checked again every 2 seconds.
                    if (IDEForm.Instance.IsFileOpenActive)
                    {
                        Thread.Sleep(2000);
                        continue;
                    }

                    // GetCmd never returns null. With both queues empty it returns an
                    // END_OF_CMD_CODE command, which the switch ignores.
                    DanteCmd cmd = GetCmd();
                    // When DanteDllInit is false, the command already taken from its queue is
                    // dropped and not queued again.
                    if (Global.DanteDllInit && !cmd.ToString().Equals(string.Empty))
                    {
                        // Per-command failures, such as a FormatException from Convert.ToInt32 or
                        // an IndexOutOfRangeException from a missing field, are caught here and
                        // the loop goes on.
                        try
                        {
                        string cmdData = cmd.Data;

                        #region Switch
                        String strOut;
                        // Handlers that return a string build the six-character code prefix and
                        // payload themselves, and the result is forwarded unchanged. The other
                        // handlers only make IPC calls, update tables or queue further commands.
                        switch (cmd.Cmd)
                        {
                            case CMD_CODE.RequestRemoveDevice:
                                ProcessRequestRemoveDevice(cmdData);
                                break;
                            case CMD_CODE.RequestAddIfFilter:
                                ProcessRequestAddIfFilter(cmdData);
                                break;
                            case CMD_CODE.RequestKeepAliveTimerCheck:
                                ProcessRequestKeepAliveTimerCheck();
                                break;
                            case CMD_CODE.RequestKeepAlive:
                                ProcessRequestKeepAlive(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeStatus:
                                ProcessRequestSubscribeStatus(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeGlobalStatus:
                                ProcessRequestSubscribeGlobalStatus();
                                break;
                            case CMD_CODE.GetTxFlowInfo:
                                strOut = ProcessGetTxFlowInfo(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.RequestAddTxFlow:
                                ProcessRequestAddTxFlow(cmdData);
                                break;
                            case CMD_CODE.RequestSetTxFlowName:
                                ProcessRequestSetTxFlowName(cmdData);
                                break;
                            case CMD_CODE.RequestAddChannelToTxFlow:
                                ProcessRequestAddChannelToTxFlow(cmdData);
                                break;
                            case CMD_CODE.RequestRemoveChannelFromTxFlow:
                                ProcessRequestRemoveChannelFromTxFlow(cmdData);
                                break;
                            case CMD_CODE.RequestDeleteTxFlow:
                                ProcessRequestDeleteTxFlow(cmdData);
                                break;
                            case CMD_CODE.RequestSetRxChannelName:
                                ProcessRequestSetRxChannelName(cmdData);
                                break;
                            case CMD_CODE.RequestSetTxChannelLabel:
                                ProcessRequestSetTxChannelLabel(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeToMetering:
                                ProcessRequestSubscribeToMetering(cmdData);
                                break;
                            case CMD_CODE.RequestUnsubscribeFromMetering:
                                ProcessRequestUnsubscribeFromMetering(cmdData);
                                break;
                            case CMD_CODE.RequestRemoveSubscriptions:
                                ProcessRequestRemoveSubscriptions(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeAllToOne:
                                ProcessRequestSubscribeAllToOne(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeOneToOne:
                                ProcessRequestSubscribeOneToOne(cmdData);
                                break;
                            case CMD_CODE.RequestSetInterfaceStatic:
                                ProcessRequestSetInterfaceStatic(cmdData);
                                break;
                            case CMD_CODE.RequestSetInterfaceDynamic:
                                ProcessRequestSetInterfaceDynamic(cmdData);
                                break;
                            case CMD_CODE.RequestSetSwitchRedundant:
                                ProcessRequestSetSwitchRedundant(cmdData);
                                break;
                            case CMD_CODE.RequestGPIOValueChange:
                                ProcessRequestSetGpioValue(cmdData);
                                break;
                            case CMD_CODE.RequestSetSwitchConfig:
                                ProcessRequestSetSwitchConfig(cmdData);
                                break;
                            case CMD_CODE.RequestSetPreferredMaster:
                                ProcessRequestSetPreferredMaster(cmdData);
                                break;
                            case CMD_CODE.RequestRenameDevice:
                                ProcessRequestRenameDevice(cmdData);
                                break;
                            case CMD_CODE.RequestUnsubscribeBulk:
                                ProcessRequestUnsubscribeBulk(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeBulk:
                                ProcessRequestSubscribeBulk(cmdData);
                                break;
                            case CMD_CODE.MarkStale:
                                ProcessRequestMarkStale(cmdData);
                                break;
                            case CMD_CODE.UpdateStale:
                                ProcessRequestUpdateStale(cmdData);
                                break;
                            case CMD_CODE.RequestSetDeviceLatency:
                                ProcessRequestSetDeviceLatency(cmdData);
                                break;
                            case CMD_CODE.RequestRemoveSubscription:
                                ProcessRequestRemoveSubscription(cmdData);
                                break;
                            case CMD_CODE.RequestSubscribeChannel:
                                ProcessRequestSubscribeChannel(cmdData);
                                break;
                            case CMD_CODE.PKG_GetRxChannelNames:
                                strOut = ProcessMsgPkgGetRxChannelNames(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.PKG_GetRxChannelSubscriptionsAll:
                                strOut = ProcessMsgPkgGetRxChannelSubscriptionsAll(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.PKG_GetRxChannelStatuses:
                                strOut = ProcessMsgPkgGetRxChannelStatuses(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.PKG_GetRxFlowInfoAll:
                                strOut = ProcessMsgPkgGetRxFlowInfoAll(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.PKG_GetTxChannelAll:
                                strOut = ProcessMsgPkgGetTxChannelAll(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.PKG_GetTxChannelNames:
                                strOut = ProcessMsgPkgGetTxChannelNames(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.RequestConMonData:
                                // Clearing both stored reports first makes the next clock and
                                // interface packets for this device count as new, so they are
                                // forwarded even when unchanged.
                                if (clockTable.ContainsKey(cmdData))
                                {
                                    clockTable.Remove(cmdData);
                                }

                                if (InterfaceTable.ContainsKey(cmdData))
                                {
                                    // remove if interface table has device 
                                    InterfaceTable.Remove(cmdData);
                                    // a2cd - remove offending key and value 
                                }
                                // Sends interface, version, manufacturer, clock and config
                                // requests in that order; all results are ignored.
                                ProcessRequestConMonData(cmdData);
                                break;
                            case CMD_CODE.RequestInterfaceByName:
                                ProcessRequestInterfaceByName(cmdData);
                                break;
                            case CMD_CODE.RequestAllDevicesClockInfo:
                                ProcessRequestAllDevicesClockInfo();
                                break;
                            case CMD_CODE.RequestAllDevicesInterfaceInfo:
                                ProcessRequestAllDevicesInterfaceInfo();
                                break;
                            case CMD_CODE.RequestReconfirmDevices:
                                ProcessRequestReconfirmDevices();
                                break;
                            case CMD_CODE.RequestReconfirmDevice:
                                ProcessRequestReconfirmDevice(cmdData);
                                break;
                            case CMD_CODE.PKG_GetDiscoverDevices:
                                strOut = ProcessMsgPkgGetDiscoverDevices();
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            // Queues further package commands rather than fetching now, so the
                            // data reaches the UI on later passes.
                            case CMD_CODE.RequestRepopulateRxRouting:
                                ProcessRequestRepopulateRxRouting(cmdData);
                                break;
                            case CMD_CODE.RequestRepopulateTxRouting:
                                ProcessRequestRepopulateTxRouting(cmdData);
                                break;
                            //report request to monitoring tab
                            case CMD_CODE.GetInterfaceAux:
                                // Unlike the other monitoring replies, this one is prefixed with
                                // the RequestConMonData code, not the GetInterfaceAux code.
                                strOut = ProcessGetInterfaceAux(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.GetChannelSampleRate:
                                strOut = ProcessGetChannelSampleRate(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.GetDeviceLatency:
                                strOut = ProcessGetDeviceLatency(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.GetDeviceLatencyMin:
                                strOut = ProcessGetDeviceLatencyMin(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.GetTxChannels:
                                strOut = ProcessGetDeviceNumTxChannels(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;


                            case CMD_CODE.GetRxChannels:
                                strOut = ProcessGetDeviceNumRxChannels(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.GetMaxFlows:
                                strOut = ProcessGetDeviceMaxFlows(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.GetMaxSlots:
                                strOut = ProcessGetDeviceMaxSlots(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;

                            case CMD_CODE.DDM_GetDDMList:
                                strOut = ProcessGetDDMList();
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.DDM_DDMLogin:
                                strOut = ProcessDDMLogin(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.DDM_DDMLogout:
                                strOut = ProcessDDMLogout();
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.DDM_GetState:
                                strOut = ProcessDDMGetState();
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.DDM_GetNumDomains:
                                strOut = ProcessGetDDMNumDomains();
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.DDM_GetDomainName:
                                strOut = ProcessGetDDMDomainName(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            case CMD_CODE.DDM_SetCurrentDomain:
                                strOut = ProcessSetDDMCurrentDomain(cmdData);
                                IDEForm.Instance.ReceiveNetworkMessage(strOut);
                                break;
                            // Reached only by MonitorData and END_OF_CMD_CODE; every other code
                            // has its own case.
                            default:
                                break;
                        }
                        #endregion
                        }
                        catch (Exception ex)
                        {
                            // Logged only; the failed command is not retried.
                            ApplicationLog.Error(ex);
                        }
                    }
                    #region Monitor Data
                    // touch the data packet in the DLL 
                    String msg = DanteGetMonitorInfo();

                    // An empty string means there is no new monitor data. A non-empty packet is
                    // logged, the service's copy is reset, and the packet is forwarded with code 7
                    // in front, that is five spaces and 7.
                    if (!msg.Equals(string.Empty))
                    {
                        ApplicationLog.Debug("Dante:Queue", msg);
                        DanteResetMonitorInfo();
                        msg = string.Format("{0,6:G}", (int)CMD_CODE.MonitorData) + msg;
                        IDEForm.Instance.ReceiveNetworkMessage(msg);
                    }

                    //touch the packet for monitoring tab
                    msg = DanteGetConMonInfo();

                    // ConMon packets are read every pass with a 5000-character buffer. Packets
                    // that are neither clock nor interface reports are forwarded without any
                    // filtering.
                    if (!msg.Equals(string.Empty))
                    {
                        var CmdCode = (int)CMD_CODE.RequestConMonData;
                        // Clock reports refresh the keep-alive stamp for the device. A report
                        // identical to the last one stored for that device is then dropped, and
                        // the "continue" skips the rest of this pass, including
                        // NORVIVEX_DANTE_ProcessData and the 1 ms sleep.
                        if (msg.StartsWith(GroupSeparator + "type=clock"))
                        {
                            // ExtractDeviceName returns "" unless the packet has at least five RS
                            // fields and an '=' in the second one. Such packets are dropped, and
                            // the continue also skips the process-data request and the pause for
                            // this pass.
                            string devName = ExtractDeviceName(msg);
                            if (devName.Equals(string.Empty)) { continue; }
                            // A literal "(null)" name is dropped the same way.
                            if (devName.Equals("(null)")) { continue; }
                            // Every clock packet with a usable name refreshes the keep-alive
                            // stamp, even one that is then dropped as a repeat.
                            UpdateKeepAlive(devName);               // goodness test 

                            // Example: two identical clock packets for amp1 in a row; the first is
                            // stored and forwarded, the second matches and is dropped. A changed
                            // packet replaces the stored copy and is forwarded.
                            if (clockTable.ContainsKey(devName))
                            {
                                // key on device name 
                                if (clockTable[devName].Equals(msg))
                                    continue;
                                // if clock value same as current , 
                                clockTable[devName] = msg;
                            }
                            else
                            {
                                // The first clock packet seen for a device is stored and
                                // forwarded.
                                clockTable[devName] = msg;
                            }
                        }

                        // case MONITOR_INTERFACEINFO 
                        if (msg.StartsWith(GroupSeparator + "type=if"))
                        {
                            // Same name extraction and drop rules as for clock packets, including
                            // skipping the rest of the pass.
                            string devName = ExtractDeviceName(msg);
                            if (devName.Equals(string.Empty)) { continue; }
                            if (devName.Equals("(null)")) { continue; }

                            // Interface packets are compared with the text stored for the device
                            // and dropped on an exact match. They are never stored here, so
                            // InterfaceTable changes only through RequestAddIfFilter,
                            // RequestConMonData and RemoveDevice.
                            if (InterfaceTable.ContainsKey(devName)) // track interface info 
                            {
                                if (InterfaceTable[devName].Equals(msg))            // goodness test 
                                    continue;
                            }
                        }

                        // Forwarded ConMon packets, including clock and interface ones that passed
                        // the filters, carry the RequestConMonData code 8 as their prefix.
                        string strOut = string.Format("{0,6:G}", CmdCode);
                        IDEForm.Instance.ReceiveNetworkMessage(strOut + msg);
                    }

                    #endregion
                    // Runs once per pass under the shared mutex, after the command and the
                    // polling; its IPC result is discarded.
                    NORVIVEX_DANTE_ProcessData();

                    // A 1 ms pause. Each pass also waits on whatever IPC round trips it made.
                    Thread.Sleep(1);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the per-command handler; after logging, the
                // method returns and the thread stops.
                ApplicationLog.Error(ex);
            }
        }

        #region Dante DLL Wrapper Methods

        /// <summary>
        /// Like every NORVIVEX_ wrapper here, this takes Global.DanteDllMut, skips the call when
        /// DanteDllInit is false, and releases the mutex in finally on every path, including the
        /// early return. It returns 0 when skipped; ProcessRequestAddChannelToTxFlow ignores the
        /// result.
        /// </summary>
        private static int NORVIVEX_DANTE_AddChannelToTxFlow(StringBuilder deviceName, int flowID, int txIndex, int slot)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_AddChannelToTxFlow(deviceName, flowID, txIndex, slot);
            }
            catch (AccessViolationException e)
            {
                // The added Data entry tags the log record. The exception is then swallowed and
                // the wrapper returns 0, the same value as a skipped call.
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns -60 both when skipped and on an access violation, unlike most wrappers.
        /// ProcessRequestAddTxFlow treats any nonzero value as failure, so an uninitialized layer
        /// leads to all ten attempts.
        /// </summary>
        private static int NORVIVEX_DANTE_AddTxFlow(StringBuilder deviceName, StringBuilder flowName, int flowID, int numSlots)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return -60;

                return DANTE_AddTxFlow(deviceName, flowName, flowID, numSlots);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return -60;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Called from ProcessRequestSetTxChannelLabel before the new label is set; that handler
        /// ignores the result and sets the label either way.
        /// </summary>
        private static int NORVIVEX_DANTE_DeleteTxChannelLabel(StringBuilder deviceName, int index, StringBuilder labelName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_DeleteTxChannelLabel(deviceName, index, labelName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// ProcessGetChannelSampleRate always passes index 0 and forwards the result, so a skipped
        /// call shows as 0 in the code 21 reply.
        /// </summary>
        private static int NORVIVEX_DANTE_GetChannelSampleRate(StringBuilder postData, int index)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetChannelSampleRate(postData, index);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns 0 when skipped and leaves the buffer empty, which the loop reads as no ConMon
        /// data for this pass.
        /// </summary>
        private static int NORVIVEX_DANTE_GetConMonInfo(StringBuilder info, int size)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetConMonInfo(info, size);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns the count of channels existant on the named device.  
        /// If 0 is returned from DLL, then the larger of the RX and TX counts is returned
        /// </summary>
        /// <param name="postData"></param>
        /// <returns>Number of channels on device</returns>
        private static int NORVIVEX_DANTE_GetDeviceChannelNum(StringBuilder postData)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                // Calls the raw DANTE_ methods, not the NORVIVEX_ wrappers, so all three queries
                // run under this one hold of the mutex.
                int channelCount = DANTE_GetDeviceChannelNum(postData);

                // A negative result, such as -1 from a failed IPC call, counts as 0 and triggers
                // the fallback below.
                if (channelCount < 0) channelCount = 0;

                if (channelCount == 0)
                {
                    // Example: the total query gives -1, Rx gives 8 and Tx gives 16, so the result
                    // is 16. If Rx and Tx both fail with -1, the clamp below turns the result into
                    // 0.
                    channelCount = Math.Max(DANTE_GetDeviceNumRxChannels(postData), DANTE_GetDeviceNumTxChannels(postData));

                    if (channelCount < 0) channelCount = 0;
                }

                return channelCount;
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// A skipped call gives 0, which ProcessGetDeviceLatency sends to the UI like a real value.
        /// </summary>
        private static int NORVIVEX_DANTE_GetDeviceLatency(StringBuilder deviceName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetDeviceLatency(deviceName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The code 23 reply carries this value, 0 when the call was skipped.
        /// </summary>
        private static int NORVIVEX_DANTE_GetDeviceLatencyMin(StringBuilder deviceName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetDeviceLatencyMin(deviceName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Used by ProcessGetDeviceNumTxChannels. NORVIVEX_DANTE_GetDeviceChannelNum calls the raw
        /// query directly instead of this wrapper.
        /// </summary>
        private static int NORVIVEX_DANTE_GetDeviceNumTxChannels(StringBuilder deviceName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetDeviceNumTxChannels(deviceName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Used by ProcessGetDeviceNumRxChannels; same relation to the channel-count fallback as
        /// the Tx wrapper.
        /// </summary>
        private static int NORVIVEX_DANTE_GetDeviceNumRxChannels(StringBuilder deviceName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetDeviceNumRxChannels(deviceName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns 0 when skipped. The caller ignores the value and reads the name from outName,
        /// which then stays empty.
        /// </summary>
        private static int NORVIVEX_DANTE_GetDeviceName(int index, string domain_uuid, StringBuilder outName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetDeviceName(index, domain_uuid, outName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns nothing. A skip or a failure leaves the buffer empty, which the loop treats as
        /// no monitor data.
        /// </summary>
        private static void NORVIVEX_DANTE_GetMonitorInfo(StringBuilder info, int size)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_GetMonitorInfo(info, size);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// A skipped call gives 0 and a failed IPC call gives -1. Both make the callers' loops over
        /// i &lt; count run zero times, so the domain is skipped.
        /// </summary>
        private static int NORVIVEX_DANTE_GetNumDevices(string domain_uuid)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetNumDevices(domain_uuid);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The result code is ignored by ProcessMsgPkgGetRxChannelNames; only the text written into
        /// the buffer matters.
        /// </summary>
        private static int NORVIVEX_DANTE_GetRxChannelNames(StringBuilder deviceName, StringBuilder outChannelNames)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetRxChannelNames(deviceName, outChannelNames);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The result is ignored by ProcessMsgPkgGetRxChannelStatuses, which sends the buffer as it
        /// stands.
        /// </summary>
        private static int NORVIVEX_DANTE_GetRxChannelStatuses(StringBuilder deviceName, StringBuilder outSubscriptionStatus)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetRxChannelStatuses(deviceName, outSubscriptionStatus);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// On .NET Framework 4 and later, this attribute lets the catch below receive
        /// corrupted-state exceptions such as AccessViolationException, which otherwise skip catch
        /// blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private static int NORVIVEX_DANTE_GetRxChannelSubscriptions(StringBuilder deviceName, StringBuilder outSubscriptionNames)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetRxChannelSubscriptions(deviceName, outSubscriptionNames);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Wraps IPC request 19; ProcessMsgPkgGetTxChannelNames is its only caller.
        /// </summary>
        private static int NORVIVEX_DANTE_GetTxChannelName(StringBuilder deviceName, StringBuilder outChannelNames)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetTxChannelName(deviceName, outChannelNames);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Wraps IPC request 20. It is used by ProcessMsgPkgGetTxChannelAll and also by
        /// ProcessRequestSetTxChannelLabel to read the current labels.
        /// </summary>
        private static int NORVIVEX_DANTE_GetTxChannelNames(StringBuilder deviceName, StringBuilder outChannelNames)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetTxChannelNames(deviceName, outChannelNames);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns -60 when skipped. ProcessMsgPkgGetRxFlowInfoAll logs any nonzero result but
        /// still sends the buffer.
        /// </summary>
        private static int NORVIVEX_DANTE_N_GetRxFlowInfo(StringBuilder deviceName, int idx, StringBuilder outFlowInfo)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return -60;

                return DANTE_N_GetRxFlowInfo(deviceName, idx, outFlowInfo);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return -60;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Also catches IndexOutOfRangeException and returns -70 for it. ProcessGetTxFlowInfo only
        /// logs a nonzero value and still returns its message.
        /// </summary>
        private static int NORVIVEX_DANTE_N_GetTxFlowInfo(StringBuilder deviceName, int flowID, StringBuilder flowInfo)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return -60;

                return DANTE_N_GetTxFlowInfo(deviceName, flowID, flowInfo);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return -60;
            }
            catch (IndexOutOfRangeException ex)
            {
                ex.Data.Add("Exception Filter", "System.IndexOutOfRangeException");
                ApplicationLog.Error(ex);
                return -70;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Called once per loop pass and ten times per domain during discovery. The IPC reply is
        /// parsed and then discarded.
        /// </summary>
        private static void NORVIVEX_DANTE_ProcessData()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_ProcessData();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// ProcessRequestReconfirmDevice ignores the result.
        /// </summary>
        private static int NORVIVEX_DANTE_ReconfirmDevice(StringBuilder devName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_ReconfirmDevice(devName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Runs at most once for every four RequestReconfirmDevices calls, because of the counter
        /// in that method.
        /// </summary>
        private static int NORVIVEX_DANTE_ReconfirmDevices()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_ReconfirmDevices();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// ProcessRequestRemoveChannelFromTxFlow ignores the result.
        /// </summary>
        private static int NORVIVEX_DANTE_RemoveChannelFromTxFlow(StringBuilder deviceName, int flowID, int chID)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RemoveChannelFromTxFlow(deviceName, flowID, chID);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The index comes from the second data field of RequestRemoveSubscription; the result is
        /// ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_RemoveSubscription(StringBuilder devName, int index)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RemoveSubscription(devName, index);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Void wrapper. DANTE_RemoveSubscriptions parses the reply and throws it away.
        /// </summary>
        private static void NORVIVEX_DANTE_RemoveSubscriptions(StringBuilder rxName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_RemoveSubscriptions(rxName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Reached only after the new name passes the character check in
        /// ProcessRequestRenameDevice; the result is ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_RenameDevice(StringBuilder deviceName, StringBuilder newDeviceName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RenameDevice(deviceName, newDeviceName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Used per device by ProcessRequestConMonData and in the type 4 retry loop of
        /// DanteRequestConmonByType. In that loop a nonzero result leads to another attempt, up to
        /// 10, while a skipped call returns 0 and ends the loop at once.
        /// </summary>
        private static int NORVIVEX_DANTE_RequestClockInfo(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RequestClockInfo(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Type 3 of DanteRequestConmonByType, with the same retry rule; ProcessRequestConMonData
        /// also sends it.
        /// </summary>
        private static int NORVIVEX_DANTE_RequestConfigInfo(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RequestConfigInfo(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Type 0 of DanteRequestConmonByType, and also the single-device request behind
        /// RequestInterfaceByName and RequestConMonData.
        /// </summary>
        private static int NORVIVEX_DANTE_RequestInterfaceInfo(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RequestInterfaceInfo(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Type 1 of DanteRequestConmonByType; also sent by ProcessRequestConMonData and
        /// ProcessRequestManfVersData.
        /// </summary>
        private static int NORVIVEX_DANTE_RequestManfInfo(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RequestManfInfo(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Type 2 of DanteRequestConmonByType; the IPC id is 71 rather than one from the run used
        /// by its neighbours.
        /// </summary>
        private static int NORVIVEX_DANTE_RequestVersionInfo(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_RequestVersionInfo(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Called only through DanteResetMonitorInfo, after a non-empty monitor packet was read in
        /// the loop.
        /// </summary>
        private static void NORVIVEX_DANTE_ResetMonitorInfo()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_ResetMonitorInfo();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// componentID comes from int.Parse in ProcessRequestMarkStale; the wrapper is void, so the
        /// result is dropped.
        /// </summary>
        private static void NORVIVEX_DANTE_MarkStale(StringBuilder devName, int componentID)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_MarkStale(devName, componentID);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Only the device name is sent; the void wrapper drops the IPC result.
        /// </summary>
        private static void NORVIVEX_DANTE_UpdateStale(StringBuilder devName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_UpdateStale(devName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The latency arrives as text in the command data and is parsed before this call; the
        /// result is ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_SetDeviceLatency(StringBuilder devName, int latency)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetDeviceLatency(devName, latency);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// interfaceIndex is parsed from the second data field; the result is ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_SetInterfaceDynamic(StringBuilder name, int interfaceIndex)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetInterfaceDynamic(name, interfaceIndex);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The four addresses are passed on as unsigned integers, exactly as parsed from decimal
        /// text.
        /// </summary>
        private static int NORVIVEX_DANTE_SetInterfaceStatic(StringBuilder name, int interfaceIndex, uint ip, uint netmask, uint dns, uint gateway)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetInterfaceStatic(name, interfaceIndex, ip, netmask, dns, gateway);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Wraps IPC request 40; RequestKeepAlive commands end up here.
        /// </summary>
        private static int NORVIVEX_DANTE_SetKeepAlive(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetKeepAlive(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Always called with a rate of 10, right before NORVIVEX_DANTE_SubscribeToMetering. Each
        /// of the two calls takes and releases the mutex on its own.
        /// </summary>
        private static int NORVIVEX_DANTE_SetMeteringRate(StringBuilder name, int rate)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetMeteringRate(name, rate);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Void wrapper; the IPC result is dropped.
        /// </summary>
        private static void NORVIVEX_DANTE_SetPreferredMaster(StringBuilder name, int preferred)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_SetPreferredMaster(name, preferred);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// channelIndex is already 0-based here, because the handler subtracted one from the
        /// 1-based channel number.
        /// </summary>
        private static int NORVIVEX_DANTE_SetRxChannelName(StringBuilder deviceName, int channelIndex, StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetRxChannelName(deviceName, channelIndex, name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The result is ignored, and ProcessRequestSetSwitchConfig raises its done event whether
        /// or not the change succeeded.
        /// </summary>
        private static int NORVIVEX_DANTE_SetSwitchConfig(StringBuilder name, int id)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetSwitchConfig(name, id);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Void wrapper; the type value from the command data is passed on unchanged.
        /// </summary>
        private static void NORVIVEX_DANTE_SetSwitchRedundant(StringBuilder name, int redundant)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_SetSwitchRedundant(name, redundant);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Void wrapper; mask and value are both parsed as Int32 by the handler.
        /// </summary>
        private static void NORVIVEX_DANTE_SetGpioValue(StringBuilder name, int mask, int value)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_SetGpioValue(name, mask, value);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Gets the 0-based index computed by ProcessRequestSetTxChannelLabel; the result is
        /// ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_SetTxChannelLabel(StringBuilder deviceName, int index, StringBuilder labelName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetTxChannelLabel(deviceName, index, labelName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Reached only when the command data had at least three fields; the result is ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_SetTxFlowName(StringBuilder deviceName, int flowID, StringBuilder newFlowName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SetTxFlowName(deviceName, flowID, newFlowName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Void wrapper; the index comes from the third data field.
        /// </summary>
        private static void NORVIVEX_DANTE_SubscribeAllToOne(StringBuilder rxName, StringBuilder txName, int txIndex)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_SubscribeAllToOne(rxName, txName, txIndex);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Void wrapper; the subscription list is sent as a single field of the request.
        /// </summary>
        private static void NORVIVEX_DANTE_SubscribeBulk(StringBuilder rxName, StringBuilder txName, StringBuilder subscriptionList)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return;

                DANTE_SubscribeBulk(rxName, txName, subscriptionList);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Receives the Rx and Tx channel numbers as parsed, with no 1-based adjustment; the result
        /// is ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_SubscribeChannel(StringBuilder rxDevName, StringBuilder txDevName, int rxChannelIndex, int txChannelIndex)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SubscribeChannel(rxDevName, txDevName, rxChannelIndex, txChannelIndex);
            }

            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns -60 when skipped. ProcessRequestSubscribeOneToOne logs any nonzero result.
        /// </summary>
        private static int NORVIVEX_DANTE_SubscribeOneToOne(StringBuilder rxName, StringBuilder txName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return -60;

                return DANTE_SubscribeOneToOne(rxName, txName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return -60;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Takes no device argument; the IPC request carries only its id.
        /// </summary>
        private static int NORVIVEX_DANTE_SubscribeToGlobalStatus()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SubscribeToGlobalStatus();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Called right after the metering rate is set for the same device.
        /// </summary>
        private static int NORVIVEX_DANTE_SubscribeToMetering(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SubscribeToMetering(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The whole command data is the device name.
        /// </summary>
        private static int NORVIVEX_DANTE_SubscribeToStatus(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_SubscribeToStatus(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns 0 after the call whatever the IPC result was, and -60 only when skipped or on an
        /// access violation.
        /// </summary>
        private static int NORVIVEX_DANTE_UnsubscribeBulk(StringBuilder rxName, StringBuilder subscriptionList)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return -60;

                DANTE_UnsubscribeBulk(rxName, subscriptionList);

                return 0;
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return -60;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The whole command data is the device name; the result is ignored.
        /// </summary>
        private static int NORVIVEX_DANTE_UnsubscribeFromMetering(StringBuilder name)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_UnsubscribeFromMetering(name);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns 0 when skipped, which ProcessRequestDeleteTxFlow reads as success, so no retries
        /// happen then; the add-flow wrapper returns -60 instead.
        /// </summary>
        private static int NORVIVEX_DANTE_DeleteTxFlow(StringBuilder devName, int flowID)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_DeleteTxFlow(devName, flowID);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Gets the maximum number of flows that can be supported by the device.
        /// </summary>
        /// <param name="devName">Name of the device</param>
        /// <returns>Number of flows supported by the device</returns>
        private static int NORVIVEX_DANTE_GetMaxFlows(StringBuilder devName)
        {
            // Returns 0 when skipped; the value goes to the UI in the code 55 reply.
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetMaxFlows(devName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// Returns 0 when skipped; the value goes to the UI in the code 56 reply.
        /// </summary>
        private static int NORVIVEX_DANTE_GetMaxSlots(StringBuilder devName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DANTE_GetMaxSlots(devName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        #endregion

        #region Dante DLL Utility Methods

        /// <summary>
        /// Gets the current Dante Monitor information, format documented in the Dante DLL documentation
        /// </summary>
        /// <returns></returns>
        private static string DanteGetConMonInfo()
        {
            // The 5000 is sent as the size field of IPC request 2, but DANTE_GetConMonInfo copies
            // the reply using the reply's own length.
            var data = new StringBuilder(5000);
            NORVIVEX_DANTE_GetConMonInfo(data, 5000);

            return data.ToString();
        }

        /// <summary>
        /// Returns the name of the device at the specified index in the specified domain
        /// </summary>
        /// <param name="domain_uuid"> is the uuid of current domain</param>
        /// <param name="deviceIndex">Index of the device in the domain</param>
        /// <returns>The name of the device at the specified index</returns>
        private static string DanteGetDeviceNameFromIndex(string domain_uuid, int deviceIndex)
        {
            // The capacity of 128 is handed to ParseMessage as the limit. The builder stays empty
            // when no reply is received, so the name is "".
            var devname = new StringBuilder(128);

            NORVIVEX_DANTE_GetDeviceName(deviceIndex, domain_uuid, devname);

            return devname.ToString();
        }

        /// <summary>
        /// Gets the current Monitor information, format documented in the Dante DLL documentation
        /// </summary>
        /// <returns></returns>
        private static string DanteGetMonitorInfo()
        {
            // 512 is both the builder capacity and the size sent in IPC request 4.
            var data = new StringBuilder(512);
            NORVIVEX_DANTE_GetMonitorInfo(data, 512);
            return data.ToString();
        }

        /// <summary>
        /// Gets the number of channels on the named network device.  NOTE: Rad/Tx may differ from Tx count!!
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns>Number of channels set on the specified device</returns>
        private static int DanteGetNumChannelsOnDevice(string deviceName)
        {
            // Goes through the three-step count with its fallback, so the value is the total
            // channel count, or the larger of Rx and Tx when the total is not available, and never
            // negative.
            var name = new StringBuilder(deviceName);
            return NORVIVEX_DANTE_GetDeviceChannelNum(name);
        }

        /// <summary>
        /// Gets the number of devices available in the specified domain
        /// </summary>
        /// <param name="domain_uuid"> is the uuid of current domain</param>
        /// <returns>Number of devices found in the specified domain</returns>
        private static int DanteGetNumDevices(string domain_uuid)
        {
            return NORVIVEX_DANTE_GetNumDevices(domain_uuid);
        }

        /// <summary>
        /// requests ConMon info as specified by type for every device of the selected domains
        /// </summary>
        /// <param name="type"></param>
        private static void DanteRequestConmonByType(int type)
        {
            // With no domain selected, the first unmanaged uuid is used; every uuid passes through
            // ReplaceBracketsToEmpty before it is sent.
            var domainSelectionDic = DanteNetworkController.Instance.DanteDomainSelectionDic;
            List<string> uuidList = new List<string>();

            if (domainSelectionDic.Count == 0)
            {
                uuidList.Add(Global.UnmanagedUuids[0].ReplaceBracketsToEmpty());
            }
            else
            {
                uuidList.AddRange(domainSelectionDic.Keys.Select(val => val.ReplaceBracketsToEmpty()));
            }

      
            foreach (var domainUuid in uuidList)
            {
                // A failed count of -1 or a count of 0 skips the domain.
                int numDevices = DanteGetNumDevices(domainUuid);

                for (int i = 0; i < numDevices; ++i)
                {
                   

                    string devName = DanteGetDeviceNameFromIndex(domainUuid, i);

                    // Every enumerated device is recorded under its domain and stamped alive, even
                    // one with no channels that then gets no request.
                    DanteNetworkController.Instance.AddUuidToDeviceNameDic(domainUuid, devName);
                    UpdateKeepAlive(devName);       // call it up 

                    // Devices reporting zero channels, including ones whose count queries fail,
                    // receive no request.
                    if (DanteGetNumChannelsOnDevice(devName) > 0)
                    {
                        StringBuilder device = new StringBuilder(devName);
                        int numResult = 0;
                        int retryCount = 0;
                        // Retries while the request returns nonzero, with at most 10 tries. A type
                        // outside 0 to 4 leaves numResult at 0, so the loop stops after one pass.
                        // Example: results -1, -1, 0 mean three tries.
                        do
                        {
                            ++retryCount;
                            switch (type)
                            {
                                case 0:                 // interface info 
                                    numResult = NORVIVEX_DANTE_RequestInterfaceInfo(device);
                                    break;
                                case 1:                 // manufacturer info 
                                    numResult = NORVIVEX_DANTE_RequestManfInfo(device);
                                    break;
                                case 2:                 // version info 
                                    numResult = NORVIVEX_DANTE_RequestVersionInfo(device);
                                    break;
                                case 3:                 // configuration info 
                                    numResult = NORVIVEX_DANTE_RequestConfigInfo(device);
                                    break;
                                case 4:                 // clock info 
                                    numResult = NORVIVEX_DANTE_RequestClockInfo(device);
                                    break;
                            }
                        } while (numResult != 0 && retryCount < 10);

                    }
                }

            }
            // After the requests, logs every domain with its device names. It reads the
            // controller's whole dictionary, not only the devices visited here.
            ApplicationLog.Debug(MODULE_NAME, "--- ConMon information (type=" + type + ") ----");

            foreach (var kvp in DanteNetworkController.Instance.UuidToDeviceNameDic)
            {
                ApplicationLog.Debug(MODULE_NAME, "{" + kvp.Key + "}");

                if (kvp.Value.Count() == 0)
                    ApplicationLog.Debug(MODULE_NAME, "\t (0 devices)");

                foreach (var kvp2 in kvp.Value)
                    ApplicationLog.Debug(MODULE_NAME, "\t - " + kvp2);
            }
            ApplicationLog.Debug(MODULE_NAME, "-------------------------------------------");
        }

        /// <summary>
        /// Resets the monitor information. Subsequent calls of GetMonitorInfo will return empty strings until monitor events occur.
        /// </summary>
        private static void DanteResetMonitorInfo()
        {
            try
            {
                NORVIVEX_DANTE_ResetMonitorInfo();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
            }
        }

        #endregion
        #region Queue Request Method

        private static void KeepAliveForcedDown(string devName)
        {
            // Builds a ConMon-style report marking the device off. Example for amp1: GS,
            // "type=alive", RS, "name=amp1", RS, "status=off", behind the code 8 prefix.
            string statusDown = GroupSeparator + "type=alive" + RecordSeparator
                               + "name=" + devName + RecordSeparator + "status=off";
            string strOut = string.Format("{0,6:G}", (int)CMD_CODE.RequestConMonData) + statusDown;
            IDEForm.Instance.ReceiveNetworkMessage(strOut);
        }

        private static string ProcessGetChannelSampleRate(string devName)
        {
            // Always asks for channel index 0. The reply is "    21" followed by the device, US
            // and the result, 0 when the call was skipped.
            int result =
                NORVIVEX_DANTE_GetChannelSampleRate(new StringBuilder(devName), 0);

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetChannelSampleRate);
            return output + devName + UnitSeparator + result;
        }

        private static string ProcessGetDeviceLatency(string devName)
        {
            // Example: amp1 with a result of 5 gives "    22amp1", then US, then "5".
            int result = NORVIVEX_DANTE_GetDeviceLatency(new StringBuilder(devName));

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetDeviceLatency);
            return output + devName + UnitSeparator + result;

        }

        private static string ProcessGetDeviceLatencyMin(string devName)
        {
            // Same layout as the latency reply, with the code 23 prefix.
            int result = NORVIVEX_DANTE_GetDeviceLatencyMin(new StringBuilder(devName));

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetDeviceLatencyMin);
            return output + devName + UnitSeparator + result;
        }

        private static string ProcessGetDeviceNumTxChannels(string devName)
        {
            // The raw Tx count is sent as is, so a failed IPC call shows as -1 here, unlike in the
            // fallback channel count.
            int result = NORVIVEX_DANTE_GetDeviceNumTxChannels(new StringBuilder(devName));

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetTxChannels);
            return output + devName + UnitSeparator + result;
        }

        private static string ProcessGetDeviceNumRxChannels(string devName)
        {
            // The raw Rx count, -1 on IPC failure, behind the code 25 prefix.
            int result = NORVIVEX_DANTE_GetDeviceNumRxChannels(new StringBuilder(devName));

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetRxChannels);
            return output + devName + UnitSeparator + result;
        }

        private static string ProcessGetDeviceMaxFlows(string devName)
        {
            // The reply code 55 comes from the enum, not from the IPC id 13 used for the request.
            int result = NORVIVEX_DANTE_GetMaxFlows(new StringBuilder(devName));

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetMaxFlows);
            return output + devName + UnitSeparator + result;
        }

        private static string ProcessGetDeviceMaxSlots(string devName)
        {
            // The reply code 56 comes from the enum; the IPC request id is 14.
            int result = NORVIVEX_DANTE_GetMaxSlots(new StringBuilder(devName));

            string output = string.Format("{0,6:G}", (int)CMD_CODE.GetMaxSlots);
            return output + devName + UnitSeparator + result;
        }

        private static string ProcessGetInterfaceAux(string inData)
        {
            // Example: "amp1" RS "a=1" RS "b=2", for a device with 8 channels, gives "     8", GS
            // "type=if_aux", RS "a=1", RS "b=2", RS "numChannels=8".
            string[] inArray = inData.Split(RecordSeparator);        // don't panic about this for a moment 
            int numCh = DanteGetNumChannelsOnDevice(inArray[0]);        // First item should be device name 

            string monitor = string.Format("{0,6:G}", (int)CMD_CODE.RequestConMonData);
            StringBuilder sb = new StringBuilder(1024);
            sb.Append(monitor);
            sb.Append(GroupSeparator + "type=if_aux");
            for (int i = 1; i < inArray.Length; ++i)              // NOTE: first item is device name, skip it 
            {
                sb.Append(RecordSeparator.ToString());
                sb.Append(inArray[i]);
            }
            // numChannels is appended last, after all the passed fields, and uses the fallback
            // channel count.
            sb.Append(RecordSeparator + "numChannels=" + numCh);

            return sb.ToString();
        }

        /// <summary>
        /// Discovers the devices of the selected domains, refreshes the device cache
        /// and returns the device list message for the main UI thread
        /// </summary>
        private static string ProcessMsgPkgGetDiscoverDevices()
        {
            StringBuilder sb = new StringBuilder(1024);

            var domainSelect = DanteNetworkController.Instance.DanteDomainSelectionDic;
            List<string> uuidList = new List<string>();

            if (domainSelect.Count == 0)
            {
                uuidList.Add(Global.UnmanagedUuids[0].ReplaceBracketsToEmpty());
            }
            else
            {
                uuidList.AddRange(domainSelect.Keys.Select(val => val.ReplaceBracketsToEmpty()));
            }

            for (int j = 0; j < uuidList.Count; j++)
            {
                string domainUuid = uuidList[j];

                int numDevices = DanteGetNumDevices(domainUuid);
                // Before listing names, each domain gets ten process-data requests 100 ms apart,
                // about a second per domain, and the listener thread does nothing else in the
                // meantime.
                for (int i = 0; i < 10; i++)
                {

                    NORVIVEX_DANTE_ProcessData();
                    Thread.Sleep(100);
                }
                for (int i = 0; i < numDevices; ++i)
                {
                    string devName = DanteGetDeviceNameFromIndex(domainUuid, i);


                    //add for multicast ddm, fix multicast device name contains " aaa (2)" white-space issue, may effect docking view, because device name contains white-space.
                    int wsIndex = devName.IndexOf(" ", StringComparison.Ordinal);
                    // Only the text before the first space is kept, and only when that space is
                    // not the first character. Example: "amp1 (3)" becomes "amp1".
                    if (wsIndex > 0)
                    {
                        devName = devName.Remove(wsIndex);
                    }

                    int numCh = DanteGetNumChannelsOnDevice(devName);
                    // RS goes between the records of one domain; the first record of a domain has
                    // no separator in front.
                    if (i != 0)
                    {
                        sb.Append(RecordSeparator.ToString());
                    }
                    string record = devName + UnitSeparator + numCh;

                  
                    sb.Append(record);
               

                }

                // A colon follows a domain only if it had devices and is not the last domain.
                // Example: amp1 with 8 and amp2 with 16, then mic1 with 2, give amp1 US 8 RS amp2
                // US 16 ":" mic1 US 2.
                if (numDevices != 0 && j != uuidList.Count - 1)
                {
                    sb.Append(DomainDelimiter);
                }
            }

            // Splitting on colons and then on RS flattens all domains into one list for the cache.
            // Empty pieces, such as the one after a trailing colon when the last domain has no
            // devices, are skipped.
            string[] tempcacheDeviceNames =
                sb.ToString().Split(DomainDelimiter);

           
            List<string> lisDevices = new List<string>();

            foreach (string item in tempcacheDeviceNames)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    lisDevices.AddRange(item.ToString().Split(RecordSeparator).ToList());
                }
            }
          
            // The cache array is replaced with a single assignment rather than edited in place.
            cacheDeviceNames = lisDevices.ToArray();

            // The reply is the code 6 prefix followed by the unsplit text, colons included.
            return string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetDiscoverDevices) + sb;
        }


        private static string ProcessMsgPkgGetRxChannelNames(string deviceName)
        {
            // Each package handler allocates a fresh buffer whose capacity is the limit handed to
            // ParseMessage; longer replies depend on how ParseMessage treats that limit.
            StringBuilder channelList = new StringBuilder(8192);
            StringBuilder device = new StringBuilder();
            device.Append(deviceName);
            NORVIVEX_DANTE_GetRxChannelNames(device, channelList);                              // NOTE: callee deletes the array 
            var rxCh_ = channelList.ToString();
            ApplicationLog.Debug("Rx Ch Names [" + device + "] : " + rxCh_);

            if (channelList.ToString().Length == 0)
                channelList.Append("");

            string output = string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetRxChannelNames);
            return output + deviceName + UnitSeparator + channelList;
        }

        private static string ProcessMsgPkgGetRxChannelStatuses(string deviceName)
        {
            StringBuilder statusList = new StringBuilder(8192);
            StringBuilder device = new StringBuilder();
            device.Append(deviceName);
            NORVIVEX_DANTE_GetRxChannelStatuses(device, statusList);                            // NOTE: callee deletes the array 

            if (statusList.ToString().Length == 0)
                statusList.Append("");

            string output = string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetRxChannelStatuses);
            return output + deviceName + UnitSeparator + statusList;
        }

        private static string ProcessMsgPkgGetRxChannelSubscriptionsAll(string deviceName)
        {
            StringBuilder channelList = new StringBuilder(8192);                  // Preallocate space as determined by Creator Dante DLL 

            // This handler does not log the received text, unlike the Rx channel name and Tx
            // channel handlers.
            NORVIVEX_DANTE_GetRxChannelSubscriptions(new StringBuilder(deviceName), channelList);      // NOTE: callee deletes the array 

            string output = string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetRxChannelSubscriptionsAll);
            return output + deviceName + UnitSeparator + channelList;
        }

        private static string ProcessMsgPkgGetRxFlowInfoAll(string deviceName)
        {
            // 16384 characters here, twice the 8192 used by the other package buffers; only flow
            // index 0 is requested.
            StringBuilder flowInfo = new StringBuilder(16384);
            int rc = NORVIVEX_DANTE_N_GetRxFlowInfo(new StringBuilder(deviceName), 0, flowInfo);

            if (rc != 0)
            {
                ApplicationLog.Debug("Dante:Routing", "rx flow info error");
            }

            string output = string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetRxFlowInfoAll);
            return output + deviceName + UnitSeparator + flowInfo;
        }

        private static string ProcessMsgPkgGetTxChannelAll(string deviceName)
        {
            StringBuilder channelList = new StringBuilder(8192);                  // make sure it's long enough, C# header doesn't know how long this array really needs to be 

            StringBuilder device = new StringBuilder();
            device.Append(deviceName);
            // This is request 20, also used by ProcessRequestSetTxChannelLabel; the names handler
            // below uses request 19.
            NORVIVEX_DANTE_GetTxChannelNames(device, channelList);
            string tx_Ch_ = channelList.ToString();
            ApplicationLog.Debug("Tx Ch All [" + device + "] : " + tx_Ch_);

            if (channelList.ToString().Length == 0)
                channelList.Append("");

            string output = string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetTxChannelAll);
            return output + deviceName + UnitSeparator + channelList;
        }

        private static string ProcessMsgPkgGetTxChannelNames(string deviceName)
        {
            StringBuilder channelList = new StringBuilder(8192);

            StringBuilder device = new StringBuilder();
            device.Append(deviceName);
            NORVIVEX_DANTE_GetTxChannelName(device, channelList);                                // NOTE: callee deletes the array 
            var txCh_ = channelList.ToString();
            ApplicationLog.Debug("Tx Ch Names [" + device + "] : " + txCh_);

            if (channelList.ToString().Length == 0)
                channelList.Append("");

            string output = string.Format("{0,6:G}", (int)CMD_CODE.PKG_GetTxChannelNames);
            return output + deviceName + UnitSeparator + channelList;
        }

        private static void ProcessRequestAllDevicesClockInfo()
        {
            // Walks every device of the selected domains on the listener thread, with up to 10
            // clock requests per device, so one such command can take many IPC round trips before
            // the next one runs.
            DanteRequestConmonByType(4);
        }

        private static void ProcessRequestAllDevicesInterfaceInfo()
        {
            // Same walk as the clock variant, sending interface info requests instead.
            DanteRequestConmonByType(0);
        }

        private static void ProcessRequestInterfaceByName(string deviceName)
        {
            // A single request with no retry; the result is ignored.
            NORVIVEX_DANTE_RequestInterfaceInfo(new StringBuilder(deviceName));
        }

        /// <summary>
        /// For the computer to track availability of cycle by cycle keep-alive pings (result of a diagnostic test) 
        /// </summary>
        private static void ProcessRequestKeepAliveTimerCheck()
        {
            // Example: a device stamped at count 5 is first reported down when this check brings
            // the count to 18, since 18 - 5 = 13 > 12. The stamp is not changed here, so the
            // device is reported again at each later check until UpdateKeepAlive refreshes it.
            timerCallCount++;
            // Only reads the table during the loop; KeepAliveForcedDown does not modify
            // AliveTimer.
            foreach (KeyValuePair<string, int> entry in AliveTimer)
            {
                if (timerCallCount - entry.Value > 12) //30secs  Fire one report of the DWN status 
                {
                    KeepAliveForcedDown(entry.Key);
                }
            }
        }

        private static void ProcessRequestReconfirmDevice(string deviceName)
        {
            StringBuilder device = new StringBuilder();
            device.Append(deviceName);
            // The result is ignored.
            NORVIVEX_DANTE_ReconfirmDevice(device);
        }

        private static void ProcessRequestReconfirmDevices()
        {
            NORVIVEX_DANTE_ReconfirmDevices();
        }

        private static void ProcessRequestRepopulateRxRouting(string deviceName)
        {
            // A zero or failed count queues nothing.
            int numCh = DanteGetNumChannelsOnDevice(deviceName);
            if (numCh > 0)                          // if we have any channels 
            {
                // These go to the back of MessageQueue and run on later passes, in this order
                // unless priority sorting or duplicate removal changes it.
                MsgPkgGetRxChannelNames(deviceName);
                MsgPkgGetRxChannelSubscriptionsAll(deviceName);
                MsgPkgGetRxChannelStatuses(deviceName);
                MsgPkgGetRxFlowInfoAll(deviceName);
            }
        }

        private static void ProcessRequestRepopulateTxRouting(string deviceName)
        {
            int numCh = DanteGetNumChannelsOnDevice(deviceName);
            if (numCh > 0)                          // if we have any channels 
            {
                // Same as the Rx side: queued, not run now, and only when the device reports
                // channels.
                MsgPkgGetTxChannelAll(deviceName);
                MsgPkgGetTxChannelNames(deviceName);
            }
        }

        private static void ProcessRequestSubscribeToMetering(string deviceName)
        {
            StringBuilder device = new StringBuilder(deviceName);

            // The rate is set before the subscribe request; both results are ignored.
            NORVIVEX_DANTE_SetMeteringRate(device, 10);
            NORVIVEX_DANTE_SubscribeToMetering(device);
        }

        private static string ProcessGetDDMList()
        {
            // DDM replies put US straight after the code, while device replies start with the
            // device name. Example: "    57", US, and the list text.
            StringBuilder devList = new StringBuilder(1024);
            NORVIVEX_DDM_GetDDMList(devList);

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_GetDDMList);

            return output + UnitSeparator + devList;
        }

        private static string ProcessDDMLogin(string inData)
        {
            string dataMsg = inData;
            // The Data still holds all four login fields; DDM_DDMLogin splits them.
            int result = NORVIVEX_DDM_DDMLogin(dataMsg);

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_DDMLogin);

            // Returns code 58, US and the result, which is 0 when skipped and -1 when the IPC call
            // failed.
            return output + UnitSeparator + result;
        }

        private static string ProcessDDMLogout()
        {
            // Returns code 59, US and the result, with the same 0 and -1 cases as login.
            int result = NORVIVEX_DDM_DDMLogout();

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_DDMLogout);

            return output + UnitSeparator + result;
        }

        private static string ProcessDDMGetState()
        {
            // Returns code 60, US and the state value as received.
            int result = NORVIVEX_DDM_GetState();

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_GetState);

            return output + UnitSeparator + result;
        }

        private static string ProcessGetDDMNumDomains()
        {
            // Returns code 61, US and the domain count.
            int result = NORVIVEX_DDM_GetDDMNumDomains();

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_GetNumDomains);

            return output + UnitSeparator + result;
        }

        private static string ProcessGetDDMDomainName(string inData)
        {
            // Only the text before the first RS is used as the index. GetDDMDomainName passes a
            // plain number, so the whole string is used.
            string index = inData.Split(RecordSeparator)[0];
            StringBuilder devList = new StringBuilder(1024);
            NORVIVEX_DDM_GetDDMDomainName(index, devList);

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_GetDomainName);

            return output + UnitSeparator + devList;
        }

        private static string ProcessSetDDMCurrentDomain(string inData)
        {
            // Returns code 63, US and the result of IPC request 84.
            int result = NORVIVEX_DDM_SetCurrentDomain(inData);

            string output = string.Format("{0,6:G}", (int)CMD_CODE.DDM_SetCurrentDomain);

            return output + UnitSeparator + result;
        }
        #endregion

        #endregion
        #region Message Queue Utility Methods

        /// <summary>
        /// Puts the specified string into the main UI thread message queue
        /// </summary>
        /// <param name="cmdCode"></param>
        /// <param name="rxName"></param>
        /// <param name="txName"></param>
        /// <param name="data"></param>
        private static void QueueCmd(CMD_CODE cmdCode, string rxName, string txName, string data)
        {
            try
            {
                // Captures the four inputs as given. DispatchCmdsToPriorityQueues calls Equals on
                // both names, so callers pass string.Empty rather than null.
                var dc = new DanteCmd { Cmd = cmdCode, RxName = rxName, TxName = txName, Data = data };

                // The key joins code, Rx name, Tx name and data with ';' and is what the duplicate
                // filter compares. Example:
                // "RequestKeepAlive;NORVIVEX_PRIORITY;NORVIVEX_PRIORITY;amp1". Two commands are
                // merged only if all four parts match.
                dc.Key = string.Format("{0};{1};{2};{3}", dc.Cmd, dc.RxName, dc.TxName, dc.Data);

                // Locks the shared queue so that callers on other threads and GetCmd on the
                // listener thread never use it at the same time.
                lock (MessageQueue)
                {
                    MessageQueue.Enqueue(dc);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                ApplicationLog.Debug("Dante", "Error queueing command: " + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites any older stamp with the current check count. A device enters AliveTimer the
        /// first time it is stamped, so the keep-alive check only knows devices that came here at
        /// least once.
        /// </summary>
        private static void UpdateKeepAlive(string devName)         // updates the time seen as shown by cumulative count 
        {
            AliveTimer[devName] =
                timerCallCount;
        }

        #endregion

        #region Priority Dispatching Methods

        //==============================================================================
        /// <summary>
        /// Helper method that moves waiting items in the tcp thread message queue to the appropriate priority queue.
        /// Messages are moved from the source queue to either the highPriorityMessageQueue or the lowPriorityMessageQueue.
        /// Any items in those queues will be automatically moved to the head of the MessageQueue
        /// </summary>
        /// <param name="inCmdQueue">A source queue containing messages that need to be moved to priority queues on the tcp thread.</param>
        private void DispatchCmdsToPriorityQueues(Queue inCmdQueue)
        {
            // Drains the source queue completely. Each command goes to exactly one target queue,
            // keeping its relative order.
            try
            {
                while (inCmdQueue.Count > 0)
                {
                    var cmd = (DanteCmd)inCmdQueue.Dequeue();

                    //
                    // Move queue entries appropriately by setting their priority.  Entries are dispatched based on the reporting data.
                    // If Device name for this command's TX flow is the high priority Tx device, then queue this entry as high priority.
                    // If Device name for this command's RX flow is the high priority Rx device, then queue this entry as high priority.
                    //

                    if (!highPriorityTxName.Equals(""))
                    {
                        // The Tx check runs first, so a command matching on TxName is high
                        // priority even if its RxName does not match. Example: with amp1 selected
                        // as Tx, GetTxFlowInfo for amp1 goes high and GetTxFlowInfo for amp2 goes
                        // low.
                        if (cmd.TxName.Equals(highPriorityTxName) || cmd.TxName.Equals(NorvivexPriority))
                        {
                            highPriorityMessageQueue.Enqueue(cmd);
                            removeRepeatedCmdsInHighPriorityQueue = true;
                            continue;
                        }
                    }

                    // Marker commands are promoted only while the matching UI name is non-empty.
                    // With nothing selected on either side, every command lands in the low
                    // priority queue.
                    if (!highPriorityRxName.Equals(""))
                    {
                        if (cmd.RxName.Equals(highPriorityRxName) || cmd.RxName.Equals(NorvivexPriority))
                        {
                            highPriorityMessageQueue.Enqueue(cmd);
                            removeRepeatedCmdsInHighPriorityQueue = true;
                            continue;
                        }
                    }

                    // Anything matching neither side falls through to low priority and marks that
                    // queue for duplicate removal.
                    lowPriorityMessageQueue.Enqueue(cmd);
                    removeRepeatedCmdsInLowPriorityQueue = true;
                }
            }
            catch (Exception ex)
            {
                // A failure stops the drain; the remaining commands stay in the source queue.
                ApplicationLog.Error(ex);
                ApplicationLog.Debug("Dante", ex.Message);
            }
        }


        /// <summary>
        /// Helper method to extract the device name from Tx or Rx queue items determined by the specified prefix.
        /// These items are formatted such that strings such as "{deviceName=Norvivex}" can be examined and parsed
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>device name</returns>
        private static string ExtractDeviceName(string msg)
        {
            var retVal = "";

            // Example: GS "type=clock", RS "name=amp1", RS "x", RS "y", RS "z" splits into five
            // fields and returns "amp1". With four fields, or no '=' in the second field, the
            // result is "".
            if (msg.Length == 0) return retVal;

            string[] tmpStrArr = msg.Split(RecordSeparator);

            if (tmpStrArr.Length < 5) return retVal;

            if (!tmpStrArr[1].Contains("=")) return retVal;

            // Keeps only the text between the first and second '=', so "name=a=b" gives "a".
            retVal = tmpStrArr[1].Split('=')[1];

            return retVal;
        }


        /// <summary>
        /// Helper method that rebuilds the specified queue to remove repeated messages that are the same,
        /// specifically, if they have the same key ( cmd + rx + tx + data )
        /// </summary>
        /// <param name="inQueue"></param>
        private static void FilterRepeatedCmds(ref Queue inQueue, ref bool mode)
        {
            try
            {
                // Does nothing unless new commands were added since the last filter; the flag is
                // then cleared through the ref parameter.
                if (mode)
                {
                    var uniqueMessages = new Dictionary<string, int>();
                    DanteCmd cmd;
                    Stack reversedCmds = new Stack();
                    Stack keptCmds = new Stack();

                    // Removes duplicate commands (same Key) and keeps each one at the place of its
                    // last occurrence. The queue is emptied onto reversedCmds, so popping it walks from
                    // newest to oldest. The first time a key is seen there is its newest copy, and
                    // that copy is pushed onto keptCmds. Popping keptCmds then restores oldest-first
                    // order. Example: A1, B, A2 becomes B, A2.
                    while (inQueue.Count != 0)
                    {
                        cmd = (DanteCmd)inQueue.Dequeue();
                        // Null entries are dropped while the queue is emptied.
                        if (cmd != null)
                            reversedCmds.Push(cmd);
                    }

                    int i = 0;
                    while (reversedCmds.Count != 0)
                    {
                        cmd = (DanteCmd)reversedCmds.Pop();
                        if (cmd != null && !uniqueMessages.ContainsKey(cmd.Key))
                        {
                            uniqueMessages.Add(cmd.Key, i++);
                            keptCmds.Push(cmd);
                        }
                    }

                    while (keptCmds.Count != 0)
                    {
                        cmd = (DanteCmd)keptCmds.Pop();
                        inQueue.Enqueue(cmd);
                    }

                    // Clearing through ref resets the caller's field, for example
                    // removeRepeatedCmdsInHighPriorityQueue.
                    mode = false;
                }
            }
            catch (Exception ex)
            {
                // The flag stays set on failure, so the next GetCmd call tries the filter again.
                ApplicationLog.Error(ex);
            }
        }

        #endregion
        #region Handle current case , likely need to change for older version of DLL 

        // command queue 
        private DanteCmd GetCmd()                                       // main queue call, items are registered from Queue calls 
        {
            DanteCmd result;

            // Runs when the UI selection changed since the last call. Both queues are replaced
            // with empty ones and their old contents re-sorted under the new names. Example: old
            // high holds A for old Tx amp1 and old low holds B for new Tx amp2; after selecting
            // amp2, B is high and A is low.
            if (!txNameOnUi.Equals(highPriorityTxName) || !rxNameOnUi.Equals(highPriorityRxName))
            {
                var oldHighPriorityQueue = highPriorityMessageQueue;
                var oldLowPriorityQueue = lowPriorityMessageQueue;
                highPriorityMessageQueue = new Queue();
                lowPriorityMessageQueue = new Queue();
                highPriorityTxName = txNameOnUi;
                highPriorityRxName = rxNameOnUi;
                // Old high items are re-sorted before old low ones, so among items that end up in
                // the same queue the old high ones come first.
                DispatchCmdsToPriorityQueues(oldHighPriorityQueue);
                DispatchCmdsToPriorityQueues(oldLowPriorityQueue);
                //if we reset the highPriority,then it will cause a concurrecny issue
                //because while we are moving items from the low priority queue to high priority queue, 
                //some other cmd may be queued to the high priority due to click change
                removeRepeatedCmdsInHighPriorityQueue = false;
                removeRepeatedCmdsInLowPriorityQueue = false;
            }


            lock (MessageQueue)
            {
                // New commands are sorted after any re-sort, so they wait behind older commands of
                // the same priority.
                DispatchCmdsToPriorityQueues(MessageQueue);
            }
            // Duplicate removal keeps only the last copy of each Key, at the place of that last
            // copy.
            FilterRepeatedCmds(ref highPriorityMessageQueue, ref removeRepeatedCmdsInHighPriorityQueue);
            FilterRepeatedCmds(ref lowPriorityMessageQueue, ref removeRepeatedCmdsInLowPriorityQueue);

            // Placeholder returned when nothing is waiting; the switch ignores it.
            result = new DanteCmd { Cmd = CMD_CODE.END_OF_CMD_CODE };

            // The high queue is always served first, so a steady stream of high priority commands
            // keeps low priority ones waiting.
            if (highPriorityMessageQueue.Count != 0)
            {
                result = (DanteCmd)highPriorityMessageQueue.Dequeue();
            }
            else if (lowPriorityMessageQueue.Count != 0)
            {
                result = (DanteCmd)lowPriorityMessageQueue.Dequeue();
            }

            return result;
        }

        private static string ProcessGetTxFlowInfo(string cmdData)
        {
            var devName = cmdData;
            StringBuilder flowInfo = new StringBuilder(8192);
            // Only flow index 0 is queried. On a nonzero result the message is still returned with
            // whatever the buffer holds. Example reply: "    45amp1", US, flow text.
            int rc = NORVIVEX_DANTE_N_GetTxFlowInfo(new StringBuilder(devName), 0, flowInfo);

            if (rc != 0)
            {
                ApplicationLog.Debug("Dante:Routing", "error getting txflow info");
            }
            string strFlow = flowInfo.ToString();
            return string.Format("{0,6:G}", (int)CMD_CODE.GetTxFlowInfo) + devName + UnitSeparator + strFlow;
        }

        private static void ProcessRequestAddChannelToTxFlow(string cmdData)
        {
            // Example Data: amp1 US 2 US 5 US 1 gives flow 2, channel 5 and slot 1. Fewer than
            // four fields, or non-numeric text, throws, and the command is logged and dropped.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var id = Convert.ToInt32(r[1]);
            var chNum = Convert.ToInt32(r[2]);
            var slotNum = Convert.ToInt32(r[3]);

            NORVIVEX_DANTE_AddChannelToTxFlow(deviceName, id, chNum, slotNum);
        }

        private static void ProcessRequestAddIfFilter(string cmdData)
        {
            // Data is device, US, text. A missing second field throws in the loop's handler. The
            // stored text is later compared with whole interface packets.
            string[] r = cmdData.Split(UnitSeparator);
            string key = r[0];
            InterfaceTable[key] = r[1];
        }

        private static void ProcessRequestAddTxFlow(string cmdData)
        {
            // Example: amp1 US out US 3 US 8 requests flow id 3 named out with 8 slots.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var flowName = new StringBuilder(r[1]);
            var flowID = Convert.ToInt32(r[2]);
            var slots = Convert.ToInt32(r[3]);

            int rc;
            int retryCount = 0;
            // Up to 10 attempts while the result is nonzero, and each failure is logged. With an
            // uninitialized layer the wrapper's -60 leads to all ten.
            do
            {
                rc = NORVIVEX_DANTE_AddTxFlow(deviceName, flowName, flowID, slots);
                ++retryCount;

                if (rc != 0)
                {
                    ApplicationLog.Debug("Dante:Routing", "Add flow failed - retry");
                }
            } while (rc != 0 && retryCount < 10);
        }

        private static void ProcessRequestConMonData(string deviceName)
        {
            // All five requests are sent even if earlier ones fail; every result is ignored.
            StringBuilder device = new StringBuilder(deviceName);

            NORVIVEX_DANTE_RequestInterfaceInfo(device);
            NORVIVEX_DANTE_RequestVersionInfo(device);
            NORVIVEX_DANTE_RequestManfInfo(device);
            NORVIVEX_DANTE_RequestClockInfo(device);
            NORVIVEX_DANTE_RequestConfigInfo(device);
        }

        //add a new request to fix firmware version not display.although EP&DD "no ip" issue has been fixed
        public static void ProcessRequestManfVersData(string deviceName)
        {
            // Public and not routed through QueueCmd, so it runs on whichever thread calls it; the
            // shared mutex orders its IPC calls against the listener's.
            StringBuilder device = new StringBuilder(deviceName);

            NORVIVEX_DANTE_RequestManfInfo(device);
            NORVIVEX_DANTE_RequestVersionInfo(device);
        }

        /// <summary>
        /// Deletes the specified Tx flow, retrying up to 10 times
        /// </summary>
        /// <param name="cmdData"></param>
        private static void ProcessRequestDeleteTxFlow(string cmdData)
        {
            // Example: amp1 US 3 deletes flow 3 of amp1.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var flow = Convert.ToInt32(r[1]);

            int rc;
            int retryCount = 0;
            // Retries like the add-flow handler, but the delete wrapper returns 0 when skipped, so
            // an uninitialized layer ends after one attempt.
            do
            {
                rc = NORVIVEX_DANTE_DeleteTxFlow(deviceName, flow);
                ++retryCount;

                if (rc != 0)
                {
                    ApplicationLog.Debug("Dante:Routing", "Delete flow failed - retry");
                }
            } while (rc != 0 && retryCount < 10);
        }

        private static void ProcessRequestKeepAlive(string cmdData)
        {
            // The whole command data is the device name.
            NORVIVEX_DANTE_SetKeepAlive(new StringBuilder(cmdData));
        }

        private static void ProcessRequestRemoveChannelFromTxFlow(string cmdData)
        {
            // Example: amp1 US 2 US 5 removes channel 5 from flow 2.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var flowID = Convert.ToInt32(r[1]);
            var chID = Convert.ToInt32(r[2]);
            NORVIVEX_DANTE_RemoveChannelFromTxFlow(deviceName, flowID, chID);
        }

        private static void ProcessRequestRemoveDevice(string cmdData)
        {
            // Runs on the listener thread in queue order; the per-instance clockTable is left as
            // it is.
            RemoveDevice(cmdData);
        }

        private static void ProcessRequestRemoveSubscription(string cmdData)
        {
            // Example: amp1 US 4 removes subscription index 4 on amp1.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var subID = Convert.ToInt32(r[1]);
            NORVIVEX_DANTE_RemoveSubscription(deviceName, subID);
        }

        private static void ProcessRequestRemoveSubscriptions(string cmdData)
        {
            // The whole command data is the Rx device name.
            var rxName = new StringBuilder(cmdData);
            NORVIVEX_DANTE_RemoveSubscriptions(rxName);
        }

        /// <summary>
        /// Renames the device with the specified old and new device names.
        /// Only supports the allowed charset, which is letters, digits and hyphens
        /// </summary>
        /// <param name="cmdData"></param>
        private static void ProcessRequestRenameDevice(string cmdData)
        {
            // Example: amp1 US Stage-2 is lowercased to stage-2, which has no disallowed
            // character, so the rename is sent with the original casing, Stage-2. A name with a
            // space or underscore is dropped without a log entry, and an empty new name passes the
            // check.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var newDeviceName = new StringBuilder(r[1]);

            //Check that the name adheres to the allowed charset, alpha, digits and hyphens
            string inStrLower = newDeviceName.ToString().ToLower();
            var rgx = new Regex("[^a-z0-9-]");

            if (!rgx.IsMatch(inStrLower))
                NORVIVEX_DANTE_RenameDevice(deviceName, newDeviceName);
        }

        private static void ProcessRequestMarkStale(string cmdData)
        {
            // Example: amp1 US 3 marks component 3 of amp1 as stale.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var compID = int.Parse(r[1]);
            NORVIVEX_DANTE_MarkStale(deviceName, compID);

        }

        private static void ProcessRequestUpdateStale(string cmdData)
        {
            // Extra fields after the device name are ignored.
            var deviceName = new StringBuilder(cmdData.Split(UnitSeparator)[0]);

            NORVIVEX_DANTE_UpdateStale(deviceName);
        }

        private static void ProcessRequestSetDeviceLatency(string cmdData)
        {
            // Example: amp1 US 2 sends latency value 2 for amp1, unchanged.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var latency = Convert.ToInt32(r[1]);

            NORVIVEX_DANTE_SetDeviceLatency(deviceName, latency);
        }

        private static void ProcessRequestSetInterfaceDynamic(string cmdData)
        {
            // Example: amp1 US 1 sends interface index 1.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var interfaceNumber = Convert.ToInt32(r[1]);

            NORVIVEX_DANTE_SetInterfaceDynamic(deviceName, interfaceNumber);
        }

        private static void ProcessRequestSetInterfaceStatic(string cmdData)
        {
            // Needs all six fields; a missing address throws IndexOutOfRangeException and a
            // negative or non-numeric one makes Convert.ToUInt32 throw, and the loop logs either.
            string[] r = cmdData.Split(UnitSeparator);
            var devicename = new StringBuilder(r[0]);
            var interfaceIndex = Convert.ToInt32(r[1]);
            var interfaceIp = Convert.ToUInt32(r[2]);
            var interfaceMask = Convert.ToUInt32(r[3]);
            var dns = Convert.ToUInt32(r[4]);
            var gateway = Convert.ToUInt32(r[5]);

            NORVIVEX_DANTE_SetInterfaceStatic(devicename, interfaceIndex, interfaceIp,
                                          interfaceMask, dns, gateway);
        }

        private static void ProcessRequestSetPreferredMaster(string cmdData)
        {
            // The integer is passed on as is, with no range check.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var val = Convert.ToInt32(r[1]);

            NORVIVEX_DANTE_SetPreferredMaster(deviceName, val);
        }

        private static void ProcessRequestSetRxChannelName(string cmdData)
        {
            // Example: amp1 US 3 US Vox renames the channel at index 2, so the UI number is
            // 1-based.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var chNum = Convert.ToInt32(r[1]);
            var newChName = new StringBuilder(r[2]);
            NORVIVEX_DANTE_SetRxChannelName(deviceName, chNum - 1, newChName);
        }

        private static void ProcessRequestSetSwitchConfig(string cmdData)
        {
            string[] r = cmdData.Split(UnitSeparator);
            //cmdData: DeviceName \u001F configOrder
            string deviceName = r[0];
            var devName = new StringBuilder(deviceName);
            // Data is device, US, order number, parsed here with Convert.ToInt32.
            var configOrder = Convert.ToInt32(r[1]);
            NORVIVEX_DANTE_SetSwitchConfig(devName, configOrder);

            // Raised on the listener thread with a null sender. Handlers run before the next
            // command, and an exception thrown by one is caught by the loop's per-command handler.
            if (ProcessRequestSetSwitchConfigDone != null)
            {
                ProcessRequestSetSwitchConfigDone(null, new ProcessRequestSetSwitchConfigDoneArgs(deviceName));
            }
        }
        /// <summary>
        /// Static event, so subscribers stay attached until they remove themselves; it fires after
        /// each processed switch-config command, whatever the IPC result.
        /// </summary>
        public static event EventHandler<ProcessRequestSetSwitchConfigDoneArgs> ProcessRequestSetSwitchConfigDone;

        private static void ProcessRequestSetSwitchRedundant(string cmdData)
        {
            // Example: amp1 US 1 passes type 1 unchanged.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var type = Convert.ToInt32(r[1]);

            NORVIVEX_DANTE_SetSwitchRedundant(deviceName, type);
        }

        private static void ProcessRequestSetGpioValue(string cmdData)
        {
            // Example: amp1 US 3 US 1 sends mask 3 and value 1.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var mask = Convert.ToInt32(r[1]);
            var value = Convert.ToInt32(r[2]);

            NORVIVEX_DANTE_SetGpioValue(deviceName, mask, value);
        }

        private static void ProcessRequestSetTxChannelLabel(string cmdData)
        {
            string[] r = cmdData.Split(UnitSeparator);
            // Needs at least three fields; otherwise nothing happens and nothing is logged.
            if (r.Length > 2)
            {
                var deviceName = new StringBuilder(r[0]);
                var chNum = Convert.ToInt32(r[1]);
                var newChLabel = new StringBuilder(r[2]);

                StringBuilder channelList = new StringBuilder(8192);    // make sure it's long enough, C# header doesn't know how long this array really needs to be 
                // Reads the current names first. They are RS-separated, and the 1-based chNum
                // picks chNames[chNum - 1]. Example: names a RS b RS c and chNum 2 delete label b
                // at index 1, then set the new label at index 1.
                NORVIVEX_DANTE_GetTxChannelNames(deviceName, channelList);    // NOTE: callee deletes the array 

                string[] chNames = channelList.ToString().Split(RecordSeparator);
                // Outside 1 to the name count the delete is skipped, but the set below still runs
                // with index chNum - 1.
                if (chNum >= 1 && chNum <= chNames.Length)
                {
                    string fullChName = chNames[chNum - 1];
                    NORVIVEX_DANTE_DeleteTxChannelLabel(deviceName, chNum - 1, new StringBuilder(fullChName));
                }
                NORVIVEX_DANTE_SetTxChannelLabel(deviceName, chNum - 1, newChLabel);
            }
        }

        private static void ProcessRequestSetTxFlowName(string cmdData)
        {
            string[] r = cmdData.Split(UnitSeparator);
            // Fewer than three fields skips the rename silently.
            if (r.Length > 2)
            {
                var deviceName = new StringBuilder(r[0]);
                var flowID = Convert.ToInt32(r[1]);
                var newLabel = new StringBuilder(r[2]);
                NORVIVEX_DANTE_SetTxFlowName(deviceName, flowID, newLabel);
            }
        }

        private static void ProcessRequestSubscribeAllToOne(string cmdData)
        {
            // Example: amp1 US mic1 US 0 calls the all-to-one request with index 0.
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var txDeviceName = new StringBuilder(r[1]);
            var rxGrpIndex = Convert.ToInt32(r[2]);
            NORVIVEX_DANTE_SubscribeAllToOne(deviceName, txDeviceName, rxGrpIndex);
        }

        private static void ProcessRequestSubscribeBulk(string cmdData)
        {
            // The list text is the third field and is forwarded without parsing.
            string[] r = cmdData.Split(UnitSeparator);
            var rxName = new StringBuilder(r[0]);
            var txName = new StringBuilder(r[1]);
            var subList = new StringBuilder(r[2]);
            NORVIVEX_DANTE_SubscribeBulk(rxName, txName, subList);
        }

        private static void ProcessRequestSubscribeChannel(string cmdData)
        {
            // Example: amp1 US 4 RS mic1 US 2 subscribes Rx channel 4 of amp1 to Tx channel 2 of
            // mic1. Data without an RS field throws on arr[1].
            var arr = cmdData.Split(RecordSeparator);
            string[] r = arr[0].Split(UnitSeparator);
            string[] txCh = arr[1].Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var txDeviceName = new StringBuilder(txCh[0]);
            var chNum = Convert.ToInt32(r[1]);
            var txCh2 = Convert.ToInt32(txCh[1]);
            NORVIVEX_DANTE_SubscribeChannel(deviceName, txDeviceName, chNum, txCh2);
        }

        private static void ProcessRequestSubscribeGlobalStatus()
        {
            NORVIVEX_DANTE_SubscribeToGlobalStatus();
        }

        private static void ProcessRequestSubscribeOneToOne(string cmdData)
        {
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            var txDeviceName = new StringBuilder(r[1]);
            // Only nonzero results are logged; -60 means the call was skipped or failed in the
            // wrapper.
            if (NORVIVEX_DANTE_SubscribeOneToOne(deviceName, txDeviceName) != 0)
            {
                ApplicationLog.Debug("Dante:Routing", "error subscribing one to one");
            }
        }

        private static void ProcessRequestSubscribeStatus(string cmdData)
        {
            // The whole command data is the device name.
            NORVIVEX_DANTE_SubscribeToStatus(new StringBuilder(cmdData));
        }

        private static void ProcessRequestUnsubscribeBulk(string cmdData)
        {
            string[] r = cmdData.Split(UnitSeparator);
            var deviceName = new StringBuilder(r[0]);
            // Needs both fields; the list is sent as a single field.
            var list = new StringBuilder(r[1]);
            NORVIVEX_DANTE_UnsubscribeBulk(deviceName, list);
        }

        private static void ProcessRequestUnsubscribeFromMetering(string cmdData)
        {
            // The whole command data is the device name.
            NORVIVEX_DANTE_UnsubscribeFromMetering(new StringBuilder(cmdData));
        }
        #endregion

        #region Dante DLL P/Invoke Methods

        #region IPC Methods

        /// <summary>
        /// Like every DANTE_ and DDM_ method, this builds the request text, sends it only when the
        /// client exists and is connected, parses a non-empty reply with ParseMessage and returns
        /// its value. It returns -1 when the client is missing or disconnected, when the reply is
        /// empty, or after logging any exception.
        /// </summary>
        private static int DANTE_AddChannelToTxFlow(StringBuilder deviceName, int flowID, int txIndex, int slot)
        {
            //Queue message "REQ\n5\n{deviceName}\n{flowID}\n{txIndex}\n{slot}\n", then recieve one;
            int cmdId = 5;
            // Example: device amp1, flow 2, channel 5 and slot 1 give REQ, 5, amp1, 2, 5, 1, each
            // followed by a newline.
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator
                         + deviceName + LineSeparator + flowID + LineSeparator + txIndex + LineSeparator + slot + LineSeparator;
            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    // SendCmd gets the id separately from the text; the same id is given again to
                    // ParseMessage for the reply.
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 is nonzero, so ProcessRequestAddTxFlow retries after it.
        /// </summary>
        private static int DANTE_AddTxFlow(StringBuilder deviceName, StringBuilder flowName, int flowID, int numSlots)
        {
            //Queue message "REQ\n6\n{deviceName}\n{flowName}\n{flowID}\n{numSlots}\n", then recieve one
            int cmdId = 6;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator
                        + deviceName + LineSeparator + flowName + LineSeparator + flowID + LineSeparator + numSlots + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 is ignored by the label handler, which sets the new label anyway.
        /// </summary>
        private static int DANTE_DeleteTxChannelLabel(StringBuilder deviceName, int index, StringBuilder labelName)
        {
            //Queue message "REQ\n7\n{deviceName}\n{index}\n{labelName}\n", then recieve one
            int cmdId = 7;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator
                        + deviceName + LineSeparator + index + LineSeparator + labelName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 makes ProcessRequestDeleteTxFlow retry, up to 10 attempts in all.
        /// </summary>
        private static int DANTE_DeleteTxFlow(StringBuilder deviceName, int flowID)
        {
            //Queue message "REQ\n8\n{deviceName}\n{flowID}\n", then receive one
            int cmdId = 8;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + flowID + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The device name is sent as the builder's text; the only caller always uses index 0.
        /// </summary>
        private static int DANTE_GetChannelSampleRate(StringBuilder postData, int index)
        {
            //Queue message: "REQ\n9\n{postData}\n{index}\n", then receive one
            int cmdId = 9;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + postData + LineSeparator + index + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// ParseMessage gets the reply's length rather than the size argument as its limit; size
        /// only goes into the request.
        /// </summary>
        private static int DANTE_GetConMonInfo(StringBuilder info, int size)
        {
            //Queue message: "REQ\n2\n{size}\n", then receive "{info}"
            int cmdId = 2;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + size + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        int length = rtnData.Length;
                        var result = DanteClient.ParseMessage(cmdId, rtnData, info, length);

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 here is clamped to 0 by the wrapper, which then tries the Rx and Tx counts.
        /// </summary>
        private static int DANTE_GetDeviceChannelNum(StringBuilder postData)
        {
            //Queue message: "REQ\n10\n{postData}\n", then receive one
            int cmdId = 10;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + postData + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 reaches the UI unchanged as the latency value in the code 22 reply.
        /// </summary>
        private static int DANTE_GetDeviceLatency(StringBuilder deviceName)
        {
            //Queue message:"REQ\n62\n{deviceName}\n", then receive one
            int cmdId = 62;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 reaches the UI unchanged in the code 23 reply.
        /// </summary>
        private static int DANTE_GetDeviceLatencyMin(StringBuilder deviceName)
        {
            //Queue message: "REQ\n63\n{deviceName}\n", then receive one
            int cmdId = 63;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// A -1 is forwarded unchanged by ProcessGetDeviceNumTxChannels; inside the channel-count
        /// fallback it only matters if the Rx count is also negative.
        /// </summary>
        private static int DANTE_GetDeviceNumTxChannels(StringBuilder deviceName)
        {
            //Queue message: "REQ\n11\n{deviceName}\n", then receive one
            int cmdId = 11;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Same -1 handling as the Tx count, through ProcessGetDeviceNumRxChannels and the Math.Max
        /// fallback.
        /// </summary>
        private static int DANTE_GetDeviceNumRxChannels(StringBuilder deviceName)
        {
            //Queue message: "REQ\n12\n{deviceName}\n", then receive one
            int cmdId = 12;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The index comes before the domain uuid in the request; outName's capacity bounds what
        /// ParseMessage may write.
        /// </summary>
        private static int DANTE_GetDeviceName(int index, string domain_uuid, StringBuilder outName)
        {
            //Queue message: "REQ\n1\n{index}\n{domain_uuid}\n", then receive "{outName}"
            int cmdId = 1;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + index + LineSeparator + domain_uuid + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData, outName, outName.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result goes straight to the UI as the max flow count, so -1 is shown on failure.
        /// </summary>
        private static int DANTE_GetMaxFlows(StringBuilder deviceName)
        {
            //Queue message: "REQ\n13\n{deviceName}\n", then receive one
            int cmdId = 13;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result goes straight to the UI as the max slot count, so -1 is shown on failure.
        /// </summary>
        private static int DANTE_GetMaxSlots(StringBuilder deviceName)
        {
            //Queue message: "REQ\n14\n{deviceName}\n", then receive one
            int cmdId = 14;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Returns nothing. Whatever ParseMessage writes into info is what the loop checks for
        /// emptiness.
        /// </summary>
        private static void DANTE_GetMonitorInfo(StringBuilder info, int size)
        {
            //Queue message: "REQ\n4\n{size}\n", then receive "{info}"
            int cmdId = 4;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + size + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        DanteClient.ParseMessage(cmdId, rtnData, info, size);

                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        private static int DANTE_GetNumDevices()
        {
            //Queue message: "REQ\n15\n", then recieve one
            int cmdId = 15;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The overload used by DanteGetNumDevices. A -1 makes the callers' device loops run zero
        /// times.
        /// </summary>
        private static int DANTE_GetNumDevices(string domain_uuid)
        {
            //Queue message: "REQ\n15\n{domain_uuid}\n", then recieve one
            int cmdId = 15;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + domain_uuid + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The names land in outChannelNames, bounded by its 8192 capacity.
        /// </summary>
        private static int DANTE_GetRxChannelNames(StringBuilder deviceName, StringBuilder outChannelNames)
        {
            //Queue message: "REQ\n16\n{deviceName}\n", then receive "{outChannelNames}"
            int cmdId = 16;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData, outChannelNames, outChannelNames.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The statuses land in the caller's 8192-character buffer.
        /// </summary>
        private static int DANTE_GetRxChannelStatuses(StringBuilder deviceName, StringBuilder outSubscriptionStatus)
        {
            //Queue message: "REQ\n17\n{deviceName}\n", then receive "{outSubscriptionStatus}"
            int cmdId = 17;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData, outSubscriptionStatus, outSubscriptionStatus.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The subscriptions land in the caller's 8192-character buffer.
        /// </summary>
        private static int DANTE_GetRxChannelSubscriptions(StringBuilder deviceName, StringBuilder outSubscriptionNames)
        {
            //Queue message: "REQ\n18\n{deviceName}\n", then receiving "{outSubscriptionNames}"
            int cmdId = 18;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData, outSubscriptionNames, outSubscriptionNames.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Request 19, used only for the Tx channel names package.
        /// </summary>
        private static int DANTE_GetTxChannelName(StringBuilder deviceName, StringBuilder outChannelNames)
        {
            //Queue message: "REQ\n19\n{deviceName}\n", and then receiving "{outChannelNames}"
            int cmdId = 19;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData, outChannelNames, outChannelNames.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Request 20; its RS-separated names are also parsed by the Tx label handler.
        /// </summary>
        private static int DANTE_GetTxChannelNames(StringBuilder deviceName, StringBuilder outChannelNames)
        {
            //Queue message: "REQ\n20\n{deviceName}\n", then receiving "{outChannelNames}"
            int cmdId = 20;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData, outChannelNames, outChannelNames.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The caller always passes idx 0 and a 16384-character buffer.
        /// </summary>
        private static int DANTE_N_GetRxFlowInfo(StringBuilder deviceName, int idx, StringBuilder outFlowInfo)
        {
            //Queue message: "REQ\n21\n{deviceName}\n{idx}\n", then receiving "{outFlowInfo}"
            int cmdId = 21;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + idx + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData, outFlowInfo, outFlowInfo.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The caller always passes flow index 0 and an 8192-character buffer.
        /// </summary>
        private static int DANTE_N_GetTxFlowInfo(StringBuilder deviceName, int flowIndex, StringBuilder outFlowInfo)
        {
            //Queue message: "REQ\n22\n{deviceName}\n{flowIndex}\n", and then receive "{outFlowInfo}"
            int cmdId = 22;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + flowIndex + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData, outFlowInfo, outFlowInfo.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The reply is parsed and discarded. With a disconnected client this returns at once, so
        /// each loop pass still completes.
        /// </summary>
        private static void DANTE_ProcessData()
        {
            //Queue message "REQ\n23\n", then receive a simple trigger, request to poll
            int cmdId = 23;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        // The parsed value is not used.
                        DanteClient.ParseMessage(cmdId, rtnData);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        /// <summary>
        /// The result is ignored by ProcessRequestReconfirmDevice.
        /// </summary>
        private static int DANTE_ReconfirmDevice(StringBuilder devName)
        {
            //Queue message: "REQ\n24\n{devName}\n", then receive one
            int cmdId = 24;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + devName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Takes no device argument; the result is ignored.
        /// </summary>
        private static int DANTE_ReconfirmDevices()
        {
            //Queue message: "REQ\n25\n", then receive one
            int cmdId = 25;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by its handler.
        /// </summary>
        private static int DANTE_RemoveChannelFromTxFlow(StringBuilder deviceName, int flowID, int chID)
        {
            //Queue message: "REQ\n26\n{deviceName}\n{flowID}\n{chID}\n", then receive one
            int cmdId = 26;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + flowID + LineSeparator + chID + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by its handler.
        /// </summary>
        private static int DANTE_RemoveSubscription(StringBuilder deviceName, int index)
        {
            //Queue message: "REQ\n27\n{deviceName}\n{index}\n", then receive one
            int cmdId = 27;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + index + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Void; the reply is parsed only for its side effects in ParseMessage, if any, and the
        /// value is dropped.
        /// </summary>
        private static void DANTE_RemoveSubscriptions(StringBuilder rxName)
        {
            //Queue message: "REQ\n28\n{rxName}\n"
            int cmdId = 28;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + rxName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        DanteClient.ParseMessage(cmdId, rtnData);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        /// <summary>
        /// Receives the new name with its original casing, after the character check.
        /// </summary>
        private static int DANTE_RenameDevice(StringBuilder deviceName, StringBuilder newDeviceName)
        {
            //Queue message: "REQ\n29\n{deviceName}\n{newDeviceName}\n", then receive one
            int cmdId = 29;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + newDeviceName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// In DanteRequestConmonByType a -1 from here causes another attempt, so a disconnected
        /// client makes every device use all 10 tries.
        /// </summary>
        private static int DANTE_RequestClockInfo(StringBuilder name)
        {
            //Queue message: "REQ\n30\n{name}\n", then receive one
            int cmdId = 30;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Same retry effect in DanteRequestConmonByType as the clock request.
        /// </summary>
        private static int DANTE_RequestConfigInfo(StringBuilder name)
        {
            //Queue message: "REQ\n31\n{name}\n", then receive one
            int cmdId = 31;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Same retry effect in DanteRequestConmonByType; single-device callers ignore the result.
        /// </summary>
        private static int DANTE_RequestInterfaceInfo(StringBuilder name)
        {
            //Queue message: "REQ\n32\n{name}\n", then receive one
            int cmdId = 32;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Same retry effect in DanteRequestConmonByType when used for type 1.
        /// </summary>
        private static int DANTE_RequestManfInfo(StringBuilder name)
        {
            //Queue message: "REQ\n33\n{name}\n", then receive one
            int cmdId = 33;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Uses id 71 and has the same retry effect for type 2.
        /// </summary>
        private static int DANTE_RequestVersionInfo(StringBuilder name)
        {
            //Queue message: "REQ\n71\n{name}\n", then receive one
            int cmdId = 71;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The wrapper is void, so this result is dropped.
        /// </summary>
        private static int DANTE_ResetMonitorInfo()
        {
            //Queue message: "REQ\n34\n"
            int cmdId = 34;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The wrapper is void, so this result is dropped.
        /// </summary>
        private static int DANTE_UpdateStale(StringBuilder devName)
        {
            //Queue message: "REQ\n35\n{devName}\n", then receive one
            int cmdId = 35;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + devName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The component id is sent as decimal text.
        /// </summary>
        private static int DANTE_MarkStale(StringBuilder devName, int componentId)
        {
            //Queue message: "REQ\n36\n{devName}\n{componentId}\n", then receive one
            int cmdId = 36;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + devName + LineSeparator + componentId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The latency is sent as decimal text; the result is ignored.
        /// </summary>
        private static int DANTE_SetDeviceLatency(StringBuilder deviceName, int latency)
        {
            //Queue message: "REQ\n37\n{deviceName}\n{latency}\n", then receive one
            int cmdId = 37;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + latency + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by the handler.
        /// </summary>
        private static int DANTE_SetInterfaceDynamic(StringBuilder name, int interfaceIndex)
        {
            //Queue message: "REQ\n38\n{name}\n{interfaceIndex}\n", then receive one
            int cmdId = 38;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + interfaceIndex + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The addresses are written into the request as unsigned decimal text, in the order ip,
        /// netmask, dns, gateway.
        /// </summary>
        private static int DANTE_SetInterfaceStatic(StringBuilder name, int interfaceIndex,
                                                     uint ip, uint netmask, uint dns, uint gateway)
        {
            //Queue message: "REQ\n39\n{name}\n{interfaceIndex}\n{ip}\n{netmask}\n{dns}\n{gateway}\n", then receive one
            int cmdId = 39;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + interfaceIndex + LineSeparator
                         + ip + LineSeparator + netmask + LineSeparator + dns + LineSeparator + gateway + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by ProcessRequestKeepAlive.
        /// </summary>
        private static int DANTE_SetKeepAlive(StringBuilder name)
        {
            //Queue message: "REQ\n40\n{name}\n", then receiv one
            int cmdId = 40;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The metering subscribe handler always passes 10 as the rate.
        /// </summary>
        private static int DANTE_SetMeteringRate(StringBuilder name, int rate)
        {
            //Queue message: "REQ\n41\n{name}\n{rate}\n", then receive one
            int cmdId = 41;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + rate + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The void wrapper drops this result.
        /// </summary>
        private static int DANTE_SetPreferredMaster(StringBuilder name, int preferred)
        {
            //Queue message: "REQ\n42\n{name}\n{preferred}\n", then receive one
            int cmdId = 42;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + preferred + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// channelIndex is 0-based here.
        /// </summary>
        private static int DANTE_SetRxChannelName(StringBuilder deviceName, int channelIndex, StringBuilder name)
        {
            //Queue message: "REQ\n43\n{deviceName}\n{channelIndex}\n{name}\n", then receive one
            int cmdId = 43;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + channelIndex + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored, and the done event fires afterwards either way.
        /// </summary>
        private static int DANTE_SetSwitchConfig(StringBuilder name, int id)
        {
            //Queue message: "REQ\n44\n{name}\n{id}\n", then receive one
            int cmdId = 44;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + id + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The void wrapper drops this result.
        /// </summary>
        private static int DANTE_SetSwitchRedundant(StringBuilder name, int redundant)
        {
            //Queue message: "REQ\n45\n{name}\n{redundant}\n", then receive one
            int cmdId = 45;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + redundant + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The void wrapper drops this result.
        /// </summary>
        private static int DANTE_SetGpioValue(StringBuilder name, int mask, int value)
        {
            //Queue message: "REQ\n46\n{name}\n{mask}\n{value}\n", then receive one
            int cmdId = 46;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator + mask + LineSeparator + value + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The index is 0-based; the result is ignored.
        /// </summary>
        private static int DANTE_SetTxChannelLabel(StringBuilder deviceName, int index, StringBuilder labelName)
        {
            //Queue message: "REQ\n47\n{deviceName}\n{index}\n{labelName}\n", then receive one
            int cmdId = 47;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + index + LineSeparator + labelName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by the handler.
        /// </summary>
        private static int DANTE_SetTxFlowName(StringBuilder deviceName, int flowID, StringBuilder newFlowName)
        {
            //Queue message: "REQ\n48\n{deviceName}\n{flowID}\n{newFlowName}\n"
            int cmdId = 48;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + deviceName + LineSeparator + flowID + LineSeparator + newFlowName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The void wrapper drops this result.
        /// </summary>
        private static int DANTE_SubscribeAllToOne(StringBuilder rxName, StringBuilder txName, int txIndex)
        {
            //Queue message: "REQ\n49\n{rxName}\n{txName}\n{txIndex}\n", then receive one
            int cmdId = 49;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + rxName + LineSeparator + txName + LineSeparator + txIndex + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The void wrapper drops this result.
        /// </summary>
        private static int DANTE_SubscribeBulk(StringBuilder rxName, StringBuilder txName, StringBuilder subscriptionList)
        {
            //Queue message: "REQ\n50\n{rxName}\n{txName}\n{subscriptionList}\n", then receive one
            int cmdId = 50;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + rxName + LineSeparator + txName + LineSeparator + subscriptionList + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The Rx device comes before the Tx device, then the Rx channel and the Tx channel.
        /// </summary>
        private static int DANTE_SubscribeChannel(StringBuilder rxDeviceName, StringBuilder txDeviceName, int rxCh, int txCh)
        {
            //Queue "REQ\n51\n{rxDeviceName}\n{txDeviceName}\n{rxCh}\n{txCh}\n", then receive one
            int cmdId = 51;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + rxDeviceName + LineSeparator + txDeviceName + LineSeparator + rxCh + LineSeparator + txCh + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }


        /// <summary>
        /// A nonzero result, including -1, is logged by ProcessRequestSubscribeOneToOne.
        /// </summary>
        private static int DANTE_SubscribeOneToOne(StringBuilder rxName, StringBuilder txName)
        {
            //Queue message: "REQ\n52\n{rxName}\n{txName}\n", then receive one
            int cmdId = 52;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + rxName + LineSeparator + txName + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Takes no device argument; the result is ignored.
        /// </summary>
        private static int DANTE_SubscribeToGlobalStatus()
        {
            //Queue message: "REQ\n3\n", then receive one
            int cmdId = 3;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// Sent right after the metering rate request for the same device.
        /// </summary>
        private static int DANTE_SubscribeToMetering(StringBuilder name)
        {
            //Queue message: "REQ\n53\n{name}\n", then receive one
            int cmdId = 53;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by the handler.
        /// </summary>
        private static int DANTE_SubscribeToStatus(StringBuilder name)
        {
            //Queue message: "REQ\n54\n{name}\n", then receive one
            int cmdId = 54;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {

                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The wrapper returns 0 after this call whatever value it returns.
        /// </summary>
        private static int DANTE_UnsubscribeBulk(StringBuilder rxName, StringBuilder subscriptionList)
        {
            //Queue message: "REQ\n55\n{rxName}\n{subscriptionList}\n", then receive one
            int cmdId = 55;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + rxName + LineSeparator + subscriptionList + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        /// <summary>
        /// The result is ignored by the handler.
        /// </summary>
        private static int DANTE_UnsubscribeFromMetering(StringBuilder name)
        {
            //Queue messege: "REQ\n56\n{name}\n", then receive one
            int cmdId = 56;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + name + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }
        #endregion

        #region DDM DLL Interface
        /// <summary>
        /// The DDM wrappers follow the same mutex and DanteDllInit pattern and return 0 when
        /// skipped; the DDM handlers send that 0 to the UI like any result.
        /// </summary>
        private static int NORVIVEX_DDM_GetDDMList(StringBuilder outName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_GetDDMList(outName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        /// <summary>
        /// The list lands in outName, bounded by its 1024 capacity.
        /// </summary>
        private static int DDM_GetDDMList(StringBuilder outName)
        {
            //Queue message "REQ\n78\n", then receive one
            var cmdId = 78;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData, outName, outName.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        // [79], login: inData is serverAddress + US + port + US + username + US + password
        private static int NORVIVEX_DDM_DDMLogin(string inData)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_DDMLogin(inData);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        private static int DDM_DDMLogin(string inData)
        {
            // Splits the four login fields and sends them after id 79, separated by newlines, with
            // no newline after the last. Fewer than four fields throws here, before the try, so
            // the exception leaves this method and the wrapper (which still releases the mutex)
            // and is logged by the dispatch loop.
            string[] r = inData.Split(UnitSeparator);
            var cmdId = 79;
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator
                + r[0] + LineSeparator + r[1] + LineSeparator + r[2] + LineSeparator + r[3];
            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        private static int NORVIVEX_DDM_DDMLogout()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_DDMLogout();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        private static int DDM_DDMLogout()
        {
            //Queue message: "REQ\n80", then receive one
            var cmdId = 80;
            // A -1 on failure is sent to the UI as code 59, US, -1.
            string cmd = ReqF + LineSeparator + cmdId;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        private static int NORVIVEX_DDM_GetState()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_GetState();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        private static int DDM_GetState()
        {
            //Queue message: "REQ\n81", then receive one
            var cmdId = 81;
            // A -1 on failure is sent to the UI as code 60, US, -1.
            string cmd = ReqF + LineSeparator + cmdId;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        private static int NORVIVEX_DDM_GetDDMNumDomains()
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_GetDDMNumDomains();
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        private static int DDM_GetDDMNumDomains()
        {
            //Queue message: "REQ\n82\n", then receive one
            var cmdId = 82;
            // The count, or -1 on failure, is sent to the UI as the code 61 reply.
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        private static int NORVIVEX_DDM_GetDDMDomainName(string index, StringBuilder outName)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_GetDDMDomainName(index, outName);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        private static int DDM_GetDDMDomainName(string index, StringBuilder outName)
        {
            //Queue message: "REQ\n83\n{index}\n", then receive one
            var cmdId = 83;
            // The index text is sent as given; the name lands in the 1024-character builder.
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + index + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData, outName, outName.Capacity);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }

        private static int NORVIVEX_DDM_SetCurrentDomain(string inData)
        {
            try
            {
                Global.DanteDllMut.WaitOne();                       // Wait until it is safe to enter 
                if (!Global.DanteDllInit) return 0;

                return DDM_SetCurrentDomain(inData);
            }
            catch (AccessViolationException e)
            {
                e.Data.Add("Exception Filter", "System.AccessViolationException");
                ApplicationLog.Error(e);
                return 0;
            }
            finally
            {
                Global.DanteDllMut.ReleaseMutex();                  // Release the Mutex. 
            }
        }

        private static int DDM_SetCurrentDomain(string inData)
        {
            //Queue message: "REQ\n84\n"+inData+"\n", then receive one
            var cmdId = 84;
            // The domain name is sent as given, followed by a newline; a -1 on failure reaches the
            // UI in the code 63 reply.
            string cmd = ReqF + LineSeparator + cmdId + LineSeparator + inData + LineSeparator;

            try
            {
                if (DanteClient != null && DanteClient.IsConnected())
                {
                    string rtnData = DanteClient.SendCmd(cmdId, cmd, 5000);
                    if (rtnData.Length != 0)
                    {
                        var result = DanteClient.ParseMessage(cmdId, rtnData);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            return -1;
        }
        #endregion
        #endregion
    }
}
