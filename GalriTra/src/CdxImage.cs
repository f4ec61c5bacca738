/*
 * Wraps a native image object reached through the pointer m_pImage and exposes its operations to
 * managed callers, plus two static helpers that work on values or files instead of an instance.
 * Most instance methods pass m_pImage straight to a matching cdx_ native function and return its
 * result unchanged, so success or failure comes back as a bool rather than as an exception. String
 * arguments travel as temporary ANSI buffers that are freed after each native call, and native
 * strings and bitmaps are copied into managed objects before they are returned. The Dcm, Pal, Gen
 * and Ipl groups each have a Startup and Destroy pair on the same native object, and Ipl edits
 * move between buffers through IplTransformFromCxImage and IplTransformToCxImage. Dispose(true)
 * ends the object's life by calling ReleaseImage.
 */
using System;
using System.Runtime.InteropServices;

using System.Drawing;

// Managed exports

namespace GalriTra
{
    //
    // Wrapper for native CCdxImage
    //
    public partial class CdxImage : IDisposable
    {
        // Pointer for CCdxImage
        protected unsafe CCdxImage* m_pImage;

        //
        // Basic functions
        //

        // for changing rounding specification. <rounding for 0.5> not <rounding for even>
        public static double RoundCustom(double x)
        {
            // Math.Round defaults to round-half-to-even, so 2.5 gives 2. This call applies the
            // 0.5-rounds-up rule instead, so 2.5 gives 3.
            return cdx_roundCustom(x);
        }

        //
        // file based functions
        //

        // Make slice dcm to jpg processing
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool DcmSliceFullProcessing(string inFile, string outFile, int transferSyntax, [MarshalAs(UnmanagedType.U1)] bool fullProcessing)
        {
            // StringToHGlobalAnsi allocates an unmanaged ANSI copy of each path, so characters
            // outside the system code page do not survive. Both buffers are freed only after the
            // native call returns.
            IntPtr pInFile = Marshal.StringToHGlobalAnsi(inFile);
            // The output path is converted the same way as the input path, and both buffers must
            // exist at the same moment because the native function receives the two pointers in a
            // single call.
            IntPtr pOutFile = Marshal.StringToHGlobalAnsi(outFile);
            // transferSyntax and fullProcessing go through unchanged, with no range check in this
            // wrapper. The result is held in a local so that both buffers can be freed before the
            // method returns.
            bool result = cdx_dcmSliceFullProcessing((sbyte*)pInFile.ToPointer(), (sbyte*)pOutFile.ToPointer(), transferSyntax, fullProcessing);
            // Free only after the native call, because the native side reads the paths through
            // these pointers while it runs.
            Marshal.FreeHGlobal(pInFile);
            Marshal.FreeHGlobal(pOutFile);
            // The native success flag is returned as is. A failed conversion shows up only as
            // false, never as a managed exception raised by this method.
            return result;
        }


        //
        // dcm related functions
        //

        // Check dcm direct io support
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDcmSupport()
        {
            // This asks the native object behind m_pImage. Like the other Dcm calls, it assumes
            // the pointer still refers to a live image, meaning Dispose has not run yet.
            return cdx_isDcmSupport(m_pImage);
        }

        // For DcmImage only
        public unsafe void DcmStartup()
        {
            // DcmStartup and DcmDestroy form a pair on the same native object. The wrapper keeps
            // no flag of its own, so the other Dcm methods are forwarded whether or not DcmStartup
            // has run.
            cdx_dcmStartup(m_pImage);
        }

        /// <summary>
        /// This is the counterpart of DcmStartup. Nothing on the managed side records that it has
        /// been called, so a second call reaches the native side again.
        /// </summary>
        public unsafe void DcmDestroy()
        {
            cdx_dcmDestroy(m_pImage);
        }

        /// <summary>
        /// The signedness flag comes from its own native call. DcmGetMinValue and DcmGetMaxValue
        /// below always return a plain int, whatever this flag says.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DcmIsSigned()
        {
            return cdx_dcmIsSigned(m_pImage);
        }

        /// <summary>
        /// The native minimum is returned as an int with no conversion in the wrapper.
        /// </summary>
        public unsafe int DcmGetMinValue()
        {
            return cdx_dcmGetMinValue(m_pImage);
        }

        /// <summary>
        /// The native maximum is returned as an int with no conversion, in the same way as
        /// DcmGetMinValue.
        /// </summary>
        public unsafe int DcmGetMaxValue()
        {
            return cdx_dcmGetMaxValue(m_pImage);
        }

        /// <summary>
        /// This checks the Dcm state through cdx_dcmIsValid, which is a separate native function
        /// from the one IsValid calls for the base image.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DcmIsValid()
        {
            return cdx_dcmIsValid(m_pImage);
        }

        /// <summary>
        /// DcmCreate reports its outcome only through the returned bool, so the caller has to check
        /// for false before using the Dcm getters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DcmCreate()
        {
            return cdx_dcmCreate(m_pImage);
        }

        /// <summary>
        /// dwTag is a single unsigned 32-bit value passed through unchanged. The wrapper does not
        /// validate its layout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DcmIsExistTag(uint dwTag)
        {
            return cdx_dcmIsExistTag(m_pImage, dwTag);
        }

        /// <summary>
        /// A null pointer from the native getter becomes String.Empty, because the String(sbyte*)
        /// constructor treats null that way. Callers therefore never receive null here, even for a
        /// tag the native side has no text for.
        /// </summary>
        public unsafe String DcmGetTag(uint dwTag)
        {
            // new String(sbyte*) decodes the native zero-terminated buffer with the system ANSI
            // code page. The text is copied, so the native buffer is not kept.
            return new String(cdx_dcmGetTag(m_pImage, dwTag));
        }

        /// <summary>
        /// DcmSetTag returns nothing, so the wrapper gives no sign that the native side accepted
        /// the value. Reading it back with DcmGetTag is the only check available through this
        /// class.
        /// </summary>
        public unsafe void DcmSetTag(uint dwTag, String strValue)
        {
            // The value is converted to an ANSI copy for the native setter and freed immediately
            // after the call. A null string becomes a zero pointer.
            IntPtr pstrValue = Marshal.StringToHGlobalAnsi(strValue);
            cdx_dcmSetTag(m_pImage, dwTag, (sbyte*)pstrValue.ToPointer());
            Marshal.FreeHGlobal(pstrValue);
        }

        /// <summary>
        /// The transfer syntax comes back as a raw int, the same type that DcmSliceFullProcessing
        /// takes as its transferSyntax argument.
        /// </summary>
        public unsafe int DcmGetTransferSyntax()
        {
            return cdx_dcmGetTransferSyntax(m_pImage);
        }

        // Get DcmDataset 
        public unsafe System.IntPtr DcmGetDataset()
        {
            // This is a raw pointer into the native object. It is valid only while this image
            // holds its DICOM data and must not be freed by the caller.
            return (System.IntPtr)cdx_dcmGetDataset(m_pImage);
        }

