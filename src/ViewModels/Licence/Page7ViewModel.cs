/*
 * Binds page 7 of a licence: four text fields and two dates, each read from and written into the
 * Page7Model passed in. Every one of these six values gets a StringFormattingViewModel over the
 * model's corresponding formatting object, so style edits also land in the model.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace IxtaVia.ViewModels.Licence
{
    class Page7ViewModel:
        CPageViewModelBase
    {
        /// <summary>
        /// Holds all page 7 values; the properties below only forward to it.
        /// </summary>
        private Models.Licence.Page7Model m_oPage7Model;

        /// <summary>
        /// Reports page number 7.
        /// </summary>
        public override int nPageIndex => 7;

        public string m_strField1
        {
            get { return m_oPage7Model.m_strField1; }
            // The model's field is handed to PropertySet by reference and updated in place.
            set { PropertySet(ref m_oPage7Model.m_strField1, value); }
        }

        public string m_strField2
        {
            get { return m_oPage7Model.m_strField2; }
            set { PropertySet(ref m_oPage7Model.m_strField2, value); }
        }

        public string m_strField3
        {
            get { return m_oPage7Model.m_strField3; }
            set { PropertySet(ref m_oPage7Model.m_strField3, value); }
        }

        public string m_strField4
        {
            get { return m_oPage7Model.m_strField4; }
            set { PropertySet(ref m_oPage7Model.m_strField4, value); }
        }

        /// <summary>
        /// DateTime? dates are skipped by the base RequiredErrorsCheck, which leaves DateValidation
        /// to check them.
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return m_oPage7Model.m_oDate1; }
            set { PropertySet(ref m_oPage7Model.m_oDate1, value); }
        }

        [DateValidation]
        public DateTime? m_oDate2
        {
            get { return m_oPage7Model.m_oDate2; }
            set { PropertySet(ref m_oPage7Model.m_oDate2, value); }
        }

        /// <summary>
        /// These declared wrappers are walked by RequiredErrorsCheck along with the text fields.
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }
        public StringFormattingViewModel m_oField2Formatting { get; private set; }
        public StringFormattingViewModel m_oField3Formatting { get; private set; }
        public StringFormattingViewModel m_oField4Formatting { get; private set; }
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }
        public StringFormattingViewModel m_oDate2Formatting { get; private set; }

        public Page7ViewModel(
            bool bPrint,
            Models.Licence.Page7Model oPage7Model,
            LicenceModel.eLicenceType oLicenceType
            ) : base(bPrint, oLicenceType)
        {
            // The model is assigned first; a null model throws at the first wrapper, the catch
            // absorbs it, and all six wrappers stay null.
            try
            {
                m_oPage7Model = oPage7Model;
                m_oField1Formatting = new StringFormattingViewModel(m_oPage7Model.m_oField1Formatting);
                m_oField2Formatting = new StringFormattingViewModel(m_oPage7Model.m_oField2Formatting);
                m_oField3Formatting = new StringFormattingViewModel(m_oPage7Model.m_oField3Formatting);
                m_oField4Formatting = new StringFormattingViewModel(m_oPage7Model.m_oField4Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage7Model.m_oDate1Formatting);
                m_oDate2Formatting = new StringFormattingViewModel(m_oPage7Model.m_oDate2Formatting);
            }
            catch (Exception)
            {
            }
        }
    }
}
