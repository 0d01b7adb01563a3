/*
 * Sets every entry's pending creation date to the date held in the bound view model, which starts
 * at the time the control is built; Rename applies it to directories as well as files and always
 * reports a change.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    public class MethodCreationDateVM : MethodVM
    {
        public DateTime CreationDate { get { return Get<DateTime>(); } set { Set(value); } }
    }

    public partial class MethodCreationDate : BaseRenameMethod
    {
        private MethodCreationDateVM vm = new MethodCreationDateVM() 
            { MethodName = "Change Creation Date", CreationDate = DateTime.Now };

        public MethodCreationDate()
        {
            InitializeComponent();

            methodVM = vm;
            this.DataContext = vm;
        }

        public override bool Rename(FileEntity fileEntity)
        {
            fileEntity.NewFileDate = vm.CreationDate;
            return true;
        }

        public override bool VerifyEntry()
        {
            // DateTime.MinValue is the default DateTime, so this rejects a view model date left at
            // its default value.
            if (vm.CreationDate == DateTime.MinValue)
            {
                VerifyMessage = "Select Date for the Creation Date Change!";
                return false;
            }
            return true;
        }
    }
}
