using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;

namespace ZallaRo
{
  public partial class Main : Form
  {
    private LANRALOR lanralor = new LANRALOR();
    private int FontSize = 18;
    private int LastMode = Mode.Status;
    private String CurrentScreenStr = "Main Menu";
    private bool InitialConnectionAttempted;
    private int StartupCount = 0;
    
    private int GpsWatch = 0;

    private Boolean FlashMode = false;
    private Boolean Flash = false;

    public Main()
    {
      // InitializeComponent must come first: InitLightBar sizes the LEDs from pLights, which it
      // creates.
      InitializeComponent();

      // Initialize Light Bar
      InitLightBar();

      // Initialize LANRALOR_* Wrappers
      lanralor_spec = new LANRALOR_Spectrum(lanralor);
      // All three wrappers share the single lanralor instance, so they all talk through one connection.
      lanralor_wifi = new LANRALOR_WiFi(lanralor);
      lanralor_gps = new LANRALOR_GPS(lanralor);

      // SetReference
      Log.SetReference(lanralor);
      // The log gets its lanralor reference before its saved state is restored.
      Log.RestoreState();

      // Initialize the Storage Directory
      FlStorage.InitializeStorage();
    }

    private void InitLightBar()
    {
      // Initialize Connect LED
      ledConnect = new Led();
      ledConnect.Parent = pLights;
      ledConnect.Enabled = true;
      ledConnect.Visible = true;
      // Each lamp is 1/10 of the bar width, starting 5 px in, with height 18/20 and top 1/20 of
      // the bar. With the designer's 845x44 bar: Top 2, Height 39, Width 84, and lefts 5, 89, 174,
      // 258, 343, 427. Multiplying before dividing keeps the rounding from adding up across slots.
      // The same formulas are repeated in pLights_Resize and must stay in step with it.
      ledConnect.Top = pLights.Height / 20;
      ledConnect.Left = 5;
      ledConnect.Height = 18 * pLights.Height / 20;
      ledConnect.Width = pLights.Width / 10;
      ledConnect.LedText = "CONNECT";
      ledConnect.LitColor = Color.Green;
      ledConnect.Active = false;

      // Initialize WiFi LED
      ledWiFi = new Led();
      ledWiFi.Parent = pLights;
      ledWiFi.Enabled = true;
      ledWiFi.Visible = true;
      ledWiFi.Top = pLights.Height / 20;
      ledWiFi.Left = 5 + (1 * pLights.Width / 10);
      ledWiFi.Height = 18 * pLights.Height / 20;
      ledWiFi.Width = pLights.Width / 10;
      ledWiFi.LedText = "WiFi";
      ledWiFi.LitColor = Color.Green;
      ledWiFi.Active = false;

      // Initialize Spectrum LED
      ledSpectrum = new Led();
      ledSpectrum.Parent = pLights;
      ledSpectrum.Enabled = true;
      ledSpectrum.Visible = true;
      ledSpectrum.Top = pLights.Height / 20;
      ledSpectrum.Left = 5 + (2 * pLights.Width / 10);
      ledSpectrum.Height = 18 * pLights.Height / 20;
      ledSpectrum.Width = pLights.Width / 10;
      ledSpectrum.LedText = "SPECTRUM";
      ledSpectrum.LitColor = Color.Green;
      ledSpectrum.Active = false;

      // Initialize GPS LED
      ledGPS = new Led();
      ledGPS.Parent = pLights;
      ledGPS.Enabled = true;
      ledGPS.Visible = true;
      ledGPS.Top = pLights.Height / 20;
      ledGPS.Left = 5 + (3 * pLights.Width / 10);
      ledGPS.Height = 18 * pLights.Height / 20;
      ledGPS.Width = pLights.Width / 10;
      ledGPS.LedText = "GPS";
      ledGPS.LitColor = Color.Green;
      ledGPS.Active = false;

      // Initialize Data Log LED
      ledLog = new Led();
      ledLog.Parent = pLights;
      ledLog.Enabled = true;
      ledLog.Visible = true;
      ledLog.Top = pLights.Height / 20;
      ledLog.Left = 5 + (4 * pLights.Width / 10);
      ledLog.Height = 18 * pLights.Height / 20;
      ledLog.Width = pLights.Width / 10;
      ledLog.LedText = "LOG";
      ledLog.LitColor = Color.Green;
      ledLog.Active = false;

      // Initialize Power Level
      pwr = new Power();
      pwr.Parent = pLights;
      pwr.Enabled = true;
      pwr.Visible = true;
      pwr.Top = pLights.Height / 20;
      // Power takes slot 5 (50% to 60% of the width). The clock drawn in pLights_Paint starts at
      // 90%.
      pwr.Left = 5 + (5 * pLights.Width / 10);
      pwr.Height = 18 * pLights.Height / 20;
      pwr.Width = pLights.Width / 10;
    }

