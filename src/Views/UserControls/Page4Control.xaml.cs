using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page4Control.xaml
    /// </summary>
    public partial class Page4Control : UserControl
    {
        public Page4Control()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
