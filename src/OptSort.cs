/*
 * Offers six exclusive sort choices. The index of a choice is stored in Settings.SortType the
 * moment it is checked, so there is no separate save step. Restore checks the button that matches
 * the stored value when that value is in range. BACK passes State.LastMacState to the Return
 * handler.
 */
using System;
using Evrafen;

using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    /// <summary>
    /// Sort options for the station list: one exclusive choice of Settings' ST_ orders, which
    /// WiFiList.SortList applies.
    /// </summary>
    public class OptSort : UserControl
    {
        private const int PAGE_MAIN             = 0;

        private ButtonMenu bm;
        private Label Title;
        private RadioButton[] Choices;
        /// <summary>
        /// Order matters: position i is the ST_ value written to Settings.SortType.
        /// </summary>
        private string[] ChoiceText = { "APPEARANCE", "MAC", "SSID", "CHANNEL", "RSSI", "S/N" };

        public OptSort(Control c)
        {
            BackColor               = Color.Black;
            Title                   = new Label();
            Title.Parent            = this;
            Title.ForeColor         = Color.White;
            Title.Font              = new Font(FontFamily.GenericSansSerif, 21.75F, FontStyle.Italic | FontStyle.Underline);
            Title.Text              = "Sort Options__________________";
            Title.TextAlign         = ContentAlignment.MiddleLeft;

            // The choice's index is its ST_ value (ST_APPEAR 0 to ST_SN 5).
            Choices                 = new RadioButton[ChoiceText.Length];
            for (int i = 0; i < Choices.Length; i++)
            {
                RadioButton r       = new RadioButton();
                r.Parent            = this;
                r.Appearance        = Appearance.Button;
                r.FlatStyle         = FlatStyle.Flat;
                r.FlatAppearance.BorderColor        = Color.White;
                // Here the checked state is shown through FlatAppearance.CheckedBackColor rather
                // than Toolbox.ShowChecked.
                r.FlatAppearance.CheckedBackColor   = Color.FromArgb(0, 64, 0);
                r.ForeColor         = Color.Lime;
                r.Text              = ChoiceText[i];
                r.TextAlign         = ContentAlignment.MiddleCenter;
                // Tag holds the index boxed as an int, and Choice_CheckedChanged converts it back.
                r.Tag               = i;
                // Radio buttons under one parent uncheck each other, so a new choice raises one
                // event for the old button going false and one for the new button going true.
                r.CheckedChanged    += new EventHandler(Choice_CheckedChanged);
                r.Resize            += new EventHandler(RadioButton_Resize);
                Choices[i]          = r;
            }

            bm                      = new ButtonMenu(this);
            bm.DrawColor            = Color.White;
            bm.BaseColor            = Color.Black;
            bm.BorderColor          = Color.White;
            bm.AddButtons(5);
            bm.UpdateButton(4, "BACK");
            bm.Return               += new ReturnEventHandler(bm_Return);

            Paint                   += new PaintEventHandler(OptSort_Paint);
            Resize                  += new EventHandler(OptSort_Resize);
            Parent                  = c;
        }
        public void Hibernate()
        {
            Dock                    = DockStyle.None;
            Width                   = 0;
            Height                  = 0;

            Visible                 = false;
            Enabled                 = false;
        }
        public void Restore()
        {
            Dock                    = DockStyle.Fill;

            Visible                 = true;
            Enabled                 = true;

            // An out-of-range SortType checks nothing and leaves any checked choice as it was.
            if (Settings.SortType >= 0 && Settings.SortType < Choices.Length)
            {
                // If this changes the checked button, CheckedChanged writes the same value back to
                // Settings.SortType.
                Choices[Settings.SortType].Checked = true;
            }
        }

        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        private void bm_Return(object sender, ReturnEventArgs e)
        {
            // BACK returns the mode held in State.LastMacState, as OptFilter's does.
            if (e.Mode == 4)
            {
                OnReturn(new ReturnEventArgs(State.LastMacState));
            }
        }
        private void Choice_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton             r = (RadioButton)sender;

            // Only the newly checked button writes, so the unchecking event of the old choice
            // changes nothing.
            if (r.Checked)
            {
                // Convert.ToInt16 turns the boxed int Tag into a 16-bit value.
                Settings.SortType   = Convert.ToInt16(r.Tag);
            }
        }
        private void RadioButton_Resize(object sender, EventArgs e)
        {
            RadioButton             r = (RadioButton)sender;

            // Every choice is sized against the longest label plus two spaces, so all six get the
            // same font.
            r.Font                  = Toolbox.MaxFont(8, 72, r.Size, "APPEARANCE  ", r.Font);
        }
        private void OptSort_Paint(object sender, PaintEventArgs e)
        {
            Toolbox.DrawRoundRect(e.Graphics, new Pen(Color.White, 5), 20, 20, Width - 40, Height - 40, 20);
        }

        /// <summary>
        /// The title across the top, the choices in two columns below it, the menu on the right.
        /// </summary>
        private void OptSort_Resize(object sender, EventArgs e)
        {
            bm.Left                 = 83 * Width / 100;
            bm.Top                  = 25;
            bm.Width                = 15 * Width / 100;
            bm.Height               = Height - 50;

            int                 L               = 30;
            // W is the width left of the menu, less 30 px margins on both sides.
            int                 W               = 83 * Width / 100 - 60;
            int                 H               = Height - 60;

            Title.SetBounds(L, 30, W, H / 8);

            int                 T               = Title.Bottom + 10;
            int                 BW              = (W - 10) / 2;
            // Three rows hold six choices; for example, Height 600 gives H 540, a title height of
            // 67, T 107, and BH (600-30-107)/3-10 = 144.
            int                 BH              = (Height - 30 - T) / 3 - 10;
            for (int i = 0; i < Choices.Length; i++)
            {
                // Choice i goes to column i%2 and row i/2, so APPEARANCE and MAC fill the first
                // row and RSSI and S/N the third.
                Choices[i].SetBounds(L + (i % 2) * (BW + 10), T + (i / 2) * (BH + 10), BW, BH);
            }
        }
    }
}
