/*
 * Shows the channel frequency response for a single WiFi MAC address on a Grid, with a ButtonMenu
 * for leaving the screen. Restore puts the IWiFi portal into single-MAC multipath mode, using the
 * frequency and MAC stored in Settings, and attaches NewWiFiData; Hibernate detaches it and hides
 * the control. For each data item whose multipath samples are loaded, CalcCFR takes a
 * phase-corrected DFT of the samples. It writes 22 clamped dB points around the reported peak into
 * trace 0 of the grid, which is then invalidated so it redraws. The menu and grid are built in
 * Load, so Resize does nothing before then.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace ZallaRo {
    public partial class WiFi_CFR : UserControl {

        //----------------------------Array and plot parameters------------------------

        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        //++++++++++++++++++++++++++++++++++++

        private string[,] PageText = new string[50, 5];
        /// <summary>
        /// Stays PAGE_NONE until Load, so a press before then yields key -100 + index, which falls
        /// to the default case.
        /// </summary>
        private int CurrentPage = PAGE_NONE;

        /// <summary>
        /// Held from construction and used by Restore and Hibernate to configure the capture and to
        /// attach and detach the data callback.
        /// </summary>
        private IWiFi WiFiPortal;

        //++++++++++++++++++++++++++++++++++++

        public WiFi_CFR(Control c, IWiFi l) {
            InitializeComponent();
            this.Parent = c;
            WiFiPortal = l;
        }

        public void Hibernate() {
            // This Detach pairs with the Attach in Restore, so the callback is removed each time
            // the screen is hidden.
            WiFiPortal.Detach(NewWiFiData);

            this.Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore() {
            // The portal is set to single-MAC multipath capture on the stored frequency and MAC
            // before the callback is attached.
            WiFiPortal.SetMode(LANRALOR.SINGLE_MAC_MODE);
            WiFiPortal.SetFrequency(Settings.SingleFrequency);
            WiFiPortal.SetSingleMacParms(Settings.SingleMAC, SingleParms.FLAG_MULTIPATH);
            WiFiPortal.Attach(NewWiFiData);

            this.Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            // Blocks the calling thread for 1.5 seconds before Restore returns.
            Thread.Sleep(1500);
        }

        //++++++++++++++++++++++++++++++++++++

        public event ReturnEventHandler Return;

        protected virtual void OnReturn(ReturnEventArgs e) {
            Return(this, e);
        }

        //++++++++++++++++++++++++++++++++++++

        private void NewWiFiData(object sender,  WiFiData wd) {
            // Items without loaded multipath samples are ignored, which leaves the plot unchanged.
            if (wd.MultipathLoaded != true) return;

            CalcCFR(wd);
            cg.TopLegendStr = "Packets for = " + wd.Address[1].ToString();
            cg.Invalidate();
        }

        /// <summary>
        /// Expects wd.Mp to hold at least two samples, since it reads Mp[0] and Mp[mpl - 1] and
        /// divides by mpl - 1. Each bin i is the magnitude of the sum over n of Mp[n] *
        /// e^(-j*phi*n/(mpl-1)) * e^(-j*2*pi*i*n/mpl), which is a DFT of the samples after the
        /// phase ramp phi has been removed.
        /// </summary>
        private void CalcCFR(WiFiData wd) {

            uint mpl, i, n;
            double d;
            mpl = (uint)wd.Mp.Count;
            // This is the angle step of the DFT kernel; for 64 samples it is -2*pi/64, about
            // -0.098 radians.
            d = -2.0 * Math.PI / mpl;
            double[] r = new double[mpl];                       // CFR data
            double mg = 0.0;                                    // max magnitude

            Complex z = new Complex(0.0, 0.0);
            Complex mR = new Complex(0.0, 0.0);
            Complex cR = new Complex(0.0, 0.0);
            Complex curR = new Complex(0.0, 0.0);
            Complex angleCorrection = new Complex(0.0, 0.0);
            Complex temp = new Complex(0.0, 0.0);
            curR.re = wd.Mp[0].re;
            curR.im = wd.Mp[0].im;
            double firstAngle = curR.Arg;
            curR.re = wd.Mp[(int)(mpl - 1)].re;
            curR.im = wd.Mp[(int)(mpl - 1)].im;
            double lastAngle = curR.Arg;
            // The phase difference between the last and first samples is treated as a linear ramp
            // and removed below, wrapped into -pi..pi: first -3.0 and last 3.0 give 6.0 - 2*pi = -0.28.
            double cumulativePhaseChange = lastAngle - firstAngle;
            if (cumulativePhaseChange > Math.PI) cumulativePhaseChange -= 2 * Math.PI;
            if (cumulativePhaseChange < -Math.PI) cumulativePhaseChange += 2 * Math.PI;

            for (i = 0; i < mpl; i++) {
                r[i] = 0;
                mR.re = 0;
                mR.im = 0;
                for (n = 0; n < mpl; n++) {
                    // When i or n is zero the kernel angle is zero, so the twiddle is set to 1 +
                    // 0j without calling Cos and Sin.
                    if (i == 0 || n == 0)
                    {
                        z.re = 1;
                        z.im = 0;
                    }
                    else
                    {
                        z.re = Math.Cos(i * n * d);
                        z.im = Math.Sin(i * n * d);
                    }

                    cR.re = wd.Mp[(int)n].re;
                    cR.im = wd.Mp[(int)n].im;
                    // Sample n is rotated by -phi * n / (mpl - 1). With phi = 0.3 and 4 samples,
                    // sample 0 is unchanged, sample 1 turns by -0.1 and sample 3 by -0.3, so the
                    // last sample's phase lines up with the first.
                    angleCorrection.re = Math.Cos(cumulativePhaseChange * n / (mpl - 1));
                    angleCorrection.im = -Math.Sin(cumulativePhaseChange * n / (mpl - 1));
                    temp = cR * angleCorrection;
                    mR = mR + (temp * z);
                }
                r[i] = mR.Mag;
                // mg collects the sum of every bin's magnitude, so each bin's dB value below is
                // its share of that total.
                mg += r[i];
            }

            uint p = wd.PeakPos;                                // p = nominal CFR peak location
            // Adding mpl before the modulo keeps the start index in range when the peak is near 0:
            // p = 3 and mpl = 64 give (3 + 64 - 11) % 64 = 56.
            int idx = (int)((p + mpl - 11) % mpl);              // Start acquisition 11 samples before peak location
            short k, spx;
            for (i = 0; i < 22; i++) {
                // The dB value is truncated to a whole number: a bin holding 1% of the total gives
                // -20.
                k = (short)(10.0 * Math.Log10(r[idx] / mg));
                // The value is clamped to the range -60..0 dB and then stored as point i of trace
                // 0.
                spx = Math.Max(Math.Min((short)0, k), (short)-60);
                cg.SetPoint(0, (ushort)i, 0, spx);
                idx++;
                // Wraps to 0 after the last bin, so in the example the 22-point window runs over
                // bins 56..63 and then 0..13.
                if (idx > mpl - 1) idx = 0;
            }
        }


        //-----------------------------Button Processing Function---------------------

        private ButtonMenu bm;
        private ButtonMenu cm;
        private Grid cg;

        private void bm_Return(object sender, ReturnEventArgs e) {
            ProcessButtonPress(e.Mode);
        }

        private void cm_Return(object sender, ReturnEventArgs e) {
            ProcessFrequencyPress(e.Mode);
        }

        private void ProcessButtonPress(int index) {
            // Only page 0 is loaded, so key equals the button index. Slot 3 (BACK) returns to the
            // single-MAC screen, slot 4 (MAIN) to the main menu, and the blank slots do nothing.
            int key = CurrentPage * 100 + index;
            switch (key)
            {
                default:
                    return;
                case 4:
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    return;
                case 3:
                    OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
                    return;
            }
        }

        private void ProcessFrequencyPress(int index) {
            // Stores the frequency picked from Settings.Frequencies by slot index, then returns to
            // the single-frequency state.
            Settings.SingleFrequency = Settings.Frequencies[index];
            OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_FREQUENCY));
        }

        private void LoadButtons(int page) {
            // Covers five slots, 0 to 4 inclusive, matching bm.AddButtons(5) and the five PageText
            // entries set in Load.
            for (int index = 0; index <= 4; index++)
                bm.UpdateButton(index, PageText[page, index]);
            CurrentPage = page;
        }

        private void WiFi_CFR_Resize(object sender, EventArgs e) {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            // With the designer size of 649 x 462, the menu starts at x 538 and is 97 wide, and
            // the grid starts at x 32 and is 486 wide; both are 402 tall.
            bm.Left = 83 * Width / 100; bm.Top = 30; bm.Width = 15 * Width / 100; bm.Height = Height - 60;
            cg.Left = 5 * Width / 100; cg.Top = 30; cg.Width = 75 * Width / 100; cg.Height = Height - 60;
        }

        private void WiFi_CFR_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;

            // Draws a 5-pixel Khaki rounded frame inset 20 pixels from each edge.
            Evrafen.Toolbox.DrawRoundRect(g, new Pen(Color.Khaki, 5.0F), 20.0F, 20.0F, Width - 40, Height - 40, 20.0F);
        }

        private void WiFi_CFR_Load(object sender, EventArgs e) {
            PageText[0, 0] = ""; PageText[0, 1] = ""; PageText[0, 2] = ""; PageText[0, 3] = "BACK"; PageText[0, 4] = "MAIN";

            bm = new ButtonMenu(this);
            bm.Left = 86 * Width / 100; bm.Top = 10; bm.Width = 13 * Width / 100; bm.Height = Height - 20;
            bm.AddButtons(5);
            bm.BorderColor = Color.Khaki; bm.ForeColor = Color.Khaki;
            LoadButtons(PAGE_MAIN);
            bm.Return += new ReturnEventHandler(bm_Return);

            cg = new Grid(this);
            cg.Parent = this;
            cg.Visible = true;
            cg.Enabled = true;
            cg.SetDataRangeY(0, -30);
            // The X range 0..21 matches the 22 points CalcCFR writes on each update.
            cg.SetDataRangeX(0, 21);
            cg.SetGridRangeX(2, 202);
            cg.SetGridRangeY(2, 122);
            cg.TopLegendStr = "";
            cg.InitializePoints(0);
            // Load sets trace 0 to live and turns traces 1 and 2 off in the shared Settings.
            Settings.Trace[0] = Settings.TT_LIVE;
            Settings.Trace[1] = Settings.TT_OFF;
            Settings.Trace[2] = Settings.TT_OFF;
        }

    }
}
