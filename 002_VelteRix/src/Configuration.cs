/*
 * Holds one set of image-resize settings and converts it to and from a compact text code: a name,
 * a dash, a size spec, then single-letter flags with optional digit groups. The string constructor
 * starts from the defaults of the parameterless one and cuts the size spec off at the first flag
 * letter. It then reads quality, date stamp, frame, watermark and plain flags in that order,
 * removing each parsed date or frame digit group so its hex colour letters are not taken for
 * flags. ToString writes the same code back and leaves out values equal to the defaults.
 * GetRectangle turns the settings and a source size into an output rectangle, or null when the
 * frame leaves no room or a smaller-image skip applies.
 */
using System;
using System.Globalization;
using System.Drawing;

namespace VelteRix
{
    public class Configuration
    {
        /// <summary>
        /// Sets the defaults that the code format treats as implied: a bare 'D' or 'F' stands for
        /// the date and frame values set here, and ToString leaves out watermark position 5 and
        /// quality Wysoka.
        /// </summary>
        public Configuration()
        {
            this.Nazwa = "Resizer";

            this.MetodaSkalowania = MetodaSkalowania.DluzszaKrawedz;
            // Assigning the preset also sets WspolczynnikKompresji to 90 and Limit to false
            // through the JakoscObrazu setter, so no separate compression default is needed.
            this.JakoscObrazu = JakoscObrazu.Wysoka;

            this.Rozmiar1 = 800;
            this.Rozmiar2 = 600;

            this.ZnakWodny = false;
            this.ObrazZnakuWodnego = null;

            this.DataWykonania = false;

            this.PolozenieDaty = 9;
            this.WielkoscCzcionki = 1;
            this.KolorCzcionki = Color.Yellow;
            this.PrzezroczystoscCzcionki = 0;

            this.Ramka = false;
            this.SzerokoscRamki = 15;
            this.KolorRamki = Color.FromArgb(0x22, 0x22, 0x22);
            this.PrzezroczystoscRamki = 3;

            this.PolozenieZnaku = 5;
        }

