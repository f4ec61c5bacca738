/*
 * Queries an SQL Server database for patients, images and CT records through fixed SELECT
 * statements. DatabaseType selects which patient table and date columns SearchPatient reads; the
 * image and CT queries are the same for both types. Every query gets a fresh DbHelper from
 * CreateConnection and closes it afterwards. Chart numbers passed as single values are
 * quote-escaped, while filter and sort strings are appended as given.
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
    /// Dubunae system database manager
    /// </summary>
    public class DataManagerDubunae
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
        /// Only SearchPatient reads this: Hanaro switches it to TB_PATIENT_INFO with
        /// REGISTRATION_DATE and LASTVISIT_DATE.
        /// </summary>
        private DubunaeDatabaseType _dbType = DubunaeDatabaseType.Dubunae;
        public DubunaeDatabaseType DatabaseType { get { return _dbType; } set { _dbType = value; } }

        #endregion

        #region Database Method

        /// <summary>
        /// Database 연결을 위한 Helper Class를 생성하여 반환하고, SqlConnection 으로 부터 Connection 을 생성함.
        /// </summary>
        public DbHelper CreateConnection()
        {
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

        #endregion

        #region DataAccess Method

        public DataTable SearchPatient(string filter = "", string sort = "")
        {
            string tableName = "TB_HP010";

            // The column list is fixed, so the two date columns in the result are named
            // differently for each database type.
            string query = string.Format("SELECT PNT_ID, PNT_NAME, RESI_NO, BIRTH_DAT, HP_NO, INPUT_DATE, LAST_VISIT_DATE, HOME_ADDR FROM {0}", tableName);
            if(_dbType == DubunaeDatabaseType.Hanaro)
            {
                tableName = "TB_PATIENT_INFO";

                query = string.Format("SELECT PNT_ID, PNT_NAME, RESI_NO, BIRTH_DAT, HP_NO, REGISTRATION_DATE, LASTVISIT_DATE, HOME_ADDR FROM {0}", tableName);
            }

            if (!string.IsNullOrEmpty(filter))
            {
                // filter must be a complete condition that fits the chosen table's columns.
                query = query + " WHERE " + filter;
            }

            if (!string.IsNullOrEmpty(sort))
            {
                query = query + " ORDER BY " + sort;
            }
            else
            {
                // With no sort given, rows are ordered by PNT_ID ascending for both database
                // types.
                query = query + " ORDER BY PNT_ID ASC";
            }

            DataTable dt;
            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        public DataTable SearchImage(string chartNo)
        {
            // Returns every TB_IMG_IMAGE row whose PNT_ID exactly equals the escaped chart number.
            string query = string.Format("SELECT * FROM TB_IMG_IMAGE WHERE PNT_ID = '{0}'", EscapeSqlLiteral(chartNo));

            DataTable dt;
            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        public DataTable SearchCtPatient(string filter = "", string sort = "")
        {
            // DISTINCT returns one row per PNT_ID and PNT_NAME pair, however many CT rows a
            // patient has.
            string query = string.Format("SELECT DISTINCT PNT_ID, PNT_NAME FROM TB_IMG_CT");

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
                // With no sort given, CT patients are ordered by PNT_ID ascending.
                query = query + " ORDER BY PNT_ID ASC";
            }

            DataTable dt;
            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        public DataTable SearchCtImage(string chartNo)
        {
            // Returns every CT row for exactly this PNT_ID.
            string query = string.Format("SELECT * FROM TB_IMG_CT WHERE PNT_ID = '{0}'", EscapeSqlLiteral(chartNo));

            DataTable dt;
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
