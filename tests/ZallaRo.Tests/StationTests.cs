using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZallaRo.Tests.Records;
using static ZallaRo.Tests.Screens;

namespace ZallaRo.Tests
{
	/// <summary>
	/// The single-station screens, for the station chosen on the scan list.
	/// </summary>
	public class StationTests
	{
		static readonly byte[] Station = { 0x00, 0x14, 0x6C, 0x10, 0x20, 0x02 };
		Panel screen = Host();
		LANRALOR l = Link();
		IWiFi portal;
		int returned = int.MinValue;

		public StationTests()
		{
			portal = new LANRALOR_WiFi(l);
			Buffer.BlockCopy(Station, 0, Settings.SingleMAC, 0, 6);
			Settings.SingleFrequency = 2437;
		}

		T Open<T>(T c) where T : Control
		{
			c.GetType().GetEvent("Return").AddEventHandler(c, new ReturnEventHandler((s, e) => returned = e.Mode));
			c.GetType().GetMethod("Hibernate").Invoke(c, null);
			Sent(l);
			c.GetType().GetMethod("Restore").Invoke(c, null);
			Pump(50);
			return c;
		}

		/// <summary>What the screen asked the instrument for: mode, frequency, then MAC and flags.</summary>
		void AssertAsked(int mode, int flags)
		{
			Assert.Equal(new[] { "3 0" + mode, "4 00002F99", "8 000" + flags + "00146C102002" },
				Sent(l).Select(x => x[0] + " " + LinkTests.Hex(x.Skip(1).ToArray())));
		}

		/// <summary>A single-MAC packet from mac; with multipath, an impulse at sample 0 of 80.</summary>
		void Hear(byte[] mac, int dbm, bool multipath = false, params byte[][] elements)
		{
			byte[] p = Packet(dbm, mac, 0x0011, elements);
			if (multipath)
			{
				p[4] = 0;     // DSSS: 80 samples
				p[6] = 4;     // multipath block follows
				byte[] mp = new byte[80 * 4];
				mp[0] = 0xE8; mp[1] = 0x03;   // 1000 + 0i
				p = Join(p, mp);
			}
			Feed(l, LANRALOR.rspSingleMacData, p);
		}

		void Menu(Control c, params int[] buttons)
		{
			foreach (int b in buttons) Press(Find<ButtonMenu>(c), b);
		}

		[Fact]
		public void SingleMacTracesOnlyThatStationAndLeadsToEachScreen()
		{
			WiFi_MAC mac = Open(new WiFi_MAC(screen, portal));
			AssertAsked(2, 1);
			TemporalWBar tg = (TemporalWBar)Field(mac, "tg");
			Temporal t = (Temporal)Field(tg, "t");
			Assert.Equal("Packets for 00-14-6C-10-20-02 at 2437.00 MHz", t.TopLegendStr);
			Hear(Station, -55);
			Hear(new byte[] { 0x00, 0x14, 0x6C, 0, 0, 9 }, -90);
			Pump(300);
			short[][] data = (short[][])Field(t, "Data");
			Assert.Equal(-55, data[0][159]);

			State.LastMacState = State.WIFI_SINGLE_FREQUENCY;
			int[] expected = { State.WIFI_MULTIPATH, State.WIFI_AA, State.WIFI_CFR, 0, State.WIFI_SINGLE_FREQUENCY };
			foreach (int b in new[] { 0, 1, 2, 4 })
			{
				Menu(mac, b);
				Assert.Equal(expected[b], returned);
			}
			Menu(mac, 3, 0);
			Assert.Equal(State.WIFI_HT, returned);
			Menu(mac, 1);
			Assert.Equal(State.WIFI_SEC, returned);
		}

		[Fact]
		public void MultipathPlotsTheBlockWithThePeakAFifthIn()
		{
			WiFi_Multipath mp = Open(new WiFi_Multipath(screen, portal));
			AssertAsked(2, 1);
			Hear(Station, -55, true);
			MultipathGrid g = Find<MultipathGrid>(mp);
			Point[] pts = (Point[])Field(g, "pts");
			Assert.Equal(80, pts.Length);
			Assert.Equal(g.GridTop, pts[16].Y);
			Assert.All(pts.Where((p, i) => i != 16), p => Assert.Equal(g.GridBottom, p.Y));
			Assert.Equal("Packets for 00-14-6C-10-20-02", g.TopLegendStr);
			Menu(mp, 3);
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
			Menu(mp, 4);
			Assert.Equal(State.MAIN_MENU, returned);
		}

