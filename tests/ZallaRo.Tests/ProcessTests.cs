/*
 * Checks PostProcess converting a binary log into delimited text. MakeLog writes a known log
 * through Log. The static SK_ flags choose the columns, DataType chooses Wi-Fi or spectrum rows,
 * and the delimiter, unit and header settings shape the text. The other tests set the same values
 * through the DataProcess screen and the field and option screens, then show that LoadFromRegistry
 * brings them back. Because PostProcess and Log are static, each test sets every value it relies
 * on.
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
	/// Data processing: a data log into a delimited text file.
	/// </summary>
	public class ProcessTests
	{
		Panel screen = Host();
		LANRALOR l = Link();
		/// <summary>
		/// Starting at int.MinValue keeps a screen that never raised Return apart from any real
		/// mode.
		/// </summary>
		int returned = int.MinValue;

		public ProcessTests()
		{
			// Runs after Host has deleted the settings key, so every test starts from the same
			// stored state.
			PostProcess.LoadFromRegistry();
		}

		T Open<T>(T c) where T : Control
		{
			// Return and Restore are reached by reflection so that one helper serves every screen
			// type.
			c.GetType().GetEvent("Return").AddEventHandler(c, new ReturnEventHandler((s, e) => returned = e.Mode));
			c.GetType().GetMethod("Restore").Invoke(c, null);
			Pump(50);
			return c;
		}

		static void Write(int id, byte[] body)
		{
			// Checked appends the checksum byte so each packet matches a received record, and the
			// length includes that byte.
			byte[] p = Checked(id, body);
			Log.Write((byte)id, p, (uint)p.Length);
		}

		/// <summary>
		/// A log as the program writes one: clock, GPS, frequency, noise, two beacons, another
		/// channel's noise, a third beacon back on the first channel, a sweep in two segments.
		/// </summary>
		string MakeLog()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lanralor");
			Log.SetReference(l);
			Log.FileName = file;
			Log.WriteMode = Log.WM_OVERWRITE;
			Log.Open();
			// The clock packet comes first; its values appear in the Date and Time columns of
			// every row written after it.
			Write(LANRALOR.locRTCTime, new byte[] { 12, 13, 26, 10, 30, 15 });
			Write(LANRALOR.rspGPSData, GpsFix());
			// Frequency is given in 0.2 MHz units: 2437 * 5 = 12185 stands for 2437.0 MHz, which
			// is channel 6.
			Write(LANRALOR.rspSetWiFiFrequency, U32(2437 * 5));
			// The noise level is stored for the current channel. SNR is RSSI minus that noise: -60
			// - (-95) = 35.
			Write(LANRALOR.rspSNRData, Join(U16(-95 * 16), U32(1000)));
			Write(LANRALOR.rspPacketData, Packet(-60, new byte[] { 0x00, 0x1B, 0x63, 0, 0, 1 }, 0x0001, Ssid("Office")));
			// Capabilities 0x0011 include the privacy bit 0x0010, so this row shows Enabled;
			// 0x0001 gives Disabled.
			Write(LANRALOR.rspPacketData, Packet(-70, new byte[] { 0x00, 0x1B, 0x63, 0, 0, 2 }, 0x0011, Ssid("Lab"), Element(3, new byte[] { 11 })));
			Write(LANRALOR.rspSetWiFiFrequency, U32(2462 * 5));
			Write(LANRALOR.rspSNRData, Join(U16(-85 * 16), U32(1000)));
			// Back on 2437 MHz, the third beacon is measured against that channel's earlier noise:
			// -62 - (-95) = 33.
			Write(LANRALOR.rspSetWiFiFrequency, U32(2437 * 5));
			Write(LANRALOR.rspPacketData, Packet(-62, new byte[] { 0x00, 0x1B, 0x63, 0, 0, 1 }, 0x0001, Ssid("Office")));
			// Both segments belong to one 8-bin sweep starting at bin 48200, with bins 0.05 MHz
			// wide. The centre is 48204 * 0.05 = 2410.200. The peak of the first segment is bin
			// 48201 (2410.050, -50) and of the second bin 48206 (2410.300, -40).
			Write(LANRALOR.rspSpectrumData, Sweep(48200, 8, -90, -50, -85, -92));
			Write(LANRALOR.rspSpectrumData, Segment(48200, 8, 48204, -95, -95, -40, -95));
			Log.Close();
			return file;
		}

		static void Choose(params string[] flags)
		{
			// Every public SK_ field is set to whether its suffix is listed, so Choose() with no
			// arguments clears them all.
			foreach (FieldInfo f in typeof(PostProcess).GetFields().Where(f => f.Name.StartsWith("SK_")))
			{
				f.SetValue(null, flags.Contains(f.Name.Substring(3)));
			}
		}

		[Fact]
		public void WiFiAndSpectrumLinesWithTheChosenFieldsDelimiterHeaderAndUnits()
		{
			string log = MakeLog();
			string text = Path.ChangeExtension(log, ".txt");
			Choose("RTCDate", "RTCTime", "GpsLatitude", "GpsAltitude", "GpsVelocity", "GpsBearing", "GpsLock", "WiFiMac", "WiFiFrequency", "WiFiChannel", "WiFiSsid", "WiFiRssi", "WiFiSnr", "WiFiPrivacy",
				"SpecCenter", "SpecPeakFrequency", "SpecPeakLevel", "SpecLevels");
			// DataType 0 writes one row per beacon, so Run returns 3. ENGLISH gives 100.5 m /
			// 0.3048 = 329.7 ft and 10 km/h = 6.214 mph.
			PostProcess.DataType = 0;
			PostProcess.DelimiterType = (int)FileDelimiter.COMMA;
			PostProcess.UnitType = (int)UnitType.ENGLISH;
			PostProcess.HeaderNeeded = true;
			Assert.Equal(3, PostProcess.Run(log, text, null));
			Assert.Equal(new[]
			{
				"Date,Time,Latitude,Altitude (ft),Velocity (mph),Bearing,Lock,MAC,Frequency (MHz),Channel,SSID,RSSI (dBm),SNR (dB),Privacy",
				"12/13/2026,10:30:15,-45.000000,329.7,6.214,90.0,3D,00-1B-63-00-00-01,2437.0,6,Office,-60,35,Disabled",
				"12/13/2026,10:30:15,-45.000000,329.7,6.214,90.0,3D,00-1B-63-00-00-02,2462.0,11,Lab,-70,25,Enabled",
				"12/13/2026,10:30:15,-45.000000,329.7,6.214,90.0,3D,00-1B-63-00-00-01,2437.0,6,Office,-62,33,Disabled",
			}, File.ReadAllLines(text));

			// DataType 2 writes one row per spectrum segment, giving 2. METRIC keeps 100.5 and
			// 10.000, and with no header the first line is data.
			PostProcess.DataType = 2;
			PostProcess.DelimiterType = (int)FileDelimiter.SEMICOLON;
			PostProcess.UnitType = (int)UnitType.METRIC;
			PostProcess.HeaderNeeded = false;
			Assert.Equal(2, PostProcess.Run(log, text, null));
			Assert.Equal(new[]
			{
				"12/13/2026;10:30:15;-45.000000;100.5;10.000;90.0;3D;2410.200;2410.050;-50;-90;-50;-85;-92",
				"12/13/2026;10:30:15;-45.000000;100.5;10.000;90.0;3D;2410.200;2410.300;-40;-95;-95;-40;-95",
			}, File.ReadAllLines(text));
		}

		[Fact]
		public void DataProcessScreenTurnsTheChosenLogIntoText()
		{
			string log = MakeLog();
			string text = Path.ChangeExtension(log, ".txt");
			Choose("WiFiSsid");
			PostProcess.DataType = 0;
			PostProcess.WiFiDataType = 0;
			PostProcess.DelimiterType = (int)FileDelimiter.TAB;
			PostProcess.HeaderNeeded = false;
			// With the file name empty, the log to convert can only come from the dialog.
			Log.FileName = "";
			DataProcess dp = Open(new DataProcess(screen));
			ButtonMenu bm = Find<ButtonMenu>(dp);
			Answer(() => Press(bm, 0), FileName(log));
			// Button 3 asks for the output name and runs the conversion, leaving the progress bar
			// at 100.
			Answer(() => Press(bm, 3), FileName(text));
			Assert.Equal(new[] { "Office", "Lab", "Office" }, File.ReadAllLines(text));
			Assert.Equal((ushort)100, Find<ProgressBarPlus>(dp).Value);
			Assert.Contains(dp.Controls.OfType<Label>(), x => x.Text == "Options:   TAB, ENGLISH, NO HEADER");
			// Buttons 1 and 2 raise Return with the data-type and options states.
			Press(bm, 1);
			Assert.Equal(State.PP_DATA_TYPE, returned);
			Press(bm, 2);
			Assert.Equal(State.DATA_OPTIONS, returned);
		}

		[Fact]
		public void EachScreensChoiceReachesPostProcessAndSurvivesLoading()
		{
			Choose();
			PostProcess.DataType = 0;
			// Each screen gets its own caption below, and ticking it must set one SK_ flag.
			Control[] screens = { Open(new PpGpsFields(screen)), Open(new PpSpectrumFields(screen)), Open(new PpWiFiFields(screen)), Open(new PpOtherFields(screen)) };
			string[] captions = { "Bearing", "Peak Level", "SSID", "Time (HH:MM:SS)" };
			for (int i = 0; i < screens.Length; i++)
			{
				Find<CheckBox>(screens[i], x => x.Text == captions[i]).Checked = true;
				Press(Find<ButtonMenu>(screens[i]), 3);
				Assert.Equal(-2, returned);
			}
			PpDataType type = Open(new PpDataType(screen));
			Find<RadioButton>(type, x => x.Text == "Spectrum Data").Checked = true;
			Press(Find<ButtonMenu>(type), 4);
			Assert.Equal(State.DATA_PROCESS, returned);
			Options options = Open(new Options(screen));
			Find<RadioButton>(options, x => x.Text == "SEMICOLON").Checked = true;
			Find<RadioButton>(options, x => x.Text == "METRIC").Checked = true;
			Find<RadioButton>(options, x => x.Text == "YES").Checked = true;
			Press(Find<ButtonMenu>(options), 4);
			Assert.Equal(-2, returned);

			// Memory is cleared and then reloaded, so any value that comes back must have been
			// stored by a screen. "Time (HH:MM:SS)" sets SK_RTCTime, and "Spectrum Data" sets
			// DataType 2.
			Choose();
			PostProcess.DataType = 0;
			PostProcess.DelimiterType = PostProcess.UnitType = 0;
			PostProcess.HeaderNeeded = false;
			PostProcess.LoadFromRegistry();
			Assert.True(PostProcess.SK_GpsBearing && PostProcess.SK_SpecPeakLevel && PostProcess.SK_WiFiSsid && PostProcess.SK_RTCTime);
			Assert.False(PostProcess.SK_GpsDate || PostProcess.SK_WiFiMac || PostProcess.SK_RTCDate);
			Assert.Equal(2, PostProcess.DataType);
			Assert.Equal((int)FileDelimiter.SEMICOLON, PostProcess.DelimiterType);
			Assert.Equal((int)UnitType.METRIC, PostProcess.UnitType);
			Assert.True(PostProcess.HeaderNeeded);

			// These are the colours expected at a stored field; the Wi-Fi screen draws its stored
			// fields in a different colour from the other three.
			Color[] chosen = { Color.FromArgb(128, 64, 64), Color.FromArgb(128, 64, 64), Color.FromArgb(0, 64, 0), Color.FromArgb(128, 64, 64) };
			for (int i = 0; i < screens.Length; i++)
			{
				screens[i].GetType().GetMethod("Hibernate").Invoke(screens[i], null);
				// A new instance reads the stored choices; the old screen is hibernated first.
				Control again = Open((Control)Activator.CreateInstance(screens[i].GetType(), screen));
				CheckBox field = Find<CheckBox>(again, x => x.Text == captions[i]);
				Assert.Equal(chosen[i].ToArgb(), Drawn(field));   // stored: shown as chosen
				field.Focus();
				Press(again, field);                              // tapped off, it keeps the focus
				Assert.Equal(Color.Black.ToArgb(), Drawn(field));
			}
		}
	}
}