    private void Main_Load(object sender, EventArgs e)
    {
      // Under Mono the font scaling in InitializeComponent scales pScreen again after Main_Resize
      // has fitted it, so it is fitted once more before the screens are placed in it.
      Main_Resize(this, EventArgs.Empty);

      // Initialize Status Menu
      st = new Status(pScreen);
      st.Return += new ReturnEventHandler(ModeReturn);
      st.ClearStatus();
      st.NewStatus("Initializing Engine...", Color.White);
      st.NewStatus("Model D Installed...", Color.White);

      // Initialize Singleton Settings
      Settings.Init();

      // Initialize Spectrum Menu
      sp = new Spectrum(pScreen, lanralor_spec);
      sp.Return += new ReturnEventHandler(ModeReturn);
      sp.Hibernate();

      // Initialize System Information Menu
      si = new SysInfo(pScreen, lanralor);
      si.Return += new ReturnEventHandler(ModeReturn);
      si.Hibernate();

      // Initialize Wi-Fi Menu
      wifi = new WiFi(pScreen, lanralor_wifi);
      wifi.Return += new ReturnEventHandler(ModeReturn);
      wifi.Hibernate();

      // Initialize Wi-Fi Channel Menu
      wific = new WiFi_CHANNEL(pScreen, lanralor_wifi);
      wific.Return += new ReturnEventHandler(ModeReturn);
      wific.Hibernate();

      // Initialize Wi-Fi Antenna Alignment Menu
      wifi_aa = new WiFi_AA(pScreen, lanralor_wifi);
      wifi_aa.Return += new ReturnEventHandler(ModeReturn);
      wifi_aa.Hibernate();

      // Initialize Wi-Fi MAC Menu
      wifim = new WiFi_MAC(pScreen, lanralor_wifi);
      wifim.Return += new ReturnEventHandler(ModeReturn);
      wifim.Hibernate();

      // Initialize Multipath Menu
      mp = new WiFi_Multipath(pScreen, lanralor_wifi);
      mp.Return += new ReturnEventHandler(ModeReturn);
      mp.Hibernate();

      // Initialize CFR Menu
      wifi_cfr = new WiFi_CFR(pScreen, lanralor_wifi);
      wifi_cfr.Return += new ReturnEventHandler(ModeReturn);
      wifi_cfr.Hibernate();

      // Initialize HT Menu
      wifi_ht = new WiFi_HT(pScreen, lanralor_wifi);
      wifi_ht.Return += new ReturnEventHandler(ModeReturn);
      wifi_ht.Hibernate();

      // Initialize Security Menu
      wifi_sec = new WiFi_Security(pScreen, lanralor_wifi);
      wifi_sec.Return += new ReturnEventHandler(ModeReturn);
      wifi_sec.Hibernate();

      // Initialize GPS Menu
      gps = new Gps(pScreen, lanralor_gps);
      gps.Return += new ReturnEventHandler(ModeReturn);
      gps.Hibernate();

      // Initialize Slide Menu
      sm = new SlideMenu(pScreen);
      // Image indices follow the SetKeyName order in the designer, so reordering the image list
      // changes these icons. Index 7 is never added to the slide menu.
      sm.AddMode(imageList1.Images[0], "");
      sm.AddMode(imageList1.Images[1], "");
      sm.AddMode(imageList1.Images[2], "");
      sm.AddMode(imageList1.Images[3], "");
      sm.AddMode(imageList1.Images[4], "");
      sm.AddMode(imageList1.Images[5], "");
      sm.AddMode(imageList1.Images[6], "");
      sm.Return += new ReturnEventHandler(ModeReturn);
      sm.Hibernate();

      // Initialize Numeric Entry Menu
      ne = new NumericEntry(pScreen);
      ne.Return += new ReturnEventHandler(ModeReturn);
      ne.Hibernate();

      // Initialize Range Entry Menu
      re = new RangeEntry(pScreen);
      re.Return += new ReturnEventHandler(ModeReturn);
      re.Hibernate();

      // Initialize Text Entry Menu
      te = new TextEntry(pScreen);
      te.Return += new ReturnEventHandler(ModeReturn);
      te.Hibernate();

      // Initialize Frequency List Menu
      fl = new FrequencyList(pScreen);
      fl.Return += new ReturnEventHandler(ModeReturn);
      fl.Hibernate();

      // Initialize Frequency List AH Channels Menu
      fla = new FlAhChannels(pScreen);
      fla.Return += new ReturnEventHandler(ModeReturn);
      fla.Hibernate();

      // Initialize Frequency List BG Channels Menu
      flb = new FlBgChannels(pScreen);
      flb.Return += new ReturnEventHandler(ModeReturn);
      flb.Hibernate();

      // Initialize Frequency List Custom Channels Menu
      flc = new FlCustomChannels(pScreen);
      flc.Return += new ReturnEventHandler(ModeReturn);
      flc.Hibernate();

      // Initialize Traces Menu
      tr = new Traces(pScreen);
      tr.Return += new ReturnEventHandler(ModeReturn);
      tr.Hibernate();

      // Initialize Data Log Menu
      dl = new DataLog(pScreen);
      dl.Return += new ReturnEventHandler(ModeReturn);
      dl.Hibernate();

      // Initialize Data Process Menu
      dp = new DataProcess(pScreen);
      dp.Return += new ReturnEventHandler(ModeReturn);
      dp.Hibernate();

      // Initialize Options Menu
      o = new Options(pScreen);
      o.Return += new ReturnEventHandler(ModeReturn);
      o.Hibernate();

      // Initialize Print Data Type Menu
      pdt = new PpDataType(pScreen);
      pdt.Return += new ReturnEventHandler(ModeReturn);
      pdt.Hibernate();

      // Initialize Print GPS Fields Menu
      pgf = new PpGpsFields(pScreen);
      pgf.Return += new ReturnEventHandler(ModeReturn);
      pgf.Hibernate();

      // Initialize Print Other Fields Menu
      pof = new PpOtherFields(pScreen);
      pof.Return += new ReturnEventHandler(ModeReturn);
      pof.Hibernate();

      // Initialize Print Spectrum Fields Menu
      psf = new PpSpectrumFields(pScreen);
      psf.Return += new ReturnEventHandler(ModeReturn);
      psf.Hibernate();

      // Initialize Print WiFi Fields Menu
      plf = new PpWiFiFields(pScreen);
      plf.Return += new ReturnEventHandler(ModeReturn);
      plf.Hibernate();

      // Initialize MAC Sort Options
      opt_sort = new OptSort(pScreen);
      opt_sort.Return += new ReturnEventHandler(ModeReturn);
      opt_sort.Hibernate();

      // Initialize MAC Filter Options
      opt_filter = new OptFilter(pScreen);
      opt_filter.Return += new ReturnEventHandler(ModeReturn);
      opt_filter.Hibernate();

      // Initialize Security List Options
      sl = new SecurityList(pScreen);
      sl.Return += new ReturnEventHandler(ModeReturn);
      sl.Hibernate();

      // Initialize Trigger Menu
      t = new Trigger(pScreen);
      t.Return += new ReturnEventHandler(ModeReturn);
      t.Hibernate();

      // Show Instructions
      int ShowInstructions = Restore.Read("ShowInstructions", 1);
      // Restore.Read defaults to 1, so the instructions are shown unless a stored value of 0
      // exists.
      if (ShowInstructions != 0)
      {
        Instructions Instr = new Instructions();
        Instr.ShowDialog();
        // Under Mono the dialog leaves no window with the focus, so keys such as Escape reach nothing.
        Focus();
      }

      // Enable Status Timer
      StatusTimer.Enabled = true;

      // Enable Watchdog Timer
      WatchDogTimer.Enabled = true;

      // Connect to the Dormenex
      Connect();
    }

