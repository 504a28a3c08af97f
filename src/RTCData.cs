/*
 * Unpacks a clock reading of six bytes into date and time fields, adding 2000 to the year byte.
 */
using System;

namespace ZallaRo
{
    public class RTCData
    {
        public byte Hour;
        public byte Minute;
        public byte Second;

        public int Month;
        public int Day;
        public int Year;

        public RTCData()
        {

        }

        /// <summary>
        /// Reads data[0] to data[5] as month, day, year, hour, minute, second. The length argument
        /// is not used. A short or null array throws, and the bare catch swallows it, leaving the
        /// fields read so far set.
        /// </summary>
        public void Load(byte[] data, UInt32 length)
        {
            try
            {
                int i = 0;
                Month = data[i++];
                Day = data[i++];
                Year = data[i++] +  2000;
                Hour = data[i++];
                Minute = data[i++];
                Second = data[i++];
            }
            catch
            {

            }
        }
    }
}
