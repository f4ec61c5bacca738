// Stand-in for the Suni intraoral X-ray sensor driver that XraySuni drives (open, serial, arm with the
// acquisition settings, raw frame after the exposure). No sensor is attached here: an armed sensor
// "exposes" after the integration time and hands back a generated 12-bit frame.
using System;
using System.Threading;

namespace SuniSensor
{
    public delegate void ImageReadyHandler(byte[] data, int width, int height, int bpp, float micronsPerPixel);

    public class Sensor
    {
        public const int WIDTH = 1000, HEIGHT = 1400;
        public const float PIXEL_MICRONS = 20.0f;

        private Timer _exposure;
        private int _sensitivity, _threshold;
        private bool _binned, _open;

        public event ImageReadyHandler ImageReady;

        public string SerialNumber { get; private set; }

        public bool Open()
        {
            _open = true;
            SerialNumber = "SUNI-" + Environment.MachineName;
            return true;
        }

        public void Close()
        {
            Disarm();
            _open = false;
        }

        /// <summary>Arms the sensor; the frame follows integrationTime ms later on a worker thread.</summary>
        public bool Arm(int sensitivity, int threshold, int integrationTime, bool binned)
        {
            if (!_open) return false;
            Disarm();
            _sensitivity = sensitivity;
            _threshold = threshold;
            _binned = binned;
            _exposure = new Timer(Expose, null, Math.Max(integrationTime, 1), Timeout.Infinite);
            return true;
        }

        public void Disarm()
        {
            Timer t = _exposure;
            _exposure = null;
            if (t != null) t.Dispose();
        }

        private void Expose(object state)
        {
            if (_exposure == null) return;
            _exposure = null;
            int bin = _binned ? 2 : 1, w = WIDTH / bin, h = HEIGHT / bin;
            byte[] data = new byte[w * h * 2];
            double gain = Math.Max(_sensitivity, 1) / 50.0;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    // A bright oval (the tooth) over a dark-to-light gradient, offset by the dark threshold.
                    double dx = (x - w / 2.0) / (w * 0.3), dy = (y - h / 2.0) / (h * 0.4);
                    double v = 600 + 1200.0 * y / h + (dx * dx + dy * dy < 1 ? 1800 : 0);
                    int p = Math.Min(4095, (int)(v * gain) + _threshold);
                    data[(y * w + x) * 2] = (byte)p;
                    data[(y * w + x) * 2 + 1] = (byte)(p >> 8);
                }
            }
            ImageReadyHandler handler = ImageReady;
            if (handler != null) handler(data, w, h, 16, PIXEL_MICRONS * bin);
        }
    }
}