    private void Connect()
    {
      Data.NewStatus("Searching for device...", Color.White);

      // Initialize the LANRALOR Object
      Connected = lanralor.Connect();

      // Check Status
      if (Connected)
      {
        // Update Status Line
        Data.NewStatus("Connected to device...", Color.White);

        // Wait for status timer
        System.Threading.Thread.Sleep(2000);

        // Import the Firmware Version
        lanralor.GetFirmwareVersion();

        // Wait for status timer
        System.Threading.Thread.Sleep(1000);

        // Enable the Global Timer
        timer1.Enabled = true;

        // Enable the Battery Charge Timer
        PowerCheckTimer.Enabled = true;

        // Update LED
        ledConnect.LitColor = Color.Green;
        // The CONNECT LED is lit in both outcomes: green on success, red on failure.
        ledConnect.Lit = true;

        // Attach GPS Data Handler
        lanralor_gps.Attach(new GpsDataHandler(NewGpsData));
      }
      else
      {
        // Update Status Line
        Data.NewStatus("Cannot connect to device...", Color.Red);

        // Update LED
        ledConnect.LitColor = Color.Red;
        ledConnect.Lit = true;
      }

      // Connection Attempt Done
      InitialConnectionAttempted = true;
    }

    private void ModeReturn(object sender, ReturnEventArgs e)
    {
      // A mode of -2 means "go back": it returns to the screen recorded in LastMode, not to a
      // fixed screen.
      if (e.Mode == -2)
      {
        ProcessReturn(LastMode);
      }
      else
      {
        ProcessReturn(e.Mode);
      }
    }

