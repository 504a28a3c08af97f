/***************************************************************
 * RangeEntry is the control that is used to adjust a range 
 * limit (frequency, signal strength, etc.)
 **************************************************************/

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;
namespace ZallaRo
{
    public class RangeEntry : UserControl
    {
        /// <summary>
        /// Index into Entry of the value now shown. Up_Click lowers it toward 0 and Down_Click
        /// raises it toward Entry.Count - 1.
        /// </summary>
        private int EntryIndex;
        /// <summary>
        /// Selectable values held as text. Restore replaces this list with the one held in
        /// Settings.Range, so the control reads that shared list rather than a copy of its own.
        /// </summary>
        private List<string> Entry = new List<string>();
        private Button Up, Down, Exit;
        private Label Value, Units, Title;
        /// <summary>
        /// Set only at the end of RangeEntry_Load. ArrangeControls checks it because Resize can
        /// fire before the buttons and labels exist.
        /// </summary>
        private bool ControlsLoaded;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 36-point bold font given to each button when it is created; b_Resize later swaps it for
        /// a size that fits the button.
        /// </summary>
        private Font f = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);
        /// <summary>
        /// Entry is emptied so nothing is shown until Restore loads the values from Settings.Range.
        /// </summary>
        public RangeEntry(Control c)
        {
            InitializeComponent();
            Parent = c;
            Entry.Clear();
        }
        /// <summary>
        /// Shrinks the control to zero size, hides it and disables it; Restore reverses each of
        /// these steps.
        /// </summary>
        public void Hibernate()
        {
            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }
        /// <summary>
        /// Fills the parent again and reloads the list, index, units and title from Settings.Range.
        /// It uses the Value, Units and Title labels, so RangeEntry_Load must already have run.
        /// </summary>
        public void Restore()
        {
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            Entry = Settings.Range.Entry;
            EntryIndex = Settings.Range.EntryIndex;
            // A stored index past the end leaves the value box blank; for example, index 3 with
            // three entries shows an empty value.
            if (Entry.Count > EntryIndex)
            {
                Value.Text = Entry[EntryIndex];
            }
            else
            {
                Value.Text = "";
            }
            Units.Text = Settings.Range.Units;
            Title.Text = Settings.Range.Title;
        }
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }
        /// <summary>
        /// Builds the three buttons and then the labels, then sets ControlsLoaded before the first
        /// ArrangeControls call so the layout actually runs.
        /// </summary>
        private void RangeEntry_Load(object sender, EventArgs e)
        {
            Up = new Button();
            Up.Parent = this;
            Up.Visible = true;
            Up.Enabled = true;
            Up.TextAlign = ContentAlignment.MiddleCenter;
            Up.FlatAppearance.BorderSize = 2;
            Up.FlatAppearance.BorderColor = Color.White;
            Up.FlatStyle = FlatStyle.Flat;
            Up.Font = f;
            Up.Text = "UP";
            Up.ForeColor = Color.White;
            Up.BackColor = Color.Black;
            Up.Click += new EventHandler(Up_Click);
            Up.Resize += new EventHandler(b_Resize);

            Down = new Button();
            Down.Parent = this;
            Down.Visible = true;
            Down.Enabled = true;
            Down.TextAlign = ContentAlignment.MiddleCenter;
            Down.FlatAppearance.BorderSize = 2;
            Down.FlatAppearance.BorderColor = Color.White;
            Down.FlatStyle = FlatStyle.Flat;
            Down.Font = f;
            Down.Text = "DOWN";
            Down.ForeColor = Color.White;
            Down.BackColor = Color.Black;
            Down.Click += new EventHandler(Down_Click);
            Down.Resize += new EventHandler(b_Resize);

            Exit = new Button();
            Exit.Parent = this;
            Exit.Visible = true;
            Exit.Enabled = true;
            Exit.TextAlign = ContentAlignment.MiddleCenter;
            Exit.FlatAppearance.BorderSize = 2;
            Exit.FlatAppearance.BorderColor = Color.White;
            Exit.FlatStyle = FlatStyle.Flat;
            Exit.Font = f;
            Exit.Text = "OK";
            Exit.ForeColor = Color.White;
            Exit.BackColor = Color.Black;
            Exit.Click += new EventHandler(Exit_Click);
            Exit.Resize += new EventHandler(b_Resize);

            AddDisplay();

            ControlsLoaded = true;
            ArrangeControls();
        }
        /// <summary>
        /// Accepts the shown value only when the index lies inside the list. The entry's text is
        /// parsed into Settings.NewValue, which is 0 if parsing fails, and Return is then raised
        /// with mode -2.
        /// </summary>
        private void Exit_Click(object sender, EventArgs e)
        {
            if ((EntryIndex >= 0) && (EntryIndex < Entry.Count))
            {
                Double.TryParse(Entry[EntryIndex], out Settings.NewValue);
                OnReturn(new ReturnEventArgs(-2));
            }
        }
        /// <summary>
        /// Moves to the next entry in the list and stops at the last one; with three entries and
        /// index 2, a press changes nothing.
        /// </summary>
        private void Down_Click(object sender, EventArgs e)
        {
            if (EntryIndex < (Entry.Count - 1))
            {
                EntryIndex++;
                Value.Text = Entry[EntryIndex];
            }
        }
        /// <summary>
        /// Moves to the previous entry and stops at index 0.
        /// </summary>
        private void Up_Click(object sender, EventArgs e)
        {
            if (EntryIndex > 0)
            {
                EntryIndex--;
                Value.Text = Entry[EntryIndex];
            }
        }
        /// <summary>
        /// Creates the value, units and title labels with AutoSize off, so ArrangeControls sets
        /// their bounds and Label_Resize sets their font.
        /// </summary>
        public void AddDisplay()
        {
            Value = new Label();
            Value.Parent = this;
            Value.Visible = true;
            Value.Enabled = true;
            Value.AutoSize = false;
            Value.BorderStyle = BorderStyle.Fixed3D;
            Value.TextAlign = ContentAlignment.MiddleRight;
            Value.Text = "";
            Value.ForeColor = Color.Yellow;
            Value.BackColor = Color.Black;
            Value.Resize += new EventHandler(Label_Resize);

            Units = new Label();
            Units.Parent = this;
            Units.Visible = true;
            Units.Enabled = true;
            Units.AutoSize = false;
            Units.BorderStyle = BorderStyle.None;
            Units.TextAlign = ContentAlignment.MiddleRight;
            Units.Text = "";
            Units.ForeColor = Color.Yellow;
            Units.BackColor = Color.Black;
            Units.Resize += new EventHandler(Label_Resize);


            Title = new Label();
            Title.Parent = this;
            Title.Visible = true;
            Title.Enabled = true;
            Title.AutoSize = false;
            Title.BorderStyle = BorderStyle.None;
            Title.TextAlign = ContentAlignment.MiddleCenter;
            Title.Text = "";
            Title.ForeColor = Color.Yellow;
            Title.BackColor = Color.Black;
            Title.Resize += new EventHandler(Label_Resize);
        }
        /// <summary>
        /// Fits a font between 8 and 72 points to the label's size, measured against a fixed
        /// six-character sample rather than the label's text, so the font depends only on the
        /// label's size.
        /// </summary>
        private void Label_Resize(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            l.Font = Toolbox.MaxFont(8, 72, l.Size, "XXXXXX", l.Font);
        }
        /// <summary>
        /// Fits the button font against the fixed sample "DOWN ", so Up and Down, which always
        /// share one size, get the same font.
        /// </summary>
        private void b_Resize(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            b.Font = Toolbox.MaxFont(8, 72, b.Size, "DOWN ", b.Font);
        }
        private void RangeEntry_Resize(object sender, EventArgs e)
        {
            ArrangeControls();
        }
        /// <summary>
        /// Places each child at a percentage of the control's size using integer arithmetic, which
        /// truncates. At the default 501x328, Title gets Left 25, Width 450, Top 32 and Height 65.
        /// </summary>
        private void ArrangeControls()
        {
            if (!ControlsLoaded)
            {
                return;
            }
            Title.Left = 5 * Width / 100;
            Title.Width = 90 * Width / 100;
            Title.Top = Height / 10;
            Title.Height = 2 * Height / 10;

            // Value spans 5% to 60% of the width, Units spans 60% to 75%, and the Up/Down column
            // starts at 80%. At 328 high, Value gets Top 104 and Height 82.
            Value.Left = 5 * Width / 100;
            Value.Width = 55 * Width / 100;
            Value.Top = 32 * Height / 100;
            Value.Height = Height / 4;

            Units.Left = 60 * Width / 100;
            Units.Width = 15 * Width / 100;
            Units.Top = 32 * Height / 100;
            Units.Height = Height / 4;


            // Up starts at 32% of the height and Down at 45%, each 13% tall, so Down begins
            // exactly where Up ends.
            Up.Left = 8 * Width / 10;
            Up.Width = 15 * Width / 100;
            Up.Top = 32 * Height / 100;
            Up.Height = 13 * Height / 100;

            Down.Left = 8 * Width / 10;
            Down.Width = 15 * Width / 100;
            Down.Top = 45 * Height / 100;
            Down.Height = 13 * Height / 100;

            // The OK button is centred: Left 40% and Width 20%, which gives 200 and 100 at a width
            // of 501.
            Exit.Left = 4 * Width / 10;
            Exit.Width = 2 * Width / 10;
            Exit.Top = 3 * Height / 5;
            Exit.Height = Height / 5;
        }
        private void RangeEntry_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Draws a white rounded border inset 20 pixels from each edge.
            using (Pen pen = new Pen(Color.White, 5)) Toolbox.DrawRoundRect(g, pen, 20, 20, Width - 40, Height - 40, 20);
        }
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "RangeEntry";
            this.Size = new System.Drawing.Size(501, 328);
            this.Load += new System.EventHandler(this.RangeEntry_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RangeEntry_Paint);
            this.Resize += new System.EventHandler(this.RangeEntry_Resize);
            this.ResumeLayout(false);
        }
    }
}
