using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page3Control.xaml
    /// </summary>
    public partial class Page3Control : UserControl
    {
        public Page3Control()
        {
            // Loads the XAML layout. Named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
