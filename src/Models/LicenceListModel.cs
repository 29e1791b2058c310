/*
 * Manages licences as a set. Select fills m_oLicenceList from one of two stored procedures and
 * Delete removes one licence. FileExport and FileImport move licences between the database and a
 * text file whose first line is a PRILALIN-Print:1 header and in which LicenceModel produces or
 * consumes each following line. DatabaseCommandSet must be called first, because each other public
 * method either calls m_oDatabaseCommand directly or hands it to LicenceModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using IxtaVia.Database;
using IxtaVia.Helpers;
using IxtaVia.Models.Licence;
using IxtaVia.Resources;

namespace IxtaVia.Models
{
  internal class LicenceListModel
  {
    public List<LicenceListItemModel> m_oLicenceList;
    /// <summary>
    /// Null makes Select return all licences; a value restricts the list to that licence type.
    /// </summary>
    public LicenceModel.eLicenceType? m_oLicenceType;

    private IDatabaseCommand m_oDatabaseCommand;


    public LicenceListModel()
    {
      // Init class variables
      m_oLicenceList = new List<LicenceListItemModel>();
      m_oLicenceType = null;
    }

    public void DatabaseCommandSet( IDatabaseCommand oDatabaseCommand )
    {
      // Assign database module to class
      m_oDatabaseCommand = oDatabaseCommand;
    }

    /// <summary>
    /// The file is overwritten and written as UTF-8 with the header first; licences whose
    /// LicenceExportToTXT returns false are skipped without notice, so the file can hold fewer
    /// lines than IDs given.
    /// </summary>
    public bool FileExport(string strFilePath, IEnumerable<int> oLicenceList)
    {
      // Init variable
      bool bResult = false;

      StreamWriter oFileStream = null;

      try
      {
        // Init file stream
        oFileStream = new StreamWriter(strFilePath, false, Encoding.UTF8);

        // Write file header
        oFileStream.WriteLine(string.Format("PRILALIN-Print:{0}", "1"));

        // Process licences to export
        string strTextLine = "";
        foreach (int nLicenceID in oLicenceList)
        {
          // Create licence model
          LicenceModel oLicenceModel = new LicenceModel(m_oDatabaseCommand, nLicenceID, true);

          // Read file data
          strTextLine = "";
          if (oLicenceModel.LicenceExportToTXT(out strTextLine))
          {
            // Write line
            oFileStream.WriteLine(strTextLine);
          }
        }

        bResult = true;
      }
      catch ( Exception e )
      {
        // Error handling
        bResult = false;
        // Failures are rethrown after the finally closes the file, so in practice the method
        // either returns true or throws.
        throw e;
      }
      finally
      {
        // Close file
        if (oFileStream != null) oFileStream.Close();
      }

      return bResult;
    }

    public bool FileImport(string strFilePath, ref int nLinesTotalCount, ref int nLinesImportedCount)
    {
      // Init variable
      bool bResult = false;

      // The ref counters are reset before anything can fail, so after an exception the caller sees
      // the counts reached up to that point.
      nLinesTotalCount = 0;
      nLinesImportedCount = 0;

      StreamReader oFileStream = null;

      try
      {
        // Read encoding from text file
        Encoding oEncoding = FileTXT.EncodingGet(strFilePath);

        // Init stream
        oFileStream = new StreamReader(strFilePath, oEncoding);

        // Read header line
        string strTextLine = oFileStream.ReadLine();

        // An empty file or a blank first line skips the import and returns false without throwing,
        // unlike a wrong header, which throws.
        if (!string.IsNullOrWhiteSpace(strTextLine))
        {
          // Contains is a substring test, so other text around the marker on the header line is
          // accepted.
          if (strTextLine.Contains(string.Format("PRILALIN-Print:{0}", "1")))
          {
            while (!oFileStream.EndOfStream)
            {
              // Read license data from file and save it to the database
              strTextLine = oFileStream.ReadLine();

              // Every line after the header counts toward the total, blank ones included; for
              // example, three lines of which one fails to parse give a total of 3 and an imported
              // count of 2.
              nLinesTotalCount++;

              // Create license model
              LicenceModel oLicenceModel = new LicenceModel(m_oDatabaseCommand);

              // A line counts as imported only when it parses and InsertUpdate returns 0; a false
              // or non-zero result on one line does not stop the following lines.
              if (oLicenceModel.LicenceImportFromTXT(strTextLine))
              {
                // Insert license data into database
                if (oLicenceModel.InsertUpdate() == 0)
                  nLinesImportedCount++;
              }
            }

            bResult = true;
          }
          else
          {
            bResult = false;
            throw new Exception(Message.IDS_ERROR_IMPORT_FILE_WRONG_HEADER);
          }
        }
      }
      catch (Exception e)
      {
        bResult = false;
        throw e;
      }
      finally
      {
        // Close file
        if (oFileStream != null) oFileStream.Close();
      }

      return bResult;
    }

    public bool Select()
    {
      bool bResult = false;

      try
      {
        // Create stored procedures parameters and result object
        List<SqlParameter> oParameterList = new List<SqlParameter>();
        DataSet oResult = new DataSet();

        // Select licences
        if(!m_oLicenceType.HasValue)
          bResult = m_oDatabaseCommand.SelectProcedureExecute("sp_LicenceListAllSelect", oParameterList, ref oResult);
        else
        {
          // Filtered by Licence Type
          SqlParameter oParameter = new SqlParameter();

          oParameter.ParameterName = "nType";
          oParameter.Direction = ParameterDirection.Input;
          oParameter.Value = m_oLicenceType;

          oParameterList.Add(oParameter);

          // Rows are only read when the procedure reports success; otherwise m_oLicenceList keeps
          // its previous contents.
          bResult = m_oDatabaseCommand.SelectProcedureExecute("sp_LicenceListSelect", oParameterList, ref oResult);
        }

        // Read query results (data table)
        if (bResult) bResult = DataRead(oResult);
      }
      catch (Exception)
      {
        bResult = false;
      }

      return bResult;
    }

    public bool Delete(int nLicence_id)
    {
      // Init variable
      bool bResult = false;

      try
      {
        // Create stored procedures parameters and result object
        List<SqlParameter> oParameterList = new List<SqlParameter>();

        // Create query parameter
        SqlParameter oParameter = new SqlParameter();

        // Key
        oParameter.ParameterName = "nLicence_id";
        oParameter.Direction = ParameterDirection.Input;
        oParameter.Value = nLicence_id;

        oParameterList.Add(oParameter);

        bResult = m_oDatabaseCommand.DeleteProcedureExecute("sp_LicenceDelete", oParameterList);
      }
      catch (Exception)
      {
        bResult = false;
      }

      return bResult;
    }

    private bool DataRead(DataSet oResult)
    {
      bool bResult = false;

      // The list is cleared before rows are read, so a failure on a later row leaves only the
      // earlier rows in it and returns false.
      try
      {
        // Clear list of licences
        m_oLicenceList.Clear();

        // Process returned records
        foreach (DataRow oRow in oResult.Tables[0].Rows)
        {
          // Create new list item
          LicenceListItemModel oListItem = new LicenceListItemModel();

          // Read data from query result
          oListItem.m_nLicence_id = oRow.Field<int>("licence_id");

          // A database null arrives as a null string, which StringSanitize turns into an empty
          // string.
          oListItem.m_strRegistrationNumber = StringSanitize(oRow.Field<string>("RegistrationNumber"));
          oListItem.m_strIdentifier = StringSanitize(oRow.Field<string>("Identifier"));
          oListItem.m_strNameFirst = StringSanitize(oRow.Field<string>("NameFirst"));          
          oListItem.m_strName = StringSanitize(oRow.Field<string>("Name"));
          // The integer is cast to the enum without a range check, so an unknown number gives an
          // unnamed enum value rather than an error.
          oListItem.m_oLicenceType = (LicenceModel.eLicenceType)oRow.Field<int>("Type");
          oListItem.m_oDateQualification = oRow.Field<DateTime?>("DateQualification");

          // Add item to list
          m_oLicenceList.Add(oListItem);
        }

        bResult = true;
      }
      catch (Exception)
      {
        bResult = false;
      }

      return bResult;

    }

    private string StringSanitize(string strInput)
    {
      string strResult = "";

      try
      {
        // Trimming comes first and then tabs and line feeds become spaces, so " a\tb\n" gives "a
        // b"; carriage returns inside the text are kept, and a null input throws inside the try
        // and yields an empty string.
        strResult = strInput.Trim();
        strResult = strResult.Replace('\t', ' ');
        strResult = strResult.Replace('\n', ' ');
      }
      catch (Exception)
      {
        // Do nothing
      }

      return strResult;
    }
  }
}
