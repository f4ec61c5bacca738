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
        static int Main(string[] args)
        {
            string path = "";
            string mode = "pan";
            foreach (string arg in args)
            {
                if (arg.StartsWith("-path:", StringComparison.OrdinalIgnoreCase)) { path = arg.Substring(6).Trim('"'); }
                if (arg.StartsWith("-amode:", StringComparison.OrdinalIgnoreCase)) { mode = arg.Substring(7).Trim('"').ToLower(); }
            }
            if (path.Length == 0) { Console.Error.WriteLine("usage: -path:\"<file>\" -amode:\"pan|la|pa|ap|ca\""); return 1; }

            // A panorama is wide, a cephalo tall; the exposure is a gray gradient with brighter shapes.
            bool pano = (mode == "pan");
            int width = pano ? 1200 : 800;
            int height = pano ? 600 : 960;
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                using (LinearGradientBrush back = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.FromArgb(20, 20, 20), Color.FromArgb(90, 90, 90), 90f))
                {
                    g.FillRectangle(back, 0, 0, width, height);
                }
                Random random = new Random(mode.GetHashCode());
                if (pano)
                {
                    // two arches of teeth
                    for (int i = 0; i < 16; i++)
                    {
                        int x = 100 + i * 62;
                        int lift = (int)(60 * Math.Sin(Math.PI * i / 15));
                        int shade = 170 + random.Next(60);
                        using (SolidBrush tooth = new SolidBrush(Color.FromArgb(shade, shade, shade)))
                        {
                            g.FillEllipse(tooth, x, 120 + lift, 48, 150);
                            g.FillEllipse(tooth, x, 330 - lift, 48, 150);
                        }
                    }
                }
                else
                {
                    // skull, or a hand for the carpus posture
                    using (SolidBrush bone = new SolidBrush(Color.FromArgb(200, 200, 200)))
                    {
                        if (mode == "ca")
                        {
                            for (int i = 0; i < 5; i++) { g.FillRectangle(bone, 180 + i * 90, 150 + Math.Abs(2 - i) * 60, 50, 420); }
                            g.FillEllipse(bone, 160, 520, 480, 330);
                        }
                        else
                        {
                            g.FillEllipse(bone, 120, 100, mode == "la" ? 600 : 560, 700);
                            g.FillEllipse(Brushes.Gray, 260, 300, 120, 90);
                            if (mode != "la") { g.FillEllipse(Brushes.Gray, 420, 300, 120, 90); }
                        }
                    }
                }
                for (int i = 0; i < 4000; i++)
                {
                    int x = random.Next(width), y = random.Next(height);
                    Color c = bitmap.GetPixel(x, y);
                    int v = Math.Max(0, Math.Min(255, c.R + random.Next(-20, 21)));
                    bitmap.SetPixel(x, y, Color.FromArgb(v, v, v));
                }
                // Saved through the imaging library, which takes the file name exactly as given.
                bitmap.Save(path, ImageFormat.Tiff);
            }
            return 0;
        }
    }
}
