/*
 * Holds one GPS fix, decoded from one of two inputs: Load reads a fixed-layout binary record of
 * mostly big-endian fields, and LoadNew parses a comma-separated ASCII sentence. Load turns scaled
 * integers into degrees, altitude and speed. It then derives the calendar date and time of day
 * from the week number and milliseconds through UpdateDate and UpdateTime. The Flip helpers
 * reverse byte order so BitConverter can read the big-endian fields. Both loaders swallow every
 * exception, so short or malformed input leaves the object partly updated and reports no error.
 */
using System;
using System.Text;

namespace ZallaRo
{
    public class GPSData
    {
        /// <summary>
        /// LoadNew sets this to 0 for north and 1 otherwise; Load copies it from the record and
        /// keeps it apart from LatDegrees.
        /// </summary>
        public byte LatitudeSign = 0;
        public uint Latitude = 0;
        public double LatDegrees = 0;
        public Int32 Longitude = 0;
        public double LonDegrees = 0;
        public byte AltitudeDirection = 0;
        public uint AltitudeRaw = 0;
        public byte SemiMajorUncertaintyValue = 0;
        public byte SemiMinorUncertaintyValue = 0;
        public byte MajorAxisOrientation = 0;
        public byte AltitudeUncertaintyValue = 0;
        public byte Confidence = 0;

        public uint SpeedRaw = 0;

        public uint Bearing = 0;
        
        public ushort Week = 0;
        public uint Milliseconds = 0;
        public ushort Microseconds = 0;
        public ushort Nanoseconds = 0;

        public byte VisSats = 0;
        public byte TrkSats = 0;

        public ushort Dop = 0;

        public ushort Status = 0;
        public string StatusString = "UNKNOWN";

        public bool Lock2D = false;
        public bool Lock3D = false;

        public byte Hour = 0;
        public byte Minute = 0;
        public byte Second = 0;

        public int Month = 0;
        public int Day = 0;
        public int Year = 0;

        public double Altitude = 0;
        public double Speed = 0;

        private DateTime RefDate;
        /// <summary>
        /// Set to true as soon as LoadNew starts, even if its parsing then fails; Load does not
        /// change it.
        /// </summary>
        public bool NewGPS = false;
        public double WeekSeconds = 0;
        public double SubWeekSeconds = 0;

        public GPSData(GPSData sd)
        {
            RefDate = new DateTime(1999, 8, 22, 0, 0, 0);
        }
        public GPSData()
        {

        }

