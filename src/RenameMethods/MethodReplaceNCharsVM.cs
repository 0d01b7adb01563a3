/*
 * Holds the settings for replacing a number of characters: a start position, whether it is counted
 * from the start or the end, and how many characters to replace.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    public class MethodReplaceNCharsVM : MethodVM
    {
        public int StartPos { get { return Get<int>(); } set { Set(value); } }
        public bool CountFromStart { get { return Get<bool>(); } set { Set(value); } }
        public bool CountFromEnd { get { return Get<bool>(); } set { Set(value); } }
        public int NumberOfChars { get { return Get<int>(); } set { Set(value); } }
    }
        
}
