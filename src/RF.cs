/*
 * Reads a list of frequency bands from a byte buffer and merges bands that touch end to end into
 * at most nine combined ranges. It then tests frequencies against those ranges or pulls them back
 * inside. Frequencies are handled as counts of 0.05 MHz steps, and the double overloads convert to
 * steps and back. Call Load or the copy constructor before any query: the parameterless
 * constructor leaves CBand null.
 */
using System;

namespace ZallaRo
{
    /// <summary>
    /// Start and Stop are compared with step counts, and both ends count as inside.
    /// </summary>
    public class BandCls
    {
        public UInt32 Start, Stop;
    }

    public class RF
    {

        public UInt16 Bands;
        public BandCls[] Band;

        /// <summary>
        /// CBand always has ten slots, but only the first CBands are in use, and CombineBands keeps
        /// at most nine.
        /// </summary>
        public UInt16 CBands;
        public BandCls[] CBand;

        public RF()
        {

        }
        /// <summary>
        /// Makes new BandCls objects for each of the first rf.Bands entries, so changing the copy
        /// leaves rf unchanged, then rebuilds CBand from them.
        /// </summary>
        public RF(RF rf)
        {
            Bands = rf.Bands;
            Band = new BandCls[Bands];
            CBand = new BandCls[10];
            for (UInt16 i = 0; i < 10; i++)
                CBand[i] = new BandCls();
            for (UInt16 i = 0; i < Bands; i++)
            {
                Band[i] = new BandCls();
                Band[i].Start = rf.Band[i].Start;
                Band[i].Stop = rf.Band[i].Stop;
            }
            CombineBands();
        }
        /// <summary>
        /// Layout: a UInt16 count at offset 0, then a UInt32 start and a UInt32 stop for each band,
        /// read in the machine's byte order. Two bands take 2 + 16 = 18 bytes.
        /// </summary>
        public void Load(byte[] data, uint length)
        {
            UInt16 i;
            Bands = BitConverter.ToUInt16(data, 0);
            Band = new BandCls[Bands];
            for (i = 0; i < Bands; i++)
                Band[i] = new BandCls();
            CBand = new BandCls[10];
            for (i = 0; i < 10; i++)
            {
                CBand[i] = new BandCls();
            }

            i = 2;
            for (UInt16 Band_no = 0; Band_no < Bands; Band_no++)
            {
                // Each value read is multiplied by 4 before it is stored.
                Band[Band_no].Start = BitConverter.ToUInt32(data, i) * 4;
                i += 4;
                // Reading stops once the next offset reaches length, and bands not reached keep
                // Start and Stop at 0.
                if (i >= length)
                    break;
                Band[Band_no].Stop = BitConverter.ToUInt32(data, i) * 4;
                i += 4;
                if (i >= length)
                    break;
            }
            CombineBands();
        }
        /// <summary>
        /// Band[0] seeds the first range. A later band merges only if its Start equals a range's
        /// Stop or its Stop equals a range's Start; bands that overlap without touching stay
        /// separate. Bands (100,200), (200,300) and (500,600) give (100,300) and (500,600), with
        /// CBands = 2.
        /// </summary>
        private void CombineBands()
        {
            // Combine bands when possible
            Int16 i, j;
            bool Combined = false;
            CBands = 1;
            CBand[CBands - 1].Start = Band[0].Start;
            CBand[CBands - 1].Stop = Band[0].Stop;

            for (i = 1; i < Bands; i++)
            {
                Combined = false;
                for (j = 0; j < CBands; j++)
                {
                    if (Band[i].Start == CBand[j].Stop)
                    {
                        CBand[j].Stop = Band[i].Stop;
                        Combined = true;
                    }
                    if (Band[i].Stop == CBand[j].Start)
                    {
                        CBand[j].Start = Band[i].Start;
                        Combined = true;
                    }
                }
                if (!Combined)
                {
                    CBands++;
                    // A tenth separate band is not kept: the count goes back to nine.
                    if (CBands >= 10)
                    {
                        CBands--;
                        break;
                    }
                    CBand[CBands - 1].Start = Band[i].Start;
                    CBand[CBands - 1].Stop = Band[i].Stop;
                }
            }
        }

