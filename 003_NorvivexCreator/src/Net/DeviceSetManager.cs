/*
 * DeviceSetManager keeps one device set per device class, keyed by that class's Type. It sends
 * each scan, error, enumeration and cleanup request either to every registered set or to the one
 * set whose associated types include a given Define.DeviceTypes value. Per-set answers are
 * combined with Any, All or Sum, and the network scan stops at the first set that reports failure.
 * GonzoConfigInfo is a base that records the network node owning a configuration entry.
 * PSXAutorunManager uses dialogs to decide whether an existing autorun file is kept, rewritten
 * from the current project or deleted before settings are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net
{
  public class DeviceSetManager
  {
    #region Initialization

    /// <summary>
    /// Keyed by the device class; registering a second set for the same class overwrites the first
    /// through the indexer assignment.
    /// </summary>
    readonly Dictionary<Type, IDeviceSet> _devices = new Dictionary<Type, IDeviceSet>();

    public void RegisterDeviceType<T>(DeviceSet<T> set) where T : VersionedNetworkDevice
    {
      _devices[typeof(T)] = set;
    }

    #endregion

    #region Query

    /// <summary>
    /// Linear search over all sets; if several sets claim the same type, the first in dictionary
    /// enumeration order wins, and null means no set handles it, which the callers below turn into
    /// false.
    /// </summary>
    IDeviceSet GetByType(Define.DeviceTypes type)
    {
      return _devices.Values.Where(x => x.AssociatedTypes.Contains(type)).FirstOrDefault();
    }

    public DeviceSet<T> Get<T>() where T : VersionedNetworkDevice
    {
      IDeviceSet ds;
      // Null results both when no set is registered for T and when the registered set is not a
      // DeviceSet<T>.
      return !_devices.TryGetValue(typeof(T), out ds) ? null : (ds as DeviceSet<T>);
    }

    public bool HasMatchedDevices()
    {
      return _devices.Values.Any(x => x.HasMatched);
    }
    public bool HasNewDevices()
    {
      return _devices.Values.Any(x => x.HasNew);
    }
    /// <summary>
    /// All over an empty dictionary is true, so with no registered sets going online is allowed.
    /// </summary>
    public bool CanGoOnline { get { return _devices.Values.All(x => x.CanGoOnline); } }

    public int GetErrorCount(bool fromGoOnline) {
      // Adds the per-set counts; for example, sets reporting 2 and 3 errors give 5.
      return _devices.Values.Sum(x => x.GetErrorCount(fromGoOnline));
    }

    #endregion

    #region Enumeration

    public IEnumerable<T> GetMatched<T>() where T : VersionedNetworkDevice
    {
      // OfType narrows the mixed matched devices of every set down to T, so T may be a base type
      // spanning several sets.
      return _devices.Values.SelectMany(x => x.GenericMatched).OfType<T>();
    }
    public IEnumerable<T> GetNew<T>() where T : VersionedNetworkDevice
    {
      return _devices.Values.SelectMany(x => x.GenericNew).OfType<T>();
    }

    /// <summary>
    /// Lazily yields each set's matched collection as its own group rather than one flattened list.
    /// </summary>
    public IEnumerable<IEnumerable<VersionedNetworkDevice>> EnumerableMatchedSet()
    {
      foreach (var value in _devices.Values)
      {
        yield return value.GenericMatched;
      }
    }

    #endregion

    #region Set Operations

    public bool AddNetworkDevice(VersionedNetworkDevice device, bool fromGoOnline, bool notNew)
    {
      IDeviceSet set = GetByType(device.DeviceType);
      // Short-circuits to false when no set handles the device's type; otherwise the set's own
      // answer is returned.
      return set != null && set.AddNetworkDevice(device, fromGoOnline, notNew);
    }

    public void ForRemoteRemoveAllButProjectAddresses(string[] projectAddresses)
    {
      foreach (var set in _devices.Values)
      {
        set.FilterUnmatched(projectAddresses);
      }
    }

    public void OnOverlayDownload()
    {
      foreach (var set in _devices.Values)
      {
        set.OnOverlayDownload();
      }
    }

    public void NewErrorMessages(VersionedNetworkDevice.ErrorMessageBuilderDelegate errorBuilder, List<string> output, ref int warningCount)
    {
      // Each new device across all sets adds exactly one message line, and the builder may raise
      // warningCount through the ref.
      foreach (VersionedNetworkDevice device in _devices.Values.SelectMany(y => y.GenericNew))
      {
        output.Add(errorBuilder(ref warningCount, device));
      }
    }
    public void UnmatchedErrorMessages(VersionedNetworkDevice.ErrorMessageBuilderDelegate errorBuilder, List<string> output, ref int warningCount)
    {
      foreach (var device in _devices.Values.SelectMany(y => y.GenericUnmatched))
      {
        // Unmatched devices write their own messages through GetGoOnlineError, so one device may
        // add none or several lines.
        device.GetGoOnlineError(errorBuilder, output, ref warningCount);
      }
    }
    public void OtherErrorMessages(List<string> output, ref int warningCount)
    {
      foreach(var set in _devices.Values) {
        set.OtherErrorMessages(output, ref warningCount);
      }
    }

    #endregion

    #region Manipulation

    public void RemoveUnmatched()
    {
      foreach (var set in _devices.Values)
      {
        set.RemoveUnmatched();
      }
    }

    public void RemoveMatched<T>(T device) where T : VersionedNetworkDevice
    {
      IDeviceSet set;
      // The lookup uses the static type T, not the runtime type of device, so a call typed as a
      // base class misses a set registered for the derived class and does nothing.
      if (!_devices.TryGetValue(typeof(T), out set)) return;
      set.RemoveMatched(device);
    }

    #endregion

    #region Create From Currently Empty Config

    public bool CreateConfigSwDevicesMatchingHWdevices(bool fromGoOnline, bool fullScan, ScanInfo scanInfo, ScanResult newHardware, int projectMask)
    {
      // Same as the overload below with isReconnect set to false.
      return CreateConfigSwDevicesMatchingHWdevices(fromGoOnline, fullScan, scanInfo, newHardware, projectMask, false);
    }

    public bool CreateConfigSwDevicesMatchingHWdevices(bool fromGoOnline, bool fullScan, ScanInfo scanInfo, ScanResult newHardware, int projectMask, bool isReconnect)
    {
      IDeviceSet set = GetByType(newHardware.DeviceType);
      if (set == null) return false;
      return set.CreateConfigSwDevicesMatchingHWdevices(fromGoOnline, fullScan, scanInfo, newHardware, projectMask, isReconnect);
    }

    #endregion

    #region Create From Excludes/Only Options

    public delegate void InternalAppScanNetworkDelegate(VersionedNetworkDevice device, int projectMask, ScanResult newHardware);

    public bool InternalAppScanNetwork(ScanResult newHardware, int projectMask, InternalAppScanNetworkDelegate initializeNetworkDevice)
    {
      IDeviceSet set = GetByType(newHardware.DeviceType);
      // MakeNew is tried only when a set handles the type; a missing set or a null new device both
      // return false without calling the callback.
      var sw = set == null ? null : set.MakeNew(newHardware);
      if (sw == null) return false;
      initializeNetworkDevice(sw, projectMask, newHardware);
      return true;
    }

    #endregion

    #region Non-Go-Online Device Scans

    public bool ScanNetwork(ScanInfo scanInfo, Action<string> logMessage)
    {
      foreach(var set in _devices.Values) {
        // Stops at the first set that returns false, leaving later sets unscanned.
        if (!set.ScanNetwork(scanInfo, logMessage)) return false;
      }
      return true;
    }

    #endregion

    #region Reconnect

    public void TryOrphanUnmatchedDevices()
    {
      foreach (var set in _devices.Values)
      {
        set.TryOrphanUnmatchedDevices();
      }
    }

    #endregion

    #region Unmatched Un-nesting and Resolution

    public bool ResolveUnmatched(Define.DeviceTypes type, ScanResult result)
    {
      IDeviceSet set = GetByType(type);
      return set != null && set.ResolveUnmatched(result);
    }

    #endregion

    #region PSXProxy

    public void SetIsOnNetwork(bool value)
    {
      // Only matched devices implementing IIsnOnNetwork receive the flag; all others are skipped.
      foreach (var device in _devices.Values.SelectMany(x => x.GenericMatched).OfType<ScanInfoController.IIsnOnNetwork>())
      {
        device.IsOnNetwork = value;
      }
    }

    #endregion

    #region Loading Project Configuration from Global

    /// <summary>
    /// Make all devices unmatched - used when loading abstract nodes from the GLOBAL section.
    /// </summary>
    public void SetUnmatchedFromGlobalAbstract()
    {
      foreach (var set in _devices.Values)
      {
        set.SetUnmatchedFromGlobalAbstract();
      }
    }

    #endregion
  }

  public abstract class GonzoConfigInfo
  {
    /// <summary>
    /// Only derived classes can set the owner; the parameterless constructor leaves it null.
    /// </summary>
    public NetworkNode OwnerDSP { get; protected set; }

    public GonzoConfigInfo() { }

    public GonzoConfigInfo(NetworkNode ownerDSP)
    {
      OwnerDSP = ownerDSP;
    }
  }

  public class PSXAutorunManager
  {
    /// <summary>
    /// Static initializers run in textual order, so AUTORUN_PATH is built from the folder value at
    /// type initialization; reassigning the folder later does not change it.
    /// </summary>
    public static string AUTORUN_FOLDER_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Norvivex Professional", "ControlSpace");
    public static string AUTORUN_PATH = System.IO.Path.Combine(AUTORUN_FOLDER_PATH, "autorun");

    public bool ExistsAutorunFile()
    {
      return System.IO.File.Exists(AUTORUN_PATH);
    }

    /// <summary>
    /// Gets whether to write PSX Proxy application settings.
    /// </summary>
    /// <returns>
    /// true: write settings, application can continue
    /// false: do not write setting, application is likely to be closed
    /// </returns>
    public bool HandleAutorunSetting(System.Windows.Forms.IWin32Window owner)
    {
      // not required if there is no network node in the project
      if (IDEForm.Instance.GetAbstractNodes<NetworkNode>().Count() <= 0)
      {
        return true;
      }

      // Deletes the existing autorun file when the project names an autorun file and that name
      // differs from the CSP file name recorded in the existing file; hasPrior below then reflects
      // whether a file survived.
      if (IDEForm.Instance.PSXProxyAutoRunFile != null && ExistsAutorunFile() && PSXAutorunFileManager.GetCspFileName() != IDEForm.Instance.PSXProxyAutoRunFile)
      {
        PSXAutorunFileManager.DeleteAutorunFile();
      }

      bool hasPrior = ExistsAutorunFile();
      // The four branches come from autorun mode combined with whether a prior file exists; false
      // means a dirty project or a dialog not closed with OK, and the caller must not write
      // settings.
      if (IDEForm.Instance.IsPSXProxyAutoRunMode)
      {
        if (hasPrior)
        {
          var priorCspFileName = PSXAutorunFileManager.GetCspFileName();

          var dlg = new PSXAutorunSaveDialog(true, priorCspFileName);
          var result = dlg.ShowDialog(owner);

          if (result == System.Windows.Forms.DialogResult.OK)
          {
            var selected = dlg.SelectedOption;

            switch (selected)
            {
              case PSXAutorunSaveDialog.AutorunOption.CurrentProject:
                // Netlists are written only from a saved project; a dirty project returns false so
                // the user can save first.
                if (IDEForm.Instance.DirtyFlag)
                {
                  System.Windows.Forms.MessageBox.Show(owner, "The current project configuration needs to be saved in a CSP file in order to launch PSXProxies with this configuration on the next PC startup.", "PSXProxy Startup Settings", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                  return false;
                }
                PSXAutorunFileManager.SaveNetlists();
                break;
              case PSXAutorunSaveDialog.AutorunOption.CSPFile:
                // When the recorded CSP file name equals the current project's file name, netlists
                // are rewritten from the current project; otherwise the existing file is left as
                // it is.
                if (PSXAutorunFileManager.GetCspFileName().Equals(System.IO.Path.GetFileName(IDEForm.Instance.ProjectFileFullName)))
                {
                  // maybe a save as project file was done ago
                  PSXAutorunFileManager.SaveNetlists();
                }
                break;
              case PSXAutorunSaveDialog.AutorunOption.None:
                PSXAutorunFileManager.DeleteAutorunFile();
                break;
            }
          }

          // Any result other than OK, such as closing the dialog, returns false even if nothing
          // was changed.
          return (result == System.Windows.Forms.DialogResult.OK) ? true : false;
        }
        else
        {
          // With no prior file, declining this prompt still returns true, only without writing
          // netlists.
          if (System.Windows.Forms.MessageBox.Show(owner, "Do you want to start PSXProxy with the configuration of the project that you have worked with up to this point at the next PC startup?", "PSXProxy Startup Settings", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
          {
            if (IDEForm.Instance.DirtyFlag)
            {
              System.Windows.Forms.MessageBox.Show(owner, "The current project configuration needs to be saved in a CSP file in order to launch PSXProxies with this configuration on the next PC startup.", "PSXProxy Startup Settings", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
              return false;
            }
            PSXAutorunFileManager.SaveNetlists();
          }
          return true;
        }
      }
      else if (hasPrior)
      {
        var priorCspFileName = PSXAutorunFileManager.GetCspFileName();
        var dlg = new PSXAutorunSaveDialog(false, priorCspFileName);
        var result = dlg.ShowDialog(owner);
        if (result == System.Windows.Forms.DialogResult.OK)
        {
          var selected = dlg.SelectedOption;
          // Outside autorun mode the dialog can only delete the file; every other option keeps it.
          switch (selected)
          {
            case PSXAutorunSaveDialog.AutorunOption.None:
              PSXAutorunFileManager.DeleteAutorunFile();
              break;
          }
        }
        return (result == System.Windows.Forms.DialogResult.OK) ? true : false;
      }
      // Not in autorun mode and no prior file, so there is nothing to decide.
      return true;
    }
  }
}
