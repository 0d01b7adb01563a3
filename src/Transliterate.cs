using Diacritics.Extensions;

namespace WelvaTix
{
    /// <summary>
    /// Turns names into ASCII letters through the Diacritics package.
    /// </summary>
    public static class Transliterate
    {
        public static string Unidecode(string text)
        {
            return text.RemoveDiacritics();
        }
    }
}
