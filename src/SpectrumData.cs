/*
 * Holds one chunk of spectrum data decoded from a device byte packet. Load reads a 27-byte header,
 * then Length 16-bit samples scaled into rssi, while tracking the strongest sample and deriving
 * center and span. Peak values carry over between Load calls unless a packet begins at StartBin.
 * RangeChanged reports whether the range differs from the previous Load.
 */
using System;

namespace ZallaRo
{
    public class SpectrumData
    {
        public byte RangeIndex;
        public uint StartBin = 48000;
        public uint TotalBins = 1000;
        public ushort Stride = 1;
        public ushort ResBW = 16000;
        public ushort TriggerDelay;
        public short TriggerPower = -80;
        public short RefLevel = -40;
        public ushort Flags;
        public uint FirstBin = 48000;
        public ushort Length = 200;

        /// <summary>
        /// Snapshot of the range fields taken at the start of each Load, which RangeChanged
        /// compares against.
        /// </summary>
        private uint OldStartBin;
        private uint OldTotalBins;
        private ushort OldStride;

        public bool RangeChanged = false;
        public bool TriggerData;

        public short[] rssi = new short[size];

        public static int size = 20000;
        public RF Radio = new RF();

        public double PeakFrequency = 2222;
        public int PeakRSSI = -22;
        private double CenterF;
        private double SpanF;

        public double Center()
        {
            return CenterF;
        }

        public double Span()
        {
            return SpanF;
        }

        /// <summary>
        /// Shares the source's rssi array rather than copying it, so writes through either instance
        /// show in both, and every other field keeps its declared default.
        /// </summary>
        public SpectrumData(SpectrumData sd)
        {
            rssi = sd.rssi;
        }

        public SpectrumData()
        {
            for (int i = 0; i < size; i++)
            {
                rssi[i] = -120;
            }
        }

        public void Load(byte[] data, uint length)
        {
            // A packet too short for its header or samples throws, and the empty catch discards
            // the error, leaving fields parsed before the failure updated and RangeChanged at its
            // previous value.
            try
            {
                OldStartBin = StartBin;
                OldTotalBins = TotalBins;
                OldStride = Stride;

                int i = 0;
                RangeIndex = data[i];
                i += 1;
                StartBin = BitConverter.ToUInt32(data, i);
                i += 4;
                TotalBins = BitConverter.ToUInt32(data, i);
                i += 4;
                Stride = BitConverter.ToUInt16(data, i);
                i += 2;
                ResBW = BitConverter.ToUInt16(data, i);
                i += 2;
                TriggerPower = BitConverter.ToInt16(data, i);
                i += 2;
                TriggerDelay = BitConverter.ToUInt16(data, i);
                i += 2;
                RefLevel = BitConverter.ToInt16(data, i);
                i += 2;
                Flags = BitConverter.ToUInt16(data, i);
                i += 2;
                FirstBin = BitConverter.ToUInt32(data, i);
                i += 4;
                Length = BitConverter.ToUInt16(data, i);
                i += 2;

                // Either of the two low flag bits marks the packet as trigger data.
                if ((Flags & 0x0003) != 0)
                    TriggerData = true;
                else
                    TriggerData = false;

                // A packet whose first bin is the range start resets the peak, so later packets
                // keep competing against the running peak.
                if (FirstBin == StartBin)
                {
                    PeakFrequency = 0.0;
                    PeakRSSI = -150;
                }
                for (uint j = 0; j < Length; j++)
                {
                    // Division by 16 truncates toward zero, so -1288 becomes -80; samples always
                    // fill rssi from index 0 whatever FirstBin is.
                    rssi[j] = BitConverter.ToInt16(data, i);
                    rssi[j] /= 16;
                    if (rssi[j] > PeakRSSI)
                    {
                        PeakRSSI = rssi[j];
                        // With FirstBin 48000, Stride 1 and j 10, the peak frequency is 48010 *
                        // 0.05 = 2400.5.
                        PeakFrequency = (FirstBin + Stride * j) * 0.05;
                    }
                    i += 2;
                }
                // TotalBins / 2 is integer division, and center ignores Stride while span includes
                // it: StartBin 48000, TotalBins 1000 and Stride 1 give a center of 2425 and a span
                // of 50.
                CenterF = (StartBin + (TotalBins / 2)) * 0.05;
                SpanF = TotalBins * Stride * 0.05;

                if (OldStartBin != StartBin)
                {
                    RangeChanged = true;
                }
                else if (OldTotalBins != TotalBins)
                {
                    RangeChanged = true;
                }
                else if (OldStride != Stride)
                {
                    RangeChanged = true;
                }
                else
                {
                    RangeChanged = false;
                }
            }
            catch
            {
            }
        }

        public int GetSize()
        {
            return size;
        }

        public ushort GetResBW()
        {
            // Maps the raw ResBW code to a fixed value, and any code outside the five listed,
            // including the default 16000, gives 0.
            switch (ResBW)
            {
                case 80:
                    return 1000;
                case 160:
                    return 500;
                case 267:
                    return 300;
                case 800:
                    return 100;
                case 1600:
                    return 50;
                default:
                    return 0;
            }
        }
    }
}
