using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelteRix
{
    public static partial class ImageEx
    {
        /// <summary>
        /// The opacity, 0..255, of a transparency setting 0..9, shared by the date stamp and the
        /// frame.
        /// </summary>
        private static int Nieprzezroczystosc(
            int przezroczystosc)
        {
            return (int)(Math.Pow(9 - przezroczystosc, 1.5) * 9.0 + 12.0);
        }

        /// <summary>
        /// Builds one colour channel of the output (0 = B, 1 = G, 2 = R of 24bpp pixels): scales
        /// the source, cuts the window of rect out of it, then draws the frame and the watermark.
        /// The three channels run at once on the same locked buffers, and each one reads and
        /// writes only its own byte of every pixel.
        /// </summary>
        private static unsafe void Convert(
            BitmapData srcData,
            BitmapData dstData,
            Rectangle  rect,
            int        channel,
            float      strength,
            BitmapData wmData,
            Rectangle  wmRect,
            int        frame,
            byte       frameColour,
            int        frameTransparency)
        {
            int srcWidth = srcData.Width;
            int srcHeight = srcData.Height;

            byte[,] src = new byte[srcHeight, srcWidth];

            for (int j = 0; j < srcHeight; ++j)
            {
                byte* lSrc = (byte*)srcData.Scan0.ToPointer() + j * srcData.Stride + channel;

                fixed (byte* src0 = &src[j, 0])
                {
                    for (int i = 0; i < srcWidth; ++i)
                    {
                        src0[i] = *lSrc;
                        lSrc += 3;
                    }
                }
            }


            // An opaque frame lies outside the picture: GetRectangle added (frame + 2) on every
            // side, so the picture area is inset by that much.
            int inset = (frame > 0 && frameTransparency == 0) ? frame + 2 : 0;
            int pw = rect.Width - inset * 2;
            int ph = rect.Height - inset * 2;


            // The scaled size covers the picture area as the frame-size method does; for the other
            // methods it is the picture area itself. The window of rect's position is cut out of
            // it below.
            int sw = (int)((float)ph * srcWidth / srcHeight + 0.5f);
            int sh = ph;
            if (sw <= pw)
            {
                sw = pw;
                sh = Math.Max(ph, (int)((float)pw * srcHeight / srcWidth + 0.5f));
            }

            byte[,] scaled;
            if (sw > srcWidth || sh > srcHeight)
                scaled = Powiekszenie(src, srcWidth, srcHeight, sw, sh);
            else
                scaled = Pomniejszenie(src, srcWidth, srcHeight, sw, sh);
            scaled = Sharpen(scaled, sw, sh, strength);


            byte[,] dst = new byte[rect.Height, rect.Width];

            for (int j = 0; j < ph; ++j)
                for (int i = 0; i < pw; ++i)
                    dst[j + inset, i + inset] = scaled[j + rect.Y, i + rect.X];


            #region Ramka
            if (inset > 0)
            {
                // Opaque: the whole band around the picture.
                for (int j = 0; j < rect.Height; ++j)
                    for (int i = 0; i < rect.Width; ++i)
                        if (j < inset || j >= rect.Height - inset || i < inset || i >= rect.Width - inset)
                            dst[j, i] = frameColour;
            }
            else if (frame > 0)
            {
                // Transparent: the outer frame pixels of the picture, blended with the same
                // opacity scale as the date stamp.
                int opacity = Nieprzezroczystosc(frameTransparency);
                int opacity1 = 255 - opacity;

                for (int j = 0; j < rect.Height; ++j)
                    for (int i = 0; i < rect.Width; ++i)
                        if (j < frame || j >= rect.Height - frame || i < frame || i >= rect.Width - frame)
                            dst[j, i] = (byte)((frameColour * opacity + dst[j, i] * opacity1) / 256);
            }
            #endregion


            #region Znak wodny
            if (wmData != null)
            {
                // 32bppArgb: B, G, R, A; the pixel goes onto the output where wmRect puts it and
                // is blended by its alpha.
                for (int j = 0; j < wmData.Height; ++j)
                {
                    int y = wmRect.Y + j;
                    if (y < 0 || y >= rect.Height)
                        continue;

                    byte* lWm = (byte*)wmData.Scan0.ToPointer() + j * wmData.Stride;

                    for (int i = 0; i < wmData.Width; ++i)
                    {
                        int x = wmRect.X + i;
                        if (x < 0 || x >= rect.Width)
                            continue;

                        int a = lWm[i * 4 + 3];
                        dst[y, x] = (byte)((lWm[i * 4 + channel] * a + dst[y, x] * (255 - a)) / 255);
                    }
                }
            }
            #endregion


            for (int j = 0; j < rect.Height; ++j)
            {
                byte* lDst = (byte*)dstData.Scan0.ToPointer() + j * dstData.Stride + channel;

                for (int i = 0; i < rect.Width; ++i)
                {
                    *lDst = dst[j, i];
                    lDst += 3;
                }
            }
        }
    }
}
