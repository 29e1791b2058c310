/*
 * Base for the licence page view models: holds the page's print flag and licence type, tracks
 * which fields report overflow, and checks the derived page's own properties for validation
 * errors.
 */
using IxtaVia.Models;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace IxtaVia.ViewModels.Licence
{
    abstract class CPageViewModelBase:
        CViewModelInputBase
    {
        /// <summary>
        /// Keys currently reported as overflowing, each held at most once.
        /// </summary>
        private List<string> m_oOverflowList;
        public abstract int nPageIndex { get; }
        /// <summary>
        /// Write-only in effect: the getter always yields an empty, false pair. Setting ("A", true)
        /// twice stores "A" once; setting ("A", false) removes it, and m_bOverflow turns false.
        /// </summary>
        public KeyValuePair<string, bool> m_oOverflow
        {
            get { return new KeyValuePair<string, bool>("", false); }
            set
            {
                try
                {
                    if (value.Value)
                    {
                        if (!m_oOverflowList.Contains(value.Key))
                        {
                            m_oOverflowList.Add(value.Key);
                        }
                    }
                    else
                    {
                        m_oOverflowList.Remove(value.Key);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public bool m_bOverflow => m_oOverflowList.Count > 0;

        public bool m_bPrint { get; private set; }

        public LicenceModel.eLicenceType m_oLicenceType { get; protected set; }

        public CPageViewModelBase(bool bPrint, LicenceModel.eLicenceType oLicenceType)
        {
            m_oLicenceType = oLicenceType;
            m_oOverflowList = new List<string>();
            m_bPrint = bPrint;
        }

        /// <summary>
        /// Walks the public instance properties declared on the concrete page type, not inherited
        /// ones, skips DateTime? dates, and returns true at the first property ErrorCheck flags. An
        /// exception ends the walk and returns what was found so far.
        /// </summary>
        public bool RequiredErrorsCheck()
        {
            bool bError = false;
            try
            {
                //Update all Properties except Validation of date -> ignore property with type DateTime?
                foreach (var oPropertyInfo in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (oPropertyInfo.PropertyType != typeof(DateTime?))
                    {
                        if (ErrorCheck(oPropertyInfo.Name))
                        {
                            //stop checking after first error
                            bError = true;
                            break;
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
            return bError;
        }
    }
}
