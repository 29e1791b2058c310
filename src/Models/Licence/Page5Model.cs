/*
 * Holds a licence page's two text fields, two instructor fields and two nullable dates, each with
 * its own formatting object, as public fields. It moves them between a database result, SQL input
 * parameters and tab-separated file lines. DataRead fills the fields from the first row of the
 * first table, and ParameterAdd turns the same values back into parameters. FileExport writes one
 * line of values and one line of formatting. FileImport and FileImportFormatting read those lines
 * back from an enumerator in the same element order. Each method catches any exception and reports
 * it as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace IxtaVia.Models.Licence
{
    /// <summary>
    /// Each field, instructor and date value is paired with a StringFormatting. DataRead,
    /// ParameterAdd, FileExport and FileImportFormatting handle each formatting object alongside
    /// its value.
    /// </summary>
    internal class Page5Model : CPageModelBase
    {
        public string m_strField1;
        public StringFormatting m_oField1Formatting;
        public string m_strField2;
        public StringFormatting m_oField2Formatting;
        public string m_strInstructor1;
        public StringFormatting m_oInstructor1Formatting;
        public string m_strInstructor2;
        public StringFormatting m_oInstructor2Formatting;
        /// <summary>
        /// Null means no date. The constructor starts both dates null, and DataRead yields null for
        /// a database NULL.
        /// </summary>
        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;
        public DateTime? m_oDate2;
        public StringFormatting m_oDate2Formatting;

        /// <summary>
        /// Strings start empty and dates start null. Every formatting object is created here
        /// because DataRead and FileImportFormatting call FromString and FileImport on the existing
        /// instances rather than assigning new ones. A null instance would throw, and those methods
        /// would then return false.
        /// </summary>
        public Page5Model()
        {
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
            m_oDate2 = null;
            m_oDate2Formatting = new StringFormatting();
        }

        /// <summary>
        /// Reads only row 0 of table 0. A missing table, row or column, or a value of the wrong
        /// type, throws and yields false. Fields are assigned one by one, so a failure midway
        /// leaves the earlier fields updated and the rest unchanged. Field&lt;string&gt; returns
        /// null for a database NULL, so the string fields can become null rather than empty.
        /// </summary>
        public override bool DataRead(DataSet oResult)
        {
            bool bResult = false;

            try
            {
                m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page5Field1");
                // FromString updates the existing formatting object from the stored text instead
                // of replacing it.
                m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page5Field1Formatting"));
                m_strField2 = oResult.Tables[0].Rows[0].Field<string>("Page5Field2");
                m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page5Field2Formatting"));
                m_strInstructor1 = oResult.Tables[0].Rows[0].Field<string>("Page5Instructor1");
                m_oInstructor1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page5Instructor1Formatting"));
                m_strInstructor2 = oResult.Tables[0].Rows[0].Field<string>("Page5Instructor2");
                m_oInstructor2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page5Instructor2Formatting"));
                // Field<DateTime?> maps a database NULL to null, where a non-nullable read would
                // throw.
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page5Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page5Date1Formatting"));
                m_oDate2 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page5Date2");
                m_oDate2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page5Date2Formatting"));

                // Reached only after every column above was read, so true means all twelve values
                // were replaced.
                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Appends twelve input parameters to the caller's list, each item's value followed by its
        /// formatting. If anything throws, the parameters already added stay in the list while the
        /// method returns false. Formatting objects are sent as their ToString text.
        /// </summary>
        public override bool ParameterAdd(List<SqlParameter> oParameterList)
        {
            SqlParameter oParameter;

            try
            {
                // page 5 field 1
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Field1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField1;

                oParameterList.Add(oParameter);

                // page 5 field 1 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Field1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField1Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 5 field 2
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Field2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField2;

                oParameterList.Add(oParameter);

                // page 5 field 2 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Field2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField2Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 5 instructor 1
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Instructor1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor1;

                oParameterList.Add(oParameter);

                // page 5 instructor 1 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Instructor1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor1Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 5 instructor 2
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Instructor2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor2;

                oParameterList.Add(oParameter);

                // page 5 instructor 2 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Instructor2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor2Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 5 date 1
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage5Date1";
                oParameter.Direction = ParameterDirection.Input;
                // The date passes through DateTimeDatabase before it becomes the parameter value.
                // The string fields are assigned as they are.
                oParameter.Value = DateTimeDatabase(m_oDate1);

                oParameterList.Add(oParameter);

                // page 5 date 1 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Date1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate1Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 5 date 2
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage5Date2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = DateTimeDatabase(m_oDate2);

                oParameterList.Add(oParameter);

                // page 5 date 2 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage5Date2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate2Formatting.ToString();

                oParameterList.Add(oParameter);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds each line by repeated String.Join from an empty start, so every element, the
        /// first included, is preceded by a tab. After the first two joins, the data line is a tab,
        /// Encode(Field1), a tab, Encode(Field2). The element order is Field1, Field2, Date1,
        /// Date2, Instructor1, Instructor2, which differs from ParameterAdd's order. FileImport and
        /// FileImportFormatting read in this same order.
        /// </summary>
        public override bool FileExport(out string strPageData, out string strPageFormatting)
        {
            try
            {
                // page data
                strPageData = "";
                strPageData = String.Join("\t", strPageData, this.Encode(m_strField1));
                strPageData = String.Join("\t", strPageData, this.Encode(m_strField2));
                // Dates are joined without Encode. String.Join writes a null date as an empty
                // element, so the line still has six elements. A set date is written with its
                // ToString text, which follows the current culture.
                strPageData = String.Join("\t", strPageData, m_oDate1);
                strPageData = String.Join("\t", strPageData, m_oDate2);
                strPageData = String.Join("\t", strPageData, this.Encode(m_strInstructor1));
                strPageData = String.Join("\t", strPageData, this.Encode(m_strInstructor2));

                // page formatting
                strPageFormatting = "";
                // Each formatting object supplies its text through its own FileExport. The six
                // appear in the same order as the values on the data line.
                strPageFormatting = String.Join("\t", strPageFormatting, m_oField1Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oField2Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oDate1Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oDate2Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oInstructor1Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oInstructor2Formatting.FileExport());
                
                return true;
            }
            catch 
            {
                // Out parameters must be assigned on every path, so both outputs become null on
                // failure.
                strPageData = null;
                strPageFormatting = null;

                return false;
            }
        }

        /// <summary>
        /// Expects the enumerator to sit on this page's first element already, since it reads
        /// Current before calling MoveNext. It consumes six elements in FileExport's order,
        /// decoding text with Decode and dates with DateTimeParse. Any cast, decode or parse
        /// failure returns false, with the fields read so far already replaced.
        /// </summary>
        public override bool FileImport(System.Collections.IEnumerator oLineElementEnumerator)
        {
            try
            {
                m_strField1 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField2 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // Current is passed without a cast, so DateTimeParse receives the raw element
                // object.
                m_oDate1 = this.DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate2 = this.DateTimeParse(oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strInstructor1 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strInstructor2 = this.Decode((string)oLineElementEnumerator.Current);
                // This last MoveNext steps past the page's final element, so the caller's
                // enumerator is left on whatever follows.
                oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors FileImport for the formatting line, with the same starting position and six
        /// elements in the export order. Each element goes to the matching StringFormatting's
        /// FileImport, which updates the existing object. A failure returns false, with the earlier
        /// formatting objects already updated.
        /// </summary>
        public override bool FileImportFormatting(System.Collections.IEnumerator oLineElementEnumerator)
        {
            try
            {
                // page 5 field 1 formatting
                m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 5 field 2 formatting
                m_oField2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 5 date 1 formatting
                m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 5 date 2 formatting
                m_oDate2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 5 instructor 1 formatting
                m_oInstructor1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 5 instructor 2 formatting
                m_oInstructor2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
