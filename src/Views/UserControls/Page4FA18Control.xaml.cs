/*
 * Code-behind for Page4FA18Control; the constructor only initializes the components defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for Page4FA18Control.xaml
    /// </summary>
    public partial class Page4FA18Control : UserControl
    {
        public Page4FA18Control()
        {
            InitializeComponent();
        }
    }
}
