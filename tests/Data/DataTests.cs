/*
 * Integration tests for the GalriTra.Data managers and the SqlServerDB helper, run against the
 * SqlServer.exe process that SqlServerFixture starts once for the whole class and seeds from the
 * example data.sql. Each test builds its manager with a connection string for one catalog. CDX
 * managers also get image and CT folders under a subfolder named by the test inside the fixture's
 * temp folder, so tests sharing the one server don't share files. Results are compared through
 * Column, which flattens one column of a returned DataTable to strings in row order.
 */
extern alias GalriTraData;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using GalriTraData::GalriTra.Data;
using GalriTraData::Helper;
using GalriTra.Tests.TalviTra;
using Xunit;

namespace GalriTra.Tests.Data
{
    /// <summary>Starts the SQL Server stand-in on a free port with a temp folder of catalogs filled by the example's data.sql.</summary>
    public class SqlServerFixture : IDisposable
    {
        /// <summary>
        /// The server process, kept so Dispose can stop it.
        /// </summary>
        private readonly Process _server;
        /// <summary>
        /// A unique temp folder per fixture holds the database files and every test's image
        /// folders; Dispose deletes it as a whole.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Host and port in the "host,port" form that a SqlClient Data Source takes.
        /// </summary>
        public readonly string Server;

