/*
 * Shows output settings as three groups of button-style radio buttons (field delimiter, header
 * record, numeric units) beside a ButtonMenu whose only labelled slot is BACK. Load builds the
 * menu and subscribes to its Return event. A press is decoded from CurrentPage and the slot index;
 * BACK copies the checked buttons into PostProcess, saves them, then raises this control's Return.
 * Restore re-checks buttons from PostProcess, Hibernate collapses the control, and the Resize
 * handlers lay out the panels in proportion to its size.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ZallaRo
{
    public class Options : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.Panel UnitsPanel;
        private System.Windows.Forms.RadioButton UnitsMetric;
        private System.Windows.Forms.RadioButton UnitsEnglish;
        private System.Windows.Forms.Label Units;
        private System.Windows.Forms.Panel DelimiterPanel;
        private System.Windows.Forms.RadioButton Comma;
        private System.Windows.Forms.RadioButton Space;
        private System.Windows.Forms.RadioButton Semicolon;
        private System.Windows.Forms.RadioButton Tab;
        private System.Windows.Forms.Label FieldDelimiter;
        private System.Windows.Forms.Panel HeaderPanel;
        private System.Windows.Forms.RadioButton HeaderNo;
        private System.Windows.Forms.RadioButton HeaderYes;
        private System.Windows.Forms.Label HeaderRecord;

        private ButtonMenu bm;
        /// <summary>
        /// Button labels indexed by page and menu slot. Only the PAGE_MAIN row is filled, and
        /// LoadButtons reads columns 0 to 4, so a page must lie in 0 to 49.
        /// </summary>
        private string[,] PageText = new string[50, 5];
        /// <summary>
        /// Stays PAGE_NONE until Options_Load calls LoadButtons(PAGE_MAIN).
        /// </summary>
        private int CurrentPage = PAGE_NONE;
  
        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The initial checks set here (TAB, NO, ENGLISH) stand until Restore copies PostProcess
        /// values in, and the Resize handlers replace these fixed positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.UnitsPanel = new System.Windows.Forms.Panel();
            this.UnitsMetric = new System.Windows.Forms.RadioButton();
            this.UnitsEnglish = new System.Windows.Forms.RadioButton();
            this.Units = new System.Windows.Forms.Label();
            this.DelimiterPanel = new System.Windows.Forms.Panel();
            this.Comma = new System.Windows.Forms.RadioButton();
            this.Space = new System.Windows.Forms.RadioButton();
            this.Semicolon = new System.Windows.Forms.RadioButton();
            this.Tab = new System.Windows.Forms.RadioButton();
            this.FieldDelimiter = new System.Windows.Forms.Label();
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.HeaderNo = new System.Windows.Forms.RadioButton();
            this.HeaderYes = new System.Windows.Forms.RadioButton();
            this.HeaderRecord = new System.Windows.Forms.Label();
            this.UnitsPanel.SuspendLayout();
            this.DelimiterPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.White;
            this.Title.Location = new System.Drawing.Point(250, 18);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(669, 37);
            this.Title.TabIndex = 4;
            this.Title.Text = "                           Output Options";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UnitsPanel
            // 
            this.UnitsPanel.BackColor = System.Drawing.Color.Black;
            this.UnitsPanel.Controls.Add(this.UnitsMetric);
            this.UnitsPanel.Controls.Add(this.UnitsEnglish);
            this.UnitsPanel.Controls.Add(this.Units);
            this.UnitsPanel.Location = new System.Drawing.Point(28, 336);
            this.UnitsPanel.Name = "UnitsPanel";
            this.UnitsPanel.Size = new System.Drawing.Size(394, 190);
            this.UnitsPanel.TabIndex = 20;
            this.UnitsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.UnitsPanel_Paint);
            this.UnitsPanel.Resize += new System.EventHandler(this.UnitsPanel_Resize);
            // 
            // UnitsMetric
            // 
            this.UnitsMetric.Appearance = System.Windows.Forms.Appearance.Button;
            this.UnitsMetric.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.UnitsMetric.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.UnitsMetric.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.UnitsMetric.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UnitsMetric.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsMetric.ForeColor = System.Drawing.Color.Cyan;
            this.UnitsMetric.Location = new System.Drawing.Point(194, 94);
            this.UnitsMetric.Name = "UnitsMetric";
            this.UnitsMetric.Size = new System.Drawing.Size(139, 56);
            this.UnitsMetric.TabIndex = 22;
            this.UnitsMetric.Text = "METRIC";
            this.UnitsMetric.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.UnitsMetric.UseVisualStyleBackColor = true;
            this.UnitsMetric.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // UnitsEnglish
            // 
            this.UnitsEnglish.Appearance = System.Windows.Forms.Appearance.Button;
            this.UnitsEnglish.CausesValidation = false;
            this.UnitsEnglish.Checked = true;
            this.UnitsEnglish.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.UnitsEnglish.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.UnitsEnglish.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.UnitsEnglish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UnitsEnglish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsEnglish.ForeColor = System.Drawing.Color.Cyan;
            this.UnitsEnglish.Location = new System.Drawing.Point(38, 94);
            this.UnitsEnglish.Name = "UnitsEnglish";
            this.UnitsEnglish.Size = new System.Drawing.Size(139, 56);
            this.UnitsEnglish.TabIndex = 21;
            this.UnitsEnglish.TabStop = true;
            this.UnitsEnglish.Text = "ENGLISH";
            this.UnitsEnglish.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.UnitsEnglish.UseVisualStyleBackColor = true;
            this.UnitsEnglish.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // Units
            // 
            this.Units.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Units.ForeColor = System.Drawing.Color.Cyan;
            this.Units.Location = new System.Drawing.Point(33, 36);
            this.Units.Name = "Units";
            this.Units.Size = new System.Drawing.Size(171, 29);
            this.Units.TabIndex = 20;
            this.Units.Text = "Numerical Units";
            // 
            // DelimiterPanel
            // 
            this.DelimiterPanel.Controls.Add(this.Comma);
            this.DelimiterPanel.Controls.Add(this.Space);
            this.DelimiterPanel.Controls.Add(this.Semicolon);
            this.DelimiterPanel.Controls.Add(this.Tab);
            this.DelimiterPanel.Controls.Add(this.FieldDelimiter);
            this.DelimiterPanel.Location = new System.Drawing.Point(28, 77);
            this.DelimiterPanel.Name = "DelimiterPanel";
            this.DelimiterPanel.Size = new System.Drawing.Size(394, 236);
            this.DelimiterPanel.TabIndex = 21;
            this.DelimiterPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DelimiterPanel_Paint);
            this.DelimiterPanel.Resize += new System.EventHandler(this.DelimiterPanel_Resize);
            // 
            // Comma
            // 
            this.Comma.Appearance = System.Windows.Forms.Appearance.Button;
            this.Comma.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Comma.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Comma.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Comma.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Comma.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Comma.ForeColor = System.Drawing.Color.Lime;
            this.Comma.Location = new System.Drawing.Point(206, 65);
            this.Comma.Name = "Comma";
            this.Comma.Size = new System.Drawing.Size(139, 56);
            this.Comma.TabIndex = 21;
            this.Comma.Text = "COMMA";
            this.Comma.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Comma.UseVisualStyleBackColor = true;
            this.Comma.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // Space
            // 
            this.Space.Appearance = System.Windows.Forms.Appearance.Button;
            this.Space.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Space.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Space.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Space.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Space.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Space.ForeColor = System.Drawing.Color.Lime;
            this.Space.Location = new System.Drawing.Point(50, 137);
            this.Space.Name = "Space";
            this.Space.Size = new System.Drawing.Size(139, 56);
            this.Space.TabIndex = 20;
            this.Space.Text = "SPACE";
            this.Space.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Space.UseVisualStyleBackColor = true;
            this.Space.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // Semicolon
            // 
            this.Semicolon.Appearance = System.Windows.Forms.Appearance.Button;
            this.Semicolon.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Semicolon.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Semicolon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Semicolon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Semicolon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Semicolon.ForeColor = System.Drawing.Color.Lime;
            this.Semicolon.Location = new System.Drawing.Point(206, 137);
            this.Semicolon.Name = "Semicolon";
            this.Semicolon.Size = new System.Drawing.Size(139, 56);
            this.Semicolon.TabIndex = 19;
            this.Semicolon.Text = "SEMICOLON";
            this.Semicolon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Semicolon.UseVisualStyleBackColor = true;
            this.Semicolon.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // Tab
            // 
            this.Tab.Appearance = System.Windows.Forms.Appearance.Button;
            this.Tab.Checked = true;
            this.Tab.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Tab.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Tab.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.Tab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tab.ForeColor = System.Drawing.Color.Lime;
            this.Tab.Location = new System.Drawing.Point(50, 65);
            this.Tab.Name = "Tab";
            this.Tab.Size = new System.Drawing.Size(139, 56);
            this.Tab.TabIndex = 18;
            this.Tab.TabStop = true;
            this.Tab.Text = "TAB";
            this.Tab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Tab.UseVisualStyleBackColor = true;
            this.Tab.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // FieldDelimiter
            // 
            this.FieldDelimiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FieldDelimiter.ForeColor = System.Drawing.Color.Lime;
            this.FieldDelimiter.Location = new System.Drawing.Point(45, 20);
            this.FieldDelimiter.Name = "FieldDelimiter";
            this.FieldDelimiter.Size = new System.Drawing.Size(171, 29);
            this.FieldDelimiter.TabIndex = 17;
            this.FieldDelimiter.Text = "Field Delimiter";
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Controls.Add(this.HeaderNo);
            this.HeaderPanel.Controls.Add(this.HeaderYes);
            this.HeaderPanel.Controls.Add(this.HeaderRecord);
            this.HeaderPanel.Location = new System.Drawing.Point(506, 77);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(397, 236);
            this.HeaderPanel.TabIndex = 22;
            this.HeaderPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.HeaderPanel_Paint);
            this.HeaderPanel.Resize += new System.EventHandler(this.HeaderPanel_Resize);
            // 
            // HeaderNo
            // 
            this.HeaderNo.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeaderNo.Checked = true;
            this.HeaderNo.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.HeaderNo.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.HeaderNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.HeaderNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeaderNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderNo.ForeColor = System.Drawing.Color.Yellow;
            this.HeaderNo.Location = new System.Drawing.Point(189, 74);
            this.HeaderNo.Name = "HeaderNo";
            this.HeaderNo.Size = new System.Drawing.Size(139, 56);
            this.HeaderNo.TabIndex = 15;
            this.HeaderNo.TabStop = true;
            this.HeaderNo.Text = "NO";
            this.HeaderNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HeaderNo.UseVisualStyleBackColor = true;
            this.HeaderNo.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // HeaderYes
            // 
            this.HeaderYes.Appearance = System.Windows.Forms.Appearance.Button;
            this.HeaderYes.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.HeaderYes.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.HeaderYes.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(64, 64, 0);
            this.HeaderYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HeaderYes.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderYes.ForeColor = System.Drawing.Color.Yellow;
            this.HeaderYes.Location = new System.Drawing.Point(24, 74);
            this.HeaderYes.Name = "HeaderYes";
            this.HeaderYes.Size = new System.Drawing.Size(139, 56);
            this.HeaderYes.TabIndex = 14;
            this.HeaderYes.Text = "YES";
            this.HeaderYes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HeaderYes.UseVisualStyleBackColor = true;
            this.HeaderYes.Resize += new System.EventHandler(this.RadioButton_Resize);
            // 
            // HeaderRecord
            // 
            this.HeaderRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderRecord.ForeColor = System.Drawing.Color.Yellow;
            this.HeaderRecord.Location = new System.Drawing.Point(19, 22);
            this.HeaderRecord.Name = "HeaderRecord";
            this.HeaderRecord.Size = new System.Drawing.Size(262, 29);
            this.HeaderRecord.TabIndex = 13;
            this.HeaderRecord.Text = "Include Header Record";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.HeaderPanel);
            this.Controls.Add(this.DelimiterPanel);
            this.Controls.Add(this.UnitsPanel);
            this.Controls.Add(this.Title);
            this.Name = "Options";
            this.Size = new System.Drawing.Size(943, 556);
            this.Load += new System.EventHandler(this.Options_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Options_Paint);
            this.Resize += new System.EventHandler(this.Options_Resize);
            this.UnitsPanel.ResumeLayout(false);
            this.DelimiterPanel.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Parent is set only after InitializeComponent, so every child control exists when the
        /// control joins its container.
        /// </summary>
        public Options(Control c)
        {
            InitializeComponent();
            this.Parent = c;
        }

        /// <summary>
        /// Undocks and collapses to zero size so the hidden control takes no room in its parent;
        /// Restore reverses this.
        /// </summary>
        public void Hibernate()
        {
            this.Dock = DockStyle.None;
            this.Width = 0;
            this.Height = 0;
            this.Visible = false;
            this.Enabled = false;
        }

        /// <summary>
        /// Docking to Fill sizes the control to its parent, which fires Options_Resize.
        /// RestoreFieldSettings then re-checks buttons from PostProcess, dropping any choice not
        /// saved through BACK.
        /// </summary>
        public void Restore()
        {
            this.Dock = DockStyle.Fill;
            this.Visible = true;
            this.Enabled = true;
            RestoreFieldSettings();
        }


        /// <summary>
        /// Writes a row of PageText into menu slots 0 to 4, then records the page so
        /// ProcessButtonPress decodes presses against the labels now shown.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i <= 4; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }
            CurrentPage = page;
        }

        // Event processing

        public event ReturnEventHandler Return;
        // Invoke the Return event.
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        /// <summary>
        /// Slots 0 to 3 get empty labels and slot 4 reads BACK. AddButtons(5) runs before
        /// LoadButtons, which addresses slots 0 to 4, and the Return handler is attached last. The
        /// 86 and 13 percent placement lasts only until Options_Resize, which uses 83 and 15
        /// percent.
        /// </summary>
        private void Options_Load(object sender, EventArgs e)
        {
            PageText[PAGE_MAIN, 0] = "";
            PageText[PAGE_MAIN, 1] = "";
            PageText[PAGE_MAIN, 2] = "";
            PageText[PAGE_MAIN, 3] = "";
            PageText[PAGE_MAIN, 4] = "BACK";

            bm = new ButtonMenu(this);
            bm.Left = 86 * this.Width / 100;
            bm.Top = 10;
            bm.Width = 13 * this.Width / 100;
            bm.Height = this.Height - 20;
            bm.DrawColor = Color.White;
            bm.BaseColor = Color.Black;
            bm.BorderColor = Color.White;
            bm.AddButtons(5);
            LoadButtons(PAGE_MAIN);

            bm.Return += new ReturnEventHandler(this.bm_Return);
        }

        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }

        /// <summary>
        /// The keycode is page * 100 + slot, so on PAGE_MAIN (0) the BACK slot 4 gives 4, the only
        /// handled case; every other slot is ignored. Settings are saved before Return is raised
        /// with -2, so a listener finds them already stored.
        /// </summary>
        private void ProcessButtonPress(int index)
        {
            int keycode = CurrentPage * 100 + index;
            switch (keycode)
            {
                case 004:
                    SaveFieldSettings();
                    OnReturn(new ReturnEventArgs(-2));
                    break;
            }
        }

        /// <summary>
        /// Places the menu at 83 percent of the width and fits the panels to its left inside a
        /// 30-pixel margin. For 943 by 556: right = 752, width = 722, title 30..92, top = 102,
        /// panel height = (526 - 102) / 2 - 20 = 192. The lower row then starts at 304, with
        /// UnitsPanel and HeaderPanel each 341 wide.
        /// </summary>
        private void Options_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            bm.Left = 83 * this.Width / 100;
            bm.Top = 25;
            bm.Width = 15 * this.Width / 100;
            bm.Height = this.Height - 50;
            int left = 30;
            int right = 83 * this.Width / 100 - 30;
            int top = 30;
            int bottom = this.Height - 30;
            int width = right - left;
            int height = bottom - top;
            int titleheight = height / 8;

            Title.Left = left;
            Title.Top = top;
            Title.Height = titleheight;
            Title.Width = width;

            top = Title.Bottom + 10;
            height = (bottom - top)/2 - 20;


            DelimiterPanel.Top = top;
            DelimiterPanel.Left = left;
            DelimiterPanel.Height = height;
            DelimiterPanel.Width = width - 20;


            top = DelimiterPanel.Bottom + 10;


            HeaderPanel.Top = top;
            HeaderPanel.Left = left + width / 2;
            HeaderPanel.Height = height;
            HeaderPanel.Width = width / 2 - 20;


            UnitsPanel.Top = top;
            UnitsPanel.Left = left;
            UnitsPanel.Height = height;
            UnitsPanel.Width = width / 2 - 20;

        }

        /// <summary>
        /// Draws a rounded border inset 20 pixels on each side; each panel's Paint handler below
        /// repeats this inside its own panel in its group colour.
        /// </summary>
        private void Options_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(Color.White, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, this.Width - 40, this.Height - 40, 20);
        }

        private void DelimiterPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(Color.Lime, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, DelimiterPanel.Width - 40, DelimiterPanel.Height - 40, 20);
        }

        private void HeaderPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(Color.DarkGoldenrod, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, HeaderPanel.Width - 40, HeaderPanel.Height - 40, 20);

        }

        private void UnitsPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
          
            using (Pen pen = new Pen(Color.Aqua, 5)) Evrafen.Toolbox.DrawRoundRect(g, pen, 20, 20, UnitsPanel.Width - 40, UnitsPanel.Height - 40, 20);
        }

        /// <summary>
        /// Lays the four delimiter buttons in one row under the label, each (label width - 30) / 4
        /// wide, so the three 10-pixel gaps fill the label's span. A 702 by 192 panel gives a label
        /// width of 642, buttons 153 wide from x 30 to 672, and a button height of 192 - 100 = 92.
        /// </summary>
        private void DelimiterPanel_Resize(object sender, EventArgs e)
        {
            FieldDelimiter.Top = 30;
            FieldDelimiter.Left = 30;
            FieldDelimiter.Height = 30;
            FieldDelimiter.Width = DelimiterPanel.Width - 60 ;
         
            int top = FieldDelimiter.Bottom + 5;
            int height = DelimiterPanel.Height - 60 - 10 - FieldDelimiter.Height;
            int width = (FieldDelimiter.Width -30) / 4;


            Tab.Top =  top;
            Tab.Left = 30;
            Tab.Height = height;
            Tab.Width = width;


            Comma.Top =    top;
            Comma.Left = Tab.Right + 10;
            Comma.Height = height;
            Comma.Width = width;

            Space.Top = top ;
            Space.Left = Comma.Right + 10;
            Space.Height = height;
            Space.Width = width;

            Semicolon.Top =    top ;
            Semicolon.Left = Space.Right + 10;
            Semicolon.Height = height;
            Semicolon.Width = width;
        }



        /// <summary>
        /// Splits the label width into two buttons with a 10-pixel gap. A 341-wide panel gives a
        /// label width of 281 and buttons 130 wide at x 30 and 170.
        /// </summary>
        private void HeaderPanel_Resize(object sender, EventArgs e)
        {
            HeaderRecord.Top = 30;
            HeaderRecord.Left = 30;
            HeaderRecord.Height = 30;
            HeaderRecord.Width = HeaderPanel.Width - 60;

            
            int height = HeaderPanel.Height - 60 - 10 - HeaderRecord.Height;
            int width = HeaderRecord.Width / 2 - 10;

            HeaderYes.Top = HeaderRecord.Bottom + 5;
            HeaderYes.Left = 30;
            HeaderYes.Height = height;
            HeaderYes.Width = width;

            HeaderNo.Top = HeaderRecord.Bottom + 5;
            HeaderNo.Left = HeaderYes.Right + 10;
            HeaderNo.Height = height;
            HeaderNo.Width = width;
            
        }

        /// <summary>
        /// Same two-button layout as HeaderPanel_Resize, with ENGLISH on the left and METRIC on the
        /// right.
        /// </summary>
        private void UnitsPanel_Resize(object sender, EventArgs e)
        {
            Units.Top = 30;
            Units.Left = 30;
            Units.Height = 30;
            Units.Width = UnitsPanel.Width - 60;


            int height = UnitsPanel.Height - 60 - 10 - Units.Height;
            int width = Units.Width / 2 - 10;

            UnitsEnglish.Top = Units.Bottom + 5;
            UnitsEnglish.Left = 30;
            UnitsEnglish.Height = height;
            UnitsEnglish.Width = width;

            UnitsMetric.Top = Units.Bottom + 5;
            UnitsMetric.Left = UnitsEnglish.Right + 10;
            UnitsMetric.Height = height;
            UnitsMetric.Width = width;
        }

        /// <summary>
        /// Every radio button calls MaxFont with the same sample text, not its own label, so
        /// equal-sized buttons are fitted alike.
        /// </summary>
        private void RadioButton_Resize(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;

            rb.Font = Evrafen.Toolbox.MaxFont(8, 72, rb.Size, "SEMICOLON   ", rb.Font);
        }

        /// <summary>
        /// Semicolon is the fallback when none of the first three is checked, and any units choice
        /// other than ENGLISH saves METRIC. All PostProcess fields are set before SaveToRegistry is
        /// called.
        /// </summary>
        private void SaveFieldSettings()
        {
            if (Tab.Checked)
                PostProcess.DelimiterType = (int)FileDelimiter.TAB;
            else if (Comma.Checked)
                PostProcess.DelimiterType = (int)FileDelimiter.COMMA;
            else if (Space.Checked)
                PostProcess.DelimiterType = (int)FileDelimiter.SPACE;
            else
                PostProcess.DelimiterType = (int)FileDelimiter.SEMICOLON;

            if (UnitsEnglish.Checked)
                PostProcess.UnitType = (int)UnitType.ENGLISH;
            else
                PostProcess.UnitType = (int)UnitType.METRIC;

            PostProcess.HeaderNeeded = HeaderYes.Checked;

            PostProcess.SaveToRegistry();
        }

        /// <summary>
        /// Checking a button unchecks its siblings in the same panel. A DelimiterType outside the
        /// four cases leaves the current delimiter checked, and any UnitType other than ENGLISH
        /// checks METRIC. Only HeaderYes is set here, and SaveFieldSettings likewise reads only
        /// HeaderYes.
        /// </summary>
        private void RestoreFieldSettings()
        {
            
            switch ((FileDelimiter) PostProcess.DelimiterType)
            {
                case FileDelimiter.TAB:
                    Tab.Checked = true;
                    break;
                case FileDelimiter.COMMA:
                    Comma.Checked = true;
                    break;
                case FileDelimiter.SPACE:
                    Space.Checked = true;
                    break;
                case FileDelimiter.SEMICOLON:
                    Semicolon.Checked = true;
                    break;
            }



            if ((UnitType) PostProcess.UnitType == UnitType.ENGLISH)
                UnitsEnglish.Checked = true;
            else
                UnitsMetric.Checked = true;

            HeaderYes.Checked = PostProcess.HeaderNeeded;

        }

        }
}
