/*
 * Drives a plate scanner through a native SDK called by P/Invoke, fitting it to the XrayBase
 * contract of open, authenticate, scan, stop and setup. OpenDevice fills a callback table with
 * delegates, marshals it into unmanaged memory and passes it to open_scanner_sdk. CloseDevice
 * frees that memory and zeroes the handle, which also serves as the open-session marker. The SDK
 * reports back through four callbacks that forward to the single object stored in
 * WrapperCruxcan.instance by the constructor. Status events set the open and ready flags and can
 * trigger authentication, progress events raise UpdateStatus, and a received 16-bit image is
 * processed and copied into _cdximage before ScanComplete fires.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace LanveZa
{
    internal class XrayCruxcan: XrayBase
    {
        #region DllImport
        /// <summary>
        /// Shared by every import in the SDK region, so the library location is set in one place.
        /// </summary>
        public const string DllPath = @"..\cruxcan_sdk.dll";
        /// <summary>
        /// The dir_path parameter of open_scanner_sdk overrides this with MarshalAs LPWStr, so the
        /// folder path is passed as UTF-16.
        /// </summary>
        public const CharSet DefCharSet = CharSet.Ansi;
        #region Folder Type
        /// <summary>
        /// Folder ids passed as nFolder to SHGetFolderPath through GetSpecialFolderPath.
        /// </summary>
        public const int CSIDL_DESKTOP = 0;
        public const int CSIDL_MYDOCUMENTS = 5;
        public const int CSIDL_PROGRAM_FILES = 38;
        public const int CSIDL_PROGRAM_FILES_COMMON = 43;
        public const int CSIDL_PROGRAM_FILES_COMMONX86 = 44;
        public const int CSIDL_PROGRAM_FILESX86 = 42;
        public const int CSIDL_MYPICTURES = 39;
        #endregion
        #region Cruxcan Function
        /// <summary>
        /// Takes the owner window as a 32-bit handle, a pointer to the marshalled callback table
        /// and the temporary image folder; true means the session opened.
        /// </summary>
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool open_scanner_sdk(Int32 hwnd, IntPtr cb_set, [MarshalAs(UnmanagedType.LPWStr)] string dir_path);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern void close_scanner_sdk();
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int request_image_list();
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int request_image(int index);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern SCANNER_STATUS get_scanner_status();
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_scan_progress();
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern IMAGE_RESOLUTION get_resolution();
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int show_image_list_dlg(int show);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int show_twain_main_dlg(int show);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_acquire_after_scan(long push_image);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int show_option_dlg(int show);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_scanner_information(ref SCANNER_INFO scanner_info);
        [DllImport(DllPath, CharSet = DefCharSet, CallingConvention = CallingConvention.Cdecl)]
        public static extern int delete_all_image_of_scanner();
        #endregion
        /// <summary>
        /// Writes into the caller's buffer, which must hold MAX_PATH (260) characters, the size
        /// GetSpecialFolderPath allocates.
        /// </summary>
        [DllImport("shell32")]
        public static extern Int32 SHGetFolderPath(
            IntPtr hwndOwner,
            int nFolder,
            IntPtr hToken,
            int dwFlags,
            StringBuilder pszPath);
        #endregion
        /// <summary>
        /// Holds the one object the SDK callbacks forward to; each constructor call overwrites it,
        /// so with two XrayCruxcan objects every event goes to the one built last.
        /// </summary>
        private class WrapperCruxcan
        {
            public static XrayCruxcan instance;
        }

        #region event
        public override event ScanCompleteEvent ScanComplete;
        public override event ScanAbortedEvent ScanAborted;
        public override event UpdateStatusEvent UpdateStatus;
        public override event UpdateProgressEvent UpdateProgress;
        /// <summary>
        /// Raised by AuthDevice with the S/N and whether it was accepted.
        /// </summary>
        public override event CheckSerialEvent CheckSerial;
        #endregion
        #region Properties
        public override string CtrlName
        {
            get { return "XrayCruxcan"; }
        }
        public override string DetectorName
        {
            get { return "Cruxcan"; }
        }
        #endregion
        #region Variable
        /// <summary>
        /// Set on the first AuthDevice call and never cleared in this class, so the S/N check runs
        /// at most once per object.
        /// </summary>
        private bool _isAuth = false;
        private SCANNER_STATUS _scannerStatus;
        /// <summary>
        /// Copied into native memory by OpenDevice; changing its delegates afterwards does not
        /// change the copy the SDK already holds.
        /// </summary>
        public CALLBACK_SET CallBackSet;
        /// <summary>
        /// Native callback table owned while a session is open; nonzero means open_scanner_sdk
        /// succeeded and CloseDevice has not yet freed it. OpenDevice and CloseDevice test this
        /// rather than _isOpen.
        /// </summary>
        private IntPtr _cbSet = IntPtr.Zero;
        #endregion
        #region Function
        /// <summary>
        /// The HRESULT is ignored; if nothing is written, the result is an empty string.
        /// </summary>
        public static string GetSpecialFolderPath(int folderType)
        {
            StringBuilder path = new StringBuilder(260);
            SHGetFolderPath(IntPtr.Zero, folderType, IntPtr.Zero, 0, path);
            return path.ToString();
        }
        #endregion
        #region Public Function
        /// <summary>
        /// Sets the base-class image defaults that DefaultImageProc reads (no flips, rotate code
        /// 0), then registers this object as the callback target.
        /// </summary>
        public XrayCruxcan()
        {
            _isAutoRotate = false;
            _isVerticalSensor = false;
            _defRotate = 0;
            _defFlipHorz = false;
            _defFlipVert = false;
            _isSetupAvailable = true;
            
            WrapperCruxcan.instance = this;
        }
        ~XrayCruxcan()
        {
        }
        public override void LoadConfiguration()
        {
        }
        public override void SaveConfiguration()
        {
        }
        public const float PIXEL_SIZE_SUPER = 0.025f;
        public const float PIXEL_SIZE_HIGH = 0.05f;
        /// <summary>
        /// Closes any live session first, needs the owning control for the wait cursor, and calls
        /// ClearAll before building the callbacks. Success means only that the SDK session opened:
        /// this class sets _isOpen true only when the ready status arrives. An exception is shown
        /// in a message box and returns fail, with the cursor still restored.
        /// </summary>
        public override unsafe int OpenDevice()
        {
            if (_cbSet != IntPtr.Zero)  this.CloseDevice();
            Control ctrl = Control.FromHandle(this.Hwnd);
            if (ctrl == null)  return Macros.FUNCTION_FAIL;
            this.ClearAll();

            GalriTra.Common.Log logging = Program.logging;
            System.Windows.Forms.Cursor preCursor = ctrl.Cursor;
            ctrl.Cursor = Cursors.WaitCursor;

            bool openResult = false;
            try
            {
                CallBackSet.scanner_status_event   = new ON_SCANNER_STATUS_EVENT(OnScannerStatusEvent);
                CallBackSet.image_rcv_done_event   = new ON_IMAGE_RCV_DONE_EVENT(this.OnImageRecvDoneEvent);
                CallBackSet.image_list_rcv_done_event = new ON_IMAGE_LIST_RCV_DONE_EVENT(this.OnImageListRecvDoneEvent);
                CallBackSet.image_progress_event   = new ON_IMAGE_PROGRESS_EVENT(this.OnImageProgressEvent);
                CallBackSet.twain_scan_event = new ON_TWAIN_SCAN_EVENT(this.OnTwainScanEvent);
                CallBackSet.twain_cancel_event = new ON_TWAIN_CANCEL_EVENT(this.OnTwainCancelEvent);

                // Temporary image folder under common application data; CreateDirectory also
                // creates any missing parent folders.
                String tmpFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                tmpFolder += @"\Cruxcan\TempImages\";
                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }

                // The callback table is marshalled into unmanaged memory before open_scanner_sdk
                // is called; the delegates themselves stay referenced through the CallBackSet
                // field of this instance. An open session keeps the table until CloseDevice.
                IntPtr cb_set = Marshal.AllocHGlobal(Marshal.SizeOf(CallBackSet));
                Marshal.StructureToPtr(CallBackSet, cb_set, false);
                openResult = open_scanner_sdk(this.Hwnd.ToInt32(), cb_set, tmpFolder);

                if (openResult)
                {
                    // The table passes to _cbSet only on success; on failure it is freed at once
                    // and _cbSet stays zero.
                    _cbSet = cb_set;
                    // Set Acquire-After-Scan
                    set_acquire_after_scan(1L);
                }
                else Marshal.FreeHGlobal(cb_set);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            logging.WriteLog("[INF] Cruxcan::OpenDevice - Open result: {0}", _isOpen.ToString());
            ctrl.Cursor = preCursor;
            return openResult ? Macros.FUNCTION_SUCCESS : Macros.FUNCTION_FAIL;
        }
        /// <summary>
        /// Returns fail without calling the SDK when no table is held or the control cannot be
        /// found.
        /// </summary>
        public override int CloseDevice()
        {
            if (_cbSet == IntPtr.Zero)  return Macros.FUNCTION_FAIL;
            Control ctrl = Control.FromHandle(this.Hwnd);
            if (ctrl == null)  return Macros.FUNCTION_FAIL;

            GalriTra.Common.Log logging = Program.logging;
            System.Windows.Forms.Cursor preCursor = ctrl.Cursor;
            ctrl.Cursor = Cursors.WaitCursor;

            // The SDK is closed before the callback table is freed, so the table outlives the
            // session that points to it.
            close_scanner_sdk();
            _isOpen = false;
            Marshal.FreeHGlobal(_cbSet);
            _cbSet = IntPtr.Zero;

            logging.WriteLog("[INF] Cruxcan::ClsoeDevice - Close.");
            ctrl.Cursor = preCursor;
            return Macros.FUNCTION_SUCCESS;
        }
        /// <summary>
        /// A failed CloseDevice (nothing open) is ignored; the result is OpenDevice's.
        /// </summary>
        public override int ResetDevice()
        {
            CloseDevice();
            return OpenDevice();
        }
        /// <summary>
        /// Accepts the device when its S/N has at least 7 characters and characters 4 to 6 equal
        /// P01, ignoring case. _isAuth is set before the open check, so even a call on a closed
        /// device makes every later call return fail at once.
        /// </summary>
        public override int AuthDevice()
        {
            if (this._isAuth)  return Macros.FUNCTION_FAIL;
            this._isAuth = true;
            GalriTra.Common.Log logging = Program.logging;

            if (!IsOpen)
            {
                logging.WriteLog("[ERR] Cruxcan::AuthDevice - Device is not opened.");
                return Macros.FUNCTION_FAIL;
            }
            string sn = this.GetSerialNumber();
            bool authResult = false;
            if (!String.IsNullOrEmpty(sn))
            {
                logging.WriteLog("[INF] Cruxcan::AuthDevice - S/N: {0}", sn);
                if (sn.Length >= 7)
                {
                    string code = sn.Substring(0, 3);
                    // With GetSerialNumber's layout, for example ABC-P01-123456, Substring(4, 3)
                    // is the middle part, P01.
                    if (String.Compare(sn.Substring(4, 3), "P01", /*ignoreCase*/true) == 0)
                    {
                        authResult = true;
                    }
                }
                else
                {
                    logging.WriteLog("[ERR] Cruxcan::AuthDevice - Device's S/N is short. S/N: {0}", sn);
                }
            }
            else
            {
                logging.WriteLog("[ERR] Cruxcan::AuthDevice - Device's S/N is empty.");
            }

            // Subscribers are told of every completed check, including an empty or short S/N with
            // false; the early returns for a repeat call or a closed device skip it.
            if (this.CheckSerial != null)  CheckSerial(sn, authResult);
            return authResult ? Macros.FUNCTION_SUCCESS : Macros.FUNCTION_FAIL;
        }
        /// <summary>
        /// Sends nothing to the SDK; it only marks the driver ready, and images arrive later
        /// through the receive callback.
        /// </summary>
        public override int ScanDevice()
        {
            if (!IsOpen)  return Macros.FUNCTION_FAIL;

            Program.logging.WriteLog("[INF] Cruxcan::ScanDevice - Scan start.");
            _isReady = true;

            return Macros.FUNCTION_SUCCESS;
        }
        /// <summary>
        /// Sends nothing to the SDK and leaves _isReady unchanged; it only logs when open and
        /// ready.
        /// </summary>
        public override int StopDevice()
        {
            if (!IsOpen)  return Macros.FUNCTION_FAIL;
            if (!IsReady)  return Macros.FUNCTION_SUCCESS;

            Program.logging.WriteLog("[INF] Cruxcan::StopDevice - Scan stop.");
            return Macros.FUNCTION_SUCCESS;
        }
        /// <summary>
        /// The dialog's return value is ignored; success is always reported.
        /// </summary>
        public override int SetupDevice()
        {
            Program.logging.WriteLog("[INF] Cruxcan::SetupDevice - Call cruxcan setup interface.");
            show_option_dlg(0x1);
            return Macros.FUNCTION_SUCCESS;
        }
        /// <summary>
        /// Applies flips before rotation, so a horizontal flip then a right turn differs from the
        /// reverse order. Rotate codes other than 1, 2 and 3 leave the orientation as is. An
        /// invalid image returns false unchanged.
        /// </summary>
        public override bool DefaultImageProc(GalriTra.CdxImage image)
        {
            if (!image.IsValid())  return false;

            image.IplTransformFromCxImage();

            // Flip horizontal.
            if (this._defFlipHorz)
            {
                image.IplGeometryMirror(GalriTra.CdxMirrorType.Horizontal);
            }
            // Flip vertical.
            if (this._defFlipVert)
            {
                image.IplGeometryMirror(GalriTra.CdxMirrorType.Vertical);
            }
            // Rotate
            switch (this._defRotate)
            {
                case 0x1:    // 90도 회전
                    image.IplGeometryRotateRight();
                    break;
                case 0x2:    // 180도 회전
                    image.IplGeometryRotate180();
                    break;
                case 0x3:    // 270도 회전
                    image.IplGeometryRotateLeft();
                    break;
            }
            // Gray reduction runs after the geometry steps, on the 16-bit data UpdateCruxcanImage
            // builds.
            image.IplConvertTo8bitGray();

            image.IplTransformToCxImage();
            image.IplDestroy();            
            return true;
        }
        public override void HandleWindowMessage(ref Message m)
        {
        }
        /// <summary>
        /// The S/N is built from the device identifier in the scanner information: model, labeler
        /// code and product number joined by hyphens (3, 3 and 6 characters). Empty when the
        /// scanner does not answer.
        /// </summary>
        public override unsafe string GetSerialNumber()
        {
            SCANNER_INFO info = new SCANNER_INFO();
            if (get_scanner_information(ref info) == 0)  return String.Empty;

            UDIStruct* udi = &info.udi;
            // With the 3-character model and a hyphen, the labeler code starts at index 4, the
            // position AuthDevice checks.
            string sn = String.Format("{0}-{1}-{2}", new string(udi->model, 0, 3), new string(udi->obl, 0, 3), new string(udi->pn, 0, 6));
            Program.logging.WriteLog("[INF] Cruxcan::GetSerialNumber - S/N: {0}", sn);
            return sn;
        }

        /// <summary>
        /// Maps each status to a localized text and colour and raises UpdateStatus; an unlisted
        /// status sends an empty text in blue. Ready sets _isOpen and takes _isReady from comparing
        /// AuthDevice's result with 0. Because AuthDevice checks only once per object, later ready
        /// events get its early fail code.
        /// </summary>
        public void UpdateCruxcanStatus(SCANNER_STATUS scannerStatus)
        {
            Color color = Color.Blue;
            string statusText = "";
            bool drawImg = false;

            if (scannerStatus == SCANNER_STATUS.ss_disconnected)
            {
                statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CRUXCAN_0", "Plate scan did not connect with.", true);
                color = Color.Red;
                // On disconnect both flags are cleared; the SDK session stays open until
                // CloseDevice closes it.
                this._isOpen = false;
                this._isReady = false;
            }
            else if (scannerStatus == SCANNER_STATUS.ss_waiting)
            {

                statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CRUXCAN_1", "Searching for device. Please wait ...", true);
                color = Color.Black;
            }
            else if (scannerStatus == SCANNER_STATUS.ss_ready)
            {
                statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CRUXCAN_2", "Plate scan is connected.", true);
                this._isOpen = true;
                this._isReady = AuthDevice() != 0;
            }
            else if (scannerStatus == SCANNER_STATUS.ss_transfer)
            {
                statusText = Program.GetLanguageText("ERROR", "IDS_ERROR_CRUXCAN_3", "Downloading... Please wait...", true);
                color = Color.Black;
            }

            // Stored before UpdateStatus is raised, so handlers see the new status.
            this._scannerStatus = scannerStatus;
            if (this.UpdateStatus != null)  this.UpdateStatus(statusText, color, /*isUseableImageButton*/false, drawImg);
        }
        /// <summary>
        /// Copies the native pixel buffer into managed memory, derives the DPI from the resolution
        /// and builds a 16-bit image. Example: width 1000 and height 1500 give stride 2000 and
        /// 3,000,000 bytes.
        /// </summary>
        public unsafe void UpdateCruxcanImage(CRUXCAN_IMAGE* cruxcanImage)
        {
            try
            {
                GalriTra.Common.Log logging = Program.logging;
                GalriTra.CdxImage newImage = new GalriTra.CdxImage();

	            int width = cruxcanImage->width;
	            int height = cruxcanImage->height;
	            // Two bytes per pixel and no row padding; the copy reads exactly width × height
	            // 16-bit samples from image_data.
	            int stride = width * 2;
	            int size = stride * height;
	            Byte[] buffer = new byte[size];
	            Marshal.Copy(new IntPtr(cruxcanImage->image_data), buffer, 0, size);

                IMAGE_RESOLUTION resolution = cruxcanImage->image_resolution;
                // Only the low byte of the resolution is tested: 0 gives pixel size 0.025 and dpi
                // 1000 / 0.025 = 40000; any other value gives 0.05 and 20000.
                float pixelSize = ((byte)(resolution) == 0) ? XrayCruxcan.PIXEL_SIZE_SUPER : XrayCruxcan.PIXEL_SIZE_HIGH;
                int dpi = (int)(1000 / pixelSize);

                logging.WriteLog("[INF] Cruxcan::UpdateImage - Image info. width: {0}, height: {1}, pixel size: {2:F6}", width, height, pixelSize);
	            // The image is built with the 16-bit depth and the DPI above; when this fails
	            // nothing is copied into _cdximage, and the log line and ScanComplete below report
	            // the failure.
	            bool result = newImage.IplTransformFromRAWPtr(buffer, width, height, 16, dpi, dpi);
	            if(result)
	            {
		            newImage.IplTransformToCxImage();
		            newImage.IplDestroy();
		            // DefaultImageProc begins with IplTransformFromCxImage, so the raw data is
		            // first moved into the CxImage form and the Ipl copy released.
		            DefaultImageProc(newImage);
		            // Placed in _cdximage before ScanComplete is raised; DefaultImageProc's return
		            // value is not checked.
		            _cdximage.Copy(ref newImage);
	            }

                logging.WriteLog("[INF] Cruxcan::Notification - Acquire image result: {0}", result.ToString());
                if (this.ScanComplete != null)  this.ScanComplete(/*success*/result);
            }
            catch (Exception e)
            {
                // An exception thrown before ScanComplete shows its message and skips the event.
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// The received list is not read; its arrival only opens the SDK's image list dialog.
        /// </summary>
        public unsafe void UpdateCruxcanList(IMAGE_LIST* imageList)
        {
            show_image_list_dlg(/*show*/0x1);
        }
        /// <summary>
        /// Pads progress to at least two digits, so 5 shows as Downloading 05%..., sent in black.
        /// Unlike the status texts, it is not localized.
        /// </summary>
        public void UpdateCruxcanProgress(int progress)
        {
            Color color = Color.Black;
            string statusText = String.Format("Downloading {0:D2}%...", progress);
            bool drawImg = false;

            if (UpdateStatus != null)  UpdateStatus(statusText, color, /*isUseableImageButton*/false, drawImg);
        }
        #endregion
        #region Callback Function
        /// <summary>
        /// Called by the SDK through the callback table; it forwards to the instance held in
        /// WrapperCruxcan.instance, not to the instance that opened the device.
        /// </summary>
        public static void OnScannerStatusEvent(SCANNER_STATUS scannerStatus)
        {
            XrayCruxcan.WrapperCruxcan.instance.UpdateCruxcanStatus(scannerStatus);
        }
        /// <summary>
        /// The instance callbacks also forward to WrapperCruxcan.instance, so the object whose
        /// delegate was registered need not be the one that handles the event.
        /// </summary>
        public unsafe void OnImageRecvDoneEvent(CRUXCAN_IMAGE* cruxcanImage)
        {
            XrayCruxcan.WrapperCruxcan.instance.UpdateCruxcanImage(cruxcanImage);
        }
        public unsafe void OnImageListRecvDoneEvent(IMAGE_LIST* imageList)
        {
            XrayCruxcan.WrapperCruxcan.instance.UpdateCruxcanList(imageList);
        }
        public void OnImageProgressEvent(int progress)
        {
            XrayCruxcan.WrapperCruxcan.instance.UpdateCruxcanProgress(progress);
        }

        /// <summary>
        /// Both TWAIN callbacks are registered in the callback table but do nothing.
        /// </summary>
        public unsafe void OnTwainScanEvent(sbyte* fileName)
        {
        }
        public void OnTwainCancelEvent()
        {
        }
        #endregion
    }
}
