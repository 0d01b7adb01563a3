/*
 * Inserts the text produced by the embedded replace control into the pending file name, at a
 * 1-based position counted from the start or from the end. Rename reports a change when the
 * resulting name differs from the original FileName, not from the name as it was before this step.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    public class MethodInsertAtVM : MethodVM
    {
        public int StartPos { get { return Get<int>(); } set { Set(value); } }
        public bool CountFromStart { get { return Get<bool>(); } set { Set(value); } }
        public bool CountFromEnd { get { return Get<bool>(); } set { Set(value); } }
    }

    /// <summary>
    /// Interaction logic for MethodInsertAt.xaml
    /// </summary>
    public partial class MethodInsertAt : BaseRenameMethod
    {
        private MethodInsertAtVM vm = new MethodInsertAtVM() 
            { MethodName = "Insert At", StartPos = 1, CountFromStart = true, CountFromEnd = false };

        public MethodInsertAt()
        {
            InitializeComponent();

            methodVM = vm;
            this.DataContext = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            int totalLen = fileEntity.NewFileName.Length;
            if (vm.CountFromStart)
            {
                // Counting from the start, StartPos 1 inserts at index 0, and StartPos 4 on "abcd"
                // inserts before "d". A StartPos beyond the name's length inserts nothing and
                // never calls GetReplace, so no auto number is used up.
                if (totalLen >= vm.StartPos)
                    fileEntity.NewFileName = fileEntity.NewFileName.Insert(vm.StartPos - 1, ucReplace.GetReplace(fileEntity));
                
            }
            else
            {
                // Counting from the end, StartPos 2 on "abcd" gives index 2, which inserts between
                // "ab" and "cd"; a StartPos at or beyond the length clamps to index 0.
                int startIndex = totalLen - vm.StartPos;
                if (totalLen <= vm.StartPos)
                    startIndex = 0;
                fileEntity.NewFileName = fileEntity.NewFileName.Insert(startIndex, ucReplace.GetReplace(fileEntity));
            }
            return fileEntity.NewFileName != fileEntity.FileName;            
        }
        
        public override bool VerifyEntry()
        {
            VerifyMessage = string.Empty;
            if (vm.StartPos < 1)            
                VerifyMessage += "Enter valid start position! ";
            
            // Both checks count, and the replace message follows the start-position one.
            var result = ucReplace.VerifyEntry() && vm.StartPos >= 1;
            VerifyMessage += ucReplace.VerifyMessage;

            return result;
        }
    }
}
