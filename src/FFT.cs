/*
 * Runs radix-2 fast Fourier transforms in place on arrays of power-of-two length N, using a
 * twiddle table that GenerateW must first fill for that N. Transform bit-reverse-copies the input
 * and then runs the butterfly stages; InverseTransform does the same on conjugated input, then
 * conjugates and divides by N. AddZeroes pads a spectrum in its middle, and DataPoint holds a
 * colored point stamped with its creation time.
 */
using System;
using System.Drawing;

namespace ZallaRo
{
    public static class FFT
    {
        public static int BitReverse(int I, int N)
        {
            // Reverses the low log2(N) bits of I; for N = 8, I = 3 (011) becomes 6 (110).
            int sizeBitShift = (int)(Math.Log(N) / Math.Log(2));
            int iSource = I;
            int iDest = 0;

            for (int i = 0; i < sizeBitShift; i++)
            {
                iDest = iDest << 1;
                iDest |= iSource & 0x01;
                iSource = iSource >> 1;
            }
            return iDest;
        }

        /// <summary>
        /// b must be a different array from a, since writing into a would overwrite values that are
        /// still to be read.
        /// </summary>
        public static void Reorder(ref Complex[] b, Complex[] a, int N)
        {
            for (int i = 0; i < N; i++)
            {
                b[i] = a[BitReverse(i, N)];
            }
        }

        public static void ReorderConjugate(ref Complex[] b, Complex[] a, int N)
        {
            for (int i = 0; i < N; i++)
            {
                b[i] = Complex.Conjugate(a[BitReverse(i, N)]);
            }
        }

        public static void DivideByNConjugate(ref Complex[] f, int N)
        {
            for (int i = 0; i < N; i++)
            {
                f[i] = Complex.Conjugate(f[i]) / new Complex(N);
            }
        }

        public static void _FFT(ref Complex[] F, Complex[] w, int N)
        {
            Complex p0, p1;
            // Each stage doubles the butterfly span i and halves the group count a, so i*a stays
            // N/2 and the twiddle index b*a stays below N/2.
            int M = (int)(Math.Log(N) / Math.Log(2.0));
            int a = N / 2, i = 1;
            for (int m = 1; m <= M; m++)
            {
                for (int k = 0; k < a; k++)
                {
                    for (int b = 0; b < i; b++)
                    {
                        // For N = 8 the first stage pairs (0,1), (2,3) and so on, and the last
                        // pairs (0,4), (1,5) and so on, so the input must already be in
                        // bit-reversed order.
                        int xk = ((k * i) * 2) + b;
                        int xk2 = xk + i;
                        p0 = F[xk];
                        p1 = F[xk2];
                        F[xk] = (p0 + p1 * w[b * a]);
                        F[xk2] = (p0 - p1 * w[b * a]);
                    }
                }
                i *= 2; a /= 2;
            }
        }

        public static void Transform(ref Complex[] F, Complex[] f, Complex[] w, int N)
        {
            Reorder(ref F, f, N);
            _FFT(ref F, w, N);
        }

        public static void InverseTransform(ref Complex[] f, Complex[] F, Complex[] w, int N)
        {
            // Uses the identity that the inverse transform equals the conjugate of the forward
            // transform of the conjugated input, divided by N.
            ReorderConjugate(ref f, F, N);
            _FFT(ref f, w, N);
            DivideByNConjugate(ref f, N);
        }

        public static void GenerateW(ref Complex[] w, int N)
        {
            double phi = (2 * Math.PI) / N;
            // Only N/2 twiddles are filled, which is the most _FFT reads.
            for (int n = 0; n < N / 2; n++)
            {
                w[n] = Complex.FromPolar(1, phi * n);
            }
        }

        public static void AddZeroes(ref Complex[] co, Complex[] ci, int coNum, int ciNum)
        {
            // The first loop copies ci's lower half (below mid) and zeroes the rest of co's first
            // half; the second puts ci's upper half at the end of co.
            int mid = ciNum / 2;
            int coMid = coNum / 2;
            for (int i = 0; i < coMid; i++)
            {
                if (i < mid)
                {
                    co[i].re = ci[i].re;
                    co[i].im = ci[i].im;
                }
                else
                {
                    co[i].re = 0;
                    co[i].im = 0;
                }
            }
            for (int i = coMid; i < coNum; i++)
            {
                // The comparison is strict: with ciNum = 4 and coNum = 8, only co[7] receives
                // ci[3], and ci[2] is not copied.
                if (i > (coNum - mid))
                {
                    co[i].re = ci[i - coNum + ciNum].re;
                    co[i].im = ci[i - coNum + ciNum].im;
                }
                else
                {
                    co[i].re = 0;
                    co[i].im = 0;
                }
            }
        }
    }

    public class DataPoint
    {
        public Point p;
        public Color color;
        public DateTime last_packet; /*time of last packet*/
        public DataPoint(int x, int y, Color c)
        {
            p.X = x; p.Y = y; color = c;
            last_packet = System.DateTime.Now;
        }
    }

}