    private void ProcessReturn(int mode)
    {
      // Order matters here. HibernateCurrentMode records LastMode from State.CurrentMode before
      // RestoreMode overwrites it. Swapping the two calls would make "go back" return to the
      // screen being opened.
      HibernateCurrentMode();
      RestoreMode(mode);
    }

    private void HibernateCurrentMode()
    {
      // Only the screen for the current mode is hibernated. Mode.Status hides the slide menu sm;
      // the Status screen st is hidden only once, in timer1_Tick.
      switch (State.CurrentMode)
      {
        // Status
        case Mode.Status:

          sm.Hibernate();

          break;

        // Spectrum
        case Mode.Spectrum:

          sp.Hibernate();

          break;

        // WiFi
        case Mode.WiFi:

          wifi.Hibernate();

          break;

        // GPS
        case Mode.GPS:

          gps.Hibernate();

          break;

        // Data Log
        case Mode.DataLog:

          dl.Hibernate();

          break;

        // Data Process
        case Mode.DataProcess:

          dp.Hibernate();

          break;

        // Options
        case Mode.Options:

          o.Hibernate();

          break;

        // System Info
        case Mode.SystemInfo:

          si.Hibernate();

          break;

        // Exit
        case Mode.Exit:

          // Not Used

          break;

        // Numeric Entry
        case Mode.NumericEntry:

          ne.Hibernate();

          break;

        // Range Entry
        case Mode.RangeEntry:

          re.Hibernate();

          break;

        // Traces
        case Mode.Traces:

          tr.Hibernate();

          break;

        // Frequency List
        case Mode.FrequencyList:

          fl.Hibernate();

          break;

        // Frequency AH
        case Mode.FrequencyAh:

          fla.Hibernate();

          break;

        // Frequency BG
        case Mode.FrequencyBg:

          flb.Hibernate();

          break;

        // Frequency Custom
        case Mode.FrequencyCustom:

          flc.Hibernate();

          break;

        // MAC Sort Options
        case Mode.WiFiMacSortOptions:

          opt_sort.Hibernate();

          break;

        // MAC Filter Options
        case Mode.WiFiMacFilterOptions:

          opt_filter.Hibernate();

          break;

        // Channel
        case Mode.WiFiChannel:

          wific.Hibernate();

          break;

        // MAC
        case Mode.WiFiMac:

          wifim.Hibernate();

          break;

        // Multipath
        case Mode.WiFiMultipath:

          mp.Hibernate();

          break;

        // Antenna Alignment
        case Mode.WiFiAntennaAlign:

          wifi_aa.Hibernate();

          break;

        // CFR
        case Mode.WiFiCfr:

          wifi_cfr.Hibernate();

          break;

        // High Throughput
        case Mode.WiFiHt:

          wifi_ht.Hibernate();

          break;

        // Security
        case Mode.WiFiSecurity:

          wifi_sec.Hibernate();

          break;

        // Trigger
        case Mode.Trigger:

          t.Hibernate();

          break;

        // Print Data Type
        case Mode.PpDataType:

          pdt.Hibernate();

          break;

        // Print GPS Fields
        case Mode.PpGpsFields:

          pgf.Hibernate();

          break;

        // Print Other Fields
        case Mode.PpOtherFields:

          pof.Hibernate();

          break;

        // Print Spectrum Fields
        case Mode.PpSpectrumFields:

          psf.Hibernate();

          break;

        // Print WiFi Fields
        case Mode.PpWiFiFields:

          plf.Hibernate();

          break;

        // WiFi Security List
        case Mode.WiFiSecurityList:

          sl.Hibernate();

          break;

        // Text Entry
        case Mode.TextEntry:

          te.Hibernate();

          break;
      }

      // For Return
      LastMode = State.CurrentMode;
    }

