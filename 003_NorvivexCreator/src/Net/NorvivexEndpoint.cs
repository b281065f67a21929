using System;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// A Dante endpoint of the maker's own (wall plates, I/O boxes) without a node class of its
    /// own. It is asked over UDP (port 49494): "QUERY" answers its settings, "VERSION" its
    /// firmware, "RLI n"/"RLO n" the state of its GPIs and GPOs, the signal query the level of each
    /// channel. The answers are kept here for the windows and the hardware manager.
    /// </summary>
    public class NorvivexEndpoint : SmartNode, IDanteEndpoint
    {
        /// <summary>
        /// Updates of several endpoints start this far apart, so they do not all reboot and fetch
        /// their files at once.
        /// </summary>
        private const int FirmwareUpdateStagger = 2000;

        /// <summary>
        /// The wait of the next update started; a batch of updates begins at 0.
        /// </summary>
        private static int firmwareUpdateDelay;
        private static readonly object firmwareUpdateDelayLock = new object();

        /// <summary>
        /// Firmware version as "VERSION" answered it, e.g. "1.2.3".
        /// </summary>
        public string FirmwareString { get; private set; }

        /// <summary>
        /// Audio channels of the endpoint (from "QUERY", CHANNELS=n).
        /// </summary>
        public int ChannelCount { get; private set; }

        public static void ResetFirmwareUpdateDelay()
        {
            lock (firmwareUpdateDelayLock)
            {
                firmwareUpdateDelay = 0;
            }
        }

        /// <summary>
        /// The endpoint is asked, and updated, on its Dante address.
        /// </summary>
        public override string IPAddress => DanteIpAddress;

        public override bool ThreadedUpdateEnabled => true;

        protected override bool DoThreadedUpdateBody(string path, IProgress progress, FileVersion currentVersion, string targetVersion)
        {
            int delay;
            lock (firmwareUpdateDelayLock)
            {
                delay = firmwareUpdateDelay;
                firmwareUpdateDelay += FirmwareUpdateStagger;
            }
            if (delay > 0)
            {
                System.Threading.Thread.Sleep(delay);
            }
            string message = string.Empty;
            return FirmwareUpdateManager.Instance.UploadNorvivexEndpointFwFile(this, currentVersion, path, progress, ref message);
        }

        /// <summary>
        /// "KEY=VALUE" fields separated by spaces.
        /// </summary>
        public void DeserializeQuery(string response)
        {
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            foreach (string field in response.Replace("\r", " ").Replace("\n", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = field.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = field.Substring(0, eq).ToUpperInvariant();
                string value = field.Substring(eq + 1);
                int channels;
                if (key == "CHANNELS" && int.TryParse(value, out channels))
                {
                    ChannelCount = channels;
                }
            }
        }

        public void DeserializeFwQuery(string response)
        {
            if (response != null)
            {
                FirmwareString = response.Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
            }
        }

        /// <summary>
        /// One level per channel, separated by spaces.
        /// </summary>
        public void DeserializeSignalQuery(string netlist)
        {
            if (netlist == null)
            {
                return;
            }
            string[] items = netlist.Replace("\r", " ").Replace("\n", " ").Replace("\0", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                int level;
                CreatorProperty property;
                if (int.TryParse(items[i], out level) && TryGetProperty(DeviceEndpoint.PropSignalLevel + (i + 1), out property))
                {
                    property.SetValue(level);
                }
            }
        }

        /// <summary>
        /// "RLI n v": GPI n is v (0 or 1), the node's trigger state n.
        /// </summary>
        public void ParseRliMessage(string message)
        {
            ParseGpioMessage(message, "RLI", RoutableLogicNode.PropTriggerState);
        }

        /// <summary>
        /// "RLO n v": GPO n is v (0 or 1), the node's action state n.
        /// </summary>
        public void ParseRloMessage(string message)
        {
            ParseGpioMessage(message, "RLO", LogicModuleNode.PropActionState);
        }

        /// <summary>
        /// The state goes to the node's property of that input or output (e.g. "triggerState1"),
        /// when the node defines it; the endpoint's node in a processor's graph (DeviceEndpoint)
        /// takes it from there.
        /// </summary>
        private void ParseGpioMessage(string message, string command, string propertyPrefix)
        {
            if (message == null)
            {
                return;
            }
            string[] parts = message.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int index, value;
            if (parts.Length >= 3 && parts[0] == command && int.TryParse(parts[1], out index) && int.TryParse(parts[2], out value))
            {
                CreatorProperty property;
                if (TryGetProperty(propertyPrefix + index, out property))
                {
                    property.SetValue(value != 0);
                }
            }
        }

        /// <summary>
        /// Tied to its Dante device, the endpoint is asked again: the GPI/GPO states are asked
        /// only of a connected endpoint, and the query that placed it may have run before.
        /// </summary>
        public override void Associate(string ipAddress)
        {
            base.Associate(ipAddress);
            IDEForm.Instance.SendQueryToEp(IPAddress, this);
        }

        #region IDanteEndpoint

        /// <summary>
        /// Remote control of the endpoint's Dante values is switched on through its GPIO.
        /// </summary>
        public void CreateAssociation(ExpansionCard device)
        {
            DanteNetworkController.DanteSetGpioValue(LabelString, 1, 1);
        }

        public EndpointSignalInfo QueryEndpointsSignalLevel()
        {
            return DanteConnected && !string.IsNullOrEmpty(IPAddress) ? new EndpointSignalInfo(IPAddress, this) : null;
        }

        public void OnGpioTimerTick()
        {
        }

        public void OnQueryTimerTick()
        {
        }

        #endregion
    }
}
