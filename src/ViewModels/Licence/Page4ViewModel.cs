/*
 * Exposes page 4 of a licence for binding: four text fields, three cross-out flags, two instructor
 * entries and a date, each read from and written by reference into the Page4Model given to the
 * constructor. Every text and date field also gets a StringFormattingViewModel over the model's
 * matching formatting object, so font and style edits land in the same model.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace IxtaVia.ViewModels.Licence
{
    class Page4ViewModel :
        CPageViewModelBase
    {
        /// <summary>
        /// Backing model; all properties below read from and write into its fields, and none keep
        /// their own copy.
        /// </summary>
        private Models.Licence.Page4Model m_oPage4Model;

        /// <summary>
        /// Fixed page number this view model reports through the base class.
        /// </summary>
        public override int nPageIndex => 4;

        public string m_strField1
        {
            get { return m_oPage4Model.m_strField1; }
            // PropertySet receives a reference to the model's field, so the value is written
            // straight into the model.
            set { PropertySet(ref m_oPage4Model.m_strField1, value); }
        }

        public string m_strField2
        {
            get { return m_oPage4Model.m_strField2; }
            set { PropertySet(ref m_oPage4Model.m_strField2, value); }
        }

        public string m_strField3
        {
            get { return m_oPage4Model.m_strField3; }
            set { PropertySet(ref m_oPage4Model.m_strField3, value); }
        }

        public string m_strField4
        {
            get { return m_oPage4Model.m_strField4; }
            set { PropertySet(ref m_oPage4Model.m_strField4, value); }
        }

        public bool m_bCrossout1
        {
            get { return m_oPage4Model.m_bCrossout1; }
            set { PropertySet(ref m_oPage4Model.m_bCrossout1, value); }
        }

        public bool m_bCrossout2
        {
            get { return m_oPage4Model.m_bCrossout2; }
            set { PropertySet(ref m_oPage4Model.m_bCrossout2, value); }
        }

        public bool m_bCrossout3
        {
            get { return m_oPage4Model.m_bCrossout3; }
            set { PropertySet(ref m_oPage4Model.m_bCrossout3, value); }
        }

        /// <summary>
        /// Instructor entries follow the same write-through pattern as the text fields.
        /// </summary>
        public string m_strInstructor1
        {
            get { return m_oPage4Model.m_strInstructor1; }
            set { PropertySet(ref m_oPage4Model.m_strInstructor1, value); }
        }

        public string m_strInstructor2
        {
            get { return m_oPage4Model.m_strInstructor2; }
            set { PropertySet(ref m_oPage4Model.m_strInstructor2, value); }
        }

        /// <summary>
        /// Being DateTime?, this date is skipped by RequiredErrorsCheck in the base and is left to
        /// its DateValidation attribute.
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return m_oPage4Model.m_oDate1; }
            set { PropertySet(ref m_oPage4Model.m_oDate1, value); }
        }

        /// <summary>
        /// The formatting wrappers are public declared properties, so RequiredErrorsCheck includes
        /// them in its walk.
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }
        public StringFormattingViewModel m_oField2Formatting { get; private set; }
        public StringFormattingViewModel m_oField3Formatting { get; private set; }
        public StringFormattingViewModel m_oField4Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor1Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor2Formatting { get; private set; }
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }

        public Page4ViewModel(
            bool bPrint, 
            Models.Licence.Page4Model oPage4Model,
            LicenceModel.eLicenceType oLicenceType
            ) : base(bPrint, oLicenceType)
        {
            // A null model makes the first wrapper throw; the exception is swallowed, and every
            // formatting property stays null.
            try
            {
                m_oPage4Model = oPage4Model;
                m_oField1Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField1Formatting);
                m_oField2Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField2Formatting);
                m_oField3Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField3Formatting);
                m_oField4Formatting = new StringFormattingViewModel(m_oPage4Model.m_oField4Formatting);
                m_oInstructor1Formatting = new StringFormattingViewModel(m_oPage4Model.m_oInstructor1Formatting);
                m_oInstructor2Formatting = new StringFormattingViewModel(m_oPage4Model.m_oInstructor2Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage4Model.m_oDate1Formatting);
            }
            catch (Exception)
            {
            }
        }
    }
}