        //
        // basic image functions
        //
        public unsafe void Copy(ref CdxImage src)
        {
            // Only the native object behind src is read. The ref on the parameter does not replace
            // the caller's variable.
            cdx_copy(m_pImage, src.m_pImage, true, true, true);
        }

        /// <summary>
        /// Unlike Copy, which returns nothing, Transfer passes back the native success flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Transfer(ref CdxImage from)
        {
            // Moves native contents from another image into this one. As with Copy, the ref
            // parameter only supplies the source pointer.
            return cdx_transfer(m_pImage, from.m_pImage);
        }

        /// <summary>
        /// This checks the base native image through cdx_isValid. DcmIsValid, PalIsValid and
        /// IplIsValid each call a different native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValid()
        {
            return cdx_isValid(m_pImage);
        }

        // 
        // Get pointer of CCdxImage object
        // 
        public unsafe System.IntPtr GetCCdxImage()
        {
            // This is the raw native pointer. It stays owned by this wrapper and becomes invalid
            // once the image is released.
            return (System.IntPtr)m_pImage;
        }

        // for getting handle 
        public unsafe void ReleaseDispHandle(System.IntPtr hbmp)
        {
            // A zero handle is skipped, so passing IntPtr.Zero does nothing instead of reaching
            // DeleteObject.
            if (hbmp != IntPtr.Zero)
            {
                // Once DeleteObject has run, the GDI handle no longer refers to a bitmap and must
                // not be passed to Image.FromHbitmap or to this method again.
                DeleteObject(hbmp.ToPointer());
            }
        }

        /// <summary>
        /// Builds a GDI+ Bitmap from a native GDI handle and stamps it with the image's DPI. The
        /// returned Bitmap is owned by the caller, who must dispose it.
        /// </summary>
        public unsafe System.Drawing.Bitmap GetDispImage(System.IntPtr hwnd)
        {
            // get image for display (x / y resolution)
            System.IntPtr handle = GetDispHandle(hwnd);
            // Image.FromHbitmap copies the pixels into a new Bitmap. The GDI handle therefore
            // stays the caller's to free, which is why DeleteObject follows below.
            Bitmap bmp = Image.FromHbitmap(handle);

            // Each axis is read separately, so X and Y may differ. For example, xDpi 300 and yDpi
            // 0 leaves the Bitmap at its default resolution, because both values must be non-zero
            // before SetResolution is called.
            int xDpi = cdx_getXDpi(m_pImage);
            int yDpi = cdx_getYDpi(m_pImage);

            // A DPI of 0 means no resolution is stored. In that case the Bitmap keeps its default
            // resolution rather than being given a zero value.
            if (xDpi != 0 && yDpi != 0)
                bmp.SetResolution(xDpi, yDpi);

            // The zero check is the same as in ReleaseDispHandle, so a zero handle is never given
            // to DeleteObject.
            if (handle != IntPtr.Zero)
            {
                // The handle came from GetDispHandle and is used only for the copy above, so it is
                // released here to avoid leaking a GDI object on every display call.
                DeleteObject(handle.ToPointer());
            }

            // The GDI handle has already been deleted at this point, so the returned Bitmap
            // depends only on its own copied pixels.
            return bmp;
        }

        // for destroy/create/load/save
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Destroy()
        {
            // Only the native call runs. m_pImage is not changed and ReleaseImage is not called,
            // and those steps happen only through Dispose.
            return cdx_destroy(m_pImage);
        }

        /// <summary>
        /// The native result is converted to IntPtr without any inspection. imageType is sent as
        /// its enum value cast to uint, the same way Load and Save pass it.
        /// </summary>
        public unsafe System.IntPtr Create(int width, int height, int bpp, CdxImageFormat imageType)
        {
            // Negative sizes are cast to uint before the native call. For example, -1 reaches the
            // native side as 4294967295.
            return (System.IntPtr)cdx_create(m_pImage, (uint)width, (uint)height, (uint)bpp, (uint)imageType);
        }

        /// <summary>
        /// The wrapper does not delete hbmp after building the image from it. The caller keeps the
        /// handle and can free it with ReleaseDispHandle.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateFromHbitmap(System.IntPtr hbmp)
        {
            // A zero handle returns false at once, without calling the native side.
            if (hbmp != IntPtr.Zero)
            {
                // The 0 and false arguments are fixed defaults. Callers cannot choose them through
                // this wrapper.
                return cdx_createFromHbitmap(m_pImage, (HBITMAP__*)hbmp.ToPointer(), 0, false);
            }

            // A missing handle and a native failure both produce false, so the caller cannot tell
            // these two cases apart from the result.
            return false;
        }

        /// <summary>
        /// This overload is for files that describe themselves. Only the format is chosen by the
        /// caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load(string fileName, CdxImageFormat imageType)
        {
            IntPtr pstrFileName = Marshal.StringToHGlobalAnsi(fileName);
            // Passing zeros for the raw-format parameters lets the native loader take the size,
            // depth and resolution from the file itself.
            bool result = cdx_load(m_pImage, (sbyte*)pstrFileName.ToPointer(), (uint)imageType, 0, 0, 0, 0, 0);
            Marshal.FreeHGlobal(pstrFileName);
            // The native success flag is returned after the buffer has been freed. On false, the
            // wrapper gives no further detail about why.
            return result;
        }

        /// <summary>
        /// For example, a 512 by 512 image at 16 bits is loaded with width 512, height 512 and bpp
        /// 16. The two pels-per-meter values are sent after these, cast to uint just like the
        /// sizes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load(string fileName, CdxImageFormat imageType, int width, int height, int bpp, int xPelsPerMeter, int yPelsPerMeter)
        {
            IntPtr pstrFileName = Marshal.StringToHGlobalAnsi(fileName);
            // These values describe headerless raw data. Negative ints wrap around when cast to
            // uint.
            bool result = cdx_load(m_pImage, (sbyte*)pstrFileName.ToPointer(), (uint)imageType, (uint)width, (uint)height, (uint)bpp, (uint)xPelsPerMeter, (uint)yPelsPerMeter);
            Marshal.FreeHGlobal(pstrFileName);
            return result;
        }

        /// <summary>
        /// imageType is cast to uint in the same way Load does it, so a single CdxImageFormat value
        /// names the format for both reading and writing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Save(string fileName, CdxImageFormat imageType)
        {
            IntPtr pstrFileName = Marshal.StringToHGlobalAnsi(fileName);
            // The file name buffer is handled in the same way as in Load: it is allocated just
            // before the native call and freed right after it.
            bool result = cdx_save(m_pImage, (sbyte*)pstrFileName.ToPointer(), (uint)imageType);
            Marshal.FreeHGlobal(pstrFileName);
            return result;
        }

        /// <summary>
        /// X and Y resolution are set independently. GetDispImage applies them to its Bitmap only
        /// when both are non-zero.
        /// </summary>
        public unsafe void SetXDpi(int dpi)
        {
            cdx_setXDpi(m_pImage, dpi);
        }