        /// <summary>
        /// Parses a code such as "Web-800x600Q75SR". "Web" becomes Nazwa, "800x600" selects
        /// RozmiarRamki with Rozmiar1 800 and Rozmiar2 600, and Q75 sets Limit false and
        /// compression 75 (preset Srednia). S and R set PominiecieMniejszychObrazow and
        /// UwzglednieniePodkatalogow. A malformed part throws an Exception whose message comes from
        /// Language.GetText, with a number tied to that part; 50 is used for the name and the size.
        /// </summary>
        public Configuration(string parameters)
            : this()
        {
            this.Nazwa = parameters.Split('-')[0];
            string size = string.Empty;
            string size2 = string.Empty;
            // The code must contain exactly one dash with something after it; ToString keeps this
            // true by turning dashes in Nazwa into underscores.
            if (parameters.Split('-').Length == 2 && parameters.Split('-')[1] != string.Empty)
            {
                parameters = parameters.Split('-')[1];
                // Every 'W' after the first character becomes 'Z'. A leading 'W' still marks a
                // width size, while the watermark flag that ToString writes as 'W' is read as 'Z'
                // below, e.g. "W640RW3" becomes "W640RZ3".
                parameters = parameters.Substring(0, 1) +
                    parameters.Substring(1)
                        .Replace('W', 'Z');
                // Cutting at each flag letter in turn, and finally at 'F', leaves only the text
                // before the first of them, which is the size spec. For "800x600Q75SR" the 'Q' cut
                // already gives "800x600", and the later cuts change nothing.
                string parameters2 =
                    parameters.Split('Q')[0];
                parameters2 =
                    parameters2.Split('L')[0];
                parameters2 =
                    parameters2.Split('M')[0];
                parameters2 =
                    parameters2.Split('R')[0];
                parameters2 =
                    parameters2.Split('C')[0];
                parameters2 =
                    parameters2.Split('E')[0];
                parameters2 =
                    parameters2.Split('T')[0];
                parameters2 =
                    parameters2.Split('S')[0];
                parameters2 =
                    parameters2.Split('D')[0];
                parameters2 =
                    parameters2.Split('Z')[0];
                string sizes =
                    parameters2.Split('F')[0];
                if (sizes != string.Empty)
                {
                    // '_' marks the shorter-edge methods: "_800" gives KrotszaKrawedz with 800,
                    // and "_1920x1080" gives RozmiarEkranu with 1920 and 1080. Without '_', a
                    // leading 'W' or 'H' picks width or height, an 'x' picks RozmiarRamki, and a
                    // bare number picks the longer edge.
                    if (sizes.Split('_').Length == 2)
                    {
                        size = sizes.Split('_')[1];
                        if (size.Split('x').Length == 2)
                        {
                            size2 = size.Split('x')[1];
                            size = size.Split('x')[0];
                            this.MetodaSkalowania = MetodaSkalowania.RozmiarEkranu;
                        }
                        else
                        {
                            this.MetodaSkalowania = MetodaSkalowania.KrotszaKrawedz;
                        }
                    }
                    else if (sizes.Split('W').Length == 2)
                    {
                        size = sizes.Split('W')[1];
                        this.MetodaSkalowania = MetodaSkalowania.Szerokosc;
                    }
                    else if (sizes.Split('H').Length == 2)
                    {
                        size = sizes.Split('H')[1];
                        this.MetodaSkalowania = MetodaSkalowania.Wysokosc;
                    }
                    else if (sizes.Split('x').Length == 2)
                    {
                        size = sizes.Split('x')[0];
                        size2 = sizes.Split('x')[1];
                        this.MetodaSkalowania = MetodaSkalowania.RozmiarRamki;
                    }
                    else
                    {
                        size = sizes;
                        this.MetodaSkalowania = MetodaSkalowania.DluzszaKrawedz;
                    }
                }
                else
                {
                    // An empty size spec, as in "Web-Q75", is rejected.
                    throw new Exception(Language.GetText(50));
                }
            }
            else
            {
                // Reached when there is no dash, more than one dash, or nothing after the dash.
                throw new Exception(Language.GetText(50));
            }
            try
            {
                // int.Parse fails on anything left beside the digits, e.g. "8a0", and that failure
                // is rethrown with message 50.
                this.Rozmiar1 = int.Parse(size);
            }
            catch
            {
                throw new Exception(Language.GetText(50));
            }
            // Sizes are limited to 1..5000. Rozmiar2 is read only for the two-number methods and
            // otherwise keeps the default 600.
            if (this.Rozmiar1 < 1 || this.Rozmiar1 > 5000)
            {
                throw new Exception(Language.GetText(50));
            }
            if (this.MetodaSkalowania == MetodaSkalowania.RozmiarRamki ||
                this.MetodaSkalowania == MetodaSkalowania.RozmiarEkranu)
            {
                try
                {
                    this.Rozmiar2 = int.Parse(size2);
                }
                catch
                {
                    throw new Exception(Language.GetText(50));
                }
                if (this.Rozmiar2 < 1 || this.Rozmiar2 > 5000)
                {
                    throw new Exception(Language.GetText(50));
                }
            }
            // Q wins over L when both are present. Limit is set before WspolczynnikKompresji
            // because that setter uses Limit to choose the matching JakoscObrazu; with neither
            // letter the default 90 (Wysoka) stays.
            if (parameters.Contains("Q"))
            {
                this.Limit = false;
                try
                {
                    // The value runs from after the first 'Q' to the next flag letter: "Q75SR"
                    // gives "75".
                    string quality = parameters.Split('Q')[1];
                    quality = quality.Split('M')[0];
                    quality = quality.Split('R')[0];
                    quality = quality.Split('C')[0];
                    quality = quality.Split('E')[0];
                    quality = quality.Split('T')[0];
                    quality = quality.Split('S')[0];
                    quality = quality.Split('D')[0];
                    quality = quality.Split('Z')[0];
                    quality = quality.Split('F')[0];
                    this.WspolczynnikKompresji =
                        int.Parse(quality);
                    // This bare throw only routes an out-of-range quality (allowed 0..100) into
                    // the catch below so it gets message 51.
                    if (this.WspolczynnikKompresji < 0 ||
                        this.WspolczynnikKompresji > 100)
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    throw new Exception(Language.GetText(51));
                }
            }
            else if (parameters.Contains("L"))
            {
                this.Limit = true;
                try
                {
                    string quality = parameters.Split('L')[1];
                    quality = quality.Split('M')[0];
                    quality = quality.Split('R')[0];
                    quality = quality.Split('C')[0];
                    quality = quality.Split('E')[0];
                    quality = quality.Split('T')[0];
                    quality = quality.Split('S')[0];
                    quality = quality.Split('D')[0];
                    quality = quality.Split('Z')[0];
                    quality = quality.Split('F')[0];
                    this.WspolczynnikKompresji =
                        int.Parse(quality);
                    // For L the value is a limit in 1..5000 rather than a percentage; out-of-range
                    // values and parse failures both give message 52.
                    if (this.WspolczynnikKompresji < 1 ||
                        this.WspolczynnikKompresji > 5000)
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    throw new Exception(Language.GetText(52));
                }
            }
            int i;
            // With the date stamp off, a 'D' can only be one of the frame's colour digits, as in
            // "F153DDD"; that one is not the date flag.
            int f = parameters.IndexOf('F'), d = parameters.IndexOf('D');
            if (parameters.Contains("D") &&
                !(f >= 0 && d > f + 3 && d < f + 7 &&
                  char.IsDigit(parameters[f + 1]) && char.IsDigit(parameters[f + 3])))
            {
                this.DataWykonania = true;
                i = parameters.IndexOf('D') + 1;
                // Example: "D912FF0" gives position 9, font size 1, transparency 2 and colour
                // (255,255,0). A bare "D" not followed by a digit keeps the constructor defaults.
                if (parameters.Length > i &&
                    parameters[i] >= '0' && parameters[i] <= '9')
                {
                    try
                    {
                        // Subtracting '0' turns the digit character into its value. Position must
                        // be 1..9, and the checks below allow font size 1..9 and transparency
                        // 0..9.
                        this.PolozenieDaty =
                            parameters[i] - '0';
                        if (this.PolozenieDaty < 1 ||
                            this.PolozenieDaty > 9)
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        throw new Exception(Language.GetText(53));
                    }
                    try
                    {
                        // If the group is cut short, e.g. "D9" at the end, indexing past the end
                        // of the string throws IndexOutOfRangeException, which the catch turns
                        // into message 54.
                        this.WielkoscCzcionki =
                            parameters[i + 1] - '0';
                        if (this.WielkoscCzcionki < 1 ||
                            this.WielkoscCzcionki > 9)
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        throw new Exception(Language.GetText(54));
                    }
                    try
                    {
                        this.PrzezroczystoscCzcionki =
                            parameters[i + 2] - '0';
                        if (this.PrzezroczystoscCzcionki < 0 ||
                            this.PrzezroczystoscCzcionki > 9)
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        throw new Exception(Language.GetText(56));
                    }
                    try
                    {
                        // Each hex digit is multiplied by 0x11 to fill both nibbles of a channel:
                        // 'F' gives 255, '8' gives 136 and '0' gives 0.
                        this.KolorCzcionki =
                            Color.FromArgb(
                                int.Parse(
                                    parameters.Substring(i + 3, 1),
                                    NumberStyles.HexNumber) * 0x11,
                                int.Parse(
                                    parameters.Substring(i + 4, 1),
                                    NumberStyles.HexNumber) * 0x11,
                                int.Parse(
                                    parameters.Substring(i + 5, 1),
                                    NumberStyles.HexNumber) * 0x11
                            );
                        // Removes the 'D' at i - 1 and its six characters, so hex letters such as
                        // 'C', 'E' or 'F' in the colour are not later read as the frame, folder or
                        // other flags.
                        parameters =
                            parameters.Remove(i - 1, 7);
                    }
                    catch
                    {
                        throw new Exception(Language.GetText(55));
                    }
                }
            }
            else
            {
                this.DataWykonania = false;
            }
            // Example: "F153DDD" gives frame width 15, transparency 3 and colour (221,221,221). A
            // bare "F" keeps width 15, transparency 3 and colour 0x222222.
            if (parameters.Contains("F"))
            {
                this.Ramka = true;
                i = parameters.IndexOf('F') + 1;
                if (parameters.Length > i &&
                    parameters[i] >= '0' && parameters[i] <= '9')
                {
                    try
                    {
                        // The width text is cut at the next flag letter and its first two
                        // characters are parsed, so the width must have two digits. "F05" gives 5,
                        // while "F5" alone fails in Substring and gives message 57.
                        string width =
                            parameters.Split('F')[1];
                        width = width.Split('M')[0];
                        width = width.Split('R')[0];
                        width = width.Split('C')[0];
                        width = width.Split('E')[0];
                        width = width.Split('T')[0];
                        width = width.Split('S')[0];
                        width = width.Split('D')[0];
                        width = width.Split('Z')[0];
                        width = width.Split('Q')[0];
                        width = width.Split('L')[0];
                        this.SzerokoscRamki =
                            int.Parse(width.Substring(0, 2));
                        if (this.SzerokoscRamki < 1 ||
                            this.SzerokoscRamki > 99)
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        throw new Exception(Language.GetText(57));
                    }
                    // i now points at the transparency digit just after the two width digits. If
                    // there is none, as in "F15", only the width is taken and the default
                    // transparency and colour stay.
                    i = parameters.IndexOf('F') + 3;
                    if (parameters.Length > i &&
                        parameters[i] >= '0' && parameters[i] <= '9')
                    {
                        try
                        {
                            this.PrzezroczystoscRamki =
                                parameters[i] - '0';
                        }
                        catch
                        {
                            throw new Exception(Language.GetText(59));
                        }
                        try
                        {
                            this.KolorRamki =
                                Color.FromArgb(
                                    int.Parse(
                                        parameters.Substring(i + 1, 1),
                                        NumberStyles.HexNumber) * 0x11,
                                    int.Parse(
                                        parameters.Substring(i + 2, 1),
                                        NumberStyles.HexNumber) * 0x11,
                                    int.Parse(
                                        parameters.Substring(i + 3, 1),
                                        NumberStyles.HexNumber) * 0x11
                                );
                            // i - 3 is the index of 'F'. Removing seven characters drops the flag
                            // with its width, transparency and colour digits, so their letters are
                            // not read as flags below.
                            parameters =
                                parameters.Remove(i - 3, 7);
                        }
                        catch
                        {
                            throw new Exception(Language.GetText(58));
                        }
                    }
                }
            }
            else
            {
                this.Ramka = false;
            }
            // The watermark flag arrives here as 'Z' because of the 'W' replacement at the start.
            // An optional digit 1..9 sets its position ("Z3" gives 3); '0' fails with message 60,
            // and without a digit 5 stays.
            if (parameters.Contains("Z"))
            {
                this.ZnakWodny = true;
                i = parameters.IndexOf('Z') + 1;
                if (parameters.Length > i &&
                    parameters[i] >= '0' && parameters[i] <= '9')
                {
                    try
                    {
                        this.PolozenieZnaku =
                            parameters[i] - '0';
                        if (this.PolozenieZnaku < 1 ||
                            this.PolozenieZnaku > 9)
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        throw new Exception(Language.GetText(60));
                    }
                }
            }
            else
            {
                this.ZnakWodny = false;
            }
            // These flags are tested on the string left after the date and frame groups were
            // removed. E alone also turns on OsobnyKatalogDocelowy.
            this.KopiowanieMetadanych =
                parameters.Contains("M");
            this.UwzglednieniePodkatalogow =
                parameters.Contains("R");
            this.OsobnyKatalogDocelowy =
                parameters.Contains("C") |
                parameters.Contains("E");
            this.ZapisWKataloguAplikacji =
                parameters.Contains("E");
            this.ZachowanieStrukturyPodkatalogow =
                parameters.Contains("T");
            this.PominiecieMniejszychObrazow =
                parameters.Contains("S");
        }

