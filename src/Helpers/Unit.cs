/*
 * Attached size properties whose change callbacks multiply the new value by 0.3779527 and write
 * the result into the element's own Width, Height or Margin. The attached values are only inputs:
 * the real properties are overwritten each time an attached value changes, and are left alone
 * while it keeps its default.
 */
using System;
using System.Windows;

namespace IxtaVia.Helpers
{
    public static class Unit
    {
        /// <summary>
        /// With a default of 0, the callback never runs for an element that leaves the property
        /// unset or sets it to 0, so the element's own Width stays in effect.
        /// </summary>
        public static readonly DependencyProperty m_nWidthMMProperty = DependencyProperty.RegisterAttached
        (
            "m_nWidthMM",
            typeof(int),
            typeof(Unit),
            new PropertyMetadata(0, WidthChangedCallback)
        );
        public static int Getm_nWidthMM(DependencyObject oObject)
        {
            return (int)oObject.GetValue(m_nWidthMMProperty);
        }

        public static void Setm_nWidthMM(DependencyObject oObject, int oValue)
        {
            oObject.SetValue(m_nWidthMMProperty, oValue);
        }

        private static void WidthChangedCallback
        (
            DependencyObject oObject,
            DependencyPropertyChangedEventArgs oEventArgs
        )
        {
            // Worked case: a value of 100 gives Width 37.79527. An element that is not a
            // FrameworkElement fails the cast, and the swallowed exception leaves it unchanged.
            try
            {
                // MM into pixel - Umrechnen von MM auf pixel 1 pixel == 0,26459cm / 1mm=3,7798pixel
                ((FrameworkElement)oObject).Width = ((int)oEventArgs.NewValue) * 0.3779527;
            }
            catch (Exception)
            {
                // exception ignored
            }
        }

        public static readonly DependencyProperty m_nHeightMMProperty = DependencyProperty.RegisterAttached
        (
            "m_nHeightMM",
            typeof(int),
            typeof(Unit),
            new PropertyMetadata(0, HeightChangedCallback)
        );
        public static int Getm_nHeightMM(DependencyObject oObject)
        {
            return (int)oObject.GetValue(m_nHeightMMProperty);
        }

        public static void Setm_nHeightMM(DependencyObject oObject, int oValue)
        {
            oObject.SetValue(m_nHeightMMProperty, oValue);
        }

        private static void HeightChangedCallback
        (
            DependencyObject oObject,
            DependencyPropertyChangedEventArgs oEventArgs
        )
        {
            // Same scaling as the width: a value of 50 gives Height 18.897635.
            try
            {
                // MM into pixel - Umrechnen von MM auf pixel 1 pixel == 0,26459cm / 1mm=3,7798pixel
                ((FrameworkElement)oObject).Height = ((int)oEventArgs.NewValue) * 0.3779527;
            }
            catch (Exception)
            {
                // exception ignored
            }
        }

        public static readonly DependencyProperty m_oMarginMMProperty = DependencyProperty.RegisterAttached
        (
            "m_oMarginMM",
            typeof(Thickness),
            typeof(Unit),
            new PropertyMetadata(new Thickness(0), MarginChangedCallback)
        );
        public static Thickness Getm_oMarginMM(DependencyObject oObject)
        {
            return (Thickness)oObject.GetValue(m_oMarginMMProperty);
        }

        public static void Setm_oMarginMM(DependencyObject oObject, Thickness oValue)
        {
            oObject.SetValue(m_oMarginMMProperty, oValue);
        }

        private static void MarginChangedCallback
        (
            DependencyObject oObject,
            DependencyPropertyChangedEventArgs oEventArgs
        )
        {
            // Each side is scaled on its own, so Thickness(10,20,10,20) becomes (3.779527,
            // 7.559054, 3.779527, 7.559054).
            try
            {
                // MM into pixel - Umrechnen von MM auf pixel 1 pixel == 0,26459cm / 1mm=3,7798pixel
                Thickness oMargin = new Thickness
                (
                    ((Thickness)oEventArgs.NewValue).Left * 0.3779527,
                    ((Thickness)oEventArgs.NewValue).Top * 0.3779527,
                    ((Thickness)oEventArgs.NewValue).Right * 0.3779527,
                    ((Thickness)oEventArgs.NewValue).Bottom * 0.3779527
                );
                // Margin is written through SetValue with FrameworkElement.MarginProperty instead
                // of a cast, replacing any margin set directly on the element.
                oObject.SetValue(FrameworkElement.MarginProperty, oMargin);
            }
            catch (Exception)
            {
                // exception ignored
            }
        }
    }
}
