// Stand-in for MahApps.Metro, which the package registry does not serve: message and progress
// dialogs as plain modal message boxes and a small progress window owned by the calling window.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public static class DialogManager
    {
        /// <summary>
        /// Shows OK, or Yes and No, and returns Affirmative for OK or Yes.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative)
        {
            MessageBoxResult answer = MessageBox.Show(window, message, title,
                style == MessageDialogStyle.AffirmativeAndNegative ? MessageBoxButton.YesNo : MessageBoxButton.OK);

            return Task.FromResult(answer == MessageBoxResult.OK || answer == MessageBoxResult.Yes
                ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
        }

        public static Task<ProgressDialogController> ShowProgressAsync(MetroWindow window, string title, string message,
            bool isCancelable)
        {
            return Task.FromResult(new ProgressDialogController(window, title, message, isCancelable));
        }
    }
}
