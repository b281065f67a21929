/*
 * Handles the System, Window, Help and Debug menu commands of the main IDE form and recomputes
 * which menu commands are enabled or checked. The Dante toggles flip a shared ignore-mode flag and
 * start or stop the Dante network controller through ShutdownDanteSubsystem and
 * ReviveDanteSubsystem, which run on the UI thread and track whether this form engaged the
 * subsystem. Window commands show or hide docking contents, and OnContentShown and OnContentHidden
 * keep the matching menu check marks in step and group the side panels into one shared window.
 * Layout is stored in the registry or a default XML file and read back through
 * DoLoadWindowSetting, and UpdateAllCommandState runs every per-menu Update method in turn.
 */
using System;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Xml;
using Norvivex.Creator.Util;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net.Dante;
using System.Threading.Tasks;
using Crownwood.DotNetMagic.Docking;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Norvivex.Creator.Net.Dante.Viewmodels;
using Norvivex.Creator.Net.Dante.Views;

namespace Norvivex.Creator.General
{
	public partial class IDEForm : Form
	{
		#region @@@ Network Suppression @@@
        /// <summary>
        /// Toggles Dante on and off, but the same handler is also re-entered after a domain logout;
        /// IsShuttingDown tells the two entries apart.
        /// </summary>
        public void OnSystemToggleDanteEnable(object sender, EventArgs args)
        {
            // CheckForCancellation is consulted only while Dante is on and no logout-driven
            // shutdown is pending, and a true result leaves every flag unchanged. The re-entry
            // after logout skips it because IsShuttingDown is then set.
            if (!isNetworkIgnoreMode && !IsShuttingDown && CheckForCancellation(null))
			{
                return;
			}

            var domainInfo = DanteNetworkController.Instance.DanteDomainInfo;
            // While a domain user is logged in, the toggle does not flip the mode; it flags
            // shutdown and asks for logout, and the logout's answer toggles again (the flag set).
            if (domainInfo != null && domainInfo.IsUserActive && !IsNetworkIgnoreMode && !IsShuttingDown)
            {
            
                IsShuttingDown = true;
                DanteListenerThread.RequestDDMLogout();
                return;
            }
            // From here the mode really flips, so a shutdown flag left by the logout path is
            // cleared first.
            IsShuttingDown = false;
			
            // Turning Dante on starts the controller without error pop-ups, holds the domain
            // command disabled for the default 5000 ms and restarts the subsystem. Turning it off
            // shuts the subsystem down and sets the overview panel's link state back to enabled.
            IsNetworkIgnoreMode = !IsNetworkIgnoreMode;
            if (!IsNetworkIgnoreMode)
            {
                DanteNetworkController.Instance.StartDante(false);
                UpdateSystemCommandState();

                UpdateDanteDomainConfigurationState();
                // The previous call is async void and returns at its first await, so this restart
                // runs while the 5000 ms hold on the domain command is still in effect.
                RestartDanteSubsystem(false, false);

            }
            else
            {
                ShutdownDanteSubsystem();
                UpdateSystemCommandState();
                DdoPanel.UpdateLinkState(true);
            }
        }

        /// <summary>
        /// Disables the domain configuration command and the overview links for waitMsec, then
        /// re-enables the command only if Dante is still on and the links in every case. Callers
        /// continue at once. Overlapping calls each re-enable at their own end: a 10000 ms call at
        /// 0 s and a 5000 ms call at 2 s bring the command back at 7 s. Started on the UI thread,
        /// the code after the await resumes there through the WinForms synchronization context.
        /// </summary>
        private async void UpdateDanteDomainConfigurationState(int waitMsec = 5000)
        {
            ChangeCommandEnableState(CommandType.SYSTEM_DANTE_DOMAIN_CONFIGURATION, false);
            DdoPanel.UpdateLinkState(false);
            await Task.Delay(waitMsec);
            ChangeCommandEnableState(CommandType.SYSTEM_DANTE_DOMAIN_CONFIGURATION, !IsNetworkIgnoreMode);
            DdoPanel.UpdateLinkState(true);
        }
        /// <summary>
        /// Sets the domain command and the overview links together, with no delay, for callers that
        /// already know the target state.
        /// </summary>
        public void EnableDanteDomainConfigurationMenu(bool enable)
		{
            ChangeCommandEnableState(CommandType.SYSTEM_DANTE_DOMAIN_CONFIGURATION, enable);
            DdoPanel.UpdateLinkState(enable);
        }
        public void OnProjectNetworkChanged(object sender, EventArgs args) => UpdateSystemCommandState();
		#endregion

