/*
 * Shows a form with three charts that summarise rows of the imageinfo table for one year picked
 * from a drop-down list. The first pie counts rows per modality_t, the second counts rows per
 * manufacutrermodelnm_t, and a column chart counts each modality's rows per month. Construction
 * builds the controls and styles the charts, fills the year list from the database, and then
 * applies localized titles. Selecting a year, including the first one, which is selected during
 * construction, reruns every query through an AccessDB or SqlServerDB helper chosen by
 * _DatabaseType. Each query method opens its own helper and closes it afterwards, and a database
 * error inside a try block is shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Helper;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;

namespace talviTra
{
	public class FrmChart : Form
	{
        #region Variable Zone
        /// <summary>
        /// Looks up the localized chart titles, legend headers and month names from the
        /// talviTra.FrmChart resources, using the thread's CurrentUICulture at the moment of each
        /// lookup.
        /// </summary>
        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("talviTra.FrmChart", System.Reflection.Assembly.GetExecutingAssembly());  
        /// <summary>
        /// _dbfilefullpath is only checked for existence in ComboInit, and only when the type is
        /// MDB; _connectionString is passed to every helper that this form creates.
        /// </summary>
        private String _dbfilefullpath, _connectionString;
        /// <summary>
        /// Every query method tests only for MDB, so any other value sends the queries to
        /// SqlServerDB. The parameterless constructor never assigns this field, so it keeps the
        /// enum's default value there.
        /// </summary>
        private DATABASETYPE _DatabaseType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its text is the selected year, which becomes the prefix or date bounds of every chart
        /// query.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxYearSelect;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartScanTypeCount;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartScanTypeMonthCount;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartModelNameCount;
        #endregion

        #region Constructors Zone
        /// <summary>
        /// Sets the UI culture from settings, works out the database location from an ini file next
        /// to the executable, and then builds the form.
        /// </summary>
        public FrmChart()
        {
            #region Set Language
            // Upper-casing makes the match case-insensitive, so "Korean" matches "KOREAN". Any
            // other value, including an empty one, falls through to en-US. The culture has to be
            // set before Initialize, because both the designer's ApplyResources calls and
            // UpdateUIResource read it.
            String language = Properties.Settings.Default.Language.ToUpper();
            if (language == "KOREAN")
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ko-KR");
            else if (language == "CHINESESIMP")
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            else
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            #endregion

            // Reads the DBPath entry in the PATH section of cdx.ini. The literal path is passed as
            // the third argument.
            GalriTra.Common.Ini ini = new GalriTra.Common.Ini(Application.StartupPath + @"\cdx.ini");
            String path = ini.GetString("PATH", "DBPath", @"D:\LanvoNix\CDX-View\patients2.mdb");

            // Keeps the folder part of the configured path, including its trailing backslash, and
            // appends ImageInfo.mdb. For example, C:\data\patients2.mdb becomes
            // C:\data\ImageInfo.mdb. If the path has no backslash, LastIndexOf returns -1 and the
            // +1 makes the prefix empty, which leaves just ImageInfo.mdb.
            _dbfilefullpath = path.Substring(0, path.LastIndexOf("\\") + 1) + "ImageInfo.mdb";
            // Builds a Jet OLE DB 4.0 connection string that points at the derived file.
            _connectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source="+ _dbfilefullpath;

            Initialize();
        }

        /// <summary>
        /// The caller supplies the path, connection string and database type directly. This
        /// constructor leaves the thread's UI culture as it is, so resources load in whatever
        /// culture is already current.
        /// </summary>
        public FrmChart(String dbpath, String connectionString, DATABASETYPE databasetype)
        {
            _dbfilefullpath = dbpath;
            _connectionString = connectionString;
            _DatabaseType = databasetype;
            Initialize();
        }

        /// <summary>
        /// The order matters here. InitializeComponent creates the charts and their ChartArea1,
        /// Legend1, Series1 and title that the setting methods index by name.
        /// chartScanTypeMonthCountSetting adds the five legend columns that UpdateUIResource
        /// indexes from 0 to 4. ComboInit selects the first year, which fires SelectedIndexChanged,
        /// so the charts are filled before the form is shown.
        /// </summary>
        private void Initialize()
        {
            InitializeComponent();

            // Replaces whatever icon the designer resources applied with the JALRAREN_SEARCH
            // resource.
            Icon = talviTra.Properties.Resources.JALRAREN_SEARCH;

            
            commonChartSetting(chartScanTypeCount);
            commonChartSetting(chartModelNameCount);
            commonChartSetting(chartScanTypeMonthCount);

            chartScanTypeCountSetting();
            chartModelNameCountSetting();
            chartScanTypeMonthCountSetting();

            ComboInit();
            UpdateUIResource();
        }
        #endregion

        #region Update UI Language
        /// <summary>
        /// Rewrites the form caption, the three chart titles and the monthly legend headers from
        /// m_ResourceManager in the current UI culture. It can be called again after the culture
        /// changes. It relies on Titles[0] from InitializeComponent and on the monthly legend
        /// holding exactly the columns color, name, avg, total and min, in that order, as
        /// chartScanTypeMonthCountSetting adds them.
        /// </summary>
        public void UpdateUIResource()
        {
            #region Chart
            chartScanTypeCount.Titles[0].Text = m_ResourceManager.GetString("chartScanTypeCount.TitleText");
            chartModelNameCount.Titles[0].Text = m_ResourceManager.GetString("chartModelNameCount.TitleText");
            chartScanTypeMonthCount.Titles[0].Text = m_ResourceManager.GetString("chartScanTypeMonthCount.TitleText");
            chartScanTypeMonthCount.Legends[0].CellColumns[0].HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextColor");
            chartScanTypeMonthCount.Legends[0].CellColumns[1].HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextName");
            chartScanTypeMonthCount.Legends[0].CellColumns[2].HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextAvg");
            chartScanTypeMonthCount.Legends[0].CellColumns[3].HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextTotal");
            chartScanTypeMonthCount.Legends[0].CellColumns[4].HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextMin");
            #endregion

            this.Text = m_ResourceManager.GetString("$this.Text");   
        }
        #endregion 

        #region General Method
        /// <summary>
        /// Fills the year drop-down with the distinct first four characters of studydate_t, newest
        /// first, so index 0 is the latest year. A value such as 20110315 contributes 2011. For an
        /// Access database, a missing connection string or a missing file returns at once, which
        /// leaves the list empty and the charts unfilled.
        /// </summary>
        private void ComboInit()
        {
            if (_DatabaseType == Helper.DATABASETYPE.MDB)
            {
                // File.Exists returns false for a null or empty path, so this check also covers a
                // path that was never set.
                if (String.IsNullOrEmpty(_connectionString) || !System.IO.File.Exists(_dbfilefullpath))
                    return;
            }

            String strQuery = "select distinct left(studydate_t, 4) from imageinfo order by left(studydate_t, 4) desc";
            DbHelper db = null;
            try
            {
                if (_DatabaseType == Helper.DATABASETYPE.MDB)
                    db = new AccessDB(_connectionString);
                else
                    db = new SqlServerDB(_connectionString);

                // GetString(0) expects the first column to be text. The using block closes the
                // reader before the helper's connection is closed.
                using (DbDataReader reader = (DbDataReader)db.ExecuteDataReader(strQuery, false))
                {
                    while (reader.Read())
                    {
                        comboBoxYearSelect.Items.Add(reader.GetString(0));
                    }
                }
                db.CloseConnection();
                db.Dispose();
            }
            catch (Exception e)
            {
                // An exception from the constructor, the query or the reader skips the normal
                // close at the end of the try block, so the helper is disposed here instead.
                if (db != null) db.Dispose();
                MessageBox.Show("Error:" + e);
            }

            // With no years loaded, nothing is selected, so no chart query runs.
            if (comboBoxYearSelect.Items.Count < 1)
                return;
            // Setting the index raises SelectedIndexChanged, and that event is what loads the
            // charts for this year.
            comboBoxYearSelect.SelectedIndex = 0;
        }

        /// <summary>
        /// Refreshes all three charts for the year in the combo box. An empty text means no year
        /// was loaded, so it returns before any query is built from it.
        /// </summary>
        private void ChartDataLoading()
        {
            if (String.IsNullOrEmpty(comboBoxYearSelect.Text))
                return;

            chartDataSetting();
            chartScanTypeMonthCountDataSetting();
        }

        /// <summary>
        /// Applies the same border skin, gradient background and axis colours to one chart. It
        /// expects the chart to have an area named ChartArea1, which InitializeComponent gives to
        /// all three. The 64 in the first argument of FromArgb is the alpha, so those area and grid
        /// colours are about a quarter opaque.
        /// </summary>
        private void commonChartSetting(System.Windows.Forms.DataVisualization.Charting.Chart chart)
        {
            chart.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chart.BackColor = System.Drawing.Color.FromArgb(211, 223, 240);
            chart.BackSecondaryColor = System.Drawing.Color.White;
            chart.BackHatchStyle = System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle.None;
            chart.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            chart.BorderlineColor = System.Drawing.Color.FromArgb(26, 59, 105);
            chart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chart.BorderlineWidth = 2;
            chart.ChartAreas["ChartArea1"].BackColor = System.Drawing.Color.FromArgb(64, 165, 191, 228);
            chart.ChartAreas["ChartArea1"].BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            chart.ChartAreas["ChartArea1"].BackSecondaryColor = System.Drawing.Color.Transparent;
            chart.ChartAreas["ChartArea1"].BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chart.ChartAreas["ChartArea1"].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chart.ChartAreas["ChartArea1"].ShadowColor = System.Drawing.Color.Transparent;
            chart.ChartAreas["ChartArea1"].AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chart.ChartAreas["ChartArea1"].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chart.ChartAreas["ChartArea1"].AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chart.ChartAreas["ChartArea1"].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
        }

        /// <summary>
        /// Configures the modality pie. Slice labels use chart keywords, so a modality CT with 42
        /// rows shows as "CT (42)", and the tooltips show each slice's share as a percentage.
        /// </summary>
        private void chartScanTypeCountSetting()
        {
            chartScanTypeCount.Series["Series1"].Label = "#VALX (#VALY)";
            chartScanTypeCount.Series["Series1"].ToolTip = "Percent: #PERCENT";
            chartScanTypeCount.Series["Series1"].LegendToolTip = "#LABEL is #PERCENT";
            chartScanTypeCount.Series["Series1"].LabelToolTip = "#PERCENT";
            chartScanTypeCount.Series["Series1"].Color = System.Drawing.Color.Transparent;

            foreach (System.Windows.Forms.DataVisualization.Charting.Series item in chartScanTypeCount.Series)
            {

                // Keeps each series' RGB components and sets alpha to 220 out of 255. For Series1,
                // set to Transparent just above, that RGB is Transparent's own.
                item.Color = Color.FromArgb(220, item.Color.R, item.Color.G, item.Color.B);
            }
            // These 3D settings take effect because InitializeComponent enables Area3DStyle on
            // this chart's area.
            chartScanTypeCount.ChartAreas["ChartArea1"].Area3DStyle.Inclination = 45;
            chartScanTypeCount.ChartAreas["ChartArea1"].Area3DStyle.IsClustered = true;
            chartScanTypeCount.ChartAreas["ChartArea1"].Area3DStyle.IsRightAngleAxes = false;
            chartScanTypeCount.ChartAreas["ChartArea1"].Area3DStyle.Perspective = 50;
            chartScanTypeCount.ChartAreas["ChartArea1"].Area3DStyle.Rotation = 30;
            chartScanTypeCount.ChartAreas["ChartArea1"].Area3DStyle.WallWidth = 0;

            chartScanTypeCount.Legends["Legend1"].BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Styles the model-name pie the same way as the modality pie. The difference is the
        /// PieLabelStyle custom property of Outside, which places slice labels outside the pie.
        /// </summary>
        private void chartModelNameCountSetting()
        {
            chartModelNameCount.Series["Series1"].Label = "#VALX (#VALY)";
            chartModelNameCount.Series["Series1"].ToolTip = "#PERCENT";
            chartModelNameCount.Series["Series1"].LegendToolTip = "#LABEL is #PERCENT";
            chartModelNameCount.Series["Series1"].LabelToolTip = "#LABEL is #PERCENT";
            chartModelNameCount.Series["Series1"]["PieLabelStyle"] = "Outside";

            foreach (System.Windows.Forms.DataVisualization.Charting.Series item in chartModelNameCount.Series)
            {

                // Sets alpha to 220 while keeping each series' own RGB, the same as for the
                // modality pie.
                item.Color = Color.FromArgb(220, item.Color.R, item.Color.G, item.Color.B);
            }
            chartModelNameCount.ChartAreas["ChartArea1"].Area3DStyle.Inclination = 45;
            chartModelNameCount.ChartAreas["ChartArea1"].Area3DStyle.IsClustered = true;
            chartModelNameCount.ChartAreas["ChartArea1"].Area3DStyle.IsRightAngleAxes = false;
            chartModelNameCount.ChartAreas["ChartArea1"].Area3DStyle.Perspective = 50;
            chartModelNameCount.ChartAreas["ChartArea1"].Area3DStyle.Rotation = 30;
            chartModelNameCount.ChartAreas["ChartArea1"].Area3DStyle.WallWidth = 0;

            chartModelNameCount.Legends["Legend1"].BackColor = System.Drawing.Color.Transparent;

        }

        /// <summary>
        /// Turns the monthly chart into a flat chart with one X label per month, and builds a table
        /// legend whose columns show each series' symbol, name, average, total and minimum. It must
        /// run only once, because each call appends five more legend columns.
        /// </summary>
        private void chartScanTypeMonthCountSetting()
        {
            
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].Area3DStyle.Rotation = 10;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].Area3DStyle.Inclination = 10;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].Area3DStyle.IsRightAngleAxes = false;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].Area3DStyle.Enable3D = false;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].Area3DStyle.IsClustered = false;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].AxisX.IsLabelAutoFit = false;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].AxisX.LabelStyle.IsStaggered = false;
            // An interval of 1 with auto-fit off keeps all twelve month labels, one per column
            // group, instead of letting the chart skip some.
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].AxisX.Interval = 1;
            chartScanTypeMonthCount.ChartAreas["ChartArea1"].AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;

            chartScanTypeMonthCount.Legends["Legend1"].BackColor = System.Drawing.Color.Transparent;
            chartScanTypeMonthCount.Legends["Legend1"].BorderWidth = 0;
            chartScanTypeMonthCount.Legends["Legend1"].ShadowOffset = 2;

            //If there are more legend cells than can be displayed they will be overlapping each other. You can change this behaviour with the following line:
            chartScanTypeMonthCount.Legends["Legend1"].LegendStyle = System.Windows.Forms.DataVisualization.Charting.LegendStyle.Table;
            chartScanTypeMonthCount.Legends["Legend1"].TableStyle = System.Windows.Forms.DataVisualization.Charting.LegendTableStyle.Auto;

            //Since the chart area isn't that high you should probably have the legend on the right side of the chart. 
            chartScanTypeMonthCount.Legends["Legend1"].Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Right;
            chartScanTypeMonthCount.Legends["Legend1"].Alignment = System.Drawing.StringAlignment.Near;
            // An empty name keeps the legend docked outside the plot area instead of drawing it
            // over the columns.
            chartScanTypeMonthCount.Legends["Legend1"].InsideChartArea = "";
            chartScanTypeMonthCount.Legends["Legend1"].HeaderSeparator = System.Windows.Forms.DataVisualization.Charting.LegendSeparatorStyle.Line;
            chartScanTypeMonthCount.Legends["Legend1"].HeaderSeparatorColor = System.Drawing.Color.Gray;

            //Finally we add the legend cells. We have the coloured box with SeriesSymbol. The column for the name of the series (Text). And one column for each summary value of the series.
            //The #AVG{N2}, #TOTAL{N1} and #MIN{N1} are macros that are replaced with the average, total and min values by the chart.
            // color
            System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellColor = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
            legendCellColor.ColumnType = System.Windows.Forms.DataVisualization.Charting.LegendCellColumnType.SeriesSymbol;
            // Header texts are set here in the current culture, and UpdateUIResource sets them
            // again by column index.
            legendCellColor.HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextColor");
            legendCellColor.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
            chartScanTypeMonthCount.Legends["Legend1"].CellColumns.Add(legendCellColor);
            
            // name
            System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellText = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
            legendCellText.ColumnType = System.Windows.Forms.DataVisualization.Charting.LegendCellColumnType.Text;
            legendCellText.HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextName");
            // #LEGENDTEXT is a chart keyword that expands to the series name, which is the
            // modality value.
            legendCellText.Text = "#LEGENDTEXT";
            legendCellText.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
            chartScanTypeMonthCount.Legends["Legend1"].CellColumns.Add(legendCellText);
            // AVG
            System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellAvg = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
            legendCellAvg.Text = "#AVG{N2}";
            legendCellAvg.HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextAvg");
            legendCellAvg.Name = "AvgColumn";
            legendCellAvg.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
            chartScanTypeMonthCount.Legends["Legend1"].CellColumns.Add(legendCellAvg);
            
            // Total 
            System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellTotal = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
            legendCellTotal.Text = "#TOTAL{N1}";
            legendCellTotal.HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextTotal");
            legendCellTotal.Name = "TotalColumn";
            legendCellTotal.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
            chartScanTypeMonthCount.Legends["Legend1"].CellColumns.Add(legendCellTotal);

            // Min
            System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellMin = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
            legendCellMin.Text = "#MIN{N1}";
            legendCellMin.HeaderText = m_ResourceManager.GetString("chartScanTypeMonthCount.LegendTextMin");
            legendCellMin.Name = "MinColumn";
            legendCellMin.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
            chartScanTypeMonthCount.Legends["Legend1"].CellColumns.Add(legendCellMin);

        }
        

        /// <summary>
        /// Rebinds both pies for the selected year. Both queries run over one open helper, each
        /// with its own reader. LIKE with the year plus % matches any studydate_t that starts with
        /// that year, so the prefix 2011 matches 20110315. Each query groups on one column and
        /// counts index_n, giving one row per modality or model with its count.
        /// </summary>
        private void chartDataSetting()
        {
            String strQuery = "SELECT modality_t, count(index_n) as cnt FROM imageinfo where studydate_t like '" + comboBoxYearSelect.Text + "%' group by modality_t  order by modality_t ; ";
            DbHelper db = null;
            try
            {
                if (_DatabaseType == Helper.DATABASETYPE.MDB)
                    db = new AccessDB(_connectionString);
                else
                    db = new SqlServerDB(_connectionString);

                using (DbDataReader reader = (DbDataReader)db.ExecuteDataReader(strQuery, false))
                {
                    // DataBindXY takes the X values from modality_t and the Y values from cnt of
                    // the same reader, so each group becomes one pie slice.
                    chartScanTypeCount.Series["Series1"].Points.DataBindXY(reader, "modality_t", reader, "cnt");
                }
                
                // The reader from the first query is already disposed here, so the second query
                // can run on the same helper.
                strQuery = "SELECT manufacutrermodelnm_t, count(index_n) as cnt FROM imageinfo where studydate_t like '" + comboBoxYearSelect.Text + "%' group by manufacutrermodelnm_t  order by manufacutrermodelnm_t ; ";
                using (DbDataReader reader = (DbDataReader)db.ExecuteDataReader(strQuery, false))
                {
                    chartModelNameCount.Series["Series1"].Points.DataBindXY(reader, "manufacutrermodelnm_t", reader, "cnt");
                }

                db.CloseConnection();
                db.Dispose();
                
                
            }
            catch (Exception e)
            {
                // An error from either query lands here, so the second pie can keep its earlier
                // points if the first query fails.
                if (db != null) db.Dispose();
                MessageBox.Show("Error:" + e);
                return;
            }
           
        }

        /// <summary>
        /// Rebuilds the monthly column chart from scratch. The query returns one row per modality
        /// and twelve columns of counts, one column per month. The month column names come from
        /// resources, so the X labels appear in the UI language.
        /// </summary>
        private void chartScanTypeMonthCountDataSetting()
        {
            // Clearing removes the designer's Series1 and the previous year's series, so the loop
            // below can add one series per modality without duplicate names.
            chartScanTypeMonthCount.Series.Clear();
            String strQuery;
            String Year = comboBoxYearSelect.Text;
            String nextYear = "";
            // The year after the selected one is the exclusive upper bound of December, e.g. Year
            // "2011" gives nextYear "2012", so December counts dates from '20111201' up to, but
            // not including, '20120101'. Convert.ToInt32 throws if the combo text is not a number,
            // and this line sits outside the try block.
            nextYear = (Convert.ToInt32(Year) + 1).ToString();
            // Both branches count the same thing. Each month sums 1 for every row whose
            // studydate_t text falls in the range from the first of that month up to, but not
            // including, the first of the next month. The ranges compare strings, so they assume
            // YYYYMMDD text: 20110315 is at least 20110301 and less than 20110401, so it counts
            // for March. There is no WHERE clause, so a modality with no rows in the year still
            // appears, with twelve zero counts.
            if (_DatabaseType == Helper.DATABASETYPE.MDB)
            {
                strQuery = " SELECT modality_t, " +
                    " sum(iif(studydate_t >= '" + Year + "0101' and studydate_t < '" + Year + "0201', 1, 0)) as "+ m_ResourceManager.GetString("Month.January")  + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0201' and studydate_t < '" + Year + "0301', 1, 0)) as "+ m_ResourceManager.GetString("Month.February") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0301' and studydate_t < '" + Year + "0401', 1, 0)) as "+ m_ResourceManager.GetString("Month.March") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0401' and studydate_t < '" + Year + "0501', 1, 0)) as "+ m_ResourceManager.GetString("Month.April") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0501' and studydate_t < '" + Year + "0601', 1, 0)) as "+ m_ResourceManager.GetString("Month.May") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0601' and studydate_t < '" + Year + "0701', 1, 0)) as "+ m_ResourceManager.GetString("Month.June") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0701' and studydate_t < '" + Year + "0801', 1, 0)) as "+ m_ResourceManager.GetString("Month.July") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0801' and studydate_t < '" + Year + "0901', 1, 0)) as "+ m_ResourceManager.GetString("Month.August") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "0901' and studydate_t < '" + Year + "1001', 1, 0)) as "+ m_ResourceManager.GetString("Month.September") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "1001' and studydate_t < '" + Year + "1101', 1, 0)) as "+ m_ResourceManager.GetString("Month.October") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "1101' and studydate_t < '" + Year + "1201', 1, 0)) as "+ m_ResourceManager.GetString("Month.November") + ", " +
                    " sum(iif(studydate_t >= '" + Year + "1201' and studydate_t < '" + nextYear + "0101', 1, 0)) as "+ m_ResourceManager.GetString("Month.December") + "  " +
                    " FROM imageinfo  group by modality_t  order by modality_t ";
            }
            else
            {

                // The SQL Server form uses CASE WHEN instead of iif and puts each localized month
                // name in square brackets as a column alias. The Access form uses the names as
                // bare aliases.
                strQuery = " SELECT modality_t, " +
                " sum(case when (studydate_t >= '" + Year + "0101' and studydate_t < '" + Year + "0201') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.January") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0201' and studydate_t < '" + Year + "0301') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.February") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0301' and studydate_t < '" + Year + "0401') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.March") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0401' and studydate_t < '" + Year + "0501') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.April") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0501' and studydate_t < '" + Year + "0601') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.May") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0601' and studydate_t < '" + Year + "0701') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.June") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0701' and studydate_t < '" + Year + "0801') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.July") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0801' and studydate_t < '" + Year + "0901') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.August") + "], " +
                " sum(case when (studydate_t >= '" + Year + "0901' and studydate_t < '" + Year + "1001') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.September") + "], " +
                " sum(case when (studydate_t >= '" + Year + "1001' and studydate_t < '" + Year + "1101') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.October") + "], " +
                " sum(case when (studydate_t >= '" + Year + "1101' and studydate_t < '" + Year + "1201') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.November") + "], " +
                " sum(case when (studydate_t >= '" + Year + "1201' and studydate_t < '" + nextYear + "0101') then 1 else 0 end) as [" + m_ResourceManager.GetString("Month.December") + "]  " +
                " FROM imageinfo  group by modality_t  order by modality_t ";
            }
            
            DbHelper db = null;
            try
            {
                if (_DatabaseType == Helper.DATABASETYPE.MDB)
                    db = new AccessDB(_connectionString);
                else
                    db = new SqlServerDB(_connectionString);
                // Column 0 of the result is modality_t, and columns 1 to 12 hold the months from
                // January to December in query order.
                DataSet dataSet = db.ExecuteDataSet(strQuery, false);

                //Show the result in the chart
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    //Each row is a new data series
                    String scanType = row["modality_t"].ToString();
                    // Each modality gets its own column series, named by its modality_t value, and
                    // the legend lists it under that name.
                    chartScanTypeMonthCount.Series.Add(scanType);
                    chartScanTypeMonthCount.Series[scanType].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
                    // The DrawingStyle custom property of Cylinder draws each column with cylinder
                    // shading.
                    chartScanTypeMonthCount.Series[scanType]["DrawingStyle"] = "Cylinder";
                    chartScanTypeMonthCount.Series[scanType]["PointDepth"] = "200";
                    chartScanTypeMonthCount.Series[scanType]["GapDepth"] = "200";

                    // The loop starts at column 1 to skip modality_t, so each series gets twelve
                    // points in calendar order.
                    for (int i = 1; i < dataSet.Tables[0].Columns.Count; i++)
                    {
                        //Each column is a new datapoint in the series
                        String strMonth = dataSet.Tables[0].Columns[i].ColumnName;
                        // The type of the SUM result depends on the database, and Convert.ToInt32
                        // turns it into an int for the Y value.
                        int intCount = Convert.ToInt32(row[strMonth]);
                        chartScanTypeMonthCount.Series[scanType].Points.AddXY(strMonth, intCount);
                    }
                }

                db.CloseConnection();
                db.Dispose();

            }
            catch (Exception e)
            {
                // The series were already cleared before the query, so after an error the chart
                // keeps only the series added before the failure.
                if (db != null) db.Dispose();
                MessageBox.Show("Error:" + e);
                return;
            }
        }

        /// <summary>
        /// Runs once when ComboInit selects the first year, and again each time the user picks
        /// another year.
        /// </summary>
        private void comboBoxYearSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChartDataLoading();
        }
        #endregion

        #region Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container if it exists, then lets the base Form
            // release the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A white top panel holds the year list, whose DropDownList style
        /// limits its text to the years loaded by ComboInit. A table puts the two pies side by side
        /// in row 0 and the monthly chart in row 1 across both columns. Each chart gets the area,
        /// legend and series names that the setting methods look up. The title texts set here are
        /// replaced by UpdateUIResource.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChart));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title3 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxYearSelect = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chartScanTypeCount = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartScanTypeMonthCount = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartModelNameCount = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartScanTypeCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartScanTypeMonthCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartModelNameCount)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.comboBoxYearSelect);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // comboBoxYearSelect
            // 
            resources.ApplyResources(this.comboBoxYearSelect, "comboBoxYearSelect");
            this.comboBoxYearSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYearSelect.FormattingEnabled = true;
            this.comboBoxYearSelect.Name = "comboBoxYearSelect";
            this.comboBoxYearSelect.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearSelect_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.chartScanTypeCount, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chartScanTypeMonthCount, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chartModelNameCount, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // chartScanTypeCount
            // 
            chartArea1.Area3DStyle.Enable3D = true;
            chartArea1.Name = "ChartArea1";
            this.chartScanTypeCount.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chartScanTypeCount, "chartScanTypeCount");
            legend1.Name = "Legend1";
            this.chartScanTypeCount.Legends.Add(legend1);
            this.chartScanTypeCount.Name = "chartScanTypeCount";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartScanTypeCount.Series.Add(series1);
            title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "ScanTypeShutterCount";
            title1.Text = "ScanType Shutter Count";
            this.chartScanTypeCount.Titles.Add(title1);
            // 
            // chartScanTypeMonthCount
            // 
            chartArea2.Name = "ChartArea1";
            this.chartScanTypeMonthCount.ChartAreas.Add(chartArea2);
            this.tableLayoutPanel1.SetColumnSpan(this.chartScanTypeMonthCount, 2);
            resources.ApplyResources(this.chartScanTypeMonthCount, "chartScanTypeMonthCount");
            legend2.Name = "Legend1";
            this.chartScanTypeMonthCount.Legends.Add(legend2);
            this.chartScanTypeMonthCount.Name = "chartScanTypeMonthCount";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.chartScanTypeMonthCount.Series.Add(series2);
            title2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title2.Name = "ScanTypeShutterCount";
            title2.Text = "ScanType Shutter Count";
            this.chartScanTypeMonthCount.Titles.Add(title2);
            // 
            // chartModelNameCount
            // 
            chartArea3.Area3DStyle.Enable3D = true;
            chartArea3.Name = "ChartArea1";
            this.chartModelNameCount.ChartAreas.Add(chartArea3);
            resources.ApplyResources(this.chartModelNameCount, "chartModelNameCount");
            legend3.Name = "Legend1";
            this.chartModelNameCount.Legends.Add(legend3);
            this.chartModelNameCount.Name = "chartModelNameCount";
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series3.Legend = "Legend1";
            series3.Name = "Series1";
            this.chartModelNameCount.Series.Add(series3);
            title3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title3.Name = "ModalNameShutterCount";
            title3.Text = "ModalName Shutter Count";
            this.chartModelNameCount.Titles.Add(title3);
            // 
            // FrmChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Name = "FrmChart";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartScanTypeCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartScanTypeMonthCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartModelNameCount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
