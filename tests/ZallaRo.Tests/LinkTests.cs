/*
 * Drives the link through the FTD2XX layer, which answers from a scenario file and writes each
 * command it receives to a command log. UseScenario writes a scenario of "reply <id> <hex>" lines
 * and points two environment variables at it and at the log path. Tests then connect and send
 * commands, and poll the command log or an event counter with WaitFor until the expected traffic
 * appears. Each line in the log is a command id, a space and its payload in hex.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static ZallaRo.Tests.Records;

namespace ZallaRo.Tests
{
	/// <summary>
	/// The link through Portal, USB, FTD2XX and the instrument stand-in (stubs/ftd2xx).
	/// </summary>
	public class LinkTests
	{
		/// <summary>Points the stand-in at a scenario of these lines and a fresh command log.</summary>
		public static string UseScenario(params string[] lines)
		{
			// A new directory for each call means a log left by an earlier test can never satisfy
			// a wait; the log file itself does not exist until something is sent.
			string dir = Path.Combine(Path.GetTempPath(), "zallaro-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(Path.Combine(dir, "scenario.txt"), lines);
			// Environment variables are shared by the whole process, so this works only because
			// test parallelization is disabled for the assembly.
			Environment.SetEnvironmentVariable("FTD2XX_SCENARIO", Path.Combine(dir, "scenario.txt"));
			Environment.SetEnvironmentVariable("FTD2XX_LOG", Path.Combine(dir, "commands.log"));
			return Path.Combine(dir, "commands.log");
		}

		public static string Hex(byte[] b)
		{
			// Removing the dashes gives a form such as "01" for { 0x01 }, which is the payload
			// format used in scenario and log lines.
			return BitConverter.ToString(b).Replace("-", "");
		}

		public static bool WaitFor(Func<bool> done)
		{
			// Polls up to 100 times at 50 ms, about 5 s. The final call counts a condition that
			// turned true during the last sleep.
			for (int i = 0; i < 100 && !done(); i++)
			{
				Thread.Sleep(50);
			}
			return done();
		}

		[Fact]
		public void StartUpChainStoresFirmwareSerialAndBandsThenPowersGps()
		{
			string log = UseScenario("reply 1 " + Hex(System.Text.Encoding.ASCII.GetBytes("7.1.0b")),
				"reply 2 " + Hex(System.Text.Encoding.ASCII.GetBytes("SN0001")),
				"reply 7 " + Hex(Bands()), "reply 9 01");
			LANRALOR l = new LANRALOR();
			try
			{
				Assert.True(l.Connect());
				// Only the firmware request is sent here; commands 2, 7 and 9 with payload 01
				// follow from the replies, as the log order checked below shows.
				l.GetFirmwareVersion();
				// "9 01" is the last command of the chain, so waiting for it waits for the whole
				// chain.
				Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Contains("9 01")));
				Assert.Equal("7.1.0b", l.FirmwareVersion);
				Assert.Equal("SN0001", l.SerialNumber);
				Assert.Equal(2, l.Rf.CBands);
				Assert.Equal(new[] { "1 ", "2 ", "7 ", "9 01" }, File.ReadAllLines(log));
			}
			finally
			{
				// Disconnect runs in finally so a failed assertion does not leave the port open
				// for the next test.
				l.Disconnect();
			}
		}

		[Fact]
		public void PortalLinksAgainAfterCloseAndNeedsNoRecordHandler()
		{
			string log = UseScenario("reply 1 " + Hex(System.Text.Encoding.ASCII.GetBytes("7.1.0b")));
			Portal p = new Portal();
			Assert.True(p.Connect());
			p.Close();
			try
			{
				Assert.True(p.Connect());
				p.Write(new byte[] { LANRALOR.cmdGetFirmwareVersion }, 1);
				Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Contains("1 ")));
				// The 300 ms pause lets the first reply arrive while no handler is attached. The
				// link must come through that and still deliver the next reply.
				Thread.Sleep(300);
				// The reply met no handler; the next one reaches the handler attached since.
				int replies = 0;
				p.NewRecord += (s, e) => replies++;
				p.Write(new byte[] { LANRALOR.cmdGetFirmwareVersion }, 1);
				Assert.True(WaitFor(() => replies > 0));
				Assert.True(p.Connected);
			}
			finally
			{
				p.Close();
			}
		}

		[Fact]
		public void WithoutScenarioNoDeviceConnects()
		{
			// With no scenario set, Connect returns false, and Disconnect must still be callable
			// afterwards.
			Environment.SetEnvironmentVariable("FTD2XX_SCENARIO", null);
			LANRALOR l = new LANRALOR();
			Assert.False(l.Connect());
			l.Disconnect();
		}
	}
}
