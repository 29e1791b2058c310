/*
 * Holds one licence page's four instructor strings and four nullable dates, each paired with a
 * StringFormatting object. It moves them between a stored procedure result, stored procedure input
 * parameters and a tab-separated export file. DataRead and ParameterAdd handle the instructors
 * first and then the dates. FileExport, FileImport and FileImportFormatting put the four dates
 * first and the instructors after them, so the export and import methods must be changed together
 * to keep their positions aligned. Each of the five overrides catches any exception and returns
 * false rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    /// <summary>
    /// Page8Model.
    /// </summary>
    internal class Page8Model : CPageModelBase
    {
        /// <summary>
        /// Each value field is paired with the formatting field declared after it. Database reads
        /// and parameters follow this declaration order, but the file export and import place the
        /// dates ahead of the instructors.
        /// </summary>
        public string m_strInstructor1;
        public StringFormatting m_oInstructor1Formatting;
        public string m_strInstructor2;
        public StringFormatting m_oInstructor2Formatting;
        public string m_strInstructor3;
        public StringFormatting m_oInstructor3Formatting;
        public string m_strInstructor4;
        public StringFormatting m_oInstructor4Formatting;
        /// <summary>
        /// Dates are nullable so that a database NULL can be held as null; a null date exports as
        /// an empty element.
        /// </summary>
        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;
        public DateTime? m_oDate2;
        public StringFormatting m_oDate2Formatting;
        public DateTime? m_oDate3;
        public StringFormatting m_oDate3Formatting;
        public DateTime? m_oDate4;
        public StringFormatting m_oDate4Formatting;

        /// <summary>
        /// Constructor
        /// </summary>
        public Page8Model()
            : base()
        {
            // Instructor strings start empty and dates null. Every formatting object is created
            // here because DataRead and FileImportFormatting call FromString or FileImport on the
            // existing instances rather than assigning new ones, so a null one would throw and
            // make those methods return false.
            m_strInstructor1 = "";
            m_oInstructor1Formatting = new StringFormatting();
            m_strInstructor2 = "";
            m_oInstructor2Formatting = new StringFormatting();
            m_strInstructor3 = "";
            m_oInstructor3Formatting = new StringFormatting();
            m_strInstructor4 = "";
            m_oInstructor4Formatting = new StringFormatting();
            m_oDate1 = null;
            m_oDate1Formatting = new StringFormatting();
            m_oDate2 = null;
            m_oDate2Formatting = new StringFormatting();
            m_oDate3 = null;
            m_oDate3Formatting = new StringFormatting();
            m_oDate4 = null;
            m_oDate4Formatting = new StringFormatting();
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
                // null for a database NULL, so an instructor field can become null although the
                // constructor set it to an empty string.
                m_strInstructor1 = oResult.Tables[0].Rows[0].Field<string>("Page8Instructor1");
                m_oInstructor1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Instructor1Formatting"));
                m_strInstructor2 = oResult.Tables[0].Rows[0].Field<string>("Page8Instructor2");
                m_oInstructor2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Instructor2Formatting"));
                m_strInstructor3 = oResult.Tables[0].Rows[0].Field<string>("Page8Instructor3");
                m_oInstructor3Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Instructor3Formatting"));
                m_strInstructor4 = oResult.Tables[0].Rows[0].Field<string>("Page8Instructor4");
                m_oInstructor4Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Instructor4Formatting"));
                // Field<DateTime?> maps a database NULL to null instead of throwing, for each of
                // the four dates.
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page8Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Date1Formatting"));
                m_oDate2 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page8Date2");
                m_oDate2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Date2Formatting"));
                m_oDate3 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page8Date3");
                m_oDate3Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Date3Formatting"));
                m_oDate4 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page8Date4");
                m_oDate4Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page8Date4Formatting"));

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
                // Appends sixteen input parameters to the caller's list: the four instructors with
                // their formatting, then the four dates with theirs. Each is named with a type
                // prefix plus the page column name, and the list may already hold parameters added
                // by other code.
                SqlParameter oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor1;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor1Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor2;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor2Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor3;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor3Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor3Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor4";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor4;
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Instructor4Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor4Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage8Date1";
                oParameter.Direction = ParameterDirection.Input;
                // Unlike the strings, each date is converted by DateTimeDatabase before being set
                // as the parameter value.
                oParameter.Value = DateTimeDatabase(m_oDate1);
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Date1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate1Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage8Date2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = DateTimeDatabase(m_oDate2);
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Date2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate2Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage8Date3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = DateTimeDatabase(m_oDate3);
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Date3Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate3Formatting.ToString();
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage8Date4";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = DateTimeDatabase(m_oDate4);
                oParameterList.Add(oParameter);
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage8Date4Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate4Formatting.ToString();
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
                // starting from an empty string every value is preceded by a tab. With four null
                // dates and encoded instructors e1 to e4, the trace gives "\t", "\t\t", "\t\t\t",
                // "\t\t\t\t" and then "\t\t\t\t\te1\te2\te3\te4". That is eight tabs for eight
                // values.
                strPageData = "";
                // Interpolating a null DateTime? gives an empty string. A set date is written with
                // DateTime's default current-culture text, which FileImport later hands to
                // DateTimeParse.
                strPageData = string.Join('\t'.ToString(), strPageData, $"{m_oDate1}");
                strPageData = string.Join('\t'.ToString(), strPageData, $"{m_oDate2}");
                strPageData = string.Join('\t'.ToString(), strPageData, $"{m_oDate3}");
                strPageData = string.Join('\t'.ToString(), strPageData, $"{m_oDate4}");
                // The instructor names follow the dates and go through Encode. FileImport passes
                // elements five to eight to Decode, so moving either group changes every later
                // position.
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strInstructor1));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strInstructor2));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strInstructor3));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strInstructor4));
                // The formatting string is built the same way: dates first, then instructors.
                // FileImportFormatting reads its eight elements in exactly that order.
                strPageFormatting = "";
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate2Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate3Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate4Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor2Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor3Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor4Formatting.FileExport());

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
                // The enumerator must already be on this page's first data element, which
                // FileExport wrote as the first date. Each value is taken from Current and then
                // MoveNext is called, including after the last one, so the enumerator is left on
                // the element after this page's eight. MoveNext's result is not checked.
                m_oDate1 = DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate2 = DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate3 = DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate4 = DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // Instructor elements are cast to string and passed to Decode. Dates above go to
                // DateTimeParse as the raw element object, without a cast.
                m_strInstructor1 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strInstructor2 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strInstructor3 = Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strInstructor4 = Decode((string)oLineElementEnumerator.Current);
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
                // Reads the eight formatting elements in FileExport's order, four dates then four
                // instructors, advancing past each one so the enumerator ends on the element after
                // this block.
                m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate3Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate4Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oInstructor1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oInstructor2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oInstructor3Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oInstructor4Formatting.FileImport((string)oLineElementEnumerator.Current);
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
