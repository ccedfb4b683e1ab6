/*
 * Sharpens and resizes byte grids indexed [row, column], and builds the final bitmap with an
 * optional watermark and date stamp. The public Sharpen cuts the grid into 10-row bands. For each
 * band, the private Sharpen copies it with a replicated 2-pixel border into floats, enlarges it
 * fourfold with two passes of Interpolation, sharpens it with Sharp, and folds each 4x4 block back
 * to one pixel by the median that InsertionSort exposes. Powiekszenie enlarges by bilinear
 * sampling and Pomniejszenie shrinks by area averaging. GetImage locks the source, output and
 * watermark bitmaps, runs Convert once per colour channel on three threads and unlocks only after
 * joining them; a requested date is drawn on a copy that is then blended back into the output.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace VelteRix
{
    /// <summary>
    /// Members run from 0 to 4, and Limit equals 5, the count of the members before it.
    /// </summary>
    public enum JakoscObrazu
    {
        Najlepsza = 0,
        Wysoka = 1,
        Srednia = 2,
        Niska = 3,
        Inna = 4,
        Limit = 5
    }

    public static partial class ImageEx
    {
        /// <summary>
        /// Sorts size floats ascending in place by insertion, so equal values keep their order, and
        /// a size of 0 or 1 leaves the buffer untouched. Sharpen calls it on 16 values to find
        /// their median.
        /// </summary>
        private static unsafe void InsertionSort(
            float* buffer,
            int    size)
        {
            for (int i = 1; i < size; ++i)
            {
                int   j = i - 1;
                float k = buffer[i];

		        // Each larger element moves one slot right until k's place is found; j ends at -1
		        // when k is the smallest value so far.
		        while (j >= 0  &&  k < buffer[j])
                {
                    buffer[j + 1] = buffer[j];
                    --j;
                }

                buffer[j + 1] = k;
            }
        }

        /// <summary>
        /// Sharpens a float grid with its diagonal second differences and limits each result around
        /// its plus-shaped neighbourhood. The output keeps the width but has 8 fewer rows: source
        /// rows 2 to sizeY - 7 land in rows 0 to sizeY - 9, so everything moves up two rows.
        /// Columns 0 and sizeX - 1 stay zero. Sharpen relies on this two-row shift when it maps
        /// rows back.
        /// </summary>
        private static unsafe float[,] Sharp(
            float[,] src,
            float    strength)
        {
            int sizeY = src.GetLength(0);
            int sizeX = src.GetLength(1);

            float[,] dst = new float[sizeY - 8, sizeX];

            // The gain grows faster than strength itself; strength 1.0 gives k = 1.7.
            float k =
                ((float)Math.Pow(strength, 1.3)) * 1.7f;

            float[] buffer = new float[9];

            for (int j = 2; j < sizeY - 6; ++j)
            {
                // Pins the three source rows around row j, and the output row two above it, so the
                // inner loop can work through pointers.
                fixed (float* src0 = &src[j - 1, 0])
                fixed (float* src1 = &src[j    , 0])
                fixed (float* src2 = &src[j + 1, 0])
                fixed (float* dst0 = &dst[j - 2, 0])
                {
                    for (int i = 1; i < sizeX - 1; ++i)
                    {
                        float v00 = src0[i - 1];
                        float v01 = src0[i];
                        float v02 = src0[i + 1];

                        float v10 = src1[i - 1];
                        float v11 = src1[i];
                        float v12 = src1[i + 1];

                        float v20 = src2[i - 1];
                        float v21 = src2[i];
                        float v22 = src2[i + 1];

                        // Adds both diagonal second differences scaled by k; on a flat area both
                        // are zero and v stays equal to the centre.
                        float v = v11;
                        v += (v11 - (v00 + v22) * 0.5f) * k;
                        v += (v11 - (v02 + v20) * 0.5f) * k;


                        // m and M become the minimum and maximum of the centre and its four direct
                        // neighbours.
                        float m = v01;
                        if (v10 < m)
                            m = v10;
                        if (v11 < m)
                            m = v11;
                        if (v12 < m)
                            m = v12;
                        if (v21 < m)
                            m = v21;

                        float M = v01;
                        if (v10 > M)
                            M = v10;
                        if (v11 > M)
                            M = v11;
                        if (v12 > M)
                            M = v12;
                        if (v21 > M)
                            M = v21;

                        // The range is widened fivefold about the centre. For a centre of 100 with
                        // neighbours from 90 to 110, the limits become 50 and 150, so overshoot
                        // may reach five times the local spread but no further.
                        m = (m - v11) * 5 + v11;
                        M = (M - v11) * 5 + v11;

                        if (v < m)
                            v = m;
                        if (v > M)
                            v = M;

                        dst0[i] = v;
                    }
                }
            }

            return dst;
        }

        /// <summary>
        /// Doubles a row in both directions. From the rows above, at and below (src1, src2, src3),
        /// it writes two pixels into dst0 and two into dst1 for each input column, so each output
        /// row needs 2 * sizeX entries. The four new pixels sum to src00, which is four times the
        /// centre unless sharpen changes it. They are then pulled into the range of the 3x3
        /// neighbourhood without changing their mean.
        /// </summary>
        private static unsafe void Interpolation(
            float* src1,
            float* src2,
            float* src3,
            float* dst0,
            float* dst1,
            int sizeX,
            bool  sharpen)
        {
            for (int i = 0; i < sizeX; ++i)
            {
                int x_1 = i * 2;
                // Neighbour columns are clamped at the row ends, so the first and last columns
                // reuse their own value as the missing neighbour.
                int x_0 = i > 0       ? i - 1 : 0;
                int x_2 = i + 1 < sizeX ? i + 1 : i;

                float src0;
                float src4;
                float src5;


                float v000 = src1[x_0];
                float v010 = src1[i];
                float v020 = src1[x_2];

                float v100 = src2[x_0];
                float v110 = src2[i];
                float v120 = src2[x_2];

                float v200 = src3[x_0];
                float v210 = src3[i];
                float v220 = src3[x_2];


                // Each sub-pixel gets a weight from three neighbours. src0 (top-left output) uses
                // left, above and lower-right; src4 (top-right) uses above, right and lower-left;
                // src5 (bottom-right) uses right, below and upper-left; src6 (bottom-left) uses
                // below, left and upper-right. Adding 1 keeps these divisors above zero for
                // non-negative input.
                src0 = (v100 + v010 + v220) / 3.0f + 1.0f;
                src4 = (v010 + v120 + v200) / 3.0f + 1.0f;
                src5 = (v120 + v210 + v000) / 3.0f + 1.0f;
                float src6 = (v210 + v100 + v020) / 3.0f + 1.0f;

                float src00;

                if (sharpen)
                {
                    // dx1 and dy1 are the second differences along the two diagonals; dx2 and dy2
                    // are those along the vertical and the horizontal. The swaps below put the
                    // smaller magnitude of each pair in dx and the larger in dy.
                    float dx1 = v110 - (v000 + v220) * 0.5f;
                    float dy1 = v110 - (v020 + v200) * 0.5f;

                    float dx2 = v110 - (v010 + v210) * 0.5f;
                    float dy2 = v110 - (v100 + v120) * 0.5f;

                    if ((dy1 >= 0.0f ? dy1 : - dy1) <
                        (dx1 >= 0.0f ? dx1 : - dx1))
                    {
                        float t;

                        t = dx1;
                        dx1 = dy1;
                        dy1 = t;
                    }

                    if ((dy2 >= 0.0f ? dy2 : - dy2) <
                        (dx2 >= 0.0f ? dx2 : - dx2))
                    {
                        float t;

                        t = dx2;
                        dx2 = dy2;
                        dy2 = t;
                    }

                    // This equals 4 * v110 - dx1 - dx2 + dy1 + dy2, so the total, and with it the
                    // mean a0, moves by the larger differences minus the smaller ones. On a flat
                    // neighbourhood all four are zero and src00 is 4 * v110.
                    src00 = (v110 - (dx1 + dx2 - (dy1 + dy2)) / 4.0f) * 4.0f;
                }
                else
                {
                    src00 = v110 * 4;
                }


                // These ratios make r0 : r4 : r5 : r6 equal src0 : src4 : src5 : src6, and
                // dividing by s0 makes the four sum to src00. Example: src00 = 400 with src0,
                // src4, src5, src6 of 2, 1, 1, 1 gives q0 = 2, q1 = 2, q2 = 1 and s0 = 10, so the
                // results are 160, 80, 80 and 80.
                float q0 = src0 / src4;
                float q1 = src0 / src5;
                float q2 = src4 / src6;

                float s0;
                s0  = q1;
                s0 += q0 * q2;
                s0 += q1 * q2;
                s0 += q0 * q1 * q2;

                float r0 = src00 * q0 * q1 * q2 / s0;
                float r4 = src00 * q1 * q2 / s0;
                float r5 = src00 * q0 * q2 / s0;
                float r6 = src00 * q1 / s0;


                // a0 is the mean of the four outputs, while min and max span the whole 3x3
                // neighbourhood.
                float a0 = src00 / 4.0f;
                float min = v000;
                if (v010 < min) min = v010;
                if (v020 < min) min = v020;
                if (v100 < min) min = v100;
                if (v110 < min) min = v110;
                if (v120 < min) min = v120;
                if (v200 < min) min = v200;
                if (v210 < min) min = v210;
                if (v220 < min) min = v220;

                float max = v000;
                if (v010 > max) max = v010;
                if (v020 > max) max = v020;
                if (v100 > max) max = v100;
                if (v110 > max) max = v110;
                if (v120 > max) max = v120;
                if (v200 > max) max = v200;
                if (v210 > max) max = v210;
                if (v220 > max) max = v220;

                float v = r0;
                if (r4 > v) v = r4;
                if (r5 > v) v = r5;
                if (r6 > v) v = r6;

                float dyn;
                // When the largest output exceeds the neighbourhood maximum, all four deviations
                // from a0 are scaled so that it lands on max, and the sum is unchanged. Example:
                // a0 = 100, largest 130 and max 115 give dyn = 0.5, so 130 becomes 115 and 70
                // becomes 85. If v equals a0, dyn is 0 and all four collapse to a0.
                if (v > max)
                {
                    dyn = a0 != v ? (max - a0) / (v - a0) : 0.0f;
                    r0 = (r0 - a0) * dyn + a0;
                    r4 = (r4 - a0) * dyn + a0;
                    r5 = (r5 - a0) * dyn + a0;
                    r6 = (r6 - a0) * dyn + a0;
                }

                float m = r0;
                if (r4 < m) m = r4;
                if (r5 < m) m = r5;
                if (r6 < m) m = r6;
                // The smallest output is checked the same way against the neighbourhood minimum; a
                // second scaling about a0 still keeps a0 as the mean.
                if (m < min)
                {
                    dyn = a0 != m ? (min - a0) / (m - a0) : 0.0f;
                    r0 = (r0 - a0) * dyn + a0;
                    r4 = (r4 - a0) * dyn + a0;
                    r5 = (r5 - a0) * dyn + a0;
                    r6 = (r6 - a0) * dyn + a0;
                }


                // r0 and r4 fill the upper output row from left to right, and r6 and r5 fill the
                // lower one.
                dst0[x_1] = r0;
                dst0[x_1 + 1] = r4;
                dst1[x_1 + 1] = r5;
                dst1[x_1] = r6;
            }
        }

        /// <summary>
        /// Sharpens the rows of rect into dst. It reads up to two rows and columns beyond rect from
        /// src, with coordinates clamped to the image, so band edges see real neighbours and image
        /// edges see repeated edge pixels. The data flows from a (the band plus a border, as
        /// floats) to b (2x through Interpolation without sharpening) to c (2x again with
        /// sharpening, then Sharp), and ends with a 4x4 median per output pixel.
        /// </summary>
        private static unsafe void Sharpen(
            byte[,]    src,
            int        srcWidth,
            int        srcHeight,
            Rectangle  rect,
            byte[,]    dst,
            float      strength)
        {
            // p to r and t to w are the rows and columns of rect widened by 2 on every side; for a
            // band at Top 0, rows -2 and -1 read row 0.
            int p = rect.Top - 2;
            int r = rect.Bottom + 2;
            int t = rect.Left - 2;
            int w = rect.Right + 2;


            int sizeX = rect.Width + 2;
            int sizeY = rect.Height + 2;
            int mw = srcWidth - 1;
            int mh = srcHeight - 1;


            // sizeX1 and sizeY1 are the widened size, rect.Width + 4 by rect.Height + 4, as the
            // asserts below check.
            int sizeX1 = sizeX + 2;
            int sizeY1 = sizeY + 2;
            float[,] a = new float[sizeY1, sizeX1];

            // a[j - p, i - t] holds the clamped source pixel, so row k of a is image row p + k.
            for (int j = p; j < r; ++j)
            {
                int dj = j;
                if (dj < 0)
                    dj = 0;
                else
                {
                    if (dj > mh)
                        dj = mh;
                }

                fixed (Byte* src0 = &src[dj, 0])
                fixed (float* a0 = &a[j - p, 0])
                {
                    for (int i = t; i < w; ++i)
                    {
                        int di = i;
                        if (di < 0)
                            di = 0;
                        else
                        {
                            if (di > mw)
                                di = mw;
                        }
                        a0[i-t] = src0[di];
                    }
                }
            }

            Debug.Assert(w == t + sizeX1);
            Debug.Assert(r == p + sizeY1);

            
            // Every row of a except the first and last becomes two rows of b, giving 2 * sizeY1 -
            // 4 rows. Row k of a lands in b rows 2k - 2 and 2k - 1, and column i lands in columns
            // 2i and 2i + 1.
            int sizeY2 = sizeY1 * 2 - 4;
            int sizeX2 = sizeX1 * 2;
            float[,] b = new float[sizeY2, sizeX2];

            for (int j = 1; j < sizeY1 - 1; ++j)
            {
                int b_j = j * 2 - 2;

                fixed (float* a0 = &a[j - 1, 0])
                fixed (float* a1 = &a[j    , 0])
                fixed (float* a2 = &a[j + 1, 0])
                fixed (float* b0 = &b[b_j, 0])
                fixed (float* b1 = &b[b_j+1, 0])
                {
                    Interpolation(a0, a1, a2, b0, b1, sizeX1, false);
                }
            }



            // c is allocated at twice the size of b, but only rows 0 to 4 * sizeY1 - 13 are
            // written, which covers every row Sharp reads.
            int sizeY3 = sizeY2 * 2;
            int sizeX3 = sizeX2 * 2;
            float[,] c = new float[sizeY3, sizeX3];

            // Each step centres on b row j - 2, with j - 3 as the row above and j - 1 as the row
            // below. b row m lands in c rows 2m - 2 and 2m - 1, so row k of a ends up in c rows 4k
            // - 6 to 4k - 3.
            for (int j = 3; j < sizeY1 * 2 - 3; ++j)
            {
                int c_j = j * 2 - 6;

                fixed (float* b0 = &b[j - 2, 0])
                fixed (float* b1 = &b[j + 1 - 2, 0])
                fixed (float* b2 = &b[j - 1 - 2, 0])
                fixed (float* c0 = &c[c_j, 0])
                fixed (float* c1 = &c[c_j+1, 0])
                {
                    Interpolation(b2, b0, b1, c0, c1, sizeX1 * 2, true);
                }
            }



            // Sharp drops two rows from the top, so row k of a now covers rows 4k - 8 to 4k - 5;
            // the c_j = 4j - 8 below depends on this.
            c = Sharp(c, strength);


            float[] buffer = new float[16];

            // j runs over rows 2 to sizeY - 1 of a, which are image rows rect.Top to rect.Bottom -
            // 1. i likewise covers rect.Left to rect.Right - 1. Only these pixels of dst are
            // written.
            for (int j = 2; j < sizeY; ++j)
            {
                int c_j = j * 4 - 8;
                byte lsrc = src[j + p, 0];

                fixed (byte* ldst = &dst[j + p, 0])
                fixed (float* lc = &c[c_j + 1, 0])
                fixed (float* lc1 = &c[c_j + 2, 0])
                fixed (float* lc2 = &c[c_j, 0])
                fixed (float* lc3 = &c[c_j + 3, 0])
                fixed (float* lbuffer = buffer)
                {
                    for (int i = 2; i < sizeX; ++i)
                    {
                        int c_i = i * 4;

                        // The four rows are gathered out of order, which the sort makes
                        // irrelevant.
                        lbuffer[0] = lc2[c_i];
                        lbuffer[1] = lc2[c_i + 1];
                        lbuffer[2] = lc2[c_i + 2];
                        lbuffer[3] = lc2[c_i + 3];

                        lbuffer[4] = lc[c_i];
                        lbuffer[5] = lc[c_i + 1];
                        lbuffer[6] = lc[c_i + 2];
                        lbuffer[7] = lc[c_i + 3];

                        lbuffer[8] = lc1[c_i];
                        lbuffer[9] = lc1[c_i + 1];
                        lbuffer[10] = lc1[c_i + 2];
                        lbuffer[11] = lc1[c_i + 3];

                        lbuffer[12] = lc3[c_i];
                        lbuffer[13] = lc3[c_i + 1];
                        lbuffer[14] = lc3[c_i + 2];
                        lbuffer[15] = lc3[c_i + 3];


                        // After sorting, entries 7 and 8 are the two middle values of the 16, and
                        // their mean is the median of the 4x4 block. It is clamped to 0 to 255 and
                        // truncated to a byte.
                        InsertionSort(lbuffer, 16);

                        float v = (lbuffer[7] + lbuffer[8]) * 0.5f;
                        if (v < 0.0f)
                            v = 0.0f;
                        if (v > 255.0f)
                            v = 255.0f;


                        ldst[i + t] = (byte)v;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new sharpened copy of src, processed in bands of 10 rows plus one shorter band
        /// for the rest. Example: height 25 gives bands at rows 0 and 10 and a 5-row band at row
        /// 20. Height 0 makes no band and returns a result with 0 rows. Each band only reads src
        /// and writes its own rows of dst.
        /// </summary>
        public static byte[,] Sharpen(
            byte[,]    src,
            int        srcWidth,
            int        srcHeight,
            float      strength)
        {
            byte[,] dst = new byte[srcHeight, srcWidth];

            int n = srcHeight / 10;
            for (int j = 0; j < n; ++j)
            {
                Rectangle rect = new Rectangle(0, j * 10, srcWidth, 10);
                Sharpen(src, srcWidth, srcHeight, rect, dst, strength);
            }
            if (n * 10 < srcHeight)
            {
                Rectangle rect = new Rectangle(0, n * 10, srcWidth, srcHeight - n * 10);
                Sharpen(src, srcWidth, srcHeight, rect, dst, strength);
            }

            return dst;
        }

        /// <summary>
        /// Enlarges by bilinear sampling. Output pixel (i, j) reads source position (i * kx, j *
        /// ky) and blends the four pixels around it by their fractional distances. Because kx =
        /// (srcWidth - 1) / dstWidth, the position stays below srcWidth - 1. Example: 100 to 200
        /// columns gives kx = 0.495, and the last column samples 98.505, between columns 98 and 99.
        /// Row yy0 + 1 and column xx0 + 1 are read, so the source needs at least two rows and two
        /// columns.
        /// </summary>
        private static unsafe byte[,] Powiekszenie(
            byte[,]   src,
            int       srcWidth,
            int       srcHeight,
            int       dstWidth,
            int       dstHeight)
        {
            byte[,] dst = new byte[dstHeight, dstWidth];

            float kx = (float)(srcWidth - 1) / dstWidth;
            float ky = (float)(srcHeight - 1) / dstHeight;


            for (int j = 0; j < dstHeight; ++j)
            {
                float y0 = j * ky;
                int yy0 = (int)y0;
                float yyy = y0 - yy0;
                fixed (byte* src0 = &src[yy0, 0])
                fixed (byte* src1 = &src[yy0 + 1, 0])
                fixed (byte* dst0 = &dst[j, 0])
                {
                    for (int i = 0; i < dstWidth; ++i)
                    {
                        float x0 = i * kx;
                        int xx0 = (int)x0;
                        float xxx = x0 - xx0;

                        float c;
                        c = src0[xx0] * (1.0f - xxx) * (1.0f - yyy);
                        c += src0[xx0 + 1] * xxx * (1.0f - yyy);
                        c += src1[xx0] * (1.0f - xxx) * yyy;
                        c += src1[xx0 + 1] * xxx * yyy;


                        // The value is clamped before the byte cast, which truncates rather than
                        // rounds.
                        dst0[i] = (byte)
                            (c < 0.0f ? 
                                0.0f : (c > 255.0f ? 255.0f : c));
                    }
                }
            }

            return dst;
        }

        /// <summary>
        /// The same insertion sort as the float overload, applied to bytes.
        /// </summary>
        private static unsafe void InsertionSort(
            byte* buffer,
            int   size)
        {
            for (int i = 1; i < size; ++i)
            {
                int  j = i - 1;
                byte k = buffer[i];

		        while (j >= 0  &&  k < buffer[j])
                {
                    buffer[j + 1] = buffer[j];
                    --j;
                }

                buffer[j + 1] = k;
            }
        }

        /// <summary>
        /// Shrinks by area averaging. Output pixel (i, j) covers the source span from i * srcWidth
        /// / dstWidth to (i + 1) * srcWidth / dstWidth, and likewise in y. Pixels inside the span
        /// weigh 1, the first and last row or column weigh their covered fraction, and the four
        /// corners weigh the product of both fractions. The weighted sum is divided by the total
        /// weight and rounded.
        /// </summary>
        private static unsafe byte[,] Pomniejszenie(
            byte[,]  src,
            int      srcWidth,
            int      srcHeight,
            int      dstWidth,
            int      dstHeight)
        {
            byte[,] dst = new byte[dstHeight, dstWidth];

            for (int j = 0; j < dstHeight; ++j)
            {
                // Example: 10 source rows into 4 with j = 1 gives a span from 2.5 to 5.0. So y0_0
                // = 2 with weight 0.5, y0_1 = 4 with weight 1.0, and row 3 weighs 1, a total of
                // 2.5 = 10 / 4.
                float yy0_0 = ((float)(j * srcHeight)) / dstHeight; // pozycja
                float yy0_2 = 1.0f - (yy0_0 - (int)yy0_0);          // (bitmapa zrodlowa)

                int y0_0 = (int)yy0_0;                              // najblizszy piksel

                float y0_2 = ((float)((j + 1) * srcHeight)) / dstHeight;
                // Subtracting 0.00001 makes a span that ends exactly on a pixel boundary end on
                // the pixel before it. This also keeps y0_1 inside the source for the last output
                // row.
                int y0_1 = (int)(y0_2 - 0.00001);
                float y1_2 = y0_2 - y0_1;


                fixed (byte* dst0 = &dst[j, 0])
                {
                    for (int i = 0; i < dstWidth; ++i)
                    {
                        float xx0_0 = ((float)(i * srcWidth)) / dstWidth;
                        float xx0_1 = 1.0f - (xx0_0 - (int)xx0_0);

                        int x0_0 = (int)xx0_0;

                        float x0_2 = ((float)((i + 1) * srcWidth)) / dstWidth;
                        int x0_1 = (int)(x0_2 - 0.00001);
                        float x1_2 = x0_2 - x0_1;


                        float cs = 0;
                        float cw = 0;

                        // These two loops add the left and right edge columns of the span for the
                        // rows strictly between the first and last, each weighted by its covered
                        // fraction.
                        for (int yi = y0_0 + 1; yi < y0_1; ++yi)
                        {
                            cs += src[yi, x0_0] * xx0_1;
                            cw += xx0_1;
                        }
                        for (int yi = y0_0 + 1; yi < y0_1; ++yi)
                        {
                            cs += src[yi, x0_1] * x1_2;
                            cw += x1_2;
                        }

                        // The first and last rows of the span, for the columns strictly between
                        // its edges, weigh by their vertical fractions.
                        fixed (byte* src0 = &src[y0_0, 0])
                        {
                            for (int xi = x0_0 + 1; xi < x0_1; ++xi)
                            {
                                cs += src0[xi] * yy0_2;
                                cw += yy0_2;
                            }
                        }

                        fixed (byte* src1 = &src[y0_1, 0])
                        {
                            for (int xi = x0_0 + 1; xi < x0_1; ++xi)
                            {
                                cs += src1[xi] * y1_2;
                                cw += y1_2;
                            }
                        }

                        // Pixels strictly inside the span count with weight 1.
                        for (int yi = y0_0 + 1; yi < y0_1; ++yi)
                        {
                            fixed (byte* src0 = &src[yi, 0])
                            {
                                for (int xi = x0_0 + 1; xi < x0_1; ++xi)
                                {
                                    cs += src0[xi];
                                    ++cw;
                                }
                            }
                        }
                        

                        // Corners weigh by the product of their two fractions. When the span lies
                        // within one source row or column, the loops above add nothing for it and
                        // that row or column enters twice, once with each fraction.
                        cs += src[y0_0, x0_0] * (yy0_2 * xx0_1);
                        cs += src[y0_0, x0_1] * (yy0_2 * x1_2);
                        cs += src[y0_1, x0_0] * (y1_2 * xx0_1);
                        cs += src[y0_1, x0_1] * (y1_2 * x1_2);

                        cw += yy0_2 * xx0_1;
                        cw += yy0_2 * x1_2;
                        cw += y1_2 * xx0_1;
                        cw += y1_2 * x1_2;

                        // Adding 0.5 before the cast rounds the non-negative mean to the nearest
                        // integer.
                        dst0[i] = (byte)((cs / cw) + 0.5f);
                    }
                }
            }

            return dst;
        
        }



        /// <summary>
        /// Builds an output bitmap of the size config.GetRectangle gives for the source, locks it
        /// for writing and hands it to three Convert calls. When config.DataWykonania is set and a
        /// date is passed, it also stamps that date on the result. Calling Value requires
        /// GetRectangle to return a rectangle. The returned bitmap belongs to the caller, and the
        /// temporary copy used for the text is disposed here.
        /// </summary>
        public static unsafe Bitmap GetImage(
            Bitmap         srcBitmap,
            Configuration  config,
            DateTime?      dataWykonania)
        {
            Debug.Assert(config != null);
            
            Rectangle rect = config.GetRectangle(
                srcBitmap.Width,
                srcBitmap.Height).Value;
            float strength = 1.0f;
            // frame is the frame width when config.Ramka is set and 0 otherwise; the watermark
            // margin is one pixel wider than the frame.
            int frame = config.Ramka ? config.SzerokoscRamki : 0;

            Rectangle wmRect;

            #region Rozmiar i pozycja znaku wodnego
            Bitmap wmBitmap = config.ZnakWodny ? 
                config.ObrazZnakuWodnego : null;

            int wmMargin = config.Ramka ? 
                config.SzerokoscRamki + 1 : 0;
            // PolozenieZnaku runs from 1 to 9 over a 3x3 grid: (value - 1) % 3 picks left, centre
            // or right, and (value - 1) / 3 picks top, middle or bottom. Example: 6 gives
            // remainder 2 and quotient 1, so the mark sits at the right, vertically centred. A
            // value with no matching case leaves that coordinate at 0. wmRect takes the computed
            // corner with the size of the output, not of the mark, and is empty when no mark is
            // used.
            if (wmBitmap != null)
            {
                int wmLeft = 0;
                int wmTop = 0;


                // wc modulo 3
                switch ((config.PolozenieZnaku - 1) % 3)
                {
                case 0:
                    wmLeft = wmMargin;
                    break;
                case 1:
                    wmLeft = (rect.Width - wmBitmap.Width) / 2;
                    break;
                case 2:
                    wmLeft = rect.Width - wmBitmap.Width - wmMargin;
                    break;
                }


                // wc div 3
                switch ((config.PolozenieZnaku - 1) / 3)
                {
                case 0:
                    wmTop = wmMargin;
                    break;
                case 1:
                    wmTop = (rect.Height - wmBitmap.Height) / 2;
                    break;
                case 2:
                    wmTop = rect.Height - wmBitmap.Height - wmMargin;
                    break;
                }


                // 0 - Lewa Gorna
                // 1 - Srodek Gorna 
                // 2 - Prawa Gorna 
                // 3 - Lewa Srodek 
                // 4 - Srodek Srodek 
                // 5 - Prawa Srodek 
                // 6 - Lewa Dolna 
                // 7 - Srodek Dolna 
                // 8 - Prawa Dolna 

                wmRect = new Rectangle(
                    wmLeft, wmTop,
                    rect.Width, rect.Height);
            }
            else
                wmRect = new Rectangle();
            #endregion


            // The source is locked as 24-bit read-only and the new output as 24-bit write-only.
            // unit is reset before each GetBounds because it is passed by ref.
            GraphicsUnit unit = GraphicsUnit.Pixel;
            BitmapData srcData = srcBitmap.LockBits(
                Rectangle.Round(
                    srcBitmap.GetBounds(
                        ref unit)),
                ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);
            Bitmap dst = new Bitmap(
                rect.Width,
                rect.Height,
                PixelFormat.Format24bppRgb);
            unit = GraphicsUnit.Pixel;
            BitmapData dstData = dst.LockBits(
                Rectangle.Round(
                    dst.GetBounds(
                        ref unit)),
                ImageLockMode.WriteOnly,
                PixelFormat.Format24bppRgb);
            unit = GraphicsUnit.Pixel;
            BitmapData wmData;
            // The watermark is locked as 32-bit ARGB so that its alpha channel is available;
            // without a mark, wmData stays null.
            if (wmBitmap != null)
                wmData = wmBitmap.LockBits(
                    Rectangle.Round(
                        wmBitmap.GetBounds(
                            ref unit)),
                    ImageLockMode.ReadOnly,
                    PixelFormat.Format32bppArgb);
            else
                wmData = null;

            // The three threads call Convert with channel index 0, 1 and 2, paired with the frame
            // colour's B, G and R, the byte order of a 24bppRgb pixel. All three share the same
            // locked buffers.
            Thread thread1 = new Thread(
                delegate()
                {
                    Convert(
                        srcData,
                        dstData,
                        rect,
                        0,
                        strength,
                        wmData,
                        wmRect,
                        frame,
	                    config.KolorRamki.B,
	                    config.PrzezroczystoscRamki);
                });


            Thread thread2 = new Thread(
                delegate()
                {
                    Convert(
                        srcData,
                        dstData,
                        rect,
                        1,
                        strength,
                        wmData,
                        wmRect,
                        frame,
	                    config.KolorRamki.G,
	                    config.PrzezroczystoscRamki);
                });
            Thread thread3 = new Thread(
                delegate()
                {
                    Convert(
                        srcData,
                        dstData,
                        rect,
                        2,
                        strength,
                        wmData,
                        wmRect,
                        frame,
	                    config.KolorRamki.R,
	                    config.PrzezroczystoscRamki);
                });


            thread1.Start();
            thread2.Start();
            thread3.Start();


            // All three joins must finish before UnlockBits, because the threads work through the
            // locked pointers.
            thread1.Join();
            thread2.Join();
            thread3.Join();


            srcBitmap.UnlockBits(srcData);
            dst.UnlockBits(dstData);
            if (wmBitmap != null)
                wmBitmap.UnlockBits(wmData);

            // dst1 is a copy of the finished output. The text goes on the copy and is later
            // blended into dst, and the copy is disposed whether or not any text was drawn.
            Bitmap dst1 = new Bitmap(
                dst);
		
            if (config.DataWykonania  &&  dataWykonania != null)
            {
                string data = dataWykonania.Value.ToString("yyyy-MM-dd HH:mm");
                using (Graphics gfx = Graphics.FromImage(dst1))
                {
                    // Anti-aliased text rendering is used only when the size setting is above 2.
                    if (config.WielkoscCzcionki > 2)
                        gfx.TextRenderingHint =
                            System.Drawing.Text.TextRenderingHint.
                                AntiAliasGridFit;
                    // The size is the setting raised to the power 1.5, plus 8. Setting 4 gives
                    // 16.0001, so offsetX = margin + 8 and offsetY = margin + 4.
                    float fontSize = (float)Math.Pow(
                        config.WielkoscCzcionki, 1.5) + 8.0001f;
                    using (Font font = new Font("Tahoma", fontSize, FontStyle.Regular))
                    {
                        int offsetX = wmMargin + (int)fontSize / 2;
                        int offsetY = wmMargin + (int)fontSize / 4;

                        // PolozenieDaty uses the same 1 to 9 grid as the watermark, here as the
                        // horizontal and vertical alignment inside the rectangle inset by offsetX
                        // and offsetY.
                        using (StringFormat format = new StringFormat())
                        {
                            // j.w
                            switch ((config.PolozenieDaty - 1) % 3)
                            {
                                case 0:
                                    format.Alignment = StringAlignment.Near;
                                    break;
                                case 1:
                                    format.Alignment = StringAlignment.Center;
                                    break;
                                case 2:
                                    format.Alignment = StringAlignment.Far;
                                    break;
                            }
                            

                            // j.w
                            switch ((config.PolozenieDaty - 1) / 3)
                            {
                                case 0:
                                    format.LineAlignment = StringAlignment.Near;
                                    break;
                                case 1:
                                    format.LineAlignment = StringAlignment.Center;
                                    break;
                                case 2:
                                    format.LineAlignment = StringAlignment.Far;
                                    break;
                            }


                            // lum is the luma of the font colour with the 0.299, 0.587 and 0.114
                            // weights. The alpha of the dark outlines follows it, so black text
                            // gets a fully transparent outline and brighter text a stronger one.
                            // Example: colour (200, 100, 0) gives lum 118 and an outer alpha of
                            // 19.
                            int lum = (int)(0.299f * config.KolorCzcionki.R +
                                           0.587f * config.KolorCzcionki.G +
                                           0.114f * config.KolorCzcionki.B);
                            int a = lum / 6;

                            // First comes a faint black ring: the text is drawn at all 16 offsets
                            // on the border of a 5 by 5 square, from -2 to +2 pixels around the
                            // text position.
                            using (Brush b1 = new SolidBrush(Color.FromArgb(a, 0, 0, 0)))
                            {
                                RectangleF rect1 = new RectangleF(
                                        offsetX - 2, offsetY - 2,
                                        rect.Width - offsetX * 2, rect.Height - offsetY * 2);
                                gfx.DrawString(data, font, b1, rect1, format);

                                rect1.X += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);

                                rect1.X = offsetX - 2;
                                rect1.Y += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX + 2;
                                gfx.DrawString(data, font, b1, rect1, format);

                                rect1.X = offsetX - 2;
                                rect1.Y += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX + 2;
                                gfx.DrawString(data, font, b1, rect1, format);

                                rect1.X = offsetX - 2;
                                rect1.Y += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX + 2;
                                gfx.DrawString(data, font, b1, rect1, format);

                                rect1.X = offsetX - 2;
                                rect1.Y += 1.0f;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX - 1;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX + 1;
                                gfx.DrawString(data, font, b1, rect1, format);
                                rect1.X = offsetX + 2;
                                gfx.DrawString(data, font, b1, rect1, format);
                            }


                            // Then comes a denser black ring, drawn at the 8 offsets one pixel
                            // around the position with alpha lum.
                            using (Brush b2 = new SolidBrush(Color.FromArgb(lum, 0, 0, 0)))
                            {
                                RectangleF rect1 = new RectangleF(
                                        offsetX - 1, offsetY - 1,
                                        rect.Width - offsetX * 2, rect.Height - offsetY * 2);
                                gfx.DrawString(data, font, b2, rect1, format);
                                
                                rect1.X += 2.0f;
                                gfx.DrawString(data, font, b2, rect1, format);

                                rect1.X -= 2.0f;
                                rect1.Y += 2.0f;
                                gfx.DrawString(data, font, b2, rect1, format);
                                
                                rect1.X += 2.0f;
                                gfx.DrawString(data, font, b2, rect1, format);

                                rect1.X = offsetX - 1;
                                rect1.Y -= 1.0f;
                                gfx.DrawString(data, font, b2, rect1, format);
                                
                                rect1.X = offsetX + 1;
                                gfx.DrawString(data, font, b2, rect1, format);

                                rect1.X = offsetX;
                                rect1.Y -= 1.0f;
                                gfx.DrawString(data, font, b2, rect1, format);
                               
                                rect1.Y += 2.0f;
                                gfx.DrawString(data, font, b2, rect1, format);
                            }


                            // Last, the text itself is drawn in the font colour on top of both
                            // rings.
                            using (Brush b2 = 
                                new SolidBrush(
                                    config.KolorCzcionki))
                            {
                                RectangleF rect1 = new RectangleF(
                                    offsetX, offsetY,
                                    rect.Width - offsetX * 2, rect.Height - offsetY * 2);
                                gfx.DrawString(data, font, b2, rect1, format);
                            }
                        }
                    }
                }


                // srcData and dstData are reused: the copy with the text is locked read-only, and
                // dst read-write because its pixels are both read and replaced.
                unit = GraphicsUnit.Pixel;
                srcData = dst1.LockBits(
                    Rectangle.Round(
                        dst1.GetBounds(
                            ref unit)),
                    ImageLockMode.ReadOnly,
                    PixelFormat.Format24bppRgb);
                dstData = dst.LockBits(
                    Rectangle.Round(
                        dst.GetBounds(
                            ref unit)),
                    ImageLockMode.ReadWrite,
                    PixelFormat.Format24bppRgb);

                int resX = rect.Width;
                int resY = rect.Height;
                int rSrc = srcData.Stride;
                int rDst = dstData.Stride;

                // opacity is what Nieprzezroczystosc returns for the font transparency setting.
                // Each byte becomes (text * opacity + output * (255 - opacity)) / 256; for
                // example, 200 over 100 at opacity 128 gives 149. Every pixel goes through the
                // blend, but outside the text the two images start out equal.
                int opacity =
                    Nieprzezroczystosc(config.PrzezroczystoscCzcionki);
                int opacity1 = 255 - opacity;


                unsafe
                {
                    byte* bSrc = (byte*)srcData.Scan0.ToPointer();
                    byte* bDst = (byte*)dstData.Scan0.ToPointer();

                    for (int y = 0; y < resY; ++y)
                    {
                        // Rows are addressed through each image's stride, since a row may be
                        // padded beyond 3 * width bytes; within a row, pixels are 3 bytes apart.
                        byte* lSrc = bSrc + y * rSrc;
                        byte* lDst = bDst + y * rDst;
                        
                        for (int x = 0; x < resX; ++x)
                        {
                            lDst[0] = (byte)((lSrc[0] * opacity + lDst[0] * opacity1) / 256);
                            lDst[1] = (byte)((lSrc[1] * opacity + lDst[1] * opacity1) / 256);
                            lDst[2] = (byte)((lSrc[2] * opacity + lDst[2] * opacity1) / 256);
                            lSrc += 3;
                            lDst += 3;
                        }
                    }
                }

                dst1.UnlockBits(srcData);
                dst.UnlockBits(dstData);
            }
            // The copy is released here, after the date branch, so this happens on both paths.
            dst1.Dispose();
                

            return dst;
        }

    }
}
