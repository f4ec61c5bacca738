/*
 * Drives the image-enhance forms end to end: each test builds a form and brings it to the state
 * Load leaves after a passed licence check. It then invokes private click and change handlers by
 * reflection and reads private controls and fields to check the result. Any modal window a handler
 * opens is answered by a timer that finds the newest visible modal form, fills it and presses a
 * named button. Test pictures are generated in a per-test temporary folder. The settings file, its
 * backups and saved base images live beside the running executable, so the constructor copies in a
 * fresh settings file and Dispose removes all of them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalriTra.Common;
using Xunit;
using ConfigEnhance = AlraRix.ConfigEnhance;
using FormDeviceSetup = AlraRix.FormDeviceSetup;
using FormImageEnhance = AlraRix.FormImageEnhance;
using FormImageEnhanceTest = AlraRix.FormImageEnhanceTest;

namespace GalriTra.Tests.AlraRix
{
    /// <summary>
    /// The jobs of AlraRix, each driven through FormImageEnhanceTest's own handlers. The licence
    /// check refuses here, so every job test builds the form and starts behind it: it does what
    /// Load does after LoadCdxLicense (device list, common settings) and then clicks.
    /// </summary>
    public class AlraRixTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; xUnit builds one instance per test, so generated
        /// pictures never collide and Dispose can delete the whole folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "alrarix_" + Path.GetRandomFileName());
        // the program reads its settings beside the running executable (here the test host)
        private readonly string _ini = Path.Combine(Application.StartupPath, "ImageProc.ini");
        /// <summary>
        /// The test assembly's folder: it holds the reference settings file copied into place
        /// before each test and anchors the relative path to the capture program.
        /// </summary>
        private static readonly string Bin = Path.GetDirectoryName(typeof(AlraRixTests).Assembly.Location);
        /// <summary>
        /// Set by Behind or by a test itself so Dispose can release the form's window and controls;
        /// stays null in tests that make their own form inside a using block.
        /// </summary>
        private FormImageEnhanceTest _form;

        public AlraRixTests()
        {
            Directory.CreateDirectory(_dir);
            // Overwrites whatever an earlier test left, so every test starts from the same
            // reference sections and values.
            File.Copy(Path.Combine(Bin, "ImageProc.ini"), _ini, true);
        }

        public void Dispose()
        {
            if (_form != null) { _form.Dispose(); }
            // Removes the copied settings file and the ImageBase folder that the save-preset job
            // creates beside the executable; the Exists check keeps tests that never save from
            // failing here.
            File.Delete(_ini);
            string imageBase = Path.Combine(Application.StartupPath, "ImageBase");
            if (Directory.Exists(imageBase)) { Directory.Delete(imageBase, true); }
            Directory.Delete(_dir, true);
        }

        // ---- helpers ----

        private static object Call(object target, string name, params object[] args)
        {
            // Looks up an instance method that is not public by name and invokes it; an unknown
            // name gives a null method, so the Invoke throws a NullReferenceException and fails
            // the test at that call.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static T Get<T>(object target, string name)
        {
            // Reads a private instance field and casts it; GetType returns the runtime type, and
            // private fields declared on a base type are not found this way.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Click(object form, string handler)
        {
            // Calls an event handler the way its wiring would, with the form as sender and empty
            // arguments.
            Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>The form as Load leaves it after a passed licence check.</summary>
        private FormImageEnhanceTest Behind()
        {
            // Only the constructor runs here; the form is never shown, so Load and its licence
            // check are not reached.
            _form = new FormImageEnhanceTest();
            // Reading Handle creates the window without showing the form; the value itself is not
            // used.
            IntPtr handle = _form.Handle;
            // The common-settings step of Load, reading the copied file.
            _form.ConfigData.LoadCommonSetting(_ini);
            ComboBox devices = Get<ComboBox>(_form, "cbDeviceModel");
            // The names Load would list, in the order whose indexes the tests select: 1 maps to
            // the PanoCtStd section, 3 to CephSmartLa and 6 to XrayCruxcan, as the assertions
            // below show.
            devices.Items.AddRange(new object[] { "Schick Sensor", "CT Panorama", "Smart Panorama", "Smart Cephalo [Lateral]",
                "Smart Cephalo [PA/AP]", "Smart Cephalo [Carpus]", "Cruxcan Scanner" });
            // Selecting an item runs the form's device-change handler, so the first device's
            // section is chosen before any click.
            devices.SelectedIndex = 0;
            return _form;
        }

        /// <summary>Answers the next modal window (message box or file dialog) while action runs; returns its texts.</summary>
        private static string Answer(Action action, string button, string fileName = null, Action<Form> fill = null)
        {
            // Stays null when no modal window appears while action runs.
            string seen = null;
            // A Windows Forms timer ticks on the UI thread, and the modal window's message loop
            // keeps pumping messages, so the tick runs while action is still blocked inside that
            // window.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is the one opened most recently, which is the one
                // waiting for an answer; ticks before any window opens simply return.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null) return;
                // Stopping first means one window is answered per call, and no second tick can
                // fire while this one is clicking.
                timer.Stop();
                Control[] all = Flatten(modal).ToArray();
                // mono's message box draws its text: it is read from the form's field
                FieldInfo message = modal.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                // The child controls' texts, the title and the drawn message are joined with '|'
                // and empty ones dropped, so callers can check a substring such as the question or
                // the error text.
                seen = string.Join("|", all.Select(c => c.Text).Concat(new[] { modal.Text, message?.GetValue(modal) as string }).Where(t => !string.IsNullOrEmpty(t)));
                // Any failure here replaces the collected text with the exception and closes the
                // window, so action returns and the test fails on its assert instead of hanging.
                try
                {
                    if (fill != null) { fill(modal); }
                    // The first editable drop-down is taken as the dialog's file-name box; typing
                    // the path there picks the file that the Open or Save button then uses.
                    if (fileName != null) { all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName; }
                    // Buttons are matched after '&' is removed, so a mnemonic caption such as
                    // '&Yes' still matches 'Yes'; no match throws, and the catch handles it.
                    all.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                }
                catch (Exception ex) { seen = ex.ToString(); modal.Close(); }
            };
            timer.Start();
            action();
            // Stops the timer when no window came, so a later tick cannot answer a window opened
            // by the next step.
            timer.Stop();
            return seen;
        }

        /// <summary>
        /// Depth-first, each child before its own children, so controls nested inside panels or
        /// group boxes of a dialog are found too.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Flatten(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Flatten(child)) yield return grandChild;
            }
        }

        /// <summary>A made picture: a gray gradient with a bright disc, saved in the given format.</summary>
        private string MakePicture(string name, ImageFormat format, int width = 64, int height = 48)
        {
            // The extension only names the file; format alone decides the encoding.
            string path = Path.Combine(_dir, name);
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    new Rectangle(0, 0, width, height), Color.Black, Color.Gray, 0f))
                {
                    // The gradient runs horizontally from black at the left to gray at the right,
                    // so column 4 is close to black.
                    g.FillRectangle(brush, 0, 0, width, height);
                    // The disc is centred and half the size: for 64 × 48 it spans x 16–47 and y
                    // 12–35, so pixel (4, 4), used by the tests, lies in the dark gradient outside
                    // it.
                    g.FillEllipse(Brushes.White, width / 4, height / 4, width / 2, height / 2);
                }
                bitmap.Save(path, format);
            }
            return path;
        }

        private string LoadPicture(FormImageEnhanceTest form, string path)
        {
            // Types the path into the Open dialog and confirms; the info label then reports type
            // and size.
            Answer(() => Click(form, "btnImageLoad_Click"), "Open", path);
            return Get<Label>(form, "lblImageInfo").Text;
        }

        private static Color Shown(FormImageEnhanceTest form, int x, int y)
        {
            // Reads the picture the view shows after the last job, not the file on disk.
            return Get<GalriTra.Controls.CtrlImage>(form, "picProc").SourceImage.GetPixel(x, y);
        }

        // ---- the licence check ----

        [Fact]
        public void StartRefusedWithoutLicence()
        {
            // Unlike Behind, this test shows the form, so Load and its licence check really run.
            _form = new FormImageEnhanceTest();
            // The refusal arrives as a message box, answered with OK; its text comes back for the
            // check below.
            string message = Answer(() => _form.Show(), "OK");
            // Lets pending messages run, so the form's reaction to the refusal takes effect before
            // its state is checked.
            Application.DoEvents();
            Assert.Contains("CDX-View License is not found!", message);
            // Either outcome passes: after the refusal the form may be disposed or only hidden.
            Assert.True(_form.IsDisposed || _form.Visible == false);
        }

        // ---- jobs ----

        [Fact]
        public void LoadImageShowsSizeAndDepth()
        {
            FormImageEnhanceTest form = Behind();
            // Width and height are printed zero-padded to four digits, and a loaded picture
            // enables Apply.
            Assert.Equal("Load Type: 24bit Color (0064 X 0048)", LoadPicture(form, MakePicture("a.jpg", ImageFormat.Jpeg)));
            Assert.True(Get<Button>(form, "btnProcApply").Enabled);
        }

        [Fact]
        public void DeviceListReadsItsSectionOnLoad()
        {
            // Written before Behind, so the value is already in the file when the device change
            // reads its section.
            new Ini(_ini).WriteInt("CephSmartLa", "Brightness", 40);
            FormImageEnhanceTest form = Behind();
            // Index 3 selects the section written above, and the assert checks that Acquire is
            // enabled for it.
            Get<ComboBox>(form, "cbDeviceModel").SelectedIndex = 3;
            Assert.Equal("CephSmartLa", Get<string>(form, "_selectedDevice"));
            Assert.True(Get<Button>(form, "btnAcquire").Enabled);
            // The check follows a picture load; by then the brightness bar shows the 40 written
            // above.
            LoadPicture(form, MakePicture("a.png", ImageFormat.Png));
            Assert.Equal(40, Get<TrackBar>(form, "trackBrightness").Value);
            // The last device gets its own section name and leaves Acquire disabled.
            Get<ComboBox>(form, "cbDeviceModel").SelectedIndex = 6;
            Assert.Equal("XrayCruxcan", Get<string>(form, "_selectedDevice"));
            Assert.False(Get<Button>(form, "btnAcquire").Enabled);
        }

        [Fact]
        public void DeviceChangeShowsItsPresetInFormImageEnhance()
        {
            // Both values are written before the form is built; this test uses the other form,
            // which gets no common settings and lists eight devices.
            new Ini(_ini).WriteInt("CephSmartLa", "Brightness", 40);
            new Ini(_ini).WriteInt("CephSmartLa", "MedianEnable", 1);
            using (FormImageEnhance form = new FormImageEnhance())
            {
                // As in Behind, the handle is created without showing the form.
                IntPtr handle = form.Handle;
                ComboBox devices = Get<ComboBox>(form, "cbDeviceModel");
                devices.Items.AddRange(new object[] { "Schick Sensor", "CT Panorama", "Smart Panorama", "Smart Cephalo [Lateral]",
                    "Smart Cephalo [PA/AP]", "Smart Cephalo [Carpus]", "Cruxcan Scanner", "Pluto Sensor" });
                devices.SelectedIndex = 0;
                // The picture is loaded before the device changes, so Apply has an image to
                // process.
                Answer(() => Click(form, "btnImageLoad_Click"), "Open", MakePicture("a.png", ImageFormat.Png));
                // Switching to index 3 and then applying loads that device's preset; the asserts
                // check that it reached the bar, the check box and ConfigData alike.
                devices.SelectedIndex = 3;
                Click(form, "btnProcApply_Click");
                Assert.Equal(40, Get<TrackBar>(form, "trackBrightness").Value);
                Assert.True(Get<CheckBox>(form, "chkMedian").Checked);
                Assert.Equal(40, form.ConfigData.Brightness);
            }
        }

        [Theory]
        [InlineData(0), InlineData(2)]
        public void ApplyPresetRunsTheDevicePipeline(int device)
        {
            FormImageEnhanceTest form = Behind();
            // Indexes 0 and 2 run two device pipelines over the same manual pre-gamma setting.
            Get<ComboBox>(form, "cbDeviceModel").SelectedIndex = device;
            LoadPicture(form, MakePicture("a.png", ImageFormat.Png));
            // Pixel (4, 4) lies in the dark gradient, so a brighter result is easy to see.
            Color before = Shown(form, 4, 4);
            Get<CheckBox>(form, "chkPreGamma").Checked = true;
            // Level 200 against the default of 100; the test expects the pixel's red to rise by
            // more than 20.
            Get<TrackBar>(form, "trackPreGammaLevel").Value = 200;
            Click(form, "btnProcApply_Click");
            Assert.True(Shown(form, 4, 4).R > before.R + 20);
            // Apply records the loaded picture's width, 64, as the base width.
            Assert.Equal(64, form.ConfigData.BaseWidth);
            // No TempProc.ini may remain beside the executable after Apply.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "TempProc.ini")));
        }

        [Fact]
        public void InitPresetClearsAndShowsTheOriginal()
        {
            FormImageEnhanceTest form = Behind();
            LoadPicture(form, MakePicture("a.png", ImageFormat.Png));
            Color original = Shown(form, 4, 4);
            Get<CheckBox>(form, "chkPreGamma").Checked = true;
            Get<TrackBar>(form, "trackPreGammaLevel").Value = 200;
            Click(form, "btnProcApply_Click");
            // Init must clear the check box, return the level to its default of 100 and show the
            // exact original pixel again.
            Click(form, "btnProcInit_Click");
            Assert.False(Get<CheckBox>(form, "chkPreGamma").Checked);
            Assert.Equal(100, Get<TrackBar>(form, "trackPreGammaLevel").Value);
            Assert.Equal(original, Shown(form, 4, 4));
        }

        [Fact]
        public void SavePresetBacksUpWritesSectionAndKeepsBaseImage()
        {
            FormImageEnhanceTest form = Behind();
            // Index 1 selects the PanoCtStd section.
            Get<ComboBox>(form, "cbDeviceModel").SelectedIndex = 1;
            LoadPicture(form, MakePicture("a.png", ImageFormat.Png));
            Get<CheckBox>(form, "chkMedian").Checked = true;
            Click(form, "btnProcApply_Click");
            // Saving asks for confirmation and names the device; Yes lets the save go ahead.
            string asked = Answer(() => Click(form, "btnProcSave_Click"), "Yes");
            Assert.Contains("Save current setting in 'CT Panorama'", asked);
            string imageBase = Path.Combine(Application.StartupPath, "ImageBase");
            // Exactly one backup must exist: Single throws if the save wrote none or several.
            string backup = Directory.GetFiles(imageBase, "ImageProc.*.ini").Single();
            // Between 'ImageProc.' and '.ini' the name carries 8 digits, an underscore and 9
            // digits.
            Assert.Matches(@"ImageProc\.\d{8}_\d{9}\.ini$", backup);
            // The backup holds the file as it was before the save, so the median key just saved
            // must be absent from it.
            Assert.DoesNotContain("MedianEnable", File.ReadAllText(backup));
            Ini ini = new Ini(_ini);
            Assert.True(ini.GetBool("PanoCtStd", "MedianEnable", false));
            // The saved section is stamped with version 2.
            Assert.Equal(2, ini.GetInt("PanoCtStd", "Version", 0));
            // The base picture is kept as a PNG named after the section.
            Assert.True(File.Exists(Path.Combine(imageBase, "PanoCtStd.png")));
        }

        [Fact]
        public void LevelsChangeTheViewAndResetRestoresIt()
        {
            FormImageEnhanceTest form = Behind();
            LoadPicture(form, MakePicture("a.png", ImageFormat.Png));
            Color plain = Shown(form, 4, 4);
            Get<TrackBar>(form, "trackBrightness").Value = 80;
            // Track_AdjustLevel is the handler the level sliders share; calling it after setting a
            // value acts like moving the slider.
            Call(form, "Track_AdjustLevel", form, EventArgs.Empty);
            // Brightness 80 must lift the dark pixel's red by more than 20.
            Assert.True(Shown(form, 4, 4).R > plain.R + 20);
            Get<TrackBar>(form, "trackGamma").Value = 100;
            Call(form, "Track_AdjustLevel", form, EventArgs.Empty);
            // The gamma slider's value is stored unchanged in ConfigData.
            Assert.Equal(100, form.ConfigData.Gamma);
            // Reset returns brightness to 0 and restores the exact unadjusted pixel.
            Click(form, "btnAdjustReset_Click");
            Assert.Equal(0, Get<TrackBar>(form, "trackBrightness").Value);
            Assert.Equal(plain, Shown(form, 4, 4));
        }

        [Theory]
        [InlineData("out.jpg", 0xD8FF), InlineData("out.tif", 0x4949)]
        public void SaveImageWritesTheChosenFormat(string name, int magic)
        {
            FormImageEnhanceTest form = Behind();
            LoadPicture(form, MakePicture("a.png", ImageFormat.Png));
            string target = Path.Combine(_dir, name);
            // The Save dialog gets the full target path, and its extension picks the written
            // format.
            Answer(() => Click(form, "btnImageSave_Click"), "Save", target);
            byte[] data = File.ReadAllBytes(target);
            // The first two bytes are read as a little-endian number: for 0xD8FF, byte 0 must be
            // 0xFF and byte 1 must be 0xD8; for 0x4949 both bytes are 0x49.
            Assert.Equal(magic, data[0] | data[1] << 8);
            // The saved file must decode back to the loaded 64 × 48 size.
            using (Bitmap saved = new Bitmap(target)) { Assert.Equal(new Size(64, 48), saved.Size); }
        }

        [Fact]
        public void DeviceSetupPathsAreSavedOnClose()
        {
            FormImageEnhanceTest form = Behind();
            // The fill callback runs on the setup dialog before OK is pressed and sets all three
            // paths.
            Answer(() => Click(form, "btnDeviceSetup_Click"), "OK", null, modal =>
            {
                FormDeviceSetup setup = (FormDeviceSetup)modal;
                setup.CtPanoPath = "/opt/ct/pano.exe";
                setup.SmartPanoPath = "/opt/hd/pano.exe";
                setup.SmartCephPath = "/opt/hd/ceph.exe";
            });
            // The closing handler is what writes the paths into the DEVICE section; the form
            // itself is not closed.
            Call(form, "FormImageEnhanceTest_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Ini ini = new Ini(_ini);
            Assert.Equal("/opt/ct/pano.exe", ini.GetString("DEVICE", "CtPanoPath", ""));
            Assert.Equal("/opt/hd/pano.exe", ini.GetString("DEVICE", "SmartPanoPath", ""));
            Assert.Equal("/opt/hd/ceph.exe", ini.GetString("DEVICE", "SmartCephPath", ""));
        }

        [Theory]
        [InlineData(2, "Acq. Type: 24bit Color (1200 X 0600)")]
        [InlineData(5, "Acq. Type: 24bit Color (0800 X 0960)")]
        public void AcquireRunsTheCaptureProgramAndLoadsItsPicture(int device, string info)
        {
            FormImageEnhanceTest form = Behind();
            // the capture stand-in as AlraRix's build lays it out
            string capture = Path.GetFullPath(Path.Combine(Bin, "..", "..", "AlraRix", "bin", "HD", "CDX_HD_PANO.exe"));
            // Both capture paths point to the same program, so either device index below finds it.
            form.ConfigData.SmartPanoPath = capture;
            form.ConfigData.SmartCephPath = capture;
            // Indexes 2 and 5 pick devices that use these paths; the expected labels show pictures
            // of 1200 × 600 and 800 × 960.
            Get<ComboBox>(form, "cbDeviceModel").SelectedIndex = device;
            try
            {
                // The click returns only after the captured picture is loaded: the label then
                // reads 'Acq. Type' rather than 'Load Type', and GetAcqType reports 1.
                Click(form, "btnAcquire_Click");
                Assert.Equal(info, Get<Label>(form, "lblImageInfo").Text);
                Assert.Equal(1, form.ConfigData.GetAcqType);
            }
            finally
            {
                // The file at this fixed path is removed whether or not the asserts pass, so the
                // next run starts without it.
                File.Delete(@"C:\LanvoNix\CDX-View\TempImg\Enhance.TIF");
            }
        }

        // ---- the rules beneath ----

        [Fact]
        public void ConfigEnhanceRoundTripsDeviceAndCommonSections()
        {
            // A separate file in the per-test folder that does not exist yet, so the round trip
            // starts from nothing.
            string path = Path.Combine(_dir, "ImageProc.ini");
            ConfigEnhance saved = new ConfigEnhance { EnableGaussianBlur = true, GaussianBlurSize = 7, SharpenEdge = 1.5f,
                ContrastEnhanceSize = 16, EnableReliefHorz = true, ReliefHorzLevel = 3, BorderLeft = 4, BaseBpp = 8, CtPanoPath = "/x/ct.exe" };
            // Device values go into the named section with version 2; common values such as
            // borders, base depth and program paths are written to the same file by the next call.
            saved.SaveDeviceSetting(path, "PanoCtStd", 2);
            saved.SaveCommonSetting(path);
            ConfigEnhance loaded = new ConfigEnhance();
            // Loading the common part restores those values; device fields are read only by the
            // separate call below.
            loaded.LoadCommonSetting(path);
            Assert.Equal(4, loaded.BorderLeft);
            Assert.Equal(8, loaded.BaseBpp);
            Assert.Equal("/x/ct.exe", loaded.CtPanoPath);
            loaded.LoadDeviceSetting(path, "PanoCtStd");
            Assert.True(loaded.EnableGaussianBlur);
            Assert.Equal(7, loaded.GaussianBlurSize);
            Assert.Equal(1.5f, loaded.SharpenEdge);
            Assert.Equal(16, loaded.ContrastEnhanceSize);
            Assert.Equal(3, loaded.ReliefHorzLevel);
            // a section that is not there gives the defaults the sliders can take
            loaded.LoadDeviceSetting(path, "XraySchick");
            Assert.Equal(3, loaded.MedianBlurSize);
            Assert.Equal(100, loaded.PreGammaLevel);
        }

        [Theory]
        [InlineData("x.TIF", CdxImageFormat.TIF), InlineData("x.bmp", CdxImageFormat.BMP), InlineData("x.png", CdxImageFormat.PNG),
         InlineData("x.dcm", CdxImageFormat.DCM), InlineData("x.cib", CdxImageFormat.JPG)]
        public void ExtensionChoosesTheFormat(string file, CdxImageFormat format)
        {
            // The form is only constructed; the private extension lookup needs no window and no
            // licence.
            using (FormImageEnhanceTest form = new FormImageEnhanceTest())
            {
                // Case is ignored, so 'x.TIF' gives TIF, and an unknown extension such as '.cib'
                // falls back to JPG.
                Assert.Equal(format, (CdxImageFormat)Call(form, "GetCdxImageFormat", file));
            }
        }

        [Fact]
        public void SlidersConvertToStoredValuesAndBack()
        {
            FormImageEnhanceTest form = Behind();
            Get<TrackBar>(form, "trackHiContrastSize").Value = 3;
            Get<TrackBar>(form, "trackContEnhanceSize").Value = 4;
            Get<TrackBar>(form, "trackContEnhanceLevel").Value = 25;
            Get<TrackBar>(form, "trackSharpenEdge").Value = 15;
            // GetParameters turns slider positions into stored values: size 3 becomes 7, contrast
            // size 4 becomes 16, and level 25 and sharpen 15 become 2.5 and 1.5, a tenth of the
            // slider.
            Call(form, "GetParameters");
            Assert.Equal(7, form.ConfigData.HiContrastSize);
            Assert.Equal(16, form.ConfigData.ContrastEnhanceSize);
            Assert.Equal(2.5f, form.ConfigData.ContrastEnhanceLevel);
            Assert.Equal(1.5f, form.ConfigData.SharpenEdge);
            form.ConfigData.ContrastEnhanceSize = 12;
            // SetParameters goes the other way: the stored 7 returns to slider 3, while a stored
            // contrast size of 12 puts that slider at 1.
            Call(form, "SetParameters");
            Assert.Equal(3, Get<TrackBar>(form, "trackHiContrastSize").Value);
            Assert.Equal(1, Get<TrackBar>(form, "trackContEnhanceSize").Value);
        }
    }
}
