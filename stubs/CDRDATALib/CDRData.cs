// Stand-in for the CDR image data library (CDRData.dll, COM library CDRDATALib): the data factory,
// the image that CDRXrayLib's AcquireImage fills, and the view set item it takes.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CDRDATALib
{
    public interface ICDRDataFactory
    {
        ICDRImage CreateUnassignedImage();
    }

    public class CDRDataFactoryClass : ICDRDataFactory
    {
        public ICDRImage CreateUnassignedImage()
        {
            return new CDRImageClass();
        }
    }

    public interface CDRViewSetItem
    {
    }

    public class CDRViewSetItemClass : CDRViewSetItem
    {
    }

    /// <summary>
    /// Stands in for the OLE picture of an image: Handle is a bitmap handle (GDI+ HBITMAP).
    /// </summary>
    public class PictureDisp
    {
        public IntPtr Handle { get; internal set; }
    }

    public interface ICDRImage
    {
        double MicronsPerPixel { get; }
        int Width { get; }
        int Height { get; }
        PictureDisp Picture { get; }
    }

    public class CDRImageClass : ICDRImage
    {
        // Sensor size 2: 1000 x 750 pixels at 19.5 micrometres.
        private const int SensorWidth = 1000;
        private const int SensorHeight = 750;

        public double MicronsPerPixel { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public PictureDisp Picture { get; private set; }

        /// <summary>
        /// Fills the image with a generated exposure: a bright field darkened by two tooth-like
        /// shapes, with the given bit depth scaled into the 8-bit picture.
        /// </summary>
        internal void Expose(int bits)
        {
            Width = SensorWidth;
            Height = SensorHeight;
            MicronsPerPixel = 19.5;

            int levels = 1 << bits;
            Random random = new Random();
            byte[] pixels = new byte[Width * Height * 3];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    double v = levels * (0.85 - 0.2 * x / Width);
                    for (int t = 0; t < 2; t++)
                    {
                        double dx = (x - Width * 0.45) / (Width * 0.4);
                        double dy = (y - Height * (0.3 + 0.4 * t)) / (Height * 0.17);
                        if (dx * dx + dy * dy < 1.0)
                        {
                            v -= levels * (0.45 - 0.25 * (dx * dx + dy * dy));
                        }
                    }
                    v += random.Next(levels / 64);
                    byte g = (byte)(Math.Max(0, Math.Min(levels - 1, (int)v)) * 256 / levels);
                    int i = (y * Width + x) * 3;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = g;
                }
            }

            using (Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb))
            {
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                for (int y = 0; y < Height; y++)
                {
                    Marshal.Copy(pixels, y * Width * 3, data.Scan0 + y * data.Stride, Width * 3);
                }
                bitmap.UnlockBits(data);
                Picture = new PictureDisp { Handle = bitmap.GetHbitmap() };
            }
        }
    }
}
