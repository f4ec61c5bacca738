/*
 * Builds storage paths and database queries for one patient-image store, and rebuilds each
 * patient's ImageInfo.xml index. Callers set the properties first: connection string, database
 * type, image and CT roots, folder layout and thumbnail options. Each query method then gets a
 * fresh DbHelper from CreateConnection and closes it when done. GetCdxDataFolder supplies the
 * relative folder that the path builders, ExistsCtFmsPosition and CreateImageInfoXml all join to a
 * root, so the XML pass finds the files the path builders named. CreateImageInfoXml looks up the
 * patient and calls AddImageToXml, which may write .cti thumbnails and calls AddCtSubImageToXml
 * for CT entries. It then stores the returned count code in the patient row and replaces the XML
 * file.
 */
#region Using Directives

using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;

using GalriTra.Common;
using Helper;

#endregion

namespace GalriTra.Data
{
    /// <summary>
    /// CDX system database manager
    /// </summary>
    public class DataManagerCdx
    {
        #region Public Members

        /// <summary>
        /// CreateConnection and ConnectionTest read this on every call, so a new value takes effect
        /// at the next query.
        /// </summary>
        private string _connectionString = "";
        /// <summary>
        /// Root for ordinary images. MakeImagePath appends a folder with a backslash; the XML
        /// methods use Path.Combine.
        /// </summary>
        private string _imageDataPath = "";
        /// <summary>
        /// Root for CT folders, used by MakeCtPath and ExistsCtFmsPosition.
        /// </summary>
        private string _ctDataPath = "";

        // Database type
        private CdxDatabaseType _databaseType = CdxDatabaseType.OLEDB;
        /// <summary>
        /// OLEDB selects AccessDB and OleDbConnection. Every other value selects SqlServerDB and
        /// SqlConnection.
        /// </summary>
        public CdxDatabaseType DatabaseType { get { return _databaseType; } set { _databaseType = value; } }

        /// <summary>
        /// DB Connect string
        /// </summary>
        public string ConnectionString { get { return _connectionString; } set { _connectionString = value; } }

        /// <summary>
        /// Cephalo-X computer image save type
        /// </summary>
        private CdxSaveType _saveType = CdxSaveType.CDX_CHART_NAME;
        /// <summary>
        /// Layout used by MakeImagePath and CreateImageInfoXml. CDX_CHART_NAME puts files directly
        /// under name+chart. Any other value adds an ImageData folder and a two-digit bucket (see
        /// GetCdxDataFolder).
        /// </summary>
        public CdxSaveType SaveType { get { return _saveType; } set { _saveType = value; } }

        /// <summary>
        /// Iamge data save root path
        /// </summary>
        public string ImageDataPath { get { return _imageDataPath; } set { _imageDataPath = value; } }

        /// <summary>
        /// CT data save root path
        /// </summary>
        public string CtDataPath { get { return _ctDataPath; } set { _ctDataPath = value; } }

        bool _makeImageXml = false;
        public bool MakeImageXml { get { return _makeImageXml; } set { _makeImageXml = value; } }

        /// <summary>
        /// Thumbnail 이미지 생성 여부
        /// </summary>
        private bool _makeThumbnail = false;
        /// <summary>
        /// When true, AddImageToXml writes a .cti thumbnail for each .jpg or .bmp before listing
        /// it, and leaves out any file whose thumbnail fails.
        /// </summary>
        public bool MakeThumbnail { get { return _makeThumbnail; } set { _makeThumbnail = value; } }

        /// <summary>
        /// Thumbnail 이미지 Size (긴 변 기준, 비율 유지)
        /// </summary>
        private int _thumbnailSize = 450;
        /// <summary>
        /// Passed as thumbSize. For example, 450 on an 1800x1200 image gives a 450x300 thumbnail.
        /// </summary>
        public int ThumbnailSize { get { return _thumbnailSize; } set { _thumbnailSize = value; } }

