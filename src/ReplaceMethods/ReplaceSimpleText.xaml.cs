/*
 * Supplies the same fixed text from the view model for every entry; VerifyEntry requires that text
 * to be non-blank.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
    public class ReplaceSimpleTextVM : ReplaceVM
    {
        public string SimpleText { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Interaction logic for ReplaceSimpleText.xaml
    /// </summary>
    public partial class ReplaceSimpleText : BaseReplaceMethod
    {
        private ReplaceSimpleTextVM vm = new ReplaceSimpleTextVM() { ReplaceName = "Simple Text" };

        public ReplaceSimpleText()
        {
            InitializeComponent();

            this.DataContext = vm;
            replaceVM = vm;
        }

        /// <summary>
        /// Returns the text unchanged and ignores the entry; ucReplaceMethods adds the prefix and
        /// suffix around it.
        /// </summary>
        public override string GetReplace(FileEntity fileEntity)
        {
            return vm.SimpleText;
        }

        public override bool VerifyEntry()
        {
            bool result = true;
            VerifyMessage = string.Empty;
            // Whitespace-only text such as a single space fails verification, just as null or
            // empty text does.
            if (string.IsNullOrWhiteSpace(vm.SimpleText))
            {
                VerifyMessage += "Enter replace text!";
                result = false;
            }
            return result;
        }
    }
}
