/*
 * Collects a file path and a licence type for an import, both required, and records in m_bImport
 * whether the dialog was confirmed. The licence list starts with a null "no selection" entry,
 * followed by the configured licence types. Because of that entry, the required check on
 * m_oLicenceType fails until a real type is picked. The browse command fills the path from a
 * file-open dialog filtered to text files.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace IxtaVia.ViewModels.Dialogs
{
    internal class ImportOldDialogViewModel : CViewModelDialogBase
    {
        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return ControlText.IDS_TITLE_DIALOG_IMPORT_OLD;
            }
        }

        #endregion Inherited

        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Message))]
        public string m_strFilePath
        {
            get
            {
                return m_strFilePathStore;
            }
            set
            {
                PropertySet(ref m_strFilePathStore, value);
            }
        }
        private string m_strFilePathStore;

        #region Licence type

        /// <summary>
        /// Keys are nullable so the leading no-selection entry can carry null and map to an unset
        /// m_oLicenceType.
        /// </summary>
        public ObservableCollection<KeyValuePair<LicenceModel.eLicenceType?, string>> m_oLicenceTypes { get; private set; }

        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Message))]
        public LicenceModel.eLicenceType? m_oLicenceType
        {
            get { return m_oLicenceTypeStore; }
            set { PropertySet(ref m_oLicenceTypeStore, value); }
        }

        private LicenceModel.eLicenceType? m_oLicenceTypeStore;

        #endregion Licence type

        #endregion Properties

        #region Access

        #region Public

        /// <summary>
        /// Stays false until Save runs; code outside this class reads it after the dialog to decide
        /// whether to import.
        /// </summary>
        public bool m_bImport;

        #endregion Public

        #endregion Access

        #region Constructor

        public ImportOldDialogViewModel()
        {
            try
            {
                base.Initialize();

                m_bImport = false;
                m_oLicenceTypes = new ObservableCollection<KeyValuePair<LicenceModel.eLicenceType?, string>>();
                m_oLicenceTypes.Add(new KeyValuePair<LicenceModel.eLicenceType?, string>(null, ControlText.IDS_COMBO_NO_SELECTION));
                ControlValuesHelper oControlValuesHelper = new ControlValuesHelper();
                // Each configured integer key is cast to the licence enum, so the configuration
                // keys must match that enum's values.
                foreach (KeyValuePair<int, string> oItem in oControlValuesHelper.NodeItemsIntValueGet("LicenceType", false))
                {
                    m_oLicenceTypes.Add(new KeyValuePair<LicenceModel.eLicenceType?, string>((LicenceModel.eLicenceType)oItem.Key, oItem.Value));
                }

                // Command
                BrowseCommand = new CDelegateCommand(BrowseCommandExecute);
            }
            catch (Exception) { }
        }

        #endregion Constructor

        #region Methods

        #region Inherited

        #region Public

        /// <summary>
        /// Only marks the import as confirmed and always reports success. The import itself is left
        /// to whoever reads m_bImport.
        /// </summary>
        public override bool Save()
        {
            m_bImport = true;
            return m_bImport;
        }

        #endregion Public

        #endregion Inherited

        #region Commands

        public IDelegateCommand BrowseCommand { get; protected set; }

        private void BrowseCommandExecute(object oParam)
        {
            try
            {
                DialogHelper oDialogHelper = new DialogHelper();

                string strSelectedPath = oDialogHelper.DialogFileOpenShow(m_strTitle, "",
                    ".txt",
                    ControlText.IDS_FILE_EXPORT_IMPORT_FILE_TYPE + "|*.txt", "", true);

                // A null result keeps the previous path.
                if (strSelectedPath != null)
                {
                    m_strFilePath = strSelectedPath;
                }
            }
            catch (Exception) { }
        }

        #endregion Commands

        #endregion Methods
    }
}
