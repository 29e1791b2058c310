using System;
using System.Linq;
using Microsoft.Win32;


namespace IxtaVia.Helpers
{
    /// <summary>
    /// Wraps Registry access under Software in either the current-user or the local-machine hive.
    /// Paths are built by plain concatenation, so the base path and any sub path must start with a
    /// backslash: base "\App" and sub "\Print" give HKEY_CURRENT_USER\Software\App\Print.
    /// </summary>
    class RegistryHelper
    {
        #region constructor

        /// <summary>
        /// With the default empty base path, keys resolve directly under Software.
        /// </summary>
        public RegistryHelper(string strBasePath = "")
        {
            m_strBasePath = strBasePath;
        }

        #endregion

        #region public methods

        // Lesen des entspr. Key Wert als String (es wird auf User level gesucht)
        public string RegistryValueStringGet(string strKey)
        {
            // A missing value comes back as the literal text "Key does not exist." rather than
            // null, so callers have to compare against that text.
            return RegistryValueStringGet(strKey, "Key does not exist.", SearchMode.UserOnly, "");
        }

        // Lesen des entspr. Key Wert als String (es wird auf User level gesucht)
        public string RegistryValueStringGet(string strKey, string strDefault)
        {
            return RegistryValueStringGet(strKey, strDefault, SearchMode.UserOnly, "");
        }

        // Lesen des entspr. Key Wert als String
        public string RegistryValueStringGet(string strKey, SearchMode oSearchMode)  
        {
            return RegistryValueStringGet(strKey, "Key does not exist.", oSearchMode, "");
        }

        // Lesen des entspr. Key Wert als String
        public string RegistryValueStringGet(string strKey, string strDefault, SearchMode oSearchMode)
        {
            return RegistryValueStringGet(strKey, strDefault, oSearchMode, "");
        }

        // Lesen des entspr. Key Wert als String (es wird auf User level gesucht)
        public string RegistryValueStringGet(string strKey, string strDefault, string strRegistryPathSub)
        {
            return RegistryValueStringGet(strKey, strDefault, SearchMode.UserOnly, strRegistryPathSub);
        }

        // Lesen des entspr. Key Wert als String
        public string RegistryValueStringGet(string strKey, SearchMode oSearchMode, string strRegistryPathSub)
        {
            return RegistryValueStringGet(strKey, "Key does not exist.", oSearchMode, strRegistryPathSub);
        }

        // Lesen des entspr. Key Wert als String
        public string RegistryValueStringGet(string strKey, string strDefault, SearchMode oSearchMode, string strRegistryPathSub) // All arguments are required!
        {
            // Registry.GetValue returns null when the key path is missing and strDefault when only
            // the value name is missing. The string cast throws for non-string data such as a
            // DWORD, which ends in the catch and yields strDefault.
            try
            {
                string strValue = null;
                if (oSearchMode == SearchMode.UserOnly || oSearchMode == SearchMode.UserFirst)
                {
                    strValue = (string)Registry.GetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, strDefault);
                }
                else
                    strValue = (string)Registry.GetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, strDefault);

