/*
 * Five interpolation modes numbered 0 to 4; NN is 0 and so the default.
 */
namespace GalriTra
{
    public enum CdxInterpolationType
    {
        Area = 3,
        Cubic = 2,
        Lanczos4 = 4,
        Linear = 1,
        NN = 0
    }
}
