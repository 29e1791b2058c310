/*
 * Runs stored procedures and reports each outcome as a bool, keeping the details in fields. Every
 * call builds a fresh SqlCommand through CommandBuild, executes it, and passes it to
 * CommandRelease in a finally block. Reads fill a DataSet through a SqlDataAdapter. The three
 * write methods share WriteProcedureExecute, which also treats a non-zero return-value parameter
 * as failure. A later call replaces the stored error number, which reads and writes share, and the
 * message for its own kind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IxtaVia.Resources;

namespace IxtaVia.Database
{
    /// <summary>
    /// Runs the stored procedures on the connection it is given, inside the transaction when one
    /// is given. The caller's parameter objects are used as they are, so output and return values
    /// come back in them.
    /// </summary>
    public class DatabaseCommand : IDatabaseCommand
    {
        /// <summary>
        /// Protected so that DatabaseTransaction can commit or roll back the same transaction these
        /// commands were enlisted in.
        /// </summary>
        protected SqlConnection m_oConnection;
        protected SqlTransaction m_oTransaction;

        /// <summary>
        /// Reads and writes keep separate messages but share m_nErrorNumber. After a failed write
        /// and then a successful read, the number is 0 while the write message remains.
        /// </summary>
        private string m_strErrorMessageRead;
        private string m_strErrorMessageWrite;
        private int m_nErrorNumber;

        public DatabaseCommand(SqlConnection oConnection, SqlTransaction oTransaction = null)
        {
            m_oConnection = oConnection;
            m_oTransaction = oTransaction;
            m_strErrorMessageRead = "";
            m_strErrorMessageWrite = "";
            m_nErrorNumber = 0;
        }

        /// <summary>
        /// Fill adds the procedure's result sets as tables to the DataSet passed in, so an empty
        /// DataSet ends up with Tables[0] holding the first result set.
        /// </summary>
        public bool SelectProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList, ref DataSet oDataSet)
        {
            SqlCommand oCommand = null;
            try
            {
                oCommand = CommandBuild(strProcedureName, oParameterList);
                using (SqlDataAdapter oDataAdapter = new SqlDataAdapter(oCommand))
                {
                    oDataAdapter.Fill(oDataSet);
                }
                m_nErrorNumber = 0;
                m_strErrorMessageRead = "";
                return true;
            }
            catch (Exception oException)
            {
                // ErrorSet also stores the error number as a side effect.
                m_strErrorMessageRead = ErrorSet(oException);
            }
            finally
            {
                // Runs on success and on failure; oCommand is still null here when CommandBuild
                // itself threw.
                CommandRelease(oCommand);
            }
            return false;
        }

        public bool UpdateProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList)
        {
            return WriteProcedureExecute(strProcedureName, oParameterList);
        }

        public bool InsertProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList)
        {
            return WriteProcedureExecute(strProcedureName, oParameterList);
        }

        public bool DeleteProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList)
        {
            return WriteProcedureExecute(strProcedureName, oParameterList);
        }

        public string ErrorMessageReadGet()
        {
            return m_strErrorMessageRead;
        }

        public string ErrorMessageWriteGet()
        {
            return m_strErrorMessageWrite;
        }

        public int ErrorNumberGet()
        {
            return m_nErrorNumber;
        }

        /// <summary>
        /// A non-zero return value of the procedure counts as failure; its number is kept.
        /// </summary>
        private bool WriteProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList)
        {
            SqlCommand oCommand = null;
            try
            {
                oCommand = CommandBuild(strProcedureName, oParameterList);
                oCommand.ExecuteNonQuery();
                foreach (SqlParameter oParameter in oCommand.Parameters)
                {
                    // Only a ReturnValue parameter that the caller supplied is checked, so without
                    // one any completed run counts as success. Example: the procedure returns 3,
                    // so m_nErrorNumber becomes 3 and the call returns false. A DBNull or non-int
                    // value is ignored.
                    if (oParameter.Direction == ParameterDirection.ReturnValue && oParameter.Value is int nReturn && nReturn != 0)
                    {
                        m_nErrorNumber = nReturn;
                        m_strErrorMessageWrite = Message.IDS_ERROR_SQL;
                        return false;
                    }
                }
                m_nErrorNumber = 0;
                m_strErrorMessageWrite = "";
                return true;
            }
            catch (Exception oException)
            {
                m_strErrorMessageWrite = ErrorSet(oException);
            }
            finally
            {
                CommandRelease(oCommand);
            }
            return false;
        }

        private SqlCommand CommandBuild(string strProcedureName, List<SqlParameter> oParameterList)
        {
            SqlCommand oCommand = new SqlCommand(strProcedureName, m_oConnection, m_oTransaction);
            oCommand.CommandType = CommandType.StoredProcedure;
            // A null parameter list throws here, and the caller's catch turns that into false with
            // error number -1.
            foreach (SqlParameter oParameter in oParameterList)
            {
                // A null input is sent as NULL; SqlClient would leave it out otherwise.
                if (oParameter.Direction != ParameterDirection.ReturnValue && oParameter.Value == null)
                {
                    oParameter.Value = DBNull.Value;
                }
                // The caller's own SqlParameter object is added, not a copy, which is why
                // CommandRelease has to detach it again.
                oCommand.Parameters.Add(oParameter);
            }
            return oCommand;
        }

        /// <summary>
        /// Frees the caller's parameters, which belong to one command at a time.
        /// </summary>
        private void CommandRelease(SqlCommand oCommand)
        {
            try
            {
                if (oCommand != null)
                {
                    // Clearing detaches the parameters so the same list can be passed to a later
                    // call. SqlClient rejects a parameter that still belongs to another command's
                    // collection.
                    oCommand.Parameters.Clear();
                    oCommand.Dispose();
                }
            }
            catch (Exception) { }
        }

        private string ErrorSet(Exception oException)
        {
            SqlException oSqlException = oException as SqlException;
            // A SqlException with a non-zero Number keeps that number. A SqlException numbered 0,
            // or any other exception type, gives -1.
            m_nErrorNumber = (oSqlException != null && oSqlException.Number != 0) ? oSqlException.Number : -1;
            return string.Format(Message.IDS_ERROR_SQL_DETAILED, oException.Message, m_nErrorNumber);
        }
    }
}
