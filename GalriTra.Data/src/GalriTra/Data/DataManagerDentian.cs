/*
 * Two small query classes over SQL Server, one for the Patient table and one for the Images table,
 * each with its own connection string and image root. Every query appends the caller's filter and
 * sort to a fixed SELECT, gets a DbHelper from CreateConnection and closes it before returning the
 * DataTable.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

using Helper;

#endregion

namespace GalriTra.Data
{
    /// <summary>
    /// Dentian system database manager
    /// </summary>
    public class DataManagerDentian
    {
        #region Public Members

        private string _connectionString = "";
        private string _imageDataPath = "";
        private CdxImageFormat _imageFormat = CdxImageFormat.DCM;

        /// <summary>
        /// DB Connect string
        /// </summary>
        public string ConnectionString { get { return _connectionString; } set { _connectionString = value; } }
        /// <summary>
        /// Iamge data save root path
        /// </summary>
        public string ImageDataPath { get { return _imageDataPath; } set { _imageDataPath = value; } }
        public CdxImageFormat ImageFormat { get { return _imageFormat; } set { _imageFormat = value; } }

        #endregion

        #region Database Method

        /// <summary>
        /// Database 연결을 위한 Helper Class를 생성하여 반환하고, SqlConnection 으로 부터 Connection 을 생성함.
        /// </summary>
        public DbHelper CreateConnection()
        {
            // Always SQL Server, built from the current connection string.
            return new SqlServerDB(_connectionString);
        }

        /// <summary>
        /// DB Connection Test 를 위해 CreateConnection 메소드를 사용하지 않고 별도로 SqlConnection 을 생성.
        /// </summary>
        public bool ConnectionTest()
        {
            // Opens and closes a bare connection. On failure it shows the exception message in a
            // message box and returns false.
            DbConnection connection = new SqlConnection(_connectionString);
            try
            {
                connection.Open();
                connection.Close();
                connection.Dispose();
                connection = null;
            }
            catch (Exception ex)
            {
                connection.Dispose();
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        #endregion

        #region DataAccess Method

        public DataTable SearchPatient(string filter = "", string sort = "")
        {
            DataTable dt;
            // filter and sort are appended as given, so they must be complete SQL fragments.
            string query = "SELECT * FROM Patient";

            if (!string.IsNullOrEmpty(filter))
            {
                query = query + " WHERE " + filter;
            }

            if (!string.IsNullOrEmpty(sort))
            {
                query = query + " ORDER BY " + sort;
            }
            else
            {
                // With no sort given, patients are ordered by ChartID ascending.
                query = query + " ORDER BY ChartID ASC";
            }

            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        #endregion
    }

    /// <summary>
    /// Dentian image system database manager
    /// </summary>
    class DataManagerDentianImage
    {
        #region Public Members

        /// <summary>
        /// Declared without an access modifier, so the class is visible only inside this assembly.
        /// </summary>
        private string _connectionString = "";
        private string _imageDataPath = "";

        /// <summary>
        /// DB Connect string
        /// </summary>
        public string ConnectionString { get { return _connectionString; } set { _connectionString = value; } }
        /// <summary>
        /// Iamge data save root path
        /// </summary>
        public string ImageDataPath { get { return _imageDataPath; } set { _imageDataPath = value; } }

        #endregion

        #region Database Method

        /// <summary>
        /// Database 연결을 위한 Helper Class를 생성하여 반환하고, SqlConnection 으로 부터 Connection 을 생성함.
        /// </summary>
        public DbHelper CreateConnection()
        {
            // Always SQL Server, built from the current connection string.
            return new SqlServerDB(_connectionString);
        }

        /// <summary>
        /// DB Connection Test 를 위해 CreateConnection 메소드를 사용하지 않고 별도로 SqlConnection 을 생성.
        /// </summary>
        public bool ConnectionTest()
        {
            // Same connection check as DataManagerDentian: failures are shown in a message box and
            // return false.
            DbConnection connection = new SqlConnection(_connectionString);
            try
            {
                connection.Open();
                connection.Close();
                connection.Dispose();
                connection = null;
            }
            catch (Exception ex)
            {
                connection.Dispose();
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        #endregion

        #region DataAccess Method

        public DataTable SearchImage(string filter = "", string sort = "")
        {
            DataTable dt;
            // filter is appended after WHERE as a complete condition.
            string query = "SELECT * FROM Images";

            if (!string.IsNullOrEmpty(filter))
            {
                query = query + " WHERE " + filter;
            }

            // There is no default ORDER BY, so without a sort the rows come back in whatever order
            // the server returns.
            if (!string.IsNullOrEmpty(sort))
            {
                query = query + " ORDER BY " + sort;
            }

            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        #endregion
    }
}
