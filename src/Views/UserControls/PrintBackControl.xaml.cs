using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for PrintBackControl.xaml
    /// </summary>
    public partial class PrintBackControl : UserControl
    {
        public PrintBackControl()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
