/*
 * Drives an X-ray detector through the iDetector SDK and turns its images into processed CdxImage
 * results for the XrayBase workflow. OpenDevice probes the two configured work directories with
 * TestConnection, trying the second one first. It then adjusts the chosen directory's config.ini,
 * creates and connects one long-lived Detector, and forces offset, gain and defect correction. The
 * SDK reports back through OnSdkCallback. Image events pass through ReadImageData and
 * DefaultImageProc into _cdximage and raise ScanComplete, while status and error events are logged
 * and posted to the Hwnd window. CloseDevice disconnects on a background thread, and the next
 * OpenDevice joins that thread before touching DetInstance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

using GalriTra;
using GalriTra.Common;

namespace LanveZa
{
    class XrayPluto : XrayBase
    {
        /// <summary>
        /// The single SDK detector handle shared by the open, probe, close and callback code. It is
        /// null after each normal TestConnection return and after the close thread runs, and
        /// OpenDevice builds a fresh one before connecting.
        /// </summary>
        private iDetector.Detector              DetInstance = null;

        /// <summary>
        /// Used as INI section names for the two work directories in LoadConfiguration and
        /// SaveConfiguration.
        /// </summary>
        public const string                     PLUTO0001X_DEFAULT_NAME = "Pluto0001X";
        public const string                     PLUTO0002X_DEFAULT_NAME = "Pluto0002X";

        /// <summary>
        /// True only when the connected detector reports the software work mode. It gates
        /// SwTriggerOn and suppresses the LED messages in OnSdkCallback, and OpenDevice resets it
        /// to false before probing.
        /// </summary>
        private bool                            _isSoftwareTrigger = false;
        private string                          _pluto0001xPath = "";
        private string                          _pluto0002xPath = "";
        /// <summary>
        /// Product number and serial number read from the detector during OpenDevice; AuthDevice
        /// checks the serial against the registered list.
        /// </summary>
        private string                          _plutoProductNo = "";
        private string                          _plutoSearalNo = "";
        /// <summary>
        /// Kept after start so that a later OpenDevice can wait on it; Join on a thread that has
        /// already finished returns at once.
        /// </summary>
        private Thread                          _closeThread = null;

        /// <summary>
        /// Waited on together by WaitNextAcq, which returns 0 when the first is signalled and 1 for
        /// the second. CloseDeviceThread closes both.
        /// </summary>
        private AutoResetEvent                  PlutoNextStepEvent = new AutoResetEvent(false);
        private AutoResetEvent                  PlutoErrorEvent = new AutoResetEvent(false);

        /// <summary>
        /// Raised from ReadImageData with true once a processed image is in _cdximage, so it runs
        /// on whatever thread calls OnSdkCallback.
        /// </summary>
        public override event ScanCompleteEvent ScanComplete;

        public override event ScanAbortedEvent ScanAborted;

        /// <summary>
        /// Carries message text, colour, whether a retry is offered, and whether the text is
        /// centred, matching the locals OpenDevice passes.
        /// </summary>
        public override event UpdateStatusEvent UpdateStatus;

        public override event UpdateProgressEvent UpdateProgress;
        /// <summary>
        /// Raised by AuthDevice with the serial number and whether it was found in the decrypted
        /// list.
        /// </summary>
        public override event CheckSerialEvent  CheckSerial;

        public override string CtrlName
        {
            get { return "XrayPluto"; }
        }

        public override string DetectorName
        {
            get { return "Pluto"; }
        }

        /// <summary>
        /// Work directory of the first detector variant; OpenDevice reads its config.ini and its
        /// Correct subfolder.
        /// </summary>
        public string Pluto0001XPath
        {
            get { return _pluto0001xPath; }
            set { _pluto0001xPath = value; }
        }

        public string Pluto0002XPath
        {
            get { return _pluto0002xPath; }
            set { _pluto0002xPath = value; }
        }

        /// <summary>
        /// When true, DefaultImageProc writes each incoming image as a TIF before any mirroring or
        /// processing. The value is persisted under "Pluto" in the config file.
        /// </summary>
        public bool SaveOrgImage
        {
            get { return _saveOrgImage; }
            set { _saveOrgImage = value; }
        }

        /// <summary>
        /// Marks the sensor for auto rotation and vertical orientation and sets the defaults
        /// DefaultImageProc reads: no rotation, no mirroring, image processing on.
        /// LoadConfiguration does not change these defaults.
        /// </summary>
        public XrayPluto()
        {
            _isAutoRotate = true;
            _isVerticalSensor = true;

            _defRotate = 0;
            _defFlipHorz = false;
            _defFlipVert = false;
            _defImageProc = true;
        }

        ~XrayPluto()
        {

        }

        /// <summary>
        /// Reads both work directories and the raw-image flag from _configFile; missing keys give
        /// empty paths and false.
        /// </summary>
        public override void LoadConfiguration()
        {
            Ini ini = new Ini(_configFile);

            _pluto0001xPath = ini.GetString(PLUTO0001X_DEFAULT_NAME, "WorkDir", "");
            _pluto0002xPath = ini.GetString(PLUTO0002X_DEFAULT_NAME, "WorkDir", "");
            _saveOrgImage = ini.GetBool("Pluto", "SaveOrgImage", false);
        }

        /// <summary>
        /// Writes the same three values back; the flag is stored through WriteIntBool and read on
        /// load with GetBool.
        /// </summary>
        public override void SaveConfiguration()
        {
            Ini ini = new Ini(_configFile);

            ini.WriteString(PLUTO0001X_DEFAULT_NAME, "WorkDir", _pluto0001xPath);
            ini.WriteString(PLUTO0002X_DEFAULT_NAME, "WorkDir", _pluto0002xPath);
            ini.WriteIntBool("Pluto", "SaveOrgImage", _saveOrgImage);
        }

        /// <summary>
        /// Returns 1 when a detector is connected and configured, 0 otherwise. Each path that
        /// returns 0 after the window check restores the cursor, reports the localized "No sensor
        /// connected." through UpdateStatus, and leaves DetInstance null.
        /// </summary>
        public override int OpenDevice()
        {
            Control ctrl = Control.FromHandle(Hwnd);
            if (ctrl == null) return 0;

            ClearAll();

            Cursor cursor = ctrl.Cursor;
            ctrl.Cursor = Cursors.WaitCursor;

            string lastErrMsg = "";
            Color msgColor = Color.Red;
            bool enableRetry = true;
            bool textAlignCenter = false;

            Log log = Program.logging;
            log.WriteLog("[INF] Pluto::OpenDevice - Start.");
            // A close still disconnecting on its thread finishes first, so it cannot dispose and
            // null the detector built below.
            if (_closeThread != null) _closeThread.Join();
            try
            {
                // Both config.ini files are reset by InitConfigIni before probing. This must run
                // first so that the serial-specific subset written further down is not turned back
                // into "Default".
                string plutoIni = Path.Combine(_pluto0001xPath, "config.ini");
                InitConfigIni(plutoIni);
                string pluto2Ini = Path.Combine(_pluto0002xPath, "config.ini");
                InitConfigIni(pluto2Ini);

                _isSoftwareTrigger = false;
                string scanDir = "";

                // The second directory is tried first, and the first only when the second yields
                // no serial. For example, if only the unit behind Pluto0001X answers, serial comes
                // from it and scanDir becomes _pluto0001xPath.
                string serial = TestConnection(_pluto0002xPath);
                if (String.IsNullOrEmpty(serial))
                {
                    serial = TestConnection(_pluto0001xPath);
                    if (!string.IsNullOrEmpty(serial)) scanDir = _pluto0001xPath;
                }
                else scanDir = _pluto0002xPath;

                // An empty scanDir means neither probe connected, so the logged value is empty
                // here.
                if (string.IsNullOrEmpty(scanDir))
                {
                    ctrl.Cursor = cursor;
                    log.WriteLog("[ERR] Pluto::OpenDevice - Failed to find detector: {0}", scanDir);
                    lastErrMsg = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_1", "No sensor connected.");
                    if (UpdateStatus != null) UpdateStatus(lastErrMsg, msgColor, enableRetry, textAlignCenter);
                    return 0;
                }

                if (!string.IsNullOrEmpty(serial))
                {
                    // For example, serial "A1B2" gives subset "Detector+A1B2+CorrectFile", looked
                    // up as scanDir\Correct\Detector+A1B2+CorrectFile. Only when that folder
                    // exists does it become the default subset; otherwise the "Default" set by
                    // InitConfigIni stays.
                    string subsetName = string.Format("Detector+{0}+CorrectFile", serial);
                    string dir = Path.Combine(Path.Combine(scanDir, "Correct"), subsetName);
                    if (Directory.Exists(dir))
                    {
                        Ini deviceIni = new Ini(Path.Combine(scanDir, "config.ini"));
                        deviceIni.WriteString("Calibration", "Cfg_DefaultSubset", subsetName);
                        log.WriteLog("[INF] Pluto::OpenDevice - Change subset: {0}", subsetName);
                    }
                }

                // The probes leave DetInstance null, so a new Detector is built here and bound to
                // scanDir with OnSdkCallback for all later events.
                if (DetInstance == null) DetInstance = new iDetector.Detector();
 
                int ret = DetInstance.Create(scanDir, OnSdkCallback);
                if (ret != 0)
                {
                    ctrl.Cursor = cursor;
                    log.WriteLog("[ERR] Pluto::OpenDevice - Failed to create detector: {0}", DetInstance.GetErrorInfo(ret));
                    lastErrMsg = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_1", "No sensor connected.");
                    if (UpdateStatus != null) UpdateStatus(lastErrMsg, msgColor, enableRetry, textAlignCenter);
                    DetInstance.Dispose();
                    DetInstance = null;
                    return 0;
                }

                log.WriteLog("[INF] Pluto::OpenDevice - Try to connect: {0}", scanDir);
                // Connect blocks for up to 30000 ms; any nonzero return is treated as failure and
                // the instance is discarded.
                ret = DetInstance.SyncInvoke((int)iDetector.iDetConstValue.iDET_CMD_TYPE.Cmd_Connect, 30000);
                if (ret != 0)
                {
                    ctrl.Cursor = cursor;
                    log.WriteLog("[ERR] Pluto::OpenDevice - Failed to connect detector: {0}", DetInstance.GetErrorInfo(ret));
                    lastErrMsg = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_1", "No sensor connected.");
                    if (UpdateStatus != null) UpdateStatus(lastErrMsg, msgColor, enableRetry, textAlignCenter);
                    DetInstance.Dispose();
                    DetInstance = null;
                    return 0;
                }

                // One AttrResult is reused for every GetAttr call. Each read overwrites strVal or
                // nVal, so values are captured right after the call that fills them.
                iDetector.AttrResult attrResult = new iDetector.AttrResult();
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_Name, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Product name is {0}", attrResult.strVal);
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_Desc, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Product description is {0}", attrResult.strVal);
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_Width, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Full width is {0}", attrResult.nVal);
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_Height, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Full geight is {0}", attrResult.nVal);
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_BitDepth, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Bit depth is {0}", attrResult.nVal);
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_ID, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Product No. is {0}", attrResult.strVal);
                _plutoProductNo = attrResult.strVal;
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_SerialNumber, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - S/N is {0}", attrResult.strVal);
                _plutoSearalNo = attrResult.strVal;

                // The work mode decides _isSoftwareTrigger; any mode other than software leaves it
                // false, and LED messages are then posted from the callback.
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_WorkMode, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Trigger mode is {0}", attrResult.nVal);
                if ((int)iDetector.iDetConstValue.iDET_WORK_MODE.Srv_Software == attrResult.nVal)
                {
                    log.WriteLog("[INF] Pluto::OpenDevice - S/W trigger is on.");
                    _isSoftwareTrigger = true;
                }

                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_CurCalFilePath, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Current subset is {0}", attrResult.strVal);
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_CurCalOption, ref attrResult);
                log.WriteLog("[INF] Pluto::OpenDevice - Current correct option is {0}", attrResult.nVal);

                // The wanted option is the bitwise OR of the offset, gain and defect flags. It is
                // compared with the option read just above and sent only when the two differ.
                int newCali = (int)(iDetector.iDetConstValue.iDET_CALIBRATE_OPR.iDET_CALIBRATE_OFFSET |
                               iDetector.iDetConstValue.iDET_CALIBRATE_OPR.iDET_CALIBRATE_GAIN |
                               iDetector.iDetConstValue.iDET_CALIBRATE_OPR.iDET_CALIBRATE_DEFECT);
                if (attrResult.nVal != newCali)
                {
                    log.WriteLog("[INF] Pluto::OpenDevice - Set correct option is {0}", newCali);
                    ret = DetInstance.SyncInvoke((int)iDetector.iDetConstValue.iDET_CMD_TYPE.Cmd_ChangeCalibrateOption, newCali, 2000);
                    // A failure here only posts an error status. Opening continues, the applied
                    // option is re-read and logged, and the method still returns 1.
                    if (ret != 0)
                    {
                        ctrl.Cursor = cursor;
                        log.WriteLog("[ERR] Pluto::OpenDevice - Failed to set correction: {0}", DetInstance.GetErrorInfo(ret));
                        lastErrMsg = "ERROR: Failed to set correction.";
                        if (UpdateStatus != null) UpdateStatus(lastErrMsg, msgColor, enableRetry, textAlignCenter);
                    }

                    DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_CurCalOption, ref attrResult);
                    log.WriteLog("[INF] Pluto::OpenDevice - Applied correct option is {0}.", attrResult.nVal);
                }

                // _isOpen is set only after every earlier step has passed; IsOpen gates AuthDevice
                // and ScanDevice.
                _isOpen = true;
            }
            catch (Exception ex)
            {
                // Exceptions from the SDK or INI access end here. A partly built detector is
                // disposed so the next OpenDevice starts from a null DetInstance.
                ctrl.Cursor = cursor;
                log.WriteLog("[ERR] Pluto::OpenDevice - Failed to open detector: {0}", ex.Message);
                lastErrMsg = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_1", "No sensor connected.");
                if (UpdateStatus != null) UpdateStatus(lastErrMsg, msgColor, enableRetry, textAlignCenter);
                if (DetInstance != null) DetInstance.Dispose();
                DetInstance = null;
                return 0;
            }

            ctrl.Cursor = cursor;
            log.WriteLog("[INF] Pluto::OpenDevice - Finish.");
            return 1;
        }

        /// <summary>
        /// The disconnect and dispose run on a separate thread and can take up to 30 s. This method
        /// returns, and _isOpen is cleared, before that work finishes; OpenDevice waits for it.
        /// </summary>
        public override int CloseDevice()
        {
            Control ctrl = Control.FromHandle(Hwnd);
            if (ctrl == null) return 0;

            Log log = Program.logging;
            Cursor cursor = ctrl.Cursor;
            ctrl.Cursor = Cursors.WaitCursor;

            _closeThread = new System.Threading.Thread(new ThreadStart(CloseDeviceThread));
            _closeThread.Start();

            ctrl.Cursor = cursor;

            // A new close thread is started on every call, even when DetInstance is already null;
            // that thread then only closes the two events.
            _isOpen = false;
            return 1;
        }

        /// <summary>
        /// Performs no action and reports success.
        /// </summary>
        public override int ResetDevice()
        {
            return 1;
        }

        /// <summary>
        /// Returns 1 only when the device is open, a serial was read at open, the file exists, and
        /// the decrypted text matches the serial. CheckSerial fires with the result whenever the
        /// comparison is reached.
        /// </summary>
        public override int AuthDevice()
        {
            Log log = Program.logging;
            if (!IsOpen)
            {
                log.WriteLog("[ERR] Pluto::AuthDevice - Device is not opened.");
                return 0;
            }

            string serialNumber = _plutoSearalNo;
            if (string.IsNullOrEmpty(serialNumber))
            {
                log.WriteLog("[ERR] Pluto::AuthDevice - Sensor ID is empty.");
                return 0;
            }

            // GetDirectoryName of StartupPath yields the parent of the executable's folder, so the
            // file is looked up one level above it.
            string binFile = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "BioSSL.dll");
            if (File.Exists(binFile) == false)
            {
                log.WriteLog("[ERR] Pluto::AuthDevice - Serial number file is not found.");
                return 0;
            }

            // The file is copied into unmanaged memory because the decryption call takes a pointer
            // and a length. The buffer is freed whether or not decryption succeeds.
            byte[] encByte = File.ReadAllBytes(binFile);
            IntPtr pBuffer = Marshal.AllocHGlobal(encByte.Length);
            Marshal.Copy(encByte, 0, pBuffer, encByte.Length);
            IntPtr pData = IntPtr.Zero;
            uint nDataLen = 0;
            byte[] decHash = null;

            // A nonzero return means decrypted data of nDataLen bytes was produced at pData. It is
            // copied out and then released with Crypt32FreeData; on failure decHash stays null.
            if (CryptSdk.CryptDll.Crypt32DecryptData(pBuffer, (uint)encByte.Length, ref pData, ref nDataLen) != 0)
            {
                decHash = new byte[nDataLen];
                Marshal.Copy(pData, decHash, 0, (int)nDataLen);
                CryptSdk.CryptDll.Crypt32FreeData(out pData);
            }
            Marshal.FreeHGlobal(pBuffer);

            // Bytes are read with the system default encoding; a failed decryption yields empty
            // text for the match.
            string decString = (decHash != null) ? System.Text.Encoding.Default.GetString(decHash) : "";
            // The serial is used as a case-insensitive regular expression pattern, so a match
            // anywhere in the text counts. For example, serial "ab12" matches text containing
            // "AB12".
            bool ret = Regex.IsMatch(decString, serialNumber, RegexOptions.IgnoreCase);
            if (ret) log.WriteLog("[INF] Pluto::AuthDevice - Authentication successful.");
            else log.WriteLog("[ERR] Pluto::AuthDevice - Registered serial number is not found.");

            if (CheckSerial != null) CheckSerial(serialNumber, ret);

            if (ret == false) return 0;
            return 1;
        }

        /// <summary>
        /// Does not command the detector. After a 1 s pause it tells the user to expose and sets
        /// _isReady, and the image arrives later through OnSdkCallback event 1001. Returns 0 when
        /// the device is not open or the window is missing.
        /// </summary>
        public override int ScanDevice()
        {
            if (!IsOpen) return 0;

            Control ctrl = Control.FromHandle(Hwnd);
            if (ctrl == null) return 0;

            Program.logging.WriteLog("[INF] Pluto::ScanDevice - Scan start.");

            Thread.Sleep(1000);

            string msg = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_7", "Ready to acquire, please take image now");
            if (UpdateStatus != null) UpdateStatus(msg, Color.Blue, false, false);
            _isReady = true;

            return 1;
        }

        /// <summary>
        /// Only logs and returns 0; no stop command is sent to the detector here.
        /// </summary>
        public override int StopDevice()
        {
            Program.logging.WriteLog("[INF] Pluto::StopDevice - Stop.");
            return 0;
        }

        /// <summary>
        /// Has no setup step and returns 0.
        /// </summary>
        public override int SetupDevice()
        {
            return 0;
        }

        /// <summary>
        /// Returns false only for an invalid image; otherwise it processes the image in place and
        /// returns true. The order is: optional raw save, then mirror and rotate, then either the
        /// configured or the fixed processing chain.
        /// </summary>
        public override bool DefaultImageProc(CdxImage image)
        {
            if (image.IsValid() == false) return false;

            if (_saveOrgImage)
            {
                string strPath = @"C:\LanvoNix\CDX-View\TempImg\XrayPluto";
                if (!Directory.Exists(strPath)) Directory.CreateDirectory(strPath);
                // The file name is the local time down to milliseconds, in yyyyMMdd_HHmmssfff
                // form, with ".tif" added.
                string dateName = DateTime.Now.ToString("yyyyMMdd_HHmmssfff");
                string fileName = Path.Combine(strPath, dateName);
                image.Save(fileName + ".tif", CdxImageFormat.TIF);
            }

            // Geometry work uses the Ipl working copy: transform in, mirror horizontally then
            // vertically, and rotate by _defRotate (1 right, 2 half turn, 3 left; other values no
            // rotation). Then transform back and destroy the working copy.
            if (_defFlipHorz || _defFlipVert || (_defRotate != 0))
            {
                image.IplTransformFromCxImage();
                if (_defFlipHorz) image.IplGeometryMirror(CdxMirrorType.Horizontal);
                if (_defFlipVert) image.IplGeometryMirror(CdxMirrorType.Vertical);
                switch (_defRotate)
                {
                    case 1: image.IplGeometryRotateRight(); break;
                    case 2: image.IplGeometryRotate180(); break;
                    case 3: image.IplGeometryRotateLeft(); break;
                }
                image.IplTransformToCxImage();
                image.IplDestroy();
            }
            if (_defImageProc)
            {
                // ImageProc.ini is read from the parent of the startup folder. A Version greater
                // than 0 under XrayPluto hands the work to SpcXrayProcessingV2 with that file and
                // section; 0 or a missing key runs the fixed chain below.
                string strPath = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "ImageProc.ini");
                Ini imageProcIni = new Ini(strPath);
                int value = imageProcIni.GetInt("XrayPluto", "Version", 0);
                if (value > 0)
                {
                    image.SpcXrayProcessingV2(strPath, "XrayPluto", true);
                }
                else
                {
                    image.IplTransformFromCxImage();

                    // For example, 16 bpp gives nMax 65535 and a stretch range of 1 to 65533; any
                    // other depth gives 255 and 1 to 253.
                    int nMax = (image.IplGetBpp() == 16) ? 65535 : 255;

                    // The image stays inverted for the median, non-local-means and declouding
                    // steps and is inverted back before the gray-level and gamma adjustments.
                    image.IplAdjustInvert();
                    image.IplAdjustStretch(1, nMax - 2, true);
                    image.IplFilterMedian(5);
                    image.IplFilterFastNlMeansDenoising(3.0f, 3.0f, 3, 3);
                    image.SpcDeclouding(15, 0.7f, 0.1f, 0.1f);
                    image.IplAdjustInvert();
                    image.IplAdjustInvertGrayLevelExceptZero();
                    image.IplAdjustGamma2Ext(-60);
                    image.IplFilterUnsharpMask(1.2f, 10, 1);
                    image.IplFilterBilateral(9, 75.0, 75.0);
                    image.IplAdjustStretch(1, nMax - 2, true);
                    image.IplAdjustAdaptiveHistogram(5, 5, 2.0);

                    // The fixed chain always ends with 8-bit gray output, whatever the input
                    // depth.
                    image.IplConvertTo8bitGray();
                    image.IplTransformToCxImage();
                    image.IplDestroy();
                }
            }
            return true;
        }

        public override void HandleWindowMessage(ref Message m)
        {
            if (_isOpen == false) return;
        }

        /// <summary>
        /// Queries the detector live rather than returning _plutoSearalNo, and gives an empty
        /// string once DetInstance is null, such as after the close thread has run or after a
        /// failed open.
        /// </summary>
        public override string GetSerialNumber()
        {
            if (DetInstance != null)
            {
                iDetector.AttrResult attrResult = new iDetector.AttrResult();
                DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_SerialNumber, ref attrResult);
                return attrResult.strVal;
            }
            return string.Empty;
        }

        /// <summary>
        /// Acts only on a config.ini that has Connection/Cfg_USBConnStr: it clears Cfg_SN and
        /// Cfg_USBConnStr and sets the default subset to "Default". Returns whether it wrote the
        /// file; OpenDevice ignores the result.
        /// </summary>
        private bool InitConfigIni(string iniPath)
        {
            Ini ini = new Ini(iniPath);
            if (ini.IsKeyExist("Connection", "Cfg_USBConnStr"))
            {
                ini.WriteString("System", "Cfg_SN", "");
                ini.WriteString("Connection", "Cfg_USBConnStr", "");
                ini.WriteString("Calibration", "Cfg_DefaultSubset", "Default");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Probes one work directory by creating, connecting (up to 30 s), reading the serial,
        /// disconnecting and disposing. Returns the serial, or "" when create or connect fails.
        /// Both normal returns leave DetInstance null, so no open detector may be in use when this
        /// is called.
        /// </summary>
        public string TestConnection(string workDirPath)
        {
            Log log = Program.logging;

            if (DetInstance == null) DetInstance = new iDetector.Detector();
            int ret = DetInstance.Create(workDirPath, OnSdkCallback);
            if (ret == 0)
            {
                log.WriteLog("[INF] Pluto::TestConnection - Try to connect: {0}", workDirPath);
                ret = DetInstance.SyncInvoke((int)iDetector.iDetConstValue.iDET_CMD_TYPE.Cmd_Connect, 30000);
                if (ret == (int)iDetector.iDetTask.Result.IDet_Succeed)
                {
                    iDetector.AttrResult attrResult = new iDetector.AttrResult();
                    DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_SerialNumber, ref attrResult);
                    log.WriteLog("[INF] Pluto::TestConnection - S/N is {0}.", attrResult.strVal);
                    // The serial read above is returned whatever this disconnect returns.
                    ret = DetInstance.SyncInvoke((int)iDetector.iDetConstValue.iDET_CMD_TYPE.Cmd_Disconnect, 30000);

                    DetInstance.Dispose();
                    DetInstance = null;
                    return attrResult.strVal;
                }
            }
            DetInstance.Dispose();
            DetInstance = null;
            return "";
        }

        /// <summary>
        /// Runs on the thread CloseDevice starts. Disconnect blocks for up to 30 s before dispose,
        /// and the two events are closed afterwards even when no detector existed.
        /// </summary>
        private void CloseDeviceThread()
        {
            if (DetInstance != null) 
            {
                DetInstance.SyncInvoke((int)iDetector.iDetConstValue.iDET_CMD_TYPE.Cmd_Disconnect, 30000);
                DetInstance.Dispose();
                DetInstance = null;
            }
            
            PlutoNextStepEvent.Close();
            PlutoErrorEvent.Close();
        }

        /// <summary>
        /// Sends one software trigger only when the open detector reported software work mode.
        /// Returns true when the SDK returns IDet_Succeed, and false otherwise or in other modes;
        /// DetInstance must be set.
        /// </summary>
        public bool SwTriggerOn()
        {
            Log log = Program.logging;
            if (_isSoftwareTrigger)
            {
                log.WriteLog("[INF] Pluto::SwTriggerOn - Run S/W trigger.");
                Thread.Sleep(1);
                int ret =  DetInstance.Invoke((int)iDetector.iDetConstValue.iDET_CMD_TYPE.Cmd_SoftwareTrigger);
                if (ret == (int)iDetector.iDetTask.Result.IDet_Succeed) return true;
                return false;
            }
            else
            {
                log.WriteLog("[WRN] Pluto::SwTriggerOn - Current mode is not S/W trigger mode.");
                return false;
            }
        }

        /// <summary>
        /// Logs frames per captured image and whether software trigger is on, then blocks with no
        /// timeout until either event is signalled: 0 for the next step, 1 for an error.
        /// </summary>
        protected int WaitNextAcq()
        {
            Log log = Program.logging;
            iDetector.AttrResult attrResult = new iDetector.AttrResult();
            DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_FrameNumPerCapImage, ref attrResult);
            int frames = attrResult.nVal;
            log.WriteLog("[INF] Pluto::WaitNextAcq - Total frames is {0}.", frames);
            DetInstance.GetAttr((int)iDetector.iDetConstValue.iDET_ATTR.Det_WorkMode, ref attrResult);
            if ((int)iDetector.iDetConstValue.iDET_WORK_MODE.Srv_Software == attrResult.nVal) log.WriteLog("[INF] Pluto::WaitNextAcq - S/W trigger is on.");

            log.WriteLog("[INF] Pluto::WaitNextAcq - Start.");
            return WaitHandle.WaitAny(new WaitHandle[] { PlutoNextStepEvent, PlutoErrorEvent });
        }

        /// <summary>
        /// Copies width × height × bytes-per-pixel bytes out of the SDK buffer before processing.
        /// For example, 1000 × 1500 at 2 bytes gives 3,000,000 bytes and bpp 16.
        /// </summary>
        protected bool ReadImageData(iDetector.IRayImage irayImage)
        {
            Log log = Program.logging;

            CdxImage cdxImage = new CdxImage();

            int iWidth = irayImage.nWidth;
            int iHeight = irayImage.nHeight;
            int iBpp = irayImage.nBytesPerPixel * 8;
            byte[] buffer = new byte[iWidth * iHeight * irayImage.nBytesPerPixel];
            System.Runtime.InteropServices.Marshal.Copy(irayImage.pData, buffer, 0, buffer.Length);

            // Pluto 素子 Pixel Spacing (mm)
            float resol = 0.020f;
            // 1000 / 0.020 = 50000 pixels per metre, passed as both the horizontal and the
            // vertical resolution.
            int dpiR = (int)(1000.0f / resol);

            log.WriteLog("[INF] Pluto::ReadImageData - Image info. width: {0}, height: {1}, bpp: {2}, pixel size: {3:F6}", iWidth, iHeight, iBpp, resol);

            // On success the working copy is moved into CxImage form, processed by
            // DefaultImageProc, copied into the shared _cdximage, and ScanComplete(true) fires. On
            // failure no event is raised; the method only logs and returns false.
            if (cdxImage.IplTransformFromRAWPtr(buffer, iWidth, iHeight, iBpp, dpiR, dpiR))
            {
                cdxImage.IplTransformToCxImage();
                cdxImage.IplDestroy();

                DefaultImageProc(cdxImage);
                _cdximage.Copy(ref cdxImage);

                log.WriteLog("[INF] Pluto::ReadImageData - Acquire image result: True");
                if (ScanComplete != null) ScanComplete(true);
                return true;
            }

            log.WriteLog("[ERR] Pluto::ReadImageData - Failed to acquire image.");
            return false;
        }

        /// <summary>
        /// Registered with Create in both TestConnection and OpenDevice, so it also receives events
        /// during probing. Window notices go through PostMessage, which queues them and returns at
        /// once; the window's thread then handles LED, task start, error and cancel.
        /// </summary>
        public void OnSdkCallback(int nEventID, int nEventLevel, string strMsg, int nParam1, int nParam2, int nPtrParamLen, IntPtr pParam)
        {
            Log log = Program.logging;

            string strMessage = "";
            Color msgColor = Color.Black;
            switch (nEventID)
            {
                case 1001:
                    // pParam points to an IRayImage structure that is marshalled to a managed
                    // copy; ReadImageData still reads the pixels through its pData pointer.
                    iDetector.IRayImage irayImage = (iDetector.IRayImage)System.Runtime.InteropServices.Marshal.PtrToStructure(pParam, typeof(iDetector.IRayImage));
                    strMessage = Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_5", "Image is available.");
                    if (UpdateStatus != null) UpdateStatus(strMessage, Color.Black, true, false);
                    ReadImageData(irayImage);
                    break;

                case 1003:  // iDET_EVT_IMAGE_ACQUISITION_OPR_TIMEOUT
                    log.WriteLog("[INF] SDKHandler - Acqusition operation time out.: {0}", nParam1);
                    break;
                case 2002:
                    log.WriteLog("[INF] SDKHandler - Communication failed: [{0} - {1}] {2}", nEventID, nParam1, strMsg);
                    break;

                case 1004:  // iDET_EVT_ENABLE_PROHIBIT
                    log.WriteLog("[INF] SDKHandler - Enable prohibit.");
                    // LED messages are posted only when software trigger is off.
                    if (_isSoftwareTrigger == false)
                        Win32api.PostMessage(Hwnd, WM_XRAY_LED_OFF, 0, 0);
                    break;

                case 1005:  // iDET_EVT_ENABLE_EXPOSURE
                    log.WriteLog("[INF] SDKHandler - Enable exposure: {0}", nParam1);
                    if (_isSoftwareTrigger == false)
                        Win32api.PostMessage(Hwnd, WM_XRAY_LED_ON, 0, 0);
                    break;

                case 7:  // IDET_EVT_TASK_STARTED
                    log.WriteLog("[INF] SDKHandler - Auto task started: [{0} - {1}] {2}", nEventID, nParam1, strMsg);
                    // Task start is posted to the window in every trigger mode.
                    Win32api.PostMessage(Hwnd, WM_XRAY_TASK_START, 0, 0);
                    break;
                // For task events, nParam1 picks which command the log line names; unknown values
                // get a generic log line.
                case 4:
                    switch (nParam1)
                    {
                        case 2:
                            log.WriteLog("[INF] SDKHandler[Cmd_Connect] - Connected.");
                            break;
                        case 3:
                            log.WriteLog("[INF] SDKHandler[Cmd_Disconnect] - Disconnected.");
                            break;
                        case 7:
                            log.WriteLog("[INF] SDKHandler[Cmd_SetCaliSubset] - Change Calibration Subset.");
                            break;
                        case 1002:
                            log.WriteLog("[INF] SDKHandler[Cmd_ClearAcq] - Acquisition.");
                            break;
                        case 1004:
                            log.WriteLog("[INF] SDKHandler[Cmd_StartAcq] - Acquisition start.");
                            break;
                        case 1005:
                            log.WriteLog("[INF] SDKHandler[Cmd_StopAcq] - Acquisition stop.");
                            break;
                        default:
                            log.WriteLog("[INF] SDKHandler[default] - Task info.: [{0} - {1}] {2}", nEventID, nParam1, strMsg);
                            break;
                    }
                    break;
                case 5:
                    // nParam2 holds the SDK error code turned into text, and nParam1 picks the
                    // message. Every error posts WM_XRAY_TASK_ERROR, but the default case leaves
                    // _lastErrorMessage unchanged.
                    string err = DetInstance.GetErrorInfo(nParam2);

                    switch (nParam1)
                    {
                        case 2:
                            _lastErrorMessage = string.Format("[ERR] SDKHandler[Cmd_Connect] - Connect error: {0}", err);
                            log.WriteLog("[ERR] SDKHandler[Cmd_Connect] - Connect error: {0}", err);
                            break;
                        case 3:
                            _lastErrorMessage = string.Format("[ERR] SDKHandler[Cmd_Disconnect] - Disconnect error: {0}", err);
                            log.WriteLog("[ERR] SDKHandler[Cmd_Disconnect] - Disconnect error: {0}", err);
                            break;
                        case 7:
                            _lastErrorMessage = string.Format("[ERR] SDKHandler[Cmd_Connect] - Change Calibration Subset error: {0}", err);
                            log.WriteLog("[ERR] SDKHandler[Cmd_Connect] - Change Calibration Subset error: {0}", err);
                            break;
                        case 1002:
                            _lastErrorMessage = string.Format("[ERR] SDKHandler[Cmd_ClearAcq] - Acquisition error: {0}", err);
                            log.WriteLog("[ERR] SDKHandler[Cmd_ClearAcq] - Acquisition error: {0}", err);
                            break;
                        case 1004:
                            _lastErrorMessage = string.Format("[ERR] SDKHandler[Cmd_StartAcq] - Acquisition start error: {0}", err);
                            log.WriteLog("[ERR] SDKHandler[Cmd_StartAcq] - Acquisition start error: {0}", err);
                            break;
                        case 1005:
                            _lastErrorMessage = string.Format("[ERR] SDKHandler[Cmd_StopAcq] - Acquisition stop error: {0}", err);
                            log.WriteLog("[ERR] SDKHandler[Cmd_StopAcq] - Acquisition stop error: {0}", err);
                            break;
                        default:
                            log.WriteLog("[WRN] SDKHandler[default] - Task warning.: [{0} - {1}] {2}", nEventID, nParam1, strMsg);
                            break;
                    }
                    Win32api.PostMessage(Hwnd, WM_XRAY_TASK_ERROR, 0, 0);
                    break;
                case 6:
                    // A cancelled task stores a warning as _lastErrorMessage and posts
                    // WM_XRAY_TASK_CANCEL to the window.
                    _lastErrorMessage = string.Format("[WRN] SDKHandler - Task been canceled.: [{0} - {1}] {2}", nEventID, nParam1, strMsg);
                    log.WriteLog("[WRN] SDKHandler - Task been canceled.: [{0} - {1}] {2}", nEventID, nParam1, strMsg);
                    Win32api.PostMessage(Hwnd, WM_XRAY_TASK_CANCEL, 0, 0);
                    break;
            }
        }
    }
}
