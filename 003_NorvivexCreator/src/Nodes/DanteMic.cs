using System;
using System.ComponentModel;
using System.Timers;
using Norvivex.Creator.Converters;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Endpoints;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.LegoLib;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System.Windows.Interop;
using System.Windows.Forms.Integration;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Node for a Dante microphone whose state is one GPIO byte. Bit 0 is remote mode, bit 2 the
    /// green LED, bit 3 the red LED, bits 4-5 gain or mute, bit 6 low cut and bit 7 phantom power.
    /// Each property mirrors its bit, and a change is written back with a mask/value pair.
    /// </summary>
    public class DanteMic : SmartNode, IDanteEndpoint
    {
        //
        // ---- ---- ---- ----   Constants     ---- ---- ---- ----
        //

        /// <summary>
        /// The number property controlling the gain of the ATND microphone device.
        /// </summary>
        public const string PropDeviceGain = "gain";

        ///<summary>
        /// Enum controlling the microphone's gain.
        ///</summary>
        [TypeConverter(typeof(DanteMicGainTypeConverter))]
        public enum DanteMicGainType
        {
            /// <summary>
            /// 30 dB
            /// </summary>
            _30dB,
            /// <summary>
            /// 40 dB
            /// </summary>
            _40dB,
            /// <summary>
            /// 50 dB
            /// </summary>
            _50dB
        }

        /// <summary>
        /// The boolean property representing whether the microphone's low cut is enabled.
        /// </summary>
        public const string PropLowCut = "lowCut";

        /// <summary>
        /// The boolean property representing whether the microphone's phantom power is engaged.
        /// </summary>
        public const string PropPhantom = "phantomPwr";

        /// <summary>
        /// The boolean property representing whether the microphone's master mute is engaged.
        /// </summary>
        public const string PropDeviceMute = "deviceMute";

        /// <summary>
        /// The boolean property representing whether the mic's green Led gpio should be set on or off. 
        /// </summary>
        public const string PropGreenLed = "greenLed";

        /// <summary>
        /// The boolean property representing whether the mic's red Led gpio should be set on or off.
        /// </summary>
        public const string PropRedLed = "redLed";

        /// <summary>
        /// The boolean property representing whether the microphone is in remote mode.
        /// </summary>
        public const string PropRemoteMode = "remoteMode";



        //
        // ---- ---- ---- ----   Members        ---- ---- ---- ----
        //
        private System.Timers.Timer blockDeviceNotifications;
        /// <summary>
        /// True during the 5 s window after a local property set. While it is true,
        /// SetPropertiesFromGpio drops device reports, so a stale report cannot overwrite what was
        /// just set.
        /// </summary>
        private bool blockingNotifications = false;

        public DanteMicGainType previousGain;

        /// <summary>
        /// Resetting the device IP address from the static IP field on the dante window will cause us to also send a message to the device to turn on the remote gpio
        /// </summary>
        /// <param name="ipAddress"></param>
        public override void BindToDanteIpAddress(string ipAddress)
        {
            base.BindToDanteIpAddress(ipAddress);

            // Mask 1 with value 1 sets only bit 0 (remote mode) and leaves the other device bits
            // as they are.
            DanteNetworkController.DanteSetGpioValue(this.LabelString, 1, 1);
        }

        /// <summary>
        /// Used when creating an Inferno connection to remotely manage Dante values on the device. Turns on the remote gpio
        /// </summary>
        /// <param name="device"></param>
        public void CreateAssociation(ExpansionCard device)
        {
            // Same remote-mode write as BindToDanteIpAddress: mask 1, value 1.
            DanteNetworkController.DanteSetGpioValue(this.LabelString, 1, 1);
        }

        public void DeserializeSignalQuery(string response)
        {

        }

        public void OnGpioTimerTick()
        {

        }

        public void OnQueryTimerTick()
        {

        }

        public EndpointSignalInfo QueryEndpointsSignalLevel()
        {
            return null;
        }


        /// <summary>
        /// Reads false when the property is missing. The setter restarts the notification block
        /// even when the property is missing, so every local set opens a new 5 s window.
        /// </summary>
        public bool GreenLed
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropGreenLed, out prop))
                    return Convert.ToBoolean(prop.Value);
                else
                    return false;
            }
            set
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropGreenLed, out prop))
                    prop.Value = value;

                BlockDeviceNotifications();
            }
        }

        public bool RedLed
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropRedLed, out prop))
                    return Convert.ToBoolean(prop.Value);
                else
                    return false;
            }
            set
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropRedLed, out prop))
                    prop.Value = value;

                BlockDeviceNotifications();
            }
        }

        public bool DeviceMute
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropDeviceMute, out prop))
                    return Convert.ToBoolean(prop.Value);
                else
                    return false;
            }
            set
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropDeviceMute, out prop))
                    prop.Value = value;

                BlockDeviceNotifications();

            }
        }

        public bool LowCut
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropLowCut, out prop))
                {
                    return Convert.ToBoolean(prop.Value);
                }

                return false;
            }
            set
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropLowCut, out prop))
                {
                    prop.Value = value;
                }

                BlockDeviceNotifications();
            }
        }

        public bool PhantomPower
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropPhantom, out prop))
                {
                    return Convert.ToBoolean(prop.Value);
                }

                return false;
            }
            set
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropPhantom, out prop))
                {
                    prop.Value = value;
                }

                BlockDeviceNotifications();
            }

        }

        public bool RemoteMode
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropRemoteMode, out prop))
                    return Convert.ToBoolean(prop.Value);

                return false;
            }
            set
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropRemoteMode, out prop))
                    prop.Value = value;

                BlockDeviceNotifications();
            }
        }

        /// <summary>
        /// The stored value goes through Convert.ToInt32, so 0, 1 and 2 give _30dB, _40dB and
        /// _50dB. A missing property reads as _30dB.
        /// </summary>
        public DanteMicGainType DeviceGain
        {
            get
            {
                CreatorProperty prop;

                if (this.TryGetProperty(PropDeviceGain, out prop))
                    return (DanteMicGainType)Convert.ToInt32(prop.Value);
                else
                    return DanteMicGainType._30dB;
            }
            set
            {

                CreatorProperty prop;

                if (this.TryGetProperty(PropDeviceGain, out prop))
                    prop.Value = value;

                BlockDeviceNotifications();


            }
        }

        /// <summary>
        /// Last raw byte accepted from the device. It starts at 0, so a first report of 0 is
        /// skipped as unchanged.
        /// </summary>
        public int GpioValue
        {
            get;
            private set;
        }


        //
        // ---- ---- ---- ---- Constructors   ---- ---- ---- ----
        //
        public DanteMic() : base()
        {
            this.GpioValue = 0;
            this.AllowAddToTimer = false;
            //blocking connections will block out responses from device when properties are set locally. Once this timer elapses outside data can be read from the device again.
            blockDeviceNotifications = new Timer(5000);
            // AutoReset is left at its default of true. ResumeDeviceNotifications stops the timer
            // so it fires once per window. Elapsed runs on a thread-pool thread, not the UI
            // thread.
            blockDeviceNotifications.Elapsed += blockingNotifications_Elapsed;
        }

        private void blockingNotifications_Elapsed(object sender, ElapsedEventArgs e)
        {
            ResumeDeviceNotifications();
        }

        /// <summary>
        /// Stop then Start restarts the count, so the window runs from the last local change.
        /// Changes at 0 s, 2 s and 4 s block device reports until 9 s.
        /// </summary>
        public void BlockDeviceNotifications()
        {
            blockingNotifications = true;
            blockDeviceNotifications.Stop();
            blockDeviceNotifications.Start();
        }

        public void ResumeDeviceNotifications()
        {
            blockingNotifications = false;
            // Without this Stop the auto-resetting timer would keep firing every 5 s.
            blockDeviceNotifications.Stop();
        }

        /// <summary>
        /// Sets all the properties from the gpio / discovery device
        /// </summary>
        /// <param name="gpioValue"></param>
        public void SetPropertiesFromGpio(int gpioValue)
        {
            // The equality check runs before the blocking check, and a blocked value is not
            // stored. The same byte arriving again after the window is therefore still applied.
            if (GpioValue == gpioValue) return;
            if (blockingNotifications) return;

            GpioValue = gpioValue;
            // Only the low 8 bits are used; the cast drops higher bits.
            byte gpio = (byte)gpioValue;

            // mask holds a bit position, not a mask. Bit 1 is never read. Each assignment below
            // goes through a property setter, so applying a device report also starts the 5 s
            // block.
            int mask = 0;
            //set remote mode property
            RemoteMode = (gpio & 1 << mask) != 0;

            //set green led property
            mask = 2;
            GreenLed = (gpio & 1 << mask) != 0;

            //set red led property
            mask = 3;
            RedLed = (gpio & 1 << mask) != 0;

            //map 2 bits to mic gain
            mask = 4;
            // Bits 4-5 use the same codes that SetMicGain writes: 16 is 30 dB, 32 is 40 dB, 48 is
            // 50 dB, and 0 is muted.
            bool bit4 = (gpio & 1 << mask) != 0;
            mask = 5;
            bool bit5 = (gpio & 1 << mask) != 0;

            if (bit4)
            {
                if (bit5)
                {
                    DeviceMute = false;
                    DeviceGain = DanteMicGainType._50dB;
                }
                else
                {
                    DeviceMute = false;
                    DeviceGain = DanteMicGainType._30dB;
                }
            }
            else
            {
                if (bit5)
                {
                    DeviceMute = false;
                    DeviceGain = DanteMicGainType._40dB;
                }
                else
                {
                    // Gain is left untouched when muted, so unmuting can resend the last gain. For
                    // example, 0x30 followed by 0x00 keeps _50dB with DeviceMute true.
                    DeviceMute = true;
                }
            }


            //set LowCut //set Phantom
            GetLowCutFromGPIO(gpioValue);
            // Phantom power is read only for TypeNumber 5. Other types keep their PhantomPower
            // value; low cut is read for every type.
            if (this.TypeNumber == 5)
            {
                GetPhantomFromGPIO(gpioValue);
            }

        }

        /// <summary>
        /// Returns a gain only. Unlike SetPropertiesFromGpio, both bits clear give _30dB rather
        /// than mute. For example, 0x20 gives _40dB and 0x30 gives _50dB.
        /// </summary>
        public static DanteMicGainType GetGainFromGPIO(int gpioValue)
        {
            byte bits = (byte)gpioValue;
            int bit4Position = 4;
            int bit5Position = 5;

            bool bit4 = (bits & (1 << bit4Position)) != 0;
            bool bit5 = (bits & (1 << bit5Position)) != 0;

            if (!bit4 && !bit5)
                return DanteMicGainType._30dB;
            else if (!bit4 && bit5)
                return DanteMicGainType._40dB;
            else if (bit4 && !bit5)
                return DanteMicGainType._30dB;
            else if (bit4 && bit5)
                return DanteMicGainType._50dB;

            return DanteMicGainType._30dB;
        }

        public void GetLowCutFromGPIO(int gpioValue)
        {
            byte gpio = (byte)gpioValue;
            // Bit 6 (value 64), the same bit SetLowCut writes.
            int mask = 6;

            LowCut = (gpio & (1 << mask)) != 0;
        }

        public void GetPhantomFromGPIO(int gpioValue)
        {
            byte gpio = (byte)gpioValue;
            // Bit 7 (value 128), the same bit SetPhantomPower writes.
            int mask = 7;

            PhantomPower = (gpio & (1 << mask)) != 0;
        }


        /// <summary>
        ///  Sets the remote mode gpio depending on what state the node/device is in.
        /// </summary>
        /// <param name="value"></param>
        public void SetRemoteMode(bool value)
        {
            // Write rule shared by every Set* method here. An endpoint associated with Inferno is
            // written only while the client is offline; any other endpoint only while
            // DanteConnected. Otherwise nothing is sent.
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            int gpioValue = 0;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    gpioValue += value ? 1 : 0;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, 1, gpioValue);
                }
            }
            else
            {
                if (DanteConnected)
                {
                    gpioValue += value ? 1 : 0;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, 1, gpioValue);
                }
            }
        }

        public void SetPhantomPower(bool value)
        {
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            int gpioValue = 0;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    // 128 is bit 7, used as both mask and value, so only the phantom bit changes.
                    gpioValue += value ? 128 : 0;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, 128, gpioValue);
                }
            }
            else
            {
                if (DanteConnected)
                {
                    gpioValue += value ? 128 : 0;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, 128, gpioValue);
                }
            }
        }

        public void SetLowCut(bool value)
        {
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            int gpioValue = 0;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    // 64 is bit 6, used as both mask and value, so only the low-cut bit changes.
                    gpioValue += value ? 64 : 0;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, 64, gpioValue);
                }
            }
            else
            {
                if (DanteConnected)
                {
                    gpioValue += value ? 64 : 0;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, 64, gpioValue);
                }
            }
        }


        /// <summary>
        ///  Sets the Microphone Mute Properly depending on what state the node/device is in.
        ///  Muting clears the gain bits on the device; unmuting sends the current gain again.
        /// </summary>
        /// <param name="muted"></param>
        public void SetDeviceMute(bool muted)
        {
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    if (muted)
                    {
                        // Mask 48 covers bits 4 and 5. Writing 0 there is the pattern
                        // SetPropertiesFromGpio reads as muted.
                        DanteNetworkController.DanteSetGpioValue(this.LabelString, 48, 0);
                    }
                    else
                    {
                        // setGain forces the gain write, so it does not depend on what DeviceMute
                        // reads at this point.
                        SetMicGain(this.DeviceGain, true);
                    }
                }
            }
            else
            {
                // Unmuting calls SetMicGain even when not DanteConnected; SetMicGain checks the
                // connection itself.
                if (muted)
                {
                    if (DanteConnected)
                        DanteNetworkController.DanteSetGpioValue(this.LabelString, 48, 0);
                }
                else
                    SetMicGain(this.DeviceGain, true);
            }
        }

        /// <summary>
        ///  Sets the Mic Gain Properly depending on what state the node/device is in.
        ///  With the exception of setting the initial gain using 'setGain', which will set the HW even if muting
        /// </summary>
        /// <param name="gain"></param>
        /// <param name="setGain"></param>
        public void SetMicGain(DanteMicGainType gain, bool setGain = false)
        {
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            int mask = 48;
            int gpioValue = 0;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    // On bools, | gives the same result as ||; both operands are plain reads.
                    if (!DeviceMute | setGain)//If we are not muted or we are setting the gain during startup.
                    {
                        // Both bits give 48, i.e. 50 dB. An enum value outside these cases sends 0
                        // under mask 48, which the device report decodes as muted.
                        switch (gain)
                        {
                            case DanteMicGainType._30dB:
                                gpioValue += 16;
                                break;
                            case DanteMicGainType._40dB:
                                gpioValue += 32;
                                break;
                            case DanteMicGainType._50dB:
                                gpioValue += 48;
                                break;
                            default:
                                break;
                        }
                        DanteNetworkController.DanteSetGpioValue(this.LabelString, mask, gpioValue);
                    }
                    else
                    {
                        // Only this Inferno-offline branch stores the gain while muted. Outside
                        // it, a muted call without setGain changes nothing.
                        DeviceGain = gain; //just set the property if we are muted
                    }
                }
            }
            else
            {
                if (!DeviceMute | setGain)//If we are not muted or we are setting the gain during startup.
                {
                    if (DanteConnected)
                    {
                        switch (gain)
                        {
                            case DanteMicGainType._30dB:
                                gpioValue += 16;
                                break;
                            case DanteMicGainType._40dB:
                                gpioValue += 32;
                                break;
                            case DanteMicGainType._50dB:
                                gpioValue += 48;
                                break;
                            default:
                                break;
                        }
                        DanteNetworkController.DanteSetGpioValue(this.LabelString, mask, gpioValue);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the green Led depending on the state of the client/device.
        /// </summary>
        /// <param name="on"></param>
        public void SetGreenLed(bool on)
        {
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    // Mask 4 is bit 2, the bit SetPropertiesFromGpio reads as the green LED.
                    int mask = 4;
                    int gpioValue = 0;
                    if (on) gpioValue += 4;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, mask, gpioValue);
                }
            }
            else
            {
                if (DanteConnected)
                {
                    int mask = 4;
                    int gpioValue = 0;
                    if (on) gpioValue += 4;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, mask, gpioValue);
                }
            }

        }

        /// <summary>
        /// Sets the red Led depending on the state of the client/device.
        /// The property value is set in this function before communicating with the device.
        /// </summary>
        /// <param name="on"></param>
        public void SetRedLed(bool on)
        {
            bool BelongsToInferno = DanteNetworkManager.Instance.EndpointIsAssociatedWithInferno(this);
            bool ClientOnline = IDEForm.Instance.IsOnline;
            bool DanteConnected = this.DanteConnected;

            //This needs to be set no matter what
            this.RedLed = on;

            if (BelongsToInferno)
            {
                if (!ClientOnline)
                {
                    // Mask 8 is bit 3, the bit SetPropertiesFromGpio reads as the red LED.
                    int mask = 8;
                    int gpioValue = 0;
                    if (on) gpioValue += 8;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, mask, gpioValue);
                }
            }
            else
            {
                this.RedLed = on;

                if (DanteConnected)
                {
                    int mask = 8;
                    int gpioValue = 0;
                    if (on) gpioValue += 8;
                    DanteNetworkController.DanteSetGpioValue(this.LabelString, mask, gpioValue);
                }


            }

        }



        /// <summary>
        /// Called whenever a property broadcasts a value change. Forwards the changed value to the device
        /// and notifies the view model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            // Every change to a mic property, including those applied by SetPropertiesFromGpio, is
            // routed here by name to the matching Set* method. The base handler runs first.
            if (args.Property.Name.Equals(PropGreenLed))
            {
                this.SetGreenLed(GreenLed);
            }
            else if (args.Property.Name.Equals(PropRedLed))
            {
                this.SetRedLed(RedLed);
            }
            else if (args.Property.Name.Equals(PropDeviceGain))
            {
                this.SetMicGain(DeviceGain);
            }
            else if (args.Property.Name.Equals(PropDeviceMute))
            {
                SetDeviceMute(this.DeviceMute);
            }
            else if (args.Property.Name.Equals(PropLowCut))
            {
                SetLowCut(LowCut);
            }
            else if (args.Property.Name.Equals(PropPhantom))
            {
                SetPhantomPower(PhantomPower);
            }
            else if (args.Property.Name.Equals(PropRemoteMode))
            {
                this.SetRemoteMode(this.RemoteMode);
            }

            // The view model exists only after CreateNodeWindow, so ?. covers a node whose window
            // was never opened.
            this.NodeViewModel?.NotifyPropertyChanged();
        }

        public DanteMicViewModel NodeViewModel
        {
            get
            {
                return this.nodeViewModel as DanteMicViewModel;
            }
            set
            {
                this.nodeViewModel = value;

            }
        }


        protected override NodeWindow CreateNodeWindow()
        {
            // One window per node; an existing window is returned rather than rebuilt.
            if (this.NodeGui != null)
            {
                return this.NodeGui;
            }

            NodeViewModel = new DanteMicViewModel(this); 
            AtndMicWindow atndMicWindow = new AtndMicWindow(NodeViewModel);
            atndMicWindow.Subtitle = Label.Text;
            atndMicWindow.Title = TitleString;
            atndMicWindow.Closed += new EventHandler(this.nodeGui_Closed);

            WindowInteropHelper wih = new WindowInteropHelper(atndMicWindow);
            // Making the main WinForms form the owner keeps this WPF window above it and minimizes
            // it along with the form.
            wih.Owner = IDEForm.Instance.Handle;

            // Without this call, keyboard input does not reach controls in a modeless WPF window
            // hosted from WinForms.
            ElementHost.EnableModelessKeyboardInterop(atndMicWindow);

            return atndMicWindow;
        }


    }
}
