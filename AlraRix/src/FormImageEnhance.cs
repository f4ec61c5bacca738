/*
 * Loads or acquires an image, runs a configurable enhancement pipeline on it, and stores the
 * pipeline settings as per-device presets in an INI file beside the executable. Two CdxImage
 * objects are kept: _cdxImage is the untouched original and _procImage is the pipeline result
 * rebuilt from it on every Apply. ConfigData links the controls, the INI files and the processing
 * routines. SetParameters copies ConfigData into the controls, GetParameters copies the controls
 * back, and SaveDeviceSetting or LoadDeviceSetting move it to or from a named section. Brightness,
 * contrast and gamma are applied only to a throwaway display copy in AdjustImageLevel, so moving
 * those sliders never reruns the pipeline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

using GalriTra;
using GalriTra.Common;
using GalriTra.Controls;

namespace AlraRix
{
    public partial class FormImageEnhance : Form
    {
        /// <summary>
        /// Single parameter store shared by every preset operation. LoadDeviceSetting fills it and
        /// GetParameters overwrites it from the controls before each processing run.
        /// SaveDeviceSetting writes whatever it holds at that moment, so slider changes not yet
        /// applied are not included, except brightness, contrast and gamma, which AdjustImageLevel
        /// also writes here.
        /// </summary>
        public ConfigEnhance ConfigData = new ConfigEnhance();

        /// <summary>
        /// Original image as loaded or acquired; ApplyImageProcessing copies from it each time, so
        /// repeated Apply calls never stack effects.
        /// </summary>
        private CdxImage _cdxImage = new CdxImage();
        /// <summary>
        /// Pipeline output that AdjustImageLevel and Save Image read from; it never carries the
        /// brightness, contrast and gamma adjustment itself.
        /// </summary>
        private CdxImage _procImage = new CdxImage();

        /// <summary>
        /// Source of the current image: set to 1 after a successful acquisition and 0 after a
        /// successful file load. It is shown by UpdateUi and copied into ConfigData.GetAcqType
        /// before processing.
        /// </summary>
        private int _getAcqType = 0;
        /// <summary>
        /// Bare file name; every use joins it to Application.StartupPath, so presets always live
        /// beside the executable regardless of the working directory.
        /// </summary>
        private string _iniFile = "ImageProc.ini";
        /// <summary>
        /// Path of the last successfully loaded image; Save Preset copies it into the ImageBase
        /// folder as the device's reference image.
        /// </summary>
        private string _baseImageFile = "";
        /// <summary>
        /// INI section name for the chosen device. It is set from the combo box index, and
        /// "Unknown" makes Import and Export do nothing.
        /// </summary>
        private string _selectedDevice = "";

        public FormImageEnhance()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Startup sequence: check the license and put its name in the title, load common settings,
        /// wire the slider and checkbox handlers, fill the device list, which triggers loading the
        /// first preset, then refresh the enable state.
        /// </summary>
        private void FormImageEnhance_Load(object sender, EventArgs e)
        {
            string clinicName = "";
            // The license lookup also returns the name shown in the title bar. On failure an error
            // box is shown and the form is asked to close.
            if (!LoadCdxLicense(ref clinicName))
            {
                MessageBox.Show("CDX-View License is not found!", "AlraRix", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            if (!string.IsNullOrEmpty(clinicName))
            {
                this.Text = string.Format("CDX-View Image Enhance - {0}", clinicName);
            }

            // Loads the settings shared by all devices, such as the acquisition program paths used
            // by btnAcquire_Click and edited in btnDeviceSetup_Click.
            ConfigData.LoadCommonSetting(Path.Combine(Application.StartupPath, _iniFile));

            // The three level sliders go to AdjustImageLevel and re-render the display at once.
            // Every other slider below only refreshes its value label; those parameters take
            // effect on the next Apply.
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
            trackDeclSize.Scroll += new EventHandler(Track_Scroll);
            trackDeclWeight.Scroll += new EventHandler(Track_Scroll);

            // Toggling a filter checkbox only enables or disables its sliders through UpdateUi;
            // nothing is reprocessed until Apply.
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
            chkDecl.CheckedChanged += new EventHandler(Check_CheckedChanged);

            // The order of these entries is significant: cbDeviceModel_SelectedIndexChanged,
            // btnAcquire_Click and btnProcSave_Click all switch on SelectedIndex, so inserting or
            // reordering an item shifts every mapping.
            cbDeviceModel.Items.Clear();
            cbDeviceModel.Items.Add("Schick Sensor");
            cbDeviceModel.Items.Add("CT Panorama");
            cbDeviceModel.Items.Add("Smart Panorama");
            cbDeviceModel.Items.Add("Smart Cephalo [Lateral]");
            cbDeviceModel.Items.Add("Smart Cephalo [PA/AP]");
            cbDeviceModel.Items.Add("Smart Cephalo [Carpus]");
            cbDeviceModel.Items.Add("Cruxcan Scanner");
            cbDeviceModel.Items.Add("Pluto Sensor");
            // Moving from no selection to index 0 raises SelectedIndexChanged, which runs the
            // device handler and loads that device's preset section into the controls.
            cbDeviceModel.SelectedIndex = 0;
            _selectedDevice = "XraySchick";

            // Index 0 has no acquisition program, so Acquire starts disabled; Export is disabled
            // until an image is valid, and UpdateUi keeps it that way.
            btnAcquire.Enabled = false;
            btnExportDevice.Enabled = false;

            UpdateUi();
        }

        /// <summary>
        /// Frees the native image data of both images, then saves the common settings, including
        /// any acquisition paths changed in the setup dialog.
        /// </summary>
        private void FormImageEnhance_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cdxImage.Destroy();
            _procImage.Destroy();

            ConfigData.SaveCommonSetting(Path.Combine(Application.StartupPath, _iniFile));
        }

        /// <summary>
        /// Lays out the level-adjust row by hand whenever the panel is resized, giving the three
        /// sliders equal widths and chaining every control after the previous one. For the designed
        /// width of 730: trackWidth = (730 - 50) / 3 - 100 = 126. Brightness text goes at x 6, its
        /// value at 68, and its slider at 102. The next group starts at 102 + 126 + 2 = 230.
        /// </summary>
        private void panelAdjust_SizeChanged(object sender, EventArgs e)
        {
            int orgX = 6;
            int orgY = 9;

            Size panelSize = panelAdjust.Size;

            int rightMarginX = 50;
            // Each of the three label groups takes 100 px (62 for the text plus 34 for the value,
            // plus a little spacing) out of a third of the width less a 50 px right margin. A
            // panel narrower than about 350 px would give a zero or negative width.
            int trackWidth = (panelSize.Width - rightMarginX) / 3 - 100;
            int trackHeight = trackGamma.Height;

            Point curLoc = new Point(orgX, orgY);
            Point curLoc2 = curLoc;
            Size curSize = new Size(trackWidth, trackHeight);

            lblBrightnessText.Location = curLoc;
            curLoc.X += 62;
            lblBrightnessVal.Location = curLoc;
            curLoc.X += 34;

            // Sliders sit 2 px above the labels so their thumbs line up with the text baseline.
            curLoc2.X = curLoc.X;
            curLoc2.Y = curLoc.Y - 2;
            trackBrightness.Location = curLoc2;
            trackBrightness.Size = curSize;
            curLoc.X += curSize.Width + 2;

            lblContrastText.Location = curLoc;
            curLoc.X += 62;
            lblContrastVal.Location = curLoc;
            curLoc.X += 34;

            curLoc2.X = curLoc.X;
            curLoc2.Y = curLoc.Y - 2;
            trackContrast.Location = curLoc2;
            trackContrast.Size = curSize;
            curLoc.X += curSize.Width + 2;

            lblGammaText.Location = curLoc;
            curLoc.X += 62;
            lblGammaVal.Location = curLoc;
            curLoc.X += 34;

            curLoc2.X = curLoc.X;
            curLoc2.Y = curLoc.Y - 2;
            trackGamma.Location = curLoc2;
            trackGamma.Size = curSize;
            curLoc.X += curSize.Width + 2;

            curLoc2.X = curLoc.X;
            // The Reset button goes right after the gamma slider, raised 5 px because it is taller
            // than the labels.
            curLoc2.Y = curLoc.Y - 5;
            btnAdjustReset.Location = curLoc2;
        }

        /// <summary>
        /// Shared handler for every filter checkbox; it only refreshes enable states and value
        /// labels.
        /// </summary>
        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUi();
        }

        /// <summary>
        /// Shared handler for every pipeline slider; it only updates the value labels, and
        /// processing waits for Apply.
        /// </summary>
        private void Track_Scroll(object sender, EventArgs e)
        {
            UpdateUi();
        }

        /// <summary>
        /// Shared handler for the brightness, contrast and gamma sliders; it re-renders the display
        /// from _procImage without rerunning the pipeline.
        /// </summary>
        private void Track_AdjustLevel(object sender, EventArgs e)
        {
            AdjustImageLevel();
        }

        /// <summary>
        /// Maps the selected entry to its INI section name and decides whether an acquisition
        /// program exists for it. The controls are then reset, and the section is loaded and shown,
        /// so any unsaved edits for the previous device are discarded.
        /// </summary>
        private void cbDeviceModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableAcquire = false;
            // Indices 0 and 6 have no acquisition program and disable Acquire. Any index outside 0
            // to 7 selects "Unknown", which the import and export handlers refuse.
            switch (cbDeviceModel.SelectedIndex)
            {
                case 7: _selectedDevice = "XrayPluto"; enableAcquire = true; break;
                case 6: _selectedDevice = "XrayCruxcan"; enableAcquire = false; break;
                case 5: _selectedDevice = "CephSmartCa"; enableAcquire = true; break;
                case 4: _selectedDevice = "CephSmartPa"; enableAcquire = true; break;
                case 3: _selectedDevice = "CephSmartLa"; enableAcquire = true; break;
                case 2: _selectedDevice = "PanoSmartStd"; enableAcquire = true; break;
                case 1: _selectedDevice = "PanoCtStd"; enableAcquire = true; break;
                case 0: _selectedDevice = "XraySchick"; enableAcquire = false; break;
                default: _selectedDevice = "Unknown"; enableAcquire = false; break;
            }
            btnAcquire.Enabled = enableAcquire;

            // The controls are cleared before the device section is loaded, then refilled from it,
            // so Apply and Save work on the selected device's preset.
            ClearParameters();

            ConfigData.LoadDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice);
            SetParameters();
        }

        /// <summary>
        /// Imports one device section from another INI file. The section must exist there. If the
        /// local file already has one, the user must confirm the overwrite. The imported values go
        /// into ConfigData and the controls, are written into the local preset file at once, and
        /// are applied to the current image if there is one.
        /// </summary>
        private void btnImportDevice_Click(object sender, EventArgs e)
        {
            if (_selectedDevice == "Unknown") { return; }

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "INI files(*.ini)|*.ini";
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string loadIniFile = ofd.FileName;
                Ini loadIni = new Ini(loadIniFile);
                if (!loadIni.IsSectionExist(_selectedDevice))
                {
                    MessageBox.Show("No have preset for selected device.", "Import Preset", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (ConfigData.IsDeviceExist(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice))
                {
                    if (MessageBox.Show("Preset for selected device already exist.\nApply preset of selected device?", "Import Preset",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }

                ConfigData.LoadDeviceSetting(loadIniFile, _selectedDevice);
                SetParameters();

                // Kind 1 is used only for the first device's section, and kind 2 for every other
                // device; ApplyImageProcessing makes the same choice between the V1 and V2
                // processing routines.
                int kind = _selectedDevice == "XraySchick" ? 1 : 2;
                ConfigData.SaveDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice, kind);

                // Without a valid image there is nothing to reprocess; the controls already show
                // the imported preset.
                if (_cdxImage.IsValid())
                {
                    ApplyImageProcessing();
                    UpdateUi();
                }
            }
        }

        /// <summary>
        /// Writes the current ConfigData as the selected device's section into a user-chosen INI
        /// file. It requires a loaded image and a known device. The values written are those from
        /// the last Apply or preset load plus the latest level sliders, not unapplied pipeline
        /// slider changes.
        /// </summary>
        private void btnExportDevice_Click(object sender, EventArgs e)
        {
            if (_selectedDevice == "Unknown") { return; }

            if (!_cdxImage.IsValid()) { return; }

            // The suggested file name is "Export_" plus the section name, for example
            // "Export_PanoCtStd".
            string saveName = string.Format("Export_{0}", _selectedDevice);

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "INI files(*.ini)|*.ini";
            sfd.FileName = saveName;
            sfd.DefaultExt = "ini";
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string saveIniFile = sfd.FileName;
                int kind = _selectedDevice == "XraySchick" ? 1 : 2;
                ConfigData.SaveDeviceSetting(saveIniFile, _selectedDevice, kind);
            }
        }

        /// <summary>
        /// Edits the four acquisition program paths in a modal dialog. Values go back to ConfigData
        /// only on OK, and the dialog is disposed whatever the result. The paths are saved to disk
        /// with the common settings when the form closes.
        /// </summary>
        private void btnDeviceSetup_Click(object sender, EventArgs e)
        {
            FormDeviceSetup form = new FormDeviceSetup();

            form.CtPanoPath = ConfigData.CtPanoPath;
            form.SmartPanoPath = ConfigData.SmartPanoPath;
            form.SmartCephPath = ConfigData.SmartCephPath;
            form.LanveZaPath = ConfigData.LanveZaPath;

            if (form.ShowDialog() == DialogResult.OK)
            {
                ConfigData.CtPanoPath = form.CtPanoPath;
                ConfigData.SmartPanoPath = form.SmartPanoPath;
                ConfigData.SmartCephPath = form.SmartCephPath;
                ConfigData.LanveZaPath = form.LanveZaPath;
            }
            form.Dispose();
        }

        /// <summary>
        /// Runs the external acquisition program for the selected device, which writes a TIFF to a
        /// fixed temporary path. That file is then loaded and processed like an opened image.
        /// </summary>
        private void btnAcquire_Click(object sender, EventArgs e)
        {
            string exeFile = "", argument = "";
            string tempImgFile = @"C:\LanvoNix\CDX-View\TempImg\Enhance.TIF";
            // Removing the previous output first means the existence check below can only succeed
            // if this run produced a file.
            if (File.Exists(tempImgFile)) { File.Delete(tempImgFile); }
            // Indices 0 and 6 have no case, so exeFile stays empty and the method returns before
            // anything runs. Indices 3 to 5 share one program and differ only in the mode
            // argument.
            switch (cbDeviceModel.SelectedIndex)
            {
                case 1: 
                    {
                        exeFile = ConfigData.CtPanoPath;
                        argument = string.Format(" -path:\"{0}\" -amode:\"pan\"", tempImgFile);
                    }
                    break;
                case 2:
                    {
                        exeFile = ConfigData.SmartPanoPath;
                        argument = string.Format(" -path:\"{0}\" -amode:\"pan\"", tempImgFile);
                    }
                    break;
                case 3: 
                    {
                        exeFile = ConfigData.SmartCephPath;
                        argument = string.Format(" -path:\"{0}\" -amode:\"la\"", tempImgFile);
                    }
                    break;
                case 4:
                    {
                        exeFile = ConfigData.SmartCephPath;
                        argument = string.Format(" -path:\"{0}\" -amode:\"pa\"", tempImgFile);
                    }
                    break;
                case 5:
                    {
                        exeFile = ConfigData.SmartCephPath;
                        argument = string.Format(" -path:\"{0}\" -amode:\"ca\"", tempImgFile);
                    }
                    break;
                case 7:
                    {
                        exeFile = ConfigData.LanveZaPath;
                        argument = string.Format(" -file:\"{0}\" -sensor:4 -rotate:3 -proc:0", tempImgFile);
                    }
                    break;
            }
            if (string.IsNullOrEmpty(exeFile)) { return; }

            this.Cursor = Cursors.WaitCursor;
            
            // The image file is inspected only when the runner reports success; otherwise the
            // cursor is restored and an error is shown.
            if (Util.RunExecUseWin32(exeFile, argument, 10, true, 0))
            {
                this.Cursor = Cursors.Default;

                #region check image file
                FileInfo fileInfo = new FileInfo(tempImgFile);
                if (!fileInfo.Exists)
                {
                    MessageBox.Show("ERROR: Image file not found.");
                    return;
                }
                if (fileInfo.Length == 0)
                {
                    MessageBox.Show("ERROR: Image size is zero.");
                    return;
                }
                #endregion

                // The acquired flag is set only if loading succeeded. Processing and the UI
                // refresh run in either case; ApplyImageProcessing returns early when there is no
                // valid original.
                if (LoadImageProcessing(tempImgFile))
                {
                    _getAcqType = 1;
                }
                ApplyImageProcessing();
                UpdateUi();
            }
            else
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("ERROR: Failed to execute acquisition S/W.");
            }
        }

        /// <summary>
        /// Opens an image file chosen by the user and runs the current pipeline on it. Extensions
        /// missing from GetCdxImageFormat's list, such as .cjp and .cib, are loaded as JPG.
        /// </summary>
        private void btnImageLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Image Files(*.CJP;*.JPG;*.BMP;*.TIF;*.CIB)|*.cjp;*.jpg;*.bmp;*.tif;*.cib|All files|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (LoadImageProcessing(ofd.FileName))
                {
                    _getAcqType = 0;
                }
                ApplyImageProcessing();
                UpdateUi();
            }
        }

        /// <summary>
        /// Saves the processed image with the current brightness, contrast and gamma applied to a
        /// temporary copy. _procImage itself stays unadjusted, and the copy is destroyed whether or
        /// not the dialog is confirmed.
        /// </summary>
        private void btnImageSave_Click(object sender, EventArgs e)
        {
            if (!_procImage.IsValid()) { return; }
            
			// If _procImage still holds a working buffer, it is converted back first so the copy
			// below starts from the latest pixel data.
			if (_procImage.IplIsValid()) 
			{
				_procImage.IplTransformToCxImage();
				_procImage.IplDestroy();
			}           

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();

            // The level values are also stored in ConfigData, so a later Save Preset records the
            // levels used for this export.
            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            CdxImage tempImage = new CdxImage();
            tempImage.Copy(ref _procImage);
            tempImage.IplTransformFromCxImage();
            tempImage.IplAdjustBrightnessAndContrast(ConfigData.Brightness, ConfigData.Contrast);
            tempImage.IplAdjustGamma2Ext(ConfigData.Gamma);
            tempImage.IplTransformToCxImage();
            tempImage.IplDestroy();

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "JPEG files (*.jpg)|*.jpg|JPEG files (*.cjp)|*.cjp|TIFF files (*.tif)|*.tif|All files|*.*";
            sfd.DefaultExt = "jpg";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The format comes from the chosen extension, so the *.cjp filter entry writes
                // JPG-format data, because .cjp is not in GetCdxImageFormat's list.
                CdxImageFormat imageFmt = GetCdxImageFormat(sfd.FileName);
                tempImage.Save(sfd.FileName, imageFmt);
            }
            tempImage.Destroy();
            tempImage.Dispose();
        }

        /// <summary>
        /// Zero is the no-change setting for all three level sliders; setting Value in code raises
        /// no Scroll event, so the display is re-rendered explicitly.
        /// </summary>
        private void btnAdjustReset_Click(object sender, EventArgs e)
        {
            trackBrightness.Value = 0;
            trackContrast.Value = 0;
            trackGamma.Value = 0;

            AdjustImageLevel();
        }

        /// <summary>
        /// Resets every control to its neutral or minimum value, levels included, and reprocesses.
        /// The result shows the image with every pipeline step disabled; the saved preset is not
        /// touched.
        /// </summary>
        private void btnProcInit_Click(object sender, EventArgs e)
        {
            ClearParameters();
            ApplyImageProcessing();
        }

        /// <summary>
        /// Reads the controls into ConfigData and reruns the whole pipeline from the original
        /// image.
        /// </summary>
        private void btnProcApply_Click(object sender, EventArgs e)
        {
            ApplyImageProcessing();
        }

        /// <summary>
        /// Saves the current ConfigData as the selected device's preset after confirmation. First a
        /// timestamped backup of the preset file goes into ImageBase; then the section is written,
        /// the loaded image is stored as that device's reference, and, if requested, the matching
        /// keys in cdx.ini are deleted.
        /// </summary>
        private void btnProcSave_Click(object sender, EventArgs e)
        {
            // The confirmation message shows the combo box's display text, not the INI section
            // name.
            string deviceName = cbDeviceModel.SelectedItem.ToString();
            string saveMsg = string.Format("Save current setting in '{0}'\nAre you sure?", deviceName);
            if (chkClearSelector.Checked)
            {
                saveMsg += "\n\nImage Selector's settings will be removed.";
            }

            if (MessageBox.Show(saveMsg, "AlraRix", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                string iniFile = Path.Combine(Application.StartupPath, _iniFile);
                string backupPath = Path.Combine(Application.StartupPath, "ImageBase");
                if (!Directory.Exists(backupPath))
                {
                    Directory.CreateDirectory(backupPath);
                }

                //back up 'ImageProc.ini'
                if (File.Exists(iniFile))
                {
                    // The millisecond timestamp gives each backup a distinct name; File.Copy
                    // without an overwrite flag throws if the target already exists.
                    string backIniName = string.Format("ImageProc.{0}.ini", DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
                    string backFile = Path.Combine(backupPath, backIniName);
                    File.Copy(iniFile, backFile);
                }

                //save current setting information
                int kind = _selectedDevice == "XraySchick" ? 1 : 2;
                // Writes ConfigData as it stood after the last Apply plus any later level slider
                // moves; pipeline slider changes made after Apply are not included.
                ConfigData.SaveDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice, kind);

                //save reference image
                FileInfo fileInfo = new FileInfo(_baseImageFile);
                if (fileInfo.Exists)
                {
                    // The reference image is named after the section and keeps its original
                    // extension; for example, a .tif loaded for index 1 becomes "PanoCtStd.tif" in
                    // ImageBase.
                    string saveFileName = _selectedDevice + fileInfo.Extension;
                    if (!Directory.Exists(backupPath))
                    {
                        Directory.CreateDirectory(backupPath);
                    }
                    string saveFile = Path.Combine(backupPath, saveFileName);
                    // Skips the copy when the loaded image is already that reference file
                    // (compared case-insensitively), since a file cannot be copied onto itself.
                    if (string.Compare(_baseImageFile, saveFile, true) != 0)
                    {
                        fileInfo.CopyTo(saveFile, true);
                    }
                }

                //clear image selector setting
                if (chkClearSelector.Checked)
                {
                    // Each device maps to the key prefix used in cdx.ini's "Image Enhance"
                    // section; the three cephalometric modes, indices 3 to 5, share one prefix, so
                    // clearing one clears all three.
                    string clearKey = "";
                    switch (cbDeviceModel.SelectedIndex)
                    {
                        case 7: clearKey = "PlutoXray"; break;
                        case 6: clearKey = "CruxcanXray"; break;
                        case 5: clearKey = "HD-PlusCeph"; break;
                        case 4: clearKey = "HD-PlusCeph"; break;
                        case 3: clearKey = "HD-PlusCeph"; break;
                        case 2: clearKey = "HD-PlusPano"; break;
                        case 1: clearKey = "CT-Pano"; break;
                        case 0: clearKey = "SchickXray"; break;
                    }

                    if (!string.IsNullOrEmpty(clearKey))
                    {
                        // Seven keys formed from the prefix are deleted: Type, Brightness,
                        // Contrast, Gamma, Sharpen, Original and HiSharp.
                        Ini cdxIni = new Ini(Path.Combine(Application.StartupPath, "cdx.ini"));
                        cdxIni.DeleteKey("Image Enhance", clearKey + "Type");
                        cdxIni.DeleteKey("Image Enhance", clearKey + "Brightness");
                        cdxIni.DeleteKey("Image Enhance", clearKey + "Contrast");
                        cdxIni.DeleteKey("Image Enhance", clearKey + "Gamma");
                        cdxIni.DeleteKey("Image Enhance", clearKey + "Sharpen");
                        cdxIni.DeleteKey("Image Enhance", clearKey + "Original");
                        cdxIni.DeleteKey("Image Enhance", clearKey + "HiSharp");
                    }
                }
                UpdateUi();
            }
        }
        
        #region Private Functions
        
        /// <summary>
        /// Replaces both images with the given file and reloads the selected device's preset into
        /// ConfigData and the controls, so unsaved edits are discarded on every successful load. It
        /// returns false for an empty path or a failed load; in that case both images have already
        /// been destroyed and _baseImageFile keeps its old value.
        /// </summary>
        private bool LoadImageProcessing(string loadImageFile)
        {
            if (string.IsNullOrEmpty(loadImageFile)) { return false; }

            _cdxImage.Destroy();
            _procImage.Destroy();

            CdxImageFormat imageFmt = GetCdxImageFormat(loadImageFile);
            if (_cdxImage.Load(loadImageFile, imageFmt))
            {
                _baseImageFile = loadImageFile;

                ClearParameters();
                ConfigData.LoadDeviceSetting(Path.Combine(Application.StartupPath, _iniFile), _selectedDevice);
                SetParameters();

                return true;
            }
            return false;
        }
        /// <summary>
        /// Core pipeline run. The original is copied into _procImage and the controls are read into
        /// ConfigData. The image's dimensions and format are recorded. ConfigData is serialized
        /// into a temporary INI that the processing routine reads, the temporary INI is deleted,
        /// and the result is displayed with the level sliders applied. The elapsed time is shown in
        /// the panel.
        /// </summary>
        private void ApplyImageProcessing()
        {
            if (!_cdxImage.IsValid()) { return; }

            //계산시간 측정을 위해
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            this.Cursor = Cursors.WaitCursor;

            _procImage.Destroy();
            _procImage.Copy(ref _cdxImage);
            // GetParameters must run before the settings are serialized below; otherwise the
            // processing routine would read the previous run's values.
            GetParameters();

            // The working buffer is created only to query width, height, bit depth and channel
            // count, then converted back and freed; these values go into ConfigData so a saved
            // preset records the image format it was tuned on.
            _procImage.IplTransformFromCxImage();
            ConfigData.GetAcqType = _getAcqType;
            ConfigData.BaseWidth = _procImage.IplGetWidth();
            ConfigData.BaseHeight = _procImage.IplGetHeight();
            ConfigData.BaseBpp = _procImage.IplGetBpp();
            ConfigData.BaseDepth = _procImage.IplGetDepth();
            ConfigData.BaseChannel = _procImage.IplGetChannel();
            _procImage.IplTransformToCxImage();
            _procImage.IplDestroy();

            

            // The processing routines take their parameters from an INI file, so ConfigData is
            // written to a scratch file beside the executable and passed by path together with the
            // section name.
            string iniFile = Path.Combine(Application.StartupPath, "TempProc.ini");
            int kind = _selectedDevice == "XraySchick" ? 1 : 2;
            ConfigData.SaveDeviceSetting(iniFile, _selectedDevice, kind);

            // Kind 1, used only by the first device, selects the V1 routine; every other device
            // uses V2.
            if (kind == 1)
            {
                _procImage.SpcXrayProcessingV1(iniFile, _selectedDevice, false);
            }
            else
            {
                _procImage.SpcXrayProcessingV2(iniFile, _selectedDevice, false);
            }
            // The scratch INI is needed only for the call above; a later run writes a new one.
            File.Delete(iniFile);

            // Renders the new result through the level sliders so the display matches what Save
            // Image would write.
            AdjustImageLevel();

            this.Cursor = Cursors.Default;

            //계산시간 측정을 위해
            stopWatch.Stop();
            // Milliseconds are converted to seconds with two decimals; for example, 1234 ms
            // becomes 1.234 and is shown as "Process Time: 1.23s".
            lblProcessingTime.Text = string.Format("Process Time: {0:F2}s", stopWatch.ElapsedMilliseconds / 1000f);
        }
        /// <summary>
        /// Builds the display image: a copy of _procImage gets brightness, contrast and gamma and
        /// is handed to picProc. Working on a copy means the sliders can be moved any number of
        /// times without effects stacking, and _procImage always stays the pure pipeline output.
        /// </summary>
        private void AdjustImageLevel()
        {
            if (!_procImage.IsValid()) { return; }

            // Any leftover working buffer in _procImage is converted back first so the copy
            // reflects its current pixels.
            if (_procImage.IplIsValid())
            {
                _procImage.IplTransformToCxImage();
                _procImage.IplDestroy();
            }

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();

            // Keeping the level values in ConfigData means a preset save or export after moving
            // only these sliders still records them.
            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            CdxImage tempImage = new CdxImage();
            tempImage.Copy(ref _procImage);
            tempImage.IplTransformFromCxImage();
            tempImage.IplAdjustBrightnessAndContrast(ConfigData.Brightness, ConfigData.Contrast);
            tempImage.IplAdjustGamma2Ext(ConfigData.Gamma);
            tempImage.IplTransformToCxImage();
            tempImage.IplDestroy();

            // The bitmap and the temporary image are released right after being handed to picProc.
            Bitmap dispImage = tempImage.GetDispImage(this.Handle);
            picProc.SetImage(dispImage);
            tempImage.Destroy();
            tempImage.Dispose();
            dispImage.Dispose();
        }
        /// <summary>
        /// Chooses the load or save format from the file extension, ignoring case; for example,
        /// "scan.TIF" gives TIF. Any other extension, including .jpg, .cjp, .cib or none, falls
        /// back to JPG.
        /// </summary>
        private CdxImageFormat GetCdxImageFormat(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo == null) { return CdxImageFormat.Unknown; }

            if (string.Compare(fileInfo.Extension, ".tif", true) == 0) { return CdxImageFormat.TIF; }
            else if (string.Compare(fileInfo.Extension, ".bmp", true) == 0) { return CdxImageFormat.BMP; }
            else if (string.Compare(fileInfo.Extension, ".png", true) == 0) { return CdxImageFormat.PNG; }
            else if (string.Compare(fileInfo.Extension, ".dcm", true) == 0) { return CdxImageFormat.DCM; }

            return CdxImageFormat.JPG;
        }

        /// <summary>
        /// Refreshes the image and preset info labels, enables or disables every command and
        /// parameter control, and rewrites each slider's value label in the units the pipeline
        /// uses. It reads state only and starts no processing.
        /// </summary>
        private void UpdateUi()
        {
            //Image Information
            string strType = "Type: Unknown", strSize = "";
            bool enable = _cdxImage.IsValid();
            if (enable)
            {
                // Only 24, 16 and 8 bits per pixel get a name; any other depth is shown as
                // "Unknown".
                int bpp = _cdxImage.GetBpp();
                int width = _cdxImage.GetWidth();
                int height = _cdxImage.GetHeight();

                string strBpp = "Unknown";
                if (bpp == 24) { strBpp = "24bit Color"; }
                else if (bpp == 16) { strBpp = "16bit Gray"; }
                else if (bpp == 8) { strBpp = "8bit Gray"; }

                string strAcqType = (_getAcqType == 1) ? "Acq." : "Load";

                strType = string.Format("{0} Type: {1}", strAcqType, strBpp);
                // D4 zero-pads the dimensions; for example, 640 by 480 is shown as "(0640 X
                // 0480)".
                strSize = string.Format("({0:D4} X {1:D4})", width, height);
            }
            lblImageInfo.Text = strType + System.Environment.NewLine + strSize;

            //Current Setting Preset
            string strSetting = "Preset Type: ";
            // The preset type comes from the bit depth recorded in ConfigData, which
            // ApplyImageProcessing sets from the last image processed.
            switch (ConfigData.BaseBpp)
            {
                case 24: strSetting += "24bit Color"; break;
                case 16: strSetting += "16bit Gray"; break;
                case 8: strSetting += "8bit Gray"; break;
                default: strSetting += "Unknown"; break;
            }
            lblSettingInfo.Text = strSetting;

            // Every command and level control depends only on whether the original image is valid.
            btnExportDevice.Enabled = enable;

            btnImageSave.Enabled = enable;
            btnProcInit.Enabled = enable;
            btnProcApply.Enabled = enable;
            btnProcSave.Enabled = enable;

            //Image Level Adjust
            lblBrightnessVal.Enabled = enable;
            trackBrightness.Enabled = enable;
            lblContrastVal.Enabled = enable;
            trackContrast.Enabled = enable;
            lblGammaVal.Enabled = enable;
            trackGamma.Enabled = enable;
            btnAdjustReset.Enabled = enable;

            //Parameters
            chkHiContrast.Enabled = enable;
            chkContEnhance.Enabled = enable;
            chkHiLighting.Enabled = enable;
            chkMedian.Enabled = enable;
            chkExtBlur.Enabled = enable;
            chkGaussian.Enabled = enable;
            chkFastNlMeans.Enabled = enable;
            chkSharpen.Enabled = enable;
            chkSharpEdge.Enabled = enable;
            chkSharpFilter.Enabled = enable;
            chkSampling.Enabled = enable; 
            chkScale.Enabled = enable; 
            chkReliefHorz.Enabled = enable;
            chkPreGamma.Enabled = enable;
            chkDecl.Enabled = enable;

            lblBrightnessVal.Text = trackBrightness.Value.ToString();
            lblContrastVal.Text = trackContrast.Value.ToString();
            lblGammaVal.Text = trackGamma.Value.ToString();

            // Each parameter slider and its label follow their own checkbox's Checked state, not
            // image validity, so a checked filter keeps its sliders enabled even when the checkbox
            // itself is disabled.
            trackHiContrastSize.Enabled = chkHiContrast.Checked;
            trackHiContrastLevel.Enabled = chkHiContrast.Checked;
            lblHiContrastSizeVal.Enabled = chkHiContrast.Checked;
            lblHiContrastLevelVal.Enabled = chkHiContrast.Checked;

            // Window sizes are kept odd: slider value v means 1 + 2v, so v = 3 shows 7.
            // GetParameters uses the same formula.
            lblHiContrastSizeVal.Text = (1 + trackHiContrastSize.Value * 2).ToString();
            lblHiContrastLevelVal.Text = trackHiContrastLevel.Value.ToString();

            trackContEnhanceSize.Enabled = chkContEnhance.Checked;
            trackContEnhanceLevel.Enabled = chkContEnhance.Checked;
            lblContEnhanceSizeVal.Enabled = chkContEnhance.Checked;
            lblContEnhanceLevelVal.Enabled = chkContEnhance.Checked;

            lblContEnhanceSizeVal.Text = (trackContEnhanceSize.Value).ToString();
            // Tenths are stored as integers on the slider; a value of 25 is shown as "2.5" and
            // stored as 2.5f by GetParameters.
            lblContEnhanceLevelVal.Text = (trackContEnhanceLevel.Value / 10F).ToString("F1");

            trackHiLightingSize.Enabled = chkHiLighting.Checked;
            lblHiLightingSizeVal.Enabled = chkHiLighting.Checked;

            lblHiLightingSizeVal.Text = (1 + trackHiLightingSize.Value * 2).ToString();

            trackSharpenEdge.Enabled = chkSharpen.Checked;
            trackSharpenLevel.Enabled = chkSharpen.Checked;
            lblSharpenEdgeVal.Enabled = chkSharpen.Checked;
            lblSharpenLevelVal.Enabled = chkSharpen.Checked;

            lblSharpenEdgeVal.Text = (trackSharpenEdge.Value / 10F).ToString("F1");
            lblSharpenLevelVal.Text = (trackSharpenLevel.Value / 10F).ToString("F1");

            trackSharpEdgeSize.Enabled = chkSharpEdge.Checked;
            lblSharpEdgeSizeVal.Enabled = chkSharpEdge.Checked;

            lblSharpEdgeSizeVal.Text = (1 + trackSharpEdgeSize.Value * 2).ToString();

            trackExtBlurSize.Enabled = chkExtBlur.Checked;
            lblExtBlurSizeVal.Enabled = chkExtBlur.Checked;

            lblExtBlurSizeVal.Text = (1 + trackExtBlurSize.Value * 2).ToString();

            trackGaussianSize.Enabled = chkGaussian.Checked;
            lblGaussianSizeVal.Enabled = chkGaussian.Checked;

            lblGaussianSizeVal.Text = (1 + trackGaussianSize.Value * 2).ToString();

            trackMedianSize.Enabled = chkMedian.Checked;
            lblMedianSizeVal.Enabled = chkMedian.Checked;

            lblMedianSizeVal.Text = (1 + trackMedianSize.Value * 2).ToString();

            trackNlMeansStrength.Enabled = chkFastNlMeans.Checked;
            trackNlMeansTemplate.Enabled = chkFastNlMeans.Checked;
            trackNlMeansSearch.Enabled = chkFastNlMeans.Checked;
            lblNlMeansStrengthVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansTemplateVal.Enabled = chkFastNlMeans.Checked;
            lblNlMeansSearchVal.Enabled = chkFastNlMeans.Checked;

            lblNlMeansStrengthVal.Text = (trackNlMeansStrength.Value).ToString();
            lblNlMeansTemplateVal.Text = (1 + trackNlMeansTemplate.Value * 2).ToString();
            lblNlMeansSearchVal.Text = (1 + trackNlMeansSearch.Value * 2).ToString();

            trackSharpFilterStrength.Enabled = chkSharpFilter.Checked;
            lblSharpFilterStrengthVal.Enabled = chkSharpFilter.Checked;

            lblSharpFilterStrengthVal.Text = trackSharpFilterStrength.Value.ToString();

            trackScaleSize.Enabled = chkScale.Checked;
            lblScaleSizeVal.Enabled = chkScale.Checked;

            lblScaleSizeVal.Text = trackScaleSize.Value.ToString();

            trackSamplingSize.Enabled = chkSampling.Checked;
            lblSamplingSizeVal.Enabled = chkSampling.Checked;

            lblSamplingSizeVal.Text = trackSamplingSize.Value.ToString();

            trackReliefHorzLevel.Enabled = chkReliefHorz.Checked;
            lblReliefHorzLevelVal.Enabled = chkReliefHorz.Checked;

            lblReliefHorzLevelVal.Text = trackReliefHorzLevel.Value.ToString();

            trackPreGammaLevel.Enabled = chkPreGamma.Checked;
            lblPreGammaLevelVal.Enabled = chkPreGamma.Checked;

            lblPreGammaLevelVal.Text = trackPreGammaLevel.Value.ToString();

            trackDeclSize.Enabled = chkDecl.Checked;
            trackDeclWeight.Enabled = chkDecl.Checked;
            lblDeclSizeVal.Enabled = chkDecl.Checked;
            lblDeclWeightVal.Enabled = chkDecl.Checked;

            lblDeclSizeVal.Text = trackDeclSize.Value.ToString();
            lblDeclWeightVal.Text = (trackDeclWeight.Value / 10F).ToString("F1");
        }

        /// <summary>
        /// Resets every parameter control to its minimum, with pre-gamma at 100 and the three
        /// levels at 0, then refreshes the UI. Setting Value and Checked from code raises no Scroll
        /// event, and the CheckedChanged handlers only refresh the UI, so nothing is reprocessed
        /// here.
        /// </summary>
        private void ClearParameters()
        {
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
            // Pre-gamma resets to 100, the designer's default for this slider, rather than to its
            // minimum of 10.
            trackPreGammaLevel.Value = 100;

            chkDecl.Checked = false;
            trackDeclSize.Value = trackDeclSize.Minimum;
            trackDeclWeight.Value = trackDeclWeight.Minimum;

            trackBrightness.Value = 0;
            trackContrast.Value = 0;
            trackGamma.Value = 0;

            UpdateUi();
        }

        /// <summary>
        /// Copies ConfigData into the controls, reversing the conversions in GetParameters: odd
        /// sizes become (size - 1) / 2 and tenths are multiplied by 10 and rounded. TrackBar and
        /// NumericUpDown throw ArgumentOutOfRangeException for values outside their range. A preset
        /// must therefore hold, for example, borders of 0 to 100 and a high-contrast size between 3
        /// and 601.
        /// </summary>
        private void SetParameters()
        {
            nudCropLeft.Value = ConfigData.BorderLeft;
            nudCropTop.Value = ConfigData.BorderTop;
            nudCropRight.Value = ConfigData.BorderRight;
            nudCropBottom.Value = ConfigData.BorderBottom;

            trackBrightness.Value = ConfigData.Brightness;
            trackContrast.Value = ConfigData.Contrast;
            trackGamma.Value = ConfigData.Gamma;

            chkHiContrast.Checked = ConfigData.EnableHiContrast;
            // A stored size of 7 becomes slider value 3; an even size such as 8 also gives 3
            // through integer division, so it reads back as 7.
            trackHiContrastSize.Value = (ConfigData.HiContrastSize - 1) / 2;
            trackHiContrastLevel.Value = ConfigData.HiContrastLevel;

            chkHiLighting.Checked = ConfigData.EnableHiLighting;
            trackHiLightingSize.Value = (ConfigData.HiLightingSize - 1) / 2; 

            chkContEnhance.Checked = ConfigData.EnableContrastEnhance;
            trackContEnhanceSize.Value = ConfigData.ContrastEnhanceSize;
            // A stored 2.5 becomes 25; rounding avoids float error turning 2.5 * 10 into 24.
            trackContEnhanceLevel.Value = (int)Math.Round(ConfigData.ContrastEnhanceLevel * 10F);
            
            chkSharpen.Checked = ConfigData.EnableSharpen;
            trackSharpenEdge.Value = (int)Math.Round(ConfigData.SharpenEdge * 10F);
            trackSharpenLevel.Value = (int)Math.Round(ConfigData.SharpenLevel * 10F);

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

            chkDecl.Checked = ConfigData.EnableDecl;
            trackDeclSize.Value = ConfigData.DeclSize;
            trackDeclWeight.Value = (int)Math.Round(ConfigData.DeclWeight * 10F);

            UpdateUi();
        }
        /// <summary>
        /// Copies the controls into ConfigData, widening odd window sizes to 1 + 2v and dividing
        /// tenths by 10. ApplyImageProcessing calls it right before serializing, so ConfigData
        /// matches what is on screen at the moment of Apply.
        /// </summary>
        private void GetParameters()
        {
            ConfigData.BorderLeft = (int)nudCropLeft.Value;
            ConfigData.BorderTop = (int)nudCropTop.Value;
            ConfigData.BorderRight = (int)nudCropRight.Value;
            ConfigData.BorderBottom = (int)nudCropBottom.Value;

            ConfigData.Brightness = trackBrightness.Value;
            ConfigData.Contrast = trackContrast.Value;
            ConfigData.Gamma = trackGamma.Value;

            ConfigData.EnableHiContrast = chkHiContrast.Checked;
            ConfigData.HiContrastSize = 1 + (trackHiContrastSize.Value * 2);
            ConfigData.HiContrastLevel = trackHiContrastLevel.Value;

            ConfigData.EnableContrastEnhance = chkContEnhance.Checked;
            ConfigData.ContrastEnhanceSize = trackContEnhanceSize.Value;
            ConfigData.ContrastEnhanceLevel = trackContEnhanceLevel.Value / 10F;

            ConfigData.EnableHiLighting = chkHiLighting.Checked;
            ConfigData.HiLightingSize = 1 + (trackHiLightingSize.Value * 2); 

            ConfigData.EnableSharpen = chkSharpen.Checked;
            ConfigData.SharpenEdge = trackSharpenEdge.Value / 10F;
            ConfigData.SharpenLevel = trackSharpenLevel.Value / 10F;

            ConfigData.EnableSharpenEdge = chkSharpEdge.Checked;
            ConfigData.SharpenEdgeSize = 1 + (trackSharpEdgeSize.Value * 2);

            ConfigData.EnableExtBlur = chkExtBlur.Checked;
            ConfigData.ExtBlurSize = trackExtBlurSize.Value;
            // The stored blur size ends as the odd window 1 + 2v, the same as the other size
            // parameters.
            ConfigData.ExtBlurSize = 1 + (trackExtBlurSize.Value * 2);
            
            ConfigData.EnableMedianBlur = chkMedian.Checked;
            ConfigData.MedianBlurSize = 1 + (trackMedianSize.Value * 2);

            ConfigData.EnableGaussianBlur = chkGaussian.Checked;
            ConfigData.GaussianBlurSize = 1 + (trackGaussianSize.Value * 2);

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

            ConfigData.EnableDecl = chkDecl.Checked;
            ConfigData.DeclSize = trackDeclSize.Value;
            ConfigData.DeclWeight = trackDeclWeight.Value / 10F;
        }
        
        /// <summary>
        /// Finds the license file from cdx.ini, decrypts it, and reads the name field for the title
        /// bar. It returns false when the file is missing or decryption fails; clinicName is
        /// changed only on success.
        /// </summary>
        private bool LoadCdxLicense(ref string clinicName)
        {
            string cdxImgPath = "";
            Ini cdxIni = new Ini(Path.Combine(Application.StartupPath, "cdx.ini"));
            int serverType = cdxIni.GetInt("Mode", "ServerType", 0);
            // A nonzero server type makes the server path the first choice; an empty result falls
            // back to the local image path.
            if (serverType != 0)
            {
                cdxImgPath = cdxIni.GetString("Path", "ServerPath", "");
            }
            if (string.IsNullOrEmpty(cdxImgPath))
            {
                cdxImgPath = cdxIni.GetString("Path", "ImagePath", "");
            }

            // The license file is expected in that image folder; if it is absent, the method
            // returns false before any native memory is allocated.
            string licenseFile = Path.Combine(cdxImgPath, "cdxacc.dll");
            if (!File.Exists(licenseFile))
            {
                return false;
            }

            #region Read License
            byte[] licenseBytes = File.ReadAllBytes(licenseFile);

            // The encrypted bytes are copied into unmanaged memory for the native decrypt call;
            // this buffer is freed after the decrypt block, whether decryption succeeded or not.
            IntPtr encDataPtr = Marshal.AllocHGlobal(licenseBytes.Length);
            Marshal.Copy(licenseBytes, 0, encDataPtr, licenseBytes.Length);

            IntPtr decDataPtr = IntPtr.Zero;
            uint decDataLen = 0;
            byte[] decryptBytes = null;

            bool bResult = false;
            CryptSdk.CryptDll.Crypt32SetKey("LICENSE_KEY_PLACEHOLDER", (uint)"LICENSE_KEY_PLACEHOLDER".Length);

            // A nonzero return means success; the native call then supplies a buffer and its
            // length, which is copied to managed memory and released with the library's own free
            // function.
            if (CryptSdk.CryptDll.Crypt32DecryptData(encDataPtr, (uint)licenseBytes.Length, ref decDataPtr, ref decDataLen) != 0)
            {
                decryptBytes = new byte[decDataLen];
                Marshal.Copy(decDataPtr, decryptBytes, 0, (int)decDataLen);
                CryptSdk.CryptDll.Crypt32FreeData(out decDataPtr);

                IntPtr licDataPtr = Marshal.AllocHGlobal(decryptBytes.Length);
                Marshal.Copy(decryptBytes, 0, licDataPtr, decryptBytes.Length);
                // The decrypted bytes are copied into another unmanaged block so they can be read
                // as a HardKeyInfo structure; that block is freed right after.
                HardKeyInfo hardKey = (HardKeyInfo)Marshal.PtrToStructure(licDataPtr, typeof(HardKeyInfo));
                Marshal.FreeHGlobal(licDataPtr);

                // The name field is decoded with the system's default code page and cut at the
                // first NUL; for example, bytes for "ABC" followed by zeros give "ABC".
                clinicName = Encoding.Default.GetString(hardKey.szClinicNm);
                int nullIndex = clinicName.IndexOf('\0');
                if (nullIndex >= 0)
                {
                    clinicName = clinicName.Remove(nullIndex);
                }
                bResult = true;
            }
            Marshal.FreeHGlobal(encDataPtr);
            #endregion

            return bResult;
        }
        #endregion
    }
}
