/*
 * Eleven fixed filters numbered 0 to 10; in each Prewitt and Sobel pair, V is even and H is odd.
 */
namespace GalriTra
{
    public enum JalrarenFixFilterType
    {
        Gaussian_3x3 = 6,
        Gaussian_5x5 = 7,
        HiPass_3x3 = 8,
        HiPass_5x5 = 9,
        Laplacian_3x3 = 4,
        Laplacian_5x5 = 5,
        Prewitt_3x3_H = 1,
        Prewitt_3x3_V = 0,
        Sharpen_3x3 = 10,
        Sobel_3x3_H = 3,
        Sobel_3x3_V = 2
    }
}
