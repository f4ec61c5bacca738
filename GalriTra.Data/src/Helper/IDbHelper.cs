/*
 * Contract for the database helpers, covering parameter handling, opening and closing the
 * connection, and running commands. These return readers, DataSets, DataTables, row counts or
 * scalars. It extends IDisposable, so a helper can sit in a using block to release its command and
 * connection.
 */
using System;
using System.Data;

namespace Helper
{
    public interface IDbHelper : IDisposable
    {
        IDbConnection Connection { get; }
        IDataParameterCollection Parameters { get; }

        void AddOutputParameter(string paramName);
        void AddOutputParameter(string paramName, DbType paramType, int size);
        void AddOutputParameter(string paramName, DbType paramType);
        void AddParameter(string paramName);
        /// <summary>
        /// The nullable DateTime overloads of DbHelper are not listed, so callers typed as
        /// IDbHelper reach the object overload for a DateTime? value, where null still becomes
        /// DBNull.
        /// </summary>
        void AddParameter(string paramName, DateTime paramValue);
        void AddParameter(string paramName, object paramValue);
        void AddParameter(string paramName, object paramValue, DbType dbType);
        void AddReturnParameter(string paramName);
        object GetParameterValue(string paramName);
        void SetParameterValue(string paramName, DateTime paramValue);
        void SetParameterValue(string paramName, object paramValue);

        void ClearParameter();
        void OpenConnection();
        void CloseConnection();

        IDataReader ExecuteDataReader(string commandText);
        IDataReader ExecuteDataReader(string commandText, bool isProcedure);

        DataSet ExecuteDataSet(string commandText);
        DataSet ExecuteDataSet(string commandText, bool isProcedure);

        DataTable ExecuteDataTable(string commandText);
        /// <summary>
        /// pageIndex counts from 0; DbHelper runs this overload's commandText as a stored procedure
        /// name.
        /// </summary>
        DataTable ExecuteDataTable(string commandText, int pageIndex, int pageSize);
        DataTable ExecuteDataTable(string commandText, bool isProcedure);
        DataTable ExecuteDataTable(string commandText, bool isProcedure, int pageIndex, int pageSize);

        int ExecuteNonQuery(string commandText);
        int ExecuteNonQuery(string commandText, bool isProcedure);
        /// <summary>
        /// closeConnection false keeps the connection open after success for the commands that
        /// follow.
        /// </summary>
        int ExecuteNonQuery(string commandText, bool isProcedure, bool closeConnection);
        object ExecuteScalar(string commandText);
        object ExecuteScalar(string commandText, bool isProcedure);
    }
}
