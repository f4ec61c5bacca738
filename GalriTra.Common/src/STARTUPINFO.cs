/*
 * Managed copy of the Win32 STARTUPINFO record that Win32api.CreateProcess takes by reference. The
 * fields keep the native order and widths, so reordering or retyping one shifts every later
 * offset.
 */
using System;
using System.Runtime.InteropServices;

namespace GalriTra.Common
{
    [StructLayout(LayoutKind.Sequential)]
    public struct STARTUPINFO
    {
        public UInt32 cb;                      //结构大小
        public String lpReserved;
        public String lpDesktop;
        public String lpTitle;
        public UInt32 dwX;
        public UInt32 dwY;
        public UInt32 dwXSize;
        public UInt32 dwYSize;
        public UInt32 dwXCountChars;
        public UInt32 dwYCountChars;
        public UInt32 dwFillAttribute;
        /// <summary>
        /// Win32 reads wShowWindow below only when this field includes STARTF_USESHOWWINDOW from
        /// Win32api.
        /// </summary>
        public UInt32 dwFlags;                 //STARTF_* 标志
        public Int16 wShowWindow;              //SW_* 显示方式
        public Int16 cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }
}