    private void RestoreMode(int mode)
    {
      // State.CurrentMode is updated before the switch, even for a mode with no case below. In
      // that case nothing is restored, but the mode still changes.
      State.CurrentMode = mode;

      switch (State.CurrentMode)
      {
        // Status
        case Mode.Status:

          // Restore
          sm.Restore();

          // Set Strings
          CurrentScreenStr = "Main Menu";

          // Set the Mode
          lanralor.SetMode(LANRALOR.IDLE_MODE);

          // Done
          break;

        // Spectrum
        case Mode.Spectrum:

          // Set Strings
          CurrentScreenStr = "Spectrum Analysis";

          // Restore
          sp.Restore();

          // Done
          break;

        // WiFi
        case Mode.WiFi:

          // Set Strings
          CurrentScreenStr = "WiFi Scan";

          // Restore
          wifi.Restore();

          // Done
          break;

        // GPS
        case Mode.GPS:

          // Set Strings
          CurrentScreenStr = "GPS Information";

          gps.Restore();

          // Done
          break;

        // Data Log
        case Mode.DataLog:

          // Set Strings
          CurrentScreenStr = "Data Log";

          dl.Restore();

          break;

        // Data Process
        case Mode.DataProcess:

          // Set Strings
          CurrentScreenStr = "Data Process";

          dp.Restore();

          break;

        // Options
        case Mode.Options:

          // Set Strings
          CurrentScreenStr = "Data Options";

          o.Restore();

          break;

        // System Info
        case Mode.SystemInfo:

          // Set Strings
          CurrentScreenStr = "System Info";

          si.Restore();

          // Done
          break;

        // Exit
        case Mode.Exit:

          // The device is disconnected before the form closes.
          lanralor.Disconnect();

          Close();

          // Done
          break;

        // Numeric Entry
        case Mode.NumericEntry:

          // Set String
          CurrentScreenStr = "Numeric Entry";

          ne.Restore();

          break;

        // Range Entry
        case Mode.RangeEntry:

          // Set String
          CurrentScreenStr = "Range Entry";

          re.Restore();

          break;

        // Traces
        case Mode.Traces:

          CurrentScreenStr = "Traces";

          tr.Restore();

          break;

        // Frequency List
        case Mode.FrequencyList:

          CurrentScreenStr = "Frequency List";

          fl.Restore();

          break;

        // Frequency AH
        case Mode.FrequencyAh:

          CurrentScreenStr = "Select AH Frequencies";

          fla.Restore();

          break;

        // Frequency BG
        case Mode.FrequencyBg:

          CurrentScreenStr = "Select BG Frequencies";

          flb.Restore();

          break;

        // Frequency Custom
        case Mode.FrequencyCustom:

          CurrentScreenStr = "Select Custom Frequencies";

          flc.Restore();

          break;

        // MAC Sort Options
        case Mode.WiFiMacSortOptions:

          CurrentScreenStr = "MAC Sort Options";

          opt_sort.Restore();

          break;

        // MAC Filter Options
        case Mode.WiFiMacFilterOptions:

          CurrentScreenStr = "MAC Filter Options";

          opt_filter.Restore();

          break;

        // Channel
        case Mode.WiFiChannel:

          CurrentScreenStr = "WiFi Single Frequency";

          wific.Restore();

          break;

        // MAC
        case Mode.WiFiMac:

          CurrentScreenStr = "WiFi Single MAC";

          wifim.Restore();

          break;

        // Multipath
        case Mode.WiFiMultipath:

          CurrentScreenStr = "WiFi Multipath";

          mp.Restore();

          break;

        // Antenna Alignment
        case Mode.WiFiAntennaAlign:

          CurrentScreenStr = "WiFi Antenna Alignment";

          wifi_aa.Restore();

          break;

        // CFR
        case Mode.WiFiCfr:

          CurrentScreenStr = "WiFi Channel Frequency Response";

          wifi_cfr.Restore();

          break;

        // High Throughput
        case Mode.WiFiHt:

          CurrentScreenStr = "WiFi High Throughput Data";

          wifi_ht.Restore();

          break;

        // Security
        case Mode.WiFiSecurity:

          CurrentScreenStr = "WiFi Security Data";

          wifi_sec.Restore();

          break;

        // Trigger
        case Mode.Trigger:

          CurrentScreenStr = "Trigger";

          t.Restore();

          break;

        // Print Data Type
        case Mode.PpDataType:

          CurrentScreenStr = "Data Type";

          pdt.Restore();

          break;

        // Print GPS Fields
        case Mode.PpGpsFields:

          CurrentScreenStr = "GPS Fields";

          pgf.Restore();

          break;

        // Print Other Fields
        case Mode.PpOtherFields:

          CurrentScreenStr = "RTC Fields";

          pof.Restore();

          break;

        // Print Spectrum Fields
        case Mode.PpSpectrumFields:

          CurrentScreenStr = "Spectrum Fields";

          psf.Restore();

          break;

        // Print WiFi Fields
        case Mode.PpWiFiFields:

          CurrentScreenStr = "WiFi Fields";

          plf.Restore();

          break;

        // WiFi Security List
        case Mode.WiFiSecurityList:

          CurrentScreenStr = "WiFi Security List";

          sl.Restore();

          break;

        // Text Entry
        case Mode.TextEntry:

          CurrentScreenStr = "Text Entry";

          te.Restore();

          break;
      }

      // Repaint The Header When Ready To Display
      pHeader.Invalidate();
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      StartupCount++;

      // timer1 is enabled in the designer with a 1000 ms interval, so this fires once, about three
      // seconds after the form starts pumping messages. It then switches from the Status screen to
      // the main menu. Ticks can also count while the modal Instructions dialog is open.
      // StartupCount keeps incrementing afterwards, but == 3 is never true again.
      if (StartupCount == 3)
      {
        // Hibernate the Status Menu
        st.Hibernate();

        // Restore the Status Menu
        RestoreMode(Mode.Status);
      }
    }

