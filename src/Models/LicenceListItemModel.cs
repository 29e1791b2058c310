/*
 * Holds the public fields of one licence row for a list; it has no behaviour, and its
 * qualification date may be null.
 */
using System;
using IxtaVia.Models.Licence;

namespace IxtaVia.Models
{
    class LicenceListItemModel
    {
        public int m_nLicence_id;

        public string m_strRegistrationNumber;
        public string m_strIdentifier;
        public string m_strNameFirst;
        public string m_strName;
        public LicenceModel.eLicenceType m_oLicenceType;
        public Nullable<DateTime> m_oDateQualification;
    }
}
