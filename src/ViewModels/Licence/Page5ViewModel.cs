/*
 * Binds page 5 of a licence: two text fields, two instructor entries and two dates, all stored in
 * the supplied Page5Model through by-reference setters. Each of these six values has a
 * StringFormattingViewModel wrapping the model's formatting object for it.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace IxtaVia.ViewModels.Licence
{
    class Page5ViewModel :
        CPageViewModelBase
    {
        /// <summary>
        /// Model supplied by the caller; the properties below have no storage of their own.
        /// </summary>
        private Models.Licence.Page5Model m_oPage5Model;

        /// <summary>
        /// Fixed index for this page.
        /// </summary>
        public override int nPageIndex => 5;

        public string m_strField1
        {
            get { return m_oPage5Model.m_strField1; }
            // Passing the model field by ref lets PropertySet update the model directly.
            set { PropertySet(ref m_oPage5Model.m_strField1, value); }
        }

        public string m_strField2
        {
            get { return m_oPage5Model.m_strField2; }
            set { PropertySet(ref m_oPage5Model.m_strField2, value); }
        }

        public string m_strInstructor1
        {
            get { return m_oPage5Model.m_strInstructor1; }
            set { PropertySet(ref m_oPage5Model.m_strInstructor1, value); }
        }

        public string m_strInstructor2
        {
            get { return m_oPage5Model.m_strInstructor2; }
            set { PropertySet(ref m_oPage5Model.m_strInstructor2, value); }
        }

        /// <summary>
        /// Both dates are DateTime?, so the base RequiredErrorsCheck skips them and they rely on
        /// DateValidation.
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return m_oPage5Model.m_oDate1; }
            set { PropertySet(ref m_oPage5Model.m_oDate1, value); }
        }

        [DateValidation]
        public DateTime? m_oDate2
        {
            get { return m_oPage5Model.m_oDate2; }
            set { PropertySet(ref m_oPage5Model.m_oDate2, value); }
        }

        /// <summary>
        /// There is one wrapper per bound value; because they are declared here,
        /// RequiredErrorsCheck also runs ErrorCheck on them.
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }
        public StringFormattingViewModel m_oField2Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor1Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor2Formatting { get; private set; }
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }
        public StringFormattingViewModel m_oDate2Formatting { get; private set; }

        public Page5ViewModel(
            bool bPrint,
            Models.Licence.Page5Model oPage5Model,
            LicenceModel.eLicenceType oLicenceType
            ) : base(bPrint, oLicenceType) 
        {
            // If the model is null, the first wrapper throws, the exception is swallowed, and all
            // six formatting properties remain null.
            try
            {
                m_oPage5Model = oPage5Model;
                m_oField1Formatting = new StringFormattingViewModel(m_oPage5Model.m_oField1Formatting);
                m_oField2Formatting = new StringFormattingViewModel(m_oPage5Model.m_oField2Formatting);
                m_oInstructor1Formatting = new StringFormattingViewModel(m_oPage5Model.m_oInstructor1Formatting);
                m_oInstructor2Formatting = new StringFormattingViewModel(m_oPage5Model.m_oInstructor2Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage5Model.m_oDate1Formatting);
                m_oDate2Formatting = new StringFormattingViewModel(m_oPage5Model.m_oDate2Formatting);
            }
            catch (Exception)
            {
            }
        }
    }
}
