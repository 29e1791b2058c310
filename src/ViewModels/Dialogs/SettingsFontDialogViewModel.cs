/*
 * Edits font family and size directly on a SettingsFontModel, by default the instance held by App.
 * The setters pass the model's own fields to PropertySet, so every change lands in the model at
 * once. Save persists the model. Reset deletes the stored setting and tells the view to reread
 * both values.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Licence.Dialogs;
using IxtaVia.Resources;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace IxtaVia.ViewModels.Dialogs
{
    internal class SettingsFontDialogViewModel : CViewModelDialogBase
    {
        #region Member

        private SettingsFontModel m_oSettingsFontDialogModel;

        #endregion Member

        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return ControlText.IDS_TITLE_DIALOG_SETTINGS_FONT;
            }
        }

        #endregion Inherited

        #region Font family

        public IOrderedEnumerable<FontFamily> m_oFontFamilyValues
        {
            get
            {
                try
                {
                    // A fresh list sorted by family name is built on each read. Null is returned
                    // if enumerating the system fonts throws.
                    return Fonts.SystemFontFamilies.OrderBy(oFontFamily => oFontFamily.Source);
                }
                catch(Exception) { }
                return null;
            }
        }

        public FontFamily m_oFontFamily
        {
            get
            {
                return m_oSettingsFontDialogModel.m_oFontFamily;
            }
            set
            {
                PropertySet(ref m_oSettingsFontDialogModel.m_oFontFamily, value);
            }
        }

        #endregion

        #region Font size

        /// <summary>
        /// Contains all selectable Font sizes.
        /// </summary>
        public ObservableCollection<int> m_oFontSizeValues { get; private set; }

        public int m_nFontSize
        {
            get
            {
                return m_oSettingsFontDialogModel.m_nFontSize;
            }
            set
            {
                PropertySet(ref m_oSettingsFontDialogModel.m_nFontSize, value);
            }
        }
        #endregion

        #endregion Properties

        #region Constructor

        public SettingsFontDialogViewModel()
            :this(((App)Application.Current).m_oSettingsFont)
        {

        }

        public SettingsFontDialogViewModel(SettingsFontModel oModel)
        {
            try
            {
                m_oSettingsFontDialogModel = oModel;


                #region Font size

                // Contains all selectable Font sizes.
                m_oFontSizeValues = new ObservableCollection<int>();
                // The selectable sizes are copied from the constant list, so only those values are
                // offered.
                foreach(int i in CConstantHelper.c_oFontSizeValues)
                {
                    m_oFontSizeValues.Add(i);
                }
                #endregion Font size


                // Command
                ResetCommand = new CDelegateCommand(ResetCommandExecute);
            }
            catch (Exception) { }
        }

        #endregion Constructor

        #region Methods

        #region Inherited

        #region Public

        /// <summary>
        /// Always reports success; whether InsertUpdate stored anything is not checked.
        /// </summary>
        public override bool Save()
        {
            m_oSettingsFontDialogModel.InsertUpdate();
            return true;
        }

        #endregion Public

        #endregion Inherited

        #region Commands

        public IDelegateCommand ResetCommand { get; protected set; }

        private void ResetCommandExecute(object oParam)
        {
            try
            {
                // The notifications are raised only when Delete reports success, so the bound
                // fields then reread family and size from the model.
                if (m_oSettingsFontDialogModel.Delete())
                {
                    PropertyChangedRaise("m_oFontFamily");
                    PropertyChangedRaise("m_nFontSize");
                }
            }
            catch (Exception) { }
        }

        #endregion Commands

        #endregion Methods
    }
}
