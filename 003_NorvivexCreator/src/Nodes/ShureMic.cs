namespace Norvivex.Creator.Nodes {
  using Norvivex.Creator.General;
  using Norvivex.Creator.Nodes.Shared;
  using Norvivex.Creator.Nodes.Endpoints;
  using Norvivex.Creator.Nodes.Endpoints.ViewModels;
  using Norvivex.Creator.Nodes.Endpoints.Views;
  using Norvivex.Creator.Properties;
  using Norvivex.Creator.Views;
  using System;
  using System.Collections.Generic;
  using System.Timers;

  /// <summary>
  /// A class representing a Shure Microphone device (4 or 8 channel).
  /// </summary>
  public class ShureMic : ShureMicBase {

    #region Public Constants

    /// <summary>
    /// The debounce window for gain commands is in milliseconds and is used as the timer interval.
    /// </summary>
    public const int GainCommandDelay = 500;
    public const string PropDeviceMute = "deviceMute";
    public const string PropSignalLevel = "signalLevel";
    public const string PropPreset = "preset";
    public const string PropLedState = "ledState";
    public const string PropLedSegState = "ledSegState";
    public const string PropLedMuteColor = "ledMuteColor";
    public const string PropLedUnmuteColor = "ledUnmuteColor";
    public const string PropLedMuteFlashing = "ledMuteFlashing";
    public const string PropLedUnmuteFlashing = "ledUnmuteFlashing";

    #endregion

    #region Private Constants

    private const string ShureChannelGain = "AUDIO_GAIN_HI_RES";
    private const string ShureDeviceMute = "DEVICE_AUDIO_MUTE";
    private const string ShureMeterRate = "METER_RATE";
    private const string ShureMeterSample = "SAMPLE";
    private const string ShurePreset = "PRESET";
    private const string ShureLedColorMuted = "LED_COLOR_MUTED";
    private const string ShureLedColorUnmuted = "LED_COLOR_UNMUTED";
    private const string ShureLedStateMuted = "LED_STATE_MUTED";
    private const string ShureLedStateUnmuted = "LED_STATE_UNMUTED";
    private const string ShureLedState = "DEV_LED_IN_STATE";
    private const string ShureLedSegState = "CHAN_LED_IN_STATE";

    #endregion

    #region Members

    List<CommandTimer> gainTimers = new List<CommandTimer>();
    /// <summary>
    /// These are the colour and flashing values offered to the user. They are sent to the device as
    /// plain text.
    /// </summary>
    public List<string> ShureColorOptions = new List<string>() { "RED", "GREEN", "BLUE", "PINK", "PURPLE", "YELLOW", "ORANGE", "WHITE" };
    public List<string> ShureFlashingOptions = new List<string>() { "ON", "OFF", "FLASHING" };

    #endregion

    #region Private Properties

    private bool Is310Model {
      get { return TypeNumber == 9; }
    }
    #endregion

    #region Methods

    #region Overrides

    #region Public Methods

    /// <summary>
    /// Returns a collection of errors in the node if they exist, to be displayed on the Messages panel.
    /// </summary>
    /// <param name="fromGoOnline">This parameter determines whether the errors should be shown when the user clicks Go Online.</param>
    public override IEnumerable<string> GetErrors(bool fromGoOnline) {
      return SennTCC2.MakeErrors(fromGoOnline, this, IsConnected);
    }

    /// <summary>
    /// The state of the LED light ring.
    /// </summary>
    public bool LedState {
      get {
        CreatorProperty property;
        // A missing property reads as false. The same holds for DeviceMute and segment state,
        // while DevicePreset falls back to 0 and the LED strings fall back to empty.
        return TryGetProperty(PropLedState, out property) && Convert.ToBoolean(property.Value);
      }
      set {
        CreatorProperty property;
        if (TryGetProperty(PropLedState, out property))
          property.SetValue(value);
      }
    }

    /// <summary>
    /// The device mute setting of the microphone unit.
    /// </summary>
    public bool DeviceMute {
      get { 
        CreatorProperty property;
        return TryGetProperty(PropDeviceMute, out property) && Convert.ToBoolean(property.Value);
      }
      set {
        CreatorProperty property;
        if (TryGetProperty(PropDeviceMute, out property))
          property.SetValue(value);
      }
    }

    /// <summary>
    /// The preset currently selected for playback/recording.
    /// </summary>
    public int DevicePreset
    {
      get
      {
        CreatorProperty property;
        if (TryGetProperty(PropPreset, out property))
        {
          return Convert.ToInt32(property.Value);
        }

        return 0;
      }
      set
      {
        CreatorProperty property;
        if (TryGetProperty(PropPreset, out property))
        {
          property.SetValue(value);

          if (NodeViewModel != null)
          {
            // Changing the preset raises an extra "Preset" notification only when the property
            // exists and a view model is attached.
            NodeViewModel.NotifyPropertyChanged("Preset");
          }
        }
      }
    }

    /// <summary> Gets & Sets the Led Color Mute property
    /// 
    /// </summary>
    public string LedMuteColor {
      get {
        CreatorProperty property;

        if (TryGetProperty(PropLedMuteColor, out property)) {
          return Convert.ToString(property.Value);
        }

        return string.Empty;
      }
      set {
        CreatorProperty property;
        if (TryGetProperty(PropLedMuteColor, out property))
          property.SetValue(value);
      }
    }

    /// <summary> Gets & Sets the Led Color Unmute property
    /// 
    /// </summary>
    public string LedUnmuteColor {
      get {
        CreatorProperty property;

        if (TryGetProperty(PropLedUnmuteColor, out property)) {
          return Convert.ToString(property.Value);
        }

        return string.Empty;
      }
      set {
        CreatorProperty property;
        if (TryGetProperty(PropLedUnmuteColor, out property))
          property.SetValue(value);
      }
    }

    /// <summary> Gets & Sets the Led Mute Flashing property
    /// 
    /// </summary>
    public string LedMuteFlashing {
      get {
        CreatorProperty property;

        if (TryGetProperty(PropLedMuteFlashing, out property)) {
          return Convert.ToString(property.Value);
        }

        return string.Empty;
      }
      set {
        CreatorProperty property;
        if (TryGetProperty(PropLedMuteFlashing, out property))
          property.SetValue(value);
      }
    }

    /// <summary> Gets & Sets the Led Unmute Flashing property
    /// 
    /// </summary>
    public string LedUnmuteFlashing {
      get {
        CreatorProperty property;

        if (TryGetProperty(PropLedUnmuteFlashing, out property)) {
          return Convert.ToString(property.Value);
        }

        return string.Empty;
      }
      set {
        CreatorProperty property;
        if (TryGetProperty(PropLedUnmuteFlashing, out property))
          property.SetValue(value);
      }
    }

    /// <summary>
    /// Tear down for when the node gets disposed in the Editor
    /// </summary>
    public override void Dispose() {
      // Metering is switched off and the connection is closed only when connected, and this
      // happens before the base dispose releases the node.
      if (IsConnected) {
        SetMeteringState(false);
        Disconnect();
      }

      base.Dispose();
    }

    /// <summary>
    /// Initializes the asynchronous connection to the device.
    /// </summary>
    /// <returns>Returns true, if successfully initialized the connection.</returns>
    public override bool InitializeConnection() {
      var didConnect = base.InitializeConnection();

      if (didConnect) {

        // The handler is removed before it is added, so reconnecting the same node never
        // subscribes OnNodeRemoved twice.
        IDEForm.Instance.NodeRemoved -= OnNodeRemoved;
        IDEForm.Instance.NodeRemoved += OnNodeRemoved;

        if (IsFormOpen())
          SetMeteringState(true);

        // A fresh set of one-shot timers is built on every successful connect, one per channel.
        // AutoReset is false, so each timer fires once per restart and sends only the latest
        // pending gain.
        gainTimers = new List<CommandTimer>();

        for (int i = 0; i < ChannelCount; i++) {
          CommandTimer gainTimer = new CommandTimer();
          gainTimer.Interval = GainCommandDelay;
          gainTimer.AutoReset = false;
          gainTimer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
          gainTimers.Add(gainTimer);
        }
      }

      return didConnect;
    }

    /// <summary>
    /// Handle the node removed event by disconnecting from the device.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="args">A description of the node removed.</param>
    private void OnNodeRemoved(object sender, GraphDocEventArgs args) {
      // Only the removal of this node triggers disconnection. It is silent so that deleting a node
      // raises no user prompt.
      if (args.Node == this && IsConnected) {
        InitializeDisconnection(true);
      }
    }

    /// <summary>
    /// Initializes the disconnection from the device, after the GO button has been clicked to turn off live mode in the project.
    /// </summary>
    /// <param name="silent">A flag representing whether or not the system should disconnect silently.</param>
    public override void InitializeDisconnection(bool silent = false) {
      // Metering is switched off before the base disconnection, while the link can still carry the
      // message.
      SetMeteringState(false);

      // The Elapsed handlers are detached so a timer that is still pending cannot send a gain
      // command after the connection is torn down. The timers themselves are replaced on the next
      // connect.
      foreach (var gainTimer in gainTimers) {
        gainTimer.Elapsed -= timer_Elapsed;
      }

      base.InitializeDisconnection(silent);
    }

    /// <summary>
    /// Runs the command required to set an LED state segment. Each microphone has a state LED light ring which is split into 4 quarters. The first LED light ring state quarter would be passed to index 1 of this command.
    /// </summary>
    /// <param name="index">The index of the state quarter of the LED light ring.</param>
    /// <param name="state">The desired state of the LED light ring state quarter.</param>
    public void SetLedSegmentState(int index, bool state) {
      CreatorProperty property;
      // The segment index is appended to the property name, so index 1 addresses the first
      // quarter. An index with no matching property is ignored.
      if (TryGetProperty(PropLedSegState + index, out property)) {
        property.SetValue(state);
      }
    }

    /// <summary>
    /// Gets the state of a specified LED state quarter on the light ring. Each microphone has a state LED light ring which is split into 4 quarters. The first LED light ring state quarter would be passed to index 1 of this command.
    /// </summary>
    /// <param name="index">The index of the state quarter of the LED light ring.</param>
    public bool GetLedSegmentState(int index) {
      CreatorProperty property;
      return TryGetProperty(PropLedSegState + index, out property) && Convert.ToBoolean(property.Value);
    }

    /// <summary>
    /// Runs the command required to set a channel's gain settings.
    /// </summary>
    /// <param name="index">The index of the channel, starting at 0.</param>
    /// <param name="gain">The desired gain in decibels.</param>
    public void SetChannelGain(int index, double gain) {
      CreatorProperty property;
      // The gain is stored in decibels on the node. When connected, the property change queues the
      // delayed device command.
      if (TryGetProperty(PropChannelGain + index, out property)) {
        property.SetValue(gain);
      }
    }

    /// <summary>
    /// Sets the level for the specified microphone channel.
    /// </summary>
    /// <param name="index">The index of the microphone channel, starting at 0.</param>
    /// <param name="level">The level to set the channel to in decibels.</param>
    public void SetSignalLevel(int index, double level) {
      CreatorProperty property;
      if (TryGetProperty(PropSignalLevel + index, out property)) {
        property.SetValue(level);
      }
    }

    /// <summary>
    /// Raised when the property of the node is changed. Allows do do specific logic when certain properties are changed.
    /// </summary>
    protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args) {
      // Signal level properties skip the base handler, so the frequent meter updates never reach
      // the generic property-change logic. All other properties still go through it first.
      if (!args.Property.Name.StartsWith(PropSignalLevel)) {
        base.OnPropertyValueChanged(sender, args);
      }

      CreatorProperty property = args.Property;

      if (IsConnected) {
        ShureCommand cmd = new ShureCommand();
        // Device mute changes never produce a command here, so editing DeviceMute only updates the
        // node and its view. A SET for mute goes out only when a SetMuteDevice command is queued
        // elsewhere.
        if (!property.Name.Equals(PropDeviceMute)) {
          // Channel gain
          if (property.Name.StartsWith(PropChannelGain)) {
            int index;
            // The channel number is whatever follows PropChannelGain in the property name, so "…3"
            // gives index 3. The timer list holds ChannelCount entries, and it is read at index -
            // 1, which assumes the name suffix starts at 1.
            if (int.TryParse(property.Name.Replace(PropChannelGain, String.Empty), out index)) {
              var shureValue = ConvertFromCsdToShure(Convert.ToDouble(property.Value));
              cmd.Type = ShureCommandType.SetChannelGain;
              // The converted device value is zero-padded to four digits, so 5 becomes "0005" and
              // 1100 stays "1100".
              cmd.Value = shureValue.ToString("0000");
              cmd.Index = index;
              // Stopping and then starting the timer restarts the GainCommandDelay window on every
              // change. The Command is replaced each time, so only the last gain set within 500 ms
              // is sent when the timer fires. This keeps a dragged slider from flooding the
              // device.
              gainTimers[index - 1].Stop();
              gainTimers[index - 1].Start();
              gainTimers[index - 1].Command = cmd;
            }
          }
          // LED Light Ring settings
          else if (property.Name.Equals(PropLedMuteColor)) {
            cmd.Type = ShureCommandType.SetMuteColor;
            cmd.Value = Convert.ToString(property.Value);
            EnqueueCommand(cmd);
          }
          else if (property.Name.Equals(PropLedUnmuteColor)) {
            cmd.Type = ShureCommandType.SetUnmuteColor;
            cmd.Value = Convert.ToString(property.Value);
            EnqueueCommand(cmd);
          }
          else if (property.Name.Equals(PropLedMuteFlashing)) {
            cmd.Type = ShureCommandType.SetMuteFlashing;
            cmd.Value = Convert.ToString(property.Value);
            EnqueueCommand(cmd);
          }
          else if (property.Name.Equals(PropLedUnmuteFlashing)) {
            cmd.Type = ShureCommandType.SetUnmuteFlashing;
            cmd.Value = Convert.ToString(property.Value);
            EnqueueCommand(cmd);
          }
          else if (property.Name.Equals(PropLedState)) {
            bool ledState = Convert.ToBoolean(property.Value);
            cmd.Type = ShureCommandType.SetLedState;
            cmd.Value = ledState ? "ON" : "OFF";
            EnqueueCommand(cmd);
          }
        }
      }

      // A general change notification is raised for every property, including meter levels, before
      // the named notifications below.
      if (NodeViewModel != null) {
        NodeViewModel.NotifyPropertyChanged();
      }

      if (property.Name.Equals(PropDeviceMute)) {
        if (NodeViewModel != null) {
          NodeViewModel.NotifyPropertyChanged("DeviceMute");
        }
      }
      else if (property.Name.Equals(PropLedState)) {
        if (NodeViewModel != null) {
          NodeViewModel.NotifyPropertyChanged("LedState");
        }
      }
      else if (property.Name.StartsWith(PropLedSegState) && NodeViewModel != null) {
        // All four segment notifications are raised because the changed segment number is not
        // parsed from the property name.
        NodeViewModel.NotifyPropertyChanged("LedSegState1");
        NodeViewModel.NotifyPropertyChanged("LedSegState2");
        NodeViewModel.NotifyPropertyChanged("LedSegState3");
        NodeViewModel.NotifyPropertyChanged("LedSegState4");
      }
    }

    /// <summary>
    /// Requests initial data from the device, called after a connection has been established.
    /// </summary>
    protected override void RequestInitialData() {
      // Mute is requested first, then gain and segment state per channel, numbered 1 to
      // ChannelCount, followed by the preset and LED ring settings. The responses arrive through
      // HandleCommand.
      EnqueueCommand(ShureCommandType.GetMuteDevice);
      for (int chanIndex = 1; chanIndex <= ChannelCount; chanIndex++) {
        EnqueueCommand(ShureCommandType.GetChannelGain, null, chanIndex);
        EnqueueCommand(ShureCommandType.GetLedSegState, null, chanIndex);
      }
      for (int i = 1; i <= ChannelCount; i++) {
        EnqueueCommand(ShureCommandType.GetChannelGain, null, i);
        EnqueueCommand(ShureCommandType.GetLedSegState, null, i);
      }

      EnqueueCommand(ShureCommandType.GetPreset);
      EnqueueCommand(ShureCommandType.GetIdentify);
      EnqueueCommand(ShureCommandType.GetMuteColor);
      EnqueueCommand(ShureCommandType.GetMuteFlashing);
      EnqueueCommand(ShureCommandType.GetUnmuteColor);
      EnqueueCommand(ShureCommandType.GetUnmuteFlashing);
      EnqueueCommand(ShureCommandType.GetLedState);
    }

    /// <summary>
    /// Sends a specified command to the device.
    /// </summary>
    /// <param name="cmd">The command to send.</param>
    protected override void SendCommand(ShureCommand cmd) {
      // The base class handles the command first. The switch then sends the device message for the
      // command type, and types with no case are left to the base.
      base.SendCommand(cmd);

      switch (cmd.Type) {
        case ShureCommandType.SetMuteDevice:
          SetDeviceMute(cmd.Value);
          break;
        case ShureCommandType.GetMuteDevice:
          GetDeviceMute();
          break;
        case ShureCommandType.SetChannelGain:
          SetChannelGain(cmd.Index, cmd.Value);
          break;
        case ShureCommandType.GetChannelGain:
          GetChannelGain(cmd.Index);
          break;
        case ShureCommandType.GetPreset:
          GetPreset();
          break;
        case ShureCommandType.SetPreset:
          SetPreset(cmd.Index);
          break;
        case ShureCommandType.SetMuteColor:
          SetMuteColor(cmd.Value);
          break;
        case ShureCommandType.GetMuteColor:
          GetMuteColor();
          break;
        case ShureCommandType.SetUnmuteColor:
          SetUnmuteColor(cmd.Value);
          break;
        case ShureCommandType.GetUnmuteColor:
          GetUnmuteColor();
          break;
        case ShureCommandType.SetMuteFlashing:
          SetMuteFlashing(cmd.Value);
          break;
        case ShureCommandType.GetMuteFlashing:
          GetMuteFlashing();
          break;
        case ShureCommandType.SetUnmuteFlashing:
          SetUnmuteFlashing(cmd.Value);
          break;
        case ShureCommandType.GetUnmuteFlashing:
          GetUnmuteFlashing();
          break;
        case ShureCommandType.GetLedState:
          GetLedState();
          break;
        case ShureCommandType.SetLedState:
          SetLedState(cmd.Value);
          break;
        case ShureCommandType.GetLedSegState:
          GetLedSegState(cmd.Index);
          break;
        case ShureCommandType.SetLedSegState:
          SetLedSegState(cmd.Index, cmd.Value);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Queues a GET command for getting the preset which is currently being recorded/played back.
    /// </summary>
    public void RequestGetPreset() {
      EnqueueCommand(ShureCommandType.GetPreset);
    }

    /// <summary>
    /// Queues a SET command for setting the preset which should be playback/recorded.
    /// </summary>
    /// <param name="index">The index of the preset to set.</param>
    public void RequestSetPreset(int index) {
      EnqueueCommand(ShureCommandType.SetPreset, null, index);
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Gets the specified channel gain over the network connection to the device.
    /// </summary>
    /// <param name="channelIndex">The index of the channel to require going from 1 to however many channels as indicated in the device setting.</param>
    public void GetChannelGain(int channelIndex) {
      SendMessage("< GET " + channelIndex + " " + ShureChannelGain + " >");
    }

    /// <summary>
    /// Gets the specified device mute setting over the network connection to the device.
    /// </summary>
    public void GetDeviceMute() {
      SendMessage("< GET " + ShureDeviceMute + " >");
    }

    /// <summary>
    /// Gets the currently set preset over the network connection to the device.
    /// </summary>
    public void GetPreset() {
      SendMessage("< GET " + ShurePreset + " >");
    }

    /// <summary>
    /// Sets the specified channel gain over the network connection to the device.
    /// </summary>
    /// <param name="channelIndex">The index of the channel to set going from 1 to however many channels as indicated in the device setting.</param>
    /// <param name="value">The value to set the gain to, in Shure values.</param>
    public void SetChannelGain(int channelIndex, String value) {
      // Gain, segment, mute and LED-state SET messages go out only when the IDE is not online. The
      // colour and flashing setters below have no such guard.
      if (!IDEForm.Instance.IsOnline)
        SendMessage("< SET " + channelIndex + " " + ShureChannelGain + " " + value + " >");
    }

    /// <summary>
    /// Sets the specified channel segment LED over the network connection to the device.
    /// </summary>
    /// <param name="channelIndex">The index of the segment LED setting going from 1 to 4.</param>
    /// <param name="value">The state of the segment LED setting.</param>
    public void SetLedSegState(int channelIndex, String value) {
      if (!IDEForm.Instance.IsOnline)
        SendMessage("< SET " + channelIndex + " " + ShureLedSegState + " " + value + " >");
    }

    /// <summary>
    /// Gets the specified channel segment LED over the network connection to the device.
    /// </summary>
    /// <param name="channelIndex">The index of the segment LED setting going from 1 to 4.</param>
    public void GetLedSegState(int channelIndex) {
      if (!IDEForm.Instance.IsOnline)
        SendMessage("< GET " + channelIndex + " " + ShureLedSegState + " >");
    }

    /// <summary>
    /// Sets the specified device mute setting over the network connection to the device.
    /// </summary>
    /// <param name="value">The value to set the device mute to, in Shure values.</param>
    public void SetDeviceMute(String value) {
      if (!IDEForm.Instance.IsOnline)
        SendMessage("< SET " + ShureDeviceMute + " " + value + " >");
    }

    /// <summary>
    /// Sets the metering rate of the device over the network connection to the device.
    /// </summary>
    /// <param name="metering">The state of the metering.</param>
    public void SetMeteringState(bool metering) {
      // Metering off is sent as rate "0". Any other state sends "2000" as given.
      var value = metering ? "2000" : "0";
      SendMessage("< SET " + ShureMeterRate + " " + value + " >");
    }

    /// <summary>
    /// Sets the preset which should be played back/recorded over the network connection to the device.
    /// </summary>
    /// <param name="index">The index of the preset setting going from 0 to 9.</param>
    public void SetPreset(int index) {
      // The preset is zero-padded to two digits, so preset 3 is sent as "03".
      SendMessage("< SET " + ShurePreset + " " + index.ToString("00") + " >");
    }

    /// <summary>
    /// Gets the mute color setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void GetMuteColor() {
      SendMessage("< GET " + ShureLedColorMuted + " >");
    }

    /// <summary>
    /// Sets the mute color setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void SetMuteColor(String value) {
      SendMessage("< SET " + ShureLedColorMuted + " " + value + " >");
    }

    /// <summary>
    /// Gets the unmute color setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void GetUnmuteColor() {
      SendMessage("< GET " + ShureLedColorUnmuted + " >");
    }

    /// <summary>
    /// Sets the unmute color setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void SetUnmuteColor(String value) {
      SendMessage("< SET " + ShureLedColorUnmuted + " " + value + " >");
    }

    /// <summary>
    /// Gets the mute flashing setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void GetMuteFlashing() {
      SendMessage("< GET " + ShureLedStateMuted + " >");
    }

    /// <summary>
    /// Sets the mute flashing setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void SetMuteFlashing(String value) {
      SendMessage("< SET " + ShureLedStateMuted + " " + value + " >");
    }

    /// <summary>
    /// Gets the unmute flashing setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void GetUnmuteFlashing() {
      SendMessage("< GET " + ShureLedStateUnmuted + " >");
    }

    /// <summary>
    /// Sets the unmute flashing setting of the LED light ring over the network connection to the device.
    /// </summary>
    public void SetUnmuteFlashing(String value) {
      SendMessage("< SET " + ShureLedStateUnmuted + " " + value + " >");
    }

    /// <summary>
    /// Gets the LED light ring whole device state setting over the network connection to the device.
    /// </summary>
    public void GetLedState() {
      SendMessage("< GET " + ShureLedState + " >");
    }

    /// <summary>
    /// Sets the LED light ring whole device state setting over the network connection to the device.
    /// </summary>
    public void SetLedState(String value) {
      if (!IDEForm.Instance.IsOnline)
        SendMessage("< SET " + ShureLedState + " " + value + " >");
    }

    /// <summary>
    /// Handle the command response from the Shure microphone.
    /// </summary>
    /// <param name="command">The command response received.</param>
    /// <param name="values">The attributes to the command received.</param>
    /// <param name="index">The index of the channel the response is regarding (starting at 1).</param>
    /// <param name="meterValues">The meter response data.</param>
    protected override void HandleCommand(string command, List<string> values, int index, string[] meterValues) {
      // A response with no attributes leaves param empty. Boolean settings then read as off, and
      // string settings are set to an empty string.
      string param = "";
      if (values.Count > 0) {
        param = values[0];
      }
      switch (command) {
        case ShureDeviceMute: {
            // Device responses are applied to the node only when the IDE is not online, and the
            // same rule holds for each case below except meter samples.
            if (!IDEForm.Instance.IsOnline)
              DeviceMute = param.Equals("ON");
            break;
          }
        case ShureChannelGain: {
            int value;
            if (!IDEForm.Instance.IsOnline && int.TryParse(param, out value)) {
              var csdValue = ConvertFromShureToCsd(value);
              // The device gain is converted to the designer's scale and written through the gain
              // property. That write raises OnPropertyValueChanged again.
              SetChannelGain(index, csdValue);
            }
            break;
          }
        case ShureMeterSample: {
            // Element 0 of meterValues is skipped, and element i maps to channel i, starting at 1.
            // Entries that are not integers are ignored.
            for (var i = 1; i < meterValues.Length; i++) {
              int value;

              if (int.TryParse(meterValues[i], out value)) {
                // The raw meter value is offset by 60 before it is stored, so a reading of 45
                // becomes -15 and a reading of 0 becomes -60.
                value -= 60;
                SetSignalLevel(i, value);
              }
            }
            break;
          }
        case ShurePreset: {
            int index1;
            if (!IDEForm.Instance.IsOnline && int.TryParse(param, out index1))
              DevicePreset = index1;
            break;
          }
        case ShureLedColorMuted: {
            if (!IDEForm.Instance.IsOnline)
              LedMuteColor = param;
            break;
          }
        case ShureLedColorUnmuted: {
            if (!IDEForm.Instance.IsOnline)
              LedUnmuteColor = param;
            break;
          }
        case ShureLedStateMuted: {
            if (!IDEForm.Instance.IsOnline)
              LedMuteFlashing = param;
            break;
          }
        case ShureLedStateUnmuted: {
            if (!IDEForm.Instance.IsOnline)
              LedUnmuteFlashing = param;
            break;
          }
        case ShureLedState: {
            if (!IDEForm.Instance.IsOnline)
              LedState = param.Equals("ON");
            break;
          }
        case ShureLedSegState: {
            // The response index selects the ring quarter, 1 to 4, and matches the number appended
            // to PropLedSegState.
            if (!IDEForm.Instance.IsOnline)
              SetLedSegmentState(index, param.Equals("ON"));
            break;
          }
      }
    }

    #endregion
    #endregion
    #region Public Methods

    /// <summary>
    /// Closes the Shure device.
    /// </summary>
    public override void Close() {
      // The base close runs first, then metering is switched off so the device stops streaming
      // samples once the window is no longer shown. The message is sent whether or not the node is
      // connected.
      base.Close();
      SetMeteringState(false);
    }

    /// <summary>
    /// Opens the Shure device.
    /// </summary>
    public override void Open() {
      // Metering is switched on only while connected. If the window opens before a connection
      // exists, InitializeConnection switches metering on later when it finds the form open.
      base.Open();
      if (IsConnected) {
        SetMeteringState(true);
      }
    }
    #endregion
    #region Protected Methods

    /// <summary>
    /// Creates the window to display for the current device.
    /// </summary>
    protected override NodeWindow CreateWindowForDevice() {
      var viewModel = new ShureMicViewModel(this);
      // NodeViewModel is assigned before the window is built so that property notifications raised
      // from then on reach this view model.
      NodeViewModel = viewModel;
      // The model check picks the window layout. Every other type number gets the MXA910 window.
      if (Is310Model) {
        return new MXA310MicWindow(viewModel) { Subtitle = Label.Text, Title = TitleString };
      }
      return new MXA910MicWindow(viewModel) { Subtitle = Label.Text, Title = TitleString };
    }

    #endregion

    #endregion
  }

}
