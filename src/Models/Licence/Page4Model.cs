/*
 * Holds the content of page 4: four text fields, three crossout flags, two instructor entries and
 * a date, each text or date entry paired with its own StringFormatting. DataRead fills the values
 * from Page4-prefixed columns of a result row, and ParameterAdd turns them into named
 * stored-procedure parameters. FileExport writes them as tab-separated elements, and FileImport
 * and FileImportFormatting read them back. Data and formatting are written to separate outputs, so
 * the two import methods are called separately by the licence model, each consuming a shared
 * enumerator in exactly the order the export wrote.
 */
using IxtaVia.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    /// <summary>
    /// Fills slot PAGE_4 of the licence model for every type except FA20.
    /// </summary>
    internal class Page4Model : CPageModelBase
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
        /// The crossout flags carry no formatting, so they have no formatting element in the text
        /// format.
        /// </summary>
        public bool m_bCrossout1;
        public bool m_bCrossout2;
        public bool m_bCrossout3;
        public string m_strInstructor1;
        public StringFormatting m_oInstructor1Formatting;
        public string m_strInstructor2;
        public StringFormatting m_oInstructor2Formatting;
        /// <summary>
        /// Null means no date; DataRead maps a null column to null, and FileExport writes it as an
        /// empty element.
        /// </summary>
        public DateTime? m_oDate1;
        public StringFormatting m_oDate1Formatting;

        /// <summary>
        /// Starts with empty strings, unset flags, no date and default formatting objects, so a
        /// fresh page holds no null text or formatting references.
        /// </summary>
        public Page4Model()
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
            m_strInstructor1 = "";
            m_oInstructor1Formatting = new StringFormatting();
            m_strInstructor2 = "";
            m_oInstructor2Formatting = new StringFormatting();
            m_oDate1 = null;
            m_oDate1Formatting = new StringFormatting();
        }

        /// <summary>
        /// Reads every value from the first row of the first table. A null text column gives a null
        /// string. A null crossout column cannot become a bool and throws, as does a missing column
        /// or row, and the result is then false. Values assigned before the failing column keep
        /// their new content.
        /// </summary>
        public override bool DataRead(DataSet oResult)
        {
            bool bRetVal = false;

            try
            {
                m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page4Field1");
                // Formatting columns are parsed with FromString, the counterpart of the ToString
                // used in ParameterAdd; the text format uses the formatting objects' FileExport
                // and FileImport instead.
                m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Field1Formatting"));
                m_strField2 = oResult.Tables[0].Rows[0].Field<string>("Page4Field2");
                m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Field2Formatting"));
                m_strField3 = oResult.Tables[0].Rows[0].Field<string>("Page4Field3");
                m_oField3Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Field3Formatting"));
                m_strField4 = oResult.Tables[0].Rows[0].Field<string>("Page4Field4");
                m_oField4Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Field4Formatting"));
                m_bCrossout1 = oResult.Tables[0].Rows[0].Field<bool>("Page4Crossout1");
                m_bCrossout2 = oResult.Tables[0].Rows[0].Field<bool>("Page4Crossout2");
                m_bCrossout3 = oResult.Tables[0].Rows[0].Field<bool>("Page4Crossout3");
                m_strInstructor1 = oResult.Tables[0].Rows[0].Field<string>("Page4Instructor1");
                m_oInstructor1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Instructor1Formatting"));
                m_strInstructor2 = oResult.Tables[0].Rows[0].Field<string>("Page4Instructor2");
                m_oInstructor2Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Instructor2Formatting"));
                m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page4Date1");
                m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<string>("Page4Date1Formatting"));
                bRetVal = true;
            }
            catch (Exception)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Adds one input parameter per value, with names prefixed str, b or date by kind and
        /// matching the columns DataRead reads. On an exception it returns false, but parameters
        /// already added stay in the list.
        /// </summary>
        public override bool ParameterAdd(List<SqlParameter> oParameterList)
        {
            try
            {
                var oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField1;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField1Formatting.ToString();
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField2;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField2Formatting.ToString();
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField3;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field3Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField3Formatting.ToString();
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field4";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strField4;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Field4Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oField4Formatting.ToString();
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "bPage4Crossout1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_bCrossout1;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "bPage4Crossout2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_bCrossout2;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "bPage4Crossout3";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_bCrossout3;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Instructor1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor1;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Instructor1Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor1Formatting.ToString();
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Instructor2";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_strInstructor2;
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Instructor2Formatting";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = m_oInstructor2Formatting.ToString();
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "datePage4Date1";
                oParameter.Direction = ParameterDirection.Input;
                oParameter.Value = DateTimeDatabase(m_oDate1);
                oParameterList.Add(oParameter);

                oParameter = new SqlParameter();
                oParameter.ParameterName = "strPage4Date1Formatting";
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
        /// Every element is appended after a tab, so both outputs begin with a tab and can be
        /// concatenated behind the previous section. Data holds ten elements: fields 1 to 4, the
        /// three flags, the date, then instructors 1 and 2. Formatting holds seven elements: fields
        /// 1 to 4, date, instructor 1, instructor 2. The import methods below must read them in
        /// these orders.
        /// </summary>
        public override bool FileExport(out string strPageData, out string strPageFormatting)
        {
            try
            {
                strPageData = "";
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField1));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField2));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField3));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField4));
                // string.Join writes the flags as True or False, which is the text
                // Convert.ToBoolean parses back on import.
                strPageData = string.Join('\t'.ToString(), strPageData, m_bCrossout1, m_bCrossout2, m_bCrossout3);
                // A null date becomes an empty element; a set date is written with DateTime's
                // default ToString in the current culture.
                strPageData = string.Join('\t'.ToString(), strPageData, m_oDate1);
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strInstructor1));
                strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strInstructor2));
                
                strPageFormatting = "";
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField2Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField3Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField4Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor1Formatting.FileExport());
                strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor2Formatting.FileExport());
                return true;
            }
            catch
            {
                strPageData = null;
                strPageFormatting = null;
                return false;
            }
        }
        /// <summary>
        /// Reads the ten data elements in export order, each time taking Current and then
        /// advancing, so on success the enumerator rests on the first element of the next section.
        /// A conversion failure, such as a flag element that is neither True nor False, returns
        /// false with the enumerator part way through.
        /// </summary>
        public override bool FileImport(IEnumerator oLineElementEnumerator)
        {
            try
            {
                m_strField1 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strField2 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strField3 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strField4 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_bCrossout1 = Convert.ToBoolean((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_bCrossout2 = Convert.ToBoolean((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_bCrossout3 = Convert.ToBoolean((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                // DateTimeParse receives the raw element, including the empty one written for a
                // null date.
                m_oDate1 = DateTimeParse(oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strInstructor1 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strInstructor2 = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Consumes the seven formatting elements in the order FileExport wrote them; as in the
        /// data part, the date comes before the two instructors.
        /// </summary>
        public override bool FileImportFormatting(IEnumerator oLineElementEnumerator)
        {
            try
            {
                m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oField2Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oField3Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oField4Formatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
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
    }
}
