/*
 * Page model with two text fields, two instructor text fields and one optional date, each with its
 * own StringFormatting. DataRead and ParameterAdd map them to Page3 database columns and
 * parameters. FileExport writes a value string and a formatting string, which FileImport and
 * FileImportFormatting read back element by element. The file order places the date between the
 * second field and the first instructor, unlike the database order, so export and both imports
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    internal class Page3Model : CPageModelBase
    {
        //###################################
        //### - declaration               ###
        //###################################

        public string m_strField1;
        public StringFormatting m_oField1Formatting;

        public string m_strField2;
        public StringFormatting m_oField2Formatting;

        public string m_strInstructor1;
        public StringFormatting m_oInstructor1Formatting;

        public string m_strInstructor2;
        public StringFormatting m_oInstructor2Formatting;

        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;


        //###################################
        //### - constructor               ###
        //###################################

        public Page3Model()
        {
            // Text fields start as empty strings and the date as null; each formatting takes the
            // application's font settings.
            m_strField1 = "";
            m_oField1Formatting = new StringFormatting();

            m_strField2 = "";
            m_oField2Formatting = new StringFormatting();

            m_strInstructor1 = "";
            m_oInstructor1Formatting = new StringFormatting();

            m_strInstructor2 = "";
            m_oInstructor2Formatting = new StringFormatting();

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
                // Every column comes from row 0 of table 0. Field<string> gives null for a
                // database NULL, so a NULL text column leaves the field null. A NULL formatting
                // column leaves that formatting untouched, because FromString swallows the null.
                m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page3Field1");
                m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page3Field1Formatting"));

                m_strField2 = oResult.Tables[0].Rows[0].Field<string>("Page3Field2");
                m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page3Field2Formatting"));

                m_strInstructor1 = oResult.Tables[0].Rows[0].Field<string>("Page3Instructor1");
                m_oInstructor1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page3Instructor1Formatting"));

                m_strInstructor2 = oResult.Tables[0].Rows[0].Field<string>("Page3Instructor2");
                m_oInstructor2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page3Instructor2Formatting"));

                // A NULL date becomes null. Any exception, such as a missing column, makes
                // DataRead return false with the earlier fields already overwritten.
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page3Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page3Date1Formatting"));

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

                // Ten parameters are appended, one value and one formatting per field, in
                // declaration order; entries already in the list are kept.
                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Field1";
                oSqlParameter.Direction = ParameterDirection.Input;
                // Text goes to the database without Encode, since escaping is used only for the
                // file form.
                oSqlParameter.Value = m_strField1;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Field1Formatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                // Formatting is stored in the tab-separated ToString form that DataRead parses
                // back with FromString.
                oSqlParameter.Value = m_oField1Formatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Field2";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strField2;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Field2Formatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oField2Formatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Instructor1";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strInstructor1;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Instructor1Formatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oInstructor1Formatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Instructor2";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strInstructor2;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Instructor2Formatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oInstructor2Formatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "datePage3Date1";
                oSqlParameter.Direction = ParameterDirection.Input;
                // DateTimeDatabase turns a null or out-of-range date into DBNull.
                oSqlParameter.Value = DateTimeDatabase(m_oDate1);
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPage3Date1Formatting";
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
                // Each Join adds a tab in front, so the value string starts with a tab and holds
                // five elements after it. Example: fields "x" and "y", no date and empty
                // instructors give "\tx\ty\t\t\t".
                strPageData = "";
                // Encode turns tabs in the text into spaces so each value stays one element, and
                // escapes backslashes and newlines.
                strPageData = string.Join("\t", strPageData, Encode(m_strField1));
                strPageData = string.Join("\t", strPageData, Encode(m_strField2));
                // The date is written as current-culture DateTime text, which FileImport parses
                // back with the same culture. A null date writes an empty element.
                strPageData = string.Join("\t", strPageData, m_oDate1);
                strPageData = string.Join("\t", strPageData, Encode(m_strInstructor1));
                strPageData = string.Join("\t", strPageData, Encode(m_strInstructor2));

                strPageFormatting = "";
                // Formatting elements follow the same five-item order as the values, each in the
                // '~' form so it stays one element.
                strPageFormatting = string.Join("\t", strPageFormatting, m_oField1Formatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oField2Formatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oDate1Formatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oInstructor1Formatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oInstructor2Formatting.FileExport());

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
                // Reads in export order, taking each value from Current before MoveNext. The
                // caller must position the enumerator on the first element, and it ends just past
                // the fifth.
                m_strField1 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                // Decode reverses the backslash and newline escapes from Encode; tabs already
                // turned into spaces stay spaces.
                m_strField2 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                // An empty or unparsable date element gives null rather than failing.
                m_oDate1 = DateTimeParse(oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                // A non-string element makes the cast throw, and the method returns false with the
                // fields read before it already changed.
                m_strInstructor1 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strInstructor2 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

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
                // Errors inside StringFormatting.FileImport are swallowed there, so a malformed
                // element resets only that formatting to the fallback. Only a failed cast or an
                // enumerator error returns false.
                m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oField2Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oInstructor1Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oInstructor2Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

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
