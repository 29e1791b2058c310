/*
 * Scales the licence view's content, either by a fixed factor picked in the zoom combo box or, in
 * auto mode, by the largest factor that fits the scroll viewer. A NaN selection turns auto mode
 * on, and every size change then recomputes the fit.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Views.UserControls
{
    /// <summary>
    /// Interaction logic for LicenceControl.xaml
    /// </summary>
    public partial class LicenceControl : UserControl
    {
        /// <summary>
        /// True while the combo box selection is NaN; only then does resizing re-fit the content.
        /// </summary>
        private bool bAutoZoom;

        public LicenceControl()
        {
            InitializeComponent();
        }

        private void IDC_COMBO_ZOOM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox oCombo = sender as ComboBox;
                object oValue = oCombo.SelectedValue;
                double dValue;
                // A SelectedValue that is not a double is ignored, so the current scale and mode
                // stay as they are.
                if (oValue is double)
                {
                    dValue = (double)oValue;
                    if (double.IsNaN(dValue))
                    {
                        bAutoZoom = true;
                        AutoZoomUpdate();
                    }
                    else
                    {
                        bAutoZoom = false;
                        m_oScale.ScaleX = dValue;
                        m_oScale.ScaleY = dValue;
                    }
                }
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bAutoZoom)
            {
                AutoZoomUpdate();
            }
        }

        /// <summary>
        /// The 10-pixel margin and the minimum of both ratios keep the whole content visible.
        /// Example: a scroll viewer of 810×610 and content of 800×400 give 1.0 and 1.5, so the
        /// scale is 1.0.
        /// </summary>
        private void AutoZoomUpdate()
        {
            double dScaleWidth, dScaleHeight;
            dScaleWidth = (m_oScroll.ActualWidth - 10.0d) / m_oContent.Width;
            dScaleHeight = (m_oScroll.ActualHeight - 10.0d) / m_oContent.Height;
            double dScale = Math.Min(dScaleWidth, dScaleHeight);
            m_oScale.ScaleX = dScale;
            m_oScale.ScaleY = dScale;
        }
    }
}
