/*
 * Exercises the GPS screen's text lines, the Led lamp's drawn colour and the DataLog screen's
 * output file on a shown form. xUnit builds a new instance for each test, so every test gets a
 * fresh host panel with wiped settings and a link already loaded with band data. Records reach the
 * program through Feed, which calls LANRALOR.ProcessRecord, or through the link's private
 * Port_NewRecord handler; no device is involved. The GPS screen is read by firing its timer and
 * reading its ListBox. The lamp is read by rendering it to a bitmap, and the log by splitting the
 * written file with Packets.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static ZallaRo.Tests.Records;
using static ZallaRo.Tests.Screens;

namespace ZallaRo.Tests
{
	/// <summary>
	/// The GPS screen, the lamps and the data log.
	/// </summary>
	public class GpsLogTests
	{
		Panel screen = Host();
		LANRALOR l = Link();

		/// <summary>
		/// Invokes the screen's private timer handler so the list is rebuilt from the latest fix
		/// before its rows are read; without the tick the ListBox would still hold the previous
		/// rows.
		/// </summary>
		string[] GpsLines(Gps gps)
		{
			Call(gps, "timer1_Tick", null, EventArgs.Empty);
			return Find<ListBox>(gps).Items.Cast<string>().ToArray();
		}

		[Fact]
		public void GpsScreenShowsEachFixOnceHoweverOftenItIsVisited()
		{
			Gps gps = new Gps(screen, new LANRALOR_GPS(l));
			gps.Return += (s, e) => { };
			for (int visit = 0; visit < 3; visit++)
			{
				gps.Hibernate();
				gps.Restore();
			}
			Pump(50);
			Feed(l, LANRALOR.rspGPSData, GpsFix());
			string[] lines = GpsLines(gps);
			// The expected date is computed rather than written out, and is printed as
			// month/day/year with no zero padding.
			DateTime date = new DateTime(1999, 8, 22).AddDays(7000);
			Assert.Equal("GPS Record Number = 1", lines[0]);
			Assert.Equal("Latitude          = -45.000000 degrees", lines[1]);
			Assert.Equal("Longitude         = -90.000000 degrees", lines[2]);
			Assert.Equal("Altitude          = 100.500 meters", lines[3]);
			Assert.Equal("Date              = " + date.Month + "/" + date.Day + "/" + date.Year, lines[7]);
			Assert.Equal("Time              = 01:00:00", lines[8]);
			Assert.Equal("Satellites        = 7 tracked     9 visible", lines[9]);
			Assert.Equal("Status            = 3D Lock", lines[11]);
			Assert.Contains("Velocity          = 10.000 km/h          90.0 degrees from North", lines);

			// Where the comma separates decimals, the sentence is read all the same and shown so.
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Under de-DE the decimal separator is a comma, but the NMEA sentence still uses dots.
			// The sentence must be read without regard to culture and only the display formats
			// with it: 4807.038 N gives 48 + 7.038/60 = 48.117300, shown as "48,117300".
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				// This record carries a GGA text sentence instead of the binary fix, and the
				// record count goes on from 1 to 2.
				Feed(l, LANRALOR.rspNewGPSData, Encoding.ASCII.GetBytes("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,"));
				lines = GpsLines(gps);
			}
			finally
			{
				// Restored in finally so that a failed read cannot leave later tests on the same
				// thread formatting with commas.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
			Assert.Equal("GPS Record Number = 2", lines[0]);
			Assert.Equal("Latitude          =  48,117300 degrees", lines[1]);
			Assert.Equal("Longitude         =  11,516667 degrees", lines[2]);
			Assert.Equal("Altitude          = 545,400 meters", lines[3]);
			Assert.Equal("Time              = 12:35:19", lines[8]);
			// GGA gives the tracked count (08) but no visible count, so that part of the line
			// stays empty after its padding.
			Assert.Equal("Satellites        = 8 tracked     ", lines[9]);

			// Once hibernated the screen stops counting fixes, so the fix fed next leaves the
			// count at 2.
			gps.Hibernate();
			Feed(l, LANRALOR.rspGPSData, GpsFix());
			Assert.Equal("GPS Record Number = 2", GpsLines(gps)[0]);
		}

		/// <summary>
		/// Pumps 120 ms so pending repaints and blink timers run, then samples one pixel. For a 120
		/// by 40 lamp, d = min(40, 40) - 4 = 36, so the sample is taken at (2 + 18, 20) = (20, 20).
		/// </summary>
		static Color Lamp(Led led)
		{
			Pump(120);
			using (Bitmap b = new Bitmap(led.Width, led.Height))
			{
				led.DrawToBitmap(b, new Rectangle(0, 0, led.Width, led.Height));
				int d = Math.Min(led.Width / 3, led.Height) - 4;
				return b.GetPixel(2 + d / 2, led.Height / 2);
			}
		}

		[Fact]
		public void LampIsLitSteadilyOrForABlink()
		{
			// The lamp starts inactive and unlit, and its unlit colour is DimGray.
			Led led = new Led { Parent = screen, Width = 120, Height = 40, LedText = "GPS", LitColor = Color.Red, Active = false };
			Assert.Equal(Color.DimGray.ToArgb(), Lamp(led).ToArgb());
			led.Lit = true;
			Assert.Equal(Color.Red.ToArgb(), Lamp(led).ToArgb());
			led.LitColor = Color.Green;
			Assert.Equal(Color.Green.ToArgb(), Lamp(led).ToArgb());
			led.Lit = false;
			// BlinkOnce shows LitColor for 400 ms although Lit is false; the 120 ms pump inside
			// Lamp falls within that window.
			led.BlinkOnce(400);
			Assert.Equal(Color.Green.ToArgb(), Lamp(led).ToArgb());
			// By now about 520 ms have passed since the blink began, so the lamp is dark again.
			Pump(400);
			Assert.Equal(Color.DimGray.ToArgb(), Lamp(led).ToArgb());
		}

		/// <summary>The log's packets: id, little-endian length, payload.</summary>
		static (byte id, byte[] body)[] Packets(string file)
		{
			// Each packet is one id byte, a two-byte length n and then n payload bytes, so the
			// cursor moves by 3 + n. For example, the bytes 05 41 00 followed by 65 bytes give id
			// 5 with a 65-byte body.
			byte[] all = File.ReadAllBytes(file);
			var list = new System.Collections.Generic.List<(byte, byte[])>();
			for (int i = 0; i < all.Length; )
			{
				int n = BitConverter.ToUInt16(all, i + 1);
				list.Add((all[i], all.Skip(i + 3).Take(n).ToArray()));
				i += 3 + n;
			}
			return list.ToArray();
		}

		[Fact]
		public void DataLogScreenWritesHeaderFrequencyPacketRecordsAndClock()
		{
			// Firmware and serial are fed first so the header packet written at START holds them
			// at offsets 16 and 10.
			Feed(l, LANRALOR.rspGetFirmwareVersion, Encoding.ASCII.GetBytes("2.14"));
			Feed(l, LANRALOR.rspGetSerialNumber, Encoding.ASCII.GetBytes("SN0001"));
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lanralor");
			// The log reads the link's state through this reference. Starting in APPEND is what
			// the Mode label must show when the screen is restored.
			Log.SetReference(l);
			Log.WriteMode = Log.WM_APPEND;
			DataLog dl = new DataLog(screen);
			dl.Return += (s, e) => { };
			dl.Restore();
			Pump(50);
			Assert.Equal("APPEND", Find<Label>(dl, x => x.Name == "Mode").Text);
			ButtonMenu bm = Find<ButtonMenu>(dl);
			// The battery payload includes its checksum byte, as Port_NewRecord receives it;
			// packet 2 must keep these bytes unchanged.
			byte[] battery = Checked(LANRALOR.rspGetBatteryLevel, Join(new byte[] { 4 }, U16(80), U16(3900), U16(180)));

			// Answer runs the FILE button while its timer types the file name into the dialog that
			// the button opens.
			Answer(() => Press(bm, 0), FileName(file));       // FILE
			Press(bm, 3);                                     // MODE
			Press(bm, 1);                                     // OVERWRITE
			Assert.Equal("OVERWRITE", Find<Label>(dl, x => x.Name == "Mode").Text);
			Press(bm, 4);                                     // BACK
			Press(bm, 1);                                     // START
			Assert.Equal("LOG ON", Find<Label>(dl, x => x.Name == "Status").Text);
			// TimeChanged and the one-second wait come before the battery record is passed in; the
			// clock packet, id 160, is the last in the file.
			l.TimeChanged();
			System.Threading.Thread.Sleep(1000);
			Call(l, "Port_NewRecord", null, new RecordEventArgs(LANRALOR.rspGetBatteryLevel, battery, (uint)battery.Length));
			Press(bm, 2);                                     // STOP

			var p = Packets(file);
			// The order is header 0, frequency 5, battery 10, clock 160.
			Assert.Equal(new byte[] { 0, 5, 10, 160 }, p.Select(x => x.id));
			Assert.Equal("BVSYJTBK", Encoding.ASCII.GetString(p[0].body, 0, 8));
			Assert.Equal("SN0001", Encoding.ASCII.GetString(p[0].body, 10, 6));
			Assert.Equal("2.14", Encoding.ASCII.GetString(p[0].body, 16, 16).TrimEnd('\0'));
			Assert.Equal(new byte[] { 0, 2, 0, 0, 0xBB, 0x80 }, p[0].body.Skip(32).Take(6));
			// The header is 50 bytes and the frequency packet 65 bytes.
			Assert.Equal(50, p[0].body.Length);
			Assert.Equal(65, p[1].body.Length);
			Assert.Equal(battery, p[2].body);
			DateTime now = DateTime.Now;
			Assert.Equal(new byte[] { (byte)now.Month, (byte)now.Day, (byte)(now.Year - 2000) }, p[3].body.Take(3));

			// The test switches back to APPEND and runs a second session. The first six ids show
			// the old four packets followed by 5 and 10, so an existing file gets no second
			// header.
			Press(bm, 3);
			Press(bm, 0);                                     // APPEND
			Press(bm, 4);
			Press(bm, 1);
			Call(l, "Port_NewRecord", null, new RecordEventArgs(LANRALOR.rspGetBatteryLevel, battery, (uint)battery.Length));
			Press(bm, 2);
			Assert.Equal(new byte[] { 0, 5, 10, 160, 5, 10 }, Packets(file).Select(x => x.id).Take(6));
			Assert.Equal(Log.LS_CLOSED, Log.LogStatus);

			// A new file in append mode starts with the header too.
			string fresh = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lanralor");
			// The mode is still APPEND from the previous round, yet a file that does not exist yet
			// gets header 0 first.
			Answer(() => Press(bm, 0), FileName(fresh));
			Press(bm, 1);
			Press(bm, 2);
			Assert.Equal(new byte[] { 0, 5 }, Packets(fresh).Select(x => x.id).Take(2));
		}
	}
}
