namespace Norvivex.Creator.General
{
    using System;
    using Norvivex.LegoLib;
    using Norvivex.Creator.Net;

    public class NetworkAddress
    {
        /// <summary>
        /// Lower bound for SubnetIndex; values below it are clamped up to it, and SubnetIndexMax
        /// resets an out-of-range index to it.
        /// </summary>
        private const int SubnetIndexMin = 0;
        private string broadcastAddress = "192.168.0.255";
        private string gatewayAddress = "192.168.0.1";
        private int gatewayMask = 24;
        private string networkAddressAlias = "Default CSD";
        private string networkAddressPrefix = "192.168.0.0";
        /// <summary>
        /// Zero-based; Dump prints it plus one.
        /// </summary>
        private int subnetIndex;
        /// <summary>
        /// Exclusive upper bound, so valid indexes run from 0 to subnetIndexMax - 1; the default of
        /// 1 allows only index 0. It is replaced whenever the mask changes.
        /// </summary>
        private int subnetIndexMax = 1;

        /// <summary>
        /// Gets broadcast address calculated by gateway IP and gateway mask.
        /// </summary>
        /// <value>The broadcast address.</value>
        public string BroadcastAddress
        {
            // Read-only from outside; the mask, prefix and subnet index setters keep it current.
            get { return this.broadcastAddress; }
        }

        /// <summary>
        /// Gets or sets the gateway address. But setting it won't affect the NetworkAddress
        /// </summary>
        public string GatewayAddress
        {
            get
            {
                return this.gatewayAddress;
            }

            set
            {
                // A value in the wrong format is dropped, but an out-of-subnet value is not
                // rejected: it is replaced by the gateway computed for the current mask, prefix
                // and index, so the assignment can still change the gateway.
                string val = value;

                // Verify the value is in IP address format
                if (!Utility.IsValidIpAddressFormat(val))
                {
                    ApplicationLog.Debug(
                        "In GatewayAddress.Set: The value {" 
                        + val 
                        + "} is not of the expected IPAddress format: d{1,3}.d{1,3}.d{1,3}.d{1,3}");
                    return;
                }

                // Abort if gatewayAddress is unchanged
                if (this.gatewayAddress.Equals(val))
                {
                    return;
                }

                // The range test uses the current mask and prefix, so those must be set before the
                // gateway for a chosen gateway to be kept.
                if (!GatewayManager.Instance.InSubnetRange(this.gatewayMask, this.networkAddressPrefix, val))
                {
                    // reset
                    val = GatewayManager.Instance.GetGatewayAddress(
                        this.gatewayMask,
                        this.networkAddressPrefix,
                        this.subnetIndex);

                    ApplicationLog.Debug(
                        "In GatewayAddress.Set: {" + value + "} is outside the current subnet. "
                        + "Reset to {" + val + "}");
                }

                // Compares against val rather than value because val may have been replaced by the
                // computed gateway above.
                if (!this.gatewayAddress.Equals(val))
                {
                    this.gatewayAddress = val;
                }
            }
        }

