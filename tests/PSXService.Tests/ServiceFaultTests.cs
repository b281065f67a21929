/*
 * Drives the running service over its control port and checks its framing and failure answers:
 * NUL-ended replies, commands split over or packed into writes, a corrupt project file refused
 * with the stored one kept, and table queries with or without a registered proxy.
 */
using System.Linq;
using Xunit;

namespace PSXService.Tests
{
	/// <summary>Rules and error paths that the service's jobs rest on.</summary>
	[Collection("PSXService")]
	public class ServiceFaultTests
	{
		[Fact]
		public void Answers_EndWithANulByte()
		{
			using (new ServiceProcess().Start())
			{
				var answers = ServiceProcess.Exchange(2, ServiceProcess.Bytes("LAUNCH {1,127.0.0.71}\0PROJECTFILE\u0001\0"));

				Assert.Equal(new[] { "LAUNCH OK\0", "PROJECTFILE OK\0" }, answers.Select(ServiceProcess.Text).ToArray());
			}
		}

		[Fact]
		public void Commands_SplitOverPacketsOrSharingOneAreEachAnswered()
		{
			using (new ServiceProcess().Start())
			{
				// The first command is cut mid-word across two writes, and the second write also
				// carries the next command; each gets its own answer.
				var answers = ServiceProcess.Exchange(2, ServiceProcess.Bytes("GETIPADDRE"), ServiceProcess.Bytes("SSTABLE127.0.0.1\0GETPROJECTFILE\0"));

				Assert.Equal(new[] { "GETIPADDRESSTABLE\0", "GETPROJECTFILE\0" }, answers.Select(ServiceProcess.Text).ToArray());
			}
		}

		[Fact]
		public void ProjectFile_WithBrokenCobsAnswersNGAndKeepsTheStoredFile()
		{
			using (var svc = new ServiceProcess().Start())
			{
				// A valid project file is stored first, so the broken one below can be checked
				// against it.
				ServiceProcess.Exchange(1, ServiceProcess.Bytes("PROJECTFILE").Concat(ServiceJobTests.Cobs(new byte[] { 4, 2 })).ToArray());

				// The length byte 9 points past the end of the data.
				var answer = ServiceProcess.Exchange(1, ServiceProcess.Bytes("PROJECTFILE\u0009\u0001\u0002\0"));

				Assert.Equal("PROJECTFILE NG\0", ServiceProcess.Text(answer.Single()));
				Assert.Equal(new byte[] { 4, 2 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(svc.MachinesDir, "Project.bin")));
			}
		}

		[Fact]
		public void GetIPAddressTable_FindsAnEntryWithoutPorts()
		{
			using (var svc = new ServiceProcess().Start())
			{
				ServiceProcess.Ask("LAUNCH " + ServiceJobTests.Netlist(1, "{1,127.0.0.81};"));

				// The proxy registers its table some time after LAUNCH, so the query is polled for
				// up to 20 seconds.
				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.81") == "GETIPADDRESSTABLE{1,127.0.0.81};", 20), svc.Output.ToString());
			}
		}

		[Fact]
		public void GetIPAddressTable_IsAnsweredWhileAProxyHasNotRegistered()
		{
			using (var svc = new ServiceProcess().Start())
			{
				// A netlist without [IP_ADDRESS_TABLE]: its proxy runs but never registers a table.
				ServiceProcess.Ask("LAUNCH [CREATOR]\r\n[MISC]\r\nSELF_ID=1;\r\n");
				Assert.True(ServiceProcess.WaitFor(() => svc.Output.ToString().Contains("....1~"), 20), svc.Output.ToString());

				// Without a registered table both queries still get an empty answer instead of
				// blocking.
				Assert.Equal(new[] { "GETIPADDRESSTABLE\0", "GETPROJECTFILE\0" },
					ServiceProcess.Exchange(2, ServiceProcess.Bytes("GETIPADDRESSTABLE127.0.0.82\0GETPROJECTFILE\0")).Select(ServiceProcess.Text).ToArray());
			}
		}
	}
}
