/*
 * Batch-converts images given on the command line, or found in given folders, into resized JPEG
 * files, or starts an embedded configurator when run with no arguments or when the named
 * configuration cannot be loaded. Main chooses a configuration from the executable's own name and
 * builds the file list. For each file it reads the image, through GDI+ or an extracted dcraw
 * process, passes it to Resize and saves the result. The next file is read on a background thread
 * while the current one is resized and saved. _Config, _Encoder and _EncoderParameters are static
 * state that Main fills before Resize or the quality search run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Threading;

namespace VelteRix
{
    partial class Program
    {
        /// <summary>
        /// Null until the first CreateRawProcess call; after that, later calls skip rewriting
        /// dcraw.exe.
        /// </summary>
        private static string _DcrawFile;
        /// <summary>
        /// Fixed scratch area of 5,120,000 bytes that RozmiarPliku encodes into to measure JPEG
        /// sizes without writing files.
        /// </summary>
        private static byte[] _Buffer = new Byte[5120000];
        /// <summary>
        /// Shared by RozmiarPliku and Main; each quality trial overwrites Param[0], so its value
        /// depends on the last call that set it.
        /// </summary>
        private static EncoderParameters _EncoderParameters;
        private static ImageCodecInfo _Encoder;
        private static Configuration _Config;

        // -----------------------------------------------------------------------------------------------
        private static System.Diagnostics.Process CreateRawProcess(string parameter)
        {
            // Wydobycie pliku dcraw.exe z zasobów
            Stream embeddedDcraw = Assembly.GetExecutingAssembly().GetManifestResourceStream("VelteRix.dcraw.exe");

            // dcraw.exe and the configurator are both extracted into this per-user folder.
            string configDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SNS-Resizer";
            string DcrawExe = configDir + @"\dcraw.exe";

            if (!Directory.Exists(configDir))
                Directory.CreateDirectory(configDir);

            // The executable is written out only once per process run; later calls reuse the path
            // in _DcrawFile.
            if (_DcrawFile == null)
            {
                // Write failures are swallowed, so the process still points at whatever dcraw.exe
                // is already on disk, for example a copy locked by another running instance.
                try
                {
                    using (BinaryWriter blob = new BinaryWriter(File.Create(DcrawExe)))
                    {
                        int length = (int)embeddedDcraw.Length;
                        Byte[] exeBytes = new Byte[length];

                        embeddedDcraw.Read(exeBytes, 0, length);
                        blob.Write(exeBytes, 0, length);
                    }
                }
                catch { }
            }

            _DcrawFile = DcrawExe;
            // -c sends the decoded image to standard output and -T makes it a TIFF, which lets
            // OdczytRaw build a Bitmap straight from the output stream.
            return new System.Diagnostics.Process
            {
                StartInfo =
                {
                    FileName = DcrawExe,
                    Arguments = "-w -q 3 -c -T \"" + parameter + "\""
                }
            };
        }

        // -----------------------------------------------------------------------------------------------
        private static Bitmap OdczytRaw(string file)
        {
            // Decodes a raw camera file by running dcraw and reading its TIFF output from the
            // pipe, with no temporary file.
            using (System.Diagnostics.Process dcraw = CreateRawProcess(file))
            {
                // UseShellExecute must be false for output redirection to be allowed.
                dcraw.StartInfo.UseShellExecute = false;
                dcraw.StartInfo.RedirectStandardOutput = true;
                dcraw.StartInfo.RedirectStandardError = true;
                dcraw.Start();

                // Odczyt obrazu z wyjścia
                Bitmap result = new Bitmap(dcraw.StandardOutput.BaseStream);

                // The Bitmap is built from the whole output stream first, and only then does the
                // call wait for dcraw to exit.
                dcraw.WaitForExit();

                return result;
            }
        }

        // -----------------------------------------------------------------------------------------------
        private static System.Drawing.Image OdczytObrazu(string srcName)
        {
            // Chooses a decoder by file extension: the listed formats open directly as a Bitmap,
            // and any other extension is treated as a raw camera file and sent to dcraw.
            FileInfo fi;
            Bitmap src;

            try
            {
                fi = new FileInfo(srcName);

                // Matching is case-insensitive, so ".JPG" and ".jpg" take the same branch.
                switch (fi.Extension.ToLower())
                {
                    case ".bmp":
                    case ".gif":
                    case ".jpg":
                    case ".jpeg":
                    case ".jpe":
                    case ".jfif":
                    case ".png":
                    case ".tif":
                    case ".tiff":
                    case ".tga":
                        src = new Bitmap(srcName);
                        break;

                    default:
                        src = OdczytRaw(srcName);
                        break;
                }
            }
            catch
            {
                // Any read or decode failure becomes null, which Main reports as IGNORED rather
                // than ERROR.
                return null;
            }

            return src;
        }

        // -----------------------------------------------------------------------------------------------
        private static System.Drawing.Image Resize(System.Drawing.Image image)
        {
            // Rotates the bitmap upright, asks the configuration for a target rectangle,
            // optionally reads the capture date, builds the output through ImageEx.GetImage and
            // copies metadata onto it.
            Bitmap bitmap = (Bitmap)image;
            PropertyItem orientationPropertyItem = null;

            // Tag 0x112 is the EXIF Orientation tag; values 2–8 name mirrored and rotated layouts,
            // and each maps to the RotateFlip that undoes it.
            foreach (PropertyItem pi in bitmap.PropertyItems)
                if (pi.Id == 0x112)
                {
                    switch (pi.Value[0])
                    {
                        case 2: bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX); break;
                        case 3: bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                        case 4: bitmap.RotateFlip(RotateFlipType.Rotate180FlipX); break;
                        case 5: bitmap.RotateFlip(RotateFlipType.Rotate90FlipX); break;
                        case 6: bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                        case 7: bitmap.RotateFlip(RotateFlipType.Rotate270FlipX); break;
                        case 8: bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                    }

                    // After the pixels are turned, the tag is set to 1 (normal) and kept, so a
                    // viewer will not rotate the saved copy a second time.
                    pi.Value[0] = 1;
                    orientationPropertyItem = pi;
                }

            // A null rectangle means the configuration rejects this size, and the image is
            // skipped.
            Rectangle? r = _Config.GetRectangle(bitmap.Width, bitmap.Height);

            if (!r.HasValue)
                return null;

            DateTime? dt = null;

            if (_Config.DataWykonania)
            {
                // Tag 0x9003 (DateTimeOriginal) is tried first and 0x0132 (DateTime) second;
                // separators are turned into spaces so the parts can be split.
                string exifDateTime = String.Empty;

                foreach (PropertyItem pi in bitmap.PropertyItems)
                    if (pi.Id == 0x9003)
                    {
                        exifDateTime = System.Text.Encoding.ASCII.GetString(pi.Value).Replace("\0", "").Replace(':', ' ').Replace('/', ' ').Replace('-', ' ').Trim();
                        break;
                    }

                if (exifDateTime == String.Empty)
                    foreach (PropertyItem pi in bitmap.PropertyItems)
                        if (pi.Id == 0x0132)
                        {
                            exifDateTime = System.Text.Encoding.ASCII.GetString(pi.Value).Replace("\0", "").Replace(':', ' ').Replace('/', ' ').Replace('-', ' ').Trim();
                            break;
                        }

                if (exifDateTime != String.Empty)
                    try
                    {
                        // Example: "2021:07:15 10:30:45" becomes "2021 07 15 10 30 45", giving
                        // a=2021, month "07", b=15 and the text "2021 07 15 10:30"; seconds are
                        // dropped.
                        string[] data = exifDateTime.Split(new char[] { ' ' });
                        int a = int.Parse(data[0]);
                        int b = int.Parse(data[2]);

                        // zamienić miejscami dzień i miesiąc, jeśli źle zapisano OD
                        if (b > a)
                        {
                            // A day-first value such as "15 07 2021" gives a=15, b=2021, and the
                            // swap restores year 2021 and day 15.
                            int swap = b;

                            b = a;
                            a = swap;
                        }

                        exifDateTime = String.Format("{0} {1} {2} {3}:{4}", a, data[1], b, data[3], data[4]);
                        // Any parse failure, including extra spaces that shift the split parts, is
                        // caught, and dt stays null.
                        dt = DateTime.Parse(exifDateTime);
                    }
                    catch { }
            }

            Image result = ImageEx.GetImage(bitmap, _Config, dt);

            // Mono's libgdiplus takes property items only on pictures decoded from a file and
            // throws NotSupportedException here; the picture is then saved without metadata.
            try
            {
                result.SetPropertyItem(Exif.CreatePropertyItem(Exif.TagID.Software, "BRIVAVIK-Resizer v1.7.2"));

                // The Orientation item with value 1 is set explicitly, and the copy loop skips
                // tags 0x0112 and 0x0131, so neither the old orientation nor the old Software
                // value replaces the ones already written.
                if (_Config.KopiowanieMetadanych)
                {
                    if (orientationPropertyItem != null)
                        result.SetPropertyItem(orientationPropertyItem);

                    foreach (PropertyItem pi in bitmap.PropertyItems)
                        if (pi.Id != 0x0131 && pi.Id != 0x0112)
                            result.SetPropertyItem(pi);
                }
            }
            catch (NotSupportedException) { }

            return result;
        }

        // -----------------------------------------------------------------------------------------------
        private static int RozmiarPliku(Image image, int q)
        {
            // Zwraca rozmiar pliku graficznego (jpeg) przy zadanej kompresji
            // Jeśli plik o takich parametrach nie mieści się w buforze, zwracana jest wartość int.MaxValue

            _EncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, q);

            try
            {
                // A MemoryStream over an existing array cannot grow, so output past 5,120,000
                // bytes throws and is reported as int.MaxValue, which always counts as over the
                // limit.
                using (System.IO.Stream stream = new System.IO.MemoryStream(_Buffer))
                {
                    image.Save(stream, _Encoder, _EncoderParameters);

                    return (int)stream.Position;
                }
            }
            catch
            {
                return int.MaxValue;
            }
        }

        // -----------------------------------------------------------------------------------------------
        private static int WyznaczenieWspolczynnikaKompresji(Image image, int l, int r)
        {
            // In limit mode WspolczynnikKompresji is read as a size in KiB; otherwise Main uses
            // the same value as the JPEG quality.
            int limit = _Config.WspolczynnikKompresji * 1024;

            // Only the first call checks the ends: if quality 0 is already too large it returns -1
            // (skip), and if quality 100 fits it returns 100.
            if (l == 0 && r == 100)
            {
                int lSize = RozmiarPliku(image, 0);

                if (lSize == limit)
                    return 0;
                else
                    if (lSize > limit)
                        return -1;

                if (RozmiarPliku(image, 100) <= limit)
                    return 100;
            }

            // l <= x <= r
            if (r - l > 1)
            {
                // Bisection assumes size grows with quality: l stays a quality that fits and r one
                // that does not. Example: 0..100 tries 50; if that fits, 50..100 tries 75, and so
                // on.
                int x2 = (l + r) / 2;
                int s = RozmiarPliku(image, x2);

                if (s == limit)
                    return x2;
                else
                    if (s < limit)
                        return WyznaczenieWspolczynnikaKompresji(image, x2, r);
                    else
                        return WyznaczenieWspolczynnikaKompresji(image, l, x2);
            }
            else
            {
                // When l and r are adjacent, r is measured once more and returned only if it fits;
                // otherwise l is returned.
                if (RozmiarPliku(image, r) <= limit)
                    return r;
                else
                    return l;
            }
        }

        // -----------------------------------------------------------------------------------------------
        private static void RunConfigurator()
        {
            // Wydobycie pliku BRIVAVIK-Configurator.exe z zasobów
            Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("VelteRix.BRIVAVIK-Configurator.exe");

            // The configurator is written beside dcraw.exe in the per-user folder.
            string configDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SNS-Resizer";
            string Configurator = configDir + @"\SNS-Configurator.exe";
            int idx = 0;

            if (!Directory.Exists(configDir))
                Directory.CreateDirectory(configDir);

            // If the file cannot be created, for example because a running copy holds it, the
            // names SNS-Configurator-1.exe to SNS-Configurator-9.exe are tried next; after ten
            // failures the exception reaches Main, which prints Language.GetText(47).
            while (true)
                try
                {
                    using (BinaryWriter blob = new BinaryWriter(File.Create(Configurator)))
                    {
                        int length = (int)resource.Length;
                        Byte[] exeBytes = new Byte[length];

                        resource.Read(exeBytes, 0, length);
                        blob.Write(exeBytes, 0, length);
                        break;
                    }
                }
                catch
                {
                    if (++idx < 10)
                        Configurator = configDir + @"\SNS-Configurator-" + idx.ToString() + ".exe";
                    else
                        throw new Exception();
                }

            // The configurator gets this program's path in quotes and the current working
            // directory, and it is started without waiting.
            System.Diagnostics.Process proc = new System.Diagnostics.Process
            {
                StartInfo =
                {
                    FileName = Configurator,
                    Arguments = '"' + System.Environment.GetCommandLineArgs()[0] + '"',
                    WorkingDirectory = System.Environment.CurrentDirectory
                }
            };

            proc.Start();
        }

        // -----------------------------------------------------------------------------------------------
        private static bool Compare(byte[] key1, byte[] key2)
        {
            // Byte-by-byte equality; a null array on either side, or different lengths, gives
            // false.
            if (key1 == null || key2 == null)
                return false;

            if (key1.Length != key2.Length)
                return false;

            for (int i = 0; i < key1.Length; i++)
                if (key1[i] != key2[i])
                    return false;

            return true;
        }

        // -----------------------------------------------------------------------------------------------
        static void Main(string[] args)
        {
            System.Console.Title = "BRIVAVIK-Resizer";

            // With no arguments nothing is processed, and the configurator is opened instead.
            if (args.Length == 0)
            {
                try
                {
                    RunConfigurator();
                }
                catch
                {
                    System.Console.ForegroundColor = ConsoleColor.Red;
                    System.Console.WriteLine(Language.GetText(47));
                    System.Console.ReadKey();
                }
            }
            else
            {
                FileInfo fi = new FileInfo(System.Environment.GetCommandLineArgs()[0]);
                // The configuration name is the executable name after "BRIVAVIK-" (nine characters),
                // up to the first dot. For example, "BRIVAVIK-Web.exe" gives "Web".
                string confName = fi.Name.Substring(9, fi.Name.Length - 9).Split(new char[] { '.' })[0];

                try
                {
                    // If the configuration cannot be loaded, the configurator opens instead and no
                    // files are processed.
                    _Config = new Configuration(confName);
                }
                catch
                {
                    try
                    {
                        RunConfigurator();
                        return;
                    }
                    catch
                    {
                        System.Console.ForegroundColor = ConsoleColor.Red;
                        System.Console.WriteLine(Language.GetText(47));
                        System.Console.ReadKey();
                        return;
                    }
                }

                // The watermark is read using the path of the running executable.
                _Config.ObrazZnakuWodnego = OdczytZnakuWodnego(fi.FullName);

                fi = new FileInfo(System.Environment.GetCommandLineArgs()[1]);

                // idx is the length of the first argument's parent directory plus the separator,
                // used to cut that prefix from source paths. Example: first argument
                // C:\Photos\Trip gives idx 10.
                int idx = fi.DirectoryName.Length + 1;

                string newDir;
                // Output goes either to the executable's folder or to an "SNS-<configuration>"
                // folder beside the first argument.
                if (_Config.ZapisWKataloguAplikacji)
                {
                    fi = new FileInfo(System.Environment.GetCommandLineArgs()[0]);
                    newDir = fi.DirectoryName;
                }
                else
                    newDir = fi.DirectoryName + @"\SNS-" + confName;

                ///////////////////////////////////////////////////
                _Encoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                _EncoderParameters = new EncoderParameters(1);
                // This default quality is what the unlimited save branch uses.
                _EncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, _Config.WspolczynnikKompresji);
                ///////////////////////////////////////////////////

                List<KeyValuePair<int, string>> files = new List<KeyValuePair<int, string>>();
                int cnt = 0;

                try
                {
                    // Wyodrębnienie listy plików do przetworzenia
                    SearchOption opt = (_Config.UwzglednieniePodkatalogow ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

                    // Each argument is a file or a folder; folders are expanded, into subfolders
                    // too if configured. cnt numbers the entries from 1 and ends equal to
                    // files.Count.
                    foreach (string srcName in args)
                    {
                        // Jeżeli zamiast pliku z obrazem podano katalog...
                        if (Directory.Exists(srcName))
                            foreach (string fn in Directory.GetFiles(srcName, "*.*", opt))
                                files.Add(new KeyValuePair<int, string>(++cnt, fn));
                        else
                            files.Add(new KeyValuePair<int, string>(++cnt, srcName));
                    }

                    // Counter width for zero padding: cnt=250 gives num=3 and "(007/250)".
                    int num = cnt.ToString().Length;
                    int idx2 = 0;
                    Thread readThread = null;
                    System.Drawing.Image src1 = null;
                    // Remembers destination names given out during this run, so the flat layout
                    // can add " (2)", " (3)" and so on to repeated file names.
                    Dictionary<string, bool> dest = new Dictionary<string, bool>();

                    // Przetworzenie wszystkich plików z listy
                    foreach (KeyValuePair<int, string> srcName in files)
                    {
                        fi = new FileInfo(srcName.Value);
                        try
                        {
                            System.Console.Title = string.Format("BRIVAVIK-Resizer [{0:D" + num + "}/{1:D" + num + "}]", ++idx2, cnt);
                            System.Console.ForegroundColor = ConsoleColor.Gray;
                            System.Console.Write(string.Format("({0:D" + num + "}/{1:D" + num + "})  ", idx2, cnt));
                            System.Console.ForegroundColor = ConsoleColor.White;
                            System.Console.Write(string.Format("{0,-50}", fi.Name + "..."));

                            string srcFullName = srcName.Value;
                            System.Drawing.Image dest1 = null, src2 = null;

                            // Odczyt obrazu
                            if (readThread != null)
                            {
                                // The previous iteration started reading this file into src1; Join
                                // makes the loaded image visible before it is used. Only the first
                                // file is read on this thread.
                                readThread.Join();
                                src2 = src1;
                            }
                            else
                                src2 = OdczytObrazu(srcFullName);

                            // idx2 is one-based and files is zero-based, so files[idx2] is the
                            // next entry; the last file starts no read-ahead.
                            if (idx2 < cnt)
                            {
                                int j = idx2;
                                string fileName = files[j].Value;

                                readThread = new Thread(() => { src1 = OdczytObrazu(fileName); });
                                readThread.Start();
                            }

                            // Konwersja obrazu
                            if (src2 != null)
                                dest1 = Resize(src2);

                            // Zapis obrazu na dysk
                            if (dest1 != null)
                            {
                                string destName;

                                if (_Config.OsobnyKatalogDocelowy)
                                {
                                    if (!Directory.Exists(newDir))
                                        Directory.CreateDirectory(newDir);

                                    if (_Config.ZachowanieStrukturyPodkatalogow)
                                    {
                                        // Wersja z zachowaniem struktury podkatalogów
                                        string[] newPath = srcName.Value.Substring(idx, srcName.Value.Length - idx).Split(new char[] { '\\', Path.DirectorySeparatorChar });
                                        string newDir2 = newDir;

                                        for (int i = 0; i < newPath.Length - 1; i++)
                                        {
                                            newDir2 += @"\" + newPath[i];

                                            if (!Directory.Exists(newDir2))
                                                Directory.CreateDirectory(newDir2);
                                        }

                                        destName = String.Format(@"{0}\{1}{2}", newDir2, fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length), ".jpg");
                                    }
                                    else
                                    {
                                        // Wersja bez zachowania struktury podkatalogów
                                        destName = String.Format(@"{0}\{1}{2}", newDir, fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length), ".jpg");
                                        // ix starts at 1 so the first repeated name gets " (2)".
                                        int ix = 1;

                                        while (dest.ContainsKey(destName))
                                            destName = String.Format(@"{0}\{1} ({3}){2}", newDir, fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length), ".jpg", ++ix);

                                        dest.Add(destName, false);
                                    }
                                }
                                else
                                    destName = String.Format(@"{0}-{1}{2}", srcFullName.Substring(0, srcFullName.Length - fi.Extension.Length), confName, ".jpg");

                                // Image.Save hands the name to libgdiplus as it is, past MONO_IOMAP's
                                // mapping of the backslashes above.
                                destName = destName.Replace('\\', Path.DirectorySeparatorChar);

                                if (_Config.Limit)
                                {
                                    // -1 means even quality 0 exceeds the size limit, so the file
                                    // is reported as IGNORED and not saved.
                                    int x = WyznaczenieWspolczynnikaKompresji(dest1, 0, 100);

                                    if (x >= 0)
                                    {
                                        // The chosen quality overwrites the shared encoder
                                        // parameter. RozmiarPliku also overwrites it during the
                                        // search.
                                        _EncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, x);
                                        dest1.Save(destName, _Encoder, _EncoderParameters);

                                        System.Console.ForegroundColor = ConsoleColor.Green;
                                        System.Console.WriteLine(" OK");
                                    }
                                    else
                                    {
                                        System.Console.ForegroundColor = ConsoleColor.Yellow;
                                        System.Console.WriteLine(" IGNORED");
                                    }
                                }
                                else
                                {
                                    dest1.Save(destName, _Encoder, _EncoderParameters);

                                    System.Console.ForegroundColor = ConsoleColor.Green;
                                    System.Console.WriteLine(" OK");
                                }
                            }
                            else
                            {
                                System.Console.ForegroundColor = ConsoleColor.Yellow;
                                System.Console.WriteLine(" IGNORED");
                            }

                            // Each image is disposed after saving; an exception inside this block
                            // skips to ERROR and the loop goes on to the next file.
                            if (dest1 != null)
                                dest1.Dispose();
                            if (src2 != null)
                                src2.Dispose();
                        }
                        catch
                        {
                            System.Console.ForegroundColor = ConsoleColor.Red;
                            System.Console.WriteLine(" ERROR");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors outside the per-file block, such as a folder that cannot be listed,
                    // stop the run and wait for a key.
                    System.Console.ForegroundColor = ConsoleColor.Red;
                    System.Console.WriteLine(e.Message);
                    System.Console.ReadKey();
                    return;
                }

                System.Console.ForegroundColor = ConsoleColor.White;
            }
        }

        // -----------------------------------------------------------------------------------------------
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // Returns the first installed codec whose FormatID equals the format's Guid, or null
            // if there is none.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo ici in codecs)
                if (ici.FormatID == format.Guid)
                    return ici;

            return null;
        }
    }

    /// <summary>
    /// Each member has an explicit number, so reordering the members does not change their numeric
    /// values.
    /// </summary>
    public enum MetodaSkalowania
    {
        DluzszaKrawedz = 0,
        KrotszaKrawedz = 1,
        Szerokosc = 2,
        Wysokosc = 3,
        RozmiarRamki = 4,
        RozmiarEkranu = 5,
    }
}
