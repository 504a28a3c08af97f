/*
 * Shows the state of the shared Log (file name, size, open status and write mode) and drives it
 * from a five-button ButtonMenu on the right. Load fills two pages of button captions, builds the
 * menu and subscribes to its Return event. ProcessButtonPress maps each press to a Log action or a
 * page switch, then refreshes the labels. A one-second timer refreshes status, colour and byte
 * count, Resize lays out the labels relative to the menu, and Paint frames them with rounded
 * rectangles.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace ZallaRo
{
    public partial class DataLog : UserControl
    {
        /// <summary>
        /// Each page value is both a row of PageText and the hundreds digit of the key in
        /// ProcessButtonPress; PAGE_NONE means no page has been loaded yet.
        /// </summary>
        private const int PAGE_NONE = -1;
        private const int PAGE_MAIN = 0;
        private const int PAGE_MAIN_2 = 1;

        private ButtonMenu bm;
        /// <summary>
        /// Rows are pages and columns are the five buttons; only rows 0 and 1 are filled, in Load.
        /// </summary>
        private String[,] PageText = new String[50, 5];
        private int CurrentPage = PAGE_NONE;

        public DataLog(Control c)
        {
            InitializeComponent();
            Parent = c;
        }

        public void Hibernate()
        {
            // Undocking comes before the size is zeroed so that Fill docking does not resize the
            // control back; Restore docks to Fill again and gets its size from the parent.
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
        }

        /// <summary>
        /// Any page other than 0 or 1 would pass null captions. Setting CurrentPage makes later
        /// presses decode against this page.
        /// </summary>
        private void LoadButtons(int page)
        {
            for (int i = 0; i <= 4; ++i)
                bm.UpdateButton(i, PageText[page, i]);
            CurrentPage = page;
        }

        public event ReturnEventHandler Return;
        /// <summary>
        /// ProcessButtonPress raises this with State.MAIN_MENU to ask to leave this screen.
        /// </summary>
        protected virtual void OnReturn(ReturnEventArgs e) { Return(this, e); }

        private void DataLog_Load(object sender, EventArgs e)
        {
            PageText[PAGE_MAIN, 0] = "FILE";
            PageText[PAGE_MAIN, 1] = "START";
            PageText[PAGE_MAIN, 2] = "STOP";
            PageText[PAGE_MAIN, 3] = "MODE";
            PageText[PAGE_MAIN, 4] = "MAIN";
            PageText[PAGE_MAIN_2, 0] = "APPEND";
            PageText[PAGE_MAIN_2, 1] = "OVERWRITE";
            PageText[PAGE_MAIN_2, 2] = "";
            PageText[PAGE_MAIN_2, 3] = "";
            PageText[PAGE_MAIN_2, 4] = "BACK";
            // This is the starting menu geometry. For a width of 523, Left = 86*523/100 = 449 and
            // Width = 67. Resize replaces these values later.
            bm = new ButtonMenu(this);
            bm.Left = 86 * Width / 100;
            bm.Top = 10;
            bm.Width = 13 * Width / 100;
            bm.Height = Height - 20;
            bm.DrawColor = Color.White;
            bm.BaseColor = Color.Black;
            bm.BorderColor = Color.White;
            bm.AddButtons(5);
            LoadButtons(PAGE_MAIN);
            bm.Return += bm_Return;
            LogFile.Text = Path.GetFileName(Log.FileName);
            Bytes.Text = Log.FileSize.ToString();
            Status.Text = Log.GetStatusString();
            // Here a WriteMode of 0 shows APPEND.
            Mode.Text = Log.WriteMode == 0 ? "APPEND" : "OVERWRITE";
        }
        private void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }
        private void ProcessButtonPress(int index)
        {
            String newFileName;
            // The key is page*100 + button. For example, page 1 with button 4 gives 104, which
            // returns to the main page, while keys 102 and 103 (blank buttons) do nothing.
            int CurrentState = CurrentPage * 100 + index;
            switch (CurrentState)
            {
                // Main page
                case PAGE_MAIN * 100 + 0:
                    // Log.FileName changes only when SaveFile returns true.
                    if (Utilities.SaveFile("Data Log", "SeldaFen Dormenex Files", "lanralor", out newFileName))
                        Log.FileName = newFileName;
                    break;
                case PAGE_MAIN * 100 + 1:
                    Log.Open();
                    break;
                case PAGE_MAIN * 100 + 2:
                    Log.Close();
                    break;
                case PAGE_MAIN * 100 + 3:
                    LoadButtons(PAGE_MAIN_2);
                    break;
                case PAGE_MAIN * 100 + 4:
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    break;
                case PAGE_MAIN_2 * 100 + 0:
                    Log.WriteMode = Log.WM_APPEND;
                    break;
                case PAGE_MAIN_2 * 100 + 1:
                    Log.WriteMode = Log.WM_OVERWRITE;
                    break;
                case PAGE_MAIN_2 * 100 + 4:
                    LoadButtons(PAGE_MAIN);
                    break;
                case PAGE_MAIN_2 * 100 + 2:
                    break;
                case PAGE_MAIN_2 * 100 + 3:
                    break;
            }
            // Labels refresh after every press, including presses that match no case. Bytes here
            // comes from Log.FileSize, whereas the timer uses Log.Bytes.
            LogFile.Text = Path.GetFileName(Log.FileName);
            Bytes.Text = Log.FileSize.ToString();
            Status.Text = Log.GetStatusString();
            // Only WM_APPEND shows APPEND. Any other value shows OVERWRITE.
            if (Log.WriteMode == Log.WM_APPEND)
                Mode.Text = "APPEND";
            else
                Mode.Text = "OVERWRITE";
        }

        /* Resizing relative to one particular point */
        private void DataLog_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the screen before Load.
            if (bm == null) return;

            // Our button stack
            bm.Left = 83 * this.Width / 100;
            // For a width of 523: bm.Left = 434 and bm.Width = 78.
            bm.Top = 25;
            bm.Width = 15 * this.Width / 100;
            bm.Height = Height - 50;

            // The local Width hides the property, so the control's width is read as this.Width.
            // For a 523x343 control: Right = 404, LabelWidth = 94-30 = 64, ValueLeft = 174,
            // ValueWidth = 230, Spacing = 57 and Top = 55.
            int Left = 60;
            int Right = bm.Left - 30;
            int Width = Right - Left;
            int Top = bm.Top + 30;
            int Spacing = Height / 6;
            int LabelWidth = 18 * this.Width / 100 - 30;
            int ValueLeft = Left + LabelWidth + 50;
            int ValueWidth = Right - ValueLeft;

            // Title
            TitleLabel.Left = Left;
            TitleLabel.Top = Top;
            TitleLabel.Width = Width;

            // Fields
            Top += Spacing;
            // Each row moves down by Spacing; in the example the rows sit at 112, 169, 226 and
            // 283.
            LogFileLabel.Left = Left;
            LogFileLabel.Top = Top;
            LogFileLabel.Width = LabelWidth;
            LogFile.Left = ValueLeft;
            LogFile.Top = Top;
            LogFile.Width = ValueWidth;
            Top += Spacing;
            BytesLabel.Left = Left;
            BytesLabel.Top = Top;
            BytesLabel.Width = LabelWidth;
            Bytes.Left = ValueLeft;
            Bytes.Top = Top;
            Bytes.Width = ValueWidth;
            Top += Spacing;
            StatusLabel.Left = Left;
            StatusLabel.Top = Top;
            StatusLabel.Width = LabelWidth;
            Status.Left = ValueLeft;
            Status.Top = Top;
            Status.Width = ValueWidth;
            Top += Spacing;
            ModeLabel.Left = Left;
            ModeLabel.Top = Top;
            ModeLabel.Width = LabelWidth;
            Mode.Left = ValueLeft;
            Mode.Top = Top;
            Mode.Width = ValueWidth;
        }

        private void DataLog_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The pen is shared by every frame and disposed once after the last draw.
            Pen p = new Pen(Color.White, 5);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, TitleLabel);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, LogFileLabel);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, LogFile);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, BytesLabel);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, Bytes);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, StatusLabel);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, Status);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, ModeLabel);
            Evrafen.Toolbox.EnclosingRoundRect(g, p, Mode);
            // Highlight screen boundaries
            Evrafen.Toolbox.DrawRoundRect(g, p, 20, 20, Width - 40, Height - 40, 20);
            p.Dispose();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // With the designer's 1000 ms interval this runs once a second, and only this path
            // updates the status colour.
            Status.Text = Log.GetStatusString();
            Status.ForeColor = Log.GetColor();
            Bytes.Text = Log.Bytes.ToString();
        }
    }
}
