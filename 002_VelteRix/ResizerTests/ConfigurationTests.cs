/*
 * Pins the preset syntax through Configuration's string constructor, ToString and GetRectangle,
 * using literal presets rather than files. Parsing is checked field by field and failures by the
 * message text of each number in Language. ToString is checked by reading its output back
 * unchanged. The GetRectangle cases use F050222, an opaque frame of width 5.
 */
using System;
using System.Drawing;
using Xunit;

namespace VelteRix
{
    /// <summary>
    /// The rules that the resizer's jobs rest on: the preset read from the file name, written
    /// back by ToString, and the output rectangle.
    /// </summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// A bare number means the longer edge, _ the shorter one, W the width and H the height;
        /// WxH is the box and _WxH the screen. With a single number, Rozmiar2 keeps 600.
        /// </summary>
        [Theory]
        [InlineData("800", MetodaSkalowania.DluzszaKrawedz, 800, 600)]
        [InlineData("_600", MetodaSkalowania.KrotszaKrawedz, 600, 600)]
        [InlineData("W640", MetodaSkalowania.Szerokosc, 640, 600)]
        [InlineData("H480", MetodaSkalowania.Wysokosc, 480, 600)]
        [InlineData("1024x768", MetodaSkalowania.RozmiarRamki, 1024, 768)]
        [InlineData("_1920x1080", MetodaSkalowania.RozmiarEkranu, 1920, 1080)]
        public void TheSizePartSelectsTheScalingMethod(string size, MetodaSkalowania method, int size1, int size2)
        {
            Configuration config = new Configuration("Web-" + size);

            Assert.Equal("Web", config.Nazwa);
            Assert.Equal(method, config.MetodaSkalowania);
            Assert.Equal(size1, config.Rozmiar1);
            Assert.Equal(size2, config.Rozmiar2);
        }

        [Fact]
        public void EveryOptionIsRead()
        {
            // Read as: Q80, a factor of no named quality, so Inna; then S, R and M; D with
            // position 3, size 5, transparency 2 and colour 4A0; F with width 05, transparency 3
            // and colour 88F; W with position 7; then C and T. Each colour digit times 17 gives a
            // channel, so 4A0 is 68, 170, 0.
            Configuration config = new Configuration("Web-_1920x1080Q80SRMD3524A0F05388FW7CT");

            Assert.Equal(80, config.WspolczynnikKompresji);
            Assert.Equal(JakoscObrazu.Inna, config.JakoscObrazu);
            Assert.False(config.Limit);
            Assert.True(config.PominiecieMniejszychObrazow && config.UwzglednieniePodkatalogow && config.KopiowanieMetadanych);
            Assert.True(config.DataWykonania);
            Assert.Equal(new[] { 3, 5, 2 }, new[] { config.PolozenieDaty, config.WielkoscCzcionki, config.PrzezroczystoscCzcionki });
            Assert.Equal(Color.FromArgb(68, 170, 0).ToArgb(), config.KolorCzcionki.ToArgb());
            Assert.True(config.Ramka);
            Assert.Equal(new[] { 5, 3 }, new[] { config.SzerokoscRamki, config.PrzezroczystoscRamki });
            Assert.Equal(Color.FromArgb(136, 136, 255).ToArgb(), config.KolorRamki.ToArgb());
            Assert.True(config.ZnakWodny);
            Assert.Equal(7, config.PolozenieZnaku);
            Assert.True(config.OsobnyKatalogDocelowy && config.ZachowanieStrukturyPodkatalogow);
            Assert.False(config.ZapisWKataloguAplikacji);

            // A limit, the program's folder, and the bare letters with their defaults.
            config = new Configuration("Web-800L300EDFW");

            // Bare D, F and W take their defaults: the date gets position 9, size 1 and
            // transparency 0; the frame gets width 15 and transparency 3; the watermark gets
            // position 5. E sets both the separate folder and the program's own folder.
            Assert.True(config.Limit);
            Assert.Equal(JakoscObrazu.Limit, config.JakoscObrazu);
            Assert.Equal(300, config.WspolczynnikKompresji);
            Assert.True(config.OsobnyKatalogDocelowy && config.ZapisWKataloguAplikacji);
            Assert.Equal(new[] { 9, 1, 0 }, new[] { config.PolozenieDaty, config.WielkoscCzcionki, config.PrzezroczystoscCzcionki });
            Assert.Equal(new[] { 15, 3, 5 }, new[] { config.SzerokoscRamki, config.PrzezroczystoscRamki, config.PolozenieZnaku });
            Assert.True(config.DataWykonania && config.Ramka && config.ZnakWodny);
        }