        public Configuration(string parameters, int srcWidth, int srcHeight) : this(parameters)
        {
        }

        public string Nazwa { get; set; }

        public MetodaSkalowania MetodaSkalowania { get; set; }

        /// <summary>
        /// Rozmiar1 is the main target size compared against source pixel sizes. Rozmiar2 is used
        /// only by RozmiarRamki and RozmiarEkranu, and _GetRectangle may swap the two for
        /// RozmiarRamki.
        /// </summary>
        public int Rozmiar1 { get; set; }
        public int Rozmiar2 { get; set; }

        private JakoscObrazu _JakoscObrazu;
        /// <summary>
        /// Setting a preset writes WspolczynnikKompresji's backing field directly, so that setter's
        /// reverse mapping does not run, and sets Limit to match. Only the Limit preset sets Limit
        /// to true.
        /// </summary>
        public JakoscObrazu JakoscObrazu
        {
            get
            {
                return this._JakoscObrazu;
            }
            set
            {
                this._JakoscObrazu = value;
                switch (this._JakoscObrazu)
                {
                    case VelteRix.JakoscObrazu.Najlepsza:
                        this._WspolczynnikKompresji = 100;
                        this.Limit = false;
                        break;
                    case VelteRix.JakoscObrazu.Wysoka:
                        this._WspolczynnikKompresji = 90;
                        this.Limit = false;
                        break;
                    case VelteRix.JakoscObrazu.Srednia:
                        this._WspolczynnikKompresji = 75;
                        this.Limit = false;
                        break;
                    case VelteRix.JakoscObrazu.Niska:
                        this._WspolczynnikKompresji = 50;
                        this.Limit = false;
                        break;
                    case VelteRix.JakoscObrazu.Inna:
                        // A value above 100 can only be a size limit, so switching to custom
                        // quality falls back to 100.
                        if (this._WspolczynnikKompresji > 100)
                        {
                            this._WspolczynnikKompresji = 100;
                        }
                        this.Limit = false;
                        break;
                    case VelteRix.JakoscObrazu.Limit:
                        // Switching to Limit raises a value below 1, such as a quality of 0, to 1,
                        // the lowest limit the parser accepts.
                        if (this._WspolczynnikKompresji < 1)
                        {
                            this._WspolczynnikKompresji = 1;
                        }
                        this.Limit = true;
                        break;
                }
            }
        }

