/*
 * Rewrites the pending file name through Transliterate.Unidecode and reports a change when the
 * result differs from the original FileName. The step has no settings beyond its name, so
 * VerifyEntry always passes.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    public class MethodTransliterateVM : MethodVM
    {
    }

    /// <summary>
    /// Interaction logic for MethodTransliterate.xaml
    /// </summary>
    public partial class MethodTransliterate : BaseRenameMethod
    {
        private MethodTransliterateVM vm = new MethodTransliterateVM() 
            {MethodName = "Transliterate"};

        public MethodTransliterate()
        {
            InitializeComponent();

            this.DataContext = vm;
            methodVM = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {            
            fileEntity.NewFileName = Transliterate.Unidecode(fileEntity.NewFileName);
            return fileEntity.NewFileName != fileEntity.FileName;            
        }

        public override bool VerifyEntry()
        {
            return true;
        }
    }
}
