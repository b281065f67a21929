using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Net.UDP;
using Northwoods.Go;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using WpfControlLibrary;
using Timer = System.Timers.Timer;
using Size = System.Windows.Size;

namespace Norvivex.Creator.Nodes
{
  /// <summary>
  /// Virtual BMW Node
  /// </summary>
  public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
  {
    /// <summary>
    /// Used to generate description "string"
    /// </summary>
    /// <param name="bmwConfiguration"></param>
    /// <param name="moduleIndex"></param>
    string GetPresetDataString(BmwConfiguration bmwConfiguration, int moduleIndex)
    {
      StringBuilder
      presetDataStringBuilder = new StringBuilder();

      // the first message is the module number
      presetDataStringBuilder.Append(DS_ModuleNumber + moduleIndex);

      // the second message is the module count
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_ModuleCount + bmwConfiguration.ModuleCount);
      presetDataStringBuilder.Append(':');

      // Colons are the field separator in the data string, so they are replaced in the timestamp
      // to keep it a single field. When StoredDateTime is null the tag is written with an empty
      // value.
      string dateTimeString = "";
      if (bmwConfiguration.StoredDateTime != null)
      {
        // replace the colons with carets (http://www.fileformat.info/info/unicode/char/5e/index.htm)
        dateTimeString = bmwConfiguration.StoredDateTime.ToString().Replace(':', '^');
      }
      presetDataStringBuilder.Append(DS_StoredDateTime + dateTimeString);

      // module 1 info
      presetDataStringBuilder.Append(':');
      //Send inverse direction with L- versions
      presetDataStringBuilder.Append(DS_ArrayControls + (InverseOrder ? "T" : "B"));
      presetDataStringBuilder.Append(':');
      // only for Emerald variants
      if (bmwConfiguration.BackupStrategy == BackupStrategyType.Force)
      {
        presetDataStringBuilder.Append(DS_InputSelection + (int)bmwConfiguration.InputSelectionForce);
      }
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_DanteInputGain + (int)bmwConfiguration.DanteInputGain);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_AnalogInputGain + (int)bmwConfiguration.AnalogInputGain);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_SpeakerEQ + (int)bmwConfiguration.SpeakerEQ);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_ArrayPitch + bmwConfiguration.ArrayPitch);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_BackupStrategy + (int)bmwConfiguration.BackupStrategy);
      // only for Emerald variants with signal presence backup strategy
      if (bmwConfiguration.BackupStrategy == BackupStrategyType.SignalPresence)
      {
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_InputSelectionSPPriorty1 + (int)bmwConfiguration.InputSelectionSPPriorty1);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_InputSelectionSPPriorty2 + (int)bmwConfiguration.InputSelectionSPPriorty2);
      }

      // Beam1 info
      presetDataStringBuilder.Append('|');
      presetDataStringBuilder.Append(DS_Beam1MainGain + bmwConfiguration.Beam1MainGain);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1MainDelay + bmwConfiguration.Beam1MainDelaySteps);
      presetDataStringBuilder.Append(':');
      // Booleans are written as 1 or 0, and a null nullable bool also gives 0.
      presetDataStringBuilder.Append(DS_Beam1ArrayEqBypass + (bmwConfiguration.Beam1ArrayEqBypass == true ? 1 : 0).ToString());
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1ArrayEqFrequency + bmwConfiguration.Beam1ArrayEqFrequency);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1ArrayEqGain + bmwConfiguration.Beam1ArrayEqGain);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1ArrayEqQ + bmwConfiguration.Beam1ArrayEqQ);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1Algorithm + bmwConfiguration.Beam1Algorithm);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1SteerAngle + bmwConfiguration.Beam1SteerAngle);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1SpreadAngle + bmwConfiguration.Beam1SpreadAngle);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1GainShade + (bmwConfiguration.Beam1GainShade == true ? 1 : 0).ToString());
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1TopThrowDistance + bmwConfiguration.Beam1TopThrowDistance);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1TopThrowPitch + bmwConfiguration.Beam1TopThrowPitch);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1BottomThrowDistance + bmwConfiguration.Beam1BottomThrowDistance);
      presetDataStringBuilder.Append(':');
      presetDataStringBuilder.Append(DS_Beam1BottomThrowPitch + bmwConfiguration.Beam1BottomThrowPitch);

      if (bmwConfiguration.BeamCount == 2)
      {
        // Beam2 info
        presetDataStringBuilder.Append('|');
        presetDataStringBuilder.Append(DS_Beam2MainGain + bmwConfiguration.Beam2MainGain);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2MainDelay + bmwConfiguration.Beam2MainDelaySteps);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2ArrayEqBypass + (bmwConfiguration.Beam2ArrayEqBypass == true ? 1 : 0).ToString());
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2ArrayEqFrequency + bmwConfiguration.Beam2ArrayEqFrequency);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2ArrayEqGain + bmwConfiguration.Beam2ArrayEqGain);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2ArrayEqQ + bmwConfiguration.Beam2ArrayEqQ);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2Algorithm + bmwConfiguration.Beam2Algorithm);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2SteerAngle + bmwConfiguration.Beam2SteerAngle);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2SpreadAngle + bmwConfiguration.Beam2SpreadAngle);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2GainShade + (bmwConfiguration.Beam2GainShade == true ? 1 : 0).ToString());
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2TopThrowDistance + bmwConfiguration.Beam2TopThrowDistance);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2TopThrowPitch + bmwConfiguration.Beam2TopThrowPitch);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2BottomThrowDistance + bmwConfiguration.Beam2BottomThrowDistance);
        presetDataStringBuilder.Append(':');
        presetDataStringBuilder.Append(DS_Beam2BottomThrowPitch + bmwConfiguration.Beam2BottomThrowPitch);
      }

      // always last, since it has a field delimiter
      presetDataStringBuilder.Append(CommentsSeparator);
      presetDataStringBuilder.Append(bmwConfiguration.Comments);

      return presetDataStringBuilder.ToString();
    }

    /// <summary>
    /// SETUP:DSMOD? n preset - 89
    /// </summary>
    /// <param name="moduleIndex"></param>
    /// <param name="presetNumber"></param>
    public void Send_GetDataStringCommand(int moduleIndex, int presetNumber)
    {
      string command = String.Format(GetDataStringCommand, moduleIndex, presetNumber);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:SP? - 84
    /// </summary>
    public void Send_QueryInputModeCommand()
    {
      EnqueueBmwCommand(QueryInputModeCommand);
    }

    /// <summary>
    /// SETUP:STB? - 93
    /// </summary>
    public void Send_GetStandbyTimeCommand()
    {
      EnqueueBmwCommand(GetStandbyTimeCommand);
    }

    /// <summary>
    /// SETUP:SARR n m KKKK A... - 98
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    /// <param name="kValue"></param>
    /// <param name="value"></param>
    void Send_SetArrayEqValue(int beam, int index, ArrayEqK kValue, string value)
    {
      string command = String.Format(
          SetArrayEq,
          beam,
          index,
          (int)kValue,
          value);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:SARR n m 1 A - 98
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    /// <param name="frequency"></param>
    public void Send_SetArrayEqFrequency(int beam, int index, int frequency)
    {
      Send_SetArrayEqValue(beam, index, ArrayEqK.frequency, frequency.ToString());
    }

    /// <summary>
    /// SETUP:SARR n m 2 A - 98
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    /// <param name="qValue"></param>
    public void Send_SetArrayEqQ(int beam, int index, float qValue)
    {
      Send_SetArrayEqValue(beam, index, ArrayEqK.Q, qValue.ToString());
    }

    /// <summary>
    /// SETUP:SARR n m 3 A - 98
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    /// <param name="gain"></param>
    public void Send_SetArrayEqGain(int beam, int index, float gain)
    {
      Send_SetArrayEqValue(beam, index, ArrayEqK.gain, gain.ToString());
    }

    /// <summary>
    /// SETUP:SARR n m 4 A - 98
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    /// <param name="turnOn"></param>
    public void Send_SetArrayEqBypass(int beam, int index, bool turnOn)
    {
      Send_SetArrayEqValue(beam, index, ArrayEqK.bypass, turnOn ? "1" : "0");
    }

    /// <summary>
    /// SETUP:GARR n m K - 99
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    /// <param name="kValue"></param>
    void Send_GetArrayEqValue(int beam, int index, ArrayEqK kValue)
    {
      string command = String.Format(
          GetArrayEq,
          beam,
          index,
          (uint)kValue);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:GARR n m 1 - 99
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    public void Send_GetArrayEqFrequency(int beam, int index)
    {
      Send_GetArrayEqValue(beam, index, ArrayEqK.frequency);
    }

    /// <summary>
    /// SETUP:GARR n m 2 - 99
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    public void Send_GetArrayEqQ(int beam, int index)
    {
      Send_GetArrayEqValue(beam, index, ArrayEqK.Q);
    }

    /// <summary>
    /// SETUP:GARR n m 3 - 99
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    public void Send_GetArrayEqGain(int beam, int index)
    {
      Send_GetArrayEqValue(beam, index, ArrayEqK.gain);
    }

    /// <summary>
    /// SETUP:GARR n m 4 - 99
    /// </summary>
    /// <param name="beam"></param>
    /// <param name="index"></param>
    public void Send_GetArrayEqBypass(int beam, int index)
    {
      Send_GetArrayEqValue(beam, index, ArrayEqK.bypass);
    }
    /// <summary>
    /// SETUP:ID n A - 85
    /// </summary>
    /// <param name="index"></param>
    /// <param name="turnOn"></param>
    void Send_Identify(int index, bool turnOn)
    {
      string command = String.Format(IdentifyCommand, index, turnOn ? 1 : 0);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:FINDU n -90
    /// </summary>
    /// <param name="index"></param>
    void Send_FindUnit(int index)
    {
      string command = String.Format(FindUnitCommand, index);
      EnqueueBmwCommand(command);
    }


    /// <summary>
    /// Flag to remember the actual indentify setting
    /// </summary>
    public bool IdentifyActive { get; set; }

    /// <summary>
    /// RequestIdentify() - send ID command (SETUP:ID n A - 85)
    /// </summary>
    public void RequestIdentify()
    {
      // The second call sends to module 2 only when there are three modules, and the third to
      // module 3 whenever there are two or more. This follows the index mapping where a two-module
      // system uses modules 1 and 3.
      bool turnOn = IdentifyActive;
      Send_Identify(1, turnOn);
      if (ModuleCount >= 3)
        Send_Identify(2, turnOn);
      if (ModuleCount >= 2)
        Send_Identify(3, turnOn);
    }

    /// <summary>
    ///  SETUP:IG T X - 88
    /// </summary>
    /// <param name="type"></param>
    /// <param name="inputGain"></param>
    public void Send_InputGain(InputType type, string inputGain)
    {
      string command = String.Format(InputGainCommand, type.ToString(), inputGain);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// STORE:LOAD n - 103
    /// </summary>
    /// <param name="presetIndex"></param>
    void Send_LoadPreset(int presetIndex)
    {
      string command = String.Format(LoadPresetCommand, presetIndex);
      EnqueueBmwCommand(command);
    }


    /// <summary>
    /// STORE:LOAD n - 103
    /// </summary>
    /// <param name="presetIndex"></param>
    void Send_LoadPresetDirect(int presetIndex)
    {
      // Sent at once instead of being queued, so it is not ordered after commands already waiting
      // in the queue.
      string command = String.Format(LoadPresetCommand, presetIndex);
      SendBmwCommand(command, false);
    }

    /// <summary>
    /// Loads an emerald preset
    /// </summary>
    /// <param name="presetIndex"> The preset number, 1 based index </param>
    /// <param name="direct"> Whether to send the command directly (bypassing command queue) </param>
    /// <param name="send"> Whether to send the command at all </param>
    public void LoadPreset(int presetIndex, bool direct = false, bool send = true)
    {
      // The command is skipped only when online and send is false. When offline it is always sent,
      // even if send is false. The local preset state below is updated in all cases.
      if (!IDEForm.Instance.IsOnline || send)
      {
        if (direct)
          Send_LoadPresetDirect(presetIndex - 1);
        else
          Send_LoadPreset(presetIndex - 1);
      }

      SendUpdateLastLoadedPreset(presetIndex);

      // copy the preset values into the active configuration
      ActiveConfiguration.CopyPresetValues(BmwConfigurations[presetIndex]);

      // update the active preset number
      ActivePreset = presetIndex;

      this.InvalidateViews(); // this specific instance
    }

    /// <summary>
    /// Updates active configuration between saved and loaded presets
    /// </summary>
    /// <param name="presetIndex"></param>
    public void UpdateActiveConfiguration(int presetIndex)
    {
      BmwConfiguration bmwConfig = BmwConfigurations[presetIndex];
      ActivePreset = presetIndex;
      ActiveConfiguration.CopyPresetValues(bmwConfig);
    }

    /// <summary>
    ///SETUP:SP n i... - 96
    /// </summary>
    /// <param name="presetIndex"></param>
    void Send_SavePreset(int presetIndex)
    {
      string command = String.Format(SavePresetCommand, presetIndex, ModuleCount);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// Saves an emerald preset
    /// </summary>
    /// <param name="presetIndex"> The preset number, 1 based index </param>
    public void SavePreset(int presetIndex)
    {
      // Device order is: open the save for this preset, write each module's description, then send
      // the data string. The active configuration is copied into the stored preset before
      // SetDataString, so the string is built from the values just saved.
      Send_SavePreset(presetIndex - 1);

      for (int ii = 1; ii <= ModuleCount; ii++)
      {
        int moduleIndex = GetModuleIndexFromLoopIndex(ii);
        Send_SetDescriptionStringCommand(moduleIndex, presetIndex - 1, ActiveConfiguration.Name);
      }

      // update preset configuration with labels, routing, and AQ, all from the active configuration
      ActiveConfiguration.ModuleCount = ModuleCount;
      BmwConfigurations[presetIndex].CopyPresetValues(ActiveConfiguration);

      // send the preset string to all modules
      SetDataString(presetIndex - 1);

      // The load is queued only when offline; online the device already holds the saved preset as
      // current.
      if (!IDEForm.Instance.IsOnline)
      {
        // load the preset
        Send_LoadPreset(presetIndex - 1);
      }

      SendUpdateLastLoadedPreset(presetIndex);

      AutoSelectPowerOnPreset();
    }

    /// <summary>
    /// Resets an emerald preset
    /// </summary>
    /// <param name="presetIndex"> The preset number, 1 based index </param>
    public void ClearPreset(int presetIndex)
    {
      // The local slot is replaced with defaults before the device reset is queued, so the view
      // shows the cleared preset right away.
      BmwConfigurations[presetIndex] = new BmwConfiguration(presetIndex, this);

      // send the actual reset command
      Send_ResetPreset(presetIndex - 1);

      this.InvalidateViews(); // this specific instance
    }

    /// <summary>
    /// Send direct UDP command for firmware version, not queued
    /// </summary>
    public void SendQueryFwVerToBmw(int arrayIndex)
    {
      // Only module indexes 1 to 3 exist, and anything else returns without sending.
      if (arrayIndex < 1 || arrayIndex > 3)
      {
        return;
      }

      UdpCommunicator udpCommunicator = new UdpCommunicator();
      string command = String.Format(GetVersionCommand, arrayIndex);
      // This goes straight to the device over UDP, not through the command queue, so it can run
      // while queued traffic is pending. An empty or null reply leaves the version untouched.
      string response = udpCommunicator.SendMessage(DanteIpAddress, command, -1, "\r", NormalReplyDelay, 49494);
      if (!String.IsNullOrEmpty(response))
      {
        ParseVersion(response);
      }
    }

    /// <summary>
    /// SETUP:VER? m - 101
    /// </summary>
    public void GetFirmwareVersion()
    {
      // A count of 0 means the module count is not known yet, so only module 1 is queried.
      if (ModuleCount == 0)
        Send_GetVersion(1);
      else
      {
        for (int ii = 1; ii <= ModuleCount; ii++)
        {
          int moduleIndex = GetModuleIndexFromLoopIndex(ii);
          Send_GetVersion(moduleIndex);
        }
      }
    }

    /// <summary>
    /// SETUP:VER? m - 101
    /// </summary>
    /// <param name="arrayIndex"></param>
    void Send_GetVersion(int arrayIndex)
    {
      string command = String.Format(GetVersionCommand, arrayIndex);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:QUERY? m - 95
    /// </summary>
    /// <param name="arrayIndex"></param>
    void Send_Query(int arrayIndex)
    {
      string command = String.Format(QueryCommand, arrayIndex);
      EnqueueBmwCommand(command);
    }

    public void SendQueryInputGain()
    {
      Send_Query(1);
    }

    /// <summary>
    /// SETUP:FACTORY n - 91
    /// </summary>
    /// <param name="presetIndex"></param>
    void Send_ResetPreset(int presetIndex)
    {
      string command = String.Format(ResetPresetCommand, presetIndex);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:DEFAULTS - 87
    /// </summary>
    void Send_ResetToDefaults()
    {
      string command = ResetToDefaultsCommand;
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// Resets all of the presets to their default values
    /// </summary>
    public void ResetModulesToDefaults()
    {
      // grab the label of this module so we can display it in any dialog boxes
      string label = Convert.ToString(GetProperty("label").GetValue());

      if (System.Windows.Forms.MessageBox.Show
          ("Resetting to factory defaults.  All settings and preset\rinformation will be lost.  Do you want to continue?",
            $"{label} Reset to Defaults",
            System.Windows.Forms.MessageBoxButtons.OKCancel,
            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
        return;

      Send_ResetToDefaults();

      // unsubscribe from active configuration property changes as we will use it to set default values on all presets
      ActiveConfiguration.PropertyChanged -= ActiveConfiguration_PropertyChanged;

      // Slots 0 to 10 are rebuilt, covering slot 0 as well as presets 1 to 10.
      for (int ii = 0; ii <= 10; ii++)
      {
        BmwConfigurations[ii] = new BmwConfiguration(ii, this);
      }

      if (IsNetworkConnectionActive)
      {
        ActiveConfiguration.ModuleCount = ModuleCount;
        ActiveConfiguration.BeamCount = 2;

        ActiveConfiguration.Beam1Algorithm = BasicSteerSpread;
        ActiveConfiguration.Beam1ArrayEqBypass = false;

        ActiveConfiguration.Beam2Algorithm = BasicSteerSpread;
        ActiveConfiguration.Beam2ArrayEqBypass = false;
      }
      ActiveConfiguration.PropertyChanged += ActiveConfiguration_PropertyChanged;

      if (vm != null)
      {
        vm.ModelPropertyChanged("BmwConfigurations");
        vm.ModelPropertyChanged("ActiveConfiguration");
      }
      PowerOnPreset = 1;

      // Offline the module count is cleared; online it is kept and copied into the active
      // configuration above.
      if (IsNetworkConnectionActive == false)
      {
        ModuleCount = 0;
      }

      BottomStatusFooter = ActiveConfiguration.InputSelection == InputType.Analog ? "Analog" : "Dante";
      UpdateBottomStatus();

      this.InvalidateViews(); // this specific instance
    }

    /// <summary>
    /// SETUP:SETSERVER IPADDR N - 100
    /// </summary>
    /// <param name="ipAddressAndPort"></param>
    public void Send_SetAsyncIpAddress(string ipAddressAndPort)
    {
      string command = String.Format(SetAsyncIpAddressCommand, ipAddressAndPort);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:SETSERVER2 IPADDR N - 104
    /// </summary>
    /// <param name="ipAddressAndPort"></param>
    public void Send_SetAsyncIpAddress2(string ipAddressAndPort)
    {
      string command = String.Format(SetAsyncIpAddress2Command, ipAddressAndPort);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// SETUP:BOOT? m - 105
    /// </summary>
    public void GetBootVersion()
    {
      if (ModuleCount == 0)
        Send_GetBootVersion(1);
      else
      {
        for (int ii = 1; ii <= ModuleCount; ii++)
        {
          int moduleIndex = GetModuleIndexFromLoopIndex(ii);
          Send_GetBootVersion(moduleIndex);
        }
      }
    }
    /// <summary>
    /// SETUP:BOOT? m - 105
    /// </summary>
    /// <param name="arrayIndex"></param>
    void Send_GetBootVersion(int arrayIndex)
    {
      string command = String.Format(GetBootVersionCommand, arrayIndex);
      EnqueueBmwCommand(command);
    }


    /// <summary>
    /// Asks the BMW how many modules are present
    /// </summary>
    public void GetModuleCount()
    {
      Send_CheckArrayPresence();
    }

    /// <summary>
    /// SETUP:PRESENT? - 102
    /// </summary>
    void Send_CheckArrayPresence()
    {
      EnqueueBmwCommand(CheckArrayPresenceCommand);
    }

    /// <summary>
    /// Module 1 status property
    /// </summary>
    public ModuleStatus Module1Status
    {
      get { return module1Status; }
      set
      {
        if (module1Status != value)
        {
          module1Status = value;
        }
      }
    }

    /// <summary>
    /// Module 2 status property
    /// </summary>
    public ModuleStatus Module2Status
    {
      get { return module2Status; }
      set
      {
        if (module2Status != value)
        {
          module2Status = value;
        }
      }
    }

    /// <summary>
    /// Module 3 status property
    /// </summary>
    public ModuleStatus Module3Status
    {
      get { return module3Status; }
      set
      {
        if (module3Status != value)
        {
          module3Status = value;
        }
      }
    }

    /// <summary>
    /// Standby state property
    /// </summary>
    public bool Standby
    {
      get { return Convert.ToBoolean(GetProperty("standbyState").GetValue()); }
      set
      {
        if (Standby != value)
        {
          GetProperty("standbyState").SetValue(value);
          if (vm != null)
            vm.ModelPropertyChanged("Standby");
        }
      }
    }

    /// <summary>
    /// SETUP:SSTB n - 106
    /// </summary>
    /// <param name="standby"></param>
    public void Send_SetStandbyState(bool standby)
    {
      // The standby command carries NOW to enter standby and WAKE to leave it, the same tokens the
      // device sends back in STANDBY notifications.
      string command = String.Format(SetStandbyTime, standby ? "NOW" : "WAKE");
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// STATUS n T - 97
    /// </summary>
    /// <param name="arrayIndex"></param>
    /// <param name="type"></param>
    void Send_GetStatus(int arrayIndex, StatusType type)
    {
      string command = String.Format(GetStatusCommand, arrayIndex, (int)type);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// This function returns the correct module index
    /// based upon the loop index and the amount of modules.
    /// This is needed since L- models use the centerline of a three
    /// module system as module #3.  This is confusing when
    /// looping from 1 to amount of modules because it would loop
    /// from 1 to 2 for 2 module systems.
    /// </summary>
    /// <param name="loopIndex">Index in loop (1 to numberOfModules)</param>
    /// <param name="numberOfModules">Amount of modules in system</param>
    /// <returns>Correct index of module</returns>
    public int GetModuleIndexFromLoopIndex(int loopIndex, int numberOfModules)
    {
      // With two modules the second physical module is addressed as 3. For example, loop indexes 1
      // and 2 map to modules 1 and 3, while with one or three modules the indexes pass through
      // unchanged.
      if (numberOfModules == 2 && loopIndex == 2)
        return 3;
      return loopIndex;
    }

    /// <summary>
    /// This function returns the correct module index based upon
    /// the loop index and the amount of modules as defined in the BMW node.
    /// This is needed since L- models use the centerline of a three
    /// module system as module #3.  This is confusing when
    /// looping from 1 to amount of modules because it would loop
    /// from 1 to 2 for 2 module systems.
    /// </summary>
    /// <param name="loopIndex">Index in loop (1 to numberOfModules)</param>
    /// <returns>Correct index of module</returns>
    public int GetModuleIndexFromLoopIndex(int loopIndex)
    {
      return GetModuleIndexFromLoopIndex(loopIndex, ModuleCount);
    }

    /// <summary>
    /// This function returns the correct loop index
    /// based upon the module index.
    /// This is needed since L- models use the centerline of a three
    /// module system as module #3.  This is confusing when
    /// looping from 1 to amount of modules because it would loop
    /// from 1 to 2 for 2 module systems.
    /// </summary>
    /// <param name="moduleIndex">Index of module</param>
    /// <returns>Index in loop (1 to numberOfModules)</returns>
    public int GetLoopIndexFromModuleIndex(int moduleIndex)
    {
      // This is the inverse of GetModuleIndexFromLoopIndex and applies only when the module count
      // is 2.
      if (ModuleCount == 2 && moduleIndex == 3)
        return 2;
      return moduleIndex;
    }

    /// <summary>
    /// Status polling timer function, sends status queries to BMW
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    public void OnStatusPollTimerElapsed(Object source, System.Timers.ElapsedEventArgs e)
    {
      SetupThreadCulture();

      if (IsNetworkConnectionActive && !isFirmwareUpdateActive)
      {
        // clear all modules
        Module1Status = ModuleStatus.NoIssues;
        Module2Status = ModuleStatus.NoIssues;
        Module3Status = ModuleStatus.NoIssues;

        ClearTemperatureErrorModules();
        ClearTemperatureWarningModules();
        ClearDriverErrorChannels();

        // clear out lost support boards
        LostAmpBoard1 = false;
        LostAmpBoard2 = false;
        LostAmpBoard3 = false;

        // this must be wrapped in a command list so that the returns go in order
        StartBatchMessage();

        for (int ii = 1; ii <= ModuleCount; ii++)
        {
          int moduleIndex = GetModuleIndexFromLoopIndex(ii);

          // send warning and fault status queries
          Send_GetStatus(moduleIndex, StatusType.Warning);
          Send_GetStatus(moduleIndex, StatusType.Fault);
        }

        EndBatchMessage();

        // check module presence
        GetModuleCount();

        // request temperatures
        RequestTemperatures();

        //request standby status
        Send_StandbyStatusCommand();

        // then update the LEDs
        messageQueue.Enqueue(Tuple.Create("", MessageType.UpdateFaults, 0));

        // grab the currently loaded preset to update highlight
        Send_GetCurrentPreset();
      }

      // reset the timer interval since it changes on load
      StatusPollTimer.Interval = 12 * 1000.0; // 12 seconds
    }

    /// <summary>
    /// Set the audio source to Dante/Analog. Turns mute on and off also.
    /// </summary>
    public void Send_SetAudioInput(InputType type)
    {
      // turn mute on
      MasterMuteOn(false);

      // STORE:CARD n - 78
      string command = String.Format(SetAudioInputCommand, (int)type);
      EnqueueBmwCommand(command);

      // send the input level switch
      ActiveConfiguration.SendInputGain(InputType.Analog);
      ActiveConfiguration.SendInputGain(InputType.Dante);

      // turn mute off
      MasterMuteOff();
    }

    /// <summary>
    /// Sets the audio input source to the value in the force input property and sends the command to mute or unmute Beam 2 outputs by channel
    /// </summary>
    /// SETUP:STCARD n - 78 & SETUP:B2MUTE n m A - 31
    public void SendAudioInputAndBeam2Mute()
    {
      // turn global mute on
      MasterMuteOn(false);

      // SETUP:STCARD n - 78
      string command = String.Format(SetAudioInputCommand, (int)ActiveConfiguration.InputSelectionForce);
      EnqueueBmwCommand(command);

      // Batching keeps the per-channel mute commands together, between the input switch and the
      // unmute.
      StartBatchMessage();
      // SETUP:B2MUTE n m A - 31
      for (int i = 1; i <= ( ModuleCount * 3 ); i++)
      {
        // Beam 2 channels are counted as three per module, so 2 modules give channels 1 to 6. Beam
        // 2 is also muted whenever a driver check mode is set, whatever Beam2MuteActive says.
        Send_SetBeam2Mute(i, ActiveConfiguration.Beam2MuteActive || ( DriverCheckMode != DriverCheckModes.Off ));
      }
      EndBatchMessage();

      // turn global mute back off
      MasterMuteOff();
    }

    /// <summary>
    /// Sets the correcting EQ mode for speakers on the BMW
    /// </summary>
    /// <param name="eq"></param>
    public void Send_SetSpeakerEQ(SpeakerEqType eq)
    {
      string command = String.Format(SetSpeakerEQCommand, (int)eq);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// Gets the correcting EQ mode for speakers on the BMW
    /// </summary>
    public void Send_GetSpeakerEQ()
    {
      string command = string.Format(GetSpeakerEQCommand);
      EnqueueBmwCommand(command);
    }

    /// <summary>
    /// Sets the master mute on and leaves it on.  We will need to call
    /// masterMuteOff to actually disable mute later.
    /// SETUP:MM A - 79
    /// </summary>
    public void MasterMuteOn(bool direct = false)
    {
      if(direct)
      {
        // The direct path raises the count and sends at once, bypassing the queue. MasterMuteOff
        // always goes through the queue, and the queued handler is expected to decrement the same
        // counter.
        Interlocked.Increment(ref masterMuteRefCount);
        Send_MasterMuteCommandDirect(true);
      }
      else
      {
        Send_MasterMuteCommand(true);
      }
    }

    /// <summary>
    /// Turns off the master mute if it was turned on
    /// using masterMuteOn.
    /// SETUP:MM A - 79
    /// </summary>
    public void MasterMuteOff()
    {
      Send_MasterMuteCommand(false);
    }

    /// <summary>
    /// SETUP:MM A - 79
    /// This method is used by the WPF physical design to enable/disable
    /// the master mute if it is enabled
    /// </summary>
    /// <param name="mute"></param>
    public void Send_MasterMuteCommand(bool mute)
    {
      // Mute requests are queued rather than sent at once, so they stay in order with the commands
      // queued around them. The actual send is done by DoMasterMuteOn or DoMasterMuteOff when the
      // queue processes the message.
      messageQueue.Enqueue(Tuple.Create("", MessageType.Mute, mute ? 1 : 0));
    }

    /// <summary>
    /// SETUP:MM A - 79
    /// This method actually sets the master mute to what was requested
    /// </summary>
    void DoMasterMuteOn()
    {
      // this increment basically is a 'mute++', and since it isn't zero, it will keep the mute on
      Interlocked.Increment(ref masterMuteRefCount);
      if (isMessageFlushModeActive == false && IsNetworkConnectionActive)
      {
        Send_MasterMuteCommandDirect(true);
      }

    }

    /// <summary>
    /// SETUP:MM A - 79
    /// This method actually sets the master mute to what was requested
    /// </summary>
    void DoMasterMuteOff()
    {
      // this decrement basically is a 'mute--', and when it hits zero, it will send the command to the BMW
      if (Interlocked.Decrement(ref masterMuteRefCount) <= 0)
      {
        if (isMessageFlushModeActive == false && IsNetworkConnectionActive)
        {
          Send_MasterMuteCommandDirect(false);
        }
        masterMuteRefCount = 0;
      }

    }

    /// <summary>
    /// SETUP:MM A - 79
    /// This method actually sets the master mute to what was requested
    /// </summary>
    /// <param name="mute"></param>
    public bool Send_MasterMuteCommandDirect(bool mute)
    {
      // Sent immediately with the second argument true, unlike the queued commands. Its result is
      // passed back to the caller.
      string command = String.Format(MasterMuteCommand, mute ? 1 : 0);
      return SendBmwCommand(command, true);
    }

    /// <summary>
    /// SETUP:STS? - 107
    /// </summary>
    public void Send_StandbyStatusCommand()
    {
      EnqueueBmwCommand(GetStandbyStatusCommand);
    }

    /// <summary>
    /// Gets a free port and creates a socket from it
    /// </summary>
    /// <returns></returns>
    int GetFreePort()
    {
      // find the correct NIC so we can get the port # from it
      NetworkInterface ni = Scanner.Instance.GetProjectNic();
      using (var sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
      {
        // Binding to port 0 lets the OS pick a free port on the project NIC. The socket is closed
        // on return, so another socket could take that port before it is reused.
        sock.Bind(new IPEndPoint(Scanner.GetNicIpAddress(ni), 0));
        return (sock.LocalEndPoint as IPEndPoint).Port;
      }
    }

    /// <summary>
    /// Attempts to create an UDP client for receiving test and configuration messages
    /// </summary>
    void CreateActiveInputUDPClient(int activeInputRequestPort)
    {
      ActiveInputUDPClient = null;

      try
      {
        // Connect on a UDP socket sends nothing. It only makes the OS choose the local interface
        // that routes to the device, and that address is then used to bind the listening client on
        // the requested port.
        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
        {
          // grab the local IP address (we need this to tell BMW where to send press/talk messages to)
          socket.Connect(DanteIpAddress, 49494);

          IPEndPoint localEndPoint = socket.LocalEndPoint as IPEndPoint;

          // create the UDP client
          ActiveInputUDPClient = new CreatorUdpClient(new IPEndPoint(localEndPoint.Address, activeInputRequestPort));
        }
      }
      catch (SocketException ex)
      {
        try
        {
          debugWriteLine("Socket exception caught: " + ex.Message, DebugMessageType.Nonmessage);
          debugWriteLine($"Connection to: addr = {DanteIpAddress}, port = {49494}", DebugMessageType.Nonmessage);
          debugWriteLine("Request port = " + activeInputRequestPort, DebugMessageType.Nonmessage);
          debugWriteLine("Stack Trace:" + "\n" + ex.StackTrace, DebugMessageType.Nonmessage);
          debugWriteLine("IP Address List:", DebugMessageType.Nonmessage);

          // This lookup is only for the diagnostic log. Its own failure is caught separately, so
          // the method always reaches the null check below.
          IPAddress[] ipaddresslist = Dns.GetHostEntry(DanteIpAddress).AddressList;
          foreach (IPAddress addr in ipaddresslist)
          {
            debugWriteLine($"IP: {addr.ToString()} Family: {addr.AddressFamily}", DebugMessageType.Nonmessage);
          }
          debugWriteLine("End of address list", DebugMessageType.Nonmessage);
        }
        catch (Exception ex2)
        {
          debugWriteLine("receiveActiveInputSourceMessages: Exception getting IP Addresses" + "\n" + ex2.Message, DebugMessageType.Nonmessage);
        }

      }


      if (ActiveInputUDPClient == null)
      {
        debugWriteLine("Failure setting up active input UDP client", DebugMessageType.Nonmessage);
        return;
      }
    }
    /// <summary>
    /// Closes the active input source receiver if we don't need it anymore
    /// </summary>
    void StopRecieveActiveInputSource()
    {
      debugWriteLine("in stopRecieveActiveInputSource", DebugMessageType.Nonmessage);

      // stop the BMW from sending active input messages
      if (IsNetworkConnectionActive)
      {
        string ipAddressAndPort = "0.0.0.0:0";
        Send_SetAsyncIpAddress2(ipAddressAndPort);
      }

      // stop the thread
      if (ActiveInputThread != null)
      {
        ActiveInputThread.Abort();
        ActiveInputThread = null;
      }

      // close the socket
      if (ActiveInputUDPClient != null)
      {
        ActiveInputUDPClient.Close();
        ActiveInputUDPClient = null;
      }
    }

    /// <summary>
    /// Opens the UDP receive channel on which the Active Input messages are received
    /// </summary>
    void StartRecieveActiveInputSource()
    {
      debugWriteLine("in startRecieveActiveInputSource", DebugMessageType.Nonmessage);

      // create the UDP client
      CreateActiveInputUDPClient(ActiveInputRequestPort);

      if (ActiveInputUDPClient != null)
      {
        // setup the async UDP receive
        ActiveInputUDPClient.BeginReceive(new AsyncCallback(ReceiveActiveInputSourceAsyncCallback), null);
      }
    }

    /// <summary>
    /// UDP receive channel for Active Input messages
    /// </summary>
    /// <param name="result"></param>
    void ReceiveActiveInputSourceAsyncCallback(IAsyncResult result)
    {
      debugWriteLine("in receiveActiveInputSourceAsyncCallback", DebugMessageType.Nonmessage);

      try
      {
        // The client is set to null by StopRecieveActiveInputSource; a callback that arrives after
        // that returns without reading and without re-arming the receive.
        if (ActiveInputUDPClient == null)
        {
          return;
        }
        else
        {
          IPEndPoint ipEndPoint = null;
          byte[] receivedData = null;

          // EndReceive and the following BeginReceive are done under SyncLock, so they do not
          // interleave with other code that locks SyncLock around the client.
          lock (SyncLock)
          {
            receivedData = ActiveInputUDPClient.EndReceive(result, ref ipEndPoint);
          }
          string response = Encoding.UTF8.GetString(receivedData);

          debugWriteLine("received message '" + response + "'", DebugMessageType.Nonmessage);

          // Every parser sees every datagram and each only acts on its own prefix. The next
          // BeginReceive is queued only for a non-empty message, so an empty datagram or any
          // exception ends reception until StartRecieveActiveInputSource runs again.
          if (response.Length > 0)
          {
            ParseActiveInputSource(response);
            ParseStandbyStatus(response);
            ParseBackupStrategyMode(response);
            ParseInputGain(response);
            ParseLoadPreset(response);
            ParseIdentify(response);
            ParseEQType(response);
            ParsePowerOnPreset(response);

            // setup the next READ
            lock (SyncLock)
            {
              ActiveInputUDPClient.BeginReceive(new AsyncCallback(ReceiveActiveInputSourceAsyncCallback), null);
            }
          }
        }
      }
      catch (Exception ex)
      {
        debugWriteLine("udpClient async callback exception: " + ex.Message, DebugMessageType.Nonmessage);
      }
    }

    /// <summary>
    /// Parses the Active Input Source property and raises an event
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    bool ParseActiveInputSource(string response)
    {
      bool result = false;
      if (response.StartsWith("INPUTSRC"))
      {
        result = true;

        char[] separators = { ' ' };
        string[] splits = response.Trim().Split(separators);

        if (splits.Length == 2)
        {
          if (splits[1] == "Dante")
          {
            ActiveConfiguration.ActiveInputSelection = InputType.Dante;
          }
          else if (splits[1] == "Analog")
          {
            ActiveConfiguration.ActiveInputSelection = InputType.Analog;
          }
        }

        if (vm != null)
        {
          vm.UpdatePriortyLabelActive();
        }
      }

      return result;
    }

    /// <summary>
    /// Parses the Standby setting
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    bool ParseStandbyStatus(string response)
    {
      bool result = false;
      if (response.StartsWith("STANDBY"))
      {
        result = true;

        char[] separators = { ' ' };
        string[] splits = response.Trim().Split(separators);

        if (splits.Length == 2)
        {
          // disableSendStandby is raised around the Standby and StandbyDelay updates so that
          // setting them from a device notification can be told apart from a user change. It is
          // lowered again only on this path, so an exception between the two lines would leave it
          // set.
          disableSendStandby = true;
          if (splits[1] == "NOW")
          {
            Standby = true;
          }
          else if (splits[1] == "WAKE")
          {
            Standby = false;
          }
          else
          {
            // Any second token other than NOW or WAKE is read as a standby delay; a non-numeric
            // value leaves StandbyDelay unchanged.
            Int32 newDelay = 0;
            if (Int32.TryParse(splits[1], out newDelay))
            {
              StandbyDelay = newDelay;
            }
          }
          disableSendStandby = false;
        }
      }

      return result;
    }

    /// <summary>
    /// Parses the Backup Strategy setting
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    bool ParseBackupStrategyMode(string response)
    {
      bool result = false;
      if (response.StartsWith("BKSTG"))
      {
        result = true;

        char[] separators = { ' ' };
        string[] splits = response.Trim().Split(separators);

        if (splits.Length >= 2)
        {
          if (splits[1] == "FORCE")
          {
            ActiveConfiguration.BackupStrategy = BackupStrategyType.Force;
          }
          else if (splits[1] == "SP")
          {
            ActiveConfiguration.BackupStrategy = BackupStrategyType.SignalPresence;
          }
        }

        if (vm != null)
        {
          vm.UpdatePriortyLabelActive();
        }
      }

      return result;
    }

    /// <summary>
    /// Parses the Dante and Analog input gain settings
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    bool ParseInputGain(string response)
    {
      bool result = false;
      if (response.StartsWith("IG"))
      {
        result = true;

        char[] separators = { ' ' };
        string[] splits = response.Trim().Split(separators);

        if (splits.Length == 3)
        {
          // Gain tokens that match neither known string fall back to 0 dB rather than being
          // ignored.
          InputGainOption inputGain = InputGainOption.Zero_dB;
          if (splits[2] == InputGainPlus14dBString)
          {
            inputGain = InputGainOption.Plus14dB;
          }
          else if (splits[2] == InputGainPlus24dBString)
          {
            inputGain = InputGainOption.Plus24dB;
          }

          if (splits[1] == "Dante")
          {
            ActiveConfiguration.DanteInputGain = inputGain;
          }
          else if (splits[1] == "Analog")
          {
            ActiveConfiguration.AnalogInputGain = inputGain;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Parses the Load Preset setting
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    bool ParseLoadPreset(string response)
    {
      bool result = false;
      if (response.StartsWith("LOAD"))
      {
        result = true;

        char[] separators = { ' ' };
        string[] splits = response.Trim().Split(separators);

        if (splits.Length == 2)
        {
          Int32 presetIndex = -1;
          // The device reports a 0 based preset index; only 0 to 9 are accepted and each maps to
          // BmwConfigurations[presetIndex + 1]. For example "LOAD 4" selects configuration 5.
          // Anything outside the range or unparsable is ignored, but the method still returns
          // true.
          if (Int32.TryParse(splits[1], out presetIndex) && presetIndex >= 0 && presetIndex < 10)
          {
            // Skips the reload when presets are being sent or when the device reports the preset
            // already recorded as last loaded, so an echo of our own load does not overwrite the
            // active configuration. lastLoadedPreset is updated either way below.
            if (!IsSendingPresets && presetIndex + 1 != lastLoadedPreset)
            {
              // A preset without a name is treated as empty, so the active preset becomes 0
              // (custom) rather than copying default values.
              if (!String.IsNullOrEmpty(BmwConfigurations[presetIndex + 1].Name))
              {
                // copy the preset values into the active configuration
                ActiveConfiguration.CopyPresetValues(BmwConfigurations[presetIndex + 1]);

                // update the active preset number
                ActivePreset = presetIndex + 1;
              }
              else
              {
                // make the active configuration as custom
                ActivePreset = 0;
              }
              if (vm != null)
              {
                vm.PresetChangedFromExternal = true;
              }
            }
            lastLoadedPreset = presetIndex + 1;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Parses the Identify setting
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    bool ParseIdentify(string response)
    {
      bool result = false;
      // The prefix test is a plain StartsWith, so "ID" also matches any longer word beginning with
      // those letters. The same holds for "IG" and "LOAD" in the other parsers, which all receive
      // the same message.
      if (response.StartsWith("ID"))
      {
        result = true;

        char[] separators = { ' ' };
        string[] splits = response.Trim().Split(separators);

        if (splits.Length == 2)
        {
          // Only the exact token "1" turns identify on; any other second token turns it off. A
          // message without exactly two tokens leaves the flag unchanged but still notifies the
          // view model.
          IdentifyActive = splits[1] == "1";
        }

        // notify the view model so the UI picks up the new value from BMW
        if (vm != null)
        {
          vm.ModelPropertyChanged("IdentifyActive");
        }
      }

      return result;
    }
  }
}
