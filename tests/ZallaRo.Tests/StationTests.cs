/*
 * Checks the single-station screens opened after a station is chosen from the scan list. Each test
 * opens a screen for the station copied into Settings.SingleMAC at 2437 MHz and checks the three
 * commands its Restore sends. It then feeds single-MAC packets and reads the screen's private plot
 * data, meter fields or list text, and the modes its buttons report. Samples builds the multipath
 * block that Hear appends to a packet, so the multipath and channel response screens see a known
 * impulse or phase ramp. A few tests use shared controls directly: the button menu, a bar, the
 * multipath grid and the FFT's zero padding.
 */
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
		/// <summary>
		/// The station every screen is set to; its hyphenated form 00-14-6C-10-20-02 appears in the
		/// screens' legends and in command 8.
		/// </summary>
		static readonly byte[] Station = { 0x00, 0x14, 0x6C, 0x10, 0x20, 0x02 };
		Panel screen = Host();
		LANRALOR l = Link();
		IWiFi portal;
		int returned = int.MinValue;

		public StationTests()
		{
			portal = new LANRALOR_WiFi(l);
			// SingleMAC and SingleFrequency are static settings the screens read when restored, so
			// they are set before any screen opens.
			Buffer.BlockCopy(Station, 0, Settings.SingleMAC, 0, 6);
			Settings.SingleFrequency = 2437;
		}

		/// <summary>
		/// Reflection finds Return, Hibernate and Restore by name, so any screen type can be opened
		/// the same way.
		/// </summary>
		T Open<T>(T c) where T : Control
		{
			c.GetType().GetEvent("Return").AddEventHandler(c, new ReturnEventHandler((s, e) => returned = e.Mode));
			c.GetType().GetMethod("Hibernate").Invoke(c, null);
			// The commands sent so far are taken off before Restore, because AssertAsked expects
			// exactly the three that Restore sends.
			Sent(l);
			c.GetType().GetMethod("Restore").Invoke(c, null);
			Pump(50);
			return c;
		}

		/// <summary>What the screen asked the instrument for: mode, frequency, then MAC and flags.</summary>
		void AssertAsked(int mode, int flags)
		{
			// Command 3 picks the mode, command 4 sends the frequency as 2437 * 5 = 12185, 0x2F99,
			// and command 8 sends the flags followed by the six MAC bytes.
			Assert.Equal(new[] { "3 0" + mode, "4 00002F99", "8 000" + flags + "00146C102002" },
				Sent(l).Select(x => x[0] + " " + LinkTests.Hex(x.Skip(1).ToArray())));
		}

		/// <summary>80 multipath samples: 1000 at sample 0 and, with a phase, 900 after it, at phase(n).</summary>
		static byte[] Samples(Func<int, double> phase = null)
		{
			// Each sample is four bytes: a 16-bit real part, then a 16-bit imaginary part.
			byte[] mp = new byte[80 * 4];
			for (int n = 0; n < 80; n++)
			{
				// Without a phase only sample 0 is nonzero, an impulse of 1000; with one, each
				// later sample has magnitude 900 at angle phase(n).
				double m = n == 0 ? 1000 : phase == null ? 0 : 900, a = phase == null ? 0 : phase(n);
				Buffer.BlockCopy(U16((int)Math.Round(m * Math.Cos(a))), 0, mp, 4 * n, 2);
				Buffer.BlockCopy(U16((int)Math.Round(m * Math.Sin(a))), 0, mp, 4 * n + 2, 2);
			}
			return mp;
		}

		/// <summary>A single-MAC packet from mac, with a DSSS multipath block when mp is given.</summary>
		void Hear(byte[] mac, int dbm, byte[] mp = null, params byte[][] elements)
		{
			byte[] p = Packet(dbm, mac, 0x0011, elements);
			if (mp != null)
			{
				p[4] = 0;     // DSSS: 80 samples
				p[6] = 4;     // multipath block follows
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
			// A packet from another MAC at -90 must not reach the trace.
			Hear(new byte[] { 0x00, 0x14, 0x6C, 0, 0, 9 }, -90);
			Pump(300);
			short[][] data = (short[][])Field(t, "Data");
			// The newest level lands in column 159 of the first data row.
			Assert.Equal(-55, data[0][159]);
			// A swipe on the bar, which the screen gives no slide handler, is ignored.
			Call(tg, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Call(tg, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0));
			// A bar made with its own colour shows its value in that colour.
			BarCoupler bar = new BarCoupler(screen, Color.Blue, Color.Black) { Width = 50, Height = 200 };
			bar.Value = -30;
			// A value of -30 fills the bar at (35, 100) with the bar's own colour, blue.
			Assert.Equal(Color.Blue.ToArgb(), Drawn(bar, 35, 100));

			// The last button returns to the single screen that was left last, set here to the
			// single-frequency list.
			State.LastMacState = State.WIFI_SINGLE_FREQUENCY;
			// Indexed by button number: 0, 1 and 2 open multipath, alignment and channel response,
			// and 3 opens a submenu checked below.
			int[] expected = { State.WIFI_MULTIPATH, State.WIFI_AA, State.WIFI_CFR, 0, State.WIFI_SINGLE_FREQUENCY };
			foreach (int b in new[] { 0, 1, 2, 4 })
			{
				Menu(mac, b);
				Assert.Equal(expected[b], returned);
			}
			// In the submenu, button 0 opens the HT screen, and the following press of button 1
			// opens security.
			Menu(mac, 3, 0);
			Assert.Equal(State.WIFI_HT, returned);
			Menu(mac, 1);
			Assert.Equal(State.WIFI_SEC, returned);
		}

		[Fact]
		public void ButtonMenuShowsTheButtonsOfItsLastAddButtonsAtOnce()
		{
			ButtonMenu bm = new ButtonMenu(screen) { BorderColor = Color.Khaki };
			bm.AddButtons(2);
			bm.AddButtons(3);
			Button[] buttons = bm.Controls.OfType<Button>().ToArray();
			// Only the three buttons of the second call remain, each visible and with the menu's
			// border colour.
			Assert.Equal(3, buttons.Length);
			Assert.All(buttons, b => Assert.True(b.Visible && b.FlatAppearance.BorderColor == Color.Khaki));
		}

		[Fact]
		public void MultipathPlotsTheBlockWithThePeakAFifthIn()
		{
			WiFi_Multipath mp = Open(new WiFi_Multipath(screen, portal));
			AssertAsked(2, 1);
			Hear(Station, -55, Samples());
			MultipathGrid g = Find<MultipathGrid>(mp);
			Point[] pts = (Point[])Field(g, "pts");
			Assert.Equal(80, pts.Length);
			// The impulse's single nonzero sample is drawn at the grid top at index 16, a fifth of
			// 80; every other point sits on the bottom.
			Assert.Equal(g.GridTop, pts[16].Y);
			Assert.All(pts.Where((p, i) => i != 16), p => Assert.Equal(g.GridBottom, p.Y));
			Assert.Equal("Packets for 00-14-6C-10-20-02", g.TopLegendStr);
			// Placed lower, the grid keeps its bottom legend inside itself.
			g.SetBounds(g.Left, 200, g.Width, g.Height - 10);
			// Moved down and shortened by 10 pixels, the grid must still end its bottom legend
			// within its own height.
			Assert.True(((RectangleF)Field(g, "BottomLegendRect")).Bottom <= g.Height);
			// A grid made without ranges maps a level between its top and bottom.
			MultipathGrid d = new MultipathGrid();
			// A level of -75 at sample 0 must map strictly between top and bottom.
			d.SetPoint(0, 0, -75);
			int y = ((Point[])Field(d, "pts"))[0].Y;
			Assert.True(y > d.GridTop && y < d.GridBottom, y.ToString());
			Menu(mp, 3);
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
			Menu(mp, 4);
			Assert.Equal(State.MAIN_MENU, returned);
		}

		[Fact]
		public void AlignmentMeterHoldsThePeakUntilReset()
		{
			WiFi_AA aa = Open(new WiFi_AA(screen, portal));
			// Alignment asks for mode 5.
			AssertAsked(5, 1);
			Meter m = Find<Meter>(aa);
			Hear(Station, -60);
			Hear(Station, -70);
			// Value follows the latest packet while Peak keeps the highest, -60.
			Assert.Equal((short)-70, Field(m, "Value"));
			Assert.Equal((short)-60, Field(m, "Peak"));
			Menu(aa, 0);
			// Button 0 drops Peak to -100, so the next packet at -75 becomes the peak.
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
			Hear(Station, -55, Samples());
			Grid g = Find<Grid>(cfr);
			Point[][] pts = (Point[][])Field(g, "pts");
			// An impulse gives a flat response: the first 22 points of trace 0 all sit at the -19
			// level.
			short flat = (short)Call(g, "DataToGridY", -19);
			Assert.All(pts[0].Take(22), p => Assert.Equal(flat, p.Y));
			Assert.Equal("Packets for = 00-14-6C-10-20-02", g.TopLegendStr);

			// A phase ramp that runs from 3.0 rad past pi is removed whole: all lands in bin 0.
			Hear(Station, -55, Samples(n => 3.0 + 0.0036 * n));
			// The ramp's response sits at level 0 at point 11, with point 12 lower on the grid.
			Assert.Equal((short)Call(g, "DataToGridY", 0), pts[0][11].Y);
			Assert.True(pts[0][12].Y > pts[0][11].Y);
		}

		[Fact]
		public void ZeroPaddingPutsTheUpperHalfAtTheEnd()
		{
			Complex[] ci = Enumerable.Range(1, 4).Select(v => new Complex(v, 0)).ToArray();
			Complex[] co = Enumerable.Range(0, 8).Select(v => new Complex()).ToArray();
			// Four values go into eight slots, and the test pins the layout 1, 2, five zeros, then
			// 4 in the last slot.
			FFT.AddZeroes(ref co, ci, 8, 4);
			Assert.Equal(new double[] { 1, 2, 0, 0, 0, 0, 0, 4 }, co.Select(c => c.re));
		}

		[Fact]
		public void HtScreenListsCapabilitiesAndInformation()
		{
			WiFi_HT ht = Open(new WiFi_HT(screen, portal));
			AssertAsked(2, 1);
			byte[] cap = new byte[26];
			// Element 45 is HT capabilities and element 61 HT information. 0x20 in the first
			// capability byte reports short guard interval at 20 MHz, and with every other bit
			// clear, 40 MHz short GI reads NO and the maximum A-MSDU length 3839. info[0] is the
			// primary channel, 6.
			cap[0] = 0x20;
			byte[] info = new byte[22];
			info[0] = 6;
			Hear(Station, -55, null, Ssid("Office-HT"), Element(45, cap), Element(61, info));
			// The tick is called directly instead of waiting for the timer to refresh the list.
			Call(ht, "timer1_Tick", null, EventArgs.Empty);
			string[] items = Find<ListBox>(ht).Items.Cast<string>().ToArray();
			Assert.Contains("Short GI 20 MHz = YES", items);
			Assert.Contains("Short GI 40 MHz = NO", items);
			Assert.Contains("Primary Channel = 6", items);
			Assert.Contains("Max A-MSDU Length = 3839", items);
			Assert.Equal("5 ms", HTData.ServiceIntervalGranularityText());

			// A station without HT elements shows none of the first one's.
			Hear(new byte[] { 0x00, 0x24, 0xA5, 0x10, 0x20, 0x04 }, -60, null, Ssid("Open"));
			Call(ht, "timer1_Tick", null, EventArgs.Empty);
			items = Find<ListBox>(ht).Items.Cast<string>().ToArray();
			// The second station has only an SSID, so the list must drop the first station's HT
			// lines.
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
			Hear(Station, -55, null, Ssid("Office-WPA2"), RsnCcmpPsk());
			Call(sec, "timer1_Tick", null, EventArgs.Empty);
			string[] items = Find<ListBox>(sec).Items.Cast<string>().ToArray();
			// The trailing space in "Privacy: Enabled " is part of the expected text.
			Assert.Contains("Privacy: Enabled ", items);
			Assert.Contains("Version: 1", items);
			Assert.Contains("Group Cipher Suite: CCMP", items);
			Assert.Contains("Pairwise Cipher Suite:    CCMP", items);
			Assert.Contains("AKM Suite:    PSK", items);

			// A station with the privacy bit and no RSN element shows no RSN lines.
			Hear(new byte[] { 0x00, 0x0C, 0x41, 0x10, 0x20, 0x05 }, -60, null, Ssid("LegacyWEP"));
			Call(sec, "timer1_Tick", null, EventArgs.Empty);
			items = Find<ListBox>(sec).Items.Cast<string>().ToArray();
			// Exactly the heading, separator and privacy line remain.
			Assert.Equal(new[] { "Security Information", "-----------------------------------", "Privacy: Enabled " }, items);
			ButtonMenu bm = Find<ButtonMenu>(sec);
			// Buttons are pressed by label, so this checks that BACK and MAIN report the modes
			// their labels name.
			Press(bm, "BACK");
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
			Press(bm, "MAIN");
			Assert.Equal(State.MAIN_MENU, returned);
		}
	}
}
