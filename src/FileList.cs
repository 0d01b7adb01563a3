/*
 * Observable collection of file entities, so bound views see items added and removed.
 */
namespace WelvaTix
{
  public class FileList : System.Collections.ObjectModel.ObservableCollection<FileEntity>
  {
  }
}
