/*
 * Builds the text entries of a net list for gain, mute and selector controls. Each entry has the
 * form TAG={inner}: labels are quoted and followed by '>' and the property's parameter indexes,
 * and numbers are comma-separated. Every full entry ends with the owning DSP's address and serial
 * port number from SerializeNetListIPData. Volume bounds and step fall back to -60, 12 and 0.5
 * when no property supplies them, and some maxima are clamped to at least -60. A missing object or
 * property yields the bare empty token with no tag.
 */
using System;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes {
  internal static class SerializeNetListHelper {
    #region Fields

    private const Double DEFAULT_STEPSIZE = 0.5;
    private const Double VOLUME_MAX       = 12;
    private const Double VOLUME_MIN       = -60;

    /// <summary>
    /// Ready-made gain and mute entries whose inner part is the empty token.
    /// </summary>
    public const String EmptyGain         = "GAIN={\"\"}";
    public const String EmptyMute         = "MUTE={\"\"}";
    public const String EmptyStringToken  = "\"\"";
    #endregion Fields

    #region Properties

    /// <summary>
    /// Evaluates to SELECTOR={""}, because a null selector takes the empty branch.
    /// </summary>
    public static String EmptySelector {
      get {
        // PURPOSE: empty selectors are used on gains/mutes so they have a selector to communicate through
        // Use of this property reuses logic in SerializeNetListSelector for serializing it's otherwise
        // static output
        return SerializeNetListSelector( null, null, 0 );
      }
    }
    #endregion Properties

    #region Methods

    /// <summary>
    /// With clamping on, values below -60 are raised to it, e.g. -80 becomes -60; larger values
    /// pass unchanged.
    /// </summary>
    private static Double ClampGlobalMin( Double value, Boolean clampGlobalVolMin ) {
      if ( !clampGlobalVolMin ) {
        return value;
      }

      return Math.Max( VOLUME_MIN, value );
    }

    /// <summary>
    /// Casts the property value to Double, so a bound property must box a double; a null property
    /// gives the default.
    /// </summary>
    private static Double GetDouble( CreatorProperty prop, Double defaultValue, Boolean clampGlobalVolMin ) {
      double temp = prop == null 
                  ? defaultValue 
                  : (Double)prop.Value;

      return ClampGlobalMin(  temp, clampGlobalVolMin );
    }

    /// <summary>
    /// Joins the indexes with '&gt;', e.g. [3, 7] gives 3&gt;7; no property or no indexes give an
    /// empty string.
    /// </summary>
    private static String GetNetListParameterIndexes( CreatorProperty prop ) {
      return prop != null && prop.SoipIndices != null ? String.Join( ">", prop.SoipIndices ) : String.Empty;
    }

    /// <summary>
    /// A step not boxed as a Double, such as an int 1, falls back to 0.5, as does a missing
    /// property or limit.
    /// </summary>
    private static Double GetStepSize( CreatorProperty prop ) {
      if ( prop == null )
        return DEFAULT_STEPSIZE;

      LimitProperty limit = prop.LimitProperty;
      if ( limit != null && limit.Step is Double ) {
        return (Double)limit.Step;
      }

      return DEFAULT_STEPSIZE;
    }

    public static Double GetVolumeMax( CreatorProperty prop, Boolean clampGlobalVolMin ) {
      return ReturnClamped( prop, vlp => (Double)vlp.Max, VOLUME_MAX, clampGlobalVolMin );
      
    }

    public static Double GetVolumeMin( CreatorProperty prop, Boolean clampGlobalVolMin ) {
      return ReturnClamped( prop, vlp => (Double)vlp.Min, VOLUME_MIN, clampGlobalVolMin ) ;
    }

    /// <summary>
    /// Inner part is label,min,max,step followed by the address data, with the label unquoted; only
    /// the maximum is clamped to at least -60. When hasLevel is false the entry is GAIN_GROUP={""}.
    /// </summary>
    public static String SerializeNetListGainGroup(
      ISoIPObject gain,
      CreatorProperty prop,
      Boolean hasLevel,
      CreatorProperty maximum, CreatorProperty minimum, CreatorProperty stepSize ) {
      if ( gain == null || prop == null ) {
        return EmptyStringToken;
      }

      String inner = hasLevel
                   ? String.Format("{0},{1},{2},{3}{4}", 
                        gain.SoIPLabel,
                        GetDouble( minimum,  VOLUME_MIN, false  ),
                        GetDouble( maximum,  VOLUME_MAX, true),
                        GetDouble( stepSize, DEFAULT_STEPSIZE, false),
                        SerializeNetListIPData( gain, "," ) )
                   : EmptyStringToken;
      return "GAIN_GROUP={" + inner + "}";
    }

    /// <summary>
    /// Addresses the control by slot and channel instead of label:
    /// slot,channel,min,max,step,address,port, again clamping only the maximum.
    /// </summary>
    public static String SerializeNetListGainIo(
      ISoIPAddressible gain,
      CreatorProperty prop,
      CreatorProperty maximum, CreatorProperty minimum, CreatorProperty stepSize ) {
      if ( gain == null || prop == null )
        return EmptyStringToken;

      String inner = String.Format("{0},{1},{2},{3},{4}{5}", 
       gain.SoIPSlotIndex,
       gain.SoIPChannelIndex,
       GetDouble( minimum,  VOLUME_MIN, false ),
       GetDouble( maximum,  VOLUME_MAX, true ),
       GetDouble( stepSize, DEFAULT_STEPSIZE, false ),
       SerializeNetListIPData( gain, "," ) );

      return "GAIN_IO={" + inner + "}";
    }

    /// <summary>
    /// No value here is clamped. With label Main, indexes [3, 7] and no bound limit properties the
    /// result is GAIN={"Main"&gt;3&gt;7,-60,12,0.5,address,port}.
    /// </summary>
    public static String SerializeNetListGainLevel(
      ISoIPObject gain,
      CreatorProperty prop, 
      CreatorProperty maximum, CreatorProperty minimum, CreatorProperty stepSize ) {
      if ( gain == null || prop == null ) {
        return EmptyStringToken;
      }

      String inner = String.Format("\"{0}\">{1},{2},{3},{4}{5}", 
       gain.SoIPLabel,
       GetNetListParameterIndexes( prop ),
       GetDouble(minimum, VOLUME_MIN, false),
       GetDouble(maximum, VOLUME_MAX, false),
       GetDouble(stepSize, DEFAULT_STEPSIZE, false),
       SerializeNetListIPData( gain, "," ) );

      return "GAIN={" + inner + "}";
    }

    /// <summary>
    /// When hasLevel is false the entry is MUTE_GROUP={""}; otherwise it holds the unquoted label
    /// directly followed by the address data.
    /// </summary>
    public static String SerializeNetListMuteGroup( ISoIPObject gain, CreatorProperty prop, Boolean hasLevel ) {
      if ( gain == null || prop == null ) {
        return EmptyStringToken;
      }

      String inner = hasLevel 
                   ? gain.SoIPLabel + SerializeNetListIPData( gain, "," ) 
                   : EmptyStringToken;
      return "MUTE_GROUP={" + inner + "}";
    }

    public static String SerializeNetListMuteIo( ISoIPAddressible gain, CreatorProperty prop ) {
      if ( gain == null || prop == null ) {
        return EmptyStringToken;
      }

      return "MUTE_IO={" +
               String.Format("{0},{1}{2}",
                 gain.SoIPSlotIndex,
                 gain.SoIPChannelIndex,
                 SerializeNetListIPData( gain, "," ) ) + "}";
    }

    public static String SerializeNetListMuteLevel(
                            ISoIPObject gain, CreatorProperty prop ) {
      if ( gain == null || prop == null ) {
        return EmptyStringToken;
      }

      String inner = GetNetListParameterIndexes( prop );

      return "MUTE={" +
               String.Format("\"{0}\">{1}{2}", gain.SoIPLabel, inner, SerializeNetListIPData( gain, "," ) ) + "}";
    }

    public static String SerializeNetListPsetSelector( PSetBag selector, CreatorProperty prop, Int32 controlCount ) {
      // No bag, or an empty one, gives the empty selector entry.
      if ( selector == null || 0 >= selector.ChannelCount ) {
        return EmptySelector;
      }

      // The count written is the smaller of set and control counts, followed by the sets' own
      // indices: sets indexed 4, 9, 2 with two controls give
      // SELECTOR_PSET={1,2,{4,9,2},address,port}.
      string inner = string.Format( "1,{0},{1}{2}", 
                                     Math.Min( selector.ChannelCount, controlCount ),
                                     "{" + string.Join( ",", selector.PSetIndices ) + "}",
                                     SerializeNetListIPData( selector, "," ) );

      return "SELECTOR_PSET={" + inner + "}";
    }

    public static String SerializeNetListSelector( ISoIPSelector selector, CreatorProperty prop, Int32 controlCount ) {
      // The address data needs an owning DSP, so a selector without one gets the empty token.
      // Otherwise the inner part is the quoted label, '>' and the indexes, the constant 1, then
      // the smaller of channel and control counts.
      var inner = selector == null || selector.OwnerDSP == null
                ? EmptyStringToken
                : string.Format( "\"{0}\">{1},1,{2}{3}",
                    selector.SoIPLabel,
                    GetNetListParameterIndexes( prop ),
                    Math.Min( selector.ChannelCount, controlCount ),
                    SerializeNetListIPData( selector, "," ) );

      return "SELECTOR={" + inner + "}";
    }

    /// <summary>
    /// The format puts the separator before both parts, so "," gives ",address,port". For a Gonzo
    /// DSP with IsPowerShareX set, its proxy host is used instead, and an empty or "localhost"
    /// proxy is replaced by the address of the project's network card. Any other host must have a
    /// non-null OwnerDSP.
    /// </summary>
    private static String SerializeNetListIPData( ISoIPObject host, String separator ) {

      var gonzo = host.OwnerDSP as Gonzo;
      if (gonzo?.IsPowerShareX == true) {
        string proxyIp = gonzo.ProxyHost;
        if (proxyIp.Equals(string.Empty) || proxyIp=="localhost" )
        {
          proxyIp = Scanner.GetNicIpAddress(Scanner.Instance.GetProjectNic()).ToString();
        }

        return String.Format("{1}{0}{1}{2}", proxyIp,
          separator,
          gonzo.SerialPortNumber);
      }

      return String.Format("{1}{0}{1}{2}", host.OwnerDSP.IPAddress,
                                           separator,
                                           host.OwnerDSP.SerialPortNumber);
    }

    /// <summary>
    /// A missing property or limit returns the default without clamping; otherwise the selected
    /// limit value goes through ClampGlobalMin.
    /// </summary>
    private static double ReturnClamped( CreatorProperty prop, 
                                         Func< LimitProperty, double> getPropValue,
                                         Double defVal, 
                                         Boolean clampGlobalVolMin ) {
      if (prop == null) {
        return defVal;
      }

      LimitProperty limitProp = prop.LimitProperty;
      if (limitProp == null ) {
        return defVal;
      }

      Double val = getPropValue( limitProp );
      return ClampGlobalMin( val, clampGlobalVolMin );
    }
    #endregion Methods
  }
}
