/*
 * Twelve kernels numbered 0 to 11; the same names carry other numbers in JalrarenFixFilterType, so
 * casting between the two enums mismatches.
 */
namespace GalriTra
{
    public enum JalrarenKernelType
    {
        BioHiPass_5x5 = 8,
        BioInvHiPass_3x3 = 10,
        BioInvSharpen_3x3 = 11,
        BioSharpen_3x3 = 9,
        BlurGauss_3x3 = 4,
        BlurHigh_3x3 = 3,
        Emboss_3x3 = 6,
        HiPass_3x3 = 0,
        HiPass_5x5 = 7,
        Laplace_5x5 = 5,
        SharpenHigh_3x3 = 1,
        SharpenLow_3x3 = 2
    }
}
