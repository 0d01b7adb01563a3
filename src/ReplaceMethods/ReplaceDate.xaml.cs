/*
 * Builds a date string to put into names, using settings the date editor binds to. The base date
 * is the current time, the file's proposed new date or a custom date. An optional offset in a
 * chosen unit is then added, and the result is formatted with the user's format string.
 * VerifyEntry runs the same path without a file, to catch a bad format or an offset that goes out
 * of range.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix.ReplaceMethods
{
  public class ReplaceDateVM : ReplaceVM
  {
    public string DateFormat {
      get { return Get<string>(); }
      set { Set(value); }
    }
    public bool DateToday {
      get { return Get<bool>(); }
      set { Set(value); }
    }
    public bool DateFileDate {
      get { return Get<bool>(); }
      set { Set(value); }
    }
    public bool DateCustomDate {
      get { return Get<bool>(); }
      set { Set(value); }
    }
    public DateTime CustomDate {
      get { return Get<DateTime>(); }
      set { Set(value); }
    }
    public int DateAdjust {
      get { return Get<int>(); }
      set { Set(value); }
    }
    public int DateAdjustUnits {
      get { return Get<int>(); }
      set { Set(value); }
    }
  }

  /// <summary>
  /// Interaction logic for ReplaceDate.xaml
  /// </summary>
  public partial class ReplaceDate : BaseReplaceMethod
  {
    /// <summary>
    /// By default this gives today's date as year-month-day with no offset; this one instance is
    /// both the DataContext and the shared replaceVM.
    /// </summary>
    ReplaceDateVM vm = new ReplaceDateVM() { ReplaceName = "Date", DateFormat = "yyyy-MM-dd", DateToday = true, CustomDate = DateTime.Now, DateAdjust = 0 };

    public ReplaceDate()
    {
      InitializeComponent();

      this.DataContext = vm;
      replaceVM = vm;
    }

    /// <summary>
    /// Will return replacement string
    /// </summary>
    /// <param name="fileEntity">Current file/directory</param>
    /// <returns>Replacement string</returns>
    public override string GetReplace(FileEntity fileEntity)
    {
      var theDate = DateTime.Now;

      // Without a file, as in VerifyEntry, the file-date option falls through to the custom-date
      // check, so the current time is used unless custom date is also on.
      if (vm.DateFileDate && fileEntity != null)
      {
        theDate = fileEntity.NewFileDate;
      }
      else if (vm.DateCustomDate)
      {
        theDate = vm.CustomDate;
      }

      switch (vm.DateAdjust)
      {
        case 0:
          break;

        default:
          // Unit 1 is months, 2 years, 3 hours, 4 minutes and 5 seconds; 0 or any other value
          // means days. For example, an offset of -2 with unit 1 moves back two months.
          switch (vm.DateAdjustUnits)
          {
            case 1:
              theDate = theDate.AddMonths(vm.DateAdjust);
              break;

            case 2:
              theDate = theDate.AddYears(vm.DateAdjust);
              break;

            case 3:
              theDate = theDate.AddHours(vm.DateAdjust);
              break;

            case 4:
              theDate = theDate.AddMinutes(vm.DateAdjust);
              break;

            case 5:
              theDate = theDate.AddSeconds(vm.DateAdjust);
              break;

            case 0:
            default:
              theDate = theDate.AddDays(vm.DateAdjust);
              break;
          }
          break;
      }

      return theDate.ToString(vm.DateFormat);
    }

    /// <summary>
    /// Verify the entry, and return any errors in "VerifyMessage".
    /// </summary>
    /// <returns>TRUE = no errors</returns>
    public override bool VerifyEntry()
    {
      bool result = true;
      VerifyMessage = string.Empty;

      try
      {
        // A null file makes GetReplace use the current or custom date; any exception from the
        // offset or the format string becomes the message.
        GetReplace(null);
      }
      catch (Exception exc)
      {
        VerifyMessage = VerifyMessage + exc.Message;
        result = false;
      }

      return result;
    }
  }
}
