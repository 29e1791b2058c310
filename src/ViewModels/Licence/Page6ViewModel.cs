/*
 * Binds page 6 of a licence: four text fields, three cross-out flags and one date, with reads and
 * writes going straight to the Page6Model given at construction. Each text field and the date get
 * a StringFormattingViewModel built over the model's own formatting object.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace IxtaVia.ViewModels.Licence
{
    class Page6ViewModel :
        CPageViewModelBase
    {
        /// <summary>
        /// All bound values live in this model, not in the view model.
        /// </summary>
        private Models.Licence.Page6Model m_oPage6Model;

        /// <summary>
        /// Page number fixed at 6.
        /// </summary>
        public override int nPageIndex => 6;

        public string m_strField1
        {
            get { return m_oPage6Model.m_strField1; }
            // PropertySet is given the model field by reference, so a set updates the model
            // itself.
            set { PropertySet(ref m_oPage6Model.m_strField1, value); }
        }

        public string m_strField2
        {
            get { return m_oPage6Model.m_strField2; }
            set { PropertySet(ref m_oPage6Model.m_strField2, value); }
        }

        public string m_strField3
        {
            get { return m_oPage6Model.m_strField3; }
            set { PropertySet(ref m_oPage6Model.m_strField3, value); }
        }

        public string m_strField4
        {
            get { return m_oPage6Model.m_strField4; }
            set { PropertySet(ref m_oPage6Model.m_strField4, value); }
        }

        /// <summary>
        /// Cross-out flags are written through to the model the same way; they have no formatting
        /// wrapper.
        /// </summary>
        public bool m_bCrossout1
        {
            get { return m_oPage6Model.m_bCrossout1; }
            set { PropertySet(ref m_oPage6Model.m_bCrossout1, value); }
        }

        public bool m_bCrossout2
        {
            get { return m_oPage6Model.m_bCrossout2; }
            set { PropertySet(ref m_oPage6Model.m_bCrossout2, value); }
        }

        public bool m_bCrossout3
        {
            get { return m_oPage6Model.m_bCrossout3; }
            set { PropertySet(ref m_oPage6Model.m_bCrossout3, value); }
        }

        /// <summary>
        /// RequiredErrorsCheck ignores DateTime? properties, so this date is checked only through
        /// its DateValidation attribute.
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return m_oPage6Model.m_oDate1; }
            set { PropertySet(ref m_oPage6Model.m_oDate1, value); }
        }

        /// <summary>
        /// Five wrappers match the four text fields and the date; because they are declared here,
        /// they are included in RequiredErrorsCheck.
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }
        public StringFormattingViewModel m_oField2Formatting { get; private set; }
        public StringFormattingViewModel m_oField3Formatting { get; private set; }
        public StringFormattingViewModel m_oField4Formatting { get; private set; }
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }

        public Page6ViewModel(
            bool bPrint,
            Models.Licence.Page6Model oPage6Model,
            LicenceModel.eLicenceType oLicenceType
            ) : base(bPrint, oLicenceType)
        {
            // With a null model the first wrapper throws; the catch swallows it, and the
            // formatting properties stay null.
            try
            {
                m_oPage6Model = oPage6Model;
                m_oField1Formatting = new StringFormattingViewModel(m_oPage6Model.m_oField1Formatting);
                m_oField2Formatting = new StringFormattingViewModel(m_oPage6Model.m_oField2Formatting);
                m_oField3Formatting = new StringFormattingViewModel(m_oPage6Model.m_oField3Formatting);
                m_oField4Formatting = new StringFormattingViewModel(m_oPage6Model.m_oField4Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage6Model.m_oDate1Formatting);
            }
            catch (Exception)
            {
            }
        }
    }
}
