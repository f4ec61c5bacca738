/*
 * Connects the managed CdxImage to the native image library through Cdecl platform-invoke imports
 * and owns the one native pointer, m_pImage. The constructor gets that pointer from cdx_new, every
 * wrapper passes it as the first argument, and ReleaseImage hands it to cdx_delete once and then
 * clears it. The public wrappers in this part do the marshaling work: raw frame bytes are pinned
 * for the duration of the call, and ini and section names are copied into unmanaged ANSI buffers
 * that are freed after the call. The private imports only declare signatures, and every native
 * bool crosses as a single byte.
 */
using System;
using System.Runtime.InteropServices;

namespace GalriTra
{
    // Native image object behind CdxImage; managed code holds only its address.
    public struct CCdxImage
    {
    }

    // Native bitmap handle (HBITMAP); under mono a libgdiplus bitmap, as Image.FromHbitmap takes it.
    public struct HBITMAP__
    {
    }

    //
    // Native part of CdxImage: creation, release, display handle and the library's entry points
    //
    public partial class CdxImage
    {
        // cdximage.dll on Windows, libcdximage.so beside the program on Linux
        private const string CdxLibrary = "cdximage";

        /// <summary>
        /// Each instance owns one native object from cdx_new, and that object stays alive until
        /// ReleaseImage runs.
        /// </summary>
        public unsafe CdxImage()
        {
            m_pImage = cdx_new();
        }

        // frees the native image (Dispose calls it)
        public unsafe void ReleaseImage()
        {
            // The null check turns a repeated call, such as a second Dispose, into a no-op.
            if (m_pImage != null)
            {
                cdx_delete(m_pImage);
                // Clearing the field right after deletion keeps the same address from being passed
                // to cdx_delete twice.
                m_pImage = null;
            }
        }

        // for display: bitmap handle of the image, released with DeleteObject
        public unsafe System.IntPtr GetDispHandle(System.IntPtr hwnd)
        {
            // The void* result is turned into an IntPtr without any check. A zero handle passes
            // through unchanged, so callers get exactly what cdx_getDispHandle returned.
            return (System.IntPtr)cdx_getDispHandle(m_pImage, hwnd);
        }

        // raw frame of a sensor (16 bit gray etc.) into the IPL buffer
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplTransformFromRAWPtr(byte[] data, int width, int height, int bpp, int xdpi, int ydpi)
        {
            // fixed pins the array so the garbage collector cannot move it while native code reads
            // it. An empty array pins to a null pointer, and data.Length is then 0.
            fixed (byte* pData = data)
            {
                // The library gets the buffer size, data.Length, together with width, height and
                // bpp. The pointer is valid only until the fixed block ends, so the library has
                // the bytes only during this call.
                return cdx_iplTransformFromRAWPtr(m_pImage, pData, data.Length, width, height, bpp, xdpi, ydpi);
            }
        }

        // x-ray processing described by a section of ImageProc.ini (multi-sensor pipeline)
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcXrayProcessingV1(string iniFile, string section, [MarshalAs(UnmanagedType.U1)] bool acquire)
        {
            // StringToHGlobalAnsi copies the string into unmanaged memory as ANSI with a
            // terminating zero. A null string gives IntPtr.Zero, which FreeHGlobal later accepts
            // without effect.
            IntPtr pIniFile = Marshal.StringToHGlobalAnsi(iniFile);
            IntPtr pSection = Marshal.StringToHGlobalAnsi(section);
            // The ToPointer result, cast to sbyte*, hands both buffers over as narrow C strings.
            // Because of the U1 attribute, acquire is passed as a single byte.
            bool result = cdx_spcXrayProcessingV1(m_pImage, (sbyte*)pIniFile.ToPointer(), (sbyte*)pSection.ToPointer(), acquire);
            // Both buffers are freed as soon as the call returns, so the library can use them only
            // for the duration of the call.
            Marshal.FreeHGlobal(pIniFile);
            Marshal.FreeHGlobal(pSection);
            // result is kept in a local so that both buffers can be freed before it is returned.
            return result;
        }

