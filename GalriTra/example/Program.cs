/*
 * Loads an image, runs a fixed chain of Ipl processing steps on it and saves the result as JPEG,
 * returning 1 when the load or the save fails. The Ipl steps sit between IplTransformFromCxImage
 * and IplTransformToCxImage, followed by IplDestroy; that copy-in, process, copy-back, free order
 * is also used by MakeSample. When run with no arguments and the default input is missing,
 * MakeSample first writes a generated 16-bit TIF.
 */
using System;
using System.IO;
using GalriTra;

namespace CdxImageExample
{
    // Short example of CdxImage: load an image, process it as LanveZa does a sensor frame, save it.
    // Usage: CdxImageExample [input image] [output.jpg]; without an input a made 16-bit frame is used.
    static class Program
    {
        static int Main(string[] args)
        {
            string input = (args.Length > 0) ? args[0] : "cdx_sample.tif";
            string output = (args.Length > 1) ? args[1] : "cdx_processed.jpg";
            // The sample is made only when there are no arguments; a named input that is missing
            // makes Load fail and returns 1.
            if (args.Length == 0 && !File.Exists(input)) MakeSample(input);

            using (CdxImage image = new CdxImage())
            {
                if (!image.Load(input, CdxImageFormat.Unknown))
                {
                    Console.WriteLine("Cannot load {0}", input);
                    return 1;
                }
                Console.WriteLine("{0}: {1} x {2}, {3} bit", input, image.GetWidth(), image.GetHeight(), image.GetBpp());

                image.IplTransformFromCxImage();
                image.IplAdjustInvert();
                image.IplFilterMedian(5);
                // The upper stretch limit follows IplGetBpp, so it differs for 16-bit and 8-bit
                // data.
                image.IplAdjustStretch(1, (image.IplGetBpp() == 16) ? 65533 : 253, true);
                image.IplAdjustAdaptiveHistogram(8, 8, 2.0);
                image.IplFilterUnsharpMask(1.2, 10, 1);
                // The data is reduced to 8-bit gray before it is copied back, so the JPEG save and
                // the second printout both see 8-bit data.
                image.IplConvertTo8bitGray();
                image.IplTransformToCxImage();
                image.IplDestroy();

                if (!image.Save(output, CdxImageFormat.JPG))
                {
                    Console.WriteLine("Cannot save {0}", output);
                    return 1;
                }
                Console.WriteLine("{0}: {1} x {2}, {3} bit", output, image.GetWidth(), image.GetHeight(), image.GetBpp());
            }
            return 0;
        }

        // a 16-bit frame as a sensor gives it: three teeth (absorbing, so dark) on a bright field, with noise
        static void MakeSample(string file)
        {
            const int width = 480, height = 320;
            byte[] frame = new byte[width * height * 2];
            // A fixed seed gives the same noise and the same sample file on every run.
            Random random = new Random(1);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // The background falls by 60 per row, from 52000 at row 0 to 32860 at row 319.
                    double value = 52000 - 60 * y;
                    for (int tooth = 0; tooth < 3; tooth++)
                    {
                        // The teeth are ellipses centred at x 100, 240 and 380 and y 170, with
                        // half-widths of 55 and half-heights of 130. A point is inside one when r
                        // < 1.
                        double dx = (x - (100 + tooth * 140)) / 55.0, dy = (y - 170) / 130.0;
                        double r = dx * dx + dy * dy;
                        // The darkening is 32000 at a tooth centre and 14000 at its edge. At
                        // (100,170) this gives 41800 - 32000 = 9800 before noise.
                        if (r < 1) value -= 14000 + 18000 * (1 - r) * (1 - r);
                    }
                    // Noise lies in -1500..1499, and the sum is clamped to the 16-bit range
                    // 0..65535.
                    int v = Math.Max(0, Math.Min(65535, (int)(value + random.Next(-1500, 1500))));
                    // Each pixel is stored low byte first, two bytes per pixel.
                    frame[(y * width + x) * 2] = (byte)v;
                    frame[(y * width + x) * 2 + 1] = (byte)(v >> 8);
                }
            }
            using (CdxImage sample = new CdxImage())
            {
                sample.IplTransformFromRAWPtr(frame, width, height, 16, 300, 300);
                sample.IplTransformToCxImage();
                sample.IplDestroy();
                // The result of Save is ignored; if it fails, Main reports that it cannot load the
                // file.
                sample.Save(file, CdxImageFormat.TIF);
            }
        }
    }
}