    private void WatchDog()
    {
      // Check for No Connection
      if (lanralor == null)
        return;

      // Check Connection
      if (Connected)
      {
        // Check GPS Packet Counter
        if (!lanralor.GpsPktRcvd)
        {
          GpsWatch++;

          // GpsWatch counts consecutive watchdog ticks without a GPS packet. The watchdog ticks
          // every 1000 ms, so the fifth silent tick (count 4 > 3) calls SetGPSPower(1), about four
          // seconds after the last packet. The count then starts again from zero.
          if (GpsWatch > 3)
          {
            // Power-Cycle GPS Module
            lanralor.SetGPSPower(1);
            GpsWatch = 0;
          }
        }
        else
        {
          // Clearing the flag means the next tick only sees packets that arrive after this point.
          // These are the watchdog's own flags. The LED_ flags read by LightTimer_Tick are
          // separate, so both consumers see every packet.
          lanralor.GpsPktRcvd = false;
          GpsWatch = 0;
        }

        // Check
        if (lanralor.CurrentMode != lanralor.PendingMode)
        {
          lanralor.SetMode(lanralor.PendingMode);
        }
        else
        {
          // Check Spectrum Mode
          switch (lanralor.CurrentMode)
          {
            // Spectrum
            case LANRALOR.SPECTRUM_MODE:

              // In spectrum mode, a tick with no spectrum packet since the previous tick re-sends
              // the mode and logs it. This repeats every second for as long as packets stay
              // absent.
              if (!lanralor.SpectrumPktRcvd)
              {
                // Set Mode To Spectrum
                lanralor.SetMode(LANRALOR.SPECTRUM_MODE);

                // Write to Log
                ErrorLog.Write("WATCHDOG", "No response from spectrum mode, resetting...");
              }

              // Clear Flag
              lanralor.SpectrumPktRcvd = false;

              // Done
              break;
          }
        }
      }
      else
      {
        // Reconnection waits until Main_Load's first Connect has finished. While disconnected,
        // Connect is then retried on every one-second tick.
        if (InitialConnectionAttempted)
        {
          // Attempt Reconnection
          Connect();
        }
      }
    }

