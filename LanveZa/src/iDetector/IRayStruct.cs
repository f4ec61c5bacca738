/*
 * Declares the byte-exact layouts passed to and from the native detector library: tagged values (a
 * type code plus int, float and string slots), raw byte blocks, command parameters, image
 * descriptors and key/value maps of tagged values. Pack = 1 removes all padding, so field order
 * and sizes must match the native side exactly.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace iDetector {

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayVariant {
        public IRAY_VAR_TYPE vt;
        public IRayVariantVal val;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayDataBlock {
        public uint uBytes;
        public IntPtr pData;
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayCmdParam {
        public IRAY_PARAM_TYPE pt;
        public IRayVariant var;
        public IRayDataBlock blc;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayImage {
        public Int32 nWidth;
        public Int32 nHeight;
        public Int32 nBytesPerPixel;
        public IntPtr pData;
        public IRayVariantMap propList;
    }

    /// <summary>
    /// The three slots sit one after another rather than overlapping; with default ANSI marshaling
    /// the 512-character inline buffer makes this struct 520 bytes, and a map item 528.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayVariantVal {
        public Int32 nVal;
        public float fVal;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string strVal;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayVariantMap {
        public Int32 nItemCount;
        public IntPtr pItems;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IRayVariantMapItem {
        public Int32 nMapKey;
        public IRayVariant varMapVal;
    };

    /////////////////////////////////////////////////////////////

    public enum IRAY_VAR_TYPE {
        IVT_INT = 0,
        IVT_FLT = 1,
        IVT_STR = 2,
    };

    public enum IRAY_PARAM_TYPE {
        IPT_VARIANT = 0,
        IPT_BLOCK = 100,
    }
}

#pragma warning restore 1591
