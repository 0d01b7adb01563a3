using ICU4N.Text;

namespace WelvaTix
{
    /// <summary>
    /// Turns names in any script into ASCII letters through ICU4N's "Any-Latin; Latin-ASCII" transform.
    /// The transform is created once, because creating it is slow.
    /// </summary>
    public static class Transliterate
    {
        private static readonly Transliterator toAscii = Transliterator.GetInstance("Any-Latin; Latin-ASCII");

        public static string Unidecode(string text)
        {
            return toAscii.Transliterate(text);
        }
    }
}
