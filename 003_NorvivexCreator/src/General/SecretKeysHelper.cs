/*
 * Derives a key string from a password by hashing its ASCII bytes with MD5 and writing each of the
 * 16 hash bytes as two lowercase hex digits, which gives 32 characters.
 */
using System.Text;
using System.Security.Cryptography;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// 密钥处理的辅助类。
	/// </summary>
	public class SecretKeysHelper
	{
		/// <summary>
		/// 将用户输入的密码转换成所需的密钥。
		/// </summary>
		/// <param name="passwd">用户输入的密码。</param>
		/// <returns>经过转换后的密钥。</returns>
		public static string ConvertPasswordToSecretKeys(string passwd)
		{
			MD5 hash = new MD5CryptoServiceProvider();
			byte[] valueArray = hash.ComputeHash(Encoding.ASCII.GetBytes(passwd));

			StringBuilder r = new StringBuilder();
			foreach(byte c in valueArray)
				r.Append(c.ToString("x2"));

			return(r.ToString());
		}
	}
}
