using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

// libgdiplus runs in this test host as well: one test at a time, as in ConfiguratorTests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelteRix
{
    /// <summary>
    /// A temporary folder with copies of the built resizer named after their presets, run with
    /// Mono as a user runs them, and the pictures they are given.
    /// </summary>
    sealed class ResizerRun : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "resizer-" + Guid.NewGuid().ToString("N"));
        public string Lang = "en_US.UTF-8";

        public ResizerRun()
        {
            Directory.CreateDirectory(Dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }

        public string File(string name)
        {
            string file = Path.Combine(Dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return file;
        }

        /// <summary>A copy of the resizer named BRIVAVIK-{preset}.exe, with the watermark in its file.</summary>
        public string Resizer(string preset, Bitmap watermark = null, string folder = "")
        {
            string exe = File(Path.Combine(folder, "BRIVAVIK-" + preset + ".exe"));
            System.IO.File.Copy(typeof(Configuration).Assembly.Location, exe, true);
            if (watermark != null)
                Program.ZapisZnakuWodnego(exe, watermark);
            return exe;
        }

        /// <summary>Runs the resizer with Mono and returns what it printed.</summary>
        public string Run(string exe, params string[] args)
        {
            using (Process process = Start(exe, args))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public Process Start(string exe, params string[] args)
        {
            StringBuilder line = new StringBuilder("\"" + exe + "\"");
            foreach (string arg in args)
                line.Append(" \"" + arg + "\"");

            ProcessStartInfo info = new ProcessStartInfo("mono", line.ToString())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                WorkingDirectory = Dir
            };
            info.EnvironmentVariables["XDG_DATA_HOME"] = File("data");
            info.EnvironmentVariables["LANG"] = Lang;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process process = Process.Start(info);
            process.StandardInput.Close();
            return process;
        }

        /// <summary>A PNG of the given size, filled with one colour and painted over by draw.</summary>
        public string Png(string name, int width, int height, Color colour, Action<Graphics> draw = null)
        {
            string file = File(name);
            using (Bitmap bitmap = Picture(width, height, colour, draw))
                bitmap.Save(file, ImageFormat.Png);
            return file;
        }

        /// <summary>
        /// A JPEG with an EXIF block (little-endian: libgdiplus hands big-endian values over
        /// unswapped): orientation (0x112), DateTime (0x132) and DateTimeOriginal (0x9003).
        /// </summary>
        public string Jpeg(string name, Bitmap bitmap, int orientation = 1, string dateTime = "", string dateTaken = "")
        {
            MemoryStream jpeg = new MemoryStream();
            bitmap.Save(jpeg, ImageFormat.Jpeg);

            MemoryStream exif = new MemoryStream();
            BinaryWriter w = new BinaryWriter(exif);
            w.Write(Encoding.ASCII.GetBytes("Exif\0\0II"));
            w.Write((short)42);
            w.Write(8);
            w.Write((short)3);
            w.Write((short)0x112); w.Write((short)3); w.Write(1); w.Write((short)orientation); w.Write((short)0);
            w.Write((short)0x132); w.Write((short)2); w.Write(20); w.Write(50);
            w.Write(unchecked((short)0x8769)); w.Write((short)4); w.Write(1); w.Write(70);
            w.Write(0);
            w.Write(Ascii(dateTime));
            w.Write((short)1);
            w.Write(unchecked((short)0x9003)); w.Write((short)2); w.Write(20); w.Write(88);
            w.Write(0);
            w.Write(Ascii(dateTaken));

            byte[] bytes = jpeg.ToArray();
            string file = File(name);
            using (FileStream fs = System.IO.File.Create(file))
            {
                fs.Write(bytes, 0, 2);
                fs.WriteByte(0xFF);
                fs.WriteByte(0xE1);
                fs.WriteByte((byte)((exif.Length + 2) >> 8));
                fs.WriteByte((byte)(exif.Length + 2));
                exif.WriteTo(fs);
                fs.Write(bytes, 2, bytes.Length - 2);
            }
            return file;
        }

        static byte[] Ascii(string text)
        {
            byte[] value = new byte[20];
            Encoding.ASCII.GetBytes(text, 0, text.Length, value, 0);
            return value;
        }

        public static Bitmap Picture(int width, int height, Color colour, Action<Graphics> draw = null)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(colour);
                if (draw != null)
                    draw(g);
            }
            return bitmap;
        }

        /// <summary>Reads a picture without keeping its file open.</summary>
        public static Bitmap Load(string file)
        {
            using (MemoryStream stream = new MemoryStream(System.IO.File.ReadAllBytes(file)))
            using (Bitmap bitmap = new Bitmap(stream))
                return new Bitmap(bitmap);
        }

        /// <summary>True when the pixel is within 40 levels of the colour on every channel.</summary>
        public static bool Near(Color pixel, Color colour, int tolerance = 40)
        {
            return Math.Abs(pixel.R - colour.R) <= tolerance && Math.Abs(pixel.G - colour.G) <= tolerance && Math.Abs(pixel.B - colour.B) <= tolerance;
        }
    }
}
