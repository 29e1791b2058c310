/*
 * Code-behind for a user control; the constructor only loads its XAML content and adds no
 * behaviour in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for LicenceListControl.xaml
    /// </summary>
    public partial class LicenceListControl : UserControl
    {
        public LicenceListControl()
        {
            InitializeComponent();
        }
    }
}
