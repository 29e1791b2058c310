/*
 * Shared pieces for the licence page models. StringFormatting holds a field's font name, style
 * flags, size and alignment, and converts them to and from a tab-separated form stored in database
 * columns and a '~'-separated form used in file export. CPageModelBase declares what each page
 * model implements: loading from a DataSet, appending SqlParameters, exporting a value string and
 * a formatting string, and importing both back through an enumerator. It also supplies helpers for
 * escaping text, parsing dates and turning dates into database values.
 */
using IxtaVia.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace IxtaVia.Models.Licence
{
    public class StringFormatting
    {
        //###################################
        //### - declaration               ###
        //###################################

        public string m_strFieldFont;
        /// <summary>
        /// ToString and FileExport pack bold, italic and underline into one attribute number as
        /// bits 1, 2 and 4, and the private FromString unpacks them.
        /// </summary>
        public bool m_bFieldBold;
        public bool m_bFieldItalic;
        public bool m_bFieldUnderline;
        public int m_nFieldFontSize;
        public int m_nFieldTextAlignment;


        //###################################
        //### - constructor               ###
        //###################################

        public StringFormatting()
        {
            m_bFieldBold = false;
            m_bFieldItalic = false;
            m_bFieldUnderline = false;
            m_nFieldTextAlignment = 0;

            // Defaults come from the application's font settings. If Application.Current is not an
            // App, or its font settings are missing, the catch uses the fixed fallback font and
            // size 10.
            try
            {
                m_strFieldFont = ((App)System.Windows.Application.Current).m_oSettingsFont.m_oFontFamily.Source;
                m_nFieldFontSize = ((App)System.Windows.Application.Current).m_oSettingsFont.m_nFontSize;
            }
            catch (Exception)
            {
                m_strFieldFont = "Calibri";
                m_nFieldFontSize = 10;
            }
        }
        /// <summary>
        /// This constructor sets no defaults first. A null string leaves the font null and the
        /// other fields at false or 0. A malformed string gets the fixed fallback values from the
        /// private parser.
        /// </summary>
        public StringFormatting(string strFormatting)
        {
            FromString(strFormatting);
        }


        //###################################
        //### - public  functions         ###
        //###################################

        #region public  functions

        public void FromString(string strFormatting)
        {
            // A null argument makes Split throw, and the catch swallows it, so the object keeps
            // its current values.
            try
            {
                string[] oFormatting = strFormatting.Split('\t');
                FromString(oFormatting);
            }
            catch
            {
            }
        }

        public override string ToString()
        {
            try
            {
                // Example: bold and underline set gives 1 + 4 = 5, so with size 12 and alignment 0
                // the result is the font name followed by "\t5\t12\t0".
                int nAttribut = (m_bFieldBold ? 1 : 0)
                              + (m_bFieldItalic ? 2 : 0)
                              + (m_bFieldUnderline ? 4 : 0);

                return m_strFieldFont + "\t" + nAttribut.ToString() + "\t" + m_nFieldFontSize.ToString() + "\t" + m_nFieldTextAlignment.ToString();
            }
            catch
            {
                return "";
            }
        }

        public string FileExport()
        {
            try
            {
                int nAttribut = (m_bFieldBold ? 1 : 0)
                              + (m_bFieldItalic ? 2 : 0)
                              + (m_bFieldUnderline ? 4 : 0);

                // Same four values as ToString but joined with '~', so the whole formatting stays
                // one element inside a tab-separated export line.
                return m_strFieldFont + "~" + nAttribut.ToString() + "~" + m_nFieldFontSize.ToString() + "~" + m_nFieldTextAlignment.ToString();
            }
            catch
            {
                return "";
            }
        }

        public void FileImport(string strFormatting)
        {
            try
            {
                string[] oFormatting = strFormatting.Split('~');
                FromString(oFormatting);
            }
            catch
            {
            }
        }

        #endregion

        //###################################
        //### - private functions         ###
        //###################################

        #region private functions

        private void FromString(string[] oFieldFormatting)
        {
            try
            {
                // Expects at least four elements: font, attribute bits, size and alignment; extra
                // elements are ignored. A missing element or a non-integer number throws, and the
                // catch resets every field to the fixed fallback, including values already
                // assigned above.
                m_strFieldFont = oFieldFormatting[0];

                int Attribut = Convert.ToInt32(oFieldFormatting[1]);
                // Each flag tests its own bit, so an attribute of 6 gives bold false and italic
                // and underline true.
                m_bFieldBold = ((Attribut & 1) == 1);
                m_bFieldItalic = ((Attribut & 2) == 2);
                m_bFieldUnderline = ((Attribut & 4) == 4);

                m_nFieldFontSize = Convert.ToInt32(oFieldFormatting[2]);
                m_nFieldTextAlignment = Convert.ToInt32(oFieldFormatting[3]);
            }
            catch
            {
                m_strFieldFont = "Calibri";
                m_bFieldBold = false;
                m_bFieldItalic = false;
                m_bFieldUnderline = false;
                m_nFieldFontSize = 10;
                m_nFieldTextAlignment = 0;
            }
        }

        #endregion
    }

    public abstract class CPageModelBase
    {
        //###################################
        //### - public  functions         ###
        //###################################

        #region public  functions

        public abstract bool DataRead(DataSet oResult);

        public abstract bool ParameterAdd(List<SqlParameter> oParameterList);

        /// <summary>
        /// Returns the page's values and, separately, their formatting, which FileImport and
        /// FileImportFormatting read back in the same element order.
        /// </summary>
        public abstract bool FileExport(out string strPageData, out string strPageFormatting);

        /// <summary>
        /// The page models read Current first and call MoveNext after each value, so the enumerator
        /// must already stand on the page's first element.
        /// </summary>
        public abstract bool FileImport(System.Collections.IEnumerator oLineElementEnumerator);
        public abstract bool FileImportFormatting(System.Collections.IEnumerator oLineElementEnumerator);

        #endregion


        //###################################
        //### - protected functions       ###
        //###################################

        #region protected functions

        protected DateTime? DateTimeParse(object oDateTime)
        {
            try
            {
                // A non-string argument makes the cast throw and yields null. Null, empty or
                // whitespace text gives null, as does text that Convert.ToDateTime cannot parse in
                // the current culture.
                string strDateTime = (string)oDateTime;

                if (!string.IsNullOrWhiteSpace(strDateTime))
                    return Convert.ToDateTime(strDateTime);
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        protected string Encode(string strText)
        {
            try
            {
                // Tabs become spaces because tab separates export elements, and Decode cannot
                // restore them. Backslashes must be doubled before newlines are escaped, or the
                // backslash added for a newline would be doubled too. Example: a, backslash, b,
                // newline becomes a, two backslashes, b, backslash, n. A null argument throws
                // inside the try and is returned as null.
                strText = strText.Replace("\t", " ");
                strText = strText.Replace("\\", "\\\\");
                strText = strText.Replace("\n", "\\n");
            }
            catch (Exception)
            {
            }
            return strText;
        }

        protected string Decode(string strText)
        {
            try
            {
                // One pass from left to right: "\\" becomes a backslash and "\n" a newline, so
                // "\\n" turns into a literal "\n" and "\\\n" into a backslash and a newline.
                // Null passes through as null.
                Regex oRegEx = new Regex(@"\\(\\|n)");
                strText = oRegEx.Replace(strText, oMatch => oMatch.Groups[1].Value == "n" ? "\n" : "\\");
            }
            catch (Exception)
            {
            }
            return strText;
        }

        protected object DateTimeDatabase(DateTime? oValue)
        {
            // Starting from DBNull means a null date, a date outside the inclusive
            // CConstantHelper.c_oDateMin to c_oDateMax range, or a failed comparison all reach the
            // database as NULL rather than raising an error.
            object oObject = DBNull.Value;
            try
            {
                if (oValue.HasValue)
                {
                    if (oValue >= CConstantHelper.c_oDateMin)
                    {
                        if (oValue <= CConstantHelper.c_oDateMax)
                        {
                            oObject = oValue.Value;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return oObject;
        }

        #endregion
    }
}
