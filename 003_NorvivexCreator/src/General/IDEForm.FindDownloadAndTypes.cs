/*
 * Finishes a download after a network scan. FinalizeFindDownload checks the ScanInfo for a null
 * result or duplicate addresses, and warns when no new devices were found. It then labels each new
 * device: ESP and non-PSX devices by connecting and reading their creator info, and PSX devices
 * through Scanner queries whose results are cached by MAC address across calls. It picks one
 * target and hands it to GoDownload, or reports through onComplete. It moves the progress bar to
 * 80, 90 and 100 along the way and closes it before any exit. The rest declares the delegate and
 * enum types the form uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Norvivex.LegoLib;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.General
{
  public partial class IDEForm : System.Windows.Forms.Form
  {
    #region FindDownload
    /// <summary>
    /// success is false only when the scan result is null or the duplicate-address prompt is
    /// cancelled; every other exit passes true with the scan info, even when nothing is downloaded.
    /// </summary>
    private delegate void FindDownloadDelegate( bool success, Norvivex.Creator.Net.ScanInfo scanInfo );

    //============================================================================================
    //============================================================================================
    // NOTE: Every await should be referred to open upload process in "AddIsGoingOnlineFlagInstance".
    // So if there is another, please append key to method.
    private async void FinalizeFindDownload( Norvivex.Creator.Net.ScanInfo scanInfo, string[] projectAddresses, FindDownloadDelegate onComplete )
    {
      // The returned key is released in the finally block, so every early return, exception and
      // post-await continuation removes the flag this call added.
      var isGoingOnlineFlagKey = AddIsGoingOnlineFlagInstance( nameof( FinalizeFindDownload ) );
      try {
        // A null scan result is treated as a failed scan.
        if ( scanInfo == null ) {
          CloseProgressBarWindow();
          onComplete.Invoke( /* success */ false, /* scanInfo */ null );
          return;
        }

        if ( scanInfo.HasAddressDuplicatedError() ) {
          ScanResultWindow scanResult = new ScanResultWindow( scanInfo, /* isPrompt */ true );
          int esp = 0;
          // The duplicate-address list fills the prompt; only Cancel aborts, and any other answer
          // carries on, with the duplicated devices skipped in the labeling loops below.
          scanResult.InitializeMessageBox( scanInfo.GetAddressDuplicatedErrorList( ref esp ) );
          DialogResult result = scanResult.ShowDialog( owner: this );
          Refresh();
          if ( result == DialogResult.Cancel ) {
            CloseProgressBarWindow();
            onComplete.Invoke( false, null );
            return;
          }
        }

        // "NO device" warning
        if ( scanInfo.HasNewDevices == false ) {
          // In monitor mode the no-device dialog is not shown. If the dialog returns Retry, the
          // network setup form is opened, but the call still completes with success true.
          if ( IsMonitorMode == false ) {
            if ( new ScanToNetworkSetupDialog().ShowDialog( this ) == DialogResult.Retry ) {
              ShowNetworkSetupForm();
            }
          }
          CloseProgressBarWindow();
          onComplete.Invoke( /* success */ true, scanInfo );
          return;
        }

        // Each ESP is connected only long enough to read its creator name into LabelString. A
        // failure is logged and the loop goes on, and Disconnect runs after the catch in both
        // cases.
        foreach ( var esp in scanInfo.NewESPList ) {
          if ( scanInfo.IsDuplicatedAddress( esp.IPAddress) ) {
            continue;
          }

          try {
            esp.Connect();
            var creatorInfo = esp.ReceiveCreatorInfo();
            if ( creatorInfo != null && creatorInfo.ESPName != null ) {
              esp.LabelString = creatorInfo.ESPName;
            }
          }
          catch ( Exception e ) {
            ApplicationLog.Error( e );
          }
          esp.Disconnect();
        }

        if ( ProgressBarWindow != null ) {
          ProgressBarWindow.SetValue( 80 );
        }
        foreach ( var device in scanInfo.NewGonzoList ) {
          if ( scanInfo.IsDuplicatedAddress( device.IPAddress ) ) {
            continue;
          }

          // Non-PSX devices are labeled the same way as ESPs; PSX devices are named through
          // Scanner queries instead.
          if ( device.IsPowerShareX == false ) {
            try {
              device.Connect();
              ESPCreatorInfo creatorInfo = device.ReceiveCreatorInfo();
              if ( creatorInfo != null && creatorInfo.ESPName != null ) {
                device.LabelString = creatorInfo.ESPName;
              }
            }
            catch ( Exception e ) {
              ApplicationLog.Error( e );
            }
            device.Disconnect();
          }
          else {
            // While periodic PSX discovery is running, PSX devices keep their current label and
            // firmware version and no queries are made.
            if ( IsStartedPeriodicDiscoveryPSX ) {
              continue; //if periodic roop, work is no need.
            }

            // Normalizes the MAC so both caches use one key form, e.g. "AA-BB-CC-00-11-22" becomes
            // "aa:bb:cc:00:11:22".
            string macAddress = device.MacAddress.Replace( "-", ":" ).ToLower();
            if ( PsxDeviceNames == null ) {
              PsxDeviceNames = new Dictionary<string, string>();
            }
            if ( PsxDeviceNames.ContainsKey( macAddress ) ) {
              device.LabelString = PsxDeviceNames[macAddress];
            }
            else {
              // The query is given the device type text with " 1" appended, so a DeviceType whose
              // text is "X" is sent as "X 1".
              string deviceType = device.DeviceType.ToString() + " 1";
              // The first await returns control to the caller of this async void method, so
              // onComplete and GoDownload run later, on the continuation.
              device.LabelString = await Net.Scanner.Instance.GetPsxDeviceName( device.IPAddress, deviceType );
              PsxDeviceNames[macAddress] = device.LabelString;
            }

            if ( PsxDanteFwVers == null ) {
              PsxDanteFwVers = new Dictionary<string, string>();
            }
            if ( PsxDanteFwVers.ContainsKey( macAddress ) ) {
              // Version parses the cached string, which was stored only after a successful
              // non-empty query.
              device.DanteFWVersion = new Version( PsxDanteFwVers[macAddress] );
            }
            else {
              string danteFwVer = await Net.Scanner.Instance.GetDanteFirmwareInfo( device.IPAddress );
              // An empty answer is not cached, so that device's firmware is asked for again on the
              // next scan.
              if ( string.IsNullOrEmpty( danteFwVer ) == false ) {
                device.DanteFWVersion = new Version( danteFwVer );
                PsxDanteFwVers[macAddress] = danteFwVer;
              }
            }
          }
        }
        if ( ProgressBarWindow != null ) {
          ProgressBarWindow.SetValue( 90 );
        }

        //------------------------------------------------------------------
        // select a device for upload
        var targetESP = (NetworkNode)null;
        // The default target is the first ESP, or the first Gonzo when there is no ESP. With
        // exactly one device found, it is used without a dialog.
        if ( scanInfo.NewESPList.Length != 0 ) {
          targetESP = scanInfo.NewESPList[0];
        }
        else if ( scanInfo.NewGonzoList.Length != 0 ) {
          targetESP = scanInfo.NewGonzoList[0];
        }

        var devices = new List<NetworkNode>();
        // allow the user to specify an alternate target if more than one is found
        if ( ( scanInfo.NewESPList.Length + scanInfo.NewGonzoList.Length ) > 1 ) {
          devices.AddRange( scanInfo.NewGonzoList );
          devices.AddRange( scanInfo.NewESPList );

          var selectedIndex = 0;

          NetworkNode defaultMainDevice = null;
          if ( scanInfo.NewESPList.Length != 0 ) {
            // find any ESP on an RTC/bridge or one that advertises itself as a main ESP (mostly just for the 8C where the
            // main ESP had quantity "1" and was not on the lowest IP address)

            foreach ( var esp in scanInfo.NewESPList ) {
              var espLabelString = esp.LabelString;
              // This first pass uses only data already on the nodes, with no network traffic.
              // "(RTC)" in a label marks an ESP on an RTC or bridge.
              if ( esp.IsMainESP == true || espLabelString.Contains( "(RTC)" ) ) {
                defaultMainDevice = esp;
                break;
              }
            }

            // This second pass connects to each ESP in turn and stops at the first one whose
            // creator info reports it as the main ESP.
            if ( defaultMainDevice == null ) {
              ESPCreatorInfo creatorInfo = null;
              foreach ( var esp in scanInfo.NewESPList ) {
                try {
                  esp.Connect();
                  creatorInfo = esp.ReceiveCreatorInfo();
                }
                catch ( Exception e ) {
                  ApplicationLog.Error( e );
                }
                esp.Disconnect();

                if ( creatorInfo != null && creatorInfo.IsMainESP ) {
                  defaultMainDevice = esp;
                  break;
                }
              }
            }

            // it's still possible that defaultDevice could be null, in which case this will correct it
            defaultMainDevice = defaultMainDevice ?? scanInfo.NewESPList[0];
          }
          else if ( scanInfo.NewGonzoList.Length != 0 ) {
            foreach ( var gonzo in scanInfo.NewGonzoList ) {
              var gonzoLabelString = gonzo.LabelString;
              // Gonzos follow the same two passes, but the label marker is "(Main)".
              if ( gonzo.IsMainESP == true || gonzoLabelString.Contains( "(Main)" ) ) {
                defaultMainDevice = gonzo;
                break;
              }
            }
            if ( defaultMainDevice == null ) {
              ESPCreatorInfo creatorInfo = null;
              foreach ( var gonzo in scanInfo.NewGonzoList ) {
                try {
                  gonzo.Connect();
                  creatorInfo = gonzo.ReceiveCreatorInfo();
                }
                catch ( Exception e ) {
                  ApplicationLog.Error( e );
                }
                gonzo.Disconnect();

                if ( creatorInfo != null && creatorInfo.IsMainESP ) {
                  defaultMainDevice = gonzo;
                  break;
                }
              }
            }

            //In case it's still possible that defaultDevice could be null, assume mainDefalutDevice is Gonzo0                        
            defaultMainDevice = defaultMainDevice ?? scanInfo.NewGonzoList[0];
          }

          // selectedIndex is the position of the default main device in the address-sorted copy,
          // found by reference. For example, if the main device sorts third of three, the dialog
          // preselects index 2; if it is not found, the index stays 0.
          var tempDevices = devices.ToArray();
          Array.Sort( tempDevices, Comparators.ESPAddress );
          if ( tempDevices.Length != 0 ) {
            for ( int i = 0; i < tempDevices.Length; i++ ) {
              if ( ReferenceEquals( tempDevices[i], defaultMainDevice ) ) {
                selectedIndex = i;
                break;
              }
            }
          }

          if ( ProgressBarWindow != null ) {
            // finish the progress bar before showing the select ESP dialog
            ProgressBarWindow.SetValue( 100 );
            ProgressBarWindow.TopMost = false;
            // The existing note gives the reason for the short pause, made after TopMost is
            // cleared and before a dialog is shown.
            Thread.Sleep( 100 ); //WA. system needs time to finish topmost set to false.
          }

          // No selection dialog appears in monitor mode or when every device is a PowerShare X;
          // the default main device is used instead.
          if ( IsMonitorMode || devices.All( x => x.IsPowerShareX ) ) {
            targetESP = defaultMainDevice;
          }
          else {
            SelectESPDialog selectESPDlg = new( tempDevices, false, selectedIndex );
            selectESPDlg.Text = "Select Device for ProjectFile Download";
            // PSX devices cannot be chosen here as the download target.
            selectESPDlg.CanSelectPSXDevices = false;

            var result = selectESPDlg.ShowDialog( this );

            Refresh();

            // Cancelling the selection ends the call without a download but still reports success
            // true.
            if ( result == DialogResult.Cancel ) {
              CloseProgressBarWindow();
              onComplete.Invoke( /* success */ true, scanInfo );
              return;
            }

            var selectedESPs = selectESPDlg.GetESPList( true );
            // If nothing is selected, targetESP keeps the first-ESP or first-Gonzo default from
            // above.
            if ( selectedESPs.Count() > 0 ) {
              targetESP = selectedESPs[0];
            }
          }
        }
        // The progress window is closed before the download starts or the result is reported.
        CloseProgressBarWindow();
        //------------------------------------------------------------------

        if ( targetESP == null ) {
          onComplete.Invoke( /* success */ true, scanInfo );
        }
        else {// download your project to our device
          // onComplete is passed to GoDownload instead of being invoked here.
          GoDownload( targetESP, scanInfo, projectAddresses, onComplete );
        }
      }
      finally {
        RemoveIsGoingOnlineFlagInstance( isGoingOnlineFlagKey );
      }
    }
    #endregion

    #region CheckForUnsavedChangesDelegate Declarations
    public delegate void CheckForUnsavedChangesDelegate( object sender, EventArgs args );
    #endregion

    #region PSXProxyType Enumeration
    /// <summary>
    /// The declaration order fixes each member's underlying value, starting at 0 with Line.
    /// </summary>
    public enum WireStyleType
    {
      Line,
      OrthogonalRoundedLineWithJumpOvers,
      OrthogonalRoundedLine,
      OrthogonalLine,
      Bezier
    }

    public enum PSXProxyType
    {
      Both,
      PCProxyOnly,
      DeviceProxyOnly
    }
    #endregion PSXProxyType Enumeration

    private delegate bool LastDeviceDisconnected();

    #region Commands
    /// <summary>
    /// The members have no explicit values, so each one's number depends on its position; inserting
    /// a member shifts every later member's value.
    /// </summary>
    public enum CommandType
    {
      UNKNOWN,

      DUMMY,

      SEPARETOR,

      ZOOM_BOX,

      DANTE_DOMAIN_SELECTION_LABEL,
      DANTE_DOMAIN_SELECTION_BOX,

      FILE,
      FILE_NEW,
      FILE_OPEN,
      FILE_OPEN_MODEL,
      FILE_SAVE,
      FILE_SAVE_AS,
      FILE_EXPORT,
      FILE_IMPORT_SPEAKER_PRESETS,
      FILE_PROJECT_INFOMATION,
      FILE_PAGE_SETUP,
      FILE_PRINT_PREVIEW,
      FILE_PRINT,
      FILE_RECOVER,
      FILE_RECENT_FILES,
      FILE_EXIT,

      EDIT,
      EDIT_CUT,
      EDIT_COPY,
      EDIT_PASTE,
      EDIT_DUPLICATE,
      EDIT_COPY_PARAMETERS,
      EDIT_PASTE_PARAMETERS,
      EDIT_DELETE,
      EDIT_SELECT_ALL,
      EDIT_UNDO,
      EDIT_REDO,
      EDIT_BRING_FRONT,
      EDIT_SEND_BACK,
      EDIT_ALIGN_LEFT_SIDES,
      EDIT_ALIGN_HORIZONTAL_CENTERS,
      EDIT_ALIGN_RIGHT_SIDES,
      EDIT_ALIGN_TOPS,
      EDIT_ALIGN_VERTICAL_CENTERS,
      EDIT_ALIGN_BOTTOMS,

      VIEW,
      VIEW_ZOOM_IN,
      VIEW_ZOOM_OUT,
      VIEW_ZOOM_NORMAL,
      VIEW_ZOOM_TO_FIT,
      VIEW_SHOW_GRID,
      VIEW_SHOW_CROSS,
      VIEW_HIDDEN_WIRES,
      VIEW_HIDDEN_WIRES_AUDIO,
      VIEW_HIDDEN_WIRES_LOGIC,
      VIEW_HIDE_LOGIC,
      VIEW_HIDE_LOGIC_SP,
      VIEW_HIDE_LOGIC_IO,
      VIEW_MONITOR_PANELS,
      VIEW_AUTOTILE_MONITOR_PANEL_TOGGLE,
      VIEW_COLLAPSED_MONITOR_PANEL_TOGGLE,
      VIEW_DANTE_DOMAINS,
      VIEW_WIRESTYLE_LINE,
      VIEW_WIRESTYLE_ORTHOGONAL,
      VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE_WITH_JUMPOVERS,
      VIEW_WIRESTYLE_ORTHOGONAL_ROUNDEDLINE,
      VIEW_WIRESTYLE_ORTHOGONAL_LINE,
      VIEW_WIRESTYLE_BEZIER,
      VIEW_WIRE_COLORS,
      VIEW_OVERVIEW,

      TOOLS,
      TOOLS_SET_TEMPERATURE,
      TOOLS_SET_MAIN_ESP,
      TOOLS_DSP_RESOURCES,
      TOOLS_TOGGLE_STANDBY,
      TOOLS_SET_NETWORK_ADDRESS,
      TOOLS_SET_FILE_PASSWORD,
      TOOLS_GO_ONLINE,
      TOOLS_GO_OFFLINE,
      TOOLS_SCAN,
      TOOLS_MUTE,
      TOOLS_MUTE_ON,
      TOOLS_MUTE_OFF,
      TOOLS_TOGGLE_REALTIME_EQ,

      SYSTEM,
      SYSTEM_UPDATE_EQFILE,
      SYSTEM_UPDATE_FIRMWARE,
      SYSTEM_HOST_NIC_SETUP,
      SYSTEM_NETWORK_SETUP,
      SYSTEM_TOGGLE_ENABLE_ENDPOINT_CONTROL,
      SYSTEM_TOGGLE_DANTE_ENABLE,
      SYSTEM_TOGGLE_ENDPOINT_ASSOCIATION,
      SYSTEM_TOGGLE_DYNAMIC_ROUTING_ENABLE,
      SYSTEM_DANTE_DOMAIN_CONFIGURATION,
      SYSTEM_ADVANCED_NETWORKING_MODE,
      SYSTEM_TOGGLE_REMOTE_MODE,
      SYSTEM_REMOTE_NETWORK_CONNECTION,
      SYSTEM_DANTE_CARD_PROPERTIES,
      SYSTEM_DANTE_ENDPOINTS,
      SYSTEM_STORE_DANTE_SUBSCRIPTIONS,
      SYSTEM_RETRIEVE_SAVED_DESIGN,
      SYSTEM_SAVE_RETRIEVED_DESIGN_TO_FILE,
      SYSTEM_PROJECTFILE_UPLOAD,

      WINDOW,
      WINDOW_DEVICE_LIST,
      WINDOW_PROJECT_DIRECTORY,
      WINDOW_PROPERTY,
      WINDOW_PARAMETERSETS,
      WINDOW_GROUPS,
      WINDOW_RCGROUPS,
      WINDOW_TIMERS,
      WINDOW_DANTE_DOMAIN_OVERVIEW,
      WINDOW_DEVICE_STATUS,
      WINDOW_PANELLISTS,
      WINDOW_HIDE_ALL,
      WINDOW_LOAD_TO_DEFAULT,
      WINDOW_SAVE_TO_DEFAULT,

      LABELS_NEXTMODE,

      HELP,
      HELP_TOPICS,
      HELP_FEEDBACK,
      HELP_ADDENDUM,
      HELP_ABOUT,

      TEXT_NOTE,
      DEBUG_CRASH,

      TOOLS_LABEL_PROPAGATION_SEPARETOR,
      TOOLS_LABEL_PROPAGATION,
      TOOLS_LABEL_PROPAGATION_OFF,
      TOOLS_ALL_DOWNSTREAM_SIGNALS,
      TOOLS_ALL_UPSTREAM_SIGNALS,
      TOOLS_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS,
      TOOLS_FIRST_DOWNSTREAM_SIGNALS,
      TOOLS_FIRST_UPSTREAM_SIGNALS,
      LABEL_PROPAGATION_DIRECTION_BOX,
      TOOLS_MASS_PROPAGATION,
      VIEW_SHOW_LABELS_ON_SINGLE_CHANNEL_BLOCKS_SEPARETOR,
      VIEW_SHOW_LABELS_ON_SINGLE_CHANNEL_BLOCKS,
      TOOLS_CPU_RESOURCES,
      TOOLS_TOGGLE_RUN_PSXPROXY,
      TOOLS_TOGGLE_RUN_WITHOUT_PSXPROXY
    }
    #endregion Commands

    #region ReceiveMessageDelegates

    /// <summary>
    /// Returns a string instead of a DialogResult. The dialog it shows can have an optional middle
    /// button, and each of the three buttons has its own text and tooltip.
    /// </summary>
    private delegate string ShowDeviceCommunicationErrorDlgDelegate( string deviceName, string description, string question, string leftButtonText, string rightButtonText, bool showMiddleButton, string middleButtonText, string leftButtonToolTip, string rightButtonToolTip, string middleButtonToolTip );


    private delegate void ReceiveDeathDelegate( NetworkNode device, bool showWarning );
    private delegate void ReceiveLevelInfoDelegate( NetworkNode fromDSP, DateTime timeStamp, int interval, int index );
    private delegate void ReceiveNetworkMessageDelegate( string message );
    private delegate void ReceiveUSBMessageDelegate( uint code );

    #endregion

    #region show dialog delegates

    private delegate DialogResult ShowNetlistSendErrorDialogDelegate( string espTitle, string ipAddress, int port, string message, MessageBoxButtons buttons );
    private delegate DialogResult ShowPlacedIntoStandbyDialogDelegate( string message, string caption );
    #endregion

    #region SpeedUnitsChangedDelegate Declaration
    public delegate void SpeedUnitsChangedDelegate( string units );
    #endregion SpeedUnitsChangedDelegate Declaration

    #region TemperatureUnitsChangedDelegate Declaration
    public delegate void TemperatureUnitsChangedDelegate( char units );
    #endregion TemperatureUnitsChangedDelegate Declaration

    #region GoUploadAsyncCallback Declaration
    public delegate void GoUploadAsyncCallback( Norvivex.Creator.Net.ScanInfo scanInfo );
    #endregion GoUploadAsyncCallback Declaration
  }
}
