/*
 * Shared base for database helpers: one connection and one reusable command per instance, wrapped
 * in calls that add parameters and run SQL or stored procedures. These calls return readers,
 * scalars, row counts, DataSets or DataTables. Subclasses only create the provider's connection,
 * command and data adapter through the two abstract methods. A helper built from a connection
 * string opens the connection for each Execute call and closes it afterwards. A helper built from
 * a transaction leaves the caller's connection open. Parameters stay on the command between calls
 * until ClearParameter removes them.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Windows.Forms;

namespace Helper
{
    public abstract class DbHelper : IDbHelper
    {
        /// <summary>
        /// Static, so one value is shared by every helper of every subclass; only the parameterless
        /// constructors read it.
        /// </summary>
        protected static string connectionString;
        protected DbConnection conn;
        protected DbCommand cmd;
        /// <summary>
        /// True only for helpers built from a transaction; then no Execute method closes the
        /// connection and Dispose leaves it alone.
        /// </summary>
        protected bool transactionSupport;

        /// <summary>
        /// Must set conn and cmd; it runs from the base constructor, before the subclass
        /// constructor body.
        /// </summary>
        protected abstract void Initialize(string connectionString);

        protected abstract DbDataAdapter GetDataAdapter();

        /// <summary>
        /// Initializes a new instance of the Helper.cs class.
        /// </summary>
        protected DbHelper()
        {
            // Reads the static connection string at construction, so later changes to it do not
            // affect this instance.
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the Helper.cs class.
        /// </summary>
        protected DbHelper(string connectionString)
        {
            this.Initialize(connectionString);
        }

        protected DbHelper(DbTransaction transaction)
        {
            // This path is shared by every subclass: the helper takes the transaction's own
            // connection and a command bound to that transaction.
            this.Initialize(transaction);
        }

        protected void Initialize()
        {
            this.Initialize(DbHelper.ConnectionString);
        }

        protected void Initialize(DbTransaction transaction)
        {
            if (transaction == null)
            {
                // The constructor throws here, so this path never returns a helper without a
                // connection.
                throw new ArgumentNullException("transaction", "Parameter can not null");
            }

            this.transactionSupport = true;
            this.conn = transaction.Connection;
            this.cmd = conn.CreateCommand();
            this.cmd.Transaction = transaction;
        }

        /// <summary>
        /// Gets the connection string
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return DbHelper.connectionString;
            }
            set { DbHelper.connectionString = value; }
        }

        /// <summary>
        /// Opens database connection; a failure is shown and then thrown to the caller
        /// </summary>
        public void OpenConnection()
        {
            // Only a Closed connection is opened; an open one is reused, which lets
            // ExecuteNonQuery with closeConnection false run several commands on one connection.
            if (conn.State == ConnectionState.Closed)
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // The bare throw keeps the original exception and stack trace for the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Closes database connection
        /// </summary>
        public void CloseConnection()
        {
            // Checks the state first, so a second call, as the catch and finally blocks below
            // make, does nothing.
            if (conn.State != ConnectionState.Closed)
            {
                this.conn.Close();
            }
        }

        /// <summary>
        /// Add a parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        public virtual void AddParameter(string paramName)
        {
            // Adds a parameter with no value or type; a value can be given later with
            // SetParameterValue.
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = paramName;
            cmd.Parameters.Add(param);
        }

        public virtual void AddParameter(string paramName, DateTime paramValue)
        {
            // DateTime.MinValue and MaxValue stand for no date and are stored as NULL, so an unset
            // DateTime becomes DBNull.
            if ((paramValue == DateTime.MinValue) || (paramValue == DateTime.MaxValue))
            {
                this.AddParameter(paramName, DBNull.Value, DbType.DateTime);
            }
            else
            {
                this.AddParameter(paramName, paramValue, DbType.DateTime);
            }
        }

        public virtual void AddParameter(string paramName, DateTime? paramValue)
        {
            // A non-null value is boxed as a plain DateTime, so the parameter receives the date
            // itself.
            if (paramValue != null)
            {
                this.AddParameter(paramName, paramValue, DbType.DateTime);
            }
            else
            {
                this.AddParameter(paramName, DBNull.Value, DbType.DateTime);
            }
        }

        /// <summary>
        /// Add a parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        /// <param name="paramValue">Value of the parameter</param>
        public virtual void AddParameter(string paramName, object paramValue)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.Direction = ParameterDirection.Input;
            param.ParameterName = paramName;

            // null and DBNull both become DBNull; no DbType is set, so the provider infers it from
            // the value.
            if (paramValue == null || paramValue == DBNull.Value)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = paramValue;
            }

            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Add a parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        /// <param name="dbType">Parameter type</param>
        public virtual void AddParameter(string paramName, object paramValue, DbType dbType)
        {
            // Unlike the overload above, the value is stored as given, null included, with the
            // caller's DbType.
            IDbDataParameter param = cmd.CreateParameter();
            param.Direction = ParameterDirection.Input;
            param.ParameterName = paramName;
            param.DbType = dbType;
            param.Value = paramValue;

            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Add a return parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        public virtual void AddReturnParameter(string paramName)
        {
            // A ReturnValue parameter receives a stored procedure's return code after execution;
            // read it with GetParameterValue.
            IDbDataParameter param = cmd.CreateParameter();
            param.Direction = ParameterDirection.ReturnValue;
            param.ParameterName = paramName;
            param.DbType = DbType.Object;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Add a output parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        public virtual void AddOutputParameter(string paramName)
        {
            // Defaults to a string output of size 100.
            this.AddOutputParameter(paramName, DbType.String, 100);
        }

        /// <summary>
        /// Add a output parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        /// <param name="paramType">Parameter type</param>
        public virtual void AddOutputParameter(string paramName, DbType paramType)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.Direction = ParameterDirection.Output;
            param.ParameterName = paramName;
            param.DbType = paramType;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Add a output parameter to the Command object
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        /// <param name="paramType">Parameter type</param>
        /// <param name="size">Size of the parameter</param>
        public virtual void AddOutputParameter(string paramName, DbType paramType, int size)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.Direction = ParameterDirection.Output;
            param.ParameterName = paramName;
            param.DbType = paramType;
            // A size of zero or less leaves the provider's default size.
            if (size > 0) { param.Size = size; }
            cmd.Parameters.Add(param);
        }

        public virtual void SetParameterValue(string paramName, DateTime paramValue)
        {
            // The parameter must already have been added; the DateTime sentinels become NULL as in
            // AddParameter.
            IDataParameter param = cmd.Parameters[paramName];
            if ((paramValue == DateTime.MinValue) || (paramValue == DateTime.MaxValue))
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = paramValue;
            }
        }

        public virtual void SetParameterValue(string paramName, DateTime? paramValue)
        {
            IDataParameter param = cmd.Parameters[paramName];
            if (paramValue != null)
            {
                param.Value = paramValue.Value;
            }
            else
            {
                param.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Sets the parameter's to the specified value.
        /// This is useful when you need to set different parameter values on the same command.
        /// </summary>
        /// <param name="paramName">Name of the parameter</param>
        /// <param name="paramValue">Value of the parameter</param>
        public virtual void SetParameterValue(string paramName, object paramValue)
        {
            IDataParameter param = cmd.Parameters[paramName];
            // Only null is mapped to DBNull; any other value is stored as given.
            if (paramValue == null)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = paramValue;
            }
        }

        /// <summary>
        /// Clear the parameters
        /// </summary>
        public void ClearParameter()
        {
            // Because the same command serves every call, parameters from an earlier query stay
            // until this is called.
            cmd.Parameters.Clear();
        }

        /// <summary>
        /// Gets value of the parameter
        /// </summary>
        public object GetParameterValue(string paramName)
        {
            // Returns null for an unknown name instead of throwing; output and return values are
            // filled only after the command has run.
            if (cmd.Parameters.Contains(paramName))
            {
                return cmd.Parameters[paramName].Value;
            }
            else
            {
                return null;
            }
        }

        #region ExecuteReader Methods
        public IDataReader ExecuteDataReader(string commandText)
        {
            return this.ExecuteDataReader(commandText, false);
        }

        public IDataReader ExecuteDataReader(string commandText, bool isProcedure)
        {
            // Command type and text are overwritten on the shared command, so each Execute call
            // replaces the previous statement but keeps its parameters.
            this.cmd.CommandType = isProcedure ? CommandType.StoredProcedure : CommandType.Text;
            this.cmd.CommandText = commandText;
            try
            {
                this.OpenConnection();
                if (this.transactionSupport)
                {
                    return this.cmd.ExecuteReader();
                }
                else
                {
                    // Without a transaction the connection stays open while the reader is in use
                    // and closes when the caller closes the reader, so the reader must be closed.
                    return this.cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
            }
            catch (Exception ex)
            {
                // The connection is closed here only on failure; on success the open connection
                // belongs to the reader.
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
                throw ex;
            }
        }
        #endregion

        #region ExecuteScalar Methods
        public object ExecuteScalar(string commandText)
        {
            return this.ExecuteScalar(commandText, false);
        }

        public object ExecuteScalar(string commandText, bool isProcedure)
        {
            this.cmd.CommandType = isProcedure ? CommandType.StoredProcedure : CommandType.Text;
            this.cmd.CommandText = commandText;
            object val = null;
            try
            {
                this.OpenConnection();
                val = this.cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                // Runs after both success and failure; when the catch has already closed the
                // connection, this call does nothing.
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
            }
            return val;
        }
        #endregion

        #region ExecuteNonQuery Methods
        public int ExecuteNonQuery(string commandText)
        {
            return this.ExecuteNonQuery(commandText, false);
        }

        public int ExecuteNonQuery(string commandText, bool isProcedure)
        {
            return this.ExecuteNonQuery(commandText, isProcedure, true);
        }

        /// <summary>
        /// closeConnection false keeps the connection open after a successful call so later
        /// statements can reuse it, and the caller closes it with CloseConnection. Without a
        /// transaction a failure closes it regardless.
        /// </summary>
        public int ExecuteNonQuery(string commandText, bool isProcedure, bool closeConnection)
        {
            this.cmd.CommandType = isProcedure ? CommandType.StoredProcedure : CommandType.Text;
            this.cmd.CommandText = commandText;
            int count = 0;
            try
            {
                this.OpenConnection();
                count = this.cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                if (!this.transactionSupport)
                {
                    if (closeConnection)
                    {
                        this.CloseConnection();
                    }
                }
            }
            return count;
        }
        #endregion

        #region ExecuteDataSet Methods
        public DataSet ExecuteDataSet(string commandText)
        {
            return this.ExecuteDataSet(commandText, false);
        }

        public DataSet ExecuteDataSet(string commandText, bool isProcedure)
        {
            this.cmd.CommandType = isProcedure ? CommandType.StoredProcedure : CommandType.Text;
            this.cmd.CommandText = commandText;
            // A new adapter is made on each call and pointed at the shared command, so it sees the
            // current parameters.
            DbDataAdapter dataAdapter = this.GetDataAdapter();
            dataAdapter.SelectCommand = this.cmd;
            DataSet ds = new DataSet();
            try
            {
                // Opening first means Fill finds the connection open and leaves it open, so the
                // finally block is what closes it.
                this.OpenConnection();

                dataAdapter.Fill(ds);

                return ds;
            }
            catch (Exception ex)
            {
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
            }
        }
        #endregion

        #region ExecuteDataTable Methods
        public DataTable ExecuteDataTable(string commandText)
        {
            return this.ExecuteDataTable(commandText, false);
        }

        public DataTable ExecuteDataTable(string commandText, bool isProcedure)
        {
            return this.ExecuteDataTable(commandText, isProcedure, 0, 0);
        }

        /// <param name="commandText">Query</param>
        /// <param name="pageIndex">From 0</param>
        public DataTable ExecuteDataTable(string commandText, int pageIndex, int pageSize)
        {
            // Passes isProcedure true, so commandText is run as a stored procedure name rather
            // than SQL text.
            return this.ExecuteDataTable(commandText, true, pageIndex, pageSize);
        }

        public DataTable ExecuteDataTable(string commandText, bool isProcedure, int pageIndex, int pageSize)
        {
            this.cmd.CommandType = isProcedure ? CommandType.StoredProcedure : CommandType.Text;
            this.cmd.CommandText = commandText;
            DbDataAdapter dataAdapter = this.GetDataAdapter();
            dataAdapter.SelectCommand = this.cmd;
            try
            {
                // Negative page values are clamped to 0, and a page size of 0 means all rows with
                // no paging.
                if (pageIndex < 0) pageIndex = 0;

                if (pageSize < 0) pageSize = 0;

                DataTable dt = new DataTable();
                this.OpenConnection();

                if (pageSize > 0)
                {
                    // Fill skips pageIndex * pageSize rows and keeps the next pageSize: pageIndex
                    // 2 with pageSize 20 skips 40 rows and returns rows 41 to 60.
                    dataAdapter.Fill(pageIndex * pageSize, pageSize, new DataTable[] { dt });
                }
                else
                {
                    dataAdapter.Fill(dt);
                }



                return dt;
            }
            catch (Exception ex)
            {
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                if (!this.transactionSupport)
                {
                    this.CloseConnection();
                }
            }
        }
        #endregion

        /// <summary>
        /// Exposes the helper's own connection object; opening, closing or disposing it through
        /// here affects this helper.
        /// </summary>
        public IDbConnection Connection
        {
            get { return this.conn; }
        }

        /// <summary>
        /// The shared command's parameter collection, the same one AddParameter and ClearParameter
        /// work on.
        /// </summary>
        public IDataParameterCollection Parameters
        {
            get { return this.cmd.Parameters; }
        }

        #region IDisposable Members
        public void Dispose()
        {
            // The command is disposed in every case.
            if ((this.cmd != null))
            {
                this.cmd.Dispose();
            }
            // A helper on the caller's transaction leaves the caller's connection to the caller
            if ((this.conn != null) && !this.transactionSupport)
            {
                this.conn.Dispose();
            }
        }
        #endregion
    }
}
