/*
 * Shared bindable settings for replace methods: a display name plus prefix and suffix text.
 */
using System;
using System.Windows;

namespace WelvaTix.ReplaceMethods
{
  [Serializable]
  public class ReplaceVM : BindableClass
  {
    public string ReplaceName {
      get { return Get<string>(); }
      set { Set(value); }
    }
    public string ReplacePrefix {
      get { return Get<string>(); }
      set { Set(value); }
    }
    public string ReplaceSuffix {
      get { return Get<string>(); }
      set { Set(value); }
    }

    public ReplaceVM()
    {
      // Prefix and suffix start empty rather than null.
      ReplacePrefix = string.Empty;
      ReplaceSuffix = string.Empty;
    }
  }
}
