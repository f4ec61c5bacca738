using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace GalriTra.Tests.CdxImage
{
    using CdxImage = global::GalriTra.CdxImage;

    public class CdxImageTests
    {
        const int W = 40, H = 30;

        // a made 8-bit grey picture, taken into the image through the IPL buffer as a sensor frame
        static CdxImage Make( Func<int, int, byte> pixel ) {
            byte[] data = new byte[W * H];
            for( int y = 0; y < H; y++ )
                for( int x = 0; x < W; x++ ) data[y * W + x] = pixel( x, y );
            CdxImage image = new CdxImage();
            Assert.True( image.IplTransformFromRAWPtr( data, W, H, 8, 300, 300 ) );
            Assert.True( image.IplTransformToCxImage() );
            return image;
        }

        // grey levels as the display bitmap shows them
        static int[,] Pixels( CdxImage image ) {
            using( Bitmap bmp = image.GetDispImage( IntPtr.Zero ) ) {
                int[,] p = new int[bmp.Width, bmp.Height];
                for( int y = 0; y < bmp.Height; y++ )
                    for( int x = 0; x < bmp.Width; x++ ) p[x, y] = bmp.GetPixel( x, y ).R;
                return p;
            }
        }

        static int[,] Apply( CdxImage image, Func<CdxImage, bool> step ) {
            Assert.True( image.IplTransformFromCxImage() );
            Assert.True( step( image ) );
            Assert.True( image.IplTransformToCxImage() );
            image.IplDestroy();
            return Pixels( image );
        }

        static double Std( int[,] p, int x0, int x1 ) {
            double s = 0, s2 = 0; int n = 0;
            for( int y = 0; y < p.GetLength( 1 ); y++ )
                for( int x = x0; x < x1; x++ ) { s += p[x, y]; s2 += p[x, y] * p[x, y]; n++; }
            return Math.Sqrt( s2 / n - ( s / n ) * ( s / n ) );
        }

        static byte Noise( int x, int y ) { return (byte)( 100 + ( x * 7919 + y * 104729 ) % 41 - 20 ); }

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
                Assert.InRange( Pixels( loaded )[20, 10], 117, 123 );
            }
            File.Delete( file );
        }

        [Fact]
        public void LoadRefusesMissingFileAndUnknownContent() {
            string text = Path.Combine( Path.GetTempPath(), "cdximage_text.jpg" );
            File.WriteAllText( text, "not an image" );
            using( CdxImage image = new CdxImage() ) {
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
        public void LevelsFollowTheirSliders() {
            Assert.True( Apply( Make( ( x, y ) => 100 ), i => i.IplAdjustBrightnessAndContrast( 50, 0 ) )[5, 5] > 140 );
            int[,] contrast = Apply( Make( ( x, y ) => (byte)( x < 20 ? 100 : 150 ) ), i => i.IplAdjustBrightnessAndContrast( 0, 100 ) );
            Assert.True( contrast[30, 5] - contrast[5, 5] > 70 );
            Assert.True( Apply( Make( ( x, y ) => 100 ), i => i.IplAdjustGamma2Ext( 100 ) )[5, 5] > 140 );
            Assert.True( Apply( Make( ( x, y ) => 100 ), i => i.IplAdjustGamma2Ext( -60 ) )[5, 5] < 80 );
        }

        [Fact]
        public void InvertsAndStretchesGreyLevels() {
            int[,] inv = Apply( Make( ( x, y ) => (byte)( x < 20 ? 0 : 200 ) ), i => i.IplAdjustInvert() );
            Assert.Equal( new[] { 255, 55 }, new[] { inv[5, 5], inv[30, 5] } );
            int[,] exceptZero = Apply( Make( ( x, y ) => (byte)( x < 20 ? 0 : 200 ) ), i => i.IplAdjustInvertGrayLevelExceptZero() );
            Assert.Equal( new[] { 0, 55 }, new[] { exceptZero[5, 5], exceptZero[30, 5] } );
            int[,] stretch = Apply( Make( ( x, y ) => (byte)( 100 + x ) ), i => i.IplAdjustStretch( 1, 253, true ) );
            Assert.Equal( new[] { 1, 253 }, new[] { stretch[0, 0], stretch[W - 1, 0] } );
        }

        [Fact]
        public void FiltersRemoveNoiseAndSharpenEdges() {
            Assert.Equal( 100, Apply( Make( ( x, y ) => (byte)( x == 9 && y == 9 ? 255 : 100 ) ), i => i.IplFilterMedian( 3 ) )[9, 9] );
            double noisy = Std( Pixels( Make( Noise ) ), 0, W );
            Assert.True( Std( Apply( Make( Noise ), i => i.IplFilterFastNlMeansDenoising( 30f, 30f, 3, 7 ) ), 0, W ) < noisy / 2 );
            Assert.True( Std( Apply( Make( Noise ), i => i.IplFilterBilateral( 9, 75.0, 75.0 ) ), 0, W ) < noisy / 2 );
            int[,] sharp = Apply( Make( ( x, y ) => (byte)( x < 20 ? 100 : 150 ) ), i => i.IplFilterUnsharpMask( 1.2, 10, 1 ) );
            Assert.True( sharp[19, 5] < 100 && sharp[20, 5] > 150 && sharp[5, 5] == 100 );
        }

        [Fact]
        public void EnhancesLocalContrast() {
            Func<int, int, byte> flat = ( x, y ) => (byte)( 120 + ( x + y ) % 5 );
            Assert.True( Std( Apply( Make( flat ), i => i.IplAdjustAdaptiveHistogram( 5, 5, 2.0 ) ), 0, W ) > Std( Pixels( Make( flat ) ), 0, W ) * 2 );
            Func<int, int, byte> hazy = ( x, y ) => (byte)( 150 + ( x < 20 ? 0 : 60 ) );
            int[,] clear = Apply( Make( hazy ), i => i.SpcDeclouding( 15, 0.7f, 0.1f, 0.1f ) );
            Assert.True( clear[30, 5] - clear[5, 5] > 60 );
        }

        [Fact]
        public void MirrorsRotatesAndConverts() {
            Func<int, int, byte> corner = ( x, y ) => (byte)( x == 0 && y == 0 ? 255 : 0 );
            Assert.Equal( 255, Apply( Make( corner ), i => i.IplGeometryMirror( CdxMirrorType.Horizontal ) )[W - 1, 0] );
            Assert.Equal( 255, Apply( Make( corner ), i => i.IplGeometryMirror( CdxMirrorType.Vertical ) )[0, H - 1] );
            Assert.Equal( 255, Apply( Make( corner ), i => i.IplGeometryRotate180() )[W - 1, H - 1] );
            Assert.Equal( 255, Apply( Make( corner ), i => i.IplGeometryRotateRight() )[H - 1, 0] );
            Assert.Equal( 255, Apply( Make( corner ), i => i.IplGeometryRotateLeft() )[0, W - 1] );

            byte[] frame = new byte[W * H * 2];
            for( int n = 0; n < frame.Length; n += 2 ) { frame[n] = 0; frame[n + 1] = 0x80; }
            using( CdxImage image = new CdxImage() ) {
                Assert.False( image.IplTransformFromRAWPtr( frame, W, H * 2, 16, 50000, 50000 ) );
                Assert.True( image.IplTransformFromRAWPtr( frame, W, H, 16, 50000, 50000 ) );
                Assert.Equal( new[] { W, H, 16, 16, 1 }, new[] { image.IplGetWidth(), image.IplGetHeight(), image.IplGetBpp(), image.IplGetDepth(), image.IplGetChannel() } );
                Assert.True( image.IplConvertTo8bitGray() );
                Assert.Equal( 8, image.IplGetBpp() );
                image.IplTransformToCxImage();
                Assert.Equal( 128, Pixels( image )[3, 3] );
            }
        }

        [Fact]
        public void CopiesAndTakesBitmapsLikeTheSchickSensor() {
            CdxImage image = new CdxImage();
            using( Bitmap bmp = new Bitmap( W, H ) )
            using( CdxImage copy = new CdxImage() ) {
                using( Graphics g = Graphics.FromImage( bmp ) ) g.Clear( Color.FromArgb( 90, 90, 90 ) );
                IntPtr hbmp = bmp.GetHbitmap();
                Assert.True( image.CreateFromHbitmap( hbmp ) );
                image.ReleaseDispHandle( hbmp );
                image.SetXDpi( 1303 );
                image.SetGrayPalette();
                copy.Copy( ref image );
                Assert.Equal( new[] { W, H, 8, 1303 }, new[] { copy.GetWidth(), copy.GetHeight(), copy.GetBpp(), copy.GetXDpi() } );
                Assert.True( image.Destroy() );
                Assert.False( image.IsValid() );
                Assert.Equal( 90, Pixels( copy )[1, 1] );
            }
            image.Dispose();
        }

        [Fact]
        public void XrayProcessingAppliesOnlyTheStepsTheSectionTurnsOn() {
            string ini = Path.Combine( Path.GetTempPath(), "cdximage_proc.ini" );
            File.WriteAllText( ini, "[Other]\r\nMedianEnable=1\r\n[XrayPluto]\r\nVersion=2\r\nInvert=1\r\nMedianEnable=0\r\nMedianSize=3\r\n" );
            using( CdxImage image = Make( ( x, y ) => (byte)( x == 9 && y == 9 ? 255 : 100 ) ) ) {
                Assert.True( image.SpcXrayProcessingV2( ini, "XrayPluto", true ) );
                int[,] p = Pixels( image );
                Assert.Equal( new[] { 155, 0 }, new[] { p[5, 5], p[9, 9] } );
                Assert.False( image.SpcXrayProcessingV1( ini, "XraySchick", false ) );
            }
            File.Delete( ini );
        }
    }
}
