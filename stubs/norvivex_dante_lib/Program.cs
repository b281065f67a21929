// Stands in for norvivex_dante_lib.exe, the Dante IPC helper process that the designer starts from
// its own folder (AppMain.DanteIpcThreadMethod, no arguments) and that its client code talks to
// (Net/Dante: the DanteIPC class and DanteListenerThread); written from that client code.
// The client connects a UDP socket to 127.0.0.1:5555 and sends one datagram per request:
//   "REQ\n<function number>\n<arg>\n<arg>\n..." (DDM login, logout and state have no final '\n').
// It waits for a datagram that starts with "REP", ends with "\r" and carries the number + 1000 on
// its second line; ParseMessage reads the third line as the int result and the fourth as the text:
//   "REP\n<number + 1000>\n<result>\n<text>\n\r".
// The designer checks for this process only by its name (it kills every process whose name holds
// "norvivex_dante_lib" and starts one new copy); there is no mutex and no handshake, and it never
// stops the process itself, so this one runs until it is killed.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace NorvivexDanteLib
{
	static class Program
	{
		const int Port = 5555;

		static int Main(string[] args)
		{
			var verbose = Array.IndexOf(args, "v") >= 0;
			var udp = new UdpClient(AddressFamily.InterNetwork);
			try
			{
				// One copy owns the port: a second copy (the designer starts one each time it starts,
				// and cannot always find the running copy by name) fails here and ends.
				udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
				udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, Port));
			}
			catch (SocketException ex)
			{
				Console.Error.WriteLine("norvivex_dante_lib: cannot listen on 127.0.0.1:" + Port + ": " + ex.Message);
				return 1;
			}
			Console.WriteLine("norvivex_dante_lib: listening on 127.0.0.1:" + Port);

			var model = new DanteModel();
			while (true)
			{
				var from = new IPEndPoint(IPAddress.Any, 0);
				byte[] data;
				try
				{
					data = udp.Receive(ref from);
				}
				catch (SocketException)
				{
					// A client that went away makes the next receive fail on some systems; keep serving.
					continue;
				}
				var request = Encoding.ASCII.GetString(data);
				var reply = Answer(model, request, from.ToString());
				if (verbose) Console.WriteLine(Show(request) + "  ->  " + Show(reply ?? "(no reply)"));
				if (reply == null) continue;
				var bytes = Encoding.ASCII.GetBytes(reply);
				try
				{
					udp.Send(bytes, bytes.Length, from);
				}
				catch (SocketException)
				{
				}
			}
		}

		// The reply to one request datagram, or null when it is not a request.
		static string Answer(DanteModel model, string request, string client)
		{
			var lines = request.Split('\n');
			int count = lines.Length;
			// A final '\n' ends the last argument; it adds no empty argument.
			if (request.EndsWith("\n")) count--;
			if (count < 2 || lines[0] != "REQ") return null;
			if (!int.TryParse(lines[1], out var number)) return null;
			var args = new string[count - 2];
			Array.Copy(lines, 2, args, 0, args.Length);

			var text = new StringBuilder();
			int result = model.Handle(number, args, text, client);
			// The text is one line of the reply; the client's names never hold a line break.
			return "REP\n" + (number + 1000) + "\n" + result + "\n" + text.ToString().Replace("\n", " ") + "\n\r";
		}

		static string Show(string s)
		{
			return s.Replace("\n", "\\n").Replace("\r", "\\r").Replace("\u001D", "<GS>").Replace("\u001E", "<RS>").Replace("\u001F", "<US>");
		}
	}
}
