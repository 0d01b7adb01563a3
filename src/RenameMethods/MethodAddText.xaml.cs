/*
 * One step of a file-rename chain: it takes text from the shared replace control and puts it at
 * the front or the end of the file's working name. The step reports whether the working name now
 * differs from the original file name.
 */
using WelvaTix.ReplaceMethods;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodAddText.xaml
    /// </summary>
    public partial class MethodAddText : BaseRenameMethod
    {
        /// <summary>
        /// Defaults put the text at the front. The view binds to this same object through
        /// DataContext, and the base class reads it through methodVM.
        /// </summary>
        MethodAddTextVM vm = new MethodAddTextVM
        {
            MethodName = "Add Text",
            InsertFront = true,
            InsertEnd = false,
        };

        public MethodAddText()
        {
            this.InitializeComponent();
            this.DataContext = vm;
            this.methodVM = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            string replace = ucReplace.GetReplace(fileEntity);

            // InsertEnd is never read here. Any state other than InsertFront appends the text at
            // the end.
            if(vm.InsertFront)
            {
                fileEntity.NewFileName = replace + fileEntity.NewFileName;
            }
            else
            {
                fileEntity.NewFileName = fileEntity.NewFileName + replace;
            }
            // Example: original "photo" with text "2024_" inserted at the front gives
            // "2024_photo", which differs, so the step returns true.
            return fileEntity.NewFileName != fileEntity.FileName;
        }

        public override bool VerifyEntry()
        {
            bool replaceVerify = ucReplace.VerifyEntry();

            VerifyMessage = ucReplace.VerifyMessage;
            return replaceVerify;
        }
    }

    public class MethodAddTextVM : MethodVM
    {
        public bool InsertFront { get { return Get<bool>(); } set { Set(value); } }
        public bool InsertEnd { get { return Get<bool>(); } set { Set(value); } }
    }
}