        public int GatewayMask
        {
            get
            {
                return this.gatewayMask;
            }

            // Accepts only 8 to 30; for example 31 or 7 is logged and leaves every field
            // unchanged.
            set
            {
                // verify it's within the range of CSD supported gateway addresses
                if (value > 30)
                {
                    ApplicationLog.Debug(
                        "In GatewayMask.Set: The value {" + value + "} is outside the allowable range: {8..30}");
                    return;
                }

                if (value < 8)
                {
                    ApplicationLog.Debug(
                        "In GatewayMask.Set: The value {" + value + "} is outside the allowable range: {8..30}");
                    return;
                }

                // The order matters: subnet count first (which can reset the index), then the
                // prefix realigned to the new mask, the index derived from that prefix, the
                // gateway for that index, and finally the broadcast, which is derived from the
                // gateway just stored.
                if (this.gatewayMask != value)
                {
                    this.gatewayMask = value;

                    int r = GatewayManager.Instance.GetNumAvailableSubnets(this.gatewayMask);
                    // Assigned through the property so that an index beyond the new subnet count
                    // is reset to 0 and the gateway recomputed.
                    this.SubnetIndexMax = r;
                    // Realigns the existing prefix to the new mask length instead of keeping the
                    // old prefix unchanged.
                    string s = GatewayManager.Instance.GetPrefixAddress(this.gatewayMask, this.networkAddressPrefix);
                    if (!this.networkAddressPrefix.Equals(s))
                    {
                        this.networkAddressPrefix = s;
                    }

                    var subnetIndex = GatewayManager.Instance.GetSubnetIndex(
                        this.gatewayMask,
                        this.networkAddressPrefix);
                    // Goes through the SubnetIndex setter, so the new value is clamped and the
                    // gateway and broadcast are recomputed on change; the broadcast is overwritten
                    // again below.
                    if (this.SubnetIndex != subnetIndex)
                    {
                        this.SubnetIndex = subnetIndex;
                    }

                    string g = GatewayManager.Instance.GetGatewayAddress(
                        this.gatewayMask,
                        this.networkAddressPrefix,
                        this.subnetIndex);
                    if (!g.Equals(this.GatewayAddress))
                    {
                        this.GatewayAddress = g;
                    }

                    this.broadcastAddress =
                        GatewayManager.Instance.GetBroadcastAddress(this.gatewayMask, this.gatewayAddress);
                }
            }
        }

        /// <summary>
        /// Free text with no validation.
        /// </summary>
        public string NetworkAddressAlias
        {
            get
            {
                return this.networkAddressAlias;
            }

            set
            {
                this.networkAddressAlias = value;
            }
        }

        public string NetworkAddressPrefix
        {
            get
            {
                return this.networkAddressPrefix;
            }

            set
            {
                string val = value;

                // Abort this for "fromXml()" case. Do not want to recalc the broadcast address until subnet mask set.
                if (this.networkAddressPrefix.Equals(val))
                {
                    return;
                }

                // Verify the value (or networkAddressPrefix) is in IP address format
                if (!Utility.IsValidIpAddressFormat(val))
                {
                    ApplicationLog.Debug(
                        "In NetworkAddressPrefix.Set: The value {" + val 
                        + "} is not of the expected IPAddress format: d{1,3}.d{1,3}.d{1,3}.d{1,3}");
                    return;
                }

                // Normalizes the value to the current mask; a host address inside the current
                // network gives back the current prefix and changes nothing.
                string p = GatewayManager.Instance.GetPrefixAddress(this.gatewayMask, val);
                if (this.networkAddressPrefix.Equals(p))
                {
                    return;
                }

                // Commit prefix to CSD
                this.networkAddressPrefix = p;

                // compute broadcast and gateway addresses based on the network address and the subnet mask
                string b = GatewayManager.Instance.GetBroadcastAddress(this.gatewayMask, val);
                // The prefix is already committed at this point, so returning here leaves the
                // index and gateway as they were.
                if (b.Equals(this.broadcastAddress))
                {
                    ApplicationLog.Debug(
                        "In NetworkAddressPrefix.Set: The value {" + val + "} has the same broadcast address, abort.");
                    return;
                }

                this.broadcastAddress = b;

                var subnetIndex = GatewayManager.Instance.GetSubnetIndex(this.gatewayMask, this.networkAddressPrefix);
                if (this.SubnetIndex != subnetIndex)
                {
                    this.SubnetIndex = subnetIndex;
                }

                // Through the GatewayAddress setter, so the computed gateway passes the format and
                // subnet-range checks before it is stored.
                this.GatewayAddress = GatewayManager.Instance.GetGatewayAddress(
                    this.gatewayMask,
                    this.networkAddressPrefix,
                    this.subnetIndex);
            }
        }