        // x-ray processing described by a section of ImageProc.ini (integrated pipeline)
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcXrayProcessingV2(string iniFile, string section, [MarshalAs(UnmanagedType.U1)] bool acquire)
        {
            // Same conversion and cleanup steps as SpcXrayProcessingV1. Only the native entry
            // point differs.
            IntPtr pIniFile = Marshal.StringToHGlobalAnsi(iniFile);
            IntPtr pSection = Marshal.StringToHGlobalAnsi(section);
            bool result = cdx_spcXrayProcessingV2(m_pImage, (sbyte*)pIniFile.ToPointer(), (sbyte*)pSection.ToPointer(), acquire);
            Marshal.FreeHGlobal(pIniFile);
            Marshal.FreeHGlobal(pSection);
            return result;
        }

        // GDI object release (gdi32 on Windows; under mono the library frees its bitmap)
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int DeleteObject(void* hObject);

        /// <summary>
        /// Every import is declared Cdecl, so the managed caller cleans the stack as a C export
        /// expects. cdx_new returns the address the constructor stores in m_pImage.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe CCdxImage* cdx_new();

        /// <summary>
        /// Called in this file only from ReleaseImage, which clears m_pImage afterwards.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_delete(CCdxImage* image);

        /// <summary>
        /// hwnd is passed as a plain IntPtr, and the untyped result becomes the IntPtr that
        /// GetDispHandle returns.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void* cdx_getDispHandle(CCdxImage* image, IntPtr hwnd);

        /// <summary>
        /// U1 on the return reads a single byte as bool, zero as false and any other value as true,
        /// in place of the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplTransformFromRAWPtr(CCdxImage* image, byte* data, int length, int width, int height, int bpp, int xdpi, int ydpi);

        /// <summary>
        /// Both strings come in as sbyte* because the wrapper builds them itself with
        /// StringToHGlobalAnsi instead of letting the marshaler convert them.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcXrayProcessingV1(CCdxImage* image, sbyte* iniFile, sbyte* section, [MarshalAs(UnmanagedType.U1)] bool acquire);

        /// <summary>
        /// Same signature as cdx_spcXrayProcessingV1; only the exported name differs.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcXrayProcessingV2(CCdxImage* image, sbyte* iniFile, sbyte* section, [MarshalAs(UnmanagedType.U1)] bool acquire);

        // entry points that CdxImage.cs calls
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_copy(CCdxImage* image, CCdxImage* other, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4);

        /// <summary>
        /// Returns void* rather than bool. width, height, bpp and imageType are all unsigned 32-bit
        /// values.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void* cdx_create(CCdxImage* image, uint width, uint height, uint bpp, uint imageType);

        /// <summary>
        /// The HBITMAP__* parameter type keeps bitmap handles apart from other pointers. p2 is an
        /// int and p3 a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_createFromHbitmap(CCdxImage* image, HBITMAP__* hbmp, int p2, [MarshalAs(UnmanagedType.U1)] bool p3);

        /// <summary>
        /// The cdx_dcm imports take only the image pointer, except for the tag functions and
        /// cdx_dcmSliceFullProcessing.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_dcmCreate(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_dcmDestroy(CCdxImage* image);

        /// <summary>
        /// Returns an untyped pointer to native data, with no managed type attached.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void* cdx_dcmGetDataset(CCdxImage* image);

        /// <summary>
        /// Minimum and maximum come back as signed int, so negative pixel values can be
        /// represented.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_dcmGetMaxValue(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_dcmGetMinValue(CCdxImage* image);

        /// <summary>
        /// dwTag is unsigned. The result is a raw narrow-character pointer that must be converted
        /// before it can be used as a managed string.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe sbyte* cdx_dcmGetTag(CCdxImage* image, uint dwTag);

        /// <summary>
        /// Returns the transfer syntax as an int, the same type that cdx_dcmSliceFullProcessing
        /// accepts.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_dcmGetTransferSyntax(CCdxImage* image);

        /// <summary>
        /// Takes the same unsigned tag value as cdx_dcmGetTag and cdx_dcmSetTag.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_dcmIsExistTag(CCdxImage* image, uint dwTag);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_dcmIsSigned(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_dcmIsValid(CCdxImage* image);

        /// <summary>
        /// value is a narrow-character pointer of the kind SpcXrayProcessingV1 builds with
        /// StringToHGlobalAnsi. Nothing is returned, so there is no success flag.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_dcmSetTag(CCdxImage* image, uint dwTag, sbyte* value);

