/*
 * Shows one station's multipath profile in dB relative to its peak. Restore puts the link into
 * single-MAC mode on Settings' frequency and MAC, with multipath requested, and then attaches
 * NewWiFiData. Hibernate detaches that handler. Each accepted packet is rotated so its peak lands
 * a fifth of the way along, converted to dB and written into the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace ZallaRo {
    /// <summary>
    /// Multipath screen for the station in Settings: each packet's multipath samples (WiFiData.Mp)
    /// as magnitudes relative to the peak, the peak (PeakPos) a fifth of the way in, at the edge
    /// of MultipathGrid's red band.
    /// </summary>
    public class WiFi_Multipath : UserControl {

        private IWiFi WiFiPortal;
        private ButtonMenu bm;
        private MultipathGrid mg;
        private int Samples;

        public WiFi_Multipath(Control c, IWiFi l) {
            this.BackColor = Color.Black;
            bm = new ButtonMenu(this);
            bm.AddButtons(5);
            bm.BorderColor = Color.Khaki; bm.ForeColor = Color.Khaki;
            bm.UpdateButton(3, "BACK"); bm.UpdateButton(4, "MAIN");
            bm.Return += new ReturnEventHandler(bm_Return);

            mg = new MultipathGrid(this);
            // The Y range runs from 0 to -40 dB, the scale of the relative levels computed in
            // NewWiFiData.
            mg.SetDataRangeY(0, -40);
            mg.LeftLegendStr = "dB";
            mg.BottomLegendStr = "Delay from the strongest path";
            mg.TopLegendStr = "";

            this.Paint += new PaintEventHandler(WiFi_Multipath_Paint);
            this.Resize += new EventHandler(WiFi_Multipath_Resize);
            this.Parent = c;
            WiFiPortal = l;
        }

        public void Hibernate() {
            // Detaching here stops new packets from being drawn on a hidden screen.
            WiFiPortal.Detach(NewWiFiData);

            this.Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore() {
            WiFiPortal.SetMode(LANRALOR.SINGLE_MAC_MODE);
            WiFiPortal.SetFrequency(Settings.SingleFrequency);
            WiFiPortal.SetSingleMacParms(Settings.SingleMAC, SingleParms.FLAG_MULTIPATH);
            WiFiPortal.Attach(NewWiFiData);

            this.Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            Thread.Sleep(1500);
        }

        public event ReturnEventHandler Return;

        protected virtual void OnReturn(ReturnEventArgs e) {
            Return(this, e);
        }

        private void NewWiFiData(object sender, WiFiData wd) {
            // A packet needs multipath data, at least two samples and a positive peak, because the
            // peak divides every magnitude below.
            if (wd.MultipathLoaded != true || wd.Mp.Count < 2 || wd.PeakVal <= 0) return;

            int n = wd.Mp.Count;
            // The grid arrays and X range are rebuilt only when the sample count changes, for
            // example 0 to 49 for 50 samples.
            if (Samples != n) {
                Samples = n;
                mg.SetDataRangeX(0, (uint)(n - 1));
                mg.AllocateArrays((uint)n);
            }
            // Samples are taken in turn from a fifth of the block before the peak, wrapping round.
            int idx = (wd.PeakPos + n - n / 5) % n;
            // For example, with n 50 and PeakPos 3 the walk starts at index 43, so the peak lands
            // at position 10, one fifth along.
            for (uint i = 0; i < n; i++) {
                // Magnitudes are floored at 1e-9, so a zero sample gives a very low finite level
                // instead of the log of zero. A sample a tenth of the peak gives -20 dB.
                double db = 20.0 * Math.Log10(Math.Max(wd.Mp[idx].Mag, 1e-9) / wd.PeakVal);
                mg.SetPoint(i, i, (int)Math.Round(db));
                idx = (idx + 1) % n;
            }
            // Address[1] of the latest packet names the station in the title.
            mg.TopLegendStr = "Packets for " + wd.Address[1].ToString();
            mg.Invalidate();
        }

        private void bm_Return(object sender, ReturnEventArgs e) {
            // BACK returns to the single-MAC screen, MAIN to the main menu.
            if (e.Mode == 3) OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
            if (e.Mode == 4) OnReturn(new ReturnEventArgs(State.MAIN_MENU));
        }

        private void WiFi_Multipath_Resize(object sender, EventArgs e) {
            bm.Left = 83 * Width / 100; bm.Top = 30; bm.Width = 15 * Width / 100; bm.Height = Height - 60;
            // The grid spans 5% to 80% of the width, leaving the gap before the menu at 83%.
            mg.Left = 5 * Width / 100; mg.Top = 30; mg.Width = 75 * Width / 100; mg.Height = Height - 60;
        }

        private void WiFi_Multipath_Paint(object sender, PaintEventArgs e) {
            Evrafen.Toolbox.DrawRoundRect(e.Graphics, new Pen(Color.Khaki, 5.0F), 20.0F, 20.0F, Width - 40, Height - 40, 20.0F);
        }
    }
}
