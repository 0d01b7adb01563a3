using System.Windows;

namespace WelvaTix
{
    /// <summary>
    /// Interaction logic for DialogLogView.xaml
    /// </summary>
    public partial class DialogLogView : Window
    {
        public DialogLogView()
        {
            InitializeComponent();
        }
    }
}
