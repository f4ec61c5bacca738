/*
 * Access backend for DbHelper: it supplies an OleDb connection, its command and an OleDb data
 * adapter, so all query, paging and connection handling comes from the base class. Output and
 * return parameters are refused with NotSupportedException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace Helper
{
    public class AccessDB : DbHelper
    {
        /// <summary>
        /// Uses the static DbHelper.ConnectionString, which must be set before construction.
        /// </summary>
        public AccessDB() : base()
        {
        }

        public AccessDB(string connectionString)
            : base(connectionString)
        {
        }

        public AccessDB(DbTransaction transaction) : base(transaction)
        {
        }

        /// <summary>
        /// Called from the base constructor, so conn and cmd exist before any other member runs.
        /// </summary>
        protected override void Initialize(string connectionString)
        {
            conn = new OleDbConnection(connectionString);
            cmd = conn.CreateCommand();
        }

        protected override DbDataAdapter GetDataAdapter()
        {
            return new OleDbDataAdapter();
        }

        /// <summary>
        /// Throws on every call, so the interface's return and output parameter members cannot be
        /// used with this backend.
        /// </summary>
        public override void AddReturnParameter(string paramName)
        {
            throw new NotSupportedException("Access database is not support return parameter.");
        }

        public override void AddOutputParameter(string paramName)
        {
            throw new NotSupportedException("Access database is not support output parameter.");
        }

        public override void AddOutputParameter(string paramName, DbType paramType)
        {
            throw new NotSupportedException("Access database is not support output parameter.");
        }

        public override void AddOutputParameter(string paramName, DbType paramType, int size)
        {
            throw new NotSupportedException("Access database is not support output parameter.");
        }
    }
}
