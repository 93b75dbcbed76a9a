/*
 * Tests the language layer: the default language, switching languages and keeping the choice,
 * translated update times, unknown keys, and that every literal key the sources ask for is in both
 * language files. The language choice is kept in the current user's registry under
 * Software\dorleria. The class reads it before each test and restores it afterwards, so the tests
 * can overwrite it freely.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GuardxCsLib;
using Microsoft.Win32;
using Xunit;

namespace velletec.Tests
{
    /// <summary>
    /// Keeps the user's stored language as it was before each test.
    /// </summary>
    public class LangTests : IDisposable
    {
        private const string KEY = @"Software\dorleria";
        private readonly object stored;

        public LangTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY))
            {
                // Null when the key or the value is missing. Dispose then deletes the value
                // instead of writing it back.
                stored = key?.GetValue("Language");
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
            {
                if (stored == null)
                {
                    // The false argument makes a missing value no error.
                    key.DeleteValue("Language", false);
                }
                else
                {
                    key.SetValue("Language", stored);
                }
            }
        }

        [Fact]
        public void GermanIsUsedUntilAnotherLanguageIsChosen()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
            {
                // With no stored language, Initialize must fall back to German.
                key.DeleteValue("Language", false);
            }
            Lang.Initialize("dorleria");
            Assert.Equal("Abbrechen", Lang.Get("Cancel"));
            Assert.True(Lang.IsCurrentLanguage(CultureInfo.GetCultureInfo("de")));
        }

        [Fact]
        public void TheChosenLanguageSwitchesAtOnceAndIsKept()
        {
            Lang.Initialize("dorleria");
            Assert.Equal(new[] { "de", "en" }, Lang.GetAvailableLanguages().Select(c => c.Name).OrderBy(n => n));

            // SaveLanguage switches Lang at once, before any new Initialize. The second Initialize
            // shows that the choice was also stored.
            Lang.SaveLanguage(CultureInfo.GetCultureInfo("en"));
            Assert.Equal("Cancel", Lang.Get("Cancel"));
            Lang.Initialize("dorleria");
            Assert.True(Lang.IsCurrentLanguage(CultureInfo.GetCultureInfo("en")));
            Assert.Equal("Cancel", Lang.Get("Cancel"));

            // Switches back to German so later tests start from the default.
            Lang.SaveLanguage(CultureInfo.GetCultureInfo("de"));
            Assert.Equal("Abbrechen", Lang.Get("Cancel"));
        }

        [Fact]
        public void TheTimeToTheNextUpdateNamesTheDaysAndTheHoursBeyondThem()
        {
            Lang.Initialize("dorleria");
            // 50.5 hours is 2 days (48 hours) plus 2.5 hours. The result names 2 days and 2 whole
            // hours; the half hour is not shown.
            Assert.Equal("2 " + Lang.Get("Tagen") + " 2 " + Lang.Get("Stunde_2"),
                TimeConversion.GetTimeToNextActionMultiLang((ulong)DateTime.Now.AddHours(50.5).ToFileTime(), true));
        }

        [Fact]
        public void AKeyThatNoFileHoldsComesBackAsItIs()
        {
            Lang.Initialize("dorleria");
            Assert.Equal("KeinSolcherText", Lang.Get("KeinSolcherText"));
        }

        [Fact]
        public void EveryKeyTheCodeAsksForIsInBothLanguages()
        {
            // Reads the velletec and obtenia source folders next to the bin folder.
            string root = Path.Combine(Folders.GetBinDir(), "..");
            // Only literal keys, as in Lang.Get("Key"), are found. Keys passed in variables are
            // not checked.
            string[] keys = new[] { "velletec", "obtenia" }
                .SelectMany(program => Directory.GetFiles(Path.Combine(root, program), "*.cs", SearchOption.AllDirectories))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "Lang\\.Get\\(\"([^\"]+)\"\\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToArray();
            Assert.NotEmpty(keys);
            foreach (string language in new[] { "de", "en" })
            {
                // Each line of a language file is "key=text". The part before the first '=' is the
                // key.
                string[] defined = File.ReadAllLines(Path.Combine(Folders.GetBinDir(), "lang", "dorleria." + language + ".txt"))
                    .Select(line => line.Split('=')[0]).ToArray();
                Assert.Empty(keys.Except(defined));
            }
        }
    }
}
