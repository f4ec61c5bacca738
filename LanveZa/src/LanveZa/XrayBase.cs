using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using GalriTra;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Xml.Serialization;

namespace LanveZa
{
    /// <summary>
    /// Xray Device 컨트롤 클래스.
    /// </summary>
    abstract class XrayBase
    {
        #region Windows Message Declare

        /// <summary>
        /// Application-defined window messages that driver code posts to Hwnd; their values must
        /// match on both the sending and receiving sides.
        /// </summary>
        public const int WM_USER = 0x400;
        public const int CDXWM_XRAY_PREPARE_DEVICE = (WM_USER + 42000);
        public const int CDXWM_XRAY_READY_DEVICE = (WM_USER + 42001);
        public const int CDXWM_XRAY_DETECT_IMAGE = (WM_USER + 42002);
        public const int CDXWM_XRAY_READ_IMAGE = (WM_USER + 42003);
        public const int CDXWM_XRAY_DEVICE_CANCEL = (WM_USER + 42100);
        public const int CDXWM_XRAY_DEVICE_ERROR = (WM_USER + 42101);

        /// <summary>
        /// The same messages under the names the detector events post them with.
        /// </summary>
        public const int WM_XRAY_TASK_START = CDXWM_XRAY_PREPARE_DEVICE;
        public const int WM_XRAY_LED_ON = CDXWM_XRAY_READY_DEVICE;
        public const int WM_XRAY_LED_OFF = CDXWM_XRAY_DETECT_IMAGE;
        public const int WM_XRAY_TASK_CANCEL = CDXWM_XRAY_DEVICE_CANCEL;
        public const int WM_XRAY_TASK_ERROR = CDXWM_XRAY_DEVICE_ERROR;

        #endregion


        #region Member Variables

        protected string _statusMessage = "";
        protected string _lastErrorMessage = "";

        protected IntPtr _hwnd = System.IntPtr.Zero;
        /// <summary>
        /// An image object exists from construction; ExistScanImage reports whether it holds valid
        /// data, not whether it is null.
        /// </summary>
        protected CdxImage _cdximage = new CdxImage();

        protected bool _defImageProc = true;

        /// <summary>
        /// 설정 파일 경로.
        /// </summary>
        protected string _configFile = "";

        /// <summary>
        /// 주어진 변수를 이용하여 자동으로 이미지 회전하도록 처리.
        /// </summary> 
        protected bool _isAutoRotate = true;
        protected bool _isSetupAvailable = true;

        /// <summary>
        /// 촬영한 원영상 저장 여부.
        /// </summary> 
        protected bool _saveOrgImage = false;

        protected int _defRotate = 0;
        protected bool _defFlipHorz = false;
        protected bool _defFlipVert = false;

        /// <summary>
        /// 연결여부 반환.
        /// </summary>
        protected bool _isOpen = false;

        /// <summary>
        /// 촬상 준비 여부 반환.
        /// </summary>
        protected bool _isReady = false;

        protected bool _isVerticalSensor = false;

        #endregion

        #region Event Define

        /// <summary>
        /// Scan Complete event.
        /// </summary>
        public abstract event ScanCompleteEvent ScanComplete;

        /// <summary>
        /// Scan aborted event.
        /// </summary>
        public abstract event ScanAbortedEvent ScanAborted;

        /// <summary>
        /// Update status event.
        /// </summary>
        public abstract event UpdateStatusEvent UpdateStatus;

        /// <summary>
        /// Update progress status event.
        /// </summary>
        public abstract event UpdateProgressEvent UpdateProgress;

        /// <summary>
        /// Check serial event.
        /// </summary>
        public abstract event CheckSerialEvent CheckSerial;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Opens a detector.
        /// </summary>
        public abstract int OpenDevice();

        /// <summary>
        /// Closes a detector.
        /// </summary>
        public abstract int CloseDevice();
        public abstract int ResetDevice();

        /// <summary>
        /// Starts a scan of the pending image sequence.
        /// </summary>
        public abstract int ScanDevice();

        /// <summary>
        /// Aborts the current scanning operation.
        /// </summary>
        public abstract int StopDevice();

        /// <summary>
        /// Runs the Setup property page of the driver.
        /// </summary>
        public abstract int SetupDevice();
        /// <summary>
        /// Like the other device operations, returns an int status code defined by each driver.
        /// </summary>
        public abstract int AuthDevice();

        /// <summary>
        /// 이미지 후처리함수.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public abstract bool DefaultImageProc(CdxImage image);

        /// <summary>
        /// Derived drivers receive the owning form's window messages here, including the
        /// CDXWM_XRAY_* codes.
        /// </summary>
        public abstract void HandleWindowMessage(ref Message m);
        public abstract string GetSerialNumber();
        public abstract void LoadConfiguration();
        public abstract void SaveConfiguration();

        #endregion

        #region Constructor & Destructor

        protected XrayBase()
        {
            // The driver settings file defaults to LanveZa.ini in the executable's own folder,
            // unlike cdx.ini, which is one level above.
            _configFile = Path.Combine(Application.StartupPath, "LanveZa.ini");
        }

        /// <summary>
        /// The finalizer releases the image data through ClearAll when the object is collected.
        /// </summary>
        ~XrayBase()
        {
            ClearAll();
        }

        /// <summary>
        /// 변수 초기화
        /// </summary>
        public void ClearAll()
        {
            _statusMessage = "";
            // Destroy is called only on a valid image, so ClearAll can run more than once.
            if (_cdximage != null && _cdximage.IsValid())
            {
                _cdximage.Destroy();
            }
        }

