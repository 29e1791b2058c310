using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using System;

namespace IxtaVia.ViewModels.Licence
{
    /// <summary>
    /// ViewModel class for Data Model of the Licence form Page 5
    /// </summary>
    class Page5FA20ViewModel : CPageViewModelBase
    {
        #region MemberVariables
        /// <summary>
        /// Reference to Data Model of the Licence form Page Model
        /// </summary>
        private Page5FA20Model m_oPage5Model;
        #endregion

        #region Properties
        /// <summary>
        /// Property for reference of the current page index
        /// </summary>
        override public int nPageIndex
        {
            // The page number is 1-based: this view model sits in slot 4 of the licence's page
            // array but reports 5.
            get { return (5); }
        }

        /// <summary>
        /// Property for field 1 of the Page 5 of the licence form
        /// </summary>
        public string m_strField1
        {
            get { return (m_oPage5Model.m_strField1); }
            // The value is passed by ref into the page model's own field, so edits land in the
            // model the licence saves, not in a copy held here.
            set { PropertySet(ref m_oPage5Model.m_strField1, value); }
        }

        /// <summary>
        /// Property for field 2 of the Page 5 of the licence form
        /// </summary>
        public string m_strField2
        {
            get { return (m_oPage5Model.m_strField2); }
            set { PropertySet(ref m_oPage5Model.m_strField2, value); }
        }

        /// <summary>
        /// Property for field 3 of the Page 5 of the licence form
        /// </summary>
        public string m_strField3
        {
            get { return (m_oPage5Model.m_strField3); }
            set { PropertySet(ref m_oPage5Model.m_strField3, value); }
        }

        /// <summary>
        /// Property for a instructor text field
        /// </summary>
        public string m_strInstructor1
        {
            get { return (m_oPage5Model.m_strInstructor1); }
            set { PropertySet(ref m_oPage5Model.m_strInstructor1, value); }
        }

        /// <summary>
        /// Property for a date field
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return (m_oPage5Model.m_oDate1); }
            // The date is nullable, so the field can stay empty. The DateValidation attribute on
            // the property checks whatever is entered.
            set { PropertySet(ref m_oPage5Model.m_oDate1, value); }
        }

        /// <summary>
        /// Property for the formatting data of the field 1 of the licence form page 5
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the field 2 of the licence form page 5
        /// </summary>
        public StringFormattingViewModel m_oField2Formatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the field 3 of the licence form page 5
        /// </summary>
        public StringFormattingViewModel m_oField3Formatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the instructor1 of the licence form page 5
        /// </summary>
        public StringFormattingViewModel m_oInstructor1Formatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the date 1 of the licence form page 5
        /// </summary>
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the Page5FA20ViewModel class
        /// </summary>
        /// @param[in] bPrint           Flag if the form should be printed on a pre-printed paper
        /// @param[in] oPage5Model      Reference to Data Model of the Licence form Page Model
        /// @param[in] oLicenceType     Flag for type of licence
        public Page5FA20ViewModel(bool bPrint, Page5FA20Model oPage5Model, LicenceModel.eLicenceType oLicenceType) : base(bPrint, oLicenceType)
        {
            // If oPage5Model is null, the first formatting line throws. The catch swallows it, and
            // all five formatting properties stay null.
            try
            {
                m_oPage5Model = oPage5Model;
                // Each formatting view model wraps the formatting object stored in the page model
                // for the same field. This page is only created for licence type FA20.
                m_oField1Formatting = new StringFormattingViewModel(m_oPage5Model.m_oField1Formatting);
                m_oField2Formatting = new StringFormattingViewModel(m_oPage5Model.m_oField2Formatting);
                m_oField3Formatting = new StringFormattingViewModel(m_oPage5Model.m_oField3Formatting);
                m_oInstructor1Formatting = new StringFormattingViewModel(m_oPage5Model.m_oInstructor1Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage5Model.m_oDate1Formatting);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
