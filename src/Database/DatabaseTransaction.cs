using System;
using System.Data.SqlClient;

namespace IxtaVia.Database
{
    /// <summary>
    /// The stored-procedure command inside one transaction, ended by TransactionEnd.
    /// </summary>
    public class DatabaseTransaction : DatabaseCommand
    {
        public DatabaseTransaction(SqlConnection oConnection, SqlTransaction oTransaction) : base(oConnection, oTransaction)
        {
        }

        /// <summary>
        /// True commits the work, false rolls it back.
        /// </summary>
        public bool TransactionEnd(bool bCommit)
        {
            try
            {
                if (bCommit)
                    m_oTransaction.Commit();
                else
                    m_oTransaction.Rollback();
                m_oTransaction.Dispose();
                return true;
            }
            catch (Exception) { }
            return false;
        }
    }
}
