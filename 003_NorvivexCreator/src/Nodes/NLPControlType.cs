/*
 * NLP strength levels Light, Medium and Strong, numbered 0 to 2 and converted by
 * NLPControlTypeConverter.
 */
using System.ComponentModel;
using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Nodes {
  /// <summary>
  /// NLP Control Types
  /// </summary>
  [TypeConverterAttribute(typeof(NLPControlTypeConverter))]
  public enum NLPControlType {
    Light = 0,
    Medium = 1,
    Strong = 2
  }

}
