/*
 * Drives a form that loads or acquires an X-ray image, runs a configurable enhancement preset over
 * it, and lets the user tune and save both the image and the preset. The loaded image sits in
 * _cdxImage. Each ApplyImageProcessing starts over from a fresh copy of it in _procImage, gathers
 * the control values into ConfigData through GetParameters, and hands them to a native processing
 * routine chosen by device. AdjustImageLevel then applies brightness, contrast and gamma to a
 * throwaway copy for display. Those three sliders therefore redraw at once, while every other
 * control only takes effect on the next Apply. ConfigData is the state shared between controls and
 * ini files: LoadDeviceSetting and SetParameters fill the controls, GetParameters reads them back,
 * and SaveDeviceSetting writes them per device id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CryptSdk;
using GalriTra;
using GalriTra.Common;
using System.Diagnostics;
using System.IO;

namespace AlraRix
{
    public partial class FormImageEnhanceOld : Form
    {
        /// <summary>
        /// Public parameter store shared by every step. It is loaded from ImageProc.ini, filled
        /// from the controls by GetParameters, copied into the controls by SetParameters, and
        /// written back per device by SaveDeviceSetting.
        /// </summary>
        public ConfigEnhance ConfigData = new ConfigEnhance();

        /// <summary>
        /// Base image as loaded from disk or from acquisition. Every Apply copies it into
        /// _procImage, so processing never compounds across runs.
        /// </summary>
        private CdxImage _cdxImage = new CdxImage();
        /// <summary>
        /// Output of the last preset run, held without brightness, contrast and gamma.
        /// AdjustImageLevel and btnImageSave_Click each apply those three to their own copy of it.
        /// </summary>
        private CdxImage _procImage = new CdxImage();

        /// <summary>
        /// Relative name. Every use combines it with Application.StartupPath, so the settings file
        /// is always looked up beside the executable rather than in the working directory.
        /// </summary>
        private string _iniFile = "ImageProc.ini";
        private int _getAcqType = 0;    // Load : 0, Acq : 1
        /// <summary>
        /// Path of the last image that loaded successfully. btnProcSave_Click copies it into
        /// ImageBase as the reference image for the device. It stays empty until a load succeeds.
        /// </summary>
        private string _baseImageFile = "";
        /// <summary>
        /// Device id used as the key for Load/SaveDeviceSetting and as the backed-up reference
        /// image name. It also decides which of the two native processing routines runs.
        /// cbDeviceModel_SelectedIndexChanged keeps it in step with the combo box.
        /// </summary>
        private string _selectedDevice = "";

        public FormImageEnhanceOld()
        {
            InitializeComponent();
        }

        private void FormImageEnhance_Load(object sender, EventArgs e)
        {
            // Filled by LoadCdxLicense only when the license decrypts; it stays empty otherwise,
            // and the title is then left unchanged.
            string clinicName = "";

            // A missing or undecryptable license shows an error and asks the form to close.
            if (!LoadCdxLicense(ref clinicName))
            {
                MessageBox.Show(@"CDX-View License is not found!", @"AlraRix", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            if (!String.IsNullOrEmpty(clinicName))
            {
                this.Text = String.Format("CDX-View Image Enhance - {0}", clinicName);
            }

            // Load setting information from 'ImageProc.ini'
            ConfigData.LoadCommonSetting(Path.Combine(Application.StartupPath, _iniFile));

            // Update windows control evnet
            // Track Evnet
            trackBrightness.Scroll += Track_AdjustLevel;
            // Only these three sliders re-render while scrolling. AdjustImageLevel redraws from
            // the already processed _procImage, so moving them never reruns the native preset.
            trackContrast.Scroll += Track_AdjustLevel;
            trackGamma.Scroll += Track_AdjustLevel;

            // Every other slider only refreshes its value label through UpdateUi. Its value
            // reaches the image only when Apply calls GetParameters.
            trackHiContrastSize.Scroll += Track_Scroll;
            trackHiContrastLevel.Scroll += Track_Scroll;
            trackContEnhanceSize.Scroll += Track_Scroll;
            trackContEnhanceLevel.Scroll += Track_Scroll;
            trackHiLightingSize.Scroll += Track_Scroll;
            trackSharpenEdge.Scroll += Track_Scroll;
            trackSharpenLevel.Scroll += Track_Scroll;
            trackSharpEdgeSize.Scroll += Track_Scroll;
            trackExtBlurSize.Scroll += Track_Scroll;
            trackGaussianSize.Scroll += Track_Scroll;
            trackMedianSize.Scroll += Track_Scroll;
            trackNlMeansStrength.Scroll += Track_Scroll;
            trackNlMeansTemplate.Scroll += Track_Scroll;
            trackNlMeansSearch.Scroll += Track_Scroll;
            trackSharpFilterStrength.Scroll += Track_Scroll;
            trackScaleSize.Scroll += Track_Scroll;
            trackSamplingSize.Scroll += Track_Scroll;
            trackReliefHorzLevel.Scroll += Track_Scroll;
            trackPreGammaLevel.Scroll += Track_Scroll;
            trackT1Size.Scroll += Track_Scroll;
            trackT1Level.Scroll += Track_Scroll;

            // Check Event
            chkHiContrast.CheckedChanged += Check_CheckedChanged;
            // These checkboxes only enable or disable their sliders via UpdateUi, and they affect
            // the image only on the next Apply. They also fire whenever ClearParameters or
            // SetParameters changes Checked from code.
            chkContEnhance.CheckedChanged += Check_CheckedChanged;
            chkHiLighting.CheckedChanged += Check_CheckedChanged;
            chkSharpen.CheckedChanged += Check_CheckedChanged;
            chkSharpEdge.CheckedChanged += Check_CheckedChanged;
            chkExtBlur.CheckedChanged += Check_CheckedChanged;
            chkGaussian.CheckedChanged += Check_CheckedChanged;
            chkMedian.CheckedChanged += Check_CheckedChanged;
            chkFastNlMeans.CheckedChanged += Check_CheckedChanged;
            chkSharpFilter.CheckedChanged += Check_CheckedChanged;
            chkScale.CheckedChanged += Check_CheckedChanged;
            chkSampling.CheckedChanged += Check_CheckedChanged;
            chkReliefHorz.CheckedChanged += Check_CheckedChanged;
            chkPreGamma.CheckedChanged += Check_CheckedChanged;
            chkT1.CheckedChanged += Check_CheckedChanged;

            // Load device
            cbDeviceModel.Items.Clear();
            // Item order is load-bearing. cbDeviceModel_SelectedIndexChanged, btnAcquire_Click and
            // btnProcSave_Click all switch on SelectedIndex, so inserting or reordering an item
            // shifts every one of those mappings.
            cbDeviceModel.Items.Add("Schick Sensor");
            cbDeviceModel.Items.Add("CT Panorama");
            cbDeviceModel.Items.Add("Smart Panorama");
            cbDeviceModel.Items.Add("Smart Cephalo [Lateral]");
            cbDeviceModel.Items.Add("Smart Cephalo [PA/AP]");
            cbDeviceModel.Items.Add("Smart Cephalo [Carpus]");
            cbDeviceModel.Items.Add("Cruxcan Scanner");
            // After Items.Clear the index is -1, so setting 0 raises SelectedIndexChanged, which
            // already sets the index-0 device id and disables Acquire. The next two lines repeat
            // that result.
            cbDeviceModel.SelectedIndex = 0;
            _selectedDevice = "XraySchick";

            btnAcquire.Enabled = false;

            // Update user interface
            UpdateUi();
        }

        /// <summary>
        /// Releases both native image buffers before the form goes away, then writes the common
        /// settings back beside the executable.
        /// </summary>
        private void FormImageEnhance_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cdxImage.Destroy();
            _procImage.Destroy();
            // Save Setting
            ConfigData.SaveCommonSetting(Path.Combine(Application.StartupPath, _iniFile));
        }

        /// <summary>
        /// Spreads the three label, value and slider groups across the panel. Each group is 62 + 34
        /// + trackWidth + 2 pixels wide. For the designer width 730: (730 − 50) / 3 = 226, minus
        /// 100 gives a trackWidth of 126, so each group is 224 wide. The groups then start at X 6,
        /// 230 and 454, and Reset lands at X 678, Y 4.
        /// </summary>
        private void panelAdjust_SizeChanged(object sender, EventArgs e)
        {
            int offsetX = 6;
            int offsetY = 9;
            Size panelSize = panelAdjust.Size;
            // Integer division. Panel widths up to about 352 give a track width of zero or less.
            int trackWidth = (panelSize.Width - 50) / 3 - 100;
            int trackHeight = trackGamma.Height;
            Point textPos = new Point(offsetX, offsetY);
            Point trackPos = textPos;
            Size trackSize = new Size(trackWidth, trackHeight);

            lblBrightnessText.Location = textPos;
            textPos.X += 62;
            lblBrightnessVal.Location = textPos;
            textPos.X += 34;
            trackPos.X = textPos.X;
            // Sliders sit 2 pixels above the text row; the Reset button further down sits 5 pixels
            // above it.
            trackPos.Y = textPos.Y - 2;
            trackBrightness.Location = trackPos;
            trackBrightness.Size = trackSize;
            textPos.X += trackSize.Width + 2;

            lblContrastText.Location = textPos;
            textPos.X += 62;
            lblContrastVal.Location = textPos;
            textPos.X += 34;
            trackPos.X = textPos.X;
            trackPos.Y = textPos.Y - 2;
            trackContrast.Location = trackPos;
            trackContrast.Size = trackSize;
            textPos.X += trackSize.Width + 2;

            lblGammaText.Location = textPos;
            textPos.X += 62;
            lblGammaVal.Location = textPos;
            textPos.X += 34;
            trackPos.X = textPos.X;
            trackPos.Y = textPos.Y - 2;
            trackGamma.Location = trackPos;
            trackGamma.Size = trackSize;
            textPos.X += trackSize.Width + 2;

            trackPos.X = textPos.X;
            trackPos.Y = textPos.Y - 5;
            btnAdjustReset.Location = trackPos;
        }

        /// <summary>
        /// Shared by all processing checkboxes. It only refreshes enablement and labels; the image
        /// is not reprocessed.
        /// </summary>
        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            // Update user interface
            UpdateUi();
        }

        private void Track_Scroll(object sender, EventArgs e)
        {
            // Update user interface
            UpdateUi();
        }

        /// <summary>
        /// Used only by the brightness, contrast and gamma sliders, and redraws immediately from
        /// _procImage.
        /// </summary>
        private void Track_AdjustLevel(object sender, EventArgs e)
        {
            // Adjust image level
            AdjustImageLevel();
        }

        /// <summary>
        /// Maps the combo index to the device id. Acquire is allowed only for indices 1 to 5, the
        /// entries btnAcquire_Click has a launch command for; indices 0, 6 and anything unexpected
        /// keep it disabled.
        /// </summary>
        private void cbDeviceModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enable = false;

            switch (cbDeviceModel.SelectedIndex)
            {
                case 6: // Crux Cannner
                    _selectedDevice = "XrayCruxcan";
                    enable = false;
                    break;
                case 5: // Smart Cephalo CA
                    _selectedDevice = "CephSmartCa";
                    enable = true;
                    break;
                case 4: // Smart Cephalo PA
                    _selectedDevice = "CephSmartPa";
                    enable = true;
                    break;
                case 3: // Smart Cephalo LA
                    _selectedDevice = "CephSmartLa";
                    enable = true;
                    break;
                case 2: // Smart Panorama
                    _selectedDevice = "PanoSmartStd";
                    enable = true;
                    break;
                case 1: // CT-Pano
                    _selectedDevice = "PanoCtStd";
                    enable = true;
                    break;
                case 0: // Schick Sensor
                    _selectedDevice = "XraySchick";
                    enable = false;
                    break;
                default:
                    _selectedDevice = "Unknown";
                    enable = false;
                    break;
            }

            btnAcquire.Enabled = enable;
        }

        /// <summary>
        /// Edits the three acquisition program paths. ConfigData changes only when the dialog
        /// returns OK, and the dialog is disposed either way.
        /// </summary>
        private void btnDeviceSetup_Click(object sender, EventArgs e)
        {
            FormDeviceSetup dlg = new FormDeviceSetup();

            dlg.CtPanoPath = ConfigData.CtPanoPath;
            dlg.SmartPanoPath = ConfigData.SmartPanoPath;
            dlg.SmartCephPath = ConfigData.SmartCephPath;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ConfigData.CtPanoPath = dlg.CtPanoPath;
                ConfigData.SmartPanoPath = dlg.SmartPanoPath;
                ConfigData.SmartCephPath = dlg.SmartCephPath;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Launches the acquisition program configured for the selected device via
        /// Util.RunExecUseWin32. When that reports success, it loads the image the program wrote to
        /// a fixed temporary file, processes it and refreshes the controls.
        /// </summary>
        private void btnAcquire_Click(object sender, EventArgs e)
        {
            string acqPath = "";        // Image Acquisition SW Path
            string acqParam = "";       // Image Acquisition SW Param
            string acqImage = @"C:\LanvoNix\CDX-View\TempImg\Enhance.TIF"; // Acqired Image File Path
            // Remove previously acquired image file.
            if (File.Exists(acqImage))
            {
                // Deleting the old file first means a leftover image from an earlier run cannot
                // pass the existence and size checks below as a new acquisition.
                File.Delete(acqImage);
            }
            // 연결된 디바이스에 따라 다른 획득 S/W를 실행하기 위한 Path와 Parameter 정보 준비
            switch (cbDeviceModel.SelectedIndex)
            {
                // Each case pairs a configured program path with the same output file and a mode
                // flag. The two panorama entries share one mode; the three cephalometric entries
                // share one path and differ only in mode.
                case 1: // CT-Pano Platus or 2D LIte(Pano)
                    acqPath = ConfigData.CtPanoPath;
                    acqParam = String.Format(" -path:\"{0}\" -amode:\"pan\"", acqImage);
                    break;
                case 2: // Smart Platus or 2D LIte(Pano)
                    acqPath = ConfigData.SmartPanoPath;
                    acqParam = String.Format(" -path:\"{0}\" -amode:\"pan\"", acqImage);
                    break;
                case 3: // Smart Cephalo Plus or 2D Lite(Ceph) - Lateral 
                    acqPath = ConfigData.SmartCephPath;
                    acqParam = String.Format(" -path:\"{0}\" -amode:\"la\"", acqImage);
                    break;
                case 4: // Smart Cephalo Plus or 2D Lite(Ceph) - PA/AP
                    acqPath = ConfigData.SmartCephPath;
                    acqParam = String.Format(" -path:\"{0}\" -amode:\"pa\"", acqImage);
                    break;
                case 5: // Smart Cephalo Plus or 2D Lite(Ceph) - Carpus 
                    acqPath = ConfigData.SmartCephPath;
                    acqParam = String.Format(" -path:\"{0}\" -amode:\"ca\"", acqImage);
                    break;
            }
            // Indices 0 and 6 never set a path, and a device whose path is unset also ends here,
            // so nothing is launched and the cursor is never changed.
            if (String.IsNullOrEmpty(acqPath)) return;

            // Update status user interface.
            Cursor = Cursors.WaitCursor;

            // Execute image acquisition sw.
            if (Util.RunExecUseWin32(acqPath, acqParam, 10, true, 0))
            {
                // Check acquired image file.
                Cursor = Cursors.Default;
                // A successful launch does not prove an image was written, so the file is checked
                // for existence and nonzero length before loading.
                FileInfo fileInfo = new FileInfo(acqImage);
                if (!fileInfo.Exists)
                {
                    MessageBox.Show("ERROR: Image file not found.");
                    return;
                }
                else if (fileInfo.Length == 0)
                {
                    MessageBox.Show("ERROR: Image size is zero.");
                    return;
                }
                // Load image for processing
                if (LoadImageProcessing(acqImage))
                {
                    // Set only when the load succeeds. On failure both image buffers are already
                    // destroyed, so the following ApplyImageProcessing returns early and UpdateUi
                    // disables the image controls.
                    _getAcqType = 1;        // Using acquisition S/W.
                }

                // Apply image processing, set user interface
                ApplyImageProcessing();

                // Update user interface.
                UpdateUi();
            }
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show("ERROR: Failed to execute acquisition S/W.");
            }
        }

        /// <summary>
        /// Loads a user-chosen file. The filter offers five extensions, but GetCdxImageFormat
        /// treats .cjp and .cib as JPG.
        /// </summary>
        private void btnImageLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "Image Files(*.CJP;*.JPG;*.BMP;*.TIF;*.CIB)|*.cjp;*.jpg;*.bmp;*.tif;*.cib|All files|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (LoadImageProcessing(dlg.FileName))
                {
                    _getAcqType = 0;        // Loading is using
                }

                // 이미지 프로세싱 적용 및 인터페이스 설정
                ApplyImageProcessing();

                // 사용자 인터페이스 업데이트
                UpdateUi();
            }
        }

        /// <summary>
        /// Saves the processed image with the current brightness, contrast and gamma applied. The
        /// adjustment runs on a separate copy, so _procImage stays unadjusted and the on-screen
        /// view is untouched. The copy is destroyed whether or not the dialog is confirmed.
        /// </summary>
        private void btnImageSave_Click(object sender, EventArgs e)
        {
            // Nothing to save until a preset has been applied at least once.
            if (!_procImage.IsValid()) return;

            // IPL로 변경된 이미지가 있을 경우 CxImage로 변경
            if (_procImage.IplIsValid())
            {
                // Folds any pending IPL representation back into the CxImage side and drops it
                // before copying, the same step AdjustImageLevel takes.
                _procImage.IplTransformToCxImage();
                _procImage.IplDestroy();
            }

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();
            // Recording the slider values in ConfigData here means a later preset save stores the
            // same levels that were written to disk.
            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            CdxImage saveImage = new CdxImage();
            saveImage.Copy(ref _procImage);
            saveImage.IplTransformFromCxImage();
            saveImage.IplAdjustBrightnessAndContrast(ConfigData.Brightness, ConfigData.Contrast);
            saveImage.IplAdjustGamma2Ext(ConfigData.Gamma);
            saveImage.IplTransformToCxImage();
            saveImage.IplDestroy();

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "JPEG files (*.jpg)|*.jpg|JPEG files (*.cjp)|*.cjp|TIFF files (*.tif)|*.tif|All files|*.*";
            dlg.DefaultExt = "jpg";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The format comes from the chosen file's extension, not from the selected filter
                // entry. A name ending in .cjp is therefore saved as JPG.
                CdxImageFormat imageFormat = GetCdxImageFormat(dlg.FileName);
                saveImage.Save(dlg.FileName, imageFormat);
            }
            saveImage.Destroy();
            saveImage.Dispose();
        }

        /// <summary>
        /// Setting Value from code does not raise Scroll, so the redraw has to be requested
        /// explicitly after the reset.
        /// </summary>
        private void btnAdjustReset_Click(object sender, EventArgs e)
        {
            trackBrightness.Value = 0;
            trackContrast.Value = 0;
            trackGamma.Value = 0;

            // Adjust image level
            AdjustImageLevel();
        }

        /// <summary>
        /// Resets every control to its default, then reprocesses, so the view and ConfigData match
        /// the reset controls.
        /// </summary>
        private void btnProcInit_Click(object sender, EventArgs e)
        {
            // Clear parameters for image processing
            ClearParameters();

            // Apply image processing
            ApplyImageProcessing();
        }

        private void btnProcApply_Click(object sender, EventArgs e)
        {
            // Apply image processing
            ApplyImageProcessing();
        }

        /// <summary>
        /// Stores the current preset for the selected device. ConfigData holds the processing
        /// values gathered by the last Apply, not slider moves made since. Brightness, contrast and
        /// gamma are the exception: they follow the sliders through AdjustImageLevel.
        /// </summary>
        private void btnProcSave_Click(object sender, EventArgs e)
        {
            string deviceNm = cbDeviceModel.SelectedItem.ToString();
            string savingMessage = String.Format("Save current setting in '{0}'\nAre you sure?", deviceNm);
            if (chkClearSelector.Checked) savingMessage += "\n\nImage Selector's settings will be removed.";
            if (MessageBox.Show(savingMessage, "AlraRix", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                // Backup ini file
                string iniFile = Path.Combine(Application.StartupPath, _iniFile);
                // Before the device section is rewritten, the current ImageProc.ini is copied into
                // ImageBase under a name built from the current time to the millisecond, so
                // successive saves keep separate backups.
                string backupPath = Path.Combine(Application.StartupPath, "ImageBase");
                if (!Directory.Exists(backupPath)) Directory.CreateDirectory(backupPath);
                if (File.Exists(iniFile))
                {
                    string backupFileName = String.Format("ImageProc.{0}.ini", DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
                    string backupFilePath = Path.Combine(backupPath, backupFileName);
                    File.Copy(iniFile, backupFilePath);
                }

                // Save device setting
                int acqType = 1; // 획득 G/W 타입, 1: 다직렬, 2: 영상통합
                // Same rule as in ApplyImageProcessing: the index-0 device id is saved with type
                // 1, every other id with type 2. Keep the two in step.
                if (_selectedDevice == "XraySchick") acqType = 1;
                else acqType = 2;
                ConfigData.SaveDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice, acqType);

                // 기준 이미지 백업
                FileInfo original = new FileInfo(_baseImageFile);
                // Copies the image the preset was tuned on to ImageBase as device id plus original
                // extension, replacing any earlier copy. If the loaded file already is that copy
                // (compared case-insensitively), the copy is skipped so a file is never copied
                // onto itself.
                if (original.Exists)
                {
                    string newFileName = _selectedDevice + original.Extension;
                    if (!Directory.Exists(backupPath)) Directory.CreateDirectory(backupPath);
                    string newFilePath = Path.Combine(backupPath, newFileName);
                    if (String.Compare(_baseImageFile, newFilePath, true) != 0)
                    {
                        original.CopyTo(newFilePath, true);
                    }
                }

                // Image Selector's Clear configuration
                if (chkClearSelector.Checked)
                {
                    // Maps the combo index to the key prefix used in cdx.ini. The three
                    // cephalometric entries share one prefix, so clearing one clears the stored
                    // selector settings for all three. An unknown index leaves the prefix empty
                    // and nothing is deleted.
                    string iniSection = "";
                    switch (cbDeviceModel.SelectedIndex)
                    {
                        case 6: // Crux Cannner
                            iniSection = "CruxcanXray";
                            break;
                        case 5: // Smart Cephalo CA
                            iniSection = "HD-PlusCeph";
                            break;
                        case 4: // Smart Cephalo PA
                            iniSection = "HD-PlusCeph";
                            break;
                        case 3: // Smart Cephalo LA
                            iniSection = "HD-PlusCeph";
                            break;
                        case 2: // Smart Panorama
                            iniSection = "HD-PlusPano";
                            break;
                        case 1: // CT-Pano
                            iniSection = "CT-Pano";
                            break;
                        case 0: // Schick Sensor
                            iniSection = "SchickXray";
                            break;
                        default:
                            break;
                    }

                    if (!String.IsNullOrEmpty(iniSection))
                    {
                        // Deletes seven keys from the Image Enhance section of cdx.ini, each named
                        // prefix plus a fixed suffix, such as prefix + "Gamma".
                        Ini cdxIni = new Ini(Path.Combine(Application.StartupPath, "cdx.ini"));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}Type", iniSection));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}Brightness", iniSection));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}Contrast", iniSection));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}Gamma", iniSection));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}Sharpen", iniSection));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}Original", iniSection));
                        cdxIni.DeleteKey("Image Enhance", String.Format("{0}HiSharp", iniSection));
                    }
                }

                // Update user interface.
                UpdateUi();
            }
        }

        /// <summary>
        /// Loads a file into _cdxImage and primes the controls from the saved preset for the
        /// current device. Both buffers are destroyed before loading, so a failed load leaves no
        /// image at all; a null or empty path returns false before anything is destroyed. Order
        /// matters: ClearParameters puts every control at its default, LoadDeviceSetting replaces
        /// ConfigData from the device's section, and SetParameters copies ConfigData into the
        /// controls.
        /// </summary>
        private bool LoadImageProcessing(string loadImageFile)
        {
            if (String.IsNullOrEmpty(loadImageFile)) return false;

            // Prepare Data Buffers.
            _cdxImage.Destroy();
            _procImage.Destroy();

            // Load organize image by CdxImage.
            CdxImageFormat imageType = GetCdxImageFormat(loadImageFile);
            if (_cdxImage.Load(loadImageFile, imageType))
            {
                // Remembered only after a successful load, for the reference-image copy in
                // btnProcSave_Click.
                _baseImageFile = loadImageFile;

                // Clear configurations
                ClearParameters();

                // Load device setting
                ConfigData.LoadDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice);

                // Set configurations in the interface
                SetParameters();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the full preset: copy the base image, gather the control values, record the base
        /// image's properties, pass the settings to the native routine through a temporary ini,
        /// then apply brightness, contrast and gamma for display. Each run starts from _cdxImage,
        /// so applying the same preset twice gives the same result, not a doubly processed image.
        /// </summary>
        private void ApplyImageProcessing()
        {
            if (!_cdxImage.IsValid()) return;

            Stopwatch sw = new Stopwatch();
            sw.Start();
            Cursor = Cursors.WaitCursor;

            // 기본 이미지를 처리용 이미지로 복사
            _procImage.Destroy();
            // Destroying first releases the previous run's output before the base image is copied
            // in.
            _procImage.Copy(ref _cdxImage);
            // Interface에 지정된 파라미터 가져오기
            GetParameters();
            // 처리용 이미지를 IPL을 이용한 처리가 있도록 Transform
            _procImage.IplTransformFromCxImage();
            // 처리용 이미지 속성을 설정 정보에 저장
            ConfigData.GetAcqType = _getAcqType;    // Laoding(0) or Acqusition(1) 
            // Width, height, bits per pixel, depth and channel count are read while the IPL view
            // built just above is present, then that view is converted back and destroyed. BaseBpp
            // later drives the Preset Type label in UpdateUi.
            ConfigData.BaseWidth = _procImage.IplGetWidth();
            ConfigData.BaseHeight = _procImage.IplGetHeight();
            ConfigData.BaseBpp = _procImage.IplGetBpp();
            ConfigData.BaseDepth = _procImage.IplGetDepth();
            ConfigData.BaseChannel = _procImage.IplGetChannel();
            // IPL 화상을 CxImage로 변경
            _procImage.IplTransformToCxImage();
            _procImage.IplDestroy();


            // 선택된 모델의 처리인자를 관리하는 'TempProc.ini' 파일 준비
            string tempProcFile = Path.Combine(Application.StartupPath, "TempProc.ini");
            // Type 1 selects SpcXrayProcessingV1 and is used only for the index-0 device id; every
            // other id uses V2. The same value is written into the temporary ini.
            int acqType = 1; // 획득 G/W 타입, 1: 다직렬, 2: 영상통합
            if (_selectedDevice == "XraySchick") acqType = 1;
            else acqType = 2;
            // The native routines read their parameters from a file, so the current ConfigData is
            // written to TempProc.ini under the device id and the file is deleted once processing
            // returns.
            ConfigData.SaveDeviceSetting(tempProcFile, _selectedDevice, acqType);

            // 이미지 처리 수행
            if (acqType == 1)
            {
                // 다직렬 획득 SW에서 사용한 이미지 개선 API를 사용하여 이미지 개선, 'TempProc.ini' 파일에 Key에 매치되는 Value를 찾아 정보 설정
                _procImage.SpcXrayProcessingV1(tempProcFile, _selectedDevice, false);
            }
            else
            {
                // 영상 통합 획득 SW에서 사용한 이미지 개선 API를 사용하여 이미지 개선, 'TempProc.ini' 파일에 Key에 매치되는 Value를 찾아 정보 설정
                _procImage.SpcXrayProcessingV2(tempProcFile, _selectedDevice, false);
            }

            // Temp 파일 삭제
            File.Delete(tempProcFile);

            // 밝기, 명암조정 및 Gamma 보정
            AdjustImageLevel();

            Cursor = Cursors.Default;
            sw.Stop();
            // Shown with two decimals, so 1234 ms reads "Process Time: 1.23s". The time includes
            // the display redraw done by AdjustImageLevel.
            lblProcessingTime.Text = String.Format("Process Time: {0:F2}s", sw.ElapsedMilliseconds / 1000f);
        }

        /// <summary>
        /// Renders _procImage with the slider brightness, contrast and gamma. The work happens on a
        /// temporary copy that is destroyed at the end, so _procImage keeps the unadjusted preset
        /// output and repeated slider moves never stack. Moving brightness to 40 and back to 0
        /// redraws from the same source as before.
        /// </summary>
        private void AdjustImageLevel()
        {
            // Does nothing until a preset has been applied at least once.
            if (!_procImage.IsValid()) return;

            if (_procImage.IplIsValid())
            {
                _procImage.IplTransformToCxImage();
                _procImage.IplDestroy();
            }

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();
            // 밝기/명암 조정 및 Gamma 보정 값 저장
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

            // The display bitmap is built for this window's handle, handed to picProc, and then
            // released together with the temporary image.
            Bitmap screenImg = procImage.GetDispImage(Handle);
            picProc.SetImage(screenImg);
            procImage.Destroy();
            procImage.Dispose();
            screenImg.Dispose();
        }

        /// <summary>
        /// Picks the format from the file extension, ignoring case. For example, scan.TIF gives TIF
        /// and scan.PNG gives PNG. Any other extension, including .cjp, .cib or none, falls through
        /// to JPG.
        /// </summary>
        private CdxImageFormat GetCdxImageFormat(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo == null) return CdxImageFormat.Unknown;
            if (String.Compare(fileInfo.Extension, ".tif", true) == 0) return CdxImageFormat.TIF;
            if (String.Compare(fileInfo.Extension, ".bmp", true) == 0) return CdxImageFormat.BMP;
            if (String.Compare(fileInfo.Extension, ".png", true) == 0) return CdxImageFormat.PNG;
            if (String.Compare(fileInfo.Extension, ".dcm", true) == 0) return CdxImageFormat.DCM;

            return CdxImageFormat.JPG;
        }

        /// <summary>
        /// Brings every control in line with the image state and the slider values. Image-dependent
        /// controls are enabled only when _cdxImage holds an image, and each slider with its value
        /// label follows its own checkbox. The labels show the same derived numbers GetParameters
        /// will send.
        /// </summary>
        private void UpdateUi()
        {
            // 디바이스 정보 표기
            string deviceInfo = "Type: Unknown";

            bool isImage = _cdxImage.IsValid();
            if (isImage)
            {
                int bpp = _cdxImage.GetBpp();
                int width = _cdxImage.GetWidth();
                int height = _cdxImage.GetHeight();
                string bppInfo = "Unknown";
                if (bpp == 24) bppInfo = "24bit Color";
                else if (bpp == 16) bppInfo = "16bit Gray";
                else if (bpp == 8) bppInfo = "8bit Gray";
                string imgType = "Load";
                if (_getAcqType == 1) imgType = "Acq.";
                // Width and height are zero-padded to four digits. An 8-bit 640 by 480 load shows
                // "Load Type: 8bit Gray (0640 X 0480)".
                deviceInfo = String.Format("{0} Type: {1} ({2:D4} X {3:D4})", imgType, bppInfo, width, height);
            }
            lblImageInfo.Text = deviceInfo;

            // Follows ConfigData.BaseBpp, which ApplyImageProcessing sets from the processed
            // image. It can therefore differ from the image-type line above, which reads _cdxImage
            // directly.
            switch (ConfigData.BaseBpp)
            {
                case 24:
                    lblSettingInfo.Text = "Preset Type: 24bit Color";
                    break;
                case 16:
                    lblSettingInfo.Text = "Preset Type: 16bit Gray";
                    break;
                case 8:
                    lblSettingInfo.Text = "Preset Type: 8bit Gray";
                    break;
                default:
                    lblSettingInfo.Text = "Preset Type: Unknown";
                    break;
            }

            // Image control
            btnImageSave.Enabled = isImage;
            btnProcInit.Enabled = isImage;
            btnProcApply.Enabled = isImage;
            btnProcSave.Enabled = isImage;

            // Brightness/Contrast/Gamma
            lblBrightnessVal.Enabled = isImage;
            trackBrightness.Enabled = isImage;
            lblContrastVal.Enabled = isImage;
            trackContrast.Enabled = isImage;
            lblGammaVal.Enabled = isImage;
            trackGamma.Enabled = isImage;
            btnAdjustReset.Enabled = isImage;

            // Processing Check
            chkHiContrast.Enabled = isImage;
            chkContEnhance.Enabled = isImage;
            chkHiLighting.Enabled = isImage;
            chkMedian.Enabled = isImage;
            chkExtBlur.Enabled = isImage;
            chkGaussian.Enabled = isImage;
            chkFastNlMeans.Enabled = isImage;
            chkSharpen.Enabled = isImage;
            chkSharpEdge.Enabled = isImage;
            chkSharpFilter.Enabled = isImage;
            chkSampling.Enabled = isImage;
            chkScale.Enabled = isImage;
            chkReliefHorz.Enabled = isImage;
            chkPreGamma.Enabled = isImage;
            chkT1.Enabled = isImage;

            // 밝기/명암 Track 조정
            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();

            // High Contrast
            trackHiContrastSize.Enabled = chkHiContrast.Checked;
            trackHiContrastLevel.Enabled = chkHiContrast.Checked;
            lblHiContrastSizeVal.Enabled = chkHiContrast.Checked;
            lblHiContrastLevelVal.Enabled = chkHiContrast.Checked;

            // Odd kernel size: slider 1 shows 3 and slider 300 shows 601. SetParameters reverses
            // this with (size − 1) / 2.
            lblHiContrastSizeVal.Text = (1 + (trackHiContrastSize.Value * 2)).ToString();
            lblHiContrastLevelVal.Text = trackHiContrastLevel.Value.ToString();
            
            // Contrast Enchance
            trackContEnhanceSize.Enabled = chkContEnhance.Checked;
            trackContEnhanceLevel.Enabled = chkContEnhance.Checked;
            lblContEnhanceSizeVal.Enabled = chkContEnhance.Checked;
            lblContEnhanceLevelVal.Enabled = chkContEnhance.Checked;

            // Power of two: slider 1 to 6 shows 2 to 64, for example 4 shows 16.
            lblContEnhanceSizeVal.Text = (1 << trackContEnhanceSize.Value).ToString();
            // Tenths: slider 1 to 100 shows 0.1 to 10.0.
            lblContEnhanceLevelVal.Text = (trackContEnhanceLevel.Value / 10f).ToString("F1");

            // Lighting Enhance
            trackHiLightingSize.Enabled = chkHiLighting.Checked;
            lblHiLightingSizeVal.Enabled = chkHiLighting.Checked;

            lblHiLightingSizeVal.Text = (1 + (trackHiLightingSize.Value * 2)).ToString();

            // Sharpen 
            trackSharpenEdge.Enabled = chkSharpen.Checked;
            trackSharpenLevel.Enabled = chkSharpen.Checked;
            lblSharpenEdgeVal.Enabled = chkSharpen.Checked;
            lblSharpenLevelVal.Enabled = chkSharpen.Checked;
            // Tenths again: edge 10 to 100 shows 1.0 to 10.0, and level 10 to 500 shows 1.0 to
            // 50.0.
            lblSharpenEdgeVal.Text = (trackSharpenEdge.Value / 10f).ToString("F1");
            lblSharpenLevelVal.Text = (trackSharpenLevel.Value / 10f).ToString("F1");

            // Sharpen Edge
            trackSharpEdgeSize.Enabled = chkSharpEdge.Checked;
            lblSharpEdgeSizeVal.Enabled = chkSharpEdge.Checked;
            lblSharpEdgeSizeVal.Text = (1 + (trackSharpEdgeSize.Value * 2)).ToString();

            // Ext. Blur
            trackExtBlurSize.Enabled = chkExtBlur.Checked;
            lblExtBlurSizeVal.Enabled = chkExtBlur.Checked;
            lblExtBlurSizeVal.Text = (1 + (trackExtBlurSize.Value * 2)).ToString();

            // Gaussian
            trackGaussianSize.Enabled = chkGaussian.Checked;
            lblGaussianSizeVal.Enabled = chkGaussian.Checked;
            lblGaussianSizeVal.Text = (1 + (trackGaussianSize.Value * 2)).ToString();

            // Median
            trackMedianSize.Enabled = chkMedian.Checked;
            lblMedianSizeVal.Enabled = chkMedian.Checked;
            // The slider range 1 to 2 allows only median sizes 3 or 5.
            lblMedianSizeVal.Text = (1 + (trackMedianSize.Value * 2)).ToString();

            // FastNlMeans
            trackNlMeansStrength.Enabled = chkFastNlMeans.Checked;
            trackNlMeansTemplate.Enabled = chkFastNlMeans.Checked;
            trackNlMeansSearch.Enabled = chkFastNlMeans.Checked;
            lblNlMeansStrengthVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansTemplateVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansSearchVal.Enabled = chkFastNlMeans.Checked;
            // Strength is shown raw (3 to 15), while template and search become odd sizes from 3
            // to 31.
            lblNlMeansStrengthVal.Text = trackNlMeansStrength.Value.ToString();
            lblNlMeansTemplateVal.Text = (1 + (trackNlMeansTemplate.Value * 2)).ToString();
            lblNlMeansSearchVal.Text = (1 + (trackNlMeansSearch.Value * 2)).ToString();

            // Sharpen Filter
            trackSharpFilterStrength.Enabled = chkSharpFilter.Checked;
            lblSharpFilterStrengthVal.Enabled = chkSharpFilter.Checked;
            lblSharpFilterStrengthVal.Text = trackSharpFilterStrength.Value.ToString();

            // Scale
            trackScaleSize.Enabled = chkScale.Checked;
            lblScaleSizeVal.Enabled = chkScale.Checked;
            // Shown raw. The designer sets only Minimum 1, so the TrackBar default Maximum of 10
            // bounds it.
            lblScaleSizeVal.Text = trackScaleSize.Value.ToString();

            // Constrast Sampling
            trackSamplingSize.Enabled = chkSampling.Checked;
            lblSamplingSizeVal.Enabled = chkSampling.Checked;
            lblSamplingSizeVal.Text = trackSamplingSize.Value.ToString(); 
            
            // Relief Horizontal
            trackReliefHorzLevel.Enabled = chkReliefHorz.Checked;
            lblReliefHorzLevelVal.Enabled = chkReliefHorz.Checked;
            lblReliefHorzLevelVal.Text = trackReliefHorzLevel.Value.ToString();

            // Pre Gamma
            trackPreGammaLevel.Enabled = chkPreGamma.Checked;
            lblPreGammaLevelVal.Enabled = chkPreGamma.Checked;
            lblPreGammaLevelVal.Text = trackPreGammaLevel.Value.ToString();

            // T1 Size,Level
            trackT1Size.Enabled = chkT1.Checked;
            trackT1Level.Enabled = chkT1.Checked;
            lblT1SizeVal.Enabled = chkT1.Checked;
            lblT1LevelVal.Enabled = chkT1.Checked;
            // Both shown raw: size runs from −255 to 255 and level from 2 to 50.
            lblT1SizeVal.Text = trackT1Size.Value.ToString();
            lblT1LevelVal.Text = trackT1Level.Value.ToString();
        }

        /// <summary>
        /// Resets the controls only; ConfigData is untouched until the next GetParameters. Most
        /// sliders go to their designer Minimum. PreGamma goes to 100, T1 size to 0 and T1 level to
        /// 10, and brightness, contrast and gamma to 0, all inside their designer ranges.
        /// </summary>
        private void ClearParameters()
        {
            // Crop
            nudCropLeft.Value = 0;
            nudCropTop.Value = 0;
            nudCropRight.Value = 0;
            nudCropBottom.Value = 0;

            // High Contrast
            chkHiContrast.Checked = false;
            trackHiContrastSize.Value = trackHiContrastSize.Minimum;
            trackHiContrastLevel.Value = trackHiContrastLevel.Minimum;

            // Constrast Enhance
            chkContEnhance.Checked = false;
            trackContEnhanceSize.Value = trackContEnhanceSize.Minimum;
            trackContEnhanceLevel.Value = trackContEnhanceLevel.Minimum;

            // Sharpen
            chkSharpen.Checked = false;
            trackSharpenEdge.Value = trackSharpenEdge.Minimum;
            trackSharpenLevel.Value = trackSharpenLevel.Minimum;
            chkSharpEdge.Checked = false;
            trackSharpEdgeSize.Value = trackSharpEdgeSize.Minimum;

            // Ext. Blur
            chkExtBlur.Checked = false;
            trackExtBlurSize.Value = trackExtBlurSize.Minimum;

            // Gaussian Blur
            chkGaussian.Checked = false;
            trackGaussianSize.Value = trackGaussianSize.Minimum;

            // Median Blur
            chkMedian.Checked = false;
            trackMedianSize.Value = trackMedianSize.Minimum;

            // Lighting Enhance
            chkHiLighting.Checked = false;
            trackHiLightingSize.Value = trackHiLightingSize.Minimum;

            // FastNIMeans Denoising
            chkFastNlMeans.Checked = false;
            trackNlMeansStrength.Value = trackNlMeansStrength.Minimum;
            trackNlMeansTemplate.Value = trackNlMeansTemplate.Minimum;
            trackNlMeansSearch.Value = trackNlMeansSearch.Minimum;

            // Sharpen Filter
            chkSharpFilter.Checked = false;
            trackSharpFilterStrength.Value = trackSharpFilterStrength.Minimum;

            // Scale
            chkScale.Checked = false;
            trackScaleSize.Value = trackScaleSize.Minimum;

            // Contrast Sampling
            chkSampling.Checked = false;
            trackSamplingSize.Value = trackSamplingSize.Minimum;

            // Relief Horizontal
            chkReliefHorz.Checked = false;
            trackReliefHorzLevel.Value = trackReliefHorzLevel.Minimum;

            // Pre Gamma
            chkPreGamma.Checked = false;
            trackPreGammaLevel.Value = 100;

            // T1
            chkT1.Checked = false;
            trackT1Size.Value = 0;
            trackT1Level.Value = 10;

            // Brightness/Contrast/Gamma
            trackBrightness.Value = 0;
            trackContrast.Value = 0;
            trackGamma.Value = 0;

            UpdateUi();
        }

        /// <summary>
        /// Copies ConfigData into the controls, converting each stored value back to a slider
        /// position. TrackBar.Value and NumericUpDown.Value throw ArgumentOutOfRangeException
        /// outside Minimum to Maximum, so stored values must map into the designer ranges. For
        /// example, HiContrastSize must be 3 to 601, and crop borders 0 to 100, the NumericUpDown
        /// default.
        /// </summary>
        private void SetParameters()
        {
            // Crop
            nudCropLeft.Value = ConfigData.BorderLeft;
            nudCropTop.Value = ConfigData.BorderTop;
            nudCropRight.Value = ConfigData.BorderRight;
            nudCropBottom.Value = ConfigData.BorderBottom;

            // Brightness/Contrast/Gamma
            trackBrightness.Value = ConfigData.Brightness;
            trackContrast.Value = ConfigData.Contrast;
            trackGamma.Value = ConfigData.Gamma;

            // High Contrast
            chkHiContrast.Checked = ConfigData.EnableHiContrast;
            // (size − 1) / 2 reverses 1 + 2 × slider. An even stored size rounds down, for example
            // 8 gives slider 3, which GetParameters writes back as 7.
            trackHiContrastSize.Value = (ConfigData.HiContrastSize - 1) / 2;
            trackHiContrastLevel.Value = (ConfigData.HiContrastLevel);

            // Light Enhance
            chkHiLighting.Checked = ConfigData.EnableHiLighting;
            trackHiLightingSize.Value = (ConfigData.HiLightingSize - 1) / 2;

            // Conterasts Enhance
            chkContEnhance.Checked = ConfigData.EnableContrastEnhance;
            // Only 2, 4, 8, 16, 32 and 64 are recognised. Any other stored size falls to slider 1,
            // which GetParameters turns back into 2.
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
            // The cast truncates: a stored 2.5 gives slider 25. Levels outside 0.1 to 10.0 fall
            // outside the slider range.
            trackContEnhanceLevel.Value = (int)(ConfigData.ContrastEnhanceLevel * 10);

            // Sharpen
            chkSharpen.Checked = ConfigData.EnableSharpen;
            // Stored edges must lie between 1.0 and 10.0 and levels between 1.0 and 50.0 to fit
            // the slider ranges 10 to 100 and 10 to 500.
            trackSharpenEdge.Value = (int)(ConfigData.SharpenEdge * 10);
            trackSharpenLevel.Value = (int)(ConfigData.SharpenLevel * 10);
            chkSharpEdge.Checked = ConfigData.EnableSharpenEdge;
            trackSharpEdgeSize.Value = (ConfigData.SharpenEdgeSize - 1) / 2;

            // Ext. Blur
            chkExtBlur.Checked = ConfigData.EnableExtBlur;
            trackExtBlurSize.Value = (ConfigData.ExtBlurSize - 1) / 2;

            // Median Blur
            chkMedian.Checked = ConfigData.EnableMedianBlur;
            trackMedianSize.Value = (ConfigData.MedianBlurSize - 1) / 2;

            // Gaussian Blur
            chkGaussian.Checked = ConfigData.EnableGaussianBlur;
            trackGaussianSize.Value = (ConfigData.GaussianBlurSize - 1) / 2;

            // FastNlMeans Denoising
            chkFastNlMeans.Checked = ConfigData.EnableFastNlMeans;
            trackNlMeansStrength.Value = ConfigData.FastNlMeansStrength;
            trackNlMeansTemplate.Value = (ConfigData.FastNlMeansTemplateSize - 1) / 2;
            trackNlMeansSearch.Value = (ConfigData.FastNlMeansSearchSize - 1) / 2;

            // Sharpen Filter
            chkSharpFilter.Checked = ConfigData.EnableSharpenFilter;
            trackSharpFilterStrength.Value = ConfigData.SharpenFilterStrength;

            // Scale
            chkScale.Checked = ConfigData.EnableScale;
            // Stored raw, so ScaleSize must be 1 to 10.
            trackScaleSize.Value = ConfigData.ScaleSize;

            // Contrast Sampling
            chkSampling.Checked = ConfigData.EnableSampling;
            trackSamplingSize.Value = ConfigData.SamplingSize;

            // Relief Horizontal
            chkReliefHorz.Checked = ConfigData.EnableReliefHorz;
            trackReliefHorzLevel.Value = ConfigData.ReliefHorzLevel;

            // Pre Gamma
            chkPreGamma.Checked = ConfigData.EnablePreGamma;
            trackPreGammaLevel.Value = ConfigData.PreGammaLevel;

            // T1
            chkT1.Checked = ConfigData.EnableT1;
            // Stored raw; T1Size must lie within −255 to 255 and T1Level within 2 to 50.
            trackT1Size.Value = ConfigData.T1Size;
            trackT1Level.Value = ConfigData.T1Level;

            UpdateUi();
        }

        /// <summary>
        /// Reverse of SetParameters: writes every control into ConfigData using the same
        /// conversions UpdateUi displays. It runs at the start of each ApplyImageProcessing, so it
        /// defines what the native routine and any later preset save receive.
        /// </summary>
        private void GetParameters()
        {
            // Crop
            ConfigData.BorderLeft = (int)nudCropLeft.Value;
            ConfigData.BorderTop = (int)nudCropTop.Value;
            ConfigData.BorderRight = (int)nudCropRight.Value;
            ConfigData.BorderBottom = (int)nudCropBottom.Value;

            // Brightness/Contrast/Gamma
            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            // High Contrast
            ConfigData.EnableHiContrast = chkHiContrast.Checked;
            ConfigData.HiContrastSize = 1 + (trackHiContrastSize.Value * 2);
            ConfigData.HiContrastLevel = trackHiContrastLevel.Value;

            // Contrast Enhancement
            ConfigData.EnableContrastEnhance = chkContEnhance.Checked;
            // Shift gives the power of two, for example slider 3 gives 1 << 3 = 8.
            ConfigData.ContrastEnhanceSize = 1 << trackContEnhanceSize.Value;
            ConfigData.ContrastEnhanceLevel = trackContEnhanceLevel.Value / 10f;

            // High Lighting
            ConfigData.EnableHiLighting = chkHiLighting.Checked;
            ConfigData.HiLightingSize = 1 + (trackHiLightingSize.Value * 2);

            // Sharpen
            ConfigData.EnableSharpen = chkSharpen.Checked;
            ConfigData.SharpenEdge = trackSharpenEdge.Value / 10f;
            ConfigData.SharpenLevel = trackSharpenLevel.Value / 10f;
            ConfigData.EnableSharpenEdge = chkSharpEdge.Checked;
            ConfigData.SharpenEdgeSize = 1 + (trackSharpEdgeSize.Value * 2);

            // Ext. Blur
            ConfigData.EnableExtBlur = chkExtBlur.Checked;
            ConfigData.ExtBlurSize = trackExtBlurSize.Value;
            ConfigData.ExtBlurSize = 1 + (trackExtBlurSize.Value * 2);

            // Median Blur
            ConfigData.EnableMedianBlur = chkMedian.Checked;
            ConfigData.MedianBlurSize = 1 + (trackMedianSize.Value * 2);

            // Gaussian
            ConfigData.EnableGaussianBlur = chkGaussian.Checked;
            ConfigData.GaussianBlurSize = 1 + (trackGaussianSize.Value * 2);

            // FastNiMeans Denoising
            ConfigData.EnableFastNlMeans = chkFastNlMeans.Checked;
            ConfigData.FastNlMeansStrength = trackNlMeansStrength.Value;
            ConfigData.FastNlMeansTemplateSize = 1 + (trackNlMeansTemplate.Value * 2);
            ConfigData.FastNlMeansSearchSize = 1 + (trackNlMeansSearch.Value * 2);

            // Sharpen Filter
            ConfigData.EnableSharpenFilter = chkSharpFilter.Checked;
            ConfigData.SharpenFilterStrength = trackSharpFilterStrength.Value;

            // Scale
            ConfigData.EnableScale = chkScale.Checked;
            ConfigData.ScaleSize = trackScaleSize.Value;

            // Contrast Sampling
            ConfigData.EnableSampling = chkSampling.Checked;
            ConfigData.SamplingSize = trackSamplingSize.Value;

            // Relief Horizontal
            ConfigData.EnableReliefHorz = chkReliefHorz.Checked;
            ConfigData.ReliefHorzLevel = trackReliefHorzLevel.Value;

            // Pre Gamma
            ConfigData.EnablePreGamma = chkPreGamma.Checked;
            ConfigData.PreGammaLevel = trackPreGammaLevel.Value;

            // T1
            ConfigData.EnableT1 = chkT1.Checked;
            ConfigData.T1Size = trackT1Size.Value;
            ConfigData.T1Level = trackT1Level.Value;
        }

        /// <summary>
        /// Finds and decrypts the license file and returns true only when decryption succeeds,
        /// filling clinicName from the decrypted record. The folder is Path/ServerPath in cdx.ini
        /// when Mode/ServerType is nonzero and that entry is set, otherwise Path/ImagePath. A
        /// missing file returns false without touching clinicName.
        /// </summary>
        private bool LoadCdxLicense(ref string clinicName)
        {
            // Check License Key
            string licensePath = "";
            Ini ini = new Ini(Path.Combine(Application.StartupPath, "cdx.ini"));
            if (ini.GetInt("Mode", "ServerType", 0) != 0)
            {
                licensePath = ini.GetString("Path", "ServerPath", "");
            }
            if (string.IsNullOrEmpty(licensePath))
            {
                licensePath = ini.GetString("Path", "ImagePath", "");
            }
            string cdxLicense = Path.Combine(licensePath, "cdxacc.dll");
            if (!File.Exists(cdxLicense))
            {
                return false;
            }

            // The file bytes are placed in unmanaged memory because the decrypt call takes a
            // native pointer. This buffer is freed at the end whether or not decryption succeeds.
            byte[] byteData = File.ReadAllBytes(cdxLicense);
            IntPtr seed = Marshal.AllocHGlobal(byteData.Length);
            Marshal.Copy(byteData, 0, seed, byteData.Length);

            IntPtr decryptedData = IntPtr.Zero; 
            uint decryptedDataSize = 0;
            byte[] hardKey = null;
            bool result = false;

            // call decryption function
            CryptDll.Crypt32SetKey("LICENSE_KEY_PLACEHOLDER", (uint)"LICENSE_KEY_PLACEHOLDER".Length);
            // A nonzero return means success. On zero, result stays false and no further memory is
            // allocated.
            int iRet = CryptDll.Crypt32DecryptData(seed, (uint)byteData.Length, ref decryptedData, ref decryptedDataSize);
            if (iRet != 0)
            {
                hardKey = new byte[decryptedDataSize];

                // Copies the native output into a managed array before releasing it with the
                // library's own free call.
                Marshal.Copy(decryptedData, hardKey, 0, (int)decryptedDataSize);

                //c# 구조체 이용
                CryptDll.Crypt32FreeData(out decryptedData);

                // The bytes go back into unmanaged memory only so PtrToStructure can read them as
                // HardKeyInfo. The decrypted data must therefore be at least the size of that
                // struct.
                IntPtr pDcryptionInfo = Marshal.AllocHGlobal(hardKey.Length);
                Marshal.Copy(hardKey, 0, pDcryptionInfo, hardKey.Length);
                HardKeyInfo decryptionInfo = (HardKeyInfo)Marshal.PtrToStructure(pDcryptionInfo, typeof(HardKeyInfo));
                Marshal.FreeHGlobal(pDcryptionInfo);

                // Decoded with the system default encoding and cut at the first NUL, which drops
                // the padding of the fixed-size name field.
                clinicName = System.Text.Encoding.Default.GetString(decryptionInfo.szClinicNm);
                clinicName = clinicName.Remove(clinicName.IndexOf('\0'));
                result = true;
            }

            Marshal.FreeHGlobal(seed);

            return result;
        }
    }
}
