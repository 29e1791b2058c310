using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page5Control.xaml
    /// </summary>
    public partial class Page5Control : UserControl
    {
        public Page5Control()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
