/*
 * Code-behind for Page2FA20Control; the constructor only initializes the components defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page2FA20Control.xaml
    /// </summary>
    public partial class Page2FA20Control : UserControl
    {
        public Page2FA20Control()
        {
            InitializeComponent();
        }
    }
}
