/*
 * Provides a settings screen with two toggle buttons that turn the RTC date and time fields on or
 * off, backed by PostProcess.SK_RTCDate and SK_RTCTime. Restore shows the control and copies the
 * stored flags into the toggles. Pressing the menu's fourth button copies the toggles back, saves
 * them with PostProcess.SaveToRegistry and raises Return with mode -2. Hibernate hides the control
 * and shrinks it to zero size. The right-hand ButtonMenu is created in Load, so Resize lays out
 * nothing before Load has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo {
    public partial class PpOtherFields : UserControl {

        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private const int PAGE_OPTIONS = 1;
        private const int BUTTONS_PER_PAGE = 4;

        /// <summary>
        /// Rows are pages and columns are button slots; only row 0 is filled, and LoadButtons reads
        /// columns 0 to BUTTONS_PER_PAGE - 1.
        /// </summary>
        private string[,] PageText = new string[50, 5];
        /// <summary>
        /// Stays PAGE_NONE until Load, so a press before then gives key -100 + index, which matches
        /// no case in ProcessButtonPress.
        /// </summary>
        private int CurrentPage = PAGE_NONE;

        public PpOtherFields(Control c) {
            InitializeComponent();
            this.Parent = c;
        }

        /// <summary>
        /// Zero size and Enabled false keep the hidden control out of layout and input; Restore
        /// reverses each of these settings.
        /// </summary>
        public void Hibernate() {
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        /// <summary>
        /// Docking to Fill resizes the control, which runs the Resize layout. The toggles are
        /// reloaded from PostProcess on every call, replacing whatever state they held before.
        /// </summary>
        public void Restore() {
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            RestoreFieldSettings();
        }

        /// <summary>
        /// Must run after bm.AddButtons(4), because it updates slots 0 to 3 from the given row of
        /// PageText.
        /// </summary>
        private void LoadButtons(int page) {
            for (int index = 0; index < BUTTONS_PER_PAGE; index++)
                bm.UpdateButton(index, PageText[page, index]);
            CurrentPage = page;
        }

        //++++++++++++++++++++++++++++++++++++

        public event ReturnEventHandler Return;

        protected virtual void OnReturn(ReturnEventArgs e) {
            Return(this, e);
        }
        //++++++++++++++++++++++++++++++++++++

        private ButtonMenu bm;

        private void bm_Return(object sender, ReturnEventArgs e) {
            ProcessButtonPress(e.Mode);
        }

        private void ProcessButtonPress(int index) {
            // Page and slot combine into one key, page * 100 + index; on PAGE_MAIN the key is just
            // the slot, so slot 3 (BACK) gives 3.
            int pb = CurrentPage * 100 + index;
            switch (pb) {
                case 0:
                case 1:
                case 2:
                    break;
                case 3:
                    // The settings are written before Return is raised, so the stored flags are
                    // current when the parent switches screens.
                    SaveFieldSettings();
                    OnReturn(new ReturnEventArgs(-2));
                    break;
            }
        }

        private void PpOtherFields_Load(object sender, EventArgs e) {
            PageText[0, 0] = "";
            PageText[0, 1] = "";
            PageText[0, 2] = "";
            PageText[0, 3] = "BACK";

            bm = new ButtonMenu(this);
            // Resize later replaces this placement with its own proportions.
            bm.Left = 86 * Width / 100; bm.Top = 10; bm.Width = 13 * Width / 100; bm.Height = Height - 20;
            bm.DrawColor = Color.White; bm.BaseColor = Color.Black; bm.BorderColor = Color.White;
            bm.AddButtons(4);
            LoadButtons(PAGE_MAIN);
            bm.Return += new ReturnEventHandler(bm_Return);
        }

        private void PpOtherFields_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;

            // The pen is disposed after drawing, and the rounded frame is inset 20 pixels on every
            // side.
            using (Pen pen = new Pen(Color.FromArgb(255, 128, 128))) Evrafen.Toolbox.DrawRoundRect(g, pen, 20.0F, 20.0F, Width - 40, Height - 40, 20.0F);
        }

        private void PpOtherFields_Resize(object sender, EventArgs e) {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            // For the designer size of 1002 x 600, bm.Left is 831 and bm.Width is 150. The content
            // area then runs from x 30 to 801 (W 771) and from y 30 to 570 (H 540).
            bm.Left = 83 * Width / 100; bm.Top = 25; bm.Width = 15 * Width / 100; bm.Height = Height - 50;
            int L = 30;
            int R = 83 * Width / 100 - 30;
            int T = 30;
            int B = Height - 30;
            int W = R - L;
            int H = B - T;

            // One eighth of the content height, which becomes the title height: 540 / 8 = 67 for
            // the example size.
            int QuarterH = H / 8;

            Title.Left = L; Title.Top = T; Title.Height = QuarterH; Title.Width = W;
            int bw = W - 20;
            int m = Title.Bottom + 5;
            int l = L;
            // The two toggles split the space below the title. Title.Bottom 97 gives m 102 and bh
            // (570 - 102) / 2 - 10 = 224, which places Date at y 102 and Time at y 331.
            int bh = (B - m) / 2 - 10;
            l = L; Date.Left = l; Date.Top = m; Date.Width = bw; Date.Height = bh;
            m = m + bh + 5;
            Time.Left = l; Time.Top = m; Time.Width = bw; Time.Height = bh; ;
        }

        private void SaveFieldSettings() {
            PostProcess.SK_RTCDate = Date.Checked;
            PostProcess.SK_RTCTime = Time.Checked;
            PostProcess.SaveToRegistry();
        }

        private void RestoreFieldSettings() {
            Date.Checked = PostProcess.SK_RTCDate;
            Time.Checked = PostProcess.SK_RTCTime;
        }

        private void b_Resize(object sender, EventArgs e) {
            CheckBox b = (CheckBox)sender;
            // Both toggles are fitted against the same fixed sample string rather than their own
            // labels, so toggles of equal size get the same font.
            b.Font = Evrafen.Toolbox.MaxFont(8.0, 72.0, b.Size, "XXXXXXXXXXXXXXXX ", b.Font);
        }

        private void Title_Resize(object sender, EventArgs e) {
            Label l = (Label)sender;
            l.Font = Evrafen.Toolbox.MaxFont(8.0, 72.0, l.Size, l.Text, l.Font);
        }

    }
}
