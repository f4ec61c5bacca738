/*
 * Queries patient and image tables whose column names are the short upper-case codes held in the
 * constants, returning each result as a DataTable. Each search builds SQL text, takes a new
 * DbHelper from CreateConnection, fills the table and closes the connection. No member assigns the
 * database type, so it keeps its default ACCESS and every connection goes through OleDb. The
 * folder and image format properties are only stored for other code to read.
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
    public class DataManagerVixwin
    {
        public const string VIXWINDB_PATS_DB_NAME = "PATS.mdb";
        public const string VIXWINDB_IMGS_DB_NAME = "IMGS.mdb";
        public const string VIXWIN_BRIDGE_DB_NAME = "TempTables.mdb";

        /// <summary>
        /// Default sort column for SearchPatient.
        /// </summary>
        public const string VIXWINDB_CHART_ID = "SNAM";

        /// <summary>
        /// PTSN is both the patient key and the image table's patient link, and TIME serves as both
        /// the register and the image date column.
        /// </summary>
        public const string VIXWINDB_PATIENT_INDEX = ("PTSN");
        public const string VIXWINDB_PATIENT_NAME = ("NAME");
        public const string VIXWINDB_PATIENT_CIVIL_NO = ("FCOD");
        public const string VIXWINDB_PATIENT_ADDR = ("ADDR");
        public const string VIXWINDB_PATIENT_CITY = ("CITY");
        public const string VIXWINDB_PATIENT_SEX = ("SEXL");
        public const string VIXWINDB_PATIENT_BIRTH = ("BRTH");
        public const string VIXWINDB_PATIENT_IMAGE_COUNT = ("IMGS");
        public const string VIXWINDB_PATIENT_REGISTER = ("TIME");

        public const string VIXWINDB_IMAGE_INDEX = ("IMSN");
        public const string VIXWINDB_IMAGE_PATIENT_INDEX = ("PTSN");
        public const string VIXWINDB_IMAGE_TYPE = ("TYPE");
        public const string VIXWINDB_IMAGE_DATE = ("TIME");

        public const string VIXWINDB_IMAGE_TYPE_XRAY = "9";
        public const string VIXWINDB_IMAGE_TYPE_PANO = "i";
        public const string VIXWINDB_IMAGE_TYPE_CEPH = "I";

        private string _connectionString = "";
        private string _vxdataPath = "";
        private string _vixwinPath = "";
        private CdxImageFormat _imageFormat = CdxImageFormat.Unknown;
        /// <summary>
        /// Never assigned in this class, so it stays ACCESS, the enum's zero value.
        /// </summary>
        private CdxDatabaseType _dbType;

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public string VxdataPath
        {
            get { return _vxdataPath; }
            set { _vxdataPath = value; }
        }

        public string VixwinPath
        {
            get { return _vixwinPath; }
            set { _vixwinPath = value; }
        }

        public CdxImageFormat ImageFormat
        {
            get { return _imageFormat; }
            set { _imageFormat = value; }
        }

        /// <summary>
        /// Because _dbType stays ACCESS, this returns an AccessDB; a new helper per call keeps
        /// parameters from leaking between queries.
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
        /// Opens and closes a throwaway connection; a failure is reported in a message box and
        /// turns into false.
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
        /// Queries the PATS table; filter and sort go in verbatim as SQL. Without sort the rows
        /// come ordered by chart id, as in SELECT * FROM PATS ORDER BY SNAM ASC.
        /// </summary>
        public DataTable SearchPatient(string filter = "", string sort = "")
        {
            DataTable dtbl;
            string tbl = "PATS";

            string strsql = string.Format("SELECT * FROM {0}", tbl);

            if (!string.IsNullOrEmpty(filter)) strsql += " WHERE " + filter;

            if (!string.IsNullOrEmpty(sort))
            {
                strsql += " ORDER BY " + sort;
            }
            else
            {
                strsql += (" ORDER BY " + VIXWINDB_CHART_ID + " ASC");
            }

            DbHelper db = this.CreateConnection();
            dtbl = db.ExecuteDataTable(strsql, false);
            db.CloseConnection();

            return dtbl;
        }

        /// <summary>
        /// Reads the IMGS table, taking the table name from the VIXWINDB_PATIENT_IMAGE_COUNT
        /// constant. A patient's images are picked with a filter such as PTSN = 12. The default
        /// order is PTSN ascending, which groups images by patient.
        /// </summary>
        public DataTable SearchImage(string filter = "", string sort = "")
        {
            DataTable dtbl;
            string tbl = VIXWINDB_PATIENT_IMAGE_COUNT;

            string strsql = string.Format("SELECT * FROM {0}", tbl);

            if (!string.IsNullOrEmpty(filter)) strsql += " WHERE " + filter;

            if (!string.IsNullOrEmpty(sort))
            {
                strsql += " ORDER BY " + sort;
            }
            else
            {
                strsql += (" ORDER BY PTSN ASC");
            }

            DbHelper db = this.CreateConnection();
            dtbl = db.ExecuteDataTable(strsql, false);
            db.CloseConnection();

            return dtbl;
        }
    }
}
