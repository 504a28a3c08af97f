/*
 * Shows the scan frequencies held in FlStorage in a list box next to a seven-button menu, and
 * turns button presses into Return events or list edits. Load fills page 0 of the label table,
 * builds the ButtonMenu and subscribes to its Return event. Each press goes through bm_Return to
 * ProcessButtonPress, which either raises this control's own Return with a State for the owner or
 * saves, opens or clears the list. OPEN and CLEAR change FlStorage first, and the list box is then
 * rebuilt from it by LoadFrequencyList.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ZallaRo {
    public class FrequencyList : UserControl {
        private const int BUTTONS_PER_MENU = 7;
        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private System.ComponentModel.IContainer components = null;
        private ListBox lbFrequencies;
        private Label FrequencyListHeader;
        private ButtonMenu bm;
        /// <summary>
        /// Button labels indexed [page, button]. Only page 0 is filled, in FrequencyList_Load, and
        /// LoadButtons copies one row onto the menu.
        /// </summary>
        private string[,] PageText = new string[5, BUTTONS_PER_MENU];
        /// <summary>
        /// Holds the page whose labels are on the menu. It stays PAGE_NONE until Load calls
        /// LoadButtons(0), and ProcessButtonPress multiplies it by 100 to build the case number.
        /// </summary>
        private volatile int CurrentPage = PAGE_NONE;
        private volatile bool WaitingOnAdd;

        /// <summary>
        /// FlStorage is not read here or in Load, so the list box stays empty until Restore or a
        /// list action fills it.
        /// </summary>
        public FrequencyList(Control c) {
            InitializeComponent();
            this.Parent = c;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lbFrequencies = new ListBox();
            this.FrequencyListHeader = new Label();
            this.SuspendLayout();
            // 
            // lbFrequencies
            // 
            this.lbFrequencies.BackColor = System.Drawing.Color.Khaki;
            this.lbFrequencies.BorderStyle = BorderStyle.FixedSingle;
            this.lbFrequencies.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFrequencies.ForeColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.lbFrequencies.FormattingEnabled = true;
            this.lbFrequencies.ItemHeight = 33;
            this.lbFrequencies.Location = new System.Drawing.Point(37, 114);
            this.lbFrequencies.Name = "lbFrequencies";
            this.lbFrequencies.Size = new System.Drawing.Size(648, 266);
            this.lbFrequencies.TabIndex = 0;
            // 
            // FrequencyListHeader
            // 
            this.FrequencyListHeader.BackColor = System.Drawing.Color.Khaki;
            this.FrequencyListHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrequencyListHeader.ForeColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.FrequencyListHeader.Location = new System.Drawing.Point(37, 64);
            this.FrequencyListHeader.Name = "FrequencyListHeader";
            this.FrequencyListHeader.Size = new System.Drawing.Size(648, 47);
            this.FrequencyListHeader.TabIndex = 1;
            this.FrequencyListHeader.Text = "Frequencies to Scan (MHz)";
            this.FrequencyListHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrequencyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.FrequencyListHeader);
            this.Controls.Add(this.lbFrequencies);
            this.Name = "FrequencyList";
            this.Size = new System.Drawing.Size(709, 445);
            this.Load += new EventHandler(this.FrequencyList_Load);
            this.Paint += new PaintEventHandler(this.FrequencyList_Paint);
            this.Resize += new EventHandler(this.FrequencyList_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides and disables the control and shrinks it to 0×0 with docking off, so it takes no
        /// space while another screen is shown; Restore undoes this.
        /// </summary>
        public void Hibernate() {
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }

        /// <summary>
        /// Docks the control to fill its parent again and rebuilds the list, so it shows
        /// FlStorage's current content.
        /// </summary>
        public void Restore() {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;
            LoadFrequencyList();
        }

        // loads frequency list from frequency list storage
        public void LoadFrequencyList() {
            // Asks storage to refresh first, then rebuilds the list box by index from 0 to
            // GetFrequencyCount()-1. SAVE writes these items back out in the same order.
            FlStorage.UpdateFrequencyList();
            lbFrequencies.Items.Clear();
            int count = FlStorage.GetFrequencyCount();
            for (int i = 0; i < count; i++) {
                lbFrequencies.Items.Add(FlStorage.GetFrequency(i));
            }
        }

        // custom events
        public event ReturnEventHandler Return;
        protected virtual void OnReturn(ReturnEventArgs e) {
            Return(this, e);
        }

        /// <summary>
        /// Builds the menu here rather than in the constructor, which is why Resize must check bm
        /// for null.
        /// </summary>
        private void FrequencyList_Load(object sender, EventArgs e) {
            PageText[0, 0] = "A / H";
            PageText[0, 1] = "B / G";
            PageText[0, 2] = "CUSTOM";
            PageText[0, 3] = "SAVE";
            PageText[0, 4] = "OPEN";
            PageText[0, 5] = "CLEAR";
            PageText[0, 6] = "BACK";

            bm = new ButtonMenu(this);
            // Sets the first menu position: 13% of the width starting at 86%, 10 px from top and
            // bottom. Resize later uses 83% and 15% with 30 px margins.
            bm.Left = (86 * this.Width) / 100;
            bm.Top = 10;
            bm.Width = (13 * this.Width) / 100;
            bm.Height = this.Height - 20;
            bm.AddButtons(7);
            bm.BorderColor = System.Drawing.Color.Khaki;
            bm.ForeColor = System.Drawing.Color.Khaki;
            bm.BackColor = System.Drawing.Color.Black;
            // Puts page 0's labels on the seven buttons and sets CurrentPage to 0, so presses map
            // to cases 0–6.
            LoadButtons(0);
            bm.Return += new ReturnEventHandler(bm_Return);
        }

        void bm_Return(object sender, ReturnEventArgs e) {
            ProcessButtonPress(e.Mode);
        }

        private void ProcessButtonPress(int index) {
            string filename = "";
            // Combines page and button: page 0, button 3 gives 0*100+3 = 3, the SAVE case. A
            // number with no matching case does nothing.
            int mode = CurrentPage * 100 + index;
            switch (mode) {
                case 0: // A/H band(s)
                    OnReturn(new ReturnEventArgs(State.FREQUENCY_LIST_AH));
                    break;
                case 1: // B/G band(s)
                    OnReturn(new ReturnEventArgs(State.FREQUENCY_LIST_BG));
                    break;
                case 2: // Configure custom band(s)
                    OnReturn(new ReturnEventArgs(State.FREQUENCY_LIST_CUSTOM));
                    break;
                case 3: // SAVE
                    // The file holds a fixed header line, then the item count, then one frequency
                    // per line; OPEN reads it back in the same order.
                    if (Utilities.SaveFile("Save Frequency List", "Frequency List Files", "flf", out filename)) {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename)) {
                            sw.WriteLine("EVRAFEN YellowJacket Dormenex Frequency List");
                            sw.WriteLine(lbFrequencies.Items.Count.ToString());
                            for (int i = 0; i < lbFrequencies.Items.Count; i++) {
                                sw.WriteLine(lbFrequencies.Items[i]);
                            }
                        }
                    }
                    break;
                case 4: // OPEN
                    if (Utilities.RestoreFile("Open Frequency List", "Frequency List Files", "flf", out filename)) {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(filename)) {
                            double frequency = 0.0;
                            sr.ReadLine();  // skip file header
                            UInt16 count;
                            // A file whose count line is missing or not a number is no frequency
                            // list: the current list stays.
                            if (!UInt16.TryParse(sr.ReadLine(), out count)) break;
                            // Storage is cleared only after the count parses, then refilled with
                            // one line per counted item. A line that fails to parse, or a file
                            // shorter than the count (ReadLine then gives null), adds 0.0, because
                            // TryParse sets frequency to 0 on failure.
                            FlStorage.ClearAll();
                            for (int i = 0; i < count; i++) {
                                double.TryParse(sr.ReadLine(), out frequency);
                                FlStorage.AddFrequency(frequency);
                            }
                            FlStorage.UpdateFrequencyList();
                            LoadFrequencyList();
                        }
                    }
                    break;
                case 5: // CLEAR
                    // Empties storage and rebuilds the list box from it, leaving an empty list.
                    FlStorage.ClearAll();
                    LoadFrequencyList();
                    break;
                case 6: // BACK
                    OnReturn(new ReturnEventArgs(State.WIFI));
                    break;
            }
        }

        /// <summary>
        /// Writes row page of PageText onto buttons 0–6 and only then records the page, so
        /// CurrentPage names the labels on screen.
        /// </summary>
        private void LoadButtons(int page) {
            for (int i = 0; i < BUTTONS_PER_MENU; i++) {
                bm.UpdateButton(i, PageText[page, i]);
            }
            CurrentPage = page;
        }

        /// <summary>
        /// Lays out the screen in proportion to its size. At 1000×600 the menu sits at x=830 and is
        /// 150 wide and 540 tall; the header is at (50,50), 770 wide and 60 tall; the list starts
        /// at y=120, is 450 tall and uses a 30 px font.
        /// </summary>
        private void FrequencyList_Resize(object sender, EventArgs e) {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            bm.Left = (83 * this.Width) / 100;
            bm.Top = 30;
            bm.Width = (15 * this.Width) / 100;
            bm.Height = this.Height - 60;

            FrequencyListHeader.Left = 50;
            FrequencyListHeader.Top = 50;
            // Header and list both end 10 px left of the menu's left edge.
            FrequencyListHeader.Width = bm.Left - 60;
            FrequencyListHeader.Height = this.Height / 10;

            lbFrequencies.Left = 50;
            lbFrequencies.Top = FrequencyListHeader.Bottom + 10;
            lbFrequencies.Width = bm.Left - 60;
            lbFrequencies.Height = this.Height - 30 - lbFrequencies.Top;

            // Skips the font rebuild when the list is 10 px tall or less. Otherwise the font size
            // is a fifteenth of the list height in pixels, never below 20.
            if (lbFrequencies.Height > 10) {
                System.Drawing.Font smallFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace,
                    Math.Max(lbFrequencies.Height / 15, 20), System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Pixel);

                lbFrequencies.Font = smallFont;
                // Header and list share one monospace font object.
                FrequencyListHeader.Font = smallFont;
            }
        }

        private void FrequencyList_Paint(object sender, PaintEventArgs e) {
            System.Drawing.Graphics g = e.Graphics;
            // Draws a 5 px khaki rounded frame inset 20 px from each edge.
            using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Khaki, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, this.Width - 40, this.Height - 40, 20);
        }
    }
}
