/*
 * Reads patient and image rows from a database through the Helper classes, choosing an Access
 * (OleDb) or SQL Server backend from DatabaseType. Every query method builds SQL text and asks
 * CreateConnection for a fresh DbHelper of the matching kind. It then fills a DataTable and closes
 * the connection before returning. Table names differ by backend (TPatient and TImage for Access,
 * TPatientRaw and TImageRaw otherwise), while the column-name constants serve both.
 * ConnectionString and DatabaseType must be set before any query or connection test. The name,
 * chart and flip settings and ImageDataPath are only stored here.
 */
using System;

using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

using System.Windows.Forms;

using GalriTra.Data;
using Helper;

namespace GalriTra.Data
{
    public class DataManagerSidexis
    {
        public const string SIDEXISDB_ACCESS_DB_NAME = "PDATA.mdb";
        public const string SIDEXISDB_SYS_DB_NAME = "PDATASYS.MDA";
        public const string SIDEXISDB_ACCESS_ID = "SXUser";
        public const string SIDEXISDB_ACCESS_PW = "<SIDEXIS_DB_PASSWORD>";

        public const string SIDEXISDB_FILTER_FORMAT = "%s = '%s'";

        /// <summary>
        /// Column names of the patient table; SearchPatient sorts by the index column when no sort
        /// is given.
        /// </summary>
        public const string SIDEXISDB_PATIENT_INDEX = ("tPatCulIntPatIDPk");
        public const string SIDEXISDB_PATIENT_LAST_NAME = ("tPatSName");
        public const string SIDEXISDB_PATIENT_FIRST_NAME = ("tPatSFirstname");
        public const string SIDEXISDB_PATIENT_SEX = ("tPatSSex");
        public const string SIDEXISDB_PATIENT_BIRTH = ("tPatDBirthday");
        public const string SIDEXISDB_REGISTER_ENTRY = ("tPatDEntry");
        public const string SIDEXISDB_LAST_VISIT = ("tPatTsLastDisp");
        public const string SIDEXISDB_CHART_ID = ("tPatSIDDisp");

        /// <summary>
        /// Column names of the image table; SearchImage filters on the patient link column and
        /// sorts on the image index.
        /// </summary>
        public const string SIDEXISDB_IMAGE_INDEX = ("tImgCulIntImgIDPk");
        public const string SIDEXISDB_IMAGE_PATIENT_INDEX = ("tImgCulIntPatIDFk");
        public const string SIDEXISDB_IMAGE_TYPE = ("tImgSType");
        public const string SIDEXISDB_IMAGE_NAME = ("tImgSName");
        public const string SIDEXISDB_IMAGE_DATE = ("tImgTs");
        public const string SIDEXISDB_IMAGE_PATH = ("tImgSFile");

        public const string SIDEXISDB_IMAGE_TYPE_XRAY = "XI";
        public const string SIDEXISDB_IMAGE_TYPE_OCAM = "VI";
        public const string SIDEXISDB_IMAGE_TYPE_PANO = "XP";
        public const string SIDEXISDB_IMAGE_TYPE_CEPH = "XC";
        public const string SIDEXISDB_IMAGE_TYPE_TOMO = "XS";

        private string _connectionString = "";
        public int PatientNameFormat { get; set; }
        public int ChartNumberFormat { get; set; }
        public bool ImageHorzFlip { get; set; }
        public bool ImageVertFlip { get; set; }
        private string _imageDataPath = "";
        /// <summary>
        /// Left unset this is ACCESS, the enum's zero value, so queries go to the Access tables
        /// through OleDb.
        /// </summary>
        private CdxDatabaseType _dbType;

        public CdxDatabaseType DatabaseType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public string ImageDataPath
        {
            get { return _imageDataPath; }
            set { _imageDataPath = value; }
        }

        /// <summary>
        /// Returns a new helper on every call, so each query gets its own connection and command,
        /// and parameters never carry over from one query to the next.
        /// </summary>
        public DbHelper CreateConnection()
        {
            if (_dbType == CdxDatabaseType.ACCESS)
            {
                return new Helper.AccessDB(_connectionString);
            }
            else
            {
                return new Helper.SqlServerDB(_connectionString);
            }
        }

        /// <summary>
        /// Opens and closes a throwaway connection of the configured kind. On any failure the
        /// exception message is shown in a message box and false is returned instead of throwing.
        /// </summary>
        public bool ConnectionTest()
        {
            DbConnection conn;
            if (_dbType == CdxDatabaseType.ACCESS)
            {
                conn = new OleDbConnection(_connectionString);
            }
            else
            {
                conn = new SqlConnection(_connectionString);
            }

            try
            {
                conn.Open();
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            catch (Exception ex)
            {
                conn.Dispose();
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// filter and sort are appended verbatim as SQL text, so they must be valid WHERE and ORDER
        /// BY expressions over the column names above. With no arguments on Access the query is
        /// SELECT * FROM TPatient ORDER BY tPatCulIntPatIDPk ASC.
        /// </summary>
        public DataTable SearchPatient(string filter = "", string sort = "")
        {
            DataTable dtbl;
            string tbl = "TPatientRaw";

            if (_dbType == CdxDatabaseType.ACCESS)
            {
                tbl = "TPatient";
            }

            string strsql = string.Format("SELECT * FROM {0}", tbl);

            if (!string.IsNullOrEmpty(filter)) strsql += " WHERE " + filter;

            if (!string.IsNullOrEmpty(sort))
            {
                strsql += " ORDER BY " + sort;
            }
            else
            {
                strsql += (" ORDER BY " + SIDEXISDB_PATIENT_INDEX + " ASC");
            }

            // ExecuteDataTable already closes the connection of a helper made without a
            // transaction, so this close finds it closed and does nothing.
            DbHelper db = this.CreateConnection();
            dtbl = db.ExecuteDataTable(strsql, false);
            db.CloseConnection();

            return dtbl;
        }

        /// <summary>
        /// The patient index is bound as a parameter instead of being spliced into the SQL; rows
        /// come back in ascending image index order.
        /// </summary>
        public DataTable SearchImage(string patientIndex)
        {
            DataTable dtbl;
            string tbl = "TImageRaw";

            if (_dbType == CdxDatabaseType.ACCESS)
            {
                tbl = "TImage";
            }

            string strsql = string.Format("SELECT * FROM {0} WHERE {1} = @patientIndex",
                tbl, SIDEXISDB_IMAGE_PATIENT_INDEX);

            strsql += (" ORDER BY " + SIDEXISDB_IMAGE_INDEX + " ASC");

            DbHelper db = this.CreateConnection();
            db.AddParameter("@patientIndex", patientIndex);
            dtbl = db.ExecuteDataTable(strsql, false);
            db.CloseConnection();

            return dtbl;
        }
    }
}
