/*
 * Loads numbered UI strings for the current language from text resources embedded in the assembly,
 * and remembers the chosen language in a file under the user's local application data folder. The
 * static constructor prefers the saved choice and otherwise uses the thread culture's two-letter
 * code; SelectLanguage falls back to "en" and saves whatever it ends up using. GetText then reads
 * from the map filled by the latest ReadFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace VelteRix
{
    public static class Language
    {
        /// <summary>
        /// Maps language codes to manifest resource names, and message numbers to text for the
        /// language currently loaded.
        /// </summary>
        static Dictionary<string, string> _LanguageMap;
        static Dictionary<int, string> _StringMap;
        public static string Name { get; private set; }

        static Language()
        {
            _LanguageMap = new Dictionary<string, string>();
            _LanguageMap.Add("en", "VelteRix.Language.en.txt");
            _LanguageMap.Add("pl", "VelteRix.Language.pl.txt");

            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SNS-Resizer";
            string file = dir + @"\Language.txt";
            // Two-letter language code of the current culture ("iv" for the invariant culture,
            // whose name is empty); used only when no saved choice can be read.
            string name = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;

            // Any failure to read the saved file is swallowed, so the culture's language stands.
            try
            {
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                if (File.Exists(file))
                { using (TextReader tr = File.OpenText(file)) name = tr.ReadToEnd().Trim(); }

            }
            catch { }

            // Runs before the first GetText, so the string map is always filled; it also writes
            // the chosen name back to the file.
            SelectLanguage(name);
        }

        public static void ReadFile(string resource)
        {
            _StringMap = new Dictionary<int, string>();
            using (StreamReader tr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource)))
            {
                while (!tr.EndOfStream)
                {
                    string line = tr.ReadLine();
                    // Each line is a two-digit key, one separator character and the text. A line
                    // that is shorter, or a key repeated within a file, throws.
                    int key = int.Parse(line.Substring(0, 2));
                    string value = line.Substring(3, line.Length - 3);
                    _StringMap.Add(key, value);
                }
            }
        }

        public static void SelectLanguage(string name)
        {
            // An unknown code loads English, and Name records "en", so that fallback is what gets
            // saved.
            if (_LanguageMap.ContainsKey(name)) { ReadFile(_LanguageMap[name]); Name = name; }
            else { ReadFile(_LanguageMap["en"]); Name = "en"; }

            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SNS-Resizer";
            string file = dir + @"\Language.txt";

            try
            {
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                // A failure to save is ignored; the language is already loaded.
                using (TextWriter tw = File.CreateText(file))
                    tw.Write(Name);

            }
            catch { }
        }

        /// <summary>
        /// A key missing from the loaded file throws KeyNotFoundException.
        /// </summary>
        public static string GetText(int value)
        {
            return _StringMap[value];
        }
    }
}
