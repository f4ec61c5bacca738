/*
 * Static helpers for a Windows Forms program: memory trimming, privilege and path checks, starting
 * other programs, connecting shares through net.exe, looking up image encoders, and color and size
 * math. The process starters come in two families, one built on System.Diagnostics.Process and one
 * on CreateProcess through Win32api. Each family has an overload that also returns the exit code.
 * The share helpers reuse RunExec to run net.exe hidden and wait for it. FitRect builds on FitSize
 * to scale a box and center it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace GalriTra.Common
{
    /// <summary>
    /// win32函数 API调用
    /// </summary>
    public class Util
    {
        public static void FlushMemory() {
            // Collecting and running finalizers first frees memory before the working set is
            // trimmed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if ( Environment.OSVersion.Platform == PlatformID.Win32NT ) {
                // Passing -1 for both limits asks Windows to trim the process working set; this is
                // done only on NT platforms.
                Win32api.SetProcessWorkingSetSize( Process.GetCurrentProcess().Handle, -1, -1 );
            }
        }
        
        /// <summary>
        /// 是否管理员权限运行
        /// </summary>
        public static bool IsRunAdmin() {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal( identity );
            // Under UAC a token that is not elevated is not in the Administrator role, so this is
            // true only when the program runs elevated.
            return principal.IsInRole( WindowsBuiltInRole.Administrator );
        }

        /// <summary>
        /// 是否远程目录
        /// </summary>
        public static bool IsRemotePath( String path ) {
            if ( String.IsNullOrEmpty( path ) ) {
                return false;
            }

            // 判断共享目录 (before DriveInfo, which rejects a UNC path)
            Uri uri = new Uri( path );
            // new Uri throws UriFormatException for a relative path such as data\x, so the path
            // must be absolute.
            if ( uri.IsUnc ) {
                return true;
            }

            // 判断远程共享目录
            DriveInfo info = new DriveInfo( path );
            // DriveInfo uses only the drive part, so Z:\reports counts as remote when Z: is a
            // mapped network drive.
            if ( info.DriveType == DriveType.Network ) {
                return true;
            }
            return false;
        }

        public static bool RunShellExec( String appPath ) {
            if ( String.IsNullOrEmpty( appPath ) ) {
                return false;
            }

            if ( !File.Exists( appPath ) ) {
                return false;
            }

            Process process = new Process();
            process.StartInfo.UseShellExecute = true;
            // The open verb lets the shell choose the program, so a document path opens in its
            // associated application; the call does not wait.
            process.StartInfo.Verb = "open";
            process.StartInfo.FileName = appPath;
            return process.Start();
        }

        public static bool RunExec( String appPath, String cmdLine, ProcessWindowStyle style = ProcessWindowStyle.Normal, bool waitExit=true ) {
            if ( String.IsNullOrEmpty( appPath ) ) {
                return false;
            }

            if ( !File.Exists( appPath ) ) {
                return false;
            }

            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = appPath;
            process.StartInfo.Arguments = cmdLine;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = style;
            // If the file cannot be run, Process.Start throws instead of returning false.
            bool started = process.Start();
            if ( started && waitExit ) {
                // With waitExit set, the calling thread blocks until the program ends, with no
                // timeout.
                process.WaitForExit();
            }
            process.Dispose();
            return started;
        }

        public static bool RunExec( String appPath, String cmdLine, out int exitCode, 
            ProcessWindowStyle style = ProcessWindowStyle.Normal, bool waitExit = true ) {
            // exitCode stays 0 when a check fails or waitExit is false, so a 0 alone does not show
            // that the program succeeded.
            exitCode = 0;
            if ( String.IsNullOrEmpty( appPath ) ) {
                return false;
            }

            if ( !File.Exists( appPath ) ) {
                return false;
            }

            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = appPath;
            process.StartInfo.Arguments = cmdLine;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = style;
            bool started = process.Start();
            if ( started && waitExit ) {
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            process.Dispose();
            return started;
        }

        public static bool RunExecUseWin32( String appPath, String cmdLine, int cmdShow, 
            bool waitExit=true, int dwDelay=0 ) {
            STARTUPINFO si = new STARTUPINFO();
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();

            // cb must hold the size of the structure, as CreateProcess requires.
            si.cb = ( uint )Marshal.SizeOf( si );
            // Every show value, e.g. SW_HIDE 0 or SW_SHOWDEFAULT 10, is passed to the new process.
            si.dwFlags = ( uint )Win32api.STARTF_USESHOWWINDOW;
            si.wShowWindow = ( short )cmdShow;

            bool started = Win32api.CreateProcess( appPath, cmdLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi );
            if ( !started ) {
                // Besides returning false, a failed start shows a modal message box that names the
                // program and its command line.
                System.Windows.Forms.MessageBox.Show( "CreateProcess failed." + "\n" + 
                                                        "AppName: " + appPath + "\n" + 
                                                        "CmdLine: " + cmdLine, "Error",
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error );
                return false;
            }

            // The delay blocks the calling thread after the start while the wait cursor is shown;
            // e.g. a dwDelay of 2000 pauses two seconds even when waitExit is false.
            if ( dwDelay > 0 ) {
                Cursor.Current = Cursors.WaitCursor;
                System.Threading.Thread.Sleep( dwDelay );
                Cursor.Current = Cursors.Default;
            }

            if ( waitExit ) {
                // 0xFFFFFFFF is INFINITE, so this waits with no timeout.
                Win32api.WaitForSingleObject( pi.hProcess, 0xFFFFFFFF );
                uint exitCode;
                Win32api.GetExitCodeProcess( pi.hProcess, out exitCode );
            }

            // Both handles in pi are closed after any successful start, whether the call waited or
            // not; closing them does not end the child process.
            Win32api.CloseHandle( pi.hProcess );
            Win32api.CloseHandle( pi.hThread );

            return true;
        }

        public static bool RunExecUseWin32( String appPath, String cmdLine, out int exitCode, int cmdShow,
                                        bool waitExit = true, int dwDelay = 0 ) {
            exitCode = 0;

            STARTUPINFO si = new STARTUPINFO();
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();

            si.cb = ( uint )Marshal.SizeOf( si );
            si.dwFlags = ( uint )Win32api.STARTF_USESHOWWINDOW;
            si.wShowWindow = ( short )cmdShow;

            bool started = Win32api.CreateProcess( appPath, cmdLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi );
            if ( !started ) {
                System.Windows.Forms.MessageBox.Show( "CreateProcess failed." + "\n" +
                                                        "AppName: " + appPath + "\n" +
                                                        "CmdLine: " + cmdLine, "Error",
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error );
                return false;
            }

            if ( dwDelay > 0 ) {
                Cursor.Current = Cursors.WaitCursor;
                System.Threading.Thread.Sleep( dwDelay );
                Cursor.Current = Cursors.Default;
            }

            if ( waitExit ) {
                Win32api.WaitForSingleObject( pi.hProcess, 0xFFFFFFFF );
                uint exit;
                Win32api.GetExitCodeProcess( pi.hProcess, out exit );
                // The unsigned exit code is reinterpreted as signed, so 0xFFFFFFFF comes back as
                // -1.
                exitCode = ( int )exit;
            }

            Win32api.CloseHandle( pi.hProcess );
            Win32api.CloseHandle( pi.hThread );
            return true;
        }

        /// <summary>
        /// The full path of a path; "@RUNTIME" stands for the program's own folder.
        /// </summary>
        public static String GetFullPathName( String path ) {
            // Only the exact, case-sensitive text "@RUNTIME" matches. Any other path resolves
            // against the current directory, so "data" becomes the current directory plus \data.
            if ( path == "@RUNTIME" ) {
                return Application.StartupPath;
            }
            return Path.GetFullPath( path );
        }

        public static bool IsRunProcess( String processName ) {
            // The name is given without its extension: "notepad" finds notepad.exe, while
            // "notepad.exe" finds nothing.
            if ( Process.GetProcessesByName( processName ).Length > 0 ) {
                return true;
            }
            return false;
        }

        public static String ReadAnsiString( IntPtr ptr ) {
            // Copies the text and then frees ptr with FreeHGlobal, so the pointer must come from
            // an HGlobal allocation and must not be used after this call.
            String str = Marshal.PtrToStringAnsi( ptr );
            Marshal.FreeHGlobal( ptr );
            return str;
        }

        public static String GetFileVersionString( String filePath ) {
            if ( String.IsNullOrEmpty( filePath ) ) {
                return "";
            }

            // A missing file makes GetVersionInfo throw FileNotFoundException; a file with no
            // version resource gives a null FileVersion.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo( filePath );
            return info.FileVersion;
        }

        private static String QuoteSafe( String value ) {
            // Removes every double quote so a value cannot close the quotes around it in the net
            // use line; e.g. pa"ss becomes pass, and null becomes an empty string.
            return value == null ? "" : value.Replace( "\"", "" );
        }

        public static void NetShareOpen(String sharePath, String userId, String password ) {
            if ( String.IsNullOrEmpty( sharePath ) ) {
                return;
            }

            String dir = sharePath;
            // Drops one trailing backslash, so \\server\share\ becomes \\server\share.
            if ( dir[dir.Length - 1] == '\\' ) {
                dir = dir.Substring( 0, dir.Length - 1 );
            }
            
            // Builds use "\\server\share" "password" /user:"name". It runs hidden through net.exe
            // in the system folder and waits for it to finish; net.exe's exit code is not checked.
            String cmdLine = String.Format( "use \"{0}\" \"{1}\" /user:\"{2}\"", QuoteSafe( dir ), QuoteSafe( password ), QuoteSafe( userId ) );
            Util.RunExec( Path.Combine( Environment.SystemDirectory, "net.exe" ), cmdLine, ProcessWindowStyle.Hidden, true );
        }

        public static void NetShareClose(String sharePath) {
            if ( String.IsNullOrEmpty( sharePath ) ) {
                return;
            }

            String dir = sharePath;
            if ( dir[dir.Length - 1] == '\\' ) {
                dir = dir.Substring( 0, dir.Length - 1 );
            }

            // Uses the same trimming and quoting, with /delete to drop the connection.
            String cmdLine = String.Format( "use \"{0}\" /delete", QuoteSafe( dir ) );
            Util.RunExec( Path.Combine( Environment.SystemDirectory, "net.exe" ), cmdLine, ProcessWindowStyle.Hidden, true );
        }

        public static ImageCodecInfo GetEncoderInfo( string mimeType ) {
            foreach ( ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders() ) {
                // The MIME match is exact and case-sensitive, e.g. "image/jpeg"; null means no
                // installed encoder matches.
                if ( codec.MimeType == mimeType ) {
                    return codec;
                }
            }
            return null;
        }

        public static ImageCodecInfo GetEncoderInfo( ImageFormat format ) {
            foreach ( ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders() ) {
                // Compares each encoder's FormatID with the format's Guid, so ImageFormat.Png
                // finds the PNG encoder; the result is null when none matches.
                if ( codec.FormatID == format.Guid ) {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// 取反颜色
        /// </summary>
        public static Color InvertColor( Color color ) {
            // 透明色按黑色处理
            if ( color == Color.Transparent ) {
                // Color equality also compares the name, so only the named Transparent takes this
                // path; a color made by FromArgb(0, 255, 255, 255) goes through the math below.
                return Color.Black;
            }

            Int32 nColor = color.ToArgb();
            // Keeps only the alpha byte. Mixing int and uint widens the value to long, and the
            // cast back gives 0xFF000000 for an opaque color.
            Int32 nHigh = ( Int32 )( nColor & 0xff000000 );
            // Adding 0xFF000000 to the RGB bits and taking the complement leaves the inverted RGB
            // with a zero alpha byte. So opaque red 0xFFFF0000 gives 0xFF000000 plus 0x0000FFFF,
            // which is opaque cyan.
            Int32 nLow = ~( Int32 )( ( nColor & 0xFFFFFF ) + 0xFF000000 );
            return Color.FromArgb( nHigh + nLow );
        }

        public static Size FitSize( Size src, Size dst ) {
            float xRatio = ( float )dst.Width / src.Width;
            float yRatio = ( float )dst.Height / src.Height;
            // The smaller ratio keeps the whole source inside dst and keeps its aspect; it also
            // scales up. For src 200x100 and dst 100x100 the ratios are 0.5 and 1.0, so the result
            // is 100x50, with fractions truncated.
            float ratio = xRatio < yRatio ? xRatio : yRatio;

            Int32 cx = ( Int32 )( src.Width * ratio );
            Int32 cy = ( Int32 )( src.Height * ratio );
            return new Size( cx, cy );
        }

        public static Rectangle FitRect( Rectangle src, Rectangle dst ) {
            Size fitSize = FitSize( src.Size, dst.Size );
            Rectangle fitRect = new Rectangle( dst.Left, dst.Top, fitSize.Width, fitSize.Height );
            // Centers the result on any axis that has room to spare; in dst (0,0,100,100) a 100x50
            // fit gets dy 25, giving (0,25,100,50).
            int dx = fitRect.Width < dst.Width ? ( dst.Width - fitRect.Width ) / 2 : 0;
            int dy = fitRect.Height < dst.Height ? ( dst.Height - fitRect.Height ) / 2 : 0;
            fitRect.Offset( dx, dy );
            return fitRect;
        }

        public static Rectangle FitRect( Rectangle dst, float ratio ) {
            // ratio is width over height, turned into a reference size 100 high. So 1.5 gives
            // 150x100, which fits a 300x300 dst as 300x200, centered with dy 50.
            int cx = ( int )( 100 * ratio );
            Size fitSize = FitSize( new Size( cx, 100 ), dst.Size );
            Rectangle fitRect = new Rectangle( dst.Left, dst.Top, fitSize.Width, fitSize.Height );
            int dx = fitRect.Width < dst.Width ? ( dst.Width - fitRect.Width ) / 2 : 0;
            int dy = fitRect.Height < dst.Height ? ( dst.Height - fitRect.Height ) / 2 : 0;
            fitRect.Offset( dx, dy );
            return fitRect;
        }
    }
}
