/*
 * Threshold types: values 0 to 4 sit beside Mask 7, Otsu 8 and Triangle 0x10.
 */
namespace GalriTra
{
    public enum CdxThreshType
    {
        Binary = 0,
        BinaryInv = 1,
        Mask = 7,
        Otsu = 8,
        Tozero = 3,
        TozeroInv = 4,
        Triangle = 0x10,
        Trunc = 2
    }
}
