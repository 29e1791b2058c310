/*
 * Holds the user's font family and size and persists them as two values through RegistryHelper in
 * user-only mode. Select loads them, InsertUpdate writes them, and Delete removes them and
 * restores the fixed defaults.
 */
using IxtaVia.Helpers;
using System;
using System.Windows.Media;

namespace IxtaVia.Models.Licence.Dialogs
{
    public class SettingsFontModel
    {
        //###################################
        //### - declaration               ###
        //###################################

        private RegistryHelper m_oRegistryHelper;

        //settings font-formatting
        public FontFamily m_oFontFamily;
        public int m_nFontSize;


        //###################################
        //### - constructor               ###
        //###################################

        public SettingsFontModel()
        {
            try
            {
                // If building the RegistryHelper throws, the defaults below are skipped too, so
                // the family stays null and the size 0.
                m_oRegistryHelper = new RegistryHelper("\\Nortetor-Verlag\\PRILALIN-Print\\1.0\\" + "\\" + "Settings");

                m_oFontFamily = new FontFamily("Calibri");
                m_nFontSize = 10;
            }
            catch (Exception)
            {
            }
        }


        //###################################
        //### - public  functions         ###
        //###################################

        #region public functions

        public bool Select()
        {
            bool bResult = true;

            try
            {
                // Missing values fall back to the defaults passed in. If reading the size fails,
                // the family has already been replaced.
                m_oFontFamily = new FontFamily(m_oRegistryHelper.RegistryValueStringGet("FormattingFontFamily", "Calibri", RegistryHelper.SearchMode.UserOnly));
                m_nFontSize = m_oRegistryHelper.RegistryValueIntGet("FormattingFontSize", 10, RegistryHelper.SearchMode.UserOnly);
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        public bool InsertUpdate()
        {
            bool bResult = true;

            try
            {
                bResult = m_oRegistryHelper.RegistryValueSet("FormattingFontFamily", m_oFontFamily.Source, RegistryHelper.SearchMode.UserOnly);
                // RegistryValueSet is evaluated before && bResult, so the size is written even
                // when the family write failed. The result is true only when both writes succeed.
                bResult = m_oRegistryHelper.RegistryValueSet("FormattingFontSize", m_nFontSize, RegistryHelper.SearchMode.UserOnly) && bResult;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        public bool Delete()
        {
            bool bResult = true;

            try
            {
                // If the first delete throws, the second is skipped and the in-memory values stay
                // unchanged.
                m_oRegistryHelper.RegistryKeyDelete("FormattingFontFamily", RegistryHelper.SearchMode.UserOnly);
                m_oRegistryHelper.RegistryKeyDelete("FormattingFontSize", RegistryHelper.SearchMode.UserOnly);

                m_oFontFamily = new FontFamily("Calibri");
                m_nFontSize = 10;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        #endregion
    }
}
