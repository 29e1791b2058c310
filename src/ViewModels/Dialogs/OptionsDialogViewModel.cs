/*
 * Hosts the options as a fixed-size window of three tabs, each a dialog view model of its own:
 * database selection, font settings and view settings. Validation and saving are passed on to the
 * tabs, and the database tab is selected first.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace IxtaVia.ViewModels.Dialogs
{
    internal class OptionsDialogViewModel : CViewModelDialogBase
    {
        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return Resources.ControlText.IDS_TITLE_DIALOG_OPTIONS;
            }
        }

        /// <summary>
        /// Manual sizing means the window size does not follow its content, using the fixed 600 by
        /// 400 values. The size setters discard any value written to them.
        /// </summary>
        public override SizeToContent m_oSizeToContent
        {
            get
            {
                return SizeToContent.Manual;
            }
        }

        public override int m_nWidth
        {
            get
            {
                return 600;
            }
            set { }
        }

        public override int m_nHeight
        {
            get
            {
                return 400;
            }
            set { }
        }

        #endregion Inherited

        #region Options tabs

        /// <summary>
        /// Observable collection holding all options tabs.
        /// </summary>
        public ObservableCollection<CViewModelDialogBase> m_oOptionsTabs
        {
            get
            {
                return m_oTabs;
            }
        }

        private ObservableCollection<CViewModelDialogBase> m_oTabs;

        /// <summary>
        /// Selected options tab.
        /// </summary>
        public CViewModelDialogBase m_oOptionsTabSelected { get; set; }

        #endregion Options tabs

        #endregion Properties

        #region Constructor

        public OptionsDialogViewModel()
        {
            try
            {
                Initialize();

                m_oTabs = new ObservableCollection<CViewModelDialogBase>();

                DatabaseSelectDialogViewModel oDatabaseSelectDialogViewModel = new DatabaseSelectDialogViewModel();
                m_oTabs.Add(oDatabaseSelectDialogViewModel);

                SettingsFontDialogViewModel oSettingsFontDialogViewModel = new SettingsFontDialogViewModel();
                m_oTabs.Add(oSettingsFontDialogViewModel);

                ViewDialogViewModel oViewDialogViewModel = new ViewDialogViewModel();
                m_oTabs.Add(oViewDialogViewModel);

                m_oOptionsTabSelected = oDatabaseSelectDialogViewModel;
            }
            catch (Exception) { }
        }

        #endregion Constructor

        #region Methods

        #region Inherited

        #region Public

        /// <summary>
        /// Every tab is saved even after one fails, so one failing tab does not stop later tabs
        /// from saving. The result is true only when all tabs report success, and false on an
        /// exception.
        /// </summary>
        public override bool Save()
        {
            bool bResult = false;
            try
            {
                bool bErrorFlag = false;
                foreach (CViewModelDialogBase oTab in m_oOptionsTabs)
                {
                    if (!oTab.Save())
                    {
                        bErrorFlag = true;
                    }
                }
                if (bErrorFlag)
                {
                    bResult = false;
                }
                else
                {
                    bResult = true;
                }
            }
            catch (Exception) { }
            return bResult;
        }

        public override bool Validate()
        {
            bool bValid = true;
            try
            {
                foreach (CViewModelDialogBase oDialogTab in m_oOptionsTabs)
                {
                    // The && short-circuits: once a tab is invalid, the remaining tabs' Validate
                    // is not called. For example, with the database tab invalid, the font and view
                    // tabs are skipped.
                    bValid = bValid && oDialogTab.Validate();
                }
            }
            catch (Exception) { }
            return bValid;
        }

        #endregion Public

        #endregion Inherited

        #endregion Methods
    }
}
