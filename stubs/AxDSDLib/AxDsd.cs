// Stand-in for the Soredex Dsd ActiveX control (Dsd.ocx, interop AxDSDLib) that XrayOptime drives.
// No plate scanner is attached here: once an image store is set, a plate is "inserted" a moment later
// (StatusEvent), ActivateScan reads it out (EndOfImage), and GetImageStore writes a generated picture
// to the image store file as a BMP.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace AxDSDLib
{
    public class _DDsdEvents_EndOfImageEvent
    {
        public int scanStatus;
        public _DDsdEvents_EndOfImageEvent(int scanStatus) { this.scanStatus = scanStatus; }
    }

    public class _DDsdEvents_StatusEventEvent
    {
        public int scannerStatus;
        public _DDsdEvents_StatusEventEvent(int scannerStatus) { this.scannerStatus = scannerStatus; }
    }

    public delegate void _DDsdEvents_EndOfImageEventHandler(object sender, _DDsdEvents_EndOfImageEvent e);
    public delegate void _DDsdEvents_StatusEventEventHandler(object sender, _DDsdEvents_StatusEventEvent e);

    /// <summary>
    /// Derives from Control, unlike the AxImp-generated AxDSDLib.AxDsd, which derives from AxHost;
    /// so no ActiveX control is created or hosted, and the scanner calls below are answered by this
    /// class alone.
    /// </summary>
    public class AxDsd : Control
    {
        private const int SoS_OK = 1, SoS_BADPARM = 2, SoS_ALREADYOPENED = 4, SoS_INVALIDPATH = 5, SoS_NOTOPEN = 6,
            SoS_CONNECTED = 9, SoS_PLATEINSERTED = 12;
        public const int WIDTH = 800, HEIGHT = 1000, PIXEL_MICRONS = 40;

        private readonly Timer _plate = new Timer { Interval = 1500 };
        private readonly Timer _readout = new Timer { Interval = 500 };
        private bool _open;
        private string _store = "";
        private int _imageCount;

        public event _DDsdEvents_EndOfImageEventHandler EndOfImage;
        public event _DDsdEvents_StatusEventEventHandler StatusEvent;

        public AxDsd()
        {
            _plate.Tick += (s, e) => { _plate.Stop(); RaiseStatus(SoS_PLATEINSERTED); };
            _readout.Tick += (s, e) =>
            {
                _readout.Stop();
                if (EndOfImage != null) EndOfImage(this, new _DDsdEvents_EndOfImageEvent(SoS_OK));
            };
        }

        public long OpenScanner(int model, int imageFormat, string workDir)
        {
            if (_open) return SoS_ALREADYOPENED;
            if (!Directory.Exists(workDir)) return SoS_INVALIDPATH;
            _open = true;
            BeginInvoke(new Action(() => RaiseStatus(SoS_CONNECTED)));
            return SoS_OK;
        }

        /// <summary>Sets the file the next image is stored to and waits for a plate.</summary>
        public long SetImageStore(string path)
        {
            if (string.IsNullOrEmpty(path)) return SoS_BADPARM;
            _store = path;
            _plate.Stop();
            if (_open) _plate.Start();
            return SoS_OK;
        }

        public long ActivateScan(int options)
        {
            if (!_open) return SoS_NOTOPEN;
            _readout.Start();
            return SoS_OK;
        }

        public string GetImageStore()
        {
            using (Bitmap bmp = new Bitmap(WIDTH, HEIGHT, PixelFormat.Format24bppRgb))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 40))
            {
                // A light plate with a darker gradient and a bright oval; each readout is numbered.
                _imageCount++;
                using (var bg = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, WIDTH, HEIGHT), Color.FromArgb(40, 40, 40), Color.FromArgb(150, 150, 150), 90f))
                {
                    g.FillRectangle(bg, 0, 0, WIDTH, HEIGHT);
                }
                g.FillEllipse(Brushes.Gainsboro, WIDTH / 4, HEIGHT / 6 + 20 * (_imageCount % 5), WIDTH / 2, HEIGHT / 2);
                g.DrawString("#" + _imageCount, font, Brushes.White, 20, 20);
                Directory.CreateDirectory(Path.GetDirectoryName(_store));
                bmp.Save(_store, ImageFormat.Bmp);
            }
            return _store;
        }

        /// <summary>Image size as the high word width, low word height.</summary>
        public int GetImageSize() { return (WIDTH << 16) | HEIGHT; }

        public int GetPixelSize() { return (PIXEL_MICRONS << 16) | PIXEL_MICRONS; }

        public string GetDeviceSerialNumber() { return _open ? "OPTIME-" + Environment.MachineName : ""; }

        public long DiscardImage()
        {
            if (File.Exists(_store)) File.Delete(_store);
            return SoS_OK;
        }

        public long ActivateSetup(int options)
        {
            if (!_open) return SoS_NOTOPEN;
            MessageBox.Show("Scanner: " + GetDeviceSerialNumber() + "\nImage store: " + _store, "Scanner setup");
            return SoS_OK;
        }

        public long CloseScanner()
        {
            if (!_open) return SoS_NOTOPEN;
            _plate.Stop();
            _readout.Stop();
            _open = false;
            return SoS_OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _plate.Dispose();
                _readout.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RaiseStatus(int status)
        {
            if (StatusEvent != null) StatusEvent(this, new _DDsdEvents_StatusEventEvent(status));
        }
    }
}
