// Stand-in for the localization plug-in's LocalizationManager: the current language, kept in
// PlayerPrefs so it lasts to the next run, and the term table read from
// Resources/I2Languages.json ({"<language code>": {"<term>": "<text>", ...}, ...}).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguageCode
        {
            get { return UnityEngine.PlayerPrefs.GetString("Language", "en"); }
            set { UnityEngine.PlayerPrefs.SetString("Language", value); }
        }

        private static Dictionary<string, Dictionary<string, string>> _terms;

        internal static string Translate(string term)
        {
            if (_terms == null)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.json");
                _terms = File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file))
                    : new Dictionary<string, Dictionary<string, string>>();
            }
            if (term != null && CurrentLanguageCode != null
                && _terms.TryGetValue(CurrentLanguageCode, out Dictionary<string, string> language)
                && language.TryGetValue(term, out string text))
                return text;
            return term;
        }
    }
}