        public UInt32 StepCount(double frequency)
        {
            // One step is 0.05 MHz. The cast truncates, so 146.52 MHz gives 2930 steps; the small
            // offset keeps a frequency on a step, such as 2437, from falling one step short.
            return (UInt32)(frequency / 0.05 + 1e-6);
        }
        /// <summary>
        /// Inverse of StepCount: 2930 steps give 146.5 MHz.
        /// </summary>
        public double MHz(UInt32 step_count)
        {
            return (double)step_count * 0.05;
        }
        public bool InBand(double frequency)
        {
            return InBand(StepCount(frequency));
        }
        public bool InBand(UInt32 frequency)
        {
            bool inband = false;
            for (UInt16 i = 0; i < CBands; i++)
            {
                if (frequency >= CBand[i].Start && frequency <= CBand[i].Stop)
                {
                    inband = true;
                    break;
                }
            }
            return inband;
        }

        /// <summary>
        /// Each range shrinks by lmargin at its start and rmargin at its stop. A range of
        /// 2900..3000 with margins 10 and 20 accepts 2910 through 2980.
        /// </summary>
        public bool InMargins(UInt32 frequency, UInt32 lmargin, UInt32 rmargin)
        {
            bool inband = false;
            for (UInt16 i = 0; i < CBands; i++)
            {
                if (frequency >= CBand[i].Start + lmargin && frequency <= CBand[i].Stop - rmargin)
                {
                    inband = true;
                    break;
                }
            }
            return inband;
        }

        /// <summary>
        /// The frequency and the margin are both turned into steps, and the result is turned back
        /// into MHz.
        /// </summary>
        public double Normalize(double frequency, double margin)
        {
            return MHz(Normalize(StepCount(frequency), StepCount(margin)));
        }
        /// <summary>
        /// The nearest edge is looked for over every range, not only the one holding f. On equal
        /// distances the earlier edge is kept. For a range of 2900..3000 with margin 10, f = 2950
        /// is returned unchanged, while 2995 and 3050 both become 2990.
        /// </summary>
        public UInt32 Normalize(UInt32 f, UInt32 margin)
        {
            int distance;
            // The UInt32 difference is cast to int so that Math.Abs gives the distance whichever
            // side of the edge f lies.
            int min_distance = Math.Abs((int)(f - CBand[0].Start));
            UInt32 closest_edge = (UInt32)(CBand[0].Start + margin);

            distance = Math.Abs((int)(f - CBand[0].Stop));

            if (distance < min_distance)
            {
                min_distance = distance;
                closest_edge = (UInt32)(CBand[0].Stop - margin);
            }

            for (UInt16 i = 1; i < CBands; i++)
            {
                distance = Math.Abs((int)(f - CBand[i].Start));
                if (distance < min_distance)
                {
                    min_distance = distance;
                    closest_edge = (UInt32)(CBand[i].Start + margin);
                }

                distance = Math.Abs((int)(f - CBand[i].Stop));
                if (distance < min_distance)
                {
                    min_distance = distance;
                    closest_edge = (UInt32)(CBand[i].Stop - margin);
                }
            }
            if (InBand(f) && min_distance >= margin)
                return f;
            else
                return closest_edge;
        }

        public double Normalize(double frequency, double lmargin, double rmargin)
        {
            return MHz(Normalize(StepCount(frequency), StepCount(lmargin), StepCount(rmargin)));
        }
        /// <summary>
        /// The nearest edge is moved inward by lmargin if it is a start or by rmargin if it is a
        /// stop. For a range of 2900..3000 with margins 10 and 20, f = 2905 becomes 2910 and f =
        /// 2990 becomes 2980.
        /// </summary>
        public UInt32 Normalize(UInt32 f, UInt32 lmargin, UInt32 rmargin)
        {
            int distance;

            if (InMargins(f, lmargin, rmargin))
                return f;

            int min_distance = Math.Abs((int)(f - CBand[0].Start));
            UInt32 closest_edge = (UInt32)(CBand[0].Start + lmargin);

            distance = Math.Abs((int)(f - CBand[0].Stop));

            if (distance < min_distance)
            {
                min_distance = distance;
                closest_edge = (UInt32)(CBand[0].Stop - rmargin);
            }

            for (UInt16 i = 1; i < CBands; i++)
            {
                distance = Math.Abs((int)(f - CBand[i].Start));
                if (distance < min_distance)
                {
                    min_distance = distance;
                    closest_edge = (UInt32)(CBand[i].Start + lmargin);
                }

                distance = Math.Abs((int)(f - CBand[i].Stop));
                if (distance < min_distance)
                {
                    min_distance = distance;
                    closest_edge = (UInt32)(CBand[i].Stop - rmargin);
                }
            }

            return closest_edge;
        }
    }
}