        /// <summary>
        /// Takes no image pointer. It works from two narrow file-name pointers, an int transfer
        /// syntax and a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_dcmSliceFullProcessing(sbyte* inFile, sbyte* outFile, int transferSyntax, [MarshalAs(UnmanagedType.U1)] bool fullProcessing);

        /// <summary>
        /// The startup and destroy imports take only the image pointer. Of them, only cdx_destroy
        /// returns a value, a bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_dcmStartup(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_destroy(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_genDestroy(CCdxImage* image);

        /// <summary>
        /// other is a second native image pointer; radius is a float and flag an unsigned int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genFilterBlur(CCdxImage* image, CCdxImage* other, float radius, uint flag);

        /// <summary>
        /// Same parameter list as cdx_genFilterBlur; the name suffix is the only difference.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genFilterBlur_16bit(CCdxImage* image, CCdxImage* other, float radius, uint flag);

        /// <summary>
        /// Also identical in signature to cdx_genFilterBlur.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genFilterBlur_8bit(CCdxImage* image, CCdxImage* other, float radius, uint flag);

        /// <summary>
        /// Adds a float depth after radius, compared with cdx_genFilterBlur.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genFilterUnsharpMask(CCdxImage* image, CCdxImage* other, float radius, float depth, uint flag);

        /// <summary>
        /// Same parameters as cdx_genFilterUnsharpMask.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genFilterUnsharpMask_16bit(CCdxImage* image, CCdxImage* other, float radius, float depth, uint flag);

        /// <summary>
        /// Same parameters as cdx_genFilterUnsharpMask.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genFilterUnsharpMask_8bit(CCdxImage* image, CCdxImage* other, float radius, float depth, uint flag);

        /// <summary>
        /// Takes three image pointers: the image itself, other and imgSrc.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genOverlayMixing(CCdxImage* image, CCdxImage* other, CCdxImage* imgSrc);

        /// <summary>
        /// radius is a float, as in the gen filter imports.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_genSetRadius(CCdxImage* image, float radius);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_genStartup(CCdxImage* image);

        /// <summary>
        /// cdx_getBpp returns int while cdx_iplGetBpp returns uint, so comparing the two needs a
        /// cast.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_getBpp(CCdxImage* image);

        /// <summary>
        /// The effective width is unsigned, like the values from cdx_getWidth and cdx_getHeight.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_getEffWidth(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_getHeight(CCdxImage* image);

        /// <summary>
        /// Takes two image pointers, both of which must refer to live native images, and returns a
        /// double.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_getImageGrayPsnr(CCdxImage* image, CCdxImage* other);

        /// <summary>
        /// Quality is read back as uint, but cdx_setJpegQuality takes a byte, so only 0 to 255 can
        /// be written.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_getJpegQuality(CCdxImage* image);

        /// <summary>
        /// The rectangle is given as x, y, width and height in signed ints; the result is a double.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_getPixelGrayAverage(CCdxImage* image, int x, int y, int width, int height);

        /// <summary>
        /// Same rectangle parameters as cdx_getPixelGrayAverage.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_getPixelGrayStd(CCdxImage* image, int x, int y, int width, int height);

        /// <summary>
        /// Overload that also passes an average, as a double, after the rectangle.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_getPixelGrayStd(CCdxImage* image, int x, int y, int width, int height, double average);

        /// <summary>
        /// A double holds sums far beyond the int range: 4000 x 3000 pixels at 65535 each add up to
        /// about 7.9e11.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_getPixelGraySum(CCdxImage* image, int x, int y, int width, int height);

        /// <summary>
        /// Same rectangle arguments as cdx_getPixelGraySum, and the result is also a double.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_getPixelGraySumX2(CCdxImage* image, int x, int y, int width, int height);

        /// <summary>
        /// The value of the single pixel at x, y is returned as an int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_getPixelGrayValue(CCdxImage* image, int x, int y);

        /// <summary>
        /// Width and height are uint, while the rectangle parameters above are int, so values must
        /// be converted before signed arithmetic.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_getWidth(CCdxImage* image);

        /// <summary>
        /// The dpi and pixels-per-meter getters return int, while cdx_load takes pixels per meter
        /// as uint.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_getXDpi(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_getXPelsPerMeter(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_getYDpi(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_getYPelsPerMeter(CCdxImage* image);

