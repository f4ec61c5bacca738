/*
 * Builds a statistics window that counts stored images by scan type and device model over a date
 * range, reading either an Access database file or a SQL Server database chosen by an ini setting.
 * The constructor sets the UI culture from saved settings and builds the connection string. For
 * SQL Server it first reads an encrypted login file and may show a login dialog. It then
 * normalises model names in ImageInfo and fills the search bar's combo boxes. A search builds one
 * WHERE clause shared by a grouped count query and a detail query, and CalcTotal adds per-modality
 * subtotals and a grand total before the grid shows them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.Common;
using System.Drawing;
using talviTra.Properties;
using Helper;
using System.Threading;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Reflection;
using GalriTra.Common;

namespace talviTra
{
  public partial class FrmStatistics : Form
  {
    /// <summary>
    /// Path of ImageInfo.mdb, taken from the folder of the patient database path in the ini file.
    /// It is used for the Access connection and the file checks, and is passed to the chart window.
    /// </summary>
    private string _DBPath = "";
    /// <summary>
    /// Connection string shared by every database call in this form and by the chart window. For
    /// SQL Server it is rebuilt whenever the login dialog returns new values.
    /// </summary>
    private string _connectionString = "";

    /// <summary>
    /// Read from the MODE/Database ini entry. It chooses between the AccessDB and SqlServerDB
    /// helpers and between the two detail query dialects.
    /// </summary>
    private DATABASETYPE _DatabaseType;

    /// <summary>
    /// Filled by ReadSqlLoginInfo and replaced by the login dialog's result. It keeps its default
    /// values when the login file is absent.
    /// </summary>
    private LoginInfo _LoginInfo;

    private Log log = new Log(true);

    /// <summary>
    /// Looks up strings in the current thread UI culture, so texts only change when
    /// UpdateUIResource runs after a culture switch.
    /// </summary>
    ResourceManager m_ResourceManager = new ResourceManager("talviTra.FrmStatistics", Assembly.GetExecutingAssembly());
    /// <summary>
    /// The single open chart window, or null when none is open; frmChart_FormClosed resets it.
    /// </summary>
    private FrmChart frmChart;

    /// <summary>
    /// Set by the constructor when SQL login is abandoned; FrmStatistics_Load reads it and exits
    /// the application.
    /// </summary>
    private bool isCancelLogin = false;

    public FrmStatistics()
    {
      // The culture has to be set before InitializeComponent, because ApplyResources reads
      // resources in the current UI culture. Any value other than the two listed falls back to
      // en-US.
      string language = Settings.Default.Language.ToUpper();

      if (language == "KOREAN")
      {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
      }
      else if (language == "CHINESESIMP")
      {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
      }
      else
      {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
      }

      InitializeComponent();
      this.Icon = Resources.JALRAREN_SEARCH;

      // The menu check marks mirror the same setting, so exactly one language item starts checked.
      if (language == "KOREAN")
      {
        log.WriteLog("[INF] Language: KOREAN");
        this.koreanToolStripMenuItem.CheckState = CheckState.Checked;
        this.englishToolStripMenuItem.CheckState = CheckState.Unchecked;
        this.chineseSimplifiedToolStripMenuItem.CheckState = CheckState.Unchecked;
      }
      else if (language == "CHINESESIMP")
      {
        log.WriteLog("[INF] Language: CHINESESIMP");
        this.koreanToolStripMenuItem.CheckState = CheckState.Unchecked;
        this.englishToolStripMenuItem.CheckState = CheckState.Unchecked;
        this.chineseSimplifiedToolStripMenuItem.CheckState = CheckState.Checked;
      }
      else
      {
        log.WriteLog("[INF] Language: ENGLISH");
        this.koreanToolStripMenuItem.CheckState = CheckState.Unchecked;
        this.englishToolStripMenuItem.CheckState = CheckState.Checked;
        this.chineseSimplifiedToolStripMenuItem.CheckState = CheckState.Unchecked;

      }

      // Missing ini entries fall back to the defaults passed to GetString and GetInt.
      Ini ini = new Ini(Application.StartupPath + "\\cdx.ini");
      string patientDbPath = ini.GetString("PATH", "DBPath", @"D:\LanvoNix\CDX-View\patients2.mdb");
      // Keeps everything up to and including the last backslash. For example,
      // C:\data\patients2.mdb becomes C:\data\ImageInfo.mdb. With no backslash, LastIndexOf gives
      // -1 and the result is just ImageInfo.mdb.
      _DBPath = patientDbPath.Substring(0, patientDbPath.LastIndexOf(@"\") + 1) + "ImageInfo.mdb";
      // The integer is cast straight to the enum; any value other than MSSQL takes the Access
      // branch below.
      _DatabaseType = (DATABASETYPE)ini.GetInt("MODE", "Database", 0);

      if (_DatabaseType == DATABASETYPE.MSSQL)
      {
        ReadSqlLoginInfo(ref _LoginInfo);
        string auth = "";
        // Integrated security is used only when Authentication is 1 and both the server and
        // database names are present. Otherwise the stored user id and password are inserted, even
        // when they are empty.
        if (_LoginInfo.Authentication == 1 && !string.IsNullOrEmpty(_LoginInfo.ServerName) && !string.IsNullOrEmpty(_LoginInfo.DBName))
        {
          auth = "Trusted_Connection = Yes;";
        }
        else
        {
          auth = "User Id=" + _LoginInfo.UserID + ";Password=" + _LoginInfo.Password + ";";
        }

        _connectionString = "Data Source=" + _LoginInfo.ServerName + ";Initial Catalog=" + _LoginInfo.DBName + ";" + auth;

        // A stored login is tried first. If it is rejected and the login dialog is cancelled, the
        // flag makes the Load handler exit the application.
        if (!SQLLogin(!string.IsNullOrEmpty(_LoginInfo.ServerName)))
        {
          isCancelLogin = true;
        }
      }
      else
      {
        // An Access file is opened through the Jet OLE DB provider at the derived ImageInfo.mdb
        // path.
        _connectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + _DBPath;
      }

      // Runs before the combo boxes are filled, so the corrected model names are the ones offered
      // in the model list.
      CheckDeviceModelName();

      // The search handler and the combo contents are set up only when a connection was obtained.
      if (!isCancelLogin)
      {
        ucImageTypeReportSearchBar1.SearchClickedEvent += new ucImageTypeReportSearchBar.SearchClickedHandler(this.ucImageTypeReportSearchBar1_SearchClickedEvent);
        // Both arrays begin with "ALL". In Access mode either may be null when the database file
        // is missing.
        ucImageTypeReportSearchBar1.InitComboBox(GetScanTypeArray(), GetModelNameArray());
        this.ucImageTypeReportGridView1.titleColor = talviTra.Properties.Settings.Default.titleColor;
        this.ucImageTypeReportGridView1.subtitleColor = talviTra.Properties.Settings.Default.subtitleColor;
      }
    }

    /// <summary>
    /// With isFirstCheck true, the current connection string is tried first and the dialog is
    /// skipped on success. After OK, the string is rebuilt from the entered values and tested. On
    /// failure the method calls itself with false, showing the dialog again until a connection
    /// works or the user cancels, which returns false.
    /// </summary>
    private bool SQLLogin(bool isFirstCheck)
    {
      FrmSqlLogin frmSqlLogin = new FrmSqlLogin(_LoginInfo);

      if (isFirstCheck)
      {
        if (TestConnection(_connectionString))
          return true;
      }

      if (frmSqlLogin.ShowDialog() == DialogResult.OK)
      {
        // The dialog's values replace the stored login info, so the rebuilt string and the chart
        // window both use them.
        _LoginInfo = frmSqlLogin._logininfo;
        frmSqlLogin.Close();
        frmSqlLogin.Dispose();

        if (_LoginInfo.Authentication == 1)
        {
          _connectionString = "Data Source=" + _LoginInfo.ServerName + ";Initial Catalog=" + _LoginInfo.DBName + ";Trusted_Connection = Yes;";
        }
        else
        {
          _connectionString = "Data Source=" + _LoginInfo.ServerName + ";Initial Catalog=" + _LoginInfo.DBName + ";User Id=" + _LoginInfo.UserID + ";Password=" + _LoginInfo.Password + ";";
        }

        if (TestConnection(_connectionString))
        {
          return true;
        }

        return SQLLogin(false);
      }
      else
      {
        frmSqlLogin.Close();
        frmSqlLogin.Dispose();
      }

      return false;
    }

    /// <summary>
    /// Appends a five-second timeout to the given string, so the string must already end with a
    /// semicolon, as every string built in this form does. Success is judged by the connection
    /// state after OpenConnection, not by the exception. The helper is disposed in both branches.
    /// </summary>
    public bool TestConnection(string connectionString, bool isShowMsg = false)
    {
      SqlServerDB _dbhelper = new SqlServerDB(connectionString + "Connection Timeout=5");
      try
      {
        _dbhelper.OpenConnection();
      }
      catch (Exception)
      {
        // OpenConnection has shown the error and thrown it; the connection stays Closed.
      }

      if (_dbhelper.Connection.State == System.Data.ConnectionState.Closed)
      {
        _dbhelper.Dispose();
        if(isShowMsg)
        {
          System.Windows.Forms.MessageBox.Show("Connection Fail");
        }
        return false;
      }
      else
      {
        _dbhelper.Dispose();
        if(isShowMsg)
        {
          System.Windows.Forms.MessageBox.Show("Connection Success");
        }
        return true;
      }
    }

    /// <summary>
    /// CEPH 모델명이 비어 있거나 PANO 모델명이 이전 이름인 경우 현재 모델명으로 갱신
    /// </summary>
    private void CheckDeviceModelName()
    {
      // The wait cursor stays up while the two select-and-update pairs run, and is restored at the
      // end.
      this.Cursor = Cursors.WaitCursor;

      DbHelper _dbhelper;
      if (_DatabaseType == DATABASETYPE.MDB)
      {
        _dbhelper = new AccessDB(_connectionString);
      }
      else
      {
        _dbhelper = new SqlServerDB(_connectionString);
      }

      // Selects CEPH rows whose model name is empty; the update below runs only if at least one
      // such row exists.
      string cmdText = string.Format("SELECT ManufacutrerModelNm_T FROM ImageInfo WHERE Modality_T = '{0}' and ManufacutrerModelNm_T = ''", MODALITY_T.CEPH);
      DataTable dt = _dbhelper.ExecuteDataTable(cmdText);

      if (dt.Rows.Count > 0)
      {
        log.WriteLog("[INF] Found empty model name (CEPH): " + dt.Rows.Count);

        // The empty CEPH model names are all set to one fixed current model name.
        string columnData = string.Format("ManufacutrerModelNm_T = 'LanvoNix Smart Cephalo'");
        string cmdUpdateText = string.Format("UPDATE ImageInfo SET {0} WHERE Modality_T = '{1}' and ManufacutrerModelNm_T = ''", columnData, MODALITY_T.CEPH);
        _dbhelper.ExecuteNonQuery(cmdUpdateText);
      }

      // Same pattern for PANO rows that still carry the old model name; they are renamed to the
      // new one.
      cmdText = string.Format("SELECT ManufacutrerModelNm_T FROM ImageInfo WHERE Modality_T = '{0}' and ManufacutrerModelNm_T = 'LanvoNix HD Plus Panorama'", MODALITY_T.PANO);
      DataTable dtPano = _dbhelper.ExecuteDataTable(cmdText);

      if (dtPano.Rows.Count > 0)
      {
        log.WriteLog("[INF] Found old model name 'LanvoNix HD Plus Panorama' (PANO): " + dtPano.Rows.Count);

        string columnData = string.Format("ManufacutrerModelNm_T = 'LanvoNix Smart Panorama'");
        string cmdUpdateText = string.Format("UPDATE ImageInfo SET {0} WHERE Modality_T = '{1}' and ManufacutrerModelNm_T = 'LanvoNix HD Plus Panorama'", columnData, MODALITY_T.PANO);
        _dbhelper.ExecuteNonQuery(cmdUpdateText);
      }

      // The one helper serves all four statements and is closed and disposed only after the last
      // of them.
      _dbhelper.CloseConnection();
      _dbhelper.Dispose();

      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Reads the encrypted login file from the startup folder and decrypts it into a buffer of the
    /// same length. It writes the plain bytes to a temporary file so the Ini reader can parse them,
    /// copies the LoginInfo section into logininfo, and deletes the file. When the login file is
    /// missing, logininfo is left untouched.
    /// </summary>
    private void ReadSqlLoginInfo(ref LoginInfo logininfo)
    {
      FileInfo fileinfo = new FileInfo(Application.StartupPath + "\\login.ixi");

      if (!fileinfo.Exists)
      {
        return;
      }

      FileStream fs = fileinfo.OpenRead();

      // The output buffer has the same length as the encrypted input, and the whole of it is
      // written to the temporary file.
      byte[] data1 = new byte[fs.Length];
      byte[] data2 = new byte[fs.Length];

      fs.Read(data1, 0, (int)fs.Length);
      fs.Close();

      try
      {
        // If decryption throws, the message is shown and the buffer is still written and parsed,
        // so entries that cannot be read take the defaults given below.
        MyCryptoApiDll.DecryptData(data1, data2, "YOUR_LOGIN_FILE_KEY", (uint)data1.Length);
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      string strTempDirName = Path.GetTempPath();
      // GetTempFileName creates a new empty file with a unique name, and OpenWrite writes into it
      // from the start.
      string tempFileName = Path.GetTempFileName();
      FileInfo tempFileInfo = new FileInfo(tempFileName);
      FileStream wfs = tempFileInfo.OpenWrite();
      wfs.Write(data2, 0, data2.Length);
      wfs.Close();

      // Missing keys fall back to empty strings, 0 or false.
      Ini myini = new Ini(tempFileName);
      logininfo.ServerName = myini.GetString("LoginInfo", "ServerName", "");
      logininfo.DBName = myini.GetString("LoginInfo", "DBName", "");
      logininfo.Authentication = myini.GetInt("LoginInfo", "Authentication", 0);
      logininfo.AutoLogin = myini.GetBool("LoginInfo", "AutoLogin", false);
      logininfo.SaveUserID = myini.GetBool("LoginInfo", "SaveUserID", false);
      logininfo.SavePassword = myini.GetBool("LoginInfo", "SavePassword", false);
      logininfo.UserID = myini.GetString("LoginInfo", "UserID", "");
      logininfo.Password = myini.GetString("LoginInfo", "Password", "");

      // The temporary file is deleted only after every value has been read from it.
      tempFileInfo.Delete();
    }

    /// <summary>
    /// Reassigns every menu, tab and caption text from m_ResourceManager in the current UI culture.
    /// It then asks both user controls and any open chart window to do the same. The language menu
    /// handlers call it after switching the culture.
    /// </summary>
    private void UpdateUIResource()
    {
      this.menuStrip1.Text = m_ResourceManager.GetString("menuStrip1.Text");
      this.fileToolStripMenuItem.Text = m_ResourceManager.GetString("fileToolStripMenuItem.Text");
      this.exitToolStripMenuItem.Text = m_ResourceManager.GetString("exitToolStripMenuItem.Text");
      this.viewToolStripMenuItem.Text = m_ResourceManager.GetString("viewToolStripMenuItem.Text");
      this.chartGraphViewToolStripMenuItem.Text = m_ResourceManager.GetString("chartGraphViewToolStripMenuItem.Text");
      this.languageToolStripMenuItem.Text = m_ResourceManager.GetString("languageToolStripMenuItem.Text");
      this.englishToolStripMenuItem.Text = m_ResourceManager.GetString("englishToolStripMenuItem.Text");
      this.koreanToolStripMenuItem.Text = m_ResourceManager.GetString("koreanToolStripMenuItem.Text");
      this.chineseSimplifiedToolStripMenuItem.Text = m_ResourceManager.GetString("chineseSimplifiedToolStripMenuItem.Text");
      this.HelpToolStripMenuItem.Text = m_ResourceManager.GetString("HelpToolStripMenuItem.Text");
      this.infoToolStripMenuItem.Text = m_ResourceManager.GetString("infoToolStripMenuItem.Text");
      this.tabPageImgTypeReport.Text = m_ResourceManager.GetString("tabPageImgTypeReport.Text");
      this.Text = m_ResourceManager.GetString("$this.Text");

      ucImageTypeReportGridView1.UpdateUIResource();
      ucImageTypeReportSearchBar1.UpdateUIResource();

      if (frmChart != null)
      {
        frmChart.UpdateUIResource();
      }
    }

    #region MDB
    /// <summary>
    /// In Access mode it returns null without querying when the path is empty or the file is
    /// missing, logging each case. Otherwise it returns "ALL" followed by the kept modalities. For
    /// example, rows for PANO, an unknown value, CT and another unknown value give ALL, PANO,
    /// OTHER, CT. On a query error it logs and shows the error, then returns the list built so far.
    /// </summary>
    private object[] GetScanTypeArray()
    { // db에 modality_t 값들 중에서 CEPH, PANO, XRAY, CT를 제외한 나머지 값들을 'OTHER'이라는 값으로 대체.
      if (_DatabaseType == DATABASETYPE.MDB)
      {
        if (string.IsNullOrEmpty(_DBPath))
        {
          log.WriteLog("[ERR] DB Path is Null. DB Path: " + _DBPath);
          return null;
        }

        if (!File.Exists(_DBPath))
        {
          log.WriteLog("[ERR] DB file not Exist. DB Path: " + _DBPath);
          return null;
        }
      }

      ArrayList al = new ArrayList();
      
      try
      {
        DbHelper dbHelper = null;
        if (_DatabaseType == DATABASETYPE.MDB)
        {
          dbHelper = new AccessDB(_connectionString);
        }
        else
        {
          dbHelper = new SqlServerDB(_connectionString);
        }

        DbDataReader dr = (DbDataReader)dbHelper.ExecuteDataReader("select distinct modality_t from imageinfo", false);

        al.Add("ALL");
        // The outer loop reads each result set and moves on with NextResult, stopping when HasRows
        // reports no rows.
        while (dr.HasRows)
        {
          while (dr.Read())
          {
            string mod = dr[0].ToString();
            if (mod == MODALITY_T.PANO || mod == MODALITY_T.CEPH || mod == MODALITY_T.XRAY || mod == MODALITY_T.CT)
            {
              al.Add(dr[0].ToString());
            }
            else if (!al.Contains("OTHER"))
            {
              al.Add("OTHER");
            }
          }

          dr.NextResult();
        }

        dr.Close();
        dr.Dispose();
        dbHelper.CloseConnection();
        dbHelper.Dispose();

        log.WriteLog("[INF] ScanTypeCombo Fill");
      }
      catch (Exception e)
      {
        log.WriteLog("[ERR] ScanTypeCombo Fill:" + e);
        MessageBox.Show("Error:" + e);
      }

      return al.ToArray();
    }

    /// <summary>
    /// Has the same shape as GetScanTypeArray, but in Access mode it returns null without logging.
    /// Empty or whitespace-only model names are skipped, so "ALL" is the only entry that is not a
    /// model name.
    /// </summary>
    private object[] GetModelNameArray()
    { // modelname들 중 중복 제거하여 combobox에 추가.
      if (_DatabaseType == DATABASETYPE.MDB)
      {
        if (string.IsNullOrEmpty(_DBPath) || !File.Exists(_DBPath))
        {
          return null;
        }
      }

      ArrayList al = new ArrayList();

      try
      {
        DbHelper dbHelper = null;
        if (_DatabaseType == DATABASETYPE.MDB)
        {
          dbHelper = new AccessDB(_connectionString);
        }
        else
        {
          dbHelper = new SqlServerDB(_connectionString);
        }        

        DbDataReader dr = (DbDataReader)dbHelper.ExecuteDataReader("select distinct manufacutrermodelnm_t from imageinfo", false);

        al.Add("ALL");

        while (dr.HasRows)
        {
          while (dr.Read())
          {
            if (!string.IsNullOrWhiteSpace(dr[0].ToString()))
            {
              al.Add(dr[0].ToString());
            }
          }

          dr.NextResult();
        }

        dr.Close();
        dr.Dispose();
        dbHelper.CloseConnection();
        dbHelper.Dispose();

        log.WriteLog("[INF] ModelNameCombo Fill");
      }
      catch (Exception e)
      {
        log.WriteLog("[ERR] ModelNameCombo Fill:" + e);
        MessageBox.Show("Error:" + e);
      }

      return al.ToArray();
    }
    #endregion MDB

    /// <summary>
    /// Builds one WHERE clause from the search bar's values and runs two queries with it. The
    /// detail rows go into the grid's dtDetail, and the grouped counts pass through CalcTotal into
    /// the main grid.
    /// </summary>
    private void ucImageTypeReportSearchBar1_SearchClickedEvent(ucImageTypeReportSearchBarArgs e)
    {
      log.WriteLog("[INF] Search Button Click");

      string whereStr = "";

      // Dates are compared as yyyyMMdd text in studydate_t, and between includes both ends.
      string stDate = e.StDate.ToString("yyyyMMdd");
      string endDate = e.EndDate.ToString("yyyyMMdd");

      whereStr = " where studydate_t between '" + stDate + "' and '" + endDate + "' ";

      // A known modality filters on that value, OTHER excludes the four known ones, and ALL or any
      // other value adds no modality filter.
      switch (e.ScanType)
      {
        case MODALITY_T.CEPH:
        case MODALITY_T.PANO:
        case MODALITY_T.XRAY:
        case MODALITY_T.CT:
          whereStr += " and modality_t = '" + e.ScanType + "' ";
          break;
        case "OTHER":
          whereStr += " and modality_t not in ('" + MODALITY_T.PANO + "', '" + MODALITY_T.CEPH + "', '" + MODALITY_T.XRAY + "', '" + MODALITY_T.CT + "') ";
          break;
        case "ALL":
          break;
      }

      // "ALL" still excludes rows with an empty model name, which matches the model list since it
      // never offers blanks. A chosen name has its single quotes doubled so it stays one string
      // literal, and null becomes an empty name.
      if (e.ModelName == "ALL")
      {
        whereStr += " and manufacutrermodelnm_t <> '' ";
      }
      else
      {
        whereStr += " and manufacutrermodelnm_t = '" + (e.ModelName ?? "").Replace("'", "''") + "' ";
      }


      DataTable dt = new DataTable();
      DataTable dt2 = new DataTable();

      // Rows are grouped and ordered by modality, then model; CalcTotal relies on this order to
      // emit one subtotal per modality.
      string _query = "select modality_t, manufacutrermodelnm_t, count(id) as cnt from imageinfo" + whereStr + " group by modality_t, manufacutrermodelnm_t order by modality_t, manufacutrermodelnm_t ";
      string _query2 = "";

      if (_DatabaseType == DATABASETYPE.MDB)
      {
        // The Access query formats the date and time with character masks. whereStr always ends in
        // a space, so "order by" can follow it directly.
        _query2 = "select modality_t, manufacutrermodelnm_t, chartno_t, patientnm_t, format(studydate_t, '@@@@-@@-@@') as scandate, format(studytime_t, '@@:@@:@@ @@@') as scantime from imageinfo" + whereStr + "order by modality_t, manufacutrermodelnm_t ";
      }
      else // mssql
      {
        // The SQL Server query gives the same output shape by slicing strings: the date into 4, 2
        // and 2 characters, and the time into 2, 2 and 2 plus its last three characters.
        _query2 = "select modality_t, manufacutrermodelnm_t, chartno_t, patientnm_t, (left(studydate_t, 4) + '-' + SUBSTRING(StudyDate_T, 5, 2) + '-' + RIGHT(StudyDate_T,2)) as scandate, (left(studytime_t, 2) + ':' + SUBSTRING(studytime_t, 3, 2) + ':' + SUBSTRING(studytime_t, 5, 2) + ' ' + RIGHT(studytime_t, 3)) as scantime from imageinfo" + whereStr + "order by modality_t, manufacutrermodelnm_t ";
      }

      log.WriteLog("[INF] qeury : [" + _query + "]");
      log.WriteLog("[INF] detail qeury : [" + _query2 + "]");

      DbHelper dbHelper;
      if (_DatabaseType == DATABASETYPE.MDB)
      {
        dbHelper = new AccessDB(_connectionString);
      }
      else
      {
        dbHelper = new SqlServerDB(_connectionString);
      }

      // The same helper runs both queries, and dtDetail is assigned before the main grid is
      // refreshed.
      dt2 = dbHelper.ExecuteDataTable(_query2, false);
      dt = dbHelper.ExecuteDataTable(_query, false);
      dbHelper.Dispose();
      ucImageTypeReportGridView1.dtDetail = dt2;
      ucImageTypeReportGridView1.UpdateMainDataGridView(CalcTotal(dt));
    }

    /// <summary>
    /// Walks the ordered count rows and copies each one. It adds a subtotal row whenever the
    /// modality changes and after the last row, then appends one grand-total row. Example: (A, m1,
    /// 3), (A, m2, 2), (B, m3, 4) give those rows with "A subtotal 5" after m2, "B subtotal 4"
    /// after m3, and a total of 9. An empty table returns an empty array with no total row.
    /// </summary>
    private object[] CalcTotal(DataTable dt)
    {
      string tempModality = "";
      string modality;
      long tempTotal = 0;
      long grandTotal = 0;

      ArrayList al = new ArrayList();

      for (int i = 0; i < dt.Rows.Count; i++)
      {
        DataRow row = dt.Rows[i];

        modality = row["modality_t"].ToString();

        // The i != 0 check stops a subtotal from being emitted before the first row, while
        // tempModality is still empty.
        if (tempModality != modality && (i != 0))
        {
          object[] subtotalRow = { tempModality, m_ResourceManager.GetString("subTotalText"), tempTotal };
          al.Add(subtotalRow);
          tempTotal = 0;
        }

        tempModality = modality;

        // Each count is converted with Convert.ToInt32, then added to a long running subtotal and
        // to the grand total.
        tempTotal += Convert.ToInt32(row["cnt"]);
        grandTotal += Convert.ToInt32(row["cnt"]);

        al.Add(row.ItemArray);

        // The last row closes the final modality group, because no later row will trigger the
        // change check.
        if (i == dt.Rows.Count - 1)
        {
          object[] subtotalRow = { tempModality, m_ResourceManager.GetString("subTotalText"), tempTotal };
          al.Add(subtotalRow);
        }
      }

      if (dt.Rows.Count > 0)
      {
        object[] totalRow = { m_ResourceManager.GetString("TotalText"), "", grandTotal };
        al.Add(totalRow);
      }

      return al.ToArray();
    }

    /// <summary>
    /// Application.Exit raises FormClosing, so the colours and settings are still saved on this
    /// path.
    /// </summary>
    private void exitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      log.WriteLog("[INF] Exit Menu Click");
      Application.Exit();
    }

    private void infoToolStripMenuItem_Click(object sender, EventArgs e)
    {
      log.WriteLog("[INF] Info Menu Click");
      string appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
      string strAppCopyright;
      string strAppProductName;
      string strAppCompanyName;

      Type attributeType = typeof(System.Reflection.AssemblyCopyrightAttribute);
      object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(attributeType, false);
      if (attributes.Length != 0)
      {
        strAppCopyright = ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
      }
      else
      {
        strAppCopyright = System.String.Empty;
      }

      attributeType = typeof(System.Reflection.AssemblyCompanyAttribute);
      attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(attributeType, false);
      if (attributes.Length != 0)
      {
        strAppCompanyName = ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company;
      }
      else
      {
        strAppCompanyName = System.String.Empty;
      }

      attributeType = typeof(System.Reflection.AssemblyProductAttribute);
      attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(attributeType, false);
      if (attributes.Length != 0)
      {
        strAppProductName = ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
      }
      else
      {
        strAppProductName = System.String.Empty;
      }

      MessageBox.Show(strAppProductName + " " + appVersion + "\n\n" + strAppCompanyName + " " + strAppCopyright);
    }

    /// <summary>
    /// Saving here also stores any language chosen from the menu, because the language handlers
    /// only set Settings.Default.Language without calling Save.
    /// </summary>
    private void FrmStatistics_FormClosing(object sender, FormClosingEventArgs e)
    {
      talviTra.Properties.Settings.Default.titleColor = this.ucImageTypeReportGridView1.titleColor;
      talviTra.Properties.Settings.Default.subtitleColor = this.ucImageTypeReportGridView1.subtitleColor;
      talviTra.Properties.Settings.Default.Save();
      log.WriteLog("-----------------------------------------------------");
      log.WriteLog("                  talviTra End                  ");
      log.WriteLog("=====================================================");
    }

    private void chartGraphViewToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      log.WriteLog("[INF] ChartGraph View Menu Click");
      // Only one chart window exists at a time; a later click focuses it. The chart receives the
      // path, connection string and database type current when it is created.
      if (frmChart == null)
      {
        frmChart = new FrmChart(_DBPath, _connectionString, _DatabaseType);
        frmChart.FormClosed += new FormClosedEventHandler(frmChart_FormClosed);
        frmChart.Show();
      }
      else
      {
        frmChart.Focus();
      }
    }

    /// <summary>
    /// Clearing the reference lets the next menu click create a fresh chart window.
    /// </summary>
    private void frmChart_FormClosed(object sender, FormClosedEventArgs e)
    {
      frmChart = null;
    }

    /// <summary>
    /// The new culture affects the visible texts only through UpdateUIResource, and the language
    /// setting is written to disk when the form closes.
    /// </summary>
    private void englishToolStripMenuItem_Click(object sender, EventArgs e)
    {
      log.WriteLog("[INF] English Menu Click");
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

      Settings.Default.Language = "ENGLISH";

      this.koreanToolStripMenuItem.CheckState = CheckState.Unchecked;
      this.englishToolStripMenuItem.CheckState = CheckState.Checked;
      this.chineseSimplifiedToolStripMenuItem.CheckState = CheckState.Unchecked;
      UpdateUIResource();
    }

    private void koreanToolStripMenuItem_Click(object sender, EventArgs e)
    {
      log.WriteLog("[INF] Koean Menu Click");
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");

      Settings.Default.Language = "KOREAN";

      this.koreanToolStripMenuItem.CheckState = CheckState.Checked;
      this.englishToolStripMenuItem.CheckState = CheckState.Unchecked;
      this.chineseSimplifiedToolStripMenuItem.CheckState = CheckState.Unchecked;
      UpdateUIResource();
    }

    private void chineseSimplifiedToolStripMenuItem_Click(object sender, EventArgs e)
    {
      log.WriteLog("[INF] Chinese Simplified Menu Click");
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");

      Settings.Default.Language = "CHINESESIMP";

      this.koreanToolStripMenuItem.CheckState = CheckState.Unchecked;
      this.englishToolStripMenuItem.CheckState = CheckState.Unchecked;
      this.chineseSimplifiedToolStripMenuItem.CheckState = CheckState.Checked;
      UpdateUIResource();
    }

    /// <summary>
    /// Exits here rather than in the constructor, because the form is already being shown by the
    /// time Load runs.
    /// </summary>
    private void FrmStatistics_Load(object sender, EventArgs e)
    {
      if (isCancelLogin)
      {
        Application.Exit();
      }
    }

    /// <summary>
    /// The export is handed to the grid control, which holds the displayed rows.
    /// </summary>
    private void exportToExcelToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.ucImageTypeReportGridView1 != null)
      {
        ucImageTypeReportGridView1.SaveToExcel();
      }
    }

    private void exportToCSVToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.ucImageTypeReportGridView1 != null)
      {
        ucImageTypeReportGridView1.SaveToCsv();
      }
    }
  }
}
