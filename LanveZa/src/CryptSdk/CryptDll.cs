/*
 * Declares the entry points of a native library for DES string encryption to and from Base64 text,
 * and for a separate key-and-decrypt routine. Every import uses the cdecl convention with ANSI
 * string marshalling, and results come back as raw pointers that the managed side must read
 * itself.
 */
using System;
using System.Runtime.InteropServices;

namespace CryptSdk
{
    class CryptDll
    {
        [DllImport("JalrarenDllCrypt.dll", CharSet=CharSet.Ansi,CallingConvention=CallingConvention.Cdecl)]
        public static extern int DesFreeData(out IntPtr ppOutData);
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DesSetKey1(string szKey1, int dwKey1Size);
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DesSetKey2(string szKey2, int dwKey1Size);
        /// <summary>
        /// Returning IntPtr instead of string stops the marshaller from converting or releasing the
        /// native result buffer.
        /// </summary>
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesEncryptStringBase64(string szSource);
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesDecryptStringBase64(string szEncrypt);
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Crypt32FreeData(out IntPtr ppOutData);
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Crypt32SetKey(string szKey, UInt32 dwKeySize);
        /// <summary>
        /// Both ref arguments pass the addresses of caller variables, so the native call can write
        /// back an output buffer pointer and its size.
        /// </summary>
        [DllImport("JalrarenDllCrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Crypt32DecryptData(IntPtr pInData, UInt32 dwInSize, ref IntPtr ppOutData, ref UInt32 pdwOutSize);
    }
}
