/*
 * Replaces every occurrence of a find keyword in the working file name with text from the replace
 * control. Case-sensitive matching goes through String.Replace. Case-insensitive matching uses a
 * manual scan that copies the text between matches and appends the replacement for each match.
 * VerifyEntry collects the keyword check and the replace control's check into one message.
 */
using WelvaTix.ReplaceMethods;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodReplace.xaml
    /// </summary>
    public partial class MethodReplace : BaseRenameMethod
    {
        MethodReplaceVM vm = new MethodReplaceVM
        {
            MethodName = "Replace Text",
        };

        public MethodReplace()
        {
            this.InitializeComponent();
            this.methodVM = vm;
            this.DataContext = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            var replace = ucReplace.GetReplace(fileEntity);
            if (!vm.IgnoreCase)
                fileEntity.NewFileName = fileEntity.NewFileName.Replace(vm.FindKeyword, replace);
            else
            {
                // Manual rebuild. Example: name "aXbxc", keyword "x", replacement "-". Matches are
                // found at 1 and 3, giving "a" + "-" + "b" + "-" + "c" = "a-b-c".
                var longString = new StringBuilder();
                var originalString = fileEntity.NewFileName;
                int prevPos = 0;
                int keywordLength = vm.FindKeyword.Length;

                var pos = originalString.IndexOf(vm.FindKeyword, StringComparison.OrdinalIgnoreCase);
                while (pos >= 0)
                {
                    longString.Append(fileEntity.NewFileName.Substring(prevPos, pos - prevPos));
                    longString.Append(replace);
                    // Jumping past the whole match means matches never overlap. Searching
                    // continues in the original string, so inserted replacement text is never
                    // rescanned.
                    pos += keywordLength;
                    prevPos = pos;
                    pos = originalString.IndexOf(vm.FindKeyword, pos, StringComparison.OrdinalIgnoreCase);
                }
                // Appends the tail after the last match. With no match at all, prevPos is 0 and
                // the whole name is copied unchanged.
                longString.Append(fileEntity.NewFileName.Substring(prevPos));

                fileEntity.NewFileName = longString.ToString();
            }

            return fileEntity.NewFileName != fileEntity.FileName;
        }

        public override bool VerifyEntry()
        {
            bool ret = true;
            VerifyMessage = string.Empty;
            // Rejecting an empty keyword matters here. String.Replace throws on an empty search
            // value, and in the ignore-case loop an empty keyword would match at the same position
            // forever.
            if (string.IsNullOrWhiteSpace(vm.FindKeyword))
            {
                VerifyMessage += "Enter Find Keyword!";
                ret = false;
            }

            // Both checks run and their messages accumulate, so the user sees every problem at
            // once.
            ret &= ucReplace.VerifyEntry();
            VerifyMessage += ucReplace.VerifyMessage;
            return ret;
        }
    }

    public class MethodReplaceVM : MethodVM
    {
        public string FindKeyword { get { return Get<string>(); } set { Set(value); } }
        public bool IgnoreCase { get { return Get<bool>(); } set { Set(value); } }
    }
}
