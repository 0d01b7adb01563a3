/*
 * Collects a folder, a name filter and optional size and date criteria, checks them, and asks the
 * main window to search when they pass. The folder dialog remembers the last chosen path for its
 * next opening.
 */
using WelvaTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Shapes;

namespace WelvaTix
{
  /// <summary>
  /// Interaction logic for ucPathSelector.xaml
  /// </summary>
  public partial class ucPathSelector : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// List of managed files and directories
    /// </summary>
    public FileList fileList = null;

    /// <summary>
    /// File size to verify
    /// </summary>
    private long fileSize = 0;
    /// <summary>
    /// File date/time to verify
    /// </summary>
    private DateTime fileDate = DateTime.Now;
    /// <summary>
    /// Path for folder selection dialog
    /// </summary>
    private string lastPath = "";
    /// <summary>
    /// Error message from VerifyFields
    /// </summary>
    private string ErrorMessage = "";

    public ucPathSelector()
    {
      InitializeComponent();
    }

    private void btnSelectPath_Click(object sender, RoutedEventArgs e)
    {
      using (var dialog = new FolderBrowserDialog())
      {
        // The dialog opens at the last chosen folder; lastPath changes only when the user confirms
        // with OK.
        dialog.SelectedPath = lastPath;
        if (dialog.ShowDialog() != DialogResult.OK)
        {
          return;
        }
        txtPath.Text = dialog.SelectedPath;
        lastPath = dialog.SelectedPath;
      }
    }

    /// <summary>
    /// Returns false at the first failing check and leaves its text in ErrorMessage for
    /// btnSearch_Click to show.
    /// </summary>
    private bool VerifyFields()
    {
      ErrorMessage = string.Empty;
      if (string.IsNullOrWhiteSpace(txtPath.Text))
      {
        ErrorMessage = "Enter path to select files and directories!";
        return false;
      }
      if (!System.IO.Directory.Exists(txtPath.Text))
      {
        ErrorMessage = "Entered path does not exists!";
        return false;
      }

      if (string.IsNullOrWhiteSpace(txtFilter.Text))
      {
        // A blank filter is replaced, in the text box itself, with a pattern that matches every
        // name.
        txtFilter.Text = "*.*";
      }

      if (cbFileSize.IsChecked == true)
      {
        int sz = 0;
        // While its checkbox is on, the size is only checked to parse as an int: 1024 passes and
        // 1.5 fails.
        if (!int.TryParse(txtFileSize.Text, out sz))
        {
          ErrorMessage = "Entered valid file size!";
          return false;
        }
      }
      if (cbFileDate.IsChecked == true)
      {
        if (dpFileDate.SelectedDate == null)
        {
          ErrorMessage = "Select date to verify!";
          return false;
        }
        // The picked date is kept in fileDate only when the date filter is on.
        fileDate = dpFileDate.SelectedDate.Value;
      }

      return true;
    }

    private void btnSearch_Click(object sender, RoutedEventArgs e)
    {
      if (!VerifyFields())
      {
        App.ShowError(ErrorMessage);
        return;
      }
      App.mainWindow.Search();
    }
  }
}
