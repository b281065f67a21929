using System;
using System.Windows.Forms;

using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Commands the main window sends to one device: they go through the device's own message
    /// methods, with a connection opened for the command when the device has none.
    /// </summary>
    public partial class IDEForm : Form
    {
        /// <summary>
        /// Runs send with the device connected (over its indirect link, or its command link when
        /// direct); a connection opened here is closed again. Failures are reported, not thrown.
        /// </summary>
        private void SendConnected(NetworkDevice device, Action send, bool silent = false, bool direct = false)
        {
            bool openedHere = false;
            try
            {
                if (!device.IsConnected)
                {
                    if (direct)
                    {
                        device.Connect();
                    }
                    else
                    {
                        device.ConnectIndirect();
                    }
                    openedHere = true;
                }
                send();
            }
            catch (Exception e)
            {
                DeviceConnectExceptionReport(e, silent);
            }
            finally
            {
                if (openedHere && device.IsConnected)
                {
                    device.Disconnect();
                }
            }
        }

        /// <summary>
        /// Logs a failed exchange with a device and, unless silent, tells the user.
        /// </summary>
        public void DeviceConnectExceptionReport(Exception e, bool silent)
        {
            ApplicationLog.Error(e);
            if (!silent)
            {
                MessageBox.Show(this, "Communication with the device failed.\n\n" + e.Message, "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks what to do after a failed exchange with a device, in the error dialog: the
        /// description and question above two or three buttons. Returns the text of the button
        /// pressed (the right one when the dialog is closed otherwise). Safe to call from any
        /// thread.
        /// </summary>
        public string ShowDeviceCommunicationErrorDlg(string deviceName, string description, string question, string leftButtonText, string rightButtonText,
            bool showMiddleButton, string middleButtonText, string leftButtonToolTip = null, string rightButtonToolTip = null, string middleButtonToolTip = null)
        {
            if (InvokeRequired)
            {
                return (string)Invoke(new ShowDeviceCommunicationErrorDlgDelegate(ShowDeviceCommunicationErrorDlg), deviceName, description, question,
                    leftButtonText, rightButtonText, showMiddleButton, middleButtonText, leftButtonToolTip, rightButtonToolTip, middleButtonToolTip);
            }

            var viewModel = new ErrorDialogViewModel
            {
                TitleText = deviceName,
                DescriptionText = description,
                QuestionText = question,
                LeftButtonText = leftButtonText,
                LeftButtonToolTip = leftButtonToolTip,
                RightButtonText = rightButtonText,
                RightButtonToolTip = rightButtonToolTip,
                MiddleButtonText = showMiddleButton ? middleButtonText : string.Empty,
                MiddleButtonToolTip = middleButtonToolTip
            };
            var dialog = new ErrorDialog(viewModel);
            new System.Windows.Interop.WindowInteropHelper(dialog).Owner = Handle;
            dialog.ShowDialog();
            if (viewModel.WasLeftButtonClicked)
            {
                return leftButtonText;
            }
            return viewModel.WasMiddleButtonClicked ? middleButtonText : rightButtonText;
        }

        /// <summary>
        /// A message of the Dante IPC listener thread (command code, then data), handed to the
        /// Dante controller on the window's thread.
        /// </summary>
        public void ReceiveNetworkMessage(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ReceiveNetworkMessageDelegate(ReceiveNetworkMessage), message);
                return;
            }
            Norvivex.Creator.Net.Dante.DanteNetworkController.Instance.ReceiveMessage(message);
        }

        /// <summary>
        /// Offers the speaker EQ file of this program (its version) to the devices.
        /// </summary>
        private void ShowEQPresetForm()
        {
            using (var form = new Norvivex.Creator.Forms.EQUpdateForm(ProjectConfiguration.SpeakersInfo.Version))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// The hardware manager stays open beside the main window; a second call brings it to the
        /// front.
        /// </summary>
        private void ShowNetworkSetupForm()
        {
            if (HardwareManagerForm == null || HardwareManagerForm.IsDisposed)
            {
                HardwareManagerForm = new HardwareManagerForm();
                HardwareManagerForm.Show(this);
            }
            HardwareManagerForm.Activate();
        }

        public void SendIPAddress(FlexibleNetworkTypeNode device, string newIPAddress, string newMacAddress, bool silentMode)
        {
            SendConnected(device, () => device.SendIPAddress(IsAdvancedNetworkingMode, newIPAddress, newMacAddress, silentMode), silentMode);
        }

        public void SendIPAddress(Ccxd device, string newIPAddress, string newMacAddress, bool silentMode)
        {
            SendConnected(device, () => device.SendIPAddress(IsAdvancedNetworkingMode, newIPAddress, newMacAddress, silentMode), silentMode);
        }

        /// <summary>
        /// Sends the new address only; the caller reboots the device later.
        /// </summary>
        public void SendIPAddressNoReboot(VersionedNetworkDevice device, string newIPAddress, string newMacAddress)
        {
            SendConnected(device, () => device.SendIPAddressNoReboot(IsAdvancedNetworkingMode, newIPAddress, newMacAddress), true);
        }

        /// <summary>
        /// The network type is a framed device command (SendNetworkTypeReq), sent on the command
        /// link; the node rebuilds the link as indirect only for its reboot.
        /// </summary>
        public void SendNetworkType(FlexibleNetworkTypeNode device, bool reboot)
        {
            SendConnected(device, () => device.SendNetworkType(reboot), direct: true);
        }

        public void SendNetworkParameters(Ccxd device, string newIPAddress, string newMacAddress, string gatewayMask, string gatewayAddress, bool silentMode)
        {
            SendConnected(device, () => device.SendNetworkParameters(IsAdvancedNetworkingMode, newIPAddress, newMacAddress, gatewayMask, gatewayAddress, silentMode), silentMode);
        }

        public void SendNetworkParametersNoReboot(Ccxd device, string newIPAddress, string newMacAddress, string gatewayMask, string gatewayAddress)
        {
            SendConnected(device, () => device.SendNetworkParametersNoReboot(IsAdvancedNetworkingMode, newIPAddress, newMacAddress, gatewayMask, gatewayAddress), true);
        }

        /// <summary>
        /// A PowerShare X takes its network type, address, mask and gateway in one message.
        /// </summary>
        public void SendNetworkParameters(Gonzo device, NetworkTypeType newNetworkType, string newIPAddress, string gatewayMask, string gatewayAddress, bool silentMode)
        {
            SendConnected(device, () => device.SendNetworkParameters(newNetworkType, newIPAddress, gatewayMask, gatewayAddress, silentMode), silentMode);
        }

        public void SendRebootMsg(VersionedNetworkDevice device, int rebootDelay = -1, bool silentRebootMode = false)
        {
            device.Reboot(this, rebootDelay, silentRebootMode);
        }

        public void SendFrontPanelEthernetEnabled(ESP esp)
        {
            SendConnected(esp, () => esp.SendFrontPanelEthernetEnabled());
        }

        public SerialPortSettingsInfo GetSerialPortSettings(FlexibleNetworkTypeNode device)
        {
            SerialPortSettingsInfo settings = null;
            SendConnected(device, () => settings = device.ReceiveSerialPortSettingsInfo());
            return settings;
        }

        public void SetSerialPortSettings(FlexibleNetworkTypeNode device, SerialPortSettingsInfo settings)
        {
            SendConnected(device, () => device.SendSerialPortSettingsInfo(settings));
        }

        /// <summary>
        /// Sends one property's value, as a netlist line of its node, to the processor that runs
        /// the node (online only). Endpoints send their own properties.
        /// </summary>
        public void SendPropertyParameter(CreatorProperty property)
        {
            if (!IsOnline || property == null)
            {
                return;
            }
            AbstractNode node = property.OwnerObject as AbstractNode;
            if (node is SmartNode smartNode)
            {
                smartNode.SendPropertyParameterToDevice(property);
                return;
            }
            NetworkNode dsp = node as NetworkNode ?? node?.OwnerDSP;
            if (dsp != null)
            {
                SendModuleParameterReq(dsp, property);
            }
        }

        public void SendModuleParameterReq(NetworkNode dsp, CreatorProperty property)
        {
            AbstractNode node = property.OwnerObject as AbstractNode;
            if (dsp == null || node == null || !dsp.IsConnected)
            {
                return;
            }
            dsp.SendModuleParameterReq(node.SerializeNetList(property, property.GetValue()) + ";");
        }
    }
}
