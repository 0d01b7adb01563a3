using Diacritics;
using Diacritics.Extensions;

namespace WelvaTix
{
    /// <summary>
    /// Turns names into ASCII letters through the Diacritics package; Decompose spells out letters
    /// such as "ß" as "ss".
    /// </summary>
    public static class Transliterate
    {
        public static string Unidecode(string text)
        {
            return text.RemoveDiacritics(new DiacriticsOptions { Decompose = true });
        }
    }
}