        /// <summary>
        /// This is the Y counterpart of SetXDpi. Leaving one axis at 0 is enough to stop
        /// GetDispImage from stamping a resolution.
        /// </summary>
        public unsafe void SetYDpi(int dpi)
        {
            cdx_setYDpi(m_pImage, dpi);
        }

        /// <summary>
        /// GetDispImage reads the same native value through cdx_getXDpi. It is returned as int
        /// without conversion.
        /// </summary>
        public unsafe int GetXDpi()
        {
            return cdx_getXDpi(m_pImage);
        }

        /// <summary>
        /// GetDispImage reads the same native value through cdx_getYDpi.
        /// </summary>
        public unsafe int GetYDpi()
        {
            return cdx_getYDpi(m_pImage);
        }

        /// <summary>
        /// Pels per meter has its own native setter. This wrapper does not convert between it and
        /// the DPI values set above.
        /// </summary>
        public unsafe void SetXPelsPerMeter(int ppm)
        {
            cdx_setXPelsPerMeter(m_pImage, ppm);
        }

        /// <summary>
        /// This is the Y counterpart of SetXPelsPerMeter and is independent of SetYDpi in this
        /// wrapper.
        /// </summary>
        public unsafe void SetYPelsPerMeter(int ppm)
        {
            cdx_setYPelsPerMeter(m_pImage, ppm);
        }

        /// <summary>
        /// The value is returned through cdx_getXPelsPerMeter as int, with no conversion from DPI.
        /// </summary>
        public unsafe int GetXPelsPerMeter()
        {
            return cdx_getXPelsPerMeter(m_pImage);
        }

        /// <summary>
        /// The value is returned through cdx_getYPelsPerMeter as int, with no conversion from DPI.
        /// </summary>
        public unsafe int GetYPelsPerMeter()
        {
            return cdx_getYPelsPerMeter(m_pImage);
        }

        /// <summary>
        /// The width is converted to int with an explicit cast from the native return type.
        /// </summary>
        public unsafe int GetWidth()
        {
            return (int)cdx_getWidth(m_pImage);
        }

        /// <summary>
        /// This uses the same int cast as GetWidth, but the value comes from a separate native
        /// getter, cdx_getEffWidth.
        /// </summary>
        public unsafe int GetEffWidth()
        {
            return (int)cdx_getEffWidth(m_pImage);
        }

        /// <summary>
        /// This uses the same int cast as GetWidth.
        /// </summary>
        public unsafe int GetHeight()
        {
            return (int)cdx_getHeight(m_pImage);
        }

        /// <summary>
        /// Bits per pixel come back as int directly, without the cast used for the width and height
        /// getters.
        /// </summary>
        public unsafe int GetBpp()
        {
            return cdx_getBpp(m_pImage);
        }

        /// <summary>
        /// x and y are passed through unchanged. The wrapper does not check them against GetWidth
        /// or GetHeight.
        /// </summary>
        public unsafe int GetPixelGrayValue(int x, int y)
        {
            return cdx_getPixelGrayValue(m_pImage, x, y);
        }

        /// <summary>
        /// Each gray statistic below takes its region as x, y, width and height, in that order. The
        /// wrapper passes all four unchanged and does not clip them.
        /// </summary>
        public unsafe double GetPixelGraySum(int x, int y, int width, int height)
        {
            return cdx_getPixelGraySum(m_pImage, x, y, width, height);
        }

        /// <summary>
        /// This takes the same region arguments as GetPixelGraySum and returns a separately
        /// computed native double.
        /// </summary>
        public unsafe double GetPixelGraySumX2(int x, int y, int width, int height)
        {
            return cdx_getPixelGraySumX2(m_pImage, x, y, width, height);
        }

        /// <summary>
        /// This takes the same region arguments as GetPixelGraySum. The result can be passed as the
        /// average argument of the five-argument GetPixelGrayStd overload.
        /// </summary>
        public unsafe double GetPixelGrayAverage(int x, int y, int width, int height)
        {
            return cdx_getPixelGrayAverage(m_pImage, x, y, width, height);
        }

        /// <summary>
        /// The caller supplies average. Passing a value computed by GetPixelGrayAverage for the
        /// same region keeps the two calls consistent.
        /// </summary>
        public unsafe double GetPixelGrayStd(int x, int y, int width, int height, double average)
        {
            return cdx_getPixelGrayStd(m_pImage, x, y, width, height, average);
        }

        /// <summary>
        /// This overload takes no average argument and calls a different native overload from the
        /// one above.
        /// </summary>
        public unsafe double GetPixelGrayStd(int x, int y, int width, int height)
        {
            return cdx_getPixelGrayStd(m_pImage, x, y, width, height);
        }

        /// <summary>
        /// Both native pointers are passed, with this image first and img second. The ref on img
        /// only supplies its pointer.
        /// </summary>
        public unsafe double GetImageGrayPsnr(ref CdxImage img)
        {
            return cdx_getImageGrayPsnr(m_pImage, img.m_pImage);
        }

        /// <summary>
        /// The native quality is cast to int. SetJpegQuality sends a byte, so values written
        /// through it lie in 0..255.
        /// </summary>
        public unsafe int GetJpegQuality()
        {
            return (int)cdx_getJpegQuality(m_pImage);
        }

        public unsafe void SetJpegQuality(int quality)
        {
            // The quality is truncated to a byte. For example, 300 becomes 44, so callers should
            // stay within 0..255.
            cdx_setJpegQuality(m_pImage, (byte)quality);
        }


        // for specific color palette of image
        public unsafe void SetGrayPalette()
        {
            // This is not one of the Pal group calls, and the wrapper does not call PalStartup
            // before it.
            cdx_setGrayPalette(m_pImage);
        }

        //
        // apis to access color palette 
        //
        public unsafe void PalStartup()
        {
            // PalStartup and PalDestroy form a pair on the same native object. The Pal calls below
            // are forwarded without checking that PalStartup ran.
            cdx_palStartup(m_pImage);
        }

        /// <summary>
        /// This is the counterpart of PalStartup. The wrapper keeps no state of its own to record
        /// whether it has run.
        /// </summary>
        public unsafe void PalDestroy()
        {
            cdx_palDestroy(m_pImage);
        }

        /// <summary>
        /// This reports on the Pal group through cdx_palIsValid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalIsValid()
        {
            return cdx_palIsValid(m_pImage);
        }

        /// <summary>
        /// A caller can check this before PalRestore, because PalRestore only reports failure
        /// through its returned bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalIsBackupValid()
        {
            return cdx_palIsBackupValid(m_pImage);
        }

        /// <summary>
        /// PalBackup and PalRestore each report success through a bool. Neither keeps any managed
        /// copy of the palette.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalBackup()
        {
            return cdx_palBackup(m_pImage);
        }

        /// <summary>
        /// This returns the native result of the restore. A caller can check PalIsBackupValid
        /// first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalRestore()
        {
            return cdx_palRestore(m_pImage);
        }

