/*
 * Checks the image wrapper directly. Pictures are built as raw 8-bit or 16-bit frames, passed
 * through the IPL buffer and converted back, then read through the display bitmap. The tests cover
 * saving and loading each file format, and refusing a missing file, non-image content or an
 * invalid image. They also run a fixed processing chain on a 16-bit frame and check that
 * settings-driven processing reads only the named section.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace GalriTra.Tests.CdxImage
{
    using CdxImage = global::GalriTra.CdxImage;

    public class CdxImageTests
    {
        /// <summary>
        /// Small sizes keep each test quick; with x * 6 the widest column, 39, gives 234, which
        /// still fits in a byte.
        /// </summary>
        const int W = 40, H = 30;

        // a made 8-bit grey picture, taken into the image through the IPL buffer as a sensor frame
        static CdxImage Make( Func<int, int, byte> pixel ) {
            // Row-major, one byte per pixel: pixel (x, y) sits at y * W + x.
            byte[] data = new byte[W * H];
            for( int y = 0; y < H; y++ )
                for( int x = 0; x < W; x++ ) data[y * W + x] = pixel( x, y );
            CdxImage image = new CdxImage();
            // 8 bits per pixel at 300 × 300 dpi; the TIF test reads the 300 back.
            Assert.True( image.IplTransformFromRAWPtr( data, W, H, 8, 300, 300 ) );
            Assert.True( image.IplTransformToCxImage() );
            return image;
        }

        // grey levels as the display bitmap shows them
        static int[,] Pixels( CdxImage image ) {
            // The picture is grey, so R alone gives each level.
            using( Bitmap bmp = image.GetDispImage( IntPtr.Zero ) ) {
                int[,] p = new int[bmp.Width, bmp.Height];
                for( int y = 0; y < bmp.Height; y++ )
                    for( int x = 0; x < bmp.Width; x++ ) p[x, y] = bmp.GetPixel( x, y ).R;
                return p;
            }
        }

        [Theory]
        [InlineData( CdxImageFormat.JPG, ".jpg" )]
        [InlineData( CdxImageFormat.TIF, ".tif" )]
        [InlineData( CdxImageFormat.BMP, ".bmp" )]
        [InlineData( CdxImageFormat.PNG, ".png" )]
        public void SavesAndLoadsEachFormat( CdxImageFormat format, string ext ) {
            string file = Path.Combine( Path.GetTempPath(), "cdximage_roundtrip" + ext );
            using( CdxImage image = Make( ( x, y ) => (byte)( x * 6 ) ) )
                Assert.True( image.Save( file, format ) );
            using( CdxImage loaded = new CdxImage() ) {
                Assert.True( loaded.Load( file, format ) );
                Assert.Equal( new[] { W, H, 8 }, new[] { loaded.GetWidth(), loaded.GetHeight(), loaded.GetBpp() } );
                if( format == CdxImageFormat.TIF ) Assert.Equal( 300, loaded.GetXDpi() );
                // Column 20 of the x * 6 ramp holds 120; the range of ±3 leaves room for JPEG's
                // lossy round trip.
                Assert.InRange( Pixels( loaded )[20, 10], 117, 123 );
            }
            File.Delete( file );
        }

        [Fact]
        public void LoadRefusesMissingFileAndUnknownContent() {
            string text = Path.Combine( Path.GetTempPath(), "cdximage_text.jpg" );
            File.WriteAllText( text, "not an image" );
            using( CdxImage image = new CdxImage() ) {
                // A missing file and text content both fail, the image stays invalid, and saving
                // an invalid image fails too.
                Assert.False( image.Load( Path.Combine( Path.GetTempPath(), "cdximage_none.tif" ), CdxImageFormat.TIF ) );
                Assert.False( image.Load( text, CdxImageFormat.JPG ) );
                Assert.False( image.IsValid() );
                Assert.False( image.Save( text, CdxImageFormat.TIF ) );
            }
            using( CdxImage image = Make( ( x, y ) => 9 ) )
                Assert.False( image.Save( text, CdxImageFormat.Unknown ) );
            File.Delete( text );
        }

        [Fact]
        public void RunsThePlutoSensorChain() {
            // XrayPluto's fixed chain on a 16-bit frame, dark on the left, bright on the right
            byte[] frame = new byte[W * H * 2];
            // Two bytes per pixel with only the second one set: columns 0–19 get 0x20 there and
            // columns 20–39 get 0x80, four times as much.
            for( int n = 0; n < W * H; n++ ) frame[n * 2 + 1] = (byte)( n % W < 20 ? 0x20 : 0x80 );
            using( CdxImage image = new CdxImage() ) {
                Assert.True( image.IplTransformFromRAWPtr( frame, W, H, 16, 50000, 50000 ) );
                // The && chain stops at the first step that returns false, so one assert fails if
                // any step fails.
                Assert.True( image.IplAdjustInvert() && image.IplAdjustStretch( 1, 65533, true ) && image.IplFilterMedian( 5 )
                    && image.IplFilterFastNlMeansDenoising( 3.0f, 3.0f, 3, 3 ) && image.SpcDeclouding( 15, 0.7f, 0.1f, 0.1f )
                    && image.IplAdjustInvert() && image.IplAdjustInvertGrayLevelExceptZero() && image.IplAdjustGamma2Ext( -60 )
                    && image.IplFilterUnsharpMask( 1.2f, 10, 1 ) && image.IplFilterBilateral( 9, 75.0, 75.0 )
                    && image.IplAdjustStretch( 1, 65533, true ) && image.IplAdjustAdaptiveHistogram( 5, 5, 2.0 )
                    && image.IplConvertTo8bitGray() && image.IplTransformToCxImage() );
                Assert.Equal( new[] { W, H, 8 }, new[] { image.GetWidth(), image.GetHeight(), image.GetBpp() } );
                int[,] p = Pixels( image );
                // The chain reverses the order: the darker left half must come out more than 100
                // levels brighter than the right.
                Assert.True( p[5, 5] > p[35, 5] + 100 );
            }
        }

        [Fact]
        public void XrayProcessingAppliesOnlyTheStepsTheSectionTurnsOn() {
            string ini = Path.Combine( Path.GetTempPath(), "cdximage_proc.ini" );
            // The other section turns median on only to show it is ignored; the named section
            // enables sharpening and leaves median off.
            File.WriteAllText( ini, "[Other]\r\nMedianEnable=1\r\n[XrayPluto]\r\nVersion=2\r\nSharpenFilterEnable=1\r\nSharpenFilterStrength=1\r\nMedianEnable=0\r\nMedianSize=3\r\n" );
            using( CdxImage image = Make( ( x, y ) => (byte)( x == 9 && y == 9 ? 255 : 100 ) ) ) {
                Assert.True( image.SpcXrayProcessingV2( ini, "XrayPluto", true ) );
                int[,] p = Pixels( image );
                // The flat area stays 100 and the lone dot keeps 255, so no median removed it,
                // while sharpening drives the dot's left neighbour to 0.
                Assert.Equal( new[] { 100, 255, 0 }, new[] { p[5, 5], p[9, 9], p[8, 9] } );
                // The older entry point fails for a section the file lacks.
                Assert.False( image.SpcXrayProcessingV1( ini, "XraySchick", false ) );
            }
            File.Delete( ini );
        }
    }
}
