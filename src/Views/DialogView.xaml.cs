/*
 * Code-behind for the DialogView window; the constructor only builds the content declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace IxtaVia.Views
{
    /// <summary>
    /// Interaction logic for DialogView.xaml
    /// </summary>
    public partial class DialogView : Window
    {
        public DialogView()
        {
            InitializeComponent();
        }
    }
}
