/*
 * Turns a quantity from 2 to 8 and an angle into three rounded filter values: frequency, gain and
 * tilt. A single manager is created lazily and holds one table of four control points per
 * quantity, at angles 20, 40, 60 and 80. GetFilterParams finds the table through GetDataSet.
 * GetItem then clamps or linearly interpolates a control point for the angle, and that point's own
 * GetFilterParams converts its stored F, Tilt and R into the outputs. A quantity outside 2 to 8
 * yields all zeros.
 */
using Norvivex.LegoLib;
using System;

namespace Norvivex.Creator.Nodes.SPModules
{
    public class ArrayFilterManager
    {
        private static ArrayFilterManager instance;
        /// <summary>
        /// The first read creates the manager and fills the tables through Init, so every later
        /// caller shares the same tables.
        /// </summary>
        public static ArrayFilterManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ArrayFilterManager();
                    instance.Init();
                }
                return instance;
            }
        }

        private void Init()
        {
            PopulateControlPoints();
        }

        private ArrayParamItem[] _q2Array = new ArrayParamItem[4];
        private ArrayParamItem[] _q3Array = new ArrayParamItem[4];
        private ArrayParamItem[] _q4Array = new ArrayParamItem[4];
        private ArrayParamItem[] _q5Array = new ArrayParamItem[4];
        private ArrayParamItem[] _q6Array = new ArrayParamItem[4];
        private ArrayParamItem[] _q7Array = new ArrayParamItem[4];
        private ArrayParamItem[] _q8Array = new ArrayParamItem[4];

        /// <summary>
        /// Holds the seven per-quantity tables, indexed by quantity minus 2; the entries are typed
        /// object, so GetDataSet casts them back to ArrayParamItem[].
        /// </summary>
        private object[] _qArrays = new object[7];

        /// <summary>
        /// Each row gives quantity, angle, F, Tilt and R in constructor order; angles must rise
        /// within a table, because GetItem's clamping and search assume ascending order.
        /// </summary>
        private void PopulateControlPoints()
        {
            _q2Array[0] = new ArrayParamItem(2, 20, 340, -2.0/3.0, 0.96);
            _q2Array[1] = new ArrayParamItem(2, 40, 330, -2.0/3.0, 0.84);
            _q2Array[2] = new ArrayParamItem(2, 60, 330, -2.0/3.0, 0.73);
            _q2Array[3] = new ArrayParamItem(2, 80, 330, -2.0/3.0, 0.665);

            _q3Array[0] = new ArrayParamItem(3, 20, 340, -2.0 / 3.0, 0.885);
            _q3Array[1] = new ArrayParamItem(3, 40, 330, -2.0 / 3.0, 0.71);
            _q3Array[2] = new ArrayParamItem(3, 60, 320, -2.0 / 3.0, 0.635);
            _q3Array[3] = new ArrayParamItem(3, 80, 315, -2.0 / 3.0, 0.57);

            _q4Array[0] = new ArrayParamItem(4, 20, 340, -2.0 / 3.0, 0.8);
            _q4Array[1] = new ArrayParamItem(4, 40, 320, -2.0 / 3.0, 0.64);
            _q4Array[2] = new ArrayParamItem(4, 60, 310, -2.0 / 3.0, 0.57);
            _q4Array[3] = new ArrayParamItem(4, 80, 300, -2.0 / 3.0, 0.52);

            _q5Array[0] = new ArrayParamItem(5, 20, 320, -2.0/3.0, 0.72);
            _q5Array[1] = new ArrayParamItem(5, 40, 320, -2.0/3.0, 0.59);
            _q5Array[2] = new ArrayParamItem(5, 60, 310, -2.0/3.0, 0.52);
            _q5Array[3] = new ArrayParamItem(5, 80, 300, -2.0/3.0, 0.475);

            _q6Array[0] = new ArrayParamItem(6, 20, 320, -2.0 / 3.0, 0.67);
            _q6Array[1] = new ArrayParamItem(6, 40, 320, -2.0 / 3.0, 0.55);
            _q6Array[2] = new ArrayParamItem(6, 60, 300, -2.0 / 3.0, 0.49);
            _q6Array[3] = new ArrayParamItem(6, 80, 300, -2.0 / 3.0, 0.44);

            _q7Array[0] = new ArrayParamItem(7, 20, 320, -2.0/3.0, 0.63);
            _q7Array[1] = new ArrayParamItem(7, 40, 320, -2.0/3.0, 0.52);
            _q7Array[2] = new ArrayParamItem(7, 60, 300, -2.0/3.0, 0.46);
            _q7Array[3] = new ArrayParamItem(7, 80, 300, -2.0/3.0, 0.42);

            _q8Array[0] = new ArrayParamItem(8, 20, 320, -2.0/3.0, 0.6);
            _q8Array[1] = new ArrayParamItem(8, 40, 300, -2.0/3.0, 0.49);
            _q8Array[2] = new ArrayParamItem(8, 60, 300, -2.0/3.0, 0.44);
            _q8Array[3] = new ArrayParamItem(8, 80, 300, -2.0/3.0, 0.4);

            _qArrays[0] = _q2Array;
            _qArrays[1] = _q3Array;
            _qArrays[2] = _q4Array;
            _qArrays[3] = _q5Array;
            _qArrays[4] = _q6Array;
            _qArrays[5] = _q7Array;
            _qArrays[6] = _q8Array;
        }

        public void GetFilterParams(int quantity, int angle, out double freq, out double gain, out double tilt)
        {
            GetFilterParams(quantity, angle, out freq, out gain, out tilt, false);
        }
        
        /// <summary>
        /// Returns null for an unknown quantity. Angles below 20 or above 80 clamp to the first or
        /// last row, an exact row angle returns that row object itself, and any angle in between
        /// builds a new item.
        /// </summary>
        private ArrayParamItem GetItem(int quantity, int angle)
        {
            ArrayParamItem[] dataSet = GetDataSet(quantity);
            if(dataSet == null)
                return null;
            int dataCount = dataSet.Length;
            if (dataSet[0] == null)
                return null;
            if (angle < dataSet[0].Angle)
                return dataSet[0];
            if (angle > dataSet[dataCount-1].Angle)
                return dataSet[dataCount-1];
            int i;
            double a0 = dataSet[0].Angle;
            double a1 = 0;
            // Stops at the first row whose angle is at least the requested one, while a0 keeps the
            // previous row's angle; angle 50 stops at i = 1 with a0 = 40 and a1 = 60.
            for (i = 0; i < dataCount-1; i++)
            {
                a1 = dataSet[i+1].Angle;
                if(angle <= a1)
                    break;
                a0 = a1;
            }
            if (a0 == 0)
                return null;
            if (angle == a0)
                return dataSet[i];
            if (angle == a1)
                return dataSet[i+1];
            a1 = dataSet[i+1].Angle;

            // Linear interpolation of F, R and Tilt between rows i and i+1; for quantity 2 at
            // angle 30, r = 0.5, F = 340 + 0.5 × (330 − 340) = 335 and R = 0.96 + 0.5 × (0.84 −
            // 0.96) = 0.90.
            double r = (angle - a0)/(a1-a0);
            double f0 = dataSet[i].F;
            double f1 = dataSet[i+1].F;
            double f = f0 + (r*(f1-f0));
            double g0 = dataSet[i].R;
            double g1 = dataSet[i+1].R;
            double g = g0 + (r*(g1-g0));
            double t0 = dataSet[i].Tilt;
            double t1 = dataSet[i+1].Tilt;
            double t = t0 + (r*(t1-t0));
            // The interpolated F is truncated to int, not rounded, and the interpolated R goes
            // into the constructor's last slot.
            return new ArrayParamItem(quantity, angle, (int)f, t, g);
        }

        public void GetFilterParams(int quantity, int angle, out double freq, out double gain, out double tilt, bool dump)
        {
            // The out parameters start at zero, so callers get 0, 0, 0 when the quantity is
            // outside 2 to 8 and no item is found.
            freq = 0;
            gain = 0;
            tilt = 0;
            ArrayParamItem item = GetItem(quantity, angle);
            if (item != null)
            {
                item.GetFilterParams(out freq, out gain, out tilt, dump);
            }
        }

        ArrayParamItem[] GetDataSet(int quantity)
        {
            // Quantity 2 maps to slot 0 and quantity 8 to slot 6.
            if ((quantity < 2) || (quantity > 8))
                return null;
            return (ArrayParamItem[]) _qArrays[quantity - 2];
        }
    }

    public class ArrayParamItem
    {
        public ArrayParamItem(int q, int a, int f, double t, double r)
        {
            Quantity = q;
            Angle = a;
            F = f;
            Tilt = t;
            R = r;
        }
        public int Quantity { get; set; }
        public int Angle {get;set;}
        public int F { get; set; } 
        public double Tilt { get; set; } 
        public double R { get; set; } 

        public void GetFilterParams(out double freq, out double gain, out double tilt)
        {
            GetFilterParams(out freq, out gain, out tilt, false);
        }

        public void GetFilterParams(out double freq, out double gain, out double tilt, bool dump)
        {
            // Tilt and freq are computed from the unrounded gain, and rounding happens only
            // afterwards. For the first quantity-2 row (F 340, Tilt −2/3, R 0.96): gain ≈ −0.473,
            // tilt ≈ (−0.0126 + 0.667) / 0.07 ≈ 9.34, and freq = 340 × 0.892 / 0.45 ≈ 674. These
            // round to −0.5, 9.3 and 674.
            gain = -40 * Tilt * Math.Log10(R);
            tilt = (gain * 0.02666666666666667 - Tilt) / 0.07;
            freq = F * (R - 0.068) / 0.45;
            gain = Math.Round(gain, 1);
            tilt = Math.Round(tilt, 1);
            freq = Math.Round(freq, 0);
            // Without dump the method only computes; with dump, the row and the results are
            // written to the debug log, where the third output is labelled Q.
            if (!dump)
                return;
            ApplicationLog.Debug("\nTest ArrayEQ Conversion");
            DumpToConsole();
            ApplicationLog.Debug("\tfreq: " + freq.ToString("0.") + ", gain: " + gain.ToString("0.0") + ", Q: " + tilt.ToString("0.0"));
        }
        public void DumpToConsole()
        {
            ApplicationLog.Debug("ArrayParam (Q: " + Quantity + ", A: " + Angle.ToString("0") + ", F: " + F.ToString("0.000") + ", tilt: " + Tilt.ToString("0.000") + ", R: " + R.ToString("0.000"));
        }
    }
}
