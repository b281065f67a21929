/*
 * Holds one array configuration, raises PropertyChanged through Set or Changed when its values are
 * set, and hands its values to the device through an IBmwMessageSender. The per-beam values live
 * in two BeamValues objects that Beam selects. CopyPresetValues takes a deep copy of another
 * configuration. SendChangedConfiguration compares this configuration with the previously sent one
 * and sends only the differences, inside one batch. StoredTypesBinder limits which types reading
 * stored data may create. Because the sender is not serialized, it is null after a read, and every
 * Send method does nothing until Sender is assigned again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// One configuration of a beam-steering array: index 0 of the node's list is the live
    /// (active) configuration, 1 to 10 are the stored presets. It holds the input settings and, for
    /// each of the two beams, the main gain and delay, the array EQ band, the steering values and
    /// the per-channel delays and gains; the Send methods hand its values to the array through the
    /// node's message sender. It is stored in the project with BinaryFormatter, so the sender and
    /// the event handlers are not serialized.
    /// </summary>
    [Serializable]
    public class BmwConfiguration : INotifyPropertyChanged
    {
        /// <summary>
        /// Held in Conflict. The constructor starts it at NoConflict and CopyPresetValues carries
        /// it over; nothing else in this class sets it.
        /// </summary>
        public enum PresetConflict
        {
            NoConflict,
            ModuleOrderConflict,
            PresetMismatch,
            ModuleCountConflictLess,
            ModuleCountConflictMore
        }

        /// <summary>
        /// Channels per module, and the largest array the channel tables cover (three modules).
        /// </summary>
        public const int ChannelsPerModule = 12;
        /// <summary>
        /// 36 channels. The channel tables are always this long, and ChannelCount caps how many
        /// channels are sent: five modules would give 60, but only 36 go out.
        /// </summary>
        public const int MaxChannels = ChannelsPerModule * 3;

        /// <summary>
        /// Delay steps per microsecond (the array's sample clock), as BMW.SampleRateUs.
        /// </summary>
        private const double StepsPerMicrosecond = 0.048;

        /// <summary>
        /// Starting values for both the live and the default array EQ band of each beam, so the two
        /// start out equal.
        /// </summary>
        private const int InitialArrayEqFrequency = 1000;
        private const float InitialArrayEqQ = 1.0f;

        /// <summary>
        /// The field: target marks the event's hidden delegate field, so subscribers are not
        /// written with the configuration. After a read the event has no handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Left null when a configuration is read back; assign it through Sender before sending.
        /// </summary>
        [NonSerialized]
        private IBmwMessageSender _sender;

        /// <summary>
        /// Name and Comments never hold null, because their setters turn null into an empty string.
        /// </summary>
        private string _name = string.Empty;
        private string _comments = string.Empty;
        private int _moduleCount = 1;
        private int _beamCount = 1;
        private BMW.InputType _inputSelection = BMW.InputType.Dante;
        private BMW.InputType _activeInputSelection = BMW.InputType.Dante;
        private BMW.BackupStrategyType _backupStrategy = BMW.BackupStrategyType.Force;

        /// <summary>
        /// Both beams always exist, whatever BeamCount says: index 0 is beam 1 and index 1 is beam
        /// 2. The array is readonly, but CopyPresetValues replaces its elements.
        /// </summary>
        private readonly BeamValues[] _beams = { new BeamValues(), new BeamValues() };

        /// <summary>
        /// The sender may be null; the configuration then only holds values. Forced input starts as
        /// Dante, with signal-presence priority Dante first and Analog second.
        /// </summary>
        public BmwConfiguration(int presetIndex, IBmwMessageSender sender)
        {
            PresetIndex = presetIndex;
            _sender = sender;
            Conflict = PresetConflict.NoConflict;
            ArrayPitch = string.Empty;
            InputSelectionForce = BMW.InputType.Dante;
            InputSelectionSPPriorty1 = BMW.InputType.Dante;
            InputSelectionSPPriorty2 = BMW.InputType.Analog;
        }

        /// <summary>
        /// The values of one beam.
        /// </summary>
        [Serializable]
        private class BeamValues
        {
            public float MainGain;
            public uint MainDelaySteps;
            public bool ArrayEqBypass;
            /// <summary>
            /// The live EQ fields are what gets sent; the Default fields only hold the values a
            /// reset returns to.
            /// </summary>
            public int ArrayEqFrequency = InitialArrayEqFrequency;
            public float ArrayEqGain;
            public float ArrayEqQ = InitialArrayEqQ;
            public bool DefaultArrayEqBypass;
            public int DefaultArrayEqFrequency = InitialArrayEqFrequency;
            public float DefaultArrayEqGain;
            public float DefaultArrayEqQ = InitialArrayEqQ;
            public string Algorithm = BMW.BasicSteerSpread;
            public double SteerAngle;
            public double SpreadAngle;
            public bool GainShade;
            public double TopThrowDistance;
            public double TopThrowPitch;
            public double BottomThrowDistance;
            public double BottomThrowPitch;
            /// <summary>
            /// Sized by MaxChannels rather than by the module count. Delays start at 0 and gains at
            /// 1.0 for every channel.
            /// </summary>
            public float[] ChannelDelays = new float[MaxChannels];
            public float[] ChannelGains = Enumerable.Repeat(1.0f, MaxChannels).ToArray();

            /// <summary>
            /// MemberwiseClone shares the two arrays, so they are cloned here. Otherwise a copied
            /// preset and its source would share channel tables, and an edit to one would show in
            /// the other. Algorithm is an immutable string and needs no copy.
            /// </summary>
            public BeamValues Copy()
            {
                var copy = (BeamValues)MemberwiseClone();
                copy.ChannelDelays = (float[])ChannelDelays.Clone();
                copy.ChannelGains = (float[])ChannelGains.Clone();
                return copy;
            }
        }

        /// <summary>
        /// The binder for reading a stored configuration back (BinaryFormatter): it makes only the
        /// types that a configuration stores, and any other type in the data stops the read.
        /// </summary>
        public sealed class StoredTypesBinder : SerializationBinder
        {
            /// <summary>
            /// The type list is matched exactly. DateTime? and DateTime are both listed because
            /// StoredDateTime is nullable.
            /// </summary>
            private static readonly Type[] StoredTypes =
            {
                typeof(BmwConfiguration), typeof(BeamValues), typeof(PresetConflict), typeof(BMW.InputType),
                typeof(BMW.BackupStrategyType), typeof(BMW.InputGainOption), typeof(BMW.SpeakerEqType),
                typeof(DateTime?), typeof(DateTime)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a name it cannot resolve. The list holds no null,
                // so unknown types also throw.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (Array.IndexOf(StoredTypes, type) < 0)
                    throw new SerializationException("A stored configuration holds no " + typeName);
                return type;
            }
        }

        /// <summary>
        /// Beam 2 maps to the second entry, and every other number (1, 0, 3) maps to the first. An
        /// out-of-range beam number therefore reads and writes beam 1.
        /// </summary>
        private BeamValues Beam(int beam)
        {
            return _beams[beam == 2 ? 1 : 0];
        }

        /// <summary>
        /// Raises PropertyChanged only when the value really changes, comparing through
        /// object.Equals. CallerMemberName supplies the property name. For example, setting Name to
        /// "A" twice raises one event.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged without comparing values, so the beam setters that use it notify
        /// even when the same value is assigned.
        /// </summary>
        private void Changed([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Preset

        /// <summary>
        /// 0 for the active configuration, 1 to 10 for the presets.
        /// </summary>
        public int PresetIndex { get; private set; }

        /// <summary>
        /// Public setter, so a configuration read back from storage can get its sender again.
        /// </summary>
        public IBmwMessageSender Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        public string Name { get { return _name; } set { Set(ref _name, value ?? string.Empty); } }

        public string Comments { get { return _comments; } set { Set(ref _comments, value ?? string.Empty); } }

        public DateTime? StoredDateTime { get; set; }

        public PresetConflict Conflict { get; set; }

        public int ModuleCount { get { return _moduleCount; } set { Set(ref _moduleCount, value); } }

        /// <summary>
        /// A change also notifies Beam2MuteActive, which is computed from BeamCount.
        /// </summary>
        public int BeamCount
        {
            get { return _beamCount; }
            set
            {
                if (_beamCount == value) return;
                _beamCount = value;
                Changed();
                Changed(nameof(Beam2MuteActive));
            }
        }

        /// <summary>
        /// Beam 2 is muted while the configuration uses one beam.
        /// </summary>
        public bool Beam2MuteActive { get { return BeamCount < 2; } }

        /// <summary>
        /// True when the array's channel order is top first ("T" in the preset data).
        /// </summary>
        public bool InverseOrder { get; set; }

        public string ArrayPitch { get; set; }

        #endregion

        #region Inputs

        public BMW.InputType InputSelection { get { return _inputSelection; } set { Set(ref _inputSelection, value); } }

        /// <summary>
        /// The input that the array reports in use.
        /// </summary>
        public BMW.InputType ActiveInputSelection { get { return _activeInputSelection; } set { Set(ref _activeInputSelection, value); } }

        /// <summary>
        /// These auto-properties raise no notification. SendChangedConfiguration sends
        /// InputSelectionForce when BackupStrategy is Force, and reacts to the two priorities
        /// otherwise.
        /// </summary>
        public BMW.InputType InputSelectionForce { get; set; }
        public BMW.InputType InputSelectionSPPriorty1 { get; set; }
        public BMW.InputType InputSelectionSPPriorty2 { get; set; }

        public BMW.BackupStrategyType BackupStrategy { get { return _backupStrategy; } set { Set(ref _backupStrategy, value); } }

        /// <summary>
        /// Mapped to strings by InputGainString; any option other than the two plus options sends
        /// the zero dB string.
        /// </summary>
        public BMW.InputGainOption DanteInputGain { get; set; }
        public BMW.InputGainOption AnalogInputGain { get; set; }

        public BMW.SpeakerEqType SpeakerEQ { get; set; }

        #endregion

        #region Beams

        public float Beam1MainGain { get { return Beam(1).MainGain; } set { Beam(1).MainGain = value; Changed(); } }
        public float Beam2MainGain { get { return Beam(2).MainGain; } set { Beam(2).MainGain = value; Changed(); } }

        /// <summary>
        /// The whole step count is what goes to the array; the microsecond properties convert to
        /// and from it.
        /// </summary>
        public uint Beam1MainDelaySteps { get { return Beam(1).MainDelaySteps; } set { Beam(1).MainDelaySteps = value; Changed(); } }
        public uint Beam2MainDelaySteps { get { return Beam(2).MainDelaySteps; } set { Beam(2).MainDelaySteps = value; Changed(); } }

        /// <summary>
        /// The main delay in microseconds; kept as whole delay steps.
        /// </summary>
        public float Beam1MainDelayMicroseconds
        {
            // The getter divides steps by 0.048, so 48 steps read as 1000 µs. The setter rounds,
            // so 100 µs gives 4.8 and is stored as 5 steps, which reads back as about 104.17 µs. A
            // negative value clamps to 0. Math.Round rounds a midpoint to the even number, so 2.5
            // becomes 2. The notification raised carries the name Beam1MainDelaySteps.
            get { return (float)(Beam1MainDelaySteps / StepsPerMicrosecond); }
            set { Beam1MainDelaySteps = (uint)Math.Max(0, Math.Round(value * StepsPerMicrosecond)); }
        }

        public float Beam2MainDelayMicroseconds
        {
            get { return (float)(Beam2MainDelaySteps / StepsPerMicrosecond); }
            // Same conversion for beam 2; the notification names Beam2MainDelaySteps.
            set { Beam2MainDelaySteps = (uint)Math.Max(0, Math.Round(value * StepsPerMicrosecond)); }
        }

        /// <summary>
        /// The live EQ setters notify; SendIndividualArrayEqValue sends these values.
        /// </summary>
        public bool Beam1ArrayEqBypass { get { return Beam(1).ArrayEqBypass; } set { Beam(1).ArrayEqBypass = value; Changed(); } }
        public bool Beam2ArrayEqBypass { get { return Beam(2).ArrayEqBypass; } set { Beam(2).ArrayEqBypass = value; Changed(); } }
        public int Beam1ArrayEqFrequency { get { return Beam(1).ArrayEqFrequency; } set { Beam(1).ArrayEqFrequency = value; Changed(); } }
        public int Beam2ArrayEqFrequency { get { return Beam(2).ArrayEqFrequency; } set { Beam(2).ArrayEqFrequency = value; Changed(); } }
        public float Beam1ArrayEqGain { get { return Beam(1).ArrayEqGain; } set { Beam(1).ArrayEqGain = value; Changed(); } }
        public float Beam2ArrayEqGain { get { return Beam(2).ArrayEqGain; } set { Beam(2).ArrayEqGain = value; Changed(); } }
        public float Beam1ArrayEqQ { get { return Beam(1).ArrayEqQ; } set { Beam(1).ArrayEqQ = value; Changed(); } }
        public float Beam2ArrayEqQ { get { return Beam(2).ArrayEqQ; } set { Beam(2).ArrayEqQ = value; Changed(); } }

        /// <summary>
        /// The array EQ values of the beam file, which a reset returns to.
        /// </summary>
        public bool DefaultBeam1ArrayEqBypass { get { return Beam(1).DefaultArrayEqBypass; } set { Beam(1).DefaultArrayEqBypass = value; } }
        /// <summary>
        /// The default setters raise no notification and no Send method reads them.
        /// CopyPresetValues carries them over inside the beam copy.
        /// </summary>
        public bool DefaultBeam2ArrayEqBypass { get { return Beam(2).DefaultArrayEqBypass; } set { Beam(2).DefaultArrayEqBypass = value; } }
        public int DefaultBeam1ArrayEqFrequency { get { return Beam(1).DefaultArrayEqFrequency; } set { Beam(1).DefaultArrayEqFrequency = value; } }
        public int DefaultBeam2ArrayEqFrequency { get { return Beam(2).DefaultArrayEqFrequency; } set { Beam(2).DefaultArrayEqFrequency = value; } }
        public float DefaultBeam1ArrayEqGain { get { return Beam(1).DefaultArrayEqGain; } set { Beam(1).DefaultArrayEqGain = value; } }
        public float DefaultBeam2ArrayEqGain { get { return Beam(2).DefaultArrayEqGain; } set { Beam(2).DefaultArrayEqGain = value; } }
        public float DefaultBeam1ArrayEqQ { get { return Beam(1).DefaultArrayEqQ; } set { Beam(1).DefaultArrayEqQ = value; } }
        public float DefaultBeam2ArrayEqQ { get { return Beam(2).DefaultArrayEqQ; } set { Beam(2).DefaultArrayEqQ = value; } }

        /// <summary>
        /// Algorithm starts as BMW.BasicSteerSpread. The algorithm, angles and throw values are
        /// stored and copied, but no Send method in this class sends them.
        /// </summary>
        public string Beam1Algorithm { get { return Beam(1).Algorithm; } set { Beam(1).Algorithm = value; Changed(); } }
        public string Beam2Algorithm { get { return Beam(2).Algorithm; } set { Beam(2).Algorithm = value; Changed(); } }
        public double Beam1SteerAngle { get { return Beam(1).SteerAngle; } set { Beam(1).SteerAngle = value; Changed(); } }
        public double Beam2SteerAngle { get { return Beam(2).SteerAngle; } set { Beam(2).SteerAngle = value; Changed(); } }
        public double Beam1SpreadAngle { get { return Beam(1).SpreadAngle; } set { Beam(1).SpreadAngle = value; Changed(); } }
        public double Beam2SpreadAngle { get { return Beam(2).SpreadAngle; } set { Beam(2).SpreadAngle = value; Changed(); } }
        public bool Beam1GainShade { get { return Beam(1).GainShade; } set { Beam(1).GainShade = value; Changed(); } }
        public bool Beam2GainShade { get { return Beam(2).GainShade; } set { Beam(2).GainShade = value; Changed(); } }
        public double Beam1TopThrowDistance { get { return Beam(1).TopThrowDistance; } set { Beam(1).TopThrowDistance = value; Changed(); } }
        public double Beam2TopThrowDistance { get { return Beam(2).TopThrowDistance; } set { Beam(2).TopThrowDistance = value; Changed(); } }
        public double Beam1TopThrowPitch { get { return Beam(1).TopThrowPitch; } set { Beam(1).TopThrowPitch = value; Changed(); } }
        public double Beam2TopThrowPitch { get { return Beam(2).TopThrowPitch; } set { Beam(2).TopThrowPitch = value; Changed(); } }
        public double Beam1BottomThrowDistance { get { return Beam(1).BottomThrowDistance; } set { Beam(1).BottomThrowDistance = value; Changed(); } }
        public double Beam2BottomThrowDistance { get { return Beam(2).BottomThrowDistance; } set { Beam(2).BottomThrowDistance = value; Changed(); } }
        public double Beam1BottomThrowPitch { get { return Beam(1).BottomThrowPitch; } set { Beam(1).BottomThrowPitch = value; Changed(); } }
        public double Beam2BottomThrowPitch { get { return Beam(2).BottomThrowPitch; } set { Beam(2).BottomThrowPitch = value; Changed(); } }

        /// <summary>
        /// Delay of each channel in delay steps (half steps allowed), by array channel from 0.
        /// </summary>
        public float[] Beam1ChannelDelays { get { return Beam(1).ChannelDelays; } }
        /// <summary>
        /// Returns the live table itself, so writing into it changes the configuration without
        /// raising any notification.
        /// </summary>
        public float[] Beam2ChannelDelays { get { return Beam(2).ChannelDelays; } }

        /// <summary>
        /// Linear gain of each channel, by array channel from 0.
        /// </summary>
        public float[] Beam1ChannelGains { get { return Beam(1).ChannelGains; } }
        public float[] Beam2ChannelGains { get { return Beam(2).ChannelGains; } }

        /// <summary>
        /// channel counts from 1; channels past the table are ignored.
        /// </summary>
        public void SetChannelDelay(int beam, int channel, float delay)
        {
            // The check is against MaxChannels, not ModuleCount. With one module, channel 30 is
            // stored but not sent, because ChannelCount is then 12. This method raises no
            // notification.
            if (channel >= 1 && channel <= MaxChannels)
            {
                Beam(beam).ChannelDelays[channel - 1] = delay;
            }
        }

        /// <summary>
        /// Same range rule and no notification; a beam number other than 2 writes beam 1.
        /// </summary>
        public void SetChannelGain(int beam, int channel, float gain)
        {
            if (channel >= 1 && channel <= MaxChannels)
            {
                Beam(beam).ChannelGains[channel - 1] = gain;
            }
        }

        #endregion

        /// <summary>
        /// Takes every stored value of the source; the preset index and the sender stay.
        /// </summary>
        public void CopyPresetValues(BmwConfiguration source)
        {
            // A null source or the configuration itself leaves everything unchanged.
            if (source == null || source == this)
            {
                return;
            }

            // Values are copied through the property setters, so the notifying ones raise their
            // own events. PresetIndex, Sender and ActiveInputSelection are not copied.
            Name = source.Name;
            Comments = source.Comments;
            StoredDateTime = source.StoredDateTime;
            Conflict = source.Conflict;
            ModuleCount = source.ModuleCount;
            BeamCount = source.BeamCount;
            InverseOrder = source.InverseOrder;
            ArrayPitch = source.ArrayPitch;
            InputSelection = source.InputSelection;
            InputSelectionForce = source.InputSelectionForce;
            InputSelectionSPPriorty1 = source.InputSelectionSPPriorty1;
            InputSelectionSPPriorty2 = source.InputSelectionSPPriorty2;
            BackupStrategy = source.BackupStrategy;
            DanteInputGain = source.DanteInputGain;
            AnalogInputGain = source.AnalogInputGain;
            SpeakerEQ = source.SpeakerEQ;
            // Deep copies, so later edits to either configuration's beams or channel tables do not
            // reach the other.
            _beams[0] = source._beams[0].Copy();
            _beams[1] = source._beams[1].Copy();
            // The beam objects were swapped without per-property events; an empty property name
            // tells listeners that every property may have changed.
            Changed(string.Empty);
        }

        #region Sending

        /// <summary>
        /// One module gives 12 channels, two give 24 and three give 36; more modules stay at 36.
        /// Zero or fewer modules give no channels, so the send loops do not run.
        /// </summary>
        private int ChannelCount { get { return Math.Min(MaxChannels, ModuleCount * ChannelsPerModule); } }

        private static string InputGainString(BMW.InputGainOption gain)
        {
            switch (gain)
            {
                case BMW.InputGainOption.Plus14dB: return BMW.InputGainPlus14dBString;
                case BMW.InputGainOption.Plus24dB: return BMW.InputGainPlus24dBString;
                default: return BMW.InputGainZerodBString;
            }
        }

        /// <summary>
        /// Sends the Dante gain for the Dante input and the Analog gain for any other input type.
        /// </summary>
        public void SendInputGain(BMW.InputType type)
        {
            if (Sender == null) return;
            Sender.Send_InputGain(type, InputGainString(type == BMW.InputType.Dante ? DanteInputGain : AnalogInputGain));
        }

        /// <summary>
        /// Beam 2 channels are counted three per module.
        /// </summary>
        public void SendBeam2MuteActive()
        {
            if (Sender == null) return;
            // Sends one message per channel, ModuleCount × 3 in all (two modules give six), each
            // with the same flag; this count is not capped by MaxChannels.
            for (int i = 1; i <= ModuleCount * 3; i++)
            {
                Sender.Send_SetBeam2Mute(i, Beam2MuteActive);
            }
        }

        public void SendMainGainValues(int beam)
        {
            if (Sender == null) return;
            Sender.Send_SetMainGain(beam, 1, Beam(beam).MainGain);
        }

        public void SendMainDelayValues(int beam)
        {
            if (Sender == null) return;
            Sender.Send_SetMainDelay(beam, 1, Beam(beam).MainDelaySteps);
        }

        /// <summary>
        /// Sends only the live EQ value that is asked for; an ArrayEqK value outside the four cases
        /// sends nothing.
        /// </summary>
        public void SendIndividualArrayEqValue(int beam, BMW.ArrayEqK value)
        {
            if (Sender == null) return;
            var values = Beam(beam);
            switch (value)
            {
                case BMW.ArrayEqK.frequency: Sender.Send_SetArrayEqFrequency(beam, 1, values.ArrayEqFrequency); break;
                case BMW.ArrayEqK.Q: Sender.Send_SetArrayEqQ(beam, 1, values.ArrayEqQ); break;
                case BMW.ArrayEqK.gain: Sender.Send_SetArrayEqGain(beam, 1, values.ArrayEqGain); break;
                case BMW.ArrayEqK.bypass: Sender.Send_SetArrayEqBypass(beam, 1, values.ArrayEqBypass); break;
            }
        }

        /// <summary>
        /// Sends frequency, Q, gain, then bypass; each call does its own sender check.
        /// </summary>
        public void SendArrayEqValueSequence(int beam)
        {
            SendIndividualArrayEqValue(beam, BMW.ArrayEqK.frequency);
            SendIndividualArrayEqValue(beam, BMW.ArrayEqK.Q);
            SendIndividualArrayEqValue(beam, BMW.ArrayEqK.gain);
            SendIndividualArrayEqValue(beam, BMW.ArrayEqK.bypass);
        }

        /// <summary>
        /// Sends channels 1 to ChannelCount; values stored past that point in the table are not
        /// sent.
        /// </summary>
        public void SendChannelDelayValues(int beam)
        {
            if (Sender == null) return;
            var delays = Beam(beam).ChannelDelays;
            for (int channel = 1; channel <= ChannelCount; channel++)
            {
                Sender.Send_SetChannelDelay(beam, channel, delays[channel - 1]);
            }
        }

        public void SendChannelGainValues(int beam)
        {
            if (Sender == null) return;
            var gains = Beam(beam).ChannelGains;
            for (int channel = 1; channel <= ChannelCount; channel++)
            {
                Sender.Send_SetChannelGain(beam, channel, gains[channel - 1]);
            }
        }

        /// <summary>
        /// Sends what differs from the previous configuration sent (everything when there is
        /// none), in one batch.
        /// </summary>
        public void SendChangedConfiguration(BmwConfiguration previous)
        {
            // Without a sender, nothing is sent and no batch is started.
            if (Sender == null) return;

            // EndBatchMessage runs in finally, so the batch is closed even if a send throws.
            Sender.StartBatchMessage();
            try
            {
                bool all = previous == null;

                if (all || previous.BackupStrategy != BackupStrategy)
                {
                    Sender.Send_SetBackupStrategyMode(BackupStrategy);
                }
                // Under Force, the forced input is sent when the strategy or the forced input
                // changed. Under any other strategy, the priority message is sent when the
                // strategy or either priority changed. Going from Force to another strategy
                // therefore sends the strategy message and then the priority message.
                if (BackupStrategy == BMW.BackupStrategyType.Force)
                {
                    if (all || previous.BackupStrategy != BackupStrategy || previous.InputSelectionForce != InputSelectionForce)
                    {
                        Sender.Send_SetAudioInput(InputSelectionForce);
                    }
                }
                else if (all || previous.BackupStrategy != BackupStrategy || previous.InputSelectionSPPriorty1 != InputSelectionSPPriorty1 || previous.InputSelectionSPPriorty2 != InputSelectionSPPriorty2)
                {
                    Sender.Send_SetSignalPresencePriority();
                }
                if (all || previous.DanteInputGain != DanteInputGain)
                {
                    SendInputGain(BMW.InputType.Dante);
                }
                if (all || previous.AnalogInputGain != AnalogInputGain)
                {
                    SendInputGain(BMW.InputType.Analog);
                }
                if (all || previous.SpeakerEQ != SpeakerEQ)
                {
                    Sender.Send_SetSpeakerEQ(SpeakerEQ);
                }
                // Mutes are resent only when BeamCount differs; a change in ModuleCount alone does
                // not resend them.
                if (all || previous.BeamCount != BeamCount)
                {
                    SendBeam2MuteActive();
                }

                for (int beam = 1; beam <= 2; beam++)
                {
                    var mine = Beam(beam);
                    // With no previous configuration, theirs is null and every value of both beams
                    // is sent.
                    var theirs = all ? null : previous.Beam(beam);

                    if (theirs == null || theirs.MainGain != mine.MainGain) SendMainGainValues(beam);
                    if (theirs == null || theirs.MainDelaySteps != mine.MainDelaySteps) SendMainDelayValues(beam);
                    if (theirs == null || theirs.ArrayEqFrequency != mine.ArrayEqFrequency) SendIndividualArrayEqValue(beam, BMW.ArrayEqK.frequency);
                    if (theirs == null || theirs.ArrayEqQ != mine.ArrayEqQ) SendIndividualArrayEqValue(beam, BMW.ArrayEqK.Q);
                    if (theirs == null || theirs.ArrayEqGain != mine.ArrayEqGain) SendIndividualArrayEqValue(beam, BMW.ArrayEqK.gain);
                    if (theirs == null || theirs.ArrayEqBypass != mine.ArrayEqBypass) SendIndividualArrayEqValue(beam, BMW.ArrayEqK.bypass);

                    // The loop covers this configuration's ChannelCount, and floats are compared
                    // exactly. For example, after growing from one module to two, channels 13 to
                    // 24 are compared with the previous configuration's stored table entries.
                    for (int channel = 1; channel <= ChannelCount; channel++)
                    {
                        if (theirs == null || theirs.ChannelDelays[channel - 1] != mine.ChannelDelays[channel - 1])
                        {
                            Sender.Send_SetChannelDelay(beam, channel, mine.ChannelDelays[channel - 1]);
                        }
                        if (theirs == null || theirs.ChannelGains[channel - 1] != mine.ChannelGains[channel - 1])
                        {
                            Sender.Send_SetChannelGain(beam, channel, mine.ChannelGains[channel - 1]);
                        }
                    }
                }
            }
            finally
            {
                Sender.EndBatchMessage();
            }
        }

        #endregion
    }
}
