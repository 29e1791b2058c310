/*
 * Page model with one text field, three cross-out flags and one optional date; the text field and
 * the date each carry their own StringFormatting. It moves these values between row 0 of a result
 * DataSet, a list of SqlParameters, and two tab-separated export strings, one for values and one
 * for formatting. The import methods read those strings back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    internal class Page2Model : CPageModelBase
    {
        //###################################
        //### - declaration               ###
        //###################################

        public string m_strField1;
        public StringFormatting m_oField1Formatting;

        public bool m_bCrossout1;
        public bool m_bCrossout2;
        public bool m_bCrossout3;

        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;


        //###################################
        //### - constructor               ###
        //###################################

        public Page2Model()
        {
            // Each StringFormatting starts from the application's current font settings.
            m_strField1 = "";
            m_oField1Formatting = new StringFormatting();

            m_bCrossout1 = false;
            m_bCrossout2 = false;
            m_bCrossout3 = false;

            m_oDate1 = null;
            m_oDate1Formatting = new StringFormatting();
        }


        //###################################
        //### - public  functions         ###
        //###################################

        #region public  functions

        public override bool DataRead(DataSet oResult)
        {
            bool bResult = false;

            try
            {
                // Values come from the first row of the first table. A missing table, row or
                // column throws, and DataRead returns false with the fields read so far already
                // replaced.
                m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page2Field1");
                m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page2Field1Formatting"));

                // Field<bool> throws on a database NULL, so a NULL cross-out flag also makes
                // DataRead fail. A NULL formatting string leaves that formatting unchanged,
                // because FromString swallows the null.
                m_bCrossout1 = oResult.Tables[0].Rows[0].Field<bool>("Page2Crossout1");
                m_bCrossout2 = oResult.Tables[0].Rows[0].Field<bool>("Page2Crossout2");
                m_bCrossout3 = oResult.Tables[0].Rows[0].Field<bool>("Page2Crossout3");

                // Field<DateTime?> maps a database NULL to null instead of failing.
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page2Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page2Date1Formatting"));

                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        public override bool ParameterAdd(List<SqlParameter> oParameterList)
        {
            try
            {
                SqlParameter oSqlParameter;

                oSqlParameter = new SqlParameter();
                // The list is only appended to, so parameters already in it are kept.
                oSqlParameter.ParameterName = "strPage2Field1";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strField1;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage2Field1Formatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                // Formatting is stored in the tab-separated ToString form that DataRead later
                // parses with FromString.
                oSqlParameter.Value = m_oField1Formatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "bPage2Crossout1";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_bCrossout1;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "bPage2Crossout2";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_bCrossout2;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "bPage2Crossout3";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_bCrossout3;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "datePage2Date1";
                oSqlParameter.Direction = ParameterDirection.Input;
                // DateTimeDatabase sends a null or out-of-range date as DBNull.
                oSqlParameter.Value = DateTimeDatabase(m_oDate1);
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage2Date1Formatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oDate1Formatting.ToString();
                oParameterList.Add(oSqlParameter);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public override bool FileExport(out string strPageData, out string strPageFormatting)
        {
            try
            {
                // Starting from an empty string makes the result begin with a tab. Example: Field1
                // "A", flags false, true, false and no date give "\tA\tFalse\tTrue\tFalse\t",
                // since a null date joins as empty text.
                strPageData = "";
                strPageData = string.Join("\t", strPageData, Encode(m_strField1));
                strPageData = string.Join("\t", strPageData, m_bCrossout1, m_bCrossout2, m_bCrossout3);
                // The date is written as current-culture DateTime text, and FileImport parses it
                // back with the same culture.
                strPageData = string.Join("\t", strPageData, m_oDate1);

                strPageFormatting = "";
                // Each formatting is exported in its '~' form so it occupies exactly one
                // tab-separated element.
                strPageFormatting = string.Join("\t", strPageFormatting, m_oField1Formatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oDate1Formatting.FileExport());

                return true;
            }
            catch
            {
                strPageData = null;
                strPageFormatting = null;
                return false;
            }
        }

        public override bool FileImport(System.Collections.IEnumerator oLineElementEnumerator)
        {
            try
            {
                // The order must match FileExport: text, three flags, then date. Each value is
                // read from Current before MoveNext, so the enumerator must start on the page's
                // first element.
                m_strField1 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

                // Convert.ToBoolean accepts the True and False text the export writes. Anything
                // else throws, and import returns false with the earlier fields already changed.
                m_bCrossout1 = Convert.ToBoolean((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_bCrossout2 = Convert.ToBoolean((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_bCrossout3 = Convert.ToBoolean((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

                // An empty or unparsable date element gives null through DateTimeParse.
                m_oDate1 = DateTimeParse(oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool FileImportFormatting(System.Collections.IEnumerator oLineElementEnumerator)
        {
            try
            {
                // StringFormatting.FileImport swallows its own errors, so a malformed element only
                // resets that formatting to the fallback. Only a non-string element or an
                // enumerator error makes this method return false.
                m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
