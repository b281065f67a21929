using System;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Simple class for encapsulating DSP power results.
    /// </summary>
    public class DSPPOWER
    {
        /// <summary>
        /// This is a plain result holder with no checks; callers fill in and read the fields
        /// directly.
        /// </summary>
        public int exitCode;
        public String CORE_BUILD;

        public DSPType dspType;

        public float DSPUsed;
        public float DSPTotal;
        public int DSPMeterValule;
 
        public float DalayUsed;
        public float DalayTotal;
        public int DalayMeterValule;
    }
}
