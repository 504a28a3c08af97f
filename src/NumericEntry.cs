using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaRo
{
    /// <summary>
    /// Keypad that builds a number as text; a unit key stores it in hertz in Settings.NewValue and
    /// returns, EXIT sets Settings.Cancelled and returns.
    /// </summary>
    public class NumericEntry : UserControl
    {
        /// <summary>
        /// These equal the Tags (x * 10 + y) of column 3: GHz in row 0, MHz row 1, kHz row 2; 33 is
        /// CLR.
        /// </summary>
        private const int UT_GHZ = 30;
        private const int UT_MHZ = 31;
        private const int UT_KHZ = 32;

        private System.Windows.Forms.Label Value = null;

        public NumericEntry(Control c)
        {
            InitializeComponent();
            Parent = c;
        }
        public void AddButton(int x, int y, string s)
        {
            Btn[x, y] = new Button();
            Btn[x, y].Parent = this;
            Btn[x, y].Visible = true;
            Btn[x, y].Enabled = true;
            Btn[x, y].TextAlign = ContentAlignment.MiddleCenter;
            Btn[x, y].FlatAppearance.BorderSize = 2;
            Btn[x, y].FlatAppearance.BorderColor = Color.White;
            Btn[x, y].FlatStyle = FlatStyle.Flat;
            // Every button starts with the shared font f; b_Resize replaces it with one fitted to
            // the button.
            Btn[x, y].Font = f;
            Btn[x, y].Text = s;
            Btn[x, y].ForeColor = Color.White;
            Btn[x, y].BackColor = Color.Black;
            Btn[x, y].Click += new EventHandler(this.b_Click);
            // b_Click's cases depend on this code: the button at column 2, row 3, EXIT, has Tag
            // 23.
            Btn[x, y].Tag = x * 10 + y;
            Btn[x, y].Resize += new EventHandler(this.b_Resize);
        }
        public void AddDisplay()
        {
            Value = new System.Windows.Forms.Label();
            Value.Parent = this;
            Value.Visible = true;
            Value.Enabled = true;
            Value.AutoSize = false;
            Value.BorderStyle = BorderStyle.Fixed3D;
            Value.TextAlign = ContentAlignment.MiddleRight;
            Value.Text = "";
            Value.ForeColor = Color.Yellow;
            Value.BackColor = Color.Black;
            Value.Resize += new EventHandler(this.Value_Resize);
        }
        private void Value_Resize(object sender, EventArgs e)
        {
            System.Windows.Forms.Label c = (System.Windows.Forms.Label)sender;
            // Shrinks from 72 points in steps of 2; if nothing fits the loop stops with a 2 point
            // font.
            int fs = 72;
            Font f = new Font(FontFamily.GenericSansSerif, fs, FontStyle.Bold, GraphicsUnit.Point);
            // Runs only on resize, so longer text typed later keeps this font.
            Size sz = TextRenderer.MeasureText(c.Text, f);
            // The font's line height must stay below the label's inner height too, as the text
            // is still empty here; Mono draws nothing of a line that does not fit.
            while (sz.Width > Value.Width || f.Height >= Value.ClientSize.Height)
            {
                fs -= 2;
                if (fs <= 0) { break; }
                f.Dispose();
                f = new Font(FontFamily.GenericSansSerif, fs, FontStyle.Bold, GraphicsUnit.Point);
                sz = TextRenderer.MeasureText(c.Text, f);
            }
            Value.Font = f;
        }
        private void b_Click(object sender, EventArgs e)
        {
            Button c = (Button)sender;
            switch ((int)c.Tag)
            {
                case 0: Value.Text += "7"; break;
                case 1: Value.Text += "4"; break;
                case 2: Value.Text += "1"; break;
                case 3: Value.Text += "."; break;

                case 10: Value.Text += "8"; break;
                case 11: Value.Text += "5"; break;
                case 12: Value.Text += "2"; break;
                case 13: Value.Text += "0"; break;

                case 20: Value.Text += "9"; break;
                case 21: Value.Text += "6"; break;
                case 22: Value.Text += "3"; break;
                // EXIT returns without touching Settings.NewValue.
                case 23: Settings.Cancelled = true;
                    ReturnEventArgs r = new ReturnEventArgs(-2);
                    OnReturn(r);
                    break;

                case UT_GHZ:
                case UT_MHZ:
                case UT_KHZ:
                    // The point key always types '.', so the entry is parsed with InvariantCulture
                    // whatever the locale.
                    double v;
                    // An entry that is not a number (empty, or two points) stays on the keypad.
                    if (!double.TryParse(Value.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)) break;
                    // NewValue is set before OnReturn so the handler reads the new value. Example:
                    // 2.437 with GHz gives 2437000000 Hz.
                    Settings.NewValue = ToHz((int)c.Tag, v);
                    r = new ReturnEventArgs(-2);
                    OnReturn(r);
                    break;

                case 33: Value.Text = ""; break;
            }
        }
        private double ToHz(int type, double value)
        {
            switch (type)
            {
                case UT_GHZ: return value * 1e+9;
                case UT_MHZ: return value * 1e+6;
                case UT_KHZ: return value * 1e+3;
            }
            // Only the three unit tags reach ToHz; any other type leaves the value as it is.
            return value;
        }
        private void b_Resize(object sender, EventArgs e)
        {
            Button c = (Button)sender;
            int fs = 72;
            Font f = new Font(FontFamily.GenericSansSerif, fs, FontStyle.Bold, GraphicsUnit.Point);
            // One fixed sample for every button, so buttons of one size share a font size whatever
            // their label; only width is checked.
            Size sz = TextRenderer.MeasureText("XXXXX", f);
            while (sz.Width > c.Width)
            {
                fs -= 2;
                if (fs <= 0) { break; }
                f.Dispose();
                f = new Font(FontFamily.GenericSansSerif, fs, FontStyle.Bold, GraphicsUnit.Point);
                sz = TextRenderer.MeasureText("XXXXX", f);
            }
            c.Font = f;
        }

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
            // Each visit starts with an empty entry.
            Value.Text = "";
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
        }

        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        private void NumericEntry_Load(object sender, EventArgs e)
        {
            AddButton(0, 0, "7");
            AddButton(1, 0, "8");
            AddButton(2, 0, "9");
            AddButton(3, 0, "GHz");
            AddButton(0, 1, "4");
            AddButton(1, 1, "5");
            AddButton(2, 1, "6");
            AddButton(3, 1, "MHz");
            AddButton(0, 2, "1");
            AddButton(1, 2, "2");
            AddButton(2, 2, "3");
            AddButton(3, 2, "kHz");
            AddButton(0, 3, ".");
            AddButton(1, 3, "0");
            AddButton(2, 3, "EXIT");
            AddButton(3, 3, "CLR");
            AddDisplay();
            // Resize can arrive before Load has built the buttons and display; ArrangeControls
            // does nothing until this is set.
            ButtonsLoaded = true;
            ArrangeControls();
        }

        private void NumericEntry_Resize(object sender, EventArgs e)
        {
            ArrangeControls();
        }
        private void ArrangeControls()
        {
            if (ButtonsLoaded == false) { return; }
            Value.Left = 0;
            Value.Width = Width;
            Value.Top = 0;
            // Five rows of Height/5, the display then four button rows, in four columns. Example:
            // 603 by 452 gives 90 px rows; the button at column 1, row 2 sits at 150, 271, 150 by
            // 90.
            Value.Height = Height / 5;
            for (int x = 0; x < 4; x++)
            {
                for (int y = 0; y < 4; y++)
                {
                    Btn[x, y].Left = x * Width / 4;
                    Btn[x, y].Width = Width / 4;
                    Btn[x, y].Top = (y + 1) * Height / 5;
                    Btn[x, y].Height = Height / 5;
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NumericEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "NumericEntry";
            this.Size = new System.Drawing.Size(603, 452);
            this.Load += new System.EventHandler(this.NumericEntry_Load);
            this.Resize += new System.EventHandler(this.NumericEntry_Resize);
            this.ResumeLayout(false);
        }

        private bool ButtonsLoaded = false;
        private Button[,] Btn = new Button[4, 4];
        private Font f = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold, GraphicsUnit.Point);
    }
}