        /// <summary>
        /// gridSizeX and gridSizeY are ints and clipLimit is a double.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustAdaptiveHistogram(CCdxImage* image, int gridSizeX, int gridSizeY, double clipLimit);

        /// <summary>
        /// dbMaxval is a double; the block size, method and type are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustAdaptiveThreshold(CCdxImage* image, double dbMaxval, int nBlockSize, int nAdaptMethod, int nType);

        /// <summary>
        /// The single-value adjust imports take one int and return a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustBrightness(CCdxImage* image, int val);

        /// <summary>
        /// Brightness and contrast are passed together as two ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustBrightnessAndContrast(CCdxImage* image, int brightness, int contrast);

        /// <summary>
        /// Same signature as cdx_iplAdjustBrightnessAndContrast under a different export name.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustBrightnessAndContrastOld(CCdxImage* image, int brightness, int contrast);

        /// <summary>
        /// Same signature as cdx_iplAdjustBrightness.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustBrightnessOld(CCdxImage* image, int val);

        /// <summary>
        /// Takes one int value, like cdx_iplAdjustBrightness.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustContrast(CCdxImage* image, int val);

        /// <summary>
        /// Same signature as cdx_iplAdjustContrast.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustContrastOld(CCdxImage* image, int val);

        /// <summary>
        /// Takes only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustFullContrast(CCdxImage* image);

        /// <summary>
        /// Gamma1 takes an int value, while Gamma2 takes a double followed by an int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustGamma1(CCdxImage* image, int val);

        /// <summary>
        /// val is a double here but an int in cdx_iplAdjustGamma2Ext.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustGamma2(CCdxImage* image, double val, int p2);

        /// <summary>
        /// Same shape as cdx_iplAdjustGamma2, with an int in place of the double.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustGamma2Ext(CCdxImage* image, int val, int p2);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustHistoEqualize(CCdxImage* image);

        /// <summary>
        /// min and max are signed ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustHistogramNormalize(CCdxImage* image, int min, int max);

        /// <summary>
        /// scale and shift are both doubles.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustHistogramScale(CCdxImage* image, double scale, double shift);

        /// <summary>
        /// cdx_iplAdjustInvert and its two gray-level variants take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustInvert(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustInvertGrayLevel(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustInvertGrayLevelExceptZero(CCdxImage* image);

        /// <summary>
        /// stretch is the only bool parameter and is passed as one byte.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustSetMinMax(CCdxImage* image, int min, int max, [MarshalAs(UnmanagedType.U1)] bool stretch);

        /// <summary>
        /// Same types as cdx_iplAdjustSetMinMax, with fitStretch as the bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustStretch(CCdxImage* image, int min, int max, [MarshalAs(UnmanagedType.U1)] bool fitStretch);

        /// <summary>
        /// Threshold and maximum are doubles; nType is passed as an int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustThreshold(CCdxImage* image, double dbThreshold, double dbMaxval, int nType);

        /// <summary>
        /// center and width are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplAdjustWindowing(CCdxImage* image, int center, int width);

        /// <summary>
        /// cdx_iplArithmeticAbs and cdx_iplArithmeticSquare take no operand besides the image.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplArithmeticAbs(CCdxImage* image);

        /// <summary>
        /// The scalar operand val is a signed int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplArithmeticAddS(CCdxImage* image, int val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplArithmeticMultiplyS(CCdxImage* image, int val);

        /// <summary>
        /// Same signature as cdx_iplArithmeticMultiplyS.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplArithmeticMultiplySScale(CCdxImage* image, int val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplArithmeticSquare(CCdxImage* image);

        /// <summary>
        /// Besides val it takes an int flip, unlike the other scalar arithmetic imports.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplArithmeticSubtractS(CCdxImage* image, int val, int flip);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplConvertColorToGray(CCdxImage* image);

        /// <summary>
        /// threshold is a single int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplConvertGrayToBitonal(CCdxImage* image, int threshold);

        /// <summary>
        /// Three float factors in R, G, B order, the same order as cdx_palConvertRGBColoring.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplConvertGrayToColor(CCdxImage* image, float factorR, float factorG, float factorB);

