using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace IxtaVia.ViewModels.Licence
{
    /// <summary>
    /// ViewModel class for Data Model of the Licence form Page 2
    /// </summary>
    class Page2ViewModel : CPageViewModelBase
    {
        #region MemberVariables
        /// <summary>
        /// Reference to Data Model of the Licence form Page Model
        /// </summary>
        private Page2Model m_oPage2Model;

        /// <summary>
        /// Reference to Data Model of the personnel assign to the licence form
        /// </summary>
        private PersonnelModel m_oPersonnelModel;
        #endregion

        #region Properties
        /// <summary>
        /// Property for reference of the current page index
        /// </summary>
        override public int nPageIndex
        {
            // The page number is 1-based, while this view model sits in slot 1 of the licence's
            // page array.
            get { return (2); }
        }

        /// <summary>
        /// Property for field 1 of the Page 2 of the licence form
        /// </summary>
        public string m_strField1
        {
            get { return (m_oPage2Model.m_strField1); }
            // The value is passed by ref into the page model's own field, so edits land in the
            // model the licence saves.
            set { PropertySet(ref m_oPage2Model.m_strField1, value); }
        }

        /// <summary>
        /// Property for weapon class 1 cross out / hide on printed form
        /// </summary>
        public bool m_bCrossout1
        {
            get { return (m_oPage2Model.m_bCrossout1); }
            // The flag is stored in the page model together with the other page 2 fields.
            set { PropertySet(ref m_oPage2Model.m_bCrossout1, value); }
        }

        /// <summary>
        /// Property for weapon class 2 cross out / hide on printed form
        /// </summary>
        public bool m_bCrossout2
        {
            get { return (m_oPage2Model.m_bCrossout2); }
            set { PropertySet(ref m_oPage2Model.m_bCrossout2, value); }
        }

        /// <summary>
        /// Property for weapon class 3 cross out / hide on printed form
        /// </summary>
        public bool m_bCrossout3
        {
            get { return (m_oPage2Model.m_bCrossout3); }
            set { PropertySet(ref m_oPage2Model.m_bCrossout3, value); }
        }

        /// <summary>
        /// Property for a date field
        /// </summary>
        [DateValidation]
        public DateTime? m_oDate1
        {
            get { return (m_oPage2Model.m_oDate1); }
            // The date is nullable, so the field can stay empty. The DateValidation attribute
            // checks whatever is entered.
            set { PropertySet(ref m_oPage2Model.m_oDate1, value); }
        }

        /// <summary>
        /// Property for the formatting data of the field 1 of the licence form page 2
        /// </summary>
        public StringFormattingViewModel m_oField1Formatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the date 1 of the licence form page 2
        /// </summary>
        public StringFormattingViewModel m_oDate1Formatting { get; private set; }
        #endregion

        #region Properties Personnel Model
        /// <summary>
        /// Property for first name in the personnel data model
        /// </summary>
        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Message))]
        public string m_strNameFirst
        {
            get { return (m_oPersonnelModel.m_strNameFirst); }
            // The name fields write into the personnel model that the licence passes in, not into
            // the page 2 model.
            set { PropertySet(ref m_oPersonnelModel.m_strNameFirst, value); }
        }

        /// <summary>
        /// Property for name in the personnel data model
        /// </summary>
        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Message))]
        public string m_strName
        {
            get { return (m_oPersonnelModel.m_strName); }
            // Both first name and name are required. Leaving either empty blocks saving with no
            // way to confirm past it.
            set { PropertySet(ref m_oPersonnelModel.m_strName, value); }
        }

        /// <summary>
        /// Property for picture in the personnel data model
        /// </summary>
        public byte[] m_oPicture
        {
            get { return (m_oPersonnelModel.m_oPicture); }
            // The setter is private, so the picture only changes through the select and delete
            // commands below.
            private set { PropertySet(ref m_oPersonnelModel.m_oPicture, value); }
        }

        /// <summary>
        /// Property for day of birth in the personnel data model
        /// </summary>
        [DateValidation]
        public DateTime? m_oDayOfBirth
        {
            get { return (m_oPersonnelModel.m_oDayOfBirth); }
            // The date of birth is nullable and lives in the personnel model, like the other
            // holder data.
            set { PropertySet(ref m_oPersonnelModel.m_oDayOfBirth, value); }
        }

        /// <summary>
        /// Property for birthplace in the personnel data model
        /// </summary>
        public string m_strBirthplace
        {
            get { return (m_oPersonnelModel.m_strBirthplace); }
            set { PropertySet(ref m_oPersonnelModel.m_strBirthplace, value); }
        }

        /// <summary>
        /// Property for the formatting data of the first name of the personnel data model
        /// </summary>
        public StringFormattingViewModel m_oNameFirstFormatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the name of the personnel data model
        /// </summary>
        public StringFormattingViewModel m_oNameFormatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the day of birth of the personnel data model
        /// </summary>
        public StringFormattingViewModel m_oDayOfBirthFormatting { get; private set; }

        /// <summary>
        /// Property for the formatting data of the birthplace of the personnel data model
        /// </summary>
        public StringFormattingViewModel m_oBirthplaceFormatting { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the Page2ViewModel class
        /// </summary>
        /// @param[in] bPrint            Flag if the form should be printed on a pre-printed paper
        /// @param[in] oPage2Model       Reference to Data Model of the Licence form Page Model
        /// @param[in] oPersonnelModel   Reference to Data Model of the personnel assign to the licence form
        /// @param[in] oLicenceType      Flag for type of licence
        public Page2ViewModel(bool bPrint, Page2Model oPage2Model, PersonnelModel oPersonnelModel, LicenceModel.eLicenceType oLicenceType) : base(bPrint, oLicenceType)
        {
            try
            {
                // Page fields are read from oPage2Model, and holder fields from oPersonnelModel. A
                // null in either throws on the formatting lines that use it.
                m_oPage2Model = oPage2Model;
                m_oPersonnelModel = oPersonnelModel;
                m_oField1Formatting = new StringFormattingViewModel(m_oPage2Model.m_oField1Formatting);
                m_oDate1Formatting = new StringFormattingViewModel(m_oPage2Model.m_oDate1Formatting);
                // The formatting for the holder fields comes from the personnel model, so it is
                // stored with the person rather than with the page.
                m_oNameFirstFormatting = new StringFormattingViewModel(m_oPersonnelModel.m_oNameFirstFormatting);
                m_oNameFormatting = new StringFormattingViewModel(m_oPersonnelModel.m_oNameFormatting);
                m_oDayOfBirthFormatting = new StringFormattingViewModel(m_oPersonnelModel.m_oDayOfBirthFormatting);
                m_oBirthplaceFormatting = new StringFormattingViewModel(m_oPersonnelModel.m_oBirthplaceFormatting);

                // The commands are created last, inside the try. If any line above throws, both
                // commands stay null.
                ImageSelectCommand = new CDelegateCommand(ImageSelectCommandExecute);
                ImageDeleteCommand = new CDelegateCommand(ImageDeleteCommandExecute);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Property for a command for selection a image file - the UI control "..."-button 
        /// </summary>
        public IDelegateCommand ImageSelectCommand { get; protected set; }

        /// <summary>
        /// Helper method to execute the ImageSelect command
        /// </summary>
        /// @param[in] oParam        Generic parameter (not used here, can be set to null)
        private void ImageSelectCommandExecute(object oParam)
        {
            try
            {
                // Create open file-dialog
                DialogHelper oDialogHelper = new DialogHelper();

                // Show open file-dialog 
                string strPath = oDialogHelper.DialogFileOpenShow(ControlText.IDS_TITLE_DIALOG_FILE_IMAGE, "", ".*", ControlText.IDS_FILE_IMAGE_FILE_TYPE_FILTER, "", true);
                // A null path leaves the current picture and path unchanged.
                if (strPath != null)
                {
                    // Select the image file  
                    byte[] oPicture = ImageHelper.ImagePathLoad(strPath);
                    // Null from ImagePathLoad means the file could not be loaded. An error is
                    // shown, and the current picture and path are kept.
                    if (oPicture == null)
                    {
                        // Show no image found 
                        oDialogHelper.MessageBoxShow(Message.IDS_ERROR_PICTURE_LOAD, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.Cancel);
                    }
                    else
                    {
                        // Save picture and its path
                        m_oPicture = oPicture;
                        m_oPersonnelModel.m_strPicturePath = strPath;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Property for a command for deletion a image file - the UI control "delete"-button 
        /// </summary>
        public IDelegateCommand ImageDeleteCommand { get; protected set; }

        /// <summary>
        /// Helper method to execute the ImageDelete command
        /// </summary>
        /// @param[in] oParam        Generic parameter (not used here, can be set to null)
        private void ImageDeleteCommandExecute(object oParam)
        {
            try
            {
                // Deleting clears both the picture and its stored path.
                m_oPicture = null;
                m_oPersonnelModel.m_strPicturePath = "";
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
