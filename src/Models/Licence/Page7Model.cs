/*
 * Holds one licence page's six values, four strings and two nullable dates, each paired with a
 * StringFormatting object. It moves them between a stored procedure result, stored procedure input
 * parameters and a tab-separated export file. DataRead fills the values from the first result row,
 * and ParameterAdd turns them back into parameters. FileExport writes values and formatting as two
 * separate tab-joined strings, and FileImport and FileImportFormatting read them back in the same
 * order from an enumerator over a line's elements. Each of the five overrides catches any
 * exception and returns false rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    /// <summary>
    /// Page7Model.
    /// </summary>
    internal class Page7Model : CPageModelBase
    {
        /// <summary>
        /// Each value field is paired with the formatting field declared after it. Database reads,
        /// parameters, export and import all handle this page's fields in this same declaration
        /// order.
        /// </summary>
        public string m_strField1;
        public StringFormatting m_oField1Formatting;
        public string m_strField2;
        public StringFormatting m_oField2Formatting;
        public string m_strField3;
        public StringFormatting m_oField3Formatting;
        public string m_strField4;
        public StringFormatting m_oField4Formatting;
        /// <summary>
        /// Dates are nullable so that a database NULL can be held as null; a null date exports as
        /// an empty element.
        /// </summary>
        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;
        public DateTime? m_oDate2;
        public StringFormatting m_oDate2Formatting;

        /// <summary>
        /// Constructor
        /// </summary>
        public Page7Model()
            : base()
        {
            // Strings start empty and dates null. Every formatting object is created here because
            // DataRead and FileImportFormatting call FromString or FileImport on the existing
            // instances rather than assigning new ones, so a null one would throw and make those
            // methods return false.
            m_strField1 = "";
            m_oField1Formatting = new StringFormatting();
            m_strField2 = "";
            m_oField2Formatting = new StringFormatting();
            m_strField3 = "";
            m_oField3Formatting = new StringFormatting();
            m_strField4 = "";
            m_oField4Formatting = new StringFormatting();
            m_oDate1 = null;
            m_oDate1Formatting = new StringFormatting();
            m_oDate2 = null;
            m_oDate2Formatting = new StringFormatting();
        }

        /// <summary>
        /// Read all page record fields from DataSet.
        /// </summary>
        /// <param name="oResult">Stored procedure results.</param>
        public override bool DataRead(DataSet oResult)
        {
            bool bResult;

            try
            {
                // Only the first row of the first table is read. An empty result, a missing column
                // or a value of the wrong type throws and is caught below. Field<string> yields
                // null for a database NULL, so a string field can become null even though the
                // constructor set it to an empty string.
                m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page7Field1");
                m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page7Field1Formatting"));
                m_strField2 = oResult.Tables[0].Rows[0].Field<string>("Page7Field2");
                m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page7Field2Formatting"));
                m_strField3 = oResult.Tables[0].Rows[0].Field<string>("Page7Field3");
                m_oField3Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page7Field3Formatting"));
                m_strField4 = oResult.Tables[0].Rows[0].Field<string>("Page7Field4");
                m_oField4Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page7Field4Formatting"));
                // Field<DateTime?> maps a database NULL to null instead of throwing.
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page7Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page7Date1Formatting"));
                m_oDate2 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page7Date2");
                m_oDate2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page7Date2Formatting"));

                bResult = true;
            }
            catch (Exception)
            {
                // Assignments made before the failing column are not undone, so after false the
                // page can hold a mix of new and earlier values.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Add parameters for the stored procedure.
        /// </summary>
        /// <param name="oParameterList">Existing parameter list.</param>
        public override bool ParameterAdd(List<SqlParameter> oParameterList)
        {
            try
            {
                // Appends twelve input parameters to the caller's list, one per value and one per
                // formatting string, each named with a type prefix plus the page column name. The
                // list may already hold parameters added by other code.
                SqlParameter oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField1;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField1Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField2;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField2Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField3;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field3Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField3Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field4";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField4;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Field4Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField4Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage7Date1";
                oParameter.Direction = ParameterDirection.Input;
                // Unlike the strings, each date is converted by DateTimeDatabase before being set
                // as the parameter value.
                oParameter.Value = DateTimeDatabase(m_oDate1);
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Date1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate1Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage7Date2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = DateTimeDatabase(m_oDate2);
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage7Date2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate2Formatting.ToString();
                oParameterList.Add(oParameter);
            }
            catch (Exception)
            {
                // Parameters added before the failure stay in the caller's list.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Export current values to format for export file.
        /// </summary>
        public override bool FileExport(out string strPageData, out string strPageFormatting)
        {
            try
            {
                // Each string.Join puts a tab between the text built so far and the next value, so
                // starting from an empty string every value is preceded by a tab. With values v1
                // to v6 the result is "\tv1\tv2\tv3\tv4\tv5\tv6", six tabs in all. Two null dates
                // at the end leave it ending in "\t\t".
                strPageData = "";
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField1));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField2));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField3));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField4));
                // Interpolating a null DateTime? gives an empty string. A set date is written with
                // DateTime's default current-culture text, which FileImport later hands to
                // DateTimeParse.
                strPageData = string.Join('\t'.ToString(), strPageData, $"{m_oDate1}");
                strPageData = string.Join('\t'.ToString(), strPageData, $"{m_oDate2}");
                // The formatting string is built the same way and in the same field order, so
                // FileImportFormatting must read its six elements in that order.
                strPageFormatting = "";
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField2Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField3Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField4Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate2Formatting.FileExport());

                return true;
            }
            catch
            {
                // Out parameters must be assigned on every path, so a failure gives the caller
                // nulls alongside false.
                strPageData = null;
                strPageFormatting = null;

                return false;
            }
        }

        /// <summary>
        /// Import raw value from file record.
        /// </summary>
        /// <param name="oLineElementEnumerator">
        /// Enumerator pointing to first element in the line.
        /// </param>
        public override bool FileImport(IEnumerator oLineElementEnumerator)
        {
            try
            {
                // The enumerator must already be on this page's first data element. Each value is
                // taken from Current and then MoveNext is called, including after the last one, so
                // the enumerator is left on the element after this page's six. MoveNext's result
                // is not checked.
                m_strField1 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField2 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField3 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField4 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // Dates are passed to DateTimeParse as the raw element object, without the string
                // cast used for the text fields.
                m_oDate1 = DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate2 = DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                // Any exception, such as an element that is not a string, returns false. Fields
                // assigned before it keep their new contents, and the enumerator stays where it
                // stopped.
                return false;
            }
        }

        /// <summary>
        /// Import formatting from file record.
        /// </summary>
        /// <param name="oLineElementEnumerator">
        /// Enumerator pointing to first element in the line.
        /// </param>
        public override bool FileImportFormatting(IEnumerator oLineElementEnumerator)
        {
            try
            {
                // Reads the six formatting elements in the order FileExport wrote them, advancing
                // past each one so the enumerator ends on the element after this block.
                m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oField2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oField3Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oField4Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                // Formatting objects already updated before the failure keep their imported state.
                return false;
            }
        }
    }
}