        /// <summary>
        /// cdx_iplConvertTo16bitGray and cdx_iplConvertTo8bitGray take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplConvertTo16bitGray(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplConvertTo8bitGray(CCdxImage* image);

        /// <summary>
        /// channel, the offsets and the size are all signed ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplCreateRoi(CCdxImage* image, int channel, int offsetX, int offsetY, int width, int height);

        /// <summary>
        /// Returns nothing, so no failure can be reported back.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_iplDestroy(CCdxImage* image);

        /// <summary>
        /// The first argument is an untyped void*, the same type cdx_iplGetImage returns, not a
        /// CCdxImage*.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_iplFill(void* iplImage, int color);

        /// <summary>
        /// diameter is an int; both sigmas are doubles.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBilateral(CCdxImage* image, int diameter, double sigmaColor, double sigmaSpace);

        /// <summary>
        /// The Bio filter imports take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBioHipass(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBioInvHipass(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBioInvSharpen(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBioSharpen(CCdxImage* image);

        /// <summary>
        /// cols and rows are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBlur(CCdxImage* image, int cols, int rows);

        /// <summary>
        /// Takes only the image pointer, as does cdx_iplFilterBlurLight.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBlurBlending(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterBlurLight(CCdxImage* image);

        /// <summary>
        /// Two double thresholds followed by an int aperture size.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterCanny(CCdxImage* image, double lowThreshold, double highThreshold, int apertureSize);

        /// <summary>
        /// cdx_iplFilterEnhanceDetail and cdx_iplFilterEnhanceFocus take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterEnhanceDetail(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterEnhanceFocus(CCdxImage* image);

        /// <summary>
        /// h and hColor are floats, while both window sizes are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterFastNlMeansDenoising(CCdxImage* image, float h, float hColor, int templateWindowSize, int searchWindowSize);

        /// <summary>
        /// The same int cols and rows as cdx_iplFilterBlur, plus two double sigmas.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterGaussianBlur(CCdxImage* image, int cols, int rows, double colsSigma, double rowsSigma);

        /// <summary>
        /// gaussSize is an int; alpha and beta are doubles.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterHiBlur(CCdxImage* image, int gaussSize, double alpha, double beta);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterHiPass(CCdxImage* image);

        /// <summary>
        /// apertureSize is an int, as in cdx_iplFilterLaplacianSharp and cdx_iplFilterSobel.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterLaplacian(CCdxImage* image, int apertureSize);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterLaplacianSharp(CCdxImage* image, int apertureSize);

        /// <summary>
        /// filterSize is a single int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterMedian(CCdxImage* image, int filterSize);

        /// <summary>
        /// level and direction are ints; cdx_iplFilterReliefVert has the same signature.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterReliefHorz(CCdxImage* image, int level, int direction);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterReliefVert(CCdxImage* image, int level, int direction);

        /// <summary>
        /// cdx_iplFilterSharpen and cdx_iplFilterSharpenLow take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterSharpen(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterSharpenLow(CCdxImage* image);

        /// <summary>
        /// Same shape as cdx_iplFilterGaussianBlur, two ints then two doubles, here named alpha and
        /// beta.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterSharpenMask(CCdxImage* image, int cols, int rows, double alpha, double beta);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterSobel(CCdxImage* image, int apertureSize);

        /// <summary>
        /// method is passed as an int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterSoften(CCdxImage* image, int method);

        /// <summary>
        /// Takes three doubles (sigma, amount, threshold), unlike the float parameters of
        /// cdx_genFilterUnsharpMask.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplFilterUnsharpMask(CCdxImage* image, double sigma, double amount, double threshold);

        /// <summary>
        /// flipAxis is an int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplGeometryMirror(CCdxImage* image, int flipAxis);

        /// <summary>
        /// The target size and interpolation are all signed ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplGeometryResize(CCdxImage* image, int sizeX, int sizeY, int interpolation);

        /// <summary>
        /// angle is a double; interpolation and fillValue are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplGeometryRotate(CCdxImage* image, double angle, int interpolation, int fillValue);

        /// <summary>
        /// The fixed rotations take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplGeometryRotate180(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplGeometryRotateLeft(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplGeometryRotateRight(CCdxImage* image);