        #endregion

        #region Utility Methods
        /// <summary>
        /// 확장 진단 장치에서 그레이 스케일 256 팔레트 고정.
        /// </summary>
        /// <param name="image">
        /// 비트맵 핸들.
        /// </param>
        public static void SetGrayscalePalette(Bitmap image)
        {
            ColorPalette pal = image.Palette;
            // Assumes an 8-bit indexed bitmap whose palette has at least 256 entries; other
            // formats make the indexing fail.
            for (int i = 0; i < 256; i++)
            {
                pal.Entries[i] = Color.FromArgb(i, i, i);
            }
            // The palette property returns a copy, so the edited palette must be assigned back to
            // take effect.
            image.Palette = pal;
        }

        /// <summary>
        /// 파일 버전과 수정 날짜 문자열 반환.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <returns></returns>
        public static string GetFileVersionString(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return "";
            }
            if (!File.Exists(filePath))
            {
                return "";
            }

            try
            {
                FileVersionInfo ffvi = FileVersionInfo.GetVersionInfo(filePath);
                DateTime lastModifyTime = File.GetLastWriteTime(filePath);
                return string.Format("{0} [Date : {1}]", ffvi.FileVersion, lastModifyTime.ToShortDateString());
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static Boolean SearchPnpDevice(string vid, string pid)
        {
            ManagementObjectCollection mocPnPDevice;
            // WMI queries all Plug and Play devices; vid and pid are compared without regard to
            // case against the four characters after VID_ and PID_.
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity"))
                {
                    mocPnPDevice = searcher.Get();
                }
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI: no device is found.
                return false;
            }
            using (mocPnPDevice)
            {
                foreach (ManagementObject pnpDevice in mocPnPDevice)
                {
                    using (pnpDevice)
                    {
                        // Entries whose deviceid is null make ToString throw here.
                        var deviceId = pnpDevice["deviceid"].ToString();
                        int idx = deviceId.IndexOf("VID_");
                        if (idx != -1)
                        {
                            // Taking four characters after VID_ throws if the ID ends early; the same
                            // holds for PID_. If an ID has VID_ but no PID_, idxp is -1 and the PID is
                            // read from the start of the string instead.
                            string VID = deviceId.Substring(idx + 4).Substring(0, 4);
                            int idxp = deviceId.IndexOf("PID_");
                            string PID = deviceId.Substring(idxp + 4).Substring(0, 4);
                            var cmpvid = String.Compare(vid, VID, true);
                            var cmppid = String.Compare(pid, PID, true);
                            if (cmpvid == 0)
                            {
                                // An empty pid matches any device with the given vendor ID; for example,
                                // vid "1234" with pid "" matches every VID_1234 device.
                                if (String.IsNullOrEmpty(pid))
                                {
                                    return true;
                                }
                                else
                                {
                                    if (cmppid == 0)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region Public Methods & Properties

        public virtual string CtrlName
        {
            get
            {
                return "XrayBase";
            }
        }

        public virtual string DetectorName
        {
            get
            {
                return "Unknown";
            }
        }

        public IntPtr Hwnd
        {
            get
            {
                return _hwnd;
            }

            set
            {
                _hwnd = value;
            }
        }

        public string StatusMessage
        {
            get
            {
                return _statusMessage;
            }
        }

        public string LastErrorMessage
        {
            get
            {
                return _lastErrorMessage;
            }
        }

        /// <summary>
        /// 스캔 이미지.
        /// </summary>
        public CdxImage ScanImage
        {
            get
            {
                return _cdximage;
            }
        }

        public bool ExistScanImage
        {
            get
            {
                return _cdximage.IsValid();
            }
        }

        /// <summary>
        /// The IsOpen property indicates whether the Xray is opened.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
        }

        /// <summary>
        /// The IsReady property indicates whether the Xray is Ready.
        /// </summary>
        public bool IsReady
        {
            get
            {
                return _isReady;
            }
        }

        public bool IsAutoRotate
        {
            get
            {
                return _isAutoRotate;
            }
        }

        public bool IsVerticalSensor
        {
            get
            {
                return _isVerticalSensor;
            }
        }

        public bool IsSetupAvailable
        {
            get
            {
                return _isSetupAvailable;
            }
        }

        /// <summary>
        /// Gets and Sets a value indicating whether to flip the image horizontally as the default method of image post-processing.
        /// </summary>
        public bool DefaultFlipHorz
        {
            get
            {
                return _defFlipHorz;
            }
            set
            {
                _defFlipHorz = value;
            }
        }

        /// <summary>
        /// Gets and Sets a value indicating whether to flip the image vertically as the default method of image post-processing.
        /// </summary>
        public bool DefaultFlipVert
        {
            get
            {
                return _defFlipVert;
            }
            set
            {
                _defFlipVert = value;
            }
        }

        /// <summary>
        /// Gets and Sets the default rotation setting after image post-processing.
        /// </summary>
        public int DefaultRotate
        {
            get
            {
                return _defRotate;
            }
            set
            {
                _defRotate = value;
            }
        }

        /// <summary>
        /// Gets and Sets whether the default image post-processing is applied.
        /// </summary>
        public bool DefImageProc
        {
            get
            {
                return _defImageProc;
            }
            set
            {
                _defImageProc = value;
            }
        }

        /// <summary>
        /// Gets and Sets INI file name.
        /// </summary>
        public string ConfigFile
        {
            get
            {
                return _configFile;
            }
            set
            {
                _configFile = value;
            }
        }

        #endregion
    }
}
