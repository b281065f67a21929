/*
 * Computes per-channel delays that steer and spread one beam of a line array, converts them to
 * sample counts, and writes them together with a matching array EQ into ActiveConfiguration before
 * queuing the delay, gain and EQ sends for that beam. The same partial class also picks a fallback
 * power-on preset and adds a toggle item to the context menu. It sends RECOVER commands to every
 * module except a chosen source and then queues a preset retrieval. It also exposes status flags
 * that notify the view model only when they change, flags that stay raised for 60 s after the last
 * NACK or timeout, and debug output filtered by view-model switches.
 */
namespace Norvivex.Creator.Nodes
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Management;
    using System.Windows.Forms;
    using Norvivex.Creator.Net.Firmware;
    using Nodes;
    using Newtonsoft.Json;

    //As a smart node, this class implements what a BMW looks like to the IDE
    public partial class BMW : SmartNode, IBmwMessageSender, Norvivex.Creator.Net.Firmware.IDebugWriteLine
    {
        #region Beam Steering related methods

        ///////////////////////////////////////////////////////////////////////////////
        // Steering methods
        ///////////////////////////////////////////////////////////////////////////////

        private void SetBeamSteering(double steer, double spread, int beam)
        {
            ReadSettings();
            // C is the length of the array, measured from the first to the last driver position,
            // so driverZPos must hold at least ModuleCount * ChannelsPerModule entries.
            double C = driverZPos[ActiveConfiguration.ModuleCount * ChannelsPerModule - 1] - driverZPos[0];
            double spreadAngle = 0.0;
            // With no quadratic for this module count, spreadAngle stays 0, so the sine below is 0
            // and R becomes infinite, which makes the loop skip spreading.
            if (spreadPolynomials.ContainsKey(ActiveConfiguration.ModuleCount))
            {
                var polynomials = spreadPolynomials[ActiveConfiguration.ModuleCount];
                // The quadratic maps the requested spread to an arc angle in degrees.
                spreadAngle = polynomials.Item1 * spread * spread + polynomials.Item2 * spread + polynomials.Item3;
            }
            // R is the radius of a circle whose chord C subtends spreadAngle, from chord =
            // 2R·sin(θ/2); for example C = 2 m and θ = 60° gives R = 2 / (2·0.5) = 2 m.
            double R = C / (2 * Math.Sin(spreadAngle * Math.PI / 180.0 / 2));

            double[] steeringDelays = new double[ActiveConfiguration.ModuleCount * ChannelsPerModule];
            double[] spreadingDelays = new double[ActiveConfiguration.ModuleCount * ChannelsPerModule];
            double[] totalDelays = new double[ActiveConfiguration.ModuleCount * ChannelsPerModule];

            double c_at_temp = Norvivex.Creator.General.IDEForm.Instance.Temperature.GetValueTo(Norvivex.Creator.General.TemperatureTypes.MeterPerSecond);

            // Using ChannelsPerModule * ModuleCount to make explicit use of vector size instead of relying on 
            // up-front knowledge that vectors are 36 long in Fehltka config.
            var curDriverZPos = GetCenteredDriverZPositions();
            for (int I = 0; I < ActiveConfiguration.ModuleCount * ChannelsPerModule; I++)
            {
                // The delay grows linearly with position and tilts the wavefront by steer degrees;
                // for example z = 0.5 m, steer = 30° and c = 343 m/s give 0.5·0.5/343 ≈ 0.73 ms,
                // and the value is negative for drivers below the centre.
                steeringDelays[I] = curDriverZPos[I] * Math.Sin(steer * Math.PI / 180.0 ) / c_at_temp;

                // Spreading applies only above 1 degree and only when a finite radius exists;
                // otherwise that channel's spreading delay stays 0.
                if (spread > 1.0 && !double.IsInfinity(R))
                {
                    double spreadAngle2 = Math.Asin(curDriverZPos[I] / R);
                    // R·(1 − cos α) is how far the arc sits behind the straight array at this
                    // driver; for example R = 2 m and z = 1 m give α = 30° and 2·(1 − 0.866) ≈
                    // 0.268 m, about 0.78 ms.
                    spreadingDelays[I] = R * (1.0 - Math.Cos(spreadAngle2)) / c_at_temp;
                }
            }

            // Each array is shifted so that its smallest delay is 0, which turns negative steering
            // delays into usable ones.
            NormalizeDelayArray(steeringDelays);
            NormalizeDelayArray(spreadingDelays);

            for (int I = 0; I < ActiveConfiguration.ModuleCount * ChannelsPerModule; I++)
            {
                totalDelays[I] = spreadingDelays[I] + steeringDelays[I];
            }

            // This is normalised again because the two minima can fall on different channels, so
            // the sum may no longer start at 0.
            NormalizeDelayArray(totalDelays);

            for (int I = 0; I < ActiveConfiguration.ModuleCount * ChannelsPerModule; I++)
            {
                // Seconds are scaled to microseconds and passed to GetSampleCount; the stored
                // channel delay is that result as a float.
                float textValue = (float)GetSampleCount((float)((totalDelays[I]) * SECS_TO_USECS), true) ;
                // Channel numbers are 1-based here, while the arrays are 0-based.
                ActiveConfiguration.SetChannelDelay(beam, I + 1, textValue);
                // Every channel gets unity gain, which fits the GainShade = false setting below.
                ActiveConfiguration.SetChannelGain(beam, I + 1, 1.0f);
            }

            GetArrayEqForSpread(spread, out int frequency, out float slope, out float gain);

            // Only beam 1 selects the Beam1 fields, and any other beam number writes the Beam2
            // fields.
            if (beam == 1)
            {
                ActiveConfiguration.Beam1Algorithm = BasicSteerSpread;
                ActiveConfiguration.Beam1SteerAngle = steer;
                ActiveConfiguration.Beam1SpreadAngle = spread;
                ActiveConfiguration.Beam1MainDelayMicroseconds = 0.0f;
                ActiveConfiguration.Beam1GainShade = false;
                ActiveConfiguration.Beam1ArrayEqFrequency = frequency;
                ActiveConfiguration.Beam1ArrayEqQ = slope;
                ActiveConfiguration.Beam1ArrayEqGain = gain;
                ActiveConfiguration.Beam1ArrayEqBypass = false;
                // The default EQ fields are copied from the values just set, so the computed EQ
                // becomes the default for this beam.
                ActiveConfiguration.DefaultBeam1ArrayEqFrequency = ActiveConfiguration.Beam1ArrayEqFrequency;
                ActiveConfiguration.DefaultBeam1ArrayEqQ = ActiveConfiguration.Beam1ArrayEqQ;
                ActiveConfiguration.DefaultBeam1ArrayEqGain = ActiveConfiguration.Beam1ArrayEqGain;
                ActiveConfiguration.DefaultBeam1ArrayEqBypass = ActiveConfiguration.Beam1ArrayEqBypass;
            }
            else
            {
                ActiveConfiguration.Beam2Algorithm = BasicSteerSpread;
                ActiveConfiguration.Beam2SteerAngle = steer;
                ActiveConfiguration.Beam2SpreadAngle = spread;
                ActiveConfiguration.Beam2MainDelayMicroseconds = 0.0f;
                ActiveConfiguration.Beam2GainShade = false;
                ActiveConfiguration.Beam2ArrayEqFrequency = frequency;
                ActiveConfiguration.Beam2ArrayEqQ = slope;
                ActiveConfiguration.Beam2ArrayEqGain = gain;
                ActiveConfiguration.Beam2ArrayEqBypass = false;
                ActiveConfiguration.DefaultBeam2ArrayEqFrequency = ActiveConfiguration.Beam2ArrayEqFrequency;
                ActiveConfiguration.DefaultBeam2ArrayEqQ = ActiveConfiguration.Beam2ArrayEqQ;
                ActiveConfiguration.DefaultBeam2ArrayEqGain = ActiveConfiguration.Beam2ArrayEqGain;
                ActiveConfiguration.DefaultBeam2ArrayEqBypass = ActiveConfiguration.Beam2ArrayEqBypass;
            }

            // The sends come only after the configuration holds the new values, because they are
            // queued for this beam from that configuration.
            ActiveConfiguration.SendChannelDelayValues(beam);
            ActiveConfiguration.SendChannelGainValues(beam);
            ActiveConfiguration.SendArrayEqValueSequence(beam);

            ActiveConfiguration.ArrayPitch = InputGainZerodBString;
            // A freshly computed steering result is marked as free of preset conflicts.
            ActiveConfiguration.Conflict = BmwConfiguration.PresetConflict.NoConflict;
        }

        private void NormalizeDelayArray(double[] array)
        {
            // Min throws on an empty array; for example [-3, 0, 2] becomes [0, 3, 5].
            double min = array.Min();

            for (int I = 0; I < array.Length; I++)
            {
                array[I] -= min;
            }
        }

        private void GetArrayEqForSpread(double spread, out int freq, out float slope, out float gain)
        {
            // These defaults are returned when no table exists for the module count or when the
            // spread exceeds every record.
            freq = AudioLevelTimerIntervalSlow;
            slope = 1.0f;
            gain = 0.0f;
            //round the spread to the midpoint of the 5 degree increment it falls in
            double spreadRounded = (Math.Floor((spread + 2.5) / 5.0)) * 5.0;
            if (ArrayEqMap.ContainsKey((int)(ActiveConfiguration.ModuleCount)))
            {
                var records = ArrayEqMap[ActiveConfiguration.ModuleCount];
                // The first record in array order whose spread is at least the rounded value wins,
                // so with records in ascending order this is the smallest entry that covers the
                // spread.
                for (int I = 0; I < records.Length; I++)
                {
                    if (spreadRounded <= records[I].spread)
                    {
                        freq = records[I].frequency;
                        slope = records[I].slope;
                        gain = records[I].gain;
                        break;
                    }
                }
            }
        }


        private void AutoSelectPowerOnPreset()
        {
            int originalPresetCount = PowerOnPreset;

            // A preset number of 1 to 10 whose slot has no name triggers a replacement, and the
            // range test runs first so that no other value is used as an index.
            if ((originalPresetCount > 0 && originalPresetCount <= 10) && string.IsNullOrEmpty(BmwConfigurations[originalPresetCount].Name))
            {
                // The first named configuration with a positive PresetIndex, in list order,
                // becomes the new power-on preset.
                BmwConfiguration nextNamedConfiguration = BmwConfigurations.Where(x => (x.PresetIndex > 0 && !string.IsNullOrEmpty(x.Name))).FirstOrDefault();
                if (nextNamedConfiguration != null)
                {
                    PowerOnPreset = nextNamedConfiguration.PresetIndex;
                }
                else if (vm != null)
                {
                    vm.ModelPropertyChanged("PowerOnPreset");
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Implements the default BMW context menu, with SmartNode's context menu functionality 
        /// overridden to allow a default to be set. 
        /// </summary>
        /// <returns>The resulting default menu</returns>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            ContextMenu cm = base.CreateContextMenu(fromGraphView);
            // A null menu from the base class is returned unchanged, without the extra items.
            if (cm != null)
            {
                IDE.Menus.MenuItemEx miSep = new IDE.Menus.MenuItemEx("-", null);
                IDE.Menus.MenuItemEx miBeamDestMode = new IDE.Menus.MenuItemEx("Always show Beam Config Destination Window",
                    (o, e) =>
                    {
                        // The handler flips the IDE-wide flag each time the item is clicked.
                        Norvivex.Creator.General.IDEForm.Instance.AlwaysShowBeamConfigDestinationWindow = !Norvivex.Creator.General.IDEForm.Instance.AlwaysShowBeamConfigDestinationWindow;
                    });
                // The check mark reflects the flag's value at the time the menu is built.
                miBeamDestMode.Checked = Norvivex.Creator.General.IDEForm.Instance.AlwaysShowBeamConfigDestinationWindow;
                cm.MenuItems.Add(miSep);
                cm.MenuItems.Add(miBeamDestMode);
            }
            return cm;


        }

        /// <summary>
        /// Unique to Fehltka, a replacement for the old Ackley RETRIEVE_PRESETS command for module sync.
        /// Instead of copying from one of the 40 preset slots, RECOVER recreates one of the USER presets from the backup flash. 
        /// </summary>
        /// <param name="destModule">Module to target</param>
        /// <param name="sourceModule">Module to recover FROM</param>
        private void Send_Recover(int destModule, int sourceModule)
        {
            // RecoverCmd is formatted with the destination module first and the source module
            // second.
            string message = string.Format(RecoverCmd, destModule, sourceModule );
            EnqueueBmwCommand(message);
        }

        public void RecoverPresets()
        {
            Norvivex.Creator.Nodes.Endpoints.Views.BmwRecoverPresetWindow window = new Norvivex.Creator.Nodes.Endpoints.Views.BmwRecoverPresetWindow();
            window.ModuleCount = ModuleCount;
            // InverseArray tells the dialog the module order, which matches the
            // GetModuleIndexFromLoopIndex mapping used below.
            window.InverseArray = InverseOrder;

            var interopHelper = new System.Windows.Interop.WindowInteropHelper(window);
            // The dialog is owned by the main IDE form's handle, so it stays above that form.
            interopHelper.Owner = Norvivex.Creator.General.IDEForm.Instance.Handle;

            //allow tab key to navigate to child controls
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(window);

            // ShowDialog returns a bool?, and only an explicit true proceeds, while false or null
            // leaves the modules untouched.
            bool? result = window.ShowDialog();

            if (result == true)
            {
                for (int I = 1; I <= ModuleCount; I++)
                {
                    // Every module except the chosen source is told to recover from the source,
                    // with loop positions from 1 to ModuleCount mapped to module indices.
                    if (I != window.ModuleSource)
                    {
                        Send_Recover(GetModuleIndexFromLoopIndex(I), GetModuleIndexFromLoopIndex(window.ModuleSource));
                    }
                }
                // A retrieval entry is queued after all the recover commands, so presets are read
                // back only after those commands.
                messageQueue.Enqueue(new Tuple<string, MessageType, int>("", MessageType.RetrievePresets, 0));
            }

        }

        public bool HasPresetConflict
        {
            get
            {
                // Everything but 0 (NoConflict) will indicate a conflict
                if ((BmwConfigurations.Where(x => x.Name.Length > 0)).Any(x => x.Conflict != BmwConfiguration.PresetConflict.NoConflict))
                {
                    return true;
                }

                return false;
            }
        }

        public bool LostSlaveModule
        {
            get 
            {
                return lostSlaveModule; 
            }
            set
            {
                // The view model is notified only on a real change, so setting the same value
                // again raises nothing.
                if (lostSlaveModule != value)
                {
                    lostSlaveModule = value;
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("LostSlaveModule");
                    }
                }
            }
        }

        public bool LostAmpBoard
        {
            get 
            {
                // The value is true if any of the three boards is lost.
                return (LostAmpBoard1 || LostAmpBoard2 || LostAmpBoard3); 
            }
        }

        public bool LostAmpBoard1
        {
            get 
            {
                return lostAmpBoard1; 
            }
            set
            {
                if (lostAmpBoard1 != value)
                {
                    lostAmpBoard1 = value;
                    if (vm != null)
                    {
                        // Each board setter raises "LostAmpBoard", the name of the combined
                        // property, because that is the value a change affects.
                        vm.ModelPropertyChanged("LostAmpBoard");
                    }
                }
            }
        }

        public bool LostAmpBoard2
        {
            get 
            {
                return lostAmpBoard2; 
            }
            set
            {
                if (lostAmpBoard2 != value)
                {
                    lostAmpBoard2 = value;
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("LostAmpBoard");
                    }
                }
            }
        }

        public bool LostAmpBoard3
        {
            get
            {
                return lostAmpBoard3; 
            }
            set
            {
                if (lostAmpBoard3 != value)
                {
                    lostAmpBoard3 = value;
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("LostAmpBoard");
                    }
                }
            }
        }

        //Error specific members and methods

        private DateTime? TimeOfLastNack
        {
            get
            {
                return timeOfLastNack;
            }
            set
            {
                // Unlike the flag setters, this one notifies on every assignment, including a
                // repeated value.
                timeOfLastNack = value;
                if (vm != null)
                {
                    vm.ModelPropertyChanged("NackRecentlySeen");
                }
            }
        }
        public bool NackRecentlySeen
        {
            get
            {
                if (timeOfLastNack != null)
                {
                    // The flag is true for 60 000 ms after the last NACK; it is computed on each
                    // read and stays false while no NACK has been recorded.
                    if (timeOfLastNack.Value.AddMilliseconds(60000) > DateTime.Now)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        private DateTime? TimeOfLastTimeout
        {
            get
            {
                return timeOfLastTimeout;
            }
            set
            {
                timeOfLastTimeout = value;
                if (vm != null)
                {
                    vm.ModelPropertyChanged("TimeoutRecentlySeen");
                }
            }
        }
        public bool TimeoutRecentlySeen
        {
            get
            {
                if (timeOfLastTimeout != null)
                {
                    // This uses the same 60-second window as NackRecentlySeen, measured from the
                    // last timeout.
                    if (timeOfLastTimeout.Value.AddMilliseconds(60000) > DateTime.Now)
                    {
                        return true;
                    }
                }

                return false;
            }
        }


        private void SendUpdateLastLoadedPreset(int presetNumber)
        {
            // The message text is empty, and the preset number travels in the integer slot of the
            // queue entry.
            messageQueue.Enqueue(new Tuple<string, MessageType, int>("", MessageType.UpdateLastLoadedPreset, presetNumber));
        }

        /// <summary>
        /// Output debug messages as specified
        /// </summary>
        /// <param name="message">The debugMessage</param>
        public void debugWriteLine(string message, DebugMessageType type = DebugMessageType.Nonmessage)
        {
            // Without a view model, nothing is written, not even to the console.
            if (vm != null)
            {
                // Sent and received messages are shown only when their switch is on, and any
                // message containing "AUDIOLEVEL" also needs ShowAudioLevelMessages; non-message
                // output has its own switch.
                if ((type == DebugMessageType.Received && vm.ShowReceivedMessages && (!message.Contains("AUDIOLEVEL") || vm.ShowAudioLevelMessages)) ||
                    (type == DebugMessageType.Sent && vm.ShowSentMessages  && (!message.Contains("AUDIOLEVEL") || vm.ShowAudioLevelMessages))||
                    (type == DebugMessageType.Nonmessage && vm.ShowNonMessageDebug))
                {
                    string result;
                    if (vm.ShowTimeStamps)
                    {
                        // The timestamp has hundredths of a second, for example "14:03:07.42,
                        // text".
                        result = String.Format("{0}, {1}", DateTime.Now.ToString("HH:mm:ss.ff"), message);
                    }
                    else
                    {
                        result = message;
                    }

                    Console.WriteLine(result);

                    if (vm != null)
                    {
                        vm.AddDisplayMessage(result);
                    }
                }
            }
        }

        private class ReceivedGetDataException : Exception
        {
            public ReceivedGetDataException(string message) : base(message)
            {

            }
        }
        #region TFTP related methods and constants

        /// <summary>
        /// Each entry links an upper spread bound in degrees to an EQ frequency, slope and gain
        /// that GetArrayEqForSpread returns.
        /// </summary>
        private struct ArrayEqRecord
        {
            public float spread;
            public int frequency;
            public float slope;
            public float gain;
            public ArrayEqRecord(float spread, int frequency, float slope, float gain)
            {
                this.spread = spread;
                this.frequency = frequency;
                this.slope = slope;
                this.gain = gain;
            }
        }

        /// <summary>
        /// These are static and shared by all instances; the key is the module count and the tuple
        /// holds the quadratic coefficients for x², x and the constant.
        /// </summary>
        private static Dictionary<int, System.Tuple<double, double, double>> spreadPolynomials = new Dictionary<int, Tuple<double, double, double>>();

        /// <summary>
        /// This is keyed by module count, and each array is scanned in order by
        /// GetArrayEqForSpread.
        /// </summary>
        private static Dictionary<int, ArrayEqRecord[]> ArrayEqMap = new Dictionary<int, ArrayEqRecord[]>();

        private enum FirmwareUpdateFailureCode
        {
            /// <summary>
            /// Zero means success, and each failure uses a distinct code from 101 to 111.
            /// </summary>
            UpdateSuccessful = 0,
            PacketTransferFailed = 101,
            ModuleCountAndVersionCheckTimeout = 102,
            ModuleCountDecreased = 103,
            TwoModuleVersionMismatch = 104,
            ThreeModuleVersionMismatch = 105,
            UdpClientSetupFailure = 106,
            AsyncMessageBeginReceiveException = 107,
            AsyncMessageCallbackException = 108,
            AsyncFailMessageReceived = 109,
            AsyncMessageWaitTimeout = 110,
            SocketExceptionReceived = 111,
        }

        #endregion //TFTP related methods and constants

        #region WindowsFormsIntegration SnapIn class implementations -------------------------------------

        private delegate void OnMessageSentInvoker(bool successSend);

        #endregion

        #region Enums

        private enum StatusType
        {
            Warning,
            Fault
        }

        public enum ModuleStatus
        {
            Unknown,
            NoIssues,
            Warning,
            Fault
        }

        private enum PresetConflict
        {
            NoConflict,
            ModuleOrderConflict,
            PresetMismatch,
            ModuleCountConflictLess,
            ModuleCountConflictMore
        }

        private enum MessageType
        {
            Message,
            CopyPreset,
            SetCurrentPreset,
            EndOfSequence,
            Mute,
            PresetSyncComplete,
            RetrievePresets,
            UpdateFaults,
            Delay,
            WaitForContinue,
            UpdateLastLoadedPreset,
            VersionInfoUpdated,
        }

        public enum InputType
        {
            Dante,
            Analog
        }

        public enum InputGainOption
        {
            Zero_dB,
            Plus14dB,
            Plus24dB
        }

        public enum TemperatureCommandOptions
        {
            NTCTemp0_DAE1,
            NTCTemp1_DAE1,
            NTCTemp0_DAE2,
            NTCTemp1_DAE2
        }

        public enum ArrayEqK
        {
            /// <summary>
            /// The numbering starts at 1, so Q, gain and bypass are 2, 3 and 4.
            /// </summary>
            frequency = 1,
            Q,
            gain,
            bypass,
        }

        public enum LimiterTestOptions
        {
            Off,
            TestChannel1,
            TestChannel2,
            TestChannel3,
            TestChannel4,
        }

        public enum DriverCheckEntity
        {
            Array,
            Module,
            Driver,
        }

        public enum DriverCheckModes
        {
            Off,
            Internal,
            External,
        }

        public enum BackupStrategyType
        {
            Force,
            SignalPresence,
        }

        public enum SpeakerEqType
        {
            Voice,
            Music,
        }
        #endregion
    }
}