		/// <summary>
		/// Every assignment refreshes the system command states, so the menu follows the value
		/// without the caller doing so.
		/// </summary>
		public bool IsEndpointAssociationEnabled
		{
			get => isEndpointAssociationEnabled;
			set
			{
				isEndpointAssociationEnabled = value;
				UpdateSystemCommandState();
			}
		}

		public void OnSystemToggleEndpointAssociation(object sender, EventArgs args)
		{
			// The setter has already refreshed command state, so the following call recomputes it
			// a second time.
			IsEndpointAssociationEnabled = !IsEndpointAssociationEnabled;
			UpdateSystemCommandState();
		}

		/// <summary>
		/// Flips endpoint control, then sends "O" when it is now on or "F" when off to every
		/// NetworkNode returned by GetAbstractNodes with argument -1. Devices are handled one by
		/// one on the calling thread, and a failing device is logged by SendEndPointControlFlag
		/// without stopping the loop. EndpointControlChanged is raised after all sends.
		/// </summary>
		public void OnSystemToggleEnableEndpointControl(object sender, EventArgs args)
		{
			isEnableEndpointControl = !isEnableEndpointControl;
			foreach(NetworkNode device in Instance.GetAbstractNodes<NetworkNode>(-1))
			{
				string info = isEnableEndpointControl ? "O" : "F";
				SendEndPointControlFlag(device, info);
			}
			UpdateSystemCommandState();
			EndpointControlChanged?.Invoke(this,new EventArgs());
		}

		public bool GetIsEndpointControl() => isEnableEndpointControl;

		/// <summary>
		/// Sends one settings string to a device, connecting first when it is not connected.
		/// Exceptions from Connect or the send are logged and not rethrown, so a caller looping
		/// over devices goes on to the next one.
		/// </summary>
		public void SendEndPointControlFlag(NetworkNode device, string info)
		{
			bool wasConnected = false;
			try
			{
				if(!device.IsConnected)
				{
					device.Connect();
					// wasConnected becomes true only after this call's own Connect succeeds, so
					// the finally block disconnects only links it opened; devices that were
					// already connected stay connected, and a failed Connect triggers no
					// Disconnect.
					wasConnected = true;
				}

				device.SendEndPointSettingsInfo(info);
			}
			catch(Exception e)
			{
				ApplicationLog.Error(e);
			}
			finally
			{
				if(wasConnected)
				{
					device.Disconnect();
				}
			}
		}

		public void OnSystemToggleDynamicRoutingEnable(object sender, EventArgs args)
		{
			// The warning appears only when dynamic routing is currently on, so only switching it
			// off needs confirmation; any answer other than Yes leaves the mode as it was.
			if(IsDynamicRoutingMode && MessageBox.Show("Warning: Any subscriptions in parameter sets will be ignored\n" +
													   "after pushing this design to the hardware. Continue?",
				"Toggle Dynamic Routing", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			IsDynamicRoutingMode = !IsDynamicRoutingMode;
			UpdateSystemCommandState();
		}

		#region DanteDomainConfiguration
		/// <summary>
		/// Works as a connect/disconnect command: when connected to the domain manager it requests
		/// logout and marks the form disconnected at once, without waiting for a reply; otherwise
		/// it opens the setup dialog.
		/// </summary>
		public void OnSystemDanteDomainConfiguration(object sender, EventArgs args)
        {
            if (IsConnectedDDM)
            {
                DanteListenerThread.RequestDDMLogout();
                ChangeDanteDomainStatus(false);
                return;
            }
            ShowDanteDomainConfigurationSetupWindow();
        }
        /// <summary>
        /// Keeps IsConnectedDDM and the menu text in step; if no menu item is found only the flag
        /// changes. On disconnect the domain command is held disabled for 10000 ms instead of the
        /// default 5000 ms.
        /// </summary>
        public void ChangeDanteDomainStatus(bool value)
        {
            IsConnectedDDM = value;
            var menu = FindMenuItem(IDEForm.CommandType.SYSTEM_DANTE_DOMAIN_CONFIGURATION);
            if (menu != null)
            {
                menu.Text = IsConnectedDDM ? TEXT_DDM_DISCONNECT : TEXT_DDM_CONNECT;
            }
            if (!IsConnectedDDM)
            {
                UpdateDanteDomainConfigurationState(10000);
            }
        }

        /// <summary>
        /// Created on the first opening and reused on later ones, so the same view model is shown
        /// each time.
        /// </summary>
        public DanteDomainConfiguration DanteDomainConfigurationWindow { get; set; }
        public bool IsConnectedDDM { get; set; }

		/// <summary>
		/// Every opening first starts the 5000 ms hold on the domain command, whether or not the
		/// dialog is then shown.
		/// </summary>
		private void ShowDanteDomainConfigurationSetupWindow()
        {
            UpdateDanteDomainConfigurationState();
            if (DanteDomainConfigurationWindow == null)
            {
                DanteListenerThread.GetDDMList();//Pre trigger ddm request
                var viewmodel = new DanteDomainViewmodel();
                var window = new DanteDomainConfiguration(viewmodel);
                DanteDomainConfigurationWindow = window;
            }
            // Makes the IDE form the owner of the WPF window through its native handle, so the
            // modal ShowDialog below stays above the form and blocks this handler until closed.
            var windowHandleLogViewer = new System.Windows.Interop.WindowInteropHelper(DanteDomainConfigurationWindow);
            windowHandleLogViewer.Owner = Instance.Handle;
            // The dialog opens only while the controller is connected (Dante on, as the menu
            // item's enabled state says), since its login goes through that link; otherwise only
            // the enable-state delay above takes effect.
            if (DanteNetworkController.Instance.IsConnected)
            {
                // The login error flag is reset before every modal showing.
                DanteNetworkController.Instance.HasLoginError = false;
                DanteDomainConfigurationWindow.ShowDialog();
            }
        }
        #endregion

		/// <summary>
		/// Marshals to the UI thread with Invoke, which waits until the shutdown has run there.
		/// </summary>
		public void ShutdownDanteSubsystem()
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new Action(ShutdownDanteSubsystem));
				return;
			}

