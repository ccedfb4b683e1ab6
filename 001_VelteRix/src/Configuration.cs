/*
 * Parses a compact option string into resize, quality, date-stamp, frame, watermark and folder
 * settings, and writes the same settings back out as such a string. The string is the name, a '-',
 * a size token such as "800", "_800", "W800", "H600", "800x600" or "_1024x768", then option
 * letters; ToString omits values equal to the defaults set by the parameterless constructor, and
 * parsing starts from those defaults, so they round-trip. GetRectangle then turns the settings
 * plus a source size into target dimensions. The quality preset and the compression factor share
 * two backing fields that each setter keeps in step, which makes assignment order matter.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;

namespace VelteRix
{
    public class Configuration
    {
        /// <summary>
        /// Backing fields for JakoscObrazu and WspolczynnikKompresji; each property's setter also
        /// rewrites the other's field directly, which avoids the two setters calling each other.
        /// </summary>
        private JakoscObrazu _JakoscObrazu;
        private int _WspolczynnikKompresji;
        private Bitmap _ObrazZnakuWodnego;

        /// <summary>
        /// These defaults are the same values ToString treats as "unchanged" and leaves out, so a
        /// string that omits a block restores exactly these values.
        /// </summary>
        public Configuration()
        {
            Nazwa = "Resizer";
            MetodaSkalowania = MetodaSkalowania.DluzszaKrawedz;
            // Going through the setter also sets the compression factor to 90 and Limit to false.
            JakoscObrazu = JakoscObrazu.Wysoka;
            Rozmiar1 = 800;
            Rozmiar2 = 600;
            ZnakWodny = false;
            ObrazZnakuWodnego = null;
            DataWykonania = false;
            PolozenieDaty = 9;
            WielkoscCzcionki = 1;
            KolorCzcionki = Color.Yellow;
            PrzezroczystoscCzcionki = 0;
            Ramka = false;
            SzerokoscRamki = 15;
            KolorRamki = Color.FromArgb(0x22, 0x22, 0x22);
            PrzezroczystoscRamki = 3;
            PolozenieZnaku = 5;
        }

        /// <summary>
        /// Any malformed part throws an Exception carrying the localized text for keys 50 to 60,
        /// depending on which part failed.
        /// </summary>
        public Configuration(string parameters)
            : this()
        {
            Nazwa = parameters.Split('-')[0];

            string dlugoscDluzszejKrawedzi = string.Empty;
            string dlugoscKrotszejKrawedzi = string.Empty;

            // Requires exactly one '-', so a name containing '-' is rejected; ToString replaces
            // such dashes with '_' for this reason.
            if (parameters.Split('-').Length == 2 && parameters.Split('-')[1] != string.Empty)
            {
                parameters = parameters.Split('-')[1];
                // The first character is kept so a leading 'W' (width mode) survives, while any
                // later 'W' (the watermark flag ToString writes) becomes 'Z' and cannot be
                // confused with the size token.
                parameters = parameters.Substring(0, 1) + parameters.Substring(1).Replace('W', 'Z');
                // Keeps everything before the first option letter; '_', 'x', 'W' and 'H' are not
                // in the list, so they stay in the size token. Example: "_1024x768Q80S" gives
                // "_1024x768".
                string size = parameters.Split('Q')[0].Split('L')[0].Split('M')[0].Split('R')[0].Split('C')[0]
                    .Split('E')[0].Split('T')[0].Split('S')[0].Split('D')[0].Split('Z')[0].Split('F')[0];

                if (size != string.Empty)
                {
                    // A leading '_' selects the shorter edge, or the screen-fit mode when followed
                    // by "AxB"; "_1024x768" gives Rozmiar1 1024, Rozmiar2 768.
                    if (size.Split('_').Length == 2)
                    {
                        dlugoscDluzszejKrawedzi = size.Split('_')[1];

                        if (dlugoscDluzszejKrawedzi.Split('x').Length == 2)
                        {
                            dlugoscKrotszejKrawedzi = dlugoscDluzszejKrawedzi.Split('x')[1];
                            dlugoscDluzszejKrawedzi = dlugoscDluzszejKrawedzi.Split('x')[0];
                            MetodaSkalowania = MetodaSkalowania.RozmiarEkranu;
                        }
                        else MetodaSkalowania = MetodaSkalowania.KrotszaKrawedz;
                    }
                    else if (size.Split('W').Length == 2)
                    {
                        dlugoscDluzszejKrawedzi = size.Split('W')[1];
                        MetodaSkalowania = MetodaSkalowania.Szerokosc;
                    }
                    else if (size.Split('H').Length == 2)
                    {
                        dlugoscDluzszejKrawedzi = size.Split('H')[1];
                        MetodaSkalowania = MetodaSkalowania.Wysokosc;
                    }
                    else if (size.Split('x').Length == 2)
                    {
                        // A plain "AxB" without '_' means a frame-size box; the order is
                        // normalised later in _GetRectangle.
                        dlugoscDluzszejKrawedzi = size.Split('x')[0];
                        dlugoscKrotszejKrawedzi = size.Split('x')[1];
                        MetodaSkalowania = MetodaSkalowania.RozmiarRamki;
                    }
                    else
                    {
                        // A bare number is the default mode, applied to the longer edge.
                        dlugoscDluzszejKrawedzi = size;
                        MetodaSkalowania = MetodaSkalowania.DluzszaKrawedz;
                    }
                }
                else throw new Exception(Language.GetText(50));
            }
            else throw new Exception(Language.GetText(50));

            // The first size always has to parse and lie in 1..5000, whatever the mode.
            try { Rozmiar1 = int.Parse(dlugoscDluzszejKrawedzi); }
            catch { throw new Exception(Language.GetText(50)); }
            if (Rozmiar1 < 1 || Rozmiar1 > 5000) throw new Exception(Language.GetText(50));

            // The second size is read only for the two box modes; the other modes keep the default
            // of 600.
            if (MetodaSkalowania == MetodaSkalowania.RozmiarRamki || MetodaSkalowania == MetodaSkalowania.RozmiarEkranu)
            {
                try { Rozmiar2 = int.Parse(dlugoscKrotszejKrawedzi); }
                catch { throw new Exception(Language.GetText(50)); }
                if (Rozmiar2 < 1 || Rozmiar2 > 5000)
                    throw new Exception(Language.GetText(50));
            }

            // Limit is set before the factor because the factor's setter reads Limit to pick the
            // preset. For example, "Q75" gives Srednia and "Q80" gives Inna.
            if (parameters.Contains('Q'))
            {
                Limit = false;
                try
                {
                    // The digits run from the first 'Q' up to the next option letter.
                    WspolczynnikKompresji = int.Parse(parameters.Split('Q')[1].Split('M')[0].Split('R')[0].Split('C')[0]
                        .Split('E')[0].Split('T')[0].Split('S')[0].Split('D')[0].Split('Z')[0].Split('F')[0]);

                    if (WspolczynnikKompresji < 0 || WspolczynnikKompresji > 100)
                        throw new Exception();
                }
                catch { throw new Exception(Language.GetText(51)); }
            }
            else if (parameters.Contains('L'))
            {
                // With Limit true, the setter files the value under the Limit preset; the accepted
                // range is 1..5000 instead of 0..100.
                Limit = true;
                try
                {
                    WspolczynnikKompresji = int.Parse(parameters.Split('L')[1].Split('M')[0].Split('R')[0].Split('C')[0]
                        .Split('E')[0].Split('T')[0].Split('S')[0].Split('D')[0].Split('Z')[0].Split('F')[0]);

                    if (WspolczynnikKompresji < 1 || WspolczynnikKompresji > 5000)
                        throw new Exception();
                }
                catch { throw new Exception(Language.GetText(52)); }
            }

            // With the date stamp off, a 'D' can only be one of the frame's colour digits, as in
            // "F153DDD"; that one is not the date flag.
            int f = parameters.IndexOf('F'), d = parameters.IndexOf('D');
            if (parameters.Contains('D') && !(f >= 0 && d > f + 3 && d < f + 7 && char.IsDigit(parameters[f + 1]) && char.IsDigit(parameters[f + 3])))
            {
                DataWykonania = true;

                int i;

                // A 'D' that is not followed by a digit turns the stamp on and keeps the defaults:
                // position 9, size 1, transparency 0 and yellow.
                i = parameters.IndexOf('D') + 1;
                if (parameters.Length > i && parameters[i] >= '0' && parameters[i] <= '9')
                {
                    try
                    {
                        PolozenieDaty = parameters[i] - '0';
                        if (PolozenieDaty < 1 || PolozenieDaty > 9)
                            throw new Exception();
                    }
                    catch { throw new Exception(Language.GetText(53)); }
                    try
                    {
                        // A block cut short makes the index run past the end of the string; the
                        // resulting exception is turned into the matching localized error.
                        WielkoscCzcionki = parameters[i + 1] - '0';
                        if (WielkoscCzcionki < 1 || WielkoscCzcionki > 9)
                            throw new Exception();
                    }
                    catch { throw new Exception(Language.GetText(54)); }
                    try
                    {
                        PrzezroczystoscCzcionki = parameters[i + 2] - '0';
                        if (PrzezroczystoscCzcionki < 0 || PrzezroczystoscCzcionki > 9)
                            throw new Exception();
                    }
                    catch { throw new Exception(Language.GetText(56)); }
                    try
                    {
                        // Each colour channel is a single hex digit times 17, so 0 to F maps to 0
                        // to 255. For example, 'F' gives 255 and '2' gives 34.
                        KolorCzcionki = Color.FromArgb(
                            int.Parse(parameters.Substring(i + 3, 1), System.Globalization.NumberStyles.HexNumber) * 17,
                            int.Parse(parameters.Substring(i + 4, 1), System.Globalization.NumberStyles.HexNumber) * 17,
                            int.Parse(parameters.Substring(i + 5, 1), System.Globalization.NumberStyles.HexNumber) * 17);
                        // Cuts out the 'D' and its six characters so that hex digits such as 'C',
                        // 'D', 'E' or 'F' are not picked up as option letters by the checks that
                        // follow.
                        parameters = parameters.Remove(i - 1, 7);
                    }
                    catch { throw new Exception(Language.GetText(55)); }
                }
            }
            else DataWykonania = false;

            if (parameters.Contains('F'))
            {
                Ramka = true;

                int i;

                i = parameters.IndexOf('F') + 1;
                // As with the date, a bare 'F' keeps the default frame of width 15, transparency 3
                // and grey 34,34,34.
                if (parameters.Length > i && parameters[i] >= '0' && parameters[i] <= '9')
                {
                    try
                    {
                        string width = parameters.Split('F')[1].Split('M')[0].Split('R')[0].Split('C')[0].Split('E')[0]
                            .Split('T')[0].Split('S')[0].Split('D')[0].Split('Z')[0].Split('Q')[0].Split('L')[0];
                        // The width must be exactly two digits, as ToString writes it with "D2";
                        // "F5" fails here because Substring(0, 2) runs past the end.
                        SzerokoscRamki = int.Parse(width.Substring(0, 2));

                        if (SzerokoscRamki < 1 || SzerokoscRamki > 99)
                            throw new Exception();
                    }
                    catch { throw new Exception(Language.GetText(57)); }

                    // The transparency digit sits right after the two width digits. If it is
                    // missing, only the width is taken and the colour stays at its default.
                    i = parameters.IndexOf('F') + 3;
                    if (parameters.Length > i && parameters[i] >= '0' && parameters[i] <= '9')
                    {
                        try { PrzezroczystoscRamki = parameters[i] - '0'; }
                        catch { throw new Exception(Language.GetText(59)); }

                        try
                        {
                            KolorRamki = Color.FromArgb(
                                int.Parse(parameters.Substring(i + 1, 1), System.Globalization.NumberStyles.HexNumber) * 17,
                                int.Parse(parameters.Substring(i + 2, 1), System.Globalization.NumberStyles.HexNumber) * 17,
                                int.Parse(parameters.Substring(i + 3, 1), System.Globalization.NumberStyles.HexNumber) * 17);
                            // Removes the 'F' and its six characters, starting three places before
                            // i, so the colour's hex digits do not count as later flags. For
                            // example, "F153DDD" gives width 15, transparency 3 and colour
                            // 221,221,221.
                            parameters = parameters.Remove(i - 3, 7);
                        }
                        catch { throw new Exception(Language.GetText(58)); }
                    }
                }
            }
            else Ramka = false;

            // The 'Z' comes from a 'W' renamed above; an optional digit 1..9 sets the watermark
            // position, which otherwise defaults to 5.
            if (parameters.Contains('Z'))
            {
                ZnakWodny = true;
                int i;

                i = parameters.IndexOf('Z') + 1;
                if (parameters.Length > i && parameters[i] >= '0' && parameters[i] <= '9')
                {
                    try
                    {
                        PolozenieZnaku = parameters[i] - '0';
                        if (PolozenieZnaku < 1 || PolozenieZnaku > 9)
                            throw new Exception();
                    }
                    catch { throw new Exception(Language.GetText(60)); }
                }
            }
            else ZnakWodny = false;

            // The remaining flags only test for presence anywhere in what is left of the string,
            // which is why the date and frame blocks were cut out first.
            KopiowanieMetadanych = parameters.Contains('M');
            UwzglednieniePodkatalogow = parameters.Contains('R');
            // 'E' implies a separate target folder as well as saving in the application folder;
            // 'C' sets only the first.
            OsobnyKatalogDocelowy = parameters.Contains('C') | parameters.Contains('E');
            ZapisWKataloguAplikacji = parameters.Contains('E');
            ZachowanieStrukturyPodkatalogow = parameters.Contains('T');
            PominiecieMniejszychObrazow = parameters.Contains('S');
        }

        public Configuration(string parameters, int srcWidth, int srcHeight) : this(parameters) { }

        public string Nazwa { get; set; }
        public MetodaSkalowania MetodaSkalowania { get; set; }

        public int Rozmiar1 { get; set; }
        public int Rozmiar2 { get; set; }

        /// <summary>
        /// Picking a preset overwrites the factor and clears Limit. Inna and Limit keep the current
        /// factor but clamp it into that preset's range.
        /// </summary>
        public JakoscObrazu JakoscObrazu
        {
            get { return _JakoscObrazu; }
            set
            {
                _JakoscObrazu = value;
                switch (_JakoscObrazu)
                {
                    case JakoscObrazu.Najlepsza: _WspolczynnikKompresji = 100; Limit = false; break;
                    case JakoscObrazu.Wysoka: _WspolczynnikKompresji = 90; Limit = false; break;
                    case JakoscObrazu.Srednia: _WspolczynnikKompresji = 75; Limit = false; break;
                    case JakoscObrazu.Niska: _WspolczynnikKompresji = 50; Limit = false; break;
                    // Keeps a custom factor unless it is over 100, which can only be a left-over
                    // size limit, and then resets it to 100.
                    case JakoscObrazu.Inna: if (_WspolczynnikKompresji > 100) _WspolczynnikKompresji = 100; Limit = false; break;
                    // Choosing the size-limit preset makes sure the factor is at least 1, matching
                    // the 1..5000 range accepted by the parser.
                    case JakoscObrazu.Limit: if (_WspolczynnikKompresji < 1) _WspolczynnikKompresji = 1; Limit = true; break;
                }
            }
        }

        /// <summary>
        /// Maps the factor back to a preset, so Limit must already hold its final value before this
        /// is set. With Limit false, 90 gives Wysoka and 80 gives Inna; with Limit true, any value
        /// gives the Limit preset.
        /// </summary>
        public int WspolczynnikKompresji
        {
            get { return _WspolczynnikKompresji; }
            set
            {
                _WspolczynnikKompresji = value;
                if (Limit == false)
                {
                    switch (_WspolczynnikKompresji)
                    {
                        case 100: _JakoscObrazu = JakoscObrazu.Najlepsza; break;
                        case 90: _JakoscObrazu = JakoscObrazu.Wysoka; break;
                        case 75: _JakoscObrazu = JakoscObrazu.Srednia; break;
                        case 50: _JakoscObrazu = JakoscObrazu.Niska; break;
                        default: _JakoscObrazu = JakoscObrazu.Inna; break;
                    }
                }
                else _JakoscObrazu = JakoscObrazu.Limit;
            }
        }
        /// <summary>
        /// When true, WspolczynnikKompresji is read as a size limit, not a 0..100 quality.
        /// </summary>
        public bool Limit { get; set; }

        public bool KopiowanieMetadanych { get; set; }
        public bool UwzglednieniePodkatalogow { get; set; }
        public bool OsobnyKatalogDocelowy { get; set; }
        public bool ZapisWKataloguAplikacji { get; set; }
        public bool ZachowanieStrukturyPodkatalogow { get; set; }
        public bool PominiecieMniejszychObrazow { get; set; }

        public bool ZnakWodny { get; set; }
        /// <summary>
        /// Setting a null image also switches the watermark off, so within an object initializer
        /// ZnakWodny has to come before ObrazZnakuWodnego.
        /// </summary>
        public Bitmap ObrazZnakuWodnego
        {
            get { return _ObrazZnakuWodnego; }
            set
            {
                _ObrazZnakuWodnego = value;
                if (value == null) ZnakWodny = false;
            }
        }
        public int PolozenieDaty { get; set; }

        public int WielkoscCzcionki { get; set; }
        public Color KolorCzcionki { get; set; }
        public int PrzezroczystoscCzcionki { get; set; }

        public bool Ramka { get; set; }
        public int SzerokoscRamki { get; set; }
        public Color KolorRamki { get; set; }
        public int PrzezroczystoscRamki { get; set; }

        public int PolozenieZnaku { get; set; }

        public bool DataWykonania { get; set; }

        /// <summary>
        /// Computes the picture size before any frame is added. It returns null when frame padding
        /// leaves no room, or when skipping smaller images and the result would be an enlargement.
        /// </summary>
        private Rectangle? _GetRectangle(int srcWidth, int srcHeight)
        {
            Rectangle rect = new Rectangle();
            int dstWidth = 0;
            int dstHeight = 0;

            int padding = 0;

            // Only an opaque frame (transparency 0) is drawn outside the picture, so its two
            // borders plus 2 pixels each are taken off the target. For example, width 15 gives 34.
            if (Ramka && PrzezroczystoscRamki == 0)
                padding = (SzerokoscRamki + 2) * 2;

            switch (MetodaSkalowania)
            {
                case MetodaSkalowania.DluzszaKrawedz:
                    // The other edge is scaled in proportion and rounded, with a minimum of 1. For
                    // example, 4000x3000 with Rozmiar1 800 gives 800x600.
                    if (srcWidth > srcHeight)
                    {
                        dstWidth = Rozmiar1 - padding;
                        if (dstWidth <= 0) return null;
                        dstHeight = (int)((float)dstWidth * srcHeight / srcWidth + 0.5f);
                        if (dstHeight == 0) dstHeight = 1;
                    }
                    else
                    {
                        dstHeight = Rozmiar1 - padding;
                        if (dstHeight <= 0) return null;
                        dstWidth = (int)((float)dstHeight * srcWidth / srcHeight + 0.5f);
                        if (dstWidth == 0) dstWidth = 1;
                    }
                    rect = new Rectangle(0, 0, dstWidth, dstHeight);
                    break;
                case MetodaSkalowania.KrotszaKrawedz:
                    // Rozmiar1 goes to the shorter edge. For example, 4000x3000 with 800 gives
                    // height 800 and width 1067 (1066.67 rounded).
                    if (srcWidth < srcHeight)
                    {
                        dstWidth = Rozmiar1 - padding;
                        if (dstWidth <= 0) return null;
                        dstHeight = (int)((float)dstWidth * srcHeight / srcWidth + 0.5f);
                        if (dstHeight == 0) dstHeight = 1;
                    }
                    else
                    {
                        dstHeight = Rozmiar1 - padding;
                        if (dstHeight <= 0) return null;
                        dstWidth = (int)((float)dstHeight * srcWidth / srcHeight + 0.5f);
                        if (dstWidth == 0) dstWidth = 1;
                    }
                    rect = new Rectangle(0, 0, dstWidth, dstHeight);
                    break;
                case MetodaSkalowania.Szerokosc:
                    dstWidth = Rozmiar1 - padding;
                    if (dstWidth <= 0) return null;
                    dstHeight = (int)((float)dstWidth * srcHeight / srcWidth + 0.5f);
                    if (dstHeight == 0) dstHeight = 1;
                    rect = new Rectangle(0, 0, dstWidth, dstHeight);
                    break;
                case MetodaSkalowania.Wysokosc:
                    dstHeight = Rozmiar1 - padding;
                    if (dstHeight <= 0) return null;
                    dstWidth = (int)((float)dstHeight * srcWidth / srcHeight + 0.5f);
                    if (dstWidth == 0) dstWidth = 1;
                    rect = new Rectangle(0, 0, dstWidth, dstHeight);
                    break;
                case MetodaSkalowania.RozmiarRamki:
                    // Swaps the properties themselves, not local copies, so afterwards Rozmiar1 is
                    // the larger size, and ToString reflects that.
                    if (Rozmiar1 < Rozmiar2)
                    { int temp = Rozmiar1; Rozmiar1 = Rozmiar2; Rozmiar2 = temp; }

                    // The box is turned to match the source's orientation. A square source counts
                    // as portrait.
                    if (srcWidth > srcHeight)
                    {
                        dstWidth = Rozmiar1 - padding;
                        dstHeight = Rozmiar2 - padding;
                        if (dstWidth <= 0) return null;
                        if (dstHeight <= 0) return null;
                    }
                    else
                    {
                        dstWidth = Rozmiar2 - padding;
                        dstHeight = Rozmiar1 - padding;
                        if (dstWidth <= 0) return null;
                        if (dstHeight <= 0) return null;
                    }

                    // The rectangle has the box size, and its Left or Top holds half of the scaled
                    // image's overflow along the cropped axis. For example, 4000x2000 into an
                    // 800x600 box gives newSrcWidth 1200 and the rectangle (200, 0, 800, 600).
                    int newSrcWidth = (int)((float)dstHeight * srcWidth / srcHeight + 0.5f);

                    if (newSrcWidth > dstWidth)
                        rect = new Rectangle((newSrcWidth - dstWidth) / 2, 0, dstWidth, dstHeight);
                    else
                    {
                        int newSrcHeight = (int)((float)dstWidth * srcHeight / srcWidth + 0.5f);
                        rect = new Rectangle(0, (newSrcHeight - dstHeight) / 2, dstWidth, dstHeight);
                    }
                    break;
                case MetodaSkalowania.RozmiarEkranu:
                    // Fits to the width first, then to the height if the image is too tall. For
                    // example, 3000x4000 with 1024x768 gives 1024x1365, then 576x768.
                    dstWidth = Rozmiar1 - padding;
                    if (dstWidth <= 0) return null;
                    dstHeight = (int)((float)dstWidth * srcHeight / srcWidth + 0.5f);
                    if (dstHeight == 0) dstHeight = 1;

                    if (dstHeight + padding > Rozmiar2)
                    {
                        dstHeight = Rozmiar2 - padding;
                        if (dstHeight <= 0) return null;
                        dstWidth = (int)((float)dstHeight * srcWidth / srcHeight + 0.5f);
                        if (dstWidth == 0) dstWidth = 1;
                    }
                    rect = new Rectangle(0, 0, dstWidth, dstHeight);
                    break;
            }

            // Compared against the size before padding. For the box mode this is the box itself,
            // so a source smaller than the box on either side is skipped.
            if (PominiecieMniejszychObrazow)
                if (dstWidth > srcWidth || dstHeight > srcHeight)
                    return null;

            return rect;
        }

        /// <summary>
        /// Adds the opaque frame's padding back, so the returned size is the full output. For
        /// example, Rozmiar1 800 with width 15 gives 766 plus 34, which is 800.
        /// </summary>
        public Rectangle? GetRectangle(int srcWidth, int srcHeight)
        {
            Rectangle? result = _GetRectangle(srcWidth, srcHeight);
            if (result.HasValue)
                if (Ramka && PrzezroczystoscRamki == 0)
                    result = new Rectangle(result.Value.Left, result.Value.Top, result.Value.Width + (SzerokoscRamki + 2) * 2, result.Value.Height + (SzerokoscRamki + 2) * 2);
            return result;
        }

        /// <summary>
        /// Konwertuje ustawienia na żądaną wartość tekstową
        /// </summary>
        /// <returns>Wartość tekstowa ustawień</returns>
        public override string ToString()
        {
            StringBuilder rslt = new StringBuilder();
            rslt.Append(Nazwa.Replace('-', '_'));
            rslt.Append('-');

            switch (MetodaSkalowania)
            {
                case MetodaSkalowania.DluzszaKrawedz: rslt.Append(string.Format("{0}", Rozmiar1)); break;
                case MetodaSkalowania.KrotszaKrawedz: rslt.Append(string.Format("_{0}", Rozmiar1)); break;
                case MetodaSkalowania.RozmiarRamki: rslt.Append(string.Format("{0}x{1}", Rozmiar1, Rozmiar2)); break;
                case MetodaSkalowania.RozmiarEkranu: rslt.Append(string.Format("_{0}x{1}", Rozmiar1, Rozmiar2)); break;
                case MetodaSkalowania.Szerokosc: rslt.Append(string.Format("W{0}", Rozmiar1)); break;
                case MetodaSkalowania.Wysokosc: rslt.Append(string.Format("H{0}", Rozmiar1)); break;
            }
            // Wysoka, the default factor of 90, is left out; any other preset writes "Q" or "L"
            // with the factor. For example, a limit of 300 writes "L300".
            if (JakoscObrazu != JakoscObrazu.Wysoka) rslt.Append(string.Format(Limit ? "L{0}" : "Q{0}", WspolczynnikKompresji));

            if (PominiecieMniejszychObrazow) rslt.Append("S");
            if (UwzglednieniePodkatalogow) rslt.Append("R");
            if (KopiowanieMetadanych) rslt.Append("M");

            if (DataWykonania) // D[położenie][wielkosc][przezroczystosc][chex][chex][chex][F...][Z...]
            {
                rslt.Append("D");
                // The block is written only when something differs from the defaults, so a bare
                // "D" parses back to those same defaults.
                if (!(WielkoscCzcionki == 1 && KolorCzcionki.R == 255 && KolorCzcionki.G == 255 && KolorCzcionki.B == 0 && PrzezroczystoscCzcionki == 0 && PolozenieDaty == 9))
                {
                    rslt.Append(PolozenieDaty.ToString());
                    rslt.Append(WielkoscCzcionki.ToString());
                    rslt.Append(PrzezroczystoscCzcionki.ToString());
                    // Integer division by 17 rounds each channel down to one hex digit. For
                    // example, 200 gives "B", which parses back as 187, so only multiples of 17
                    // round-trip exactly.
                    rslt.Append((KolorCzcionki.R / 17).ToString("X"));
                    rslt.Append((KolorCzcionki.G / 17).ToString("X"));
                    rslt.Append((KolorCzcionki.B / 17).ToString("X"));
                }
            }

            if (Ramka) // F[wielkosc][przezroczystosc][chex][chex][chex][Z...]
            {
                rslt.Append("F");
                if (!(SzerokoscRamki == 15 && KolorRamki.R == 34 && KolorRamki.G == 34 && KolorRamki.B == 34 && PrzezroczystoscRamki == 3))
                {
                    rslt.Append(SzerokoscRamki.ToString("D2"));
                    rslt.Append(PrzezroczystoscRamki.ToString());
                    rslt.Append((KolorRamki.R / 17).ToString("X"));
                    rslt.Append((KolorRamki.G / 17).ToString("X"));
                    rslt.Append((KolorRamki.B / 17).ToString("X"));
                }
            }

            if (ZnakWodny)
            {
                // Written as 'W', which the parser turns into 'Z' because it is not the first
                // character of the options.
                rslt.Append("W");
                if (PolozenieZnaku != 5)
                    rslt.Append(PolozenieZnaku.ToString());
            }

            // 'E' alone carries both flags when parsed, so only one letter is written.
            if (OsobnyKatalogDocelowy) rslt.Append(ZapisWKataloguAplikacji ? "E" : "C");
            if (ZachowanieStrukturyPodkatalogow) rslt.Append("T");

            return rslt.ToString();
        }

        /// <summary>
        /// Copies the stamp, frame and watermark settings onto a fixed 477x264 box-mode
        /// configuration. Because ObrazZnakuWodnego is assigned last, the watermark stays on only
        /// if an image is present.
        /// </summary>
        public Configuration ToBase()
        {
            return new Configuration()
            {
                MetodaSkalowania = MetodaSkalowania.RozmiarRamki,
                Rozmiar1 = 477,
                Rozmiar2 = 264,
                Ramka = Ramka,
                SzerokoscRamki = SzerokoscRamki,
                KolorRamki = KolorRamki,
                PrzezroczystoscRamki = PrzezroczystoscRamki,
                DataWykonania = DataWykonania,
                WielkoscCzcionki = WielkoscCzcionki,
                KolorCzcionki = KolorCzcionki,
                PrzezroczystoscCzcionki = PrzezroczystoscCzcionki,
                PolozenieDaty = PolozenieDaty,
                ZnakWodny = ZnakWodny,
                PolozenieZnaku = PolozenieZnaku,
                ObrazZnakuWodnego = ObrazZnakuWodnego
            };
        }
    }
}
