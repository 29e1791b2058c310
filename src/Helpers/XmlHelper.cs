/*
 * Base for lookup tables that map coded values to display texts, read from an XML file embedded as
 * a WPF resource. A derived class calls XmlInitialize with the file name and two path fragments.
 * Each lookup then builds an XPath of node path, optional subnode, language and item path, and
 * reads the value attributes and inner texts of the matching elements. Failures are swallowed and
 * give empty text or an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml;

namespace IxtaVia.Helpers
{
    public abstract class XmlHelper
    {
        #region protected methods

        protected void XmlInitialize(string strXmlFileName, string strPathToNode, string strPathLanguageToItem)
        {
            try
            {
                m_oXmlDoc = new XmlDocument();

                string strAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                string strResourcePath = $"xml/{strXmlFileName}";
                Uri oStreamResourceInfoPath = new Uri($@"pack://application:,,,/{strAssemblyName};component/{strResourcePath}", UriKind.Absolute);
                var oStreamResourceInfo = Application.GetResourceStream(oStreamResourceInfoPath);

                using (Stream oStream = oStreamResourceInfo.Stream)
                using (XmlReader oXmlReader = XmlReader.Create(oStream))
                {
                    m_oXmlDoc.Load(oXmlReader);
                }

                m_strPathToNode = strPathToNode;
                m_strPathLanguageToItem = strPathLanguageToItem;
                m_strLanguage = "de";
            }
            catch (Exception)
            {
                m_oXmlDoc = null;
                m_strPathToNode = "";
                m_strPathLanguageToItem = "";
                m_strLanguage = "de";
            }
        }

        private string LanguageGet()
        {
            return m_strLanguage;
        }

        /// <summary>
        /// Example: node path "Root", node "Status", item path "Item" and language "de" give
        /// "Root/Status/de/Item". An empty node name drops that step and gives "Root/de/Item".
        /// </summary>
        private string PathToItemGet(string strNodeName)
        {
            string strPath = "";
            try
            {
                strPath = m_strPathToNode + "/";
                if (strNodeName != "")
                {
                    strPath += strNodeName + "/";
                }
                strPath += LanguageGet() + "/" + m_strPathLanguageToItem;
            }
            catch (Exception)
            {
            }
            return strPath;
        }

        public string TextForValueGet(string strNodeName, int nValue)
        {
            return TextForValueGet(strNodeName, nValue.ToString());
        }

        /// <summary>
        /// A null value returns an empty string without reading the document, so it never gets the
        /// fallback to the blank entry that the string overload uses.
        /// </summary>
        public string TextForValueGet(string strNodeName, int? nValue)
        {
            if (nValue == null)
            {
                return "";
            }
            return TextForValueGet(strNodeName, nValue.ToString());
        }

        /// <summary>
        /// Booleans are looked up as "1" for true and "0" for false.
        /// </summary>
        public string TextForValueGet(string strNodeName, bool bValue)
        {
            int nValue = 0;
            if (bValue)
            {
                nValue = 1;
            }
            else
            {
                nValue = 0;
            }
            return TextForValueGet(strNodeName, nValue.ToString());
        }

        /// <summary>
        /// Returns the inner text of the first element whose value attribute equals strValue, with
        /// null matched as the empty string. If nothing matches, or the match has empty text, the
        /// first element with value='' supplies a default text; otherwise the result is empty.
        /// </summary>
        public string TextForValueGet(string strNodeName, string strValue)
        {
            string strText = "";
            try
            {
                foreach (XmlNode oNode in m_oXmlDoc.SelectNodes(PathToItemGet(strNodeName)))
                {
                    XmlAttribute oValueAttribute = oNode.Attributes?["value"];
                    if (oValueAttribute != null && oValueAttribute.Value == (strValue ?? ""))
                    {
                        strText = oNode.InnerText;
                        break;
                    }
                }
                if (strText == "")
                {
                    foreach (XmlNode oNode in m_oXmlDoc.SelectNodes(PathToItemGet(strNodeName) + "[@value='']"))
                    {
                        strText = oNode.InnerText;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                strText = "";
            }
            return strText;
        }



        // views the nodes value as int and the nodes text as string in a keyvaluepair
        // If bAddBlank is true a first item will be added with key -1 and value ""
        public List<KeyValuePair<int, string>> NodeItemsIntValueGet(string strNodeName, bool bAddBlank = false)
        {
            // One element without a value attribute, or with a value Convert.ToInt32 cannot parse,
            // discards the whole list, blank entry included, and gives an empty list. Items keep
            // document order, and duplicates are kept.
            List<KeyValuePair<int, string>> oReturnList = new List<KeyValuePair<int, string>>();
            try
            {
                KeyValuePair<int, string> oKeyValue;
                int nValue = -1;
                string strText = "";


                if (bAddBlank)
                {
                    oKeyValue = new KeyValuePair<int, string>(-1, "");
                    oReturnList.Add(oKeyValue);
                }
                foreach (XmlNode oNode in m_oXmlDoc.SelectNodes(PathToItemGet(strNodeName)))
                {
                    nValue = Convert.ToInt32(oNode.Attributes["value"].InnerText);
                    strText = oNode.InnerText;
                    oKeyValue = new KeyValuePair<int, string>(nValue, strText);
                    oReturnList.Add(oKeyValue);
                }
            }
            catch (Exception)
            {
                oReturnList = new List<KeyValuePair<int, string>>();
            }
            return oReturnList;
        }

        /// <summary>
        /// Works like the int variant but keeps the value attribute as text, so only a missing
        /// attribute empties the result. There is no option for a blank entry.
        /// </summary>
        public List<KeyValuePair<string, string>> NodeItemsStringValueGet(string strNodeName)
        {
            List<KeyValuePair<string, string>> oReturnList = new List<KeyValuePair<string, string>>();
            try
            {
                KeyValuePair<string, string> oKeyValue;
                string strValue = "";
                string strText = "";
                foreach (XmlNode oNode in m_oXmlDoc.SelectNodes(PathToItemGet(strNodeName)))
                {
                    strValue = oNode.Attributes["value"].InnerText;
                    strText = oNode.InnerText;
                    oKeyValue = new KeyValuePair<string, string>(strValue, strText);
                    oReturnList.Add(oKeyValue);
                }
            }
            catch (Exception)
            {
                oReturnList = new List<KeyValuePair<string, string>>();
            }
            return oReturnList;
        }

        #endregion

        #region private vars

        private XmlDocument m_oXmlDoc;

        private string m_strPathToNode;
        private string m_strPathLanguageToItem;

        /// <summary>
        /// Set only in XmlInitialize, always to "de", so every lookup reads the de branch.
        /// </summary>
        private string m_strLanguage;

        #endregion
    }
}
