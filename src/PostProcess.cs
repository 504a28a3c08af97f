/*
 * Converts a binary log into delimited text, keeping the column choices in static fields. The
 * static constructor loads the saved choices. The field screens set the SK_ flags through Flag and
 * call SaveToRegistry. Run then walks the log one record at a time. Clock, GPS, frequency and
 * noise records only update state local to Run. Each WiFi packet or spectrum record, as DataType
 * selects, writes one line: Common's clock and GPS cells, then that record's own cells. Columns
 * builds the matching header, so Columns and Common must add their fields in the same order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ZallaRo
{
    /// <summary>
    /// Turns a data log into a delimited text file: the choices the data process screens make,
    /// and the engine that reads the log with the program's own record classes and writes a line
    /// per WiFi packet (DataType 0) or per spectrum record (DataType 2).
    /// </summary>
    public static class PostProcess
    {
        public const int DT_WIFI = 0;
        public const int DT_SPECTRUM = 2;

        /// <summary>
        /// Chooses which record kind Run writes; Columns treats any value other than DT_SPECTRUM as
        /// WiFi.
        /// </summary>
        public static int DataType = DT_WIFI;
        /// <summary>
        /// 0 basic, 1 with the packet's multipath magnitudes.
        /// </summary>
        public static int WiFiDataType = 0;
        /// <summary>
        /// Kept as an int so it can be stored as a short; Delimiter maps it back to a character.
        /// </summary>
        public static int DelimiterType = (int)FileDelimiter.TAB;
        public static int UnitType = (int)ZallaRo.UnitType.ENGLISH;
        public static bool HeaderNeeded = false;

        public static bool SK_RTCDate = false;
        public static bool SK_RTCTime = false;

        public static bool SK_GpsDate = false;
        public static bool SK_GpsTime = false;
        public static bool SK_GpsLatitude = false;
        public static bool SK_GpsLongitude = false;
        public static bool SK_GpsAltitude = false;
        public static bool SK_GpsVelocity = false;
        public static bool SK_GpsBearing = false;
        public static bool SK_GpsSatellites = false;
        public static bool SK_GpsLock = false;

        public static bool SK_SpecCenter = false;
        public static bool SK_SpecSpan = false;
        public static bool SK_SpecResBW = false;
        public static bool SK_SpecRefLevel = false;
        public static bool SK_SpecPeakFrequency = false;
        public static bool SK_SpecPeakLevel = false;
        public static bool SK_SpecLevels = false;

        public static bool SK_WiFiMac = false;
        public static bool SK_WiFiFrequency = false;
        public static bool SK_WiFiChannel = false;
        public static bool SK_WiFiSsid = false;
        public static bool SK_WiFiRssi = false;
        public static bool SK_WiFiType = false;
        public static bool SK_WiFiMan = false;
        public static bool SK_WiFiSnr = false;
        public static bool SK_WiFiPrivacy = false;

        /// <summary>
        /// Suffixes of the SK_ fields that SaveToRegistry and LoadFromRegistry walk by reflection.
        /// Each entry needs a public static SK_ field of that name, because Flag returns null
        /// otherwise and the GetValue or SetValue call on that null throws.
        /// </summary>
        private static readonly string[] Flags =
        {
            "RTCDate", "RTCTime",
            "GpsDate", "GpsTime", "GpsLatitude", "GpsLongitude", "GpsAltitude", "GpsVelocity", "GpsBearing", "GpsSatellites", "GpsLock",
            "SpecCenter", "SpecSpan", "SpecResBW", "SpecRefLevel", "SpecPeakFrequency", "SpecPeakLevel", "SpecLevels",
            "WiFiMac", "WiFiFrequency", "WiFiChannel", "WiFiSsid", "WiFiRssi", "WiFiType", "WiFiMan", "WiFiSnr", "WiFiPrivacy"
        };

        /// <summary>
        /// The stored choices are read once, when the program first uses them.
        /// </summary>
        static PostProcess()
        {
            // Field initializers run before this body, so the values loaded here replace them
            // before any member is used.
            LoadFromRegistry();
        }

        /// <summary>
        /// The SK_ flag of that name, as the field screens bind their buttons to it.
        /// </summary>
        internal static System.Reflection.FieldInfo Flag(string name)
        {
            // GetField with only a name finds public members, so the SK_ flags must stay public;
            // an unknown name gives null.
            return typeof(PostProcess).GetField("SK_" + name);
        }

        /// <summary>
        /// Each choice under "PP_" plus its name; flags as 1 or 0.
        /// </summary>
        public static void SaveToRegistry()
        {
            Save.Write("PP_DataType", (short)DataType);
            Save.Write("PP_WiFiDataType", (short)WiFiDataType);
            Save.Write("PP_DelimiterType", (short)DelimiterType);
            Save.Write("PP_UnitType", (short)UnitType);
            Save.Write("PP_HeaderNeeded", (short)(HeaderNeeded ? 1 : 0));
            foreach (string name in Flags)
            {
                // Each flag is read by reflection, unboxed to bool and written as a short 1 or 0
                // under the key LoadFromRegistry reads back.
                Save.Write("PP_" + name, (short)((bool)Flag(name).GetValue(null) ? 1 : 0));
            }
        }

        public static void LoadFromRegistry()
        {
            DataType = Restore.Read("PP_DataType", (short)DT_WIFI);
            WiFiDataType = Restore.Read("PP_WiFiDataType", (short)0);
            DelimiterType = Restore.Read("PP_DelimiterType", (short)FileDelimiter.TAB);
            UnitType = Restore.Read("PP_UnitType", (short)ZallaRo.UnitType.ENGLISH);
            // Only a stored 1 counts as true; any other value, including the default 0, gives
            // false.
            HeaderNeeded = Restore.Read("PP_HeaderNeeded", (short)0) == 1;
            foreach (string name in Flags)
            {
                // Every flag follows the same rule as HeaderNeeded: with a default of 0, a flag is
                // set only when its stored value is exactly 1.
                Flag(name).SetValue(null, Restore.Read("PP_" + name, (short)0) == 1);
            }
        }

        private static string Delimiter()
        {
            // TAB, and any stored value outside the three named cases, give a tab.
            switch ((FileDelimiter)DelimiterType)
            {
                case FileDelimiter.COMMA: return ",";
                case FileDelimiter.SPACE: return " ";
                case FileDelimiter.SEMICOLON: return ";";
                default: return "\t";
            }
        }

        private static string Num(double d, string format)
        {
            // The invariant culture keeps '.' as the decimal mark, so a number never contains a
            // comma that would clash with a comma delimiter.
            return d.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads logFile (u8 id, u16 length, payload records) and writes textFile. The latest clock,
        /// GPS fix and logged frequency go with each WiFi packet or spectrum record, and a packet's
        /// S/N uses the noise logged for its channel. progress gets the percentage of the log read.
        /// Returns the number of data lines.
        /// </summary>
        public static int Run(string logFile, string textFile, Action<int> progress)
        {
            // Any UnitType other than ENGLISH is treated as metric.
            bool english = UnitType == (int)ZallaRo.UnitType.ENGLISH;
            string d = Delimiter();
            // These hold the latest values seen so far in the log and stay null or 0 until their
            // record appears; Common writes empty cells for a null clock or fix.
            RTCData rtc = null;
            GPSData gps = null;
            double mhz = 0.0;
            int channel = 0;
            // Noise per channel, as the link files it under the tuned channel.
            Dictionary<int, short> noise = new Dictionary<int, short>();
            // One instance for all sweeps, as the link keeps one: its peak search runs over a
            // sweep's segments.
            SpectrumData sd = new SpectrumData();
            int lines = 0;
            // The whole log is read into memory at once. An empty log writes only the header, if
            // one is chosen, and returns 0.
            byte[] log = File.ReadAllBytes(logFile);

            // A StreamWriter opened on a path creates textFile or overwrites it.
            using (StreamWriter w = new StreamWriter(textFile))
            {
                if (HeaderNeeded)
                {
                    w.WriteLine(string.Join(d, Columns(english)));
                }
                // A record needs at least its three header bytes, so a trailing fragment shorter
                // than that is ignored.
                for (int pos = 0; pos + 3 <= log.Length; )
                {
                    byte id = log[pos];
                    // The 16-bit length follows the id byte; BitConverter reads it in the
                    // machine's byte order.
                    int len = BitConverter.ToUInt16(log, pos + 1);
                    byte[] p = new byte[len];
                    // A final record whose length runs past the end is copied only as far as the
                    // log goes, and the rest of p stays zero. pos then moves past the end, which
                    // ends the loop.
                    Buffer.BlockCopy(log, pos + 3, p, 0, Math.Min(len, log.Length - pos - 3));
                    pos += 3 + len;

                    switch (id)
                    {
                        // Each clock record replaces rtc with a fresh object, so later lines carry
                        // the latest clock.
                        case LANRALOR.locRTCTime:
                            rtc = new RTCData();
                            rtc.Load(p, (uint)len);
                            break;
                        case LANRALOR.rspGPSData:
                        case LANRALOR.rspNewGPSData:
                            gps = new GPSData();
                            // The older GPS record goes through Load and the newer one through
                            // LoadNew; either way gps then holds the latest fix.
                            if (id == LANRALOR.rspGPSData) gps.Load(p, (uint)len);
                            else gps.LoadNew(p, (uint)len);
                            break;
                        case LANRALOR.rspSetWiFiFrequency:
                            // The payload is a u32 scaled by 0.2: 12060 gives 2412.0 MHz.
                            // FlStorage turns that into the channel that keys the noise table
                            // below.
                            mhz = BitConverter.ToUInt32(p, 0) * 0.2;
                            channel = FlStorage.FrequencyToChannel(mhz);
                            break;
                        case LANRALOR.rspSNRData:
                            // Noise is filed under the last tuned channel, not a channel taken
                            // from this record. The int16 is divided by 16, truncating toward
                            // zero: -1525 gives -95.
                            noise[channel] = (short)(BitConverter.ToInt16(p, 0) / 16);
                            break;
                        case LANRALOR.rspPacketData:
                        case LANRALOR.rspSingleMacData:
                            // In spectrum mode, packets are skipped before they are loaded.
                            if (DataType != DT_WIFI) break;
                            WiFiData wd = new WiFiData();
                            wd.Load(p, (uint)len);
                            // A packet that fails Load's check writes no line.
                            if (!wd.GoodPacket) break;
                            // When the packet's own channel is not verified, the last logged
                            // frequency and channel are used instead.
                            if (!wd.ChannelVerified)
                            {
                                wd.MHz = mhz;
                                wd.Channel = (byte)channel;
                            }
                            List<string> wl = Common(rtc, gps, english);
                            // Address[1] is the MAC written to this cell.
                            if (SK_WiFiMac) wl.Add(wd.Address[1].ToString());
                            if (SK_WiFiFrequency) wl.Add(Num(wd.MHz, "F1"));
                            if (SK_WiFiChannel) wl.Add(wd.Channel.ToString());
                            if (SK_WiFiSsid) wl.Add(wd.SSID);
                            if (SK_WiFiRssi) wl.Add(wd.Power.ToString());
                            if (SK_WiFiType) wl.Add(wd.ModulationType == WiFiData.DEMOD_TYPE_DSSS ? "DSSS" : "OFDM");
                            if (SK_WiFiMan) wl.Add(wd.Manufacturer);
                            // S/N subtracts the noise logged for the current tuned channel: RSSI
                            // -60 with noise -95 gives 35. The cell stays empty until noise has
                            // been logged for that channel.
                            if (SK_WiFiSnr) wl.Add(noise.ContainsKey(channel) ? (wd.Power - noise[channel]).ToString() : "");
                            if (SK_WiFiPrivacy) wl.Add(wd.Wep ? "Enabled" : "Disabled");
                            // Multipath mode appends one magnitude per sample, so the line grows
                            // with wd.Mp's count.
                            if (WiFiDataType == 1)
                            {
                                foreach (Complex c in wd.Mp) wl.Add(Num(c.Mag, "F1"));
                            }
                            w.WriteLine(string.Join(d, wl));
                            lines++;
                            break;
                        case LANRALOR.rspSpectrumData:
                            // Together with the WiFi check above, a DataType other than 0 or 2
                            // writes no data lines at all.
                            if (DataType != DT_SPECTRUM) break;
                            sd.Load(p, (uint)len);
                            List<string> sl = Common(rtc, gps, english);
                            if (SK_SpecCenter) sl.Add(Num(sd.Center(), "F3"));
                            if (SK_SpecSpan) sl.Add(Num(sd.Span(), "F3"));
                            if (SK_SpecResBW) sl.Add(sd.GetResBW().ToString());
                            if (SK_SpecRefLevel) sl.Add(sd.RefLevel.ToString());
                            if (SK_SpecPeakFrequency) sl.Add(Num(sd.PeakFrequency, "F3"));
                            if (SK_SpecPeakLevel) sl.Add(sd.PeakRSSI.ToString());
                            if (SK_SpecLevels)
                            {
                                // One cell per level, sd.Length of them, placed after every other
                                // spectrum cell.
                                for (int i = 0; i < sd.Length; i++) sl.Add(sd.rssi[i].ToString());
                            }
                            w.WriteLine(string.Join(d, sl));
                            lines++;
                            break;
                    }
                    // Progress is the share of bytes consumed, for example pos 2500 of 10000 gives
                    // 25. The Min caps it at 100 when a cut-short record pushes pos past the end,
                    // and the Max keeps the divisor non-zero.
                    if (progress != null) progress((int)(100L * Math.Min(pos, log.Length) / Math.Max(1, log.Length)));
                }
            }
            // The header line is not counted.
            return lines;
        }

        /// <summary>
        /// The chosen clock fields, then the chosen GPS fields; empty until a record gives them.
        /// </summary>
        private static List<string> Common(RTCData rtc, GPSData gps, bool english)
        {
            // The order here must match the first part of Columns, or the header and the data
            // cells will not line up.
            List<string> l = new List<string>();
            // Month and day are padded to two digits and the year is written as stored: month 3,
            // day 7 gives 03/07/ followed by the year.
            if (SK_RTCDate) l.Add(rtc == null ? "" : rtc.Month.ToString("D2") + "/" + rtc.Day.ToString("D2") + "/" + rtc.Year);
            if (SK_RTCTime) l.Add(rtc == null ? "" : rtc.Hour.ToString("D2") + ":" + rtc.Minute.ToString("D2") + ":" + rtc.Second.ToString("D2"));
            // GPS date, velocity and bearing are left empty when gps.NewGPS is set, while the
            // other GPS fields are still written.
            if (SK_GpsDate) l.Add(gps == null || gps.NewGPS ? "" : gps.Month.ToString("D2") + "/" + gps.Day.ToString("D2") + "/" + gps.Year);
            if (SK_GpsTime) l.Add(gps == null ? "" : gps.Hour.ToString("D2") + ":" + gps.Minute.ToString("D2") + ":" + gps.Second.ToString("D2"));
            // A LatitudeSign of 1 makes the latitude negative; longitude is written as stored,
            // with no sign applied.
            if (SK_GpsLatitude) l.Add(gps == null ? "" : Num(gps.LatitudeSign == 1 ? -gps.LatDegrees : gps.LatDegrees, "F6"));
            if (SK_GpsLongitude) l.Add(gps == null ? "" : Num(gps.LonDegrees, "F6"));
            // English units divide metres by 0.3048, so 100 m gives 328.1 ft. The velocity below
            // likewise divides km/h by 1.609344, so 100 gives 62.137.
            if (SK_GpsAltitude) l.Add(gps == null ? "" : Num(english ? gps.Altitude / 0.3048 : gps.Altitude, "F1"));
            // Velocity and bearing are scaled as the GPS screen shows them (km/h, degrees).
            if (SK_GpsVelocity) l.Add(gps == null || gps.NewGPS ? "" : Num(english ? gps.Speed / 1.609344 : gps.Speed, "F3"));
            // The stored bearing is in 256ths of a degree: 23040 gives 90.0.
            if (SK_GpsBearing) l.Add(gps == null || gps.NewGPS ? "" : Num(gps.Bearing / 256.0, "F1"));
            if (SK_GpsSatellites) l.Add(gps == null ? "" : gps.TrkSats.ToString());
            // 3D is reported ahead of 2D when both are set; neither gives None.
            if (SK_GpsLock) l.Add(gps == null ? "" : gps.Lock3D ? "3D" : gps.Lock2D ? "2D" : "None");
            return l;
        }

        /// <summary>
        /// Builds the header names in the order Common and Run add cells. The trailing block
        /// follows DataType, and any value but DT_SPECTRUM gives the WiFi names.
        /// </summary>
        private static List<string> Columns(bool english)
        {
            List<string> c = new List<string>();
            if (SK_RTCDate) c.Add("Date");
            if (SK_RTCTime) c.Add("Time");
            if (SK_GpsDate) c.Add("GPS Date");
            if (SK_GpsTime) c.Add("GPS Time");
            if (SK_GpsLatitude) c.Add("Latitude");
            if (SK_GpsLongitude) c.Add("Longitude");
            if (SK_GpsAltitude) c.Add(english ? "Altitude (ft)" : "Altitude (m)");
            if (SK_GpsVelocity) c.Add(english ? "Velocity (mph)" : "Velocity (km/h)");
            if (SK_GpsBearing) c.Add("Bearing");
            if (SK_GpsSatellites) c.Add("Satellites");
            if (SK_GpsLock) c.Add("Lock");
            if (DataType == DT_SPECTRUM)
            {
                if (SK_SpecCenter) c.Add("Center (MHz)");
                if (SK_SpecSpan) c.Add("Span (MHz)");
                if (SK_SpecResBW) c.Add("Res BW (kHz)");
                if (SK_SpecRefLevel) c.Add("Ref Level (dBm)");
                if (SK_SpecPeakFrequency) c.Add("Peak (MHz)");
                if (SK_SpecPeakLevel) c.Add("Peak (dBm)");
                if (SK_SpecLevels) c.Add("Levels (dBm)");
            }
            else
            {
                if (SK_WiFiMac) c.Add("MAC");
                if (SK_WiFiFrequency) c.Add("Frequency (MHz)");
                if (SK_WiFiChannel) c.Add("Channel");
                if (SK_WiFiSsid) c.Add("SSID");
                if (SK_WiFiRssi) c.Add("RSSI (dBm)");
                if (SK_WiFiType) c.Add("Type");
                if (SK_WiFiMan) c.Add("Manufacturer");
                if (SK_WiFiSnr) c.Add("SNR (dB)");
                if (SK_WiFiPrivacy) c.Add("Privacy");
                if (WiFiDataType == 1) c.Add("Multipath");
            }
            return c;
        }
    }
}
