/*
 * Shows a full-screen panel for choosing between WiFi and spectrum data, and sends the user on to
 * field-selection screens. Load builds a five-button side menu, and each press becomes a
 * page-and-index key that is raised to the parent through Return as a new State. Restore reloads
 * the radio selection from PostProcess, and only the BACK press writes it back and saves it to the
 * registry. Resize lays out the title and the two radio buttons in the left 83% of the control,
 * and their own resize handlers refit the fonts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
    public partial class PpDataType : UserControl
    {
        /// <summary>
        /// Page numbers feed the key in ProcessButtonPress; PAGE_NONE marks that no captions have
        /// been loaded yet.
        /// </summary>
        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private const int PAGE_OPTIONS = 1;
        private const int BUTTONS_PER_PAGE = 5;

        // Declare an event delegate, EventHandler, with return arg int
        public event ReturnEventHandler Return;

        /// <summary>
        /// Raises Return to hand the next State to whichever control hosts this panel.
        /// </summary>
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        public PpDataType(Control c)
        {
            InitializeComponent();
            this.Parent = c;
        }

        /// <summary>
        /// Hibernate and Restore work as a pair. Hibernate undocks the panel, shrinks it to zero
        /// size, hides it and disables it. Restore docks it to fill its parent again instead of
        /// restoring a width and height.
        /// </summary>
        public void Hibernate()
        {
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore()
        {
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            // Runs after the panel is made visible, so the radio buttons show the stored
            // PostProcess.DataType each time the panel comes back.
            RestoreFieldSettings();
        }

        /// <summary>
        /// Holds the button captions by page and button index; Fields_Load fills in only page 0.
        /// </summary>
        private string[,] PageText = new string[50, 5];
        private int CurrentPage = PAGE_NONE; 
        
        /// <summary>
        /// Pushes the five captions of one page into the menu and records that page, so later
        /// presses are read against it.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i < BUTTONS_PER_PAGE; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            CurrentPage = page;
        }

        private void Fields_Load(object sender, EventArgs e)
        {
            PageText[0, 0] = "GPS";
            PageText[0, 1] = "SPECTRUM";
            PageText[0, 2] = "WIFI";
            PageText[0, 3] = "RTC";
            PageText[0, 4] = "BACK";
                
            // The menu is created here rather than in InitializeComponent, and Fields_Resize
            // returns early until this has run. These first bounds are replaced when Fields_Resize
            // next runs.
            bm = new ButtonMenu(this);
            bm.Left = 86 * Width / 100;
            bm.Top = 10;
            bm.Width = 13 * Width / 100;
            bm.Height = Height - 20;
            bm.DrawColor = Color.White;
            bm.BaseColor = Color.Black;
            bm.BorderColor = Color.White;
            bm.AddButtons(BUTTONS_PER_PAGE);
            // Captions are loaded and CurrentPage is set before the Return handler is attached, so
            // a press never sees PAGE_NONE.
            LoadButtons(PAGE_MAIN);
            bm.Return += new ReturnEventHandler(bm_Return);
        }

        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        
        private void ProcessButtonPress(int index)
        {
            // CurrentPage distinguishes button meanings on each page
            // index is the button on a given page.
            int key = CurrentPage * 100 + index;

            // On the main page the key equals the button index; for example, page 0 button 2 gives
            // 2, which is WIFI. A press on page 1 would give 100 plus the index and match no case.
            switch (key)
            {
                case 0:
                    OnReturn(new ReturnEventArgs(State.PP_GPS_FIELDS));  // GPS
                    break;

                case 1:
                    OnReturn(new ReturnEventArgs(State.PP_SPECTRUM_FIELDS));  // SPECTRUM
                    break;
        
                case 2:
                    OnReturn(new ReturnEventArgs(State.PP_WIFI_FIELDS));  // WIFI
                    break;

                case 3:
                    OnReturn(new ReturnEventArgs(State.PP_OTHER_FIELDS));  // RTC
                    break;
                
                // Only BACK stores the radio choice; the other four buttons leave with
                // PostProcess.DataType unchanged.
                case 4:
                    SaveFieldSettings();
                    OnReturn(new ReturnEventArgs(State.DATA_PROCESS));  // BACK
                    break;
            }
        }

        private void Fields_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            const int WHITE_SPACE = 30;          // approx 30 pixels all around
            const int CTL_AREA_END_X = 83;       // the control area at right starts at 83%

            // Worked example at the designer size of 1002 by 600: the menu starts at x 831, is 150
            // wide, and runs from y 25 for 550 pixels.
            bm.Left = CTL_AREA_END_X * Width / 100;
            bm.Top = WHITE_SPACE - 5;
            bm.Width = 15 * Width / 100;
            bm.Height = Height - 50;

            const int SPACE = 5;

            // Same example: FullXSize is 801 and FullYSize is 570, which leaves a 771 by 540 area
            // after the 30-pixel origin. Each radio button is then 380 by 270 at y 135, with WiFi
            // at x 30 and Spectrum at x 420, and the title is 771 wide and 67 high.
            int FullXSize = CTL_AREA_END_X * Width / 100 - WHITE_SPACE;
            int FullYSize = Height - WHITE_SPACE;
            int FullXOrigin = WHITE_SPACE;
            int FullYOrigin = WHITE_SPACE;

            int AvailXSize = FullXSize - FullXOrigin;
            int AvailYSize = FullYSize - FullYOrigin;

            int ButtonYSize = AvailYSize / 2;
            int ButtonYSpacing = AvailYSize / 8;

            int ButtonXSize = AvailXSize / 2 - SPACE;
            int ButtonXSpacing = AvailXSize / 2;

            int ButtonYoriginLev = (FullYSize - FullYOrigin) / 2 - ButtonYSize / 2;

            int ButtonXoriginCol1 = FullXOrigin;
            int ButtonXoriginCol2 = FullXOrigin + AvailXSize / 2;

            Title.Left = FullXOrigin;
            Title.Top = FullYOrigin;
            Title.Height = ButtonYSpacing;
            Title.Width = AvailXSize;

            WiFi.Left = ButtonXoriginCol1;
            WiFi.Top = ButtonYoriginLev;
            WiFi.Width = ButtonXSize;
            WiFi.Height = ButtonYSize;

            Spectrum.Left = ButtonXoriginCol2 + SPACE;
            Spectrum.Top = ButtonYoriginLev;
            Spectrum.Width = ButtonXSize;
            Spectrum.Height = ButtonYSize;
        }

        private void Fields_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Draws a white rounded border inset 20 pixels on every side.
            using (Pen pen = new Pen(Color.White, 5))
                Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, Width - 40, Height - 40, 20);
        }

        /// <summary>
        /// If neither radio button is checked, the stored type stays as it was, but it is still
        /// saved.
        /// </summary>
        private void SaveFieldSettings()
        {
            if (WiFi.Checked)
            {
                PostProcess.DataType = PostProcess.DT_WIFI;
            }
            else if (Spectrum.Checked)
            {
                PostProcess.DataType = PostProcess.DT_SPECTRUM;
            }

            PostProcess.SaveToRegistry();
        }

        private void RestoreFieldSettings()
        {
            // Any value other than DT_SPECTRUM or DT_WIFI leaves the buttons as they were; WiFi
            // starts checked.
            if (PostProcess.DataType == PostProcess.DT_SPECTRUM)
                Spectrum.Checked = true;
            else if (PostProcess.DataType == PostProcess.DT_WIFI)
                WiFi.Checked = true;

        }

        private void b_Resize(object sender, EventArgs e)
        {
            RadioButton b = (RadioButton)sender;
            // Both buttons fit their font against one fixed sample string rather than their own
            // Text, so the two are sized from the same text.
            b.Font = Evrafen.Toolbox.MaxFont(8, 72, b.Size, "SPECTRUM DATA ", b.Font);
        }

        private void Title_Resize(object sender, EventArgs e)
        {
            Label b = (Label)sender;
            // The title fits its font to its own text at its current size.
            b.Font = Evrafen.Toolbox.MaxFont(8, 72, b.Size, b.Text, b.Font);
        }
        
}

}
