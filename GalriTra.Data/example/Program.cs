/*
 * Fills SQL Server databases by running data.sql, which is read from beside the executable, and
 * then exercises one data manager per catalog in a fixed order, printing each result to the
 * console. Connection builds every connection string from the shared _args array, so Main must set
 * it before any step runs. Each step sets its manager up, runs ConnectionTest, and returns early
 * on failure, so one unreachable catalog does not stop the later steps. The Cdx step also writes
 * JPEG files into the working folder and reads back what the manager derived from them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using GalriTra.Data;
using Helper;

namespace DataExample
{
    /// <summary>
    /// Short example of GalriTra.Data: fills the product databases of a SQL Server (the stand-in) from
    /// data.sql, runs each DataManager's connection test and searches, and DataManagerCdx's folder, path,
    /// thumbnail and ImageInfo.xml jobs on image files it makes. A manager whose connection test fails
    /// (after the library's message box) is reported and skipped.
    /// Arguments: [server (127.0.0.1,14330)] [folder for the Cdx files] [user (sa)] [password (pw)]
    /// </summary>
    class Program
    {
        /// <summary>
        /// Null until Main assigns it, so calling Connection before that throws a
        /// NullReferenceException.
        /// </summary>
        private static string[] _args;

        /// <summary>
        /// Argument index 1 is the working folder used by Main, so only indexes 0, 2 and 3 are read
        /// here. Any argument that is missing falls back to its default, so with two arguments only
        /// the server comes from the command line.
        /// </summary>
        private static string Connection(string catalog)
        {
            string server = _args.Length > 0 ? _args[0] : "127.0.0.1,14330";
            string user = _args.Length > 2 ? _args[2] : "sa";
            string password = _args.Length > 3 ? _args[3] : "pw";
            return "Data Source=" + server + ";Initial Catalog=" + catalog + ";User Id=" + user + ";Password=" + password + ";";
        }

        private static void Print(string title, DataTable dt)
        {
            // A null table prints as 0 rows and nothing more, so a null search result looks the
            // same as an empty one.
            Console.WriteLine("{0}: {1} rows", title, dt == null ? 0 : dt.Rows.Count);
            if (dt == null)
            {
                return;
            }
            foreach (DataRow row in dt.Rows)
            {
                // Each value is written with its ToString, so DBNull cells print as empty text
                // between the separators.
                Console.WriteLine("    " + string.Join(" | ", row.ItemArray));
            }
        }

        /// <summary>
        /// Prints a manager's connection test; false when it failed.
        /// </summary>
        private static bool Connected(string manager, bool connected)
        {
            Console.WriteLine("{0} connection test: {1}", manager, connected ? "passed" : "failed, on to the next manager");
            // The flag is returned unchanged, so callers can print the result and branch on it in
            // a single expression.
            return connected;
        }

        static void Main(string[] args)
        {
            _args = args;
            // With no second argument, the working folder is a DataExample folder under the user's
            // temp path.
            string dir = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "DataExample");

            // A missing data.sql throws here, outside the try, and ends the program before any
            // step runs.
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql"));
            try
            {
                // The script runs with master as the initial catalog. Only a SqlException is
                // caught, so the steps still run against whatever the catalogs already hold.
                new SqlServerDB(Connection("master")).ExecuteNonQuery(script, false);
                Console.WriteLine("data.sql ran on {0}", Connection("master"));
            }
            catch (SqlException ex)
            {
                Console.WriteLine("data.sql did not run: {0}", ex.Message);
            }

            // Only Cdx and Dance need the folder; the other three steps use a database alone.
            Cdx(dir);
            Dance(dir);
            Dentian();
            Dubunae();
            Sidexis();
            Console.WriteLine("Vixwin: its database is Access (OleDb), which mono does not implement; not run here.");
        }

        private static void Cdx(string dir)
        {
            // Cdx on SQL Server: patients, the data folders, image and CT paths, a thumbnail, ImageInfo.xml
            DataManagerCdx cdx = new DataManagerCdx();
            cdx.DatabaseType = CdxDatabaseType.MSSQL;
            cdx.ConnectionString = Connection("cdx");
            // Both data paths sit under the working folder. MakeImagePath, CreateImageInfoXml and
            // the final file read all resolve against ImageDataPath.
            cdx.ImageDataPath = Path.Combine(dir, "ImageData");
            cdx.CtDataPath = Path.Combine(dir, "CtData");
            if (!Connected("Cdx", cdx.ConnectionTest()))
            {
                return;
            }
            // The filter and sort strings name columns of the cdx patient table and are passed to
            // the manager as text.
            Print("Cdx patients, women by name descending", cdx.SearchPatient("strSex = 'F'", "strPatientName DESC"));
            Console.WriteLine("Cdx data folders of Kim 1001: {0}  {1}  {2}",
                DataManagerCdx.GetCdxDataFolder(CdxSaveType.CDX_CHART_NAME, "1001", "Kim"),
                DataManagerCdx.GetCdxDataFolder(CdxSaveType.CDX_IMAGEDATA, "1001", "Kim"),
                DataManagerCdx.GetCdxDataFolder(CdxSaveType.CDX_CTDATA, "1001", "Kim"));

            // One timestamp is shared by every MakeImagePath call and by MakeCtPath.
            DateTime taken = new DateTime(2011, 3, 4, 12, 34, 56, 789);
            string firstImage = null;
            // PANO, ORAL, CEPH, DCAM, DSC, XRAY, and a CT with its project (j) and capture (a) images
            foreach (string device in new[] { "p", "c", "h", "i", "d", "", "m", "j", "a" })
            {
                string imagePath = cdx.MakeImagePath("1001", "Kim", device, taken);
                using (Bitmap bmp = new Bitmap(64, 48))
                using (Graphics g = Graphics.FromImage(bmp))
                using (FileStream fs = File.Create(imagePath))
                {
                    // The red channel is 40 times the device code length: 0 for the empty code and
                    // 40 for each one-letter code, so that image is coloured differently from the
                    // rest.
                    g.Clear(Color.FromArgb(40 * device.Length, 120, 200));
                    // The using blocks close the file stream before the manager reads the image
                    // again for the thumbnail.
                    bmp.Save(fs, ImageFormat.Jpeg);
                }
                // Keeps the first path made, the one for device "p", as the thumbnail source.
                firstImage = firstImage ?? imagePath;
                Console.WriteLine("Cdx made {0}", imagePath);
            }
            Console.WriteLine("Cdx CT folder: {0}", cdx.MakeCtPath("1001", "Kim", taken));
            Console.WriteLine("Cdx CT position 1 exists: {0}, position 2: {1}", cdx.ExistsCtFmsPosition("1001", "Kim", 1), cdx.ExistsCtFmsPosition("1001", "Kim", 2));
            Console.WriteLine("Cdx thumbnail of {0}: {1}", firstImage, cdx.MakeThumbnailImage(firstImage, 32, 90));
            Console.WriteLine("Cdx ImageInfo.xml made: {0}", cdx.CreateImageInfoXml("1001"));
            // The file is read from a folder named by patient name followed by chart number,
            // Kim1001 here. It throws if CreateImageInfoXml did not write it there.
            Console.WriteLine(File.ReadAllText(Path.Combine(cdx.ImageDataPath, "Kim1001", "ImageInfo.xml")));
            // This is printed last so the table reflects the calls made above.
            Print("Cdx patient table after the UPDATE of strDirectory", cdx.SearchPatientTable());
        }

        private static void Dance(string dir)
        {
            DataManagerDance dance = new DataManagerDance();
            dance.ConnectionString = Connection("dance");
            dance.ImageDataPath = Path.Combine(dir, "Dance");
            if (!Connected("Dance", dance.ConnectionTest()))
            {
                return;
            }
            Console.WriteLine("Dance table IMG2011 exists: {0}, IMG1999 exists: {1}, schema of patient: {2}",
                dance.IsTableExist("IMG2011"), dance.IsTableExist("IMG1999"), dance.GetTableSchema("patient"));
            Print("Dance patients, men by name", dance.SearchPatient("sex = 'M'", "name ASC"));
            Print("Dance images of 2011", dance.SearchImageTable("2011"));
            Console.WriteLine("Dance image path: {0}", dance.GetImagePath("D100", "Choi", "20110304123456"));
        }

        private static void Dentian()
        {
            DataManagerDentian dentian = new DataManagerDentian();
            dentian.ConnectionString = Connection("dentian");
            if (!Connected("Dentian", dentian.ConnectionTest()))
            {
                return;
            }
            Print("Dentian patients, women by birth", dentian.SearchPatient("Sex = 'F'", "Birth ASC"));
        }

        private static void Dubunae()
        {
            DataManagerDubunae dubunae = new DataManagerDubunae();
            dubunae.ConnectionString = Connection("dubunae");
            if (!Connected("Dubunae", dubunae.ConnectionTest()))
            {
                return;
            }
            Print("Dubunae patients, last visit in 2011 by name", dubunae.SearchPatient("LAST_VISIT_DATE >= '2011-01-01'", "PNT_NAME"));
            Print("Dubunae images of P001", dubunae.SearchImage("P001"));
            Print("Dubunae CT patients", dubunae.SearchCtPatient());
            Print("Dubunae CT images of P002", dubunae.SearchCtImage("P002"));
            // The type changes on an instance that has already passed its connection test, and no
            // new test is run before the Hanaro search.
            dubunae.DatabaseType = DubunaeDatabaseType.Hanaro;
            Print("Dubunae (Hanaro) patients", dubunae.SearchPatient());
        }

        private static void Sidexis()
        {
            DataManagerSidexis sidexis = new DataManagerSidexis();
            sidexis.DatabaseType = CdxDatabaseType.MSSQL;
            sidexis.ConnectionString = Connection("sidexis");
            if (!Connected("Sidexis", sidexis.ConnectionTest()))
            {
                return;
            }
            Print("Sidexis patients", sidexis.SearchPatient());
            Print("Sidexis images of patient 1 (parameter @patientIndex)", sidexis.SearchImage("1"));
        }
    }
}
