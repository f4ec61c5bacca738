// Stand-in for the Pluto detector SDK's C# wrapper (iDetector.Detector over FpdSys.dll), with the
// constants its callers use. No detector is attached here: a work folder that holds the SDK's
// config.ini connects to one simulated hardware-trigger detector, which records its serial and
// connection in that config.ini. 2.5 s after it connects (XrayPluto.ScanDevice reports ready 1 s
// after it starts), once no dialog of the program is open (the operator exposes when the station
// shows ready, not over a message such as a licence refusal), its exposure comes by itself: the
// exposure enable and prohibit events (1005, 1004), then a generated 16-bit frame through the
// callback (event 1001).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using GalriTra.Common;

namespace iDetector
{
    public static class iDetConstValue
    {
        public enum iDET_CMD_TYPE
        {
            Cmd_Connect = 2,
            Cmd_Disconnect = 3,
            Cmd_ChangeCalibrateOption = 8,
            Cmd_SoftwareTrigger = 1006,
        }

        public enum iDET_ATTR
        {
            Det_Name = 1,
            Det_Desc,
            Det_Width,
            Det_Height,
            Det_BitDepth,
            Det_ID,
            Det_SerialNumber,
            Det_WorkMode,
            Det_CurCalFilePath,
            Det_CurCalOption,
            Det_FrameNumPerCapImage,
        }

        public enum iDET_WORK_MODE
        {
            Srv_Hardware = 0,
            Srv_Software = 1,
        }

        public enum iDET_CALIBRATE_OPR
        {
            iDET_CALIBRATE_OFFSET = 1,
            iDET_CALIBRATE_GAIN = 2,
            iDET_CALIBRATE_DEFECT = 4,
        }
    }

    public static class iDetTask
    {
        public enum Result
        {
            IDet_Succeed = 0,
            IDet_NoConfig = 1,
            IDet_NotConnected = 2,
            IDet_InvalidCommand = 3,
        }
    }

    public class Detector : IDisposable
    {
        private const string SerialNumber = "P2X0000001";
        private const int FrameWidth = 750;
        private const int FrameHeight = 1000;

        private string _workDir;
        private SdkCallbackEventHandler _callback;
        private bool _connected;
        private int _session;
        private int _calOption;

        private Ini ConfigIni
        {
            get { return new Ini(Path.Combine(_workDir, "config.ini")); }
        }

        /// <summary>
        /// Binds the instance to an SDK work folder, which must hold config.ini.
        /// </summary>
        public int Create(string workDir, SdkCallbackEventHandler callback)
        {
            if (!File.Exists(Path.Combine(workDir, "config.ini")))
            {
                return (int)iDetTask.Result.IDet_NoConfig;
            }
            _workDir = workDir;
            _callback = callback;
            return (int)iDetTask.Result.IDet_Succeed;
        }

        public int SyncInvoke(int cmd, int timeout)
        {
            return SyncInvoke(cmd, 0, timeout);
        }

        public int SyncInvoke(int cmd, int param, int timeout)
        {
            if (_workDir == null)
            {
                return (int)iDetTask.Result.IDet_NoConfig;
            }
            switch ((iDetConstValue.iDET_CMD_TYPE)cmd)
            {
                case iDetConstValue.iDET_CMD_TYPE.Cmd_Connect:
                    ConfigIni.WriteString("System", "Cfg_SN", SerialNumber);
                    ConfigIni.WriteString("Connection", "Cfg_USBConnStr", "USB:" + SerialNumber);
                    _connected = true;
                    int session = ++_session;
                    new Thread(() => Expose(session)) { IsBackground = true }.Start();
                    break;
                case iDetConstValue.iDET_CMD_TYPE.Cmd_Disconnect:
                    _connected = false;
                    break;
                case iDetConstValue.iDET_CMD_TYPE.Cmd_ChangeCalibrateOption:
                    if (!_connected) return (int)iDetTask.Result.IDet_NotConnected;
                    _calOption = param;
                    break;
                default:
                    return (int)iDetTask.Result.IDet_InvalidCommand;
            }
            Notify(4, cmd, 0, IntPtr.Zero);
            return (int)iDetTask.Result.IDet_Succeed;
        }

        /// <summary>
        /// Starts a command without waiting. A hardware-trigger detector takes no software trigger.
        /// </summary>
        public int Invoke(int cmd)
        {
            return (int)iDetTask.Result.IDet_InvalidCommand;
        }

