using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// This is the base class for all equalizer modules since they will all share a property 
    /// pattern.
    /// 
    /// Defines constants for property names.
    /// Provides methods to query the number of bands and the gain limits for a band.
    /// </summary>
    public abstract class MultibandEQ : SPModuleNode
    {
        #region Properties

        public const string PROP_GAIN = "gain";

        #endregion // Properties

        #region Construction

        protected MultibandEQ() { }

        #endregion // Construction

        #region Band Support

        /// <summary>
        /// Band numbers run from 1 to BandCount inclusive, so a node with 5 bands accepts 1 through
        /// 5.
        /// </summary>
        public abstract int BandCount { get; }

        /// <summary>
        /// Gain properties are named "gain" plus the band number, so band 3 reads property "gain3".
        /// </summary>
        private CreatorProperty GetGain(int band)
        {
            return GetProperty(PROP_GAIN + band);
        }

        /// <summary>
        /// Query a node about band support. 
        /// </summary>
        /// <param name="band">Band num</param>
        /// <returns>True if node has the specified band</returns>
        public bool HasBand(int band)
        {
            return 0 < band && band <= BandCount;
        }

        /// <summary>
        /// Get the maximum gain for the specified band num
        /// </summary>
        /// <param name="band">Zero based band num</param>
        /// <returns>Max gain</returns>
        public double MaxGain(int band)
        {
            // This expects a band accepted by HasBand, which starts at 1 despite the zero-based
            // wording above.
            return (double)GetGain(band).LimitProperty.Max;
        }

        /// <summary>
        /// Get the minimum gain for the specified band num
        /// </summary>
        /// <param name="band">Zero based band num</param>
        /// <returns>Min gain</returns>
        public double MinGain(int band)
        {
            return (double)GetGain(band).LimitProperty.Min;
        }

        #endregion // Band Support

    }
}