        /// <summary>
        /// The ipl getters for bpp, channel, width and height return uint, but the depth getter
        /// returns int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_iplGetBpp(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_iplGetChannel(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int cdx_iplGetDepth(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_iplGetHeight(CCdxImage* image);

        /// <summary>
        /// Returns void*, the type cdx_iplFill takes as its first argument.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void* cdx_iplGetImage(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe uint cdx_iplGetWidth(CCdxImage* image);

        /// <summary>
        /// The state queries return a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplIsApplyRoi(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplIsSigned(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplIsValid(CCdxImage* image);

        /// <summary>
        /// The bitwise scalar imports take val as uint, unlike the int operand of the arithmetic
        /// imports.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplLogicalAndS(CCdxImage* image, uint val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplLogicalLShiftS(CCdxImage* image, uint val);

        /// <summary>
        /// cdx_iplLogicalNot is the only bitwise import without an operand.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplLogicalNot(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplLogicalOrS(CCdxImage* image, uint val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplLogicalRShiftS(CCdxImage* image, uint val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplLogicalXOrS(CCdxImage* image, uint val);

        /// <summary>
        /// All morphology imports share one signature: cols, rows, anchorX, anchorY, shapeType and
        /// iterations, all int.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyClose(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyDilate(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyErode(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyGradient(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyOpen(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyTopHat(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyWell(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        /// <summary>
        /// Same seven-argument signature as cdx_iplMorphologyClose.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplMorphologyWellContrast(CCdxImage* image, int cols, int rows, int anchorX, int anchorY, int shapeType, int iterations);

        /// <summary>
        /// Two image pointers plus three doubles: alpha weight, beta weight and gamma.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationAddWeighted(CCdxImage* image, CCdxImage* other, double dbAlphaWeight, double dbBetaWeight, double dbGamma);

        /// <summary>
        /// borderSize, gapSize and fillValue are ints; appendFlag is a uint.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationAppend(CCdxImage* image, CCdxImage* other, int borderSize, int gapSize, int fillValue, uint appendFlag);

        /// <summary>
        /// Like cdx_iplOperationAppend, but with a single blendSize in place of the border and gap
        /// sizes.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationAppendWithBlend(CCdxImage* image, CCdxImage* other, int blendSize, int fillValue, uint appendFlag);

        /// <summary>
        /// x and y are ints and copyFlag is a uint; cdx_iplOperationCopyOut has the same signature.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationCopyIn(CCdxImage* image, CCdxImage* other, int x, int y, uint copyFlag);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationCopyOut(CCdxImage* image, CCdxImage* other, int x, int y, uint copyFlag);

        /// <summary>
        /// Start and end corners are given as four ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationCut(CCdxImage* image, int startX, int startY, int endX, int endY);

        /// <summary>
        /// Four border widths followed by fillValue, all ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplOperationSetBorder(CCdxImage* image, int borderLeft, int borderTop, int borderRight, int borderBottom, int fillValue);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplRemoveRoi(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_iplStartup(CCdxImage* image);

        /// <summary>
        /// p1 is a one-byte bool; cdx_iplTransformToCdxImage has the same signature.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplTransformFromCdxImage(CCdxImage* image, [MarshalAs(UnmanagedType.U1)] bool p1);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_iplTransformToCdxImage(CCdxImage* image, [MarshalAs(UnmanagedType.U1)] bool p1);

        /// <summary>
        /// The capability and validity checks take only the image pointer and return one byte.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_isDcmSupport(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_isValid(CCdxImage* image);

        /// <summary>
        /// fileName is a narrow-character pointer; every numeric argument after it is a uint.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_load(CCdxImage* image, sbyte* fileName, uint imageType, uint width, uint height, uint bpp, uint xPelsPerMeter, uint yPelsPerMeter);

        /// <summary>
        /// Takes one int, like cdx_iplAdjustBrightness.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustBrightness(CCdxImage* image, int val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustBrightnessAndContrast(CCdxImage* image, int brightness, int contrast);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustContrast(CCdxImage* image, int val);

        /// <summary>
        /// Gamma is a single double here.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustGamma(CCdxImage* image, double val);

        /// <summary>
        /// Takes one int, where cdx_iplAdjustGamma2Ext takes two.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustGamma2Ext(CCdxImage* image, int val);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustHistoEqualize(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palAdjustInvert(CCdxImage* image);