        private int _WspolczynnikKompresji;
        /// <summary>
        /// When Limit is false, setting the value picks the matching preset: 90 gives Wysoka and 80
        /// gives Inna. When Limit is true, any value gives the Limit preset, so Limit must be set
        /// first, as the string constructor does.
        /// </summary>
        public int WspolczynnikKompresji
        {
            get
            {
                return this._WspolczynnikKompresji;
            }
            set
            {
                this._WspolczynnikKompresji = value;
                if (!this.Limit)
                {
                    switch (this._WspolczynnikKompresji)
                    {
                        case 100:
                            this._JakoscObrazu = VelteRix.JakoscObrazu.Najlepsza;
                            break;
                        case 90:
                            this._JakoscObrazu = VelteRix.JakoscObrazu.Wysoka;
                            break;
                        case 75:
                            this._JakoscObrazu = VelteRix.JakoscObrazu.Srednia;
                            break;
                        case 50:
                            this._JakoscObrazu = VelteRix.JakoscObrazu.Niska;
                            break;
                        default:
                            this._JakoscObrazu = VelteRix.JakoscObrazu.Inna;
                            break;
                    }
                }
                else
                {
                    this._JakoscObrazu = VelteRix.JakoscObrazu.Limit;
                }
            }
        }
        /// <summary>
        /// True means WspolczynnikKompresji is a limit value, written with L in the code, rather
        /// than a quality percentage written with Q.
        /// </summary>
        public bool Limit { get; set; }

