/*
 * Tests the talviTra statistics form against a TalviTraServer loaded with nine ImageInfo rows. The
 * tests cover login, renaming of device model names on start, search by date range, scan type and
 * model, and the link between the summary grid and the detail grid. They also cover CSV and Excel
 * export, switching between English and Korean, row colours saved to settings, and the info box.
 * Dialogs answers the login, save, colour and message dialogs the form opens, in the order they
 * were queued.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using talviTra;
using Xunit;

namespace GalriTra.Tests.TalviTra
{
    public class TalviTraJobTests
    {
        // Nine images: two renamed at start, one out of the searched range (CT 2022), one with no
        // model (never counted by the ALL model choice), one of another scan type (DCAM = OTHER).
        private const string Rows =
            "INSERT INTO ImageInfo VALUES (1, 1, 'PANO', 'LanvoNix HD Plus Panorama', '101', 'Kim', '20230105', '093015120');\n" +
            "INSERT INTO ImageInfo VALUES (2, 2, 'PANO', 'LanvoNix Smart Panorama', '102', 'Lee', '20230110', '101502310');\n" +
            "INSERT INTO ImageInfo VALUES (3, 3, 'CEPH', '', '101', 'Kim', '20230110', '093512440');\n" +
            "INSERT INTO ImageInfo VALUES (4, 4, 'XRAY', 'Sensor A', '103', 'Park', '20230201', '110020500');\n" +
            "INSERT INTO ImageInfo VALUES (5, 5, 'XRAY', 'Sensor B', '104', 'Choi', '20230202', '153010220');\n" +
            "INSERT INTO ImageInfo VALUES (6, 6, 'XRAY', 'Sensor B', '105', 'Jung', '20230203', '090000100');\n" +
            "INSERT INTO ImageInfo VALUES (7, 7, 'DCAM', 'Camera', '105', 'Jung', '20230204', '154500030');\n" +
            "INSERT INTO ImageInfo VALUES (8, 8, 'CT', 'CT 3D', '102', 'Lee', '20221231', '111500900');\n" +
            "INSERT INTO ImageInfo VALUES (9, 9, 'XRAY', '', '103', 'Park', '20230205', '084510870');\n";

        /// <summary>
        /// Always searches 2023-01-01 to 2023-02-28, which excludes the CT row dated 20221231. Only
        /// the scan type and model vary between callers.
        /// </summary>
        private static void Search(FrmStatistics form, string scanType, string model)
        {
            TalviTraServer.Find<DateTimePicker>(form, "dateTimePickerSt").Value = new DateTime(2023, 1, 1);
            TalviTraServer.Find<DateTimePicker>(form, "dateTimePickerEnd").Value = new DateTime(2023, 2, 28);
            TalviTraServer.Find<ComboBox>(form, "comboBoxScanType").SelectedItem = scanType;
            TalviTraServer.Find<ComboBox>(form, "comboBoxModelName").SelectedItem = model;
            TalviTraServer.Find<Button>(form, "buttonSearch").PerformClick();
        }

        private static string[] Lines(DataGridView grid)
        {
            // Joins each row's cell values with "|". Null cells become an empty string, which is
            // why the total row reads "Total||7".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
        }

        [Fact]
        public void LoginRefusesWrongServerAndAcceptsRightOne()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (Dialogs d = new Dialogs())
            {
                // The first login points at a free port where no server listens, so it is refused
                // and shows one message. The second login, to the real server, is accepted.
                // Pending is then empty because both queued answers were used.
                d.Expect<FrmSqlLogin>(f => TalviTraServer.Login(f, "127.0.0.1," + TalviTraServer.FreePort(), 0));
                d.Expect<FrmSqlLogin>(f => TalviTraServer.Login(f, db.Server, 0));
                using (FrmStatistics form = new FrmStatistics())
                {
                    Assert.Empty(d.Pending);
                    Assert.Single(d.Messages);
                    Assert.Equal("Data Source=" + db.Server + ";Initial Catalog=talviTra;User Id=sa;Password=pw;", TalviTraServer.Field(form, "_connectionString"));
                    // DCAM does not appear in the list because it is offered as OTHER. ALL adds a
                    // choice for every type.
                    Assert.Equal(new[] { "ALL", "CEPH", "CT", "OTHER", "PANO", "XRAY" }, TalviTraServer.Find<ComboBox>(form, "comboBoxScanType").Items.Cast<string>().OrderBy(x => x, StringComparer.Ordinal));
                }
            }
        }

        [Fact]
        public void StartRenamesDeviceModels()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (FrmStatistics form = db.Open())
            {
                // Rows 1 and 3 are renamed, and the CEPH row's empty model gets a name from its
                // scan type. Row 9, an XRAY row with no model, stays empty.
                Assert.Equal("1|LanvoNix Smart Panorama\n2|LanvoNix Smart Panorama\n3|LanvoNix Smart Cephalo\n9|", db.Query("SELECT ID, ManufacutrerModelNm_T FROM ImageInfo WHERE ID IN (1, 2, 3, 9) ORDER BY ID"));
                // The model list contains no empty entry, because row 9's empty model is not
                // offered.
                Assert.Equal(new[] { "ALL", "CT 3D", "Camera", "LanvoNix Smart Cephalo", "LanvoNix Smart Panorama", "Sensor A", "Sensor B" }, TalviTraServer.Find<ComboBox>(form, "comboBoxModelName").Items.Cast<string>().OrderBy(x => x, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void SearchShowsSubtotalsTotalAndDetailOfSelectedRow()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (FrmStatistics form = db.Open())
            {
                Search(form, "ALL", "ALL");
                DataGridView main = TalviTraServer.Find<DataGridView>(form, "dataGridViewMain");
                DataGridView detail = TalviTraServer.Find<DataGridView>(form, "dataGridViewDetail");
                // 9 rows minus the 2022 CT row and the model-less row 9 leaves 7. Each scan type
                // gets one line per model and then a Subtotal, and a Total line closes the grid.
                Assert.Equal(new[] {
                    "CEPH|LanvoNix Smart Cephalo|1", "CEPH|Subtotal|1", "DCAM|Camera|1", "DCAM|Subtotal|1",
                    "PANO|LanvoNix Smart Panorama|2", "PANO|Subtotal|2", "XRAY|Sensor A|1", "XRAY|Sensor B|2", "XRAY|Subtotal|3",
                    "Total||7" }, Lines(main));
                Assert.Equal(7, detail.Rows.Count);

                main.ClearSelection();
                // Row 7 is XRAY Sensor B, so the detail grid narrows to its 2 images. Row 8 is the
                // XRAY subtotal, which shows all 3 XRAY images.
                main.Rows[7].Selected = true;
                // The date and time columns are formatted from the stored strings, for example
                // '153010220' becomes 15:30:10 220.
                Assert.Equal(new[] { "XRAY|Sensor B|104|Choi|2023-02-02|15:30:10 220", "XRAY|Sensor B|105|Jung|2023-02-03|09:00:00 100" }, Lines(detail).OrderBy(x => x));
                main.ClearSelection();
                main.Rows[8].Selected = true;
                Assert.Equal(3, detail.Rows.Count);
            }
        }

        [Theory]
        [InlineData("CEPH", "ALL", "CEPH|LanvoNix Smart Cephalo|1,CEPH|Subtotal|1,Total||1")]
        [InlineData("OTHER", "ALL", "DCAM|Camera|1,DCAM|Subtotal|1,Total||1")]
        [InlineData("ALL", "Sensor B", "XRAY|Sensor B|2,XRAY|Subtotal|2,Total||2")]
        [InlineData("PANO", "Sensor B", "")]
        public void SearchFiltersByScanTypeAndModel(string scanType, string model, string expected)
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (FrmStatistics form = db.Open())
            {
                Search(form, scanType, model);
                Assert.Equal(expected, string.Join(",", Lines(TalviTraServer.Find<DataGridView>(form, "dataGridViewMain"))));
            }
        }

        [Fact]
        public void ExportsDetailRowsToCsvAndExcel()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (FrmStatistics form = db.Open())
            using (Dialogs d = new Dialogs())
            {
                Search(form, "XRAY", "Sensor B");
                string csv = Path.Combine(db.Dir, "out.csv"), xls = Path.Combine(db.Dir, "out.xls");
                // Each save dialog is answered before its menu item is clicked, since the click
                // opens the dialog.
                d.ExpectSave(csv);
                TalviTraServer.Menu(form, "exportToCSVToolStripMenuItem").PerformClick();
                d.ExpectSave(xls);
                TalviTraServer.Menu(form, "exportToExcelToolStripMenuItem").PerformClick();

                string[] rows = { "XRAY,Sensor B,104,Choi,2023-02-02,15:30:10 220", "XRAY,Sensor B,105,Jung,2023-02-03,09:00:00 100" };
                Assert.Equal("Scan Type,Model Name,Chart No.,Patient Name,Scan Date,Scan Time\r\n" + string.Join("\r\n", rows) + "\r\n", File.ReadAllText(csv));
                // The Excel export is the same text as the CSV export, with tabs in place of
                // commas.
                Assert.Equal(("Scan Type,Model Name,Chart No.,Patient Name,Scan Date,Scan Time\r\n" + string.Join("\r\n", rows) + "\r\n").Replace(',', '\t'), File.ReadAllText(xls));
            }
        }

        [Fact]
        public void LanguageSwitchShowsKoreanTextsAndBack()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (FrmStatistics form = db.Open())
            {
                TalviTraServer.Menu(form, "koreanToolStripMenuItem").PerformClick();
                // Switching language stores the choice in settings and sets the UI culture. It
                // also relabels menus, grid headers and buttons, and switching back restores the
                // English texts.
                Assert.Equal("KOREAN", talviTra.Properties.Settings.Default.Language);
                Assert.Equal("ko-KR", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("파일", TalviTraServer.Menu(form, "fileToolStripMenuItem").Text);
                Assert.Equal("촬영 유형", TalviTraServer.Find<DataGridView>(form, "dataGridViewMain").Columns[0].HeaderText);
                Assert.Equal("검색", TalviTraServer.Find<Button>(form, "buttonSearch").Text);
                TalviTraServer.Menu(form, "englishToolStripMenuItem").PerformClick();
                Assert.Equal("ENGLISH", talviTra.Properties.Settings.Default.Language);
                Assert.Equal("File", TalviTraServer.Menu(form, "fileToolStripMenuItem").Text);
                Assert.Equal("Scan Type", TalviTraServer.Find<DataGridView>(form, "dataGridViewMain").Columns[0].HeaderText);
                Assert.Equal("Search", TalviTraServer.Find<Button>(form, "buttonSearch").Text);
            }
        }

        [Fact]
        public void RowColoursApplyAndAreSavedOnClose()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (Dialogs d = new Dialogs())
            {
                FrmStatistics form = db.Open();
                ucImageTypeReportGridView grid = (ucImageTypeReportGridView)TalviTraServer.Field(form, "ucImageTypeReportGridView1");
                // The row menus' items (mono's grid does not open a row's context menu): each asks a
                // ColorDialog, answered with its first colour, black.
                d.ExpectButton("OK");
                ((ContextMenuStrip)TalviTraServer.Field(grid, "subTotalRowMenuStrip")).Items[0].PerformClick();
                // The subtotal menu's first item sets subtitleColor from the dialog's answer.
                // Black is compared by ARGB, since the dialog's colour need not equal the named
                // Color.Black.
                Assert.Equal(Color.Black.ToArgb(), grid.subtitleColor.ToArgb());
                Assert.Equal(Color.LightGray, grid.titleColor);
                grid.titleColor = Color.Gold;
                Search(form, "ALL", "ALL");
                Application.DoEvents();
                DataGridView main = TalviTraServer.Find<DataGridView>(form, "dataGridViewMain");
                Assert.Equal(Color.Black.ToArgb(), main.Rows[1].DefaultCellStyle.BackColor.ToArgb());
                // Row 1 is the CEPH subtotal and row 9 is the Total line, so each shows the colour
                // of its kind.
                Assert.Equal(Color.Gold, main.Rows[9].DefaultCellStyle.BackColor);
                // Closing the form writes both colours to the saved settings.
                form.Close();
                Assert.Equal(Color.Black.ToArgb(), talviTra.Properties.Settings.Default.subtitleColor.ToArgb());
                Assert.Equal(Color.Gold, talviTra.Properties.Settings.Default.titleColor);
                // Resets the settings so the colours saved here do not carry into other tests.
                talviTra.Properties.Settings.Default.Reset();
            }
        }

        [Fact]
        public void InfoShowsProductAndVersion()
        {
            using (TalviTraServer db = new TalviTraServer(Rows))
            using (FrmStatistics form = db.Open())
            using (Dialogs d = new Dialogs())
            {
                TalviTraServer.Menu(form, "infoToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "talviTra 1.0.0.0\n\nGalriTra Copyright © GalriTra" }, d.Messages);
            }
        }
    }
}