        /// <summary>
        /// cdx_palBackup, cdx_palRestore and cdx_palIsBackupValid each take only the image pointer.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palBackup(CCdxImage* image);

        /// <summary>
        /// collection is a single float.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palConvertHueColoring(CCdxImage* image, float collection);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palConvertRGBColoring(CCdxImage* image, float factorR, float factorG, float factorB);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_palDestroy(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palIsBackupValid(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palIsValid(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_palRestore(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_palStartup(CCdxImage* image);

        /// <summary>
        /// Takes no image pointer: a double goes in and a double comes out.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double cdx_roundCustom(double x);

        /// <summary>
        /// Same narrow fileName pointer as cdx_load, plus imageType as a uint.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_save(CCdxImage* image, sbyte* fileName, uint imageType);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_setGrayPalette(CCdxImage* image);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_setJpegQuality(CCdxImage* image, byte quality);

        /// <summary>
        /// The four resolution setters take signed ints and return nothing.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_setXDpi(CCdxImage* image, int dpi);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_setXPelsPerMeter(CCdxImage* image, int ppm);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_setYDpi(CCdxImage* image, int dpi);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void cdx_setYPelsPerMeter(CCdxImage* image, int ppm);

        /// <summary>
        /// Four int cut and crop amounts follow the two image pointers; the Vert variant uses the
        /// same types.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcAppendBlendingHorz_16bit(CCdxImage* image, CCdxImage* other, int nCutCur, int nCutRight, int nCropCur, int nCropRight);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcAppendBlendingVert_16bit(CCdxImage* image, CCdxImage* other, int nCutCur, int nCutDown, int nCropCur, int nCropDown);

        /// <summary>
        /// nStartX, nWidth and nAddValue are ints; cdx_spcCspineEnhanceSpline and
        /// cdx_spcGradationLinear share this signature.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcCspineEnhanceLinear(CCdxImage* image, int nStartX, int nWidth, int nAddValue);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcCspineEnhanceSpline(CCdxImage* image, int nStartX, int nWidth, int nAddValue);

        /// <summary>
        /// An int filterSize followed by three floats.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcDeclouding(CCdxImage* image, int filterSize, float tweight, float eps, float dweight);

        /// <summary>
        /// Same as cdx_spcDeclouding, plus an int airConst at the end.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcDecloudingAir(CCdxImage* image, int filterSize, float tweight, float eps, float dweight, int airConst);

        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcGradationLinear(CCdxImage* image, int nStartX, int nWidth, int nAddValue);

        /// <summary>
        /// cols, rows and levels are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcHighContrast(CCdxImage* image, int cols, int rows, int levels);

        /// <summary>
        /// Adds a float reduceSize to the cdx_spcHighContrast arguments.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcHighContrastExt(CCdxImage* image, int cols, int rows, int levels, float reduceSize);

        /// <summary>
        /// Takes an int gaussSize, a double alphaWeight and three more ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcHighLighting(CCdxImage* image, int gaussSize, double alphaWeight, int reliefStage, int reliefLevel, int mirror);

        /// <summary>
        /// Two float pixel sizes, source first and then destination.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcPixelCorrection(CCdxImage* image, float srcPixelSize, float dstPixelSize);

        /// <summary>
        /// resize is a float; the rest are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcProjProcessing(CCdxImage* image, float resize, int close, int gauss, int rlevel, int mirror);

        /// <summary>
        /// reliefLevel and mirror are ints.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcReliefFilter(CCdxImage* image, int reliefLevel, int mirror);

        /// <summary>
        /// Four ints followed by twoPass, a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcSliceProcessing(CCdxImage* image, int borderSize, int median, int gauss, int amount, [MarshalAs(UnmanagedType.U1)] bool twoPass);

        /// <summary>
        /// tissueMin and tissueMax are ints; useInvert is a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_spcTissueEnhancement(CCdxImage* image, int tissueMin, int tissueMax, [MarshalAs(UnmanagedType.U1)] bool useInvert);

        /// <summary>
        /// Takes two image pointers and returns a one-byte bool.
        /// </summary>
        [DllImport(CdxLibrary, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool cdx_transfer(CCdxImage* image, CCdxImage* other);
    }
}
