using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace WelvaTix
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static MainWindow mainWindow = null;
        public static bool IsBatchMode = false;
        public static readonly bool IsPro = false;
        public static bool CancelRenaming = false;

        /// <summary>
        /// Started with the path of a rule file, the program runs that rule in batch mode, with no
        /// window shown, and then shuts down.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length < 1)
            {
                new MainWindow().Show();
                return;
            }

            IsBatchMode = true;
            if (!IsPro)
            {
                WriteLog("This feature only allowed in Pro Version!");
                Shutdown();
                return;
            }

            MainWindow window = new MainWindow();
            if (window.OpenSettings(e.Args[0]) && window.Search())
            {
                window.BatchRename();
            }
            Shutdown();
        }

        /// <summary>
        /// Appends the message, with the time, as a line to WelvaTix.log beside the executable.
        /// </summary>
        public static void WriteLog(string format, params object[] args)
        {
            string message = args.Length > 0 ? string.Format(format, args) : format;
            string logFile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "WelvaTix.log");

            File.AppendAllText(logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n", DateTime.Now, message));
        }

        public static void ShowError(string message)
        {
            ShowError(message, null);
        }

        /// <summary>
        /// In batch mode the error goes to the log, else to a message box.
        /// </summary>
        public static void ShowError(string message, Exception exception)
        {
            if (exception != null)
            {
                message += "\r\n" + exception.Message;
            }

            if (IsBatchMode)
            {
                WriteLog(message);
            }
            else
            {
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public static void ShowError(string format, Exception exception, params object[] args)
        {
            ShowError(string.Format(format, args), exception);
        }
    }
}
