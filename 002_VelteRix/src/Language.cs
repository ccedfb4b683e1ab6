/*
 * Loads the user-interface strings for one of two language codes from numbered text lines in
 * embedded resources and serves them by number. The static constructor takes the code from a saved
 * Language.txt in the user's local application data folder, or else from the current culture, and
 * calls SelectLanguage. SelectLanguage reads the resource, falling back to "en" for an unknown
 * code, and writes the chosen code back to the file, so later runs read the saved code instead of
 * the culture.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;

namespace VelteRix
{
    public static class Language
    {
        private static Dictionary<string, string> _LanguageMap;

        private static Dictionary<int, string> _StringMap;

        static Language()
        {
            _LanguageMap = new Dictionary<string, string>();
            _LanguageMap.Add("en", "VelteRix.Language.en.txt");
            _LanguageMap.Add("pl", "VelteRix.Language.pl.txt");

            string path =
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData) +
                "\\SNS-Resizer";
            string fileName = path + "\\Language.txt";

            // The language code is the two-letter language of the current culture ("iv" for the
            // invariant culture, whose name is empty), unless the saved Language.txt file
            // overrides it.
            string cultureName =
                Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                if (File.Exists(fileName))
                {
                    using (var reader = File.OpenText(fileName))
                    {
                        // Trimming keeps a trailing newline from spoiling the lookup. Any I/O
                        // error is ignored and the culture code stays.
                        cultureName = reader.ReadToEnd().Trim();
                    }
                }
            }
            catch {}

            Language.SelectLanguage(cultureName);
        }

        public static void ReadFile(string resource)
        {
            _StringMap = new Dictionary<int, string>();
            using (var reader =
               new StreamReader(
                   Assembly.GetExecutingAssembly()
                       .GetManifestResourceStream(resource)))
            {
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // Each line is a two-digit number, one separator character and the text, so
                    // "50 Text" maps 50 to "Text". A repeated number makes Add throw.
                    int number = int.Parse(line.Substring(0, 2));
                    string value =
                        line.Substring(3, line.Length - 3);
                    _StringMap.Add(number, value);
                }
            }
        }

        public static void SelectLanguage(string name)
        {
            if (_LanguageMap.ContainsKey(name))
            {
                Language.ReadFile(_LanguageMap[name]);
                Language.Name = name;
            }
            else
            {
                // Unknown codes, including one read from the file, fall back to English, and "en"
                // is what gets saved.
                Language.ReadFile(_LanguageMap["en"]);
                Language.Name = "en";
            }
            string path =
                   Environment.GetFolderPath(
                       Environment.SpecialFolder.LocalApplicationData) +
                   "\\SNS-Resizer";
            string fileName = path + "\\Language.txt";
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                using (var writer =
                    File.CreateText(fileName))
                {
                    writer.Write(Language.Name);
                }
            }
            catch {}
        }
        public static string GetText(int value)
        {
            // Throws KeyNotFoundException for a number missing from the loaded file.
            return Language._StringMap[value];
        }

        public static string Name { get; private set; }
    }
}
