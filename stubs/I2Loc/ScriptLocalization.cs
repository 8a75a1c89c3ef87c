// Stand-in for the localization plug-in's ScriptLocalization: a term in the current language.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>The term's text in LocalizationManager.CurrentLanguageCode; a term with no entry comes back as itself.</summary>
        public static string Get(string term)
        {
            return LocalizationManager.Translate(term);
        }
    }
}
