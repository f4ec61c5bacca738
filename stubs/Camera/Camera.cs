// Stand-in for the intraoral camera: its video driver (live frames, recording) and the serial line
// of its handpiece capture button. No camera API is in the repository; this one draws a moving
// picture, takes button presses from the program's standard input (one line, one press) or from
// PressButton, and records the frames to an MJPEG AVI file.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace GarmeBex
{
    public delegate void CameraFrameHandler(Bitmap frame);

    public class Camera
    {
        public const int FrameWidth = 640, FrameHeight = 480, FrameRate = 15;

        private static Thread _serialThread;
        private static event Action ButtonPressed;

        private System.Windows.Forms.Timer _timer;
        private AviWriter _avi;
        private int _frameNo;

        /// <summary>Raised on the thread that opened the camera; the handler owns the bitmap.</summary>
        public event CameraFrameHandler FrameReceived;
        /// <summary>Raised on the serial line's thread.</summary>
        public event CameraSerialEventHandler SerialEvent;
        public event CameraSerialLogHandler SerialLog;

        public bool Recording { get { return _avi != null; } }

        public bool Open()
        {
            _timer = new System.Windows.Forms.Timer { Interval = 1000 / FrameRate };
            _timer.Tick += (s, e) => NextFrame();
            _timer.Start();

            ButtonPressed += PressButton;
            if (_serialThread == null)
            {
                _serialThread = new Thread(ReadSerialLine) { IsBackground = true };
                _serialThread.Start();
            }
            SerialLog?.Invoke("Camera opened (stand-in)");
            return true;
        }

        public void Close()
        {
            ButtonPressed -= PressButton;
            StopRecord();
            if (_timer != null) _timer.Dispose();
            _timer = null;
            SerialLog?.Invoke("Camera closed");
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int Fd; public short Events, Revents; }

        [DllImport("libc")]
        private static extern int poll(ref PollFd fd, uint count, int timeoutMs);

        /// <summary>
        /// Each line on standard input presses the button. The thread waits in poll with a timeout,
        /// never in a read of an open, silent pipe: mono at exit could not always interrupt such a
        /// read, and the waiting thread kept the program alive after its window closed.
        /// </summary>
        private static void ReadSerialLine()
        {
            Stream stdin = Console.OpenStandardInput();
            byte[] buffer = new byte[256];
            PollFd fd = new PollFd { Fd = 0, Events = 1 };   // POLLIN
            for (int n = 1; n > 0; )
            {
                if (poll(ref fd, 1, 200) <= 0) continue;
                n = stdin.Read(buffer, 0, buffer.Length);
                for (int i = 0; i < n; i++)
                    if (buffer[i] == '\n') ButtonPressed?.Invoke();
            }
        }

        /// <summary>The handpiece's capture button.</summary>
        public void PressButton()
        {
            SerialLog?.Invoke("Capture button pressed");
            SerialEvent?.Invoke(this, new CameraSerialEventArgs(CameraSerialEventArgs.EVENT_CAPTURE));
        }

        public bool StartRecord(string fileName)
        {
            StopRecord();
            _avi = new AviWriter(fileName, FrameWidth, FrameHeight, FrameRate);
            return true;
        }

        public void StopRecord()
        {
            if (_avi != null) _avi.Close();
            _avi = null;
        }

        private void NextFrame()
        {
            Bitmap frame = DrawFrame(_frameNo++);
            if (_avi != null) _avi.AddFrame(frame);
            if (FrameReceived != null) FrameReceived(frame);
            else frame.Dispose();
        }

        /// <summary>A colour gradient turning with time and a bright spot circling over it.</summary>
        private static Bitmap DrawFrame(int frameNo)
        {
            var bmp = new Bitmap(FrameWidth, FrameHeight);
            var rect = new Rectangle(0, 0, FrameWidth, FrameHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var back = new LinearGradientBrush(rect, Color.DarkRed, Color.Pink, frameNo * 4 % 360f))
            {
                g.FillRectangle(back, rect);
                double a = frameNo * 0.1;
                int x = (int)(FrameWidth / 2 + 180 * Math.Cos(a)), y = (int)(FrameHeight / 2 + 140 * Math.Sin(a));
                g.FillEllipse(Brushes.WhiteSmoke, x - 50, y - 50, 100, 100);
                using (var font = new Font("Tahoma", 16))
                    g.DrawString(string.Format("{0:HH:mm:ss.fff}  #{1}", DateTime.Now, frameNo), font, Brushes.White, 10, 10);
            }
            return bmp;
        }
    }
}
