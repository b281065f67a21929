/*
 * Converts between backslash-escaped text and hex strings. AsciiToHex reads "\\" as one backslash
 * and "\XY" as two hex digits to copy as they are. HexToAscii reverses this: it writes
 * non-printable bytes as "\XY" and a backslash as "\\". AsciiToNetlist turns the same escaped text
 * into C-style escapes. The maxLength overloads stop before the output would pass that length, and
 * a conversion that throws falls back to question marks from ToQuestion.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections;


namespace Norvivex.Creator.General
{
	/// <summary>
	/// 字符串转换的辅助类。
	/// </summary>
	public class StringConverter
	{
		/// <summary>
		/// 1. Assumed input is ASCII, output is Hex string.
		///		for example, "AB" -> "4142"
		/// 2. Handle Escape Characters, Taken as NON-Printble Characters.
		///		for example, "AB\r\nCD" -> "4142(produced from \r)(produced from \n)4344"		
		///		for example, "AB\\r\\nCD" -> "4142(produced from \\r)(produced from \\n)4344"		
		/// </summary>
		/// <param name="asciiStr"></param>
		/// <returns></returns>
		public static string AsciiToHex(string asciiStr) 
		{
			return AsciiToHex(asciiStr, int.MaxValue);
		}

		/// <summary>
		/// 1. Assumed input is Hex string, output is ASCII.
		///		for example, "4142" -> "AB"
		/// 2. Handle Escape Characters, Taken as NON-Printble Characters.
		///		for example, "4142(produced from \r)(produced from \n)4344"	-> "AB\r\nCD" 
		/// </summary>
		/// <param name="hexStr"></param>
		/// <returns></returns>
		public static string HexToAscii(string hexStr) 
		{
			return HexToAscii(hexStr, int.MaxValue);
		}

		public static string AsciiToHex(string asciiStr, int maxLength) 
		{
			if (asciiStr == null || asciiStr.Length==0) 
				return "";

			string value = "";
		
			try {
                byte[] bs = Encoding.ASCII.GetBytes(asciiStr);
				for (int i=0; i < bs.Length; i++) 
				{
					// For "\\", one 5C is written and the second backslash is skipped. For a
					// backslash and two characters, those characters are copied, so "A\0D" gives
					// "410D". In any other case the backslash alone is skipped.
					if (bs[i]==0x5C)	// i.e. "\"
					{
						if (i+1 >= bs.Length) 
							break;
						if (bs[i+1]==0x5C) // "\\": "\":
						{
							// Each branch checks maxLength before it appends, so the output ends
							// at the last whole unit that fits.
							if (value.Length+2 > maxLength)
								break;
							value += bs[i].ToString("X2");
							i++;
						}
						else if (i+2 < bs.Length && bs[i+2] != 0x5C) 
						{
							
							if (value.Length+2 > maxLength)
								break;
							value +=  Encoding.ASCII.GetString(bs, i+1, 2);
							i+=2;
						}
					}
					else 
					{
						if (value.Length+2 > maxLength)
							break;
						value += bs[i].ToString("X2");
					}
				}

			} catch (System.Exception) {
				// If anything throws, the whole result becomes question marks.
				value = StringConverter.ToQuestion(asciiStr, maxLength);
			}

			return value;
		}

		public static string HexToAscii(string hexStr, int maxLength) 
		{
			if (hexStr == null)
				return "";
			// An odd trailing digit is dropped so the rest can be read in pairs.
			if (hexStr.Length % 2 != 0) 
				hexStr = hexStr.Remove(hexStr.Length-1, 1);	// Odd leandgth
			if (hexStr.Length == 0)
				return "";

			string value = "";
		
			try {
				ArrayList bytes = new ArrayList();
                for (int i = 0; i < hexStr.Length; i += 2)
                {
                    string s = hexStr[i].ToString() + hexStr[i + 1].ToString();
                    // A pair that isn't hex makes Parse throw, which sends the result to
                    // ToQuestion.
                    byte b = byte.Parse(s, NumberStyles.AllowHexSpecifier);

					// Bytes outside 32 to 126 keep their two digits behind a backslash, so "0D"
					// becomes "\0D".
					if (b < 32 || b > 126) // NOT Printable: "\x".
					{
						if (bytes.Count+3 > maxLength)
							break;
						bytes.Add((byte)0x5C);
						bytes.AddRange(Encoding.ASCII.GetBytes(s));
					}
					else if (b == (byte)0x5C) // "\\": "\":
					{
						if (bytes.Count+2 > maxLength)
							break;
						bytes.Add((byte)0x5C);
						bytes.Add((byte)0x5C);
					}
					else 
					{
						if (bytes.Count+1 > maxLength)
							break;
						bytes.Add(b);
					}
				}

				byte[] arybytes = (byte[])bytes.ToArray(typeof(byte));
				value = Encoding.ASCII.GetString(arybytes);

			} catch (System.Exception) {
				value = StringConverter.ToQuestion(hexStr, maxLength);
			}

			return value;
		}

		public static string ToQuestion(string str, int maxLength) 
		{
			if (str == null || str.Length==0) 
				return "";

			string value = "";
			for (int i=0; i<str.Length; i++) 
			{
				if (value.Length > maxLength)
					break;
				value += "?";
			}

			return value;
		}

		public static string AsciiToNetlist(string asciiStr)
		{
			if (asciiStr == null)
				return "";

			// The placeholder keeps doubled backslashes from being read as the start of an escape.
			// It has none of the switched characters, so it passes through unchanged and becomes
			// "\\" again at the end.
			string TEMP = "%TEMP ESCAPE STRINGS%"; // In case "\\\\" in str.
			while (asciiStr.IndexOf(@"\\")>-1) 
				asciiStr = asciiStr.Replace(@"\\", TEMP);

			string value = "";
			for (int i=0; i<asciiStr.Length; i++) 
			{
				
				switch (asciiStr[i])
				{
					// "\0D" becomes "\x0D". If fewer than two characters follow, break only leaves
					// the switch: the backslash stays alone and the rest is copied as it is.
					case '\\': 
						value += asciiStr[i]; 
						if (i + 2 >= asciiStr.Length)
							break;
						value += 'x'; 
						value += asciiStr[++i]; 
						value += asciiStr[++i]; 
						break;
					case '\a':
						value +=  @"\a";
						break;
					case '\b': 
						value +=  @"\b";
						break;
					case '\f' :
						value +=  @"\f";
						break;
					case '\n' :
						value +=  @"\n";
						break;
					case '\r':
						value +=  @"\r";
						break;
					case '\t' :
						value +=  @"\t";
						break;
					case '\v' :
						value +=  @"\v";
						break;
					case '\'' :
						value +=  @"\'";
						break;
					case '\"':
						value +=  "\\\"";
						break;
					case '\0':
						value +=  @"\0";
						break;
					case '?':
						value +=  @"\?";
						break;
					default:	
						value += asciiStr[i];
						break;
				}
			}

			while (value.IndexOf(TEMP) >-1) 
				value = value.Replace(TEMP, @"\\");
			return value;
		}

	}
}
