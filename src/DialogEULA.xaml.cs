/*
 * Shows the given licence text; Accept sets DialogResult to true and Decline to false, which
 * closes a window opened with ShowDialog and returns that value to the caller.
 */
using System.Windows;

namespace WelvaTix
{
    /// <summary>
    /// Interaction logic for DialogEULA.xaml
    /// </summary>
    public partial class DialogEULA : Window
    {
        public DialogEULA(string eula)
        {
            InitializeComponent();
            txtEula.Text = eula;
        }

        private void btnAccept_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnDecline_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