        /// <summary>
        /// collection is passed through as a float, unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalConvertHueColoring(float collection)
        {
            return cdx_palConvertHueColoring(m_pImage, collection);
        }

        /// <summary>
        /// The factors go in R, G, B order, the same order that IplConvertGrayToColor uses.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalConvertRGBColoring(float factorR, float factorG, float factorB)
        {
            return cdx_palConvertRGBColoring(m_pImage, factorR, factorG, factorB);
        }

        /// <summary>
        /// The palette is inverted through its own native function, which is separate from
        /// IplAdjustInvert in the Ipl group.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustInvert()
        {
            return cdx_palAdjustInvert(m_pImage);
        }

        /// <summary>
        /// The Pal-group histogram equalization calls cdx_palAdjustHistoEqualize, not the Ipl
        /// function of the same kind.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustHistoEqualize()
        {
            return cdx_palAdjustHistoEqualize(m_pImage);
        }

        /// <summary>
        /// The gamma value here is a double. PalAdjustGamma2Ext below takes an int and calls a
        /// different native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustGamma(double val)
        {
            return cdx_palAdjustGamma(m_pImage, val);
        }

        /// <summary>
        /// The int argument goes to cdx_palAdjustGamma2Ext. Unlike IplAdjustGamma2Ext, no fixed
        /// trailing argument is added here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustGamma2Ext(int val)
        {
            return cdx_palAdjustGamma2Ext(m_pImage, val);
        }

        /// <summary>
        /// The brightness value is passed unchanged, and the wrapper sets no range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustBrightness(int val)
        {
            return cdx_palAdjustBrightness(m_pImage, val);
        }

        /// <summary>
        /// The contrast value is passed unchanged, and the wrapper sets no range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustContrast(int val)
        {
            return cdx_palAdjustContrast(m_pImage, val); 
        }

        /// <summary>
        /// Both values are sent in one native call, brightness first and contrast second, rather
        /// than through the two separate Pal adjustments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PalAdjustBrightnessAndContrast(int brightness, int contrast)
        {
            return cdx_palAdjustBrightnessAndContrast(m_pImage, brightness, contrast); 
        }


        //
        // apis to general image proccessing
        //
        public unsafe void GenStartup()
        {
            // GenStartup and GenDestroy form a pair on the same native object. The Gen filters
            // below are forwarded without a check that startup ran.
            cdx_genStartup(m_pImage);
        }

        /// <summary>
        /// This is the counterpart of GenStartup and is forwarded without any managed bookkeeping.
        /// </summary>
        public unsafe void GenDestroy()
        {
            cdx_genDestroy(m_pImage);
        }

        /// <summary>
        /// This sets a radius on the native object. Each Gen filter below also takes a radius
        /// argument of its own.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenSetRadius(float radius)
        { 
            return cdx_genSetRadius(m_pImage, radius);
        }

        /// <summary>
        /// flag is cast to uint. For example, 2 arrives as 2u, while -2 arrives as 4294967294.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenFilterBlur(float radius, int flag)
        {
            // The same native image is passed as both source and destination, so the filter
            // overwrites this image in place.
            return cdx_genFilterBlur(m_pImage, m_pImage, radius, (uint)flag);
        }

        /// <summary>
        /// The arguments go in the order radius, depth, flag, with flag cast to uint as in
        /// GenFilterBlur.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenFilterUnsharpMask(float radius, float depth, int flag)
        {
            // The unsharp mask is applied in place, with this image as both input and output.
            return cdx_genFilterUnsharpMask(m_pImage, m_pImage, radius, depth, (uint)flag);
        }

        /// <summary>
        /// No bit-depth check happens here. The call goes to the 8-bit native function whatever
        /// GetBpp reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenFilterBlur_8bit(float radius, int flag)
        {
            // This is the in-place 8-bit variant of the blur.
            return cdx_genFilterBlur_8bit(m_pImage, m_pImage, radius, (uint)flag);
        }

        /// <summary>
        /// As with GenFilterBlur_8bit, the wrapper does not compare GetBpp with the 8-bit variant
        /// before calling it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenFilterUnsharpMask_8bit(float radius, float depth, int flag)
        {
            // This is the in-place 8-bit variant of the unsharp mask.
            return cdx_genFilterUnsharpMask_8bit(m_pImage, m_pImage, radius, depth, (uint)flag);
        }

        /// <summary>
        /// No bit-depth check happens here. The call goes to the 16-bit native function whatever
        /// GetBpp reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenFilterBlur_16bit(float radius, int flag)
        {
            // This is the in-place 16-bit variant of the blur.
            return cdx_genFilterBlur_16bit(m_pImage, m_pImage, radius, (uint)flag);
        }

        /// <summary>
        /// The argument order and the flag cast are the same as in GenFilterUnsharpMask.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenFilterUnsharpMask_16bit(float radius, float depth, int flag)
        {
            // This is the in-place 16-bit variant of the unsharp mask.
            return cdx_genFilterUnsharpMask_16bit(m_pImage, m_pImage, radius, depth, (uint)flag);
        }

        /// <summary>
        /// The ref on imgSrc only supplies its native pointer. The caller's variable is never
        /// reassigned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenOverlayMixing(ref CdxImage imgSrc)
        {
            // This image serves as both the base and the result. imgSrc is only read and is
            // blended over it.
            return cdx_genOverlayMixing(m_pImage, m_pImage, imgSrc.m_pImage);
        }
        
        //
        // apis to control/change HD-CDX image(OpenCv IPL) 
        //
        public unsafe void IplStartup()
        {
            // IplStartup and IplDestroy form a pair on the same native object. The Ipl calls below
            // are forwarded without checking that either has run.
            cdx_iplStartup(m_pImage);
        }

        /// <summary>
        /// This is the counterpart of IplStartup and is forwarded without managed bookkeeping.
        /// </summary>
        public unsafe void IplDestroy()
        {
            cdx_iplDestroy(m_pImage);
        }

        /// <summary>
        /// This reports on the Ipl buffer through cdx_iplIsValid, separately from IsValid for the
        /// base image.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplIsValid()
        {
            return cdx_iplIsValid(m_pImage);
        }

        /// <summary>
        /// The signedness of the Ipl buffer comes from its own native call. It is separate from
        /// DcmIsSigned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplIsSigned()
        {
            return cdx_iplIsSigned(m_pImage);
        }

        /// <summary>
        /// The raw Ipl pointer is exposed as IntPtr. IplFill passes the result of the same native
        /// getter straight back to cdx_iplFill.
        /// </summary>
        public unsafe System.IntPtr IplGetImage()
        {
            return (System.IntPtr)cdx_iplGetImage(m_pImage);
        }

        /// <summary>
        /// The value is converted to int with an explicit cast, as GetWidth does for the base
        /// image.
        /// </summary>
        public unsafe int IplGetWidth()
        {
            return (int)cdx_iplGetWidth(m_pImage);
        }

