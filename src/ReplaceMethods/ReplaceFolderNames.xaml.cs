/*
 * Builds replacement text from the last names in an entry's FilePath, joined by the separator text
 * box's contents, with FolderCount limiting how many levels are taken. VerifyEntry only requires
 * FolderCount to be at least 1.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using MahApps.Metro.Controls;

namespace WelvaTix.ReplaceMethods
{
    public class ReplaceFolderNamesVM : ReplaceVM
    {
        public int FolderCount { get { return Get<int>(); } set { Set(value); } }
        public string FolderSeparator { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Interaction logic for ReplaceFolderNames.xaml
    /// </summary>
    public partial class ReplaceFolderNames : BaseReplaceMethod
    {
        private ReplaceFolderNamesVM vm = new ReplaceFolderNamesVM() { ReplaceName = "Folder Names", FolderCount = 1, FolderSeparator = "_" };

        public ReplaceFolderNames()
        {
            InitializeComponent();

            this.DataContext = vm;
            replaceVM = vm;
        }

        /// <summary>
        /// Walks up from the file path, prepending each name. Example: "C:\a\b\c.txt" with
        /// FolderCount 2 gives "a_b" with separator "_".
        /// </summary>
        public override string GetReplace(FileEntity fileEntity)
        {
            string path = fileEntity.FilePath;
            string folderNames = string.Empty;
            string folderName = string.Empty;
            // Each pass takes the last path segment, puts it in front of what has been collected
            // so far, and then moves up one level; prepending keeps the names in path order.
            for (int i = 0; i < vm.FolderCount; i++)
            {
                folderName = System.IO.Path.GetFileName(path);
                // At a root GetFileName gives an empty string, and above the root the path becomes
                // null, so the walk stops early and returns fewer names than FolderCount.
                if (string.IsNullOrWhiteSpace(folderName))
                    break;
                                
                if (!string.IsNullOrWhiteSpace(folderNames))
                    folderNames = txtSeparator.Text + folderNames;
                folderNames = folderName + folderNames;

                path = System.IO.Path.GetDirectoryName(path);
            }
            return folderNames;
        }

        public override bool VerifyEntry()
        {
            bool result = true;
            VerifyMessage = string.Empty;
            if (vm.FolderCount < 1)
            {
                VerifyMessage = "Specify parent folder count! ";
                result = false;
            }
            return result;
        }
    }
}