        [Theory]
        [InlineData("Web", 50)]
        [InlineData("Web-Q80", 50)]
        [InlineData("Web-80a", 50)]
        [InlineData("Web-5001", 50)]
        [InlineData("Web-800x", 50)]
        [InlineData("Web-800Q101", 51)]
        [InlineData("Web-800L0", 52)]
        [InlineData("Web-800D0900F00", 53)]
        [InlineData("Web-800D5", 54)]
        [InlineData("Web-800D590GGG", 55)]
        [InlineData("Web-800D59X", 56)]
        [InlineData("Web-800F1", 57)]
        [InlineData("Web-800F053GGG", 58)]
        [InlineData("Web-800W0", 60)]
        public void AWrongPresetThrowsItsMessage(string preset, int message)
        {
            // Each case breaks a different part of the preset and must throw exactly the text of
            // its number; the exception type is left open.
            Exception e = Assert.ThrowsAny<Exception>(() => new Configuration(preset));

            Assert.Equal(Language.GetText(message), e.Message);
        }

        [Theory]
        [InlineData("Web-800")]
        [InlineData("Web-_600Q50S")]
        [InlineData("Web-W640L300RM")]
        [InlineData("Web-H480D")]
        [InlineData("Web-800x600D3524A0F05388FW7CT")]
        [InlineData("Web-_1920x1080FW3E")]
        [InlineData("Web-800F1530D0")]
        public void ToStringIsReadBackByTheParser(string preset)
        {
            // The writer's letter order and digit widths must match the parser's, so these presets
            // come back character for character.
            Assert.Equal(preset, new Configuration(preset).ToString());
        }

        [Fact]
        public void ALimitLeftOverByCustomQualityBecomesQuality100()
        {
            // Switching a limit preset to Inna leaves 500 as the factor; written out and read
            // again, it becomes Q100.
            Configuration config = new Configuration("Web-800L500") { JakoscObrazu = JakoscObrazu.Inna };

            Assert.Equal("Web-800Q100", new Configuration(config.ToString()).ToString());
        }

        [Fact]
        public void ADashInTheNameIsWrittenAsUnderscore()
        {
            // A dash in the name would split the preset, so ToString writes it as an underscore,
            // and that form reads back.
            Configuration config = new Configuration { Nazwa = "My-Set" };

            Assert.Equal("My_Set-800", config.ToString());
            Assert.Equal("My_Set", new Configuration(config.ToString()).Nazwa);
        }

        /// <summary>
        /// Traced for 800F050222 on 4000x3000: the opaque frame takes 7 pixels a side, so the
        /// picture fits in 786. Then 786 x 0.75 = 589.5 rounds to 590, and 590 + 14 = 604. For the
        /// shorter edge, 600 - 14 = 586, 586 x 4/3 gives 781, and adding 14 gives 795. The
        /// transparent F053222 adds nothing.
        /// </summary>
        [Theory]
        [InlineData("800F050222", 4000, 3000, 0, 0, 800, 604)]
        [InlineData("_600F050222", 4000, 3000, 0, 0, 795, 600)]
        [InlineData("W800F050222", 3000, 4000, 0, 0, 800, 1062)]
        [InlineData("H600F050222", 4000, 3000, 0, 0, 795, 600)]
        [InlineData("800x600F050222", 4000, 2000, 193, 0, 800, 600)]
        [InlineData("_1920x1080F050222", 4000, 3000, 0, 0, 1435, 1080)]
        [InlineData("800F053222", 4000, 3000, 0, 0, 800, 600)]
        public void GetRectangleGivesTheOutputWithItsFrame(string preset, int srcWidth, int srcHeight, int x, int y, int width, int height)
        {
            Assert.Equal(new Rectangle(x, y, width, height), new Configuration("Web-" + preset).GetRectangle(srcWidth, srcHeight));
        }

        [Fact]
        public void GetRectangleIsNull_ForASkippedEnlargement_OrAFrameWithNoRoom()
        {
            // Under S, a 400x300 source below 800 gives null. Web-10 leaves 10 - 14, no room at
            // all, for the framed picture.
            Assert.Null(new Configuration("Web-800S").GetRectangle(400, 300));
            Assert.NotNull(new Configuration("Web-800S").GetRectangle(4000, 3000));
            Assert.Null(new Configuration("Web-10F050222").GetRectangle(4000, 3000));
        }
    }
}
