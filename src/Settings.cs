/*
 * Keeps shared application state in static fields: range-picking values, spectrum and WiFi list
 * settings, trace modes, and the marker and delta marker. Most settings have a property whose
 * setter stores the value and immediately calls Save.Write under a key equal to its name. Init
 * sets trace defaults, then LoadFromRegistry reads each key back through Restore.Read into the
 * backing fields directly, so loading never writes anything back. Marker methods act on whichever
 * marker MarkerControl selects, in 50 kHz bins derived from CenterHz, StartHz, StopHz and SpanHz.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;


namespace ZallaRo
{
    /// <summary>
    /// Bundles a list of choices with a selected index, units and a title; the constructor leaves
    /// the list empty.
    /// </summary>
    public class RangeStore
    {
        public RangeStore()
        {

        }
        /// <summary>
        /// Nothing here checks this against Entry, so callers must keep it below Entry.Count before
        /// indexing.
        /// </summary>
        public int EntryIndex;
        public List<string> Entry = new List<string>();
        public string Units;
        public string Title;
    }


    /// <summary>
    /// Container class for WiFiSettings.  New data class that can be picked up by other child screens.
    /// </summary>
    public static class Settings
    {
        #region Range Stuff
        /// <summary>
        /// A single shared instance for the whole program, so a change made through one reader is
        /// seen by all.
        /// </summary>
        public static RangeStore Range = new RangeStore();
        public static double NewValue = 0;
        public static string NewString = "";
        public static string InitString= "";
        public static string Title = "";
        public static bool HoldData = false;
        #endregion


    //SETTINGS SCREEN
        #region Public Variables

        private static double _CenterHz = 0;
        /// <summary>
        /// Like the other backing fields, this initializer only holds until Init replaces it with
        /// the stored value or the load default.
        /// </summary>
        private static double _SpanHz = 0;
        private static double _LastSpanHz = 0;
        private static double _FullSpanHz = 0;
        /// <summary>
        /// The 10 MHz initializer differs from the 100 MHz default LoadFromRegistry passes, so the
        /// value read before and after Init can differ.
        /// </summary>
        private static double _ZoomSpanHz = 10000000;
        private static double _StartHz = 0;
        private static double _StopHz = 0;
        /// <summary>
        /// A plain public field with no property, so it is neither saved nor restored.
        /// </summary>
        public static Int16 ResourceBlocks = 100;
        private static UInt16 _ResBW = 0;
        private static Int16 _ReferenceLevel = 0;
        private static UInt16 _VideoSmoothing = 1;
        private static UInt16 _ScreenAverage = 1;
        private static bool _TriggerOn = false;
        private static bool _TriggerWaiting = false;
        private static Int16 _TriggerLevel = -50;
        private static UInt16 _TriggerDelay = 0;
        private static Int16 _SortType = 0;
        private static Int16 _RssiThreshold = -120;
        private static Int16 _SecurityFilter = 0;
        private static String _SsidFilter = "";
        private static UInt16 _WiFiDropOff = 30;
        public static bool FrequencyListChanged = false;
        public static bool FrequencyListAccess = true;
        /// <summary>
        /// The sort orders SortType takes; ST_APPEAR is also the default used when loading.
        /// </summary>
        public const short ST_APPEAR = 0;
        public const short ST_MAC = 1;
        public const short ST_SSID = 2;
        public const short ST_CHANNEL = 3;
        public const short ST_RSSI = 4;
        public const short ST_SN = 5;
        /// <summary>
        /// The values SecurityFilter takes; SS_NONE is the default used when loading.
        /// </summary>
        public const short SS_NONE = 0;
        public const short SS_AUTH = 1;
        public const short SS_UNAUTH = 2;
        /// <summary>
        /// These frequency fields are plain fields, so none of them is saved or restored.
        /// </summary>
        public static UInt16 FrequencyCount = 1;
        public static UInt16 FrequencyIndex = 0;
        public static double SingleFrequency = 2490;
        /// <summary>
        /// Six zero bytes, sized to hold one MAC address.
        /// </summary>
        public static byte[] SingleMAC = new byte[6] { 0, 0, 0, 0, 0, 0 };
        public static double SingleID = 0.0;
        public static double CurrentFrequency = 2490;
        /// <summary>
        /// Frequencies and FrequencyColor share this length, giving one color per frequency slot;
        /// MAX_FREQUENCIES has the same value, 16.
        /// </summary>
        public const int FREQUENCY_LIST_MAX = 16;
        public static double[] Frequencies = new double[FREQUENCY_LIST_MAX];
        /// <summary>
        /// Exactly 16 colors. The initializer count must match the declared length or the code does
        /// not compile.
        /// </summary>
        public static Color[] FrequencyColor = new Color[FREQUENCY_LIST_MAX] { Color.Blue, Color.Green, Color.Red, 
                                                                               Color.Yellow, Color.DarkBlue, Color.DarkGreen, 
                                                                               Color.DarkRed, Color.Gold, Color.LightBlue, 
                                                                               Color.LightGreen, Color.Purple, Color.Brown, 
                                                                               Color.SkyBlue, Color.SeaGreen, Color.RosyBrown, 
                                                                               Color.SandyBrown};

        public const int MAX_FREQUENCIES = 16;
        public const int MAX_TRACES = 3;	//Actually 4, but the fourth emulates the measure 'button'.
        /// <summary>
        /// Holds indexes 0 to 2. LoadFromRegistry loops to MAX_TRACES, but GetTrace and SetTrace do
        /// not check the index, so 3 or more throws IndexOutOfRangeException.
        /// </summary>
        public static int[] Trace = new int[MAX_TRACES];

        // *** Parameters for current band ***

        public const int TT_LIVE = 0;
        /// <summary>
        /// Trace modes stored in each Trace entry; Init and LoadFromRegistry default trace 0 to
        /// TT_LIVE and the others to TT_OFF.
        /// </summary>
        public const int TT_PEAK = 1;
        public const int TT_AVG = 2;
        public const int TT_FREEZE = 3;
        public const int TT_OFF = 4;


        /// <summary>
        /// Selects which marker the marker methods below act on. With MC_NONE, or any other value,
        /// every one of them leaves all marker state unchanged.
        /// </summary>
        public static int MarkerControl = MC_NONE;
        public const int MC_NONE = 0;
        public const int MC_MARKER = 1;
        public const int MC_DELTA = 2;

        /// <summary>
        /// Bins are Hz divided by 50000, so bin 49000 is 2,450,000,000 Hz.
        /// </summary>
        public static uint MarkerBin = 49000;		//The position of the marker bin.
        public static short MarkerRSSI = -120;	
        public static uint DeltaBin = 49000;		//The position of the delta bin.
        public static short DeltaRSSI = 0;			//The RSSI at the delta bin.

        public static short MaxRssi = -130;
        /// <summary>
        /// PeakMarker reads MaxRssiBin; nothing in this class updates it or MaxRssi, so until
        /// something else does, a peak move lands on bin 49000.
        /// </summary>
        public static uint MaxRssiBin = 49000;
        /// <summary>
        /// Each holds one MS_ value. The marker methods move it between OFF, ON, CENTER, PEAK and
        /// TRACK.
        /// </summary>
        public static int MarkerState = MS_OFF;
        public static int DeltaState = MS_OFF;
        public const int MS_OFF = 0;
        public const int MS_ON = 1;
	    public const int MS_CENTER = 2;
	    public const int MS_PEAK = 3;
	    public const int MS_TRACK = 4;
        /// <summary>
        /// The marker states MS_OFF to MS_TRACK by name.
        /// </summary>
        public enum MarkerRange { Off = MS_OFF, On = MS_ON, Center = MS_CENTER, Peak = MS_PEAK, Track = MS_TRACK }
        #endregion

        /// <summary>
        /// The double is truncated to uint for saving, so the fraction is lost: 2490000000.6 is
        /// saved as 2490000000. The value in memory keeps the fraction until the next load.
        /// </summary>
        public static double CenterHz
        {
            get
            {
                return _CenterHz;
            }
            set
            {
                _CenterHz = value;
                Save.Write("CenterHz", (uint)_CenterHz);
            }
        }

        /// <summary>
        /// Saved the same truncating way as CenterHz. BigLeft and BigRight also derive their large
        /// step from this value.
        /// </summary>
        public static double SpanHz
        {
            get
            {
                return _SpanHz; 
            }
            set
            {
                _SpanHz = value;
                Save.Write("SpanHz", (uint)_SpanHz);
            }
        }

        public static double LastSpanHz
        {
            get
            {
                return _LastSpanHz;
            }
            set
            {
                _LastSpanHz = value;
                Save.Write("LastSpanHz", (uint)_LastSpanHz);
            }
        }

        public static double FullSpanHz
        {
            get
            {
                return _FullSpanHz;
            }
            set
            {
                _FullSpanHz = value;
                Save.Write("FullSpanHz", (uint)_FullSpanHz);
            }
        }

        public static double ZoomSpanHz
        {
            get
            {
                return _ZoomSpanHz;
            }
            set
            {
                _ZoomSpanHz = value;
                Save.Write("ZoomSpanHz", (uint)_ZoomSpanHz);
            }
        }

        public static double StartHz
        {
            get
            {
                return _StartHz;
            }
            set
            {
                _StartHz = value;
                Save.Write("StartHz", (uint)_StartHz);
            }
        }

        public static double StopHz
        {
            get
            {
                return _StopHz;
            }
            set
            {
                _StopHz = value;
                Save.Write("StopHz", (uint)_StopHz);
            }
        }

        /// <summary>
        /// Unlike the Hz values, these integer settings go to Save.Write without conversion.
        /// </summary>
        public static UInt16 ResBW
        {
            get
            {
                return _ResBW;
            }
            set
            {
                _ResBW = value;
                Save.Write("ResBW", _ResBW);
            }
        }

        public static Int16 ReferenceLevel
        {
            get
            {
                return _ReferenceLevel;
            }
            set
            {
                _ReferenceLevel = value;
                Save.Write("ReferenceLevel", _ReferenceLevel);
            }
        }

        public static UInt16 VideoSmoothing
        {
            get
            {
                return _VideoSmoothing;
            }
            set
            {
                _VideoSmoothing = value;
                Save.Write("VideoSmoothing", _VideoSmoothing);
            }
        }

        public static UInt16 ScreenAverage
        {
            get
            {
                return _ScreenAverage;
            }
            set
            {
                _ScreenAverage = value;
                Save.Write("ScreenAverage", _ScreenAverage);
            }
        }

        /// <summary>
        /// Persists as 1 or 0 rather than as a bool; LoadFromRegistry treats only a stored 1 as on.
        /// </summary>
        public static bool TriggerOn
        {
            get
            {
                return _TriggerOn;
            }
            set
            {
                _TriggerOn = value;
                if (_TriggerOn==true)
                {
                    Save.Write("TriggerOn", 1);
                }
                else
                {
                    Save.Write("TriggerOn", 0);
                }
            }
        }

        /// <summary>
        /// The only property here without Save.Write, so it starts false and is never restored from
        /// storage.
        /// </summary>
        public static bool TriggerWaiting
        {
            get
            {
                return _TriggerWaiting;
            }
            set
            {
                _TriggerWaiting = value;
            }
        }

        public static Int16 TriggerLevel
        {
            get
            {
                return _TriggerLevel;
            }
            set
            {
                _TriggerLevel = value;
                Save.Write("TriggerLevel", _TriggerLevel);
            }
        }

        public static UInt16 TriggerDelay
        {
            get
            {
                return _TriggerDelay;
            }
            set
            {
                _TriggerDelay = value;
                Save.Write("TriggerDelay", _TriggerDelay);
            }
        }

        /// <summary>
        /// Calls WiFiList.SortList only after the new value is stored and saved, so anything
        /// reading SortType during that call sees the new value.
        /// </summary>
        public static Int16 SortType
        {
            get
            {
                return _SortType;
            }
            set
            {
                _SortType = value;
                Save.Write("SortType", _SortType);
                WiFiList.SortList();
            }
        }

        public static Int16 RssiThreshold
        {
            get
            {
                return _RssiThreshold;
            }
            set
            {
                _RssiThreshold = value;
                Save.Write("RssiThreshold", _RssiThreshold);
            }
        }

        public static Int16 SecurityFilter
        {
            get
            {
                return _SecurityFilter;
            }
            set
            {
                _SecurityFilter = value;
                Save.Write("SecurityFilter", _SecurityFilter);
            }
        }

        public static String SsidFilter
        {
            get
            {
                return _SsidFilter;
            }
            set
            {
                _SsidFilter = value;
                Save.Write("SsidFilter", _SsidFilter);
            }
        }

        public static UInt16 WiFiDropOff
        {
            get
            {
                return _WiFiDropOff;
            }
            set
            {
                _WiFiDropOff = value;
                Save.Write("WiFiDropOff", _WiFiDropOff);
            }
        }

        /// <summary>
        /// Sets trace and frequency defaults first, then loads. The load overwrites the three trace
        /// entries with stored values, but Frequencies[0] stays 2490 because no key stores it.
        /// </summary>
        public static void Init()
        {
            Trace[0] = TT_LIVE;
            Trace[1] = TT_OFF;
            Trace[2] = TT_OFF;
            Frequencies[0] = 2490;
            LoadFromRegistry();
        }

        /// <summary>
        /// Assigns backing fields instead of properties, so nothing is saved back and SortList is
        /// not called while loading. Each value read queues a white status line through
        /// Data.NewStatus, in the order shown.
        /// </summary>
        private static void LoadFromRegistry()
        {
            String trace_setting;
            int defaultTrace;
            String msg = "";

            _WiFiDropOff = (UInt16)Restore.Read("WiFiDropOff", 30);
            msg = "WiFi Drop Off Retrieved. (" + _WiFiDropOff + ")";
            Data.NewStatus(msg, Color.White);

            _RssiThreshold = (Int16)Restore.Read("RssiThreshold", -120);
            msg = "RSSI Threshold Retrieved. (" + _RssiThreshold + ")";
            Data.NewStatus(msg, Color.White);

            _SecurityFilter = Restore.Read("SecurityFilter", SS_NONE);
            msg = "Security Filter Retrieved. (" + _SecurityFilter + ")";
            Data.NewStatus(msg, Color.White);

            _SsidFilter = Restore.Read("SsidFilter", "");
            msg = "SSID Filter Retrieved. (" + _SsidFilter + ")";
            Data.NewStatus(msg, Color.White);

            _SortType = Restore.Read("SortType", ST_APPEAR);
            msg = "Sort Type Retrieved. (" + _SortType + ")";
            Data.NewStatus(msg, Color.White);

            // CenterHz, StartHz and StopHz default to a 10 MHz window around 2,490,000,000 Hz
            // (2,485,000,000 to 2,495,000,000). The span defaults below are 100,000,000, so the
            // default span is wider than that window.
            _CenterHz = Restore.Read("CenterHz", 2490000000u);
            msg = "Center Hz Retrieved. (" + _CenterHz + ")";
            Data.NewStatus(msg, Color.White);

            _SpanHz = Restore.Read("SpanHz", 100000000);
            msg = "Span Hz Retrieved. (" + _SpanHz + ")";
            Data.NewStatus(msg, Color.White);

            _LastSpanHz = Restore.Read("LastSpanHz", 100000000);
            msg = "Last Span Hz Retrieved. (" + _LastSpanHz + ")";
            Data.NewStatus(msg, Color.White);

            _FullSpanHz = Restore.Read("FullSpanHz", 100000000);
            msg = "Full Span Hz Retrieved. (" + _FullSpanHz + ")";
            Data.NewStatus(msg, Color.White);

            _ZoomSpanHz = Restore.Read("ZoomSpanHz", 100000000);
            msg = "Zoom Span Hz Retrieved. (" + _ZoomSpanHz + ")";
            Data.NewStatus(msg, Color.White);

            _StartHz = Restore.Read("StartHz", 2485000000u);
            msg = "Start Hz Retrieved. (" + _StartHz + ")";
            Data.NewStatus(msg, Color.White);

            _StopHz = Restore.Read("StopHz", 2495000000u);
            msg = "Stop Hz Retrieved. (" + _StopHz + ")";
            Data.NewStatus(msg, Color.White);

            // ResBW defaults to 50, ReferenceLevel to -50, and both VideoSmoothing and
            // ScreenAverage to 1.
            _ResBW = (UInt16)Restore.Read("ResBW", 50);
            msg = "Resolution Bandwidth Retrieved. (" + _ResBW + ")";
            Data.NewStatus(msg, Color.White);

            _ReferenceLevel = (Int16)Restore.Read("ReferenceLevel", -50);
            msg = "Reference Level Retrieved. (" + _ReferenceLevel + ")";
            Data.NewStatus(msg, Color.White);

            _VideoSmoothing = (UInt16)Restore.Read("VideoSmoothing", 1);
            msg = "Video Smoothing Retrieved. (" + _VideoSmoothing + ")";
            Data.NewStatus(msg, Color.White);

            _ScreenAverage = (UInt16)Restore.Read("ScreenAverage", 1);
            msg = "Screen Averaging Retrieved. (" + _ScreenAverage + ")";
            Data.NewStatus(msg, Color.White);

            // The D02 format gives keys Trace00, Trace01 and Trace02, the same keys SetTrace
            // writes; trace 0 defaults to TT_LIVE and the rest to TT_OFF.
            for (int i = 0; i < MAX_TRACES; i++)
            {
                trace_setting = "Trace" + i.ToString("D02");
                if (i > 0)
                    defaultTrace = TT_OFF;
                else
                    defaultTrace = TT_LIVE;
                Trace[i] = (int)Restore.Read(trace_setting, defaultTrace);
                Data.NewStatus(trace_setting + " retrieved", Color.White);
            }

            UInt16 trigger;
            // Any stored value other than 1 loads as off.
            trigger = (UInt16)Restore.Read("TriggerOn", 0);
            if (trigger == 1)
            {
                _TriggerOn = true;
            }
            else
            {
                _TriggerOn = false;
            }
            msg = "Trigger State Retrieved. (" + _TriggerOn + ")";
            Data.NewStatus(msg, Color.White);

            _TriggerLevel = (Int16)Restore.Read("TriggerLevel", -50);
            msg = "Trigger Level Retrieved. (" + _TriggerLevel + ")";
            Data.NewStatus(msg, Color.White);

            _TriggerDelay = (UInt16)Restore.Read("TriggerDelay", 0);
            // The status text labels the delay in units of 0.1 microseconds.
            msg = "Trigger Delay Retrieved. (" + _TriggerDelay + "x.1us)";
            Data.NewStatus(msg, Color.White);
        }


        /// <summary>
        /// No bounds check: index must be 0 to MAX_TRACES - 1.
        /// </summary>
        public static int GetTrace(int index)
        {
            return Trace[index];
        }

        /// <summary>
        /// Updates memory and the stored key together, so the change survives the next
        /// LoadFromRegistry.
        /// </summary>
        public static void SetTrace(int index, int state)
        {
            Trace[index] = state;
            String trace_setting = "Trace" + index.ToString("D02");
            Save.Write(trace_setting, state);
        }

        /// <summary>
        /// Turning a marker on places it at the center bin. For example, CenterHz 2,490,000,000 /
        /// 50000 gives bin 49800. Any state other than MS_OFF, including track, center or peak,
        /// counts as on and is switched off. Turning off leaves the bin where it was.
        /// </summary>
        public static void ToggleMarker()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    if (MarkerState == MS_OFF)
                    {
                        MarkerState = MS_ON;
                        MarkerBin = (uint)(CenterHz / 50000);
                    }
                    else
                    {
                        MarkerState = MS_OFF;
                    }
                    break;
                case MC_DELTA:
                    if (DeltaState == MS_OFF)
                    {
                        DeltaState = MS_ON;
                        DeltaBin = (uint)(CenterHz / 50000);
                    }
                    else
                    {
                        DeltaState = MS_OFF;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Forces ON and re-centers the bin even when the marker is already on.
        /// </summary>
        public static void TurnMarkerOn()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_ON;
                    MarkerBin = (uint)(CenterHz / 50000);
                    break;
                case MC_DELTA:
                    DeltaState = MS_ON;
                    DeltaBin = (uint)(CenterHz / 50000);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Leaves the bin unchanged, so a later small or large move starts from the old position,
        /// while turning on again re-centers.
        /// </summary>
        public static void TurnMarkerOff()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_OFF;
                    break;
                case MC_DELTA:
                    DeltaState = MS_OFF;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts tracking from the center bin. This class only sets the TRACK state and never
        /// moves the bin while tracking.
        /// </summary>
        public static void TrackMarkerOn()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_TRACK;
                    MarkerBin = (uint)(CenterHz / 50000);
                    break;
                case MC_DELTA:
                    DeltaState = MS_TRACK;
                    DeltaBin = (uint)(CenterHz / 50000);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns to ON without moving the bin, so the marker stays at its last position.
        /// </summary>
        public static void TrackMarkerOff()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_ON;
                    break;
                case MC_DELTA:
                    DeltaState = MS_ON;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts the bin at the same center position as TurnMarkerOn, but records MS_CENTER as the
        /// state.
        /// </summary>
        public static void CenterMarker()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_CENTER;
                    MarkerBin = (uint)(CenterHz / 50000);
                    break;
                case MC_DELTA:
                    DeltaState = MS_CENTER;
                    DeltaBin = (uint)(CenterHz / 50000);	
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies MaxRssiBin as it is at this call, so the bin does not follow later peaks unless
        /// this runs again.
        /// </summary>
        public static void PeakMarker()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_PEAK;
                    MarkerBin = MaxRssiBin;
                    break;
                case MC_DELTA:
                    DeltaState = MS_PEAK;
                    DeltaBin = MaxRssiBin;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A large step is one tenth of the span in bins: SpanHz 100,000,000 gives 2000 bins / 10 =
        /// 200. With StartHz 2,485,000,000 the floor is bin 49700, so a marker at 49800 moves to
        /// max(49600, 49700) = 49700. Any move sets the state to ON, ending track, center or peak.
        /// </summary>
        public static void BigLeft()
        {
            uint minBin = (uint)(Settings.StartHz / 50000);
            uint stepLarge = (uint)(Settings.SpanHz / 50000 / 10);
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_ON;	//Convert screen to ON if tracking periodic max
                    MarkerBin = Math.Max(MarkerBin - stepLarge, minBin);
                    break;
                case MC_DELTA:
                    DeltaState = MS_ON;	//Convert screen to ON if tracking periodic max
                    DeltaBin = Math.Max(DeltaBin - stepLarge, minBin);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors BigLeft with StopHz as the ceiling: StopHz 2,495,000,000 gives bin 49900, so a
        /// marker at 49800 moves to min(50000, 49900) = 49900.
        /// </summary>
        public static void BigRight()
        {
            uint maxBin = (uint)(Settings.StopHz / 50000);
            uint largeStep = (uint)(Settings.SpanHz / 50000 / 10);
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_ON;	//Convert screen to ON if tracking periodic max
                    MarkerBin = Math.Min(MarkerBin + largeStep, maxBin);
                    break;
                case MC_DELTA:
                    DeltaState = MS_ON;	//Convert screen to ON if tracking periodic max
                    DeltaBin = Math.Min(DeltaBin + largeStep, maxBin);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves one 50 kHz bin down, with the same StartHz floor as BigLeft.
        /// </summary>
        public static void SmallLeft()
        {
            uint minBin = (uint)(Settings.StartHz / 50000);
            uint OneBin = 1;
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_ON;	//Convert screen to ON if tracking periodic max
                    MarkerBin = Math.Max(MarkerBin - OneBin, minBin);
                    break;
                case MC_DELTA:
                    DeltaState = MS_ON;	//Convert screen to ON if tracking periodic max
                    DeltaBin = Math.Max(DeltaBin - OneBin, minBin);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves one bin up, capped at the StopHz ceiling as in BigRight.
        /// </summary>
        public static void SmallRight()
        {
            uint maxBin = (uint)(Settings.StopHz / 50000);
            uint oneBin = 1;
            switch (MarkerControl)
            {
                case MC_MARKER:
                    MarkerState = MS_ON;	//Convert screen to ON if tracking periodic max
                    MarkerBin = Math.Min(MarkerBin + oneBin, maxBin);
                    break;
                case MC_DELTA:
                    DeltaState = MS_ON;	//Convert screen to ON if tracking periodic max
                    DeltaBin = Math.Min(DeltaBin + oneBin, maxBin);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any state other than TRACK, including OFF, switches to TRACK without moving the bin;
        /// TRACK switches back to ON.
        /// </summary>
        public static void ToggleTrack()
        {
            switch (MarkerControl)
            {
                case MC_MARKER:
                    if (MarkerState == MS_TRACK)
                    {
                        MarkerState = MS_ON;
                    }
                    else
                    {
                        MarkerState = MS_TRACK;
                    }
                    break;
                case MC_DELTA:
                    if (DeltaState == MS_TRACK)
                    {
                        DeltaState = MS_ON;
                    }
                    else
                    {
                        DeltaState = MS_TRACK;
                    }
                    break;
                default:
                    break;
            }
        }

        public static bool Cancelled = false;
    }
}
