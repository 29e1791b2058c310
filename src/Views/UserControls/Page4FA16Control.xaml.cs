/*
 * Code-behind for Page4FA16Control; the constructor only initializes the components defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page4FA16Control.xaml
    /// </summary>
    public partial class Page4FA16Control : UserControl
    {
        public Page4FA16Control()
        {
            InitializeComponent();
        }
    }
}
