/*
 * Holds the page size and a print offset given in millimetres, and turns the offset into a
 * top-left margin in device-independent pixels. Three constructors unpack Size arguments and chain
 * to the four-number constructor, which stores all four values as readonly fields.
 */
using System;
using System.Windows;

namespace IxtaVia.ViewModels.Print {
    ////
    /// ViewModels für Kalibrieren
    ////

    /// <summary>
    /// Klasse zu Bereitstellung des Offsets der PrintVorlage.
    /// </summary>
    internal class CCalibrationViewModel : CViewModelBase {
        /// <summary>
        /// 96/25.4 converts millimetres to DIPs. For example, a 10 mm offset gives about 37.8. Only
        /// the left and top edges are set, and the value is recomputed on each read.
        /// </summary>
        public Thickness m_oCalibration => new Thickness((m_dOffsetXMM * (96 / 25.4)), (m_dOffsetYMM * (96 / 25.4)), 0, 0);
        // gesetzter Offset der PrintVorlage.
        private readonly Double m_dOffsetXMM;
        private readonly Double m_dOffsetYMM;

        public Double m_dPageHeight => m_dPageHeightStore;
        public Double m_dPageWidth => m_dPageWidthStore;
        private readonly Double m_dPageHeightStore;
        private readonly Double m_dPageWidthStore;

        /// <summary>
        /// A Size is used as the offset holder: Width is the X offset and Height is the Y offset,
        /// both in mm.
        /// </summary>
        public CCalibrationViewModel(Size oPageSize, Size oOffset) : this( oPageSize.Width , oPageSize.Height, oOffset.Width, oOffset.Height) {
        }

        public CCalibrationViewModel(Double dPageWidth, Double dPageHeight, Size oOffset) : this(dPageWidth, dPageHeight, oOffset.Width, oOffset.Height) {
        }

        public CCalibrationViewModel(Size oPageSize, Double dOffsetXMM, Double dOffsetYMM) : this(oPageSize.Width, oPageSize.Height, dOffsetXMM, dOffsetYMM) {
        }

        /// <summary>
        /// The page width and height are stored unchanged. No unit conversion is applied to them.
        /// </summary>
        public CCalibrationViewModel(Double dPageWidth, Double dPageHeight, Double dOffsetXMM, Double dOffsetYMM) {
            m_dPageWidthStore = dPageWidth;
            m_dPageHeightStore = dPageHeight;
            m_dOffsetXMM = dOffsetXMM;
            m_dOffsetYMM = dOffsetYMM;
        }
    }
}
