/*
 * Lets the user pick a data log and an output text file, then converts the log with
 * PostProcess.Run while a progress bar follows the work. FILE and PROCESS act on this screen.
 * TYPE, OPTIONS and MAIN raise Return with a State number so the owner can switch screens.
 * ShowSettings rewrites the four lines from ChosenFile, OutputFile and PostProcess's static
 * settings. Restore calls it too, so settings changed on other screens show up when this screen
 * comes back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace ZallaRo
{
    /// <summary>
    /// Data Process screen (4): chooses a data log and turns it into a delimited text file with
    /// PostProcess, showing the files, the data type and options in force, and the progress.
    /// </summary>
    public class DataProcess : UserControl
    {
        private ButtonMenu bm;
        private Label TitleLabel = new Label();
        private Label[] Lines = new Label[4];
        private ProgressBarPlus Progress;
        /// <summary>
        /// Null until FILE picks a log; while it is null, InputFile falls back to Log.FileName.
        /// </summary>
        private string ChosenFile;
        /// <summary>
        /// Starts empty, so the text-file line shows no name until PROCESS has saved one.
        /// </summary>
        private string OutputFile = "";

        public DataProcess(Control c)
        {
            BackColor = Color.Black;
            TitleLabel.Parent = this;
            TitleLabel.ForeColor = Color.White;
            TitleLabel.Font = new Font(FontFamily.GenericSansSerif, 21.75F, FontStyle.Italic | FontStyle.Underline);
            TitleLabel.Text = "Data Process";
            for (int i = 0; i < Lines.Length; i++)
            {
                Lines[i] = new Label();
                Lines[i].Parent = this;
                Lines[i].ForeColor = Color.Yellow;
                Lines[i].Font = new Font(FontFamily.GenericSansSerif, 14.25F);
            }
            Progress = new ProgressBarPlus(this);

            bm = new ButtonMenu(this);
            bm.DrawColor = Color.White;
            bm.BaseColor = Color.Black;
            bm.BorderColor = Color.White;
            bm.AddButtons(5);
            string[] text = { "FILE", "TYPE", "OPTIONS", "PROCESS", "MAIN" };
            for (int i = 0; i < text.Length; i++)
                bm.UpdateButton(i, text[i]);
            bm.Return += bm_Return;

            Paint += new PaintEventHandler(DataProcess_Paint);
            Resize += new EventHandler(DataProcess_Resize);
            Parent = c;
        }

        /// <summary>
        /// The log to read: the data log's file until FILE chooses another.
        /// </summary>
        private string InputFile
        {
            get { return ChosenFile ?? Log.FileName; }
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
            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;
            ShowSettings();
        }

        public event ReturnEventHandler Return;
        /// <summary>
        /// Passes the requested State number to whoever handles Return.
        /// </summary>
        protected virtual void OnReturn(ReturnEventArgs e) { Return(this, e); }

        private void bm_Return(object sender, ReturnEventArgs e)
        {
            String name;
            switch (e.Mode)
            {
                case 0:
                    // ChosenFile changes only when the dialog returns true, so a cancelled choice
                    // keeps the previous log.
                    if (Utilities.RestoreFile("Data Log", "SeldaFen Dormenex Files", "lanralor", out name))
                        ChosenFile = name;
                    break;
                case 1:
                    // The screen-switching buttons return at once and skip ShowSettings, because
                    // Restore refreshes the lines when this screen is shown again.
                    OnReturn(new ReturnEventArgs(State.PP_DATA_TYPE));
                    return;
                case 2:
                    OnReturn(new ReturnEventArgs(State.DATA_OPTIONS));
                    return;
                case 3:
                    // The && stops at a missing log, so no save dialog opens unless the input file
                    // exists.
                    if (File.Exists(InputFile) && Utilities.SaveFile("Data Process", "Text Files", "txt", out name))
                    {
                        OutputFile = name;
                        // Each progress value is cast to ushort for the bar, and Update repaints
                        // the bar at once rather than waiting for the message loop.
                        PostProcess.Run(InputFile, OutputFile, p => { Progress.Value = (ushort)p; Progress.Update(); });
                    }
                    break;
                case 4:
                    OnReturn(new ReturnEventArgs(State.MAIN_MENU));
                    return;
            }
            // Only FILE and PROCESS reach this point, so the lines show the newly chosen log or
            // text file name.
            ShowSettings();
        }

        private void ShowSettings()
        {
            Lines[0].Text = "Log file:  " + Path.GetFileName(InputFile);
            Lines[1].Text = "Text file: " + Path.GetFileName(OutputFile);
            // DT_SPECTRUM reads SPECTRUM; any other data type shows WIFI MULTIPATH when
            // WiFiDataType is 1 and WIFI otherwise.
            Lines[2].Text = "Data type: " + (PostProcess.DataType == PostProcess.DT_SPECTRUM ? "SPECTRUM" : PostProcess.WiFiDataType == 1 ? "WIFI MULTIPATH" : "WIFI");
            // The stored numbers are cast to the enums so that their names print; for example,
            // DelimiterType 1 shows COMMA.
            Lines[3].Text = "Options:   " + (FileDelimiter)PostProcess.DelimiterType + ", " + (UnitType)PostProcess.UnitType
                + (PostProcess.HeaderNeeded ? ", HEADER" : ", NO HEADER");
        }

        private void DataProcess_Resize(object sender, EventArgs e)
        {
            // The menu takes the band from 83% to 98% of the width; for example, at 800 px wide it
            // gets Left 664 and Width 120.
            bm.Left = 83 * this.Width / 100;
            bm.Top = 25;
            bm.Width = 15 * this.Width / 100;
            bm.Height = Height - 50;

            int Left = 60;
            int Width = bm.Left - 30 - Left;
            // Six equal rows share the height less 100 px: the title, four lines and the progress
            // bar. For example, Height 700 gives Spacing 100, with 90 px rows at Top 45, 145 and
            // so on down to 545.
            int Spacing = (Height - 100) / 6;
            int Top = 45;
            TitleLabel.SetBounds(Left, Top, Width, Spacing - 10);
            for (int i = 0; i < Lines.Length; i++)
            {
                Top += Spacing;
                Lines[i].SetBounds(Left, Top, Width, Spacing - 10);
            }
            // Top still holds the last line's position, so the bar sits one row below it.
            Progress.SetBounds(Left, Top + Spacing, Width, Spacing - 10);
        }

        private void DataProcess_Paint(object sender, PaintEventArgs e)
        {
            Evrafen.Toolbox.DrawRoundRect(e.Graphics, new Pen(Color.White, 5), 20, 20, Width - 40, Height - 40, 20);
        }
    }
}
