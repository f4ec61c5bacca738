/*
 * Dither types; None is 1 but JitterNone is 0, so the default is JitterNone.
 */
namespace GalriTra
{
    public enum JalrarenDitherType
    {
        Bayer = 0x10,
        FS = 2,
        JitterNone = 0,
        JJH = 4,
        None = 1,
        Stuckey = 8
    }
}
