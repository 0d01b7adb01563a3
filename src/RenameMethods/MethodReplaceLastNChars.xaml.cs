/*
 * Replaces the last NumberOfChars characters of the working file name with the replace control's
 * text, keeping the front of the name.
 */
using WelvaTix.ReplaceMethods;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodReplaceLastNChars.xaml
    /// </summary>
    public partial class MethodReplaceLastNChars : BaseRenameMethod
    {
        /// <summary>
        /// Defaults to replacing a single character.
        /// </summary>
        MethodReplaceLastNCharsVM vm = new MethodReplaceLastNCharsVM
        {
            MethodName = "Replace Last N Chars",
            NumberOfChars = 1,
        };

        public MethodReplaceLastNChars()
        {
            this.InitializeComponent();
            this.methodVM = vm;
            this.DataContext = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            // A name shorter than N becomes just the replacement text; this guard keeps the
            // Substring length from going negative. Example: "report" with N=2 and text "X" keeps
            // "repo" and gives "repoX". A name of exactly N characters keeps an empty front.
            if (fileEntity.NewFileName.Length < vm.NumberOfChars)
                fileEntity.NewFileName = ucReplace.GetReplace(fileEntity);
            else
                fileEntity.NewFileName = fileEntity.NewFileName.Substring(0, fileEntity.NewFileName.Length - vm.NumberOfChars) + ucReplace.GetReplace(fileEntity);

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

    public class MethodReplaceLastNCharsVM : MethodVM
    {
        public int NumberOfChars { get { return Get<int>(); } set { Set(value); } }
    }
}
