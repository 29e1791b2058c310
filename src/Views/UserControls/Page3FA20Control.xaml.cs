/*
 * Code-behind for Page3FA20Control; the constructor only initializes the components defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page3FA20Control.xaml
    /// </summary>
    public partial class Page3FA20Control : UserControl
    {
        public Page3FA20Control()
        {
            InitializeComponent();
        }
    }
}
