/*
 * Holds the kernel32 and user32 imports, the constants and bit macros used with them, and
 * GetShortPath, which wraps the private GetShortPathName import. Callers use the public imports
 * directly. CreateProcess fills STARTUPINFO by reference and returns handles through
 * PROCESS_INFORMATION, and those handles are closed with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GalriTra.Common
{
    /// <summary>
    /// Win32 API declarations and macros the programs call (kernel32, user32).
    /// </summary>
    public static class Win32api
    {
        #region 常量
        public const int STARTF_USESHOWWINDOW = 0x00000001;

        /// <summary>
        /// Posting WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a click as if it were on
        /// the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// GCL_STYLE is the negative index that GetClassLongPtr and SetClassLongPtr use for class
        /// style bits, and CS_DROPSHADOW is one of those bits.
        /// </summary>
        public const int GCL_STYLE = -26;
        public const int CS_DROPSHADOW = 0x00020000;

        /// <summary>
        /// Primary language values, compared against the result of PrimaryLangId.
        /// </summary>
        public const int LANG_GERMAN = 0x07;
        public const int LANG_SPANISH = 0x0A;
        public const int LANG_FRENCH = 0x0C;
        public const int LANG_JAPANESE = 0x11;
        public const int LANG_KOREAN = 0x12;
        public const int LANG_RUSSIAN = 0x19;
        public const int LANG_THAI = 0x1E;
        public const int LANG_TURKISH = 0x1F;
        #endregion

        #region kernel32
        [DllImport( "kernel32" )]
        public static extern bool SetProcessWorkingSetSize( IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize );

        [DllImport( "kernel32" )]
        public static extern bool CreateProcess( string lpApplicationName, string lpCommandLine, IntPtr lpProcessAttributes,
            IntPtr lpThreadAttributes, bool bInheritHandles, uint dwCreationFlags, IntPtr lpEnvironment,
            string lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation );

        [DllImport( "kernel32" )]
        public static extern uint WaitForSingleObject( IntPtr hHandle, uint dwMilliseconds );

        [DllImport( "kernel32" )]
        public static extern bool GetExitCodeProcess( IntPtr hProcess, out uint lpExitCode );

        [DllImport( "kernel32" )]
        public static extern bool CloseHandle( IntPtr hObject );

        [DllImport( "kernel32" )]
        private static extern int GetShortPathName( string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer );
        #endregion

        #region user32
        [DllImport( "user32.dll" )]
        public static extern bool ReleaseCapture();

        [DllImport( "user32.dll" )]
        public static extern bool PostMessage( IntPtr hWnd, int msg, uint wParam, uint lParam );

        [DllImport( "user32.dll" )]
        public static extern uint GetClassLongPtr( IntPtr hWnd, int nIndex );

        [DllImport( "user32.dll" )]
        public static extern uint SetClassLongPtr( IntPtr hWnd, int nIndex, uint dwNewLong );
        #endregion

        #region 宏
        /// <summary>
        /// The low 10 bits of a LANGID hold the primary language: 0x0411 &amp; 0x3FF gives 0x11,
        /// which is LANG_JAPANESE.
        /// </summary>
        public static int PrimaryLangId( int lgid ) {
            return lgid & 0x3FF;
        }

        /// <summary>
        /// The mask follows the arithmetic shift, so negative inputs still give 0 to 0xFFFF:
        /// 0x12345678 gives 0x1234.
        /// </summary>
        public static int HiWord( int value ) {
            return ( value >> 16 ) & 0xFFFF;
        }

        public static int LoWord( int value ) {
            return value & 0xFFFF;
        }

        /// <summary>
        /// The 8.3 form of a path; the path itself when no short form exists.
        /// </summary>
        public static string GetShortPath( string path ) {
            // 260 is MAX_PATH. A return of 0 (failure) or one at or above capacity (buffer too
            // small) both fall back to the original path.
            StringBuilder shortPath = new StringBuilder( 260 );
            int len = GetShortPathName( path, shortPath, shortPath.Capacity );
            return ( len > 0 && len < shortPath.Capacity ) ? shortPath.ToString() : path;
        }
        #endregion
    }
}
