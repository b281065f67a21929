/*
 * Keeps the form's menu items and toolbar buttons in step with application state: online or
 * offline, system mute, the current view and its selection, remote and networking modes, and which
 * docked panels are showing. Each Update…CommandState method reads that state and pushes enabled,
 * checked, visible or text values through ChangeCommandEnableState, ChangeCommandCheckedState or
 * ChangeCommandVisibleState, which look up both the menu item and the toolbar item for a
 * CommandType and change whichever one exists. The zoom part builds an editable combo box from
 * _zoomValList; UpdateZoom parses the typed text, clamps it to the list's first and last entries,
 * applies it to the current view, keeps at most one custom value in sorted position, and sets the
 * zoom in and out commands from the selected index. The zoomInProgress flag stops UpdateZoom from
 * rerunning while it changes the combo box itself. The status bar is created here and shows the
 * connection state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Util;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using IDE.CommandBars;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using IDE.Menus;
using IDE.WinControls;
using Northwoods.Go;

namespace Norvivex.Creator.General
{
	public partial class IDEForm : Form
	{
        /// <summary>
        /// Flags start false and are only raised by a matching selection, so with no current view
        /// the DSP, CPU, standby and set-main-ESP commands all end up disabled.
        /// </summary>
        private void UpdateToolsCommandState()
		{
			bool isSystemMute = this.IsSystemMute;
			bool isOnline = this.IsOnline;
			bool dspResourcesEnabled = false;
			bool cpuResourcesEnabled = false;
			bool isGonzoSelected = false;
			bool standbyBlocked = false;
			bool isAnyPowerShareXPresent = false;
			if (this.CurrentView != null)
			{
				// Only a single selected object drives the DSP, CPU and standby flags; an empty or
				// multiple selection leaves them false.
				if (this.CurrentView.Selection.Count == 1)
				{
					ESP selectedEsp = this.CurrentView.Selection.Primary as ESP;
					Gonzo gonzo = this.CurrentView.Selection.Primary as Gonzo;
					if (selectedEsp != null || this.CurrentView is ESPView)
					{
						// In an ESPView the selection is a node inside the device, so the ESP is
						// taken from the node's OwnerDSP instead, even when the primary selection
						// was itself an ESP.
						if (this.CurrentView is ESPView)
						{
							AbstractNode abstractNode = this.CurrentView.Selection.Primary as AbstractNode;
							selectedEsp = ((abstractNode != null) ? (abstractNode.OwnerDSP as ESP) : null);
						}
						dspResourcesEnabled = true;
						// DSP resources are enabled for any selection in this branch, even if no
						// ESP could be resolved; CPU resources also need the resolved ESP to be
						// the main ESP with a non-zero TypeNumber.
						cpuResourcesEnabled = (selectedEsp != null && selectedEsp.IsMainESP && selectedEsp.TypeNumber != 0);
					}
					else if (gonzo != null || this.CurrentView is GonzoView)
					{
						isGonzoSelected = true;
						// Standby is blocked only while online with a Gonzo selected that is not
						// connected; in a GonzoView with a non-Gonzo selection, gonzo is null and
						// standby stays allowed.
						standbyBlocked = (isOnline && gonzo != null && !gonzo.IsConnected);
					}
				}
				// True when the design holds any ESP or any Gonzo whose IsNetworked is set; both
				// lists are fetched with an argument of -1.
				isAnyPowerShareXPresent = (GetAbstractNodes<ESP>(-1).Any<ESP>() || GetAbstractNodes<Gonzo>(-1).Where<Gonzo>((Gonzo gnz) => gnz.IsNetworked).Any<Gonzo>());
			}
			this.ChangeCommandEnableState(IDEForm.CommandType.VIEW_MONITOR_PANELS, isOnline);
			this.ChangeCommandEnableState(IDEForm.CommandType.VIEW_AUTOTILE_MONITOR_PANEL_TOGGLE, true);
			this.ChangeCommandEnableState(IDEForm.CommandType.VIEW_COLLAPSED_MONITOR_PANEL_TOGGLE, true);
			// The single & here joins two bools already computed, so the result is the same as
			// with &&.
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_SET_MAIN_ESP, !isOnline & isAnyPowerShareXPresent);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_DSP_RESOURCES, dspResourcesEnabled);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_CPU_RESOURCES, cpuResourcesEnabled);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_TOGGLE_STANDBY, isGonzoSelected && !standbyBlocked);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_SET_NETWORK_ADDRESS, !isOnline);
			// Scanning is offered only offline, from the ProjectView, and outside remote
			// connection mode.
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_SCAN, !isOnline && this.CurrentView is ProjectView && !this.isRemoteConnectionMode);
			// While online exactly one of mute on and mute off is enabled, chosen by the current
			// mute state; offline both are disabled.
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_MUTE_ON, isOnline && !isSystemMute);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_MUTE_OFF, isOnline && isSystemMute);
			this.ChangeCommandCheckedState(IDEForm.CommandType.TOOLS_TOGGLE_REALTIME_EQ, this.AvailableRealtimeEQ);
			bool isMainEspPresent = this.GetAbstractNodes<ESP>(-1).Any<ESP>((ESP esp) => esp.IsMainESP);
			bool isPowerShareX = this.GetAbstractNodes<Gonzo>(-1).Any<Gonzo>((Gonzo gnz) => gnz.IsPowerShareX);
			bool runPsxProxyEnabled = isMainEspPresent && !IsPsxProxySetByCommandLine && !isOnline;
			// The proxy item is shown checked when there is no main ESP or when the proxy type is
			// PCProxyOnly; for example, a main ESP present with any other proxy type leaves it
			// unchecked.
			bool runPsxProxyChecked = !isMainEspPresent || this.PsxProxy == IDEForm.PSXProxyType.PCProxyOnly;
			// This line can clear auto-run mode but never set it: it stays true only if it already
			// was, a PowerShareX Gonzo exists and the proxy item is checked.
			this.IsPSXProxyAutoRunMode = (isPowerShareX && runPsxProxyChecked && this.IsPSXProxyAutoRunMode);
			bool runWithoutPsxProxyEnabled = isPowerShareX && runPsxProxyChecked && !isOnline;
			this.ChangeCommandCheckedState(IDEForm.CommandType.TOOLS_TOGGLE_RUN_PSXPROXY, runPsxProxyChecked);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_TOGGLE_RUN_PSXPROXY, runPsxProxyEnabled);
			this.ChangeCommandCheckedState(IDEForm.CommandType.TOOLS_TOGGLE_RUN_WITHOUT_PSXPROXY, this.IsPSXProxyAutoRunMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_TOGGLE_RUN_WITHOUT_PSXPROXY, runWithoutPsxProxyEnabled);
            IDE.Menus.MenuItemEx goOnlineItem = this.FindMenuItem(IDEForm.CommandType.TOOLS_GO_ONLINE);
            IDE.Menus.MenuItemEx goOfflineItem = this.FindMenuItem(IDEForm.CommandType.TOOLS_GO_OFFLINE);
			ToolBarItem goOnlineButton = this.FindToolBarItem(IDEForm.CommandType.TOOLS_GO_ONLINE);
			ToolBarItem goOfflineButton = this.FindToolBarItem(IDEForm.CommandType.TOOLS_GO_OFFLINE);
			// In monitor mode the go-online and go-offline items are left as they are. Otherwise
			// exactly one of each pair is visible: Go Offline while online, Go Online while
			// offline, and Go Online is re-enabled in both cases.
			if (!IDEForm.Instance.IsMonitorMode)
			{
				if (isOnline)
				{
					if (goOfflineItem != null)
					{
						goOfflineItem.Visible = true;
					}
					if (goOnlineItem != null)
					{
						goOnlineItem.Enabled = true;
						goOnlineItem.Visible = false;
					}
					if (goOfflineButton != null)
					{
						goOfflineButton.Visible = true;
					}
					if (goOnlineButton != null)
					{
						goOnlineButton.Enabled = true;
						goOnlineButton.Visible = false;
					}
				}
				else
				{
					if (goOfflineItem != null)
					{
						goOfflineItem.Visible = false;
					}
					if (goOnlineItem != null)
					{
						goOnlineItem.Enabled = true;
						goOnlineItem.Visible = true;
					}
					if (goOfflineButton != null)
					{
						goOfflineButton.Visible = false;
					}
					if (goOnlineButton != null)
					{
						goOnlineButton.Enabled = true;
						goOnlineButton.Visible = true;
					}
				}
			}
            // FindMenuItem and FindToolBarItem can return null, so every item is checked on its
            // own before use.
            IDE.Menus.MenuItemEx muteOnItem = this.FindMenuItem(IDEForm.CommandType.TOOLS_MUTE_ON);
            IDE.Menus.MenuItemEx muteOffItem = this.FindMenuItem(IDEForm.CommandType.TOOLS_MUTE_OFF);
			ToolBarItem muteOnButton = this.FindToolBarItem(IDEForm.CommandType.TOOLS_MUTE_ON);
			ToolBarItem muteOffButton = this.FindToolBarItem(IDEForm.CommandType.TOOLS_MUTE_OFF);
			// When muted, the mute-off command is the one shown and mute-on is hidden; unmuted,
			// the reverse.
			if (isSystemMute)
			{
				if (muteOnItem != null)
				{
					muteOnItem.Visible = false;
				}
				if (muteOffItem != null)
				{
					muteOffItem.Visible = true;
				}
				if (muteOnButton != null)
				{
					muteOnButton.Visible = false;
				}
				if (muteOffButton != null)
				{
					muteOffButton.Visible = true;
				}
			}
			else
			{
				if (muteOnItem != null)
				{
					muteOnItem.Visible = true;
				}
				if (muteOffItem != null)
				{
					muteOffItem.Visible = false;
				}
				if (muteOnButton != null)
				{
					muteOnButton.Visible = true;
				}
				if (muteOffButton != null)
				{
					muteOffButton.Visible = false;
				}
			}
		}

		/// <summary>
		/// The firmware update item is visible only in debug mode, but its enabled state is set
		/// either way; several system commands stay available while online when m_bUSBMode is set.
		/// </summary>
		public void UpdateSystemCommandState()
		{
			bool isOnline = this.IsOnline;
            IDE.Menus.MenuItemEx updateFirmwareItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_UPDATE_FIRMWARE);
			if (updateFirmwareItem != null)
			{
				updateFirmwareItem.Visible = AppMain.DebugMode;
			}
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_UPDATE_FIRMWARE, !isOnline || this.m_bUSBMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_UPDATE_EQFILE, !isOnline || this.m_bUSBMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_HOST_NIC_SETUP, !isOnline || this.m_bUSBMode);
			// The remote connection command is visible whenever remote connection mode is on, but
			// enabled only if also offline.
			bool isEnabled = !isOnline && this.isRemoteConnectionMode;
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_REMOTE_MODE, !isOnline);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_REMOTE_NETWORK_CONNECTION, isEnabled);
            IDE.Menus.MenuItemEx remoteConnectionItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_REMOTE_NETWORK_CONNECTION);
			ToolBarItem remoteConnectionButton = this.FindToolBarItem(IDEForm.CommandType.SYSTEM_REMOTE_NETWORK_CONNECTION);
			if (remoteConnectionItem != null)
			{
				remoteConnectionItem.Visible = this.isRemoteConnectionMode;
			}
			if (remoteConnectionButton != null)
			{
				remoteConnectionButton.Visible = this.isRemoteConnectionMode;
			}
            IDE.Menus.MenuItemEx advancedNetworkingItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_ADVANCED_NETWORKING_MODE);
			if (advancedNetworkingItem != null)
			{
				// The menu text names the action a click would take, so it is the opposite of the
				// current mode.
				if (this.IsAdvancedNetworkingMode)
				{
					advancedNetworkingItem.Text = "Disable Advanced Networking";
				}
				else
				{
					advancedNetworkingItem.Text = "Enable Advanced Networking";
				}
			}
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_ADVANCED_NETWORKING_MODE, !isOnline || this.m_bUSBMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_NETWORK_SETUP, !isOnline || this.m_bUSBMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_DANTE_CARD_PROPERTIES, !this.isNetworkIgnoreMode && !this.isRemoteConnectionMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_DANTE_ENDPOINTS, !this.isNetworkIgnoreMode && !this.isRemoteConnectionMode);
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_DANTE_DOMAIN_CONFIGURATION, !this.isNetworkIgnoreMode);
			// While online the Dante enable, dynamic routing and store subscriptions commands are
			// all disabled; offline, storing subscriptions also needs dynamic routing on and
			// neither ignore nor remote mode.
			if (isOnline)
			{
				this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_DANTE_ENABLE, false);
				this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_DYNAMIC_ROUTING_ENABLE, false);
				this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_STORE_DANTE_SUBSCRIPTIONS, false);
			}
			else
			{
				this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_DANTE_ENABLE, !this.isRemoteConnectionMode);
				this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_DYNAMIC_ROUTING_ENABLE, !this.isNetworkIgnoreMode && !this.isRemoteConnectionMode);
				this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_STORE_DANTE_SUBSCRIPTIONS, this.isDynamicRoutingMode && !this.isNetworkIgnoreMode && !this.isRemoteConnectionMode);
			}
            IDE.Menus.MenuItemEx danteEnableItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_TOGGLE_DANTE_ENABLE);
			if (danteEnableItem != null)
			{
				// The & in each label marks the mnemonic letter; isNetworkIgnoreMode set means
				// Dante control is off, so the item offers to enable it.
				danteEnableItem.Text = (this.isNetworkIgnoreMode ? "Enable Dante &Control" : "Disable Dante &Control");
			}
            IDE.Menus.MenuItemEx endpointAssociationItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_TOGGLE_ENDPOINT_ASSOCIATION);
			if (endpointAssociationItem != null)
			{
				endpointAssociationItem.Text = (this.IsEndpointAssociationEnabled ? "Disable Endpoint &Association" : "Enable Endpoint &Association");
			}
			// Retrieving a saved design, and saving it to a file further down, both need offline,
			// no USB connection present and no remote connection mode.
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_RETRIEVE_SAVED_DESIGN, !isOnline && !this.m_bUSBConnectionPresent && !this.isRemoteConnectionMode);
            IDE.Menus.MenuItemEx dynamicRoutingItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_TOGGLE_DYNAMIC_ROUTING_ENABLE);
			if (dynamicRoutingItem != null)
			{
				dynamicRoutingItem.Text = (this.isDynamicRoutingMode ? "Disable Dynamic &Routing" : "Enable Dynamic &Routing");
			}
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_SAVE_RETRIEVED_DESIGN_TO_FILE, !isOnline && !this.m_bUSBConnectionPresent && !this.isRemoteConnectionMode);
            IDE.Menus.MenuItemEx endpointControlItem = this.FindMenuItem(IDEForm.CommandType.SYSTEM_TOGGLE_ENABLE_ENDPOINT_CONTROL);
			if (endpointControlItem != null)
			{
				endpointControlItem.Text = (this.isEnableEndpointControl ? "Disable E&ndpoint Control" : "Enable E&ndpoint Control");
			}
			this.ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_ENABLE_ENDPOINT_CONTROL, !isOnline);
		}

		/// <summary>
		/// Each window command is checked only when its panel content exists and is visible; a
		/// panel not created yet counts as unchecked.
		/// </summary>
		private void UpdateWindowCommandState()
		{
			if (this._nodeListPanelContent != null && this._nodeListPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_DEVICE_LIST, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_DEVICE_LIST, false);
			}
			if (this._projectDirectoryPanelContent != null && this._projectDirectoryPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PROJECT_DIRECTORY, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PROJECT_DIRECTORY, false);
			}
			if (this._propertyPanelContent != null && this._propertyPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PROPERTY, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PROPERTY, false);
			}
			if (this._parameterSetPanelContent != null && this._parameterSetPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PARAMETERSETS, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PARAMETERSETS, false);
			}
			if (this._groupPanelContent != null && this._groupPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_GROUPS, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_GROUPS, false);
			}
			if (this._rcGroupPanelContent != null && this._rcGroupPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_RCGROUPS, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_RCGROUPS, false);
			}
			if (this._timerPanelContent != null && this._timerPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_TIMERS, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_TIMERS, false);
			}
			if (this._danteDomainOverviewContent != null && this._danteDomainOverviewContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_DANTE_DOMAIN_OVERVIEW, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_DANTE_DOMAIN_OVERVIEW, false);
			}
			if (this._deviceStatusContent != null && this._deviceStatusContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_DEVICE_STATUS, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_DEVICE_STATUS, false);
			}
			if (this._panelListPanelContent != null && this._panelListPanelContent.Visible)
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PANELLISTS, true);
			}
			else
			{
				this.ChangeCommandCheckedState(IDEForm.CommandType.WINDOW_PANELLISTS, false);
			}
		}

		/// <summary>
		/// Has no commands to update, so calling it changes nothing.
		/// </summary>
		private void UpdateHelpCommandState()
		{
		}

		/// <summary>
		/// Both monitor panel helpers only set the checked mark; they do not change the panels
		/// themselves.
		/// </summary>
		private void ChangeMonitorPanelAutoTileState(bool state)
		{
			this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_AUTOTILE_MONITOR_PANEL_TOGGLE, state);
		}

		private void ChangeMonitorPanelCollapseState(bool state)
		{
			this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_COLLAPSED_MONITOR_PANEL_TOGGLE, state);
		}

		/// <summary>
		/// Exactly one wire style command ends up checked; a value not listed reaches default and
		/// leaves all five marks as they were.
		/// </summary>
		private void ChangeWireStyleState(WireStyleType wireStyle)
		{
			switch (wireStyle)
			{
			case WireStyleType.Line:
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_LINE, true);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE_WITH_JUMPOVERS, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_BEZIER, false);
				return;
			case WireStyleType.OrthogonalRoundedLineWithJumpOvers:
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE_WITH_JUMPOVERS, true);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_BEZIER, false);
				return;
			case WireStyleType.OrthogonalRoundedLine:
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE_WITH_JUMPOVERS, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE, true);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_BEZIER, false);
				return;
			case WireStyleType.OrthogonalLine:
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE_WITH_JUMPOVERS, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_LINE, true);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_BEZIER, false);
				return;
			case WireStyleType.Bezier:
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE_WITH_JUMPOVERS, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_ORTHOGONAL_LINE, false);
				this.ChangeCommandCheckedState(IDEForm.CommandType.VIEW_WIRESTYLE_BEZIER, true);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// A command may exist as a menu item, a toolbar button, both or neither; each one found is
		/// updated and a command found in neither is ignored without error.
		/// </summary>
		private void ChangeCommandEnableState(CommandType type, bool isEnabled)
		{
			System.Windows.Forms.MenuItem menuItem = this.FindMenuItem(type);
			ToolBarItem commandBarButton = this.FindToolBarItem(type);
			if (menuItem != null)
			{
				menuItem.Enabled = isEnabled;
			}
			if (commandBarButton != null)
			{
				commandBarButton.Enabled = isEnabled;
			}
		}

		/// <summary>
		/// Same lookup as ChangeCommandEnableState, setting Visible on whichever item exists.
		/// </summary>
		private void ChangeCommandVisibleState(CommandType type, bool isVisible)
		{
			System.Windows.Forms.MenuItem menuItem = this.FindMenuItem(type);
			ToolBarItem commandBarButton = this.FindToolBarItem(type);
			if (menuItem != null)
			{
				menuItem.Visible = isVisible;
			}
			if (commandBarButton != null)
			{
				commandBarButton.Visible = isVisible;
			}
		}

		/// <summary>
		/// Same lookup again, setting Checked on whichever item exists.
		/// </summary>
		private void ChangeCommandCheckedState(CommandType type, bool isChecked)
		{
			System.Windows.Forms.MenuItem menuItem = this.FindMenuItem(type);
			ToolBarItem commandBarButton = this.FindToolBarItem(type);
			if (menuItem != null)
			{
				menuItem.Checked = isChecked;
			}
			if (commandBarButton != null)
			{
				commandBarButton.Checked = isChecked;
			}
		}

		/// <summary>
		/// Does nothing in monitor mode, matching UpdateToolsCommandState, which also leaves the
		/// online items alone there.
		/// </summary>
		public void UpdateOnlineButtonEnabledState(bool isEnabled)
		{
			if (this.IsMonitorMode)
			{
				return;
			}
			this.ChangeCommandEnableState(IDEForm.CommandType.TOOLS_GO_ONLINE, isEnabled);
            IDE.Menus.MenuItemEx menuItem = this.FindMenuItem(IDEForm.CommandType.TOOLS_GO_ONLINE);
			ToolBarItem commandBarButton = this.FindToolBarItem(IDEForm.CommandType.TOOLS_GO_ONLINE);
			if (menuItem != null)
			{
				menuItem.Enabled = isEnabled;
			}
			if (commandBarButton != null)
			{
				commandBarButton.Enabled = isEnabled;
			}
		}

		/// <summary>
		/// The box is editable (DropDown), so the user can type any value; a typed value is
		/// committed on Enter or when focus leaves, while picking a list entry commits through
		/// SelectedIndexChanged.
		/// </summary>
		private TextComboBox CreateZoomBox()
		{
			TextComboBox textComboBox = new TextComboBox(true);
            textComboBox.Items.AddRange(this._zoomValList.ToArray());
			textComboBox.SelectedItem = "100%";
			textComboBox.SelectedIndexChanged += this.OnZoomSelectedIndexChanged;
			textComboBox.KeyUp += this.OnZoomKeyUp;
			textComboBox.LostFocus += this.OnZoomLostFocus;
			textComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			return textComboBox;
		}

		private void OnZoomLostFocus(object sender, EventArgs args)
		{
			this.UpdateZoom();
		}

		private void OnZoomKeyUp(object sender, KeyEventArgs args)
		{
			Keys keyData = args.KeyData;
			if (keyData == Keys.Return)
			{
				this.UpdateZoom();
			}
		}

		private void OnZoomSelectedIndexChanged(object sender, EventArgs args)
		{
			// While ZoomBlocked is locked a new pick is turned back to the previous one before
			// UpdateZoom runs; on the first change there is no previous selection, so nothing is
			// reverted.
			if (IDEForm.Instance.ZoomBlocked.IsLocked() && this._previousZoomSelection != null)
			{
				this._comboBoxZoom.SelectedItem = this._previousZoomSelection;
			}
			this.UpdateZoom();
			this._previousZoomSelection = this._comboBoxZoom.SelectedItem;
		}

		/// <summary>
		/// Writes only when the text differs, so an unchanged value causes no text change in the
		/// combo box.
		/// </summary>
		public void UpdateZoomExternal(string newVal)
		{
			if (this._comboBoxZoom.Text != newVal)
			{
                this._comboBoxZoom.Text = newVal;
			}
		}

		/// <summary>
		/// Minimum and maximum are the first and last list entries with the % removed, so the list
		/// must start and end with numeric percentages in ascending order; since UpdateZoom clamps
		/// typed values to these ends, a custom value it inserts always lies between them.
		/// </summary>
		public int MinimumZoom
		{
			get
			{
                return int.Parse(_comboBoxZoom.Items[0].ToString().Replace("%", ""));
			}
		}

		public int MaximumZoom
		{
			get
			{
                return int.Parse(_comboBoxZoom.Items[_comboBoxZoom.Items.Count - 1].ToString().Replace("%", ""));
			}
		}

		/// <summary>
		/// Returns at once while it is already changing the combo box, or when there is no current
		/// view shown in the IDE.
		/// </summary>
		private void UpdateZoom()
		{
			if (this.zoomInProgress)
			{
				return;
			}
            if (this.CurrentView == null || !this.CurrentView.IsInIde)
			{
				return;
			}
            int minimumZoom = int.Parse(_comboBoxZoom.Items[0].ToString().Replace("%", ""));
            int maximumZoom = int.Parse(_comboBoxZoom.Items[_comboBoxZoom.Items.Count - 1].ToString().Replace("%", ""));
			try
			{
				// Typed text is clamped and rewritten with a % sign; for example, with entries
				// running from 25% to 400%, typing 900 becomes 400% and typing 10% becomes 25%.
				int typedZoom = int.Parse(this._comboBoxZoom.Text.Replace("%", ""));
				if (typedZoom < minimumZoom)
				{
					typedZoom = minimumZoom;
				}
				if (typedZoom > maximumZoom)
				{
					typedZoom = maximumZoom;
				}
                _comboBoxZoom.Text = typedZoom.ToString() + "%";
			}
			catch (Exception ex)
			{
				// Text that is not a number, such as empty or letters, is logged and replaced by
				// the view's current zoom, so the view keeps its old value.
				ApplicationLog.Error(ex);
                this._comboBoxZoom.Text = this.CurrentView.CurrentZoom;
			}
            // The value is read back from the view after assignment, and that read-back string is
            // what the list upkeep below works with.
            this.CurrentView.CurrentZoom = this._comboBoxZoom.Text;
            string currentZoom = this.CurrentView.CurrentZoom;
            int currentZoomValue = int.Parse(currentZoom.Replace("%", ""));
            _comboBoxZoom.BeginUpdate();
            // Extra entries exist only when a custom value was inserted on an earlier call. Every
            // item not in _zoomValList is removed, iterating backwards so RemoveAt does not shift
            // indices still to be visited. At most one custom value stays in the list at a time.
            // Under Mono, removing an item before the selection moves the selection and its text
            // and raises the change event: the guard keeps that out, and the text is put back.
            this.zoomInProgress = true;
            if (_comboBoxZoom.Items.Count > ((ICollection)this._zoomValList).Count)
			{
                for (int i = _comboBoxZoom.Items.Count - 1; i >= 0; i--)
				{
                    if (!((IList)this._zoomValList).Contains(_comboBoxZoom.Items[i]))
					{
                        _comboBoxZoom.Items.RemoveAt(i);
					}
				}
                this._comboBoxZoom.Text = currentZoom;
			}
            this.zoomInProgress = false;
            // A value not in the preset list is inserted in sorted position. The loop scans from
            // the end for the first item smaller than the new value and inserts just after it. For
            // example, with 50%, 75%, 100%, 150% and a value of 120%, the scan stops at 100%
            // (index 2) and inserts at 3. If every item is larger, the loop ends at -1 and the
            // value is inserted at index 0.
            if (!((IList)this._zoomValList).Contains(currentZoom))
			{
                int insertIndex = _comboBoxZoom.Items.Count - 1;
				for (; insertIndex >= 0; insertIndex--)
				{
                    int itemZoom = int.Parse(((string)this._comboBoxZoom.Items[insertIndex]).Replace("%", ""));
					if (currentZoomValue > itemZoom)
					{
                        insertIndex++;
						break;
					}
				}
                _comboBoxZoom.Items.Insert(Math.Max(insertIndex, 0), currentZoom);
                if (!string.Equals(this._comboBoxZoom.Text, currentZoom))
				{
					this.zoomInProgress = true;
                    this._comboBoxZoom.Text = currentZoom;
					this.zoomInProgress = false;
				}
			}
			// Selecting the item that matches the text keeps SelectedIndex in step with the list,
			// custom entry included; the guard stops the resulting change event from running
			// UpdateZoom again.
			this.zoomInProgress = true;
            _comboBoxZoom.SelectedItem = this._comboBoxZoom.Text;
			this.zoomInProgress = false;
            _comboBoxZoom.EndUpdate();
            IDE.Menus.MenuItemEx menuItem = this.FindMenuItem(IDEForm.CommandType.VIEW_ZOOM_IN);
			ToolBarItem commandBarButton = this.FindToolBarItem(IDEForm.CommandType.VIEW_ZOOM_IN);
            // Zoom in is enabled while an item follows the selection and zoom out while one
            // precedes it; at index 0 only zoom in is enabled, at the last index only zoom out.
            // With no match (index -1) zoom out is disabled and zoom in is enabled whenever the
            // list has items.
            int selectedIndex = _comboBoxZoom.SelectedIndex;
            bool canZoom = selectedIndex + 1 < _comboBoxZoom.Items.Count;
			if (menuItem != null)
			{
				menuItem.Enabled = canZoom;
			}
			if (commandBarButton != null)
			{
				commandBarButton.Enabled = canZoom;
			}
            menuItem = this.FindMenuItem(IDEForm.CommandType.VIEW_ZOOM_OUT);
            commandBarButton = this.FindToolBarItem(IDEForm.CommandType.VIEW_ZOOM_OUT);
            canZoom = selectedIndex - 1 > -1;
			if (menuItem != null)
			{
				menuItem.Enabled = canZoom;
			}
			if (commandBarButton != null)
			{
				commandBarButton.Enabled = canZoom;
			}
			// The status bar is refreshed last, after the view holds the new zoom.
			this.UpdateStatusBarOfZoom();
		}

		/// <summary>
		/// UpdateStatusBarOfConnect uses _statusBarEx without a null check, so this must run first.
		/// </summary>
		private void InitStatusBar()
		{
			this._statusBarEx = new Norvivex.Creator.Views.StatusBarEx();
			base.Controls.Add(this._statusBarEx);
		}

		private void UpdateStatusBarOfConnect()
		{
			// The leading space is part of the text passed to the status bar.
			string connState = (this.IsOnline ? " Online" : " Offline");
			this._statusBarEx.SetConnectState(connState);
		}
	}
}
