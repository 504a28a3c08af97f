/*
 * Shows a live spectrum from an ISpectrum source, with a five-button soft menu and two status
 * lists. The constructor attaches NewSpectrumData to the source. Each call hands over one segment
 * of bins, which is stored in Rssi, searched for the sweep peak and plotted on three grid traces,
 * and then a repaint is posted. A menu press is decoded as page times 100 plus button. An entry
 * that needs a value records DataPending and DataType and raises Return with the entry state the
 * host should show; Restore later applies Settings.NewValue. Update1Needed and Update2Needed let
 * timer1 redraw the status lists on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZallaRo
{
    public partial class Spectrum : UserControl
    {
        /// <summary>
        /// Each page number is a row of PageText and the hundreds part of the code that
        /// ProcessButtonPress switches on. PAGE_NONE holds only until Load selects PAGE_MAIN.
        /// </summary>
        const int PAGE_NONE = -1;
        const int PAGE_MAIN = 0;
        const int PAGE_FREQ_1 = 1;
        const int PAGE_SPAN_1 = 2;
        const int PAGE_AMPL_1 = 3;
        const int PAGE_MAIN_2 = 4;
        const int PAGE_MAIN_3 = 5;
        const int PAGE_MAIN_4 = 6;
        /// <summary>
        /// The marker pages start at 10, so their codes (1000 to 1204) never clash with those of
        /// menu pages 0 to 6.
        /// </summary>
        const int PAGE_MARKER = 10;
        const int PAGE_MARKER_2 = 11;
        const int PAGE_ADJUST = 12;

        /// <summary>
        /// Restore uses DataType to choose which setting receives the value the host's entry screen
        /// leaves in Settings.NewValue.
        /// </summary>
        const int DT_NONE = 1;
        const int DT_CENTER = 1;
        const int DT_SPAN = 2;
        const int DT_START = 3;
        const int DT_STOP = 4;
        const int DT_TRACES = 5;
        const int DT_RESBW = 6;
        const int DT_REFLVL = 7;
        const int DT_SMOOTH = 8;
        const int DT_SCRAVG = 9;
        const int DT_TRIGGER = 10;

        ButtonMenu bm;
        ISpectrum SpecPortal;
        int x, y;
        Grid g;
        /// <summary>
        /// Rssi holds the latest reading of each bin in the current window, indexed by (bin -
        /// RangeStepMin) / stride and sized by InitializeSpectrumMemory.
        /// </summary>
        short[] Rssi;
        /// <summary>
        /// Bin number, not array index, of the highest reading so far in the sweep in progress. It
        /// is copied to Settings.MaxRssiBin when the next sweep starts.
        /// </summary>
        public uint TempMaxRssiBin = 0;
        /// <summary>
        /// Per bin, ScrAvgTotal is the running sum of the readings held in ScrAvgVals, whose lists
        /// keep the newest reading first.
        /// </summary>
        short[] ScrAvgTotal;
        LinkedList<short>[] ScrAvgVals;

        // current page
        int CurrentPage = PAGE_NONE;

        /// <summary>
        /// Rows are pages and columns are the five buttons. A row that is never filled leaves null
        /// labels.
        /// </summary>
        string[,] PageText = new string[50, 5];
        /// <summary>
        /// Set when a menu entry hands over to a host entry screen; Restore applies the value and
        /// then clears it.
        /// </summary>
        bool DataPending = false;

        /// <summary>
        /// These defaults match the X range that Load gives the grid. The first segment replaces
        /// them through InitializeSpectrumMemory.
        /// </summary>
        uint RangeStepMin = 48000;
        uint RangeStepMax = 50000;
        uint Range = 2000;
        /// <summary>
        /// The sweep peak search restarts from -130, so the first reading above that becomes the
        /// new peak.
        /// </summary>
        short TempMaxRssi = -130;

        /// <summary>
        /// Makes the first segment build the bin arrays even when it does not report RangeChanged.
        /// </summary>
        bool FirstData = true;

        int DataType = DT_NONE;

        /// <summary>
        /// The grid and button menu are created in Load, not here. Only the status lists and timers
        /// exist after InitializeComponent.
        /// </summary>
        public Spectrum(Control c, ISpectrum s)
        {
            InitializeComponent();

            // Setting Parent places this control in c's Controls collection.
            this.Parent = c;

            SpecPortal = s;
            // Restore attaches the handler again after Hibernate has detached it.
            SpecPortal.Attach(new SpectrumDataHandler(NewSpectrumData));
        }

        /// <summary>
        /// Draws a yellow rounded frame 20 pixels in from each edge.
        /// </summary>
        private void Spectrum_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Evrafen.Toolbox.DrawRoundRect(g, new Pen(Color.Yellow, 5), 20, 20, Size.Width - 40, Size.Height - 40, 20);
        }

        /// <summary>
        /// Sizes the grid to 85% of the width minus 20 and 80% of the height. The menu takes the
        /// strip from 86% to 99% of the width. The Y range spans 50 dB below the reference level,
        /// so a level of -20 gives -20 to -70.
        /// </summary>
        private void Spectrum_Load(object sender, EventArgs e)
        {
            g = new Grid(this);
            g.Left = 10;
            g.Width = 85 * Width / 100 - 20;
            g.Top = 10;
            g.Height = 8 * Height / 10;
            g.SetDataRangeY(Settings.ReferenceLevel, Settings.ReferenceLevel - 50);
            g.SetDataRangeX(48000, 50000);
            g.SetGridRangeX(2, 202);
            g.SetGridRangeY(2, 122);
            g.YDivisions = 5;
            g.InitializePoints(0);

            // Each row is filled at the index of its page number. A button with an empty label has
            // no case in ProcessButtonPress, so pressing it does nothing: button 3 on PAGE_FREQ_1
            // gives code 103, which is unhandled.
            PageText[0, 0] = "FREQUENCY";
            PageText[0, 1] = "SPAN";
            PageText[0, 2] = "AMPLITUDE";
            PageText[0, 3] = "MORE";
            PageText[0, 4] = "MAIN";
            PageText[1, 0] = "CENTER";
            PageText[1, 1] = "START";
            PageText[1, 2] = "STOP";
            PageText[1, 3] = "";
            PageText[1, 4] = "BACK";
            PageText[2, 0] = "SPAN";
            PageText[2, 1] = "SPAN ZOOM";
            PageText[2, 2] = "FULL SPAN";
            PageText[2, 3] = "LAST SPAN";
            PageText[2, 4] = "BACK";
            PageText[3, 0] = "REF LVL";
            PageText[3, 1] = "";
            PageText[3, 2] = "";
            PageText[3, 3] = "";
            PageText[3, 4] = "BACK";
            PageText[4, 0] = "RES BW";
            PageText[4, 1] = "VID SM";
            PageText[4, 2] = "SCR AVG";
            PageText[4, 3] = "MORE";
            PageText[4, 4] = "BACK";
            PageText[5, 0] = "TRACES";
            PageText[5, 1] = "MARKER";
            PageText[5, 2] = "DELTA";
            PageText[5, 3] = "MORE";
            PageText[5, 4] = "BACK";
            PageText[6, 0] = "TRIGGER";
            PageText[6, 1] = "";
            PageText[6, 2] = "";
            PageText[6, 3] = "";
            PageText[6, 4] = "BACK";

            PageText[PAGE_MARKER, 0] = "ON";
            PageText[PAGE_MARKER, 1] = "OFF";
            PageText[PAGE_MARKER, 2] = "ADJUST";
            PageText[PAGE_MARKER, 3] = "MORE";
            PageText[PAGE_MARKER, 4] = "BACK";

            PageText[PAGE_MARKER_2, 0] = "CENTER";
            PageText[PAGE_MARKER_2, 1] = "PEAK";
            PageText[PAGE_MARKER_2, 2] = "TRACK";
            PageText[PAGE_MARKER_2, 3] = "";
            PageText[PAGE_MARKER_2, 4] = "BACK";

            PageText[PAGE_ADJUST, 0] = "DIV LEFT";
            PageText[PAGE_ADJUST, 1] = "STEP LEFT";
            PageText[PAGE_ADJUST, 2] = "DIV RIGHT";
            PageText[PAGE_ADJUST, 3] = "STEP RIGHT";
            PageText[PAGE_ADJUST, 4] = "BACK";

            // The menu reports the pressed button's index as e.Mode through its Return event.
            bm = new ButtonMenu(this);
            bm.Left = 86 * Width / 100;
            bm.Top = 10;
            bm.Width = 13 * Width / 100;
            bm.Height = Height - 20;
            bm.AddButtons(5);
            // This must follow AddButtons, because LoadButtons relabels buttons 0 to 4.
            LoadButtons(PAGE_MAIN);

            bm.Return += new ReturnEventHandler(bm_Return);

            // Fills both lists once here. After that, timer1 redraws them only when their flags
            // are set.
            UpdateStatus();
            UpdateStatus2();
        }

        void bm_Return(object sender, ReturnEventArgs e)
        {
            ProcessButtonPress(e.Mode);
        }

        /// <summary>
        /// Converts Hz to MHz with four decimals, so CenterHz 49000000 shows as "49.0000 MHz".
        /// ResBW is already in kHz.
        /// </summary>
        private void UpdateStatus()
        {
            lbSpectrumInfo1.Items.Clear();

            double cs = Settings.CenterHz / 1e+06;
            lbSpectrumInfo1.Items.Add("CENTER: " + cs.ToString("F04") + " MHz");

            cs = Settings.SpanHz / 1e+06;
            lbSpectrumInfo1.Items.Add("SPAN  : " + cs.ToString("F04") + " MHz");

            lbSpectrumInfo1.Items.Add("RES BW  : " + Settings.ResBW.ToString() + " kHz");
        }

        /// <summary>
        /// Shows start and stop in the same MHz form, and the reference level in dBm.
        /// </summary>
        private void UpdateStatus2()
        {
            lbSpectrumInfo2.Items.Clear();

            double cs = Settings.StartHz / 1e+06;
            lbSpectrumInfo2.Items.Add("START : " + cs.ToString("F04") + " MHz");

            cs = Settings.StopHz / 1e+06;
            lbSpectrumInfo2.Items.Add("STOP  : " + cs.ToString("F04") + " MHz");

            lbSpectrumInfo2.Items.Add("REF LVL : " + Settings.ReferenceLevel.ToString() + " dBm");
        }

        /// <summary>
        /// Forms one code from page and button. For example, button 2 on PAGE_MAIN_2 (4) gives 402,
        /// the screen average entry. Codes with no case are ignored.
        /// </summary>
        private void ProcessButtonPress(int index)
        {
            int Selected = (CurrentPage * 100) + index;

            switch (Selected)
            {
                case 0: LoadButtons(PAGE_FREQ_1); break;
                case 1: LoadButtons(PAGE_SPAN_1); break;
                case 2: LoadButtons(PAGE_AMPL_1); break;
                case 3: LoadButtons(PAGE_MAIN_2); break;
                // Leaving from the main page returns to the main menu.
                case 4: OnReturn(new ReturnEventArgs(State.MAIN_MENU)); break;

                // PAGE_FREQ_1
                case 100:
                    // Hands over to the host's keypad. Restore later reads DataPending and
                    // DataType and takes the entered value from Settings.NewValue.
                    DataPending = true;
                    DataType = DT_CENTER;
                    OnReturn(new ReturnEventArgs(State.NUMERIC_ENTRY));
                    break;
                case 101:
                    DataPending = true;
                    DataType = DT_START;
                    OnReturn(new ReturnEventArgs(State.NUMERIC_ENTRY));
                    break;
                case 102:
                    DataPending = true;
                    DataType = DT_STOP;
                    OnReturn(new ReturnEventArgs(State.NUMERIC_ENTRY));
                    break;

                // PAGE_SPAN_1
                case 200:
                    DataPending = true;
                    DataType = DT_SPAN;
                    OnReturn(new ReturnEventArgs(State.NUMERIC_ENTRY));
                    break;
                case 201:
                    // LastSpanHz is saved even when halving is refused, so LAST SPAN then returns
                    // to the same span.
                    Settings.LastSpanHz = Settings.SpanHz;
                    // Halving stops at 0.2 MHz, four 0.05 MHz bins: the instrument's span is cut to
                    // whole bins on each side of the centre, so narrower spans can come to 0 bins.
                    // Then the span is left unchanged and only a message is shown.
                    // The instrument is handed the span computed here, not Settings.SpanHz read back,
                    // which the receive thread may reset from the sweep still running.
                    if (Settings.LastSpanHz / 2 >= 200000)
                    {
                        // For example, 2 MHz halves to 1, then 0.5, then 0.25. A further halving
                        // to 0.125 falls below the limit and shows the message.
                        Settings.SpanHz = Settings.LastSpanHz / 2;
                        SpecPortal.SetSpan(Settings.LastSpanHz / 2 / 1e+06);
                    }
                    else
                    {
                        MessageBox.Show("Minimum Zoom Span Reached");
                    }
                    // Runs in both branches and recomputes start and stop from the centre and the
                    // span now in Settings.
                    SetStartStop();
                    // Tells timer1 to redraw the centre/span list.
                    Update1Needed = true;
                    break;
                case 202:
                    // FullSpanHz is the first span reported by the data, or the last span entered
                    // on the keypad.
                    Settings.LastSpanHz = Settings.SpanHz;
                    Settings.SpanHz = Settings.FullSpanHz;
                    SpecPortal.SetSpan(Settings.FullSpanHz / 1e+06);
                    SetStartStop();
                    Update1Needed = true;
                    break;
                case 203:
                    // LastSpanHz itself is left unchanged, so pressing this again keeps the same
                    // span.
                    Settings.SpanHz = Settings.LastSpanHz;
                    SpecPortal.SetSpan(Settings.LastSpanHz / 1e+06);
                    SetStartStop();
                    Update1Needed = true;
                    break;

                // PAGE_AMPL_1
                case 300:
                    // The entries are text values. EntryIndex is set just below to the position of
                    // the current level's text among them.
                    Settings.Range.EntryIndex = 0;
                    Settings.Range.Units = "dBm";
                    Settings.Range.Title = "Reference Level";
                    Settings.Range.Entry.Clear();
                    Settings.Range.Entry.Add("-20");
                    Settings.Range.Entry.Add("-30");
                    Settings.Range.Entry.Add("-40");
                    Settings.Range.Entry.Add("-50");
                    Settings.Range.Entry.Add("-60");
                    Settings.Range.Entry.Add("-70");

                    Settings.Range.EntryIndex = Settings.Range.Entry.IndexOf(Settings.ReferenceLevel.ToString());
                    DataPending = true;
                    DataType = DT_REFLVL;
                    OnReturn(new ReturnEventArgs(State.RANGE_ENTRY));
                    break;

                // PAGE_MAIN_2
                case 400:
                    // This index is replaced a few lines down by the position of the current
                    // ResBW's text.
                    Settings.Range.EntryIndex = 4;
                    Settings.Range.Units = "kHz";
                    Settings.Range.Title = "Resolution Bandwidth";
                    Settings.Range.Entry.Clear();
                    Settings.Range.Entry.Add("1000");
                    Settings.Range.Entry.Add("500");
                    Settings.Range.Entry.Add("300");
                    Settings.Range.Entry.Add("100");
                    Settings.Range.Entry.Add("50");
                    Settings.Range.EntryIndex = Settings.Range.Entry.IndexOf(Settings.ResBW.ToString());
                    DataPending = true;
                    DataType = DT_RESBW;
                    OnReturn(new ReturnEventArgs(State.RANGE_ENTRY));
                    break;
                case 401:
                    Settings.Range.Units = "kHz";
                    Settings.Range.Title = "Video Smoothing";
                    Settings.Range.Entry.Clear();

                    {
                        // Lists odd multiples of ResBW from 21 down to 1; ResBW 50 gives 1050,
                        // 950, ..., 50. The selected entry is the one equal to VideoSmoothing
                        // times ResBW, counted from 0 by j. If none matches, EntryIndex keeps its
                        // previous value.
                        ushort j = 0;
                        for (int i = 21; i >= 1; i -= 2)
                        {
                            ushort cs = (ushort)(Settings.ResBW * i);
                            Settings.Range.Entry.Add(cs.ToString());
                            if (cs == (Settings.VideoSmoothing * Settings.ResBW))
                            {
                                Settings.Range.EntryIndex = j;
                            }
                            j++;
                        }
                    }

                    DataPending = true;
                    DataType = DT_SMOOTH;
                    OnReturn(new ReturnEventArgs(State.RANGE_ENTRY));
                    break;
                case 402:
                    // The entries run from 20 down to 1, so value n sits at index 20 - n.
                    // ScreenAverage 5 selects index 15.
                    Settings.Range.EntryIndex = 20 - Settings.ScreenAverage;
                    Settings.Range.Units = "";
                    Settings.Range.Title = "Screen Average";
                    Settings.Range.Entry.Clear();
                    Settings.Range.Entry.Add("20");
                    Settings.Range.Entry.Add("19");
                    Settings.Range.Entry.Add("18");
                    Settings.Range.Entry.Add("17");
                    Settings.Range.Entry.Add("16");
                    Settings.Range.Entry.Add("15");
                    Settings.Range.Entry.Add("14");
                    Settings.Range.Entry.Add("13");
                    Settings.Range.Entry.Add("12");
                    Settings.Range.Entry.Add("11");
                    Settings.Range.Entry.Add("10");
                    Settings.Range.Entry.Add("9");
                    Settings.Range.Entry.Add("8");
                    Settings.Range.Entry.Add("7");
                    Settings.Range.Entry.Add("6");
                    Settings.Range.Entry.Add("5");
                    Settings.Range.Entry.Add("4");
                    Settings.Range.Entry.Add("3");
                    Settings.Range.Entry.Add("2");
                    Settings.Range.Entry.Add("1");
                    DataPending = true;
                    DataType = DT_SCRAVG;
                    OnReturn(new ReturnEventArgs(State.RANGE_ENTRY));
                    break;
                case 403:
                    LoadButtons(PAGE_MAIN_3);
                    break;

                // PAGE_MAIN_3
                case 500:
                    // Traces and trigger use their own host states instead of the numeric or range
                    // entry screens.
                    DataPending = true;
                    DataType = DT_TRACES;
                    OnReturn(new ReturnEventArgs(State.TRACES));
                    break;
                case 501:
                    // MARKER and DELTA share PAGE_MARKER. MarkerControl decides which of the two
                    // UpdateMarker sends to the grid.
                    Settings.MarkerControl = Settings.MC_MARKER;
                    LoadButtons(PAGE_MARKER);
                    break;
                case 502:
                    Settings.MarkerControl = Settings.MC_DELTA;
                    LoadButtons(PAGE_MARKER);
                    break;
                case 503:
                    LoadButtons(PAGE_MAIN_4);
                    break;

                // PAGE_MAIN_4
                case 600:
                    DataPending = true;
                    DataType = DT_TRIGGER;
                    OnReturn(new ReturnEventArgs(State.TRIGGER));
                    break;

                // PAGE_MARKER
                case 1000:
                    // Settings moves or switches the marker, and UpdateMarker then copies the
                    // resulting bin and reading to the grid.
                    Settings.TurnMarkerOn();
                    UpdateMarker();
                    break;
                case 1001:
                    Settings.TurnMarkerOff();
                    UpdateMarker();
                    break;
                case 1002:
                    LoadButtons(PAGE_ADJUST);
                    break;
                case 1003:
                    LoadButtons(PAGE_MARKER_2);
                    break;

                // PAGE_MARKER_2
                case 1100:
                    Settings.CenterMarker();
                    UpdateMarker();
                    break;
                case 1101:
                    Settings.PeakMarker();
                    UpdateMarker();
                    break;
                case 1102:
                    Settings.TrackMarkerOn();
                    UpdateMarker();
                    break;
                case 1103:
                    // Button 3 on this page has an empty label, yet pressing it still turns
                    // tracking off.
                    Settings.TrackMarkerOff();
                    UpdateMarker();
                    break;

                // PAGE_ADJUST
                case 1200:
                    // Each adjust button moves the marker or delta in Settings before UpdateMarker
                    // redraws it.
                    Settings.BigLeft();
                    UpdateMarker();
                    break;
                case 1201:
                    Settings.SmallLeft();
                    UpdateMarker();
                    break;
                case 1202:
                    Settings.BigRight();
                    UpdateMarker();
                    break;
                case 1203:
                    Settings.SmallRight();
                    UpdateMarker();
                    break;

                // LAST
                case 104:
                // Button 4 is BACK on every page. Menu sub-pages return to PAGE_MAIN, PAGE_MARKER
                // returns to PAGE_MAIN_3 where MARKER and DELTA live, and the marker sub-pages
                // return to PAGE_MARKER.
                case 204:
                case 304:
                case 404:
                case 504:
                case 604:
                    LoadButtons(PAGE_MAIN);
                    break;
                case 1004:
                    LoadButtons(PAGE_MAIN_3);
                    break;
                case 1104:
                case 1204:
                    LoadButtons(PAGE_MARKER);
                    break;
            }
        }

        /// <summary>
        /// Sends the marker's bin and reading to the grid, or the delta's when MarkerControl is not
        /// MC_MARKER.
        /// </summary>
        private void UpdateMarker()
        {
            if (Settings.MarkerControl == Settings.MC_MARKER)
            {
                g.SetMarker(Settings.MarkerBin);
                g.SetMarkerY(Settings.MarkerRSSI);
            }
            else
            {
                g.SetDelta(Settings.DeltaBin);
                g.SetDeltaY(Settings.DeltaRSSI);
            }
        }

        /// <summary>
        /// Relabels all five buttons, then records the page, so later presses are decoded against
        /// it.
        /// </summary>
        private void LoadButtons(int page)
        {
            // load labels
            for (int i = 0; i < 5; i++)
            {
                bm.UpdateButton(i, PageText[page, i]);
            }

            CurrentPage = page;
        }

        /// <summary>
        /// Detaches the data handler and hides and shrinks the control, so no segments are
        /// processed while the host shows another screen. Restore reverses both.
        /// </summary>
        public void Hibernate()
        {
            SpecPortal.Detach(new SpectrumDataHandler(NewSpectrumData));

            Dock = DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        /// <summary>
        /// Start and stop come from centre and span. For example, centre 49 MHz and span 2 MHz
        /// give 48 MHz to 50 MHz. The span buttons and a keypad CENTER or SPAN set them at once, as
        /// a sweep of what they sent may already match Settings.CenterHz and Settings.SpanHz, so
        /// the START/STOP list is flagged for redraw here.
        /// </summary>
        private void SetStartStop()
        {
            Settings.StartHz = Settings.CenterHz - (Settings.SpanHz / 2);
            Settings.StopHz  = Settings.CenterHz + (Settings.SpanHz / 2);
            Update2Needed = true;
        }

        /// <summary>
        /// Called for each segment the source delivers. In order, it closes the previous sweep's
        /// peak, takes centre, span, resolution bandwidth and reference level from the data,
        /// rebuilds memory when the window changes, then stores, peak-checks and plots each bin.
        /// </summary>
        private void NewSpectrumData(object sender, SpectrumData sd)
        {
            // Segments that begin before the window's first bin are dropped.
            if (sd.FirstBin < sd.StartBin) return;

            try
            {

                // new or completed sweep?
                if (sd.FirstBin == sd.StartBin)
                {
                    Settings.MaxRssi = TempMaxRssi;
                    Settings.MaxRssiBin = TempMaxRssiBin;
                    if (Settings.MarkerState == (int)Settings.MarkerRange.Peak)
                    {
                        Settings.MarkerBin = Settings.MaxRssiBin;
                        Settings.MarkerRSSI = Settings.MaxRssi;
                        g.SetMarker(Settings.MarkerBin);
                        g.SetMarkerY(Settings.MarkerRSSI);
                    }
                    if (Settings.DeltaState == (int)Settings.MarkerRange.Peak)
                    {
                        Settings.DeltaBin = Settings.MaxRssiBin;
                        Settings.DeltaRSSI = Settings.MaxRssi;
                        g.SetDelta(Settings.DeltaBin);
                        g.SetDeltaY(Settings.DeltaRSSI);
                    }
                    TempMaxRssi = -130;
                    // If no reading beats -130 in the coming sweep, the published peak bin is the
                    // window start.
                    TempMaxRssiBin = RangeStepMin;
                }

                // for span / center
                if (sd.Center() != (Settings.CenterHz / 1e+06))
                {
                    // The centre reported by the data overrides Settings, compared in MHz. The
                    // same holds for the span below.
                    Settings.CenterHz = sd.Center() * 1e+06;
                    Update1Needed = true;
                }

                if (sd.Span() != (Settings.SpanHz / 1e+06))
                {
                    Settings.SpanHz = sd.Span() * 1e+06;
                    // A negative FullSpanHz or LastSpanHz means it was never set, so the first
                    // span seen fills it.
                    if (Settings.FullSpanHz < 0)
                    {
                        Settings.FullSpanHz = Settings.SpanHz;
                    }
                    if (Settings.LastSpanHz < 0)
                    {
                        Settings.LastSpanHz = Settings.SpanHz;
                    }
                    Update1Needed = true;
                }

                // The flag also stays set from a menu action until timer1 clears it, so start and
                // stop may be recomputed more than once.
                if (Update1Needed == true)
                {
                    SetStartStop();
                }

                // for resBW
                if (sd.GetResBW() != Settings.ResBW)
                {
                    Update2Needed = true;
                    Settings.ResBW = sd.GetResBW();
                }

                // for amplitude
                if (sd.RefLevel != Settings.ReferenceLevel)
                {
                    Update2Needed = true;
                    Settings.ReferenceLevel = sd.RefLevel;
                    // The Y range follows the new level and still spans 50 dB below it.
                    g.SetDataRangeY(Settings.ReferenceLevel, Settings.ReferenceLevel - 50);
                }

                // static window requested?
                if (sd.RangeChanged || FirstData == true)
                {
                    // Rebuilding replaces Rssi and all screen average history with zeros.
                    InitializeSpectrumMemory(sd);
                }

                // plot segment to user display
                for (uint i = 0; i < sd.Length; ++i)
                {
                    // Converts a position in the segment to a bin number and an array index. With
                    // FirstBin 48000, stride 2 and RangeStepMin 48000, i = 3 gives bin 48006 and
                    // idx 3.
                    uint index = sd.FirstBin + sd.Stride * i;
                    uint idx = (index - RangeStepMin) / sd.Stride;

                    Rssi[idx] = sd.rssi[i];
                    if (Rssi[idx] > TempMaxRssi)
                    {
                        TempMaxRssi = Rssi[idx];
                        TempMaxRssiBin = index;
                    }

                    // Settings.Trace[t] selects each trace's mode: 0 plots the reading, 1 keeps
                    // the maximum, 2 averages and smooths, and 3 and 4 plot nothing.
                    for (ushort t = 0; t < 3; t++)
                    {
                        short r = Rssi[idx];

                        switch (Settings.Trace[t])
                        {
                            // CLEAR N' WRITE
                            case 0:
                                g.SetPoint(t, idx, index, r);
                                break;
                            // MAX HOLD
                            case 1:
                                g.SetPointMax(t, idx, index, r);
                                break;
                            // SCREEN AVG + VIDEO SMOOTHING
                            case 2:
                                if (Settings.ScreenAverage > 1)
                                {
                                    // Screen averaging runs before video smoothing. When both
                                    // apply, the smoothed value is what gets plotted.
                                    r = UpdateScreenAverage(idx);
                                }
                                if (Settings.VideoSmoothing > 1)
                                {
                                    r = UpdateVideoSmoothing(idx, r, sd.TotalBins);
                                }
                                g.SetPoint(t, idx, index, r);
                                break;
                            case 3:
                                break;
                            case 4:
                                break;
                        }

                        // Marker and delta readings come from trace 0 only, as the value drawn for
                        // that trace.
                        if (t == 0)
                        {   // read marker from first trace
                            if (index == Settings.MarkerBin)
                            {
                                Settings.MarkerRSSI = r;
                                g.SetMarkerY(Settings.MarkerRSSI);
                            }
                            if (index == Settings.DeltaBin)
                            {
                                Settings.DeltaRSSI = r;
                                g.SetDeltaY(Settings.DeltaRSSI);
                            }
                        }
                    }

                    // update Video Smoothing and Screen Avg notations
                    String cs;
                    // These lines are rewritten for each bin. VideoSmoothing 7 with ResBW 50 shows
                    // "Vid Sm = 350 kHz".
                    if (Settings.ScreenAverage > 1)
                    {
                        cs = "Scr Avg = " + Settings.ScreenAverage.ToString();
                    }
                    else
                    {
                        cs = "";
                    }
                    g.SetTextLine(2, cs);
                    int vs;
                    if (Settings.VideoSmoothing > 1)
                    {
                        vs = Settings.VideoSmoothing * Settings.ResBW;
                        cs = "Vid Sm = " + vs.ToString() + " kHz";
                    }
                    else
                    {
                        cs = "";
                    }
                    g.SetTextLine(3, cs);

                    // Update Marker Line
                    if (Settings.MarkerState != (int)Settings.MarkerRange.Off)
                    {
                        // Each bin is 0.05 MHz, so bin 980 reads as 49 MHz.
                        double freq = Settings.MarkerBin * 0.05;
                        cs = "Marker: " + freq.ToString() + " MHz, " + Settings.MarkerRSSI.ToString() + " dBm";
                        g.SetTextLine(9, cs);
                    }
                    else
                    {
                        g.SetTextLine(9, "");
                    }

                    // Update Delta Line
                    if (Settings.DeltaState != (int)Settings.MarkerRange.Off)
                    {
                        // Frequency and level are relative to the marker. Delta bin 1000 against
                        // marker bin 980 gives "1.00 MHz".
                        double freq = (Settings.DeltaBin * 0.05) - (Settings.MarkerBin * 0.05);
                        double amp = Settings.DeltaRSSI - Settings.MarkerRSSI;
                        cs = "Delta: " + freq.ToString("F2") + " MHz, " + amp.ToString() + " dBm";
                        g.SetTextLine(10, cs);
                    }
                    else
                    {
                        g.SetTextLine(10, "");
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception in the segment is shown in a message box and ends processing of
                // that segment.
                MessageBox.Show(e.ToString());
            }
            // This sits outside the try, so the grid repaints even after an error in the segment.
            // The handler runs on the receive thread, so the repaint is handed to the UI thread.
            g.BeginInvoke(new MethodInvoker(g.Invalidate));
        }

        /// <summary>
        /// Creates one empty reading list and one zero total per bin in the window.
        /// </summary>
        private void ResetScrAvgMemory(uint range)
        {
            ScrAvgVals = new LinkedList<short>[(int)range];
            for (int i = 0; i < (int)range; i++)
            {
                ScrAvgVals[i] = new LinkedList<short>();
            }
            ScrAvgTotal = new short[(int)range];
            Array.Clear(ScrAvgTotal, 0, ScrAvgTotal.Length);
        }

        /// <summary>
        /// Adds the newest reading at the front and to the total, then drops the oldest from the
        /// back until at most ScreenAverage remain, and returns total / count. With a limit of 3,
        /// readings -80, -82, -84 then -86 leave a total of -252 and return -84.
        /// </summary>
        private short UpdateScreenAverage(uint index)
        {
            try
            {
                ScrAvgVals[index].AddFirst(Rssi[index]);
                ScrAvgTotal[index] += Rssi[index];

                while (ScrAvgVals[index].Count > Settings.ScreenAverage)
                {
                    LinkedListNode<short> node = ScrAvgVals[index].Last;
                    ScrAvgTotal[index] -= node.Value;
                    ScrAvgVals[index].RemoveLast();
                }
            }
            catch
            {
            }

            return (short)(ScrAvgTotal[index] / ScrAvgVals[index].Count);
        }

        /// <summary>
        /// Turns the kHz value from the range entry back into a multiple of ResBW by integer
        /// division, so 350 / 50 gives 7. With ResBW 0 it falls back to 1, which turns smoothing
        /// off.
        /// </summary>
        public void SetVideoSmoothing(ushort newval)
        {
            ushort oldval = Settings.ResBW;
            if (oldval != 0)
            {
                Settings.VideoSmoothing = (ushort)(newval / oldval);
            }
            else
            {
                Settings.VideoSmoothing = 1;
            }
        }

        /// <summary>
        /// 1 turns smoothing off, as NewSpectrumData smooths only above 1.
        /// </summary>
        public void ResetVideoSmoothing()
        {
            Settings.VideoSmoothing = 1;
        }

        /// <summary>
        /// Averages Rssi over VideoSmoothing / 2 bins on each side, lower end inclusive and upper
        /// end exclusive. At index 100 with VideoSmoothing 7, it sums bins 97 to 102 and divides by
        /// 6. Bins above idx in the current segment are written after this call, so they still hold
        /// older readings.
        /// </summary>
        private short UpdateVideoSmoothing(uint index, short rssi, uint totalbins)
        {
            int total = 0;
            short istarting = (short)Math.Max(0, index - (Settings.VideoSmoothing / 2));
            short istopping = (short)Math.Min(totalbins, index + (Settings.VideoSmoothing / 2));
            short samples = (short)(istopping - istarting);

            for (short i = istarting; i < istopping; i++)
            {
                total += Rssi[i];
            }

            return (short)(total / samples);
        }

        /// <summary>
        /// Re-attaches and starts the source, fills the parent, and applies the pending value
        /// unless the host marked the entry cancelled.
        /// </summary>
        public void Restore()
        {
            SpecPortal.Attach(new SpectrumDataHandler(NewSpectrumData));
            SpecPortal.Start();

            Dock = DockStyle.Fill;
            Visible = true;
            Enabled = true;

            if (DataPending == true && Settings.Cancelled == false)
            {
                switch (DataType)
                {
                    // Settings is updated before the source is told, so start and stop can be
                    // recomputed at once.
                    case DT_CENTER:
                        Settings.CenterHz = Settings.NewValue;
                        SpecPortal.SetCenter(Settings.NewValue / 1e+06);
                        SetStartStop();
                        break;
                    case DT_SPAN:
                        // A keypad span also becomes FullSpanHz, so FULL SPAN returns to it.
                        Settings.LastSpanHz = Settings.SpanHz;
                        Settings.SpanHz = Settings.NewValue;
                        Settings.FullSpanHz = Settings.NewValue;
                        SpecPortal.SetSpan(Settings.NewValue / 1e+06);
                        SetStartStop();
                        break;
                    case DT_START:
                        // Start and stop go straight to the source. NewSpectrumData then takes the
                        // centre and span from the resulting sweeps and recomputes start and stop
                        // from them.
                        Settings.StartHz = Settings.NewValue;
                        SpecPortal.SetStart(Settings.StartHz / 1e+06);
                        break;
                    case DT_STOP:
                        Settings.StopHz = Settings.NewValue;
                        SpecPortal.SetStop(Settings.StopHz / 1e+06);
                        break;
                    // Resolution bandwidth and reference level are not written to Settings here;
                    // they change when a segment reports the new values.
                    case DT_RESBW:
                        SpecPortal.SetResBW((ushort)Settings.NewValue);
                        break;
                    case DT_REFLVL:
                        SpecPortal.SetRefLvl((short)Settings.NewValue);
                        break;
                    case DT_SMOOTH:
                        SetVideoSmoothing((ushort)Settings.NewValue);
                        break;
                    case DT_SCRAVG:
                        // Takes effect on the next segment. Existing per-bin lists shrink to the
                        // new length at their next update.
                        Settings.ScreenAverage = (ushort)Settings.NewValue;
                        break;
                    case DT_TRIGGER:
                        if (Settings.TriggerOn == true)
                        {
                            // The span is given in MHz, as elsewhere, so trigger mode sweeps 20
                            // MHz. TriggerTimer then drives the waiting message.
                            SpecPortal.SetSpan(20);
                            SpecPortal.SetTriggerOn(Settings.TriggerLevel, Settings.TriggerDelay);
                            TriggerTimer.Enabled = true;
                        }
                        else
                        {
                            SpecPortal.SetTriggerOff();
                            TriggerTimer.Enabled = false;
                        }
                        break;
                }
                DataPending = false;
            }
            // Clears the cancel so the next entry starts fresh.
            if (Settings.Cancelled == true)
            {   //clear the cancel
                Settings.Cancelled = false;
            }

            // Both lists are flagged for redraw on the next tick of timer1.
            Update1Needed = true;
            Update2Needed = true;
        }

        public event ReturnEventHandler Return;
        /// <summary>
        /// The host handles Return and switches to the state carried in e.
        /// </summary>
        protected virtual void OnReturn(ReturnEventArgs e)
        {
            Return(this, e);
        }

        private void Spectrum_Resize(object sender, EventArgs e)
        {
            // Under Mono the font scaling in InitializeComponent resizes the control before Load
            // has created the grid and buttons.
            if (g == null) return;

            // Replaces the layout from Load: the grid starts 30 px in at 83% of the width minus
            // 30. The menu spans 83% to 98% of the width. Both lists sit at 82% of the height,
            // side by side, each half the grid's width minus 15.
            g.Left = 30;
            g.Width = 83 * Width / 100 - 30;
            g.Top = 30;
            g.Height = 8 * Height / 10 - 30;

            bm.Left = 83 * Width / 100;
            bm.Top = 30;
            bm.Width = 15 * Width / 100;
            bm.Height = Height - 60;

            lbSpectrumInfo1.Left = 30;
            lbSpectrumInfo1.Top = 82 * Height / 100;
            lbSpectrumInfo1.Width = g.Width / 2 - 15;
            lbSpectrumInfo1.Height = 16 * Height / 100;

            lbSpectrumInfo2.Left = lbSpectrumInfo1.Right + 5;
            lbSpectrumInfo2.Top = 82 * Height / 100;
            lbSpectrumInfo2.Width = g.Width / 2 - 15;
            lbSpectrumInfo2.Height = 16 * Height / 100;

        }

        /// <summary>
        /// The window covers StartBin to StartBin + TotalBins, so Range equals TotalBins and sets
        /// the size of every per-bin array.
        /// </summary>
        private void InitializeSpectrumMemory(SpectrumData data)
        {
            // Cleared so later segments rebuild memory only when they report RangeChanged.
            FirstData = false;

            RangeStepMin = data.StartBin;
            RangeStepMax = RangeStepMin + data.TotalBins;
            Range = RangeStepMax - RangeStepMin;
            g.SetDataRangeX(RangeStepMin, RangeStepMax);

            Rssi = new short[Range];
            Array.Clear(Rssi, 0, Rssi.Length);

            ResetScrAvgMemory(Range);
        }

        /// <summary>
        /// Runs every 1000 ms on the UI thread. The flags are set by the menu and by the data
        /// handler, and this is where the lists are redrawn.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (Update1Needed == true)
            {
                UpdateStatus();
                Update1Needed = false;
            }
            if (Update2Needed == true)
            {
                UpdateStatus2();
                Update2Needed = false;
            }
        }

        bool Update1Needed = false;
        bool Update2Needed = false;
        int TriggerCounter = 0;

        private void TriggerTimer_Tick(object sender, EventArgs e)
        {
            if (Settings.TriggerOn == true)
            {
                if (Settings.TriggerWaiting == false)
                {
                    g.SetTextLine(1, "");
                    Settings.TriggerWaiting = true;
                    TriggerCounter = 0;
                }
                else
                {
                    if (TriggerCounter == 10)
                    {
                        g.SetTextLine(1, "     ..... WAITING FOR TRIGGER .....     ");
                        g.Invalidate();
                    }
                    else
                    {
                        TriggerCounter++;
                    }
                }
            }
        }
    }
}
