/*
 * Sequential interop layout of the Win32 COPYDATASTRUCT: an arbitrary value plus a byte count and
 * pointer that together describe one data block.
 */
using System;
using System.Runtime.InteropServices;     //[StructLayout(LayoutKind.Sequential, Pack = 1)]需要该名称空间

namespace GalriTra.Common
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]//声明数据结构所占内存空间为连续的字节空间
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;       // 要发送到目标应用程序的任意值。 
        public int cbData;          // lpData的数据字节大小（字节数）。如果不发送数据，此值应该为0。 
        public IntPtr lpData;       // 指向要发送数据的指针。 
    }//如果不发送数据，此成员可以为NULL。
}
