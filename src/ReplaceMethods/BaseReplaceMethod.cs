using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
  public class BaseReplaceMethod : UserControl
  {
    public string VerifyMessage { get; set; }

    public ReplaceVM replaceVM { get; set; }

    public BaseReplaceMethod()
    {
    }

    /// <summary>
    /// Builds a fresh instance of the runtime type through its parameterless constructor. No
    /// settings are copied.
    /// </summary>
    public BaseReplaceMethod Clone()
    {
      return (BaseReplaceMethod)Activator.CreateInstance(this.GetType());
    }

    /// <summary>
    /// Will return replacement string
    /// </summary>
    /// <param name="fileEntity">Current file/directory</param>
    /// <returns>Replacement string</returns>
    public virtual string GetReplace(FileEntity fileEntity)
    {
      // The default replacement is empty. Subclasses override this to produce their text.
      return "";
    }

    /// <summary>
    /// Verify the entry, and return any errors in "VerifyMessage".
    /// </summary>
    /// <returns>TRUE = no errors</returns>
    public virtual bool VerifyEntry()
    {
      VerifyMessage = string.Empty;
      return true;
    }
  }
}
