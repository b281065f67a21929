namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A speaker equalizer: the bands of a parametric EQ plus a high-pass and a low-pass
    /// (bandpass) filter, an overall gain and polarity, loaded from a speaker preset
    /// (initialPresetName, isNorvivexPreset). DataIsModified tells whether the user changed the
    /// preset's data since it was loaded.
    /// </summary>
    public class HybridSpeakerEQ : ParametricEQ
    {
        public const string PROP_INITIAL_PRESET_NAME = "initialPresetName";
        public const string PROP_IS_NORVIVEX_PRESET = "isNorvivexPreset";
        public const string PROP_EQ_GAIN = "eqGain";
        public const string PROP_EQ_POLARITY = "eqPolarity";
        public const string PROP_LOW_TYPE = "lowType";
        public const string PROP_LOW_FREQ = "lowFreq";
        public const string PROP_HIGH_TYPE = "highType";
        public const string PROP_HIGH_FREQ = "highFreq";
        public const string PROP_BANDPASS_BYPASS_HI_PASS = "bandpassBypassHiPass";
        public const string PROP_BANDPASS_BYPASS_LO_PASS = "bandpassBypassLoPass";

        private bool loadingSettings;

        public HybridSpeakerEQ() : base()
        {
        }

        /// <summary>Whether the data differs from the loaded preset.</summary>
        public bool DataIsModified { get; set; }

        /// <summary>While set, bypass-all leaves the bandpass bypasses alone (a sweep measurement runs).</summary>
        public bool FreezeBandpassBypassForSweep { get; set; }

        /// <summary>Locks or unlocks the equalizer's settings.</summary>
        public virtual void SetPEQLocks(bool lockValue)
        {
            foreach (Properties.CreatorProperty property in Properties)
                property.ReadOnly = lockValue;
            Locked = lockValue;
        }

        /// <summary>Fits the speaker EQ to the channel's output configuration (amplifiers with PowerShare-X): the rail follows the configuration, and a new preset is unmodified.</summary>
        public void InitializePSXSpeakerPeq(NetworkNode.OutputConfigType outputType)
        {
            double rail = GetRailLimitFromMode(outputType);
            Properties.CreatorProperty railProp = GetProperty(PROP_RAIL_VOLTAGE);
            if (railProp != null && System.Convert.ToDouble(railProp.GetValue()) != rail)
            {
                railProp.SetValue(rail);
            }
            DataIsModified = false;
        }

        /// <summary>Called before a project's values are put into the node: they are not user changes.</summary>
        public void BeforeSettingsLoaded()
        {
            loadingSettings = true;
        }

        public void AfterSettingsLoaded()
        {
            loadingSettings = false;
        }

        protected override void OnPropertyValueChanged(object sender, Properties.CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (!loadingSettings && args != null && args.Property != null
                && args.Property.Name != PROP_INITIAL_PRESET_NAME && args.Property.Name != PROP_IS_NORVIVEX_PRESET)
                DataIsModified = true;
        }

        public const string PROP_RAIL_VOLTAGE = "railVoltage";

        /// <summary>The filter settings of the bandpass that the channel's crossover shares by name.</summary>
        internal static readonly string[] BandpassPropertyNames = { PROP_LOW_TYPE, PROP_LOW_FREQ, PROP_HIGH_TYPE, PROP_HIGH_FREQ };

        /// <summary>Whether the equalizer holds a speaker preset (one was loaded into it).</summary>
        public bool IsSpeakerPreset
        {
            get { return !string.IsNullOrEmpty(GetPropertyValue(PROP_INITIAL_PRESET_NAME) as string); }
        }

        /// <summary>
        /// The peak voltage the output reaches in the configuration: a 70 V line peaks at 100 V, a
        /// 100 V line at 142 V (as the limiter thresholds of those modes); low-impedance modes
        /// reach the full rail, the top of the railVoltage range.
        /// </summary>
        public double GetRailLimitFromMode(NetworkNode.OutputConfigType mode)
        {
            switch (mode)
            {
                case NetworkNode.OutputConfigType.Independent_70V:
                case NetworkNode.OutputConfigType.Bridged_70V:
                case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                    return 100.0;
                case NetworkNode.OutputConfigType.Independent_100V:
                case NetworkNode.OutputConfigType.Bridged_100V:
                case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                    return 142.0;
                default:
                    Properties.CreatorProperty rail = GetProperty(PROP_RAIL_VOLTAGE);
                    if (rail == null)
                        return 0.0;
                    return rail.LimitProperty != null && rail.LimitProperty.Max != null
                        ? System.Convert.ToDouble(rail.LimitProperty.Max)
                        : System.Convert.ToDouble(rail.GetValue());
            }
        }

        /// <summary>The peak threshold follows the rail: the output's peak voltage.</summary>
        public void SetPeakThresholdFromRailVoltage(double railVoltage)
        {
            SetIfPresent("peakThreshold", railVoltage);
        }

        /// <summary>The RMS threshold follows the rail: the rms voltage of a sine at that peak (142 V gives 100 V).</summary>
        public void SetRmsThresholdFromRailVoltage(double railVoltage)
        {
            SetIfPresent("rmsThreshold", System.Math.Round(railVoltage / System.Math.Sqrt(2.0)));
        }

        /// <summary>Fits the equalizer to a new output configuration of its channel: the preset fits anew and the rail follows the mode.</summary>
        public void OutputModeChanged(NetworkNode.OutputConfigType mode)
        {
            InitializePSXSpeakerPeq(mode);
        }

        /// <summary>The bandpass follows the one of the channel's crossover (filter settings of the same names).</summary>
        public void RegisterForBandPassUpdates(Crossover crossover)
        {
            crossover.PropertyValueChanged += (sender, args) => FollowProperty(this, args, BandpassPropertyNames);
        }

        private void SetIfPresent(string propertyName, double value)
        {
            Properties.CreatorProperty property = GetProperty(propertyName);
            if (property != null && System.Convert.ToDouble(property.GetValue()) != value)
                property.SetValue(value);
        }

        /// <summary>
        /// Gives the target's property of the changed one's name (one of names) the new value,
        /// when it holds a value of that type and a different one.
        /// </summary>
        internal static void FollowProperty(AbstractNode target, Properties.CreatorPropertyEventArgs args, string[] names)
        {
            if (args == null || args.Property == null || System.Array.IndexOf(names, args.Property.Name) < 0)
                return;
            Properties.CreatorProperty property = target.GetProperty(args.Property.Name);
            object value = args.Property.GetValue();
            object current = property != null ? property.GetValue() : null;
            if (value != null && current != null && current.GetType() == value.GetType() && !Equals(current, value))
                property.SetValue(value);
        }

        /// <summary>The limiter thresholds that the speaker EQ and the channel's limiter share by name.</summary>
        internal static readonly string[] ThresholdPropertyNames = { "peakThreshold", "rmsThreshold" };

        /// <summary>Follows the output configuration of the channel's output block (OutputModeChanged).</summary>
        public void RegisterForOutputUpdates(Output output)
        {
            output.GonzoOutputPropertyChanged += (sender, args) =>
            {
                if (args != null && args.Property != null && args.Property.Name == Output.PROP_MODE
                    && args.Property.GetValue() is NetworkNode.OutputConfigType mode)
                    OutputModeChanged(mode);
            };
        }

        /// <summary>The thresholds of the same names follow the channel's limiter.</summary>
        public void RegisterForLimiterUpdates(DriverProtection limiter)
        {
            limiter.PropertyValueChanged += (sender, args) => FollowProperty(this, args, ThresholdPropertyNames);
        }

        /// <summary>Puts the equalizer in force (the speaker preset applies) or bypasses it all.</summary>
        public void ApplySpeakerPreset(bool apply)
        {
            Properties.CreatorProperty bypassAll = GetProperty(PROP_BYPASS_ALL);
            if (bypassAll != null && !Equals(bypassAll.GetValue(), !apply))
                bypassAll.SetValue(!apply);
        }
    }
}
