using System;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// Editable limits (maximum, minimum, step) of a volume control, each within its own range:
    /// those of a level property (VolumeLimitProperty) or of a controller that keeps them in
    /// properties of its own.
    /// </summary>
    public interface IVolumeLimit
    {
        bool IsFromGonzo { get; set; }
        bool ComputeIsFromGonzo();

        object Max { get; }
        object Min { get; }
        object Step { get; }

        double GetMaxValueMax();
        double GetMaxValueMin();
        double GetMaxValueStep();
        double GetMinValueMax();
        double GetMinValueMin();
        double GetMinValueStep();
        double GetStepValueMax();
        double GetStepValueMin();
        double GetStepValueStep();
        double GetVolumeStepValue();

        void SetMaxValue(object value, bool upDownButtonPushed);
        void SetMinValue(object value, bool upDownButtonPushed);
        void SetStepValue(object value, bool upDownButtonPushed);

        event VolumeLimitPropertyEventHandler UpdatedValues;
    }
}
