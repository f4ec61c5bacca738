/*
 * Queries an SQL Server database whose patient table and per-year image tables may sit under any
 * schema, and builds image file paths under a root folder. Every query gets a fresh DbHelper from
 * CreateConnection and closes it afterwards. SearchPatient and SearchImageTable first ask
 * GetTableSchema for the table's schema, prefix it when one is found, and then run the query.
 */
#region Using Directives

using System;
using System.Linq;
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
    /// Dance system database manager
    /// </summary>
    public class DataManagerDance
    {
        #region Public Members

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

        /// <summary>
        /// Database 조회 시작연도(연도별 Table로 구성된 DB Dance System 전용)
        /// </summary>
        private int _fromYear = 2000;
        public int FromYear { get { return _fromYear; } set { _fromYear = value; } }

        /// <summary>
        /// Database 조회 종료연도(연도별 Table로 구성된 DB Dance System 전용)
        /// </summary>
        private int _toYear = DateTime.Now.Year;
        public int ToYear { get { return _toYear; } set { _toYear = value; } }

        #endregion

        #region Database Method

        /// <summary>
        /// Database 연결을 위한 Helper Class를 생성하여 반환하고, SqlConnection 으로 부터 Connection 을 생성함.
        /// </summary>
        public DbHelper CreateConnection()
        {
            // Always SQL Server; there is no database-type switch in this class.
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

        /// <summary>
        /// Doubles single quotes for use inside a '...' SQL literal; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Counts sysobjects rows with exactly this name, so any object type with that name counts.
        /// An empty name returns false without querying.
        /// </summary>
        public bool IsTableExist(string tableName)
        {
            if (tableName.Length == 0)
            {
                return false;
            }

            string query = "select count(*) from sysobjects where name='" + EscapeSqlLiteral(tableName) + "'";
            DbHelper dbh = CreateConnection();

            // The scalar is unboxed straight to Int32, the type SQL Server's count(*) returns.
            Int32 cnt = (Int32)dbh.ExecuteScalar(query);
            dbh.CloseConnection();

            if (cnt == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the TABLE_SCHEMA from the first matching row. An empty name returns null without
        /// querying.
        /// </summary>
        public string GetTableSchema(string tableName)
        {
            if (tableName.Length == 0)
            {
                return null;
            }

            string query = "select TABLE_SCHEMA from information_schema.tables where TABLE_NAME = '" + EscapeSqlLiteral(tableName) + "'";
            DbHelper dbh = CreateConnection();

            string schema = (string)dbh.ExecuteScalar(query);
            dbh.CloseConnection();

            return schema;
        }

        #endregion

        #region DataAccess Method

        public DataTable SearchPatient(string filter = "", string sort = "")
        {
            DataTable dt;
            // A null schema falls back to the unqualified table name.
            string tableSchema = GetTableSchema("patient");

            string query = "SELECT * FROM patient";
            if (tableSchema != null)
            {
                query = "SELECT * FROM " + tableSchema + ".patient";
            }

            if (!string.IsNullOrEmpty(filter))
            {
                // filter must be a complete condition, because it is appended after WHERE as
                // given.
                query = query + " WHERE " + filter;
            }

            if (!string.IsNullOrEmpty(sort))
            {
                query = query + " ORDER BY " + sort;
            }
            else
            {
                // With no sort given, rows are ordered by chart_id ascending.
                query = query + " ORDER BY chart_id ASC";
            }

            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        public DataTable SearchImageTable(string year = "")
        {
            // A year shorter than four characters, including "", is replaced by the current year.
            if (year.Length < 4)
            {
                year = DateTime.Now.ToString("yyyy");
            }

            // For example, year 2015 targets the table IMG2015.
            string tableName = "IMG" + year;
            string tableSchema = GetTableSchema(tableName);

            if (tableSchema != null)
            {
                DataTable dt;
                string query = "SELECT * FROM " + tableSchema + "." + tableName;

                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();

                return dt;
            }
            // Returns null when no schema was found for the table.
            return null;
        }

        /// <summary>
        /// Builds root\name+chart\imageId.ext without creating anything. Any imageType other than 0
        /// or 1 keeps .jpg.
        /// </summary>
        public string GetImagePath(string chartNo, string patientName, string imageId, int imageType = 0)
        {
            string extension = ".jpg";
            if (imageType == 0) //Jpg
            {
                extension = ".jpg";
            }
            else if (imageType == 1) //Bmp
            {
                extension = ".bmp";
            }

            return _imageDataPath + "\\" + patientName + chartNo + "\\" + (imageId + extension);
        }

        #endregion
    }
}
