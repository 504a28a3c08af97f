/*
 * Shows a grid of 24 toggle-button check boxes, labelled 36 through 165, and copies their states
 * to and from FlStorage.SK, using each channel number as the array index. Restore docks and shows
 * the control, then loads the check states from FlStorage.SK; Hibernate shrinks it to nothing
 * without saving anything. On Load a ButtonMenu with four buttons is built, and only the fourth is
 * labelled BACK. Pressing BACK writes the checks to FlStorage, saves them to the registry, then
 * raises Return with mode -2. The Resize handler lays the grid out in five rows of six cells to
 * the left of the menu strip, and Resize does nothing until Load has created the menu.
 */
using Evrafen;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    public partial class FlAhChannels : UserControl
    {
        #region Page Constants
        /// <summary>
        /// PAGE_NONE marks that no page has been loaded yet; LoadButtons replaces it, and
        /// ProcessButtonPress uses the page value as the hundreds part of its key.
        /// </summary>
        const int PAGE_NONE = -1;
        const int PAGE_MAIN = 0;
        const int PAGE_OPTIONS = 1;

        /// <summary>
        /// This one value sets how many buttons AddButtons creates and how many PageText columns
        /// LoadButtons reads, so it must stay at or below the five columns of PageText.
        /// </summary>
        const int BUTTONS_PER_PAGE = 4;

        #endregion

        #region Local Variables
        /// <summary>
        /// Stays null until FlAhChannels_Load runs; FlAhChannels_Resize checks for null so it can
        /// run safely before that.
        /// </summary>
        ButtonMenu bm = null;

        // Set up a single paging variable
        // 0 = menu buttons, 1=select test options
        private int CurrentPage = PAGE_NONE;

        // Array of 50 pages of 5 buttons
        private string[,] PageText = new string[50, 5];
        #endregion

        // This indicates the user has made his selection and is returning to the
        //  main menu.
        public event ReturnEventHandler Return;

        /// <summary>
        /// ProcessButtonPress calls this only after SaveFieldSettings, so any Return listener sees
        /// FlStorage already updated and written to the registry.
        /// </summary>
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
            return;
        }


        #region User Interface
        /// <summary>
        /// The check boxes only exist after InitializeComponent, so the CheckedChanged hook has to
        /// come after it. Only direct children are walked, which covers every check box here
        /// because the designer adds each one straight to Controls. Setting Parent places this
        /// control inside c.
        /// </summary>
        public FlAhChannels(Control c)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            foreach (Control x in Controls)
            {
                if (x is CheckBox) ((CheckBox)x).CheckedChanged += Toolbox.ShowChecked(Color.FromArgb(128, 64, 0));
            }

            this.Parent = c;

            return;
        }
        /// <summary>
        /// Nothing is saved here, so toggles made since the last BACK live only in the check boxes,
        /// and the next Restore overwrites them from FlStorage.SK.
        /// </summary>
        public void Hibernate()
        {
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;

            return;

        }
        /// <summary>
        /// RestoreFieldSettings runs after the control is shown and enabled, so the check states
        /// always come from FlStorage.SK and not from whatever was left on screen.
        /// </summary>
        public void Restore()
        {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;

            RestoreFieldSettings();

            return;

        }

        // This procedure loads button text arrays for each menu.
        private void LoadButtons(int page)
        {
            // Needs bm to exist, so it can only run after Load. page must be a valid PageText row
            // from 0 to 49; PAGE_NONE (-1) would throw IndexOutOfRangeException.
            int i = 0;
            for (i = 0; i<BUTTONS_PER_PAGE; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            // CurrentPage is set after the button texts are changed; ProcessButtonPress reads it
            // to decode the next press.
            CurrentPage = page;
        }

        private void FlAhChannels_Load(object sender, EventArgs e)
        {
            // The first three buttons get empty text and have no case in ProcessButtonPress, so
            // pressing them does nothing.
            PageText[PAGE_MAIN, 0] = "";
            PageText[PAGE_MAIN, 1] = "";
            PageText[PAGE_MAIN, 2] = "";
            PageText[PAGE_MAIN, 3] = "BACK";

            bm = new ButtonMenu(this);
            // Put it at the top right of the screen
            bm.Left = this.Width * 86 / 100;
            // Worked example: at the designer width of 1002 this gives Left = 86172 / 100 = 861
            // and Width = 13026 / 100 = 130, while the Resize figures give 831 and 150.
            bm.Top = 10;
            // FlAhChannels_Resize sets the menu position and size again with different figures (83
            // and 15 percent). Whichever handler runs last decides where the menu sits.
            bm.Width = this.Width * (15 - 2) / 100;
            bm.Height = this.Height - 20;
            bm.DrawColor = System.Drawing.Color.White;
            bm.BaseColor = System.Drawing.Color.Black;
            bm.BorderColor = System.Drawing.Color.White;

            // The buttons have to exist before LoadButtons, because UpdateButton addresses them by
            // index 0 to 3.
            bm.AddButtons(BUTTONS_PER_PAGE);

            LoadButtons(PAGE_MAIN);

            // The menu is subscribed only after its texts are loaded; every press then arrives at
            // bm_Return.
            bm.Return += bm_Return;
            return;
        }
        /// <summary>
        /// e.Mode carries the index of the pressed menu button, from 0 to 3.
        /// </summary>
        void bm_Return(object sender, ReturnEventArgs e)
        {
            // If the user presses any of the buttons
            ProcessButtonPress(e.Mode);

            return;
        }


        private void ProcessButtonPress(int index)
        {
            // The key packs page and button together: page 0 with button 3 gives 3, which is the
            // BACK case, and page 1 with button 2 would give 102. If CurrentPage were still -1,
            // button 3 would give -97 and fall through to default.
            int KeyID = CurrentPage * 100 + index;
            switch (KeyID)
            {
                case PAGE_MAIN * 100 + 3:
                    // Settings are saved before Return is raised so the listener never reads stale
                    // values.
                    SaveFieldSettings();
                    OnReturn(new ReturnEventArgs(-2));
                    break;

                default:
                    break;
            }
        }
        private void FlAhChannels_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            int ULeft = 0;
            int URight = 0;
            int UTop = 0;
            int UBottom = 0;

            int BLeft = 0;
            int BTop = 0;

            int BWidth = 0;
            int BHeight = 0;
            int BSpace = 0;

            // Adjust menu and button widths
            bm.Left = this.Width * 83 / 100;
            bm.Top = 25;
            bm.Width = this.Width * 15 / 100;
            bm.Height = this.Height-50;
            int TextHeight = 0;
            int TextWidth = 0;

            // using border: 30 points
            ULeft = 30;
            // The 30 pixel inset keeps controls inside the rounded border drawn 20 pixels in by
            // FlAhChannels_Paint.
            UBottom = this.Height - 30;
            URight = this.Width * 83 / 100 - 30;
            UTop = 30;

            // Worked example at 1002 x 600: URight = 831 - 30 = 801, so TextWidth = 771; UBottom =
            // 570, so TextHeight = 540 / 8 = 67 with integer division.
            TextWidth = URight - ULeft;
            TextHeight = (UBottom - UTop) / 8;

            Title.Left = ULeft;
            Title.Top = UTop;
            Title.Height = TextHeight;
            Title.Width = TextWidth;

            BLeft = ULeft;
            BTop = Title.Bottom + 10;
            // Continuing the example: BWidth = (771 - 20) / 6 = 125. With Title.Bottom = 30 + 67 =
            // 97, BTop = 107, and BHeight = (570 - 107 - 15) / 5 = 89.
            BWidth = (TextWidth - 20) / 6;
            BHeight = (UBottom - BTop - 15) / 5;
            BSpace = 5;


            //line1
            cb36.Left = BLeft;
            cb36.Top = BTop;
            cb36.Width = BWidth;
            cb36.Height = BHeight;

            cb40.Left = BLeft + (BWidth + BSpace);
            cb40.Top = BTop;
            cb40.Width = BWidth;
            cb40.Height = BHeight;

            cb44.Left = BLeft + 2 * (BWidth + BSpace);
            cb44.Top = BTop;
            cb44.Width = BWidth;
            cb44.Height = BHeight;

            cb48.Left = BLeft + 3 * (BWidth + BSpace);
            cb48.Top = BTop;
            cb48.Width = BWidth;
            cb48.Height = BHeight;

            cb52.Left = BLeft + 4 * (BWidth + BSpace);
            cb52.Top = BTop;
            cb52.Width = BWidth;
            cb52.Height = BHeight;

            cb56.Left = BLeft + 5 * (BWidth + BSpace);
            cb56.Top = BTop;
            cb56.Width = BWidth;
            cb56.Height = BHeight;

            //line2
            BTop += BHeight + BSpace;
            cb60.Left = BLeft;
            cb60.Top = BTop;
            cb60.Width = BWidth;
            cb60.Height = BHeight;

            cb64.Left = BLeft + (BWidth + BSpace);
            cb64.Top = BTop;
            cb64.Width = BWidth;
            cb64.Height = BHeight;

            cb100.Left = BLeft + 2 * (BWidth + BSpace);
            cb100.Top = BTop;
            cb100.Width = BWidth;
            cb100.Height = BHeight;

            cb104.Left = BLeft + 3 * (BWidth + BSpace);
            cb104.Top = BTop;
            cb104.Width = BWidth;
            cb104.Height = BHeight;

            cb108.Left = BLeft + 4 * (BWidth + BSpace);
            cb108.Top = BTop;
            cb108.Width = BWidth;
            cb108.Height = BHeight;

            cb112.Left = BLeft + 5 * (BWidth + BSpace);
            cb112.Top = BTop;
            cb112.Width = BWidth;
            cb112.Height = BHeight;

            //line3
            BTop += BHeight + BSpace;
            cb116.Left = BLeft;
            cb116.Top = BTop;
            cb116.Width = BWidth;
            cb116.Height = BHeight;

            cb120.Left = BLeft + (BWidth + BSpace);
            cb120.Top = BTop;
            cb120.Width = BWidth;
            cb120.Height = BHeight;

            cb124.Left = BLeft + 2 * (BWidth + BSpace);
            cb124.Top = BTop;
            cb124.Width = BWidth;
            cb124.Height = BHeight;

            cb128.Left = BLeft + 3 * (BWidth + BSpace);
            cb128.Top = BTop;
            cb128.Width = BWidth;
            cb128.Height = BHeight;

            cb132.Left = BLeft + 4 * (BWidth + BSpace);
            cb132.Top = BTop;
            cb132.Width = BWidth;
            cb132.Height = BHeight;

            cb136.Left = BLeft + 5 * (BWidth + BSpace);
            cb136.Top = BTop;
            cb136.Width = BWidth;
            cb136.Height = BHeight;

            //line4
            BTop += BHeight + BSpace;
            cb140.Left = BLeft;
            cb140.Top = BTop;
            cb140.Width = BWidth;
            cb140.Height = BHeight;

            cb149.Left = BLeft + (BWidth + BSpace);
            cb149.Top = BTop;
            cb149.Width = BWidth;
            cb149.Height = BHeight;

            cb153.Left = BLeft + 2 * (BWidth + BSpace);
            cb153.Top = BTop;
            cb153.Width = BWidth;
            cb153.Height = BHeight;

            cb157.Left = BLeft + 3 * (BWidth + BSpace);
            cb157.Top = BTop;
            cb157.Width = BWidth;
            cb157.Height = BHeight;

            cb161.Left = BLeft + 4 * (BWidth + BSpace);
            cb161.Top = BTop;
            cb161.Width = BWidth;
            cb161.Height = BHeight;

            cb165.Left = BLeft + 5 * (BWidth + BSpace);
            cb165.Top = BTop;
            cb165.Width = BWidth;
            cb165.Height = BHeight;

            //line5
            BTop += BHeight + BSpace;
            // The last row holds the three group buttons in columns 0 to 2, leaves column 3 empty,
            // and puts Select All and Clear All in columns 4 and 5.
            ULow.Left = BLeft;
            ULow.Top = BTop;
            ULow.Width = BWidth;
            ULow.Height = BHeight;

            UMid.Left = BLeft + (BWidth + BSpace);
            UMid.Top = BTop;
            UMid.Width = BWidth;
            UMid.Height = BHeight;

            UHi.Left = BLeft + 2 * (BWidth + BSpace);
            UHi.Top = BTop;
            UHi.Width = BWidth;
            UHi.Height = BHeight;
            
            btnSelectAll.Left = BLeft + 4 * (BWidth + BSpace);
            btnSelectAll.Top = BTop;
            btnSelectAll.Width = BWidth;
            btnSelectAll.Height = BHeight;

            btnClearAll.Left = BLeft + 5 * (BWidth + BSpace);
            btnClearAll.Top = BTop;
            btnClearAll.Width = BWidth;
            btnClearAll.Height = BHeight;
        }
        /// <summary>
        /// Draws a rounded border with a 5-pixel white pen, inset 20 pixels on every side; the pen
        /// is created for each paint and disposed right after drawing.
        /// </summary>
        private void FlAhChannels_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Brushes.White, 5);

            Toolbox.DrawRoundRect(g, p, 20, 20, this.Width - 40, this.Height - 40, 20);
            p.Dispose();

        }

        /// <summary>
        /// The index is the channel number, not the position in the grid, so FlStorage.SK must have
        /// at least 166 entries. The array is filled first and SaveToRegistry runs once at the end.
        /// </summary>
        private void SaveFieldSettings()
        {
            FlStorage.SK[36] = cb36.Checked;
            FlStorage.SK[40] = cb40.Checked;
            FlStorage.SK[44] = cb44.Checked;
            FlStorage.SK[48] = cb48.Checked;
            FlStorage.SK[52] = cb52.Checked;
            FlStorage.SK[56] = cb56.Checked;
            FlStorage.SK[60] = cb60.Checked;
            FlStorage.SK[64] = cb64.Checked;
            FlStorage.SK[100] = cb100.Checked;
            FlStorage.SK[104] = cb104.Checked;
            FlStorage.SK[108] = cb108.Checked;
            FlStorage.SK[112] = cb112.Checked;
            FlStorage.SK[116] = cb116.Checked;
            FlStorage.SK[120] = cb120.Checked;
            FlStorage.SK[124] = cb124.Checked;
            FlStorage.SK[128] = cb128.Checked;
            FlStorage.SK[132] = cb132.Checked;
            FlStorage.SK[136] = cb136.Checked;
            FlStorage.SK[140] = cb140.Checked;
            FlStorage.SK[149] = cb149.Checked;
            FlStorage.SK[153] = cb153.Checked;
            FlStorage.SK[157] = cb157.Checked;
            FlStorage.SK[161] = cb161.Checked;
            FlStorage.SK[165] = cb165.Checked;

            FlStorage.SaveToRegistry();
        }
        /// <summary>
        /// This mirrors SaveFieldSettings index for index. Setting Checked raises CheckedChanged
        /// only when the value changes, so the colour handler from the constructor runs only for
        /// boxes whose state differs.
        /// </summary>
        private void RestoreFieldSettings()
        {
            cb36.Checked = FlStorage.SK[36];
            cb40.Checked = FlStorage.SK[40];
            cb44.Checked = FlStorage.SK[44];
            cb48.Checked = FlStorage.SK[48];
            cb52.Checked = FlStorage.SK[52];
            cb56.Checked = FlStorage.SK[56];
            cb60.Checked = FlStorage.SK[60];
            cb64.Checked = FlStorage.SK[64];
            cb100.Checked = FlStorage.SK[100];
            cb104.Checked = FlStorage.SK[104];
            cb108.Checked = FlStorage.SK[108];
            cb112.Checked = FlStorage.SK[112];
            cb116.Checked = FlStorage.SK[116];
            cb120.Checked = FlStorage.SK[120];
            cb124.Checked = FlStorage.SK[124];
            cb128.Checked = FlStorage.SK[128];
            cb132.Checked = FlStorage.SK[132];
            cb136.Checked = FlStorage.SK[136];
            cb140.Checked = FlStorage.SK[140];
            cb149.Checked = FlStorage.SK[149];
            cb153.Checked = FlStorage.SK[153];
            cb157.Checked = FlStorage.SK[157];
            cb161.Checked = FlStorage.SK[161];
            cb165.Checked = FlStorage.SK[165];

            return;
        }
        /// <summary>
        /// All channel buttons measure against the same sample string rather than their own text,
        /// so buttons of equal size get equal fonts whether their label has two digits or three.
        /// The size is chosen by Toolbox.MaxFont within the bounds 8 and 72.
        /// </summary>
        private void b_Resize(object sender, EventArgs e)
        {
            CheckBox tb = (CheckBox)sender;
            tb.Font = Evrafen.Toolbox.MaxFont(8, 72, tb.Size, "XXXXXXXXXXXXXXX ", tb.Font);
            return;
        }



        /// <summary>
        /// Unlike the channel buttons, the title measures against its own Text, which includes the
        /// leading spaces.
        /// </summary>
        private void Title_Resize(object sender, EventArgs e)
        {
            Label tb = (Label)sender;
            tb.Font = Evrafen.Toolbox.MaxFont(8, 72, tb.Size, tb.Text, tb.Font);
            return;
        }



        /// <summary>
        /// Only the on-screen state changes here; nothing reaches FlStorage until BACK runs
        /// SaveFieldSettings.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            cb36.Checked = true;
            cb40.Checked = true;
            cb44.Checked = true;
            cb48.Checked = true;
            cb52.Checked = true;
            cb56.Checked = true;
            cb60.Checked = true;
            cb64.Checked = true;
            cb100.Checked = true;
            cb104.Checked = true;
            cb108.Checked = true;
            cb112.Checked = true;
            cb116.Checked = true;
            cb120.Checked = true;
            cb124.Checked = true;
            cb128.Checked = true;
            cb132.Checked = true;
            cb136.Checked = true;
            cb140.Checked = true;
            cb149.Checked = true;
            cb153.Checked = true;
            cb157.Checked = true;
            cb161.Checked = true;
            cb165.Checked = true;
        }

        /// <summary>
        /// Like Select All, this only clears the screen; the stored values stay as they are until
        /// BACK.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            cb36.Checked = false;
            cb40.Checked = false;
            cb44.Checked = false;
            cb48.Checked = false;
            cb52.Checked = false;
            cb56.Checked = false;
            cb60.Checked = false;
            cb64.Checked = false;
            cb100.Checked = false;
            cb104.Checked = false;
            cb108.Checked = false;
            cb112.Checked = false;
            cb116.Checked = false;
            cb120.Checked = false;
            cb124.Checked = false;
            cb128.Checked = false;
            cb132.Checked = false;
            cb136.Checked = false;
            cb140.Checked = false;
            cb149.Checked = false;
            cb153.Checked = false;
            cb157.Checked = false;
            cb161.Checked = false;
            cb165.Checked = false;
        }   
        
        /// <summary>
        /// Checks the eight boxes from 36 to 64 and leaves every other box alone, so the group
        /// buttons add to the current selection instead of replacing it.
        /// </summary>
        private void ULow_Click(object sender, EventArgs e)
        {
            cb36.Checked = true;
            cb40.Checked = true;
            cb44.Checked = true;
            cb48.Checked = true;
            cb52.Checked = true;
            cb56.Checked = true;
            cb60.Checked = true;
            cb64.Checked = true;
        }

        /// <summary>
        /// Checks the eleven boxes from 100 to 140, adding to whatever is already checked.
        /// </summary>
        private void UMid_Click(object sender, EventArgs e)
        {
            cb100.Checked = true;
            cb104.Checked = true;
            cb108.Checked = true;
            cb112.Checked = true;
            cb116.Checked = true;
            cb120.Checked = true;
            cb124.Checked = true;
            cb128.Checked = true;
            cb132.Checked = true;
            cb136.Checked = true;
            cb140.Checked = true;
        }

        /// <summary>
        /// Checks the five boxes from 149 to 165, adding to whatever is already checked.
        /// </summary>
        private void UHi_Click(object sender, EventArgs e)
        {
            cb149.Checked = true;
            cb153.Checked = true;
            cb157.Checked = true;
            cb161.Checked = true;
            cb165.Checked = true;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.cb56 = new System.Windows.Forms.CheckBox();
            this.cb60 = new System.Windows.Forms.CheckBox();
            this.cb48 = new System.Windows.Forms.CheckBox();
            this.cb100 = new System.Windows.Forms.CheckBox();
            this.cb40 = new System.Windows.Forms.CheckBox();
            this.cb36 = new System.Windows.Forms.CheckBox();
            this.cb44 = new System.Windows.Forms.CheckBox();
            this.cb104 = new System.Windows.Forms.CheckBox();
            this.cb52 = new System.Windows.Forms.CheckBox();
            this.cb108 = new System.Windows.Forms.CheckBox();
            this.cb64 = new System.Windows.Forms.CheckBox();
            this.cb112 = new System.Windows.Forms.CheckBox();
            this.cb120 = new System.Windows.Forms.CheckBox();
            this.cb116 = new System.Windows.Forms.CheckBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.cb128 = new System.Windows.Forms.CheckBox();
            this.cb124 = new System.Windows.Forms.CheckBox();
            this.cb132 = new System.Windows.Forms.CheckBox();
            this.cb136 = new System.Windows.Forms.CheckBox();
            this.cb140 = new System.Windows.Forms.CheckBox();
            this.cb149 = new System.Windows.Forms.CheckBox();
            this.cb153 = new System.Windows.Forms.CheckBox();
            this.cb157 = new System.Windows.Forms.CheckBox();
            this.cb161 = new System.Windows.Forms.CheckBox();
            this.cb165 = new System.Windows.Forms.CheckBox();
            this.ULow = new System.Windows.Forms.Button();
            this.UMid = new System.Windows.Forms.Button();
            this.UHi = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.DarkGoldenrod;
            this.Title.Location = new System.Drawing.Point(168, 32);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(669, 37);
            this.Title.TabIndex = 1;
            this.Title.Text = "                           802.11ah Channel Selection";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Title.Resize += new System.EventHandler(this.Title_Resize);
            // 
            // cb56
            // 
            this.cb56.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb56.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb56.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb56.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb56.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb56.ForeColor = System.Drawing.Color.Yellow;
            this.cb56.Location = new System.Drawing.Point(685, 88);
            this.cb56.Name = "cb56";
            this.cb56.Size = new System.Drawing.Size(119, 86);
            this.cb56.TabIndex = 24;
            this.cb56.Text = "56";
            this.cb56.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb56.UseVisualStyleBackColor = true;
            this.cb56.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb60
            // 
            this.cb60.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb60.BackColor = System.Drawing.Color.Black;
            this.cb60.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb60.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb60.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb60.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb60.ForeColor = System.Drawing.Color.Yellow;
            this.cb60.Location = new System.Drawing.Point(55, 180);
            this.cb60.Name = "cb60";
            this.cb60.Size = new System.Drawing.Size(119, 86);
            this.cb60.TabIndex = 23;
            this.cb60.Text = "60";
            this.cb60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb60.UseVisualStyleBackColor = false;
            this.cb60.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb48
            // 
            this.cb48.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb48.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb48.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb48.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb48.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb48.ForeColor = System.Drawing.Color.Yellow;
            this.cb48.Location = new System.Drawing.Point(435, 88);
            this.cb48.Name = "cb48";
            this.cb48.Size = new System.Drawing.Size(119, 86);
            this.cb48.TabIndex = 27;
            this.cb48.Text = "48";
            this.cb48.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb48.UseVisualStyleBackColor = true;
            this.cb48.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb100
            // 
            this.cb100.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb100.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb100.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb100.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb100.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb100.ForeColor = System.Drawing.Color.Orange;
            this.cb100.Location = new System.Drawing.Point(306, 181);
            this.cb100.Name = "cb100";
            this.cb100.Size = new System.Drawing.Size(119, 86);
            this.cb100.TabIndex = 28;
            this.cb100.Text = "100";
            this.cb100.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb100.UseVisualStyleBackColor = true;
            this.cb100.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb40
            // 
            this.cb40.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb40.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb40.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb40.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb40.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb40.ForeColor = System.Drawing.Color.Yellow;
            this.cb40.Location = new System.Drawing.Point(181, 88);
            this.cb40.Name = "cb40";
            this.cb40.Size = new System.Drawing.Size(119, 86);
            this.cb40.TabIndex = 29;
            this.cb40.Text = "40";
            this.cb40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb40.UseVisualStyleBackColor = true;
            this.cb40.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb36
            // 
            this.cb36.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb36.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb36.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb36.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb36.ForeColor = System.Drawing.Color.Yellow;
            this.cb36.Location = new System.Drawing.Point(55, 88);
            this.cb36.Name = "cb36";
            this.cb36.Size = new System.Drawing.Size(119, 86);
            this.cb36.TabIndex = 30;
            this.cb36.Text = "36";
            this.cb36.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb36.UseVisualStyleBackColor = true;
            this.cb36.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb44
            // 
            this.cb44.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb44.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb44.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb44.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb44.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb44.ForeColor = System.Drawing.Color.Yellow;
            this.cb44.Location = new System.Drawing.Point(306, 88);
            this.cb44.Name = "cb44";
            this.cb44.Size = new System.Drawing.Size(119, 86);
            this.cb44.TabIndex = 31;
            this.cb44.Text = "44";
            this.cb44.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb44.UseVisualStyleBackColor = true;
            this.cb44.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb104
            // 
            this.cb104.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb104.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb104.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb104.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb104.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb104.ForeColor = System.Drawing.Color.Orange;
            this.cb104.Location = new System.Drawing.Point(435, 181);
            this.cb104.Name = "cb104";
            this.cb104.Size = new System.Drawing.Size(119, 86);
            this.cb104.TabIndex = 32;
            this.cb104.Text = "104";
            this.cb104.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb104.UseVisualStyleBackColor = true;
            this.cb104.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb52
            // 
            this.cb52.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb52.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb52.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb52.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb52.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb52.ForeColor = System.Drawing.Color.Yellow;
            this.cb52.Location = new System.Drawing.Point(560, 88);
            this.cb52.Name = "cb52";
            this.cb52.Size = new System.Drawing.Size(119, 86);
            this.cb52.TabIndex = 33;
            this.cb52.Text = "52";
            this.cb52.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb52.UseVisualStyleBackColor = true;
            this.cb52.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb108
            // 
            this.cb108.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb108.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb108.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb108.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb108.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb108.ForeColor = System.Drawing.Color.Orange;
            this.cb108.Location = new System.Drawing.Point(560, 181);
            this.cb108.Name = "cb108";
            this.cb108.Size = new System.Drawing.Size(119, 86);
            this.cb108.TabIndex = 34;
            this.cb108.Text = "108";
            this.cb108.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb108.UseVisualStyleBackColor = true;
            this.cb108.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb64
            // 
            this.cb64.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb64.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb64.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb64.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb64.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb64.ForeColor = System.Drawing.Color.Yellow;
            this.cb64.Location = new System.Drawing.Point(180, 181);
            this.cb64.Name = "cb64";
            this.cb64.Size = new System.Drawing.Size(119, 86);
            this.cb64.TabIndex = 35;
            this.cb64.Text = "64";
            this.cb64.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb64.UseVisualStyleBackColor = true;
            this.cb64.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb112
            // 
            this.cb112.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb112.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb112.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb112.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb112.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb112.ForeColor = System.Drawing.Color.Orange;
            this.cb112.Location = new System.Drawing.Point(685, 181);
            this.cb112.Name = "cb112";
            this.cb112.Size = new System.Drawing.Size(119, 86);
            this.cb112.TabIndex = 36;
            this.cb112.Text = "112";
            this.cb112.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb112.UseVisualStyleBackColor = true;
            this.cb112.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb120
            // 
            this.cb120.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb120.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb120.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb120.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb120.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb120.ForeColor = System.Drawing.Color.Orange;
            this.cb120.Location = new System.Drawing.Point(181, 273);
            this.cb120.Name = "cb120";
            this.cb120.Size = new System.Drawing.Size(119, 86);
            this.cb120.TabIndex = 37;
            this.cb120.Text = "120";
            this.cb120.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb120.UseVisualStyleBackColor = true;
            this.cb120.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb116
            // 
            this.cb116.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb116.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb116.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb116.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb116.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb116.ForeColor = System.Drawing.Color.Orange;
            this.cb116.Location = new System.Drawing.Point(55, 273);
            this.cb116.Name = "cb116";
            this.cb116.Size = new System.Drawing.Size(119, 86);
            this.cb116.TabIndex = 40;
            this.cb116.Text = "116";
            this.cb116.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb116.UseVisualStyleBackColor = true;
            this.cb116.Resize += new System.EventHandler(this.b_Resize);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectAll.ForeColor = System.Drawing.Color.White;
            this.btnSelectAll.Location = new System.Drawing.Point(492, 466);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(150, 77);
            this.btnSelectAll.TabIndex = 41;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearAll.ForeColor = System.Drawing.Color.White;
            this.btnClearAll.Location = new System.Drawing.Point(648, 466);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(156, 77);
            this.btnClearAll.TabIndex = 42;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // cb128
            // 
            this.cb128.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb128.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb128.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb128.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb128.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb128.ForeColor = System.Drawing.Color.Orange;
            this.cb128.Location = new System.Drawing.Point(435, 273);
            this.cb128.Name = "cb128";
            this.cb128.Size = new System.Drawing.Size(119, 86);
            this.cb128.TabIndex = 43;
            this.cb128.Text = "128";
            this.cb128.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb128.UseVisualStyleBackColor = true;
            this.cb128.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb124
            // 
            this.cb124.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb124.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb124.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb124.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb124.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb124.ForeColor = System.Drawing.Color.Orange;
            this.cb124.Location = new System.Drawing.Point(306, 273);
            this.cb124.Name = "cb124";
            this.cb124.Size = new System.Drawing.Size(119, 86);
            this.cb124.TabIndex = 44;
            this.cb124.Text = "124";
            this.cb124.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb124.UseVisualStyleBackColor = true;
            this.cb124.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb132
            // 
            this.cb132.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb132.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb132.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb132.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb132.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb132.ForeColor = System.Drawing.Color.Orange;
            this.cb132.Location = new System.Drawing.Point(560, 273);
            this.cb132.Name = "cb132";
            this.cb132.Size = new System.Drawing.Size(119, 86);
            this.cb132.TabIndex = 45;
            this.cb132.Text = "132";
            this.cb132.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb132.UseVisualStyleBackColor = true;
            this.cb132.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb136
            // 
            this.cb136.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb136.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb136.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb136.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb136.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb136.ForeColor = System.Drawing.Color.Orange;
            this.cb136.Location = new System.Drawing.Point(685, 273);
            this.cb136.Name = "cb136";
            this.cb136.Size = new System.Drawing.Size(119, 86);
            this.cb136.TabIndex = 46;
            this.cb136.Text = "136";
            this.cb136.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb136.UseVisualStyleBackColor = true;
            this.cb136.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb140
            // 
            this.cb140.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb140.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb140.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb140.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb140.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb140.ForeColor = System.Drawing.Color.Orange;
            this.cb140.Location = new System.Drawing.Point(55, 365);
            this.cb140.Name = "cb140";
            this.cb140.Size = new System.Drawing.Size(119, 86);
            this.cb140.TabIndex = 47;
            this.cb140.Text = "140";
            this.cb140.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb140.UseVisualStyleBackColor = true;
            this.cb140.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb149
            // 
            this.cb149.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb149.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb149.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb149.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb149.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb149.ForeColor = System.Drawing.Color.Gold;
            this.cb149.Location = new System.Drawing.Point(181, 365);
            this.cb149.Name = "cb149";
            this.cb149.Size = new System.Drawing.Size(119, 86);
            this.cb149.TabIndex = 48;
            this.cb149.Text = "149";
            this.cb149.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb149.UseVisualStyleBackColor = true;
            this.cb149.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb153
            // 
            this.cb153.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb153.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb153.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb153.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb153.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb153.ForeColor = System.Drawing.Color.Gold;
            this.cb153.Location = new System.Drawing.Point(306, 365);
            this.cb153.Name = "cb153";
            this.cb153.Size = new System.Drawing.Size(119, 86);
            this.cb153.TabIndex = 49;
            this.cb153.Text = "153";
            this.cb153.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb153.UseVisualStyleBackColor = true;
            this.cb153.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb157
            // 
            this.cb157.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb157.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb157.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb157.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb157.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb157.ForeColor = System.Drawing.Color.Gold;
            this.cb157.Location = new System.Drawing.Point(435, 365);
            this.cb157.Name = "cb157";
            this.cb157.Size = new System.Drawing.Size(119, 86);
            this.cb157.TabIndex = 50;
            this.cb157.Text = "157";
            this.cb157.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb157.UseVisualStyleBackColor = true;
            this.cb157.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb161
            // 
            this.cb161.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb161.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb161.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb161.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb161.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb161.ForeColor = System.Drawing.Color.Gold;
            this.cb161.Location = new System.Drawing.Point(560, 365);
            this.cb161.Name = "cb161";
            this.cb161.Size = new System.Drawing.Size(119, 86);
            this.cb161.TabIndex = 51;
            this.cb161.Text = "161";
            this.cb161.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb161.UseVisualStyleBackColor = true;
            this.cb161.Resize += new System.EventHandler(this.b_Resize);
            // 
            // cb165
            // 
            this.cb165.Appearance = System.Windows.Forms.Appearance.Button;
            this.cb165.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cb165.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cb165.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb165.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb165.ForeColor = System.Drawing.Color.Gold;
            this.cb165.Location = new System.Drawing.Point(685, 365);
            this.cb165.Name = "cb165";
            this.cb165.Size = new System.Drawing.Size(119, 86);
            this.cb165.TabIndex = 52;
            this.cb165.Text = "165";
            this.cb165.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb165.UseVisualStyleBackColor = true;
            this.cb165.Resize += new System.EventHandler(this.b_Resize);
            // 
            // ULow
            // 
            this.ULow.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ULow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ULow.ForeColor = System.Drawing.Color.White;
            this.ULow.Location = new System.Drawing.Point(55, 466);
            this.ULow.Name = "ULow";
            this.ULow.Size = new System.Drawing.Size(119, 77);
            this.ULow.TabIndex = 53;
            this.ULow.Text = "U-NII Low";
            this.ULow.UseVisualStyleBackColor = true;
            this.ULow.Click += new System.EventHandler(this.ULow_Click);
            // 
            // UMid
            // 
            this.UMid.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UMid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UMid.ForeColor = System.Drawing.Color.White;
            this.UMid.Location = new System.Drawing.Point(187, 466);
            this.UMid.Name = "UMid";
            this.UMid.Size = new System.Drawing.Size(113, 77);
            this.UMid.TabIndex = 54;
            this.UMid.Text = "U-NII Mid";
            this.UMid.UseVisualStyleBackColor = true;
            this.UMid.Click += new System.EventHandler(this.UMid_Click);
            // 
            // UHi
            // 
            this.UHi.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UHi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UHi.ForeColor = System.Drawing.Color.White;
            this.UHi.Location = new System.Drawing.Point(312, 466);
            this.UHi.Name = "UHi";
            this.UHi.Size = new System.Drawing.Size(113, 77);
            this.UHi.TabIndex = 55;
            this.UHi.Text = "U-NII Hi";
            this.UHi.UseVisualStyleBackColor = true;
            this.UHi.Click += new System.EventHandler(this.UHi_Click);
            // 
            // FlAhChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.UHi);
            this.Controls.Add(this.UMid);
            this.Controls.Add(this.ULow);
            this.Controls.Add(this.cb165);
            this.Controls.Add(this.cb161);
            this.Controls.Add(this.cb157);
            this.Controls.Add(this.cb153);
            this.Controls.Add(this.cb149);
            this.Controls.Add(this.cb140);
            this.Controls.Add(this.cb136);
            this.Controls.Add(this.cb132);
            this.Controls.Add(this.cb124);
            this.Controls.Add(this.cb128);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.cb116);
            this.Controls.Add(this.cb120);
            this.Controls.Add(this.cb112);
            this.Controls.Add(this.cb64);
            this.Controls.Add(this.cb108);
            this.Controls.Add(this.cb52);
            this.Controls.Add(this.cb104);
            this.Controls.Add(this.cb44);
            this.Controls.Add(this.cb36);
            this.Controls.Add(this.cb40);
            this.Controls.Add(this.cb100);
            this.Controls.Add(this.cb48);
            this.Controls.Add(this.cb56);
            this.Controls.Add(this.cb60);
            this.Controls.Add(this.Title);
            this.Name = "FlAhChannels";
            this.Size = new System.Drawing.Size(1002, 600);
            this.Load += new System.EventHandler(this.FlAhChannels_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FlAhChannels_Paint);
            this.Resize += new System.EventHandler(this.FlAhChannels_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        private Label Title;

        /// <summary>
        /// The number in each check box's name matches its Text and the FlStorage.SK index that
        /// SaveFieldSettings and RestoreFieldSettings use for it.
        /// </summary>
        private CheckBox cb56;
        private CheckBox cb60;

        private CheckBox cb48;
        private CheckBox cb100;
        private CheckBox cb40;
        private CheckBox cb36;
        private CheckBox cb44;
        private CheckBox cb104;
        private CheckBox cb52;
        private CheckBox cb108;
        private CheckBox cb64;
        private CheckBox cb112;
        private CheckBox cb120;
        private CheckBox cb116;
        private Button btnSelectAll;
        private Button btnClearAll;

        private IContainer components = null;

        private CheckBox cb128;
        private CheckBox cb124;
        private CheckBox cb132;
        private CheckBox cb136;
        private CheckBox cb140;
        private CheckBox cb149;
        private CheckBox cb153;
        private CheckBox cb157;
        private CheckBox cb161;
        private CheckBox cb165;
        private Button ULow;
        private Button UMid;
        private Button UHi;
    }
}
