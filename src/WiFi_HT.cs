/*
 * Shows a text list of 802.11n HT capability, beamforming and HT information fields for one MAC.
 * The list is rebuilt from the shared HTData, HT_Cap and HT_Info values on each tick of timer1,
 * which the designer sets to 5000 ms. Restore sets WiFiPortal to single-MAC mode on
 * Settings.SingleFrequency and Settings.SingleMAC, attaches NewWiFiData and shows the control;
 * Hibernate detaches the handler and collapses the control. Side-menu presses go from bm_Return to
 * ProcessButtonPress, which raises Return with the next screen's state. The capability groups
 * depend on HTData.ValidCapFlag and the information groups on HTData.ValidInfoFlag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Evrafen;

namespace ZallaRo
{
    /// <summary>
    ///HT 802.11n Capabilities and Information Display.
    ///
    ///HT stands for (H)IGH (T)HROUGHPUT
    /// </summary>
    public partial class WiFi_HT : UserControl
    {
        /// <summary>
        /// PAGE_NONE means no button page has been loaded yet.
        /// </summary>
        private const int PAGE_NONE             = -1;
        /// <summary>
        /// Row of PageText loaded in WiFi_HT_Load. Presses on this page form keys 0 to 4.
        /// </summary>
        private const int PAGE_MAIN             = 0;

        /// <summary>
        /// Side menu created in WiFi_HT_Load. It is null before that, which WiFi_HT_Resize checks.
        /// </summary>
        private ButtonMenu      bm;
        /// <summary>
        /// Source of WiFi data given to the constructor. Restore sets it up, and NewWiFiData is
        /// attached and detached through it.
        /// </summary>
        private IWiFi           WiFiPortal;

        /// <summary>
        /// Button captions indexed as [page, button]. Only row 0 is filled.
        /// </summary>
        private string[,]       PageText    = new string[50, 5];
        private int             CurrentPage = PAGE_NONE;

        #region New Functions

        /// <summary>
        /// Keeps the portal l for use by Restore and Hibernate. By this point timer1 is already
        /// enabled by the designer setup.
        /// </summary>
        public WiFi_HT(Control c, IWiFi l)
        {
            InitializeComponent();

            Parent = c;

            WiFiPortal              = l;
        }
        public void Hibernate()
        {
            // A new delegate over the same method and instance compares equal to the one given to
            // Attach in Restore.
            WiFiPortal.Detach(new WiFiDataHandler(NewWiFiData));

            // Collapses the control to zero size and disables it while another screen is active.
            Dock                    = DockStyle.None;
            Width                   = 0;
            Height                  = 0;
            Visible                 = false;
            Enabled                 = false;
        }
        /// <summary>
        /// The portal is set to mode, frequency and single-MAC parameters before the handler is
        /// attached and before the control is shown.
        /// </summary>
        public void Restore()
        {
            WiFiPortal.SetMode(LANRALOR.SINGLE_MAC_MODE);
            // Settings.SingleFrequency is the value that ProcessFrequencyPress stores before it
            // raises Return.
            WiFiPortal.SetFrequency(Settings.SingleFrequency);
            WiFiPortal.SetSingleMacParms(Settings.SingleMAC, SingleParms.FLAG_MULTIPATH);
            WiFiPortal.Attach(new WiFiDataHandler(NewWiFiData));

            Dock    = DockStyle.Fill;
            Visible = true;
            Enabled = true;

            // Blocks the calling thread for 1.5 seconds before Restore returns.
            Thread.Sleep(1500);
        }

        /// <summary>
        /// HT screen return event. Rises when a button or a frequency has been pressed.
        /// </summary>
        public event ReturnEventHandler Return;
        /// <summary>
        /// Raises Return with this control as sender and the state of the screen to show next.
        /// </summary>
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        #endregion
        private void NewWiFiData(object sender, WiFiData wd)
        {
        }

        #region Private Functions
        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        /// <summary>
        /// Takes a frequency index from a menu's Return event and passes it on to
        /// ProcessFrequencyPress.
        /// </summary>
        private void cm_Return(object sender, ReturnEventArgs e)
        {
            ProcessFrequencyPress(e.Mode);
        }
        private void ProcessButtonPress(int index)
        {
            // The key is CurrentPage * 100 + index. On page 0 only buttons 3 (BACK) and 4 (MAIN)
            // have cases, so the blank buttons 0 to 2 do nothing. Before any page loads, the key
            // is negative and matches no case.
            int key = CurrentPage * 100 + index;

            switch (key)
            {
                case 3:
                    OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_MAC));
                    break;

                case 4:
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    break;
            }
        }
        private void ProcessFrequencyPress(int index)
        {
            // The index must lie within Settings.Frequencies. The chosen entry becomes the
            // frequency that Restore uses.
            Settings.SingleFrequency = Settings.Frequencies[index];

            OnReturn(new ReturnEventArgs(State.WIFI_SINGLE_FREQUENCY));
        }
        /// <summary>
        /// Writes the five captions of row page into the menu buttons and records the page so that
        /// presses can be decoded.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i <= 4; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            CurrentPage = page;
        }
        void WiFi_HT_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            // The list takes 5 to 80 percent of the width and the menu 83 to 98 percent. For a 649
            // by 462 control, the menu sits at 538 and is 97 wide, the list sits at 32 and is 486
            // wide, and both are 402 high.
            bm.Left                 =  83 * Width / 100;
            bm.Top                  = 30;
            bm.Width                = 15 * Width / 100;
            bm.Height               = Height - 60;

            lbHT.Left               =   5 * Width / 100;
            lbHT.Top                = 30;
            lbHT.Width              =  75 * Width / 100;
            lbHT.Height             = Height - 60;
        }

        /// <summary>
        /// Sets the captions, leaving buttons 0 to 2 blank, builds the menu at a starting position
        /// and hooks its presses. WiFi_HT_Resize later replaces that position.
        /// </summary>
        private void WiFi_HT_Load(object sender, EventArgs e)
        {
            PageText[0, 0]          = "";
            PageText[0, 1]          = "";
            PageText[0, 2]          = "";
            PageText[0, 3]          = "BACK";
            PageText[0, 4]          = "MAIN";

            bm                      = new ButtonMenu(this);
            bm.Left                 =  86 * Width / 100;
            bm.Top                  = 10;
            bm.Width                = 13 * Width / 100;
            bm.Height               = Height - 20;
            bm.AddButtons(5);
            bm.BorderColor          = Color.Khaki;
            bm.ForeColor            = Color.Khaki;

            // Moves CurrentPage from PAGE_NONE to 0 before presses can arrive through bm_Return,
            // which is hooked below.
            LoadButtons(PAGE_MAIN);

            bm.Return               += new ReturnEventHandler(bm_Return);
        }

        /// <summary>
        /// Clears the whole list and refills it in a fixed order: four capability groups, then the
        /// beamforming groups, then the HT information groups. Each group adds either its lines or
        /// a single "(No Data Available)" line, based on the HTData validity flags as they stand at
        /// that moment.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            lbHT.Items.Clear();

            lbHT.Items.Add("802.11n HT Capabilities");
            lbHT.Items.Add("");
            LoadHtCaps1();
            LoadHtCaps2();
            LoadHtCaps3();
            LoadHtCaps4();


            lbHT.Items.Add("");
            lbHT.Items.Add("802.11n Beamforming");
            lbHT.Items.Add("");
            LoadXmitBF1();
            LoadXmitBF2();
            LoadXmitBF3();
            LoadASC();

            lbHT.Items.Add("");
            lbHT.Items.Add("802.11n HT Information");
            lbHT.Items.Add("");
            LoadInfo1();
            LoadInfo2();
            LoadInfo3();
        }
        /// <summary>
        /// Adds seven lines of basic capability flags, turning each boolean into a word pair. The
        /// SM power save text comes from HTData.GetSMPowerSaveText.
        /// </summary>
        private void LoadHtCaps1()
        {
            String S                = "";

            if (HTData.ValidCapFlag)
            {
                if (HT_Cap.LDPC_Coding_Capability)
                {
                    S               = "SUPPORTED";
                }
                else
                {
                    S               = "NOT SUPPORTED";
                }

                // Each Add appends to the end of the list, so the order of the calls is the order
                // shown on screen.
                lbHT.Items.Add("LPDC Coding Caps = " + S);

                if (HT_Cap.Supported_Channel_Width_Set)
                {
                    S               = "20 MHz,40MHz";
                }
                else
                {
                    S               = "20 MHz only";
                }

                lbHT.Items.Add("Channel Widths = " + S);

                S                   = HTData.GetSMPowerSaveText();

                lbHT.Items.Add("SM Power Save = " + S);

                if (HT_Cap.Greenfield)
                {
                    S               = "YES";
                }
                else
                {
                    S               = "NO";
                }

                lbHT.Items.Add("Greenfield Support = " + S);

                if (HT_Cap.ShortGI_20MHz)
                {
                    S               = "YES";
                }
                else
                {
                    S               = "NO";
                }

                lbHT.Items.Add("Short GI 20 MHz = " + S);

                if (HT_Cap.ShortGI_40MHz)
                {
                    S               = "YES";
                }
                else
                {
                    S               = "NO";
                }

                lbHT.Items.Add("Short GI 40 MHz = " + S);

                if (HT_Cap.HT_Delayed_Block_Ack)
                {
                    S               = "SUPPORTED";
                }
                else
                {
                    S               = "NOT SUPPORTED";
                }

                lbHT.Items.Add("HT Delayed Block Ack = " + S);
            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Adds seven lines covering STBC, the maximum A-MSDU length, DSSS/CCK in 40 MHz, 40 MHz
        /// intolerance, PSMP and L-SIG TXOP. Numeric fields are shown through ToString, and the Rx
        /// STBC text comes from HTData.
        /// </summary>
        private void LoadHtCaps2()
        {
            

            if (HTData.ValidCapFlag)
            {
              String S;

                if (HT_Cap.TxSTBC)
                {
                    S               = "YES";
                }
                else
                {
                    S               = "NO";
                }

                lbHT.Items.Add("Tx STBC Support = " + S);

                S                   = HTData.GetRxSTBCText();

                lbHT.Items.Add("Rx STBC Support = " + S);

                S                   = HT_Cap.Max_A_MSDU_Len.ToString();

                lbHT.Items.Add("Max A-MSDU Length = " + S);

                if (HT_Cap.DSSS_CCK_Mode_In_40MHz)
                {
                    S               = "USED/ALLOWED";
                }
                else
                {
                    S               = "NOT USED/NOT ALLOWED";
                }


                lbHT.Items.Add("DSSS/CCK 40 MHz = " + S);

                S                   = HT_Cap.FortyMHz_Intolerant.ToString();

                lbHT.Items.Add("40 MHz Intolerant = " + S);

                if (HT_Cap.PSMP_Support)
                {
                    S               = "Yes";
                }
                else
                {
                    S               = "No";
                }

                lbHT.Items.Add("PSMP Support = " + S);

                if (HT_Cap.L_SIG_TXOP_Protection_Support)
                {
                    S               = "Supported";
                }
                else
                {
                    S               = "Not Supported";
                }


                lbHT.Items.Add("L-SIG TXOP Protect = " + S);
            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Adds a heading line first, whatever the flag. It then adds either the A-MPDU, MPDU
        /// spacing, data rate, spatial stream and PCO lines or the no-data line.
        /// </summary>
        private void LoadHtCaps3()
        {
            lbHT.Items.Add("802.11n HT Capabilities");

            if (HTData.ValidCapFlag)
            {
                String S    = HT_Cap.Max_Rx_A_MPDU_Factor.ToString();

                lbHT.Items.Add("Max Rx A-MPDU Factor = " + S);

                S           = HT_Cap.Min_MPDU_Start_Spacing.ToString();

                lbHT.Items.Add("Min MPDU Start Spacing = " + S);

                S           = HT_Cap.HighestSupportedDataRate.ToString();

                lbHT.Items.Add("Highest Data Rates = " + S);

                S           = HT_Cap.TxMaxSpatialStreams.ToString();

                lbHT.Items.Add("Tx Max Spatial Streams = " + S);

                if (HT_Cap.Tx_Unequal_Modulation)
                {
                    S       = "Supported";
                }
                else
                {
                    S       = "Not Supported";
                }

                lbHT.Items.Add("Tx Unequal Mods = " +  S);

                if (HT_Cap.PCO)
                {
                    S       = "Supported";
                }
                else
                {
                    S       = "Not Supported";
                }

                lbHT.Items.Add("PCO = " + S);

                S           = HTData.GetPCOTransitionTimeText();

                lbHT.Items.Add("PCO Transition Time = " + S);
            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Adds a heading line, then the MCS feedback text from HTData and the +HTC and RD
        /// responder flags.
        /// </summary>
        private void LoadHtCaps4()
        {

            lbHT.Items.Add("802.11n HT Capabilities");

            if (HTData.ValidCapFlag)
            {
               String S    = HTData.GetMCSFeedbackText();

                lbHT.Items.Add("MCS Feedback = " + S);

                if (HT_Cap.HTC_Support)
                {
                    S       = "Supported";
                }
                else
                {
                    S       = "Not Supported";
                }

                lbHT.Items.Add("+HTC = " + S);

                if (HT_Cap.RD_Responder)
                {
                    S       = "Supported";
                }
                else
                {
                    S       = "Not Supported";
                }

                lbHT.Items.Add("RD Responder = " + S);
            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// The implicit beamforming flags go through SupportString. The calibration text comes from
        /// HTData.GetCalibrateText.
        /// </summary>
        private void LoadXmitBF1()
        {
            if (HTData.ValidCapFlag)
            {
                String S    = SupportString(HT_Cap.TBC_ITR);

                lbHT.Items.Add("Implicit TxBF Recieve = " + S);

                S           = SupportString(HT_Cap.TBC_RSS);

                lbHT.Items.Add("Receive Stagger Sounding = " + S);

                S           = SupportString(HT_Cap.TBC_TSS);

                lbHT.Items.Add("Xmit Stagger Sounding = " + S);

                S           = SupportString(HT_Cap.TBC_RN);

                lbHT.Items.Add("Receive NDP = " + S);

                S           = SupportString(HT_Cap.TBC_TN);

                lbHT.Items.Add("Xmit NDP = " + S);

                S           = SupportString(HT_Cap.TBC_IT);

                lbHT.Items.Add("Implicit TxBF = " + S);

                S           = HTData.GetCalibrateText();
                
                lbHT.Items.Add("Calibration = " + S);
            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// The first three flags go through SupportString. The three feedback fields are turned
        /// into text by HTData.GetFeedbackText, and the grouping text comes from
        /// HTData.MinimalGroupingText.
        /// </summary>
        private void LoadXmitBF2()
        {
            if (HTData.ValidCapFlag)
            {
               String S     = SupportString(HT_Cap.TBC_ECT);

                lbHT.Items.Add("Explicit CSI TxBF = " + S);

                S           = SupportString(HT_Cap.TBC_ENBFMC);

                lbHT.Items.Add("Exp NonComp Feedbk Mtrx = " + S);

                S           = SupportString(HT_Cap.TBC_ECBFMC);

                lbHT.Items.Add("Exp Comp Feedbk Mtrx = " + S);

                S           = HTData.GetFeedbackText(HT_Cap.TBC_ETCF);

                lbHT.Items.Add("Explicit TxBF CSI Feedbck = " + S);

                S           = HTData.GetFeedbackText(HT_Cap.TBC_ENBFM);

                lbHT.Items.Add("Explicit NC Fdbck Mtrx = " + S);

                S           = HTData.GetFeedbackText(HT_Cap.TBC_ECBFM);

                lbHT.Items.Add("Explicit Comp Fdbck Mtrx = " + S);

                S           = HTData.MinimalGroupingText();
                
                lbHT.Items.Add("Minimal Grouping = " + S);

            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        private void LoadXmitBF3()
        {
            if (HTData.ValidCapFlag)
            {
                // Each field is shown one higher than its stored value. A stored 0 displays as 1
                // and a stored 3 as 4.
                String S    = (HT_Cap.TBC_CSI_NBAS + 1).ToString();

                lbHT.Items.Add("CSI Num Ant Supported = " + S);

                S           = (HT_Cap.TBC_NBFM_NBAS + 1).ToString();

                lbHT.Items.Add("NC Fdbck Mtrx Ant Sup = " + S);

                S           = (HT_Cap.TBC_CBFM_NBAS + 1).ToString();

                lbHT.Items.Add("Comp Fdbck Mtrx Ant Sup = " + S);

                S           = (HT_Cap.TBC_CSI_Max_Rows + 1).ToString();

                lbHT.Items.Add("CSI Max Rows = " + S);

                S           = (HT_Cap.TBC_CEC + 1).ToString();
                
                lbHT.Items.Add("Space/Time Streams = " + S);

            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Adds seven antenna selection flags, each shown through SupportString.
        /// </summary>
        private void LoadASC()
        {
            if (HTData.ValidCapFlag)
            {
                String S    = SupportString(HT_Cap.Antenna_Selection);

                lbHT.Items.Add("Ant Select = " + S);

                S           = SupportString(HT_Cap.TACBO_Explicit_CSI_Feedback);

                lbHT.Items.Add("Exp CSI Fdbck Tx Asel = " + S);

                S           = SupportString(HT_Cap.TACBO_Antenna_Indices_Feedback);

                lbHT.Items.Add("Ant Ind Fdbck Tx Asel = " + S);

                S           = SupportString(HT_Cap.Explicit_CSI_Feedback);

                lbHT.Items.Add("Exp CSI Fdbck = " + S);

                S           = SupportString(HT_Cap.Antenna_Indices_Feedback);

                lbHT.Items.Add("Ant Ind Fdbck = " + S);

                S           = SupportString(HT_Cap.Rx_ASEL);

                lbHT.Items.Add("Rx ASEL = " + S);

                S           = SupportString(HT_Cap.Xmit_Sounding_PPDU);

                lbHT.Items.Add("Xmit Sndng PPDU's = " + S);

            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }

        /// <summary>
        /// Adds the primary channel, the secondary offset text from HTData, channel width, RIFS,
        /// PSMP, service interval granularity and operating mode.
        /// </summary>
        private void LoadInfo1()
        {
            if (HTData.ValidInfoFlag)
            {
                String S    = HT_Info.PrimaryChannel.ToString();

                lbHT.Items.Add("Primary Channel = " + S);

                S           = HTData.SecondaryChannelOffsetText();

                lbHT.Items.Add("Sec Ch Off = " + S);

                // Only a stored 0 reads as 20 MHz. Any other value reads as "Any".
                if (HT_Info.StaChannelWidth == 0)
                {
                    S       = "20 MHz";
                }
                else
                {
                    S       = "Any";
                }

                lbHT.Items.Add("STA Ch Width = " + S);

                if (HT_Info.RIFS_Mode)
                {
                    S       = "Permitted";
                }
                else
                {
                    S       = "Prohibited";
                }

                lbHT.Items.Add("RIFS = " + S);

                if (HT_Info.PSMP_STAS_Only)
                {
                    S       = "True";
                }
                else
                {
                    S       = "False";
                }

                lbHT.Items.Add("PSMP STAS Only = " +S);

                S          = HT_Info.ServiceIntervalGranularity.ToString();
                
                lbHT.Items.Add("Srvc Int Gran = " +  S);

                S           = HT_Info.OperatingMode.ToString();

                lbHT.Items.Add("Operating Mode = " + S);

            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Adds seven flag lines from HT_Info, each mapped to a word pair such as Yes/No or
        /// Required/Not Required.
        /// </summary>
        private void LoadInfo2()
        {
            if (HTData.ValidInfoFlag)
            {
                String S;

                if (HT_Info.NonGreenfieldStasPresent)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("Non-Greenfield Pres = " + S);

                if (HT_Info.XmitBurstLimit)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("Xmit Burst Limit = " + S);

                if (HT_Info.OBSS_NonHT_STAS_Present)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("OBSS Non-HT STA's = " + S);

                if (HT_Info.DualBeacon)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("Dual Beacon = " + S);

                if (HT_Info.DualCTSProtection)
                {
                    S       = "Required";
                }
                else
                {
                    S       = "Not Required";
                }

                lbHT.Items.Add("Dual CTS Protect = " + S);

                if (HT_Info.SecondaryBeacon)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("Sec Beacon = " + S);

                if (HT_Info.L_SIG_TXOP_Protection_Full_Support)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("L-SIG TXOP Prot Full = " + S);
            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Adds the PCO active flag and the PCO phase, or the no-data line when the information
        /// flag is not set.
        /// </summary>
        private void LoadInfo3()
        {
            if (HTData.ValidInfoFlag)
            {
                String S;

                if (HT_Info.PCO_Active)
                {
                    S       = "Yes";
                }
                else
                {
                    S       = "No";
                }

                lbHT.Items.Add("PCO Active = " + S);

                if (HT_Info.PCO_Phase)
                {
                    S       = "40 MHz";             //Transmition at 40 MHz
                }
                else
                {
                    S       = "20 MHz";             //Transmition at 20 MHz
                }

                lbHT.Items.Add("PCO Phase = " + S);

            }
            else
            {
                lbHT.Items.Add("(No Data Available)");
            }
        }
        /// <summary>
        /// Turns a capability flag into "Supported" or "Not Supported" for the beamforming and
        /// antenna selection groups.
        /// </summary>
        private string SupportString(bool b)
        {
            if (b)
            {
                return "Supported";
            }
            else
            {
                return "Not Supported";
            }
        }
        private void WiFi_HT_Paint(object sender, PaintEventArgs e)
        {
            Graphics            g = e.Graphics;

            // Draws a khaki rounded border 5 pixels wide, inset 20 pixels from each edge. The pen
            // is disposed after each paint.
            using (Pen pen = new Pen(Color.Khaki, 5)) Toolbox.DrawRoundRect(g, pen, 20, 20, Width - 40, Height - 40, 20);
        }
        #endregion
    }
}
