/*
 * Assembles the view models for printing one or two licences side by side, on top of the
 * calibration offset and page size from the base class. For each licence, an eight-slot array is
 * filled from the model's page models: slots 0, 1, 5, 6 and 7 use the same page view model types
 * for every licence type, while slots 2 to 4 are chosen by licence type. FA20 gets its own page 3
 * to 5 view models, and the other listed types get the general ones. The sixteen getters index
 * straight into these arrays for binding. A missing second licence still gets an empty eight-slot
 * array, so its getters return null.
 */
using System;
using System.Windows;

using IxtaVia.Models.Licence;
using IxtaVia.ViewModels.Licence;

namespace IxtaVia.ViewModels.Print {
    ////
    /// ViewModel für Print-Vorlage
    ////

    internal class LicencePrintViewModel : CCalibrationViewModel {
        // Pages licence1
        private LicenceModel m_oLicence1Model;
        /// <summary>
        /// There is one slot per printed page, indices 0 to 7. The array is allocated in the
        /// constructor.
        /// </summary>
        private CPageViewModelBase[] m_oLicence1PageViewModel;

        /// <summary>
        /// Each getter returns the stored page view model as CViewModelBase. Slots that were never
        /// filled return null.
        /// </summary>
        public CViewModelBase m_oLicence1Page1ViewModel => m_oLicence1PageViewModel[0];
        public CViewModelBase m_oLicence1Page2ViewModel => m_oLicence1PageViewModel[1];
        public CViewModelBase m_oLicence1Page3ViewModel => m_oLicence1PageViewModel[2];
        public CViewModelBase m_oLicence1Page4ViewModel => m_oLicence1PageViewModel[3];
        public CViewModelBase m_oLicence1Page5ViewModel => m_oLicence1PageViewModel[4];
        public CViewModelBase m_oLicence1Page6ViewModel => m_oLicence1PageViewModel[5];
        public CViewModelBase m_oLicence1Page7ViewModel => m_oLicence1PageViewModel[6];
        public CViewModelBase m_oLicence1Page8ViewModel => m_oLicence1PageViewModel[7];

        // Pages licence2
        private LicenceModel m_oLicence2Model;
        private CPageViewModelBase[] m_oLicence2PageViewModel;

        public CViewModelBase m_oLicence2Page1ViewModel => m_oLicence2PageViewModel[0];
        public CViewModelBase m_oLicence2Page2ViewModel => m_oLicence2PageViewModel[1];
        public CViewModelBase m_oLicence2Page3ViewModel => m_oLicence2PageViewModel[2];
        public CViewModelBase m_oLicence2Page4ViewModel => m_oLicence2PageViewModel[3];
        public CViewModelBase m_oLicence2Page5ViewModel => m_oLicence2PageViewModel[4];
        public CViewModelBase m_oLicence2Page6ViewModel => m_oLicence2PageViewModel[5];
        public CViewModelBase m_oLicence2Page7ViewModel => m_oLicence2PageViewModel[6];
        public CViewModelBase m_oLicence2Page8ViewModel => m_oLicence2PageViewModel[7];