        public SqlServerFixture()
        {
            // The test binaries sit three folders below the repository root, where the build tree
            // and the example data.sql are looked for.
            string bin = AppDomain.CurrentDomain.BaseDirectory, root = Path.GetFullPath(Path.Combine(bin, "..", "..", ".."));
            // Takes the first existing copy, beside the test binaries or else in the build tree;
            // First throws if neither exists, which fails the whole class.
            string exe = new[] { Path.Combine(bin, "SqlServer.exe"), Path.Combine(root, "build", "SqlServer", "bin", "SqlServer.exe") }.First(File.Exists);
            Directory.CreateDirectory(Path.Combine(Folder, "db"));
            // Port 0 leaves the choice of port to the server, which reports it on its first line
            // of output; output is redirected so that line can be read.
            _server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port 0 --db \"{1}\" --user sa --password pw", exe, Path.Combine(Folder, "db")))
                { UseShellExecute = false, RedirectStandardOutput = true });
            Server = "127.0.0.1," + _server.StandardOutput.ReadLine().Split(':').Last();
            // data.sql runs as one batch on master, creating and filling the catalogs the tests
            // name.
            using (SqlConnection connection = new SqlConnection(Connection("master")))
            using (SqlCommand command = new SqlCommand(File.ReadAllText(Path.Combine(root, "GalriTra.Data", "example", "data.sql")), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Uses the same sa login the server was started with.
        /// </summary>
        public string Connection(string catalog)
        {
            return "Data Source=" + Server + ";Initial Catalog=" + catalog + ";User Id=sa;Password=pw;";
        }

        public void Dispose()
        {
            // Pooled connections are closed before the process is killed, and WaitForExit lets the
            // process release its files so the folder can be deleted.
            SqlConnection.ClearAllPools();
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    public class DataTests : IClassFixture<SqlServerFixture>
    {
        private readonly SqlServerFixture _sql;

        public DataTests(SqlServerFixture sql)
        {
            _sql = sql;
        }

        /// <summary>
        /// Reads one column of every row as text, keeping row order so that sort order can be
        /// asserted.
        /// </summary>
        private static string[] Column(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        /// <summary>
        /// A new CDX manager on the shared cdx catalog, with its ImageData and CtData folders under
        /// the named subfolder.
        /// </summary>
        private DataManagerCdx Cdx(string folder)
        {
            return new DataManagerCdx { DatabaseType = CdxDatabaseType.MSSQL, ConnectionString = _sql.Connection("cdx"),
                ImageDataPath = Path.Combine(_sql.Folder, folder, "ImageData"), CtDataPath = Path.Combine(_sql.Folder, folder, "CtData") };
        }

        private static void Jpeg(string path, int width, int height)
        {
            // Writes a blank bitmap of the given size as a JPEG, enough for code that reads image
            // files or their sizes.
            using (Bitmap bmp = new Bitmap(width, height))
            using (FileStream fs = File.Create(path))
            {
                bmp.Save(fs, ImageFormat.Jpeg);
            }
        }

        [Fact]
        public void EveryManagerConnectsToTheServer()
        {
            Assert.True(Cdx("connect").ConnectionTest());
            Assert.True(new DataManagerDance { ConnectionString = _sql.Connection("dance") }.ConnectionTest());
            Assert.True(new DataManagerDentian { ConnectionString = _sql.Connection("dentian") }.ConnectionTest());
            Assert.True(new DataManagerDubunae { ConnectionString = _sql.Connection("dubunae") }.ConnectionTest());
            Assert.True(new DataManagerSidexis { DatabaseType = CdxDatabaseType.MSSQL, ConnectionString = _sql.Connection("sidexis") }.ConnectionTest());
        }

        [Fact]
        public void CdxSearchesPatientsWithFilterAndSortOrByChart()
        {
            Assert.Equal(new[] { "Park", "Lee" }, Column(Cdx("search").SearchPatient("strSex = 'F'", "strPatientName DESC"), "strPatientName"));
            // Without arguments the charts are expected in text order, which puts "7" after
            // "1002".
            Assert.Equal(new[] { "1001", "1002", "7" }, Column(Cdx("search").SearchPatient(), "strChart"));
        }

        [Fact]
        public void CdxImageInfoXmlListsThePatientsImagesAndStoresTheirCounts()
        {
            DataManagerCdx cdx = Cdx("xml");
            DateTime taken = new DateTime(2012, 1, 2, 3, 4, 5, 6);
            // Each name is a type letter and a digit: "p1" makes a "p" image with number 1, the
            // digit turned into an int by subtracting '0'.
            foreach (string image in new[] { "p1", "p2", "m3", "j3" })
            {
                Jpeg(cdx.MakeImagePath("1002", "Lee", image.Substring(0, 1), taken, 0, image[1] - '0'), 8, 8);
            }

            // The XML is made only for a chart in the data; 9999 is not there and gives false.
            Assert.True(cdx.CreateImageInfoXml("1002"));
            Assert.False(cdx.CreateImageInfoXml("9999"));
            XmlDocument xml = new XmlDocument();
            xml.Load(Path.Combine(cdx.ImageDataPath, "Lee1002", "ImageInfo.xml"));
            Assert.Equal("1985-11-23", xml.SelectSingleNode("/ImageInfo/Patient/@Birth").Value);
            Assert.Equal(2, xml.SelectNodes("//PANO/Image").Count);
            Assert.Equal(1, xml.SelectNodes("//CT/Image/Project/Image").Count);
            // A new manager reads the counts back from the database: the two p images give 0002 in
            // the third group, and the m3/j3 pair counts once, as 0001 in the fifth.
            Assert.Equal("0000000000020000000100000000", Cdx("xml").SearchPatient("strChart = '1002'").Rows[0]["strDirectory"]);
        }

        [Fact]
        public void CdxThumbnailKeepsTheAspectAndSkipsEmptyFiles()
        {
            string dir = Path.Combine(_sql.Folder, "thumb");
            Directory.CreateDirectory(dir);
            Jpeg(Path.Combine(dir, "a.jpg"), 100, 50);
            File.WriteAllBytes(Path.Combine(dir, "empty.jpg"), new byte[0]);

            // A 100 x 50 picture fitted into 40 x 90 is scaled by the smaller ratio, 40/100 = 0.4
            // against 90/50, giving 40 x 20; the thumbnail goes beside the source with a .cti
            // extension but JPEG content.
            Assert.True(Cdx("thumb").MakeThumbnailImage(Path.Combine(dir, "a.jpg"), 40, 90));
            using (Image thumb = Image.FromFile(Path.Combine(dir, "a.cti")))
            {
                Assert.Equal(new Size(40, 20), thumb.Size);
                Assert.Equal(ImageFormat.Jpeg.Guid, thumb.RawFormat.Guid);
            }
            // A zero-byte file can't be read as an image, so no thumbnail is made and false comes
            // back.
            Assert.False(Cdx("thumb").MakeThumbnailImage(Path.Combine(dir, "empty.jpg"), 40, 90));
        }

        [Fact]
        public void AddImageToXmlSortsFilesByTheirLetterIntoCategories()
        {
            DataManagerCdx cdx = Cdx("sort");
            string dir = Path.Combine(cdx.ImageDataPath, "Kim1001");
            Directory.CreateDirectory(dir);
            // Lee_p01 belongs to another patient and the .txt file below isn't an image, so PANO
            // counts only p01 and p02; the lower-case "kim" passed below still matches the Kim_
            // prefix.
            foreach (string name in new[] { "Kim_01", "Kim_c01", "Kim_d01", "Kim_h01", "Kim_i01", "Kim_p01", "Kim_p02", "Kim_m03", "Kim_j03", "Kim_a03", "Kim_m99", "Lee_p01" })
            {
                File.WriteAllText(Path.Combine(dir, name + "_20110304_101010000.jpg"), "");
            }
            File.WriteAllText(Path.Combine(dir, "Kim_p03_20110304_101010000.txt"), "");
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<ImageInfo/>");

            // XRAY, ORAL, PANO, CEPH, CT, DCAM, DSC
            Assert.Equal("0001000100020001000100010001", cdx.AddImageToXml(xml, "Kim1001", "kim"));
            Assert.Equal("2", xml.SelectSingleNode("//PANO/@Count").Value);
            // m03, j03 and a03 share frame number 3, so they form one CT image whose Fms is 3 and
            // whose capture part carries CTType 1.
            Assert.Equal("3", xml.SelectSingleNode("//CT/Image/@Fms").Value);
            Assert.Equal("1", xml.SelectSingleNode("//CT/Image/Capture/Image/@CTType").Value);
            // An empty folder name gives an empty count string.
            Assert.Equal("", cdx.AddImageToXml(xml, "", "Kim"));
        }

        [Fact]
        public void ThumbnailsAreMadeForJpegsAndDicomImagesAreListedWithout()
        {
            DataManagerCdx cdx = Cdx("dicom");
            // With MakeThumbnail on, AddImageToXml also writes .cti thumbnails as it lists the
            // files.
            cdx.MakeThumbnail = true;
            string dir = Path.Combine(cdx.ImageDataPath, "Kim1001");
            Directory.CreateDirectory(dir);
            Jpeg(Path.Combine(dir, "Kim_p01_20110304_101010000.jpg"), 100, 50);
            // a DICOM file: 128-byte preamble and the DICM prefix
            File.WriteAllBytes(Path.Combine(dir, "Kim_p02_20110304_101010000.dcm"), new byte[128].Concat(Encoding.ASCII.GetBytes("DICM")).ToArray());
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<ImageInfo/>");

            // Both files are p images, so PANO counts 2 even though only the JPEG gets a
            // thumbnail.
            Assert.Equal("0000000000020000000000000000", cdx.AddImageToXml(xml, "Kim1001", "Kim"));
            // The listed FileName drops the "Kim_p02_" prefix, and Fms takes the number 02 as 2.
            Assert.Equal("2", xml.SelectSingleNode("//PANO/Image[@FileName='20110304_101010000.dcm']/@Fms").Value);
            Assert.True(File.Exists(Path.Combine(dir, "Kim_p01_20110304_101010000.cti")));
            Assert.False(File.Exists(Path.Combine(dir, "Kim_p02_20110304_101010000.cti")));
        }

        [Theory]
        [InlineData(CdxSaveType.CDX_CHART_NAME, "1234", @"Kim1234\")]
        [InlineData(CdxSaveType.CDX_IMAGEDATA, "1234", @"ImageData\34\Kim1234\")]
        [InlineData(CdxSaveType.CDX_IMAGEDATA, "7", @"ImageData\07\Kim7\")]
        [InlineData(CdxSaveType.CDX_CTDATA, "12A5", @"CTData\05\Kim12A5\")]
        [InlineData(CdxSaveType.CDX_CTDATA, "AB", @"CTData\00\KimAB\")]
        public void CdxDataFolderIsNamedByTheLastTwoChartDigits(CdxSaveType saveType, string chart, string folder)
        {
            // By the data, "7" is padded to 07, "12A5" gives 05 and "AB" gives 00, so a letter
            // among the last two characters counts as 0; CDX_CHART_NAME adds no number folder.
            Assert.Equal(folder, DataManagerCdx.GetCdxDataFolder(saveType, chart, "Kim"));
        }

        [Fact]
        public void CdxPathBuildersMakeTheFoldersAndFileNames()
        {
            DataManagerCdx cdx = Cdx("paths");
            DateTime taken = new DateTime(2015, 1, 26, 18, 52, 0, 370);
            // The last argument, "123", replaces the 370 milliseconds in the file name's time, so
            // 18:52:00 becomes 185200123.
            string image = cdx.MakeImagePath("1001", "Kim", "p", taken, 1, 2, "123");
            Assert.Equal(cdx.ImageDataPath + @"\Kim1001\Kim_p02_20150126_185200123.bmp", image);
            // The built path uses backslashes, which are turned into slashes so the check also
            // works where backslash is not a directory separator.
            Assert.True(Directory.Exists(Path.GetDirectoryName(image.Replace('\\', '/'))));

            // Position 4 exists only after MakeCtPath and position 5 never does, so building the
            // path is what makes the position exist.
            Assert.False(cdx.ExistsCtFmsPosition("1001", "Kim", 4));
            string ct = cdx.MakeCtPath("1001", "Kim", taken, 4);
            // Chart 1001 gives the 01 number folder and position 4 gives m04; this name keeps the
            // 370 milliseconds and has no extension.
            Assert.Equal(cdx.CtDataPath + @"\CTData\01\Kim1001\Kim_m04_20150126_185200370", ct);
            Assert.True(cdx.ExistsCtFmsPosition("1001", "Kim", 4));
            Assert.False(cdx.ExistsCtFmsPosition("1001", "Kim", 5));
        }

        [Fact]
        public void DanceFindsYearTablesSchemaPatientsAndImages()
        {
            DataManagerDance dance = new DataManagerDance { ConnectionString = _sql.Connection("dance") };
            // Year tables are found by name: img2011 exists, while IMG1999 is absent and its image
            // search returns null rather than an empty table.
            Assert.True(dance.IsTableExist("img2011"));
            Assert.False(dance.IsTableExist("IMG1999"));
            Assert.Equal("dbo", dance.GetTableSchema("patient"));
            // Filter and sort are passed as SQL fragments, so D102 comes before D100 by name order
            // in the seeded data.
            Assert.Equal(new[] { "D102", "D100" }, Column(dance.SearchPatient("sex = 'M'", "name"), "chart_id"));
            Assert.Equal(new[] { "D100", "D101" }, Column(dance.SearchImageTable("2011"), "chart_id"));
            Assert.Null(dance.SearchImageTable("1999"));
        }

        [Fact]
        public void DentianSearchesPatientsWithFilterAndSort()
        {
            DataManagerDentian dentian = new DataManagerDentian { ConnectionString = _sql.Connection("dentian") };
            Assert.Equal(new[] { "T03", "T01" }, Column(dentian.SearchPatient("Sex = 'F'", "Birth DESC"), "ChartID"));
        }

        [Fact]
        public void DubunaeListsPatientsImagesAndCtPatientsOnce()
        {
            DataManagerDubunae dubunae = new DataManagerDubunae { ConnectionString = _sql.Connection("dubunae") };
            Assert.Equal(new[] { "P002", "P001" }, Column(dubunae.SearchPatient("", "PNT_NAME DESC"), "PNT_ID"));
            // A patient's images are expected in IMG_NO order.
            Assert.Equal(new[] { "1", "2" }, Column(dubunae.SearchImage("P001"), "IMG_NO"));
            // Patients with CT images are listed once each, however many CT images they have.
            Assert.Equal(new[] { "Kang", "Seo" }, Column(dubunae.SearchCtPatient(), "PNT_NAME"));
            Assert.Equal(new[] { "1", "2" }, Column(dubunae.SearchCtImage("P002"), "CT_NO"));
        }

        [Fact]
        public void DubunaeHanaroReadsItsOwnPatientTable()
        {
            DataManagerDubunae dubunae = new DataManagerDubunae { ConnectionString = _sql.Connection("dubunae"), DatabaseType = DubunaeDatabaseType.Hanaro };
            DataTable dt = dubunae.SearchPatient();
            // The Hanaro type reads its own patient table, which holds only H001 and has a
            // REGISTRATION_DATE column.
            Assert.Equal(new[] { "H001" }, Column(dt, "PNT_ID"));
            Assert.True(dt.Columns.Contains("REGISTRATION_DATE"));
        }

        [Fact]
        public void FailedOpenIsShownAndThrownToTheCaller()
        {
            using (Dialogs d = new Dialogs())
            {
                // Only the password is changed, so the login fails and the server reports error
                // 18456.
                SqlServerDB db = new SqlServerDB(_sql.Connection("cdx").Replace("Password=pw", "Password=wrong"));
                // ExecuteScalar is expected to rethrow the SqlException after showing exactly one
                // message that begins with the server's login text.
                Assert.Equal(18456, Assert.Throws<SqlException>(() => db.ExecuteScalar("SELECT COUNT(*) FROM patient", false)).Number);
                Assert.StartsWith("Login failed for user 'sa'.", Assert.Single(d.Messages));
            }
        }

        [Fact]
        public void HelperOnTheCallersTransactionLeavesItToTheCaller()
        {
            using (SqlConnection connection = new SqlConnection(_sql.Connection("tx")))
            {
                connection.Open();
                new SqlCommand("CREATE TABLE kept (n int)", connection).ExecuteNonQuery();

                // Disposing the helper leaves the caller's connection open for the commit
                SqlTransaction transaction = connection.BeginTransaction();
                using (SqlServerDB db = new SqlServerDB(transaction))
                {
                    db.ExecuteNonQuery("INSERT INTO kept VALUES (1)", false);
                }
                transaction.Commit();

                // A failing command leaves it open too, so the caller rolls its work back
                transaction = connection.BeginTransaction();
                SqlServerDB helper = new SqlServerDB(transaction);
                helper.ExecuteNonQuery("INSERT INTO kept VALUES (2)", false);
                Assert.Throws<SqlException>(() => helper.ExecuteNonQuery("INSERT INTO missing VALUES (3)", false));
                transaction.Rollback();
                // Only row 1 survives: it was committed, while row 2 went with the rollback, which
                // needs the connection to stay open after the failed insert.
                Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM kept", connection).ExecuteScalar()));
            }
        }

        [Fact]
        public void SidexisSearchesImagesOfAPatientByParameter()
        {
            DataManagerSidexis sidexis = new DataManagerSidexis { DatabaseType = CdxDatabaseType.MSSQL, ConnectionString = _sql.Connection("sidexis") };
            // The column names come from the manager's own constants.
            Assert.Equal(new[] { "1", "2" }, Column(sidexis.SearchPatient(), DataManagerSidexis.SIDEXISDB_PATIENT_INDEX));
            Assert.Equal(new[] { "10", "11" }, Column(sidexis.SearchImage("1"), DataManagerSidexis.SIDEXISDB_IMAGE_INDEX));
            // The chart id is passed as a parameter, so the quoted text is compared as one value
            // and matches no patient.
            Assert.Empty(sidexis.SearchImage("3' OR '1' = '1").Rows);
        }
    }
}
