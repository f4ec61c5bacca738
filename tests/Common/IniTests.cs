using System.IO;
using GalriTra.Common;
using Xunit;

namespace GalriTra.Tests.Common
{
    public class IniTests
    {
        [Fact]
        public void WritesAndReadsBackEachType() {
            string path = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() + ".ini" );
            Ini ini = new Ini( path );
            ini.WriteString( "Main", "Name", "value one" );
            ini.WriteInt( "Main", "Count", 42 );
            ini.WriteBool( "Other", "Flag", true );
            Assert.Equal( "value one", new Ini( path ).GetString( "MAIN", "name", "" ) );
            Assert.Equal( 42, ini.GetInt( "Main", "Count", 0 ) );
            Assert.True( ini.GetBool( "Other", "Flag", false ) );
            Assert.True( ini.IsSectionExist( "Other" ) );
            Assert.True( ini.IsKeyExist( "Main", "Count" ) );
            File.Delete( path );
        }
    }
}
