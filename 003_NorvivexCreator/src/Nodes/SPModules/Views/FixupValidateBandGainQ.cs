/*
 * Checks a parametric-EQ band's gain and Qbw against fixed inclusive ranges, and can report,
 * clamp, or mark the band as deletable. The constructor builds one range checker per field, and
 * each public method passes the matching band field to that checker. The ranges never change after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    internal class FixupValidateBandGainQ : Norvivex.Creator.Util.IBandFixupValidator
    {
        private class DataPoint
        {
            private string _label;
            private double _max;
            private double _min;

            /// <summary>
            /// Returns -1 below the minimum, 1 above the maximum and 0 inside the inclusive bounds;
            /// for example, with min 0.1 and max 10, the value 12 gives 1. NaN fails both
            /// comparisons, so it counts as in range.
            /// </summary>
            private int Test(double value)
            {
                if (_min > value)
                {
                    return -1;
                }
                if (value > _max)
                {
                    return 1;
                }
                return 0;
            }

            /// <summary>
            /// Any out-of-range value, high or low, makes the field deletable.
            /// </summary>
            public bool CanDelete(double value)
            {
                return Test(value) != 0;
            }

            public double Clamp(double value)
            {
                switch (Test(value))
                {
                    case -1:
                        return _min;

                    case 0:
                        return value;

                    case 1:
                        return _max;

                    // Test only returns -1, 0 or 1, so this branch is not reached.
                    default:
                        throw new ArgumentException(string.Format("Unexpected result in Clamp():  Test({0}) == {1}", value, Test(value)));
                }
            }

            public DataPoint(string label, double minValue, double maxValue)
            {
                _label = label;
                _max = maxValue;
                _min = minValue;
            }

            public string Validate(double value)
            {
                switch (Test(value))
                {
                    case -1:
                        return string.Format("{0} exceeds min possible {1} of {2}", value, _label, _min);

                    // An empty string marks a passing value, so callers can tell success by its
                    // emptiness.
                    case 0:
                        return string.Empty;

                    case 1:
                        return string.Format("{0} exceeds max possible {1} of {2}", value, _label, _max);

                    default:
                        throw new ArgumentException(string.Format("Unexpected result in Validate():  Test({0}) == {1}", value, Test(value)));
                }
            }
        }

        private FixupValidateBandGainQ.DataPoint _gainData;
        private FixupValidateBandGainQ.DataPoint _qData;

        public bool CanDelete(Norvivex.Creator.Util.PeqBand band)
        {
            // A band can be deleted if either field is out of range; the short-circuit skips the Q
            // check once gain already fails.
            return _gainData.CanDelete(band.Gain) || _qData.CanDelete(band.Qbw);
        }

        public void Clamp(Norvivex.Creator.Util.PeqBand band)
        {
            band.Gain = _gainData.Clamp(band.Gain);
            // Each field is clamped on its own and written back to the band; with gain limits
            // -12..12, a gain of 15 becomes 12 while Qbw is left alone if in range.
            band.Qbw = _qData.Clamp(band.Qbw);
        }

        public FixupValidateBandGainQ(double minGain, double maxGain, double minQ, double maxQ)
        {
            _gainData = new FixupValidateBandGainQ.DataPoint("gain", minGain, maxGain);
            _qData = new FixupValidateBandGainQ.DataPoint("Q", minQ, maxQ);
        }

        /// <summary>
        /// A lazy iterator that always yields two messages, gain first and then Q, with an empty
        /// string for a field that passes.
        /// </summary>
        public IEnumerable<string> Validate(Norvivex.Creator.Util.PeqBand band)
        {
            yield return _gainData.Validate(band.Gain);
            yield return _qData.Validate(band.Qbw);
        }
    }
}
