/*
 * Changes the letter case of the working file name using the current culture's case rules. Four
 * flags choose the mode. Rename tests them in a fixed order (upper, lower, capital, title), so the
 * first flag that is set wins and the rest are ignored. VerifyEntry only requires that at least
 * one flag is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    /// <summary>
    /// Interaction logic for MethodChangeCase.xaml
    /// </summary>
    public partial class MethodChangeCase : BaseRenameMethod
    {
        MethodChangeCaseVM vm = new MethodChangeCaseVM
        {
            MethodName = "Change Case",
            Title = true,
        };

        public MethodChangeCase()
        {
            this.InitializeComponent();

            // The culture is read once, in the constructor. A later change to the current culture
            // does not affect this instance.
            textInfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            this.methodVM = vm;
            this.DataContext = vm;
        }

        /// <summary>
        /// Holds the culture-specific casing rules used by every branch of Rename.
        /// </summary>
        System.Globalization.TextInfo textInfo;

        public override bool Rename(FileEntity fileEntity)
        {
            if (vm.UpperCase)
            {
                fileEntity.NewFileName = textInfo.ToUpper(fileEntity.NewFileName);
                // Every casing branch returns true even when the name is unchanged, unlike the
                // other methods, which compare against FileName.
                return true;
            }
            if (vm.LowerCase)
            {
                fileEntity.NewFileName = textInfo.ToLower(fileEntity.NewFileName);
                return true;
            }
            if (vm.Capital)
            {
                // Upper-cases the first character and lower-cases the rest. An empty name, left by
                // an earlier step, stays empty.
                if (fileEntity.NewFileName.Length > 0)
                    fileEntity.NewFileName = textInfo.ToUpper(fileEntity.NewFileName.Substring(0, 1)) + textInfo.ToLower(fileEntity.NewFileName.Substring(1));
                return true;
            }
            if (vm.Title)
            {
                // ToTitleCase leaves words that are entirely upper case as they are. Lower-casing
                // first makes "MY FILE" become "My File" instead of staying "MY FILE". That
                // lower-casing uses String.ToLower rather than textInfo.
                fileEntity.NewFileName = textInfo.ToTitleCase(fileEntity.NewFileName.ToLower());
                return true;
            }
            // Reached only when no flag is set; the name is left untouched.
            return false;
        }

        public override bool VerifyEntry()
        {
            VerifyMessage = string.Empty;
            // Fails only when all four flags are false; the message is then appended.
            bool result = vm.UpperCase || vm.LowerCase || vm.Capital || vm.Title;

            if(!result)
            {
                VerifyMessage += "Select at least one change case method! ";
            }

            return result;
        }
    }

    public class MethodChangeCaseVM : MethodVM
    {
        public bool UpperCase { get { return Get<bool>(); } set { Set(value); } }
        public bool LowerCase { get { return Get<bool>(); } set { Set(value); } }
        public bool Capital { get { return Get<bool>(); } set { Set(value); } }
        public bool Title { get { return Get<bool>(); } set { Set(value); } }
    }
}
