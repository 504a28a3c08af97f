/*
 * Shows live received power for one WiFi source on a Meter, with a five-button side menu for
 * resetting the peak and leaving the screen. Restore puts the IWiFi portal into single-MAC mode
 * with the stored frequency and MAC, then attaches NewWiFiData, and Hibernate detaches it again,
 * so the two are called in pairs. Incoming data updates the meter's legend and value. Menu presses
 * are mapped to State values and raised to the parent through Return.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZallaRo
{
    public partial class WiFi_AA : UserControl
    {
        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        /// <summary>
        /// Supplied by the constructor; Restore and Hibernate use it to configure, attach and
        /// detach.
        /// </summary>
        private IWiFi WiFiPortal = null;

        // Declare an event delegate, EventHandler, with return arg int
        public event ReturnEventHandler Return;

        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        public WiFi_AA(Control c, IWiFi l)
        {
            InitializeComponent();
            this.Parent = c;
            WiFiPortal = l;
        }

        public void Hibernate()
        {
            WiFiPortal.Detach(NewWiFiData);                    // detach ourselves
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore()
        {
            // Mode, frequency and MAC, with the multipath flag, are all applied before NewWiFiData
            // is attached.
            WiFiPortal.SetMode(LANRALOR.PART_SINGLE_MAC_MODE);
            WiFiPortal.SetFrequency(Settings.SingleFrequency);
            WiFiPortal.SetSingleMacParms(Settings.SingleMAC, SingleParms.FLAG_MULTIPATH);

            WiFiPortal.Attach(NewWiFiData);                    // attach to the WiFi data
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;

            // Blocks the calling thread for 1.5 seconds before returning.
            Thread.Sleep(1500);
        }


        string[,] PageText = new string[50, 5];
        private int CurrentPage = PAGE_NONE;

        /// <summary>
        /// Handles each data callback from the portal. The meter exists only after WiFi_AA_Load, so
        /// data that arrives earlier is dropped. The legend shows the second entry of wd.Address.
        /// </summary>
        private void NewWiFiData(object sender, WiFiData wd)
        {
            if (t != null) 
            {
                t.TopLegendStr = "Packets for " + wd.Address[1].ToString();
                t.SetValue(wd.Power);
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

        private void ProcessButtonPress(int index)
        {
            // CurrentPage distinguishes button meanings on each page
            // index is the button on a given page.
            int key = CurrentPage * 100 + index;

            // With only page 0 loaded, the key equals the pressed index; buttons 1 and 2 have
            // blank captions and do nothing.
            switch (key)
            {
                case 0:
                    t.SetPeak(-100);
                    break;

                case 3:		
                    OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));   // exit
                    break;

                case 1:
                case 2:		// NO-OP		
                    break;

                case 4:
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));   // exit
                    break;

            }
        }

        /// <summary>
        /// Stores the chosen entry of Settings.Frequencies as the single frequency; Restore is
        /// where that value is passed to the portal.
        /// </summary>
        private void ProcessFrequencyPress(int index)
        {
            Settings.SingleFrequency = Settings.Frequencies[index];
            OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_FREQUENCY));   // tell the parent the frequency changed
        }

        /// <summary>
        /// Loops over indexes 0 to 4, matching the five buttons added in WiFi_AA_Load.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i <= 4; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            CurrentPage = page;
        }

        private void WiFi_AA_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            const int WHITE_SPACE = 30;          // approx 30 pixels all around
            const int CTL_AREA_END_X = 83;       // the control area at right starts at 83%

            // At the designer size of 649 by 462, the menu starts at x 538 and is 97 wide. The
            // meter runs from x 32 for 486 pixels, leaving a 20-pixel gap, and both are 402 high
            // from y 30.
            bm.Left = CTL_AREA_END_X * Width / 100;
            bm.Top = WHITE_SPACE;
            bm.Width = 15 * Width / 100;
            bm.Height = Height - WHITE_SPACE * 2;

            t.Left = 5 * Width / 100;
            t.Top = WHITE_SPACE;
            t.Width = (CTL_AREA_END_X - 8) * Width / 100;
            t.Height = Height - WHITE_SPACE * 2;
        }

        private void WiFi_AA_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Draws a khaki rounded border inset 20 pixels on every side, in the same colour as
            // the menu border.
            using (Pen pen = new Pen(Color.Khaki, 5))
                Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, Width - 40, Height - 40, 20);
        }

        private void WiFi_AA_Load(object sender, EventArgs e)
        {

            PageText[0, 0] = "RESET PEAK";
            PageText[0, 1] = "";
            PageText[0, 2] = "";
            PageText[0, 3] = "BACK";
            PageText[0, 4] = "MAIN";

            // The menu and meter are created here. WiFi_AA_Resize returns early until bm exists,
            // and after that it replaces these bounds.
            bm = new ButtonMenu(this);
            bm.Left = 86 * Width / 100;
            bm.Top = 10;
            bm.Width = 13 * Width / 100;
            bm.Height = Height - 20;
            bm.AddButtons(5);
            bm.BorderColor = Color.Khaki;
            bm.ForeColor = Color.Khaki;
            LoadButtons(PAGE_MAIN);
            bm.Return += new ReturnEventHandler(bm_Return);

            // Top and Left are each set twice; the later values, 90 and 0, are the ones that stay
            // until the next resize.
            t = new Meter(this);
            t.Left = 5;
            t.Top = 5;
            t.Width = this.Width - 10;
            t.Height = this.Height / 4 - 10;
            t.Top = 90;
            t.Left = 0;
            t.Visible = true;
            t.Enabled = true;
        }

    }
}
