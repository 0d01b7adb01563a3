using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
  public class ReplaceGUIDVM : ReplaceVM
  {
    /// <summary>
    /// A flag exposed to the UI that selects upper-case output.
    /// </summary>
    public bool UpperCase
    {
      get { return Get<bool>(); }
      set { Set(value); }
    }
  }
}
