/*
 * Checks the Ini reader and writer against real files in the temp folder. Values written through
 * one Ini instance are read back through a fresh instance on the same path, and a prepared file
 * exercises defaults, number and bool parsing, and deletion.
 */
using System.IO;
using GalriTra.Common;
using Xunit;

namespace GalriTra.Tests.Common
{
    public class IniTests
    {
        /// <summary>
        /// Returns a unique .ini path; with null text no file is made, so the Ini starts from a
        /// file that does not exist yet.
        /// </summary>
        private static string TempIni( string text ) {
            string path = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() + ".ini" );
            if ( text != null ) {
                File.WriteAllText( path, text );
            }
            return path;
        }

        [Fact]
        public void WritesAndReadsBackEachType() {
            string path = TempIni( null );
            Ini ini = new Ini( path );
            ini.WriteString( "Main", "Name", "value one" );
            ini.WriteInt( "Main", "Count", 42 );
            ini.WriteFloat( "Main", "Ratio", 1.5f );
            ini.WriteBool( "Other", "Flag", true );
            ini.WriteIntBool( "Other", "On", true );
            // A second instance reads the file anew, so the asserts below prove the writes reached
            // the file.
            Ini again = new Ini( path );
            // Section and key are given in other letter cases, so lookups are expected to ignore
            // case.
            Assert.Equal( "value one", again.GetString( "MAIN", "name", "" ) );
            Assert.Equal( 42, again.GetInt( "Main", "Count", 0 ) );
            Assert.Equal( 1.5f, again.GetFloat( "Main", "Ratio", 0 ) );
            Assert.True( again.GetBool( "Other", "Flag", false ) );
            Assert.True( again.GetIntBool( "Other", "On" ) );
            Assert.True( again.IsSectionExist( "Other" ) );
            Assert.True( again.IsKeyExist( "Main", "Count" ) );
        }

        [Fact]
        public void DefaultsDeletesAndNumberRules() {
            string path = TempIni( "[A]\r\nNum = 12abc\r\nText=abc\r\nYes=YES\r\n[B]\r\nKey=1\r\n" );
            Ini ini = new Ini( path );
            // "12abc" reads as its leading digits, 12, while "abc" gives 0 rather than the default
            // 5; only a missing key gives the default.
            Assert.Equal( 12, ini.GetInt( "A", "Num", 5 ) );
            Assert.Equal( 0, ini.GetInt( "A", "Text", 5 ) );
            Assert.Equal( 5, ini.GetInt( "A", "Missing", 5 ) );
            Assert.Equal( "def", ini.GetString( "Nope", "Key", "def" ) );
            // "YES" counts as true whatever its case and other text as false, while a missing key
            // returns the given default.
            Assert.True( ini.GetBool( "A", "Yes", false ) );
            Assert.False( ini.GetBool( "A", "Text", true ) );
            Assert.True( ini.GetBool( "A", "Missing", true ) );

            Assert.True( ini.DeleteKey( "A", "Num" ) );
            Assert.False( ini.IsKeyExist( "A", "Num" ) );
            Assert.True( ini.IsKeyExist( "A", "Text" ) );
            Assert.True( ini.DeleteSection( "B" ) );
            Assert.False( ini.IsSectionExist( "B" ) );
            Assert.False( new Ini( TempIni( null ) ).IsSectionExist( "A" ) );
        }
    }
}
