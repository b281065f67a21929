/*
 * Helpers that work on a double by scaling it with powers of ten: one truncates a value to a given
 * number of decimals, and the other counts how many decimals a value has.
 */
using System;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// 数字操作的辅助类。
	/// </summary>
	public class NumberHelper
	{
		/// <summary>
		/// 取得以double表示一个输入的十进制数需要精确到小数点后几位。
		/// </summary>
		/// <param name="input">输入值。</param>
		/// <param name="decimals">小数点后的位数。</param>
		/// <returns>能以double的精度准确保存输入值的最高精度的值。</returns>
		public static double GetMaxDecimal(double input , int decimals)
		{
			// The int cast truncates toward zero, so input 3.14159 with decimals 2 gives 314,
			// which is then divided back to 3.14.
			int tmp = (int)(Math.Pow(10 , decimals) * input);
			double r = tmp / Math.Pow(10 , decimals);

			string s = "" + r;
			if(s.IndexOf(".") == -1)
				return r;
			
			// 去掉小数点后的所有"0"。
			while(s.EndsWith("0"))
				s = s.Remove(s.Length - 1 , 1);

			// 去掉小数点。
			if(s.EndsWith("."))
				s = s.Remove(s.Length - 1 , 1);

			// 全部被处理掉了，则表示输入值为整数，返回0。
			if(s.Trim().Length == 0)
				return 0;

			return double.Parse(s);
		}
		
		/// <summary>
		/// 取得一个double型的数据的小数位数。
		/// </summary>
		/// <param name="input">输入</param>
		/// <returns>输入值的小数位数。</returns>
		public static int GetDecimalCount(double input)
		{
			int cnt = 0;

			double tmp = input;
			while(true)
			{
				// Scales by 10 until no fraction is left, counting each step: 1.25 becomes 12.5,
				// then 125, so the result is 2.
				double df = Math.Truncate(tmp) - tmp;
				if(df == 0)
					return cnt;
				cnt++;
				tmp = 10 * tmp;
			}
		}
	}
}
