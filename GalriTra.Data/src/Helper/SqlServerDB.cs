/*
 * SQL Server backend for DbHelper, supplying a SqlConnection, its command and a SqlDataAdapter;
 * everything else, including output and return parameters, comes from the base class.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Helper
{
    public class SqlServerDB : DbHelper
    {
        public SqlServerDB() : base() { }
        public SqlServerDB(string connectionString) : base(connectionString) { }
        public SqlServerDB(DbTransaction transaction) : base(transaction) { }

        protected override void Initialize(string connectionString)
        {
            this.conn = new SqlConnection(connectionString);
            this.cmd = conn.CreateCommand();
        }

        protected override DbDataAdapter GetDataAdapter()
        {
            return new SqlDataAdapter();
        }
    }
}
