/*
 * Runs a borderless capture window around one sensor object, picked by the sensor-type argument;
 * each captured image becomes a thumbnail in the left panel and is written as a TIF file on save.
 * The constructor stores the save options and creates the sensor object. Load reads settings from
 * the sensor's config file, subscribes to its events, opens the device and checks its serial
 * number, and Shown starts the first scan. Sensor progress arrives both as window messages, which
 * WndProc handles, and as events that each handler moves onto the UI thread with Invoke before it
 * touches controls. After every scan, removal, setup or status change, UpdateUi recomputes which
 * buttons are enabled from whether an image is shown and from the sensor's open and ready flags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GalriTra;
using GalriTra.Common;
using GalriTra.Controls;

namespace LanveZa
{
    /// <summary>
    /// 엑스레이 촬영 메인 폼
    /// </summary>
    public partial class FormXray2 : Form
    {
        /// <summary>
        /// Every branch of the constructor's sensor-type chain assigns this, so the other handlers
        /// use it directly for the life of the form.
        /// </summary>
        private XrayBase _xray;
        /// <summary>
        /// Path of the patient-info ini passed by the caller; when empty, Load leaves the patient
        /// label blank.
        /// </summary>
        private string _iniInfoFile = "";

        /// <summary>
        /// Name of the running executable with its extension removed, set once in the constructor.
        /// </summary>
        private string _appName = "";
        /// <summary>
        /// Target directory for multi-image saves; btnSaveAndExit_Click creates it if it does not
        /// exist.
        /// </summary>
        private string _saveDir = "";
        /// <summary>
        /// Full path used in single-image mode, where only the first thumbnail is written here.
        /// </summary>
        private string _saveFile = "";
        /// <summary>
        /// Next ImageNo to hand out. It only grows and deletions never reset it, so every thumbnail
        /// keeps a distinct number, which SelectedImage relies on to match exactly one thumbnail.
        /// </summary>
        private int _imageIndex = 0;
        /// <summary>
        /// True only when no directory was given but a file path was; it makes the first completed
        /// scan save and exit.
        /// </summary>
        private bool _takeOneImage = false;
        /// <summary>
        /// Kept from the caller and written to the log at load.
        /// </summary>
        private int _saveFormat = 0;
        /// <summary>
        /// Any value other than 1 turns DefImageProc off, so 2 behaves the same as 0.
        /// </summary>
        private int _procMode = 1;          // 0: old, 1: new
        /// <summary>
        /// Read from the config's Common/ScanMode at load, with Continuous as the default, and
        /// written back on closing; OnXrayScanComplete uses it to decide what follows a capture.
        /// </summary>
        private int _scanMode;
        /// <summary>
        /// 1 rotates right, 2 rotates 180 degrees and 3 rotates left; any other value, such as 0,
        /// matches no case in the switch and leaves the image as captured.
        /// </summary>
        private int _rotateIndex = 0;
        /// <summary>
        /// Raw int compared against ScanDevice members; Cruxcan also skips both the serial check at
        /// load and the setup password.
        /// </summary>
        private int _sensorType;

        /// <summary>
        /// One message window reused for the abort notice; it is closed before each show and again
        /// when the abort finishes.
        /// </summary>
        private FormMessage _msg = new FormMessage();

        /// <summary>
        /// Builds the form and the sensor object but does not open the device; that happens in
        /// Load, once a window handle exists.
        /// </summary>
        public FormXray2(
            string saveDir,
            string saveFile,
            int sensorType,
            int saveFormat,
            int rotateIndex,
            int procMode,
            string iniFile)
        {
            // Must run first: the centering below reads Width and Height, which come from the
            // designer's ClientSize.
            InitializeComponent();

            Program.logging.WriteLog("[INF] Main::Init - Init all components");

            // With no border, the title panel, the drag handling in OnMouseDown and the black
            // frame in OnPaint replace the system frame.
            this.FormBorderStyle = FormBorderStyle.None;

            // Center the main window on the screen.
            this.StartPosition = FormStartPosition.Manual;

            // The arithmetic is integer division. With a 1920x1040 working area and the 1004x717
            // form this gives x = 960 - 502 = 458 and y = 520 - 358 = 162.
            this.Location = new Point(
                Screen.PrimaryScreen.WorkingArea.Width / 2 - this.Width / 2,
                Screen.PrimaryScreen.WorkingArea.Height / 2 - this.Height / 2);

            // Get Application Name to Dll check
            System.IO.FileInfo fi = new System.IO.FileInfo(Application.ExecutablePath);
            // Every occurrence of the extension text is removed from the file name, so
            // "LanveZa.exe" becomes "LanveZa".
            _appName = fi.Name.Replace(fi.Extension, "");

            //----------------------------------------
            // Save parameters
            //----------------------------------------
            _saveDir = saveDir;
            _saveFile = saveFile;
            _sensorType = sensorType;
            _saveFormat = saveFormat;
            _iniInfoFile = iniFile;
            _procMode = procMode;
            _rotateIndex = rotateIndex;

            // 단일 파일 저장 여부를 결정합니다.
            _takeOneImage = string.IsNullOrEmpty(_saveDir) && !string.IsNullOrEmpty(_saveFile);

            // Setup config file
            string sBinDir = Path.GetDirectoryName(Application.StartupPath); // .dll PATH
            // The config is expected next to the executable. If it is missing, a copy is taken
            // from the Suni folder under the parent of the startup directory; if that is missing
            // too, nothing is copied.
            string sIniFile = Path.Combine(Application.StartupPath, "LanveZa.ini");
            if (File.Exists(sIniFile) == false)
            {
                string srcConfigFile = Path.Combine(sBinDir, "Suni\\LanveZa.ini");
                if (File.Exists(srcConfigFile))
                {
                    // File.Copy without overwrite is fine here, because this line is reached only
                    // when the target does not exist.
                    File.Copy(srcConfigFile, sIniFile);
                }
            }

            // Xray Module Creation
            if (_sensorType == (int)ScanDevice.Schick)
            {
                _xray = new XraySchick();
            }
            else if (_sensorType == (int)ScanDevice.Optime)
            {
                _xray = new XrayOptime();
            }
            else if (_sensorType == (int)ScanDevice.Cruxcan)
            {
                _xray = new XrayCruxcan();
            }
            else if (_sensorType == (int)ScanDevice.Pluto)
            {
                _xray = new XrayPluto();
            }
            else
            {
                // A sensor type that matches none of the compared ScanDevice members, such as an
                // out-of-range number, ends up with the XraySuni module.
                _xray = new XraySuni();
            }

            // 이미지 처리 정보 설정
            if (_xray != null)
            {
                _xray.DefImageProc = _procMode == 1;
            }
        }

        /// <summary>
        /// Runs before the window is first shown: it prepares the UI, reads the saved settings,
        /// subscribes to the sensor's events, opens the device and checks its serial number,
        /// leaving the first scan to FormXray_Shown.
        /// </summary>
        private void FormXray_Load(object sender, EventArgs e)
        {
            // Presses on the title panel, its labels or the logo are routed to the form's
            // OnMouseDown, so dragging any of them moves the borderless window; double-clicks on
            // them toggle maximize.
            this.panelTitle.MouseDown += new MouseEventHandler(title_MouseDown);
            this.lblTitle.MouseDown += new MouseEventHandler(title_MouseDown);
            this.lblPatientInfo.MouseDown += new MouseEventHandler(title_MouseDown);
            this.picLogo.MouseDown += new MouseEventHandler(title_MouseDown);
            this.panelTitle.MouseDoubleClick += new MouseEventHandler(title_MouseDoubleClick);
            this.lblTitle.MouseDoubleClick += new MouseEventHandler(title_MouseDoubleClick);
            this.lblPatientInfo.MouseDoubleClick += new MouseEventHandler(title_MouseDoubleClick);
            this.picLogo.MouseDoubleClick += new MouseEventHandler(title_MouseDoubleClick);

            // Release 모드에서는 비활성
            this.btnSelectDevice.Visible = false;
            // Both stay hidden unless the config has Common/DebugMode set to 1, and then only Test
            // Load is shown again.
            this.btnTestLoad.Visible = false;

            // 이미지 컨트롤 설정
            this.flpanelImages.AutoScroll = true;
            this.flpanelImages.FlowDirection = FlowDirection.TopDown;
            this.flpanelImages.WrapContents = false;
            // Only vertical scrolling is wanted, because thumbnails are sized to fit the panel's
            // width.
            this.flpanelImages.HorizontalScroll.Visible = false;
            this.flpanelImages.VerticalScroll.Visible = true;
            this.flpanelImages.BackColor = Color.White;
            
            // UI 설정
            this.ctlStatus.StatusText = "";
            this.lblPatientInfo.Text = "";
            // Shows the detector name reported by the sensor object chosen in the constructor.
            this.lblDetectorType.Text = string.Format("Sensor: {0}", _xray.DetectorName);

            // 다국어
            this.btnDeviceSetup.Text = Program.GetLanguageText("IDD_SCAN", "IDC_BTN_PROGENY_SET", "Setup", false);
            // Each caption is looked up by section and key, with the given English text as the
            // fallback.
            this.btnScan.Text = Program.GetLanguageText("IDD_SCAN", "IDC_RESCAN", "Scan", false);
            this.btnRemove.Text = Program.GetLanguageText("IDD_SCAN", "IDC_SCAN_DEL", "Delete Image", false);
            this.btnSaveAndExit.Text = Program.GetLanguageText("IDD_SCAN", "IDC_SCAN_CLOSE", "Save && Exit", false);
            this.btnExit.Text = Program.GetLanguageText("IDD_SCAN", "IDC_SCAN_CANCEL", "Close", false);

            // Ini file에서 동적으로 읽기
            Ini ini = new Ini(_xray.ConfigFile);
            // Settings come from the sensor object's own config file, so each sensor type keeps
            // its own scan mode and window state.
            _scanMode = ini.GetInt("Common", "ScanMode", (int)ScanMode.Continuous);
            // The stored int is cast straight to FormWindowState, restoring whatever
            // FormXray_FormClosing saved last time.
            this.WindowState = (FormWindowState)ini.GetInt("Common", "WindowState", (int)FormWindowState.Normal);
            if (ini.GetInt("Common", "DebugMode", 0) == 1)
            {
                this.btnTestLoad.Visible = true;
            }

            Log log = Program.logging;
            log.WriteLog(String.Format("[INF] Main::Load - Select Module: {0}", _xray.CtrlName));
            log.WriteLog(String.Format("[INF] Main::Load - Run ScanMode: {0}", _scanMode));
            
            // 환자정보 초기화
            if (string.IsNullOrEmpty(_iniInfoFile) == false)
            {
                // The patient label shows "chart - name", so Chart "1234" with Name "A" gives
                // "1234 - A"; missing keys give empty strings around the dash.
                Ini iniInfo = new Ini(_iniInfoFile);
                string patientName = iniInfo.GetString("PatientInfo", "Name", "");
                string patientId = iniInfo.GetString("PatientInfo", "Chart", "");
                iniInfo.GetString("SaveInfo", "CmdSavePath", "");
                iniInfo.GetInt("SaveInfo", "ImageFormat", 0);
                this.lblPatientInfo.Text = string.Format("{0} - {1}", patientId, patientName);

                log.WriteLog(string.Format("[INF] Main::Load - Patient info: chartId = {0}, name = {1}", patientId, patientName));
            }

            log.WriteLog(string.Format("[INF] Main::Load - Save info: dir = {0}, format = {1}, rotate = {2}", _saveDir, _saveFormat, _rotateIndex));
            
            // OEM
            string cdxIniFile = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "cdx.ini");
            // The OEM number comes from cdx.ini in the parent of the startup directory; any value
            // above zero hides the logo.
            int oem = new Ini(cdxIniFile).GetInt("Mode", "OemNumber", (int)Oem.None);
            log.WriteLog(string.Format("[INF] Main::Load - OEM number = {0}", oem));
            if (oem > 0)
            {
                this.picLogo.Visible = false;
            }

            // WndProc hands every message to this sensor object and reacts to its CDXWM codes; the
            // handle is cleared again when the device closes.
            _xray.Hwnd = this.Handle;
            // The handlers are subscribed before LoadConfiguration and OpenDevice, so events
            // raised while the device opens reach the form.
            _xray.ScanComplete += new ScanCompleteEvent(OnXrayScanComplete);
            _xray.ScanAborted += new ScanAbortedEvent(OnXrayScanAborted);
            _xray.UpdateStatus += new UpdateStatusEvent(OnXrayUpdateStatus);
            _xray.UpdateProgress += new UpdateProgressEvent(OnXrayUpdateProgress);
            _xray.CheckSerial += new CheckSerialEvent(OnXrayCheckSerial);

            _xray.LoadConfiguration();

            Cursor = Cursors.WaitCursor;
            // Returns the number of sensors found; zero or less is treated as none.
            int nDevices = _xray.OpenDevice();
            Cursor = Cursors.Default;

            log.WriteLog(string.Format("[INF] Main::Load - Total {0} sensor is {1}", _xray.CtrlName, nDevices));

            // With no sensor the form still stays open, and FormXray_Shown goes on to call
            // ScanDevice.
            if (nDevices <= 0)
            {
                log.WriteLog("[ERR] Main::Load - Sensor not found.");
                MessageBox.Show("Sensor not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (_sensorType != (int)ScanDevice.Cruxcan) // PlutoSX, PSO300
            {
                // CheckSerialNumber returns false both on an authentication failure and when the
                // CheckSerial handler has already closed the form; in either case the application
                // exits.
                if (CheckSerialNumber() == false)
                {
                    Close();
                    Application.Exit();
                }
            }

            // Sets the initial button states from the now open or failed device.
            this.UpdateUi();
        }

        /// <summary>
        /// Closes the device if it is open, clears its handle, then saves the scan mode and the
        /// current window state, maximized included, so the next Load restores them.
        /// </summary>
        private void FormXray_FormClosing(object sender, FormClosingEventArgs e)
        {
            Log log = Program.logging;
            log.WriteLog("[INF] Main::Closing - Prepare to close...");
            // Skipping CloseDevice when nothing was opened lets the form close after a failed
            // OpenDevice.
            if (_xray.IsOpen)
            {
                _xray.CloseDevice();
            }
            // The form's handle is about to go away, so the sensor object's copy is reset.
            _xray.Hwnd = IntPtr.Zero;
            log.WriteLog("[INF] Main::Closing - Finalize Success...");

            // Ini file에서 동적으로 읽기
            Ini ini = new Ini(_xray.ConfigFile);
            log.WriteLog("[INF] Main::Closing - Save scan mode.");
            ini.WriteInt("Common", "ScanMode", _scanMode);
            ini.WriteInt("Common", "WindowState", (int)this.WindowState);
        }

        /// <summary>
        /// Written for a worker thread: the argument arrives as object and must be a boxed bool, or
        /// the cast throws. A failed CloseDevice is reported in a message box, and the close
        /// request goes back to the UI thread through Invoke.
        /// </summary>
        private void CloseXrayThread(object closeOption)
        {
            bool bClose = (bool)closeOption;

            Log log = Program.logging;
            log.WriteLog("[INF] CloseXray - Wait...");
            try
            {
                _xray.CloseDevice();
                _xray.Hwnd = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            log.WriteLog("[INF] CloseXray - Close complete.");

            if (bClose)
            {
                this.Invoke(new EventHandler(NowClose));
            }
        }

        /// <summary>
        /// Has the EventHandler signature so CloseXrayThread can pass it to Invoke.
        /// </summary>
        private void NowClose(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The first scan starts only once the window is visible; it runs even when Load found no
        /// sensor.
        /// </summary>
        private void FormXray_Shown(object sender, EventArgs e)
        {
            Log log = Program.logging;
            log.WriteLog("[INF] Main::Shown - Scan Run.");
            _xray.ScanDevice();
            this.UpdateUi();
        }

        /// <summary>
        /// Draws a one-pixel black frame around the borderless form. The width and height are
        /// reduced by one so the right and bottom edges stay inside the client area: at 1004 pixels
        /// wide the frame spans x 0 to 1003.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;      // Get graphics object
            Rectangle rc = new Rectangle(this.ClientRectangle.Left,
                this.ClientRectangle.Top,
                this.ClientRectangle.Width - 1,
                this.ClientRectangle.Height - 1);
            using (Pen p = new Pen(Color.Black, 1))
            {
                g.DrawRectangle(p, rc);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Swaps the maximize and restore icons to match the new state. It also invalidates the
        /// form so OnPaint draws the frame at the new edges.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                this.btnMaximize.BackgroundImage = Properties.Resources.ICON_RES_BLACK_16;
            }
            else
            {
                this.btnMaximize.BackgroundImage = Properties.Resources.ICON_MAX_BLACK_16;
            }

            this.Invalidate(false);
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Releasing capture and posting WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a
        /// left press as a press on a caption, which starts a native window drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Win32api.ReleaseCapture();
                Win32api.PostMessage(this.Handle, Win32api.WM_NCLBUTTONDOWN, Win32api.HT_CAPTION, 0);
            }
            base.OnMouseDown(e);
        }

        protected void title_MouseDown(object sender, MouseEventArgs e)
        {
            // Forwards presses from the title controls so they drag the window the same way as
            // presses on the form.
            this.OnMouseDown(e);
        }

        /// <summary>
        /// A left double-click on the title area toggles maximize; btnMaximize_Click ignores its
        /// EventArgs, so passing null is harmless.
        /// </summary>
        protected void title_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                btnMaximize_Click(sender, null);
            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// The wheel always scrolls the thumbnail panel, wherever the pointer is. One notch of 120
        /// moves 40 pixels, so from Value 100 an up notch gives 60 and a down notch gives 140. The
        /// result is clamped to the scrollbar's Minimum and Maximum.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int pos = this.flpanelImages.VerticalScroll.Value - e.Delta / 3;
            if (pos < this.flpanelImages.VerticalScroll.Minimum)
            {
                pos = this.flpanelImages.VerticalScroll.Minimum;
            }
            if (pos > this.flpanelImages.VerticalScroll.Maximum)
            {
                pos = this.flpanelImages.VerticalScroll.Maximum;
            }
            this.flpanelImages.VerticalScroll.Value = pos;
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// The size change triggers OnSizeChanged, which swaps the icon; UpdateUi then refreshes
        /// the button states.
        /// </summary>
        private void btnMaximize_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
            else
            {
                WindowState = FormWindowState.Maximized;
            }

            this.UpdateUi();
        }

        /// <summary>
        /// Goes through the same confirmation and StopDevice path as the Exit button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.btnExit_Click(sender, e);
        }

        /// <summary>
        /// Every sensor type except Cruxcan needs the password dialog to return OK before setup
        /// opens; any other result returns without changes.
        /// </summary>
        private void btnDeviceSetup_Click(object sender, EventArgs e)
        {
            if (_sensorType != (int)ScanDevice.Cruxcan)
            {
                using (FormPassword password = new FormPassword())
                {
                    if (password.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            Log log = Program.logging;
            log.WriteLog(string.Format("[INF] Main::Setup - Open Device {0} Config: {1}",
                                        _xray.CtrlName, _xray.ConfigFile));

            // DLL인식이 늦기 때문에 셋업창 종료하면 바로 프로그램 종료하고 재실행 시킴
            if (_xray.CtrlName == "XraySuni")
            {
                // The Suni and Pluto modules, matched by their CtrlName strings, get a setup form
                // on their config file; OK there asks the user to restart and exits the
                // application. Other modules run their own SetupDevice.
                using (FormSetupSuni setup = new FormSetupSuni(_xray.ConfigFile))
                {
                    if (setup.ShowDialog() == DialogResult.OK)
                    {
                        string message = "Capture program shall be re-started to change set up.\nShut down capture program.";
                        message = Program.GetLanguageText("STRING_DEFINE", "IDS_MSG_SETUP_IS_MODIFIED", message, true);
                        MessageBox.Show(message, "LanveZa", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // StopDevice returning -1 keeps the form open; UpdateUi then runs as for a
                        // cancelled setup.
                        if (_xray.StopDevice() != -1)
                        {
                            Close();
                            Application.Exit();
                        }
                    }
                }
            }
            // PLUTO
            else if (_xray.CtrlName == "XrayPluto")
            {
                // Same flow as the Suni branch, using the Pluto setup form.
                using (FormSetupPluto setup = new FormSetupPluto(_xray.ConfigFile))
                {
                    if (setup.ShowDialog() == DialogResult.OK)
                    {
                        string message = "Capture program shall be re-started to change set up.\nShut down capture program.";
                        message = Program.GetLanguageText("STRING_DEFINE", "IDS_MSG_SETUP_IS_MODIFIED", message, true);
                        MessageBox.Show(message, "LanveZa", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (_xray.StopDevice() != -1)
                        {
                            Close();
                            Application.Exit();
                        }
                    }
                }
            }
            else
            {
                // Modules without a setup form of their own run their own setup.
                _xray.SetupDevice();
            }

            UpdateUi();
        }

        /// <summary>
        /// After confirmation, removes the first selected thumbnail, then selects the last
        /// remaining one or clears the main view when none remain.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            Log log = Program.logging;
            log.WriteLog("[INF] Main::Remove - Run");
            if (MessageBox.Show(Program.GetLanguageText("ERROR", "IDS_ERROR_DEL_CONFIRM", "Are you sure to delete?", true),
                                "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
            {
                return;
            }

            // Controls.Find matches Control.Name and searches only direct children, so it finds
            // thumbnails only when their Name is "CtrlThumb".
            Control[] controls = this.flpanelImages.Controls.Find("CtrlThumb", false);
            if (controls.Length == 0)
            {
                return;
            }

            // Only the first selected thumbnail is removed; the break after the reselection stops
            // the loop.
            foreach (Control ctlControl in controls)
            {
                CtrlThumb ctlThumb = (CtrlThumb)ctlControl;
                if (ctlThumb.Selected == true)
                {
                    log.WriteLog(string.Format("[INF] Main::Remove - Remove {0}:{1}", ctlThumb.ImageNo, ctlThumb.DispDateTime.ToString()));
                    this.flpanelImages.Controls.Remove(ctlControl);
                    // The removed thumbnail is disposed, because taking it out of the panel does
                    // not free it.
                    ctlControl.Dispose();

                    // 마지막 이미지 선택
                    Control[] remaining = this.flpanelImages.Controls.Find("CtrlThumb", false);
                    // With thumbnails 0, 1 and 2 and number 1 removed, the last one in panel
                    // order, number 2, becomes selected and is shown.
                    if (remaining.Length > 0)
                    {
                        ctlThumb = (CtrlThumb)remaining[remaining.Length - 1];
                        this.SelectedImage(ctlThumb.ImageNo, true);
                    }
                    else
                    {
                        // 컨트롤에도 반영
                        this.ctlImage.SetImage(null);
                    }

                    break;
                }
            }

            // With no image left, Save and Delete are disabled and Setup may become available
            // again.
            this.UpdateUi();
        }

        private void btnSelectDevice_Click(object sender, EventArgs e)
        {
            this.btnRotateRight_Click(sender, e);
        }

        /// <summary>
        /// Arms the sensor again; UpdateUi then applies the sensor's new IsOpen and IsReady flags
        /// to the Scan button.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            Log log = Program.logging;
            log.WriteLog("[INF] Main::Scan - Start");

            _xray.ScanDevice();

            this.UpdateUi();
        }

        /// <summary>
        /// Loads a file from disk and sends it through the same processing, auto-rotation and
        /// thumbnail steps as a captured image.
        /// </summary>
        private void btnTestLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Jpeg Image Files (*.cjp;*.jpg)|*.cjp;*.jpg" +
                "|TIF Files (*.tif)|*.tif|All Files (*.*)|*.*";
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CdxImage image = new CdxImage();
                if (image.Load(dlg.FileName, CdxImageFormat.JPG))
                {
                    Log log = Program.logging;
                    if (_xray != null)
                    {
                        // The module's default image processing is applied before any rotation,
                        // the same order as for a capture.
                        _xray.DefaultImageProc(image);

                        // 자동 회전 적용
                        if (_xray.IsAutoRotate)
                        {
                            // The image goes into the Ipl transform object, is rotated by
                            // _rotateIndex, and is copied back before that object is destroyed;
                            // these steps must stay in this order.
                            log.WriteLog("[INF] Main::btnTestLoad_Click - Apply auto rotate index: {0}", _rotateIndex);

                            // ImageTransform object import from CxImage
                            image.IplTransformFromCxImage();

                            // Launch Transform dll
                            switch (_rotateIndex)
                            {
                                case 1:     // right
                                    image.IplGeometryRotateRight();
                                    break;
                                case 2:     // back
                                    image.IplGeometryRotate180();
                                    break;
                                case 3:     // left
                                    image.IplGeometryRotateLeft();
                                    break;
                            }

                            // transform object export to CxImage object
                            image.IplTransformToCxImage();

                            // destroy object
                            image.IplDestroy();
                        }
                    }

                    // 촬영 이미지를 썸네일로 저장
                    CtrlThumb thumb = new CtrlThumb();
                    thumb.ProcImage = image;
                    // Takes a number from the same counter as captures, so loaded and captured
                    // thumbnails never share an ImageNo.
                    thumb.ImageNo = _imageIndex++;
                    thumb.DispDateTime = DateTime.Now;
                    thumb.DispText = thumb.DispDateTime.ToString();
                    thumb.TextVisible = true;
                    thumb.ThumbSelected += new CtrlThumb.ThumbSelectDelegate(SelectedImage);
                    // The thumbnail is a square that leaves room for margins and the vertical
                    // scrollbar: with the panel 265 wide, the side is 265 - 16 - 12 = 237.
                    int size = (this.flpanelImages.Size.Width - 8*2 - 12);
                    thumb.Size = new Size(size, size);
                    this.flpanelImages.Controls.Add(thumb);
                    // Scrolls the panel so the new thumbnail is visible.
                    this.flpanelImages.ScrollControlIntoView(thumb);

                    // 유일한 이미지일 경우 처리
                    this.SelectedImage(thumb.ImageNo, true);

                    // The loaded image is destroyed once the thumbnail has been built from it.
                    image.Destroy();
                }
            }
            this.UpdateUi();
        }

        /// <summary>
        /// With no thumbnails it returns at once and does not exit. Otherwise it writes TIF files,
        /// stops the device and exits unless StopDevice returns -1.
        /// </summary>
        private void btnSaveAndExit_Click(object sender, EventArgs e)
        {
            Log log = Program.logging;
            log.WriteLog("[INF] Main::SaveAndExit - Run");

            Control[] controls = this.flpanelImages.Controls.Find("CtrlThumb", false);
            if (controls.Length == 0)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            // Save image file
            string extension = ".tif";
            string fileBase = "";
            int nSavedImage = 0;
            if (_takeOneImage)
            {
                // Single-image mode writes only the first thumbnail in panel order, which is the
                // earliest still present, to _saveFile.
                CtrlThumb thumb = (CtrlThumb)controls[0];
                if (thumb.ProcImageExist)
                {
                    thumb.ProcImage.Save(_saveFile, CdxImageFormat.TIF);
                    log.WriteLog(string.Format("[INF] Main::SaveAndExit - Save one image: {0}", _saveFile));
                }
            }
            else
            {
                // 저장될 디렉토리가 없다면 생성합니다.
                if (!Directory.Exists(_saveDir))
                {
                    Directory.CreateDirectory(_saveDir);
                }

                // 각각의 이미지를 tif 포맷으로 저장합니다.
                foreach (Control ctlControl in controls)
                {
                    CtrlThumb thumb = (CtrlThumb)ctlControl;
                    if (thumb.ProcImageExist)
                    {
                        // Each file is named after its thumbnail's timestamp down to the
                        // millisecond: one stamped 14:05:07.042 gets a name ending in
                        // "_140507042.tif" inside _saveDir.
                        fileBase = Path.Combine(_saveDir, thumb.DispDateTime.ToString(@"yyyyMMdd_HHmmssfff"));
                        thumb.ProcImage.Save(fileBase + extension, CdxImageFormat.TIF);
                        log.WriteLog(string.Format("[INF] Main::SaveAndExit - Save Image: {0}", fileBase + extension));
                        nSavedImage++;
                    }
                }
            }

            log.WriteLog("[INF] Main::SaveAndExit - StopDevice start...");
            // The wait cursor is reset before the exit decision, so it is also cleared when
            // StopDevice returns -1 and the form stays open.
            int result = _xray.StopDevice();
            
            Cursor = Cursors.Default;
            if (result != -1)
            {
                this.Close();
                Application.Exit();
            }
        }

        /// <summary>
        /// Nothing is saved. After the user confirms, the device is stopped and the program exits
        /// unless StopDevice returns -1.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Program.GetLanguageText("STRING_DEFINE", "IDS_MSG_APP_EXIT", "Shut down program.\nAre you sure to exit?", true),
                    "Exit", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                Log log = Program.logging;
                log.WriteLog("[INF] Main::Exit - StopDevice start...");
                int result = _xray.StopDevice();            // block method
                if (result != -1)
                {
                    this.Close();
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Returns early when no source image is shown or no thumbnail is selected; otherwise
        /// repaints both the main view and the selected thumbnail.
        /// </summary>
        private void btnRotateLeft_Click(object sender, EventArgs e)
        {
            if (this.ctlImage.SourceImage == null)
            {
                return;
            }

            CtrlThumb thumb = this.GetSelectedThumb();
            if (thumb == null)
            {
                return;
            }

            // Control에 이미지 반영
            ctlImage.Invalidate();
            thumb.Invalidate();
        }

        /// <summary>
        /// Same guards and repaint as the rotate-left handler; the Select Device button also routes
        /// here.
        /// </summary>
        private void btnRotateRight_Click(object sender, EventArgs e)
        {
            if (this.ctlImage.SourceImage == null)
            {
                return;
            }

            CtrlThumb thumb = this.GetSelectedThumb();
            if (thumb == null)
            {
                return;
            }

            // Control에 이미지 반영
            ctlImage.Invalidate();
            thumb.Invalidate();
        }

        /// <summary>
        /// Same guards and repaint as the rotate-left handler.
        /// </summary>
        private void btnFlipHorz_Click(object sender, EventArgs e)
        {
            if (this.ctlImage.SourceImage == null)
            {
                return;
            }

            CtrlThumb thumb = this.GetSelectedThumb();
            if (thumb == null)
            {
                return;
            }

            // Control에 이미지 반영
            ctlImage.Invalidate();
            thumb.Invalidate();
        }

        /// <summary>
        /// Same guards and repaint as the rotate-left handler.
        /// </summary>
        private void btnFlipVert_Click(object sender, EventArgs e)
        {
            if (this.ctlImage.SourceImage == null)
            {
                return;
            }

            CtrlThumb thumb = this.GetSelectedThumb();
            if (thumb == null)
            {
                return;
            }

            // Control에 이미지 반영
            ctlImage.Invalidate();
            thumb.Invalidate();
        }

        /// <summary>
        /// Shows the sensor's serial number, then authenticates the device. It returns false when
        /// the form has been disposed during authentication or the result is AuthResult.Failure;
        /// any other status counts as success.
        /// </summary>
        public bool CheckSerialNumber()
        {
            Log log = Program.logging;

            // Serial 번호 확인(별도 시간이 필요하기에 'Ready to aquire'로 메시지 변경됨)
            string serialNo = _xray.GetSerialNumber();
            if (!string.IsNullOrEmpty(serialNo))
            {
                lblDetectorSN.Text = string.Format("S/N: {0}", serialNo);
            }
            else
            {
                lblDetectorSN.Text = "";
            }

            int status = _xray.AuthDevice();
            // A refusal the sensor reported through CheckSerial has already shown its message and
            // closed the form; a second message box would take the quit that ends the program.
            if (this.IsDisposed)
            {
                return false;
            }
            // On failure only the message is shown here; Load does the closing and exiting when
            // this returns false.
            if (status == (int)AuthResult.Failure)
            {
                log.WriteLog("[ERR] Main::Load - Sensor authentication failed: #{0}", serialNo);
                string message = "The privilege to use CDX software does not exist because LanvoNix Co., Ltd. is not goods to sell.\n\nIf use CDX program continuously to the unlawfulness,\nall image which makes in CDX will be eliminated.";
                message = Program.GetLanguageText("ERROR", "IDS_ERROR_SN_LANVONIX", message, true);
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subscribed to every thumbnail's ThumbSelected and also called directly. It marks as
        /// selected each thumbnail whose ImageNo matches and clears the rest; a number that matches
        /// none deselects all and leaves the main view showing its previous image.
        /// </summary>
        public void SelectedImage(int imageNo, bool selected)
        {
            Control[] controls = this.flpanelImages.Controls.Find("CtrlThumb", false);
            if (controls.Length == 0)
            {
                return;
            }

            // 클릭한 이미지 번호로 표시
            foreach (CtrlThumb ctlThumb in controls)
            {
                ctlThumb.Selected = imageNo == ctlThumb.ImageNo;
                if (ctlThumb.Selected)
                {
                    // The main view shows the thumbnail's DispImage.
                    ctlImage.SetImage(ctlThumb.DispImage);
                }
            }
        }

        /// <summary>
        /// Returns the first selected thumbnail in panel order, or null when the panel is empty or
        /// nothing is selected.
        /// </summary>
        public CtrlThumb GetSelectedThumb()
        {
            Control[] controls = this.flpanelImages.Controls.Find("CtrlThumb", false);
            if (controls.Length == 0)
            {
                return null;
            }

            // 선택된 이미지 가져오기
            foreach (CtrlThumb ctlThumb in controls)
            {
                if (ctlThumb.Selected)
                {
                    return ctlThumb;
                }
            }

            return null;
        }

        /// <summary>
        /// Save and Delete are enabled only while the main view holds an image. Setup is enabled
        /// only when no image is shown and the sensor allows setup. Scan is enabled while the
        /// device is open and IsReady is false. Exit is always enabled.
        /// </summary>
        public void UpdateUi()
        {
            bool imgExist = ctlImage.ImageExist;
            btnSaveAndExit.Enabled = imgExist;
            btnRemove.Enabled = imgExist;
            btnDeviceSetup.Enabled = !imgExist && _xray.IsSetupAvailable;
            btnScan.Enabled = _xray.IsOpen && !_xray.IsReady;
            btnExit.Enabled = true;
        }

        /// <summary>
        /// The sensor object sees every message first. The four CDXWM codes are then turned into
        /// status texts, and the message always continues to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_xray != null)
            {
                _xray.HandleWindowMessage(ref m);
            }

            string statusText = "";
            switch (m.Msg)
            {
                //---------------------------------------------------------
                // CDR_PREPARING_RADIATION
                // "Prepare to take image, please wait..."
                //---------------------------------------------------------
                case XrayBase.CDXWM_XRAY_PREPARE_DEVICE:
                    statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_6",
                                                                   "Preparing to take image, please wait...", false);
                    // Preparing and detecting blink and set bWait, which shows a wait cursor and
                    // disables the whole form until a later status with bWait false, such as the
                    // ready message.
                    this.OnXrayUpdateStatus(statusText, Color.Black, true, true);
                    break;
                //---------------------------------------------------------
                // CDR_STARTUP_OK
                // "Ready to acquire, please take image now"
                //---------------------------------------------------------
                case XrayBase.CDXWM_XRAY_READY_DEVICE:
                    statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_7",
                                                "Ready to acquire, please take image now", false);
                    // The ready message is steady blue text; because bWait defaults to false, it
                    // re-enables the form.
                    this.OnXrayUpdateStatus(statusText, Color.Blue);
                    break;
                //---------------------------------------------------------
                // CDR_PREPARE_IMAGE_READ
                // "Detected image, reading sensor..."
                //---------------------------------------------------------
                case XrayBase.CDXWM_XRAY_DETECT_IMAGE:
                    statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_10",
                                                "Detected image, reading sensor...", false);
                    this.OnXrayUpdateStatus(statusText, Color.Black, true, true);
                    break;
                //---------------------------------------------------------
                // CDR_RADIATION_FATAL_ERROR
                // "Unknown error."
                //---------------------------------------------------------
                case XrayBase.CDXWM_XRAY_DEVICE_ERROR:
                    statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_UNKNOWN",
                                                                    "Unknown error.", false);
                    // Errors blink in red without bWait, so the form stays usable.
                    this.OnXrayUpdateStatus(statusText, Color.Red, true);
                    break;
                default:
                    break;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Ignores failed scans and scans that produced no image, leaving the UI unchanged. A
        /// successful scan is copied, rotated if auto-rotate is on, added as a selected thumbnail,
        /// and then followed by a rearm, a save-and-exit, or nothing, depending on the mode.
        /// </summary>
        public void OnXrayScanComplete(bool bSuccess)
        {
            // 2012.0221 메시지창 오류 방지, 강제로 표시
            if (this.InvokeRequired)
            {
                // Invoke blocks the sensor's thread until the handler has run on the UI thread.
                this.Invoke(new ScanCompleteEvent(OnXrayScanComplete), new object[] { bSuccess });
                return;
            }

            Log log = Program.logging;

            // 원본이미지를 컬러로 변경합니다.(다음 이미지 읽기를 위함. 컬러 이미지는 배열 할당에서 끊김)
            // N-30 DLL에서는 이 방식 대신 컬러 데이터가 아니면 동적 할당이 가능
            if (bSuccess == true && _xray.ExistScanImage)
            {
                // 스캔한 이미지를 복사(_xray.ScanImage는 스캔시에 매번 새로고침됨)
                CdxImage image = _xray.ScanImage;
                CdxImage img = new CdxImage();
                // The copy is taken before ClearAll, so the thumbnail keeps its image after the
                // sensor's buffer is cleared.
                img.Copy(ref image);

                // 자동 회전 적용
                if (_xray.IsAutoRotate)
                {
                    log.WriteLog("[INF] Main::OnXrayScanComplete - Apply auto rotate index: {0}", _rotateIndex);

                    // ImageTransform object import from CxImage
                    img.IplTransformFromCxImage();

                    // Launch Transform dll
                    switch (_rotateIndex)
                    {
                        case 1:     // right
                            img.IplGeometryRotateRight();
                            break;
                        case 2:     // back
                            img.IplGeometryRotate180();
                            break;
                        case 3:     // left
                            img.IplGeometryRotateLeft();
                            break;
                    }

                    // transform object export to CxImage object
                    img.IplTransformToCxImage();

                    // destroy object
                    img.IplDestroy();
                }

                // 촬영 이미지를 썸네일로 저장
                CtrlThumb thumb = new CtrlThumb();
                thumb.ProcImage = img;
                // Uses the shared counter, so this thumbnail's number differs from every earlier
                // one.
                thumb.ImageNo = _imageIndex++;
                thumb.DispDateTime = DateTime.Now;
                thumb.DispText = thumb.DispDateTime.ToString();
                thumb.TextVisible = true;
                thumb.ThumbSelected += new CtrlThumb.ThumbSelectDelegate(SelectedImage);
                int size = (this.flpanelImages.Size.Width - 8 * 2 - 12);    // flpImages에 세로 스크롤이 충분히 크지 않다면, 세로에 가로 스크롤 발생함.
                thumb.Size = new Size(size, size);
                this.flpanelImages.Controls.Add(thumb);
                this.flpanelImages.ScrollControlIntoView(thumb);

                // 유일한 이미지일 경우 처리
                this.SelectedImage(thumb.ImageNo, true);
                log.WriteLog(string.Format("[INF] Event::XrayScanComplete - Add {0}:{1}", thumb.ImageNo, thumb.DispDateTime.ToString()));

                // Clear image object
                img.Destroy();              // Capture된 이미지는 Capture 시점에서 CheckBoundingBox에서 삭제하기 전에 복사본을 가진다.
                // The sensor's scan data is cleared only after the thumbnail holds its own copy.
                _xray.ClearAll();

                // 신규로 스캔한 이미지가 추가된 다음에는 여유시간을 둠(0.3 ~ 0.5초)
                Thread.Sleep(500);

                // Single-file mode always saves and exits after the first capture, whatever the
                // scan mode. Otherwise Continuous rearms the sensor and AutoClose saves
                // everything so far. In any other mode the station waits for the user.
                if (_takeOneImage)
                {
                    this.btnSaveAndExit_Click(null, null);
                }
                else if (_scanMode == (int)ScanMode.Continuous)
                {
                    _xray.ScanDevice();
                }
                else if (_scanMode == (int)ScanMode.AutoClose)
                {
                    this.btnSaveAndExit_Click(null, null);
                }

                // Refreshes the buttons after the new image is shown and any rearm has happened.
                this.UpdateUi();
            }
        }

        /// <summary>
        /// Called with false when an abort starts: a blinking notice appears and the whole form is
        /// disabled. Called with true when the abort has finished: the notice closes and the
        /// application exits.
        /// </summary>
        public void OnXrayScanAborted(bool bAborted)
        {
            // 2012.0221 메시지창 오류 방지, 강제로 표시
            if (this.InvokeRequired)
            {
                this.Invoke(new ScanAbortedEvent(OnXrayScanAborted), new object[] { bAborted });
                return;
            }

            Log log = Program.logging;
            if (bAborted == false)
            {
                log.WriteLog("[INF] Event:XrayScanAborted - Aborting capture...");
                // 2012.0220 프로그램 강제 종료 방지, 메시지창 끄기
                _msg.CloseMessage();
                _msg.MessageText = "Aborting capture... please wait...\n\nDo not disconnect the device.";
                _msg.MessageTextColor = Color.Red;
                _msg.BlinkingMode = true;
                _msg.ShowMessage();
                this.Enabled = false;
            }
            else
            {
                // 2012.0220 프로그램 강제 종료 방지, 메시지창 끄기
                _msg.CloseMessage();
                Close();
                Application.Exit();
            }
        }

        /// <summary>
        /// Sets the status text, colour and blinking, and uses bWait both for the cursor and to
        /// disable the form. Because Enabled is set directly, any call with bWait false re-enables
        /// the form, even after an abort disabled it.
        /// </summary>
        public void OnXrayUpdateStatus(string statusText, Color textColor, bool blinking = false, bool bWait = false)
        {
            // Marshals to the UI thread only once a handle exists; otherwise it writes to the
            // controls directly on the calling thread.
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                this.Invoke(new UpdateStatusEvent(OnXrayUpdateStatus),
                    new object[] { statusText, textColor, blinking, bWait });
                return;
            }

            ctlStatus.StatusText = statusText;
            ctlStatus.StatusTextColor = textColor;
            ctlStatus.BlinkingMode = blinking;
            this.Cursor = bWait ? Cursors.WaitCursor : Cursors.Default;
            this.Enabled = !bWait;
            UpdateUi();
        }

        public void OnXrayUpdateProgress(int curValue, int maxValue)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateProgressEvent(OnXrayUpdateProgress),
                    new object[] { curValue, maxValue });
            }
        }

        /// <summary>
        /// Shows the reported serial number and, when isValid is false, shows the authorization
        /// error, closes the form and exits. CheckSerialNumber tests IsDisposed after AuthDevice
        /// because of this.
        /// </summary>
        public void OnXrayCheckSerial(string serialNo, bool isValid)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CheckSerialEvent(OnXrayCheckSerial),
                    new object[] { serialNo, isValid });
                return;
            }

            Log log = Program.logging;

            // An empty or null serial number clears the label instead of showing "S/N:" with
            // nothing after it.
            if (!string.IsNullOrEmpty(serialNo))
            {
                lblDetectorSN.Text = string.Format("S/N: {0}", serialNo);
            }
            else
            {
                lblDetectorSN.Text = "";
            }

            if (isValid == false)
            {
                log.WriteLog("[ERR] Main::Load - Sensor authentication failed: #{0}", serialNo);
                string message = "The privilege to use CDX software does not exist because LanvoNix Co., Ltd. is not goods to sell.\n\nIf use CDX program continuously to the unlawfulness,\nall image which makes in CDX will be eliminated.";
                message = Program.GetLanguageText("ERROR", "IDS_ERROR_SN_LANVONIX", message, true);
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                Application.Exit();
            }
        }
    }
}