    private void Main_KeyDown(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        // Escape
        case Keys.Escape:

          // Ends the program the way Exit does: the link's threads stop with the disconnect.
          lanralor.Disconnect();

          Close();

          break;
      }
    }

    private void pMenu_Resize(object sender, EventArgs e)
    {
    }

    private void Disposals()
    {
      ne.Dispose();
      re.Dispose();
      wifi.Dispose();
      si.Dispose();
      sm.Dispose();
      sp.Dispose();
      st.Dispose();
      tr.Dispose();
      fl.Dispose();
      mp.Dispose();
      wifim.Dispose();
      wifi_aa.Dispose();
      wifi_cfr.Dispose();
      wifi_ht.Dispose();
      wifi_sec.Dispose();
      t.Dispose();
      opt_sort.Dispose();
      opt_filter.Dispose();
    }

    private void pLights_Paint(object sender, PaintEventArgs e)
    {
      // Set Graphics
      Graphics g = e.Graphics;

      // Create All Necessary Objects
      Font f = new Font(FontFamily.GenericSerif, pLights.Height / 2, FontStyle.Bold, GraphicsUnit.Pixel);
      RectangleF rect = new RectangleF(0, 0, pLights.Width, pLights.Height);
      String Text;

      // Create StringFormat
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Center;

      // Adjust RectF
      rect.X = pLights.Width * 90 / 100;
      rect.Width = this.Width * 10 / 100;

      // Create Full String
      DateTime now = DateTime.Now;
      // The hour is not zero-padded but minutes and seconds are, e.g. 9:05:07. StatusTimer
      // invalidates the bar every second, which keeps the clock current.
      Text = now.Hour + ":" +
        now.Minute.ToString("D02") + ":" +
        now.Second.ToString("D02");

      g.DrawString(Text, f, Brushes.Black, rect, sf);
      f.Dispose();
      sf.Dispose();
    }

    private void Main_Resize(object sender, EventArgs e)
    {
      // pScreen is not docked, so it is sized here to fill the gap between the header (top dock)
      // and the light bar (bottom dock).
      pScreen.Left = 0;
      pScreen.Width = this.Width;
      pScreen.Top = pHeader.Bottom;
      pScreen.Height = pLights.Top - pHeader.Bottom;
    }

    private void StatusTimer_Tick(object sender, EventArgs e)
    {
      // Update Flash
      if (FlashMode)
      {
        Flash = !Flash;
      }

      // Refresh The Light Bar
      pLights.Invalidate();
    }

    private void WatchDogTimer_Tick(object sender, EventArgs e)
    {
      // Check Connection
      WatchDog();
    }

