using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The driver protection (limiter) module of an amplifier output channel. Its hidden mute,
    /// level and polarity follow the channel's output block (OutputPropertyChanged); its limiter
    /// presets fit one kind of output (low impedance, 70 V or 100 V), set from the amplifier's
    /// output configuration.
    /// </summary>
    public class DriverProtection : SPModuleNode
    {
        /// <summary>How the limiters of neighbouring channels are linked (property linkGroup).</summary>
        public enum GroupLinkType
        {
            None = 0,
            Stereo,
            Quad,
        }

        public const string PROP_LINK_GROUP = "linkGroup";

        public DriverProtection() : base()
        {
        }

        /// <summary>Raised on every property change, for the output block of the channel.</summary>
        public event CreatorPropertyEventHandler OutputPropertyChanged;

        /// <summary>The output configuration of the amplifier channel the limiter serves.</summary>
        public NetworkNode.OutputConfigType OutputMode { get; private set; } = NetworkNode.OutputConfigType.Independent;

        /// <summary>Fits the limiter to the channel's output configuration (amplifiers with PowerShare-X).</summary>
        public void InitializePSXLimiter(NetworkNode.OutputConfigType outputType)
        {
            OutputMode = outputType;
        }

        /// <summary>The kind of load an output configuration drives: 0 low impedance, 70 or 100 (volts).</summary>
        private static int LoadKind(NetworkNode.OutputConfigType mode)
        {
            switch (mode)
            {
                case NetworkNode.OutputConfigType.Independent_70V:
                case NetworkNode.OutputConfigType.Bridged_70V:
                case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                    return 70;
                case NetworkNode.OutputConfigType.Independent_100V:
                case NetworkNode.OutputConfigType.Bridged_100V:
                case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                    return 100;
                default:
                    return 0;
            }
        }

        /// <summary>Whether limiter settings made for one output configuration fit the other (same kind of load).</summary>
        public static bool modesAreCompatible(NetworkNode.OutputConfigType mode1, NetworkNode.OutputConfigType mode2)
        {
            return LoadKind(mode1) == LoadKind(mode2);
        }

        public bool modesAreCompatible(DriverProtection node1, DriverProtection node2)
        {
            return node1 != null && node2 != null && modesAreCompatible(node1.OutputMode, node2.OutputMode);
        }

        /// <summary>The limiter meters the amplifier reported last: peak, RMS, total, output level (and clip with PowerShare-X).</summary>
        public float[] MeterValues { get; private set; } = new float[0];

        /// <summary>Takes the amplifier's limiter meters for this channel and shows them in the open form.</summary>
        public void UpdateMeterValues(float[] values)
        {
            MeterValues = values != null ? (float[])values.Clone() : new float[0];
            if (NodeForm != null && !NodeForm.IsDisposed)
                NodeForm.UpdateLevelMeter();
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            OutputPropertyChanged?.Invoke(this, args);
        }

        /// <summary>
        /// The hidden mute, level and polarity follow the channel's output block, as the block
        /// follows them back (Output.RegisterForLimiterUpdates).
        /// </summary>
        public void RegisterForOutputUpdates(Output output)
        {
            output.GonzoOutputPropertyChanged += OnChannelOutputPropertyChanged;
        }

        private void OnChannelOutputPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
                return;
            string name = args.Property.Name;
            string hiddenName = name == Output.PROP_MUTE ? "hiddenMute"
                : name == Output.PROP_LEVEL ? "hiddenLevel"
                : name == Output.PROP_POLARITY ? "hiddenPolarity" : null;
            CreatorProperty hidden = hiddenName != null ? GetProperty(hiddenName) : null;
            object value = args.Property.GetValue();
            if (hidden != null && !Equals(hidden.GetValue(), value))
                hidden.SetValue(value);
        }

        /// <summary>Takes the output configuration of its channel anew, after the amplifier changed it.</summary>
        public void OutputModeChanged()
        {
            Gonzo gonzo = OwnerDSP as Gonzo;
            if (gonzo == null)
                return;
            int index = System.Array.IndexOf(gonzo.gonzoDriverProtect, this);
            if (index >= 0 && index < gonzo.gonzoOutput.Length && gonzo.gonzoOutput[index] != null
                && gonzo.gonzoOutput[index][NetworkNode.PROP_OUTPUT_CONFIG] is NetworkNode.OutputConfigType mode)
                OutputMode = mode;
        }

        /// <summary>
        /// The thresholds of the same names follow the channel's speaker EQ, and a new rail of the
        /// EQ sets them: peak at the rail, RMS at the rms voltage of a sine of that peak.
        /// </summary>
        public void RegisterForPeqUpdates(HybridSpeakerEQ peq)
        {
            peq.PropertyValueChanged += (sender, args) =>
            {
                HybridSpeakerEQ.FollowProperty(this, args, HybridSpeakerEQ.ThresholdPropertyNames);
                if (args != null && args.Property != null && args.Property.Name == HybridSpeakerEQ.PROP_RAIL_VOLTAGE)
                {
                    double rail = System.Convert.ToDouble(args.Property.GetValue());
                    SetThreshold("peakThreshold", rail);
                    SetThreshold("rmsThreshold", System.Math.Round(rail / System.Math.Sqrt(2.0)));
                }
            };
        }

        private void SetThreshold(string name, double value)
        {
            CreatorProperty property = GetProperty(name);
            if (property != null && System.Convert.ToDouble(property.GetValue()) != value)
                property.SetValue(value);
        }

        /// <summary>On a constant-voltage line (70 V or 100 V) the thresholds are fixed by the line: read-only there, editable otherwise.</summary>
        public void SetCvAndEqLock()
        {
            bool constantVoltage = LoadKind(OutputMode) != 0;
            foreach (string name in HybridSpeakerEQ.ThresholdPropertyNames)
            {
                CreatorProperty property = GetProperty(name);
                if (property != null)
                    property.ReadOnly = constantVoltage;
            }
        }
    }
}
