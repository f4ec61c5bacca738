/*
 * Drives one sensor through the XrayBase lifecycle. OpenDevice creates a SuniSensor.Sensor and
 * hooks its ImageReady event, and ScanDevice arms it with the settings held in _param.
 * OnImageReady then turns the raw frame into a CdxImage, runs DefaultImageProc on it, copies it
 * into the base's _cdximage and raises ScanComplete. LoadConfiguration and SaveConfiguration move
 * _param to and from the Suni section of _configFile, so the values loaded before ScanDevice are
 * the ones armed. The base flags _isOpen and _isReady track an open and an armed sensor;
 * CloseDevice and StopDevice disarm it. AuthDevice works only on an open device and checks its
 * serial number against a licence file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalriTra;
using GalriTra.Common;

namespace LanveZa
{
    /// <summary>
    /// Driver for the Suni sensor, the default module. The sensor is armed by ScanDevice with the
    /// acquisition settings of its config file and hands back a raw frame after the exposure.
    /// </summary>
    class XraySuni : XrayBase
    {
        /// <summary>
        /// Section that holds all four acquisition keys; loading and saving both use it, so a new
        /// name would leave values saved under the old one unread.
        /// </summary>
        public const string SUNI_SECTION = "Suni";

        /// <summary>
        /// Created anew by every OpenDevice. While it is still null, CloseDevice and StopDevice
        /// return ERROR_FAILURE and GetSerialNumber returns an empty string.
        /// </summary>
        private SuniSensor.Sensor _sensor;
        private XraySuniParam _param = new XraySuniParam();

        public override event ScanCompleteEvent ScanComplete;
        public override event ScanAbortedEvent ScanAborted;
        public override event UpdateStatusEvent UpdateStatus;
        public override event UpdateProgressEvent UpdateProgress;
        /// <summary>
        /// Raised only by AuthDevice, with the serial number and whether it matched.
        /// </summary>
        public override event CheckSerialEvent CheckSerial;

        public override string CtrlName
        {
            get { return "XraySuni"; }
        }
        public override string DetectorName
        {
            get { return "Suni"; }
        }

        /// <summary>
        /// _defRotate 0 matches no case of the switch in DefaultImageProc, and both flips are off,
        /// so frames keep the sensor's orientation unless these are changed.
        /// </summary>
        public XraySuni()
        {
            _isAutoRotate = true;
            _isVerticalSensor = false;
            _defRotate = 0;
            _defFlipHorz = false;
            _defFlipVert = false;
        }

        /// <summary>
        /// Acquisition settings, read from and written to the config file.
        /// </summary>
        public XraySuniParam Param
        {
            get { return _param; }
            set { _param = value; }
        }

        public override void LoadConfiguration()
        {
            Ini ini = new Ini(_configFile);
            // Each value falls back to its default when its key is absent, so a config file
            // without a Suni section arms with 50, 100, 1000 and unbinned.
            _param.Sensitivity = ini.GetInt(SUNI_SECTION, "Sensitivity", 50);
            _param.Threshold = ini.GetInt(SUNI_SECTION, "Threshold", 100);
            _param.IntegrationTime = ini.GetInt(SUNI_SECTION, "IntegrationTime", 1000);
            _param.Binned = ini.GetIntBool(SUNI_SECTION, "Binned", false);
        }

        public override void SaveConfiguration()
        {
            Ini ini = new Ini(_configFile);
            ini.WriteInt(SUNI_SECTION, "Sensitivity", _param.Sensitivity);
            ini.WriteInt(SUNI_SECTION, "Threshold", _param.Threshold);
            ini.WriteInt(SUNI_SECTION, "IntegrationTime", _param.IntegrationTime);
            ini.WriteIntBool(SUNI_SECTION, "Binned", _param.Binned);
        }

        public override int OpenDevice()
        {
            // Reopening closes first, so the previous sensor is disarmed and closed before a new
            // instance replaces it.
            if (IsOpen)
            {
                CloseDevice();
            }

            ClearAll();

            Log log = Program.logging;
            _sensor = new SuniSensor.Sensor();
            // Without this subscription ScanDevice would still arm the sensor, but no frame would
            // reach _cdximage and ScanComplete would never be raised.
            _sensor.ImageReady += new SuniSensor.ImageReadyHandler(OnImageReady);
            _isOpen = _sensor.Open();
            log.WriteLog("[INF] Suni::OpenDevice - Open result: {0}", _isOpen.ToString());

            // On failure the red "no sensor" status is shown only when someone listens; the
            // ERROR_FAILURE return does not depend on it.
            if (_isOpen == false && UpdateStatus != null)
            {
                UpdateStatus(Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_1", "No sensor connected.", false), Color.Red, true, false);
            }

            return (!_isOpen) ? Define.ERROR_FAILURE : Define.ERROR_SUCCESS;
        }

        public override int CloseDevice()
        {
            // Returns failure only when no sensor was ever created. Closing one that is already
            // closed still calls Disarm and Close and reports success.
            if (_sensor == null)
            {
                return Define.ERROR_FAILURE;
            }

            _sensor.Disarm();
            _sensor.Close();
            // Clearing both flags makes every IsOpen-gated method refuse until OpenDevice succeeds
            // again.
            _isOpen = false;
            _isReady = false;
            Program.logging.WriteLog("[INF] Suni::CloseDevice - Close result: True");

            return Define.ERROR_SUCCESS;
        }

        public override int ResetDevice()
        {
            // The close result is ignored, so the reset succeeds exactly when the reopen does.
            CloseDevice();
            return OpenDevice();
        }

        /// <summary>
        /// Compares the sensor serial with the decrypted licence file, BioSSL.dll, found in the
        /// folder above the startup path. The result is raised through CheckSerial and returned.
        /// </summary>
        public override int AuthDevice()
        {
            Log log = Program.logging;
            if (IsOpen == false)
            {
                log.WriteLog("[ERR] Suni::AuthDevice - Device is not opened.");
                return Define.ERROR_FAILURE;
            }

            string sn = GetSerialNumber();
            // An empty serial is also what GetSerialNumber returns for a closed device, so that
            // case fails here too.
            if (String.IsNullOrEmpty(sn))
            {
                log.WriteLog("[ERR] Suni::AuthDevice - Sensor ID is empty.");
                return Define.ERROR_FAILURE;
            }

            // GetDirectoryName of the startup path gives its parent folder; a startup path ending
            // in App\bin is searched as App\BioSSL.dll.
            string snPath = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "BioSSL.dll");
            if (!File.Exists(snPath))
            {
                log.WriteLog("[ERR] Suni::AuthDevice - Serial number file is not found.");
                return Define.ERROR_FAILURE;
            }

            byte[] fileBytes = File.ReadAllBytes(snPath);
            // The bytes are copied to unmanaged memory for the native call, and that block is
            // freed after the call whether or not it succeeded.
            IntPtr pInBuffer = Marshal.AllocHGlobal(fileBytes.Length);
            Marshal.Copy(fileBytes, 0, pInBuffer, fileBytes.Length);

            IntPtr pOutBuff = IntPtr.Zero;
            uint decryptLen = 0;
            byte[] decryptBytes = null;
            // A non-zero return counts as success. Only then is the output copied into
            // decryptBytes and released with Crypt32FreeData, so a zero return leaves decryptBytes
            // null and the check fails.
            if (0 != CryptSdk.CryptDll.Crypt32DecryptData(pInBuffer, (uint)fileBytes.Length, ref pOutBuff, ref decryptLen))
            {
                decryptBytes = new byte[decryptLen];
                Marshal.Copy(pOutBuff, decryptBytes, 0, (int)decryptLen);
                CryptSdk.CryptDll.Crypt32FreeData(out pOutBuff);
            }
            Marshal.FreeHGlobal(pInBuffer);

            // The bytes are read as text in the system's default code page, and sn is used as a
            // regular expression with case ignored; serial "ab12" passes for a file that contains
            // "AB12" anywhere.
            bool bMatch = decryptBytes != null && Regex.IsMatch(Encoding.Default.GetString(decryptBytes), sn, RegexOptions.IgnoreCase);
            if (bMatch)
            {
                log.WriteLog("[INF] Suni::AuthDevice - Authentication successful.");
            }
            else
            {
                log.WriteLog("[ERR] Suni::AuthDevice - Registered serial number is not found.");
            }

            // Raised for both outcomes, but not on the early returns for a closed device, an empty
            // serial or a missing file.
            if (CheckSerial != null)
            {
                CheckSerial(sn, bMatch);
            }

            return (!bMatch) ? Define.ERROR_FAILURE : Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Arms the sensor with the current settings; the image arrives through OnImageReady.
        /// </summary>
        public override int ScanDevice()
        {
            if (IsOpen == false)
            {
                return Define.ERROR_FAILURE;
            }

            Program.logging.WriteLog("[INF] Suni::ScanDevice - Scan start.");
            // The four settings go to Arm in this order. _isReady keeps the result until
            // OnImageReady, StopDevice or CloseDevice clears it.
            _isReady = _sensor.Arm(_param.Sensitivity, _param.Threshold, _param.IntegrationTime, _param.Binned);
            if (UpdateStatus != null)
            {
                if (_isReady)
                {
                    UpdateStatus(Program.GetLanguageText("ERROR", "IDS_ERROR_CDR_7", "Ready to acquire, please take image now", false), Color.Blue, false, false);
                }
                else
                {
                    UpdateStatus(Program.GetLanguageText("ERROR", "IDS_ERROR_UNKNOWN", "Unknown error.", false), Color.Red, true, false);
                }
            }

            return _isReady ? Define.ERROR_SUCCESS : Define.ERROR_FAILURE;
        }

        public override int StopDevice()
        {
            // The line is logged before the null check, so every call is logged, including ones
            // that then fail.
            Program.logging.WriteLog("[INF] Suni::StopDevice - Scan stop.");
            if (_sensor == null)
            {
                return Define.ERROR_FAILURE;
            }
            // Needs only an existing sensor, not an open one, so it can follow CloseDevice without
            // failing.
            _sensor.Disarm();
            _isReady = false;
            return Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// The settings are edited through FormSetupSuni, so there is no driver page.
        /// </summary>
        public override int SetupDevice()
        {
            return Define.ERROR_SUCCESS;
        }

        /// <summary>
        /// Stretches a 16-bit frame when processing is on, then mirrors, rotates and converts to
        /// 8-bit gray.
        /// </summary>
        public override bool DefaultImageProc(CdxImage image)
        {
            if (false == image.IsValid())
            {
                return false;
            }

            // Everything below works on the Ipl copy made here; the CxImage changes only when
            // IplTransformToCxImage writes the result back.
            image.IplTransformFromCxImage();
            if (_defImageProc && image.GetBpp() == 16)
            {
                // The stretch range comes from the Ipl depth; a depth of 16 gives nbpp 65536, so
                // the stretch gets 1 and 65534.
                int nbpp = 1 << image.IplGetBpp();
                image.IplAdjustStretch(1, nbpp - 2, true);
            }
            // Mirrors run before rotation, so the flip flags act on the sensor's axes and not on
            // the displayed ones.
            if (_defFlipHorz)
            {
                image.IplGeometryMirror(CdxMirrorType.Horizontal);
            }
            if (_defFlipVert)
            {
                image.IplGeometryMirror(CdxMirrorType.Vertical);
            }
            // 1 turns right, 2 turns by 180 and 3 turns left; any other value, 0 included, leaves
            // the orientation as it is.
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
            // The conversion to 8-bit gray comes last, so the stretch and geometry steps still see
            // full depth.
            image.IplConvertTo8bitGray();
            image.IplTransformToCxImage();
            image.IplDestroy();

            return true;
        }

        /// <summary>
        /// Does nothing; this driver gets its frames through the sensor's ImageReady event, not
        /// through window messages.
        /// </summary>
        public override void HandleWindowMessage(ref Message m)
        {

        }

        public override string GetSerialNumber()
        {
            // Returns an empty string whenever the device is closed, even if a sensor object still
            // exists.
            if (_sensor != null && IsOpen)
            {
                Program.logging.WriteLog("[INF] Suni::GetSerialNumber - S/N: {0}", _sensor.SerialNumber);
                return _sensor.SerialNumber;
            }

            return String.Empty;
        }

        /// <summary>
        /// Raised by the sensor, off the UI thread, with the raw frame of one exposure.
        /// </summary>
        private void OnImageReady(byte[] data, int width, int height, int bpp, float micronsPerPixel)
        {
            Log log = Program.logging;
            // Cleared first, so after one frame the driver counts as not armed until ScanDevice
            // runs again.
            _isReady = false;

            // Pixels per metre from the pixel pitch, e.g. 20 um gives 50000.
            int dpi = (int)(1000000.0f / micronsPerPixel);
            log.WriteLog("[INF] Suni::ImageReady - Image info. width: {0}, height: {1}, bpp: {2}, pixel size: {3:F1}um", width, height, bpp, micronsPerPixel);

            CdxImage image = new CdxImage();
            // When the raw transform fails, _cdximage keeps the previous frame, yet ScanComplete
            // is still raised, with false.
            bool result = image.IplTransformFromRAWPtr(data, width, height, bpp, dpi, dpi);
            if (result)
            {
                // The Ipl copy is written back and freed because DefaultImageProc builds its own
                // Ipl copy from the CxImage.
                image.IplTransformToCxImage();
                image.IplDestroy();
                DefaultImageProc(image);
                _cdximage.Copy(ref image);
            }
            log.WriteLog("[INF] Suni::ImageReady - Acquire image result: {0}", result.ToString());

            // Handlers run on the same thread as this callback, not on the UI thread.
            if (ScanComplete != null)
            {
                ScanComplete(result);
            }
        }
    }
}