                // A stored value equal to strDefault counts as absent, so in the First modes the
                // other hive is read too. In the Only modes control falls through to the null
                // check below.
                if (strValue == null || strValue == strDefault)     // if not found in the first area, try the second
                {
                    if (oSearchMode == SearchMode.UserFirst || oSearchMode == SearchMode.MachineFirst)
                    {
                        if (oSearchMode == SearchMode.UserFirst)
                            strValue = (string)Registry.GetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, strDefault);
                        else
                            strValue = (string)Registry.GetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, strDefault);
                        // Whether the second hive lacks the key path or the value, the caller gets
                        // strDefault.
                        if (strValue != null) return strValue;
                        else
                            return strDefault;                      // if not found in the second area, use default
                    }
                }
                if (strValue == null) strValue = strDefault;
                return strValue;
            }
            catch (Exception)
            {
                return strDefault;
            }
        }

        /// <summary>
        /// Read the value from the specified key in the registry.
        /// </summary>
        /// <typeparam name="T">The type of the key to look up.</typeparam>
        /// <param name="strKey">The key to lookup.</param>
        /// <param name="oDefault">The default value.</param>
        /// <param name="oSearchMode">Optional search mode for the lookup process.</param>
        /// <param name="strRegistryPathSub">Optional path to add to the key.</param>
        /// <returns>The entry fetched from the registry or the default value if the key is missing.</returns>
        public T RegistryValueGet<T>(string strKey, T oDefault = default(T), SearchMode oSearchMode = SearchMode.UserOnly, string strRegistryPathSub = "")
        {
            // Here too a value equal to oDefault counts as absent, but the second hive's result is
            // returned as read. Unboxing needs the exact stored type: a DWORD reads as int but not
            // as long. A mismatch, or a missing key path when T is a value type, makes the cast
            // throw and yields oDefault.
            try
            {
                T oValue = oDefault;

                if (oSearchMode == SearchMode.UserOnly || oSearchMode == SearchMode.UserFirst)
                {
                    oValue = (T)Registry.GetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, oDefault);
                }
                else
                {
                    oValue = (T)Registry.GetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, oDefault);
                }

                // if not found in the first area, try the second
                if (oValue == null || oValue.Equals(oDefault))
                {
                    if (oSearchMode == SearchMode.UserFirst || oSearchMode == SearchMode.MachineFirst)
                    {
                        if (oSearchMode == SearchMode.MachineFirst)
                        {
                            oValue = (T)Registry.GetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, oDefault);
                        }
                        else
                        {
                            oValue = (T)Registry.GetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, oDefault);
                        }
                    }
                }

                // A missing key path reads as null.
                if (oValue == null) oValue = oDefault;
                return oValue;
            }
            catch (Exception)
            {
                return oDefault;
            }
        }
        // Lesen des als Integer abgelegten Key Wertes (es wird auf User level gesucht)
        public int RegistryValueIntGet(string strKey)
        {
            return RegistryValueIntGet(strKey, 0, SearchMode.UserOnly, "");
        }

        // Lesen des als Integer abgelegten Key Wertes (es wird auf User level gesucht)
        public int RegistryValueIntGet(string strKey, int nDefault)
        {
            return RegistryValueIntGet(strKey, nDefault, SearchMode.UserOnly, "");
        }

        // Lesen des als Integer abgelegten Key Wertes 
        public int RegistryValueIntGet(string strKey, SearchMode oSearchMode)
        {
            return RegistryValueIntGet(strKey, 0, oSearchMode, "");
        }

        // Lesen des als Integer abgelegten Key Wertes (es wird auf User level gesucht)
        public int RegistryValueIntGet(string strKey, string strRegistryPathSub)
        {
            return RegistryValueIntGet(strKey, 0, SearchMode.UserOnly, strRegistryPathSub);
        }

        // Lesen des als Integer abgelegten Key Wertes 
        public int RegistryValueIntGet(string strKey, int nDefault, SearchMode oSearchMode)
        {
            return RegistryValueIntGet(strKey, nDefault, oSearchMode, "");
        }

        // Lesen des als Integer abgelegten Key Wertes (es wird auf User level gesucht)
        public int RegistryValueIntGet(string strKey, int nDefault, string strRegistryPathSub)
        {
            return RegistryValueIntGet(strKey, nDefault, SearchMode.UserOnly, strRegistryPathSub);
        }

        // Lesen des als Integer abgelegten Key Wertes 
        public int RegistryValueIntGet(string strKey, SearchMode oSearchMode, string strRegistryPathSub)
        {
            return RegistryValueIntGet(strKey, 0, oSearchMode, strRegistryPathSub);
        }

        // Lesen des als Integer abgelegten Key Wertes
        public int RegistryValueIntGet(string strKey, int nDefault, SearchMode oSearchMode, string strRegistryPathSub) // All arguments are required!
        {
            // Only REG_DWORD data unboxes to int?; a string or QWORD value throws and yields
            // nDefault.
            try
            {
                int? nValue = null;
                if (oSearchMode == SearchMode.UserOnly || oSearchMode == SearchMode.UserFirst)
                {
                    nValue = (int?)Registry.GetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, nDefault);
                }
                else
                    nValue = (int?)Registry.GetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, nDefault);

                // A stored value equal to nDefault counts as missing. With UserFirst and default
                // 0, a user value of 0 and a machine value of 5 return 5.
                if (nValue == null || nValue == nDefault)     // if not found in the first area, try the second
                {
                    if (oSearchMode == SearchMode.UserFirst || oSearchMode == SearchMode.MachineFirst)
                    {
                        if (oSearchMode == SearchMode.UserFirst)
                            nValue = (int?)Registry.GetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, nDefault);
                        else
                            nValue = (int?)Registry.GetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, nDefault);
                        if (nValue != null) return (int)nValue;
                        else
                            return nDefault;                      // if not found in the second area, use default
                    }
                }
                if (nValue == null) nValue = nDefault;
                return (int)nValue;
            }
            catch (Exception)
            {
                return nDefault;
            }
        }

        // Eintrag in Registry (erfolgt immer als User-Eintrag)
        public bool RegistryValueSet(string strKey, object oValue)
        {
            return RegistryValueSet(strKey, oValue, SearchMode.UserOnly, "");
        }

        // Eintrag in Registry
        public bool RegistryValueSet(string strKey, object oValue, SearchMode oSearchMode)
        {
            return RegistryValueSet(strKey, oValue, oSearchMode, "");
        }

        // Eintrag in Registry (erfolgt immer als User-Eintrag)
        public bool RegistryValueSet(string strKey, object oValue, string strRegistryPathSub)
        {
            return RegistryValueSet(strKey, oValue, SearchMode.UserOnly, strRegistryPathSub);
        }

        // Eintrag in Registry
        public bool RegistryValueSet(string strKey, object oValue, SearchMode oSearchMode, string strRegistryPathSub)
        {
            // Writes go to exactly one hive, so the First modes are rejected. That exception and
            // any write failure, such as missing rights on HKEY_LOCAL_MACHINE, surface only as
            // false. Registry.SetValue creates missing keys along the path and takes the value
            // kind from the object type, so an int becomes REG_DWORD.
            try
            {
                if (oSearchMode != SearchMode.UserOnly && oSearchMode != SearchMode.MachineOnly)
                {
                    throw new System.ArgumentException("Search Mode muss UserOnly oder MachineOnly sein.", "oSearchMode");
                }
                else
                {
                    if (oSearchMode == SearchMode.UserOnly)
                        Registry.SetValue(c_strRegistryKeyUser + m_strBasePath + strRegistryPathSub, strKey, oValue);
                    else
                        Registry.SetValue(c_strRegistryKeyMachine + m_strBasePath + strRegistryPathSub, strKey, oValue);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the specified key and any subkeys recursively; otherwise, this method does nothing.
        /// </summary>
        public bool RegistryKeyDelete(string strKey)
        {
            return (RegistryKeyDelete(strKey, SearchMode.UserOnly, ""));
        }
        /// <summary>
        /// Deletes the specified key and any subkeys recursively; otherwise, this method does nothing.
        /// </summary>
        public bool RegistryKeyDelete(string strKey, string strRegistryPathSub)
        {
            return (RegistryKeyDelete(strKey, SearchMode.UserOnly, strRegistryPathSub));
        }
        /// <summary>
        /// Deletes the specified key and any subkeys recursively; otherwise, this method does nothing.
        /// </summary>
        public bool RegistryKeyDelete(string strKey, SearchMode oSearchMode)
        {
            return (RegistryKeyDelete(strKey, oSearchMode, ""));
        }

        /// <summary>
        /// Deletes the specified key and any subkeys recursively; otherwise, this method does nothing.
        /// </summary>
        public bool RegistryKeyDelete(string strKey, SearchMode oSearchMode, string strRegistryPathSub)
        {
            // Paths here are relative to the opened hive, hence "Software" without a hive prefix.
            // The backslash trim lets the same leading-backslash base path work. A missing parent
            // key makes OpenSubKey return null and the call fail. DeleteSubKeyTree also throws
            // when strKey does not exist, so a missing key returns false.
            try
            {
                if (oSearchMode != SearchMode.UserOnly && oSearchMode != SearchMode.MachineOnly)
                {
                    throw new System.ArgumentException("Search Mode muss UserOnly oder MachineOnly sein.", "oSearchMode");
                }
                else
                {
                    if (oSearchMode == SearchMode.UserOnly)
                    {
                        using (RegistryKey ourKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey((c_strRegistryKeyPathSoftware + m_strBasePath + strRegistryPathSub).Trim(new[] { '\\' }), RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            ourKey.DeleteSubKeyTree(strKey.Trim(new[] { '\\' }));
                        }
                    }
                    else
                    {
                        using (RegistryKey ourKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey((c_strRegistryKeyPathSoftware + m_strBasePath + strRegistryPathSub).Trim(new[] { '\\' }), RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            ourKey.DeleteSubKeyTree(strKey.Trim(new[] { '\\' }));
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool RegistryKeyExists(string strKey)
        {
            return RegistryKeyExists(strKey, SearchMode.UserOnly, "");
        }

        public bool RegistryKeyExists(string strKey, string strRegistryPathSub)
        {
            return RegistryKeyExists(strKey, SearchMode.UserOnly, strRegistryPathSub);
        }

        public bool RegistryKeyExists(string strKey, SearchMode oSearchMode)
        {
            return RegistryKeyExists(strKey, oSearchMode, "");
        }

        /// <summary>
        /// Both First modes look in the user hive first; since only existence is returned, the
        /// order does not change the result. A SecurityException on a hive counts as not found
        /// there. The opened key is only probed, and the finally block disposes it.
        /// </summary>
        public bool RegistryKeyExists(string strKey, SearchMode oSearchMode, string strRegistryPathSub)
        {
            RegistryKey oKey = null;
            try
            {
                if (oSearchMode == SearchMode.UserOnly || oSearchMode == SearchMode.UserFirst || oSearchMode == SearchMode.MachineFirst)
                {
                    try
                    {
                        oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey((c_strRegistryKeyPathSoftware + m_strBasePath + strRegistryPathSub + "\\" + strKey).Trim(new[] { '\\' }));
                    }
                    catch (System.Security.SecurityException)
                    {
                        oKey = null;
                    }
                }
                if (oKey == null && oSearchMode != SearchMode.UserOnly)
                {
                    try
                    {
                        oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey((c_strRegistryKeyPathSoftware + m_strBasePath + strRegistryPathSub + "\\" + strKey).Trim(new[] { '\\' }));
                    }
                    catch (System.Security.SecurityException)
                    {
                        oKey = null;
                    }
                }
                return (oKey != null);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (oKey != null)
                {
                    oKey.Dispose();
                    oKey = null;
                }
            }
        }
        #endregion


        #region public enums

        /// <summary>
        /// UserFirst is 0, so an uninitialised SearchMode means user hive with machine fallback.
        /// </summary>
        public enum SearchMode
        {
            UserFirst = 0,
            MachineFirst,
            UserOnly,
            MachineOnly
        }

        #endregion


        #region private vars
        /// <summary>
        /// Registry.GetValue and SetValue need the full name starting with the hive root.
        /// c_strRegistryKeyPathSoftware, by contrast, is used relative to an opened hive.
        /// </summary>
        private const string c_strRegistryKeyMachine = @"HKEY_LOCAL_MACHINE\Software";  // = Microsoft.Win32.Registry.LocalMachine + Subjekt
        private const string c_strRegistryKeyUser = @"HKEY_CURRENT_USER\Software";   // = Microsoft.Win32.Registry.CurrentUser + Subjekt
        private const string c_strRegistryKeyPathSoftware = "Software";
        private string m_strBasePath = "";
        #endregion
    }
}
