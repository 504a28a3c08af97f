/*****************************************************************
 * WiFi_MAC is the control containing the main active powerbar
 * that represents a selected (at the FrequencyScreen level) 
 * MAC address. 
 * 
 ****************************************************************/

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZallaRo
{
    public class WiFi_MAC : UserControl
    {
        /// <summary>
        /// Page numbers select a row of PageText and are multiplied by 100 in ProcessButtonPress.
        /// PAGE_NONE stays in CurrentPage until Load loads the main page.
        /// </summary>
        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private const int PAGE_SCREENS_2 = 1;

        private ButtonMenu bm;
        /// <summary>
        /// Bar display that receives one power reading for each matching packet in NewWiFiData.
        /// </summary>
        private TemporalWBar tg;
        private IWiFi WiFiPortal;
        /// <summary>
        /// Button captions indexed by page and slot. Load fills rows 0 and 1, and LoadButtons reads
        /// only columns 0 to 4.
        /// </summary>
        private string[,] PageText = new string[50, 8];
        private int CurrentPage = PAGE_NONE;
        private MacAddress single_mac;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Stores the WiFi source; no handler is attached to it until Restore.
        /// </summary>
        public WiFi_MAC(Control c, IWiFi l)
        {
            InitializeComponent();
            Parent = c;
            WiFiPortal = l;
        }
        /// <summary>
        /// Detaches the data handler and disengages the bar before hiding, undoing the Attach and
        /// Engage done in Restore.
        /// </summary>
        public void Hibernate()
        {
            WiFiPortal.Detach(NewWiFiData);
            tg.Disengage();
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }
        /// <summary>
        /// The source is put into single-MAC mode with the stored frequency and MAC before the
        /// handler is attached. The legend shows the frequency with two decimals, so 2412 appears
        /// as "2412.00". The method then blocks the calling thread for 1.5 seconds.
        /// </summary>
        public void Restore()
        {
            //Start WiFi in Single MAC Mode
            WiFiPortal.SetMode(LANRALOR.SINGLE_MAC_MODE);
            WiFiPortal.SetFrequency(Settings.SingleFrequency);
            WiFiPortal.SetSingleMacParms(Settings.SingleMAC, SingleParms.FLAG_MULTIPATH);
            // Kept so that NewWiFiData can compare each packet's Address[1] against it.
            single_mac = new MacAddress(Settings.SingleMAC, 0);

            WiFiPortal.Attach(NewWiFiData);
            tg.Engage();
            tg.SetTopLegend("Packets for " + single_mac.ToString() + " at "
                                    + Settings.SingleFrequency.ToString("F02") + " MHz");
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            Thread.Sleep(1500);
        }
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        /// <summary>
        /// Plots power only for packets whose Address[1] matches the selected MAC and ignores all
        /// others. The null check covers data that arrives before Load creates the bar.
        /// </summary>
        private void NewWiFiData(Object sender, WiFiData wd)
        {
            if ((tg != null) && single_mac.Compare(wd.Address[1]))
            {
                tg.SetPoint(wd.Power);
            }
        }
        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        private void cm_Return(object sender, ReturnEventArgs e)
        {
            ProcessFrequencyPress(e.Mode);
        }
        /// <summary>
        /// Combines page and slot as page * 100 + index, so slot 1 on page 1 gives 101, which is
        /// WIFI_SEC. Codes with no case, such as the blank slots 102 and 103, do nothing. While the
        /// page is PAGE_NONE the code is negative and matches no case.
        /// </summary>
        private void ProcessButtonPress(int index)
        {
            int bindex = (CurrentPage * 100) + index;
            switch (bindex)
            {
                case 0:
                    OnReturn(new ReturnEventArgs(State.WIFI_MULTIPATH));
                    break;
                case 1:
                    OnReturn(new ReturnEventArgs(State.WIFI_AA));
                    break;
                case 2:
                    OnReturn(new ReturnEventArgs(State.WIFI_CFR));
                    break;
                case 3:
                    LoadButtons(PAGE_SCREENS_2);
                    break;
                case 4:
                    OnReturn(new ReturnEventArgs(State.LastMacState));
                    break;
                case 100:
                    OnReturn(new ReturnEventArgs(State.WIFI_HT));
                    break;
                case 101:
                    OnReturn(new ReturnEventArgs(State.WIFI_SEC));
                    break;
                case 104:
                    LoadButtons(PAGE_MAIN);
                    break;
            }
        }
        private void ProcessFrequencyPress(int index)
        {
            // Throws if index is outside Settings.Frequencies.
            Settings.SingleFrequency = Settings.Frequencies[index];
            OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_FREQUENCY));
        }
        /// <summary>
        /// Relabels all five buttons from one PageText row, then records the page so that later
        /// presses map to that page's cases.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i < 5; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }
            CurrentPage = page;
        }
        private void WiFi_MAC_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            // Places the bars and menu side by side. At a width of 649, the menu gets Left 538 and
            // Width 97, and the bar gets Left 32 and Width 486.
            bm.Left = 83 * Width / 100;
            bm.Top = 30;
            bm.Width = 15 * Width / 100;
            bm.Height = Height - 60;

            tg.Left = 5 * Width / 100;
            tg.Top = 30;
            tg.Width = 75 * Width / 100;
            tg.Height = Height - 60;
        }
        private void WiFi_MAC_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            using (Pen pen = new Pen(Color.Khaki, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, Width - 40, Height  - 40, 20);
        }
        /// <summary>
        /// Fills the captions, creates the menu and shows the main page before subscribing to
        /// Return, then creates the bar.
        /// </summary>
        private void WiFi_MAC_Load(object sender, EventArgs e)
        {
            PageText[0, 0] = "MULTIPATH";
            PageText[0, 1] = "ALIGNMENT";
            PageText[0, 2] = "RESPONSE";
            PageText[0, 3] = "MORE";
            PageText[0, 4] = "BACK";

            PageText[1, 0] = "HT";
            PageText[1, 1] = "SECURITY";
            PageText[1, 2] = "";
            PageText[1, 3] = "";
            PageText[1, 4] = "BACK";

            bm = new ButtonMenu(this);
            bm.Left = (86 * Width) / 100;
            bm.Top = 10;
            bm.Width = 13 * Width / 100;
            bm.Height = Height - 20;
            bm.AddButtons(5);
            bm.BorderColor = Color.Khaki;
            bm.ForeColor = Color.Khaki;
            LoadButtons(PAGE_MAIN);
            bm.Return += bm_Return;


            // Starting placement only; the next Resize moves and sizes the bar again.
            tg = new TemporalWBar(this, 1, 0);
            tg.Left = 5;
            tg.Top = 5;
            tg.Width = Width - 10;
            tg.Height = (Height / 4) - 10;
            tg.Visible = true;
            tg.Enabled = true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "WiFi_MAC";
            this.Size = new System.Drawing.Size(649, 462);
            this.Load += new System.EventHandler(this.WiFi_MAC_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WiFi_MAC_Paint);
            this.Resize += new System.EventHandler(this.WiFi_MAC_Resize);
            this.ResumeLayout(false);
        }
    }
}
