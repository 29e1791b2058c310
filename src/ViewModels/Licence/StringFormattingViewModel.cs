/*
 * Exposes one StringFormatting's font name, bold, italic, underline, font size and alignment for
 * binding, writing every change into that object by reference.
 */
using IxtaVia.Models.Licence;

namespace IxtaVia.ViewModels.Licence
{
    class StringFormattingViewModel:
        CViewModelInputBase
    {
        /// <summary>
        /// Target of every setter below; the constructor stores it unchecked, so a null makes the
        /// getters throw.
        /// </summary>
        private StringFormatting m_oStringFormatting;

        public string m_strFont
        {
            get { return m_oStringFormatting.m_strFieldFont; }
            set { PropertySet(ref m_oStringFormatting.m_strFieldFont, value); }
        }

        public bool m_bBold
        {
            get { return m_oStringFormatting.m_bFieldBold; }
            set { PropertySet(ref m_oStringFormatting.m_bFieldBold, value); }
        }

        public bool m_bItalic
        {
            get { return m_oStringFormatting.m_bFieldItalic; }
            set { PropertySet(ref m_oStringFormatting.m_bFieldItalic, value); }
        }

        public bool m_bUnderline
        {
            get { return m_oStringFormatting.m_bFieldUnderline; }
            set { PropertySet(ref m_oStringFormatting.m_bFieldUnderline, value); }
        }

        public int m_nFontSize
        {
            get { return m_oStringFormatting.m_nFieldFontSize; }
            // Size stays an int, and no range is enforced here.
            set { PropertySet(ref m_oStringFormatting.m_nFieldFontSize, value); }
        }

        public int m_nTextAlignment
        {
            get { return m_oStringFormatting.m_nFieldTextAlignment; }
            set { PropertySet(ref m_oStringFormatting.m_nFieldTextAlignment, value); }
        }

        /// <summary>
        /// Only stores the formatting object; no values are read or validated at construction.
        /// </summary>
        public StringFormattingViewModel(StringFormatting oFormatting)
        {
            m_oStringFormatting = oFormatting;
        }
    }
}
