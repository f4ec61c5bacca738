/*
 * Sequential interop layout of Win32 SECURITY_ATTRIBUTES; length must hold the struct's byte size,
 * and bInheritHandle marshals as a 4-byte Win32 BOOL by default.
 */
using System;
using System.Runtime.InteropServices;    //[StructLayout(LayoutKind.Sequential)]需要引用的名称空间

namespace GalriTra.Common
{
    [StructLayout(LayoutKind.Sequential)]        //声明该结构为连续空间
	public struct SECURITY_ATTRIBUTES                      //SECURITY_ATTRIBUTES（安全属性）结构体
	{
        public int length;                       // 结构体长度(字节)
        public IntPtr lpSecurityDescriptor;      // 描述此对象安全性的受安全性保护的结构
        public bool bInheritHandle; 	         // 通过继承的句柄是否可以被子项获得
	} 
}
