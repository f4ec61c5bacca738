/*
 * Checks the command-line parser: '/', '-' and '--' prefixes, values after '=' or ':' or in the
 * next argument, 'true' for a bare switch, case-insensitive keys, and the first occurrence
 * winning.
 */
using GalriTra.Common;
using Xunit;

namespace GalriTra.Tests.Common
{
    public class ArgumentsTests
    {
        [Fact]
        public void ParsesSwitchForms() {
            Arguments args = new Arguments( new[] { "/dir=C:\\work", "-sensor:2", "--proc", "/rotate", "90", "/last" } );
            // The key is found regardless of case.
            Assert.Equal( "C:\\work", args["DIR"] );
            Assert.Equal( "2", args["sensor"] );
            Assert.Equal( "true", args["proc"] );
            // '/rotate' takes the following '90' as its value; '/last' has nothing after it, so it
            // reads 'true'.
            Assert.Equal( "90", args["rotate"] );
            Assert.Equal( "true", args["last"] );
            // An absent key gives null.
            Assert.Null( args["file"] );
        }

        [Fact]
        public void ParsesBareNameValue() {
            Arguments args = new Arguments( new[] { "dir=C:\\work", "sensor:2", "/proc" } );
            Assert.Equal( "C:\\work", args["dir"] );
            Assert.Equal( "2", args["sensor"] );
            Assert.Equal( "true", args["proc"] );
        }

        [Fact]
        public void FirstOccurrenceWins() {
            Arguments args = new Arguments( new[] { "/mode=1", "/mode=0", "/dir", "'a b'", "/dir=x" } );
            Assert.Equal( "1", args["mode"] );
            // The quotes around a value taken from the next argument are stripped, and the later
            // '/dir=x' is ignored.
            Assert.Equal( "a b", args["dir"] );
        }
    }
}
