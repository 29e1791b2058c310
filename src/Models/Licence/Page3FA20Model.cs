/*
 * Holds one page of values and moves them between a database row, stored-procedure input
 * parameters and two tab-separated strings for a text file. Nine values have their own formatting
 * object (six fields, two instructor names and one optional date), while four crossout flags have
 * none. DataRead and ParameterAdd map the same members to column and parameter names, FileExport
 * writes thirteen data elements and nine formatting elements, and FileImport and
 * FileImportFormatting take those elements from an enumerator in exactly the export order. Each of
 * the five overridden methods reports failure by returning false rather than throwing.
 */
using System;

using System.Collections.Generic;
using System.Collections;

using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
  internal class Page3FA20Model : CPageModelBase
  {
    ///////////////////////////////////////////////////////////////////////////
    // Public Members

    public string m_strField1;
    public StringFormatting m_oField1Formatting;

    public string m_strField2;
    public StringFormatting m_oField2Formatting;

    public string m_strField3;
    public StringFormatting m_oField3Formatting;

    public string m_strField4;
    public StringFormatting m_oField4Formatting;

    public string m_strField5;
    public StringFormatting m_oField5Formatting;

    public string m_strField6;
    public StringFormatting m_oField6Formatting;

    /// <summary>
    /// The crossout flags have no formatting object, so they appear in the data string but not in
    /// the formatting string, which is why the two strings differ in length: 13 data elements
    /// against 9 formatting elements.
    /// </summary>
    public bool m_bCrossout1;
    public bool m_bCrossout2;
    public bool m_bCrossout3;
    public bool m_bCrossout4;

    public string m_strInstructor1;
    public StringFormatting m_oInstructor1Formatting;

    public string m_strInstructor2;
    public StringFormatting m_oInstructor2Formatting;

    /// <summary>
    /// Null means no date; DataRead keeps a database null as null, and FileExport writes it as an
    /// empty element.
    /// </summary>
    public DateTime? m_oDate1;
    public StringFormatting m_oDate1Formatting;

    ///////////////////////////////////////////////////////////////////////////
    // Constructor

    public Page3FA20Model()
    {
      //Init variables
      m_strField1 = "";
      m_oField1Formatting = new StringFormatting();

      m_strField2 = "";
      m_oField2Formatting = new StringFormatting();

      m_strField3 = "";
      m_oField3Formatting = new StringFormatting();

      m_strField4 = "";
      m_oField4Formatting = new StringFormatting();

      m_strField5 = "";
      m_oField5Formatting = new StringFormatting();

      m_strField6 = "";
      m_oField6Formatting = new StringFormatting();

      m_bCrossout1 = false;
      m_bCrossout2 = false;
      m_bCrossout3 = false;
      m_bCrossout4 = false;

      m_strInstructor1 = "";
      m_oInstructor1Formatting = new StringFormatting();

      m_strInstructor2 = "";
      m_oInstructor2Formatting = new StringFormatting();

      m_oDate1 = null;
      m_oDate1Formatting = new StringFormatting();
    }

    ///////////////////////////////////////////////////////////////////////////
    // Public Methods

    /// <summary>
    /// Read a page from database
    /// </summary>
    /// <param name="oResult"></param>
    /// <returns></returns>
    public override bool DataRead( DataSet oResult )
    {
      // Init variable
      bool bResult = false;

      try
      {
        // Every value comes from the first row of the first table; an empty result throws and the
        // method returns false, with members already assigned keeping their new values.
        m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page3Field1");
        m_oField1Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Field1Formatting") );

        m_strField2 = oResult.Tables[0].Rows[0].Field<string>("Page3Field2");
        m_oField2Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Field2Formatting") );

        m_strField3 = oResult.Tables[0].Rows[0].Field<string>("Page3Field3");
        m_oField3Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Field3Formatting") );

        m_strField4 = oResult.Tables[0].Rows[0].Field<string>("Page3Field4");
        m_oField4Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Field4Formatting") );

        m_strField5 = oResult.Tables[0].Rows[0].Field<string>("Page3Field5");
        m_oField5Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Field5Formatting") );

        m_strField6 = oResult.Tables[0].Rows[0].Field<string>("Page3Field6");
        m_oField6Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Field6Formatting") );

        // Field<bool> throws on a database null, unlike the nullable date read below, so a
        // crossout column holding null makes the whole read return false.
        m_bCrossout1 = oResult.Tables[0].Rows[0].Field<bool>( "Page3Crossout1" );
        m_bCrossout2 = oResult.Tables[0].Rows[0].Field<bool>( "Page3Crossout2" );
        m_bCrossout3 = oResult.Tables[0].Rows[0].Field<bool>( "Page3Crossout3" );
        m_bCrossout4 = oResult.Tables[0].Rows[0].Field<bool>( "Page3Crossout4" );

        m_strInstructor1 = oResult.Tables[0].Rows[0].Field<string>("Page3Instructor1");
        m_oInstructor1Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Instructor1Formatting") );

        m_strInstructor2 = oResult.Tables[0].Rows[0].Field<string>("Page3Instructor2");
        m_oInstructor2Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Instructor2Formatting") );

        // Field<DateTime?> maps a database null to null instead of throwing.
        m_oDate1 = oResult.Tables[0].Rows[0].Field<DateTime?>("Page3Date1");
        m_oDate1Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page3Date1Formatting") );

        bResult = true;
      }
      catch (Exception)
      {
        bResult = false;
      }

      return bResult;
    }

    /// <summary>
    /// Insert, update and delete page to/from database
    /// </summary>
    /// <param name="oParameterList"></param>
    /// <returns></returns>
    public override bool ParameterAdd(List<SqlParameter> oParameterList)
    {
      // Init variable
      bool bResult = false;

      try
      {
        // Create query parameter
        SqlParameter oParameter = new SqlParameter();

        // Parameter names are the column names with a type prefix (str for text and formatting, b
        // for the flags, date for the date), giving 22 input parameters in all.
        oParameter.ParameterName = "strPage3Field1";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField1;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField1Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field2";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField2;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field2Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField2Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field3";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField3;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field3Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField3Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field4";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField4;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field4Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField4Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field5";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField5;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field5Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField5Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field6";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField6;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Field6Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField6Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "bPage3Crossout1";
        oParameter.Direction = ParameterDirection.Input;
        // The flags are passed as bool values here, not as the True/False text used by FileExport.
        oParameter.Value = m_bCrossout1;
        oParameterList.Add( oParameter );
        oParameter = new SqlParameter();
        oParameter.ParameterName = "bPage3Crossout2";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_bCrossout2;
        oParameterList.Add( oParameter );
        oParameter = new SqlParameter();
        oParameter.ParameterName = "bPage3Crossout3";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_bCrossout3;
        oParameterList.Add( oParameter );
        oParameter = new SqlParameter();
        oParameter.ParameterName = "bPage3Crossout4";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_bCrossout4;
        oParameterList.Add( oParameter );

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Instructor1";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strInstructor1;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Instructor1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oInstructor1Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Instructor2";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strInstructor2;
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Instructor2Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oInstructor2Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "datePage3Date1";
        oParameter.Direction = ParameterDirection.Input;
        // The date goes through DateTimeDatabase rather than being assigned directly, so how a
        // null date reaches the database is decided there.
        oParameter.Value = DateTimeDatabase( m_oDate1 );
        oParameterList.Add(oParameter);
        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage3Date1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oDate1Formatting.ToString();
        oParameterList.Add(oParameter);

        bResult = true;
      }
      catch (Exception)
      {
        // Parameters added before a failure stay in the caller's list even though false is
        // returned.
        bResult = false;
      }

      return bResult;
    }

    /// <summary>
    /// Export page to PRILALIN format
    /// </summary>
    /// <param name="strPageData"></param>
    /// <param name="strPageFormatting"></param>
    /// <returns></returns>
    public override bool FileExport(out string strPageData, out string strPageFormatting)
    {
      try
      {
        strPageData = "";
        // Each Join puts a tab before the new element because strPageData starts empty; if Field1
        // encoded to "A" and Field2 to "B", the string would be "\tA\tB" after these two steps.
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strField1 ) );
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strField2 ) );
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strField3 ) );
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strField4 ) );
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strField5 ) );
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strField6 ) );
        // This call uses the params object[] overload, so the four flags are added in one step,
        // each written by bool.ToString as True or False and not passed through Encode.
        strPageData = string.Join( '\t'.ToString(), strPageData, m_bCrossout1, m_bCrossout2, m_bCrossout3, m_bCrossout4 );
        // The date is not encoded but written with its default ToString, which follows the current
        // culture; a null date becomes an empty element. FileImport hands this element to
        // DateTimeParse.
        strPageData = string.Join( '\t'.ToString(), strPageData, m_oDate1 );
        // The instructors come after the date here, unlike their declaration order, and FileImport
        // reads them in this same position.
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strInstructor1 ) );
        strPageData = string.Join( '\t'.ToString(), strPageData, Encode( m_strInstructor2 ) );

        strPageFormatting = "";
        // The formatting order is the six fields, then the date, then the two instructors, and
        // FileImportFormatting expects exactly this order.
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField1Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField2Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField3Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField4Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField5Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField6Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oDate1Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor1Formatting.FileExport());
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oInstructor2Formatting.FileExport());
        return true;
      }
      catch
      {
        // Both outputs are null on failure, so callers must check the return value before using
        // them.
        strPageData = null;
        strPageFormatting = null;
        return false;
      }
    }

    /// <summary>
    /// Import page from PRILALIN format
    /// </summary>
    /// <param name="oLineElementEnumerator"></param>
    /// <returns></returns>
    public override bool FileImport(IEnumerator oLineElementEnumerator)
    {
      try
      {
        // Each element is read from Current and the enumerator is then advanced, so it must start
        // on this page's first data element and ends on the element after Instructor2; the
        // MoveNext results are ignored, so a short line is not detected by those calls.
        m_strField1 = Decode((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField2 = Decode((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField3 = Decode((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField4 = Decode((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField5 = Decode((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField6 = Decode((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        // Convert.ToBoolean accepts True or False in any letter case, matching FileExport's
        // output; other text throws FormatException and the import returns false with the earlier
        // members already changed.
        m_bCrossout1 = Convert.ToBoolean( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        m_bCrossout2 = Convert.ToBoolean( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        m_bCrossout3 = Convert.ToBoolean( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        m_bCrossout4 = Convert.ToBoolean( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        // Current is passed uncast, as an object, to DateTimeParse.
        m_oDate1 = DateTimeParse( oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        m_strInstructor1 = Decode( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        m_strInstructor2 = Decode( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Import page from PRILALIN format
    /// </summary>
    /// <param name="oLineElementEnumerator"></param>
    /// <returns></returns>
    public override bool FileImportFormatting(IEnumerator oLineElementEnumerator)
    {
      try
      {
        // This follows the same walk as FileImport over the nine formatting elements, and each
        // formatting object parses its own element.
        m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField2Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField3Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField4Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField5Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField6Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oDate1Formatting.FileImport((string)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oInstructor1Formatting.FileImport( ( string ) oLineElementEnumerator.Current );
        oLineElementEnumerator.MoveNext();
        m_oInstructor2Formatting.FileImport( ( string ) oLineElementEnumerator.Current );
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
