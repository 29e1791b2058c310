/*
 * Page model for a person's first name, name, optional day of birth and birthplace, each with its
 * own StringFormatting, plus a picture held as bytes together with its path. DataRead and
 * ParameterAdd carry all of these, including the picture bytes, to and from the database. The file
 * export carries only the path, and FileImport replaces the bytes using ImageHelper on that path.
 * Value and formatting elements must keep the same order in export and import.
 */
using IxtaVia.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
    internal class PersonnelModel : CPageModelBase
    {
        //###################################
        //### - declaration               ###
        //###################################

        public string m_strNameFirst;
        public StringFormatting m_oNameFirstFormatting;

        public string m_strName;
        public StringFormatting m_oNameFormatting;

        public DateTime? m_oDayOfBirth;
        public StringFormatting m_oDayOfBirthFormatting;

        public string m_strBirthplace;
        public StringFormatting m_oBirthplaceFormatting;

        /// <summary>
        /// The picture has no StringFormatting, so the formatting string holds four elements
        /// against five in the value string.
        /// </summary>
        public byte[] m_oPicture;
        public string m_strPicturePath;


        //###################################
        //### - constructor               ###
        //###################################

        public PersonnelModel()
        {
            m_strNameFirst = "";
            m_oNameFirstFormatting = new StringFormatting();

            m_strName = "";
            m_oNameFormatting = new StringFormatting();

            m_oDayOfBirth = null;
            m_oDayOfBirthFormatting = new StringFormatting();

            m_strBirthplace = "";
            m_oBirthplaceFormatting = new StringFormatting();

            // The picture starts as null, which ParameterAdd sends as DBNull.
            m_oPicture = null;
            m_strPicturePath = "";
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
                // All columns come from row 0 of table 0. A missing table, row or column throws,
                // and DataRead returns false with the fields read before it already replaced.
                m_strNameFirst = oResult.Tables[0].Rows[0].Field<string>("NameFirst");
                m_oNameFirstFormatting.FromString(oResult.Tables[0].Rows[0].Field<string>("NameFirstFormatting"));

                m_strName = oResult.Tables[0].Rows[0].Field<string>("Name");
                m_oNameFormatting.FromString(oResult.Tables[0].Rows[0].Field<string>("NameFormatting"));

                // A NULL day of birth becomes null. A NULL formatting column leaves the formatting
                // untouched, because FromString swallows the null.
                m_oDayOfBirth = oResult.Tables[0].Rows[0].Field<DateTime?>("DayOfBirth");
                m_oDayOfBirthFormatting.FromString(oResult.Tables[0].Rows[0].Field<string>("DayOfBirthFormatting"));

                m_strBirthplace = oResult.Tables[0].Rows[0].Field<string>("Birthplace");
                m_oBirthplaceFormatting.FromString(oResult.Tables[0].Rows[0].Field<string>("BirthplaceFormatting"));

                // Field<byte[]> gives null for a NULL picture, which ParameterAdd turns back into
                // DBNull.
                m_oPicture = oResult.Tables[0].Rows[0].Field<byte[]>("Picture");
                m_strPicturePath = oResult.Tables[0].Rows[0].Field<string>("PicturePath");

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
                // Ten parameters are appended; entries already in the list are kept.
                oSqlParameter.ParameterName = "strNameFirst";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strNameFirst;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strNameFirstFormatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oNameFirstFormatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strName";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strName;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strNameFormatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oNameFormatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "dateDayOfBirth";
                oSqlParameter.Direction = ParameterDirection.Input;
                // DateTimeDatabase sends a null or out-of-range day of birth as DBNull.
                oSqlParameter.Value = DateTimeDatabase(m_oDayOfBirth);
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strDayOfBirthFormatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oDayOfBirthFormatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strBirthplace";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_strBirthplace;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strBirthplaceFormatting";
                oSqlParameter.Direction = ParameterDirection.Input;
                oSqlParameter.Value = m_oBirthplaceFormatting.ToString();
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "oPicture";
                oSqlParameter.Direction = ParameterDirection.Input;
                // A null picture is sent as DBNull. DbType is set to Binary explicitly because
                // DBNull carries no type of its own.
                if (m_oPicture == null)
                    oSqlParameter.Value = DBNull.Value;
                else
                    oSqlParameter.Value = m_oPicture;
                oSqlParameter.DbType = DbType.Binary;
                oParameterList.Add(oSqlParameter);

                oSqlParameter = new SqlParameter();
                oSqlParameter.ParameterName = "strPicturePath";
                oSqlParameter.Direction = ParameterDirection.Input;
                // Only the database copy is trimmed; the field keeps its spaces. A null path makes
                // Trim throw, so ParameterAdd returns false.
                oSqlParameter.Value = m_strPicturePath.Trim();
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
                // The value string is a leading tab followed by first name, name, day of birth,
                // birthplace and picture path. Example: "A", "B", no date, "C" and "p.png" give
                // "\tA\tB\t\tC\tp.png".
                strPageData = "";
                strPageData = string.Join("\t", strPageData, Encode(m_strNameFirst));
                strPageData = string.Join("\t", strPageData, Encode(m_strName));
                // The day of birth is written as current-culture DateTime text and parsed back
                // with the same culture; null writes an empty element.
                strPageData = string.Join("\t", strPageData, m_oDayOfBirth);
                strPageData = string.Join("\t", strPageData, Encode(m_strBirthplace));
                // The path is written without Encode and read back without Decode, and the picture
                // bytes are not exported.
                strPageData = string.Join("\t", strPageData, m_strPicturePath);

                strPageFormatting = "";
                // Four formatting elements in the same order as the text and date values, each in
                // the '~' form.
                strPageFormatting = string.Join("\t", strPageFormatting, m_oNameFirstFormatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oNameFormatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oDayOfBirthFormatting.FileExport());
                strPageFormatting = string.Join("\t", strPageFormatting, m_oBirthplaceFormatting.FileExport());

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
                // Reads the five value elements in export order, taking each from Current before
                // MoveNext, so the enumerator must start on the first one.
                m_strNameFirst = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strName = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                // An empty or unparsable date gives null.
                m_oDayOfBirth = DateTimeParse(oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_strBirthplace = Decode((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                // A non-string element makes a cast throw, and import returns false with the
                // earlier fields already changed.
                m_strPicturePath = (string)oLineElementEnumerator.Current; oLineElementEnumerator.MoveNext();
                // The picture bytes are replaced with the result of ImageHelper.ImagePathLoad for
                // the imported path. If that call throws, import returns false after the text
                // fields were already set.
                m_oPicture = ImageHelper.ImagePathLoad(m_strPicturePath);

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
                // StringFormatting.FileImport swallows its own errors, so a malformed element
                // resets only that formatting to the fallback. A failed cast or an enumerator
                // error returns false.
                m_oNameFirstFormatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oNameFormatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oDayOfBirthFormatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();
                m_oBirthplaceFormatting.FileImport((string)oLineElementEnumerator.Current); oLineElementEnumerator.MoveNext();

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
