/*
 * Holds a toggleable crossed state and sizing values for a control whose look comes from its
 * default style. Integer MM-named properties are multiplied by one shared factor into WPF Width,
 * Height and Margin, and into a derived line height the style can read. Height and margin share
 * one routine, so a change to either recomputes both, while width and line thickness each convert
 * on their own. Releasing the left mouse button or the Space key flips m_bCrossed, but only after
 * OnApplyTemplate has attached the handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IxtaVia.CustomControls
{
    /// <summary>
    /// Custom checkbox control that can be changed via mouseclick or spacebar.
    /// </summary>
    public class Crossout : Control
    {
        /// <summary>
        /// Factor applied to every MM-named value before it becomes a WPF size; for example 100
        /// becomes 100 * 0.3779527 = 37.79527 DIP.
        /// </summary>
        private const double c_nMillimetersOneDip = 0.3779527;

        /// <summary>
        /// The default 0 never fires WidthChangedCallback, so Width is left as set elsewhere until
        /// a different value is assigned.
        /// </summary>
        public static readonly DependencyProperty m_nWidthMMProperty
            = DependencyProperty.Register("m_nWidthMM", typeof(int), typeof(Crossout),
                                          new PropertyMetadata(0, new PropertyChangedCallback(WidthChangedCallback)));

        /// <summary>
        /// Both height and margin route to PositioningChangedCallback, because the top margin
        /// depends on the height.
        /// </summary>
        public static readonly DependencyProperty m_nHeightMMProperty
            = DependencyProperty.Register("m_nHeightMM", typeof(int), typeof(Crossout),
                                          new PropertyMetadata(0, new PropertyChangedCallback(HeightChangedCallback)));

        public static readonly DependencyProperty m_oMarginMMProperty
            = DependencyProperty.Register("m_oMarginMM", typeof(Thickness), typeof(Crossout),
                                          new PropertyMetadata(new Thickness(0),
                                                               new PropertyChangedCallback(MarginChangedCallback)));

        /// <summary>
        /// Two-way by default, so a binding on the crossed state writes toggles from the mouse or
        /// Space key back to its source without naming a mode.
        /// </summary>
        public static readonly DependencyProperty m_bCrossedProperty
            = DependencyProperty.Register("m_bCrossed", typeof(bool), typeof(Crossout),
                                          new FrameworkPropertyMetadata(false,
                                                                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty m_oLineColorProperty
            = DependencyProperty.Register("m_oLineColor", typeof(Brush), typeof(Crossout),
                                          new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// The default thickness 10 never fires the callback, which is why the read-only line
        /// height is registered with the matching default 3.779527 = 10 * 0.3779527.
        /// </summary>
        public static readonly DependencyProperty m_nLineThicknessMMProperty
            = DependencyProperty.Register("m_nLineThicknessMM", typeof(int), typeof(Crossout),
                                          new PropertyMetadata(10,
                                                               new PropertyChangedCallback(LineThicknessChangedCallback)));

        /// <summary>
        /// The key stays private, so only LineThicknessChangedCallback can write the derived line
        /// height; other code reads it through m_nLineHeightMMProperty or the getter.
        /// </summary>
        private static readonly DependencyPropertyKey m_nLineHeightMMPropertyKey
            = DependencyProperty.RegisterReadOnly("m_nLineHeightMM", typeof(double), typeof(Crossout),
                                                  new PropertyMetadata(3.779527));

        public static readonly DependencyProperty m_nLineHeightMMProperty
            = m_nLineHeightMMPropertyKey.DependencyProperty;

        public int m_nWidthMM
        {
            get => (int)GetValue(m_nWidthMMProperty);

            set { SetValue(m_nWidthMMProperty, value); }
        }

        private static void WidthChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            // If the cast or assignment throws, the exception is dropped and the previous Width
            // stays.
            try
            {
                ((Control)oObject).Width = (int)oEventArgs.NewValue * c_nMillimetersOneDip;
            }
            catch (Exception)
            {
            }
        }

        public int m_nHeightMM
        {
            get => (int)GetValue(m_nHeightMMProperty);

            set { SetValue(m_nHeightMMProperty, value); }
        }

        private static void HeightChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            PositioningChangedCallback(oObject);
        }

        public Thickness m_oMarginMM
        {
            get => (Thickness)GetValue(m_oMarginMMProperty);

            set { SetValue(m_oMarginMMProperty, value); }
        }

        private static void MarginChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            PositioningChangedCallback(oObject);
        }

        /// <summary>
        /// Reads both stored values instead of the event arguments, so the result is the same
        /// whichever of height or margin changed.
        /// </summary>
        private static void PositioningChangedCallback(DependencyObject oObject)
        {
            try
            {
                int nHeightMM = (int)oObject.GetValue(m_nHeightMMProperty);
                ((Control)oObject).Height = nHeightMM * c_nMillimetersOneDip;
                Thickness oMarginMM = (Thickness)oObject.GetValue(m_oMarginMMProperty);
                // Top moves up by half the height, putting the control's middle on the given top;
                // nHeightMM / 2 is integer division, so height 5 and top 20 give (20 - 2) *
                // 0.3779527 = 6.803 DIP.
                Thickness oMargin = new Thickness(oMarginMM.Left * c_nMillimetersOneDip,
                                                  (oMarginMM.Top - nHeightMM / 2) * c_nMillimetersOneDip,
                                                  oMarginMM.Right * c_nMillimetersOneDip,
                                                  oMarginMM.Bottom * c_nMillimetersOneDip);
                // Writes the framework Margin; m_oMarginMM itself is not changed, so later
                // recalculations start from the same input.
                oObject.SetValue(MarginProperty, oMargin);
            }
            catch (Exception)
            {
            }
        }

        public bool m_bCrossed
        {
            get => (bool)GetValue(m_bCrossedProperty);

            set { SetValue(m_bCrossedProperty, value); }
        }

        public Brush m_oLineColor
        {
            get => (Brush)GetValue(m_oLineColorProperty);

            set { SetValue(m_oLineColorProperty, value); }
        }

        public int m_nLineThicknessMM
        {
            get => (int)GetValue(m_nLineThicknessMMProperty);

            set { SetValue(m_nLineThicknessMMProperty, value); }
        }

        private static void LineThicknessChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // Stores thickness times the factor, for example thickness 5 gives 1.8897635.
                oObject.SetValue(m_nLineHeightMMPropertyKey,
                                 (int)oEventArgs.NewValue * c_nMillimetersOneDip);
            }
            catch (Exception)
            {
            }
        }

        public double m_nLineHeightMM => (double)GetValue(m_nLineHeightMMProperty);

        static Crossout()
        {
            try
            {
                // Makes the control look up the style keyed by its own type instead of the one for
                // Control.
                DefaultStyleKeyProperty.OverrideMetadata(typeof(Crossout),
                                                         new FrameworkPropertyMetadata(typeof(Crossout)));
            }
            catch (Exception)
            {
            }
        }

        public override void OnApplyTemplate()
        {
            try
            {
                // Handlers are attached only when a template is applied, so before that no mouse
                // or key input toggles the control.
                Mouse.AddMouseUpHandler(this, MouseButtonUpHandler);
                Keyboard.AddKeyUpHandler(this, KeyUpHandler);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Static and shared by all instances; the sender is the Crossout the handler was attached
        /// to, and keys other than Space do nothing.
        /// </summary>
        private static void KeyUpHandler(object oSender, KeyEventArgs oEventArgs)
        {
            try
            {
                if (oEventArgs.Key == Key.Space)
                {
                    Crossout oCrossout = (Crossout)oSender;
                    oCrossout.m_bCrossed = !oCrossout.m_bCrossed;
                }
            }
            catch (Exception)
            {
            }
        }

        private static void MouseButtonUpHandler(object oSender, MouseButtonEventArgs oEventArgs)
        {
            try
            {
                // Only the left button toggles; other buttons are ignored.
                if (oEventArgs.ChangedButton == MouseButton.Left)
                {
                    Crossout oCrossout = (Crossout)oSender;
                    oCrossout.m_bCrossed = !oCrossout.m_bCrossed;
                    // Keyboard focus moves here so the next Space press reaches KeyUpHandler, and
                    // the main window's focus scope records this control as its focused element.
                    Keyboard.Focus(oCrossout);
                    FocusManager.SetFocusedElement(Application.Current.MainWindow, oCrossout);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
