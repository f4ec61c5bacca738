/*
 * Adapts an X-ray sensor driven through CDRXrayLib.AcquireCtrlClass to the XrayBase detector
 * contract. OpenDevice probes for USB IDs and initializes the control with automatic 12-bit
 * acquisition; the device counts as open when the control reports a sensor ID. Acquisition is
 * polled: ScanDevice starts a static Windows Forms timer whose ticks call GetImageStatus. That
 * method turns each status into a message and, when an image is available, calls AcquireImage to
 * fetch, invert, scale and orient it into _cdximage before ScanComplete is raised. AuthDevice
 * accepts the sensor only if its ID appears in a decrypted file in the parent of the application
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using CDRXrayLib;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using GalriTra;
using GalriTra.Common;

namespace LanveZa
{
    class XraySchick : XrayBase
    {
        /// <summary>
        /// Created anew by each OpenDevice. CloseDevice uninitializes it but keeps the reference,
        /// so methods that test it for null still treat it as present.
        /// </summary>
        private CDRXrayLib.AcquireCtrlClass _acqCtrlClass;

        public override event ScanCompleteEvent ScanComplete;
        public override event ScanAbortedEvent ScanAborted;
        public override event UpdateStatusEvent UpdateStatus;
        public override event UpdateProgressEvent UpdateProgress;
        public override event CheckSerialEvent CheckSerial;

        /// <summary>
        /// Whether any of the three probed USB IDs was found at the last OpenDevice; it is logged,
        /// and _isOpen does not depend on it.
        /// </summary>
        private bool _usbModuleFound;

        /// <summary>
        /// Last status code logged by GetImageStatus; -1 marks that nothing has been logged since
        /// OpenDevice.
        /// </summary>
        private int _cdrStatus = -1;

        public override string CtrlName
        {
            get { return "XraySchick"; }
        }
        public override string DetectorName
        {
            get { return "Schick"; }
        }

        /// <summary>
        /// Auto-rotate is on, and _defRotate 3 makes DefaultImageProc turn each image left. Each
        /// instance adds its tick handler to the static _timer.
        /// </summary>
        public XraySchick()
        {
            _isAutoRotate = true;
            _isVerticalSensor = false;
            _defRotate = 3;
            _defFlipHorz = false;
            _defFlipVert = false;
            _timer.Tick += OnTimerEvent;
        }
        ~XraySchick()
        {
            if (_timer != null)
            {
                if (_timer.Enabled)
                {
                    _timer.Stop();
                }
                _timer.Dispose();
            }
        }
        
        public override void LoadConfiguration()
        {
            ;
        }

        public override void SaveConfiguration()
        {
            ;
        }

        /// <summary>
        /// Does not close an earlier control first. The USB probe result and Initialize's result
        /// are only logged; IsOpen depends only on the control returning a non-empty SensorID.
        /// </summary>
        public override int OpenDevice()
        {
            Control parentCtrl = Control.FromHandle(this.Hwnd);
            if (null == parentCtrl)
            {
                return Define.ERROR_FAILURE;
            }

            ClearAll();

            Log log = Program.logging;

            bool foundV3 = (XrayBase.SearchPnpDevice("04CE", "FFF4"));	// schick v3
            bool foundV5 = (XrayBase.SearchPnpDevice("0FBC", "0001"));	// schick v5
            bool foundV55 = (XrayBase.SearchPnpDevice("0FBC", "0004"));	// schick v5.5
            _usbModuleFound = (foundV3 | foundV5 | foundV55);
            log.WriteLog("[INF] Schick::OpenDevice - Find usb module: {0}", _usbModuleFound.ToString());

            Cursor curPrevious = parentCtrl.Cursor;
            parentCtrl.Cursor = Cursors.WaitCursor;

            _cdrStatus = -1;

            _acqCtrlClass = new CDRXrayLib.AcquireCtrlClass();
            if (null == _acqCtrlClass)
            {
                log.WriteLog("[ERR] Schick::OpenDevice - Failed to create device control.");
                return Define.ERROR_FAILURE;
            }

            bool bRet = _acqCtrlClass.Initialize();
            log.WriteLog("[INF] Schick::OpenDevice - Open result: {0}", bRet.ToString());

            // Auto-acquire and 12-bit acquisition are set after Initialize whatever it returned.
            // GetImageStatus sets AutoAcquire again when firmware must be loaded.
            _acqCtrlClass.AutoAcquire = true;
            _acqCtrlClass.TwelveBitAcquisition = true;

            _isOpen = !String.IsNullOrEmpty(_acqCtrlClass.SensorID);

            parentCtrl.Cursor = curPrevious;

            return (!_isOpen) ? Define.ERROR_FAILURE : Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Calls Uninitialize on the control from OpenDevice and clears _isOpen even when that call
        /// fails. It does not touch the polling timer; StopDevice stops it. The result mirrors
        /// Uninitialize.
        /// </summary>
        public override int CloseDevice()
        {
            Control parentCtrl = Control.FromHandle(this.Hwnd);
            if (null == parentCtrl)
            {
                return Define.ERROR_FAILURE;
            }

            Log log = Program.logging;

            Cursor curPrevious = parentCtrl.Cursor;
            parentCtrl.Cursor = Cursors.WaitCursor;

            bool bRet = _acqCtrlClass.Uninitialize();

            log.WriteLog("[INF] Schick::CloseDevice - Close result: {0}", bRet.ToString());

            _isOpen = false;
            parentCtrl.Cursor = curPrevious;

            return (!bRet) ? Define.ERROR_FAILURE : Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// The close result is ignored; only reopening, which creates a new control, decides the
        /// outcome.
        /// </summary>
        public override int ResetDevice()
        {
            CloseDevice();
            return OpenDevice();
        }

        /// <summary>
        /// Succeeds only when the device is open, a sensor ID exists, the registration file exists,
        /// decryption succeeds and the decrypted text matches the ID. CheckSerial is raised only
        /// once the file is found, and it carries the match result.
        /// </summary>
        public override int AuthDevice()
        {
            Log log = Program.logging;
            if (IsOpen == false)
            {
                log.WriteLog("[ERR] Schick::AuthDevice - Device is not opened.");
                return Define.ERROR_FAILURE;
            }

            string sn = _acqCtrlClass.SensorID;
            if (String.IsNullOrEmpty(sn))
            {
                log.WriteLog("[ERR] Schick::AuthDevice - Sensor ID is empty.");
                return Define.ERROR_FAILURE;
            }

            // The file is looked up in the parent of the application's startup folder, not in the
            // startup folder itself.
            string snPath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath), "BioSSL.dll");
            if (!File.Exists(snPath))
            {
                log.WriteLog("[ERR] Schick::AuthDevice - Serial number file is not found.");
                return Define.ERROR_FAILURE;
            }

            // The bytes are copied to unmanaged memory because the decrypt routine takes a pointer
            // and length, and returns its output through pOutBuff and decryptLen.
            byte[] fileBytes = File.ReadAllBytes(snPath);

            IntPtr pInBuffer = Marshal.AllocHGlobal(fileBytes.Length);
            Marshal.Copy(fileBytes, 0, pInBuffer, fileBytes.Length);

            IntPtr pOutBuff = IntPtr.Zero;
            uint decryptLen = 0;

            byte[] decryptBytes = null;
            // A non-zero return means decryption succeeded, and the output is copied to managed
            // bytes before Crypt32FreeData releases it. On failure decryptBytes stays null, so the
            // match below is false.
            if (0 != CryptSdk.CryptDll.Crypt32DecryptData(pInBuffer, (uint)fileBytes.Length, ref pOutBuff, ref decryptLen))
            {
                decryptBytes = new byte[decryptLen];
                Marshal.Copy(pOutBuff, decryptBytes, 0, (int)decryptLen);

                CryptSdk.CryptDll.Crypt32FreeData(out pOutBuff);
            }

            Marshal.FreeHGlobal(pInBuffer);

            // The sensor ID is used as the regular-expression pattern, so it matches anywhere in
            // the decrypted text, ignoring case. For example, text containing ab12cd matches an ID
            // of AB12CD.
            bool bMatch = decryptBytes != null && Regex.IsMatch(Encoding.Default.GetString(decryptBytes), _acqCtrlClass.SensorID, RegexOptions.IgnoreCase);
            if (bMatch)
            {
                log.WriteLog("[INF] Schick::AuthDevice - Authentication successful.");
            }
            else
            {
                log.WriteLog("[ERR] Schick::AuthDevice - Registered serial number is not found.");
            }

            if (CheckSerial != null)
            {
                CheckSerial(sn, bMatch);
            }

            return (!bMatch) ? Define.ERROR_FAILURE : Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Starts polling every 500 ms even when no control exists; _isReady and the result then
        /// reflect only whether the control was created.
        /// </summary>
        public override int ScanDevice()
        {
            Program.logging.WriteLog("[INF] Schick::ScanDevice - Scan start.");
            RunStatusMonitor();

            _isReady = (null != _acqCtrlClass);

            if (null == _acqCtrlClass)
            {
                return Define.ERROR_FAILURE;
            }
            else
            {
                return Define.ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// Stops the poll and clears _isReady; it fails only when no control was ever created.
        /// </summary>
        public override int StopDevice()
        {
            Program.logging.WriteLog("[INF] Schick::StopDevice - Scan stop.");
            StopStatusMonitor();
            _isReady = false;
            if (null == _acqCtrlClass)
            {
                return Define.ERROR_FAILURE;
            }
            return Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Shows the control's properties dialog; the dialog's outcome is not checked.
        /// </summary>
        public override int SetupDevice()
        {
            if (null != _acqCtrlClass)
            {
                _acqCtrlClass.ShowPropertiesDialog();
            }

            return (null != _acqCtrlClass) ? Define.ERROR_SUCCESS : Define.ERROR_FAILURE;
        }

        /// <summary>
        /// For 16-bit images it first stretches values between 1 and nbpp - 2. It then mirrors,
        /// rotates and converts to 8-bit gray inside the Ipl transform, in the same order of steps
        /// each time.
        /// </summary>
        public override bool DefaultImageProc(CdxImage image)
        {
            if (false == image.IsValid())
            {
                return false;
            }

            image.IplTransformFromCxImage();
            // nbpp is 2 raised to IplGetBpp: if that returns 12, nbpp is 4096 and the stretch
            // upper bound is 4094. The condition reads GetBpp, not IplGetBpp.
            int nbpp = 1 << image.IplGetBpp();
            if (image.GetBpp() == 16)
            {
                image.IplAdjustStretch(1, nbpp - 2, true);
            }
            if (_defFlipHorz)
            {
                image.IplGeometryMirror(CdxMirrorType.Horizontal);
            }
            if (_defFlipVert)
            {
                image.IplGeometryMirror(CdxMirrorType.Vertical);
            }
            switch (_defRotate)
            {
                case 1:
                    image.IplGeometryRotateRight();
                    break;
                case 2:
                    image.IplGeometryRotate180();
                    break;
                case 3:
                    image.IplGeometryRotateLeft();
                    break;
            }
            image.IplConvertTo8bitGray();
            image.IplTransformToCxImage();
            image.IplDestroy();

            return true;
        }

        public override void HandleWindowMessage(ref Message m)
        {

        }

        public override String GetSerialNumber()
        {
            if (null != _acqCtrlClass)
            {
                Program.logging.WriteLog("[INF] Schick::GetSerialNumber - S/N: {0}", _acqCtrlClass.SensorID);
                return _acqCtrlClass.SensorID;
            }

            return String.Empty;
        }

        /// <summary>
        /// Runs on the UI thread, since _timer is a Windows Forms timer; each tick polls once.
        /// </summary>
        private void OnTimerEvent(object sender, EventArgs e)
        {
            GetImageStatus();
        }

        /// <summary>
        /// Restarts the shared timer with the given interval, 500 ms by default, and returns
        /// whether it is running.
        /// </summary>
        public bool RunStatusMonitor(int interval = 500)
        {
            if (_timer.Enabled)
            {
                _timer.Stop();
            }

            _timer.Interval = interval;
            _timer.Start();

            Program.logging.WriteLog("[INF] Schick::RunStatusMonitor - Monitor start.");
            return _timer.Enabled;
        }

        /// <summary>
        /// Calling this while the timer is stopped only writes the log line.
        /// </summary>
        public void StopStatusMonitor()
        {
            if (_timer.Enabled)
            {
                _timer.Stop();
            }

            Program.logging.WriteLog("[INF] Schick::RunStatusMonitor - Monitor stop.");
        }

        /// <summary>
        /// Fetches the waiting image into a new unassigned image and converts it to a CdxImage. It
        /// then inverts it, sets its resolution and gray palette, applies DefaultImageProc and
        /// copies it into _cdximage. ScanComplete reports whether a valid image resulted. An
        /// exception instead logs failure, shows the message and raises no ScanComplete. Without a
        /// control or a parent window the method does nothing.
        /// </summary>
        protected void AcquireImage()
        {
            if (null != _acqCtrlClass)
            {
                Control parentCtrl = Control.FromHandle(this.Hwnd);
                if (null == parentCtrl)
                {
                    return;
                }

                Cursor curPrevious = parentCtrl.Cursor;
                parentCtrl.Cursor = Cursors.WaitCursor;

                Log log = Program.logging;
                log.WriteLog("[INF] Schick::AcquireImage - Acquire image start.");

                try
                {
                    CDRDATALib.ICDRDataFactory dataFactory = new CDRDATALib.CDRDataFactoryClass() as CDRDATALib.ICDRDataFactory;
                    CDRDATALib.ICDRImage cdrImage = dataFactory.CreateUnassignedImage();

                    CDRDATALib.CDRViewSetItem itemView = new CDRDATALib.CDRViewSetItemClass();

                    _acqCtrlClass.AcquireImage(cdrImage, itemView);

                    // MicronsPerPixel times 0.001 gives millimetres per pixel; this value is only
                    // logged.
                    float pixelSize = (float)(cdrImage.MicronsPerPixel * 0.001);
                    log.WriteLog("[INF] Schick::AcquireImage - Image Info. width: {0}, height:{1}, pixel size: {2:F6}",
                        cdrImage.Width, cdrImage.Height, pixelSize);

                    // Pixels per inch, rounded by adding 0.5 before flooring. At 20 microns per
                    // pixel: 25.4 / 0.02 = 1270, plus 0.5, floors to 1270. At 19 microns: about
                    // 1336.84, plus 0.5, floors to 1337.
                    double xdpi = 25.4f / (cdrImage.MicronsPerPixel * 0.001) + 0.5;
                    int dpi25_4mm = (int)Math.Floor(xdpi);

                    CdxImage capImg = new CdxImage();
                    // Inversion, resolution and palette are applied only when the bitmap handle
                    // converts; the IsValid check below decides the rest.
                    if (capImg.CreateFromHbitmap((IntPtr)cdrImage.Picture.Handle))
                    {
                        capImg.IplTransformFromCxImage();
                        capImg.IplAdjustInvert();
                        capImg.IplTransformToCxImage();
                        capImg.IplDestroy();

                        capImg.SetXDpi(dpi25_4mm);
                        capImg.SetYDpi(dpi25_4mm);
                        capImg.SetGrayPalette();
                    }

                    if (capImg.IsValid())
                    {
                        DefaultImageProc(capImg);

                        _cdximage.Copy(ref capImg);
                    }
                    else
                    {
                        log.WriteLog("[ERR] Schick::AcqurieImage - Failed to acqure image.");
                    }

                    log.WriteLog("[INF] Schick::AcquireImage - Acquire image result: {0}", capImg.IsValid().ToString());

                    if (ScanComplete != null)
                    {
                        ScanComplete(capImg.IsValid());
                    }
                }
                catch (Exception ex)
                {
                    log.WriteLog("[ERR] Schick::AcquireImage - Acquire image result: False");
                    // The poll is held while the box is open, so its ticks cannot start another
                    // acquisition and another box; it runs on once the box is closed.
                    bool polling = _timer.Enabled;
                    _timer.Stop();
                    MessageBox.Show(ex.Message);
                    _timer.Enabled = polling;
                }
                
                parentCtrl.Cursor = curPrevious;
            }
        }

        /// <summary>
        /// Polled on each timer tick; turns the control's image status into a localized message,
        /// colour and flags for UpdateStatus. Sensor errors are red, waiting for exposure is blue
        /// and other states are black. bProgress marks busy states, and bSampleStatus is false only
        /// while waiting. Unhandled codes send an empty black message.
        /// </summary>
        protected void GetImageStatus()
        {
            if (null == _acqCtrlClass)
            {
                return;
            }

            int stat = _acqCtrlClass.GetImageStatus();

            String warning = "";
            Color color = Color.Black;
            bool bSampleStatus = true;
            bool bProgress = false;
            switch (stat)
            {
                case Define.cdrErr_Error_AutoTake_Not_Supported:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_0", "AutoTake not supported.", false);
                    color = Color.Red;
                    break;
                case Define.cdrErr_Error_No_Sensor:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_1", "No sensor connected.", false);
                    color = Color.Red;
                    break;
                case Define.cdrErr_Error_Firmware_Required:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_2", "Firmware needs to be loaded.", false);
                    // A firmware-needed status is answered by switching auto-acquire on again; its
                    // message stays black.
                    _acqCtrlClass.AutoAcquire = true;
                    break;
                case Define.cdrErr_Error_Wrong_Sensor:
                case Define.cdrErr_Error_Sensor_Comm_Failure:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_4", "Error - wrong sensor or firmware.", false);
                    color = Color.Red;
                    break;
                case Define.cdrErr_Image_Available:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_5", "Image is available.", false);
                    // AcquireImage runs synchronously inside this tick, so ScanComplete is raised
                    // before this status reaches UpdateStatus.
                    AcquireImage();
                    break;
                case Define.cdrErr_Sensor_Init_Busy:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_6", "Preparing to take image, please wait...", false);
                    bProgress = true;
                    break;
                case Define.cdrErr_Waiting_For_Image:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_7", "Ready to acquire, please take image now", false);
                    color = Color.Blue;
                    bSampleStatus = false;
                    break;
                case Define.cdrErr_Reading_Sensor_Busy:
                    warning = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_10", "Detected image, reading sensor...", false);
                    bProgress = true;
                    break;
            }

            // Every code, handled or not, updates _cdrStatus and is logged once when it changes,
            // possibly with an empty message. Repeats are not logged but still reach UpdateStatus.
            if (stat != _cdrStatus)
            {
                Program.logging.WriteLog("[INF] Schick::GetImageStatus - Status: {0}", warning);
                _cdrStatus = stat;
            }

            if (UpdateStatus != null)
            {
                UpdateStatus(warning, color, bSampleStatus, bProgress);
            }
        }

        /// <summary>
        /// Rewrites the settings XML under CommonApplicationData so that every setting element
        /// named System_Path points to a subfolder of the startup folder's parent. A missing file
        /// makes Load throw, and nothing here catches it. With no matching element, the file is
        /// saved back with no values changed.
        /// </summary>
        private void ChangeSchickSetting()
        {
            string settingPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            settingPath += @"\Schick Technologies\CDR\CDRSettings.xml";

            string schickPath = Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath);

            XmlDocument document = new XmlDocument();
            // With XmlResolver null, no external DTDs or entities are fetched while loading.
            document.XmlResolver = null;
            document.Load(settingPath);

            XmlNodeList nodeList = document.SelectNodes("//setting[@name=\"System_Path\"]");
            for (int nCount = 0; nCount < nodeList.Count; nCount++)
            {
                nodeList[nCount].Attributes["value"].Value = Path.Combine(schickPath, @"Schick");
            }

            document.Save(settingPath);
        }

        /// <summary>
        /// Silently registers three COM libraries from the given folder, one regsvr32 run each, in
        /// the order written. A null or empty path does nothing.
        /// </summary>
        protected void RegisterControl(string controlPath)
        {
            if (String.IsNullOrEmpty(controlPath))
            {
                return;
            }

            string regPath = System.Environment.SystemDirectory + @"\regsvr32.exe";

            string ctrlpath = Win32api.GetShortPath(controlPath);
            {
                string arg = "/s \"" + ctrlpath + @"\CDRXray.dll" + "\"";
                Util.RunExec(regPath, arg, ProcessWindowStyle.Hidden, true);
            }

            {
                string arg = "/s \"" + ctrlpath + @"\CDRData.dll" + "\"";
                Util.RunExec(regPath, arg, ProcessWindowStyle.Hidden, true);
            }

            {
                string arg = "/s \"" + ctrlpath + @"\ZoomControl.dll" + "\"";
                Util.RunExec(regPath, arg, ProcessWindowStyle.Hidden, true);
            }
        }

        /// <summary>
        /// One static Windows Forms timer, created when the type is first used and shared by all
        /// instances. RunStatusMonitor and StopStatusMonitor control it, and the finalizer stops
        /// and disposes it.
        /// </summary>
        static Timer _timer = new Timer();
    }
}
