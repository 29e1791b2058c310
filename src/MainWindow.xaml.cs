using System.Windows;
using System.Windows.Controls;

namespace IxtaVia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
            DataContext = new ViewModels.CMainWindowViewModel();
        }
    } //public partial class MainWindow : Window
}
