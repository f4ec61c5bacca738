/*
 * Two adaptive threshold choices; Mean is 0, so it is the default.
 */
namespace GalriTra
{
    public enum CdxAdaptThresh
    {
        Gauss = 1,
        Mean = 0
    }
}
