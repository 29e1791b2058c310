using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page1Control.xaml
    /// </summary>
    public partial class Page1Control : UserControl
    {
        public Page1Control()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
