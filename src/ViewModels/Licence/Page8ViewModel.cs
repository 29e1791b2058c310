/*
 * Binds page 8 of a licence: four instructor entries, each paired with a date, eight values in
 * all, stored by reference in the Page8Model passed to the constructor. Each of the eight gets its
 * own StringFormattingViewModel over the model's matching formatting object, so text and style
 * edits both end up in the model.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace IxtaVia.ViewModels.Licence
{
    class Page8ViewModel :
        CPageViewModelBase
    {
        /// <summary>
        /// Source and destination of every bound value on this page.
        /// </summary>
        private Models.Licence.Page8Model m_oPage8Model;

        /// <summary>
        /// Fixed page number reported to the base class.
        /// </summary>
        public override int nPageIndex => 8;

        public string m_strInstructor1
        {
            get { return m_oPage8Model.m_strInstructor1; }
            // The model field goes to PropertySet by reference, so a set changes the model
            // directly.
            set { PropertySet(ref m_oPage8Model.m_strInstructor1, value); }
        }

        public string m_strInstructor2
        {
            get { return m_oPage8Model.m_strInstructor2; }
            set { PropertySet(ref m_oPage8Model.m_strInstructor2, value); }
        }

        /// <summary>
        /// Instructors 3 and 4 follow the same write-through pattern as 1 and 2.
        /// </summary>
        public string m_strInstructor3
        {
            get { return m_oPage8Model.m_strInstructor3; }
            set { PropertySet(ref m_oPage8Model.m_strInstructor3, value); }
        }

        public string m_strInstructor4
        {
            get { return m_oPage8Model.m_strInstructor4; }
            set { PropertySet(ref m_oPage8Model.m_strInstructor4, value); }
        }

        /// <summary>
        /// All four dates are DateTime?, so the base RequiredErrorsCheck skips them, and only
        /// DateValidation checks their values.
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return m_oPage8Model.m_oDate1; }
            set { PropertySet(ref m_oPage8Model.m_oDate1, value); }
        }

        [DateValidation]
        public DateTime? m_oDate2
        {
            get { return m_oPage8Model.m_oDate2; }
            set { PropertySet(ref m_oPage8Model.m_oDate2, value); }
        }

        [DateValidation]
        public DateTime? m_oDate3
        {
            get { return m_oPage8Model.m_oDate3; }
            set { PropertySet(ref m_oPage8Model.m_oDate3, value); }
        }

        [DateValidation]
        public DateTime? m_oDate4
        {
            get { return m_oPage8Model.m_oDate4; }
            set { PropertySet(ref m_oPage8Model.m_oDate4, value); }
        }

        /// <summary>
        /// Four instructor wrappers and four date wrappers; as declared properties, they are
        /// visited by RequiredErrorsCheck.
        /// </summary>
        public StringFormattingViewModel m_oInstructor1Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor2Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor3Formatting { get; private set; }
        public StringFormattingViewModel m_oInstructor4Formatting { get; private set; }
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }
        public StringFormattingViewModel m_oDate2Formatting { get; private set; }
        public StringFormattingViewModel m_oDate3Formatting { get; private set; }
        public StringFormattingViewModel m_oDate4Formatting { get; private set; }

        public Page8ViewModel(
            bool bPrint,
            Models.Licence.Page8Model oPage8Model,
            LicenceModel.eLicenceType oLicenceType
            ) : base(bPrint, oLicenceType)
        {
            // The model is stored before the wrappers are built; a null model throws at the first
            // wrapper, the catch swallows it, and all eight formatting properties stay null.
            try
            {
                m_oPage8Model = oPage8Model;
                m_oInstructor1Formatting = new StringFormattingViewModel(m_oPage8Model.m_oInstructor1Formatting);
                m_oInstructor2Formatting = new StringFormattingViewModel(m_oPage8Model.m_oInstructor2Formatting);
                m_oInstructor3Formatting = new StringFormattingViewModel(m_oPage8Model.m_oInstructor3Formatting);
                m_oInstructor4Formatting = new StringFormattingViewModel(m_oPage8Model.m_oInstructor4Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage8Model.m_oDate1Formatting);
                m_oDate2Formatting = new StringFormattingViewModel(m_oPage8Model.m_oDate2Formatting);
                m_oDate3Formatting = new StringFormattingViewModel(m_oPage8Model.m_oDate3Formatting);
                m_oDate4Formatting = new StringFormattingViewModel(m_oPage8Model.m_oDate4Formatting);
            }
            catch (Exception)
            {
            }
        }
    }
}
