/*
 * Drives the spectrum screen through a fake instrument link. Each test feeds sweep records into
 * the link and presses buttons on the screen's button menu. It then checks the static Settings,
 * the commands the link sent, and what the screen's lists and grid show. The constructor builds
 * one screen per test, subscribes to its Return event and cycles Hibernate then Restore so the
 * screen is shown before the first sweep. The keypad, range list, trace and trigger panels share
 * the same host panel. Each test hibernates one screen before restoring the next.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ZallaRo.Tests.Records;
using static ZallaRo.Tests.Screens;

namespace ZallaRo.Tests
{
	public class SpectrumTests
	{
		Panel screen = Host();
		LANRALOR l = Link();
		Spectrum sp;
		/// <summary>
		/// Starts at int.MinValue so a test can tell that no Return event has fired since the value
		/// was last reset.
		/// </summary>
		int returned = int.MinValue;

		public SpectrumTests()
		{
			sp = new Spectrum(screen, new LANRALOR_Spectrum(l));
			sp.Return += Returned;
			// The screen is cycled through Hibernate and Restore so it starts in its shown state;
			// the first test relies on sweeps moving the marker only while shown.
			sp.Hibernate();
			sp.Restore();
			Pump(50);
		}

		/// <summary>
		/// Keeps the mode carried by any Return event, so tests can assert which screen a button
		/// asks for next.
		/// </summary>
		void Returned(object sender, ReturnEventArgs e)
		{
			returned = e.Mode;
		}

		/// <summary>A full sweep of the first band (2400-2484 MHz) with one signal at bin.</summary>
		void Sweep(uint bin, short dbm, short floor = -100)
		{
			// One level per bin for 1680 bins starting at bin 48000; at 0.05 MHz per bin this
			// covers 2400 to 2484 MHz, and bin 48240 lands at index 240, which is 2412 MHz.
			short[] levels = Enumerable.Repeat(floor, 1680).ToArray();
			levels[bin - 48000] = dbm;
			Feed(l, LANRALOR.rspSpectrumData, Records.Sweep(48000, 1680, levels));
		}

		void Menu(params int[] buttons)
		{
			// Each number is a position in the menu shown at that moment, so a sequence such as
			// Menu(3, 3, 0) walks into submenus one press at a time.
			ButtonMenu bm = Find<ButtonMenu>(sp);
			foreach (int b in buttons) Press(bm, b);
		}

		[Fact]
		public void SweepsSetTheBoxesAndFollowThePeakOnlyWhileShown()
		{
			Settings.MarkerControl = 1;
			Settings.PeakMarker();
			Sweep(48240, -45);
			Sweep(48240, -45);
			Assert.Equal(48240u, Settings.MarkerBin);
			Assert.Equal(-45, Settings.MarkerRSSI);
			// A full sweep gives centre 2442 MHz, midway between 2400 and 2484, and span 84 MHz.
			Assert.Equal(2442.0, Settings.CenterHz / 1e6, 3);
			Assert.Equal(84.0, Settings.SpanHz / 1e6, 3);
			Assert.Equal(-40, Settings.ReferenceLevel);
			// Pumped for over a second so the info list has been redrawn before it is read.
			Pump(1100);
			Assert.Contains("CENTER: 2442.0000 MHz", Find<ListBox>(sp, x => x.Name == "lbSpectrumInfo1").Items.Cast<string>());

			// While hibernated, a stronger peak at bin 48500 (2425 MHz) must leave the marker at
			// 48240; after Restore the peak search resumes and moves it there.
			sp.Hibernate();
			Sweep(48500, -30);
			Sweep(48500, -30);
			Assert.Equal(48240u, Settings.MarkerBin);
			sp.Restore();
			Sweep(48500, -30);
			Sweep(48500, -30);
			Assert.Equal(48500u, Settings.MarkerBin);
		}

		[Fact]
		public void SettingsSavedFromTheLinkThreadAndTheScreenAtOnceAllArrive()
		{
			// The span is written from a second thread while the screen thread saves scan data 100
			// times, so both race on the saved settings.
			Exception error = null;
			Thread link = new Thread(() =>
			{
				try
				{
					for (int i = 1; i <= 100; i++) Settings.SpanHz = i * 1e6;   // as NewSpectrumData does
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			link.Start();
			for (int i = 0; i < 100; i++) l.SetScanData();
			link.Join();
			Assert.Null(error);
			// Neither side may throw, and the link thread's last value, 100 * 1e6, must be what is
			// stored once both loops end.
			Assert.Equal(100000000u, Restore.Read("SpanHz", 0u));
		}

		[Fact]
		public void CentreFromTheKeypadReachesTheInstrumentAndExitCancels()
		{
			NumericEntry ne = new NumericEntry(screen);
			ne.Return += Returned;
			Menu(0, 0);
			// Asking for the centre from the keypad reports mode 9.
			Assert.Equal(9, returned);
			sp.Hibernate();
			ne.Restore();
			Pump(50);
			Label value = Find<Label>(ne);
			// The entry's value label must be taller than its font.
			Assert.True(value.Font.Height < value.ClientSize.Height);
			foreach (int key in new[] { 12, 1, 1, 13, 31 }) Press(ne, key);  // 2 4 4 0 MHz
			ne.Hibernate();
			sp.Restore();
			// Command 6 carries a big-endian start bin at byte 10 and bin count at byte 14, and
			// (start + count / 2) * 0.05 is the centre in MHz. For START 2390 and STOP 2490 shown
			// below, 2000 bins from bin 47800 give (47800 + 1000) * 0.05 = 2440.
			byte[] c = Sent(l).Last();
			Assert.Equal(6, c[0]);
			Assert.Equal(2440.0, (BE(c, 10, 4) + BE(c, 14, 4) / 2) * 0.05, 1);
			Assert.Equal(BE(c, 10, 4), Restore.Read("ScanData_StartBin", 0));
			Pump(1100);                                         // no sweep comes: the entry redraws START and STOP
			Assert.Equal(new[] { "START : 2390.0000 MHz", "STOP  : 2490.0000 MHz" }, Find<ListBox>(sp, x => x.Name == "lbSpectrumInfo2").Items.Cast<string>().Take(2));

			Menu(0);
			sp.Hibernate();
			ne.Restore();
			Press(ne, 12);
			Press(ne, 23);   // EXIT
			sp.Restore();
			// Leaving the keypad with EXIT must send no scan command, code 6.
			Assert.DoesNotContain(Sent(l), x => x[0] == 6);

			// Two points make no number: MHz leaves the keypad open and the value unset.
			returned = int.MinValue;
			Settings.NewValue = 1;
			ne.Restore();
			foreach (int key in new[] { 33, 12, 3, 3, 31 }) Press(ne, key);  // CLR 2 . . MHz
			Assert.Equal(int.MinValue, returned);
			Assert.Equal(1, Settings.NewValue);
		}

		[Fact]
		public void SpanZoomHalvesDownToItsFloorAndLastSpanReturns()
		{
			// The starting span is kept so FULL SPAN can be checked against it at the end.
			double full = Settings.FullSpanHz;
			l.SetCenterFrequency(2442);
			Sweep(48240, -45);
			Pump(1100);
			// Halving the 84 MHz span around 2442 MHz gives 42 MHz, which is 840 bins of 0.05 MHz,
			// from 2421 to 2463 MHz.
			Menu(1, 1);
			Assert.Equal(42e6, Settings.SpanHz);
			Assert.Equal(840, BE(Sent(l).Last(), 14, 4));
			Assert.Equal(2421e6, Settings.StartHz);
			Assert.Equal(2463e6, Settings.StopHz);
			Pump(1100);                                         // no sweep comes: the button redraws START and STOP
			Assert.Equal(new[] { "START : 2421.0000 MHz", "STOP  : 2463.0000 MHz" }, Find<ListBox>(sp, x => x.Name == "lbSpectrumInfo2").Items.Cast<string>().Take(2));
			// LAST SPAN brings back 84 MHz, sent as 1680 bins starting at 2400 MHz.
			Menu(3);
			Assert.Equal(84.0, Settings.SpanHz / 1e6, 3);
			Assert.Equal(1680, BE(Sent(l).Last(), 14, 4));
			Assert.Equal(2400e6, Settings.StartHz);

			// Eight halvings take 84 MHz down to 84/256 MHz, about 0.33 MHz or 6.6 bins.
			for (int i = 0; i < 8; i++) Menu(1);              // 84 MHz / 256
			Answer(() => Menu(1), Ok);                          // Minimum Zoom Span Reached
			// The refused ninth halving leaves the span unchanged.
			Assert.Equal(84e6 / 256, Settings.SpanHz);
			Assert.DoesNotContain(Sent(l), c => c[0] == 6 && BE(c, 14, 4) == 0);
			Menu(3, 2);                                         // LAST SPAN, then FULL SPAN
			Assert.Equal(full, Settings.SpanHz);
		}

		[Fact]
		public void ReferenceLevelAndScreenAverageComeFromTheList()
		{
			RangeEntry re = new RangeEntry(screen);
			re.Return += Returned;
			byte[] c;
			// Reference level is chosen in a range list reached under mode 10.
			Menu(2, 0);
			Assert.Equal(10, returned);
			sp.Hibernate();
			re.Restore();
			Pump(50);
			Press(re, "DOWN");
			Press(re, "OK");
			re.Hibernate();
			sp.Restore();
			c = Sent(l).Last();
			Assert.Equal(6, c[0]);
			// One step DOWN, then OK, sends -60 as the signed 2-byte field at byte 7 of command 6.
			Assert.Equal(-60, BE(c, 7, 2));

			Menu(4, 3, 2);
			sp.Hibernate();
			// Selects the list entry for 2 directly before OK.
			Settings.Range.EntryIndex = 18;   // "2"
			re.Restore();
			Press(re, "OK");
			re.Hibernate();
			sp.Restore();
			Assert.Equal(2, Settings.ScreenAverage);
			Settings.SetTrace(0, Settings.TT_AVG);
			Settings.MarkerBin = 48240;
			// With a screen average of 2 and trace 0 averaging, levels -40 then -60 at the marker
			// bin give (-40 + -60) / 2 = -50.
			Sweep(48240, -40);
			Sweep(48240, -60);
			Assert.Equal(-50, Settings.MarkerRSSI);
		}

		[Fact]
		public void PeakTraceHoldsTheStrongestLevel()
		{
			Traces tr = new Traces(screen);
			tr.Return += Returned;
			Menu(3, 3, 0);
			// Opening the trace panel reports mode 11.
			Assert.Equal(11, returned);
			sp.Hibernate();
			tr.Restore();
			Pump(50);
			Press(tr, 11);   // trace 2: PEAK
			// Button 11 sets Trace[1] to 1, making the second trace hold the highest level seen.
			Assert.Equal(1, Settings.Trace[1]);
			tr.Hibernate();
			sp.Restore();
			Pump(50);
			Sweep(48240, -45);
			Sweep(48240, -80);
			Grid g = Find<Grid>(sp);
			Point[][] pts = (Point[][])Field(g, "pts");
			// Trace 1 keeps the -45 of the first sweep while trace 0 follows the -80 of the
			// second; a higher level gives a smaller Y.
			Assert.True(pts[1][240].Y < pts[0][240].Y);
			// A resized grid draws the traces at their levels on the new scale.
			g.Height -= 60;
			// After the height change the stored points are recomputed from the held levels and
			// land within one pixel of the new scale.
			Assert.InRange(pts[1][240].Y, (short)Call(g, "DataToGridY", -45) - 1, (short)Call(g, "DataToGridY", -45) + 1);
			Assert.InRange(pts[0][240].Y, (short)Call(g, "DataToGridY", -80) - 1, (short)Call(g, "DataToGridY", -80) + 1);

			// The older trace panel has a button for each trace and mode, and OK.
			Marker m = new Marker(screen);
			Pump(50);
			Assert.Equal(16, m.Controls.OfType<Button>().Count());
		}

		[Fact]
		public void TriggerOnSendsLevelAndDelay()
		{
			Trigger t = new Trigger(screen);
			t.Return += Returned;
			Menu(3, 3, 3, 0);
			// The trigger panel is reached as mode 40, and its RETURN reports -2.
			Assert.Equal(40, returned);
			sp.Hibernate();
			t.Restore();
			Pump(50);
			Press(t, "ON");
			Press(Find<NumericUpDownTouch>(t), "+");
			Press(t, "RETURN");
			Assert.Equal(-2, returned);
			t.Hibernate();
			sp.Restore();
			byte[] c = Sent(l).Last();
			// With the trigger on, both low bits of the 2-byte field at byte 1 are set, and the
			// field at byte 3 carries the level, -45 after one + press.
			Assert.Equal(3, BE(c, 1, 2) & 3);
			Assert.Equal(Settings.TriggerLevel, BE(c, 3, 2));
			Assert.Equal(-45, Settings.TriggerLevel);
		}

		[Fact]
		public void MovingTheDeltaMarkerLeavesTheMarkerAndStopsFollowingThePeak()
		{
			Sweep(48240, -45);
			Sweep(48240, -45);
			Menu(3, 3, 1, 0, 3, 0);          // MARKER: ON, MORE, CENTER
			Assert.Equal(Settings.MS_CENTER, Settings.MarkerState);
			// MARKER CENTER puts the marker on the middle bin of the full sweep: 48000 + 1680 / 2
			// = 48840.
			Assert.Equal(48840u, Settings.MarkerBin);
			Menu(4, 4, 2, 3, 1);             // BACK, BACK, DELTA: MORE, PEAK
			Assert.Equal(Settings.MS_PEAK, Settings.DeltaState);
			// DELTA PEAK places the delta marker on the -45 peak at 48240.
			Assert.Equal(48240u, Settings.DeltaBin);
			Menu(4, 2, 2, 1);                // BACK, ADJUST: DIV RIGHT, STEP LEFT
			Assert.Equal(Settings.MS_ON, Settings.DeltaState);
			Assert.Equal(Settings.MS_CENTER, Settings.MarkerState);
			// DIV RIGHT moves the delta 168 bins and STEP LEFT one bin back, so 48240 + 168 - 1 =
			// 48407; moving it stops delta peak tracking and leaves the marker's CENTER state
			// alone.
			Assert.Equal(48240u + 168 - 1, Settings.DeltaBin);
			Sweep(48240, -45);
			Assert.Equal(48240u + 168 - 1, Settings.DeltaBin);
			// A later peak at 48240 no longer moves the delta, whose level is the -100 floor at
			// its own bin.
			Assert.Equal(-100, Settings.DeltaRSSI);
		}
	}
}
