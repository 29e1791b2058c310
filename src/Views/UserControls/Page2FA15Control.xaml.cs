/*
 * Code-behind for Page2FA15Control; the constructor only initializes the components defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page2FA15Control.xaml
    /// </summary>
    public partial class Page2FA15Control : UserControl
    {
        public Page2FA15Control()
        {
            InitializeComponent();
        }
    }
}
