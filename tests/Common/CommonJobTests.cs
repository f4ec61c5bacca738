/*
 * Exercises the shared helpers, one job per test: language lookup with fallback, the daily log
 * file, zipping and unzipping with an escaping entry refused, and running a program for its exit
 * code. Further tests cover a UNC path check, a struct layout, and rectangle fitting and colour
 * inversion, with files kept in fresh random folders under the temporary path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using GalriTra.Common;
using Xunit;

namespace GalriTra.Tests.Common
{
    public class CommonJobTests
    {
        private static string TempDir() {
            string dir = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
            Directory.CreateDirectory( dir );
            return dir;
        }

        [Fact]
        public void LanguageTextFromFileOrDefault() {
            string path = Path.Combine( TempDir(), "cdx_kor.lng" );
            // Saved as UTF-8 without a byte-order mark; the Help value holds a backslash and an n,
            // which the lookup turns into a newline when asked to.
            File.WriteAllText( path, "[FormXray]\r\nSave=저장\r\nHelp=line1\\nline2\r\n", new UTF8Encoding( false ) );
            IniLanguage lang = new IniLanguage( path );
            Assert.Equal( "저장", lang.GetLanguageText( "FormXray", "Save", "Save" ) );
            Assert.Equal( "line1\nline2", lang.GetLanguageText( "FormXray", "Help", "", true ) );
            // A key missing from the file returns the given default.
            Assert.Equal( "Exit", lang.GetLanguageText( "FormXray", "Exit", "Exit" ) );

            lang.ChangeLanguageFile( path + ".missing" );
            // After switching to a file that does not exist, every lookup returns its default.
            Assert.Equal( "Save", lang.GetLanguageText( "FormXray", "Save", "Save" ) );
        }

        [Fact]
        public void LogWritesTheDailyFile() {
            Log log = new Log();
            log.WriteLog( "[INF] {0} {1}", "test", 7 );
            string name = Path.GetFileNameWithoutExtension( Application.ExecutablePath );
            // The log lives beside the executable under LOG, in year and month folders, named
            // after the executable and the day.
            string expected = Path.Combine( Application.StartupPath, "LOG", DateTime.Today.ToString( "yyyy" ),
                DateTime.Today.ToString( "MM" ), name + "_" + DateTime.Today.ToString( "yyyyMMdd" ) + ".log" );
            Assert.Contains( "[INF] test 7", File.ReadAllText( expected, Encoding.Default ) );
            // A log created with false writes nothing.
            new Log( false ).WriteLog( "not written" );
            Assert.DoesNotContain( "not written", File.ReadAllText( expected, Encoding.Default ) );
        }

        [Fact]
        public void ZipsAFolderAndUnzipsIt() {
            string src = TempDir(), dst = TempDir(), zip = Path.Combine( TempDir(), "a.zip" );
            File.WriteAllText( Path.Combine( src, "one.txt" ), "first" );
            File.WriteAllText( Path.Combine( src, "two.txt" ), "second" );
            ZipCompress zc = new ZipCompress();
            int saved = 0;
            // The handler keeps the last count reported; two files end at 2.
            zc.ZippingTotal += ( cur, max ) => saved = cur;
            zc.ZipFolder( src, zip );
            zc.UnzipFile( zip, dst );
            Assert.Equal( 2, saved );
            Assert.Equal( "second", File.ReadAllText( Path.Combine( dst, "two.txt" ) ) );
        }

        [Fact]
        public void UnzipRefusesAnEntryOutsideTheTarget() {
            string dst = TempDir(), zip = Path.Combine( TempDir(), "evil.zip" );
            using ( Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile() ) {
                // An entry whose name climbs out of the target folder with '..'.
                z.AddEntry( "../evil.txt", "x" );
                z.Save( zip );
            }
            // Extraction must throw and leave no file in the target's parent folder.
            Assert.Throws<InvalidDataException>( () => new ZipCompress().UnzipFile( zip, dst ) );
            Assert.False( File.Exists( Path.Combine( Path.GetDirectoryName( dst ), "evil.txt" ) ) );
        }

        [Fact]
        public void RunsAProgramAndGetsItsExitCode() {
            int exitCode;
            // The shell's exit status comes back through the out parameter: 3 here and 4 below.
            Assert.True( Util.RunExecUseWin32( "/bin/sh", "-c \"exit 3\"", out exitCode, 0 ) );
            Assert.Equal( 3, exitCode );
            Assert.True( Util.RunExec( "/bin/sh", "-c \"exit 4\"", out exitCode ) );
            Assert.Equal( 4, exitCode );
        }

        [Fact]
        public void IsRemotePathTakesAUncShare() {
            Assert.True( Util.IsRemotePath( @"\\server\share" ) );
        }

        [Fact]
        public void SecurityAttributesPointerIsAligned() {
            // On 64-bit the 4-byte length field is padded, so the pointer starts at 8, while on
            // 32-bit it starts at 4; both equal IntPtr.Size.
            Assert.Equal( IntPtr.Size, Marshal.OffsetOf( typeof( SECURITY_ATTRIBUTES ), "lpSecurityDescriptor" ).ToInt32() );
        }

        [Fact]
        public void FitRectCentresTheFittedSize() {
            // 400 × 200 fitted into the 100 × 100 box at (10, 10) becomes 100 × 50, centred by
            // (100 - 50) / 2 = 25, so y is 10 + 25 = 35.
            Assert.Equal( new Rectangle( 10, 35, 100, 50 ), Util.FitRect( new Rectangle( 0, 0, 400, 200 ), new Rectangle( 10, 10, 100, 100 ) ) );
            // Ratio 0.5 in a 100 × 100 box gives 50 × 100, offset by (100 - 50) / 2 = 25 on x.
            Assert.Equal( new Rectangle( 25, 0, 50, 100 ), Util.FitRect( new Rectangle( 0, 0, 100, 100 ), 0.5f ) );
            // Each channel becomes 255 minus itself: 0x10 gives 0xEF, 0x20 gives 0xDF, 0x30 gives
            // 0xCF, and alpha stays 255.
            Assert.Equal( Color.FromArgb( 255, 0xEF, 0xDF, 0xCF ), Util.InvertColor( Color.FromArgb( 255, 0x10, 0x20, 0x30 ) ) );
        }
    }
}
