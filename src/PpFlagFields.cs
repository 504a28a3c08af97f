/*
 * A reusable screen of check buttons, one per caption, each tied by position to the PostProcess
 * flag at the same index in flags. Restore copies the flags into the buttons each time the screen
 * is shown. BACK copies the buttons back into the flags, saves every choice through
 * PostProcess.SaveToRegistry and raises Return with -2. Subclasses only supply the title, captions
 * and flag names.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo {
    /// <summary>
    /// A field screen of the data process, built like PpOtherFields: a check button per field,
    /// bound to PostProcess's SK_ flag of that name; BACK saves them and returns -2.
    /// </summary>
    public class PpFlagFields : UserControl {

        private const int BUTTONS_PER_PAGE = 4;

        private ButtonMenu bm;
        private Label Title = new Label();
        private CheckBox[] Fields;
        private string[] FlagNames;

        /// <summary>
        /// captions sets the button count. flags must have at least as many entries, in the same
        /// order, and each must name a field that PostProcess.Flag can find.
        /// </summary>
        public PpFlagFields(Control c, string title, string[] captions, string[] flags) {
            BackColor = Color.Black;
            FlagNames = flags;
            Title.Parent = this;
            Title.ForeColor = Color.FromArgb(255, 128, 128);
            Title.Font = new Font(FontFamily.GenericSansSerif, 21.75F, FontStyle.Italic | FontStyle.Underline);
            Title.Text = title;
            Title.TextAlign = ContentAlignment.MiddleRight;

            Fields = new CheckBox[captions.Length];
            for (int i = 0; i < captions.Length; i++) {
                CheckBox b = new CheckBox();
                b.Parent = this;
                b.Appearance = Appearance.Button;
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderColor = Color.White;
                // ShowChecked is hooked here, before Restore sets Checked, so each button's look
                // follows its restored state.
                b.CheckedChanged += Evrafen.Toolbox.ShowChecked(Color.FromArgb(128, 64, 64));
                b.ForeColor = Color.FromArgb(255, 128, 128);
                b.Text = captions[i];
                b.TextAlign = ContentAlignment.MiddleCenter;
                b.Resize += new EventHandler(b_Resize);
                Fields[i] = b;
            }

            bm = new ButtonMenu(this);
            bm.DrawColor = Color.White; bm.BaseColor = Color.Black; bm.BorderColor = Color.White;
            // There are four menu slots, but only slot 3 is labelled and acted on.
            bm.AddButtons(BUTTONS_PER_PAGE);
            bm.UpdateButton(3, "BACK");
            bm.Return += new ReturnEventHandler(bm_Return);

            Paint += new PaintEventHandler(Fields_Paint);
            Resize += new EventHandler(Fields_Resize);
            // Parent is set last, once all children and handlers exist.
            Parent = c;
        }

        public void Hibernate() {
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore() {
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            // The buttons are reloaded on every show, so they reflect the current flag values,
            // including any set by LoadFromRegistry or by another screen.
            for (int i = 0; i < Fields.Length; i++)
                Fields[i].Checked = (bool)Flag(i).GetValue(null);
        }

        public event ReturnEventHandler Return;

        protected virtual void OnReturn(ReturnEventArgs e) {
            Return(this, e);
        }

        private System.Reflection.FieldInfo Flag(int i) {
            return PostProcess.Flag(FlagNames[i]);
        }

        private void bm_Return(object sender, ReturnEventArgs e) {
            // Only BACK (slot 3) acts: the choices are saved before Return is raised.
            if (e.Mode == 3) {
                for (int i = 0; i < Fields.Length; i++)
                    Flag(i).SetValue(null, Fields[i].Checked);
                // This saves all PostProcess choices, not only this screen's flags.
                PostProcess.SaveToRegistry();
                OnReturn(new ReturnEventArgs(-2));
            }
        }

        private void Fields_Paint(object sender, PaintEventArgs e) {
            Evrafen.Toolbox.DrawRoundRect(e.Graphics, new Pen(Color.FromArgb(255, 128, 128)), 20.0F, 20.0F, Width - 40, Height - 40, 20.0F);
        }

        /// <summary>
        /// The title takes an eighth of the content height, the buttons three to a row below it.
        /// </summary>
        private void Fields_Resize(object sender, EventArgs e) {
            // The menu takes 15% of the width starting at 83%; the content sits inside 30 px
            // margins to its left.
            bm.Left = 83 * Width / 100; bm.Top = 25; bm.Width = 15 * Width / 100; bm.Height = Height - 50;
            int L = 30;
            int W = 83 * Width / 100 - 60;
            int B = Height - 30;
            Title.Left = L; Title.Top = 30; Title.Height = (B - 30) / 8; Title.Width = W;
            // Rows round up: 9 fields give 3 full rows, and 7 give 3 rows with the last only
            // partly filled.
            int rows = (Fields.Length + 2) / 3;
            int m = Title.Bottom + 5;
            int bw = (W - 10) / 3;
            // For example, 800 by 480 gives W 604, B 450, a title 52 high, m 87, and buttons 198
            // wide and 116 high.
            int bh = (B - m) / rows - 5;
            for (int i = 0; i < Fields.Length; i++)
                Fields[i].SetBounds(L + (i % 3) * (bw + 5), m + (i / 3) * (bh + 5), bw, bh);
        }

        private void b_Resize(object sender, EventArgs e) {
            CheckBox b = (CheckBox)sender;
            // The font is fitted to a fixed sample string rather than the caption, with a size
            // between 8 and 72.
            b.Font = Evrafen.Toolbox.MaxFont(8.0, 72.0, b.Size, "XXXXXXXXXXXXXXXX ", b.Font);
        }
    }
}
