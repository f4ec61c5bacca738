/*
 * Runs LanveZa's FormXray2 capture window in-process, with the sensor module picked by number. The
 * tests check what scanning, thumbnails, selection, deletion, saving, scan modes, rotation,
 * language texts and sensor settings do. Each test has its own temp folder holding a LanveZa.ini
 * with [Common] settings and an out folder for saved pictures. Waiting is done by PumpUntil, and
 * message boxes and dialogs that open during a blocking call are answered by timers set up with
 * Answer before that call.
 */
extern alias LanveZaExe;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GalriTra.Common;
using LanveZaExe::LanveZa;
using Xunit;

namespace GalriTra.Tests.LanveZa
{
    using CdxImage = global::GalriTra.CdxImage;

    /// <summary>
    /// LanveZa's capture window with the Optime plate scanner (no serial check) and the Suni
    /// sensor (driven from behind its serial check), through their stand-ins.
    /// </summary>
    public class LanveZaTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "lanveza-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every Answer timer is kept so a test can stop them between phases and Dispose can
        /// release them.
        /// </summary>
        private readonly List<System.Windows.Forms.Timer> _timers = new List<System.Windows.Forms.Timer>();

        public LanveZaTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _timers.ForEach(t => t.Dispose());
            // Drains the quit message that the window's Close + Application.Exit posts.
            PumpUntil(() => false, 200);
            // Puts the language back so a file loaded by one test does not change button texts in
            // the next.
            Program.appLang.ChangeLanguageFile("");
            Directory.Delete(_dir, true);
        }

        internal static XrayBase Sensor(FormXray2 form)
        {
            // The sensor module is the window's private _xray field, read so tests can set its
            // config and drive it directly.
            return (XrayBase)typeof(FormXray2).GetField("_xray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all nested controls and takes the first match, throwing if there is none.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static Control[] Thumbs(FormXray2 form)
        {
            return form.Controls.Find("CtrlThumb", true);
        }

        private static CdxImage Picture(Control thumb)
        {
            // The thumbnail's picture is read through its ProcImage property by name.
            return (CdxImage)thumb.GetType().GetProperty("ProcImage").GetValue(thumb);
        }

        /// <summary>
        /// Returns whether done finally held instead of asserting, so callers may also wait for a
        /// state that need not come.
        /// </summary>
        internal static bool PumpUntil(Func<bool> done, int timeoutMs = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Answers each message box or dialog of the given type as it opens: press returns the text of
        /// the button to press, or null to wait. Dialogs wait while a message box is open.
        /// </summary>
        private void Answer(string formType, Func<Form, string> press)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                List<Form> open = Application.OpenForms.Cast<Form>().ToList();
                // A dialog is skipped while a message box is open, so the box is answered first.
                if (formType != "MessageBoxForm" && open.Any(f => f.GetType().Name == "MessageBoxForm"))
                {
                    return;
                }
                foreach (Form form in open.Where(f => f.GetType().Name == formType && f.Visible))
                {
                    string text = press(form);
                    // Clicks the first button whose text matches; a null answer matches none,
                    // leaving the form for the next tick.
                    form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == text)?.PerformClick();
                }
            };
            timer.Start();
            _timers.Add(timer);
        }

        /// <summary>
        /// The window as Program starts it, with LanveZa.ini's [Common] settings in a file of the test.
        /// </summary>
        private FormXray2 Start(int sensor, int scanMode, string file = "", int rotate = 0, string pini = "", int debugMode = 0)
        {
            string ini = Path.Combine(_dir, "LanveZa.ini");
            // Only ScanMode and DebugMode are written.
            File.WriteAllText(ini, string.Format("[Common]\nScanMode={0}\nDebugMode={1}\n", scanMode, debugMode));
            // When a file is given the output folder is left empty and the picture goes to that
            // file; otherwise pictures go to the out folder that Saved reads.
            FormXray2 form = new FormXray2(file == "" ? Path.Combine(_dir, "out") : "", file, sensor, 0, rotate, 1, pini);
            // The sensor is pointed at the test's ini before the window is shown.
            Sensor(form).ConfigFile = ini;
            form.Show();
            return form;
        }

        private string[] Saved()
        {
            string dir = Path.Combine(_dir, "out");
            // Gives no files when the out folder was never made.
            return Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        }

        [Theory]
        [InlineData(0, "XraySuni")]
        [InlineData(1, "XraySchick")]
        [InlineData(2, "XrayOptime")]
        [InlineData(3, "XrayCruxcan")]
        [InlineData(4, "XrayPluto")]
        public void SensorNumberChoosesTheModule(int sensor, string module)
        {
            // The window is made but never shown, so only the module chosen by the sensor number
            // is checked.
            FormXray2 form = new FormXray2(_dir, "", sensor, 0, 0, 1, "");
            Assert.Equal(module, Sensor(form).CtrlName);
            form.Dispose();
        }

        [Fact]
        public void OptimePictureShowsAndSaveAndExitWritesTiffsNamedByTime()
        {
            // Sensor 2 is the Optime module, which here delivers one picture soon after the window
            // shows.
            FormXray2 form = Start(2, (int)ScanMode.ScanWait);
            Assert.True(PumpUntil(() => Thumbs(form).Length == 1));
            Assert.True(Find<GalriTra.Controls.CtrlImage>(form, "ctlImage").ImageExist);

            Find<Button>(form, "btnSaveAndExit").PerformClick();

            Assert.True(form.IsDisposed);
            string saved = Assert.Single(Saved());
            // The name is 8 date digits, an underscore, then 9 time digits that include
            // milliseconds.
            Assert.Matches(@"^\d{8}_\d{9}\.tif$", Path.GetFileName(saved));
            CdxImage image = new CdxImage();
            Assert.True(image.Load(saved, CdxImageFormat.TIF));
            Assert.Equal(8, image.GetBpp());
        }

        [Fact]
        public void SingleFileModeSavesTheFirstPictureToTheFileAndExits()
        {
            string file = Path.Combine(_dir, "one.tif");
            FormXray2 form = Start(2, (int)ScanMode.Continuous, file);

            // In single-file mode the window closes itself after the first picture and nothing
            // reaches the out folder.
            Assert.True(PumpUntil(() => form.IsDisposed));
            Assert.True(File.Exists(file));
            Assert.Empty(Saved());
        }

        [Theory]
        [InlineData(ScanMode.ScanWait)]
        [InlineData(ScanMode.AutoClose)]
        [InlineData(ScanMode.Continuous)]
        public void ScanModeDecidesWhatFollowsAPicture(ScanMode mode)
        {
            FormXray2 form = Start(2, (int)mode);
            // Waits up to 15 s for a first picture or for the window to close, then up to 4 s for
            // a second; the second wait isn't asserted because only Continuous produces one.
            Assert.True(PumpUntil(() => form.IsDisposed || Thumbs(form).Length >= 1));
            PumpUntil(() => form.IsDisposed || Thumbs(form).Length >= 2, 4000);

            // AutoClose saves one picture and closes; ScanWait keeps one thumbnail with Scan
            // enabled; Continuous goes on to two thumbnails with Scan disabled; neither of the
            // last two saves anything.
            Assert.Equal(mode == ScanMode.AutoClose, form.IsDisposed);
            Assert.Equal(mode == ScanMode.AutoClose ? 1 : 0, Saved().Length);
            if (mode != ScanMode.AutoClose)
            {
                Assert.Equal(mode == ScanMode.Continuous ? 2 : 1, Thumbs(form).Length);
                Assert.Equal(mode == ScanMode.ScanWait, Find<Button>(form, "btnScan").Enabled);
                form.Dispose();
            }
        }

        /// <summary>
        /// Two pictures: the first as the window shows, the second by Scan.
        /// </summary>
        private FormXray2 TwoPictures()
        {
            FormXray2 form = Start(2, (int)ScanMode.ScanWait);
            Assert.True(PumpUntil(() => Thumbs(form).Length == 1));
            // In ScanWait mode Scan takes the next picture.
            Find<Button>(form, "btnScan").PerformClick();
            Assert.True(PumpUntil(() => Thumbs(form).Length == 2));
            return form;
        }

        private static bool Selected(Control thumb)
        {
            return (bool)thumb.GetType().GetProperty("Selected").GetValue(thumb);
        }

        [Fact]
        public void RescanAddsAPictureAndAThumbnailClickShowsIt()
        {
            FormXray2 form = TwoPictures();
            Control first = Thumbs(form)[0];
            // The newest picture is the selected one, so the first is not.
            Assert.False(Selected(first));
            GalriTra.Controls.CtrlImage viewer = Find<GalriTra.Controls.CtrlImage>(form, "ctlImage");
            // The viewer is cleared first, so ImageExist afterwards proves the click loaded the
            // picture.
            viewer.SetImage(null);
            Control pic = first.Controls.Find("picImage", true)[0];
            // The private click handler is called directly with the inner picture as sender, as a
            // real click on it would call it.
            first.GetType().GetMethod("picImage_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(first, new object[] { pic, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

            Assert.True(Selected(first));
            Assert.False(Selected(Thumbs(form)[1]));
            Assert.True(viewer.ImageExist);
            form.Dispose();
        }

        [Fact]
        public void DeleteRemovesTheSelectedPictureOnlyAfterConfirmation()
        {
            FormXray2 form = TwoPictures();
            Control selected = form.GetSelectedThumb();
            // After two pictures the second, newest thumbnail is the selected one.
            Assert.Same(Thumbs(form)[1], selected);

            Answer("MessageBoxForm", box => "Cancel");
            Find<Button>(form, "btnRemove").PerformClick();
            Assert.Equal(2, Thumbs(form).Length);
            // The Cancel timer is stopped so it can't answer the next confirmation.
            _timers.ForEach(t => t.Stop());

            Answer("MessageBoxForm", box => "OK");
            Find<Button>(form, "btnRemove").PerformClick();
            Assert.DoesNotContain(selected, Thumbs(form));
            // The one picture left becomes selected.
            Assert.True(Selected(Assert.Single(Thumbs(form))));
            form.Dispose();
        }

        [Fact]
        public void ExitClosesOnlyAfterConfirmationAndSavesNothing()
        {
            FormXray2 form = Start(2, (int)ScanMode.ScanWait);
            Assert.True(PumpUntil(() => Thumbs(form).Length == 1));

            Answer("MessageBoxForm", box => "Cancel");
            Find<Button>(form, "btnClose").PerformClick();
            // Cancel keeps the window open.
            Assert.False(form.IsDisposed);
            _timers.ForEach(t => t.Stop());

            Answer("MessageBoxForm", box => "OK");
            Find<Button>(form, "btnClose").PerformClick();
            Assert.True(form.IsDisposed);
            // Exit saves nothing, even after confirmation.
            Assert.Empty(Saved());
        }

        [Fact]
        public void SetupPasswordRefusesEveryEntry()
        {
            FormXray2 form = Start(2, (int)ScanMode.ScanWait);
            Assert.True(Find<Button>(form, "btnDeviceSetup").Enabled);
            int refused = 0;
            // Each refusal message is counted and answered; the password dialog gets OK only
            // before the first refusal and Cancel after it, which ends the exchange.
            Answer("MessageBoxForm", box => { refused++; return "OK"; });
            Answer("FormPassword", dialog =>
            {
                Find<TextBox>(dialog, "txtPassword").Text = "secret";
                return refused == 0 ? "OK" : "Cancel";
            });

            Find<Button>(form, "btnDeviceSetup").PerformClick();

            // The single try with "secret" was refused once, and cancelling leaves the main window
            // open.
            Assert.Equal(1, refused);
            Assert.False(form.IsDisposed);
            form.Dispose();
        }

        [Fact]
        public void SuniSetupSavesTheSettingsTheSensorReads()
        {
            string ini = Path.Combine(_dir, "LanveZa.ini");
            FormSetupSuni setup = new FormSetupSuni(ini);
            setup.Show();
            // Values entered in the dialog and saved with OK must be what a new sensor object
            // loads from the same file.
            Find<NumericUpDown>(setup, "numSensitivity").Value = 70;
            Find<NumericUpDown>(setup, "numIntegrationTime").Value = 300;
            Find<CheckBox>(setup, "chkBinned").Checked = true;
            Find<Button>(setup, "btnOk").PerformClick();

            Assert.Equal(DialogResult.OK, setup.DialogResult);
            XraySuni suni = new XraySuni { ConfigFile = ini };
            suni.LoadConfiguration();
            Assert.Equal(70, suni.Param.Sensitivity);
            // Threshold is not changed in the dialog and reads back as 100.
            Assert.Equal(100, suni.Param.Threshold);
            Assert.Equal(300, suni.Param.IntegrationTime);
            Assert.True(suni.Param.Binned);
            setup.Dispose();
        }

        [Fact]
        public void SuniIsRefusedByItsSerialCheck()
        {
            int messages = 0;
            Answer("MessageBoxForm", box => { messages++; return "OK"; });
            // Sensor 0 is Suni: its serial check fails, one message is shown and the window closes
            // with no picture.
            FormXray2 form = Start(0, (int)ScanMode.ScanWait);

            Assert.True(PumpUntil(() => form.IsDisposed));
            Assert.Equal(1, messages);
            Assert.Empty(Thumbs(form));
        }

        [Fact]
        public void SuniAcquiresBehindItsSerialCheck()
        {
            string ini = Path.Combine(_dir, "LanveZa.ini");
            File.WriteAllText(ini, "[Suni]\nIntegrationTime=200\n");
            // The window is never shown; the test wires the sensor up as the window would, giving
            // it the window handle and the scan-complete handler, then loads the config, opens the
            // device and scans.
            FormXray2 form = new FormXray2(Path.Combine(_dir, "out"), "", 0, 0, 0, 1, "");
            XrayBase xray = Sensor(form);
            xray.ConfigFile = ini;
            xray.Hwnd = form.Handle;
            xray.ScanComplete += form.OnXrayScanComplete;
            xray.LoadConfiguration();
            Assert.Equal(Define.ERROR_SUCCESS, xray.OpenDevice());
            Assert.Equal(Define.ERROR_SUCCESS, xray.ScanDevice());

            Assert.True(PumpUntil(() => Thumbs(form).Length == 1));
            CdxImage picture = Picture(Thumbs(form)[0]);
            // The Suni picture is 1000 x 1400 at 8 bits per pixel.
            Assert.Equal(1000, picture.GetWidth());
            Assert.Equal(1400, picture.GetHeight());
            Assert.Equal(8, picture.GetBpp());
            xray.CloseDevice();
            form.Dispose();
        }

        /// <summary>
        /// A scanned 60 x 40 picture, dark but for a bright mark in its top left corner, is turned
        /// by /rotate as it becomes a thumbnail: the mark's corner is given as (right, bottom).
        /// </summary>
        [Theory]
        [InlineData(0, false, false)]
        [InlineData(1, true, false)]
        [InlineData(2, true, true)]
        [InlineData(3, false, true)]
        public void ScannedPictureIsTurnedByRotate(int rotate, bool right, bool bottom)
        {
            FormXray2 form = new FormXray2(Path.Combine(_dir, "out"), "", 0, 0, rotate, 1, "");
            XrayBase xray = Sensor(form);
            xray.Hwnd = form.Handle;
            // One byte per pixel and 60 bytes per row, so pixel (x, y) is at y * 60 + x; the loops
            // light an 8 x 8 block at the top left.
            byte[] data = new byte[60 * 40];
            for (int y = 0; y < 8; y++)
            {
                for (int x = 0; x < 8; x++)
                {
                    data[y * 60 + x] = 255;
                }
            }
            CdxImage scan = xray.ScanImage;
            // The raw bytes become the sensor's ScanImage before the window is told that a scan
            // completed.
            Assert.True(scan.IplTransformFromRAWPtr(data, 60, 40, 8, 300, 300));
            Assert.True(scan.IplTransformToCxImage());
            scan.IplDestroy();

            // Calls the handler a finished scan raises, so the window takes ScanImage in as a new
            // thumbnail, turned by rotate.
            form.OnXrayScanComplete(true);

            using (System.Drawing.Bitmap shown = Picture(Assert.Single(Thumbs(form))).GetDispImage(IntPtr.Zero))
            {
                // Odd rotations swap the sides, so 60 x 40 becomes 40 wide; rotate 1 moves the
                // mark to the top right corner and rotate 2 to the bottom right.
                Assert.Equal(rotate % 2 == 0 ? 60 : 40, shown.Width);
                int w = shown.Width - 1, h = shown.Height - 1;
                // Corners are read clockwise from the top left, and only the corner holding the
                // mark may be bright.
                bool[] bright = new[] { shown.GetPixel(0, 0), shown.GetPixel(w, 0), shown.GetPixel(w, h), shown.GetPixel(0, h) }
                    .Select(c => c.R > 128).ToArray();
                Assert.Equal(new[] { !right && !bottom, right && !bottom, right && bottom, !right && bottom }, bright);
            }
            form.Dispose();
        }

        [Fact]
        public void TestLoadWithDebugModeAddsTheJpgAsAThumbnail()
        {
            string jpg = Path.Combine(_dir, "test.jpg");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(64, 48))
            {
                bmp.Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            // DebugMode 1 makes the test-load button visible.
            FormXray2 form = Start(2, (int)ScanMode.ScanWait, debugMode: 1);
            Button testLoad = Find<Button>(form, "btnTestLoad");
            Assert.True(testLoad.Visible);
            Answer("DialogForm", dialog =>
            {
                // The file name box is the editable one; Open is pressed on the tick after it is filled.
                ComboBox name = dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name.Text == jpg)
                {
                    return "Open";
                }
                name.Text = jpg;
                return null;
            });

            testLoad.PerformClick();

            CdxImage picture = Picture(Assert.Single(Thumbs(form)));
            Assert.Equal(64, picture.GetWidth());
            // The 64 x 48 JPEG is expected to load as an 8-bit picture.
            Assert.Equal(8, picture.GetBpp());
            form.Dispose();
        }

        /// <summary>
        /// cdx.ini and Language\ one folder above the program (here the test host's), as Program
        /// reads them before the window is made: [Mode] Language 2052 chooses cdx_chs.lng.
        /// </summary>
        [Fact]
        public void PatientInfoAndButtonTextsComeFromTheirFiles()
        {
            string pini = Path.Combine(_dir, "patient.ini");
            File.WriteAllText(pini, "[PatientInfo]\nName=Jane Roe\nChart=0042\n");
            string shared = Path.GetDirectoryName(Application.StartupPath);
            string cdxIni = Path.Combine(shared, "cdx.ini");
            string lng = Path.Combine(shared, "Language", "cdx_chs.lng");
            bool hadLanguage = Directory.Exists(Path.GetDirectoryName(lng));
            Directory.CreateDirectory(Path.GetDirectoryName(lng));
            File.WriteAllText(cdxIni, "[Mode]\nLanguage=2052\n");
            File.WriteAllText(lng, "[IDD_SCAN]\nIDC_SCAN_CLOSE=Keep\nIDC_RESCAN=Again\n");
            try
            {
                MethodInfo get = typeof(Program).GetMethod("GetLanguageMode", BindingFlags.NonPublic | BindingFlags.Static);
                MethodInfo set = typeof(Program).GetMethod("SetLanguageMode", BindingFlags.NonPublic | BindingFlags.Static);
                // Applies the mode the way Program does at start, so 2052 loads cdx_chs.lng before
                // the window is made.
                set.Invoke(null, new[] { get.Invoke(null, null) });

                FormXray2 form = Start(2, (int)ScanMode.ScanWait, pini: pini);

                Assert.Equal("0042 - Jane Roe", Find<Label>(form, "lblPatientInfo").Text);
                Assert.Equal("Keep", Find<Button>(form, "btnSaveAndExit").Text);
                Assert.Equal("Again", Find<Button>(form, "btnScan").Text);
                // Delete Image is not in the language file, so that button keeps its own text.
                Assert.Equal("Delete Image", Find<Button>(form, "btnRemove").Text);
                form.Dispose();
            }
            finally
            {
                // cdx.ini and the language file are removed even when an assert fails.
                File.Delete(cdxIni);
                File.Delete(lng);
                if (!hadLanguage)
                {
                    Directory.Delete(Path.GetDirectoryName(lng));
                }
            }
        }
    }
}