        public LicencePrintViewModel(LicenceModel oLicence1Model, LicenceModel oLicence2Model, Size oPageSize, Double dOffsetXMM, Double dOffsetYMM) : base(oPageSize, dOffsetXMM, dOffsetYMM) {

            try {
                m_oLicence1Model = oLicence1Model;
                // All eight slots start null. They are filled out of order because slots 2 to 4
                // depend on the licence type.
                m_oLicence1PageViewModel = new CPageViewModelBase[8];
                // Each cast assumes m_oPageModel holds the matching model type at that index. A
                // mismatch throws, and the catch ends construction with later slots left unset.
                m_oLicence1PageViewModel[0] = new Page1ViewModel(m_oLicence1Model.m_bPrint, (Page1Model)m_oLicence1Model.m_oPageModel[0], m_oLicence1Model.m_oLicenceType);
                // Page 2 is the only page that also receives the licence's personnel model.
                m_oLicence1PageViewModel[1] = new Page2ViewModel(m_oLicence1Model.m_bPrint, (Page2Model)m_oLicence1Model.m_oPageModel[1], m_oLicence1Model.m_oPersonnelModel, m_oLicence1Model.m_oLicenceType);
                m_oLicence1PageViewModel[5] = new Page6ViewModel(m_oLicence1Model.m_bPrint, (Page6Model)m_oLicence1Model.m_oPageModel[5], m_oLicence1Model.m_oLicenceType);
                m_oLicence1PageViewModel[6] = new Page7ViewModel(m_oLicence1Model.m_bPrint, (Page7Model)m_oLicence1Model.m_oPageModel[6], m_oLicence1Model.m_oLicenceType);
                m_oLicence1PageViewModel[7] = new Page8ViewModel(m_oLicence1Model.m_bPrint, (Page8Model)m_oLicence1Model.m_oPageModel[7], m_oLicence1Model.m_oLicenceType);
                // For a licence type not listed in either group, slots 2 to 4 stay null.
                switch (m_oLicence1Model.m_oLicenceType) {
                    case LicenceModel.eLicenceType.FA12:
                    case LicenceModel.eLicenceType.FA13:
                    case LicenceModel.eLicenceType.FA14:
                    case LicenceModel.eLicenceType.FA15:
                    case LicenceModel.eLicenceType.FA16:
                    case LicenceModel.eLicenceType.FA18:
                    case LicenceModel.eLicenceType.FA22:
                        m_oLicence1PageViewModel[2] = new Page3ViewModel(m_oLicence1Model.m_bPrint, (Page3Model)m_oLicence1Model.m_oPageModel[2], m_oLicence1Model.m_oLicenceType);
                        m_oLicence1PageViewModel[3] = new Page4ViewModel(m_oLicence1Model.m_bPrint, (Page4Model)m_oLicence1Model.m_oPageModel[3], m_oLicence1Model.m_oLicenceType);
                        m_oLicence1PageViewModel[4] = new Page5ViewModel(m_oLicence1Model.m_bPrint, (Page5Model)m_oLicence1Model.m_oPageModel[4], m_oLicence1Model.m_oLicenceType);
                        break;
                    case LicenceModel.eLicenceType.FA20:
                        // For FA20, pages 3 to 5 use the FA20 view models. Their page index values
                        // of 3 and 4 match slots 2 and 3.
                        m_oLicence1PageViewModel[2] = new Page3FA20ViewModel(m_oLicence1Model.m_bPrint, (Page3FA20Model)m_oLicence1Model.m_oPageModel[2], m_oLicence1Model.m_oLicenceType);
                        m_oLicence1PageViewModel[3] = new Page4FA20ViewModel(m_oLicence1Model.m_bPrint, (Page4FA20Model)m_oLicence1Model.m_oPageModel[3], m_oLicence1Model.m_oLicenceType);
                        m_oLicence1PageViewModel[4] = new Page5FA20ViewModel(m_oLicence1Model.m_bPrint, (Page5FA20Model)m_oLicence1Model.m_oPageModel[4], m_oLicence1Model.m_oLicenceType);
                        break;
                }
                // The second licence is optional, and its pages are built exactly as for the
                // first.
                if (oLicence2Model != null) {
                    m_oLicence2Model = oLicence2Model;
                    m_oLicence2PageViewModel = new CPageViewModelBase[8];
                    m_oLicence2PageViewModel[0] = new Page1ViewModel(m_oLicence2Model.m_bPrint, (Page1Model)m_oLicence2Model.m_oPageModel[0], m_oLicence2Model.m_oLicenceType);
                    m_oLicence2PageViewModel[1] = new Page2ViewModel(m_oLicence2Model.m_bPrint, (Page2Model)m_oLicence2Model.m_oPageModel[1], m_oLicence2Model.m_oPersonnelModel, m_oLicence2Model.m_oLicenceType);
                    m_oLicence2PageViewModel[5] = new Page6ViewModel(m_oLicence2Model.m_bPrint, (Page6Model)m_oLicence2Model.m_oPageModel[5], m_oLicence2Model.m_oLicenceType);
                    m_oLicence2PageViewModel[6] = new Page7ViewModel(m_oLicence2Model.m_bPrint, (Page7Model)m_oLicence2Model.m_oPageModel[6], m_oLicence2Model.m_oLicenceType);
                    m_oLicence2PageViewModel[7] = new Page8ViewModel(m_oLicence2Model.m_bPrint, (Page8Model)m_oLicence2Model.m_oPageModel[7], m_oLicence2Model.m_oLicenceType);
                    switch (m_oLicence2Model.m_oLicenceType) {
                        case LicenceModel.eLicenceType.FA12:
                        case LicenceModel.eLicenceType.FA13:
                        case LicenceModel.eLicenceType.FA14:
                        case LicenceModel.eLicenceType.FA15:
                        case LicenceModel.eLicenceType.FA16:
                        case LicenceModel.eLicenceType.FA18:
                        case LicenceModel.eLicenceType.FA22:
                            m_oLicence2PageViewModel[2] = new Page3ViewModel(m_oLicence2Model.m_bPrint, (Page3Model)m_oLicence2Model.m_oPageModel[2], m_oLicence2Model.m_oLicenceType);
                            m_oLicence2PageViewModel[3] = new Page4ViewModel(m_oLicence2Model.m_bPrint, (Page4Model)m_oLicence2Model.m_oPageModel[3], m_oLicence2Model.m_oLicenceType);
                            m_oLicence2PageViewModel[4] = new Page5ViewModel(m_oLicence2Model.m_bPrint, (Page5Model)m_oLicence2Model.m_oPageModel[4], m_oLicence2Model.m_oLicenceType);
                            break;
                        case LicenceModel.eLicenceType.FA20:
                            m_oLicence2PageViewModel[2] = new Page3FA20ViewModel(m_oLicence2Model.m_bPrint, (Page3FA20Model)m_oLicence2Model.m_oPageModel[2], m_oLicence2Model.m_oLicenceType);
                            m_oLicence2PageViewModel[3] = new Page4FA20ViewModel(m_oLicence2Model.m_bPrint, (Page4FA20Model)m_oLicence2Model.m_oPageModel[3], m_oLicence2Model.m_oLicenceType);
                            m_oLicence2PageViewModel[4] = new Page5FA20ViewModel(m_oLicence2Model.m_bPrint, (Page5FA20Model)m_oLicence2Model.m_oPageModel[4], m_oLicence2Model.m_oLicenceType);
                            break;
                    }
                } else {
                    // Create new Page array
                    m_oLicence2PageViewModel = new CPageViewModelBase[8];
                }
            } catch (Exception) {
            }
        }
    }
}
