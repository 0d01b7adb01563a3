/*
 * Renames entries of the main window's file list on a background task once the panel loads,
 * pushing progress to the UI thread and setting the dialog result to true at the end; Cancel
 * raises a shared App flag that the loop polls.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix {
   public partial class RenameProgress : Window {
      public RenameProgress() {
         InitializeComponent();
      }

      private void StackPanel_Loaded(object sender, RoutedEventArgs e) {
         // Clears any cancel left over from an earlier run.
         App.CancelRenaming = false;
         int totalFiles = App.mainWindow.fileList.Count;
         progressBar.Maximum = totalFiles;
         Task.Factory.StartNew(() => {
            // Counts every entry, skipped or not, so the label shows the position in the whole
            // list.
            int currentFileCounter = 1;
            foreach(var fileEntity in App.mainWindow.fileList) {
               // Checked before each entry, so a rename already underway still finishes.
               if(App.CancelRenaming) {
                  break;
               }
               if(fileEntity.Selected && fileEntity.Renamed) {
                  this.Dispatcher.Invoke(() => {
                     progressBar.Value = currentFileCounter;
                     lblProgress.Content = $"Progress ... {currentFileCounter}/{totalFiles}";
                     lblFilename.Content = fileEntity.FileName;
                  });
                  // The result of Rename replaces this entry's Renamed flag.
                  fileEntity.Renamed = fileEntity.Rename();
               }
               currentFileCounter++;
            }
            // Reached after both completion and cancel.
            this.Dispatcher.Invoke(() => {
               DialogResult = true;
            });
         });
      }

      private void btnCancel_Click(object sender, RoutedEventArgs e) {
         App.CancelRenaming = true;
      }
   }
}
