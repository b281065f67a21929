using System;
using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Net.Dante
{
    // Show the digital card, fault state and digital range values of a processor by their labels.
    public class DigitalCardTypeConverter : LabeledEnumConverter { public DigitalCardTypeConverter(Type type) : base(type) { } }

    public class FaultStateTypeConverter : LabeledEnumConverter { public FaultStateTypeConverter(Type type) : base(type) { } }

    public class DigitalRangeTypeConverter : LabeledEnumConverter { public DigitalRangeTypeConverter(Type type) : base(type) { } }
}
