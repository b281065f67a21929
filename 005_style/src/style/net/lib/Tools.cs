using System.Drawing;

namespace style.net.lib {
	/// <summary>
	/// Colour and clamping helpers.
	/// </summary>
	public class Tools {
		#region 関数
		/// <summary>
		/// ColorがR,G,B全てfBright倍になります．明るくしたいときにはfBright＞1.0、暗くしたいときにはfBright＜1.0
		/// </summary>
		/// <param name="BaseColor">元の色</param>
		/// <param name="fBright">明るさ（変倍率）</param>
		/// <returns>変倍後の色（不透明になります）</returns>
		public static Color ChangeBright(Color BaseColor, float fBright) {
			float fR = BaseColor.R;
			float fG = BaseColor.G;
			float fB = BaseColor.B;
			fR = Limit(fR * fBright, 255, 0);
			fG = Limit(fG * fBright, 255, 0);
			fB = Limit(fB * fBright, 255, 0);
			Color NewColor = Color.FromArgb((int)fR, (int)fG, (int)fB);
	
			return NewColor;
		}
		/// <summary>
		/// ColorA と Color B の平均色を返却します
		/// </summary>
		/// <param name="ColorA">入力色A</param>
		/// <param name="ColorB">入力色B</param>
		/// <returns>出力色</returns>
		public static Color AvarageColor(Color ColorA, Color ColorB) {
			// Integer averages round down: channels 255 and 0 give 127.
			Color NewColor = Color.FromArgb((ColorA.A + ColorB.A) / 2, (ColorA.R + ColorB.R) / 2, (ColorA.G + ColorB.G) / 2, (ColorA.B + ColorB.B) / 2);
			return NewColor;
		}
		
		/// <summary>
		/// fValueをfMin～fMaxに補正して返却
		/// </summary>
		/// <param name="fValue">補正したい値</param>
		/// <param name="fMax">最大値</param>
		/// <param name="fMin">最小値</param>
		/// <returns>(fMin～fMaxに収めた）補正値</returns>
		public static float Limit(float fValue, float fMax, float fMin) {
			if (float.IsNaN(fValue) == true) {
				fValue = fMin;
			}
			else if (fValue < fMin) {
				fValue = fMin;
			}
			else if (fValue > fMax) {
				fValue = fMax;
			}
			return fValue;
		}
		/// <summary>
		/// dValueをdMin～dMaxに補正して返却
		/// </summary>
		/// <param name="dValue">補正したい値</param>
		/// <param name="dMax">最大値</param>
		/// <param name="dMin">最小値</param>
		/// <returns>(dMin～dMaxに収めた）補正値</returns>
		public static double Limit(double dValue, double dMax, double dMin) {
			if (double.IsNaN(dValue) == true) {
				dValue = dMin;
			}
			else if (dValue < dMin) {
				dValue = dMin;
			}
			else if (dValue > dMax) {
				dValue = dMax;
			}
			return dValue;
		}
		/// <summary>
		/// iValueをiMin～iMaxに補正して返却
		/// </summary>
		/// <param name="iValue">補正したい値</param>
		/// <param name="iMax">最大値</param>
		/// <param name="iMin">最小値</param>
		/// <returns>(iMin～iMaxに収めた）補正値</returns>
		public static int Limit(int iValue, int iMax, int iMin) {
			if (iValue < iMin) {
				iValue = iMin;
			}
			else if (iValue > iMax) {
				iValue = iMax;
			}
			return iValue;
		}
		
		#endregion
	}
}
