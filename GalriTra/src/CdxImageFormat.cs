/*
 * Image formats by numeric code; Unknown is 0 and so the default value.
 */
namespace GalriTra
{
    public enum CdxImageFormat
    {
        BMP = 1,
        DCM = 0x17,
        DIB = 0x16,
        GIF = 2,
        ICO = 5,
        JBG = 0x10,
        JP2 = 11,
        JPC = 12,
        JPG = 3,
        /// <summary>
        /// Last is 0x18, one above DCM at 0x17, the highest other code.
        /// </summary>
        Last = 0x18,
        MED = 0x15,
        MNG = 0x11,
        PCX = 8,
        PGX = 13,
        PNG = 4,
        PNM = 14,
        PSD = 20,
        RAS = 15,
        RAW = 0x13,
        SKA = 0x12,
        TGA = 7,
        TIF = 6,
        Unknown = 0,
        WBMP = 9,
        WMF = 10
    }
}
