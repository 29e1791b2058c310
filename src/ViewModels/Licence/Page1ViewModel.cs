using IxtaVia.Models.Licence;
using System.ComponentModel.DataAnnotations;

namespace IxtaVia.ViewModels.Licence
{
    /// <summary>
    /// ViewModel class for Data Model of the Licence form Page 1
    /// </summary>
    class Page1ViewModel : CPageViewModelBase
    {
        #region MemberVariables
        /// <summary>
        /// Reference to Data Model of the Licence form Page Model
        /// </summary>
        private Page1Model m_oPage1Model;
        #endregion

        #region Properties
        /// <summary>
        /// Property for field 1 of the Page 1 of the licence form
        /// </summary>
        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Resources.Message))]
        public string m_strField1
        {
            get { return (m_oPage1Model.m_strField1); }
            // Required makes an empty field 1 block saving, through the required-errors check in
            // LicenceViewModel.Save.
            set { PropertySet(ref m_oPage1Model.m_strField1, value); }
        }

        /// <summary>
        /// Property for the formatting data of the field 1 of the licence form page 1
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }

        /// <summary>
        /// Property for reference of the current page index
        /// </summary>
        override public int nPageIndex
        {
            // The page number is 1-based, while this view model sits in slot 0 of the licence's
            // page array.
            get { return (1); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the Page1ViewModel class
        /// </summary>
        /// @param[in] bPrint           Flag if the form should be printed on a pre-printed paper
        /// @param[in] oPage1Model      Reference to Data Model of the Licence form Page Model
        /// @param[in] oLicenceType     Flag for type of licence
        public Page1ViewModel(bool bPrint, Page1Model oPage1Model, LicenceModel.eLicenceType oLicenceType) : base(bPrint, oLicenceType)
        {
            // There is no try here. A null model throws out to the LicenceViewModel constructor,
            // which swallows the exception and leaves the remaining pages unbuilt.
            m_oPage1Model = oPage1Model;
            m_oField1Formatting = new StringFormattingViewModel(m_oPage1Model.m_oField1Formatting);
        }
        #endregion
    }
}
