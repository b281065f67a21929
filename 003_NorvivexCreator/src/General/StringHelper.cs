namespace Norvivex.Creator.General
{
	/// <summary>
	/// 字符串操作的辅助类。
	/// </summary>
	public class StringHelper
	{
		/// <summary>
		/// 将一个整数转换成固定大小的字符串，不够的在左边填入字符"0"。
		/// </summary>
		/// <param name="input">输入。</param>
		/// <param name="size">输出字符串长度。</param>
		/// <returns>定制长度的字符串。</returns>
		public static string GetFixedSizeDigits(int input , int size)
		{
			string f = input.ToString();
			// Input already at least size long is returned unchanged.
			while(f.Length < size)
				f = "0" + f;
			return f;
		}
		
		/// <summary>
		/// 将一个字符串转换成固定大小，不够的在左边填入空格。
		/// </summary>
		/// <param name="input">输入。</param>
		/// <param name="size">输出字符串长度。</param>
		/// <returns>定制长度的字符串。</returns>
		public static string GetFixedSizeString(string input , int size)
		{
			string s = input;
			if(s == null)
				s = "";
			// Padding goes on the left, then Substring keeps the first size characters, so longer
			// input is cut on the right; e.g. "abcdef" with size 3 gives "abc". Null counts as
			// empty.
			while(s.Length < size)
				s = " " + s;
			return(s.Substring(0 , size));
		}
	}
}