        /// <summary>
        /// Reads fields in sequence starting at offset 4, so the first four bytes are skipped and
        /// the record needs at least 49 bytes. Reading past the end throws inside the try and is
        /// discarded, leaving the fields already read updated. Dop is read with BitConverter
        /// directly in host byte order, unlike the flipped fields.
        /// </summary>
        public void Load(byte[] data, uint length)
        {
            try
            {
                int pos = 4;
                LatitudeSign = (byte)data[pos++];
                Latitude = this.FlipUInt32(data, pos);
                pos += 4;
                // The full 32-bit scale maps 2^31 to 90 degrees, so Latitude 0x40000000 (2^30)
                // gives 45.0.
                LatDegrees = (((double)Latitude) / (Math.Pow(2, 31))) * 90.0;
                Longitude = this.FlipInt32(data, pos);
                pos += 4;
                // Signed scale mapping 2^31 to 180 degrees, so a Longitude of -2^30 gives -90.0.
                LonDegrees = (((double)Longitude) / (Math.Pow(2, 31))) * 180.0;
                AltitudeDirection = data[pos++];
                AltitudeRaw = this.FlipUInt32(data, pos);
                pos += 4;
                SemiMajorUncertaintyValue = data[pos++];
                SemiMinorUncertaintyValue = data[pos++];
                MajorAxisOrientation = data[pos++];
                AltitudeUncertaintyValue = data[pos++];
                Confidence = data[pos++];
                SpeedRaw = this.FlipUInt24(data, pos);
                pos += 3;
                Bearing = this.FlipUInt24(data, pos);
                pos += 3;

                Week = this.FlipUInt16(data, pos);
                pos += 2;
                Milliseconds = this.FlipUInt32(data, pos);
                pos += 4;
                Microseconds = this.FlipUInt16(data, pos);
                pos += 2;
                Nanoseconds = this.FlipUInt16(data, pos);
                pos += 2;
                // Must run after Week and Milliseconds are read, because both methods derive their
                // results only from those two fields.
                UpdateDate();
                UpdateTime();

                VisSats = data[pos++];
                TrkSats = data[pos++];
                Dop = BitConverter.ToUInt16(data, pos);
                pos += 2;

                //SID_Reserved Bytes
                pos += 4;
                Status = this.FlipUInt16(data, pos);
                pos += 2;

                // Bit 0x80 marks a 3D lock and bit 0x40 a 2D lock; each is tested on its own, so
                // both flags can be true at once.
                if ((Status & 0x80) != 0)
                    Lock3D = true;
                else
                    Lock3D = false;
                if ((Status & 0x40) != 0)
                    Lock2D = true;
                else
                    Lock2D = false;

                // Raw altitude and speed carry 8 fractional bits, so AltitudeRaw 25600 becomes
                // 100.0 and SpeedRaw 384 becomes 1.5.
                Altitude = (double)this.AltitudeRaw / (double)256.0;
                Speed = (double)this.SpeedRaw / (double)256.0;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Decodes the first length bytes as ASCII, splits them on commas and reads fields by
        /// position: 1 is time as hhmmss, 2 and 4 are latitude and longitude packed as ddmm.mmmm, 3
        /// and 5 their hemisphere letters, 6 a fix indicator, 7 tracked satellites and 9 altitude.
        /// A missing field or a parse error throws into the empty catch and keeps whatever was
        /// already assigned.
        /// </summary>
        public void LoadNew(byte[] data, uint length)
        {
            NewGPS = true;

            try
            {
                System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding(); 
                String whole = encoder.GetString(data, 0, (int)length); 
                String[] fields = whole.Split(new char[] {','});
                // Only the first six characters are used, so fractional seconds are dropped, and a
                // shorter field leaves the time unchanged; 123519 gives Hour 12, Minute 35 and
                // Second 19.
                if (fields[1].Length >= 6)
                {
                    String t = fields[1].Substring(0, 6);
                    Int32 i = Int32.Parse(t);
                    Hour = (byte)((double)i / 10000);
                    Minute = (byte)((i - ((double)Hour * (double)10000)) / 100);
                    Second = (byte)((i - ((double)Hour * (double)10000)) - ((double)Minute * (double)100));
                }
                double d = double.Parse(fields[2], System.Globalization.CultureInfo.InvariantCulture);
                // The value is degrees times 100 plus minutes: 4807.038 gives i1 = 48 and 7.038
                // minutes, so LatDegrees = 48 + 7.038/60 = 48.1173.
                int i1 = (int)(d/100.0);
                LatDegrees = (d - i1 * 100.0) / 60.0 + i1;
                // LatDegrees stays positive, and south is recorded only through LatitudeSign,
                // whereas longitude is negated for west below.
                if (fields[3][0] == 'N')
                {
                    this.LatitudeSign = 0x00;
                }
                else
                    this.LatitudeSign = 0x01;
                d = double.Parse(fields[4], System.Globalization.CultureInfo.InvariantCulture);
                i1 = (int)(d / 100.0);
                LonDegrees = (d - i1 * 100.0) / 60.0 + i1;
                if (fields[5][0] == 'W')
                {
                    //West is negative
                    LonDegrees = 0.0 - LonDegrees;
                }
                // Any fix value above zero sets Lock3D, and Lock2D is left as it was; an empty
                // field throws and stops parsing here.
                i1 = Int32.Parse(fields[6]);
                if (i1 > 0)
                {
                    Lock3D = true;
                }
                else
                {
                    Lock3D = false;
                }
                TrkSats = Byte.Parse(fields[7]);
                Altitude = Double.Parse(fields[9], System.Globalization.CultureInfo.InvariantCulture);

            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Adds Week whole weeks of 604800 seconds to the fixed reference date, then the whole
        /// seconds of Milliseconds; the uint division drops the remainder before the value becomes
        /// a double. Week 1 with Milliseconds 90061000 adds 604800 + 90061 seconds, which is eight
        /// days, one hour, one minute and one second past the reference. Only month, day and year
        /// are kept.
        /// </summary>
        private void UpdateDate()
        {
            WeekSeconds = Week * 7 * 24 * 60 * 60;
            DateTime newDate = new DateTime(1999, 8, 22);
            newDate = newDate.AddSeconds(WeekSeconds);
            SubWeekSeconds = Milliseconds/1000;
            newDate = newDate.AddSeconds(SubWeekSeconds);

            Month = newDate.Month;
            Day = newDate.Day;
            Year = newDate.Year;
        }

        /// <summary>
        /// Treats Milliseconds as elapsed time within the week and keeps only the time of day:
        /// 90061000 ms gives 25 hours mod 24 = 1, 1501 minutes mod 60 = 1 and 90061 seconds mod 60
        /// = 1, so 01:01:01.
        /// </summary>
        private void UpdateTime()
        {
            Hour = (byte)((Milliseconds/(1000*60*60))%24);
            Minute = (byte)((Milliseconds/(1000*60))%60);
            Second = (byte)((Milliseconds/1000)%60);
        }

        /// <summary>
        /// Reverses the four bytes at pos into a temporary array, so BitConverter, which uses host
        /// byte order, returns the big-endian value on a little-endian host.
        /// </summary>
        uint FlipUInt32(byte[] data, int pos)
        {
            byte[] tmp = new byte[4];
            tmp[0] = data[pos+3];
            tmp[1] = data[pos+2];
            tmp[2] = data[pos+1];
            tmp[3] = data[pos];
            return BitConverter.ToUInt32(tmp, 0);
        }

        /// <summary>
        /// Places three big-endian bytes in the low positions with a zero high byte, so the result
        /// ranges from 0 to 16777215; bytes 01 02 03 give 0x010203 = 66051.
        /// </summary>
        uint FlipUInt24(byte[] data, int pos)
        {
            byte[] tmp = new byte[4];
            tmp[0] = data[pos + 2];
            tmp[1] = data[pos + 1];
            tmp[2] = data[pos];
            tmp[3] = 0x00;
            return BitConverter.ToUInt32(tmp, 0);
        }

        /// <summary>
        /// Same reversal as FlipUInt32 but read as signed, so a first byte of 0x80 or more gives a
        /// negative result.
        /// </summary>
        Int32 FlipInt32(byte[] data, int pos)
        {
            byte[] tmp = new byte[4];
            tmp[0] = data[pos + 3];
            tmp[1] = data[pos + 2];
            tmp[2] = data[pos + 1];
            tmp[3] = data[pos];
            return BitConverter.ToInt32(tmp, 0);            
        }

        /// <summary>
        /// Two-byte big-endian read: bytes 12 34 give 0x1234.
        /// </summary>
        ushort FlipUInt16(byte[] data, int pos)
        {
            byte[] tmp = new byte[2];
            tmp[0] = data[pos + 1];
            tmp[1] = data[pos];
            return BitConverter.ToUInt16(tmp, 0);
        }
               
    }
}
