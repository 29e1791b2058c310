/*
 * Extends the date picker so its date, size and position come from dependency properties, with
 * MM-named integers multiplied by one factor into Width, Height and Margin. The date lives in
 * m_oDate and is mirrored with SelectedDate in both directions: DateChangedHandler pushes a new
 * m_oDate into the picker and its text box, and SelectedDateChangedHandler copies non-null
 * selections back. OnApplyTemplate finds the template's PART_TextBox as a MultilineEdit, hooks its
 * TextChangedCustom event plus the picker's selection and validation events, and shows any date
 * already bound. Text that fails to parse sets m_oDate to the CConstantHelper.c_oDateInvalid value
 * instead of null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.CustomControls
{
    public class DateControl : DatePicker
    {
        private const double c_nMillimetersOneDip = 0.3779527;

        /// <summary>
        /// Template text box; null until OnApplyTemplate finds PART_TextBox, so each use of the
        /// field either checks for null or runs after that assignment.
        /// </summary>
        private MultilineEdit   m_oTextBox;

        /// <summary>
        /// Width adds a fixed 105 before conversion; the default 0 does not fire the callback.
        /// </summary>
        public static readonly DependencyProperty m_nWidthMMProperty
            = DependencyProperty.Register("m_nWidthMM", typeof(int), typeof(DateControl),
                                          new PropertyMetadata(0, new PropertyChangedCallback(WidthChangedCallback)));

        /// <summary>
        /// A margin change only repositions; it does not alter Height.
        /// </summary>
        public static readonly DependencyProperty m_oMarginMMProperty
            = DependencyProperty.Register("m_oMarginMM", typeof(Thickness), typeof(DateControl),
                                          new PropertyMetadata(new Thickness(0),
                                                               new PropertyChangedCallback(MarginChangedCallback)));

        /// <summary>
        /// A line height change updates both Height and Margin, since both depend on it.
        /// </summary>
        public static readonly DependencyProperty m_nLineHeightMMProperty
            = DependencyProperty.Register("m_nLineHeightMM", typeof(int), typeof(DateControl),
                                          new PropertyMetadata(0,
                                                               new PropertyChangedCallback(LineHeightChangedCallback)));

        /// <summary>
        /// No change callback: setting it only stores the value.
        /// </summary>
        public static readonly DependencyProperty m_bLabelGapProperty
            = DependencyProperty.Register("m_bLabelGap", typeof(bool), typeof(DateControl),
                                          new PropertyMetadata(false));

        /// <summary>
        /// No change callback: setting it only stores the value.
        /// </summary>
        public static readonly DependencyProperty m_oButtonVisibilityProperty
            = DependencyProperty.Register("m_oButtonVisibility", typeof(Visibility), typeof(DateControl),
                                          new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Nullable date backing the picker; DateChangedHandler pushes each accepted new value into
        /// SelectedDate.
        /// </summary>
        public static readonly DependencyProperty m_oDateProperty
            = DependencyProperty.Register("m_oDate", typeof(DateTime?), typeof(DateControl),
                                          new PropertyMetadata(null, new PropertyChangedCallback(DateChangedHandler)));

        public int m_nWidthMM
        {
            get => (int)GetValue(m_nWidthMMProperty);

            set { SetValue(m_nWidthMMProperty, value); }
        }

        private static void WidthChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            // For example m_nWidthMM 200 gives (200 + 105) * 0.3779527 = 115.276 DIP; the width
            // does not depend on the line height.
            try
            {
                ((Control)oObject).Width = ((int)oEventArgs.NewValue + 105) * c_nMillimetersOneDip;
            }
            catch (Exception)
            {
            }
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

        public int m_nLineHeightMM
        {
            get => (int)GetValue(m_nLineHeightMMProperty);

            set { SetValue(m_nLineHeightMMProperty, value); }
        }

        private static void LineHeightChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // Both calls read only stored values, so either order gives the same Height and
                // Margin.
                HeightChangedCallback(oObject);
                PositioningChangedCallback(oObject);
            }
            catch (Exception)
            {
            }
        }

        private static void PositioningChangedCallback(DependencyObject oObject)
        {
            try
            {
                int nLineHeightMM = (int)oObject.GetValue(m_nLineHeightMMProperty);
                Thickness oMarginMM = (Thickness)oObject.GetValue(m_oMarginMMProperty);
                // Left shifts 5 units and top moves up by the line height less 2; margin top 30
                // and line height 8 give (30 + 2 - 8) * 0.3779527 = 9.071 DIP, and left 10 gives
                // (10 - 5) * 0.3779527 = 1.890 DIP.
                Thickness oMargin = new Thickness((oMarginMM.Left - 5) * c_nMillimetersOneDip,
                                                  (oMarginMM.Top + 2 - nLineHeightMM) * c_nMillimetersOneDip,
                                                  oMarginMM.Right * c_nMillimetersOneDip,
                                                  oMarginMM.Bottom * c_nMillimetersOneDip);
                oObject.SetValue(MarginProperty, oMargin);
            }
            catch (Exception)
            {
            }
        }

        private static void HeightChangedCallback(DependencyObject oObject)
        {
            try
            {
                // Height is the line height plus 10 units, so line height 8 gives 18 * 0.3779527 =
                // 6.803 DIP.
                int nLineHeightMM = (int)oObject.GetValue(m_nLineHeightMMProperty);
                ((Control)oObject).Height = (nLineHeightMM + 10) * c_nMillimetersOneDip;
            }
            catch (Exception)
            {
            }
        }

        public bool m_bLabelGap
        {
            get => (bool)GetValue(m_bLabelGapProperty);

            set { SetValue(m_bLabelGapProperty, value); }
        }

        public Visibility m_oButtonVisibility
        {
            get => (Visibility)GetValue(m_oButtonVisibilityProperty);

            set { SetValue(m_oButtonVisibilityProperty, value); }
        }

        public DateTime? m_oDate
        {
            get => (DateTime?)GetValue(m_oDateProperty);

            set { SetValue(m_oDateProperty, value); }
        }

        private static void DateChangedHandler(DependencyObject oOwner, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // Null and the invalid value are not pushed, so clearing or a failed parse leaves
                // SelectedDate as the other handlers set it.
                if (oEventArgs.NewValue != null && oEventArgs.NewValue != oEventArgs.OldValue
                 && (DateTime)oEventArgs.NewValue != CConstantHelper.c_oDateInvalid)
                {
                    DateControl    oDateControl = (DateControl)oOwner;

                    // Before the template is applied, m_oTextBox is null. The selection is then
                    // kept, and OnApplyTemplate shows the date later.
                    try
                    {
                        // Setting SelectedDate raises SelectedDateChanged, but
                        // SelectedDateChangedHandler then finds m_oDate already equal and writes
                        // nothing back, which ends the round trip.
                        oDateControl.SelectedDate = (DateTime)oEventArgs.NewValue;
                        if (oDateControl.m_oTextBox != null)
                            oDateControl.m_oTextBox.m_strText = oDateControl.Text;
                    }
                    catch (NullReferenceException)
                    {
                        // The selection is cleared while m_oDate keeps the new value, since
                        // SelectedDateChangedHandler copies no null selection.
                        oDateControl.SelectedDate = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        static DateControl()
        {
            try
            {
                DefaultStyleKeyProperty.OverrideMetadata(typeof(DateControl),
                                                         new FrameworkPropertyMetadata(typeof(DateControl)));
            }
            catch (Exception)
            {
            }
        }

        public override void OnApplyTemplate()
        {
            try
            {
                // Lets DatePicker wire its own template parts before this code adds handlers and
                // looks up the text box.
                base.OnApplyTemplate();
                DateValidationError += new EventHandler<DatePickerDateValidationErrorEventArgs>(DateValidationErrorHandler);
                SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(SelectedDateChangedHandler);
                // If PART_TextBox is absent or not a MultilineEdit, this line or the next throws
                // and the catch skips the remaining steps.
                m_oTextBox = (MultilineEdit)Template.FindName("PART_TextBox", this);
                m_oTextBox.TextChangedCustom += new RoutedEventHandler(TextChangedCustomHandler);
                // A date bound before the template existed is shown now.
                if (m_oDate.HasValue && m_oDate != CConstantHelper.c_oDateInvalid)
                {
                    SelectedDate = m_oDate;
                    // Text is read after SelectedDate is set, so it holds the picker's formatting
                    // of that date.
                    m_oTextBox.m_strText = Text;
                }
            }
            catch (Exception)
            {
            }
        }

        private void TextChangedCustomHandler(object oSender, RoutedEventArgs oEventArgs)
        {
            try
            {
                MultilineEdit  oSenderTextBox = (MultilineEdit)oSender;

                // Setting Text makes the picker parse the typed text. Writing Text back then
                // replaces what was typed with the picker's own formatting. Blank text clears
                // the selection, so that typing the same date again is passed on, and sets
                // m_oDate to null, which DateChangedHandler ignores.
                if (!string.IsNullOrWhiteSpace(oSenderTextBox.m_strText))
                {
                    // Assigning Text can raise SelectedDateChanged, which copies a parsed date
                    // into m_oDate, or DateValidationError, which sets the invalid value instead.
                    Text = oSenderTextBox.m_strText;
                    oSenderTextBox.m_strText = Text;
                }
                else
                {
                    SelectedDate = null;
                    m_oDate = null;
                }
            }
            catch (Exception)
            {
            }
        }

        private static void SelectedDateChangedHandler(object oSender, SelectionChangedEventArgs oEventArgs)
        {
            try
            {
                DateControl    oDateControl = (DateControl)oSender;

                // Only a differing, non-null selection is copied, so clearing the picker leaves
                // m_oDate unchanged; the blank-text branch of TextChangedCustomHandler clears it
                // instead.
                if (oDateControl.m_oDate != oDateControl.SelectedDate)
                {
                    if (oDateControl.SelectedDate != null)
                        oDateControl.m_oDate = oDateControl.SelectedDate;
                }
            }
            catch (Exception)
            {
            }
        }

        private static void DateValidationErrorHandler(object oSender, DatePickerDateValidationErrorEventArgs oEventArgs)
        {
            try
            {
                DateControl    oDateControl = (DateControl)oSender;

                // Clears the selection and moves the calendar's displayed month to today, then
                // sets m_oDate to the invalid value, which DateChangedHandler skips, so it reaches
                // whatever reads m_oDate without being shown as a date.
                oDateControl.SelectedDate = null;
                oDateControl.DisplayDate = DateTime.Now;
                oDateControl.m_oDate = CConstantHelper.c_oDateInvalid;
            }
            catch (Exception)
            {
            }
        }
    }
}
