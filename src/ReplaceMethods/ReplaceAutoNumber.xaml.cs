/*
 * Produces sequential numbers for entries, padded to a fixed width with a repeated prefix
 * character. VerifyEntry resets the counter to StartNumber and builds the padding string, so it
 * has to run before a batch of GetReplace calls. Each GetReplace returns the current number and
 * then advances it by StepBy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace WelvaTix.ReplaceMethods
{
    public class ReplaceAutoNumberVM : ReplaceVM
    {
        public int StartNumber { get { return Get<int>(); } set { Set(value); } }        
        public int StepBy { get { return Get<int>(); } set { Set(value); } }
        public int NumberWidth { get { return Get<int>(); } set { Set(value); } }
        public string PrefixBy { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Interaction logic for ReplaceAutoNumber.xaml
    /// </summary>
    public partial class ReplaceAutoNumber : BaseReplaceMethod
    {
        public ReplaceAutoNumberVM vm = new ReplaceAutoNumberVM()
            { ReplaceName = "Auto Number", StartNumber = 1, StepBy = 1, NumberWidth = 3, PrefixBy = "0" };

        private int currentNumber;

        private string prefixFull = string.Empty;

        public ReplaceAutoNumber()
         {
            InitializeComponent();

            replaceVM = vm;
            this.DataContext = vm;
         }

        public override string GetReplace(FileEntity fileEntity)
        {
            // The magnitude is padded and the sign is added afterwards. With width 3 and prefix
            // "0", 7 gives "007" and -5 gives "-005".
            string sNumber = Math.Abs(currentNumber).ToString();
            if (vm.NumberWidth > 0)
            {
                var numberLength = sNumber.Length;
                if (numberLength < vm.NumberWidth)
                {
                    // prefixFull holds NumberWidth copies of the prefix's first character, so
                    // taking NumberWidth minus the digit count yields exactly the padding needed.
                    // Numbers that already reach the width are left as they are.
                    sNumber = prefixFull.Substring(0, vm.NumberWidth - numberLength) + sNumber;
                }
            }
            if (currentNumber < 0)
                sNumber = "-" + sNumber;
            currentNumber = currentNumber + vm.StepBy;
            return sNumber;
        }

        public override bool VerifyEntry()
        {
            bool result = true;
            VerifyMessage = string.Empty;

            currentNumber = vm.StartNumber;
            
            if (vm.StepBy == 0)
            {
                result = false;
                VerifyMessage += "Enter valid Step By number!";
            }

            if (vm.NumberWidth < 0)
            {
                result = false;
                VerifyMessage += "Enter valid number width!";
            }

            if (vm.NumberWidth > 0 && (vm.PrefixBy != ""))
            {
                prefixFull = new string(vm.PrefixBy[0], vm.NumberWidth);
                    
            }
            else
            {
                // A zero width or an empty prefix turns padding off by clearing both settings in
                // the view model.
                vm.NumberWidth = 0;
                vm.PrefixBy = "";
            }
                return result;
        }        
    }
}