        public int GetAttr(int attr, ref AttrResult result)
        {
            result = new AttrResult();
            switch ((iDetConstValue.iDET_ATTR)attr)
            {
                case iDetConstValue.iDET_ATTR.Det_Name: result.strVal = "Pluto"; break;
                case iDetConstValue.iDET_ATTR.Det_Desc: result.strVal = "Hardware-trigger detector (stand-in)"; break;
                case iDetConstValue.iDET_ATTR.Det_Width: result.nVal = FrameWidth; break;
                case iDetConstValue.iDET_ATTR.Det_Height: result.nVal = FrameHeight; break;
                case iDetConstValue.iDET_ATTR.Det_BitDepth: result.nVal = 16; break;
                case iDetConstValue.iDET_ATTR.Det_ID: result.strVal = "0002X"; break;
                case iDetConstValue.iDET_ATTR.Det_SerialNumber: result.strVal = _connected ? SerialNumber : ""; break;
                case iDetConstValue.iDET_ATTR.Det_WorkMode: result.nVal = (int)iDetConstValue.iDET_WORK_MODE.Srv_Hardware; break;
                case iDetConstValue.iDET_ATTR.Det_CurCalFilePath:
                    result.strVal = Path.Combine(Path.Combine(_workDir, "Correct"), ConfigIni.GetString("Calibration", "Cfg_DefaultSubset", "Default"));
                    break;
                case iDetConstValue.iDET_ATTR.Det_CurCalOption: result.nVal = _calOption; break;
                case iDetConstValue.iDET_ATTR.Det_FrameNumPerCapImage: result.nVal = 1; break;
                default: return (int)iDetTask.Result.IDet_InvalidCommand;
            }
            return (int)iDetTask.Result.IDet_Succeed;
        }

        public string GetErrorInfo(int errorCode)
        {
            return ((iDetTask.Result)errorCode).ToString();
        }

        public void Dispose()
        {
            _connected = false;
            _callback = null;
            _workDir = null;
        }

        private void Notify(int eventId, int param1, int ptrLen, IntPtr ptr)
        {
            SdkCallbackEventHandler callback = _callback;
            if (callback != null)
            {
                callback(eventId, 0, "", param1, 0, ptrLen, ptr);
            }
        }

        /// <summary>
        /// The exposure of one connection, unless it has been disconnected by then.
        /// </summary>
        private void Expose(int session)
        {
            Thread.Sleep(2500);
            while (DialogOpen() && _connected && session == _session) Thread.Sleep(100);
            if (!_connected || session != _session) return;
            Notify(1005, 0, 0, IntPtr.Zero);
            Thread.Sleep(200);
            Notify(1004, 0, 0, IntPtr.Zero);
            DeliverFrame();
        }

        /// <summary>
        /// Whether the program shows a modal dialog (a message box among them).
        /// </summary>
        private static bool DialogOpen()
        {
            try
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form.Modal) return true;
                }
                return false;
            }
            catch (InvalidOperationException)
            {
                return true;
            }
        }

        /// <summary>
        /// A generated exposure: a bright field, darker where a tooth-like shape absorbs.
        /// </summary>
        private void DeliverFrame()
        {
            short[] frame = new short[FrameWidth * FrameHeight];
            Random random = new Random();
            for (int y = 0; y < FrameHeight; y++)
            {
                for (int x = 0; x < FrameWidth; x++)
                {
                    double dx = (x - FrameWidth * 0.5) / (FrameWidth * 0.3);
                    double dy = (y - FrameHeight * 0.45) / (FrameHeight * 0.4);
                    double d = dx * dx + dy * dy;
                    double v = (d < 1.0) ? 12000 + 20000 * d : 52000;
                    frame[y * FrameWidth + x] = (short)(ushort)(v + random.Next(1500));
                }
            }

            IntPtr data = Marshal.AllocHGlobal(frame.Length * 2);
            Marshal.Copy(frame, 0, data, frame.Length);
            IRayImage image = new IRayImage { nWidth = FrameWidth, nHeight = FrameHeight, nBytesPerPixel = 2, pData = data };
            IntPtr pImage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IRayImage)));
            Marshal.StructureToPtr(image, pImage, false);
            Notify(1001, 0, Marshal.SizeOf(typeof(IRayImage)), pImage);
            Marshal.FreeHGlobal(pImage);
            Marshal.FreeHGlobal(data);
        }
    }
}
