namespace Norvivex.Creator.Nodes {
  using Norvivex.Creator.Nodes.Shared;
  using Norvivex.Creator.Nodes.Endpoints;
  using Norvivex.Creator.Nodes.Endpoints.ViewModels;
  using Norvivex.Creator.Nodes.Endpoints.Views;
  using Norvivex.Creator.Properties;
  using System.Collections.Generic;

  /// <summary>
  /// A class representing a Shure ULXD4 wireless receiver (ULXD4D: 2 channels, ULXD4Q: 4 channels),
  /// placed from the Dante network: its device ID and the status of each channel's transmitter are
  /// read over its control link, and each channel has a trigger that the window's test button sets.
  /// </summary>
  public class ShureULXD4 : ShureMicBase {

    #region Public Constants

    public const string PropTxStatus = "txStatus";

    #endregion

    #region Private Constants

    private const string ShureDeviceId = "DEVICE_ID";
    private const string ShureTxStatus = "TX_STATUS";

    #endregion

    #region Methods

    /// <summary>
    /// Queues the requests that fill the node from the device once the link is open.
    /// </summary>
    protected override void RequestInitialData() {
      EnqueueCommand(ShureCommandType.GetDeviceID);
      for (int i = 1; i <= ChannelCount; i++) {
        EnqueueCommand(ShureCommandType.GetTxStatus, null, i);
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
        case ShureCommandType.GetTxStatus:
          SendMessage("< GET " + cmd.Index + " " + ShureTxStatus + " >");
          break;
      }
    }

    /// <summary>
    /// Handles the device's reply: the device ID, or a channel's (index from 1) transmitter status.
    /// </summary>
    protected override void HandleCommand(string command, List<string> values, int index, string[] meterValues) {
      string param = values.Count > 0 ? values[0] : "";
      CreatorProperty property;
      if (command == ShureDeviceId && TryGetProperty(PropDeviceId, out property)) {
        property.SetValue(param);
      }
      else if (command == ShureTxStatus && TryGetProperty(PropTxStatus + index, out property)) {
        property.SetValue(param);
      }
    }

    /// <summary>
    /// Creates the receiver window: Connect opens the link, Identify toggles the device's identify
    /// light and a channel's test button sets its trigger.
    /// </summary>
    protected override NodeWindow CreateWindowForDevice() {
      var viewModel = new ShureWirelessViewModel(this, index => true);
      NodeViewModel = viewModel;
      var window = new ShureReceiverTransmitterWindow(viewModel) { Subtitle = Label.Text, Title = TitleString };
      window.ConnectionRequested += (sender, args) => viewModel.Connect();
      window.IdentificationRequested += (sender, args) => viewModel.ToggleIdentify();
      window.TestButtonPressed += (sender, args) => viewModel.SetTrigger(args.Channel, args.IsPressed);
      return window;
    }

    #endregion
  }
}
