using System.ComponentModel;
using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Nodes {
  /// <summary>
  /// Detector types available for broadbeaming sensor configuration (beamers)
  /// </summary>
  [TypeConverterAttribute(typeof(DetectorTypeStereoConverter))]
  public enum DetectorTypeStereo {
    /// <summary>
    /// Stereo detectors can take left, right, a mix of both, or a side chain.
    /// </summary>
    Left = 0,
    Right = 1,
    Mix = 2,
    SideChain = 3
  }

  /// <summary>
  /// Detector types available for broadbeaming sensor configuration (subs)
  /// </summary>
  [TypeConverterAttribute(typeof(DetectorTypeMonoConverter))]
  public enum DetectorTypeMono {
    /// <summary>
    /// Mono detectors have only the input or a side chain; SideChain is 1 here but 3 in
    /// DetectorTypeStereo.
    /// </summary>
    Input = 0,
    SideChain = 1
  }

}
