/*
 * Moves one text field and its formatting between three forms: a database row, stored-procedure
 * input parameters and tab-separated strings for a text file. DataRead fills the members from the
 * first row of the first table, ParameterAdd turns them back into parameters, and FileExport
 * writes a data string and a formatting string. FileImport and FileImportFormatting read the same
 * elements back from an enumerator that is already positioned on them, each advancing it past what
 * it consumed, so their order must match FileExport.
 */
using System;

using System.Collections.Generic;
using System.Collections;

using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Models.Licence
{
  internal class Page1Model : CPageModelBase
  {
    ///////////////////////////////////////////////////////////////////////////
    // Public Members

    public string m_strField1;
    public StringFormatting m_oField1Formatting;

    ///////////////////////////////////////////////////////////////////////////
    // Constructor

    public Page1Model()
    {
      //Init variables
      m_strField1 = "";
      m_oField1Formatting = new StringFormatting();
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
        // Any failure here, such as an empty table or a missing column, lands in the catch and
        // gives false; m_strField1 may already hold its new value when only the formatting read
        // fails.
        m_strField1 = oResult.Tables[0].Rows[0].Field<string>("Page1Field1");
        m_oField1Formatting.FromString( oResult.Tables[0].Rows[0].Field<string>("Page1Field1Formatting") );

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

        oParameter.ParameterName = "strPage1Field1";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField1;
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();

        oParameter.ParameterName = "strPage1Field1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        // The database gets the formatting's ToString output, whereas FileExport below uses the
        // formatting object's own FileExport, so the two forms are produced separately.
        oParameter.Value = m_oField1Formatting.ToString();
        oParameterList.Add(oParameter);

        bResult = true;
      }
      catch (Exception)
      {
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
        // Joining the empty string with the encoded value puts a tab in front, so if Encode
        // returned "abc" the result would be "\tabc"; each element carries its own leading
        // separator.
        strPageData = string.Join('\t'.ToString(), strPageData, Encode(m_strField1));               

        strPageFormatting = "";
        strPageFormatting = string.Join('\t'.ToString(), strPageFormatting, m_oField1Formatting.FileExport());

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
    /// Import page from PRILALIN format
    /// </summary>
    /// <param name="oLineElementEnumerator"></param>
    /// <returns></returns>
    public override bool FileImport(IEnumerator oLineElementEnumerator)
    {
      try
      {
        // Current must already point at this page's element when the method is called.
        m_strField1 = Decode((string)oLineElementEnumerator.Current);

        // MoveNext leaves the enumerator on the element after this page; its return value is
        // ignored, so reaching the end is not detected here.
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
        m_oField1Formatting.FileImport((string)oLineElementEnumerator.Current);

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
