using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page5FA20Control.xaml
    /// </summary>
    public partial class Page5FA20Control : UserControl
    {
        public Page5FA20Control()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