		[Fact]
		public void AlignmentMeterHoldsThePeakUntilReset()
		{
			WiFi_AA aa = Open(new WiFi_AA(screen, portal));
			AssertAsked(5, 1);
			Meter m = Find<Meter>(aa);
			Hear(Station, -60);
			Hear(Station, -70);
			Assert.Equal((short)-70, Field(m, "Value"));
			Assert.Equal((short)-60, Field(m, "Peak"));
			Menu(aa, 0);
			Assert.Equal((short)-100, Field(m, "Peak"));
			Hear(Station, -75);
			Assert.Equal((short)-75, Field(m, "Peak"));
			Menu(aa, 3);
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
		}

		[Fact]
		public void ResponseOfAnImpulseIsFlat()
		{
			WiFi_CFR cfr = Open(new WiFi_CFR(screen, portal));
			AssertAsked(2, 1);
			Hear(Station, -55, true);
			Grid g = Find<Grid>(cfr);
			Point[][] pts = (Point[][])Field(g, "pts");
			short flat = (short)Call(g, "DataToGridY", -19);
			Assert.All(pts[0].Take(22), p => Assert.Equal(flat, p.Y));
			Assert.Equal("Packets for = 00-14-6C-10-20-02", g.TopLegendStr);
		}

		[Fact]
		public void HtScreenListsCapabilitiesAndInformation()
		{
			WiFi_HT ht = Open(new WiFi_HT(screen, portal));
			AssertAsked(2, 1);
			byte[] cap = new byte[26];
			cap[0] = 0x20;
			byte[] info = new byte[22];
			info[0] = 6;
			Hear(Station, -55, false, Ssid("Office-HT"), Element(45, cap), Element(61, info));
			Call(ht, "timer1_Tick", null, EventArgs.Empty);
			string[] items = Find<ListBox>(ht).Items.Cast<string>().ToArray();
			Assert.Contains("Short GI 20 MHz = YES", items);
			Assert.Contains("Short GI 40 MHz = NO", items);
			Assert.Contains("Primary Channel = 6", items);

			// A station without HT elements shows none of the first one's.
			Hear(new byte[] { 0x00, 0x24, 0xA5, 0x10, 0x20, 0x04 }, -60, false, Ssid("Open"));
			Call(ht, "timer1_Tick", null, EventArgs.Empty);
			items = Find<ListBox>(ht).Items.Cast<string>().ToArray();
			Assert.Contains("(No Data Available)", items);
			Assert.DoesNotContain("Primary Channel = 6", items);
			Menu(ht, 3);
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
		}

		[Fact]
		public void SecurityScreenShowsPrivacyAndRsnAndItsButtonsMatchTheirLabels()
		{
			WiFi_Security sec = Open(new WiFi_Security(screen, portal));
			AssertAsked(2, 1);
			Hear(Station, -55, false, Ssid("Office-WPA2"), RsnCcmpPsk());
			Call(sec, "timer1_Tick", null, EventArgs.Empty);
			string[] items = Find<ListBox>(sec).Items.Cast<string>().ToArray();
			Assert.Contains("Privacy: Enabled ", items);
			Assert.Contains("Version: 1", items);
			Assert.Contains("Group Cipher Suite: CCMP", items);
			Assert.Contains("Pairwise Cipher Suite:    CCMP", items);
			Assert.Contains("AKM Suite:    PSK", items);

			// A station with the privacy bit and no RSN element shows no RSN lines.
			Hear(new byte[] { 0x00, 0x0C, 0x41, 0x10, 0x20, 0x05 }, -60, false, Ssid("LegacyWEP"));
			Call(sec, "timer1_Tick", null, EventArgs.Empty);
			items = Find<ListBox>(sec).Items.Cast<string>().ToArray();
			Assert.Equal(new[] { "Security Information", "-----------------------------------", "Privacy: Enabled " }, items);
			ButtonMenu bm = Find<ButtonMenu>(sec);
			Press(bm, "BACK");
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
			Press(bm, "MAIN");
			Assert.Equal(State.MAIN_MENU, returned);
		}
	}
}
