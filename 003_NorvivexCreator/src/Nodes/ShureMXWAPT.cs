namespace Norvivex.Creator.Nodes {
  using Norvivex.Creator.Nodes.Shared;
  using Norvivex.Creator.Nodes.Endpoints;
  using Norvivex.Creator.Nodes.Endpoints.ViewModels;
  using Norvivex.Creator.Nodes.Endpoints.Views;
  using Norvivex.Creator.Properties;
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A class representing a Shure MXWAPT wireless access point transceiver (MXWAPT2, MXWAPT4,
  /// MXWAPT8: 2, 4 or 8 channels), placed from the Dante network: its device ID and, for each
  /// channel, whether a transmitter is available, its status and its LED are read over its control
  /// link; each channel has a trigger that the window's GPO test button sets.
  /// </summary>
  public class ShureMXWAPT : ShureMicBase {

    #region Public Constants

    public const string PropTxAvailable = "txAvailable";
    public const string PropTxStatus = "txStatus";
    public const string PropLedStatus = "ledStatus";

    #endregion

    #region Private Constants

    private const string ShureDeviceId = "DEVICE_ID";
    private const string ShureTxAvailable = "TX_AVAILABLE";
    private const string ShureTxStatus = "TX_STATUS";
    private const string ShureTxLedStatus = "TX_LED_STATUS";

    #endregion

    #region Methods

    /// <summary>
    /// Queues the requests that fill the node from the device once the link is open.
    /// </summary>
    protected override void RequestInitialData() {
      EnqueueCommand(ShureCommandType.GetDeviceID);
      for (int i = 1; i <= ChannelCount; i++) {
        EnqueueCommand(ShureCommandType.GetTxAvailable, null, i);
        EnqueueCommand(ShureCommandType.GetTxStatus, null, i);
        EnqueueCommand(ShureCommandType.GetTxLedStatus, null, i);
      }
    }

    /// <summary>
    /// Sends a specified command to the device; the base class sends the identify commands.
    /// </summary>
    protected override void SendCommand(ShureCommand cmd) {
      base.SendCommand(cmd);

      switch (cmd.Type) {
        case ShureCommandType.GetDeviceID:
          SendMessage("< GET " + ShureDeviceId + " >");
          break;
        case ShureCommandType.GetTxAvailable:
          SendMessage("< GET " + cmd.Index + " " + ShureTxAvailable + " >");
          break;
        case ShureCommandType.GetTxStatus:
          SendMessage("< GET " + cmd.Index + " " + ShureTxStatus + " >");
          break;
        case ShureCommandType.GetTxLedStatus:
          SendMessage("< GET " + cmd.Index + " " + ShureTxLedStatus + " >");
          break;
      }
    }

    /// <summary>
    /// Handles the device's reply: the device ID, or a channel's (index from 1) transmitter
    /// availability, status or LED ("ON" for the switches).
    /// </summary>
    protected override void HandleCommand(string command, List<string> values, int index, string[] meterValues) {
      string param = values.Count > 0 ? values[0] : "";
      CreatorProperty property;
      switch (command) {
        case ShureDeviceId:
          if (TryGetProperty(PropDeviceId, out property))
            property.SetValue(param);
          break;
        case ShureTxAvailable:
          if (TryGetProperty(PropTxAvailable + index, out property))
            property.SetValue(param.Equals("ON"));
          break;
        case ShureTxStatus:
          if (TryGetProperty(PropTxStatus + index, out property))
            property.SetValue(param);
          break;
        case ShureTxLedStatus:
          if (TryGetProperty(PropLedStatus + index, out property))
            property.SetValue(param.Equals("ON"));
          break;
      }
    }

    /// <summary>
    /// Creates the transceiver window: a channel shows its transmitter's state while one is
    /// available; Connect opens the link, Identify toggles the device's identify light and a
    /// channel's GPO test button sets its trigger.
    /// </summary>
    protected override NodeWindow CreateWindowForDevice() {
      var viewModel = new ShureWirelessViewModel(this, index => Convert.ToBoolean(GetPropertyValue(PropTxAvailable + (index + 1))));
      NodeViewModel = viewModel;
      var window = new ShureTransceiverWindow(viewModel) { Subtitle = Label.Text, Title = TitleString };
      window.ConnectionRequested += (sender, args) => viewModel.Connect();
      window.IdentificationRequested += (sender, args) => viewModel.ToggleIdentify();
      window.TestGPOPressed += (sender, args) => viewModel.SetTrigger(args.Channel, args.IsPressed);
      return window;
    }

    #endregion
  }
}
