using System;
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

		T Show<T>(T c) where T : Control
		{
			c.GetType().GetEvent("Return").AddEventHandler(c, new ReturnEventHandler((s, e) => returned = e.Mode));
			c.GetType().GetMethod("Hibernate").Invoke(c, null);
			return c;
		}

		static byte[] Mac(int last)
		{
			return new byte[] { 0x00, 0x1B, 0x63, 0, 0, (byte)last };
		}

		void Hear(int last, int dbm, string ssid, int channel)
		{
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
			Assert.Equal(new byte[] { 3, 1 }, Sent(l).Last());
			Pump(900);
			byte[] c = Sent(l).Last();
			Assert.Equal(4, c[0]);
			Assert.Equal(2437 * 5, BE(c, 1, 4));
			Feed(l, LANRALOR.rspSetWiFiFrequency, U32(2437 * 5));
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

			Press(row, row);
			Assert.Equal(State.WIFI_SINGLE_MAC, returned);
			Assert.Equal(Mac(1), Settings.SingleMAC.Take(6));
			Assert.Equal(2437.0, Settings.SingleFrequency);
		}

		[Fact]
		public void HiddenListGetsNoPacketsAndClearEmptiesIt()
		{
			wifi.Hibernate();
			Hear(1, -60, "Office", 6);
			Assert.Empty(WiFiList.MacList);
			wifi.Restore();
			Hear(2, -60, "Lab", 6);
			Assert.Single(WiFiList.MacList);
			Press(Find<ButtonMenu>(wifi, b => b.Left > wifi.Width / 2), 3);
			Assert.Empty(WiFiList.MacList);
		}

		[Fact]
		public void FrequencyTapOpensTheSingleFrequencyListInPacketMode()
		{
			WiFi_CHANNEL wific = Show(new WiFi_CHANNEL(screen, portal));
			Press(Find<ButtonMenu>(wifi, b => b.Left < wifi.Width / 2), 0);
			Assert.Equal(State.WIFI_SINGLE_FREQUENCY, returned);
			Assert.Equal(2412.0, Settings.SingleFrequency);
			l.SetMode(LANRALOR.SINGLE_MAC_MODE);
			Sent(l);
			Go(wifi, wific);
			Assert.Equal(new[] { "3 01", "4 00002F1C" }, Sent(l).Select(x => x[0] + " " + LinkTests.Hex(x.Skip(1).ToArray())));
			Hear(1, -60, "Office", 1);
			Hear(2, -70, "Cafe", 1);
			Assert.Equal(2, WiFiList.MacList.Count);
			wific.Hibernate();
			Hear(3, -70, "Hall", 1);
			Assert.Equal(2, WiFiList.MacList.Count);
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

			typeof(Settings).GetField("_SortType", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, (short)0);
			Settings.Init();
			Assert.Equal(Settings.ST_RSSI, Settings.SortType);
		}

		[Fact]
		public void EachSortOrder()
		{
			Hear(1, -70, "b", 6);
			Hear(2, -50, "c", 1);
			Hear(3, -60, "a", 11);
			Func<string, WiFiData> ssid = x => WiFiList.MacList.First(w => w.SSID == x);
			ssid("b").SigNoise = 30;
			ssid("c").SigNoise = 10;
			ssid("a").SigNoise = 20;
			ssid("b").Time = DateTime.Now.AddSeconds(-2);
			ssid("a").Time = DateTime.Now.AddSeconds(2);
			Func<string> order = () =>
			{
				WiFiList.SortList();
				return string.Concat(WiFiList.MacList.Select(w => w.SSID));
			};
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
			WiFiList.MacList.First(w => w.SSID == "a").Time = DateTime.Now.AddSeconds(-31);
			WiFiList.MacList.First(w => w.SSID == "b").Power = -125;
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
			Find<CheckBox>(sl).Checked = true;
			Press(Find<ButtonMenu>(sl), 0);
			Go(sl, te);
			Find<TextBox>(te).Text = "00-1B-63-00-00-01";
			Press(te, "OK");
			Go(te, sl);
			Go(sl, wifi);
			Assert.Equal(1, Settings.SecurityFilter);

			Hear(1, -60, "known", 6);
			Answer(() => Hear(2, -60, "rogue", 6), Ok);
			Assert.Equal(new[] { "known" }, WiFiList.MacList.Select(w => w.SSID));
			Assert.Single(WiFiList.UnauthList);

			Go(wifi, sl);
			ListBox unauth = Find<ListBox>(sl, x => x.Name == "lbUnauth");
			unauth.SelectedIndex = 0;
			Press(sl, "AUTHORIZE SELECTED MAC");
			Assert.Equal(2, WiFiList.AuthList.Count);
			Assert.Empty(WiFiList.UnauthList);

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			Answer(() => Press(Find<ButtonMenu>(sl), 3), FileName(file), Ok);
			Press(sl, "CLEAR AUTHORIZED LIST");
			Assert.Empty(WiFiList.AuthList);
			Answer(() => Press(Find<ButtonMenu>(sl), 2), FileName(file), Ok);
			Assert.Equal(new[] { "00-1B-63-00-00-01", "00-1B-63-00-00-02" }, WiFiList.AuthList.Select(w => w.Address[1].ToString()));

			Find<ListBox>(sl, x => x.Name == "lbAuth").SelectedIndex = 0;
			Press(sl, "DELETE SELECTED");
			Press(Find<ButtonMenu>(sl), 1);
			Assert.Equal(new[] { "00-1B-63-00-00-01" }, WiFiList.AuthList.Select(w => w.Address[1].ToString()));
		}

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
			Press(bg, "Clear All");
			Find<CheckBox>(bg, x => x.Text == "11").Checked = true;
			Find<CheckBox>(bg, x => x.Text == "14").Checked = true;
			Press(Find<ButtonMenu>(bg), 3);
			Assert.Equal(-2, returned);
			Assert.Equal(1, Restore.Read("Fl_11", 0));
			Go(bg, fl);
			Press(Find<ButtonMenu>(fl), 0);
			Go(fl, ah);
			Find<CheckBox>(ah, x => x.Text == "36").Checked = true;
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
			Press(Find<ButtonMenu>(custom), 5);
			Assert.Equal(State.FREQUENCY_LIST, returned);
			Go(custom, fl);
			Assert.Equal(new[] { 2462.0, 2484.0, 5180.0, 2450.0 }, Enumerable.Range(0, FlStorage.GetFrequencyCount()).Select(FlStorage.GetFrequency));

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".flf");
			Answer(() => Press(Find<ButtonMenu>(fl), 3), FileName(file));
			Press(Find<ButtonMenu>(fl), 5);
			Assert.Equal(0, FlStorage.GetFrequencyCount());
			Answer(() => Press(Find<ButtonMenu>(fl), 4), FileName(file));
			Assert.Equal(new[] { 2462.0, 2484.0, 5180.0, 2450.0 }, Enumerable.Range(0, FlStorage.GetFrequencyCount()).Select(FlStorage.GetFrequency));
		}
	}
}
