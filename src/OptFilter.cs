/*
 * Shows the active filter settings as text lines beside a five-button side menu, and hands editing
 * off to other screens through the Return event. A press goes from bm_Return to
 * ProcessButtonPress. That method fills shared Settings fields for an editor, records the pending
 * kind in DataPending and DataType, and raises Return with the editor's state. When the host later
 * calls Restore, the edited value is copied from Settings.NewValue or Settings.NewString into the
 * matching setting, and the list is rebuilt. OptFilter_Load creates the menu and the list, so it
 * must run before Restore or Resize can do their work.
 */
using System;
using Evrafen;

using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    public partial class OptFilter : UserControl
    {
        #region LANRALOR Constants
        /// <summary>
        /// Values of DataType that name which setting an editor result is copied into. DT_NONE,
        /// which is 0, is the value DataType holds before any edit.
        /// </summary>
        private const int DT_NONE               = 0;
        private const int DT_DROPOFF            = 1;
        private const int DT_RSSI               = 2;
        private const int DT_SSID               = 3;

        /// <summary>
        /// Page numbers used as rows of PageText. PAGE_NONE marks that no page has been loaded yet,
        /// which makes the keys in ProcessButtonPress negative so that no case matches.
        /// </summary>
        private const int PAGE_NONE             = -1;
        private const int PAGE_MAIN             = 0;
        #endregion

        #region LANRALOR Controls
        /// <summary>
        /// Side menu built in OptFilter_Load. It stays null until then, and OptFilter_Resize checks
        /// for that null to skip layout.
        /// </summary>
        private ButtonMenu bm;
        /// <summary>
        /// Text list of the current filters, created in OptFilter_Load and filled by
        /// RestoreFilterSettings.
        /// </summary>
        ListBox FilterList;
        #endregion

        #region LANRALOR Locals
        /// <summary>
        /// Which setting the pending editor result belongs to. Restore reads it only while
        /// DataPending is true.
        /// </summary>
        private int DataType;
        /// <summary>
        /// Set when an editor screen is launched and cleared by Restore once the result is copied,
        /// so a later Restore with no edit leaves every setting as it is.
        /// </summary>
        private bool DataPending;
        #endregion

        #region New Functions and Methods
        /// <summary>
        /// Attaches the control to its host c right after the designer setup. The menu and the list
        /// are not created until the Load event.
        /// </summary>
        public OptFilter(Control c)
        {
            InitializeComponent();

            Parent                  = c;
        }
        /// <summary>
        /// Collapses the control to zero size and disables it, so it takes no space or input while
        /// another screen is active. Restore undoes each of these steps.
        /// </summary>
        public void Hibernate()
        {
            Dock                    = DockStyle.None;
            Width                   = 0;
            Height                  = 0;

            Visible                 = false;
            Enabled                 = false;
        }
        /// <summary>
        /// Shows the control filling its parent, then applies any result left by an editor screen
        /// and rebuilds the filter text.
        /// </summary>
        public void Restore()
        {
            Dock                    = DockStyle.Fill;

            Visible                 = true;
            Enabled                 = true;

            if (DataPending)
            {
                // Each cast narrows Settings.NewValue to the type of its setting: ushort for the
                // drop-off time in seconds and short for the RSSI threshold in dBm.
                switch (DataType)
                {
                    case DT_DROPOFF:
                        Settings.WiFiDropOff    = (ushort)Settings.NewValue;
                        break;

                    case DT_RSSI:
                        Settings.RssiThreshold  = (short)Settings.NewValue;
                        break;

                    case DT_SSID:
                        Settings.SsidFilter     = Settings.NewString;
                        break;
                }

                DataPending = false;
            }

            // Runs after the pending value is stored, so the list reflects the new setting. It
            // needs FilterList, which exists only after OptFilter_Load.
            RestoreFilterSettings();
        }

        /// <summary>
        /// Button captions indexed as [page, button]. Only row 0 is filled, in OptFilter_Load.
        /// </summary>
        private string[,]       PageText    = new string[50, 5];
        private int             CurrentPage = PAGE_NONE;
        /// <summary>
        /// Copies the five captions of row page into the menu buttons and records the page, so that
        /// later presses can be decoded against it.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i <= 4; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            CurrentPage                 = page;
        }

        /// <summary>
        /// Options screen return event. Rises when a button has been pressed.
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

        /// <summary>
        /// Fills the page 0 captions, builds the side menu and the filter list, and hooks their
        /// events. The positions set here are replaced whenever OptFilter_Resize runs with bm
        /// already set.
        /// </summary>
        private void OptFilter_Load(object sender, EventArgs e)
        {
            PageText[0, 0]              = "DROPOFF";
            PageText[0, 1]              = "SECURITY";
            PageText[0, 2]              = "RSSI";
            PageText[0, 3]              = "SSID";
            PageText[0, 4]              = "BACK";
            
            bm                          = new ButtonMenu(this);
            bm.Left                     = 86 * Width / 100;
            bm.Top                      = 10;
            bm.Width                    = 13 * Width / 100;
            bm.Height                   = Height - 20;
            bm.DrawColor                = Color.White;
            bm.BaseColor                = Color.Black;
            bm.BorderColor              = Color.White;
            bm.AddButtons(5);

            // Must come before bm_Return is hooked and before any press arrives, since it moves
            // CurrentPage from PAGE_NONE to 0.
            LoadButtons(0);

            bm.Return                   += new ReturnEventHandler(bm_Return);

            FilterList                  = new ListBox();

            FilterList.Parent           = this;
            FilterList.Left             = 30;
            FilterList.Top              = Height * 80 / 100;
            FilterList.Width            = Width / 2;
            FilterList.Height           = Height / 2;

            FilterList.BackColor        = Color.Black;
            FilterList.ForeColor        = Color.Orange;

            FilterList.Resize           += new EventHandler(FilterList_Resize);
            return;
        }
        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        private void ProcessButtonPress(int index)
        {
            // On page 0 this gives keys 0 to 4, one per button. Other pages would start at
            // multiples of 100.
            int i = CurrentPage * 100 + index;

            switch (i)
            {
                case 0:
                    // The index points at the matching row of the list built below. Row 0 is
                    // "Never" and row k is 135 - 15k seconds. For example, 120 seconds gives 9 - 8
                    // = 1, the "120" row, and 15 seconds gives 8, the last row. A stored 0 means
                    // never drop.
                    if (Settings.WiFiDropOff == 0)
                    {
                        Settings.Range.EntryIndex   = 0;
                    }
                    else
                    {
                        Settings.Range.EntryIndex   = 9 - (Settings.WiFiDropOff / 15);
                    }
                 
                    Settings.Range.Units            = "sec";
                    Settings.Range.Title            = "Drop Inactive ID After";
                    
                    Settings.Range.Entry.Clear();
                    Settings.Range.Entry.Add("Never");
                    Settings.Range.Entry.Add("120");
                    Settings.Range.Entry.Add("105");
                    Settings.Range.Entry.Add("90");
                    Settings.Range.Entry.Add("75");
                    Settings.Range.Entry.Add("60");
                    Settings.Range.Entry.Add("45");
                    Settings.Range.Entry.Add("30");
                    Settings.Range.Entry.Add("15");

                // The chosen value is applied on the next Restore. Both list editors use the range
                // entry screen.
                DataPending                     = true;
                DataType                        = DT_DROPOFF;

                OnReturn(new ReturnEventArgs(State.RANGE_ENTRY));
                break;

                case 1:
                    OnReturn(new ReturnEventArgs(State.SECURITY_LISTS));
                    break;

                case 2:
                    // Rows step down by 5 dBm from -30, so the index is (-30 - threshold) / 5. A
                    // threshold of -70 gives 40 / 5 = 8, which is the "-70" row.
                    Settings.Range.EntryIndex   = (-30 - Settings.RssiThreshold) / 5;

                    Settings.Range.Units        = "dBm";
                    Settings.Range.Title        = "Rssi must be >";

                Settings.Range.Entry.Clear();
                Settings.Range.Entry.Add("-30");
                Settings.Range.Entry.Add("-35");
                Settings.Range.Entry.Add("-40");
                Settings.Range.Entry.Add("-45");
                Settings.Range.Entry.Add("-50");
                Settings.Range.Entry.Add("-55");
                Settings.Range.Entry.Add("-60");
                Settings.Range.Entry.Add("-65");
                Settings.Range.Entry.Add("-70");
                Settings.Range.Entry.Add("-75");
                Settings.Range.Entry.Add("-80");
                Settings.Range.Entry.Add("-85");
                Settings.Range.Entry.Add("-90");
                Settings.Range.Entry.Add("-95");
                Settings.Range.Entry.Add("-100");
                Settings.Range.Entry.Add("-105");
                Settings.Range.Entry.Add("-110");
                Settings.Range.Entry.Add("-115");
                Settings.Range.Entry.Add("-120");

                DataPending                 = true;
                DataType                    = DT_RSSI;

                OnReturn(new ReturnEventArgs(State.RANGE_ENTRY));
                break;

                case 3:
                    // The SSID editor gets a title and starts from the current filter text. Its
                    // result comes back through Settings.NewString, which Restore copies.
                    Settings.Title              = "Only Display SSID =";
                    Settings.InitString         = Settings.SsidFilter;
                
                DataPending                 = true;
                DataType                    = DT_SSID;
                
                OnReturn(new ReturnEventArgs(State.TEXT_ENTRY));
                break;

                case 4:
                    // BACK returns to whatever state Settings.LastMacState holds, rather than to a
                    // fixed screen.
                    OnReturn(new ReturnEventArgs(State.LastMacState));
                    break;
            }
        }
        /// <summary>
        /// Fits the font of a RadioButton control to its size.
        /// </summary>
        private void RadioButton_Resize(object sender, EventArgs e)
        {
            RadioButton             r = (RadioButton)sender;

            r.Font                  = Toolbox.MaxFont(8, 72, r.Size, "SEMICOLON   ", r.Font);
        }

        private void SaveFilterSettings()
        {
        }
        /// <summary>
        /// Rebuilds the list from the current Settings, with each shown filter followed by a blank
        /// line. The drop-off line appears only when the value is above zero. The security line
        /// appears only for values 1 and 2; other nonzero values add just the blank line. The SSID
        /// line appears only when the filter is not empty, and the RSSI line appears every time.
        /// </summary>
        private void RestoreFilterSettings()
        {
            FilterList.Items.Clear();

            if (Settings.WiFiDropOff > 0)
            {
                FilterList.Items.Add("Item will drop from list after " + Settings.WiFiDropOff + " seconds of inactivity");
                FilterList.Items.Add("");
            }

            if (Settings.SecurityFilter != 0)
            {
                switch (Settings.SecurityFilter)
                {
                    case 1:
                        FilterList.Items.Add("Only items in authorized list will display.");
                        break;

                    case 2:
                        FilterList.Items.Add("Only items not in authorized list will display.");
                        break;
                }

                FilterList.Items.Add("");
            }

            FilterList.Items.Add("Only items with an RSSI > " + Settings.RssiThreshold + " dBm will display.");
            FilterList.Items.Add("");

            if (Settings.SsidFilter != "")
            {
                FilterList.Items.Add("Only items with an SSID = " + Settings.SsidFilter + " will display.");
                FilterList.Items.Add("");
            }
            
            FilterList.Items.Add("");
        }

        private void FilterList_Resize(object sender, EventArgs e)
        {
            ListBox L                   = (ListBox)sender;

            // Passes the bounds 8 and 18, the list size and a 27-character sample line to
            // Toolbox.MaxFont, and uses the returned font each time the list is resized.
            L.Font                  = Toolbox.MaxFont(8, 18, L.Size, "XXXXXXXXXXXXXXXXXXXXXXXXXXX", L.Font);
        }
        private void OptFilter_Paint(object sender, PaintEventArgs e)
        {
            Graphics    G               = e.Graphics;

            // Draws a white rounded border 5 pixels wide, inset 20 pixels from each edge. The
            // using block disposes the pen after each paint.
            using (Pen pen = new Pen(Color.White, 5)) Toolbox.DrawRoundRect(G, pen, 20, 20, Width - 40, Height - 40, 20);
        }

        private void OptFilter_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;


            // Places the menu in a band 15 percent of the width wide, starting at 83 percent, with
            // a 25 pixel margin at top and bottom.
            bm.Left                 =  83 * Width / 100;
            bm.Top                  = 25;
            bm.Width                = 15 * Width / 100;
            bm.Height               = Height - 50;

            // The title and the list share the area left of the menu inside a 30 pixel margin. For
            // a 943 by 556 control, R is 782 - 30 = 752, W is 722 and H is 496. The title is
            // therefore 62 high, and the list starts at 102 and is 424 high.
            int                 L               = 30;
            int                 R               = 83 * Width / 100 - 30;
            int                 T               = 30;
            int                 B               = Height - 30;
            
            int                 W               = R - L;
            int                 H               = B - T;
            int                 H1              = H / 8;

            Title.Left              = L;
            Title.Top               = T;
            Title.Height            = H1;
            Title.Width             = W;

            // The list starts 10 pixels below the title and runs down to the bottom margin B.
            T                       = Title.Bottom + 10;

            FilterList.Left         = L;
            FilterList.Top          = T;
            FilterList.Width        = W;
            FilterList.Height       = B - T;
        }
    }
}
