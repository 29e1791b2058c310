/*
 * Declares stored-procedure select, update, insert and delete calls with SQL parameter lists, each
 * reporting success as a bool, plus getters for the last read or write error.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace IxtaVia.Database
{
    #region IDatabase Interface

    // An Interface for db-procedures is created, to allow mocking.
    public interface IDatabaseCommand
    {
        /// <summary>
        /// The result set comes back through the ref DataSet; the bool reports success.
        /// </summary>
        bool SelectProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList, ref DataSet oDataSet);
        bool UpdateProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList);
        bool InsertProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList);
        bool DeleteProcedureExecute(string strProcedureName, List<SqlParameter> oParameterList);

        /// <summary>
        /// Read and write errors have separate messages, with one shared error number.
        /// </summary>
        string ErrorMessageReadGet();
        string ErrorMessageWriteGet();
        int ErrorNumberGet();
    }
    #endregion
}
