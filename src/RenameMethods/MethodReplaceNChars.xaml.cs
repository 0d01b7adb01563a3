/*
 * Replaces a run of NumberOfChars characters at a 1-based position, counted either from the start
 * or from the end of the working file name. The run is clipped to the name's end, and the replace
 * control's text is inserted where the run began. VerifyEntry requires both numbers to be at least
 * 1 along with the replace control's own check.
 */
using WelvaTix.ReplaceMethods;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodReplaceNChars.xaml
    /// </summary>
    public partial class MethodReplaceNChars : BaseRenameMethod
    {
        /// <summary>
        /// Defaults replace one character at position 1, counted from the start.
        /// </summary>
        MethodReplaceNCharsVM vm = new MethodReplaceNCharsVM
        {
            MethodName = "Replace N Chars",
            StartPos = 1,
            CountFromStart = true,
            CountFromEnd = false,
            NumberOfChars = 1,
        };

        public MethodReplaceNChars()
        {
            this.InitializeComponent();
            this.methodVM = vm;
            this.DataContext = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            var strLength = fileEntity.NewFileName.Length;

            // CountFromEnd is not read; any state other than CountFromStart takes the from-end
            // branch.
            if (vm.CountFromStart)
            {
                // When StartPos lies past the end of the name, this branch leaves the name
                // untouched.
                if (strLength >= vm.StartPos)
                {
                    // Converts the 1-based position to a 0-based index.
                    var startPos = vm.StartPos - 1;
                    // Clamps the count to the characters that remain. Example: "abcdef" with
                    // StartPos 5 and N 3 gives startPos 4. The test 6 > 7 is false, so cntChars is
                    // 2 and "ef" is replaced.
                    var cntChars = strLength > startPos + vm.NumberOfChars ? vm.NumberOfChars : strLength - startPos;
                    fileEntity.NewFileName = fileEntity.NewFileName.Remove(startPos, cntChars);
                    fileEntity.NewFileName = fileEntity.NewFileName.Insert(startPos, ucReplace.GetReplace(fileEntity));
                }
            }

            else
            {
                // From the end, StartPos 1 points at the last character. Example: "abcdef" with
                // StartPos 2 gives index 4.
                var startPos = strLength - vm.StartPos;
                // A position at or beyond the name's length starts the run at index 0 instead of
                // going negative.
                if (strLength <= vm.StartPos)
                    startPos = 0;
                var cntChars = strLength > startPos + vm.NumberOfChars ? vm.NumberOfChars : strLength - startPos;
                fileEntity.NewFileName = fileEntity.NewFileName.Remove(startPos, cntChars);
                fileEntity.NewFileName = fileEntity.NewFileName.Insert(startPos, ucReplace.GetReplace(fileEntity));
            }

            return fileEntity.NewFileName != fileEntity.FileName;
        }

        public override bool VerifyEntry()
        {
            VerifyMessage = string.Empty;

            if(vm.NumberOfChars < 1)
            {
                VerifyMessage += "Enter replace character numbers! ";
            }
            if(vm.StartPos < 1)
            {
                VerifyMessage += "Enter valid start position! ";
            }
            bool replaceVerify = ucReplace.VerifyEntry();

            VerifyMessage += ucReplace.VerifyMessage;
            // All three conditions must hold, and their messages accumulate so every problem is
            // reported.
            return replaceVerify && vm.NumberOfChars >= 1 && vm.StartPos >= 1;
        }
    }
}
