// Stand-in for MahApps.Metro, which the package registry does not serve: a small window owned by
// the calling window, with a message, a progress bar from 0 to 1 and a Cancel button. Like a
// MahApps dialog, it keeps the calling window from taking input until it is closed.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public class ProgressDialogController
    {
        private readonly Window owner;
        private readonly Window window;
        private readonly TextBlock message;
        private readonly ProgressBar progress;
        private readonly Button cancel;

        public bool IsCanceled { get; private set; }

        internal ProgressDialogController(Window owner, string title, string text, bool isCancelable)
        {
            this.owner = owner;
            message = new TextBlock { Text = text, Margin = new Thickness(5) };
            progress = new ProgressBar { Minimum = 0, Maximum = 1, Width = 350, Height = 20, Margin = new Thickness(5) };
            cancel = new Button { Content = "Cancel", Width = 80, Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Right };
            cancel.Click += (sender, e) => IsCanceled = true;
            SetCancelable(isCancelable);

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(message);
            panel.Children.Add(progress);
            panel.Children.Add(cancel);

            window = new Window
            {
                Title = title,
                Owner = owner,
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.Show();
            owner.IsEnabled = false;
        }

        public void SetCancelable(bool value)
        {
            cancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetProgress(double value)
        {
            progress.Value = value;
        }

        public void SetMessage(string text)
        {
            message.Text = text;
        }

        public Task CloseAsync()
        {
            owner.IsEnabled = true;
            window.Close();
            return Task.FromResult(0);
        }
    }
}
