/*
 * Exercises GalriTra.Common in one folder: it stores a name and a run counter in an INI file,
 * reads a line from a language file it writes itself, logs a line, zips the folder and unzips it
 * into a subfolder, then runs a shell command and prints its exit code.
 */
using System;
using System.IO;
using GalriTra.Common;

namespace CommonExample
{
    /// <summary>
    /// Short example of GalriTra.Common: arguments, INI, language text, log, zip, running a program.
    /// </summary>
    class Program
    {
        static void Main( string[] args ) {
            Arguments arguments = new Arguments( args );
            // Without a "dir" argument, the folder is CommonExample under the system temp path.
            string dir = arguments["dir"] ?? Path.Combine( Path.GetTempPath(), "CommonExample" );
            Directory.CreateDirectory( dir );
            Console.WriteLine( "dir = {0}, name = {1}", dir, arguments["name"] ?? "(none)" );

            Ini ini = new Ini( Path.Combine( dir, "example.ini" ) );
            ini.WriteString( "Example", "Name", arguments["name"] ?? "GalriTra" );
            // The counter is read before it is written, so the first run stores 1 and each later
            // run against the same folder adds one.
            ini.WriteInt( "Example", "Count", ini.GetInt( "Example", "Count", 0 ) + 1 );
            Console.WriteLine( "ini: Name = {0}, Count = {1}", ini.GetString( "Example", "Name" ), ini.GetInt( "Example", "Count" ) );

            string lng = Path.Combine( dir, "cdx_eng.lng" );
            File.WriteAllText( lng, "[Example]\r\nHello=Hello from the language file\r\n" );
            IniLanguage language = new IniLanguage( lng );
            Console.WriteLine( "language: {0}", language.GetLanguageText( "Example", "Hello", "Hello (default)" ) );

            Log log = new Log();
            log.WriteLog( "[INF] Example - {0}", "a log line" );
            Console.WriteLine( "log: {0}", log.LogFile );

            string zip = Path.Combine( dir, "example.zip" ), unzipped = Path.Combine( dir, "unzipped" );
            ZipCompress compress = new ZipCompress();
            compress.ZipFolder( dir, zip );
            compress.UnzipFile( zip, unzipped );
            Console.WriteLine( "unzipped: {0}", String.Join( ", ", Directory.GetFiles( unzipped ) ) );

            int exitCode;
            // The shell ends with status 7, the value to look for in the printed exit code.
            Util.RunExecUseWin32( "/bin/sh", "-c \"exit 7\"", out exitCode, 0 );
            Console.WriteLine( "exit code of the program: {0}", exitCode );
        }
    }
}
