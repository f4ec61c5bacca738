/*
 * Drives a plate scanner through a hidden ActiveX control hosted on the form behind Hwnd, and
 * adapts it to the XrayBase detector contract. OpenDevice creates and opens the control, wires its
 * end-of-image and status events, and points its image store at a BMP in a shared work folder.
 * CloseDevice closes and disposes the control. A scan is started from OnStatusEvent when the
 * plate-inserted status arrives, not from ScanDevice. OnEndOfImage then loads the stored BMP,
 * applies the default geometry and copies the result into _cdximage before raising ScanComplete.
 * AuthDevice and StopDevice return failure unless IsOpen is true.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using AxDSDLib;
using GalriTra;
using GalriTra.Common;
using Microsoft.Win32;

namespace LanveZa
{
    class XrayOptime : XrayBase
    {
        /// <summary>
        /// Device type code passed as the first argument to OpenScanner.
        /// </summary>
        private const int SO_DIGORAOPTIME = 4;

        /// <summary>
        /// Options value passed to ActivateSetup by SetupDevice.
        /// </summary>
        private const int SO_DEF_OPTIONS    = 1;

        /// <summary>
        /// Format argument given to OpenScanner; OnEndOfImage loads the stored file as BMP.
        /// </summary>
        private const int SO_IMAGE_RAW      = 1;
        private const int SO_IMAGE_DIB      = 2;
        private const int SO_IMAGE_DCM      = 3;

        /// <summary>
        /// Status codes returned by OpenScanner, CloseScanner, ActivateSetup and ActivateScan, and
        /// carried by both control events. Of these, only SoS_OK and the four cases handled in
        /// OnStatusEvent change behavior here.
        /// </summary>
        private const int SoS_OK = 1;                  // statuses
        private const int SoS_BADPARM = 2;             // bad parm
        private const int SoS_SYSTEMERROR = 3;         // system error
        private const int SoS_ALREADYOPENED = 4;       // already opened scanner - not closed
        private const int SoS_INVALIDPATH = 5;         // invalid path suplied
        private const int SoS_NOTOPEN = 6;             // not opened
        private const int SoS_INIT = 7;                // initialized
        private const int SoS_DISCONNECTED = 8;        // disconnected
        private const int SoS_CONNECTED = 9;           // connected
        private const int SoS_SETUP = 10;              // setup activated
        private const int SoS_IMAGEREADOUT = 11;       // ReadOut image
        private const int SoS_PLATEINSERTED = 12;      // plate inserted
        private const int SoS_SCANNERERROR = 13;       // Scanner Error
        private const int SoS_CANCELLED = 14;          // Cancelled
        private const int SoS_NOTSUPPORTED = 15;       // not supported feature
        private const int SoS_IODRIVERERROR = 16;      // IODriverError
        private const int SoS_17 = 17;                 // no description
        private const int SoS_IMAGEPENDING = 18;       // image (pixel data) pending
        private const int SoS_PLATEEJECT = 19;         // plate eject

        /// <summary>
        /// Null until OpenDevice creates it, and null again after CloseDevice disposes it.
        /// ScanDevice, SetupDevice and GetSerialNumber test it for null rather than checking
        /// IsOpen.
        /// </summary>
        private AxDSDLib.AxDsd _acqCtrlClass;

        /// <summary>
        /// Last status code that OnStatusEvent logged. OpenDevice resets it to 0, and no SoS_ code
        /// is 0, so the first recognized status after opening is always logged.
        /// </summary>
        private int _scannerStatus;

        public override event ScanCompleteEvent ScanComplete;
        public override event ScanAbortedEvent ScanAborted;
        public override event UpdateStatusEvent UpdateStatus;
        public override event UpdateProgressEvent UpdateProgress;
        public override event CheckSerialEvent CheckSerial;

        /// <summary>
        /// Full path of the BMP the control writes scans to; OpenDevice sets it, and ScanDevice
        /// sends it to the control again.
        /// </summary>
        private string _tempFilePath = "";

        public override string CtrlName
        {
            get { return "XrayOptime"; }
        }
        public override string DetectorName
        {
            get { return "Optime"; }
        }

        /// <summary>
        /// Default geometry for DefaultImageProc: no mirroring, and _defRotate 0 matches no rotate
        /// case, so images keep the scanner's orientation.
        /// </summary>
        public XrayOptime()
        {
            _isAutoRotate = false;
            _isVerticalSensor = false;
            _defRotate = 0;
            _defFlipHorz = false;
            _defFlipVert = false;
        }
        ~XrayOptime()
        {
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
        /// Opens a fresh control, closing any open one first. Returns success only when OpenScanner
        /// returned SoS_OK; lScannerStatus starts at 0, so an exception before OpenScanner returns
        /// gives failure.
        /// </summary>
        public override int OpenDevice()
        {
            if (IsOpen)
            {
                CloseDevice();
            }

            // The ActiveX control needs a parent; with no Control behind Hwnd the method fails
            // before ClearAll runs.
            Control parentCtrl = Control.FromHandle(this.Hwnd);
            if (null == parentCtrl)
            {
                return Define.ERROR_FAILURE;
            }

            ClearAll();

            Log log = Program.logging;

            Cursor curPrevious = parentCtrl.Cursor;
            parentCtrl.Cursor = Cursors.WaitCursor;

            long lScannerStatus = 0;
            try
            {
                _acqCtrlClass = new AxDSDLib.AxDsd();
                if (null == _acqCtrlClass)
                {
                    return Define.ERROR_FAILURE;
                }
                _scannerStatus = 0;

                // Visible is false, so the control never shows; adding it to parentCtrl.Controls
                // gives it a container.
                _acqCtrlClass.Name = "OptimeCtrl";
                _acqCtrlClass.Enabled = true;
                _acqCtrlClass.Visible = false;
                _acqCtrlClass.Location = new Point(0, 0);
                _acqCtrlClass.Size = new Size(100, 100);
                parentCtrl.Controls.Add(_acqCtrlClass);

                // Reading Handle forces the window to be created, and for an AxHost that also
                // creates the ActiveX object, before its events are hooked and its methods called.
                IntPtr hAcqr = _acqCtrlClass.Handle;

                // Handlers are attached before OpenScanner so that status events raised while
                // opening reach OnStatusEvent.
                _acqCtrlClass.EndOfImage += new _DDsdEvents_EndOfImageEventHandler(OnEndOfImage);
                _acqCtrlClass.StatusEvent += new _DDsdEvents_StatusEventEventHandler(OnStatusEvent);

                // Work folder under CommonApplicationData, created when missing. OpenScanner gets
                // it with its trailing backslash, and the image file name is appended to the same
                // string.
                string workDir = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                workDir += "\\Soredex\\DSDDotNetClientWork\\";
                if (Directory.Exists(workDir) == false)
                {
                    Directory.CreateDirectory(workDir);
                }

                lScannerStatus = _acqCtrlClass.OpenScanner(SO_DIGORAOPTIME, SO_IMAGE_RAW, workDir);
                // _isOpen follows the returned status only. Any other code leaves the device
                // closed but the control still attached, and CloseDevice later disposes it.
                _isOpen = (_acqCtrlClass != null && lScannerStatus == SoS_OK);

                // The image store is set even when opening failed.
                _tempFilePath = workDir + "Dsd.bmp";
                _acqCtrlClass.SetImageStore(_tempFilePath);
                log.WriteLog("[INF] Optime::OpenDevice - Store image path: {0}", _tempFilePath);

                // The failure warning and its log line are both written only when a status
                // listener is attached.
                if (_isOpen == false && UpdateStatus != null)
                {
                    String warning = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_8", "Plate Scan is not available due to an error.");
                    log.WriteLog("[ERR] Optime::OpenDevice - Open error: {0}", warning);
                    UpdateStatus(warning, Color.Red, true, false);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown and swallowed, so the cursor is still restored and the
                // return value decides the outcome.
                MessageBox.Show(ex.Message);
            }

            log.WriteLog("[INF] Optime::OpenDevice - Open result: {0}", _isOpen.ToString());
            parentCtrl.Cursor = curPrevious;

            return (SoS_OK == (int)lScannerStatus) ? Define.ERROR_SUCCESS : Define.ERROR_FAILURE;
        }

        /// <summary>
        /// Returns failure when nothing is open, releasing a control left by a failed open. The
        /// control is dropped and _isOpen is cleared even when CloseScanner reports an error.
        /// </summary>
        public override int CloseDevice()
        {
            if (IsOpen == false)
            {
                if (_acqCtrlClass != null) _acqCtrlClass.Dispose();
                _acqCtrlClass = null;
                return Define.ERROR_FAILURE;
            }

            // Without a parent control the method returns before CloseScanner, so the scanner
            // stays open and IsOpen stays true.
            Control parentCtrl = Control.FromHandle(this.Hwnd);
            if (null == parentCtrl)
            {
                return Define.ERROR_FAILURE;
            }

            Log log = Program.logging;

            Cursor curPrevious = parentCtrl.Cursor;
            parentCtrl.Cursor = Cursors.WaitCursor;

            long lstatus = _acqCtrlClass.CloseScanner();
            if (lstatus != SoS_OK)
            {
                String warning = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_7", "Plate Scan failed to exit.\nScan the Save and must be further progress..");
                UpdateStatus(warning, Color.Red, true, false);
            }

            // Disposing the control also takes it off the parent form.
            _acqCtrlClass.Dispose();
            _acqCtrlClass = null;

            _isOpen = false;
            // The logged value is the inverse of _isOpen, so it always reads True here.
            log.WriteLog("[INF] Optime::CloseDevice - Close result: {0}", (!_isOpen).ToString());
            parentCtrl.Cursor = curPrevious;

            return (lstatus == SoS_OK) ? Define.ERROR_SUCCESS : Define.ERROR_FAILURE;
        }

        /// <summary>
        /// CloseDevice's result is ignored, so a reset fails only when reopening fails.
        /// </summary>
        public override int ResetDevice()
        {
            CloseDevice();
            return OpenDevice();
        }

        /// <summary>
        /// No serial check is made here. Whenever the device is open, the serial, possibly empty,
        /// is reported to CheckSerial as valid and success is returned.
        /// </summary>
        public override int AuthDevice()
        {
            if (IsOpen == false)
            {
                return Define.ERROR_FAILURE;
            }

            string sn = GetSerialNumber();
            if (CheckSerial != null)
            {
                CheckSerial(sn, true);
            }

            return Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Scanning is driven by the plate-inserted status event, so this only re-arms the image
        /// store when not already ready. Without an opened control it fails.
        /// </summary>
        public override int ScanDevice()
        {
            Program.logging.WriteLog("[INF] Optime::ScanDevice - Scan start.");

            if (null == _acqCtrlClass)
            {
                return Define.ERROR_FAILURE;
            }

            // The _isReady guard means repeated calls send SetImageStore only once. OnEndOfImage
            // clears _isReady after a loaded image, so the next call sends the path again.
            if (!_isReady)
            {
                _acqCtrlClass.SetImageStore(_tempFilePath);
            }
            _isReady = true;

            return Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Stopping only clears _isReady and sends nothing to the control, so a plate inserted
        /// afterwards still starts a scan in OnStatusEvent. When the device is already not ready,
        /// it returns success without logging.
        /// </summary>
        public override int StopDevice()
        {
            if (IsOpen == false)
            {
                return Define.ERROR_FAILURE;
            }

            if (IsReady == false)
            {
                return Define.ERROR_SUCCESS;
            }

            Program.logging.WriteLog("[INF] Optime::StopDevice - Scan stop.");
            _isReady = false;
            // The null check comes after _isReady is cleared, so a missing control still leaves
            // the device not ready.
            if (null == _acqCtrlClass)
            {
                return Define.ERROR_FAILURE;
            }
            return Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Opens the control's own setup UI with SO_DEF_OPTIONS. A failing call is logged and shown
        /// in a message box; without a control the method fails with no message.
        /// </summary>
        public override int SetupDevice()
        {
            if (null != _acqCtrlClass)
            {
                Log log = Program.logging;
                log.WriteLog("[INF] Optime::SetupDevice - Call optime setup interface.");

                long lret = _acqCtrlClass.ActivateSetup(SO_DEF_OPTIONS);
                if (lret != SoS_OK)
                {
                    log.WriteLog("[ERR] Optime::SetupDevice - Failed to call optime setup interface.");
                    MessageBox.Show("ERROR: Failed to call optime setup interface.");
                    return Define.ERROR_FAILURE;
                }
            }

            return (null != _acqCtrlClass) ? Define.ERROR_SUCCESS : Define.ERROR_FAILURE;
        }

        /// <summary>
        /// Works in a fixed order: mirroring, then rotation, then 8-bit gray conversion, all
        /// between IplTransformFromCxImage and IplTransformToCxImage, with IplDestroy last. The
        /// order matters because a horizontal flip followed by a right turn differs from the
        /// reverse. An invalid image returns false untouched.
        /// </summary>
        public override bool DefaultImageProc(CdxImage image)
        {
            if (false == image.IsValid())
            {
                return false;
            }

            image.IplTransformFromCxImage();
            if (_defFlipHorz)
            {
                image.IplGeometryMirror(CdxMirrorType.Horizontal);
            }
            if (_defFlipVert)
            {
                image.IplGeometryMirror(CdxMirrorType.Vertical);
            }
            // _defRotate 1 turns the image right, 2 turns it half way round and 3 turns it left;
            // any other value, such as the default 0, skips rotation.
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

        /// <summary>
        /// Reads the serial from the control on each call and logs it. Returns an empty string when
        /// no control exists, for example after CloseDevice.
        /// </summary>
        public override String GetSerialNumber()
        {
            if (null != _acqCtrlClass)
            {
                String sn = _acqCtrlClass.GetDeviceSerialNumber();
                Program.logging.WriteLog("[INF] Optime::GetSerialNumber - S/N: {0}", sn);
                return sn;
            }

            return String.Empty;
        }

        /// <summary>
        /// Raised by the control when a scan ends. Only on SoS_OK is the stored BMP read, and the
        /// size values are fetched just for the log. A non-OK scan status raises no ScanComplete;
        /// only a red status message is sent.
        /// </summary>
        private void OnEndOfImage(object sender, AxDSDLib._DDsdEvents_EndOfImageEvent e)
        {
            Log log = Program.logging;

            if (e.scanStatus == SoS_OK)
            {
                // Each of the two size calls packs two values into one int; HiWord gives the width
                // and LoWord the height.
                int imageSize = _acqCtrlClass.GetImageSize();
                int imageWidth  = Win32api.HiWord(imageSize);
                int imageHeight = Win32api.LoWord(imageSize);
                log.WriteLog(string.Format("[INF] Optime::EndOfImage - Image width: {0}, Height: {1}", imageWidth, imageHeight));

                int pixelSize   = _acqCtrlClass.GetPixelSize();
                int pixelWidth  = Win32api.HiWord(pixelSize);
                int pixelHeight = Win32api.LoWord(pixelSize);
                log.WriteLog(string.Format("[INF] Optime::EndOfImage - Pixel width: {0}, Height: {1}", pixelWidth, pixelHeight));

                // The file is found by asking the control for its image store, which OpenDevice
                // and ScanDevice set to _tempFilePath.
                String filePath = _acqCtrlClass.GetImageStore();
                log.WriteLog(string.Format("[INF] Optime::EndOfImage - Image file: {0}", filePath));

                CdxImage image = new CdxImage();
                bool result = image.Load(filePath, CdxImageFormat.BMP);
                // When loading fails, DiscardImage is not called and _isReady keeps its value.
                if (result)
                {
                    DefaultImageProc(image);

                    image.IplTransformFromCxImage();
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

                    // The processed image is copied into _cdximage before DiscardImage runs, and
                    // _isReady is cleared so the next ScanDevice re-arms the store.
                    _cdximage.Copy(ref image);

                    _acqCtrlClass.DiscardImage();
                    _isReady = false;
                }

                log.WriteLog("[INF] Optime::EndOfImage - Acquire image result: {0}",
                    result.ToString());

                // ScanComplete reports whether the BMP was loaded.
                if (ScanComplete != null)
                {
                    ScanComplete(result);
                }
            }
            else
            {
                log.WriteLog("[ERR] Optime::EndOfImage - Acquire image result: False");
                String warning = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_7", "Plate Scan failed to exit.\nScan the Save and must be further progress..");
                UpdateStatus(warning, Color.Red, true, false);
            }
        }

        /// <summary>
        /// Maps the control's status to a localized message and colour, and starts the scan itself.
        /// On SoS_PLATEINSERTED it calls ActivateScan(0) whatever _isReady is, and shows the error
        /// text if that call fails. Unrecognized codes leave the message empty and the colour blue,
        /// and UpdateStatus is still raised.
        /// </summary>
        private void OnStatusEvent(object sender, _DDsdEvents_StatusEventEvent e)
        {
            Color color = Color.Blue;
            String statusMessage = "";
            bool bProgress = false;
            switch (e.scannerStatus)
            {
                case SoS_INIT:
                    statusMessage = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_2", "Plate Scan has initialized.");
                    break;
                case SoS_DISCONNECTED:
                    statusMessage = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_3", "Plate Scan did not connect with.");
                    color = Color.Red;
                    break;
                case SoS_CONNECTED:
                    statusMessage = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_4", "Plate Scan is connected.");
                    break;
                case SoS_PLATEINSERTED:
                    statusMessage = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_6", "Plate Film is already inside.");
                    long lret = _acqCtrlClass.ActivateScan(0);
                    if (lret != SoS_OK) {
                        statusMessage = Program.GetLanguageText("ERROR", "IDS_ERROR_OPTIME_8", "Plate Scan is not available due to an error.");
                    }
                    break;
            }

            // Logs a status only when it is recognized and differs from the last one logged, and
            // only then updates _scannerStatus. Example: INIT, then code 11, then INIT again logs
            // once. Code 11 has an empty message, so _scannerStatus stays INIT.
            if (_scannerStatus != e.scannerStatus && !String.IsNullOrEmpty(statusMessage))
            {
                Program.logging.WriteLog("[INF] Optime::StatusEvent - Status: {0}", statusMessage);
                _scannerStatus = e.scannerStatus;
            }

            // Every event reaches the listener, including repeats and empty messages; bProgress is
            // never set true in this method.
            if (UpdateStatus != null)
            {
                UpdateStatus(statusMessage, color, false, bProgress);
            }
        }

        /// <summary>
        /// Silently registers Dsd.ocx from the given folder with the system regsvr32, passing the
        /// short form of the folder path in quotes. A null or empty path does nothing.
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
                string arg = "/s \"" + ctrlpath + @"\Dsd.ocx" + "\"";
                Util.RunExec(regPath, arg, ProcessWindowStyle.Hidden, true);
            }
        }
    }
}
