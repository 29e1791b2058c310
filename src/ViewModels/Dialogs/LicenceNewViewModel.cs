/*
 * Offers one button per configured licence type, each coloured from its configured colour text,
 * and records the type whose button was pressed before asking the dialog to close. The list items
 * are immutable holders filled once in the constructor. The chosen type is read from the public
 * m_oLicenceType field, which stays null until the command succeeds.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace IxtaVia.ViewModels.Dialogs
{
    /// <summary>
    /// Holds the raw integer configuration key rather than the enum; LicenceCommandExecute casts
    /// its parameter to the enum.
    /// </summary>
    internal class LicenceNewListItemViewModel
    {
        #region Properties

        public int m_nLicenceType { get; private set; }

        public Brush m_oColorButton { get; private set; }
        
        public string m_strTextButton { get; private set; }

        #endregion Properties

        #region Constructor

        public LicenceNewListItemViewModel(int nLicenceType, Brush oColorButton, string strTextButton)
        {
            m_nLicenceType = nLicenceType;
            m_oColorButton = oColorButton;
            m_strTextButton = strTextButton;
        }
        
        #endregion Constructor
    }

    /// <summary>
    /// View model of new licence view.
    /// </summary>
    internal class LicenceNewViewModel : CViewModelDialogBase
    {
        /// <summary>
        /// Current licence type.
        /// </summary>
        public LicenceModel.eLicenceType? m_oLicenceType;

        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return ControlText.IDS_TITLE_DIALOG_LICENCE_NEW;
            }
        }

        #endregion Inherited

        #region Licence list

        public ObservableCollection<LicenceNewListItemViewModel> m_oLicenceList
        {
            get
            {
                return m_oLicenceListStore;
            }
        }

        /// <summary>
        /// Stores all licence entries.
        /// </summary>
        private ObservableCollection<LicenceNewListItemViewModel> m_oLicenceListStore;

        #endregion Licence list

        #endregion Properties

        #region Constructor

        public LicenceNewViewModel()
        {
            try
            {
                Initialize();

                m_oLicenceType = null;
                m_oLicenceListStore = new ObservableCollection<LicenceNewListItemViewModel>();
                ControlValuesHelper oControlValuesHelper = new ControlValuesHelper();
                foreach (KeyValuePair<int, string> oItem in oControlValuesHelper.NodeItemsIntValueGet("LicenceType", false))
                {
                    // The colour is looked up under the same key in the LicenceColor list and
                    // parsed by the WPF ColorConverter, so the text must be a colour name or hex
                    // form. A failed lookup or parse ends the loop, keeping only the items added
                    // so far.
                    Brush oItemColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(oControlValuesHelper.TextForValueGet("LicenceColor", oItem.Key)));
                    m_oLicenceListStore.Add(new LicenceNewListItemViewModel(oItem.Key, oItemColor, oItem.Value));
                }

                // Command
                LicenceCommand = new CDelegateCommand(LicenceCommandExecute);
            }
            catch (Exception) { }
        }

        #endregion Constructor

        #region Commands

        public IDelegateCommand LicenceCommand { get; protected set; }
        private void LicenceCommandExecute(object oParam)
        {
            try
            {
                // The parameter is unboxed to the licence enum. If that throws, the type is reset
                // to null and the dialog is not asked to close.
                m_oLicenceType = (LicenceModel.eLicenceType)oParam;
                m_bDialogClose = true;
            }
            catch (Exception)
            {
                m_oLicenceType = null;
            }
        }

        #endregion Commands
    }
}
