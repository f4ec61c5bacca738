using GalriTra.Common;
using Xunit;

namespace GalriTra.Tests.Common
{
    public class ArgumentsTests
    {
        [Fact]
        public void ParsesSwitchForms() {
            Arguments args = new Arguments( new[] { "/dir=C:\\work", "-sensor:2", "--proc" } );
            Assert.Equal( "C:\\work", args["DIR"] );
            Assert.Equal( "2", args["sensor"] );
            Assert.Equal( "true", args["proc"] );
            Assert.Null( args["file"] );
        }
    }
}
