/*
 * Runs the whole Main form against a scenario that answers the start-up commands and streams a GPS
 * fix. The constructor clears settings and the static status queues, shows Main while a timer
 * presses OK on its first dialog, and pumps 3.5 s so the start-up chain can finish. Private fields
 * are read by reflection. The tests check the status lines and menu navigation, then shutdown both
 * through the menu's exit button and through a real click and Escape key sent with xdotool.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ZallaRo.Tests.Records;
using static ZallaRo.Tests.Screens;

namespace ZallaRo.Tests
{
	/// <summary>
	/// The whole program: Main with the instrument stand-in.
	/// </summary>
	public class MainTests
	{
		ZallaRo.Main main;
		LANRALOR link;

		public MainTests()
		{
			Host();
			// These queues are static, so lines from an earlier test would otherwise still be in
			// them.
			Data.StatusQ.Clear();
			Data.ColorQ.Clear();
			LinkTests.UseScenario("reply 1 " + LinkTests.Hex(System.Text.Encoding.ASCII.GetBytes("2.14")),
				"reply 2 " + LinkTests.Hex(System.Text.Encoding.ASCII.GetBytes("SN0001")),
				"reply 7 " + LinkTests.Hex(Bands()), "reply 9 01", "gps 16 " + LinkTests.Hex(GpsFix()));
			main = new ZallaRo.Main();
			// The tests inspect the very link object that Main drives.
			link = (LANRALOR)Field(main, "lanralor");
			Answer(() => main.Show(), f => Press(f, "OK"));
			// 3500 ms covers the start-up chain and the change from the status screen to the menu.
			Pump(3500);
		}

		object Private(string name)
		{
			return Field(main, name);
		}

		void Go(int mode)
		{
			// Invokes Main's private ProcessReturn with a mode, then pumps so the screen change is
			// drawn.
			Call(main, "ProcessReturn", mode);
			Pump(50);
		}

		[Fact]
		public void StartsWithStatusLinesThenTheMenuOpensEachScreen()
		{
			try
			{
				Status st = (Status)Private("st");
				var lines = (System.Collections.Generic.List<string>)Field(st, "Lines");
				Assert.Contains("Initializing Engine...", lines);
				Assert.Contains("Connected to device...", lines);
				Assert.Contains("Serial Number: SN0001 ...", lines);
				Assert.False(st.Visible);
				Assert.True(link.Port.Connected);
				Assert.Equal(2, link.Rf.CBands);

				SlideMenu sm = (SlideMenu)Private("sm");
				Assert.True(sm.Visible);
				// The order follows the menu buttons tagged 0 to 5; tag 6 is the exit used below.
				string[] screens = { "sp", "wifi", "gps", "dl", "dp", "si" };
				for (int i = 0; i < screens.Length; i++)
				{
					Press(sm, i);
					Control shown = (Control)Private(screens[i]);
					Assert.True(shown.Visible, screens[i]);
					Assert.False(sm.Visible);
					// Returning with Mode.Status hides the current screen and shows the menu
					// again.
					Go(Mode.Status);
					Assert.False(shown.Visible);
					Assert.True(sm.Visible);
				}
			}
			finally
			{
				link.Disconnect();
				main.Dispose();
			}
		}

		[Fact]
		public void ExitAndEscapeEndTheLink()
		{
			Press((SlideMenu)Private("sm"), 6);
			Assert.True(link.Port.ShuttingDown);
			Assert.False(link.Port.Connected);

			main = new ZallaRo.Main();
			link = (LANRALOR)Field(main, "lanralor");
			// Ticking the dialog's check box stores ShowInstructions as 0 in the settings.
			Answer(() => main.Show(), f => { Find<CheckBox>(f).Checked = true; Press(f, "OK"); });
			Assert.Equal(0, Restore.Read("ShowInstructions", 1));
			Assert.True(link.Port.Connected);
			// A real click on the Spectrum icon, then a real Escape key, from the X server.
			Button icon = Find<Button>((SlideMenu)Private("sm"), b => 0.Equals(b.Tag));
			// xdotool moves the real pointer, so the icon's centre is converted to screen
			// coordinates.
			System.Drawing.Point p = icon.PointToScreen(new System.Drawing.Point(icon.Width / 2, icon.Height / 2));
			System.Diagnostics.Process.Start("xdotool", "mousemove " + p.X + " " + p.Y + " click 1 sleep 1 key Escape").WaitForExit();
			// The second of pumping lets the X events reach the form and be handled.
			Pump(1000);
			Assert.True(link.Port.ShuttingDown);
			Assert.False(link.Port.Connected);
		}
	}
}
