/*
 * Checks ImageEx.GetImage on bitmaps built in memory by ResizerRun.Picture. Each Configuration is
 * set field by field and the third argument is null, so no file or preset string is involved. Flat
 * colours and solid bands make every expected pixel exact, and the blends are checked against
 * their arithmetic.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

namespace VelteRix
{
    /// <summary>
    /// ImageEx.GetImage through Convert: the scaled picture, the box method's crop, the frame and
    /// the watermark, pixel by pixel.
    /// </summary>
    public class ImageExTests
    {
        static readonly Color Blue = Color.FromArgb(0, 0, 255);

        [Fact]
        public void TheLongerEdgeScalesAFlatColourToItsSize()
        {
            Color colour = Color.FromArgb(50, 100, 150);
            using (Bitmap src = ResizerRun.Picture(4000, 3000, colour))
            using (Bitmap result = ImageEx.GetImage(src, new Configuration { Rozmiar1 = 800 }, null))
            {
                // A flat colour must come out identical at the corners and in the middle, so
                // scaling blends nothing else into the edges.
                Assert.Equal(new Size(800, 600), result.Size);
                foreach (Point p in new[] { new Point(0, 0), new Point(400, 300), new Point(799, 599) })
                    Assert.Equal(colour, result.GetPixel(p.X, p.Y));
            }
        }

        [Fact]
        public void TheBoxIsCutFromTheMiddleOfTheCoveringScale()
        {
            // 4000x2000 covers 800x600 at 1200x600, whose middle 800 columns are source columns
            // 667 to 3333: a red band just inside the left one, a blue band at the right one, and
            // black outside them.
            using (Bitmap src = ResizerRun.Picture(4000, 2000, Color.White, g =>
            {
                g.FillRectangle(Brushes.Black, 0, 0, 667, 2000);
                g.FillRectangle(Brushes.Red, 667, 0, 333, 2000);
                g.FillRectangle(Brushes.Blue, 3000, 0, 1000, 2000);
            }))
            using (Bitmap result = ImageEx.GetImage(src, new Configuration { MetodaSkalowania = MetodaSkalowania.RozmiarRamki, Rozmiar1 = 800, Rozmiar2 = 600 }, null))
            {
                Assert.Equal(new Size(800, 600), result.Size);
                // Column 5 falls in the red band just inside the crop and column 795 in the blue
                // one; the black part is cut away.
                Assert.Equal(Color.FromArgb(255, 0, 0), result.GetPixel(5, 300));
                Assert.Equal(Color.FromArgb(255, 255, 255), result.GetPixel(400, 300));
                Assert.Equal(Blue, result.GetPixel(795, 300));
            }
        }

        [Fact]
        public void AnOpaqueFrameIsDrawnOutside_ATransparentOneBlendsOverTheEdge()
        {
            Configuration config = new Configuration { Rozmiar1 = 200, Ramka = true, SzerokoscRamki = 5, PrzezroczystoscRamki = 0, KolorRamki = Color.Yellow };
            using (Bitmap src = ResizerRun.Picture(400, 200, Blue))
            {
                using (Bitmap result = ImageEx.GetImage(src, config, null))
                {
                    // 200 less 7 pixels a side leaves 186, so the 400x200 source scales to 186x93,
                    // and 93 + 14 = 107. The frame covers columns 0 to 6 and rows from 100, so
                    // column 7 and row 99 are blue.
                    Assert.Equal(new Size(200, 107), result.Size);
                    Assert.Equal(Color.FromArgb(255, 255, 0), result.GetPixel(6, 50));
                    Assert.Equal(Color.FromArgb(255, 255, 0), result.GetPixel(100, 100));
                    Assert.Equal(Blue, result.GetPixel(7, 50));
                    Assert.Equal(Blue, result.GetPixel(100, 99));
                }

                // Transparency 5: opacity 84 of 255 over the outer 5 pixels.
                config.PrzezroczystoscRamki = 5;
                using (Bitmap result = ImageEx.GetImage(src, config, null))
                {
                    Assert.Equal(new Size(200, 100), result.Size);
                    // Yellow at 84/255 over blue gives 255 x 84/255 = 84 for red and green and 255
                    // x 171/255 = 171 for blue, read as 83, 83, 170. The picture stays 200x100,
                    // and column 5 is already past the frame.
                    Assert.Equal(Color.FromArgb(83, 83, 170), result.GetPixel(4, 50));
                    Assert.Equal(Blue, result.GetPixel(5, 50));
                }
            }
        }

        [Fact]
        public void TheWatermarkIsBlendedByItsAlphaWhereItsPositionPutsIt()
        {
            using (Bitmap watermark = new Bitmap(40, 20, PixelFormat.Format32bppArgb))
            using (Bitmap src = ResizerRun.Picture(400, 200, Blue))
            {
                // The watermark's left half is opaque red and its right half is red at alpha 128.
                for (int y = 0; y < 20; y++)
                    for (int x = 0; x < 40; x++)
                        watermark.SetPixel(x, y, Color.FromArgb(x < 20 ? 255 : 128, 255, 0, 0));
                Configuration config = new Configuration { Rozmiar1 = 200, ZnakWodny = true, ObrazZnakuWodnego = watermark, PolozenieZnaku = 3 };

                using (Bitmap result = ImageEx.GetImage(src, config, null))
                {
                    // Position 3: top right.
                    Assert.Equal(Color.FromArgb(255, 0, 0), result.GetPixel(165, 5));
                    // Red at alpha 128 over blue gives 128, 0, 127. Column 155 lies left of the
                    // watermark and row 25 below it.
                    Assert.Equal(Color.FromArgb(128, 0, 127), result.GetPixel(185, 5));
                    Assert.Equal(Blue, result.GetPixel(155, 5));
                    Assert.Equal(Blue, result.GetPixel(185, 25));
                }
            }
        }
    }
}