        /// <summary>
        /// This uses the same int cast as IplGetWidth.
        /// </summary>
        public unsafe int IplGetHeight()
        {
            return (int)cdx_iplGetHeight(m_pImage);
        }

        /// <summary>
        /// This uses the same int cast as IplGetWidth, applied to the Ipl bits per pixel.
        /// </summary>
        public unsafe int IplGetBpp()
        {
            return (int)cdx_iplGetBpp(m_pImage);
        }

        /// <summary>
        /// The channel count is converted to int with an explicit cast.
        /// </summary>
        public unsafe int IplGetChannel()
        {
            return (int)cdx_iplGetChannel(m_pImage);
        }

        /// <summary>
        /// The depth is returned as int directly, without the cast the other Ipl getters use.
        /// </summary>
        public unsafe int IplGetDepth()
        {
            return cdx_iplGetDepth(m_pImage);
        }

        public unsafe void IplFill(int color)
        {
            // The fill targets the IPL buffer directly, so IplStartup or a transform must have
            // created that buffer first.
            cdx_iplFill(cdx_iplGetImage(m_pImage), color);
        }

        /// <summary>
        /// The arguments go in the order channel, offsetX, offsetY, width, height and are passed
        /// unchanged. IplRemoveRoi and IplIsApplyRoi are the other two ROI calls on the same
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplCreateRoi(int channel, int offsetX, int offsetY, int width, int height)
        {
            return cdx_iplCreateRoi(m_pImage, channel, offsetX, offsetY, width, height);
        }

        /// <summary>
        /// This is forwarded on its own, with no managed record of whether an ROI was created.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplRemoveRoi()
        {
            return cdx_iplRemoveRoi(m_pImage);
        }

        /// <summary>
        /// This is answered by the native side. The wrapper does not track ROI state.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplIsApplyRoi()
        {
            return cdx_iplIsApplyRoi(m_pImage);
        }

        /// <summary>
        /// The true argument is fixed, so callers cannot pass false through this wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplTransformFromCxImage()
        {
            // Copies the pixels into the IPL buffer. The Ipl operations below work on that buffer,
            // not on the display image.
            return cdx_iplTransformFromCdxImage(m_pImage, true);
        }

        /// <summary>
        /// As with IplTransformFromCxImage, the true argument is fixed. Call this after the Ipl
        /// edits and before Save or GetDispImage.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplTransformToCxImage()
        {
            // Writes IPL results back to the image used for saving and display. Without this step,
            // Ipl edits are not reflected there.
            return cdx_iplTransformToCdxImage(m_pImage, true);
        }

        /// <summary>
        /// This takes no operand and is applied through cdx_iplLogicalNot on the Ipl buffer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplLogicalNot()
        {
            return cdx_iplLogicalNot(m_pImage);
        }

        /// <summary>
        /// For example, a mask of 255 arrives as 255u.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplLogicalOrS(int val)
        {
            // Negative masks are cast to uint bit patterns. For example, -1 becomes 0xFFFFFFFF.
            return cdx_iplLogicalOrS(m_pImage, (uint)val);
        }

        /// <summary>
        /// The operand is cast to uint in the same way as in IplLogicalOrS.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplLogicalAndS(int val)
        {
            return cdx_iplLogicalAndS(m_pImage, (uint)val);
        }

        /// <summary>
        /// The operand is cast to uint in the same way as in IplLogicalOrS.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplLogicalXOrS(int val)
        {
            return cdx_iplLogicalXOrS(m_pImage, (uint)val);
        }

        /// <summary>
        /// The shift count is cast to uint. For example, 3 arrives as 3u, and a negative count
        /// arrives as a large unsigned value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplLogicalLShiftS(int val)
        {
            return cdx_iplLogicalLShiftS(m_pImage, (uint)val);
        }

        /// <summary>
        /// This uses the same uint cast of the shift count as IplLogicalLShiftS.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplLogicalRShiftS(int val)
        {
            return cdx_iplLogicalRShiftS(m_pImage, (uint)val);
        }

        /// <summary>
        /// This takes no operand and is applied through cdx_iplArithmeticAbs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplArithmeticAbs()
        {
            return cdx_iplArithmeticAbs(m_pImage);
        }

        /// <summary>
        /// This takes no operand and is applied through cdx_iplArithmeticSquare.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplArithmeticSquare()
        {
            return cdx_iplArithmeticSquare(m_pImage);
        }

        /// <summary>
        /// Unlike the logical operations, the arithmetic operand stays a signed int, so negative
        /// values keep their sign.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplArithmeticAddS(int val)
        {
            return cdx_iplArithmeticAddS(m_pImage, val);
        }

        /// <summary>
        /// The flip flag is converted here. For example, flip true with val 10 sends 10 and 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplArithmeticSubtractS(int val, [MarshalAs(UnmanagedType.U1)] bool flip)
        {
            // The native call takes the flip flag as an int, so the bool is mapped to 1 or 0.
            return cdx_iplArithmeticSubtractS(m_pImage, val, flip ? 1 : 0);
        }

        /// <summary>
        /// The factor stays a signed int and is passed unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplArithmeticMultiplyS(int val)
        {
            return cdx_iplArithmeticMultiplyS(m_pImage, val);
        }

        /// <summary>
        /// This is a separate native function from IplArithmeticMultiplyS, with the same single int
        /// argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplArithmeticMultiplySScale(int val)
        {
            return cdx_iplArithmeticMultiplySScale(m_pImage, val);
        }

