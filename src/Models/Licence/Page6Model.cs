/*
 * Holds a licence page's four text fields, three cross-out flags and one nullable date, and moves
 * them between a database result, SQL input parameters and tab-separated file lines. DataRead
 * fills the fields from the first row of the first table, and ParameterAdd turns them back into
 * parameters. FileExport, FileImport and FileImportFormatting write and read a values line and a
 * formatting line in a shared element order. The flags have no formatting objects, so the values
 * line carries eight elements and the formatting line carries five. Each method catches any
 * exception and reports it as false.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace IxtaVia.Models.Licence
{
    /// <summary>
    /// The text fields and the date each have a paired StringFormatting, while the cross-out flags
    /// are plain booleans without one.
    /// </summary>
    internal class Page6Model : CPageModelBase
    {
        public string m_strField1;
        public StringFormatting m_oField1Formatting;
        public string m_strField2;
        public StringFormatting m_oField2Formatting;
        public string m_strField3;
        public StringFormatting m_oField3Formatting;
        public string m_strField4;
        public StringFormatting m_oField4Formatting;
        /// <summary>
        /// The cross-out flags default to false. They are read, stored and exported as booleans
        /// with no formatting.
        /// </summary>
        public bool m_bCrossout1;
        public bool m_bCrossout2;
        public bool m_bCrossout3;
        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;

        /// <summary>
        /// Creates the formatting objects up front because DataRead and FileImportFormatting update
        /// them in place. Dates start null, strings start empty and flags start false.
        /// </summary>
        public Page6Model()
        {
            m_strField1 = "";
            m_oField1Formatting = new StringFormatting();
            m_strField2 = "";
            m_oField2Formatting = new StringFormatting();
            m_strField3 = "";
            m_oField3Formatting = new StringFormatting();
            m_strField4 = "";
            m_oField4Formatting = new StringFormatting();
            m_bCrossout1 = false;
            m_bCrossout2 = false;
            m_bCrossout3 = false;
            m_oDate1 = null;
            m_oDate1Formatting = new StringFormatting();
        }

        /// <summary>
        /// Reads only row 0 of table 0. A missing table, row or column, or a wrong type, throws and
        /// yields false, and the fields assigned before the failure stay updated. String columns
        /// that hold NULL become null fields.
        /// </summary>
        public override bool DataRead(DataSet oResult)
        {
            bool bResult = false;

            try
            {
                m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page6Field1");
                m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page6Field1Formatting"));
                m_strField2 = oResult.Tables[0].Rows[0].Field<string>("Page6Field2");
                m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page6Field2Formatting"));
                m_strField3 = oResult.Tables[0].Rows[0].Field<string>("Page6Field3");
                m_oField3Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page6Field3Formatting"));
                m_strField4 = oResult.Tables[0].Rows[0].Field<string>("Page6Field4");
                m_oField4Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page6Field4Formatting"));
                // Field<bool> cannot represent a database NULL, so a NULL cross-out column throws
                // and DataRead returns false. The nullable date read below accepts NULL.
                m_bCrossout1 = oResult.Tables[0].Rows[0].Field<bool>("Page6Crossout1");
                m_bCrossout2 = oResult.Tables[0].Rows[0].Field<bool>("Page6Crossout2");
                m_bCrossout3 = oResult.Tables[0].Rows[0].Field<bool>("Page6Crossout3");
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page6Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page6Date1Formatting"));

                // Set only after all thirteen columns were read.
                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Appends thirteen input parameters to the caller's list, in the same order as DataRead's
        /// columns. On an exception, the parameters already appended remain in the list while false
        /// is returned.
        /// </summary>
        public override bool ParameterAdd(List<SqlParameter> oParameterList)
        {
            SqlParameter oParameter;

            try
            {
                // page 6 field 1
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField1;

                oParameterList.Add(oParameter);

                // page 6 field 1 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField1Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 6 field 2
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField2;

                oParameterList.Add(oParameter);

                // page 6 field 2 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField2Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 6 field 3
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField3;

                oParameterList.Add(oParameter);

                // page 6 field 3 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field3Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField3Formatting.ToString();

                oParameterList.Add(oParameter);


                // page 6 field 4
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field4";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField4;

                oParameterList.Add(oParameter);

                // page 6 field 4 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Field4Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField4Formatting.ToString();

                oParameterList.Add(oParameter);

                // page 6 crossout 1
                oParameter = new SqlParameter();
                oParameter.ParameterName = "bPage6Crossout1";
                oParameter.Direction = ParameterDirection.Input;
                // The flag is stored as the plain bool value with no conversion.
                oParameter.Value = m_bCrossout1;

                oParameterList.Add(oParameter);

                // page 6 crossout 2
                oParameter = new SqlParameter();
                oParameter.ParameterName = "bPage6Crossout2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_bCrossout2;

                oParameterList.Add(oParameter);

                // page 6 crossout 3
                oParameter = new SqlParameter();
                oParameter.ParameterName = "bPage6Crossout3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_bCrossout3;

                oParameterList.Add(oParameter);

                // page 6 date 1
                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage6Date1";
                oParameter.Direction = ParameterDirection.Input;
                // Unlike the flags, the date passes through DateTimeDatabase before it becomes the
                // parameter value.
                oParameter.Value = DateTimeDatabase(m_oDate1);

                oParameterList.Add(oParameter);

                // page 6 date 1 formatting
                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage6Date1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oDate1Formatting.ToString();

                oParameterList.Add(oParameter);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts each line from an empty string and joins with a tab, so both lines begin with a
        /// tab before their first element. The values line holds the four encoded fields, then the
        /// three flags, then the date. The formatting line holds the formatting for the four fields
        /// and the date, which is the order FileImportFormatting reads back.
        /// </summary>
        public override bool FileExport(out string strPageData, out string strPageFormatting)
        {
            try
            {
                // page data
                strPageData = "";
                strPageData = String.Join("\t", strPageData, this.Encode(m_strField1));
                strPageData = String.Join("\t", strPageData, this.Encode(m_strField2));
                strPageData = String.Join("\t", strPageData, this.Encode(m_strField3));
                strPageData = String.Join("\t", strPageData, this.Encode(m_strField4));
                // One Join adds all three flags, each written as True or False by bool's ToString.
                // For example, when only the first flag is set, this adds tab, True, tab, False,
                // tab, False. FileImport reads that text back with Convert.ToBoolean.
                strPageData = String.Join("\t", strPageData, m_bCrossout1, m_bCrossout2, m_bCrossout3);
                // A null date becomes an empty element. A set date is written, without Encode, as
                // its ToString text, which follows the current culture.
                strPageData = String.Join("\t", strPageData, m_oDate1);

                // page formatting
                strPageFormatting = "";
                strPageFormatting = String.Join("\t", strPageFormatting, m_oField1Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oField2Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oField3Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oField4Formatting.FileExport());
                strPageFormatting = String.Join("\t", strPageFormatting, m_oDate1Formatting.FileExport());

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
        /// Requires the enumerator to sit on this page's first element already, and consumes eight
        /// elements in FileExport's order. A flag element whose text is not true or false, ignoring
        /// case, throws. In that case false is returned, with the earlier fields already replaced.
        /// </summary>
        public override bool FileImport(System.Collections.IEnumerator oLineElementEnumerator)
        {
            try
            {
                m_strField1 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField2 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField3 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_strField4 = this.Decode((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // Convert.ToBoolean returns false for a null string rather than throwing.
                m_bCrossout1 = Convert.ToBoolean((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_bCrossout2 = Convert.ToBoolean((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_bCrossout3 = Convert.ToBoolean((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                m_oDate1 = this.DateTimeParse(oLineElementEnumerator.Current);
                // The final MoveNext moves past the date, so the next reader starts from Current.
                oLineElementEnumerator.MoveNext();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the five formatting elements in FileExport's order, starting from Current. Each
        /// element goes to the existing StringFormatting's FileImport, and the enumerator ends one
        /// past the date's formatting. A failed cast or import returns false, with the earlier
        /// formatting objects already updated.
        /// </summary>
        public override bool FileImportFormatting(System.Collections.IEnumerator oLineElementEnumerator)
        {
            try
            {
                // page 6 field 1 formatting
                m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 6 field 2 formatting
                m_oField2Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 6 field 3 formatting
                m_oField3Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 6 field 4 formatting
                m_oField4Formatting.FileImport((string)oLineElementEnumerator.Current);
                oLineElementEnumerator.MoveNext();
                // page 6 date 1 formatting
                m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current);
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
