/*
 * Holds a page's values (four text fields, two crossout flags, two instructor entries and an
 * optional date, each text value paired with a StringFormatting) and moves them between a database
 * row, SQL parameter lists and tab-separated export lines. DataRead fills the fields from the
 * first row of a query result, and ParameterAdd turns them back into input parameters, so column
 * and parameter names must stay in step with the database side. FileExport produces two tab-joined
 * strings, one of values and one of formatting, which FileImport and FileImportFormatting read
 * back from an enumerator in the same order. Each method catches its own exceptions and reports
 * failure as false.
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
  /// Overrides the CPageModelBase read, parameter, export and import hooks; each text value's
  /// StringFormatting travels separately from the value in every one of these paths.
  /// </summary>
  class Page4FA20Model : CPageModelBase
  {
    /// <summary>
    /// Each string field has a StringFormatting partner with its own database column, parameter and
    /// export slot; the constructor creates every formatting object, and the other methods fill
    /// those objects in place rather than replacing them.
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
    /// Crossout flags are plain booleans with no formatting partner, so they appear in the value
    /// export but are skipped in the formatting export.
    /// </summary>
    public bool m_bCrossout1;
    public bool m_bCrossout2;
    public string m_strInstructor1;
    public StringFormatting m_oInstructor1Formatting;
    public string m_strInstructor2;
    public StringFormatting m_oInstructor2Formatting;
    /// <summary>
    /// Null means no date: DataRead yields null for a database null, and FileExport writes it as an
    /// empty element.
    /// </summary>
    public Nullable<DateTime> m_oDate1;
    public StringFormatting m_oDate1Formatting;

    /// <summary>
    /// Sets strings to empty and creates each StringFormatting, so the FromString and FileImport
    /// calls in the other methods always have an object to fill.
    /// </summary>
    public Page4FA20Model()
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
      m_strInstructor1 = "";
      m_oInstructor1Formatting = new StringFormatting();
      m_strInstructor2 = "";
      m_oInstructor2Formatting = new StringFormatting();
      m_oDate1 = null;
      m_oDate1Formatting = new StringFormatting();
    }

    /// <summary>
    /// Reads only row 0 of table 0; an empty result or missing column throws and returns false.
    /// Fields are assigned one by one, so a failure part-way leaves earlier fields updated and
    /// later ones unchanged.
    /// </summary>
    public override Boolean DataRead(DataSet oResult)
    {
      try
      {
        // Field<String> yields null for a database null, so these strings can become null even
        // though the constructor starts them as "".
        m_strField1 = oResult.Tables[0].Rows[0].Field<String>("Page4Field1");
        m_oField1Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Field1Formatting"));
        m_strField2 = oResult.Tables[0].Rows[0].Field<String>("Page4Field2");
        m_oField2Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Field2Formatting"));
        m_strField3 = oResult.Tables[0].Rows[0].Field<String>("Page4Field3");
        m_oField3Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Field3Formatting"));
        m_strField4 = oResult.Tables[0].Rows[0].Field<String>("Page4Field4");
        m_oField4Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Field4Formatting"));
        // Unlike the string and nullable date reads, Field<Boolean> throws on a database null,
        // which ends the read with false and leaves the fields from this one onward at their old
        // values.
        m_bCrossout1 = oResult.Tables[0].Rows[0].Field<Boolean>("Page4Crossout1");
        m_bCrossout2 = oResult.Tables[0].Rows[0].Field<Boolean>("Page4Crossout2");
        m_strInstructor1 = oResult.Tables[0].Rows[0].Field<String>("Page4Instructor1");
        m_oInstructor1Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Instructor1Formatting"));
        m_strInstructor2 = oResult.Tables[0].Rows[0].Field<String>("Page4Instructor2");
        m_oInstructor2Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Instructor2Formatting"));
        m_oDate1 = oResult.Tables[0].Rows[0].Field<Nullable<DateTime>>("Page4Date1");
        m_oDate1Formatting.FromString(oResult.Tables[0].Rows[0].Field<String>("Page4Date1Formatting"));
        return (true);
      }
      catch (Exception)
      {
        return (false);
      }
    }
    /// <summary>
    /// Appends sixteen input parameters, one per value and one per formatting, in the same order as
    /// DataRead's columns, with names prefixed by type (str, b, date). The list is not cleared: on
    /// an exception the method returns false, but parameters already added stay in the caller's
    /// list.
    /// </summary>
    public override Boolean ParameterAdd(List<SqlParameter> oParameterList)
    {
      try
      {
        SqlParameter oParameter = new SqlParameter();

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
        // The nullable date goes through the base class's DateTimeDatabase rather than being
        // assigned directly like the other values.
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
        return (false);
      }
      return (true);
    }
    /// <summary>
    /// Builds each string by repeatedly joining the accumulated text with the next value using a
    /// tab, starting from "", so every element, including the first, is preceded by a tab: if
    /// Encode returns "A" for Field1 and "B" for Field2, the data string begins "\tA\tB". On
    /// failure both outputs are set to null and false is returned.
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
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
        Encode(m_strField4) });
        // Joining an Object array writes the booleans with Boolean.ToString, "True" or "False",
        // which FileImport reads back with Convert.ToBoolean.
        strPageData = String.Join('\t'.ToString(), new Object[] {
            strPageData,
        m_bCrossout1,
        m_bCrossout2 });
        // The date is written after the crossout flags and before the instructors, an order that
        // differs from the database order and that FileImport relies on; a null date joins as an
        // empty element.
        strPageData = String.Join('\t'.ToString(), new Object[] {
            strPageData,
      m_oDate1 });
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
        Encode(m_strInstructor1) });
        strPageData = String.Join('\t'.ToString(), new String[] {
            strPageData,
        Encode(m_strInstructor2) });

        // Formatting entries follow the value order minus the two crossout flags, seven entries in
        // all; FileImportFormatting reads them back in this order.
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
             m_oField4Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
             m_oDate1Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
             m_oInstructor1Formatting.FileExport() });
        strPageFormatting = String.Join('\t'.ToString(), new String[] {
            strPageFormatting,
             m_oInstructor2Formatting.FileExport() });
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
    /// Expects the enumerator already positioned on this page's first element: each step reads
    /// Current and then advances, so on success the enumerator rests on the element after
    /// Instructor2, ready for whatever reads next. MoveNext's result is ignored; running past the
    /// end makes Current throw for standard enumerators, which is caught and returns false, leaving
    /// the fields read so far updated.
    /// </summary>
    public override Boolean FileImport(IEnumerator oLineElementEnumerator)
    {
      try
      {
        // Each element must be a string or null, as the cast throws on any other type.
        m_strField1 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField2 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField3 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strField4 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        // Expects the true/false text FileExport writes; text other than true or false, in any
        // letter case, makes Convert.ToBoolean throw and the import fail.
        m_bCrossout1 = Convert.ToBoolean((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_bCrossout2 = Convert.ToBoolean((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        // Passed without a cast, unlike the other elements, so DateTimeParse receives the raw
        // element.
        m_oDate1 = DateTimeParse(oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strInstructor1 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_strInstructor2 = Decode((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        return (true);
      }
      catch
      {
        return (false);
      }
    }
    /// <summary>
    /// Same enumerator contract as FileImport, over the seven formatting entries in FileExport's
    /// order; each StringFormatting parses its own entry.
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
        m_oField4Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oDate1Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oInstructor1Formatting.FileImport((String)oLineElementEnumerator.Current);
        oLineElementEnumerator.MoveNext();
        m_oInstructor2Formatting.FileImport((String)oLineElementEnumerator.Current);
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
