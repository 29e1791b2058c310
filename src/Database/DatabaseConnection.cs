/*
 * Manages the program's one SqlConnection. The database file path is loaded from or saved to the
 * current user's registry, DatabaseConnect attaches that file on LocalDB, and commands are handed
 * out on the open connection, plain or inside a new transaction. The version read through
 * sp_VersionSelect is compared with c_nDatabaseVersion, and an older database is upgraded by
 * running the embedded schema script on the live connection. DatabaseCopy builds a new file from
 * the same script over a separate master connection. The expected order is path, connect, version
 * check or update, then commands; most methods catch exceptions and answer false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using IxtaVia.Helpers;
using IxtaVia.Resources;

namespace IxtaVia.Database
{
    /// <summary>
    /// The program's connection to its database file, opened with SQL Server Express LocalDB. The
    /// file's path is kept in the registry.
    /// </summary>
    public class DatabaseConnection
    {
        /// <summary>
        /// Passed to RegistryHelper as the key path. The database path is read from its Settings
        /// subkey, searched for the current user only.
        /// </summary>
        private const string REGISTRY_KEY = "\\Nortetor-Verlag\\PRILALIN-Print\\1.0";
        private const string REGISTRY_SUBKEY_SETTINGS = "\\Settings";
        private const string REGISTRY_VALUE_DATABASE_PATH = "DatabasePath";
        private const string c_strServer = @"(LocalDB)\MSSQLLocalDB";
        private const string c_strDatabaseFolder = "Nortetor-Verlag\\PRILALIN-Print";
        private const string c_strDatabaseFileName = "PRILALIN-Print";
        private const string c_strSchemaResource = "IxtaVia.Database.Schema.sql";
        /// <summary>
        /// DatabaseVersionCheck requires exactly this value, and any lower stored value counts as
        /// upgradable.
        /// </summary>
        public const int c_nDatabaseVersion = 200;

        private string m_strDatabasePath;
        /// <summary>
        /// Null while not connected; DatabaseConnect replaces it, and DatabaseDisconnect disposes
        /// and clears it.
        /// </summary>
        private SqlConnection m_oConnection;

        public DatabaseConnection()
        {
            m_strDatabasePath = "";
            m_oConnection = null;
        }

        public string DatabasePathGet()
        {
            return m_strDatabasePath;
        }

        public void DatabasePathSet(string strDatabasePath)
        {
            m_strDatabasePath = strDatabasePath;
        }

        /// <summary>
        /// True when a path is stored.
        /// </summary>
        public bool DatabasePathLoad()
        {
            try
            {
                RegistryHelper oRegistryHelper = new RegistryHelper(REGISTRY_KEY);
                string strDatabasePath = oRegistryHelper.RegistryValueStringGet(REGISTRY_VALUE_DATABASE_PATH, "", RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                // An empty or whitespace value, like any exception, leaves m_strDatabasePath
                // unchanged and returns false.
                if (!string.IsNullOrWhiteSpace(strDatabasePath))
                {
                    m_strDatabasePath = strDatabasePath;
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        public bool DatabasePathSave()
        {
            try
            {
                RegistryHelper oRegistryHelper = new RegistryHelper(REGISTRY_KEY);
                // A null path is saved as an empty string, which DatabasePathLoad then treats as
                // no path stored.
                return oRegistryHelper.RegistryValueSet(REGISTRY_VALUE_DATABASE_PATH, m_strDatabasePath ?? "", RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
            }
            catch (Exception) { }
            return false;
        }

        public bool DatabaseFileExistsCheck()
        {
            try
            {
                // Only the data file is checked. File.Exists answers false for a null or empty
                // path instead of throwing.
                return File.Exists(m_strDatabasePath);
            }
            catch (Exception) { }
            return false;
        }

        public (bool, string) DatabaseConnect()
        {
            try
            {
                // Any earlier connection is disposed first, so calling this again reconnects
                // instead of leaving a second connection open.
                DatabaseDisconnect();
                SqlConnectionStringBuilder oBuilder = new SqlConnectionStringBuilder();
                oBuilder.DataSource = c_strServer;
                oBuilder.AttachDBFilename = m_strDatabasePath;
                oBuilder.IntegratedSecurity = true;
                m_oConnection = new SqlConnection(oBuilder.ConnectionString);
                m_oConnection.Open();
                return (true, "");
            }
            catch (Exception oException)
            {
                // After a failed Open the field is cleared, so ConnectionCheck reports false.
                DatabaseDisconnect();
                return (false, string.Format(Message.IDS_ERROR_DATABASE_CONNECTION, oException.Message));
            }
        }

        public void DatabaseDisconnect()
        {
            try
            {
                if (m_oConnection != null)
                {
                    m_oConnection.Dispose();
                }
            }
            catch (Exception) { }
            m_oConnection = null;
        }

        public bool ConnectionCheck()
        {
            return m_oConnection != null && m_oConnection.State == ConnectionState.Open;
        }

        /// <summary>
        /// Never null: without a connection the command's calls fail.
        /// </summary>
        public IDatabaseCommand CommandGet()
        {
            // Each call yields a new command with its own error fields and no transaction.
            return new DatabaseCommand(m_oConnection);
        }

        /// <summary>
        /// A command inside a new transaction, or null when not connected.
        /// </summary>
        public DatabaseTransaction CommandCreate()
        {
            try
            {
                if (ConnectionCheck())
                {
                    // The transaction stays open until the caller ends it with TransactionEnd on
                    // the returned object.
                    return new DatabaseTransaction(m_oConnection, m_oConnection.BeginTransaction());
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// nVersion receives the version stored in the database; true only for the current one.
        /// </summary>
        public bool DatabaseVersionCheck(ref int nVersion)
        {
            // When the version cannot be read, nVersion keeps the caller's value, and comparing
            // null with c_nDatabaseVersion gives false.
            int? oVersion = DatabaseVersionGet();
            if (oVersion.HasValue)
            {
                nVersion = oVersion.Value;
            }
            return oVersion == c_nDatabaseVersion;
        }

        /// <summary>
        /// An earlier version, which the schema script brings to the current one.
        /// </summary>
        public bool DatabaseVersionCheckPreviousSupported()
        {
            int? oVersion = DatabaseVersionGet();
            // Example with the value 200: a stored 150 gives true, while a stored 200, a higher
            // value or an unreadable version gives false.
            return oVersion.HasValue && oVersion.Value < c_nDatabaseVersion;
        }

        public bool DatabaseVersionUpdate()
        {
            try
            {
                if (ConnectionCheck())
                {
                    // The script runs on the open connection outside any transaction. When a batch
                    // fails, the method returns false and batches already run are not undone here.
                    SchemaRun(m_oConnection);
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Creates a new, detached database file from the schema script in the user's documents,
        /// under a file name not yet taken. The current path and connection stay as they are.
        /// </summary>
        public bool DatabaseCopy(out string strDatabasePath)
        {
            strDatabasePath = null;
            try
            {
                string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), c_strDatabaseFolder);
                Directory.CreateDirectory(strFolder);
                string strPath = Path.Combine(strFolder, c_strDatabaseFileName + ".mdf");
                // Tries the base name, then the base name followed by " 2", " 3" and so on. It
                // stops at the first name where neither the .mdf nor the .ldf with that stem
                // exists, so no existing file is overwritten.
                for (int nNumber = 2; File.Exists(strPath) || File.Exists(Path.ChangeExtension(strPath, ".ldf")); nNumber++)
                {
                    strPath = Path.Combine(strFolder, c_strDatabaseFileName + " " + nNumber + ".mdf");
                }
                // The "N" format gives 32 hex digits without hyphens, so each call gets a unique
                // database name with no quote to escape inside NAME = N'...'.
                string strName = "IxtaVia_" + Guid.NewGuid().ToString("N");

                SqlConnectionStringBuilder oBuilder = new SqlConnectionStringBuilder();
                oBuilder.DataSource = c_strServer;
                oBuilder.InitialCatalog = "master";
                oBuilder.IntegratedSecurity = true;
                oBuilder.Pooling = false;
                using (SqlConnection oConnection = new SqlConnection(oBuilder.ConnectionString))
                {
                    oConnection.Open();
                    // CREATE DATABASE cannot take its name or file paths as parameters, so the
                    // statement is assembled in T-SQL. QUOTENAME brackets the name, and REPLACE
                    // doubles the single quotes in the paths so they fit inside N'...' literals.
                    using (SqlCommand oCommand = new SqlCommand(
                        "DECLARE @strSql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@strName)"
                        + " + N' ON (NAME = N''' + @strName + N''', FILENAME = N''' + REPLACE(@strPath, N'''', N'''''') + N''')'"
                        + " + N' LOG ON (NAME = N''' + @strName + N'_log'', FILENAME = N''' + REPLACE(@strLogPath, N'''', N'''''') + N''')';"
                        + " EXEC (@strSql);", oConnection))
                    {
                        oCommand.Parameters.AddWithValue("@strName", strName);
                        oCommand.Parameters.AddWithValue("@strPath", strPath);
                        oCommand.Parameters.AddWithValue("@strLogPath", Path.ChangeExtension(strPath, ".ldf"));
                        oCommand.ExecuteNonQuery();
                    }
                    // Switches into the new database so the schema script creates its objects
                    // there and not in master.
                    oConnection.ChangeDatabase(strName);
                    SchemaRun(oConnection);
                    // The connection leaves the new database first, because sp_detach_db fails
                    // while a connection is using it.
                    oConnection.ChangeDatabase("master");
                    using (SqlCommand oCommand = new SqlCommand("sp_detach_db", oConnection))
                    {
                        oCommand.CommandType = CommandType.StoredProcedure;
                        oCommand.Parameters.AddWithValue("@dbname", strName);
                        oCommand.ExecuteNonQuery();
                    }
                }
                // Set only after creation, schema and detach have all succeeded; on failure the
                // out value stays null.
                strDatabasePath = strPath;
                return true;
            }
            catch (Exception) { }
            return false;
        }

        private int? DatabaseVersionGet()
        {
            try
            {
                DataSet oResult = new DataSet();
                if (ConnectionCheck() && CommandGet().SelectProcedureExecute("sp_VersionSelect", new List<SqlParameter>(), ref oResult))
                {
                    // Reads the Version column from the first row of the first result set. A
                    // DBNull gives null, and an empty result throws, is caught below and also
                    // gives null.
                    return oResult.Tables[0].Rows[0].Field<int?>("Version");
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Runs the schema script, batch by batch as its GO lines divide it.
        /// </summary>
        private static void SchemaRun(SqlConnection oConnection)
        {
            string strScript;
            // If no resource has this name, GetManifestResourceStream returns null, the
            // StreamReader constructor throws, and the exception reaches the caller.
            using (StreamReader oReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(c_strSchemaResource)))
            {
                strScript = oReader.ReadToEnd();
            }
            // A separator is a whole line holding only GO, in any letter case, with optional
            // whitespace around it. Example: text with a CREATE statement, a GO line and another
            // CREATE statement yields two batches, while "GO 5" or a GO inside a line is not
            // split.
            foreach (string strBatch in Regex.Split(strScript, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                // Splitting leaves empty pieces before a leading GO line or after a trailing one;
                // these are skipped instead of being sent.
                if (string.IsNullOrWhiteSpace(strBatch))
                    continue;
                using (SqlCommand oCommand = new SqlCommand(strBatch, oConnection))
                {
                    oCommand.ExecuteNonQuery();
                }
            }
        }
    }
}
