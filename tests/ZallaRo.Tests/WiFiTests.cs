/*
 * Exercises the scan list and the option screens around it. The constructor empties the static
 * station lists, initialises frequency storage and shows the scan screen, so each test starts by
 * feeding packets into the link. Tests press buttons, read the Return mode to learn which screen
 * comes next, then swap screens with Go. They check station rows built from packets, each sort
 * order, filtering by level and SSID, and dropping stale or weak stations. They also cover the
 * authorised and unauthorised MAC lists, and the channel pickers that make the scan frequencies,
 * with saving and loading for both.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrafen.Kinetic;
using Xunit;
using static ZallaRo.Tests.Records;
using static ZallaRo.Tests.Screens;

namespace ZallaRo.Tests
{
	/// <summary>
	/// The scan list and the screens around it: sort, filter, security lists, frequency lists.
	/// </summary>
	public class WiFiTests
	{
		Panel screen = Host();
		LANRALOR l = Link();
		IWiFi portal;
		WiFi wifi;
		int returned = int.MinValue;

		public WiFiTests()
		{
			// WiFiList's lists are static and outlive each test, so they are cleared first.
			WiFiList.MacList.Clear();
			WiFiList.AuthList.Clear();
			WiFiList.UnauthList.Clear();
			FlStorage.InitializeStorage();
			FlStorage.SK[1] = FlStorage.SK[6] = true;
			FlStorage.UpdateFrequencyList();
			portal = new LANRALOR_WiFi(l);
			wifi = Show(new WiFi(screen, portal));
			wifi.Restore();
			Pump(50);
		}

		/// <summary>
		/// Only subscribes and hibernates; restoring is left to Go, so each test controls which
		/// screen is live.
		/// </summary>
		T Show<T>(T c) where T : Control
		{
			c.GetType().GetEvent("Return").AddEventHandler(c, new ReturnEventHandler((s, e) => returned = e.Mode));
			c.GetType().GetMethod("Hibernate").Invoke(c, null);
			return c;
		}

		static byte[] Mac(int last)
		{
			// Stations differ only in the last MAC byte, so Mac(3) prints as 00-1B-63-00-00-03.
			return new byte[] { 0x00, 0x1B, 0x63, 0, 0, (byte)last };
		}

		void Hear(int last, int dbm, string ssid, int channel)
		{
			// Each packet carries an SSID element and element 3 holding the channel number.
			Feed(l, LANRALOR.rspPacketData, Packet(dbm, Mac(last), 0x0001, Ssid(ssid), Element(3, new[] { (byte)channel })));
		}

		void Go(Control from, Control to)
		{
			from.GetType().GetMethod("Hibernate").Invoke(from, null);
			to.GetType().GetMethod("Restore").Invoke(to, null);
			Pump(50);
		}

		[Fact]
		public void ScanStepsThroughTheListAndShowsStationsWithSignalToNoise()
		{
			// Restoring the scan screen first sends command 3 with 1.
			Assert.Equal(new byte[] { 3, 1 }, Sent(l).Last());
			Pump(900);
			byte[] c = Sent(l).Last();
			Assert.Equal(4, c[0]);
			// After 900 ms the scan has stepped to 2437 MHz, sent as the four-byte value 2437 * 5.
			Assert.Equal(2437 * 5, BE(c, 1, 4));
			Feed(l, LANRALOR.rspSetWiFiFrequency, U32(2437 * 5));
			// Noise arrives as -95 * 16; the station at -60 then shows a signal to noise of -60 -
			// (-95) = 35.
			Feed(l, LANRALOR.rspSNRData, Join(U16(-95 * 16), U32(1000)));
			Hear(1, -60, "Office", 6);
			Hear(1, -60, "Office", 6);

			KineticItem row = Find<KineticItem>(wifi, x => x.ItemNum == 1);
			Assert.Equal("Office", row.SSID);
			Assert.Equal("00-1B-63-00-00-01", row.MAC);
			Assert.Equal("Apple, Inc.", row.ManID);
			Assert.Equal(6, row.Channel);
			Assert.Equal(-60, row.Rssi);
			Assert.Equal(35, row.SigNoise);
			Assert.True(row.Ap);

			// Tapping a row asks for the single-MAC screen and copies the row's MAC and frequency
			// into Settings for the station screens.
			Press(row, row);
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
			Assert.Equal(Mac(1), Settings.SingleMAC.Take(6));
			Assert.Equal(2437.0, Settings.SingleFrequency);
		}

		[Fact]
		public void HiddenListGetsNoPacketsAndClearEmptiesIt()
		{
			// A hibernated list takes no packets, and after Restore it takes them again.
			wifi.Hibernate();
			Hear(1, -60, "Office", 6);
			Assert.Empty(WiFiList.MacList);
			wifi.Restore();
			Hear(2, -60, "Lab", 6);
			Assert.Single(WiFiList.MacList);
			// The right-hand menu is found by its position; its button 3 empties the list.
			Press(Find<ButtonMenu>(wifi, b => b.Left > wifi.Width / 2), 3);
			Assert.Empty(WiFiList.MacList);
		}

		[Fact]
		public void FrequencyTapOpensTheSingleFrequencyListInPacketMode()
		{
			Pump(900);                                        // the scan steps on to 2437 MHz, channel 6
			WiFi_CHANNEL wific = Show(new WiFi_CHANNEL(screen, portal));
			Press(Find<ButtonMenu>(wifi, b => b.Left < wifi.Width / 2), 0);
			Assert.Equal(State.WIFI_SINGLE_FREQUENCY, returned);
			Assert.Equal(2412.0, Settings.SingleFrequency);
			// The link is set to another mode and its sent commands are taken off, so restoring
			// the list must itself send mode 1 and 2412 * 5 = 12060, 0x2F1C.
			l.SetMode(LANRALOR.SINGLE_MAC_MODE);
			Sent(l);
			Go(wifi, wific);
			Assert.Equal(new[] { "3 01", "4 00002F1C" }, Sent(l).Select(x => x[0] + " " + LinkTests.Hex(x.Skip(1).ToArray())));
			Feed(l, LANRALOR.rspSetWiFiFrequency, U32(2412 * 5));
			Hear(1, -60, "Office", 1);
			Hear(2, -70, "Cafe", 1);
			// A packet with no channel element gets the channel of the frequency being listened
			// to, 1.
			Feed(l, LANRALOR.rspPacketData, Packet(-65, Mac(4), 0x0001, Ssid("NoChannel")));
			Assert.Equal(3, WiFiList.MacList.Count);
			Assert.Equal(1, WiFiList.MacList.First(w => w.SSID == "NoChannel").Channel);

			// Heard again, a station's time starts over.
			WiFiList.MacList.First(w => w.SSID == "Office").Time = DateTime.Now.AddSeconds(-31);
			Hear(1, -60, "Office", 1);
			Assert.True(DateTime.Now - WiFiList.MacList.First(w => w.SSID == "Office").Time < TimeSpan.FromSeconds(5));
			// With the list hibernated, a new station is not added and the count stays 3.
			wific.Hibernate();
			Hear(3, -70, "Hall", 1);
			Assert.Equal(3, WiFiList.MacList.Count);
		}

		[Fact]
		public void SortChoiceIsAppliedSavedAndLoaded()
		{
			OptSort sort = Show(new OptSort(screen));
			Press(Find<ButtonMenu>(wifi, b => b.Left > wifi.Width / 2), 1);
			Assert.Equal(State.OPTIONS_SORT, returned);
			Go(wifi, sort);
			Find<RadioButton>(sort, r => r.Text == "RSSI").PerformClick();
			Assert.Equal(Settings.ST_RSSI, Settings.SortType);
			Press(Find<ButtonMenu>(sort), 4);
			Assert.Equal(State.WIFI, returned);

			// The private backing field is zeroed by reflection, so Init must load RSSI from the
			// saved settings for the check to pass.
			typeof(Settings).GetField("_SortType", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, (short)0);
			Settings.Init();
			Assert.Equal(Settings.ST_RSSI, Settings.SortType);
		}

		[Fact]
		public void EachSortOrder()
		{
			// b is at -70 on channel 6 with MAC ending 1, c at -50 on channel 1 with MAC 2, a at
			// -60 on channel 11 with MAC 3.
			Hear(1, -70, "b", 6);
			Hear(2, -50, "c", 1);
			Hear(3, -60, "a", 11);
			Func<string, WiFiData> ssid = x => WiFiList.MacList.First(w => w.SSID == x);
			ssid("b").SigNoise = 30;
			ssid("c").SigNoise = 10;
			ssid("a").SigNoise = 20;
			// By time, a is newest, then c, then b.
			ssid("b").Time = DateTime.Now.AddSeconds(-2);
			ssid("a").Time = DateTime.Now.AddSeconds(2);
			Func<string> order = () =>
			{
				WiFiList.SortList();
				return string.Concat(WiFiList.MacList.Select(w => w.SSID));
			};
			// Expected: appearance newest first (a c b), MAC ascending (b c a), SSID alphabetical,
			// channel 1, 6, 11 (c b a), RSSI strongest first -50, -60, -70 (c a b), signal to
			// noise highest first 30, 20, 10 (b a c).
			Settings.SortType = Settings.ST_APPEAR;
			Assert.Equal("acb", order());
			Settings.SortType = Settings.ST_MAC;
			Assert.Equal("bca", order());
			Settings.SortType = Settings.ST_SSID;
			Assert.Equal("abc", order());
			Settings.SortType = Settings.ST_CHANNEL;
			Assert.Equal("cba", order());
			Settings.SortType = Settings.ST_RSSI;
			Assert.Equal("cab", order());
			Settings.SortType = Settings.ST_SN;
			Assert.Equal("bac", order());
		}

		[Fact]
		public void FilterScreenSetsRssiThresholdAndSsid()
		{
			OptFilter filter = Show(new OptFilter(screen));
			RangeEntry re = Show(new RangeEntry(screen));
			TextEntry te = Show(new TextEntry(screen));
			Press(Find<ButtonMenu>(wifi, b => b.Left > wifi.Width / 2), 2);
			Assert.Equal(State.OPTIONS_FILTER, returned);
			Go(wifi, filter);
			Press(Find<ButtonMenu>(filter), 2);
			Go(filter, re);
			// One step UP in the range list gives a threshold of -115.
			Press(re, "UP");
			Press(re, "OK");
			Go(re, filter);
			Assert.Equal(-115, Settings.RssiThreshold);

			Press(Find<ButtonMenu>(filter), 3);
			Assert.Equal(State.TEXT_ENTRY, returned);
			Go(filter, te);
			Find<TextBox>(te).Text = "Office";
			Press(te, "OK");
			Go(te, filter);
			Assert.Equal("Office", Settings.SsidFilter);
			Assert.Contains("Only items with an SSID = Office will display.", Find<ListBox>(filter).Items.Cast<string>());
			Press(Find<ButtonMenu>(filter), 4);
			Go(filter, wifi);

			// Below the -115 threshold the -120 station is dropped, the SSID filter drops Lab, and
			// only MAC 3 is kept.
			Hear(1, -120, "Office", 6);
			Hear(2, -60, "Lab", 6);
			Hear(3, -60, "Office", 6);
			Assert.Equal(new[] { "00-1B-63-00-00-03" }, WiFiList.MacList.Select(w => w.Address[1].ToString()));
		}

		[Fact]
		public void DropOffRemovesStaleAndWeakStations()
		{
			Hear(1, -60, "a", 6);
			Hear(2, -60, "b", 6);
			Hear(3, -60, "c", 6);
			// a and c are backdated 31 seconds, c is then heard again, and b is set far below the
			// threshold.
			WiFiList.MacList.First(w => w.SSID == "a").Time = DateTime.Now.AddSeconds(-31);
			WiFiList.MacList.First(w => w.SSID == "c").Time = DateTime.Now.AddSeconds(-31);
			Hear(3, -60, "c", 6);                             // heard again: no longer stale
			WiFiList.MacList.First(w => w.SSID == "b").Power = -125;
			// WatchDog(30) removes stale a and weak b, keeps c and returns true; with c 100
			// seconds old and a limit of 0 it returns false.
			Assert.True(wifi.WatchDog(30));
			Assert.Equal(new[] { "c" }, WiFiList.MacList.Select(w => w.SSID));
			WiFiList.MacList[0].Time = DateTime.Now.AddSeconds(-100);
			Assert.False(wifi.WatchDog(0));
		}

		[Fact]
		public void SecurityAlertListsAreBuiltSavedAndOpened()
		{
			SecurityList sl = Show(new SecurityList(screen));
			TextEntry te = Show(new TextEntry(screen));
			Go(wifi, sl);
			// Checking the box and adding MAC 1 through the text screen turns the security filter
			// on with one authorised MAC.
			Find<CheckBox>(sl).Checked = true;
			Press(Find<ButtonMenu>(sl), 0);
			Go(sl, te);
			Find<TextBox>(te).Text = "00-1B-63-00-00-01";
			Press(te, "OK");
			Go(te, sl);
			Go(sl, wifi);
			Assert.Equal(1, Settings.SecurityFilter);

			Hear(1, -60, "known", 6);
			// An unlisted MAC raises a message box, answered OK, and goes to UnauthList, not to
			// the scan list.
			Answer(() => Hear(2, -60, "rogue", 6), Ok);
			Assert.Equal(new[] { "known" }, WiFiList.MacList.Select(w => w.SSID));
			Assert.Single(WiFiList.UnauthList);

			Go(wifi, sl);
			ListBox unauth = Find<ListBox>(sl, x => x.Name == "lbUnauth");
			unauth.SelectedIndex = 0;
			// Authorising the selected MAC moves it from UnauthList to AuthList, which then holds
			// both.
			Press(sl, "AUTHORIZE SELECTED MAC");
			Assert.Equal(2, WiFiList.AuthList.Count);
			Assert.Empty(WiFiList.UnauthList);

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			// Saving, clearing, then loading the same temp file brings both MACs back in order.
			Answer(() => Press(Find<ButtonMenu>(sl), 3), FileName(file), Ok);
			Press(sl, "CLEAR AUTHORIZED LIST");
			Assert.Empty(WiFiList.AuthList);
			Answer(() => Press(Find<ButtonMenu>(sl), 2), FileName(file), Ok);
			Assert.Equal(new[] { "00-1B-63-00-00-01", "00-1B-63-00-00-02" }, WiFiList.AuthList.Select(w => w.Address[1].ToString()));
			// A file that is no saved list changes neither list.
			string other = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(other, "Shopping list\n");
			Answer(() => Press(Find<ButtonMenu>(sl), 2), FileName(other));
			Assert.Equal(2, WiFiList.AuthList.Count);

			Find<ListBox>(sl, x => x.Name == "lbAuth").SelectedIndex = 0;
			Press(sl, "DELETE SELECTED");
			Press(Find<ButtonMenu>(sl), 1);
			// After DELETE SELECTED and menu button 1, only MAC 1 remains.
			Assert.Equal(new[] { "00-1B-63-00-00-01" }, WiFiList.AuthList.Select(w => w.Address[1].ToString()));
		}

		/// <summary>Whether any bright pixel is drawn inside the control's border: a white label on black.</summary>
		static bool LabelDrawn(Control c)
		{
			// Renders the control offscreen and looks for any pixel brighter than 0.5, keeping a
			// 5-pixel margin so the border is not counted.
			using (Bitmap bmp = new Bitmap(c.Width, c.Height))
			{
				c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
				for (int x = 5; x < c.Width - 5; x++)
					for (int y = 5; y < c.Height - 5; y++)
						if (bmp.GetPixel(x, y).GetBrightness() > 0.5) return true;
			}
			return false;
		}

		[Fact]
		public void SideButtonsOfTheChannelSecurityAndTextScreensDrawTheirLabels()
		{
			Control[] screens = { Show(new FlBgChannels(screen)), Show(new FlAhChannels(screen)), Show(new SecurityList(screen)), Show(new TextEntry(screen)) };
			string[] labels = { "Select All", "Clear All", "U-NII Low", "U-NII Mid", "U-NII Hi", "DELETE SELECTED", "AUTHORIZE SELECTED MAC",
				"CLEAR AUTHORIZED LIST", "CLEAR UNAUTHORIZED LIST", "OK" };
			int seen = 0;
			screen.FindForm().ClientSize = new Size(986, 513);   // Main's screen panel on a 1024 x 768 display
			wifi.Hibernate();
			foreach (Control s in screens)
			{
				s.GetType().GetMethod("Restore").Invoke(s, null);
				Pump(50);
				// Only buttons whose text is in labels are checked, and each must draw a bright
				// pixel.
				foreach (Button b in s.Controls.OfType<Button>().Where(b => labels.Contains(b.Text)))
				{
					Assert.True(LabelDrawn(b), b.Text);
					seen++;
				}
				s.GetType().GetMethod("Hibernate").Invoke(s, null);
			}
			Assert.Equal(labels.Length + 2, seen);            // Select All and Clear All on both pickers
		}

		/// <summary>
		/// Background colours of a chosen and an unchosen channel box, compared as ARGB.
		/// </summary>
		static readonly int Chosen = Color.FromArgb(128, 64, 0).ToArgb(), NotChosen = Color.Black.ToArgb();

		[Fact]
		public void ChannelListsMakeTheScanFrequenciesAndRoundTripThroughAFile()
		{
			FrequencyList fl = Show(new FrequencyList(screen));
			FlBgChannels bg = Show(new FlBgChannels(screen));
			FlAhChannels ah = Show(new FlAhChannels(screen));
			FlCustomChannels custom = Show(new FlCustomChannels(screen));
			NumericEntry ne = Show(new NumericEntry(screen));
			Press(Find<ButtonMenu>(wifi, b => b.Left > wifi.Width / 2), 0);
			Assert.Equal(State.FREQUENCY_LIST, returned);
			Go(wifi, fl);
			Press(Find<ButtonMenu>(fl), 1);
			Assert.Equal(State.FREQUENCY_LIST_BG, returned);
			Go(fl, bg);
			CheckBox one = Find<CheckBox>(bg, x => x.Text == "1");
			Assert.Equal(Chosen, Drawn(one));                 // stored: shown as chosen
			one.Focus();
			Press(bg, one);                                   // tapped off, it keeps the focus
			Assert.Equal(NotChosen, Drawn(one));
			Press(bg, "Clear All");
			Assert.Equal(NotChosen, Drawn(Find<CheckBox>(bg, x => x.Text == "6")));
			Press(bg, Find<CheckBox>(bg, x => x.Text == "11"));
			Press(bg, Find<CheckBox>(bg, x => x.Text == "14"));
			Assert.Equal(Chosen, Drawn(Find<CheckBox>(bg, x => x.Text == "11")));
			// Menu button 3 stores the picks and reports -2; channel 11 is then saved as 1 under
			// Fl_11.
			Press(Find<ButtonMenu>(bg), 3);
			Assert.Equal(-2, returned);
			Assert.Equal(1, Restore.Read("Fl_11", 0));
			Go(bg, fl);
			Press(Find<ButtonMenu>(fl), 0);
			Go(fl, ah);
			CheckBox c36 = Find<CheckBox>(ah, x => x.Text == "36");
			c36.Focus();
			// Three taps on 36 turn it on, off, then on again.
			Press(ah, c36);
			Press(ah, c36);
			Assert.Equal(NotChosen, Drawn(c36));
			Press(ah, c36);
			Assert.Equal(Chosen, Drawn(c36));
			Press(Find<ButtonMenu>(ah), 3);
			Go(ah, fl);
			Press(Find<ButtonMenu>(fl), 2);
			Assert.Equal(State.FREQUENCY_LIST_CUSTOM, returned);
			Go(fl, custom);
			Press(Find<ButtonMenu>(custom), 0);
			Assert.Equal(State.NUMERIC_ENTRY, returned);
			Go(custom, ne);
			foreach (int key in new[] { 12, 1, 11, 13, 31 }) Press(ne, key);  // 2 4 5 0 MHz
			Go(ne, custom);
			Press(Find<ButtonMenu>(custom), 0);               // ADD, then EXIT on the keypad: nothing is added
			Go(custom, ne);
			Press(ne, 12);
			Press(ne, 23);
			Go(ne, custom);
			// Button 5 leaves the custom list for the frequency list.
			Press(Find<ButtonMenu>(custom), 5);
			Assert.Equal(State.FREQUENCY_LIST, returned);
			Go(custom, fl);
			// The list now holds channels 11 and 14 at 2462 and 2484 MHz, channel 36 at 5180 MHz,
			// and the custom 2450 MHz; channels 1 and 6 were cleared.
			Assert.Equal(new[] { 2462.0, 2484.0, 5180.0, 2450.0 }, Enumerable.Range(0, FlStorage.GetFrequencyCount()).Select(FlStorage.GetFrequency));

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".flf");
			// Button 3 saves to the file, button 5 empties the list, and button 4 loads it back in
			// the same order.
			Answer(() => Press(Find<ButtonMenu>(fl), 3), FileName(file));
			Press(Find<ButtonMenu>(fl), 5);
			Assert.Equal(0, FlStorage.GetFrequencyCount());
			Answer(() => Press(Find<ButtonMenu>(fl), 4), FileName(file));
			Assert.Equal(new[] { 2462.0, 2484.0, 5180.0, 2450.0 }, Enumerable.Range(0, FlStorage.GetFrequencyCount()).Select(FlStorage.GetFrequency));
			// A file with no count line is no frequency list: the list stays.
			File.WriteAllText(file, "EVRAFEN YellowJacket Dormenex Frequency List\n");
			Answer(() => Press(Find<ButtonMenu>(fl), 4), FileName(file));
			Assert.Equal(4, FlStorage.GetFrequencyCount());
		}
	}
}
