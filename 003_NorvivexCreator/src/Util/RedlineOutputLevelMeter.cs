using style.net.lib;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// The output level meter of a Redline device's forms: the PM8500 meter (level, peak level,
    /// peak hold and peak colour).
    /// </summary>
    public class RedlineOutputLevelMeter : PM8500LevelMeter
    {
    }
}