        public bool KopiowanieMetadanych { get; set; }

        public bool UwzglednieniePodkatalogow { get; set; }

        public bool OsobnyKatalogDocelowy { get; set; }
        public bool ZapisWKataloguAplikacji { get; set; }

        public bool ZachowanieStrukturyPodkatalogow { get; set; }

        public bool PominiecieMniejszychObrazow { get; set; }

        public bool ZnakWodny { get; set; }
        private Bitmap _ObrazZnakuWodnego;
        /// <summary>
        /// Setting null also turns ZnakWodny off. An object initializer that sets ZnakWodny before
        /// the image, as ToBase does, therefore ends with the watermark off when no image is given.
        /// </summary>
        public Bitmap ObrazZnakuWodnego
        {
            get
            {
                return this._ObrazZnakuWodnego;
            }
            set
            {
                this._ObrazZnakuWodnego = value;
                if (value == null)
                {
                    this.ZnakWodny = false;
                }
            }
        }

        /// <summary>
        /// Date stamp settings as the parser checks them: position 1..9, font size 1..9,
        /// transparency digit 0..9. The colour keeps full channels but is written back as one hex
        /// digit per channel.
        /// </summary>
        public int PolozenieDaty { get; set; }
        public int WielkoscCzcionki { get; set; }
        public Color KolorCzcionki { get; set; }
        public int PrzezroczystoscCzcionki { get; set; }

        /// <summary>
        /// Frame settings: width 1..99 and transparency digit 0..9. Transparency 0 is the only case
        /// in which GetRectangle adds the frame's size around the scaled image.
        /// </summary>
        public bool Ramka { get; set; }
        public int SzerokoscRamki { get; set; }
        public Color KolorRamki { get; set; }
        public int PrzezroczystoscRamki { get; set; }

        /// <summary>
        /// Watermark position 1..9, default 5.
        /// </summary>
        public int PolozenieZnaku { get; set; }

        public bool DataWykonania { get; set; }

