/*
 * Sets or clears the archive, read-only, hidden and system flags on a file's pending attributes,
 * with one bound view model flag for each. Rename applies all four flags to files and records the
 * result as text; directories are logged and left unchanged.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace WelvaTix.RenameMethods
{
    public class MethodAttributeVM : MethodVM
    {
        public bool AttrArchive { get { return Get<bool>(); } set { Set(value); } }
        public bool AttrReadonly { get { return Get<bool>(); } set { Set(value); } }
        public bool AttrHidden { get { return Get<bool>(); } set { Set(value); } }
        public bool AttrSystem { get { return Get<bool>(); } set { Set(value); } }
    }

    /// <summary>
    /// Interaction logic for MethodAttribute.xaml
    /// </summary>
    public partial class MethodAttribute : BaseRenameMethod
    {
        private MethodAttributeVM vm = new MethodAttributeVM() 
        { MethodName = "Change Attribute", AttrArchive = false, AttrReadonly = false, AttrHidden = false, AttrSystem = false };

        TextInfo textInfo;

        public MethodAttribute()
        {
            InitializeComponent();
            textInfo = CultureInfo.CurrentCulture.TextInfo;

            methodVM = vm;
            this.DataContext = vm;
        }

        /// <summary>
        /// Turns the flag on with OR when setAttr is true, and otherwise clears just that flag by
        /// ANDing with its complement; other bits in newFileAttr keep their values.
        /// </summary>
        private void SetAttr(FileEntity fileEntity, bool setAttr, FileAttributes attr)
        {
            if (setAttr)
                fileEntity.newFileAttr |= attr;
            else
                fileEntity.newFileAttr &= (~(attr));
        }

        public override bool Rename(FileEntity fileEntity)
        {
            if (fileEntity.IsFile)
            {
                SetAttr(fileEntity, vm.AttrArchive, FileAttributes.Archive);
                SetAttr(fileEntity, vm.AttrReadonly, FileAttributes.ReadOnly);
                SetAttr(fileEntity, vm.AttrHidden, FileAttributes.Hidden );
                SetAttr(fileEntity, vm.AttrSystem, FileAttributes.System);
                // FileAttributes is a flags enum, so ToString lists the set flags by name; for
                // example, ReadOnly plus Archive gives "ReadOnly, Archive".
                fileEntity.NewAttributes = fileEntity.newFileAttr.ToString();
            }
            else
            {
                fileEntity.AddLog("No attribute change for directory!");
                return false;
            }
            return true;
        }

        public override bool VerifyEntry()
        {
            return true;
        }
    }
}