        /// <summary>
        /// Thumbnail 이미지 Quality
        /// </summary>
        private int _thumbnailQuality = 90;
        /// <summary>
        /// Passed to the JPEG encoder as its quality parameter, widened to long.
        /// </summary>
        public int ThumbnailQuality { get { return _thumbnailQuality; } set { _thumbnailQuality = value; } }

        #endregion

        #region Database Method

        /// <summary>
        /// DatabaseType 에 따라 Database 연결을 위한 Helper Class를 생성하여 반환함.
        /// </summary>
        public DbHelper CreateConnection()
        {
            DbHelper dbh;

            // Only OLEDB gets the OleDb-based helper. Any other database type falls through to SQL
            // Server.
            if (_databaseType == CdxDatabaseType.OLEDB)
            {
                dbh = new AccessDB(_connectionString);
            }
            else
            {
                dbh = new SqlServerDB(_connectionString);
            }

            return dbh;
        }

        /// <summary>
        /// DB Connection Test 를 위해 CreateConnection 메소드를 사용하지 않고 별도로 DbConnection 을 생성.
        /// </summary>
        public bool ConnectionTest()
        {
            // Opens and closes a bare connection to prove the settings work. On failure it shows
            // the exception message in a message box and returns false rather than throwing.
            DbConnection connection;
            if (_databaseType == CdxDatabaseType.OLEDB)
            {
                connection = new OleDbConnection(_connectionString);
            }
            else
            {
                connection = new SqlConnection(_connectionString);
            }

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
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b. Null passes through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region DataAccess Mehotd

        /// <summary>
        /// 주어진 Filter 와 Sort 로 SELECT 문을 실행한 후 DataTable 로 결과값을 반환함.
        /// </summary>
        public DataTable SearchPatient(string filter = "", string sort = "")
        {
            DataTable dt;
            // filter is appended after WHERE exactly as given, so it must be a complete condition
            // with its literals already quoted, as CreateImageInfoXml builds it.
            string query = "SELECT * FROM patient";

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
                // With no sort given, rows come back in ascending chart number order.
                query = query + " ORDER BY strChart ASC";
            }

            {
                // Each call uses its own helper and closes it before returning the table.
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        /// <summary>
        /// patient 테이블 전체를 조회함.
        /// </summary>
        public DataTable SearchPatientTable()
        {
            DataTable dt;
            // Returns every row, with no filter and no ORDER BY.
            string query = "SELECT * FROM patient";

            {
                DbHelper dbh = CreateConnection();
                dt = dbh.ExecuteDataTable(query);
                dbh.CloseConnection();
            }

            return dt;
        }

        /// <summary>
        /// 주어진 CT 촬영접수에 대한 CT 촬영기의 Position 가 이미 있는 상태인지 확인한다.
        /// </summary>
        /// <param name="chartNo">CT 촬영접수 Chart No</param>
        /// <param name="patientName">CT 촬영접수 Patient Name</param>
        /// <param name="fmsPosition">촬영기 position</param>
        public bool ExistsCtFmsPosition(string chartNo, string patientName, int fmsPosition)
        {
            // A wildcard folder name, e.g. name_m03* for position 3. It matches any capture time
            // that MakeCtPath appended after the position.
            string directory = patientName + "_m" + fmsPosition.ToString("00") + "*";
            // Always uses the CTData layout, whatever SaveType is, matching the folders MakeCtPath
            // creates.
            string searchPath = _ctDataPath + "\\" + GetCdxDataFolder(CdxSaveType.CDX_CTDATA, chartNo, patientName);

            // A patient with no CT folder yet counts as having no folder for any position.
            if (Directory.Exists(searchPath) == false)
            {
                return false;
            }

            // True as soon as one subfolder matches, whatever its time suffix.
            if (Directory.GetDirectories(searchPath, directory).Length == 0)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region File Method

        /// <summary>
        /// 저장 형식에 따른 Data 상대경로를 반환
        /// </summary>
        /// <param name="saveType">CdxSaveType.CDX_CHART_NAME 환자명차트번호, CdxSaveType.CDX_CTDATA CT 이미지 저장경로, 그 외 ImageData 저장경로</param>
        /// <param name="chartNo">차트번호</param>
        /// <param name="patientName">환자명</param>
        public static string GetCdxDataFolder(CdxSaveType saveType, string chartNo, string patientName)
        {
            string dir;
            // Trace for chart 12A: the CDX_CHART_NAME layout gives name12A\. The CT layout gives
            // CTData\20\name12A\, because the last two characters 2A become 20. Chart 7 pads to
            // 07, so the CT layout gives CTData\07\name7\.
            if (saveType == CdxSaveType.CDX_CHART_NAME) // "환자명차트번호"
            {
                // There is no bucket folder. The trailing backslash lets callers append a file
                // name directly.
                dir = patientName + chartNo + "\\";
            }
            else // "CTData\1A\환자명차트번호"
            {
                //차트번호 하나 짜리도 경로 만들어지도록..
                string padChartNo = chartNo.PadLeft(2, '0');
                // PadLeft guarantees at least two characters, so Substring never runs short. A
                // one-character chart gets a leading 0, and an empty chart gives 00.
                char[] last2 = padChartNo.Substring(padChartNo.Length - 2, 2).ToCharArray();

                // Any non-digit becomes '0', so the bucket folder is always two digits.
                if (char.IsDigit(last2[0]) == false)
                {
                    last2[0] = '0';
                }
                if (char.IsDigit(last2[1]) == false)
                {
                    last2[1] = '0';
                }

                // The two checked characters become the bucket folder name.
                string dir1 = new string(last2);

                if (saveType == CdxSaveType.CDX_CTDATA) // CT 이미지 저장 경로
                {
                    // CT layout: CTData, then the bucket, then name+chart, with a trailing
                    // backslash.
                    dir = @"CTData\" + dir1 + "\\" + patientName + chartNo + "\\";
                }
                else
                {
                    // Every layout other than CDX_CHART_NAME and CDX_CTDATA uses the ImageData
                    // root folder.
                    dir = @"ImageData\" + dir1 + "\\" + patientName + chartNo + "\\";
                }
            }

            return dir;
        }

        /// <summary>
        /// Returns a full path of the form
        /// root\folder\name_{deviceType}{position:00}_{yyyyMMdd}_{HHmmssfff}.ext and creates the
        /// folder first. With a one-letter deviceType, the second part has three characters.
        /// AddImageToXml reads that part as a kind letter plus a two-digit position.
        /// </summary>
        public string MakeImagePath(string chartNo, string patientName, string deviceType, DateTime dateTime, int imageType = 0, int fmsPosition = 1, string msec = "")
        {
            // Any imageType other than 0 or 1 keeps .jpg.
            string extension = ".jpg";
            if (imageType == 0) //Jpg
            {
                extension = ".jpg";
            }
            else if (imageType == 1) //Bmp
            {
                extension = ".bmp";
            }
            //assist jpg 생성시 파일 경쟁발생으로 인하여 밀리세컨드 중복일 경우 필요 msec 추가
            string mTime = dateTime.ToString("yyyyMMdd_HHmmssfff");
            // A three-character msec replaces the clock's milliseconds in the time part. Any other
            // length is ignored.
            if (msec.Length == 3)
            {
                mTime = dateTime.ToString("yyyyMMdd_HHmmss") + msec;
            }
            // Parts are joined with underscores because AddImageToXml splits the name on '_'. A
            // patient name containing '_' would therefore not match there.
            string imageName = patientName + "_" + deviceType + fmsPosition.ToString("00") + "_" + mTime + extension;
            // Folder layout follows SaveType; GetCdxDataFolder's result ends in a backslash, so
            // the file name joins directly.
            string imageDir = _imageDataPath + "\\" + GetCdxDataFolder(_saveType, chartNo, patientName);

            DirectoryInfo di = new DirectoryInfo(imageDir);
            // DirectoryInfo.Create also creates any missing parent folders.
            if (!di.Exists)
            {
                di.Create();
            }

            return imageDir + imageName;
        }

        /// <summary>
        /// CT 이미지 임시저장 경로를 구한 후 경로를 반환
        /// </summary>
        public string MakeCtPath(string chartNo, string patientName, DateTime dateTime, int fmsPosition = 1, string msec = "")
        {
            //20150126_185200370 밀리세컨드 발생
            string mTime = dateTime.ToString("yyyyMMdd_HHmmssfff");
            // Same millisecond override as in MakeImagePath.
            if (msec.Length == 3)
            {
                mTime = dateTime.ToString("yyyyMMdd_HHmmss") + msec;
            }
            // Names a folder, not a file: name_mNN_time. ExistsCtFmsPosition later matches it by
            // its name_mNN prefix.
            string ctDir = patientName + "_m" + fmsPosition.ToString("00") + "_" + mTime;
            // There is no trailing separator, because the returned path is the CT folder itself.
            string ctPath = _ctDataPath + "\\" + GetCdxDataFolder(CdxSaveType.CDX_CTDATA, chartNo, patientName) + ctDir;

            // The folder is created here, so the caller receives a path that already exists.
            DirectoryInfo di = new DirectoryInfo(ctPath);
            if (!di.Exists)
            {
                di.Create();
            }

            return ctPath;
        }

        /// <summary>
        /// Writes a JPEG thumbnail whose longer side is thumbSize and keeps the aspect ratio. It
        /// returns false and writes nothing for an empty path, a zero-length file, or an image
        /// under 4 pixels on a side. Any exception in the try block is logged and also returns
        /// false.
        /// </summary>
        public bool MakeThumbnailImage(string imagePath, int thumbSize, long quality, string thumbPath = "")
        {
            if (string.IsNullOrEmpty(imagePath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(thumbPath))
            {
                // By default the thumbnail sits beside the image, with .cti in place of its
                // extension; e.g. a.jpg becomes a.cti.
                int nIndex = imagePath.LastIndexOf('.');
                thumbPath = imagePath.Substring(0, nIndex) + ".cti";
            }

            Log clog = new Log(true);
            try
            {
                // FileShare.ReadWrite lets the file be read even while another handle has it open
                // for writing.
                using (FileStream fs = File.Open(imagePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    //특정 상황에 빈 파일(size=0)이 만들어져 이미지 변환에러가 발생하므로 처리
                    if (fs.Length == 0)
                    {
                        return false;
                    }

                    // The image reads from its stream while it lives, so the stream is closed after the image
                    using (Image orgImg = Image.FromStream(fs, true))
                    {
                        if (orgImg == null)
                        {
                            return false;
                        }

                        // Images smaller than 4 pixels on either side are not thumbnailed.
                        if (orgImg.Width < 4 || orgImg.Height < 4)
                        {
                            return false;
                        }

                        // Looks up the installed JPEG encoder, so the thumbnail is always
                        // JPEG-encoded whatever its extension.
                        ImageCodecInfo imageCoderInfo = GetEncoderInfo("image/jpeg");

                        System.Drawing.Imaging.Encoder qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
                        using (EncoderParameters encoderParameters = new EncoderParameters(1))
                        {
                            EncoderParameter qualityParameter = new EncoderParameter(qualityEncoder, quality);
                            encoderParameters.Param[0] = qualityParameter;

                            int dWidth;
                            int dHeight;
                            // Integer math truncates. For example, a 1200x1800 portrait at 450
                            // gives 300x450. A square image takes the else branch and gets
                            // thumbSize on both sides.
                            if (orgImg.Width > orgImg.Height)
                            {
                                dWidth = thumbSize;
                                dHeight = thumbSize * orgImg.Height / orgImg.Width;
                            }
                            else
                            {
                                dWidth = thumbSize * orgImg.Width / orgImg.Height;
                                dHeight = thumbSize;
                            }

                            //Image.GetThumbnailImage 는 Image 에서 지원한다
                            //Bitmap.GetThumbnailImage 와 같은 역할임
                            using (Image thumb = orgImg.GetThumbnailImage(dWidth, dHeight, () => false, IntPtr.Zero))
                            // A FileStream takes the backslash path on mono too (MONO_IOMAP); Save(string) would not
                            using (FileStream thumbStream = File.Create(thumbPath))
                            {
                                thumb.Save(thumbStream, imageCoderInfo, encoderParameters);
                            }

                            // The quality parameter is disposed before the parameter set's using
                            // block ends.
                            qualityParameter.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the source path and the exception message, then reports failure.
                clog.WriteLog(string.Format("[ERR] MakeThumbnail {0} error: {1}", imagePath, ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first installed encoder whose MIME type matches exactly, or null if there is
        /// none.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < encoders.Length; i++)
            {
                if (encoders[i].MimeType == mimeType)
                {
                    return encoders[i];
                }
            }
            return null;
        }

        #endregion

        #region XML Method

        /// <summary>
        /// 차트번호에 해당하는 ImageInfo.xml 파일을 환자 이미지 디렉토리에 생성함.
        /// </summary>
        /// <param name="chartNo">차트 번호</param>
        public bool CreateImageInfoXml(string chartNo)
        {
            // The chart number is quote-escaped before going into the WHERE clause that
            // SearchPatient appends.
            string searchExpression = string.Format("strChart = '{0}'", EscapeSqlLiteral(chartNo));
            DataTable dt = SearchPatient(searchExpression);
            // An unknown chart number returns false without touching any files.
            if (dt.Rows.Count == 0)
            {
                return false;
            }

            // Each matching row is handled on its own. Rows that share a chart but differ in name
            // map to different folders.
            foreach (DataRow row in dt.Rows)
            {
                string name = row["strPatientName"].ToString();
                string sex = row["strSex"].ToString();
                // dateBirth must hold a date, because the direct cast accepts nothing else.
                DateTime birth = (DateTime)row["dateBirth"];
                string firstName = row["strFirstName"].ToString();
                string lastName = row["strLastName"].ToString();

                // Uses the same layout as MakeImagePath, so this is the folder those images were
                // written to.
                string directory = GetCdxDataFolder(_saveType, chartNo, name);
                string fullPath = Path.Combine(_imageDataPath, directory);
                DirectoryInfo di = new DirectoryInfo(fullPath);

                // Patients with no image folder are skipped, and the method still returns true.
                if (!di.Exists)
                {
                    continue;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement rootElem = xmlDoc.CreateElement("ImageInfo"); //**.xml 최상위 노드를 지칭. 즉 최초 노드.
                xmlDoc.AppendChild(rootElem); //XML 문서에 최초 노드 추가

                {
                    XmlElement subElem = xmlDoc.CreateElement("Patient");
                    rootElem.AppendChild(subElem);

                    subElem.SetAttribute("Name", name);
                    subElem.SetAttribute("Chart", chartNo);
                    subElem.SetAttribute("Birth", birth.ToString("yyyy-MM-dd"));
                    subElem.SetAttribute("Sex", sex);
                    subElem.SetAttribute("FirstName", firstName);
                    subElem.SetAttribute("LastName", lastName);
                }

                // Adds the Images section to xmlDoc and returns the count code. An empty code
                // means nothing was listed and the database is left unchanged.
                string imageShort = AddImageToXml(xmlDoc, directory, name);
                if (imageShort != "")
                {
                    //DB Patient Table IMAGESHORT(Directory) Update
                    DbHelper dbh = CreateConnection();
                    // Stores the 28-character hexadecimal count code in strDirectory for every row
                    // with this chart number.
                    string updateQuery = string.Format("UPDATE patient SET strDirectory = '{0}' WHERE strChart = '{1}'", imageShort, EscapeSqlLiteral(chartNo));
                    dbh.ExecuteNonQuery(updateQuery);
                    dbh.CloseConnection();
                }

                string xmlFile = Path.Combine(fullPath, "ImageInfo.xml");
                string xmlFileTemp = Path.Combine(fullPath, "ImageInfoTemp.xml");

                // The new XML is saved to a temporary file first, so the old ImageInfo.xml is
                // deleted only after the new content is safely on disk.
                xmlDoc.Save(xmlFileTemp);
                if (File.Exists(xmlFile))
                {
                    File.Delete(xmlFile);
                }
                File.Move(xmlFileTemp, xmlFile);

                dt.Dispose();
            }

            return true;
        }

        /// <summary>
        /// ImageInfo.xml 에 Images 자식노드들을 생성.
        /// </summary>
        public string AddImageToXml(XmlDocument xmlDoc, string imageRelativePath, string dbPatientName)
        {
            // Returns an empty string when there is nothing to list: a null document, an empty
            // path, or an empty folder. Otherwise it appends Images with seven category children
            // and files each image into one by its name. It then returns the category counts.
            if (xmlDoc == null)
            {
                return "";
            }
            if (imageRelativePath == "")
            {
                return "";
            }

            // GetFiles throws if the folder is missing. CreateImageInfoXml checks that it exists
            // before calling.
            DirectoryInfo di = new DirectoryInfo(Path.Combine(_imageDataPath, imageRelativePath));
            FileInfo[] fileInfoList = di.GetFiles();
            if (fileInfoList.Length == 0)
            {
                return "";
            }

            // The document must already have a root element; CreateImageInfoXml adds ImageInfo
            // before calling.
            XmlElement rootElem = xmlDoc.DocumentElement;

            XmlElement imagesElem = xmlDoc.CreateElement("Images");
            rootElem.AppendChild(imagesElem);

            imagesElem.SetAttribute("Directory", imageRelativePath);

            XmlElement xrayElem = xmlDoc.CreateElement("XRAY");
            imagesElem.AppendChild(xrayElem);
            // CategoryID is the enum's numeric value in decimal.
            xrayElem.SetAttribute("CategoryID", ((int)CdxImageCategory.XRAY).ToString("D"));

            XmlElement oralElem = xmlDoc.CreateElement("ORAL");
            imagesElem.AppendChild(oralElem);
            oralElem.SetAttribute("CategoryID", ((int)CdxImageCategory.ORAL).ToString("D"));

            XmlElement panoElem = xmlDoc.CreateElement("PANO");
            imagesElem.AppendChild(panoElem);
            panoElem.SetAttribute("CategoryID", ((int)CdxImageCategory.PANO).ToString("D"));

            XmlElement cephElem = xmlDoc.CreateElement("CEPH");
            imagesElem.AppendChild(cephElem);
            cephElem.SetAttribute("CategoryID", ((int)CdxImageCategory.CEPH).ToString("D"));

            XmlElement dcamElem = xmlDoc.CreateElement("DCAM");
            imagesElem.AppendChild(dcamElem);
            dcamElem.SetAttribute("CategoryID", ((int)CdxImageCategory.DCAM).ToString("D"));

            XmlElement dscElem = xmlDoc.CreateElement("DSC");
            imagesElem.AppendChild(dscElem);
            dscElem.SetAttribute("CategoryID", ((int)CdxImageCategory.DSC).ToString("D"));

            XmlElement ctElem = xmlDoc.CreateElement("CT");
            imagesElem.AppendChild(ctElem);
            ctElem.SetAttribute("CategoryID", ((int)CdxImageCategory.CT).ToString("D"));

            // Image counter
            int xrayCount = 0;
            int oralCount = 0;
            int panoCount = 0;
            int cephCount = 0;
            int dcamCount = 0;
            int dscCount = 0;
            int ctCount = 0;

            foreach (FileInfo fi in fileInfoList)
            {
                string extension = fi.Extension;
                // Only these three extensions are listed. The comparison is case-sensitive, so
                // .JPG is passed over.
                if (extension != ".jpg" && extension != ".bmp" && extension != ".dcm")
                {
                    continue;
                }

                // A DICOM image is listed without a thumbnail: the image decoder cannot read it
                if (MakeThumbnail && extension != ".dcm")
                {
                    // The thumbnail is rewritten on every pass. If it fails, the image is left out
                    // of the index.
                    bool rtn = MakeThumbnailImage(fi.FullName, ThumbnailSize, ThumbnailQuality);
                    if (rtn == false)
                    {
                        //Original image read error..
                        continue;
                    }
                }

                string fileName = fi.Name;
                fileName = fileName.Substring(0, fileName.LastIndexOf('.'));
                // For example, name_p01_YYYYMMDD_HHmmssfff.jpg splits into the parts name, p01,
                // the date and the time. That gives kind p, position 1, FileName date_time.jpg,
                // and an ImageID of the date and time run together.
                string[] nameParts = fileName.Split('_'); //filename 을 '_' 로 분리

                // Names with fewer than four parts are skipped. Any extra parts after the time are
                // ignored.
                if (nameParts.Length < 4)
                {
                    continue;
                }

                // The name part must equal the database name, ignoring case.
                if (string.Compare(nameParts[0], dbPatientName, true) != 0)
                {
                    continue;
                }

                string imageCode = nameParts[1];
                string imageDate = nameParts[2];
                string imageTime = nameParts[3];

                char imageKind = ' ';
                string fmsNoText = imageCode;

                // Only a three-character code carries a kind letter. Any other length is read
                // whole as the position, and the kind stays ' ', which lands in XRAY.
                if (imageCode.Length == 3)
                {
                    imageKind = imageCode[0];
                    fmsNoText = imageCode.Substring(1, 2);
                }

                // A position that is not numeric makes int.Parse throw FormatException, which ends
                // the whole pass.
                int fmsno = int.Parse(fmsNoText);
                string imagename = imageDate + "_" + imageTime + extension;
                string imageid = imageDate + imageTime;

                XmlElement imageElem = xmlDoc.CreateElement("Image");
                imageElem.SetAttribute("Fms", fmsno.ToString());
                imageElem.SetAttribute("FileName", imagename);
                imageElem.SetAttribute("ImageID", imageid);

                // Each case ends with continue, which moves on to the next file. Kinds a and j are
                // not listed here because AddCtSubImageToXml nests them under their CT parent. Any
                // unmatched kind falls through to XRAY.
                switch (imageKind)
                {
                    case 'a':
                    case 'j':
                        continue;

                    case 'c':
                        oralElem.AppendChild(imageElem);
                        oralCount++;
                        continue;

                    case 'd':
                        dscElem.AppendChild(imageElem);
                        dscCount++;
                        continue;

                    case 'h': // 세팔로 AP 그레이
                        cephElem.AppendChild(imageElem);
                        cephCount++;
                        continue;

                    case 'i': // 세팔로 모델
                        dcamElem.AppendChild(imageElem);
                        dcamCount++;
                        continue;

                    case 'p':
                        panoElem.AppendChild(imageElem);
                        panoCount++;
                        continue;

                    case 'm':
                        // Only positions 1 to 80 are listed as CT parents.
                        if (fmsno < 1 || fmsno > 80) // 임시저장 예외처리
                        {
                            continue;
                        }

                        imageElem.SetAttribute("CTType", "-1"); // 0 : 원본이미지, 1 : 캡쳐, -1 : 부모(임시저장)
                        ctElem.AppendChild(imageElem);

                        // Adds the matching j and a files for this position as children of this CT
                        // entry.
                        AddCtSubImageToXml(imageElem, imageRelativePath, dbPatientName, fmsno); // 원본
                        AddCtSubImageToXml(imageElem, imageRelativePath, dbPatientName, fmsno, 1); // 캡쳐(영상처리)
                        ctCount++;
                        continue;
                }

                xrayElem.AppendChild(imageElem);
                xrayCount++;
            }

            // Counts are written only after every file has been sorted.
            xrayElem.SetAttribute("Count", xrayCount.ToString());
            oralElem.SetAttribute("Count", oralCount.ToString());
            panoElem.SetAttribute("Count", panoCount.ToString());
            cephElem.SetAttribute("Count", cephCount.ToString());
            dcamElem.SetAttribute("Count", dcamCount.ToString());
            dscElem.SetAttribute("Count", dscCount.ToString());
            ctElem.SetAttribute("Count", ctCount.ToString());

            // Each count becomes at least four uppercase hex digits, with CT placed before DCAM
            // and DSC. For example, 3 XRAY and 1 PANO give 0003 0000 0001 then four 0000 groups,
            // with no spaces.
            return string.Format("{0:X4}{1:X4}{2:X4}{3:X4}{4:X4}{5:X4}{6:X4}",
                                                xrayCount, oralCount, panoCount, cephCount, ctCount, dcamCount, dscCount);
        }

        /// <summary>
        /// ImageInfo.xml 의 CT 촬영 Image 노드에 하위 Image 노드들을 생성.
        /// </summary>
        /// <param name="xmlElem">CT 촬영에 대한 Image 노드</param>
        /// <param name="imageRelativePath">ImageData 기준 환자 이미지 디렉토리 상대경로</param>
        /// <param name="dbPatientName">환자 이름</param>
        /// <param name="fmsPos">CT 촬영기 고유값</param>
        /// <param name="ctType">0: 원본, 1 : 보정된 캡쳐</param>
        public void AddCtSubImageToXml(XmlElement xmlElem, string imageRelativePath, string dbPatientName, int fmsPos, int ctType = 0)
        {
            // Returns without changes for a null element or an empty path.
            if (xmlElem == null)
            {
                return;
            }
            if (imageRelativePath == "")
            {
                return;
            }

            // ctType 1 selects Capture with a-kind files. Any other value uses Project with j-kind
            // files but still records the given value in CTType.
            string actionElement = "Project";
            string subPath = "j";
            if (ctType == 1)
            {
                actionElement = "Capture";
                subPath = "a";
            }

            // For example, position 5 with ctType 0 gives the pattern *_j05_*.
            string pattern = "*_" + subPath + fmsPos.ToString("D2") + "_*";

            DirectoryInfo di = new DirectoryInfo(Path.Combine(_imageDataPath, imageRelativePath));
            FileInfo[] fileInfoList = di.GetFiles(pattern);
            if (fileInfoList.Length == 0)
            {
                return;
            }
            foreach (FileInfo fi in fileInfoList)
            {
                string extension = fi.Extension;
                // Same extension and name checks as in AddImageToXml.
                if (extension != ".jpg" && extension != ".bmp" && extension != ".dcm")
                {
                    continue;
                }

                string fileName = fi.Name;
                fileName = fileName.Substring(0, fileName.LastIndexOf('.'));
                string[] nameParts = fileName.Split('_');

                if (nameParts.Length < 4)
                {
                    continue;
                }

                if (string.Compare(nameParts[0], dbPatientName, true) != 0)
                {
                    continue;
                }

                string imageCode = nameParts[1];
                string imageDate = nameParts[2];
                string imageTime = nameParts[3];

                char imageKind = ' ';
                string fmsNoText = imageCode;
                if (imageCode.Length == 3)
                {
                    imageKind = imageCode[0];
                    fmsNoText = imageCode.Substring(1, 2);
                }

                string imagename = imageDate + "_" + imageTime + extension;
                string imageid = imageDate + imageTime;

                // The indexer returns the first child element with this name. It is created once
                // and then reused, so all files of one kind share a single Project or Capture
                // node.
                XmlElement actionElem = xmlElem[actionElement];
                if (actionElem == null)
                {
                    actionElem = xmlElem.OwnerDocument.CreateElement(actionElement);
                    xmlElem.AppendChild(actionElem);
                }

                XmlElement subElem = xmlElem.OwnerDocument.CreateElement("Image");
                actionElem.AppendChild(subElem);

                // Fms comes from the fmsPos argument, not from the file name.
                subElem.SetAttribute("Fms", fmsPos.ToString());
                subElem.SetAttribute("FileName", imagename);
                subElem.SetAttribute("ImageID", imageid);
                subElem.SetAttribute("CTType", ctType.ToString());
            }
        }

        #endregion
    }
}