        public int SubnetIndex
        {
            get
            {
                return this.subnetIndex;
            }

            set
            {
                // Clamps into range: with subnetIndexMax 4, a value of 7 becomes 3 and -2 becomes
                // 0. If subnetIndexMax were 0, the first clamp gives -1 and the second gives 0.
                var val = value;
                if (val >= this.subnetIndexMax)
                {
                    ApplicationLog.Debug(
                        "In SubnetIndex.Set: The SubnetIndex {" + val + "} is above the "
                        + "allowable range. Resetting to max value:" + (this.subnetIndexMax - 1));
                    val = this.subnetIndexMax - 1;
                }

                if (val < 0)
                {
                    ApplicationLog.Debug(
                        "In SubnetIndex.Set: The SubnetIndex {" + val + "} is below the allowable range. "
                        + "Resetting to min value: " + SubnetIndexMin);
                    val = SubnetIndexMin;
                }

                // The gateway and broadcast are recomputed only when the index actually changes;
                // here the broadcast is derived from the prefix, while the mask setter derives it
                // from the gateway.
                if (this.subnetIndex != val)
                {
                    this.subnetIndex = val;
                    this.GatewayAddress = GatewayManager.Instance.GetGatewayAddress(
                        this.gatewayMask,
                        this.networkAddressPrefix,
                        this.subnetIndex);

                    this.broadcastAddress =
                        GatewayManager.Instance.GetBroadcastAddress(
                            this.gatewayMask,
                            this.networkAddressPrefix);
                }
            }
        }

        /// <summary>
        /// Written only by the GatewayMask setter, after it has asked GatewayManager for the subnet
        /// count.
        /// </summary>
        private int SubnetIndexMax
        {
            get { return this.subnetIndexMax; }

            set
            {
                this.subnetIndexMax = value;

                // An index now out of range is reset to 0, not clamped to the new top index. The
                // reset goes through SubnetIndex, so the gateway and broadcast follow.
                if (this.SubnetIndex >= this.subnetIndexMax)
                {
                    int x = this.SubnetIndex;
                    this.SubnetIndex = SubnetIndexMin;
                    ApplicationLog.Debug(
                        "In SubnetIndexMax.Set: The SubnetIndex {" + x + "} is outside the new range. "
                        + "Resetting to " + SubnetIndexMin);
                }
            }
        }

        /// <summary>
        /// Logs every setting; the subnet index is shown one-based as "n of max".
        /// </summary>
        public void Dump()
        {
            ApplicationLog.Debug("\nNetworkAddress:");
            ApplicationLog.Debug("     Alias               = \"" + this.NetworkAddressAlias + "\"");
            ApplicationLog.Debug("     Gateway Mask        = {" + this.GatewayMask + "}");
            ApplicationLog.Debug("     Network IP          = [" + this.NetworkAddressPrefix + "]");
            ApplicationLog.Debug("     Subnet Index        = {" + (this.SubnetIndex + 1) + " of " + this.SubnetIndexMax + "}");
            ApplicationLog.Debug("     Default Gateway     = [" + this.GatewayAddress + "]");
            ApplicationLog.Debug("     Broadcast Address   = [" + this.BroadcastAddress + "]");
        }

        /// <summary>
        /// Forwards the current mask and prefix to GatewayManager; the index is passed on without
        /// being checked here.
        /// </summary>
        public string GetIPAddressFromAddressIndex(int addressIndex)
        {
            return GatewayManager.Instance.GetIPAddressFromAddressIndex(
                this.gatewayMask,
                this.networkAddressPrefix,
                addressIndex);
        }

        /// <summary>
        /// Sets the prefix, then tries masks 24 through 31 and dumps each state. Mask 31 is refused
        /// by the mask setter, so the last dump repeats the /30 state. Defaults are restored
        /// afterwards.
        /// </summary>
        public void UnitTest_SetSubnetMask(string networkAddressPrefix)
        {
            ApplicationLog.Debug("\nUnitTest_SetGatewayMask: {" + networkAddressPrefix + "}");
            this.NetworkAddressPrefix = networkAddressPrefix;

            for (int maskIndex = 24; maskIndex < 32; maskIndex++)
            {
                this.GatewayMask = maskIndex;
                this.NetworkAddressAlias = "NetworkAddress " + maskIndex;
                this.Dump();
            }

            this.InitDefault();
        }

        /// <summary>
        /// The mask is set before the prefix because the prefix setter normalizes against the
        /// current mask. The alias is written to the field directly.
        /// </summary>
        private void InitDefault()
        {
            this.GatewayMask = 24;
            this.NetworkAddressPrefix = "192.168.0.0";
            this.networkAddressAlias = "Default CSD";
        }
    }
}
