using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.LegoLib;
using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net
{
  /// <summary>
  /// Device set for ESP-family processors. Adds open DynamicEQ and SmartBass calibrations to the
  /// error count and gathers hardware, audio I/O, compatibility and Technic data for each matched
  /// unit during a scan.
  /// </summary>
  public class DeviceSetESP : DeviceSet<ESP>
  {
    public DeviceSetESP(float x, float y) : base(x, y)
    {
    }

    /// <summary>
    /// Each DynamicEQ or SmartBass node whose OwnerDSP is a matched ESP and whose calibration is
    /// not done adds one. Nodes on unmatched units are not counted. Example: two matched units, one
    /// with 2 open DynamicEQs and one with 1 open SmartBass, adds 3 to the base count.
    /// </summary>
    public override int GetErrorCount(bool fromGoOnline)
    {
      int count = 0;
      List<DynamicEQ> dynamicEQs = IDEForm.Instance.GetAbstractNodes<DynamicEQ>();
      foreach (ESP esp in Matched.BaseValues)
      {
        count += dynamicEQs.Count(deq => deq.OwnerDSP == esp && !deq.IsCalibrationDone);
      }
      List<SmartBass> smartBasses = IDEForm.Instance.GetAbstractNodes<SmartBass>();
      foreach (ESP esp in Matched.BaseValues)
      {
        count += smartBasses.Count(sb => sb.OwnerDSP == esp && !sb.IsCalibrationDone);
      }
      return base.GetErrorCount(fromGoOnline) + count;
    }

    #region Support Methods

    /// <summary>
    /// Static method which handles adding Technics.
    /// </summary>
    public static void AddEspTechnicInfo(bool fromGoOnline, ScanInfo scanInfo, ESP esp, ESPTechnicInfo[] technicInfoArray)
    {
      // A Technic already in the project is matched by owner and TechnicId and moved from
      // unmatched to matched. Otherwise a new one is created and placed. Either way its firmware
      // version is refreshed from the unit.
      foreach (ESPTechnicInfo technicInfo in technicInfoArray)
      {
        Technic targetTechnic = scanInfo.UnmatchedTechinicList.FirstOrDefault(technic => technic.OwnerDSP == esp && technicInfo.TechnicId == technic.TechnicID);
        if (targetTechnic == null)
        {
          targetTechnic = IDEForm.Instance.CreateTechnic();
          targetTechnic.TechnicID = technicInfo.TechnicId;
          targetTechnic.OwnerDSP = esp;
          scanInfo.AddNewTechnic(targetTechnic);
          // Placement and graph insertion happen only for newly created Technics, so existing ones
          // keep their location.
          IsAddEspTechnicInfo(fromGoOnline, scanInfo, targetTechnic);
        }
        else
        {
          scanInfo.RemoveUnmatchedTechnic(targetTechnic);
          scanInfo.AddMatchedTechnic(targetTechnic);
        }

        targetTechnic.FirmVersion = technicInfo.FirmVersion;
        // Runs for both matched and new Technics. A link is added only when the ESP reports no
        // existing association for this TechnicID.
        IsAddEspTechicInfoUI(fromGoOnline, scanInfo, esp, targetTechnic);
      }
    }

    /// <summary>
    /// Types handled by this set.
    /// </summary>
    private static readonly Define.DeviceTypes[] _supported =
    {
      Define.DeviceTypes.ESP,
      Define.DeviceTypes.ESP00,
      Define.DeviceTypes.ESP88F,
      Define.DeviceTypes.ES88FA,
      Define.DeviceTypes.E88FAD,
      Define.DeviceTypes.ESP124,
      Define.DeviceTypes.ES124A,
      Define.DeviceTypes.E124AD,
      Define.DeviceTypes.ESP160,
      Define.DeviceTypes.ESP412,
      Define.DeviceTypes.CSP124,
      Define.DeviceTypes.CSP428,
      Define.DeviceTypes.INF128,
      Define.DeviceTypes.IN440C,
      Define.DeviceTypes.IN12AE,
      Define.DeviceTypes.IN1280,
    };
    /// <summary>
    /// Each new Technic takes the shared next location, then moves it right by its own width plus
    /// 10. Example: width 80 at X=100 places it at 100 and sets the next X to 190.
    /// </summary>
    private static void IsAddEspTechnicInfo(bool fromGoOnline, ScanInfo scanInfo, Technic targetTechnic)
    {
      targetTechnic.Location = ScanInfoController.TechnicNextLocation;
      ScanInfoController.TechnicNextLocation.X += targetTechnic.Width + 10;
      // During go-online the Technic is only positioned. It is added to the document and the
      // matched list only on a full scan.
      if (!fromGoOnline)
      {
        IDEForm.Instance.ProjectView.GraphDoc.Add(targetTechnic);
        scanInfo.AddMatchedTechnic(targetTechnic);
      }
    }

    private static void IsAddEspTechicInfoUI(bool fromGoOnline, ScanInfo scanInfo, ESP esp, Technic targetTechnic)
    {
      if (!fromGoOnline)
      {
        // The indexer result is cast straight to bool, so a null or non-bool value for this key
        // throws.
        if (!(bool)esp["technicID" + targetTechnic.TechnicID])
        {
          //Graphically associate the Technic with the DSP via Graph link
          GraphLink newLink = new GraphLink();
          newLink.FromPort = targetTechnic.ESPPort;
          newLink.ToPort = esp.TechnicPort;
          IDEForm.Instance.ProjectView.GraphDoc.Add(newLink);
          scanInfo.AddNewGraphLink(newLink);
        }
      }
    }

    /// <summary>
    /// Edition number passed to CreateESP: 0 for ESP/ESP00, 1 for the listed ESP/CSP variants, 3
    /// for the Inferno processors, and -1 for everything else.
    /// </summary>
    private static int ESPTypeNumber(Define.DeviceTypes deviceType)
    {
      switch (deviceType)
      {
        case Define.DeviceTypes.ESP:
        case Define.DeviceTypes.ESP00:
          return 0;
        case Define.DeviceTypes.ESP88F:
        case Define.DeviceTypes.ESP412:
        case Define.DeviceTypes.ESP124:
        case Define.DeviceTypes.ESP160:
        case Define.DeviceTypes.CSP124:
        case Define.DeviceTypes.CSP428:
        case Define.DeviceTypes.ES88FA:
        case Define.DeviceTypes.E88FAD:
        case Define.DeviceTypes.ES124A:
        case Define.DeviceTypes.E124AD:
          return 1;
        case Define.DeviceTypes.INF128:
        case Define.DeviceTypes.IN440C:
        case Define.DeviceTypes.IN12AE:
        case Define.DeviceTypes.IN1280:
          return 3;
        default:
          return -1;
      }
    }

    #endregion

    #region Overrides of Device<ESP>

    /// <summary>
    /// Reads each matched unit's hardware, creator, audio I/O, compatibility and Technic info and
    /// reconciles it with the project. Units that fail or are ignored go to failedEspList. Returns
    /// the updated progress value.
    /// </summary>
    internal int CreateListOfEspFailedCommunicate(bool fromGoOnline, ScanInfo scanInfo, int increment, int nextIncrement, ICollection<ESP> failedEspList)
    {
      // The progress budget is split evenly across ESPs and matched Gonzo items. When there are
      // none, increment is left unchanged so there is no division by zero.
      int count = Matched.ValuesCount + scanInfo.MatchedGonzoListCount();
      if (count > 0) increment = increment / count;
      foreach (ESP esp in Matched.Values)
      {
        nextIncrement = IDEForm.Instance.UpdateProgressBar(increment, nextIncrement, "Scan ESP Device", fromGoOnline);

        // Prevent participation of devices with duplicated addresses.
        if (scanInfo.IsDuplicatedAddress(esp.IPAddress))
        {
          // Duplicate-address units are never queried. Only new ones are reported as failed.
          if (scanInfo.IsNewESP(esp)) failedEspList.Add(esp);
          continue;
        }

        // Can we communicate with the unit to get the audio information we need to match the
        // configuration file settings.
        ESPHardwareInfo hardwareInfo = null;
        ESPCreatorInfo creatorInfo = null;
        ESPAudioIOInfo audioInfo = null;
        ESPCompatibilityInfo compatInfo = null;
        ESPTechnicInfo[] technicInfoArray = null;
        bool skipDevice = false;

        // Repeats the whole read sequence until it succeeds, or until the user chooses anything
        // other than Retry.
        while (true)
        {
          try
          {
            esp.Connect();
            hardwareInfo = esp.ReceiveHardwareInfo();
            creatorInfo = esp.ReceiveCreatorInfo();
            // Audio I/O is read with the firmware version before the null check at line 182, so a
            // null hardwareInfo throws here and is handled by the catch.
            audioInfo = esp.GetAudioIOInfo(hardwareInfo.FirmVersion);

            // Keep a list of audio IO cards are outdate already.
            if (esp.OutOfDateIOCardVersions(audioInfo))
              scanInfo.AddOutOfDateAudioIOInfo(audioInfo);

            if (hardwareInfo != null && hardwareInfo.FirmVersion != null)
            {
              bool isInferno = esp.IsInferno();
              // Strips a leading "v" and parses the rest with the invariant culture. Example:
              // "v0.905" becomes 0.905, which is above 0.903, so compatibility info is requested
              // from the unit.
              double firmVersion = double.Parse(hardwareInfo.FirmVersion.Replace("v", ""), System.Globalization.CultureInfo.InvariantCulture);
              if (isInferno || firmVersion > 0.903)
              {
                compatInfo = esp.ReceiveESPCompatibilityInfo();
              }
              else
              {
                // Older non-Inferno firmware is not asked for compatibility info. A local object
                // is built from the application version and the parsed firmware version instead.
                compatInfo = new ESPCompatibilityInfo(0, esp, IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Version, firmVersion);
              }
              esp.NetworkType = compatInfo.NetworkType;
            }

            technicInfoArray = esp.ReceiveTechnicInfo();

            esp.Disconnect();
            break;
          }
          catch (Exception x)
          {
            ApplicationLog.Error(x);
            esp.Disconnect();
            DialogResult result;
            string res = IDEForm.Instance.ShowDeviceCommunicationErrorDlg(esp.LabelString,
                    string.Format("A communication error occurred while gathering device scan information from '{0}' (Type '{1}', IP Address {2}).", esp.LabelString, esp.TitleString, esp.IPAddress),
                    "", "Retry", "Ignore", false, "");
            // Only Retry and Ignore can come back from this dialog, so the Abort check below is
            // never true.
            if (res == "Retry")
              result = DialogResult.Retry;
            else
              result = DialogResult.Ignore;
            IDEForm.Instance.Refresh();

            if (result == DialogResult.Retry)
              continue;

            if (result == DialogResult.Abort || result == DialogResult.Ignore)
            {
              //NOTE: for projects created before v3.10, there is no object ESPGPITriggerDevice with redlineGPI being set... these
              //projects are always failing --> therefore, do not show this dialog, but add unit to "failedEspList" to automatically
              //create it as new unit. That's more user friendly at this point.
              if (esp.IsRedline() || esp.IsInferno())
              {
                // Redline or Inferno units count as failed only when they have no redlineGPI.
                // Others count as failed only if they are in the matched ESP list.
                if (esp.redlineGPI == null)
                  failedEspList.Add(esp);
              }
              else
              {
                // The unit is gone and we can't communicate with it anymore, cancel scanning.
                if (scanInfo.MatchedESPList.Any(listEsp => listEsp == esp))
                {
                  failedEspList.Add(esp);
                }
              }

              skipDevice = true;
              break;
            }
          }
        }
        if (skipDevice)
          continue;

        // Reached only after a successful read. Skipped units keep their previous hardware info.
        esp.SetHardwareInfo(hardwareInfo);

        if (creatorInfo != null && !fromGoOnline)
        {
          esp.IsMainESP = creatorInfo.IsMainESP;
          if (creatorInfo.ESPName != null)
          {
            // A creator-reported name overrides the label, except on a new Redline unit.
            if (!esp.IsNewRedline())
              esp.LabelString = creatorInfo.ESPName;
          }
        }

        // On a mismatch, a new unit takes the hardware's I/O layout. An existing project unit
        // keeps its own, and the difference is recorded as unmatched.
        if (!esp.IsMatchAudioInfo(audioInfo) || !esp.IsMatchAudioGPIOInfo(audioInfo))
        {
          if (scanInfo.IsNewESP(esp))
          {
            if (esp.expansionCardManager != null)
            {
              // Suppresses a download while the I/O is replaced. Stream nodes are reset to default
              // positions before GPIO is applied, because GPIO depends on the new I/O.
              esp.WithinTransaction = true; //To avoid download right after changing I/O
              esp.SetESPAudioIOInfo(audioInfo);
              esp.WithinTransaction = false;
              esp.ResetStreamNodeLocationsToDefault();
              esp.SetESPAudioGPIOInfo(audioInfo); //This needs to be done after the IO since this depends on the previous 
            }
            else
            {
              esp.SetESPAudioIOInfo(audioInfo);
              esp.SetESPAudioGPIOInfo(audioInfo);
            }
            if (esp.OutOfDateIOCardVersions(audioInfo))
              scanInfo.AddOutOfDateAudioIOInfo(audioInfo);
          }
          else
          {
            // The config file has an audio hardware configuration the we aren't able to match with a
            // unit on our network.
            scanInfo.AddUnmatchedAudioIOInfo(audioInfo);
          }
        }

        if (!esp.IsMatchedCompatibilityInfo(compatInfo))
        {
          // The config file has a compatibility info setting that doesn't match the actual unit's setting.
          scanInfo.AddUnmatchedCompatibilityInfo(compatInfo);
        }

        // Now that we have audio information we can construct the SrcProc and SinkProc kernel if necessary.
        esp.ConstructSPKernel();

        // Add event registrations for property change notifications
        esp.RegisterForMetaChanges();

        // Technics
        if (technicInfoArray != null)
        {
          AddEspTechnicInfo(fromGoOnline, scanInfo, esp, technicInfoArray);
        }
      }

      return nextIncrement;
    }

    /// <summary>
    /// Builds a project device for new hardware. Returns null if creation or initialization fails.
    /// bContinue comes from InitializeConfigSWDevice, or stays false when no device is created.
    /// </summary>
    protected override ESP CreateConfigSWDevice(ScanResult newHardware, int projectMask, out bool bContinue)
    {
      bContinue = false;
      int editionNum = ESPTypeNumber(newHardware.DeviceType);
      ESP configDevice = IDEForm.Instance.CreateESP(newHardware.DeviceType, editionNum);

      if (configDevice != null)
        return configDevice.InitializeConfigSWDevice(newHardware, projectMask, false, out bContinue) ? configDevice : null;
      return null;
    }
    protected override ESP CreateInstance(ScanResult newHardware)
    {
      return IDEForm.Instance.CreateESP(newHardware.DeviceType, ESPTypeNumber(newHardware.DeviceType));
    }
    protected override Define.DeviceTypes[] DeviceTypes
    {
      get { return _supported; }
    }
    /// <summary>
    /// Retry logic: numRetries starts at 0 and is never raised, so every failure shows the dialog.
    /// Ignore, like success, returns OK. Abort cancels the whole scan.
    /// </summary>
    protected override ScanNetworkDeviceResult ScanNetworkDevice(ESP device, ScanInfo scanInfo, Action<string> logMessage)
    {
      // Prevent participation of devices with duplicated addresses.
      if (scanInfo.IsDuplicatedAddress(device.IPAddress)) return ScanNetworkDeviceResult.OK;
      int numRetries = 0;
      while (true)
      {
        DialogResult result = DialogResult.None;
        try
        {
          // A false result from the device itself cancels the scan without showing the dialog.
          if (!device.InternalDeviceScanNetwork(scanInfo)) return ScanNetworkDeviceResult.Cancel;
        }
        catch (Exception x)
        {
          logMessage(x.ToString());
          device.Disconnect();
          if (numRetries > 1) { --numRetries; IDEForm.Instance.Refresh(); continue; }
          if (numRetries == 1)
          {
            IDEForm.Instance.Refresh();
            return ScanNetworkDeviceResult.Cancel;
          }
          if (numRetries == 0)
          {
            string res = IDEForm.Instance.ShowDeviceCommunicationErrorDlg(device.LabelString, string.Format("A communication error occurred while gathering device scan information from '{0}' (Type '{1}', IP Address {2}).", device.LabelString, device.TitleString, device.IPAddress), "Choose Abort to stop the scan process.\nChoose Retry to try again with this device.\nChoose Ignore to continue with other devices. If you choose Ignore some device information may not be available.", "Abort", "Ignore", true, "Retry");
            if (res == "Ignore")
              result = DialogResult.Ignore;
            else if (res == "Retry")
              result = DialogResult.Retry;
            else
              result = DialogResult.Abort;
          }

          IDEForm.Instance.Refresh();

          if (result == DialogResult.Retry) continue;
          if (result == DialogResult.Abort) return ScanNetworkDeviceResult.Cancel;
        }
        break;
      }
      return ScanNetworkDeviceResult.OK;
    }

    #endregion

  }
}
