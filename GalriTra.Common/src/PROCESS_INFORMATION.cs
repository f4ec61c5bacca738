/*
 * Sequential interop layout of the Win32 PROCESS_INFORMATION structure, which process creation
 * fills with the new process's and main thread's handles and ids.
 */
using System;
using System.Runtime.InteropServices;     //[StructLayout(LayoutKind.Sequential, Pack = 1)]需要该名称空间

namespace GalriTra.Common
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]        //声明数据结构所占内存空间为连续的字节空间
    public struct PROCESS_INFORMATION                      //结构名称
    {
        public IntPtr hProcess;                //进程句柄
        public IntPtr hThread;                 //主线程句柄
        public UInt32 dwProcessId;             //进程Id
        public UInt32 dwThreadId;              //线程Id
    }
}
