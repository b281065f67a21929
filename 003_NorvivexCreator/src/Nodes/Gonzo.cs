/*
 * Models one amplifier node in the editor and keeps the node IDs of its signal-processing chains
 * in step with its device index. Static helpers sort device types into networked, eight-channel
 * and four-channel sets, and map each type to a type number and a firmware string. The type number
 * then drives channel count and card slot and channel lookups. UpdateOutputConfig reads bridge
 * jumpers and DIP switches through Scanner and writes them into the output-config, 2-ohm and
 * auto-standby properties. Node IDs are six-digit strings built as device index × 100 + chain × 10
 * + node, with separate PSX, Summit D and default layouts; GetNodeFromNodeID and ReassignNodeID
 * read those digits back. SetRestorationIndex arms a one-shot restore that RestoreIndex applies
 * before it remaps every ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;


namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Class to represent (but not encompass) a Gonzo device type node in the IDE.
	/// </summary>
	public partial class Gonzo : NetworkNode
	{
		/// <summary>
		/// IsNetworked uses this set once the device type is known, and that decides whether
		/// UsesIpAddress and InitializeNetworkDevice take the network path. PM8500, PM4500, PM8250
		/// and PM4250 without the N suffix are not in it.
		/// </summary>
		public static bool IsNetworkedDeviceType(DeviceTypes deviceType)
		{
			return deviceType == DeviceTypes.GONZO8x8 ||
				   deviceType == DeviceTypes.GONZO4x4 ||
				   deviceType == DeviceTypes.PM8250N ||
				   deviceType == DeviceTypes.PM4250N ||
				   deviceType == DeviceTypes.PS604D ||
				   deviceType == DeviceTypes.PS404D ||
				   deviceType == DeviceTypes.PSX1204D ||
				   deviceType == DeviceTypes.PSX2404D ||
				   deviceType == DeviceTypes.PSX4804D;
		}

		/// <summary>
		/// No PS or PSX type is in this set. A type in neither this set nor the four-channel one
		/// matches neither helper.
		/// </summary>
		public static bool IsEightChannelDeviceType(DeviceTypes deviceType)
		{
			return deviceType == DeviceTypes.GONZO8x8 ||
				   deviceType == DeviceTypes.PM8500 ||
				   deviceType == DeviceTypes.PM8250N ||
				   deviceType == DeviceTypes.PM8250;
		}

		/// <summary>
		/// This set shares no member with the eight-channel set.
		/// </summary>
		public static bool IsFourChannelDeviceType(DeviceTypes deviceType)
		{
			return deviceType == DeviceTypes.GONZO4x4 ||
				   deviceType == DeviceTypes.PM4500 ||
				   deviceType == DeviceTypes.PM4250N ||
				   deviceType == DeviceTypes.PM4250 ||
				   deviceType == DeviceTypes.PS604D ||
				   deviceType == DeviceTypes.PS404D ||
				   deviceType == DeviceTypes.PSX1204D ||
				   deviceType == DeviceTypes.PSX2404D ||
				   deviceType == DeviceTypes.PSX4804D;
		}

		/// <summary>
		/// Paired types share a number, so the switches in SetNumChannels, CardSlotIndex and
		/// CardChannelIndex treat them alike. For example, PM8250N gives 2, so SetNumChannels picks
		/// 8 channels. An unlisted type gives -1, which matches no case in those switches.
		/// </summary>
		public static int GetTypeNumberFromDeviceType(DeviceTypes deviceType)
		{
			switch (deviceType)
			{
				case DeviceTypes.PM8500:	return 0;
				case DeviceTypes.PM8250:	return 0;
				case DeviceTypes.PM4500:	return 1;
				case DeviceTypes.PM4250:	return 1;
				case DeviceTypes.GONZO8x8:	return 2;
				case DeviceTypes.PM8250N:	return 2;
				case DeviceTypes.GONZO4x4:	return 3;
				case DeviceTypes.PM4250N:	return 3;
				case DeviceTypes.PS604D:	return 4;
				case DeviceTypes.PS404D:	return 5;
				case DeviceTypes.PSX1204D:	return 6;
				case DeviceTypes.PSX2404D:	return 7;
				case DeviceTypes.PSX4804D:	return 8;
			}
			return -1;
		}

		/// <summary>
		/// Several types share one string. GONZO8x8 and PM8500 both give "pm8500", and each N
		/// variant gives the same string as its non-N twin. An unlisted type gives an empty string.
		/// </summary>
		public static string GetFwStringFromDeviceType(DeviceTypes deviceType)
		{
			switch (deviceType)
			{
				case DeviceTypes.GONZO8x8:	return "pm8500";
				case DeviceTypes.GONZO4x4:	return "pm4500";
				case DeviceTypes.PM8250N:	return "pm8250";
				case DeviceTypes.PM4250N:	return "pm4250";
				case DeviceTypes.PM8500:	return "pm8500";
				case DeviceTypes.PM4500:	return "pm4500";
				case DeviceTypes.PM8250:	return "pm8250";
				case DeviceTypes.PM4250:	return "pm4250";
				case DeviceTypes.PS404D:	return "ps404d";
				case DeviceTypes.PS604D:	return "ps604d";
				case DeviceTypes.PSX1204D:	return "psx1204d";
				case DeviceTypes.PSX2404D:	return "psx2404d";
				case DeviceTypes.PSX4804D:	return "psx4804d";
			}
			return "";
		}

		/// <summary>
		/// Blinks the device using the PSX API.
		/// </summary>
		public async void BlinkPsxDevice()
		{
			// Runs the blocking Scanner call on a thread-pool thread, so the calling thread is not
			// held while the device blinks.
			await Task.Run(() =>
			{
				Scanner.Instance.BlinkPsxDevice(this.IPAddress);
			});
		}
		/// <summary>
		/// Updates the output configuration using the PSX API.
		/// </summary>
		public async void UpdateOutputConfig(string ipAddress)
		{
			// This outer catch logs any exception, so none escapes this async void method. Every
			// failed read below returns early and leaves all properties unchanged.
			try
			{
				// @ [PSX Reset Settings]
				// #1. read Jumper On/Off
				bool[] isBridges = null;
				// If the read throws, isBridges stays null and the null check below stops the
				// update.
				try
				{
					isBridges = await Scanner.Instance.GetPsxBridges(this.IPAddress);
					ApplicationLog.Debug("PSX API : GetPsxBridges", string.Format("isBridges = [{0}/{1}/{2}/{3}]", isBridges[0], isBridges[1], isBridges[2], isBridges[3]));
				}
				catch (Exception ex)
				{
					ApplicationLog.Error(ex);
				}

				if (isBridges == null) return;
				// The channel loop indexes isBridges per channel, so four entries are required
				// here.
				if (isBridges.Length != 4)
				{
					ApplicationLog.Debug("PSX", "UpdateOutputConfig() : bridge(1/2/3/4) = [(Failed to get value)]");
					return;
				}
				ApplicationLog.Debug("PSX", "UpdateOutputConfig() : bridge(1/2/3/4) = [" + isBridges[0] + "/" + isBridges[1] + "/" + isBridges[2] + "/" + isBridges[3] + "]");

				// #2. Read DIP Switch settings
				Scanner.PsxDipSwitchSettings dips = null;
				try
				{
					dips = await Scanner.Instance.GetPsxDipSwitches(this.IPAddress);
					ApplicationLog.Debug("PSX API : GetPsxDipSwitches", dips.ToString());
				}
				catch (Exception ex)
				{
					ApplicationLog.Error(ex);
				}

				if (dips == null) return;
				// On hardware without 2-ohm support, the value later written to the 2-ohm property
				// is forced to false, whatever the switch reports.
				if (!this.Supports2Ohm && dips != null) dips.TwoOhmOn = false;

				var impedanceVoltages = dips.ImpedanceVoltages;
				// The switch below indexes these values per channel, so it needs exactly four of
				// them, just as isBridges does.
				if (impedanceVoltages.Length != 4)
				{
					ApplicationLog.Debug("PSX", "UpdateOutputConfig() : dip_switch(1 / 2 / 3 / 4) = [(Failed to get value)]");
					return;
				}
				ApplicationLog.Debug("PSX", "UpdateOutputConfig() : dip_switch(1 / 2 / 3 / 4) = [" + impedanceVoltages[0] + " / " + impedanceVoltages[1] + " / " + impedanceVoltages[2] + " / " + impedanceVoltages[3] + "]");

				// A bridged channel also takes the next channel, so that partner is skipped and
				// its config property is not touched. With bridges [true,false,false,false],
				// channel 1 gets a bridged mode, channel 2 is skipped, and channels 3 and 4 get
				// independent modes.
				bool skipNext = false;
				for (int i = 0; i < NumChannels; i++)
				{
					if (skipNext)
					{
						skipNext = false;
						continue;
					}
					// A DIP value other than 0, 1 or 2 leaves the channel as plain Independent.
					OutputConfigType newConfig = OutputConfigType.Independent;
					
					// 0 selects the 70 V modes, 1 the 100 V modes and 2 the plain modes. The
					// bridge jumper chooses between the bridged and independent form of each.
					switch (impedanceVoltages[i])
					{
						case 0: newConfig = (isBridges[i]) ? OutputConfigType.Bridged_70V : OutputConfigType.Independent_70V; break;
						case 1: newConfig = (isBridges[i]) ? OutputConfigType.Bridged_100V : OutputConfigType.Independent_100V; break;
						case 2: newConfig = (isBridges[i]) ? OutputConfigType.Bridged : OutputConfigType.Independent; break;
					}

					// The property name is the base name plus the 1-based channel number, for
					// example PROP_OUTPUT_CONFIG + 3 for the third channel.
					if (TryGetProperty(PROP_OUTPUT_CONFIG + (i + 1),out CreatorProperty outputConfigProp))
					{
						// Any value other than Independent is first set back to Independent, so
						// the new mode is always applied starting from Independent rather than
						// straight from another bridged or voltage mode.
						if ((OutputConfigType)outputConfigProp.GetValue() != OutputConfigType.Independent)
							outputConfigProp.SetValue(OutputConfigType.Independent);
						outputConfigProp.SetValue(newConfig);
					}

					// Set after this channel is written, so only the following iteration is
					// skipped.
					if (isBridges[i] == true)
						skipNext = true;
				}

				// Each property is written only if the node has it; a missing one is passed over
				// silently.
				if (TryGetProperty(PROP_2OHM_OPTIMIZED, out CreatorProperty prop2Ohm))
					prop2Ohm.SetValue(dips.TwoOhmOn);

				if (TryGetProperty(PROP_AUTO_STANDBY_ENABLED, out CreatorProperty propAutoStandby))
					propAutoStandby.SetValue(dips.NrgSaveOn);
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
			}
		}

		/// <summary>
		/// Returns the 1-based numbers of outputs where low-impedance mode is on and the limiter
		/// still holds a preset pair: peak 100 and RMS 71 for Independent_70V, or peak 142 and RMS
		/// 100 for Independent_100V. A missing property falls back to false, Independent or 0,
		/// which never matches a warning. Doubles are compared for exact equality, so 70.9 is not
		/// treated as 71.
		/// </summary>
		public IEnumerable<int> GetPSXLimiterWarningList()
		{
			List<int> limiterWarnings = new List<int>();

			// Loz mode is read from this node's per-channel property. Output config comes from the
			// output node, and the thresholds come from the driver-protection node's LimitProperty
			// rather than from GetValue.
			for (int i = 0; i < OutputCount; i++)
			{
				// loZSpeakerMode
				CreatorProperty prop1 = GetProperty(PROP_LOZ_SPEAKER_MODE + (i + 1));
				bool bLozMode = false;
				if (prop1 != null) bLozMode = (bool)prop1.GetValue();

				// OutputConfig
				CreatorProperty prop2 = gonzoOutput[i].GetProperty(PROP_OUTPUT_CONFIG);
				OutputConfigType config = OutputConfigType.Independent;
				if (prop2 != null) config = (OutputConfigType)prop2.GetValue();

				// PeakThreshold
				double peakThreshold = 0.0;
				CreatorProperty prop3 = gonzoDriverProtect[i].GetProperty("peakThreshold");
				if (prop3 != null) peakThreshold = (double)prop3.LimitProperty.Value;

				// RMSThreshold
				double rmsThreshold = 0.0;
				CreatorProperty prop4 = gonzoDriverProtect[i].GetProperty("rmsThreshold");
				if (prop4 != null) rmsThreshold = (double)prop4.LimitProperty.Value;

				if (config == OutputConfigType.Independent_70V && bLozMode == true)
				{
					if (peakThreshold == 100 && rmsThreshold == 71)
					{
						limiterWarnings.Add(i + 1);
					}
				}
				else if (config == OutputConfigType.Independent_100V && bLozMode == true)
				{
					if (peakThreshold == 142 && rmsThreshold == 100)
					{
						limiterWarnings.Add(i + 1);
					}
				}
			}

			return limiterWarnings;
		}

		/// <summary>
		/// Returns 0 when the index is outside gonzoSpeakerPEQ, when the node is not PSX, or when
		/// the property is missing. A negative offset is clamped to 0, so -2.5 gives 0.
		/// </summary>
		public double GetIndicatorOffsetValue(int index)
		{
			double dValue = 0;
			if (index < 0 || index >= gonzoSpeakerPEQ.Length) return dValue;

			if (IsPowerShareX)
			{
				CreatorProperty prop = gonzoSpeakerPEQ[index].GetProperty("indicatorOffset");
				if (prop != null)
					dValue = (double)prop.GetValue();

				if (dValue < 0) dValue = 0;
			}

			return dValue;
		}

		// Sets the NumChannels value based on the type number.
		public void SetNumChannels()
		{
			// This switch uses NodeInfo.TypeNumber, while the card helpers below use TypeNumber. A
			// number outside 0–8, such as -1, leaves NumChannels unchanged.
			switch (NodeInfo.TypeNumber)
			{
				case 0:	//8500, 8250
				case 2: //8x8, 8250N
				NumChannels = 8;
				break;
				case 1: //4500, 4250
				case 3: //4x4, 4250N
				case 4: //PS604D
				case 5: //PS404D
				case 6: //PSX1204D
				case 7: //PSX2404D
				case 8: //PSX4804D
				NumChannels = 4;
				break;
			}
		}

		/// <summary>
		/// To deliver slot index of output card from summit d node in IDE 
		/// when 4chs included card is plugged on summit d. So it should not be plugged on 4 channel slot.
		/// If there is no card on slot 3 or 4, this function won't be called.
		/// Only when card is plugged this function will be called.
		/// </summary>
		/// <returns></returns>
		public int CardSlotIndex()
        {
			// Type numbers 0 and 2 give 5, types 1 to 5 give 3, PSX types 6 to 8 give 4, and any
			// other number gives 0.
			switch (TypeNumber)
            {
				case 0:	//8500, 8250
				case 2: //8x8, 8250N
					return 5;
				case 1: //4500, 4250
				case 3: //4x4, 4250N
				case 4: //PS604D
				case 5: //PS404D
					return 3;
				case 6: //PSX1204D
				case 7: //PSX2404D
				case 8: //PSX4804D
					return 4;
			}
			return 0;
        }
		public int CardChannelIndex()
		{
			// For each known type number the result equals that type's channel count plus one: 9
			// for the eight-channel groups and 5 for the four-channel ones. Any other number gives
			// 0.
			switch (TypeNumber)
			{
				case 0: //8500, 8250
				case 2: //8x8, 8250N
					return 9;
				case 1: //4500, 4250
				case 3: //4x4, 4250N
				case 4: //PS604D
				case 5: //PS404D
				case 6: //PSX1204D
				case 7: //PSX2404D
				case 8: //PSX4804D
					return 5;
			}
			return 0;
		}
		public bool IgnoreUnsolicitedSideEffects { get; set; }
		public bool IsTempDevice { get; set; }
		/// <summary>
		/// Non-networked types report that they use no IP address.
		/// </summary>
		public override bool UsesIpAddress()
		{
			return IsNetworked;
		}

		/// <summary>
		/// InitializeNetworkDevice copies this from IDEForm each time it runs.
		/// </summary>
		public bool InUsbMode { get; set; }
		public bool EnableFIR { get; set; }

		/// <summary>
		/// Stored in the property bag, and used as the hundreds part of every node ID the remap
		/// methods build. Setting it does not renumber nodes; RemapNodeIDs must be called
		/// afterwards, as RestoreIndex does.
		/// </summary>
		public int DeviceIndex
		{
			get { return (int)this[PROP_DEVICE_INDEX]; }
			set { this[PROP_DEVICE_INDEX] = value; }
		}

		/// <summary>
		/// Arms a one-shot restore. The index is kept until RestoreIndex consumes it.
		/// </summary>
		public void SetRestorationIndex(int index)
		{
			restoreAfterUSBDisconnect = true;
			restorationDeviceIndex = index;
		}

		public bool NeedsRestorationAfterUSBConnect()
		{
			return restoreAfterUSBDisconnect;
		}

		/// <summary>
		/// The flag is cleared before the index is written, so a second call does nothing.
		/// Remapping afterwards moves every chain node's ID onto the restored index.
		/// </summary>
		public void RestoreIndex()
		{
			if (!restoreAfterUSBDisconnect) return;

			restoreAfterUSBDisconnect = false;
			DeviceIndex = restorationDeviceIndex;

			RemapNodeIDs();
		}

		/// <summary>
		/// PSX is tested before Summit D, so a node that reports both uses the PSX layout.
		/// </summary>
		public void RemapNodeIDs()
		{
			if (IsPowerShareX)
				RemapNodeIDsForPSX();
			else if (IsSummitD)
				RemapNodeIDsForPSD();
			else
				RemapNodeIDsForDefault();
		}
		/// <summary>
		/// PSX layout: chains 1–8 hold PEQ at 0 and array EQ at 1. In FIR mode, FIR takes node 2
		/// and pushes crossover, speaker EQ, driver protection and delay up by one. Chain 9 holds
		/// the generator, mixer, backup strategy and alarm setup, each created first if null. With
		/// device index 3 and FIR off, the channel 2 crossover gets 3×100 + 2×10 + 2 = "000322".
		/// </summary>
		private void RemapNodeIDsForPSX()
		{
			int chainIndex;
			int nodeIndex;
			int NodeID;

			int devIndex = DeviceIndex;

			for (int j = 0; j < gonzoPEQ.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 0;          // for Parametric EQ
				// Both chain and node must stay below 10, because GetNodeFromNodeID reads each one
				// back from a single digit of the six-character string.
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoPEQ[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoArrayEQ.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 1;          // for Array EQ
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoArrayEQ[j].NodeID = NodeID.ToString("000000");
			}

			// PSX FIR Mode
			bool isFIRMode = IDEForm.Instance.IsFIRMode;
			if (isFIRMode)
			{
				for (int j = 0; j < gonzoFIR.Length; j++)
				{
					chainIndex = 1 + j;     // from 1 to 8
					nodeIndex = 2;          // for FIR
					NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
					gonzoFIR[j].NodeID = NodeID.ToString("000000");
				}
			}

			for (int j = 0; j < gonzoCrossover.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 2;          // for Crossover

				// This shift matches the offsets in GetNodeIdFromPSXSPModule and
				// GetNodeFromNodeID, so all three must change together.
				if (isFIRMode)
					nodeIndex++;

				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoCrossover[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoSpeakerPEQ.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 3;          // for Hybrid Speaker EQ
				if (isFIRMode)
					nodeIndex++;

				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoSpeakerPEQ[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoDriverProtect.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 4;          // for Driver Protection
				if (isFIRMode)
					nodeIndex++;

				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoDriverProtect[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoDelay.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 5;          // for Delay
				if (isFIRMode)
					nodeIndex++;

				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoDelay[j].NodeID = NodeID.ToString("000000");
			}


			// The fixed chain-9 nodes are created here if they do not exist yet, so later lookups
			// through chain 9 find an object.
			if (this.signalGenerator == null)
				this.signalGenerator = new SGenerator();

			chainIndex = 9;
			nodeIndex = 1;          // for Signal Generator
			NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
			this.signalGenerator.NodeID = NodeID.ToString("000000");

			if (this.summingMixer == null)
				this.summingMixer = new SummingMixer();

			chainIndex = 9;
			nodeIndex = 2;          // for Summing Mixer
			NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
			this.summingMixer.NodeID = NodeID.ToString("000000");

			if (this.backupStrategy == null)
				this.backupStrategy = new BackupStrategy();

			chainIndex = 9;
			nodeIndex = 3;          // for Back Strategy
			NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
			this.backupStrategy.NodeID = NodeID.ToString("000000");

			if (this.alarmSetupDetail == null)
				this.alarmSetupDetail = new PSXAlarmSetupDetail();

			chainIndex = 9;
			nodeIndex = 4;          // for PSX Alarm Setup Detail
			NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
			this.alarmSetupDetail.NodeID = NodeID.ToString("000000");

			//GlobalSetting
			if (this.globalSettings == null)
				this.globalSettings = new GlobalSettings();
			// Global settings does not use the device-index formula. Its ID comes from IDEForm,
			// and ReassignNodeID leaves it alone.
			NodeID = IDEForm.Instance.GetUsableNodeID();
			this.globalSettings.NodeID = NodeID.ToString("000000");
		}

		// This remaps Summit D type of nodes
		private void RemapNodeIDsForPSD()
		{
			// Summit D layout: per-channel nodes are numbered 1 to 5, starting at PEQ. Delays sit
			// on chains shifted up by two, and the matrix mixer is fixed at chain 1, node 2.
			int chainIndex;
			int nodeIndex;
			int NodeID;

			int devIndex = DeviceIndex;

			for (int j = 0; j < gonzoPEQ.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 1;          // for PEQ 1
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoPEQ[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoArrayEQ.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 2;          // for PEQ 2 (arrayEQ)
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoArrayEQ[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoCrossover.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 3;          // for Crossover
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoCrossover[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoSpeakerPEQ.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 4;          // for Hybrid Speaker EQ
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoSpeakerPEQ[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoDriverProtect.Length; j++)
			{
				chainIndex = 1 + j;     // from 1 to 8
				nodeIndex = 5;          // for Driver Protection
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoDriverProtect[j].NodeID = NodeID.ToString("000000");
			}
			for (int j = 0; j < gonzoDelay.Length; j++)
			{
				// The first delay lands on chain 3. With device index 1, it becomes 1×100 + 3×10 +
				// 6 = "000136".
				chainIndex = 1 + j + 2;     // from 3 to 10
				nodeIndex = 6;          // for Delay
				NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
				gonzoDelay[j].NodeID = NodeID.ToString("000000");
			}

			chainIndex = 1;
			nodeIndex = 2;          // for Matrix Mixer
			NodeID = devIndex * 100 + chainIndex * 10 + nodeIndex;
			this.matrixMixer.NodeID = NodeID.ToString("000000");
		}

		//Remap the ids of the nodes of the chains.
		private void RemapNodeIDsForDefault()
		{
			// Default layout: per-channel nodes use 1, 2, 4, 5, 6 and 7. Node 3 on chain 1 is the
			// summing mixer, and the signal generator takes node 1 on the chain after the IO
			// slots. GetNodeFromNodeID's default branch reads these same numbers.
			int chainIndex, modeIndex, NodeID;
			int devIndex = DeviceIndex;

			//PEQ
			for (int j = 0; j < gonzoPEQ.Length; j++)
			{
				chainIndex = j + 1;             //1-8
				modeIndex = 1;
				NodeID = (devIndex * 100) + (chainIndex * 10) + modeIndex;
				gonzoPEQ[j].NodeID = NodeID.ToString("000000");
			}

			//array EQ
			for (int j = 0; j < gonzoArrayEQ.Length; j++)
			{
				chainIndex = j + 1;                     //1-8
				modeIndex = 2;
				NodeID = (devIndex * 100) + (chainIndex * 10) + modeIndex;
				gonzoArrayEQ[j].NodeID = NodeID.ToString("000000");
			}

			//crossover
			for (int j = 0; j < gonzoCrossover.Length; j++)
			{
				chainIndex = j + 1;                     //1-8
				modeIndex = 4;
				NodeID = (devIndex * 100) + (chainIndex * 10) + modeIndex;
				gonzoCrossover[j].NodeID = NodeID.ToString("000000");
			}

			//speaker PEQ
			for (int j = 0; j < gonzoSpeakerPEQ.Length; j++)
			{
				chainIndex = j + 1;                     //1-8
				modeIndex = 5;
				NodeID = (devIndex * 100) + (chainIndex * 10) + modeIndex;
				gonzoSpeakerPEQ[j].NodeID = NodeID.ToString("000000");
			}

			//driver protect
			for (int j = 0; j < gonzoDriverProtect.Length; j++)
			{
				chainIndex = j + 1;                     //1-8
				modeIndex = 6;
				NodeID = (devIndex * 100) + (chainIndex * 10) + modeIndex;
				gonzoDriverProtect[j].NodeID = NodeID.ToString("000000");
			}

			//delay
			for (int j = 0; j < gonzoDelay.Length; j++)
			{
				chainIndex = j + 1;                     //1-8
				modeIndex = 7;
				NodeID = (devIndex * 100) + (chainIndex * 10) + modeIndex;
				gonzoDelay[j].NodeID = NodeID.ToString("000000");
			}

			//generator
			if (this.signalGenerator == null)
				this.signalGenerator = new SGenerator();

			// The generator's chain is derived from IO_SLOT_COUNT, not from the channel count.
			chainIndex = IO_SLOT_COUNT + 1;         //generators + ioSlot 
			modeIndex = 1;                          //extranode
			NodeID = (devIndex * 100) + (chainIndex * 10)
					 + modeIndex;
			this.signalGenerator.NodeID = NodeID.ToString("000000"); ;

			//mixer
			if (this.summingMixer == null)
				this.summingMixer = new SummingMixer();

			chainIndex = 1;
			modeIndex = 3;
			NodeID = (devIndex * 100) + (chainIndex * 10)
					 + modeIndex;
			this.summingMixer.NodeID = NodeID.ToString("000000");
			
		}

		/// <summary>
		/// Reassigns the node ID of a PSX signal processing module.
		/// </summary>
		/// <param name="spNode"></param>
		public void ReassignNodeID(SPModuleNode spNode)
		{
			// Only PSX nodes are renumbered. IO nodes and global settings keep their IDs. The
			// device and chain digits are recovered from the current ID, and only the node digit
			// is recomputed for the present FIR mode. For example, crossover "000322" becomes
			// "000323" once FIR mode is on.
			if (this.IsPowerShareX == false) return;
			if (spNode is IONode) return;
			if (spNode is GlobalSettings) return;

			// The ID must be numeric; int.Parse throws on any other text.
			int nodeId = int.Parse(spNode.NodeID);
			int deviceIndex = nodeId / 100;
			int chainIndex = (nodeId - (deviceIndex * 100)) / 10 ;
			int sp_module_nodeId = this.GetNodeIdFromPSXSPModule(spNode, deviceIndex, chainIndex); 

			spNode.NodeID = sp_module_nodeId.ToString("000000");
		}

		/// <summary>
		/// Gets the node ID of a PSX signal processing module.
		/// </summary>
		/// <param name="spNode"></param>
		/// <param name="deviceIndex"></param>
		/// <param name="chainIndex"></param>
		/// <returns></returns>
		public int GetNodeIdFromPSXSPModule(SPModuleNode spNode, int deviceIndex, int chainIndex)
		{
			// The checks run in order and the first match wins. A FIR node outside FIR mode falls
			// through to the later checks. A HybridSpeakerEQ gets 3 or 4 only when it is also a
			// ParametricEQ. Any type matching no branch gets node 0, the PEQ slot.
			bool isFIRMode = IDEForm.Instance.IsFIRMode;

			int nodeIndex = 0;

			// The chain-9 modules ignore the chain index passed in and always go to chain 9.
			if (spNode is SGenerator)
			{
				chainIndex = 9;     // always
				nodeIndex = 1;      // for SGenerator
			}
			else if (spNode is SummingMixer)
			{
				chainIndex = 9;     // always
				nodeIndex = 2;      // for Summing Mixer
			}
			else if (spNode is BackupStrategy)
			{
				chainIndex = 9;     // always
				nodeIndex = 3;      // for BackupStrategy
			}
			else if (spNode is PSXAlarmSetupDetail)
			{
				chainIndex = 9;     // always
				nodeIndex = 4;      // for PSXAlarmSetupDetail
			}
			else if (spNode is ArrayEQ)
				nodeIndex = 1;      // for Array EQ
			else if (isFIRMode && spNode is FIR)
				nodeIndex = 2;      // for FIR
			else if (spNode is Crossover)
			{
				// Crossover, speaker EQ, driver protection and delay each move up by one in FIR
				// mode, the same shift that RemapNodeIDsForPSX applies.
				nodeIndex = isFIRMode ? 3 : 2;
			}
			else if (spNode is ParametricEQ)
			{
				if (spNode is HybridSpeakerEQ)
					nodeIndex = isFIRMode ? 4 : 3;
				else
					nodeIndex = 0;
			}
			else if (spNode is DriverProtection)
				nodeIndex = isFIRMode ? 5 : 4;
			else if (spNode is Delay)
				nodeIndex = isFIRMode ? 6 : 5;

			// For example, device 3, chain 9 and a summing mixer give 392.
			return deviceIndex * 100 + chainIndex * 10 + nodeIndex;
		}

		/*
         * Gets the properties for this node.
         */
		public override void InitializeNetworkDevice(int projectMask, ScanResult newHardware)
		{
			// IsNetworked is evaluated before DeviceType is set from the scan result, so it
			// reflects the node's earlier type. A non-networked node gets an address index that
			// IDEForm looks up from the scanned IP address.
			if (IsNetworked)
			{
				base.InitializeNetworkDevice(projectMask, newHardware);
			}
			else
			{
				AddressIndex = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);
				MacAddress = newHardware.MacAddress;
			}
			// pre-defined network node initializing
			DeviceType = newHardware.DeviceType;            

			// USB mode is a copy of the IDE-wide flag taken at initialization, not a live link to
			// it.
			InUsbMode = IDEForm.Instance.m_bUSBMode;

			// Only PSX nodes take their firmware version from the scan's build version.
			if (this.IsPowerShareX)
				FirmVersion = newHardware.BuildVersion;
		}

		public bool IsNetworked
		{
			get
			{
				// Before a device type is set, type numbers 2 to 8 count as networked. These map
				// to exactly the types in IsNetworkedDeviceType, so both paths give the same
				// answer for known types.
				if (!_isDeviceTypeSet)
					return this.TypeNumber > 1;
				return IsNetworkedDeviceType(DeviceType);
			}
		}

		/// Connect to device to see if it is in recovery mode
		public bool InRecovery()
		{
			// Returns false when any step throws, since the exception is only logged.
			bool inRecovery = false;
			try
			{
				// Any open connection is dropped first, so the firmware check runs on a fresh
				// indirect connection.
				if (this.IsConnected)
					this.Disconnect();

				this.ConnectIndirect();
				inRecovery = this.CorruptedFW();
				this.Disconnect();
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
			}
			return inRecovery;
		}

		/// <summary>
		/// Calls DoPostReadInitialization(true)
		/// </summary>
		public void DoPostReadInitialization()
		{
			this.DoPostReadInitialization(true);
		}

		/// <summary>
		/// Get the corresponding node of the Gonzo based on the NodeID
		/// </summary>
		/// <param name="NodeID">Node ID of a node</param>
		/// <returns>node if the NodeID matches, otherwise null</returns>
		public AbstractNode GetNodeFromNodeID(string NodeID)
		{
			// Digits 4 and 5 of the six-character ID are the chain and node digits. For example,
			// "000324" gives channel 2 and node 4. A non-digit character or a string shorter than
			// six characters throws.
			int channelIndex = Int16.Parse(NodeID.ElementAt(4).ToString());
			int nodeIndex = Int16.Parse(NodeID.ElementAt(5).ToString());

			if (IsPowerShareX)
			{
				if (IDEForm.Instance.IsFIRMode)
				{
					// These node numbers mirror RemapNodeIDsForPSX for each FIR mode. Chain 9
					// resolves only nodes 1 to 4, so the global settings ID is never found here.
					if (channelIndex <= NumChannels)
					{
						switch (nodeIndex)
						{
							case 0: return gonzoPEQ[channelIndex - 1];
							case 1: return gonzoArrayEQ[channelIndex - 1];
							case 2: return gonzoFIR[channelIndex - 1];
							case 3: return gonzoCrossover[channelIndex - 1];
							case 4: return gonzoSpeakerPEQ[channelIndex - 1];
							case 5: return gonzoDriverProtect[channelIndex - 1];
							case 6: return gonzoDelay[channelIndex - 1];
						}
					}
					else if (channelIndex == 9)
					{
						if (nodeIndex == 1) return signalGenerator;
						if (nodeIndex == 2) return summingMixer;
						if (nodeIndex == 3) return backupStrategy;
						if (nodeIndex == 4) return alarmSetupDetail;
					}
				}
				else
				{
					if (channelIndex <= NumChannels)
					{
						switch (nodeIndex)
						{
							case 0: return gonzoPEQ[channelIndex - 1];
							case 1: return gonzoArrayEQ[channelIndex - 1];
							case 2: return gonzoCrossover[channelIndex - 1];
							case 3: return gonzoSpeakerPEQ[channelIndex - 1];
							case 4: return gonzoDriverProtect[channelIndex - 1];
							case 5: return gonzoDelay[channelIndex - 1];
						}
					}
					else if (channelIndex == 9)
					{
						if (nodeIndex == 1) return signalGenerator;
						if (nodeIndex == 2) return summingMixer;
						if (nodeIndex == 3) return backupStrategy;
						if (nodeIndex == 4) return alarmSetupDetail;
					}
				}
			}
			else
			{
				// In the default layout, node 3 returns the summing mixer whatever the channel.
				// The chain after the last channel returns the signal generator.
				if (channelIndex <= NumChannels)
				{
					switch (nodeIndex)
					{
						case 1: return gonzoPEQ[channelIndex - 1];
						case 2: return gonzoArrayEQ[channelIndex - 1];
						case 3: return summingMixer;
						case 4: return gonzoCrossover[channelIndex - 1];
						case 5: return gonzoSpeakerPEQ[channelIndex - 1];
						case 6: return gonzoDriverProtect[channelIndex - 1];
						case 7: return gonzoDelay[channelIndex - 1];
					}
				}
				else if (channelIndex == NumChannels + 1)
				{
					return signalGenerator;
				}
			}

			// Any combination that matches no case gives null.
			return null;
		}

		/// <summary>
		/// Overloading method of StartTransaction()
		/// </summary>
		public bool StartTransaction()
		{
			// Turns off undo recording on the document and returns the earlier setting, so the
			// caller can put it back. Without a view or document, nothing changes and false is
			// returned.
			bool skipUndo = false;
			if (this.CompositeView != null && this.CompositeView.Document != null)
			{
				skipUndo = this.CompositeView.Document.SkipsUndoManager;
				this.CompositeView.Document.SkipsUndoManager = true;
			}

			return skipUndo;
		}


		public void DoPostCopyDeviceInitialization()
		{
			// Stops before copying if there are fewer driver-protection nodes than channels, since
			// the loop indexes them per channel.
			if (gonzoDriverProtect.Length < this.NumChannels)
				return;

			// The hidden level, mute and polarity on driver protection are copied from the output
			// node. The rail voltage is then refreshed for this channel.
			for (int index = 0; index < this.NumChannels; ++index)
			{
				//Copy the hidden properties to avoid a change to the revert lock.
				gonzoDriverProtect[index]["hiddenLevel"] = gonzoOutput[index]["level"];
				gonzoDriverProtect[index]["hiddenMute"] = gonzoOutput[index]["mute"];
				gonzoDriverProtect[index]["hiddenPolarity"] = gonzoOutput[index]["polarity"];
				// Summit D and PSX both hand the rail update to UpdateSpeakerPEQ.
				if (this.IsSummitD)
				{
					double currentRailVoltage = (double)gonzoSpeakerPEQ[index]["railVoltage"];
					CreatorProperty privateProp = this.GetProperty(PROP_GLOBAL_OUT);
					this.UpdateSpeakerPEQ(index);
				}
				else if (this.IsPowerShareX)
				{
					double currentRailVoltage = (double)gonzoSpeakerPEQ[index]["railVoltage"];
					CreatorProperty privateProp = this.GetProperty(PROP_GLOBAL_OUT);
					this.UpdateSpeakerPEQ(index);
				}
				else
				{
					// Default devices derive the rail voltage from the channel's output config
					// through GetRailLimitFromMode.
					double currentRailVoltage = (double)gonzoSpeakerPEQ[index]["railVoltage"];
					OutputConfigType currentOutputConfig = (OutputConfigType)gonzoOutput[index][PROP_OUTPUT_CONFIG];
					double newRailVoltage = gonzoSpeakerPEQ[index].GetRailLimitFromMode(currentOutputConfig);
					// The value is written only when it differs, so an unchanged voltage causes no
					// property change.
					if (newRailVoltage != currentRailVoltage)
					{
						gonzoSpeakerPEQ[index]["railVoltage"] = newRailVoltage;
					}
				}
			}
		}
	}
}
