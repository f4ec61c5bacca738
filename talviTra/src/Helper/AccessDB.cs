/*
 * Adapts the DbHelper base to Access databases through OLE DB. Initialize builds an
 * OleDbConnection and a command from it, and GetDataAdapter supplies an OleDbDataAdapter. The
 * output and return parameter methods throw NotSupportedException.
 */
namespace Helper
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;

    public class AccessDB : DbHelper
    {
        public AccessDB()
        {
        }

        public AccessDB(string connectionString) : base(connectionString)
        {
        }

        public AccessDB(DbTransaction transaction) : base(transaction)
        {
        }

        /// <summary>
        /// All three output-parameter overloads and AddReturnParameter throw, so any such call
        /// fails at runtime rather than being silently ignored.
        /// </summary>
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

        public override void AddReturnParameter(string paramName)
        {
            throw new NotSupportedException("Access database is not support return parameter.");
        }

        protected override DbDataAdapter GetDataAdapter()
        {
            return new OleDbDataAdapter();
        }

        protected override void Initialize(string connectionString)
        {
            this.conn = new OleDbConnection(connectionString);
            // The command comes from the new connection, so it is already bound to it.
            this.cmd = this.conn.CreateCommand();
        }
    }
}
