/*
 * Renames the label and speaker type of a speaker-EQ block, and shifts the type number by an
 * offset chosen by TypeNumber. Other names return null.
 */
using System;
using System.Reflection;

namespace Norvivex.Creator.General.ProjectFile {
    class SpeakerEQPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Speaker Type") {
                info.Name = "type";
                // Type 0 adds 1, except that 43 becomes 99. Type 1 adds one more at each of the
                // three thresholds and then 101, so 20 gives 121, 21 gives 123 and 22 gives 125.
                // Type 2 adds 202 and type 3 adds 251, while any other type keeps the value. A
                // non-integer value throws FormatException.
                Int32 value = Int32.Parse(info.OrgValue);
                if (info.TypeNumber == 0) {
                    if (value == 43) {
                        value = 99;
                    }
                    else {
                        value = value + 1;
                    }
                }else if (info.TypeNumber == 1) {
                    if (value > 20)
                        value = value + 1;
                    if (value > 22)
                        value = value + 1;
                    if (value > 35)
                        value = value + 1;
                    value = value + 101;
                }else if (info.TypeNumber == 2) {
                    value = value + 202;
                }else if (info.TypeNumber == 3) {
                    value = value + 251;
                }
                info.Value = value.ToString();
            }
            else {
                return null;
            }

            return info;
        }
    }
}
