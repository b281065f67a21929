/*
 * Reacts to property edits on a network node, counts the routing slots its IO cards take, runs the
 * node's level monitor, and builds the request messages sent to the device. Property changes go
 * through OnPropertyValueChanged, which picks an action by property name: IO slot, GPIO,
 * addressing or status-bar updates. The level monitor is held in _levelMonitor. LevelMonitorStart
 * creates it with a list of module IDs, the temporary start and stop pair pauses it, and
 * disconnect or abort stops it and sets the field back to null. Most senders return early when
 * offline, address a message from CREATOR index 0 to this node's target type and HardwareID, send
 * it through Communicator, and turn a missing or error reply into an exception when the command
 * needs a response.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using static Norvivex.Creator.Net.GatewayManager;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Represents a Signal Path/Speaker Management/GPIO/Power node
	/// </summary>
	public abstract partial class NetworkNode : FlexibleNetworkTypeNode, INetListCitizen
	{
		#region Methods
		/// <summary>
		/// Runs the base handler first, then picks an action by the changed property's name. IO
		/// slot names are PROP_IOSLOT followed by digits, and GPIO slot names are "gpSlot" followed
		/// by digits.
		/// </summary>
		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			if (args == null || args.Property == null)
			{
				return;
			}

			// Base Slot?
			if (Regex.IsMatch(args.Property.Name, "^" + PROP_IOSLOT + "[0-9]+$"))
			{
				// updatingBaseSlot acts as a re-entrancy guard. If a slot update changes other
				// slot properties and this handler runs for them, only the slot name recorded
				// first runs the update body, and nested changes to other slots fall through.
				try
				{
					// record which slot we are changing first
					if (updatingBaseSlot == null)
					{
						updatingBaseSlot = args.Property.Name ;
					}

					// only change the second expansion card property if the base slot changes
					if (updatingBaseSlot == args.Property.Name)
					{
						// Save and set bypass state for network type updates, so that the changes get
						// propagated correctly (and don't blow out due to out-of-context)
						bool save_bypassProjectViewUpdates = this.bypassProjectViewUpdates ;
						// Bypass is turned on only when it was off, and turned off again only in
						// that case. A caller that already had bypass set keeps it after this
						// returns.
						if (!save_bypassProjectViewUpdates)
						{
							SetProjectViewUpdateBypassState(true) ;
						}

                        UpdateSlotsType(args.Property.Name) ;

						// Restore project view update bypass state
						if (!save_bypassProjectViewUpdates)
						{
							SetProjectViewUpdateBypassState(false);
						}

						// Without an expansion card manager, the IO nodes are rebuilt here with
						// tree pane updates suspended. With one, ports are reindexed instead,
						// after the slot count is recomputed.
						if (expansionCardManager == null)
						{
							// Lock the tree pane from updates
							IDEForm.Instance.SetTreeUpdateEnable(false);

							// Update the IO nodes to account for new slot parameters
							UpdateIOSlots();

							// Unlock tree updates
							IDEForm.Instance.SetTreeUpdateEnable(true);
						}

						// Re-calculate IO slots used
						RoutingSlotsUsed = CalculateRoutingSlotsUsed();

						if (expansionCardManager != null)
						{
							ReindexAllPorts();
						}
					}
				}
				finally
				{
					// Only the change that recorded the name clears the guard, so it stays set
					// until that change finishes, even if an exception escapes.
					if (updatingBaseSlot == args.Property.Name)
					{
						updatingBaseSlot = null;
					}
				}
			}
			else if (Regex.IsMatch(args.Property.Name, "^gpSlot[0-9]+$"))
			{
				UpdateGPIO();
			}
			else if (args.Property.Name == "address")
			{
				// The numeric address only drives the status text for nodes that are not addressed
				// by IP.
				if (!UsesIpAddress())
				{
					UpdateBottomStatus();
				}
			}
			else if (args.Property.Name == "ipAddress")
			{
				if (!UsesIpAddress())
				{
					return;
				}

				// Update address when IP Address changes
				String str = args.Property.GetValue() as String;
				// An invalid IP string leaves address untouched but still refreshes the status.
				// For a valid one, the index comes from the gateway manager using this node's
				// GatewayMask, and address is written only when the index differs from
				// AddressIndex.
				if (Utility.IsValidIpAddressFormat(str))
				{
					int index = GatewayManager.Instance.GetAddressIndex(GatewayMask, str);
					if (AddressIndex != index)
					{
						this["address"] = index;
					}
				}

				UpdateBottomStatus();
				IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
			}
			else if (args.Property.Name == PROP_DSPTYPE)
			{
				// A DSP type change only refreshes the DSP info in the status bar.
				IDEForm.Instance.UpdateStatusBarOfDSPInfo();
			}
			else if (args.Property.Name == "label")
			{
				// The label feeds both the status bar DSP info and this node's row in the device
				// status panel.
				IDEForm.Instance.UpdateStatusBarOfDSPInfo();
				IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
			}
		}

		/// <summary>
		/// Can we set this slot type
		/// due to reason that each Io slot aggregation definition
		/// we check slotType validity
		/// </summary>
		private bool CanSetSlotType(string propName, object typeValue)
		{
			// getting index of changed slot
			int changedSlotIndex = int.Parse(propName.Substring(PROP_IOSLOT.Length)) ;

			// we only consider matter if this is last slot
			if (changedSlotIndex == IO_SLOT_COUNT)
			{
				// Only the last slot (index equal to IO_SLOT_COUNT) is checked; any other slot
				// returns true. The index is parsed from the text after PROP_IOSLOT, so
				// PROP_IOSLOT followed by 5 gives 5. IN4OUT4_NEW is folded into IN4OUT4 here and
				// for the previous slot, so both card kinds compare as one.
				IOCardType ioType = (IOCardType)typeValue ;
				
				// All ANx* devices act like AN1 IOCards
				// AN1 device don't have expaion slot
                if (ioType == IOCardType.IN4OUT4_NEW)
                {
                    ioType = IOCardType.IN4OUT4;
                }

                // check previous slot - generating slot index name
                string prevSlot = PROP_IOSLOT + (changedSlotIndex - 1) ;

				// The previous slot's property is looked up by name, such as slot 4 for a change
				// to slot 5. If no such property exists, the choice is allowed.
				NodeProperty prevIoTypeProp = Properties[prevSlot] as NodeProperty ;

                // If changed is 5, then previous 4.
                if (prevIoTypeProp != null)
				{
					IOCardType prevIoType = (IOCardType)prevIoTypeProp.GetValue() ;

                    // All ANx* devices act like AN1 IOCards
                    // AN1 device don't have expaion slot
                    if (prevIoType == IOCardType.IN4OUT4_NEW)
                    {
                        prevIoType = IOCardType.IN4OUT4;
                    }

                    // if old value is IN4OUT4, then doesn't allow user to change to other value
                    if (IOCardType.IN4OUT4 == ioType)
					{
						// An IN4OUT4 card in the last slot is accepted only if the previous slot
						// also holds one (after folding) and that property is editable. Otherwise
						// a "CannotSelect" message naming the card is shown and false is returned.
						if ((IOCardType.IN4OUT4 != prevIoType) || prevIoTypeProp.IsReadOnly)
						{
                            ErrorMessageFactory.Instance.ShowMessage(
                            IDEForm.Instance,
                            "CannotSelect", IDEForm.Instance.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation,
                            false,
                            ioType.ToString());

                            return false;
                        }
					}

					// if old value is IN4OUT4_NEW, then doesn't allow user to change to other value
					if (IOCardType.IN4OUT4_NEW == ioType)
					{
						if ((IOCardType.IN4OUT4_NEW != prevIoType) || prevIoTypeProp.IsReadOnly)
						{
							ErrorMessageFactory.Instance.ShowMessage(
							IDEForm.Instance,
							"CannotSelect", IDEForm.Instance.Text,
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation,
							false,
							ioType.ToString());

							return false;
						}
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Calculates the IO slots used in a full netlist send.
		/// </summary>
		/// <returns>The number of IO slots used.</returns>
		public int CalculateRoutingSlotsUsed()
		{
			// Sums each slot's routing cost from the project's IOCardInfo, reading slots 1 to
			// IO_SLOT_COUNT by property name.
			int retVal = 0 ;
			IOCardInfo IOCardInfo = IDEForm.Instance.ProjectConfiguration.IOCardInfo ; 

			for (int i = 1; i <= this.IO_SLOT_COUNT; i++)
			{
				string slotName = PROP_IOSLOT + i ;

				IOCardType card_type = (IOCardType)this[slotName] ;
				retVal += IOCardInfo.GetRoutingSlotsUsed(card_type) ;

				// An IN4OUT4 or IN4OUT4_NEW card spans two slots, so the next slot is skipped.
				// With slot 1 holding IN4OUT4, slot 2 is never read and the loop goes on at slot
				// 3.
				if ((card_type == IOCardType.IN4OUT4) || (card_type == IOCardType.IN4OUT4_NEW))
				{
					i++ ;	// jump the slot
				}
			}
			return retVal;
		}

		/// <summary>
		/// Attempt to retrieve the specified response bundle for the specified index
		/// </summary>
		public LevelMonitorResponse GetResponseBundle(int responseIndex)
		{
			// Returns null when no level monitor exists.
			LevelMonitorResponse retVal = null ;

			if (_levelMonitor != null)
			{
				retVal = _levelMonitor.GetResponseBundle(responseIndex) ;
			}
			return retVal ;
		}

		/// <summary>
		/// USB lost
		/// </summary>
		public void USBConnectionLost()
		{
			// An open connection has its level monitor aborted and is then disconnected.
			// Communicator is set to null whether or not it was connected.
			if (Communicator != null && Communicator.IsConnected)
			{
				LevelMonitorAbort();
				Communicator.Disconnect();
			}

			Communicator = null ;
		}

		/// <summary>
		/// Start Level Monitor
		/// </summary>
		public void LevelMonitorStart()
		{
			// An already connected monitor is left running. Otherwise a new monitor from the
			// factory replaces whatever the field held.
			if (null != _levelMonitor && _levelMonitor.IsConnected)
			{
				return;
			}

			_levelMonitor = NetFactory.Instance.CreateLevelMonitor(this) ;

			List<int> moduleIDs = new List<int>();

			// add the IO nodes first
			// but not to USB
			Gonzo gon = this as Gonzo;
			// This first pass is skipped only for a Gonzo in USB mode; nodes that are not Gonzo
			// always run it.
			if (gon == null || gon.InUsbMode == false)
			{
				foreach (SPModuleNode module in this.GetSpModuleNodes())
				{
					if ((module is Meter) ||
						(module is Compressor) ||
						(module is Ducker) ||
						(module is AGC) ||
						(module is AGCEnhanced) ||
						(module is Gate) ||
						(module is AMMGated) ||
						(module is AutoMicMix) ||
						(module is CRR)  ||
						(module is GPRC))
					{
						// A module is listed only if its form is open and not disposed, or it has
						// a NodeGui. Its NodeID must parse as an int, or int.Parse throws.
						if (module.NodeForm != null && !module.NodeForm.IsDisposed)
						{
							moduleIDs.Add(int.Parse(module.NodeID));
						}
						else if (module.NodeGui != null)
						{
							moduleIDs.Add(int.Parse(module.NodeID));
						}
					}
				}
			}

			// add the unsupported bypass count nodes next
			foreach (SPModuleNode module in this.GetSpModuleNodes())
			{
				// This pass runs in any USB mode with its own list of module types. A type in both
				// lists, such as Meter, that passes the view check is added once by each pass.
				if 
				(
					(module is Meter) ||
					(module is Compressor) ||
					(module is Ducker) ||
					(module is PeakRMSLimiter) ||
					(module is AMM) ||
					(module is AGC) ||
					(module is AGCEnhanced) ||
					(module is Gate) ||
					(module is AMMGated)
				)
				{
					if (module.NodeForm != null && !module.NodeForm.IsDisposed)
					{
						moduleIDs.Add(int.Parse(module.NodeID));
					}
					else if (module.NodeGui != null)
					{
						moduleIDs.Add(int.Parse(module.NodeID));
					}
				}
			}

			ApplicationLog.Debug("\n\nStarting Monitor Thread for " + LabelString + "\n\n");
			// The collected IDs go to the monitor in one array when it starts.
			_levelMonitor.Start(moduleIDs.ToArray());
		}

		/// <summary>
        /// Start the level monitor, but only if a full connection was previously made.
		/// </summary>
        public void TemporaryLevelMonitorStart()
        {
            // Resumes only a connected monitor; the field and the connection are kept.
            if (_levelMonitor != null && _levelMonitor.IsConnected == true)
            {
                _levelMonitor.TemporaryStart();
            }
        }



		/// <summary>
		/// Start disconnect from Network 
		/// </summary>
		protected override void OnCommunicatorDisconnecting()
		{
			// Stops a connected monitor, resets every IO node's level color to white and clears
			// level info on modules whose form is open. The field is set to null even when no
			// monitor was connected, so the next LevelMonitorStart creates a fresh one.
			if (_levelMonitor != null && _levelMonitor.IsConnected)
			{
				_levelMonitor.Stop();

				// Stop meter bridge polling
				foreach (IONode ionode in GetIONodes())
				{
					ionode.LevelColor = Color.White;
				}

				// Stop spmodule level polling
				foreach (SPModuleNode module in GetSpModuleNodes())
				{
					if (module.NodeForm != null && !module.NodeForm.IsDisposed)
					{
						module.ModuleLevelInfo = null;
					}
				}
			}

			_levelMonitor = null;
		}

		/// <summary>
		/// Stop the level monitor, but don't cleanup the connection itself.
		/// </summary>
        public void TemporaryLevelMonitorStop()
        {
            // Pauses a connected monitor without clearing _levelMonitor, so
            // TemporaryLevelMonitorStart can resume the same instance.
            if (_levelMonitor != null && _levelMonitor.IsConnected == true)
            {
                _levelMonitor.TemporaryStop();
            }
        }

		/// <summary>
		/// Abort Level Monitor
		/// </summary>
		public void LevelMonitorAbort()
		{
			// Performs the same reset as OnCommunicatorDisconnecting, but reports a lost
			// connection to the monitor instead of stopping it.
			if (null != _levelMonitor && _levelMonitor.IsConnected)
			{
				_levelMonitor.ConnectionLost();

				// Stop NWK-3 bridge polling
				foreach (IONode ionode in GetIONodes())
				{
					ionode.LevelColor = Color.White;
				}

				// Stop spmodule level polling
				foreach (SPModuleNode module in GetSpModuleNodes())
				{
					if (module.NodeForm != null && !module.NodeForm.IsDisposed)
					{
						module.ModuleLevelInfo = null;
					}
				}
			}

			_levelMonitor = null;
		}

		/// <summary>
		/// Add level monitor module
		/// </summary>
		/// <param name="moduleID"></param>
		public void AddLevelMonitorModule(int moduleID)
		{
			// Ignored unless a monitor is connected; IDs added before LevelMonitorStart are not
			// kept.
			if (null != _levelMonitor && _levelMonitor.IsConnected)
			{
				_levelMonitor.AddMonitorModule(moduleID);
			}
		}

		/// <summary>
		/// Remove level monitor module
		/// </summary>
		/// <param name="moduleID"></param>
		public void RemoveLevelMonitorModule(int moduleID)
		{
			// Like adding, removal is ignored unless a monitor is connected.
			if (null != _levelMonitor && _levelMonitor.IsConnected)
			{
				_levelMonitor.RemoveMonitorModule(moduleID);
			}
		}

		/// <summary>
		/// Update DDO info using latest information provided in properties
		/// </summary>
		public void UpdateDdoInfo()
		{
			// A node being deleted leaves the shared DDO dictionary alone.
			if (IsThisNodeGettingDeleted)
			{
				return;
			}

			// Update latest DDO information in Dante Network Controller
			Dictionary<string, DanteDomainOverviewInfo> ddoInfoDict = DanteNetworkController.Instance.DdoInfoDict;

			// An entry is written only while connected to DDM and a digital card is present.
			// Otherwise any existing entry for this node stays as it was.
			if (IDEForm.Instance.IsConnectedDDM && DigitalCardInfo != null)
			{
				DanteDomainOverviewInfo ddoInfo = new DanteDomainOverviewInfo(this);

				// The current Dante name and IP replace the values the info object was built with,
				// but only when they are not empty.
				if (!String.IsNullOrEmpty(CurrentDanteName))
				{
					ddoInfo.DanteName = CurrentDanteName;
				}
				if (!String.IsNullOrEmpty(CurrentDanteIp))
				{
					ddoInfo.DanteIp = CurrentDanteIp;
				}

				// The dictionary is keyed by NodeID, so each node has at most one entry, and a
				// later call replaces it.
				if (ddoInfoDict.ContainsKey(ddoInfo.NodeID))
				{
					ddoInfoDict[ddoInfo.NodeID] = ddoInfo;
				}
				else
				{
					ddoInfoDict.Add(ddoInfo.NodeID, ddoInfo);
				}
			}
		}

		/// <summary>
		/// Update the status bar text for the node
		/// </summary>
		public override void UpdateBottomStatus()
		{
			// Connected shows "Online" in blue and disconnected shows "Offline" in gray. Without a
			// BottomStatus, only the title color is refreshed.
			if (BottomStatus != null)
			{
				string onlineStatus = IsConnected ? "Online" : "Offline"; 

				BottomStatus.Text = onlineStatus;
				BottomStatus.TextColor = IsConnected ? Color.Blue : Color.Gray;
			}

			UpdateTitleColor() ;
		}

		/// <summary>
		/// Update the title text color for the node
		/// </summary>
		public virtual void UpdateTitleColor()
		{
		}


		/// <summary>
		/// Empty in this class; subclasses may override it.
		/// </summary>
		public virtual void PostDeleteUndoAction()
		{
			// Do nothing
		}
		#endregion Methods

		#region Updates

		/// <summary>
		/// Returns early when offline, before the file is opened. Otherwise the whole file is read
		/// into one buffer sized to its length and handed to the byte overload, and the stream is
		/// closed even if reading throws.
		/// </summary>
		public void SendProjectFileReq(string compressFile)
		{
			if (!IsConnected)
			{
				return;
			}

			FileStream stream = null;
			byte[] projectFileBin = null;

			try
			{
				stream = new FileStream(compressFile, FileMode.Open, FileAccess.Read);
				projectFileBin = new byte[stream.Length];
				stream.Read(projectFileBin, 0, projectFileBin.Length);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}

			SendProjectFileReq(projectFileBin);
		}

		/// <summary>
		/// The byte count goes in Parameters as decimal text (a 2048-byte file gives "2048"), and
		/// the bytes themselves travel as extension parameters.
		/// </summary>
		public void SendProjectFileReq(byte[] data)
		{
			if (!IsConnected)
			{
				return;
			}

			// Null data is skipped the same way, without an exception.
			if (data == null || data.Length == 0)
			{
				// update file zero byte -> the gonzo firmware make an error
				ApplicationLog.Debug("SendProjectFileReq", "WARNING : data is empty!! -> SKIP");
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.XMLFileSendReq;
			c.Parameters = data.Length.ToString();
			c.SendExtensionParameters = true;
			c.ExtensionParameters = data;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			// When a response is required, a missing one raises a plain Exception, and an error
			// reply raises one carrying its ErrorMessage. The other senders below use the same
			// check.
			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public void SendEQPresetFileReq(string eqPresetXMLFile)
		{
			if (!IsConnected)
			{
				return;
			}

			byte[] presetDataBytes = null;

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			// The resolver is set to null before loading, so the XmlDocument resolves no external
			// resources.
			document.Load(eqPresetXMLFile);
			// Only a top-level Speakers element is sent; a file whose root has another name raises
			// an exception.
			XmlNode rootNode = document.SelectSingleNode("Speakers");

			if (rootNode == null)
			{
				throw new Exception("Speakers node is missing from Speakers file");
			}
			
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

			try
			{
				// The element is written to a string and then encoded as UTF-8. The length sent is
				// the byte count, which exceeds the character count for non-ASCII text.
				rootNode.WriteTo(xmlWriter);

				String preset = stringWriter.ToString();
				presetDataBytes = Encoding.UTF8.GetBytes(preset);
			}
			finally
			{
				xmlWriter.Close();
				stringWriter.Close();
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.SendEQPresetFileReq;
			c.Parameters = presetDataBytes.Length.ToString();
			c.SendExtensionParameters = true;
			c.ExtensionParameters = presetDataBytes;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public void SendNetListReq()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			// The netlist is serialized while holding s_netlistLockObj, so only one thread at a
			// time builds a netlist under that lock.
			Command c = new Command(Command.SendNetListReq);
			lock (s_netlistLockObj)
			{
				c.Parameters = SerializeNetList(Properties);
			}
			c.ReceiveTimeout = 10000;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			// Any reply whose Parameters lack "NORMAL" raises NetlistSendException. This test
			// comes before the error check, so an error reply without that text surfaces as
			// NetlistSendException.
			if (response != null && !response.Command.Parameters.Contains("NORMAL"))
			{
				throw new NetlistSendException();
			}

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public void SendPowerOnStateReq()
		{
			// Unlike most senders here, this one builds and sends the message without checking
			// IsConnected.
			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.PowerOnStateReq;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public bool SendNetListErrorReq()
		{
			if (!IsConnected)
			{
				return false;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.NetListErrorReq;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}

			// Returns true only when the reply parameters are exactly "TRUE", compared
			// case-sensitively, and false when offline.
			return response.Command.Parameters.Equals("TRUE");
		}

		public void SendModuleParameterReq(String param)
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.SPModuleValueChangeReq;
			// No reply is awaited. A send failure has an entry added to its Data and is then
			// rethrown inside a new exception whose message starts with "Send Error: " and whose
			// inner exception is the original.
			c.NeedsResponse = false;
			c.Parameters = param;

			ActionMessage message = new ActionMessage(from, to, c);

			try
			{
				Communicator.SendMessage(message);
			}
			catch (Exception exc)
			{
				exc.Data.Add("Exception type re-thrown", "Exception");
				throw (new Exception("Send Error: " + exc.Message, exc));
			}
		}

		public void SendMonitorStartReq()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.MonitorStartReq;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public void SendMonitorEndReq(bool needResponse = true)
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.MonitorEndReq;
			// Passing false skips waiting for a reply, and with it the response checks below.
			c.NeedsResponse = needResponse;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public void SendStandbyStartReq()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.StandbyStartReq;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = null;

			// A send failure shows the StandbyError message, logs the exception and returns
			// without changing the standby flag.
			try
			{
				response = Communicator.SendMessage(message);
			}
			catch (Exception ex)
			{
				ErrorMessageFactory.Instance.ShowMessage(
				IDEForm.Instance,
				"StandbyError",
				"ControlSpace Designer",
				MessageBoxButtons.OK,
				MessageBoxIcon.None,
				true);

				ApplicationLog.Error(ex);
				return;
			}

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}

			// The node counts as in standby only when the reply is exactly "STANDBY". The flag is
			// stored only on Gonzo nodes.
			bool isstandby = response.Command.Parameters.Equals("STANDBY");

			Gonzo signalPath = this as Gonzo;
			if (signalPath != null)
			{
				signalPath.IsInStandby = isstandby;
			}
		}

		public void SendStandbyStateReq()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.StandbyStateReq;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = null;
			// Handled like SendStandbyStartReq: failures are shown and logged, and a "STANDBY"
			// reply sets IsInStandby on Gonzo nodes.
			try
			{
				response = Communicator.SendMessage(message);
			}
			catch (Exception ex)
			{
				ErrorMessageFactory.Instance.ShowMessage(
				IDEForm.Instance,
				"StandbyError",
				"ControlSpace Designer",
				MessageBoxButtons.OK,
				MessageBoxIcon.None,
				true);

				ApplicationLog.Error(ex);
				return;
			}

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}

			bool isstandby = response.Command.Parameters.Equals("STANDBY");

			Gonzo signalPath = this as Gonzo;
			if (signalPath != null)
			{
				signalPath.IsInStandby = isstandby;
			}
		}

		public void SendStandbyEndReq()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.StandbyEndReq;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = null;
			// Ending standby also reads the state back from the reply instead of assuming standby
			// was cleared.
			try
			{
				response = Communicator.SendMessage(message);
			}
			catch (Exception ex)
			{
				ErrorMessageFactory.Instance.ShowMessage(
				IDEForm.Instance,
				"StandbyError",
				"ControlSpace Designer",
				MessageBoxButtons.OK,
				MessageBoxIcon.None,
				true);

				ApplicationLog.Error(ex);
				return;
			}

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}

			bool isstandby = response.Command.Parameters.Equals("STANDBY");

			Gonzo signalPath = this as Gonzo;
			if (signalPath != null)
			{
				signalPath.IsInStandby = isstandby;
			}
		}

		public void SendInputSourceReq(String param)
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.SendInputSourceReq;
			// The caller's parameter string is sent unchanged.
			c.Parameters = param;

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}


		public void SendCurrentTime()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.CurrentTimeSendReq;
			c.NeedsResponse = false;
			// The timestamp uses the pattern yyyy-MM-dd-HH-mm-ss. It is UTC when NTP is enabled
			// and the value from NowToUTCLocalTime otherwise, and no reply is awaited.
			c.Parameters = String.Format("{0:yyyy-MM-dd-HH-mm-ss}", IsNtpEnabled ? DateTime.UtcNow : NowToUTCLocalTime());

			ActionMessage message = new ActionMessage(from, to, c);
			Communicator.SendMessage(message);
		}

		public void SendLockPUI(AbstractNode puiNode)
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.SPModuleValueChangeReq;
			c.NeedsResponse = false;

			// Sends the PUI node's current lock value, serialized by that node, as a module value
			// change without waiting for a reply.
			CreatorProperty prop = puiNode.GetProperty("lock");
			c.Parameters = puiNode.SerializeNetList(prop, prop.GetValue());

			ActionMessage message = new ActionMessage(from, to, c);
			Communicator.SendMessage(message);
		}

		public void SendSystemMute(bool systemMute)
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c;

			// Mute on and mute off are separate commands rather than one command with a parameter.
			if (systemMute)
			{
				c = Command.SystemMuteOnReq;
			}
			else
			{
				c = Command.SystemMuteOffReq;
			}

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		public void SendClearAlarmLog()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.ClearAlarmLogReq;
			// Sent without waiting for a reply, as is SendClearAlarms below.
			c.NeedsResponse = false;

			ActionMessage message = new ActionMessage(from, to, c);
			Communicator.SendMessage(message);
		}

		public void SendClearAlarms()
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.ClearAlarmReq;
			c.NeedsResponse = false;

			ActionMessage message = new ActionMessage(from, to, c);
			Communicator.SendMessage(message);
		}

		public void SendFaultTest(bool onOff)
		{
			if (!IsConnected)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			Command c = Command.SendFaultReq;
			// Fault test on sends "O" and off sends "F", with no reply awaited.
			c.Parameters = onOff ? "O" : "F";
			c.NeedsResponse = false;

			ActionMessage message = new ActionMessage(from, to, c);
			Communicator.SendMessage(message);
		}

		public void SendSerialoutString(string str)
		{
			// A null string is ignored, the same as being offline.
			if (!IsConnected || str == null)
			{
				return;
			}

			Address from = new Address(TargetType.CREATOR, 0);
			Address to = new Address(GetMyTargetType(), HardwareID);

			// Netlist conversion runs before quote escaping. The result is then wrapped in double
			// quotes and ended with ';', so the device gets a single quoted literal.
			Command c = Command.SerialOutTestReq;

			// save the passing str as a string literal (surrounded by double-quotes) in the netlist
			// also, because NTWK-3 / NWK-3 treats a ';' as the end of the netlist, any semicolons
			// that occur in the passed string must be encoded as escaped string(s).
			c.Parameters = "\"" +
							StringUtil.EscapeDoubleQuote(StringUtil.AsciiToNetlist(str), true) +
							"\";";

			ActionMessage message = new ActionMessage(from, to, c);
			ActionMessage response = Communicator.SendMessage(message);

			if (message.Command.NeedsResponse)
			{
				if (response == null)
				{
					throw new Exception();
				}

				if (response.Command.IsError)
				{
					throw new Exception(response.Command.ErrorMessage);
				}
			}
		}

		#endregion Updates
	}
}
