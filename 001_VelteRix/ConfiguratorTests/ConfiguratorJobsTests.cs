/*
 * Drives the configurator window end to end: each test builds a resizer copy named after a preset
 * through ConfiguratorRun, opens Form1 on it, and inside the callback edits controls found by
 * their field names. It then reads the preset label, the preview image, the files left in the
 * folder or the embedded watermark. Modal windows block PerformClick, so Accept and Dialog arm an
 * idle action before the click that opens them; that action finds the one open form besides Form1,
 * applies the choice and presses OK. Names sorts file names ordinally, so folder contents compare
 * as fixed arrays.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace VelteRix
{
    /// <summary>
    /// The configurator's jobs, through Program.Main and Form1 as the resizer starts them.
    /// </summary>
    public class ConfiguratorJobsTests
    {
        /// <summary>
        /// The label spells the resizer's file name without its extension. After each control
        /// change it must already show the new preset, which is how most tests see that an edit
        /// took effect.
        /// </summary>
        static Label Label(Form1 form)
        {
            return ConfiguratorRun.Find<Label>(form, "_BiezacaKonfiguracja");
        }

        /// <summary>
        /// PerformClick runs the button's handler at once, so anything it shows modally blocks here
        /// until an action armed through Accept or OnIdle closes it.
        /// </summary>
        static void Click(Form1 form, string button)
        {
            ConfiguratorRun.Find<Button>(form, button).PerformClick();
        }

        [Fact]
        public void OpensWithThePresetAndWatermarkOfTheResizer_AndEveryControlEditsIt()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            using (Bitmap watermark = ConfiguratorRun.Watermark(Color.Red))
            {
                // Web-W640Q75D opens with the width method (index 2), 640, Q75 (quality index 2)
                // and the date on; the watermark given to Resizer comes back on Config as 30x20.
                ConfiguratorRun.Main(run.Resizer("Web-W640Q75D", watermark), form =>
                {
                    Assert.Equal("BRIVAVIK-Web-W640Q75D", Label(form).Text);
                    Assert.Equal(new Size(30, 20), form.Config.ObrazZnakuWodnego.Size);
                    Assert.Equal(2, ConfiguratorRun.Find<ComboBox>(form, "_MetodaSkalowania").SelectedIndex);
                    Assert.Equal(640, ConfiguratorRun.Find<NumericUpDown>(form, "_Rozmiar1").Value);
                    Assert.Equal(2, ConfiguratorRun.Find<ComboBox>(form, "_JakoscObrazu").SelectedIndex);
                    Assert.True(ConfiguratorRun.Find<CheckBox>(form, "_DataWykonania").Checked);

                    ConfiguratorRun.Find<TextBox>(form, "_Nazwa").Text = "Foto";
                    ConfiguratorRun.Find<ComboBox>(form, "_MetodaSkalowania").SelectedIndex = 4;
                    ConfiguratorRun.Find<NumericUpDown>(form, "_Rozmiar2").Value = 480;
                    ConfiguratorRun.Find<CheckBox>(form, "_PominiecieMniejszychObrazow").Checked = true;
                    ConfiguratorRun.Find<CheckBox>(form, "_UwzglednieniePodkatalogow").Checked = true;
                    ConfiguratorRun.Find<CheckBox>(form, "_Ramka").Checked = true;
                    ConfiguratorRun.Find<NumericUpDown>(form, "_SzerokoscRamki").Value = 5;
                    // Traced: name Foto, the box method written as 640x480, Q75, then S, R and D,
                    // and F with width 05 plus the frame's default transparency 3 and colour 222.
                    Assert.Equal("BRIVAVIK-Foto-640x480Q75SRDF053222", Label(form).Text);
                });

                // A name that is no preset opens the default one; a 'D' among the frame's colour
                // digits is no date stamp.
                ConfiguratorRun.Main(run.Resizer("Resizer"), form => Assert.Equal("BRIVAVIK-Resizer-800", Label(form).Text));
                // F1530D0 reads as frame width 15, transparency 3 and colour 0D0, so the label
                // repeats it unchanged.
                ConfiguratorRun.Main(run.Resizer("Web-800F1530D0"), form => Assert.Equal("BRIVAVIK-Web-800F1530D0", Label(form).Text));
            }
        }

        [Fact]
        public void ThePreviewShowsFrameDateAndWatermark()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            using (Bitmap watermark = ConfiguratorRun.Watermark(Color.Red))
            {
                ConfiguratorRun.Main(run.Resizer("Resizer"), form =>
                {
                    PictureBox preview = ConfiguratorRun.Find<PictureBox>(form, "_Obraz");
                    // The centre pixel before any option, kept to show that the frame leaves the
                    // middle alone.
                    Color blank = ((Bitmap)preview.Image).GetPixel(238, 132);

                    ConfiguratorRun.Find<CheckBox>(form, "_Ramka").Checked = true;
                    // Transparency 0 makes the frame opaque, so its pixels equal the default
                    // colour 222 (0x22 on each channel) exactly rather than blended.
                    ConfiguratorRun.Find<NumericUpDown>(form, "_PrzezroczystoscRamki").Value = 0;
                    Bitmap framed = (Bitmap)preview.Image;
                    Assert.Equal(Color.FromArgb(0x22, 0x22, 0x22), framed.GetPixel(5, 5));
                    // Both (5, 5) and (470, 258) lie inside the frame.
                    Assert.Equal(Color.FromArgb(0x22, 0x22, 0x22), framed.GetPixel(470, 258));
                    Assert.Equal(blank, framed.GetPixel(238, 132));

                    // The date at its default place, bottom right, in yellow.
                    ConfiguratorRun.Find<CheckBox>(form, "_DataWykonania").Checked = true;
                    Bitmap dated = (Bitmap)preview.Image;
                    // Any pixel in the band x 240 to 439, y 200 to 239 with red above 200 and blue
                    // below 100 counts as the yellow date; the glyph's exact pixels are not fixed.
                    Assert.Contains(Enumerable.Range(240, 200), x => Enumerable.Range(200, 40).Any(y => dated.GetPixel(x, y).R > 200 && dated.GetPixel(x, y).B < 100));

                    // The watermark (the state its file dialog leaves) at its default place, the centre.
                    form.Config.ObrazZnakuWodnego = watermark;
                    // The picture is put on Config before the box is checked, so the redraw that
                    // the check starts has a watermark to draw.
                    ConfiguratorRun.Find<CheckBox>(form, "_ZnakWodny").Checked = true;
                    Color centre = ((Bitmap)preview.Image).GetPixel(238, 132);
                    // The red watermark over the centre leaves that pixel almost pure red.
                    Assert.True(centre.R > 250 && centre.G == 0 && centre.B == 0);
                });
            }
        }

        [Fact]
        public void SaveRenamesTheResizer_CopyMakesANewOne_CancelChangesNothing()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            using (Bitmap watermark = ConfiguratorRun.Watermark(Color.Red))
            {
                // One resizer named after Web-800W with the red 30x20 watermark inside; the later
                // runs reopen the files the earlier ones leave.
                string resizer = run.Resizer("Web-800W", watermark);

                ConfiguratorRun.Main(resizer, form =>
                {
                    ConfiguratorRun.Find<NumericUpDown>(form, "_Rozmiar1").Value = 640;
                    Click(form, "_Zapisz");
                });
                // Saving with 640 renames the file and leaves nothing under the old name; the
                // watermark goes along with it.
                Assert.Equal(new[] { "BRIVAVIK-Web-640W.exe" }, Names(run.Dir));
                Assert.Equal(new Size(30, 20), Program.OdczytZnakuWodnego(run.File("BRIVAVIK-Web-640W.exe")).Size);

                ConfiguratorRun.Main(run.File("BRIVAVIK-Web-640W.exe"), form =>
                {
                    ConfiguratorRun.Find<CheckBox>(form, "_KopiowanieMetadanych").Checked = true;
                    // Copy writes a second file, with the metadata letter M placed before W, and
                    // leaves the opened one as it was.
                    Click(form, "_Kopiuj");
                });
                // Ordinal order puts 640MW before 640W, since M sorts before W.
                Assert.Equal(new[] { "BRIVAVIK-Web-640MW.exe", "BRIVAVIK-Web-640W.exe" }, Names(run.Dir));
                Assert.Equal(new Size(30, 20), Program.OdczytZnakuWodnego(run.File("BRIVAVIK-Web-640MW.exe")).Size);

                ConfiguratorRun.Main(run.File("BRIVAVIK-Web-640W.exe"), form =>
                {
                    ConfiguratorRun.Find<NumericUpDown>(form, "_Rozmiar1").Value = 300;
                    // Cancel after an edit leaves both files unchanged.
                    Click(form, "_Anuluj");
                });
                Assert.Equal(new[] { "BRIVAVIK-Web-640MW.exe", "BRIVAVIK-Web-640W.exe" }, Names(run.Dir));
            }
        }

        [Fact]
        public void TheSendToListShowsAddsAndRemovesPresets()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            using (Bitmap watermark = ConfiguratorRun.Watermark(Color.Red))
            {
                // A Send To folder holding a matching resizer, a foreign .exe and a text file.
                // Only the name starting BRIVAVIK- and ending .exe is listed, without the
                // extension.
                Directory.CreateDirectory(run.SendTo);
                System.IO.File.WriteAllText(Path.Combine(run.SendTo, "BRIVAVIK-Old-100.exe"), "");
                System.IO.File.WriteAllText(Path.Combine(run.SendTo, "Other.exe"), "");
                System.IO.File.WriteAllText(Path.Combine(run.SendTo, "a.txt"), "");

                ConfiguratorRun.Main(run.Resizer("Web-800W", watermark), form =>
                {
                    ListBox list = ConfiguratorRun.Find<ListBox>(form, "_ListaWyslijDo");
                    Button add = ConfiguratorRun.Find<Button>(form, "_DodajDoListy");
                    Assert.Equal(new[] { "BRIVAVIK-Old-100" }, list.Items.Cast<string>());
                    // Add is enabled while the open preset is missing from the list, and disabled
                    // once it is there.
                    Assert.True(add.Enabled);

                    add.PerformClick();
                    Assert.Equal(new[] { "BRIVAVIK-Old-100", "BRIVAVIK-Web-800W" }, list.Items.Cast<string>());
                    // The copy put into Send To carries the watermark too.
                    Assert.Equal(new Size(30, 20), Program.OdczytZnakuWodnego(Path.Combine(run.SendTo, "BRIVAVIK-Web-800W.exe")).Size);
                    Assert.False(add.Enabled);

                    list.SelectedIndex = 0;
                    // Removing the selected entry also deletes its file from the folder.
                    Click(form, "_UsunZListy");
                    Assert.Equal(new[] { "BRIVAVIK-Web-800W" }, list.Items.Cast<string>());
                    Assert.False(System.IO.File.Exists(Path.Combine(run.SendTo, "BRIVAVIK-Old-100.exe")));
                });
            }
        }

        [Fact]
        public void TheWatermarkIsLoadedSavedAsPngAndRemoved()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            using (Bitmap watermark = ConfiguratorRun.Watermark(Color.Blue))
            {
                string png = run.File("watermark.png");
                watermark.Save(png, System.Drawing.Imaging.ImageFormat.Png);

                ConfiguratorRun.Main(run.Resizer("Web-800"), form =>
                {
                    // The file is set on the dialog before the button opens it; the armed idle
                    // action then only presses OK.
                    Dialog(form, "_OpenFileDialog", png);
                    Click(form, "_WczytajZnak");
                    Assert.True(ConfiguratorRun.Find<CheckBox>(form, "_ZnakWodny").Checked);
                    // Loading a watermark checks its box, so W joins the preset.
                    Assert.Equal("BRIVAVIK-Web-800W", Label(form).Text);

                    Dialog(form, "_SaveFileDialog", run.File("saved.png"));
                    Click(form, "_ZapiszZnak");
                    Click(form, "_Zapisz");
                });
                using (Bitmap saved = new Bitmap(run.File("saved.png")))
                    Assert.Equal(Color.FromArgb(0, 0, 255), saved.GetPixel(10, 10));
                // Pixel (10, 10) reads back blue both from the saved PNG and from the watermark
                // inside the renamed resizer.
                Assert.Equal(Color.FromArgb(0, 0, 255), Program.OdczytZnakuWodnego(run.File("BRIVAVIK-Web-800W.exe")).GetPixel(10, 10));

                ConfiguratorRun.Main(run.File("BRIVAVIK-Web-800W.exe"), form =>
                {
                    // Removing the watermark unchecks its box. Saving then renames the file to
                    // Web-800, which holds no watermark.
                    Click(form, "_UsunZnak");
                    Assert.False(ConfiguratorRun.Find<CheckBox>(form, "_ZnakWodny").Checked);
                    Click(form, "_Zapisz");
                });
                Assert.Null(Program.OdczytZnakuWodnego(run.File("BRIVAVIK-Web-800.exe")));
            }
        }

        [Fact]
        public void TheDateAndFrameColoursAreChosenIn16LevelsAChannel()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            {
                ConfiguratorRun.Main(run.Resizer("Web-800DF"), form =>
                {
                    // The form's private colour dialog, taken by reflection so that its colour can
                    // be set while it is open.
                    ColorDialog dialog = (ColorDialog)typeof(Form1).GetField("_ColorDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                    // 200, 100, 30 fall to 187, 85, 17: multiples of 17.
                    Accept(() => dialog.Color = Color.FromArgb(200, 100, 30));
                    // Checking this box opens the colour dialog that the armed action answers.
                    // Each channel is floored to a multiple of 17; for example 200/17 gives 11,
                    // and 11 x 17 is 187.
                    ConfiguratorRun.Find<CheckBox>(form, "_KolorDatyB").Checked = true;
                    Assert.Equal(Color.FromArgb(187, 85, 17).ToArgb(), form.Config.KolorCzcionki.ToArgb());

                    // 255 stays 255, and 16 falls to 0 because it is below 17.
                    Accept(() => dialog.Color = Color.FromArgb(255, 16, 0));
                    ConfiguratorRun.Find<CheckBox>(form, "_KolorRamkiB").Checked = true;
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), form.Config.KolorRamki.ToArgb());
                    // Traced: D with position 9, size 1, transparency 0 and colour B51 (11, 5 and
                    // 1 times 17); then F with width 15, transparency 3 and colour F00.
                    Assert.Equal("BRIVAVIK-Web-800D910B51F153F00", Label(form).Text);
                });
            }
        }

        [Fact]
        public void TheLanguageChangesAtOnce_AndIsKeptForTheNextStart()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            {
                // The choice is kept in Language.txt under SNS-Resizer in ConfiguratorRun.Data,
                // where the next start reads it.
                string file = Path.Combine(ConfiguratorRun.Data, "SNS-Resizer", "Language.txt");

                ConfiguratorRun.Main(run.Resizer("Web-800"), form =>
                {
                    // The language menu hangs on the button's context menu; its items are looked
                    // up by name.
                    ToolStripItemCollection menu = ConfiguratorRun.Find<Button>(form, "_Jezyk").ContextMenuStrip.Items;

                    menu["_JezykPolski"].PerformClick();
                    // Texts change at once, the combo's items included, and the file holds the
                    // language code.
                    Assert.Equal("Zapisz", ConfiguratorRun.Find<Button>(form, "_Zapisz").Text);
                    Assert.Equal("Dłuższa krawędź", ConfiguratorRun.Find<ComboBox>(form, "_MetodaSkalowania").Text);
                    Assert.Equal("pl", System.IO.File.ReadAllText(file));

                    menu["_JezykAngielski"].PerformClick();
                    Assert.Equal("Save", ConfiguratorRun.Find<Button>(form, "_Zapisz").Text);
                    Assert.Equal("en", System.IO.File.ReadAllText(file));
                });
            }
        }

        [Fact]
        public void TheAboutDialogShowsTheProgram()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            {
                ConfiguratorRun.Main(run.Resizer("Web-800"), form =>
                {
                    string title = null, text = null;
                    // This is armed before the click because the About window is modal. The click
                    // returns only after this action has read the window and pressed its OK.
                    ConfiguratorRun.OnIdle(() =>
                    {
                        Form about = Application.OpenForms.Cast<Form>().OfType<About>().Single();
                        title = about.Text;
                        text = about.Controls.OfType<Label>().Single().Text;
                        about.Controls.OfType<Button>().Single().PerformClick();
                    });
                    Click(form, "_Informacje");
                    // The title is text 27, and the label holds the product name, here the
                    // configurator's.
                    Assert.Equal(Language.GetText(27), title);
                    Assert.Contains("BRIVAVIK-Configurator", text);
                });
            }
        }

        [Fact]
        public void TheQualityComboAndTheFactorSwitchTheirRangeWithLimit()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            {
                ConfiguratorRun.Main(run.Resizer("Web-800"), form =>
                {
                    ComboBox quality = ConfiguratorRun.Find<ComboBox>(form, "_JakoscObrazu");
                    NumericUpDown factor = ConfiguratorRun.Find<NumericUpDown>(form, "_WspolczynnikKompresji");

                    // The combo's indexes follow the JakoscObrazu values, so the enum is cast to
                    // select an item.
                    quality.SelectedIndex = (int)JakoscObrazu.Limit;
                    // Limit turns the factor into a size from 1 to 5000, and the preset writes it
                    // after L.
                    Assert.Equal(new[] { 1m, 5000m }, new[] { factor.Minimum, factor.Maximum });
                    factor.Value = 300;
                    Assert.Equal("BRIVAVIK-Web-800L300", Label(form).Text);

                    quality.SelectedIndex = (int)JakoscObrazu.Niska;
                    // Back on a named quality, the range is 0 to 100 and the factor takes that
                    // quality's value, 50 for Niska.
                    Assert.Equal(new[] { 0m, 100m, 50m }, new[] { factor.Minimum, factor.Maximum, factor.Value });
                    Assert.Equal("BRIVAVIK-Web-800Q50", Label(form).Text);

                    // A factor of no named quality shows Inna.
                    factor.Value = 80;
                    Assert.Equal((int)JakoscObrazu.Inna, quality.SelectedIndex);
                    // Inna keeps the factor and writes it as Q80.
                    Assert.Equal("BRIVAVIK-Web-800Q80", Label(form).Text);
                });
            }
        }

        [Fact]
        public void TheSeparateFolderSubOptionsCountOnlyWithIt()
        {
            using (ConfiguratorRun run = new ConfiguratorRun())
            {
                ConfiguratorRun.Main(run.Resizer("Web-800"), form =>
                {
                    CheckBox separate = ConfiguratorRun.Find<CheckBox>(form, "_OsobnyKatalogDocelowy");
                    CheckBox own = ConfiguratorRun.Find<CheckBox>(form, "_KatalogAplikacji");
                    CheckBox tree = ConfiguratorRun.Find<CheckBox>(form, "_ZachowanieStruktur");

                    own.Checked = true;
                    // Without the separate folder, both sub-options are disabled and add nothing
                    // to the preset, even when checked.
                    Assert.False(own.Enabled || tree.Enabled);
                    Assert.Equal("BRIVAVIK-Web-800", Label(form).Text);

                    separate.Checked = true;
                    Assert.True(own.Enabled && tree.Enabled);
                    tree.Checked = true;
                    // With the separate folder on, C marks it and T marks the kept tree.
                    Assert.Equal("BRIVAVIK-Web-800CT", Label(form).Text);
                    // The own-folder box was checked before the separate folder counted, yet the
                    // label shows C. Unchecking and checking it again makes it count, and E
                    // replaces C.
                    own.Checked = false;
                    own.Checked = true;
                    Assert.Equal("BRIVAVIK-Web-800ET", Label(form).Text);
                });
            }
        }

        static string[] Names(string dir)
        {
            // File names only, in ordinal order, so the expected arrays depend neither on the file
            // system's order nor on the culture.
            return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Answers the form's file dialog, once it opens, with the file.</summary>
        static void Dialog(Form1 form, string field, string file)
        {
            // The dialog is a private field of Form1. Its FileName is set now, before the dialog
            // opens, so Accept has nothing to choose.
            FileDialog dialog = (FileDialog)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            dialog.FileName = file;
            Accept(() => { });
        }

        /// <summary>Once a dialog is open, calls choose and presses its OK button.</summary>
        static void Accept(Action choose)
        {
            // OnIdle defers this until the dialog's modal loop is waiting. Single requires exactly
            // one open form besides Form1.
            ConfiguratorRun.OnIdle(() =>
            {
                Form open = Application.OpenForms.Cast<Form>().Single(f => !(f is Form1));
                // OK is pressed in finally, so a failing choose still closes the dialog and the
                // click that opened it can return. A form without an AcceptButton is searched for
                // a button labelled OK.
                try { choose(); }
                finally { ((Button)open.AcceptButton ?? open.Controls.OfType<Button>().First(b => b.Text == "OK")).PerformClick(); }
            });
        }
    }
}
