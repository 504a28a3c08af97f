/*
 * Shows fourteen toggle buttons, one per channel, that mirror FlStorage.SK[1..14]. Restore copies
 * the stored flags into the toggles. Select All and Clear All change only the toggles. BACK is the
 * only path that copies the toggles back, saves to the registry and raises Return. Unsaved edits
 * are overwritten by the next Restore.
 */
using Evrafen;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    /// <summary>
    /// Selection of the 2.4 GHz channels 1 to 14 for the scan list (FlStorage.SK[1..14]); the twin
    /// of FlAhChannels.
    /// </summary>
    public class FlBgChannels : UserControl
    {
        /// <summary>
        /// The number of menu buttons created; only index 3 is labelled and handled.
        /// </summary>
        const int BUTTONS_PER_PAGE = 4;

        ButtonMenu bm = null;
        Label Title = new Label();
        /// <summary>
        /// Fifteen slots let the channel number be the index; slot 0 stays null, and every loop
        /// runs from 1 to 14.
        /// </summary>
        CheckBox[] cb = new CheckBox[15];
        Button btnSelectAll = new Button();
        Button btnClearAll = new Button();

        public event ReturnEventHandler Return;

        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        public FlBgChannels(Control c)
        {
            this.BackColor = Color.Black;
            Title.Parent = this;
            Title.ForeColor = Color.DarkGoldenrod;
            Title.Font = new Font(FontFamily.GenericSansSerif, 21.75F, FontStyle.Italic | FontStyle.Underline);
            Title.Text = "802.11bg Channel Selection";
            Title.TextAlign = ContentAlignment.MiddleRight;

            for (int ch = 1; ch <= 14; ch++)
            {
                cb[ch] = new CheckBox();
                cb[ch].Parent = this;
                cb[ch].Appearance = Appearance.Button;
                cb[ch].FlatStyle = FlatStyle.Flat;
                cb[ch].FlatAppearance.BorderColor = Color.White;
                cb[ch].ForeColor = Color.Yellow;
                cb[ch].Text = ch.ToString();
                cb[ch].TextAlign = ContentAlignment.MiddleCenter;
                // Each resize refits this toggle's font to its new size.
                cb[ch].Resize += new EventHandler(b_Resize);
                // The back colour is the only sign of the checked state, dark orange when on.
                cb[ch].CheckedChanged += Toolbox.ShowChecked(Color.FromArgb(128, 64, 0));
            }
            foreach (Button b in new[] { btnSelectAll, btnClearAll })
            {
                b.Parent = this;
                b.ForeColor = Color.White;
                b.FlatStyle = FlatStyle.Flat;
            }
            btnSelectAll.Text = "Select All";
            btnSelectAll.Click += (s, e) => SetAll(true);
            btnClearAll.Text = "Clear All";
            btnClearAll.Click += (s, e) => SetAll(false);

            bm = new ButtonMenu(this);
            bm.DrawColor = Color.White;
            bm.BaseColor = Color.Black;
            bm.BorderColor = Color.White;
            bm.AddButtons(BUTTONS_PER_PAGE);
            // Index 3 is BACK, as on FlAhChannels.
            bm.UpdateButton(3, "BACK");
            bm.Return += bm_Return;

            this.Paint += new PaintEventHandler(FlBgChannels_Paint);
            this.Resize += new EventHandler(FlBgChannels_Resize);
            this.Parent = c;
        }
        public void Hibernate()
        {
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }
        public void Restore()
        {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;

            // Every return to this screen reloads the toggles from FlStorage.
            for (int ch = 1; ch <= 14; ch++)
            {
                // Where the loaded value differs, CheckedChanged fires and recolours the box.
                cb[ch].Checked = FlStorage.SK[ch];
            }
        }
        void bm_Return(object sender, ReturnEventArgs e)
        {
            if (e.Mode == 3)
            {
                // Saving comes before OnReturn, as on FlAhChannels.
                for (int ch = 1; ch <= 14; ch++)
                {
                    FlStorage.SK[ch] = cb[ch].Checked;
                }
                // The registry is written before OnReturn, so the stored list is already up to
                // date when the owner's handler runs.
                FlStorage.SaveToRegistry();
                OnReturn(new ReturnEventArgs(-2));
            }
        }
        private void SetAll(bool on)
        {
            for (int ch = 1; ch <= 14; ch++)
            {
                cb[ch].Checked = on;
            }
        }
        private void FlBgChannels_Paint(object sender, PaintEventArgs e)
        {
            Toolbox.DrawRoundRect(e.Graphics, new Pen(Color.White, 5), 20, 20, this.Width - 40, this.Height - 40, 20);
        }
        /// <summary>
        /// Laid out like FlAhChannels: the title, then rows of six toggles, then the select and
        /// clear buttons, inside the 30 px border, left of the menu.
        /// </summary>
        private void FlBgChannels_Resize(object sender, EventArgs e)
        {
            bm.Left = this.Width * 83 / 100;
            bm.Top = 25;
            bm.Width = this.Width * 15 / 100;
            bm.Height = this.Height - 50;

            int TextWidth = this.Width * 83 / 100 - 60;
            // The title takes an eighth of the inner height, across the width left of the menu.
            Title.SetBounds(30, 30, TextWidth, (this.Height - 60) / 8);

            int BTop = Title.Bottom + 10;
            // Six columns fit the text width less 20 px, and BHeight splits the space below the
            // title into four rows.
            int BWidth = (TextWidth - 20) / 6;
            int BHeight = (this.Height - 30 - BTop - 15) / 4;
            int BSpace = 5;
            for (int ch = 1; ch <= 14; ch++)
            {
                // Channel ch goes to column (ch-1)%6 and row (ch-1)/6: channel 1 at column 0 row
                // 0, channel 7 at column 0 row 1, and channel 14 at column 1 row 2, which leaves
                // row 3 free.
                cb[ch].SetBounds(30 + (ch - 1) % 6 * (BWidth + BSpace), BTop + (ch - 1) / 6 * (BHeight + BSpace), BWidth, BHeight);
            }
            // The two buttons take columns 4 and 5 of the fourth row, where no channel sits.
            btnSelectAll.SetBounds(30 + 4 * (BWidth + BSpace), BTop + 3 * (BHeight + BSpace), BWidth, BHeight);
            btnClearAll.SetBounds(30 + 5 * (BWidth + BSpace), BTop + 3 * (BHeight + BSpace), BWidth, BHeight);
        }
        private void b_Resize(object sender, EventArgs e)
        {
            CheckBox tb = (CheckBox)sender;
            // The size comes from the fixed sample, not the label, so toggles of the same size all
            // get the same font.
            tb.Font = Evrafen.Toolbox.MaxFont(8, 72, tb.Size, "XXXXXXXXXXXXXXX ", tb.Font);
        }
    }
}
