using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Northwoods.Go;
using System.Drawing;

using Serilog.Core;

using NetworkAddress = Norvivex.Creator.General.IDEForm.NetworkAddressData;
using TargetType = Norvivex.Creator.Net.TargetType;

using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using static Norvivex.Creator.Nodes.VersionedNetworkDevice;
using Serilog;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes
{
	public enum NetworkModeType { invalid, DHCP, STATIC, PRIMARY, SECONDARY };

	/// <summary>
	/// A device which uses an Ethernet connection and can be auto-finded and upgraded with new firmware
	/// </summary>
	public abstract class VersionedNetworkDevice : NetworkDevice
	{
		#region Constants, Fields and Properties

		/// <summary>
		/// Matching information for software revision compatibility
		/// </summary>
		public const double DefaultMinRequiredESPVersion = 0;
		public const string UnkownFirmVersion = "Unknown";

		public delegate string ErrorMessageBuilderDelegate(ref int warningCount, VersionedNetworkDevice device);

		public delegate void UploadNetworkInfo_WarnAlertGatewayMask(bool ipModified, string minFwVersion, string firmVersion, ref bool abort);

		public int AddressIndex
		{
			get { return (int)this["address"]; }
			set { this["address"] = value; }
		}

		/// <summary>
		/// Free internal resources.
		/// </summary>
		override public void Dispose()
		{
			// The handlers are cleared so that subscribers are not kept alive by a disposed node.
			IPAddressChanged = null;

			base.Dispose();
		}

		/// <summary>
		/// Tag information that describes a device for error messages.
		/// Use when not enough room for full sentence
		/// </summary>
		public string ErrorMessageTag
		{
			get
			{
				// The comparison ignores case, so both "Unknown" and the "unknown" that
				// FirmVersion returns drop the version suffix.
				string firmwareString = string.Equals(FirmVersion, UnkownFirmVersion, StringComparison.OrdinalIgnoreCase) ? string.Empty : " " + FirmVersion;
				return TitleString + " \"" + LabelString + "\" (" + IPAddress + ")" + firmwareString;
			}
		}

		/// <summary>
		/// additional info for ESP Compatibility
		/// </summary>
		public virtual string ESPCompatibilityInfo_VersionCheck(double deviceVersion, double minVersion)
		{
			return string.Empty;
		}
		public string FirmVersion
		{
			get
			{
				// If no string is stored, the result is "unknown". Null writes are ignored, so
				// once a version has been set it cannot be cleared here.
				if (this["firmwareViersion"] is string) return (string)this["firmwareViersion"];
				return "unknown";
			}
			set { if (value != null) this["firmwareViersion"] = value; }
		}

		/// <summary>
		/// Gets or sets the device gateway's subnet mask as an integer value ranging from 0-31.
		/// </summary>
		public override int GatewayMask
		{
			get
			{
				// Devices that do not use an IP address report -1 and ignore writes.
				if (!UsesIpAddress()) return -1;

				// If the node has no gatewayMask property, the mask is 24.
				int value = 24;
				CreatorProperty cp = GetProperty("gatewayMask");
				if (cp != null) value = (int)cp.GetValue();

				return value;
			}
			set
			{
				if (!UsesIpAddress()) return;

				int i = value;
				CreatorProperty cp = GetProperty("gatewayMask");
				if (cp != null)
				{
					// An unchanged value is not written back, so no property change is raised for
					// it.
					if ((int)cp.GetValue() == i) return;
					cp.SetValue(i);
				}
			}
		}

		public virtual string GetExtraESPCompatibilityInfoErrorMessage(ESPCompatibilityInfo info)
		{
			return null;
		}

		/// <summary>
		/// Get any reasons this device is not valid for going online called by IDEForm::GoOnline
		/// </summary>
		public virtual void GetGoOnlineError(ErrorMessageBuilderDelegate errorBuilder, List<string> output, ref int warningCount)
		{

			// Exactly one message is added per device, whatever the builder returns, null
			// included.
			output.Add(errorBuilder(ref warningCount, this));
		}

		public override string GetToolTip(GoView view)
		{
			// show full Dante domain if it is visible and at the bottom of the node
			if (DanteDomainStatus != null && DanteDomainStatus.Visible)
			{
				// Only the second line of the status text is considered, and a single-line status
				// never replaces the IP tooltip.
				string[] parts = DanteDomainStatus.Text.Split(new char[] { '\n' });
				if (parts.Length > 1)
				{
					PointF cursorPosInView = view.ConvertViewToDoc(view.PointToClient(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y)));
					// The full domain is shown only when the cursor is within the bottom 16
					// document units of the status text, and only when its second line is more
					// than 8 pixels wider than the body. Otherwise the tooltip falls back to the
					// IP address.
					if (cursorPosInView.Y <= DanteDomainStatus.Bottom && cursorPosInView.Y >= (DanteDomainStatus.Bottom - 16f))
					{
						int width = (int)view.CreateGraphics().MeasureString(parts[1], DanteDomainStatus.Font).Width;
						if ((width - 8) > Body.Width)
						{
							return parts[1].Trim();
						}
					}
				}
			}

			return "IP Address: " + IPAddress;
		}

		public int HardwareID => 0;

		/// <summary>The device's address in the messages sent to it.</summary>
		public Address DeviceAddress => new Address(GetMyTargetType(), HardwareID);

		public override string IPAddress
		{
			get
			{
				// Devices without an IP address always report an empty string, never null.
				if (!UsesIpAddress()) return string.Empty;
				return this["ipAddress"] as string;
			}
			set
			{
				if (!UsesIpAddress()) return;
				if (value != null)
				{
					// Malformed addresses are dropped silently, and both the index and ipAddress
					// stay as they were.
					if (!Utility.IsValidIpAddressFormat(value))
					{
						return;
					}

					CreatorProperty cp = GetProperty("address");
					if (cp != null)
					{
						// The address index is derived from the project gateway mask and is
						// written before ipAddress is stored, so the two properties stay in step.
						int index = GatewayManager.Instance.GetAddressIndex(IDEForm.Instance.ProjectGatewayMask, value);
						if ((int)cp.GetValue() != index)
						{
							cp.SetValue(index);
						}
					}

					this["ipAddress"] = value;

					if (IPAddressChanged != null) IPAddressChanged(this, new EventArgs());
				}
			}
		}

		public event EventHandler IPAddressChanged;

		public virtual bool IsMatchedCompatibilityInfo(ESPCompatibilityInfo info)
		{
			// Missing info or a result other than MATCHED counts as incompatible. Otherwise the
			// device passes when its ESP version is at least the minimum it reports.
			if (info == null) { return false; } // didn't get it so it is a fail
			IDEForm ideForm = IDEForm.Instance;
			var projectApplicationInfo = ideForm.ProjectConfiguration.ApplicationInfo;
			if (info.Result != ESPCompatibilityInfo.ResultValues.MATCHED) { return false; } // didn't match so fail
			return info.ESPVersion >= info.MinRequiredESPVersion; // just looking to see if the current ESP is new enough for the minVersion
		}

		/// <summary>
		/// Minimum required device version For Service Center compatibility
		/// </summary>
		virtual public double MinRequiredESPVersion
		{
			get { return DefaultMinRequiredESPVersion; }
		}

		/// <summary>
		/// Return an indication of whether the given device is a potential match of which this device was
		/// read from the hardware and placed in a scan data list. For instance, return false if other isn't
		/// the same product type.
		/// </summary>
		public virtual bool PossibleScanMatch(VersionedNetworkDevice other)
		{
			// Only the exact runtime type is compared, so subclasses and base types never match
			// each other.
			return (GetType() == other.GetType());
		}

		/// <summary>
		/// Read-only property indicating whether the device is ready to go online or not.
		/// </summary>
		public virtual bool ReadyToGoOnline
		{
			get { return true; }
		}

		/// <summary>
		/// Have this device reboot itself
		/// </summary>
		/// <param name="rebootDelay">delay before reboot in seconds; -1 (for sub-classes to decide on a default value to use)
		/// if you want the code that sends and handles the response for this message to use
		/// its own default value</param>
		public void Reboot(IDEForm ideForm, int rebootDelay = -1, bool silentRebootMode = false)
		{
			try
			{
				ConnectIndirect();

				// The waits set the order of steps: connect, pause, send the reboot, then pause
				// again before the finally block disconnects. Each subclass sets its own delays.
				ideForm.WaitMsecs(Reboot_WaitAfterConnect()); // give it a few ticks to make sure this is working!

				// depending on device may set the reboot delay time
				// default pass in value
				SendRebootMsg(rebootDelay);

				ideForm.WaitMsecs(Reboot_WaitAfterReboot()); // give to to wake up before disconnect...
			}
			catch (Exception e)
			{
				// Errors are reported rather than thrown, and silentRebootMode is passed on to the
				// report.
				ideForm.DeviceConnectExceptionReport(e, silentRebootMode);
			}
			finally
			{
				// Disconnect is only attempted if the connect succeeded, since an exception from
				// ConnectIndirect can leave the device unconnected.
				if (IsConnected)
				{
					Disconnect();
				}
			}
		}

		/// <summary>
		/// Receive version information from the device.
		/// </summary>
		public ESPCreatorInfo ReceiveCreatorInfo()
		{
			// If the device is not connected, this returns null without sending anything.
			if (!IsConnected) return null;

			Address fromAddress = new Address(TargetType.CREATOR, 0);
			// The target hardware ID is always 0, because HardwareID is fixed.
			Address toAddress = new Address(GetMyTargetType(), HardwareID);

			Command command = Command.CreatorInfoReq;
			ActionMessage sm = new ActionMessage(fromAddress, toAddress, command);
			ActionMessage rm = Communicator.SendMessage(sm);
			// A failed or missing response only throws when the command needs one. Otherwise rm
			// can be null when it is passed to Parse.
			if (sm.Command.NeedsResponse)
			{
				if (rm == null)
				{
					throw new Exception();
				}
				else if (rm.Command.IsError)
				{
					throw new Exception(rm.Command.ErrorMessage);
				}
			}
			return ESPCreatorInfo.Parse(rm, this);
		}

		/// <summary>
		/// Receive version information from the device.
		/// </summary>
		public virtual FileVersion ReceiveFirmVersion(bool usbMode)
		{
			return FileVersion.Parse(FirmVersion);
		}

		public class UploadNetworkInfoParams
		{
			public bool batchProcessing;
			public bool gatewayModified;
			public bool maskModified;
			public bool netTypeSelected;
			public string newDeviceIp;
			public NetworkTypeType newNetworkType;
			public string projectGateway;
			public string projectMaskAddress;
			public bool silentRebootMode;
			public bool usingFrontPanelEthernet;
			public UploadNetworkInfo_WarnAlertGatewayMask warnAlertCallback;
		}

		/// <summary>
		/// Sends network information to the device.
		/// </summary>
		public void SendIPAddressNoReboot(bool advancedMode, string newIPAddress, string newMacAddress)
		{
			SendIPAddressCore(advancedMode, newIPAddress, newMacAddress);
		}

		public virtual string ScanPanelLabel
		{
			get
			{
				return TitleString;
			}
		}

		/// <summary>
		/// Some systems can be orphaned by removing all their endpoint devices. To avoid all the
		/// clutter of having a deleted system we auto delete it
		/// </summary>
		public virtual void TryOrphanDevice()
		{

		}

		/// <summary>
		/// Returns a value indicating whether the device utilizes an IP address that is characterized by each nodes ipAddress property.
		/// </summary>
		/// <returns><c>true</c> if the device utilizes an IP address; otherwise, <c>false</c>.</returns>
		public virtual bool UsesIpAddress()
		{
			return false;
		}

		public virtual bool ValidateCompatibility(ScanInfo scanInfo)
		{
			return true;
		}

		/// <inheritdoc cref="GetVisibleID(string, int)" />
		public string VisibleID
		{
			get { return GatewayManager.Instance.GetVisibleID(IPAddress, GatewayMask); }
		}

		#endregion

		#region Methods

		protected abstract TargetType GetMyTargetType();

		protected abstract int Reboot_WaitAfterConnect();

		protected abstract int Reboot_WaitAfterReboot();

		protected abstract bool SendIPAddressCore(bool advancedMode, string newIPAddress, string newMacAddress);

		public abstract bool ReceiveGatewayInfo();

		public abstract bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment);

		public abstract void SendRebootMsg(int rebootDelay = -1);

		public abstract void UpdateBottomStatus();

		public abstract bool UploadNetworkInfo(UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort);

		/// <inheritdoc/>
		protected override void InitializeSubNode()
		{
			//set IP address (which needs to be done before update bottom status
			IDEForm.Instance.SetIPAddressFromIndex(this, AddressIndex);
			//update status first time
			UpdateBottomStatus();
		}

		protected virtual void OnIPAddressChanged()
		{
		}

		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			if (args.Property.Name.Equals("address"))
			{
				// A change to the address index recomputes ipAddress under the project mask. The
				// events fire only if the resulting address actually differs.
				string ipAddress = this["ipAddress"] as string;
				if (ipAddress != null && Utility.IsValidIpAddressFormat(ipAddress))
				{
					int address = (int)args.Property.GetValue();
					int gatewayMask = IDEForm.Instance.NetworkAddress.GatewayMask;
					string newIpAddress = GatewayManager.Instance.GetIPAddressFromAddressIndex(gatewayMask, ipAddress, address);
					if (!ipAddress.Equals(newIpAddress))
					{
						this["ipAddress"] = newIpAddress;

						OnIPAddressChanged();
						if (IPAddressChanged != null) IPAddressChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Possibly iterate the action while connected (up to the number of attempts given)
		/// </summary>
		protected static bool TryWhileConnected<T>(T esp, Action<T> whenConnected, int autoRetries, string retryMessage) where T : VersionedNetworkDevice
		{
			// Each pass makes one connect attempt, and a failure thrown while connected is handled
			// in the catch block. If Connect returns false, the loop moves on without showing a
			// dialog. If every attempt ends that way, the method falls through and returns false.
			for (int attempt = 0; attempt <= autoRetries; attempt++)
			{
				try
				{
					if (esp.Connect())
					{
						whenConnected(esp);
						// Disconnect is called on success so that the device is never left
						// connected after the action has run.
						esp.Disconnect();
						return true;
					}
				}
				catch (Exception e)
				{
					ApplicationLog.Error(e);

					// Disconnect runs before any retry or dialog, so the next Connect starts from
					// a closed connection.
					esp.Disconnect();

					if (autoRetries > 1)
					{
						// Decrementing autoRetries also lowers the loop bound, so silent retries
						// come from both ends. With autoRetries = 3, attempt 0 fails and the bound
						// drops to 2, then attempt 1 fails and it drops to 1. Attempt 2 then fails
						// and returns false, giving three tries in total.
						--autoRetries; // just decrement on these cases to prevent retry dialog coming up
						IDEForm.Instance.Refresh();
						continue;
					}
					// This is reached when autoRetries began at 1 or was counted down to 1, and
					// the failure ends the method without asking the user.
					if (autoRetries == 1)
					{
						return false;
					}

					// Only autoRetries == 0 reaches the dialog, so a caller that passes 0 gets an
					// interactive retry prompt on every failure.
					string message = string.Format("A communication error occurred while gathering device scan information from '{0}' (Type '{1}', IP Address {2}).", esp.LabelString, esp.TitleString, esp.IPAddress);
					DialogResult dialogResult = (IDEForm.Instance.ShowDeviceCommunicationErrorDlg(esp.LabelString, message, "", "Retry", "Ignore", false, "", null, null, null) == "Retry") ? DialogResult.Retry : DialogResult.Ignore;
					IDEForm.Instance.Refresh();
					if (dialogResult == DialogResult.Abort || dialogResult == DialogResult.Ignore)
					{
						break;
					}
					// This cancels the loop increment, so choosing Retry repeats the same attempt
					// number. The dialog can come back until the call succeeds or the user picks
					// Ignore.
					--attempt;
				}
			}

			return false;
		}

		#endregion
	}
}