			// When this form engaged Dante the flag is cleared after shutdown. Otherwise an
			// existing controller is still shut down, and IsInstanceNull is checked first so that
			// path touches Instance only when one exists.
			if(danteSubsystemEngaged)
			{
				DanteNetworkController.Instance.ShutDownSubsystem();
				danteSubsystemEngaged = false;
			}
			else if(!DanteNetworkController.IsInstanceNull)
			{
				DanteNetworkController.Instance.ShutDownSubsystem();
			}
		}

        /// <summary>
        /// Starts Dante on the UI thread and records that this form engaged it;
        /// ShutdownDanteSubsystem reads that record.
        /// </summary>
        public void ReviveDanteSubsystem(bool showErrors)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new Action<bool>(ReviveDanteSubsystem), showErrors);
				return;
			}

            DanteNetworkController.Instance.StartDante(showErrors);
			danteSubsystemEngaged = true;
		}

		public void OnSystemRetrieveSavedDesign(object sender, EventArgs args)
		{
			// ExtractFileOnly is cleared only inside the callback, after the MAC-to-device table
			// is rebuilt; that table's own callback checks the model for channel label mismatches.
			ExtractFileOnly = true;
			FindDownload((s, si) =>
				{
					PopulateMacToDeviceTable(su => Norvivex.Creator.Net.Dante.DanteNetworkController.Instance.Model.VerifyDanteChannelLabelMismatch());
					ExtractFileOnly = false;
				});
		}

		public void OnSystemSaveRetrievedDesignToFile(object sender, EventArgs args)
		{
			// Both extract flags stay set for the whole download search and are cleared together
			// in its callback.
			ExtractFileOnly = true;
			ExtractToFileOnly = true;
			FindDownload((s, si) =>
				{
					ExtractToFileOnly = false;
					ExtractFileOnly = false;
				});
		}

		/// <summary>
		/// Dante is shut down before the firmware updater starts and is not restarted here. The
		/// executable name is relative, so FileInfo resolves it against the current working
		/// directory.
		/// </summary>
		public void ExecuteFirmUpdater()
		{
			ShutdownDanteSubsystem();
			Process myProcess = new Process();
			myProcess.StartInfo.FileName = "CSupdate.exe";
			if(new FileInfo(myProcess.StartInfo.FileName).Exists)
			{
				// Repaints before Start and again before the blocking WaitForExit, which holds the
				// UI thread until the updater exits.
				this.Refresh();
				myProcess.Start();
			}
			else
			{
				ErrorMessageFactory.Instance.ShowMessage(this, "ProcessNotInstalled", "Update Firmware",
					MessageBoxButtons.OK, MessageBoxIcon.Warning, false, myProcess.StartInfo.FileName);
				// A missing updater shows the warning with its file name and returns without
				// waiting.
				return;
			}
			this.Refresh();
			myProcess.WaitForExit();
		}

		/// <summary>
		/// Same launch pattern as the firmware updater, but it does not wait: the EQ updater runs
		/// alongside the IDE while Dante stays shut down.
		/// </summary>
		public void ExecuteEQFileUpdater()
		{
			ShutdownDanteSubsystem();
			var myProcess = new Process();
			myProcess.StartInfo.FileName = "EQupdate.exe";
			if(new FileInfo(myProcess.StartInfo.FileName).Exists)
			{
				myProcess.Start();
			}
			else
			{
				ErrorMessageFactory.Instance.ShowMessage(this, "ProcessNotInstalled", "Update EQ File", MessageBoxButtons.OK,
					MessageBoxIcon.Warning, false, myProcess.StartInfo.FileName);
			}
		}

		// File System Menu
		public void OnDisableProjectFileUpload(object sender, EventArgs args)
		{
			DoDisableProjectFileUpload();
		}

		private void DoDisableProjectFileUpload()
		{
			// The menu text names the next action: after disabling upload it offers to enable it,
			// and the reverse.
			_disableProjectFileUpload = !_disableProjectFileUpload;

			FindMenuItem(CommandType.SYSTEM_PROJECTFILE_UPLOAD).Text = _disableProjectFileUpload ? "Enable &ProjectFile Upload" : "Disable &ProjectFile Upload";
		}

		// Window System Menu
		public void OnWindowDeviceList(object sender, EventArgs args)
		{
			DoWindowContent(_nodeListPanelContent);
		}

		public void OnWindowProjectDirectory(object sender, EventArgs args)
		{
			DoWindowContent(_projectDirectoryPanelContent);
		}

		public void OnWindowProperty(object sender, EventArgs args)
		{
			DoWindowContent(_propertyPanelContent);
		}

		public void OnWindowParameterSets(object sender, EventArgs args)
		{
			DoWindowContent(_parameterSetPanelContent);
		}

		public void OnWindowGroups(object sender, EventArgs args)
		{
			DoWindowContent(_groupPanelContent);
		}

		public void OnWindowRCGroups(object sender, EventArgs args)
		{
			DoWindowContent(_rcGroupPanelContent);
		}

		public void OnWindowTimers(object sender, EventArgs args)
		{
			DoWindowContent(_timerPanelContent);
		}

		public void OnWindowDanteDomainOveview(object sender, EventArgs args)
		{
			DoWindowContent(_danteDomainOverviewContent);
		}

		/// <summary>Shows the Dante domain overview panel, or brings it to the front when it is shown.</summary>
		public void ShowDanteDomainOverview()
		{
			_dockingManager.ShowContent(_danteDomainOverviewContent);
		}

		public void OnWindowDeviceStatus(object sender, EventArgs args)
		{
			DoWindowContent(_deviceStatusContent);
		}

		public void OnWindowPanelLists(object sender, EventArgs args)
		{
			DoWindowContent(_panelListPanelContent);
		}

		/// <summary>
		/// Toggles a docking content: a visible one is hidden, anything else is shown. A null
		/// content is ignored.
		/// </summary>
		private void DoWindowContent(Content content)
		{
			if(content == null)
			{
				return;
			}

			if(_dockingManager != null && content.Visible)
			{
				_dockingManager.HideContent(content);
				return;
			}

			_dockingManager.ShowContent(content);
		}

		public void OnAddTextBlock(object sender,EventArgs args)
		{
			AddTextBlock();
		}
		/// <summary>
		/// Centres a 200 by 50 note on p: for (500, 425) the bounds become x 400, y 400, width 200,
		/// height 50. CurrentView must exist, as the note is created by it and added to its
		/// GraphDoc.
		/// </summary>
		public TextNote AddTextBlock(PointF p)
        {
			TextNote node =  CurrentView.CreateTextBlock();
			node.Bounds = new RectangleF(p.X - 100, p.Y - 25, 200, 50);
			node.Text = "Click to add text...";
			CurrentView.GraphDoc.Add(node);
			return node;
        }
		public void AddTextBlock() 
		{
			// Default spot for notes added from the menu; with the 200 by 50 size it yields a
			// top-left corner of (400, 400).
			PointF location = new PointF(500, 425);
			AddTextBlock(location);
		}
		private void OnContentShown(Content content, EventArgs args)
		{
			// Only these seven side panels are grouped; the device list, project directory and
			// property panels keep their own windows.
			if(content == _parameterSetPanelContent ||
			   content == _groupPanelContent ||
			   content == _rcGroupPanelContent ||
			   content == _timerPanelContent ||
			   content == _danteDomainOverviewContent ||
			   content == _deviceStatusContent ||
			   content == _panelListPanelContent)
			{
				// The target window is the first other visible panel's window, in the order
				// parameter sets, groups, RC groups, panel lists, timers, Dante overview, device
				// status. If groups are visible and timers are shown, timers join the groups
				// window; if no other panel is visible, wc stays the shown panel's own window and
				// nothing moves.
				WindowContent wc = content.ParentWindowContent;
				if(content != _parameterSetPanelContent && _parameterSetPanelContent.Visible)
				{
					wc = _parameterSetPanelContent.ParentWindowContent;
				}
				else if(content != _groupPanelContent && _groupPanelContent.Visible)
				{
					wc = _groupPanelContent.ParentWindowContent;
				}
				else if(content != _rcGroupPanelContent && _rcGroupPanelContent.Visible)
				{
					wc = _rcGroupPanelContent.ParentWindowContent;
				}
				else if(content != _panelListPanelContent && _panelListPanelContent.Visible)
				{
					wc = _panelListPanelContent.ParentWindowContent;
				}
				else if(content != _timerPanelContent && _timerPanelContent.Visible)
				{
					wc = _timerPanelContent.ParentWindowContent;
				}
				else if(content != _danteDomainOverviewContent && _danteDomainOverviewContent.Visible)
				{
					wc = _danteDomainOverviewContent.ParentWindowContent;
				}
				else if(content != _deviceStatusContent && _deviceStatusContent.Visible)
				{
					wc = _deviceStatusContent.ParentWindowContent;
				}


				// The panel is moved only when it sits in a different window and is not yet in the
				// manager's Contents collection.
				if(content.ParentWindowContent != wc && !_dockingManager.Contents.Contains(content))
				{
					_dockingManager.AddContentToWindowContent(content, wc);
				}
			}

			// Checks the Window menu command that matches the shown content; contents not listed
			// leave the menu unchanged.
			if(_nodeListPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_DEVICE_LIST, true);
			}
			else if(_projectDirectoryPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PROJECT_DIRECTORY, true);
			}
			else if(_propertyPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PROPERTY, true);
			}
			else if(_parameterSetPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PARAMETERSETS, true);
			}
			else if(_groupPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_GROUPS, true);
			}
			else if(_rcGroupPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_RCGROUPS, true);
			}
			else if(_timerPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_TIMERS, true);
			}
			else if(_danteDomainOverviewContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_DANTE_DOMAIN_OVERVIEW, true);
			}
			else if(_deviceStatusContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_DEVICE_STATUS, true);
			}
			else if(_panelListPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PANELLISTS, true);
			}
		}

		/// <summary>
		/// Mirror of the shown handler: unchecks the Window menu command of the hidden content.
		/// </summary>
		private void OnContentHidden(Content content, EventArgs args)
		{
			if(_nodeListPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_DEVICE_LIST, false);
			}
			else if(_projectDirectoryPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PROJECT_DIRECTORY, false);
			}
			else if(_propertyPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PROPERTY, false);
			}
			else if(_parameterSetPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PARAMETERSETS, false);
			}
			else if(_groupPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_GROUPS, false);
			}
			else if(_rcGroupPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_RCGROUPS, false);
			}
			else if(_timerPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_TIMERS, false);
			}
			else if(_danteDomainOverviewContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_DANTE_DOMAIN_OVERVIEW, false);
			}
			else if(_deviceStatusContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_DEVICE_STATUS, false);
			}
			else if(_panelListPanelContent == content)
			{
				ChangeCommandCheckedState(CommandType.WINDOW_PANELLISTS, false);
			}
		}

		public void OnWindowHideAll(object sender, EventArgs args)
		{
			DoWindowHideAll();
		}

		private void DoWindowHideAll()
		{
			// Hides every docking content in one call; with no docking manager nothing happens.
			if(_dockingManager != null)
			{
				_dockingManager.HideAllContents();
			}
		}

		/// <summary>
		/// The registry layout is removed before the default file is read, so a missing or
		/// malformed DefaultWindowSetting.xml is only logged and the saved layout stays removed.
		/// The file name is relative to the working directory.
		/// </summary>
		public void OnWindowLoadToDefault(object sender, EventArgs args)
		{
			XmlTextReader reader = null;
			try
			{
				Registry.RemoveWindowState();
				reader = new XmlTextReader("DefaultWindowSetting.xml");
				DoLoadWindowSetting(Global.DEFAULT_WINDOW_BOUNDS, reader);
			}
			catch(Exception exception)
			{
				ApplicationLog.Error(exception);
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the registry layout if its key exists, using the saved location and size as
		/// bounds; otherwise falls back to the default layout file.
		/// </summary>
		private void RestoreWindowState()
		{
			if(Registry.ExistsWindowStateKey())
			{
				WindowSettingInfo info = Registry.GetWindowSettings();
				Rectangle bounds = new Rectangle(info.Location, info.Size);
				XmlTextReader reader = null;
				try
				{
					string subWindowState = info.SubWindowState;
					// Drops a leading character of value 65279 before parsing. An empty or null
					// string makes this check throw, which is logged and leaves the layout
					// unchanged.
					if(subWindowState[0] == 65279)
					{
						subWindowState = subWindowState.Substring(1);
					}
					StringReader sr = new StringReader(subWindowState);
					reader = new XmlTextReader(sr);
					DoLoadWindowSetting(bounds, reader);
				}
				catch(Exception ex)
				{
					ApplicationLog.Error(ex);
				}
				finally
				{
					if(reader != null)
					{
						reader.Close();
					}
				}
			}
			else
			{
				OnWindowLoadToDefault(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Writes the docking layout and the form's location and size to the registry; a disposed
		/// form writes nothing.
		/// </summary>
		private void StoreWindowState()
		{
			if(this.IsDisposed)
			{
				return;
			}

			using(MemoryStream ms = new MemoryStream())
			{
				using(XmlTextWriter writer = new XmlTextWriter(ms, Encoding))
				{
					try
					{
						_dockingManager.SaveConfigToXml(writer);
						writer.Flush();
						ms.Flush();
						// Decodes the buffer with the same Encoding the writer used, so the stored
						// string matches what was written.
						string config = Encoding.GetString(ms.ToArray());
						// Nothing is stored while minimized, so the last stored settings stay in
						// the registry.
						if(WindowState != FormWindowState.Minimized)
						{
							Registry.SetWindowSettings(new WindowSettingInfo(Location, Size, "Normal", config, 16));
						}
					}
					catch(Exception exception)
					{
						ApplicationLog.Error(exception);
					}
				}
			}
		}

		/// <summary>
		/// Scans the whole XML and hands the reader to the docking manager at each DockingConfig
		/// element. The bounds are applied after the read even when no such element is found, then
		/// the Window menu check states are refreshed.
		/// </summary>
		private void DoLoadWindowSetting(Rectangle bounds, XmlTextReader reader)
		{
			while(reader.Read())
			{
				switch(reader.NodeType)
				{
					case XmlNodeType.Element:
						if(reader.LocalName == "DockingConfig" && _dockingManager != null)
						{
							_dockingManager.LoadConfigFromXml(reader);
						}
						break;
				}
			}

			this.Bounds = bounds;
			UpdateWindowCommandState();
		}

		public void OnWindowSaveToDefault(object sender, EventArgs args)
		{
			DoWindowSaveToDefault();
		}

		/// <summary>
		/// Writes the layout to a dot-prefixed temporary file first and replaces
		/// DefaultWindowSetting.xml only after the writer has closed, so a failure while writing
		/// leaves the old default in place. The result is ASCII XML with a WindowState root holding
		/// the docking configuration.
		/// </summary>
		private void DoWindowSaveToDefault()
		{
			XmlTextWriter writer = null;
			string fileName = "DefaultWindowSetting.xml";
			string tempFileName = "." + fileName;
			try
			{
				// create temporary file
				writer = new XmlTextWriter(tempFileName, System.Text.Encoding.ASCII);
                writer.WriteStartDocument();
				{
					writer.WriteStartElement("WindowState");

					if(_dockingManager != null)
					{
						_dockingManager.SaveConfigToXml(writer);
					}

					writer.WriteEndElement();
				}
				writer.WriteEndDocument();
				writer.Close();

				// remove and move if it was a success
				if(File.Exists(fileName))
				{
					File.Delete(fileName);
				}
				if(File.Exists(tempFileName))
				{
					File.Move(tempFileName, fileName);
				}
			}
			catch(Exception exception)
			{
				ApplicationLog.Error(exception);
			}
			finally
			{
				if(writer != null)
				{
					writer.Close();
				}
				// Removes a temporary file left behind when writing or the move failed.
				if(File.Exists(tempFileName))
				{
					File.Delete(tempFileName);
				}
			}
		}

		// Help System Menu
		public void OnHelpTopics(object sender, EventArgs args)
		{
			// The help file path is relative to the working directory.
			HelpFileManager.ShowHelp(this, "../help/CSD_help.chm");
		}

		public void OnHelpAddendum(object sender, EventArgs args)
		{
			// Starts an external reader by executable name with a relative path; if it cannot
			// start, Process.Start throws out of this handler.
			Process.Start("AcroRd32", @"../help/Addendum_CSD_2_0.pdf");
		}

		public void OnHelpAbout(object sender, EventArgs args)
		{
			AboutBoxForm aboutBox = new AboutBoxForm();
			aboutBox.ShowDialog(this);
		}

		public void OnReportIssue(object sender, EventArgs args)
		{
			// Existence is read before GetInstance so that Show is called only for a newly created
			// window, while an existing one is activated and restored from minimized.
			bool exists = General.IssueReporter.View.SecondView.DoesInstanceExist();
			var dialog = General.IssueReporter.View.SecondView.GetInstance();
			if (!dialog.IsActive)
                dialog.Activate();
			if (dialog.WindowState == System.Windows.WindowState.Minimized)
				dialog.WindowState = System.Windows.WindowState.Normal;
			// Lets the WPF window receive keyboard input while it runs modeless beside the
			// WinForms message loop.
			System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(dialog);
            if (!exists)
                dialog.Show();
        }

        // Debug Menu
        public void OnCauseCrash(object sender, EventArgs args)
		{
			// Debug menu only: throws on the UI thread to exercise the application's exception
			// handling.
			if(AppMain.DebugMode)
			{
				throw new Exception("Crashing for test purposes...");
			}
		}

		public void OnCauseThreadCrash(object sender, EventArgs args)
		{
			// An exception left unhandled on a worker thread ends a .NET process by default, so
			// this exercises the crash path for threads.
			if(AppMain.DebugMode)
			{
				Thread thread = new Thread(new ThreadStart(DoThreadCrash));
				thread.Start();
			}
		}

		private void DoThreadCrash()
		{
			throw new Exception("Crashing other thread for test purposes...");
		}

        /// <summary>
        /// Refreshes every menu group in turn, starting with the graph view state.
        /// </summary>
        public void UpdateAllCommandState()
        {
            UpdateGraphViewState();
            UpdateFileCommandState();
            UpdateEditCommandState();
            UpdateViewCommandState();
            UpdateToolsCommandState();
            UpdateSystemCommandState();
            UpdateWindowCommandState();
            UpdateHelpCommandState();
        }

		private void UpdateFileCommandState()
		{
			// New, Open, Open Model and recent files are available only while offline.
			bool state = !IsOnline;

			ChangeCommandEnableState(CommandType.FILE_NEW, state);
			ChangeCommandEnableState(CommandType.FILE_OPEN, state);
			ChangeCommandEnableState(CommandType.FILE_OPEN_MODEL, state);
			ChangeCommandEnableState(CommandType.FILE_RECENT_FILES, state);
		}

		private void UpdateEditCommandState()
		{
			bool isExistCurrentView = CurrentView != null;
			bool isWindow = ActiveWindow == this;
			bool isOffline = !IsOnline;

			// Each state starts from cheap preconditions and asks the view only when they hold,
			// which also keeps CurrentView from being used when it is null. Parameter copy and
			// paste, z-order and align do not require offline mode; select all needs only a view.
			bool cutState = isOffline && isWindow && isExistCurrentView;
			bool copyState = isOffline && isWindow && isExistCurrentView;
			bool pasteState = isOffline && isWindow && isExistCurrentView;
			bool copyParamState = isWindow && isExistCurrentView;
			bool pasteParamState = isWindow && isExistCurrentView;
			bool deleteState = isOffline && isWindow && isExistCurrentView;
			bool selectAllState = isExistCurrentView;
			bool zOrderState = isWindow && isExistCurrentView;
			bool alignState = isWindow && isExistCurrentView;

			if(cutState)
			{
				cutState = cutState && CurrentView.CanCommandCut();
			}
			if(copyState)
			{
				copyState = copyState && CurrentView.CanCommandCopy();
			}
			if(pasteState)
			{
				pasteState = pasteState && CurrentView.CanCommandPaste();
			}
			if(copyParamState)
			{
				copyParamState = copyParamState && CurrentView.CanCommandCopyParameter();
			}
			if(pasteParamState)
			{
				pasteParamState = pasteParamState && CurrentView.CanCommandPasteParameter();
			}
			if(deleteState)
			{
				deleteState = deleteState && CurrentView.CanCommandDelete();
			}
			if(selectAllState)
			{
				selectAllState = selectAllState && CurrentView.CanCommandSelectAll();
			}
			if(zOrderState)
			{
				zOrderState = zOrderState && CurrentView.CanCommandToggleZOrder();
			}
			if(alignState)
			{
				alignState = alignState && CurrentView.CanCommandAlign();
			}

			// Undo and Redo are handled by a different(than TToolNorvivexMenu) mechanism
			// so do not include them in the common menu handling here

			ChangeCommandEnableState(CommandType.EDIT_CUT, cutState);
			ChangeCommandEnableState(CommandType.EDIT_COPY, copyState);
			ChangeCommandEnableState(CommandType.EDIT_PASTE, pasteState);
			// Duplicate follows the copy state and has no check of its own.
			ChangeCommandEnableState(CommandType.EDIT_DUPLICATE, copyState);

			ChangeCommandEnableState(CommandType.EDIT_COPY_PARAMETERS, copyParamState);
			ChangeCommandEnableState(CommandType.EDIT_PASTE_PARAMETERS, pasteParamState);

			ChangeCommandEnableState(CommandType.EDIT_DELETE, deleteState);

			ChangeCommandEnableState(CommandType.EDIT_SELECT_ALL, selectAllState);

			ChangeCommandEnableState(CommandType.EDIT_BRING_FRONT, zOrderState);
			ChangeCommandEnableState(CommandType.EDIT_SEND_BACK, zOrderState);


			ChangeCommandEnableState(CommandType.EDIT_ALIGN_LEFT_SIDES, alignState);
			ChangeCommandEnableState(CommandType.EDIT_ALIGN_HORIZONTAL_CENTERS, alignState);
			ChangeCommandEnableState(CommandType.EDIT_ALIGN_TOPS, alignState);
			ChangeCommandEnableState(CommandType.EDIT_ALIGN_RIGHT_SIDES, alignState);
			ChangeCommandEnableState(CommandType.EDIT_ALIGN_VERTICAL_CENTERS, alignState);
			ChangeCommandEnableState(CommandType.EDIT_ALIGN_BOTTOMS, alignState);

			// The recover command is hidden on every edit-state update.
			ChangeCommandVisibleState(CommandType.FILE_RECOVER, false);

			UpdateEditUndoRedoCommandState();
		}

		/// <summary>
		/// Uses the same offline, active-window and view preconditions as cut and paste; when they
		/// hold the view alone decides.
		/// </summary>
		public void UpdateEditUndoRedoCommandState()
		{
			bool isExistCurrentView = CurrentView != null;
			bool isWindow = ActiveWindow == this;
			bool isOffline = !IsOnline;

			bool undoState =  isOffline && isWindow && isExistCurrentView;
			bool redoState =  isOffline && isWindow && isExistCurrentView;

			if(undoState)
			{
				undoState = CurrentView.CanCommandUndo();
			}
			if(redoState)
			{
				redoState = CurrentView.CanCommandRedo();
			}

			ChangeCommandEnableState(CommandType.EDIT_UNDO, undoState);
			ChangeCommandEnableState(CommandType.EDIT_REDO, redoState);
		}

		private void UpdateViewCommandState()
		{
			// The three hidden-wire commands are disabled while the current view is a GonzoView,
			// and the cross display is disabled while online.
			ChangeCommandEnableState(CommandType.VIEW_HIDDEN_WIRES, !(CurrentView is GonzoView));
			ChangeCommandEnableState(CommandType.VIEW_HIDDEN_WIRES_AUDIO, !(CurrentView is GonzoView));
			ChangeCommandEnableState(CommandType.VIEW_HIDDEN_WIRES_LOGIC, !(CurrentView is GonzoView));
			ChangeCommandEnableState(CommandType.VIEW_SHOW_CROSS, !IsOnline);

			// Reapplies the stored wire style and refreshes the hidden-wire and grid menu texts on
			// each update.
			ChangeWireStyleState(wireStyle);

			SetViewHiddenWiresText(CommandType.VIEW_HIDDEN_WIRES);
			SetViewHiddenWiresText(CommandType.VIEW_HIDDEN_WIRES_AUDIO);
			SetViewHiddenWiresText(CommandType.VIEW_HIDDEN_WIRES_LOGIC);
			SetViewShowGridText();

		}
	}
}
