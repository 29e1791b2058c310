/*
 * Builds the ruler data for a calibration sheet, on top of the page size and print offset kept by
 * CCalibrationViewModel. Initialize fills tick positions in device-independent pixels spaced every
 * 5 mm, and label lists in millimetre steps of 5. Each of the four constructors forwards its
 * arguments to the matching base constructor and then calls Initialize, since the collections are
 * created nowhere else.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
namespace IxtaVia.ViewModels.Print {
    ////
    /// ViewModels für Kalibrieren
    ////

    internal class CCalibrationSheetViewModel : CCalibrationViewModel {
        // horizontal Marks
        public ObservableCollection<Double> m_oMarksHorizontal { get; protected set; }
        // vertial Marks
        public ObservableCollection<Double> m_oMarksVertical { get; protected set; }
        // horizontal Numbers
        public ObservableCollection<Int32> m_oNumbersHorizontal { get; protected set; }
        public ObservableCollection<Int32> m_oNumbersHorizontalNegative { get; protected set; }
        // vertical Numbers
        public ObservableCollection<Int32> m_oNumbersVertical { get; protected set; }
        public ObservableCollection<Int32> m_oNumbersVerticalNegative { get; protected set; }


        /// <summary>
        /// The base constructor runs first. Initialize then creates every collection.
        /// </summary>
        public CCalibrationSheetViewModel(Size oPageSize, Size oOffset) : base(oPageSize, oOffset){
            Initialize();
        }
        public CCalibrationSheetViewModel(Double dPageWidth, Double dPageHeight, Size oOffset) : base(dPageWidth, dPageHeight, oOffset) {
            Initialize();
        }
        public CCalibrationSheetViewModel(Size oPageSize, Double dOffsetXMM, Double dOffsetYMM) : base(oPageSize, dOffsetXMM, dOffsetYMM) {
            Initialize();
        }
        public CCalibrationSheetViewModel(Double dPageWidth, Double dPageHeight, Double dOffsetXMM, Double dOffsetYMM) : base(dPageWidth, dPageHeight, dOffsetXMM, dOffsetYMM) {
            Initialize();
        }

        /// <summary>
        /// The collections are rebuilt from scratch. Any exception is swallowed, so a failure
        /// leaves the unreached collections null.
        /// </summary>
        private void Initialize() {
            try {
                m_oMarksHorizontal = new ObservableCollection<Double>();
                for (Int32 ni = 1; ni < 28; ++ni) {
                    // 96/254 converts tenths of a millimetre to DIPs (96 per inch). For example,
                    // ni=1 gives 50 × 0.378 ≈ 18.9 DIPs, which is 5 mm. Ticks 1 to 27 reach 135
                    // mm.
                    m_oMarksHorizontal.Add((ni * 50) * (96.0 / 254));
                }
                m_oMarksVertical = new ObservableCollection<Double>();
                for (Int32 ni = 1; ni < 19; ++ni) {
                    // These are ticks 1 to 18, reaching 90 mm vertically.
                    m_oMarksVertical.Add((ni * 50) * (96.0 / 254));
                }
                m_oNumbersHorizontal = new ObservableCollection<Int32>();
                m_oNumbersHorizontalNegative = new ObservableCollection<Int32>();
                m_oNumbersVertical = new ObservableCollection<Int32>();
                m_oNumbersVerticalNegative = new ObservableCollection<Int32>();
                // Six labels are made per list, from 5 to 30. Inserting at 0 reverses the order:
                // HorizontalNegative runs -30 to -5, Vertical runs 30 down to 5, and
                // VerticalNegative runs -5 down to -30.
                for (Int32 ni = 1; ni < 7; ++ni) {
                    m_oNumbersHorizontal.Add(ni * 5);
                    m_oNumbersHorizontalNegative.Insert(0, -ni * 5);
                    m_oNumbersVerticalNegative.Add(-ni * 5);
                    m_oNumbersVertical.Insert(0, ni * 5);
                }
            } catch (Exception) {
            }
        }
    }
}
