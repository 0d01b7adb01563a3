/*
 * Replaces the first NumberOfChars characters of the working file name with the replace control's
 * text, keeping the rest of the name.
 */
using WelvaTix.ReplaceMethods;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodReplaceFirstNChars.xaml
    /// </summary>
    public partial class MethodReplaceFirstNChars : BaseRenameMethod
    {
        /// <summary>
        /// Defaults to replacing a single character.
        /// </summary>
        MethodReplaceFirstNCharsVM vm = new MethodReplaceFirstNCharsVM
        {
            MethodName = "Replace First N Chars",
            NumberOfChars = 1,
        };

        public MethodReplaceFirstNChars()
        {
            this.InitializeComponent();
            this.methodVM = vm;
            this.DataContext = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            // A name shorter than N is replaced entirely, so Substring is never called with a
            // start beyond the end. Example: "report" with N=3 and text "X" gives "X" + "ort" =
            // "Xort". A name of exactly N characters keeps an empty tail and becomes just the
            // replacement text.
            if(fileEntity.NewFileName.Length < vm.NumberOfChars)
                fileEntity.NewFileName = ucReplace.GetReplace(fileEntity);
            else
                fileEntity.NewFileName = ucReplace.GetReplace(fileEntity) + fileEntity.NewFileName.Substring(vm.NumberOfChars);

            // True when the result differs from the original file name.
            return fileEntity.NewFileName != fileEntity.FileName;
        }

        public override bool VerifyEntry()
        {
            VerifyMessage = string.Empty;

            if (vm.NumberOfChars < 1)
            {
                VerifyMessage += "Enter replace character numbers! ";
            }

            bool replaceVerify = ucReplace.VerifyEntry();

            VerifyMessage = ucReplace.VerifyMessage;

            return replaceVerify;
        }
    }

    public class MethodReplaceFirstNCharsVM : MethodVM
    {
        public int NumberOfChars { get { return Get<int>(); } set { Set(value); } }
    }

}
