using System;
using System.IO;
using System.Windows.Forms;

namespace VelteRix
{
    partial class Program
    {
        // -----------------------------------------------------------------------------------------------
        internal static string KatalogWyslijDo()
        {
            // The system's Send To folder; where the system has none (Mono gives an empty path),
            // a folder of the program's own under LocalApplicationData stands in for it.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);

            if (path == String.Empty)
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SNS-Resizer", "SendTo");

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }

            return path;
        }

        // -----------------------------------------------------------------------------------------------
        [STAThread]
        static void Main(string[] args)
        {
            // args[0] is the resizer that started the configurator; its name holds the preset, as
            // the resizer reads it: the part after "BRIVAVIK-" up to the first dot.
            FileInfo fi = new FileInfo(args[0]);
            Configuration config;

            try
            {
                config = new Configuration(fi.Name.Substring(9, fi.Name.Length - 9).Split(new char[] { '.' })[0]);
            }
            catch
            {
                config = new Configuration();
            }

            config.ObrazZnakuWodnego = OdczytZnakuWodnego(fi.FullName);

            Form1 form = new Form1(config) { SrcName = args[0] };
            Application.Run(form);

            if (form.Zapis)
            {
                // Zapisz renames the resizer after its new preset, Kopiuj leaves the old file and
                // makes a new one; either way the watermark goes into the new file.
                string newName = Path.Combine(fi.DirectoryName, "BRIVAVIK-" + config.ToString() + ".exe");

                if (newName != fi.FullName)
                {
                    File.Copy(fi.FullName, newName, true);

                    if (!form.Kopia)
                        File.Delete(fi.FullName);
                }

                ZapisZnakuWodnego(newName, config.ObrazZnakuWodnego);
            }
        }
    }
}
