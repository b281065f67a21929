using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes {
  /// <summary> Something that knows what it's owner (DSP) is.</summary>
  public interface IOwnable {
    /// <summary>
    /// Ties an object to the NetworkNode of the DSP that owns it.
    /// </summary>
    NetworkNode OwnerDSP { get; }
  }

  public interface ISoIPIOCommunication {
    bool NeedsIO();
  }

  /// <summary> Interface for things that have a label when used by SoIP. Typically used for diagnostics. </summary>
  public interface ISoIPObject : IOwnable {
    string SoIPLabel { get; }
  }

  /// <summary> Interface for things that can be identified when they are used by SoIP. </summary>
  public interface ISoIPAddressible : ISoIPObject {
    /// <summary>
    /// Channel and slot index together identify this object to SoIP.
    /// </summary>
    int SoIPChannelIndex { get; }
    int SoIPSlotIndex { get; }
  }

  public interface ISoIPSelector : ISoIPObject {
    /// <summary>
    /// Number of channels the selector covers.
    /// </summary>
    int ChannelCount { get; }
    object DisplaySelection { get; }

    Properties.CreatorProperty GetNetListSelectorProp(NodeProperty selectorProperty, string propName);
    string MakeCcxdNetListEntry(CreatorProperty prop, int controlCount);
    IValueWatcher MakeValueWatcher(CreatorPropertyCollection properties, NodeProperty sselectorProp, string attrName);
    /// <summary>
    /// One entry per selected index.
    /// </summary>
    int[] SelectionIndicies { get; }
    void SetSSelectorValue(NodeProperty selectorProperty, string propName, object value);
  }
}
