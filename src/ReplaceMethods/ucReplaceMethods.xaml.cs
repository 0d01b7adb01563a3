/*
 * Hosts a drop-down of replace methods, each a single control instance registered under its view
 * model's ReplaceName, and shows the selected one in a container grid. VerifyEntry and GetReplace
 * forward to the selected method. AfterDeSerialize restores a saved selection by matching view
 * model types.
 */
using WelvaTix.ReplaceMethods;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
    /// <summary>
    /// Interaction logic for ucReplaceMethods.xaml
    /// </summary>
    public partial class ucReplaceMethods : UserControl
    {
        public BaseReplaceMethod replaceMethod;

        public string VerifyMessage { get; set; }

        /// <summary>
        /// Each method type gets one instance for the life of this control, so its settings and
        /// counters persist while the user switches between methods.
        /// </summary>
        Dictionary<string, BaseReplaceMethod> ReplaceList = new Dictionary<string, BaseReplaceMethod>(); //name, replace type

        public ucReplaceMethods()
        {
            InitializeComponent();
            AddReplaceToReplacesList(typeof(ReplaceSimpleText));
            AddReplaceToReplacesList(typeof(ReplaceEmptyText));
            AddReplaceToReplacesList(typeof(ReplaceAutoNumber));
            AddReplaceToReplacesList(typeof(ReplaceFolderNames));
            AddReplaceToReplacesList(typeof(ReplaceDate));
            AddReplaceToReplacesList(typeof(ReplaceGUID));

            // The combo box lists the registered names, and index 0 picks the first method that
            // was added.
            cbReplaceMethods.ItemsSource = ReplaceList.Keys;
            cbReplaceMethods.SelectedIndex = 0;
        }

        public void AfterDeSerialize(ReplaceVM loadedVM)
        {
            foreach (var replaceEntry in ReplaceList)
            {
                // Matches on the runtime view model type, then copies the loaded values into the
                // registered instance's existing view model, which remains that control's
                // DataContext.
                if (replaceEntry.Value.replaceVM.GetType() == loadedVM.GetType())
                {
                    replaceMethod = replaceEntry.Value;
                    loadedVM.CopyTo(replaceMethod.replaceVM);
                    cbReplaceMethods.SelectedValue = replaceEntry.Key;
                    break;
                }
            }
        }

        private void AddReplaceToReplacesList( Type replaceType)
        {
            var replaceMethod = (BaseReplaceMethod)Activator.CreateInstance(replaceType);

            // Dictionary.Add throws on a duplicate key, so each registered method needs a distinct
            // ReplaceName.
            ReplaceList.Add(replaceMethod.replaceVM.ReplaceName, replaceMethod);
        }

        public string GetReplace(FileEntity fileEntity)
        {
            if (replaceMethod == null) return "";
            // Wraps the method's text in the prefix and suffix kept on its view model; with no
            // method selected, the result is an empty string.
            return replaceMethod.replaceVM.ReplacePrefix + replaceMethod.GetReplace(fileEntity) + replaceMethod.replaceVM.ReplaceSuffix;
        }

        public bool VerifyEntry()
        {
            if (replaceMethod == null)
            {
                VerifyMessage = "Select replace method!";
                return false;
            }

            bool validEntry = replaceMethod.VerifyEntry();
            this.VerifyMessage = replaceMethod.VerifyMessage;

            return validEntry;
        }

        private void cbReplaceMethods_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbReplaceMethods.SelectedItem != null)
            {
                replaceMethod = ReplaceList[(string)cbReplaceMethods.SelectedItem];
                if (replaceMethod != null)
                {
                    // Clearing first keeps exactly one method control in the grid, since a WPF
                    // element can be the child of only one parent at a time.
                    gdMethodContainer.Children.Clear();
                    gdMethodContainer.Children.Add(replaceMethod);
                }
            }
        }
    }
}
