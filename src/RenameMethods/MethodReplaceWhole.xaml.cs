/*
 * Replaces the entire working file name with the replace control's text. NewExtension is not
 * touched, so the extension is kept separately.
 */
using WelvaTix.ReplaceMethods;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodReplaceWhole.xaml
    /// </summary>
    public partial class MethodReplaceWhole : BaseRenameMethod
    {
        public MethodReplaceWhole()
        {
            this.InitializeComponent();
            // The view model is created here rather than kept in a typed field, because no
            // step-specific settings are needed.
            methodVM = new MethodReplaceWholeVM
            {
                MethodName = "Replace Whole Name",
            };
            this.DataContext = this.methodVM;
        }
        public override bool Rename(FileEntity fileEntity)
        {
            fileEntity.NewFileName = ucReplace.GetReplace(fileEntity);
            // Reports a change only when the new name differs from the original file name.
            return fileEntity.NewFileName != fileEntity.FileName;
        }

        public override bool VerifyEntry()
        {
            bool replaceVerify = ucReplace.VerifyEntry();

            VerifyMessage = ucReplace.VerifyMessage;

            return replaceVerify;
        }
    }

    public class MethodReplaceWholeVM : MethodVM
    { }
}