        /// <summary>
        /// This takes no arguments and asks the native side for an 8-bit gray result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplConvertTo8bitGray()
        {
            return cdx_iplConvertTo8bitGray(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and asks the native side for a 16-bit gray result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplConvertTo16bitGray()
        {
            return cdx_iplConvertTo16bitGray(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplConvertColorToGray.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplConvertColorToGray()
        {
            return cdx_iplConvertColorToGray(m_pImage);
        }

        /// <summary>
        /// The factors go in R, G, B order, the same as PalConvertRGBColoring.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplConvertGrayToColor(float factorR, float factorG, float factorB)
        {
            return cdx_iplConvertGrayToColor(m_pImage, factorR, factorG, factorB);
        }

        /// <summary>
        /// threshold is passed as a signed int, with no range check here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplConvertGrayToBitonal(int threshold)
        {
            return cdx_iplConvertGrayToBitonal(m_pImage, threshold);
        }

        /// <summary>
        /// interpolation is sent as its enum value cast to int. sizeX comes before sizeY.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplGeometryResize(int sizeX, int sizeY, CdxInterpolationType interpolation)
        {
            return cdx_iplGeometryResize(m_pImage, sizeX, sizeY, (int)interpolation);
        }

        /// <summary>
        /// angle is a double. interpolation is cast to int, and fillValue is passed unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplGeometryRotate(
                        double angle,
                        CdxInterpolationType interpolation,
                        int fillValue)
        {
            return cdx_iplGeometryRotate(m_pImage, angle, (int)interpolation, fillValue);
        }

        /// <summary>
        /// flipAxis is sent as its CdxMirrorType value cast to int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplGeometryMirror(CdxMirrorType flipAxis)
        {
            return cdx_iplGeometryMirror(m_pImage, (int)flipAxis);
        }

        /// <summary>
        /// The fixed rotations take no arguments. Each one maps to its own native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplGeometryRotate180()
        {
            return cdx_iplGeometryRotate180(m_pImage);
        }

        /// <summary>
        /// This is a fixed rotation with no arguments, forwarded to cdx_iplGeometryRotateLeft.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplGeometryRotateLeft()
        {
            return cdx_iplGeometryRotateLeft(m_pImage);
        }

        /// <summary>
        /// This is a fixed rotation with no arguments, forwarded to cdx_iplGeometryRotateRight.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplGeometryRotateRight()
        {
            return cdx_iplGeometryRotateRight(m_pImage);
        }

        /// <summary>
        /// This is the Ipl-group invert. It is separate from PalAdjustInvert, which works through
        /// the palette functions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustInvert()
        {
            return cdx_iplAdjustInvert(m_pImage);
        }

        /// <summary>
        /// This is a separate native function from IplAdjustInvert and takes no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustInvertGrayLevel()
        {
            return cdx_iplAdjustInvertGrayLevel(m_pImage);
        }

        /// <summary>
        /// This is a third invert variant with its own native function and no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustInvertGrayLevelExceptZero()
        {
            return cdx_iplAdjustInvertGrayLevelExceptZero(m_pImage);
        }

        /// <summary>
        /// This is the Ipl-group equalization. It is separate from PalAdjustHistoEqualize.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustHistoEqualize()
        {
            return cdx_iplAdjustHistoEqualize(m_pImage);
        }

        /// <summary>
        /// The int value goes to cdx_iplAdjustGamma1 unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustGamma1(int val)
        {
            return cdx_iplAdjustGamma1(m_pImage, val);
        }

        /// <summary>
        /// val is a double here. IplAdjustGamma2Ext takes an int instead.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustGamma2(double val)
        {
            // The trailing 0 is a fixed native argument that this overload does not expose.
            return cdx_iplAdjustGamma2(m_pImage, val, 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustGamma2Ext(int val)
        {
            // The same fixed trailing 0 is passed here as in IplAdjustGamma2.
            return cdx_iplAdjustGamma2Ext(m_pImage, val, 0);
        }

        /// <summary>
        /// The brightness value is passed unchanged. IplAdjustBrightnessOld calls a different
        /// native function with the same argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustBrightness(int val)
        {
            return cdx_iplAdjustBrightness(m_pImage, val);
        }

        /// <summary>
        /// The contrast value is passed unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustContrast(int val)
        {
            return cdx_iplAdjustContrast(m_pImage, val);
        }

        /// <summary>
        /// Both values go in one native call, brightness first and contrast second.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustBrightnessAndContrast(int brightness, int contrast)
        {
            return cdx_iplAdjustBrightnessAndContrast(m_pImage, brightness, contrast);
        }

        /// <summary>
        /// This takes the same argument as IplAdjustBrightness but calls a different native
        /// function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustBrightnessOld(int val)
        {
            return cdx_iplAdjustBrightnessOld(m_pImage, val);
        }

        /// <summary>
        /// This takes the same argument as IplAdjustContrast but calls a different native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustContrastOld(int val)
        {
            return cdx_iplAdjustContrastOld(m_pImage, val);
        }

        /// <summary>
        /// This takes the same argument order as IplAdjustBrightnessAndContrast but goes to its own
        /// native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustBrightnessAndContrastOld(int brightness, int contrast)
        {
            return cdx_iplAdjustBrightnessAndContrastOld(m_pImage, brightness, contrast);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplAdjustFullContrast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustFullContrast()
        {
            return cdx_iplAdjustFullContrast(m_pImage);
        }

        /// <summary>
        /// The arguments go in the order min, max, stretch. The wrapper does not check that min is
        /// at most max.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustSetMinMax(int min, int max, [MarshalAs(UnmanagedType.U1)] bool stretch)
        {
            return cdx_iplAdjustSetMinMax(m_pImage, min, max, stretch);
        }

        /// <summary>
        /// This has the same argument shape as IplAdjustSetMinMax but calls a different native
        /// function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustStretch(int min, int max, [MarshalAs(UnmanagedType.U1)] bool fitStretch)
        {
            return cdx_iplAdjustStretch(m_pImage, min, max, fitStretch);
        }

        /// <summary>
        /// center comes before width. Both are passed as ints with no range check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustWindowing(int center, int width)
        {
            return cdx_iplAdjustWindowing(m_pImage, center, width);
        }

        /// <summary>
        /// min and max are passed unchanged. The wrapper does not compare them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustHistogramNormalize(int min, int max)
        {
            return cdx_iplAdjustHistogramNormalize(m_pImage, min, max);
        }

        /// <summary>
        /// scale and shift are doubles passed in that order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustHistogramScale(double scale, double shift)
        {
            return cdx_iplAdjustHistogramScale(m_pImage, scale, shift);
        }

        /// <summary>
        /// The grid sizes come before clipLimit, and all three are passed unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustAdaptiveHistogram(
                        int gridSizeX,
                        int gridSizeY,
                        double clipLimit)
        {
            return cdx_iplAdjustAdaptiveHistogram(m_pImage, gridSizeX, gridSizeY, clipLimit);
        }

        /// <summary>
        /// nType is sent as its CdxThreshType value cast to int. The two doubles are passed in the
        /// order threshold, maxval.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustThreshold(
                        double dbThreshold,
                        double dbMaxval,
                        CdxThreshType nType)
        {
            return cdx_iplAdjustThreshold(m_pImage, dbThreshold, dbMaxval, (int)nType);
        }

        /// <summary>
        /// Both enums are cast to int. The arguments go in the order maxval, block size, adaptive
        /// method, type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplAdjustAdaptiveThreshold(
                        double dbMaxval,
                        int nBlockSize,
                        CdxAdaptThresh nAdaptMethod,
                        CdxThreshType nType)
        {
            return cdx_iplAdjustAdaptiveThreshold(m_pImage, dbMaxval, nBlockSize, (int)nAdaptMethod, (int)nType);
        }

        /// <summary>
        /// method is a plain int, not an enum, so the wrapper does not limit its values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterSoften(int method)
        {
            return cdx_iplFilterSoften(m_pImage, method);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterBlurLight.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBlurLight()
        {
            return cdx_iplFilterBlurLight(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterBlurBlending.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBlurBlending()
        {
            return cdx_iplFilterBlurBlending(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterEnhanceFocus.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterEnhanceFocus()
        {
            return cdx_iplFilterEnhanceFocus(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterEnhanceDetail.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterEnhanceDetail()
        {
            return cdx_iplFilterEnhanceDetail(m_pImage);
        }

        /// <summary>
        /// cols comes before rows, in the same order the Gaussian blur and morphology calls use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBlur(int cols, int rows)
        {
            return cdx_iplFilterBlur(m_pImage, cols, rows);
        }

        /// <summary>
        /// filterSize is passed unchanged, and the wrapper does not check it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterMedian(int filterSize)
        {
            return cdx_iplFilterMedian(m_pImage, filterSize);
        }

        /// <summary>
        /// This is one of two sharpen variants, each with its own native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterSharpenLow()
        {
            return cdx_iplFilterSharpenLow(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterSharpen.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterSharpen()
        {
            return cdx_iplFilterSharpen(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterHiPass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterHiPass()
        {
            return cdx_iplFilterHiPass(m_pImage);
        }

        /// <summary>
        /// apertureSize is passed unchanged, as in the Laplacian and Canny calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterSobel(int apertureSize)
        {
            return cdx_iplFilterSobel(m_pImage, apertureSize);
        }

        /// <summary>
        /// apertureSize is passed unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterLaplacian(int apertureSize)
        {
            return cdx_iplFilterLaplacian(m_pImage, apertureSize);
        }

        /// <summary>
        /// The arguments go in the order low threshold, high threshold, aperture. The wrapper does
        /// not check that low is below high.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterCanny(
                        double lowThreshold,
                        double highThreshold,
                        int apertureSize)
        {
            return cdx_iplFilterCanny(m_pImage, lowThreshold, highThreshold, apertureSize);
        }

        /// <summary>
        /// level comes before direction, and both are plain ints.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterReliefHorz(int level, int direction)
        {
            return cdx_iplFilterReliefHorz(m_pImage, level, direction);
        }

        /// <summary>
        /// This has the same argument order as IplFilterReliefHorz but goes to the vertical native
        /// function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterReliefVert(int level, int direction)
        {
            return cdx_iplFilterReliefVert(m_pImage, level, direction);
        }

        /// <summary>
        /// This takes no arguments. The four Bio filters each map to their own native function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBioSharpen()
        {
            return cdx_iplFilterBioSharpen(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterBioHipass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBioHipass()
        {
            return cdx_iplFilterBioHipass(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterBioInvSharpen.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBioInvSharpen()
        {
            return cdx_iplFilterBioInvSharpen(m_pImage);
        }

        /// <summary>
        /// This takes no arguments and is applied through cdx_iplFilterBioInvHipass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBioInvHipass()
        {
            return cdx_iplFilterBioInvHipass(m_pImage);
        }

        /// <summary>
        /// The size comes first as cols then rows, followed by the two sigmas in the same
        /// column-then-row order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterGaussianBlur(
                        int cols,
                        int rows,
                        double colsSigma,
                        double rowsSigma)
        {
            return cdx_iplFilterGaussianBlur(m_pImage, cols, rows, colsSigma, rowsSigma);
        }

        /// <summary>
        /// cols and rows come before the alpha and beta weights.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterSharpenMask(int cols, int rows, double alpha, double beta)
        {
            return cdx_iplFilterSharpenMask(m_pImage, cols, rows, alpha, beta);
        }

        /// <summary>
        /// diameter is an int, and the two sigmas are doubles passed in the order color, space.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterBilateral(
                        int diameter,
                        double sigmaColor,
                        double sigmaSpace)
        {
            return cdx_iplFilterBilateral(m_pImage, diameter, sigmaColor, sigmaSpace);
        }

        /// <summary>
        /// The two strengths are floats. The two window sizes follow as ints, template first and
        /// search second.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterFastNlMeansDenoising(
                        float h,
                        float hColor,
                        int templateWindowSize,
                        int searchWindowSize)
        {
            return cdx_iplFilterFastNlMeansDenoising(m_pImage, h, hColor, templateWindowSize, searchWindowSize);
        }

        /// <summary>
        /// sigma, amount and threshold are all doubles, passed in that order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterUnsharpMask(double sigma, double amount, double threshold)
        {
            return cdx_iplFilterUnsharpMask(m_pImage, sigma, amount, threshold);
        }

        /// <summary>
        /// This is a separate native function from IplFilterLaplacian, with the same single
        /// aperture argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterLaplacianSharp(int apertureSize)
        {
            return cdx_iplFilterLaplacianSharp(m_pImage, apertureSize);
        }

        /// <summary>
        /// gaussSize comes before the alpha and beta weights.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplFilterHiBlur(int gaussSize, double alpha, double beta)
        {
            return cdx_iplFilterHiBlur(m_pImage, gaussSize, alpha, beta);
        }

        /// <summary>
        /// Every morphology call shares this argument order: cols, rows, anchorX, anchorY, shape,
        /// iterations. The shape is cast to int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyErode(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyErode(
                                m_pImage, cols, rows,
                                anchorX, anchorY, (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyDilate(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyDilate(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyOpen(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyOpen(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyClose(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyClose(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyGradient(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyGradient(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyTopHat(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyTopHat(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyWell(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyWell(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// This has the same argument order and shape cast as IplMorphologyErode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplMorphologyWellContrast(
                        int cols,
                        int rows,
                        int anchorX,
                        int anchorY,
                        CdxMorphShape shapeType,
                        int iterations)
        {
            return cdx_iplMorphologyWellContrast(
                                m_pImage,
                                cols, rows, anchorX, anchorY,
                                (int)shapeType, iterations);
        }

        /// <summary>
        /// The borders go in the order left, top, right, bottom, followed by fillValue.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationSetBorder(
                        int borderLeft,
                        int borderTop,
                        int borderRight,
                        int borderBottom,
                        int fillValue)
        {
            return cdx_iplOperationSetBorder(
                                m_pImage,
                                borderLeft, borderTop, borderRight, borderBottom,
                                fillValue);
        }

        /// <summary>
        /// The start corner comes before the end corner. The wrapper does not check that end is
        /// beyond start.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationCut(
                        int startX,
                        int startY,
                        int endX,
                        int endY)
        {
            return cdx_iplOperationCut(
                                m_pImage,
                                startX, startY, endX, endY);
        }

        /// <summary>
        /// copyFlag is sent as its CdxCopyType value cast to uint.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationCopyIn(ref CdxImage src, int x, int y, CdxCopyType copyFlag)
        {
            // Pixels from src are written into this image at (x, y). src itself is unchanged.
            return cdx_iplOperationCopyIn(
                                m_pImage,
                                src.m_pImage, x, y, (uint)copyFlag);
        }

        /// <summary>
        /// copyFlag is cast to uint as in IplOperationCopyIn.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationCopyOut(ref CdxImage dst, int x, int y, CdxCopyType copyFlag)
        {
            // Pixels from this image are written into dst at (x, y). The ref parameter only
            // supplies dst's native pointer.
            return cdx_iplOperationCopyOut(
                                m_pImage,
                                dst.m_pImage, x, y, (uint)copyFlag);
        }

        /// <summary>
        /// appendFlag is sent as its CdxAppendType value cast to uint.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationAppend(
                        ref CdxImage img,
                        int borderSize,
                        int gapSize,
                        int fillValue,
                        CdxAppendType appendFlag)
        {
            // img is joined to this image, and the result replaces this image's contents.
            return cdx_iplOperationAppend(
                                m_pImage,
                                img.m_pImage, borderSize, gapSize, fillValue, (uint)appendFlag);
        }

        /// <summary>
        /// This has no gap argument, unlike IplOperationAppend. blendSize is passed in its place.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationAppendWithBlend(
                        ref CdxImage img,
                        int blendSize,
                        int fillValue,
                        CdxAppendType appendFlag)
        {
            return cdx_iplOperationAppendWithBlend(
                                m_pImage,
                                img.m_pImage, blendSize, fillValue, (uint)appendFlag);
        }

        /// <summary>
        /// The three weights are passed as doubles in the order alpha, beta, gamma.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IplOperationAddWeighted(
                        ref CdxImage img,
                        double dbAlphaWeight,
                        double dbBetaWeight,
                        double dbGamma)
        {
            // This combines this image with img using the alpha, beta and gamma weights, and
            // writes the result into this image.
            return cdx_iplOperationAddWeighted(
                                m_pImage,
                                img.m_pImage, dbAlphaWeight, dbBetaWeight, dbGamma);
        }

        //
        // apis for special processing
        //

        // - applies to all pixel space
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcHighContrast(int cols, int rows, int levels)
        {
            // cols, rows and levels are passed unchanged.
            return cdx_spcHighContrast(m_pImage, cols, rows, levels);
        }

        // - more aggressive processing routine(reduce noise)
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcHighContrastExt(int cols, int rows, int levels, float reduceSize)
        {
            // This takes the same three arguments as SpcHighContrast, plus reduceSize as a float.
            return cdx_spcHighContrastExt(m_pImage, cols, rows, levels, reduceSize);
        }

        // - applies to all pixel space
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcDeclouding(int filterSize, float tweight, float eps, float dweight)
        {
            // The filter size is an int, and the three weights are floats passed in order.
            return cdx_spcDeclouding(m_pImage, filterSize, tweight, eps, dweight);
        }

        // - applies to all pixel space
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcDecloudingAir(int filterSize, float tweight, float eps, float dweight, int airConst)
        {
            // This takes the same arguments as SpcDeclouding, plus airConst at the end.
            return cdx_spcDecloudingAir(m_pImage, filterSize, tweight, eps, dweight, airConst);
        }

        // - applies to pixel space of spine region
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcProjProcessing(float resize, int close, int gauss, int rlevel, int mirror)
        {
            // resize is a float. The four ints that follow are passed unchanged in order.
            return cdx_spcProjProcessing(m_pImage, resize, close, gauss, rlevel, mirror);
        }

        // - applies to pixel space of spine region
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcSliceProcessing(
                        int borderSize,
                        int median,
                        int gauss,
                        int amount,
                        [MarshalAs(UnmanagedType.U1)] bool twoPass
                        )
        {
            // twoPass is the only bool, passed last. The four ints before it go through unchanged.
            return cdx_spcSliceProcessing(m_pImage, borderSize, median, gauss, amount, twoPass);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcPixelCorrection(float srcPixelSize, float dstPixelSize)
        {
            // The source pixel size comes first and the destination pixel size second.
            return cdx_spcPixelCorrection(m_pImage, srcPixelSize, dstPixelSize);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcHighLighting(int gaussSize, double alphaWeight, int reliefStage, int reliefLevel, int mirror)
        {
            // The arguments go in the order gauss size, alpha weight, relief stage, relief level,
            // mirror, with mirror as a plain int here.
            return cdx_spcHighLighting(m_pImage, gaussSize, alphaWeight, reliefStage, reliefLevel, mirror);
        }

        // - relief filter for improve tissue resolution
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcReliefFilter(int reliefLevel, CdxMirrorType mirror)
        {
            // Here mirror is a CdxMirrorType cast to int, unlike the plain int mirror of
            // SpcHighLighting.
            return cdx_spcReliefFilter(m_pImage, reliefLevel, (int)mirror);
        }

        // - tissue enhancement
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcTissueEnhance(int tissueMin, int tissueMax, [MarshalAs(UnmanagedType.U1)] bool useInvert)
        {
            // This forwards to cdx_spcTissueEnhancement, whose name differs from the method's. min
            // comes before max, then useInvert.
            return cdx_spcTissueEnhancement(m_pImage, tissueMin, tissueMax, useInvert);
        }

        // - applies to all pixel space(vert linear)
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcGradationLinear(int nStartX, int nWidth, int nAddValue)
        {
            // The start column comes first, then the width, then the value to add.
            return cdx_spcGradationLinear(m_pImage, nStartX, nWidth, nAddValue);
        }

        // - applies to pixel space of spine region(vert linear)
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcCspineEnhanceLinear(int nStartX, int nWidth, int nAddValue)
        {
            // This has the same arguments as SpcGradationLinear but calls a different native
            // function.
            return cdx_spcCspineEnhanceLinear(m_pImage, nStartX, nWidth, nAddValue);
        }

        // - applies to pixel space of spine region(vert spline)
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcCspineEnhanceSpline(int nStartX, int nWidth, int nAddValue)
        {
            // This has the same arguments as SpcCspineEnhanceLinear but calls a different native
            // function.
            return cdx_spcCspineEnhanceSpline(m_pImage, nStartX, nWidth, nAddValue);
        }

        // - for 16bit only, using fit color of image
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcAppendBlendingVert_16bit(ref CdxImage imgDown, int nCutCur, int nCutDown, int nCropCur, int nCropDown)
        {
            // imgDown is stitched below this image with a blended seam. Both images must be
            // 16-bit.
            return cdx_spcAppendBlendingVert_16bit(m_pImage, imgDown.m_pImage, nCutCur, nCutDown, nCropCur, nCropDown);
        }

        // - for 16bit only, using fit color of image
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SpcAppendBlendingHorz_16bit(ref CdxImage imgRight, int nCutCur, int nCutRight, int nCropCur, int nCropRight)
        {
            // imgRight is stitched to the right of this image with a blended seam. Both images
            // must be 16-bit.
            return cdx_spcAppendBlendingHorz_16bit(m_pImage, imgRight.m_pImage, nCutCur, nCutRight, nCropCur, nCropRight);
        }

        // IDisposable::Dispose implement
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native image is released only on an explicit Dispose. A false argument releases
            // nothing.
            if (disposing)
            {
                // ReleaseImage runs only on this branch. A subclass that overrides Dispose(bool)
                // has to call this base version so the release still happens.
                ReleaseImage();
            }
        }

        /// <summary>
        /// This is the public entry for callers and using blocks.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs first, so the native image is released before the call to
            // GC.SuppressFinalize.
            Dispose(true);
            // Suppressing finalization avoids a second release once the native image is gone.
            GC.SuppressFinalize(this);
        }
    }
}
