/*
 * Code-behind that only loads the control's XAML content through InitializeComponent and adds no
 * logic of its own.
 */
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for CalibrationSheetControl.xaml
    /// </summary>
    public partial class CalibrationSheetControl : UserControl
    {
        public CalibrationSheetControl()
        {
            InitializeComponent();
        }
    }
}
