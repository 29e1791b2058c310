/*
 * Immutable value carrying a selected flag, a shifted flag and a context object, each set once by
 * the constructor.
 */
using System;

namespace IxtaVia.Helpers
{
    public struct Click
    {
        public bool m_bSelected { get; }
        public bool m_bShifted { get; }
        public object m_oContext { get; }

        public Click(bool bSelected, bool bShifted, Object oContext)
        {
            m_bSelected = bSelected;
            m_bShifted = bShifted;
            m_oContext = oContext;
        }
    }
}
