/*
 * Wraps one licence list entry so a list view can show it, select it and filter it. Each property
 * reads straight through to a field of the wrapped model, and the private setters write that field
 * by reference through PropertySet. The selection flag is the one piece of state kept only in this
 * view model. Matches filters by text: every token must occur, ignoring case, in one of the text
 * fields, in the licence type name, or in the qualification date formatted with the German short
 * date pattern.
 */
using IxtaVia.Helpers;
using IxtaVia.Models;
using IxtaVia.Models.Licence;
using System;
using System.Globalization;
using System.Text;
using static IxtaVia.Models.Licence.LicenceModel;

namespace IxtaVia.ViewModels
{
    internal class LicenceListItemViewModel : CViewModelBase
    {
        /// <summary>
        /// Setters pass this model's fields by reference, so any value they set is written into
        /// this model object.
        /// </summary>
        private LicenceListItemModel m_oLicenceListItemModel;

        /// <summary>
        /// Backing store for m_bSelected; it starts as false and is never copied into the model.
        /// </summary>
        private bool m_bSelectedStore;

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        public LicenceListItemViewModel(LicenceListItemModel oLicenceListItemModel)
        {
            m_oLicenceListItemModel = oLicenceListItemModel;

            m_bSelectedStore = false;
        }

        #endregion

        /// <summary>
        /// German culture used in Matches so the qualification date is formatted the same way
        /// whatever the current thread culture is.
        /// </summary>
        private static CultureInfo c_oCultureDe = CultureInfo.CreateSpecificCulture("de-DE");

        #region öffentliche Properties

        /// <summary>
        /// Lizenz-ID
        /// </summary>
        public Int32 m_nLicence_id
        {
            get => m_oLicenceListItemModel.m_nLicence_id;
            private set => PropertySet(ref m_oLicenceListItemModel.m_nLicence_id, value);
        }

        /// <summary>
        /// Zulassungsnummer
        /// </summary>
        public String m_strRegistrationNumber
        {
            get => m_oLicenceListItemModel.m_strRegistrationNumber;
            private set => PropertySet(ref m_oLicenceListItemModel.m_strRegistrationNumber, value);
        }

        /// <summary>
        /// Bezeichner
        /// </summary>
        public String m_strIdentifier
        {
            get => m_oLicenceListItemModel.m_strIdentifier;
            private set => PropertySet(ref m_oLicenceListItemModel.m_strIdentifier, value);
        }

        /// <summary>
        /// Vorname
        /// </summary>
        public String m_strNameFirst
        {
            get => m_oLicenceListItemModel.m_strNameFirst;
            private set => PropertySet(ref m_oLicenceListItemModel.m_strNameFirst, value);
        }

        /// <summary>
        /// Nachname
        /// </summary>
        public String m_strName
        {
            get => m_oLicenceListItemModel.m_strName;
            private set => PropertySet(ref m_oLicenceListItemModel.m_strName, value);
        }

        public LicenceModel.eLicenceType m_oLicenceType
        {
            get => m_oLicenceListItemModel.m_oLicenceType;
            private set => PropertySet(ref m_oLicenceListItemModel.m_oLicenceType, value);
        }

        /// <summary>
        /// The type name is not stored; each read builds a converter and turns the enum into a name
        /// using the current thread culture.
        /// </summary>
        public String m_strLicenceType
        {
            get
            {
                LicenceTypeToNameConverter oConverter = new LicenceTypeToNameConverter();

                return (String)oConverter.Convert(m_oLicenceListItemModel.m_oLicenceType, typeof(String), null, System.Threading.Thread.CurrentThread.CurrentCulture);
            }
            private set
            {
                LicenceTypeToNameConverter oConverter = new LicenceTypeToNameConverter();

                // The name is converted back with Int32 as the target type, and that result is
                // cast to the enum before it is stored.
                PropertySet(ref m_oLicenceListItemModel.m_oLicenceType, (LicenceModel.eLicenceType)oConverter.ConvertBack(value, typeof(Int32), null, System.Threading.Thread.CurrentThread.CurrentCulture));
            }
        }

        /// <summary>
        /// Read-only, because this view model offers no way to change the qualification date.
        /// </summary>
        public DateTime? m_oDateQualification => m_oLicenceListItemModel.m_oDateQualification;

        /// <summary>
        /// Test ob der Datensatz selektiert wurde
        /// </summary>
        public Boolean m_bSelected
        {
            get
            {
                return m_bSelectedStore;
            }
            set
            {
                PropertySet(ref m_bSelectedStore, value);
            }
        }

        #endregion

        #region internals

        /// <summary>
        /// Prüft, ob der Datensatz auf ein Token passt
        /// </summary>
        /// <param name="oTokenArray">Die Liste von Tokens auf die geprüft werden soll</param>
        /// <returns>Test, ob der Datensatz auf das Token passt</returns>
        public Boolean Matches(String[] oTokenArray)
        {
            // Case folding follows the user's current culture, so what counts as a match can
            // change from one culture to another.
            CultureInfo oCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Tokens are joined with AND and fields with OR. For the tokens "mei" and "k1", a
            // record matches if, say, the surname contains "Mei" and the registration number
            // contains "K1". An empty token array matches every record.
            foreach (String oToken in oTokenArray)
            {
                if (oCulture.CompareInfo.IndexOf(m_strRegistrationNumber, oToken, CompareOptions.IgnoreCase) < 0 &&
                    oCulture.CompareInfo.IndexOf(m_strIdentifier, oToken, CompareOptions.IgnoreCase) < 0 &&
                    oCulture.CompareInfo.IndexOf(m_strNameFirst, oToken, CompareOptions.IgnoreCase) < 0 &&
                    oCulture.CompareInfo.IndexOf(m_strName, oToken, CompareOptions.IgnoreCase) < 0 &&
                    oCulture.CompareInfo.IndexOf(m_strLicenceType, oToken, CompareOptions.IgnoreCase) < 0)
                {
                    // The date is checked only after every text field fails and only when a date
                    // is set; a hit there skips to the next token.
                    if (m_oDateQualification.HasValue)
                    {
                        if (oCulture.CompareInfo.IndexOf(m_oDateQualification.Value.ToString("d", c_oCultureDe), oToken, CompareOptions.IgnoreCase) >= 0)
                            continue;
                    }

                    // A single token found nowhere is enough to reject the record.
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
