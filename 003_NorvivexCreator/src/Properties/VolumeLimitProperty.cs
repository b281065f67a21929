using System;
using System.Globalization;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Properties
{
    public delegate void VolumeLimitPropertyEventHandler(object sender, VolumeLimitPropertyEventArgs args);

    /// <summary>The limits of a level property changed.</summary>
    public class VolumeLimitPropertyEventArgs : EventArgs
    {
        public VolumeLimitPropertyEventArgs(CreatorProperty property)
        {
            Property = property;
        }

        public CreatorProperty Property { get; private set; }
    }

    /// <summary>
    /// The limits of a level that a volume control moves: the user sets the maximum, minimum and
    /// step of the control within the range and step of the level's definition. A volume is the
    /// number of steps above the minimum (0 is off, below the minimum). For a level of an
    /// amplifier (IsFromGonzo) the maximum cannot go above 0 dB.
    /// </summary>
    public class VolumeLimitProperty : LimitProperty, IVolumeLimit
    {
        private readonly double rangeMin;
        private readonly double rangeMax;
        private readonly double rangeStep;

        public event VolumeLimitPropertyEventHandler UpdatedValues;

        public VolumeLimitProperty(CreatorProperty ownerProperty)
            : base(ownerProperty)
        {
            rangeMin = ToDouble(Min, -60.0);
            rangeMax = ToDouble(Max, 0.0);
            rangeStep = ToDouble(Step, 1.0);
            if (rangeStep <= 0)
                rangeStep = 1.0;
        }

        protected VolumeLimitProperty(VolumeLimitProperty other)
            : base(other)
        {
            rangeMin = other.rangeMin;
            rangeMax = other.rangeMax;
            rangeStep = other.rangeStep;
            IsFromGonzo = other.IsFromGonzo;
        }

        public override LimitProperty Clone(object newOwner)
        {
            return new VolumeLimitProperty(this);
        }

        public bool IsFromGonzo { get; set; }

        public bool ComputeIsFromGonzo()
        {
            return IsFromGonzo;
        }

        private static double ToDouble(object value, double fallback)
        {
            if (value == null)
                return fallback;
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        private double CurrentMin
        {
            get { return ToDouble(Min, rangeMin); }
        }

        private double CurrentMax
        {
            get { return ToDouble(Max, rangeMax); }
        }

        private double CurrentStep
        {
            get { return ToDouble(Step, rangeStep); }
        }

        // The maximum goes from one step above the minimum up to the definition's maximum.
        public double GetMaxValueMax() { return IsFromGonzo ? Math.Min(rangeMax, 0.0) : rangeMax; }
        public double GetMaxValueMin() { return CurrentMin + CurrentStep; }
        public double GetMaxValueStep() { return rangeStep; }

        // The minimum goes from the definition's minimum up to one step below the maximum.
        public double GetMinValueMax() { return CurrentMax - CurrentStep; }
        public double GetMinValueMin() { return rangeMin; }
        public double GetMinValueStep() { return rangeStep; }

        // The step goes from the definition's step up to the whole range.
        public double GetStepValueMax() { return Math.Max(rangeStep, CurrentMax - CurrentMin); }
        public double GetStepValueMin() { return rangeStep; }
        public double GetStepValueStep() { return rangeStep; }

        /// <summary>The level change of one volume step.</summary>
        public double GetVolumeStepValue()
        {
            return CurrentStep;
        }

        /// <summary>The volume (steps above the minimum, 0 for off) of a level.</summary>
        public int LevelToVolume(double level)
        {
            if (level < CurrentMin)
                return 0;
            return (int)Math.Round((Math.Min(level, CurrentMax) - CurrentMin) / CurrentStep) + 1;
        }

        /// <summary>The level nearest to value that is on a step from the minimum and within the limits.</summary>
        public double GetRoundValidValue(double value)
        {
            double min = CurrentMin;
            double max = CurrentMax;
            double clamped = Math.Max(min, Math.Min(max, value));
            double rounded = min + Math.Round((clamped - min) / CurrentStep) * CurrentStep;
            return Math.Round(Math.Min(max, rounded), 6);
        }

        private static double Snap(double value, double min, double max, double step)
        {
            double clamped = Math.Max(min, Math.Min(max, value));
            return Math.Round(min + Math.Round((clamped - min) / step) * step, 6);
        }

        /// <summary>
        /// A new maximum within its range. A typed value (upDownButtonPushed false) is also put on
        /// the step grid; the arrows already move by steps.
        /// </summary>
        public void SetMaxValue(object value, bool upDownButtonPushed)
        {
            double v = ToDouble(value, CurrentMax);
            v = upDownButtonPushed ? Math.Max(GetMaxValueMin(), Math.Min(GetMaxValueMax(), v)) : Snap(v, GetMaxValueMin(), GetMaxValueMax(), rangeStep);
            base.SetMaxValue(v);
            RaiseUpdated();
        }

        public void SetMinValue(object value, bool upDownButtonPushed)
        {
            double v = ToDouble(value, CurrentMin);
            v = upDownButtonPushed ? Math.Max(GetMinValueMin(), Math.Min(GetMinValueMax(), v)) : Snap(v, GetMinValueMin(), GetMinValueMax(), rangeStep);
            base.SetMinValue(v);
            RaiseUpdated();
        }

        public void SetStepValue(object value, bool upDownButtonPushed)
        {
            double v = ToDouble(value, CurrentStep);
            v = upDownButtonPushed ? Math.Max(GetStepValueMin(), Math.Min(GetStepValueMax(), v)) : Snap(v, GetStepValueMin(), GetStepValueMax(), rangeStep);
            base.SetStepValue(v);
            RaiseUpdated();
        }

        public override void SetMaxValue(object value)
        {
            base.SetMaxValue(value);
            RaiseUpdated();
        }

        public override void SetMinValue(object value)
        {
            base.SetMinValue(value);
            RaiseUpdated();
        }

        public override void SetStepValue(object value)
        {
            base.SetStepValue(value);
            RaiseUpdated();
        }

        private void RaiseUpdated()
        {
            UpdatedValues?.Invoke(this, new VolumeLimitPropertyEventArgs(OwnerProperty));
        }
    }
}
