/*
 * Maps a numeric range onto a volume range, snapping the range ends and step to multiples of 0.5
 * and deriving how much volume each step covers. Callers load the six values with Iniitalize or
 * the setters, run Calculate, then read the adjusted values back through the getters. Calculate
 * overwrites the stored range, step and volume fields in place, so calling it twice works on
 * already adjusted values.
 */
namespace Norvivex.Creator.Forms
{
    public class Technic_VolumeCalculater
    {


        private double m_dMax;
        private double m_dMin;
        private double m_dStep;
        private double m_dVolumeMax;
        private double m_dVolumeMin;
        private double m_dVolumeStep;


        #region Constructors


        public Technic_VolumeCalculater()
        {
        }


        #endregion


        #region Methods


        public void Iniitalize(double dMax, double dMin, double dStep, double dVolumeMax, double dVolumeMin, double dVolumeStep)
        {
            m_dMax = dMax;
            m_dMin = dMin;
            m_dStep = dStep;
            m_dVolumeMax = dVolumeMax;
            m_dVolumeMin = dVolumeMin;
            m_dVolumeStep = dVolumeStep;
        }


        /// <summary>
        /// Example: max 0, min -60, step 0.5, volume 0 to 50 gives 120 steps and a volume step of
        /// about 0.47; the branch below then raises min to -24.5, giving 49 steps and a volume step
        /// of about 1.02.
        /// </summary>
        public void Calculate()
        {
            double dMin;
            double dGap;
            double dRemainder;
            double dGapRound;
            double dMin_Return;
            int iCount;

            // Kept so the remainder's sign can follow the direction in which rounding moved the
            // minimum.
            dMin_Return = m_dMin;

            m_dMax = Round05(m_dMax);
            m_dMin = Round05(m_dMin);
            m_dStep = Round05(m_dStep);

            dMin = m_dMax - m_dMin;
            dGap = m_dVolumeMax - m_dVolumeMin;

            // A step count of zero leaves the volume step as an infinite or NaN double, because no
            // exception is raised for double division.
            dGapRound = dMin / m_dStep;
            iCount = (int)dGapRound;

            dRemainder = dMin % m_dStep;
            // Rounding lowered the minimum, so the remainder is applied as a downward shift.
            if(dRemainder > 0 && dMin_Return > m_dMin)
                dRemainder *= -1;

            m_dVolumeStep = dGap / iCount;

            // When steps outnumber volume units, the minimum is raised so that there is about one
            // volume unit per step.
            if(m_dVolumeStep < 1)
            {
                m_dMin = Round05(m_dMax - (dGap * m_dStep));

                if(m_dMin >= -60 && m_dVolumeMin == 0)
                    m_dMin = Round05(m_dMax - ((dGap - 1) * m_dStep));

                dGap = m_dVolumeMax - m_dVolumeMin;
                iCount = (int)((m_dMax - m_dMin) / m_dStep);
                m_dVolumeStep = dGap / iCount;
            }

            // Below -60 the minimum is pinned one step under -60 and the volume range starts at 0.
            if(m_dMin < -60)
            {
                m_dMin = -60 - m_dStep;
                m_dVolumeMin = 0;
            }
            else
            {
                m_dMin += dRemainder;
                m_dVolumeMin = 1;
            }


        }


        /// <summary>
        /// Truncates toward zero to a multiple of 0.5: 2.7 becomes 2.5 and -2.7 becomes -2.5.
        /// </summary>
        public double Round05(double dData)
        {
            dData *= 2;
            int iTemp = (int)dData;
            dData = iTemp;
            dData /= 2;

            return dData;
        }


        #endregion


        #region Get, Set


        public double Get_Max()
        {
            return m_dMax;
        }
        public void Set_Max(double dMax)
        {
            m_dMax = dMax;
        }


        public double Get_Min()
        {
            return m_dMin;
        }
        public void Set_Min(double dMin)
        {
            m_dMin = dMin;
        }


        public double Get_Step()
        {
            return m_dStep;
        }
        public void Set_Step(double dStep)
        {
            m_dStep = dStep;
        }


        public double Get_VolumeMax()
        {
            return m_dVolumeMax;
        }
        public void Set_VolumeMax(double dVolumeMax)
        {
            m_dVolumeMax = dVolumeMax;
        }


        public double Get_VolumeMin()
        {
            return m_dVolumeMin;
        }
        public void Set_VolumeMin(double dVolumeMin)
        {
            m_dVolumeMin = dVolumeMin;
        }


        public double Get_VolumeStep()
        {
            return m_dVolumeStep;
        }
        public void Set_VolumeStep(double dVolumeStep)
        {
            m_dVolumeStep = dVolumeStep;
        }


        #endregion


    }
}
