/*
 * Holds three text fields, one instructor entry and an optional date, each with a
 * StringFormatting, and moves them between the first row of a database result, a list of SQL input
 * parameters and two tab-joined export strings. DataRead and ParameterAdd must match the Page5
 * column and parameter names on the database side. FileExport, FileImport and FileImportFormatting
 * must agree on element order, which places the date before the instructor. Each method returns
 * false instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IxtaVia;

namespace IxtaVia.Models.Licence
{
  /// <summary>
  /// Has no crossout flags, so its value and formatting exports have the same five entries in the
  /// same order.
  /// </summary>
  class Page5FA20Model : CPageModelBase
  {
    public string m_strField1;
    public StringFormatting m_oField1Formatting;
    public string m_strField2;
    public StringFormatting m_oField2Formatting;
    public string m_strField3;
    public StringFormatting m_oField3Formatting;
    public string m_strInstructor1;
    public StringFormatting m_oInstructor1Formatting;
    /// <summary>
    /// Null means no date; DataRead stores a database null as null, and FileExport writes it as an
    /// empty element.
    /// </summary>
    public Nullable<DateTime> m_oDate1;
    public StringFormatting m_oDate1Formatting;


    /// <summary>
    /// Creates every StringFormatting up front so the FromString and FileImport calls in the other
    /// methods have an object to fill.
    /// </summary>
    public Page5FA20Model()
    {
      m_strField1 = "";
      m_oField1Formatting = new StringFormatting();
      m_strField2 = "";
      m_oField2Formatting = new StringFormatting();
      m_strField3 = "";
      m_oField3Formatting = new StringFormatting();
      m_strInstructor1 = "";
      m_oInstructor1Formatting = new StringFormatting();
      m_oDate1 = null;
      m_oDate1Formatting = new StringFormatting();
    }

    /// <summary>
    /// Reads only row 0 of table 0; a missing row or column throws and yields false, keeping any
    /// fields already assigned. Text columns holding a database null leave the matching string
    /// null.
    /// </summary>
    public override Boolean DataRead(DataSet oResult)
    {
      try
      {
        m_strField1 = oResult.Tables[0].Rows[0].Field<String>("Page5Field1");
        m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page5Field1Formatting"));
        m_strField2 = oResult.Tables[0].Rows[0].Field<String>("Page5Field2");
        m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page5Field2Formatting"));
        m_strField3 = oResult.Tables[0].Rows[0].Field<String>("Page5Field3");
        m_oField3Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page5Field3Formatting"));
        m_strInstructor1 = oResult.Tables[0].Rows[0].Field<String>("Page5Instructor1");
        m_oInstructor1Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page5Instructor1Formatting"));
        m_oDate1 = oResult.Tables[0].Rows[0].Field<Nullable<DateTime>>("Page5Date1");
        m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page5Date1Formatting"));
        return (true);
      }
      catch (Exception)
      {
        return (false);
      }
    }
    /// <summary>
    /// Appends ten input parameters in DataRead's column order; on an exception it returns false
    /// without removing the parameters already added to the caller's list.
    /// </summary>
    public override Boolean ParameterAdd(List<SqlParameter> oParameterList)
    {
      try
      {
        SqlParameter oParameter = new SqlParameter();

        oParameter.ParameterName = "strPage5Field1";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField1;
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Field1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField1Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Field2";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField2;
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Field2Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField2Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Field3";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strField3;
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Field3Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oField3Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Instructor1";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_strInstructor1;
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Instructor1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oInstructor1Formatting.ToString();
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "datePage5Date1";
        oParameter.Direction = ParameterDirection.Input;
        // Only the date goes through DateTimeDatabase; all other values are assigned as they are.
        oParameter.Value = DateTimeDatabase(m_oDate1);
        oParameterList.Add(oParameter);

        oParameter = new SqlParameter();
        oParameter.ParameterName = "strPage5Date1Formatting";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = m_oDate1Formatting.ToString();
        oParameterList.Add(oParameter);
      }
      catch (Exception)
      {
        return (false);
      }
      return (true);
    }
    /// <summary>
    /// Starts each string at "" and appends values one join at a time, so each output begins with a
    /// tab: if Encode returns "A" for Field1, the data string starts "\tA". On an exception both
    /// outputs are set to null and false is returned.
    /// </summary>
    public override Boolean FileExport(
      out String strPageData,
      out String strPageFormatting)
    {
      try
      {
        strPageData = "";
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
            Encode(m_strField1) });
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
        Encode(m_strField2) });
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
       Encode(m_strField3) });
        // An Object array lets the nullable date be joined directly; a null date becomes an empty
        // element.
        strPageData = String.Join('\t'.ToString(), new Object[] {
            strPageData,
      m_oDate1 });
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
        Encode(m_strInstructor1) });

        strPageFormatting = "";
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
            m_oField1Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
            m_oField2Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
            m_oField3Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
             m_oDate1Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
             m_oInstructor1Formatting.FileExport() });
        return (true);
      }
      catch
      {
        strPageData = null;
        strPageFormatting = null;
        return (false);
      }
    }
    /// <summary>
    /// The enumerator must already sit on this page's first element; each value is read from
    /// Current before advancing, so a success leaves it on the element after Instructor1.
    /// MoveNext's result is not checked, so a short line fails when Current throws, returning false
    /// with earlier fields already changed.
    /// </summary>
    public override Boolean FileImport(IEnumerator oLineElementEnumerator)
    {
      try
      {
        m_strField1 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField2 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField3 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        // The raw element goes to DateTimeParse without the string cast used elsewhere.
        m_oDate1 = DateTimeParse(oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strInstructor1 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        return (true);
      }
      catch
      {
        return (false);
      }
    }
    /// <summary>
    /// Reads the five formatting entries in FileExport's order with the same positioning rule as
    /// FileImport; each StringFormatting parses its own entry.
    /// </summary>
    public override Boolean FileImportFormatting(IEnumerator oLineElementEnumerator)
    {
      try
      {
        m_oField1Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField2Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oField3Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oDate1Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oInstructor1Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        return (true);
      }
      catch
      {
        return (false);
      }
    }
  }
}