    private void PowerCheckTimer_Tick(object sender, EventArgs e)
    {
      // Check Power Level
      lanralor.GetBatteryLevel();
    }

    private void pLights_Resize(object sender, EventArgs e)
    {
      // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
      if (ledConnect == null) return;

      // Calculate Positions
      ledConnect.Top = pLights.Height / 20;
      ledConnect.Left = 5;
      ledConnect.Height = 18 * pLights.Height / 20;
      ledConnect.Width = pLights.Width / 10;

      ledWiFi.Top = pLights.Height / 20;
      ledWiFi.Left = 5 + (1 * pLights.Width / 10);
      ledWiFi.Height = 18 * pLights.Height / 20;
      ledWiFi.Width = pLights.Width / 10;

      ledSpectrum.Top = pLights.Height / 20;
      ledSpectrum.Left = 5 + (2 * pLights.Width / 10);
      ledSpectrum.Height = 18 * pLights.Height / 20;
      ledSpectrum.Width = pLights.Width / 10;

      ledGPS.Top = pLights.Height / 20;
      ledGPS.Left = 5 + (3 * pLights.Width / 10);
      ledGPS.Height = 18 * pLights.Height / 20;
      ledGPS.Width = pLights.Width / 10;

      ledLog.Top = pLights.Height / 20;
      ledLog.Left = 5 + (4 * pLights.Width / 10);
      ledLog.Height = 18 * pLights.Height / 20;
      ledLog.Width = pLights.Width / 10;

      pwr.Top = pLights.Height / 20;
      pwr.Left = 5 + (5 * pLights.Width / 10);
      pwr.Height = 18 * pLights.Height / 20;
      pwr.Width = pLights.Width / 10;
    }

    private void LightTimer_Tick(object sender, EventArgs e)
    {
      // LightTimer keeps the designer's default interval of 100 ms. Each LED_ flag is cleared once
      // its lamp has blinked, so one blink is shown per interval no matter how many packets arrive
      // in it.
      if (lanralor.LED_GpsPktRcvd)
      {
        ledGPS.BlinkOnce(50);
        lanralor.LED_GpsPktRcvd = false;
      }

      if (lanralor.LED_SpectrumPktRcvd)
      {
        ledSpectrum.BlinkOnce(50);
        lanralor.LED_SpectrumPktRcvd = false;
      }

      if (lanralor.LED_WiFiPktRcvd)
      {
        ledWiFi.BlinkOnce(50);
        lanralor.LED_WiFiPktRcvd = false;
      }

      // Update Data Log Led
      if (Log.LogStatus == 2)
        ledLog.Lit = true;
      else
        ledLog.Lit = false;
    }

    private void NewGpsData(object sender, GPSData gd)
    {
      // 3D lock is checked first because it takes priority. 2D lock gives yellow, and no lock
      // gives red.
      if (gd.Lock3D)
      {
        ledGPS.LitColor = Color.Green;
      }
      else if (gd.Lock2D)
      {
        ledGPS.LitColor = Color.Yellow;
      }
      else
      {
        ledGPS.LitColor = Color.Red;
      }
    }

    private void pHeader_Paint(object sender, PaintEventArgs e)
    {
      // Set Graphics
      Graphics g = e.Graphics;

      // Create All Necessary Objects
      Font f = new Font(FontFamily.GenericSerif, FontSize, FontStyle.Bold, GraphicsUnit.Point);
      RectangleF rect = new RectangleF(0, 0, pHeader.Width, pHeader.Height);

      // Create StringFormat
      StringFormat sf = new StringFormat();
      sf.LineAlignment = StringAlignment.Center;
      sf.Alignment = StringAlignment.Center;

      // Create Full String
      String FullText = "YELLOWJACKET DORMENEX WIFI ANALYZER ";
      // The band text comes from lanralor on every repaint.
      FullText += lanralor.ToBandString() + " - ";
      FullText += CurrentScreenStr;

      g.DrawString(FullText, f, Brushes.Black, rect, sf);
      f.Dispose();
      sf.Dispose();
    }
  }
}
