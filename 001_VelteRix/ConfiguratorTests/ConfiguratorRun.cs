using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelteRix
{
    /// <summary>
    /// Starts the configurator as the resizer does, through Program.Main with the resizer's path,
    /// and hands its open Form1 to the test. The test's own LocalApplicationData (XDG_DATA_HOME)
    /// holds the Send To stand-in folder and Language.txt.
    /// </summary>
    sealed class ConfiguratorRun : IDisposable
    {
        public static readonly string Data = Path.Combine(Path.GetTempPath(), "configurator-" + Guid.NewGuid().ToString("N"));
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "configurator-" + Guid.NewGuid().ToString("N"));

        static ConfiguratorRun()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Data);
        }

        public ConfiguratorRun()
        {
            Directory.CreateDirectory(Dir);
            if (Directory.Exists(SendTo))
                Directory.Delete(SendTo, true);
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }

        public string SendTo
        {
            get { return Path.Combine(Data, "SNS-Resizer", "SendTo"); }
        }

        public string File(string name)
        {
            return Path.Combine(Dir, name);
        }

        /// <summary>A resizer named BRIVAVIK-{preset}.exe with the watermark in its file.</summary>
        public string Resizer(string preset, Bitmap watermark = null)
        {
            string exe = File("BRIVAVIK-" + preset + ".exe");
            System.IO.File.WriteAllBytes(exe, new byte[4096]);
            Program.ZapisZnakuWodnego(exe, watermark);
            return exe;
        }

        /// <summary>
        /// Runs Program.Main(resizer) and calls use with the form once it is open; use ends by
        /// closing it (Zapisz, Kopiuj or Anuluj), else it is closed as by Anuluj.
        /// </summary>
        public static void Main(string resizer, Action<Form1> use)
        {
            ExceptionDispatchInfo error = null;
            Thread thread = new Thread(() =>
            {
                OnIdle(() =>
                {
                    Form1 form = (Form1)Application.OpenForms[0];
                    try { use(form); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    if (!form.IsDisposed && form.Visible)
                        form.Close();
                });
                try
                {
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { resizer } });
                }
                catch (TargetInvocationException e)
                {
                    error = error ?? ExceptionDispatchInfo.Capture(e.InnerException);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                error.Throw();
        }

        /// <summary>Calls action once, when the message loop (the form's or a dialog's) is idle.</summary>
        public static void OnIdle(Action action)
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                Application.Idle -= idle;
                action();
            };
            Application.Idle += idle;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static Bitmap Watermark(Color colour)
        {
            Bitmap bitmap = new Bitmap(30, 20);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(colour);
            return bitmap;
        }
    }
}
