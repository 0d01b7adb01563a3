/*
 * Runs a regular-expression replace over the pending file name. The view model's keyword is the
 * pattern, the embedded replace control's output is the replacement, and case can optionally be
 * ignored.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    public class MethodRegexReplaceVM : MethodVM
    {
        public string FindKeyword { get { return Get<string>(); } set { Set(value); } }
        public bool IgnoreCase { get { return Get<bool>(); } set { Set(value); } }
    }

    /// <summary>
    /// Interaction logic for MethodRegexReplace.xaml
    /// </summary>
    public partial class MethodRegexReplace : BaseRenameMethod
    {
        private MethodRegexReplaceVM vm = new MethodRegexReplaceVM() { MethodName = "Regex Replace" };

        public MethodRegexReplace()
        {
            InitializeComponent();

            this.DataContext = vm;
            methodVM = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            // The replacement goes through Regex substitution, so "$1" or "$0" in the produced
            // text refers to captured groups. Every match in the name is replaced.
            fileEntity.NewFileName = 
                Regex.Replace(fileEntity.NewFileName, vm.FindKeyword, ucReplace.GetReplace(fileEntity), vm.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
            return fileEntity.NewFileName != fileEntity.FileName;
        }

        public override bool VerifyEntry()
        {
            bool result = true;
            VerifyMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(vm.FindKeyword))
            {
                VerifyMessage += "Enter Find Keyword!";
                result = false;
            }
            // Using &= keeps both checks running so both messages are collected, with the keyword
            // message first.
            result &= ucReplace.VerifyEntry();
            VerifyMessage += ucReplace.VerifyMessage;
            
            return result;
        }
    }
}
