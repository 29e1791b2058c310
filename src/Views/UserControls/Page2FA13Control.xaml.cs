/*
 * Code-behind for the Page2FA13Control user control; its constructor just loads the layout
 * declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page2FA13Control.xaml
    /// </summary>
    public partial class Page2FA13Control : UserControl
    {
        public Page2FA13Control()
        {
            InitializeComponent();
        }
    }
}