        /// <summary>
        /// Computes the scaled image size without the frame, plus a crop offset for RozmiarRamki.
        /// Returns null when the frame leaves no room or when a would-be enlargement is to be
        /// skipped.
        /// </summary>
        private Rectangle? _GetRectangle(int srcWidth, int srcHeight)
        {
            Rectangle newRect = new Rectangle();
            int width = 0;
            int height = 0;
            int frameSize = 0;
            // A frame with transparency 0 takes room outside the image, reserving (SzerokoscRamki
            // + 2) * 2 pixels on each axis. For width 15 that is 34, so an 800 target leaves 766
            // for the picture and GetRectangle adds the 34 back.
            if (this.Ramka && this.PrzezroczystoscRamki == 0)
            {
                frameSize = (this.SzerokoscRamki + 2) * 2;
            }
            switch (this.MetodaSkalowania)
            {
                case MetodaSkalowania.DluzszaKrawedz:
                    // Square sources take the else branch and are sized by height, which gives the
                    // same result.
                    if (srcWidth > srcHeight)
                    {
                        width = this.Rozmiar1 - frameSize;
                        if (width <= 0)
                        {
                            return null;
                        }
                        // Adding 0.5 before the cast rounds to nearest: 766 * 3000 / 4000 = 574.5
                        // becomes 575. A very thin image can round to 0, which is raised to 1.
                        height = (int)(
                            (float)width * srcHeight / srcWidth
                            + 0.5f);
                        if (height == 0)
                        {
                            height = 1;
                        }
                    }
                    else
                    {
                        height = this.Rozmiar1 - frameSize;
                        if (height <= 0)
                        {
                            return null;
                        }
                        width = (int)(
                            (float)height * srcWidth / srcHeight
                            + 0.5f);
                        if (width == 0)
                        {
                            width = 1;
                        }
                    }
                    newRect = new Rectangle(0, 0, width, height);
                    break;

                case MetodaSkalowania.KrotszaKrawedz:
                    // The smaller side gets the target: a 3000x4000 portrait with target 600 and
                    // no frame gets width 600 and height 800.
                    if (srcWidth < srcHeight)
                    {
                        width = this.Rozmiar1 - frameSize;
                        if (width <= 0)
                        {
                            return null;
                        }
                        height = (int)(
                            (float)width * srcHeight / srcWidth
                            + 0.5f);
                        if (height == 0)
                        {
                            height = 1;
                        }
                    }
                    else
                    {
                        height = this.Rozmiar1 - frameSize;
                        if (height <= 0)
                        {
                            return null;
                        }
                        width = (int)(
                            (float)height * srcWidth / srcHeight
                            + 0.5f);
                        if (width == 0)
                        {
                            width = 1;
                        }
                    }
                    newRect = new Rectangle(0, 0, width, height);
                    break;

                case MetodaSkalowania.Szerokosc:
                    width = this.Rozmiar1 - frameSize;
                    if (width <= 0)
                    {
                        return null;
                    }
                    height = (int)(
                        (float)width * srcHeight / srcWidth
                        + 0.5f);
                    if (height == 0)
                    {
                        height = 1;
                    }
                    newRect = new Rectangle(0, 0, width, height);
                    break;

                case MetodaSkalowania.Wysokosc:
                    height = this.Rozmiar1 - frameSize;
                    if (height <= 0)
                    {
                        return null;
                    }
                    width = (int)(
                        (float)height * srcWidth / srcHeight
                        + 0.5f);
                    if (width == 0)
                    {
                        width = 1;
                    }
                    newRect = new Rectangle(0, 0, width, height);
                    break;

                case MetodaSkalowania.RozmiarRamki:
                    // Orders the pair so Rozmiar1 is the larger. This changes the object's own
                    // properties, so a later ToString prints the sizes in that order.
                    if (this.Rozmiar1 < this.Rozmiar2)
                    {
                        int swap = this.Rozmiar1;
                        this.Rozmiar1 = this.Rozmiar2;
                        this.Rozmiar2 = swap;
                    }
                    // Landscape sources get the larger size as width and all others get it as
                    // height, so an 800x600 box becomes 600x800 for a portrait source.
                    if (srcWidth > srcHeight)
                    {
                        width = this.Rozmiar1 - frameSize;
                        height = this.Rozmiar2 - frameSize;
                        if (width <= 0)
                        {
                            return null;
                        }
                        if (height <= 0)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        width = this.Rozmiar2 - frameSize;
                        height = this.Rozmiar1 - frameSize;
                        if (width <= 0)
                        {
                            return null;
                        }
                        if (height <= 0)
                        {
                            return null;
                        }
                    }
                    // The box is filled and the overflow cropped evenly; w is the width the source
                    // would have at the box height. For box 800x600 and source 4000x2000, w = 1200
                    // > 800, giving (200, 0, 800, 600), where 200 is half the overflow in scaled
                    // pixels. Otherwise h is the matching height and the offset goes to Top.
                    int w = (int)(
                            (float)height * srcWidth /
                            srcHeight + 0.5f);
                    if (w > width)
                    {
                        newRect = new Rectangle(
                            (w - width) / 2, 0, width, height);
                    }
                    else
                    {
                        int h = (int)(
                            (float)width * srcHeight /
                            srcWidth + 0.5f);
                        newRect = new Rectangle(
                            0, (h - height) / 2, width, height);
                    }
                    break;

                case MetodaSkalowania.RozmiarEkranu:
                    // Fits inside Rozmiar1 by Rozmiar2 without swapping or cropping, trying the
                    // full width first and sizing by height if the result plus frame is too tall.
                    // For box 1920x1080 and source 3000x4000, width 1920 gives height 2560, so
                    // height becomes 1080 and width 810.
                    width = this.Rozmiar1 - frameSize;
                    if (width <= 0)
                    {
                        return null;
                    }
                    height = (int)(
                        (float)width * srcHeight / srcWidth
                        + 0.5f);
                    if (height == 0)
                    {
                        height = 1;
                    }
                    if (height + frameSize > this.Rozmiar2)
                    {
                        height = this.Rozmiar2 - frameSize;
                        if (height <= 0)
                        {
                            return null;
                        }
                        width = (int)(
                            (float)height * srcWidth / srcHeight
                            + 0.5f);
                        if (width == 0)
                        {
                            width = 1;
                        }
                    }
                    newRect = new Rectangle(0, 0, width, height);
                    break;
            }
            // Returns null when either side of the result, before the frame is added, is larger
            // than the source, so images are not enlarged. For RozmiarRamki this compares the box,
            // not the scaled image.
            if (this.PominiecieMniejszychObrazow)
            {
                if (width > srcWidth || height > srcHeight)
                {
                    return null;
                }
            }
            return newRect;
        }

