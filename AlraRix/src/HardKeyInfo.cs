/*
 * Fixed binary layout of the decrypted license record: an Int32 followed by byte arrays of 128,
 * 128, 12 and 12, 284 bytes in total, read in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace AlraRix
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct HardKeyInfo
    {
        public Int32 szVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public Byte[] szClinicNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public Byte[] szClinicNm;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Byte[] szStartDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Byte[] szEndDate;
    }
}
