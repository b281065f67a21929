/*
 * Wraps one comment string, which ProjectInfo keeps six of, and EqualsEx treats two instances as
 * equal when they are the same object or their Comment strings match.
 */
using System;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// プロパティの拡張情報
	/// </summary>
	public class PropertyExt
	{
		/// <summary>
		/// メンバー参照
		/// </summary>
		private string comment = "";

		public string Comment
		{
			get{ return comment; }
			set{ comment = value; }
		}

		public PropertyExt()
		{
		}
		/// <summary>
		/// プロパティ拡張情報の面倒な比較
		/// </summary>
		public bool EqualsEx (object obj)
		{
			if(!(obj is PropertyExt))
			{
				return false;
			}
			// PropertyExt does not override Equals, so this only catches the same instance; the
			// Comment check below handles distinct ones.
			bool ret = this.Equals(obj);
			if(ret)
			{
				return true;
			}
			
			//-----------------------------------------------
			// プロパティ拡張情報の面倒な比較
			//-----------------------------------------------
			PropertyExt		info = (PropertyExt)obj;
			if(  this.Comment == info.Comment
				)
				return true;

			return false;
		}
	}
}
