using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace GuardxCsLib
{
    /// <summary>
    /// The texts of one brand, read from the plain text files lang/&lt;brand&gt;.&lt;language&gt;.txt
    /// beside the program: one "key=text" per line, with "\n" for a line break. The chosen language
    /// is stored for the user; German is used when none is stored.
    /// </summary>
    public static class Lang
    {
        private const string DEFAULT_LANGUAGE = "de";

        private static string brand;
        private static CultureInfo current;
        private static Dictionary<string, string> texts = new Dictionary<string, string>();

        public static void Initialize(string brandName)
        {
            brand = brandName;
            string stored = null;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                stored = key?.GetValue("Language") as string;
            }
            Load(CultureInfo.GetCultureInfo(stored != null && File.Exists(FileOf(stored)) ? stored : DEFAULT_LANGUAGE));
        }

        /// <summary>
        /// A key that no text file holds comes back as it is, so it shows where a text is missing.
        /// </summary>
        public static string Get(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        public static IEnumerable<CultureInfo> GetAvailableLanguages()
        {
            return Directory.GetFiles(Path.Combine(Folders.GetBinDir(), "lang"), brand + ".*.txt")
                .Select(file => CultureInfo.GetCultureInfo(Path.GetFileNameWithoutExtension(file).Substring(brand.Length + 1)));
        }

        public static bool IsCurrentLanguage(CultureInfo culture)
        {
            return culture.Name == current.Name;
        }

        /// <summary>
        /// Switches at once and stores the choice for the next Initialize.
        /// </summary>
        public static void SaveLanguage(CultureInfo culture)
        {
            Load(culture);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("Language", culture.Name);
            }
        }

        /// <summary>
        /// The language of the texts, for dates and names of days.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return current; }
        }

        private static string KeyPath
        {
            get { return @"Software\" + brand; }
        }

        private static string FileOf(string language)
        {
            return Path.Combine(Folders.GetBinDir(), "lang", brand + "." + language + ".txt");
        }

        private static void Load(CultureInfo culture)
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            foreach (string line in File.ReadLines(FileOf(culture.Name)))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    loaded[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
                }
            }
            texts = loaded;
            current = culture;
        }
    }
}
