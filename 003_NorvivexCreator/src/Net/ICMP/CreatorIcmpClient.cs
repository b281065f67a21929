/*
 * Finds devices on the local network by sending the ASCII text "Scan" as one UDP broadcast to a
 * fixed address and port, then collecting each reply until a receive fails. The reply strings are
 * then split up by the three sampling methods, which pull the IP address, the device type (ESP or
 * DUPLO) and, for DUPLO, a build field out of a reply. The class is a lazily created singleton
 * through Instance, although its constructor is public too.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Net.ICMP
{
	public class CreatorIcmpClient
	{
        private static CreatorIcmpClient instance = null;
		private static IPAddress	GroupAddress = IPAddress.Parse("192.168.0.255");
		private static int			GroupPort    = 9010;

		private static string		message		 = "Scan";

		public static CreatorIcmpClient Instance
		{
			get
			{
				// Created on first access; there is no locking around this check.
				if(instance == null)
				{
					instance = new CreatorIcmpClient();
				}

				return instance;
			}
		}


		public CreatorIcmpClient()
		{
		}

		public string[] Scan()
		{
			// Holds at most 256 replies; a 257th would raise an exception that ends the loop in
			// the same way as a timeout.
			string[] buff = new string[256];
			string[] buffResult = null;
			int index = 0;

			Socket sock = null;
			sock = new Socket(AddressFamily.InterNetwork
							 , SocketType.Dgram
							 , ProtocolType.Udp);

			// ソケットのオプションを指定
			sock.SetSocketOption(SocketOptionLevel.Socket	  // ソケットレベルの動作
								, SocketOptionName.ReceiveTimeout
								, 100);							 // タイムアウトはコレで設定

			// Both timeouts are 100 ms, so the receive loop ends about 100 ms after the last reply
			// arrives.
			sock.SetSocketOption(SocketOptionLevel.Socket	  // ソケットレベルの動作
								, SocketOptionName.SendTimeout
								, 100);							 // セッド・タイムアウトの設定

			// Broadcast must be enabled before sending to a broadcast address.
			sock.SetSocketOption(SocketOptionLevel.Socket
								, SocketOptionName.Broadcast
								, true);

			// IPEndPointについてはコッチで設定
			IPEndPoint ipepEdit = new IPEndPoint(GroupAddress, GroupPort);
			EndPoint endPoint = ipepEdit;
			byte[] sendBuff = Encoding.ASCII.GetBytes(message);			// character code conversion
			byte[] recvBuff = new byte[1024];							// 受信バッファ
			try
			{
				Console.WriteLine("Sending datagram : {0}", message);
		
				sock.SendTo(sendBuff, endPoint);						// コレで送信終了
		
			 
				#region  ************************// 受信処理開始

				index = 0;
				// This loop only ends through an exception, normally the receive timeout, which
				// the catch below handles.
				while(true)
				{
					// The buffer is cleared before each receive, so a shorter reply is padded with
					// NUL characters rather than leftovers from the previous one.
					Array.Clear(recvBuff, 0, recvBuff.Length);
					sock.ReceiveFrom(recvBuff, SocketFlags.None, ref endPoint);	// 受信はコレ１発
			
					// The whole 1024-byte buffer is decoded, so each stored string carries the
					// trailing NULs.
					string strInput = Encoding.ASCII.GetString(recvBuff);								// バッファをstring型に変換
					buff[index] = strInput;

					//受信した文字列を表示
					Console.WriteLine("recive Data = {0}:", strInput);
					
					index++;
				}

				#endregion  ************************// 受信処理終了
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			

			// クローズ処理
			sock.Close();

			// Returns null, not an empty array, when no device replied.
			if(index != 0)
			{
				buffResult = new string[index];
				for(int i=0 ; i<index ; i++)
				{
					buffResult[i] = buff[i];
				}
			}
			return buffResult;
		}

		/// <summary>
		/// 文字列の先頭からIPアドレスを取得する処理を行うメソッド
		/// </summary>
		/// <param name="strBuff">文字列："@(IPアドレス):ESP"</param>
		/// <returns>変換結果のIP文字列</returns>
		public string samplingIpAddress(string strBuff)
		{
			string strIpAddress = "";

			// Takes the text from the second character up to the first ':' and strips the type
			// tag; e.g. "@<ip>ESP:..." gives "<ip>". A reply with no ':' makes Substring throw.
			strIpAddress = strBuff.Substring(1, strBuff.IndexOf(":") - 1);
			strIpAddress = strIpAddress.Replace("ESP", "");
			strIpAddress = strIpAddress.Replace("DUPLO", ""); 

			return strIpAddress;
		}

		/// <summary>
		/// 文字列に"ESP"もしくは"DUPLO"が含まれるか確認するメソッド
		/// </summary>
		/// <param name="strBuff"></param>
		/// <returns></returns>
		public string samplingDeviceType(string strBuff)
		{
			// ESP is checked first, so a reply that contains both tags reports ESP.
			if (strBuff.IndexOf("ESP") != -1)
			{
				return "ESP";
			}
			else if (strBuff.IndexOf("DUPLO") != -1)
			{
				return "DUPLO";
			}
			
			return "";
		}

		/// <summary>
		/// 取得した文字列に記されているビルド情報を取得するメソッド
		/// </summary>
		/// <param name="strBuff"></param>
		/// <returns></returns>
		public string samplingBuildVersion(string strBuff)
		{
			string strBuild = "";
			string[] strWords;
			if (strBuff.IndexOf("DUPLO") == -1)
			{
				return strBuild;
			}

			strWords = strBuff.Split(':');
			if (strWords.Length < 3)
			{
				return strBuild;
			}

			// The third ':' field with NULs removed, then its last character dropped; e.g. a field
			// "1.2X" followed by NULs becomes "1.2".
			strBuild = strWords[2].Replace("\0", "");
			strBuild = strBuild.Remove(strBuild.Length - 1, 1);
			return strBuild;
		}

	}
}
