/*
 * Code-behind for the Page2FA22Control user control; its constructor just loads the layout
 * declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page2FA22Control.xaml
    /// </summary>
    public partial class Page2FA22Control : UserControl
    {
        public Page2FA22Control()
        {
            InitializeComponent();
        }
    }
}
