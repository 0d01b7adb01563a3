/*
 * Sets the file's new extension to the replace control's text; the working file name is left
 * alone.
 */
using WelvaTix.ReplaceMethods;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodReplaceExtension.xaml
    /// </summary>
    public partial class MethodReplaceExtension : BaseRenameMethod
    {
        public MethodReplaceExtension()
        {
            this.InitializeComponent();
            // The view model is created here rather than kept in a typed field, because no
            // step-specific settings are needed.
            methodVM = new MethodReplaceExtensionVM
            {
                MethodName = "Replace Extention",
            };
            this.DataContext = this.methodVM;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            fileEntity.NewExtension = ucReplace.GetReplace(fileEntity);
            // Always reports a change, without comparing against the current extension.
            return true;
        }

        public override bool VerifyEntry()
        {
            bool replaceVerify = ucReplace.VerifyEntry();

            VerifyMessage = ucReplace.VerifyMessage;

            return replaceVerify;
        }
    }

    public class MethodReplaceExtensionVM : MethodVM
    { }
}