        /// <summary>
        /// Adds the reserved frame room back to the size from _GetRectangle and keeps its offset,
        /// so 766x575 with width 15 becomes 800x609. Frames with a nonzero transparency add
        /// nothing.
        /// </summary>
        public Rectangle? GetRectangle(int srcWidth, int srcHeight)
        {
            var clientRectangle = this._GetRectangle(srcWidth, srcHeight);
            if (clientRectangle.HasValue && this.Ramka && this.PrzezroczystoscRamki == 0)
            {
                clientRectangle =
                    new Rectangle(
                        clientRectangle.Value.Left,
                        clientRectangle.Value.Top,
                        clientRectangle.Value.Width + (this.SzerokoscRamki + 2) * 2,
                        clientRectangle.Value.Height + (this.SzerokoscRamki + 2) * 2
                    );
            }

            return clientRectangle;
        }

        /// <summary>
        /// Writes the code the string constructor reads: the name with dashes turned into
        /// underscores, a dash, the size spec, then Q or L, S, R, M, D, F, W, C or E, and T. The
        /// defaults give "Resizer-800".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder o = new System.Text.StringBuilder();
            o.Append(
                this.Nazwa.Replace('-', '_'));
            o.Append('-');
            // Each method has its own form so the parser can tell them apart: "_" for shorter
            // edge, "x" between two sizes, "W" or "H" for one side, and a plain number for longer
            // edge.
            switch (this.MetodaSkalowania)
            {
                case MetodaSkalowania.DluzszaKrawedz:
                    o.Append(string.Format("{0}", this.Rozmiar1));
                    break;

                case MetodaSkalowania.KrotszaKrawedz:
                    o.Append(string.Format("_{0}", this.Rozmiar1));
                    break;

                case MetodaSkalowania.RozmiarRamki:
                    o.Append(string.Format(
                        "{0}x{1}", this.Rozmiar1, this.Rozmiar2));
                    break;

                case MetodaSkalowania.RozmiarEkranu:
                    o.Append(string.Format(
                        "_{0}x{1}", this.Rozmiar1, this.Rozmiar2));
                    break;

                case MetodaSkalowania.Szerokosc:
                    o.Append(string.Format("W{0}", this.Rozmiar1));
                    break;

                case MetodaSkalowania.Wysokosc:
                    o.Append(string.Format("H{0}", this.Rozmiar1));
                    break;

                default:
                    break;
            }
            // Wysoka (90) is the parser's default and is left out. A limit of 300 is written
            // "L300" and a quality of 75 "Q75".
            if (this.JakoscObrazu != VelteRix.JakoscObrazu.Wysoka)
            {
                o.Append(string.Format(
                    this.Limit ? "L{0}" : "Q{0}",
                    this.WspolczynnikKompresji));
            }
            if (this.PominiecieMniejszychObrazow)
            {
                o.Append("S");
            }
            if (this.UwzglednieniePodkatalogow)
            {
                o.Append("R");
            }
            if (this.KopiowanieMetadanych)
            {
                o.Append("M");
            }
            // The date group goes before the frame group, so a real date 'D' precedes 'F' and is
            // not mistaken for a frame colour digit when the code is parsed.
            if (this.DataWykonania)
            {
                o.Append("D");
                // The six-character group is left out when every value equals the constructor
                // default, since a bare "D" restores them.
                if (this.WielkoscCzcionki == 1 &&
                    this.KolorCzcionki.R == 0xFF &&
                    this.KolorCzcionki.G == 0xFF &&
                    this.KolorCzcionki.B == 0x00 &&
                    this.PrzezroczystoscCzcionki == 0 &&
                    this.PolozenieDaty == 9)
                {
                    // Do nothing.
                }
                else
                {
                    o.Append(this.PolozenieDaty.ToString());
                    o.Append(this.WielkoscCzcionki.ToString());
                    o.Append(this.PrzezroczystoscCzcionki.ToString());
                    // Dividing by 0x11 gives one hex digit per channel: 0x22 gives "2". A channel
                    // that is not a multiple of 0x11, such as 0x2A, is truncated to the same "2".
                    o.Append((this.KolorCzcionki.R / 0x11).ToString("X"));
                    o.Append((this.KolorCzcionki.G / 0x11).ToString("X"));
                    o.Append((this.KolorCzcionki.B / 0x11).ToString("X"));
                }
            }
            if (this.Ramka)
            {
                o.Append("F");
                if (this.SzerokoscRamki == 15 &&
                    this.KolorRamki.R == 0x22 &&
                    this.KolorRamki.G == 0x22 &&
                    this.KolorRamki.B == 0x22 &&
                    this.PrzezroczystoscRamki == 3)
                {
                    // Do nothing.
                }
                else
                {
                    // Two digits are needed because the parser reads the width with Substring(0,
                    // 2), so width 5 is written "05".
                    o.Append(this.SzerokoscRamki.ToString("D2"));
                    o.Append(this.PrzezroczystoscRamki.ToString());
                    o.Append((this.KolorRamki.R / 0x11).ToString("X"));
                    o.Append((this.KolorRamki.G / 0x11).ToString("X"));
                    o.Append((this.KolorRamki.B / 0x11).ToString("X"));
                }
            }
            if (this.ZnakWodny)
            {
                // Written as 'W' and read back as 'Z' after the parser's replacement; position 5
                // is the default and is left out.
                o.Append("W");
                if (this.PolozenieZnaku != 5)
                {
                    o.Append(this.PolozenieZnaku.ToString());
                }
            }
            if (this.OsobnyKatalogDocelowy)
            {
                // E implies the separate folder on parsing, so only one letter is written.
                o.Append(this.ZapisWKataloguAplikacji ? "E" : "C");
            }
            if (this.ZachowanieStrukturyPodkatalogow)
            {
                o.Append("T");
            }
            return o.ToString();
        }

        /// <summary>
        /// Returns a new configuration with a fixed 477 by 264 RozmiarRamki box and the default
        /// name, quality and flags, copying only the frame, date stamp and watermark settings.
        /// </summary>
        public Configuration ToBase()
        {
            return new Configuration
            {
                MetodaSkalowania = MetodaSkalowania.RozmiarRamki,
                Rozmiar1 = 477,
                Rozmiar2 = 264,
                Ramka = this.Ramka,
                SzerokoscRamki = this.SzerokoscRamki,
                KolorRamki = this.KolorRamki,
                PrzezroczystoscRamki = this.PrzezroczystoscRamki,
                DataWykonania = this.DataWykonania,
                WielkoscCzcionki = this.WielkoscCzcionki,
                KolorCzcionki = this.KolorCzcionki,
                PrzezroczystoscCzcionki = this.PrzezroczystoscCzcionki,
                PolozenieDaty = this.PolozenieDaty,
                ZnakWodny = this.ZnakWodny,
                PolozenieZnaku = this.PolozenieZnaku,
                ObrazZnakuWodnego = this.ObrazZnakuWodnego
            };
        }
    }
}
