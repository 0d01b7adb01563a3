using System;
using System.IO;
using System.Linq;

namespace WelvaTix
{
  /// <summary>
  /// Single file element
  /// </summary>
  public class FileEntity : BindableClass
  {
    /// <summary>
    /// Internal - File attributes befor rename
    /// </summary>
    public FileAttributes oldFileAttr = FileAttributes.Normal;
    /// <summary>
    /// Internal - File attributes after rename
    /// </summary>
    public FileAttributes newFileAttr = FileAttributes.Normal;

    /// <summary>
    /// File key for sorting
    /// </summary>
    public int Order {
      get { return Get<int>(); }
      set { Set(value); }
    }
    /// <summary>
    /// TRUE = file, FALSE = directory
    /// </summary>
    public bool IsFile {
      get { return Get<bool>(); }
      set { Set(value); }
    }
    /// <summary>
    /// TRUE if file/directory selected for rename
    /// </summary>
    public bool Selected {
      get { return Get<bool>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file/directory name
    /// </summary>
    public string FileName {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file/directory name without extension
    /// </summary>
    public string FileNameOnly {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file extension
    /// </summary>
    public string FileExt {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file attributes
    /// </summary>
    public string FileAttr {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file path
    /// </summary>
    public string FilePath {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file size
    /// </summary>
    public string FileSize {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Current file date and time
    /// </summary>
    public DateTime FileDate {
      get { return Get<DateTime>(); }
      set { Set(value); }
    }
    /// <summary>
    /// TRUE if file/directory was renamed
    /// </summary>
    public bool Renamed {
      get { return Get<bool>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Proposed file/directory new name
    /// </summary>
    public string NewFileName {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Proposed file new extension
    /// </summary>
    public string NewExtension {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Proposed file new date and time
    /// </summary>
    public DateTime NewFileDate {
      get { return Get<DateTime>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Proposed file new attributes
    /// </summary>
    public string NewAttributes {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Proposed file/directory rename by method
    /// </summary>
    public string RenamedSteps {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// Any logs from rename method
    /// </summary>
    public string Log {
      get { return Get<string>(); }
      set { Set(value); }
    }
    /// <summary>
    /// TRUE if error encountered while renaming the file/directory
    /// </summary>
    public bool Error {
      get { return Get<bool>(); }
      set { Set(value); }
    }

    /// <summary>
    /// Resets the result state and seeds each proposed value from the current one, so the rename
    /// steps start from the unchanged name, date and attributes.
    /// </summary>
    public void BeforeRename()
    {
      Renamed = false;
      Error = false;
      Log = string.Empty;

      NewFileName = FileNameOnly;
      NewExtension = FileExt;
      NewFileDate = FileDate;
      NewAttributes = FileAttr;
      RenamedSteps = string.Empty;
      newFileAttr = oldFileAttr;
    }

    /// <summary>
    /// Applies the proposed name, creation date and attributes in that order. It stops at the first
    /// failure, logs it, sets Error and returns false; any earlier changes are kept.
    /// </summary>
    public bool Rename()
    {
      var newName = NewFileName;
      var oldName = FileName;
      var oldPath = Path.Combine(FilePath, oldName);
      var newPath = Path.Combine(FilePath, newName);

      // Upper-case copies let a change of case only, such as "a.txt" to "A.txt", be told apart
      // from a move onto another entry.
      var oldUpItem = oldPath.ToUpper();
      var newUpItem = newPath.ToUpper();

      if (newName != oldName)
      {
        if (IsFile)
        {
          if (!File.Exists(oldPath))
          {
            AddLog("The original file does not exists!");
            Error = true;
            return false;
          }
          // An existing target counts as a clash only when it is a different path; for a change of
          // case only, File.Exists finds the source itself.
          if (File.Exists(newPath) && oldUpItem != newUpItem)
          {
            AddLog("The target file already exists, File : {0}!", newPath);
            Error = true;
            return false;
          }
          try
          {
            var newPathFilePath = Path.GetDirectoryName(newPath);
            if (!Directory.Exists(newPathFilePath))
            {
              // NewFileName may hold a relative subpath, so the target folder is created before
              // the move.
              Directory.CreateDirectory(newPathFilePath);
            }
            File.Move(oldPath, newPath);
          }
          catch (Exception exrm)
          {
            AddLog("File rename failed : {0}!", exrm.Message);
            Error = true;
            return false;
          }
        }
        else
        {
          // A case-only directory rename goes through a temporary name of the form oldPath + "_" +
          // random name. Directory.Move rejects a source and target that differ only in case.
          if (oldUpItem == newUpItem)
          {
            try
            {
              var tmpPath = oldPath + "_" + Path.GetRandomFileName();
              // A new random name is drawn until none of that name exists, so the temporary move
              // never lands on an existing directory.
              while (Directory.Exists(tmpPath))
              {
                tmpPath = oldPath + "_" + Path.GetRandomFileName();
              }
              Directory.Move(oldPath, tmpPath);
              Directory.Move(tmpPath, newPath);
            }
            catch (Exception exrm)
            {
              AddLog("Directory case change failed : {0}!", exrm.Message);
              Error = true;
              return false;
            }
          }
          else
          {
            if (!Directory.Exists(oldPath))
            {
              AddLog("The original directory does not exists!");
              Error = true;
              return false;
            }
            if (Directory.Exists(newPath))
            {
              AddLog("The target directory already exists, File : {0}!", newPath);
              Error = true;
              return false;
            }
            try
            {
              Directory.Move(oldPath, newPath);
            }
            catch (Exception exrm)
            {
              AddLog("Directory rename failed : {0}!", exrm.Message);
              Error = true;
              return false;
            }
          }
        }
      }

      // The current fields are refreshed from newPath even when the name is unchanged, so the
      // later steps and any repeat runs use the path on disk.
      FileName = Path.GetFileName(newPath);
      FileNameOnly = Path.GetFileNameWithoutExtension(newPath);
      FileExt = Path.GetExtension(newPath).TrimStart('.');
      FilePath = Path.GetDirectoryName(newPath);

      if (NewFileDate != FileDate)
      {
        try
        {
          // Only the creation time is written. FileDate is updated only after the write succeeds.
          // File.SetCreationTime cannot open a directory on Windows, so folders take the Directory
          // call.
          if (IsFile)
            File.SetCreationTime(newPath, NewFileDate);
          else
            Directory.SetCreationTime(newPath, NewFileDate);
          FileDate = NewFileDate;
        }
        catch (Exception exda)
        {
          AddLog("Change file date failed : {0}!", exda.Message);
          Error = true;
          return false;
        }
      }

      if (NewAttributes != FileAttr)
      {
        try
        {
          // The flag value newFileAttr is written, but the change is detected by comparing the
          // attribute strings NewAttributes and FileAttr.
          File.SetAttributes(newPath, newFileAttr);
          FileAttr = NewAttributes;
        }
        catch (Exception exfa)
        {
          AddLog("Change file attributes failed : {0}!", exfa.Message);
          Error = true;
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// The message is written both to this entry's Log, one line each, and to the application log.
    /// Literal braces in logMessage must be doubled for string.Format.
    /// </summary>
    public void AddLog(string logMessage, params object[] parameters)
    {
      var wholeMessage = string.Format(logMessage, parameters);

      Log = Log + wholeMessage + "\r\n";
      App.WriteLog(wholeMessage);
    }
  }
}
