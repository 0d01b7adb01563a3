/*
 * Inserts a newly generated GUID in upper or lower case, and shows a sample in the chosen case in
 * the editor.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
  public class ReplaceGUIDVM : ReplaceVM
  {
    public bool UpperCase
    {
      get { return Get<bool>(); }
      set { Set(value); }
    }
  }

  /// <summary>
  /// Interaction logic for ReplaceGUID.xaml
  /// </summary>
  public partial class ReplaceGUID : BaseReplaceMethod
  {
    private ReplaceGUIDVM vm = new ReplaceGUIDVM() { ReplaceName = "Globally Unique Identifier (GUID)" };
        
    public ReplaceGUID()
    {
      InitializeComponent();

      replaceVM = vm;
      this.DataContext = vm;

      // Fills the sample label once at start-up; the handler does not read its sender or event
      // arguments, so null is passed.
      SetSampleGUID(null, null);
    }

    public override string GetReplace(FileEntity fileEntity)
    {
      string replaceText = string.Empty;
      // A new GUID is drawn on every call, so each file gets a different value.
      if (vm.UpperCase)            
        replaceText = System.Guid.NewGuid().ToString().ToUpper();            
      else            
        replaceText = System.Guid.NewGuid().ToString().ToLower();            

      return replaceText;
    }

    public void SetSampleGUID(object sender, RoutedEventArgs e)
    {
      if (vm.UpperCase)
        lblSampleGUID.Content = System.Guid.NewGuid().ToString().ToUpper();
      else
        lblSampleGUID.Content = System.Guid.NewGuid().ToString().ToLower();
    }
  }
}
