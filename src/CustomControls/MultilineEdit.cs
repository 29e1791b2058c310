/*
 * A RichTextBox subclass that edits plain text held as one Paragraph per '\n'-separated line,
 * sizing and placing itself from integer dependency properties scaled by 0.3779527, and flagging
 * when the laid-out text is taller than the control. The two-way m_strText property rebuilds the
 * document in TextChangedCallback and OnApplyTemplate, and LostFocusEventHandler joins the
 * paragraphs back into it before raising TextChangedCustom. Font, style, alignment, text and paste
 * changes set m_bCanOverflow. The next LayoutUpdated pass then either enters overflow through
 * OverflowSet or trims text at the caret, and it always clears that flag. TextChangedEventHandler
 * normalises the blocks after each edit and detaches itself while it runs, so its own edits do not
 * re-enter it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace IxtaVia.CustomControls
{
    #region MultilineEdit Definition
    /// <summary>
    /// Every paragraph in Document is kept with zero margin and padding, BlockLineHeight stacking
    /// and the alignment held in m_nTextAlignment; only the first paragraph carries a text indent.
    /// </summary>
    public class MultilineEdit : RichTextBox
    {
        #region Variables and Properties
        #region Private Variables

        /// <summary>
        /// Trailing characters stripped from pasted text and from the text written back to
        /// m_strText on focus loss.
        /// </summary>
        private static char[] c_oCharsWhitespace = new char[] { ' ', '\t', '\n', '\r' };
        /// <summary>
        /// True while the control is in the overflow state set by OverflowSet;
        /// LayoutUpdatedEventHandler uses it to choose between checking for recovery and checking
        /// for new overflow, and OverflowDisplayChangedCallback repaints only while it is set.
        /// </summary>
        private bool m_bOverflow;
        /// <summary>
        /// Set by the constructor and by every change that can grow the text other than typing; the
        /// next LayoutUpdated pass consumes it and resets it in its finally block. While set, an
        /// oversized layout is flagged as overflow instead of being trimmed.
        /// </summary>
        private bool m_bCanOverflow;

        #endregion

        #region Width
        public static readonly DependencyProperty m_nWidthMMProperty = DependencyProperty.Register("m_nWidthMM", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(0, new PropertyChangedCallback(WidthChangedCallback)));
        public int m_nWidthMM
        {
            get { return (int)GetValue(m_nWidthMMProperty); }
            set { SetValue(m_nWidthMMProperty, value); }
        }
        /// <summary>
        /// Width = (value + 15) * 0.3779527, so 100 gives 115 * 0.3779527 = 43.46; any exception,
        /// such as a non-Control owner, is swallowed and leaves Width unchanged.
        /// </summary>
        private static void WidthChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                 ((Control)oObject).Width = ((int)oEventArgs.NewValue + 15) * 0.3779527;
            }
            catch (Exception)
            {
            }
       }
        #endregion

        #region Lines Count
        /// <summary>
        /// Defaults to 1; a change only recomputes height, line height and page padding, not the
        /// outer margin.
        /// </summary>
        public static readonly DependencyProperty m_nLineCountProperty = DependencyProperty.Register("m_nLineCount", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(1, new PropertyChangedCallback(LineCountChangedCallback)));
        public int m_nLineCount
        {
            get { return (int)GetValue(m_nLineCountProperty); }
            set { SetValue(m_nLineCountProperty, value); }
        }
        private static void LineCountChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            HeightChangedCallback(oObject);
        }
        #endregion

        #region Margin
        /// <summary>
        /// Stored as unscaled values; each change recomputes the control's FrameworkElement margin
        /// through PositioningChangedCallback.
        /// </summary>
        public static readonly DependencyProperty m_oMarginMMProperty = DependencyProperty.Register("m_oMarginMM", typeof(Thickness), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(new Thickness(0.0), new PropertyChangedCallback(MarginChangedCallback)));
        public Thickness m_oMarginMM
        {
            get { return (Thickness)GetValue(m_oMarginMMProperty); }
            set { SetValue(m_oMarginMMProperty, value); }
        }
        private static void MarginChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            PositioningChangedCallback(oObject);
        }
        #endregion

        #region Line Height
        /// <summary>
        /// Feeds both the height formula and the top-margin formula, which subtracts it, so both
        /// are recomputed on change.
        /// </summary>
        public static readonly DependencyProperty m_nLineHeightMMProperty = DependencyProperty.Register("m_nLineHeightMM", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(0, new PropertyChangedCallback(LineHeightChangedCallback)));
        public int m_nLineHeightMM
        {
            get { return (int)GetValue(m_nLineHeightMMProperty); }
            set { SetValue(m_nLineHeightMMProperty, value); }
        }
        private static void LineHeightChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // Height and Margin are adjusted, to avoid control overflow when only one line is used.
                HeightChangedCallback(oObject);
                PositioningChangedCallback(oObject);

            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Child
        /// <summary>
        /// Selects the margin formula in PositioningChangedCallback and, in OverflowSet, which
        /// binding supplies the name reported in m_oOverflow.
        /// </summary>
        public static readonly DependencyProperty m_bChildProperty = DependencyProperty.Register("m_bChild", typeof(bool), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(false, new PropertyChangedCallback(ChildChangedCallback)));
        public bool m_bChild
        {
            get { return (bool)GetValue(m_bChildProperty); }
            set { SetValue(m_bChildProperty, value); }
        }
        private static void ChildChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            PositioningChangedCallback(oObject);
        }
        #endregion

        #region PositioningChanged
        /// <summary>
        /// Reads line height, child flag and margin from the owner and overwrites its Margin; any
        /// failure leaves the previous margin in place.
        /// </summary>
        private static void PositioningChangedCallback(DependencyObject oObject)
        {
            try
            {
                // Control margins are updated in part by the control dimensions.
                int nLineHeightMM = (int)oObject.GetValue(MultilineEdit.m_nLineHeightMMProperty);
                bool bChild = (bool)oObject.GetValue(MultilineEdit.m_bChildProperty);
                Thickness oMarginMM = (Thickness)oObject.GetValue(MultilineEdit.m_oMarginMMProperty);
                Thickness oMarginPX;
                // Non-child: Left = (L - 5) * f and Top = (T + 2 - lineHeight) * f. For margin
                // Left 20, Top 10 and line height 8 this gives 15 * 0.3779527 = 5.67 and 4 *
                // 0.3779527 = 1.51. A line height above Top + 2 yields a negative top margin.
                if (!bChild)
                {
                    oMarginPX = new Thickness((oMarginMM.Left - 5) * 0.3779527, ((oMarginMM.Top + 2) - nLineHeightMM) * 0.3779527, (oMarginMM.Right) * 0.3779527, (oMarginMM.Bottom) * 0.3779527);
                }
                else
                {
                    // Child controls get each side scaled with no offsets.
                    oMarginPX = new Thickness((oMarginMM.Left) * 0.3779527, (oMarginMM.Top) * 0.3779527, (oMarginMM.Right) * 0.3779527, ((oMarginMM.Bottom)) * 0.3779527);
                }
                oObject.SetValue(FrameworkElement.MarginProperty, oMarginPX);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region HeightChanged
        /// <summary>
        /// Height = (lineCount * lineHeight + 3) * 0.3779527, e.g. 3 lines of 10 give 33 *
        /// 0.3779527 = 12.47. Runs on line-count, line-height and text changes and after the
        /// template is applied.
        /// </summary>
        private static void HeightChangedCallback(DependencyObject oObject)
        {
            try
            {
                // Control height is updated to accommodate text paginations accordingly,
                int nLineHeightMM = (int)oObject.GetValue(MultilineEdit.m_nLineHeightMMProperty);
                int nLineCount = (int)oObject.GetValue(MultilineEdit.m_nLineCountProperty);
                ((Control)oObject).Height = (nLineCount * nLineHeightMM + 3) * 0.3779527;

                // Document margins are updated when only one line is used.
                Thickness oMarginPage = new Thickness(0.0);
                // With a single line taller than 69, the extra goes into top page padding and the
                // line height is capped at 26.0787363, which is 69 * 0.3779527. For line height 80
                // the padding is 11 * 0.3779527 = 4.16. Every other case uses lineHeight *
                // 0.3779527 with zero padding.
                if (nLineCount <= 1 && nLineHeightMM > 69)
                {
                    oMarginPage.Top = ((nLineHeightMM - 69) * 0.3779527);
                    oObject.SetValue(Block.LineHeightProperty, 26.0787363);
                }
                else
                {
                    oObject.SetValue(Block.LineHeightProperty, nLineHeightMM * 0.3779527);
                }
                ((MultilineEdit)oObject).Document.PagePadding = oMarginPage;
                // The same padding is also stored on the control itself, in addition to the
                // Document assignment above.
                oObject.SetValue(FlowDocument.PagePaddingProperty, oMarginPage);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region FirstLineIndent
        /// <summary>
        /// Pixel indent of the first paragraph: (m_nFirstLineIndentMM + 5 when m_bLabelGap) *
        /// 0.3779527, e.g. 10 with the gap gives 15 * 0.3779527 = 5.67; returns 0.0 if reading the
        /// properties fails.
        /// </summary>
        private double FirstLineIndentPX
        {
            get
            {
                try
                {
                    int nFirstLineIndentMM = m_nFirstLineIndentMM;

                    if (m_bLabelGap)
                    {
                        nFirstLineIndentMM += 5; // Label Gap elements +0.5cm.
                    }

                    return nFirstLineIndentMM * 0.3779527;
                }
                catch (Exception)
                {
                    return 0.0;
                }
            }
        }
        /// <summary>
        /// A change re-applies the indent to the first block only, through
        /// TextPositioningChangedCallback.
        /// </summary>
        public static readonly DependencyProperty m_nFirstLineIndentMMProperty = DependencyProperty.Register("m_nFirstLineIndentMM", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(0, new PropertyChangedCallback(FirstLineIndentChangedCallback)));
        public int m_nFirstLineIndentMM
        {
            get { return (int)GetValue(m_nFirstLineIndentMMProperty); }
            set { SetValue(m_nFirstLineIndentMMProperty, value); }
        }
        private static void FirstLineIndentChangedCallback(DependencyObject oOwner, DependencyPropertyChangedEventArgs oEventArgs)
        {
            TextPositioningChangedCallback(oOwner);
        }
        #endregion

        #region LabelGap
        /// <summary>
        /// Adds 5 to the first-line indent in FirstLineIndentPX; a change re-applies that indent.
        /// </summary>
        public static readonly DependencyProperty m_bLabelGapProperty = DependencyProperty.Register("m_bLabelGap", typeof(bool), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(false, new PropertyChangedCallback(LabelGapChangedCallback)));
        public bool m_bLabelGap
        {
            get { return (bool)GetValue(m_bLabelGapProperty); }
            set { SetValue(m_bLabelGapProperty, value); }
        }
        private static void LabelGapChangedCallback(DependencyObject oOwner, DependencyPropertyChangedEventArgs oEventArgs)
        {
            TextPositioningChangedCallback(oOwner);
        }
        #endregion

        #region TextPositioningChanged
        /// <summary>
        /// An empty document or a first block that is not a Paragraph makes this throw; the
        /// exception is caught and nothing changes.
        /// </summary>
        private static void TextPositioningChangedCallback(DependencyObject oOwner)
        {
            try
            {
                // The first paragraph indent is updated.
                ((Paragraph)((MultilineEdit)oOwner).Document.Blocks.FirstBlock).TextIndent = ((MultilineEdit)oOwner).FirstLineIndentPX;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region FontFamily
        /// <summary>
        /// Defaults to Calibri. The value is copied to the control's FontFamily and m_bCanOverflow
        /// is set, so a resulting oversized layout is reported rather than trimmed.
        /// </summary>
        public static readonly DependencyProperty m_oFontFamilyProperty = DependencyProperty.Register("m_oFontFamily", typeof(System.Windows.Media.FontFamily), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(new System.Windows.Media.FontFamily("Calibri"), new PropertyChangedCallback(FontFamilyChangedCallback)));
        public System.Windows.Media.FontFamily m_oFontFamily
        {
            get { return (System.Windows.Media.FontFamily)GetValue(m_oFontFamilyProperty); }
            set { SetValue(m_oFontFamilyProperty, value); }
        }
        private static void FontFamilyChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                (oObject as MultilineEdit).FontFamily = (System.Windows.Media.FontFamily)oEventArgs.NewValue;
                (oObject as MultilineEdit).m_bCanOverflow = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region FontSizePt
        /// <summary>
        /// FontSize = points * 4/3, e.g. 12 becomes 16.0; the default 0 raises no callback, so
        /// FontSize stays inherited until a value is set.
        /// </summary>
        public static readonly DependencyProperty m_nFontSizePtProperty = DependencyProperty.Register("m_nFontSizePt", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(0, new PropertyChangedCallback(FontSizeChangedCallback)));
        public int m_nFontSizePt
        {
            get { return (int)GetValue(m_nFontSizePtProperty); }
            set { SetValue(m_nFontSizePtProperty, value); }
        }
        private static void FontSizeChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                (oObject as MultilineEdit).FontSize = (int)oEventArgs.NewValue * 1.3333333333333333;
                (oObject as MultilineEdit).m_bCanOverflow = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region StateBold
        /// <summary>
        /// Maps to FontWeight Bold or Normal on the control as a whole and marks the next layout as
        /// allowed to overflow.
        /// </summary>
        public static readonly DependencyProperty m_bStateBoldProperty = DependencyProperty.Register("m_bStateBold", typeof(bool), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(false, new PropertyChangedCallback(BoldStateChangedCallback)));
        public bool m_bStateBold
        {
            get { return (bool)GetValue(m_bStateBoldProperty); }
            set { SetValue(m_bStateBoldProperty, value); }
        }
        private static void BoldStateChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                MultilineEdit oOwner = (oObject as MultilineEdit);
                oOwner.FontWeight = ((bool)oEventArgs.NewValue) ? FontWeights.Bold : FontWeights.Normal;
                oOwner.m_bCanOverflow = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region StateItalic
        /// <summary>
        /// Maps to FontStyle Italic or Normal on the control and marks the next layout as allowed
        /// to overflow.
        /// </summary>
        public static readonly DependencyProperty m_bStateItalicProperty = DependencyProperty.Register("m_bStateItalic", typeof(bool), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(false, new PropertyChangedCallback(ItalicStateChangedCallback)));
        public bool m_bStateItalic
        {
            get { return (bool)GetValue(m_bStateItalicProperty); }
            set { SetValue(m_bStateItalicProperty, value); }
        }
        private static void ItalicStateChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                MultilineEdit oOwner = (oObject as MultilineEdit);
                oOwner.FontStyle = ((bool)oEventArgs.NewValue) ? FontStyles.Italic : FontStyles.Normal;
                oOwner.m_bCanOverflow = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region StateUnderline
        /// <summary>
        /// Underline is applied per paragraph rather than on the control, so TextChangedCallback
        /// and OnApplyTemplate repeat it for newly built paragraphs.
        /// </summary>
        public static readonly DependencyProperty m_bStateUnderlineProperty = DependencyProperty.Register("m_bStateUnderline", typeof(bool), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(false, new PropertyChangedCallback(UnderlineStateChangedCallback)));
        public bool m_bStateUnderline
        {
            get { return (bool)GetValue(m_bStateUnderlineProperty); }
            set { SetValue(m_bStateUnderlineProperty, value); }
        }
        private static void UnderlineStateChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                MultilineEdit oOwner = (oObject as MultilineEdit);

                // Each block is cast to Paragraph; a block of another type throws, stops the loop
                // and skips setting m_bCanOverflow.
                foreach (Paragraph oParagraph in oOwner.Document.Blocks)
                {
                    if ((bool)oEventArgs.NewValue)
                    {
                        oParagraph.TextDecorations = TextDecorations.Underline;
                    }
                    else
                    {
                        // An empty TextDecorationCollection clears the underline.
                        oParagraph.TextDecorations = new TextDecorationCollection();
                    }
                }

                oOwner.m_bCanOverflow = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region TextAlignment
        /// <summary>
        /// Stored as an int and cast to TextAlignment, so the default 0 is TextAlignment.Left.
        /// TextChangedEventHandler also writes it back from an edited paragraph, which re-aligns
        /// every block.
        /// </summary>
        public static readonly DependencyProperty m_nTextAlignmentProperty = DependencyProperty.Register("m_nTextAlignment", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(0, new PropertyChangedCallback(TextAlignmentChangedCallback)));
        public int m_nTextAlignment
        {
            get { return (int)GetValue(m_nTextAlignmentProperty); }
            set { SetValue(m_nTextAlignmentProperty, value); }
        }
        private static void TextAlignmentChangedCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                MultilineEdit oOwner = (oObject as MultilineEdit);

                foreach (Block oBlock in oOwner.Document.Blocks)
                {
                    ((Paragraph)oBlock).TextAlignment = (TextAlignment)oEventArgs.NewValue;
                }

                oOwner.m_bCanOverflow = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region MaxLength
        public static readonly DependencyProperty m_nLengthMaxProperty = DependencyProperty.Register("m_nLengthMax", typeof(int), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(0));
        public int m_nLengthMax
        {
            get { return (int)GetValue(m_nLengthMaxProperty); }
            set { SetValue(m_nLengthMaxProperty, value); }
        }
        #endregion

        #region Text

        // Control Text is used, to update the RichTextBox Document.
        public static readonly DependencyProperty m_strTextProperty = DependencyProperty.Register("m_strText", typeof(string), typeof(IxtaVia.CustomControls.MultilineEdit), new FrameworkPropertyMetadata() { DefaultValue = "", BindsTwoWayByDefault = true, PropertyChangedCallback = new PropertyChangedCallback(TextChangedCallback) });
        /// <summary>
        /// Binds two-way by default, so the value LostFocusEventHandler assigns flows to the bound
        /// source.
        /// </summary>
        public string m_strText
        {
            get { return (string)GetValue(m_strTextProperty); }
            set { SetValue(m_strTextProperty, value); }
        }
        /// <summary>
        /// The handler is detached while the blocks are rebuilt so TextChangedEventHandler does not
        /// normalise half-built content. It is re-attached in finally even after a failure. A null
        /// value throws at Split, and the catch leaves an empty document.
        /// </summary>
        public static void TextChangedCallback(DependencyObject oOwner, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // Prevent event raises in this scope.
                ((MultilineEdit)oOwner).TextChanged -= ((MultilineEdit)oOwner).TextChangedEventHandler;

                ((MultilineEdit)oOwner).m_bCanOverflow = true;

                // Text lines are processed individually.
                string[] astrLines = ((string)oEventArgs.NewValue).Split('\n');

                ((MultilineEdit)oOwner).Document.Blocks.Clear();
                // Splitting is on '\n' only, so "a\r\nb" yields "a\r" and "b"; an empty string
                // still yields one empty paragraph, and only paragraph 0 receives the indent.
                for (int nLine = 0; nLine < astrLines.Length; nLine++)
                {
                    // A Paragraph is created accordingly, removing paddings and margins.
                    Paragraph oParagraph = new Paragraph(new Run(astrLines[nLine]));
                    oParagraph.Margin = new Thickness(0.0);
                    oParagraph.Padding = new Thickness(0.0);
                    oParagraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    oParagraph.TextAlignment = (TextAlignment)((MultilineEdit)oOwner).m_nTextAlignment;

                    // First paragraph is also adjusted accordingly.
                    if (nLine == 0)
                    {
                        oParagraph.TextIndent = ((MultilineEdit)oOwner).FirstLineIndentPX;
                    }

                    // Underline style is inherited.
                    if (((MultilineEdit)oOwner).m_bStateUnderline)
                    {
                        oParagraph.TextDecorations = TextDecorations.Underline;
                    }

                    ((MultilineEdit)oOwner).Document.Blocks.Add(oParagraph);
                }

                // Height still comes from m_nLineCount, not from the number of paragraphs built;
                // this call also re-applies line height and page padding.
                HeightChangedCallback(oOwner);
            }
            catch
            {
                ((MultilineEdit)oOwner).Document.Blocks.Clear();
            }
            finally
            {
                // Re-allow event raises.
                ((MultilineEdit)oOwner).TextChanged += ((MultilineEdit)oOwner).TextChangedEventHandler;
            }
        }
        #endregion

        #region Overflow
        /// <summary>
        /// Pair of the bound source property name and the overflow flag, published by OverflowSet;
        /// starts as ("", false).
        /// </summary>
        public static readonly DependencyProperty m_oOverflowProperty = DependencyProperty.Register("m_oOverflow", typeof(KeyValuePair<string, bool>), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(new KeyValuePair<string, bool>("", false)));
        public KeyValuePair<string, bool> m_oOverflow
        {
            get { return (KeyValuePair<string, bool>)GetValue(m_oOverflowProperty); }
            set { SetValue(m_oOverflowProperty, value); }
        }
        #endregion

        #region OverflowDisplay
        /// <summary>
        /// Defaults to true. Toggling it repaints only while the control is overflowing, between
        /// translucent red (alpha 100) and transparent; otherwise the background is left alone.
        /// </summary>
        public static readonly DependencyProperty m_bOverflowDisplayProperty = DependencyProperty.Register("m_bOverflowDisplay", typeof(bool), typeof(IxtaVia.CustomControls.MultilineEdit), new PropertyMetadata(true, new PropertyChangedCallback(OverflowDisplayChangedCallback)));
        public bool m_bOverflowDisplay
        {
            get { return (bool)GetValue(m_bOverflowDisplayProperty); }
            set { SetValue(m_bOverflowDisplayProperty, value); }
        }
        private static void OverflowDisplayChangedCallback(DependencyObject oOwner, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                MultilineEdit oMultilineEdit = (MultilineEdit)oOwner;
                if (oMultilineEdit.m_bOverflow)
                {
                    if ((bool)oEventArgs.NewValue)
                    {
                        oMultilineEdit.Background = new SolidColorBrush(Color.FromArgb(100, 255, 0, 0));
                    }
                    else
                    {
                        oMultilineEdit.Background = Brushes.Transparent;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #endregion

        #region Events

        // Custom Event Handlers are declared using a RoutedEvent, to process events even when attatched
        // on child controls.
        public static readonly RoutedEvent TextChangedCustomEvent = EventManager.RegisterRoutedEvent("TextChangedCustom", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(IxtaVia.CustomControls.MultilineEdit));
        /// <summary>
        /// Registered with RoutingStrategy.Direct, so only handlers on this element receive it;
        /// failures while adding or removing a handler are swallowed.
        /// </summary>
        public event RoutedEventHandler TextChangedCustom
        {
            add
            {
                try
                {
                    AddHandler(TextChangedCustomEvent, value);
                }
                catch (Exception)
                {
                }
            }
            remove
            {
                try
                {
                    RemoveHandler(TextChangedCustomEvent, value);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Called from LostFocusEventHandler after m_strText has been rewritten; the arguments must
        /// carry TextChangedCustomEvent as their routed event.
        /// </summary>
        protected virtual void TextChangedCustomRaise(TextChangedEventArgs oEventArgs)
        {
            try
            {
                RaiseEvent(oEventArgs);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starting with m_bCanOverflow set makes the first oversized layout report overflow
        /// instead of trimming text.
        /// </summary>
        public MultilineEdit()
        {
            m_bCanOverflow = true;
            m_bOverflow = false;
        }
        /// <summary>
        /// Rebuilds the document from m_strText the same way TextChangedCallback does, then
        /// attaches the handlers. Edit normalisation, overflow checks, write-back on focus loss,
        /// paste filtering and scroll reset therefore only start once the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();

                #region Procedure

                // Text lines are processed individually.
                Document.Blocks.Clear();
                // A null m_strText throws here, the catch returns, and none of the handlers below
                // get attached.
                string[] astrLines = m_strText.Split('\n');
                for (int nLine = 0; nLine < astrLines.Length; nLine++)
                {
                    // A Paragraph is created accordingly, removing paddings and margins.
                    Paragraph oParagraph = new Paragraph(new Run(astrLines[nLine]));
                    oParagraph.Margin = new Thickness(0.0);
                    oParagraph.Padding = new Thickness(0.0);
                    oParagraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    oParagraph.TextAlignment = (TextAlignment)m_nTextAlignment;

                    // First paragraph is also adjusted accordingly.
                    if (nLine == 0)
                    {
                        oParagraph.TextIndent = FirstLineIndentPX;
                    }

                    // Underline style is inherited.
                    if (m_bStateUnderline)
                    {
                        oParagraph.TextDecorations = TextDecorations.Underline;
                    }

                    Document.Blocks.Add(oParagraph);
                }

                HeightChangedCallback(this);

                // Apply Event Handlers.
                this.TextChanged += new System.Windows.Controls.TextChangedEventHandler(TextChangedEventHandler);
                this.LayoutUpdated += new EventHandler(LayoutUpdatedEventHandler);
                this.LostFocus += new RoutedEventHandler(LostFocusEventHandler);
                DataObject.AddPastingHandler(this, PastingEventHandler);
                // ScrollChanged bubbles up from the inner ScrollViewer, so it is attached as a
                // routed handler.
                this.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollEventHandler));

                #endregion
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Any vertical scroll is undone, keeping the first line at the top; text beyond Height
        /// stays out of view instead of scrolling in.
        /// </summary>
        private void ScrollEventHandler(object oSender, ScrollChangedEventArgs oEventArgs)
        {
            try
            {
                if (oEventArgs.VerticalOffset != 0)
                {
                    this.ScrollToHome();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Data without Unicode text, after conversion, is refused. Otherwise the paste is replaced
        /// by its text with trailing whitespace removed, e.g. "abc\r\n" becomes "abc". A null text
        /// value throws at TrimEnd, and the catch cancels the paste.
        /// </summary>
        private void PastingEventHandler(object oSender, DataObjectPastingEventArgs oEventArgs)
        {
            try
            {
                // Pasting is only allowed in plain-text,
                bool bDataText = oEventArgs.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true);
                if (!bDataText)
                {
                    oEventArgs.CancelCommand();
                }
                else
                {
                    // Clipboard is processed as plain-text,
                    string strData = oEventArgs.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
                    // End-of-line is removed, avoiding errors with multiple-lines controls.
                    strData = strData.TrimEnd(c_oCharsWhitespace);
                    // A fresh DataObject holding only UnicodeText drops any rich formats from the
                    // paste.
                    DataObject oNewData = new DataObject();
                    oNewData.SetData(DataFormats.UnicodeText, strData);
                    oEventArgs.DataObject = oNewData;

                    // A paste may exceed the control, so the next layout flags overflow instead of
                    // trimming.
                    m_bCanOverflow = true;
                }
            }
            catch (Exception)
            {
                oEventArgs.CancelCommand();
            }
        }
        /// <summary>
        /// Compares ExtentHeight with Height after each layout. In overflow, fitting content clears
        /// the state. Otherwise, oversized content is flagged when m_bCanOverflow is set. If not,
        /// one character before the caret is deleted from its run. When none can be deleted, the
        /// caret's line is merged backward: the whole paragraph into the previous block, the
        /// previous run into the caret's run, or a non-Run or empty previous inline removed. Each
        /// trim changes layout, so the next pass checks again.
        /// </summary>
        private void LayoutUpdatedEventHandler(object oSender, EventArgs oEventArgs)
        {
            try
            {
                if (m_bOverflow)
                {
                    // Overflow removed when fits inside te control.
                    if (this.ExtentHeight <= this.Height)
                    {
                        OverflowSet(false);
                        return;
                    }
                }
                else
                {
                    // In case of control overflow adjusting is required.
                    if (this.ExtentHeight > this.Height)
                    {
                        // With appendable characters, overflow event is raised.
                        if (m_bCanOverflow)
                        {
                            OverflowSet(true);
                            return;
                        }
                        else
                        {
                            // Control is adjusted by removing text.
                            // Not-allowed on empty controls.
                            if (Document.Blocks.Count > 0)
                            {
                                // Not-allowed when typing.
                                if (CaretPosition.DeleteTextInRun(-1) == 0)
                                {
                                    // Text elements are processed individually.
                                    Run oCaretRun = null;
                                    // A caret outside a Run, for example in an empty paragraph,
                                    // makes the cast throw and leaves oCaretRun null.
                                    try { oCaretRun = (Run)CaretPosition.Parent; }
                                    catch { }

                                    // Previous line is placed by caret. A caret outside a
                                    // run, as in an empty line, stands at the line's start.
                                    if (oCaretRun == null || oCaretRun.PreviousInline == null)
                                    {
                                        // The caret's whole paragraph text is appended to the
                                        // previous block, and the paragraph is then removed,
                                        // joining the two lines.
                                        Paragraph oParagraph = CaretPosition.Paragraph;
                                        TextRange oMoveText = new TextRange(oParagraph.ContentStart, oParagraph.ContentEnd);
                                        // The first block has nothing to merge into, so the
                                        // control enters overflow instead.
                                        if (oParagraph.PreviousBlock != null)
                                        {
                                            oParagraph.PreviousBlock.ContentEnd.InsertTextInRun(oMoveText.Text);
                                            // The offset counts back over the moved text plus one
                                            // more symbol, e.g. 3 for moved text "xy", to place
                                            // the caret at the join.
                                            CaretPosition = oParagraph.PreviousBlock.ContentEnd.GetPositionAtOffset(-(oMoveText.Text.Length + 1));
                                            Document.Blocks.Remove(oParagraph);
                                        }
                                        else
                                        {
                                            // Process not-allowed for the first block, it is cancelled as overflow.
                                            OverflowSet(true);
                                        }
                                    }
                                    // Text from previous line are placed into the current block.
                                    else if ((oCaretRun.PreviousInline.GetType() != typeof(Run)) || (((Run)oCaretRun.PreviousInline).Text == ""))
                                    {
                                        // Not-allowed for Inline Blocks.
                                        CaretPosition.Paragraph.Inlines.Remove(oCaretRun.PreviousInline);
                                    }
                                    else if (((Run)oCaretRun.PreviousInline).Text != "")
                                    {
                                        // Previous "ab" and caret run "cd" become "abcd", and the
                                        // caret goes 2 symbols back from the run's end, between
                                        // "b" and "c".
                                        int nLengthOriginal = oCaretRun.Text.Length;
                                        oCaretRun.Text = ((Run)oCaretRun.PreviousInline).Text + oCaretRun.Text;
                                        CaretPosition.Paragraph.Inlines.Remove(oCaretRun.PreviousInline);
                                        CaretPosition = oCaretRun.ContentEnd.GetPositionAtOffset(-nLengthOriginal);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after every path, including the early returns, so only the first layout
                // after an outside change may flag overflow.
                m_bCanOverflow = false;
            }
        }
        /// <summary>
        /// Detaches itself while normalising so its own block edits do not re-enter it, and
        /// re-attaches in finally. Every exception is swallowed, leaving any remaining blocks
        /// unnormalised.
        /// </summary>
        private void TextChangedEventHandler(object oSender, TextChangedEventArgs oTextChangedEventArgs)
        {
            try
            {
                // Prevent event raises in this scope.
                ((MultilineEdit)oSender).TextChanged -= ((MultilineEdit)oSender).TextChangedEventHandler;

                // Blocks are validated, avoiding or correcting unallowed behaviors.
                Thickness oMarginPadding = new Thickness(0.0);
                // Count is re-read on each pass; swapping a List for a Paragraph keeps the count
                // unchanged.
                for (int nBlock = 0; nBlock < Document.Blocks.Count; nBlock++)
                {
                    // Block is processed individually.
                    Block oBlockCurrent = Document.Blocks.ElementAt(nBlock);
                    Paragraph oParagraph = null;

                    // Blocks within document must contain one Block element.
                    if (oBlockCurrent.GetType() != typeof(Paragraph))
                    {
                        // Block is switched, important for pasting handling.
                        oParagraph = (Paragraph)((List)oBlockCurrent).ListItems.FirstListItem.Blocks.FirstBlock;
                        // Only the first paragraph of the first list item is kept, placed where
                        // the list was: appended when the list was last, otherwise inserted before
                        // its next block.
                        if (oBlockCurrent.NextBlock == null)
                        {
                            Document.Blocks.Remove(oBlockCurrent);
                            Document.Blocks.Add(oParagraph);
                        }
                        else
                        {
                            Block oPositionBlock = oBlockCurrent.NextBlock;
                            Document.Blocks.Remove(oBlockCurrent);
                            Document.Blocks.InsertBefore(oPositionBlock, oParagraph);
                        }
                    }
                    else
                    {
                        oParagraph = (Paragraph)oBlockCurrent;
                    }

                    // Alignment is always captured and updated whitin the control itself,
                    // due to children controls are bound to this control.
                    if ((int)oParagraph.TextAlignment != m_nTextAlignment)
                    {
                        // Setting the property runs TextAlignmentChangedCallback, which re-aligns
                        // every block, so the first paragraph whose alignment differs decides the
                        // alignment of all.
                        m_nTextAlignment = (int)oParagraph.TextAlignment;
                    }

                    // Block positioning is revised, by applying no margin at all.
                    // The rest is adjusted by the containing control.
                    if ((oParagraph.Margin != oMarginPadding) || (oParagraph.Padding != oMarginPadding) || (oParagraph.LineStackingStrategy != LineStackingStrategy.BlockLineHeight))
                    {
                        // Values are written only when they differ, so a paragraph that is already
                        // normalised is left untouched.
                        oParagraph.Margin = oMarginPadding;
                        oParagraph.Padding = oMarginPadding;
                        oParagraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    }

                    // First line is positioned with the first line indent,
                    // all successive lines are not.
                    if (oParagraph == Document.Blocks.FirstBlock)
                    {
                        // Only the first block gets FirstLineIndentPX; every later block is reset
                        // to 0.0, e.g. after a line break splits the first paragraph.
                        if (oParagraph.TextIndent != FirstLineIndentPX)
                        {
                            oParagraph.TextIndent = FirstLineIndentPX;
                        }
                    }
                    else if (oParagraph.TextIndent != 0.0)
                    {
                        oParagraph.TextIndent = 0.0;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Re-allow event raises.
                ((MultilineEdit)oSender).TextChanged += ((MultilineEdit)oSender).TextChangedEventHandler;
            }
        }
        /// <summary>
        /// Joins paragraph texts with '\n', strips '\r' and trailing whitespace, so paragraphs "a",
        /// "b", "" give "a\nb". It then sets m_strText, which rebuilds the document only if the
        /// value changed, and raises TextChangedCustom. A non-Paragraph block throws in the cast,
        /// and nothing is written.
        /// </summary>
        private void LostFocusEventHandler(object oSender, RoutedEventArgs oEventArgs)
        {
            try
            {
                string strText = "";
                foreach (Paragraph oParagraph in Document.Blocks)
                {
                    // The first block is matched by reference, so it alone gets no leading
                    // newline.
                    if (oParagraph != (Paragraph)Document.Blocks.FirstBlock)
                    {
                        strText += "\n";
                    }
                    TextRange oTextRange = new TextRange(oParagraph.ContentStart, oParagraph.ContentEnd);
                    strText += oTextRange.Text;
                }

                m_strText = strText.Replace("\r", "").TrimEnd(c_oCharsWhitespace);
                TextChangedCustomRaise(new TextChangedEventArgs(MultilineEdit.TextChangedCustomEvent, UndoAction.None));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Records the state and paints translucent red only when both overflow and
        /// m_bOverflowDisplay are set, otherwise transparent. It then publishes the source property
        /// name with the flag in m_oOverflow. Without a binding, GetBindingExpression returns null,
        /// the access throws, and m_oOverflow keeps its old value while the background is still
        /// updated.
        /// </summary>
        private void OverflowSet(bool bOverflow)
        {
            try
            {
                m_bOverflow = bOverflow;
                if (m_bOverflowDisplay)
                {
                    if (m_bOverflow)
                    {
                        this.Background = new SolidColorBrush(Color.FromArgb(100, 255, 0, 0));
                    }
                    else
                    {
                        this.Background = Brushes.Transparent;
                    }
                }
                else
                {
                    this.Background = Brushes.Transparent;
                }

                // Overflow values are captured and uploaded into Data Model.
                // Bindings is captures, depending if this control is a child control.
                if (!m_bChild)
                {
                    // A standalone control reports the source property bound to its own m_strText.
                    System.Windows.Data.BindingExpression oBindingExpression = this.GetBindingExpression(MultilineEdit.m_strTextProperty);
                    m_oOverflow = new KeyValuePair<string, bool>(oBindingExpression.ResolvedSourcePropertyName, m_bOverflow);
                }
                else
                {
                    // A child reports the source of DateControl.m_oDateProperty bound on the
                    // visual parent of its logical grandparent.
                    System.Windows.Data.BindingExpression oBindingExpression = System.Windows.Data.BindingOperations.GetBindingExpression(VisualTreeHelper.GetParent(((FrameworkElement)this.Parent).Parent), DateControl.m_oDateProperty);
                    m_oOverflow = new KeyValuePair<string, bool>(oBindingExpression.ResolvedSourcePropertyName, m_bOverflow);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    #endregion
}
