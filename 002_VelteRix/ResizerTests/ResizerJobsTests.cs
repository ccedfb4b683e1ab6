/*
 * Runs the resizer as a separate process through ResizerRun. Each test writes source pictures,
 * builds a resizer copy whose file name carries the preset, runs it on files or folders, and
 * checks its console lines and the JPEGs it leaves. The results are lossy, so pixels are compared
 * with ResizerRun.Near and colour counts use loose thresholds. The last tests run a copy with no
 * preset, which writes out and starts the configurator; that process is found through /proc, so
 * these tests need Linux.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace VelteRix
{
    /// <summary>
    /// The resizer's jobs, each run as a user runs it: a copy named after its preset,
    /// given pictures and folders.
    /// </summary>
    public class ResizerJobsTests
    {
        static readonly Color Red = Color.FromArgb(255, 0, 0);
        static readonly Color Blue = Color.FromArgb(0, 0, 255);

        [Fact]
        public void EveryScalingMethodGivesItsSize_AndTheBoxCutsTheMiddle()
        {
            using (ResizerRun run = new ResizerRun())
            {
                // 400x200, its left eighth red: the box method's cover scale (150x75) drops it.
                string src = run.Png("src.png", 400, 200, Blue, g => g.FillRectangle(Brushes.Red, 0, 0, 50, 200));

                // Traced for 400x200: _50 sets the shorter edge, giving 100x50; H40 gives 80x40;
                // _160x60 fits the screen at scale 0.3, giving 120x60; 100x75 is the box, cut to
                // exactly that size.
                foreach (var expected in new[] { new { Preset = "200", W = 200, H = 100 }, new { Preset = "_50", W = 100, H = 50 },
                    new { Preset = "W100", W = 100, H = 50 }, new { Preset = "H40", W = 80, H = 40 },
                    new { Preset = "100x75", W = 100, H = 75 }, new { Preset = "_160x60", W = 120, H = 60 } })
                {
                    // Each run writes <source>-<preset>.jpg beside the source and prints a
                    // numbered progress line ending in OK.
                    string output = run.Run(run.Resizer("M-" + expected.Preset), src);

                    Assert.Contains("(1/1)  src.png...", output);
                    Assert.Contains(" OK", output);
                    using (Bitmap result = ResizerRun.Load(run.File("src-M-" + expected.Preset + ".jpg")))
                        Assert.Equal(new Size(expected.W, expected.H), result.Size);
                }

                using (Bitmap longer = ResizerRun.Load(run.File("src-M-200.jpg")))
                using (Bitmap box = ResizerRun.Load(run.File("src-M-100x75.jpg")))
                {
                    // The longer edge keeps the red band at the left. The box scales to 150x75 and
                    // cuts columns 25 to 124, so the red columns 0 to 18 are gone and column 2 is
                    // blue.
                    Assert.True(ResizerRun.Near(longer.GetPixel(5, 50), Red));
                    Assert.True(ResizerRun.Near(box.GetPixel(2, 37), Blue));
                }
            }
        }

        [Fact]
        public void QualitySetsTheJpegQuality_AndALimitKeepsTheFileUnderIt()
        {
            using (ResizerRun run = new ResizerRun())
            {
                // Seeded noise compresses poorly, so quality changes the file size clearly and the
                // same picture comes back on every run.
                string src = Noise(run, "noise.png");

                run.Run(run.Resizer("Q-300Q10"), src);
                run.Run(run.Resizer("Q-300Q95"), src);
                Assert.True(new FileInfo(run.File("noise-Q-300Q10.jpg")).Length < new FileInfo(run.File("noise-Q-300Q95.jpg")).Length);

                // The limit takes the highest quality whose file fits in 20 KB.
                Assert.Contains(" OK", run.Run(run.Resizer("L-300L20"), src));
                long length = new FileInfo(run.File("noise-L-300L20.jpg")).Length;
                // The sizes of the same resized picture at every quality, encoded in this process
                // for comparison.
                long[] sizes = JpegSizes(src, new Configuration("L-300L20"));
                // The output must equal the size of a quality that fits in 20 KB while the next
                // one up does not, or that is 100: the highest fitting quality.
                Assert.Contains(Enumerable.Range(0, 101), q => sizes[q] == length && sizes[q] <= 20 * 1024 && (q == 100 || sizes[q + 1] > 20 * 1024));

                // At 1 KB no quality fits, so the picture is reported IGNORED and no file is
                // written.
                Assert.Contains(" IGNORED", run.Run(run.Resizer("L-300L1"), src));
                Assert.False(System.IO.File.Exists(run.File("noise-L-300L1.jpg")));
            }
        }

        [Fact]
        public void SkipsPicturesThatWouldBeEnlarged()
        {
            using (ResizerRun run = new ResizerRun())
            {
                string small = run.Png("small.png", 300, 200, Blue);
                string large = run.Png("large.png", 1000, 500, Blue);

                // small.png would have to grow from 300 to 400 wide, so it is skipped; large.png
                // shrinks to 400x200. The output lines follow the order of the arguments.
                string output = run.Run(run.Resizer("S-400S"), small, large);

                Assert.Contains("(1/2)  small.png...", output);
                Assert.Contains(" IGNORED", output.Split('\n')[0]);
                Assert.Contains(" OK", output.Split('\n')[1]);
                Assert.False(System.IO.File.Exists(run.File("small-S-400S.jpg")));
                using (Bitmap result = ResizerRun.Load(run.File("large-S-400S.jpg")))
                    Assert.Equal(new Size(400, 200), result.Size);
            }
        }

        [Fact]
        public void FoldersGiveTheirFiles_IntoTheChosenFolder()
        {
            using (ResizerRun run = new ResizerRun())
            {
                run.Png("root/x.png", 200, 100, Blue);
                run.Png("root/a/x.png", 200, 100, Blue);
                run.Png("root/a/b/y.png", 200, 100, Blue);
                System.IO.File.WriteAllText(run.File("root/a/note.txt"), "no picture");
                string root = run.File("root");

                // C: one flat folder beside the argument; the same name twice gets " (2)". The
                // file that is no picture is reported and the others go on.
                string output = run.Run(run.Resizer("F-100RC"), root);
                // Either ERROR or IGNORED is accepted for the text file.
                Assert.Matches(@"note\.txt\.\.\.\s+(ERROR|IGNORED)", output);
                // Ordinal order puts a space before a dot, so x (2).jpg sorts before x.jpg.
                Assert.Equal(new[] { "x (2).jpg", "x.jpg", "y.jpg" }, Names(run.File("SNS-F-100RC")));

                // T: the subfolders are rebuilt.
                run.Run(run.Resizer("F-100RCT"), root);
                // The copy keeps the root folder's own name under SNS-F-100RCT.
                Assert.True(System.IO.File.Exists(run.File("SNS-F-100RCT/root/x.jpg")));
                Assert.True(System.IO.File.Exists(run.File("SNS-F-100RCT/root/a/x.jpg")));
                Assert.True(System.IO.File.Exists(run.File("SNS-F-100RCT/root/a/b/y.jpg")));

                // E: the resizer's own folder.
                run.Run(run.Resizer("F-100RE", folder: "app"), root);
                // The app folder also holds the resizer itself, so its exe is listed among the
                // results.
                Assert.Equal(new[] { "BRIVAVIK-F-100RE.exe", "x (2).jpg", "x.jpg", "y.jpg" }, Names(run.File("app")));

                // Without R only the folder's own files; beside the source.
                Assert.Contains("(1/1)  x.png...", run.Run(run.Resizer("F-100"), root));
                // Only root's own x.png is processed: one numbered line and one output file.
                Assert.True(System.IO.File.Exists(run.File("root/x-F-100.jpg")));
                Assert.False(System.IO.File.Exists(run.File("root/a/x-F-100.jpg")));
            }
        }

        [Fact]
        public void TheDateTakenIsStampedOnThePicture()
        {
            using (ResizerRun run = new ResizerRun())
            using (Bitmap grey = ResizerRun.Picture(400, 300, Color.Gray))
            {
                // One source has the date taken, one only the modification date and one neither;
                // the two dated ones get a stamp and the third gets none.
                string taken = run.Jpeg("taken.jpg", grey, dateTaken: "2015:06:14 10:20:30");
                string modified = run.Jpeg("modified.jpg", grey, dateTime: "2016:01:02 03:04:05");
                string none = run.Jpeg("none.jpg", grey);

                // Position 5 (centre), size 9, opaque, red.
                run.Run(run.Resizer("D-400D590F00"), taken, modified, none);

                // RedPixels counts strongly red pixels; the text in the centre leaves more than
                // 100 of them in the middle area.
                Assert.True(RedPixels(run.File("taken-D-400D590F00.jpg"), new Rectangle(100, 100, 200, 100)) > 100);
                Assert.True(RedPixels(run.File("modified-D-400D590F00.jpg"), new Rectangle(100, 100, 200, 100)) > 100);
                // Without a date there is not a single red pixel in the whole picture.
                Assert.Equal(0, RedPixels(run.File("none-D-400D590F00.jpg"), new Rectangle(0, 0, 400, 300)));
            }
        }

        [Fact]
        public void ATransparentDateStampLeavesThePictureAwayFromTheTextUnchanged()
        {
            using (ResizerRun run = new ResizerRun())
            using (Bitmap flat = ResizerRun.Picture(400, 300, Color.FromArgb(60, 60, 60)))
            {
                string taken = run.Jpeg("taken.jpg", flat, dateTaken: "2015:06:14 10:20:30");

                // Position 5 (centre), size 9, transparency 1, red.
                run.Run(run.Resizer("D-400D591F00"), taken);

                string result = run.File("taken-D-400D591F00.jpg");
                Assert.True(RedPixels(result, new Rectangle(100, 100, 200, 100)) > 100);
                using (Bitmap bitmap = ResizerRun.Load(result))
                    Assert.True(ResizerRun.Near(bitmap.GetPixel(10, 10), Color.FromArgb(60, 60, 60), 6));
            }
        }

        [Fact]
        public void AnOpaqueFrameGrowsThePicture_ATransparentOneBlendsOverIt()
        {
            using (ResizerRun run = new ResizerRun())
            {
                string src = run.Png("src.png", 200, 100, Blue);

                // Width 05, opaque, yellow: drawn outside, 7 pixels a side.
                run.Run(run.Resizer("F-200F050FF0"), src);
                using (Bitmap result = ResizerRun.Load(run.File("src-F-200F050FF0.jpg")))
                {
                    // As in ImageExTests, 200 wide less 7 pixels a side gives 200x107, with yellow
                    // at the edges and blue at column 12.
                    Assert.Equal(new Size(200, 107), result.Size);
                    Assert.True(ResizerRun.Near(result.GetPixel(2, 53), Color.Yellow));
                    Assert.True(ResizerRun.Near(result.GetPixel(100, 3), Color.Yellow));
                    Assert.True(ResizerRun.Near(result.GetPixel(12, 53), Blue));
                }

                // Transparency 5: opacity 84 of 255 over the picture's edge.
                run.Run(run.Resizer("F-200F055FF0"), src);
                using (Bitmap result = ResizerRun.Load(run.File("src-F-200F055FF0.jpg")))
                {
                    Assert.Equal(new Size(200, 100), result.Size);
                    // The blend 83, 83, 170 is allowed a wider tolerance of 25, since JPEG shifts
                    // colours at the edge.
                    Assert.True(ResizerRun.Near(result.GetPixel(2, 50), Color.FromArgb(83, 83, 170), 25));
                    Assert.True(ResizerRun.Near(result.GetPixel(100, 50), Blue));
                }
            }
        }

        [Fact]
        public void TheWatermarkInTheResizersFileIsBlendedOn()
        {
            using (ResizerRun run = new ResizerRun())
            using (Bitmap watermark = new Bitmap(60, 20))
            {
                // Opaque red, half-transparent red and transparent thirds.
                using (Graphics g = Graphics.FromImage(watermark))
                {
                    g.Clear(Color.Transparent);
                    g.FillRectangle(Brushes.Red, 0, 0, 20, 20);
                    using (Brush half = new SolidBrush(Color.FromArgb(128, 255, 0, 0)))
                        g.FillRectangle(half, 20, 0, 20, 20);
                }
                string src = run.Png("src.png", 200, 100, Blue);

                // Position 9: bottom right.
                run.Run(run.Resizer("W-200W9", watermark), src);

                using (Bitmap result = ResizerRun.Load(run.File("src-W-200W9.jpg")))
                {
                    // The 60x20 watermark sits at the bottom right: columns 150, 170 and 190 fall
                    // in its opaque, half and transparent thirds, and row 40 lies above it.
                    Assert.True(ResizerRun.Near(result.GetPixel(150, 90), Red));
                    Assert.True(ResizerRun.Near(result.GetPixel(170, 90), Color.FromArgb(128, 0, 127)));
                    Assert.True(ResizerRun.Near(result.GetPixel(190, 90), Blue));
                    Assert.True(ResizerRun.Near(result.GetPixel(150, 40), Blue));
                }
            }
        }

        [Fact]
        public void TheExifOrientationIsTurnedIntoThePixels()
        {
            using (ResizerRun run = new ResizerRun())
            using (Bitmap picture = ResizerRun.Picture(300, 200, Red, g => g.FillRectangle(Brushes.Blue, 0, 0, 150, 100)))
            {
                // 6: turned 90 degrees clockwise, so the blue top left goes to the top right. M
                // asks for the metadata, which Mono can't write; the picture is still saved.
                string src = run.Jpeg("turned.jpg", picture, orientation: 6);

                Assert.Contains(" OK", run.Run(run.Resizer("O-300M"), src));

                using (Bitmap result = ResizerRun.Load(run.File("turned-O-300M.jpg")))
                {
                    // Orientation 6 is applied before scaling, so the 300x200 source becomes
                    // 200x300 and the longer edge stays at 300.
                    Assert.Equal(new Size(200, 300), result.Size);
                    Assert.True(ResizerRun.Near(result.GetPixel(150, 50), Blue));
                    Assert.True(ResizerRun.Near(result.GetPixel(50, 50), Red));
                    Assert.True(ResizerRun.Near(result.GetPixel(150, 250), Red));
                }
            }
        }

        [Fact]
        public void RawFilesAreReadThroughDcraw()
        {
            using (ResizerRun run = new ResizerRun())
            {
                // dcraw reads any file of 307200 bytes as a 640x480 raw.
                byte[] raw = new byte[307200];
                // A fixed seed keeps the raw bytes the same on every run.
                new Random(9).NextBytes(raw);
                string src = run.File("photo.nef");
                System.IO.File.WriteAllBytes(src, raw);

                // The 640x480 raw scaled to a longer edge of 320 gives 320x240.
                Assert.Contains(" OK", run.Run(run.Resizer("Raw-320"), src));

                using (Bitmap result = ResizerRun.Load(run.File("photo-Raw-320.jpg")))
                    Assert.Equal(new Size(320, 240), result.Size);
            }
        }

        [Fact]
        public void WithoutAPresetTheConfiguratorIsWrittenOutAndStarted()
        {
            using (ResizerRun run = new ResizerRun())
            {
                // Resizer is no preset, so running this copy opens the configurator instead of
                // resizing anything.
                string exe = run.Resizer("Resizer");
                string src = run.Png("src.png", 20, 10, Blue);

                // One run with no arguments and one with a picture; neither resizes the picture.
                foreach (string[] args in new[] { new string[0], new[] { src } })
                {
                    // The configurator keeps the resizer's output open: wait for the resizer alone.
                    using (Process resizer = run.Start(exe, args))
                        resizer.WaitForExit();

                    // The configurator is written to data/SNS-Resizer and started with the
                    // resizer's path.
                    Assert.True(System.IO.File.Exists(run.File("data/SNS-Resizer/SNS-Configurator.exe")));
                    int id = Configurator(run.Dir, exe);
                    Assert.NotEqual(0, id);
                    // It is still running a moment later, also in the invariant culture (LANG=C),
                    // whose name is empty.
                    Thread.Sleep(3000);
                    // The same process id three seconds later shows that the configurator did not
                    // exit at start.
                    Assert.Equal(id, Configurator(run.Dir, exe));
                    using (Process configurator = Process.GetProcessById(id))
                    {
                        configurator.Kill();
                        configurator.WaitForExit();
                    }
                    // The second round runs under LANG=C.
                    run.Lang = "C";
                }
                // With no src-Resizer.jpg, the picture given in the second round was not resized.
                Assert.False(System.IO.File.Exists(run.File("src-Resizer.jpg")));
            }
        }

        [Fact]
        public void WhenTheConfiguratorCannotBeWrittenOut_TheMessageIsInTheLanguageChosenInIt()
        {
            using (ResizerRun run = new ResizerRun())
            {
                // The configurator keeps the user's language in SNS-Resizer; folders in the way of
                // all ten names that the resizer tries.
                System.IO.File.WriteAllText(run.File("data/SNS-Resizer/Language.txt"), "pl");
                // With every name taken by a folder, writing the configurator fails.
                Directory.CreateDirectory(run.File("data/SNS-Resizer/SNS-Configurator.exe"));
                for (int i = 1; i < 10; i++)
                    Directory.CreateDirectory(run.File("data/SNS-Resizer/SNS-Configurator-" + i + ".exe"));

                // The failure message is in Polish, the language stored in Language.txt, even
                // under LANG=C.
                Assert.Contains("konfiguratora", run.Run(run.Resizer("Resizer")));
                run.Lang = "C";
                Assert.Contains("konfiguratora", run.Run(run.Resizer("Resizer")));
            }
        }

        /// <summary>The id of the configurator process started with the resizer's path, or 0.</summary>
        static int Configurator(string dir, string resizer)
        {
            // Polls up to 100 times, 100 ms apart, about ten seconds in all. Each process's
            // /proc/<id>/cmdline is read, and a process that has gone or can't be read is skipped.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                foreach (Process process in Process.GetProcesses())
                {
                    string line;
                    try { line = System.IO.File.ReadAllText("/proc/" + process.Id + "/cmdline"); }
                    catch { continue; }
                    // All three must appear on the command line: the test folder, the
                    // configurator's name and this resizer's path.
                    if (line.Contains(dir) && line.Contains("SNS-Configurator") && line.Contains(resizer))
                        return process.Id;
                }
            return 0;
        }

        /// <summary>The JPEG sizes of the resized picture at every quality, 0 to 100.</summary>
        static long[] JpegSizes(string src, Configuration config)
        {
            ImageCodecInfo jpeg = ImageCodecInfo.GetImageDecoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters parameters = new EncoderParameters(1);
            // One slot for each quality from 0 to 100 inclusive.
            long[] sizes = new long[101];
            using (Bitmap source = ResizerRun.Load(src))
            using (Bitmap resized = ImageEx.GetImage(source, config, null))
                for (int q = 0; q <= 100; q++)
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The same parameters object is reused; only its quality entry is replaced
                        // each time.
                        parameters.Param[0] = new EncoderParameter(Encoder.Quality, q);
                        resized.Save(stream, jpeg, parameters);
                        sizes[q] = stream.Length;
                    }
            return sizes;
        }

        static string Noise(ResizerRun run, string name)
        {
            // Seed 1 makes the noise, and so every JPEG size, the same on each run.
            Random random = new Random(1);
            string file = run.File(name);
            using (Bitmap bitmap = new Bitmap(300, 200))
            {
                for (int y = 0; y < 200; y++)
                    for (int x = 0; x < 300; x++)
                        bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                bitmap.Save(file, ImageFormat.Png);
            }
            return file;
        }

        static string[] Names(string dir)
        {
            return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        static int RedPixels(string file, Rectangle area)
        {
            int count = 0;
            using (Bitmap bitmap = ResizerRun.Load(file))
                for (int y = area.Top; y < area.Bottom; y++)
                    for (int x = area.Left; x < area.Right; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        // Loose thresholds let reds shifted by JPEG still count while greys and
                        // blues do not.
                        if (c.R > 200 && c.G < 80 && c.B < 80)
                            count++;
                    }
            return count;
        }
    }
}
