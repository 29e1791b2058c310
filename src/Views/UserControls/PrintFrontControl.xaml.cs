using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for PrintFrontControl.xaml
    /// </summary>
    public partial class PrintFrontControl : UserControl
    {
        public PrintFrontControl()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
