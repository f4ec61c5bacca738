/*
 * Three morphology shapes numbered 0 to 2; Rect is 0 and so the default.
 */
namespace GalriTra
{
    public enum CdxMorphShape
    {
        Cross = 1,
        Ellipse = 2,
        Rect = 0
    }
}
