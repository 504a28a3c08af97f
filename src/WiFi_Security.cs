/*
 * Shows the security settings of one access point, refreshed every two seconds by timer1. Restore
 * puts the IWiFi portal into single-MAC mode for the frequency and MAC held in Settings and
 * attaches NewWiFiData, which keeps only the latest WEP flag; Hibernate detaches it again. Each
 * timer tick rebuilds the list from that flag and from the RSN values. The button menu offers
 * BACK, which returns to WIFI_SINGLE_MAC, and MAIN, which returns to MAIN_MENU.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{    
    public partial class WiFi_Security : System.Windows.Forms.UserControl
    {
        private string[,] PageText = new string[50, 5];

        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private ButtonMenu bm;
        private int CurrentPage = PAGE_NONE;
        private IWiFi WiFiPortal;

        public WiFi_Security(Control c, IWiFi l)
        {
            InitializeComponent();
            this.Parent = c ;
            WiFiPortal = l;
        }
        public void Hibernate()
        {
            // A new delegate over the same instance and method compares equal to the one attached
            // in Restore.
            WiFiPortal.Detach(new WiFiDataHandler(NewWiFiData));
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }
        public void Restore()
        {
            // The portal is configured before the handler is attached, and the calling thread then
            // sleeps 1500 ms before Restore returns.
            WiFiPortal.SetMode(LANRALOR.SINGLE_MAC_MODE);
            WiFiPortal.SetFrequency(Settings.SingleFrequency);
            WiFiPortal.SetSingleMacParms(Settings.SingleMAC, SingleParms.FLAG_MULTIPATH);
            WiFiPortal.Attach(new WiFiDataHandler(NewWiFiData));
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;
            Thread.Sleep(1500);
        }
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            this.Return(this, e);
        }

        /// <summary>
        /// Written by each data callback and read by timer1_Tick, so it holds only the most recent
        /// sample.
        /// </summary>
        bool Wep = false;
        void NewWiFiData(object sender, WiFiData wd)
        {            
            Wep = wd.Wep;
        }

        void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        private void ProcessButtonPress(int index)
        {
            // Page 0 keys run from 0 to 4. Slots 0 to 2 have empty captions and do nothing. Before
            // Load, CurrentPage is -1 and no key matches.
            int key = CurrentPage * 100 + index;
            switch (key)
            {
                case PAGE_MAIN * 100 + 0:               
                {
                    break;
                }
                case PAGE_MAIN * 100 + 1:
                {
                    break;
                }
                case PAGE_MAIN * 100 + 2:
                {
                    break;
                }
                case PAGE_MAIN * 100 + 3:
                {
                    OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
                    break;
                }
                case PAGE_MAIN * 100 + 4:
                {
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    break;
                }
                
            }
        }
        private void LoadButtons(int page)
        {
            // Covers the five slots made by AddButtons in Load, and CurrentPage is set only after
            // every caption is written.
            for (int i = 0; i <= 4; i++)
                bm.UpdateButton(i, PageText[page, i]);
            CurrentPage = page;
        }
        private void WiFi_Security_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Toolbox.DrawRoundRect(g, new Pen(Color.Khaki, 5), 20, 20, this.Width - 40, this.Height - 40, 20);
        }
        private void WiFi_Security_Load(object sender, EventArgs e)
        {
            PageText[PAGE_MAIN, 0] = ""; 
            PageText[PAGE_MAIN, 1] = "";
            PageText[PAGE_MAIN, 2] = "";
            PageText[PAGE_MAIN, 3] = "BACK";
            PageText[PAGE_MAIN, 4] = "MAIN";
            bm = new ButtonMenu(this);
            bm.Left = 86 * this.Width / 100;
            bm.Top = 10;
            bm.Width = 13 * this.Width / 100;
            bm.Height = this.Height - 20;
            bm.AddButtons(5);
            bm.BorderColor = Color.Khaki;
            bm.ForeColor = Color.Khaki;
            LoadButtons(PAGE_MAIN);
            bm.Return += new ReturnEventHandler(bm_Return);
        }
        private void WiFi_Security_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            bm.Left = 83 * this.Width / 100;
            bm.Top = 30;
            bm.Width = 15 * this.Width / 100;
            bm.Height = this.Height - 60;
            // The list spans 5 to 80 percent of the width and the menu 83 to 98 percent, both with
            // a 30-pixel top margin and a height of Height - 60. At 649 wide the list is 486 wide
            // at left 32, and the menu starts at 538.
            lbSecurity.Left = 5 * this.Width / 100;
            lbSecurity.Top = 30;
            lbSecurity.Width = 75 * this.Width / 100;
            lbSecurity.Height = this.Height - 60;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The list is cleared and rebuilt on every tick, so it reflects the latest Wep flag
            // and RSN state.
            lbSecurity.Items.Clear();
            lbSecurity.Items.Add("Security Information");
            lbSecurity.Items.Add("-----------------------------------");
            if (Wep)
                lbSecurity.Items.Add("Privacy: Enabled ");
            else 
                lbSecurity.Items.Add("Privacy: Disabled");
            LoadSec();
        }
        void LoadSec()
        {
            string ps = "";
            // When RSN is not valid, only the title, the divider and the privacy line stay in the
            // list.
            if (RSN.Valid)
            {
                lbSecurity.Items.Add("Version: " + RSN.Version.ToString());
                lbSecurity.Items.Add("Group Cipher Suite: " + RSN.GroupCipherSuiteString);
                // At most 8 suites are listed even if the count is higher: a count of 10 shows
                // entries 0 to 7, each preceded by three spaces.
                for (int i = 0; i < Math.Min((int)RSN.PairwiseCipherSuiteCount, 8); i++)
                    ps += "   " + RSN.PairwiseCipherSuiteStrings[i];
                lbSecurity.Items.Add("Pairwise Cipher Suite: " + ps);
                // Reset so that the AKM line does not start with the pairwise entries.
                ps = "";
                for(int i=0; i < Math.Min((int)RSN.AKMSuiteCount, 8); i++)
                    ps += "   " + RSN.AKMSuiteStrings[i];
                lbSecurity.Items.Add("AKM Suite: " + ps);
                lbSecurity.Items.Add("RSN Capabilities: ");
                lbSecurity.Items.Add("     Pre-Auth: " + RSN.PreAuth.ToString() 
                    + "     No Pairwise: " + RSN.NoPair.ToString());
                lbSecurity.Items.Add("     PTKSA Replay Ctr: " + RSN.PTKSA.ToString()
                    + "     GTKSA Replay Ctr: " + RSN.GTKSA.ToString());
            }
            // Repaints the panel, including the khaki frame drawn in WiFi_Security_Paint.
            Invalidate();
        }
    }
}
