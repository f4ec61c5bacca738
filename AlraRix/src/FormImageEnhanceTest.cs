/*
 * Tunes an X-ray image-processing preset interactively. An image is loaded from disk or acquired
 * by running an external program. The checkbox and slider values are copied into ConfigData,
 * written to a temporary INI and passed to a CdxImage Spc processing call. The result is then
 * shown after a separate brightness, contrast and gamma pass. Three images are involved: _cdxImage
 * holds the source, _procImage the filtered result, and a short-lived copy carries the display or
 * save adjustments, so the adjust sliders rerun only that last pass. Both image sources follow the
 * same order: LoadImageProcessing, then ApplyImageProcessing, then UpdateUi.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using GalriTra;
using GalriTra.Common;

namespace AlraRix
{
    public partial class FormImageEnhanceTest : Form
    {
        /// <summary>
        /// Shared parameter store. GetParameters fills it from the controls and SetParameters
        /// copies it back to them. It is also read from and written to the INI files.
        /// </summary>
        public ConfigEnhance    ConfigData = new ConfigEnhance();

        /// <summary>
        /// 1 when the current image came from Acquire, 0 when it was loaded from disk; it is shown
        /// in the status label and passed on as ConfigData.GetAcqType.
        /// </summary>
        private int             _getAcqType = 0;
        /// <summary>
        /// _cdxImage is the unprocessed source; _procImage is destroyed and refilled from it on
        /// every ApplyImageProcessing, so filter runs do not stack on each other.
        /// </summary>
        private CdxImage        _cdxImage = new CdxImage();
        private CdxImage        _procImage = new CdxImage();

        /// <summary>
        /// Relative name of the main settings file; every use combines it with
        /// Application.StartupPath.
        /// </summary>
        private string          _iniFile = "ImageProc.ini";
        /// <summary>
        /// Path of the last successfully loaded image; Save Preset copies it into ImageBase as the
        /// device's reference image.
        /// </summary>
        private string          _baseImageFile = "";
        /// <summary>
        /// Device key passed to the device-setting load and save and to the Spc processing calls;
        /// the index-0 key selects deviceType 1 and the V1 routine.
        /// </summary>
        private string          _selectedDevice = "";

        public FormImageEnhanceTest()
        {
            InitializeComponent();
        }

        private void FormImageEnhanceTest_Load(object sender, EventArgs e)
        {
            string clinicName = "";
            // If the license file is missing or cannot be decoded, an error is shown and the form
            // closes; a clinic name, when one is found, is added to the window title.
            bool bVerify = LoadCdxLicense(ref clinicName);
            if (bVerify == false)
            {
                MessageBox.Show("CDX-View License is not found!", "AlraRix", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            if (string.IsNullOrEmpty(clinicName) == false) { this.Text = string.Format("CDX-View Image Enhance - {0}", clinicName); }

            // Common settings load before any image, so the program paths are ready for Device
            // Setup and Acquire.
            ConfigData.LoadCommonSetting(Path.Combine(Application.StartupPath, _iniFile));

            // Only the three adjust sliders rerun the final pass. All other sliders and checkboxes
            // just refresh labels and enabled states, and the filter chain waits for Apply Preset.
            trackBrightness.Scroll += new EventHandler(Track_AdjustLevel);
            trackContrast.Scroll += new EventHandler(Track_AdjustLevel);
            trackGamma.Scroll += new EventHandler(Track_AdjustLevel);

            trackHiContrastSize.Scroll += new EventHandler(Track_Scroll);
            trackHiContrastLevel.Scroll += new EventHandler(Track_Scroll);
            trackContEnhanceSize.Scroll += new EventHandler(Track_Scroll);
            trackContEnhanceLevel.Scroll += new EventHandler(Track_Scroll);
            trackHiLightingSize.Scroll += new EventHandler(Track_Scroll);
            trackSharpenEdge.Scroll += new EventHandler(Track_Scroll);
            trackSharpenLevel.Scroll += new EventHandler(Track_Scroll);
            trackSharpEdgeSize.Scroll += new EventHandler(Track_Scroll);
            trackExtBlurSize.Scroll += new EventHandler(Track_Scroll);
            trackGaussianSize.Scroll += new EventHandler(Track_Scroll);
            trackMedianSize.Scroll += new EventHandler(Track_Scroll);
            trackNlMeansStrength.Scroll += new EventHandler(Track_Scroll);
            trackNlMeansTemplate.Scroll += new EventHandler(Track_Scroll);
            trackNlMeansSearch.Scroll += new EventHandler(Track_Scroll);
            trackSharpFilterStrength.Scroll += new EventHandler(Track_Scroll);
            trackScaleSize.Scroll += new EventHandler(Track_Scroll);
            trackSamplingSize.Scroll += new EventHandler(Track_Scroll);
            trackReliefHorzLevel.Scroll += new EventHandler(Track_Scroll);
            trackPreGammaLevel.Scroll += new EventHandler(Track_Scroll);
            trackT1Size.Scroll += new EventHandler(Track_Scroll);
            trackT1Level.Scroll += new EventHandler(Track_Scroll);

            chkHiContrast.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkContEnhance.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkHiLighting.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkSharpen.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkSharpEdge.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkExtBlur.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkGaussian.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkMedian.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkFastNlMeans.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkSharpFilter.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkScale.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkSampling.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkReliefHorz.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkPreGamma.CheckedChanged += new EventHandler(Check_CheckedChanged);
            chkT1.CheckedChanged += new EventHandler(Check_CheckedChanged);

            // List order matters: cbDeviceModel_SelectedIndexChanged and btnAcquire_Click both
            // switch on these indices.
            cbDeviceModel.Items.Clear();
            cbDeviceModel.Items.Add("Schick Sensor");
            cbDeviceModel.Items.Add("CT Panorama");
            cbDeviceModel.Items.Add("Smart Panorama");
            cbDeviceModel.Items.Add("Smart Cephalo [Lateral]");
            cbDeviceModel.Items.Add("Smart Cephalo [PA/AP]");
            cbDeviceModel.Items.Add("Smart Cephalo [Carpus]");
            cbDeviceModel.Items.Add("Cruxcan Scanner");
            cbDeviceModel.SelectedIndex = 0;
            // These match what the index-0 case of the selection handler sets.
            _selectedDevice = "XraySchick";
            btnAcquire.Enabled = false;

            UpdateUi();
        }

        private void FormImageEnhanceTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases both images and saves the common settings, including any paths changed in
            // Device Setup.
            _cdxImage.Destroy();
            _procImage.Destroy();
            ConfigData.SaveCommonSetting(Path.Combine(Application.StartupPath, _iniFile));
        }

        private void panelAdjust_SizeChanged(object sender, EventArgs e)
        {
            // Places the three label, value and slider groups side by side, with Reset after them.
            // For a 730-wide panel, trackWidth = 680 / 3 - 60 - 40 = 126. Each group then advances
            // x by 62 + 34 + 128 = 224, so the groups start at 6, 230 and 454, the sliders sit at
            // 102, 326 and 550, and Reset lands at (678, 4).
            int labelWidth = 60;
            int hgap = 6;
            int dgap = 9;
            
            Size size = panelAdjust.Size;
            int trackWidth = ((size.Width - 50) / 3) - labelWidth - 40;
            int trackHeight = trackGamma.Height;

            Point pt = new System.Drawing.Point(hgap, dgap);
            Point ptTrack = pt;
            Size sizeTrack = new System.Drawing.Size(trackWidth, trackHeight);

            lblBrightnessText.Location = pt;
            pt.X += labelWidth + 2;
            lblBrightnessVal.Location = pt;
            pt.X += 34;
            ptTrack.X = pt.X;
            // Sliders sit 2 pixels above their labels and the Reset button 5 pixels above them, to
            // line up visually.
            ptTrack.Y = pt.Y - 2;
            trackBrightness.Location = ptTrack;
            trackBrightness.Size = sizeTrack;
            pt.X += sizeTrack.Width + 2;

            lblContrastText.Location = pt;
            pt.X += labelWidth + 2;
            lblContrastVal.Location = pt;
            pt.X += 34;
            ptTrack.X = pt.X;
            ptTrack.Y = pt.Y - 2;
            trackContrast.Location = ptTrack;
            trackContrast.Size = sizeTrack;
            pt.X += sizeTrack.Width + 2;

            lblGammaText.Location = pt;
            pt.X += labelWidth + 2;
            lblGammaVal.Location = pt;
            pt.X += 34;
            ptTrack.X = pt.X;
            ptTrack.Y = pt.Y - 2;
            trackGamma.Location = ptTrack;
            trackGamma.Size = sizeTrack;
            pt.X += sizeTrack.Width + 2;

            ptTrack.X = pt.X;
            ptTrack.Y = pt.Y - 5;
            btnAdjustReset.Location = ptTrack;
        }

        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUi();
        }

        private void Track_Scroll(object sender, EventArgs e)
        {
            UpdateUi();
        }

        private void Track_AdjustLevel(object sender, EventArgs e)
        {
            AdjustImageLevel();
        }

        private void cbDeviceModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableAcquire = false;
            // Indices 0 and 6 have no direct-mode acquisition program, so Acquire is disabled for
            // them; indices 1 to 5 each map to a device key. No selection (-1) gives the key
            // Unknown.
            switch (cbDeviceModel.SelectedIndex)
            {
                case 6:
                    _selectedDevice = "XrayCruxcan";
                    enableAcquire = false;
                    break;
                case 5:
                    _selectedDevice = "CephSmartCa";
                    enableAcquire = true;
                    break;
                case 4:
                    _selectedDevice = "CephSmartPa";
                    enableAcquire = true;
                    break;
                case 3:
                    _selectedDevice = "CephSmartLa";
                    enableAcquire = true;
                    break;
                case 2:
                    _selectedDevice = "PanoSmartStd";
                    enableAcquire = true;
                    break;
                case 1:
                    _selectedDevice = "PanoCtStd";
                    enableAcquire = true;
                    break;
                case 0:
                    _selectedDevice = "XraySchick";
                    enableAcquire = false;
                    break;
                default:
                    _selectedDevice = "Unknown";
                    enableAcquire = false;
                    break;
            }
            btnAcquire.Enabled = enableAcquire;
        }

        private void btnDeviceSetup_Click(object sender, EventArgs e)
        {
            // The three paths are edited in the dialog, and ConfigData changes only after OK. The
            // dialog is disposed explicitly because ShowDialog does not dispose a modal form.
            FormDeviceSetup formDeviceSetup = new FormDeviceSetup();
            formDeviceSetup.CtPanoPath    = ConfigData.CtPanoPath;
            formDeviceSetup.SmartPanoPath = ConfigData.SmartPanoPath;
            formDeviceSetup.SmartCephPath = ConfigData.SmartCephPath;
            if (formDeviceSetup.ShowDialog() == DialogResult.OK)
            {
                ConfigData.CtPanoPath    = formDeviceSetup.CtPanoPath;
                ConfigData.SmartPanoPath = formDeviceSetup.SmartPanoPath;
                ConfigData.SmartCephPath = formDeviceSetup.SmartCephPath;
            }
            formDeviceSetup.Dispose();
        }

        private void btnAcquire_Click(object sender, EventArgs e)
        {
            string exePath = "";
            string exeParam = "";
            // Fixed drop-off file for the acquisition program. An old copy is deleted first, so a
            // stale image cannot pass the checks after the program returns.
            string destImgFile = @"C:\LanvoNix\CDX-View\TempImg\Enhance.TIF";

            if (File.Exists(destImgFile)) { File.Delete(destImgFile); }

            // Indices 1 and 2 run the panorama programs with mode pan. Indices 3, 4 and 5 share
            // the cephalo program and differ only in mode la, pa or ca. Indices 0 and 6, or a path
            // never set in Device Setup, leave exePath empty, and the method returns without doing
            // anything.
            switch (cbDeviceModel.SelectedIndex)
            {
                case 1: // CT Panorama Direct Mode: -path:"파일경로" -amode:"자세" (pan[파노라마])
                    exePath = ConfigData.CtPanoPath;
                    exeParam = string.Format(" -path:\"{0}\" -amode:\"pan\"", destImgFile);
                    break;
                case 2: // Smart Panorama Direct Mode: -path:"파일경로" -amode:"자세" (pan[파노라마])
                    exePath = ConfigData.SmartPanoPath;
                    exeParam = string.Format(" -path:\"{0}\" -amode:\"pan\"", destImgFile);
                    break;
                case 3: // Smart Cephalo Direct Mode: -path:"파일경로" -amode:"자세" (la[측방], pa[정방], ap, ca[손])
                    exePath = ConfigData.SmartCephPath;
                    exeParam = string.Format(" -path:\"{0}\" -amode:\"la\"", destImgFile);
                    break;
                case 4: // Smart Cephalo Direct Mode: -path:"파일경로" -amode:"자세" (la[측방], pa[정방], ap, ca[손])
                    exePath = ConfigData.SmartCephPath;
                    exeParam = string.Format(" -path:\"{0}\" -amode:\"pa\"", destImgFile);
                    break;
                case 5: // Smart Cephalo Direct Mode: -path:"파일경로" -amode:"자세" (la[측방], pa[정방], ap, ca[손])
                    exePath = ConfigData.SmartCephPath;
                    exeParam = string.Format(" -path:\"{0}\" -amode:\"ca\"", destImgFile);
                    break;
            }

            if (string.IsNullOrEmpty(exePath)) { return; }

            this.Cursor = Cursors.WaitCursor;
            // The wait cursor stays until RunExecUseWin32 returns, and a false result only reports
            // an error. On success, the file must exist and be non-empty before loading, and
            // _getAcqType becomes 1 only when LoadImageProcessing succeeds.
            bool ret = Util.RunExecUseWin32(exePath, exeParam, 10, true, 0);
            if (ret == true)
            {
                this.Cursor = Cursors.Default;
                FileInfo srcFi = new FileInfo(destImgFile);
                if (srcFi.Exists == false) { MessageBox.Show("ERROR: Image file not found."); return; }
                if (srcFi.Length ==0) { MessageBox.Show("ERROR: Image size is zero."); return; }
                if (LoadImageProcessing(destImgFile) == true) { _getAcqType = 1; }
                // Runs even after a failed load; ApplyImageProcessing returns at once when
                // _cdxImage is not valid.
                ApplyImageProcessing();
                UpdateUi();
            }
            else
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("ERROR: Failed to execute acquisition S/W.");
            }
        }

        private void btnImageLoad_Click(object sender, EventArgs e)
        {
            // Any file can be chosen through All files; GetCdxImageFormat decides how it is read,
            // and _getAcqType is reset to 0 only when the load succeeds.
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Image Files(*.CJP;*.JPG;*.BMP;*.TIF;*.CIB)|*.cjp;*.jpg;*.bmp;*.tif;*.cib|All files|*.*";
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                if (LoadImageProcessing(openDialog.FileName) == true) { _getAcqType = 0; }
                ApplyImageProcessing();
                UpdateUi();
            }
        }

        private void btnImageSave_Click(object sender, EventArgs e)
        {
            // Saves what the display shows. The same brightness, contrast and gamma pass as
            // AdjustImageLevel runs on a local copy, so the file includes the slider adjustments
            // while _procImage itself gets no adjust calls.
            if (_procImage.IsValid() == false) return;

            // Any remaining Ipl data on _procImage is converted back and dropped before the copy,
            // as AdjustImageLevel also does.
            if (_procImage.IplIsValid() == true)
            {
                _procImage.IplTransformToCxImage();
                _procImage.IplDestroy();
            }

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();
            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            CdxImage procImage = new CdxImage();
            procImage.Copy(ref _procImage);
            procImage.IplTransformFromCxImage();
            procImage.IplAdjustBrightnessAndContrast(ConfigData.Brightness, ConfigData.Contrast);
            procImage.IplAdjustGamma2Ext(ConfigData.Gamma);
            procImage.IplTransformToCxImage();
            procImage.IplDestroy();

            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "JPEG files (*.jpg)|*.jpg|JPEG files (*.cjp)|*.cjp|TIFF files (*.tif)|*.tif|All files|*.*";
            saveDialog.DefaultExt = "jpg";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // The format follows the chosen extension: .tif gives TIF, while .jpg, .cjp and
                // any unrecognised extension give JPG.
                CdxImageFormat outputType = GetCdxImageFormat(saveDialog.FileName);
                procImage.Save(saveDialog.FileName, outputType);
            }
            // The copy is released whether or not the user confirmed a file name.
            procImage.Destroy();
            procImage.Dispose();
        }

        private void btnAdjustReset_Click(object sender, EventArgs e)
        {
            // Setting Value in code does not raise Scroll, so AdjustImageLevel is called directly
            // to redraw.
            trackBrightness.Value = 0;
            trackContrast.Value = 0;
            trackGamma.Value = 0;
            AdjustImageLevel();
        }

        private void btnProcInit_Click(object sender, EventArgs e)
        {
            // Resets every control to its default and reprocesses; the INI files are not touched.
            ClearParameters();
            ApplyImageProcessing();
        }

        private void btnProcApply_Click(object sender, EventArgs e)
        {
            ApplyImageProcessing();
        }

        private void btnProcSave_Click(object sender, EventArgs e)
        {
            // The selected list text names the device in the confirmation prompt.
            string deviceModel = cbDeviceModel.SelectedItem.ToString();
            if (MessageBox.Show(string.Format("Save current setting in '{0}'\nAre you sure?", deviceModel), "AlraRix", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                string iniFile = Path.Combine(Application.StartupPath, _iniFile);
                string baseFolder = Path.Combine(Application.StartupPath, @"ImageBase");
                if (Directory.Exists(baseFolder) == false) { Directory.CreateDirectory(baseFolder); }

                // Before the preset is overwritten, the current main INI is copied into ImageBase
                // as ImageProc.yyyyMMdd_HHmmssfff.ini; the millisecond stamp keeps successive
                // backups apart.
                if (File.Exists(iniFile) == true)
                {
                    string fileName = string.Format("ImageProc.{0}.ini", DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
                    string destFile = Path.Combine(baseFolder, fileName);
                    File.Copy(iniFile, destFile);
                }

                // Saves ConfigData as it stands. Filter settings reach ConfigData only through
                // GetParameters in ApplyImageProcessing, while brightness, contrast and gamma are
                // also updated by AdjustImageLevel.
                int deviceType = (_selectedDevice == "XraySchick") ? 1 : 2;
                ConfigData.SaveDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice, deviceType);

                // The loaded image becomes the device's reference, named by device key plus the
                // source extension (for example PanoCtStd + .tif). The copy is skipped when the
                // source already is that file, compared case-insensitively, and an existing target
                // is overwritten.
                FileInfo srcFi = new FileInfo(_baseImageFile);
                if (srcFi.Exists == true)
                {
                    string destFileName = _selectedDevice + srcFi.Extension;
                    if (Directory.Exists(baseFolder) == false) { Directory.CreateDirectory(baseFolder); }

                    string destFile = Path.Combine(baseFolder, destFileName);
                    if (string.Compare(_baseImageFile, destFile, true) != 0)
                    {
                        srcFi.CopyTo(destFile, true);
                    }
                }
                UpdateUi();
            }
        }

        private bool LoadImageProcessing(string loadImageFile)
        {
            // Both images are destroyed before the load, so a failed load leaves nothing to
            // process or save. On success, the controls are reset, the selected device's preset is
            // read into ConfigData, and the preset is pushed back to the controls. _baseImageFile
            // changes only on success.
            if (string.IsNullOrEmpty(loadImageFile) == true) { return false; }

            _cdxImage.Destroy();
            _procImage.Destroy();

            CdxImageFormat imgType = GetCdxImageFormat(loadImageFile);
            if (_cdxImage.Load(loadImageFile, imgType) == true)
            {
                _baseImageFile = loadImageFile;
                ClearParameters();
                ConfigData.LoadDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice);
                SetParameters();
                return true;
            }
            return false;
        }

        private void ApplyImageProcessing()
        {
            if (_cdxImage.IsValid() == false) return;

            // The time covers the filter chain and the final adjust pass, shown in seconds with
            // two decimals; 1234 ms appears as 1.23s.
            Stopwatch swTime = new Stopwatch();
            swTime.Start();
            this.Cursor = Cursors.WaitCursor;
            
            // Processing restarts from the untouched source, so Apply can be pressed repeatedly
            // without filters accumulating.
            _procImage.Destroy();
            _procImage.Copy(ref _cdxImage);
            // The controls must reach ConfigData first, because the temporary INI below is written
            // from ConfigData.
            GetParameters();
            // This Ipl round trip only records the image geometry in ConfigData; the Ipl data is
            // converted back and dropped before processing.
            _procImage.IplTransformFromCxImage();

            ConfigData.GetAcqType = _getAcqType;
            ConfigData.BaseWidth    = _procImage.IplGetWidth();
            ConfigData.BaseHeight   = _procImage.IplGetHeight();
            ConfigData.BaseBpp      = _procImage.IplGetBpp();
            ConfigData.BaseDepth    = _procImage.IplGetDepth();
            ConfigData.BaseChannel  = _procImage.IplGetChannel();

            _procImage.IplTransformToCxImage();
            _procImage.IplDestroy();

            // Parameters reach processing through a temporary INI next to the program, deleted
            // after the call. The first device key runs V1 with deviceType 1; every other key runs
            // V2 with deviceType 2.
            string tempIniFile = Path.Combine(Application.StartupPath, "TempProc.ini");
            int deviceType = (_selectedDevice == "XraySchick") ? 1 : 2;
            ConfigData.SaveDeviceSetting(tempIniFile, _selectedDevice, deviceType);
            if (deviceType == 1)
            {
                _procImage.SpcXrayProcessingV1(tempIniFile, _selectedDevice, false);
            }
            else
            {
                _procImage.SpcXrayProcessingV2(tempIniFile, _selectedDevice, false);
            }
            File.Delete(tempIniFile);

            // Renders the new result with the current brightness, contrast and gamma.
            AdjustImageLevel();
            this.Cursor = Cursors.Default;

            swTime.Stop();
            lblProcessingTime.Text = String.Format("Process Time: {0:F2}s", swTime.ElapsedMilliseconds / 1000f);
        }

        private void AdjustImageLevel()
        {
            // There is nothing to show until ApplyImageProcessing has produced _procImage.
            if (_procImage.IsValid() == false) return;

            if (_procImage.IplIsValid() == true)
            {
                _procImage.IplTransformToCxImage();
                _procImage.IplDestroy();
            }

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();

            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            // Adjustments go to a local CdxImage filled from _procImage rather than to _procImage.
            // Each slider move therefore starts again from the processing result, without
            // rerunning the filter chain.
            CdxImage procImage = new CdxImage();
            procImage.Copy(ref _procImage);
            procImage.IplTransformFromCxImage();
            procImage.IplAdjustBrightnessAndContrast(ConfigData.Brightness, ConfigData.Contrast);
            procImage.IplAdjustGamma2Ext(ConfigData.Gamma);
            procImage.IplTransformToCxImage();
            procImage.IplDestroy();

            // The local image and the bitmap are released after picProc.SetImage receives the
            // bitmap.
            System.Drawing.Bitmap bitmap = procImage.GetDispImage(this.Handle);
            picProc.SetImage(bitmap);
            procImage.Destroy();
            procImage.Dispose();
            bitmap.Dispose();
        }

        private CdxImageFormat GetCdxImageFormat(string filePath)
        {
            // Matching is by extension, ignoring case: .tif, .bmp, .png and .dcm map to their own
            // formats; every other extension, including .jpg, .cjp and .cib, is read as JPG.
            FileInfo fi = new FileInfo(filePath);
            if (fi == null) return CdxImageFormat.Unknown;
            if (string.Compare(fi.Extension, ".tif", true) == 0) return CdxImageFormat.TIF;
            if (string.Compare(fi.Extension, ".bmp", true) == 0) return CdxImageFormat.BMP;
            if (string.Compare(fi.Extension, ".png", true) == 0) return CdxImageFormat.PNG;
            if (string.Compare(fi.Extension, ".dcm", true) == 0) return CdxImageFormat.DCM;
            return CdxImageFormat.JPG;
        }

        private void UpdateUi()
        {
            //Status
            string imgStatus = "Type: Unknown";
            // Recomputes every label and enabled state from the current image and controls, so any
            // handler can call it at any time.
            bool bValid = _cdxImage.IsValid();
            if (bValid == true)
            {
                int bpp = _cdxImage.GetBpp();
                int w = _cdxImage.GetWidth();
                int h = _cdxImage.GetHeight();
                string sType = "Unknown";
                if (bpp == 24) { sType = "24bit Color"; }
                else if (bpp == 16) { sType = "16bit Gray"; }
                else if (bpp == 8) { sType = "8bit Gray"; }
                string typeLabel = (_getAcqType == 1) ? "Acq." : "Load";
                // Produces text such as "Load Type: 8bit Gray (0512 X 0480)"; D4 pads width and
                // height to four digits.
                imgStatus = string.Format("{0} Type: {1} ({2:D4} X {3:D4})", typeLabel, sType, w, h);
            }
            lblImageInfo.Text = imgStatus;

            // Preset Type follows ConfigData.BaseBpp rather than the loaded image; any value other
            // than 8, 16 or 24 shows Unknown.
            int prepBpp = ConfigData.BaseBpp;
            if (prepBpp == 24) { lblSettingInfo.Text = "Preset Type: 24bit Color"; }
            else if (prepBpp == 16) { lblSettingInfo.Text = "Preset Type: 16bit Gray"; }
            else if (prepBpp == 8) { lblSettingInfo.Text = "Preset Type: 8bit Gray"; }
            else { lblSettingInfo.Text = "Preset Type: Unknown"; }

            // Without a valid source image, every action button and filter checkbox is disabled;
            // below this point each filter's sliders follow only their own checkbox.
            btnImageSave.Enabled = bValid;
            btnProcInit.Enabled = bValid;
            btnProcApply.Enabled = bValid;
            btnProcSave.Enabled = bValid;

            lblBrightnessVal.Enabled = bValid;
            trackBrightness.Enabled = bValid;
            lblContrastVal.Enabled = bValid;
            trackContrast.Enabled = bValid;
            lblGammaVal.Enabled = bValid;
            trackGamma.Enabled = bValid;
            btnAdjustReset.Enabled = bValid;

            chkHiContrast.Enabled = bValid;
            chkContEnhance.Enabled = bValid;
            chkHiLighting.Enabled = bValid;
            chkMedian.Enabled = bValid;
            chkExtBlur.Enabled = bValid;
            chkGaussian.Enabled = bValid;
            chkFastNlMeans.Enabled = bValid;
            chkSharpen.Enabled = bValid;
            chkSharpEdge.Enabled = bValid;
            chkSharpFilter.Enabled = bValid;
            chkSampling.Enabled = bValid;
            chkScale.Enabled = bValid;
            chkReliefHorz.Enabled = bValid;
            chkPreGamma.Enabled = bValid;
            chkT1.Enabled = bValid;

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();

            trackHiContrastSize.Enabled = chkHiContrast.Checked;
            trackHiContrastLevel.Enabled = chkHiContrast.Checked;
            lblHiContrastSizeVal.Enabled = chkHiContrast.Checked;
            lblHiContrastLevelVal.Enabled = chkHiContrast.Checked;
            // Labels show the value that processing receives, not the raw slider position. Odd
            // sizes appear as 1 + 2v (v = 3 shows 7), the Cont. Enhance size as 1 << v (v = 3
            // shows 8), and tenth-step levels as v / 10 (v = 15 shows 1.5).
            lblHiContrastSizeVal.Text = (1 + (trackHiContrastSize.Value * 2)).ToString();
            lblHiContrastLevelVal.Text = trackHiContrastLevel.Value.ToString();

            trackContEnhanceSize.Enabled = chkContEnhance.Checked;
            trackContEnhanceLevel.Enabled = chkContEnhance.Checked;
            lblContEnhanceSizeVal.Enabled = chkContEnhance.Checked;
            lblContEnhanceLevelVal.Enabled = chkContEnhance.Checked;
            lblContEnhanceSizeVal.Text = (1 << trackContEnhanceSize.Value).ToString();
            lblContEnhanceLevelVal.Text = (trackContEnhanceLevel.Value / 10f).ToString("F1");

            trackHiLightingSize.Enabled = chkHiLighting.Checked;
            lblHiLightingSizeVal.Enabled = chkHiLighting.Checked;
            lblHiLightingSizeVal.Text = (1 + (trackHiLightingSize.Value * 2)).ToString();

            trackSharpenEdge.Enabled = chkSharpen.Checked;
            trackSharpenLevel.Enabled = chkSharpen.Checked;
            lblSharpenEdgeVal.Enabled = chkSharpen.Checked;
            lblSharpenLevelVal.Enabled = chkSharpen.Checked;
            lblSharpenEdgeVal.Text = (trackSharpenEdge.Value / 10f).ToString("F1");
            lblSharpenLevelVal.Text = (trackSharpenLevel.Value / 10f).ToString("F1");

            trackSharpEdgeSize.Enabled = chkSharpEdge.Checked;
            lblSharpEdgeSizeVal.Enabled = chkSharpEdge.Checked;
            lblSharpEdgeSizeVal.Text = (1 + (trackSharpEdgeSize.Value * 2)).ToString();

            trackExtBlurSize.Enabled = chkExtBlur.Checked;
            lblExtBlurSizeVal.Enabled = chkExtBlur.Checked;
            lblExtBlurSizeVal.Text = (1 + (trackExtBlurSize.Value * 2)).ToString();

            trackGaussianSize.Enabled = chkGaussian.Checked;
            lblGaussianSizeVal.Enabled = chkGaussian.Checked;
            lblGaussianSizeVal.Text = (1 + (trackGaussianSize.Value * 2)).ToString();

            trackMedianSize.Enabled = chkMedian.Checked;
            lblMedianSizeVal.Enabled = chkMedian.Checked;
            lblMedianSizeVal.Text = (1 + (trackMedianSize.Value * 2)).ToString();

            trackNlMeansStrength.Enabled = chkFastNlMeans.Checked;
            trackNlMeansTemplate.Enabled = chkFastNlMeans.Checked;
            trackNlMeansSearch.Enabled = chkFastNlMeans.Checked;
            lblNlMeansStrengthVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansTemplateVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansSearchVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansStrengthVal.Text = trackNlMeansStrength.Value.ToString();
            lblNlMeansTemplateVal.Text = (1 + (trackNlMeansTemplate.Value * 2)).ToString();
            lblNlMeansSearchVal.Text = (1 + (trackNlMeansSearch.Value * 2)).ToString();

            trackSharpFilterStrength.Enabled = chkSharpFilter.Checked;
            lblSharpFilterStrengthVal.Enabled = chkSharpFilter.Checked;
            lblSharpFilterStrengthVal.Text = (trackSharpFilterStrength.Value).ToString();

            trackScaleSize.Enabled = chkScale.Checked;
            lblScaleSizeVal.Enabled = chkScale.Checked;
            lblScaleSizeVal.Text = (trackScaleSize.Value).ToString();

            trackSamplingSize.Enabled = chkSampling.Checked;
            lblSamplingSizeVal.Enabled = chkSampling.Checked;
            lblSamplingSizeVal.Text = (trackSamplingSize.Value).ToString();

            trackReliefHorzLevel.Enabled = chkReliefHorz.Checked;
            lblReliefHorzLevelVal.Enabled = chkReliefHorz.Checked;
            lblReliefHorzLevelVal.Text = (trackReliefHorzLevel.Value).ToString();

            trackPreGammaLevel.Enabled = chkPreGamma.Checked;
            lblPreGammaLevelVal.Enabled = chkPreGamma.Checked;
            lblPreGammaLevelVal.Text = (trackPreGammaLevel.Value).ToString();

            trackT1Size.Enabled = chkT1.Checked;
            trackT1Level.Enabled = chkT1.Checked;
            lblT1SizeVal.Enabled = chkT1.Checked;
            lblT1LevelVal.Enabled = chkT1.Checked;
            lblT1SizeVal.Text = (trackT1Size.Value).ToString();
            lblT1LevelVal.Text = (trackT1Level.Value).ToString();
        }

        private void ClearParameters()
        {
            // Sets each filter slider to its minimum, except PreGamma (100), T1 size (0) and T1
            // level (10), and zeroes the crop and adjust values. Unchecking a box can raise
            // CheckedChanged, which only refreshes the UI.
            nudCropLeft.Value = 0;
            nudCropTop.Value = 0;
            nudCropRight.Value = 0;
            nudCropBottom.Value = 0;

            chkHiContrast.Checked = false;
            trackHiContrastSize.Value = trackHiContrastSize.Minimum;
            trackHiContrastLevel.Value = trackHiContrastLevel.Minimum;

            chkContEnhance.Checked = false;
            trackContEnhanceSize.Value = trackContEnhanceSize.Minimum;
            trackContEnhanceLevel.Value = trackContEnhanceLevel.Minimum;

            chkSharpen.Checked = false;
            trackSharpenEdge.Value = trackSharpenEdge.Minimum;
            trackSharpenLevel.Value = trackSharpenLevel.Minimum;

            chkSharpEdge.Checked = false;
            trackSharpEdgeSize.Value = trackSharpEdgeSize.Minimum;

            chkExtBlur.Checked = false;
            trackExtBlurSize.Value = trackExtBlurSize.Minimum;

            chkGaussian.Checked = false;
            trackGaussianSize.Value = trackGaussianSize.Minimum;

            chkMedian.Checked = false;
            trackMedianSize.Value = trackMedianSize.Minimum;

            chkHiLighting.Checked = false;
            trackHiLightingSize.Value = trackHiLightingSize.Minimum;

            chkFastNlMeans.Checked = false;
            trackNlMeansStrength.Value = trackNlMeansStrength.Minimum;
            trackNlMeansTemplate.Value = trackNlMeansTemplate.Minimum;
            trackNlMeansSearch.Value = trackNlMeansSearch.Minimum;

            chkSharpFilter.Checked = false;
            trackSharpFilterStrength.Value = trackSharpFilterStrength.Minimum;

            chkScale.Checked = false;
            trackScaleSize.Value = trackScaleSize.Minimum;

            chkSampling.Checked = false;
            trackSamplingSize.Value = trackSamplingSize.Minimum;

            chkReliefHorz.Checked = false;
            trackReliefHorzLevel.Value = trackReliefHorzLevel.Minimum;

            chkPreGamma.Checked = false;
            trackPreGammaLevel.Value = 100;

            chkT1.Checked = false;
            trackT1Size.Value = 0;
            trackT1Level.Value = 10;

            trackBrightness.Value = 0;
            trackContrast.Value = 0;
            trackGamma.Value = 0;

            UpdateUi();
        }

        private void SetParameters()
        {
            // Reverses GetParameters by turning each stored value back into a control position.
            // Each value must fall inside that control's range, because TrackBar and NumericUpDown
            // throw ArgumentOutOfRangeException for an out-of-range Value.
            nudCropLeft.Value = ConfigData.BorderLeft;
            nudCropTop.Value = ConfigData.BorderTop;
            nudCropRight.Value = ConfigData.BorderRight;
            nudCropBottom.Value = ConfigData.BorderBottom;

            trackBrightness.Value = ConfigData.Brightness;
            trackContrast.Value = ConfigData.Contrast;
            trackGamma.Value = ConfigData.Gamma;

            chkHiContrast.Checked = ConfigData.EnableHiContrast;
            // Odd sizes map back by (size - 1) / 2, so 7 gives 3; an even size rounds down, so 8
            // also gives 3.
            trackHiContrastSize.Value = (ConfigData.HiContrastSize - 1) / 2;
            trackHiContrastLevel.Value = ConfigData.HiContrastLevel;

            chkHiLighting.Checked = ConfigData.EnableHiLighting;
            trackHiLightingSize.Value = (ConfigData.HiLightingSize - 1) / 2;

            chkContEnhance.Checked = ConfigData.EnableContrastEnhance;
            // Only powers of two from 2 to 64 map to positions 1 to 6; any other stored size falls
            // back to position 1, which GetParameters turns into 2.
            switch (ConfigData.ContrastEnhanceSize)
            {
                case 64:
                    trackContEnhanceSize.Value = 6;
                    break;
                case 32:
                    trackContEnhanceSize.Value = 5;
                    break;
                case 16:
                    trackContEnhanceSize.Value = 4;
                    break;
                case 8:
                    trackContEnhanceSize.Value = 3;
                    break;
                case 4:
                    trackContEnhanceSize.Value = 2;
                    break;
                case 2:
                default:
                    trackContEnhanceSize.Value = 1;
                    break;
            }
            // Tenth-step values are scaled by 10 and truncated, so 1.5 gives 15.
            trackContEnhanceLevel.Value = (int)(ConfigData.ContrastEnhanceLevel * 10f);

            chkSharpen.Checked = ConfigData.EnableSharpen;
            trackSharpenEdge.Value = (int)(ConfigData.SharpenEdge * 10f);
            trackSharpenLevel.Value = (int)(ConfigData.SharpenLevel * 10f);

            chkSharpEdge.Checked = ConfigData.EnableSharpenEdge;
            trackSharpEdgeSize.Value = (ConfigData.SharpenEdgeSize - 1) / 2;

            chkExtBlur.Checked = ConfigData.EnableExtBlur;
            trackExtBlurSize.Value = (ConfigData.ExtBlurSize - 1) / 2;

            chkMedian.Checked = ConfigData.EnableMedianBlur;
            trackMedianSize.Value = (ConfigData.MedianBlurSize - 1) / 2;

            chkGaussian.Checked = ConfigData.EnableGaussianBlur;
            trackGaussianSize.Value = (ConfigData.GaussianBlurSize - 1) / 2;

            chkFastNlMeans.Checked = ConfigData.EnableFastNlMeans;
            trackNlMeansStrength.Value = ConfigData.FastNlMeansStrength;
            trackNlMeansTemplate.Value = (ConfigData.FastNlMeansTemplateSize - 1) / 2;
            trackNlMeansSearch.Value = (ConfigData.FastNlMeansSearchSize - 1) / 2;

            chkSharpFilter.Checked = ConfigData.EnableSharpenFilter;
            trackSharpFilterStrength.Value = ConfigData.SharpenFilterStrength;

            chkScale.Checked = ConfigData.EnableScale;
            trackScaleSize.Value = ConfigData.ScaleSize;

            chkSampling.Checked = ConfigData.EnableSampling;
            trackSamplingSize.Value = ConfigData.SamplingSize;

            chkReliefHorz.Checked = ConfigData.EnableReliefHorz;
            trackReliefHorzLevel.Value = ConfigData.ReliefHorzLevel;

            chkPreGamma.Checked = ConfigData.EnablePreGamma;
            trackPreGammaLevel.Value = ConfigData.PreGammaLevel;

            chkT1.Checked = ConfigData.EnableT1;
            trackT1Size.Value = ConfigData.T1Size;
            trackT1Level.Value = ConfigData.T1Level;

            UpdateUi();
        }

        private void GetParameters()
        {
            // Copies every control into ConfigData in the units processing uses.
            // ApplyImageProcessing calls this just before writing the temporary INI.
            ConfigData.BorderLeft = (int)nudCropLeft.Value;
            ConfigData.BorderTop = (int)nudCropTop.Value;
            ConfigData.BorderRight = (int)nudCropRight.Value;
            ConfigData.BorderBottom = (int)nudCropBottom.Value;

            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            ConfigData.EnableHiContrast = chkHiContrast.Checked;
            ConfigData.HiContrastSize = 1 + trackHiContrastSize.Value * 2;
            ConfigData.HiContrastLevel = trackHiContrastLevel.Value;

            ConfigData.EnableContrastEnhance = chkContEnhance.Checked;
            // Positions 1 to 6 become 2 to 64; position 3 gives 8.
            ConfigData.ContrastEnhanceSize = (1 << trackContEnhanceSize.Value);
            ConfigData.ContrastEnhanceLevel = (trackContEnhanceLevel.Value / 10f);

            ConfigData.EnableHiLighting = chkHiLighting.Checked;
            ConfigData.HiLightingSize = 1 + (trackHiLightingSize.Value * 2);

            ConfigData.EnableSharpen = chkSharpen.Checked;
            ConfigData.SharpenEdge = (trackSharpenEdge.Value / 10f);
            ConfigData.SharpenLevel = (trackSharpenLevel.Value / 10f);

            ConfigData.EnableSharpenEdge = chkSharpEdge.Checked;
            ConfigData.SharpenEdgeSize = 1 + (trackSharpEdgeSize.Value * 2);

            ConfigData.EnableExtBlur = chkExtBlur.Checked;
            ConfigData.ExtBlurSize = trackExtBlurSize.Value;
            ConfigData.ExtBlurSize = 1 + trackExtBlurSize.Value * 2;

            ConfigData.EnableMedianBlur = chkMedian.Checked;
            ConfigData.MedianBlurSize = 1 + trackMedianSize.Value * 2;

            ConfigData.EnableGaussianBlur = chkGaussian.Checked;
            ConfigData.GaussianBlurSize = 1 + trackGaussianSize.Value * 2;

            ConfigData.EnableFastNlMeans = chkFastNlMeans.Checked;
            ConfigData.FastNlMeansStrength = trackNlMeansStrength.Value;
            ConfigData.FastNlMeansTemplateSize = 1 + (trackNlMeansTemplate.Value * 2);
            ConfigData.FastNlMeansSearchSize = 1 + (trackNlMeansSearch.Value * 2);

            ConfigData.EnableSharpenFilter = chkSharpFilter.Checked;
            ConfigData.SharpenFilterStrength = trackSharpFilterStrength.Value;

            ConfigData.EnableScale = chkScale.Checked;
            ConfigData.ScaleSize = trackScaleSize.Value;

            ConfigData.EnableSampling = chkSampling.Checked;
            ConfigData.SamplingSize = trackSamplingSize.Value;

            ConfigData.EnableReliefHorz = chkReliefHorz.Checked;
            ConfigData.ReliefHorzLevel = trackReliefHorzLevel.Value;

            ConfigData.EnablePreGamma = chkPreGamma.Checked;
            ConfigData.PreGammaLevel = trackPreGammaLevel.Value;

            ConfigData.EnableT1 = chkT1.Checked;
            ConfigData.T1Size = trackT1Size.Value;
            ConfigData.T1Level = trackT1Level.Value;
        }
        private bool LoadCdxLicense(ref string clinicName)
        {
            // Reads the license folder from cdx.ini: ServerPath when ServerType is non-zero,
            // otherwise ImagePath, which is also used when ServerPath is empty.
            string szCdxPath = string.Empty;
            Ini objIni = new Ini(Path.Combine(Application.StartupPath, @"cdx.ini"));
            if (objIni.GetInt("Mode", "ServerType", 0) != 0)
            {
                szCdxPath = objIni.GetString("Path", "ServerPath", "");
            }
            if (string.IsNullOrEmpty(szCdxPath) == true)
            {
                szCdxPath = objIni.GetString("Path", "ImagePath", "");
            }

            string licensePath = Path.Combine(szCdxPath, "cdxacc.dll");
            if (File.Exists(licensePath) == false) return false;

            // The file bytes are copied to an unmanaged buffer for the decrypt call, which returns
            // its output in a separate pointer and size; a non-zero return is treated as success.
            byte[] binData = File.ReadAllBytes(licensePath);
            IntPtr dataEnc = Marshal.AllocHGlobal(binData.Length);
            Marshal.Copy(binData, 0, dataEnc, binData.Length);

            IntPtr dataDec = IntPtr.Zero;
            uint uiSzData = 0;
            byte[] decData = null;
            bool retVal = false;

            CryptSdk.CryptDll.Crypt32SetKey("LICENSE_KEY_PLACEHOLDER", (uint)"LICENSE_KEY_PLACEHOLDER".Length);
            int ret = CryptSdk.CryptDll.Crypt32DecryptData(dataEnc, (uint)binData.Length, ref dataDec, ref uiSzData);
            if (ret != 0)
            {
                // The decrypted bytes are copied out and the native output is freed before being
                // reinterpreted as HardKeyInfo, whose layout the decrypted data must match.
                decData = new byte[uiSzData];
                Marshal.Copy(dataDec, decData, 0, (int)uiSzData);
                CryptSdk.CryptDll.Crypt32FreeData(out dataDec);

                IntPtr data = Marshal.AllocHGlobal(decData.Length);
                Marshal.Copy(decData, 0, data, decData.Length);
                HardKeyInfo hardKeyInfo = (HardKeyInfo)Marshal.PtrToStructure(data, typeof(HardKeyInfo));
                Marshal.FreeHGlobal(data);

                // The clinic name is decoded with the system default ANSI code page and cut at its
                // first NUL terminator.
                clinicName = Encoding.Default.GetString(hardKeyInfo.szClinicNm);
                clinicName = clinicName.Remove(clinicName.IndexOf('\0'));
                retVal = true;
            }

            // The input buffer is freed on both the success and the failure path.
            Marshal.FreeHGlobal(dataEnc);
            return retVal;
        }
    }
}
