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

        /// <summary>Fits the speaker EQ to the channel's output configuration (amplifiers with PowerShare-X): a new preset is unmodified.</summary>
        public void InitializePSXSpeakerPeq(NetworkNode.OutputConfigType outputType)
        {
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
    }
}
