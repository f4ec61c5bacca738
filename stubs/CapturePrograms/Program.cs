// Stand-in for the external panorama/ceph capture programs that AlraRix starts for Acquire
// (CT\CDX_CT_PANO.exe, HD\CDX_HD_PANO.exe, HD\CDX_HD_CEPH.exe): no X-ray unit here, so it draws a
// generated picture for the asked posture and writes it as TIFF to the asked file.
// Command line: -path:"<file>" -amode:"pan|la|pa|ap|ca"
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CapturePrograms
{
    static class Program
    {
        static void Main(string[] args)
        {
            string path = "";
            string mode = "pan";
            foreach (string arg in args)
            {
                if (arg.StartsWith("-path:", StringComparison.OrdinalIgnoreCase)) { path = arg.Substring(6).Trim('"'); }
                if (arg.StartsWith("-amode:", StringComparison.OrdinalIgnoreCase)) { mode = arg.Substring(7).Trim('"').ToLower(); }
            }

            // A panorama is wide, a cephalo tall: a gray gradient with a bright shape in it.
            bool pano = (mode == "pan");
            int width = pano ? 1200 : 800;
            int height = pano ? 600 : 960;
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (LinearGradientBrush back = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.FromArgb(20, 20, 20), Color.FromArgb(90, 90, 90), 90f))
                {
                    g.FillRectangle(back, 0, 0, width, height);
                    g.FillEllipse(Brushes.LightGray, width / 6, height / 6, width * 2 / 3, height * 2 / 3);
                }
                // Saved through the imaging library, which takes the file name exactly as given.
                bitmap.Save(path, ImageFormat.Tiff);
            }
        }
    }
}
