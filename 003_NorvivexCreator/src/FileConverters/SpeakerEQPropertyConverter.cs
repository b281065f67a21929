/*
 * Converts speaker EQ properties, renumbering the speaker type value by a shift that depends on
 * info.TypeNumber.
 */
using System;

namespace Norvivex.Creator.FileConverters
{
	class SpeakerEQPropertyConverter
	{
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Speaker Type" ) 
			{
				info.Name = Nodes.SpeakerEQ.PROP_TYPE;
				int val = int.Parse ( info.OrgValue );
				if ( info.TypeNumber == 0 )
				{
					// For type number 0, 43 becomes 99 and every other value goes up by one, so 5
					// becomes 6.
					if ( val == 43 ) { val = 99; }
					else { val++; }
				}
				else if ( info.TypeNumber == 1 )
				{
					// For type number 1, 21 becomes 22 at the first step, stays 22 through the
					// next two and ends at 123. 36 passes all three steps to 39 and ends at 140.
					if ( val > 20 ) { val++; }
					if ( val > 22 ) { val++; }
					if ( val > 35 ) { val++; }
					val += 101;
				}
				else if ( info.TypeNumber == 2 )
				{
					val += 202;
				}
				else if ( info.TypeNumber == 3 )
				{
					val += 251;
				}
				info.Value = val.ToString();
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
