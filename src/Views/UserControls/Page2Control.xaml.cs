using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page2Control.xaml
    /// </summary>
    public partial class Page2Control : UserControl
    {
        public Page2Control()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
