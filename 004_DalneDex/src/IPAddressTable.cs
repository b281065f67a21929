/*
 * Turns a text record such as "{id,address,TAG=port,...};" into an IPAddressTable, returning null
 * on malformed input instead of throwing. Decode strips trailing semicolons and uses Dequote to
 * remove the braces. It then splits the rest on commas and reads the integer id, the IP address
 * and the TAG=port pairs through TryParsePort.
 */
using System;
using System.Linq;
using System.Net;

namespace DalneDex
{
	class IPAddressTable
	{
		public int self_id { get; private set; }
		public IPAddress ip { get; private set; }
		public uint portME { get; private set; }
		public uint portFW { get; private set; }
		public uint portIP { get; private set; }
		public uint portSC { get; private set; }
		public uint portMA { get; private set; }
		public static IPAddressTable Decode(string ipaddrtbl)
		{
			ipaddrtbl = ipaddrtbl.TrimEnd(new char[] { ';' });
			if (!Dequote(ref ipaddrtbl, "{}")) return null;
			string[] v = ipaddrtbl.Split(new char[] { ',' });

			IPAddressTable ipAddress = new IPAddressTable();
			int self_id;

			if (v.Count() < 1 || !int.TryParse(v[0], out self_id)) return null;
			IPAddress ip;
			if (v.Count()<2 || !IPAddress.TryParse(v[1], out ip)) return null;
			// Tags are matched case-sensitively and without trimming, and unknown tags are
			// skipped. A repeated tag keeps its last value and absent tags stay 0, so
			// ",ME=5000,XX=1" sets only portME to 5000.
			for (int i = 2; i < v.Count(); i++)
			{
				string tag;
				int port;
				// One pair without exactly one '=' or with a non-integer port rejects the whole
				// record.
				if (!TryParsePort(v[i], out tag, out port)) return null;
				if (tag.Equals("ME")) ipAddress.portME = (uint)port;
				else if (tag.Equals("FW")) ipAddress.portFW = (uint)port;
				else if (tag.Equals("IP")) ipAddress.portIP = (uint)port;
				else if (tag.Equals("SC")) ipAddress.portSC = (uint)port;
				else if (tag.Equals("MA")) ipAddress.portMA = (uint)port;
			}
			ipAddress.self_id = self_id;
			ipAddress.ip = ip;
			return ipAddress;
		}
		static bool Dequote(ref string s, string delimiter)
		{
			// The trimmed text must be at least two characters and bracketed by the two delimiter
			// characters, so "{}" yields an empty string.
			string str = s.Trim();
			if (str.Length < 2) return false;
			if (delimiter.Length != 2) return false;
			if (str[0] != delimiter[0]) return false;
			if (str[str.Length - 1] != delimiter[1]) return false;
			s = str.Substring(1, str.Length - 2);
			return true;
		}

		private static bool TryParsePort(string desc, out string tag, out int port)
		{
			tag = "";
			port = 0;
			string[] v = desc.Split(new char[] { '=' });
			if (v.Length != 2) return false;
			tag = v[0];
			if (!int.TryParse(v[1], out port)) return false;
			return true;
		}
	}
}
