using System;
using System.Linq;
using System.Text.RegularExpressions;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The delay module: 1, 2, 4 or 8 outputs (type 0..3), each delayed by a number of samples
    /// (properties "time1".."timeN"). The delay is edited in a unit chosen for the whole module
    /// (property unitType); the value in that unit is kept beside the samples ("nonsample1"..),
    /// so that a change of unit shows the same delay. One sample is 1/48000 s.
    /// </summary>
    public class Delay : SPModuleNode
    {
        /// <summary>The units of the delay time. The lower case names are those of the older forms.</summary>
        public enum UnitType
        {
            Sample = 0,
            Milliseconds = 1,
            Meter = 2,
            Millimeter = 3,
            Feet = 4,
            Inch = 5,
            sample = Sample,
            milliseconds = Milliseconds,
            meter = Meter,
            millimeter = Millimeter,
            feet = Feet,
            inch = Inch,
        }

        public const string PROP_TIME = "time";
        public const string PROP_NONSAMPLE = "nonsample";
        public const string PROP_UNIT_TYPE = "unitType";
        public const string PROP_BYPASS = "bypass";

        /// <summary>Samples of the largest delay of the standard devices (3 s at 48 kHz).</summary>
        public const int DefaultMaxSamples = 144000;

        private bool samplesFrozen;

        public Delay() : base()
        {
        }

        /// <summary>
        /// The time property that the user is spinning on a connected device; its changes are
        /// sent while the spin lasts. Null when no spin runs.
        /// </summary>
        public CreatorProperty SurrogateProperty { get; set; }

        /// <summary>The older name of SurrogateProperty.</summary>
        public CreatorProperty GetSerrugate()
        {
            return SurrogateProperty;
        }

        /// <summary>Number of outputs of the module's type.</summary>
        public int OutputCount
        {
            get { return 1 << Math.Min(Math.Max(TypeNumber, 0), 3); }
        }

        public string[] PropertyNames
        {
            get { return Properties.Cast<CreatorProperty>().Select(p => p.Name).ToArray(); }
        }

        public UnitType Units
        {
            get
            {
                object value = this[PROP_UNIT_TYPE];
                return value is UnitType ? (UnitType)value : value != null ? (UnitType)Convert.ToInt32(value) : UnitType.Sample;
            }
        }

        /// <summary>The largest delay in samples: the limit of the time properties, else the standard.</summary>
        public int GetMaxSamples()
        {
            CreatorProperty time = GetProperty(PROP_TIME + 1);
            if (time != null && time.LimitProperty != null)
                return Convert.ToInt32(time.LimitProperty.Max);
            return DefaultMaxSamples;
        }

        /// <summary>Whether the unit values are being written from the samples, so the samples must not follow them.</summary>
        public bool SamplesFrozen()
        {
            return samplesFrozen;
        }

        /// <summary>One sample in the unit.</summary>
        public static double UnitsPerSample(UnitType unit)
        {
            switch (unit)
            {
                case UnitType.Milliseconds: return 1000.0 / 48000.0;
                case UnitType.Meter: return 0.00766875;
                case UnitType.Millimeter: return 7.66875;
                case UnitType.Feet: return 0.0251599375;
                case UnitType.Inch: return 0.301919291666;
                default: return 1.0;
            }
        }

        public double SamplesToUnits(int samples)
        {
            return samples * UnitsPerSample(Units);
        }

        public int UnitsToSamples(double units)
        {
            return (int)Math.Round(units / UnitsPerSample(Units));
        }

        public double samplesToUnits(int samples)
        {
            return SamplesToUnits(samples);
        }

        public int unitsToSamples(double units)
        {
            return UnitsToSamples(units);
        }

        /// <summary>Delay memory that the module takes on its DSP: the samples of all its outputs.</summary>
        public int GetDelayBufferUsageSize()
        {
            int total = 0;
            for (int i = 1; i <= OutputCount; i++)
            {
                object value = this[PROP_TIME + i];
                if (value != null)
                    total += (int)Convert.ToDouble(value);
            }
            return total;
        }

        /// <summary>Writes every output's delay in the current unit from its samples.</summary>
        public void AllDelayDataReCalculate()
        {
            samplesFrozen = true;
            try
            {
                for (int i = 1; i <= OutputCount; i++)
                {
                    CreatorProperty time = GetProperty(PROP_TIME + i);
                    CreatorProperty nonSample = GetProperty(PROP_NONSAMPLE + i);
                    if (time != null && nonSample != null && time.GetValue() != null)
                        nonSample.SetValue(SamplesToUnits((int)Convert.ToDouble(time.GetValue())));
                }
            }
            finally
            {
                samplesFrozen = false;
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args != null && args.Property != null && args.Property.Name == PROP_UNIT_TYPE)
                AllDelayDataReCalculate();
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new Norvivex.Creator.Nodes.SPModules.Views.DelayForm(this);
        }

        /// <summary>The delay follows the alignment delay of the channel's speaker EQ (its time and sample part).</summary>
        public void RegisterForPeqUpdates(HybridSpeakerEQ peq)
        {
            peq.PropertyValueChanged += (sender, args) =>
            {
                if (args == null || args.Property == null)
                    return;
                if (args.Property.Name == LoudspeakerProcessor.PROP_TIME)
                {
                    Properties.CreatorProperty time = GetProperty(PROP_TIME);
                    object value = args.Property.GetValue();
                    if (time != null && value != null && time.GetValue() != null
                        && time.GetValue().GetType() == value.GetType() && !Equals(time.GetValue(), value))
                        time.SetValue(value);
                }
                else
                {
                    HybridSpeakerEQ.FollowProperty(this, args, new[] { PROP_NONSAMPLE });
                }
            };
        }
    }
}
