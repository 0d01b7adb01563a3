using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
  public class ReplaceEmptyTextVM : ReplaceVM
  {
  }

  /// <summary>
  /// Interaction logic for ReplaceEmptyText.xaml
  /// </summary>
  public partial class ReplaceEmptyText : BaseReplaceMethod
  {
    /// <summary>
    /// This step always produces an empty string, which removes the selected text.
    /// </summary>
    ReplaceEmptyTextVM vm = new ReplaceEmptyTextVM() { ReplaceName = "Empty Text (delete)" };

    public ReplaceEmptyText()
    {
      InitializeComponent();

      this.DataContext = vm;
      replaceVM = vm;
    }

    /// <summary>
    /// Always returns an empty string.<br/>
    /// Nothing will appear, to delete a selected text.
    /// </summary>
    /// <param name="fileEntity"></param>
    /// <returns></returns>
    public override string GetReplace(FileEntity fileEntity)
    {
      return "";
    }

    /// <summary>
    /// With no settings to check, verification always passes.
    /// </summary>
    public override bool VerifyEntry()
    {
      return true;
    }
  }
}
